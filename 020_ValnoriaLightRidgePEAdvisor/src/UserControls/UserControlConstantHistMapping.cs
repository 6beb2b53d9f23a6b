/*
 * Lets a user link constants to historian tags through three grids: constants at the top left,
 * historian tags at the top right and the mappings along the bottom. The constructor loads
 * constants and mappings from the database, fills each mapping's unit from the shared historian
 * tag list, then binds all three grids. The map button builds a mapping from the current constant
 * and the current tag. It either adds a new record or, after a confirmation, points the constant's
 * existing mapping at the new tag. Save commits only the changed mappings and rebinds, clicks in
 * the mapping or constants grid move the other grids to the linked records, and a Delete-key flag
 * gates record removal in the mapping grid.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using Valnoria.LightRidge.BusinessObjects;
using Valnoria.Globals ;
using Valnoria.Utils;
using Valnoria.Utils.MessageLogger;
using Valnoria.Utils.MessageDispatcher;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Syncfusion.Grouping;
using Syncfusion.Windows.Forms.Grid;
using Valnoria.Globals.Enums;
using HeaderDispatcher = Valnoria.Utils.HeaderDispatcher;

namespace Valnoria.LightRidge.PEAdvisor.UserControls
{
	/// <summary>
	/// Constants to historian tags mapping user control
	/// </summary>
	public class UserControlConstantHistMapping : System.Windows.Forms.UserControl, Valnoria.BusinessObjects.ILRRUIContainer
	{
		private System.Windows.Forms.Panel pnlMapping;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel pnlHistorianTags;
		private Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl gridHistTags;
		private System.Windows.Forms.Splitter splitter2;
		private System.Windows.Forms.Panel pnlSiteCompProps;
		private System.Windows.Forms.Panel mapToolBar;
		private Syncfusion.Windows.Forms.Tools.XPMenus.XPToolBar xpToolBar1;
		private System.Windows.Forms.Splitter splitter3;
		private System.Windows.Forms.Panel pnlHistorianMap;
		private Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl gridConstants;
		private Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl gridConstantsHistMapping;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem btnMap;
		private ImageList imageList1;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Application object read from the app domain in the constructor; its DBManagerObj does
		/// every database load and commit in this control.
		/// </summary>
		private BELLATORApp _lrrapp;
		/// <summary>
		/// Historian tag list taken from BELLATORModel.HistDatas on each bind; it feeds both the
		/// tag grid and the tag combo column of the mapping grid.
		/// </summary>
		private BELLATORHistDatas _bellatorHist;
		/// <summary>
		/// Constants loaded with the InputSourceID filter; they are the source of the constants
		/// grid and of the name lookup in the mapping grid's first column.
		/// </summary>
		private BELLATORConstants _bellatorConstants;
		/// <summary>
		/// Mapping list bound to the bottom grid; btnMap_Click adds to it or edits it, Save commits
		/// its changes, and Refresh replaces it with a freshly loaded instance.
		/// </summary>
		private BELLATORConstHistMappings	_bellatorConstHistMappings;
		/// <summary>
		/// Raised by ProcessCmdKey when Delete is pressed, and lowered by
		/// gridConstantsHistMapping_RecordDeleting once it has asked the user.
		/// </summary>
		bool _isDeletePress =	false;
		/// <summary>
		/// Last answer to the delete prompt. RecordDeleting cancels any removal while it is false,
		/// and it keeps its value until the next Delete-key prompt.
		/// </summary>
		bool _isRecordeDel	=	false;

		/// <summary>
		/// Constructor 
		/// </summary>
		public UserControlConstantHistMapping()
		{
			// Must run first so the grids and btnMap exist before data is loaded and bound.
			InitializeComponent();
			// Must be set before InitDataSource, which loads both collections through its
			// DBManagerObj.
			_lrrapp  = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
			InitDataSource();
			BindGrids();
			// The map button's handler is attached in code; the designer section only sets its
			// image, ID and Tag.
			btnMap.Click += new System.EventHandler(this.btnMap_Click);
			// Runs last, after the grids already have their columns and data sources.
			InternationalizationUtils.GetControlText(this, null);
		}

		/// <summary>
		/// Forces disposion of the user control resources
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Owned components are released only on an explicit dispose, not from a finalizer.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary> 
		/// Designer generated code 
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(UserControlConstantHistMapping));
            this.pnlMapping = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pnlHistorianTags = new System.Windows.Forms.Panel();
            this.gridHistTags = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
            this.splitter2 = new System.Windows.Forms.Splitter();
            this.pnlSiteCompProps = new System.Windows.Forms.Panel();
            this.gridConstants = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
            this.mapToolBar = new System.Windows.Forms.Panel();
            this.xpToolBar1 = new Syncfusion.Windows.Forms.Tools.XPMenus.XPToolBar();
            this.btnMap = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.splitter3 = new System.Windows.Forms.Splitter();
            this.pnlHistorianMap = new System.Windows.Forms.Panel();
            this.gridConstantsHistMapping = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.pnlMapping.SuspendLayout();
            this.panel1.SuspendLayout();
            this.pnlHistorianTags.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridHistTags)).BeginInit();
            this.pnlSiteCompProps.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridConstants)).BeginInit();
            this.mapToolBar.SuspendLayout();
            this.pnlHistorianMap.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridConstantsHistMapping)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlMapping
            // 
            this.pnlMapping.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlMapping.Controls.Add(this.panel1);
            this.pnlMapping.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMapping.Location = new System.Drawing.Point(0, 0);
            this.pnlMapping.Name = "pnlMapping";
            this.pnlMapping.Size = new System.Drawing.Size(888, 261);
            this.pnlMapping.TabIndex = 20;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.pnlHistorianTags);
            this.panel1.Controls.Add(this.splitter2);
            this.panel1.Controls.Add(this.pnlSiteCompProps);
            this.panel1.Controls.Add(this.mapToolBar);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(886, 259);
            this.panel1.TabIndex = 18;
            // 
            // pnlHistorianTags
            // 
            this.pnlHistorianTags.Controls.Add(this.gridHistTags);
            this.pnlHistorianTags.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlHistorianTags.Location = new System.Drawing.Point(291, 40);
            this.pnlHistorianTags.Name = "pnlHistorianTags";
            this.pnlHistorianTags.Size = new System.Drawing.Size(595, 219);
            this.pnlHistorianTags.TabIndex = 18;
            // 
            // gridHistTags
            // 
            this.gridHistTags.Appearance.GroupCaptionCell.AutoSize = true;
            this.gridHistTags.Appearance.GroupCaptionCell.WrapText = false;
            this.gridHistTags.BackColor = System.Drawing.SystemColors.Window;
            this.gridHistTags.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridHistTags.Location = new System.Drawing.Point(0, 0);
            this.gridHistTags.Name = "gridHistTags";
            this.gridHistTags.Size = new System.Drawing.Size(595, 219);
            this.gridHistTags.TabIndex = 15;
            this.gridHistTags.TableDescriptor.AllowEdit = false;
            this.gridHistTags.TableDescriptor.AllowNew = false;
            this.gridHistTags.TableDescriptor.AllowRemove = false;
            this.gridHistTags.TableDescriptor.Appearance.AddNewRecordRowHeaderCell.AllowEnter = false;
            this.gridHistTags.TableDescriptor.TopLevelGroupOptions.IsExpandedInitialValue = true;
            this.gridHistTags.TableDescriptor.TopLevelGroupOptions.ShowAddNewRecordBeforeDetails = false;
            this.gridHistTags.TableDescriptor.TopLevelGroupOptions.ShowCaptionPlusMinus = false;
            this.gridHistTags.TableDescriptor.TopLevelGroupOptions.ShowColumnHeaders = true;
            this.gridHistTags.TableOptions.AllowSelection = Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Row;
            this.gridHistTags.TableOptions.AllowSortColumns = true;
            this.gridHistTags.TableOptions.ListBoxSelectionCurrentCellOptions = Syncfusion.Windows.Forms.Grid.Grouping.GridListBoxSelectionCurrentCellOptions.None;
            this.gridHistTags.TableOptions.ListBoxSelectionMode = System.Windows.Forms.SelectionMode.One;
            this.gridHistTags.Text = "gridGroupingControl1";
            this.gridHistTags.ThemesEnabled = false;
            this.gridHistTags.VersionInfo = "3.301.0.0";
            // 
            // splitter2
            // 
            this.splitter2.Location = new System.Drawing.Point(288, 40);
            this.splitter2.Name = "splitter2";
            this.splitter2.Size = new System.Drawing.Size(3, 219);
            this.splitter2.TabIndex = 17;
            this.splitter2.TabStop = false;
            // 
            // pnlSiteCompProps
            // 
            this.pnlSiteCompProps.Controls.Add(this.gridConstants);
            this.pnlSiteCompProps.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlSiteCompProps.Location = new System.Drawing.Point(0, 40);
            this.pnlSiteCompProps.Name = "pnlSiteCompProps";
            this.pnlSiteCompProps.Size = new System.Drawing.Size(288, 219);
            this.pnlSiteCompProps.TabIndex = 16;
            // 
            // gridConstants
            // 
            this.gridConstants.Appearance.GroupCaptionCell.AutoSize = true;
            this.gridConstants.Appearance.GroupCaptionCell.WrapText = false;
            this.gridConstants.BackColor = System.Drawing.SystemColors.Window;
            this.gridConstants.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridConstants.Location = new System.Drawing.Point(0, 0);
            this.gridConstants.Name = "gridConstants";
            this.gridConstants.Size = new System.Drawing.Size(288, 219);
            this.gridConstants.TabIndex = 16;
            this.gridConstants.TableDescriptor.AllowEdit = false;
            this.gridConstants.TableDescriptor.AllowNew = false;
            this.gridConstants.TableDescriptor.AllowRemove = false;
            this.gridConstants.TableDescriptor.Appearance.AddNewRecordRowHeaderCell.AllowEnter = false;
            this.gridConstants.TableDescriptor.TopLevelGroupOptions.IsExpandedInitialValue = true;
            this.gridConstants.TableDescriptor.TopLevelGroupOptions.ShowAddNewRecordBeforeDetails = false;
            this.gridConstants.TableDescriptor.TopLevelGroupOptions.ShowCaptionPlusMinus = false;
            this.gridConstants.TableDescriptor.TopLevelGroupOptions.ShowColumnHeaders = true;
            this.gridConstants.TableOptions.AllowSelection = Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Row;
            this.gridConstants.TableOptions.AllowSortColumns = true;
            this.gridConstants.TableOptions.ListBoxSelectionCurrentCellOptions = Syncfusion.Windows.Forms.Grid.Grouping.GridListBoxSelectionCurrentCellOptions.None;
            this.gridConstants.TableOptions.ListBoxSelectionMode = System.Windows.Forms.SelectionMode.One;
            this.gridConstants.Text = "gridGroupingControl1";
            this.gridConstants.ThemesEnabled = false;
            this.gridConstants.VersionInfo = "3.301.0.0";
            this.gridConstants.TableControlCellClick += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlCellClickEventHandler(this.gridConstants_TableControlCellClick);
            // 
            // mapToolBar
            // 
            this.mapToolBar.Controls.Add(this.xpToolBar1);
            this.mapToolBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.mapToolBar.Location = new System.Drawing.Point(0, 0);
            this.mapToolBar.Name = "mapToolBar";
            this.mapToolBar.Size = new System.Drawing.Size(886, 40);
            this.mapToolBar.TabIndex = 15;
            // 
            // xpToolBar1
            // 
            this.xpToolBar1.Bar = new Syncfusion.Windows.Forms.Tools.XPMenus.Bar(null, "", ((Syncfusion.Windows.Forms.Tools.XPMenus.BarStyle)(((Syncfusion.Windows.Forms.Tools.XPMenus.BarStyle.RotateImageOnVertical | Syncfusion.Windows.Forms.Tools.XPMenus.BarStyle.UseMonoFontStyle) 
            | Syncfusion.Windows.Forms.Tools.XPMenus.BarStyle.HoverShadow))), null, null);
            this.xpToolBar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.xpToolBar1.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
            this.btnMap});
            this.xpToolBar1.Location = new System.Drawing.Point(0, 0);
            this.xpToolBar1.Name = "xpToolBar1";
            this.xpToolBar1.Size = new System.Drawing.Size(886, 31);
            this.xpToolBar1.TabIndex = 19;
            this.xpToolBar1.Text = "xpToolBar1";
            this.xpToolBar1.ThemesEnabled = true;
            // 
            // btnMap
            // 
            this.btnMap.CategoryIndex = -1;
            this.btnMap.ID = "MAP";
            this.btnMap.ImageIndex = 3;
            this.btnMap.ImageList = this.imageList1;
            this.btnMap.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.WindowsXP;
            this.btnMap.Tag = "SID_MAPCONSTANT";
            // 
            // splitter3
            // 
            this.splitter3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitter3.Location = new System.Drawing.Point(0, 261);
            this.splitter3.Name = "splitter3";
            this.splitter3.Size = new System.Drawing.Size(888, 3);
            this.splitter3.TabIndex = 19;
            this.splitter3.TabStop = false;
            // 
            // pnlHistorianMap
            // 
            this.pnlHistorianMap.Controls.Add(this.gridConstantsHistMapping);
            this.pnlHistorianMap.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlHistorianMap.Location = new System.Drawing.Point(0, 264);
            this.pnlHistorianMap.Name = "pnlHistorianMap";
            this.pnlHistorianMap.Size = new System.Drawing.Size(888, 216);
            this.pnlHistorianMap.TabIndex = 18;
            // 
            // gridConstantsHistMapping
            // 
            this.gridConstantsHistMapping.Appearance.GroupCaptionCell.AutoSize = true;
            this.gridConstantsHistMapping.Appearance.GroupCaptionCell.Trimming = System.Drawing.StringTrimming.None;
            this.gridConstantsHistMapping.Appearance.GroupCaptionCell.WrapText = false;
            this.gridConstantsHistMapping.BackColor = System.Drawing.SystemColors.Window;
            this.gridConstantsHistMapping.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridConstantsHistMapping.Location = new System.Drawing.Point(0, 0);
            this.gridConstantsHistMapping.Name = "gridConstantsHistMapping";
            this.gridConstantsHistMapping.Size = new System.Drawing.Size(888, 216);
            this.gridConstantsHistMapping.TabIndex = 0;
            this.gridConstantsHistMapping.TableDescriptor.AllowEdit = false;
            this.gridConstantsHistMapping.TableDescriptor.AllowNew = false;
            this.gridConstantsHistMapping.TableDescriptor.AllowRemove = false;
            this.gridConstantsHistMapping.TableOptions.AllowSelection = Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Any;
            this.gridConstantsHistMapping.TableOptions.AllowSortColumns = true;
            this.gridConstantsHistMapping.Text = "gridGroupingControl1";
            this.gridConstantsHistMapping.TopLevelGroupOptions.IsExpandedInitialValue = true;
            this.gridConstantsHistMapping.TopLevelGroupOptions.ShowAddNewRecordAfterDetails = true;
            this.gridConstantsHistMapping.TopLevelGroupOptions.ShowAddNewRecordBeforeDetails = false;
            this.gridConstantsHistMapping.TopLevelGroupOptions.ShowCaptionPlusMinus = false;
            this.gridConstantsHistMapping.TopLevelGroupOptions.ShowColumnHeaders = true;
            this.gridConstantsHistMapping.VersionInfo = "3.301.0.0";
            this.gridConstantsHistMapping.RecordDeleting += new Syncfusion.Grouping.RecordEventHandler(this.gridConstantsHistMapping_RecordDeleting);
            this.gridConstantsHistMapping.TableControlCellClick += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlCellClickEventHandler(this.gridConstantsHistMapping_TableControlCellClick);
            // 
            // imageList1
            // 
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // UserControlConstantHistMapping
            // 
            this.Controls.Add(this.pnlMapping);
            this.Controls.Add(this.splitter3);
            this.Controls.Add(this.pnlHistorianMap);
            this.Name = "UserControlConstantHistMapping";
            this.Size = new System.Drawing.Size(888, 480);
            this.Tag = "SID_CONSTHISTMAP";
            this.Load += new System.EventHandler(this.UserControlConstantHistMapping_Load);
            this.pnlMapping.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.pnlHistorianTags.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridHistTags)).EndInit();
            this.pnlSiteCompProps.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridConstants)).EndInit();
            this.mapToolBar.ResumeLayout(false);
            this.pnlHistorianMap.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridConstantsHistMapping)).EndInit();
            this.ResumeLayout(false);

		}		


		/// <summary>
		/// Reloads the data and rebinds the grids
		/// </summary>
		public void Refresh()
		{
			// Both collections are recreated from the database, so mapping edits not yet saved are
			// dropped. BindGrids then points every grid at the new instances.
			InitDataSource();
			BindGrids();
		}

		/// <summary>
		/// Save the current tab changes to the DB.
		/// </summary>
		public void Save()
		{
			// When no mapping has changed, for example after only clicking rows, nothing is
			// written and the saved flag is left alone.
			if( _bellatorConstHistMappings.GetChanges().Count > 0 )
			{
				_lrrapp.DBManagerObj.CommitCollection(_bellatorConstHistMappings.GetChanges());
				// Static flag set on the options control after a successful commit.
				OptionsUserControl.saved=true;
				// Rebinding reuses the same in-memory collections; nothing is reloaded from the
				// database here.
				BindGrids();
			}
		}

		/// <summary>
		/// Copy properties from master table
		/// </summary>
		public void CopyMasterProperties()
		{
		}

		/// <summary>
		/// Paste clipboard on to the tab.
		/// </summary>
		public void Paste() { }

		/// <summary>
		/// Copy the selected cells.
		/// </summary>
		public void Copy() { }

		/// <summary>
		/// Print the selected cells.
		/// </summary>
		public void Print()
		{
			GridUtilities.GridGroupingPrint gridPrint;
			// Each grid whose current cell is active is printed in turn, so one call can print
			// more than one grid, and with no active cell nothing prints.
			if( gridConstants.TableControl.CurrentCell.IsActive)
			{
				gridPrint=new GridUtilities.GridGroupingPrint();
				gridPrint.PrintData(gridConstants, false);
			}
			if( gridHistTags.TableControl.CurrentCell.IsActive)
			{
				gridPrint=new GridUtilities.GridGroupingPrint();
				gridPrint.PrintData(gridHistTags, false);
			}
			if( gridConstantsHistMapping.TableControl.CurrentCell.IsActive)
			{
				gridPrint=new GridUtilities.GridGroupingPrint();
				gridPrint.PrintData(gridConstantsHistMapping, false);
			}
		}
		
		/// <summary>
		/// Delete the selected cells.
		/// </summary>
		public void Delete() { }

		/// <summary>
		/// Arrange the grid columns.
		/// </summary>
		public void ArrangeColumns() { }

		/// <summary>
		/// Clear the grid filter
		/// </summary>
		public void ClearFilter() { }

		/// <summary>
		/// Import data from Excel.
		/// </summary>
		public void ImportToExcel() {}

		/// <summary>
		/// Indicates if selection paste functionality is supported
		/// </summary>
		/// <returns>True if supported, false if not</returns>
		public bool SupportsSelectionPaste()
		{
			// True pairs with SelectionPaste, which pastes only into the mapping grid.
			return true;
		}
		
		/// <summary>
		/// Paste copied selection
		/// </summary>
		public void SelectionPaste()
		{
			GridUtilities.SyncGridUtilities.PasteSelection(gridConstantsHistMapping);
		}
		/// <summary>
		/// Indents the selected record.
		/// </summary>
		public void RightLevel(){}

		/// <summary>
		/// Outdents the selected record.
		/// </summary>
		public void LeftLevel(){}

		/// <summary>
		/// Moves the selection to the parent record.
		/// </summary>
		public void UpLevel(){}

		/// <summary>
		/// Moves the selection to the child record.
		/// </summary>
		public void DownLevel(){}

		/// <summary>
		/// Indicates if Copy functionality is supported.
		/// </summary>
		/// <returns>True if supported, false if not</returns>
		public bool SupportsCopy()
		{
			return false;
		}

		/// <summary>
		/// Indicates if Paste functionality is supported.
		/// </summary>
		/// <returns>True if supported, false if not</returns>
		public bool SupportsPaste()
		{
			return true;
		}
		
		/// <summary>
		/// Indicates if Export functionality is supported.
		/// </summary>
		/// <returns>True if supported, false if not</returns>
		public bool SupportsExport()
		{
			return true;
		}

		/// <summary>
		/// Indicates if Save functionality is supported.
		/// </summary>
		/// <returns>True if supported, false if not</returns>
		public bool SupportsSave()
		{
			return true;
		}

		/// <summary>
		/// Indicates if Refresh functionality is supported.
		/// </summary>
		/// <returns>True if supported, false if not</returns>
		public bool SupportsRefresh()
		{
			return true;
		}

		/// <summary>
		/// Indicates if Delete functionality is supported.
		/// </summary>
		/// <returns>True if supported, false if not</returns>
		public bool SupportsDelete()
		{
			return false;
		}

		/// <summary>
		/// Indicates if Print functionality is supported.
		/// </summary>
		/// <returns>True if supported, false if not</returns>
		public bool SupportsPrint()
		{
			return true;
		}
		
		/// <summary>
		/// Indicates if Arrange Columns functionality is supported.
		/// </summary>
		/// <returns>True if supported, false if not</returns>
		public bool SupportsArrangeColumns()
		{
			return false;
		}

		/// <summary>
		/// Indicates if Clear Filter functionality is supported.
		/// </summary>
		/// <returns>True if supported, false if not</returns>
		public bool SupportsClearFilter()
		{
			return true;
		}

		/// <summary>
		/// Indicates if Master Properties Copy functionality is supported.
		/// </summary>
		/// <returns>True if supported, false if not</returns>
		public bool SupportsMasterPropertiesCopy()
		{
			return false;
		}

		/// <summary>
		/// Indicates if Insert New Rows functionality is supported.
		/// </summary>
		/// <returns>True if supported, false if not</returns>
		public bool SupportsInsertNewRows()
		{
			return true;
		}

		/// <summary>
		/// Indicates if Import To Excel functionality is supported.
		/// </summary>
		/// <returns>True if supported, false if not</returns>
		public bool SupportsImportToExcel()
		{
			return true;
		}
		
		/// <summary>
		/// Indicates if Level related functionality is supported.
		/// </summary>
		/// <returns>True if supported, false if not</returns>
		public bool SupportsLevel()
		{
			return false;
		}

		/// <summary>
		/// Inserts new records into the grid.
		/// </summary>
		public void InsertNewRows(){}
		public void Export(){}
		/// <summary>
		/// Tab control containing this tab
		/// </summary>
		public TabControl ParentTabControl
		{
			get { return null; }
			set{}
		}
		/// <summary>
		/// Tab page for this control
		/// </summary>
		public TabPage ParentTabPage
		{
			get{ return null; }
			set {}
		}
		/// <summary>
		/// Clears any sorted column.
		/// </summary>
		public void ClearSort(){}
		/// <summary>
		/// Indicates if the tab supports sort clearing functionality.
		/// </summary>
		/// <returns>True if supported, false if not</returns>
		public bool SupportsClearSort()
		{
			return false;
		}

		/// <summary>
		/// Loads the constants and the mappings from the DB
		/// </summary>
		private void InitDataSource()
		{
			// set the DS
			_bellatorConstants = new BELLATORConstants();
			// Only constants whose InputSourceID is '2' are loaded; the filter text is passed to
			// the query as a WHERE clause.
			_lrrapp.DBManagerObj.PopulateCollection(_bellatorConstants,@" WHERE InputSourceID='2'",false);
			_bellatorConstHistMappings = new BELLATORConstHistMappings();
			// All mappings are loaded, with no filter.
			_lrrapp.DBManagerObj.PopulateCollection(_bellatorConstHistMappings, false );

			// Each mapping's HistorianUOM is taken from the shared tag list by matching its HistID
			// to a tag's HistTagUID. A mapping whose tag is not found keeps the unit it was loaded
			// with.
			IEnumerator enumerator = _bellatorConstHistMappings.GetEnumerator();
			while(enumerator.MoveNext())
			{
                BELLATORConstantHistMapping constMapping = enumerator.Current as BELLATORConstantHistMapping;
				BELLATORHistData BELLATORHistData = BELLATORModel.HistDatas.GetHistDataFromHistTagUID(constMapping.HistID);
				if(BELLATORHistData != null)
					constMapping.HistorianUOM = BELLATORHistData.HistUnits;
			}

		}
		private void BindGrids()
		{
			// The tag list comes from the model on every bind, not from the database load in
			// InitDataSource.
			_bellatorHist=BELLATORModel.HistDatas;			
			
			// Look and feel is applied before the columns are redefined below.
			GridUtilities.SyncGridUtilities.InitializeGridLookAndFeel(this.gridConstants);
			GridUtilities.SyncGridUtilities.InitializeGridLookAndFeel(this.gridConstantsHistMapping);
			GridUtilities.SyncGridUtilities.InitializeGridLookAndFeel(this.gridHistTags);

			// define constant columns
			this.gridConstants.TableDescriptor.Columns.Clear();
			// The Clear just above keeps repeated binds from Refresh and Save from stacking
			// duplicate columns. The first argument is the localized header, and the second is the
			// bound property.
			this.gridConstants.TableDescriptor.Columns.Add( HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_NAME"), "Name" );
			this.gridConstants.TableDescriptor.Columns.Add( HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_DESCRIPTION"), "Description" );

			this.gridConstants.TableOptions.AllowDropDownCell = true;
			// The grid replaces {RecordCount} with the number of records. With 12 constants, for
			// example, the caption shows the constants header, 12, then the items header.
			this.gridConstants.TopLevelGroupOptions.CaptionText = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_CONSTANTS") + " {RecordCount} " + HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_ITEMS") ;
			this.gridConstants.TableOptions.ListBoxSelectionColorOptions = GridListBoxSelectionColorOptions.ApplySelectionColor;
			// The selected constant row is painted red because ApplySelectionColor is set above.
			this.gridConstants.TableOptions.SelectionBackColor = Color.Red;

			this.gridHistTags.TableDescriptor.Columns.Clear();
			this.gridHistTags.TableDescriptor.Columns.Add( HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_HISTTAG"), "HistTag" );
			this.gridHistTags.TableDescriptor.Columns.Add( HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_GENERAL_DESC"), "GeneralDesc" );
			this.gridHistTags.TableDescriptor.Columns.Add( HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_INTERFACEVALUE"), "InterfaceValue" );

			// Columns are looked up by the same localized header text used in Add, so both calls
			// must use the same key.
			this.gridHistTags.TableDescriptor.Columns[ HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_HISTTAG") ].AllowFilter = true;
			this.gridHistTags.TableDescriptor.Columns[ HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_GENERAL_DESC") ].AllowFilter = true;
			this.gridHistTags.TableDescriptor.Columns[ HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_INTERFACEVALUE") ].AllowFilter = true;
			
			this.gridHistTags.TopLevelGroupOptions.CaptionText = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_HISTTAG") + " {RecordCount} " + HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_ITEMS") ;
			this.gridConstants.DataSource = _bellatorConstants;
			this.gridHistTags.DataSource = _bellatorHist;

			// The mapping grid gets its source before its columns are rebuilt below.
			this.gridConstantsHistMapping.DataSource  = _bellatorConstHistMappings;

			this.gridConstantsHistMapping.TopLevelGroupOptions.CaptionText = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("BELLATOR_CONST_HIST_MAPP") + " {RecordCount} " + HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_ITEMS") ;			
			
			this.gridConstantsHistMapping.TableDescriptor.Columns.Clear();
	
			//Columns for Mapping
			this.gridConstantsHistMapping.TableDescriptor.Columns.Add(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_CONSTANT_NAME"), "ConstID");
			// As with the tag grid, the column is found by its localized header name.
			this.gridConstantsHistMapping.TableDescriptor.Columns[HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_CONSTANT_NAME")].AllowFilter = true;
			
			// The style is applied only when column 0 really is the constant column just added,
			// which relies on the Clear above leaving it first.
			if(this.gridConstantsHistMapping.TableDescriptor.Columns[0].Name == HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_CONSTANT_NAME"))
			{
				// A read-only ComboBox with a hidden button shows a name for the stored ID. For
				// example, a ConstID of 7 displays the Name of the loaded constant whose ID is 7.
				this.gridConstantsHistMapping.TableDescriptor.Columns[0].Appearance.AnyRecordFieldCell.CellType	= "ComboBox";
				GridStyleInfo gsiConstName = this.gridConstantsHistMapping.TableDescriptor.Columns[0].Appearance.AnyRecordFieldCell;
				gsiConstName.ShowButtons = GridShowButtons.Hide;
				gsiConstName.ReadOnly = true;
				gsiConstName.DisplayMember = "Name";
				gsiConstName.ValueMember = "ID";
				gsiConstName.DataSource = _bellatorConstants;
				gsiConstName.AutoSize = true;
			}
			this.gridConstantsHistMapping.TableDescriptor.Columns.Add(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_HISTTAG"), "HistID");
			this.gridConstantsHistMapping.TableDescriptor.Columns[HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_HISTTAG")].AllowFilter = true;

			// Same lookup for the second column: the stored HistID is shown as the HistTag of the
			// tag whose HistTagUID matches.
			if(this.gridConstantsHistMapping.TableDescriptor.Columns[1].Name == HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_HISTTAG"))
			{
				this.gridConstantsHistMapping.TableDescriptor.Columns[1].Appearance.AnyRecordFieldCell.CellType	= "ComboBox";
				GridStyleInfo gsiHistTag= this.gridConstantsHistMapping.TableDescriptor.Columns[1].Appearance.AnyRecordFieldCell;
				gsiHistTag.ShowButtons = GridShowButtons.Hide;
				gsiHistTag.ReadOnly = true;
				gsiHistTag.DisplayMember = "HistTag";
				gsiHistTag.ValueMember = "HistTagUID";
				gsiHistTag.ReadOnly = true;
				gsiHistTag.DataSource = _bellatorHist;
				gsiHistTag.AutoSize = true;
			}
	
			this.gridConstantsHistMapping.TableDescriptor.Columns.Add(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_HISTUOM"), "HistorianUOM");
			this.gridConstantsHistMapping.TableDescriptor.Columns[HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_HISTUOM")].AllowFilter = true;

			// The third column looks up the HistorianUOM value among the model's UOMs by ID and
			// displays that unit's Name.
			if(this.gridConstantsHistMapping.TableDescriptor.Columns[2].Name == HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_HISTUOM"))
			{

				this.gridConstantsHistMapping.TableDescriptor.Columns[2].Appearance.AnyRecordFieldCell.CellType	= "ComboBox";
				GridStyleInfo gsiUMO = this.gridConstantsHistMapping.TableDescriptor.Columns[2].Appearance.AnyRecordFieldCell;
				gsiUMO.ShowButtons = GridShowButtons.Hide;
				gsiUMO.ReadOnly = true;
				gsiUMO.DisplayMember = "Name";
				gsiUMO.ValueMember = "ID";
				gsiUMO.ReadOnly = true;
				gsiUMO.DataSource = BELLATORModel.ChildModel.UOMs;
				gsiUMO.AutoSize = true;
			}

			// The mapping list is also registered in the grid's source list set, in addition to
			// being its DataSource.
			this.gridConstantsHistMapping.SourceListSet.Add(_bellatorConstHistMappings);
			
			this.gridConstantsHistMapping.TopLevelGroupOptions.ShowFilterBar = true;
			this.gridConstantsHistMapping.NestedTableGroupOptions.ShowFilterBar = true;
			// Removal is switched on here, overriding the designer's false;
			// gridConstantsHistMapping_RecordDeleting can still cancel each removal.
			this.gridConstantsHistMapping.TableDescriptor.AllowRemove=true;

			// All three grids are refreshed so the new columns, captions and sources show at once.
			this.gridConstantsHistMapping.Refresh();
			this.gridConstants.Refresh();
			this.gridHistTags.Refresh();

		}			

		private void UserControlConstantHistMapping_Load(object sender, System.EventArgs e)
		{
		}

		//Mapping to the History TAgs
		private void btnMap_Click(object sender, System.EventArgs e)
		{			
			// Both current rows are read first. An exception while reading them is logged and ends
			// the click with no change.
			BELLATORHistData model = null;
			BELLATORConstant newConstant = null;
			try
			{
				model = this.gridHistTags.CurrencyManager.Current as BELLATORHistData;
				newConstant = this.gridConstants.CurrencyManager.Current as BELLATORConstant;
			}
			catch(Exception ex)
			{
				Logger.LogMessage(typeof(UserControlConstantHistMapping),"btnMap_Click1 Event:" + ex.Message,Logger.Level.ERROR);
				return;
			}
		
			// Nothing happens unless both a current tag and a current constant exist.
			if(model != null && newConstant != null)
			{
				try
				{
			
					// Candidate mapping built from the two current rows. It becomes a record only
					// when the constant has no mapping yet; otherwise its values are copied onto
					// the existing one.
					BELLATORConstantHistMapping newMap = new BELLATORConstantHistMapping();
					newMap.ConstID = newConstant.ID;
					newMap.HistID = model.HistTagUID;
					newMap.HistorianUOM = model.HistUnits;
					
					bool mappingIfExist = false; 
					BELLATORConstantHistMapping constantHistMappingInGrid = null;
					// Linear search by ConstID in which the first match wins, so this button keeps
					// each constant to the one mapping it finds.
					foreach(BELLATORConstantHistMapping constantHistMapping in this._bellatorConstHistMappings)
					{
						if(constantHistMapping.ConstID == newMap.ConstID)
						{
							constantHistMappingInGrid = constantHistMapping;
							mappingIfExist = true;
							break;
						}
					}
					if(mappingIfExist == true)
					{
						// If the constant is already mapped to the same tag, nothing changes and
						// no prompt appears.
						if(constantHistMappingInGrid.HistID != newMap.HistID)
						{
                            DialogResult dlgResult = BELLATORMessagBox.ShowMessage("SID_DUPLICATE_HISTMAPPING", "SID_LABEL", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
							if(dlgResult == DialogResult.Yes)
							{
								// The existing record is updated in place rather than replaced;
								// ConstID is already equal, so only the tag and unit actually
								// change.
								constantHistMappingInGrid.ConstID = newMap.ConstID;
								constantHistMappingInGrid.HistID = newMap.HistID;
								constantHistMappingInGrid.HistorianUOM = newMap.HistorianUOM;
								this.gridConstantsHistMapping.Refresh();
								// Selects and makes current the record at index RowCount minus 4
								// of the mapping grid's model; a model of 10 rows, for example,
								// selects record 6. The constants click handler applies the same
								// four-row offset in the other direction.
								this.gridConstantsHistMapping.Table.Records[this.gridConstantsHistMapping.TableModel.Model.RowCount-4].SetSelected(true);
								this.gridConstantsHistMapping.Table.Records[this.gridConstantsHistMapping.TableModel.Model.RowCount-4].SetCurrent();
							}
						}
					}
					else
					{
						// The grid is detached while the item is added, then bound again to the
						// same list.
						this.gridConstantsHistMapping.DataSource =null;
						this._bellatorConstHistMappings.Add(newMap);
						// The persistent flag and the Add state are set after the item has joined
						// the list.
						newMap.IsPersistent = true;
						newMap.ObjectState = Valnoria.Globals.Enums.DBOperation.Add;
						this.gridConstantsHistMapping.DataSource = this._bellatorConstHistMappings;

                        this.gridConstantsHistMapping.Refresh();
                        // Same selection as in the update branch: the record at RowCount minus 4
                        // becomes selected and current.
                        this.gridConstantsHistMapping.Table.Records[this.gridConstantsHistMapping.TableModel.Model.RowCount - 4].SetSelected(true);
                        this.gridConstantsHistMapping.Table.Records[this.gridConstantsHistMapping.TableModel.Model.RowCount - 4].SetCurrent();
						
					}
				}
				catch(Exception ex)
				{
					// Failures are only logged, and any edits already applied to the list or the
					// record stay in place.
					Logger.LogMessage(typeof(UserControlConstantHistMapping),"btnMap_Click2 Event:" + ex.Message,Logger.Level.ERROR);
				}
			}
		}

		/// <summary>
		/// Clicking a mapping clears the other two grids and then moves each of them to the
		/// matching constant and tag. A click with no current mapping only clears them.
		/// </summary>
		private void gridConstantsHistMapping_TableControlCellClick(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlCellClickEventArgs e)
		{
			this.gridHistTags.TableControl.Selections.Clear();
			this.gridConstants.TableControl.Selections.Clear();
			this.gridHistTags.TableControl.CurrentCell.Deactivate(true);
			this.gridConstants.TableControl.CurrentCell.Deactivate(true);
			BELLATORConstantHistMapping currentMapping = this.gridConstantsHistMapping.CurrencyManager.Current as BELLATORConstantHistMapping;
			if(currentMapping == null)
				return;
			// Record index i is used directly as the grid row for Activate and SelectRange, unlike
			// the mapping grid, which needs a four-row shift. Only the first matching constant is
			// selected.
			for(int i=0; i<this.gridConstants.Table.Records.Count ; i++)
			{
				BELLATORConstant model = ((Element)this.gridConstants.Table.Records[i]).GetData() as BELLATORConstant;
				if(currentMapping.ConstID == model.ID)
				{
					this.gridConstants.TableControl.CurrentCell.Activate(i, 0);
					this.gridConstants.TableModel.Selections.SelectRange(GridRangeInfo.Row(i), false);
					this.gridConstants.Table.Records[i].SetCurrent();
					
					this.gridConstants.Refresh();
					break;
				}
			}
			// Tags are matched by HistTagUID. If the constant or the tag is not in its grid, that
			// grid simply stays cleared.
			for(int i=0; i<this.gridHistTags.Table.Records.Count ; i++)
			{
				BELLATORHistData model = ((Element)this.gridHistTags.Table.Records[i]).GetData() as BELLATORHistData;
				if(currentMapping.HistID == model.HistTagUID)
				{
					this.gridHistTags.TableControl.CurrentCell.Activate(i, 0);
					this.gridHistTags.TableModel.Selections.SelectRange(GridRangeInfo.Row(i), false);
					this.gridHistTags.Table.Records[i].SetCurrent();
					
					this.gridHistTags.Refresh();
					break;
				}
			}
		}

		private void gridConstants_TableControlCellClick(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlCellClickEventArgs e)
		{
			// The mapping grid and the tag grid lose their selections and current cells before the
			// search starts.
			this.gridConstantsHistMapping.TableControl.SelectRecords.Clear();
			this.gridConstantsHistMapping.TableControl.Selections.Clear();
			this.gridHistTags.TableControl.Selections.Clear();
			this.gridConstantsHistMapping.TableControl.CurrentCell.Deactivate(true);
			this.gridHistTags.TableControl.CurrentCell.Deactivate(true);
			BELLATORConstant currentConst = this.gridConstants.CurrencyManager.Current as BELLATORConstant;
			// Mapping record i appears at grid row i+4, so Activate and SelectRange add four while
			// SetCurrent uses the record index. For example, the third record, i=2, activates row
			// 6.
			for(int i=0; i<this.gridConstantsHistMapping.Table.Records.Count ; i++)
			{
				BELLATORConstantHistMapping model = ((Element)this.gridConstantsHistMapping.Table.Records[i]).GetData() as BELLATORConstantHistMapping;
				if(model.ConstID == currentConst.ID)
				{
					this.gridConstantsHistMapping.TableControl.CurrentCell.Activate(i+4, 0);
					this.gridConstantsHistMapping.TableModel.Selections.SelectRange(GridRangeInfo.Row(i+4), true);
					this.gridConstantsHistMapping.Table.Records[i].SetCurrent();
					this.gridConstantsHistMapping.Refresh();
					// The found mapping's tag is then selected in the tag grid by HistTagUID, and
					// the handler returns after the first matching mapping.
					for(int j=0; j<this.gridHistTags.Table.Records.Count ; j++)
					{
						BELLATORHistData histModel = ((Element)this.gridHistTags.Table.Records[j]).GetData() as BELLATORHistData;
						if(model.HistID == histModel.HistTagUID)
						{
							this.gridHistTags.TableControl.CurrentCell.Activate(j, 0);
							this.gridHistTags.TableModel.Selections.SelectRange(GridRangeInfo.Row(j), false);
							this.gridHistTags.Table.Records[j].SetCurrent();
							this.gridHistTags.Refresh();
							break;
						}
					}
					return;
				}
				this.gridHistTags.TableModel.Selections.Clear();
				this.gridHistTags.Refresh();
				this.gridConstantsHistMapping.TableModel.Selections.Clear();
				this.gridConstantsHistMapping.Refresh();				
				this.gridConstants.TableModel.Selections.Clear();
				this.gridConstants.Refresh();

			}
		}

		/// <summary>
		/// Copy Selected UOM Types.
		/// </summary>
		public void CopyUOMTypes(){}

		/// <summary>
		/// Show Copy Selected UOM Types.
		/// </summary>
		public bool SupportsCopyUOMTypes()
		{
			return false;
		}

		/// <summary>
		/// Print preview the current tab.
		/// </summary>
		public void PrintPreview()
		{
			// Uses the same grid-by-grid test as Print, but passes true to PrintData instead of
			// false.
			GridUtilities.GridGroupingPrint gridPrint;
			if( this.gridConstants.TableControl.CurrentCell.IsActive)
			{
				gridPrint=new GridUtilities.GridGroupingPrint();
				gridPrint.PrintData(this.gridConstants, true);
			}
			if( this.gridHistTags.TableControl.CurrentCell.IsActive)
			{
				gridPrint=new GridUtilities.GridGroupingPrint();
				gridPrint.PrintData(this.gridHistTags, true);
			}
			if( this.gridConstantsHistMapping.TableControl.CurrentCell.IsActive)
			{
				gridPrint=new GridUtilities.GridGroupingPrint();
				gridPrint.PrintData(this.gridConstantsHistMapping, true);
			}
		}

		/// <summary>
		/// Component Property List
		/// </summary>
		public void ShowPropertyList()
		{
		}

		/// <summary>
		/// Show Component List
		/// </summary>
		public void ShowComponentList()
		{
		}

		/// <summary>
		/// Indicates if the Mapping tab supports result filtering functionality
		/// </summary>
		/// <returns>True if supported, false if not</returns>
		public bool SupportsResultsFilter()
		{
			return false;
		}

		/// <summary>
		/// Moves the column to the left.
		/// </summary>
		public void LeftColMovement()
		{
		}

		/// <summary>
		/// Moves the column to the right.
		/// </summary>
		public void RightColMovement()
		{
		}

		/// <summary>
		/// Shows the Page Setup dialog if supported.
		/// </summary>
		public void PageSetup()
		{
			// Page setup does not depend on any grid or on which cell is active.
			GridUtilities.GridGroupingPrint gridPrint=new GridUtilities.GridGroupingPrint();	
			gridPrint.PageSetUp();
		}

		/// <summary>
		/// Undo the Last change on tab.
		/// </summary>
		public void Undo()
		{
		}

		/// <summary>
		/// Indicates if Page Setup functionality is supported.
		/// </summary>
		/// <returns>True if supported, false if not</returns>
		public bool SupportsPageSetup()
		{
			return true;
		}

		/// <summary>
		/// Indicates if Undo functionality is supported.
		/// </summary>
		/// <returns>True if supported, false if not</returns>
		public bool SupportsUndo()
		{
			return false;
		}

		/// <summary>
		/// Opens Composite View
		/// </summary>
		public void OpenCompositeView()
		{
		}

		/// <summary>
		/// To transpose the view
		/// </summary>
		public void TransposeView()
		{
		}

		/// <summary>
		/// Opens Query View
		/// </summary>
		public void OpenQuery()
		{
		}

		/// <summary>
		/// Opens view
		/// </summary>
		public void OpenView()
		{
		}

		/// <summary>
		/// Indicates if Open Composite View functionality is supported.
		/// </summary>
		/// <returns>True if supported, false if not</returns>
		public bool SupportsOpenCompositeView()
		{
			return false;
		}

		/// <summary>
		/// Indicates if Transpose View functionality is supported.
		/// </summary>
		/// <returns>True if supported, false if not</returns>
		public bool SupportsTransposeView()
		{
			return false;
		}

		/// <summary>
		/// Indicates if Open Query functionality is supported.
		/// </summary>
		/// <returns>True if supported, false if not</returns>
		public bool SupportsOpenQuery()
		{
			return false;
		}

		/// <summary>
		/// Indicates if Open View functionality is supported.
		/// </summary>
		/// <returns>True if supported, false if not</returns>
		public bool SupportsOpenView()
		{
			return false;
		}

		/// <summary>
		/// Indicates if Open Composite View functionality is supported.
		/// </summary>
		/// <returns>True if supported, false if not</returns>
		public bool SupportsCompositeView()
		{
			return false;
		}

		protected override bool ProcessCmdKey(ref Message msg, System.Windows.Forms.Keys keyData)
		{
			// Only the Delete key raises the flag. Every key is still passed to the base handler,
			// so the grid receives the Delete and starts the removal.
			if(	keyData == Keys.Delete)
			{
				_isDeletePress = true;
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}

		private void gridConstantsHistMapping_RecordDeleting(object sender, Syncfusion.Grouping.RecordEventArgs e)
		{
			// The prompt appears once per Delete-key press and the flag is then lowered. When
			// several records are removed, the first answer covers the rest of that press.
			if(_isDeletePress)
			{
				DialogResult delOption = BELLATORMessagBox.ShowMessage("SID_DELETE_RECORD","SID_LABEL", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				if(delOption == DialogResult.Yes)
				{
					_isRecordeDel = true;
				}
				else
				{
					_isRecordeDel = false;
				}
				_isDeletePress = false;
			}
			// A removal is cancelled whenever the last answer was No or no Yes has been given yet,
			// for example a delete that did not come through the Delete key.
			if(!_isRecordeDel)
			{
				e.Cancel = true;
			
			}
		}

		public bool PerformDirtyChk
		{
			get
			{
				return true;
			}
		}
	}
}
