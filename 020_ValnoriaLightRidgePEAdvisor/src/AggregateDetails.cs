/*
 * Provides the screen for editing aggregates. gridAggregates lists the aggregates, with a nested
 * Properties table for attributes and a Values table under each attribute. gridAggregateEqpmnts
 * lists site components and gridAggregateOfAggregates lists candidate child aggregates; ticking a
 * row in either adds or removes a BELLATORAggregateEquipment link in the shared model collection
 * and in the current aggregate's own AggregateEquipments list. When the current record in the top
 * grid changes, both lower grids are refiltered for that aggregate's equipment type and its
 * existing links are ticked again. Changing the equipment type column builds new attributes and
 * values from the master properties marked aggregatable. Save commits the shared collections in a
 * fixed order, stops at the first collection that reports an error, and rebuilds formula
 * expressions; the constructor and the Activated event seed the static BELLATORFormulaDataStore so
 * the formula editor works on this screen's data.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Data;

using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Syncfusion.Grouping;
using Syncfusion.Windows.Forms.Tools;

using Valnoria.BusinessObjects;
using Valnoria.Utils.MessageLogger;
using Valnoria.Globals.Enums;
using Valnoria.Utils.HeaderDispatcher;
using Valnoria.LightRidge.PEAdvisor.GridUtilities;
using Valnoria.Utils.MessageDispatcher;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects.Utilities;


namespace Valnoria.LightRidge.PEAdvisor
{
    /// <summary>
    /// Screen to define aggregates, their equipments, child aggregates and attributes.
    /// </summary>
    public class AggregateDetails : System.Windows.Forms.Form , ILRRUIContainer
    {
        /// <summary>
        /// Layout panels created in InitializeComponent: pnlTopAggr holds gridAggregates above
        /// splitter1, and pnlDownAggr splits pnlleftAggr (equipment grid) from pnlRightlAggr
        /// (child-aggregate grid) with splitter2.
        /// </summary>
        private System.Windows.Forms.Panel pnlFullAggr;
        private System.Windows.Forms.Panel pnlTopAggr;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.Panel pnlDownAggr;
        private System.Windows.Forms.Panel pnlleftAggr;
        private System.Windows.Forms.Splitter splitter2;
        private System.Windows.Forms.Panel pnlRightlAggr;
        /// <summary>
        /// Lists candidate child aggregates. Its unbound checkbox column, gridUnBoundAgg, marks the
        /// ones linked to the current aggregate, and edits are allowed only while the current
        /// aggregate is an aggregate of aggregates.
        /// </summary>
        private Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl gridAggregateOfAggregates;
        /// <summary>
        /// Top grid, bound to the shared aggregate collection, with nested Properties and Values
        /// tables; its current record decides what both lower grids show.
        /// </summary>
        private Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl gridAggregates;
        /// <summary>
        /// Lists site components of the current aggregate's equipment type; ticks in its unbound
        /// checkbox column, gridUnBoundEquip, mark the components linked to that aggregate.
        /// </summary>
        private Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl gridAggregateEqpmnts;

        /// <summary>
        /// Application object read from the AppDomain data slot; it supplies the database manager,
        /// the data store and the locale.
        /// </summary>
        private BELLATORApp _app;
        /// <summary>
        /// Refers to BELLATORModel.AggregatesObj once InitDataSource has run, so edits in
        /// gridAggregates change the model's own aggregate objects rather than a copy held by this
        /// screen.
        /// </summary>
        private BELLATORAggregates _bellatorAggregates;
        /// <summary>
        /// Data source of gridAggregateOfAggregates. The filter methods replace it with new lists,
        /// and declining the save prompt before a new row sets it to _bellatorAggregates itself,
        /// which is why InitDataSource checks for that before clearing it.
        /// </summary>
        private BELLATORAggregates _bellatorAggregatesforAggregates;
        /// <summary>
        /// Shared link collection from BELLATORModel.AggregateEquipmentsObj. A link has a
        /// ParentAggregateID and either an EquipmentID for a site component or a ChildAggregateID
        /// for a child aggregate; Save commits its pending changes.
        /// </summary>
        private BELLATORAggregateEquipments _bellatorAggregateEquipments;
        /// <summary>
        /// Data source of gridAggregateEqpmnts; each refilter of the equipment grid replaces it
        /// with a new list.
        /// </summary>
        private BELLATORSiteComponents _siteComponentsList;
        /// <summary>
        /// Candidate site components keyed by SiteComponentID. The filter methods add to it without
        /// clearing it, so it grows across calls until a context change, a type change or a click
        /// below the records clears it.
        /// </summary>
        private Hashtable htSiteComponents = new Hashtable();
        private TabControl _parentTabControl;
        private TabPage _parentTabPage;
        /// <summary>
        /// Unbound checkbox columns wired onto the equipment grid and the child-aggregate grid.
        /// Their selected records are the ticked rows; SetSelectedRecords ticks rows and
        /// GetSelectedRecords reads them back.
        /// </summary>
        private GridUnBoundColumn gridUnBoundEquip = new GridUnBoundColumn();
        private GridUnBoundColumn gridUnBoundAgg = new GridUnBoundColumn();
        /// <summary>
        /// String flag compared with "1" before a new aggregate row is started; Save,
        /// RefreshObjects and RefreshForm set it back to "0".
        /// </summary>
        private string _recordValueChanged = "0";
        /// <summary>
        /// ID of the aggregate to drop from the collection when the user declines to save before
        /// adding a new row; "" means there is none.
        /// </summary>
        private string _recordAggID = "";
        /// <summary>
        /// Duplicate checker registered on gridAggregates in the constructor.
        /// </summary>
        private DuplicateValidation _chkDuplicate = new DuplicateValidation();
        private BELLATORAggregateProperties _bellatorAggregateProperties;
        private BELLATORAggregatePropertyValues _bellatorAggregatePropertyValues;
        private BELLATORAggregateGroupedProperties _bellatorAggregateGroupedProperties;
        private BELLATORAggregateGroupedPropertyValues _bellatorAggregateGroupedPropertyValues;
        /// <summary>
        /// Locale used to choose the UOM shown for newly built aggregate attributes.
        /// </summary>
        private string _LocaleID;
        private BELLATORMasterProperties _bellatorMasterCompPpties;
        /// <summary>
        /// Master property Direction values keyed by PropID, filled by
        /// ConverMasterPropToAggregateProp and read by GenerateSimplePropertyValues. A PropID is
        /// stored the first time it is seen and kept for the life of the form, and a null Direction
        /// is stored as "".
        /// </summary>
        private Hashtable bellatorMasterPropertyDirections = new Hashtable();
        private BELLATORMasterComponents _bellatorMasterComps = new BELLATORMasterComponents();

        /// <summary>
        /// Set to the shared formula collection by InitDataSource.
        /// </summary>
        private BELLATORFormulas _bellatorTotalFormulas;

        /// <summary>
        /// Formula collection created in the constructor and refreshed by RefreshObjects and
        /// RefreshForm.
        /// </summary>
        private BELLATORFormulas _bellatorFormulas = null;

        /// <summary>
        /// Slot table handed to BELLATORFormulaDataStore.DataSource by the constructor and again on
        /// each Activated event; its six slots are filled once, in the constructor.
        /// </summary>
        Hashtable bellatorFormulaSiteComponents = new Hashtable();
        /// <summary>
        /// This Dictionary is used to hold lists of site components, one for each aggregate.
        /// </summary>
        private Dictionary<string, BELLATORSiteComponent> bellatorSiteComponentList = new Dictionary<string, BELLATORSiteComponent>();

        /// <summary>
        /// Scratch holder for the key being handled inside the filter loops; set back to "" after
        /// each loop.
        /// </summary>
        private string _sSiteComponentList = "";
        // Below object is used to call UOM Calculation functions
        private AggregateFormula objAggregateFormula = new AggregateFormula();

        private BELLATORAggregates _Aggregates = new BELLATORAggregates();
        /// <summary>
        /// Formulas that GenerateSimplePropertyValues scans to set FormulaID on new values. It
        /// starts empty and is replaced with the model's changed formulas each time
        /// FillFormulaForPropertyValues runs.
        /// </summary>
        private BELLATORFormulas objFormulas = new BELLATORFormulas();
        /// <summary>
        /// Wired to gridAggregates in the constructor and unwired in AggregateDetails_Closed.
        /// </summary>
        private GridExcelFormatter _gridExcelFormatter = new GridExcelFormatter();
        /// <summary>
        /// Set by ProcessCmdKey when Delete is pressed, and cleared by
        /// gridAggregates_RecordDeleting after it has asked for confirmation.
        /// </summary>
        private bool _isDeletePress = false;
        /// <summary>
        /// Holds the last answer to the delete prompt. It outlives the key press, so RecordDeleting
        /// events raised without a new Delete press, such as one per row in a multi-row delete,
        /// reuse the same answer.
        /// </summary>
        private bool _isRecordeDel = false;


        /// <summary>
        /// Builds the controls first, then loads the model fields, then binds. The Bind methods
        /// read _bellatorAggregates, _siteComponentsList and the other fields that InitDataSource
        /// sets, so InitDataSource must run before them.
        /// </summary>
        public AggregateDetails()
        {
            InitializeComponent();

            // The lines below dereference _app, so the "AppObject" slot of the AppDomain must be
            // set before this form is created.
            _app = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
            _gridExcelFormatter.WireGrid(gridAggregates);
            _LocaleID = _app.AppLocaleID; //To get the AppLocaleID - US


            // Registers duplicate checking on gridAggregates with the "AggregateID" and "Name"
            // columns; the other three arguments are passed as null.
            _chkDuplicate.ChkDuplicate(gridAggregates, "AggregateID", null, "Name", null, null);

            // Populates the objects of all the collections
            InitDataSource();

            // Binding the aggregates group to the first - primary grouping control
            BindAggregateGrid();
            //Binding the Site Components group to the secondary grouping control
            BindAggregateEqpmntsGrid();
            // Binding the grid for Aggregate of Aggregates
            BindAggregateOfAggregatesGrid();

            ((TableDescriptor)gridAggregates.TableDescriptor).SortedColumns.Add("Name");
            ((TableDescriptor)gridAggregateEqpmnts.TableDescriptor).SortedColumns.Add("Name");
            ((TableDescriptor)gridAggregateOfAggregates.TableDescriptor).SortedColumns.Add("Name");

            //Initializing the FormulaDataStore

            BELLATORMasterComponents bellatorSiteCompsO = BELLATORModel.Model; 

            // Cleared first because Hashtable.Add throws ArgumentException when a key already
            // exists, and slots 0 to 5 are added with Add.
            bellatorFormulaSiteComponents.Clear();

            // Slot layout read by BELLATORFormulaDataStore: 0 is the master component model, 1 to 3 are
            // fixed name strings, 4 is the aggregate property collection and 5 the aggregate
            // collection. Changing an index or its order changes what the formula editor finds in
            // each slot.
            bellatorFormulaSiteComponents.Add(0, bellatorSiteCompsO);
            bellatorFormulaSiteComponents.Add(1, "MasterComponents");
            bellatorFormulaSiteComponents.Add(2, "SiteComponentsObj");
            bellatorFormulaSiteComponents.Add(3, "Properties");
            bellatorFormulaSiteComponents.Add(4, _bellatorAggregateProperties);
            bellatorFormulaSiteComponents.Add(5, _bellatorAggregates);
            
            // BELLATORFormulaDataStore is static shared state. AggregateDetails_Activated sets the same
            // values again, so every open screen leaves its own data in place when it gets focus.
            BELLATORFormulaDataStore.DataSource = bellatorFormulaSiteComponents;
            BELLATORFormulaDataStore.ModeFlag = true;
            // The data store receives the ID-keyed dictionary behind the shared aggregate
            // collection. Unlike DataSource, AggregateDetails_Activated does not set it again.
            BELLATORFormulaDataStore.Aggregates = _bellatorAggregates.AggregatesHash;

            // Set the default values for BELLATORFormulaDataStore
            BELLATORFormulaDataStore.ShowGroupedAttributes = false;
            // Defaults for simple values: grouped attributes hidden and no lookup property or
            // qualifier. The Values branch of gridAggregates_CurrentRecordContextChange sets the
            // same three values again.
            BELLATORFormulaDataStore.SourceLookupPropertyID = null;
            BELLATORFormulaDataStore.SourceLookupQualifierID = null;

            _bellatorFormulas = new BELLATORFormulas();

        }

        /// <summary>
        /// Clean up any resources being used.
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

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private System.ComponentModel.Container components = null;
        
        /// <summary>
        /// Designer layout. pnlTopAggr is docked to the top and 288 high, splitter1 sits under it,
        /// and pnlDownAggr fills the rest. Inside that, pnlleftAggr is docked left and 528 wide,
        /// and pnlRightlAggr fills the remainder. Both lower grids start with edit, new and remove
        /// turned off; the Bind methods and the context handlers turn editing on later. The grid
        /// event handlers and the form's Activated and Closed handlers are wired here. The caption
        /// set here for gridAggregates is replaced in BindAggregateGrid.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlFullAggr = new System.Windows.Forms.Panel();
            this.pnlDownAggr = new System.Windows.Forms.Panel();
            this.pnlRightlAggr = new System.Windows.Forms.Panel();
            this.gridAggregateOfAggregates = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
            this.splitter2 = new System.Windows.Forms.Splitter();
            this.pnlleftAggr = new System.Windows.Forms.Panel();
            this.gridAggregateEqpmnts = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.pnlTopAggr = new System.Windows.Forms.Panel();
            this.gridAggregates = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
            this.pnlFullAggr.SuspendLayout();
            this.pnlDownAggr.SuspendLayout();
            this.pnlRightlAggr.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridAggregateOfAggregates)).BeginInit();
            this.pnlleftAggr.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridAggregateEqpmnts)).BeginInit();
            this.pnlTopAggr.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridAggregates)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlFullAggr
            // 
            this.pnlFullAggr.Controls.Add(this.pnlDownAggr);
            this.pnlFullAggr.Controls.Add(this.splitter1);
            this.pnlFullAggr.Controls.Add(this.pnlTopAggr);
            this.pnlFullAggr.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlFullAggr.Location = new System.Drawing.Point(0, 0);
            this.pnlFullAggr.Name = "pnlFullAggr";
            this.pnlFullAggr.Size = new System.Drawing.Size(984, 598);
            this.pnlFullAggr.TabIndex = 0;
            // 
            // pnlDownAggr
            // 
            this.pnlDownAggr.Controls.Add(this.pnlRightlAggr);
            this.pnlDownAggr.Controls.Add(this.splitter2);
            this.pnlDownAggr.Controls.Add(this.pnlleftAggr);
            this.pnlDownAggr.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlDownAggr.Location = new System.Drawing.Point(0, 291);
            this.pnlDownAggr.Name = "pnlDownAggr";
            this.pnlDownAggr.Size = new System.Drawing.Size(984, 307);
            this.pnlDownAggr.TabIndex = 2;
            // 
            // pnlRightlAggr
            // 
            this.pnlRightlAggr.Controls.Add(this.gridAggregateOfAggregates);
            this.pnlRightlAggr.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlRightlAggr.Location = new System.Drawing.Point(531, 0);
            this.pnlRightlAggr.Name = "pnlRightlAggr";
            this.pnlRightlAggr.Size = new System.Drawing.Size(453, 307);
            this.pnlRightlAggr.TabIndex = 2;
            // 
            // gridAggregateOfAggregates
            // 
            this.gridAggregateOfAggregates.BackColor = System.Drawing.SystemColors.Window;
            this.gridAggregateOfAggregates.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridAggregateOfAggregates.Location = new System.Drawing.Point(0, 0);
            this.gridAggregateOfAggregates.Name = "gridAggregateOfAggregates";
            this.gridAggregateOfAggregates.Size = new System.Drawing.Size(453, 307);
            this.gridAggregateOfAggregates.TabIndex = 0;
            this.gridAggregateOfAggregates.TableDescriptor.AllowEdit = false;
            this.gridAggregateOfAggregates.TableDescriptor.AllowNew = false;
            this.gridAggregateOfAggregates.TableDescriptor.AllowRemove = false;
            this.gridAggregateOfAggregates.Text = "gridGroupingControl3";
            this.gridAggregateOfAggregates.TopLevelGroupOptions.CaptionText = BELLATORHeaderText.GetHeaderString("SID_AGGREGAT") + " {RecordCount} " + BELLATORHeaderText.GetHeaderString("SID_ITEMS");
            this.gridAggregateOfAggregates.TopLevelGroupOptions.IsExpandedInitialValue = true;
            this.gridAggregateOfAggregates.TopLevelGroupOptions.ShowAddNewRecordAfterDetails = true;
            this.gridAggregateOfAggregates.TopLevelGroupOptions.ShowAddNewRecordBeforeDetails = false;
            this.gridAggregateOfAggregates.TopLevelGroupOptions.ShowCaptionPlusMinus = false;
            this.gridAggregateOfAggregates.TopLevelGroupOptions.ShowColumnHeaders = true;
            this.gridAggregateOfAggregates.VersionInfo = "3.301.0.0";
            this.gridAggregateOfAggregates.RecordValueChanged += new Syncfusion.Grouping.RecordValueChangedEventHandler(this.gridAggregateOfAggregates_RecordValueChanged);
            this.gridAggregateOfAggregates.TableControlCheckBoxClick += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlCellClickEventHandler(this.gridAggregateOfAggregates_TableControlCheckBoxClick);
            // 
            // splitter2
            // 
            this.splitter2.Location = new System.Drawing.Point(528, 0);
            this.splitter2.Name = "splitter2";
            this.splitter2.Size = new System.Drawing.Size(3, 307);
            this.splitter2.TabIndex = 1;
            this.splitter2.TabStop = false;
            // 
            // pnlleftAggr
            // 
            this.pnlleftAggr.Controls.Add(this.gridAggregateEqpmnts);
            this.pnlleftAggr.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlleftAggr.Location = new System.Drawing.Point(0, 0);
            this.pnlleftAggr.Name = "pnlleftAggr";
            this.pnlleftAggr.Size = new System.Drawing.Size(528, 307);
            this.pnlleftAggr.TabIndex = 0;
            // 
            // gridAggregateEqpmnts
            // 
            this.gridAggregateEqpmnts.BackColor = System.Drawing.SystemColors.Window;
            this.gridAggregateEqpmnts.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridAggregateEqpmnts.Location = new System.Drawing.Point(0, 0);
            this.gridAggregateEqpmnts.Name = "gridAggregateEqpmnts";
            this.gridAggregateEqpmnts.Size = new System.Drawing.Size(528, 307);
            this.gridAggregateEqpmnts.TabIndex = 1;
            this.gridAggregateEqpmnts.TableDescriptor.AllowEdit = false;
            this.gridAggregateEqpmnts.TableDescriptor.AllowNew = false;
            this.gridAggregateEqpmnts.TableDescriptor.AllowRemove = false;
            this.gridAggregateEqpmnts.Text = "gridGroupingControl3";
            this.gridAggregateEqpmnts.TopLevelGroupOptions.CaptionText = BELLATORHeaderText.GetHeaderString("SID_PLANT_ITEMS") + " {RecordCount} " + BELLATORHeaderText.GetHeaderString("SID_ITEMS");
            this.gridAggregateEqpmnts.TopLevelGroupOptions.IsExpandedInitialValue = true;
            this.gridAggregateEqpmnts.TopLevelGroupOptions.ShowAddNewRecordAfterDetails = true;
            this.gridAggregateEqpmnts.TopLevelGroupOptions.ShowAddNewRecordBeforeDetails = false;
            this.gridAggregateEqpmnts.TopLevelGroupOptions.ShowCaptionPlusMinus = false;
            this.gridAggregateEqpmnts.TopLevelGroupOptions.ShowColumnHeaders = true;
            this.gridAggregateEqpmnts.VersionInfo = "3.301.0.0";
            this.gridAggregateEqpmnts.RecordValueChanged += new Syncfusion.Grouping.RecordValueChangedEventHandler(this.gridAggregateEqpmnts_RecordValueChanged);
            this.gridAggregateEqpmnts.TableControlCheckBoxClick += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlCellClickEventHandler(this.gridAggregateEqpmnts_TableControlCheckBoxClick);
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter1.Location = new System.Drawing.Point(0, 288);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(984, 3);
            this.splitter1.TabIndex = 1;
            this.splitter1.TabStop = false;
            // 
            // pnlTopAggr
            // 
            this.pnlTopAggr.Controls.Add(this.gridAggregates);
            this.pnlTopAggr.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTopAggr.Location = new System.Drawing.Point(0, 0);
            this.pnlTopAggr.Name = "pnlTopAggr";
            this.pnlTopAggr.Size = new System.Drawing.Size(984, 288);
            this.pnlTopAggr.TabIndex = 0;
            // 
            // gridAggregates
            // 
            this.gridAggregates.BackColor = System.Drawing.SystemColors.Window;
            this.gridAggregates.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridAggregates.Location = new System.Drawing.Point(0, 0);
            this.gridAggregates.Name = "gridAggregates";
            this.gridAggregates.Size = new System.Drawing.Size(984, 288);
            this.gridAggregates.TabIndex = 0;
            this.gridAggregates.TableOptions.AllowSelection = Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Row
                        | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Column
                        | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Table
                        | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Cell
                        | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Multiple
                        | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Shift
                        | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Keyboard
                        | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.AlphaBlend
                        | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.MixRangeType;
            this.gridAggregates.Text = "gridGroupingControl1";
            this.gridAggregates.TopLevelGroupOptions.CaptionText = "Aggregate(s) Definition: {RecordCount} Items";
            this.gridAggregates.TopLevelGroupOptions.IsExpandedInitialValue = true;
            this.gridAggregates.TopLevelGroupOptions.ShowAddNewRecordAfterDetails = true;
            this.gridAggregates.TopLevelGroupOptions.ShowAddNewRecordBeforeDetails = false;
            this.gridAggregates.TopLevelGroupOptions.ShowCaptionPlusMinus = false;
            this.gridAggregates.TopLevelGroupOptions.ShowColumnHeaders = true;
            this.gridAggregates.TopLevelGroupOptions.ShowFilterBar = true;
            this.gridAggregates.VersionInfo = "3.301.0.0";
            this.gridAggregates.RecordDeleting += new Syncfusion.Grouping.RecordEventHandler(this.gridAggregates_RecordDeleting);
            this.gridAggregates.RecordValueChanged += new Syncfusion.Grouping.RecordValueChangedEventHandler(this.gridAggregates_RecordValueChanged);
            this.gridAggregates.TableControlCurrentCellShowingDropDown += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlCurrentCellShowingDropDownEventHandler(this.gridAggregates_TableControlCurrentCellShowingDropDown);
            this.gridAggregates.CurrentRecordContextChange += new Syncfusion.Grouping.CurrentRecordContextChangeEventHandler(this.gridAggregates_CurrentRecordContextChange);
            this.gridAggregates.TableControlCurrentCellCloseDropDown += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlPopupClosedEventHandler(this.gridAggregates_TableControlCurrentCellCloseDropDown);
            this.gridAggregates.TableControlCellClick += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlCellClickEventHandler(this.gridAggregates_TableControlCellClick);
            // 
            // AggregateDetails
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(984, 598);
            this.Controls.Add(this.pnlFullAggr);
            this.Name = "AggregateDetails";
            this.Tag = "SID_AGGREGAT";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Closed += new System.EventHandler(this.AggregateDetails_Closed);
            this.Activated += new System.EventHandler(this.AggregateDetails_Activated);
            this.pnlFullAggr.ResumeLayout(false);
            this.pnlDownAggr.ResumeLayout(false);
            this.pnlRightlAggr.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridAggregateOfAggregates)).EndInit();
            this.pnlleftAggr.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridAggregateEqpmnts)).EndInit();
            this.pnlTopAggr.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridAggregates)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #region Grids Events

        /// <summary>
        /// Handles a click in the child-aggregate checkbox column, and does so only when
        /// CheckForIsAggregateable accepts the current top-grid context. The cell value read below
        /// is the value before the click: "True" means the box is being cleared, so the matching
        /// link is removed, and "" means it is being ticked, so a new link is added. Any other
        /// value changes no link, but the column is still saved and the equipment grid is still
        /// refiltered.
        /// </summary>
        private void gridAggregateOfAggregates_TableControlCheckBoxClick(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlCellClickEventArgs e)
        {
            if (CheckForIsAggregateable())
            {
                string sAggEquipChildAggID = "";
                string sAggregateTypeID = "";
                bool bEqSel = false;

                // When the child-aggregate column has no ticked rows, the ticks in the equipment
                // grid are cleared as well.
                object[] arrRbSel = gridUnBoundAgg.GetSelectedRecords();
                if (arrRbSel.Length == 0)
                    gridUnBoundEquip.ClearSelectedRecords();

                // The clicked row's data must be a BELLATORAggregate; the lines that follow read
                // its AggregateID and EquipmentTypeID.
                BELLATORAggregate bellatorAggOfAgg = e.TableControl.Table.DisplayElements[e.Inner.RowIndex].GetData() as BELLATORAggregate;
                sAggEquipChildAggID = bellatorAggOfAgg.AggregateID == null ? "" : bellatorAggOfAgg.AggregateID.ToString(SymConverter.Culture); ;
                // The child's EquipmentTypeID becomes the component type used to refilter the
                // equipment grid at the end of the handler.
                sAggregateTypeID = bellatorAggOfAgg.EquipmentTypeID == null ? "" : bellatorAggOfAgg.EquipmentTypeID.ToString(SymConverter.Culture);

                // Get the Aggregate Info from the Current record of Aggregate Gridcontrol or 
                // from the parent record of the nested Attributes grid

                BELLATORAggregate bellatorAggregates_info = null;
                Element oTableElem;
                
                // The parent aggregate is the top-level current record. When no top-level record
                // is current, focus is inside a nested table, and the parent is found through that
                // table.
                if (gridAggregates.TableControl.Table.CurrentRecord != null)
                {
                    bellatorAggregates_info = gridAggregates.TableControl.Table.CurrentRecord.GetData() as BELLATORAggregate;
                }
                else
                {
                    oTableElem = gridAggregates.TableControl.Table.CurrentElement;
                    GridNestedTable oNestedTable = oTableElem as GridNestedTable;
                    
                    GridNestedTable oNestedTableCurrent = oNestedTable;
                    GridTableDescriptor oTableDescriptorCurrent = null;
                    GridTableModel oTableModelCurrent = new GridTableModel();
                    // Walks down the nested tables: each step moves to the current element of the
                    // child table, and the loop stops when that element is no longer a
                    // GridNestedTable. oNestedTable ends as the innermost nested table on the
                    // current path.
                    while (oNestedTableCurrent != null && oNestedTableCurrent.ChildTable != null)
                    {
                        oNestedTable = oNestedTableCurrent;
                        oNestedTableCurrent = oNestedTableCurrent.ChildTable.ParentTable.CurrentElement as GridNestedTable;
                        oTableDescriptorCurrent = oNestedTable.ParentTable.ParentTableDescriptor;
                    }
                    if (oNestedTable != null)
                    {
                        GridChildTable currentNestedTable = oNestedTable.ChildTable;
                        if (currentNestedTable != null)
                        {
                            // In a Values table the parent record is an attribute, so its
                            // AggregateID is used to look up the aggregate; in a Properties table
                            // the parent record is the aggregate itself. Any other table name
                            // leaves bellatorAggregates_info null.
                            if ( currentNestedTable.Name.Equals("Values"))
                            {
                                BELLATORAggregateProperty bellatorAggregateProperty = currentNestedTable.ParentDisplayElement.ParentRecord.GetData() as BELLATORAggregateProperty;
                                bellatorAggregates_info = BELLATORModel.AggregatesObj.GetAggregateFromID(bellatorAggregateProperty.AggregateID);
                            }
                            else if (currentNestedTable.Name.Equals("Properties"))
                            {
                                bellatorAggregates_info = currentNestedTable.ParentDisplayElement.ParentRecord.GetData() as BELLATORAggregate;
                            }
                        }
                    }
                }


                // If the row is getting unchecked
                if ((this.gridAggregateOfAggregates.TableModel[e.Inner.RowIndex, e.Inner.ColIndex]).CellValue.ToString() == "True")
                {
                    // Removing the Aggregate from the AggregateEquipments collection and then
                    // from the Current Aggregate AggregateEquipments collection 
                    BELLATORAggregateEquipment bellatorAggEquip_child_to_be_removed = null;
                    // Looks up the model's links for this parent and takes the first one whose
                    // ChildAggregateID equals the clicked child's ID. If none matches, null is
                    // passed to both Remove calls.
                    BELLATORAggregateEquipments bellatorAggregateEquipments = BELLATORModel.AggregateEquipmentsObj.GetAggregateEquipsFromParentAggregateID(bellatorAggregates_info.AggregateID);
                    foreach (BELLATORAggregateEquipment aggregateEquipInSite in bellatorAggregateEquipments)
                    {
                        if (aggregateEquipInSite.ChildAggregateID == sAggEquipChildAggID)
                        {
                            bellatorAggEquip_child_to_be_removed = aggregateEquipInSite;
                            break;
                        }
                    }
                    // The link is removed from the shared collection, whose changes Save commits,
                    // and from the aggregate's own list, so that both stay in step.
                    _bellatorAggregateEquipments.Remove(bellatorAggEquip_child_to_be_removed);
                    bellatorAggregates_info.AggregateEquipments.Remove(bellatorAggEquip_child_to_be_removed);
                }
                else if ((this.gridAggregateOfAggregates.TableModel[e.Inner.RowIndex, e.Inner.ColIndex]).CellValue.ToString() == "")
                {
                    //If the checkbox was checked newly
                    BELLATORAggregateEquipment bellatorAggEquip = new BELLATORAggregateEquipment();
                    // A child-aggregate link carries ChildAggregateID and leaves EquipmentID
                    // unset. GetSiteComponentsForAggregates relies on this: a link with no
                    // EquipmentID is followed into the child aggregate.
                    bellatorAggEquip.ChildAggregateID = bellatorAggOfAgg.AggregateID;
                    bellatorAggEquip.ParentAggregateID = bellatorAggregates_info.AggregateID;
                    bellatorAggregates_info.AggregateEquipments.Add(bellatorAggEquip);
                    _bellatorAggregateEquipments.Add(bellatorAggEquip);
                    // True only on a new tick. ApplyFinerFilterForAggGroupGrid then also removes
                    // the newly linked child's site components from the equipment list.
                    bEqSel = true;
                }
                // Makes the grid store the checkbox value at once, so the next click reads the
                // updated CellValue.
                e.TableControl.Table.TableModel.GetColumnDescriptorAt(e.Inner.RowIndex, e.Inner.ColIndex).FieldDescriptor.ForceImmediateSaveValue = true;
                // Rebuilds the equipment grid so it lists components of the child's type that no
                // ticked child aggregate already covers.
                ApplyFinerFilterForAggGroupGrid(sAggEquipChildAggID, sAggregateTypeID, bEqSel);
            }
        }

        //When a Site Component is checked /unchecked then an Aggregate equipment gets inserted
        //or removed out of the Aggregate's AggregateEqipments Collection. 
        //THis Collection will have AggregateEquipment objects whose ParentAggregateID is the current Aggregate
        //ID and ChildSiteComponentID will be the SiteComponent ID which is checked.
        private void gridAggregateEqpmnts_TableControlCheckBoxClick(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlCellClickEventArgs e)
        {
            // The sender is kept so CheckForUpdate can receive the grid. Both branches below find
            // the parent aggregate, add or remove the link in the shared collection and in the
            // aggregate's own list, and then record the change through CheckForUpdate.
            GridGroupingControl ggCtrl = sender as GridGroupingControl;

            //Get the SiteComponentID of the SiteComponent that is being checked off
            string SiteComponentID = "";
            bool blnDataChanged = false;
            // The clicked row's site component. A null SiteComponentID becomes "", which is the
            // EquipmentID a new link would then carry.
            BELLATORSiteComponent bellatorSiteComponentForEquip = e.TableControl.Table.DisplayElements[e.Inner.RowIndex].GetData() as BELLATORSiteComponent;
            SiteComponentID = bellatorSiteComponentForEquip.SiteComponentID == null ? "" : bellatorSiteComponentForEquip.SiteComponentID.ToString(SymConverter.Culture); ;
            // Adding the equipment to the AggregateEquipments  collection of the Entered Grid Control and then
            // to the Current Aggregate AggregateEquipments collection 

            BELLATORAggregate parentAggregate;
            string parentAggregateId;
            BELLATORAggregateEquipment bellatorAggEquip;
            // A top-level current record means the user is on an aggregate row. Otherwise focus is
            // inside a nested Properties or Values table, and the parent aggregate is reached
            // through that table.
            if (gridAggregates.TableControl.Table.CurrentRecord != null)
            {
                parentAggregate = gridAggregates.TableControl.Table.CurrentRecord.GetData() as BELLATORAggregate;
                // A null aggregate or a null AggregateID gives an empty parent ID.
                parentAggregateId = parentAggregate == null || parentAggregate.AggregateID == null ? "" : parentAggregate.AggregateID.ToString(SymConverter.Culture); 
                bellatorAggEquip = null;

                // In the scenario that the aggregate is selected and the checkbox is checked then add the row to the relationship table
                // if the checkbox gets un-checked then remove the row from the relationship table.
                if (parentAggregate != null)
                {
                    // An empty or "FALSE" CellValue (a box unticked before) means the box is being ticked
                    // and "TRUE" means it is being unticked. ToUpper allows any casing of the
                    // stored value.
                    if ((this.gridAggregateEqpmnts.TableModel[e.Inner.RowIndex, e.Inner.ColIndex]).CellValue.ToString().ToUpper() != "TRUE")
                    {
                        // The new link carries EquipmentID only. GetSiteComponentsForAggregates
                        // and CheckAggPropExistsInSitComp treat a link with an EquipmentID as a
                        // direct site component link.
                        bellatorAggEquip = new BELLATORAggregateEquipment();
                        bellatorAggEquip.EquipmentID = SiteComponentID;
                        bellatorAggEquip.ParentAggregateID = parentAggregateId;
                        _bellatorAggregateEquipments.Add(bellatorAggEquip);
                        parentAggregate.AggregateEquipments.Add(bellatorAggEquip);
                        
                    }
                    else if ((this.gridAggregateEqpmnts.TableModel[e.Inner.RowIndex, e.Inner.ColIndex]).CellValue.ToString().ToUpper() == "TRUE")
                    {
                        // The link to remove is looked up in the model by parent aggregate and
                        // site component ID. If no link matches, bellatorAggEquip stays null and null
                        // is passed to Remove and to CheckForUpdate.
                        BELLATORAggregateEquipments bellatorAggregateEquipments =
                            BELLATORModel.AggregateEquipmentsObj.GetAggregateEquipsFromParentAggregateID(parentAggregateId);
                        foreach (BELLATORAggregateEquipment tempBellatorAggEquip in bellatorAggregateEquipments)
                        {
                            if (tempBellatorAggEquip.EquipmentID == SiteComponentID)
                            {
                                bellatorAggEquip = tempBellatorAggEquip;
                                break;
                            }
                        }
                        _bellatorAggregateEquipments.Remove(bellatorAggEquip);
                        parentAggregate.AggregateEquipments.Remove(bellatorAggEquip);
                    }

                    //Call the method which will do all the equipment selection changed processing.
                    CheckForUpdate(bellatorSiteComponentForEquip, ggCtrl, bellatorAggEquip);
                }
            }
            else
            {
                // Same nested-table walk as in the child-aggregate click handler; oNestedTable
                // ends as the innermost nested table on the current path.
                Element oTableElem = gridAggregates.TableControl.Table.CurrentElement;
                GridNestedTable oNestedTable = oTableElem as GridNestedTable;
                //As the user is editing the child table then we need to get the data for the parent aggregates from the parent table 
                //record.
                GridNestedTable oNestedTableCurrent = oNestedTable;
                GridTableDescriptor oTableDescriptorCurrent = null;
                GridTableModel oTableModelCurrent = new GridTableModel();
                while (oNestedTableCurrent != null && oNestedTableCurrent.ChildTable != null)
                {
                    oNestedTable = oNestedTableCurrent;
                    oNestedTableCurrent = oNestedTableCurrent.ChildTable.ParentTable.CurrentElement as GridNestedTable;
                    oTableDescriptorCurrent = oNestedTable.ParentTable.ParentTableDescriptor;
                }
                if (oNestedTable != null)
                {
                    GridChildTable currentNestedTable = oNestedTable.ChildTable;
                    if (currentNestedTable != null)
                    {

                        // Reset before the name checks; it stays null when the nested table is
                        // neither "Values" nor "Properties".
                        parentAggregate = null;
                        // In a Values table the parent record is an attribute, so the aggregate is
                        // looked up by that attribute's AggregateID; in a Properties table the
                        // parent record is the aggregate.
                        if (currentNestedTable.Name.Equals("Values"))
                        {
                            BELLATORAggregateProperty bellatorAggregateProperty = currentNestedTable.ParentDisplayElement.ParentRecord.GetData() as BELLATORAggregateProperty;
                            parentAggregate = BELLATORModel.AggregatesObj.GetAggregateFromID(bellatorAggregateProperty.AggregateID);
                        }
                        else if (currentNestedTable.Name.Equals("Properties"))
                        {
                            parentAggregate = currentNestedTable.ParentDisplayElement.ParentRecord.GetData() as BELLATORAggregate;
                        }
                        parentAggregateId = parentAggregate.AggregateID == null ? "" : parentAggregate.AggregateID.ToString(SymConverter.Culture);
                        bellatorAggEquip = null;

                        // In the scenario that the aggregate is selected and the checkbox is checked then add the row to the relationship table
                        // if the checkbox gets un-checked then remove the row from the relationship table.
                        if (parentAggregate != null)
                        {
                            // Same tick test as the top-level branch: any CellValue other than
                            // "TRUE", in any casing, means the box is being ticked.
                            if ((this.gridAggregateEqpmnts.TableModel[e.Inner.RowIndex, e.Inner.ColIndex]).CellValue.ToString().ToUpper() != "TRUE")
                            {
                                bellatorAggEquip = new BELLATORAggregateEquipment();
                                bellatorAggEquip.EquipmentID = SiteComponentID;
                                bellatorAggEquip.ParentAggregateID = parentAggregateId;
                                _bellatorAggregateEquipments.Add(bellatorAggEquip);
                                parentAggregate.AggregateEquipments.Add(bellatorAggEquip);

                            }
                            else if ((this.gridAggregateEqpmnts.TableModel[e.Inner.RowIndex, e.Inner.ColIndex]).CellValue.ToString().ToUpper() == "TRUE")
                            {
                                BELLATORAggregateEquipments bellatorAggregateEquipments =
                                    BELLATORModel.AggregateEquipmentsObj.GetAggregateEquipsFromParentAggregateID(parentAggregateId);
                                foreach (BELLATORAggregateEquipment tempBellatorAggEquip in bellatorAggregateEquipments)
                                {
                                    if (tempBellatorAggEquip.EquipmentID == SiteComponentID)
                                    {
                                        bellatorAggEquip = tempBellatorAggEquip;
                                        break;
                                    }
                                }
                                _bellatorAggregateEquipments.Remove(bellatorAggEquip);
                                parentAggregate.AggregateEquipments.Remove(bellatorAggEquip);
                            }
                            //Call the method which will do all the equipment selection changed processing.
                            CheckForUpdate(bellatorSiteComponentForEquip, ggCtrl, bellatorAggEquip);
                        }
                    }
                }
            }
            // Runs after either branch, including when no parent aggregate was found, so the
            // checkbox value is stored in the grid at once.
            e.TableControl.Table.TableModel.GetColumnDescriptorAt(e.Inner.RowIndex, e.Inner.ColIndex).FieldDescriptor.ForceImmediateSaveValue = true;
        }
        //To check if the click action of the checkbox should be allowed or not.
        //Only if the current aggregate is an aggregate of aggregates it is allowed.
        private bool CheckForIsAggregateable()
        {
            // With no top-level record current, focus is in a nested table, and the answer depends
            // on that element's parent record. In a Properties table the parent is an aggregate
            // and its IsAggregateOfAggregates flag decides. In a Values table the parent is an
            // attribute, which takes the else branch and gives true.
            if (gridAggregates.TableControl.Table.CurrentRecord == null)
            {
                Element childGridElem = gridAggregates.TableControl.Table.CurrentElement;
                // GetType is compared exactly, so a subclass of BELLATORAggregate takes the else branch
                // and returns true.
                if (childGridElem.ParentRecord.GetData().GetType() == typeof(BELLATORAggregate))
                {
                    BELLATORAggregate bellatorAggregate = childGridElem.ParentRecord.GetData() as BELLATORAggregate;
                    if (bellatorAggregate.IsAggregateOfAggregates)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                    return true;
            }
            else
            {
                // On a top-level aggregate row its own IsAggregateOfAggregates flag decides
                // whether the child-aggregate ticks are processed.
                BELLATORAggregate bellatorAggregate = gridAggregates.TableControl.Table.CurrentRecord.GetData() as BELLATORAggregate;
                if (bellatorAggregate.IsAggregateOfAggregates)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        #endregion

        #region General Methods
        /// <summary>
        /// Returns true when the aggregate collection has no pending changes or when the user
        /// answers Yes to the save question; No returns false. The method does not save anything
        /// itself.
        /// </summary>
        private bool ValidateClose()
        {
            try
            {
                // Only aggregate changes are checked, so pending attribute, link or value changes
                // on their own return true without a prompt.
                if (_bellatorAggregates.GetChanges().Count > 0)
                {
                    DialogResult dRes = BELLATORMessagBox.ShowMessage("SID_SAVEINFO_QUESTION", "SID_LABEL", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (dRes == DialogResult.Yes)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                    return true;
            }
            catch (Exception e)
            {
                // Any exception is logged and reported as false.
                Logger.LogMessage(typeof(AggregateDetails), e.Message, Logger.Level.ERROR);
                return false;
            }
        }

        /// <summary>
        /// Rebinds the screen's fields to the shared BELLATORModel collections, so edits here change the
        /// same objects other screens use. Only the aggregate-of-aggregates list is a fresh copy
        /// loaded from the database.
        /// </summary>
        private void InitDataSource()
        {
            // Clears the previous child-aggregate list only when it is a separate list. After the
            // user declines the save prompt this field can point at the shared aggregate
            // collection, and clearing it then would empty the model's aggregates.
            if (_bellatorAggregatesforAggregates != null && _bellatorAggregatesforAggregates != BELLATORModel.AggregatesObj)
                _bellatorAggregatesforAggregates.Clear();
            // Starts empty; the equipment grid gets its rows later, when a record becomes current.
            _siteComponentsList = new BELLATORSiteComponents();

            // A separate list from the shared collection, filled from the database below and bound
            // to gridAggregateOfAggregates by BindAggregateOfAggregatesGrid.
            _bellatorAggregatesforAggregates = new BELLATORAggregates();

            // A single Aggregates object is maintained to populate all the Aggregate objects that 
            // shall display or hold aggregate objets
            _bellatorAggregates = BELLATORModel.AggregatesObj;

            // Holds the same link collection the model exposes, so the links the checkbox handlers
            // add and remove go straight into the model, and Save commits them.
            _bellatorAggregateEquipments = BELLATORModel.AggregateEquipmentsObj;

            //Aggregate Properties and Property values are common to both Aggregates and Equipments.
            _bellatorAggregateProperties = BELLATORModel.AggregatePropertiesObj;
            _bellatorAggregatePropertyValues = BELLATORModel.AggregatePropertyValuesObj;
            _bellatorAggregateGroupedProperties = BELLATORModel.AggregateGroupedPropertiesObj;
            _bellatorAggregateGroupedPropertyValues = BELLATORModel.AggregateGroupedPropertyValuesObj;

            _bellatorMasterCompPpties = BELLATORModel.MasterComponentPropertiesObj;

            _bellatorTotalFormulas = BELLATORModel.FormulasObj;

            // populates the aggregates for aggregate collection
            _app.DBManagerObj.PopulateCollection(_bellatorAggregatesforAggregates, false);


            // The sort is applied to the model's own values collection, so other users of
            // BELLATORModel.AggregatePropertyValuesObj see the same order.
            _bellatorAggregatePropertyValues.SortColumn = "ModeID";
            _bellatorAggregatePropertyValues.Sort();

            // Site components stuff
            BELLATORSiteComponents lrrtemp = BELLATORModel.SiteComponentsObj; // just incase anything in the site components list has changed, need to refresh
        }


        /// <summary>
        /// Builds a new aggregate attribute for aggregate sAggregateID from a master property. It
        /// copies name, description, UOM type, mode flag and IDs, takes the formula from the master
        /// property's AggregationRule, and picks the UOM for the current locale. As a side effect
        /// it records the master property's Direction for GenerateSimplePropertyValues.
        /// </summary>
        private BELLATORAggregateProperty ConverMasterPropToAggregateProp(BELLATORMasterProperty lmpObj, string sAggregateID)
        {
            BELLATORAggregateProperty lspObj = new BELLATORAggregateProperty();

            lspObj.AggregateID = sAggregateID;
            lspObj.Name = lmpObj.Name;
            lspObj.Description = lmpObj.Description;
            lspObj.UOMTypeID = lmpObj.MasterPropertyUOMTypeID;
            lspObj.ModeID = lmpObj.ModeID;
            BELLATORMeasurementSystemDefinitions measSystemDef = (BELLATORMeasurementSystemDefinitions)_app.BELLATORDataStoreObj.GetDataStoreObject(typeof(BELLATORMeasurementSystemDefinitions));

            // The UOM comes from the measurement system definitions in the app data store, chosen
            // for the app's locale and the attribute's UOM type.
            lspObj.UOM = measSystemDef.GetLocaleUOM(_LocaleID, lspObj.UOMTypeID);
            // The Contains check keeps Hashtable.Add from throwing when a second aggregate is
            // built from the same master property. It also means the first Direction seen for a
            // PropID is the one kept.
            if (!bellatorMasterPropertyDirections.Contains(lmpObj.PropID))
            {
                if (lmpObj.Direction == null)
                    bellatorMasterPropertyDirections.Add(lmpObj.PropID, "");
                else
                    bellatorMasterPropertyDirections.Add(lmpObj.PropID, lmpObj.Direction);
            }

            lspObj.Formula = lmpObj.AggregationRule;
            lspObj.MasterPropertyID = lmpObj.PropID;
            lspObj.MasterCompTypeID = lmpObj.ComponentID;
            return lspObj;
        }

        /// <summary>
        /// Builds the simple (non-grouped) values for a new attribute. Master property type "1"
        /// counts as simple here; other types get their values from
        /// CreateAggregateGroupedProperties, which the caller invokes. With the mode flag set there
        /// is one value per non-default project mode, so modes [default, A, B] give values for A
        /// and B; without it there is a single value for mode "0".
        /// </summary>
        private void AggregateCompPropertyAdded(BELLATORAggregateProperty aggregateProperty)
        {
            bool success = false;
            string sMasterPropertyID = aggregateProperty.MasterPropertyID;
            string sPropTypeID = BELLATORModel.MasterComponentPropertiesObj.GetMasterPropertyByID(sMasterPropertyID).Type;
            bool bGroup = false;
            // The type is read from the master property, which must exist; GetMasterPropertyByID
            // is dereferenced here without a null check.
            if (sPropTypeID != "1")
                bGroup = true;

            if (aggregateProperty.ModeID)
            {
                for (int i = 0; i < BELLATORModel.ProjectModes.Count; i++)
                {
                    BELLATORMode project = BELLATORModel.ProjectModes[i];
                    if (project.IsDefault)
                        continue;

                    if (!bGroup)
                        GenerateSimplePropertyValues(aggregateProperty, project.ModeId);
                }
            }
            else
            {
                if (!bGroup)
                    GenerateSimplePropertyValues(aggregateProperty, "0");
            }
        }

        //If group properties have been added for all the relevant site components, then they need to be added for
        //the aggregates too.
        private void CreateAggregateGroupedProperties(BELLATORAggregateProperty lscp)
        {
            // For each lookup property defined for the master property's type, creates a grouped
            // attribute under lscp and generates its values for each mode. Each grouped attribute
            // is added both to the shared grouped collection and to lscp.GroupPpties.
            string sMasterPropID = lscp.MasterPropertyID;
            string sPropTypeID = BELLATORModel.MasterComponentPropertiesObj.GetMasterPropertyByID(sMasterPropID).Type;
            // Data-array types get one value per mode with no qualifier; other types get one value
            // per lookup qualifier (see GenerateGroupedPropertyValues).
            bool bDataArrays = BELLATORModel.ChildModel.PropertyTypes.getPropertyTypeForID(sPropTypeID).IsDataArray;
            BELLATORLookUpProperties lookUpProps = BELLATORModel.LookUpProperties.getLookUpPropertiesForPropTypeID(sPropTypeID);

            foreach (BELLATORLookUpProperty lookUpProp in lookUpProps)
            {
                BELLATORAggregateGroupedProperty lscgp = new BELLATORAggregateGroupedProperty();
                // The grouped attribute points back to its parent aggregate attribute through the
                // parent's ID.
                lscgp.AggregatePropertyID = lscp.ID;
                lscgp.AttributeName = lookUpProp.Name;
                lscgp.AttributeDescription = lookUpProp.Description;
                lscgp.LookUpPropertiesID = lookUpProp.LookUpPropertiesID;
                lscgp.UOMTypeID = BELLATORModel.MasterComponentPropertiesObj.GetMasterPropertyByID(sMasterPropID).MasterPropertyUOMTypeID;
                BELLATORMeasurementSystemDefinitions measSystemDef = (BELLATORMeasurementSystemDefinitions)_app.BELLATORDataStoreObj.GetDataStoreObject(typeof(BELLATORMeasurementSystemDefinitions));
                lscgp.ModeID = lscp.ModeID;
                lscgp.PropertyID = lookUpProp.PropertyID;
                lscgp.MasterPropID = sMasterPropID;

                // Same mode rule as for simple values: one set of values per non-default project
                // mode, or a single set for mode "0".
                if (lscgp.ModeID)
                {
                    for (int i = 0; i < BELLATORModel.ProjectModes.Count; i++)
                    {
                        BELLATORMode project = BELLATORModel.ProjectModes[i];
                        if (project.IsDefault)
                            continue;
                        GenerateGroupedPropertyValues(lscgp, project.ModeId, bDataArrays);
                    }
                }
                else
                {
                    GenerateGroupedPropertyValues(lscgp, "0", bDataArrays);
                }
                // Added to the shared collection, which Save commits, and to the attribute's own
                // list, which DeleteChildObjectsForAggregate and the type-change handler walk.
                _bellatorAggregateGroupedProperties.Add(lscgp);
                lscp.GroupPpties.Add(lscgp);
            }
        }

        //Used to insert the Simple PropertyValues into the PropertyValues Collection.
        private void GenerateSimplePropertyValues(BELLATORAggregateProperty lscp, string sModeID)
        {
            // Creates one simple value for attribute lscp and mode sModeID. The value is added
            // only if none exists yet for that mode and attribute. Direction and editability are
            // set only when the master property's Direction was recorded by
            // ConverMasterPropToAggregateProp.
            BELLATORAggregatePropertyValue lspv = new BELLATORAggregatePropertyValue();

            lspv.ModeID = sModeID;
            // A value's AggregateID field holds the ID of its attribute, not of an aggregate. The
            // "Values" relation in BindAggregateGrid joins on ID to AggregateID for this reason.
            lspv.AggregateID = lscp.ID;

            if (lscp.MasterPropertyID != null)
            {
                // A PropID stored with a null Direction holds "", which still passes this check,
                // so the value becomes editable with an empty Direction.
                if (bellatorMasterPropertyDirections[lscp.MasterPropertyID.ToString(SymConverter.Culture)] != null)
                {
                    var direction = bellatorMasterPropertyDirections[lscp.MasterPropertyID.ToString(SymConverter.Culture)].ToString();
                    lspv.IsEditable = true;
                    lspv.ReadOnlyAccess = false;
                    lspv.Direction = direction;
                    // Example: master Direction "3" gives Direction "1" for mode "1" and keeps "3"
                    // for mode "2"; the text "Input/Output" is treated the same way as "3".
                    if (direction == "Input/Output" || direction == "3")
                    {
                        // For the Input/Output direction the values of mode "1"
                        // get the output direction, overriding the master property setting
                        if (sModeID == "1")
                            lspv.Direction = "1";
                    }
                }
            }


            // Scans objFormulas for a formula whose SourceObjectID equals the new value's ID. If
            // several match, the last one found sets FormulaID.
            if (objFormulas != null)
            {
                foreach (BELLATORFormula bellatorFormula in objFormulas)
                {
                    if (bellatorFormula.SourceObjectID == lspv.ID)
                        lspv.FormulaID = bellatorFormula.ID;
                }
            }

            // Duplicate guard: when a value already exists for this mode and attribute, the new
            // object is dropped and nothing is added to either collection.
            if (_bellatorAggregatePropertyValues.GetAggregateValueObjectForPropertyMode(sModeID, lscp.ID) == null)
            {
                _bellatorAggregatePropertyValues.Add(lspv);
                lscp.Values.Add(lspv);
            }


        }

        //Used to insert the GroupProperties - calc or tags - into the SiteComponentGroupedPropertyValues Collection.
        private void GenerateGroupedPropertyValues(BELLATORAggregateGroupedProperty lscgp,string sModeID, bool bDataArrays)
        {
            // A null PropertyID becomes "", which is then the key used to look up qualifiers.
            string sPropertyID = lscgp.PropertyID == null ? "" : lscgp.PropertyID.ToString(SymConverter.Culture); ;

            // Data arrays get one value with no qualifier. Otherwise there is one value per lookup
            // qualifier of the property; for example, 3 qualifiers and 2 non-default modes give 6
            // values for each grouped attribute.
            if (bDataArrays)
            {
                CreateAggregateGroupedPropValue(lscgp, sModeID, null);
            }
            else
            {
                BELLATORLookUpQualifiers lookUpQualifiers = BELLATORModel.LookUpQualifiers.getLookUpQualifiersForPropType(sPropertyID);

                foreach (BELLATORLookUpQualifier lookUpQualifier in lookUpQualifiers)
                {
                    CreateAggregateGroupedPropValue(lscgp, sModeID, lookUpQualifier);
                }
            }
        }

        //To insert new SiteComponentGroupedPropertyValue objects into the Collection.
        private void CreateAggregateGroupedPropValue(BELLATORAggregateGroupedProperty lscgp, string sModeID,
                                                         BELLATORLookUpQualifier objQualifierForGrpType)
        {
            // Creates one grouped value for a grouped attribute, a mode and an optional qualifier.
            // It copies the lookup IDs, makes the value editable, and takes the direction from the
            // master property with the same Input/Output rule as simple values.
            string sMasterPropID;
            string sAggregatePropID = lscgp.AggregateGroupedPropertyID == null ? "" : lscgp.AggregateGroupedPropertyID.ToString(SymConverter.Culture); ;

            BELLATORAggregateGroupedPropertyValue lscgpv = new BELLATORAggregateGroupedPropertyValue();

            // The value is tied to the grouped attribute through AggregateGroupedPropertyID, which
            // is read when the value is created.
            lscgpv.AggregateGroupPropertyID = lscgp.AggregateGroupedPropertyID;


            // With a null qualifier (the data-array case) LookUpQualifierID and QualifierID stay
            // unset.
            if (objQualifierForGrpType != null)
            {
                lscgpv.LookUpQualifierID = objQualifierForGrpType.LookUpQualifierID;
                lscgpv.QualifierID = objQualifierForGrpType.QualifierID;
            }
            lscgpv.LookUpPropertiesID = lscgp.LookUpPropertiesID;
            lscgpv.PropertyID = lscgp.PropertyID;
            lscgpv.ModeID = sModeID;

            lscgpv.ReadOnlyAccess = false;
            lscgpv.IsEditable = true;

            sMasterPropID = lscgp.MasterPropID == null ? "" : lscgp.MasterPropID.ToString(SymConverter.Culture); ;

            lscgpv.MasterPropID = sMasterPropID;

            // sMasterPropID is never null after the conversion above, so only "" skips this block
            // and leaves Direction unset.
            if (sMasterPropID != null && sMasterPropID != "")
            {
                BELLATORMasterProperty bellatorMasterProperty = BELLATORModel.MasterComponentPropertiesObj.GetMasterPropertyByID(sMasterPropID);
                string direction = bellatorMasterProperty.Direction == null ? "" : bellatorMasterProperty.Direction.ToString(SymConverter.Culture); ;
                // Example: master Direction "Input/Output" or "3" with mode "1" gives Direction
                // "1"; other modes keep the master value.
                if (direction == "Input/Output" || direction == "3")
                {
                    if (sModeID == "1")
                        direction = "1";
                }
                lscgpv.Direction = direction;
            }

            // Added to the shared grouped value collection, which Save commits, and to the grouped
            // attribute's own list, which the delete paths walk.
            _bellatorAggregateGroupedPropertyValues.Add(lscgpv);


            lscgp.GroupPptiesQualifierValues.Add(lscgpv);

        }

        #endregion

        /// <summary>
        /// Rebuilds the equipment grid for an aggregate-of-aggregates context. Site components of
        /// type sCompType are added to the candidate table, and then the components reachable
        /// through ticked child aggregates are removed. Example: type T has components C1, C2 and
        /// C3, and a ticked child aggregate links C2, so the grid shows C1 and C3.
        /// </summary>
        private void ApplyFinerFilterForAggGroupGrid(string sAggregateID, string sCompType, bool bAggSelected)
        {
            _siteComponentsList = new BELLATORSiteComponents();
            BELLATORSiteComponents siteCmpsForMasterCompID =
                BELLATORModel.SiteComponentsObj.FilterSiteComponentsByMasterComponentID(sCompType);
            
            // Every component of the type is added back first, so a component removed by an
            // earlier call appears again once its child aggregate is no longer ticked.
            foreach (BELLATORSiteComponent bellatorSiteComp in siteCmpsForMasterCompID)
                if (!htSiteComponents.Contains(bellatorSiteComp.SiteComponentID))
                    htSiteComponents.Add(bellatorSiteComp.SiteComponentID, bellatorSiteComp);

            // From the child-aggregate click handler, sAggregateID is the clicked child; from the
            // context handlers it is the current aggregate, with bAggSelected false.
            BELLATORAggregate aggregate = _bellatorAggregates.GetAggregateFromID(sAggregateID);
            object[] arrAggSel = gridUnBoundAgg.GetSelectedRecords();
            foreach (object aggselobj in arrAggSel)
            {
                // Keeps only selected objects whose ToString gives the full BELLATORAggregate type
                // name, which is the default object.ToString result.
                if (aggselobj.ToString() == "Valnoria.LightRidge.BusinessObjects.BELLATORAggregate")
                {
                    BELLATORAggregate aggregateselected = aggselobj as BELLATORAggregate;
                    // A ticked row equal to sAggregateID has its components removed only when
                    // bAggSelected is true. Every other ticked aggregate has its components
                    // removed regardless.
                    if (aggregateselected.AggregateID == sAggregateID && bAggSelected == true)
                    {
                        //If the aggregate has been aggregate selected the process for that,
                        //get all the SiteComponents
                        GetSiteComponentsForAggregates(aggregateselected);
                        foreach (string aggEqSelSiteComponentsAg in bellatorSiteComponentList.Keys)
                        {
                            _sSiteComponentList = aggEqSelSiteComponentsAg.ToString();
                            if (htSiteComponents.Contains(_sSiteComponentList))
                                htSiteComponents.Remove(_sSiteComponentList);
                        }
                        // bellatorSiteComponentList is shared across calls and builds up inside
                        // GetSiteComponentsForAggregates, so it must be cleared after each use.
                        bellatorSiteComponentList.Clear();
                        _sSiteComponentList = "";
                    }
                    else if (aggregateselected.AggregateID != sAggregateID)
                    //wasn't the entry aggregate
                    {
                        GetSiteComponentsForAggregates(aggregateselected);
                        foreach (string aggEqSelSiteComponentsAg in bellatorSiteComponentList.Keys)
                        {
                            _sSiteComponentList = aggEqSelSiteComponentsAg.ToString();
                            if (htSiteComponents.Contains(_sSiteComponentList))
                                htSiteComponents.Remove(_sSiteComponentList);
                        }
                        bellatorSiteComponentList.Clear();
                        _sSiteComponentList = "";
                    }
                }
            }
            // When the clicked child has just been ticked, its components are removed again
            // directly, whether or not the grid's selection already includes it.
            if (bAggSelected == true)
            {
                // Get all the SiteComponents attached to this aggregate and take out
                // the ones that are linked to the current aggregate.
                GetSiteComponentsForAggregates(aggregate);
                foreach (string sSiteComponentListStr in bellatorSiteComponentList.Keys)
                {
                    _sSiteComponentList = sSiteComponentListStr.ToString();
                    if (htSiteComponents.Contains(_sSiteComponentList))
                        htSiteComponents.Remove(_sSiteComponentList);
                }
                bellatorSiteComponentList.Clear();
                _sSiteComponentList = "";
            }

            foreach (string sSiteCompHtKey in htSiteComponents.Keys)
            {
                _sSiteComponentList = sSiteCompHtKey.ToString();
                if (htSiteComponents.Contains(_sSiteComponentList))
                {
                    _siteComponentsList.Add(htSiteComponents[_sSiteComponentList] as BELLATORSiteComponent);
                }
            }

            // Relations are cleared and the source set to null before rebinding, so the grid
            // rebuilds from the new list.
            gridAggregateEqpmnts.TableDescriptor.Relations.Clear();
            gridAggregateEqpmnts.DataSource = null;
            gridAggregateEqpmnts.DataSource = _siteComponentsList;
        }

        // Restricts the viewing of the Site components based on the Master Component Type Selected.
        // If aggregatable is not checked, then get the aggregates by master component id,
        // if it is checked then get the aggregates of aggregates for the parent Aggregate.
        private void ApplyFiltersForAggDtlGrids(string sCompType, string sAggregatable, string sAggregateID, bool bAddNew)
        {
            // Rebinds both lower grids for component type sCompType. When sAggregatable is "TRUE"
            // in any casing, the child-aggregate grid shows the aggregates of aggregate for
            // sAggregateID; otherwise it shows aggregates of type sCompType. The equipment grid
            // gets everything in the candidate table after the type's components are added; no
            // component is removed here.
            _siteComponentsList = new BELLATORSiteComponents();
            _bellatorAggregatesforAggregates = new BELLATORAggregates();

            //Aggregate Grid --
            if (sAggregatable.ToUpper() == "TRUE")
            {
                // "true", "True" and "TRUE" all take this branch because of ToUpper.
                _bellatorAggregatesforAggregates = _bellatorAggregates.GetAggregatesOfAggregateForParentAggregate(sAggregateID);
            }
            else
            {
                _bellatorAggregatesforAggregates = _bellatorAggregates.GetAggregatesByMasterComponentID(sCompType);
            }
            BELLATORSiteComponents siteCmpsForMasterCompID =
                BELLATORModel.SiteComponentsObj.FilterSiteComponentsByMasterComponentID(sCompType);

            foreach (BELLATORSiteComponent bellatorSiteComp in siteCmpsForMasterCompID)
                if (!htSiteComponents.Contains(bellatorSiteComp.SiteComponentID))
                    htSiteComponents.Add(bellatorSiteComp.SiteComponentID, bellatorSiteComp);


            foreach (string sSiteCompHtKey in htSiteComponents.Keys)
            {
                _sSiteComponentList = sSiteCompHtKey.ToString();
                if (htSiteComponents.Contains(_sSiteComponentList))
                {
                    _siteComponentsList.Add(htSiteComponents[_sSiteComponentList] as BELLATORSiteComponent);
                }
            }

            gridAggregateEqpmnts.TableDescriptor.Relations.Clear();
            gridAggregateEqpmnts.DataSource = null;
            gridAggregateEqpmnts.DataSource = _siteComponentsList;

            // The child-aggregate grid is rebound the same way, to the list chosen at the top of
            // the method.
            gridAggregateOfAggregates.TableDescriptor.Relations.Clear();
            gridAggregateOfAggregates.DataSource = null;
            gridAggregateOfAggregates.DataSource = _bellatorAggregatesforAggregates;
        }



        #region Bind The Grids
        /// <summary>
        /// Builds gridAggregates from scratch, so RefreshForm can call it again. It loads a lookup
        /// collection for each foreign key, builds the columns and binds the shared aggregate
        /// collection. It then adds the "Properties" relation, from aggregate to its attributes,
        /// and inside it the "Values" relation, from attribute to its values, each with its own
        /// lookup collections.
        /// </summary>
        public void BindAggregateGrid()
        {
            Hashtable htSizingDetails = new Hashtable();
            gridAggregates.SuspendLayout();

            // GridChildTables
            gridAggregates.TableDescriptor.Relations.Clear();
            gridAggregates.Engine.SourceListSet.Clear();
            gridAggregates.DataSource = null;
            SyncGridUtilities.InitializeGridLookAndFeel(gridAggregates);
            Dictionary<string, SymForeignKeyFieldAttribute> htFKs;
            Dictionary<string, SymChildDataAttribute> htChilds;
            BELLATORBusinessObjectUtilities.GetObjectInfo(_bellatorAggregates.ItemType, out htFKs, out htChilds);

            // Preloading child collections
            Hashtable htGridColumnProps = new Hashtable();
            object currentKey; string skey; SymForeignKeyFieldAttribute FK; object aggCollection;
            // For each foreign-key field of the item type, a new instance of the attribute's
            // collection type is created and loaded from the database, keyed by field name.
            // InitializeGridColumns uses this table for the lookup columns, so every bind does one
            // database load per foreign key.
            foreach (object key in htFKs.Keys)
            {
                currentKey = key;
                skey = (string)currentKey;
                FK = htFKs[skey];
                aggCollection = Activator.CreateInstance(FK.CollectionType);
                _app.DBManagerObj.PopulateCollection(aggCollection, false);
                htGridColumnProps.Add(skey, aggCollection);
            }

            SyncGridUtilities.InitializeGridColumns(gridAggregates, _bellatorAggregates.ItemType, null, htGridColumnProps);

            // Replaces the designer caption with localized text around the record count.
            gridAggregates.TopLevelGroupOptions.CaptionText = BELLATORHeaderText.GetHeaderString("SID_AGGREGATES") + " {RecordCount} " + BELLATORHeaderText.GetHeaderString("SID_ITEMS");

            // Building the hashtable to add the size of the columns.
            htSizingDetails.Add("Name", 30);
            htSizingDetails.Add("Description", 30);
            htSizingDetails.Add("IsAggregateOfAggregates", 10);
            htSizingDetails.Add("EquipmentTypeID_ComponentName", 25);
            SyncGridUtilities.InitializeGridColumnsWidth(gridAggregates, htSizingDetails);

            // Populating the data
            gridAggregates.Engine.SourceListSet.Add("ParentTable", _bellatorAggregates);
            gridAggregates.DataSource = _bellatorAggregates;

            //Aggregate Attributes
            GridRelationDescriptor aggregateRelationDescriptor = new GridRelationDescriptor("Properties");
            aggregateRelationDescriptor.ChildTableName = "Properties";
            // The parent aggregate's AggregateID is matched with each attribute's AggregateID.
            aggregateRelationDescriptor.RelationKeys.Add("AggregateID", "AggregateID");
            aggregateRelationDescriptor.RelationKind = RelationKind.RelatedMasterDetails;

            ((GridStyleInfo)aggregateRelationDescriptor.ChildTableDescriptor.Appearance.GroupCaptionCell).BackColor = System.Drawing.Color.DarkGoldenrod;
            ((GridStyleInfo)aggregateRelationDescriptor.ChildTableDescriptor.Appearance.GroupCaptionCell).TextColor = System.Drawing.Color.White;
            aggregateRelationDescriptor.ChildTableDescriptor.TopLevelGroupOptions.CaptionText = "Attributes: {RecordCount} Items";

            // Attributes cannot be added from the grid; MasterComponentTypeChanged creates them
            // when the equipment type is set.
            aggregateRelationDescriptor.ChildTableDescriptor.AllowNew = false;
            gridAggregates.ShowRelationFields = ShowRelationFields.ShowDisabledAndHidden;
            ((GridStyleInfo)aggregateRelationDescriptor.ChildTableDescriptor.Appearance.AlternateRecordFieldCell).BackColor = System.Drawing.Color.LightYellow;

            //Add first relation descriptor to TableDescriptor
            gridAggregates.TableDescriptor.Relations.Add(aggregateRelationDescriptor);
            gridAggregates.NestedTableGroupOptions.ShowFilterBar = true;
            gridAggregates.NestedTableGroupOptions.ShowAddNewRecordBeforeDetails = false;
            gridAggregates.NestedTableGroupOptions.ShowAddNewRecordAfterDetails = true;

            Dictionary<string, SymForeignKeyFieldAttribute> htAggregatePropertiesFKs;
            Dictionary<string, SymChildDataAttribute> htAggregatePropertiesChilds;
            BELLATORBusinessObjectUtilities.GetObjectInfo(_bellatorAggregateProperties.ItemType, out htAggregatePropertiesFKs, out htAggregatePropertiesChilds);

            // Loading the collection for the associtated FKs
            Hashtable htAggregatePropertiesGridColumnProps = new Hashtable();
            SymForeignKeyFieldAttribute aggPropsHandler;
            foreach (object key in htAggregatePropertiesFKs.Keys)
            {
                currentKey = key;
                skey = (string)currentKey;
                aggPropsHandler = htAggregatePropertiesFKs[skey];
                aggCollection = Activator.CreateInstance(aggPropsHandler.CollectionType);
                _app.DBManagerObj.PopulateCollection(aggCollection, false);
                htAggregatePropertiesGridColumnProps.Add(skey, aggCollection);
            }

            // Columns of the attribute table come from the attribute item type and its own lookup
            // collections.
            SyncGridUtilities.InitializeGridColumns(gridAggregates, aggregateRelationDescriptor.ChildTableDescriptor, _bellatorAggregateProperties.ItemType, null, htAggregatePropertiesGridColumnProps);

            aggregateRelationDescriptor.ChildTableDescriptor.Engine.SourceListSet.Add("Properties", _bellatorAggregateProperties);

            // Name and Description are copied from the master property, so they are locked in the
            // grid.
            aggregateRelationDescriptor.ChildTableDescriptor.Columns["Name"].ReadOnly = true;
            aggregateRelationDescriptor.ChildTableDescriptor.Columns["Description"].ReadOnly = true;
            
            // Limits which attribute rows can be expanded to show their values; see
            // ChildTableDescriptor_RecordExpanding.
            aggregateRelationDescriptor.ChildTableDescriptor.RecordExpanding +=
                new RecordEventHandler(ChildTableDescriptor_RecordExpanding);
            foreach (GridColumnDescriptor oColDescriptor in
                aggregateRelationDescriptor.ChildTableDescriptor.Columns)
            {
                // The formula column shows no buttons and opens no drop-down.
                if (oColDescriptor.MappingName == "Formula_Expression")
                {

                    ((GridStyleInfo)oColDescriptor.Appearance.AnyRecordFieldCell).ShowButtons = GridShowButtons.Hide;
                    oColDescriptor.AllowDropDownCell = false;
                }

            }
            //Aggregate property values
            GridRelationDescriptor aggPropsValuesDescriptor = new GridRelationDescriptor("Values");
            aggPropsValuesDescriptor.ChildTableName = "Values";
            // Joins the attribute's ID to the value's AggregateID field, which
            // GenerateSimplePropertyValues fills with the attribute ID.
            aggPropsValuesDescriptor.RelationKeys.Add("ID", "AggregateID");
            aggPropsValuesDescriptor.RelationKind = RelationKind.RelatedMasterDetails;
            ((GridStyleInfo)aggPropsValuesDescriptor.ChildTableDescriptor.Appearance.GroupCaptionCell).BackColor = System.Drawing.Color.OrangeRed;
            ((GridStyleInfo)aggPropsValuesDescriptor.ChildTableDescriptor.Appearance.GroupCaptionCell).TextColor = System.Drawing.Color.White;
            // Values can be edited but not added; they are created when attributes are created.
            aggPropsValuesDescriptor.ChildTableDescriptor.AllowEdit = true;
            aggPropsValuesDescriptor.ChildTableDescriptor.AllowNew = false;
            aggPropsValuesDescriptor.ChildTableDescriptor.TopLevelGroupOptions.CaptionText = "Values: {RecordCount} Items";
            ((GridStyleInfo)aggPropsValuesDescriptor.ChildTableDescriptor.Appearance.AlternateRecordFieldCell).BackColor = System.Drawing.Color.LightYellow;

            aggregateRelationDescriptor.ChildTableDescriptor.Relations.Add(aggPropsValuesDescriptor);
            
            Dictionary<string, SymForeignKeyFieldAttribute> htAggregatePropertyValueFKs;
            Dictionary<string, SymChildDataAttribute> htAggregatePropertyValueChilds;
            BELLATORBusinessObjectUtilities.GetObjectInfo(_bellatorAggregatePropertyValues.ItemType, out htAggregatePropertyValueFKs, out htAggregatePropertyValueChilds);

            // Loading the collection for the associtated FKs
            Hashtable htAggregatePropertyValuesGridColumnProps = new Hashtable();
            SymForeignKeyFieldAttribute lscpvHander;
            foreach (object key in htAggregatePropertyValueFKs.Keys)
            {
                currentKey = key;
                skey = (string)currentKey;
                lscpvHander = htAggregatePropertyValueFKs[skey];
                aggCollection = Activator.CreateInstance(lscpvHander.CollectionType);
                _app.DBManagerObj.PopulateCollection(aggCollection, false);
                htAggregatePropertyValuesGridColumnProps.Add(skey, aggCollection);
            }

            SyncGridUtilities.InitializeGridColumns(gridAggregates, aggPropsValuesDescriptor.ChildTableDescriptor, _bellatorAggregatePropertyValues.ItemType, null, htAggregatePropertyValuesGridColumnProps);

            // The values collection is registered under "Values", the name the relation's
            // ChildTableName refers to.
            aggregateRelationDescriptor.ChildTableDescriptor.Engine.SourceListSet.Add("Values", _bellatorAggregatePropertyValues);

            // The mode column is read-only and shows no buttons; the ModelUOM column also hides
            // its buttons and allows values outside its choice list.
            GridStyleInfo ModeStyleInfo = aggPropsValuesDescriptor.ChildTableDescriptor.Columns["ModeID_ModeName"].Appearance.AnyRecordFieldCell;
            ModeStyleInfo.ShowButtons = GridShowButtons.Hide;
            aggPropsValuesDescriptor.ChildTableDescriptor.Columns["ModeID_ModeName"].ReadOnly = true;
            ((GridStyleInfo)aggPropsValuesDescriptor.ChildTableDescriptor.Columns["ModeID_ModeName"].Appearance.AnyRecordFieldCell).ExclusiveChoiceList = false;
            GridStyleInfo UOMStyleInfo = aggPropsValuesDescriptor.ChildTableDescriptor.Columns["ModelUOM"].Appearance.AnyRecordFieldCell;
            UOMStyleInfo.ShowButtons = GridShowButtons.Hide;
            UOMStyleInfo.ExclusiveChoiceList = false;
            //Setting the Nested tables to have a filterbar
            gridAggregates.NestedTableGroupOptions.ShowFilterBar = true;
            gridAggregates.NestedTableGroupOptions.ShowAddNewRecordBeforeDetails = false;
            gridAggregates.NestedTableGroupOptions.ShowAddNewRecordAfterDetails = false;

            //Allow new and Allow Edit and Remove for the Parent Grid
            gridAggregates.TableDescriptor.AllowNew= true;
            gridAggregates.TableDescriptor.AllowRemove = true;
            gridAggregates.TableDescriptor.AllowEdit = true;

            // These settings are applied last, so nested tables end with the filter bar shown and
            // the add-new row after the details, overriding the false set just above.
            this.gridAggregates.NestedTableGroupOptions.ShowFilterBar = true;
            this.gridAggregates.NestedTableGroupOptions.ShowAddNewRecordBeforeDetails = false;
            this.gridAggregates.NestedTableGroupOptions.ShowAddNewRecordAfterDetails = true;

            // This must come after the relation is added, because it looks the relation up by the
            // name "Properties".
            gridAggregates.TableDescriptor.Relations["Properties"].ChildTableDescriptor.SortedColumns.Add("Name");

            this.gridAggregates.ResumeLayout(false);

            // A one-row table pairing the "Description" column with "255", passed to Validations
            // for gridAggregates.
            string[,] VarArray = new string[1, 2];
            VarArray[0, 0] = "Description";
            VarArray[0, 1] = "255";

            Validations ValTest = new Validations(this.gridAggregates, VarArray);

        }

        /// <summary>
        /// Binds gridAggregateEqpmnts to _siteComponentsList, which is empty at startup. The
        /// generated columns are cleared, the unbound checkbox column is wired, and only Name and
        /// Description are added back. AllowEdit is turned on so the checkboxes can be clicked,
        /// while Name stays read-only.
        /// </summary>
        private void BindAggregateEqpmntsGrid()
        {
            gridAggregateEqpmnts.SuspendLayout();
            SyncGridUtilities.InitializeGridLookAndFeel(gridAggregateEqpmnts);
            gridAggregateEqpmnts.DataSource = null;
            gridAggregateEqpmnts.TableDescriptor.Relations.Clear();

            Dictionary<string, SymForeignKeyFieldAttribute> htFKs;
            Dictionary<string, SymChildDataAttribute> htChilds;
            BELLATORBusinessObjectUtilities.GetObjectInfo(_siteComponentsList.ItemType, out htFKs, out htChilds);

            // Preloading child collections
            Hashtable htGridColumnProps = new Hashtable();
            string currentKey; SymForeignKeyFieldAttribute FK; object aggCollection;
            foreach (object key in htFKs.Keys)
            {
                currentKey = (string)key;
                FK = htFKs[currentKey];
                aggCollection = Activator.CreateInstance(FK.CollectionType);
                _app.DBManagerObj.PopulateCollection(aggCollection, false);
                htGridColumnProps.Add(currentKey, aggCollection);
            }

            SyncGridUtilities.InitializeGridColumns(gridAggregateEqpmnts, _siteComponentsList.ItemType, null, htGridColumnProps);

            // Drops every generated column so the grid shows only the checkbox column and the two
            // columns added below.
            gridAggregateEqpmnts.TableDescriptor.Columns.Clear();

            //Adding a Unbound Column to track check-unchecking of the checkbox.
            gridUnBoundEquip.WireGrid(this.gridAggregateEqpmnts);
            gridAggregateEqpmnts.TableDescriptor.Columns.Add("Name", "Name");
            gridAggregateEqpmnts.TableDescriptor.Columns.Add("Description", "Description");

            // Building up the hashtable to hold and intiliaze the column width
            Hashtable htSizingDetails = new Hashtable();
            htSizingDetails.Add("Name", 40);
            htSizingDetails.Add("Description", 40);
            SyncGridUtilities.InitializeGridColumnsWidth(gridAggregateEqpmnts, htSizingDetails);

            // Registered as "ParentTable", the same name the other two grids use on their own
            // engines.
            gridAggregateEqpmnts.Engine.SourceListSet.Add("ParentTable", _siteComponentsList);
            gridAggregateEqpmnts.DataSource = _siteComponentsList;

            // Making it editable
            ((TableDescriptor)this.gridAggregateEqpmnts.TableDescriptor).AllowEdit = true;
            ((TableDescriptor)this.gridAggregateEqpmnts.TableDescriptor).AllowNew = false;

            // To allow the Eqpment grid to be non - editable
            gridAggregateEqpmnts.TableDescriptor.Columns["Name"].ReadOnly = true;

            gridAggregateEqpmnts.ResumeLayout(false);
        }

        /// <summary>
        /// Binds gridAggregateOfAggregates to the child-aggregate list in the same way as the
        /// equipment grid, with its own unbound checkbox column. It starts with editing off; the
        /// context handlers turn editing on only for an aggregate of aggregates.
        /// </summary>
        private void BindAggregateOfAggregatesGrid()
        {

            gridAggregateOfAggregates.SuspendLayout();
            gridAggregateOfAggregates.DataSource = null;
            SyncGridUtilities.InitializeGridLookAndFeel(gridAggregateOfAggregates);
            gridAggregateOfAggregates.TableDescriptor.Relations.Clear();

            Dictionary<string, SymForeignKeyFieldAttribute> htFKs;
            Dictionary<string, SymChildDataAttribute> htChilds;
            BELLATORBusinessObjectUtilities.GetObjectInfo(_bellatorAggregatesforAggregates.ItemType, out htFKs, out htChilds);

            // Preloading child collections
            Hashtable htGridColumnProps = new Hashtable();
            string currentKey; SymForeignKeyFieldAttribute FK; object aggCollection;
            foreach (object key in htFKs.Keys)
            {
                currentKey = (string)key;
                FK = htFKs[currentKey];
                aggCollection = Activator.CreateInstance(FK.CollectionType);
                _app.DBManagerObj.PopulateCollection(aggCollection, false);
                htGridColumnProps.Add(currentKey, aggCollection);
            }

            SyncGridUtilities.InitializeGridColumns(gridAggregateOfAggregates, _bellatorAggregatesforAggregates.ItemType, null, htGridColumnProps);

            // Only the checkbox column, Name and Description remain after this.
            gridAggregateOfAggregates.TableDescriptor.Columns.Clear();
            gridUnBoundAgg.WireGrid(this.gridAggregateOfAggregates);
            gridAggregateOfAggregates.TableDescriptor.Columns.Add("Name", "Name");
            gridAggregateOfAggregates.TableDescriptor.Columns.Add("Description", "Description");

            // Building up the hashtable to hold and intiliaze the column width
            Hashtable htSizingDetails = new Hashtable();
            htSizingDetails.Add("Name", 60);
            htSizingDetails.Add("Description", 60);
            SyncGridUtilities.InitializeGridColumnsWidth(gridAggregateOfAggregates, htSizingDetails);

            gridAggregateOfAggregates.Engine.SourceListSet.Add("ParentTable", _bellatorAggregatesforAggregates);
            gridAggregateOfAggregates.DataSource = _bellatorAggregatesforAggregates;

            // Making it non-editable
            ((TableDescriptor)this.gridAggregateOfAggregates.TableDescriptor).AllowEdit = false;
            ((TableDescriptor)this.gridAggregateOfAggregates.TableDescriptor).AllowNew = false;

            gridAggregateOfAggregates.ResumeLayout(false);


        }


        #endregion

        #region Event Handlers

        //To clear the site componets grid options when there are no records
        //in the primary aggregates grid
        private void gridAggregates_TableControlCellClick(object sender, GridTableControlCellClickEventArgs e)
        {
            // A click on a row index at or past the record count plus 4 resets the lower grids.
            // With 10 records, row index 14 or higher resets them and lower indexes leave them as
            // they are.
            int iRecordCount = e.TableControl.Table.Records.Count;

            if (!(e.Inner.RowIndex < iRecordCount + 4))
            {
                // Clears the ticks and the candidate table, makes the child-aggregate grid
                // read-only, and refreshes both lower grids.
                _siteComponentsList = new BELLATORSiteComponents();
                gridUnBoundEquip.ClearSelectedRecords();
                gridUnBoundAgg.ClearSelectedRecords();
                htSiteComponents.Clear();
                ((TableDescriptor)this.gridAggregateOfAggregates.TableDescriptor).AllowEdit = false;
                _bellatorAggregatesforAggregates.RefreshCollection();
                gridAggregateOfAggregates.TableControl.Refresh();
                gridAggregateEqpmnts.TableControl.Refresh();
            }
        }
        // To Restrict Attribute Editing based on Master Component Type
        private void gridAggregates_TableControlCurrentCellShowingDropDown(object sender, GridTableControlCurrentCellShowingDropDownEventArgs e)
        {
            // Getting the current cell
            GridCurrentCell currentCell = e.TableControl.CurrentCell;
            // Fills the UOM drop-down in a nested table. The list holds the UOMs of the current
            // attribute's UOM type, sorted by name; an empty list confirms the cell and shows a
            // notice. Checkbox cells and drop-downs on a top-level record are left alone.
            GridCellModelBase cellModel = currentCell.Model;

            GridTableCellStyleInfoIdentity gridTableCellStyleInfo = e.TableControl.Model[currentCell.RowIndex, currentCell.ColIndex].CellIdentity as GridTableCellStyleInfoIdentity;
            if (gridTableCellStyleInfo.TableCellType == GridTableCellType.CheckBox)
            {
                return;
            }

            GridTableModel gridTableModel = null;
            GridGroupingControl ggCtrl = sender as GridGroupingControl;
            if (ggCtrl.TableControl.Table.CurrentRecord == null)
            {
                Element oTableElem = ggCtrl.TableControl.Table.CurrentElement;
                GridNestedTable oNestedTable = oTableElem as GridNestedTable;
                GridNestedTable oNestedTableCurrent = oNestedTable;
                GridTableDescriptor oTableDescriptorCurrent = null;
                while (oNestedTableCurrent != null && oNestedTableCurrent.ChildTable != null)
                {
                    oNestedTable = oNestedTableCurrent;
                    oNestedTableCurrent = oNestedTableCurrent.ChildTable.ParentTable.CurrentElement as GridNestedTable;
                    oTableDescriptorCurrent = oNestedTable.ParentTable.ParentTableDescriptor;
                }
                // This path runs only when no top-level record is current, that is, when focus is
                // inside a nested table, and it expects the walk to have found one.
                GridChildTable oNestedChildTable = oNestedTable.ChildTable;
                gridTableModel = oNestedChildTable.ParentTable.TableModel;

                if (gridTableModel.GetColumnDescriptorAt(e.TableControl.CurrentCell.RowIndex, e.TableControl.CurrentCell.ColIndex) == null)
                    return;

                // Only the "UOM" column gets a filtered list.
                if (gridTableModel.GetColumnDescriptorAt(e.TableControl.CurrentCell.RowIndex, e.TableControl.CurrentCell.ColIndex).MappingName == "UOM")
                {
                    string sUOMTypeSet = "";
                    try
                    {
                        // If the current record is missing or is not an attribute, the exception
                        // is logged and sUOMTypeSet stays "", so the list is not replaced.
                        sUOMTypeSet = ((BELLATORAggregateProperty)e.TableControl.Table.CurrentRecord.GetData()).UOMTypeID;
                    }
                    catch (Exception ex)
                    {
                        Logger.LogMessage(typeof(AggregateDetails), ex.Message, Logger.Level.ERROR);
                    }
                    if (sUOMTypeSet != "" && sUOMTypeSet != null)
                    {
                        LRRUOMs uomsOfType = BELLATORModel.ChildModel.GetUOMsFromUOMTypeID(sUOMTypeSet);
                        // The user may select a different uom. Any difference calculated will be converted on the fly.

                        GridComboBoxCellRenderer comboBoxRenderer = e.TableControl.CurrentCell.Renderer as GridComboBoxCellRenderer;
                        // The list is sorted after it is assigned as the data source; the sort
                        // works on the same object.
                        comboBoxRenderer.ListBoxPart.DataSource = uomsOfType;
                        uomsOfType.SortColumn = "Name";
                        uomsOfType.Sort();
                        ((GridDropDownCellModel)comboBoxRenderer.Model).SupportsChoiceList = false;
                        // With no UOMs for the type, the cell is confirmed before the notice is
                        // shown.
                        if (uomsOfType.Count == 0)
                        {
                            e.TableControl.CurrentCell.ConfirmChanges();
                            BELLATORMessagBox.ShowMessage("SID_UOMNOTDEFINED", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                }
            }
        }

        // To pass the master component type to the Aggregate Formulae to handle arrays
        private void gridAggregates_CurrentRecordContextChange(object sender, CurrentRecordContextChangeEventArgs e)
        {
            // Keeps the lower grids and the formula data store in step with the top grid's current
            // context. On MoveTo inside a Values table it sets the formula data store for the
            // chosen value. On MoveTo inside a Properties table it refilters both lower grids for
            // the parent aggregate and ticks its links. EnterRecordComplete on the add-new row
            // with no type chosen empties the lower grids. AddNewRecord with pending changes asks
            // whether to save. EnterRecordComplete on a real aggregate refilters and ticks as the
            // Properties branch does. Errors are logged, and the finally block restores the
            // cursor.
            this.Cursor = Cursors.WaitCursor;
            try
            {
                string sCompTypeBellator = "";
                string sAggregateId = "";
                string groupType = "";
                if (e.Action == CurrentRecordAction.MoveTo)
                {
                    if (gridAggregates.TableControl.Table.CurrentRecord == null)
                    {
                        Element oTableElem = gridAggregates.TableControl.Table.CurrentElement;
                        GridNestedTable oNestedTable = oTableElem as GridNestedTable;
                        GridNestedTable oNestedTableCurrent = oNestedTable;
                        GridTableDescriptor oTableDescriptorCurrent = null;
                        GridTableModel oTableModelCurrent = new GridTableModel();
                        while (oNestedTableCurrent != null && oNestedTableCurrent.ChildTable != null)
                        {
                            oNestedTable = oNestedTableCurrent;
                            oNestedTableCurrent = oNestedTableCurrent.ChildTable.ParentTable.CurrentElement as GridNestedTable;
                            oTableDescriptorCurrent = oNestedTable.ParentTable.ParentTableDescriptor;
                        }
                        if (oNestedTable != null)
                        {
                            GridChildTable currentNestedTable = oNestedTable.ChildTable;
                            if (currentNestedTable != null)
                            {
                                // groupType stays "" at top level. The later save prompt uses this
                                // to run only when a new top-level row is started.
                                groupType = currentNestedTable.Name == null ? "" : currentNestedTable.Name.ToString();
                                
                                // if the user is in the Values Nested grid we need to get the information of the current record from the 
                                //group property
                                if (currentNestedTable.Name.Equals("Values"))
                                {
                                    // Retains previous equipments selection
                                    if (e.Record.IsCaption())
                                        return;
                                    string sModeID = e.Record.GetRecord().GetValue("ModeID") == null ? "" : e.Record.GetRecord().GetValue("ModeID").ToString();
                                    string sPropValueID = e.Record.GetRecord().GetValue("ID") == null ? "" : e.Record.GetRecord().GetValue("ID").ToString();

                                    // Reads the same "ID" field as sPropValueID, so SourceObjectID
                                    // and SourcePropertyID get the same value.
                                    string sSourcePropertyID = e.Record.GetRecord().GetValue("ID") == null ? "" : e.Record.GetRecord().GetValue("ID").ToString();
                                    // The value row's "AggregateID" holds its attribute's ID, so
                                    // the aggregate is taken from that attribute.
                                    string sValueAttributeID = e.Record.GetRecord().GetValue("AggregateID") == null ? "" : e.Record.GetRecord().GetValue("AggregateID").ToString();
                                    BELLATORAggregateProperty valueAttribute = _bellatorAggregateProperties.GetAggregatePropFromID(sValueAttributeID);
                                    string sAggregateID = (valueAttribute == null || valueAttribute.AggregateID == null) ? "" : valueAttribute.AggregateID.ToString();
                                    BELLATORAggregate bellatorAggregates = _bellatorAggregates.GetAggregateFromID(sAggregateID);
                                    if (bellatorAggregates != null)
                                    {
                                        // Cleared first because GetSiteComponentsForAggregates
                                        // only adds to this dictionary.
                                        bellatorSiteComponentList.Clear();
                                        // Populate the Site components for the Aggregate in the current record context of the Attributes Grid 
                                        GetSiteComponentsForAggregates(bellatorAggregates);
                                        BELLATORFormulaDataStore.SiteComponents = bellatorSiteComponentList;
                                        // The formula editor receives the site components
                                        // reachable from the aggregate and the master properties
                                        // of its attributes.
                                        BELLATORFormulaDataStore.MasterProperties = GetMasterCompPptiesForAggregateID(sAggregateID);
                                    }

                                    //Setting the values needed to determine the possible parameters for the 
                                    //FormulaEditor
                                    BELLATORFormulaDataStore.SourceObjectID = sPropValueID;
                                    BELLATORFormulaDataStore.ModeID = sModeID;
                                    BELLATORFormulaDataStore.SourcePropertyID = sSourcePropertyID;
                                    BELLATORFormulaDataStore.ObjectSource = typeof(BELLATORAggregatePropertyValue).ToString();
                                    // A value in the Values table is a simple value, so grouped
                                    // attributes are hidden and the lookup property and qualifier
                                    // are cleared.
                                    BELLATORFormulaDataStore.ShowGroupedAttributes = false;
                                    BELLATORFormulaDataStore.SourceLookupPropertyID = null;
                                    BELLATORFormulaDataStore.SourceLookupQualifierID = null;
                                }
                                // If the user is in the Properties Nested grid we need to get the information of the current record from the 
                                //parent aggregate
                                else if (groupType == "Properties")
                                {
                                    // clear the selected items for the site compoentns and the equipment type
                                    gridUnBoundEquip.ClearSelectedRecords();
                                    gridUnBoundAgg.ClearSelectedRecords();
                                    htSiteComponents.Clear();
                                    //To get the parent aggregate in the current context
                                    BELLATORAggregate bellatorAggregate_info = ((Element)currentNestedTable.ParentDisplayElement.ParentRecord).GetData() as BELLATORAggregate;
                                    //For Equipments
                                    sCompTypeBellator = bellatorAggregate_info.EquipmentTypeID == null ? "" : bellatorAggregate_info.EquipmentTypeID.ToString(SymConverter.Culture); ;

                                    // Get the AggregateEquipments seleted in this context by the users.
                                    BELLATORAggregateEquipments bellatorAggEquips = FilterAggregateEquipment(true, bellatorAggregate_info.AggregateID);

                                    // To select the Aggregate Equipments in the Aggregates grid
                                    object[] arrBellatorAggEquips = new object[bellatorAggEquips.Count];

                                    // Resetting the filter and for filtering based on the curent context.
                                    gridAggregateEqpmnts.TableDescriptor.Relations.Clear();
                                    gridAggregateEqpmnts.DataSource = null;
                                    // The equipment grid shows the site components whose master
                                    // component matches the aggregate's equipment type.
                                    _siteComponentsList = BELLATORModel.SiteComponentsObj.FilterSiteComponentsByMasterComponentID(sCompTypeBellator);
                                    gridAggregateEqpmnts.DataSource = _siteComponentsList;

                                    for (int intSCsPos = 0; intSCsPos < _siteComponentsList.Count; intSCsPos++)
                                    {
                                        //get the current Site component at the index in teh collection.
                                        BELLATORSiteComponent bellatorCurSC = _siteComponentsList[intSCsPos];

                                        for (int intAggEquipsPos = 0; intAggEquipsPos < bellatorAggEquips.Count; intAggEquipsPos++)
                                        {
                                            //get the current Agg Equip at the index in the collection.
                                            BELLATORAggregateEquipment bellatorCurAggEquip = bellatorAggEquips[intAggEquipsPos];

                                            //If the child Site Component of the Current Agg Equip matches the current Site Component then 
                                            //add teh current Site Component to the object array used to select the Site Components in the grid.
                                            if (bellatorCurAggEquip.EquipmentID == bellatorCurSC.SiteComponentID)
                                                arrBellatorAggEquips[intAggEquipsPos] = bellatorCurSC;
                                        }
                                    }

                                    // For an ordinary aggregate the child-aggregate grid lists the
                                    // result for this parent and stays read-only.
                                    if (!bellatorAggregate_info.IsAggregateOfAggregates)
                                    {
                                        //reset the Aggregate of Aggregates grid at the bottom of the page which needs to 
                                        //be filtered based on the context of the MasterComponentType being viewed.
                                        gridAggregateOfAggregates.TableDescriptor.Relations.Clear();
                                        gridAggregateOfAggregates.DataSource = null;

                                        _bellatorAggregatesforAggregates = _bellatorAggregates.GetAggregatesOfAggregateForParentAggregate(bellatorAggregate_info.AggregateID);

                                        gridAggregateOfAggregates.DataSource = _bellatorAggregatesforAggregates;

                                        // Making it non-editable
                                        ((TableDescriptor)this.gridAggregateOfAggregates.TableDescriptor).AllowEdit = false;
                                    }

                                    // For an aggregate of aggregates, both grids are refiltered,
                                    // the linked children are ticked, editing is enabled with Name
                                    // locked, and components already covered by ticked children
                                    // are removed from the equipment list.
                                    if (bellatorAggregate_info.IsAggregateOfAggregates)
                                    {
                                        object[] arrBellatorAggOfAggs = new object[bellatorAggEquips.Count];

                                        //Mastercomponent of the parent Aggregate being viewed.
                                        string sMasterComponentOfAggOfAgg = bellatorAggregate_info.EquipmentTypeID == null ? "" : bellatorAggregate_info.EquipmentTypeID.ToString(SymConverter.Culture); ;
                                        //Filtering the AggregateOfaggregate grid based on the current Aggregate context being viewed.
                                        ApplyFiltersForAggDtlGrids(sMasterComponentOfAggOfAgg, "true", bellatorAggregate_info.AggregateID, false);

                                        //Check which of the Child Aggregates are part of the current context's AggregateEquipments
                                        //and store them in an array used to have the corresponding rows in the AggOfAgg grid checked.
                                        for (int intBellatorAggs = 0; intBellatorAggs < _bellatorAggregatesforAggregates.Count; intBellatorAggs++)
                                        {
                                            BELLATORAggregate bellatorAgg = _bellatorAggregatesforAggregates[intBellatorAggs];
                                            for (int intBellatorAggEquips = 0; intBellatorAggEquips < bellatorAggEquips.Count; intBellatorAggEquips++)
                                            {
                                                BELLATORAggregateEquipment bellatorAggEquip = bellatorAggEquips[intBellatorAggEquips];
                                                if (bellatorAggEquip.ChildAggregateID == bellatorAgg.AggregateID)
                                                    arrBellatorAggOfAggs[intBellatorAggEquips] = bellatorAgg;
                                            }
                                        }
                                        // Ticks the child aggregates whose IDs match a link's
                                        // ChildAggregateID; slots left null stand for links to
                                        // site components.
                                        gridUnBoundAgg.SetSelectedRecords(arrBellatorAggOfAggs);
                                        ((TableDescriptor)this.gridAggregateOfAggregates.TableDescriptor).AllowEdit = true;
                                        gridAggregateOfAggregates.TableDescriptor.Columns["Name"].ReadOnly = true;
                                        gridAggregateOfAggregates.TableControl.Refresh();
                                        // Passes false, so the current aggregate's own components
                                        // are not removed; only those covered by ticked children
                                        // are.
                                        ApplyFinerFilterForAggGroupGrid(bellatorAggregate_info.AggregateID, sMasterComponentOfAggOfAgg, false);
                                    }

                                    // Equipment ticks are applied after every rebind above, so
                                    // they land on the grid's final data source.
                                    gridUnBoundEquip.SetSelectedRecords(arrBellatorAggEquips);
                                    gridAggregateEqpmnts.Refresh();
                                }
                            }
                        }
                    }
                    else
                    {
                        // MoveTo with a top-level record clears the ticks and candidates; the
                        // EnterRecordComplete that follows fills them again.
                        gridUnBoundEquip.ClearSelectedRecords();
                        gridUnBoundAgg.ClearSelectedRecords();
                        htSiteComponents.Clear();
                    }
                }
                //This piece of code will be just to take care of the first case when there is an enter of aggregates on the
                //first level i.e. in the aggregates and when the second grid is empty. Need to reset the second grid to non-editable 
                //and clear it of any information that it may have had before.
                if (e.Action == CurrentRecordAction.EnterRecordComplete)
                {
                    // Check if the current context data is stored in the AddNewRecord bar for check for site 
                    //components and reset if required.
                    if (e.Table.CurrentRecord != null)
                    {
                        // The current record is the add-new or filter row. Focus is kept on the
                        // add-new row, and the lower grids are cleared.
                        if (e.Table.CurrentRecord.Kind == DisplayElementKind.AddOrFilter)
                        {
                            //Set the cursor to be at the AddNewRecord bar for inputting the data.
                            e.Table.AddNewRecord.SetCurrent();
                            e.Table.AddNewRecord.SetSelected(true);

                            BELLATORAggregate bellatorAgg = e.Table.CurrentRecord.GetData() as BELLATORAggregate;
                            _siteComponentsList = new BELLATORSiteComponents();
                            gridUnBoundEquip.ClearSelectedRecords();
                            gridUnBoundAgg.ClearSelectedRecords();
                            htSiteComponents.Clear();

                            // Until an equipment type is chosen on the new row, both lower grids
                            // are unbound and the rest of the handler is skipped.
                            if (bellatorAgg == null || bellatorAgg.EquipmentTypeID == null
                                || bellatorAgg.EquipmentTypeID.ToString(SymConverter.Culture) == "")
                            {
                                ((TableDescriptor)this.gridAggregateOfAggregates.TableDescriptor).AllowEdit = false;
                                _bellatorAggregatesforAggregates.RefreshCollection();
                                gridAggregateOfAggregates.TableControl.Refresh();
                                gridAggregateEqpmnts.TableControl.Refresh();
                                gridAggregateEqpmnts.DataSource = null;
                                gridAggregateOfAggregates.DataSource = null;

                                //Kept to make sure that the grids are reset to initial state and that User does not get
                                //misled into thinking the display is wrong.
                                return;
                            }

                        }
                    }
                }


                // The rest applies only to a real top-level aggregate row, not to the add-new or
                // filter row.
                if (gridAggregates.TableControl.Table.CurrentRecord != null && gridAggregates.TableControl.Table.CurrentRecord.Kind != DisplayElementKind.AddOrFilter)
                {
                    BELLATORAggregate bellatorCurrentAggregate = gridAggregates.TableControl.Table.CurrentRecord.GetData() as BELLATORAggregate;
                    if (bellatorCurrentAggregate != null)
                    {
                        sAggregateId = bellatorCurrentAggregate.AggregateID == null ? "" : bellatorCurrentAggregate.AggregateID.ToString(SymConverter.Culture); ;
                        if (bellatorCurrentAggregate != null)
                        {
                            // Prompt the user to save the data if the new aggregate is going to be created 
                            // but the current aggregate has valid data.
                            // Else remove the current aggregate from the collection.
                            if (e.Action == CurrentRecordAction.AddNewRecord)
                            {
                                // The prompt appears only while _recordValueChanged is "1" and the
                                // move comes from the top-level grid.
                                if (_recordValueChanged == "1" && groupType == "")
                                {
                                    DialogResult dRes = BELLATORMessagBox.ShowMessage("SID_SAVEINFO_QUESTION", "SID_LABEL", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                                    if (dRes == DialogResult.Yes)
                                    {
                                        // Yes cancels the move to the new row and runs Save.
                                        e.Cancel = true;
                                        Save();
                                    }
                                    else
                                    {
                                        _recordValueChanged = "0";
                                        // No discards the aggregate named by _recordAggID from the
                                        // list, from the ID dictionary and from the type
                                        // dictionary. Keys there have the form "ID|type"; for ID
                                        // "42" and type "7" the keys "42|" and "42|7" are removed.
                                        if (_recordAggID != "")
                                        {
                                            BELLATORAggregate bellatorAgg = _bellatorAggregates.GetAggregateFromID(_recordAggID);
                                            int index = _bellatorAggregates.IndexOf(_bellatorAggregates.GetAggregateFromID(_recordAggID));
                                            _bellatorAggregates.RemoveAt(index);
                                            Dictionary<string, BELLATORAggregate> htAggregates = new Dictionary<string, BELLATORAggregate>();
                                            htAggregates = _bellatorAggregates.AggregatesHash;
                                            if (htAggregates.ContainsKey(_recordAggID))
                                                htAggregates.Remove(_recordAggID);
                                            
                                            Dictionary<string, List<BELLATORAggregate>> htAggCompTypes = new Dictionary<string, List<BELLATORAggregate>>();
                                            htAggCompTypes = _bellatorAggregates.AggCompTypeHash;
                                            string newKey = "";
                                            //Left Key
                                            newKey = _recordAggID + "|" + newKey;
                                            if (htAggCompTypes.ContainsKey(newKey))
                                                htAggCompTypes.Remove(newKey);
                                            //Right Key
                                            newKey = bellatorAgg.EquipmentTypeID;
                                            newKey = _recordAggID + "|" + newKey;
                                            if (htAggCompTypes.ContainsKey(newKey))
                                                htAggCompTypes.Remove(newKey);

                                            _bellatorAggregates.AggCompTypeHash = htAggCompTypes;
                                            _bellatorAggregates.AggregatesHash = htAggregates;
                                        }
                                        // The child-aggregate field now refers to the shared
                                        // collection; InitDataSource checks for this so it does
                                        // not clear the model's aggregates.
                                        _bellatorAggregatesforAggregates = _bellatorAggregates;
                                        gridUnBoundEquip.ClearSelectedRecords();
                                        gridUnBoundAgg.ClearSelectedRecords();
                                        _siteComponentsList = new BELLATORSiteComponents();
                                        htSiteComponents.Clear();
                                        ((TableDescriptor)this.gridAggregateOfAggregates.TableDescriptor).AllowEdit = false;
                                        gridAggregateEqpmnts.Refresh();
                                        gridAggregateOfAggregates.Refresh();
                                        _recordAggID = "";
                                        // The move to the new row is cancelled after the discard
                                        // as well.
                                        e.Cancel = true;
                                        return;
                                    }
                                }
                            }

                            // Entering a real aggregate runs the same refilter and ticking as the
                            // Properties branch, using the aggregate itself.
                            if (e.Action == CurrentRecordAction.EnterRecordComplete)
                            {
                                gridUnBoundEquip.ClearSelectedRecords();
                                gridUnBoundAgg.ClearSelectedRecords();

                                sCompTypeBellator = bellatorCurrentAggregate.EquipmentTypeID == null ? "" : bellatorCurrentAggregate.EquipmentTypeID.ToString(SymConverter.Culture);

                                BELLATORAggregateEquipments bellatorAggEquips = FilterAggregateEquipment(true, sAggregateId);
                                // Slot i holds the listed site component matched by link i, or
                                // null; the array is passed unchanged to SetSelectedRecords.
                                object[] arrBellatorAggEquips = new object[bellatorAggEquips.Count];

                                // Resetting the filter and for filtering based on the curent context.
                                gridAggregateEqpmnts.TableDescriptor.Relations.Clear();
                                gridAggregateEqpmnts.DataSource = null;
                                _siteComponentsList = BELLATORModel.SiteComponentsObj.FilterSiteComponentsByMasterComponentID(sCompTypeBellator);
                                gridAggregateEqpmnts.DataSource = _siteComponentsList;

                                for (int intSCsPos = 0; intSCsPos < _siteComponentsList.Count; intSCsPos++)
                                {
                                    BELLATORSiteComponent bellatorCurSC = _siteComponentsList[intSCsPos];
                                    for (int intAggEquipsPos = 0; intAggEquipsPos < bellatorAggEquips.Count; intAggEquipsPos++)
                                    {
                                        BELLATORAggregateEquipment bellatorCurAggEquip = bellatorAggEquips[intAggEquipsPos];
                                        if (bellatorCurAggEquip.EquipmentID == bellatorCurSC.SiteComponentID)
                                            arrBellatorAggEquips[intAggEquipsPos] = bellatorCurSC;
                                    }
                                }

                                // For an ordinary aggregate the child-aggregate grid is bound
                                // read-only to the result for this parent.
                                if (!bellatorCurrentAggregate.IsAggregateOfAggregates)
                                {
                                    gridAggregateOfAggregates.TableDescriptor.Relations.Clear();
                                    gridAggregateOfAggregates.DataSource = null;
                                    _bellatorAggregatesforAggregates = _bellatorAggregates.GetAggregatesOfAggregateForParentAggregate(bellatorCurrentAggregate.AggregateID);
                                    gridAggregateOfAggregates.DataSource = _bellatorAggregatesforAggregates;
                                    ((TableDescriptor)this.gridAggregateOfAggregates.TableDescriptor).AllowEdit = false;
                                }


                                if (bellatorCurrentAggregate.IsAggregateOfAggregates)
                                {
                                    object[] arrBellatorAggOfAggs = new object[bellatorAggEquips.Count];

                                    string sMasterComponentOfAggOfAgg = bellatorCurrentAggregate.EquipmentTypeID == null ? "" : bellatorCurrentAggregate.EquipmentTypeID.ToString(SymConverter.Culture); ;
                                    // Filter the aggregates of aggregate to be editable and 
                                    // to hold the current data in context. If not then reset the AggOfAgg data.
                                    ApplyFiltersForAggDtlGrids(sMasterComponentOfAggOfAgg, "true", sAggregateId, false);

                                    for (int intBellatorAggs = 0; intBellatorAggs < _bellatorAggregatesforAggregates.Count; intBellatorAggs++)
                                    {
                                        BELLATORAggregate bellatorAgg = _bellatorAggregatesforAggregates[intBellatorAggs];
                                        for (int intBellatorAggEquips = 0; intBellatorAggEquips < bellatorAggEquips.Count; intBellatorAggEquips++)
                                        {
                                            BELLATORAggregateEquipment bellatorAggEquip = bellatorAggEquips[intBellatorAggEquips];
                                            if (bellatorAggEquip.ChildAggregateID == bellatorAgg.AggregateID)
                                                arrBellatorAggOfAggs[intBellatorAggEquips] = bellatorAgg;
                                        }
                                    }

                                    gridUnBoundAgg.SetSelectedRecords(arrBellatorAggOfAggs);
                                    ((TableDescriptor)this.gridAggregateOfAggregates.TableDescriptor).AllowEdit = true;
                                    gridAggregateOfAggregates.TableDescriptor.Columns["Name"].ReadOnly = true;
                                    gridAggregateOfAggregates.TableControl.Refresh();
                                    // Removes components already covered by the ticked child
                                    // aggregates; the current aggregate's own links are kept
                                    // because false is passed.
                                    ApplyFinerFilterForAggGroupGrid(sAggregateId, sMasterComponentOfAggOfAgg, false);
                                }

                                gridUnBoundEquip.SetSelectedRecords(arrBellatorAggEquips);
                                gridAggregateEqpmnts.Refresh();
                            }
                        }
                    }
                }
            }
            catch (Exception e1)
            {
                Logger.LogMessage(typeof(AggregateDetails), e1.Message, Logger.Level.ERROR);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }
        /// <summary>
        /// Refilters and re-ticks the lower grids for the aggregate at the CurrencyManager position
        /// of gridAggregates. For an ordinary aggregate the child-aggregate grid lists aggregates
        /// of its equipment type; for an aggregate of aggregates it lists that aggregate's
        /// children. Errors are logged, and the cursor is restored in the finally block.
        /// </summary>
        private void RefreashAfterSave()
        {
            this.Cursor = Cursors.WaitCursor;
            try
            {
                string sCompTypeBellator = "";
                string sAggregateId = "";
                string sScreenNameBellator = "";
                gridUnBoundEquip.ClearSelectedRecords();
                gridUnBoundAgg.ClearSelectedRecords();
                htSiteComponents.Clear();
                // With no aggregates in the grid, only the ticks and candidates are cleared.
                if (gridAggregates.CurrencyManager.Count > 0)
                {
                    BELLATORAggregate bellatorAgg = gridAggregates.CurrencyManager.Current as BELLATORAggregate;

                    // bellatorAgg is used before its null check below.
                    sAggregateId = bellatorAgg.AggregateID == null ? "" : bellatorAgg.AggregateID.ToString(SymConverter.Culture); ;

                    if (bellatorAgg != null)
                    {
                        gridUnBoundEquip.ClearSelectedRecords();
                        gridUnBoundAgg.ClearSelectedRecords();
                        sCompTypeBellator = bellatorAgg.EquipmentTypeID == null ? "" : bellatorAgg.EquipmentTypeID.ToString(SymConverter.Culture); 
                        


                        BELLATORAggregateEquipments bellatorAggEquips = FilterAggregateEquipment(true, sAggregateId);
                        object[] arrBellatorAggEquips = new object[bellatorAggEquips.Count];

                        // Resetting the filter and for filtering based on the curent context.
                        gridAggregateEqpmnts.TableDescriptor.Relations.Clear();
                        gridAggregateEqpmnts.DataSource = null;
                        _siteComponentsList = BELLATORModel.SiteComponentsObj.FilterSiteComponentsByMasterComponentID(sCompTypeBellator);
                        gridAggregateEqpmnts.DataSource = _siteComponentsList;

                        for (int intSCsPos = 0; intSCsPos < _siteComponentsList.Count; intSCsPos++)
                        {
                            BELLATORSiteComponent bellatorCurSC = _siteComponentsList[intSCsPos];
                            for (int intAggEquipsPos = 0; intAggEquipsPos < bellatorAggEquips.Count; intAggEquipsPos++)
                            {
                                BELLATORAggregateEquipment bellatorCurAggEquip = bellatorAggEquips[intAggEquipsPos];
                                if (bellatorCurAggEquip.EquipmentID == bellatorCurSC.SiteComponentID)
                                    arrBellatorAggEquips[intAggEquipsPos] = bellatorCurSC;
                            }
                        }

                        if (!bellatorAgg.IsAggregateOfAggregates)
                        {
                            gridAggregateOfAggregates.TableDescriptor.Relations.Clear();
                            gridAggregateOfAggregates.DataSource = null;
                            // Lists aggregates of the same master component type.
                            _bellatorAggregatesforAggregates = _bellatorAggregates.GetAggregatesByMasterComponentID(sCompTypeBellator);
                            gridAggregateOfAggregates.DataSource = _bellatorAggregatesforAggregates;
                            ((TableDescriptor)this.gridAggregateOfAggregates.TableDescriptor).AllowEdit = false;
                        }


                        if (bellatorAgg.IsAggregateOfAggregates)
                        {
                            object[] arrBellatorAggOfAggs = new object[bellatorAggEquips.Count];

                            string sMasterComponentOfAggOfAgg = bellatorAgg.EquipmentTypeID == null ? "" : bellatorAgg.EquipmentTypeID.ToString(SymConverter.Culture);
                            // Filter the aggregates of aggregate to be editable and 
                            // to hold the current data in context. If not then reset the AggOfAgg data.
                            ApplyFiltersForAggDtlGrids(sMasterComponentOfAggOfAgg, "true", sAggregateId, false);

                            for (int intBellatorAggs = 0; intBellatorAggs < _bellatorAggregatesforAggregates.Count; intBellatorAggs++)
                            {
                                BELLATORAggregate bellatorLAggregate = _bellatorAggregatesforAggregates[intBellatorAggs];
                                for (int intBellatorAggEquips = 0; intBellatorAggEquips < bellatorAggEquips.Count; intBellatorAggEquips++)
                                {
                                    BELLATORAggregateEquipment bellatorAggEquip = bellatorAggEquips[intBellatorAggEquips];
                                    if (bellatorAggEquip.ChildAggregateID == bellatorLAggregate.AggregateID)
                                        arrBellatorAggOfAggs[intBellatorAggEquips] = bellatorLAggregate;
                                }
                            }

                            // Ticks the children whose IDs match a link's ChildAggregateID, then
                            // enables editing with Name locked.
                            gridUnBoundAgg.SetSelectedRecords(arrBellatorAggOfAggs);
                            ((TableDescriptor)this.gridAggregateOfAggregates.TableDescriptor).AllowEdit = true;
                            gridAggregateOfAggregates.TableDescriptor.Columns["Name"].ReadOnly = true;
                            gridAggregateOfAggregates.TableControl.Refresh();
                            ApplyFinerFilterForAggGroupGrid(sAggregateId, sMasterComponentOfAggOfAgg, false);
                        }

                        gridUnBoundEquip.SetSelectedRecords(arrBellatorAggEquips);
                        gridAggregateEqpmnts.Refresh();
                    }
                }
            }
            catch (Exception e1)
            {
                Logger.LogMessage(typeof(AggregateDetails), e1.Message, Logger.Level.ERROR);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }
        /// <summary>
        /// Maps master property ID to master property for each attribute of aggregateID, scanning
        /// the whole shared attribute collection. Dictionary.Add throws on a repeated key, so one
        /// aggregate must not have two attributes from the same master property.
        /// </summary>
        private Dictionary<string, BELLATORMasterProperty> GetMasterCompPptiesForAggregateID(string aggregateID)
        {
            Dictionary<string, BELLATORMasterProperty> masterProperties = new Dictionary<string, BELLATORMasterProperty>();
            string sAggregateIDDumy = "";
            string sMasterPropertyID = "";
            foreach (BELLATORAggregateProperty bellatorAggregateProp in _bellatorAggregateProperties)
            {
                // A null AggregateID becomes "" and never matches a non-empty aggregateID.
                sAggregateIDDumy = bellatorAggregateProp.AggregateID == null ? "" : bellatorAggregateProp.AggregateID.ToString(SymConverter.Culture); ;

                if (sAggregateIDDumy == aggregateID)
                {
                    sMasterPropertyID = bellatorAggregateProp.MasterPropertyID == null ? "" : bellatorAggregateProp.MasterPropertyID.ToString(SymConverter.Culture); ;
                    masterProperties.Add(sMasterPropertyID, _bellatorMasterCompPpties.GetMasterPropertyByID(sMasterPropertyID));
                }
            }
            return masterProperties;
        }
        #region Test code

        /// <summary>
        /// This function finds all the siteCOmponents for a given aggregate.
        /// The BELLATORAggregate passed in is looked for in the relationship table, and if it finds any rows corresponding to the
        /// aggregate, their Components id's are pulled out. These are then converted to sitecomponents, before being placed
        /// in a dictionary.
        /// </summary>
        /// <param name="objAggregate">The aggregate for which Sitecomponents are required.</param>
        public void GetSiteComponentsForAggregates(BELLATORAggregate objAggregate)
        {
            // Adds to bellatorSiteComponentList and does not clear it, so callers clear it before
            // and after use. A link with an EquipmentID adds that site component; a link with only
            // a ChildAggregateID recurses into the child. Example: A links C1 and child B, and B
            // links C2, which gives {C1, C2}.
            string sAggregateID = "";
            if (objAggregate != null)
            {
                //get the aggregate equipment collection of the current aggregate object.
                BELLATORAggregateEquipments bellatorAggEquips =
                    BELLATORModel.AggregateEquipmentsObj.GetAggregateEquipsFromParentAggregateID(objAggregate.AggregateID);

                foreach (BELLATORAggregateEquipment bellatorAggEquip in bellatorAggEquips)
                {
                    if (bellatorAggEquip.EquipmentID != null && bellatorAggEquip.EquipmentID != "")
                    {
                        sAggregateID = bellatorAggEquip.EquipmentID == null ? "" : bellatorAggEquip.EquipmentID.ToString(SymConverter.Culture); 
                        // The ContainsKey check lets a component reached through two paths be
                        // added once without a duplicate-key exception.
                        if (!bellatorSiteComponentList.ContainsKey(sAggregateID))
                        {
                            BELLATORSiteComponent siteComponent = BELLATORModel.SiteComponentsObj.GetSiteComponentByID(sAggregateID);
                            // IDs with no matching site component are skipped.
                            if (siteComponent != null)
                                bellatorSiteComponentList.Add(sAggregateID, siteComponent);
                        }
                    }
                    else if (bellatorAggEquip.ChildAggregateID != null && bellatorAggEquip.ChildAggregateID != "")
                    {
                        // if equipmentid equals null, then the child is an aggregate

                        string AggregateID = bellatorAggEquip.ChildAggregateID == null ? "" : bellatorAggEquip.ChildAggregateID.ToString(SymConverter.Culture);
                        BELLATORAggregate childAggregate = BELLATORModel.AggregatesObj.GetAggregateFromID(AggregateID);
                        if (childAggregate != null)
                        {
                            GetSiteComponentsForAggregates(childAggregate);
                        }
                    }
                }
            }
        }
        #endregion Test code
        #region Grid Events

        private void ChildTableDescriptor_RecordExpanding(object sender, RecordEventArgs e)
        {
            // Stops expansion of an attribute row unless its master property type is "0", "1", "2"
            // or empty. When the master property cannot be found, expansion is allowed.
            BELLATORAggregateProperty aggregateProperty = ((Element)e.Record).GetData() as BELLATORAggregateProperty;
            BELLATORMasterProperty masterProperty = BELLATORModel.MasterComponentPropertiesObj.GetMasterPropertyByID(aggregateProperty.MasterPropertyID);
            if (masterProperty != null)
            {
                string propTypeID = masterProperty.Type == null ? "" : masterProperty.Type;
                if (propTypeID != "0" &&
                    propTypeID != "1" && propTypeID != "2" &&
                    propTypeID != "")
                {
                    e.Cancel = true;
                }
            }
        }



        /// <summary>
        /// Runs after a drop-down in gridAggregates closes, and acts only on top-level aggregate
        /// rows. Columns are identified by header text compared with the localized strings
        /// SID_AGGREGATEOFAGGREGATE and SID_EQUIPTYPE. The first toggles child-aggregate editing
        /// and refilters; the second handles a change of equipment type. Exceptions are logged.
        /// </summary>
        private void gridAggregates_TableControlCurrentCellCloseDropDown(object sender, GridTableControlPopupClosedEventArgs e)
        {

            try
            {
                bool bComponents = false;
                // In a nested table the walk finds the inner table and the header at the current
                // cell, but the method still returns below because no top-level record is current.
                if (this.gridAggregates.TableControl.Table.CurrentRecord == null)
                {
                    Element oTableElem = this.gridAggregates.TableControl.Table.CurrentElement;
                    Element oInnerElement = this.gridAggregates.TableControl.Table.GetInnerMostCurrentElement();

                    //get the nested tables
                    if (oTableElem == null) return;
                    GridNestedTable oNestedTable = oTableElem as GridNestedTable;
                    GridNestedTable oNestedTableCurrent = oNestedTable;
                    GridTableDescriptor oTableDescriptorCurrent = null;
                    GridTableModel oTableModelCurrent = new GridTableModel();
                    while (oNestedTableCurrent != null && oNestedTableCurrent.ChildTable != null)
                    {
                        oNestedTable = oNestedTableCurrent;
                        oNestedTableCurrent = oNestedTableCurrent.ChildTable.ParentTable.CurrentElement as GridNestedTable;
                        oTableDescriptorCurrent = oNestedTable.ParentTable.ParentTableDescriptor;
                    }
                    GridChildTable oNestedChildTable = oNestedTable.ChildTable;
                    oTableModelCurrent = oNestedChildTable.ParentTable.TableModel;
                    int iRowInx = gridAggregates.TableControl.CurrentCell.RowIndex;
                    int iColInx = gridAggregates.TableControl.CurrentCell.ColIndex;
                    string sMapngName = "";
                    if (oTableModelCurrent.GetColumnDescriptorAt(iRowInx, iColInx) != null)
                    {
                        sMapngName = oTableModelCurrent.GetColumnDescriptorAt(iRowInx, iColInx).HeaderText;
                    }
                }
                if (e.TableControl.Table.CurrentRecord == null)
                {
                    return;
                }
                BELLATORAggregate bellatorAggregate = (e.TableControl.Table.CurrentRecord.GetData()) as BELLATORAggregate;
                if (bellatorAggregate != null)
                {
                    string sAggregateID = bellatorAggregate.AggregateID == null ? "" : bellatorAggregate.AggregateID.ToString(SymConverter.Culture);

                    // Header texts are compared with localized strings, so this depends on the
                    // header captions produced by InitializeGridColumns.
                    if (this.gridAggregates.TableModel.GetHeaderColumnDescriptorAt(e.TableControl.CurrentCell.ColIndex).HeaderText
                        == BELLATORHeaderText.GetHeaderString("SID_AGGREGATEOFAGGREGATE"))
                    {
                        string MasterComponentType = bellatorAggregate.EquipmentTypeID == null ? "" : bellatorAggregate.EquipmentTypeID.ToString(SymConverter.Culture);
                        // CheckBox_IsAggregateable holds the stored flag as "True" or "False", and
                        // CheckBox_Value holds the value just chosen in the cell.
                        string CheckBox_IsAggregateable = bellatorAggregate.IsAggregateOfAggregates.ToString(SymConverter.Culture);
                        string CheckBox_Value = e.TableControl.CurrentCell.Renderer.ControlValue.ToString();

                        // The child-aggregate grid can be edited only while the cell reads true,
                        // in any casing.
                        if (CheckBox_Value.ToUpper() == "TRUE")
                            ((TableDescriptor)this.gridAggregateOfAggregates.TableDescriptor).AllowEdit = true;

                        if (CheckBox_Value.ToUpper() == "FALSE")
                            ((TableDescriptor)this.gridAggregateOfAggregates.TableDescriptor).AllowEdit = false;

                        // On the add-new row the grids are only refiltered; there are no saved
                        // links to remove.
                        if (e.TableControl.Table.CurrentRecord.Kind == DisplayElementKind.AddOrFilter)
                        {
                            ApplyFiltersForAggDtlGrids(MasterComponentType, CheckBox_Value, sAggregateID, true);
                        }
                        else
                        {
                            // In the scenario that the aggregate of aggregate is going from true ot false, then 
                            // this aggregate will not be an aggregate anymore and so will all the site components tagged to it.
                            // the Child site components are then removed from the respective tables.
                            if (CheckBox_Value.ToUpper() == "FALSE" && CheckBox_IsAggregateable != CheckBox_Value)
                            {
                                BELLATORAggregateEquipments bellatorAggEquips = _bellatorAggregateEquipments.GetAggregateEquipsFromParentAggregateID(bellatorAggregate.AggregateID);
                                List<BELLATORAggregateEquipment> bellatorAggregateEquipmentsToRemove = new List<BELLATORAggregateEquipment>();
                                foreach (BELLATORAggregateEquipment bellatorAggEquip in bellatorAggEquips)
                                {
                                    if (bellatorAggEquip.ChildAggregateID != null && bellatorAggEquip.ChildAggregateID != "")
                                    {
                                        if (bellatorAggEquip.ParentAggregateID == bellatorAggregate.AggregateID)
                                        {
                                            bellatorAggregateEquipmentsToRemove.Add(bellatorAggEquip);
                                        }
                                    }
                                }
                                // Links are gathered first and removed afterwards, so no
                                // collection is changed while it is being enumerated.
                                foreach(BELLATORAggregateEquipment bellatorAggEquipToRemove in bellatorAggregateEquipmentsToRemove)
                                {
                                    _bellatorAggregateEquipments.Remove(bellatorAggEquipToRemove);
                                    bellatorAggregate.AggregateEquipments.Remove(bellatorAggEquipToRemove);
                                }
                                // Confirms the cell so the aggregate's flag matches the links just
                                // removed.
                                e.TableControl.CurrentCell.ConfirmChanges();
                                gridUnBoundEquip.ClearSelectedRecords();
                                gridUnBoundAgg.ClearSelectedRecords();
                            }
                            ApplyFiltersForAggDtlGrids(MasterComponentType, CheckBox_Value, sAggregateID, false);

                        }
                        gridAggregateOfAggregates.Refresh();
                    }
                    if (this.gridAggregates.TableModel.GetHeaderColumnDescriptorAt(e.TableControl.CurrentCell.ColIndex).HeaderText == BELLATORHeaderText.GetHeaderString("SID_EQUIPTYPE"))
                    {
                        string sOldPropTypeCheckTypeID = bellatorAggregate.EquipmentTypeID == null ? "" : bellatorAggregate.EquipmentTypeID.ToString(SymConverter.Culture);
                        // The new type is read from the cell renderer because the record still
                        // holds the old value.
                        string sNewPropTypeCheckTypeID = e.TableControl.CurrentCell.Renderer.ControlValue == null ? "" : e.TableControl.CurrentCell.Renderer.ControlValue.ToString();

                        // Example: an old type "" and a new type "5" set bComponents with no
                        // prompt; an old type "3" and a new type "5" go through the prompt below.
                        if (sOldPropTypeCheckTypeID != sNewPropTypeCheckTypeID)
                            bComponents = true;
                        else
                            bComponents = false;

                        if (e.TableControl.Table.CurrentRecord.Kind != DisplayElementKind.AddOrFilter)
                        {
                            // Drop-downs in the filter bar change nothing.
                            if (e.TableControl.CurrentCell.Renderer.CurrentStyle.CellType == "FilterBarCell")
                                return;

                            if (sOldPropTypeCheckTypeID != sNewPropTypeCheckTypeID && sOldPropTypeCheckTypeID != "")
                            {
                                // When CheckIfAggExistsinAggOfAgg returns true for this aggregate,
                                // a warning is shown, the cell is reset and nothing is removed.
                                if (BELLATORModel.AggregateEquipmentsObj.CheckIfAggExistsinAggOfAgg(sAggregateID))
                                {
                                    BELLATORMessagBox.ShowMessage("SID_AGGREGATETE_CONFIGRATION", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    e.TableControl.CurrentCell.ResetCurrentCellWithoutDeactivate();
                                    return;
                                }
                                // Yes removes the child-aggregate links and every attribute with
                                // its values and grouped data, so MasterComponentTypeChanged can
                                // build new ones for the new type.
                                if (BELLATORMessagBox.ShowMessage("SID_PROPVALUECHANGEINFO", "SID_LABEL", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                                {
                                    bComponents = true;

                                    BELLATORAggregateEquipments bellatorAggEquips = _bellatorAggregateEquipments.GetAggregateEquipsFromParentAggregateID(bellatorAggregate.AggregateID);
                                    List<BELLATORAggregateEquipment> bellatorAggregateEquipmentsToRemove = new List<BELLATORAggregateEquipment>();
                                    foreach (BELLATORAggregateEquipment bellatorAggEquip in bellatorAggEquips)
                                    {
                                        if (bellatorAggEquip.ChildAggregateID != null && bellatorAggEquip.ChildAggregateID != "")
                                        {
                                            if (bellatorAggEquip.ParentAggregateID == bellatorAggregate.AggregateID)
                                            {
                                                bellatorAggregateEquipmentsToRemove.Add(bellatorAggEquip);
                                            }
                                        }
                                    }
                                    foreach (BELLATORAggregateEquipment bellatorAggEquipToRemove in bellatorAggregateEquipmentsToRemove)
                                    {
                                        _bellatorAggregateEquipments.Remove(bellatorAggEquipToRemove);
                                        bellatorAggregate.AggregateEquipments.Remove(bellatorAggEquipToRemove);
                                    }

                                    // Walks the nested attribute records from last to first, so
                                    // removals do not shift records that are still to be visited.
                                    // Example: with records 0 to 2, index 2 goes first and 0 and 1
                                    // keep their places.
                                    for (int intCntr = ((e.TableControl.Table.CurrentRecord.NestedTables["Properties"]).ChildTable as Group).Records.Count - 1; intCntr >= 0; intCntr--)
                                    {
                                        object bellatorAggregateAttribute = ((Element)((e.TableControl.Table.CurrentRecord.NestedTables["Properties"]).ChildTable as Group).Records[intCntr]).GetData();
                                        if (bellatorAggregateAttribute != null)
                                        {
                                            BELLATORAggregateProperty bellatorAggregateAttr = bellatorAggregateAttribute as BELLATORAggregateProperty;

                                            #region Deletion of Attributes in the Child

                                            // The attribute's simple values are removed from the
                                            // shared values collection.
                                            BELLATORAggregatePropertyValues bellatorAggCompAttValues = bellatorAggregateAttr.Values;
                                            foreach (BELLATORAggregatePropertyValue aggattvalues in bellatorAggCompAttValues)
                                            {
                                                _bellatorAggregatePropertyValues.Remove(aggattvalues);
                                            }

                                            // Grouped attributes and their qualifier values are
                                            // removed from the shared grouped collections, values
                                            // first.
                                            BELLATORAggregateGroupedProperties bellatorAggGroupAtt = bellatorAggregateAttr.GetGroupProperties() as BELLATORAggregateGroupedProperties;
                                            if (bellatorAggGroupAtt != null)
                                            {
                                                foreach (BELLATORAggregateGroupedProperty groupAtt in bellatorAggGroupAtt)
                                                {
                                                    BELLATORAggregateGroupedPropertyValues bellatorAggGroupAttValues = groupAtt.GroupPptiesQualifierValues;
                                                    foreach (BELLATORAggregateGroupedPropertyValue groupVal in bellatorAggGroupAttValues)
                                                    {
                                                        _bellatorAggregateGroupedPropertyValues.Remove(groupVal);
                                                    }
                                                    _bellatorAggregateGroupedProperties.Remove(groupAtt);
                                                }
                                            }
                                            #endregion Deletion of Attributes in the Child
                                            // The attribute itself is removed last, after its
                                            // child objects.
                                            _bellatorAggregateProperties.Remove(bellatorAggregateAttr);
                                        }
                                    }
                                    e.TableControl.CurrentCell.ConfirmChanges();
                                    gridUnBoundEquip.ClearSelectedRecords();
                                    gridUnBoundAgg.ClearSelectedRecords();
                                }
                                else
                                {
                                    // No puts the old type back and skips regeneration.
                                    e.TableControl.CurrentCell.ResetCurrentCellWithoutDeactivate();
                                    bComponents = false;
                                }
                            }
                        }
                        else
                        {
                            // A new row with a type chosen always regenerates attributes, with no
                            // prompt.
                            gridUnBoundEquip.ClearSelectedRecords();
                            gridUnBoundAgg.ClearSelectedRecords();
                            bComponents = true;
                        }
                        if (bComponents)
                        {
                            MasterComponentTypeChanged(bellatorAggregate, sNewPropTypeCheckTypeID, sAggregateID);
                        }
                    }//end of header text check
                }//end of if BELLATORAggregate is not null
            }
            catch (Exception e1)
            {
                Logger.LogMessage(typeof(AggregateDetails), e1.Message, Logger.Level.ERROR);
            }
        }



        /// <summary>
        /// Applies a new equipment type nVal to currAggregate. The candidate table is reset, both
        /// lower grids are refiltered and child-aggregate editing is set from the aggregate's flag.
        /// Then, for a non-empty type, an attribute is created for each aggregatable master
        /// property of that type, together with its simple or grouped values. Finally the
        /// aggregate's link list is replaced with the links found for it.
        /// </summary>
        private void MasterComponentTypeChanged(BELLATORAggregate currAggregate, string nVal, string sAggID)
        {
            // bool.ToString gives "True" or "False", so exactly one of the two ToUpper tests below
            // matches.
            string bAggregatable = currAggregate.IsAggregateOfAggregates.ToString(SymConverter.Culture);

            // Reset the Site components so that it shows all site components
            // for the equipmentType of the current aggregate
            htSiteComponents.Clear();
            ApplyFiltersForAggDtlGrids(nVal, bAggregatable, sAggID, false);

            if (bAggregatable.ToUpper() == "TRUE")
                ((TableDescriptor)this.gridAggregateOfAggregates.TableDescriptor).AllowEdit = true;

            if (bAggregatable.ToUpper() == "FALSE")
                ((TableDescriptor)this.gridAggregateOfAggregates.TableDescriptor).AllowEdit = false;
            // this section of code is required for adding aggregate properties
            // to the added Master Property
            if (nVal != "")
            {
                foreach (BELLATORMasterProperty bellatorMasterProp in _bellatorMasterCompPpties)
                {
                    // Only master properties of the new type that are marked aggregatable become
                    // attributes.
                    if (bellatorMasterProp.ComponentID == nVal && bellatorMasterProp.IsAggregatable == true)
                    {
                        // An attribute of the new Agg Type has been marked as aggregatable
                        BELLATORAggregateProperty bellatorAggregateProp = ConverMasterPropToAggregateProp(bellatorMasterProp, sAggID);
                        if (bellatorAggregateProp != null)
                        {
                            string bellatorPTID = bellatorMasterProp.Type;
                            // The attribute goes into the shared collection before its values are
                            // built, and it is also added to the aggregate's own list.
                            _bellatorAggregateProperties.Add(bellatorAggregateProp);
                            AggregateCompPropertyAdded(bellatorAggregateProp);

                            //this section of code is required for refreshing the siteComponentCollection
                            // if the user clicks on another attribute
                            currAggregate.AggregateProperties.Add(bellatorAggregateProp);

                            // Master property types other than "1" also get grouped attributes
                            // with qualifier values.
                            if (bellatorPTID != "1")
                                CreateAggregateGroupedProperties(bellatorAggregateProp);
                        }
                    }
                }
                // The aggregate's link list is replaced with the links in the screen's collection
                // that name it as parent.
                BELLATORAggregateEquipments bellatorAggegareEquip = FilterAggregateEquipment(true, sAggID);
                currAggregate.AggregateEquipments = bellatorAggegareEquip;
            }
        }

        #endregion

        #region Filters
        
        #region BELLATORAggregateEquipment
        //To Filter the BELLATORAggregateEquipments to only those required by the GroupedGridControl being viewed
        private BELLATORAggregateEquipments FilterAggregateEquipment(bool blnParent, string sAggregateID)
        {
            // Returns the links in the screen's link collection whose parent is sAggregateID.
            return _bellatorAggregateEquipments.GetAggregateEquipsFromParentAggregateID(sAggregateID);
        }

       #endregion BELLATORAggregateEquipment


        #endregion

        //Creates the formula expressions for the aggregate properties of the given aggregates.
        public System.Collections.ArrayList FillFormulaForPropertyValues(Hashtable aggreGateHash)
        {
            // Builds formula expressions for the aggregates whose IDs are the keys of
            // aggreGateHash; the values are not read. An attribute takes part only if it has a
            // formula and CheckAggPropExistsInSitComp accepts it. The returned list holds the
            // params set from each formula build, and Save detaches these from their formulas and
            // batch-deletes them.
            bool bFormulaFail = false;

            IEnumerator aggKeys = aggreGateHash.GetEnumerator();
            ArrayList formulaParamsArr = new ArrayList();
            string sAggregateIDDummy = "";
            while (aggKeys.MoveNext())
            {
                sAggregateIDDummy = ((System.Collections.DictionaryEntry)aggKeys.Current).Key.ToString();

                BELLATORAggregate bellatorAggregate = BELLATORModel.AggregatesObj.GetAggregateFromID(sAggregateIDDummy);
                // IDs that no longer name an aggregate in the model are skipped.
                if (bellatorAggregate == null)
                    continue;
                foreach (BELLATORAggregateProperty aggregateProp in bellatorAggregate.AggregateProperties)
                {
                    // Checking to make sure that the property is available at all
                    // all the various possible combinations of site components availble.
                    bool bPropExistsInSiteComponent;
                    bPropExistsInSiteComponent = CheckAggPropExistsInSitComp(aggregateProp);

                    if (bPropExistsInSiteComponent == true)
                    {
                        if (aggregateProp.Formula != "" && aggregateProp.Formula != null)
                        {
                            AggregateFormula objAggregateFormula = new AggregateFormula();
                            BELLATORFormulaParams formulaParams = objAggregateFormula.CreateAggregatesFormulaExpression(aggregateProp.AggregateID, aggregateProp.ID, aggregateProp.Formula, true);
                            // The flag is replaced on each build, so the notice at the end
                            // reflects the last formula built.
                            bFormulaFail = objAggregateFormula.HasFormulaFailed;
                            formulaParamsArr.Add(formulaParams);
                        }
                    }

                }

                // The field now holds the model's changed formulas; GenerateSimplePropertyValues
                // later reads the same field.
                objFormulas = BELLATORModel.FormulasObj.GetChanges();
                if (objFormulas != null)
                {
                    foreach (BELLATORFormula f in objFormulas)
                    {
                        // For each changed formula not marked for deletion, the value named by its
                        // SourceObjectID gets its FormulaID.
                        if (f.ObjectState != DBOperation.Delete)
                        {

                            String sSourceObjectID = f.SourceObjectID;
                            BELLATORAggregatePropertyValue bellatorAggregatePropertyValue = null;
                            if (sSourceObjectID != null)
                            {
                                bellatorAggregatePropertyValue = _bellatorAggregatePropertyValues.FindAggregatePropertyValueByID(sSourceObjectID);
                            }

                            if (bellatorAggregatePropertyValue != null)
                            {
                                bellatorAggregatePropertyValue.FormulaID = f.ID;
                                String sAggregatePropID = bellatorAggregatePropertyValue.AggregateID;
                                // The value is looked up again through the aggregate of the
                                // current loop iteration. If the value belongs to another
                                // aggregate, the attribute is not found there and only the shared
                                // value is updated.
                                if (_bellatorAggregates.GetAggregateFromID(sAggregateIDDummy).AggregateProperties.GetAggregatePropFromID(sAggregatePropID) != null)
                                {
                                    if (_bellatorAggregates.GetAggregateFromID(sAggregateIDDummy).AggregateProperties.GetAggregatePropFromID(sAggregatePropID).Values.FindAggregatePropertyValueByID(sSourceObjectID) != null)
                                        _bellatorAggregates.GetAggregateFromID(sAggregateIDDummy).AggregateProperties.GetAggregatePropFromID(sAggregatePropID).Values.FindAggregatePropertyValueByID(sSourceObjectID).FormulaID = f.ID;
                                }
                            }
                        }
                    }
                }
            }
            if (bFormulaFail)
            {
                BELLATORMessagBox.ShowMessage("SID_PROP_VAL_NOT_EXISTS", "SID_LABLE", MessageBoxButtons.OK, MessageBoxIcon.Information); 
            }
            return formulaParamsArr;
        }
        //Creates the formula expressions for the aggregate properties linked to the given master property.
        public System.Collections.ArrayList FillFormulaForPropertyValues(Hashtable aggreGateHash, BELLATORMasterProperty masterProperty)
        {
            // Works like the single-argument overload, but only for attributes built from
            // masterProperty, and it first resets each attribute's formula to the master
            // property's AggregationRule. It also detaches the returned params from their
            // formulas, batch-deletes them, and commits formula changes itself.
            bool bFormulaFail = false;

            IEnumerator aggKeys = aggreGateHash.GetEnumerator();
            ArrayList formulaParamsArr = new ArrayList();
            string sAggregateIDDummy = "";
            while (aggKeys.MoveNext())
            {
                sAggregateIDDummy = ((System.Collections.DictionaryEntry)aggKeys.Current).Key.ToString();

                BELLATORAggregate bellatorAggregate = BELLATORModel.AggregatesObj.GetAggregateFromID(sAggregateIDDummy);
                // Every key must name an existing aggregate; unlike the other overload, there is
                // no skip for a missing one.
                foreach (BELLATORAggregateProperty aggregateProp in bellatorAggregate.AggregateProperties)
                {
                    // Checking to make sure that the property is available at all
                    // all the various possible combinations of site components availble.
                    bool bPropExistsInSiteComponent;
                    bPropExistsInSiteComponent = CheckAggPropExistsInSitComp(aggregateProp);

                    if (bPropExistsInSiteComponent == true)
                    {
                        if (aggregateProp.MasterPropertyID == masterProperty.PropID)
                        {
                            aggregateProp.Formula = masterProperty.AggregationRule;
                            if (aggregateProp.Formula != "" && aggregateProp.Formula != null)
                            {
                                AggregateFormula objAggregateFormula = new AggregateFormula();
                                BELLATORFormulaParams formulaParams = objAggregateFormula.CreateAggregatesFormulaExpression(aggregateProp.AggregateID, aggregateProp.ID, aggregateProp.Formula, true);
                                bFormulaFail = objAggregateFormula.HasFormulaFailed;
                                formulaParamsArr.Add(formulaParams);
                            }
                        }
                    }
                }

                // Runs over every params set gathered so far in the list, detaching each param
                // from its formula and then batch-deleting the set.
                for (int formulaParamCount = 0; formulaParamCount < formulaParamsArr.Count; formulaParamCount++)
                {
                    BELLATORFormulaParams objFormulaParams =
                        formulaParamsArr[formulaParamCount] as BELLATORFormulaParams;
                    foreach (BELLATORFormulaParam objFormulaParam in objFormulaParams)
                    {
                        BELLATORFormula objCurrentFormula = BELLATORModel.FormulasObj.GetFormulaObjFromID(objFormulaParam.FormulaID);
                        if (objCurrentFormula != null)
                        {
                            objCurrentFormula.Params.Remove(objFormulaParam);
                        }
                    }
                    _app.DBManagerObj.ExecuteBatchDelete(objFormulaParams);
                }

                objFormulas = BELLATORModel.FormulasObj.GetChanges();
                if (objFormulas != null)
                {
                    foreach (BELLATORFormula f in objFormulas)
                    {
                        if (f.ObjectState != DBOperation.Delete)
                        {

                            String sSourceObjectID = f.SourceObjectID;
                            BELLATORAggregatePropertyValue bellatorAggregatePropertyValue = null;
                            if (sSourceObjectID != null)
                            {
                                bellatorAggregatePropertyValue = _bellatorAggregatePropertyValues.FindAggregatePropertyValueByID(sSourceObjectID);
                            }

                            if (bellatorAggregatePropertyValue != null)
                            {
                                bellatorAggregatePropertyValue.FormulaID = f.ID;
                                String sAggregatePropID = bellatorAggregatePropertyValue.AggregateID;
                                if (_bellatorAggregates.GetAggregateFromID(sAggregateIDDummy).AggregateProperties.GetAggregatePropFromID(sAggregatePropID) != null)
                                {
                                    if (_bellatorAggregates.GetAggregateFromID(sAggregateIDDummy).AggregateProperties.GetAggregatePropFromID(sAggregatePropID).Values.FindAggregatePropertyValueByID(sSourceObjectID) != null)
                                        _bellatorAggregates.GetAggregateFromID(sAggregateIDDummy).AggregateProperties.GetAggregatePropFromID(sAggregatePropID).Values.FindAggregatePropertyValueByID(sSourceObjectID).FormulaID = f.ID;
                                }
                            }
                        }
                    }
                }
            }
            // Commits the model's changed formulas after all aggregates are processed.
            _app.DBManagerObj.CommitCollection(BELLATORModel.FormulasObj.GetChanges());
            if (bFormulaFail)
            {
                BELLATORMessagBox.ShowMessage("SID_PROP_VAL_NOT_EXISTS", "SID_LABLE", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            return formulaParamsArr;
        }
        
        #region RecordValueChanged

        private void gridAggregateEqpmnts_RecordValueChanged(object sender, RecordValueChangedEventArgs e)
        {
        }

        private void gridAggregateOfAggregates_RecordValueChanged(object sender, RecordValueChangedEventArgs e)
        {
        }
        //Method to handle deletion of Aggregate along with child attributes
        private void gridAggregates_RecordDeleting(object sender, RecordEventArgs e)
        {
            // Blocks deletes of attribute and value rows in the nested tables, so those rows
            // disappear only through a type change. For a top-level aggregate the confirmation is
            // asked once per Delete key press, and the answer is kept in _isRecordeDel. A
            // confirmed delete is still cancelled while CheckIfAggExistsinAggOfAgg reports the
            // aggregate. Child objects are removed later, in Save, by
            // DeleteChildObjectsForAggregate.
            if (gridAggregates.TableControl.Table.CurrentRecord == null)
            {
                Element oTableElem = gridAggregates.TableControl.Table.CurrentElement;
                //get the current inner element in which the current is.
                Element oInnerElement = gridAggregates.TableControl.Table.GetInnerMostCurrentElement();

                //get the nested tables
                if (oTableElem == null) return;
                GridNestedTable oNestedTable = oTableElem as GridNestedTable;
                GridNestedTable oNestedTableCurrent = oNestedTable;
                GridTableDescriptor oTableDescriptorCurrent = null;
                GridTableModel oTableModelCurrent = new GridTableModel();
                while (oNestedTableCurrent != null && oNestedTableCurrent.ChildTable != null)
                {
                    oNestedTable = oNestedTableCurrent;
                    oNestedTableCurrent = oNestedTableCurrent.ChildTable.ParentTable.CurrentElement as GridNestedTable;
                    oTableDescriptorCurrent = oNestedTable.ParentTable.ParentTableDescriptor;
                }
                GridChildTable oNestedChildTable = oNestedTable.ChildTable;
                if (oNestedChildTable.Name.Equals("Values"))
                {
                    e.Cancel = true;
                }
                else if (oNestedChildTable.Name.Equals("Properties"))
                {
                    e.Cancel = true;
                }
            }
            else
            {
                // The prompt appears only if the Delete key was pressed; the flag is cleared right
                // after, so later rows in the same delete reuse the answer.
                if (_isDeletePress)
                {
                    DialogResult dRes = BELLATORMessagBox.ShowMessage("SID_DELETE_RECORD", "SID_LABEL", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (dRes == DialogResult.Yes)
                    {
                        _isRecordeDel = true;
                    }
                    else
                    {
                        _isRecordeDel = false;
                    }
                    _isDeletePress = false;
                }
                if (_isRecordeDel)
                {
                    BELLATORAggregate bellatorAggregate = ((Element)e.Record).GetData() as BELLATORAggregate;
                    string sAggregateID = bellatorAggregate.AggregateID == null ? "" : bellatorAggregate.AggregateID.ToString(SymConverter.Culture); ;
                    // An aggregate reported by CheckIfAggExistsinAggOfAgg cannot be deleted.
                    if (BELLATORModel.AggregateEquipmentsObj.CheckIfAggExistsinAggOfAgg(sAggregateID))
                    {
                        BELLATORMessagBox.ShowMessage("SID_AGG_GROUP_DELETE", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        e.Cancel = true;
                    }
                    // If the aggregate is deleted then all the sub attributes will be removed in a seperate method 
                }
                else
                {
                    // Without a confirmed answer, the delete is cancelled.
                    e.Cancel = true;
                    _isDeletePress = false;
                }
            }
        }
        /// <summary>
        /// Records a Delete key press before the key reaches the grid, so
        /// gridAggregates_RecordDeleting knows to ask for confirmation.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Capture Delete Key Press
            if (keyData == Keys.Delete)
            {
                _isDeletePress = true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
        #endregion RecordValueChanged

        #region BELLATORAggregate Properties

        private void gridAggregates_RecordValueChanged(object sender, RecordValueChangedEventArgs e)
        {
        }

        #endregion BELLATORAggregate Properties
        #endregion

        #region Data Base manipulation

        // To Refresh the collection after saving and
        // To reset the dataview
        public void Refresh()
        {
            // Declared without override, so it hides Control.Refresh: calls through an
            // AggregateDetails reference reload data and rebuild the grids, while calls through a
            // Control or Form reference only repaint.
            RefreshForm();
        }

        public void LeftColMovement()
        {
        }

        public void RightColMovement()
        {
        }


        /// <summary>
        /// Commits in this order: aggregates, attributes, grouped attributes, links, formulas,
        /// values and grouped values. If a step reports HasError, an error is shown, the flags are
        /// reset and Save returns, leaving later steps uncommitted. Along the way it collects the
        /// IDs of aggregates whose formulas must be rebuilt and warns when a site component ends up
        /// under two parents. If anything was saved, the objects and grids are refreshed and a
        /// notice is shown.
        /// </summary>
        public void Save()
        {
            bool bSaved = false;
            bool MoveAttributes = false;
            Hashtable htAggrProps = new Hashtable();
            Hashtable htIDAggregateID = new Hashtable();
            ArrayList formulaParamCommittedArray = new ArrayList();
            
            #region save Aggregates

            if (_bellatorAggregates.GetChanges().Count != 0)
            {
                BELLATORAggregates bellatorAggregates = _bellatorAggregates.GetChanges();

                // A non-deleted aggregate with no name stops the save before anything is
                // committed.
                foreach (BELLATORAggregate bellatorAggregate in bellatorAggregates)
                {
                    string sAggregateName = bellatorAggregate.Name == null ? "" : bellatorAggregate.Name.ToString(SymConverter.Culture);
                    string sAggregateID = bellatorAggregate.AggregateID == null ? "" : bellatorAggregate.AggregateID.ToString(SymConverter.Culture);

                    if (bellatorAggregate.ObjectState != DBOperation.Delete)
                    {
                        if (sAggregateName == "")
                        {
                            BELLATORMessagBox.ShowMessage("SID_AGGNAME_NULL", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                    }
                }
                // Runs before the aggregate commit so child objects of deleted aggregates are
                // removed from the shared collections, which later steps commit; it also commits
                // formula removals itself.
                DeleteChildObjectsForAggregate(bellatorAggregates);

                _app.DBManagerObj.CommitCollection(bellatorAggregates);

                // After a failure nothing later in Save is committed.
                if (bellatorAggregates.HasError)
                {
                    BELLATORMessagBox.ShowMessage("SID_SAVE_WITHERROR", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    _recordValueChanged = "0";
                    _recordAggID = "";
                    return;
                }
                bSaved = true;
                _bellatorAggregates.RefreshCollection();

            }
            #endregion save Aggregates
            #region save Aggregate properties
            if (_bellatorAggregateProperties.GetChanges().Count > 0)
            {
                BELLATORAggregateProperties bellatorAggregateProperties = _bellatorAggregateProperties.GetChanges();

                foreach (BELLATORAggregateProperty bellatorAggregateProperty in bellatorAggregateProperties)
                {
                    if (bellatorAggregateProperty.ObjectState != DBOperation.Delete)
                    {
                        // Aggregates with at least one non-deleted attribute that has a formula
                        // are queued for a formula rebuild; the Contains check avoids a duplicate
                        // Hashtable key.
                        if (bellatorAggregateProperty.Formula != "" && bellatorAggregateProperty.Formula != null)
                        {
                            if(!htAggrProps.Contains(bellatorAggregateProperty.AggregateID))
                            htAggrProps.Add(bellatorAggregateProperty.AggregateID, null);
                        }
                    }
                }

                _app.DBManagerObj.CommitCollection(bellatorAggregateProperties);
                if (bellatorAggregateProperties.HasError)
                {
                    BELLATORMessagBox.ShowMessage("SID_SAVE_WITHERROR", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    _recordValueChanged = "0";
                    _recordAggID = "";
                    return;
                }
                bSaved = true;
                _bellatorAggregateProperties.RefreshCollection();
            }
            #endregion save Aggregate properties
            #region Save GroupedProperties

            if (_bellatorAggregateGroupedProperties.GetChanges().Count > 0)
            {
                BELLATORAggregateGroupedProperties bellatorAggGroupedProps = _bellatorAggregateGroupedProperties.GetChanges();
                _app.DBManagerObj.CommitCollection(bellatorAggGroupedProps);


                if (bellatorAggGroupedProps.HasError)
                {
                    BELLATORMessagBox.ShowMessage("SID_SAVE_WITHERROR", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    _recordValueChanged = "0";
                    _recordAggID = "";
                    return;
                }
                bSaved = true;
                _bellatorAggregateGroupedProperties.RefreshCollection();
            }
            #endregion Save GroupedProperties

            #region save Aggregate Equipments
            if (_bellatorAggregateEquipments.GetChanges().Count != 0)
            {
                BELLATORAggregateEquipments bellatorAggregateEquipments = _bellatorAggregateEquipments.GetChanges();
                foreach (BELLATORAggregateEquipment bellatorAggregateEquip in bellatorAggregateEquipments)
                {
                    // Inserted and deleted links, not updated ones, queue their parent for a
                    // formula rebuild; inserted links also turn on the duplicate-parent check
                    // below.
                    if (bellatorAggregateEquip.ObjectState != DBOperation.Update)
                    {
                        if (bellatorAggregateEquip.ObjectState != DBOperation.Delete)
                            MoveAttributes = true;
                        if (!htAggrProps.Contains(bellatorAggregateEquip.ParentAggregateID))
                            htAggrProps.Add(bellatorAggregateEquip.ParentAggregateID, null);
                    }
                }
                _app.DBManagerObj.CommitCollection(bellatorAggregateEquipments);
                if (bellatorAggregateEquipments.HasError)
                {
                    BELLATORMessagBox.ShowMessage("SID_SAVE_WITHERROR", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    _recordValueChanged = "0";
                    _recordAggID = "";
                    return;
                }
                bSaved = true;
                _bellatorAggregateEquipments.RefreshCollection();
            }
            #endregion save Aggregate Equipments

            if (MoveAttributes)
            {
                // Getting the equipments and check for any existing Site Component 
                // with more than one parentaggregateid. This is same as multipe pasting
                // and so need to show a warning message.

                MoveAttributes = false;
                // Scans the whole link collection after the commit, not just the changes. Example:
                // C1 linked under A and under B turns on the warning.
                foreach (BELLATORAggregateEquipment BELLATORAggEquip in _bellatorAggregateEquipments)
                {
                    string sEquipmentID = BELLATORAggEquip.EquipmentID == null ? "" : BELLATORAggEquip.EquipmentID.ToString();
                    if (sEquipmentID != "")
                    {
                        if (!htIDAggregateID.Contains(sEquipmentID))
                        {
                            htIDAggregateID.Add(sEquipmentID, BELLATORAggEquip.ParentAggregateID);
                        }
                        else if (htIDAggregateID.Contains(sEquipmentID) && htIDAggregateID[sEquipmentID].ToString() != BELLATORAggEquip.ParentAggregateID)
                        {
                            // A Site Component Exists in More than one parent Component type.
                            MoveAttributes = true;
                        }
                    }
                }
            }

            if (MoveAttributes)
               BELLATORMessagBox.ShowMessage("SID_AGG_EQUIP_WARNING", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Warning);

            if (htAggrProps.Count > 0)
            {
                // Rebuilds formulas for the queued aggregates. The params sets returned are
                // detached from their formulas and batch-deleted before the formula changes are
                // committed.
                ArrayList FormulaParamsToRemove = FillFormulaForPropertyValues(htAggrProps);
                for (int formulaParamCount = 0; formulaParamCount < FormulaParamsToRemove.Count; formulaParamCount++)
                {
                    BELLATORFormulaParams objFormulaParams =
                        FormulaParamsToRemove[formulaParamCount] as BELLATORFormulaParams;
                    foreach (BELLATORFormulaParam objFormulaParam in objFormulaParams)
                    {
                        BELLATORFormula objCurrentFormula = BELLATORModel.FormulasObj.GetFormulaObjFromID(objFormulaParam.FormulaID);
                        if (objCurrentFormula != null)
                        {
                            objCurrentFormula.Params.Remove(objFormulaParam);
                        }
                    }
                    _app.DBManagerObj.ExecuteBatchDelete(objFormulaParams);
                }
            }
            BELLATORFormulas objFormulas = BELLATORModel.FormulasObj.GetChanges();
            // Formulas are committed before values, so FormulaIDs set during the rebuild refer to
            // committed formulas when the values are saved.
            if (objFormulas.Count > 0)
            {
                _app.DBManagerObj.CommitCollection(objFormulas);
                bSaved = true;
            }
            foreach (BELLATORFormula objForm in objFormulas)
            {
                if(!formulaParamCommittedArray.Contains(objForm.ID))
                formulaParamCommittedArray.Add(objForm.ID);
            }
            BELLATORModel.FormulasObj.RefreshCollection();
            // Values are committed after the formula rebuild, so the FormulaIDs it set are saved
            // with them.
            BELLATORAggregatePropertyValues aggregatePropValues = _bellatorAggregatePropertyValues.GetChanges();
            if (aggregatePropValues.Count > 0)
            {
                _app.DBManagerObj.CommitCollection(aggregatePropValues);
                bSaved = true;

                if (aggregatePropValues.HasError)
                {
                    BELLATORMessagBox.ShowMessage("SID_SAVE_WITHERROR", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    _recordValueChanged = "0";
                    _recordAggID = "";
                    return;
                }
                _bellatorAggregatePropertyValues.RefreshCollection();
            }

            // Save Aggregate Grouped Properts Values
            if (_bellatorAggregateGroupedPropertyValues.GetChanges().Count > 0)
            {
                BELLATORAggregateGroupedPropertyValues bellatorAggregateGroupedPropertyValues = _bellatorAggregateGroupedPropertyValues.GetChanges();
                _app.DBManagerObj.CommitCollection(bellatorAggregateGroupedPropertyValues);


                if (bellatorAggregateGroupedPropertyValues.HasError)
                {
                    BELLATORMessagBox.ShowMessage("SID_SAVE_WITHERROR", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    _recordValueChanged = "0";
                    _recordAggID = "";
                    return;
                }

                bSaved = true;
                _bellatorAggregateGroupedPropertyValues.RefreshCollection();
            }

            // RefreshObjects and RefreshForm run only when something was committed.
            if (bSaved)
            {
                RefreshObjects();
                RefreshForm();
                BELLATORMessagBox.ShowMessage("SID_SAVEDINFO", true);
            }
            else
            {
                BELLATORMessagBox.ShowMessage("SID_NODATASAVED", true);
            }
        }
        private bool CheckAggPropExistsInSitComp(BELLATORAggregateProperty objAggProp)
        {
            // Returns false as soon as a directly linked site component lacks a site component
            // property for this attribute's master property. For a child-aggregate link only the
            // child's first attribute is checked, recursively against the child's own links. An
            // aggregate with no links gives true. Example: A links C1, which has the property, and
            // C2, which lacks it, so the result is false.
            string sAggrId = objAggProp.AggregateID;
            BELLATORAggregateEquipments bellatorAggEquips =
                BELLATORModel.AggregateEquipmentsObj.GetAggregateEquipsFromParentAggregateID(sAggrId);

            foreach (BELLATORAggregateEquipment bellatorAggEquip in bellatorAggEquips)
            {
                if (bellatorAggEquip.EquipmentID != null)
                {
                    string sComponentId = bellatorAggEquip.EquipmentID;
                    BELLATORSiteComponentProperty bellatorSiteCompProp =
                        BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromMasterPropertyID(sComponentId, objAggProp.MasterPropertyID);

                    if( bellatorSiteCompProp == null)
                    {
                        return false;
                    }
                }
                else if (bellatorAggEquip.ChildAggregateID != null)
                {
                    BELLATORAggregate bellatorChildAgg = BELLATORModel.AggregatesObj.GetAggregateFromID(bellatorAggEquip.ChildAggregateID);
                    if (bellatorChildAgg != null)
                    {
                        foreach (BELLATORAggregateProperty agRProp in bellatorChildAgg.AggregateProperties)
                        {
                            bool bPropExistsInSitComp = CheckAggPropExistsInSitComp(agRProp);
                            if (bPropExistsInSitComp == false)
                            {
                                return false;
                            }
                            // The loop stops after the first attribute of the child aggregate.
                            break;
                        }
                    }
                }
            }
            return true;
        }
        //Performs only a limited amount of deletion. Only removes the
        //AggregateEquipment, the AggregateProperties & AggregatePropertyValues and 
        //the AggregateGroupedProperties & AggregateGroupedPropertyValues
        private void DeleteChildObjectsForAggregate(BELLATORAggregates aggreGates)
        {
            // For each aggregate marked Delete, removes its links, attributes, values and grouped
            // data from the shared collections, and removes the formulas of those values from the
            // model. The formula changes are committed at the end, before Save commits the
            // aggregates.
            foreach (BELLATORAggregate aggregate in aggreGates)
            {
                if (aggregate.ObjectState == DBOperation.Delete)
                {
                    BELLATORAggregateProperties aggregateProperties = aggregate.AggregateProperties;
                    foreach (BELLATORAggregateProperty aggregateProperty in aggregateProperties)
                    {
                        string sMasterCompID = aggregateProperty.MasterPropertyID;
                        BELLATORMasterProperty bellatorMasterProp = BELLATORModel.MasterComponentPropertiesObj.GetMasterPropertyByID(sMasterCompID);
                        // For master property types other than "1", grouped values and their
                        // formulas are removed here; for type "1", only the formulas of the simple
                        // values are removed here, and the values themselves are removed below.
                        if (bellatorMasterProp.Type != "1")
                        {
                            BELLATORAggregateGroupedProperties BellatorAggGroups =
                                BELLATORModel.AggregateGroupedPropertiesObj.GetAggregateGroupPropFromSiteCompPropID(aggregateProperty.ID);
                            foreach (BELLATORAggregateGroupedProperty bellatorAggGrpProp in BellatorAggGroups)
                            {
                                BELLATORAggregateGroupedPropertyValues bellatorAggGroupVals =
                                    BELLATORModel.AggregateGroupedPropertyValuesObj.GetGroupedValuesFromGroupPropID(
                                    bellatorAggGrpProp.AggregateGroupedPropertyID);
                                foreach (BELLATORAggregateGroupedPropertyValue bellatorAggGrpVal in bellatorAggGroupVals)
                                {
                                    if (bellatorAggGrpVal.FormulaObj != null)
                                    {
                                        BELLATORModel.FormulasObj.Remove(bellatorAggGrpVal.FormulaObj);
                                    }
                                    _bellatorAggregateGroupedPropertyValues.Remove(bellatorAggGrpVal);
                                }
                                _bellatorAggregateGroupedProperties.Remove(bellatorAggGrpProp);
                            }
                        }
                        else
                        {
                            BELLATORAggregatePropertyValues bellatorAggPropvals = aggregateProperty.Values;
                            foreach (BELLATORAggregatePropertyValue bellatorAggPropval in bellatorAggPropvals)
                            {
                                if (bellatorAggPropval.FormulaObj != null)
                                    BELLATORModel.FormulasObj.Remove(bellatorAggPropval.FormulaObj);
                            }
                        }
                    }
                    BELLATORAggregateEquipments bellatorAggEquips = aggregate.AggregateEquipments;
                    foreach (BELLATORAggregateEquipment bellatorAggEquip in bellatorAggEquips)
                    {
                        _bellatorAggregateEquipments.Remove(bellatorAggEquip);
                    }
                    BELLATORAggregateProperties bellatorAggPropsForDel = aggregate.AggregateProperties;
                    foreach (BELLATORAggregateProperty bellatorAggPropForDel in bellatorAggPropsForDel)
                    {
                        BELLATORAggregatePropertyValues bellatorAggPropValsForDel = bellatorAggPropForDel.Values;
                        foreach (BELLATORAggregatePropertyValue bellatorAggPropValForDel in bellatorAggPropValsForDel)
                        {
                            _bellatorAggregatePropertyValues.Remove(bellatorAggPropValForDel);
                        }
                        _bellatorAggregateProperties.Remove(bellatorAggPropForDel);
                    }
                }
            }
            // Formula removals are committed here, separately from the commits Save makes later.
            _app.DBManagerObj.CommitCollection(BELLATORModel.FormulasObj.GetChanges());
            BELLATORModel.FormulasObj.RefreshCollection();
        }
        #endregion Data Base manipulation
        #region Alert Method
        /// <summary>
        /// Runs after a successful save. It clears the top grid's selection, refreshes the
        /// collections, reloads the child-aggregate list from the database and resets the change
        /// flags.
        /// </summary>
        private void RefreshObjects()
        {
            gridAggregates.TableControl.Selections.Clear();

            _bellatorAggregates.RefreshCollection();
            _bellatorAggregateEquipments.RefreshCollection();
            
            _bellatorAggregatesforAggregates.RefreshCollection();
            _siteComponentsList.RefreshCollection();

            _bellatorAggregateProperties.RefreshCollection();
            _bellatorFormulas.RefreshCollection();
            _bellatorAggregatePropertyValues.RefreshCollection();
            

            //Reset the Aggregates for Aggregate field
            _bellatorAggregatesforAggregates = new BELLATORAggregates();
            _app.DBManagerObj.PopulateCollection(_bellatorAggregatesforAggregates, false);
            _recordValueChanged = "0";
            _recordAggID = "";
        }


        /// <summary>
        /// Reverses pending deletions: each deleted item has its state reset and is added back to
        /// the collection, and then the deleted list is cleared.
        /// </summary>
        private void ResetCollectionState(CustomCollection customCollection)
        {
            foreach (BaseObject bellatorObj in customCollection.DeletedItems)
            {
                bellatorObj.ResetObjectState();
                customCollection.Add(bellatorObj);
            }
            customCollection.DeletedItems.Clear();
        }
        /// <summary>
        /// Reloads the screen. Pending deletions of aggregates, links, attributes and values are
        /// put back, the collections are refreshed, the fields are reloaded by InitDataSource and
        /// all three grids are rebuilt. The child-aggregate grid is then locked again and the
        /// change flags are reset.
        /// </summary>
        private void RefreshForm()
        {
            gridAggregates.TableControl.Selections.Clear();
            gridUnBoundEquip.ClearSelectedRecords();
            gridUnBoundAgg.ClearSelectedRecords();
            ResetCollectionState(_bellatorAggregates);
            ResetCollectionState(_bellatorAggregateEquipments);
            ResetCollectionState(_bellatorAggregateProperties);
            ResetCollectionState(_bellatorAggregatePropertyValues);
            _bellatorAggregates.RefreshCollection();
            _bellatorAggregateEquipments.RefreshCollection();

            _bellatorAggregatesforAggregates.RefreshCollection();
            _siteComponentsList.RefreshCollection();

            _bellatorAggregateProperties.RefreshCollection();
            _bellatorFormulas.RefreshCollection();
            _bellatorAggregatePropertyValues.RefreshCollection();

            // InitDataSource runs before the Bind methods for the same reason as in the
            // constructor.
            InitDataSource();
            BindAggregateGrid();
            BindAggregateEqpmntsGrid();
            BindAggregateOfAggregatesGrid();
            //to Reset the restriction to Aggregates Of Aggregates data.
            ((TableDescriptor)this.gridAggregateOfAggregates.TableDescriptor).AllowEdit = false;
            ((TableDescriptor)this.gridAggregateOfAggregates.TableDescriptor).AllowNew = false;
            ((TableDescriptor)this.gridAggregateOfAggregates.TableDescriptor).AllowRemove = false;
            // Replaced after binding, so the equipment grid stays bound to the list it was given
            // while the field starts empty.
            _siteComponentsList = new BELLATORSiteComponents();
            
            _recordValueChanged = "0";
            _recordAggID = "";
        }
        #endregion
        #region Miscellaneous
        #region General - To Do's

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
        /// Prints each grid whose current cell is active, so more than one grid can be printed in a
        /// single call.
        /// </summary>
        public void Print()
        {
            if (gridAggregates.TableControl.CurrentCell.IsActive)
            {
            GridGroupingPrint gridGroupingPrint = new GridGroupingPrint();
            gridGroupingPrint.PrintData(gridAggregates, false);
            }
            if (gridAggregateOfAggregates.TableControl.CurrentCell.IsActive)
            {
                GridGroupingPrint gridGroupingPrint = new GridGroupingPrint();
                gridGroupingPrint.PrintData(gridAggregateOfAggregates, false);
            }
            if (gridAggregateEqpmnts.TableControl.CurrentCell.IsActive)
            {
                GridGroupingPrint gridGroupingPrint = new GridGroupingPrint();
                gridGroupingPrint.PrintData(gridAggregateEqpmnts, false);
            }
        }

        public void Delete()
        {
        }

        public void ArrangeColumns()
        {
        }

        /// <summary>
        /// ClearFilter this Function will Clear all the Filters
        /// </summary>
        public void ClearFilter()
        {
            (gridAggregates.TableDescriptor as TableDescriptor).RecordFilters.Clear();
            (gridAggregateEqpmnts.TableDescriptor as TableDescriptor).RecordFilters.Clear();
        }

        /// <summary>
        /// Imports data from Excel into the aggregates grid.
        /// </summary>
        public void ImportToExcel()
        {
            SyncGridUtilities.ImportFromExcel(gridAggregates);
        }

        public bool SupportsSelectionPaste()
        {
            return true;
        }

        /// <summary>
        /// Pastes the selection into the aggregates grid.
        /// </summary>
        public void SelectionPaste()
        {
            SyncGridUtilities.PasteSelection(gridAggregates);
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
            return false;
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
            return (false);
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
        #endregion General - To Do's
        /// <summary>
        /// The count is read from the dialog, but rows are added only when the user confirms with
        /// OK; a count of 3 adds three new rows to the aggregate collection.
        /// </summary>
        public void InsertNewRows()
        {
            InsertNewRowsForm objFrmRows = new InsertNewRowsForm();
            DialogResult dialogResult = objFrmRows.ShowDialog(this);
            Int32 intRowsCount = objFrmRows.iNewRows;
            if (dialogResult == DialogResult.OK)
            {
                for (int i = 0; i < intRowsCount; i++)
                {
                    // New rows are BELLATORComplexEquipment objects added to the aggregate collection.
                    BELLATORComplexEquipment bellatorCompEqp = new BELLATORComplexEquipment();
                    _bellatorAggregates.Add(bellatorCompEqp);
                }
                // Refresh here is the Control repaint of the grid, not this form's data reload.
                gridAggregates.Refresh();
            }
        }
        /// <summary>
        /// Export works only from the aggregates grid; otherwise a localized error is shown.
        /// </summary>
        public void Export()
        {
            if (gridAggregates.TableControl.CurrentCell.IsActive)
            {
                ExportToExcel objFrmExportTOExcel = new ExportToExcel(gridAggregates);
                objFrmExportTOExcel.ShowDialog(this);
            }
            else
            {
                MessageBox.Show(this, BELLATORHeaderText.GetHeaderString("SID_EXPORT_ERROR")); // This Table doesn't Support Export
            }
        }

        #endregion Miscellaneous
        #region GeneralProperties
        public TabControl ParentTabControl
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

        public TabPage ParentTabPage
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
        #endregion GeneralProperties

        #region New Functions

        /// <summary>
        /// To Clear the Sort in all the grids.
        /// </summary>
        public void ClearSort()
        {
            SyncGridUtilities.ClearSort(gridAggregateEqpmnts);
            SyncGridUtilities.ClearSort(gridAggregates);
            SyncGridUtilities.ClearSort(gridAggregateOfAggregates);
        }

        /// <summary>
        /// To check whether this container will handle ClearSort or Not
        /// </summary>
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
        #endregion New Functions

        /// <summary>
        /// Print Preview of the active grid
        /// </summary>
        public void PrintPreview()
        {
            // To send the print output to the print preview form
            if (gridAggregates.TableControl.CurrentCell.IsActive)
            {
                GridGroupingPrint gridGroupingPrint = new GridGroupingPrint();
                gridGroupingPrint.PrintData(gridAggregates, true);
            }
            if (gridAggregateOfAggregates.TableControl.CurrentCell.IsActive)
            {
                GridGroupingPrint gridGroupingPrint = new GridGroupingPrint();
                gridGroupingPrint.PrintData(gridAggregateOfAggregates, true);
            }
            if (gridAggregateEqpmnts.TableControl.CurrentCell.IsActive)
            {
                GridGroupingPrint gridGroupingPrint = new GridGroupingPrint();
                gridGroupingPrint.PrintData(gridAggregateEqpmnts, true);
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

        /// <summary>
        /// Records currentAggEquip in the shared GridChangedRecordLists instance under this form's
        /// Text. Each entry whose ScreenName equals Text gets the link added unless it already
        /// holds it. If no entry matches, a new entry is created that stores the link's type name.
        /// Exceptions are caught here.
        /// </summary>
        private void CheckForUpdate(BELLATORSiteComponent objSiteComponent, GridGroupingControl ggc, BELLATORAggregateEquipment currentAggEquip)
        {
            //to check whether the site component is already there in GridChangedRecord more than once.

            string sScreenName = this.Text;
            
            try
            {
                if (GridChangedRecordLists.GetInstance().Count > 0)
                {
                    bool bAlreadyAdded = false;
                    foreach (GridChangedRecord gcRec in GridChangedRecordLists.GetInstance())
                    {
                        string sGcrScreen = gcRec.ScreenName.ToString();
                        // Entries are matched by screen name, so two open screens with the same
                        // Text share entries.
                        if (sScreenName == sGcrScreen)
                        {
                            bAlreadyAdded = true;
                            //see if the equipment exists, if not, add it to the list
                            if ( gcRec.ChangedRecordList != null)
                            {
                                if (!gcRec.ChangedRecordList.Contains(currentAggEquip))
                                    gcRec.ChangedRecordList.Add(currentAggEquip);
                            }
                            else
                            {
                                gcRec.ChangedRecordList = new ArrayList();
                                gcRec.ChangedRecordList.Add(currentAggEquip);
                            }

                        }
                    }
                    if (!bAlreadyAdded)
                    {
                        GridChangedRecord objGCR = new GridChangedRecord();
                        objGCR.ScreenName = sScreenName;
                        objGCR.DataTypeStored = currentAggEquip.GetType().ToString();
                        objGCR.ChangedRecordList.Add(currentAggEquip);
                        GridChangedRecordLists.GetInstance().Add(objGCR);
                    }
                }
                else
                {
                    GridChangedRecord objGCR = new GridChangedRecord();
                    objGCR.ScreenName = sScreenName;
                    objGCR.DataTypeStored = currentAggEquip.GetType().ToString();
                    objGCR.ChangedRecordList.Add(currentAggEquip);
                    GridChangedRecordLists.GetInstance().Add(objGCR);
                }
            }
            catch (Exception e1)
            {
                System.Diagnostics.Debug.Assert(true, e1.Message);
            }
        }

        #region Setting the FormulaDataStore Object

        /// <summary>
        /// Puts this screen's slot table and defaults back into the shared static data store each
        /// time the form gets focus. The Aggregates, SiteComponents and MasterProperties entries
        /// are not set here, so they keep their last assigned values.
        /// </summary>
        private void AggregateDetails_Activated(object sender, System.EventArgs e)
        {
            BELLATORFormulaDataStore.DataSource = bellatorFormulaSiteComponents;
            BELLATORFormulaDataStore.ModeFlag = true;
            BELLATORFormulaDataStore.ObjectSource = typeof(BELLATORAggregatePropertyValue).ToString();
            // Set the default values for BELLATORFormulaDataStore
            BELLATORFormulaDataStore.ShowGroupedAttributes = false;
            BELLATORFormulaDataStore.SourceLookupPropertyID = null;
            BELLATORFormulaDataStore.SourceLookupQualifierID = null;
        }
        #endregion Setting the FormulaDataStore Object

        #region Custom record paprinting functions

        /// <summary>
        /// Unwires the formatter that the constructor wired to gridAggregates.
        /// </summary>
        private void AggregateDetails_Closed(object sender, System.EventArgs e)
        {
            _gridExcelFormatter.UnwireGrid();
        }

        #endregion Custom record paprinting functions

        public void PageSetup()
        {
            GridGroupingPrint objGridGroupPrint = new GridGroupingPrint();
            objGridGroupPrint.PageSetUp();

        }

        /// <summary>
        /// Rolls back each grid's collection to its committed state, then calls this form's
        /// Refresh, which reloads the data and rebuilds the grids.
        /// </summary>
        public void Undo()
        {
            // RollBackChanges - sets the grid collections to that of the commited states and repaints the grid objects.
            SyncGridUtilities.RollBackChanges(gridAggregateEqpmnts);
            SyncGridUtilities.RollBackChanges(gridAggregates);
            SyncGridUtilities.RollBackChanges(gridAggregateOfAggregates);
            Refresh();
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
        /// Always true, so the container always asks this screen to check for unsaved changes.
        /// </summary>
        public bool PerformDirtyChk
        {
            get { return true; }
        }
    }
}
