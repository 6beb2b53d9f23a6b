/*
 * Edits unit-of-measure sets in two linked Syncfusion grouping grids. The top grid binds straight
 * to the measurement-system collection. Entering a row there filters the in-memory definitions
 * list by that set's ID into a new collection, and SetGridColumns rebinds the bottom grid to it.
 * InitDataSource loads the systems, definitions and project configurations together and the
 * control holds them until Save. Save requires a set flagged UIUOM, commits each collection's
 * pending changes, copies the interface set's ID into the project configuration and then reloads
 * everything. Adding a set creates unsaved definitions for every UOM type, and deleting one
 * removes its definitions from the master list.
 */
using System;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using BusinessObjects = Valnoria.BusinessObjects;
using LightRidgeBusinessObjects = Valnoria.LightRidge.BusinessObjects;
using SymConstants = Valnoria.Globals.Constants;
using SymEnum = Valnoria.Globals.Enums;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Syncfusion.Grouping;
using Valnoria.LightRidge.PEAdvisor.GridUtilities;
using MessageDispatcher = Valnoria.Utils.MessageDispatcher;
using HeaderDispatcher = Valnoria.Utils.HeaderDispatcher;
using Formatter = Valnoria.BusinessObjects.SymConverter;
using Valnoria.Utils.MessageLogger;



namespace Valnoria.LightRidge.PEAdvisor.UserControls
{
    /// <summary>
    /// Screen for unit-of-measure sets. The top grid lists the sets (BELLATORMeasurementSystems), and
    /// the bottom grid shows the per-quantity-type unit choices (BELLATORMeasurementSystemDefinitions)
    /// for whichever set is current in the top grid.
    /// </summary>
    public class UserControlUOMSetDefinition : System.Windows.Forms.UserControl, Valnoria.BusinessObjects.ILRRUIContainer
    {
        #region + Private Fields +

        /// <summary>
        /// Application object read from the AppDomain data slot "AppObject" in the constructor; its
        /// DBManagerObj loads and commits every collection on this screen.
        /// </summary>
        private BELLATORApp _app;
        /// <summary>
        /// Master list of sets, bound directly to the top grid so grid edits change the objects
        /// Save commits; InitDataSource replaces it with a new instance on every call.
        /// </summary>
        private LightRidgeBusinessObjects.BELLATORMeasurementSystems _bellatorMeasurementSystemsObj = null;
        /// <summary>
        /// Master list of definitions for all sets. Bottom-grid views are taken from it by MSID,
        /// new and deleted definitions are applied to it, and Save commits its changes.
        /// </summary>
        private LightRidgeBusinessObjects.BELLATORMeasurementSystemDefinitions _bellatorMeasurementSystemDefinitionsObj = null;
        /// <summary>
        /// This is the bottom grid's current data source. It is always a filtered subset or a
        /// freshly built collection, never the master definitions list itself. Rows it holds are
        /// the same objects as in _bellatorMeasurementSystemDefinitionsObj, so edits made in the grid
        /// reach the master list that Save commits.
        /// </summary>
        public LightRidgeBusinessObjects.BELLATORMeasurementSystemDefinitions _gridSystemDefsDataSource = new LightRidgeBusinessObjects.BELLATORMeasurementSystemDefinitions();
        private TabControl _parentTabControl;
        private TabPage _parentTabPage;
        /// <summary>
        /// Project configuration rows; Save writes the interface set's ID into the first row and
        /// commits it along with the other collections.
        /// </summary>
        private LightRidgeBusinessObjects.BELLATORProjectConfigurations _bellatorProjectConfigurations = null;
        private bool addNewRecord = false;
        /// <summary>
        /// Set by ProcessCmdKey when the Delete key passes through this control and cleared after
        /// the confirmation prompt in gridMeasurementSystems_RecordDeleting, so the prompt appears
        /// once per key press.
        /// </summary>
        private bool _isDeletePress = false;
        /// <summary>
        /// Holds the answer to the last delete prompt. Nothing resets it after a deletion, so a
        /// RecordDeleting that arrives without a fresh Delete key press acts on that earlier
        /// answer.
        /// </summary>
        private bool _isRecordeDel = false;        
        
        #endregion

        #region + Constructor +
        public UserControlUOMSetDefinition()
        {
          InitializeComponent();            
          // Must run before InitDataSource, which dereferences _app.DBManagerObj for every
          // collection it loads.
          _app = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
          InitDataSource();          
        }
        #endregion

        #region + Windows Form Designer Generated Code +
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // When disposing is true, the designer's components are disposed before the base
            // control releases its own resources.
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// Top grid: one row per measurement system, with multi-row selection and an add-new row
        /// after the records.
        /// </summary>
        private Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl gridMeasurementSystems;
        private System.Windows.Forms.Splitter splitter2;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
        /// <summary>
        /// Bottom grid: the unit choice for each UOM type of the set that is current in the top
        /// grid.
        /// </summary>
        private Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl gridUOMSetDefinitions;
        private System.Windows.Forms.Panel panelUOMSD1;
        private System.Windows.Forms.Panel panelUOMSD3;
        private System.Windows.Forms.Panel panelUOMSD2;
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelUOMSD1 = new System.Windows.Forms.Panel();
            this.panelUOMSD3 = new System.Windows.Forms.Panel();
            this.gridMeasurementSystems = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
            this.splitter2 = new System.Windows.Forms.Splitter();
            this.panelUOMSD2 = new System.Windows.Forms.Panel();
            this.gridUOMSetDefinitions = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
            this.panelUOMSD1.SuspendLayout();
            this.panelUOMSD3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridMeasurementSystems)).BeginInit();
            this.panelUOMSD2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridUOMSetDefinitions)).BeginInit();
            this.SuspendLayout();
            // 
            // panelUOMSD1
            // 
            this.panelUOMSD1.Controls.Add(this.panelUOMSD3);
            this.panelUOMSD1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelUOMSD1.Location = new System.Drawing.Point(0, 0);
            this.panelUOMSD1.Name = "panelUOMSD1";
            this.panelUOMSD1.Size = new System.Drawing.Size(776, 100);
            this.panelUOMSD1.TabIndex = 8;
            // 
            // panelUOMSD3
            // 
            this.panelUOMSD3.Controls.Add(this.gridMeasurementSystems);
            this.panelUOMSD3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelUOMSD3.Location = new System.Drawing.Point(0, 0);
            this.panelUOMSD3.Name = "panelUOMSD3";
            this.panelUOMSD3.TabIndex = 0;
            // 
            // gridMeasurementSystems
            // 
            this.gridMeasurementSystems.BackColor = System.Drawing.SystemColors.Window;
            this.gridMeasurementSystems.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridMeasurementSystems.Location = new System.Drawing.Point(0, 0);
            this.gridMeasurementSystems.Name = "gridMeasurementSystems";
            this.gridMeasurementSystems.Size = new System.Drawing.Size(776, 293);
            this.gridMeasurementSystems.TabIndex = 1;
            this.gridMeasurementSystems.TableOptions.AllowSelection = 
                Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Row
                | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Multiple
                | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Shift
                | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Keyboard;
          
            this.gridMeasurementSystems.Text = "gridGroupingControl1";
            this.gridMeasurementSystems.TopLevelGroupOptions.CaptionText = "UOM Set Selection: {RecordCount} Items";
            this.gridMeasurementSystems.TopLevelGroupOptions.IsExpandedInitialValue = true;
            this.gridMeasurementSystems.TopLevelGroupOptions.ShowAddNewRecordAfterDetails = true;
            this.gridMeasurementSystems.TopLevelGroupOptions.ShowAddNewRecordBeforeDetails = false;
            this.gridMeasurementSystems.TopLevelGroupOptions.ShowCaptionPlusMinus = false;
            this.gridMeasurementSystems.TopLevelGroupOptions.ShowColumnHeaders = true;
            this.gridMeasurementSystems.VersionInfo = "3.301.0.0";
            this.gridMeasurementSystems.RecordDeleting += new Syncfusion.Grouping.RecordEventHandler(gridMeasurementSystems_RecordDeleting);
            this.gridMeasurementSystems.TableControlPrepareViewStyleInfo += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlPrepareViewStyleInfoEventHandler(this.gridMeasurementSystems_TableControlPrepareViewStyleInfo);
            this.gridMeasurementSystems.CurrentRecordContextChange += new Syncfusion.Grouping.CurrentRecordContextChangeEventHandler(this.gridMeasurementSystems_CurrentRecordContextChange);            
            // 
            // splitter2
            // 
            this.splitter2.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter2.Location = new System.Drawing.Point(0, 100);
            this.splitter2.Name = "splitter2";
            this.splitter2.Size = new System.Drawing.Size(776, 3);
            this.splitter2.TabIndex = 7;
            this.splitter2.TabStop = false;
            // 
            // panelUOMSD2
            // 
            this.panelUOMSD2.Controls.Add(this.gridUOMSetDefinitions);
            this.panelUOMSD2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelUOMSD2.Location = new System.Drawing.Point(0, 103);
            this.panelUOMSD2.Name = "panelUOMSD2";
            this.panelUOMSD2.Size = new System.Drawing.Size(776, 489);
            this.panelUOMSD2.TabIndex = 0;
            // 
            // gridUOMSetDefinitions
            // 
            this.gridUOMSetDefinitions.BackColor = System.Drawing.SystemColors.Window;
            this.gridUOMSetDefinitions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridUOMSetDefinitions.Location = new System.Drawing.Point(0, 0);
            this.gridUOMSetDefinitions.Name = "gridUOMSetDefinitions";
            this.gridUOMSetDefinitions.Size = new System.Drawing.Size(776, 296);
            this.gridUOMSetDefinitions.TabIndex = 3;
            this.gridUOMSetDefinitions.Text = "gridGroupingControl1";
            this.gridUOMSetDefinitions.ThemesEnabled = false;
            this.gridUOMSetDefinitions.TopLevelGroupOptions.CaptionText = "UOM Types: {RecordCount} Items";
            this.gridUOMSetDefinitions.TopLevelGroupOptions.IsExpandedInitialValue = true;
            this.gridUOMSetDefinitions.TopLevelGroupOptions.ShowAddNewRecordBeforeDetails = false;
            this.gridUOMSetDefinitions.TopLevelGroupOptions.ShowCaptionPlusMinus = false;
            this.gridUOMSetDefinitions.TopLevelGroupOptions.ShowColumnHeaders = true;
            this.gridUOMSetDefinitions.VersionInfo = "3.301.0.0";

            this.gridUOMSetDefinitions.TableControlPrepareViewStyleInfo += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlPrepareViewStyleInfoEventHandler(this.gridUOMSetDefinitions_TableControlPrepareViewStyleInfo);
            this.gridUOMSetDefinitions.TableControlCurrentCellShowingDropDown += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlCurrentCellShowingDropDownEventHandler(this.gridUOMSetDefinitions_TableControlCurrentCellShowingDropDown);
            // 
            // UserControlUOMSetDefinition
            // 
            this.Controls.Add(this.panelUOMSD2);
            this.Controls.Add(this.splitter2);
            this.Controls.Add(this.panelUOMSD1);
            this.Name = "UserControlUOMSetDefinition";
            this.Size = new System.Drawing.Size(776, 592);
            this.Tag = "SID_UOMSETDEFN";

            this.Load += new System.EventHandler(this.UserControlUOMSetDefinition_Load);
            this.panelUOMSD1.ResumeLayout(false);
            this.panelUOMSD3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridMeasurementSystems)).EndInit();
            this.panelUOMSD2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridUOMSetDefinitions)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion


        #region + Data Source +
        /// <summary>
        /// Rebuilds all three collections from the database, so any edits still held in the old
        /// instances are dropped. Save calls it only after committing, and Refresh calls it
        /// unconditionally.
        /// </summary>
        private void InitDataSource()
        {
            // Null on the first call from the constructor. On later calls the old systems
            // collection is unhooked so the instance being discarded no longer calls into this
            // control.
            if (_bellatorMeasurementSystemsObj != null)
            {
                _bellatorMeasurementSystemsObj.ItemAdded -= new EventHandler(_bellatorMeasurementSystemsObj_ItemAdded);
            }
            
            _bellatorMeasurementSystemsObj = new LightRidgeBusinessObjects.BELLATORMeasurementSystems();
            _app.DBManagerObj.PopulateCollection(_bellatorMeasurementSystemsObj);
            _bellatorMeasurementSystemDefinitionsObj = new LightRidgeBusinessObjects.BELLATORMeasurementSystemDefinitions();
            _app.DBManagerObj.PopulateCollection(_bellatorMeasurementSystemDefinitionsObj);

            // UIUomChanged is attached only to the new instance, so the top grid repaints when the
            // interface flag changes on the currently loaded sets.
            _bellatorMeasurementSystemsObj.UIUomChanged += new EventHandler(_bellatorMeasurementSystemsObj_UIUomChanged);
                        
            _bellatorProjectConfigurations = new LightRidgeBusinessObjects.BELLATORProjectConfigurations();
            _app.DBManagerObj.PopulateCollection(_bellatorProjectConfigurations, false);
            
            // ItemAdded is attached after the collection has been filled and after the other two
            // collections are loaded.
            _bellatorMeasurementSystemsObj.ItemAdded += new EventHandler(_bellatorMeasurementSystemsObj_ItemAdded);

        }
        #endregion

        #region + Grid Bind Methods  +
        /// <summary>
        /// The caption keeps the grid's {RecordCount} placeholder between two localized header
        /// strings, so the grid fills in the live count.
        /// </summary>
        private void BindGridMeasurementSystems()
        {
            this.gridMeasurementSystems.DataSource = _bellatorMeasurementSystemsObj;
            this.gridMeasurementSystems.TopLevelGroupOptions.CaptionText = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_UOM_SET_SELECTION") + "{RecordCount}" + HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_ITEMS");
        }
        /// <summary>
        /// Leaves the bottom grid with no data source; it stays empty until a set row is entered
        /// and SetGridColumns binds a filtered collection.
        /// </summary>
        private void BindGridMeasurementSystemDefinitions()
        {
          this.gridUOMSetDefinitions.DataSource = null;
          this.gridUOMSetDefinitions.TopLevelGroupOptions.CaptionText = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_UOM_TYPES") + "{RecordCount}" + HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_ITEMS");
        }
        private void BindGridUOMSetDefinitions()
        {
            
        }
        #endregion

        #region + Interface Members +
        #region + Refresh Related +
        /// <summary>
        /// Reloads from the database and rebinds both grids. The bottom grid is cleared and is
        /// filled again only when a set row is next entered.
        /// </summary>
        public void Refresh()
        {
            this.InitDataSource();
            this.BindGridMeasurementSystems();
            this.BindGridMeasurementSystemDefinitions();
        }
        #endregion

        #region + Save Related +
        public void Save()
        {
            // ConfirmChanges pushes any half-finished cell edit in either grid into its bound
            // object, so the GetChanges calls below see the last value typed.
            gridMeasurementSystems.TableControl.CurrentCell.ConfirmChanges();
            gridUOMSetDefinitions.TableControl.CurrentCell.ConfirmChanges();
            bool hasBase = false;
            // Position -1 means the top grid has no current row. In that case Save does nothing at
            // all: no message and no commit.
            if (gridMeasurementSystems.CurrencyManager.Position != -1)
            {
                // Finds the first set flagged UIUOM. If that set is in the Update state an alert
                // is raised, whichever of its properties changed, and the loop stops at that first
                // match.
                foreach (LightRidgeBusinessObjects.BELLATORMeasurementSystem measSysObj in _bellatorMeasurementSystemsObj)
                {
                    if (measSysObj.UIUOM)
                    {
                        hasBase = true;
                        if (measSysObj.ObjectState == Valnoria.Globals.Enums.DBOperation.Update)
                        {
                          MessagingClient.RaiseAlert("UIUOM Set Changed");
                        }
                        break;
                    }
                }
                // At least one set must be the interface set. Without one, Save shows an error and
                // nothing is committed.
                if (!hasBase)
                {
                    MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_SAVEABORT_UIUOM_NULL",
                        "SID_LABEL",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                }
                else
                {
                    bool isSaveSuccess = false;

                    #region + BELLATORMeasurementSystem +
                    // This block runs only when the set collection has pending changes, so the
                    // configuration's interface ID is rewritten only in that case.
                    if (_bellatorMeasurementSystemsObj.GetChanges().Count > 0)
                    {
                        foreach (LightRidgeBusinessObjects.BELLATORMeasurementSystem measSysObj in _bellatorMeasurementSystemsObj)
                        {
                            // The boolean is compared through its text form against "TRUE". Every
                            // flagged set is visited, so if several are flagged the last one in
                            // the list supplies the ID.
                            if (measSysObj.UIUOM.ToString(Valnoria.BusinessObjects.SymConverter.Culture).ToUpper() == "TRUE")
                            {
                                if (_bellatorProjectConfigurations.Count > 0)
                                {
                                    // Both the configuration row that is committed below and the
                                    // model's in-memory configuration get the ID, so the running
                                    // model sees the new interface set without a reload; neither
                                    // is written when no configuration row exists.
                                    _bellatorProjectConfigurations[0].MeasurementSystemUserInterfaceID = measSysObj.ID;
                                    LightRidgeBusinessObjects.BELLATORModel.ChildModel.BELLATORProjConfigObj.MeasurementSystemUserInterfaceID = measSysObj.ID;
                                }
                            }
                        }
                        // GetChanges is evaluated again here, after the ID assignment, so the
                        // configuration update itself is picked up later by the configuration
                        // block.
                        _app.DBManagerObj.CommitCollection(_bellatorMeasurementSystemsObj.GetChanges());
                        _bellatorMeasurementSystemsObj.RefreshCollection();
                        isSaveSuccess = true;
                    }
                    #endregion

                    #region + BELLATORMeasurementSystemDefinition +
                    // Definitions are committed independently of the sets. Definitions created for
                    // a new set or removed with a deleted set reach the database here.
                    if (_bellatorMeasurementSystemDefinitionsObj.GetChanges().Count > 0)
                    {
                        _app.DBManagerObj.CommitCollection(_bellatorMeasurementSystemDefinitionsObj.GetChanges());
                        _bellatorMeasurementSystemDefinitionsObj.RefreshCollection();
                        isSaveSuccess = true;
                    }
                    #endregion

                    #region + BELLATORProjConfigObj +
                    // The pending configuration changes are captured once and that same collection
                    // is committed.
                    LightRidgeBusinessObjects.BELLATORProjectConfigurations projConfigObj_1 = _bellatorProjectConfigurations.GetChanges();
                    if (projConfigObj_1.Count > 0)
                    {
                        _app.DBManagerObj.CommitCollection(projConfigObj_1);
                        _bellatorProjectConfigurations.RefreshCollection();
                        isSaveSuccess = true;
                    }
                    #endregion

                    // True when at least one of the three collections had changes. Only then is
                    // OptionsUserControl.saved set and the screen reloaded; with nothing to save
                    // the grids keep their current state.
                    if (isSaveSuccess)
                    {
                        OptionsUserControl.saved = true;
                        // Reloading replaces the collections, then rebinds the top grid and clears
                        // the bottom one. The user must re-enter a set row to see its definitions
                        // again.
                        this.InitDataSource();
                        this.BindGridMeasurementSystems();
                        this.BindGridMeasurementSystemDefinitions();
                    }
                }
            }
        }
        #endregion

        #region + Copy Related +
        public void CopyMasterProperties()
        {
        }
        #endregion

        #region + Paste Related +
        public void Paste()
        {

        }
        #endregion

        #region + Copy Related +
        public void Copy()
        {
        }

        #endregion

        #region + Delete Related +
        public void Delete()
        {
        }
        #endregion

        #region + Print Related +
        /// <summary>
        /// Prints whichever grid has an active current cell: both if both do, neither if neither
        /// does.
        /// </summary>
        public void Print()
        {
            GridGroupingPrint _gridPrint;

            if (gridMeasurementSystems.TableControl.CurrentCell.IsActive)
            {
                _gridPrint = new GridGroupingPrint();
                _gridPrint.PrintData(gridMeasurementSystems, false);
            }

            if (gridUOMSetDefinitions.TableControl.CurrentCell.IsActive)
            {
                _gridPrint = new GridGroupingPrint();
                _gridPrint.PrintData(gridUOMSetDefinitions, false);
            }
        }
        #endregion

        #region + ArrangeColumns Related +
        public void ArrangeColumns()
        {
        }
        #endregion

        #region + ClearFilter Related +
        public void ClearFilter()
        {
        }
        #endregion

        #region + ImportToExcel Related +
        public void ImportToExcel()
        {
        }
        #endregion

        #region + SelectionPaste Related +
        public bool SupportsSelectionPaste()
        {
            return false;
        }
        public void SelectionPaste()
        {

        }
        #endregion

        #region + Level Related +		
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
        #endregion

        #region + Support Flags +
        /// <summary>
        /// Constant answers to the hosting window about which commands this screen offers; none of
        /// them depends on grid state.
        /// </summary>
        public bool SupportsCopy() { return false; }
        public bool SupportsPaste() { return true; }
        public bool SupportsExport() { return true; }
        public bool SupportsSave() { return true; }
        public bool SupportsRefresh() { return true; }
        public bool SupportsDelete() { return false; }
        public bool SupportsPrint() { return true; }
        public bool SupportsArrangeColumns() { return false; }
        public bool SupportsClearFilter() { return true; }
        public bool SupportsMasterPropertiesCopy() { return false; }
        public bool SupportsInsertNewRows() { return true; }
        public bool SupportsImportToExcel() { return true; }
        public bool SupportsLevel() { return false; }
        #endregion

        #region + ParentTabControl Related +
        public TabControl ParentTabControl
        {
            set { _parentTabControl = value; }
            get { return _parentTabControl; }
        }
        #endregion

        #region + ParentTabPage Related +
        public TabPage ParentTabPage
        {
            set { _parentTabPage = value; }
            get { return _parentTabPage; }
        }
        #endregion

        #region + InsertNewRows Related +
        public void InsertNewRows()
        {
        }
        #endregion

        #region + Export Related +
        public void Export()
        {
        }
        #endregion
        #endregion

        #region + EventHandlers +

        private void gridMeasurementSystems_CurrentRecordContextChange(object sender, Syncfusion.Grouping.CurrentRecordContextChangeEventArgs e)
        {
            // EnterRecordCalled fires when the user moves onto a set row. The bottom grid is
            // refiltered from the master list for that set's ID, and editing is turned off when
            // the set is the model set (ModelUOM).
            if (e.Record != null && e.Action == Syncfusion.Grouping.CurrentRecordAction.EnterRecordCalled)
            {
                LightRidgeBusinessObjects.BELLATORMeasurementSystem measSysObj = (LightRidgeBusinessObjects.BELLATORMeasurementSystem)e.Record.GetData();
                if (measSysObj != null)
                {       
                        _gridSystemDefsDataSource = this.GetDataSourceForMSID(measSysObj.ID);
                        // SetGridColumns must follow every reassignment of
                        // _gridSystemDefsDataSource, because the grid is only rebound there.
                        this.SetGridColumns();

                        if (measSysObj.ModelUOM)
                            this.gridUOMSetDefinitions.TableDescriptor.AllowEdit = false;
                        else
                            this.gridUOMSetDefinitions.TableDescriptor.AllowEdit = true;                    
                }
            }

            #region + When New Record Added +
            // BeginEditComplete on the add-new row means a new set object now exists behind that
            // row. The record kind is matched by its text name. The three checks in this handler
            // are independent, so several can act on one event.
            if ((e.Action == Syncfusion.Grouping.CurrentRecordAction.BeginEditComplete) && (((Enum)e.Record.Kind).ToString(Valnoria.BusinessObjects.SymConverter.Culture) == "AddNewRecord"))
            {
                //Reset the UOMSetDefinition grid with NullDataSource for the New record
                _gridSystemDefsDataSource=this.GetDataSourceForMSID(null);
                // A separate collection holds only the new set's definitions for display, while
                // each definition is also added to the master list so Save commits it.
                LightRidgeBusinessObjects.BELLATORMeasurementSystemDefinitions _newMeasSysDefObj = new LightRidgeBusinessObjects.BELLATORMeasurementSystemDefinitions();

                LightRidgeBusinessObjects.BELLATORMeasurementSystem newMeasSys = e.Record.GetData() as LightRidgeBusinessObjects.BELLATORMeasurementSystem;
                if (newMeasSys != null)
                {
                    
                    // When the New measurement system is added, a UOMSetDef for
                    // the New measurement system has to be created for all the uomtypes
                    // in the memory collecction. There will be nothing saved to the
                    // database at this time. The database will be saved when the mainwindow
                    // save is invoked by the user
                    foreach (LightRidgeBusinessObjects.LRRUOMType uomTypeObj in LightRidgeBusinessObjects.BELLATORModel.ChildModel.UomTypes)
                    {
                        // One definition per UOM type in the model, keyed by the new set's ID,
                        // with UOMID left for the user to choose. With 12 UOM types, 12
                        // definitions go into both collections.
                        LightRidgeBusinessObjects.BELLATORMeasurementSystemDefinition measSysDefObj = new LightRidgeBusinessObjects.BELLATORMeasurementSystemDefinition();
                        measSysDefObj.MSID = newMeasSys.ID;
                        measSysDefObj.UOMTypeID = uomTypeObj.UOMTypeID;

                        _newMeasSysDefObj.Add(measSysDefObj);
                        this._bellatorMeasurementSystemDefinitionsObj.Add(measSysDefObj);
                    }
                    // The display collection replaces the empty one assigned just above, and the
                    // bottom grid is rebuilt on it.
                    this._gridSystemDefsDataSource = _newMeasSysDefObj;
                    this.SetGridColumns();
                }
            }
            #endregion

            #region + If ADDNEW Row is selected +
            // When the current record is the add-new placeholder and a delete action arrives, the
            // bottom grid is shown with an empty collection.
            if (e.Table.CurrentRecord != null)
            {
                if (((Object)e.Table.CurrentRecord).GetType() == typeof(Syncfusion.Windows.Forms.Grid.Grouping.GridAddNewRecord) && (e.Action == Syncfusion.Grouping.CurrentRecordAction.DeleteRecordCalled))
                {
                    _gridSystemDefsDataSource = new LightRidgeBusinessObjects.BELLATORMeasurementSystemDefinitions();
                    this.SetGridColumns();
                }
            }
            #endregion
        }

        /// <summary>
        /// Rebuilds the bottom grid's columns and binding from _gridSystemDefsDataSource, keeping
        /// the user's column widths when the grid already had exactly two columns.
        /// </summary>
        private void SetGridColumns()
        {
            int oldWidth = 0, newWidth = 0;

            Hashtable hideMembers = new Hashtable();
            gridUOMSetDefinitions.SuspendLayout();

            SyncGridUtilities.InitializeGridLookAndFeel(gridUOMSetDefinitions);

            // Both names go to InitializeGridColumns in its hideMembers argument; UOMID is still
            // addressed by name below.
            hideMembers.Add("UOMTypeID", null);
            hideMembers.Add("UOMID", null);

            Dictionary<string, Valnoria.BusinessObjects.SymForeignKeyFieldAttribute> foreignKeyFields;
            Dictionary<string, Valnoria.BusinessObjects.SymChildDataAttribute> childDataFields;

            // Reads the foreign-key and child-data attributes declared on the definition item
            // type; only the foreign-key map is used here.
            LightRidgeBusinessObjects.BELLATORBusinessObjectUtilities.GetObjectInfo(_gridSystemDefsDataSource.ItemType, out foreignKeyFields, out childDataFields);

            Hashtable fkCollections = new Hashtable();
            // For each foreign-key field, an instance of the attribute's collection type is
            // created and loaded from the database under the field's name. This is repeated on
            // every call, so each rebuild reloads the lookup lists.
            foreach (string fkField in foreignKeyFields.Keys)
            {
                Valnoria.BusinessObjects.SymForeignKeyFieldAttribute fkAttribute = foreignKeyFields[fkField];
                object fkCollection = Activator.CreateInstance(fkAttribute.CollectionType);
                _app.DBManagerObj.PopulateCollection(fkCollection, false);
                fkCollections.Add(fkField, fkCollection);
            }

            // Widths are read before InitializeGridColumns rebuilds the columns, which would
            // otherwise lose any resizing done by the user. A grid with any other column count
            // falls back to the computed widths.
            if (gridUOMSetDefinitions.TableDescriptor.Columns.Count == 2)
            {
                oldWidth = gridUOMSetDefinitions.TableDescriptor.Columns[0].Width;
                newWidth = gridUOMSetDefinitions.TableDescriptor.Columns[1].Width;
            }
            SyncGridUtilities.InitializeGridColumns(gridUOMSetDefinitions, _gridSystemDefsDataSource.ItemType, null, false, hideMembers, fkCollections);
            // The collection is registered with the engine's source lists before it becomes the
            // data source.
            gridUOMSetDefinitions.Engine.SourceListSet.Add(_gridSystemDefsDataSource);
            gridUOMSetDefinitions.DataSource = _gridSystemDefsDataSource;

            // The first column shows its cell buttons and accepts values outside its choice list.
            gridUOMSetDefinitions.TableDescriptor.Columns[0].Appearance.AnyRecordFieldCell.ShowButtons = Syncfusion.Windows.Forms.Grid.GridShowButtons.Show;
            gridUOMSetDefinitions.TableDescriptor.Columns[0].Appearance.AnyRecordFieldCell.ExclusiveChoiceList = false;

            if (oldWidth > 0)
            {
                gridUOMSetDefinitions.TableDescriptor.Columns[0].Width = oldWidth;
            }
            else
            {
                // Default width is half the grid minus a scroll bar, using integer division. With
                // a 776-pixel grid and a 17-pixel scroll bar, each column gets 776 / 2 - 17 = 371.
                gridUOMSetDefinitions.TableDescriptor.Columns[0].Width = gridUOMSetDefinitions.Width / 2 - SystemInformation.VerticalScrollBarWidth;
            }

            if (newWidth > 0)
            {
                gridUOMSetDefinitions.TableDescriptor.Columns[1].Width = newWidth;
            }
            else
            {
                gridUOMSetDefinitions.TableDescriptor.Columns[1].Width = gridUOMSetDefinitions.Width / 2 - SystemInformation.VerticalScrollBarWidth;
            }
            // UOMID column needs filter to be disabled as there will be problem with filtering uom names.
            gridUOMSetDefinitions.TableDescriptor.Columns["UOMID"].AllowFilter = false;
            // The filter bar stays visible for the other columns even though UOMID filtering is
            // turned off just above.
            gridUOMSetDefinitions.TopLevelGroupOptions.ShowFilterBar = true;

            // Matches the SuspendLayout at the start, so the grid lays out once after all column
            // changes.
            gridUOMSetDefinitions.ResumeLayout();
        }
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {

            // keyData carries modifier bits, so only a plain Delete matches; Shift+Delete or
            // Ctrl+Delete leave the flag unset.
            if (keyData == (Keys.Delete))
            {
                _isDeletePress = true;
            }

            // The flag is set before base processing, so a RecordDeleting raised by that
            // processing sees it.
            return base.ProcessCmdKey(ref msg, keyData);


        }
        private void gridMeasurementSystems_RecordDeleting(object sender, Syncfusion.Grouping.RecordEventArgs e)
        {
            if (e.Record != null)
            {
                string msID = "";
                LightRidgeBusinessObjects.BELLATORMeasurementSystem measSysObj = (LightRidgeBusinessObjects.BELLATORMeasurementSystem)e.Record.GetData();
                msID = measSysObj.ID;
                // Sets in use as the interface or model set cannot be deleted: the user is told
                // and the deletion is cancelled.
                if (measSysObj.UIUOM || measSysObj.ModelUOM)
                {
                    MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_REF_DEL", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    e.Cancel = true;
                    e.Cancel = true;
                }
                else
                    if (measSysObj.Base)
                    {
                        // Base sets are protected without any message.
                        e.Cancel = true;
                    }
                    else
                    {
                        // The confirmation prompt is shown only when the deletion started from the
                        // Delete key; otherwise the stored answer in _isRecordeDel decides.
                        if (_isDeletePress)
                        {
                            DialogResult dlr = MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_DELETE_RECORD", "SID_LABEL", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                            // The DialogResult is compared through its name, so only Yes confirms.
                            if (dlr.ToString() == "Yes")
                            {
                                _isRecordeDel = true;
                            }
                            else
                            {
                                _isRecordeDel = false;
                            }
                            this._isDeletePress = false;
                        }

                        if (_isRecordeDel)
                        {
                            if (e.Record != null)
                            {
                                string msID_1 = "";
                                LightRidgeBusinessObjects.BELLATORMeasurementSystem measSysObj_1 = (LightRidgeBusinessObjects.BELLATORMeasurementSystem)e.Record.GetData();
                                msID_1 = measSysObj_1.ID;
                                // Walks the master list from the end so RemoveAt does not shift
                                // entries not yet visited. If indices 3 and 4 both match, 4 is
                                // removed and then 3, and neither is skipped.
                                for (int i = this._bellatorMeasurementSystemDefinitionsObj.Count - 1; i >= 0; i--)
                                {
                                    LightRidgeBusinessObjects.BELLATORMeasurementSystemDefinition measSysDefObj = this._bellatorMeasurementSystemDefinitionsObj[i];
                                    if (measSysDefObj.MSID == msID_1)
                                    {
                                        this._bellatorMeasurementSystemDefinitionsObj.RemoveAt(i);
                                    }
                                }
                            }  
                        }                      
                        else
                        {
                            // A declined or unconfirmed deletion is cancelled, which leaves the
                            // set and its definitions in place.
                            e.Cancel = true;
                        }
                    }
                
            }
        }
        /// <summary>
        /// Greys out and locks every column of a base set except UIUOM, so a base set can still be
        /// chosen as the interface set. For other rows it re-enables editing in the bottom grid on
        /// each paint, unless the current set is the model set.
        /// </summary>
        private void gridMeasurementSystems_TableControlPrepareViewStyleInfo(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlPrepareViewStyleInfoEventArgs e)
        {            
            GridTableCellStyleInfo cellInfo = (GridTableCellStyleInfo)e.Inner.Style;
            LightRidgeBusinessObjects.BELLATORMeasurementSystem measSysObj = null;
            try
            {
                // Caption and header cells have no parent record, so only record cells are styled.
                if (cellInfo.TableCellIdentity.DisplayElement.ParentRecord != null)
                {
                    measSysObj = (LightRidgeBusinessObjects.BELLATORMeasurementSystem)cellInfo.TableCellIdentity.DisplayElement.ParentRecord.GetData();
                }
            }
            catch (Exception ex)
            {
                // A failure while reading the row is logged, and the cell is drawn with its
                // default style.
                Logger.LogMessage(typeof(UserControlUOMSetDefinition), "gridMeasurementSystems_TableControlPrepareViewStyleInfo1 Event:" + ex.Message, Logger.Level.ERROR);
                return;
            }
            if (measSysObj != null)
            {
                if (measSysObj.Base)
                {
                    try
                    {
                        // The UIUOM column is located by name on every paint, so the base row
                        // stays editable there even if the columns are reordered.
                        int cellInfoCol = ((GridModel)gridMeasurementSystems.TableModel).NameToColIndex("UIUOM");
                        if (cellInfoCol != e.Inner.ColIndex)
                        {
                            e.Inner.Style.ReadOnly = true;
                            e.Inner.Style.BackColor = Color.LightGray;
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.LogMessage(typeof(UserControlUOMSetDefinition), "gridMeasurementSystems_TableControlPrepareViewStyleInfo2 Event:" + ex.Message, Logger.Level.ERROR);
                        return;
                    }
                }
                else
                {
                    // This branch changes the bottom grid while the top grid paints. Whether
                    // editing is re-enabled depends on the current set, not on the row being
                    // painted.
                    Syncfusion.Grouping.Record currentRec = gridMeasurementSystems.Table.CurrentRecord;
                    LightRidgeBusinessObjects.BELLATORMeasurementSystem currentMeasSys = currentRec != null ? currentRec.GetData() as LightRidgeBusinessObjects.BELLATORMeasurementSystem : null;
                    if (currentMeasSys == null || !currentMeasSys.ModelUOM)
                        gridUOMSetDefinitions.TableDescriptor.AllowEdit = true;
                    // Reapplied on every paint of a non-base row, so these column settings hold
                    // again after SetGridColumns rebuilds the columns.
                    gridUOMSetDefinitions.TableDescriptor.Columns[gridUOMSetDefinitions.TableDescriptor.Columns.IndexOf("UOMTypeID_Name")].Appearance.AnyRecordFieldCell.Clickable = false;
                    gridUOMSetDefinitions.TableDescriptor.Columns[gridUOMSetDefinitions.TableDescriptor.Columns.IndexOf("UOMID")].Appearance.AnyRecordFieldCell.ExclusiveChoiceList = true;
                }
            }
        }

        private void gridUOMSetDefinitions_TableControlCurrentCellShowingDropDown(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlCurrentCellShowingDropDownEventArgs e)
        {
            GridCurrentCell currentCell = e.TableControl.CurrentCell;
            GridCellModelBase cellModel = currentCell.Model;

            // The identity of the cell under the current cell tells summary cells apart from
            // record cells.
            GridTableCellStyleInfoIdentity measSysDefCellStyle = ((GridStyleInfo)e.TableControl.Model[currentCell.RowIndex, currentCell.ColIndex]).CellIdentity as GridTableCellStyleInfoIdentity;

            if (measSysDefCellStyle.TableCellType == GridTableCellType.GroupSummaryCell)
                return;


            string uomTypeID = "";
            try
            {
                // The UOM type comes from the current record. The UOMTypeID column gets no list. A
                // failed cast or a missing record is logged and leaves uomTypeID empty, so the
                // drop-down is left unchanged.
                uomTypeID = ((LightRidgeBusinessObjects.BELLATORMeasurementSystemDefinition)e.TableControl.Table.CurrentRecord.GetData()).UOMTypeID;
                if (measSysDefCellStyle.Column.MappingName == "UOMTypeID")
                    return;
            }
            catch (Exception ex)
            { Logger.LogMessage(typeof(UserControlUOMSetDefinition), "gridUOMSetDefinitions_TableControlCurrentCellShowingDropDown Event :" + ex.Message, Logger.Level.ERROR); }



            if (uomTypeID != "" && uomTypeID != null)
            {
                // The list offers only the units belonging to this row's UOM type, sorted by Name.
                LightRidgeBusinessObjects.LRRUOMs uomListOfUomType = LightRidgeBusinessObjects.BELLATORModel.ChildModel.GetUOMsFromUOMTypeID(uomTypeID);
                GridComboBoxCellRenderer cellRenderer = e.TableControl.CurrentCell.Renderer as GridComboBoxCellRenderer;

                if (cellRenderer != null)
                {
                    uomListOfUomType.SortColumn = "Name";
                    uomListOfUomType.Sort();
                    cellRenderer.ListBoxPart.DataSource = uomListOfUomType;
                    ((GridDropDownCellModel)cellRenderer.Model).SupportsChoiceList = false;
                    // With no units for the type, the current cell's edit is confirmed and the
                    // user is told that there is nothing to choose.
                    if (uomListOfUomType.Count == 0)
                    {
                        e.TableControl.CurrentCell.ConfirmChanges();
                        MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_NO_UOM", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                 }
            }
        }

        #endregion

        private void UserControlUOMSetDefinition_Load(object sender, System.EventArgs e)
        {
            // Binds both grids first. The top grid's columns and look are then built from the set
            // item type, and the bottom grid's columns come from whatever
            // _gridSystemDefsDataSource holds at load time, an empty collection unless a row was
            // already entered.
            this.BindGridMeasurementSystems();
            this.BindGridMeasurementSystemDefinitions();

            SyncGridUtilities.InitializeGridColumns(this.gridMeasurementSystems, this.gridMeasurementSystems.TableDescriptor, this._bellatorMeasurementSystemsObj.ItemType, null, true, null, null, true);
            SyncGridUtilities.InitializeGridLookAndFeel(this.gridMeasurementSystems);
            SetGridColumns();
        }

        #region + Event Handlers +

        private void _bellatorMeasurementSystemsObj_UIUomChanged(object sender, EventArgs e)
        {
            // Repaints the top grid so the interface-set change is shown.
            gridMeasurementSystems.Refresh();
        }

        private void _bellatorMeasurementSystemsObj_ItemAdded(object sender, EventArgs e)
        {

        }
        private void gridUOMSetDefinitions_TableControlPrepareViewStyleInfo(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlPrepareViewStyleInfoEventArgs e)
        {
            // The bottom grid's painter locks definitions marked Base as read-only. Rows with no
            // record and rows that cannot be read keep the default style.
            GridTableCellStyleInfo cellInfo = (GridTableCellStyleInfo)e.Inner.Style;
            LightRidgeBusinessObjects.BELLATORMeasurementSystemDefinition measSysDefObj = null;
            try
            {
                if (cellInfo.TableCellIdentity.DisplayElement.ParentRecord != null)
                {
                    measSysDefObj = (LightRidgeBusinessObjects.BELLATORMeasurementSystemDefinition)cellInfo.TableCellIdentity.DisplayElement.ParentRecord.GetData();
                }
            }
            catch (Exception ex)
            {
                Logger.LogMessage(typeof(UserControlUOMSetDefinition), "gridUOMSetDefinitions_TableControlPrepareViewStyleInfo Event:" + ex.Message, Logger.Level.ERROR);
                return;
            }
            if (measSysDefObj != null)
            {
                if (measSysDefObj.Base)
                {
                    try
                    {
                        e.Inner.Style.ReadOnly = true;
                    }
                    catch (Exception ex)
                    {
                        Logger.LogMessage(typeof(UserControlUOMSetDefinition), "gridMeasurementSystems_TableControlPrepareViewStyleInfo2 Event:" + ex.Message, Logger.Level.ERROR);
                        return;
                    }
                }
                else
                {
                    string cellMapName = measSysDefObj.UOMTypeID;
                }
            }
        }
        #endregion

        #region + Methods +
        /// <summary>
        /// Selects the UOM Definitions for the specific MSID. If msID is null, snds empty collection
        /// </summary>
        /// <param name="msID">Measurement systems ID</param>
        /// <returns>MeasurementSystemDefinition Collection for the specific MSID</returns>
        private LightRidgeBusinessObjects.BELLATORMeasurementSystemDefinitions GetDataSourceForMSID(string msID)
        {
            // Linear scan of the master list. Each match is the object enumerated from that list,
            // so edits made through the result reach the objects Save commits.
            LightRidgeBusinessObjects.BELLATORMeasurementSystemDefinitions _resultedUOMSetDefCol = new LightRidgeBusinessObjects.BELLATORMeasurementSystemDefinitions();
            IEnumerator myEnumerator = this._bellatorMeasurementSystemDefinitionsObj.GetEnumerator();
            while (myEnumerator.MoveNext())
            {
                try
                {
                    LightRidgeBusinessObjects.BELLATORMeasurementSystemDefinition uomSetDefN = (LightRidgeBusinessObjects.BELLATORMeasurementSystemDefinition)myEnumerator.Current;
                    if (uomSetDefN != null)
                    {
                        // With a null msID, only definitions whose MSID is null match, so the
                        // result is empty when every definition carries a set ID.
                        if (uomSetDefN.MSID == msID)
                            _resultedUOMSetDefCol.Add(uomSetDefN);
                    }
                }
                catch (Exception ex)
                {
                    // A failed cast is logged and the scan continues with the next entry.
                    Logger.LogMessage(typeof(UserControlUOMSetDefinition), "gridUOMTye_CurrentRecordContextChange Event :" + ex.Message, Logger.Level.ERROR);
                }
            }
            return _resultedUOMSetDefCol;
        }

        #endregion

        public void ClearSort()
        {
            // Removes sorting from both grids.
            SyncGridUtilities.ClearSort(this.gridMeasurementSystems);
            SyncGridUtilities.ClearSort(this.gridUOMSetDefinitions);
        }
        public bool SupportsClearSort()
        {
            return true;
        }

        public void CopyUOMTypes()
        {
            // Acts on the set the top grid's currency manager points at; base sets cannot take
            // copied units and get a warning.
            LightRidgeBusinessObjects.BELLATORMeasurementSystem measSys = this.gridMeasurementSystems.CurrencyManager.Current as LightRidgeBusinessObjects.BELLATORMeasurementSystem;
            if (measSys.Base)
            {
                MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_CANT_EDIT_SYSTYPE",
                     "SID_LABEL",
                     MessageBoxButtons.OK,
                     MessageBoxIcon.Warning);
            }
            else
            {
                // Modal dialog. Only an OK result copies anything; any other result leaves the
                // definitions and the bottom grid unchanged.
                CopyUOMTypes copyUOMType = new CopyUOMTypes();
                copyUOMType.ShowDialog();
                if (copyUOMType.DialogResult == DialogResult.OK)
                {
                    LightRidgeBusinessObjects.BELLATORMeasurementSystemDefinitions MSFromCopyUOM = copyUOMType.CopyMSDefinitions();
                    LightRidgeBusinessObjects.BELLATORMeasurementSystemDefinitions MSDefinitions = this._bellatorMeasurementSystemDefinitionsObj.GetUOMTypesForMSID(measSys.ID);

                    if (MSFromCopyUOM != null)
                    {

                        // For each copied definition, every definition of the current set with the
                        // same UOMTypeID takes its UOMID. Types absent from the copy keep their
                        // units. Nothing is saved until Save runs.
                        IEnumerator MSFromCopyUOMEnum = MSFromCopyUOM.GetEnumerator();
                        while (MSFromCopyUOMEnum.MoveNext())
                        {
                            LightRidgeBusinessObjects.BELLATORMeasurementSystemDefinition mSysDef1 = (LightRidgeBusinessObjects.BELLATORMeasurementSystemDefinition)MSFromCopyUOMEnum.Current;
                            if (mSysDef1 != null)
                            {
                                IEnumerator MSDefinitionsEnum = MSDefinitions.GetEnumerator();
                                while (MSDefinitionsEnum.MoveNext())
                                {
                                    LightRidgeBusinessObjects.BELLATORMeasurementSystemDefinition mSysDef2 = (LightRidgeBusinessObjects.BELLATORMeasurementSystemDefinition)MSDefinitionsEnum.Current;
                                    if (mSysDef2.UOMTypeID == mSysDef1.UOMTypeID)
                                    {
                                        mSysDef2.UOMID = mSysDef1.UOMID;
                                    }
                                }
                            }
                        }
                    }
                    // The bottom grid is rebound to the current set's definitions so the copied
                    // units show at once.
                    this._gridSystemDefsDataSource = MSDefinitions;
                    this.SetGridColumns();
                }
                else
                { }
            }

        }
        public bool SupportsCopyUOMTypes()
        {
            return true;
        }

        #region + PrintPreview Related +
        /// <summary>
        /// Same selection rule as Print, but passes true so the grid is shown in preview.
        /// </summary>
        public void PrintPreview()
        {
            GridGroupingPrint _gridPrint;

            if (gridMeasurementSystems.TableControl.CurrentCell.IsActive)
            {
                _gridPrint = new GridGroupingPrint();
                _gridPrint.PrintData(gridMeasurementSystems, true);
            }

            if (gridUOMSetDefinitions.TableControl.CurrentCell.IsActive)
            {
                _gridPrint = new GridGroupingPrint();
                _gridPrint.PrintData(gridUOMSetDefinitions, true);
            }
        }
        #endregion

        #region + PropertyList Related +
        public void ShowPropertyList()
        { }
        #endregion

        #region + ComponentList Related +
        public void ShowComponentList()
        { }
        #endregion

        #region IGridContainer Members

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

        #region + PageSetup Related +
        public void PageSetup()
        {
            // Opens the print page setup dialog, independent of which grid is active.
            GridGroupingPrint _gridPrint = new GridGroupingPrint();
            _gridPrint.PageSetUp();
        }
        #endregion

        #region + Undo Related +
        public void Undo()
        {
        }
        #endregion


        public bool SupportsPageSetup()
        {
            return true;
        }

        public bool SupportsUndo()
        {
            return false;
        }

        #endregion

        #region + OpenCompositeView Related +
        public void OpenCompositeView()
        {
        }
        #endregion

        #region + TransposeView Related +
        public void TransposeView()
        {
        }
        #endregion

        #region + OpenQuery Related +
        public void OpenQuery()
        {
        }
        #endregion

        #region + OpenView Related +
        public void OpenView()
        {
        }
        #endregion

        #region + Support Flags +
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

        #region New Property added for Consistency cross all the tabs.
        public bool PerformDirtyChk
        {
            // Always true, so the host always checks this screen for unsaved changes.
            get { return true; }
        }
        #endregion
    }
}
