/*
 * Shows the model's historian points (BELLATORHistData) in a Syncfusion grouping grid for editing,
 * and implements ILRRUIContainer so the host can drive save, refresh, delete, paste, print, export
 * and undo. The constructor caches the tags and the distinct units in use, points the shared
 * BELLATORFormulaDataStore at the points, builds the grid columns and lookups, then loads the
 * project configurations, measurement system definitions and levels that the grid events read
 * later. Grid events keep the unit fields consistent: picking a UOM type derives the model and
 * interface units, and picking interface units converts the shown value through ConvertUOM. Save
 * checks the changed rows, raises alerts, recreates changed formulas and commits. Refresh detaches
 * the registered cell models and style handler before it reruns the same init methods.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Syncfusion.Grouping;
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms.Grid.Grouping;


using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects.TypeEditors;
using Valnoria.LightRidge.BusinessObjects.Utilities;
using Valnoria.LightRidge.DashBoardControlsLibrary;
using Valnoria.LightRidge.DashBoardControlsLibrary.Controls;
using Valnoria.LightRidge.PEAdvisor.GridUtilities;
using Valnoria.Utils.HeaderDispatcher;
using Valnoria.Utils.MessageDispatcher;
using Valnoria.Utils.MessageLogger;
using Syncfusion.ComponentModel;
using Valnoria.Utils.Alert.Messages;
namespace Valnoria.LightRidge.PEAdvisor
{
	/// <summary>
	/// Summary description for DataHistorianPoints.
	/// </summary>
	public class DataHistorianPoints : System.Windows.Forms.Form ,ILRRUIContainer 
	{
		/// <summary>
		/// Win32 message id sent through SendMessage by button1_Click and button2_Click. A wParam
		/// of 0 stops the grid from repainting and 1 lets it repaint again.
		/// </summary>
		private const int WM_SETREDRAW = 11;
		/// <summary>
		/// Import of user32 SendMessage. In this class it is called only with WM_SETREDRAW on the
		/// grid's handle.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("User32", EntryPoint = "SendMessage")]
		private static extern bool SendMessage(IntPtr hWnd, int msg, int wParam, int lParam);
		/// <summary>
		/// Attached to gridHistorianData by WireGrid in the constructor.
		/// </summary>
		private GridExcelFormatter _gridExcelFormatter = new GridExcelFormatter();
		/// <summary>
		/// Set up in the constructor with the HistTagUID key column and the HistTag column of this
		/// grid.
		/// </summary>
		private DuplicateValidation _duplicateChk = new DuplicateValidation();
		private System.Windows.Forms.Panel pnlHistorianData;
		private Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl gridHistorianData;
		private System.Windows.Forms.ContextMenu gridContext;
		private BELLATORHistDataUserAndTimes _objHistDatas;
		/// <summary>
		/// Set by the host through the ParentTabControl property. No code in this class reads it.
		/// </summary>
		private System.Windows.Forms.TabControl _parentTabControl;
		private System.Windows.Forms.TabPage _parentTabPage;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.RadioButton rdDefaultToInterfaceUOM;
		private System.Windows.Forms.RadioButton rdDefaultToModelUOM;
		private System.Windows.Forms.GroupBox groupBoxUOMs;
		private System.Windows.Forms.ToolTip toolTip2;
		private System.Windows.Forms.ToolTip toolTip1;
		/// <summary>
		/// Distinct UOM objects used as HistUnits across all points. They are gathered once in the
		/// constructor and serve as the HistUnits filter bar list. Refresh reuses them and does not
		/// gather them again.
		/// </summary>
		private LRRUOMs histUoms = new LRRUOMs();
		/// <summary>
		/// Distinct UOM objects used as InterfaceUnits, gathered the same way. They feed the
		/// InterfaceUnits filter bar drop-down.
		/// </summary>
		private LRRUOMs interFaceUoms = new LRRUOMs();
		/// <summary>
		/// Distinct UOM objects used as ModelUOM, gathered the same way. They feed the ModelUOM
		/// filter bar drop-down.
		/// </summary>
		private LRRUOMs modelUoms = new LRRUOMs();
		/// <summary>
		/// Application object read from AppDomain data. It provides DBManagerObj for every database
		/// load and commit, and LRRUIManagerObj for the trend windows.
		/// </summary>
		BELLATORApp _app;
		LRRUIManager bellatorUI;
		/// <summary>
		/// Holds the same collection as BELLATORModel.HistDatas. Grid edits therefore change the
		/// model's own points, and Save commits that collection's changes.
		/// </summary>
		private BELLATORHistDatas _bellatorHistData;
		/// <summary>
		/// Set to true once Save commits changed rows. Save reads it to choose between the "saved"
		/// message and the "nothing saved" message.
		/// </summary>
		private bool isSaved = false;
		/// <summary>
		/// MeasType of the record being entered. It is captured on EnterRecordCalled in the record
		/// context handler.
		/// </summary>
		private string _measType = "";
		ArrayList duplicateData = new ArrayList();
		/// <summary>
		/// Handed to the static BELLATORFormulaDataStore. Key 0 holds the points collection and key
		/// 1 holds a caption string. The constructor and every Activated event assign it.
		/// </summary>
		Hashtable bellatorFormulaHistData = new Hashtable();
		/// <summary>
		/// Last value that ConvertUOM wrote to, or restored into, the interface value fields.
		/// </summary>
		String interfaceVal = "";
		/// <summary>
		/// Loaded by InitDataSource. Every UOM-defaulting path reads index 0 as the project
		/// configuration, so at least one row must exist before a UOM type is picked or a radio
		/// button is checked.
		/// </summary>
		BELLATORProjectConfigurations _bellatorProjConfigs;
		/// <summary>
		/// Measurement system definitions. GetLocaleUOM maps a measurement system and a UOM type to
		/// a unit ID.
		/// </summary>
		BELLATORMeasurementSystemDefinitions _bellatorMeasSystemDefs;
		/// <summary>
		/// Plant levels. QueryCellStyleInfo filters this collection for each Level cell and then
		/// clears the filter.
		/// </summary>
		BELLATORLevels _levels;
		/// <summary>
		/// Tags present when the form opened, kept up to date by Save. A delete alert is raised
		/// only for a tag in this list.
		/// </summary>
		ArrayList _arrHistTags = new ArrayList();
		/// <summary>
		/// Set by ProcessCmdKey when Delete is pressed. RecordDeleting reads it to ask for
		/// confirmation once and then clears it.
		/// </summary>
		private bool _isDeletePress = false;
		/// <summary>
		/// Last answer to the delete confirmation. RecordDeleting cancels every deletion while this
		/// is false, and it starts false.
		/// </summary>
		private bool _isRecordeDel = false;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnTransPosedView;
        private System.Windows.Forms.Button btnCheckValidation;
		private System.ComponentModel.IContainer components;
		public DataHistorianPoints()
		{
			// Designer setup must run first because the code below wires handlers and helpers onto
			// gridHistorianData.
			InitializeComponent();			
			// The host must store the application object under "AppObject" before it creates this
			// form. If it is absent, _app is null and the PopulateCollection calls made during
			// init throw.
			_app = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;						
			_bellatorHistData = BELLATORModel.HistDatas;
			LRRUOM interfaceUOM, modelUOM, histUOM;			
			// One pass collects each point's tag and resolves its three unit IDs. Null or empty
			// IDs are skipped, as are IDs the model's UOMs can't resolve. The Contains check keeps
			// each UOM once, so two points with the same InterfaceUnits add a single entry.
			foreach (BELLATORHistData objHistData in _bellatorHistData)
			{
				_arrHistTags.Add(objHistData.HistTag);			

				if(objHistData.InterfaceUnits!="" && objHistData.InterfaceUnits!=null)
				{
					interfaceUOM=BELLATORModel.ChildModel.UOMs.GetUOMObjectFromID(objHistData.InterfaceUnits);
					if (interfaceUOM != null)
					{
						if (!interFaceUoms.Contains(interfaceUOM))
							interFaceUoms.Add(interfaceUOM);
					}
				}
				if( objHistData.ModelUOM!="" && objHistData.ModelUOM!=null)
				{
					modelUOM=BELLATORModel.ChildModel.UOMs.GetUOMObjectFromID(objHistData.ModelUOM);
					if (modelUOM != null)
					{
						if (!modelUoms.Contains(modelUOM))
							modelUoms.Add(modelUOM);
					}
				}
				if(objHistData.HistUnits!="" && objHistData.HistUnits!=null)
				{
					histUOM=BELLATORModel.ChildModel.UOMs.GetUOMObjectFromID(objHistData.HistUnits);
					if (histUOM != null)
					{
						if (!histUoms.Contains(histUOM))
							histUoms.Add(histUOM);
					}
				}
			}
			// The formula store is static, so it keeps whatever the last form set.
			// DataHistorianPoints_Activated reapplies these same values each time this form is
			// activated.
			bellatorFormulaHistData.Add(0,_bellatorHistData);
			bellatorFormulaHistData.Add(1,"Historian Data");
			BELLATORFormulaDataStore.DataSource = bellatorFormulaHistData;			
			BELLATORFormulaDataStore.ModeFlag=false;
			BELLATORFormulaDataStore.ShowGroupedAttributes = false;
			BELLATORFormulaDataStore.SourceLookupPropertyID=null;
			BELLATORFormulaDataStore.SourceLookupQualifierID=null;
			// The helpers are attached before the grid is given columns and its data source in
			// InitializeGridWithData.
			_gridExcelFormatter.WireGrid(gridHistorianData);
			_duplicateChk.ChkDuplicate(gridHistorianData, "HistTagUID", null, "HistTag",null, null);
			// InitializeGridWithData can run before InitDataSource because the grid setup does not
			// read the lookup collections. The handlers that use them, including
			// QueryCellStyleInfo and its _levels, fire only once the grid is shown.
			InitializeGridWithData();
			InitDataSource();
			Activated += new EventHandler(DataHistorianPoints_Activated);
			// Timings are in milliseconds. A tooltip stays up for 5 s, first appears after 1 s,
			// and reappears 0.5 s after moving to another cell.
			toolTip1.AutoPopDelay = 5000;
			toolTip1.InitialDelay = 1000;
			toolTip1.ReshowDelay = 500;

        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the designer container is disposed. It owns the two tooltips.
			if( disposing )
			{
				if(components != null)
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
			components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataHistorianPoints));
			this.pnlHistorianData = new System.Windows.Forms.Panel();
			this.gridHistorianData = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
			this.gridContext = new System.Windows.Forms.ContextMenu();
			this.panel1 = new System.Windows.Forms.Panel();
			this.groupBoxUOMs = new System.Windows.Forms.GroupBox();
			this.rdDefaultToInterfaceUOM = new System.Windows.Forms.RadioButton();
			this.rdDefaultToModelUOM = new System.Windows.Forms.RadioButton();
			this.toolTip2 = new System.Windows.Forms.ToolTip(this.components);
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.btnTransPosedView = new System.Windows.Forms.Button();
            this.btnCheckValidation = new System.Windows.Forms.Button();
            this.pnlHistorianData.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridHistorianData)).BeginInit();
			this.panel1.SuspendLayout();
			this.groupBoxUOMs.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlHistorianData
			// 
			this.pnlHistorianData.Controls.Add(this.gridHistorianData);
			this.pnlHistorianData.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlHistorianData.Location = new System.Drawing.Point(0, 32);
			this.pnlHistorianData.Name = "pnlHistorianData";
			this.pnlHistorianData.Size = new System.Drawing.Size(896, 270);
			this.pnlHistorianData.TabIndex = 19;
			// 
			// gridHistorianData
			// 
			this.gridHistorianData.BackColor = System.Drawing.SystemColors.Window;
			this.gridHistorianData.ContextMenu = this.gridContext;
			this.gridHistorianData.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridHistorianData.Location = new System.Drawing.Point(0, 0);
			this.gridHistorianData.Name = "gridHistorianData";
			this.gridHistorianData.Size = new System.Drawing.Size(896, 270);
			this.gridHistorianData.TabIndex = 18;
			this.gridHistorianData.TableDescriptor.Appearance.AddNewRecordRowHeaderCell.AllowEnter = false;
			this.gridHistorianData.TableDescriptor.TopLevelGroupOptions.IsExpandedInitialValue = true;
			this.gridHistorianData.TableDescriptor.TopLevelGroupOptions.ShowAddNewRecordAfterDetails = true;
			this.gridHistorianData.TableDescriptor.TopLevelGroupOptions.ShowAddNewRecordBeforeDetails = false;
			this.gridHistorianData.TableDescriptor.TopLevelGroupOptions.ShowCaptionPlusMinus = false;
			this.gridHistorianData.TableDescriptor.TopLevelGroupOptions.ShowColumnHeaders = true;
			this.gridHistorianData.TableDescriptor.TopLevelGroupOptions.ShowFilterBar = true;
			this.gridHistorianData.TableOptions.AllowSelection = Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Any;
			this.gridHistorianData.TableOptions.DefaultColumnWidth = 150;
			this.gridHistorianData.TableOptions.ListBoxSelectionColorOptions = Syncfusion.Windows.Forms.Grid.Grouping.GridListBoxSelectionColorOptions.None;
			this.gridHistorianData.TableOptions.ListBoxSelectionCurrentCellOptions = Syncfusion.Windows.Forms.Grid.Grouping.GridListBoxSelectionCurrentCellOptions.None;
			this.gridHistorianData.TableOptions.ListBoxSelectionMode = System.Windows.Forms.SelectionMode.None;
			this.gridHistorianData.Text = "gridGroupingControl1";
			this.gridHistorianData.ThemesEnabled = false;
			this.gridHistorianData.TopLevelGroupOptions.CaptionText = "Historian Points : {RecordCount} Items";
			this.gridHistorianData.TopLevelGroupOptions.IsExpandedInitialValue = true;
			this.gridHistorianData.TopLevelGroupOptions.ShowAddNewRecordAfterDetails = true;
			this.gridHistorianData.TopLevelGroupOptions.ShowAddNewRecordBeforeDetails = false;
			this.gridHistorianData.TopLevelGroupOptions.ShowCaptionPlusMinus = false;
			this.gridHistorianData.TopLevelGroupOptions.ShowColumnHeaders = true;
			this.gridHistorianData.TopLevelGroupOptions.ShowFilterBar = true;
			this.gridHistorianData.VersionInfo = "3.301.0.0";
			this.gridHistorianData.TableControlCurrentCellShowingDropDown += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlCurrentCellShowingDropDownEventHandler(this.gridHistorianData_TableControlCurrentCellShowingDropDown);
			this.gridHistorianData.CurrentRecordContextChange += new Syncfusion.Grouping.CurrentRecordContextChangeEventHandler(this.gridHistorianData_CurrentRecordContextChange);
			this.gridHistorianData.TableControlCurrentCellCloseDropDown += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlPopupClosedEventHandler(this.gridHistorianData_TableControlCurrentCellCloseDropDown);
			this.gridHistorianData.TableControlCellMouseHover += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlCellMouseEventHandler(this.gridHistorianData_TableControlCellMouseHover);
			this.gridHistorianData.TableControlCellClick += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlCellClickEventHandler(this.gridHistorianData_TableControlCellClick);
			this.gridHistorianData.TableControl.ActivateToolTip += new Syncfusion.Windows.Forms.Grid.GridActivateToolTipEventHandler(this.TableControl_ActivateToolTip);
			this.gridHistorianData.RecordDeleting += new Syncfusion.Grouping.RecordEventHandler(this.gridHistorianData_RecordDeleting);
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.SystemColors.ControlDark;
			this.panel1.Controls.Add(this.btnTransPosedView);
            this.panel1.Controls.Add(this.btnCheckValidation);
			this.panel1.Controls.Add(this.groupBoxUOMs);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(896, 32);
			this.panel1.TabIndex = 24;
			// 
			// groupBoxUOMs
			// 
			this.groupBoxUOMs.BackColor = System.Drawing.Color.Transparent;
			this.groupBoxUOMs.Controls.Add(this.rdDefaultToInterfaceUOM);
			this.groupBoxUOMs.Controls.Add(this.rdDefaultToModelUOM);
			this.groupBoxUOMs.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.groupBoxUOMs.Location = new System.Drawing.Point(2, -2);
			this.groupBoxUOMs.Name = "groupBoxUOMs";
			this.groupBoxUOMs.Size = new System.Drawing.Size(328, 32);
			this.groupBoxUOMs.TabIndex = 22;
			this.groupBoxUOMs.TabStop = false;
			// 
			// rdDefaultToInterfaceUOM
			// 
			this.rdDefaultToInterfaceUOM.ForeColor = System.Drawing.Color.White;
			this.rdDefaultToInterfaceUOM.Location = new System.Drawing.Point(168, 3);
			this.rdDefaultToInterfaceUOM.Name = "rdDefaultToInterfaceUOM";
			this.rdDefaultToInterfaceUOM.Size = new System.Drawing.Size(152, 24);
			this.rdDefaultToInterfaceUOM.TabIndex = 20;
			this.rdDefaultToInterfaceUOM.Tag = "SID_DEFAULT_INTERDACE_UOM";
			this.rdDefaultToInterfaceUOM.CheckedChanged += new System.EventHandler(this.rdDefaultToInterfaceUOM_CheckedChanged);
			// 
			// rdDefaultToModelUOM
			// 
			this.rdDefaultToModelUOM.ForeColor = System.Drawing.Color.White;
			this.rdDefaultToModelUOM.Location = new System.Drawing.Point(8, 3);
			this.rdDefaultToModelUOM.Name = "rdDefaultToModelUOM";
			this.rdDefaultToModelUOM.Size = new System.Drawing.Size(152, 24);
			this.rdDefaultToModelUOM.TabIndex = 21;
			this.rdDefaultToModelUOM.Tag = "SID_DEFAULT_MODEL_UOM";
			this.rdDefaultToModelUOM.CheckedChanged += new System.EventHandler(this.rdDefaultToModelUOM_CheckedChanged);
			// 
			// btnTransPosedView
			// 
			this.btnTransPosedView.Location = new System.Drawing.Point(366, 4);
			this.btnTransPosedView.Name = "btnTransPosedView";
			this.btnTransPosedView.Size = new System.Drawing.Size(75, 23);
			this.btnTransPosedView.TabIndex = 23;
			this.btnTransPosedView.Tag = "SID_TRANSPOSED";
			this.btnTransPosedView.UseVisualStyleBackColor = true;
			this.btnTransPosedView.Click += new System.EventHandler(this.btnTransPosedView_Click);
			// 
			// btnCheckValidation
			// 
			this.btnCheckValidation.Location = new System.Drawing.Point(451, 4);
			this.btnCheckValidation.Name = "btnCheckValidation";
			this.btnCheckValidation.Size = new System.Drawing.Size(75, 23);
			this.btnCheckValidation.TabIndex = 24;
			this.btnCheckValidation.Tag = "SID_CHKFORVALIDATION";
			this.btnCheckValidation.UseVisualStyleBackColor = true;
			this.btnCheckValidation.Click += new System.EventHandler(this.btnCheckValidation_Click);
			// 
			// DataHistorianPoints
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(896, 302);
			this.Controls.Add(this.pnlHistorianData);
			this.Controls.Add(this.panel1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "DataHistorianPoints";
			this.Tag = "SID_HIST_POINTS";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.pnlHistorianData.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridHistorianData)).EndInit();
			this.panel1.ResumeLayout(false);
			this.groupBoxUOMs.ResumeLayout(false);
			this.ResumeLayout(false);


		}
		#endregion

		/// <summary>
		/// Leaves only the Choose Columns item. Used when the current element is not a point with a
		/// tag.
		/// </summary>
		private void DisableContextMenuItems()
		{
			// The menu is cleared before every rebuild so that repeated popups don't pile up
			// duplicate items.
			gridContext.MenuItems.Clear();			
			gridContext.MenuItems.Add(new MenuItem(BELLATORHeaderText.GetHeaderString("SID_CHOOSE_COLUMNS"), new EventHandler(this.ChooseColumns)));
		}
		/// <summary>
		/// Full menu: choose columns, override, site component mapping, and the two trend views.
		/// Each item's caption comes from BELLATORHeaderText.
		/// </summary>
		private void EnableContextMenuItems()
		{
			gridContext.MenuItems.Clear();						
			gridContext.MenuItems.Add(new MenuItem(BELLATORHeaderText.GetHeaderString("SID_CHOOSE_COLUMNS"), new EventHandler(this.ChooseColumns)));
			gridContext.MenuItems.Add(new MenuItem(BELLATORHeaderText.GetHeaderString("SID_OVERRIDE_HIST_DATA"), new EventHandler(this.Override)));
			gridContext.MenuItems.Add(new MenuItem(BELLATORHeaderText.GetHeaderString("SID_VIEW_SITE_COMP_MAPPING"), new EventHandler(this.ViewSiteComponentProperty)));
			gridContext.MenuItems.Add(new MenuItem(BELLATORHeaderText.GetHeaderString("SID_VIEW_TREND"), new EventHandler(this.ViewTrends)));
			gridContext.MenuItems.Add(new MenuItem(BELLATORHeaderText.GetHeaderString("SID_VIEW_TREND_ALL_TUNNING_DATA"), new EventHandler(this.ViewAllTrends)));
		}

		/// <summary>
		/// Method to Initialize the grid
		/// </summary>
		private void InitializeGridWithData()
		{
			// Runs from the constructor and from Refresh. Refresh first removes the cell models
			// and the style handler that this method adds, so each run starts from a clean grid.
			gridHistorianData.SuspendLayout();

			//Initialize the grid look and Feel
			SyncGridUtilities.InitializeGridLookAndFeel(gridHistorianData);
			// The grid replaces the {RecordCount} placeholder with the live record count. Both
			// caption words are localized header strings.
			gridHistorianData.TopLevelGroupOptions.CaptionText = BELLATORHeaderText.GetHeaderString("SID_HIST_POINTS")+" {RecordCount} "+BELLATORHeaderText.GetHeaderString("SID_ITEMS");
			
			Hashtable hstSet1 = new System.Collections.Hashtable();
			Dictionary<string, SymForeignKeyFieldAttribute> _fkProperties;
			Dictionary<string, SymChildDataAttribute> _childProperties;
			// Reads attribute metadata from the collection's item type. It returns the foreign-key
			// fields and the child-data fields, each keyed by member name.
			BELLATORBusinessObjectUtilities.GetObjectInfo(_bellatorHistData.ItemType, 
				out _fkProperties, out _childProperties);
			SymForeignKeyFieldAttribute symFKAttr;
			string strMemberName;
			object oCustomColl;

			// Each foreign-key member gets a fresh instance of its collection type, filled from
			// the database, to serve as that column's lookup. Activator needs a public
			// parameterless constructor on each collection type.
			foreach(object key in _fkProperties.Keys)
			{
				strMemberName = (string)key;
				symFKAttr = _fkProperties[strMemberName];
				oCustomColl = Activator.CreateInstance(symFKAttr.CollectionType);
				_app.DBManagerObj.PopulateCollection(oCustomColl, false);
				hstSet1.Add(strMemberName, oCustomColl);
			}
			// Sourcetype offers the model's connections, which Options' Online Historian Details saves into, so a saved connection is offered at once.
			hstSet1["SourceType"] = BELLATORModel.ChildModel.OnlineAdaptorConnections;
			// The UOM type columns offer the model's UOM types, which Options' UOM Type Definition reads again at its save.
			hstSet1["UOMTypeID"] = hstSet1["HistUOMTypeID"] = BELLATORModel.ChildModel.UomTypes;
			// The unit columns show names from the model's UOMs, which Options' UOM Definition edits and saves.
			hstSet1["InterfaceUnits"] = hstSet1["HistUnits"] = BELLATORModel.ChildModel.UOMs;
			
			// Builds the columns from the item type and the lookup table. This must come before
			// the DataSource assignment and before the column edits below, which find columns by
			// name.
			SyncGridUtilities.InitializeGridColumns(gridHistorianData, _bellatorHistData.ItemType, null, hstSet1);
			gridHistorianData.DataSource = _bellatorHistData;
			// Registers the points list under "HistDatas" in the grid's source list set as well as
			// setting it as the data source.
			gridHistorianData.SourceListSet.Add("HistDatas",_bellatorHistData);
			
			// The column named SID_INTERFACEVALUE is replaced by two columns. A read-only internal
			// column keeps the raw InterfaceValue, and the familiar name now shows
			// DisplayInterfaceValue, the converted value that ConvertUOM sets.
			gridHistorianData.TableDescriptor.Columns.Remove(BELLATORHeaderText.GetHeaderString("SID_INTERFACEVALUE"));
			gridHistorianData.TableDescriptor.Columns.Add(BELLATORHeaderText.GetHeaderString("SID_INTERNAL_INTERFACEVALUE"),"InterfaceValue");
			gridHistorianData.TableDescriptor.Columns[BELLATORHeaderText.GetHeaderString("SID_INTERNAL_INTERFACEVALUE")].Appearance.AnyRecordFieldCell.ReadOnly=true;

			// The shown interface value is read-only as a whole column. It changes only through
			// ConvertUOM.
			gridHistorianData.TableDescriptor.Columns.Add(BELLATORHeaderText.GetHeaderString("SID_INTERFACEVALUE"), "DisplayInterfaceValue");
			gridHistorianData.TableDescriptor.Columns[BELLATORHeaderText.GetHeaderString("SID_INTERFACEVALUE")].ReadOnly =true;
			// ModelUOM is added by hand as a list cell over all model UOMs. It shows Name and
			// stores ID.
			gridHistorianData.TableDescriptor.Columns.Add("ModelUOM","ModelUOM");
			LRRUOMs uomCollection = BELLATORModel.ChildModel.UOMs;
			gridHistorianData.TableDescriptor.Columns["ModelUOM"].Appearance.AnyRecordFieldCell.DataSource = uomCollection ;
			gridHistorianData.TableDescriptor.Columns["ModelUOM"].HeaderText= BELLATORHeaderText.GetHeaderString("SID_MODELUOM");

			gridHistorianData.TableDescriptor.Columns["ModelUOM"].Appearance.AnyRecordFieldCell.CellType = "GridListControl";
			gridHistorianData.TableDescriptor.Columns["ModelUOM"].Appearance.AnyRecordFieldCell.DisplayMember = "Name";
			gridHistorianData.TableDescriptor.Columns["ModelUOM"].Appearance.AnyRecordFieldCell.ValueMember = "ID";
			// Model UOM cells are read-only, so only code changes them: a UOM type pick, a UOM
			// type paste, or ConvertUOM through the radio buttons.
			gridHistorianData.TableDescriptor.Columns["ModelUOM"].Appearance.AnyRecordFieldCell.ReadOnly = true;
			gridHistorianData.TableDescriptor.Columns["ModelUOM"].Appearance.AnyRecordFieldCell.ShowButtons = GridShowButtons.Show;
			gridHistorianData.TableDescriptor.Columns["ModelUOM"].Appearance.AnyRecordFieldCell.ExclusiveChoiceList = false; /// To Support Blank option

			#region ...... Color Codeing ........
			//Color Coding
			
			gridHistorianData.TableDescriptor.Columns[gridHistorianData.TableDescriptor.Columns.IndexOf("HistTag")].Appearance.AnyRecordFieldCell.BackColor = Color.FromArgb(255,255,255); ;
			// Each listed column name must already exist, because IndexOf's result is used
			// directly as the index. These columns get a white background.
			gridHistorianData.TableDescriptor.Columns[gridHistorianData.TableDescriptor.Columns.IndexOf("PlantUnit_Name")].Appearance.AnyRecordFieldCell.BackColor = Color.FromArgb(255,255,255);
			gridHistorianData.TableDescriptor.Columns[gridHistorianData.TableDescriptor.Columns.IndexOf("GeneralDesc")].Appearance.AnyRecordFieldCell.BackColor = Color.FromArgb(255,255,255);
			gridHistorianData.TableDescriptor.Columns[gridHistorianData.TableDescriptor.Columns.IndexOf("EquipTag")].Appearance.AnyRecordFieldCell.BackColor = Color.FromArgb(255,255,255);
			gridHistorianData.TableDescriptor.Columns[gridHistorianData.TableDescriptor.Columns.IndexOf("ServerID")].Appearance.AnyRecordFieldCell.BackColor = Color.FromArgb(255,255,255);
			gridHistorianData.TableDescriptor.Columns[gridHistorianData.TableDescriptor.Columns.IndexOf("HistDesc")].Appearance.AnyRecordFieldCell.BackColor = Color.FromArgb(255,255,255);
			gridHistorianData.TableDescriptor.Columns[gridHistorianData.TableDescriptor.Columns.IndexOf("DataQuality")].Appearance.AnyRecordFieldCell.BackColor = Color.FromArgb(255,255,255);
			gridHistorianData.TableDescriptor.Columns[gridHistorianData.TableDescriptor.Columns.IndexOf("MeasType")].Appearance.AnyRecordFieldCell.BackColor = Color.FromArgb(255,255,255);
			gridHistorianData.TableDescriptor.Columns[gridHistorianData.TableDescriptor.Columns.IndexOf("MeterOnOffStatusFlag")].Appearance.AnyRecordFieldCell.BackColor = Color.FromArgb(255,255,255);
			gridHistorianData.TableDescriptor.Columns[gridHistorianData.TableDescriptor.Columns.IndexOf("ComplexEquipOnOff")].Appearance.AnyRecordFieldCell.BackColor = Color.FromArgb(255,255,255);
			gridHistorianData.TableDescriptor.Columns[gridHistorianData.TableDescriptor.Columns.IndexOf("FilterSelection")].Appearance.AnyRecordFieldCell.BackColor = Color.FromArgb(255,255,255);
			gridHistorianData.TableDescriptor.Columns[gridHistorianData.TableDescriptor.Columns.IndexOf("ActiveFilterReturnValue")].Appearance.AnyRecordFieldCell.BackColor = Color.FromArgb(255,255,255);
			gridHistorianData.TableDescriptor.Columns[gridHistorianData.TableDescriptor.Columns.IndexOf("AverageValueForPeriodEntered")].Appearance.AnyRecordFieldCell.BackColor = Color.FromArgb(255,255,255);
			gridHistorianData.TableDescriptor.Columns[gridHistorianData.TableDescriptor.Columns.IndexOf("LastValidAverageValue")].Appearance.AnyRecordFieldCell.BackColor = Color.FromArgb(255,255,255);
			gridHistorianData.TableDescriptor.Columns[gridHistorianData.TableDescriptor.Columns.IndexOf("CalibrationFactor")].Appearance.AnyRecordFieldCell.BackColor = Color.FromArgb(255,255,255);
			gridHistorianData.TableDescriptor.Columns[gridHistorianData.TableDescriptor.Columns.IndexOf("StartOfPeriodValue")].Appearance.AnyRecordFieldCell.BackColor = Color.FromArgb(255,255,255);
			gridHistorianData.TableDescriptor.Columns[gridHistorianData.TableDescriptor.Columns.IndexOf("EndOfPeriodValue")].Appearance.AnyRecordFieldCell.BackColor = Color.FromArgb(255,255,255);
			gridHistorianData.TableDescriptor.Columns[gridHistorianData.TableDescriptor.Columns.IndexOf("SpotValue")].Appearance.AnyRecordFieldCell.BackColor = Color.FromArgb(255,255,255);
			gridHistorianData.TableDescriptor.Columns[gridHistorianData.TableDescriptor.Columns.IndexOf("ValidRangeLowerLimit")].Appearance.AnyRecordFieldCell.BackColor = Color.FromArgb(255,255,255);
			gridHistorianData.TableDescriptor.Columns[gridHistorianData.TableDescriptor.Columns.IndexOf("ValidRangeUpperLimit")].Appearance.AnyRecordFieldCell.BackColor = Color.FromArgb(255,255,255);
			gridHistorianData.TableDescriptor.Columns[gridHistorianData.TableDescriptor.Columns.IndexOf("OnOffThresholdLowerLimit")].Appearance.AnyRecordFieldCell.BackColor = Color.FromArgb(255,255,255);
			gridHistorianData.TableDescriptor.Columns[gridHistorianData.TableDescriptor.Columns.IndexOf("OnOffThresholdUpperLimit")].Appearance.AnyRecordFieldCell.BackColor = Color.FromArgb(255,255,255);
			gridHistorianData.TableDescriptor.Columns[gridHistorianData.TableDescriptor.Columns.IndexOf("OffConditionSubstituteValue")].Appearance.AnyRecordFieldCell.BackColor = Color.FromArgb(255, 255, 255);
			gridHistorianData.TableDescriptor.Columns[gridHistorianData.TableDescriptor.Columns.IndexOf("FinalValueWithoutOverrides")].Appearance.AnyRecordFieldCell.BackColor = Color.FromArgb(255,255,255);
			gridHistorianData.TableDescriptor.Columns[gridHistorianData.TableDescriptor.Columns.IndexOf("FormulaObj")].Appearance.AnyRecordFieldCell.BackColor = Color.FromArgb(255,255,255);
			gridHistorianData.TableDescriptor.Columns[gridHistorianData.TableDescriptor.Columns.IndexOf("TagImportanceID_Type")].Appearance.AnyRecordFieldCell.BackColor = Color.FromArgb(255,255,255);
			gridHistorianData.TableDescriptor.Columns[gridHistorianData.TableDescriptor.Columns.IndexOf("ActionsID_Type")].Appearance.AnyRecordFieldCell.BackColor = Color.FromArgb(255,255,255);
			gridHistorianData.TableDescriptor.Columns[gridHistorianData.TableDescriptor.Columns.IndexOf("StatusID_Type")].Appearance.AnyRecordFieldCell.BackColor = Color.FromArgb(255,255,255);
			gridHistorianData.TableDescriptor.Columns[gridHistorianData.TableDescriptor.Columns.IndexOf("ConditionID_Type")].Appearance.AnyRecordFieldCell.BackColor = Color.FromArgb(255,255,255);
			gridHistorianData.TableDescriptor.Columns[gridHistorianData.TableDescriptor.Columns.IndexOf("Comments")].Appearance.AnyRecordFieldCell.BackColor = Color.FromArgb(255,255,255);
			gridHistorianData.TableDescriptor.Columns[gridHistorianData.TableDescriptor.Columns.IndexOf("PreFilterUserOverride")].Appearance.AnyRecordFieldCell.BackColor = Color.FromArgb(255,255,255);
			gridHistorianData.TableDescriptor.Columns[gridHistorianData.TableDescriptor.Columns.IndexOf("HistUnits")].Appearance.AnyRecordFieldCell.BackColor = Color.FromArgb(255,255,255);
			gridHistorianData.TableDescriptor.Columns[gridHistorianData.TableDescriptor.Columns.IndexOf("HistUnitStringFromDH")].Appearance.AnyRecordFieldCell.BackColor = Color.FromArgb(255,255,255);
			gridHistorianData.TableDescriptor.Columns[gridHistorianData.TableDescriptor.Columns.IndexOf("ConversionFormulaObj")].Appearance.AnyRecordFieldCell.BackColor = Color.FromArgb(255,255,255);
			gridHistorianData.TableDescriptor.Columns[gridHistorianData.TableDescriptor.Columns.IndexOf("ErrorStatus")].Appearance.AnyRecordFieldCell.BackColor = Color.FromArgb(255,255,255);
			gridHistorianData.TableDescriptor.Columns[gridHistorianData.TableDescriptor.Columns.IndexOf("PostFilterUserOverride")].Appearance.AnyRecordFieldCell.BackColor = Color.FromArgb(255,255,255);
			gridHistorianData.TableDescriptor.Columns[gridHistorianData.TableDescriptor.Columns.IndexOf("SourceType_AdaptorName")].Appearance.AnyRecordFieldCell.BackColor = Color.FromArgb(255,255,255);

			// The UOM type, unit and interface value columns get a light green tint (204,255,204)
			// instead of white.
			gridHistorianData.TableDescriptor.Columns[gridHistorianData.TableDescriptor.Columns.IndexOf("UOMTypeID_Name")].Appearance.AnyRecordFieldCell.BackColor = Color.FromArgb(204,255,204);
			gridHistorianData.TableDescriptor.Columns[gridHistorianData.TableDescriptor.Columns.IndexOf("HistUOMTypeID_Name")].Appearance.AnyRecordFieldCell.BackColor = Color.FromArgb(204,255,204);
			gridHistorianData.TableDescriptor.Columns[gridHistorianData.TableDescriptor.Columns.IndexOf("ModelUOM")].Appearance.AnyRecordFieldCell.BackColor = Color.FromArgb(204,255,204);
			gridHistorianData.TableDescriptor.Columns[gridHistorianData.TableDescriptor.Columns.IndexOf("InterfaceUnits")].Appearance.AnyRecordFieldCell.BackColor = Color.FromArgb(204,255,204);
			gridHistorianData.TableDescriptor.Columns[gridHistorianData.TableDescriptor.Columns.IndexOf(BELLATORHeaderText.GetHeaderString("SID_INTERFACEVALUE"))].Appearance.AnyRecordFieldCell.BackColor = Color.FromArgb(204,255,204);
			gridHistorianData.TableDescriptor.Columns[gridHistorianData.TableDescriptor.Columns.IndexOf(BELLATORHeaderText.GetHeaderString("SID_INTERNAL_INTERFACEVALUE"))].Appearance.AnyRecordFieldCell.BackColor = Color.FromArgb(204,255,204);
						
			// CustomFormulaObj is set apart from the block above but gets the same white
			// background.
			gridHistorianData.TableDescriptor.Columns[gridHistorianData.TableDescriptor.Columns.IndexOf("CustomFormulaObj")].Appearance.AnyRecordFieldCell.BackColor = Color.FromArgb(255,255,255);
			
			#endregion
			// The tree cell model used for Level cells is registered once. Refresh removes it, so
			// each rebuild adds a fresh PlantLevelUserFormTreeControl.
			if(!gridHistorianData.TableModel.CellModels.ContainsKey("DropDownTree"))
			{
				gridHistorianData.TableModel.CellModels.Add("DropDownTree",new PlantLevelUserFormTreeControl(gridHistorianData.TableModel,new PlantLevelTreeControlStructure()));
			}
			// Refresh unsubscribes this handler before it calls this method again, so a single
			// subscription stays in place.
			this.gridHistorianData.QueryCellStyleInfo += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellStyleInfoEventHandler(this.gridHistorianData_QueryCellStyleInfo);
			// The popup handler picks the menu items from the current record each time the context
			// menu opens.
			gridContext.Popup +=new EventHandler(gridContext_Popup);
			gridHistorianData.ResumeLayout(false);
			#region Added For Show Units DropDown in FilterBar
			// The filter bar cell model is built on a separate GridModel. It is registered further
			// down under "DisplayMemberFilterBarCell", the cell type name that the three unit
			// columns ask for.
			GridModel model = new GridModel();
			GridTableFilterBarCellModel1 filterBarCellModel = new GridTableFilterBarCellModel1(model);
			// For the three unit columns, the filter bar drop-down lists only the UOMs that points
			// actually use, as gathered in the constructor. It shows Name and filters on ID.
			foreach (GridColumnDescriptor column in this.gridHistorianData.TableDescriptor.Columns)
			{
				if(column.MappingName=="InterfaceUnits")
				{
					column.Appearance.FilterBarCell.CellType = "DisplayMemberFilterBarCell";
					column.Appearance.FilterBarCell.DataSource=this.interFaceUoms;
					column.Appearance.FilterBarCell.DisplayMember="Name";
					column.Appearance.FilterBarCell.ValueMember="ID";
				}
				else if(column.MappingName=="HistUnits")
				{
					column.Appearance.FilterBarCell.CellType = "DisplayMemberFilterBarCell";
					column.Appearance.FilterBarCell.DataSource=this.histUoms;
					column.Appearance.FilterBarCell.DisplayMember="Name";
					column.Appearance.FilterBarCell.ValueMember="ID";
				}
				else if(column.MappingName=="ModelUOM")
				{
					column.Appearance.FilterBarCell.CellType = "DisplayMemberFilterBarCell";
					column.Appearance.FilterBarCell.DataSource=this.modelUoms;
					column.Appearance.FilterBarCell.DisplayMember="Name";
					column.Appearance.FilterBarCell.ValueMember="ID";					
					// On the model UOM filter cells, drop-down buttons show only on the current
					// row.
					column.Appearance.FilterBarCell.ShowButtons = GridShowButtons.ShowCurrentRow;
					column.Appearance.FilterBarRowHeaderCell.ShowButtons = GridShowButtons.ShowCurrentRow;
				}
			}
						
			// Guarded so the model is added only when absent. Refresh removes it before each
			// rebuild.
			if(!gridHistorianData.TableModel.CellModels.ContainsKey("DisplayMemberFilterBarCell"))
			{
				gridHistorianData.TableModel.CellModels.Add("DisplayMemberFilterBarCell",filterBarCellModel);
			}
			#endregion

			// To Support Validation
			string[,] validationCols;
			// Each row pairs a column name with a length limit of 255. Here that covers the two
			// descriptions and Comments. The pairs are handed to Validations together with the
			// grid.
			validationCols = new string[3,2];
			validationCols[0,0] = "GeneralDesc";
			validationCols[0,1] = "255";
			validationCols[1,0] = "HistDesc";
			validationCols[1,1] = "255";
			validationCols[2,0] = "Comments";
			validationCols[2,1] = "255";
			Validations validations = new Validations(gridHistorianData, validationCols);
        }
		/// <summary>
		/// To initialize the DataSource of QueryPanel
		/// </summary>
		private void InitDataSource()
		{			
			// When called from Refresh, the old collections are emptied before being replaced. The
			// three collections are then loaded again from the database.
			if(_bellatorProjConfigs != null) _bellatorProjConfigs.Clear();
			if(_bellatorMeasSystemDefs !=null) _bellatorMeasSystemDefs.Clear();
			if(_levels != null) _levels.Clear();
			_bellatorProjConfigs = new BELLATORProjectConfigurations();
			_app.DBManagerObj.PopulateCollection(_bellatorProjConfigs, false);
			_bellatorMeasSystemDefs = new BELLATORMeasurementSystemDefinitions();
			_app.DBManagerObj.PopulateCollection(_bellatorMeasSystemDefs, false);
			_levels = new BELLATORLevels();
			_app.DBManagerObj.PopulateCollection(_levels, false);
		}

		/// <summary>
		/// Doubles every single quote so the value can sit inside a '...' literal in the WHERE
		/// clauses built below. For example, O'Neil becomes O''Neil. A null value gives an empty
		/// string.
		/// </summary>
		private static string EscapeSqlValue(object value)
		{
			return value == null ? "" : value.ToString().Replace("'", "''");
		}

		/// <summary>
		/// Opens the collection editor on the TableDescriptor's "Columns" property so the user can
		/// choose the visible columns.
		/// </summary>
		private void ChooseColumns(object sender, System.EventArgs e)
		{
			_ShowGridColumnsDialog(gridHistorianData.Engine.TableDescriptor, "Columns", null, typeof(GridColumnDescriptorCollection));
		}

		/// <summary>
		/// Loads the stored override rows for the current point by HistTagUID and shows them in a
		/// modal dialog. The context menu offers this item only when the current record is a point
		/// with a tag.
		/// </summary>
		private void Override(object sender, System.EventArgs e)
		{			
			Element element = gridHistorianData.TableControl.Table.CurrentElement;
			GridRecord gridRecord = element as GridRecord;
			BELLATORHistData objHist = element.GetRecord().GetData() as BELLATORHistData;
			BELLATORHistDataUserAndTimes objHistUserAndTimes = new BELLATORHistDataUserAndTimes();
			_app.DBManagerObj.PopulateCollection(objHistUserAndTimes, " WHERE HistTagUID ='" + EscapeSqlValue(objHist.HistTagUID) + "'");
			// With no stored rows, one row is built from the point's current values so the dialog
			// has something to show.
			if (objHistUserAndTimes.Count == 0)
			{
				objHistUserAndTimes.Add(ConverHistDataToHistDataOverride(objHist));
			}

			DataHistorianPointOverrides dataHistorianPointOverrides = new DataHistorianPointOverrides(objHistUserAndTimes);

			// The dialog title gets the tag in brackets, e.g. " [TAG1]".
			dataHistorianPointOverrides.Text += (" [" + objHist.HistTag + "]");
			
			dataHistorianPointOverrides.ShowDialog(this);
		}

		private void ViewSiteComponentProperty(object sender, EventArgs e)
		{
			// Builds quoted, comma-separated ID lists of the point's mapped plain properties and
			// group properties, queries both with IN, turns the matches into labels, and shows
			// them. When nothing matches, a message is shown instead.
			try
			{
				// Gets the element from the record
				Element element = gridHistorianData.TableControl.Table.CurrentElement;
				GridRecord gridRecord = element as GridRecord;
				BELLATORHistData objHist = element.GetRecord().GetData() as BELLATORHistData;
				BELLATORHistPropCompPropMappings objHistPropMappings = new BELLATORHistPropCompPropMappings();
				// Mappings are matched on HistPropID against the point's HistTagUID.
				_app.DBManagerObj.PopulateCollection(objHistPropMappings, " WHERE HistPropID ='" + EscapeSqlValue(objHist.HistTagUID) + "'");
				BELLATORHistData objHistOriginal = BELLATORModel.HistDatas.GetHistDataFromHistTagUID(objHist.HistTagUID);
				string strIDs = "";
				string strGroupPropIDs = "";
				foreach (BELLATORHistPropCompPropMapping hpcpm in objHistPropMappings)
				{
					if (hpcpm.SiteComponentPropID !="" && hpcpm.SiteComponentPropID != null)
					{
						// The first ID has no leading comma and each later one is added after ",".
						// So IDs A and B give "'A','B'", ready for an IN list.
						if(strIDs == "")
						{
							strIDs = "'" + EscapeSqlValue(hpcpm.SiteComponentPropID) + "'";
						}
						else
						{
							strIDs = strIDs + ",'" + EscapeSqlValue(hpcpm.SiteComponentPropID) + "'";
						}
					}

                    // The group property ID is turned into a string with SymConverter.Culture.
                    // Only non-empty IDs are added, with the same comma rule as above.
                    if (Convert.ToString(hpcpm.GroupPropertyID, SymConverter.Culture) != null && Convert.ToString(hpcpm.GroupPropertyID, SymConverter.Culture) != "")
					{
                        if (hpcpm.GroupPropertyID.ToString(SymConverter.Culture) != "")
						{
							if (strGroupPropIDs == "")
								strGroupPropIDs = "'" + EscapeSqlValue(hpcpm.GroupPropertyID) + "'";
							else
                                strGroupPropIDs = strGroupPropIDs + ",'" + EscapeSqlValue(hpcpm.GroupPropertyID) + "'";
						}
					}
				}
				BELLATORSiteComponentProperties objSiteProps = new BELLATORSiteComponentProperties();

				// A query runs only when its list has IDs, since an empty "IN ()" is not valid
				// SQL. An empty list leaves that collection empty.
				if (strIDs != "")
					_app.DBManagerObj.PopulateCollection(objSiteProps, " WHERE SiteComponentPropID IN (" + strIDs + ")");
				BELLATORSiteComponentGroupProperties objGroupSiteProps = new BELLATORSiteComponentGroupProperties();
				if (strGroupPropIDs != "")
					_app.DBManagerObj.PopulateCollection(objGroupSiteProps, " WHERE GroupPropertyID IN (" + strGroupPropIDs + ")");

				// Sets the starting capacity to the total number of plain and group matches.
				int sizearr = objGroupSiteProps.Count + objSiteProps.Count;
				System.Collections.ArrayList propnames = new System.Collections.ArrayList(sizearr);

				foreach (BELLATORSiteComponentProperty scp in objSiteProps)
				{
					// A plain property's label is its own name, paired with the name of the site
					// component that owns it.
					BELLATORSiteComponent sc = BELLATORModel.SiteComponentsObj.GetSiteComponentByID(scp.ComponentID);
                    HistorianProps hp = new HistorianProps(scp.Name.ToString(SymConverter.Culture), sc.Name);
					propnames.Add(hp);
				}
				foreach (BELLATORSiteComponentGroupProperty gsp in objGroupSiteProps)
				{
					// The group property's qualifier value is looked up with mode "1". When it has
					// no QualifierID, the label ends "[Data Array]"; otherwise the qualifier name
					// is added and the label ends "[Grouped Property]". For example, "P \ Attr
					// [Data Array]".
					BELLATORSiteGroupPropertyQualifierValue gspv = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetQualifierValueObjectForModeSiteCompAndLookUpProp(gsp.SiteComponentPropID, gsp.LookUpPropertiesID, "1");
					BELLATORSiteComponentProperty scp = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(gsp.SiteComponentPropID);
					BELLATORSiteComponent sc = BELLATORModel.SiteComponentsObj.GetSiteComponentByID(scp.ComponentID);
					string cn = "";
					if (gspv.QualifierID == null || gspv.QualifierID == "")
					{
						cn = scp.Name + " \\ " + gsp.AttributeName + " [Data Array]";
					}
					else
					{
						cn = scp.Name + " \\ " + gsp.AttributeName + " \\ " + gspv.QualifierName + " [Grouped Property]";
					}
					HistorianProps hp = new HistorianProps(cn, sc.Name);
					propnames.Add(hp);
				}
				if (propnames.Count == 0)
				{
					BELLATORMessagBox.ShowMessage("SID_MAPPEDPROPERTIES_DOESNOTEXIST", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return;
				}
				// The dialog receives the tag of the model's point found by UID, while the title
				// uses the grid record's tag.
				DataHistorianPointProperties ds = new DataHistorianPointProperties(propnames, objHistOriginal.HistTag);

				ds.Text += (" [" + objHist.HistTag + "]");				
				ds.ShowDialog(this);
			}
			catch(Exception ex)
			{
			}
		}

		private void ViewTrends(object sender, EventArgs e)
		{
			// One trend for the current tag, after the options dialog.
			ShowTrends(false);
		}

		private void ViewAllTrends(object sender, EventArgs e)
		{
			// Trend over all data for the current tag, opened without the options dialog.
			ShowTrends(true);
		}

		private void ShowTrends(bool showAll )
		{
			// The window key is "HistTrend:" or "HistTrend(All):" followed by the tag. For
			// example, tag T1 gives "HistTrend:T1". A window already open under that key is
			// refreshed and brought forward instead of being opened again.
			Element element = gridHistorianData.TableControl.Table.CurrentElement;
			GridRecord gridRecord=element as GridRecord;
			BELLATORHistData objHist = element.GetRecord().GetData() as BELLATORHistData;			
			if (objHist != null)
			{
				if (objHist.HistTag != null)
				{
					string name = "";
					if (showAll)
					{
						 name = "HistTrend(All):" + objHist.HistTag;
					}
					else
					{
						 name = "HistTrend:" + objHist.HistTag;
					}
					
					if(_app.LRRUIManagerObj._windowStore.ContainsKey(name))
					{						
						ILRRUIContainer bellatorUIContainer=_app.LRRUIManagerObj._windowStore[name] as ILRRUIContainer;
						// Goes through ILRRUIContainer.Refresh, so a container of this type
						// reloads its data rather than only repainting.
						bellatorUIContainer.Refresh();
						Form parentForm=bellatorUIContainer as Form;
						parentForm.Activate();
					}
					else
					{
						// The static tag list on HistTrends is replaced before each new window. It
						// holds the tags of the record elements the table currently shows, in
						// their display order, skipping elements without a point or tag.
						HistTrends._arrHistTags=new ArrayList();
						for (int i = 0; i < gridHistorianData.TableControl.Table.Elements.Count; i++)
						{
							if(gridHistorianData.TableControl.Table.Elements[i].IsRecord())
							{								
								BELLATORHistData hd=gridHistorianData.TableControl.Table.Elements[i].GetRecord().GetData() as BELLATORHistData;
								if ( hd!=null)
								{
									if ( hd.HistTag!=null)
									{
										HistTrends._arrHistTags.Add(hd.HistTag);
									}
								}
							}
						}
						// Window arguments: the tag, then a flag that is true only for the
						// all-data view.
						object[] obj= new object[2];
						obj[0]=objHist.HistTag;
						obj[1]=false;

						if (showAll)
						{
							obj[1]=true;
							_app.LRRUIManagerObj.ShowWindow(name, typeof(HistTrends),obj);
						}
						else
						{
							HistTrendsDialog histDialog=new HistTrendsDialog();
							// The single-trend window opens only if the options dialog returns OK.
							// Any other result leaves nothing open.
							DialogResult result = histDialog.ShowDialog(this);
							if ( result == DialogResult.OK)
							{
								_app.LRRUIManagerObj.ShowWindow(name, typeof(HistTrends),obj);
							}
						}
					}

				}
			}
		}

		/// <summary>
		/// Wraps the named property of the given instance in a TypeDescriptorContext and edits it
		/// with BELLATORGroupingCollectionEditor. A WindowsFormsEditorServiceContainer acts as the
		/// service provider, and the dialog result it records is returned.
		/// </summary>
		internal DialogResult _ShowGridColumnsDialog(object instance, string propertyName, IServiceProvider provider, Type type)
		{
			BELLATORGroupingCollectionEditor editor = new BELLATORGroupingCollectionEditor(type);
			WindowsFormsEditorServiceContainer wfsec = new WindowsFormsEditorServiceContainer(provider);
			System.ComponentModel.PropertyDescriptor prop = System.ComponentModel.TypeDescriptor.GetProperties(instance)[propertyName];
			TypeDescriptorContext tdc = new TypeDescriptorContext(instance, prop);
			tdc.ServiceProvider = wfsec;

			editor.EditValue(tdc, wfsec, prop.GetValue(instance));
			return wfsec.DialogResult;
		}

		#region Convert HistData   to HistDatauserAndtime

		/// <summary>
		/// Copies the point's tag, descriptions, values, limits, filter and override fields into a
		/// new override row. ModelUOM, UOMTypeID and the formula objects are not copied.
		/// </summary>
		private BELLATORHistDataUserAndTime ConverHistDataToHistDataOverride(BELLATORHistData objHist)
		{
			BELLATORHistDataUserAndTime histData = new BELLATORHistDataUserAndTime();
			histData.HistTagUID = objHist.HistTagUID;
			histData.HistTag  =objHist.HistTag;
			histData.GeneralDesc =objHist.GeneralDesc;
			histData.EquipTag =objHist.EquipTag;
			histData.PropertyID =objHist.PropertyID;
			histData.FinalValueWithoutOverrides =objHist.FinalValueWithoutOverrides;
			histData.InterfaceValue =objHist.InterfaceValue;
			histData.ServerID =objHist.ServerID;
			histData.HistDesc =objHist.HistDesc;
			histData.HistUnits =objHist.HistUnits;
			histData.MeasType =objHist.MeasType;
			histData.FilterSelection =objHist.FilterSelection;
			histData.ValidRangeLowerLimit =objHist.ValidRangeLowerLimit;
			histData.ValidRangeUpperLimit =objHist.ValidRangeUpperLimit;
			histData.OnOffThresholdLowerLimit =objHist.OnOffThresholdLowerLimit;
			histData.OnOffThresholdUpperLimit =objHist.OnOffThresholdUpperLimit;
			histData.OffConditionSubstituteValue =objHist.OffConditionSubstituteValue;
			histData.StartOfPeriodValue =objHist.StartOfPeriodValue;
			histData.EndOfPeriodValue =objHist.EndOfPeriodValue;
			histData.SpotValue =objHist.SpotValue;
			histData.AverageValueForPeriodEntered =objHist.AverageValueForPeriodEntered;
			histData.LastValidAverageValue =objHist.LastValidAverageValue;
			histData.DataQuality =objHist.DataQuality;
			histData.ActiveFilterReturnValue =objHist.ActiveFilterReturnValue;
			histData.MeterOnOffStatusFlag =objHist.MeterOnOffStatusFlag;
			histData.ComplexEquipOnOff =objHist.ComplexEquipOnOff;
			histData.CalibrationFactor =objHist.CalibrationFactor;
			histData.PreFilterUserOverride =objHist.PreFilterUserOverride;
			histData.InterfaceUnits =objHist.InterfaceUnits;
			histData.PostFilterUserOverride =objHist.PostFilterUserOverride;
			histData.Comments =objHist.Comments;
			return histData;
		}
		#endregion

		/// <summary>
		/// Clears the IsUCF flag on the shared conversion formula store. It runs on activation and
		/// on each record entry.
		/// </summary>
		private void SetConversionFormualDataStore()
		{
			LRRUCFDataStore.IsUCF = false; ;
		}

		#region Save Methods

		/// <summary>
		/// Method To Save the Changed Inventory Data
		/// </summary>
		public void Save()
		{
			// To Just End the EditMode
			gridHistorianData.Table.EndEdit();
			// The Table.EndEdit call before this commits any cell still in edit, so its value is
			// included in GetChanges.
			BELLATORHistDatas objChangedData = _bellatorHistData.GetChanges();
			ArrayList strError = new ArrayList();
			if (objChangedData.Count > 0)
			{
				for(int i=0; i<objChangedData.Count; i++)
				{
					BELLATORHistData ld = objChangedData[i];
					// A blank or whitespace tag on any changed row stops the whole save, with a
					// message, before anything is committed.
					if(ld.HistTag == null || ld.HistTag.Trim() == "")
					{
						BELLATORMessagBox.ShowMessage("SID_HISTDATA_NULL", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Hand);
						return;
					}
					// Missing mandatory fields don't stop the save. Each affected row is listed
					// once, one warning box is shown, and every entry is logged, e.g. "T1 without
					// some mandatory field(s) like CalibrationFactor : ServerID".
					string msg = CheackForValidation(ld);
					if(msg != "")
					{
						string s = ld.HistTag + " without some mandatory field(s) like " + msg;
						if(!strError.Contains(s))
							strError.Add(s);
					}
				}
				if(strError.Count > 0)
				{
					DialogResult result = BELLATORMessagBox.ShowMessage("SID_UOMTYPENULL_HISTDATA", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					foreach(string s in strError)
					{
						Logger.LogMessage(typeof(DataHistorianPoints), s, Logger.Level.WARNING);
					}				
				}		
				// Alerts for tag changes. A delete alerts only if the tag was known, and then the
				// tag leaves the list. An add always alerts, and the tag joins the list if it is
				// absent.
				for (int j=0; j<objChangedData.Count; j++)
				{
					BELLATORHistData ld = objChangedData[j];
					if ( ld.ObjectState==Valnoria.Globals.Enums.DBOperation.Delete)
					{
						if ( _arrHistTags.Contains(ld.HistTag))
						{
							MessagingClient.RaiseAlert("Hist tag: '" + ld.HistTag + "' deleted.");
							_arrHistTags.Remove(ld.HistTag);
						}						
					}
					if(ld.ObjectState == Valnoria.Globals.Enums.DBOperation.Add)
					{
						MessagingClient.RaiseAlert("New hist tag: '" + ld.HistTag + "' added.");
						if ( !_arrHistTags.Contains(ld.HistTag))
							_arrHistTags.Add(ld.HistTag);
					}
				}
				LRRPESteamFormulas objPESteamChanges;
				// Pending PE steam formula changes are committed and reloaded before the points
				// are processed.
				objPESteamChanges=BELLATORModel.PESteamFormulaObj.GetChanges();
				if (objPESteamChanges.Count > 0)
				{
					_app.DBManagerObj.CommitCollection(objPESteamChanges);
					BELLATORModel.PESteamFormulaObj.RefreshCollection();
				}

				// For each changed point whose updated columns include "Formula", the model's
				// point is found by UID and its formula is handled. A live formula is committed as
				// a delete, then the same object is flipped to Add with every parameter set to Add
				// and attached back to the point, which is committed.
				for (int i=0;i<objChangedData.Count;i++)
				{
					BELLATORHistData objHistData = objChangedData[i]; 
					BELLATORHistData drgRow = BELLATORModel.HistDatas.GetHistDataFromHistTagUID(objHistData.HistTagUID);
					if (drgRow.ArrListUpdatedColNames.Contains("Formula"))
					{
						BELLATORFormula objFormula = drgRow.FormulaObj;
						if (objFormula != null)
						{
							if (objFormula.ObjectState != Valnoria.Globals.Enums.DBOperation.Delete)
							{
								BELLATORFormula newObjFormula = new BELLATORFormula();
								BELLATORFormulaParams prms = new BELLATORFormulaParams();
								prms = objFormula.Params;
								newObjFormula = objFormula;
								objFormula.ObjectState = Valnoria.Globals.Enums.DBOperation.Delete;
								BELLATORModel.FormulasObj.Remove(objFormula);
								_app.DBManagerObj.CommitObject(objFormula);
								newObjFormula.ObjectState = Valnoria.Globals.Enums.DBOperation.Add;
								foreach	(BELLATORFormulaParam param in prms)
								{
									param.ObjectState = Valnoria.Globals.Enums.DBOperation.Add;
								}
								newObjFormula.Params = prms;
								drgRow.FormulaObj = newObjFormula;
								drgRow.FormulaID = newObjFormula.ID;
								_app.DBManagerObj.CommitObject(drgRow);
							}
							else
							{
								// A formula already marked for delete is removed from the model
								// and committed. The point then gets an empty BELLATORFormula and
								// is committed.
								objFormula.ObjectState = Valnoria.Globals.Enums.DBOperation.Delete;
								BELLATORModel.FormulasObj.Remove(objFormula);
								_app.DBManagerObj.CommitObject(objFormula);
								BELLATORFormula frmla = new BELLATORFormula();
								drgRow.FormulaObj = frmla;
								_app.DBManagerObj.CommitObject(drgRow);
								drgRow.FormulaID = ""; 
							}
						}
					}
				}
				// All changed points are committed in one call after their formulas have been
				// handled.
				_app.DBManagerObj.CommitCollection(objChangedData);
				isSaved = true;
			}
			// The model's points are reloaded even when nothing changed.
			BELLATORModel.HistDatas.RefreshCollection();
			// Errors are read from the changed-rows collection after commit.
			if (objChangedData.HasError)
			{
				BELLATORMessagBox.ShowMessage("SID_SAVE_WITHERROR", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			else
			{
				if (!isSaved)
				{
					BELLATORMessagBox.ShowMessage("SID_NODATASAVED",true);
				}
				else
				{
					// Grid settings are saved before the alerts and applied again after the
					// changed-records list entry for this form's title is removed.
					ApplicationPersistanceUtil.SaveGridSettings(gridHistorianData, this, this.Tag);
					// Each changed calibration factor or filter override gives its own info alert.
					// If any of the three changed, CalibrationFactorChanged is sent once with all
					// three current values.
					for(int i=0; i<objChangedData.Count; i++)
					{
						BELLATORHistData histData=objChangedData[i];
						if(histData.ArrListUpdatedColNames.Contains("CalibrationFactor"))
						{
							BELLATORAlert.AddAlert(Valnoria.Globals.Enums.MessageType.INFORMATION,"Calibration factor changed for hist tag " + histData.HistTag);
						}
						if(histData.ArrListUpdatedColNames.Contains("PreFilterUserOverride"))
						{
							BELLATORAlert.AddAlert(Valnoria.Globals.Enums.MessageType.INFORMATION,"Pre Filter User Override changed for hist tag " + histData.HistTag);
						}
						if(histData.ArrListUpdatedColNames.Contains("PostFilterUserOverride"))
						{
							BELLATORAlert.AddAlert(Valnoria.Globals.Enums.MessageType.INFORMATION,"Post Filter User Override changed for hist tag " + histData.HistTag);
						}

						if(histData.ArrListUpdatedColNames.Contains("CalibrationFactor") || histData.ArrListUpdatedColNames.Contains("PreFilterUserOverride") || histData.ArrListUpdatedColNames.Contains("PostFilterUserOverride"))
							MessagingClient.CalibrationFactorChanged(histData.HistTag, histData.CalibrationFactor, histData.PreFilterUserOverride, histData.PostFilterUserOverride);
					}
					
					// To Remove contents from arraylist
					GridChangedRecordLists.GetInstance().Remove(this.Text);

					ApplicationPersistanceUtil.ApplyGridSettings(gridHistorianData, this, this.Tag);

					BELLATORMessagBox.ShowMessage("SID_SAVEDINFO",true);
				}
			}
		}

		/// <summary>
		/// Returns the missing mandatory fields joined by " : ", or "" when none are missing. Only
		/// CalibrationFactor has no leading separator. So missing CalibrationFactor and ServerID
		/// gives "CalibrationFactor : ServerID", while missing MeasType alone gives " : MeasType".
		/// </summary>
		private string CheackForValidation(BELLATORHistData lhd)
		{
			string message = "";
			if (lhd.CalibrationFactor == null || lhd.CalibrationFactor == "")
			{
				message = "CalibrationFactor" ;
			}			
			if (lhd.MeasType == null ||  lhd.MeasType == "")
			{
				message += " : MeasType";
			}			
			if (lhd.OffConditionSubstituteValue == null || lhd.OffConditionSubstituteValue == "")
			{
				message += " : OffConditionSubstituteValue";
			}			
			if (lhd.OnOffThresholdLowerLimit == null || lhd.OnOffThresholdLowerLimit == "")
			{
				message += " : OnOffThresholdLowerLimit";
			}			
			if (lhd.OnOffThresholdUpperLimit == null || lhd.OnOffThresholdUpperLimit == "")
			{
				message +=  " : OnOffThresholdUpperLimit";
			}			
			if (lhd.PlantUnit == null || lhd.PlantUnit == "")
			{
				message += " : PlantUnit";
			}
			if (lhd.ServerID == null || lhd.ServerID == "")
			{
				message += " : ServerID";
			}
			if (lhd.ValidRangeLowerLimit == null || lhd.ValidRangeLowerLimit == "")
			{
				message += " : ValidRangeLowerLimit";
			}			
			if (lhd.ValidRangeUpperLimit == null || lhd.ValidRangeUpperLimit == "")
			{
				message += " : ValidRangeUpperLimit";
			}
			if(lhd.UOMTypeID == null || lhd.UOMTypeID == "")
			{
				message += " : UomType";
			}
			// Interface units are required only when the UOM type resolves, is not EVV, and has at
			// least one UOM defined.
			if (lhd.UOMTypeID != null && lhd.UOMTypeID != "")
			{
				LRRUOMType uomType = BELLATORModel.ChildModel.UomTypes.GetUOMTypeObjectFromID(lhd.UOMTypeID);
				if (uomType != null)
				{
					if (!uomType.IsEVV)
					{
						LRRUOMs objUOMs = BELLATORModel.ChildModel.GetUOMsFromUOMTypeID(uomType.UOMTypeID);
						if (objUOMs.Count > 0)
						{
							if (lhd.InterfaceUnits == null || lhd.InterfaceUnits.Trim() == "")
							{
								message += " : InterfaceUnits";
							}
						}
					}
				}
			}
			return message;
		}

		#endregion

		#region IFileOperation Members

		/// <summary>
		/// Reloads the points, removes the tree and filter bar cell models and the style handler,
		/// clears the table relations, reloads the lookups, then rebuilds the grid. Undo and the
		/// trend window reuse path also end up here.
		/// </summary>
		public void Refresh()
		{			
			_bellatorHistData.RefreshCollection();
			gridHistorianData.TableModel.CellModels.Remove("DropDownTree");
			if(gridHistorianData.TableModel.CellModels.ContainsKey("DisplayMemberFilterBarCell"))
			{
				gridHistorianData.TableModel.CellModels.Remove("DisplayMemberFilterBarCell");
			}
			gridHistorianData.TableDescriptor.Relations.Clear();
			gridHistorianData.QueryCellStyleInfo -= new Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellStyleInfoEventHandler(this.gridHistorianData_QueryCellStyleInfo);
			InitDataSource();
			InitializeGridWithData();
		}

		/// <summary>
		/// The Supports* methods are capability flags that the host reads to enable or disable its
		/// commands for this form.
		/// </summary>
		public bool SupportsMasterPropertiesCopy()
		{
			return false;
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

		public void Print()
		{
			// Printing needs an active current cell. The second argument is false here and true in
			// PrintPreview.
			if(gridHistorianData.TableControl.CurrentCell.IsActive)
			{
				GridGroupingPrint gridGroupingPrint = new GridGroupingPrint();			
				gridGroupingPrint.PrintData(gridHistorianData ,false);
			}
		}

		public void Delete()
		{
			// Deletions go through the grid, so RecordDeleting still decides whether each record
			// is removed.
			SyncGridUtilities.DeleteRecords(gridHistorianData);
		}

		public void ArrangeColumns()
		{
		}
		
		public void ClearFilter()
		{
			// Filtering, sorting and import are handled by SyncGridUtilities on this grid.
			SyncGridUtilities.ClearFilter(gridHistorianData);
		}

		public void ImportToExcel()
		{
			SyncGridUtilities.ImportFromExcel(gridHistorianData);
		}

		public void Export()
		{
			// Export also needs an active current cell. Otherwise a localized error message is
			// shown.
			if (gridHistorianData.TableControl.CurrentCell.IsActive)
			{
				ExportToExcel export = new ExportToExcel(gridHistorianData);
				export.ShowDialog(this);
			}
			else
				MessageBox.Show(this,BELLATORHeaderText.GetHeaderString("SID_EXPORT_ERROR"));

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
			return true;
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
			return true;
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

		public bool SupportsInsertNewRows()
		{
			return false;
		}

		public bool SupportsImportToExcel()
		{
			return true;
		}

		#endregion

		#region ILRRUIContainer Members


		public bool SupportsSelectionPaste()
		{
			return true;
		}

		public bool SupportsLevel()
		{
			return false;
		}

		public void SelectionPaste()
		{
			// Paste is chosen by the header of the current cell's column: interface UOM, UOM type,
			// or anything else. Formula columns are left out. Only one cell range is handled, and
			// any error is logged.
			try
			{
				if (gridHistorianData.TableControl.CurrentCell.IsActive)
				{
					int row = gridHistorianData.TableControl.CurrentCell.RowIndex;
					int col = gridHistorianData.TableControl.CurrentCell.ColIndex;
					string ss = gridHistorianData.TableControl.Table.TableModel.GetColumnDescriptorAt(row,col).HeaderText;
					if ( ss == BELLATORHeaderText.GetHeaderString("SID_INTERFACEUOM"))
					{					
						GridRangeInfoList gridRangeInfoList = gridHistorianData.TableControl.Model.SelectedRanges;			
						if (gridRangeInfoList.Count == 1 && gridRangeInfoList.ActiveRange.IsCells)
						{
							GridRangeInfo activeRangeInfo = gridRangeInfoList.ActiveRange;					
							// For each column in the range, the top cell's value is copied down to
							// the following rows. Each target row is first converted with
							// ConvertUOM. The walk stops at the first row whose UOMTypeID differs
							// from the current record's. For example, with rows 5 to 8 and row 8
							// of another type, only rows 6 and 7 change.
							for (int y = activeRangeInfo.Left; y <= activeRangeInfo.Right; y++)
							{
								BELLATORHistData hd = (gridHistorianData.TableControl.Table.CurrentRecord as GridRecord).GetData() as BELLATORHistData;
								if ( hd != null)
								{
									string utType = hd.UOMTypeID;
									object cellValue = gridHistorianData.TableControl.Model[activeRangeInfo.Top,y].CellValue;
									for (int j = activeRangeInfo.Top + 1; j <= activeRangeInfo.Bottom; j++)
									{
										try
										{
											BELLATORHistData hdRecord = gridHistorianData.TableControl.Model.GetDisplayElementAt(j).GetData() as BELLATORHistData;
											if ( hdRecord!=null)
											{
												string targetTypeID = hdRecord.UOMTypeID;
												if ( targetTypeID == utType)
												{
													ConvertUOM(hdRecord, hdRecord.ModelUOM, cellValue.ToString());
													gridHistorianData.TableControl.Model[j,y].CellValue = cellValue;
												}
												else
													break;
											}
										}
										catch (Exception ex)
										{
											// A failing row is logged and the walk goes on to the
											// next row.
											Logger.LogMessage(typeof(SyncGridUtilities), "PasteSelection :" + ex.Message, Logger.Level.PROD_ERROR);

										}
									}
									gridHistorianData.Refresh();
								}
							}
						}
					}
					else if(ss == BELLATORHeaderText.GetHeaderString("SID_UOMTYPE"))
					{
						GridRangeInfoList gridRangeInfoList = gridHistorianData.TableControl.Model.SelectedRanges;			
						if (gridRangeInfoList.Count == 1 && gridRangeInfoList.ActiveRange.IsCells)
						{
							GridRangeInfo activeRangeInfo = gridRangeInfoList.ActiveRange;					
							// Each following row in the range gets the current record's UOMTypeID,
							// not the value of the top cell. Model and interface units are derived
							// from the measurement systems, and HistUnits and InterfaceValue are
							// cleared.
							for (int y = activeRangeInfo.Left; y <= activeRangeInfo.Right; y++)
							{
								BELLATORHistData hd = (gridHistorianData.TableControl.Table.CurrentRecord as GridRecord).GetData() as BELLATORHistData;
								if ( hd != null)
								{
									string utType = hd.UOMTypeID;
									object cellValue = gridHistorianData.TableControl.Model[activeRangeInfo.Top,y].CellValue;
									for (int j = activeRangeInfo.Top + 1; j <= activeRangeInfo.Bottom; j++)
									{
										try
										{
											BELLATORHistData hdRecord = gridHistorianData.TableControl.Model.GetDisplayElementAt(j).GetData() as BELLATORHistData;
											if ( hdRecord!=null)
											{
												if ( utType!=null)
												{
													hdRecord.UOMTypeID = utType;
													BELLATORProjectConfiguration proConfig = _bellatorProjConfigs[0];
													string modelUomID = _bellatorMeasSystemDefs.GetLocaleUOM(proConfig.MeasurementSystemCEID, utType);
													string interfaceUomID = _bellatorMeasSystemDefs.GetLocaleUOM(proConfig.MeasurementSystemUserInterfaceID, utType);
													// With no locale unit for the CE system, ModelUOM is
													// set to "" rather than null.
													if ( modelUomID !=null && modelUomID.Trim() !="")
													{
														hdRecord.ModelUOM = modelUomID;
													}
													else
													{
														hdRecord.ModelUOM = "";
													}
													hdRecord.InterfaceUnits  = interfaceUomID ;
													hdRecord.HistUnits = "";
													hdRecord.InterfaceValue="";
												}
											}
										}
										catch (Exception ex)
										{
											Logger.LogMessage(typeof(SyncGridUtilities), "PasteSelection :" + ex.Message, Logger.Level.PROD_ERROR);

										}
									}
							        gridHistorianData.Refresh();
								}
							}
						}
					}
					else
					{
						// Every other column goes through the generic paste, except the custom,
						// formula and conversion formula columns.
						if(!(ss == BELLATORHeaderText.GetHeaderString("SID_CUSTOMFORMULA") || ss == BELLATORHeaderText.GetHeaderString("SID_FORMULA") || ss == BELLATORHeaderText.GetHeaderString("SID_CONVERSIONFORMULA")))
							SyncGridUtilities.PasteSelection(gridHistorianData);
					}
				}			
			}
			catch (Exception ex)
			{
				Logger.LogMessage(typeof(SyncGridUtilities), "PasteSelection :" + ex.Message, Logger.Level.PROD_ERROR);
			}
		}

		public void InsertNewRows()
		{
		}

		public System.Windows.Forms.TabControl ParentTabControl
		{
			get
			{
				return _parentTabControl;
			}
			set
			{
				_parentTabControl=value;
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
				_parentTabPage=value;
			}
		}

		#endregion

		/// <summary>
		/// Other forms may repoint the static formula store, so it is pointed back at this form's
		/// points each time the form becomes active.
		/// </summary>
		private void DataHistorianPoints_Activated(object sender, EventArgs e)
		{
			BELLATORFormulaDataStore.DataSource = bellatorFormulaHistData;
			BELLATORFormulaDataStore.ModeFlag=false;
			BELLATORFormulaDataStore.ShowGroupedAttributes = false;
			BELLATORFormulaDataStore.SourceLookupPropertyID=null;
			BELLATORFormulaDataStore.SourceLookupQualifierID=null;
			SetConversionFormualDataStore();
		}

		private void button1_Click(object sender, EventArgs e)
		{
			// Stops the grid from repainting.
			SendMessage(gridHistorianData.Handle, WM_SETREDRAW, 0, 0);
		}

		private void button2_Click(object sender, EventArgs e)
		{
			// Lets the grid repaint again, then invalidates it and its children so they redraw at
			// once.
			SendMessage(gridHistorianData.Handle, WM_SETREDRAW, 1, 0);
			gridHistorianData.Invalidate(true);
		}

		private void gridHistorianData_TableControlCurrentCellShowingDropDown(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlCurrentCellShowingDropDownEventArgs e)
		{
			// Drop-downs shown on grid row 3 are left unchanged.
			if( e.TableControl.CurrentCell.RowIndex == 3) return ;
			GridTableModel tm = gridHistorianData.Table.TableModel;
			if(tm.GetColumnDescriptorAt(e.TableControl.CurrentCell.RowIndex, e.TableControl.CurrentCell.ColIndex)==null) return;
			// The interface unit list is narrowed to the units of the record's UOM type, sorted by
			// Name. If the record can't be read, the error is logged and the list stays as it is.
			// A message is shown when the type has no units.
			if(tm.GetColumnDescriptorAt(e.TableControl.CurrentCell.RowIndex, e.TableControl.CurrentCell.ColIndex).HeaderText == BELLATORHeaderText.GetHeaderString("SID_INTERFACEUOM"))
			{
				string utid = "";
				try
				{					
					utid = ((BELLATORHistData)e.TableControl.Table.CurrentRecord.GetData()).UOMTypeID;					
				}
				catch(Exception ex)
				{
					Logger.LogMessage(typeof(DataHistorianPoints), ex.Message, Logger.Level.PROD_ERROR);					
				}
				if(utid != null && utid != "")
				{
					LRRUOMs uomCollection = BELLATORModel.ChildModel.GetUOMsFromUOMTypeID(utid);
					// The current cell is expected to use a combo box renderer. Turning off
					// SupportsChoiceList makes the list use the new data source.
					GridComboBoxCellRenderer cb = e.TableControl.CurrentCell.Renderer as GridComboBoxCellRenderer;
					cb.ListBoxPart.DataSource = uomCollection;
					uomCollection.SortColumn = "Name";
					uomCollection.Sort();
					cb.Model.SupportsChoiceList = false;
					if(uomCollection.Count == 0)
					{
						BELLATORMessagBox.ShowMessage("SID_UOMNOTDEFINED", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Information);
					}					
				}
			}
			else if(tm.GetColumnDescriptorAt(e.TableControl.CurrentCell.RowIndex, e.TableControl.CurrentCell.ColIndex).HeaderText == BELLATORHeaderText.GetHeaderString("SID_HISTUOM"))
			{
				string utid = "";
				try
				{					
					utid = ((BELLATORHistData)e.TableControl.Table.CurrentRecord.GetData()).HistUOMTypeID;					
				}
				catch(Exception ex)
				{
					Logger.LogMessage(typeof(DataHistorianPoints), ex.Message, Logger.Level.PROD_ERROR);					
				}
				if(utid != null && utid != "")
				{
					
					LRRUOMs uomCollection = BELLATORModel.ChildModel.GetUOMsFromUOMTypeID(utid);
					GridComboBoxCellRenderer cb = e.TableControl.CurrentCell.Renderer as GridComboBoxCellRenderer;
					cb.ListBoxPart.DataSource = uomCollection;
					uomCollection.SortColumn = "Name";
					uomCollection.Sort();
					cb.Model.SupportsChoiceList = false;
					if(uomCollection.Count == 0)
					{
						BELLATORMessagBox.ShowMessage("SID_UOMNOTDEFINED", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Information);
					}					
				}
			}
			else if(tm.GetColumnDescriptorAt(e.TableControl.CurrentCell.RowIndex, e.TableControl.CurrentCell.ColIndex).HeaderText == BELLATORHeaderText.GetHeaderString("SID_HIST_UOM_TYPE"))
			{
				BELLATORHistData hdCurrentRecord = e.TableControl.Table.CurrentRecord.GetData() as BELLATORHistData;
				if(hdCurrentRecord!=null)
				{
					
					// The hist UOM type drop-down opens only for MeasType "C" or "N". For other
					// types the record context handler copies the UOM type across at end of edit.
					if(hdCurrentRecord.MeasType !="C" && hdCurrentRecord.MeasType !="N")
					{
						e.Inner.Cancel  = true;
					}
				}
			}
		}

		private void gridHistorianData_TableControlCurrentCellCloseDropDown(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlPopupClosedEventArgs e)
		{
			// Applies a drop-down pick to the dependent fields of the current record, then ends
			// the record's edit so the changes are committed.
			int row = e.TableControl.CurrentCell.RowIndex;
			int col = e.TableControl.CurrentCell.ColIndex;

			GridTableModel tm = gridHistorianData.Table.TableModel;
			if(tm.GetColumnDescriptorAt(e.TableControl.CurrentCell.RowIndex, e.TableControl.CurrentCell.ColIndex)==null) return;
	
			// A new interface unit converts the shown value from the current ModelUOM to the
			// picked unit.
			if(tm.GetColumnDescriptorAt(row, col).HeaderText == BELLATORHeaderText.GetHeaderString("SID_INTERFACEUOM"))
			{
				if(e.TableControl.Table.CurrentRecord == null) return;
				BELLATORHistData histData = (BELLATORHistData)e.TableControl.Table.CurrentRecord.GetData();
				string oldModelUom = histData.ModelUOM;
				string currentUOM = e.TableControl.CurrentCell.Renderer.ControlValue==null?"":e.TableControl.CurrentCell.Renderer.ControlValue.ToString();
				ConvertUOM(histData, oldModelUom, currentUOM);
			}

			
			if(tm.GetColumnDescriptorAt(row, col).HeaderText == BELLATORHeaderText.GetHeaderString("SID_UOMTYPE"))
			{
				if(e.TableControl.Table.CurrentRecord == null) return;
				BELLATORHistData histData = (BELLATORHistData)e.TableControl.Table.CurrentRecord.GetData();
				string currentUOM = e.TableControl.CurrentCell.Renderer.ControlValue==null?"":e.TableControl.CurrentCell.Renderer.ControlValue.ToString();
				// A non-empty UOM type pick sets ModelUOM from the CE system's locale unit, or ""
				// if there is none. InterfaceUnits comes from the user interface system and
				// InterfaceValue is cleared. For example, a type whose locale units are X and Y
				// gives ModelUOM X and InterfaceUnits Y.
				if (currentUOM != "")
				{
					BELLATORProjectConfiguration proConfig = _bellatorProjConfigs[0];
					string modelUomID = _bellatorMeasSystemDefs.GetLocaleUOM(proConfig.MeasurementSystemCEID, currentUOM);
					string interfaceUomID = _bellatorMeasSystemDefs.GetLocaleUOM(proConfig.MeasurementSystemUserInterfaceID, currentUOM);
					if (e.TableControl.Table.CurrentRecord !=null)
					{
						if (modelUomID != null && modelUomID.Trim() != "")
						{
							histData.ModelUOM = modelUomID;
						}
						else
						{
							histData.ModelUOM = "";
						}
						histData.InterfaceUnits  = interfaceUomID ;
						histData.InterfaceValue="";
					}
				}
			}
			if ( tm.GetColumnDescriptorAt(row, col).HeaderText == BELLATORHeaderText.GetHeaderString("SID_HIST_UOM_TYPE"))
			{
				if(e.TableControl.Table.CurrentRecord == null) return;
				BELLATORHistData histData = (BELLATORHistData)e.TableControl.Table.CurrentRecord.GetData();
				string currentUOM = e.TableControl.CurrentCell.Renderer.ControlValue==null?"":e.TableControl.CurrentCell.Renderer.ControlValue.ToString();
				// A non-empty hist UOM type pick sets HistUnits to the user interface system's
				// locale unit for that type.
				if (currentUOM != "")
				{
					BELLATORProjectConfiguration proConfig = _bellatorProjConfigs[0];
					string modelUomID = _bellatorMeasSystemDefs.GetLocaleUOM(proConfig.MeasurementSystemCEID, currentUOM);
					string interfaceUomID = _bellatorMeasSystemDefs.GetLocaleUOM(proConfig.MeasurementSystemUserInterfaceID, currentUOM);
					if (e.TableControl.Table.CurrentRecord !=null)
					{
						histData.HistUnits  = interfaceUomID ;
					}
				}
			}
			if(e.TableControl.Table.CurrentRecord != null)
				e.TableControl.Table.CurrentRecord.EndEdit();
		}

		/// <summary>
		/// When checked, every point's interface units are reset to the user interface system's
		/// unit for its UOM type, converting from its ModelUOM.
		/// </summary>
		private void rdDefaultToInterfaceUOM_CheckedChanged(object sender, System.EventArgs e)
		{
			if(this.rdDefaultToInterfaceUOM.Checked)
			{
				BELLATORProjectConfiguration proConfig = _bellatorProjConfigs[0];
				foreach(BELLATORHistData histData in _bellatorHistData)
				{
					string interfaceUomID = _bellatorMeasSystemDefs.GetLocaleUOM(proConfig.MeasurementSystemUserInterfaceID, histData.UOMTypeID);
					string currentUOM = interfaceUomID;
					string oldUOM = histData.ModelUOM;
					ConvertUOM(histData, oldUOM, currentUOM);
				}
			}
		}

		private void rdDefaultToModelUOM_CheckedChanged(object sender, System.EventArgs e)
		{
			// When checked, every point's InterfaceUnits is set to the CE system's unit for its
			// UOM type, through the same ConvertUOM call.
			if(this.rdDefaultToModelUOM.Checked)
			{
				BELLATORProjectConfiguration proConfig = _bellatorProjConfigs[0];
				foreach(BELLATORHistData histData in _bellatorHistData)
				{
					string modelUomID = _bellatorMeasSystemDefs.GetLocaleUOM(proConfig.MeasurementSystemCEID, histData.UOMTypeID);
					string oldUOM = histData.ModelUOM;
					ConvertUOM(histData, oldUOM, modelUomID);
				}
			}
		}

		private void ConvertUOM(BELLATORHistData histData, string oldUOM, string currentUOM)
		{
            // InterfaceUnits is always set to the new unit. A non-empty post-filter override is
            // converted from the old InterfaceUnits. The shown value is converted from oldUOM, and
            // the raw InterfaceValue is left as is.
            string iVal = histData.InterfaceValue;
            string postOvr = histData.PostFilterUserOverride;
            string oUOM = histData.InterfaceUnits;
            histData.InterfaceUnits = currentUOM;
            if (postOvr != null && postOvr != "")
            {
                if (oUOM != currentUOM)
                {
                    histData.PostFilterUserOverride = UOMConversionUtility.ConvertUOM(oUOM, currentUOM, postOvr, false, (string)null);
                }
            }
            // With no interface value, the underlying units and value are used instead. If the
            // underlying units already match the target, the underlying value is restored into
            // InterfaceValue and the method returns.
            if (iVal == null || iVal == "")
            {
                oldUOM = histData.UnderlyingInterfaceUnits;
                iVal = histData.UnderlyingInterfaceValue;
                if (oldUOM == currentUOM)
                {
                    histData.InterfaceValue = iVal;
                    interfaceVal = iVal;
                    return;
                }
            }
            // Conversion needs a value and both units to be non-empty. For example, value "10"
            // going from A to B shows the converted figure. When A equals B, the raw value is
            // shown unchanged. If any unit is empty, DisplayInterfaceValue keeps its previous
            // value.
            if (iVal != null && iVal != "" && oldUOM != null && oldUOM != "" && currentUOM != null && currentUOM != "")
            {
                if (oldUOM != currentUOM)
                {
                    string val = UOMConversionUtility.ConvertUOM(oldUOM, currentUOM, iVal, (string)null);
                    histData.DisplayInterfaceValue = val;
                    interfaceVal = val;
                }
                else
                {
                    histData.DisplayInterfaceValue = histData.InterfaceValue;
                    interfaceVal = histData.InterfaceValue;
                }
            }
        }

		private void TableControl_ActivateToolTip(object sender, GridActivateToolTipEventArgs e)
		{
			
		}

		private void gridHistorianData_TableControlCellMouseHover(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlCellMouseEventArgs e)
		{
			// Combo, foreign key and list cells get no tooltip. Column headers show the header
			// description text. Cells holding an BELLATORFormula show the formula text.
			if(e.TableControl.Model[e.Inner.RowIndex, e.Inner.ColIndex].CellType != "ComboBox" && e.TableControl.Model[e.Inner.RowIndex, e.Inner.ColIndex].CellType != "ForeignKeyCell" && e.TableControl.Model[e.Inner.RowIndex, e.Inner.ColIndex].CellType != "GridListControl")
			{
				if(e.TableControl.Model[e.Inner.RowIndex, e.Inner.ColIndex].CellType == "ColumnHeaderCell")
				{
					
					string strHdr = "";
					toolTip2.Active = true;
					// The description key is built from the header text, so a header "HistTag"
					// looks up "SID_HistTag_DESC".
					strHdr = BELLATORHeaderText.GetHeaderString("SID_"+e.TableControl.Model[e.Inner.RowIndex, e.Inner.ColIndex].Text+"_DESC");
					toolTip2.SetToolTip(gridHistorianData.TableControl , strHdr);
				}
				else
				{
					string strFrmla = "";
					toolTip2.Active = false;
					if(e.TableControl.Model[e.Inner.RowIndex, e.Inner.ColIndex].CellValueType !=null)
					{
						// Both tooltips are attached to the whole TableControl, so each hover
						// replaces the text for the cell under the mouse.
						if(e.TableControl.Model[e.Inner.RowIndex, e.Inner.ColIndex].CellValueType.Name == "BELLATORFormula")
						{
							toolTip1.Active = true;
							strFrmla = e.TableControl.Model[e.Inner.RowIndex, e.Inner.ColIndex].Text;
							toolTip1.SetToolTip(gridHistorianData.TableControl , strFrmla);
						}
					}
					else
					{
						toolTip1.Active = false;
					}
				}
			}
			else
			{
				toolTip1.Active = false;
				toolTip2.Active = false;
			}
			
		}

		private void gridHistorianData_CurrentRecordContextChange(object sender, Syncfusion.Grouping.CurrentRecordContextChangeEventArgs e)
		{
			GridTableModel tm = gridHistorianData.Table.TableModel;
			// On entering a record, both formula stores are pointed at it. They receive its
			// HistTagUID, the unit names for HistUnits (from) and ModelUOM (to), and the raw
			// InterfaceValue. An empty ID gives an empty name.
			if (e.Action == CurrentRecordAction.EnterRecordComplete && e.Record.GetRecord() != null)
			{
				Record record = e.Record.GetRecord();
				string histTagUID = record.GetValue("HistTagUID") == null ? "" : record.GetValue("HistTagUID").ToString();
				BELLATORFormulaDataStore.SourceObjectID = histTagUID;
				BELLATORFormulaDataStore.ShowGroupedAttributes = false;
				BELLATORFormulaDataStore.SourceLookupPropertyID = null;
				BELLATORFormulaDataStore.SourceLookupQualifierID = null;
				BELLATORConversionFormulaDataStore.SourceObjectID = histTagUID;

				string histUnitsID = record.GetValue("HistUnits") == null ? "" : record.GetValue("HistUnits").ToString();
				string fromUOM = "";
				if (histUnitsID.Trim() != "")
					fromUOM = BELLATORModel.ChildModel.GetUOMNameFromID(histUnitsID);
				BELLATORConversionFormulaDataStore.FromUOM = fromUOM;

				string modelUOMID = record.GetValue("ModelUOM") == null ? "" : record.GetValue("ModelUOM").ToString();
				string toUOM = "";
				if (modelUOMID.Trim() != "")
					toUOM = BELLATORModel.ChildModel.GetUOMNameFromID(modelUOMID);
				BELLATORConversionFormulaDataStore.ToUOM = toUOM;
				BELLATORConversionFormulaDataStore.InterfaceValue = record.GetValue("InterfaceValue") == null ? "" : record.GetValue("InterfaceValue").ToString();

				BELLATORConstants userConstants = new BELLATORConstants();
				// Constants whose InputSourceID is "2" or whose ID is "0" are left out of the list
				// given to the conversion formula store.
				foreach (BELLATORConstant constant in BELLATORModel.ChildModel.ConstantsDefined)
				{
					if (constant.InputSourceID != "2" && constant.ID != "0")
					{
						userConstants.Add(constant);
					}
				}
				BELLATORConversionFormulaDataStore.BELLATORConstUser = userConstants;
				SetConversionFormualDataStore();
			}
			if (e.Action == CurrentRecordAction.EnterRecordCalled && e.Record.GetRecord() != null)
			{
				BELLATORHistData histData = e.Record.GetData() as BELLATORHistData;
				if (histData != null)
					_measType = histData.MeasType;
			}
			if (e.Action == CurrentRecordAction.EndEditComplete && e.Record.GetRecord() != null)
			{
				BELLATORHistData histData = e.Record.GetData() as BELLATORHistData;
				if (histData != null)
				{
					// At end of edit, for MeasType other than "C" or "N", the hist UOM type and
					// units follow UOMTypeID and InterfaceUnits whenever the two types differ.
					if (histData.MeasType != "C" && histData.MeasType != "N")
					{
						if (histData.HistUOMTypeID != histData.UOMTypeID)
						{
							histData.HistUOMTypeID = histData.UOMTypeID;
							histData.HistUnits = histData.InterfaceUnits;
						}
					}
				}
			}
			// When a record edit ends in the column headed "Historian Tag", the transposed view
			// helper is run with true. The toolbar button runs it with false.
			if (e.Action == CurrentRecordAction.EndEditCalled && e.Record.Kind == DisplayElementKind.Record)
			{
				string headerText = "";
				if (tm != null)
				{
					if (tm.CurrentCellInfo != null)
					{
						headerText = tm.GetColumnDescriptorAt(tm.CurrentCellInfo.RowIndex, tm.CurrentCellInfo.ColIndex).HeaderText == null ? "" : tm.GetColumnDescriptorAt(tm.CurrentCellInfo.RowIndex, tm.CurrentCellInfo.ColIndex).HeaderText.ToString();
					}
				}
				if (headerText == "Historian Tag")
				{
					GridTransposedView.ApplyTransposedView(gridHistorianData, true);
				}
			}
		}

		private void gridHistorianData_TableControlCellClick(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlCellClickEventArgs e)
		{
			// Only clicks on grid row 2 of a formula column are handled. The collection is sorted
			// by formula expression, passing 0 when the column is unsorted or ascending and 1 when
			// it is descending.
			if (e.Inner.RowIndex != 2)
				return;
			GridTableDescriptor tableDescriptor = e.TableControl.TableDescriptor;
			GridColumnDescriptor column = e.TableControl.Table.GetColumnDescriptorAt(e.Inner.RowIndex, e.Inner.ColIndex);
			if (column == null)
				return;
			string columnName = column.Name;
			if (columnName == "FormulaObj" || columnName == "ConversionFormulaObj" || columnName == "CustomFormulaObj")
			{
				int sortDirection = 0;
				if (tableDescriptor.SortedColumns.Contains(columnName))
				{
					if (tableDescriptor.SortedColumns[columnName].SortDirection == System.ComponentModel.ListSortDirection.Ascending)
						sortDirection = 0;
					else
						sortDirection = 1;
				}
				_bellatorHistData.SortByFormulaExpression(sortDirection, columnName);
			}
		}

		public void ClearSort()
		{
			SyncGridUtilities.ClearSort(gridHistorianData);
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

		public void PrintPreview()
		{
			// Same rule as Print: needs an active current cell, and true asks for a preview.
			if(gridHistorianData.TableControl.CurrentCell.IsActive)
			{
				GridGroupingPrint gridGroupingPrint = new GridGroupingPrint();			
				gridGroupingPrint.PrintData(gridHistorianData ,true);
			}
		}

		public void ShowPropertyList()
		{
		}


		public bool SupportsResultsFilter()
		{
			return false;
		}

		public void ShowComponentList()
		{
		}

		public void LeftColMovement()
		{
		}

		public void RightColMovement()
		{
		}

		public void PageSetup()
		{
			// Page setup uses a fresh print helper and doesn't need an active cell.
			GridGroupingPrint gridGroupingPrint = new GridGroupingPrint();
			gridGroupingPrint.PageSetUp();
		}

		public void Undo()
		{
			// this.Refresh resolves to the form's own Refresh, so after the rollback the points
			// are reloaded and the grid is rebuilt, not just repainted.
			SyncGridUtilities.RollBackChanges(this.gridHistorianData);
			this.Refresh();
		}


		public bool SupportsPageSetup()
		{
			return true;
		}

		public bool SupportsUndo()
		{
			return true;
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

		public bool SupportsCompositeView()
		{
			return false;
		}
		/// <summary>
		/// Method to capture the Delete Key
		/// </summary>
		/// <param name="msg">Message</param>
		/// <param name="keyData">Keys</param>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// Only records that the Delete key was pressed. The key still goes on to base
			// processing, which lets the grid start the deletion that RecordDeleting handles.
			if (keyData == Keys.Delete)
			{
				_isDeletePress = true;
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}

		private void gridHistorianData_RecordDeleting(object sender, Syncfusion.Grouping.RecordEventArgs e)
		{
			// The confirmation is asked on the first record after a Delete key press. The answer
			// is kept and the flag cleared, so later records in the same deletion reuse the
			// answer. Deletions not started by the key use the last kept answer, which starts as
			// false and so cancels.
			if (_isDeletePress)
			{
				DialogResult result = BELLATORMessagBox.ShowMessage("SID_DELETE_RECORD", "SID_LABEL", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				if (result == DialogResult.Yes)
				{
					_isRecordeDel = true;
				}
				else
				{
					_isRecordeDel = false;
				}

				_isDeletePress = false;
			}
			if(!_isRecordeDel)
			{
				e.Cancel = true;
			}
		}

		/// <summary>
		/// Always true, so the host checks this form for unsaved changes.
		/// </summary>
		public bool PerformDirtyChk
		{
			get { return true; }
		}

		private void gridHistorianData_QueryCellStyleInfo(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellStyleInfoEventArgs e)
		{
			// Rows before 0 have no cell to style. Level cells below grid row 3 become the tree
			// drop-down and show the name of the level matching the record's PlantUnit.
			if (e.TableCellIdentity.RowIndex < 0)
				return;
			if(e.TableCellIdentity.Table.TableModel.GetColumnDescriptorAt(e.TableCellIdentity.RowIndex, e.TableCellIdentity.ColIndex)==null) return;
			if ( e.TableCellIdentity.Table.TableModel.GetColumnDescriptorAt(e.TableCellIdentity.RowIndex, e.TableCellIdentity.ColIndex).HeaderText == BELLATORHeaderText.GetHeaderString("SID_LEVEL") && e.TableCellIdentity.RowIndex > 3)
			{
				e.Style.CellType = "DropDownTree";				
				
				string plantUnitID = e.TableCellIdentity.DisplayElement.GetRecord().GetValue("PlantUnit") == null ? "" : e.TableCellIdentity.DisplayElement.GetRecord().GetValue("PlantUnit").ToString();
				
				if(plantUnitID != "")
				{
					// For example, PlantUnit "7" gives the filter "LevelID = 7". The first match,
					// if any, supplies the shown text. The filter is cleared right after, because
					// this runs for each painted cell on the shared collection.
					string itemFilter = "LevelID = " + plantUnitID;
					_levels.ItemFilter = itemFilter;

					GridTableCellStyleInfo cell =new GridTableCellStyleInfo();
					
					// The new style object is replaced by e.Style straight away, so every change
					// lands on the style being queried.
					cell = e.Style;
					if(cell != null)
					{						
						if(_levels.Count > 0)
							cell.FormattedText = _levels[0].Name;
						
						cell.WrapText = true;
						cell.AutoSize = true;
					}
					
					_levels.ItemFilter = "";
				}
			}
		}

		private void gridContext_Popup(object sender, EventArgs e)
		{
			// The full menu appears only when the current element is a record holding a point with
			// a non-empty tag. The handlers behind the extra items read that current record
			// directly.
			Element element = gridHistorianData.TableControl.Table.CurrentElement;
			GridRecord gridRecord=element as GridRecord;
			if (element != null)
			{
				Record record = element.GetRecord();
				if (record != null)
				{
					BELLATORHistData objHist = record.GetData() as BELLATORHistData;
					if (objHist != null)
					{
						if (objHist.HistTag != "" && objHist.HistTag != null)
							EnableContextMenuItems();
						else
							DisableContextMenuItems();
					}
					else
					{
						DisableContextMenuItems();
					}
				}
				else
					DisableContextMenuItems();
			}
			else
				DisableContextMenuItems();
		}

        private void btnTransPosedView_Click(object sender, EventArgs e)
        {
			// Applies the transposed view with false, whereas finishing an edit on the tag column
			// uses true.
			GridTransposedView.ApplyTransposedView(gridHistorianData,false);
        }

        private void btnCheckValidation_Click(object sender, EventArgs e)
        {
			// The validation dialog is given the grid engine's source list, cast to
			// CustomCollection.
			System.Collections.IList SourceList = gridHistorianData.Engine.Table.SourceList;
			Valnoria.BusinessObjects.CustomCollection cc = SourceList as Valnoria.BusinessObjects.CustomCollection;
			HistdataValidation hc = new HistdataValidation(cc);
			hc.ShowDialog();
        }
	}
}
