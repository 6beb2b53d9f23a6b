/*
 * Builds and drives the editable grids of a saved unified view. Components become rows, and each
 * property becomes a block of columns with one column per project mode. LoadPanel groups the
 * component and property search criteria by master component type. It creates one Syncfusion
 * GridControl per type, keeps each grid's GridControlManager in GridManagerHash, writes the
 * headers, and binds every data cell to its property value object through the manager's RowHeader
 * and ColHeader lists, whose positions map to grid rows from row 4 and columns from column 3. Cell
 * edits, pastes, deletions and context menu choices write back into those value objects, record
 * rollback snapshots in static tables, and add or remove override records in the model. The
 * parameterless Save commits changed values, while the named Save stores the layout, search items
 * and chosen display units so that a later LoadPanel with SearchQueryID set can restore them.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.DashBoardControlsLibrary;
using Valnoria.LightRidge.PEAdvisor.IOScreen;
using Valnoria.LightRidge.PEAdvisor.GridUtilities;
using Valnoria.LightRidge.PEAdvisor.DataStore;
using Valnoria.Utils.HeaderDispatcher;

using Valnoria.Utils;
using Valnoria.Utils.MessageDispatcher;
using Valnoria.Utils.MessageLogger;
using Valnoria.Globals.Enums;

using System.Data.SqlClient;


using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Syncfusion.Drawing;
using System.Collections.Generic;

using System.Linq;


using Valnoria.LightRidge.PEAdvisor.UserControls;

using CrypKey;

namespace Valnoria.LightRidge.PEAdvisor.CommonViews
{
	/// <summary>
	/// This grid control displays the input property values in a model based Syncfusion grid.
	/// Accompanied with this class is the ModelBase class which implements the GridModel class for 
	/// the Syncfusion Control.
	/// </summary>
    public class GridTransposedSavedViewController : IUnifiedGridFactory
    {
        /// <summary>
        /// Application object read from the AppDomain slot in the constructor. Every database read
        /// and commit, binding swap, rollback list and override point update in this class goes
        /// through it, so it must be available before any grid is built.
        /// </summary>
        private BELLATORApp _bellatorApp;
        /// <summary>
        /// Static backing field of RemoveOverride, so one flag is shared by every controller
        /// instance in the AppDomain.
        /// </summary>
        private static bool _removeOverride = false;
        /// <summary>
        /// Static list of edited non-qualifier value objects, filled by ProcessRollBackforPV. An
        /// object edited again is removed and re-added, so it appears once and at the end.
        /// </summary>
        private static BELLATORSiteComponentPropertyValues _rollBackPropertyValues = new BELLATORSiteComponentPropertyValues();
        /// <summary>
        /// Static scratch list that both rollback methods clear and refill with a seven-entry
        /// snapshot of the value being edited. The order is: stored value, actual value, error
        /// code, fore color, underline flag, trusted state, override state.
        /// </summary>
        private static ArrayList _arrRollBakcsettings = new ArrayList();
        /// <summary>
        /// Static map from an edited value object to its snapshot list. changePropertyValue clears
        /// it before every edit, so it holds at most the entry for the latest non-qualifier edit.
        /// </summary>
        public static Hashtable _rollBackSettingsHash = new Hashtable();
        /// <summary>
        /// Qualifier-value counterpart of _rollBackSettingsHash, filled by ProcessRollBackforQV and
        /// cleared together with it in changePropertyValue.
        /// </summary>
        private static Hashtable _rollBackQVSettingsHash = new Hashtable();
        private static ArrayList _arrRollBackSettingsQVs = new ArrayList();
        /// <summary>
        /// Static list of edited qualifier value objects, kept with the same remove-then-add
        /// ordering as the property value list.
        /// </summary>
        private static BELLATORSiteGroupPropertyQualifierValues _rollBackQVa = new BELLATORSiteGroupPropertyQualifierValues();

        /// <summary>
        /// Maps each GridControl made by LoadPanel to its GridControlManager. Every event handler
        /// finds its manager here from the sender, and most of them do nothing when the grid is not
        /// a key.
        /// </summary>
        private Hashtable _gridManagerHash = new Hashtable();

        /// <summary>
        /// Rows 0 to 2 (painted title, property names, mode names) and columns 0 to 1 (row header,
        /// component names) stay fixed while the data area scrolls.
        /// </summary>
        private const int FREEZE_ROW_START = 0;
        private const int FREEZE_ROW_END = 2;
        private const int FREEZE_COL_START = 0;
        private const int FREEZE_COL_END = 1;
        /// <summary>
        /// Single-bit flags tested against a value's error code in ProcessMenuItems to tick the
        /// matching confidence menu item. Because each constant is one bit, an error code of 20480
        /// (16384 + 4096) passes both the least and the default test.
        /// </summary>
        private const int LEAST_CONFIDENT_ERROR_CODE = 16384;
        private const int DEFAULT_CONFIDENT_ERROR_CODE = 4096;
        private const int MOST_CONFIDENT_ERROR_CODE = 8192;
        /// <summary>
        /// Layout used throughout. Row 0 holds the painted title, row 1 the property names and
        /// plant item heading, row 2 the mode names, row 3 the UOM combos, and data starts at row
        /// 4. Column 1 holds component names, column 2 the row labels, and data starts at column 3.
        /// RowHeader index is row minus 4 and ColHeader index is column minus 3, so cell (6, 5)
        /// reads RowHeader[2] and ColHeader[2].
        /// </summary>
        private int COMPONENT_ROW = 1;
        private int COMPONENT_COL = 1;
        private int MODES_ROW = 2;
        private int PROPERTIES_ROW = 1;
        private int PROPERTIES_COL = 2;
        private int HEADER_ROW = 0;
        private int HEADER_COL = 1;
        private int DATA_ROW_START = 4;
        private int DATA_COL_START = 3;
        private int COL_SPAN = 5;
        private int UOM_COL = 2;
        private int UOM_ROW = 3;
        /// <summary>
        /// Backing field of SearchQueryID. When it is set, LoadPanel restores the saved grid layout
        /// and CreateXAxis restores saved display units per column.
        /// </summary>
        private string _searchCriteriaID;

        /// <summary>
        /// One panel per grid, in creation order. It is handed to GridPersistanceUtil when layout
        /// is loaded or saved, and LoadPanel appends to it without clearing it first.
        /// </summary>
        ArrayList _pnlCollection = new ArrayList();

        SearchCriteria _searchCriteria = new SearchCriteria();

        /// <summary>
        /// Holds the user settings XML and the three row and three column move lists that the move
        /// handlers append to, so a saved layout can carry the user's moves.
        /// </summary>
        GridPersistanceUtil _gridPersistance = new GridPersistanceUtil();

        BELLATORSearchCriteriaUserSpecificUIUOMs _searchCriteriaUserSpecficUIUOMs =
            new BELLATORSearchCriteriaUserSpecificUIUOMs();

        /// <summary>
        /// The trend and record dialogs are built once per controller, with opposite constructor
        /// flags, and the same instances are shown again by every trendValue and recordValue call.
        /// </summary>
        SetRecordedTrendedForm trendForm = new SetRecordedTrendedForm(true);
        SetRecordedTrendedForm recordForm = new SetRecordedTrendedForm(false);

        public GridTransposedSavedViewController()
        {
            // The as-cast yields null when the slot holds no BELLATORApp. Every member that later
            // uses _bellatorApp, including registerGridEvents, would then throw.
            _bellatorApp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
        }

        private static string EscapeSql(string value)
        {
            // Doubles each apostrophe so a value can sit inside the single-quoted literals of the
            // WHERE clauses built in this class; for example, it's becomes it''s. Null is returned
            // as null, which string concatenation turns into an empty literal ''.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// This method splits the entire grid model into multiple grids. This is used when we have more 
        /// than one type of Objects being viewed in a model. All the Site Component property values have 
        /// the type SiteComponentPropertyValue, but still they are split into multiple panels based on the
        /// MasterComponenttype. This method coordinates this splitting behavior.
        /// We use a HashTable to bin the two categories SearchCriteria Collection- 1. Values(Y axis) and 
        /// 2. AttributesDefinition(X axis)
        /// 
        /// </summary>
        /// <param name="arrXCollection"></param>
        /// <param name="arrYCollection"></param>
        /// <returns></returns>
        public Panel LoadPanel(ArrayList arrXCollection, ArrayList arrYCollection)
        {
            // Builds one grid per master component type and returns a fill-docked panel that
            // stacks them. Each grid has components as rows and property-by-mode blocks as
            // columns, and is restored from the saved view when SearchQueryID is set.
            int rowCount;
            BELLATORSiteComponents siteComponents = new BELLATORSiteComponents();
            BELLATORAggregates aggregates = new BELLATORAggregates();
            // The first argument carries the component criteria (site components or aggregates)
            // and the second the property criteria. SplitComponent pairs them by master component
            // type, so [k, 0] lists one type's components (the rows) and [k, 1] that type's
            // properties (the columns).
            object[,] arrSplit = SplitComponent(arrXCollection, arrYCollection, out rowCount);
            Panel pnlMain = new Panel();

            #region "Bind Tree: Bind each tab"
            // rowCount is the number of component types found, so exactly one panel and one grid
            // are made per type. A rowCount of zero returns an empty panel.
            for (int count = 0; count < rowCount; count++)
            {
                ArrayList arrY = new ArrayList();
                ArrayList arrX = new ArrayList();

                // [k, 1] is null when no property criteria share the type. The empty list kept in
                // that case gives the grid no data columns, only the two heading columns.
                if (arrSplit[count, 0] != null)
                {
                    arrY = arrSplit[count, 0] as ArrayList;
                }
                if (arrSplit[count, 1] != null)
                {
                    arrX = arrSplit[count, 1] as ArrayList;
                }

                GridControl gridControlInstance = new GridControl();
                gridControlInstance.Dock = DockStyle.Fill;

                // Each panel docks to the top of pnlMain, so the grids stack vertically in the
                // order their types came out of the hash table.
                Panel pnl = new Panel();
                pnl.Dock = DockStyle.Top;
                pnl.Controls.Add(gridControlInstance);
                _pnlCollection.Add(pnl);

                pnlMain.Controls.Add(pnl);

                // Base styles are set before the grid is sized so new rows and columns pick them
                // up.
                InitializeGrid(gridControlInstance);

                // Three rows precede the data and RowCount is the last row index, so 5 components
                // give RowCount 8 with data rows 4 to 8. Likewise 2 properties across 3 modes give
                // ColCount 8 with data columns 3 to 8.
                gridControlInstance.RowCount = arrY.Count + 3;
                gridControlInstance.ColCount = arrX.Count * BELLATORModel.ProjectModes.Count + 2;
                gridControlInstance.Rows.FreezeRange(FREEZE_ROW_START, FREEZE_ROW_END);
                gridControlInstance.Cols.FreezeRange(FREEZE_COL_START, FREEZE_COL_END);
            

                // The manager keeps the criteria lists and, once CreateXAxis and CreateYAxis run,
                // the RowHeader and ColHeader lists that turn a grid position into a value lookup.
                // It is hashed by grid so handlers can find it from the sender.
                GridControlManager gridManager = new GridControlManager();
                gridManager.RowList = arrY;
                gridManager.ColList = arrX;
                GridManagerHash.Add(gridControlInstance, gridManager);


                // Binding calls and value color changes come back into this controller, which
                // rewrites the affected cell.
                gridManager.BindingManager.BindingCalled +=
                    new BELLATORBindingManager.BindingCallDel(bindingManager_BindingCalled);
                gridManager.ForeColorChanged +=
                    new GridControlManager.ForeColorChangesDel(gridManager_ForeColorChanged);
                gridManager.BackColorChanged +=
                    new GridControlManager.BackColorChangesDel(gridManager_BackColorChanged);
                // Handlers are attached once per new grid. Calling this twice on the same grid
                // would attach every handler except ReconnectCompleted twice.
                registerGridEvents(gridControlInstance);

                // Painting is suspended while headers and values are written; EndUpdate(true) at
                // the end of the loop repaints.
                gridControlInstance.ResetVolatileData();
                gridControlInstance.BeginUpdate();
                // Both header lists must be empty before the axis builders append to them, because
                // list positions are treated as cell positions.
                ClearHeaders(gridManager);

                // Columns are built before rows, and both before any binding or the simulated
                // click, because those steps index into both header lists.
                CreateXAxis(gridControlInstance, gridManager, arrX);
                CreateYAxis(gridControlInstance, gridManager, arrY);

                //inititally we want the first component's properties and values grid to be displayed,hence cell 1,1 is clicked.
                gridControlInstance.RaiseCellClick(COMPONENT_COL, COMPONENT_ROW, new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 1));
                // The simulated click on cell (1, 1) above reaches gridControlInstance_CellClick,
                // which sorts rows by component name and binds values. This call binds again
                // against the sorted RowHeader.
                InitializePropertyValues(gridControlInstance, gridManager);

                gridControlInstance.ResumeLayout();
                gridControlInstance.EndUpdate(true);
            }
            #endregion
            pnlMain.Dock = DockStyle.Fill;

            // A saved view is restored only after every grid exists, so the stored layout is
            // applied to the whole panel list at once. SearchQueryID therefore has to be set
            // before LoadPanel is called.
            if (SearchQueryID != null)
            {
                BELLATORUnifiedViewSearchCrtiteria crit = new BELLATORUnifiedViewSearchCrtiteria();
                // Loads the saved view record by its ID, then the user settings record it points
                // to through UserSettingsID.
                _bellatorApp.DBManagerObj.PopulateObject(crit, typeof(BELLATORUnifiedViewSearchCrtiteria), " WHERE ID='"
                    + EscapeSql(SearchQueryID) + "'");
                if (crit != null)
                {
                    String Qid = crit.UserSettingsID;
                    if (Qid != null)
                    {
                        BELLATORUserSetting crits = new BELLATORUserSetting();

                        _bellatorApp.DBManagerObj.PopulateObject(crits, typeof(BELLATORUserSetting), " WHERE ID='"
                            + EscapeSql(Qid) + "'");
                        if (Qid != null)
                        {
                            // The stored settings bytes become the persistence XML, and
                            // LoadGridSettings applies them to every panel in _pnlCollection.
                            _gridPersistance.SetBytesToUserSettingsXml(crits.UserSettings);
                            _gridPersistance.GridCollection = GetPanelCollection();
                            GridPersistance.LoadGridSettings(true, false);
                        }
                    }
                }
            }

            return pnlMain;
        }

        /// <summary>
        /// Returns the live panel list, not a copy. GridPersistanceUtil receives this same list, so
        /// panels added later also reach it.
        /// </summary>
        public ArrayList GetPanelCollection()
        {
            return _pnlCollection;
        }

        /// <summary>
        /// This method calls the overlaoded method which clears all the column and row headers.
        /// </summary>
        /// <param name="gridManager">The grid manager object containing the row and column header object represenations arranged in an Array List</param>
        private void ClearHeaders(GridControlManager gridManager)
        {
            // Only the position lists are emptied; the criteria lists and the GridManagerHash
            // entry stay as they were.
            gridManager.RowHeader.Clear();
            gridManager.ColHeader.Clear();
        }

        /// <summary>
        /// This function gets all the changes from the property values collection and commits to the database.
        /// It is called by "GridSimpleViewController" at the "Submit" clicked event. The data manager commits 
        /// all the data in one shot.
        /// </summary>
        public void Save()
        {
            BELLATORSiteComponentPropertyValues changedPropertyValues = BELLATORModel.PropertyValuesObj.GetChanges();
            BELLATORSiteGroupPropertyQualifierValues changedQualifierValues = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetChanges();
            BELLATOROverrides changedOverrides = BELLATORModel.ChildModel.Overrides.GetChanges();
            BELLATORGroupOverrides changedGroupOverrides = BELLATORModel.ChildModel.GroupOverrides.GetChanges();


            // The gate checks only property value and qualifier value changes. Override and group
            // override changes are committed inside this block, that is, when at least one of
            // those value changes exists.
            if (changedPropertyValues.Count > 0 || changedQualifierValues.Count > 0)
            {
                if (changedPropertyValues.Count > 0)
                {
                    // Each collection is committed and refreshed in turn, so if a later commit
                    // throws, the earlier collections are already written.
                    _bellatorApp.DBManagerObj.CommitCollection(changedPropertyValues);
                    BELLATORModel.PropertyValuesObj.RefreshCollection();
                }
                if (changedQualifierValues.Count > 0)
                {
                    _bellatorApp.DBManagerObj.CommitCollection(changedQualifierValues);
                    BELLATORModel.SiteGroupPropertyQualifierValuesObj.RefreshCollection();
                }
                if (changedOverrides.Count > 0)
                {
                    _bellatorApp.DBManagerObj.CommitCollection(changedOverrides);
                    BELLATORModel.ChildModel.Overrides.RefreshCollection();
                }
                if (changedGroupOverrides.Count > 0)
                {
                    _bellatorApp.DBManagerObj.CommitCollection(changedGroupOverrides);
                    BELLATORModel.ChildModel.GroupOverrides.RefreshCollection();
                }


                BELLATORMessagBox.ShowMessage("SID_SAVEDINFO", true);
            }
            else
            {
                // Message key shown when neither property values nor qualifier values changed.
                BELLATORMessagBox.ShowMessage("SID_NODATASAVED", true);
            }

        }


        public SearchCriteria SearchQuery
        {
            get { return _searchCriteria; }
            set { _searchCriteria = value; }
        }

        public void ClearAllBindings()
        {
            // After this, no model change reaches a cell until InitializePropertyValues binds that
            // grid again.
            IEnumerator myenum = GridManagerHash.GetEnumerator();
            while (myenum.MoveNext())
            {
                DictionaryEntry din = (DictionaryEntry)myenum.Current;
                GridControlManager gridControlManager = din.Value as GridControlManager;
                ClearBindings(gridControlManager);
            }
        }
        //This used to change UOM set
        public void ChangeUOMSet(string measSysID) {

            // Only the grid holding the active current cell is changed, and the loop stops after
            // it; with no active grid nothing happens.
            IDictionaryEnumerator enumerator = GridManagerHash.GetEnumerator();
            while (enumerator.MoveNext())
            {
                DictionaryEntry entry = (DictionaryEntry)enumerator.Current;
                GridControl gridControlInstance = (GridControl)entry.Key;
                GridControlManager gridControlManager = (GridControlManager)entry.Value;
                if (gridControlInstance.CurrentCell.IsActive)
                {
                    // Every data column from 3 to ColCount is visited, and ColHeader[i − 3] is its
                    // per-mode header. With ColCount 8 that is headers 0 to 5.
                    for (int i = DATA_COL_START; i <= gridControlInstance.ColCount; i++)
                    {
                        try
                        {
                            ArrayList arrayColHeader = gridControlManager.ColHeader;
                            CellHeader cellHeaderData =
                                arrayColHeader[i - DATA_COL_START] as CellHeader;
                            // The UOM type comes from the per-mode header set in CreateXAxis, and
                            // the new measurement system supplies the matching unit for that type.
                            string uomType = cellHeaderData.UOMTypeID;

                            string uomID = BELLATORModel.ChildModel.MeasSysDef.GetLocaleUOM(measSysID, uomType);
                            cellHeaderData.UIUOMId = uomID;
                            // UIUOMHash is keyed by the property-level header ID, so all mode
                            // columns of one property share one entry. The named Save later turns
                            // these entries into stored user units.
                            if (gridControlManager.UIUOMHash.ContainsKey(cellHeaderData.ID))
                            {
                                gridControlManager.UIUOMHash[cellHeaderData.ID] = uomID;
                            }
                            else
                            {
                                gridControlManager.UIUOMHash.Add(cellHeaderData.ID, uomID);
                            }

                            string uomName = BELLATORModel.ChildModel.GetUOMNameFromID(uomID);
                            // Every mode column of a property writes the same unit name into row
                            // 3, where the merged range shows it once.
                            gridControlInstance.Model[UOM_ROW, i].Text = uomName;
                        }
                        catch (Exception ex)
                        {
                            // A failing column is logged and skipped, so the remaining columns
                            // still change.
                            Logger.LogMessage(typeof(GridSimpleViewController), "Exception in changing UOMSet:- " + ex.Message, Logger.Level.ERROR);
                        }
                    }
                    // Values are rebound so each cell shows its value converted into the column's
                    // new UIUOMId.
                    InitializePropertyValues(gridControlInstance, gridControlManager);
                    break;
                }
            }


        }

        public void UnSubscribeReconnectCompleted()
        {
            // Removes the single ReconnectCompleted handler that registerGridEvents keeps
            // subscribed for this controller.
            _bellatorApp.ReconnectCompleted -=
                new EventHandler(_bellatorApp_ReconnectCompleted);

        }

        //This for clearing sort;
        public void ClearSort()
        {
            // Sort state is cleared by IOScreenUtilities for every grid in the table.
            IOScreenUtilities.ClearSort(GridManagerHash);

        }

        /// IMP Method
        /// <summary>
        /// This method is used to perform a seggregation between the Y and X axis hash tables. We iterate thorugh 
        /// the X axis which represents the Property definitions and seggregate them into further hash tables based on ObjectType.
        /// Since we want multiple grids in a tabbed view we split the X axis further into sub grids.
        /// </summary>
        /// <param name="arrXCollection">The X collection representing the Property definitions</param>
        /// <param name="arrYCollection">The Y collection representing the Property Values</param>
        /// <param name="rowCount"></param>
        /// <returns></returns>
        private object[,] SplitComponent(ArrayList arrXCollection, ArrayList arrYCollection, out int rowCount)
        {
            // hashSiteComponents bins component criteria and hashUnifiedAttributes bins property
            // criteria. Both are keyed by the master component type string.
            Hashtable hashSiteComponents = new Hashtable();
            Hashtable hashUnifiedAttributes = new Hashtable();
            rowCount = 0;
            #region "Properties Definitions Hash Table"
            // For each component criteria, every condition value is looked up as a component ID,
            // and the criteria is appended to that type's bin once per condition.
            for (int i = 0; i < arrXCollection.Count; i++)
            {
                ArrayList arrY = new ArrayList();

                SearchCriteria searchCriteria = arrXCollection[i] as SearchCriteria;
                ArrayList arrayConditions = searchCriteria.ArrListSearchCondition;
                for (int j = 0; j < arrayConditions.Count; j++)
                {
                    SearchCondition sc = arrayConditions[j] as SearchCondition;
                    // Site components bin under MasterComponentType and aggregates under
                    // EquipmentTypeID. A site component and an aggregate therefore share one grid
                    // when those two strings are equal.
                    if (searchCriteria.ObjType == typeof(BELLATORSiteComponent))
                    {
                        // here the component is got and the type of this component is got.
                        BELLATORSiteComponent siteComponent = BELLATORModel.SiteComponentsObj.GetSiteComponentByID(sc.Value);
                        string masterCompType = siteComponent.MasterComponentType;
                        if (!hashSiteComponents.ContainsKey(masterCompType))
                        {
                            arrY = new ArrayList();
                            arrY.Add(searchCriteria);
                            hashSiteComponents.Add(masterCompType, arrY);
                        }
                        else
                        {
                            arrY = hashSiteComponents[masterCompType] as ArrayList;
                            arrY.Add(searchCriteria);
                        }
                    }
                    else if (searchCriteria.ObjType == typeof(BELLATORAggregate))
                    {
                        // Aggregate criteria resolve their condition value through the aggregates
                        // collection rather than the site component collection.
                        BELLATORAggregate aggregate = BELLATORModel.AggregatesObj.GetAggregateFromID(sc.Value);
                        string masterCompType = aggregate.EquipmentTypeID;
                        if (!hashSiteComponents.ContainsKey(masterCompType))
                        {
                            arrY = new ArrayList();
                            arrY.Add(searchCriteria);
                            hashSiteComponents.Add(masterCompType, arrY);
                        }
                        else
                        {
                            arrY = hashSiteComponents[masterCompType] as ArrayList;
                            arrY.Add(searchCriteria);
                        }
                    }
                }
            }
            #endregion

            #region "Propertyvalues Hash Table"
            // Property criteria are binned by the type of component they belong to, and that type
            // is found differently for each ObjType.
            for (int i = 0; i < arrYCollection.Count; i++)
            {
                ArrayList arrX = new ArrayList();

                SearchCriteria searchCriteria = arrYCollection[i] as SearchCriteria;
                ArrayList arrayConditions = searchCriteria.ArrListSearchCondition;
                // The first condition value is tried as a master property ID. When that lookup
                // returns null, it is treated as a site component property ID, and the type comes
                // from the component that owns it.
                if (searchCriteria.ObjType == typeof(BELLATORSiteComponentPropertyValue))
                {
                    SearchCondition st = arrayConditions[0] as SearchCondition;
                    BELLATORMasterProperty masterCompProperty = BELLATORModel.MasterComponentPropertiesObj.GetMasterPropertyByID(st.Value);
                    string masterCompType = null;
                    if (masterCompProperty != null)
                    {
                        masterCompType = masterCompProperty.ComponentID;
                    }

                    else
                    {
                        BELLATORSiteComponentProperty siteComponentProperty =
                            BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(st.Value);
                        BELLATORSiteComponent siteComponent =
                            BELLATORModel.SiteComponentsObj.GetSiteComponentByID(siteComponentProperty.ComponentID);
                        masterCompType = siteComponent.MasterComponentType;

                    }
                    if (!hashUnifiedAttributes.ContainsKey(masterCompType))
                    {
                        arrX = new ArrayList();
                        arrX.Add(searchCriteria);
                        hashUnifiedAttributes.Add(masterCompType, arrX);
                    }
                    else
                    {
                        arrX = hashUnifiedAttributes[masterCompType] as ArrayList;
                        arrX.Add(searchCriteria);
                    }
                }
                // its coming against the Site_group_propertyqualifier.
                if (searchCriteria.ObjType == typeof(BELLATORSiteGroupPropertyQualifierValue))
                {
                    string masterProperty = null;


                    for (int j = 0; j < arrayConditions.Count; j++)
                    {
                        SearchCondition st = arrayConditions[j] as SearchCondition;
                        if (st.Name == "MasterPropID") masterProperty = st.Value;
                    }

                    BELLATORMasterProperty masterProp = BELLATORModel.MasterComponentPropertiesObj.GetMasterPropertyByID(masterProperty);
                    string masterCompType = masterProp.ComponentID;
                    // Grouped Hash Table

                    if (!hashUnifiedAttributes.ContainsKey(masterCompType))
                    {
                        arrX = new ArrayList();
                        arrX.Add(searchCriteria);
                        hashUnifiedAttributes.Add(masterCompType, arrX);
                    }
                    else
                    {
                        arrX = hashUnifiedAttributes[masterCompType] as ArrayList;
                        arrX.Add(searchCriteria);
                    }
                }

                // Aggregate property criteria follow the same order, master property first and
                // then the specific aggregate property, ending at the aggregate's EquipmentTypeID.
                if (searchCriteria.ObjType == typeof(BELLATORAggregatePropertyValue))
                {
                    SearchCondition st = arrayConditions[0] as SearchCondition;
                    BELLATORMasterProperty masterCompProperty = BELLATORModel.MasterComponentPropertiesObj.GetMasterPropertyByID(st.Value);
                    string masterCompType = null;
                    if (masterCompProperty != null)
                    {
                        masterCompType = masterCompProperty.ComponentID;
                    }
                    else
                    {

                        BELLATORAggregateProperty aggregateProperty =
                            BELLATORModel.AggregatePropertiesObj.GetAggregatePropFromID(st.Value);
                        BELLATORAggregate aggregate = BELLATORModel.AggregatesObj.GetAggregateFromID(aggregateProperty.AggregateID);
                        masterCompType = aggregate.EquipmentTypeID;

                    }
                    if (!hashUnifiedAttributes.ContainsKey(masterCompType))
                    {
                        arrX = new ArrayList();
                        arrX.Add(searchCriteria);
                        hashUnifiedAttributes.Add(masterCompType, arrX);
                    }
                    else
                    {
                        arrX = hashUnifiedAttributes[masterCompType] as ArrayList;
                        arrX.Add(searchCriteria);
                    }
                }
            }
            #endregion
            // There is one output row per component type, in the hash table's enumeration order
            // rather than input order.
            int rows = hashSiteComponents.Count;
            rowCount = rows;
            object[,] arrSplitCollection = new object[rows, 2];
            int k = 0;
            IDictionaryEnumerator myenumerator = hashSiteComponents.GetEnumerator();
            while (myenumerator.MoveNext())
            {
                DictionaryEntry din = (DictionaryEntry)myenumerator.Current;
                string masterComponentType = (string)din.Key;
                ArrayList arrY = din.Value as ArrayList;
                arrSplitCollection[k, 0] = arrY;
                // A type with components but no properties gets null here. A type with properties
                // but no components is dropped, since only component bins are enumerated. Example:
                // components A and B of type P and C of type V, with property X of type P and Y of
                // type W, give two rows, (A, B | X) and (C | null), and Y is not shown.
                ArrayList arrX = hashUnifiedAttributes[masterComponentType] as ArrayList;
                arrSplitCollection[k, 1] = arrX;
                k++;
            }

            return arrSplitCollection;
        }

        public void Print()
        {
            // Prints the first grid whose current cell is active; with no active grid nothing is
            // printed.
            IDictionaryEnumerator my_enum = GridManagerHash.GetEnumerator();
            while (my_enum.MoveNext())
            {
                DictionaryEntry din = (DictionaryEntry)my_enum.Current;
                GridControl gridControlInstance = (GridControl)din.Key;
                if (gridControlInstance.CurrentCell.IsActive)
                {
                    GridControlPrint gridPrint = new GridControlPrint();
                    gridPrint.PrintData(gridControlInstance, false);
                    break;
                }
            }
        }

        public void PrintPreview()
        {
            // Same search as Print, with the preview flag set so the print preview is shown
            // instead.
            IDictionaryEnumerator my_enum = GridManagerHash.GetEnumerator();
            while (my_enum.MoveNext())
            {
                DictionaryEntry din = (DictionaryEntry)my_enum.Current;
                GridControl gridControlInstance = (GridControl)din.Key;
                if (gridControlInstance.CurrentCell.IsActive)
                {
                    GridControlPrint gridPrint = new GridControlPrint();
                    gridPrint.PrintData(gridControlInstance, true);
                    break;
                }
            }
        }

        public GridControl Export()
        {
            // Returns the first grid with an active current cell, or null when there is none, so
            // callers must handle null.
            IDictionaryEnumerator my_enum = GridManagerHash.GetEnumerator();
            while (my_enum.MoveNext())
            {
                DictionaryEntry din = (DictionaryEntry)my_enum.Current;
                GridControl gridControlInstance = (GridControl)din.Key;
                if (gridControlInstance.CurrentCell.IsActive)
                {
                    return gridControlInstance;

                }
            }
            return null;
        }
        


        /// <summary>
        /// This method resiggers the appropriate event to the gridControl control. Care should be taken to
        /// unSubscribe all the events before the call to this method.
        /// </summary>
        /// <param name="gridControlInstance"></param>
        private void registerGridEvents(GridControl gridControlInstance)
        {
            // this method raises the event when a value is selected from the drop down.
            gridControlInstance.CurrentCellCloseDropDown +=
                new Syncfusion.Windows.Forms.PopupClosedEventHandler(gridControlInstance_CurrentCellCloseDropDown);
            // this event is inervened when a current cell is just leaving a cell.ie. calls validation method.
            gridControlInstance.CurrentCellValidating +=
                new CancelEventHandler(gridControlInstance_CurrentCellValidating);
            // this event gets raised when a cell is entered
            gridControlInstance.CurrentCellStartEditing +=
                new CancelEventHandler(gridControlInstance_CurrentCellStartEditing);

            // Registers the sort-indicator cell model that SortCol switches row 1 cells to. It is
            // added to each grid's own CellModels, so every new grid needs this call.
            gridControlInstance.CellModels.Add("ColumnHeaderCell", new GridSortColumnHeaderCellModel(gridControlInstance.Model));
            // A left click on cell (1, 1) is what triggers row sorting.
            gridControlInstance.CellClick +=
                new GridCellClickEventHandler(gridControlInstance_CellClick);

            // The move handlers keep the header lists aligned with grid positions and record each
            // move for the saved layout.
            gridControlInstance.RowsMoving +=
                new GridRangeMovingEventHandler(gridControlInstance_RowsMoving);
            gridControlInstance.RowsMoved +=
                new GridRangeMovedEventHandler(gridControlInstance_RowsMoved);
            gridControlInstance.ColsMoving +=
                new GridRangeMovingEventHandler(gridControlInstance_ColsMoving);
            gridControlInstance.SelectionChanged +=
                new GridSelectionChangedEventHandler(gridControlInstance_SelectionChanged);

            // KeyDown handles the Delete key over a selection of value cells.
            gridControlInstance.KeyDown += new KeyEventHandler(gridControlInstance_KeyDown);
            gridControlInstance.Paint += new PaintEventHandler(gridControlInstance_Paint);
            // Paste is hooked on the model, so pasted text is written through changePropertyValue
            // into the value objects rather than only into cell text.
            gridControlInstance.Model.ClipboardPaste += new GridCutPasteEventHandler(Model_ClipboardPaste);
            // An earlier subscription is removed first, so one subscription serves all grids and
            // UnSubscribeReconnectCompleted removes it. Each handler call refreshes every grid in the table.
            _bellatorApp.ReconnectCompleted -= new EventHandler(_bellatorApp_ReconnectCompleted);
            _bellatorApp.ReconnectCompleted += new EventHandler(_bellatorApp_ReconnectCompleted);

            // Accepting a value marks the hosting form as changed.
            gridControlInstance.CurrentCellAcceptedChanges += new CancelEventHandler(gridControlInstance_CurrentCellAcceptedChanges);
            // The menu starts empty; contMenu_Popup rebuilds its items from the current cell every
            // time it opens.
            ContextMenu contMenu = new ContextMenu();
            gridControlInstance.ContextMenu = contMenu;
            contMenu.Popup += new EventHandler(contMenu_Popup);
        }

        /// <summary>
        /// This central method intializes all the properties of the grid control instance and sets aesthetic properties
        /// to the grid control instance.
        /// </summary>
        /// <param name="gridControlInstance"></param>
        public static void InitializeGrid(GridControl gridControlInstance)
        {
            // We are setting the color of the column header to a distinguised blue 
            gridControlInstance.BaseStylesMap["Column Header"].StyleInfo.BackColor = Color.DarkBlue;
            // Column header cells draw in the caption text color on dark blue, and are static and
            // read-only.
            gridControlInstance.BaseStylesMap["Column Header"].StyleInfo.TextColor = SystemColors.ActiveCaptionText;

            gridControlInstance.BaseStylesMap["Column Header"].StyleInfo.CellType = "Static";
            gridControlInstance.BaseStylesMap["Column Header"].StyleInfo.ReadOnly = true;
            // Row header cells are light gray with a solid right border.
            gridControlInstance.BaseStylesMap["Row Header"].StyleInfo.BackColor = Color.FromArgb(192, 192, 192);
            // Row and column headers of the grid control instance are displayed
            gridControlInstance.Properties.RowHeaders = true;
            // Row headers are shown but not numbered, and column 0 is narrowed to 10 pixels below.
            gridControlInstance.NumberedRowHeaders = false;

            // Dragmove of rows is permitted 
            gridControlInstance.AllowDragSelectedRows = true;
            // We now specify the boarder type we want to use for the row header.
            gridControlInstance.BaseStylesMap["Row Header"].StyleInfo.Borders.Right =
                new GridBorder(GridBorderStyle.Solid, SystemColors.WindowFrame);
            // Column 0 is the row header column, kept as a thin strip.
            gridControlInstance.ColWidths.SetSize(0, 10);
            gridControlInstance.BaseStylesMap["Header"].StyleInfo.BackColor = Color.DarkBlue;         

            // Set the celltype of the row header 1 and row header 2
            gridControlInstance.ColStyles[1].CellType = "Static";
            // Rows 1 and 2 hold property and mode names, so they are static text rather than
            // editors.
            gridControlInstance.RowStyles[1].CellType = "Static";
            gridControlInstance.RowStyles[2].CellType = "Static";

            // Headers are made read only
            gridControlInstance.ColStyles[1].ReadOnly = true;
            // Rows 0 to 2 are read-only. Row 3 stays editable so its UOM combos can change, and
            // data rows are gated per value in gridControlInstance_CurrentCellStartEditing.
            gridControlInstance.RowStyles[0].ReadOnly = true;
            gridControlInstance.RowStyles[1].ReadOnly = true;
            gridControlInstance.RowStyles[2].ReadOnly = true;

            gridControlInstance.Model.Options.DefaultGridBorderStyle =
                Syncfusion.Windows.Forms.Grid.GridBorderStyle.Solid;
            gridControlInstance.Model.Options.ExcelLikeSelectionFrame = false;

            // The standard style wraps, autosizes and right-aligns text; data cells later override
            // the alignment to center.
            gridControlInstance.BaseStylesMap["Standard"].StyleInfo.WrapText = true;
            gridControlInstance.BaseStylesMap["Standard"].StyleInfo.Trimming = StringTrimming.None;
            gridControlInstance.BaseStylesMap["Standard"].StyleInfo.AutoSize = true;
            gridControlInstance.BaseStylesMap["Standard"].StyleInfo.HorizontalAlignment = GridHorizontalAlignment.Right;

            // A gray background and black grid lines frame the cells.
            gridControlInstance.Properties.BackgroundColor = Color.FromArgb(150, 150, 150);
            gridControlInstance.Properties.GridLineColor = Color.FromArgb(0, 0, 0);

            gridControlInstance.DefaultGridBorderStyle = GridBorderStyle.Solid;


            gridControlInstance.Properties.Buttons3D = false;
        }

        /// <summary>
        /// This method adds the Y-Axis for the Grid. The Y-Axis shows the properties. This method also sets the aesthetic properties
        /// of the grid control instance.
        /// </summary>
        /// <param name="gridControl">The grid control instance</param>
        /// <param name="gridControlManager">The grid manager object that contains all the arraylists corresponding the X and Y axis data</param>
        /// <param name="arrYCollection">The collection that has all the instances of actual Y axis data.</param>
        private void CreateYAxis(GridControl gridControl, GridControlManager gridControlManager, ArrayList arrYCollection)
        {
            // Writes the fixed heading cells, then one row per component criteria from row 4,
            // appending a CellHeader per row so that RowHeader[i] describes grid row i + 4.
            string equipTag = null;
            string compName = null;
            string plantUnit = null;
            string toolTipText = null;
            gridControl[COMPONENT_ROW, COMPONENT_COL].Text = IOSchemes.PLANT_ITEM_HEADER;
            // COMPONENT_ROW is 1 here, so this widens column 1, the component name column, to 300
            // pixels.
            gridControl.ColWidths.SetSize(COMPONENT_ROW, 300);
            gridControl[PROPERTIES_ROW, PROPERTIES_COL].Text = IOSchemes.ATTRIBUTE_HEADER_NAME;
            gridControl[PROPERTIES_ROW, PROPERTIES_COL].BackColor = IOSchemes.ATTRIBUTES_BACK_COLOR;
            // Rows 1 and 2 of column 2 and rows 1 to 3 of column 1 get heading colors, and row 3
            // of column 2 carries the UOM label.
            gridControl[PROPERTIES_ROW + 1, PROPERTIES_COL].BackColor = IOSchemes.ATTRIBUTES_BACK_COLOR;
            gridControl[COMPONENT_ROW, COMPONENT_COL].BackColor = IOSchemes.COMPONENT_BACK_COLOR;
            gridControl[COMPONENT_ROW + 1, COMPONENT_COL].BackColor = IOSchemes.COMPONENT_BACK_COLOR;
            gridControl[COMPONENT_ROW + 2, COMPONENT_COL].BackColor = IOSchemes.COMPONENT_BACK_COLOR;
            gridControl[UOM_ROW, UOM_COL].Text = IOSchemes.UOM_HEADER_NAME;
            gridControl[UOM_ROW, UOM_COL].BackColor = IOSchemes.UOM_BACK_COLOR;
           
            int rowSpace = DATA_ROW_START;
            // Only site component and aggregate criteria produce a row; rowSpace advances only
            // when a row is written, which keeps grid rows and RowHeader in step.
            for (int i = 0; i < arrYCollection.Count; i++)
            {
                SearchCriteria searchCriteria = arrYCollection[i] as SearchCriteria;
                ArrayList arrayConditions = searchCriteria.ArrListSearchCondition;

                // The first condition's value is the component or aggregate ID.
                SearchCondition siteCompCondition = arrayConditions[0] as SearchCondition;
                if (searchCriteria.ObjType == typeof(BELLATORSiteComponent))
                {
                    BELLATORSiteComponent siteComponent =
                        BELLATORModel.SiteComponentsObj.GetSiteComponentByID(siteCompCondition.Value);
                    gridControl.Model[rowSpace, COMPONENT_COL].Text = siteComponent.Name;
                    gridControl.Model[rowSpace, COMPONENT_COL].CellTipText = siteComponent.Description;
                    gridControl[rowSpace, COMPONENT_COL].BackColor = IOSchemes.COMPONENT_BACK_COLOR;
                    gridControl[rowSpace, COMPONENT_COL].HorizontalAlignment = GridHorizontalAlignment.Left;
                    gridControl[rowSpace, PROPERTIES_COL].BackColor = IOSchemes.ATTRIBUTES_BACK_COLOR;
                    equipTag = siteComponent.EquipmentTag;
                    compName = siteComponent.Name;
                    // The whole level collection is loaded from the database for each site
                    // component row, to find the name of its plant unit.
                    BELLATORLevels levelObjs = new BELLATORLevels();
                    _bellatorApp.DBManagerObj.PopulateCollection(levelObjs);
                    BELLATORLevel levelObj = new BELLATORLevel();
                    levelObj = levelObjs.getLevelByLevelID(siteComponent.PlantUnit);
                    plantUnit = levelObj.Name;
                    // The final tooltip is three labelled lines: plant item name, equipment tag
                    // and level name. It replaces the description set a few lines above.
                    toolTipText = BELLATORHeaderText.GetHeaderString("SID_PLANTITEM") + ": " + compName + "\n" +
                        BELLATORHeaderText.GetHeaderString("SID_EQUIPTAG") + ": " + equipTag + "\n" +
                        BELLATORHeaderText.GetHeaderString("SID_LEVEL") + ": " + plantUnit;
                    gridControl[rowSpace, COMPONENT_COL].CellTipText = toolTipText;
                    // HeaderText is rewritten for every row. All rows of one grid share a master
                    // type from SplitComponent, so the title painted in row 0 is that type's
                    // component name.
                    BELLATORMasterComponent masterComp =
                        BELLATORModel.Model.GetMasterComponentByID(siteComponent.MasterComponentType);
                    gridControl[HEADER_ROW, HEADER_COL].HorizontalAlignment = GridHorizontalAlignment.Left;
                    gridControlManager.HeaderText = masterComp.ComponentName;
                    // The row header keeps the criteria, used to find values, and the component
                    // ID, which HideComponents matches and the override and binding calls receive.
                    CellHeader cellHeaderRowHeader = new CellHeader();
                    cellHeaderRowHeader.SearchCriteriaObj = searchCriteria;
                    cellHeaderRowHeader.Name = siteComponent.Name;
                    cellHeaderRowHeader.ID = siteComponent.SiteComponentID;
                    gridControlManager.RowHeader.Add(cellHeaderRowHeader);
                    rowSpace++;
                }
                // when we have an aggregate.
                else if (searchCriteria.ObjType == typeof(BELLATORAggregate))
                {
                    BELLATORAggregate aggregate = BELLATORModel.AggregatesObj.GetAggregateFromID(siteCompCondition.Value);
                    // Aggregate rows show the name with an [AGG] marker and the description on a
                    // second line, in both text and tooltip.
                    gridControl.Model[rowSpace, COMPONENT_COL].Text = aggregate.Name + "[AGG]\n" + aggregate.Description;
                    gridControl[rowSpace, COMPONENT_COL].BackColor = IOSchemes.COMPONENT_BACK_COLOR;
                    gridControl[rowSpace, COMPONENT_COL].HorizontalAlignment = GridHorizontalAlignment.Left;
                    gridControl[rowSpace, COMPONENT_COL].CellTipText = aggregate.Name + "[AGG]\n" + aggregate.Description;
                    gridControl[rowSpace, PROPERTIES_COL].BackColor = IOSchemes.ATTRIBUTES_BACK_COLOR;
                    BELLATORMasterComponent masterComp = BELLATORModel.Model.GetMasterComponentByID(aggregate.EquipmentTypeID);
                    gridControl[HEADER_ROW, HEADER_COL].HorizontalAlignment = GridHorizontalAlignment.Left;
                    gridControlManager.HeaderText = masterComp.ComponentName;
                    CellHeader cellHeaderRowHeader = new CellHeader();
                    cellHeaderRowHeader.SearchCriteriaObj = searchCriteria;
                    cellHeaderRowHeader.Name = aggregate.Name;
                    // For aggregates the row header ID is the aggregate ID, so HideComponents and
                    // the override calls receive that ID in place of a site component ID.
                    cellHeaderRowHeader.ID = aggregate.AggregateID;
                    gridControlManager.RowHeader.Add(cellHeaderRowHeader);
                    rowSpace++;
                }
            }
        }

        /// <summary>
        /// This method gets called when a reconnect has occured.It redraws the grid identifying all the current cell properties.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _bellatorApp_ReconnectCompleted(object sender, EventArgs e)
        {
            // Each reconnect rebinds and redraws every grid in the table. One subscription serves
            // all of them, so this runs once per reconnect.
            IDictionaryEnumerator idictenum = GridManagerHash.GetEnumerator();
            while (idictenum.MoveNext())
            {
                GridControl gridControlInstance = (GridControl)idictenum.Key;
                GridControlManager gridControlManager = (GridControlManager)idictenum.Value;
                InitializePropertyValues(gridControlInstance, gridControlManager);

            }

        }

        /// <summary>
        /// This method creates tha X-Axis of the grid. The grid is created based on the attribute definition rows.
        /// There are conditions where we have a property defintion that is being represented by a qualifier that has a UOM custom type.
        /// In this case the data type and datatype mode are ignored. 
        /// </summary>
        /// <param name="gridControl"></param>
        /// <param name="gridControlManager"></param>
        /// <param name="arrXCollection"></param>
        private void CreateXAxis(GridControl gridControl, GridControlManager gridControlManager, ArrayList arrXCollection)
        {

            // colMove starts at column 3 and advances once per mode, so property k occupies
            // columns 3 + k × modes to 3 + k × modes + modes − 1. With 3 modes the second property
            // uses columns 6 to 8.
            int colMove = PROPERTIES_COL + 1;

            int projModeCount = BELLATORModel.ProjectModes.Count;
            for (int i = 0; i < arrXCollection.Count; i++)
            {
                SearchCriteria searchCriteria = arrXCollection[i] as SearchCriteria;
                // criType is the full type name, matched against the Type column of saved items in
                // the saved-view lookup below.
                string criType = searchCriteria.ObjType.ToString();
                string uomTypeID = null;
                string displayText = "";
                string newColID = null;
                string uiuomID = null;
                CellHeader cellHeader = new CellHeader();
                ArrayList arrayConditions = searchCriteria.ArrListSearchCondition;

                // for realtime properties
                SearchCondition searchCondition;
                // For site component property columns, the condition value is tried as a master
                // property ID and otherwise as a site component property ID.
                if (searchCriteria.ObjType == typeof(BELLATORSiteComponentPropertyValue))
                {
                    searchCondition = arrayConditions[0] as SearchCondition;
                    BELLATORMasterProperty masterProperty =
                        BELLATORModel.MasterComponentPropertiesObj.GetMasterPropertyByID(searchCondition.Value);
                    if (masterProperty != null)
                    {
                        // Row 1 is merged across the property's mode columns so the name appears
                        // once above them.
                        gridControl.CoveredRanges.Add(GridRangeInfo.Cells(PROPERTIES_ROW, colMove,
                                                                          PROPERTIES_ROW, colMove + projModeCount - 1));
                        gridControl.Model[PROPERTIES_ROW, colMove].Text = "[S] - " + masterProperty.Name;
                        gridControl.Model[PROPERTIES_ROW, colMove].CellTipText = "[S] - " + masterProperty.Name + "\n" +
                                                                                 masterProperty.Description;
                        gridControl.Model[PROPERTIES_ROW, colMove].TextAlign = GridTextAlign.Left;
                        // Master properties take their UOM type from the master definition and
                        // their display unit from the project's UI measurement system.
                        uomTypeID = masterProperty.MasterPropertyUOMTypeID;
                        gridControl.Model[PROPERTIES_ROW, colMove].WrapText = false; ;
                        string uomMeasSysID = BELLATORModel.ChildModel.BELLATORProjConfigObj.MeasurementSystemUserInterfaceID;
                        uiuomID = BELLATORModel.ChildModel.MeasSysDef.GetLocaleUOM(uomMeasSysID, uomTypeID);
                        displayText = "[S] - " + masterProperty.Name;
                        // The ID is the master property's PropID. The saved-view match,
                        // ChangedUIUOMDictionary and HideProperties all use this same string.
                        newColID = masterProperty.PropID;
                        cellHeader.Name = displayText;
                        cellHeader.ID = newColID;
                    }
                    else
                    {
                        gridControl.CoveredRanges.Add(GridRangeInfo.Cells(PROPERTIES_ROW, colMove,
                                                                          PROPERTIES_ROW, colMove + projModeCount - 1));
                        // Site-specific properties carry their own UOM type and display unit, and
                        // their ID is the site component property's ID.
                        BELLATORSiteComponentProperty siteCompProp =
                            BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(searchCondition.Value);
                        gridControl.Model[PROPERTIES_ROW, colMove].Text = "[S] - " + siteCompProp.Name;
                        gridControl.Model[PROPERTIES_ROW, colMove].CellTipText = "[S] - " + siteCompProp.Name;
                        gridControl.Model[PROPERTIES_ROW, colMove].CellTipText = "[S] - " + siteCompProp.Description;
                        gridControl.Model[PROPERTIES_ROW, colMove].TextAlign = GridTextAlign.Left;
                        gridControl.Model[PROPERTIES_ROW, colMove].WrapText = false; ;
                        uomTypeID = siteCompProp.UOMTypeID;
                        uiuomID = siteCompProp.UIUomID;
                        displayText = "[S] - " + siteCompProp.Name;
                        newColID = siteCompProp.ID;
                        cellHeader.Name = displayText;
                        cellHeader.ID = newColID;
                    }
                    gridControl.Model[PROPERTIES_ROW, colMove].HorizontalAlignment = GridHorizontalAlignment.Left;
                }
                // for grouped properties
                if (searchCriteria.ObjType == typeof(BELLATORSiteGroupPropertyQualifierValue))
                {

                    // Grouped property columns read three named conditions, and which of them are
                    // present decides the label and the ID format.
                    string lkupPropID = null;
                    string lkupQualID = null;
                    string masterProp = null;
                    for (int j = 0; j < arrayConditions.Count; j++)
                    {
                        searchCondition = arrayConditions[j] as SearchCondition;
                        if (searchCondition.Name == "LookUpPropertiesID") lkupPropID = searchCondition.Value;
                        if (searchCondition.Name == "LookUpQualifierID") lkupQualID = searchCondition.Value;
                        if (searchCondition.Name == "MasterPropID") masterProp = searchCondition.Value;
                    }
                    BELLATORLookUpProperty lookUpProp = BELLATORModel.LookUpProperties.getLookUpPropertyForLkupPropID(lkupPropID);
                    string qulifierOriginalName = null;
                    string dataType = null;
                    BELLATORPropertyType propType = null;
                    BELLATORMasterProperty masterProperty =
                        BELLATORModel.MasterComponentPropertiesObj.GetMasterPropertyByID(masterProp);
                    // The master property supplies the name and, through its property type, the
                    // data type text on the last label line.
                    if (masterProperty != null)
                    {
                        qulifierOriginalName = masterProperty.Name;
                        propType = BELLATORModel.ChildModel.PropertyTypes.getPropertyTypeForID(masterProperty.Type);
                        dataType = propType.PropertyType;
                    }
                    // With a lookup qualifier the column is labelled [GP] and its ID is
                    // qualifierID|lookUpPropertiesID|masterPropID. Without one it is labelled [DA]
                    // and its ID is masterPropID|lookUpPropertiesID. For example, qualifier Q1,
                    // lookup L2 and master M3 give Q1|L2|M3, or M3|L2 without a qualifier.
                    if (lkupQualID != null)
                    {
                        BELLATORLookUpQualifier lkupQualifier =
                            BELLATORModel.LookUpQualifiers.getLookUpQualifierForLkupQualifierID(lkupQualID);
                        if (lkupQualifier != null)
                        {
                            BELLATORQualifier qualifier =
                                BELLATORModel.Qualifiers.getQualifierObjectForQualifierID(lkupQualifier.QualifierID);

                            displayText = "[GP] - " + qulifierOriginalName + "\n" + qualifier.Name + "\n" +
                                lookUpProp.Name + "\n" + (dataType);
                            gridControl.CoveredRanges.Add(GridRangeInfo.Cells(PROPERTIES_ROW, colMove,
                                                                              PROPERTIES_ROW, colMove + projModeCount - 1));
                            gridControl.Model[PROPERTIES_ROW, colMove].Text = displayText;
                            gridControl.Model[PROPERTIES_ROW, colMove].CellTipText = displayText;
                            gridControl.Model[PROPERTIES_ROW, colMove].HorizontalAlignment =
                                GridHorizontalAlignment.Left;
                            gridControl.Model[PROPERTIES_ROW, colMove].TextAlign = GridTextAlign.Left;
                            gridControl.Model[PROPERTIES_ROW, colMove].WrapText = false; ;
                            // With a qualifier, the UOM type comes from the lookup qualifier
                            // rather than from the master property.
                            uomTypeID = lkupQualifier.UOMTypeID;
                            newColID = qualifier.QualifierID + "|" + lookUpProp.LookUpPropertiesID + "|" + masterProp;
                            cellHeader.Name = displayText;
                            cellHeader.ID = newColID;
                        }
                    }
                    else
                    {
                        displayText = "[DA] - " + qulifierOriginalName + "\n" + lookUpProp.Name + "\n" +
                        dataType;
                        gridControl.CoveredRanges.Add(GridRangeInfo.Cells(PROPERTIES_ROW, colMove,
                                                                          PROPERTIES_ROW, colMove + projModeCount - 1));
                        gridControl.Model[PROPERTIES_ROW, colMove].Text = displayText;
                        gridControl.Model[PROPERTIES_ROW, colMove].CellTipText = displayText;
                        gridControl.Model[PROPERTIES_ROW, colMove].HorizontalAlignment =
                            GridHorizontalAlignment.Left;
                        gridControl.Model[PROPERTIES_ROW, colMove].TextAlign = GridTextAlign.Left;
                        gridControl.Model[PROPERTIES_ROW, colMove].WrapText = false; ;
                        // Without a qualifier, the UOM type comes from the master property's
                        // property type.
                        uomTypeID = propType.UOMTypeID;
                        newColID = masterProp + "|" + lookUpProp.LookUpPropertiesID;
                        cellHeader.Name = displayText;
                        cellHeader.ID = newColID;
                    }

                }
                #region "Saved View"
                // When a saved view is open, a user-chosen display unit saved for this column
                // replaces uiuomID.
                if (SearchQueryID != null)
                {
                    BELLATORSearchCriteriaUserSpecificUIUOM condition = null;
                    BELLATORUnifiedViewSearchItemConditions conditions = new BELLATORUnifiedViewSearchItemConditions();
                    // All conditions of the saved view are loaded once per column, then grouped by
                    // item ID below.
                    _bellatorApp.DBManagerObj.PopulateCollection(conditions, " where SearchCriteriaID = '" + EscapeSql(SearchQueryID) + "'");
                    if (conditions != null && conditions.Count > 0)
                    {
                        string lkupPropID = null;
                        string lkupQualID = null;
                        string masterProp = null;
                        string propID = null;
                        string uniqueID = null;
                        string searchCriteriaID = conditions[0].SearchCriteriaID;
                        BELLATORUnifiedViewSearchItems items = new BELLATORUnifiedViewSearchItems();
                        BELLATORUnifiedViewSearchItemConditions itemConditions = new BELLATORUnifiedViewSearchItemConditions();
                        //We are getting the Conditions by pulling them from the criteriaID and the type SiteGroup. This
                        //is done to get the LookupPropertiesid and the lookupqualifierID.
                        _bellatorApp.DBManagerObj.PopulateCollection(items, " where SearchCriteriaID = '" + EscapeSql(searchCriteriaID) + "' and Type = '" + EscapeSql(criType) + "'");
                            
                        foreach (BELLATORUnifiedViewSearchItem item in items)
                        {

                            itemConditions = conditions.GetItemConditionsByItemID(item.ID);
                            // For grouped items, the saved conditions are reassembled into the
                            // same ID format as the column header and then compared with it.
                            if (item.Type == typeof(BELLATORSiteGroupPropertyQualifierValue).ToString())
                            {
                                foreach (BELLATORUnifiedViewSearchItemCondition itemCond in itemConditions)
                                {
                                    if (itemCond.Name == "LookUpPropertiesID") lkupPropID = itemCond.ConditionValue;
                                    if (itemCond.Name == "LookUpQualifierID") lkupQualID = itemCond.ConditionValue;
                                    if (itemCond.Name == "MasterPropID") masterProp = itemCond.ConditionValue;
                                }
                                BELLATORLookUpProperty lookUpProp = BELLATORModel.LookUpProperties.getLookUpPropertyForLkupPropID(lkupPropID);

                                if (lkupQualID != null && masterProp != null && lkupPropID != null)
                                {
                                    BELLATORLookUpQualifier lkupQualifier =
                                        BELLATORModel.LookUpQualifiers.getLookUpQualifierForLkupQualifierID(lkupQualID);
                                    if (lkupQualifier != null)
                                    {
                                        BELLATORQualifier qualifier =
                                            BELLATORModel.Qualifiers.getQualifierObjectForQualifierID(lkupQualifier.QualifierID);
                                        // Same qualifier|lookup|master format as the header ID
                                        // built above.
                                        uniqueID = qualifier.QualifierID + "|" + lookUpProp.LookUpPropertiesID + "|" + masterProp;
                                    }
                                }
                                else if (masterProp != null && lkupPropID != null)
                                {
                                    // Same master|lookup format as the header of a grouped column
                                    // without a qualifier.
                                    uniqueID = masterProp + "|" + lookUpProp.LookUpPropertiesID;
                                }
                                // On a match, the first user-specific UOM record whose PropertyID
                                // equals the saved item's ID is taken; a later matching item would
                                // replace it.
                                if (cellHeader.ID == uniqueID)
                                {
                                    BELLATORSearchCriteriaUserSpecificUIUOMs uomSpecificSVCColID = new BELLATORSearchCriteriaUserSpecificUIUOMs();
                                    _bellatorApp.DBManagerObj.PopulateCollection(uomSpecificSVCColID, " WHERE PropertyID = '" + EscapeSql(item.ID) + "'");
                                    foreach (BELLATORSearchCriteriaUserSpecificUIUOM uomSpecificSVCCol in uomSpecificSVCColID)
                                    {
                                        condition = uomSpecificSVCCol;
                                        break;
                                    }
                                }
                                // The three IDs are reset so values from one item cannot carry
                                // into the next item.
                                lkupPropID = null;
                                lkupQualID = null;
                                masterProp = null;


                            }
                            else if (item.Type == typeof(BELLATORSiteComponentPropertyValue).ToString())
                            {
                                // For site component property items, the SiteComponentPropertyID
                                // condition value is the ID compared with the header.
                                foreach (BELLATORUnifiedViewSearchItemCondition itemCond in itemConditions)
                                {
                                    if (itemCond.Name == "SiteComponentPropertyID") propID = itemCond.ConditionValue;                                      
                                    if (propID != null)
                                    {
                                        uniqueID = propID;
                                    }
                                    

                                }
                                if (cellHeader.ID == uniqueID)
                                {
                                    BELLATORSearchCriteriaUserSpecificUIUOMs uomSpecificSVCColID = new BELLATORSearchCriteriaUserSpecificUIUOMs();
                                    _bellatorApp.DBManagerObj.PopulateCollection(uomSpecificSVCColID, " WHERE PropertyID = '" + EscapeSql(item.ID) + "'");
                                    foreach (BELLATORSearchCriteriaUserSpecificUIUOM uomSpecificSVCCol in uomSpecificSVCColID)
                                    {
                                        condition = uomSpecificSVCCol;
                                        break;
                                    }
                                }
                                propID = null;
                            }
                        }
                    }

                    // Without a saved unit, uiuomID keeps the display unit worked out earlier for
                    // this property.
                    if (condition != null)
                    {
                        uiuomID = condition.UIUomID;
                    }
                }
                #endregion
                // ColHeaderCellList gets one CellHeader per property, while ColHeader below gets
                // one per property and mode.
                gridControlManager.ColHeaderCellList.Add(cellHeader);
                // Records this column's starting display unit under its header ID in the shared
                // dictionary keyed by GridSavedViewController. changePropertyValueForUOM updates
                // the entry and the named Save reads it.
                ChangedUIUOMDictionary.AddUOM(typeof(GridSavedViewController), cellHeader.ID, uiuomID);
                // Every unit of the column's UOM type feeds the combo in row 3.
                LRRUOMs uoms = BELLATORModel.ChildModel.GetUOMsFromUOMTypeID(uomTypeID);
                // uomsID is the unit that the application locale gives for this UOM type.
                string uomsID = BELLATORModel.ChildModel.MeasSysDef.GetLocaleUOM(_bellatorApp.AppLocaleID, uomTypeID);
                string uomsName = "";
                string uomsName2 = "";
                string uomsName1 = "";

                if (uomsID != null && uomsID.Trim() != "")
                {
                    uomsName = BELLATORModel.ChildModel.GetUOMNameFromID(uomsID);
                }
                if (uiuomID != null && uiuomID.Trim() != "")
                {

                    uomsName2 = BELLATORModel.ChildModel.GetUOMNameFromID(uiuomID);
                }
                // The UI unit is shown when it is set and differs from the locale unit; otherwise
                // the locale unit's name is shown. For example, locale unit 5 with UI unit 7 shows
                // unit 7's name, and a missing UI unit shows unit 5's name.
                if (uiuomID != null && uiuomID.Trim() != "" && uiuomID != uomsID)
                {
                    uomsName1 = uomsName2;
                }
                else
                {
                    uomsName1 = uomsName;
                }
                // Row 3 is merged across the mode columns and becomes a combo listing unit names
                // whose value is the unit ID. changePropertyValueForUOM reads that ID when the
                // cell validates.
                gridControl.CoveredRanges.Add(GridRangeInfo.Cells(UOM_ROW, colMove, UOM_ROW, colMove + projModeCount - 1));
                gridControl.Model[UOM_ROW, colMove].Text = uomsName1;
                gridControl.Model[UOM_ROW, colMove].CellType = "ComboBox";
                gridControl.Model[UOM_ROW, colMove].DataSource = uoms;
                uoms.SortColumn = "Name";
                //to sort in Ascending
                uoms.Sort();
                gridControl.Model[UOM_ROW, colMove].DisplayMember = "Name";
                gridControl.Model[UOM_ROW, colMove].ValueMember = "ID";
                gridControl.Model[UOM_ROW, colMove].HorizontalAlignment = GridHorizontalAlignment.Left;
                gridControl.Model[UOM_ROW, colMove].BackColor = IOSchemes.UOM_BACK_COLOR;
                gridControl[PROPERTIES_ROW, colMove].BackColor = IOSchemes.GRID_ROW_COLOR;
                gridControl[PROPERTIES_ROW, colMove].HorizontalAlignment = GridHorizontalAlignment.Left;
                gridControl[PROPERTIES_ROW, colMove].TextMargins.Left = 5;
                // One column is made per project mode, in ProjectModes order.
                // gridControlInstance_SelectionChanged relies on that order when it widens a
                // header selection to a full block.
                foreach (BELLATORMode mode in BELLATORModel.ProjectModes)
                {
                    gridControl.ColWidths.SetSize(colMove, IOSchemes.MODE_COL_SIZE);
                    gridControl[MODES_ROW, colMove].WrapText = false;
                    gridControl[MODES_ROW, colMove].AutoSize = true;
                    gridControl[MODES_ROW, colMove].Text = mode.ModeDisplayName;
                    gridControl[MODES_ROW, colMove].CellTipText = mode.ModeName;
                    gridControl[MODES_ROW, colMove].BackColor = IOSchemes.GetModeBackColor(mode.ModeId);
                    gridControl[MODES_ROW, colMove].TextColor = IOSchemes.GetModeTextColor(mode.ModeId);

                    // Each per-mode header copies the property's ID, label and units and adds its
                    // own ModeID. ColHeader[col − 3] is read by every value lookup, so mode k of
                    // property p sits at index p × modes + k.
                    CellHeader newcellHeader = new CellHeader();
                    newcellHeader.Name = displayText;
                    newcellHeader.ID = newColID;
                    newcellHeader.ModeID = mode.ModeId;
                    newcellHeader.UOMTypeID = uomTypeID;
                    newcellHeader.UOMId = uomsID;
                    newcellHeader.UIUOMId = uiuomID;
                    newcellHeader.UOMDisplayName = uomsName1;
                    newcellHeader.SearchCriteriaObj = searchCriteria;
                    gridControlManager.ColHeader.Add(newcellHeader);
                    colMove++;
                }

            }
        }

        /// <summary>
        /// It is used in initialization to populate the property values and also to refresh based on conditions.
        /// </summary>
        /// <param name="gridControl"></param>
        /// <param name="gridControlManager"></param>
        private void InitializePropertyValues(GridControl gridControl, GridControlManager gridControlManager)
        {
            // Existing bindings are removed first, because every cell is bound again below and
            // bindings would otherwise pile up.
            ClearBindings(gridControlManager);
            // Rows run from 4 to RowList.Count + 3 and columns from 3 to ColList.Count × modes +
            // 2, the same ranges LoadPanel sized the grid for.
            for (int count = DATA_ROW_START; count < gridControlManager.RowList.Count + DATA_ROW_START; count++)
            {

                for (int count1 = DATA_COL_START; count1 < (gridControlManager.ColList.Count * BELLATORModel.ProjectModes.Count) + DATA_COL_START; count1++)
                {
                    // Header lists are indexed by offset from the data origin, so they must
                    // already follow any sort or move when this runs.
                    CellHeader rowData = gridControlManager.RowHeader[count - DATA_ROW_START] as CellHeader;
                    CellHeader colData = gridControlManager.ColHeader[count1 - DATA_COL_START] as CellHeader;
                    string sUOMCol = colData.UIUOMId;
                    // The value object for this component, property and mode, or null when none
                    // exists.
                    object propValue = GetPropertyValueObject(rowData, colData);
                    if (propValue != null)
                    {
                        IPropertyValue iPropValue = propValue as IPropertyValue;
                        string oldUOM = iPropValue.GetUOMID();
                        string propertyID = iPropValue.GetPropertyID();
                        string modeID = iPropValue.GetModeID();
                        #region "EVV"
                        BELLATORSiteComponentPropertyValue spvTest = new BELLATORSiteComponentPropertyValue();
                        BELLATORAggregatePropertyValue saggTest = new BELLATORAggregatePropertyValue();
                        BELLATORSiteGroupPropertyQualifierValue groupTest = new BELLATORSiteGroupPropertyQualifierValue();
                        spvTest = null;
                        saggTest = null;
                        groupTest = null;

                        // The object is fetched again from its model collection by property and
                        // mode. The type test compares full type name strings, so any other
                        // runtime type, such as an aggregate grouped value, sets none of the three
                        // variables and its cell gets no binding or text here.
                        if (propValue.GetType().ToString() == "Valnoria.LightRidge.BusinessObjects.BELLATORSiteComponentPropertyValue")
                        {
                            BELLATORSiteComponentProperty scp = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(propertyID);
                            if (scp != null)
                            {
                                spvTest = BELLATORModel.PropertyValuesObj.GetPropValueBysiteCompAndModeID(propertyID, modeID);
                            }
                        }
                        else if (propValue.GetType().ToString() == "Valnoria.LightRidge.BusinessObjects.BELLATORAggregatePropertyValue")
                        {
                            BELLATORAggregateProperty aggProp = BELLATORModel.AggregatePropertiesObj.GetAggregatePropFromID(propertyID);
                            if (aggProp != null)
                            {
                                saggTest = BELLATORModel.AggregatePropertyValuesObj.GetAggregateValueObjectForPropertyMode((modeID), (propertyID));
                            }
                        }
                        else if (propValue.GetType().ToString() == "Valnoria.LightRidge.BusinessObjects.BELLATORSiteGroupPropertyQualifierValue")
                        {
                            // A qualifier value without a lookup qualifier is found by group
                            // property and mode alone; with one, its lookup property and qualifier
                            // are also used.
                            if (((BELLATORSiteGroupPropertyQualifierValue)propValue).LookUpQualifierID == null || ((BELLATORSiteGroupPropertyQualifierValue)propValue).LookUpQualifierID == "")
                            {
                                string siteGrpPropID = ((BELLATORSiteGroupPropertyQualifierValue)propValue).GroupPropertyID;
                                string strMode = ((BELLATORSiteGroupPropertyQualifierValue)propValue).ModeID;
                                groupTest = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetGroupQualifierValueFromGroupPropIDandModeID((siteGrpPropID), (strMode));
                            }
                            else
                            {
                                string siteGrpPropID = ((BELLATORSiteGroupPropertyQualifierValue)propValue).GroupPropertyID;
                                string lookupPropID = ((BELLATORSiteGroupPropertyQualifierValue)propValue).LookUpPropertiesID;
                                string lookupQualID = ((BELLATORSiteGroupPropertyQualifierValue)propValue).LookUpQualifierID;
                                string strMode = ((BELLATORSiteGroupPropertyQualifierValue)propValue).ModeID;
                                string qualID = ((BELLATORSiteGroupPropertyQualifierValue)propValue).QualifierID;
                                groupTest = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetQualifierValueObjectForPropertyMode(siteGrpPropID, lookupPropID, qualID,
                                    strMode);
                            }
                        }

                        // An editable cell whose column UOM type has IsEVV set, and is not listed
                        // in ConstantEVVs, becomes an auto-complete combo over that type's EVV
                        // list. The same test is repeated for each of the three value kinds.
                        if (spvTest != null)
                        {
                            if (spvTest.GetEditableState())
                            {
                                #region "EVV Condition 1"
                                string strUomTypeId = colData.UOMTypeID;

                                if (strUomTypeId != null && strUomTypeId.Trim() != "")
                                {
                                    LRRUOMType currUOM = BELLATORModel.ChildModel.UomTypes.GetUOMTypeObjectFromID((strUomTypeId));
                                    if (currUOM != null)
                                    {
                                        if (currUOM.IsEVV) //Set the Cell Type of IsEVV is True
                                        {
                                            if (!BELLATORModel.ChildModel.ConstantEVVs.ContainsKey(strUomTypeId))
                                            {
                                                LRREVVs evvList = BELLATORModel.ChildModel.GetEVVsFromUOMTypeID((strUomTypeId));
                                                gridControl.Model[count, count1].CellType = "ComboBox";
                                                gridControl.Model[count, count1].DataSource = evvList;
                                                gridControl.Model[count, count1].DisplayMember = "EVV";
                                                gridControl.Model[count, count1].ValueMember = "EVV";
                                                gridControl.Model[count, count1].DropDownStyle = GridDropDownStyle.AutoComplete;
                                            }
                                        }

                                    }
                                }
                                #endregion
                            }
                        }
                        else if (saggTest != null)
                        {
                            #region "EVV Condition 1"
                            if (saggTest.GetEditableState())
                            {
                                string strUomTypeId = colData.UOMTypeID;

                                if (strUomTypeId != null && strUomTypeId.Trim() != "")
                                {
                                    LRRUOMType currUOM = BELLATORModel.ChildModel.UomTypes.GetUOMTypeObjectFromID((strUomTypeId));
                                    if (currUOM != null)
                                    {
                                        if (currUOM.IsEVV) //Set the Cell Type of IsEVV is True
                                        {
                                            if (!BELLATORModel.ChildModel.ConstantEVVs.ContainsKey(strUomTypeId))
                                            {
                                                LRREVVs evvList = BELLATORModel.ChildModel.GetEVVsFromUOMTypeID((strUomTypeId));
                                                gridControl.Model[count, count1].CellType = "ComboBox";
                                                gridControl.Model[count, count1].DataSource = evvList;
                                                gridControl.Model[count, count1].DisplayMember = "EVV";
                                                gridControl.Model[count, count1].ValueMember = "EVV";
                                                gridControl.Model[count, count1].DropDownStyle = GridDropDownStyle.AutoComplete;
                                            }
                                        }

                                    }
                                }
                            }
                            #endregion
                        }
                        else if (groupTest != null)
                        {

                            #region "EVV Condition 1"
                            if (groupTest.GetEditableState())
                            {
                                string strUomTypeId = colData.UOMTypeID;

                                if (strUomTypeId != null && strUomTypeId.Trim() != "")
                                {
                                    LRRUOMType currUOM = BELLATORModel.ChildModel.UomTypes.GetUOMTypeObjectFromID((strUomTypeId));
                                    if (currUOM != null)
                                    {
                                        if (currUOM.IsEVV) //Set the Cell Type of IsEVV is True
                                        {
                                            if (!BELLATORModel.ChildModel.ConstantEVVs.ContainsKey(strUomTypeId))
                                            {
                                                LRREVVs evvList = BELLATORModel.ChildModel.GetEVVsFromUOMTypeID((strUomTypeId));
                                                gridControl.Model[count, count1].CellType = "ComboBox";
                                                gridControl.Model[count, count1].DataSource = evvList;
                                                gridControl.Model[count, count1].DisplayMember = "EVV";
                                                gridControl.Model[count, count1].ValueMember = "EVV";
                                                gridControl.Model[count, count1].DropDownStyle = GridDropDownStyle.AutoComplete;
                                            }
                                        }

                                    }
                                }
                            }
                            #endregion
                        }


                        #endregion
                        //binding the data semmantics happen here.
                        if (spvTest != null)
                        {
                            // The value's PropertyValue is bound to the cell text, and
                            // bindingManager_BindingCalled rewrites the cell whenever the binding
                            // fires.
                            gridControlManager.BindingManager.AddBinding(spvTest, "PropertyValue", gridControl.Model[count, count1], "Text");

                            //Here we associate the property objects with the Cell address, this is required while we are binding UOM changes.
                            if (!gridControlManager.PropValueCellAddress.ContainsKey(spvTest.GetID()))
                            {
                                gridControlManager.PropValueCellAddress.Add(spvTest.GetID(), new GridCellAddress(count, count1));
                                iPropValue.ForeColorChanged +=
                                    new EventHandler(gridControlManager.ForeColorChangedHandler);
                                iPropValue.BackColorChanged +=
                                    new EventHandler(gridControlManager.BackColorChangedHandler);
                            }
                            // Colors, border and underline come from the value object through
                            // SetColor.
                            SetColor(spvTest, gridControl.Model[count, count1]);
                            string actPropValue = spvTest.GetPropertyValue();
                            string displayPropValue = spvTest.GetActualPropertyValue();

                            // When the column shows a different unit than the stored one, the
                            // value is converted for display. A value stored in unit A, in a
                            // column showing unit B, is shown as its B equivalent.
                            if (sUOMCol != null && sUOMCol.Trim() != "" && sUOMCol != oldUOM)
                            {
                                actPropValue = spvTest.GetPropertyValueForUOM(oldUOM, sUOMCol, actPropValue);
                                displayPropValue = spvTest.GetPropertyValueForUOM(oldUOM, sUOMCol, displayPropValue);

                            }
                            // Values with no data type are treated as numbers and formatted with
                            // the application's number settings.
                            string dataType = iPropValue.GetDataType();
                            if (dataType == null || dataType.Trim() == "")
                            {
                                actPropValue = Utilities.FormatNumber(actPropValue, _bellatorApp);
                            }
                            gridControl.Model[count, count1].Text = actPropValue;
                            // The tooltip uses the same column unit as the cell text.
                            SetCellToolTipText(iPropValue, gridControl.Model[count, count1], colData.UIUOMId);
                            gridControl.Model[count, count1].HorizontalAlignment = GridHorizontalAlignment.Center;
                            gridControl.Model[count, count1].AutoSize = true;
                            gridControl.Model[count, count1].Trimming = StringTrimming.EllipsisCharacter;
                        }
                        else if (saggTest != null)
                        {
                            // Aggregate values go through the same binding, address, color,
                            // conversion and formatting steps as site component values.
                            gridControlManager.BindingManager.AddBinding(saggTest, "PropertyValue", gridControl.Model[count, count1], "Text");

                            if (!gridControlManager.PropValueCellAddress.ContainsKey(saggTest.GetID()))
                            {
                                gridControlManager.PropValueCellAddress.Add(saggTest.GetID(), new GridCellAddress(count, count1));
                                iPropValue.ForeColorChanged +=
                                    new EventHandler(gridControlManager.ForeColorChangedHandler);
                                iPropValue.BackColorChanged +=
                                    new EventHandler(gridControlManager.BackColorChangedHandler);
                            }
                            SetColor(saggTest, gridControl.Model[count, count1]);
                            string actPropValue = saggTest.GetPropertyValue();
                            string displayPropValue = saggTest.GetActualPropertyValue();

                            if (sUOMCol != null && sUOMCol.Trim() != "" && sUOMCol != oldUOM)
                            {
                                actPropValue = saggTest.GetPropertyValueForUOM(oldUOM, sUOMCol, actPropValue);
                                displayPropValue = saggTest.GetPropertyValueForUOM(oldUOM, sUOMCol, displayPropValue);

                            }
                            string dataType = iPropValue.GetDataType();
                            if (dataType == null || dataType.Trim() == "")
                            {
                                actPropValue = Utilities.FormatNumber(actPropValue, _bellatorApp);
                            }
                            gridControl.Model[count, count1].Text = actPropValue;
                            SetCellToolTipText(iPropValue, gridControl.Model[count, count1], colData.UIUOMId);
                            gridControl.Model[count, count1].HorizontalAlignment = GridHorizontalAlignment.Center;
                            gridControl.Model[count, count1].AutoSize = true;
                            gridControl.Model[count, count1].Trimming = StringTrimming.EllipsisCharacter;
                        }
                        else if(groupTest!=null)
                        {
                            // Qualifier values go through the same steps again.
                            gridControlManager.BindingManager.AddBinding(groupTest, "PropertyValue", gridControl.Model[count, count1], "Text");
                            if (!gridControlManager.PropValueCellAddress.ContainsKey(groupTest.GetID()))
                            {
                                gridControlManager.PropValueCellAddress.Add(groupTest.GetID(), new GridCellAddress(count, count1));
                                iPropValue.ForeColorChanged +=
                                    new EventHandler(gridControlManager.ForeColorChangedHandler);
                                iPropValue.BackColorChanged +=
                                    new EventHandler(gridControlManager.BackColorChangedHandler);
                            }
                            SetColor(groupTest, gridControl.Model[count, count1]);
                            string actPropValue = groupTest.GetPropertyValue();
                            string displayPropValue = groupTest.GetActualPropertyValue();

                            if (sUOMCol != null && sUOMCol.Trim() != "" && sUOMCol != oldUOM)
                            {
                                actPropValue = groupTest.GetPropertyValueForUOM(oldUOM, sUOMCol, actPropValue);
                                displayPropValue = groupTest.GetPropertyValueForUOM(oldUOM, sUOMCol, displayPropValue);

                            }
                            string dataType = iPropValue.GetDataType();
                            if (dataType == null || dataType.Trim() == "")
                            {
                                actPropValue = Utilities.FormatNumber(actPropValue, _bellatorApp);
                            }
                            gridControl.Model[count, count1].Text = actPropValue;
                            SetCellToolTipText(iPropValue, gridControl.Model[count, count1], colData.UIUOMId);
                            gridControl.Model[count, count1].HorizontalAlignment = GridHorizontalAlignment.Center;
                            gridControl.Model[count, count1].AutoSize = true;
                            gridControl.Model[count, count1].Trimming = StringTrimming.EllipsisCharacter;
                        }
                      
                       
                    }
                    else
                    {
                        // Cells with no value object get the plain row color and a thin border,
                        // and nothing is bound to them.
                        gridControl.Model[count, count1].BackColor = IOSchemes.GRID_ROW_COLOR;
                        gridControl.Model[count, count1].Borders.All = new 
                            GridBorder(GridBorderStyle.Solid, 
                            IOSchemes.GRID_PROPVALUE_LINE_COLOR, 
                            GridBorderWeight.Thin);
                    }
                }
            }
            // Column widths grow to fit the data area but never shrink.
            gridControl.ColWidths.ResizeToFit(GridRangeInfo.Cells(DATA_ROW_START, DATA_COL_START,
                gridControl.RowCount, gridControl.ColCount), GridResizeToFitOptions.NoShrinkSize);
        }
        /// <summary>
        /// This method uses the combination of the rowheader and colheader objects to obtain a BELLATORProperty value object out of the 
        /// Sitecomponent or Aggregate data collections.
        /// </summary>
        /// <param name="rowData"></param>
        /// <param name="colData"></param>
        /// <returns></returns>
        private object GetPropertyValueObject(CellHeader rowData, CellHeader colData)
        {
            // The row header's criteria names the component or aggregate, the column header's
            // criteria names the property, and the column's ModeID picks one value.
            SearchCriteria componentSearchCrit = rowData.SearchCriteriaObj;
            SearchCriteria propertySearchCrit = colData.SearchCriteriaObj;
            string modeID = colData.ModeID;
            ArrayList arrayComponentConditions = componentSearchCrit.ArrListSearchCondition;
            ArrayList arrayPropertyConditions = propertySearchCrit.ArrListSearchCondition;
            // The first condition of the component criteria holds the component or aggregate ID.
            SearchCondition compCondition = arrayComponentConditions[0] as SearchCondition;
            // Aggregate rows test each property condition's own ObjType, while site component rows
            // test the ObjType of the property criteria.
            if (componentSearchCrit.ObjType == typeof(BELLATORAggregate))
            {
                BELLATORAggregate aggregateObject = BELLATORModel.AggregatesObj.GetAggregateFromID(compCondition.Value);
                // this condition appears when you are having properties of an aggregate only.
                foreach (SearchCondition searchCondition in arrayPropertyConditions)
                {
                    if (searchCondition.ObjType == typeof(BELLATORAggregatePropertyValue))
                    {
                        BELLATORMasterProperty masterProperty =
                            BELLATORModel.MasterComponentPropertiesObj.GetMasterPropertyByID(searchCondition.Value);
                        BELLATORAggregateProperty aggregateProperty = null;
                        // A master property resolves through the aggregate's own copy of it;
                        // otherwise the condition value is looked up as an aggregate-specific
                        // property.
                        if (masterProperty != null) 
                        {
                            aggregateProperty = aggregateObject.GetPropertyFromMasterPropID(masterProperty.PropID);
                        }
                        else
                        {
                            object obj = BELLATORModel.GetPropertyObject(typeof(BELLATORAggregate), searchCondition.Value, aggregateObject.AggregateID);
                            if (obj != null)
                                aggregateProperty = obj as BELLATORAggregateProperty;
                        }
                        if (aggregateProperty != null)
                        {
                            
                            List<IPropertyValue> ProertyValuesDataList = BELLATORModel.AggregatePropertyValuesObj.GetPropValuesByPropID(aggregateProperty.ID);


                            // The first value in the property's list whose ModeID equals the
                            // column's mode is returned.
                            if (ProertyValuesDataList != null)
                            {
                                for (int i = 0; i < ProertyValuesDataList.Count; i++)
                                {
                                    BELLATORAggregatePropertyValue aggregateValueObject 
                                        = ProertyValuesDataList[i] as BELLATORAggregatePropertyValue;
                                    if (aggregateValueObject != null) 
                                    {
                                        if (aggregateValueObject.ModeID == modeID) 
                                        {
                                            return aggregateValueObject;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (searchCondition.ObjType == typeof(BELLATORAggregateGroupedPropertyValue))
                    {
                        // Grouped aggregate values need the aggregate property for the master
                        // property, its group property for the lookup property, the qualifier ID
                        // when a lookup qualifier is given (null otherwise), and the mode.
                        string lkupPropID = null;
                        string lkupQualID = null;
                        string masterProp = null;
                        for (int j = 0; j < arrayPropertyConditions.Count; j++)
                        {
                            SearchCondition sc = arrayPropertyConditions[j] as SearchCondition;
                            if (sc.Name == "LookUpPropertiesID") lkupPropID = sc.Value;
                            if (sc.Name == "LookUpQualifierID") lkupQualID = sc.Value;
                            if (sc.Name == "MasterPropID") masterProp = sc.Value;
                        }
                        BELLATORAggregateProperty aggregateProperty = BELLATORModel.AggregatePropertiesObj.GetAggregatePropFromMasterPropertyID(aggregateObject.AggregateID, masterProp);
                        if (aggregateProperty != null)
                        {
                            string grpPropID = BELLATORModel.AggregateGroupedPropertiesObj.GetAggregateGroupPropID(aggregateProperty.ID, lkupPropID);
                            BELLATORLookUpQualifier qualifier = null;
                            if (lkupQualID != null && lkupQualID.Trim() != "") qualifier = BELLATORModel.LookUpQualifiers.getLookUpQualifierForLkupQualifierID(lkupQualID);
                            string qualMasterPropId = qualifier == null ? null : qualifier.QualifierID;
                            BELLATORAggregateGroupedPropertyValue gvalues = BELLATORModel.AggregateGroupedPropertyValuesObj.GetGroupedValueObjectForPropertyMode(grpPropID,
                lkupPropID, qualMasterPropId, modeID);
                            if (gvalues != null)
                            {
                                return gvalues;
                            }
                        }
                    }


                }

                // Null when no condition yields a value for this mode.
                return null;
            }
            else
            {

                // Any row criteria that is not an aggregate is treated as a site component.
                BELLATORSiteComponent componentObject = BELLATORModel.SiteComponentsObj.GetSiteComponentByID(compCondition.Value);
                if (propertySearchCrit.ObjType == typeof(BELLATORSiteComponentPropertyValue))
                {
                    SearchCondition propCondition = arrayPropertyConditions[0] as SearchCondition;
                    BELLATORMasterProperty masterProperty =
                        BELLATORModel.MasterComponentPropertiesObj.GetMasterPropertyByID(propCondition.Value);
                    BELLATORSiteComponentProperty siteCompProperty = null;
                    // Same master-first, then specific-property lookup as for aggregates, against
                    // the site component.
                    if (masterProperty != null)
                    {
                        siteCompProperty = componentObject.GetPropertyFromMasterPropID(masterProperty.PropID);
                    }
                    else
                    {
                        object obj = BELLATORModel.GetPropertyObject(typeof(BELLATORSiteComponent), propCondition.Value, componentObject.SiteComponentID);
                        if (obj != null)
                            siteCompProperty = obj as BELLATORSiteComponentProperty;
                    }
                    if (siteCompProperty != null)
                    {

                        List<IPropertyValue> ProertyValuesDataList = BELLATORModel.PropertyValuesObj.GetPropValuesByPropID(siteCompProperty.ID);

                        if (ProertyValuesDataList != null)
                        {
                            for (int i = 0; i < ProertyValuesDataList.Count; i++)
                            {
                                BELLATORSiteComponentPropertyValue siteCompValueObject 
                                    = ProertyValuesDataList[i] as BELLATORSiteComponentPropertyValue;
                                if (siteCompValueObject != null) 
                                {
                                    if (siteCompValueObject.ModeID == modeID)
                                    {
                                        return siteCompValueObject;
                                    }
                                }
                            }
                        }
                    }
                }
                // This is used to provide the get the PropertyValue objectes for the grouped properties
                if (propertySearchCrit.ObjType == typeof(BELLATORSiteGroupPropertyQualifierValue))
                {
                    string lkupPropID = null;
                    string lkupQualID = null;
                    string masterProp = null;
                    for (int j = 0; j < arrayPropertyConditions.Count; j++)
                    {
                        SearchCondition sc = arrayPropertyConditions[j] as SearchCondition;
                        if (sc.Name == "LookUpPropertiesID") lkupPropID = sc.Value;
                        if (sc.Name == "LookUpQualifierID") lkupQualID = sc.Value;
                        if (sc.Name == "MasterPropID") masterProp = sc.Value;
                    }

                    // For grouped values, the chain runs from the site component's property for
                    // the master property, to its group property for the lookup property, to the
                    // value for the qualifier and mode.
                    BELLATORSiteComponentProperty siteCompProperty = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromMasterPropertyID(componentObject.SiteComponentID, masterProp);
                    if (siteCompProperty != null)
                    {
                        string grpPropID = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteGroupPropID(siteCompProperty.ID, lkupPropID);
                        BELLATORLookUpQualifier qualifier = null;
                        // A blank or missing lookup qualifier passes a null qualifier ID to the
                        // value lookup.
                        if (lkupQualID!=null && lkupQualID.Trim() != "") qualifier = BELLATORModel.LookUpQualifiers.getLookUpQualifierForLkupQualifierID(lkupQualID);
                        string qualMasterPropId=qualifier==null?null:qualifier.QualifierID;
                       BELLATORSiteGroupPropertyQualifierValue gvalues= BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetQualifierValueObjectForPropertyMode(grpPropID, 
                lkupPropID, qualMasterPropId, modeID);
                       if (gvalues != null)
                       {
                           return gvalues;
                       }
                    }                   
                }


                // Null when the property criteria type matches neither branch or no value exists
                // for this mode.
                return null;
            }
        }

        /// <summary>
        /// This method is called during refresh of the model initialization to refresh all the relevant 
        /// bindings for recreating a model and its associated grid.
        /// </summary>
        /// <param name="gridControlManager"></param>
        private void ClearBindings(GridControlManager gridControlManager)
        {
            // A manager without a binding manager is left alone.
            if (gridControlManager.BindingManager != null)
            {
                gridControlManager.BindingManager.RemoveBinding();
            }
        }

        /// <summary>
        /// This method sets up the cell specific aesthetic properties. This involves colors, border style and type of border.
        /// </summary>
        /// <param name="iPropValue"></param>
        /// <param name="gsInfo"></param>
        private void SetColor(IPropertyValue iPropValue, GridStyleInfo gsInfo)
        {
            // Back and text colors come from the value. A border thickness of 2 draws a thick top
            // and left edge in the value's border color; any other thickness draws a thin standard
            // border on all sides.
            gsInfo.BackColor = iPropValue.GetBackColor();
            gsInfo.TextColor = iPropValue.GetForeColor();
            Color borderColor = iPropValue.GetBorderColor();
            int thickness = iPropValue.GetBorderThickness();
            if (thickness == 2)
            {
                GridBorder boarder = new GridBorder(GridBorderStyle.Solid, borderColor, GridBorderWeight.Thick);
                gsInfo.Borders.Top = boarder;
                gsInfo.Borders.Left = boarder;
            }
            else
            {
                gsInfo.Borders.All = new GridBorder(GridBorderStyle.Solid,
                    IOSchemes.GRID_PROPVALUE_LINE_COLOR, GridBorderWeight.Thin);
            }
            // The underline flag comes from the value as well.
            gsInfo.Font.Underline = iPropValue.GetUnderLine();


        }

        /// <summary>
        /// This method is called when the user changes the UOM of a property directly from the UOM combo instead of modifing the property value as a whole.
        /// </summary>
        /// <param name="gridControl">The gridControl on which the change occured</param>
        /// <param name="gridControlManager">The grid manager object corresponding to the model that is bound to the grid control.</param>
        /// <param name="iRow">The current row index</param>
        /// <param name="iCol">The current col index</param>
        private void changePropertyValueForUOM(GridControl gridControl,
           GridControlManager gridControlManager,
           int iRow, int iCol)
        {
            // Despite its name, this holds the unit ID chosen in the row 3 combo, whose value
            // member is ID. It is an empty string when nothing is chosen.
            string oldUOMValue = (gridControl.CurrentCell.Renderer.ControlValue == null
             ? "" : (gridControl.CurrentCell.Renderer.ControlValue).ToString());
            // The merged range around the UOM cell spans that property's mode columns. A cell that
            // is not merged changes nothing.
            GridRangeInfo range = gridControl.CoveredRanges.FindRange(iRow, iCol);
            if (range != GridRangeInfo.Empty)
            {
                int leftCol = range.Left;
                int rightCol = range.Right;

                // For each of those columns and every data row, the stored value is converted from
                // its own unit to the chosen one for display only; the value object itself is not
                // written.
                for (int count1 = leftCol; count1 <= rightCol; count1++)
                {
                    // The row index runs to RowCount inclusive, which is the last data row.
                    for (int count = DATA_ROW_START; count <= gridControl.RowCount; count++)
                    {
                        CellHeader colData = gridControlManager.ColHeader[count1 - DATA_COL_START] as CellHeader;
                        CellHeader rowData = gridControlManager.RowHeader[count - DATA_ROW_START] as CellHeader;
                        object propValue = GetPropertyValueObject(rowData, colData);
                        if (propValue != null)
                        {

                            IPropertyValue iPropValue = propValue as IPropertyValue;
                            string oldUOM = iPropValue.GetUOMID();

                            string displayPropValue = iPropValue.GetActualPropertyValue();
                            displayPropValue = iPropValue.GetPropertyValueForUOM(oldUOM, oldUOMValue, displayPropValue);
                            gridControl.Model[count, count1].Text = displayPropValue;
                            SetCellToolTipText(iPropValue, gridControl.Model[count, count1], oldUOMValue);
                            // The header's display unit and name and the shared dictionary entry
                            // are updated only when a row has a value, and they are rewritten once
                            // per such row.
                            colData.UIUOMId = oldUOMValue;
                            colData.UOMDisplayName = BELLATORModel.ChildModel.GetUOMNameFromID(oldUOMValue);
                            ChangedUIUOMDictionary.AddUOM(typeof(GridSavedViewController), colData.ID, oldUOMValue);
                        }
                    }
                }
            }
        }


        private bool changePropertyValue(GridControl gridControl, GridControlManager gridControlManager, int iRow, int iCol)
        {
            // Edits from the grid pass no text, so the editor's current text is used.
            return changePropertyValue(gridControl, gridControlManager, iRow, iCol, null);
        }

        /// <summary>
        /// Static, so every controller instance reads and replaces the same edited-values list.
        /// </summary>
        public static BELLATORSiteComponentPropertyValues RollBackPropertyValues
        {
            get
            {
                return _rollBackPropertyValues;
            }
            set
            {
                _rollBackPropertyValues = value;
            }
        }

        /// <summary>
        /// Static map of property value snapshots, shared by all instances.
        /// </summary>
        public static Hashtable RollBackSettingsHash
        {
            get
            {
                return _rollBackSettingsHash;
            }
            set
            {
                _rollBackSettingsHash = value;
            }
        }

        /// <summary>
        /// Static list of edited qualifier values, shared by all instances.
        /// </summary>
        public static BELLATORSiteGroupPropertyQualifierValues RollBackQValues
        {
            get
            {
                return _rollBackQVa;
            }
            set
            {
                _rollBackQVa = value;
            }
        }

        /// <summary>
        /// Static map of qualifier value snapshots, shared by all instances.
        /// </summary>
        public static Hashtable RollBackQVSettingsHash
        {
            get
            {
                return _rollBackQVSettingsHash;
            }
            set
            {
                _rollBackQVSettingsHash = value;
            }

        }

        /// <summary>
        /// Static flag shared by all instances.
        /// </summary>
        public static bool RemoveOverride
        {
            get
            {
                return _removeOverride;
            }
            set
            {
                _removeOverride = value;
            }
        }

        public void ProcessRollBackforQV(object objPropValue, IPropertyValue
            iPropValue, bool removeOverride)
        {
            // The value is moved to the end of the application-wide qualifier rollback list, so it
            // appears there once and last.
            if (_bellatorApp.RollBackQualifierValuesGTSVC.Contains(objPropValue))
            {
                _bellatorApp.RollBackQualifierValuesGTSVC.Remove(objPropValue);
                _bellatorApp.RollBackQualifierValuesGTSVC.Add(objPropValue);
            }
            else
            {
                _bellatorApp.RollBackQualifierValuesGTSVC.Add(objPropValue);
            }
            // The class-level list keeps the same order.
            if (RollBackQValues.Contains(objPropValue))
            {
                RollBackQValues.Remove(objPropValue);
                RollBackQValues.Add(objPropValue);
            }
            else
            {
                RollBackQValues.Add(objPropValue);
            }

            // The passed iPropValue is replaced by a cast of objPropValue, so only objPropValue
            // decides what is snapshotted.
            iPropValue = objPropValue as IPropertyValue;
            _arrRollBakcsettings.Clear();
            _arrRollBakcsettings.Add(iPropValue.GetPropertyValue());
            _arrRollBakcsettings.Add(iPropValue.GetActualPropertyValue());
            _arrRollBakcsettings.Add(iPropValue.GetErrorCode());
            _arrRollBakcsettings.Add(iPropValue.GetForeColor());
            _arrRollBakcsettings.Add(iPropValue.GetUnderLine());
            // The cast assumes a site group qualifier value; its trusted state becomes the sixth
            // snapshot entry.
            _arrRollBakcsettings.Add(((BELLATORSiteGroupPropertyQualifierValue)objPropValue).TrustedState);
            // With removeOverride the current override state is stored negated; both calls in this
            // class pass false.
            if (removeOverride)
            {
                _arrRollBakcsettings.Add(!iPropValue.GetOverrideState());
            }
            else
            {
                _arrRollBakcsettings.Add(iPropValue.GetOverrideState());
            }

            // A value already in the table keeps its first snapshot. Both the class table and the
            // application table are keyed by the value object.
            if (!RollBackQVSettingsHash.ContainsKey(iPropValue))
            {
                RollBackQVSettingsHash.Add(iPropValue, _arrRollBakcsettings);

                if (!_bellatorApp.RollBackQualifierValueGTSVCSettingsHash.ContainsKey(iPropValue))
                {
                    _bellatorApp.RollBackQualifierValueGTSVCSettingsHash.Add(iPropValue, _arrRollBakcsettings);
                }

            }

        }

        public void ProcessRollBackforPV(object objPropValue, IPropertyValue
            iPropValue, bool removeOverride)
        {

            // The same move-to-end scheme applies to the application-wide property value rollback
            // list.
            if (_bellatorApp.RollBackPropertyValuesGTSVC.Contains(objPropValue))
            {
                _bellatorApp.RollBackPropertyValuesGTSVC.Remove(objPropValue);
                _bellatorApp.RollBackPropertyValuesGTSVC.Add(objPropValue);
            }
            else
            {
                _bellatorApp.RollBackPropertyValuesGTSVC.Add(objPropValue);
            }
            if (RollBackPropertyValues.Contains(objPropValue))
            {
                RollBackPropertyValues.Remove(objPropValue);
                RollBackPropertyValues.Add(objPropValue);
            }
            else
            {
                RollBackPropertyValues.Add(objPropValue);
            }

            iPropValue = objPropValue as IPropertyValue;
            _arrRollBakcsettings.Clear();
            _arrRollBakcsettings.Add(iPropValue.GetPropertyValue());
            _arrRollBakcsettings.Add(iPropValue.GetActualPropertyValue());
            _arrRollBakcsettings.Add(iPropValue.GetErrorCode());
            _arrRollBakcsettings.Add(iPropValue.GetForeColor());
            _arrRollBakcsettings.Add(iPropValue.GetUnderLine());
            // Only site component values have a trusted state here; other value types store null
            // in that position.
            _arrRollBakcsettings.Add(objPropValue is BELLATORSiteComponentPropertyValue
                ? (object)((BELLATORSiteComponentPropertyValue)objPropValue).TrustedState : null);
            if (removeOverride)
            {
                _arrRollBakcsettings.Add(!iPropValue.GetOverrideState());
            }
            else
            {
                _arrRollBakcsettings.Add(iPropValue.GetOverrideState());
            }

            // The same first-snapshot rule applies to the property value tables.
            if (!RollBackSettingsHash.ContainsKey(iPropValue))
            {
                RollBackSettingsHash.Add(iPropValue, _arrRollBakcsettings);
                if (!_bellatorApp.RollBackPropertyValueGTSVCSettingsHash.ContainsKey(iPropValue))
                {
                    _bellatorApp.RollBackPropertyValueGTSVCSettingsHash.Add(iPropValue, _arrRollBakcsettings);
                }
            }

        }

        /// <summary>
        /// This method is used when a property value is accepted to be changed.It changes the property value object.
        /// </summary>
        /// <param name="gridControlInstance">the gridControl object</param>
        /// <param name="gridControlManager">The gridControl manager object</param>
        /// <param name="iRow">The rowintex on which this is performed</param>
        /// <param name="iCol">The colindex on which this is performed</param>
        /// <returns></returns>
        private bool changePropertyValue(GridControl gridControlInstance,
            GridControlManager gridControlManager,
            int iRow, int iCol, string currentCellValue)
        {
            // The text comes from the editor, or from currentCellValue when a paste supplies it.
            string changedValue =
                gridControlInstance.CurrentCell.Renderer.ControlText;
            if (currentCellValue != null) changedValue = currentCellValue;
            CellHeader colData = gridControlManager.ColHeader[iCol - DATA_COL_START] as CellHeader;
            CellHeader rowData = gridControlManager.RowHeader[iRow - DATA_ROW_START] as CellHeader;
            string modeID = colData.ModeID;
            // All four snapshot tables are cleared, so each edit records only the value edited
            // now.
            RollBackSettingsHash.Clear();
            RollBackQVSettingsHash.Clear();
            _bellatorApp.RollBackPropertyValueGTSVCSettingsHash.Clear();
            _bellatorApp.RollBackQualifierValueGTSVCSettingsHash.Clear();
            object propValue = GetPropertyValueObject(rowData, colData);
            if (propValue != null)
            {

                IPropertyValue iPropValue = propValue as IPropertyValue;

                // Type names containing Qualifier go to the qualifier rollback lists, and all
                // others go to the property lists.
                if (propValue.GetType().Name.Contains("Qualifier"))
                {
                    ProcessRollBackforQV(propValue, iPropValue, false);
                }
                else
                {
                    ProcessRollBackforPV(propValue, iPropValue, false);
                }


                string oldUOM = iPropValue.GetUOMID();
                string measurementID = BELLATORModel.ChildModel.BELLATORProjConfigObj.MeasurementSystemUserInterfaceID;
                string measurement = BELLATORModel.ChildModel.MeasSysDef.GetLocaleUOM(measurementID, colData.UOMTypeID);
                string newUOM = "";
                // Typed text is in the column's display unit, which is UIUOMId, or the default
                // UOMId when no UI unit is set.
                if (colData.UIUOMId == null)
                {
                    newUOM = colData.UOMId;
                }
                else
                {
                    newUOM = colData.UIUOMId;
                }
                // The typed text is converted from the display unit back to the value's stored
                // unit before it is compared or stored.
                string actualPropertyValue = iPropValue.GetPropertyValueForUOM(newUOM, oldUOM, changedValue);
                SearchCriteria objType = colData.SearchCriteriaObj;
                // Nothing is written when the value does not support override or when the
                // converted text equals the stored value.
                if (iPropValue.SupportsOverride() && iPropValue.GetPropertyValue() != actualPropertyValue)
                {
                    // The override state is read before and after SetOverrideState, so a change on
                    // or off can be detected.
                    bool wasOverridden = iPropValue.GetOverrideState();

                    iPropValue.SetOverrideState(actualPropertyValue);
                    bool isOverridden = iPropValue.GetOverrideState();

                    // In mode 1 a change of override state swaps the value's bindings (aggregate,
                    // grouped aggregate or site level, by type). In other modes it removes the
                    // cascaded bindings for the property and component.
                    if (wasOverridden != isOverridden && modeID == "1")
                    {

                        if (((object)iPropValue).GetType() ==
                            typeof(BELLATORAggregatePropertyValue))
                        {
                            _bellatorApp.SwapBindings(iPropValue, true);
                            // SetOverrideValue runs before SetPropertyValue below, so it captures
                            // the value from before this edit.
                            iPropValue.SetOverrideValue(iPropValue.GetActualPropertyValue());
                        }
                        else if (((object)iPropValue).GetType() ==
                            typeof(BELLATORAggregateGroupedPropertyValue))
                        {
                            _bellatorApp.SwapGroupPropBindings(iPropValue, true);
                            iPropValue.SetOverrideValue(iPropValue.GetActualPropertyValue());
                        }
                        else
                        {
                            if (objType.ObjType == typeof(BELLATORSiteComponentPropertyValue))
                                _bellatorApp.SwapBindings(propValue, true);
                            if (objType.ObjType == typeof(BELLATORSiteGroupPropertyQualifierValue))
                                _bellatorApp.SwapGroupPropBindings(propValue, true);

                            iPropValue.SetOverrideValue(iPropValue.GetActualPropertyValue());
                        }

                    }
                    if (wasOverridden != isOverridden && modeID != "1")
                    {
                        if (((object)iPropValue).GetType() ==
                            typeof(BELLATORAggregatePropertyValue))
                        {
                            _bellatorApp.RemoveCascadedBindings(propValue,
                                typeof(BELLATORAggregate), colData.ID, rowData.ID, true);
                            iPropValue.SetOverrideValue(iPropValue.GetActualPropertyValue());
                        }
                        else if (((object)iPropValue).GetType() ==
                            typeof(BELLATORAggregateGroupedPropertyValue))
                        {
                            _bellatorApp.RemoveCascadedBindings(propValue,
                                typeof(BELLATORAggregate), colData.ID, rowData.ID, true);
                            iPropValue.SetOverrideValue(iPropValue.GetActualPropertyValue());
                        }
                        else
                        {
                            if (objType.ObjType == typeof(BELLATORSiteComponentPropertyValue))
                                _bellatorApp.RemoveCascadedBindings(propValue,
                                typeof(BELLATORSiteComponent), colData.ID, rowData.ID, true);
                            if (objType.ObjType == typeof(BELLATORSiteGroupPropertyQualifierValue))
                            {
                                BELLATORSiteGroupPropertyQualifierValue qual = propValue as BELLATORSiteGroupPropertyQualifierValue;
                                _bellatorApp.RemoveCascadedBindings(propValue, qual.GroupPropertyID,
                                    qual.LookUpPropertiesID, qual.QualifierID, true);
                            }
                            iPropValue.SetOverrideValue(iPropValue.GetActualPropertyValue());
                        }

                    }



                    // The converted value is stored, and the tooltip is refreshed in the column's
                    // display unit.
                    iPropValue.SetPropertyValue(actualPropertyValue);
                    SetCellToolTipText(iPropValue, gridControlInstance.Model[iRow,
                        iCol], newUOM);
                    // Override records are then created or removed. Site component property
                    // columns go through PopulateOverrides with the property object's ID, and
                    // grouped columns go through the group override helpers.
                    if (objType.ObjType == typeof(BELLATORSiteComponentPropertyValue))
                    {
                        if (((object)iPropValue).GetType() ==
                        typeof(BELLATORAggregatePropertyValue))
                        {
                            object prop = BELLATORModel.GetPropertyObject
                                (typeof(BELLATORAggregate), colData.ID, rowData.ID);
                            if (prop != null)
                            {
                                IProperty pNew = prop as IProperty;
                                string valueID = pNew.GetID();
                                // oldUOM, the stored unit, is passed as the override unit, so pre
                                // and post values stay in stored units unless an existing override
                                // supplies its own unit.
                                PopulateOverrides(iPropValue, valueID, rowData.ID, modeID, oldUOM);
                            }
                        }
                        else
                        {
                            object prop = BELLATORModel.GetPropertyObject
                                (typeof(BELLATORSiteComponent), colData.ID, rowData.ID);
                            if (prop != null)
                            {
                                IProperty pNew = prop as IProperty;
                                string valueID = pNew.GetID();
                                PopulateOverrides(iPropValue, valueID, rowData.ID, modeID, oldUOM);
                            }
                        }

                    }
                    if (objType.ObjType == typeof(BELLATORSiteGroupPropertyQualifierValue))
                    {
                        if (((object)iPropValue).GetType() ==
                          typeof(BELLATORAggregateGroupedPropertyValue))
                        {
                           
                            BELLATORAggregateGroupedPropertyValue grouAggProp = propValue as BELLATORAggregateGroupedPropertyValue;
                            if (grouAggProp != null)
                            {
                                PopulateAggGroupOverrides(grouAggProp, grouAggProp.AggregateGroupPropertyID, grouAggProp.QualifierID);
                            }
                        }
                        else
                        {
                            BELLATORSiteGroupPropertyQualifierValue grouProp = propValue as BELLATORSiteGroupPropertyQualifierValue;
                            if (grouProp != null)
                            {
                                PopulateGroupOverrides(grouProp, grouProp.GroupPropertyID, grouProp.QualifierID);
                            }

                        }
                        


                    }


                }
            }
            // Returns true on every path.
            return true;
        }

        /// <summary>
        /// This method mimics a cascading feature essentially changing the UOM for all Properties that are shown in the grid control instance.
        /// It changes only the UOM for now and not the value accompanied with it.
        /// </summary>
        /// <param name="gridControlInstance">The grid control instance</param>
        /// <param name="gridControlManager">The grid control manager containing all the property values of the model that is being loaded into the grid control instance.</param>
        /// <param name="iRow">The row index of the current cell initiating the event</param>
        /// <param name="iCol">The col index of the current cell initiating the event</param>
        /// <returns></returns>
        private bool cascadeChangesToPropValues(GridControl gridControlInstance,
            GridControlManager gridControlManager,
            int iRow, int iCol)
        {
           
            // Used by the Delete key. The new value is an empty string, converted the same way as
            // typed text.
            string changedValue = "";
            ArrayList rowHeader = gridControlManager.RowHeader;
            ArrayList colHeader = gridControlManager.ColHeader;
            CellHeader rowData = rowHeader[iRow - DATA_ROW_START] as CellHeader;
            string propID=rowData.ID;
            // The row's criteria type, site component or aggregate, is passed on as the component
            // type to binding removal and to the property lookup.
            Type objType = rowData.SearchCriteriaObj.ObjType;
            CellHeader colData = colHeader[iCol - DATA_COL_START] as CellHeader;
            string modeID = colData.ModeID;
            string attributeID=colData.ID;
            object propValue = GetPropertyValueObject(rowData, colData);
            if (propValue != null)
            {
                IPropertyValue iPropValue = propValue as IPropertyValue;
                
                string oldUOM = iPropValue.GetUOMID();
                string newUOM = colData.UIUOMId;
                string actualPropertyValue = iPropValue.GetPropertyValueForUOM(
                    newUOM, oldUOM, changedValue);
                if (iPropValue.SupportsOverride() && iPropValue.GetPropertyValue() != actualPropertyValue)
                {
                    bool wasOverridden = iPropValue.GetOverrideState();

                    iPropValue.SetOverrideState(actualPropertyValue);
                    bool isOverridden = iPropValue.GetOverrideState();

                    // A change of override state also resets the trusted state to -1 before the
                    // bindings are swapped or removed.
                    if (wasOverridden != isOverridden && modeID == "1")
                    {
                        iPropValue.SetTrustedState("-1");
                        _bellatorApp.SwapBindings(propValue, true);
                        iPropValue.SetOverrideValue(iPropValue.GetActualPropertyValue());
                    }
                    if (wasOverridden != isOverridden && modeID != "1")
                    {
                        iPropValue.SetTrustedState("-1");
                        _bellatorApp.RemoveCascadedBindings(propValue,
                                objType, attributeID, propID, true);
                        iPropValue.SetOverrideValue(iPropValue.GetActualPropertyValue());
                    }


                    // The empty converted value is stored, and the tooltip is refreshed in the
                    // column's display unit.
                    iPropValue.SetPropertyValue(actualPropertyValue);
                    SetCellToolTipText(iPropValue, gridControlInstance.Model[iRow,
                        iCol], newUOM);
                    // The property object is found by column ID and row ID to key the override
                    // record.
                    object prop = BELLATORModel.GetPropertyObject
                            (objType, attributeID, propID);
                    if (prop != null)
                    {
                        IProperty pNew = prop as IProperty;
                        string valueID = pNew.GetID();
                        PopulateOverrides(iPropValue, valueID, propID, modeID, oldUOM);
                    }

                }
            }
            return true;
        }


        /// <summary>
        /// This method modifies the override objects. When a change is made to the grid control the method is called. This method uses the collection object of
        /// the override objects. The end result is that you now see the override object values in the Override collection.
        /// This method is called from override control where it builds the collection of override objects in the proper order. It is also called here in the grid when property value changes occur
        /// in this script.
        /// </summary>
        /// <param name="iPropValue"></param>
        /// <param name="propertyID"></param>
        /// <param name="compID"></param>
        /// <param name="modeID"></param>
        /// <param name="sNewUOM"></param>
        private void PopulateOverrides(IPropertyValue iPropValue, string propertyID, string compID, string modeID, string sNewUOM)
        {
            // Dispatches on the value's runtime type. Aggregate values and grouped aggregate
            // properties use their own override collections, and every other type uses the site
            // override collection.
            if (((object)iPropValue).GetType() ==
                typeof(BELLATORAggregatePropertyValue))
            {
                BELLATORAggregateOverride overrd = BELLATORModel.ChildModel.AggregateOverrides.GetOverrideObjectByAggPropertyAndModeID(propertyID, modeID);
                // Override on: any existing record for this property and mode is replaced.
                if (iPropValue.GetOverrideState())
                {
                    if (overrd != null) 
                    {
                        // An existing record's unit takes precedence over sNewUOM, so a
                        // replacement keeps the unit the earlier override used.
                        sNewUOM = overrd.UOM;
                        BELLATORModel.ChildModel.AggregateOverrides.Remove(overrd); 
                    }
                    BELLATORAggregateOverride object_override = new BELLATORAggregateOverride();
                    object_override.ModeID = modeID;
                    object_override.AggregatePropertyID = propertyID;
                    object_override.AggregateID = compID;
                    string oldUOM = iPropValue.GetUOMID();
                    // Pre and post values are converted from the value's stored unit to that unit.
                    object_override.PreOverrideValue = iPropValue.GetPropertyValueForUOM(oldUOM, sNewUOM, iPropValue.GetActualOverridedValue());
                    object_override.PostOverrideValue = iPropValue.GetPropertyValueForUOM(oldUOM, sNewUOM, iPropValue.GetActualPropertyValue());
                    object_override.UOM = sNewUOM; 
                    string confidenceLevel = null;
                    // Modes 1 and 2 get confidence level 3, and every other mode gets 1.
                    if (modeID == "1" ||
                    modeID == "2")
                    {
                        confidenceLevel = "3";
                    }
                    else
                    {
                        confidenceLevel = "1";
                    }
                    object_override.DataConfidenceLevelID = confidenceLevel;

                    BELLATORModel.ChildModel.AggregateOverrides.Add(object_override);
                    // The handler keeps the record's confidence in step when the value's level
                    // changes later. SetDataConfidenceLevelID right after may already raise it.
                    iPropValue.DataConfidenceValueChanged +=
                        new EventHandler(iPropValue_DataConfidenceValueChanged);
                    iPropValue.SetDataConfidenceLevelID(confidenceLevel);
                }
                else
                {
                    // Override off: the handler is detached and the record removed, then added
                    // once to the application's removed-overrides list.
                    if (overrd != null)
                    {
                        iPropValue.DataConfidenceValueChanged -=
                            new EventHandler(iPropValue_DataConfidenceValueChanged);
                        BELLATORModel.ChildModel.AggregateOverrides.Remove(overrd);
                        if (!_bellatorApp.RollBackQVOverridesGTSVC.Contains(overrd))
                        {
                            _bellatorApp.RollBackQVOverridesGTSVC.Add(overrd);
                        }

                    }
                }
                // Aggregate override points are recomputed after either branch.
                _bellatorApp.UpdateAggregateOverridePoints();
            }
            else if (((object)iPropValue).GetType() == typeof(BELLATORAggregateGroupedProperty))
            {
                // Same replace-or-remove steps against the grouped aggregate override collection,
                // with no removed-overrides list and no point update.
                BELLATORAggGroupOverride overrd = BELLATORModel.ChildModel.GroupAggOverrides.GetOverrideObjectByAggPropertyAndModeID(propertyID, modeID);
                if (iPropValue.GetOverrideState())
                {
                    if (overrd != null) 
                    {
                        sNewUOM = overrd.UOM;
                        BELLATORModel.ChildModel.GroupAggOverrides.Remove(overrd); 
                    }
                    BELLATORAggGroupOverride object_override = new BELLATORAggGroupOverride();
                    object_override.ModeID = modeID;
                    object_override.AggregatePropertyID = propertyID;
                    object_override.AggregateID = compID;
                    string oldUOM = iPropValue.GetUOMID();
                    object_override.PreOverrideValue = iPropValue.GetPropertyValueForUOM(oldUOM, sNewUOM, iPropValue.GetActualOverridedValue());
                    object_override.PostOverrideValue = iPropValue.GetPropertyValueForUOM(oldUOM, sNewUOM, iPropValue.GetActualPropertyValue());
                    object_override.UOM = sNewUOM; 
                    string confidenceLevel = null;
                    if (modeID == "1" ||
                    modeID == "2")
                    {
                        confidenceLevel = "3";
                    }
                    else
                    {
                        confidenceLevel = "1";
                    }
                    object_override.DataConfidenceLevelID = confidenceLevel;

                    BELLATORModel.ChildModel.GroupAggOverrides.Add(object_override);
                    iPropValue.DataConfidenceValueChanged +=
                        new EventHandler(iPropValue_DataConfidenceValueChanged);
                    iPropValue.SetDataConfidenceLevelID(confidenceLevel);
                }
                else
                {
                    if (overrd != null)
                    {
                        iPropValue.DataConfidenceValueChanged -=
                            new EventHandler(iPropValue_DataConfidenceValueChanged);
                        BELLATORModel.ChildModel.GroupAggOverrides.Remove(overrd);

                    }
                }
            }
            else
            {
                // Site override records are keyed by property and mode, like the aggregate ones.
                BELLATOROverride overrd = BELLATORModel.ChildModel.Overrides.GetOverrideObjectByPropertyAndModeID(propertyID, modeID);
                if (iPropValue.GetOverrideState())
                {
                    if (overrd != null) 
                    {
                        sNewUOM = overrd.UOM;
                        BELLATORModel.ChildModel.Overrides.Remove(overrd); 
                    }
                    BELLATOROverride object_override = new BELLATOROverride();
                    object_override.ModeID = modeID;
                    object_override.SiteComponentPropertyID = propertyID;
                    object_override.SiteComponentID = compID;
                    string oldUOM = iPropValue.GetUOMID();
                    object_override.PreOverrideValue = iPropValue.GetPropertyValueForUOM(oldUOM, sNewUOM, iPropValue.GetActualOverridedValue());
                    object_override.PostOverrideValue = iPropValue.GetPropertyValueForUOM(oldUOM, sNewUOM, iPropValue.GetActualPropertyValue());
                    object_override.UOM = sNewUOM; 
                    string confidenceLevel = null;
                    if (modeID == "1" ||
                    modeID == "2")
                    {
                        confidenceLevel = "3";
                    }
                    else
                    {
                        confidenceLevel = "1";
                    }
                    object_override.DataConfidenceLevelID = confidenceLevel;

                    BELLATORModel.ChildModel.Overrides.Add(object_override);
                    iPropValue.DataConfidenceValueChanged +=
                        new EventHandler(iPropValue_DataConfidenceValueChanged);
                    iPropValue.SetDataConfidenceLevelID(confidenceLevel);
                }
                else
                {
                    if (overrd != null)
                    {
                        iPropValue.DataConfidenceValueChanged -=
                            new EventHandler(iPropValue_DataConfidenceValueChanged);
                        BELLATORModel.ChildModel.Overrides.Remove(overrd);
                        // A removed site override is kept once in the application's property value
                        // override rollback list.
                        if (!_bellatorApp.RollBackPVOverridesGTSVC.Contains(overrd))
                        {
                            _bellatorApp.RollBackPVOverridesGTSVC.Add(overrd);
                        }

                    }
                }
                // Site override points are recomputed after either branch.
                _bellatorApp.UpdateOverridePoints();
            }


        }

        private void PopulateAggGroupOverrides(IPropertyValue iPropValue, 
            string aggGroupPropID,string qualifierID)
        {
           
            // Records here are keyed by the value's own ID rather than by property and mode.
            BELLATORAggGroupOverride overrd = BELLATORModel.ChildModel.GroupAggOverrides.GetOverrideObjectByValueID(iPropValue.GetID());
            if (iPropValue.GetOverrideState())
            {
                if (overrd != null) BELLATORModel.ChildModel.GroupAggOverrides.Remove(overrd);
                BELLATORAggGroupOverride object_override = new BELLATORAggGroupOverride();
                // The aggregate property ID and the aggregate ID are found through the grouped
                // property, so aggGroupPropID must exist.
                BELLATORAggregateGroupedProperty prop = BELLATORModel.AggregateGroupedPropertiesObj.GetAggregateGroupPropFromID(aggGroupPropID);
                string aggregatePropId = prop.AggregatePropertyID;
                string aggregateID=BELLATORModel.AggregatePropertiesObj.GetAggregatePropFromID(aggregatePropId).AggregateID;
                string modeID=iPropValue.GetModeID();
                object_override.ModeID = modeID;
                object_override.AggregatePropertyID = aggregatePropId;
                object_override.AggregateID =aggregateID;
                // Pre and post values are stored in the value's own unit, without conversion.
                object_override.PreOverrideValue = iPropValue.GetActualOverridedValue();
                object_override.PostOverrideValue = iPropValue.GetActualPropertyValue();
                object_override.UOM = iPropValue.GetUOMID();
                object_override.AggGroupPropertyID = aggGroupPropID;
                object_override.AggregatePropertyValueID = iPropValue.GetID();
                object_override.QualifierID = qualifierID;
                string confidenceLevel = null;
                if (modeID == "1" ||
                modeID == "2")
                {
                    confidenceLevel = "3";
                }
                else
                {
                    confidenceLevel = "1";
                }
                object_override.DataConfidenceLevelID = confidenceLevel;

                BELLATORModel.ChildModel.GroupAggOverrides.Add(object_override);
                iPropValue.DataConfidenceValueChanged +=
                    new EventHandler(iPropValue_DataConfidenceValueChanged);
                iPropValue.SetDataConfidenceLevelID(confidenceLevel);
                // Grouped aggregate override points are recomputed in both branches.
                _bellatorApp.UpdataGrpAggOverridePoints();
            }
            else
            {
                if (overrd != null)
                {
                    iPropValue.DataConfidenceValueChanged -=
                        new EventHandler(iPropValue_DataConfidenceValueChanged);
                    BELLATORModel.ChildModel.GroupAggOverrides.Remove(overrd);
                }
                _bellatorApp.UpdataGrpAggOverridePoints();
            }


        }

     
        private void PopulateGroupOverrides(IPropertyValue iPropValue, string groupPropID, string qualifierID)
        {

            // Site group override records are also keyed by the value's own ID.
            BELLATORGroupOverride overrd = BELLATORModel.ChildModel.GroupOverrides.GetOverrideObjectByValueID(iPropValue.GetID());
            if (iPropValue.GetOverrideState())
            {
                if (overrd != null) BELLATORModel.ChildModel.GroupOverrides.Remove(overrd);
                BELLATORGroupOverride object_override = new BELLATORGroupOverride();
                // The site component property ID and the component ID are found through the group
                // property, so groupPropID must exist.
                BELLATORSiteComponentGroupProperty prop = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteCompGroupPropFromID(groupPropID);
                string sitecompPropId = prop.SiteComponentPropID;
                string siteCompId = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(sitecompPropId).ComponentID;
                string modeID = iPropValue.GetModeID();
                object_override.ModeID = modeID;
                object_override.SiteComponentPropertyID = sitecompPropId;
                object_override.SiteComponentID = siteCompId;
                object_override.PreOverrideValue = iPropValue.GetActualOverridedValue();
                object_override.PostOverrideValue = iPropValue.GetActualPropertyValue();
                object_override.UOM = iPropValue.GetUOMID();
                object_override.GroupPropertyID = groupPropID;
                object_override.SiteGroupPropertyQualifierValueID = iPropValue.GetID();
                object_override.QualifierID = qualifierID;
                string confidenceLevel = null;
                if (modeID == "1" ||
                modeID == "2")
                {
                    confidenceLevel = "3";
                }
                else
                {
                    confidenceLevel = "1";
                }
                object_override.DataConfidenceLevelID = confidenceLevel;

                BELLATORModel.ChildModel.GroupOverrides.Add(object_override);
                iPropValue.DataConfidenceValueChanged +=
                    new EventHandler(iPropValue_DataConfidenceValueChanged);
                iPropValue.SetDataConfidenceLevelID(confidenceLevel);
            }
            else
            {
                if (overrd != null)
                {
                    iPropValue.DataConfidenceValueChanged -=
                        new EventHandler(iPropValue_DataConfidenceValueChanged);
                    BELLATORModel.ChildModel.GroupOverrides.Remove(overrd);
                    // A removed group override is kept once in the application's qualifier
                    // override rollback list.
                    if (!_bellatorApp.RollBackQVOverridesGTSVC.Contains(overrd))
                    {
                        _bellatorApp.RollBackQVOverridesGTSVC.Add(overrd);
                    }
                }
            }


        }

        //   This method is used to show the tool tip for the current cell. Uses the propertyvalue object. Also, the cell format is determined.
        private void SetCellToolTipText(IPropertyValue iPropValue, GridStyleInfo gsInfo, string uiUOMID)
        {
            // The tooltip is cleared first, so a stale tip cannot survive when a later step
            // throws.
            gsInfo.CellTipText = null;
            string oldUOM = iPropValue.GetUOMID();
            string actualPropertyValue = iPropValue.GetActualPropertyValue();

            string unitTipStr = null;
            // Shown values use the column unit when it differs from the stored one. ConvertUOM
            // returns an empty string when the stored unit is missing.
            if (uiUOMID != null && uiUOMID.Trim() != "" && uiUOMID != oldUOM)
            {
                actualPropertyValue = ConvertUOM(oldUOM, uiUOMID, actualPropertyValue, null);

            }
         


            string actualTotalStr = actualPropertyValue;
            gsInfo.CellTipText = actualTotalStr;
            string siteCompPropID = null, attrID = null, description = "", histTagID = null;




            // A historian tag is found per value type: grouped qualifier values through their
            // HistTagID, site component values through the property mapping, and aggregate values
            // get the literal Not Set.
            if (((object)iPropValue).GetType().Name ==
                "BELLATORSiteGroupPropertyQualifierValue")
            {
                siteCompPropID = ((BELLATORSiteGroupPropertyQualifierValue)((object)iPropValue)).SiteComponentPropID;
                histTagID = ((BELLATORSiteGroupPropertyQualifierValue)((object)iPropValue)).HistTagID;
                BELLATORSiteComponentProperty scp = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(siteCompPropID);
                BELLATORSiteComponent siteComp = BELLATORModel.SiteComponentsObj.GetSiteComponentByID(scp.ComponentID);
                if (histTagID != null && histTagID != "")
                {
                    BELLATORHistData histData = BELLATORModel.HistDatas.GetHistDataFromHistTagUID(histTagID);
                    unitTipStr = histData.HistTag;
                }
                else
                {
                    unitTipStr = null;
                }



            }


            else if (((object)iPropValue).GetType().Name ==
                "BELLATORSiteComponentPropertyValue")
            {
                siteCompPropID = ((BELLATORSiteComponentPropertyValue)((object)iPropValue)).SiteComponentPropertyID;
                BELLATORSiteComponentProperty scp =
                    BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(siteCompPropID);
                BELLATORSiteComponent _siteComponent =
                    BELLATORModel.SiteComponentsObj.GetSiteComponentByID(scp.ComponentID);
                BELLATORHistPropCompPropMapping map = BELLATORModel.HistPropMaps.GetHistMapObjFromValID(siteCompPropID);
                if (map != null) unitTipStr = map.HistTag; else unitTipStr = null;
            }
            else if (((object)iPropValue).GetType().Name ==
                "BELLATORAggregatePropertyValue")
            {
                unitTipStr = "Not Set";
            }
            // Overridden values show both pre- and post-override values, each in the column unit,
            // and the tag line is added only in mode 1. Example: overridden with pre 10 and post
            // 12 in mode 2 gives "Pre-Override Value :10" and "Post-Override Value :12" on two
            // lines.
            if (iPropValue.GetOverrideState())
            {
                string overriddenValue = iPropValue.GetActualOverridedValue();

                if (uiUOMID != null && uiUOMID.Trim() != "" && uiUOMID != oldUOM)
                {
                    overriddenValue = ConvertUOM(oldUOM, uiUOMID, overriddenValue,null);
                }

                actualTotalStr = "Pre-Override Value :" + overriddenValue + "\nPost-Override Value :" + actualPropertyValue;
                if (string.IsNullOrEmpty(unitTipStr))
                {
                    gsInfo.CellTipText = actualTotalStr;
                }
                else
                {
                    if (iPropValue.GetModeID() == "1")
                    {
                        gsInfo.CellTipText = actualTotalStr + "\n" +
                            BELLATORHeaderText.GetHeaderString("SID_HISTTAG") + ":" + unitTipStr;
                    }

                    else
                        gsInfo.CellTipText = actualTotalStr;
                }
            }
            else
            {
                // When not overridden, the tooltip is the value alone, plus the tag line in mode 1
                // when a tag exists. An aggregate value in mode 1 therefore shows the tag as Not
                // Set.
                if (!string.IsNullOrEmpty(unitTipStr))
                {
                    if (iPropValue.GetModeID() == "1")
                    {

                        gsInfo.CellTipText = actualTotalStr + "\n" +
                            BELLATORHeaderText.GetHeaderString("SID_HISTTAG") + ":" + unitTipStr;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the value unchanged when the units match, an empty string when the value or
        /// either unit is empty or null, and otherwise the conversion utility's result. The data
        /// type argument is passed through as given.
        /// </summary>
        private string ConvertUOM(string oldUOMValue, string newUOMValue, string propVal, string bellatorDataType) 
        {
            String convertedValue="";
            if (propVal != null && propVal != "")
            {
                if (oldUOMValue == newUOMValue)
                {
                    convertedValue = propVal;
                }
                else
                {
                    if (oldUOMValue != null && oldUOMValue != "" && newUOMValue != null && newUOMValue != "")
                        convertedValue = Valnoria.LightRidge.BusinessObjects.Utilities.UOMConversionUtility.ConvertUOM(oldUOMValue, newUOMValue, propVal, bellatorDataType);
                }
            }
            return convertedValue;
        }




        /// <summary>
        /// This is called from override control.It is used to processed the menu items depending on the errorcode and other conditions during the showing of the context menu.
        /// </summary>
        /// <param name="iPropValue"></param>
        /// <param name="contMenu"></param>
        private void ProcessMenuItems(IPropertyValue iPropValue,
            ContextMenu contMenu)
        {
            // Every item's enabled and ticked state is derived from the value's override state and
            // error code.
            bool state = iPropValue.GetOverrideState();
            Valnoria.LightRidge.BusinessObjects.Utilities.ErrorCode code = iPropValue.GetErrorCode();
            // Items are matched by their Index, that is, their position in the menu, so the order
            // in which contMenu_Popup adds items decides which rule each item gets.
            for (int i = 0; i < contMenu.MenuItems.Count; i++)
            {
                MenuItem mItem = contMenu.MenuItems[i];
                switch (mItem.Index)
                {
                    // Item 0, the trend submenu, is enabled from the qualifier value's trended
                    // flag or its site component property's IsTrended. Other types disable it.
                    case 0:
                        if ((iPropValue as object) is BELLATORSiteGroupPropertyQualifierValue)
                            mItem.Enabled = iPropValue.GetIsTrended();
                        else if ((iPropValue as object) is BELLATORSiteComponentPropertyValue)
                        {
                            BELLATORSiteComponentPropertyValue sPropValue = (iPropValue as object) as BELLATORSiteComponentPropertyValue;
                            string siteCompPropID = sPropValue.SiteComponentPropertyID;
                            BELLATORSiteComponentProperty scp =
                                BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(siteCompPropID);
                            mItem.Enabled = scp.IsTrended;
                        }
                        else mItem.Enabled = false;
                        break;
                    // Item 1 turns an override off, so it is enabled only while the value is
                    // overridden. Items 2 to 4 are enabled only while it is not overridden, and
                    // items 5 to 7 only while it is.
                    case 1:
                        mItem.Enabled = state;
                        break;
                    case 2:
                        mItem.Enabled = !state;
                        // An item is ticked when its confidence bit is set in the error code and
                        // the override state fits the item's group. For example, code 8192 without
                        // an override ticks item 4.
                        if (((int)code & LEAST_CONFIDENT_ERROR_CODE) == LEAST_CONFIDENT_ERROR_CODE &&
                            !state)
                        {
                            mItem.Checked = true;
                        }
                        break;
                    case 3:
                        mItem.Enabled = !state;
                        if (((int)code & DEFAULT_CONFIDENT_ERROR_CODE) == DEFAULT_CONFIDENT_ERROR_CODE &&
                            !state)
                        {
                            mItem.Checked = true;
                        }
                        break;
                    case 4:
                        mItem.Enabled = !state;
                        if (((int)code & MOST_CONFIDENT_ERROR_CODE) == MOST_CONFIDENT_ERROR_CODE &&
                            !state)
                        {
                            mItem.Checked = true;
                        }
                        break;
                    case 5:
                        mItem.Enabled = state;
                        if (((int)code & LEAST_CONFIDENT_ERROR_CODE) == LEAST_CONFIDENT_ERROR_CODE
                            && state)
                        {
                            mItem.Checked = true;
                        }
                        break;
                    case 6:
                        mItem.Enabled = state;
                        if (((int)code & DEFAULT_CONFIDENT_ERROR_CODE) == DEFAULT_CONFIDENT_ERROR_CODE
                            && state)
                        {
                            mItem.Checked = true;
                        }
                        break;
                    case 7:
                        mItem.Enabled = state;
                        if (((int)code & MOST_CONFIDENT_ERROR_CODE) == MOST_CONFIDENT_ERROR_CODE
                            && state)
                        {
                            mItem.Checked = true;
                        }
                        break;

                }
            }
        }

        //overide of sort to work with property values 
        /// <summary>
        /// This method calls the sort to perform the sorting of the column header. 
        /// </summary>
        /// <param name="col"></param>
        /// <param name="gridControl"></param>
        /// <param name="gridControlManager"></param>
        public void SortCol(int col, GridControl gridControl, GridControlManager gridControlManager)
        {

            // An open edit is ended first so the edited text is committed before the rows move.
            if (gridControl.CurrentCell.IsEditing)
                gridControl.CurrentCell.EndEdit();

            GridStyleInfo style = new GridStyleInfo();
            style.Tag = "";
            // The previous sort column in row 1 goes back to a plain header, so only one column
            // shows the sort indicator.
            for (int i = 1; i <= gridControl.ColCount; i++)
                if (i != col && gridControl[1, i].CellType == "ColumnHeaderCell")
                {
                    gridControl[1, i].CellType = "Header";
                    break;
                }
            gridControl[1, col].CellType = "ColumnHeaderCell";

			// The direction toggles through the row 1 tag: no tag or a descending tag gives
			// ascending, and an ascending tag gives descending.
			ListSortDirection dir = ListSortDirection.Ascending;
            if (gridControl[1, col].HasTag)
            {
                if ((ListSortDirection)gridControl[1, col].Tag == ListSortDirection.Ascending)
                    dir = ListSortDirection.Descending;
            }
            gridControl[1, col].Tag = dir;

            // rows up to the UOM row (3) stay; the data rows below it are sorted
            int rowEndSortingIndex = 3;
            
            // Only column 1 maps to a row header field, Name; other columns give the comparer no
            // field.
            string columnText = null;
            if (col == 1)
                columnText = "Name";
            int iSortingOrder = 0;
            if (dir == ListSortDirection.Ascending)
                iSortingOrder = 0;
            if (dir == ListSortDirection.Descending)
                iSortingOrder = 1;

           Comparer cp = new Comparer();
            // The grid data is sorted first, then the RowHeader list in the same direction.
            // RowHeader positions follow the new row order only as long as both sorts agree.
            gridControl.Data.SortByColumn(col, dir, rowEndSortingIndex);
           
            gridControl.Refresh();
           

            ArrayList arrayRowHeader = gridControlManager.RowHeader;
            cp.SortColumn = columnText;
            cp.SortingOrder = iSortingOrder;
            arrayRowHeader.Sort(cp);
            // Row 1 is resized to fit the property labels.
            setRowColumnHeaderHeightAndWidth(gridControl, gridControlManager);
        }
       
        private void setRowColumnHeaderHeightAndWidth(GridControl gridControlInstance, 
            GridControlManager gridControlManager)
        {
            // Row 1 becomes as tall as the tallest measured property label plus 2 pixels. An empty
            // ColHeader leaves the height unchanged.
            int sizeRow = 0;
            int sizeRow1 = 0;
            ArrayList arrayColHeader = gridControlManager.ColHeader;
            for (int i = DATA_COL_START; i < arrayColHeader.Count + DATA_COL_START; i++)
            {
                CellHeader cellHeaderData =
                    arrayColHeader[i - DATA_COL_START] as CellHeader;
                // The label is measured in the grid's own font so the row height matches what is
                // drawn.
                Graphics graph = gridControlInstance.CreateGraphics();

                // Measure the string with that font
                SizeF StrSize = graph.MeasureString(cellHeaderData.Name,
                    gridControlInstance.Font);
                if (i == DATA_COL_START) sizeRow = System.Convert.ToInt32(StrSize.Height +
                    2);
                else sizeRow1 = System.Convert.ToInt32(StrSize.Height + 2);
                if (sizeRow1 > sizeRow) sizeRow = sizeRow1;
            }
            if (sizeRow != 0) gridControlInstance.Model.RowHeights[PROPERTIES_ROW] =
                sizeRow;


        }

        /// <summary>
        /// This method is called from SVC when the user wants to hide any of the modes that he is wiling to see.
        /// Modes can be hiden only on columns that belong to any iPropertyValue objects.
        /// </summary>
        public void HideModes()
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            System.Windows.Forms.Cursor.Show();
            // Modes with ViewSelection off are collected once and applied to every grid.
            ArrayList arrayUnSelectedModeId = new ArrayList();
            foreach (BELLATORMode mode in BELLATORModel.ProjectModes)
            {
                if (!mode.ViewSelection)
                    arrayUnSelectedModeId.Add(mode.ModeId);
            }
            IDictionaryEnumerator myenum = GridManagerHash.GetEnumerator();
            while (myenum.MoveNext())
            {
                DictionaryEntry din = (DictionaryEntry)myenum.Current;
                GridControl gridControlInstance = (GridControl)din.Key;
                GridControlManager gridControlManager = din.Value as GridControlManager;
                ArrayList arrayColHeader = gridControlManager.ColHeader;
                // All hidden columns are cleared first, so columns hidden by HideProperties are
                // shown again.
                gridControlInstance.ColHiddenEntries.Clear();
                for (int i = 0; i < arrayColHeader.Count; i++)
                {
                    CellHeader cellHeaderData = arrayColHeader[i] as CellHeader;
                    if (arrayUnSelectedModeId.Contains(cellHeaderData.ModeID))
                    {
                        // Header index i maps to grid column i + 3.
                        gridControlInstance.ColHiddenEntries.Add(new GridColHidden(i + DATA_COL_START));
                    }
                }
                gridControlInstance.Refresh();
            }
            // The wait cursor is restored to the default once every grid is refreshed.
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// This method is used to perform UserSpecific sorting of columns. This occurs when on a column when
        /// "ctrl"+"LeftArrows" is pressed. The method sorts columns up to the number of contiguous column group.
        /// </summary>
        public void LeftColMovement()
        {
            IDictionaryEnumerator myenum = GridManagerHash.GetEnumerator();
            while (myenum.MoveNext())
            {
                DictionaryEntry din = (DictionaryEntry)myenum.Current;
                GridControl gridControl1 = (GridControl)din.Key;

                if (gridControl1.CurrentCell.IsActive)
                {
                    // The selection must start in row 0, meaning a block selected through its
                    // header (see gridControlInstance_SelectionChanged), and must leave room to
                    // its left.
                    GridRangeInfo gri = gridControl1.Selections.Ranges.ActiveRange;
                    int englgth = gri.Right - gri.Left;
                    int rightCol = gri.Right;
                    int leftCol = gri.Left;
                    // The target is one property block to the left. With 3 modes, a block at
                    // columns 6 to 8 moves to start at 3, and a block already at 3 stays put
                    // because 0 is below the data start.
                    int targetCol = leftCol - BELLATORModel.ProjectModes.Count;
                    if (targetCol < DATA_COL_START || gri.Top != HEADER_ROW)
                        return;

                    gridControl1.ResetVolatileData();
                    gridControl1.BeginUpdate();
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                    System.Windows.Forms.Cursor.Show();
                    // InitializePropertyValues right after rebinds through ColHeader, which must
                    // match the new column order by then.
                    gridControl1.Cols.MoveRange(leftCol, (englgth + 1), targetCol);
                    GridControlManager gridControlManager =
                      GridManagerHash[gridControl1] as GridControlManager;
                    InitializePropertyValues(gridControl1, gridControlManager);
                    gridControl1.EndUpdate();
                    System.Windows.Forms.Cursor.Hide();
                   
                    break;
                }
            }
        }

        /// <summary>
        /// This method is used to perform UserSpecific sorting of columns. This occurs when on a column when
        /// "ctrl"+"Right Arrows" is pressed. The method sorts columns up to the number of contiguous column group
        /// and is shifted rigt on top of the already displayed/current contiguous group. 
        /// </summary>
        public void RightColMovement()
        {
            IDictionaryEnumerator myenum = GridManagerHash.GetEnumerator();
            while (myenum.MoveNext())
            {
                DictionaryEntry din = (DictionaryEntry)myenum.Current;
                GridControl gridControl1 = (GridControl)din.Key;

                if (gridControl1.CurrentCell.IsActive)
                {
                    GridRangeInfo gri = gridControl1.Selections.Ranges.ActiveRange;
                    int englgth = gri.Right - gri.Left;
                    int rightCol = gri.Right;
                    int leftCol = gri.Left;
                    // The move is refused when the block would run past the last column. With 3
                    // modes and ColCount 8, a block at 3 to 5 may move (5 + 3 = 8), but one at 6
                    // to 8 may not.
                    int newRightCol = rightCol + BELLATORModel.ProjectModes.Count; 
                    if (newRightCol > gridControl1 .ColCount) 
                        return;

                    gridControl1.ResetVolatileData();
                    gridControl1.BeginUpdate();
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                    System.Windows.Forms.Cursor.Show();
                    // The target is leftCol plus one block width.
                    int iRange = leftCol + BELLATORModel.ProjectModes.Count;
                    gridControl1.Cols.MoveRange(leftCol, (englgth + 1), iRange);
                    GridControlManager gridControlManager =
                      GridManagerHash[gridControl1] as GridControlManager;
                    // Values are rebound against the header order after the move, as in
                    // LeftColMovement.
                    InitializePropertyValues(gridControl1, gridControlManager);
                    gridControl1.EndUpdate();
                    System.Windows.Forms.Cursor.Hide();
                   
                    break;
                }
            }
        }

        /// <summary>
        /// This method is used to hide the components(columns) in the selected grid control instances.
        /// This is used when a user deselect columns from the "Plant Item" tree display.
        /// </summary>
        /// <param name="arrayUnSelectedRecords"></param>
        public void HideComponents(ArrayList arrayUnSelectedRecords)
        {
            IDictionaryEnumerator myenum = GridManagerHash.GetEnumerator();
            while (myenum.MoveNext())
            {
                DictionaryEntry din = (DictionaryEntry)myenum.Current;
                GridControl gridControlInstance = (GridControl)din.Key;
                GridControlManager gridControlManager = din.Value as GridControlManager;
                // Rows are reset to visible and hidden again from the new list. The IsVisible flag
                // is kept on each row header so that the re-sort in gridControlInstance_CellClick
                // hides the same components after reordering.
                gridControlInstance.RowHiddenEntries.Clear();
                ArrayList arrayHiddingRows = gridControlManager.RowHeader;
                for (int i = 0; i < arrayHiddingRows.Count; i++)
                {
                    CellHeader cellData = arrayHiddingRows[i] as CellHeader;
                    cellData.IsVisible = true;
                    // Rows are matched by component or aggregate ID, and the hidden row is header
                    // index + 4.
                    if (arrayUnSelectedRecords.Contains(cellData.ID))
                    {
                        cellData.IsVisible = false;
                        gridControlInstance.RowHiddenEntries.Add(new GridRowHidden(i + DATA_ROW_START));
                    }
                }
                gridControlInstance.Refresh();
            }

        }

        /// <summary>
        /// This is called by HIDE ATTRIBUTE.
        /// </summary>
        /// <param name="arrayUnSelectedRecords">contains unselected item to be hidden</param>
        public void HideProperties(ArrayList arrayUnSelectedRecords)
        {
            IDictionaryEnumerator myenum = GridManagerHash.GetEnumerator();
            while (myenum.MoveNext())
            {
                DictionaryEntry din = (DictionaryEntry)myenum.Current;
                GridControl gridControlInstance = (GridControl)din.Key;
                GridControlManager gridControlManager = din.Value as GridControlManager;

                // Columns are matched by property ID, so every mode column of a listed property is
                // hidden. Columns hidden earlier stay hidden.
                ArrayList arrayHiddingCols = gridControlManager.ColHeader;
                for (int i = 0; i < arrayHiddingCols.Count; i++)
                {
                    CellHeader cellData = arrayHiddingCols[i] as CellHeader;
                    if (arrayUnSelectedRecords.Contains(cellData.ID))
                    {
                        gridControlInstance.ColHiddenEntries.Add(new GridColHidden(i + DATA_COL_START));
                    }
                }

                gridControlInstance.Refresh();
            }

        }

        public void Save(string name, string desc, string levelID)
        {

            BELLATORUnifiedViewSearchCrtiteria unifiedSearchCrit = new BELLATORUnifiedViewSearchCrtiteria();


            // An existing view with the same name is looked for first, and the user may cancel or
            // replace it.
            IEnumerator ienum = BELLATORModel.ChildModel.UnifiedViewSearchCrtiterias.GetEnumerator();
            string overrideID = null;
            string UserId = _bellatorApp.DBManagerObj.AccessControlModel.UserID;
            string userSettingID = null;
            while (ienum.MoveNext())
            {
                BELLATORUnifiedViewSearchCrtiteria objX = ienum.Current as BELLATORUnifiedViewSearchCrtiteria;

                if (objX.Name == name)
                {
                    DialogResult dlg = BELLATORMessagBox.ShowMessage("SID_QUERYNAME_DUPLICATE", "SID_LABEL",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (dlg == DialogResult.No)
                    {
                        // Answering No returns before anything is written.
                        return;
                    }
                    // On replace, the old record's user settings ID is reused. The old view
                    // record, its model entry, its group level and its level link are all deleted.
                    overrideID = objX.ID;
                    userSettingID = objX.UserSettingsID;
                    objX.ObjectState = DBOperation.Delete;
                    _bellatorApp.DBManagerObj.CommitObject(objX);
                    BELLATORUnifiedViewSearchCrtiteria childCrit =
                            BELLATORModel.ChildModel.UnifiedViewSearchCrtiterias.GetUnifiedViewByID(objX.ID);
                    if (unifiedSearchCrit != null)
                    {

                        UserId = childCrit.UserID;
                        childCrit.ObjectState = DBOperation.Delete;
                        BELLATORModel.ChildModel.UnifiedViewSearchCrtiterias.Remove(childCrit);
                        BELLATORSearchGroupLevel levelObj1 = new BELLATORSearchGroupLevel();
                        levelObj1.LevelID = childCrit.ID;
                        levelObj1.ObjectState = DBOperation.Delete;
                        _bellatorApp.DBManagerObj.CommitObject(levelObj1);
                        BELLATORSearchGroupLevelLink link1 = new BELLATORSearchGroupLevelLink();
                        _bellatorApp.DBManagerObj.PopulateObject(link1, typeof(BELLATORSearchGroupLevelLink), " where ChildID = '" + EscapeSql(childCrit.ID) + "'");
                        link1.ObjectState = DBOperation.Delete;
                        _bellatorApp.DBManagerObj.CommitObject(link1);
                    }
                    break;

                }
            }

            // The current layout of every panel is serialized before the settings record is
            // written.
            GridPersistanceUtil grid = _gridPersistance;
            grid.GridCollection = _pnlCollection;
            grid.SaveGridSettings(true, false);
            BELLATORUserSetting ls = new BELLATORUserSetting();
            // A new view takes the fresh settings object's ID. A replaced view loads its old
            // settings record, deletes it, and re-adds it below under the same ID with the new
            // bytes.
            if (userSettingID == null)
            {
                userSettingID = ls.ID;
            }
            else
            {
                _bellatorApp.DBManagerObj.PopulateObject(ls, typeof(BELLATORUserSetting),
                    " WHERE ID='" + EscapeSql(userSettingID) + "'");

                ls.ObjectState = DBOperation.Delete;
                _bellatorApp.DBManagerObj.CommitObject(ls);
            }
            unifiedSearchCrit.UserSettingsID = userSettingID;
            ls.UserSettings = grid.GetUserSettingsXmlBytes();
            ls.ObjectState = DBOperation.Add;
            _bellatorApp.DBManagerObj.CommitObject(ls, _bellatorApp.DBManagerObj.AccessControlModel.UserID);


            unifiedSearchCrit.Name = name;
            unifiedSearchCrit.Description = desc;
            unifiedSearchCrit.ObjectState = DBOperation.Add;
            // The template class names this controller, so the saved view opens with it again.
            unifiedSearchCrit.TemplateClass =
                "Valnoria.LightRidge.PEAdvisor.CommonViews.GridTransposedSavedViewController";
            _bellatorApp.DBManagerObj.CommitObject(unifiedSearchCrit);
            BELLATORModel.ChildModel.UnifiedViewSearchCrtiterias.Add(unifiedSearchCrit);

            // SearchQueryID now points at the new view, so a later LoadPanel or CreateXAxis in
            // this controller reads it.
            SearchQueryID = unifiedSearchCrit.ID;
            #region "Saved View"
            BELLATORUnifiedViewSearchCrtiterias objUnifiedSearchItems =
                    new BELLATORUnifiedViewSearchCrtiterias();
            BELLATORUnifiedViewSearchItemConditions objUnifiedSearchItemCons =
                new BELLATORUnifiedViewSearchItemConditions();
            BELLATORSearchCriteriaUserSpecificUIUOMs objSearchCriteriaUserSpecificUIUOMs =
                new BELLATORSearchCriteriaUserSpecificUIUOMs();

            // Items and conditions of all grids are gathered into shared collections and committed
            // together after the loop.
            IDictionaryEnumerator myenums = GridManagerHash.GetEnumerator();
            while(myenums.MoveNext())
            {
                DictionaryEntry din = (DictionaryEntry)myenums.Current;
                GridControl gridControl = (GridControl)din.Key;
                GridControlManager gridControlManager = din.Value as GridControlManager;
               
                #region Save Rows
                // Every row criteria becomes a saved item with one condition record per search
                // condition.
                ArrayList arrayRowList = gridControlManager.RowList;
                for (int r = 0; r < arrayRowList.Count; r++)
                {
                    SearchCriteria searchCritRow = arrayRowList[r] as SearchCriteria;
                    BELLATORUnifiedViewSearchItem item = new BELLATORUnifiedViewSearchItem();
                    item.Type = searchCritRow.ObjType.ToString();
                    item.SearchCriteriaID = unifiedSearchCrit.ID;
                    objUnifiedSearchItems.Add(item);

                    ArrayList alPropCols = searchCritRow.ArrListSearchCondition;
                    for (int y = 0; y < alPropCols.Count; y++)
                    {
                        SearchCondition condition = alPropCols[y] as SearchCondition;
                        BELLATORUnifiedViewSearchItemCondition itemCond =
                                 new BELLATORUnifiedViewSearchItemCondition();
                        itemCond.SearchCriteriaID = unifiedSearchCrit.ID;
                        itemCond.SearchCriteriaItemID = item.ID;
                        itemCond.Name = condition.Name;
                        itemCond.ConditionValue = condition.Value;
                        itemCond.Oper = condition.Operator;
                        objUnifiedSearchItemCons.Add(itemCond);
                    }
                }
                #endregion

                #region Save Columns
                // Every column criteria is saved the same way, then its column ID is rebuilt to
                // look up a chosen display unit.
                ArrayList arrayColList = gridControlManager.ColList;
                for (int c = 0; c < arrayColList.Count; c++)
                {
                    string lkupPropID = null;
                    string lkupQualID = null;
                    string masterProp = null;
                    string HiddenPropID = null;
                    string HiddenPropIDAndMasterPropID = null;
                    string uom = null;
                    
                    SearchCriteria searchCritCol = arrayColList[c] as SearchCriteria;
                    BELLATORUnifiedViewSearchItem item = new BELLATORUnifiedViewSearchItem();
                    item.Type = searchCritCol.ObjType.ToString();
                    item.SearchCriteriaID = unifiedSearchCrit.ID;
                    objUnifiedSearchItems.Add(item);

                    ArrayList alPropCols = searchCritCol.ArrListSearchCondition;
                    for (int y = 0; y < alPropCols.Count; y++)
                    {
                        SearchCondition condition = alPropCols[y] as SearchCondition;
                        BELLATORUnifiedViewSearchItemCondition itemCond =
                                 new BELLATORUnifiedViewSearchItemCondition();
                        itemCond.SearchCriteriaID = unifiedSearchCrit.ID;
                        itemCond.SearchCriteriaItemID = item.ID;
                        itemCond.Name = condition.Name;
                        itemCond.ConditionValue = condition.Value;
                        itemCond.Oper = condition.Operator;
                        objUnifiedSearchItemCons.Add(itemCond);

                    }
                    // The column ID is rebuilt in the formats CreateXAxis uses
                    // (qualifier|lookup|master, or master|lookup), so that it matches the key
                    // under which the chosen unit was recorded.
                    if (searchCritCol.ObjType == typeof(BELLATORSiteGroupPropertyQualifierValue))
                    {
                        foreach (SearchCondition condition in alPropCols)
                        {
                            if (condition.Name == "LookUpPropertiesID") lkupPropID = condition.Value;
                            if (condition.Name == "LookUpQualifierID") lkupQualID = condition.Value;
                            if (condition.Name == "MasterPropID") masterProp = condition.Value;

                        }
                        BELLATORLookUpProperty lookUpProp = BELLATORModel.LookUpProperties.getLookUpPropertyForLkupPropID(lkupPropID);

                        // With only a master property ID, that ID itself is the key.
                        if (masterProp != null)
                        {
                            HiddenPropID = masterProp;                          
                        }
                        if (lkupQualID != null && masterProp != null && lkupPropID != null)
                        {
                            BELLATORLookUpQualifier lkupQualifier =
                                BELLATORModel.LookUpQualifiers.getLookUpQualifierForLkupQualifierID(lkupQualID);
                            if (lkupQualifier != null)
                            {
                                BELLATORQualifier qualifier =
                                    BELLATORModel.Qualifiers.getQualifierObjectForQualifierID(lkupQualifier.QualifierID);
                                HiddenPropID = qualifier.QualifierID + "|" + lookUpProp.LookUpPropertiesID + "|" + masterProp;
                            }
                        }
                        else if (masterProp != null && lkupPropID != null)
                        {
                            HiddenPropID = masterProp + "|" + lookUpProp.LookUpPropertiesID; 
                        }

                        // Column SiteComponentProperty (For example Oil GRAVITY)
                    } else if (searchCritCol.ObjType == typeof(BELLATORSiteComponentPropertyValue))
                    {
                        // For site component property columns, the SiteComponentPropertyID
                        // condition value is the key.
                        foreach (SearchCondition condition in alPropCols)
                        {
                            if (condition.Name == "SiteComponentPropertyID") HiddenPropIDAndMasterPropID = condition.Value;
                            if (HiddenPropIDAndMasterPropID != null)
                            {
                                HiddenPropID = HiddenPropIDAndMasterPropID;
                            }
                        }

                    }
                    // A unit recorded in the shared dictionary for this key is saved against the
                    // item's ID, which is what CreateXAxis queries when restoring.
                    uom = ChangedUIUOMDictionary.RetrieveUOM(typeof(GridSavedViewController), HiddenPropID);
                    if (uom != null)
                    {
                        BELLATORSearchCriteriaUserSpecificUIUOM objSearchCriteriaUserSpecificUIUOM =
                            new BELLATORSearchCriteriaUserSpecificUIUOM();
                        objSearchCriteriaUserSpecificUIUOM.PropertyID = item.ID;
                        objSearchCriteriaUserSpecificUIUOM.UIUomID = uom;
                        objSearchCriteriaUserSpecificUIUOM.IsVisible = true;
                        objSearchCriteriaUserSpecificUIUOMs.Add(objSearchCriteriaUserSpecificUIUOM);
                    }

                }

               #endregion

                #region Save UOMs
                // Conditions whose value matches a header ID in this grid's UIUOMHash (filled by
                // ChangeUOMSet) also get a unit record, keyed by the condition's ID. Conditions
                // gathered for earlier grids are checked again against each later grid's table.
                IEnumerator myiEnumerator = objUnifiedSearchItemCons.GetEnumerator();
                while (myiEnumerator.MoveNext())
                {
                    BELLATORUnifiedViewSearchItemCondition objUnifiedSearchItemCon 
                        = myiEnumerator.Current as BELLATORUnifiedViewSearchItemCondition;
                    if (gridControlManager.UIUOMHash.ContainsKey(objUnifiedSearchItemCon.ConditionValue))
                    {
                        BELLATORSearchCriteriaUserSpecificUIUOM objSearchCriteriaUserSpecificUIUOM =
                            new BELLATORSearchCriteriaUserSpecificUIUOM();
                        objSearchCriteriaUserSpecificUIUOM.PropertyID = objUnifiedSearchItemCon.ID;
                        objSearchCriteriaUserSpecificUIUOM.UIUomID =(string)
                        gridControlManager.UIUOMHash[objUnifiedSearchItemCon.ConditionValue];
                        objSearchCriteriaUserSpecificUIUOM.IsVisible = true;
                        objSearchCriteriaUserSpecificUIUOMs.Add(objSearchCriteriaUserSpecificUIUOM);
                    }
                }
                #endregion

            }
            // Dictionary entries for this type are cleared once they are turned into records.
            ChangedUIUOMDictionary.Clear(typeof(GridSavedViewController));

            //Commit the UOM changes
            if (objUnifiedSearchItems.Count > 0)
                _bellatorApp.DBManagerObj.CommitCollection(objUnifiedSearchItems);
            // Only non-empty collections are committed.
            if (objUnifiedSearchItemCons.Count > 0)
                _bellatorApp.DBManagerObj.CommitCollection(objUnifiedSearchItemCons);
            if (objSearchCriteriaUserSpecificUIUOMs.Count > 0)
                _bellatorApp.DBManagerObj.CommitCollection(objSearchCriteriaUserSpecificUIUOMs);
            objSearchCriteriaUserSpecificUIUOMs.RefreshCollection();
            #endregion


          // The view is filed in the tree under levelID through a level record and a parent link.
          BELLATORSearchGroupLevel levelObj = new BELLATORSearchGroupLevel();
            levelObj.LevelID = unifiedSearchCrit.ID;
            levelObj.UserID = _bellatorApp.DBManagerObj.AccessControlModel.UserID;
            levelObj.Name = name;
            levelObj.Description = desc;
            levelObj.Type = "UnifiedView";
            BELLATORSearchGroupLevelLink link = new BELLATORSearchGroupLevelLink();
            link.ChildID = unifiedSearchCrit.ID;
            link.ParentID = levelID;
            link.ObjectState = DBOperation.Add;
            _bellatorApp.DBManagerObj.CommitObject(levelObj);
            _bellatorApp.DBManagerObj.CommitObject(link);
            String sCrit2ID = unifiedSearchCrit.ID;
            // IOScreenUtilities saves further per-grid state for the new view ID before the
            // success message.
            IOScreenUtilities.Save(sCrit2ID, GridManagerHash, false);
            BELLATORMessagBox.ShowMessage("SID_SAVE_VIEW_SUCCESSFULLY", true);
        }
        
        /// <summary>
        /// Handlers look up their sender in this table, so replacing it detaches every existing
        /// grid from its manager.
        /// </summary>
        public Hashtable GridManagerHash
        {
            get
            {
                return _gridManagerHash;
            }
            set
            {
                _gridManagerHash = value;
            }
        }
        private GridPersistanceUtil GridPersistance
        {
            get
            {
                return _gridPersistance;
            }
            set
            {
                _gridPersistance = value;
            }
        }
        #region "Event Handlers"
        /// <summary>
        /// When the value changes in the Grid control instance a global flag is set to indicate if the database changes 
        /// should be refreshed in the Gridview controller.This is called after every save.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gridManager_ForeColorChanged(object sender, ColorEventArgs e)
        {
            // The grid is found by scanning for the manager that raised the event, and the cell at
            // e.Row, e.Col takes the value's new text color.
            GridControlManager gridControlManager = sender as GridControlManager;
            IDictionaryEnumerator myenum = GridManagerHash.GetEnumerator();
            while (myenum.MoveNext())
            {
                GridControlManager gcm = myenum.Value as GridControlManager;
                if (gcm == gridControlManager)
                {
                    GridControl gridControlInstance = myenum.Key as GridControl;
                    IPropertyValue iPropValue = e.PropValueObj as IPropertyValue;
                    gridControlInstance.Model[e.Row, e.Col].TextColor = iPropValue.GetForeColor();
                    break;
                }

            }
        }

        /// <summary>
        /// When the value changes in the Grid control instance a global flag is set to indicate if the database changes 
        /// should be refreshed in the Gridview controller.This is called after every save.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gridManager_BackColorChanged(object sender, ColorEventArgs e)
        {
            // Same scan as for fore color; the cell takes the value's new back color.
            GridControlManager gridControlManager = sender as GridControlManager;
            IDictionaryEnumerator myenum = GridManagerHash.GetEnumerator();
            while (myenum.MoveNext())
            {
                GridControlManager gcm = myenum.Value as GridControlManager;
                if (gcm == gridControlManager)
                {
                    GridControl gridControlInstance = myenum.Key as GridControl;
                    IPropertyValue iPropValue = e.PropValueObj as IPropertyValue;
                    gridControlInstance.Model[e.Row, e.Col].BackColor = iPropValue.GetBackColor();
                    break;
                }

            }
        }

        /// <summary>
        /// This is used to take care when a value is seletected from the drop down so that the current still is validated and processed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gridControlInstance_CurrentCellCloseDropDown(object sender,
                                                                  Syncfusion.Windows.Forms.PopupClosedEventArgs e)
        {
            GridControl gridControl = sender as GridControl;
            // Commits the drop-down choice into the current cell at once and repaints.
            gridControl.CurrentCell.ConfirmChanges();
            gridControl.Refresh();
        }

        /// <summary>
        /// This method is raises based on when a cell is validating.It validates the content of the cell and si
        /// responsilbe for processing and comitting the changes to the propert value object and making it persist.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gridControlInstance_CurrentCellValidating(object sender, CancelEventArgs e)
        {
            GridControl gridControlInstance = sender as GridControl;

            int iRow = gridControlInstance.CurrentCell.RowIndex;
            int iCol = gridControlInstance.CurrentCell.ColIndex;
            // Grids that are not in the table are left alone.
            GridControlManager gridManager = GridManagerHash[gridControlInstance] as GridControlManager;
            if (gridManager == null)
                return;

            // Row 3 beyond column 2 holds UOM combos, so a change there converts the displayed
            // values. Data cells write the edited text into their value object.
            if (iRow == UOM_ROW && iCol > UOM_COL)
            {
                changePropertyValueForUOM(gridControlInstance, gridManager, iRow, iCol);
            }

            if (iRow >= DATA_ROW_START && iCol >= DATA_COL_START)
            {
                if (!changePropertyValue(gridControlInstance, gridManager,
                    iRow, iCol))
                {
                    gridControlInstance.CurrentCell.ResetCurrentCellWithoutDeactivate();
                    gridControlInstance.CurrentCell.Refresh();
                    e.Cancel = true;
                }
            }
      
        }

        /// <summary>
        /// This method raises the event when the cell validation fails so the calller cell can stay seleceted.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gridControlInstance_CurrentCellStartEditing(object sender, CancelEventArgs e)
        {
            GridControl gridControlInstance = sender as GridControl;

            // Editing is refused for grids not in the table, for data cells without a value
            // object, and for values reporting that they are not editable. Cells above or left of
            // the data area are left to their read-only styles.
            if (GridManagerHash[gridControlInstance] == null)
            {
                e.Cancel = true;
                return;
            }

            int iRow = gridControlInstance.CurrentCell.RowIndex;
            int iCol = gridControlInstance.CurrentCell.ColIndex;
            if (iRow < DATA_ROW_START || iCol < DATA_COL_START) return;

            GridControlManager gridControlManager = GridManagerHash[gridControlInstance] as GridControlManager;
            CellHeader cellData = gridControlManager.ColHeader[iCol - DATA_COL_START] as CellHeader;
            CellHeader rowData = gridControlManager.RowHeader[iRow - DATA_ROW_START] as CellHeader;
            object propValue = GetPropertyValueObject(rowData, cellData);
            if (propValue != null)
            {
                IPropertyValue iPropValue = propValue as IPropertyValue;
                if (!iPropValue.GetEditableState())
                    e.Cancel = true;
            }
            else
            {
                e.Cancel = true;
            }


        }

        /// <summary>
        /// This method is called when a cell is click on the grid. A left click is handled to initial sorting on the cell if and only if the cell region is null.
        /// This is done because we have a hidden row that has no content.
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gridControlInstance_CellClick(object sender, GridCellClickEventArgs e)
        {
            if (e.MouseEventArgs.Button == MouseButtons.Left)
            {
                // Only a left click on cell (1, 1), the plant item heading, acts. Rows are sorted
                // by name, values are rebound, and rows hidden by HideComponents are hidden again
                // at their new positions.
                if (e.RowIndex == 1 && e.ColIndex == 1)
                {
                    GridControl gridControlInstance = sender as GridControl;
                    gridControlInstance.ResetVolatileData();
                    gridControlInstance.BeginUpdate();
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                    System.Windows.Forms.Cursor.Show();
                    if (GridManagerHash[gridControlInstance] != null)
                    {
                        GridControlManager gridControlManager =
                            GridManagerHash[gridControlInstance] as GridControlManager;
                        SortCol(e.ColIndex, gridControlInstance, gridControlManager);

                        InitializePropertyValues(gridControlInstance, gridControlManager);
                        ArrayList arrayRowHeader = gridControlManager.RowHeader;
                        //hide the rows based on the isvisible variables.
                        gridControlInstance.RowHiddenEntries.Clear();
                        for (int j = 0; j < arrayRowHeader.Count; j++)
                        {
                            CellHeader cellData = arrayRowHeader[j] as CellHeader;
                            if (!cellData.IsVisible)
                            {
                                gridControlInstance.RowHiddenEntries.Add(new GridRowHidden(j + DATA_ROW_START));
                            }
                        }
                    }
                    gridControlInstance.EndUpdate();
                    System.Windows.Forms.Cursor.Hide();                  
                }
            }
        }


        /// <summary>
        /// This method is called when the user presses a keyboard.
        /// It is called here to handle the deletion of the values in the selected range through the 
        /// "delete" key stroke.
        /// </summary>
        /// <param name="sender">GridControlInstance</param>
        /// <param name="e"> key event args</param>
        void gridControlInstance_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                bool bOK = true;
                GridControl gridControlInstance = sender as GridControl;
                // Delete outside edit mode clears every value in the active range after the user
                // confirms.
                if (e.KeyCode == Keys.Delete && !gridControlInstance.CurrentCell.IsEditing)
                {
                    GridRangeInfoList gril = new GridRangeInfoList();
                    gridControlInstance.Selections.GetSelectedRanges(out gril, true);
                    int iTopRow = gril.ActiveRange.Top;
                    int iBottomRow = gril.ActiveRange.Bottom;
                    int iRightCol = gril.ActiveRange.Right;
                    int iLeftCol = gril.ActiveRange.Left;
                    GridControlManager gridControlManager = GridManagerHash[gridControlInstance] as GridControlManager;
                    ArrayList arrayRowHeader = gridControlManager.RowHeader;
                    ArrayList arrayColHeader = gridControlManager.ColHeader;
                    if (GridManagerHash[gridControlInstance] == null)
                    {
                        e.Handled = true;
                        return;
                    }
                    // Any non-editable value in the range cancels the whole deletion. The break
                    // leaves only the inner loop, but bOK stays false.
                    for (int r = iTopRow; r <= iBottomRow; r++)
                    {
                        for (int c = iLeftCol; c <= iRightCol; c++)
                        {
                            CellHeader rowData =
                                arrayRowHeader[r - DATA_ROW_START] as CellHeader;
                            string propID = rowData.ID;
                            Type objType = rowData.SearchCriteriaObj.ObjType;
                            CellHeader colData =
                                arrayColHeader[c - DATA_COL_START] as CellHeader;
                            string modeID = colData.ModeID;
                            string attributeID = colData.ID;
                            object propValue = GetPropertyValueObject(rowData, colData);
                            if (propValue != null)
                            {
                                IPropertyValue iPropValue = propValue as IPropertyValue;
                                if (!iPropValue.GetEditableState())
                                {
                                    e.Handled = true;
                                    bOK = false;
                                    break;
                                }
                            }
                        }
                    }
                    if (bOK)
                    {
                        DialogResult dr = BELLATORMessagBox.ShowMessage("SID_DELETE_VALUE", "SID_LABEL",
                                MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        if (dr == DialogResult.No)
                        {
                            e.Handled = true;
                        }
                        else
                        {
                            // Each cell is cleared through cascadeChangesToPropValues, which also
                            // updates overrides.
                            for (int r = iTopRow; r <= iBottomRow; r++)
                            {
                                for (int c = iLeftCol; c <= iRightCol; c++)
                                {
                                    cascadeChangesToPropValues(gridControlInstance, gridControlManager, r, c);
                                }
                            }
                        }
                    }

                }
            }
            catch (Exception ex) 
            {
                // Errors are logged and swallowed, so a failing delete leaves the cells as they
                // were when it failed.
                Logger.LogMessage(typeof(IOScreenUtilities), ex.Message, Logger.Level.ERROR);
            }
           
        }
        /// <summary>
        /// This method is used to raise an event when the cell values are accepted and sets a global flag to indicate
        /// a change.This is called after every save.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gridControlInstance_CurrentCellAcceptedChanges(object sender, CancelEventArgs e)
        {
            GridControl gridControlInstance = sender as GridControl;

            // A row whose column 2 text is the UOM label, that is row 3, does not count as a value
            // change. Other accepted edits set the static changed flag of the hosting form type,
            // SavedViewForm or UnifiedViewResultForm.
            if (gridControlInstance[gridControlInstance.CurrentCell.RowIndex, UOM_COL].Text != IOSchemes.UOM_HEADER_NAME)
            {
                if (gridControlInstance.Parent.FindForm().GetType() == typeof(SavedViewForm))
                {
                    SavedViewForm.BPropertyValChanged = true;
                }
                else if (gridControlInstance.Parent.FindForm().GetType() == typeof(UnifiedViewResultForm))
                {
                    UnifiedViewResultForm.BUnifiedResultFormChange = true;
                }
            }

        }

        /// <summary>
        /// This method is raising before the rows are moved. The move is recorded in the GridPersistance manager 
        /// and used later during save.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gridControlInstance_RowsMoving(object sender, GridRangeMovingEventArgs e)
        {
            GridControl gridControlInstance = sender as GridControl;
            // This condition is to make sure that the row can be moved only in certain situations.

            if (e.Target < DATA_ROW_START || e.From < DATA_ROW_START)
            {
                e.Cancel = true;
                return;
            }

            // The move is recorded in three parallel lists (from, count, target) for the saved
            // layout.
            _gridPersistance._arrGridRowMove[0].Add(e.From);
            _gridPersistance._arrGridRowMove[1].Add(e.Count);
            _gridPersistance._arrGridRowMove[2].Add(e.Target);
            if (GridManagerHash[gridControlInstance] != null)
            {
                GridControlManager gridControlManager = GridManagerHash[gridControlInstance] as GridControlManager;


                int From = e.From;
                int Target = e.Target;
                int Count = e.Count;
                ArrayList arrayRowHeader = gridControlManager.RowHeader;
                int iRowStartPos = DATA_ROW_START;
                int iFrom = -1;
                int iTo = -1;
                // RowHeader is reordered to match, one header at a time. Moving up with From 6,
                // Count 2 and Target 4, each pass takes index 3 (row 7 first, then row 6) and
                // inserts it at index 0, leaving rows 6 and 7 at indexes 0 and 1.
                if (From > Target)
                {
                    iFrom = From + (Count - 1);
                    iTo = Target;
                }
                else
                {
                    iFrom = From;
                    iTo = Target + Count - 1;
                }
                for (int i = 0; i < Count; i++)
                {
                    CellHeader cellHeaderRowHeader = (CellHeader)arrayRowHeader[iFrom - iRowStartPos];
                    arrayRowHeader.RemoveAt(iFrom - iRowStartPos);
                    arrayRowHeader.Insert(iTo - iRowStartPos, cellHeaderRowHeader);

                }
            }

        }

        /// <summary>
        /// This method is used to raise an event after the row has been successfullu moved from one location to another and it is also 
        /// responsible to inialize the values into the Grid.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gridControlInstance_RowsMoved(object sender, GridRangeMovedEventArgs e)
        {
            GridControl gridControlInstance = sender as GridControl;
            if (GridManagerHash[gridControlInstance] != null)
            {
                GridControlManager gridControlManager = GridManagerHash[gridControlInstance] as GridControlManager;

                // After the move, values are rebound against the reordered RowHeader, and the sort
                // indicator in row 1 is reset because the rows are no longer sorted.
                InitializePropertyValues(gridControlInstance, gridControlManager);
                if (gridControlInstance.CurrentCell.IsEditing)
                    gridControlInstance.CurrentCell.EndEdit();
                for (int i = 1; i <= gridControlInstance.ColCount; i++)
                    if (gridControlInstance[1, i].CellType == "ColumnHeaderCell")
                    {
                        gridControlInstance[1, i].CellType = "Header";
                        break;
                    }
            }
        }

        /// <summary>
        /// This method is used to raise an event when columns are about to be moved from one location to another.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gridControlInstance_ColsMoving(object sender, GridRangeMovingEventArgs e)
        {
            GridControl gridControlInstance = sender as GridControl;

            if (GridManagerHash[gridControlInstance] != null)
            {
                GridControlManager gridControlManager = GridManagerHash[gridControlInstance] as GridControlManager;


                int From = e.From;
                int Target = e.Target;
                int Count = e.Count;
                ArrayList arrayColHeader = gridControlManager.ColHeader;
                int iColStartPos = DATA_COL_START;
                int iFrom = -1;
                int iTo = -1;
                // ColHeader is reordered with the same one-step-at-a-time scheme as rows, keeping
                // header index = column − 3.
                if (From > Target)
                {
                    iFrom = From + (Count - 1);
                    iTo = Target;
                }
                else
                {
                    iFrom = From;
                    iTo = Target + Count - 1;
                }
                for (int i = 0; i < Count; i++)
                {
                    CellHeader cellHeaderColHeader = (CellHeader)arrayColHeader[iFrom - iColStartPos];
                    arrayColHeader.RemoveAt(iFrom - iColStartPos);
                    arrayColHeader.Insert(iTo - iColStartPos, cellHeaderColHeader);
                }
            }
            // Column moves are recorded after the reorder, for the saved layout.
            _gridPersistance._arrGridColMove[0].Add(e.From);
            _gridPersistance._arrGridColMove[1].Add(e.Count);
            _gridPersistance._arrGridColMove[2].Add(e.Target);
        }

        private void gridControlInstance_Paint(object sender, PaintEventArgs e)
        {
            GridControl gridControlInstance = sender as GridControl;
            if (GridManagerHash[gridControlInstance] != null)
            {
                GridControlManager gridManager = GridManagerHash[gridControlInstance] as GridControlManager;
                
                // The manager's HeaderText is drawn over row 0 in the column header font and
                // color, across the grid's width.
                GridStyleInfo gridStyleInfo = gridControlInstance.BaseStylesMap["Column Header"].StyleInfo;
                int iTopRow = gridControlInstance.RowIndexToVScrollPixelPos(HEADER_ROW);
                int iLeftRow = gridControlInstance.ColIndexToHScrollPixelPos(HEADER_COL - 1);
                int formSizeRow = gridControlInstance.RowHeights.GetSize(HEADER_ROW);

                StringFormat stringF = new StringFormat();
                stringF.Alignment = StringAlignment.Near;
                stringF.LineAlignment = StringAlignment.Center;

                Graphics graph = e.Graphics;
                int elementWidthRow = gridControlInstance.Width;
                graph.DrawString(gridManager.HeaderText, gridStyleInfo.GdipFont,
                  new SolidBrush(gridStyleInfo.TextColor),
                  new RectangleF(iTopRow, iLeftRow, elementWidthRow, formSizeRow), stringF);
            }
        }

        /// <summary>
        /// This method is used to display the propervalues header and the UOMs header. This is done to provide direct control
        /// over the columns/properties in the grid. For example users can hide modes,users can customize different UOMs etc.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gridControlInstance_SelectionChanged(object sender, GridSelectionChangedEventArgs e)
        {
            GridControl gridControlInstance = sender as GridControl;
            // Only a range selection that starts in row 0 inside the data columns is handled; any
            // other selection disables the column move buttons.
            if (e.Range.Top == HEADER_ROW && e.Range.Left >= DATA_COL_START)
            {
                if (e.Reason != GridSelectionReason.SelectRange)
                    return;
                int modeCount = 0;
                ArrayList arrModes = new ArrayList();
                // The first and last modes with ViewSelection on are found in ProjectModes order.
                foreach (BELLATORMode conf in BELLATORModel.ProjectModes)
                {
                    if (conf.ViewSelection)
                    {
                        modeCount++;
                        arrModes.Add(conf);
                    }
                }
                string sMinMode = null;
                string sMaxMode = null;
                if (arrModes.Count > 0)
                {
                    BELLATORMode firstMode = arrModes[0] as BELLATORMode;
                    BELLATORMode lastMode = arrModes[arrModes.Count - 1] as BELLATORMode;
                    sMinMode = firstMode.ModeId;
                    sMaxMode = lastMode.ModeId;
                }
                if (GridManagerHash[gridControlInstance] != null)
                {
                    GridControlManager gridManager = GridManagerHash[gridControlInstance] as GridControlManager;
                    ArrayList arrayColHeader = gridManager.ColHeader;
                    CellHeader firstHeader = (CellHeader)arrayColHeader[e.Range.Left - DATA_COL_START];
                    CellHeader lastHeader = (CellHeader)arrayColHeader[e.Range.Right - DATA_COL_START];
                    // When the selection runs from the first visible mode's column to the last
                    // visible mode's column of a block, it is widened by the hidden modes at each
                    // end. Mode IDs are parsed as integers and their differences used as column
                    // offsets: with modes 1 to 4 and only 2 and 3 visible, a selection of columns
                    // 4 to 5 grows to 3 to 6.
                    if (firstHeader.ModeID == sMinMode && lastHeader.ModeID == sMaxMode)
                    {

                        BELLATORMode fModes = BELLATORModel.ProjectModes[0];
                        BELLATORMode eModes = BELLATORModel.ProjectModes[BELLATORModel.ProjectModes.Count - 1];

                        int fModesstr = int.Parse(sMinMode, Valnoria.BusinessObjects.SymConverter.Culture);
                        int fModesstr2 = int.Parse(fModes.ModeId, Valnoria.BusinessObjects.SymConverter.Culture);
                        int firstModeval = fModesstr - fModesstr2;

                        int eModesstr = int.Parse(eModes.ModeId, Valnoria.BusinessObjects.SymConverter.Culture);
                        int endModStr = int.Parse(sMaxMode, Valnoria.BusinessObjects.SymConverter.Culture);
                        int endModeval = eModesstr - endModStr;

                        int left = e.Range.Left - firstModeval;
                        int right = e.Range.Right + endModeval;


                        // The widened range covers every row, and the column move buttons are
                        // enabled.
                        gridControlInstance.Selections.ChangeSelection(gridControlInstance.Selections.Ranges.ActiveRange,
                            GridRangeInfo.Cells(HEADER_ROW, left, gridControlInstance.RowCount, right), false);
                        _bellatorApp.MainFrame.BarItemLeftColMovement.Enabled = true;
                        _bellatorApp.MainFrame.BarItemRightColMovement.Enabled = true;
                    }
                    else
                    {
                        _bellatorApp.MainFrame.BarItemLeftColMovement.Enabled = false;
                        _bellatorApp.MainFrame.BarItemRightColMovement.Enabled = false;
                    }
                }
            }
            else
            {
                _bellatorApp.MainFrame.BarItemLeftColMovement.Enabled = false;
                _bellatorApp.MainFrame.BarItemRightColMovement.Enabled = false;
            }

        }

        /// <summary>
        /// This method is raised by calling the propertyvalue object raise the delegate to initate this event when the dataconfidence of the propertyvalue
        /// changes due to change in the override state.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void iPropValue_DataConfidenceValueChanged(object sender, System.EventArgs e)
        {
            // Copies the value's new confidence level to its override record, found by type:
            // aggregate and grouped aggregate values by property and mode, site group values by
            // ID, all others by property and mode. The overrides window and override points are
            // then refreshed.
            IPropertyValue iPropValue = sender as IPropertyValue;
            string modeID = iPropValue.GetModeID();
            string propID = iPropValue.GetPropertyID();
            if (((object)iPropValue).GetType() ==
                typeof(BELLATORAggregatePropertyValue))
            {
                BELLATORAggregateOverride overrideObj = BELLATORModel.ChildModel.AggregateOverrides.GetOverrideObjectByAggPropertyAndModeID(propID, modeID);
                if (overrideObj != null)
                {
                    overrideObj.DataConfidenceLevelID = iPropValue.GetDataConfidenceLevelID();
                    _bellatorApp.OverridesWindow.SetDataConfidanceLevel(overrideObj.ID);
                }
                _bellatorApp.UpdateAggregateOverridePoints();
                return;
            }
            else if (((object)iPropValue).GetType() == typeof(BELLATORAggregateGroupedPropertyValue))
            {
                BELLATORAggGroupOverride overrideObj = BELLATORModel.ChildModel.GroupAggOverrides.GetOverrideObjectByAggPropertyAndModeID(propID, modeID);
                if (overrideObj != null)
                {
                    overrideObj.DataConfidenceLevelID = iPropValue.GetDataConfidenceLevelID();
                    _bellatorApp.OverridesWindow.SetDataConfidanceLevel(overrideObj.ID);
                }
                _bellatorApp.UpdataGrpAggOverridePoints();
                return;
            }
            else if (((object)iPropValue).GetType() ==
                typeof(BELLATORSiteComponentGroupPropertyValue))
            {
                BELLATORGroupOverride overrideObj = BELLATORModel.ChildModel.GroupOverrides.GetOverrideObjectByValueID(propID);
                if (overrideObj != null)
                {
                    overrideObj.DataConfidenceLevelID = iPropValue.GetDataConfidenceLevelID();
                    _bellatorApp.OverridesWindow.SetDataConfidanceLevel(overrideObj.ID);
                }
                _bellatorApp.UpdateGrpOverridePoints();
                return;
            }
            else
            {
                BELLATOROverride overrideObj = BELLATORModel.ChildModel.Overrides.GetOverrideObjectByPropertyAndModeID(propID, modeID);
                if (overrideObj != null)
                {
                    overrideObj.DataConfidenceLevelID = iPropValue.GetDataConfidenceLevelID();
                    _bellatorApp.OverridesWindow.SetDataConfidanceLevel(overrideObj.ID);
                }
                _bellatorApp.UpdateOverridePoints();
                return;
            }
        }

        private void trendValue(object sender, EventArgs e)
        {
            MenuItem mnu = sender as MenuItem;
            // The grid is the source control of the menu owning the clicked item, and every row
            // and column header of that grid is passed to the dialog.
            GridControl clr1 = mnu.Parent.GetContextMenu().SourceControl as GridControl;
            if (GridManagerHash[clr1] == null) return;
            GridControlManager gridControlManager = GridManagerHash[clr1] as GridControlManager;
            ArrayList rowHeader = gridControlManager.RowHeader;
            ArrayList colHeader = gridControlManager.ColHeader;
            this.trendForm.Text = "Trended Components Window :";
            this.trendForm.BindTree(rowHeader, colHeader, gridControlManager.HeaderText, true);
            trendForm.ShowDialog();
        }

        private void recordValue(object sender, EventArgs e)
        {
            MenuItem mnu = sender as MenuItem;
            // Same lookup as trendValue, opening the shared record dialog instead.
            GridControl clr1 = mnu.Parent.GetContextMenu().SourceControl as GridControl;
            if (GridManagerHash[clr1] == null) return;     
            GridControlManager gridControlManager = GridManagerHash[clr1] as GridControlManager;
            ArrayList rowHeader = gridControlManager.RowHeader;
            ArrayList colHeader = gridControlManager.ColHeader;
            this.recordForm.Text = "Recorded Components Window :";
            this.recordForm.BindTree(rowHeader, colHeader, gridControlManager.HeaderText, false);
            recordForm.ShowDialog();
        }
        /// <summary>
        /// This method raises a when the context menu applies the pop up. This is very important and handles the processing of cutom 
        /// Menuitems which are displayed based on conditions.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void contMenu_Popup(object sender, EventArgs e)
        {
           
            ContextMenu contextMenu = sender as ContextMenu;
            // Items are rebuilt on every opening, from the grid's current cell rather than from
            // the mouse position.
            contextMenu.MenuItems.Clear();
            GridControl gridControlInstance = contextMenu.SourceControl as GridControl;
            if (gridControlInstance == null) return;
            int iRow = gridControlInstance.CurrentCell.RowIndex;
            int iCol = gridControlInstance.CurrentCell.ColIndex;
            CellHeader colData = new CellHeader();
            CellHeader rowData = new CellHeader();
            if (GridManagerHash[gridControlInstance] == null)
                return;
            GridControlManager gridControlManager = GridManagerHash[gridControlInstance] as GridControlManager;

            #region Component Cell or Attribute Cell
            // Component name cells in data rows get record and trend items.
            if (iCol == COMPONENT_COL && iRow > PROPERTIES_ROW && iRow > UOM_ROW)
            {
                MenuItem mi2 = new MenuItem(BELLATORHeaderText.GetHeaderString("SID_RECORDE_PROP_VALUE"), new EventHandler(recordValue));
                contextMenu.MenuItems.Add(mi2);
                MenuItem mi3 = new MenuItem(BELLATORHeaderText.GetHeaderString("SID_TREND_PROP_VALUE"), new EventHandler(trendValue));
                contextMenu.MenuItems.Add(mi3);
            }
            #endregion

            #region Value Cell
            // Value cells get a trend submenu with one item per trend scheme name.
            if (iRow >= DATA_ROW_START && iCol >= DATA_COL_START)
            {
                rowData = gridControlManager.RowHeader[iRow - DATA_ROW_START] as CellHeader;
                colData = gridControlManager.ColHeader[iCol - DATA_COL_START] as CellHeader;

                object propValue = GetPropertyValueObject(rowData, colData);
                if (propValue != null)
                {
                    IPropertyValue iPropValue = propValue as IPropertyValue;

                    MenuItem menuItemTrendValue = new MenuItem(BELLATORHeaderText.GetHeaderString("SID_VIEW_TREND"));
                    foreach (string key in UserControlTrendOptions.HtSchemes.Keys)
                    {
                        MenuItem menu = new MenuItem(key, new EventHandler(viewTrend));
                        menuItemTrendValue.MenuItems.Add(menu);
                    }

                    menuItemTrendValue.Index = 0;
                    contextMenu.MenuItems.Add(menuItemTrendValue);

                    // Non-editable values get only the trend submenu. Editable values also get the
                    // override and trust items at positions 1 to 7, after which ProcessMenuItems
                    // enables and ticks them.
                    if (!iPropValue.GetEditableState())
                    {
                        ProcessMenuItems(iPropValue, contextMenu);
                    }

                    else
                    {
                        #region Override off on
                        MenuItem menuItemReset = new MenuItem(BELLATORHeaderText.GetHeaderString("SID_OVERRIDE_VAL_OFF"),
                            new EventHandler(overrideValue));
                        menuItemReset.Index = 1;
                        contextMenu.MenuItems.Add(menuItemReset);
                        #endregion

                        #region Override off on
                        MenuItem menuItemUncertaindMI = new MenuItem(BELLATORHeaderText.GetHeaderString("SID_UNCERTAIN_INPUT"),
                                            new EventHandler(overrideValue));
                        menuItemUncertaindMI.Index = 2;
                        contextMenu.MenuItems.Add(menuItemUncertaindMI);
                        #endregion

                        #region Override off on
                        MenuItem menuItemTrusted = new MenuItem(BELLATORHeaderText.GetHeaderString("SID_TRUSTED_INPUT"),
                                            new EventHandler(overrideValue));
                        menuItemTrusted.Index = 3;
                        contextMenu.MenuItems.Add(menuItemTrusted);
                        #endregion

                        #region Override off on
                        MenuItem menuItemTemporarilyTrusted = new MenuItem(BELLATORHeaderText.
                            GetHeaderString("SID_TEMP_TRUSTER_INPUT"), new EventHandler(overrideValue));
                        menuItemTemporarilyTrusted.Index = 4;
                        contextMenu.MenuItems.Add(menuItemTemporarilyTrusted);
                        #endregion

                        #region Override on loInconfidence

                        MenuItem menuItemUncertainOverride = new MenuItem(
                            BELLATORHeaderText.GetHeaderString("SID_UNCERTAIN_OVERRIDE"), new EventHandler(overrideValue));
                        menuItemUncertainOverride.Index = 5;
                        contextMenu.MenuItems.Add(menuItemUncertainOverride);
                        #endregion

                        #region Override on Confidence
                        MenuItem menuItemTrustedOverride = new MenuItem(
                            BELLATORHeaderText.GetHeaderString("SID_TRUSTED_OVERRIDE"), new EventHandler(overrideValue));
                        menuItemTrustedOverride.Index = 6;
                        contextMenu.MenuItems.Add(menuItemTrustedOverride);
                        #endregion

                        #region Override on InConfidence
                        MenuItem menuItemTemperallyTrustedOverride = new MenuItem(
                            BELLATORHeaderText.GetHeaderString("SID_TEMP_TRUSTER_OVERRIDE"), new EventHandler(overrideValue));
                        menuItemTemperallyTrustedOverride.Index = 6;
                        contextMenu.MenuItems.Add(menuItemTemperallyTrustedOverride);
                        #endregion

                        ProcessMenuItems(iPropValue, contextMenu);
                    }

                }
            }
            #endregion

        }

        /// <summary>
        /// This method is used to raise an event to show the trending values based on the value that is selected from the context Menu item. Based on context menu
        /// item a delegate is raised by the property value object to show the value in the Trend and History manager.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void viewTrend(object sender, EventArgs e)
        {
            MenuItem mItem = sender as MenuItem;
            // The clicked item's text is the trend scheme name.
            string sViewType = mItem.Text;
            ContextMenu contMenu = mItem.GetContextMenu();
            GridControl gridControlInstance = contMenu.SourceControl as GridControl;
            if (GridManagerHash[gridControlInstance] == null) return;
            int iRow = gridControlInstance.CurrentCell.RowIndex;
            int iCol = gridControlInstance.CurrentCell.ColIndex;
            CellHeader colData = new CellHeader();
            CellHeader rowData = new CellHeader();

            GridControlManager gridControlManager = GridManagerHash[gridControlInstance] as GridControlManager;
            rowData = gridControlManager.RowHeader[iRow - DATA_ROW_START] as CellHeader;
            colData = gridControlManager.ColHeader[iCol - DATA_COL_START] as CellHeader;

            object propValue = GetPropertyValueObject(rowData, colData);
            if (propValue != null)
            {
                IPropertyValue iPropValue = propValue as IPropertyValue;
                // Qualifier values are trended as value objects, and site component values through
                // their property and the column's mode; other types show nothing.
                if (iPropValue as object is BELLATORSiteGroupPropertyQualifierValue)
                    _bellatorApp.LRRUIManagerObj.ShowTrend(sViewType, iPropValue, rowData.UIUOMId);
                else if (iPropValue as object is BELLATORSiteComponentPropertyValue)
                {
                    BELLATORSiteComponentPropertyValue sPropValue = (iPropValue as object) as BELLATORSiteComponentPropertyValue;
                    string siteCompPropID = sPropValue.SiteComponentPropertyID;
                    BELLATORSiteComponentProperty scp =
                        BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(siteCompPropID);
                    if (scp != null)
                    {
                        _bellatorApp.LRRUIManagerObj.ShowTrend(sViewType, scp
                            , colData.ModeID, rowData.UIUOMId);
                    }
                }
            }
        }

        /// <summary>
        /// This method is used to raise an event to perfrom the operations on the overrides(manual changes or changes without a 
        /// clear data source) for the propertyvalue objects. 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void overrideValue(object sender, EventArgs e)
        {
            MenuItem mItem = sender as MenuItem;

            ContextMenu contMenu = mItem.GetContextMenu();
            GridControl gridControlInstance = contMenu.SourceControl as GridControl;
            if (GridManagerHash[gridControlInstance] == null) return;
            int iRow = gridControlInstance.CurrentCell.RowIndex;
            int iCol = gridControlInstance.CurrentCell.ColIndex;
            CellHeader colData = new CellHeader();
            CellHeader rowData = new CellHeader();

            GridControlManager gridControlManager = GridManagerHash[gridControlInstance] as GridControlManager;
            rowData = gridControlManager.RowHeader[iRow - DATA_ROW_START] as CellHeader;
            colData = gridControlManager.ColHeader[iCol - DATA_COL_START] as CellHeader;

            object propValue = GetPropertyValueObject(rowData, colData);
            if (propValue != null)
            {
                IPropertyValue iPropValue = propValue as IPropertyValue;

                // The item's position selects the action: 1 turns the override off, 2 to 4 set
                // trusted state 0, 1 or 2, and 5 to 7 set confidence level 3, 1 or 2 with trusted
                // state -1.
                switch (mItem.Index)
                {
                    case 1:
                        // Turning the override off swaps the bindings back and restores the
                        // pre-override value in every mode. Modes other than 1 also remove the
                        // cascaded bindings.
                        iPropValue.SetOverrideState(false);
                        SearchCriteria objType = colData.SearchCriteriaObj;
                        if (colData.ModeID == "1")
                        {
                            _bellatorApp.SwapBindings(propValue, false);
                            iPropValue.SetPropertyValue(iPropValue.GetActualOverridedValue());
                        }
                        else
                        {
                            if (colData.ModeID == "2")
                            {
                                _bellatorApp.SwapBindings(propValue, false);
                                iPropValue.SetPropertyValue(iPropValue.GetActualOverridedValue());
                            }
                            else
                            {
                                _bellatorApp.SwapBindings(propValue, false);
                                iPropValue.SetPropertyValue(iPropValue.GetActualOverridedValue());
                            }

                            if (objType.ObjType == typeof(BELLATORSiteComponentPropertyValue))
                                _bellatorApp.RemoveCascadedBindings(propValue, typeof(BELLATORSiteComponent),
                                    colData.ID, rowData.ID, false);
                            if (objType.ObjType == typeof(BELLATORSiteGroupPropertyQualifierValue))
                            {
                                if (propValue.GetType() ==
                                 typeof(BELLATORAggregateGroupedPropertyValue))
                                {
                                    BELLATORAggregateGroupedPropertyValue qual = propValue as BELLATORAggregateGroupedPropertyValue;
                                    _bellatorApp.RemoveCascadedBindings(propValue, qual.AggregateGroupPropertyID,
                                        qual.LookUpPropertiesID, qual.QualifierID, false);
                                }
                                else
                                {
                                    BELLATORSiteGroupPropertyQualifierValue qual = propValue as BELLATORSiteGroupPropertyQualifierValue;
                                    _bellatorApp.RemoveCascadedBindings(propValue, qual.GroupPropertyID,
                                        qual.LookUpPropertiesID, qual.QualifierID, false);
                                }
                            }


                        }

                        SetCellToolTipText(iPropValue, gridControlInstance.Model[iRow,
                            iCol], rowData.UIUOMId);
                        // Override records are then removed through the same helpers
                        // changePropertyValue uses, now with the override off.
                        if (objType.ObjType == typeof(BELLATORSiteComponentPropertyValue))
                        {
                            object prop = BELLATORModel.GetPropertyObject
                                (typeof(BELLATORSiteComponent), colData.ID, rowData.ID);
                            if (prop != null)
                            {
                                IProperty pNew = prop as IProperty;
                                string valueID = pNew.GetID();
                                PopulateOverrides(iPropValue, valueID, rowData.ID,
                                    colData.ModeID, rowData.UOMId);
                            }
                        }
                        else
                        {
                            if (propValue.GetType() ==
                          typeof(BELLATORAggregateGroupedPropertyValue))
                            {
                                BELLATORAggregateGroupedPropertyValue grpProp = propValue as BELLATORAggregateGroupedPropertyValue;
                                PopulateAggGroupOverrides(iPropValue,grpProp.AggregateGroupPropertyID,grpProp.QualifierID);
                            }
                            else
                            {
                                BELLATORSiteGroupPropertyQualifierValue grpProp = propValue as BELLATORSiteGroupPropertyQualifierValue;
                                PopulateGroupOverrides(iPropValue, grpProp.GroupPropertyID, grpProp.QualifierID);
                            }
                            
                        }
                        // The hosting form is marked changed, as for an accepted cell edit.
                        if (gridControlInstance.Parent.FindForm().GetType() == typeof(SavedViewForm)) SavedViewForm.BPropertyValChanged = true;
                        else if (gridControlInstance.Parent.FindForm().GetType() == typeof(UnifiedViewResultForm))
                            UnifiedViewResultForm.BUnifiedResultFormChange = true;

                        break;
                    case 2:
                        iPropValue.SetTrustedState("0");
                        break;
                    case 3:
                        iPropValue.SetTrustedState("1");
                        break;
                    case 4:
                        iPropValue.SetTrustedState("2");
                        break;
                    case 5:
                        iPropValue.SetDataConfidenceLevelID("3");
                        iPropValue.SetTrustedState("-1");
                        break;
                    case 6:
                        iPropValue.SetDataConfidenceLevelID("1");
                        iPropValue.SetTrustedState("-1");
                        break;
                    case 7:
                        iPropValue.SetDataConfidenceLevelID("2");
                        iPropValue.SetTrustedState("-1");
                        break;
                }
                // Menu state and cell colors are refreshed for the new state.
                ProcessMenuItems(iPropValue, contMenu);
                SetColor(iPropValue, gridControlInstance.Model[iRow, iCol]);
            }

        }


        /// <summary>
        /// This method is used to raise an event to call and perfom bindings. This is called when a binding calls the source(data source) and processes the 
        /// DataManager to get back the binded value and set the value to the target.
        /// </summary>
        /// <param name="source">Either a property or an object that would end up having the binded value</param>
        /// <param name="target">This is usually a property that is bound to an object to recieve the value and get displayed</param>
        void bindingManager_BindingCalled(object source, object target)
        {
            object objectProp = source;
            object bindingTarget = target;
            // The target is the bound cell's style, which supplies the grid and the cell position.
            GridStyleInfo cellTarget = target as GridStyleInfo;

            GridControl gridControlInstance = cellTarget.GetActiveGridView() as GridControl;
            int iRow = cellTarget.CellIdentity.RowIndex;
            int iCol = cellTarget.CellIdentity.ColIndex;

            if (GridManagerHash[gridControlInstance] != null)
            {
                GridControlManager gridControlManager = GridManagerHash[gridControlInstance] as GridControlManager;
                CellHeader rowData = new CellHeader();
                CellHeader colData = new CellHeader();
                rowData = gridControlManager.RowHeader[iRow - DATA_ROW_START] as CellHeader;
                colData = gridControlManager.ColHeader[iCol - DATA_COL_START] as CellHeader;
                string propID = rowData.ID;
                string modeID = colData.ModeID;
                string attributeID = colData.ID;
                string uiUOMID = colData.UIUOMId;
                object propValue = GetPropertyValueObject(rowData, colData);
                if (propValue != null)
                {
                    IPropertyValue iPropValue = propValue as IPropertyValue;
                    string oldUOM = iPropValue.GetUOMID();
                    // The stored value is converted to the column's display unit when the two
                    // differ, then written with tooltip and colors. No number formatting is
                    // applied here, unlike in InitializePropertyValues.
                    string actualPropValue = iPropValue.GetPropertyValue();
                    if (uiUOMID != null && uiUOMID.Trim() != "" && uiUOMID != oldUOM)
                    {
                        actualPropValue = iPropValue.GetPropertyValueForUOM(oldUOM, uiUOMID, actualPropValue);

                    }
                    cellTarget.Text = actualPropValue;
                    SetCellToolTipText(iPropValue, cellTarget, uiUOMID);
                    SetColor(iPropValue, gridControlInstance.Model[iRow, iCol]);

                }
            }
        }
        /// <summary>
        /// This method is called whenever the value is being pasted onto a grid.The method is responsible to loop and iterate through the entire property value collections and change the
        /// property value in the collection objects.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Model_ClipboardPaste(object sender, GridCutPasteEventArgs e)
        {
            GridModel gridModel = sender as GridModel;
            // Any open edit is ended before pasting.
            gridModel.CurrentCellInfo.GridView.CurrentCell.EndEdit();
            GridControl gridControlInstance = gridModel.CurrentCellInfo.GridView as GridControl;
            if (GridManagerHash[gridControlInstance] == null)
                return;
            GridControlManager gridControlManager = GridManagerHash[gridControlInstance] as GridControlManager;


            System.Windows.Forms.IDataObject objCP;
            objCP = System.Windows.Forms.Clipboard.GetDataObject();
            // Only text on the clipboard is pasted; other formats leave the event unmarked.
            if (objCP.GetDataPresent(typeof(string)))
            {
                string strData = (string)objCP.GetData(typeof(string));
                // Clipboard text is split into lines on CRLF, and each line into cells on tab.
                string[] strRows = strData.Split(new string[] { "\r\n" }, StringSplitOptions.None);
                GridRangeInfoList selectedRanges;
                int j = 0;

                if ((gridControlInstance).Selections.GetSelectedRanges(out selectedRanges, true))
                {
                    // Each selected range takes clipboard lines starting from the first again.
                    // Rows beyond the clipboard lines and columns beyond a line's cells are left
                    // alone.
                    foreach (GridRangeInfo range in selectedRanges)
                    {
                        j = 0;
                        for (int r = range.Top; r <= range.Bottom; r++)
                        {
                            if (j < strRows.Length)
                            {
                                string strRow = strRows[j++];
                                int k = 0;
                                string[] columns = strRow.Split((char)9);
                                for (int c = range.Left; c <= range.Right; c++)
                                {
                                    if (k < columns.Length)
                                    {
                                        string colVal = columns[k++];
                                        // Header cells consume a clipboard cell without writing
                                        // it.
                                        if (r < DATA_ROW_START || c < DATA_COL_START)
                                        {
                                            continue;
                                        }
                                        CellHeader cellData = gridControlManager.ColHeader[c - DATA_COL_START] as CellHeader;
                                        CellHeader rowData = gridControlManager.RowHeader[r - DATA_ROW_START] as CellHeader;
                                        string modeID = cellData.ModeID;
                                        BELLATORMode objMode = BELLATORModel.Modes.GetModeByID(modeID);
                                        // A column whose mode is hidden hands its clipboard cell
                                        // back by decrementing k, so pasted cells land only in
                                        // visible columns. Clipboard cells 1 and 2 over columns 3
                                        // to 5, with column 4's mode hidden, write 1 to column 3
                                        // and 2 to column 5.
                                        if (!objMode.ViewSelection)
                                        {
                                            k--;
                                            continue;
                                        }
                                        object propValue = GetPropertyValueObject(rowData, cellData);
                                        if (propValue != null)
                                        {
                                            IPropertyValue iPropValue = propValue as IPropertyValue;
                                            // Non-editable or missing values consume their
                                            // clipboard cell without being written.
                                            if (!iPropValue.GetEditableState())
                                            {
                                                continue;
                                            }
                                        }
                                        else
                                        {
                                            continue;
                                        }
                                        gridControlInstance[r, c].Text = colVal;
                                        // The text goes into the cell and through
                                        // changePropertyValue, with the pasted text in place of
                                        // the editor text.
                                        changePropertyValue(gridControlInstance, gridControlManager, r, c, colVal);
                                    }

                                }
                            }
                        }
                    }
                    // Marking the paste handled keeps the grid's own paste from writing the same
                    // text again.
                    e.Result = true;
                    e.Handled = true;
                }

            }
        }



        #endregion

        #region IUnifiedGridFactory Members


        /// <summary>
        /// IUnifiedGridFactory member. It is set before LoadPanel to open a saved view, and the
        /// named Save sets it to the view just written.
        /// </summary>
        public string SearchQueryID
        {
            get
            {
                return _searchCriteriaID;
            }
            set
            {
                _searchCriteriaID = value;
            }
        }
        #endregion
    }
}
