/*
 * Shows the measurement systems configured for the project: two read-only text boxes hold the
 * Locale of the user-interface system and of the model system, and two read-only grids list each
 * system's definition rows. The constructor runs the designer layout, applies localized texts,
 * fetches the application object from AppDomain data and then fills the text boxes before the
 * grids. That order matters because TextBoxFilling stores MSUIID and MSCEID, and
 * BingGridConfiguredUoms filters its queries by them. Refresh repeats the same two steps, and most
 * other container members are empty or return fixed flags.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using Valnoria;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.PEAdvisor.GridUtilities;

namespace Valnoria.LightRidge.PEAdvisor.UserControls
{
	public class UserControlConfiguredUOMs : System.Windows.Forms.UserControl, Valnoria.BusinessObjects.ILRRUIContainer
	{
		#region Attributes
		private BELLATORApp _app;
		private System.Windows.Forms.TabControl _parentTabControl;
		private System.Windows.Forms.TabPage _parentTabPage;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.TextBox txtActiveModelUOM;
		private System.Windows.Forms.TextBox txtActiveUIUOM;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label lblActiveUIUOM;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.Splitter splitter2;
		private System.Windows.Forms.Panel panel4;
		private Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl gridActiveUOMSetUI;
		private Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl gridActiveUOMSetMode;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Measurement system IDs taken from the first project configuration by TextBoxFilling and
		/// used as MSID filters by BingGridConfiguredUoms; when no configuration exists they keep
		/// their previous values.
		/// </summary>
		private string MSCEID="";
		private string MSUIID="";
		#endregion

		
		#region Constructor
		public UserControlConfiguredUOMs()
		{
			InitializeComponent();
			InternationalizationUtils.GetControlText(this, null);

			//save the application object
			_app = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;

			// Both steps go through _app.DBManagerObj, so _app must be set first, and
			// TextBoxFilling must come before the grid binding so the ID fields are filled.
			TextBoxFilling();
			BingGridConfiguredUoms();
		}
		#endregion

		#region protected methods
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(components != null) 
				{
					components.Dispose();
				}
			}

			base.Dispose(disposing);
		}
		#endregion

		#region Designer Code
		private void InitializeComponent()
		{
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.panel2 = new System.Windows.Forms.Panel();
			this.panel4 = new System.Windows.Forms.Panel();
			this.gridActiveUOMSetMode = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
			this.splitter2 = new System.Windows.Forms.Splitter();
			this.panel3 = new System.Windows.Forms.Panel();
			this.gridActiveUOMSetUI = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.panel1 = new System.Windows.Forms.Panel();
			this.txtActiveModelUOM = new System.Windows.Forms.TextBox();
			this.txtActiveUIUOM = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.lblActiveUIUOM = new System.Windows.Forms.Label();
			this.groupBox1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.panel4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridActiveUOMSetMode)).BeginInit();
			this.panel3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridActiveUOMSetUI)).BeginInit();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.panel2);
			this.groupBox1.Controls.Add(this.splitter1);
			this.groupBox1.Controls.Add(this.panel1);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(1072, 608);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.panel4);
			this.panel2.Controls.Add(this.splitter2);
			this.panel2.Controls.Add(this.panel3);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(3, 107);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(1066, 498);
			this.panel2.TabIndex = 2;
			// 
			// panel4
			// 
			this.panel4.Controls.Add(this.gridActiveUOMSetMode);
			this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel4.Location = new System.Drawing.Point(443, 0);
			this.panel4.Name = "panel4";
			this.panel4.Size = new System.Drawing.Size(623, 498);
			this.panel4.TabIndex = 2;
			// 
			// gridActiveUOMSetMode
			// 
			this.gridActiveUOMSetMode.Appearance.AlternateRecordFieldCell.Interior = new Syncfusion.Drawing.BrushInfo(System.Drawing.Color.LightGray);
			this.gridActiveUOMSetMode.Appearance.AnyRecordFieldCell.Interior = new Syncfusion.Drawing.BrushInfo(System.Drawing.Color.LightGray);
			this.gridActiveUOMSetMode.BackColor = System.Drawing.Color.LightGray;
			this.gridActiveUOMSetMode.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridActiveUOMSetMode.Location = new System.Drawing.Point(0, 0);
			this.gridActiveUOMSetMode.Name = "gridActiveUOMSetMode";
			this.gridActiveUOMSetMode.Size = new System.Drawing.Size(623, 498);
			this.gridActiveUOMSetMode.TabIndex = 1;
			this.gridActiveUOMSetMode.TableDescriptor.AllowEdit = false;
			this.gridActiveUOMSetMode.TableDescriptor.AllowNew = false;
			this.gridActiveUOMSetMode.TableDescriptor.AllowRemove = false;
			this.gridActiveUOMSetMode.Text = "gridGroupingControl1";
			this.gridActiveUOMSetMode.TopLevelGroupOptions.CaptionText = "Configured UOMs for Model: {RecordCount} Items";
			this.gridActiveUOMSetMode.TopLevelGroupOptions.IsExpandedInitialValue = true;
			this.gridActiveUOMSetMode.TopLevelGroupOptions.ShowAddNewRecordBeforeDetails = false;
			this.gridActiveUOMSetMode.TopLevelGroupOptions.ShowCaptionPlusMinus = false;
			this.gridActiveUOMSetMode.TopLevelGroupOptions.ShowColumnHeaders = true;
			this.gridActiveUOMSetMode.VersionInfo = "3.301.0.0";
			this.gridActiveUOMSetMode.TableControlCurrentCellShowingDropDown += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlCurrentCellShowingDropDownEventHandler(this.gridActiveUOMSetMode_TableControlCurrentCellShowingDropDown);
			this.gridActiveUOMSetMode.TableControlCellClick += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlCellClickEventHandler(this.gridActiveUOMSetMode_TableControlCellClick);
			// 
			// splitter2
			// 
			this.splitter2.Location = new System.Drawing.Point(440, 0);
			this.splitter2.Name = "splitter2";
			this.splitter2.Size = new System.Drawing.Size(3, 498);
			this.splitter2.TabIndex = 1;
			this.splitter2.TabStop = false;
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.gridActiveUOMSetUI);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Left;
			this.panel3.Location = new System.Drawing.Point(0, 0);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(440, 498);
			this.panel3.TabIndex = 0;
			// 
			// gridActiveUOMSetUI
			// 
			this.gridActiveUOMSetUI.Appearance.AlternateRecordFieldCell.Interior = new Syncfusion.Drawing.BrushInfo(System.Drawing.Color.LightGray);
			this.gridActiveUOMSetUI.Appearance.AnyRecordFieldCell.Interior = new Syncfusion.Drawing.BrushInfo(System.Drawing.Color.LightGray);
			this.gridActiveUOMSetUI.BackColor = System.Drawing.Color.LightGray;
			this.gridActiveUOMSetUI.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridActiveUOMSetUI.Location = new System.Drawing.Point(0, 0);
			this.gridActiveUOMSetUI.Name = "gridActiveUOMSetUI";
			this.gridActiveUOMSetUI.Size = new System.Drawing.Size(440, 498);
			this.gridActiveUOMSetUI.TabIndex = 1;
			this.gridActiveUOMSetUI.TableDescriptor.AllowEdit = false;
			this.gridActiveUOMSetUI.TableDescriptor.AllowNew = false;
			this.gridActiveUOMSetUI.TableDescriptor.AllowRemove = false;
			this.gridActiveUOMSetUI.Text = "gridGroupingControl1";
			this.gridActiveUOMSetUI.TopLevelGroupOptions.CaptionText = "Configured UOMs for User Interface: {RecordCount} Items";
			this.gridActiveUOMSetUI.TopLevelGroupOptions.IsExpandedInitialValue = true;
			this.gridActiveUOMSetUI.TopLevelGroupOptions.ShowAddNewRecordBeforeDetails = false;
			this.gridActiveUOMSetUI.TopLevelGroupOptions.ShowCaptionPlusMinus = false;
			this.gridActiveUOMSetUI.TopLevelGroupOptions.ShowColumnHeaders = true;
			this.gridActiveUOMSetUI.VersionInfo = "3.301.0.0";
			this.gridActiveUOMSetUI.TableControlCurrentCellShowingDropDown += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlCurrentCellShowingDropDownEventHandler(this.gridActiveUOMSetUI_TableControlCurrentCellShowingDropDown);
			this.gridActiveUOMSetUI.TableControlCellClick += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlCellClickEventHandler(this.gridActiveUOMSetUI_TableControlCellClick);
			// 
			// splitter1
			// 
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitter1.Location = new System.Drawing.Point(3, 104);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(1066, 3);
			this.splitter1.TabIndex = 1;
			this.splitter1.TabStop = false;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.txtActiveModelUOM);
			this.panel1.Controls.Add(this.txtActiveUIUOM);
			this.panel1.Controls.Add(this.label2);
			this.panel1.Controls.Add(this.lblActiveUIUOM);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(3, 16);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(1066, 88);
			this.panel1.TabIndex = 0;
			// 
			// txtActiveModelUOM
			// 
			this.txtActiveModelUOM.Location = new System.Drawing.Point(440, 56);
			this.txtActiveModelUOM.Name = "txtActiveModelUOM";
			this.txtActiveModelUOM.ReadOnly = true;
			this.txtActiveModelUOM.Size = new System.Drawing.Size(168, 20);
			this.txtActiveModelUOM.TabIndex = 7;
			// 
			// txtActiveUIUOM
			// 
			this.txtActiveUIUOM.Location = new System.Drawing.Point(440, 16);
			this.txtActiveUIUOM.Name = "txtActiveUIUOM";
			this.txtActiveUIUOM.ReadOnly = true;
			this.txtActiveUIUOM.Size = new System.Drawing.Size(168, 20);
			this.txtActiveUIUOM.TabIndex = 6;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(112, 56);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(0, 13);
			this.label2.TabIndex = 5;
			this.label2.Tag = "SID_ACTIVEUOMSETMODEL";
			// 
			// lblActiveUIUOM
			// 
			this.lblActiveUIUOM.AutoSize = true;
			this.lblActiveUIUOM.Location = new System.Drawing.Point(112, 16);
			this.lblActiveUIUOM.Name = "lblActiveUIUOM";
			this.lblActiveUIUOM.Size = new System.Drawing.Size(0, 13);
			this.lblActiveUIUOM.TabIndex = 4;
			this.lblActiveUIUOM.Tag = "SID_ACTIVEUOMSETUI";
			// 
			// UserControlConfiguredUOMs
			// 
			this.Controls.Add(this.groupBox1);
			this.Name = "UserControlConfiguredUOMs";
			this.Size = new System.Drawing.Size(1072, 608);
			this.Tag = "SID_CONFIGUOMS";
			this.groupBox1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.panel4.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridActiveUOMSetMode)).EndInit();
			this.panel3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridActiveUOMSetUI)).EndInit();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion

		#region Private methods
		/// <summary>
		/// Doubles every single quote so the value stays one literal inside the quoted SQL clauses
		/// built below, e.g. a'b becomes a''b; a null input is returned as null.
		/// </summary>
		private static string EscapeSqlValue(string value)
		{
			return value == null ? null : value.Replace("'", "''");
		}

		/// <summary>
		/// Reads every project configuration but uses only the first; with an empty result neither
		/// the ID fields nor the text boxes change.
		/// </summary>
		private void TextBoxFilling()
		{
			BELLATORProjectConfigurations _prjConfigs   = new BELLATORProjectConfigurations();
			_app.DBManagerObj.PopulateCollection(_prjConfigs,false);
			if(_prjConfigs.Count>0)
			{
				BELLATORProjectConfiguration _prjConfig=_prjConfigs[0];
				String ModelUOM="";
				String UIID="";
				// Both IDs are read here, and each lookup below is skipped when its ID is null,
				// leaving that text box empty.
				MSUIID=_prjConfig.MeasurementSystemUserInterfaceID;
				MSCEID=_prjConfig.MeasurementSystemCEID;
				BELLATORMeasurementSystem _measurementSystemUI=null;
				BELLATORMeasurementSystems _measurementSystems = new BELLATORMeasurementSystems();
				if(MSUIID!=null)
				{
					_app.DBManagerObj.PopulateCollection( _measurementSystems, false );
					_app.DBManagerObj.PopulateCollection( _measurementSystems, "  where ID='"+ EscapeSqlValue(MSUIID) +"'");
					_measurementSystemUI=_measurementSystems[0];
					UIID=_measurementSystemUI.Locale;
					// The same collection instance is refreshed here and then reused for the model
					// lookup.
					_measurementSystems.RefreshCollection();
				}		
				if(MSCEID!=null)
				{
					_app.DBManagerObj.PopulateCollection( _measurementSystems, "  where ID='"+ EscapeSqlValue(MSCEID) +"'");
					BELLATORMeasurementSystem _measurementSystemModel=_measurementSystems[0];
					ModelUOM=_measurementSystemModel.Locale;
					_measurementSystems.RefreshCollection();
				}			

				// The boxes show each system's Locale.
				txtActiveUIUOM.Text = UIID;
				txtActiveModelUOM.Text = ModelUOM;
			}
		}

		/// <summary>
		/// Binds each grid to the definitions whose MSID matches one of the stored IDs, UI system
		/// on the left grid and model system on the right. For each grid the collection is
		/// registered as the "ParentTable" source list, columns are built from the item type, the
		/// first two columns get their cell buttons hidden, and then the data source, column widths
		/// and selection mode are set. Layout is suspended around each block so the changes are
		/// applied together.
		/// </summary>
		private void BingGridConfiguredUoms()
		{
			BELLATORMeasurementSystemDefinitions _MSUIDs= new BELLATORMeasurementSystemDefinitions();
			_app.DBManagerObj.PopulateCollection(_MSUIDs," where MSID='"+EscapeSqlValue(MSUIID)+"' ",false);
			Hashtable customHashTableUI = new Hashtable();
			gridActiveUOMSetUI.SuspendLayout();
			gridActiveUOMSetUI.Engine.SourceListSet.Add("ParentTable",_MSUIDs);
			SyncGridUtilities.InitializeGridColumns(gridActiveUOMSetUI,gridActiveUOMSetUI.TableDescriptor,_MSUIDs.ItemType,null);
			((GridStyleInfo)gridActiveUOMSetUI.TableDescriptor.Columns[0].Appearance.AnyRecordFieldCell).ShowButtons =GridShowButtons.Hide;
			((GridStyleInfo)gridActiveUOMSetUI.TableDescriptor.Columns[1].Appearance.AnyRecordFieldCell).ShowButtons =GridShowButtons.Hide;
			gridActiveUOMSetUI.DataSource=_MSUIDs;
			// Widths are keyed by property name; the UI grid uses 80 and 75 while the model grid
			// below uses 95 and 85 for the same two columns.
			customHashTableUI.Add( "UOMTypeID", 80 );
			customHashTableUI.Add( "UOMID",    75 );
			SyncGridUtilities.InitializeGridColumnsWidth(gridActiveUOMSetUI,customHashTableUI);
			gridActiveUOMSetUI.TableOptions.AllowSelection=GridSelectionFlags.Any;
			gridActiveUOMSetUI.ResumeLayout(false);

			BELLATORMeasurementSystemDefinitions _MSModeIDs= new BELLATORMeasurementSystemDefinitions();
			_app.DBManagerObj.PopulateCollection(_MSModeIDs," where MSID='"+EscapeSqlValue(MSCEID)+"' ",false);
			Hashtable customHashTableMode = new Hashtable();
			gridActiveUOMSetMode.SuspendLayout();
			gridActiveUOMSetMode.Engine.SourceListSet.Add("ParentTable",_MSModeIDs);
			SyncGridUtilities.InitializeGridColumns(gridActiveUOMSetMode,gridActiveUOMSetMode.TableDescriptor,_MSModeIDs.ItemType,null);
			((GridStyleInfo)gridActiveUOMSetMode.TableDescriptor.Columns[0].Appearance.AnyRecordFieldCell).ShowButtons =GridShowButtons.Hide;
			((GridStyleInfo)gridActiveUOMSetMode.TableDescriptor.Columns[1].Appearance.AnyRecordFieldCell).ShowButtons =GridShowButtons.Hide;
			gridActiveUOMSetMode.DataSource=_MSModeIDs;
			customHashTableMode.Add( "UOMTypeID", 95 );
			customHashTableMode.Add( "UOMID",    85 );
			SyncGridUtilities.InitializeGridColumnsWidth(gridActiveUOMSetMode,customHashTableMode);
			gridActiveUOMSetMode.TableOptions.AllowSelection=GridSelectionFlags.Any;
			gridActiveUOMSetMode.ResumeLayout(false);


		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Reloads both the IDs and the grids in the same order as the constructor.
		/// </summary>
		public void Refresh()
		{
			TextBoxFilling();
			BingGridConfiguredUoms();
		}

		/// <summary>
		/// From here on the members fill the container contract; the empty ones do nothing when the
		/// host calls them, and each Supports method returns a fixed value.
		/// </summary>
		public void Save() //Do Nothing
		{

		}

		public void CopyMasterProperties()
		{

		}

		public void Paste() 
		{

		}
		public void Copy() 
		{

		}
		/// <summary>
		/// Prints each grid whose current cell is active; the checks are independent, so both grids
		/// can print in one call and neither prints when no cell is active.
		/// </summary>
		public void Print()
		{
			if (gridActiveUOMSetMode.TableControl.CurrentCell.IsActive)
			{
				GridGroupingPrint _objGridGroupingPrint = new GridGroupingPrint();
				_objGridGroupingPrint.PrintData(gridActiveUOMSetMode,false);
			}
			
			if (gridActiveUOMSetUI.TableControl.CurrentCell.IsActive)
			{
				GridGroupingPrint _objGridGroupingPrint = new GridGroupingPrint();
				_objGridGroupingPrint.PrintData(gridActiveUOMSetUI,false);
			}

		}

		public void Delete()
		{

		}

		public void ArrangeColumns()
		{

		}

		public void ClearFilter()
		{
		}

		public void ImportToExcel()
		{
			
		}
		public bool SupportsSelectionPaste()
		{
			return true;
		}
		public void SelectionPaste()
		{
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

		public bool SupportsCopy()
		{
			return false;
		}
		public bool SupportsPaste()
		{
			return true;
		}
		public bool SupportsExport()
		{
			return true;
		}
		public bool SupportsSave()
		{
			return true;
		}
		public bool SupportsRefresh()
		{
			return true;
		}
		public bool SupportsDelete()
		{
			return false;
		}
		public bool SupportsPrint()
		{
			return true;
		}
		public bool SupportsArrangeColumns()
		{
			return false;
		}
		public bool SupportsClearFilter()
		{
			return true;
		}
		public bool SupportsMasterPropertiesCopy()
		{
			return false;
		}
		public bool SupportsInsertNewRows()
		{
			return true;
		}
		public bool SupportsImportToExcel()
		{
			return true;
		}
		public bool SupportsLevel()
		{
			return false;
		}
		public void InsertNewRows()
		{

		}

		public void Export()
		{
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// Stored for the host; nothing in this control reads either parent property.
		/// </summary>
		public System.Windows.Forms.TabControl ParentTabControl
		{
			get
			{
				return _parentTabControl;
			}
			set
			{
				_parentTabControl = value;
			}
		}

		public System.Windows.Forms.TabPage ParentTabPage
		{
			get
			{
				return _parentTabPage;
			}
			set
			{
				_parentTabPage = value;
			}
		}
		#endregion

		#region Private Event Handlers
		private void gridActiveUOMSetUI_TableControlCellClick(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlCellClickEventArgs e)
		{
		
		}

		private void gridActiveUOMSetMode_TableControlCellClick(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlCellClickEventArgs e)
		{
			
		}

		/// <summary>
		/// Cancelling the drop-down keeps cells from opening an editor list, matching the grids'
		/// AllowEdit, AllowNew and AllowRemove settings of false.
		/// </summary>
		private void gridActiveUOMSetUI_TableControlCurrentCellShowingDropDown(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlCurrentCellShowingDropDownEventArgs e)
		{
			e.Inner.Cancel=true;
		}

		/// <summary>
		/// Same cancellation for the model grid.
		/// </summary>
		private void gridActiveUOMSetMode_TableControlCurrentCellShowingDropDown(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlCurrentCellShowingDropDownEventArgs e)
		{
			e.Inner.Cancel=true;
		}


		#endregion		
		#region Other Methods
		/// <summary>
		/// Clears the sort on both grids regardless of which one has focus.
		/// </summary>
		public void ClearSort()
		{
			SyncGridUtilities.ClearSort(gridActiveUOMSetMode);
			SyncGridUtilities.ClearSort(gridActiveUOMSetUI);

		}

		public bool SupportsClearSort()
		{
			return true;

		}
		public void CopyUOMTypes()
		{
		}

		public bool SupportsCopyUOMTypes()
		{
			return false;
		}

		/// <summary>
		/// Same active-cell rule as Print, but passes true as PrintData's second argument.
		/// </summary>
		public void PrintPreview()
		{
			if (gridActiveUOMSetMode.TableControl.CurrentCell.IsActive)
			{
				GridGroupingPrint _objGridGroupingPrint = new GridGroupingPrint();
				_objGridGroupingPrint.PrintData(gridActiveUOMSetMode,true);
			}
			
			if (gridActiveUOMSetUI.TableControl.CurrentCell.IsActive)
			{
				GridGroupingPrint _objGridGroupingPrint = new GridGroupingPrint();
				_objGridGroupingPrint.PrintData(gridActiveUOMSetUI,true);
			}
		}

		public void ShowPropertyList()
		{
		}

		public void ShowComponentList()
		{
		}
		public bool SupportsResultsFilter()
		{
			return false;
		}

		public void LeftColMovement()
		{
		}
		public void RightColMovement()
		{
		}

		/// <summary>
		/// Calls PageSetUp on a new GridGroupingPrint instance, without referring to either grid.
		/// </summary>
		public void PageSetup()
		{
			GridGroupingPrint _objGridGroupingPrint = new GridGroupingPrint();
			_objGridGroupingPrint.PageSetUp();

		}

		public void Undo()
		{

		}
		public bool SupportsPageSetup()
		{
			return true;
		}

		public bool SupportsUndo()
		{
			return false;
		}
		public void OpenCompositeView()
		{

		}
		public void TransposeView()
		{

		}

		public void OpenQuery()
		{
		}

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

		/// <summary>
		/// Fixed at true.
		/// </summary>
		public bool PerformDirtyChk
		{
			get{return true;}
		}
		#endregion
	}
}
