/*
 * Shows the model's user historian data points in a Syncfusion grouping grid and answers the
 * host's ILRRUIContainer commands: save, refresh, print, export, paste, delete, sort and filter.
 * The constructor builds the controls and binds the grid to the model's user historian collection.
 * It then loads project configurations, measurement system definitions and levels, and primes the
 * static formula data stores, which are primed again on each activation. Unit-of-measure changes
 * from the drop-down and radio handlers all go through ConvertUOM, which rewrites a row's
 * interface units, post-filter override and display value. The grid's context menu opens override,
 * property-mapping and trend windows for the current row; each of these loads its data through
 * _app.DBManagerObj using filter strings built with EscapeSqlValue.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Data.OleDb;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Syncfusion.Grouping;
using Syncfusion.Windows.Forms.Grid;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.PEAdvisor.GridUtilities;
using System.Runtime.Remoting.Contexts;
using Valnoria.Utils;
using Valnoria.Utils.MessageDispatcher;
using Valnoria.Utils.MessageLogger;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects.Utilities;
using Valnoria.Utils.HeaderDispatcher;
using HeaderDispatcher = Valnoria.Utils.HeaderDispatcher;

namespace Valnoria.LightRidge.PEAdvisor
{
    /// <summary>
    /// This class provides user interface for HistorianPoints user interface settings.
    /// </summary>
    /// <remarks>
    /// This class derived from Form and implements ILRRUIContainer interface.
    /// this class completely manages all operations for HistorianPoints user interface defenitions.
    /// </remarks>
    /// <seealso cref="Valnoria.LightRidge.BusinessObjects.BELLATORLevels"/>

    public class UserDataHistorianPoints : System.Windows.Forms.Form, ILRRUIContainer
    {
        #region componennts
        //*******Constants***************
        private const int WM_SETREDRAW = 0x00B;
        //***Parent Controls****
        private System.Windows.Forms.TabControl _parentTabControl;//For the TabPage which contains current Control.
        /// <summary>
        /// Holds the host's tab page for the ParentTabPage property; nothing else in this class
        /// reads it.
        /// </summary>
        private System.Windows.Forms.TabPage _parentTabPage;//For the TabControl which contains the TabPage.
        #endregion componennts

        #region Business Objects
        /// <summary>
        /// The grid's data source, taken from BELLATORModel.UserHistDatas in the constructor. Save
        /// commits its changes, Refresh reloads it, and the two radio handlers walk every item in
        /// it.
        /// </summary>
        private Valnoria.LightRidge.BusinessObjects.BELLATORUserHistDatas _bellatorUserHistData;
        /// <summary>
        /// Application object read from the AppDomain slot "AppObject" with an as-cast, so a
        /// missing or different object leaves it null. Its DBManagerObj does every load and commit
        /// in this form, and its LRRUIManagerObj hosts the trend windows.
        /// </summary>
        private BELLATORApp _app;
        private LRRUIManager bellatorUI;
        /// <summary>
        /// Reloaded by InitDataSource. Only the first row is ever read, for its CE and
        /// user-interface measurement system IDs, so every handler that reads it needs at least one
        /// row.
        /// </summary>
        private Valnoria.LightRidge.BusinessObjects.BELLATORProjectConfigurations _bellatorProjConfigs;
        /// <summary>
        /// Reloaded by InitDataSource and used only through GetLocaleUOM, which maps a measurement
        /// system ID and a UOM type ID to a unit.
        /// </summary>
        private Valnoria.LightRidge.BusinessObjects.BELLATORMeasurementSystemDefinitions _bellatorMeasSystemDefs;
        /// <summary>
        /// Reloaded by InitDataSource. QueryCellStyleInfo sets a filter on it for a moment to find
        /// the level name shown in a Level cell.
        /// </summary>
        private Valnoria.LightRidge.BusinessObjects.BELLATORLevels _levels;
        #endregion Business Objects

        #region CLR control Objects
        private System.Windows.Forms.Panel pnlHistorianData;
        /// <summary>
        /// Configured by InitializeGridWithData during construction and again on every Refresh.
        /// </summary>
        private Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl gridHistorianData;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox groupBoxUOMs;
        /// <summary>
        /// Checking this converts every row's interface value to the unit its UOM type has in the
        /// user-interface measurement system.
        /// </summary>
        private System.Windows.Forms.RadioButton rdDefaultToInterfaceUOM;
        /// <summary>
        /// Checking this converts every row's interface value to the unit its UOM type has in the
        /// CE measurement system.
        /// </summary>
        private System.Windows.Forms.RadioButton rdDefaultToModelUOM;
        #endregion CLR control Objects

        /// <summary>
        /// Designer container that owns the two tooltips; Dispose releases it.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #region User defined methods

        /// <summary>
        /// This constructor initializes all component objects,
        /// sets up the formula data store and initializes the grid.
        /// </summary>
        public UserDataHistorianPoints()
        {
            // Must run first, because it creates gridContext and the grid that
            // InitializeGridWithData configures.
            InitializeComponent();

            //Get the bellatorApp from the context.
            _app = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
            // The user historian collection is taken from the model. Like InitializeGridWithData
            // and InitDataSource below, the code that follows relies on _app, set just above, for
            // its database calls.
            _bellatorUserHistData = BELLATORModel.UserHistDatas;
            // Key 0 holds the collection and key 1 its label. The hashtable becomes the source of
            // the static BELLATORFormulaDataStore and is handed over again on every activation.
            bellatorFormulaHistData.Add(0, _bellatorUserHistData);
            bellatorFormulaHistData.Add(1, "Historian Data");
            BELLATORFormulaDataStore.DataSource = bellatorFormulaHistData;
            // Mode, grouped attributes and both lookup IDs are reset, so no lookup property or
            // qualifier set elsewhere carries into this form.
            BELLATORFormulaDataStore.ModeFlag = false;
            BELLATORFormulaDataStore.ShowGroupedAttributes = false;
            BELLATORFormulaDataStore.SourceLookupPropertyID = null;
            BELLATORFormulaDataStore.SourceLookupQualifierID = null;
            // Attaches the shared Excel formatter to this grid.
            _gridExcelFormatter.WireGrid(this.gridHistorianData);
            // Registers the grid with the duplicate checker, naming HistTagUID and HistTag as its
            // columns; the null arguments are passed on as they are.
            _duplicateChk.ChkDuplicate(gridHistorianData,"HistTagUID",null,"HistTag",null,null);
          
            
            // Columns are built before InitDataSource loads configurations, measurement systems
            // and levels. Those lists are read only by handlers that run later, such as cell
            // styling, drop-down closing and the radio buttons.
            InitializeGridWithData();
            InitDataSource();

            // Each time the form is activated, it puts its own settings back into the static
            // formula stores.
            this.Activated += new EventHandler(DataHistorianPoints_Activated);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">If true, managed and unmanaged resources are disposed; otherwise, only unmanaged resources are disposed.</param>
        protected override void Dispose( bool disposing )
        {
            // Managed components, including the tooltips on the designer container, are released
            // only when disposing is true; the base class runs in both cases.
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Win32 SendMessage, used by the two button handlers to send WM_SETREDRAW to the grid
        /// window.
        /// </summary>
        [DllImport("User32")]
        private static extern bool SendMessage( IntPtr hWnd, int msg, int wParam, int lParam );

        /// <summary>
        /// Attached to gridHistorianData in the constructor.
        /// </summary>
        private GridExcelFormatter _gridExcelFormatter = new GridExcelFormatter();
        /// <summary>
        /// Given the grid and its tag columns in the constructor.
        /// </summary>
        private DuplicateValidation _duplicateChk = new DuplicateValidation();
        /// <summary>
        /// Set to true by Save after a commit. Save uses it to choose between the no-data message
        /// and the saved message.
        /// </summary>
        private bool isSaved = false;
        ArrayList duplicateData = new ArrayList();
        /// <summary>
        /// Data handed to BELLATORFormulaDataStore: key 0 holds the collection and key 1 its label.
        /// </summary>
        private Hashtable bellatorFormulaHistData = new Hashtable();
        /// <summary>
        /// Last interface value that ConvertUOM computed or restored. The interface value tooltip
        /// shows this value for whichever row was converted last.
        /// </summary>
        private string interfaceVal = "";
    
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserDataHistorianPoints));
            this.pnlHistorianData = new System.Windows.Forms.Panel();
            this.gridHistorianData = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
            this.gridContext = new System.Windows.Forms.ContextMenu();
            panel1 = new System.Windows.Forms.Panel();
            this.groupBoxUOMs = new System.Windows.Forms.GroupBox();
            this.rdDefaultToInterfaceUOM = new System.Windows.Forms.RadioButton();
            this.rdDefaultToModelUOM = new System.Windows.Forms.RadioButton();
            this.toolTip2 = new System.Windows.Forms.ToolTip(this.components);
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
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
            this.pnlHistorianData.TabIndex = 25;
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
            this.gridHistorianData.TableControlCurrentCellCloseDropDown += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlPopupClosedEventHandler(this.gridHistorianData_TableControlCurrentCellCloseDropDown);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.ControlDark;
            this.panel1.Controls.Add(this.groupBoxUOMs);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(896, 32);
            this.panel1.TabIndex = 26;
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
            this.rdDefaultToInterfaceUOM.Location = new System.Drawing.Point(168, 8);
            this.rdDefaultToInterfaceUOM.Name = "rdDefaultToInterfaceUOM";
            this.rdDefaultToInterfaceUOM.Size = new System.Drawing.Size(152, 24);
            this.rdDefaultToInterfaceUOM.TabIndex = 20;
            this.rdDefaultToInterfaceUOM.Tag = "SID_DEFAULT_INTERDACE_UOM";
            this.rdDefaultToInterfaceUOM.CheckedChanged += new System.EventHandler(this.rdDefaultToInterfaceUOM_CheckedChanged);
            // 
            // rdDefaultToModelUOM
            // 
            this.rdDefaultToModelUOM.ForeColor = System.Drawing.Color.White;
            this.rdDefaultToModelUOM.Location = new System.Drawing.Point(8, 8);
            this.rdDefaultToModelUOM.Name = "rdDefaultToModelUOM";
            this.rdDefaultToModelUOM.Size = new System.Drawing.Size(152, 24);
            this.rdDefaultToModelUOM.TabIndex = 21;
            this.rdDefaultToModelUOM.Tag = "SID_DEFAULT_MODEL_UOM";
            this.rdDefaultToModelUOM.CheckedChanged += new System.EventHandler(this.rdDefaultToModelUOM_CheckedChanged);
            // 
            // UserDataHistorianPoints
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(896, 302);
            this.Controls.Add(this.pnlHistorianData);
            this.Controls.Add(panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "UserDataHistorianPoints";
            this.Tag = "520";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.pnlHistorianData.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridHistorianData)).EndInit();
            panel1.ResumeLayout(false);
            this.groupBoxUOMs.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #region Web Service Methods

        /// <summary>
        /// Rebuilds the context menu with only Choose Columns. gridContext_Popup uses this when
        /// there is no current record or the current row has no historian tag.
        /// </summary>
        private void DisableContextMenuItems()
        {
            gridContext.MenuItems.Clear();
            gridContext.MenuItems.Add(
                 new MenuItem(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_CHOOSE_COLUMNS"),
                 new EventHandler(ChooseColumns)));
          
        }
        /// <summary>
        /// Rebuilds the menu with Choose Columns plus the override, site component mapping, trend
        /// and all-trends items, whose handlers all read the grid's current element. The menu is
        /// cleared first because it is rebuilt on every popup and items would otherwise pile up.
        /// </summary>
        private void EnableContextMenuItems()
        {
            gridContext.MenuItems.Clear();
            gridContext.MenuItems.Add(
                 new MenuItem(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_CHOOSE_COLUMNS"),
                 new EventHandler(ChooseColumns)));
             gridContext.MenuItems.Add(
                 new MenuItem(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_OVERRIDE_HIST_DATA"),
                 new EventHandler(this.Override)));
             gridContext.MenuItems.Add(
                     new MenuItem(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_VIEW_SITE_COMP_MAPPING"),
                      new EventHandler(this.ViewSiteComponentProperty)));  
            gridContext.MenuItems.Add(
                    new MenuItem(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_VIEW_TREND"),
                      new EventHandler(this.ViewTrends)));
            gridContext.MenuItems.Add(
                    new MenuItem(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_VIEW_TREND_ALL_TUNNING_DATA"),
                       new EventHandler(this.ViewAllTrends)));
        }
        #endregion //Web Service Methods
     
        #endregion User defined methods

        #region Grid
        #region grid initialization stuff
        /// <summary>
        /// Configures the grid in order: look and feel, caption, columns from the item type's
        /// attributes with lookup data, data source, the custom interface value and ModelUOM
        /// columns, cell colours, filters, the DropDownTree cell model, the style and popup
        /// handlers, and text validation. Refresh calls it again after removing the cell model and
        /// the style handler that this method registers.
        /// </summary>
        private void InitializeGridWithData()
        {
            // Layout is suspended across all column changes and resumed near the end with
            // ResumeLayout(false).
            this.gridHistorianData.SuspendLayout();
            
            SyncGridUtilities.InitializeGridLookAndFeel(this.gridHistorianData);
            // {RecordCount} is left in the text for the grid to fill, so the caption reads: points
            // label, count, items label.
            gridHistorianData.TopLevelGroupOptions.CaptionText =HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_HIST_POINTS")+" {RecordCount} "+HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_ITEMS");
            // add dynamic data keys for foreign key columns - 
            // this is a cool trick where we associate the data with the grid control
            // prior to setting the datasource.  in this method we have both the item type
            // and the hashtable containing the data
            Hashtable additionalDataMap = new Hashtable();
            // Both dictionaries are keyed by property name of the collection's item type.
            Dictionary<String, SymForeignKeyFieldAttribute> foreignKeys;
            Dictionary<String, SymChildDataAttribute> childData;
            // Reads the foreign key and child data attributes declared on the item type's
            // properties.
            BELLATORBusinessObjectUtilities.GetObjectInfo(_bellatorUserHistData.ItemType, out foreignKeys, out childData);
            foreach (string propName in foreignKeys.Keys)
            {
                SymForeignKeyFieldAttribute foreignKeyAttrib = foreignKeys[propName];
                // Each foreign key attribute names a collection type. One instance is created,
                // filled from the database and stored under the property name, so
                // InitializeGridColumns receives ready lookup data for that column.
                object items = System.Activator.CreateInstance(foreignKeyAttrib.CollectionType);
                _app.DBManagerObj.PopulateCollection(items, false);
                additionalDataMap.Add(propName, items);
            }
            // Columns come from the item type and the lookup map; the third argument is passed as
            // null.
            SyncGridUtilities.InitializeGridColumns(gridHistorianData, _bellatorUserHistData.ItemType, null, additionalDataMap);

            // The data source is set after the columns are built. SourceListSet also registers the
            // same collection under the name HistDatas.
            gridHistorianData.DataSource = _bellatorUserHistData;
            gridHistorianData.SourceListSet.Add("HistDatas", _bellatorUserHistData);
            // The generated interface value column is replaced by two columns. One is read-only,
            // uses the internal header and is bound to InterfaceValue; the other uses the normal
            // header, is bound to DisplayInterfaceValue, which ConvertUOM fills, and is read-only
            // too. Lookups by header rely on GetHeaderString returning the same text on every
            // call.
            this.gridHistorianData.TableDescriptor.Columns.Remove(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_INTERFACEVALUE"));
            this.gridHistorianData.TableDescriptor.Columns.Add(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_INTERNAL_INTERFACEVALUE"), "InterfaceValue");
            gridHistorianData.TableDescriptor.Columns[HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_INTERNAL_INTERFACEVALUE")].Appearance.AnyRecordFieldCell.ReadOnly = true;
            this.gridHistorianData.TableDescriptor.Columns.Add(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_INTERFACEVALUE"),"DisplayInterfaceValue");
            gridHistorianData.TableDescriptor.Columns[HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_INTERFACEVALUE")].ReadOnly = true; 
            // ModelUOM is added as a read-only list cell over the child model's UOMs. It shows
            // each UOM's Name and stores its ID, with the drop-down button shown and
            // ExclusiveChoiceList turned off.
            this.gridHistorianData.TableDescriptor.Columns.Add("ModelUOM", "ModelUOM");
            LRRUOMs bellatorUOM = BELLATORModel.ChildModel.UOMs;
            gridHistorianData.TableDescriptor.Columns["ModelUOM"].Appearance.AnyRecordFieldCell.DataSource = bellatorUOM;
            gridHistorianData.TableDescriptor.Columns["ModelUOM"].HeaderText = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_MODELUOM");
            gridHistorianData.TableDescriptor.Columns["ModelUOM"].Appearance.AnyRecordFieldCell.CellType = "GridListControl";
            gridHistorianData.TableDescriptor.Columns["ModelUOM"].Appearance.AnyRecordFieldCell.DisplayMember = "Name";
            gridHistorianData.TableDescriptor.Columns["ModelUOM"].Appearance.AnyRecordFieldCell.ValueMember = "ID";
            gridHistorianData.TableDescriptor.Columns["ModelUOM"].Appearance.AnyRecordFieldCell.ReadOnly = true;
            gridHistorianData.TableDescriptor.Columns["ModelUOM"].Appearance.AnyRecordFieldCell.ShowButtons = Syncfusion.Windows.Forms.Grid.GridShowButtons.Show;
            gridHistorianData.TableDescriptor.Columns["ModelUOM"].Appearance.AnyRecordFieldCell.ExclusiveChoiceList = false;
            // Most columns get a plain white cell background; each column is found by name through
            // IndexOf.
            gridHistorianData.TableDescriptor.Columns[gridHistorianData.TableDescriptor.Columns.IndexOf("HistTag")].Appearance.AnyRecordFieldCell.BackColor = Color.FromArgb(255,255,255);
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
            gridHistorianData.TableDescriptor.Columns[gridHistorianData.TableDescriptor.Columns.IndexOf("OffConditionSubstituteValue")].Appearance.AnyRecordFieldCell.BackColor = Color.FromArgb(255,255,255);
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
            // The UOM type, model UOM, interface units and both interface value columns share the
            // (204, 255, 204) tint instead.
            gridHistorianData.TableDescriptor.Columns[gridHistorianData.TableDescriptor.Columns.IndexOf("UOMTypeID_Name")].Appearance.AnyRecordFieldCell.BackColor = Color.FromArgb(204, 255, 204);
            gridHistorianData.TableDescriptor.Columns[gridHistorianData.TableDescriptor.Columns.IndexOf("ModelUOM")].Appearance.AnyRecordFieldCell.BackColor = Color.FromArgb(204, 255, 204);
            gridHistorianData.TableDescriptor.Columns[gridHistorianData.TableDescriptor.Columns.IndexOf("InterfaceUnits")].Appearance.AnyRecordFieldCell.BackColor = Color.FromArgb(204, 255, 204);
            gridHistorianData.TableDescriptor.Columns[gridHistorianData.TableDescriptor.Columns.IndexOf(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_INTERFACEVALUE"))].Appearance.AnyRecordFieldCell.BackColor = Color.FromArgb(204, 255, 204);
            gridHistorianData.TableDescriptor.Columns[gridHistorianData.TableDescriptor.Columns.IndexOf(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_INTERNAL_INTERFACEVALUE"))].Appearance.AnyRecordFieldCell.BackColor = Color.FromArgb(204, 255, 204);
            gridHistorianData.TableDescriptor.Columns[gridHistorianData.TableDescriptor.Columns.IndexOf("CustomFormulaObj")].Appearance.AnyRecordFieldCell.BackColor = Color.FromArgb(255,255,255);
            gridHistorianData.TableDescriptor.Columns[gridHistorianData.TableDescriptor.Columns.IndexOf("ModeID_ModeName")].Appearance.AnyRecordFieldCell.BackColor = Color.FromArgb(255,255,255);
            // Filtering is turned off for the three unit columns: interface units, historian units
            // and model UOM.
            this.gridHistorianData.TableDescriptor.Columns["InterfaceUnits"].AllowFilter = false;
            gridHistorianData.TableDescriptor.Columns["HistUnits"].AllowFilter = false;
            gridHistorianData.TableDescriptor.Columns["ModelUOM"].AllowFilter = false;
            // DropDownTree is registered on the table model, and QueryCellStyleInfo assigns it to
            // Level cells. Refresh removes it before this method runs again.
            GridModel model = (GridModel) gridHistorianData.TableModel;
            model.CellModels.Add("DropDownTree", new PlantLevelUserFormTreeControl(model, new PlantLevelTreeControlStructure()));
            // Refresh detaches this handler before calling back in, so only one style subscription
            // stays active.
            this.gridHistorianData.QueryCellStyleInfo += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellStyleInfoEventHandler(this.gridHistorianData_QueryCellStyleInfo);
            // Each popup rebuilds the menu items for the current row.
            gridContext.Popup += new EventHandler(gridContext_Popup);
           this.gridHistorianData.ResumeLayout(false);
            string[,] skipChars;//Name and value pair of the the fields to be validated
            Validations gridValidations;// This will derive the control's SkipChars event and validates based on inputs
            // Each pair names a grid column and the value 255 that Validations receives for it.
            // The Validations instance is created with the grid and is not kept in a field.
            skipChars = new string[,] { {"GeneralDesc", "255"} ,{"HistDesc", "255"} ,
                  {"Comments", "255"}};//pair of the columns name from grid
            gridValidations = new Validations(gridHistorianData, skipChars);
        }

        #endregion grid initialization stuff ends here
        #region context menu stuff
        /// <summary>
        /// The configuration, measurement system and level lists are cleared and reloaded so unit
        /// lookups use current data. Code that reads _bellatorProjConfigs[0] assumes at least one
        /// configuration row.
        /// </summary>
        private void InitDataSource()
        {
            // Any lists already loaded are cleared before new instances replace them.
            if (_bellatorProjConfigs != null)
                _bellatorProjConfigs.Clear();
            if (_bellatorMeasSystemDefs != null)
                _bellatorMeasSystemDefs.Clear();
            if (_levels != null)
                _levels.Clear();
            // Each collection is created empty and filled by PopulateCollection with false as its
            // second argument. The same call pattern loads the foreign key lookups in
            // InitializeGridWithData.
            _bellatorProjConfigs = new BELLATORProjectConfigurations();
            _app.DBManagerObj.PopulateCollection(_bellatorProjConfigs, false);
            _bellatorMeasSystemDefs = new BELLATORMeasurementSystemDefinitions();
            _app.DBManagerObj.PopulateCollection(_bellatorMeasSystemDefs, false);
            _levels = new BELLATORLevels();
            _app.DBManagerObj.PopulateCollection(_levels, false);

        }
        /// <summary>
        /// Opens the collection editor on the table descriptor's Columns property so the user can
        /// choose which columns are shown.
        /// </summary>
        private void ChooseColumns(object sender, EventArgs e)
        {
            _ShowGridColumnsDialog(gridHistorianData.Engine.TableDescriptor, "Columns", null, typeof(GridColumnDescriptorCollection));

        }
        /// <summary>
        /// Opens the overrides dialog for the current row. Entries for its HistTagUID are loaded
        /// from the user-and-times collection; if there are none, one entry is built from the row's
        /// own values.
        /// </summary>
        private void Override(object sender, EventArgs e)
        {
            GridTableControl gridTableControl = gridHistorianData.TableControl;
            // CurrentElement is the grid's current row. gridContext_Popup offers this item only
            // when that row holds a BELLATORHistData with a tag.
            Element rowElement = gridTableControl.Table.CurrentElement;
            Syncfusion.Windows.Forms.Grid.Grouping.GridRecord gridRecord = rowElement as Syncfusion.Windows.Forms.Grid.Grouping.GridRecord;
            BELLATORHistData objHist = rowElement.GetRecord().GetData() as BELLATORHistData;
            BELLATORHistDataUserAndTimes objHistUAT = new BELLATORHistDataUserAndTimes();
            // The filter is built by joining strings; EscapeSqlValue doubles any quotes in the
            // UID.
            _app.DBManagerObj.PopulateCollection(objHistUAT, " WHERE HistTagUID ='" + EscapeSqlValue(objHist.HistTagUID) + "'");
            //If the historian tag override information does not exist in hist_data_user_and_times table create the collection with the record.
            if (objHistUAT.Count == 0)
            {
                BELLATORHistDataUserAndTime objHistUAT1 = ConverHistDataToHistDataOverride(objHist);
                objHistUAT.Add(objHistUAT1);
            }
            // The dialog is modal with this form as owner, and its title gets the tag in brackets:
            // tag T1 gives a title ending in [T1].
            DataHistorianPointOverrides dateOverridesForm = new DataHistorianPointOverrides(objHistUAT);
            dateOverridesForm.Text = dateOverridesForm.Text + " [" + objHist.HistTag + "]";
            dateOverridesForm.ShowDialog(this);
        }
        /// <summary>
        /// Lists the site component properties and grouped properties mapped to the current
        /// historian tag. If none are mapped, it shows a warning instead.
        /// </summary>
        private void ViewSiteComponentProperty(object sender, EventArgs e)
        {
            // Any exception in the lookups or the dialog is caught and discarded, so a failure
            // shows no dialog and no message.
            try
            {
                GridTableControl gridTableControl = gridHistorianData.TableControl;
                Element rowElement = gridTableControl.Table.CurrentElement;
                Syncfusion.Windows.Forms.Grid.Grouping.GridRecord gridRecord = rowElement as Syncfusion.Windows.Forms.Grid.Grouping.GridRecord;
                BELLATORHistData objHist = rowElement.GetRecord().GetData() as BELLATORHistData;
                BELLATORHistPropCompPropMappings objHistPropCompPropMappings = new BELLATORHistPropCompPropMappings();
                _app.DBManagerObj.PopulateCollection(objHistPropCompPropMappings, " WHERE HistPropID ='" + EscapeSqlValue(objHist.HistTagUID) + "'");
                // Two comma-separated lists of quoted IDs are built from this tag's mappings: one
                // for site component properties and one for grouped properties. Mappings with IDs
                // A and B give 'A','B' in the first list.
                string sitecompPropID = "";
                string grpPropID = "";
                foreach (BELLATORHistPropCompPropMapping objHistProMapping in objHistPropCompPropMappings)
                {
                    if (objHistProMapping.SiteComponentPropID.ToString(SymConverter.Culture) != "")
                    {
                        if (sitecompPropID == "")
                            sitecompPropID = "'" + EscapeSqlValue(objHistProMapping.SiteComponentPropID) + "'";
                        else
                            sitecompPropID = sitecompPropID + ",'" + EscapeSqlValue(objHistProMapping.SiteComponentPropID) + "'";
                    }
                    // Only non-null, non-empty grouped property IDs join the second list.
                    if (objHistProMapping.GroupPropertyID != null)
                    {
                        if (objHistProMapping.GroupPropertyID.ToString(SymConverter.Culture) != "")
                        {
                            if (grpPropID == "")
                                grpPropID = "'" + EscapeSqlValue(objHistProMapping.GroupPropertyID) + "'";
                            else
                                grpPropID = grpPropID + ",'" + EscapeSqlValue(objHistProMapping.GroupPropertyID) + "'";
                        }
                    }

                }
                BELLATORSiteComponentProperties objCompProperties = new BELLATORSiteComponentProperties();
                // Each IN query runs only when its list holds at least one ID; otherwise its
                // collection stays empty.
                if(sitecompPropID!="")
                _app.DBManagerObj.PopulateCollection(objCompProperties, " WHERE SiteComponentPropID IN (" + sitecompPropID + ")");
                BELLATORSiteComponentGroupProperties objGrpProperties = new BELLATORSiteComponentGroupProperties();
                if(grpPropID!="")
                _app.DBManagerObj.PopulateCollection(objGrpProperties, " WHERE GroupPropertyID IN (" + grpPropID + ")");
                // The list is sized for both result sets together.
                int totalcount = objGrpProperties.Count + objCompProperties.Count;
                ArrayList values = new ArrayList(totalcount);
                foreach (BELLATORSiteComponentProperty objCompProperty in objCompProperties)
                {
                    // Each entry carries the property name and an empty second value.
                    HistorianProps historianProp = new HistorianProps(objCompProperty.Name.ToString(SymConverter.Culture), "");
                    values.Add(historianProp);
                }
                foreach (BELLATORSiteComponentGroupProperty groupedAttr in objGrpProperties)
                {

                    // Grouped properties get the suffix [Grouped Property] so they read apart from
                    // component properties in the list.
                    HistorianProps historianProp = new HistorianProps(groupedAttr.AttributeName.ToString(SymConverter.Culture) + " [Grouped Property]", "");
                    values.Add(historianProp);
                }
                // With nothing mapped, a warning is shown and no dialog opens.
                if (values.Count == 0)
                {
                    BELLATORMessagBox.ShowMessage("SID_MAPPEDPROPERTIES_DOESNOTEXIST", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                // The dialog gets the names and the tag, opens modally, and has the tag appended
                // to its title in brackets.
                DataHistorianPointProperties dateSitePropertyMapping = new DataHistorianPointProperties(values, objHist.HistTag);
                dateSitePropertyMapping.Text = dateSitePropertyMapping.Text + " [" + objHist.HistTag + "]";
                dateSitePropertyMapping.ShowDialog(this);
            }
            catch (Exception)
            { }
          
        }

        /// <summary>
        /// Doubles single quotes so that a value can be placed inside a quoted filter literal.
        /// </summary>
        private static string EscapeSqlValue(object value)
        {
            // Convert.ToString turns null into an empty string, so a null value gives an empty
            // literal. For example, a'b becomes a''b.
            return Convert.ToString(value).Replace("'", "''");
        }

        #region Hist tag trends
        /// <summary>
        /// Trend for the current tag only; opens after HistTrendsDialog returns OK.
        /// </summary>
        private void ViewTrends(object sender, EventArgs e)
        {
            this.ShowTrends(false);
        }
        /// <summary>
        /// Trend for the current tag with the all-tuning-data flag; opens without the dialog.
        /// </summary>
        private void ViewAllTrends(object sender, EventArgs e)
        {
            this.ShowTrends(true);
        }
        /// <summary>
        /// Opens or reuses a trend window for the current row's tag. Nothing happens when the row
        /// has no BELLATORHistData or no tag.
        /// </summary>
        private void ShowTrends(bool showAll)
        {
            GridTableControl gridTableControl = gridHistorianData.TableControl;
            Element rowElement = gridTableControl.Table.CurrentElement;
            Syncfusion.Windows.Forms.Grid.Grouping.GridRecord gridRecord = rowElement as Syncfusion.Windows.Forms.Grid.Grouping.GridRecord;
            BELLATORHistData objHist = rowElement.GetRecord().GetData() as BELLATORHistData;
            if (objHist != null)
            {
                if (objHist.HistTag != null)
                {
                    string uniqueKey;
                    // The window key depends on the mode: tag T1 gives HistTrend(All):T1 or
                    // HistTrend:T1, so the two views of one tag are separate windows.
                    if (showAll)
                    {
                        uniqueKey = "HistTrend(All):" + objHist.HistTag;
                    }
                    else
                    {
                        uniqueKey = "HistTrend:" + objHist.HistTag;
                    }
                    // If a window with this key is already open, it is refreshed and brought
                    // forward instead of a second one being created.
                    if (_app.LRRUIManagerObj._windowStore.ContainsKey(uniqueKey))
                    {
                        ILRRUIContainer window = _app.LRRUIManagerObj._windowStore[uniqueKey] as ILRRUIContainer;
                        window.Refresh();
                        Form winForm = window as Form;
                        winForm.Activate();
                    }
                    else
                    {
                        
                        // The static tag list on HistTrends is replaced with the tags of every
                        // record element in the grid's table, in element order. Non-record
                        // elements and rows with no tag are skipped.
                        HistTrends._arrHistTags = new ArrayList();
                        for (int i = 0; i < gridHistorianData.TableControl.Table.Elements.Count; i++)
                        {
                            if (gridHistorianData.TableControl.Table.Elements[i].IsRecord())
                            {
                                BELLATORHistData objHist1 = gridHistorianData.TableControl.Table.Elements[i].GetRecord().GetData() as BELLATORHistData;
                                if (objHist1 != null)
                                {
                                    if (objHist1.HistTag != null)
                                    {
                                        HistTrends._arrHistTags.Add(objHist1.HistTag);
                                    }
                                }
                            }
                        }
                        // The init data is the selected tag and a flag that is true only for the
                        // all-trends view.
                        object[] arrInitData = new object[2];
                        arrInitData[0] = objHist.HistTag;
                        arrInitData[1] = false;
                        if (showAll)
                        {
                            arrInitData[1] = true;
                            _app.LRRUIManagerObj.ShowWindow(uniqueKey, typeof(HistTrends), arrInitData);
                        }
                        else
                        {
                              // The single-tag view opens only when HistTrendsDialog returns OK.
                              // On cancel no window opens, but the static tag list has already
                              // been rebuilt.
                              HistTrendsDialog histTrendsDialog = new HistTrendsDialog();
                              DialogResult dialogResult = histTrendsDialog.ShowDialog(((System.Windows.Forms.IWin32Window)(this)));
                              if (dialogResult == DialogResult.OK) {
                                  _app.LRRUIManagerObj.ShowWindow(uniqueKey, typeof(HistTrends), arrInitData);
                              }
                        }


                    }
                }
            }
        }

        #endregion hist tag trends

        /// <summary>
        /// Runs a Syncfusion GroupingCollectionEditor against the named property of instance,
        /// through a context that carries the service container. It returns the dialog result the
        /// container records.
        /// </summary>
        internal DialogResult _ShowGridColumnsDialog(object instance, string propertyName, IServiceProvider provider, Type type)
        {
            GroupingCollectionEditor editor = new GroupingCollectionEditor(type);
            Syncfusion.ComponentModel.WindowsFormsEditorServiceContainer servicecontainer = new Syncfusion.ComponentModel.WindowsFormsEditorServiceContainer(provider);
            PropertyDescriptor pDescriptor = TypeDescriptor.GetProperties(instance)[propertyName];
            Syncfusion.ComponentModel.TypeDescriptorContext tContext = new Syncfusion.ComponentModel.TypeDescriptorContext(instance, pDescriptor);
            tContext.ServiceProvider = servicecontainer;
            editor.EditValue(tContext, servicecontainer, pDescriptor.GetValue(instance));
            return servicecontainer.DialogResult;
        }
        /// <summary>
        /// This methord is used to convert BellaTorHistdata to BELLATORHistdataUserandTimes for selected HistTag.
        /// </summary>
        /// <param name="objHist"></param>
        /// <returns></returns>
        private BELLATORHistDataUserAndTime ConverHistDataToHistDataOverride(BELLATORHistData objHist)
        {
            // Copies the historian row field by field into a new override entry. Any field not
            // listed here keeps the default of the new object.
            BELLATORHistDataUserAndTime objOverrides = new BELLATORHistDataUserAndTime();
            objOverrides.HistTagUID = objHist.HistTagUID;
            objOverrides.HistTag = objHist.HistTag;
            objOverrides.GeneralDesc = objHist.GeneralDesc;
            objOverrides.EquipTag = objHist.EquipTag;
            objOverrides.PropertyID = objHist.PropertyID;
            objOverrides.FinalValueWithoutOverrides = objHist.FinalValueWithoutOverrides;
            objOverrides.InterfaceValue = objHist.InterfaceValue;
            objOverrides.ServerID = objHist.ServerID;
            objOverrides.HistDesc = objHist.HistDesc;
            objOverrides.HistUnits = objHist.HistUnits;
            objOverrides.MeasType = objHist.MeasType;
            objOverrides.FilterSelection = objHist.FilterSelection;
            objOverrides.ValidRangeLowerLimit = objHist.ValidRangeLowerLimit;
            objOverrides.ValidRangeUpperLimit = objHist.ValidRangeUpperLimit;
            objOverrides.OnOffThresholdLowerLimit = objHist.OnOffThresholdLowerLimit;
            objOverrides.OnOffThresholdUpperLimit = objHist.OnOffThresholdUpperLimit;
            objOverrides.OffConditionSubstituteValue = objHist.OffConditionSubstituteValue;
            objOverrides.StartOfPeriodValue = objHist.StartOfPeriodValue;
            objOverrides.EndOfPeriodValue = objHist.EndOfPeriodValue;
            objOverrides.SpotValue = objHist.SpotValue;
            objOverrides.AverageValueForPeriodEntered = objHist.AverageValueForPeriodEntered;
            objOverrides.LastValidAverageValue = objHist.LastValidAverageValue;
            objOverrides.DataQuality = objHist.DataQuality;
            objOverrides.ActiveFilterReturnValue = objHist.ActiveFilterReturnValue;
            objOverrides.MeterOnOffStatusFlag = objHist.MeterOnOffStatusFlag;
            objOverrides.ComplexEquipOnOff = objHist.ComplexEquipOnOff;
            objOverrides.CalibrationFactor = objHist.CalibrationFactor;
            objOverrides.PreFilterUserOverride = objHist.PreFilterUserOverride;
            objOverrides.InterfaceUnits = objHist.InterfaceUnits;
            objOverrides.PostFilterUserOverride = objHist.PostFilterUserOverride;
            objOverrides.Comments = objHist.Comments;
            return objOverrides;

        }
        /// <summary>
        /// Sets the static LRRUCFDataStore.IsUCF to false; called after activation and after a
        /// record change.
        /// </summary>
        private void SetConversionFormualDataStore()
        {
            LRRUCFDataStore.IsUCF = false; 
        }
        /// <summary>
        /// This methord save all changed records in Grid.
        /// </summary>
        public void Save()
        {
            // GetChanges returns only changed rows. Every one is checked before anything commits,
            // so a single blank tag stops the whole save and nothing is written.
            BELLATORUserHistDatas changedHist = _bellatorUserHistData.GetChanges();
            if (changedHist.Count > 0)
            {
                for (int i = 0; i < changedHist.Count; i++)
                {
                    BELLATORUserHistData hist = changedHist[i];
                    // A tag made only of spaces counts as blank.
                    if (hist.HistTag == null || hist.HistTag.Trim() == "")
                    {
                        BELLATORMessagBox.ShowMessage("SID_HISTDATA_NULL", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }
                // Changed rows are committed as one collection call; any errors are read back
                // through HasError below.
                _app.DBManagerObj.CommitCollection(changedHist);
                isSaved = true;
            }
            //If changedHist.HasError is true then show "Record(s) changed but not saved because of the errors" message
            if (changedHist.HasError)
            {
                BELLATORMessagBox.ShowMessage("SID_SAVE_WITHERROR", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else if (!isSaved)
            {
                BELLATORMessagBox.ShowMessage("SID_NODATASAVED", true);
            }
            else
            {
                // After a successful save, the grid layout is stored under this form's Tag before
                // Refresh rebuilds the grid, and applied again after.
                ApplicationPersistanceUtil.SaveGridSettings(gridHistorianData, this, this.Tag);
                for (int i = 0; i < changedHist.Count; i++)
                {
                    BELLATORUserHistData hist = changedHist[i];
                    // Rows whose updated column list names CalibrationFactor,
                    // PreFilterUserOverride or PostFilterUserOverride are reported to
                    // MessagingClient with the tag and all three values.
                    if (hist.ArrListUpdatedColNames.Contains("CalibrationFactor") || hist.ArrListUpdatedColNames.Contains("PreFilterUserOverride") || hist.ArrListUpdatedColNames.Contains("PostFilterUserOverride"))
                        MessagingClient.CalibrationFactorChanged(hist.HistTag, hist.CalibrationFactor, hist.PreFilterUserOverride, hist.PostFilterUserOverride);
                }
                // Calls this class's own Refresh, which reloads the collection and rebuilds the
                // grid.
                this.Refresh();
                //Grid formatting is not applying automatically after saving,so explicitly called this.
                ApplicationPersistanceUtil.ApplyGridSettings(this.gridHistorianData, this, this.Tag);
                BELLATORMessagBox.ShowMessage("SID_SAVEDINFO", true);
            }
            

        }

        /// <summary>
        /// This methord call refreshCollection for BELLATORUserHistDatas.
        /// </summary>
        public void Refresh()
        {    
            // Reloads the collection, then removes what InitializeGridWithData registered (the
            // DropDownTree cell model and the style handler) and clears relations. Running
            // InitDataSource and InitializeGridWithData again then does not register them twice.
            _bellatorUserHistData.RefreshCollection();
            GridModel model = (GridModel)gridHistorianData.TableModel;
            model.CellModels.Remove("DropDownTree");
            gridHistorianData.TableDescriptor.Relations.Clear();
            this.gridHistorianData.QueryCellStyleInfo -= new Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellStyleInfoEventHandler(this.gridHistorianData_QueryCellStyleInfo);
            InitDataSource();
            InitializeGridWithData();

            
        }

        #region Unimplemented Methods
        //These methods are not applicable for this object for now may be changed in future.
        public bool SupportsMasterPropertiesCopy() { return false; }
        /// <summary>
        /// Empty, matching SupportsMasterPropertiesCopy returning false.
        /// </summary>
        public void CopyMasterProperties() { 
        }

        public void Paste() { 
        }

        public void Copy()
        {
        }


        /// <summary>
        /// This methord is used to Print the current grid with Rows and Colums.
        /// </summary>
        public void Print()
        {
            // Prints only while the grid has an active current cell; otherwise nothing happens.
            // The false argument prints directly, while PrintPreview passes true.
            if (gridHistorianData.TableControl.CurrentCell.IsActive)
            {
                GridGroupingPrint gridGroupingPrint = new GridGroupingPrint();
                gridGroupingPrint.PrintData(this.gridHistorianData, false);
            }
        }
        public void Delete()
        {
            // Removes records through SyncGridUtilities.
            SyncGridUtilities.DeleteRecords(this.gridHistorianData);
        }
        public void ArrangeColumns() { }
        public void ClearFilter()
        {
            SyncGridUtilities.ClearFilter(this.gridHistorianData);
        }
        public void ImportToExcel()
        {
            // Reads data into the grid through SyncGridUtilities.ImportFromExcel.
            SyncGridUtilities.ImportFromExcel(this.gridHistorianData);
        }
        /// <summary>
        /// This methord call ExportToExcel method which is used toExport data in grid to Excel.
        /// </summary>
        public void Export()
        {
            // Export needs an active current cell; otherwise the export error text is shown.
            if (this.gridHistorianData.TableControl.CurrentCell.IsActive)
            {
                ExportToExcel exportToExcel = new ExportToExcel(this.gridHistorianData);
                exportToExcel.ShowDialog(this);
            }
            else
            {
                MessageBox.Show(this, HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_EXPORT_ERROR"));
            }

        }
        public void RightLevel() { }
        public void LeftLevel() { }
        public void UpLevel() { }
        public void DownLevel() { }

        #region Not supported Controlls
        /// <summary>
        /// Constant answers through which the host learns which commands this form accepts.
        /// </summary>
        public bool SupportsCopy() { return true; }
        public bool SupportsPaste() { return true; }
        public bool SupportsExport() { return true; }
        public bool SupportsSave() { return true; }
        public bool SupportsRefresh() { return true; }
        public bool SupportsDelete() { return true; }
        public bool SupportsPrint() { return true; }
        public bool SupportsArrangeColumns() { return false; }
        public bool SupportsClearFilter() { return true; }
        public bool SupportsInsertNewRows() { return false; }
        public bool SupportsImportToExcel() { return true; }
        public bool SupportsSelectionPaste() { return true; }
        public bool SupportsLevel() { return false; }
        #endregion

              /// <summary>
              /// Pastes the selection in one of three ways, chosen by the current column's header:
              /// interface UOM, UOM type, or the general grid paste. Formula columns take no paste
              /// at all.
              /// </summary>
              public void SelectionPaste() {
                  try
                  {
                      if (this.gridHistorianData.TableControl.CurrentCell.IsActive)
                      {
                          // The current cell's row and column give the column descriptor whose
                          // header picks the path.
                          int rowIndex = this.gridHistorianData.TableControl.CurrentCell.RowIndex;
                          int colIndex = this.gridHistorianData.TableControl.CurrentCell.ColIndex;
                          string headerText = this.gridHistorianData.TableControl.Table.TableModel.GetColumnDescriptorAt(rowIndex,colIndex).HeaderText;
                          if (headerText == HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_INTERFACEUOM"))
                          {
                              GridRangeInfoList grilRangeCol = this.gridHistorianData.TableControl.Model.SelectedRanges;
                              // Only a single selected cell range is handled; any other selection
                              // does nothing in this path.
                              if (grilRangeCol.Count == 1 && grilRangeCol.ActiveRange.IsCells)
                              {
                                  GridRangeInfo gRangeInfo = grilRangeCol.ActiveRange;
                                  for (int col = gRangeInfo.Left; col <= gRangeInfo.Right; col++)
                                  {
                                      // The UOM type that rows are compared against comes from the
                                      // grid's current record, not from the top row of each
                                      // column.
                                      Syncfusion.Windows.Forms.Grid.Grouping.GridRecord currentRecord = this.gridHistorianData.TableControl.Table.CurrentRecord as Syncfusion.Windows.Forms.Grid.Grouping.GridRecord;
                                      BELLATORHistData histData = currentRecord.GetData() as BELLATORHistData;
                                      if (histData != null)
                                      {
                                          string UOMTypeID = histData.UOMTypeID;
                                          // The value in the top row of the range is the value
                                          // copied down.
                                          object value = this.gridHistorianData.TableControl.Model[gRangeInfo.Top, col].CellValue;
                                          // Copying starts one row below the top. With rows 5 to 8
                                          // selected, where rows 6 and 7 share the current
                                          // record's UOM type and row 8 does not, rows 6 and 7 get
                                          // the value and the loop stops at row 8.
                                          for (int row = gRangeInfo.Top + 1; row <= gRangeInfo.Bottom; row++)
                                          {
                                              try
                                              {
                                                  // GetDisplayElementAt maps a grid row index to its
                                                  // element. Rows whose data is not BELLATORHistData
                                                  // are skipped without stopping the loop.
                                                  BELLATORHistData histData1 = this.gridHistorianData.TableControl.Model.GetDisplayElementAt(row).GetData() as BELLATORHistData;
                                                  if (histData1 != null)
                                                  {
                                                      string UOMTypeID1 = histData1.UOMTypeID;
                                                      if (UOMTypeID1 == UOMTypeID)
                                                      {
                                                          this.gridHistorianData.TableControl.Model[row, col].CellValue = value;
                                                      }
                                                      else
                                                      {
                                                          // The first row with a different UOM type ends
                                                          // copying for this column.
                                                          break;
                                                      }
                                                  }
                                              }
                                              catch (Exception exc)
                                              {

                                                  // An error on one row is logged and the next row is
                                                  // still tried.
                                                  Logger.LogMessage(typeof(SyncGridUtilities), "PasteSelection :" + exc.Message, Logger.Level.ERROR);

                                              }
                                          }
                                          // Repaints the grid after each column is done.
                                          this.gridHistorianData.Refresh();
                                      }
                                  }
                              }
                          }

                          else if (headerText == HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_UOMTYPE"))
                          {
                              // The UOM type path uses the same single-range rule as the interface
                              // UOM path.
                              GridRangeInfoList grilRangeCol = this.gridHistorianData.TableControl.Model.SelectedRanges;
                              if (grilRangeCol.Count == 1 && grilRangeCol.ActiveRange.IsCells)
                              {
                                  GridRangeInfo gRangeInfo = grilRangeCol.ActiveRange;
                                  for (int col = gRangeInfo.Left; col <= gRangeInfo.Right; col++)
                                  {
                                      Syncfusion.Windows.Forms.Grid.Grouping.GridRecord currentRecord = this.gridHistorianData.TableControl.Table.CurrentRecord as Syncfusion.Windows.Forms.Grid.Grouping.GridRecord;
                                      BELLATORHistData histData = currentRecord.GetData() as BELLATORHistData;
                                      if (histData != null)
                                      {
                                          string UOMTypeID = histData.UOMTypeID;
                                          object value = this.gridHistorianData.TableControl.Model[gRangeInfo.Top, col].CellValue;
                                          for (int row = gRangeInfo.Top + 1; row <= gRangeInfo.Bottom; row++)
                                          {
                                              try
                                              {
                                                  // Each row below the top whose data is a
                                                  // BELLATORUserHistData takes the current record's
                                                  // UOM type ID; the top row is left as it is.
                                                  BELLATORUserHistData bellatorUOM = this.gridHistorianData.TableControl.Model.GetDisplayElementAt(row).GetData() as BELLATORUserHistData;
                                                  if (bellatorUOM != null)
                                                  {
                                                      if (UOMTypeID != null)
                                                      {
                                                          bellatorUOM.UOMTypeID = UOMTypeID;
                                                          // Model and interface units are worked out again for
                                                          // the new type, as in the drop-down close handler.
                                                          // This needs at least one project configuration row.
                                                          BELLATORProjectConfiguration projCfg = _bellatorProjConfigs[0];
                                                          string meCe = _bellatorMeasSystemDefs.GetLocaleUOM(projCfg.MeasurementSystemCEID, UOMTypeID);
                                                          string msUI = _bellatorMeasSystemDefs.GetLocaleUOM(projCfg.MeasurementSystemUserInterfaceID, UOMTypeID);
                                                          if (meCe != null && meCe.Trim() != "")
                                                          {
                                                              // A blank or null CE unit leaves ModelUOM as empty
                                                              // text.
                                                              bellatorUOM.ModelUOM = meCe;
                                                          }
                                                          else
                                                          {
                                                              bellatorUOM.ModelUOM = "";
                                                          }
                                                          bellatorUOM.InterfaceUnits = msUI;
                                                          // Historian units and interface value are cleared
                                                          // for the new type.
                                                          bellatorUOM.HistUnits = "";
                                                          bellatorUOM.InterfaceValue = "";


                                                      }
                                                  }

                                              }
                                              catch (Exception exc)
                                              {

                                                  Logger.LogMessage(typeof(SyncGridUtilities), "PasteSelection :" + exc.Message, Logger.Level.ERROR);

                                              }
                                          }
                                          this.gridHistorianData.Refresh();
                                      }
                                  }
                              }
                          }
                          else if (headerText != HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_CUSTOMFORMULA") && headerText != HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_FORMULA") && headerText != HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_CONVERSIONFORMULA"))
                          {
                              // Every other column except the three formula columns uses the
                              // general paste.
                              SyncGridUtilities.PasteSelection(this.gridHistorianData);
                          }
                      }
                  }
                  catch (Exception exc)
                  {

                      // A failure anywhere in the paste is logged and not shown to the user.
                      Logger.LogMessage(typeof(SyncGridUtilities), "PasteSelection :" + exc.Message, Logger.Level.ERROR);

                  }
              }
        public void InsertNewRows() { }
        /// <summary>
        /// The Parent tab control property gets or sets the parent tab control.
        /// </summary>
        public TabControl ParentTabControl
        {
            get { return _parentTabControl; }
            set { _parentTabControl = value; }
        }
        /// <summary>
        /// The Parent tab page property gets or sets the parent tab page.
        /// </summary>
        public TabPage ParentTabPage
        {
            get { return _parentTabPage; }
            set { _parentTabPage = value; }
        }
        #endregion Methods
        
        /// <summary>
        /// Puts this form's hashtable and reset options back into the static formula store, then
        /// updates the conversion formula flag.
        /// </summary>
        private void DataHistorianPoints_Activated(object sender, EventArgs e)
        {
            BELLATORFormulaDataStore.DataSource = bellatorFormulaHistData;
            BELLATORFormulaDataStore.ModeFlag = false;
            BELLATORFormulaDataStore.ShowGroupedAttributes = false;
            BELLATORFormulaDataStore.SourceLookupPropertyID = null;
            BELLATORFormulaDataStore.SourceLookupQualifierID = null;
            SetConversionFormualDataStore();
        }
        
        /// <summary>
        /// WM_SETREDRAW with 0 stops the grid from repainting.
        /// </summary>
        private void button1_Click(object sender, System.EventArgs e)
        {
            SendMessage(gridHistorianData.Handle, WM_SETREDRAW, 0, 0);
        }

        private void button2_Click(object sender, System.EventArgs e)
        {
            // WM_SETREDRAW with 1 turns repainting back on; Invalidate(true) then repaints the
            // grid and its child controls.
            SendMessage(gridHistorianData.Handle, WM_SETREDRAW, 1, 0);
            gridHistorianData.Invalidate(true);
        }
        /// <summary>
        /// Before an interface UOM or historian UOM drop-down opens, narrows its list to the UOMs
        /// of the row's UOM type.
        /// </summary>
        private void gridHistorianData_TableControlCurrentCellShowingDropDown(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlCurrentCellShowingDropDownEventArgs e)
        {
            
            // The drop-down at row index 3 is left as it is.
            if (e.TableControl.CurrentCell.RowIndex == 3)
                return;
            GridTableModel gridTable = this.gridHistorianData.Table.TableModel;

            if (gridTable.GetColumnDescriptorAt(e.TableControl.CurrentCell.RowIndex, e.TableControl.CurrentCell.ColIndex) == null)
                return;
            if (gridTable.GetColumnDescriptorAt(e.TableControl.CurrentCell.RowIndex, e.TableControl.CurrentCell.ColIndex).HeaderText == HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_INTERFACEUOM") || gridTable.GetColumnDescriptorAt(e.TableControl.CurrentCell.RowIndex, e.TableControl.CurrentCell.ColIndex).HeaderText == HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_HISTUOM"))
            {
                string UOMTypeID = "";
                try
                {
                    // The cast throws when there is no current record or its data is not
                    // BELLATORHistData. The error is logged and UOMTypeID stays empty, so the list
                    // is not changed.
                    UOMTypeID = ((BELLATORHistData)((Syncfusion.Grouping.Element)e.TableControl.Table.CurrentRecord).GetData()).UOMTypeID;
                }
                catch (Exception excep)
                {
                    Logger.LogMessage(typeof(DataHistorianPoints), excep.Message, Logger.Level.ERROR);
                }

                if (UOMTypeID != "" && UOMTypeID != null)
                {
                    {

                        // The combo's list is replaced by this type's UOMs sorted by Name, and
                        // choice-list support is turned off.
                        LRRUOMs uoms = BELLATORModel.ChildModel.GetUOMsFromUOMTypeID(UOMTypeID);
                        Syncfusion.Windows.Forms.Grid.GridComboBoxCellRenderer cmb = (e.TableControl.CurrentCell.Renderer as Syncfusion.Windows.Forms.Grid.GridComboBoxCellRenderer);
                    

                        cmb.ListBoxPart.DataSource = uoms;
                        uoms.SortColumn = "Name";
                        uoms.Sort();
                        ((Syncfusion.Windows.Forms.Grid.GridDropDownCellModel)(cmb.Model)).SupportsChoiceList = false;
                        // When the type has no UOMs, the user is told after the empty list is set.
                        if (uoms.Count == 0)
                        {
                            BELLATORMessagBox.ShowMessage("SID_UOMNOTDEFINED", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// This event occurs after the drop-down proposed by the CurrentCell property is closed.
        /// </summary>

        private void gridHistorianData_TableControlCurrentCellCloseDropDown(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlPopupClosedEventArgs e)
        {
            // Applies a unit chosen from a drop-down to the current row and then ends the edit.
            // For interface UOM the value is converted; for UOM type the row's units are worked
            // out again.
            int rowIndex = e.TableControl.CurrentCell.RowIndex;
            int colIndex = e.TableControl.CurrentCell.ColIndex;
            GridTableModel gridTable = this.gridHistorianData.Table.TableModel;
            if (gridTable.GetColumnDescriptorAt(e.TableControl.CurrentCell.RowIndex, e.TableControl.CurrentCell.ColIndex) == null)
                return;
            if (gridTable.GetColumnDescriptorAt(rowIndex, colIndex).HeaderText == HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_INTERFACEUOM"))
            {
                if (e.TableControl.Table.CurrentRecord == null)
                    return;
                // The row's ModelUOM is passed as the unit the interface value is converted from,
                // and the chosen value as the unit it is converted to.
                BELLATORUserHistData histData = (BELLATORUserHistData)((Syncfusion.Grouping.Element)e.TableControl.Table.CurrentRecord).GetData();
                string oldUOM = histData.ModelUOM;
                string currentUOM = e.TableControl.CurrentCell.Renderer.ControlValue == null ? "" : e.TableControl.CurrentCell.Renderer.ControlValue.ToString(); 
                ConvertUOM(histData, oldUOM, currentUOM);
            }

            if (gridTable.GetColumnDescriptorAt(rowIndex, colIndex).HeaderText == HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_UOMTYPE"))
            {
                if (e.TableControl.Table.CurrentRecord == null)
                    return;
                BELLATORUserHistData histData = (BELLATORUserHistData)((Syncfusion.Grouping.Element)e.TableControl.Table.CurrentRecord).GetData();
                string currentUOM = e.TableControl.CurrentCell.Renderer.ControlValue == null ? "" : e.TableControl.CurrentCell.Renderer.ControlValue.ToString(); 
                // An empty selection leaves the row untouched.
                if (currentUOM != "")
                {

                    BELLATORProjectConfiguration projCfg = _bellatorProjConfigs[0];

                    // The CE measurement system gives ModelUOM, with empty text as the fallback;
                    // the user-interface system gives InterfaceUnits. HistUnits and InterfaceValue
                    // are cleared for the new type.
                    string meCe = _bellatorMeasSystemDefs.GetLocaleUOM(projCfg.MeasurementSystemCEID, currentUOM);
                    string msUI = _bellatorMeasSystemDefs.GetLocaleUOM(projCfg.MeasurementSystemUserInterfaceID, currentUOM); //here iuser is proj_cfg user interface defenition id
                    if (e.TableControl.Table.CurrentRecord != null)
                    {
                        if (meCe != null && meCe.Trim() !=  "")
                        {
                            histData.ModelUOM = meCe;
                        }
                        else
                        {
                            histData.ModelUOM = "";
                        }
                        histData.InterfaceUnits = msUI;
                        histData.HistUnits = "";
                        histData.InterfaceValue = "";
                        
                    }
                }
            }
            // EndEdit commits the row's pending edits after either change, and also when neither
            // column matched.
            if (e.TableControl.Table.CurrentRecord != null)
                e.TableControl.Table.CurrentRecord.EndEdit();
        }

        /// <summary>
        /// Acts only when this button becomes checked. For each row, the unit its UOM type has in
        /// the user-interface measurement system becomes the target, and ConvertUOM converts from
        /// the row's ModelUOM.
        /// </summary>
        private void rdDefaultToInterfaceUOM_CheckedChanged(object sender, EventArgs e)
        {
            if (rdDefaultToInterfaceUOM.Checked)
            {
                // Reads the first project configuration, so at least one row must be loaded.
                BELLATORProjectConfiguration projCfg = _bellatorProjConfigs[0];
                foreach (BELLATORUserHistData histData1 in this._bellatorUserHistData)
                {
                    string meCe = _bellatorMeasSystemDefs.GetLocaleUOM(projCfg.MeasurementSystemUserInterfaceID, histData1.UOMTypeID);
                    string oldUOM = histData1.ModelUOM;
                    ConvertUOM(histData1, oldUOM, meCe);
                }

            }
        }

        /// <summary>
        /// Same as the interface handler, but the target unit comes from the CE measurement system.
        /// </summary>
        private void rdDefaultToModelUOM_CheckedChanged(object sender, EventArgs e)
        {
            if (rdDefaultToModelUOM.Checked)
            {
                BELLATORProjectConfiguration projCfg = _bellatorProjConfigs[0];
                foreach (BELLATORUserHistData histData1 in this._bellatorUserHistData)
                {
                    string meCe = _bellatorMeasSystemDefs.GetLocaleUOM(projCfg.MeasurementSystemCEID, histData1.UOMTypeID);
                    string oldUOM = histData1.ModelUOM;
                    ConvertUOM(histData1, oldUOM, meCe);
                }

            }
        }
        /// <summary>
        /// Sets InterfaceUnits to the new unit and converts the post-filter override from the
        /// previous interface units. It then converts the interface value from oldUOM into
        /// DisplayInterfaceValue. For example, value 10 going from unit A to unit B gets
        /// DisplayInterfaceValue set to UOMConversionUtility's result for 10, and interfaceVal
        /// records the same text.
        /// </summary>
        private void ConvertUOM(BELLATORUserHistData histData, string oldUOM, string currentUOM)
        {
            // Old values are captured before InterfaceUnits is overwritten, because the override
            // conversion needs the previous units.
            string interFaceValue = histData.InterfaceValue;
            string PostFilterUserOverride = histData.PostFilterUserOverride;
            string interFaceUnits = histData.InterfaceUnits;
            histData.InterfaceUnits = currentUOM;
            // A non-empty override is converted only when the interface units actually change.
            if (PostFilterUserOverride != null && PostFilterUserOverride != "")
            {
                if (interFaceUnits != currentUOM)
                {
                    histData.PostFilterUserOverride = UOMConversionUtility.ConvertUOM(interFaceUnits, currentUOM, PostFilterUserOverride, false, null);
                  
                }
            }
           
            // With no interface value, the underlying units and value stand in. If the underlying
            // units already match the new unit, the underlying value is restored into
            // InterfaceValue unchanged and nothing else runs.
            if (interFaceValue == null || interFaceValue == "")
            {
                oldUOM = histData.UnderlyingInterfaceUnits;
                interFaceValue = histData.UnderlyingInterfaceValue;
                if (oldUOM == currentUOM)
                {
                    histData.InterfaceValue = interFaceValue;
                    interfaceVal = interFaceValue;
                    return;

                }
            }
            // Conversion needs a value and both units to be non-empty; otherwise the display value
            // is left as it was.
            if (interFaceValue != null && interFaceValue != "" && oldUOM != null && oldUOM != "" && currentUOM != null && currentUOM != "")
            {
                if (oldUOM != currentUOM)
                {
                    string interfaceValue = UOMConversionUtility.ConvertUOM(oldUOM, currentUOM, interFaceValue, null);
                    histData.DisplayInterfaceValue = interfaceValue;
                    interfaceVal = interfaceValue;
                }
                else
                {
                    // When the units match, the display value is the stored interface value,
                    // unconverted.
                    histData.DisplayInterfaceValue = histData.InterfaceValue;
                    interfaceVal = histData.InterfaceValue;
                }
            }
        }
        /// <summary>
        /// Shows the interface value or post-filter override tooltip when the mouse is over one of
        /// those columns.
        /// </summary>
        private void gridHistorianData_TableControlCellMouseHover(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlCellMouseEventArgs e)
        {
            int interfaceValCellIndex = e.TableControl.TableDescriptor.Columns.IndexOf("InterfaceValue");
            int PostFiltercellIndex = e.TableControl.TableDescriptor.Columns.IndexOf("PostFilterUserOverride"); 
            // Descriptor indexes are offset by the indent column count to match grid column
            // indexes: InterfaceValue at descriptor index 4 with one indent column sits at grid
            // column 5.
            if (e.Inner.ColIndex == interfaceValCellIndex + e.TableControl.TableDescriptor.GetColumnIndentCount())
            {
                // Each tooltip is deactivated before its text is set and reactivated after, and
                // the other tooltip is switched off so only one shows.
                toolTip1.Active = false;
                toolTip2.Active = true;

                if (toolTip2 != null && toolTip2.Active)
                    toolTip2.Active = false;
                toolTip2.SetToolTip(this.gridHistorianData.TableControl,
                    string.Format("Interface Value : {0}", interfaceVal));
                toolTip2.Active = true;  
            }
            if (e.Inner.ColIndex == PostFiltercellIndex + e.TableControl.TableDescriptor.GetColumnIndentCount())
            {
                toolTip2.Active = false;
                // With no current record the tooltip shows the label alone.
                if(this.gridHistorianData.CurrencyManager.Position==-1)
                {
                    toolTip1.Active=true;
                    toolTip1.SetToolTip(this.gridHistorianData.TableControl,
                                           string.Format("Post Filter Override : "));
                    return;
                }
                toolTip1.Active = true;
                // The text comes from the grid's current record through the CurrencyManager, not
                // from the hovered row.
                BELLATORUserHistData userHistData = this.gridHistorianData.CurrencyManager.Current as BELLATORUserHistData;
                    if (toolTip1 != null && toolTip1.Active)
                        toolTip1.Active = false;
                  toolTip1.SetToolTip(this.gridHistorianData.TableControl,
                    string.Format("Post Filter Override : {0}", userHistData.PostFilterUserOverride));
              toolTip1.Active = true;
               
            }
        }

        /// <summary>
        /// When the current record changes, loads its tag UID, units, interface value and user
        /// constants into the static formula and conversion formula stores.
        /// </summary>
        private void gridHistorianData_CurrentRecordContextChange(object sender, Syncfusion.Grouping.CurrentRecordContextChangeEventArgs e)
        {
            // Acts only when e.Action equals WM_SETREDRAW cast to CurrentRecordAction and the
            // element has a record.
            if (e.Action == (Syncfusion.Grouping.CurrentRecordAction)WM_SETREDRAW && e.Record.GetRecord() != null)
            {
                // Both stores get the row's HistTagUID, or empty text when it is null.
                BELLATORFormulaDataStore.SourceObjectID = e.Record.GetRecord().GetValue("HistTagUID") == null ? "" : e.Record.GetRecord().GetValue("HistTagUID").ToString();
                BELLATORFormulaDataStore.ShowGroupedAttributes = false; BELLATORFormulaDataStore.SourceLookupPropertyID = null; BELLATORFormulaDataStore.SourceLookupQualifierID = null;
                BELLATORConversionFormulaDataStore.SourceObjectID = e.Record.GetRecord().GetValue("HistTagUID") == null ? "" : e.Record.GetRecord().GetValue("HistTagUID").ToString();
                
                // The conversion formula store gets the historian and model UOM names, the interface value and the user constants.
                string histUomID = null == e.Record.GetRecord().GetValue("HistUnits") ? "" : e.Record.GetRecord().GetValue("HistUnits").ToString();
                string histUom = "";
                // Blank unit IDs are not looked up and give empty names.
                if (histUomID.Trim() != "") histUom = BELLATORModel.ChildModel.GetUOMNameFromID(histUomID);
                BELLATORConversionFormulaDataStore.FromUOM = histUom;
                string modelUOMID = null == e.Record.GetRecord().GetValue("ModelUOM") ? "" : e.Record.GetRecord().GetValue("ModelUOM").ToString();
                string modelUOM = "";
                if (modelUOMID.Trim() != "") modelUOM = BELLATORModel.ChildModel.GetUOMNameFromID(modelUOMID);
                BELLATORConversionFormulaDataStore.ToUOM = modelUOM;
                BELLATORConversionFormulaDataStore.InterfaceValue = null == e.Record.GetRecord().GetValue("InterfaceValue") ? "" : e.Record.GetRecord().GetValue("InterfaceValue").ToString();
                // Only defined constants whose InputSourceID is not "2" and whose ID is not "0"
                // are passed to the conversion store.
                BELLATORConstants lrrconst = new BELLATORConstants();
                foreach (BELLATORConstant constant in BELLATORModel.ChildModel.ConstantsDefined)
                {
                    if (constant.InputSourceID != "2" && constant.ID != "0")
                    {
                        lrrconst.Add(constant);
                    }
                }
                BELLATORConversionFormulaDataStore.BELLATORConstUser = lrrconst;
                SetConversionFormualDataStore();

            }
        }

        /// <summary>
        /// On a click in row index 2, the three formula columns are sorted by their formula
        /// expression through the collection rather than by the grid.
        /// </summary>
        private void gridHistorianData_TableControlCellClick(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlCellClickEventArgs e)
        {
            if (e.Inner.RowIndex == 2)
            {
                GridTableModel gridTable = this.gridHistorianData.Table.TableModel;
                GridTableDescriptor gridTableDesc = e.TableControl.TableDescriptor;
                Syncfusion.Windows.Forms.Grid.Grouping.GridColumnDescriptor gColDesc = e.TableControl.Table.GetColumnDescriptorAt(e.Inner.RowIndex, e.Inner.ColIndex);
                string colDescName = gColDesc.Name;
                #region grid sorting
                if (colDescName == "FormulaObj" || colDescName == "ConversionFormulaObj" || colDescName == "CustomFormulaObj")
                {
                    // sortOrder is 0 when the column is unsorted or already ascending, and 1 when
                    // it is descending.
                    int sortOrder = 0;
                    if (gridTableDesc.SortedColumns.Contains(colDescName))
                    {
                        if (gridTableDesc.SortedColumns[colDescName].SortDirection == ListSortDirection.Ascending)
                            sortOrder = 0;
                        else
                            sortOrder = 1;
                    }
                    // The collection sorts itself by the chosen formula column.
                    _bellatorUserHistData.SortByFormulaExpression(sortOrder, colDescName);


                }
                else
                {
                    // Other columns return early when there is no current cell.
                    if (e.TableControl.CurrentCell.RowIndex == -1 || e.TableControl.CurrentCell.ColIndex == -1) return;
                    if (gridTable.GetColumnDescriptorAt(e.TableControl.CurrentCell.RowIndex, e.TableControl.CurrentCell.ColIndex) == null)
                    {
                    }
                }
                #endregion grid sorting
            }
        }
        #region Clearsort

        public void ClearSort()
        {
            // Clears the grid's sort through SyncGridUtilities.
            SyncGridUtilities.ClearSort(this.gridHistorianData);
        }

        public bool SupportsClearSort()
        {
            return true;
        }
        #endregion
        #region "Unimplenented Controlls CopyUOMTypes"
        public void CopyUOMTypes() { }
        public bool SupportsCopyUOMTypes() { return false; }
        #endregion "Unimplenented Controlls CopyUOMTypes ENDS HERE"

        #region Print Preview
        public void PrintPreview()
        {
            // Same rule as Print, but PrintData gets true, for preview.
            if (gridHistorianData.TableControl.CurrentCell.IsActive)
            {
                GridGroupingPrint gridGroupingPrint = new GridGroupingPrint();
                gridGroupingPrint.PrintData(this.gridHistorianData, true);
            }
        }

        #endregion

        #region UHTMigrDump

        public void ShowPropertyList() { }

        public bool SupportsResultsFilter() { return false; }

        public void ShowComponentList() { }

        public void LeftColMovement() { }

        public void RightColMovement() { }

        public void PageSetup()
        {
            // Opens page setup through a new GridGroupingPrint.
            GridGroupingPrint gridGroupingPrint = new GridGroupingPrint();
            gridGroupingPrint.PageSetUp();
        }

        public void Undo()
        { }

        public bool SupportsPageSetup()
        {
            return true;
        }

        public bool SupportsUndo()
        {
            return false;
        }

        #region Unimplemented Methods

        public void OpenCompositeView()
        { }

        public void TransposeView()
        { }

        public void OpenQuery()
        { }

        public void OpenView()
        { }

        public bool SupportsCompositeView()
        {
            return false;
        }

        #endregion //Unimplemented Methods
        #endregion UHTMigrDump


		#region prohibit deletion
		/// <summary>
		/// A Delete key press is noted so the next RecordDeleting event asks the user before
		/// deleting.
		/// </summary>
		protected override bool ProcessCmdKey( ref Message msg, Keys keyData )
		{
			if (keyData == Keys.Delete)
			{
				_isDeletePress = true;
			}
			return base.ProcessCmdKey (ref msg, keyData);
		}
		private bool _isDeletePress = false;
		private bool _isRecordeDel = false;

		/// <summary>
		/// Asks once per Delete key press and keeps the answer in _isRecordeDel, so one answer
		/// covers every record deleted before the next Delete key press.
		/// </summary>
		private void gridHistorianData_RecordDeleting(object sender, Syncfusion.Grouping.RecordEventArgs e)
		{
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
			// Until a Delete key press has been answered Yes, every deletion that reaches this
			// handler is cancelled. After a Yes, later deletions go through until another Delete
			// key press is answered No.
			if (!_isRecordeDel)
			{
				e.Cancel = true;
			}
		}
		#endregion
        /// <summary>
        /// Created in InitializeComponent and rebuilt on each popup by the Enable and Disable
        /// methods.
        /// </summary>
        private ContextMenu gridContext;
        /// <summary>
        /// Tooltip for the interface value column.
        /// </summary>
        private ToolTip toolTip2;
        /// <summary>
        /// Tooltip for the post-filter override column.
        /// </summary>
        private ToolTip toolTip1;

        #region dirty checks
        /// <summary>
        /// Always true, so the host always runs its dirty check for this form.
        /// </summary>
        public bool PerformDirtyChk
        {
            get { return true; }
        }
        #endregion
        #endregion Grid
        #endregion Methods

        /// <summary>
        /// For Level cells below row 3, sets the DropDownTree cell type and shows the name of the
        /// level whose LevelID matches the row's PlantUnit.
        /// </summary>
        private void gridHistorianData_QueryCellStyleInfo(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellStyleInfoEventArgs e)
        {
            if (e.TableCellIdentity.RowIndex < 0)
                return;
            if (e.TableCellIdentity.Table.TableModel.GetColumnDescriptorAt(e.TableCellIdentity.RowIndex, e.TableCellIdentity.ColIndex) == null)
                return;
            
            if (e.TableCellIdentity.Table.TableModel.GetColumnDescriptorAt(e.TableCellIdentity.RowIndex, e.TableCellIdentity.ColIndex).HeaderText == HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_LEVEL") && e.TableCellIdentity.RowIndex > 3)
            {
                e.Style.CellType = "DropDownTree";
                string plantunit = e.TableCellIdentity.DisplayElement.GetRecord().GetValue("PlantUnit") == null ? "" : e.TableCellIdentity.DisplayElement.GetRecord().GetValue("PlantUnit").ToString();
                if (plantunit != "")
                {
                    // PlantUnit 7 gives the filter LevelID = 7, and the first matching level's
                    // name becomes the cell text.
                    string strFilter = "LevelID = " + plantunit;
                    _levels.ItemFilter = strFilter;
                    GridTableCellStyleInfo info = new GridTableCellStyleInfo();
                    info = e.Style;
                    if (info != null)
                    {
                        if (_levels.Count > 0)
                            info.FormattedText = _levels[0].Name;
                        info.WrapText = true;
                        info.AutoSize = true;
                    }
                    // The filter is cleared at once so _levels is unfiltered for any other reader.
                    _levels.ItemFilter = "";

                }
            }
        }

        /// <summary>
        /// Picks the menu for the current row: the full set when it holds a BELLATORHistData with a
        /// non-empty tag, and Choose Columns alone otherwise.
        /// </summary>
        private void gridContext_Popup(object sender, EventArgs e)
        {
            Element rowElement = gridHistorianData.TableControl.Table.CurrentElement;
            Syncfusion.Windows.Forms.Grid.Grouping.GridRecord gridRecord = rowElement as Syncfusion.Windows.Forms.Grid.Grouping.GridRecord;
            if (rowElement != null)
            {
                Record rec = rowElement.GetRecord();
                if (rec != null)
                {
                    BELLATORHistData objHist = rec.GetData() as BELLATORHistData;
                    if (objHist != null)
                    {
                        if (objHist.HistTag != "" && objHist.HistTag != null)
                            EnableContextMenuItems();
                        else
                            DisableContextMenuItems();
                    }
                    else
                        DisableContextMenuItems();
                }
                else
                    DisableContextMenuItems();
            }
            else
                DisableContextMenuItems();
        }



    }
}
