/*
 * Edits the master plant component catalogue in a three-level grouping grid: components at the
 * top, their attributes (master properties) nested by ID to ComponentID, and grouped properties
 * nested under each attribute by PropID to MasterPropertyID, all bound to shared collections from
 * BELLATORModel. The constructor fetches those collections through InitDataSource, the Load event
 * builds the relations in InitializeForm, and Refresh repeats both steps. Drop-down handlers react
 * to edits of the type, mode, UOM type, aggregatable and aggregation-rule columns; some write
 * cascades to site components and aggregates at once, and others set form-wide flags. Save
 * validates and commits components, attributes and grouped properties in that order, uses those
 * flags to run the remaining cascades, and clears them only after something was committed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.PEAdvisor.GridUtilities;
using Valnoria.Utils.MessageLogger;

using Syncfusion.Grouping;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Syncfusion.Windows.Forms.Tools.XPMenus;

using Valnoria.Globals;
using Valnoria.Utils.HeaderDispatcher;
using Valnoria.Utils.MessageDispatcher;
using System.Collections.Generic;
using HeaderDispatcher = Valnoria.Utils.HeaderDispatcher;
using DBOperation = Valnoria.Globals.Enums.DBOperation;




namespace Valnoria.LightRidge.PEAdvisor
{
    /// <summary>
    /// The ILRRUIContainer members fall into two groups: Supports* queries, each returning a
    /// constant, and command methods that act on gridMasterPlantItems. The rest of the class is
    /// grid setup, edit handlers and Save.
    /// </summary>
    public class MasterPlantItems : Form, ILRRUIContainer
    {
        #region# Variables
        /// <summary>
        /// A fresh collection of its own rather than one taken from BELLATORModel. Within this
        /// class it is only refreshed after a committed Save.
        /// </summary>
        private BELLATORComponentTypes _bellatorComponentTypes = new BELLATORComponentTypes();

        /// <summary>
        /// Replaced by BELLATORModel.Model when the constructor calls InitDataSource, so the
        /// instance created here is not the one the grid binds.
        /// </summary>
        private BELLATORMasterComponents _bellatorMasterComponents = new BELLATORMasterComponents();

        /// <summary>
        /// Form components
        /// </summary>
        private BarItem barItemSave;
        /// <summary>
        /// Container for Master Item Grid
        /// </summary>
        private Panel pnlMasterItemGrid;
        /// <summary>
        /// Grid for Master Items
        /// </summary>
        private GridGroupingControl gridMasterPlantItems;
        /// <summary>
        /// Configured in the constructor with the grid and the column names ID, PropID,
        /// ComponentName, Name and ComponentID.
        /// </summary>
        private DuplicateValidation chkDuplicate = new DuplicateValidation();
        /// <summary>
        /// Like the other model collections, overwritten by InitDataSource with the shared
        /// BELLATORModel instance. Save reads its GetChanges for the attribute section.
        /// </summary>
        private BELLATORMasterProperties _bellatorMasterProperties = new BELLATORMasterProperties();
        /// <summary>
        /// Raised to true while InitializeForm rebuilds the grid bindings and lowered when binding
        /// finishes. An exception in between leaves it true, because the catch block does not reset
        /// it.
        /// </summary>
        private bool _suspendEvents = false;
        private BELLATORLookUpProperties _bellatorLookUpProperties = new BELLATORLookUpProperties();
        /// <summary>
        /// Null until InitDataSource runs. InitializeForm, Save and several grid handlers
        /// dereference it, so the constructor's call to InitDataSource must come before any of
        /// them.
        /// </summary>
        private BELLATORGroupProperties _masterGroupedProperties;
        /// <summary>
        /// Taken from BELLATORModel.ChildModel in InitDataSource. AddToGroupGrid looks up each
        /// lookup property's type here to copy its Direction, Derivation and ModeID.
        /// </summary>
        private BELLATORPropertyTypes _bellatorPropertyTypes = null;
        /// <summary>
        /// Attached to the grid in the Load handler through WireGrid.
        /// </summary>
        private GridExcelFormatter _gridExcelFormatter = new GridExcelFormatter();
        private bool initializing = false;
        /// <summary>
        /// Set by the drop-down handler when a simple/group type cell changes. Save runs the
        /// type-change cascade only while this is true and the attribute lists Type among its
        /// updated columns, and clears it after a committed save.
        /// </summary>
        private bool _isPropertyTypeChanged = false;
        private bool _isAggExists = false;
        /// <summary>
        /// Set when the new type text is Simple. In Save it selects re-creating property values
        /// instead of converting group properties. Only a committed save clears it, so it stays set
        /// for later type changes until then.
        /// </summary>
        private bool _isNewPropTypeSimple = false;
        /// <summary>
        /// Set by ProcessCmdKey when the Delete key is pressed. The first RecordDeleting event that
        /// follows consumes it and shows the confirmation prompt.
        /// </summary>
        private bool _isDeletePress = false;
        /// <summary>
        /// Holds the answer to the delete prompt, so the further RecordDeleting events of one
        /// multi-row delete reuse it without asking again. It keeps its last value until the next
        /// prompt or a mapping block changes it.
        /// </summary>
        private bool _isRecordeDel = false;
        private bool _isCascadeChanges = false;
        /// <summary>
        /// Set when a UOM type cell changes to a new value. Save then calls UpdateUOM for every
        /// updated attribute, and clears the flag after a committed save.
        /// </summary>
        private bool _isUOMTypeChanged = false;
        /// <summary>
        /// Set only when the user accepts the mode cascade prompt. Save then rebuilds property
        /// values for attributes whose ModeID column was updated.
        /// </summary>
        private bool _isModeChange = false;
        /// <summary>
        /// The application object read from AppDomain data. Every database commit, batch update and
        /// batch delete in this class goes through its DBManagerObj.
        /// </summary>
        private BELLATORApp _app;

        private BarItem barItemRefresh;

        /// <summary>
        /// Stored and returned for the host through the ParentTabControl and ParentTabPage
        /// properties.
        /// </summary>
        private TabControl _parentTabControl;

        private TabPage _parentTabPage;

        private System.ComponentModel.Container components = null;
        #endregion

        #region# Constructor
        /// <summary>
        /// InitializeComponent must run first because it creates gridMasterPlantItems and the bar
        /// items that the later steps configure and subscribe to. Binding to data waits for the
        /// Load event.
        /// </summary>
        public MasterPlantItems()
        {
            InitializeComponent();

            // The as cast gives null when the AppDomain slot is empty or holds another type, and
            // every later use of _app.DBManagerObj would then throw.
            _app = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
            // Fetches the shared collections now, so the fields are non-null before Load runs
            // InitializeForm.
            InitDataSource();
            // Initialize the Grid Looks
            SyncGridUtilities.InitializeMasterGridLookAndFeel(gridMasterPlantItems);

            chkDuplicate.ChkDuplicate(gridMasterPlantItems, "ID", "PropID", "ComponentName", "Name", "ComponentID");

            // The Save bar item calls Save(). The Refresh bar item is wired to undo the last grid
            // command, not to the Refresh method.
            barItemSave.Click += new EventHandler(barItemSave_Click);
            barItemRefresh.Click += new EventHandler(barItemRefresh_Click);
        }
        #endregion

        #region# Public Method
        /// <summary>
        /// Points every collection field at the live BELLATORModel objects. It must run before
        /// InitializeForm, which reads their ItemType and binds them.
        /// </summary>
        public void InitDataSource()
        {
            // The collections are shared model objects, not copies. Changes made in this grid show
            // up in BELLATORModel, and the other way round.
            _bellatorMasterProperties = BELLATORModel.MasterComponentPropertiesObj;
            
            _bellatorMasterComponents = BELLATORModel.Model;
            // PropertyTypes comes from ChildModel, not directly from BELLATORModel like the other
            // collections.
            _bellatorPropertyTypes = BELLATORModel.ChildModel.PropertyTypes;
            _bellatorLookUpProperties = BELLATORModel.LookUpProperties;
            _masterGroupedProperties = BELLATORModel.MasterGroupPropertiesObj;
        }
        /// <summary>
        /// Initialized the main form
        /// </summary>
        public void InitializeForm()
        {
            // Any exception is logged and swallowed, so a failure part way leaves the grid with
            // whatever relations and bindings were set up so far.
            try
            {
                _suspendEvents = true;

                // Bind source for Master Grid
                this.gridMasterPlantItems.TableDescriptor.Relations.Clear();
                // Relations and DataSource are cleared first because Refresh calls this method
                // again. Without this, a second call would add the Properties relation once more
                // to a descriptor that already has it.
                this.gridMasterPlantItems.DataSource = null;
                // Columns for the top table are built from the components collection's item type
                // before the collection is bound.
                SyncGridUtilities.InitializeGridColumns(gridMasterPlantItems, this.gridMasterPlantItems.TableDescriptor,
                    _bellatorMasterComponents.ItemType, null);

                // The components list is registered in the engine's SourceListSet under a name and
                // then set as the grid's data source.
                this.gridMasterPlantItems.Engine.SourceListSet.Add("ParentTable", _bellatorMasterComponents);
                this.gridMasterPlantItems.DataSource = _bellatorMasterComponents;
                // The grid fills {RecordCount} with the number of records; the localized header
                // strings go on either side of it.
                gridMasterPlantItems.TopLevelGroupOptions.CaptionText = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_MASTER_PLANT_ITEMS") + " {RecordCount} " + HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_ITEMS");

                // First relation: each component row gets a nested Properties table holding the
                // attributes whose ComponentID equals the component's ID.
                GridRelationDescriptor gridRelationDesc = new GridRelationDescriptor("Properties");
                gridRelationDesc.ChildTableName = "Properties";
                // ID is the parent key on the component and ComponentID the child key on the
                // attribute. A component with ID C7 shows every attribute whose ComponentID is C7.
                gridRelationDesc.RelationKeys.Add("ID", "ComponentID");
                gridRelationDesc.RelationKind = RelationKind.RelatedMasterDetails;
                gridRelationDesc.ChildTableDescriptor.Appearance.GroupCaptionCell.BackColor = Color.CornflowerBlue;
                gridRelationDesc.ChildTableDescriptor.Appearance.GroupCaptionCell.TextColor = Color.White;
                gridRelationDesc.ChildTableDescriptor.TopLevelGroupOptions.CaptionText = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_ATTRIBUTES") + " {RecordCount} " + HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_ITEMS");
                // The same ShowRelationFields value is set again for the second relation below.
                gridMasterPlantItems.ShowRelationFields = ShowRelationFields.ShowDisabledRelatedFields;
                gridRelationDesc.ChildTableDescriptor.Appearance.AlternateRecordFieldCell.BackColor = Color.Lavender;
                this.gridMasterPlantItems.TableDescriptor.Relations.Add(gridRelationDesc);

                gridMasterPlantItems.NestedTableGroupOptions.ShowFilterBar = true;
                gridMasterPlantItems.NestedTableGroupOptions.ShowAddNewRecordBeforeDetails = false;
                gridMasterPlantItems.NestedTableGroupOptions.ShowAddNewRecordAfterDetails = true;
                // The list is registered under Properties, the name the relation's ChildTableName
                // uses, so the master-details relation can resolve its child list.
                this.gridMasterPlantItems.Engine.SourceListSet.Add("Properties", _bellatorMasterProperties);
                // Child columns are built from the attribute collection's item type after the
                // relation exists, because they are set on its ChildTableDescriptor.
                SyncGridUtilities.InitializeGridColumns(gridMasterPlantItems, gridRelationDesc.ChildTableDescriptor,
                        _bellatorMasterProperties.ItemType, null);

                // Add Row states as not editable to grouped properties grid

                gridRelationDesc.ChildTableDescriptor.RecordExpanding += new Syncfusion.Grouping.RecordEventHandler(ChildTableDescriptor_RecordExpanding);
                // Expansion of attribute rows goes through ChildTableDescriptor_RecordExpanding,
                // which cancels it for Type 1. This second relation gives each attribute row the
                // grouped properties whose MasterPropertyID equals its PropID.
                GridRelationDescriptor gridRelationGroupedProp = new GridRelationDescriptor("GroupedProperties");
                gridRelationGroupedProp.ChildTableName = "GroupedProperties";
                gridRelationGroupedProp.RelationKeys.Add("PropID", "MasterPropertyID");
                gridRelationGroupedProp.RelationKind = RelationKind.RelatedMasterDetails;
                gridRelationGroupedProp.ChildTableDescriptor.Appearance.GroupCaptionCell.BackColor = Color.CornflowerBlue;
                gridRelationGroupedProp.ChildTableDescriptor.Appearance.GroupCaptionCell.TextColor = Color.White;
                gridRelationGroupedProp.ChildTableDescriptor.TopLevelGroupOptions.CaptionText = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_GRP_PROPERTIES") + " {RecordCount} " + HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_ITEMS");
                gridMasterPlantItems.ShowRelationFields = ShowRelationFields.ShowDisabledRelatedFields;
                gridRelationGroupedProp.ChildTableDescriptor.Appearance.AlternateRecordFieldCell.BackColor = Color.Lavender;
                // This relation is added to the Properties child descriptor, not to the top table,
                // which makes grouped properties a third level.
                gridRelationDesc.ChildTableDescriptor.Relations.Add(gridRelationGroupedProp);
                // Grouped rows cannot be removed through the grid. This class removes them itself
                // when a type change is confirmed or when their attribute is deleted.
                gridRelationGroupedProp.ChildTableDescriptor.AllowRemove = false;
                gridMasterPlantItems.NestedTableGroupOptions.ShowFilterBar = true;
                gridMasterPlantItems.NestedTableGroupOptions.ShowAddNewRecordBeforeDetails = false;
                gridMasterPlantItems.NestedTableGroupOptions.ShowAddNewRecordAfterDetails = true;
                // This list is registered on the child descriptor's engine rather than on the
                // top-level engine.
                gridRelationDesc.ChildTableDescriptor.Engine.SourceListSet.Add("GroupedProperties", _masterGroupedProperties);
                SyncGridUtilities.InitializeGridColumns(gridMasterPlantItems, gridRelationGroupedProp.ChildTableDescriptor,
                        _masterGroupedProperties.ItemType, null);

                _suspendEvents = false;

                // Enabling the command stack is what lets barItemRefresh_Click undo the last grid
                // edit.
                this.gridMasterPlantItems.TableModel.CommandStack.Enabled = true;
                this.gridMasterPlantItems.TableControl.Refresh();
                // Taken off first, as the method runs again at each Refresh (a second subscription ran the handler twice).
                this.gridMasterPlantItems.TableControlCurrentCellCloseDropDown -= new GridTableControlPopupClosedEventHandler(gridMasterPlantItems_TableControlCurrentCellCloseDropDown);
                gridMasterPlantItems.QueryCellStyleInfo -= new Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellStyleInfoEventHandler(gridMasterPlantItems_QueryCellStyleInfo);
                this.gridMasterPlantItems.TableControlCurrentCellCloseDropDown += new GridTableControlPopupClosedEventHandler(gridMasterPlantItems_TableControlCurrentCellCloseDropDown);
                gridMasterPlantItems.QueryCellStyleInfo += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellStyleInfoEventHandler(gridMasterPlantItems_QueryCellStyleInfo);
                // Builds a one-row table that pairs the Description column with 255 and passes it,
                // with the grid, to Validations. The instance is not kept in a field.
                string[,] validationsList;
                Validations validationRef;
                validationsList = new string[1, 2] { { "Description", "255" } };
                validationRef = new Validations(gridMasterPlantItems, validationsList);
            }
            catch (Exception ex)
            {
                Logger.LogMessage(typeof(MasterPlantItems), "InitializeForm:" + ex.Message, Logger.Level.ERROR);
            }
        }

        /// <summary>
        /// Fills tooltips for column headers and record row headers from localized strings. The key
        /// is built from the header text, so a header showing Name looks up SID_Name_DESC.
        /// </summary>
        void gridMasterPlantItems_QueryCellStyleInfo(object sender, GridTableCellStyleInfoEventArgs e)
        {
            try
            {
                if (e.TableCellIdentity.TableCellType == GridTableCellType.ColumnHeaderCell ||
                    e.TableCellIdentity.TableCellType == GridTableCellType.RecordRowHeaderCell)
                {
                    string ss=HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_" + e.Style.Text + "_DESC");
                    e.Style.CellTipText = ss;
                }

                
            }
            catch (Exception ex)
            {
                // A lookup failure is shown to the user in a message box rather than logged.
                MessageBox.Show(ex.Message);
                
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>

        protected override void Dispose(bool disposing)
        {
            // Managed components are released only when disposing is true. The base Form disposal
            // always runs.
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
        /// Designer-built layout: the grid fills a panel, which fills the maximized form. It also
        /// subscribes RecordDeleting, TableControlCellClick,
        /// TableControlCurrentCellShowingDropDown, CurrentRecordContextChange and Load. The
        /// close-drop-down and cell-style handlers are subscribed in InitializeForm instead.
        /// ListBoxSelectionMode is assigned twice, and the later value, None, is the one that
        /// stays.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MasterPlantItems));
            this.barItemRefresh = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barItemSave = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.pnlMasterItemGrid = new System.Windows.Forms.Panel();
            this.gridMasterPlantItems = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
            this.pnlMasterItemGrid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridMasterPlantItems)).BeginInit();
            this.SuspendLayout();
            // 
            // barItemRefresh
            // 
            this.barItemRefresh.CategoryIndex = -1;
            this.barItemRefresh.ID = "Refresh";
            this.barItemRefresh.Text = "Refresh";
            // 
            // barItemSave
            // 
            this.barItemSave.CategoryIndex = -1;
            this.barItemSave.ID = "Save";
            this.barItemSave.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.ImageAndText;
            this.barItemSave.Text = "Save";

            // 
            // pnlMasterItemGrid
            // 
            this.pnlMasterItemGrid.Controls.Add(this.gridMasterPlantItems);
            this.pnlMasterItemGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMasterItemGrid.Location = new System.Drawing.Point(0, 0);
            this.pnlMasterItemGrid.Name = "pnlMasterItemGrid";
            this.pnlMasterItemGrid.Size = new System.Drawing.Size(528, 406);
            this.pnlMasterItemGrid.TabIndex = 1;
            // 
            // gridMasterPlantItems
            // 

            this.gridMasterPlantItems.BackColor = System.Drawing.SystemColors.Window;
            this.gridMasterPlantItems.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridMasterPlantItems.Location = new System.Drawing.Point(0, 0);
            this.gridMasterPlantItems.Name = "gridMasterPlantItems";
            this.gridMasterPlantItems.Size = new System.Drawing.Size(528, 406);
            this.gridMasterPlantItems.TabIndex = 17;
            this.gridMasterPlantItems.TableDescriptor.Appearance.AddNewRecordRowHeaderCell.AllowEnter = false;
            this.gridMasterPlantItems.TableDescriptor.TopLevelGroupOptions.IsExpandedInitialValue = true;
            this.gridMasterPlantItems.TableDescriptor.TopLevelGroupOptions.ShowAddNewRecordAfterDetails = true;
            this.gridMasterPlantItems.TableDescriptor.TopLevelGroupOptions.ShowAddNewRecordBeforeDetails = false;
            this.gridMasterPlantItems.TableDescriptor.TopLevelGroupOptions.ShowCaptionPlusMinus = false;
            this.gridMasterPlantItems.TableDescriptor.TopLevelGroupOptions.ShowColumnHeaders = true;
            this.gridMasterPlantItems.TableDescriptor.TopLevelGroupOptions.ShowFilterBar = true;
            this.gridMasterPlantItems.TableOptions.AllowSelection = Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Any;
            this.gridMasterPlantItems.TableOptions.ListBoxSelectionColorOptions = Syncfusion.Windows.Forms.Grid.Grouping.GridListBoxSelectionColorOptions.None;
            this.gridMasterPlantItems.TableOptions.ListBoxSelectionCurrentCellOptions = Syncfusion.Windows.Forms.Grid.Grouping.GridListBoxSelectionCurrentCellOptions.None;
            this.gridMasterPlantItems.TableOptions.ListBoxSelectionMode = System.Windows.Forms.SelectionMode.One;
            this.gridMasterPlantItems.Text = "gridMasterPlantItems";
            this.gridMasterPlantItems.ThemesEnabled = false;
            this.gridMasterPlantItems.TopLevelGroupOptions.CaptionText = "Master Plant Items: {RecordCount} Items";
            this.gridMasterPlantItems.TopLevelGroupOptions.IsExpandedInitialValue = true;
            this.gridMasterPlantItems.TopLevelGroupOptions.ShowAddNewRecordAfterDetails = true;
            this.gridMasterPlantItems.TopLevelGroupOptions.ShowAddNewRecordBeforeDetails = false;
            this.gridMasterPlantItems.TopLevelGroupOptions.ShowCaptionPlusMinus = false;
            this.gridMasterPlantItems.TopLevelGroupOptions.ShowColumnHeaders = true;
            this.gridMasterPlantItems.TopLevelGroupOptions.ShowFilterBar = true;
            this.gridMasterPlantItems.VersionInfo = "3.301.0.0";
            this.gridMasterPlantItems.RecordDeleting += new Syncfusion.Grouping.RecordEventHandler(gridMasterPlantItems_RecordDeleting);
            this.gridMasterPlantItems.TableControlCellClick += new GridTableControlCellClickEventHandler(gridMasterPlantItems_TableControlCellClick);
            this.gridMasterPlantItems.TableControlCurrentCellShowingDropDown += new GridTableControlCurrentCellShowingDropDownEventHandler(gridMasterPlantItems_TableControlCurrentCellShowingDropDown);
            this.gridMasterPlantItems.CurrentRecordContextChange += new Syncfusion.Grouping.CurrentRecordContextChangeEventHandler(gridMasterPlantItems_CurrentRecordContextChange);
            this.gridMasterPlantItems.TableOptions.AllowSelection = Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Any;
            this.gridMasterPlantItems.TableOptions.ListBoxSelectionColorOptions = Syncfusion.Windows.Forms.Grid.Grouping.GridListBoxSelectionColorOptions.None;
            this.gridMasterPlantItems.TableOptions.ListBoxSelectionCurrentCellOptions = Syncfusion.Windows.Forms.Grid.Grouping.GridListBoxSelectionCurrentCellOptions.None;
            this.gridMasterPlantItems.TableOptions.ListBoxSelectionMode = System.Windows.Forms.SelectionMode.None;
            // 
            // MasterPlantItems
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(528, 406);
            this.Controls.Add(this.pnlMasterItemGrid);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "MasterPlantItems";
            this.Tag = "SID_MASTER_PLANT_ITEMS";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.MasterPlantItems_Load);
            this.pnlMasterItemGrid.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridMasterPlantItems)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        #endregion

        #region# Event Handler

        /// <summary>
        /// Saves the changes made by user to database
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void barItemSave_Click(object sender, EventArgs e)
        {
            // Hands the work to the public Save, which other callers can also reach directly.
            Save();
        }

        /// <summary>
        /// This gets called when the form is launched
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MasterPlantItems_Load(object sender, EventArgs e)
        {
            // InitializeForm runs here rather than in the constructor, so bindings are built when
            // the form loads. The ItemAdded handler is attached only here, after binding, so
            // Refresh does not attach it a second time.
            this.InitializeForm();
            this._bellatorMasterProperties.ItemAdded += new EventHandler(_bellatorMasterProperties_ItemAdded);
            this._gridExcelFormatter.WireGrid(this.gridMasterPlantItems);
        }

        void barItemRefresh_Click(object sender, EventArgs e)
        {
            // Undoes the most recent command on the grid's command stack. It does not reload data
            // from BELLATORModel.
            this.gridMasterPlantItems.TableModel.CommandStack.Undo();
        }
        /// <summary>
        /// Refreshes the Grid
        /// </summary>
        public void Refresh()
        {
            // Re-fetches the model collections and rebuilds the grid. This Refresh hides
            // Control.Refresh, so only callers holding a MasterPlantItems reference, such as Undo,
            // reach this version.
            this.InitDataSource();
            this.InitializeForm();
        }
        /// <summary>
        /// Looks for an attribute name already used under the same component by a different PropID,
        /// checking only pending non-deleted changes. Each new entry re-checks all names collected
        /// so far. A quote in a name is doubled in the filter text.
        /// </summary>
        private bool IsMasterPropertiesDuplicate()
        {
            // Works on a clone, so setting ItemFilter below narrows the copy and not the
            // collection bound to the grid.
            BELLATORMasterProperties masterCompPropDupl = ((BELLATORMasterProperties)_bellatorMasterProperties.Clone());

            // Only pending changes are checked. When GetChanges is empty, the method returns false
            // without filtering.
            if (masterCompPropDupl.GetChanges().Count != 0)
            {
                BELLATORMasterProperties bellatorMasterPropertiesList = masterCompPropDupl.GetChanges();
                int iCount = 0;
                // The three arrays are sized to the change count, but entries are filled only for
                // non-deleted rows, so iCount can stay below that size.
                string[] names = new string[bellatorMasterPropertiesList.Count];
                string[] componentIDs = new string[bellatorMasterPropertiesList.Count];
                string[] propIDs = new string[bellatorMasterPropertiesList.Count];
                string filterString = "";
                foreach (BELLATORMasterProperty bellatorMasterProperty in bellatorMasterPropertiesList)
                {
                    if (bellatorMasterProperty.ObjectState != DBOperation.Delete)
                    {
                        names[iCount] = bellatorMasterProperty.Name;
                        componentIDs[iCount] = bellatorMasterProperty.ComponentID;
                        propIDs[iCount] = bellatorMasterProperty.PropID;
                        iCount++;

                        // The filter runs only while the grid's currency manager has rows; with an
                        // empty grid, nothing is reported.
                        if (gridMasterPlantItems.CurrencyManager.Count > 0)
                        {
                            // Each pass re-checks every name gathered so far. With n non-deleted
                            // changes, the filter is applied 1 + 2 + ... + n times; for n = 3 that
                            // is six filters.
                            for (int x = 0; x < iCount; x++)
                            {
                                // Example: a change named Valve's Seat on component C1 with PropID
                                // P4 gives Name = 'Valve''s Seat' and ComponentID = 'C1' and
                                // PropID != 'P4'. That matches any other attribute of C1 with the
                                // same name.
                                filterString = "Name = '" + (names[x] ?? "").Replace("'", "''") + "' and ComponentID = '" + componentIDs[x] + "' and PropID != '" + propIDs[x] + "' ";
                                masterCompPropDupl.ItemFilter = filterString;
                                // The first match stops the check and returns true after telling
                                // the user which name collided.
                                if (masterCompPropDupl.Count > 0)
                                {
                                    MessageBox.Show("Duplicate attribute name - '" + names[x] + "' exists. Can not continue with save operation!");
                                    masterCompPropDupl = null;
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
            masterCompPropDupl = null;
            return false;
        }
        /// <summary>
        /// Commits pending edits in three sections: components; then attributes with their formulas
        /// and cascades; then grouped properties. A validation failure returns at once, so sections
        /// already committed stay committed and no saved message appears. Afterwards it may offer
        /// the asset cascade, then clears the edit flags and refreshes the collections if anything
        /// was committed.
        /// </summary>
        public void Save()
        {
            // Ends edits on the top table and, when present, on the Properties child table. This
            // moves values still in an editor into the bound objects before GetChanges is read.
            this.gridMasterPlantItems.Table.EndEdit();
            if (this.gridMasterPlantItems.GetTable("Properties") != null)
                this.gridMasterPlantItems.GetTable("Properties").EndEdit();
            
            // Pending grid-model changes are confirmed as well, for the same reason.
            this.gridMasterPlantItems.TableModel.ConfirmPendingChanges();

            // Filled in the last section with the quoted MasterPropertyIDs of added group
            // properties.
            string grpPropwithMasterPropIds = "";
            // Records whether any section reached a commit. At the end it decides between the
            // saved and nothing-saved messages.
            bool isCommited = false;
            bool isMasterPropUpdate = false;
            bool isMasterPropAdd = false;
            BELLATORFormulas bellatorFormulasCollection = new BELLATORFormulas();
            // Collects the PropIDs of attributes in Update or Delete state. The asset cascade
            // after the commits walks this list.
            ArrayList propIDs = new ArrayList();

            #region Master Component Saving
            if (this._bellatorMasterComponents.GetChanges().Count != 0)
            {
                BELLATORMasterComponents bellatorMasterCompCollection = this._bellatorMasterComponents.GetChanges();
                // GetChanges is called again for the count. This assumes it returns the same items
                // in the same order as bellatorMasterCompCollection.
                int iCount = this._bellatorMasterComponents.GetChanges().Count;

                #region Validate Data
                // Every non-deleted changed component needs a non-blank ComponentName and a
                // non-null ComponentID. The first failure shows a message and returns before
                // anything is committed.
                for (int i = 0; i < iCount; i++)
                {
                    BELLATORMasterComponent bellatorMasterComponent = bellatorMasterCompCollection[i];
                    if (bellatorMasterComponent.ObjectState != DBOperation.Delete)
                    {
                        if (bellatorMasterComponent.ComponentName == null || bellatorMasterComponent.ComponentName.Trim() == "")
                        {
                            Valnoria.Utils.MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_MASTERPLANTITEM_NULL", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }

                        if (bellatorMasterComponent.ComponentID == null)
                        {
                            Valnoria.Utils.MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_MASTER_NULL", "SID_LABEL", new string[] { bellatorMasterComponent.ComponentName }, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                    }
                }
                #endregion

                // Components are committed before attributes are validated, so a later validation
                // failure leaves them saved.
                _app.DBManagerObj.CommitCollection(bellatorMasterCompCollection);
                isCommited = true;
            }
            #endregion

            #region Master Properties Saving
            if (this._bellatorMasterProperties.GetChanges().Count != 0)
            {
                BELLATORMasterProperties bellatorMasterPropertiesList = this._bellatorMasterProperties.GetChanges();

                #region Update Object State if updated and duplicate
                // This first pass over the changed attributes only validates and gathers PropIDs.
                // Nothing is written until it finishes, so one bad row stops every cascade and
                // commit below.
                foreach (BELLATORMasterProperty bellatorMasterProperty in bellatorMasterPropertiesList)
                {
                    #region# Validate Master Comp Prop
                    // The name check runs for every row before the cascades below write to the
                    // database, so a blank name stops the save before any of them.
                    if ((bellatorMasterProperty.Name == null || bellatorMasterProperty.Name.Trim() == "") && bellatorMasterProperty.ObjectState != DBOperation.Delete)
                    {
                        Valnoria.Utils.MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_ATTRIBUTE_NULL", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    #endregion

                    #region Check if UOM Type not set for Simple Type

                    #region# Validate

                    if (bellatorMasterProperty.ObjectState != DBOperation.Delete)
                    {
                        // Simple-type attributes, Type "1", must have a UOM type before they can
                        // be saved, checked as the name is, before any cascade writes.
                        if (bellatorMasterProperty.Type == "1")
                        {
                            if (bellatorMasterProperty.MasterPropertyUOMTypeID == "" || bellatorMasterProperty.MasterPropertyUOMTypeID == null)
                            {
                                Valnoria.Utils.MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_UOMNUL_MASTER", "SID_LABEL", new string[] { bellatorMasterProperty.Name }, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                return;
                            }
                        }
                    }
                    #endregion

                    #endregion

                    // Added rows are skipped here even if they carry a PropID; only Update and
                    // Delete states are listed.
                    if (bellatorMasterProperty.PropID != "" && bellatorMasterProperty.PropID != null)
                    {
                        if (bellatorMasterProperty.ObjectState == DBOperation.Update || bellatorMasterProperty.ObjectState == DBOperation.Delete)
                        {
                            propIDs.Add(bellatorMasterProperty.PropID);
                        }
                    }
                }

                #endregion

                // The count comes from a fresh GetChanges call, while rows are read from
                // bellatorMasterPropertiesList. The first pass only reads, so the two agree as
                // long as GetChanges returns the same items.
                int iCount = this._bellatorMasterProperties.GetChanges().Count;
                for (int i = 0; i < iCount; i++)
                {
                    BELLATORMasterProperty bellatorMasterProperty = bellatorMasterPropertiesList[i];
                    #region If type changed while editing
                    // When the property type changed, the old values on every site component
                    // property that uses this master property are deleted. Type "1" values go
                    // through the property-value store. Grouped types also have their site group
                    // properties and qualifier values removed. Each site property then takes the
                    // new type. Only a property whose own type was changed is handled.
                    if (bellatorMasterProperty.ObjectState == DBOperation.Update && this._isPropertyTypeChanged == true && bellatorMasterProperty.ArrListUpdatedColNames.Contains("Type"))
                    {
                        // Gets every site component property created from this master property,
                        // across all site components.
                        BELLATORSiteComponentProperties siteCompProps = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropsFromMasterPropertyID(bellatorMasterProperty.PropID);
                        foreach (BELLATORSiteComponentProperty siteCompProp in siteCompProps)
                        {
                            if (siteCompProp.Type == "1")
                            {
                                // The values of a simple site property are removed from the shared
                                // PropertyValuesObj first, then deleted in the database in one
                                // batch.
                                BELLATORSiteComponentPropertyValues siteCompPropValues = new BELLATORSiteComponentPropertyValues();
                                List<IPropertyValue> tmpSiteCompPropValues = BELLATORModel.PropertyValuesObj.GetPropertyValuesFromPropID(siteCompProp.ID);
                                foreach (BELLATORSiteComponentPropertyValue siteProp in tmpSiteCompPropValues)
                                {
                                    siteCompPropValues.Add(siteProp);
                                    BELLATORModel.PropertyValuesObj.Remove(siteProp);
                                }
                                _app.DBManagerObj.ExecuteBatchDelete(siteCompPropValues);
                            }
                            else
                            {
                                BELLATORSiteComponentGroupProperties allSiteCompGrpProps = new BELLATORSiteComponentGroupProperties();
                                BELLATORSiteGroupPropertyQualifierValues allSiteGroupPropQualValues = new BELLATORSiteGroupPropertyQualifierValues();

                                // For grouped site properties, qualifier values are collected from
                                // every group property first, so they can be removed and deleted
                                // before the group properties that hold them.
                                BELLATORSiteComponentGroupProperties siteCompGrpProps = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteCompGroupPropFromSiteCompPropID(siteCompProp.ID);
                                foreach (BELLATORSiteComponentGroupProperty siteCompGrpProp in siteCompGrpProps)
                                {
                                    BELLATORSiteGroupPropertyQualifierValues siteGroupPropQualValues = siteCompGrpProp.GroupPptiesQualifierValues;
                                    foreach (BELLATORSiteGroupPropertyQualifierValue siteGroupPropQualValue in siteGroupPropQualValues)
                                    {
                                        allSiteGroupPropQualValues.Add(siteGroupPropQualValue);
                                    }

                                    allSiteCompGrpProps.Add(siteCompGrpProp);// Required for deleting
                                }

                                foreach (BELLATORSiteGroupPropertyQualifierValue siteGroupPropQualValue in allSiteGroupPropQualValues)
                                {
                                    // Removal from the model collections happens in separate loops
                                    // after collecting, so the model collections are not changed
                                    // while the nested loops above enumerate.
                                    BELLATORModel.SiteGroupPropertyQualifierValuesObj.Remove(siteGroupPropQualValue);
                                }

                                foreach (BELLATORSiteComponentGroupProperty siteCompGrpProp in allSiteCompGrpProps)
                                {
                                    BELLATORModel.SiteComponentGroupPropertiesObj.Remove(siteCompGrpProp);
                                    // Each group property is also dropped from its parent's
                                    // GroupPpties list, so the in-memory site property no longer
                                    // lists it.
                                    siteCompProp.GroupPpties.Remove(siteCompGrpProp);
                                }

                                // Qualifier values are deleted before the group properties they
                                // belong to.
                                _app.DBManagerObj.ExecuteBatchDelete(allSiteGroupPropQualValues);
                                _app.DBManagerObj.ExecuteBatchDelete(allSiteCompGrpProps);
                                // Both model collections are refreshed after the deletes.
                                BELLATORModel.SiteComponentGroupPropertiesObj.RefreshCollection();
                                BELLATORModel.SiteGroupPropertyQualifierValuesObj.RefreshCollection();

                            }
                            // The site property takes the master's new type, whichever branch ran.
                            siteCompProp.Type = bellatorMasterProperty.Type;
                        }
                        // For a non-simple new type, the master's group properties are copied down
                        // as site group properties and the UOM fields are cleared. For a simple
                        // type, CreatePropertyValues builds fresh values using the master's
                        // ModeID.
                        if (!_isNewPropTypeSimple)
                        {
                            SiteComponentEntry entry = new SiteComponentEntry();
                            foreach (BELLATORSiteComponentProperty item in siteCompProps)
                            {
                                entry.ConvertMasterGrpPropertiesToSiteGroupProperties(item, true);
                                item.UIUomID = "";
                                item.UOMTypeID = "";
                            }
                            // The site properties are written and refreshed here, and written
                            // again by the batch update after the branch.
                            _app.DBManagerObj.ExecuteBatchUpdate(siteCompProps);
                            siteCompProps.RefreshCollection();
                        }
                        else
                        {
                            foreach (BELLATORSiteComponentProperty item in siteCompProps)
                            {
                                CreatePropertyValues(bellatorMasterProperty.ModeID, item.ID);
                            }
                        }
                        _app.DBManagerObj.ExecuteBatchUpdate(siteCompProps);
                        siteCompProps.RefreshCollection();
                    }
                    #endregion
                    #region if uom type is changed while editing
                    // The UOM cascade runs for every updated property, not only the one the user
                    // edited, because its flag is form-wide and not tracked per property. The mode
                    // cascade runs only for a property whose own mode was changed.
                    if (bellatorMasterProperty.ObjectState == DBOperation.Update && this._isUOMTypeChanged == true)
                    {
                        // UpdateUOM does work only when the master property's Type is 1; for other
                        // types the call changes nothing.
                        UpdateUOM(bellatorMasterProperty.PropID);
                    }
                    #endregion

                    #region if mode is changed while editing
                    if (bellatorMasterProperty.ObjectState == DBOperation.Update && this._isModeChange == true && bellatorMasterProperty.ArrListUpdatedColNames.Contains("ModeID"))
                    {
                        // Each site property's own ModeID, already set by the mode drop-down
                        // handler, decides which kind of values CreatePropertyValues builds.
                        BELLATORSiteComponentProperties siteCompProps = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropsFromMasterPropertyID(bellatorMasterProperty.PropID);
                        foreach (BELLATORSiteComponentProperty item in siteCompProps)
                        {
                            CreatePropertyValues(item.ModeID, item.ID);
                        }
                        // The site properties are written after their values have been rebuilt and
                        // committed inside CreatePropertyValues.
                        _app.DBManagerObj.ExecuteBatchUpdate(siteCompProps);

                    }
                    #endregion

                    // Any state other than Update, including Delete, sets isMasterPropAdd.
                    if (bellatorMasterProperty.ObjectState == DBOperation.Update)
                        isMasterPropUpdate = true;
                    else
                        isMasterPropAdd = true;

                    #region If Master Prop is deleted then delete site comp properties
                    // Deleting an attribute also removes and deletes the matching property on
                    // every site component built from the same master component.
                    if (bellatorMasterProperty.ObjectState == DBOperation.Delete)
                    {
                        CascadeDeleteChanges(bellatorMasterProperty.ComponentID, bellatorMasterProperty.PropID);
                    }
                    #endregion
                }

                // Formulas attached to changed attributes are gathered unless they are themselves
                // marked for deletion.
                foreach (BELLATORMasterProperty bellatorMasterProperty in bellatorMasterPropertiesList)
                {
                    if (bellatorMasterProperty.IndexRuleFormulaObj != null)
                    {
                        if (bellatorMasterProperty.IndexRuleFormulaObj.ObjectState != DBOperation.Delete)
                        {
                            bellatorFormulasCollection.Add(bellatorMasterProperty.IndexRuleFormulaObj);
                        }
                    }
                }
                // Name cascades and their commits run before the attributes are committed. The
                // formulas are also committed before the attributes.
                CascadeMasterPropertiesChanges(bellatorMasterPropertiesList);
                _app.DBManagerObj.CommitCollection(bellatorFormulasCollection);
                _app.DBManagerObj.CommitCollection(bellatorMasterPropertiesList);
                isCommited = true;
            }
            #endregion

            #region Group Property Saving
            // Grouped properties are the last section, so they are committed after their
            // attributes.
            if (this._masterGroupedProperties.GetChanges().Count != 0)
            {
                BELLATORGroupProperties bellatorGroupProperties = this._masterGroupedProperties.GetChanges();

                foreach (BELLATORGroupProperty bellatorGroupProperty in bellatorGroupProperties)
                {
                    if (bellatorGroupProperty.ObjectState == DBOperation.Add)
                    {
                        // Example: added group properties under P1 and P2 give 'P1','P2'. Each ID
                        // is formatted with SymConverter.Culture.
                        if (grpPropwithMasterPropIds == "")
                            grpPropwithMasterPropIds = "'" + bellatorGroupProperty.MasterPropertyID.ToString(SymConverter.Culture) + "'";
                        else
                            grpPropwithMasterPropIds = grpPropwithMasterPropIds + ",'" + bellatorGroupProperty.MasterPropertyID.ToString(SymConverter.Culture) + "'";

                        if (bellatorGroupProperty.ObjectState != DBOperation.Delete)
                        {
                            // Only an AttributeName that is exactly empty stops the save; a null
                            // name does not fail this test.
                            if (bellatorGroupProperty.AttributeName == "")
                            {
                                Valnoria.Utils.MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_ATTRIBUTENAME_BLANK_ERROR", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }
                        }
                    }
                }
                // All pending group properties are committed, including updates and deletions, not
                // only the added ones checked above.
                _app.DBManagerObj.CommitCollection(bellatorGroupProperties);
                isCommited = true;
            }
            #endregion

            DialogResult result = DialogResult.None;
            #region Asset Cascading
            // Runs when any attribute was updated. It looks, for each listed attribute, at the
            // aggregates of its component and at the equipment site components of those aggregates
            // that use the attribute.
            if (isMasterPropUpdate)
            {
                ArrayList propIdList = new ArrayList();
                for (int i = 0; i < propIDs.Count; i++)
                {
                    string propId = propIDs[i].ToString();
                    BELLATORMasterProperty bellatorMastProp = BELLATORModel.MasterComponentPropertiesObj.GetMasterPropertyByID(propId);
                    // An attribute whose component has no aggregates adds nothing to the list.
                    BELLATORAggregates masterCompAggregates = BELLATORModel.AggregatesObj.GetAggregatesByMasterComponentID(bellatorMastProp.ComponentID);
                    if (masterCompAggregates.Count > 0)
                    {
                        foreach (BELLATORAggregate aggregate in masterCompAggregates)
                        {
                            BELLATORAggregateEquipments bellatorAggrEquipments = BELLATORModel.AggregateEquipmentsObj.GetAggregateEquipsFromParentAggregateID(aggregate.AggregateID);
                            foreach (BELLATORAggregateEquipment bellatorAggrEquip in bellatorAggrEquipments)
                            {
                                BELLATORSiteComponent comp = BELLATORModel.SiteComponentsObj.GetSiteComponentByID(bellatorAggrEquip.EquipmentID);
                                if (comp != null)
                                {
                                    foreach (BELLATORSiteComponentProperty bellatorSiteCompProp in comp.Properties)
                                    {
                                        if (bellatorSiteCompProp.PropertyID == bellatorMastProp.PropID)
                                        {
                                            // Each PropID enters the list at most once, however
                                            // many equipments use it.
                                            if (!propIdList.Contains(bellatorMastProp.PropID))
                                                propIdList.Add(bellatorMastProp.PropID);
                                        }
                                    }
                                }

                            }
                        }
                    }
                }
                if (propIdList.Count > 0)
                {
                    // One prompt covers all affected attributes. Answering No leaves aggregates
                    // unchanged, while the master data already committed stays.
                    result = Valnoria.Utils.MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_CASCADE_CHANGES_WITHOUT_RESTART", "SID_LABEL", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (result == DialogResult.Yes)
                    {
                        AggregateUtility aggregateUtility = new AggregateUtility();
                        aggregateUtility.UpdateAggregateProperties(propIdList);
                    }
                    isMasterPropUpdate = false;
                }
            }
            // Runs when any changed attribute was not in Update state. It passes the whole propIDs
            // list, which holds only updated and deleted PropIDs, once for each listed attribute
            // whose component has aggregates.
            if (isMasterPropAdd)
            {
                // Add the new master property to the asset properties
                for (int i = 0; i < propIDs.Count; i++)
                {
                    string propId = propIDs[i].ToString();
                    BELLATORMasterProperty bellatorMastProp = BELLATORModel.MasterComponentPropertiesObj.GetMasterPropertyByID(propId);
                    BELLATORAggregates masterCompAggregates = BELLATORModel.AggregatesObj.GetAggregatesByMasterComponentID(bellatorMastProp.ComponentID);
                    if (masterCompAggregates.Count > 0)
                    {
                        AggregateUtility aggregateUtility = new AggregateUtility();
                        aggregateUtility.UpdateAggregateProperties(propIDs);
                    }
                }
                isMasterPropAdd = false;
            }
            #endregion

            // When nothing was committed, the edit flags stay set and no collection is refreshed.
            if (!isCommited)
            {
                Valnoria.Utils.MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_NODATASAVED", true);
            }
            else
            {
                // Clearing the flags ends the cascade requests that the drop-down handlers made
                // for this save.
                _isNewPropTypeSimple = false;
                _isPropertyTypeChanged = false;
                _isModeChange = false;
                _isUOMTypeChanged = false;
                // Refreshing reloads the shared collections the grid is bound to.
                _bellatorComponentTypes.RefreshCollection();
                _bellatorMasterComponents.RefreshCollection();
                _bellatorLookUpProperties.RefreshCollection();
                _masterGroupedProperties.RefreshCollection();
                _bellatorMasterProperties.RefreshCollection();
                
                Valnoria.Utils.MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_SAVEDINFO", true);
            }

        }
        /// <summary>
        /// Cascade changes done to master grid to corresponding attribute of the Site Component, Aggregates..
        /// Only Name changes are cascaded

        /// </summary>
        /// <param name="masterPropChanges"></param>
        private void CascadeMasterPropertiesChanges(BELLATORMasterProperties masterPropChanges)
        {
            // Copies renamed attributes' names down to site component properties, their historical
            // mapping rows and aggregate properties; other column changes are not copied here. It
            // then commits every pending change in those three model collections. Edits staged
            // elsewhere, such as UOM types set without a prompt, are therefore written here too.
            foreach (BELLATORMasterProperty prop in masterPropChanges)
            {
                if (prop.ArrListUpdatedColNames.Contains("Name"))
                {
                    // Plant Component Attributes
                    BELLATORSiteComponentProperties siteCompProps = BELLATORModel.SiteComponentPropertiesObj.
                        GetSiteCompPropsFromMasterPropertyID(prop.PropID);

                    if (siteCompProps != null)
                    {
                        foreach (BELLATORSiteComponentProperty siteCompProp in siteCompProps)
                        {
                            // The historical mapping name takes the site property's new name,
                            // which now equals the master name.
                            siteCompProp.Name = prop.Name;

                            // Historical Mapping
                            BELLATORHistPropCompPropMappings hist = BELLATORModel.HistPropMaps.
                                FilterBySiteCompPropID(siteCompProp.ID);
                            if (hist != null)
                            {
                                foreach (BELLATORHistPropCompPropMapping item in hist)
                                {
                                    item.ComponentPropertyName = siteCompProp.Name;
                                }
                            }
                        }
                    }

                    // Aggregate Properties
                    BELLATORAggregateProperties aggrProps =
                        BELLATORModel.AggregatePropertiesObj.FilterPropertiesByMasterProperty(prop.PropID);
                    if (aggrProps != null)
                    {
                        foreach (BELLATORAggregateProperty item in aggrProps)
                        {
                            item.Name = prop.Name;
                        }
                    }
                }
            }
            
            // Each collection is committed only when it has changes, and is then refreshed.
            if (BELLATORModel.SiteComponentPropertiesObj.GetChanges().Count > 0)
            {
                _app.DBManagerObj.CommitCollection(BELLATORModel.SiteComponentPropertiesObj.GetChanges());
                BELLATORModel.SiteComponentPropertiesObj.RefreshCollection();
            }
            if (BELLATORModel.AggregatePropertiesObj.GetChanges().Count > 0)
            {
                _app.DBManagerObj.CommitCollection(BELLATORModel.AggregatePropertiesObj.GetChanges());
                BELLATORModel.AggregatePropertiesObj.RefreshCollection();
            }
            if (BELLATORModel.HistPropMaps.GetChanges().Count > 0)
            {
                _app.DBManagerObj.CommitCollection(BELLATORModel.HistPropMaps.GetChanges());
                BELLATORModel.HistPropMaps.RefreshCollection();
            }
        }

        /// <summary>
        /// Universally to export the grid to excel.
        /// </summary>
        public void Export()
        {
            // The export dialog opens only while the grid's current cell is active; otherwise a
            // localized error is shown.
            if (this.gridMasterPlantItems.TableControl.CurrentCell.IsActive)
            {
                ExportToExcel exportToExcel = new ExportToExcel(this.gridMasterPlantItems);
                exportToExcel.ShowDialog(this);
            }
            else
            {
                MessageBox.Show(this, HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_EXPORT_ERROR"));
            }
        }
        /// <summary>
        /// Universally to decide whether for a form copy & paste of master layout is supported
        /// </summary>
        /// <returns></returns>
        public bool SupportsMasterPropertiesCopy()
        {
            // Copy and paste of master layouts is not offered for this form.
            return false;
        }
        /// <summary>
        /// to copy master properties
        /// </summary>
        public void CopyMasterProperties()
        {
        }
        /// <summary>
        /// universally to paste the copied context
        /// </summary>
        public void Paste()
        {
        }
        /// <summary>
        /// universally to copy the selected context
        /// </summary>
        public void Copy()
        {
        }

        public void Print()
        {
            // Nothing prints unless the current cell is active, and no message is shown in that
            // case. PrintPreview follows the same rule with the preview flag set.
            if (this.gridMasterPlantItems.TableControl.CurrentCell.IsActive)
            {
                GridGroupingPrint groupingPrint = new GridGroupingPrint();
                groupingPrint.PrintData(this.gridMasterPlantItems, false);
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
            SyncGridUtilities.ClearFilter(this.gridMasterPlantItems);
        }

        public void ImportToExcel()
        {
            SyncGridUtilities.ImportFromExcel(this.gridMasterPlantItems);
        }
        /// <summary>

        /// currently not supported
        /// </summary>
        public void RightLevel()
        {
        }
        /// <summary>
        /// currently not supported
        /// </summary>
        public void LeftLevel()
        {
        }
        public void UpLevel()
        {
        }
        public void DownLevel()
        {
        }
        /// <summary>
        /// returns the value that copy is supported or not for the form
        /// </summary>
        /// <returns></returns>
        public bool SupportsCopy()
        {
            return true;
        }
        /// <summary>
        /// returns the value that paste is supported or not for the form
        /// </summary>
        /// <returns></returns>
        public bool SupportsPaste()
        {
            return true;
        }
        /// <summary>
        /// returns the value that export is supported or not for the form
        /// </summary>
        /// <returns></returns>
        public bool SupportsExport()
        {
            return true;
        }
        /// <summary>
        /// returns the value that save is supported or not for the form
        /// </summary>
        /// <returns></returns>
        public bool SupportsSave()
        {
            return true;
        }
        /// <summary>
        /// returns the value that refresh is supported or not for the form
        /// </summary>
        /// <returns></returns>
        public bool SupportsRefresh()
        {
            return true;
        }
        /// <summary>
        /// returns the value that delete is supported or not for the form
        /// </summary>
        /// <returns></returns>
        public bool SupportsDelete()
        {
            // The host's delete command is not offered here. Records are deleted with the Delete
            // key, which RecordDeleting handles.
            return false;
        }
        /// <summary>

        /// returns the value that print is supported or not for the form
        /// </summary>
        /// <returns></returns>
        public bool SupportsPrint()
        {
            return true;
        }
        /// <summary>
        /// returns the value that arrange column is supported or not for the form
        /// </summary>
        /// <returns></returns>
        public bool SupportsArrangeColumns()
        {
            return false;
        }
        /// <summary>
        /// returns the value that clear filter is supported or not for the form
        /// </summary>
        /// <returns></returns>
        public bool SupportsClearFilter()
        {
            return true;
        }
        /// <summary>
        /// returns the value that insert new rows is supported or not for the form
        /// </summary>
        /// <returns></returns>
        public bool SupportsInsertNewRows()
        {
            return true;
        }
        /// <summary>
        /// returns the value that selection paste is supported or not for the form
        /// </summary>
        /// <returns></returns>
        public bool SupportsSelectionPaste()
        {
            return true;
        }

        /// <summary>
        /// returns the value that Level is supported or not for the form
        /// </summary>
        /// <returns></returns>
        public bool SupportsLevel()
        {
            return false;
        }
        /// <summary>
        /// universal fn to paste the selection
        /// </summary>
        public void SelectionPaste()
        {
            SyncGridUtilities.PasteSelection(this.gridMasterPlantItems);
        }
        /// <summary>
        /// universally tell to start a new row after the current row
        /// </summary>
        public void InsertNewRows()
        {
            // iNewRows is read whatever the dialog result, but rows are inserted only after OK.
            InsertNewRowsForm newRowsForm = new InsertNewRowsForm();
            DialogResult dr = newRowsForm.ShowDialog(this);
            int numberOfRows = newRowsForm.iNewRows;
            if (dr == DialogResult.OK)
            {
                SyncGridUtilities.InsertNewRows(gridMasterPlantItems, numberOfRows);
            }
            else
            {
            }
        }
        /// <summary>
        /// returns the value that import to excel is supported or not for the form
        /// </summary>
        /// <returns></returns>
        public bool SupportsImportToExcel()
        {
            return true;
        }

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
        #endregion

        #region# Private Method

        /// <summary>
        /// Runs when an attribute is added to the shared collection and gives it the default
        /// property type from the data store. If several types are flagged IsDefault, the last one
        /// wins because the loop does not stop at the first. With none, Type is left unchanged.
        /// </summary>
        private void _bellatorMasterProperties_ItemAdded(object sender, EventArgs e)
        {
            // The added item arrives as sender. If sender is not a BELLATORMasterProperty,
            // masterProp is null, and setting Type would throw when a default type exists.
            BELLATORMasterProperty masterProp = sender as BELLATORMasterProperty;
            // Set the default property type when a property is added.
            BELLATORPropertyTypes propTypes = (BELLATORPropertyTypes)_app.BELLATORDataStoreObj.GetDataStoreObject(typeof(BELLATORPropertyTypes));
            string propTypeId = "";
            foreach (BELLATORPropertyType item in propTypes)
            {
                if (item.IsDefault)
                    propTypeId = item.ID;
            }

            if(propTypeId != "")
                masterProp.Type = propTypeId;
        }

        /// <summary>
        /// Reacts when the current record context moves to a nested-table row, that is, when there
        /// is no top-level current record. It finds the innermost nested table, publishes the
        /// focused attribute to BELLATORFormulaDataStore, and sets the editing rules of the child
        /// level from the parent record's Type.
        /// </summary>
        private void gridMasterPlantItems_CurrentRecordContextChange(object sender, Syncfusion.Grouping.CurrentRecordContextChangeEventArgs e)
        {
            if (e.Action == CurrentRecordAction.RecordContextChanged && gridMasterPlantItems.TableControl.Table.CurrentRecord == null)
            {
                Element element = gridMasterPlantItems.TableControl.Table.CurrentElement;
                GridNestedTable gNT = element as GridNestedTable;
                GridNestedTable gNT0 = gNT;
                GridTableDescriptor gridTD = null;
                GridTableModel gridTM = new GridTableModel();
                // Walks down the chain of current nested tables. With a component expanded to an
                // attribute that is expanded to its grouped properties, gNT ends at the deepest
                // nested table whose child table's current element is not itself a nested table.
                while (null != gNT0 && null != gNT0.ChildTable)
                {
                    gNT = gNT0;
                    gNT0 = gNT.ChildTable.ParentTable.CurrentElement as GridNestedTable;
                    gridTD = gNT.ParentTable.ParentTableDescriptor;
                }

                // If the current element is not a nested table at all, nothing changes.
                if (null == gNT)
                    return;

                // The parent record's Type drives the rules below. A missing Type becomes an empty
                // string, which matches none of them.
                string strRecordType = gNT.ParentRecord.GetValue("Type") == null ? "" : gNT.ParentRecord.GetValue("Type").ToString();
                GridChildTable gchildTable = gNT.ChildTable;

                // For Master Property Grid
                if (gchildTable.Name.ToString() == "Properties")
                {
                    if (e.Table.CurrentRecord != null)
                    {
                        BELLATORMasterProperty bellatorProp = e.Table.CurrentRecord.GetData() as BELLATORMasterProperty;
                        if (bellatorProp != null)
                        {
                            // Sets static state on BELLATORFormulaDataStore, so whatever reads it next
                            // sees the property that was focused last in this grid. PropID fills
                            // both the object ID and the property ID.
                            BELLATORFormulaDataStore.SourceCollectionName = typeof(BELLATORMasterProperty).ToString();
                            BELLATORFormulaDataStore.SourceObjectID = bellatorProp.PropID;
                            BELLATORFormulaDataStore.SourcePropertyID = bellatorProp.PropID;
                        }
                    }
                }

                // Type 1 makes the child level read-only and hides its cell buttons.
                if (strRecordType.Equals("1"))
                {
                    gchildTable.ParentTableDescriptor.AllowEdit = false;
                    gchildTable.ParentTableDescriptor.Appearance.AnyCell.ShowButtons = GridShowButtons.Hide;
                }

                // Type 2 makes the level editable. When focus lands on the add-new row, a group
                // property is created at once. It copies PropID, UOM type, Direction and
                // Derivation from the parent when present, and always copies ModeID.
                if (strRecordType.Equals("2"))
                {
                    gchildTable.ParentTableDescriptor.AllowEdit = true;
                    gchildTable.ParentTableDescriptor.Appearance.AnyCell.ShowButtons = GridShowButtons.Show;
                    if (e.Record.Kind == DisplayElementKind.AddNewRecord)
                    {
                        BELLATORGroupProperty bellatorGroupProps = new BELLATORGroupProperty();
                        if (gNT.ParentRecord.GetValue("PropID") != null)
                            bellatorGroupProps.MasterPropertyID = gNT.ParentRecord.GetRecord().GetValue("PropID").ToString();
                        if (gNT.ParentRecord.GetValue("MasterPropertyUOMTypeID") != null)
                            bellatorGroupProps.MasterPropertyUOMTypeID = gNT.ParentRecord.GetRecord().GetValue("MasterPropertyUOMTypeID").ToString();
                        if (gNT.ParentRecord.GetValue("Direction") != null)
                            bellatorGroupProps.Direction = gNT.ParentRecord.GetRecord().GetValue("Direction").ToString();
                        if (gNT.ParentRecord.GetValue("Derivation") != null)
                            bellatorGroupProps.Derivation = gNT.ParentRecord.GetRecord().GetValue("Derivation").ToString();
                        // ModeID is cast straight to bool, so the parent record must hold a bool
                        // value there.
                        bellatorGroupProps.ModeID = (bool)gNT.ParentRecord.GetRecord().GetValue("ModeID");

                        this._masterGroupedProperties.Add(bellatorGroupProps);
                    }
                }

                // Any other non-empty type expands the current record and allows adding and
                // editing. AttributeName and AttributeDescription stay read-only; AddToGroupGrid
                // fills those two from lookup properties.
                if (strRecordType != "" && (!strRecordType.Equals("1") && !strRecordType.Equals("2")))
                {
                    gridMasterPlantItems.TableControl.Table.GetInnerMostCurrentElement().GetRecord().SetExpanded(true, false, false);
                    gchildTable.ParentTableDescriptor.AllowNew = true;
                    gchildTable.ParentTableDescriptor.AllowEdit = true;
                    gchildTable.ParentTableDescriptor.Columns["AttributeName"].ReadOnly = true;
                    gchildTable.ParentTableDescriptor.Columns["AttributeDescription"].ReadOnly = true;
                }
            }
        }

        /// <summary>
        /// Runs when a drop-down closes in a nested table. It finds the edited column by its
        /// localized header prefix and handles the aggregatable, simple/group type, mode,
        /// aggregation rule and UOM type columns. Each compares the new text or value with what the
        /// cell shows, and may prompt, reset the cell, change the model or set a flag for Save.
        /// </summary>
        private void gridMasterPlantItems_TableControlCurrentCellCloseDropDown(object sender, GridTableControlPopupClosedEventArgs e)
        {

            // Only nested-table cells are handled; a drop-down on a top-level component row
            // changes nothing.
            if (gridMasterPlantItems.TableControl.Table.CurrentRecord == null)
            {                
                Element element = gridMasterPlantItems.TableControl.Table.CurrentElement;

                if (element == null)
                    return;

                GridNestedTable gNT = element as GridNestedTable;
                GridNestedTable gNT0 = gNT;
                GridTableDescriptor gridTD = null;
                GridTableModel gridTM = new GridTableModel();
                while (null != gNT0 && null != gNT0.ChildTable)
                {
                    gNT = gNT0;
                    gNT0 = gNT.ChildTable.ParentTable.CurrentElement as GridNestedTable;
                    gridTD = gNT.ParentTable.ParentTableDescriptor;
                }

                if (null == gNT)
                    return;

                GridChildTable gchildTable = gNT.ChildTable;
                // The table model of the table holding the current record resolves the column at
                // the current cell's row and column.
                gridTM = gchildTable.ParentTable.TableModel;
                //Get the cell being edited
                int iColumnIndex = gridMasterPlantItems.TableControl.CurrentCell.ColIndex;
                int iRowIndex = gridMasterPlantItems.TableControl.CurrentCell.RowIndex;

                //Get the header text of the cell's column
                string headerText = gridTM.GetColumnDescriptorAt(iRowIndex, iColumnIndex).HeaderText;
                string strValue = "";

                // Header tests use StartsWith on localized strings, so they follow the user's
                // language; a header must begin with the localized text to match.
                if (headerText.StartsWith(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_AGGREGATABLE")))
                {
                    BELLATORMasterProperty bellatorMasterProp = gchildTable.ParentTable.CurrentRecord.GetData() as BELLATORMasterProperty;
                    if (bellatorMasterProp != null)
                    {
                        string strMasterPropType = (bellatorMasterProp.Type == null ? "" : bellatorMasterProp.Type);
                        BELLATORPropertyType propType = BELLATORModel.ChildModel.PropertyTypes.getPropertyTypeForID(strMasterPropType);
                        // Only default or data-array types may change the aggregatable flag. For
                        // any other type, the edit is undone and an explanation is shown.
                        if (!propType.IsDefault && !propType.IsDataArray)
                        {
                            Valnoria.Utils.MessageDispatcher.BELLATORMessagBox.ShowMessage(@"SID_AGGREGATECHANGE_RESTRICTED", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            gridMasterPlantItems.TableControl.CurrentCell.ResetCurrentCellWithoutDeactivate();
                            return;
                        }
                        strValue = gridMasterPlantItems.TableControl.CurrentCell.Renderer.ControlText.ToString(SymConverter.Culture);
                        // Turning the flag off clears any aggregation rule on the attribute.
                        if (strValue == "False")
                        {
                            bellatorMasterProp.AggregationRule = "";
                        }
                    }                        
                }
                // This test is not chained to the aggregatable one. The mode, rule and UOM tests
                // below are else-ifs of this one.
                if (headerText.StartsWith(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_SIMPLEGROUP")))
                {
                    if (gridMasterPlantItems.TableControl.CurrentCell.Renderer == null)
                        return;
                    strValue = gridMasterPlantItems.TableControl.CurrentCell.Renderer.ControlText.ToString(SymConverter.Culture);
                    // strValue is the new text from the editor and strValueDisp is the text the
                    // cell displays. They differ only when the user picked another type.
                    string strValueDisp = gridTM[iRowIndex, iColumnIndex].FormattedText;
                    string strValue1 = gridMasterPlantItems.TableControl.CurrentCell.Renderer.ControlValue.ToString();
                    BELLATORMasterProperty bellatorMasterProp = gchildTable.ParentTable.CurrentRecord.GetData() as BELLATORMasterProperty;
                    // An attribute already mapped to historical tags cannot change type; the cell
                    // is reset and a message is shown.
                    if (!CheckForMapping(bellatorMasterProp))
                    {
                        try
                        {
                            if (strValue != strValueDisp)
                            {
                                // This flag is set before the user confirms. Declining the prompt
                                // below returns with the flag still true, so a later Save still
                                // runs the type-change cascade for properties whose type changed.
                                _isPropertyTypeChanged = true;
                                // Replacing a type that already has grouped rows asks first,
                                // because Yes removes those rows. No resets the cell and keeps the
                                // rows.
                                if (gchildTable.ParentTable.CurrentRecord.NestedTables.Count > 0)
                                {
                                    if (gchildTable.ParentTable.CurrentRecord.NestedTables["GroupedProperties"] != null)
                                    {
                                        if (gchildTable.ParentTable.CurrentRecord.NestedTables["GroupedProperties"].ChildTable != null)
                                        {
                                            if (gchildTable.ParentTable.CurrentRecord.NestedTables["GroupedProperties"].ChildTable.Records.Count > 0)
                                            {
                                                DialogResult result = Valnoria.Utils.MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_LOSE_PROPERTYVALUE", "SID_LABEL", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                                                if (result == DialogResult.Yes)
                                                {
                                                    // Removal runs from the last index down, because
                                                    // each removal from the bound collection can shrink
                                                    // Records.
                                                    for (int index = gchildTable.ParentTable.CurrentRecord.NestedTables["GroupedProperties"].ChildTable.Records.Count - 1; index >= 0; index--)
                                                    {
                                                        Object objGroupProp = gchildTable.ParentTable.CurrentRecord.NestedTables["GroupedProperties"].ChildTable.Records[index].GetData();
                                                        this._masterGroupedProperties.Remove(objGroupProp);
                                                    }
                                                }
                                                else
                                                {
                                                    gridMasterPlantItems.TableControl.CurrentCell.ResetCurrentCellWithoutDeactivate();
                                                    return;
                                                }
                                            }
                                        }
                                    }
                                }
                                // Simple collapses the record and locks its grouped level.
                                if (strValue.Equals("Simple"))
                                {
                                    gridMasterPlantItems.TableControl.Table.GetInnerMostCurrentElement().GetRecord().IsExpanded = false;
                                    gchildTable.ParentTable.CurrentRecord.NestedTables["GroupedProperties"].ChildTable.ParentTableDescriptor.AllowEdit = false;
                                    GridTableDescriptor tblDesc = gchildTable.ParentTable.CurrentRecord.NestedTables["GroupedProperties"].ChildTable.ParentTableDescriptor as GridTableDescriptor;
                                    tblDesc.Appearance.AnyCell.ShowButtons = GridShowButtons.Hide;

                                    _isNewPropTypeSimple = true;
                                }

                                else if (strValue.StartsWith("Standard Group"))
                                {
                                    // Standard Group types reopen the grouped level for editing
                                    // and expand it, without adding rows.
                                    gchildTable.ParentTable.CurrentRecord.NestedTables["GroupedProperties"].ChildTable.ParentTableDescriptor.AllowEdit = true;
                                    gridMasterPlantItems.TableControl.Table.GetInnerMostCurrentElement().GetRecord().IsExpanded = true;
                                    GridTableDescriptor tblDesc = gchildTable.ParentTable.CurrentRecord.NestedTables["GroupedProperties"].ChildTable.ParentTableDescriptor as GridTableDescriptor;
                                    tblDesc.Appearance.AnyCell.ShowButtons = GridShowButtons.Show;
                                }
                                
                                else
                                {
                                    // Any other type clears the attribute's UOM type. It then
                                    // fills the grouped level from the lookup properties of the
                                    // selected type ID and keeps the name and description columns
                                    // read-only.
                                    BELLATORMasterProperty bellatorMastProp = gchildTable.ParentTable.CurrentRecord.GetData() as BELLATORMasterProperty;
                                    if (bellatorMastProp.MasterPropertyUOMTypeID != null)
                                    {
                                        bellatorMastProp.MasterPropertyUOMTypeID = null;
                                    }
                                    string lookUpTypeID = gridMasterPlantItems.TableControl.CurrentCell.Renderer.ControlValue.ToString();
                                    // This replaces the form-level lookup collection with the
                                    // subset for this type, so later uses of _bellatorLookUpProperties
                                    // see only this subset until InitDataSource runs again.
                                    _bellatorLookUpProperties = BELLATORModel.LookUpProperties.getLookUpPropertiesForPropTypeID(lookUpTypeID);
                                    // AddToGroupGrid adds one group property for each lookup
                                    // entry.
                                    AddToGroupGrid(_bellatorLookUpProperties);

                                    GridTableDescriptor tblDesc = gchildTable.ParentTable.CurrentRecord.NestedTables["GroupedProperties"].ChildTable.ParentTableDescriptor as GridTableDescriptor;
                                    tblDesc.Appearance.AnyCell.ShowButtons = GridShowButtons.Show;
                                    gridMasterPlantItems.TableControl.Table.GetInnerMostCurrentElement().GetRecord().IsExpanded = true;
                                    tblDesc.AllowEdit = true;
                                    tblDesc.AllowNew = true;
                                    
                                    tblDesc.Columns["AttributeName"].ReadOnly = true;
                                    tblDesc.Columns["AttributeDescription"].ReadOnly = true;
                                }
                            }
                        }
                        catch (Exception exp)
                        {
                            // A failure anywhere in the type handling is logged, and the edit is
                            // left as it stands.
                            Logger.LogMessage(typeof(MasterPlantItems), "gridMasterPlantItems_TableControlCurrentCellCloseDropDown :" + exp.Message, Logger.Level.ERROR);
                            return;
                        }
                    }
                    else
                    {
                        Valnoria.Utils.MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_MAPPING_EXISTS", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        gridMasterPlantItems.TableControl.CurrentCell.ResetCurrentCellWithoutDeactivate();
                    }
                }
                else if (headerText.StartsWith(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_MODES")) && gchildTable.Name == "Properties")
                {
                    // The mode branch applies only at the Properties level and needs a renderer to
                    // read the new text. Mapped attributes are blocked here as they are for type
                    // changes.
                    if (gridMasterPlantItems.TableControl.CurrentCell.Renderer == null)
                        return;
                    BELLATORMasterProperty bellatorMastProp = gchildTable.ParentTable.CurrentRecord.GetData() as BELLATORMasterProperty;
                    //Check for Mapping if Present, cannot change Mode
                    if (!CheckForMapping(bellatorMastProp))
                    {
                        strValue = gridMasterPlantItems.TableControl.CurrentCell.Renderer.ControlText.ToString();
                        string strValueDisp = gridTM[iRowIndex, iColumnIndex].FormattedText;
                        // If user changes the mode then cascade the changes

                        if (strValue != strValueDisp)
                        {
                            if (bellatorMastProp != null)
                            {
                                // On Yes, every site property of this attribute takes the new mode
                                // in memory at once: the text False gives false, anything else
                                // gives true. The values themselves are rebuilt in Save.
                                DialogResult result = Valnoria.Utils.MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_CASCADE_CHANGES_WITHOUT_RESTART", "SID_LABEL", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                                if (result == DialogResult.Yes)
                                {
                                    // Perform cascade of modes
                                    BELLATORSiteComponentProperties bellatorSiteCompProps = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropsFromMasterPropertyID(bellatorMastProp.PropID);
                                    foreach (BELLATORSiteComponentProperty item in bellatorSiteCompProps)
                                    {
                                        if (strValue == "False")
                                        {
                                            item.ModeID = false;
                                        }
                                        else
                                        {
                                            item.ModeID = true;
                                        }

                                    }
                                    _isModeChange = true;
                                }
                                else
                                {
                                    // No restores the cell and leaves _isModeChange as it was.
                                    gridMasterPlantItems.TableControl.CurrentCell.ResetCurrentCellWithoutDeactivate();
                                }
                            }
                            else
                            {
                            }
                        }
                        else
                        {
                            // No changes done
                        }
                    }
                    else
                    {
                        Valnoria.Utils.MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_MAPPING_EXISTS", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        gridMasterPlantItems.TableControl.CurrentCell.ResetCurrentCellWithoutDeactivate();
                    }
                }
                else if (headerText.StartsWith(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_AGGRAGATIONRULE")))
                {
                    // Here the values compared are the raw cell value and the control value, not
                    // the display text.
                    string strValueDisp = ((GridStyleInfo)gridTM[iRowIndex, iColumnIndex]).CellValue.ToString();
                    strValue = gridMasterPlantItems.TableControl.CurrentCell.Renderer.ControlValue.ToString();
                    // Choosing weighted average opens the mapping dialog with the attributes
                    // returned for this attribute's ComponentID.
                    if (strValue=="6") // Weighted Average
                    {
                        BELLATORMasterProperty bellatorMastProp = gchildTable.ParentTable.CurrentRecord.GetData() as BELLATORMasterProperty;
                        BELLATORMasterProperties masterPropsByType = _bellatorMasterProperties.GetMasterPropertiesByType(bellatorMastProp.ComponentID);
                        WeighedAverageMapping wavgMapping = new WeighedAverageMapping(masterPropsByType, bellatorMastProp);
                        wavgMapping.ShowDialog();

                    }
                    // If user changes the value from weighedaverage to something else then delete the weighedfactormapping
                    if (strValueDisp == "6"&& strValueDisp != strValue)
                    {
                        // Leaving weighted average deletes this attribute's weighting mapping and
                        // commits that at once, independent of Save.
                        BELLATORMasterProperty bellatorMastProp = gchildTable.ParentTable.CurrentRecord.GetData() as BELLATORMasterProperty;
                        BELLATORWeightedFacterMapping wightedFactor = BELLATORModel.WeightedFacterMappings.GetWeightedFacterFromPropID(bellatorMastProp.PropID);
                        BELLATORModel.WeightedFacterMappings.Remove(wightedFactor);
                        _app.DBManagerObj.CommitCollection(BELLATORModel.WeightedFacterMappings.GetChanges());
                        BELLATORModel.WeightedFacterMappings.RefreshCollection();
                    }

                }
                else if (headerText.StartsWith(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_UOM_TYPE")))
                {
                    // A change from an existing UOM type prompts; on Yes it writes the new type to
                    // site and aggregate properties and commits at once. A change from an empty
                    // type skips the prompt and only stages the same writes.
                    if (gridMasterPlantItems.TableControl.CurrentCell.Renderer == null)
                        return;
                    strValue = gridMasterPlantItems.TableControl.CurrentCell.Renderer.ControlValue.ToString();
                    string strValueDisp = ((GridStyleInfo)gridTM[iRowIndex, iColumnIndex]).CellValue.ToString();
                    BELLATORMasterProperty bellatorMastProp = gchildTable.ParentTable.CurrentRecord.GetData() as BELLATORMasterProperty;
                    if (strValueDisp != strValue)
                    {
                        if (strValueDisp != "" && strValueDisp != null)
                        {
                            DialogResult result = Valnoria.Utils.MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_CASCADE_CHANGES_WITHOUT_RESTART", "SID_LABEL", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                            if (result == DialogResult.Yes)
                            {
                                // The flag makes Save call UpdateUOM for updated attributes.
                                _isUOMTypeChanged = true;
                                BELLATORSiteComponentProperties bellatorSiteCompProps = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropsFromMasterPropertyID(bellatorMastProp.PropID);
                                foreach (BELLATORSiteComponentProperty item in bellatorSiteCompProps)
                                {
                                    item.UOMTypeID = strValue;
                                }

                                // All pending site property changes are committed here, not only
                                // those touched by this loop.
                                BELLATORSiteComponentProperties bellatorSiteCompPropsChanged = BELLATORModel.SiteComponentPropertiesObj.GetChanges();
                                if (bellatorSiteCompPropsChanged.Count > 0)
                                {
                                    _app.DBManagerObj.CommitCollection(bellatorSiteCompPropsChanged);
                                }
                                BELLATORAggregates bellatorAggregates = BELLATORModel.AggregatesObj.GetAggregatesByMasterComponentID(bellatorMastProp.ComponentID);
                                foreach (BELLATORAggregate bellatorAggregate in bellatorAggregates)
                                {
                                    BELLATORAggregateProperties bellatorAggrProps = BELLATORModel.AggregatePropertiesObj.FilterPropertiesByAggregate(bellatorAggregate.AggregateID);
                                    foreach (BELLATORAggregateProperty bellatorAggrProp in bellatorAggrProps)
                                    {
                                        if (bellatorAggrProp.MasterPropertyID == bellatorMastProp.PropID)
                                        {
                                            bellatorAggrProp.UOMTypeID = strValue;
                                            // Within each aggregate, only the first aggregate
                                            // property that references this attribute is changed.
                                            break;
                                        }
                                    }
                                }

                                BELLATORAggregateProperties bellatorAggrPropsChanged = BELLATORModel.AggregatePropertiesObj.GetChanges();
                                if (bellatorAggrPropsChanged.Count > 0)
                                {
                                    _app.DBManagerObj.CommitCollection(bellatorAggrPropsChanged);
                                }
                            }
                            else
                            {
                                gridMasterPlantItems.TableControl.CurrentCell.ResetCurrentCellWithoutDeactivate();
                            }
                        }
                        else
                        {
                            // Without a prompt, nothing is committed here. The staged writes reach
                            // the database when Save's attribute section commits pending site and
                            // aggregate property changes.
                            _isUOMTypeChanged = true;
                            BELLATORSiteComponentProperties bellatorSiteCompProps = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropsFromMasterPropertyID(bellatorMastProp.PropID);
                            foreach (BELLATORSiteComponentProperty item in bellatorSiteCompProps)
                            {
                                item.UOMTypeID = strValue;
                            }

                            BELLATORAggregates bellatorAggregates = BELLATORModel.AggregatesObj.GetAggregatesByMasterComponentID(bellatorMastProp.ComponentID);
                            foreach (BELLATORAggregate bellatorAggregate in bellatorAggregates)
                            {
                                // Here the aggregate property is looked up per aggregate with
                                // GetAggregatePropFromMasterPropertyID, and a missing one is
                                // skipped.
                                BELLATORAggregateProperty bellatorAggrProp = BELLATORModel.AggregatePropertiesObj.GetAggregatePropFromMasterPropertyID(bellatorAggregate.AggregateID, bellatorMastProp.PropID);
                                if (bellatorAggrProp != null)
                                {
                                    bellatorAggrProp.UOMTypeID = strValue;
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <param name="masterPropID"></param>
        private void UpdateUOM(string masterPropID)
        {
            // For a Type 1 attribute, recomputes the UOM of each site property, and of each
            // matching aggregate property, from the current model measurement system and the
            // item's own UOMTypeID. It copies that UOM as ModelUOM onto their values. Other types
            // change nothing.
            BELLATORMeasurementSystemDefinitions measSysDef = ((BELLATORMeasurementSystemDefinitions)_app.BELLATORDataStoreObj.GetDataStoreObject(typeof(BELLATORMeasurementSystemDefinitions)));
            BELLATORMeasurementSystem measSystem = BELLATORModel.MeasurementSystems.GetCurrentModelUOM();
            string strMeasurementSysID = measSystem.ID;
            BELLATORMasterProperty masterProp = BELLATORModel.MasterComponentPropertiesObj.GetMasterPropertyByID(masterPropID);
            if (masterProp.Type == "1")
            {
                BELLATORSiteComponentProperties siteCompProps = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropsFromMasterPropertyID(masterPropID);
                foreach (BELLATORSiteComponentProperty siteCompProp in siteCompProps)
                {
                    // GetLocaleUOM maps the current measurement system ID and the site property's
                    // UOM type to a unit.
                    siteCompProp.UOM = measSysDef.GetLocaleUOM(strMeasurementSysID, siteCompProp.UOMTypeID);

                    BELLATORSiteComponentPropertyValues siteCompPropValues = BELLATORModel.PropertyValuesObj.GetPropValuesCollectionByPropID(siteCompProp.ID);
                    foreach (BELLATORSiteComponentPropertyValue siteCompPropValue in siteCompPropValues)
                    {
                        siteCompPropValue.ModelUOM = siteCompProp.UOM;
                    }
                    // The commit sits inside the loop, so pending value changes are committed once
                    // for each site property.
                    if (BELLATORModel.PropertyValuesObj.GetChanges().Count > 0)
                    {
                        _app.DBManagerObj.CommitCollection(BELLATORModel.PropertyValuesObj.GetChanges());
                    }
                }

                // Aggregates are found through the attribute's master component. Aggregates
                // without a property for this attribute are skipped.
                BELLATORAggregates bellatorAggregates = BELLATORModel.AggregatesObj.GetAggregatesByMasterComponentID(masterProp.ComponentID);
                foreach (BELLATORAggregate bellatorAggregate in bellatorAggregates)
                {
                    BELLATORAggregateProperty bellatorAggrProp = BELLATORModel.AggregatePropertiesObj.GetAggregatePropFromMasterPropertyID(bellatorAggregate.AggregateID, masterPropID);
                    if (bellatorAggrProp != null)
                    {
                        bellatorAggrProp.UOM = measSysDef.GetLocaleUOM(strMeasurementSysID, bellatorAggrProp.UOMTypeID);

                        BELLATORAggregatePropertyValues bellatorAggrPropValues = BELLATORModel.AggregatePropertyValuesObj.GetPropValuesCollectionByPropID(bellatorAggrProp.ID);
                        foreach (BELLATORAggregatePropertyValue aggrPropValue in bellatorAggrPropValues)
                        {
                            aggrPropValue.ModelUOM = bellatorAggrProp.UOM;
                        }
                        if (BELLATORModel.AggregatePropertyValuesObj.GetChanges().Count > 0)
                        {
                            _app.DBManagerObj.CommitCollection(BELLATORModel.AggregatePropertyValuesObj.GetChanges());
                        }
                    }
                }

            }
        }
        /// <param name="currentModeFlag"></param>
        /// <param name="sPropID"></param>
        private void CreatePropertyValues(bool currentModeFlag, string sPropID)
        {
            // Replaces every value of one site component property. Old values leave both the
            // property's Values list and the shared PropertyValuesObj. New values are then added
            // to both, and all pending value changes are committed and the collection refreshed.
            BELLATORSiteComponentProperty siteCompProp = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(sPropID);

            List<IPropertyValue> oldPropertyValues = BELLATORModel.PropertyValuesObj.GetPropertyValuesFromPropID(sPropID);
            if (oldPropertyValues != null)
            {
                BELLATORSiteComponentPropertyValues siteCompPropValues = new BELLATORSiteComponentPropertyValues();
                // Old values are copied to a separate collection as they leave the property's
                // Values list. A second loop removes them from PropertyValuesObj.
                foreach (BELLATORSiteComponentPropertyValue siteProp in oldPropertyValues)
                {
                    siteCompPropValues.Add(siteProp);
                    siteCompProp.Values.Remove(siteProp);
                }

                foreach (BELLATORSiteComponentPropertyValue siteProp in siteCompPropValues)
                {
                    BELLATORModel.PropertyValuesObj.Remove(siteProp);
                }
            }

            // With the mode flag set, one value is made per project mode, skipping the mode whose
            // ID is 0. For project modes 0, 1 and 2, that gives two values, for modes 1 and 2.
            if (currentModeFlag == true)
            {
                for (int i = 0; i < BELLATORModel.ProjectModes.Count; i++)
                {
                    if (BELLATORModel.ProjectModes[i].ModeId != "0")
                    {
                        // The measurement system, unit and master property are looked up again on
                        // every pass. The unit comes from the site property's UOMTypeID.
                        BELLATORMeasurementSystem measSystem = BELLATORModel.MeasurementSystems.GetCurrentModelUOM();
                        BELLATORMeasurementSystemDefinitions measSysDef = (BELLATORModel.ChildModel.MeasSysDef).GetUOMTypesForMSID(measSystem.ID);
                        BELLATORSiteComponentProperty bellatorSiteCompProp = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(sPropID);
                        BELLATORMasterProperty masterProp =BELLATORModel.MasterComponentPropertiesObj.GetMasterPropertyByID(bellatorSiteCompProp.PropertyID);
                        string strModelUOM = measSysDef.GetLocaleUOM(measSystem.ID, bellatorSiteCompProp.UOMTypeID);
                        BELLATORSiteComponentPropertyValue siteCompPropVal = new BELLATORSiteComponentPropertyValue();

                        siteCompPropVal.ModeID = BELLATORModel.ProjectModes[i].ModeId;
                        siteCompPropVal.ModelUOM = strModelUOM;
                        siteCompPropVal.SiteComponentPropertyID = sPropID;
                        siteCompPropVal.IsEditable = true;
                        siteCompPropVal.ReadOnlyAccess = false;
                        siteCompPropVal.Direction = masterProp.Direction;

                        BELLATORModel.PropertyValuesObj.Add(siteCompPropVal);
                        bellatorSiteCompProp.Values.Add(siteCompPropVal);
                    }
                }
            }
            else
            {
                // Without the mode flag, a single value with ModeID 0 and fixed Direction and
                // Derivation codes is created. It is attached to the site property only when that
                // property was found.
                BELLATORSiteComponentPropertyValue siteCompPropVal = new BELLATORSiteComponentPropertyValue();
                siteCompPropVal.ModeID = "0";
                siteCompPropVal.SiteComponentPropertyID = sPropID;
                siteCompPropVal.Direction = "1";
                siteCompPropVal.Derivation = "4";
                siteCompPropVal.IsEditable = true;
                siteCompPropVal.ReadOnlyAccess = false;

                BELLATORModel.PropertyValuesObj.Add(siteCompPropVal);
                if (siteCompProp !=null)
                {
                    siteCompProp.Values.Add(siteCompPropVal);
                }
            }
            // The commit takes every pending change in PropertyValuesObj, not only those of this
            // property.
            _app.DBManagerObj.CommitCollection(BELLATORModel.PropertyValuesObj.GetChanges());
            BELLATORModel.PropertyValuesObj.RefreshCollection();
        }
        /// <param name="keyData"></param>
        /// <returns></returns>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Records a Delete key press before the grid handles it, so RecordDeleting can tell
            // key deletes from other deletes.
            if (keyData == Keys.Delete)
            {
                _isDeletePress = true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gridMasterPlantItems_RecordDeleting(object sender, Syncfusion.Grouping.RecordEventArgs e)
        {
            // Gates grid deletes. Only after a Delete key press is the user asked; the answer is
            // kept in _isRecordeDel and applies to every later RecordDeleting event until the next
            // prompt. A delete without a key press is cancelled while _isRecordeDel is false.
            if (_isDeletePress)
            {
                DialogResult iResult = Valnoria.Utils.MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_DELETE_RECORD", "SID_LABEL", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (iResult == DialogResult.Yes)
                {
                    if (e.Record.GetData().GetType() == typeof(BELLATORMasterProperty))
                    {
                        // The parameterless CheckForMapping returns false when a selected
                        // attribute has a historical mapping. The negation here therefore means a
                        // mapping was found, and the delete is cancelled.
                        bool isMapping = CheckForMapping();
                        if (!isMapping)
                        {
                            Valnoria.Utils.MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_MAPPING_EXISTS", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            e.Cancel = true;
                            _isDeletePress = false;
                            _isRecordeDel = false;
                            return;
                        }
                    }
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
                // A component still used by site components cannot be deleted. The message reports
                // how many use it, for example 3 site components, with the component name.
                if (e.Record.GetData().GetType() == typeof(BELLATORMasterComponent))
                {
                    Object componentInstance = e.Record.GetData();
                    string strComponentID = componentInstance.GetType().GetProperty("ID").GetValue(componentInstance, null).ToString();
                    string strComponentName = componentInstance.GetType().GetProperty("ComponentName").GetValue(componentInstance, null).ToString();
                    int iCount = BELLATORModel.SiteComponentsObj.FilterSiteComponentsByMasterComponentID(strComponentID).Count;
                    if (iCount > 0)
                    {
                        Valnoria.Utils.MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_DEL_MASTER_CONFIRM", "SID_LABEL",
                            new string[] { iCount.ToString(SymConverter.Culture), strComponentName }, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        e.Cancel = true;
                    }
                    else
                    {
                    }
                }
                // Deleting an attribute first removes its grouped properties from the shared
                // collection, last index first.
                if (e.Record.GetData().GetType() == typeof(BELLATORMasterProperty))
                {
                    NestedTable gridNestedTable = e.Record.NestedTables["GroupedProperties"];
                    for (int iCount = gridNestedTable.ChildTable.Records.Count - 1; iCount >= 0; iCount--)
                    {
                        Object objGroupProp = gridNestedTable.ChildTable.Records[iCount].GetData();
                        this._masterGroupedProperties.Remove(objGroupProp);
                    }
                }
            }
            else
            {
                e.Cancel = true;
                _isDeletePress = false;
            }
        }
        /// <param name="masterProp"></param>
        /// <returns></returns>
        private bool CheckForMapping(BELLATORMasterProperty masterProp)
        {

            // Returns true when the attribute has historical mappings, logging each one. Type 1
            // uses the simple-property check; every other type, null included, uses the general
            // one.
            ArrayList compositeMappingList = null;
            if (masterProp.Type == "1")
            {
                compositeMappingList = BELLATORModel.CheckForSimplePropertyMapping(masterProp);

            }
            else
            {
                compositeMappingList = BELLATORModel.CheckForMapping(masterProp);
            }

            if (compositeMappingList != null && compositeMappingList.Count > 0)
            {
                for (int iCount = 0; iCount < compositeMappingList.Count; iCount++)
                {
                    BELLATORHistPropCompPropMapping compPropMapping = compositeMappingList[iCount] as BELLATORHistPropCompPropMapping;
                    Logger.LogMessage(compPropMapping.ComponentPropertyName + "  Mapped With HistTag  " + compPropMapping.HistTag, Logger.Level.INFO);
                }
                return true;
            }
            return false;
        }
        private bool CheckForMapping()
        {
            // Collects the attributes in the selected row ranges of the innermost current table.
            // It returns false as soon as one has a historical mapping and true otherwise, the
            // opposite sense to the overload above. With no table or no selection, it returns
            // true.
            GridTable gNT = gridMasterPlantItems.Table.GetInnerMostCurrentElement().ParentTable as GridTable;
            BELLATORMasterProperties bellatorMasterPropertiesSelected = new BELLATORMasterProperties();
            if (gNT != null)
            {
                GridRangeInfoList gridRangeInfoList = gNT.TableModel.SelectedRanges;

                if (gridRangeInfoList.Count > 0)
                {
                    for (int iRange = 0; iRange < gridRangeInfoList.Count; iRange++)
                    {
                        GridRangeInfo gridRangeInfo = gridRangeInfoList[iRange];
                        int ibegin = gridRangeInfo.Top;
                        int iEnd = gridRangeInfo.Bottom;
                        for (int iCount = ibegin; iCount <= iEnd; iCount++)//loop per row
                        {
                            try
                            {
                                // A row whose display element cannot be read is logged and
                                // skipped.
                                BELLATORMasterProperty bellatorMastProp = (gNT.TableModel.GetDisplayElementAt(iCount).GetData()) as BELLATORMasterProperty;
                                if (bellatorMastProp != null)
                                    bellatorMasterPropertiesSelected.Add(bellatorMastProp);
                            }
                            catch (Exception exp)
                            {
                                Logger.LogMessage(typeof(MasterPlantItems), "Delete Record :" + exp.Message, Logger.Level.ERROR);
                            }
                        }
                    }
                }
            }
            foreach (BELLATORMasterProperty item in bellatorMasterPropertiesSelected)
            {
                ArrayList compositeMappingList = null;
                if (item.Type == "1")
                {
                    compositeMappingList = BELLATORModel.CheckForSimplePropertyMapping(item);
                }
                else
                {
                    compositeMappingList = BELLATORModel.CheckForMapping(item);
                }

                if (compositeMappingList != null && compositeMappingList.Count > 0)
                {
                    for (int iCount = 0; iCount < compositeMappingList.Count; iCount++)
                    {
                        BELLATORHistPropCompPropMapping compPropMapping = compositeMappingList[iCount] as BELLATORHistPropCompPropMapping;
                        Logger.LogMessage(compPropMapping.ComponentPropertyName + "  Mapped With HistTag  " + compPropMapping.HistTag, Logger.Level.INFO);

                    }
                    return false;
                }
            }
            return true;
        }
        /// <param name="bellatorLookUpProperties"></param>
        public void AddToGroupGrid(BELLATORLookUpProperties bellatorLookUpProperties)
        {
            // Creates one group property per lookup property under the attribute at the innermost
            // current element; Direction, Derivation and ModeID come from the lookup's property
            // type. The attribute's ModeID is overwritten on each pass, so it ends with the last
            // lookup's value. An empty lookup collection adds nothing and leaves it unchanged.
            BELLATORMasterProperty masterProp = gridMasterPlantItems.TableControl.Table.GetInnerMostCurrentElement().GetData() as BELLATORMasterProperty;
            foreach (BELLATORLookUpProperty lookupProp in bellatorLookUpProperties)
            {                
                BELLATORPropertyType propType = this._bellatorPropertyTypes.getPropertyTypeForID(lookupProp.PropertyID);
                BELLATORGroupProperty bellatorGroupProps = new BELLATORGroupProperty();

                bellatorGroupProps.AttributeName = lookupProp.Name;
                bellatorGroupProps.AttributeDescription = lookupProp.Description;
                bellatorGroupProps.PropertyID = lookupProp.PropertyID;
                bellatorGroupProps.LookUpPropertiesID = lookupProp.LookUpPropertiesID;
                bellatorGroupProps.MasterPropertyID = masterProp.PropID;
                bellatorGroupProps.MasterPropertyUOMTypeID = masterProp.MasterPropertyUOMTypeID;
                bellatorGroupProps.Direction = propType.Direction;
                bellatorGroupProps.Derivation = propType.Derivation;
                bellatorGroupProps.ModeID = propType.ModeID;
                masterProp.ModeID = propType.ModeID;
                this._masterGroupedProperties.Add(bellatorGroupProps);
            }

        }

        private void ChildTableDescriptor_RecordExpanding(object sender, Syncfusion.Grouping.RecordEventArgs e)
        {                        
            // Cancelling expansion of Type 1 attributes keeps their grouped-properties level
            // hidden.
            if (e.Record.GetValue("Type") != null)
            {
                if (e.Record.GetValue("Type").ToString() == "1")
                {
                    e.Cancel = true;
                }
            }
        }
        #endregion

        #region# Others

        public void ClearSort()
        {
            SyncGridUtilities.ClearSort(this.gridMasterPlantItems);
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
            if (this.gridMasterPlantItems.TableControl.CurrentCell.IsActive)
            {
                GridGroupingPrint groupingPrint = new GridGroupingPrint();
                groupingPrint.PrintData(this.gridMasterPlantItems, true);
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
        #endregion

        /// <summary>
        /// A click on the aggregation-rule column of a non-aggregatable attribute clears any rule
        /// it has, deactivates the cell and cancels the click. Only positions inside nested tables
        /// are considered.
        /// </summary>
        private void gridMasterPlantItems_TableControlCellClick(object sender, GridTableControlCellClickEventArgs e)
        {
            
            GridTableModel gridTM = null;
            GridGroupingControl masterGridControl = sender as GridGroupingControl;
            if (masterGridControl.TableControl.Table.CurrentRecord == null)
            {
                Element element = masterGridControl.TableControl.Table.CurrentElement;
                GridNestedTable gNT = element as GridNestedTable;
                GridNestedTable gNT0 = gNT;
                GridTableDescriptor gridTD = null;
                while (null != gNT0 && null != gNT0.ChildTable)
                {
                    gNT = gNT0;
                    gNT0 = gNT.ChildTable.ParentTable.CurrentElement as GridNestedTable;
                    gridTD = gNT.ParentTable.ParentTableDescriptor;
                }

                if (null == gNT)
                    return;
                
                GridChildTable gchildTable = gNT.ChildTable;
                gridTM = gchildTable.ParentTable.TableModel;



                // Positions outside the cell area give -1 and are ignored.
                if (e.TableControl.CurrentCell.RowIndex == -1 || e.TableControl.CurrentCell.ColIndex == -1)
                    return;

                if (gridTM.GetColumnDescriptorAt(e.TableControl.CurrentCell.RowIndex, e.TableControl.CurrentCell.ColIndex) == null)
                    return;

                if (gridTM.GetColumnDescriptorAt(e.TableControl.CurrentCell.RowIndex, e.TableControl.CurrentCell.ColIndex).MappingName == "AggregationRule_Expression")
                {
                    bool isAggregatable = true;
                    try
                    {
                        // If the current record cannot be read as an attribute, the error is
                        // logged and the click goes through unchanged.
                        isAggregatable = ((BELLATORMasterProperty)(e.TableControl.Table.CurrentRecord).GetData()).IsAggregatable;
                    }
                    catch (Exception exp)
                    {
                        Logger.LogMessage(typeof(MasterPlantItems), "gridMasterPlantItems_TableControlCellClick :" + exp.Message, Logger.Level.ERROR);
                        return;
                    }
                    if (!isAggregatable)
                    {
                        string dispValue = ((BELLATORMasterProperty)(e.TableControl.Table.CurrentRecord).GetData()).AggregationRule;
                        if (dispValue != null && dispValue != "")
                        {
                            ((BELLATORMasterProperty)(e.TableControl.Table.CurrentRecord).GetData()).AggregationRule = null;
                        }
                        e.TableControl.CurrentCell.Deactivate(true);
                        e.Inner.Cancel = true;                        
                    }
                }
            }
        }

        /// <summary>
        /// Before a drop-down opens, applies the same aggregation-rule block as the click handler.
        /// It also refuses the UOM type and mode drop-downs for attributes whose Type is set and is
        /// not 1.
        /// </summary>
        private void gridMasterPlantItems_TableControlCurrentCellShowingDropDown(object sender, GridTableControlCurrentCellShowingDropDownEventArgs e)
        {
            
            GridTableModel gridTM = null;
            GridGroupingControl masterGridControl = sender as GridGroupingControl;
            // Filter bar drop-downs are never blocked.
            if(e.TableControl.CurrentCell.Renderer.CurrentStyle.CellType == "FilterBarCell")
                return ;

            if (masterGridControl.TableControl.Table.CurrentRecord == null)
            {
                Element element = masterGridControl.TableControl.Table.CurrentElement;
                GridNestedTable gNT = element as GridNestedTable;
                GridNestedTable gNT0 = gNT;
                GridTableDescriptor gridTD = null;
                while (null != gNT0 && null != gNT0.ChildTable)
                {
                    gNT = gNT0;
                    gNT0 = gNT.ChildTable.ParentTable.CurrentElement as GridNestedTable;
                    gridTD = gNT.ParentTable.ParentTableDescriptor;
                }

                if (null == gNT)
                    return;

                GridChildTable gchildTable = gNT.ChildTable;
                gridTM = gchildTable.ParentTable.TableModel;
                //Get the cell being edited
                int iColumnIndex = e.TableControl.CurrentCell.ColIndex;
                int iRowIndex = e.TableControl.CurrentCell.RowIndex;

                //Get the header text of the cell's column
                string headerText = gridTM.GetColumnDescriptorAt(iRowIndex, iColumnIndex).HeaderText;
                if (e.TableControl.CurrentCell.RowIndex == -1 || e.TableControl.CurrentCell.ColIndex == -1)
                    return;

                if (gridTM.GetColumnDescriptorAt(e.TableControl.CurrentCell.RowIndex, e.TableControl.CurrentCell.ColIndex) == null)
                    return;

                if (gridTM.GetColumnDescriptorAt(e.TableControl.CurrentCell.RowIndex, e.TableControl.CurrentCell.ColIndex).MappingName == "AggregationRule_Expression")
                {
                    
                     bool isAggregatable=true;
                    try
                    {
                        isAggregatable = ((BELLATORMasterProperty)(e.TableControl.Table.CurrentRecord).GetData()).IsAggregatable;
                    }
                    catch(Exception exp)
                    {
                        Logger.LogMessage(typeof(MasterPlantItems), "gridMasterPlantItems_TableControlCurrentCellShowingDropDown :" + exp.Message, Logger.Level.ERROR);
                        return;
                    }
                    if (!isAggregatable)
                    {
                        string dispValue =((BELLATORMasterProperty)(e.TableControl.Table.CurrentRecord).GetData()).AggregationRule;
                        if (dispValue != null&& dispValue !="")
                        {
                            ((BELLATORMasterProperty)(e.TableControl.Table.CurrentRecord).GetData()).AggregationRule = null;
                        }

                        e.TableControl.CurrentCell.Deactivate(true);
                        e.Inner.Cancel = true;
                    }
                }
                else
                {
                    if (headerText.StartsWith(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_UOM_TYPE")))
                    {
                        try
                        {
                            BELLATORMasterProperty bellatorMasterProp = gchildTable.ParentTable.CurrentRecord.GetData() as BELLATORMasterProperty;
                            // The second test reduces to Type not being null. An empty Type is
                            // therefore blocked, while a null Type lets the drop-down open.
                            if (bellatorMasterProp.Type != "1" && (bellatorMasterProp.Type != null||bellatorMasterProp.Type == string.Empty) )
                            {
                                Valnoria.Utils.MessageDispatcher.BELLATORMessagBox.ShowMessage(this,"SID_UOM_CHECK", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                e.Inner.Cancel = true;
                            }
                        }
                         catch(Exception exp)
                    {
                        Logger.LogMessage(typeof(MasterPlantItems), "gridMasterPlantItems_TableControlCurrentCellCloseDropDown :" + exp.Message, Logger.Level.ERROR);
                        return;
                    }
                    }
                    else if (headerText.StartsWith(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_MODES")))
                    {
                        try
                        {
                            BELLATORMasterProperty bellatorMasterProp = (e.TableControl.Table.CurrentRecord).GetData() as BELLATORMasterProperty;
                            // The same test applies to modes, with its own message.
                            if (bellatorMasterProp.Type != "1" && (bellatorMasterProp.Type != null || bellatorMasterProp.Type == string.Empty))
                            {
                                Valnoria.Utils.MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_MODECHANGE_RESTRICTED", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                e.Inner.Cancel = true;
                            }
                        }
                        catch (Exception exp)
                        {
                            Logger.LogMessage(typeof(MasterPlantItems), "gridMasterPlantItems_TableControlCurrentCellCloseDropDown :" + exp.Message, Logger.Level.ERROR);
                            return;
                        }
                    }
                }    
            }             
           
        }

        public void LeftColMovement()
        {
        }

        public void RightColMovement()
        {
        }

        public void PageSetup()
        {
            GridGroupingPrint groupingPrint = new GridGroupingPrint();
            groupingPrint.PageSetUp();
        }

        public void Undo()
        {
            // Rolls back grid changes, then reloads through this class's Refresh, so the grid is
            // rebuilt from the model collections.
            SyncGridUtilities.RollBackChanges(this.gridMasterPlantItems);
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
        /// For each site component built from the master component, finds its property for the
        /// deleted attribute and removes it from the shared collection. All of them are then
        /// deleted in one batch; nothing is sent when none exist.
        /// </summary>
        private void CascadeDeleteChanges(string masterCompID, string mastePropID)
        {
            BELLATORSiteComponents bellatorSiteComps = BELLATORModel.SiteComponentsObj.FilterSiteComponentsByMasterComponentID(masterCompID);
            BELLATORSiteComponentProperties bellatorSiteCompProps = new BELLATORSiteComponentProperties();
            foreach (BELLATORSiteComponent bellatorSiteComp in bellatorSiteComps)
            {
                BELLATORSiteComponentProperty siteCompProp = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromMasterPropertyID(bellatorSiteComp.SiteComponentID, mastePropID);
                if (siteCompProp != null)
                {
                    // The property is fetched again by ID, and only a property found there is
                    // removed and deleted.
                    BELLATORSiteComponentProperty siteCompPropTemp = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(siteCompProp.ID);
                    if (siteCompPropTemp != null)
                    {
                            BELLATORModel.SiteComponentPropertiesObj.Remove(siteCompPropTemp);
                            bellatorSiteCompProps.Add(siteCompPropTemp);
                    }
                }
            }
            if (bellatorSiteCompProps.Count > 0)
            {
                _app.DBManagerObj.ExecuteBatchDelete(bellatorSiteCompProps);
            }
        }

        /// <summary>
        /// A constant true, exposed for the host to read.
        /// </summary>
        public bool PerformDirtyChk
        {
            get
            {
                return true;
            }
        }
    }
}
