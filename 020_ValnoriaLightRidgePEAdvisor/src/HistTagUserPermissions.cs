/*
 * Lets a user grant permissions on historical data tags to user logins, and shows those grants in
 * three linked grids: tags, users, and tag-user permission rows. BindGrids loads all three
 * collections from the application's database manager and sets up the columns. Clicking a row in
 * one grid selects the related rows in the other two. The assign action pairs every selected user
 * with every selected tag and adds a new permission row for each pair. Save and Transfer write
 * changed rows back through CommitCollection. The shared checkAssign flag switches the form
 * between browsing (linked highlighting on) and assigning (Begin Assignment clicked, assign action
 * enabled).
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Data;
using System.ComponentModel;
using System.Windows.Forms;

using Syncfusion.Windows.Forms.Tools;
using Syncfusion.Windows.Forms.Tools.XPMenus;

using Valnoria.LightRidge.BusinessObjects;

using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Valnoria.BusinessObjects;
using Valnoria.Utils.MessageLogger;
using Valnoria.LightRidge.PEAdvisor.GridUtilities;
using Valnoria.Globals;
using Valnoria.LightRidge.BusinessObjects.Utilities;
using Valnoria.Utils.HeaderDispatcher;
using Valnoria.Utils.MessageDispatcher;
using Enums = Valnoria.Globals.Enums;

namespace Valnoria.LightRidge.PEAdvisor
{
	
	/// <summary>
	/// A Windows Forms form that also implements ILRRUIContainer, so the host can call Save,
	/// Refresh, Undo, printing and the other members, and can read the Supports flags to see which
	/// of them apply.
	/// </summary>
	public class HistTagUserPermissions : System.Windows.Forms.Form,ILRRUIContainer
	{
		private XPToolBar xpToolBar1;
		private ImageList imageList1;
		private BarItem barAssignUsers;
		private BarItem barItem1;
			
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.Panel pnlHistdata;
		private System.Windows.Forms.Splitter splitter2;
		private System.Windows.Forms.Splitter splitter3;
		private System.Windows.Forms.Panel pnlFull;
		private System.Windows.Forms.Splitter splitter4;
		private System.Windows.Forms.Panel pnlUp;
		private System.Windows.Forms.Panel pnlHistTag;
		private System.Windows.Forms.Splitter splitter5;
		private System.Windows.Forms.Panel panel1;
		/// <summary>
		/// Lists the loaded logins; its column 1 text must be non-empty for a selected row to take
		/// part in an assignment.
		/// </summary>
		private Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl gridUser;
		private System.Windows.Forms.Splitter splitter6;
		private System.Windows.Forms.Panel panel2;
		/// <summary>
		/// Shows the tag-user permission rows; the permission column is the only column the user
		/// can edit.
		/// </summary>
		private Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl gridHistTagUserPermissions;
        /// <summary>
        /// Replaced by a new collection and read again from the database on each BindGrids call,
        /// together with the two collections below.
        /// </summary>
        private Valnoria.LightRidge.BusinessObjects.BELLATORHistDatas _bellatorHist;
        private Valnoria.LightRidge.BusinessObjects.BELLATORLogins _bellatorLogins;
        /// <summary>
        /// Holds new assignments in memory until Save commits them; BindGrids replaces it with a
        /// fresh database copy, so unsaved rows are lost whenever the grids are rebound.
        /// </summary>
        private Valnoria.LightRidge.BusinessObjects.BELLATORHistTagUserPermissions _bellatorHistTagUserPermissions;
        /// <summary>
        /// True means browsing mode: the cell-click handlers on the tag and user grids highlight
        /// related rows, and the assign action only shows a prompt. Begin Assignment sets it to
        /// false; BindGrids, Save and a finished assignment set it back to true.
        /// </summary>
        private bool checkAssign = false;
		
		
		/// <summary>
		/// Set by the host through ParentTabControl and ParentTabPage; nothing else in this form
		/// reads them.
		/// </summary>
		private System.Windows.Forms.TabControl _parentTabControl;
		private System.Windows.Forms.TabPage _parentTabPage;
        private Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl gridHistTag;
		private System.Windows.Forms.ImageList smallImageList;
        private BarItem barBeginAssignment;
        private BarItem barItem2;
        private BarItem barItem3;
        private BarItem barItem4;
        private BarItem barTransfer;
        private IContainer components;
        /// <summary>
        /// The application object taken from AppDomain data; every load and commit goes through its
        /// DBManagerObj.
        /// </summary>
        private BELLATORApp _lrrapp;

		/// <summary>
		/// InitializeComponent must run before BindGrids, because BindGrids configures and binds
		/// the grids it creates. _lrrapp must be set first, because BindGrids uses it to load data.
		/// </summary>
		public HistTagUserPermissions()
		{
            _lrrapp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
			InitializeComponent();
            BindGrids();
		}
        /// <summary>
        /// Disposes the designer container, which owns both image lists, and then lets the base
        /// form dispose its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Builds the layout. The toolbar is docked at the top. pnlUp holds the tag grid docked
        /// left and the user grid filling the rest, with a vertical splitter between them. The
        /// permissions grid fills the area below. The tag and user grids are read-only and allow
        /// multi-row selection. In each caption, the {RecordCount} token shows the number of
        /// records.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(HistTagUserPermissions));
            this.xpToolBar1 = new Syncfusion.Windows.Forms.Tools.XPMenus.XPToolBar();
            this.barBeginAssignment = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.barItem1 = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barAssignUsers = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barItem2 = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barItem3 = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barItem4 = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barTransfer = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.smallImageList = new System.Windows.Forms.ImageList(this.components);
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.splitter4 = new System.Windows.Forms.Splitter();
            this.pnlFull = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.gridHistTagUserPermissions = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
            this.splitter6 = new System.Windows.Forms.Splitter();
            this.pnlUp = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.gridUser = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
            this.splitter5 = new System.Windows.Forms.Splitter();
            this.pnlHistTag = new System.Windows.Forms.Panel();
            this.gridHistTag = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
            this.pnlFull.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridHistTagUserPermissions)).BeginInit();
            this.pnlUp.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridUser)).BeginInit();
            this.pnlHistTag.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridHistTag)).BeginInit();
            this.SuspendLayout();
            // 
            // xpToolBar1
            // 
            this.xpToolBar1.Bar = new Syncfusion.Windows.Forms.Tools.XPMenus.Bar(null, "", ((Syncfusion.Windows.Forms.Tools.XPMenus.BarStyle)(((Syncfusion.Windows.Forms.Tools.XPMenus.BarStyle.AllowQuickCustomizing | Syncfusion.Windows.Forms.Tools.XPMenus.BarStyle.Visible) 
            | Syncfusion.Windows.Forms.Tools.XPMenus.BarStyle.DrawDragBorder))), null, null);
            this.xpToolBar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.xpToolBar1.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
            this.barBeginAssignment,
            this.barItem1,
            this.barAssignUsers,
            this.barItem2,
            this.barItem3,
            this.barItem4,
            this.barTransfer});
            this.xpToolBar1.Location = new System.Drawing.Point(0, 0);
            this.xpToolBar1.Name = "xpToolBar1";
            this.xpToolBar1.Size = new System.Drawing.Size(944, 25);
            this.xpToolBar1.TabIndex = 0;
            this.xpToolBar1.Text = "xpToolBar1";
            // 
            // barBeginAssignment
            // 
            this.barBeginAssignment.CategoryIndex = -1;
            this.barBeginAssignment.ID = "BeginAssignment";
            this.barBeginAssignment.ImageIndex = 3;
            this.barBeginAssignment.ImageList = this.imageList1;
            this.barBeginAssignment.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.ImageAndText;
            this.barBeginAssignment.Tag = "SID_STARTASSIGNUSER";
            this.barBeginAssignment.Tooltip = "Start Assigning User(s)";
            this.barBeginAssignment.Click += new System.EventHandler(this.barBeginAssignment_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // barItem1
            // 
            this.barItem1.CategoryIndex = -1;
            this.barItem1.ID = "";
            // 
            // barAssignUsers
            // 
            this.barAssignUsers.CategoryIndex = -1;
            this.barAssignUsers.ID = "AssignUsers";
            this.barAssignUsers.ImageIndex = 1;
            this.barAssignUsers.ImageList = this.imageList1;
            this.barAssignUsers.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.ImageAndText;
            this.barAssignUsers.Tag = "SID_STARTASSIGNUSER=Start Assigning User(s)";
            this.barAssignUsers.Tooltip = "Click here if you have completed assigning the users";
            this.barAssignUsers.Click += new System.EventHandler(this.barAssignUsers_Click);
            // 
            // barItem2
            // 
            this.barItem2.CategoryIndex = -1;
            this.barItem2.ID = "";
            // 
            // barItem3
            // 
            this.barItem3.CategoryIndex = -1;
            this.barItem3.ID = "";
            // 
            // barItem4
            // 
            this.barItem4.CategoryIndex = -1;
            this.barItem4.ID = "";
            // 
            // barTransfer
            // 
            this.barTransfer.CategoryIndex = -1;
            this.barTransfer.ID = "TransferPermission";
            this.barTransfer.ImageIndex = 31;
            this.barTransfer.ImageList = this.smallImageList;
            this.barTransfer.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.ImageAndText;
            this.barTransfer.Tag = "SID_TRASPERM";
            this.barTransfer.Tooltip = "TransferPermission";
            this.barTransfer.Click += new System.EventHandler(this.barTransfer_Click);
            // 
            // smallImageList
            // 
            this.smallImageList.ImageSize = new System.Drawing.Size(16, 16);
            this.smallImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("smallImageList.ImageStream")));
            this.smallImageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // splitter1
            // 
            this.splitter1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter1.Location = new System.Drawing.Point(0, 25);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(944, 3);
            this.splitter1.TabIndex = 1;
            this.splitter1.TabStop = false;
            // 
            // splitter4
            // 
            this.splitter4.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter4.Location = new System.Drawing.Point(0, 360);
            this.splitter4.Name = "splitter4";
            this.splitter4.Size = new System.Drawing.Size(944, 32);
            this.splitter4.TabIndex = 4;
            this.splitter4.TabStop = false;
            // 
            // pnlFull
            // 
            this.pnlFull.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pnlFull.Controls.Add(this.panel2);
            this.pnlFull.Controls.Add(this.splitter6);
            this.pnlFull.Controls.Add(this.pnlUp);
            this.pnlFull.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlFull.Location = new System.Drawing.Point(0, 28);
            this.pnlFull.Name = "pnlFull";
            this.pnlFull.Size = new System.Drawing.Size(944, 466);
            this.pnlFull.TabIndex = 2;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.gridHistTagUserPermissions);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 259);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(940, 203);
            this.panel2.TabIndex = 2;
            // 
            // gridHistTagUserPermissions
            // 
            this.gridHistTagUserPermissions.BackColor = System.Drawing.SystemColors.Window;
            this.gridHistTagUserPermissions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridHistTagUserPermissions.Location = new System.Drawing.Point(0, 0);
            this.gridHistTagUserPermissions.Name = "gridHistTagUserPermissions";
            this.gridHistTagUserPermissions.Size = new System.Drawing.Size(940, 203);
            this.gridHistTagUserPermissions.TabIndex = 0;
            this.gridHistTagUserPermissions.TableDescriptor.AllowNew = false;
            this.gridHistTagUserPermissions.TableOptions.AllowSelection = ((Syncfusion.Windows.Forms.Grid.GridSelectionFlags)((Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Any 
            | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.MixRangeType)));
            this.gridHistTagUserPermissions.Text = "gridGroupingControl2";
            this.gridHistTagUserPermissions.TopLevelGroupOptions.CaptionText = BELLATORHeaderText.GetHeaderString("SID_BELLATOR_HIST_TAG_USER_PERMISSION") + " {RecordCount} " + BELLATORHeaderText.GetHeaderString("SID_ITEMS");
            this.gridHistTagUserPermissions.TopLevelGroupOptions.IsExpandedInitialValue = true;
            this.gridHistTagUserPermissions.TopLevelGroupOptions.ShowAddNewRecordBeforeDetails = false;
            this.gridHistTagUserPermissions.TopLevelGroupOptions.ShowCaptionPlusMinus = false;
            this.gridHistTagUserPermissions.TopLevelGroupOptions.ShowColumnHeaders = true;
            this.gridHistTagUserPermissions.VersionInfo = "3.301.0.0";
            this.gridHistTagUserPermissions.TableControlCellClick += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlCellClickEventHandler(this.gridHistTagUserPermissions_TableControlCellClick);
            // 
            // splitter6
            // 
            this.splitter6.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter6.Location = new System.Drawing.Point(0, 256);
            this.splitter6.Name = "splitter6";
            this.splitter6.Size = new System.Drawing.Size(940, 3);
            this.splitter6.TabIndex = 1;
            this.splitter6.TabStop = false;
            // 
            // pnlUp
            // 
            this.pnlUp.Controls.Add(this.panel1);
            this.pnlUp.Controls.Add(this.splitter5);
            this.pnlUp.Controls.Add(this.pnlHistTag);
            this.pnlUp.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlUp.Location = new System.Drawing.Point(0, 0);
            this.pnlUp.Name = "pnlUp";
            this.pnlUp.Size = new System.Drawing.Size(940, 256);
            this.pnlUp.TabIndex = 0;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gridUser);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(667, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(273, 256);
            this.panel1.TabIndex = 2;
            // 
            // gridUser
            // 
            this.gridUser.BackColor = System.Drawing.SystemColors.Window;
            this.gridUser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridUser.Location = new System.Drawing.Point(0, 0);
            this.gridUser.Name = "gridUser";
            this.gridUser.Size = new System.Drawing.Size(273, 256);
            this.gridUser.TabIndex = 0;
            this.gridUser.TableDescriptor.AllowEdit = false;
            this.gridUser.TableDescriptor.AllowNew = false;
            this.gridUser.TableDescriptor.AllowRemove = false;
            this.gridUser.TableOptions.AllowSelection = ((Syncfusion.Windows.Forms.Grid.GridSelectionFlags)((((((((Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Row | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Column) 
            | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Table) 
            | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Cell) 
            | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Multiple) 
            | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Shift) 
            | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Keyboard) 
            | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.MixRangeType)));
            this.gridUser.Text = "gridGroupingControl2";
            this.gridUser.TopLevelGroupOptions.CaptionText = BELLATORHeaderText.GetHeaderString("SID_BELLATOR_LOGIN") + " {RecordCount} " + BELLATORHeaderText.GetHeaderString("SID_ITEMS");
            this.gridUser.TopLevelGroupOptions.IsExpandedInitialValue = true;
            this.gridUser.TopLevelGroupOptions.ShowAddNewRecordBeforeDetails = false;
            this.gridUser.TopLevelGroupOptions.ShowCaptionPlusMinus = false;
            this.gridUser.TopLevelGroupOptions.ShowColumnHeaders = true;
            this.gridUser.VersionInfo = "3.301.0.0";
            this.gridUser.TableControlCellClick += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlCellClickEventHandler(this.gridUser_TableControlCellClick);
            this.gridUser.Click += new System.EventHandler(this.gridUser_Click);
            // 
            // splitter5
            // 
            this.splitter5.Location = new System.Drawing.Point(664, 0);
            this.splitter5.Name = "splitter5";
            this.splitter5.Size = new System.Drawing.Size(3, 256);
            this.splitter5.TabIndex = 1;
            this.splitter5.TabStop = false;
            // 
            // pnlHistTag
            // 
            this.pnlHistTag.Controls.Add(this.gridHistTag);
            this.pnlHistTag.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlHistTag.Location = new System.Drawing.Point(0, 0);
            this.pnlHistTag.Name = "pnlHistTag";
            this.pnlHistTag.Size = new System.Drawing.Size(664, 256);
            this.pnlHistTag.TabIndex = 0;
            // 
            // gridHistTag
            // 
            this.gridHistTag.BackColor = System.Drawing.SystemColors.Window;
            this.gridHistTag.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridHistTag.Location = new System.Drawing.Point(0, 0);
            this.gridHistTag.Name = "gridHistTag";
            this.gridHistTag.Size = new System.Drawing.Size(664, 256);
            this.gridHistTag.TabIndex = 0;
            this.gridHistTag.TableDescriptor.AllowEdit = false;
            this.gridHistTag.TableDescriptor.AllowNew = false;
            this.gridHistTag.TableDescriptor.AllowRemove = false;
            this.gridHistTag.TableOptions.AllowSelection = ((Syncfusion.Windows.Forms.Grid.GridSelectionFlags)((((((((Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Row | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Column) 
            | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Table) 
            | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Cell) 
            | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Multiple) 
            | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Shift) 
            | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Keyboard) 
            | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.MixRangeType)));
            this.gridHistTag.Text = "gridGroupingControl1";
            this.gridHistTag.TopLevelGroupOptions.CaptionText = BELLATORHeaderText.GetHeaderString("SID_BELLATOR_HIST_DATA") + " {RecordCount} " + BELLATORHeaderText.GetHeaderString("SID_ITEMS");
            this.gridHistTag.TopLevelGroupOptions.IsExpandedInitialValue = true;
            this.gridHistTag.TopLevelGroupOptions.ShowAddNewRecordBeforeDetails = false;
            this.gridHistTag.TopLevelGroupOptions.ShowCaptionPlusMinus = false;
            this.gridHistTag.TopLevelGroupOptions.ShowColumnHeaders = true;
            this.gridHistTag.VersionInfo = "3.301.0.0";
            this.gridHistTag.TableControlCellClick += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlCellClickEventHandler(this.gridHistTag_TableControlCellClick);
            // 
            // HistTagUserPermissions
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(944, 494);
            this.Controls.Add(this.pnlFull);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.xpToolBar1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "HistTagUserPermissions";
            this.Tag = "SID_HISTTAG_PERMISSION";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.pnlFull.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridHistTagUserPermissions)).EndInit();
            this.pnlUp.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridUser)).EndInit();
            this.pnlHistTag.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridHistTag)).EndInit();
            this.ResumeLayout(false);
        }
		#region methods 

        /// <summary>
        /// Reloads the tag, login and permission collections from the database, rebuilds each
        /// grid's columns, binds the grids, clears all selections and ends assignment mode.
        /// Refresh, Undo and a confirmed Transfer all call it, so any unsaved change in the old
        /// collections is dropped.
        /// </summary>
        private void BindGrids()
        {
            _bellatorHist = new Valnoria.LightRidge.BusinessObjects.BELLATORHistDatas();
            _lrrapp.DBManagerObj.PopulateCollection(_bellatorHist, false);
            SyncGridUtilities.InitializeGridLookAndFeel(gridHistTag);

            Dictionary<string, SymForeignKeyFieldAttribute> foreignKeyFields;
            Dictionary<string, SymChildDataAttribute> childDataFields;

            // Fills the two dictionaries with the foreign-key and child-data attributes of the tag
            // item type; only the foreign-key map is used here.
            BELLATORBusinessObjectUtilities.GetObjectInfo(_bellatorHist.ItemType, out foreignKeyFields, out childDataFields);

            Hashtable dropDownSources = new Hashtable();

            string foreignKeyFieldName;
            SymForeignKeyFieldAttribute symForeignKeyAttribute;
            object customCollection;
            // For each foreign-key field, creates an instance of the collection type named in its
            // attribute, fills it from the database, and stores it under the field name.
            // InitializeGridColumns uses these collections as drop-down sources.
            foreach (object key in foreignKeyFields.Keys)
            {
                foreignKeyFieldName = (string)key;
                symForeignKeyAttribute = foreignKeyFields[foreignKeyFieldName];

                customCollection = Activator.CreateInstance(symForeignKeyAttribute.CollectionType);
                _lrrapp.DBManagerObj.PopulateCollection(customCollection, false);

                dropDownSources.Add(foreignKeyFieldName, customCollection);
            }

            // The columns generated here are cleared two lines later; only the look, feel and
            // drop-down setup from this call remains before the three fixed columns are added.
            SyncGridUtilities.InitializeGridColumns(gridHistTag, _bellatorHist.ItemType, null,dropDownSources);
          
            gridHistTag.TopLevelGroupOptions.CaptionText = BELLATORHeaderText.GetHeaderString("SID_BELLATOR_HIST_DATA") + " {RecordCount} " + BELLATORHeaderText.GetHeaderString("SID_ITEMS");

            gridHistTag.TableDescriptor.Columns.Clear();

            // Each column is added with the localized header text as its name and the record
            // property as its mapping name.
            gridHistTag.TableDescriptor.Columns.Add(BELLATORHeaderText.GetHeaderString("SID_HISTTAG"), "HistTag");
            gridHistTag.TableDescriptor.Columns.Add(BELLATORHeaderText.GetHeaderString("SID_GENERAL_DESC"), "GeneralDesc");
            gridHistTag.TableDescriptor.Columns.Add(BELLATORHeaderText.GetHeaderString("SID_COMMENTS"), "Comments");

            // Widths are keyed by mapping name and passed to the grid utility; for example,
            // HistTag 30, GeneralDesc 50 and Comments 25.
            Hashtable columnWidths = new Hashtable();
            columnWidths.Add("HistTag", 30);
            columnWidths.Add("GeneralDesc", 50);
            columnWidths.Add("Comments", 25);

            SyncGridUtilities.InitializeGridColumnsWidth(gridHistTag, columnWidths);
            // Registers the tag collection in the grid's source list set under the name Parent,
            // and then binds it as the data source.
            gridHistTag.SourceListSet.Add("Parent", _bellatorHist);
            gridHistTag.DataSource = _bellatorHist;
         
            _bellatorLogins = new Valnoria.LightRidge.BusinessObjects.BELLATORLogins();
            _lrrapp.DBManagerObj.PopulateCollection(_bellatorLogins, false);
            SyncGridUtilities.InitializeGridLookAndFeel(gridUser);

            gridUser.TopLevelGroupOptions.CaptionText = BELLATORHeaderText.GetHeaderString("SID_BELLATOR_LOGIN") + " {RecordCount} " + BELLATORHeaderText.GetHeaderString("SID_ITEMS"); 

            // Uses the overload that takes the table descriptor and no drop-down sources, because
            // the login grid has no foreign-key lookups.
            SyncGridUtilities.InitializeGridColumns(gridUser, gridUser.TableDescriptor, _bellatorLogins.ItemType, null);

            gridUser.TableDescriptor.Columns.Clear();
            gridUser.TableDescriptor.Columns.Add(BELLATORHeaderText.GetHeaderString("SID_USERNAME"), "UserName");
            Hashtable uraColumnWidths = new Hashtable();
            uraColumnWidths.Add("User Name", 100);

            SyncGridUtilities.InitializeGridColumnsWidth(gridUser, uraColumnWidths);

            gridUser.DataSource = _bellatorLogins;

            _bellatorHistTagUserPermissions = new Valnoria.LightRidge.BusinessObjects.BELLATORHistTagUserPermissions();
            _lrrapp.DBManagerObj.PopulateCollection(_bellatorHistTagUserPermissions, false);
            SyncGridUtilities.InitializeGridLookAndFeel(gridHistTagUserPermissions);
            SyncGridUtilities.InitializeGridColumns(gridHistTagUserPermissions, gridHistTagUserPermissions.TableDescriptor, _bellatorHistTagUserPermissions.ItemType, null);

		gridHistTagUserPermissions.TopLevelGroupOptions.CaptionText = BELLATORHeaderText.GetHeaderString("SID_BELLATOR_HIST_TAG_USER_PERMISSION") + " {RecordCount} " +  BELLATORHeaderText.GetHeaderString("SID_ITEMS"); 

            gridHistTagUserPermissions.TableDescriptor.Columns.Clear();
            gridHistTagUserPermissions.TableDescriptor.Columns.Add(BELLATORHeaderText.GetHeaderString("SID_HISTTAG"), "HistTag");
            gridHistTagUserPermissions.TableDescriptor.Columns.Add(BELLATORHeaderText.GetHeaderString("SID_USERNAME"), "UserName");
         // The permission column is built by hand so that its cells can be a combo box; only
         // HistTag and UserName are added as plain text columns.
         GridColumnDescriptor histTagColumn = new GridColumnDescriptor();
            histTagColumn.HeaderText = BELLATORHeaderText.GetHeaderString("SID_USER_PERMISSION");
            histTagColumn.MappingName = "UserPermission";

            GridTableCellStyleInfo cellTypeUIOM = histTagColumn.Appearance.GetStyle(GridTableCellType.Any);
            cellTypeUIOM.CellType = "ComboBox";

            // The choices are the W, R and Deny names of ACLPermissionAssigned, formatted with
            // SymConverter.Culture.
            StringCollection typeConstraints = new StringCollection();
            typeConstraints.Add(Enums.ACLPermissionAssigned.W.ToString(SymConverter.Culture));
            typeConstraints.Add(Enums.ACLPermissionAssigned.R.ToString(SymConverter.Culture));
            typeConstraints.Add(Enums.ACLPermissionAssigned.Deny.ToString(SymConverter.Culture));
            cellTypeUIOM.ChoiceList = typeConstraints;
            // Exclusive drop-down style restricts the cell to the listed choices, so free text
            // cannot be typed into the permission column.
            cellTypeUIOM.DropDownStyle = GridDropDownStyle.Exclusive;
            gridHistTagUserPermissions.TableDescriptor.Columns.Add(histTagColumn);
           
            Hashtable uraColumnWidthss = new Hashtable();
            uraColumnWidthss.Add("HistTag", 30);
            uraColumnWidthss.Add("UserName", 40);
            uraColumnWidthss.Add("UserPermission", 30);

            SyncGridUtilities.InitializeGridColumnsWidth(gridHistTagUserPermissions, uraColumnWidthss);

            gridHistTagUserPermissions.DataSource = _bellatorHistTagUserPermissions;
            
            // Editing is turned on for the whole table, and then the tag and user name columns are
            // locked again, leaving only UserPermission editable.
            gridHistTagUserPermissions.TableDescriptor.AllowEdit = true;
            // Columns are looked up by the names they were added with: the first two by their localized
            // header text, the permission column (added without a name) by its mapping name.
            gridHistTagUserPermissions.TableDescriptor.Columns["UserPermission"].ReadOnly = false;  
            gridHistTagUserPermissions.TableDescriptor.Columns[BELLATORHeaderText.GetHeaderString("SID_HISTTAG")].ReadOnly = true; ;  
            gridHistTagUserPermissions.TableDescriptor.Columns[BELLATORHeaderText.GetHeaderString("SID_USERNAME")].ReadOnly = true; 
            // Clears selections left from an earlier binding, so that no stale rows look selected
            // after a rebind.
            gridHistTag.TableControl.Selections.Clear();
            gridUser.TableControl.Selections.Clear();
            gridHistTagUserPermissions.TableControl.Selections.Clear();
            
            // Every load ends in browsing mode; the user must click Begin Assignment again before
            // the next assignment.
            checkAssign = true;
        }
        /// <summary>
        /// Moves to toUserID the grants that frmUserID holds on each tag listed in ht. It works on
        /// a separate copy of the permission collection that it loads itself. It commits only after
        /// the user confirms, and then rebinds every grid.
        /// </summary>
        void Transfer(string frmUserID, string toUserID,string toUserName, Hashtable ht)
        {
             BELLATORHistTagUserPermissions _bellatorHistTagUserPermissions1 = new BELLATORHistTagUserPermissions();
            _lrrapp.DBManagerObj.PopulateCollection(_bellatorHistTagUserPermissions1, false);

            Hashtable ht1 = new Hashtable();
            Hashtable ht2 = new Hashtable();

            ht1.Clear();
            ht2.Clear();
            // Expects ht to be keyed by the integers 0 to Count-1, with a permission object as
            // each value. Each tag's ID and name are copied into ht1 and ht2 under the same index.
            for (int i = 0; i < ht.Count; i++)
            {
                BELLATORHistTagUserPermission ac = ht[i] as BELLATORHistTagUserPermission;
                ht1.Add(i, ac.HistTagID);
                ht2.Add(i, ac.HistTag);
            }
            // For each tag index, filters the working copy to the giving user's grants on that
            // tag. For example, frmUserID 7 and tag ID 12 give "UserID = 7 AND HistTagID = 12".
            for (int loginHisttagIndx = 0; loginHisttagIndx < ht1.Count; loginHisttagIndx++)
            {
                string content = "";
                content = "UserID = " + frmUserID;
                // Both conditions go into one filter, so only the giving user's grant on the tag
                // is moved.
                _bellatorHistTagUserPermissions1.ItemFilter = content;
                content = content + " AND HistTagID = " + ht1[loginHisttagIndx].ToString();
                _bellatorHistTagUserPermissions1.ItemFilter = content;
                // Every record left after the filter is rewritten in place; if the giving user
                // holds no grant on that tag, the loop body does not run and nothing changes.
                for (int loginHistagControlIndx = 0; loginHistagControlIndx < _bellatorHistTagUserPermissions1.Count; loginHistagControlIndx++)
                {
                    BELLATORHistTagUserPermission loginHisttag = _bellatorHistTagUserPermissions1[loginHistagControlIndx];
                    loginHisttag.UserID = toUserID;
                    loginHisttag.UserName = toUserName;
                    loginHisttag.HistTagID = ht1[loginHisttagIndx].ToString();
                    loginHisttag.HistTag = ht2[loginHisttagIndx].ToString();
                    // Marking the record as Update is what makes GetChanges return it for the
                    // commit below.
                    loginHisttag.ObjectState = Enums.DBOperation.Update;
                }
               
            }
            // If none of the filters matched any record, there are no changes, and the method
            // returns without asking the user anything.
            if (_bellatorHistTagUserPermissions1.GetChanges().Count > 0)
            {
                if (BELLATORMessagBox.ShowMessage("SID_UPDATE_QUESTION", "SID_LABEL", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                {

                    _lrrapp.DBManagerObj.CommitCollection(_bellatorHistTagUserPermissions1.GetChanges());

                    // After the commit, the rows are reloaded. BindGrids then replaces the main
                    // collection as well, so unsaved assignments in the permissions grid are
                    // dropped too.
                    _bellatorHistTagUserPermissions1.RefreshCollection();
                    _bellatorHistTagUserPermissions.RefreshCollection();
                    BindGrids();
                    BELLATORMessagBox.ShowMessage("SID_SAVEDINFO", true);
                }
                else
                {
                    // When the user says No, the working copy is reset so its changes are not left
                    // pending; the main grid's unsaved assignments stay to be saved.
                    _bellatorHistTagUserPermissions1.RefreshCollection();
                }
            }
            
        }
        #endregion
        #region eventhandlers
        /// <summary>
        /// Adds one permission row for each pair of a selected user row and a selected tag row. For
        /// example, 2 users and 3 tags give 6 new rows. The rows exist only in memory until Save.
        /// </summary>
        private void barAssignUsers_Click(object sender, System.EventArgs e)
        {
            bool _addLines = false;
            
            BELLATORHistTagUserPermission _bellatorHistTagUserPermission = null;

            // In browsing mode, only the prompt to click Begin Assignment is shown, and the block
            // below is skipped.
            if (checkAssign)
            {
                BELLATORMessagBox.ShowMessage("SID_CLICK_ONSTART", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            if (!checkAssign)
            {
            BELLATORLogin _bellatorLogin = null;
            BELLATORHistData _bellatorHistData = null;

            // Gets the selected row ranges of both grids; each range covers the rows from Top
            // through Bottom.
            GridRangeInfoList gridSelectionUser = gridUser.TableControl.Selections.GetSelectedRows(false, false);
            GridRangeInfoList gridSelectionHistTag = gridHistTag.TableControl.Selections.GetSelectedRows(false, false);
            foreach (GridRangeInfo rangeInfo in gridSelectionUser)
            {
                for (int j = rangeInfo.Top; j <= rangeInfo.Bottom; j++)
                {

                    // The k and m loops each run once, so only the text in column 1 of each row is
                    // checked.
                    for (int k = 1; k <= 1; k++)
                    {

                        foreach (GridRangeInfo rangeInfoHistTag in gridSelectionHistTag)
                        {
                            for (int l = rangeInfoHistTag.Top; l <= rangeInfoHistTag.Bottom; l++)
                            {
                                for (int m = 1; m <= 1; m++)
                                {
                                    string userCell = gridUser.TableModel[j, k].Text;
                                    string tagCell = gridHistTag.TableModel[l, m].Text;
                                    // A pair is skipped when either column-1 cell is empty.
                                    if (userCell != "" && tagCell != "")
                                    {
                                        BELLATORHistTagUserPermission _bellatorHistTagUserPermissionss = new BELLATORHistTagUserPermission();
                                        // Table-model row numbers here are the record index plus
                                        // 3. For example, model row 5 maps to Records[2]. The
                                        // handlers below add 3 when going the other way.
                                        _bellatorHistData = (((Syncfusion.Grouping.Table)gridHistTag.TableModel.Table).Records[l - 3].GetData() as BELLATORHistData);
                                        _bellatorLogin = (((Syncfusion.Grouping.Table)gridUser.TableModel.Table).Records[j - 3].GetData() as BELLATORLogin);
                                        if (_bellatorHistData != null && _bellatorLogin!=null)
                                        {
                                            // Each new row gets a new GUID string as its ID; the
                                            // tag's HistTagUID becomes the row's HistTagID.
                                            _bellatorHistTagUserPermissionss.ID = System.Guid.NewGuid().ToString();
                                            _bellatorHistTagUserPermissionss.HistTagID = _bellatorHistData.HistTagUID;
                                            _bellatorHistTagUserPermissionss.HistTag = _bellatorHistData.HistTag;
                                            _bellatorHistTagUserPermissionss.UserID = _bellatorLogin.UserID;
                                            _bellatorHistTagUserPermissionss.UserName = _bellatorLogin.UserName;
                                            // Checks the pair against every row already in the
                                            // collection, including rows added earlier in this
                                            // same click. A match shows an error and returns.
                                            // Pairs added before the match stay in the collection,
                                            // and checkAssign stays false.
                                            foreach (BELLATORHistTagUserPermission _bellatorHistTagUserPermissionTemp in _bellatorHistTagUserPermissions)
                                            {
                                                if (_bellatorHistTagUserPermissionTemp.HistTagID == _bellatorHistTagUserPermissionss.HistTagID && _bellatorHistTagUserPermissionTemp.UserID == _bellatorHistTagUserPermissionss.UserID)
                                                {
                                                    BELLATORMessagBox.ShowMessage("SID_DUPLICATE_MAPPING", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                                    return;
                                                }
                                            }
                                            // Adding the row to the bound collection makes it show
                                            // up in the permissions grid and in the next
                                            // GetChanges call.
                                            _bellatorHistTagUserPermissions.Add(_bellatorHistTagUserPermissionss);
                                        }
                                    }

                                }
                            }

                        }
                    }
                }
            }
                // After a full pass, the form goes back to browsing mode and all selections are
                // cleared, ready for the next Begin Assignment.
                checkAssign = true;
                gridHistTag.TableControl.Selections.Clear();
                gridUser.TableControl.Selections.Clear();
                gridHistTagUserPermissions.TableControl.Selections.Clear();
        }
        }
        /// <summary>
        /// Works in either mode. It selects the user row and the tag row that belong to the
        /// permission row just clicked.
        /// </summary>
        private void gridHistTagUserPermissions_TableControlCellClick(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlCellClickEventArgs e)
        {
            // Does nothing when the permissions grid has no records.
            if (e.TableControl.Table.Records.Count > 0)
            {
                Cursor = Cursors.WaitCursor;
                gridHistTag.TableControl.Selections.Clear();
                gridUser.TableControl.Selections.Clear();
                //get data object behind the clicked cell
                gridHistTag.TableControl.CurrentCell.Deactivate(true);
                gridUser.TableControl.CurrentCell.Deactivate(true);
                // The currency manager's current item is the permission row that was clicked.
                BELLATORHistTagUserPermission bellatorHistTagUserPermission = gridHistTagUserPermissions.CurrencyManager.Current as BELLATORHistTagUserPermission;
                // Goes through every login looking for a matching UserID. The match's model row is
                // its list index plus 3. SelectRange with true adds that row to the selection and
                // sets it as the current record.
                for (int i = 0; i < gridUser.CurrencyManager.List.Count; i++)
                {
                    BELLATORLogin _bellatorLogin = gridUser.CurrencyManager.List[i] as BELLATORLogin;
                    if (bellatorHistTagUserPermission.UserID == _bellatorLogin.UserID)
                    {
                        gridUser.TableControl.CurrentCell.Activate(i + 3, 0);
                        gridUser.TableModel.Selections.SelectRange(GridRangeInfo.Row(i + 3),true);
                        ((Syncfusion.Grouping.Table)gridUser.Table).Records[i].SetCurrent();
                        gridUser.Refresh();
                    }
                }
                // Does the same for the tag grid, matching the permission's HistTagID against each
                // tag's HistTagUID.
                for (int i = 0; i < gridHistTag.CurrencyManager.List.Count; i++)
                {
                    BELLATORHistData _bellatorHistData = gridHistTag.CurrencyManager.List[i] as BELLATORHistData;
                    if (bellatorHistTagUserPermission.HistTagID == _bellatorHistData.HistTagUID)
                    {
                        gridHistTag.TableControl.CurrentCell.Activate(i + 3, 0);
                        gridHistTag.TableModel.Selections.SelectRange(GridRangeInfo.Row(i + 3),true);

                        ((Syncfusion.Grouping.Table)gridHistTag.Table).Records[i].SetCurrent();
                        gridHistTag.Refresh();
                    }

                }
                Cursor = Cursors.Default;

            }
        }
        /// <summary>
        /// In browsing mode, selects every permission row for the clicked tag, and for each of
        /// those rows also selects the user it belongs to.
        /// </summary>
        private void gridHistTag_TableControlCellClick(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlCellClickEventArgs e)
        {
            if (checkAssign)
            {
                Cursor = Cursors.WaitCursor;
                gridHistTagUserPermissions.TableControl.Selections.Clear();
                gridUser.TableControl.Selections.Clear();
                BELLATORHistData bellatorHistDatas = gridHistTag.CurrencyManager.Current as BELLATORHistData;
                gridHistTagUserPermissions.TableControl.CurrentCell.Deactivate(true);
                gridUser.TableControl.CurrentCell.Deactivate(true);
                // The loop does not stop at the first match, so a tag granted to several users
                // gets all of its permission rows and user rows selected together.
                for (int i = 0; i < gridHistTagUserPermissions.CurrencyManager.List.Count; i++)
                {
                    BELLATORHistTagUserPermission _bellatorHistTagUserPermission = gridHistTagUserPermissions.CurrencyManager.List[i] as BELLATORHistTagUserPermission;
                    
                    if (bellatorHistDatas.HistTagUID == _bellatorHistTagUserPermission.HistTagID)
                    {
                        // i + 3 converts the list index into the model row number, the inverse of
                        // the minus 3 used when assigning.
                        gridHistTagUserPermissions.TableControl.CurrentCell.Activate(i + 3, 0);
                        gridHistTagUserPermissions.TableModel.Selections.SelectRange(GridRangeInfo.Row(i + 3),true);
                        ((Syncfusion.Grouping.Table)gridHistTagUserPermissions.Table).Records[i].SetCurrent();
                        gridUser.Refresh();
                        for (int j = 0; j < gridUser.CurrencyManager.List.Count; j++)
                        {
                            BELLATORLogin _bellatorLogin = gridUser.CurrencyManager.List[j] as BELLATORLogin;
                            if (_bellatorHistTagUserPermission.UserID == _bellatorLogin.UserID)
                            {
                                gridUser.TableControl.CurrentCell.Activate(j + 3, 0);
                                gridUser.TableModel.Selections.SelectRange(GridRangeInfo.Row(j + 3),true);
                                ((Syncfusion.Grouping.Table)gridUser.Table).Records[j].SetCurrent();

                            }
                        }

                    }
                    // The permissions grid is refreshed on every pass of the loop, whether or not
                    // the row matched.
                    gridHistTagUserPermissions.Refresh();

                }
                Cursor = Cursors.Default;
            }
        }
        /// <summary>
        /// The mirror image of the tag-click handler: in browsing mode, selects every permission
        /// row held by the clicked user and every tag those rows refer to.
        /// </summary>
        private void gridUser_TableControlCellClick(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlCellClickEventArgs e)
        {
            if (checkAssign)
            {
                Cursor = Cursors.WaitCursor;
                gridHistTagUserPermissions.TableControl.Selections.Clear();
                gridHistTag.TableControl.Selections.Clear();
                BELLATORLogin bellatorLogin = gridUser.CurrencyManager.Current as BELLATORLogin;
                gridHistTagUserPermissions.TableControl.CurrentCell.Deactivate(true);
                gridHistTag.TableControl.CurrentCell.Deactivate(true);
                // Matches on UserID and keeps going after each match, so all of the user's grants
                // and tags end up selected.
                for (int i = 0; i < gridHistTagUserPermissions.CurrencyManager.List.Count; i++)
                {
                    BELLATORHistTagUserPermission _bellatorHistTagUserPermission = gridHistTagUserPermissions.CurrencyManager.List[i] as BELLATORHistTagUserPermission;

                    if (bellatorLogin.UserID == _bellatorHistTagUserPermission.UserID)
                    {
                        gridHistTagUserPermissions.TableControl.CurrentCell.Activate(i + 3, 0);
                        gridHistTagUserPermissions.TableModel.Selections.SelectRange(GridRangeInfo.Row(i + 3),true);
                       
                        ((Syncfusion.Grouping.Table)gridHistTagUserPermissions.Table).Records[i].SetCurrent();
                        gridUser.Refresh();
                        for (int j = 0; j < gridHistTag.CurrencyManager.List.Count; j++)
                        {
                            BELLATORHistData _bellatorHistData = gridHistTag.CurrencyManager.List[j] as BELLATORHistData;
                            if (_bellatorHistTagUserPermission.HistTagID == _bellatorHistData.HistTagUID)
                            {
                                gridHistTag.TableControl.CurrentCell.Activate(j + 3, 0);
                                gridHistTag.TableModel.Selections.SelectRange(GridRangeInfo.Row(j + 3),true);

                                ((Syncfusion.Grouping.Table)gridHistTag.Table).Records[j].SetCurrent();

                            }
                        }

                    }
                    gridHistTagUserPermissions.Refresh();

                }
                Cursor = Cursors.Default;
            }
        }
        /// <summary>
        /// Enters assignment mode. The linked highlighting stops, so the user can select users and
        /// tags freely before clicking the assign action.
        /// </summary>
        private void barBeginAssignment_Click(object sender, System.EventArgs e)
        {
            checkAssign = false;
            gridHistTag.TableControl.Selections.Clear();
            gridUser.TableControl.Selections.Clear();
            gridHistTagUserPermissions.TableControl.Selections.Clear();
        }
        /// <summary>
        /// Opens the transfer dialog, and calls Transfer with the dialog's giving user, receiving
        /// user, receiving user name and tag table only when the dialog returns OK.
        /// </summary>
        private void barTransfer_Click(object sender, System.EventArgs e)
        {

            TransferPermissionDialog dlg = new TransferPermissionDialog();

            DialogResult dlgResult = dlg.ShowDialog();

            if (dlgResult == DialogResult.OK)
            {
                Transfer(dlg.frmUserID,dlg.toUserID,dlg.toUserName,dlg.ht);
            }
        }
        #endregion

     
        #region ILRRUIContainer Members
        /// <summary>
        /// Reloads every grid from the database, which also drops unsaved assignments and ends
        /// assignment mode.
        /// </summary>
        public void Refresh()
        {
            Cursor = Cursors.WaitCursor;
            BindGrids();
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Commits only the changed rows, then reloads all three collections. Errors are logged and
        /// shown to the user, and the grids are still cleared and assignment mode is still ended.
        /// </summary>
        public void Save()
        {
            Cursor = Cursors.WaitCursor;
            try
            {
                bool modificationDone = false;
           
                // Only new or changed permission rows are committed; the tag and login collections
                // are never written.
                if (_bellatorHistTagUserPermissions.GetChanges().Count != 0)
                {
                    modificationDone = true;
                    BELLATORHistTagUserPermissions dsMaps = _bellatorHistTagUserPermissions.GetChanges();
                    _lrrapp.DBManagerObj.CommitCollection(dsMaps);
                }
                if (modificationDone)
                {
                    BELLATORMessagBox.ShowMessage("SID_SAVEDINFO", true);
                }
                else
                {
                    BELLATORMessagBox.ShowMessage("SID_NODATASAVED", true);
                }
                // These calls reload the existing collection objects in place; the grids are not
                // rebound as they are in BindGrids.
                _bellatorHist.RefreshCollection();
                _bellatorLogins.RefreshCollection();
               
                _bellatorHistTagUserPermissions.RefreshCollection();

            }
            catch (System.Exception ex)
            {

                Logger.LogMessage(typeof(HistTagUserPermissions), "Save :" + ex.Message, Logger.Level.FATAL);
                BELLATORMessagBox.ShowMessage("SID_SAVE_WITHERROR", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            Cursor = Cursors.Default;
            gridHistTag.TableControl.Selections.Clear();
            gridUser.TableControl.Selections.Clear();
            gridHistTagUserPermissions.TableControl.Selections.Clear();
            checkAssign = true;
        }

        public void Paste()
        {
        }

        public void Copy()
        {

        }

        public void Print()
        {

        }

        public void Delete()
        {

        }

        public void ArrangeColumns()
        {
        }

        /// <summary>
        /// The constant Supports flags tell the host which commands to offer for this form.
        /// </summary>
        public bool SupportsCopyRecord()
        {
            return (true);
        }

        public bool SupportsPasteRecord()
        {
            return (true);
        }

        public bool SupportsMasterPropertiesCopy()
        {
            return (false);
        }

        public void ClearFilter()
        {
        }

        /// <summary>
        /// Excel import goes only into the permissions grid.
        /// </summary>
        public void ImportToExcel()
        {
            Valnoria.LightRidge.PEAdvisor.GridUtilities.SyncGridUtilities.ImportFromExcel(gridHistTagUserPermissions);
        }

        public void Export()
        {

        }

        public bool SupportsCopy()
        {
            ///No copy wanted for this File
            return (false);
        }

        public bool SupportsPaste()
        {
            ///No paste wanted for this File
            return (false);
        }

        public bool SupportsExport()
        {
            return (false);
        }

        public bool SupportsSave()
        {
            return (true);
        }

        public bool SupportsRefresh()
        {
            return (true);
        }

        public bool SupportsDelete()
        {
            return (false);
        }

        public bool SupportsPrint()
        {
            return (true);
        }

        public bool SupportsArrangeColumns()
        {
            return (false);
        }

        public bool SupportsClearFilter()
        {
            return (false);
        }


        public bool SupportsInsertNewRows()
        {
            return (true);
        }

        public bool SupportsImportToExcel()
        {
            return (true);
        }

        public bool SupportsSelectionPaste()
        {
            return (true);
        }

        public void InsertNewRows()
        {
        }

        public void CopyMasterProperties()
        {

        }

        /// <summary>
        /// Selection paste goes only into the permissions grid, the one grid with an editable
        /// column.
        /// </summary>
        public void SelectionPaste()
        {
            Valnoria.LightRidge.PEAdvisor.GridUtilities.SyncGridUtilities.PasteSelection(gridHistTagUserPermissions);
        }


        public void RightLevel()
        {
        }

        public void LeftLevel()
        {
        }

        public void UpLevel()
        {
        }

        public void DownLevel()
        {
        }

        public bool SupportsLevel()
        {
            return (false);
        }

        private void gridUser_Click(object sender, EventArgs e)
        {

        }




        public TabControl ParentTabControl
        {
            get { return (_parentTabControl); }
            set { _parentTabControl = value; }

        }

        public TabPage ParentTabPage
        {
            get { return (_parentTabPage); }
            set { _parentTabPage = value; }
        }

        /// <summary>
        /// Clears sorting on all three grids.
        /// </summary>
        public void ClearSort()
        {
            SyncGridUtilities.ClearSort(gridHistTag);
            SyncGridUtilities.ClearSort(gridUser);
            SyncGridUtilities.ClearSort(gridHistTagUserPermissions);
        }

        public bool SupportsClearSort()
        {
            return (true);
        }

        public void CopyUOMTypes()
        {
        }

        public bool SupportsCopyUOMTypes()
        {
            return (false);
        }

        /// <summary>
        /// Prints each grid whose current cell is active. This can be none, one, or several grids
        /// in a row, checked in the order tags, permissions, users.
        /// </summary>
        public void PrintPreview()
        {
            GridGroupingPrint gridGroupingPrint;

            if (gridHistTag.TableControl.CurrentCell.IsActive)
            {
                gridGroupingPrint = new GridGroupingPrint();
                gridGroupingPrint.PrintData(gridHistTag, true);
            }
            if (gridHistTagUserPermissions.TableControl.CurrentCell.IsActive)
            {
                gridGroupingPrint = new GridGroupingPrint();
                gridGroupingPrint.PrintData(gridHistTagUserPermissions, true);
            }
           if (gridUser.TableControl.CurrentCell.IsActive)
            {
                gridGroupingPrint = new GridGroupingPrint();
                gridGroupingPrint.PrintData(gridUser, true);
            }
           
        }

        public void ShowPropertyList()
        {
            			
        }

        public bool SupportsResultsFilter()
        {

            return (false);
        }

        #region ILRRUIContainer Members


        public void ShowComponentList()
        {

        }

        public void LeftColMovement()
        {

        }



        public void RightColMovement()
        {

        }

        #endregion

        #region PageSetup Print


        /// <summary>
        /// Opens the page setup of a new GridGroupingPrint, separate from the instances
        /// PrintPreview creates.
        /// </summary>
        public void PageSetup()
        {

            GridGroupingPrint gridGroupingPrint = new GridGroupingPrint();
            gridGroupingPrint.PageSetUp();
        }

        #endregion
        /// <summary>
        /// Rolls back pending edits in all three grids, and then Refresh reloads everything from
        /// the database. Any in-memory assignment is gone after an undo.
        /// </summary>
        public void Undo()
        {
            
            
            Valnoria.LightRidge.PEAdvisor.GridUtilities.SyncGridUtilities.RollBackChanges(gridHistTag);
            Valnoria.LightRidge.PEAdvisor.GridUtilities.SyncGridUtilities.RollBackChanges(gridHistTagUserPermissions);
            Valnoria.LightRidge.PEAdvisor.GridUtilities.SyncGridUtilities.RollBackChanges(gridUser);
            
            Refresh();
           
            
        }

        public bool SupportsPageSetup()
        {

            return (true);
        }
        public bool SupportsUndo()
        {
            return (true);
        }
        #region ILRRUIContainer Members


        public void OpenCompositeView()
        {

        }

        public void TransposeView()
        {

        }
        public void OpenQuery()
        {

        }
        #endregion

        #region other supports
        public void OpenView()
        {
        }


        public bool SupportsOpenCompositeView()
        {
            return false;
        }

        public bool SupportsTransposeView()
        {
            return false;
        }

        public bool SupportsOpenQuery()
        {
            return false;
        }

        public bool SupportsOpenView()
        {
            return false;
        }

        public bool SupportsCompositeView()
        {
            return false;
        }
        #endregion


        /// <summary>
        /// Always true, so the host is always told to run its unsaved-changes check for this form.
        /// </summary>
        public bool PerformDirtyChk
        {
            get { return true; }

        }

        #endregion
    }
}
