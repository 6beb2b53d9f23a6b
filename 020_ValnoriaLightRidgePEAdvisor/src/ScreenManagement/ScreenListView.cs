using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Valnoria.Utils;
using Valnoria.Globals;
using Valnoria.Globals.Enums;
using Valnoria.LightRidge.BusinessObjects;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

using System.IO;
using System.Collections.Generic;


using Syncfusion.Windows.Forms.Tools.XPMenus; //Needed for ParentBarItem
using HeaderDispatcher = Valnoria.Utils.HeaderDispatcher;
using Enums = Valnoria.Globals.Enums;

namespace Valnoria.LightRidge.PEAdvisor.ScreenManagement
{
	/// <summary>
	/// Summary description for ScreenListView.
	/// </summary>
	public class ScreenListView : System.Windows.Forms.Form
	{
		/// <summary>
		/// Application object read from the AppDomain slot "AppObject". InitDataSource, the
		/// builders and the open methods all reach the database, window manager and image list
		/// through it, so every constructor assigns it before calling InitDataSource.
		/// </summary>
		private BELLATORApp _bellatorApp = null;

		/// <summary>
		/// Search criteria list taken from the child model. AddBarItem and AddNode look up "Query"
		/// levels in it by LevelID, and the remove methods take entries out of it.
		/// </summary>
		private BELLATORSearchCriterias _bellatorSearchCriterias = null;

		private BELLATORSearchCriteriaQualifiers _BELLATORSearchCriteriaQualifiers = null;
		private BELLATORSearchCriteriaPropertyTypes _bellatorSearchCriteriaPropertyTypes = null;
		private BELLATORPropertyTypes _objPropertyTypes = null;
		private BELLATORSiteComponents _bellatorSiteComponents = null;
		/// <summary>
		/// Group level rows: one per folder, plus one per view that has been filed into the
		/// hierarchy. A filed view's LevelID equals the view's own ID, and that is how
		/// GetLevelFromID tells filed views from unfiled ones.
		/// </summary>
		private BELLATORSearchGroupLevels _bellatorSearchGroupLevels = null;
		/// <summary>
		/// Parent-child pairs of LevelIDs; a link whose ParentID is "0" hangs its child under the
		/// root. Tree edits add or flag links here, and UpdateLevels commits them and then rebuilds
		/// them from the tree.
		/// </summary>
		private BELLATORSearchGroupLevelLinks _bellatorSearchGroupLevelLinks = null;
		
		private Valnoria.LightRidge.PEAdvisor.IOScreen.GridPersistanceUtil _gutil = new Valnoria.LightRidge.PEAdvisor.IOScreen.GridPersistanceUtil();

        /// <summary>
        /// Menu that receives the root bar item. Only the bar constructor sets it, and both
        /// PopulateBarItems and the OK handler for _calledFrom 0 dereference it.
        /// </summary>
        private ParentBarItem _barQuery = null;
        /// <summary>
        /// Every bar item PopulateBarItems creates is added to this manager's Items as well as to
        /// its parent bar.
        /// </summary>
        private MainFrameBarManager _mainFrameBarManager = null;

        private System.Windows.Forms.Button btnAddQuery;
		private System.Windows.Forms.Panel pnlTop;
		private System.Windows.Forms.Panel pnlBottom;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		/// 
		public System.Windows.Forms.TreeView trvSearchLevels;
		private System.Windows.Forms.ContextMenu contextMenu1;
		private System.Windows.Forms.MenuItem mnuRemove;
		private System.Windows.Forms.MenuItem mnuAdd;
		private System.Windows.Forms.MenuItem mnuInsert;
		private System.Windows.Forms.MenuItem mnuRename;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.MenuItem mnuPublishToOtherUsers;

        /// <summary>
        /// These two hold the same collection instances as BELLATORModel.ChildModel, so removing an
        /// entry through either reference removes it from both.
        /// </summary>
        private BELLATORCompositeViews _bellatorCompositeViews = null;
        private BELLATORExcelViews _bellatorExcelViews = null;

		private Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl gridScreenListView;
		private Valnoria.LightRidge.PEAdvisor.IOScreen.ResultPropertiesWindow _rsProperties;
		private Valnoria.LightRidge.PEAdvisor.IOScreen.ResultPropertiesWindow _rsComponents;

        /// <summary>
        /// Tag of the node last selected in the tree, set by trvSearchLevels_AfterSelect and
        /// exposed through SelectedItemObj.
        /// </summary>
        private ListItem _selectedItem = null;

        /// <summary>
        /// Chooses what the OK button does. Both the parameterless and the bar constructor leave it
        /// at 0, the only value for which btnAddQuery_Click commits anything.
        /// </summary>
        private int _calledFrom = 0;
        /// <summary>
        /// Re-entrancy guard for trvSearchLevels_AfterCheck. The check helpers set it to false
        /// before they assign node.Checked themselves, so the AfterCheck events those assignments
        /// raise only recolour the node and do not cascade again.
        /// </summary>
        private bool _checkAllChilds = true;

        /// <summary>
        /// ListItems whose view's IsSelected flag has been changed in this dialog, each added once
        /// with its PrevState, so btnCancel_Click can put the original values back.
        /// </summary>
        private System.Collections.ArrayList _arrRestorePrevStateList = new ArrayList();
        /// <summary>
        /// Holds the single bitmap used as the drag image; trvSearchLevels_ItemDrag clears and
        /// refills it on every drag.
        /// </summary>
        private System.Windows.Forms.ImageList imageListDrag;
        private BELLATORUnifiedViewSearchCrtiterias _bellatorUnifiedSrchCriterias = null;

        /// <summary>
        /// Replaced by a fresh collection in InitDataSource, so the instance made here only serves
        /// until the constructor's InitDataSource call.
        /// </summary>
        private BELLATORMultiAttributeTrendInfos _multiTrendInfos = new BELLATORMultiAttributeTrendInfos();
        /// <summary>
        /// Node being dragged. trvSearchLevels_ItemDrag sets it and trvSearchLevels_DragDrop reads
        /// it, because the drag data itself is only the preview bitmap.
        /// </summary>
        private System.Windows.Forms.TreeNode selectedNode = null;
        /// <summary>
        /// Sharing records searched by current user ID and view ID; AddBarItem, AddNode and the
        /// context menu read the permission flags from them.
        /// </summary>
        private BELLATORViewSharings _bellatorViewSharings;
		
		/// <summary>
		/// Stays null until a constructor with parameters assigns a container; Dispose checks for
		/// null before disposing it.
		/// </summary>
		private System.ComponentModel.Container components = null;
       
		public ScreenListView()
		{
            // Loads only the data collections. InitializeComponent is not called here, so the
            // controls and menu items stay null and none of the tree or menu-text setup of the
            // other constructors runs.
            _bellatorApp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
            InitDataSource();
            
		}

        /// <summary>
        /// Used only by trvSearchLevels_DragOver, which sends a message to the tree's handle with
        /// wParam 1 near the bottom edge and 0 near the top edge.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern int SendMessage(IntPtr hWnd, int wMsg, int wParam, int lParam);
		
		/// <summary>
		/// Builds the form for the composite-view listing: the tree has no checkboxes, no drop
		/// target and no context menu, so the hierarchy is shown but cannot be re-filed or deleted
		/// from this instance.
		/// </summary>
		public ScreenListView(int calledFrom)
		{
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // InitializeComponent never assigns components, so the container is created here and
            // the drag image list is registered with it; Dispose then frees the image list along
            // with the form.
            components = new System.ComponentModel.Container();
            this.imageListDrag = new System.Windows.Forms.ImageList(this.components);
            this.imageListDrag.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            // Starting size only; trvSearchLevels_ItemDrag resets ImageSize to the dragged node's
            // bounds before adding its bitmap.
            this.imageListDrag.ImageSize = new System.Drawing.Size(16, 16);
            this.imageListDrag.TransparentColor = System.Drawing.Color.Transparent;
            
            // Needs the menu items that InitializeComponent creates, and the designer leaves their
            // Text empty, so this must follow InitializeComponent.
            SetMenuItemsText();
            InternationalizationUtils.GetControlText(this, null);
            _calledFrom = calledFrom;
			// Must come before InitDataSource, which reads DBManagerObj from this object.
			_bellatorApp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
			InitDataSource();

			// turn off checkboxes, context menu in the Composite Views calledFrom
			trvSearchLevels.CheckBoxes = false;
			// With drop and the context menu off, none of the editing handlers that change levels
			// or links can be reached from this window.
			trvSearchLevels.AllowDrop = false;
			trvSearchLevels.ContextMenu = null;

			this.Text = "Composite Views";

			// Fill the treeview
			PopulateTreeView(trvSearchLevels, _bellatorSearchGroupLevels, _bellatorSearchGroupLevelLinks);
			// The sorter is attached only after the tree is filled, and Sort is then called
			// explicitly so the nodes already present are ordered.
			trvSearchLevels.TreeViewNodeSorter = new OrgenizeViewScreenTreeSorter();
			trvSearchLevels.Sort();
		}

        /// <summary>
        /// Builds the editing form for the main menu. It stores the target menu and bar manager but
        /// does not call PopulateBarItems; the caller decides when to build the menu.
        /// </summary>
        public ScreenListView(ParentBarItem barQuery, MainFrameBarManager mainFrameBarManager)
        {
            //
            // Required for Windows Form Designer support
            //

            InitializeComponent();
            components = new System.ComponentModel.Container();
            this.imageListDrag = new System.Windows.Forms.ImageList(this.components);
            this.imageListDrag.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageListDrag.ImageSize = new System.Drawing.Size(16, 16);
            this.imageListDrag.TransparentColor = System.Drawing.Color.Transparent;
            
            SetMenuItemsText();
            InternationalizationUtils.GetControlText(this, null);
            _barQuery = barQuery;
            _mainFrameBarManager = mainFrameBarManager;
            _bellatorApp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
            InitDataSource();
            // Folder nodes in this constructor use image 24 of the main frame's ImageList3 as
            // their default and selected image.
            trvSearchLevels.ImageList = _bellatorApp.MainFrame.ImageList3;

            // new stuff with images !!
            trvSearchLevels.ImageIndex = 24;
            trvSearchLevels.SelectedImageIndex = 24;

            // Fill the treeview
            PopulateTreeView(trvSearchLevels, _bellatorSearchGroupLevels, _bellatorSearchGroupLevelLinks);
            trvSearchLevels.TreeViewNodeSorter = new OrgenizeViewScreenTreeSorter();
            trvSearchLevels.Sort();
        }

        /// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed components are released here; the container holds imageListDrag, which
			// the constructors with parameters registered.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}				
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScreenListView));
			this.btnAddQuery = new System.Windows.Forms.Button();
			this.pnlTop = new System.Windows.Forms.Panel();
			this.trvSearchLevels = new System.Windows.Forms.TreeView();
			this.contextMenu1 = new System.Windows.Forms.ContextMenu();
			this.mnuAdd = new System.Windows.Forms.MenuItem();
			this.mnuInsert = new System.Windows.Forms.MenuItem();
			this.mnuRename = new System.Windows.Forms.MenuItem();
			this.mnuRemove = new System.Windows.Forms.MenuItem();
			this.mnuPublishToOtherUsers = new System.Windows.Forms.MenuItem();
			this.pnlBottom = new System.Windows.Forms.Panel();
			this.btnCancel = new System.Windows.Forms.Button();
			this.pnlTop.SuspendLayout();
			this.pnlBottom.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnAddQuery
			// 
			this.btnAddQuery.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnAddQuery.Location = new System.Drawing.Point(296, 8);
			this.btnAddQuery.Name = "btnAddQuery";
			this.btnAddQuery.Size = new System.Drawing.Size(80, 24);
			this.btnAddQuery.TabIndex = 1;
			this.btnAddQuery.Tag = "SID_OK";
			this.btnAddQuery.Click += new System.EventHandler(this.btnAddQuery_Click);
			// 
			// pnlTop
			// 
			this.pnlTop.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pnlTop.Controls.Add(this.trvSearchLevels);
			this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlTop.Location = new System.Drawing.Point(0, 0);
			this.pnlTop.Name = "pnlTop";
			this.pnlTop.Size = new System.Drawing.Size(474, 408);
			this.pnlTop.TabIndex = 2;
			// 
			// trvSearchLevels
			// 
			this.trvSearchLevels.AllowDrop = true;
			this.trvSearchLevels.CheckBoxes = true;
			this.trvSearchLevels.ContextMenu = this.contextMenu1;
			this.trvSearchLevels.Dock = System.Windows.Forms.DockStyle.Fill;
			this.trvSearchLevels.LabelEdit = true;
			this.trvSearchLevels.Location = new System.Drawing.Point(0, 0);
			this.trvSearchLevels.Name = "trvSearchLevels";
			this.trvSearchLevels.ShowNodeToolTips = true;
			this.trvSearchLevels.Size = new System.Drawing.Size(472, 406);
			this.trvSearchLevels.TabIndex = 0;
			this.trvSearchLevels.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.trvSearchLevels_AfterCheck);
			this.trvSearchLevels.DragDrop += new System.Windows.Forms.DragEventHandler(this.trvSearchLevels_DragDrop);
			this.trvSearchLevels.DragOver += new System.Windows.Forms.DragEventHandler(this.trvSearchLevels_DragOver);
			this.trvSearchLevels.NodeMouseHover += new System.Windows.Forms.TreeNodeMouseHoverEventHandler(this.trvSearchLevels_NodeMouseHover);
			this.trvSearchLevels.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.trvSearchLevels_AfterLabelEdit);
			this.trvSearchLevels.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.trvSearchLevels_AfterSelect);
			this.trvSearchLevels.MouseMove += new System.Windows.Forms.MouseEventHandler(this.trvSearchLevels_MouseMove);
			this.trvSearchLevels.GiveFeedback += new System.Windows.Forms.GiveFeedbackEventHandler(this.trvSearchLevels_GiveFeedback);
			this.trvSearchLevels.DragEnter += new System.Windows.Forms.DragEventHandler(this.trvSearchLevels_DragEnter);
			this.trvSearchLevels.BeforeLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.trvSearchLevels_BeforeLabelEdit);
			this.trvSearchLevels.MouseHover += new System.EventHandler(this.trvSearchLevels_MouseHover);
			this.trvSearchLevels.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.trvSearchLevels_ItemDrag);
			this.trvSearchLevels.MouseDown += new System.Windows.Forms.MouseEventHandler(this.trvSearchLevels_MouseDown);
			// 
			// contextMenu1
			// 
			this.contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.mnuAdd,
																						 this.mnuInsert,
																						 this.mnuRename,
																						 this.mnuRemove,
																						 this.mnuPublishToOtherUsers});
			this.contextMenu1.Popup += new System.EventHandler(this.contextMenu1_Popup);
			// 
			// mnuAdd
			// 
			this.mnuAdd.Index = 0;
			this.mnuAdd.Text = "";
			this.mnuAdd.Click += new System.EventHandler(this.mnuAdd_Click);
			// 
			// mnuInsert
			// 
			this.mnuInsert.Index = 1;
			this.mnuInsert.Text = "";
			this.mnuInsert.Click += new System.EventHandler(this.mnuInsert_Click);
			// 
			// mnuRename
			// 
			this.mnuRename.Index = 2;
			this.mnuRename.Text = "";
			this.mnuRename.Click += new System.EventHandler(this.mnuRename_Click);
			// 
			// mnuRemove
			// 
			this.mnuRemove.Index = 3;
			this.mnuRemove.Text = "";
			this.mnuRemove.Click += new System.EventHandler(this.mnuRemove_Click);
			// 
			// mnuPublishToOtherUsers
			// 
			this.mnuPublishToOtherUsers.Index = 4;
			this.mnuPublishToOtherUsers.Text = "";
			this.mnuPublishToOtherUsers.Click += new System.EventHandler(this.mnuPublishToOtherUsers_Click);
			// 
			// pnlBottom
			// 
			this.pnlBottom.Controls.Add(this.btnCancel);
			this.pnlBottom.Controls.Add(this.btnAddQuery);
			this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlBottom.Location = new System.Drawing.Point(0, 408);
			this.pnlBottom.Name = "pnlBottom";
			this.pnlBottom.Size = new System.Drawing.Size(474, 40);
			this.pnlBottom.TabIndex = 3;
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(384, 8);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(80, 24);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Tag = "SID_CANCEL";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// ScreenListView
			// 
			this.AcceptButton = this.btnAddQuery;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(474, 448);
			this.Controls.Add(this.pnlBottom);
			this.Controls.Add(this.pnlTop);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ScreenListView";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Tag = "SID_5002";
			this.pnlTop.ResumeLayout(false);
			this.pnlBottom.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The setter replaces the collection, but InitDataSource calls Clear on whatever instance
		/// is held before loading a new one, so a collection handed in here is emptied by the next
		/// Refresh.
		/// </summary>
		public BELLATORSearchCriteriaPropertyTypes BELLATORSrchCriteriaPropertyTypes
		{
			get
			{
				return _bellatorSearchCriteriaPropertyTypes;
			}
            set
            {
                _bellatorSearchCriteriaPropertyTypes = value;
            }
		}

		public Valnoria.LightRidge.PEAdvisor.IOScreen.ResultPropertiesWindow RsComponents
		{
			get
			{
				return _rsComponents;
			}
			set
			{
				_rsComponents = value;
			}
		}
		
		public Valnoria.LightRidge.PEAdvisor.IOScreen.ResultPropertiesWindow RsProperties
		{
			get
			{
				return _rsProperties;
			}
			set
			{
				_rsProperties = value;
			}
		}

		/// <summary>
		/// Returns the list assigned by the last InitDataSource call; after Refresh a caller still
		/// holding the old reference no longer sees the list this form uses.
		/// </summary>
		public Valnoria.LightRidge.BusinessObjects.BELLATORSearchCriterias BELLATORSearchCriteriasObj
		{
			get
			{
				return _bellatorSearchCriterias;
			}
		}

        /// <summary>
        /// Not backed by a field: each read goes to BELLATORModel.SavedViews, so callers always get
        /// the shared model collection.
        /// </summary>
        public Valnoria.LightRidge.BusinessObjects.BELLATORSavedViews BELLATORSavedViewsObj
        {
            get
            {
                return BELLATORModel.SavedViews;
            }
        }

        public Valnoria.LightRidge.BusinessObjects.BELLATORExcelViews BELLATORExcelViewsObj
        {
            get
            {
                return _bellatorExcelViews;
            }
        }

        public Valnoria.LightRidge.BusinessObjects.BELLATORCompositeViews BELLATORCompositeViewsObj
        {
            get
            {
                return _bellatorCompositeViews;
            }
        }

        /// <summary>
        /// A value set here lasts only until the next InitDataSource call, which clears it and
        /// assigns a new collection.
        /// </summary>
        public BELLATORMultiAttributeTrendInfos MultiTrendInfosObj
        {
            get
            {
                return _multiTrendInfos;
            }
            set
            {
                _multiTrendInfos = value;
            }
        }


        /// <summary>
        /// Written by trvSearchLevels_AfterSelect each time the selection changes, so it holds the
        /// Tag of the current node, or null for a node without a ListItem tag.
        /// </summary>
        public ListItem SelectedItemObj
        {
            get
            {
                return _selectedItem;
            }
            set
            {
                _selectedItem = value;
            }
        }

		/// <summary>
		/// Clears the previous collections and reloads everything from the database. Composite
		/// views, Excel views and unified views are shared with BELLATORModel rather than reloaded, so
		/// changes to them are seen elsewhere in the application.
		/// </summary>
		private void InitDataSource()
		{
			// The old instances are cleared before being replaced, so any outside holder of a
			// previous collection sees it empty rather than stale.
			if(_bellatorSearchCriteriaPropertyTypes != null)
				_bellatorSearchCriteriaPropertyTypes.Clear();
			if(_BELLATORSearchCriteriaQualifiers != null)
				_BELLATORSearchCriteriaQualifiers.Clear();
			if(_bellatorSiteComponents != null)
				_bellatorSiteComponents.Clear();
			if(_objPropertyTypes != null)
				_objPropertyTypes.Clear();
            if (_bellatorViewSharings != null)
                _bellatorViewSharings.Clear();
            if (_multiTrendInfos != null)
                _multiTrendInfos.Clear();

            // The criteria come from the child model's collection, not from a fresh database read
            // like the collections below.
            _bellatorSearchCriterias = BELLATORModel.ChildModel.SearchCriterias.GetSearchCriteriasWithoutNewQuery();

			_bellatorSearchCriteriaPropertyTypes = new BELLATORSearchCriteriaPropertyTypes();
			_BELLATORSearchCriteriaQualifiers = new BELLATORSearchCriteriaQualifiers();
			_objPropertyTypes = new BELLATORPropertyTypes();

			_bellatorApp.DBManagerObj.PopulateCollection(_bellatorSearchCriteriaPropertyTypes, "", false, true);
			_bellatorApp.DBManagerObj.PopulateCollection(_BELLATORSearchCriteriaQualifiers, "", false, true);
			_bellatorApp.DBManagerObj.PopulateCollection(_objPropertyTypes,false);

			_bellatorSiteComponents = new BELLATORSiteComponents();
			_bellatorApp.DBManagerObj.PopulateCollection(_bellatorSiteComponents,false);

			// Levels and links are loaded fresh on each call and are this form's working copies:
			// tree edits change them in memory and UpdateLevels writes them back.
			_bellatorSearchGroupLevels = new BELLATORSearchGroupLevels();
			_bellatorApp.DBManagerObj.PopulateCollection(_bellatorSearchGroupLevels, "", false, true);
			
			_bellatorSearchGroupLevelLinks = new BELLATORSearchGroupLevelLinks();
			_bellatorApp.DBManagerObj.PopulateCollection(_bellatorSearchGroupLevelLinks);

            // Composite views and Excel views are taken by reference from the child model, while
            // multi-trends and sharings are re-read from the database into new collections.
            _bellatorCompositeViews = BELLATORModel.ChildModel.CompositeViews;
            _bellatorExcelViews = BELLATORModel.ChildModel.ExcelViews;
            _multiTrendInfos = new BELLATORMultiAttributeTrendInfos();
            _bellatorApp.DBManagerObj.PopulateCollection(_multiTrendInfos, "", false, true);
            _bellatorViewSharings = new BELLATORViewSharings();
            _bellatorApp.DBManagerObj.PopulateCollection(_bellatorViewSharings, "", false, true);
            _bellatorUnifiedSrchCriterias = BELLATORModel.ChildModel.UnifiedViewSearchCrtiterias;
		}

        public void SetMenuItemsText()
        {
            // Each caption comes from HeaderDispatcher by its SID key, so the menu follows
            // whatever text that lookup returns at construction time.
            mnuAdd.Text = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_ADD");
            mnuRemove.Text = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_DEL");
            mnuInsert.Text = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_INSERT");
            mnuRename.Text = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_RENAME");
            mnuPublishToOtherUsers.Text = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_SHARING");
        }

		/// <summary>
		/// Builds the menu hierarchy from _bellatorSearchGroupLevels and
		/// _bellatorSearchGroupLevelLinks and attaches its root to _barQuery. It returns true on
		/// success, and on any exception it returns false after Debug.Assert. Calling it twice
		/// without removing the earlier root adds a second root, which is why btnAddQuery_Click
		/// strips old roots first.
		/// </summary>
		public bool PopulateBarItems()
		{
			try
			{
				// htLevel maps LevelID to level, htChild maps a child's LevelID to its ParentID,
				// and htParent maps a ParentID to the ParentBarItem built for it.
				Hashtable htLevel = new Hashtable();
				Hashtable htParent = new Hashtable();
				Hashtable htChild = new Hashtable();

				foreach(BELLATORSearchGroupLevel level in _bellatorSearchGroupLevels)
				{
					// Hashtable.Add throws on a duplicate LevelID, which ends the whole build in
					// the catch block with a false result.
					htLevel.Add(level.LevelID, level);			
				}

				// First pass: each parent gets one ParentBarItem the first time it appears in a
				// link, and every child is added under it through AddBarItem. A child that is
				// itself a folder arrives here only as an empty placeholder bar made in
				// AddBarItem's default branch.
				foreach(BELLATORSearchGroupLevelLink levelLink in _bellatorSearchGroupLevelLinks)
				{
					// A child that appears in two links keeps only its last parent here.
					htChild[levelLink.ChildID] = levelLink.ParentID;
					if(htParent.ContainsKey(levelLink.ParentID))
					{
						ParentBarItem pBar = htParent[levelLink.ParentID] as ParentBarItem;
						BELLATORSearchGroupLevel searchGrpLevel = htLevel[levelLink.ChildID] as BELLATORSearchGroupLevel;

						AddBarItem(searchGrpLevel, pBar);						
					}
					else
					{
						// If a link names a ParentID with no level row, parentLevel is null,
						// reading its Name throws, and the method returns false.
						BELLATORSearchGroupLevel parentLevel = htLevel[levelLink.ParentID] as BELLATORSearchGroupLevel;
						BELLATORSearchGroupLevel childLevel = htLevel[levelLink.ChildID] as BELLATORSearchGroupLevel;

						ParentBarItem parentBar = new ParentBarItem(parentLevel.Name);
						ListItem parentlistItem = new ListItem();
						parentlistItem.ListItemType = "Level";
						parentlistItem.ListItemObject = parentLevel;
						parentBar.Tag = parentlistItem;
						// Registered with the manager before the bar is placed anywhere; the
						// second pass or the root step decides where it ends up.
						_mainFrameBarManager.Items.Add(parentBar);

						AddBarItem(childLevel, parentBar);
						htParent.Add(levelLink.ParentID, parentBar);
					}
				}
				
				// Second pass swaps each placeholder for the real bar. Example: links (0,A) and
				// (A,Q). Pass one builds bar 0 holding a placeholder for A, and bar A holding Q.
				// Here child A has parent 0, both are in htParent, the placeholder's index in bar
				// 0 is found, and bar A takes its slot.
				foreach(object pItemKey in htChild.Keys)
				{					
					string strChildKey = (string)pItemKey;
					string strParentKey = (string)htChild[pItemKey];

                    ParentBarItem currentParentPbItem = null;
                    ParentBarItem parentPbItem = null;
					if(htParent.ContainsKey(strChildKey))
					{
                        currentParentPbItem = htParent[strChildKey] as ParentBarItem;	
					}
					if(htParent.ContainsKey(strParentKey))
					{						
                        parentPbItem = htParent[strParentKey] as ParentBarItem;	                        
					}

                    if (parentPbItem != null && currentParentPbItem != null)
                    {
                        int position = -1;
                        int nCount = 0;
                        foreach (BarItem cBarItem in parentPbItem.Items)
                        {
                            ListItem cItem = cBarItem.Tag as ListItem;
                            ListItem cParentItem = currentParentPbItem.Tag as ListItem;
                            // Placeholder and real item are matched by reference on
                            // ListItemObject. Both hold the same BELLATORSearchGroupLevel instance
                            // taken from htLevel, so reference equality is enough here. A copy of
                            // the level would never match.
                            if (cItem.ListItemObject == cParentItem.ListItemObject)
                            {
                                position = nCount;
                                break;
                            }
                            nCount++;
                        }                        
                        // No placeholder is found when AddBarItem added nothing for the child, for
                        // example when its level row is missing; the child's bar then stays out of
                        // the grandparent.
                        if (position != -1)
                            parentPbItem.Items[position] = currentParentPbItem;                        
                    }
				}

				// With links present, the root is the bar built for ParentID "0", so it is null
				// unless some link has "0" as its parent. With no links at all, the root is built
				// directly from level "0", and a missing level "0" throws and ends in a false
				// result.
				ParentBarItem rootNode = null;
				if(htParent.Count > 0)
				{
					rootNode = htParent["0"] as ParentBarItem;                    
				}
				else
				{
					BELLATORSearchGroupLevel rootLevel = htLevel["0"] as BELLATORSearchGroupLevel;
					ListItem parentlistItem = new ListItem();
					parentlistItem.ListItemType = "Level";
					parentlistItem.ListItemObject = rootLevel;

					rootNode = new ParentBarItem(rootLevel.Name);
					rootNode.Tag = parentlistItem;                    
				}

                // The root goes into _barQuery and is also registered with the bar manager like
                // every other item.
                _barQuery.Items.Add(rootNode);
                _mainFrameBarManager.Items.Add(rootNode);
                
                // Only index 0 takes effect: the first item under the root starts a group in
                // _barQuery.
                for (int i = 0; i < rootNode.Items.Count; i++)
                {                    
                    BarItem bItem = rootNode.Items[i];
                    if (i == 0)
                        _barQuery.BeginGroupAt(bItem);
                }
                				
                // Adds levels that take part in no link, neither as child nor as parent, directly
                // under the root. Example: query Q has a level row but no link, so it lands under
                // the root; a folder with no link is of Type "Level" and is dropped.
                IDictionaryEnumerator enumerator = htLevel.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    DictionaryEntry entry = (DictionaryEntry)enumerator.Current;

                    string strQLevelID = (string)entry.Key;
                    if (strQLevelID != "0" && !htChild.ContainsKey(strQLevelID) && !htChild.ContainsValue(strQLevelID))
                    {
                        BELLATORSearchGroupLevel srcLevel = (BELLATORSearchGroupLevel)entry.Value;
                        if (srcLevel.Type != "Level")
                        {
                            AddBarItem(srcLevel, rootNode);
                        }                        
                    }
                }

                // Views with no level row at all are added after the filed ones;
                // CheckChildBarItemExists must run after both so that empty folders are judged on
                // their final content.
                AddBarsFromViews(rootNode);
                CheckChildBarItemExists(rootNode);

				// Only the root's direct items are sorted; items inside nested folders keep the
				// order in which they were added.
				OrgenizeViewScreenTreeSorter gElementCollectionSorter = new OrgenizeViewScreenTreeSorter();
				rootNode.Items.Sort(gElementCollectionSorter);
                
				return true;			
			}
			catch(Exception ex)
			{
				// Debug.Assert is conditional on the DEBUG symbol, so in release builds the
				// exception is dropped silently and only the false result remains.
				System.Diagnostics.Debug.Assert(false,ex.Message,ex.StackTrace);
				return false;
			}
		}

        /// <summary>
        /// Returns true when the bar holds at least one plain BarItem at any depth, and hides every
        /// nested folder that holds none. Example: folder F contains only empty folder G. G returns
        /// false and is hidden by F's call; F then has nothing visible, returns false and is hidden
        /// by its own parent. The bar passed in is never hidden by its own call.
        /// </summary>
        private bool CheckChildBarItemExists(ParentBarItem pBarItem)
        {
            bool boolHasChildNode = false;
            ArrayList pBarItemToHideList = new ArrayList();

            foreach (BarItem cBarItem in pBarItem.Items)
            {           
                // The exact type is compared, not inheritance, so a ParentBarItem never counts as
                // a leaf and items of other BarItem subclasses are ignored entirely.
                if (cBarItem.GetType().Equals(typeof(ParentBarItem)))
                {
                    if (!CheckChildBarItemExists(cBarItem as ParentBarItem))
                    {
                        pBarItemToHideList.Add(cBarItem);
                    }
                    else
                        boolHasChildNode = true;
                }
                else if(cBarItem.GetType().Equals(typeof(BarItem)))
                {
                    boolHasChildNode = true;
                }
            }

            // Hiding waits until the loop ends and uses a separate list, so the Items collection
            // is not changed while it is being enumerated.
            foreach (ParentBarItem cParentBarItem in pBarItemToHideList)
            {
                cParentBarItem.Visible = false;
            }

            return boolHasChildNode;
        }

		/// <summary>
		/// Adds the bar item for one level under parentBarItem. View types appear only when the
		/// user may read them and the view is IsSelected; any other Type, including "Level",
		/// becomes a nested ParentBarItem with no checks. A null level, which happens when a link
		/// names a missing row, adds nothing.
		/// </summary>
		private void AddBarItem(BELLATORSearchGroupLevel level, ParentBarItem parentBarItem)
		{			
            if (level == null)
                return;

            string strViewsLevelID = level.LevelID;
            string currentUserID = _bellatorApp.DBManagerObj.AccessControlModel.UserID;
            // The sharing record is looked up by the current user and the level's ID, which for a
            // filed view is the view's own ID.
            BELLATORViewSharing viewShr = _bellatorViewSharings.GetViewSharingByUserIDAndViewID(currentUserID, strViewsLevelID);

            // Owners always see their views. Others see a view only when a sharing record exists
            // with ReadPermission set. Example: a level owned by another user appears with a
            // record whose ReadPermission is true, and is skipped with no record or with
            // ReadPermission false.
            bool hasViewPermission = true;
            // If view sharing is enabled, then check for read permission
            if (viewShr != null)
            {
                if (!viewShr.ReadPermission && level.UserID != currentUserID) // other user has no read permission
                    hasViewPermission = false;
            }
            else
            {
                if (level.UserID != currentUserID)
                    hasViewPermission = false;
            }
		    // link levels to objects
			switch(level.Type)
			{
			    case "Query":
                    if (!hasViewPermission)
                        return;
					BELLATORSearchCriteria searchCriteria = _bellatorSearchCriterias.GetSearchCriteriaByID(level.LevelID);

                    // A criterion that exists but is unchecked in the tree gets no menu entry, so
                    // the checkboxes decide what the menu shows.
                    if (searchCriteria != null && searchCriteria.IsSelected) // added IsSelected
                    {
					    ListItem queryListItem = new ListItem();
					    queryListItem.ListItemType = "Query";
					    queryListItem.ListItemObject = searchCriteria;						
  
					    BarItem queryBarItem = new BarItem();
					    queryBarItem.Text = searchCriteria.Name;
                        queryBarItem.ID = searchCriteria.ID;
					    queryBarItem.Tag = queryListItem;
					    queryBarItem.ImageList = _bellatorApp.MainFrame.ImageList3;
					    // Image 9 is the default; Source "I/O" selects 44, and "GP" or "DA" select
					    // 51.
					    int imgIndex = 9;
					    if (searchCriteria.Source == "I/O")
					    {
						    imgIndex = 44;
					    }
					    else if (searchCriteria.Source == "GP")
					    {
						    imgIndex = 51;
					    }
					    else if (searchCriteria.Source == "DA")
					    {
						    imgIndex = 51;
					    }
					    queryBarItem.ImageIndex = imgIndex;
					    // All view items share barItemQuery_Click, which picks the opener from the
					    // ListItemType in the item's Tag.
					    queryBarItem.Click += new EventHandler(barItemQuery_Click);
					    _mainFrameBarManager.Items.Add(queryBarItem);
					    parentBarItem.Items.Add(queryBarItem);
                    }
					break;
				case "Graphics":
                    if (!hasViewPermission)
                        return;
					// Saved views are looked up in the static model collection, not in a field of
					// this form.
					BELLATORSavedView savedView = BELLATORModel.SavedViews.GetSavedViewFromID(level.LevelID);

                    if (savedView != null && savedView.IsSelected)  // added IsSelected
                    {
					    ListItem graphicsListItem = new ListItem();
					    graphicsListItem.ListItemType = "Graphics";
					    graphicsListItem.ListItemObject = savedView;

					    BarItem graphicsBarItem = new BarItem();
					    graphicsBarItem.Text = savedView.SavedViewName;
                        graphicsBarItem.ID = savedView.ID;
					    graphicsBarItem.Tag = graphicsListItem;
                        graphicsBarItem.ImageList = _bellatorApp.MainFrame.ImageList3;
				        graphicsBarItem.ImageIndex = 53;
                        graphicsBarItem.Click += new EventHandler(barItemQuery_Click);
					    _mainFrameBarManager.Items.Add(graphicsBarItem);
					    parentBarItem.Items.Add(graphicsBarItem);
                    }
					break;
                case "ExcelView":
                    if (!hasViewPermission)
                        return;
                    BELLATORExcelView excelView = _bellatorExcelViews.GetExcelViewFromID(level.LevelID);

                    if (excelView != null && excelView.IsSelected) // added IsSelected
                    {
                        ListItem excelListItem = new ListItem();
                        excelListItem.ListItemType = "ExcelView";
                        excelListItem.ListItemObject = excelView;

                        BarItem excelBarItem = new BarItem();
                        // Excel and multi-trend items take their caption from the group level's
                        // Name, while the other view types use their own object's name.
                        excelBarItem.Text = level.Name;
                        excelBarItem.ID = excelView.ID; 
                        excelBarItem.Tag = excelListItem;
                        excelBarItem.ImageList = _bellatorApp.MainFrame.ImageList3;
                        excelBarItem.ImageIndex = 72;
                        excelBarItem.Click += new EventHandler(barItemQuery_Click);

                        _mainFrameBarManager.Items.Add(excelBarItem);
                        parentBarItem.Items.Add(excelBarItem);
                    }
                    break;
                case "CompositeViews":
                    if (!hasViewPermission)
                        return;
                    BELLATORCompositeView compositeView = _bellatorCompositeViews.GetCompositeViewFromID(level.LevelID);

                    if (compositeView != null && compositeView.IsSelected) // added IsSelected
                    {
                        ListItem compListItem = new ListItem();
                        compListItem.ListItemType = "CompositeViews";
                        compListItem.ListItemObject = compositeView;
                        
                        BarItem compBarItem = new BarItem();
                        compBarItem.Text = compositeView.Name;
                        compBarItem.ID = compositeView.ID;
                        compBarItem.Tag = compListItem;
                        compBarItem.ImageList = _bellatorApp.MainFrame.ImageList3;
                        compBarItem.ImageIndex = 42;
                        compBarItem.Click += new EventHandler(barItemQuery_Click);
                        
                        _mainFrameBarManager.Items.Add(compBarItem);
                        parentBarItem.Items.Add(compBarItem);
                    }

                    break;
                case "UnifiedView":
                    if (!hasViewPermission)
                        return;
                    BELLATORUnifiedViewSearchCrtiteria unifiedView = _bellatorUnifiedSrchCriterias.GetUnifiedViewByID(level.LevelID);

                    if (unifiedView != null && unifiedView.IsSelected) // added IsSelected
                    {
                        ListItem untdViewListItem = new ListItem();
                        untdViewListItem.ListItemType = "UnifiedView";
                        untdViewListItem.ListItemObject = unifiedView;

                        BarItem untdViewBarItem = new BarItem();
                        untdViewBarItem.Text = unifiedView.Name;
                        untdViewBarItem.ID = unifiedView.ID;
                        untdViewBarItem.Tag = untdViewListItem;
                        untdViewBarItem.ImageList = _bellatorApp.MainFrame.ImageList3;
                        untdViewBarItem.ImageIndex = 47;
                        untdViewBarItem.Click += new EventHandler(barItemQuery_Click);

                        _mainFrameBarManager.Items.Add(untdViewBarItem);
                        parentBarItem.Items.Add(untdViewBarItem);
                    }

                    break;
                case "MultiTrend":
                    if (!hasViewPermission)
                        return;
                    BELLATORMultiAttributeTrendInfo multiInfo = _multiTrendInfos.GetMultiTrendFromID(level.LevelID);

                    if (multiInfo != null && multiInfo.IsSelected) // added IsSelected
                    {
                        ListItem multiListItem = new ListItem();
                        multiListItem.ListItemType = "MultiTrend";
                        multiListItem.ListItemObject = multiInfo;

                        BarItem multiBarItem = new BarItem();
                        multiBarItem.Text = level.Name;
                        multiBarItem.ID = multiInfo.ID;
                        multiBarItem.Tag = multiListItem;
                        multiBarItem.ImageList = _bellatorApp.MainFrame.ImageList3;
                        multiBarItem.ImageIndex = 67;
                        multiBarItem.Click += new EventHandler(barItemQuery_Click);

                        _mainFrameBarManager.Items.Add(multiBarItem);
                        parentBarItem.Items.Add(multiBarItem);
                    }

                    break;
				// Folders are added unconditionally, even when empty; CheckChildBarItemExists
				// hides the empty ones after the whole menu is built.
				default:
					// Do not link levels to objects					
                    ParentBarItem levelParentBarItem = new ParentBarItem(level.Name);
                    ListItem levelListItem = new ListItem();
					levelListItem.ListItemType = "Level";
					levelListItem.ListItemObject = level;
                    levelParentBarItem.Tag = levelListItem;

                    _mainFrameBarManager.Items.Add(levelParentBarItem);
					parentBarItem.Items.Add(levelParentBarItem);
					break;
			}
		}

        /// <summary>
        /// Adds the current user's selected views that have no group level row, directly under the
        /// root. Filed views have a row and arrive through AddBarItem instead, so no view is added
        /// twice. Views owned by other users are never added here, whatever their sharing records
        /// say.
        /// </summary>
        private void AddBarsFromViews(ParentBarItem parentBarItem)
        {
            // do not add new query
            foreach (BELLATORSearchCriteria searchCriteria in _bellatorSearchCriterias)
            {
                BELLATORSearchGroupLevel grpLevel = _bellatorSearchGroupLevels.GetLevelFromID(searchCriteria.ID);

                if (grpLevel == null && searchCriteria.UserID == _bellatorApp.DBManagerObj.AccessControlModel.UserID &&
                    searchCriteria.IsSelected) // regression
                {
                    ListItem item = new ListItem();
                    item.ListItemType = "Query";
                    item.ListItemObject = searchCriteria;

                    BarItem queryBarItem = new BarItem();
                    queryBarItem.Text = searchCriteria.Name;
                    queryBarItem.ID = searchCriteria.ID;
                    queryBarItem.Tag = item;
                    queryBarItem.ImageList = _bellatorApp.MainFrame.ImageList3;
                    // Same icon choice as in AddBarItem: 44 for "I/O", 51 for "GP" or "DA",
                    // otherwise 9.
                    int imgIndex = 9;
                    if (searchCriteria.Source == "I/O")
                    {
                        imgIndex = 44;
                    }
                    else if (searchCriteria.Source == "GP")
                    {
                        imgIndex = 51;
                    }
                    else if (searchCriteria.Source == "DA")
                    {
                        imgIndex = 51;
                    }
                    queryBarItem.ImageIndex = imgIndex;
                    queryBarItem.Click += new EventHandler(barItemQuery_Click);
                    _mainFrameBarManager.Items.Add(queryBarItem);
                    parentBarItem.Items.Add(queryBarItem);
                }
            }

            foreach (BELLATORSavedView savedView in BELLATORModel.SavedViews)
            {
                BELLATORSearchGroupLevel grpLevel = _bellatorSearchGroupLevels.GetLevelFromID(savedView.ID);

                if (grpLevel == null && savedView.UserID == _bellatorApp.DBManagerObj.AccessControlModel.UserID &&
                    savedView.IsSelected) // regression
                {
                    ListItem item = new ListItem();
                    item.ListItemType = "Graphics";
                    item.ListItemObject = savedView;

                    BarItem graphicsBarItem = new BarItem();
                    graphicsBarItem.Text = savedView.SavedViewName;
                    graphicsBarItem.ID = savedView.ID;
                    graphicsBarItem.Tag = item;
                    graphicsBarItem.ImageList = _bellatorApp.MainFrame.ImageList3;
                    graphicsBarItem.ImageIndex = 53;
                    graphicsBarItem.Click += new EventHandler(barItemQuery_Click);
                    _mainFrameBarManager.Items.Add(graphicsBarItem);
                    parentBarItem.Items.Add(graphicsBarItem);
                }
            }

            foreach (BELLATORExcelView excelView in _bellatorExcelViews)
            {
                BELLATORSearchGroupLevel grpLevel = _bellatorSearchGroupLevels.GetLevelFromID(excelView.ID);

                if (grpLevel == null && excelView.UserID == _bellatorApp.DBManagerObj.AccessControlModel.UserID &&
                    excelView.IsSelected) // regression
                {
                    ListItem item = new ListItem();
                    item.ListItemType = "ExcelView";
                    item.ListItemObject = excelView;

                    BarItem excelBarItem = new BarItem();
                    
                    excelBarItem.Text = string.Empty;
                    // Excel views get their caption from the chart record behind ViewID. "Chart"
                    // and "Misc" read BELLATORChart.DisplayName, "Charts" reads BELLATORChartItem.Name, and
                    // any other ViewType leaves the caption empty. Each such view costs one
                    // database read.
                    if (excelView.ViewType == "Chart" || excelView.ViewType == "Misc")
                    {
                        BELLATORChart chart = new BELLATORChart();
                        // EscapeSqlValue doubles any single quote so the ID stays inside the
                        // quoted literal of the where clause.
                        _bellatorApp.DBManagerObj.PopulateObject(chart, typeof(BELLATORChart), " where ID='" + EscapeSqlValue(excelView.ViewID) + "'");
                        excelBarItem.Text = chart.DisplayName;
                    }
                    else if (excelView.ViewType == "Charts")
                    {
                        BELLATORChartItem chartItem = new BELLATORChartItem();
                        _bellatorApp.DBManagerObj.PopulateObject(chartItem, typeof(BELLATORChartItem), " where ID='" + EscapeSqlValue(excelView.ViewID) + "'");
                        excelBarItem.Text = chartItem.Name;
                    }
                    excelBarItem.ID = excelView.ID;
                    excelBarItem.Tag = item;
                    excelBarItem.ImageList = _bellatorApp.MainFrame.ImageList3;
                    // Unfiled Excel views use image 2 here, while filed ones in AddBarItem use 72.
                    excelBarItem.ImageIndex = 2;
                    excelBarItem.Click += new EventHandler(barItemQuery_Click);
                    _mainFrameBarManager.Items.Add(excelBarItem);
                    parentBarItem.Items.Add(excelBarItem);
                }
            }

            foreach (BELLATORCompositeView compView in _bellatorCompositeViews)
            {
                BELLATORSearchGroupLevel grpLevel = _bellatorSearchGroupLevels.GetLevelFromID(compView.ID);

                if (grpLevel == null && compView.UserID == _bellatorApp.DBManagerObj.AccessControlModel.UserID &&
                    compView.IsSelected) // regression
                {
                    ListItem item = new ListItem();
                    item.ListItemType = "CompositeViews";
                    item.ListItemObject = compView;

                    BarItem compViewBarItem = new BarItem();
                    compViewBarItem.Text = compView.Name;
                    compViewBarItem.ID = compView.ID;
                    compViewBarItem.Tag = item;
                    compViewBarItem.ImageList = _bellatorApp.MainFrame.ImageList3;
                    compViewBarItem.ImageIndex = 42;
                    compViewBarItem.Click += new EventHandler(barItemQuery_Click);
                    _mainFrameBarManager.Items.Add(compViewBarItem);
                    parentBarItem.Items.Add(compViewBarItem);
                }
            }

            foreach (BELLATORMultiAttributeTrendInfo mAttInfo in _multiTrendInfos)
            {
                BELLATORSearchGroupLevel grpLevel = _bellatorSearchGroupLevels.GetLevelFromID(mAttInfo.ID);

                if (grpLevel == null && mAttInfo.UserID == _bellatorApp.DBManagerObj.AccessControlModel.UserID &&
                    mAttInfo.IsSelected) // regression
                {
                    ListItem item = new ListItem();
                    item.ListItemType = "MultiTrend";
                    item.ListItemObject = mAttInfo;

                    BarItem compViewBarItem = new BarItem();
                    compViewBarItem.Text = mAttInfo.Name;
                    compViewBarItem.ID = mAttInfo.ID;
                    compViewBarItem.Tag = item;
                    compViewBarItem.ImageList = _bellatorApp.MainFrame.ImageList3;
                    compViewBarItem.ImageIndex = 42;
                    compViewBarItem.Click += new EventHandler(barItemQuery_Click);
                    _mainFrameBarManager.Items.Add(compViewBarItem);
                    parentBarItem.Items.Add(compViewBarItem);
                }
            }

        }

        /// <summary>
        /// Fills trvSearchLevels with the same two-pass algorithm as PopulateBarItems, using
        /// TreeNodes instead of bars: links first, placeholder replacement, root, unlinked levels,
        /// then unfiled views. It returns false on any exception. Unlike the menu, every permitted
        /// view appears whether or not it is selected, with its checkbox showing IsSelected.
        /// </summary>
        private bool PopulateTreeView(System.Windows.Forms.TreeView treeView, BELLATORSearchGroupLevels levels, BELLATORSearchGroupLevelLinks levelLinks)
        {
            // need to clear treeview so treenodes don't get duplicated
            trvSearchLevels.Nodes.Clear();

            trvSearchLevels.ImageList = _bellatorApp.MainFrame.ImageList3;
            
            try
            {
                Hashtable htLevel = new Hashtable();
                Hashtable htParent = new Hashtable();
                Hashtable htChild = new Hashtable();
            
                foreach(BELLATORSearchGroupLevel level in levels)
                {
                    // A duplicate LevelID throws here and leaves the tree cleared, with the method
                    // returning false.
                    htLevel.Add(level.LevelID, level);			
                }

                foreach(BELLATORSearchGroupLevelLink levelLink in levelLinks)
                {
                    // A child named in more than one link keeps only the parent of the last such
                    // link in htChild.
                    htChild[levelLink.ChildID] = levelLink.ParentID;
                    if(htParent.ContainsKey(levelLink.ParentID))
                    {
                        TreeNode parentNode = htParent[levelLink.ParentID] as TreeNode;
                        BELLATORSearchGroupLevel searchGrpLevel = htLevel[levelLink.ChildID] as BELLATORSearchGroupLevel;

                        AddNode(searchGrpLevel, parentNode);						
                    }
                    else
                    {
                        BELLATORSearchGroupLevel parentLevel = htLevel[levelLink.ParentID] as BELLATORSearchGroupLevel;
                        BELLATORSearchGroupLevel childLevel = htLevel[levelLink.ChildID] as BELLATORSearchGroupLevel;

                        TreeNode parentNode = new TreeNode(parentLevel.Name);
                        ListItem parentlistItem = new ListItem();
                        parentlistItem.ListItemType = "Level";
                        parentlistItem.ListItemObject = parentLevel;
                        parentNode.Tag = parentlistItem;

                        // new stuff
                        parentNode.ImageIndex = 24;
                        parentNode.SelectedImageIndex = 24;

                        AddNode(childLevel, parentNode);                        
                        htParent.Add(levelLink.ParentID, parentNode);
                    }
                }

                foreach(object pItemKey in htChild.Keys)
                {					
                    string strChildKey = (string)pItemKey;
                    string strParentKey = (string)htChild[pItemKey];

                    TreeNode parentNode = null;
                    TreeNode curParentNode = null;
                    if(htParent.ContainsKey(strChildKey))
                    {
                        curParentNode = htParent[strChildKey] as TreeNode;	
                    }
                    if(htParent.ContainsKey(strParentKey))
                    {						
                        parentNode = htParent[strParentKey] as TreeNode;	                        
                    }

                    // Same placeholder swap as in PopulateBarItems, matched by reference on
                    // ListItemObject. Here the index is read from node.Index and the
                    // TreeNodeCollection indexer replaces the node in that slot.
                    if (curParentNode != null && parentNode != null)
                    {
                        int position = -1;
                        foreach (TreeNode node in parentNode.Nodes)
                        {
                            ListItem cItem = node.Tag as ListItem;
                            ListItem cParentItem = curParentNode.Tag as ListItem;
                            if (cItem.ListItemObject == cParentItem.ListItemObject)
                            {
                                position = node.Index;
                                break;
                            }
                        }

                        if (position != -1)
                            parentNode.Nodes[position] = curParentNode; // replace to position
                    }
                }

                TreeNode rootNode = null;
                if(htParent.Count > 0)
                {
                    // As in the menu build, the root is the node made for ParentID "0" whenever
                    // any link exists.
                    rootNode = htParent["0"] as TreeNode;
                }
                else
                {
                    BELLATORSearchGroupLevel rootLevel = htLevel["0"] as BELLATORSearchGroupLevel;
                    ListItem parentlistItem = new ListItem();
                    parentlistItem.ListItemType = "Level";
                    parentlistItem.ListItemObject = rootLevel;

                    rootNode = new TreeNode(rootLevel.Name);
                    rootNode.Tag = parentlistItem;

                    // new !!
                    rootNode.ImageIndex = 24;
                    rootNode.SelectedImageIndex = 24;
                }
                // The tree was cleared at the start, so the root becomes Nodes[0], which
                // FirstTimeParentCheck, UpdateLevels and the check logic below rely on.
                trvSearchLevels.Nodes.Add(rootNode);

                IDictionaryEnumerator enumerator = htLevel.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    DictionaryEntry entry = (DictionaryEntry) enumerator.Current;

                    string strQLevelID = (string) entry.Key;
                    // A level is placed under the root here only when no link mentions it at all
                    // and it is not a folder, so folders with no link are not shown.
                    if (strQLevelID != "0" && !htChild.ContainsKey(strQLevelID) && !htChild.ContainsValue(strQLevelID))
                    {
                        BELLATORSearchGroupLevel srcLevel = (BELLATORSearchGroupLevel) entry.Value;
                        if (srcLevel.Type != "Level")
                        {
                            AddNode(srcLevel,rootNode);
                        }
                    }
                }

                // The parent check runs last so that every leaf, including unfiled views, is
                // already in place when each folder's checkbox is derived from its children.
                AddNodesFromViews(rootNode);
                FirstTimeParentCheck(trvSearchLevels.Nodes[0]);
                // Only the root is expanded; nested folders start collapsed.
                trvSearchLevels.Nodes[0].Expand();

                return true;			
            }
            catch(Exception ex)
            {
                System.Diagnostics.Debug.Assert(false,ex.Message,ex.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Adds the current user's views that have no group level row as direct children of
        /// trvNode. Unlike AddBarsFromViews, unselected views are included, and their checkbox
        /// starts at the view's IsSelected value.
        /// </summary>
        private void AddNodesFromViews(TreeNode trvNode)
        {
            // do not add new query
            foreach (BELLATORSearchCriteria searchCriteria in _bellatorSearchCriterias)
            {
                BELLATORSearchGroupLevel grpLevel = _bellatorSearchGroupLevels.GetLevelFromID(searchCriteria.ID);

                if (grpLevel == null && searchCriteria.UserID == _bellatorApp.DBManagerObj.AccessControlModel.UserID)
                {
                    TreeNode node = new TreeNode(searchCriteria.Name);
                    ListItem item = new ListItem();
                    item.ListItemType = "Query";
                    item.ListItemObject = searchCriteria;
                    node.Tag = item;
                    int imgIndex = 9;
                    if (searchCriteria.Source == "I/O")
                    {
                        imgIndex = 44;
                    }
                    else if (searchCriteria.Source == "GP")
                    {
                        imgIndex = 51;
                    }
                    else if (searchCriteria.Source == "DA")
                    {
                        imgIndex = 51;
                    }
                    node.ImageIndex = imgIndex;
                    // A query node keeps image 9 when selected, while its normal image follows the
                    // Source value as in the other branches.
                    node.SelectedImageIndex = 9;
                    trvNode.Nodes.Add(node);
                    node.Checked = searchCriteria.IsSelected;
                }
            }

            foreach (BELLATORSavedView savedView in BELLATORModel.SavedViews)
            {
                BELLATORSearchGroupLevel grpLevel = _bellatorSearchGroupLevels.GetLevelFromID(savedView.ID);

                if (grpLevel == null && savedView.UserID == _bellatorApp.DBManagerObj.AccessControlModel.UserID)
                {
                    TreeNode node = new TreeNode(savedView.SavedViewName);
                    ListItem item = new ListItem();
                    item.ListItemType = "Graphics";
                    item.ListItemObject = savedView;
                    node.Tag = item;
                    node.ImageIndex = 53;
                    node.SelectedImageIndex = 53;
                    trvNode.Nodes.Add(node);
                    node.Checked = savedView.IsSelected;
                }
            }

            foreach (BELLATORExcelView excelView in _bellatorExcelViews)
            {
                BELLATORSearchGroupLevel grpLevel = _bellatorSearchGroupLevels.GetLevelFromID(excelView.ID);

                if (grpLevel == null && excelView.UserID == _bellatorApp.DBManagerObj.AccessControlModel.UserID)
                {
                    // Excel view captions are read from the chart records with one database query
                    // per view; a ViewType other than "Chart", "Misc" or "Charts" leaves the
                    // caption empty.
                    string displayName = string.Empty;
                    if (excelView.ViewType == "Chart" || excelView.ViewType == "Misc")
                    {
                        BELLATORChart chart = new BELLATORChart();
                        _bellatorApp.DBManagerObj.PopulateObject(chart, typeof(BELLATORChart), " where ID='" + EscapeSqlValue(excelView.ViewID) + "'");
                        displayName = chart.DisplayName;
                    }
                    else if (excelView.ViewType == "Charts")
                    {
                        BELLATORChartItem chartItem = new BELLATORChartItem();
                        _bellatorApp.DBManagerObj.PopulateObject(chartItem, typeof(BELLATORChartItem), " where ID='" + EscapeSqlValue(excelView.ViewID) + "'");
                        displayName = chartItem.Name;
                    }                    

                    TreeNode node = new TreeNode(displayName);
                    ListItem item = new ListItem();
                    item.ListItemType = "ExcelView";
                    item.ListItemObject = excelView;
                    node.Tag = item;
                    node.ImageIndex = 2;
                    node.SelectedImageIndex = 2;
                    trvNode.Nodes.Add(node);
                    node.Checked = excelView.IsSelected;
                }
            }

            foreach (BELLATORCompositeView compView in _bellatorCompositeViews)
            {
                BELLATORSearchGroupLevel grpLevel = _bellatorSearchGroupLevels.GetLevelFromID(compView.ID);

                if (grpLevel == null && compView.UserID == _bellatorApp.DBManagerObj.AccessControlModel.UserID)
                {
                    TreeNode node = new TreeNode(compView.Name);
                    ListItem item = new ListItem();
                    item.ListItemType = "CompositeViews";
                    item.ListItemObject = compView;
                    node.Tag = item;
                    node.ImageIndex = 42;
                    node.SelectedImageIndex = 42;
                    trvNode.Nodes.Add(node);
                    node.Checked = compView.IsSelected;
                }
            }

            foreach (BELLATORMultiAttributeTrendInfo mAttInfo in _multiTrendInfos)
            {
                BELLATORSearchGroupLevel grpLevel = _bellatorSearchGroupLevels.GetLevelFromID(mAttInfo.ID);

                if (grpLevel == null && mAttInfo.UserID == _bellatorApp.DBManagerObj.AccessControlModel.UserID)
                {
                    TreeNode node = new TreeNode(mAttInfo.Name);
                    ListItem item = new ListItem();
                    item.ListItemType = "MultiTrend";
                    item.ListItemObject = mAttInfo;
                    node.Tag = item;
                    node.ImageIndex = 67;
                    node.SelectedImageIndex = 67;
                    trvNode.Nodes.Add(node);
                    node.Checked = mAttInfo.IsSelected;
                }
            }
        }
		
        /// <summary>
        /// Tree counterpart of AddBarItem. The same read-permission rule applies to view types and
        /// folders are always added, but a found view is added whether or not it is selected, and
        /// its checkbox is set from IsSelected.
        /// </summary>
        private void AddNode(BELLATORSearchGroupLevel level,TreeNode trvNode)
		{
            if (level == null)
                return;

            string strViewsLevelID = level.LevelID;
            string currentUserID = _bellatorApp.DBManagerObj.AccessControlModel.UserID;
            BELLATORViewSharing viewShr = _bellatorViewSharings.GetViewSharingByUserIDAndViewID(currentUserID, strViewsLevelID);

            bool hasViewPermission = true;
            // If view sharing is enabled, then check for read permission
            if (viewShr != null)
            {
                if (!viewShr.ReadPermission && level.UserID != currentUserID) // other user has no read permission
                    hasViewPermission = false;
            }
            else
            {
                if (level.UserID != currentUserID)
                    hasViewPermission = false;
            }

  
			// link levels to objects
			switch(level.Type)
			{
			    case "Query":
                    if (!hasViewPermission)
                        return;
					BELLATORSearchCriteria searchCriteria = _bellatorSearchCriterias.GetSearchCriteriaByID(level.LevelID);

                    if (searchCriteria != null)
                    {
					    TreeNode node = new TreeNode(searchCriteria.Name);
					    ListItem item = new ListItem();
					    item.ListItemType = "Query";
					    item.ListItemObject = searchCriteria;
					    node.Tag = item;
					    int imgIndex = 9;
					    if (searchCriteria.Source == "I/O")
					    {
						    imgIndex = 44;
					    }
					    else if (searchCriteria.Source == "GP")
					    {
						    imgIndex = 51;
					    }
					    else if (searchCriteria.Source == "DA")
					    {
						    imgIndex = 51;
					    }
					    node.ImageIndex = imgIndex;
					    node.SelectedImageIndex = imgIndex;
					    trvNode.Nodes.Add(node);
					    // Checked is set after the node has joined the tree, from the query's
					    // IsSelected flag.
					    node.Checked = searchCriteria.IsSelected;
                    }
					break;
				case "Graphics":
                    if (!hasViewPermission)
                        return;
					BELLATORSavedView savedView = BELLATORModel.SavedViews.GetSavedViewFromID(level.LevelID);

                    if (savedView != null)
                    {
					    TreeNode node = new TreeNode(savedView.SavedViewName);
					    ListItem item = new ListItem();
					    item.ListItemType = "Graphics";
					    item.ListItemObject = savedView;
					    node.Tag = item;
				        node.ImageIndex = 53;
				        node.SelectedImageIndex = 53;
					    trvNode.Nodes.Add(node);
					    node.Checked = savedView.IsSelected;
                    }
					break;
                case "ExcelView":
                    if (!hasViewPermission)
                        return;
                    BELLATORExcelView excelView = _bellatorExcelViews.GetExcelViewFromID(level.LevelID);

                    if (excelView != null)
                    {
                        // As in the menu, a filed Excel view shows the group level's Name rather
                        // than a chart name.
                        TreeNode node = new TreeNode(level.Name);
                        ListItem item = new ListItem();
                        item.ListItemType = "ExcelView";
                        item.ListItemObject = excelView;
                        node.Tag = item;
                        node.ImageIndex = 2;
                        node.SelectedImageIndex = 2;
                        trvNode.Nodes.Add(node);
                        node.Checked = excelView.IsSelected;
                    }

                    break;
                case "CompositeViews":
                    if (!hasViewPermission)
                        return;
                    BELLATORCompositeView compositeView = _bellatorCompositeViews.GetCompositeViewFromID(level.LevelID);

                    if (compositeView != null)
                    {
                        TreeNode node = new TreeNode(compositeView.Name);
                        ListItem item = new ListItem();
                        item.ListItemType = "CompositeViews";
                        item.ListItemObject = compositeView;
                        node.Tag = item;
                        node.ImageIndex = 42;
                        node.SelectedImageIndex = 42;
                        trvNode.Nodes.Add(node);
                        node.Checked = compositeView.IsSelected;
                    }

                    break;
                case "UnifiedView":
                    if (!hasViewPermission)
                        return;
                    BELLATORUnifiedViewSearchCrtiteria unifiedView = _bellatorUnifiedSrchCriterias.GetUnifiedViewByID(level.LevelID);

                    if (unifiedView != null)
                    {
                        TreeNode node = new TreeNode(unifiedView.Name);
                        ListItem item = new ListItem();
                        item.ListItemType = "UnifiedView";
                        item.ListItemObject = unifiedView;
                        node.Tag = item;
                        node.ImageIndex = 47;
                        node.SelectedImageIndex = 47;
                        trvNode.Nodes.Add(node);
                        node.Checked = unifiedView.IsSelected;
                    }

                    break;
                case "MultiTrend":
                    if (!hasViewPermission)
                        return;
                    BELLATORMultiAttributeTrendInfo mAttrInfo = _multiTrendInfos.GetMultiTrendFromID(level.LevelID);

                    if (mAttrInfo != null)
                    {
                        TreeNode node = new TreeNode(mAttrInfo.Name);
                        ListItem item = new ListItem();
                        item.ListItemType = "MultiTrend";
                        item.ListItemObject = mAttrInfo;
                        node.Tag = item;
                        node.ImageIndex = 67;
                        node.SelectedImageIndex = 67;
                        trvNode.Nodes.Add(node);
                        node.Checked = mAttrInfo.IsSelected;
                    }

                    break;
				// Any Type not listed above, including "Level", becomes a folder node whose
				// ListItem holds the level itself.
				default:
					// Do not link levels to objects					
					TreeNode levelNode = new TreeNode(level.Name);
					ListItem levelItem = new ListItem();
					levelItem.ListItemType = "Level";
					levelItem.ListItemObject = level;
					levelNode.Tag = levelItem;
                    levelNode.ImageIndex = 24;
                    levelNode.SelectedImageIndex = 24;
					trvNode.Nodes.Add(levelNode);
					break;
			}
		}

		/// <summary>
		/// Breadth-first walk of the link collection from parentLevelID, returning that ID first
		/// and then every descendant ID. Example: links (A,B), (A,C) and (B,D) give A, B, C, D for
		/// "A". It returns null after Debug.Assert if an exception occurs.
		/// </summary>
		private ArrayList GetAllChildLevels(string parentLevelID)
		{			
			try
			{
			ArrayList AllChilds = new ArrayList();

			Queue queue = new Queue();
			queue.Enqueue(parentLevelID);
			while(queue.Count > 0)
			{
				string parentID = (string)queue.Dequeue();
				AllChilds.Add(parentID);

				// Every link is scanned for each dequeued ID, and links flagged DELETE are
				// followed like any other.
				foreach(BELLATORSearchGroupLevelLink levelLink in _bellatorSearchGroupLevelLinks)
				{
					if(levelLink.ParentID == parentID)
					{
						queue.Enqueue(levelLink.ChildID);
					}
				}
			}

			return AllChilds;
			}
			catch(Exception ex)
			{
				System.Diagnostics.Debug.Assert(false,ex.Message,ex.StackTrace);
				return null;
			}
		}

        /// <summary>
        /// Commits the tree edits when OK is pressed. The view behind every level flagged DELETE is
        /// deleted first, then both collections are committed with their flags, then the deleted
        /// levels leave memory, and finally the links are rebuilt from the tree. Taking deleted
        /// levels out before the commit would keep their delete from reaching the database.
        /// </summary>
        private void UpdateLevels()
        {
            ArrayList deleteIteams = new ArrayList();
            foreach (BELLATORSearchGroupLevel level in _bellatorSearchGroupLevels)
            {
                if (level.ObjectState == Enums.DBOperation.DELETE)
                {
                    RemoveListItem(level);
                    deleteIteams.Add(level);
                }
            }
            // Levels are committed before links, in one call per collection.
            _bellatorApp.DBManagerObj.CommitCollection(_bellatorSearchGroupLevels);
            _bellatorApp.DBManagerObj.CommitCollection(_bellatorSearchGroupLevelLinks);

            for (int i = 0; i < deleteIteams.Count; i++)
            {
                BELLATORSearchGroupLevel srhLevel = deleteIteams[i] as BELLATORSearchGroupLevel;
                _bellatorSearchGroupLevels.Remove(srhLevel);
            }

            _bellatorSearchGroupLevels.RefreshCollection();
            // After the commit the links are cleared and rebuilt from the tree in memory, so the
            // PopulateBarItems call that follows in btnAddQuery_Click builds the menu from the
            // tree's current shape.
            _bellatorSearchGroupLevelLinks.Clear();

            TreeNode rootTrvNode = trvSearchLevels.Nodes[0];
            if (rootTrvNode.Nodes != null && rootTrvNode.Nodes.Count > 0)
            {
                GetAllChildLevels(rootTrvNode);
            }

            trvSearchLevels.TreeViewNodeSorter = new OrgenizeViewScreenTreeSorter();
            trvSearchLevels.Sort();
        }

		/// <summary>
		/// Pre-order walk that adds one link for each node under trvNode, pairing the node's ID
		/// with its parent's. Example: root 0 holding folder F, which holds query Q, yields (0,F)
		/// and then (F,Q).
		/// </summary>
		private void GetAllChildLevels(TreeNode trvNode)
		{
			for(int i = 0; i < trvNode.Nodes.Count; i++)
			{
				TreeNode node = trvNode.Nodes[i];

				BELLATORSearchGroupLevelLink levelLink = new BELLATORSearchGroupLevelLink();
				levelLink.ChildID = GetID(node);
				levelLink.ParentID = GetID(node.Parent);				                              
				_bellatorSearchGroupLevelLinks.Add(levelLink);

				if(node.Nodes != null && node.Nodes.Count > 0)
				{					
					this.GetAllChildLevels(node);
				}
			}
		}

		/// <summary>
		/// Returns the ID that links use for a node: the view's ID for view types, the LevelID for
		/// folders. A Tag that is not a ListItem, or a folder ListItem with no object yet, throws a
		/// NullReferenceException.
		/// </summary>
		private string GetID(TreeNode trvNode)
		{			
			string pID = null;

			ListItem listItem = trvNode.Tag as ListItem;
			
			switch(listItem.ListItemType)
			{
				case "Query":											
					BELLATORSearchCriteria searchCriteria = listItem.ListItemObject as BELLATORSearchCriteria;
					pID = searchCriteria.ID;					
					break;
				case "Graphics":										
					BELLATORSavedView savedView = listItem.ListItemObject as BELLATORSavedView;
					pID = savedView.ID;					
					break;
                case "CompositeViews":
                    BELLATORCompositeView compView = listItem.ListItemObject as BELLATORCompositeView;
                    pID = compView.ID;
                    break;
                case "ExcelView":
                    BELLATORExcelView excelView = listItem.ListItemObject as BELLATORExcelView;
                    pID = excelView.ID;
                    break;
                case "UnifiedView":
                    BELLATORUnifiedViewSearchCrtiteria unifiedView = listItem.ListItemObject as BELLATORUnifiedViewSearchCrtiteria;
                    pID = unifiedView.ID;
                    break;
                case "MultiTrend":
                    BELLATORMultiAttributeTrendInfo multiInfo = listItem.ListItemObject as BELLATORMultiAttributeTrendInfo;
                    pID = multiInfo.ID;
                    break;
				default:										
					BELLATORSearchGroupLevel searchGrpLevel = listItem.ListItemObject as BELLATORSearchGroupLevel;
					pID = searchGrpLevel.LevelID;					
					break;
			}

			return pID;
		}

        /// <summary>
        /// Returns the view or level behind a ListItem as a BaseObject so btnCancel_Click can reset
        /// IsSelected without knowing the type; an unknown ListItemType is read as a level, giving
        /// null if the object is not one.
        /// </summary>
        private Valnoria.BusinessObjects.BaseObject GetObject(ListItem listItem)
        {
            Valnoria.BusinessObjects.BaseObject obj = null;

            switch (listItem.ListItemType)
            {
                case "Query":
                    BELLATORSearchCriteria searchCriteria = listItem.ListItemObject as BELLATORSearchCriteria;
                    obj = searchCriteria;
                    break;
                case "Graphics":
                    BELLATORSavedView savedView = listItem.ListItemObject as BELLATORSavedView;
                    obj = savedView;
                    break;
                case "CompositeViews":
                    BELLATORCompositeView compView = listItem.ListItemObject as BELLATORCompositeView;
                    obj = compView;
                    break;
                case "ExcelView":
                    BELLATORExcelView excelView = listItem.ListItemObject as BELLATORExcelView;
                    obj = excelView;
                    break;
                case "UnifiedView":
                    BELLATORUnifiedViewSearchCrtiteria unifiedView = listItem.ListItemObject as BELLATORUnifiedViewSearchCrtiteria;
                    obj = unifiedView;
                    break;
                case "MultiTrend":
                    BELLATORMultiAttributeTrendInfo multiInfo = listItem.ListItemObject as BELLATORMultiAttributeTrendInfo;
                    obj = multiInfo;
                    break;
                default:
                    BELLATORSearchGroupLevel searchGrpLevel = listItem.ListItemObject as BELLATORSearchGroupLevel;
                    obj = searchGrpLevel;
                    break;
            }

            return obj;
        }

		private string GetName(TreeNode trvNode)
		{			
			string Name = null;

			ListItem listItem = trvNode.Tag as ListItem;

			switch(listItem.ListItemType)
			{
			    case "Query":											
					BELLATORSearchCriteria searchCriteria = listItem.ListItemObject as BELLATORSearchCriteria;
					Name = searchCriteria.Name;					
					break;
				case "Graphics":										
					BELLATORSavedView savedView = listItem.ListItemObject as BELLATORSavedView;
					Name = savedView.SavedViewName;					
					break;
                case "CompositeViews":
                    BELLATORCompositeView compView = listItem.ListItemObject as BELLATORCompositeView;
                    Name = compView.Name;
                    break;
                case "ExcelView":
                    BELLATORExcelView excelView = listItem.ListItemObject as BELLATORExcelView;
                    BELLATORChart chart = BELLATORModel.ChildModel.ExcelCharts.GetChartFromID(excelView.ViewID);
                    // Excel names come from the child model's chart list by ViewID, falling back
                    // to the node's current text when no chart matches.
                    Name = chart != null ? chart.DisplayName : trvNode.Text;
                    break;
                case "UnifiedView":
                    BELLATORUnifiedViewSearchCrtiteria unifiedView = listItem.ListItemObject as BELLATORUnifiedViewSearchCrtiteria;
                    Name = unifiedView.Name;
                    break;
                case "MultiTrend":
                    BELLATORMultiAttributeTrendInfo multiInfo = listItem.ListItemObject as BELLATORMultiAttributeTrendInfo;
                    Name = multiInfo.Name;
                    break;
				default:										
					BELLATORSearchGroupLevel searchGrpLevel = listItem.ListItemObject as BELLATORSearchGroupLevel;
					Name = searchGrpLevel.Name;					
					break;
			}
			
			return Name;
		}

        /// <summary>
        /// Returns the owner's user ID of the object behind the node; the context menu uses it for
        /// views that have no group level row.
        /// </summary>
        private string GetUserID(TreeNode trvNode)
        {
            string UserID = null;
            ListItem listItem = trvNode.Tag as ListItem;
            switch (listItem.ListItemType)
            {
                case "Query":
                    BELLATORSearchCriteria searchCriteria = listItem.ListItemObject as BELLATORSearchCriteria;
                    UserID = searchCriteria.UserID;
                    break;
                case "Graphics":
                    BELLATORSavedView savedView = listItem.ListItemObject as BELLATORSavedView;
                    UserID = savedView.UserID;
                    break;
                case "CompositeViews":
                    BELLATORCompositeView compView = listItem.ListItemObject as BELLATORCompositeView;
                    UserID = compView.UserID;
                    break;
                case "ExcelView":
                    BELLATORExcelView excelView = listItem.ListItemObject as BELLATORExcelView;
                    UserID = excelView.UserID;
                    break;
                case "UnifiedView":
                    BELLATORUnifiedViewSearchCrtiteria unifiedView = listItem.ListItemObject as BELLATORUnifiedViewSearchCrtiteria;
                    UserID = unifiedView.UserID;
                    break;
                case "MultiTrend":
                    BELLATORMultiAttributeTrendInfo multiInfo = listItem.ListItemObject as BELLATORMultiAttributeTrendInfo;
                    UserID = multiInfo.UserID;
                    break;
                default:
                    BELLATORSearchGroupLevel searchGrpLevel = listItem.ListItemObject as BELLATORSearchGroupLevel;
                    UserID = searchGrpLevel.UserID;
                    break;
            }
            return UserID;
        }

        /// <summary>
        /// Returns the group level whose LevelID equals the node's ID, or null for a view that has
        /// never been filed.
        /// </summary>
        private BELLATORSearchGroupLevel GetLevel(TreeNode trvNode)
        {
            string pID = null;
            ListItem listItem = trvNode.Tag as ListItem;
            switch (listItem.ListItemType)
            {
                case "Query":
                    BELLATORSearchCriteria searchCriteria = listItem.ListItemObject as BELLATORSearchCriteria;
                    pID = searchCriteria.ID;
                    break;
                case "Graphics":
                    BELLATORSavedView savedView = listItem.ListItemObject as BELLATORSavedView;
                    pID = savedView.ID;
                    break;
                case "CompositeViews":
                    BELLATORCompositeView compView = listItem.ListItemObject as BELLATORCompositeView;
                    pID = compView.ID;
                    break;
                case "ExcelView":
                    BELLATORExcelView excelView = listItem.ListItemObject as BELLATORExcelView;
                    pID = excelView.ID;
                    break;
                case "UnifiedView":
                    BELLATORUnifiedViewSearchCrtiteria unifiedView = listItem.ListItemObject as BELLATORUnifiedViewSearchCrtiteria;
                    pID = unifiedView.ID;
                    break;
                case "MultiTrend":
                    BELLATORMultiAttributeTrendInfo multiInfo = listItem.ListItemObject as BELLATORMultiAttributeTrendInfo;
                    pID = multiInfo.ID;
                    break;
                default:
                    BELLATORSearchGroupLevel searchGrpLevel = listItem.ListItemObject as BELLATORSearchGroupLevel;
                    pID = searchGrpLevel.LevelID;
                    break;
            }
            return _bellatorSearchGroupLevels.GetLevelFromID(pID);
        }

        /// <summary>
        /// Gives a folder node made by mnuAdd or mnuInsert its group level once the user has
        /// confirmed a name: a new "Level" row, a new Tag pointing at it, and a link to the parent.
        /// The Tag is replaced before GetID(tn) runs so the link uses the new level's ID. Errors
        /// are only asserted in debug builds and otherwise ignored.
        /// </summary>
        private void AddToCollection(TreeNode tn, string text)
        {
            try
            {
                BELLATORSearchGroupLevel srhLevel = new BELLATORSearchGroupLevel();
                srhLevel.Name = text;
                srhLevel.Type = "Level";

                ListItem item = new ListItem();
                item.ListItemType = "Level";
                item.ListItemObject = srhLevel;
                tn.Tag = item;

                _bellatorSearchGroupLevels.Add(srhLevel);

                BELLATORSearchGroupLevelLink levelLink = new BELLATORSearchGroupLevelLink();

                levelLink.ChildID = GetID(tn);
                levelLink.ParentID = GetID(tn.Parent);

                _bellatorSearchGroupLevelLinks.Add(levelLink);
               										
            }
            catch(Exception ex)
            {
                // No message here takes the exception's stack trace, unlike the other assert calls
                // in this class.
                System.Diagnostics.Debug.Assert(false,ex.Message);
            }			
        }

        /// <summary>
        /// Converts the value to a string and doubles each single quote, e.g. a'b becomes a''b, so
        /// the result can sit inside a single-quoted SQL literal. A null value becomes an empty
        /// string.
        /// </summary>
        private static string EscapeSqlValue(object value)
        {
            return Convert.ToString(value).Replace("'", "''");
        }

	    /// <summary>
	    /// Reloads every collection and rebuilds the tree from scratch; unsaved ObjectState flags
	    /// on the old level and link collections are discarded with them.
	    /// </summary>
	    public void Refresh()
		{
            this.InitDataSource();
			this.PopulateTreeView(trvSearchLevels,_bellatorSearchGroupLevels,_bellatorSearchGroupLevelLinks);
			this.trvSearchLevels.TreeViewNodeSorter = new OrgenizeViewScreenTreeSorter();
			this.trvSearchLevels.Sort();
		}
        
        private void btnAddQuery_Click(object sender, System.EventArgs e)
        {
            // _calledFrom 1 does nothing here; in both cases the button's OK DialogResult is left
            // to close the form when it is shown as a dialog.
            switch (_calledFrom)
            {
                case 0:
                    // Redraw is suspended while UpdateLevels rebuilds links and both sorts run,
                    // and resumed before the confirmation message.
                    trvSearchLevels.BeginUpdate();
                    
                    ArrayList removedItems = new ArrayList();
                    // Starts at index 2, so the first two items of _barQuery are never inspected.
                    // Any later item holding the level with LevelID "0" is a root added by an
                    // earlier PopulateBarItems call, and it is removed so the rebuilt root does
                    // not sit beside the old one. Removal runs in a second loop so the forward
                    // index loop is not disturbed.
                    for (int i = 2; i < _barQuery.Items.Count; i++)
                    {
                        BarItem bItem = _barQuery.Items[i];
                        ListItem lItem = bItem.Tag as ListItem;
                        if (lItem != null)
                        {
                            BELLATORSearchGroupLevel grpLevel = lItem.ListItemObject as BELLATORSearchGroupLevel;
                            if (grpLevel != null && grpLevel.LevelID == "0")
                            {                                
                                removedItems.Add(bItem);
                            }
                        }
                    }

                    for (int i = 0; i < removedItems.Count; i++)
                    {
                        BarItem bItem = removedItems[i] as BarItem;
                        _barQuery.Items.Remove(bItem);
                    }

                    // UpdateLevels must come first: it commits deletions and rebuilds the links
                    // from the tree, and PopulateBarItems then reads exactly those collections.
                    UpdateLevels();
                    this.PopulateBarItems();

                    trvSearchLevels.TreeViewNodeSorter = new OrgenizeViewScreenTreeSorter();
                    trvSearchLevels.Sort();

                    trvSearchLevels.EndUpdate();
                    Valnoria.Utils.MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_UPDATED_QUERYLIST", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    break;
                case 1:
                    
                    break;
            }
        }

         public void barItemQuery_Click(object sender, System.EventArgs e)
        {
            // Every bar item built by AddBarItem or AddBarsFromViews carries a ListItem Tag; a
            // "Level" type matches no case and the click does nothing.
            BarItem cBarItem = sender as BarItem;
            ListItem cItem = cBarItem.Tag as ListItem;
            switch (cItem.ListItemType)
            {
                case "Query":
                    BELLATORSearchCriteria bellatorSrchCriteria = cItem.ListItemObject as BELLATORSearchCriteria;
                    OpenQuery(bellatorSrchCriteria);
                    break;
                case "Graphics":
                    BELLATORSavedView bellatorSavedView = cItem.ListItemObject as BELLATORSavedView;
                    OpenGraphics(bellatorSavedView);

                    break;
                case "CompositeViews":
                    BELLATORCompositeView bellatorCompView = cItem.ListItemObject as BELLATORCompositeView;
                    OpenCompositeView(bellatorCompView);

                    break;
                case "ExcelView":
                    BELLATORExcelView bellatorExcelView = cItem.ListItemObject as BELLATORExcelView;
                    OpenExcelView(bellatorExcelView);

                    break;
                case "UnifiedView":
                    BELLATORUnifiedViewSearchCrtiteria bellatorUnifiedView = cItem.ListItemObject as BELLATORUnifiedViewSearchCrtiteria;
                    OpenUnifiedView(bellatorUnifiedView);

                    break;
                case "MultiTrend":
                    BELLATORMultiAttributeTrendInfo bellatorMultiTrend = cItem.ListItemObject as BELLATORMultiAttributeTrendInfo;
                    OpenMultiTrend(bellatorMultiTrend);

                    break;
            }
        }

        private void OpenQuery(BELLATORSearchCriteria bellatorSrchCriteria)
        {  
            // A null Source is treated as an empty string, so such a query opens in the
            // grouped-properties result form.
            string strIOData = bellatorSrchCriteria.Source == null ? "" : bellatorSrchCriteria.Source.ToString(Valnoria.BusinessObjects.SymConverter.Culture);
            if (strIOData == "I/O")
            {
                object[] param = new object[1];
                param[0] = bellatorSrchCriteria.ID;
                // The criterion's ID is both the window key passed to ShowWindow and the form's
                // only constructor argument.
                _bellatorApp.LRRUIManagerObj.ShowWindow(bellatorSrchCriteria.ID, typeof(Valnoria.LightRidge.PEAdvisor.IOScreen.ResultForm), param);
            }
            else
            {
                object[] param = new object[1];
                param[0] = bellatorSrchCriteria.ID;
                _bellatorApp.LRRUIManagerObj.ShowWindow(bellatorSrchCriteria.ID, typeof(Valnoria.LightRidge.PEAdvisor.GroupProperties.GroupedPlantPropertiesResultForm), param);
            }
        }

        private void OpenGraphics(BELLATORSavedView bellatorSavedView)
        {
            try
            {
                object[] param = new object[1];
                // The same key 270 is used to open the window and to read it back from
                // _windowStore, so the two values must stay equal.
                param[0] = 270;

                // ShowWindow is called by name through the wait-window utility, in UI execution
                // mode.
                BELLATORWaitWindowUtility.ExecuteMethodWithWait(_bellatorApp.LRRUIManagerObj, "ShowWindow", param, MethodExecutionMode.UI);

                Form bellatorForm = _bellatorApp.LRRUIManagerObj._windowStore[270] as Form;

                OperatorsScreen operatorForm = bellatorForm as OperatorsScreen;
                // OpenFiles runs only when the stored window is an OperatorsScreen; otherwise the
                // view is not loaded and no message is shown.
                if (operatorForm != null)
                {
                    operatorForm.OpenFiles(bellatorSavedView.ID);
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a null saved view passed by OpenViews, ends here as a
                // message box with the exception text.
                MessageBox.Show(ex.Message);
            }
        }

        private void OpenCompositeView(BELLATORCompositeView bellatorCompView)
        {
            try
            {
                object[] param = new object[1];
                BELLATORCompositeView compView = new BELLATORCompositeView();
                // The composite view is re-read from the database by ID, and that fresh object is
                // what the window receives, not the instance cached in the collection.
                _bellatorApp.DBManagerObj.PopulateObject(compView, typeof(BELLATORCompositeView), " where ID='" + EscapeSqlValue(bellatorCompView.ID) + "'");
                param[0] = compView;

                _bellatorApp.LRRUIManagerObj.ShowWindow(bellatorCompView.ID, typeof(Valnoria.LightRidge.PEAdvisor.CompositeView), param);


            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void OpenMultiTrend(BELLATORMultiAttributeTrendInfo multiTrend)
        {
            // TrendInfo holds the XML form of TemplateRows, which is deserialized on every open,
            // even when an existing window is only reactivated.
            MemoryStream ms = new MemoryStream(multiTrend.TrendInfo);
            XmlSerializer aSerializer = new XmlSerializer(typeof(Valnoria.LightRidge.PEAdvisor.UserControls.TemplateRows));
            object cObject = aSerializer.Deserialize(ms);
            Valnoria.LightRidge.PEAdvisor.UserControls.TemplateRows lockedRows = cObject as Valnoria.LightRidge.PEAdvisor.UserControls.TemplateRows;
            ms.Close();
            // The window key is "MultiTrend:" followed by the name, e.g. a trend named Flow is
            // keyed "MultiTrend:Flow".
            string multiTrendName = "MultiTrend:" + multiTrend.Name;

            // An open window under that key is refreshed and brought to the front instead of
            // opening a second one.
            if (_bellatorApp.LRRUIManagerObj._windowStore.ContainsKey(multiTrendName))
            {
                Valnoria.BusinessObjects.ILRRUIContainer cControl = _bellatorApp.LRRUIManagerObj._windowStore[multiTrendName] as Valnoria.BusinessObjects.ILRRUIContainer;
                cControl.Refresh();
                Form aform = cControl as Form;
                aform.Activate();   
            }
            else
            {
                // A new window receives two arguments: the deserialized rows first and the trend
                // object second.
                object[] param = new object[2];
                param[0] = lockedRows;
                param[1] = multiTrend;

                _bellatorApp.LRRUIManagerObj.ShowWindow(multiTrendName, typeof(MultiTrend), param);
            }
        }

        private void OpenExcelView(Valnoria.LightRidge.BusinessObjects.BELLATORExcelView bellatorExcelView)
        {
            object[] param = new object[1];

            // The view's ID serves both as the window key and as the form's only argument.
            param[0] = bellatorExcelView.ID;
            _bellatorApp.LRRUIManagerObj.ShowWindow(bellatorExcelView.ID, typeof(ExcelView), param);
        }

        private void OpenUnifiedView(BELLATORUnifiedViewSearchCrtiteria bellatorUnifiedView)
        {
            object[] param = new object[1];

            // Same pattern as OpenExcelView: ID as key and as the only argument.
            param[0] = bellatorUnifiedView.ID;
            _bellatorApp.LRRUIManagerObj.ShowWindow(bellatorUnifiedView.ID, typeof(Valnoria.LightRidge.PEAdvisor.CommonViews.UnifiedViewResultForm), param);
        }
        
        private object GridView
        {
            get { return _gridView; }
            set { _gridView = value; }
        }

        private object _gridView;
        #region Tree Actions

        #region Check
        /// <summary>
        /// When the guard is on, the change came from outside the check helpers: parents are
        /// updated up the chain first, then the state is pushed down to the descendants and their
        /// view objects. Events raised by the helpers' own Checked assignments arrive with the
        /// guard off and only get recoloured.
        /// </summary>
        private void trvSearchLevels_AfterCheck(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            System.Windows.Forms.TreeNode tn1 = e.Node;

            if (_checkAllChilds)
            {
                // CheckIFParentNeedsToCheck turns the guard off and never turns it back on; the
                // next call restores it at its end, so this order matters.
                this.CheckIFParentNeedsToCheck(tn1);
                this.GetAllAndCheckUncheckListItems(tn1);
            }

            // Runs for every check event, including those the cascade raises.
            Global.TreeViewUtility.TreeViewColorConversionOnLoad(tn1);
        }

        /// <summary>
        /// Pushes a check change into the model. A node with children passes its state to all
        /// descendants, whose leaves update their view objects; a leaf updates only its own object.
        /// A folder's own level flag changes only when the folder is empty.
        /// </summary>
        private void GetAllAndCheckUncheckListItems(TreeNode trvNode)
        {
            if (_checkAllChilds)
                _checkAllChilds = false;

            if (trvNode.Nodes != null && trvNode.Nodes.Count > 0)
            {
                this.GetAllChildNodes(trvNode);
            }
            else
            {
                this.CheckUncheckListItems(trvNode);
            }

            _checkAllChilds = true;
        }

        /// <summary>
        /// Recurses to every leaf and derives its ancestors' checkboxes from the children, so after
        /// a build a folder is checked only when all of its children are. The guard is restored at
        /// the end of each call.
        /// </summary>
        private void FirstTimeParentCheck(TreeNode trvNode)
        {
            if (_checkAllChilds)
                _checkAllChilds = false;

            if (trvNode.Nodes != null && trvNode.Nodes.Count > 0)
            {
                foreach (TreeNode node in trvNode.Nodes)
                {
                    FirstTimeParentCheck(node);
                }
            }
            else
                CheckIFParentNeedsToCheck(trvNode);

            _checkAllChilds = true;
        }

        /// <summary>
        /// Sets the parent's checkbox to true only when every sibling, this node included, is
        /// checked, then repeats one level up until the root. Example: a folder with Q1 checked and
        /// Q2 unchecked becomes unchecked, and so do all its ancestors.
        /// </summary>
        private void CheckIFParentNeedsToCheck(TreeNode trvNode)
        {
            if (_checkAllChilds)
                _checkAllChilds = false;            

            if (trvNode.Parent != null)
            {
                bool boolAllChildChecked = true;
                foreach (TreeNode node in trvNode.Parent.Nodes)
                {
                    if (!node.Checked)
                        boolAllChildChecked = false;
                }

                trvNode.Parent.Checked = boolAllChildChecked;

                CheckIFParentNeedsToCheck(trvNode.Parent);
            }

        }

        /// <summary>
        /// Copies each node's Checked value down to every descendant, one level at a time, and
        /// calls CheckUncheckListItems only for leaves.
        /// </summary>
        private void GetAllChildNodes(TreeNode trvNode)
        {
            for (int i = 0; i < trvNode.Nodes.Count; i++)
            {
                TreeNode node = trvNode.Nodes[i];
                node.Checked = trvNode.Checked;

                if (node.Nodes != null && node.Nodes.Count > 0)
                {
                    this.GetAllChildNodes(node);
                }
                else
                {
                    this.CheckUncheckListItems(node);
                }
            }
        }

        /// <summary>
        /// Copies the node's Checked value into IsSelected on the object behind a leaf. The first
        /// time a ListItem is touched its original flag is saved in PrevState, so Cancel restores
        /// the state from before the dialog. Example: query Q starts selected, is unchecked, then
        /// checked again; PrevState stays true throughout.
        /// </summary>
        private void CheckUncheckListItems(TreeNode trvNode)
        {
            ListItem listItem = trvNode.Tag as ListItem;

            if (listItem != null)
            {
                if (listItem.ListItemType == "Query")
                {
                    BELLATORSearchCriteria searchCriteria = listItem.ListItemObject as BELLATORSearchCriteria;

                    if (searchCriteria != null)
                    {
                        if (!_arrRestorePrevStateList.Contains(listItem))
                        {
                            listItem.PrevState = searchCriteria.IsSelected;
                            _arrRestorePrevStateList.Add(listItem);
                        }
                        searchCriteria.IsSelected = trvNode.Checked;
                        
                    }
                }
                if (listItem.ListItemType == "Graphics")
                {
                    BELLATORSavedView savedView = listItem.ListItemObject as BELLATORSavedView;

                    if (savedView != null)
                    {
                        if (!_arrRestorePrevStateList.Contains(listItem))
                        {
                            listItem.PrevState = savedView.IsSelected;
                            _arrRestorePrevStateList.Add(listItem);
                        }
                        savedView.IsSelected = trvNode.Checked;
                    }
                }
                if (listItem.ListItemType == "CompositeViews")
                {
                    BELLATORCompositeView compView = listItem.ListItemObject as BELLATORCompositeView;

                    if (compView != null)
                    {
                        if (!_arrRestorePrevStateList.Contains(listItem))
                        {
                            listItem.PrevState = compView.IsSelected;
                            _arrRestorePrevStateList.Add(listItem);
                        }
                        compView.IsSelected = trvNode.Checked;
                    }
                }
                if (listItem.ListItemType == "ExcelView")
                {
                    BELLATORExcelView excelView = listItem.ListItemObject as BELLATORExcelView;

                    if (excelView != null)
                    {
                        if (!_arrRestorePrevStateList.Contains(listItem))
                        {
                            listItem.PrevState = excelView.IsSelected;
                            _arrRestorePrevStateList.Add(listItem);
                        }
                        excelView.IsSelected = trvNode.Checked;
                    }
                }
                if (listItem.ListItemType == "UnifiedView")
                {
                    BELLATORUnifiedViewSearchCrtiteria unifiedView = listItem.ListItemObject as BELLATORUnifiedViewSearchCrtiteria;

                    if (unifiedView != null)
                    {
                        if (!_arrRestorePrevStateList.Contains(listItem))
                        {
                            listItem.PrevState = unifiedView.IsSelected;
                            _arrRestorePrevStateList.Add(listItem);
                        }
                        unifiedView.IsSelected = trvNode.Checked;
                    }
                }
                if (listItem.ListItemType == "Level")
                {
                    BELLATORSearchGroupLevel grpLevel = listItem.ListItemObject as BELLATORSearchGroupLevel;

                    if (grpLevel != null)
                    {
                        if (!_arrRestorePrevStateList.Contains(listItem))
                        {
                            listItem.PrevState = grpLevel.IsSelected;
                            _arrRestorePrevStateList.Add(listItem);
                        }
                        grpLevel.IsSelected = trvNode.Checked;
                    }
                }
                if (listItem.ListItemType == "MultiTrend")
                {
                    BELLATORMultiAttributeTrendInfo multiInfo = listItem.ListItemObject as BELLATORMultiAttributeTrendInfo;

                    if (multiInfo != null)
                    {
                        if (!_arrRestorePrevStateList.Contains(listItem))
                        {
                            listItem.PrevState = multiInfo.IsSelected;
                            _arrRestorePrevStateList.Add(listItem);
                        }
                        multiInfo.IsSelected = trvNode.Checked;
                    }
                }
            }
        }
        #endregion

        #region Context Menu
        /// <summary>
        /// Two paths. A folder with children flags itself, its descendants and their links for
        /// deletion, and the views inside are deleted only when OK runs UpdateLevels. A leaf flags
        /// its own level and link, and then RemoveListItem commits the view's deletion at once, so
        /// Cancel does not bring it back. The confirmation defaults to its second button.
        /// </summary>
        private void mnuRemove_Click(object sender, System.EventArgs e)
        {
            TreeNode selectedNode = trvSearchLevels.SelectedNode;
            if (selectedNode.Nodes != null && selectedNode.Nodes.Count > 0)
            {
                DialogResult dlgResult =  Valnoria.Utils.MessageDispatcher.BELLATORMessagBox.ShowMessage(this, "SID_DELETE_LEVEL_CONFIRM", "SID_LABEL", new string[]{trvSearchLevels.SelectedNode.Text}, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
                if (dlgResult == DialogResult.Yes)
                {
                    ListItem lstItem = selectedNode.Tag as ListItem;
                    BELLATORSearchGroupLevel grpLevelParent = lstItem.ListItemObject as BELLATORSearchGroupLevel;
                    string levelId = grpLevelParent.LevelID;
                    ArrayList childLevels = new ArrayList();
                    // The list starts with the folder's own ID, so the folder is flagged together
                    // with everything below it.
                    childLevels = GetAllChildLevels(levelId);
                    for (int i = 0; i < childLevels.Count; i++)
                    {
                        string strId = childLevels[i] as string;
                        for (int j = _bellatorSearchGroupLevels.Count - 1; j >= 0; j--)
                        {
                            BELLATORSearchGroupLevel grpLevel = _bellatorSearchGroupLevels[j];
                            if (grpLevel.LevelID == strId)
                            {
                                grpLevel.ObjectState = Enums.DBOperation.DELETE;
                            }

                            // Any link whose child is in the removed set is flagged, which
                            // detaches the folder from its parent as well.
                            for (int k = _bellatorSearchGroupLevelLinks.Count - 1; k >= 0; k--)
                            {
                                BELLATORSearchGroupLevelLink level = _bellatorSearchGroupLevelLinks[k];
                                if (level.ChildID == strId)
                                    level.ObjectState = Enums.DBOperation.DELETE;
                            }
                        }                        
                    }
                    trvSearchLevels.Nodes.Remove(trvSearchLevels.SelectedNode);
                }
            }
            else
            {
                DialogResult dlgResult = Valnoria.Utils.MessageDispatcher.BELLATORMessagBox.ShowMessage(this, "SID_DELETE_LEVEL_CONFIRM", "SID_LABEL", new string[] { trvSearchLevels.SelectedNode.Text }, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
                if (dlgResult == DialogResult.Yes)
                {
                    ListItem lstItem = selectedNode.Tag as ListItem;
                    // An unfiled view has no level row, so only its view object is deleted below.
                    BELLATORSearchGroupLevel grpLevel = _bellatorSearchGroupLevels.GetLevelFromID(GetID(selectedNode));
                    if (grpLevel != null)
                    {
                        grpLevel.ObjectState = Enums.DBOperation.DELETE;
                        BELLATORSearchGroupLevelLink level = _bellatorSearchGroupLevelLinks.GetLevelLink(GetID(selectedNode.Parent), GetID(selectedNode));
                        if (level != null)
                            level.ObjectState = Enums.DBOperation.DELETE;
                    }

                    // A "Level" ListItem matches no case in RemoveListItem, so an empty folder is
                    // only flagged here and waits for UpdateLevels.
                    RemoveListItem(lstItem);
                    trvSearchLevels.Nodes.Remove(trvSearchLevels.SelectedNode);
                }
            }            
        }

        /// <summary>
        /// Sharing is set on the selected node's group level ID. An unfiled view gives a null level
        /// here, so its own view ID is used instead.
        /// </summary>
        private void mnuPublishToOtherUsers_Click(object sender, System.EventArgs e)
        {
            TreeNode selectedNode = trvSearchLevels.SelectedNode;
            BELLATORSearchGroupLevel grpLevel = GetLevel(selectedNode);
            
            // The dialog is shown modally and its result is not read here.
            Valnoria.LightRidge.PEAdvisor.SharingPermissions.ViewSharingForm viewSharingForm = new Valnoria.LightRidge.PEAdvisor.SharingPermissions.ViewSharingForm(grpLevel != null ? grpLevel.LevelID : GetID(selectedNode));
            viewSharingForm.ShowDialog();
        }

        /// <summary>
        /// Deletes the chart records behind an Excel view, then the view itself, each through its
        /// own commit. "Chart" and "Misc" delete one chart row; "Charts" deletes every chart
        /// definition of the chart item before the item. An error part way leaves the earlier
        /// deletions committed.
        /// </summary>
        private void RemoveExcelView(BELLATORExcelView bellatorExcelView)
        {
            if (bellatorExcelView.ViewType == "Chart" || bellatorExcelView.ViewType == "Misc")
            {
                BELLATORChart chart = new BELLATORChart();
                _bellatorApp.DBManagerObj.PopulateObject(chart, typeof(BELLATORChart), " where ID='" + EscapeSqlValue(bellatorExcelView.ViewID) + "'");
                chart.ObjectState = Enums.DBOperation.DELETE;
                _bellatorApp.DBManagerObj.CommitObject(chart);
            }
            else if (bellatorExcelView.ViewType == "Charts")
            {
                BELLATORChartItem chartItem = new BELLATORChartItem();
                _bellatorApp.DBManagerObj.PopulateObject(chartItem, typeof(BELLATORChartItem), " where ID='" + EscapeSqlValue(bellatorExcelView.ViewID) + "'");

                BELLATORChartDefinitions chartDefs = new BELLATORChartDefinitions();
                _bellatorApp.DBManagerObj.PopulateCollection(chartDefs, " where ChartItemID='" + EscapeSqlValue(chartItem.ID) + "'", false);
                foreach (BELLATORChartDefinition def in chartDefs)
                {
                    def.ObjectState = Enums.DBOperation.DELETE;
                }

                _bellatorApp.DBManagerObj.CommitCollection(chartDefs);
                chartItem.ObjectState = Enums.DBOperation.DELETE;
                _bellatorApp.DBManagerObj.CommitObject(chartItem);
            }

            bellatorExcelView.ObjectState = Enums.DBOperation.DELETE;
            _bellatorApp.DBManagerObj.CommitObject(bellatorExcelView);
        }

        /// <summary>
        /// Deletes the view named by a group level flagged DELETE, found through its Type and
        /// LevelID, and removes it from the in-memory collections. It is called only from
        /// UpdateLevels; a "Level" type matches no case and deletes nothing.
        /// </summary>
        private void RemoveListItem(BELLATORSearchGroupLevel srchGroupLevel)
        {
            switch (srchGroupLevel.Type)
            {
                case "Query":
                    BELLATORSearchCriteria searchCriteria = _bellatorSearchCriterias.GetSearchCriteriaByID(srchGroupLevel.LevelID);
                    if (searchCriteria != null)
                    {
                        _bellatorSearchCriterias.Remove(searchCriteria);
                        searchCriteria.ObjectState = Enums.DBOperation.DELETE;
                        BELLATORSearchCriteria viewSearchCriteria = BELLATORModel.ChildModel.SearchCriterias.GetSearchCriteriaByID(searchCriteria.ID);
                        if (viewSearchCriteria != null)
                            BELLATORModel.ChildModel.SearchCriterias.Remove(viewSearchCriteria);
                         // The criterion is taken out of both lists before its delete is
                         // committed, and the local list is refreshed after the commit.
                         _bellatorApp.DBManagerObj.CommitObject(searchCriteria);
                        _bellatorSearchCriterias.RefreshCollection();
                    }
                    break;
                case "Graphics":
                    BELLATORSavedView savedView = BELLATORModel.SavedViews.GetSavedViewFromID(srchGroupLevel.LevelID);
                    if (savedView != null)
                    {
                        savedView.ObjectState = Enums.DBOperation.DELETE;
                        BELLATORModel.SavedViews.Remove(savedView);
                        _bellatorApp.DBManagerObj.CommitObject(savedView);
                        BELLATORModel.SavedViews.Remove(savedView);
                    }
                    break;
                case "CompositeViews":
                    BELLATORCompositeView compView = _bellatorCompositeViews.GetCompositeViewFromID(srchGroupLevel.LevelID);
                    if (compView != null)
                    {
                        compView.ObjectState = Enums.DBOperation.DELETE;
                        BELLATORModel.ChildModel.CompositeViews.Remove(compView);
                        _bellatorApp.DBManagerObj.CommitObject(compView);
                        BELLATORModel.ChildModel.CompositeViews.Remove(compView);
                    }

                    break;
                case "ExcelView":
                    BELLATORExcelView excelView = _bellatorExcelViews.GetExcelViewFromID(srchGroupLevel.LevelID);
                    if (excelView != null)
                    {
                        RemoveExcelView(excelView);
                        BELLATORModel.ChildModel.ExcelViews.Remove(excelView);
                    }
                    break;
                case "UnifiedView":
                    BELLATORUnifiedViewSearchCrtiteria unifiedView = _bellatorUnifiedSrchCriterias.GetUnifiedViewByID(srchGroupLevel.LevelID);
                    if (unifiedView != null)
                    {
                        unifiedView.ObjectState = Enums.DBOperation.DELETE;
                        BELLATORModel.ChildModel.UnifiedViewSearchCrtiterias.Remove(unifiedView);
                        _bellatorApp.DBManagerObj.CommitObject(unifiedView);
                        BELLATORModel.ChildModel.UnifiedViewSearchCrtiterias.Remove(unifiedView);
                    }

                    break;
                case "MultiTrend":
                    BELLATORMultiAttributeTrendInfo multiInfo = _multiTrendInfos.GetMultiTrendFromID(srchGroupLevel.LevelID);
                    if (multiInfo != null)
                    {
                        multiInfo.ObjectState = Enums.DBOperation.DELETE;
                        // The multi-trend is only committed as deleted; the in-memory trend
                        // collection keeps it until the next InitDataSource.
                        _bellatorApp.DBManagerObj.CommitObject(multiInfo);
                    }
                    break;
            }
        }

        /// <summary>
        /// Deletes the view behind a tree node immediately, committing the view first and then its
        /// group level row when one exists, and drops the view from the model collection. Used by
        /// single-node removal, so the deletion does not wait for OK.
        /// </summary>
        private void RemoveListItem(ListItem listItem)
        {
            switch (listItem.ListItemType)
            {
                case "Query":                    
                    BELLATORSearchCriteria searchCriteria = listItem.ListItemObject as BELLATORSearchCriteria;
                    if (searchCriteria != null)
                    {
                        _bellatorSearchCriterias.Remove(searchCriteria);
                        searchCriteria.ObjectState = Enums.DBOperation.DELETE;
                        // For queries the delete is committed before the criterion leaves the
                        // model collection; the local list is refreshed after that.
                        _bellatorApp.DBManagerObj.CommitObject(searchCriteria);
                        BELLATORSearchCriteria viewSearchCriteria = BELLATORModel.SearchCriterias.GetSearchCriteriaByID(searchCriteria.ID);
                        if (viewSearchCriteria != null)
                            BELLATORModel.ChildModel.SearchCriterias.Remove(viewSearchCriteria);

                        // remove from BELLATORSearchGrpLevel collection
                        _bellatorSearchCriterias.RefreshCollection();
                        BELLATORSearchGroupLevel grpLevel = _bellatorSearchGroupLevels.GetLevelFromID(searchCriteria.ID);
                        if (grpLevel != null)
                        {
                            grpLevel.ObjectState = Enums.DBOperation.DELETE;
                            _bellatorApp.DBManagerObj.CommitObject(grpLevel);
                        }
                    }
                    break;
                case "Graphics":                    
                    BELLATORSavedView savedView = listItem.ListItemObject as BELLATORSavedView;
                    if (savedView != null)
                    {
                        savedView.ObjectState = Enums.DBOperation.DELETE;
                        _bellatorApp.DBManagerObj.CommitObject(savedView);

                        // remove from BELLATORSearchGrpLevel collection
                        BELLATORSearchGroupLevel grpLevel = _bellatorSearchGroupLevels.GetLevelFromID(savedView.ID);
                        if (grpLevel != null)
                        {
                            grpLevel.ObjectState = Enums.DBOperation.DELETE;
                            _bellatorApp.DBManagerObj.CommitObject(grpLevel);
                        }

                        BELLATORModel.SavedViews.Remove(savedView);
                    }
                    break;
                case "CompositeViews":
                    BELLATORCompositeView compView = listItem.ListItemObject as BELLATORCompositeView;

                    if (compView != null)
                    {
                        compView.ObjectState = Enums.DBOperation.DELETE;
                        _bellatorApp.DBManagerObj.CommitObject(compView);

                        // remove from BELLATORSearchGrpLevel collection
                        BELLATORSearchGroupLevel grpLevel = _bellatorSearchGroupLevels.GetLevelFromID(compView.ID);
                        if (grpLevel != null)
                        {
                            grpLevel.ObjectState = Enums.DBOperation.DELETE;
                            _bellatorApp.DBManagerObj.CommitObject(grpLevel);
                        }
                        BELLATORModel.ChildModel.CompositeViews.Remove(compView);
                    }

                    break;
                case "ExcelView":
                    BELLATORExcelView excelView = listItem.ListItemObject as BELLATORExcelView;

                    if (excelView != null)
                    {
                        // RemoveExcelView commits the chart records and the view before the group
                        // level row is deleted.
                        RemoveExcelView(excelView);
                        // remove from BELLATORSearchGrpLevel collection
                        BELLATORSearchGroupLevel grpLevel = _bellatorSearchGroupLevels.GetLevelFromID(excelView.ID);
                        if (grpLevel != null)
                        {
                            grpLevel.ObjectState = Enums.DBOperation.DELETE;
                            _bellatorApp.DBManagerObj.CommitObject(grpLevel);
                        }
                        BELLATORModel.ChildModel.ExcelViews.Remove(excelView);
                    }
                    break;
                case "UnifiedView":
                    BELLATORUnifiedViewSearchCrtiteria unifiedView = listItem.ListItemObject as BELLATORUnifiedViewSearchCrtiteria;

                    if (unifiedView != null)
                    {
                        unifiedView.ObjectState = Enums.DBOperation.DELETE;
                        _bellatorApp.DBManagerObj.CommitObject(unifiedView);

                        // remove from BELLATORSearchGrpLevel collection
                        BELLATORSearchGroupLevel grpLevel = _bellatorSearchGroupLevels.GetLevelFromID(unifiedView.ID);
                        if (grpLevel != null)
                        {
                            grpLevel.ObjectState = Enums.DBOperation.DELETE;
                            _bellatorApp.DBManagerObj.CommitObject(grpLevel);
                        }
                        BELLATORModel.ChildModel.UnifiedViewSearchCrtiterias.Remove(unifiedView);
                    }

                    break;
                case "MultiTrend":
                    BELLATORMultiAttributeTrendInfo multiInfo = listItem.ListItemObject as BELLATORMultiAttributeTrendInfo;

                    if (multiInfo != null)
                    {
                        multiInfo.ObjectState = Enums.DBOperation.DELETE;
                        _bellatorApp.DBManagerObj.CommitObject(multiInfo);

                        // remove from BELLATORSearchGrpLevel collection
                        BELLATORSearchGroupLevel grpLevel = _bellatorSearchGroupLevels.GetLevelFromID(multiInfo.ID);
                        if (grpLevel != null)
                        {
                            grpLevel.ObjectState = Enums.DBOperation.DELETE;
                            _bellatorApp.DBManagerObj.CommitObject(grpLevel);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Enables the menu for the node under the cursor. Folders allow add, insert, rename and
        /// remove, except the root "0", which allows neither rename nor remove. For views, the
        /// sharing record is applied first and ownership is checked last, so an owner always gets
        /// Publish and Remove.
        /// </summary>
        private void contextMenu1_Popup(object sender, System.EventArgs e)
        {
            mnuRemove.Enabled = true;
            mnuRename.Enabled = false;
            mnuAdd.Enabled = false;
            mnuInsert.Enabled = false;
            mnuPublishToOtherUsers.Enabled = false;
            mnuPublishToOtherUsers.Checked = false;
            if (trvSearchLevels.Nodes.Count > 0)
            {
                // MouseDown has already selected the node under the cursor, so SelectedNode is the
                // node that was right-clicked.
                ListItem listItem = trvSearchLevels.SelectedNode.Tag as ListItem;

                if (listItem != null && listItem.ListItemType == "Level")
                {
                    mnuAdd.Enabled = true;
                    mnuInsert.Enabled = true;
                    mnuRename.Enabled = true;
                    BELLATORSearchGroupLevel srchGrpLevel = listItem.ListItemObject as BELLATORSearchGroupLevel;
                    if (srchGrpLevel != null && srchGrpLevel.LevelID ==("0"))
                    {
                        mnuRemove.Enabled = false;
                        mnuRename.Enabled = false; // new
                    }

                }
                else
                {
                    string id = GetID(trvSearchLevels.SelectedNode);
                    string currentUserID = _bellatorApp.DBManagerObj.AccessControlModel.UserID;
                    BELLATORViewSharing viewShr = _bellatorViewSharings.GetViewSharingByUserIDAndViewID(currentUserID, id);

                    // Example: a record with ChangePermission but not FullControlPermission
                    // enables Remove and keeps Publish disabled; a record with ReadPermission only
                    // disables both.
                    if (viewShr != null)
                    {
                        if (viewShr.FullControlPermission)
                        {
                            mnuPublishToOtherUsers.Enabled = true;
                            mnuRemove.Enabled = true;
                        }
                        if (viewShr.ChangePermission && !viewShr.FullControlPermission)
                        {
                            mnuPublishToOtherUsers.Enabled = false;
                            mnuRemove.Enabled = true;
                        }
                        if (viewShr.ReadPermission && !viewShr.ChangePermission)
                        {
                            mnuPublishToOtherUsers.Enabled = false;
                            mnuRemove.Enabled = false;
                        }
                    }
                    else
                    {
                        mnuPublishToOtherUsers.Enabled = false;
                        mnuRemove.Enabled = false;
                    }

                    // Ownership is read from the group level when the view is filed, and from the
                    // view object itself when it is not.
                    BELLATORSearchGroupLevel slvl = GetLevel(trvSearchLevels.SelectedNode);
                    if (slvl != null)
                    {
                        if (slvl.UserID == _bellatorApp.DBManagerObj.AccessControlModel.UserID)
                        {
                            mnuPublishToOtherUsers.Enabled = true;
                            mnuRemove.Enabled = true;
                        }
                    }
                    else
                    {
                        string usrID = GetUserID(trvSearchLevels.SelectedNode);
                        if (usrID == _bellatorApp.DBManagerObj.AccessControlModel.UserID)
                        {
                            mnuPublishToOtherUsers.Enabled = true;
                            mnuRemove.Enabled = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Starts a drag of the pressed node with a custom preview: a bitmap as wide as the node
        /// plus the indent, with the icon at the left and the label drawn at x equal to the indent.
        /// The node is kept in selectedNode for the drop handler. DoDragDrop blocks until the drop
        /// ends, and only then is the drag image ended. Exceptions are ignored.
        /// </summary>
        private void trvSearchLevels_ItemDrag(object sender, System.Windows.Forms.ItemDragEventArgs e)
        {
            try
            {
                selectedNode = (TreeNode)e.Item;

                imageListDrag.Images.Clear();
                imageListDrag.ImageSize = new Size(selectedNode.Bounds.Size.Width + trvSearchLevels.Indent, selectedNode.Bounds.Height);
                Bitmap bitmap = new Bitmap(selectedNode.Bounds.Width + trvSearchLevels.Indent, selectedNode.Bounds.Height);
                Graphics gr = Graphics.FromImage(bitmap);

                // Draw  the node's icon 
                if (trvSearchLevels.ImageList.Images.Count > selectedNode.ImageIndex)
                    gr.DrawImage(trvSearchLevels.ImageList.Images[selectedNode.ImageIndex], 0, 0);

                // Draw the node's label
                gr.DrawString(selectedNode.Text, trvSearchLevels.Font, new SolidBrush(trvSearchLevels.ForeColor), trvSearchLevels.Indent, 1);

                imageListDrag.Images.Add(bitmap);

                //Start Dragging
                Point p = trvSearchLevels.PointToClient(Control.MousePosition);
                // The hotspot is the cursor's offset from the node's top-left corner, shifted by
                // the indent the label was drawn at, so the preview stays under the pointer where
                // it was grabbed.
                int dx = p.X + trvSearchLevels.Indent - selectedNode.Bounds.Left;
                int dy = p.Y - selectedNode.Bounds.Top;

                //Create Drag image off the ImageList
                if (DragHelper.ImageList_BeginDrag(imageListDrag.Handle, 0, dx, dy))
                {
                    trvSearchLevels.DoDragDrop(bitmap, DragDropEffects.Move);
                    DragHelper.ImageList_EndDrag();
                }
            }
            catch
            {
            }
        }

        private void trvSearchLevels_DragEnter(object sender, DragEventArgs e)
        {
            try
            {
                // The drag image is shown relative to the tree's Left and Top, and the effect is
                // always Move.
                DragHelper.ImageList_DragEnter(trvSearchLevels.Handle, e.X - trvSearchLevels.Left, e.Y - trvSearchLevels.Top);

                e.Effect = DragDropEffects.Move;
            }
            catch
            {
            }
        }

        private void trvSearchLevels_DragOver(object sender, DragEventArgs e)
        {
            try
            {
                // You need to deduct  the Location of the Left and Top coordinates of Panel1
                Point formP = this.PointToClient(new Point(e.X, e.Y));

                // Screen coordinates are turned into form coordinates and the tree's Left and Top
                // are subtracted, so the drag image follows the pointer inside the tree.
                DragHelper.ImageList_DragMove(formP.X - trvSearchLevels.Left,
                        formP.Y - trvSearchLevels.Top);

                // Get drop node
                Point point = trvSearchLevels.PointToClient(new Point(e.X, e.Y));
                TreeNode dropNode = trvSearchLevels.GetNodeAt(point);

                if (dropNode == null)
                {
                    // Outside any node the drop is refused, which makes DragDrop less likely to
                    // see a null target.
                    e.Effect = DragDropEffects.None;
                    return;
                }
                e.Effect = DragDropEffects.Move;

                // The drag image is switched off while the hovered node is selected and switched
                // back on after.
                DragHelper.ImageList_DragShowNolock(false);
                trvSearchLevels.SelectedNode = dropNode;
                DragHelper.ImageList_DragShowNolock(true);


                // Added !!
                Point pt = trvSearchLevels.PointToClient(System.Windows.Forms.Cursor.Position);
                // Near the edges a message is sent to the tree: wParam 1 when within 20 pixels of
                // its height, 0 when within 20 pixels of its Top.
                if (pt.Y + 20 > trvSearchLevels.Height)
                    SendMessage(trvSearchLevels.Handle, 0x0115, 1, 0); 
                else if (pt.Y < (trvSearchLevels.Top + 20))
                    SendMessage(trvSearchLevels.Handle, 0x0115, 0, 0); 
               
                trvSearchLevels.Update();

            }
            catch
            {
            }

	    }

        /// <summary>
        /// Re-files the dragged node into the folder it is dropped on. Nothing happens when the
        /// target is not a "Level" folder, is the dragged node itself, or the dragged node is the
        /// root. Only links and levels in memory change; OK commits them. Exceptions are ignored.
        /// </summary>
        private void trvSearchLevels_DragDrop(object sender, DragEventArgs e)
        {
            try
            {
                DragHelper.ImageList_DragLeave(trvSearchLevels.Handle);

                Point eventPoint = new Point(e.X, e.Y);
                eventPoint = trvSearchLevels.PointToClient(eventPoint);
                TreeNode targetNode = trvSearchLevels.GetNodeAt(eventPoint);
                
                TreeNode draggedNode = selectedNode;
                
                if (targetNode == draggedNode)
                    return;
            
                if (targetNode != null)
                {
                    ListItem listItem = targetNode.Tag as ListItem;
                    if (listItem.ListItemType == "Level")
                    {
                        // if parent is not null, remove the dragged node from its parent and link it to a new parent
                        if (draggedNode.Parent != null)
                        {
                            BELLATORSearchGroupLevelLink levels = _bellatorSearchGroupLevelLinks.GetLevelLink(GetID(draggedNode.Parent), GetID(draggedNode));
                            
                            if (levels != null)
                            {
                                // A link still in ADD state was never saved, so it is simply
                                // dropped; a saved link is flagged for deletion instead.
                                if (levels.ObjectState == Enums.DBOperation.ADD)
                                {
                                    _bellatorSearchGroupLevelLinks.Remove(levels);
                                }
                                else
                                {
                                    levels.ObjectState = Enums.DBOperation.DELETE;
                                }
                            }

                            draggedNode.Parent.Nodes.Remove(draggedNode);
                            // The index comes from the target's position among its own siblings;
                            // past the folder's children it is its end, as .NET's Insert takes it
                            // (Mono's throws).
                            targetNode.Nodes.Insert(Math.Min(targetNode.Index + 1, targetNode.Nodes.Count), draggedNode); // new

                            BELLATORSearchGroupLevelLink level = _bellatorSearchGroupLevelLinks.GetLevelLink(GetID(targetNode), GetID(draggedNode));
                            
                            if (level != null)
                            {
                                // A link for this pair can already exist, for example from an
                                // earlier drag in the same session; it is then flagged UPDATE
                                // rather than added again.
                                level.ObjectState = Enums.DBOperation.UPDATE;
                            }
                            else
                            {
                                level = new BELLATORSearchGroupLevelLink();
                                level.ParentID = GetID(targetNode);
                                level.ChildID = GetID(draggedNode);
                                _bellatorSearchGroupLevelLinks.Add(level);
                                
                                ListItem draggedListItem = draggedNode.Tag as ListItem;
                                BELLATORSearchGroupLevel level2 = _bellatorSearchGroupLevels.GetLevelFromID(level.ChildID);
                                // An unfiled view has no level row, so one is created with the
                                // view's ID, name and type, filing the view. Example: unfiled
                                // query Q dropped on folder F adds link (F,Q) and a "Query" level
                                // row with ID Q.
                                if (level2 == null)
                                {
                                    BELLATORSearchGroupLevel newLevel = new BELLATORSearchGroupLevel();
                                    newLevel.LevelID = level.ChildID;
                                    newLevel.Name = GetName(draggedNode);
                                    newLevel.Type = draggedListItem.ListItemType;
                                    _bellatorSearchGroupLevels.Add(newLevel);
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Adds an untitled folder under the selected node and opens its label for editing. Its
        /// ListItem holds no object yet; trvSearchLevels_AfterLabelEdit gives it a level through
        /// AddToCollection once a valid name is entered.
        /// </summary>
        private void mnuAdd_Click(object sender, System.EventArgs e)
        {
            TreeNode trvNode = new TreeNode("");
            // new !!
            trvNode.ImageIndex = 24;
            trvNode.SelectedImageIndex = 24;

            if (trvSearchLevels.SelectedNode != null)
            {
                ListItem listItem = new ListItem();
                listItem.ListItemType = "Level";
                trvNode.Tag = listItem;
                trvSearchLevels.SelectedNode.Nodes.Add(trvNode);
                trvSearchLevels.SelectedNode = trvNode;
                trvNode.BeginEdit();
            }
        }

        /// <summary>
        /// Inserts an untitled folder just before the selected node in the same parent and opens it
        /// for editing. The root has no parent, so nothing is inserted for it.
        /// </summary>
        private void mnuInsert_Click(object sender, System.EventArgs e)
        {
            TreeNode trvNode = trvSearchLevels.SelectedNode;
            if (trvNode != null)
            {
                int cIndex = trvNode.Index;
                
                TreeNode item = new TreeNode("");
                // new !!
                item.ImageIndex = 24;
                item.SelectedImageIndex = 24;
                if (trvNode.Parent != null)
                {
                    TreeNode parentNode = trvNode.Parent;
                    ListItem listItem = new ListItem();
                    listItem.ListItemType = "Level";
                    item.Tag = listItem;
                    parentNode.Nodes.Insert(cIndex, item);
                    trvSearchLevels.SelectedNode = item;
                    item.BeginEdit();
                }
            }
        }

        private void mnuRename_Click(object sender, System.EventArgs e)
        {
            // trvSearchLevels_BeforeLabelEdit still decides whether the edit may start.
            if (trvSearchLevels.SelectedNode != null)
                trvSearchLevels.SelectedNode.BeginEdit();
        }
        #endregion

        #region Editing
        /// <summary>
        /// Checks a folder name after editing. A null or blank label on a node whose text is also
        /// blank forces another edit, so a new folder cannot stay unnamed. A label with '@', '.',
        /// ',' or '!' is refused and edited again. Otherwise an existing level is renamed in
        /// memory, or a new node gets its level through AddToCollection.
        /// </summary>
        private void trvSearchLevels_AfterLabelEdit(object sender, System.Windows.Forms.NodeLabelEditEventArgs e)
        {
            if (e.Label == null || e.Label.Trim() == string.Empty)
            {
                if (e.Node.Text.Trim() == string.Empty)
                {
                    Valnoria.Utils.MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_TREENODELEBEL_NULL","SID_LABEL",MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    e.Node.BeginEdit();
                }
            }
            else if (e.Label.Length > 0)
            {
                if (e.Label.IndexOfAny(new char[] { '@', '.', ',', '!' }) == -1)
                {
                    ListItem listItem = e.Node.Tag as ListItem;
                    BELLATORSearchGroupLevel srhLevel = listItem.ListItemObject as BELLATORSearchGroupLevel;
                    
                    // A new folder's ListItem has no level yet, so it is not in the collection and
                    // AddToCollection creates one.
                    if (_bellatorSearchGroupLevels.Contains(srhLevel))
                    {
                        srhLevel.Name = e.Label;
                        srhLevel.Type = "Level";
                    }
                    else
                    {
                        this.AddToCollection(e.Node, e.Label);
                    }
                }
                else
                {
                    Valnoria.Utils.MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_TREENODE_ERROR","SID_LABEL",MessageBoxButtons.OK, MessageBoxIcon.Hand);                    
                    e.CancelEdit = true;
                    e.Node.BeginEdit();
                }
            }
            else if (e.Label.Length == 0)
            {
                Valnoria.Utils.MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_TREENODELEBEL_NULL", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void trvSearchLevels_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {            
            TreeNode node = e.Node;
            // The node's Tag is stored as is; a Tag that is not a ListItem leaves the selection
            // null.
            this.SelectedItemObj = node.Tag as ListItem;            
        }

        /// <summary>
        /// The node under the pointer is selected on any button, so a right-click selects the node
        /// before the context menu opens.
        /// </summary>
        private void trvSearchLevels_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            Point point = new Point(e.X, e.Y);
            TreeNode trvNode = trvSearchLevels.GetNodeAt(point);
            if (trvNode != null)
                trvSearchLevels.SelectedNode = trvNode;            
        }

        /// <summary>
        /// Only named folders other than the root may be renamed; view nodes, the root and nodes
        /// without a ListItem cancel the edit.
        /// </summary>
        private void trvSearchLevels_BeforeLabelEdit(object sender, System.Windows.Forms.NodeLabelEditEventArgs e)
        {
            ListItem listItem = e.Node.Tag as ListItem;
            if (listItem == null)
            {
                e.CancelEdit = true;
            }
            else
            {
                BELLATORSearchGroupLevel srchGrpLevel = listItem.ListItemObject as BELLATORSearchGroupLevel;
                if (srchGrpLevel != null && srchGrpLevel.LevelID == "0")
                {
                    e.CancelEdit = true;
                }
                else if (listItem.ListItemType != "Level")
                {
                    e.CancelEdit = true;
                }
            }
        }

        #endregion

        #region Miscellanous
        /// <summary>
        /// During a move the tree shows the normal arrow cursor, because the drag image already
        /// shows what is being dragged.
        /// </summary>
        private void trvSearchLevels_GiveFeedback(object sender, System.Windows.Forms.GiveFeedbackEventArgs e)
        {
            try
            {
                if (e.Effect == DragDropEffects.Move)
                {
                    e.UseDefaultCursors = false;
                    this.trvSearchLevels.Cursor = System.Windows.Forms.Cursors.Default;
                }
                else
                    e.UseDefaultCursors = true;
            }
            catch
            {
            }
        }

        #endregion

        #endregion

        /// <summary>
        /// Puts back the IsSelected flag saved the first time each item was changed. Deletions
        /// already committed and tree edits are not undone, and the Cancel DialogResult closes the
        /// form.
        /// </summary>
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            for (int i = 0; i < _arrRestorePrevStateList.Count; i++)
            {
                ListItem listItem = _arrRestorePrevStateList[i] as ListItem;
                Valnoria.BusinessObjects.BaseObject obj = GetObject(listItem);
                if (obj != null)
                {
                    obj.IsSelected = listItem.PrevState;
                }
            }
        }

        /// <summary>
        /// Opens a view by kind number and ID: 1 graphics, 2 query, 3 composite, 4 Excel, 5
        /// unified, 6 multi-trend. Other numbers do nothing. A key that is not found passes null to
        /// the opener; only the graphics and composite openers catch the resulting error.
        /// </summary>
        public void OpenViews(int viewID, string keyID)
        {
            switch (viewID)
            {
                case 1: // Graphics
                    BELLATORSavedView savedView = BELLATORModel.SavedViews.GetSavedViewFromID(keyID);
                    OpenGraphics(savedView);
                    break;
                case 2: // IO Query
                    BELLATORSearchCriteria searchCriteria = _bellatorSearchCriterias.GetSearchCriteriaByID(keyID);
                    OpenQuery(searchCriteria);
                    break;
                case 3: // Composite Views
                    BELLATORCompositeView comView = _bellatorCompositeViews.GetCompositeViewFromID(keyID);
                    OpenCompositeView(comView);
                    break;
                case 4: // Excel View
                    BELLATORExcelView excelView = _bellatorExcelViews.GetExcelViewFromID(keyID);
                    OpenExcelView(excelView);
                    break;
                case 5: //  Unified View
                    BELLATORUnifiedViewSearchCrtiteria untdView = _bellatorUnifiedSrchCriterias.GetUnifiedViewByID(keyID);
                    OpenUnifiedView(untdView);
                    break;
                case 6: // Multi Trends
                    BELLATORMultiAttributeTrendInfo mAccInfo = _multiTrendInfos.GetMultiTrendFromID(keyID);
                    OpenMultiTrend(mAccInfo);
                    break;
            }
        }

        private void trvSearchLevels_MouseHover(object sender, System.EventArgs e)
        {
        }

        private void trvSearchLevels_NodeMouseHover(object sender, System.Windows.Forms.TreeNodeMouseHoverEventArgs e)
        {
        }

      

        /// <summary>
        /// Rebuilds the hovered node's tooltip on every mouse move. For unified views, queries,
        /// graphics and composite views it shows the description and creation time, or only the
        /// creation time when the description is empty. Example: description "x" and TimeID t give
        /// the SID_DESCRIPTION text, " : x \n", then the SID_CREATED_DATE_TIME text and " : t".
        /// Other node types get an empty tooltip.
        /// </summary>
        private void trvSearchLevels_MouseMove(object sender, MouseEventArgs e)
        {
            TreeNode cNode = trvSearchLevels.GetNodeAt(e.X, e.Y);
            string toolTipText = "";
            if (cNode != null)
            {
                ListItem li = cNode.Tag as ListItem;
                // The node's Tag is read without a null check, so every node under the pointer is
                // expected to carry a ListItem.
                if (li.ListItemType == "UnifiedView")
                {
                    BELLATORUnifiedViewSearchCrtiteria unifiedView = li.ListItemObject as BELLATORUnifiedViewSearchCrtiteria;
                    string description = unifiedView.Description;
                    if (string.IsNullOrEmpty(description))
                    {
                        toolTipText = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_CREATED_DATE_TIME") + " : " + unifiedView.TimeID;
                    }
                    else
                    {
                        toolTipText = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_DESCRIPTION") + " : " + unifiedView.Description + " \n" + HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_CREATED_DATE_TIME") + " : " + unifiedView.TimeID;
                    }
                }
                if (li.ListItemType == "Query")
                {
                    BELLATORSearchCriteria searchCriteria = li.ListItemObject as BELLATORSearchCriteria;
                    string description = searchCriteria.Description;
                    if (string.IsNullOrEmpty(description))
                    {
                        toolTipText = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_CREATED_DATE_TIME") + " : " + searchCriteria.TimeID;
                    }
                    else
                    {
                        toolTipText = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_DESCRIPTION") + " : " + searchCriteria.Description + " \n" + HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_CREATED_DATE_TIME") + " : " + searchCriteria.TimeID;
                    }
                }
                if (li.ListItemType == "Graphics")
                {
                    BELLATORSavedView savedView = li.ListItemObject as BELLATORSavedView;
                    string description = savedView.SavedViewDescription;
                    if (string.IsNullOrEmpty(description))
                    {
                        toolTipText = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_CREATED_DATE_TIME") + " : " + savedView.TimeID;
                    }
                    else
                    {
                        toolTipText = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_DESCRIPTION") + " : " + savedView.SavedViewDescription + " \n" + HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_CREATED_DATE_TIME") + " : " + savedView.TimeID;
                    }
                }
                if (li.ListItemType == "CompositeViews")
                {
                    BELLATORCompositeView compView = li.ListItemObject as BELLATORCompositeView;
                    string description = compView.Description;
                    if (string.IsNullOrEmpty(description))
                    {
                        toolTipText = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_CREATED_DATE_TIME") + " : " + compView.TimeID;
                    }
                    else
                    {
                        toolTipText = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_DESCRIPTION") + " : " + compView.Description + " \n" + HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_CREATED_DATE_TIME") + " : " + compView.TimeID;
                    }
                }
                cNode.ToolTipText = toolTipText;
            }
        }
    }
}
