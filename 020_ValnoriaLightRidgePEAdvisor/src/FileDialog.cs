/*
 * A modal dialog that lists saved views in a Syncfusion grouping grid and lets the user either
 * open one or more of them or save a view under a name, description and publish level. Both modes
 * load the saved views from the model, and the level and link collections through the
 * application's database manager; Save As also builds the level tree. The grid is bound and its
 * stored layout applied on Load, and the layout is saved again on Closing. A row click copies that
 * view's name, description and ID into the dialog, and Save or double-click then either commits a
 * new level and link under the chosen tree node or collects the selected records for the caller.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Grouping;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.PEAdvisor.GridUtilities;
using Valnoria.LightRidge.PEAdvisor.UIAccessController;
using Valnoria.Globals.Enums;

using Valnoria.Utils.MessageDispatcher;
using Valnoria.Utils.MessageLogger;
using Valnoria.Utils.HeaderDispatcher;

namespace Valnoria.LightRidge.PEAdvisor
{
	/// <summary>
	/// The chosen name, description, ID, publish flag and selected records are exposed as
	/// properties, which the handlers fill before setting DialogResult.OK.
	/// </summary>
	public class FileDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblFileName;
		private System.Windows.Forms.TextBox txtFileName;
		private System.Windows.Forms.Label lblDescriptin;
		private System.Windows.Forms.TextBox txtDescription;
		private System.Windows.Forms.Button btnSave;
		private System.Windows.Forms.Button btnCancel;
		private BELLATORSavedViews			_bellatorSavedViews;
		private BELLATORApp		_app;
		private System.Windows.Forms.ImageList smallImageList;
		private System.ComponentModel.IContainer components;
		private GridGroupingControl	_gridSavedViews;
		/// <summary>
		/// Null until a row is clicked or ValidateFileName runs; ValidateFileName clears it and
		/// then sets either the matching view's ID or a new GUID.
		/// </summary>
		private string				_fileID = null;
		private System.Windows.Forms.CheckBox chkPublish;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.Splitter splitter2;
		private System.Windows.Forms.Panel pnlMain;
		private System.Windows.Forms.Panel pnlTop;
		private System.Windows.Forms.Panel pnlPublish;
		private System.Windows.Forms.Label lblSelectPublishLevel;
		/// <summary>
		/// Chooses between the Save As path (name validation and level commit) and the other path
		/// (collecting selected records) in the button and double-click handlers.
		/// </summary>
		private Valnoria.LightRidge.PEAdvisor.GraphicsManagers.FileDialogMode _dialogMode;
		private System.Windows.Forms.TreeView trvLvls;
		/// <summary>
		/// Set on each cell click to the grid's current bound item.
		/// </summary>
		private object _selectedObject = null;
		private System.Windows.Forms.SplitContainer splitContainer1;
		private System.Windows.Forms.SplitContainer splitContainer2;
		BELLATORSearchGroupLevels _bellatorSearchGroupLevels = null;
		BELLATORSearchGroupLevelLinks _bellatorSearchGroupLevelLinks = null;
		/// <summary>
		/// Backs both SelectedRecords and Selections; GetSelectedRecords clears and refills it, so
		/// both properties return the same list.
		/// </summary>
		ArrayList _selections = new ArrayList();
		/// <summary>
		/// Only IMPLEMENTOR may delete saved views; for any other mode every deletion is cancelled.
		/// </summary>
		private GraphicsManagers.UserMode _userMode;
		/// <summary>
		/// -1 means no delete batch has started; the first RecordDeleting call sets it from the
		/// selection count and later calls count it down.
		/// </summary>
		int _countOfDelete= -1;
		/// <summary>
		/// Holds the user's answer for the current delete batch, so later RecordDeleting calls
		/// cancel when the answer was No.
		/// </summary>
		bool _deleteRecord = false;

		/// <summary>
		/// Builds the controls and applies localized text only; it loads no data and leaves _app
		/// null.
		/// </summary>
		public FileDialog()
		{
			InitializeComponent();
            InternationalizationUtils.GetControlText(this, null);
		}

		/// <summary>
		/// Only the Open and SaveAs modes build the controls; for any other mode
		/// InitializeComponent is not called and every control field stays null.
		/// </summary>
		public FileDialog(GraphicsManagers.FileDialogMode mode, Valnoria.LightRidge.PEAdvisor.GraphicsManagers.UserMode userMode)
		{
			_dialogMode = mode;
			_userMode = userMode;

			// Fetched before InitDataSource, which needs it for its database calls.
			_app = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;

			if (mode == GraphicsManagers.FileDialogMode.Open) 
			{
				InitializeComponent();
                InternationalizationUtils.GetControlText(this, null);
				InitDataSource();

				// In Open mode the publish check box and level panel are disabled, so no level can
				// be chosen.
				chkPublish.Enabled = false;
				pnlPublish.Enabled = false;
				btnSave.Text = BELLATORHeaderText.GetHeaderString("SID_OPEN"); 
				lblFileName.Text = BELLATORHeaderText.GetHeaderString("SID_OPEN"); 
				this.Text = BELLATORHeaderText.GetHeaderString("SID_OPEN"); 

				splitter1.Location.Offset(pnlPublish.Width, 0);
			}
			else if(mode == GraphicsManagers.FileDialogMode.SaveAs)
			{
				InitializeComponent();
                InternationalizationUtils.GetControlText(this, null);
				InitDataSource();

				//کاربر مجاز به منتشر کردن فایل می باشد
				chkPublish.Enabled = UIACLController.IsUIEntityAccessible("EnablePublishing");

				btnSave.Text = BELLATORHeaderText.GetHeaderString("SID_SAVES"); 
				lblFileName.Text = BELLATORHeaderText.GetHeaderString("SID_SAVEAS"); 
				this.Text = BELLATORHeaderText.GetHeaderString("SID_SAVEAS"); 

				// The tree is filled only in Save As mode; in Open mode it stays empty.
				PopulateTreeView(trvLvls, _bellatorSearchGroupLevels, _bellatorSearchGroupLevelLinks);
			}
		}
	
		protected override void Dispose( bool disposing )
		{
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
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FileDialog));
			this.pnlMain = new System.Windows.Forms.Panel();
			this.pnlTop = new System.Windows.Forms.Panel();
			this._gridSavedViews = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.pnlPublish = new System.Windows.Forms.Panel();
			this.splitter2 = new System.Windows.Forms.Splitter();
			this.lblSelectPublishLevel = new System.Windows.Forms.Label();
			this.trvLvls = new System.Windows.Forms.TreeView();
			this.chkPublish = new System.Windows.Forms.CheckBox();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnSave = new System.Windows.Forms.Button();
			this.txtDescription = new System.Windows.Forms.TextBox();
			this.lblDescriptin = new System.Windows.Forms.Label();
			this.txtFileName = new System.Windows.Forms.TextBox();
			this.lblFileName = new System.Windows.Forms.Label();
			this.smallImageList = new System.Windows.Forms.ImageList(this.components);
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.splitContainer2 = new System.Windows.Forms.SplitContainer();
			this.pnlMain.SuspendLayout();
			this.pnlTop.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._gridSavedViews)).BeginInit();
			this.pnlPublish.SuspendLayout();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			this.splitContainer2.Panel1.SuspendLayout();
			this.splitContainer2.Panel2.SuspendLayout();
			this.splitContainer2.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlMain
			// 
			this.pnlMain.Controls.Add(this.splitContainer1);
			this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlMain.Location = new System.Drawing.Point(0, 0);
			this.pnlMain.Name = "pnlMain";
			this.pnlMain.Size = new System.Drawing.Size(586, 335);
			this.pnlMain.TabIndex = 0;
			// 
			// pnlTop
			// 
			this.pnlTop.Controls.Add(this._gridSavedViews);
			this.pnlTop.Controls.Add(this.splitter1);
			this.pnlTop.Controls.Add(this.pnlPublish);
			this.pnlTop.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlTop.Location = new System.Drawing.Point(0, 0);
			this.pnlTop.Name = "pnlTop";
			this.pnlTop.Size = new System.Drawing.Size(586, 225);
			this.pnlTop.TabIndex = 10;
			// 
			// _gridSavedViews
			// 
			this._gridSavedViews.Appearance.TopLeftHeaderCell.Clickable = false;
			this._gridSavedViews.Appearance.TopLeftHeaderCell.Enabled = false;
			this._gridSavedViews.Appearance.TopLeftHeaderCell.MergeCell = Syncfusion.Windows.Forms.Grid.GridMergeCellDirection.ColumnsInRow;
			this._gridSavedViews.Appearance.TopLeftHeaderCell.ShowButtons = Syncfusion.Windows.Forms.Grid.GridShowButtons.ShowCurrentRow;
			this._gridSavedViews.BackColor = System.Drawing.SystemColors.Window;
			this._gridSavedViews.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this._gridSavedViews.Dock = System.Windows.Forms.DockStyle.Fill;
			this._gridSavedViews.Location = new System.Drawing.Point(0, 0);
			this._gridSavedViews.Name = "_gridSavedViews";
			this._gridSavedViews.Size = new System.Drawing.Size(383, 225);
			this._gridSavedViews.TabIndex = 8;
			this._gridSavedViews.TableDescriptor.AllowEdit = false;
			this._gridSavedViews.TableDescriptor.AllowNew = false;
			this._gridSavedViews.TableDescriptor.TopLevelGroupOptions.IsExpandedInitialValue = true;
			this._gridSavedViews.TableDescriptor.TopLevelGroupOptions.ShowCaptionPlusMinus = false;
			this._gridSavedViews.TableDescriptor.TopLevelGroupOptions.ShowColumnHeaders = true;
			this._gridSavedViews.TableDescriptor.TopLevelGroupOptions.ShowFilterBar = true;
			this._gridSavedViews.TableOptions.AllowSelection = Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Any;
			this._gridSavedViews.TableOptions.ListBoxSelectionCurrentCellOptions = Syncfusion.Windows.Forms.Grid.Grouping.GridListBoxSelectionCurrentCellOptions.None;
			this._gridSavedViews.TableOptions.ListBoxSelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this._gridSavedViews.TableOptions.ShowRowHeader = true;
			this._gridSavedViews.Text = "Saved Views";
			this._gridSavedViews.TopLevelGroupOptions.IsExpandedInitialValue = true;
			this._gridSavedViews.TopLevelGroupOptions.ShowCaptionPlusMinus = false;
			this._gridSavedViews.TopLevelGroupOptions.ShowColumnHeaders = true;
			this._gridSavedViews.TopLevelGroupOptions.ShowFilterBar = true;
			this._gridSavedViews.VersionInfo = "3.301.0.0";
			this._gridSavedViews.RecordDeleting += new Syncfusion.Grouping.RecordEventHandler(this.gridSavedViews_RecordDeleting);
			this._gridSavedViews.TableControlCellDoubleClick += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlCellClickEventHandler(this.gridSavedViews_TableControlCellDoubleClick);
			this._gridSavedViews.TableControlCellClick += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlCellClickEventHandler(this.gridSavedViews_TableControlCellClick);
			// 
			// splitter1
			// 
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Right;
			this.splitter1.Location = new System.Drawing.Point(383, 0);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(3, 225);
			this.splitter1.TabIndex = 11;
			this.splitter1.TabStop = false;
			// 
			// pnlPublish
			// 
			this.pnlPublish.Controls.Add(this.splitContainer2);
			this.pnlPublish.Controls.Add(this.splitter2);
			this.pnlPublish.Dock = System.Windows.Forms.DockStyle.Right;
			this.pnlPublish.Location = new System.Drawing.Point(386, 0);
			this.pnlPublish.Name = "pnlPublish";
			this.pnlPublish.Size = new System.Drawing.Size(200, 225);
			this.pnlPublish.TabIndex = 11;
			// 
			// splitter2
			// 
			this.splitter2.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.splitter2.Enabled = false;
			this.splitter2.Location = new System.Drawing.Point(0, 221);
			this.splitter2.Name = "splitter2";
			this.splitter2.Size = new System.Drawing.Size(200, 4);
			this.splitter2.TabIndex = 12;
			this.splitter2.TabStop = false;
			// 
			// lblSelectPublishLevel
			// 
			this.lblSelectPublishLevel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblSelectPublishLevel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.lblSelectPublishLevel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblSelectPublishLevel.Location = new System.Drawing.Point(0, 0);
			this.lblSelectPublishLevel.Name = "lblSelectPublishLevel";
			this.lblSelectPublishLevel.Size = new System.Drawing.Size(200, 30);
			this.lblSelectPublishLevel.TabIndex = 11;
			this.lblSelectPublishLevel.Tag = "SID_SELECT_LEVEL";
			// 
			// trvLvls
			// 
			this.trvLvls.Dock = System.Windows.Forms.DockStyle.Fill;
			this.trvLvls.Location = new System.Drawing.Point(0, 0);
			this.trvLvls.Name = "trvLvls";
			this.trvLvls.Size = new System.Drawing.Size(200, 187);
			this.trvLvls.TabIndex = 10;
			// 
			// chkPublish
			// 
			this.chkPublish.Location = new System.Drawing.Point(18, 10);
			this.chkPublish.Name = "chkPublish";
			this.chkPublish.Size = new System.Drawing.Size(168, 16);
			this.chkPublish.TabIndex = 9;
			this.chkPublish.Tag = "SID_PUBLISH_TO_OTHER";
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(485, 66);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(80, 24);
			this.btnCancel.TabIndex = 5;
			this.btnCancel.Tag = "SID_CANCEL";
			// 
			// btnSave
			// 
			this.btnSave.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.btnSave.Location = new System.Drawing.Point(485, 34);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(80, 24);
			this.btnSave.TabIndex = 4;
			this.btnSave.Tag = "SID_OK";
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// txtDescription
			// 
			this.txtDescription.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.txtDescription.Location = new System.Drawing.Point(101, 66);
			this.txtDescription.Multiline = true;
			this.txtDescription.Name = "txtDescription";
			this.txtDescription.Size = new System.Drawing.Size(376, 32);
			this.txtDescription.TabIndex = 3;
			// 
			// lblDescriptin
			// 
			this.lblDescriptin.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.lblDescriptin.Location = new System.Drawing.Point(18, 66);
			this.lblDescriptin.Name = "lblDescriptin";
			this.lblDescriptin.Size = new System.Drawing.Size(72, 24);
			this.lblDescriptin.TabIndex = 2;
			this.lblDescriptin.Tag = "SID_DESCRIPTION";
			// 
			// txtFileName
			// 
			this.txtFileName.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.txtFileName.Location = new System.Drawing.Point(101, 34);
			this.txtFileName.Name = "txtFileName";
			this.txtFileName.Size = new System.Drawing.Size(376, 20);
			this.txtFileName.TabIndex = 2;
			// 
			// lblFileName
			// 
			this.lblFileName.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.lblFileName.Location = new System.Drawing.Point(18, 34);
			this.lblFileName.Name = "lblFileName";
			this.lblFileName.Size = new System.Drawing.Size(72, 24);
			this.lblFileName.TabIndex = 0;
			this.lblFileName.Tag = "SID_FILENAME";
			// 
			// smallImageList
			// 
			this.smallImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("smallImageList.ImageStream")));
			this.smallImageList.TransparentColor = System.Drawing.Color.Fuchsia;
			this.smallImageList.Images.SetKeyName(0, "");
			this.smallImageList.Images.SetKeyName(1, "");
			this.smallImageList.Images.SetKeyName(2, "");
			this.smallImageList.Images.SetKeyName(3, "");
			this.smallImageList.Images.SetKeyName(4, "");
			this.smallImageList.Images.SetKeyName(5, "");
			this.smallImageList.Images.SetKeyName(6, "");
			this.smallImageList.Images.SetKeyName(7, "");
			this.smallImageList.Images.SetKeyName(8, "");
			this.smallImageList.Images.SetKeyName(9, "");
			this.smallImageList.Images.SetKeyName(10, "");
			this.smallImageList.Images.SetKeyName(11, "");
			// 
			// splitContainer1
			// 
			this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
			this.splitContainer1.IsSplitterFixed = true;
			this.splitContainer1.Location = new System.Drawing.Point(0, 0);
			this.splitContainer1.Name = "splitContainer1";
			this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// splitContainer1.Panel1
			// 
			this.splitContainer1.Panel1.Controls.Add(this.pnlTop);
			// 
			// splitContainer1.Panel2
			// 
			this.splitContainer1.Panel2.Controls.Add(this.chkPublish);
			this.splitContainer1.Panel2.Controls.Add(this.lblFileName);
			this.splitContainer1.Panel2.Controls.Add(this.btnCancel);
			this.splitContainer1.Panel2.Controls.Add(this.txtFileName);
			this.splitContainer1.Panel2.Controls.Add(this.btnSave);
			this.splitContainer1.Panel2.Controls.Add(this.lblDescriptin);
			this.splitContainer1.Panel2.Controls.Add(this.txtDescription);
			this.splitContainer1.Size = new System.Drawing.Size(586, 335);
			this.splitContainer1.SplitterDistance = 225;
			this.splitContainer1.TabIndex = 11;
			// 
			// splitContainer2
			// 
			this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer2.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
			this.splitContainer2.IsSplitterFixed = true;
			this.splitContainer2.Location = new System.Drawing.Point(0, 0);
			this.splitContainer2.Name = "splitContainer2";
			this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// splitContainer2.Panel1
			// 
			this.splitContainer2.Panel1.Controls.Add(this.lblSelectPublishLevel);
			// 
			// splitContainer2.Panel2
			// 
			this.splitContainer2.Panel2.Controls.Add(this.trvLvls);
			this.splitContainer2.Size = new System.Drawing.Size(200, 221);
			this.splitContainer2.SplitterDistance = 30;
			this.splitContainer2.TabIndex = 13;
			// 
			// FileDialog
			// 
			this.AcceptButton = this.btnSave;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(586, 335);
			this.Controls.Add(this.pnlMain);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(592, 352);
			this.Name = "FileDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Tag = "FileDialog_Graphics";
			this.Load += new System.EventHandler(this.FileDialog_Load);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.FileDialog_Closing);
			this.pnlMain.ResumeLayout(false);
			this.pnlTop.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._gridSavedViews)).EndInit();
			this.pnlPublish.ResumeLayout(false);
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			this.splitContainer1.Panel2.PerformLayout();
			this.splitContainer1.ResumeLayout(false);
			this.splitContainer2.Panel1.ResumeLayout(false);
			this.splitContainer2.Panel2.ResumeLayout(false);
			this.splitContainer2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		
		#region public routines
		/// <summary>
		/// Reads and writes the text box directly, so it reflects both typing and row clicks.
		/// </summary>
		public string FileName
		{
			get
			{
				return txtFileName.Text;
			}
			set
			{
				txtFileName.Text = value;
			}
		}

		public string FileDescription
		{
			get
			{
				return txtDescription.Text;
			}
			set
			{
				if(txtDescription.Text != null)
					txtDescription.Text = value;
				else
					txtDescription.Text = "";
			}
		}

		/// <summary>
		/// Used by btnSave_Click as the LevelID of the new level and the ChildID of its link.
		/// </summary>
		public String FileID 
		{
			get 
			{
				return _fileID;
			}
			set 
			{
				_fileID = value;
			}
		}

		public object SelectedObject
		{
			get
			{
				return _selectedObject;
			}
			set
			{
				_selectedObject = value;
			}
		}

		public ArrayList SelectedRecords 
		{
			get 
			{
				return _selections;
			}
		}

		/// <summary>
		/// Read live from the check box and copied into the new level's IsPublished on save.
		/// </summary>
		public bool IsPublished
		{
			get 
			{
				return chkPublish.Checked;
			}
		}

		/// <summary>
		/// Returns the same list instance as SelectedRecords.
		/// </summary>
		public ArrayList Selections
		{
			get
			{
				return _selections;
			}
		}
		#endregion

		#region private routines
		/// <summary>
		/// Saved views come from BELLATORModel, while fresh level and link collections are filled
		/// through the database manager. PopulateTreeView and the save and delete handlers all work
		/// on these collections, so this must run before them.
		/// </summary>
		private void InitDataSource()
		{
			_bellatorSavedViews = BELLATORModel.SavedViews;
			_bellatorSearchGroupLevels			= new BELLATORSearchGroupLevels()		;
			_app.DBManagerObj.PopulateCollection(_bellatorSearchGroupLevels);
            _bellatorSearchGroupLevelLinks		= new BELLATORSearchGroupLevelLinks()	;
			_app.DBManagerObj.PopulateCollection(_bellatorSearchGroupLevelLinks);
		}

		/// <summary>
		/// Builds columns from the collection's item type, binds the collection, then lets every
		/// column filter and gives every header a static cell type with a white column header. The
		/// caption shows the record count, e.g. 5 views give "5 Views".
		/// </summary>
		private void InitializeGrid()
		{
			SyncGridUtilities.InitializeGridColumns(_gridSavedViews, _bellatorSavedViews.ItemType, null);
			_gridSavedViews.DataSource = _bellatorSavedViews;
			int noOfColumns = _gridSavedViews.TableDescriptor.Columns.Count;
			for(int i = 0; i < noOfColumns; i++)
			{
                _gridSavedViews.TableDescriptor.Columns[i].AllowFilter = true;
                
				_gridSavedViews.TableDescriptor.Columns[i].Appearance.GetStyle(GridTableCellType.AnyHeaderCell).CellType = "Static";
				_gridSavedViews.TableDescriptor.Columns[i].Appearance.GetStyle(GridTableCellType.ColumnHeaderCell).BackColor = Color.White;

			}

			_gridSavedViews.TableDescriptor.Appearance.GetStyle(GridTableCellType.ColumnHeaderCell).AutoSize = true;
			_gridSavedViews.TopLevelGroupOptions.ShowFilterBar = true;
			_gridSavedViews.TopLevelGroupOptions.CaptionText = _bellatorSavedViews.Count.ToString(SymConverter.Culture) + " Views";
		}

		/// <summary>
		/// Turns a single selected range of grid rows into bound records, walking from the bottom
		/// row upward, so _selections ends up in reverse grid order. With no selected range or more
		/// than one, the list is left empty.
		/// </summary>
		private void GetSelectedRecords()
		{
			_selections.Clear();
			int l = 0;
			int h =0;
			GridRangeInfoList rangeInfoList = _gridSavedViews.TableControl.Model.SelectedRanges;

			if(rangeInfoList.Count == 1) 
			{
				GridRangeInfo info = rangeInfoList.ActiveRange;
				int count = info.Height;

				if(_gridSavedViews.TopLevelGroupOptions.ShowFilterBar == true)
				{
					// Grid rows are shifted by 4 with the filter bar shown and by 3 without it to
					// get record indexes. Example: rows 6 to 8 selected with the filter bar give
					// count 3 and h 4, adding Records[4], [3] and [2].
					l = info.Top - 4;
					h = info.Bottom - 4;
				}
				else
				{
					l = info.Top - 3;
					h = info.Bottom - 3;
				}

				while(count > 0)
				{
					// A failing index is logged, and count still drops, so the loop always ends
					// after Height passes.
					try
					{
						object o = _gridSavedViews.TableModel.Table.Records [h].GetData() ;
						_selections.Add(_gridSavedViews.TableModel.Table.Records [h].GetData() );
						h--;
					}
					catch(Exception exc)
					{
						Logger.LogMessage(typeof(FileDialog),"GetSelectedRecords :" + exc.Message , Logger.Level.FATAL);
					}
					count--;
				}
			}
		}

		/// <summary>
		/// Returns false only when FileName is null or the user answers No to overwriting a saved
		/// view with exactly the same name. On Yes, FileID takes that view's ID so the save reuses
		/// it; with no match, FileID becomes a new GUID string. Only the first matching view is
		/// asked about, because the loop breaks after the question.
		/// </summary>
		private bool ValidateFileName()
		{
			bool isOk = true;
			if(FileName != null)
			{
				FileID = null;	// in case the id is left over from a previous file name
				foreach (BELLATORSavedView view in _bellatorSavedViews)
				{
					if (view.SavedViewName == FileName)
					{
						string[] strings	= new string[1];
						strings[0]			= FileName;
						DialogResult result = BELLATORMessagBox.ShowMessage(this, "SID_SAVEAS_DIALOG", "SID_LABEL", strings, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
						if (result == DialogResult.Yes)
						{
							FileID	= view.ID;
							isOk	= true;
						}
						else
						{
							isOk	= false;
						}
						break;
					}
				}

				// brand new entry ... 
				if (FileID == null)
				{
					FileID = Guid.NewGuid().ToString();
				}
				return isOk;
			}
			else
			{
				isOk = false;
				return isOk;
			}
					
		}

		/// <summary>
		/// Builds the level hierarchy from the links and adds one root node to the tree, logging
		/// and returning false if anything throws. Only children whose Type is "Level" become
		/// nodes, so entries of Type "Graphics" written by btnSave_Click are not shown.
		/// </summary>
		private bool PopulateTreeView(TreeView treeView, BELLATORSearchGroupLevels levels, BELLATORSearchGroupLevelLinks levelLinks)
		{
			treeView.Nodes.Clear();
			try
			{
				Hashtable levelsHash = new Hashtable();
				Hashtable treeNodesHash = new Hashtable();
				Hashtable childToParentMap = new Hashtable();

				// Hash the levels information by its unique LevelID ... to return
				// the level information quickly during tree building process
				foreach (BELLATORSearchGroupLevel itemLevel in levels)
				{
					// Hashtable.Add throws on a duplicate LevelID, which ends the build through
					// the catch.
					levelsHash.Add(itemLevel.LevelID, itemLevel);
				}

				// Create associations between Parent LevelId and Child LevelId, and
				// also create a hash for them for quicker processing during populating
				// the tree control.
				foreach (BELLATORSearchGroupLevelLink itemLevelLink in levelLinks)
				{
					// A level linked under two parents keeps only its last parent in the map.
					childToParentMap[itemLevelLink.ChildID] = itemLevelLink.ParentID;
					// A parent already seen gets the child appended. A parent seen for the first
					// time gets a new node, which is stored in treeNodesHash only once its first
					// valid child is added.
					if(treeNodesHash.ContainsKey(itemLevelLink.ParentID))
					{
						TreeNode parentNode		= treeNodesHash[itemLevelLink.ParentID] as TreeNode;
						BELLATORSearchGroupLevel child = levelsHash[itemLevelLink.ChildID] as BELLATORSearchGroupLevel;
						if(child != null && child.Type == "Level")
						{
							TreeNode childNode = new TreeNode(child.Name);
							childNode.Tag = child;
							parentNode.Nodes.Add(childNode);
						}
					}
					else
					{
						BELLATORSearchGroupLevel parent		= levelsHash[itemLevelLink.ParentID] as BELLATORSearchGroupLevel;
						BELLATORSearchGroupLevel child		= levelsHash[itemLevelLink.ChildID] as BELLATORSearchGroupLevel;
						if(child != null && child.Type == "Level")
						{
							TreeNode parentNode = new TreeNode(parent.Name);
							parentNode.Tag = parent;
							TreeNode childNode = new TreeNode(child.Name);
							childNode.Tag = child;
							parentNode.Nodes.Add(childNode);
							treeNodesHash.Add(itemLevelLink.ParentID, parentNode);
						}
					}
				}

				//It is to avoid duplicate node abjection respect to above code loop 
				foreach (object obId in childToParentMap.Keys)
				{
					string childId = (string)obId;
					string parentId = (string)childToParentMap[obId];

					TreeNode childNode	= null;
					TreeNode parentNode = null;

					if(treeNodesHash.ContainsKey(childId))
					{
						childNode = treeNodesHash[childId] as TreeNode;
					}
					if(treeNodesHash.ContainsKey(parentId))
					{
						parentNode = treeNodesHash[parentId] as TreeNode;
					}

					// A child that is also a parent has two nodes: the leaf made in the first loop
					// and the node that holds its own children. This pass swaps the leaf under its
					// recorded parent for the full node, matching on the level object in Tag, so
					// subtrees join up; a child with no children of its own, or whose parent has
					// no node, is left as it is.
					if(parentNode != null && childNode != null)
					{
						int index = -1;
						foreach (TreeNode item in parentNode.Nodes)
						{
							if(item.Tag == childNode.Tag)
							{
								index = item.Index;
								break;
							}
						}

						if(index == -1)
							continue;
						parentNode.Nodes[index] = childNode;
					}
				}

				//code to add node from logged in node
				TreeNode childNod = null;
				// The root is the node keyed by LevelID "0". When no link produced a node, a
				// childless node is made from level "0" instead, and if no level has that ID,
				// reading its Name throws and the catch returns false.
				if(treeNodesHash.Count>0)
				{
					childNod = treeNodesHash["0"] as TreeNode;	
				}
				else
				{
					BELLATORSearchGroupLevel level=levelsHash["0"] as BELLATORSearchGroupLevel;
					childNod = new TreeNode(level.Name);
					childNod.Tag = level;
				}
				treeView.Nodes.Add(childNod);

				treeView.Nodes[0].Expand();			

				return true;
			}
			catch(Exception exc)
			{
				// Log Error message and return false;
				Logger.LogMessage(typeof(SaveQueryForm), "PopulateTreeView :" + exc.Message, Logger.Level.FATAL);
				return false;
			}
		}
		#endregion

		/// <summary>
		/// Binding waits for Load, after the constructor has loaded the data; the stored layout,
		/// keyed by the form's Tag, is applied once the columns exist.
		/// </summary>
		private void FileDialog_Load(object sender, System.EventArgs e)
		{
			InitializeGrid();
			ApplicationPersistanceUtil.ApplyGridSettings(this._gridSavedViews as Control, this as ILRRUIContainer, this.Tag);
		}

		/// <summary>
		/// Double-click skips the Save button's blank-name check and level commit. In Save As mode
		/// it closes with OK once ValidateFileName passes; in the other mode it collects the
		/// selection and closes with OK even if nothing is selected.
		/// </summary>
		private void gridSavedViews_TableControlCellDoubleClick(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlCellClickEventArgs e)
		{
			//to eliminate the issue double click on the col titlke
			if(e.TableControl.CurrentCell.Renderer.GetType() == typeof(Syncfusion.Windows.Forms.Grid.GridStaticCellRenderer))
			{
				if(_dialogMode == GraphicsManagers.FileDialogMode.SaveAs)
				{
					bool isOk = ValidateFileName();
					if(isOk == true)
					{
						DialogResult = DialogResult.OK;
					}
				}
				else
				{
					GetSelectedRecords();
					DialogResult = DialogResult.OK;
				}
			}
		}

		private void gridSavedViews_TableControlCellClick(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlCellClickEventArgs e)
		{
			// Reads the row the CurrencyManager holds as current rather than the clicked cell and
			// casts it to BELLATORSavedView; its name, description and ID then feed a later
			// overwrite or open.
			CurrencyManager cm = (CurrencyManager)_gridSavedViews.BindingContext[_gridSavedViews.DataSource];
			BELLATORSavedView view = (BELLATORSavedView)cm.Current;
			SelectedObject	= cm.Current;
			txtFileName.Text = view.SavedViewName;
			txtDescription.Text = view.SavedViewDescription;
			_fileID = view.ID;
		}

		/// <summary>
		/// Save As: a blank or whitespace-only name shows an error and keeps the dialog open.
		/// Otherwise, after ValidateFileName, a "Graphics" level and a link from the selected tree
		/// node (or the root when none is selected) are committed, unless that parent-to-FileID
		/// link already exists, and the dialog closes with OK. Other mode: it closes with OK only
		/// when at least one record is selected.
		/// </summary>
		private void btnSave_Click(object sender, System.EventArgs e)
		{
			if(_dialogMode == GraphicsManagers.FileDialogMode.SaveAs)
			{
				if(txtFileName.Text.Trim() == "")
				{
					BELLATORMessagBox.ShowMessage(this,"SID_FILENAME_BLANK_ERROR","SID_LABEL",MessageBoxButtons.OK,MessageBoxIcon.Error);
				}
				else
				{
					if(ValidateFileName())
					{
						bool isUnique = true;
						BELLATORSearchGroupLevel parentLevel;
						
						if (trvLvls.SelectedNode != null)
							parentLevel = trvLvls.SelectedNode.Tag as BELLATORSearchGroupLevel;
						else if (trvLvls.Nodes.Count > 0)
							parentLevel = trvLvls.Nodes[0].Tag as BELLATORSearchGroupLevel;
						else
							parentLevel = null;

						foreach(BELLATORSearchGroupLevelLink item in _bellatorSearchGroupLevelLinks)
						{
							if(parentLevel != null && item.ParentID == parentLevel.LevelID && item.ChildID == FileID)
							{
								isUnique = false;
								break;
							}
						}

						if(isUnique == true)
						{
							if(parentLevel != null)
							{
								BELLATORSearchGroupLevel child							= new BELLATORSearchGroupLevel()	;
								child.LevelID										= FileID					;
								child.Name											= FileName					;
								child.Description									= FileDescription			;
								child.IsPublished									= IsPublished;
								child.Type											= "Graphics"				;
							
								// The level is committed before its link, and both use FileID, so
								// overwriting a view already linked under this parent commits
								// nothing new.
								_app.DBManagerObj.CommitObject(child);

								BELLATORSearchGroupLevelLink childLink							= new BELLATORSearchGroupLevelLink()	;
								childLink.ParentID											= parentLevel.LevelID				;
								childLink.ChildID											= FileID							;
								_app.DBManagerObj.CommitObject(childLink);
							}
						}
						DialogResult = DialogResult.OK;
					}
				}
			}
			else
			{
				GetSelectedRecords();
				if(SelectedRecords.Count == 0)
				{
					BELLATORMessagBox.ShowMessage(this, "SID_VALIDFILE", "SID_INVALID", MessageBoxButtons.OK, MessageBoxIcon.Information);
					// None keeps the modal dialog open for another choice.
					DialogResult = DialogResult.None;
				}
				else
				{
					DialogResult = DialogResult.OK;
				}
			}
		}

		/// <summary>
		/// For implementors the handler expects several calls per delete batch. The first call asks
		/// once about the whole selection and, on Yes, marks each selected view deleted and commits
		/// it, along with every link whose ChildID is its ID and the first level whose LevelID is
		/// its ID. Later calls only count down and repeat the first answer.
		/// </summary>
		private void gridSavedViews_RecordDeleting(object sender, RecordEventArgs e)
		{
			if(_userMode != GraphicsManagers.UserMode.IMPLEMENTOR)
			{
				e.Cancel = true;
			}
			else
			{
				if(_countOfDelete ==-1)
				{
					BELLATORSavedView savedView = null;
					GetSelectedRecords();
					_countOfDelete = SelectedRecords.Count - 2; // triger two times delete method

					string savedV=""; 
					for(int i=0; i<SelectedRecords.Count; i++)
					{
						savedView = SelectedRecords[i] as BELLATORSavedView;
						// Each name is added after a newline and a space, building one string for
						// the confirmation message.
						savedV = savedV+"\n "+ savedView.SavedViewName;
					}
					string[] strings  = new string[1];
					strings[0] = savedV;
					// Button2 makes No the default answer.
					DialogResult ret  = BELLATORMessagBox.ShowMessage(this, "SID_DELETE_CONFIRM","SID_LABEL",strings,MessageBoxButtons.YesNo,MessageBoxIcon.Question,MessageBoxDefaultButton.Button2);
					if(ret == DialogResult.Yes)
					{
						for(int i=0; i<SelectedRecords.Count; i++)
						{
							BELLATORSavedView savedView1 = SelectedRecords[i] as BELLATORSavedView;

							savedView1.ObjectState = DBOperation.Delete;
							_app.DBManagerObj.CommitObject(savedView1);
							_deleteRecord = true;
							foreach(BELLATORSearchGroupLevelLink link in _bellatorSearchGroupLevelLinks)
							{
								if(link.ChildID == savedView1.ID)
								{
									link.ObjectState = DBOperation.Delete;
									_app.DBManagerObj.CommitObject(link);
								}
							}
							foreach(BELLATORSearchGroupLevel item in _bellatorSearchGroupLevels)
							{
								if(item.LevelID == savedView1.ID)
								{
									item.ObjectState = DBOperation.Delete;
									_app.DBManagerObj.CommitObject(item);
									break;
								}
							}
						}
					}
					else
					{
						e.Cancel = true;
						_deleteRecord = false;
					}
				}
				else
				{
					_countOfDelete--;
					if(_deleteRecord==false)
						e.Cancel = true;
				}
			}
		}

		/// <summary>
		/// Runs on every close, whether OK or Cancel, so the next Load restores the layout saved
		/// under the form's Tag.
		/// </summary>
		private void FileDialog_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			ApplicationPersistanceUtil.SaveGridSettings(this._gridSavedViews, this as ILRRUIContainer, this.Tag);
		}
	}
}
