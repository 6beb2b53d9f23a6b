using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;

using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.PEAdvisor.DataStore;
using Valnoria.BusinessObjects;
using Valnoria.Globals.Enums;
using Valnoria.Utils.Validator;
using Valnoria.LightRidge.BusinessObjects.Utilities;
using Valnoria.LightRidge.PEAdvisor.GridUtilities;
using Valnoria.LightRidge.PEAdvisor.IOScreen;
using Valnoria.LightRidge.PEAdvisor.UserControls;
using IComponent = Valnoria.LightRidge.BusinessObjects.IComponent;
using MessageLogger = Valnoria.Utils.MessageLogger;
using MessageDispatcher = Valnoria.Utils.MessageDispatcher;
using HeaderDispatcher = Valnoria.Utils.HeaderDispatcher;


namespace Valnoria.LightRidge.PEAdvisor.GroupProperties
{
    #region class GridPlantTransposedViewController
    /// <summary>
    /// class GridPlantTransposedViewController
    /// </summary>
    public class GridPlantTransposedViewController : IGroupGridFactory
    {
        // constants
        private const int PROPERTIES_COL = 3;
        /// <summary>
        /// Grid layout used throughout: row 0 is a band the Paint handler writes the component
        /// header into, row 1 holds group property names, row 2 holds mode names, and value rows
        /// start at 3. Column 1 holds qualifier labels, column 2 the unit combo boxes, and value
        /// columns start at 3. PROPERTIES_COL (3) doubles as the first value row and as the offset
        /// from a grid row or column to its header list index, so grid row 5 reads
        /// RowHeaderCellList[2].
        /// </summary>
        private const int PROPERTIES_ROW = 1;
        private const int MODES_ROW = 2;
        private const int COMPONENT_ROW = 1;
        private const int COMPONENT_COL = 1;
        private const int HEADER_ROW = 0;
        private const int MODE_SIZE = 100;
        private const int COL_SPAN = 5;

        /// <summary>
        /// Column 2 carries each row's unit of measure. CurrentCellValidating sends edits in this
        /// column, for rows below UOM_ROW, to changePropertyValueForUOM instead of to a value
        /// change.
        /// </summary>
        private const int UOM_COL = 2;
        private const int UOM_ROW = 1;

        /// <summary>
        /// The first editable value cell is (3, 3). The validation, start-editing, key,
        /// context-menu and paste handlers all treat anything above or to the left of it as header
        /// area.
        /// </summary>
        private const int DATA_COL_START = 3;
        private const int DATA_ROW_START = 3; 
        
        /// <summary>
        /// LoadPanel passes these bounds to FreezeRange for rows and columns, so rows 0 to 1 and
        /// columns 0 to 1 stay in place while the rest of the grid scrolls.
        /// </summary>
        private const int FREEZE_ROW_START = 0;
        private const int FREEZE_ROW_END = 1;
        private const int FREEZE_COL_START = 0;
        private const int FREEZE_COL_END = 1;

        /// <summary>
        /// Number of slots SplitComponent reserves in its split list, one for each item type
        /// registered in the constructor.
        /// </summary>
        private const int SUPPORTED_COLLECTION_COUNT = 2;

        // data members
        public static ResultComponentsWindowGroupProp rsComponentsTrend = new ResultComponentsWindowGroupProp();
        /// <summary>
        /// Both result windows are static, so every instance of this controller shares the same two
        /// windows. The per-instance flags below make sure each controller subscribes to a window's
        /// event at most once.
        /// </summary>
        public static ResultComponentsWindowGroupProp rsComponentsRecord = new ResultComponentsWindowGroupProp();
        /// <summary>
        /// Application object read from AppDomain data in the constructor. Database access, user
        /// and locale IDs, binding swaps, trend display and the main-frame buttons all go through
        /// it.
        /// </summary>
        private BELLATORApp _bellatorApp;


        /// <summary>
        /// One Panel per grid, in creation order. GetPanelCollection returns this list, and
        /// GridPersistanceUtil receives it when settings are loaded and when they are saved, so
        /// both operations see the same panels.
        /// </summary>
        private ArrayList _pnlCollection = new ArrayList();
                
        /// <summary>
        /// Maps each GridControl to its GridGroupPropertiesManager. Every event handler finds the
        /// header lists and binding manager for its sender here, and most of them ignore or cancel
        /// the event when the sender is not a key.
        /// </summary>
        private Hashtable _gridGroupPropsManagerHash = new Hashtable();


        /// <summary>
        /// Maps a collection's item type to its slot in SplitComponent's split list. A collection
        /// whose item type is not in this table is dropped from the input.
        /// </summary>
        private Hashtable _hashCollectionIndex = new Hashtable();

        /// <summary>
        /// Search query this view was opened with or is saved as. The named Save reads its query,
        /// items, property types and qualifiers, and LoadPanel and Save read and write its
        /// user-settings ID.
        /// </summary>
        GroupSearchCriteria _searchCriteria = new GroupSearchCriteria();
        /// <summary>
        /// User-specific unit choices. LoadPanel fills them from the database before any header is
        /// built, so createHeaders can apply them. The parameterless Save updates them and commits
        /// them.
        /// </summary>
        private BELLATORSearchCriteriaUserSpecificUIUOMs _searchCriteriaUserSpecficUIUOMs = new BELLATORSearchCriteriaUserSpecificUIUOMs();
        /// <summary>
        /// Holds grid layout as user-settings bytes. The row and column move handlers also append
        /// every move to its three move lists (source, count, target).
        /// </summary>
        private GridPersistanceUtil _gridPersistance = new GridPersistanceUtil();
        /// <summary>
        /// Last list of unselected records passed to HideProperties.
        /// </summary>
        private ArrayList _unSelectedRecords = new ArrayList();
        /// <summary>
        /// Set once this controller has subscribed to the shared trend window's event, so repeated
        /// menu clicks do not add duplicate handlers. The next flag does the same for the record
        /// window.
        /// </summary>
        private bool isTrendEventSet = false;
        private bool isRecordEventSet = false;


        #region constructor
        /// <summary>
        /// constructor
        /// </summary>
        public GridPlantTransposedViewController()
        {
            // AppDomain.GetData returns the object stored under that name. The as-cast leaves the
            // field null if the slot is empty or holds another type.
            _bellatorApp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;

            // Slot order matters: SplitComponent reads slot 0 as the site components and slot 1 as
            // the lookup qualifiers. The two registered entries also make each split row three
            // columns wide: two slots plus the qualifier hash.
            _hashCollectionIndex.Add(typeof(BELLATORSiteComponent), 0);
            _hashCollectionIndex.Add(typeof(BELLATORLookUpQualifier), 1);
        }
        #endregion constructor

        #region LoadPanel
        /// <summary>
        /// LoadPanel
        /// </summary>
        /// <param name="custCollection"> custCollection</param>
        public void LoadPanel(ArrayList custCollection, BELLATORSearchCriteriaItemGroupPropertiesUIUOMs srchCriteriaUIUOMs)
        {
            int colCount = 0;
            int rowCount = 0;
            
            // Out arguments bind by position. The local colCount receives SplitComponent's first
            // out value, which is the number of site components, and rowCount receives the array
            // width of 3. The loop below therefore builds one grid per component.
            object[,] componentArray = SplitComponent(custCollection, out colCount, out rowCount);
            // User-specific units must be loaded before createGrid runs, because createHeaders
            // looks them up to choose each row's display unit.
            _bellatorApp.DBManagerObj.PopulateCollection(_searchCriteriaUserSpecficUIUOMs);

            // Each pass builds the panel and grid for the component in row index of the split
            // array. When splitting failed, the count is 0 and no grid is built.
            for (int index = 0; index < colCount; index++)
            {
                // Sizes come from the component's properties. For example, 4 distinct MaterialIDs
                // and 3 modes give ColCount 14, and 3 matching qualifier pairs give RowCount 5, as
                // traced in the two counting methods.
                int gridColCount = GetGridColCount(componentArray, index, 0);
                int gridRowCount = GetGridRowCount(componentArray, index, 0);

                // The grid fills a panel docked to the top, so panels stack in the host in
                // creation order. The panel, not the grid, is what goes into PanelCollection.
                GridControl gridControlInstance = new GridControl();
                gridControlInstance.Dock = DockStyle.Fill;
                Panel pnl = new Panel();
                pnl.Dock = DockStyle.Top;
                pnl.Controls.Add(gridControlInstance);
                // Row and column counts are set before createGrid writes headers and before the
                // freeze ranges are applied.
                gridControlInstance.RowCount = gridRowCount;
                gridControlInstance.ColCount = gridColCount;
                PanelCollection.Add(pnl);

                // Events are wired before the manager is registered. The handlers look up their
                // manager at call time, so they see it once it is added to the hashtable below.
                registerGridEvents(gridControlInstance);

                gridControlInstance.Rows.FreezeRange(FREEZE_ROW_START, FREEZE_ROW_END);
                gridControlInstance.Cols.FreezeRange(FREEZE_COL_START, FREEZE_COL_END);

                // Each grid gets its own manager, which holds its header lists, binding manager
                // and value-cell addresses. The color handlers map the manager's color events back
                // to this grid by scanning the hashtable.
                GridGroupPropertiesManager gridGroupPropsManager = new GridGroupPropertiesManager();
                gridGroupPropsManager.ForeColorChanged += new GridGroupPropertiesManager.ForeColorChangesDel(gridManager_ForeColorChanged);
                gridGroupPropsManager.BackColorChanged += new GridGroupPropertiesManager.BackColorChangesDel(gridManager_BackColorChanged);

                // Registration must come before createGrid and the simulated click, because the
                // click handler sorts and fills values only for grids found in this hashtable.
                GridGroupPropsManagerHash.Add(gridControlInstance, gridGroupPropsManager);

                // BindingCalled fires when a bound value pushes to its cell. The handler rewrites
                // the cell text in the row's display unit and number format, then reapplies colors
                // and tooltip.
                gridGroupPropsManager.BindingManager.BindingCalled += new BELLATORBindingManager.BindingCallDel(BindingManager_BindingCalled);
                // Draws the header rows, unit combos and qualifier labels and fills the manager's
                // header lists; the value cells are still empty afterwards.
                createGrid(gridControlInstance, componentArray, index, gridGroupPropsManager, srchCriteriaUIUOMs);

                // Simulates a left click on the qualifier-label header cell at row 1, column 1.
                // gridControlInstance_CellClick handles it by sorting rows by label and calling
                // InitializeGroupPropertyValues, which is what binds and fills every value cell of
                // this grid.
                gridControlInstance.RaiseCellClick(1, 1, new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 1));
              
            }
            
            // A saved view carries a user-settings ID. Without one, the grids keep their default
            // layout.
            string stringUserSettingID = SearchQuery.SearchQuery.UserSettingsID;
            if (stringUserSettingID != null)
            {
                BELLATORUserSetting userSettingObject = new BELLATORUserSetting();
                // Single quotes in the ID are doubled before it is spliced into the WHERE clause,
                // so an ID a'b is sent as 'a''b'.
                _bellatorApp.DBManagerObj.PopulateObject(userSettingObject, typeof(BELLATORUserSetting), " WHERE ID='" + stringUserSettingID.Replace("'", "''") + "'");

                if (userSettingObject != null)
                {
                    // Layout is applied only after every grid exists, because the persistence
                    // utility is given the full panel list at once.
                    _gridPersistance.SetBytesToUserSettingsXml(userSettingObject.UserSettings);
                    _gridPersistance.GridCollection = this.GetPanelCollection();
                    _gridPersistance.LoadGridSettings(true, false);
                }
            }
        }
        #endregion LoadPanel

        #region GetPanelCollection
        /// <summary>
        /// GetPanelCollection
        /// </summary>
        /// <returns> ArrayList </returns>
        public ArrayList GetPanelCollection()
        {
            // Returns the live list itself, so callers see the same panels that LoadPanel added.
            return PanelCollection;
        }
        #endregion GetPanelCollection

        
        #region HideModes
        /// <summary>
        /// HideModes
        /// </summary>
        public void HideModes()
        {
            // Shows a wait cursor for the whole pass; the cursor is set back to the default at the
            // end.
            Cursor.Current = Cursors.WaitCursor;
            Cursor.Show();

            // If any project mode reports a changed Type column, every grid's values are
            // revalidated and recolored once, then the scan stops. If none does, no validation
            // runs before the modes are hidden.
            foreach (BELLATORMode mode in BELLATORModel.ProjectModes)
            {
                if (mode.ArrListUpdatedColNames.Contains("Type"))
                {
                    foreach (DictionaryEntry gridDictEntry in GridGroupPropsManagerHash)
                    {
                        GridControl gridControlInstance = gridDictEntry.Key as GridControl;
                        GridGroupPropertiesManager gridControlManager = gridDictEntry.Value as GridGroupPropertiesManager;
                        ValidatePropertyValues(gridControlInstance, gridControlManager);
                    }

                    break;
                }
            }
            
            // Hiding runs after revalidation, so the recolored cells are the ones hidden or shown.
            // The whole grid-to-manager table and PROPERTIES_COL are handed to the shared helper.
            GroupedViewUtilities.HideModes(GridGroupPropsManagerHash, PROPERTIES_COL);
           
         
            Cursor.Current = Cursors.Default;
        }
        #endregion HideModes

        #region Save
        /// <summary>
        /// Save
        /// </summary>
        /// <param name="name">name</param>
        /// <param name="desc">desc</param>
        /// <param name="srchGroupLevel">BELLATORSearchGroupLevel</param>
        /// <param name="isPublished">isPublished</param>
        public void Save(string name, string desc, BELLATORSearchGroupLevel srchGroupLevel, bool isPublished)
        {
            // The view's own criteria object is renamed, tagged with this controller's full type
            // name and marked DBOperation.Create before anything is committed.
            GroupSearchCriteria srchCriteria = SearchQuery;
            
            srchCriteria.SearchQuery.Name = name;
            srchCriteria.SearchQuery.Description = desc;
            srchCriteria.SearchQuery.TemplateClass = "Valnoria.LightRidge.PEAdvisor.GroupProperties.GridPlantTransposedViewController";
            srchCriteria.SearchQuery.ObjectState = DBOperation.Create;

            // Two collections are built in step for every grid: one unit item for each row with a
            // non-blank display unit, and one user-specific entry that points at that item's ID
            // and holds the unit.
            BELLATORSearchCriteriaUserSpecificUIUOMs userSpecUOMs = new BELLATORSearchCriteriaUserSpecificUIUOMs();
            BELLATORSearchCriteriaItemGroupPropertiesUIUOMs srchItemUOMs = new BELLATORSearchCriteriaItemGroupPropertiesUIUOMs();
            IDictionaryEnumerator gridGroupPropManagerHashEnumerator = GridGroupPropsManagerHash.GetEnumerator();
            
            while (gridGroupPropManagerHashEnumerator.MoveNext())
            {
                DictionaryEntry de = (DictionaryEntry)gridGroupPropManagerHashEnumerator.Current;
                GridGroupPropertiesManager gridGroupPropsManager = de.Value as GridGroupPropertiesManager;

                // Rows of all grids contribute. Rows whose UIUOMId is null or whitespace are
                // skipped and store no unit.
                ArrayList rowHeaderCellList = gridGroupPropsManager.RowHeaderCellList;
                for (int index = 0; index < rowHeaderCellList.Count; index++)
                {
                    GroupRowHeaderCell rowHeader = rowHeaderCellList[index] as GroupRowHeaderCell;
                    if ((rowHeader.UIUOMId != null) && (rowHeader.UIUOMId.Trim() != ""))
                    {
                        BELLATORSearchCriteriaItemGroupPropertiesUIUOM uiUOM = new BELLATORSearchCriteriaItemGroupPropertiesUIUOM();
                        

                        // The item is keyed by the search query ID plus the row's component ID,
                        // qualifier and property type. This is the same key createHeaders passes
                        // to GetUIUOMObject when the saved view is opened again.
                        uiUOM.SearchCriteriaID = srchCriteria.SearchQuery.ID;
                        uiUOM.ItemID = rowHeader.ID;
                        uiUOM.QualifierID = rowHeader.QualifierID;
                        uiUOM.PropertyType = rowHeader.PropertyType;
                        srchItemUOMs.Add(uiUOM);


                        BELLATORSearchCriteriaUserSpecificUIUOM userSpecificUIUom = new BELLATORSearchCriteriaUserSpecificUIUOM();
                        // The user-specific entry links to the new item through the ID the item
                        // object carries right after construction.
                        userSpecificUIUom.PropertyID = uiUOM.ID;
                        userSpecificUIUom.UIUomID = rowHeader.UIUOMId;
                        userSpecUOMs.Add(userSpecificUIUom);
                    }
                }

            }

            // The group level reuses the search query's ID as its LevelID. The link below uses the
            // same ID as its child and the passed level as its parent, which ties query, level and
            // parent level together.
            BELLATORSearchGroupLevel srchGrpLevel = new BELLATORSearchGroupLevel();
            srchGrpLevel.LevelID = srchCriteria.SearchQuery.ID;
            // The current user from the access-control model is recorded as the level's user.
            srchGrpLevel.UserID = _bellatorApp.DBManagerObj.AccessControlModel.UserID;

            // The persistence object shared with the move handlers is reused, so the move lists
            // they appended are on the object whose SaveGridSettings runs here, together with the
            // current panel list.
            GridPersistanceUtil gridPersistanceUtil = _gridPersistance;
            gridPersistanceUtil.GridCollection = _pnlCollection;
            gridPersistanceUtil.SaveGridSettings(true, false);

            BELLATORUserSetting userSettingObject = new BELLATORUserSetting();

            // A view without a user-settings ID gets a fresh settings object, and that object's ID
            // is stored on the query before the query is committed. Otherwise the existing row is
            // loaded by ID, quote-escaped as in LoadPanel, and its bytes are replaced.
            bool isNewUserSetting = (SearchQuery.SearchQuery.UserSettingsID == null);
            if (isNewUserSetting)
            {
                SearchQuery.SearchQuery.UserSettingsID = userSettingObject.ID;
            }
            else
            {
                _bellatorApp.DBManagerObj.PopulateObject(userSettingObject, typeof(BELLATORUserSetting), " WHERE ID='" + SearchQuery.SearchQuery.UserSettingsID.Replace("'", "''") + "'");
            }
            userSettingObject.UserSettings = gridPersistanceUtil.GetUserSettingsXmlBytes();
            // The state is set after the bytes are assigned: a new record goes through the create
            // path, an existing one through the modify path.
            userSettingObject.ObjectState = isNewUserSetting ? DBOperation.Create : DBOperation.Modify;
            // The settings row is committed ahead of the query that refers to its ID.
            _bellatorApp.DBManagerObj.CommitObject(userSettingObject, srchCriteria.UserID);
            
            // Name and description go on the level as well as on the query.
            srchGrpLevel.Name = name;
            srchGrpLevel.Description = desc;
            srchGrpLevel.Type = "Query";
            srchGrpLevel.IsPublished = isPublished;

            BELLATORSearchGroupLevelLink srchGrpLevelLink = new BELLATORSearchGroupLevelLink();
            srchGrpLevelLink.ChildID = srchCriteria.SearchQuery.ID;
            srchGrpLevelLink.ParentID = srchGroupLevel.LevelID;
            srchGrpLevelLink.ObjectState = DBOperation.Create;

            // Commit order is query, level, link, then the item, property-type, unit-item,
            // qualifier and user-unit collections. Each collection is committed only when it has
            // at least one entry.
            _bellatorApp.DBManagerObj.CommitObject(srchCriteria.SearchQuery, srchCriteria.UserID);
            _bellatorApp.DBManagerObj.CommitObject(srchGrpLevel, srchCriteria.UserID);
            _bellatorApp.DBManagerObj.CommitObject(srchGrpLevelLink, srchCriteria.UserID);
            if (srchCriteria.SearchCriteriaItems.Count > 0)
            _bellatorApp.DBManagerObj.CommitCollection(srchCriteria.SearchCriteriaItems, srchCriteria.UserID);
            if (srchCriteria.SearchCriteriaPropTypes.Count > 0)
            _bellatorApp.DBManagerObj.CommitCollection((CustomCollection)srchCriteria.SearchCriteriaPropTypes, srchCriteria.UserID);
            // The two unit collections are committed without a user ID, unlike the other objects
            // and collections.
            if (srchItemUOMs.Count > 0)
            _bellatorApp.DBManagerObj.CommitCollection(srchItemUOMs);
            if (srchCriteria.SearchCriteriaQualifiers.Count > 0)
            _bellatorApp.DBManagerObj.CommitCollection(srchCriteria.SearchCriteriaQualifiers, srchCriteria.UserID);
            if (userSpecUOMs.Count > 0)
            _bellatorApp.DBManagerObj.CommitCollection(userSpecUOMs);

        }
        #endregion Save

        #region Save
        /// <summary>
        /// Save
        /// </summary>
        public void Save()
        {
            // Updates only the user-specific units. Each row with a non-blank display unit is
            // matched to the saved query's unit item by component ID, qualifier and property type.
            BELLATORSearchCriteriaItemGroupPropertiesUIUOMs srchItemUOMs = SearchQuery.SearchCriteriaItemGroupPropertiesUIUOMs;
            IDictionaryEnumerator gridGroupPropManagerHashEnumerator = GridGroupPropsManagerHash.GetEnumerator();

            while (gridGroupPropManagerHashEnumerator.MoveNext())
            {
                DictionaryEntry de = (DictionaryEntry)gridGroupPropManagerHashEnumerator.Current;
                GridGroupPropertiesManager gridGroupPropsManager = de.Value as GridGroupPropertiesManager;

                ArrayList rowHeaderCellList = gridGroupPropsManager.RowHeaderCellList;
                for (int index = 0; index < rowHeaderCellList.Count; index++)
                {
                    GroupRowHeaderCell rowHeader = rowHeaderCellList[index] as GroupRowHeaderCell;
                    if ((rowHeader.UIUOMId != null) && (rowHeader.UIUOMId.Trim() != ""))
                    {
                        string gmqID = rowHeader.ID;
                        string qlfrID = rowHeader.QualifierID;
                        string propType = rowHeader.PropertyType;
                        BELLATORSearchCriteriaItemGroupPropertiesUIUOM uiUOM = srchItemUOMs.GetUIUOMObject(gmqID, qlfrID, propType);
                        // The user-specific entry is found through the unit item's ID, the same
                        // link the named Save writes when it creates both.
                        BELLATORSearchCriteriaUserSpecificUIUOM userSpecificUIUom = _searchCriteriaUserSpecficUIUOMs.GetUIUOMObjectByPropertyID(uiUOM.ID);
                        // An existing entry takes the row's unit, so each property gets at most one
                        // user-specific entry.
                        if (userSpecificUIUom != null)
                        {
                            userSpecificUIUom.UIUomID = rowHeader.UIUOMId;
                            continue;
                        }

                        // If this property has no entry yet, a new one is appended to the
                        // collection loaded in LoadPanel, so the single commit below writes both
                        // the updated and the new entries.
                        userSpecificUIUom = new BELLATORSearchCriteriaUserSpecificUIUOM();
                        userSpecificUIUom.PropertyID = uiUOM.ID;
                        userSpecificUIUom.UIUomID = rowHeader.UIUOMId;
                        _searchCriteriaUserSpecficUIUOMs.Add(userSpecificUIUom);
                       
                    }
                }

            }
            // Nothing is committed when the collection is empty.
            if (_searchCriteriaUserSpecficUIUOMs.Count > 0)
            _bellatorApp.DBManagerObj.CommitCollection(_searchCriteriaUserSpecficUIUOMs);
        }
        #endregion Save

        #region Export
        /// <summary>
        /// Export
        /// </summary>
        /// <returns> GridControl</returns>
        public GridControl Export()
        {
            // Export, Print and PrintPreview each hand the whole grid-to-manager table to the
            // shared helper, not only the focused grid.
            return GroupedViewUtilities.Export(GridGroupPropsManagerHash);
        }
        #endregion Export

        #region Print
        /// <summary>
        /// Print
        /// </summary>
        public void Print()
        {
            GroupedViewUtilities.Print(GridGroupPropsManagerHash);
        }
        #endregion Print

        #region PrintPreview
        /// <summary>
        /// PrintPreview
        /// </summary>
        public void PrintPreview()
        {
            GroupedViewUtilities.PrintPreview(GridGroupPropsManagerHash);
        }
        #endregion PrintPreview

        #region ClearAllBindings
        /// <summary>
        /// ClearAllBindings
        /// </summary>
        public void ClearAllBindings()
        {
            // Calls ClearBindings for every registered grid's manager; a manager without a binding
            // manager is passed over.
            IDictionaryEnumerator gridGroupPropManagerHashEnumerator = GridGroupPropsManagerHash.GetEnumerator();
            
            while (gridGroupPropManagerHashEnumerator.MoveNext())
            {
                DictionaryEntry de = (DictionaryEntry)gridGroupPropManagerHashEnumerator.Current;
                
                GridGroupPropertiesManager gridGroupPropsManager = de.Value as GridGroupPropertiesManager;
                ClearBindings(gridGroupPropsManager);
            }
        }
        #endregion ClearAllBindings

        #region SearchQuery
        /// <summary>
        /// SearchQuery
        /// </summary>
        /// <value></value>
        public GroupSearchCriteria SearchQuery
        {
            get { return _searchCriteria; }
            set { _searchCriteria = value; }
        }
        #endregion SearchQuery

       

        #region ChangeUOMSet
        /// <summary>
        /// ChangeUOMSet
        /// </summary>
        /// <param name="measSysID">measSysID</param>
        public void ChangeUOMSet(string measSysID)
        {
            // Applies a measurement system to the grid whose current cell is active. Each row's
            // display unit becomes the locale unit for that system and the row's unit type, the
            // unit column shows that unit's name, and the values are rebuilt in the new units.
            IDictionaryEnumerator gridGroupPropManagerHashEnumerator = GridGroupPropsManagerHash.GetEnumerator();
            
            while (gridGroupPropManagerHashEnumerator.MoveNext())
            {
                DictionaryEntry de = (DictionaryEntry)gridGroupPropManagerHashEnumerator.Current;
                GridControl gridControlInstance = (GridControl)de.Key;
                GridGroupPropertiesManager gridGroupPropsManager = (GridGroupPropertiesManager)de.Value;

                if (gridControlInstance.CurrentCell.IsActive)
                {
                    // The row index runs from 3 and maps to RowHeaderCellList[index - 3]. Each row
                    // is wrapped separately, so a failed lookup is logged at INFORM and the
                    // remaining rows are still processed.
                    for (int index = PROPERTIES_COL; index < gridControlInstance.RowCount + PROPERTIES_COL; index++)
                    {
                        try
                        {

                            ArrayList rowHeaderCellList = gridGroupPropsManager.RowHeaderCellList;
                            GroupRowHeaderCell rowHeader = rowHeaderCellList[index - PROPERTIES_COL] as GroupRowHeaderCell;
                            string uomTypeId = rowHeader.UomTypeID;
                            string uomID = BELLATORModel.ChildModel.MeasSysDef.GetLocaleUOM(measSysID, uomTypeId);
                            rowHeader.UIUOMId = uomID;

                            string uomName = BELLATORModel.ChildModel.GetUOMNameFromID(uomID);
                            gridControlInstance.Model[index, UOM_COL].Text = uomName;
                        }
                        catch (Exception exp)
                        {
                            MessageLogger.Logger.LogMessage(typeof(GridPlantViewController), "Exception in applying Changed UOM Set:- " + exp.Message, MessageLogger.Logger.Level.INFORM);
                        }

                    }

                    // The refill rebinds every value cell and converts it into the new row units.
                    InitializeGroupPropertyValues(gridControlInstance, gridGroupPropsManager);
              
                    // Only the first grid with an active current cell is changed; the other grids
                    // keep their units.
                    break;
                }
            }
        }
        #endregion ChangeUOMSet

        #region UnSubscribeReconnectCompleted
        /// <summary>
        /// UnSubscribeReconnectCompleted
        /// </summary>
        public void UnSubscribeReconnectCompleted()
        {
            // registerGridEvents keeps a single subscription of the handler, which is removed here.
            _bellatorApp.ReconnectCompleted -= new EventHandler(_bellatorApp_ReconnectCompleted);
        }
        #endregion UnSubscribeReconnectCompleted

        #region ClearSort
        /// <summary>
        /// ClearSort
        /// </summary>
        public void ClearSort()
        {
            // Sort clearing is delegated to the shared helper with every registered grid.
            GroupedViewUtilities.ClearSort(GridGroupPropsManagerHash);
               
        }
        #endregion ClearSort
        
        #region RightColMovement
        /// <summary>
        /// on clicking RightColMovement the contents of the selected columns will change
        /// selected columns shift towards right
        /// </summary>
        public void RightColMovement()
        {
            // Shifts the selected columns right in the grid holding the active current cell, then
            // rebuilds that grid's values, because the order of the column header list decides
            // which value object each cell shows.
            Cursor.Current = Cursors.WaitCursor;
            Cursor.Show();

            IDictionaryEnumerator gridGroupPropManagerHashEnumerator = GridGroupPropsManagerHash.GetEnumerator();
          
            while (gridGroupPropManagerHashEnumerator.MoveNext())
            {
                DictionaryEntry de = (DictionaryEntry)gridGroupPropManagerHashEnumerator.Current;
                GridControl gridControlInstance = (GridControl)de.Key;

                // Check whether this grid has focus. If it has not proceed to next grid
                if (gridControlInstance.CurrentCell.IsActive)
                {
                    // ResetVolatileData discards cached cell data. BeginUpdate defers painting
                    // until EndUpdate, so the move and the refill appear as one repaint.
                    gridControlInstance.ResetVolatileData();
                    gridControlInstance.BeginUpdate();

                    GridGroupPropertiesManager gridGroupPropsManager = GridGroupPropsManagerHash[gridControlInstance] as GridGroupPropertiesManager;

                    GroupedViewUtilities.RightColMovement(gridGroupPropsManager, gridControlInstance);
                    // The values are refilled after the move so each cell is bound to the object
                    // its new column header names.
                    InitializeGroupPropertyValues(gridControlInstance, gridGroupPropsManager);

                    gridControlInstance.EndUpdate();
                    // Only the first grid with an active current cell is moved.
                    break;

                }
            }
            // Cursor.Hide balances the Cursor.Show call made at the start.
            Cursor.Hide();
        }
        #endregion RightColMovement

        #region LeftColMovement
        /// <summary>
        /// on clicking LeftColMovement the contents of the selected columns will change
        /// selected columns shift towards left
        /// </summary>
        public void LeftColMovement()
        {
            // Mirror of RightColMovement for a shift to the left, applied to the first grid whose
            // current cell is active. The helper also receives PROPERTIES_COL and
            // FREEZE_COL_START.
            Cursor.Current = Cursors.WaitCursor;
            Cursor.Show();

            IDictionaryEnumerator gridGroupPropManagerHashEnumerator = GridGroupPropsManagerHash.GetEnumerator();
            
            while (gridGroupPropManagerHashEnumerator.MoveNext())
            {
                DictionaryEntry de = (DictionaryEntry)gridGroupPropManagerHashEnumerator.Current;
                GridControl gridControlInstance = (GridControl)de.Key;

                // Check whether this grid has focus. If it has not proceed to next grid
                if (gridControlInstance.CurrentCell.IsActive)
                {
                    gridControlInstance.ResetVolatileData();

                    gridControlInstance.BeginUpdate();

                    GridGroupPropertiesManager gridGroupPropsManager = GridGroupPropsManagerHash[gridControlInstance] as GridGroupPropertiesManager;

                   
                    GroupedViewUtilities.LeftColMovement(gridGroupPropsManager, gridControlInstance, PROPERTIES_COL, FREEZE_COL_START);

                    InitializeGroupPropertyValues(gridControlInstance, gridGroupPropsManager);
                    gridControlInstance.EndUpdate();

                    break;
                }

            }
            Cursor.Hide();
            
        }
        #endregion LeftColMovement

        #region HideComponents
        public void HideComponents(ArrayList arrayUnSelectedRecords)
        {
            // Row hiding for the given records is delegated to the shared helper across every
            // registered grid.
            GroupedViewUtilities.HideRows(arrayUnSelectedRecords, GridGroupPropsManagerHash, PROPERTIES_COL);
           
        }
	#endregion HideComponents

        #region HideProperties
        /// <summary>
        /// HideProperties
        /// </summary>
        /// <param name="arrayUnSelectedRecords">arrayUnSelectedRecords</param>
        public void HideProperties(ArrayList arrayUnSelectedRecords)
        {
            // The list is kept in UnSelectedRecords before column hiding is delegated across every
            // registered grid.
            UnSelectedRecords = arrayUnSelectedRecords;
            GroupedViewUtilities.HideColumns(UnSelectedRecords, GridGroupPropsManagerHash, PROPERTIES_COL);
           
        }
        #endregion HideProperties

        #region Private methods
       
        #region registerGridEvents
        /// <summary>
        /// registerGridEvents
        /// </summary>
        /// <param name="gridControlInstance"> GridControl</param>
        private void registerGridEvents(GridControl gridControlInstance)
        {
            // Register for veryfing perform events to verify the date entered
            gridControlInstance.CurrentCellValidating += new CancelEventHandler(gridControlInstance_CurrentCellValidating);

            // StartEditing decides whether a cell may enter edit mode at all.
            // CurrentCellValidating, above, applies the edit when the user leaves the cell.
            gridControlInstance.CurrentCellStartEditing += new CancelEventHandler(gridControlInstance_CurrentCellStartEditing);

            // Closing a unit or EVV drop-down commits the chosen entry right away.
            gridControlInstance.CurrentCellCloseDropDown += new PopupClosedEventHandler(gridControlInstance_CurrentCellCloseDropDown);

            // Registers the cell type that SortCol assigns to the sorted header cell in row 1.
            gridControlInstance.CellModels.Add("ColumnHeaderCell", new GridSortColumnHeaderCellModel(gridControlInstance.Model));

            // CellClick on the row-1 headers of columns 1 and 2 sorts the rows, and LoadPanel
            // raises it once to do the first fill.
            gridControlInstance.CellClick += new GridCellClickEventHandler(gridControlInstance_CellClick);

            // Resizing is refused for columns the shared helper reports as hidden.
            gridControlInstance.ResizingColumns += new GridResizingColumnsEventHandler(gridControlInstance_ResizingColumns);

            // CurrentCellKeyDown swallows Delete, Backspace and Ctrl+V in the header area.
            // KeyPress is forwarded to the shared unit-editing helper.
            gridControlInstance.CurrentCellKeyDown += new KeyEventHandler(gridControlInstance_CurrentCellKeyDown);

            gridControlInstance.CurrentCellKeyPress += new KeyPressEventHandler(gridControlInstance_CurrentCellKeyPress);

            // Turns on the grid's command stack, which records changes for undo and redo.
            gridControlInstance.CommandStack.Enabled = true;

            // Paint writes the component header text into row 0, and KeyDown implements deleting a
            // selection of values.
            gridControlInstance.Paint +=new PaintEventHandler(gridControlInstance_Paint);
            gridControlInstance.KeyDown += new KeyEventHandler(gridControlInstance_KeyDown);
            // Adding Run Cycle Completed Event
            _bellatorApp.RunControllerObj.RunCycleCompleted += new EventHandler(RunControllerObj_RunCycleCompleted);

            // registerGridEvents runs once per grid, but one handler refreshes every grid. The
            // handler is removed before it is added again, so each controller holds a single
            // subscription.
            _bellatorApp.ReconnectCompleted -= new EventHandler(_bellatorApp_ReconnectCompleted);
            _bellatorApp.ReconnectCompleted += new EventHandler(_bellatorApp_ReconnectCompleted);
            // Row moves are checked and recorded before they happen, and they trigger a value
            // refill after they finish.
            gridControlInstance.RowsMoving += new GridRangeMovingEventHandler(gridControlInstance_RowsMoving);
            gridControlInstance.RowsMoved += new GridRangeMovedEventHandler(gridControlInstance_RowsMoved);

            // Selection changes enable or disable the main frame's column-move buttons and widen
            // mode-block selections.
            gridControlInstance.SelectionChanged += new GridSelectionChangedEventHandler(gridControlInstance_SelectionChanged);

            // Column moves keep the column header list in step with the grid and are recorded for
            // persistence.
            gridControlInstance.ColsMoving += new GridRangeMovingEventHandler(gridControlInstance_ColsMoving);
            // Paste is handled on the grid model, so the text can be split and applied through
            // changePropertyValue.
            gridControlInstance.Model.ClipboardPaste += new GridCutPasteEventHandler(Model_ClipboardPaste);

            // Each grid gets its own empty context menu. contMenu_Popup rebuilds its items from
            // scratch every time the menu opens.
            ContextMenu contMenu = new ContextMenu();
            gridControlInstance.ContextMenu = contMenu;
            contMenu.Popup += new EventHandler(contMenu_Popup);

        }
        #endregion registerGridEvents

        #region SplitComponent
        /// <summary>
        /// SplitComponent splits the received arraylist into two object arrays. The first object array consists of
        /// site components and the second object array consists of lookup qualifiers.
        /// The function splits the coming arraylist into lookup qualifiers and component objects 
        /// and populates it into individual list based on the key values from hashtable.
        /// This function uses hashtable to know the type of object we are going to extract from the ArrayList.
        /// </summary>
        /// <param name="custCollection"> Arraylist to be splitted</param>
        /// <param name="colCount"> an out int colCount specifies the number of columns</param>
        /// <param name="rowCount"> rowCount of type int</param>
        /// <returns> returns an object array containing splitted components</returns>
        private object[,] SplitComponent(ArrayList custCollection, out int rowCount, out int colCount)
        {
            rowCount = 0;
            colCount = 0;

            // Fills two null placeholders, so a slot stays null when no collection of its type is
            // present.
            ArrayList splitList = new ArrayList(SUPPORTED_COLLECTION_COUNT);

            for (int index = 0; index < SUPPORTED_COLLECTION_COUNT; index++)
            {
                splitList.Add(null);
            }

            // Keeps only CustomCollection entries whose ItemType is registered. If two collections
            // share a type, the later one replaces the earlier one in its slot.
            foreach (Object obj in custCollection)
            {
                CustomCollection custCol = obj as CustomCollection;

                if (custCol != null)
                {
                    Type t = custCol.ItemType;

                    // A Hashtable returns null for a missing key, which is how unregistered types
                    // are skipped.
                    if (_hashCollectionIndex[t] != null)
                    {
                        int index = (int)_hashCollectionIndex[t];
                        splitList[index] = custCol;
                    }

                }

            }

            object[,] array = null;

            // split the arraylists from the splitList and populate the site Comp array with each arraylist items
            try
            {

                // Slot 0 must hold the site components. If it is null, the array allocation below
                // throws, the exception is logged, and the method returns null with both counts
                // still 0.
                BELLATORSiteComponents siteComList = splitList[0] as BELLATORSiteComponents;

                array = new object[siteComList.Count, _hashCollectionIndex.Count + 1];

                // initialize the field values		
                rowCount = siteComList.Count;
                // Width is the number of registered types plus one: column 0 holds the component,
                // column 1 the full lookup qualifier collection, and column 2 the qualifier hash
                // built below.
                colCount = _hashCollectionIndex.Count + 1;

                BELLATORLookUpQualifiers lookUpQualifierCustomList = splitList[1] as BELLATORLookUpQualifiers;
                int index1 = 0;

                // Groups lookup qualifiers by QualifierID. The first one seen for an ID creates
                // its group and fetches the qualifier object; later ones with the same ID join
                // that group.
                Hashtable qualifierIDLkUpQulaifierHash = new Hashtable();
                BELLATORQualifiers qualifierList = new BELLATORQualifiers();

                foreach (BELLATORLookUpQualifier lkUpQualifier in lookUpQualifierCustomList)
                {
                    string qualifierId = lkUpQualifier.QualifierID;

                    if (qualifierId != null && qualifierId.Trim() != "" && !qualifierIDLkUpQulaifierHash.ContainsKey(qualifierId))
                    {
                        BELLATORLookUpQualifiers lkUpQualifierCollection = new BELLATORLookUpQualifiers();
                        lkUpQualifierCollection.Add(lkUpQualifier);
                        qualifierIDLkUpQulaifierHash.Add(qualifierId, lkUpQualifierCollection);

                        BELLATORQualifier qual = BELLATORModel.Qualifiers.getQualifierObjectForQualifierID(qualifierId);
                        qualifierList.Add(qual);
                    }
                    else if (qualifierId != null && qualifierId.Trim() != "")
                    {
                        // A null or blank qualifier ID does not reach this branch, so it joins no
                        // group.
                        BELLATORLookUpQualifiers lkUpQualifierCollection = qualifierIDLkUpQulaifierHash[qualifierId] as BELLATORLookUpQualifiers;
                        lkUpQualifierCollection.Add(lkUpQualifier);
                    }

                }

                // Every component row points at the same lookup qualifier collection and the same
                // hash, so all grids share one set of qualifier groups; only column 0 differs per
                // row.
                foreach (BELLATORSiteComponent component in siteComList)
                {
                    array[index1, 0] = component;
                    array[index1, 1] = lookUpQualifierCustomList;
                    array[index1, 2] = qualifierIDLkUpQulaifierHash;
                    index1++;
                }


            }
            catch (Exception e)
            {
                // Failures are logged at INFORM level and not rethrown. The caller then receives
                // whatever array and counts were set before the failure.
                MessageLogger.Logger.LogMessage(typeof(GridPlantViewController), "Exception in splitting component :- " + e.Message, MessageLogger.Logger.Level.INFORM);
            }
            return array;
        }
        #endregion SplitComponent

        #region GetGridColCount
        /// <summary>
        /// GetGridColCount gets the count of number of columns to be rendered for a a group propety
        /// corresponding to a component.
        /// </summary>
        /// <param name="objCollection">object array containing components and lookup qualifiers </param>
        /// <param name="iRow">int type count value </param>
        /// <param name="iCol">int type count value </param>
        /// <returns>An int type number as colCount</returns>
        private int GetGridColCount(object[,] objCollection, int iRow, int iCol)
        {
            // iCol selects the component cell; LoadPanel passes 0. The lookup qualifiers are
            // always read from column 1 of the same row.
            IComponent comp = objCollection[iRow, iCol] as IComponent;

            int colCount = 0;
            int numOfModes = BELLATORModel.ProjectModes.Count;
            // Collects each distinct non-blank PropertyID over all lookup qualifiers. Only
            // component properties of these types add columns.
            ArrayList compPropList = new ArrayList();
            BELLATORLookUpQualifiers lkUpQualifiers = objCollection[iRow, 1] as BELLATORLookUpQualifiers;
            foreach (BELLATORLookUpQualifier lkUpQualifier in lkUpQualifiers)
            {
                string propType = lkUpQualifier.PropertyID;
                if (propType != null && propType.Trim() != "")
                {
                    if (!compPropList.Contains(propType))
                    {
                        compPropList.Add(lkUpQualifier.PropertyID);
                    }
                }
            }
            CustomCollection properties = comp.GetProperties();
            IEnumerator propEnumerator = properties.GetEnumerator();

            ArrayList lookUpPropList = new ArrayList();

            // Each component property of a collected type contributes its group properties. Each
            // group property is mapped to the MaterialID of its lookup property, written as text
            // with SymConverter.Culture, and each distinct MaterialID counts once.
            while (propEnumerator.MoveNext())
            {
                IProperty prop = propEnumerator.Current as IProperty;

                // If this property is disabled for that particular component, skip the below steps
                if (!compPropList.Contains(prop.GetPropertyType()))
                {
                    continue;
                }

                CustomCollection groupProperties = prop.GetGroupProperties();
                IEnumerator grpPropEnumerator = groupProperties.GetEnumerator();

                while (grpPropEnumerator.MoveNext())
                {
                    IProperty grpProp = grpPropEnumerator.Current as IProperty;
                    string lkUpPropID = grpProp.GetID();
                    string lookUpPropDispID = BELLATORModel.ChildModel.LookUpProperties.getLookUpPropertyForLkupPropID(lkUpPropID).MaterialID.ToString(SymConverter.Culture);

                    if (!lookUpPropList.Contains(lookUpPropDispID))
                    {
                        lookUpPropList.Add(lookUpPropDispID);
                    }
                }
            }

            // Gives one column per distinct MaterialID per mode, plus 2 for the label and unit
            // columns beside row-header column 0. For example, 4 IDs and 3 modes give 4 * 3 + 3 -
            // 1 = 14, so value columns run from 3 to 14.
            colCount = lookUpPropList.Count * numOfModes + PROPERTIES_COL - 1;

            return colCount;
        }
        #endregion GetGridColCount

        #region GetGridRowCount
        /// <summary>
        /// GetGridRowCount gets the count of number of rows to be rendered for a component.
        /// </summary>
        /// <param name="objCollection">object array containing components and lookup qualifiers </param>
        /// <param name="iRow">int type count value </param>
        /// <param name="iCol">int type count value </param>
        /// <returns>An int type number as rowCount</returns>
        private int GetGridRowCount(object[,] objCollection, int iRow, int iCol)
        {
            Hashtable qualifierIDLkUpQulaifierHash = new Hashtable();

            IComponent comp = objCollection[iRow, iCol] as IComponent;
            BELLATORLookUpQualifiers lkUpQualifiers = objCollection[iRow, 1] as BELLATORLookUpQualifiers;
            int numOfLkupQualifiers = lkUpQualifiers.Count;
            int rowCount = 0;

            CustomCollection properties = comp.GetProperties();

            // Counts pairs of a lookup qualifier and a component property whose type equals the
            // qualifier's PropertyID, so one property matched by two qualifiers counts twice.
            foreach (BELLATORLookUpQualifier lkUpQualifier in lkUpQualifiers)
            {
                String propertyID = lkUpQualifier.PropertyID;

                IEnumerator enumProp = properties.GetEnumerator();
                while (enumProp.MoveNext())
                {
                    IProperty prop = enumProp.Current as IProperty;

                    if (propertyID == prop.GetPropertyType())
                    {
                        rowCount++;
                    }
                }
            }

            // Adds 2 so value rows begin at 3. For example, 3 matched pairs give RowCount 5, with
            // rows 3 to 5 for values.
            rowCount = rowCount + PROPERTIES_COL - 1;

            return rowCount;
        }
        #endregion GetGridRowCount

        #region clearHeaders
        /// <summary>
        /// clearHeaders
        /// </summary>
        /// <param name="gridGroupPropsManager"> GridGroupPropertiesManager</param>
        private void ClearHeaders(GridGroupPropertiesManager gridGroupPropsManager)
        {
            // Empties the manager's row and column header hashtables in place.
            gridGroupPropsManager.RowHeader.Clear();
            gridGroupPropsManager.ColHeader.Clear();
        }
        #endregion clearHeaders

        #region ClearBindings
        /// <summary>
        /// ClearBindings
        /// </summary>
        /// <param name="gridGroupPropsManager"> GridGroupPropertiesManager</param>
        private void ClearBindings(GridGroupPropertiesManager gridGroupPropsManager)
        {
            // If a binding manager is present, all its bindings are removed.
            // InitializeGroupPropertyValues calls this first, so each refill starts from no
            // bindings.
            if (gridGroupPropsManager.BindingManager != null)
            {
                gridGroupPropsManager.BindingManager.RemoveBinding();
            }

        }
        #endregion ClearBindings

        #region SortCol
        /// <summary>
        /// SortCol
        /// </summary>
        /// <param name="col">col index</param>
        /// <param name="gridControl">GridControl</param>
        private void SortCol(int col, GridControl gridControl, GridGroupPropertiesManager gridGroupPropsManager)
        {
            // An open edit is ended first, so the sort sees the committed text.
            if (gridControl.CurrentCell.IsEditing)
                gridControl.CurrentCell.EndEdit();

            GridStyleInfo styleInfo = new GridStyleInfo();
            styleInfo.Tag = "";

            // Demotes the first other row-1 cell marked as the sort header back to a plain header.
            // Together with the marker set below, the clicked column becomes the marked one.
            for (int i = 1; i <= gridControl.ColCount; i++)
                if (i != col && gridControl[1, i].CellType == "ColumnHeaderCell")
                {
                    gridControl[1, i].CellType = "Header";
                    break;
                }

            gridControl[1, col].CellType = "ColumnHeaderCell";
            ListSortDirection direction = ListSortDirection.Ascending;

            // Direction toggles through the cell's Tag: no Tag or a Descending Tag gives
            // Ascending, an Ascending Tag gives Descending, and the new direction is stored back
            // in the Tag.
            if (gridControl[1, col].HasTag)
            {
                if ((ListSortDirection)gridControl[1, col].Tag == ListSortDirection.Ascending)
                    direction = ListSortDirection.Descending;
            }

            gridControl[1, col].Tag = direction;
            // Sorting starts at the first data row, so header rows 0..2 stay in place.
            int rowIndex = DATA_ROW_START;

            string columnName = null;

            // Column 1 sorts the header list by Name and column 2 by UOMName. CellClick only calls
            // this method for those two columns.
            if (col == 1)
                columnName = "Name";

            if (col == 2)
                columnName = "UOMName";

            // sortingOrder is 0 for Ascending and 1 for Descending, as the comparer expects.
            int sortingOrder = 0;

            if (direction == ListSortDirection.Ascending)
                sortingOrder = 0;

            if (direction == ListSortDirection.Descending)
                sortingOrder = 1;

            Comparer compare = GroupedViewUtilities.RowComparer;
            // The grid's data rows from 3 down are sorted, then the header list is sorted by the
            // field that holds the same text as the clicked column, in the same direction. The
            // refill that follows reads the list by row - 3.
            gridControl.Data.SortByColumn(col, direction, rowIndex);
            gridControl.Refresh();
            ArrayList rowHeaderCellList = gridGroupPropsManager.RowHeaderCellList;
            compare.SortColumn = columnName;
            compare.SortingOrder = sortingOrder;
            rowHeaderCellList.Sort(compare);
            
           
        }
        #endregion SortCol

        #region createGrid
        /// <summary>
        /// createGrid
        /// </summary>
        /// <param name="gridControlInstance"> GridControl</param>
        /// <param name="compCollection"> object[,]</param>
        /// <param name="iRow"> iRow</param>
        /// 
        private void createGrid(GridControl gridControlInstance, object[,] compCollection, int iRow, GridGroupPropertiesManager gridGroupPropsManager, BELLATORSearchCriteriaItemGroupPropertiesUIUOMs srchCriteriaUIUOMs)
        {
            
            // Clears cached cell data and suspends painting while the headers are drawn;
            // EndUpdate(true) at the end repaints.
            gridControlInstance.ResetVolatileData();

            gridControlInstance.BeginUpdate();

            GroupedViewUtilities.InitializeGrid(gridControlInstance);

            // Just for the sake of consistency, used the similar names as QualifierViewController.cs for
            // representing arraylist and hashtables for PropertyHeaderCell and ConstituentHeaderCell

            ArrayList rowHeaderCellList = new ArrayList();
            ArrayList colHeaderCellList = new ArrayList();
            Hashtable rowHeaderHash = new Hashtable();
            Hashtable colHeaderHash = new Hashtable();

            // Fresh header lists and hashtables are attached to the manager, replacing any earlier
            // ones. createHeaders and every later handler read them from the manager.
            gridGroupPropsManager.RowHeaderCellList = rowHeaderCellList;
            gridGroupPropsManager.ColHeaderCellList = colHeaderCellList;
            gridGroupPropsManager.RowHeader = rowHeaderHash;
            gridGroupPropsManager.ColHeader = colHeaderHash;

            ClearHeaders(gridGroupPropsManager);

            // Key 0 holds the attribute header name in both hashtables, so each table's Count is
            // one more than its real entries. The value loops subtract that one back.
            if (!rowHeaderHash.Contains(HEADER_ROW))
                rowHeaderHash.Add(HEADER_ROW, GroupPropertiesSchemes.ATTRIBUTE_HEADER_NAME);
            if (!colHeaderHash.Contains(HEADER_ROW))
                colHeaderHash.Add(HEADER_ROW, GroupPropertiesSchemes.ATTRIBUTE_HEADER_NAME);

            
            /* row 1 */
            try
            {

                // Row 1, column 1 labels the qualifier column, and the same header color goes on
                // row 2 of that column.
                gridControlInstance[PROPERTIES_ROW, COMPONENT_COL].Text = GroupPropertiesSchemes.ATTRIBUTE_HEADER_NAME;
                gridControlInstance[PROPERTIES_ROW, COMPONENT_COL].BackColor = GroupPropertiesSchemes.ATTRIBUTES_BACK_COLOR;
                gridControlInstance[MODES_ROW, COMPONENT_COL].BackColor = GroupPropertiesSchemes.ATTRIBUTES_BACK_COLOR;
                
                // Columns 3 and 4 of the two header rows are colored only when the grid has more
                // than one column. Column 3 in row 1 gets the unit back color.
                if(gridControlInstance.ColCount > COMPONENT_COL)
                {
                    gridControlInstance[MODES_ROW, COMPONENT_COL + PROPERTIES_COL].BackColor = GroupPropertiesSchemes.ATTRIBUTES_BACK_COLOR;
                    gridControlInstance[PROPERTIES_ROW, COMPONENT_COL + PROPERTIES_COL].BackColor = GroupPropertiesSchemes.ATTRIBUTES_BACK_COLOR;
                    gridControlInstance[PROPERTIES_ROW, COMPONENT_COL + 2].BackColor = GroupPropertiesSchemes.UOM_BACK_COLOR;
                }

                // Column 2 gets the unit header text in row 1. Errors in any of these header
                // writes are logged at INFORM and do not stop the build.
                gridControlInstance[1, UOM_COL].Text = GroupPropertiesSchemes.UOM_HEADER_NAME;
                gridControlInstance[1, UOM_COL].BackColor = GroupPropertiesSchemes.ATTRIBUTES_BACK_COLOR;
                gridControlInstance[2, UOM_COL].BackColor = GroupPropertiesSchemes.ATTRIBUTES_BACK_COLOR;
            }
            catch (Exception e)
            {
                MessageLogger.Logger.LogMessage(typeof(GridPlantViewController), "Exception in rendering Header row:- " + e.Message, MessageLogger.Logger.Level.INFORM);
            }
             

            // Both start positions are 3. createHeaders reads gridLastColNum as the first value
            // column.
            int gridLastRowNum = DATA_ROW_START ;
            int gridLastColNum = DATA_COL_START;

            // Column 1, which holds the qualifier labels, is widened to 400.
            gridControlInstance.ColWidths.SetSize(1, 400);

           createHeaders(gridControlInstance, compCollection, iRow, gridGroupPropsManager, ref gridLastRowNum, ref gridLastColNum, srchCriteriaUIUOMs);
            

            gridControlInstance.ResumeLayout();
            gridControlInstance.EndUpdate(true);
            
        }
        #endregion createGrid

        #region createHeaders
        /// <summary>
        /// createHeaders
        /// </summary>
        /// <param name="gridControlInstance"> GridControl</param>
        /// <param name="objCollection"> object[,]</param>
        /// <param name="iRow"> iRow</param>
        /// <param name="gridLastRowNum"> gridLastRowNum</param>
        /// <param name="gridLastColNum"> gridLastColNum</param>
        private void createHeaders(GridControl gridControlInstance, object[,] objCollection, int iRow, GridGroupPropertiesManager gridGroupPropsManager, ref int gridLastRowNum, ref int gridLastColNum, BELLATORSearchCriteriaItemGroupPropertiesUIUOMs srchCriteriaUIUOMs)
        {
            
            ArrayList rowHeaderCellList = gridGroupPropsManager.RowHeaderCellList;
            ArrayList colHeaderCellList = gridGroupPropsManager.ColHeaderCellList;
            Hashtable rowHeaderHash = gridGroupPropsManager.RowHeader;
            Hashtable colHeaderHash = gridGroupPropsManager.ColHeader;

            int attrStartRowNum = gridLastColNum; // Attr start number is stored to place the modes
            // tempColNum marks where the next new group property's name block begins. tempRowNum,
            // despite its name, advances one column per mode cell written, and after each block
            // tempColNum catches up to it.
            int tempRowNum = gridLastColNum;
            int tempColNum = gridLastColNum;

            // rowInt is the grid row for the next new qualifier label, starting at value row 3. It
            // advances only when a new label is written.
            int rowInt = PROPERTIES_COL;

            string groupPropID = "";
            string propTypeID = "";
            string qualifierID = "";
            string uom = "";

            int numOfModes = BELLATORModel.ProjectModes.Count;

            // Rendering Component Name
            string name="";

            // The component for this grid is column 0 of its split row. Its ID and name are kept
            // on the manager for the trend and record windows and for the painted header.
            IComponent comp = objCollection[iRow, 0] as IComponent;
            gridGroupPropsManager.SiteComponentID = comp.GetID();
            gridGroupPropsManager.HeaderText = comp.GetName();

            // Rendering Properties
            Hashtable qualifierIDLkUpQulaifierHash = objCollection[iRow, 2] as Hashtable;

            // Iterates the qualifier groups built by SplitComponent. Hashtable order is
            // unspecified, so that order, not the input order, decides the initial order of rows
            // and columns.
            IEnumerator hashEnum = qualifierIDLkUpQulaifierHash.GetEnumerator();
            
            while (hashEnum.MoveNext())
            {
                DictionaryEntry dictEntry = (DictionaryEntry)hashEnum.Current;
                String qualifierKey = (string)dictEntry.Key;
                BELLATORLookUpQualifiers lookUpQualifiers = dictEntry.Value as BELLATORLookUpQualifiers;

                // The key variable is reused as a text holder: it is reset, then set to the
                // property type name of each lookup qualifier, and used as the bracketed prefix of
                // the row label.
                qualifierKey = "";

                foreach (BELLATORLookUpQualifier lkUpQualifier in lookUpQualifiers)
                {
                    string propType = lkUpQualifier.PropertyID;
                    // The lookup qualifier's PropertyID is looked up as a property type; its
                    // PropertyType text is the label prefix, and the ID itself selects matching
                    // component properties.
                    BELLATORPropertyType bellatorPropType = BELLATORModel.ChildModel.PropertyTypes.getPropertyTypeForID(propType);
                    qualifierKey = bellatorPropType.PropertyType;
                    string uomType = lkUpQualifier.UOMTypeID;
                    // For each lookup qualifier, two candidate units of its unit type are looked
                    // up: the one for the application locale and the one for the model's current
                    // measurement system.
                    BELLATORMeasurementSystemDefinitions measSysDef = (BELLATORMeasurementSystemDefinitions)this._bellatorApp.BELLATORDataStoreObj.GetDataStoreObject(typeof(BELLATORMeasurementSystemDefinitions));
                    string localeUOM = measSysDef.GetLocaleUOM(_bellatorApp.AppLocaleID, uomType);
                    string currentModelUOM = measSysDef.GetLocaleUOM(BELLATORModel.MeasurementSystems.GetCurrentModelUOM().ID, uomType);

                    CustomCollection propertyList = comp.GetProperties();
                    IEnumerator propIter = propertyList.GetEnumerator();

                    // Only component properties whose type equals this lookup qualifier's
                    // PropertyID produce a row; all others are skipped.
                    while (propIter.MoveNext())
                    {
                        IProperty prop = propIter.Current as IProperty;

                        if (prop.GetPropertyType() != propType)
                        {
                            continue;
                        }

                        CustomCollection grpPropList = prop.GetGroupProperties();

                        #region rendering group properties

                        // The painted header shows the component name and its group property
                        // count, for example "name: 5 Items". Each matching property overwrites
                        // it, so the last one wins.
                        gridGroupPropsManager.HeaderText = comp.GetName() + ": " + grpPropList.Count + " Items";

                        IEnumerator grpPropListIterator = grpPropList.GetEnumerator();

                        while (grpPropListIterator.MoveNext())
                        {
                            IProperty grpProp = grpPropListIterator.Current as IProperty;
                            // Each group property supplies its name for the column block and its
                            // lookup property ID for the column header.
                            groupPropID = grpProp.GetID();
                            name = grpProp.GetName();
                            
                            // The column key is the lookup property's MaterialID as text. The
                            // lookup property must exist, because the result is dereferenced
                            // directly.
                            string lkUpPrpID = BELLATORModel.ChildModel.LookUpProperties.getLookUpPropertyForLkupPropID(groupPropID).MaterialID.ToString(SymConverter.Culture);                            
                            groupPropID = lkUpPrpID;

                            // If the material ID is empty, take the name as column header
                            if (groupPropID == null)
                                groupPropID = name;

                            // When both the key and the name are null, a message box is shown and
                            // no column is added for that group property.
                            if (groupPropID == null && name == null)
                            {
                                MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_BLANK_ERROR", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            }
                            else
                            {
                                // Only the first occurrence of a MaterialID opens a column block.
                                // Later group properties with the same ID, in any property type,
                                // reuse the block and add no columns.
                                if (!colHeaderHash.Contains(groupPropID))
                                {
                                    colHeaderHash.Add(groupPropID, name);

                                    // rendering Name row across all modes.
                                    try
                                    {
                                        // The name cell in row 1 is merged across one column per
                                        // mode; with 3 modes, a block starting at column 3 covers
                                        // columns 3 to 5.
                                        gridControlInstance.CoveredRanges.Add(GridRangeInfo.Cells(PROPERTIES_ROW, tempColNum, PROPERTIES_ROW, tempColNum + BELLATORModel.ProjectModes.Count - 1));
                                        gridControlInstance[PROPERTIES_ROW, tempColNum].Text = name;
                                        gridControlInstance[PROPERTIES_ROW, tempColNum].BackColor = GroupPropertiesSchemes.ATTRIBUTES_BACK_COLOR;
                                        gridControlInstance[PROPERTIES_ROW, tempColNum].CellTipText = name;
                                        gridControlInstance[PROPERTIES_ROW, tempColNum].HorizontalAlignment = GridHorizontalAlignment.Center;
                                        gridControlInstance[PROPERTIES_ROW, tempColNum].TextMargins.Left = 5;
                                        // For each mode, its name is written into row 2 with that
                                        // mode's colors and made read-only. A column header
                                        // carrying the name, lookup property ID, MaterialID,
                                        // property type and mode is appended, so
                                        // colHeaderCellList[c - 3] describes column c.
                                        foreach (BELLATORMode mode in BELLATORModel.ProjectModes)
                                        {

                                            try
                                            {
                                                gridControlInstance[2, tempRowNum].WrapText = false;
                                                gridControlInstance[2, tempRowNum].AutoSize = true;
                                                gridControlInstance[MODES_ROW, tempRowNum].Text = mode.ModeDisplayName;
                                                gridControlInstance[MODES_ROW, tempRowNum].BackColor
                                                    = GroupPropertiesSchemes.GetModeBackColor(mode.ModeId);
                                                gridControlInstance[MODES_ROW, tempRowNum].TextColor
                                                    = GroupPropertiesSchemes.GetModeTextColor(mode.ModeId);
                                                gridControlInstance[MODES_ROW, tempRowNum].HorizontalAlignment = GridHorizontalAlignment.Center;
                                                gridControlInstance[MODES_ROW, tempRowNum].ReadOnly = true;

                                                // The header is added to the list before its ModeID
                                                // is set, which is fine because the list holds the
                                                // object itself.
                                                GroupColHeaderCell colHeaderCell = new GroupColHeaderCell();
                                                colHeaderCell.Name = name;
                                                colHeaderCell.LookUpPropertyID = grpProp.GetID();
                                                colHeaderCell.ID = groupPropID;
                                                colHeaderCell.GroupPropertytype = propType;
                                                colHeaderCellList.Add(colHeaderCell);
                                                colHeaderCell.ModeID = mode.ModeId;
                                                // The counter advances only after the mode cell and
                                                // header were written. If a mode throws first, the
                                                // next mode reuses its column position.
                                                tempRowNum += 1;

                                            }
                                            catch (Exception excp)
                                            {
                                                MessageLogger.Logger.LogMessage(typeof(GridPlantViewController), "Exception in rendering Mode:- " + excp.Message, MessageLogger.Logger.Level.INFORM);
                                            }
                                        }

                                    }
                                    catch (Exception excp)
                                    {
                                        MessageLogger.Logger.LogMessage(typeof(GridPlantViewController), "Exception in rendering Attribute:- " + excp.Message, MessageLogger.Logger.Level.INFORM);
                                    }
                                    // The next block starts after the last mode column: 3 modes
                                    // starting at column 3 leave both counters at 6.
                                    tempColNum = tempRowNum;
                                }

                            }
                            
                        }
                        #endregion rendering group properties
                        
                        #region rendering property qualifiers
                        
                        // Row part: the component property's ID becomes the row's PropertyID, and
                        // its name becomes the last segment of the row label.
                        propTypeID = prop.GetID();
                        // rendering Lookup Qualifier column

                        name = prop.GetName();
                        
                        
                        qualifierID = lkUpQualifier.QualifierID;
                        
                        // The qualifier name is stored as the label's value in the row header
                        // hashtable.
                        string qualifierDisplayID = BELLATORModel.Qualifiers.getQualifierObjectForQualifierID(qualifierID).Name;

                        // The unit combo offers every unit of the lookup qualifier's unit type.
                        LRRUOMs validUOMs = BELLATORModel.ChildModel.GetUOMsFromUOMTypeID(uomType);

                        // A saved view can replace the locale unit. The saved unit item for this
                        // component, qualifier and property type points to a user-specific entry,
                        // and that entry's UIUomID becomes localeUOM.
                        if (srchCriteriaUIUOMs != null)
                        {
                            BELLATORSearchCriteriaItemGroupPropertiesUIUOM uiUOM = srchCriteriaUIUOMs.GetUIUOMObject(comp.GetID(), qualifierID , propType);
                            if (uiUOM != null)
                            {
                                BELLATORSearchCriteriaUserSpecificUIUOM userUIUOM = _searchCriteriaUserSpecficUIUOMs.GetUIUOMObjectByPropertyID(uiUOM.ID);
                               
                                if (userUIUOM != null)
                                    localeUOM = userUIUOM.UIUomID;
                            }
                          
                        }

                        // With neither a locale unit nor a saved unit, the model's current unit is
                        // used.
                        if (localeUOM == null || localeUOM.Trim() == "")
                          localeUOM = currentModelUOM;

                        string currentModelUOMName = null;
                        string locUOMName = null;
                        string uomName = null;
                       
                        if (currentModelUOM != null && currentModelUOM.Trim() != "")
                        {
                            currentModelUOMName = BELLATORModel.ChildModel.GetUOMNameFromID(currentModelUOM);
                        }

                        if (localeUOM != null && localeUOM.Trim() != "")
                        {
                            locUOMName = BELLATORModel.ChildModel.GetUOMNameFromID(localeUOM);
                        }

                        // The shown name is the locale unit's name only when that unit differs
                        // from the model unit; otherwise it is the model unit's name, which is the
                        // same text when both IDs match.
                        if (localeUOM != null && localeUOM.Trim() != "" && localeUOM != currentModelUOM)
                        {
                            uomName = locUOMName;
                        }
                        else
                        {
                            uomName = currentModelUOMName;
                        }

                        try
                        {
                            
                            // The unit cell becomes a combo bound to the sorted unit list, showing
                            // Name and storing ID. This is why changePropertyValueForUOM reads a
                            // unit ID from the control value.
                            gridControlInstance.Model[rowInt, UOM_COL].Text = uomName;
                            gridControlInstance.Model[rowInt, UOM_COL].CellType = "ComboBox";
                            gridControlInstance.Model[rowInt, UOM_COL].DataSource = validUOMs;
                            validUOMs.SortColumn = "Name";
                            validUOMs.Sort();
                            gridControlInstance.Model[rowInt, UOM_COL].DisplayMember = "Name";
                            gridControlInstance.Model[rowInt, UOM_COL].ValueMember = "ID";
                            gridControlInstance.Model[rowInt, UOM_COL].BackColor = GroupPropertiesSchemes.UOM_BACK_COLOR;
                        }
                        catch (Exception e)
                        {

                            MessageLogger.Logger.LogMessage(typeof(GridPlantViewController), "Exception in rendering UOM:- " + e.Message, MessageLogger.Logger.Level.INFORM);
                        }


                       // A row header is appended for every matching property, even when its label
                       // already exists and no new grid row is written, so the list can hold more
                       // entries than there are labeled rows.
                       GroupRowHeaderCell rowHeaderCell = new GroupRowHeaderCell();
                      
                        rowHeaderCell.ID =  comp.GetID();
                        rowHeaderCell.LookUpQualifierID = lkUpQualifier.LookUpQualifierID;
                        rowHeaderCell.PropertyID = propTypeID;
                        rowHeaderCell.PropertyType = propType;
                        rowHeaderCell.QualifierID = qualifierID;
                        // UIUOMId holds the unit chosen above. The value, tooltip and binding
                        // methods convert between it and each value's stored unit.
                        rowHeaderCell.UIUOMId = localeUOM;
                        rowHeaderCell.UomTypeID = uomType;
                        rowHeaderCell.UOMName = uomName;
                        
                        rowHeaderCellList.Add(rowHeaderCell);

                        BELLATORQualifier qualifier = BELLATORModel.Qualifiers.getQualifierObjectForQualifierID(qualifierID);
                       
                        // The label has the form (property type name)qualifier name/property name,
                        // for example (T)Q/P.
                        string qualName = "(" + qualifierKey + ")" + qualifier.Name + "/" + name;
                        rowHeaderCell.Name = qualName;
                        // Only a new label writes a qualifier cell and moves rowInt to the next
                        // row. A failed write is logged, and the row still advances.
                        if (!rowHeaderHash.Contains(qualName))
                        {
                            rowHeaderHash.Add(qualName, qualifierDisplayID);

                            try
                            {
                                // rendering qualifier name
                                gridControlInstance[rowInt, COMPONENT_COL].Text = qualName;
                                gridControlInstance[rowInt, COMPONENT_COL].BackColor = GroupPropertiesSchemes.COMPONENT_BACK_COLOR;
                                gridControlInstance[rowInt, COMPONENT_COL].HorizontalAlignment = GridHorizontalAlignment.Left;
                            }
                            catch (Exception e)
                            {

                                MessageLogger.Logger.LogMessage(typeof(GridPlantViewController), "Exception in rendering LookUp Qualifier:- " + e.Message, MessageLogger.Logger.Level.INFORM);
                            }
                            rowInt += 1;
                        }

                        #endregion rendering property qualifiers

                    }

                }

            }
            
        }
        #endregion createHeaders

        #region InitializeGroupPropertyValues
        /// <summary>
        /// InitializeGroupPropertyValues
        /// </summary>
        /// <param name="gridControlInstance"> GridControl</param>
        private void InitializeGroupPropertyValues(GridControl gridControlInstance, GridGroupPropertiesManager gridGroupPropsManager)
        {
            int numOfModes = BELLATORModel.ProjectModes.Count;
            ArrayList rowHeaderCellList = gridGroupPropsManager.RowHeaderCellList;
            ArrayList colHeaderCellList = gridGroupPropsManager.ColHeaderCellList;
            Hashtable rowHeaderHash = gridGroupPropsManager.RowHeader;
            Hashtable colHeaderHash = gridGroupPropsManager.ColHeader;

            // Clear all bindings for the selected grid
            ClearBindings(gridGroupPropsManager);

            // Cell addresses are recorded per value ID as bindings are made. The map is emptied
            // first, so it lists only cells from this fill.
            gridGroupPropsManager.PropValueCellAddress.Clear();
            
            // Row bound: the row hashtable holds the HEADER_ROW entry plus one per label. With 4
            // labels, Count is 5 and rows 3 to 6 are filled, one per label.
            for (int row = PROPERTIES_COL; row < rowHeaderHash.Count + PROPERTIES_COL - 1; row++)
            {
                
                // Column bound: the column hashtable holds HEADER_ROW plus one entry per
                // MaterialID. With 2 IDs and 3 modes this gives (3 - 3 + 2) * 3 + 3 = 9, so
                // columns 3 to 8 are filled.
                for (int col = PROPERTIES_COL; col < (colHeaderHash.Count - PROPERTIES_COL + 2) * numOfModes + PROPERTIES_COL; col++)
                {
                    
                    // Each cell is wrapped on its own, so a failing lookup is logged at INFORM and
                    // the remaining cells are still filled.
                    try
                    {
                        // The row header supplies the component property ID, the qualifier and the
                        // display unit for every cell in the row.
                        GroupRowHeaderCell rowHeaderCell = rowHeaderCellList[row - PROPERTIES_COL] as GroupRowHeaderCell;
                        string compID = rowHeaderCell.ID;
                        string groupPropID = rowHeaderCell.PropertyID;
                        string qualifierID = rowHeaderCell.QualifierID;
                        string uiUOMId = rowHeaderCell.UIUOMId;

                        // The column header supplies the MaterialID and mode for every cell in the
                        // column.
                        GroupColHeaderCell colHeaderCell = colHeaderCellList[col - PROPERTIES_COL] as GroupColHeaderCell;
                        string lookupPrpID = colHeaderCell.ID;

                        string modeID = colHeaderCell.ModeID;

                        string compPropType = "";
                        // The row's PropertyID resolves to the component property. Its type
                        // selects the lookup property, and its unit type decides the cell editor.
                        Object prop = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(groupPropID);
                        if(prop != null)
                        {
                            IProperty grpProp= prop as IProperty; 
                            
                            compPropType = grpProp.GetPropertyType();

                            string uomType = grpProp.GetUOMType();
                            if (uomType != null && uomType.Trim() != "")
                            {
                                LRRUOMType uom = BELLATORModel.ChildModel.UomTypes.GetUOMTypeObjectFromID(uomType);
                                // Unit types flagged IsEVV, other than those listed in
                                // ConstantEVVs, get an exclusive combo of the allowed EVV entries,
                                // so the user can only pick a listed entry.
                                if (uom != null && uom.IsEVV && !BELLATORModel.ChildModel.ConstantEVVs.ContainsKey(uomType))
                                {
                                    LRREVVs evvs = BELLATORModel.ChildModel.GetEVVsFromUOMTypeID(uomType);

                                    gridControlInstance.Model[row, col].CellType = "ComboBox";
                                    gridControlInstance.Model[row, col].DataSource = evvs;
                                    gridControlInstance.Model[row, col].DisplayMember = "EVV";
                                    gridControlInstance.Model[row, col].ValueMember = "EVV";
                                    gridControlInstance.Model[row, col].DropDownStyle = GridDropDownStyle.Exclusive;


                                }
                            }
                        }



                        // If no lookup property exists for this MaterialID and property type, the
                        // column does not apply to the row; the cell is grayed and skipped.
                        BELLATORLookUpProperty lkUpProp = BELLATORModel.LookUpProperties.GetLkUpPropByMaterialIDAndPropType(lookupPrpID, compPropType);
                        if (lkUpProp == null)
                        {
                            gridControlInstance.Model[row, col].BackColor = Color.LightGray;
                            gridControlInstance.Model[row, col].TextColor = Color.Black;
                            continue;
                        }

                        // The same lookup is repeated to read the lookup property ID that keys the
                        // site group property.
                        string lookUpPropID = BELLATORModel.LookUpProperties.GetLkUpPropByMaterialIDAndPropType(lookupPrpID, compPropType).LookUpPropertiesID;

                        string siteCompGroupPropID = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteGroupPropID(groupPropID, lookUpPropID);

                        // Fetches the value object for this component group property, lookup
                        // property, qualifier and mode. When none exists, the cell is grayed.
                        Object propValue = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetQualifierValueObjectForPropertyMode(siteCompGroupPropID, lookUpPropID, qualifierID, modeID);

                        if (propValue != null)
                        {
                            IPropertyValue propValueObj = propValue as IPropertyValue;

                            // The style object fetched here is the one bound and given the tooltip
                            // below.
                            GridStyleInfo gsInfo = gridControlInstance.Model[row, col];

                            // The cell's Text is bound to the value's PropertyValue, and the cell
                            // address is recorded under the value ID in the manager.
                            gridGroupPropsManager.BindingManager.AddBinding(propValue, "PropertyValue", gsInfo, "Text");
                            gridGroupPropsManager.PropValueCellAddress.Add(propValueObj.GetID(), new GridCellAddress(row, col));

                            // Color changes on the value are routed to the manager's handlers.
                            // LoadPanel subscribed this class to the manager's own color events.
                            propValueObj.ForeColorChanged += new EventHandler(gridGroupPropsManager.ForeColorChangedHandler);
                            propValueObj.BackColorChanged += new EventHandler(gridGroupPropsManager.BackColorChangedHandler);

                            // Both the shown value and the actual value are read, so the shown
                            // value and any override can be converted the same way.
                            string valStr = propValueObj.GetPropertyValue();
                            
                            string actualValue = propValueObj.GetActualPropertyValue();
                            string oldUomId = propValueObj.GetUOMID();

                            // UOM conversion
                            if ((uiUOMId != null) && (uiUOMId.Trim() != "") && (uiUOMId != oldUomId))
                            {
                                // Both values are converted from the stored unit to the row's
                                // unit. Nothing is converted when the row unit is blank or equals
                                // the stored unit.
                                valStr = propValueObj.GetPropertyValueForUOM(oldUomId, uiUOMId, valStr);
                                actualValue = propValueObj.GetPropertyValueForUOM(oldUomId, uiUOMId, actualValue);
                            }
                            
                            string dataType = propValueObj.GetDataType();
                            // Values without a data type are treated as numbers and formatted with
                            // the application's number format; typed values are shown unchanged.
                            if ((dataType == null) || (dataType.Trim() == ""))
                            {
                                valStr = Utilities.FormatNumber(valStr, _bellatorApp);
                            }

                            // The text is right-aligned and trimmed with an ellipsis when it does
                            // not fit.
                            gridControlInstance.Model[row, col].Text = valStr;
                            gridControlInstance.Model[row, col].HorizontalAlignment = GridHorizontalAlignment.Right;
                            gridControlInstance.Model[row, col].AutoSize = true;
                            gridControlInstance.Model[row, col].Trimming = StringTrimming.EllipsisCharacter;

                            // Colors, borders, underline and tooltip come from the value object
                            // after the text is set.
                            SetColor(propValueObj, gridControlInstance.Model[row, col]);
                            SetCellToolTipText(propValueObj, gsInfo, uiUOMId);



                        }
                        else
                        {
                            gridControlInstance.Model[row, col].BackColor = Color.LightGray;
                            gridControlInstance.Model[row, col].TextColor = Color.Black;
                        }
                    }
                    catch (Exception e)
                    {
                        MessageLogger.Logger.LogMessage(typeof(GridPlantViewController), "Exception in rendering Group Property Value:- " + e.Message, MessageLogger.Logger.Level.INFORM);
                    }
                }

            }

        }
        #endregion InitializeGroupPropertyValues

        #region ValidatePropertyValues
        /// <summary>
        /// ValidatePropertyValues
        /// </summary>
        /// <param name="gridControl"> GridControl</param>
        private void ValidatePropertyValues(GridControl gridControl, GridGroupPropertiesManager gridControlManager)
        {

            // Walks the same value-cell range as InitializeGroupPropertyValues, calling Validate
            // on each existing value object and recoloring its cell. Bindings and text are left as
            // they are.
            gridControl.BeginUpdate();

            int numOfModes = BELLATORModel.ProjectModes.Count;

            ArrayList rowHeaderCellList = gridControlManager.RowHeaderCellList;
            ArrayList colHeaderCellList = gridControlManager.ColHeaderCellList;
            Hashtable rowHeaderHash = gridControlManager.RowHeader;
            Hashtable colHeaderHash = gridControlManager.ColHeader;
            // Same bounds as the fill: header-table counts minus the HEADER_ROW entry, offset by
            // 3.
            for (int iRow = PROPERTIES_COL; iRow < rowHeaderHash.Count + PROPERTIES_COL - 1; iRow++)
            {
                
                for (int iCol = PROPERTIES_COL; iCol < (colHeaderHash.Count - PROPERTIES_COL + 2) * numOfModes + PROPERTIES_COL; iCol++)
                {

                    try
                    {
                        GroupRowHeaderCell rowHeaderCell = rowHeaderCellList[iRow - PROPERTIES_COL] as GroupRowHeaderCell;
                        string componentID = rowHeaderCell.ID;

                        GroupColHeaderCell colHeaderCell = colHeaderCellList[iCol - PROPERTIES_COL] as GroupColHeaderCell;
                        string modeID = colHeaderCell.ModeID;
                        string lookupPropertyID = colHeaderCell.ID;
                        string groupPropID = rowHeaderCell.PropertyID;
                        string qualifierID = rowHeaderCell.QualifierID;

                        string compPropType = "";
                        Object prop = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(groupPropID);
                        if (prop != null)
                        {
                            IProperty grpProp = prop as IProperty;

                            compPropType = grpProp.GetPropertyType();
                        }

                        // Cells whose column does not apply to the row are skipped, and errors are
                        // logged per cell.
                        BELLATORLookUpProperty lkUpProp = BELLATORModel.LookUpProperties.GetLkUpPropByMaterialIDAndPropType(lookupPropertyID, compPropType);
                        if (lkUpProp == null)
                        {
                            continue;
                        }
                        string lookUpPropID = BELLATORModel.LookUpProperties.GetLkUpPropByMaterialIDAndPropType(lookupPropertyID, compPropType).LookUpPropertiesID;

                        string siteCompGroupPropID = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteGroupPropID(groupPropID, lookUpPropID);

                        // Validate runs on the value object, and its new state then sets the
                        // cell's colors and borders through SetColor.
                        Object propValue = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetQualifierValueObjectForPropertyMode(siteCompGroupPropID, lookUpPropID, qualifierID, modeID);

                        if (propValue != null)
                        {
                            IPropertyValue propValueObj = propValue as IPropertyValue;

                            propValueObj.Validate();

                            SetColor(propValueObj, gridControl.Model[iRow, iCol]);

                        }
                    }
                    catch (Exception e)
                    {
                        MessageLogger.Logger.LogMessage(typeof(GridQualifierViewController), "Exception in rendering Group Property value:- " + e.Message, MessageLogger.Logger.Level.INFORM);
                    }
                }
            }

            gridControl.EndUpdate(true);
        }
        #endregion ValidatePropertyValues

        #region SetCellToolTipText
        private void SetCellToolTipText(IPropertyValue iPropValue, GridStyleInfo gsInfo, string uiUOMID)
        {

            // The tooltip is rebuilt from scratch: first cleared, then set to the actual value in
            // the row's unit.
            gsInfo.CellTipText = null;

            string modelUomID = iPropValue.GetUOMID();
            string valueInModelUOM = iPropValue.GetActualPropertyValue();
            // The value must be a BELLATORSiteGroupPropertyQualifierValue to supply its history
            // tag. A blank tag means no history line is added.
            string histTagUID = (iPropValue as BELLATORSiteGroupPropertyQualifierValue).HistTagID;
            string histTag = null;
            // The history tag text is fetched from the model only when a tag UID is present.
            histTag = (!string.IsNullOrEmpty(histTagUID)) ? BELLATORModel.HistDatas.GetHistDataFromHistTagUID(histTagUID).HistTag : null;


            // Get the original  value (CELL DATA) in appr UOM
            if ((uiUOMID != null) && (uiUOMID.Trim() != "") && (uiUOMID != modelUomID))
            {
                // The actual value is converted only when the row unit is set and differs from the
                // stored unit.
                valueInModelUOM = iPropValue.GetPropertyValueForUOM(modelUomID, uiUOMID, valueInModelUOM);
            }

            // Keep the actual CELL DATA in ToolTip
            #region Cell Data and HistData for Tooltip

            string toolTipString = valueInModelUOM;

            gsInfo.CellTipText = toolTipString;

            // For an overridden value, the tooltip has two lines: the pre-override value and the
            // current value, both in the row unit. The history tag line is added only for mode
            // "1".
            if (iPropValue.GetOverrideState())
            {
                string overrideVal = iPropValue.GetActualOverridedValue();
                if ((uiUOMID != null) && (uiUOMID.Trim() != "") && (uiUOMID != modelUomID))
                {
                    overrideVal = iPropValue.GetPropertyValueForUOM(modelUomID, uiUOMID, overrideVal);
                }
                string dataType = iPropValue.GetDataType();

                // Both labels come from the header-text dispatcher and are joined with a newline.
                toolTipString = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_PREOVERRIDEVALUE") + ":" + overrideVal + '\n'
                    + HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_POSTOVERRIDEVALUE") + ":" + valueInModelUOM;

                if (String.IsNullOrEmpty(histTag))
                {
                    gsInfo.CellTipText = toolTipString;
                }
                else
                {
                    // With a history tag present, only mode "1" gets the extra tag line.
                    if (iPropValue.GetModeID() == "1")
                    {
                        gsInfo.CellTipText = toolTipString + '\n'
                            + HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_HISTTAG") + ":" + histTag;
                    }
                    else
                        gsInfo.CellTipText = toolTipString;
                }
            }
            else
            {
                string dataType = iPropValue.GetDataType();

                // A non-overridden value keeps the single-value tooltip, and the history tag line
                // is added only for mode "1" when a tag exists.
                if (!String.IsNullOrEmpty(histTag) && iPropValue.GetModeID() == "1")
                {
                    gsInfo.CellTipText = toolTipString + '\n'
                        + HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_HISTTAG") + ":" + histTag;
                }
            }

            #endregion Cell Data and HistData for Tooltip
        }
        #endregion SetCellToolTipText

        #region methods to update LRRDBObject

     
        #region GetGroupPropertyValueObject
        /// <summary>
        /// GetGroupPropertyValueObject
        /// </summary>
        /// <param name="gridControlManager"> gridControlManager</param>
        /// <param name="iRow"> iRow</param>
        /// <param name="iCol"> iCol</param>
        /// <returns> Object</returns>
        private Object GetGroupPropertyValueObject(GridGroupPropertiesManager gridControlManager, int iRow, int iCol)
        {


            // Central mapping from a cell to its value object, used by editing, pasting, deleting
            // and the menus. The row header gives the component property and qualifier, the column
            // header gives the MaterialID and mode, and both lists are indexed by grid position
            // minus 3.
            ArrayList rowHeaderCellList = gridControlManager.RowHeaderCellList;
            ArrayList colHeaderCellList = gridControlManager.ColHeaderCellList;

            // Row r reads entry r - 3; a row above 3 gives a negative index and throws.
            GroupRowHeaderCell rowHeaderCell = rowHeaderCellList[iRow - PROPERTIES_COL] as GroupRowHeaderCell;
            string groupPropID = rowHeaderCell.PropertyID;
            string qualifierID = rowHeaderCell.QualifierID;

            GroupColHeaderCell colHeaderCell = colHeaderCellList[iCol - PROPERTIES_COL] as GroupColHeaderCell;
            string compID = colHeaderCell.ID;
            string modeID = colHeaderCell.ModeID;

            // The component property must exist, because its Type is read directly.
            BELLATORSiteComponentProperty compProp = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(groupPropID);
            string compPropType = compProp.Type;

            // The lookup property is found by MaterialID and the component property's Type. If
            // none exists, an empty lookup ID is used for the remaining lookups.
            BELLATORLookUpProperty bellatorLkUpProp = BELLATORModel.LookUpProperties.GetLkUpPropByMaterialIDAndPropType(compID, compPropType);
            string lookUpPropIDForQualifier = "";

            if (bellatorLkUpProp != null)
            {
                lookUpPropIDForQualifier = BELLATORModel.LookUpProperties.GetLkUpPropByMaterialIDAndPropType(compID, compPropType).LookUpPropertiesID;
            }

            string siteCompGroupPropID = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteGroupPropID(groupPropID, lookUpPropIDForQualifier);

            // Callers test the result for null before treating it as a value.
            return BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetQualifierValueObjectForPropertyMode(siteCompGroupPropID, lookUpPropIDForQualifier, qualifierID, modeID);
            
        }
        #endregion GetGroupPropertyValueObject

        #region Update Property Value methods
        #region changePropertyValue
        /// <summary>
        /// changePropertyValue - without passing curValue, hence will retrieve from the current cell
        /// </summary>
        /// <param name="gridControl"> gridControl</param>
        /// <param name="iRow"> iRow</param>
        /// <param name="iCol"> iCol</param>
        private bool changePropertyValue(GridControl gridControl, GridGroupPropertiesManager gridControlManager, int iRow, int iCol)
        {
            // Without an explicit value, the text currently in the cell editor is used.
            return changePropertyValue(gridControl, gridControlManager, iRow, iCol, null);
        }

        /// <summary>
        /// changePropertyValue - passing curValue
        /// </summary>
        /// <param name="gridControl"> gridControl</param>
        /// <param name="gridControlManager">GridGroupPropertiesManager</param>
        /// <param name="iRow">int</param>
        /// <param name="iCol">int</param>
        /// <param name="currentCellValue">currentCellValue as string</param>
        /// <returns></returns>
        private bool changePropertyValue(GridControl gridControl, GridGroupPropertiesManager gridControlManager, int iRow, int iCol, string currentCellValue)
        {
            // Update values in DataTable and CustomDataObjects
            // Synchronize the Bindings
            string stringValue = gridControl.CurrentCell.Renderer.ControlText;

            // A pasted value replaces the editor text. Either way, it is converted from the
            // culture-specific form to plain text before any check.
            if (currentCellValue != null) stringValue = currentCellValue;
            stringValue = Utilities.ConvertCultureSpecficToPlainString(stringValue, _bellatorApp);

            ArrayList rowHeaderCellList = gridControlManager.RowHeaderCellList;
            ArrayList colHeaderCellList = gridControlManager.ColHeaderCellList;

            // The row and column headers supply the same IDs GetGroupPropertyValueObject derives,
            // which are needed again for the cascade call below.
            GroupRowHeaderCell rowHeaderCell = rowHeaderCellList[iRow - PROPERTIES_COL] as GroupRowHeaderCell;
            string groupPropID = rowHeaderCell.PropertyID;
            string qualifierID = rowHeaderCell.QualifierID;

            GroupColHeaderCell colHeaderCell = colHeaderCellList[iCol - PROPERTIES_COL] as GroupColHeaderCell;
            string modeID = colHeaderCell.ModeID;
            string compID = colHeaderCell.ID;

            BELLATORSiteComponentProperty compProp = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(groupPropID);
            string compPropType = compProp.Type;

            BELLATORLookUpProperty bellatorLkUpProp = BELLATORModel.LookUpProperties.GetLkUpPropByMaterialIDAndPropType(compID, compPropType);
            string lookUpPropIDForQualifier = "";

            if (bellatorLkUpProp != null)
            {
                lookUpPropIDForQualifier = BELLATORModel.LookUpProperties.GetLkUpPropByMaterialIDAndPropType(compID, compPropType).LookUpPropertiesID;
            }

            string siteCompGroupPropID = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteGroupPropID(groupPropID, lookUpPropIDForQualifier);

            // The value object is resolved from the same headers as the IDs computed above.
            Object propValueObj = GetGroupPropertyValueObject(gridControlManager, iRow, iCol);


            if (propValueObj != null)
            {
                IPropertyValue grpPropVal = propValueObj as IPropertyValue;
                // A data-type failure shows a warning and returns false. CurrentCellValidating
                // then resets the cell and cancels leaving it.
                if (!inputOutputValidation(grpPropVal, stringValue))
                    return false;

                string propType = rowHeaderCell.PropertyType;

                BELLATORLookUpQualifier bellatorLkUpQualifier = BELLATORModel.LookUpQualifiers.GetLookUpQualifierForPropTypeAndQualifierID(qualifierID, propType);

                // Get the UOMID and modify the current value
                string uomID = null;                
                uomID = grpPropVal.GetUOMID();

                string uiUOMId = rowHeaderCell.UIUOMId;

                // Input is in the row's display unit and is converted to the value's stored unit,
                // the reverse of the display conversion.
                string newValue = grpPropVal.GetPropertyValueForUOM(uiUOMId, uomID, stringValue);
                
                // Only values that support override and actually change are written. An equal
                // value, or a value without override support, returns true with no change.
                if (grpPropVal.SupportsOverride() && grpPropVal.GetPropertyValue() != newValue)
                {
                        
                        // The override state is read before and after SetOverrideState(newValue),
                        // so the binding work below runs only on a state transition.
                        bool oldState = grpPropVal.GetOverrideState();
                        grpPropVal.SetOverrideState(newValue);
                        bool newState = grpPropVal.GetOverrideState();

                        // Replicate the same behaviour as plantview grid, the other state change is performed by PropertyValue.cs
                        if(oldState != newState && modeID == "1")
                        {
                            // On overriding swap the bindings
                            _bellatorApp.SwapGroupPropBindings(propValueObj, true);
                            // Set the Override value by retaining the Actual Property value.
                            grpPropVal.SetOverrideValue(grpPropVal.GetActualPropertyValue());
                        }

                        // Replicate the same behaviour as plantview grid, the other state change is performed by PropertyValue.cs
                        if (oldState != newState && modeID != "1")
                        {
                            // On overriding, cascaded dependents remain unchanged since no changes happen for the cascaded TVs, fractions and rule equations.
                            _bellatorApp.RemoveCascadedBindings(propValueObj, siteCompGroupPropID, lookUpPropIDForQualifier, qualifierID, true);
                            // Set the Override value by retaining the Actual Property value.
                            grpPropVal.SetOverrideValue(grpPropVal.GetActualPropertyValue());
                        }
                        
                        // Set the Property Value.
                        grpPropVal.SetPropertyValue(newValue);
                        
                        // After the new value is set, the override record and the tooltip are
                        // brought up to date.
                        PopulateGroupOverrides(grpPropVal, siteCompGroupPropID, qualifierID);
                        SetCellToolTipText(grpPropVal, gridControl.Model[iRow, iCol], uiUOMId);
                        
                }
                
            }
            // True means the input passed validation, whether or not anything changed.
            return true;
        }
        #endregion changePropertyValue

        #region cascadeChangesToPropValues
        /// <summary>
        /// cascadeChangesToPropValues
        /// </summary>
        /// <param name="gridControl"> gridControl</param>
        /// <param name="iRow"> iRow</param>
        /// <param name="iCol"> iCol</param>
        private bool cascadeChangesToPropValues(GridControl gridControl, GridGroupPropertiesManager gridControlManager, int iRow, int iCol)
        {
            // Update values in DataTable and CustomDataObjects
            // Synchronize the Bindings
            string stringValue = "";

           

            // Same steps as changePropertyValue, but with an empty string as the new value and no
            // data-type check. The Delete handler calls it for each selected cell to clear it.
            ArrayList rowHeaderCellList = gridControlManager.RowHeaderCellList;
            ArrayList colHeaderCellList = gridControlManager.ColHeaderCellList;

            GroupRowHeaderCell rowHeaderCell = rowHeaderCellList[iRow - PROPERTIES_COL] as GroupRowHeaderCell;
            string groupPropID = rowHeaderCell.PropertyID;
            string qualifierID = rowHeaderCell.QualifierID;

            GroupColHeaderCell colHeaderCell = colHeaderCellList[iCol - PROPERTIES_COL] as GroupColHeaderCell;
            string modeID = colHeaderCell.ModeID;
            string compID = colHeaderCell.ID;

            BELLATORSiteComponentProperty compProp = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(groupPropID);
            string compPropType = compProp.Type;

            BELLATORLookUpProperty bellatorLkUpProp = BELLATORModel.LookUpProperties.GetLkUpPropByMaterialIDAndPropType(compID, compPropType);
            string lookUpPropIDForQualifier = "";

            if (bellatorLkUpProp != null)
            {
                lookUpPropIDForQualifier = BELLATORModel.LookUpProperties.GetLkUpPropByMaterialIDAndPropType(compID, compPropType).LookUpPropertiesID;
            }

            string siteCompGroupPropID = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteGroupPropID(groupPropID, lookUpPropIDForQualifier);

            Object propValueObj = GetGroupPropertyValueObject(gridControlManager, iRow, iCol);


            if (propValueObj != null)
            {
                IPropertyValue grpPropVal = propValueObj as IPropertyValue;

                string propType = rowHeaderCell.GroupPropertyType;

                BELLATORLookUpQualifier bellatorLkUpQualifier = BELLATORModel.LookUpQualifiers.GetLookUpQualifierForPropTypeAndQualifierID(qualifierID, propType);

                // Get the UOMID and modify the current value
                string uomID = null;               
                uomID = grpPropVal.GetUOMID();


                string uiUOMId = rowHeaderCell.UIUOMId;

                // The empty string goes through the same unit conversion before it is compared
                // with the current value.
                string newValue = grpPropVal.GetPropertyValueForUOM(uiUOMId, uomID, stringValue);

                if (grpPropVal.SupportsOverride() && grpPropVal.GetPropertyValue() != newValue)
                {
                    

                        bool oldState = grpPropVal.GetOverrideState();
                        grpPropVal.SetOverrideState(newValue);
                        bool newState = grpPropVal.GetOverrideState();

                        // Replicate the same behaviour as plantview grid, the other state change is performed by PropertyValue.cs
                        if(oldState != newState && modeID == "1")
                        {
                            // On overriding swap the bindings
                            _bellatorApp.SwapGroupPropBindings(propValueObj, true);
                            // Set the Override value by retaining the Actual Property value.
                            grpPropVal.SetOverrideValue(grpPropVal.GetActualPropertyValue());
                        }

                        // Replicate the same behaviour as plantview grid, the other state change is performed by PropertyValue.cs
                        if (oldState != newState && modeID != "1")
                        {
                            // On overriding, cascaded dependents remain unchanged since no changes happen for the cascaded TVs, fractions and rule equations.
                            _bellatorApp.RemoveCascadedBindings(propValueObj, siteCompGroupPropID, lookUpPropIDForQualifier, qualifierID, true);
                            // Set the Override value by retaining the Actual Property value.
                            grpPropVal.SetOverrideValue(grpPropVal.GetActualPropertyValue());
                        }
                        // The converted empty value becomes the property value, then the override
                        // record and tooltip follow as in changePropertyValue.
                        grpPropVal.SetPropertyValue(newValue);

                        PopulateGroupOverrides(grpPropVal, siteCompGroupPropID, qualifierID);
                        SetCellToolTipText(grpPropVal, gridControl.Model[iRow, iCol], uiUOMId);
                    
                }

            }
            // Always returns true.
            return true;
        }
        #endregion cascadeChangesToPropValues

        #region changePropertyValueUOM
        /// <summary>
        /// changePropertyValueUOM
        /// </summary>
        /// <param name="gridControl"> gridControl</param>
        /// <param name="iRow"> iRow</param>
        /// <param name="iCol"> iCol</param>
        private void changePropertyValueForUOM(GridControl gridControl, GridGroupPropertiesManager gridControlManager, int iRow, int iCol)
        {

            ArrayList rowHeaderCellList = gridControlManager.RowHeaderCellList;
            ArrayList colHeaderCellList = gridControlManager.ColHeaderCellList;

            // The combo's value is a unit ID, because its ValueMember is ID; a null value becomes
            // the empty string.
            String newUOM = gridControl.CurrentCell.Renderer.ControlValue == null ? "" : gridControl.CurrentCell.Renderer.ControlValue.ToString();

            // Every column of the row from 3 to ColCount is converted; with ColCount 14, that is
            // columns 3 to 14.
            for (int col = PROPERTIES_COL; col <= gridControl.ColCount; col++)
            {

                // The row header is the same on every pass, and the new unit is stored on it so
                // later fills and bindings use it.
                GroupRowHeaderCell rowHeaderCell = rowHeaderCellList[iRow - PROPERTIES_COL] as GroupRowHeaderCell;
                
                string propType = rowHeaderCell.PropertyType;
                rowHeaderCell.UIUOMId = newUOM;
                string qualifierID = rowHeaderCell.QualifierID;

                GroupColHeaderCell colHeaderCell = colHeaderCellList[col - PROPERTIES_COL] as GroupColHeaderCell;
               

                // Each cell's value object is resolved from its row and column; cells without one
                // keep their text.
                Object propValue = GetGroupPropertyValueObject(gridControlManager, iRow, col);

                if (propValue != null)
                {
                    IPropertyValue propValueObj = propValue as IPropertyValue;

                    // The value is converted from its stored unit to the new unit. The stored
                    // value itself is not changed here.
                    string uomID = propValueObj.GetUOMID();
                    string val = propValueObj.GetPropertyValue();
                    // Convert the values to the selected UOMID
                    val = propValueObj.GetPropertyValueForUOM(uomID, newUOM, val);

                    // Untyped values are number-formatted after conversion, as in the initial
                    // fill.
                    string dataType = propValueObj.GetDataType();
                    if ((dataType == null) || (dataType.Trim() == ""))
                    {
                        val = Utilities.FormatNumber(val, _bellatorApp);
                    }
                    gridControl.Model[iRow, col].Text = val;

                    // The tooltip follows the new unit, and any trend attached to the value is
                    // told about the unit change.
                    SetCellToolTipText(propValueObj, gridControl.Model[iRow, col], newUOM);
                    // Check for Associated TV
                    _bellatorApp.LRRUIManagerObj.CheckTrendUOMChanged(propValueObj, newUOM);
                }
            }

        }
        #endregion changePropertyValueUOM

        #region inputOutputValidation
        /// <summary>
        /// inputOutputValidation
        /// </summary>
        /// <param name="iPropValue"> iPropValue</param>
        /// <param name="newVal"> newVal</param>
        /// <returns> bool</returns>
        private bool inputOutputValidation(IPropertyValue iPropValue, string newVal)
        {

            // Data Type Validation
            if (iPropValue != null)
            {
                // Check for Data Type
                if (iPropValue.GetDataType() != null && iPropValue.GetDataType().Trim() != "")
                {
                    // Only values with a non-blank data type are checked; null values and untyped
                    // values always pass.
                    ErrorInfo error = Validator.validateDataType(iPropValue.GetDataType(), newVal);
                    if (error.ErrorStatus)
                    {
                        string[] errorStr = { error.ErrorMsg };

                        // The validator's message is shown in a warning box before false is
                        // returned.
                        MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_ERR_INFO", "SID_LABEL", errorStr, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                        return false;
                    }
                }
            }
            return true;

        }
        #endregion inputOutputValidation

        #region PopulateGroupOverrides
        private void PopulateGroupOverrides(IPropertyValue iPropValue, string groupPropID, string qualifierID)
        {

            // Keeps at most one override record per value ID. An existing record is removed before
            // a new one is added, and it is removed without replacement when the value is no
            // longer overridden.
            BELLATORGroupOverride overrideObject = BELLATORModel.ChildModel.GroupOverrides.GetOverrideObjectByValueID(iPropValue.GetID());

            if (iPropValue.GetOverrideState())
            {
                if (overrideObject != null)
                {
                    BELLATORModel.ChildModel.GroupOverrides.Remove(overrideObject);

                }

                // The new record describes the value's mode, component, component property, group
                // property, qualifier, pre- and post-override values and unit.
                BELLATORGroupOverride newOverride = new BELLATORGroupOverride();

                // groupPropID here is the site component group property ID. Its component
                // property, and that property's component, fill the new record.
                string siteCompPropID = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteCompGroupPropFromID(groupPropID).SiteComponentPropID;
                string siteCompID = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(siteCompPropID).ComponentID;

                string modeID = iPropValue.GetModeID();

                newOverride.ModeID = modeID;
                newOverride.SiteComponentPropertyID = siteCompPropID;
                newOverride.SiteComponentID = siteCompID;
                // Pre- and post-override values come from the value's actual overridden value and
                // actual property value, stored in its unit.
                newOverride.PreOverrideValue = iPropValue.GetActualOverridedValue();
                newOverride.PostOverrideValue = iPropValue.GetActualPropertyValue();
                newOverride.UOM = iPropValue.GetUOMID();
                newOverride.GroupPropertyID = groupPropID;
                newOverride.SiteGroupPropertyQualifierValueID = iPropValue.GetID();
                newOverride.QualifierID = qualifierID;
                string dataConfidenceID = null;
                // Mode "1" or "2" gives data confidence "3"; any other mode gives "1". The same ID
                // is then set on the value.
                if (modeID == "1" || modeID == "2")
                {
                    dataConfidenceID = "3";
                }
                else
                {
                    dataConfidenceID = "1";
                }


                newOverride.DataConfidenceLevelID = dataConfidenceID;

                // The record is added before the value's confidence is set, so the handler
                // subscribed next can find it when SetDataConfidenceLevelID raises a change.
                BELLATORModel.ChildModel.GroupOverrides.Add(newOverride);
                // Subscribing to confidence changes keeps the record's confidence in step when a
                // menu item changes it later.
                iPropValue.DataConfidenceValueChanged += new EventHandler(iPropValue_DataConfidenceValueChanged);
                iPropValue.SetDataConfidenceLevelID(dataConfidenceID);
            }
            else
            {
                if (overrideObject != null)
                {
                    // Removing through a new delegate works because delegates compare equal by
                    // target and method, so the handler this controller added is the one removed.
                    iPropValue.DataConfidenceValueChanged -= new EventHandler(iPropValue_DataConfidenceValueChanged);
                    BELLATORModel.ChildModel.GroupOverrides.Remove(overrideObject);
                }
            }


        }
        #endregion PopulateGroupOverrides

        #endregion Update Property Value methods

        #endregion methods to update LRRDBObject

        #region SetColor
        /// <summary>
        /// SetColor
        /// </summary>
        /// <param name="iPropValue"> iPropValue</param>
        /// <param name="gsInfo"> gsInfo</param>
        private void SetColor(IPropertyValue iPropValue, GridStyleInfo gsInfo)
        {
            // Back and text colors come straight from the value's state.
            gsInfo.BackColor = iPropValue.GetBackColor();
            gsInfo.TextColor = iPropValue.GetForeColor();

            System.Drawing.Color borderColor = iPropValue.GetBorderColor();
            int borderThickness = iPropValue.GetBorderThickness();
            
            // A border thickness of 2 draws thick solid top and left borders in the value's border
            // color; any other thickness resets all borders.
            if (borderThickness == 2)
            {
                GridBorder borderStyle = new GridBorder(GridBorderStyle.Solid, borderColor, GridBorderWeight.Thick);
                
                gsInfo.Borders.Top = borderStyle;
                gsInfo.Borders.Left = borderStyle;
            }
            else
                gsInfo.Borders.ResetAll();

            // Underline also comes from the value.
            gsInfo.Font.Underline = iPropValue.GetUnderLine();
        }
        #endregion SetColor

      
        #region ProcessMenuItems
        /// <summary>
        /// ProcessMenuItems
        /// </summary>
        /// <param name="iPropValue"> iPropValue</param>
        /// <param name="contMenu"> contMenu</param>
        private void ProcessMenuItems(IPropertyValue iPropValue, ContextMenu contMenu)
        {

            // Switches on each item's Index. contMenu_Popup adds the view-trend submenu first and
            // then the override items in Index order, so Index 0 to 7 match the cases.
            bool overridden = iPropValue.GetOverrideState();
            ErrorCode errorCodeValue = iPropValue.GetErrorCode();

            for (int i = 0; i < contMenu.MenuItems.Count; i++)
            {
                MenuItem item = contMenu.MenuItems[i];

                switch (item.Index)
                {
                    // Index 0, the view-trend submenu, is enabled only for trended values.
                    case 0:
                        if (iPropValue != null)
                            item.Enabled = iPropValue.GetIsTrended();
                        else
                            item.Enabled = false;
                        break;
                    // Index 1, which turns an override off, is enabled only while the value is
                    // overridden.
                    case 1:
                        item.Enabled = overridden;
                        break;
                    // Indexes 2 to 4 set trust states and are enabled only when the value is not
                    // overridden. The one matching the error-code flag (uncertain, trusted or
                    // temporarily trusted) is checked.
                    case 2:
                        item.Enabled = !overridden;
                        if ((errorCodeValue & ErrorCode.UNCERTAIN_INPUT) == ErrorCode.UNCERTAIN_INPUT && !overridden)
                        {
                            item.Checked = true;
                        }
                        break;
                    case 3:
                        item.Enabled = !overridden;
                        if ((errorCodeValue & ErrorCode.TRUSTED_INPUT) == ErrorCode.TRUSTED_INPUT && !overridden)
                        {
                            item.Checked = true;
                        }
                        break;
                    case 4:
                        item.Enabled = !overridden;
                        if ((errorCodeValue & ErrorCode.TEMP_TRUSTED_INPUT) == ErrorCode.TEMP_TRUSTED_INPUT && !overridden)
                        {
                            item.Checked = true;
                        }
                        break;
                    // Indexes 5 to 7 are the overridden counterparts. They are enabled only while
                    // overridden and checked by the same flags.
                    case 5:
                        item.Enabled = overridden;
                        if ((errorCodeValue & ErrorCode.UNCERTAIN_INPUT) == ErrorCode.UNCERTAIN_INPUT && overridden)
                        {
                            item.Checked = true;
                        }
                        break;
                    case 6:
                        item.Enabled = overridden;
                        if ((errorCodeValue & ErrorCode.TRUSTED_INPUT) == ErrorCode.TRUSTED_INPUT && overridden)
                        {
                            item.Checked = true;
                        }
                        break;
                    case 7:
                        item.Enabled = overridden;
                        if ((errorCodeValue & ErrorCode.TEMP_TRUSTED_INPUT) == ErrorCode.TEMP_TRUSTED_INPUT && overridden)
                        {
                            item.Checked = true;
                        }
                        break;
                }

            }
        }
        #endregion ProcessMenuItems

        #region Properties


        #region GridGroupPropsManagerHash
        /// <summary>
        /// GridGroupPropsManagerHash
        /// </summary>
        /// <value></value>
        private Hashtable GridGroupPropsManagerHash
        {
            get { return _gridGroupPropsManagerHash; }
            set { _gridGroupPropsManagerHash = value; }
        }
        #endregion

        #region PanelCollection
        /// <summary>
        /// PanelCollection
        /// </summary>
        /// <value></value>
        private ArrayList PanelCollection
        {
            get { return _pnlCollection; }
            set { _pnlCollection = value; }
        }
        #endregion

        #region UnSelectedRecords
        /// <summary>
        /// UnSelectedRecords
        /// </summary>
        /// <value></value>
        private ArrayList UnSelectedRecords
        {
            get { return _unSelectedRecords; }
            set { _unSelectedRecords = value; }
        }
        #endregion
        #endregion Properties
        #region EventHandlers

        #region gridControlInstance_CurrentCellCloseDropDown
        /// <summary>
        /// gridControlInstance_CurrentCellCloseDropDown
        /// </summary>
        /// <param name="sender"> sender</param>
        /// <param name="e"> e</param>
        private void gridControlInstance_CurrentCellCloseDropDown(object sender,PopupClosedEventArgs e)
        {
            // ConfirmChanges commits the drop-down choice to the cell right away, and the grid is
            // then repainted.
            GridControl gControlInstance = sender as GridControl;
            gControlInstance.CurrentCell.ConfirmChanges();

            gControlInstance.Refresh();
        }

        #endregion gridControlInstance_CurrentCellCloseDropDown

        #region gridControlInstance_CurrentCellValidating
        /// <summary>
        /// Method that validates the test wheter it is valid date entry
        /// </summary>
        /// <param name="sender"> Represents source of event</param>
        /// <param name="e"> CancelEventArgs which holds a value to represent canceling of event </param>
        private void gridControlInstance_CurrentCellValidating(object sender, CancelEventArgs e)
        {
            GridControl gControlInstance = sender as GridControl;

            // Handles edits as the current cell is left. The method returns early for grids this
            // controller did not register.
            int rowIndex = gControlInstance.CurrentCell.RowIndex;
            int colIndex = gControlInstance.CurrentCell.ColIndex;

            GridGroupPropertiesManager gridGroupPropsManager = GridGroupPropsManagerHash[gControlInstance] as GridGroupPropertiesManager;


            // A grid without a manager gets no unit or value handling.
            if (gridGroupPropsManager == null) return;

            // Validate UOM Change
            if (colIndex == UOM_COL && rowIndex > UOM_ROW)
            {
                // A unit choice in column 2 rewrites every value in that row in the new unit.
                changePropertyValueForUOM(gControlInstance, gridGroupPropsManager, rowIndex, colIndex);
            }

            // Validate Value Change
            if (rowIndex >= DATA_ROW_START && colIndex >= DATA_COL_START)
            {

                // A rejected value resets the cell to its stored content, and setting Cancel keeps
                // focus in the cell.
                if (!changePropertyValue(gControlInstance, gridGroupPropsManager, rowIndex, colIndex))
                {
                    gControlInstance.CurrentCell.ResetCurrentCellWithoutDeactivate();
                    gControlInstance.CurrentCell.Refresh();
                    e.Cancel = true;
                }
            }
        }
        #endregion gridControlInstance_CurrentCellValidating

        #region gridControlInstance_CurrentCellStartEditing
        /// <summary>
        /// gridControlInstance_CurrentCellStartEditing allows start editing if editable state is true. This handler method 
        /// is invoked by the grid before the current won enters its edit mode.
        /// </summary>
        /// <param name="sender">Represents source of event</param>
        /// <param name="e"> CancelEventArgs which holds a value to represent canceling of event </param>
        private void gridControlInstance_CurrentCellStartEditing(object sender, CancelEventArgs e)
        {
            GridControl gridControlInstance = sender as GridControl;

            // Editing is refused on grids without a manager. Header cells above row 3 or left of
            // column 3 may always start editing, which is what lets the unit combos in column 2
            // open.
            if (GridGroupPropsManagerHash[gridControlInstance] == null)
            {
                e.Cancel = true;
            }

            else
            {
                int rowIndex = gridControlInstance.CurrentCell.RowIndex;
                int colIndex = gridControlInstance.CurrentCell.ColIndex;
                if (rowIndex < DATA_ROW_START || colIndex < DATA_COL_START)
                    return;

                GridGroupPropertiesManager gridControlManager = GridGroupPropsManagerHash[gridControlInstance] as GridGroupPropertiesManager;

                // A value cell is editable only when a value object exists and reports an editable
                // state.
                Object obj = GetGroupPropertyValueObject(gridControlManager, rowIndex, colIndex);
                if (obj != null)
                {
                    IPropertyValue propValueObj = obj as IPropertyValue;

                    if (!propValueObj.GetEditableState())
                        e.Cancel = true;
                }
                else
                {
                    e.Cancel = true;
                }
            }
        }
        #endregion gridControlInstance_CurrentCellStartEditing

        #region gridControlInstance_CellClick
        /// <summary>
        /// gridControlInstance_CellClick handles event click on the columns of 1st and 2nd row and call the corresponding methods
        /// </summary>
        /// <param name="sender"> Represents source of event</param>
        /// <param name="e"> CancelEventArgs which holds a value to represent canceling of event </param>
        private void gridControlInstance_CellClick(object sender, GridCellClickEventArgs e)
        {
            // Only a left click on the row-1 header of the label column or the unit column sorts.
            // LoadPanel's simulated click takes this path to do the first fill.
            if (e.MouseEventArgs.Button == MouseButtons.Left &&
                e.RowIndex == PROPERTIES_ROW &&
                (e.ColIndex == COMPONENT_COL || e.ColIndex == UOM_COL))
            {
                // Clears cached data and suspends painting for the sort and refill, with a wait
                // cursor shown.
                GridControl gControlInstance = sender as GridControl;

                gControlInstance.ResetVolatileData();
                gControlInstance.BeginUpdate();

                Cursor.Current = Cursors.WaitCursor;
                Cursor.Show();

                if (GridGroupPropsManagerHash[gControlInstance] != null)
                {
                    GridGroupPropertiesManager gridGroupPropsManager = GridGroupPropsManagerHash[gControlInstance] as GridGroupPropertiesManager;
                    // Sorting reorders the rows and the header list; the refill then rebinds each
                    // cell to the object its row now names.
                    SortCol(e.ColIndex, gControlInstance, gridGroupPropsManager);

                    InitializeGroupPropertyValues(gControlInstance, gridGroupPropsManager);
                }

                gControlInstance.EndUpdate();
                Cursor.Hide();

            }
        }
        #endregion gridControlInstance_CellClick

        #region contMenu_Popup
        /// <summary>
        /// contMenu_Popup
        /// </summary>
        /// <param name="sender"> sender</param>
        /// <param name="e"> EventArgs</param>
        private void contMenu_Popup(object sender, EventArgs e)
        {
            // Clear all the existing menus before adding the menus
            ContextMenu gridContMenu = sender as ContextMenu;

            gridContMenu.MenuItems.Clear();

            // SourceControl is the grid the menu opened on. The current cell, not the clicked
            // point, decides which items are shown.
            GridControl gridControlInstance = gridContMenu.SourceControl
                    as GridControl;
            // A menu opened on anything other than a GridControl stays empty.
            if (gridControlInstance == null) return;

            int iRow = gridControlInstance.CurrentCell.RowIndex;
            int iCol = gridControlInstance.CurrentCell.ColIndex;

            // On the group-property name row over value columns, the menu offers the record and
            // trend selection windows.
            if (iRow == PROPERTIES_ROW && iCol >= DATA_COL_START)
            {
                MenuItem contMenuItem0 = new MenuItem(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_RECORDE_PROP_VALUE"), new EventHandler(recordValue));

                gridContMenu.MenuItems.Add(contMenuItem0);

                MenuItem contMenuItm17 = new MenuItem(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_TREND_PROP_VALUE"), new EventHandler(trendValue));
                gridContMenu.MenuItems.Add(contMenuItm17);
            }

            // On a value cell, the menu starts with a View Trend submenu that holds one entry per
            // trend scheme key.
            if (iRow >= DATA_ROW_START && iCol >= DATA_COL_START)
            {
                
                GridGroupPropertiesManager gridGroupPropsManager = GridGroupPropsManagerHash[gridControlInstance] as GridGroupPropertiesManager;

                // The cell's value object decides the rest of the menu.
                Object obj = GetGroupPropertyValueObject(gridGroupPropsManager, iRow, iCol);

                if (obj != null)
                {
                    IPropertyValue propValueObj = obj as IPropertyValue;

                    MenuItem contMenuItem6 = new MenuItem(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_VIEW_TREND"));
                    foreach (string htHeaderText in UserControlTrendOptions.HtSchemes.Keys)
                    {
                        MenuItem htMenu = new MenuItem(htHeaderText, new EventHandler(viewTrend));
                        contMenuItem6.MenuItems.Add(htMenu);
                    }

                    contMenuItem6.Index = 0;
                    gridContMenu.MenuItems.Add(contMenuItem6);

                    // A non-editable value gets only the submenu, with its enabled state set, and
                    // the method returns before the override items and the open-values item are
                    // added.
                    if (!propValueObj.GetEditableState())
                    {
                        ProcessMenuItems(propValueObj, gridContMenu);
                        return;
                    }

                    // Items 1 to 7 all run overrideValue, which tells them apart by Index; they
                    // are added in the same order as their Index values.
                    MenuItem contMenuItm1 = new MenuItem(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_OVERRIDE_VAL_OFF"), new EventHandler(overrideValue));
                    contMenuItm1.Index = 1;
                    gridContMenu.MenuItems.Add(contMenuItm1);

                    MenuItem contMenuItm2 = new MenuItem(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_UNCERTAIN_INPUT"), new EventHandler(overrideValue));
                    contMenuItm2.Index = 2;
                    gridContMenu.MenuItems.Add(contMenuItm2);

                    MenuItem contMenuItm3 = new MenuItem(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_TRUSTED_INPUT"), new EventHandler(overrideValue));
                    contMenuItm3.Index = 3;
                    gridContMenu.MenuItems.Add(contMenuItm3);

                    MenuItem contMenuItm4 = new MenuItem(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_TEMP_TRUSTER_INPUT"), new EventHandler(overrideValue));
                    contMenuItm4.Index = 4;
                    gridContMenu.MenuItems.Add(contMenuItm4);

                    MenuItem contMenuItm5 = new MenuItem(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_UNCERTAIN_OVERRIDE"), new EventHandler(overrideValue));
                    contMenuItm5.Index = 5;
                    gridContMenu.MenuItems.Add(contMenuItm5);

                    MenuItem contMenuItm6 = new MenuItem(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_TRUSTED_OVERRIDE"), new EventHandler(overrideValue));
                    contMenuItm6.Index = 6;
                    gridContMenu.MenuItems.Add(contMenuItm6);

                    MenuItem contMenuItm7 = new MenuItem(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_TEMP_TRUSTER_OVERRIDE"), new EventHandler(overrideValue));
                    contMenuItm7.Index = 7;
                    gridContMenu.MenuItems.Add(contMenuItm7);

                   

                    // Enabled and checked states are set only after all override items exist.
                    ProcessMenuItems(propValueObj, gridContMenu);
                }

                // Rendering Open Quantity Group Property Values regardless a Cell is Property Editable or not.
                // Because we might have Editable Prop for other qualifier defined for same quantity type group prop

                MenuItem contMenuItm8 = new MenuItem(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_OPEN_PLANT_GRP_QUALIFIER_VALUES"), new EventHandler(OpenSiteComponentGroupProperty));
                // This item is also added when no value object exists at the cell; its handler
                // then shows a not-exists warning.
                contMenuItm8.Index = 8;
                gridContMenu.MenuItems.Add(contMenuItm8);


            }
        }
        #endregion contMenu_Popup

        #region overrideValue
        /// <summary>
        /// overrideValue
        /// </summary>
        /// <param name="sender"> sender</param>
        /// <param name="e"> EventArgs</param>
        private void overrideValue(object sender, EventArgs e)
        {
            // Reaches the grid through the item's context menu, then works on the value at the
            // grid's current cell.
            MenuItem mItem = sender as MenuItem;
            ContextMenu contMenu = mItem.GetContextMenu();
            GridControl gridControlInstance = contMenu.SourceControl
                                     as GridControl;
            if (GridGroupPropsManagerHash[gridControlInstance] == null) return;

            int iRow = gridControlInstance.CurrentCell.RowIndex;
            int iCol = gridControlInstance.CurrentCell.ColIndex;


            GridGroupPropertiesManager gridControlManager = GridGroupPropsManagerHash[gridControlInstance] as GridGroupPropertiesManager;

            ArrayList rowHeaderCellList = gridControlManager.RowHeaderCellList;
            ArrayList colHeaderCellList = gridControlManager.ColHeaderCellList;

            // The row and column headers give the qualifier, unit, mode and MaterialID used for
            // the cascade call and the value lookup.
            GroupRowHeaderCell rowHeaderCell = rowHeaderCellList[iRow - PROPERTIES_COL] as GroupRowHeaderCell;

            string groupPropID = rowHeaderCell.PropertyID;
            string qualifierID = rowHeaderCell.QualifierID;
            string uiUOMId = rowHeaderCell.UIUOMId;

            GroupColHeaderCell colHeaderCell = colHeaderCellList[iCol - PROPERTIES_COL] as GroupColHeaderCell;

            string modeID = colHeaderCell.ModeID;
            string compID = colHeaderCell.ID;

            BELLATORSiteComponentProperty compProp = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(groupPropID);
            string compPropType = compProp.Type;

            BELLATORLookUpProperty bellatorLkUpProp = BELLATORModel.LookUpProperties.GetLkUpPropByMaterialIDAndPropType(compID, compPropType);
            string lookUpPropIDForQualifier = "";

            if (bellatorLkUpProp != null)
            {
                lookUpPropIDForQualifier = BELLATORModel.LookUpProperties.GetLkUpPropByMaterialIDAndPropType(compID, compPropType).LookUpPropertiesID;
            }
            string siteCompGroupPropID = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteGroupPropID(groupPropID, lookUpPropIDForQualifier);

            // Nothing happens when the cell has no value object.
            Object propValueObj = GetGroupPropertyValueObject(gridControlManager, iRow, iCol);


            if (propValueObj != null)
            {
                IPropertyValue grpPropVal = propValueObj as IPropertyValue;

                // The item's Index selects the action: 1 turns the override off, 2 to 4 set trust
                // states "0", "1" and "2", and 5 to 7 set confidence "3", "1" and "2" with trust
                // state "-1".
                switch (mItem.Index)
                {
                    case 1: // Set Override Status
                        // The override is switched off first; the branch below then chooses the
                        // binding repair by mode.
                        grpPropVal.SetOverrideState(false);
                        // modeID in the column header determines the override state. 
                        // if modeID is All Mode, Swap binding for all the dependents.
                        // if modeID is any of the other modes, unbind binding for all the cascaded dependents.
                        if(colHeaderCell.ModeID == "1")
                        {
                        _bellatorApp.SwapGroupPropBindings(propValueObj, false);
                        grpPropVal.SetPropertyValue(grpPropVal.GetActualOverridedValue());
                    }
                        else
                        {
                            _bellatorApp.RemoveCascadedBindings(propValueObj, siteCompGroupPropID, lookUpPropIDForQualifier, qualifierID, false);
                            grpPropVal.SetPropertyValue(grpPropVal.GetActualOverridedValue());
                        }
                        // Both branches write the pre-override value back as the current value, so
                        // PopulateGroupOverrides now finds the override off and removes the
                        // record; the tooltip loses its override lines.
                        PopulateGroupOverrides(grpPropVal, siteCompGroupPropID, qualifierID);
                        SetCellToolTipText(grpPropVal, gridControlInstance.Model[iRow, iCol], uiUOMId);
                        break;
                    case 2: // Set Trusted Status Uncertain
                        grpPropVal.SetTrustedState("0");
                        break;
                    case 3: // Set Trusted Status Trusted
                        grpPropVal.SetTrustedState("1");
                        break;
                    case 4: // Set Trusted Status Temp. Trusted
                        grpPropVal.SetTrustedState("2");
                        break;
                    case 5: // Set Override Trusted Status Uncertain
                        // Confidence is set before the trust state; if the value still has an
                        // override record, the confidence handler copies the new level onto it.
                        grpPropVal.SetDataConfidenceLevelID("3");
                        grpPropVal.SetTrustedState("-1");
                        break;
                    case 6: // Set Override Trusted Status Trusted
                        grpPropVal.SetDataConfidenceLevelID("1");
                        grpPropVal.SetTrustedState("-1");
                        break;
                    case 7: // Set Override Trusted Status Temp. Trusted
                        grpPropVal.SetDataConfidenceLevelID("2");
                        grpPropVal.SetTrustedState("-1");
                        break;

                }

                // Menu checks and cell colors are refreshed from the value's new state.
                ProcessMenuItems(grpPropVal, contMenu);
                SetColor(grpPropVal, gridControlInstance.Model[iRow, iCol]);
            }
        }
        #endregion overrideValue

        #region iPropValue_DataConfidenceValueChanged
        /// <summary>
        /// iPropValue_DataConfidenceValueChanged
        /// </summary>
        /// <param name="sender">event source</param>
        /// <param name="e">event data</param>
        private void iPropValue_DataConfidenceValueChanged(object sender, EventArgs e)
        {
            IPropertyValue iGrpPropVal = sender as IPropertyValue;
            string valueObjID = iGrpPropVal.GetID();

            // Copies the value's new confidence to its override record, if it still has one.
            BELLATORGroupOverride overrideObj = BELLATORModel.ChildModel.GroupOverrides.GetOverrideObjectByValueID(valueObjID);
            if (overrideObj != null)
            {
                overrideObj.DataConfidenceLevelID = iGrpPropVal.GetDataConfidenceLevelID();
            }

        }
        #endregion iPropValue_DataConfidenceValueChanged

        #region OpenSiteComponentGroupProperty
        private void OpenSiteComponentGroupProperty(object sender, EventArgs e)
        {
            MenuItem mItem = sender as MenuItem;
            // For a top-level item, mItem.Parent is the context menu itself.
            ContextMenu contMenu = mItem.Parent.GetContextMenu();
            GridControl gridControlInstance = contMenu.SourceControl
                                     as GridControl;
            if (GridGroupPropsManagerHash[gridControlInstance] == null) return;

            int iRow = gridControlInstance.CurrentCell.RowIndex;
            int iCol = gridControlInstance.CurrentCell.ColIndex;

            BELLATORSiteGroupPropertyQualifierValues siteGrpPropQualValues = new BELLATORSiteGroupPropertyQualifierValues();

            GridGroupPropertiesManager gridControlManager = GridGroupPropsManagerHash[gridControlInstance] as GridGroupPropertiesManager;

            // The value object is fetched before the checks below, which decide whether a dialog
            // opens.
            Object valueObject = GetGroupPropertyValueObject(gridControlManager, iRow, iCol);

            ArrayList rowHeaderCellList = gridControlManager.RowHeaderCellList;
            ArrayList colHeaderCellList = gridControlManager.ColHeaderCellList;

            GroupRowHeaderCell rowHeaderCell = rowHeaderCellList[iRow - PROPERTIES_COL] as GroupRowHeaderCell;
            string compId = rowHeaderCell.ID;

            GroupColHeaderCell colHeaderCell = colHeaderCellList[iCol - PROPERTIES_COL] as GroupColHeaderCell;
            string modeId = colHeaderCell.ModeID;

            string groupPropId = rowHeaderCell.PropertyID;
            string qualifierId = rowHeaderCell.QualifierID;

            BELLATORSiteComponentProperty compProp = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(groupPropId);
            string compPropType = compProp.Type;

            BELLATORLookUpProperty bellatorLkUpProp = BELLATORModel.LookUpProperties.GetLkUpPropByMaterialIDAndPropType(compId, compPropType);
            string lookUpPropIdForQualifier = "";

            if (bellatorLkUpProp != null)
            {
                lookUpPropIdForQualifier = BELLATORModel.LookUpProperties.GetLkUpPropByMaterialIDAndPropType(compId, compPropType).LookUpPropertiesID;
            }

            // A missing value or an empty mode stops with a warning before any dialog state is
            // set.
            if (valueObject == null || modeId == "")
            {
                MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_QUALIFIER_NOTEXISTS", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // The dialog receives a one-entry collection holding this value, and its title gets
            // the mode name.
            siteGrpPropQualValues.Add(valueObject);
            SiteComponentGroupProperty siteGrpPropForm = new SiteComponentGroupProperty(siteGrpPropQualValues);
            siteGrpPropForm.Text = siteGrpPropForm.Text + " - Mode: " + BELLATORModel.Modes.GetModeByID(modeId).ModeName;
            // Mode and the grouped-attributes flag are set in static fields of
            // BELLATORFormulaDataStore before the dialog opens.
            BELLATORFormulaDataStore.ModeID = modeId;
            BELLATORFormulaDataStore.ShowGroupedAttributes = true;

            BELLATORSiteGroupPropertyQualifierValue siteGrpPropQualVal = valueObject as BELLATORSiteGroupPropertyQualifierValue;
            string siteGrpPropQualValID = siteGrpPropQualVal.SiteGroupPropertyQualifierValueID;
            // When a fraction value exists under this value's ID, its ID, group property, lookup
            // property and lookup qualifier (empty when null) are also stored as the source
            // fields.
            if (BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetSiteCompGroupPropFracValFromID(siteGrpPropQualValID) != null)
            {
                BELLATORFormulaDataStore.SourceObjectID = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetSiteCompGroupPropFracValFromID(siteGrpPropQualValID).SiteGroupPropertyQualifierValueID;
                BELLATORFormulaDataStore.SourcePropertyID = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetSiteCompGroupPropFracValFromID(siteGrpPropQualValID).GroupPropertyID;
                BELLATORFormulaDataStore.SourceLookupPropertyID = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetSiteCompGroupPropFracValFromID(siteGrpPropQualValID).LookUpPropertiesID;
                BELLATORFormulaDataStore.SourceLookupQualifierID = (BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetSiteCompGroupPropFracValFromID(siteGrpPropQualValID).LookUpQualifierID == null ? "" :
                    BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetSiteCompGroupPropFracValFromID(siteGrpPropQualValID).LookUpQualifierID);
            }
            // The dialog is shown modally.
            siteGrpPropForm.ShowDialog();
        }
        #endregion OpenSiteComponentGroupProperty

        #region trendValue
        /// <summary>
        /// trendValue
        /// </summary>
        /// <param name="sender">source of the event</param>
        /// <param name="e">EventArgs</param>
        public void trendValue(object sender, EventArgs e)
        {
            // Runs from the name-row menu and gathers everything this grid shows, not just the
            // clicked cell.
            MenuItem mItem = sender as MenuItem;
            ContextMenu contMenu = mItem.Parent.GetContextMenu();
            GridControl gridControlInstance = contMenu.SourceControl
                                     as GridControl;
            if (GridGroupPropsManagerHash[gridControlInstance] == null) return;

            int iRow = gridControlInstance.CurrentCell.RowIndex;
            int iCol = gridControlInstance.CurrentCell.ColIndex;


            GridGroupPropertiesManager gridControlManager = GridGroupPropsManagerHash[gridControlInstance] as GridGroupPropertiesManager;

            // The component ID kept on the manager by createHeaders identifies the component for
            // the window.
            string plntItemId = gridControlManager.SiteComponentID;

            ArrayList colHeaderCellList = gridControlManager.ColHeaderCellList;
            ArrayList rowHeaderCellList = gridControlManager.RowHeaderCellList;

            BELLATORLookUpQualifiers selectedLookUpQualifiers = new BELLATORLookUpQualifiers();
            BELLATORQualifiers selectedQualifiers = new BELLATORQualifiers();
            BELLATORSiteComponentProperties selectedSiteCompProperties = new BELLATORSiteComponentProperties();

            int noOfCol = gridControlInstance.ColCount;
            ArrayList selectedSiteCompPropertiesIdArray = new ArrayList();
            // Every row header is visited once, so each qualifier and property of this grid is
            // collected.
            foreach (GroupRowHeaderCell rowHeaderCell in rowHeaderCellList)
            {
                string lkUpQualifierId = rowHeaderCell.LookUpQualifierID;
                string compPropId = rowHeaderCell.PropertyID;

                Object lkUpQualifier = BELLATORModel.LookUpQualifiers.getLookUpQualifierForLkupQualifierID(lkUpQualifierId);
                Object compProp = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(compPropId);

                if (lkUpQualifier != null)
                {
                    // Lookup qualifiers are kept once each, and only when their exact type is
                    // BELLATORLookUpQualifier. Each new one also adds its qualifier once.
                    if (!selectedLookUpQualifiers.Contains(lkUpQualifier) && (lkUpQualifier.GetType() == typeof(BELLATORLookUpQualifier)))
                    {
                        selectedLookUpQualifiers.Add(lkUpQualifier);

                        BELLATORQualifier qualifier = BELLATORModel.Qualifiers.getQualifierObjectForQualifierID((lkUpQualifier as BELLATORLookUpQualifier).QualifierID);
                        if (!selectedQualifiers.Contains(qualifier))
                        {
                            selectedQualifiers.Add(qualifier);
                        }

                    }
                }
                if (compProp != null)
                {
                    // Component properties are deduplicated by PropertyID when it is set, and by
                    // object otherwise.
                    if (!selectedSiteCompProperties.Contains(compProp) && (compProp.GetType() == typeof(BELLATORSiteComponentProperty)))
                    {
                        if((compProp as BELLATORSiteComponentProperty).PropertyID != null)
                        {
                            if (!selectedSiteCompPropertiesIdArray.Contains((compProp as BELLATORSiteComponentProperty).PropertyID))
                            {
                                selectedSiteCompPropertiesIdArray.Add((compProp as BELLATORSiteComponentProperty).PropertyID);
                                selectedSiteCompProperties.Add(compProp);
                            }
                        }
                        else
                        {
                            selectedSiteCompProperties.Add(compProp);
                        }
                    }
                }

            }

            BELLATORLookUpProperties selectedLookUpProperties = new BELLATORLookUpProperties();
            int noOfRows = gridControlInstance.RowCount;
            // Every column header adds its lookup property once. Each lookup property appears once
            // per mode among the headers but is kept only once.
            foreach (GroupColHeaderCell colHeaderCell in colHeaderCellList)
            {
                string lkUpPropId = colHeaderCell.LookUpPropertyID;
                Object lkUpProp = BELLATORModel.LookUpProperties.getLookUpPropertyForLkupPropID(lkUpPropId);

                if (lkUpProp != null)
                {
                    if (!selectedLookUpProperties.Contains(lkUpProp) && (lkUpProp.GetType() == typeof(BELLATORLookUpProperty)))
                    {
                        selectedLookUpProperties.Add(lkUpProp);
                    }
                }
            }

            // The shared static window is filled with this grid's component and selections, so
            // opening it from another grid replaces what it showed.
            rsComponentsTrend.PlantItemIDForPlantView = plntItemId;
            rsComponentsTrend.PropertyCollection = selectedSiteCompProperties;
            rsComponentsTrend.LookUpQualifiers = selectedLookUpQualifiers;
            rsComponentsTrend.Qualifiers = selectedQualifiers;
            rsComponentsTrend.LookUpProperties = selectedLookUpProperties;

            rsComponentsTrend.Text = "Trended Components Window :";
            // Subscribes once per controller to the window's RecordedProperties event, the same
            // event the record window raises.
            if (!isTrendEventSet)
            {
                rsComponentsTrend.RecordedProperties += new ResultComponentsWindowGroupProp.SelectedPropertiesChanged(rsComponents_TrendedProperties);
                isTrendEventSet = true;
            }

            // BindGrid runs after the collections are set, and the window is shown modeless, not
            // topmost, and owned by the main frame.
            rsComponentsTrend.BindGrid();
            rsComponentsTrend.TopMost = false;
            rsComponentsTrend.Owner = _bellatorApp.MainFrame;
            rsComponentsTrend.Show();
        }
        #endregion trendValue

        #region rsComponents_TrendedProperties
        /// <summary>
        /// rsComponents_TrendedProperties
        /// </summary>
        /// <param name="e">event data</param>
        private void rsComponents_TrendedProperties(RecordingEventArgsGroupProperties e)
        {

            // Applies the window's choices to the model. For each selected lookup qualifier and
            // each component property whose master property ID was selected, group properties
            // whose lookup property name matches a selected name have all their qualifier values
            // marked trended; those matching an unselected name are unmarked.
            IComponent comp = BELLATORModel.SiteComponentsObj.GetSiteComponentByID(e.SiteCompIDForPlantView);
            CustomCollection properties = comp.GetProperties();

            for (int index = 0; index < e.SelectedLookUpQualifiers.Count; index++)
            {
                BELLATORLookUpQualifier lkUpQualifier = e.SelectedLookUpQualifiers[index] as BELLATORLookUpQualifier;
                IEnumerator propEnumerator = properties.GetEnumerator();

                while (propEnumerator.MoveNext())
                {
                    IProperty prop = propEnumerator.Current as IProperty;

                    string propID = prop.GetMasterPropertyID();
                    if (e.SelectedProperties.Contains(propID))
                    {
                        CustomCollection groupProperties = prop.GetGroupProperties();
                        IEnumerator grpPropEnumerator = groupProperties.GetEnumerator();

                        while (grpPropEnumerator.MoveNext())
                        {
                            BELLATORSiteComponentGroupProperty prop1 = grpPropEnumerator.Current as BELLATORSiteComponentGroupProperty;
                            // Matching is by lookup property Name, so two lookup properties with
                            // the same name are treated alike.
                            string lkUpProperty = BELLATORModel.LookUpProperties.getLookUpPropertyForLkupPropID(prop1.LookUpPropertiesID).Name;


                            foreach (string bellatorLkUpPropId in e.SelectedLookUpProperties)
                            {
                                string bellatorLkUpPropID = BELLATORModel.LookUpProperties.getLookUpPropertyForLkupPropID(bellatorLkUpPropId).Name;


                                if (lkUpProperty == bellatorLkUpPropID)
                                {

                                    // A null list from the model is skipped, and entries of other
                                    // types are ignored.
                                    List<IPropertyValue> qualValList = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetQualifierValuesFromGrpPropIdAndLkupQualId(prop1.GroupPropertyID, lkUpQualifier.LookUpQualifierID);
                                    if (qualValList != null)
                                    {
                                        foreach (IPropertyValue ipropVal in qualValList)
                                        {
                                            BELLATORSiteGroupPropertyQualifierValue lrQualVal = ipropVal as BELLATORSiteGroupPropertyQualifierValue;
                                            if (lrQualVal != null)
                                            {
                                                lrQualVal.IsTrended = true;
                                            }
                                        }
                                    }
                                }
                            }

                            // The unselected pass runs after the selected one, so a name present
                            // in both lists ends up unmarked.
                            foreach (string bellatorLkUpPropId in e.UnSelectedLookUpProperties)
                            {
                                string bellatorLkUpPropID = BELLATORModel.LookUpProperties.getLookUpPropertyForLkupPropID(bellatorLkUpPropId).Name;


                                if (lkUpProperty == bellatorLkUpPropID)
                                {

                                    List<IPropertyValue> qualValList = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetQualifierValuesFromGrpPropIdAndLkupQualId(prop1.GroupPropertyID, lkUpQualifier.LookUpQualifierID);
                                    if (qualValList != null)
                                    {
                                        foreach (IPropertyValue ipropVal in qualValList)
                                        {
                                            BELLATORSiteGroupPropertyQualifierValue lrQualVal = ipropVal as BELLATORSiteGroupPropertyQualifierValue;
                                            if (lrQualVal != null)
                                            {
                                                lrQualVal.IsTrended = false;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion rsComponents_TrendedProperties

        #region recordValue
        /// <summary>
        /// recordValue
        /// </summary>
        /// <param name="sender">source of the event</param>
        /// <param name="e">EventArgs</param>
        public void recordValue(object sender, EventArgs e)
        {
            // Same collection steps as trendValue but without the qualifier list, filling the
            // shared record window instead.
            MenuItem mItem = sender as MenuItem;
            ContextMenu contMenu = mItem.Parent.GetContextMenu();
            GridControl gridControlInstance = contMenu.SourceControl
                                     as GridControl;
            if (GridGroupPropsManagerHash[gridControlInstance] == null) return;

            int iRow = gridControlInstance.CurrentCell.RowIndex;
            int iCol = gridControlInstance.CurrentCell.ColIndex;

            GridGroupPropertiesManager gridControlManager = GridGroupPropsManagerHash[gridControlInstance] as GridGroupPropertiesManager;

            string plntItemId = gridControlManager.SiteComponentID;

            ArrayList colHeaderCellList = gridControlManager.ColHeaderCellList;
            ArrayList rowHeaderCellList = gridControlManager.RowHeaderCellList;


            BELLATORLookUpQualifiers selectedLookUpQualifiers = new BELLATORLookUpQualifiers();
            BELLATORSiteComponentProperties selectedSiteCompProperties = new BELLATORSiteComponentProperties();

            int noOfCol = gridControlInstance.ColCount;
            ArrayList selectedSiteCompPropertiesIdArray = new ArrayList();
            foreach (GroupRowHeaderCell rowHeaderCell in rowHeaderCellList)
            {
                string lkUpQualifierId = rowHeaderCell.LookUpQualifierID;
                string compPropId = rowHeaderCell.PropertyID;

                Object lkUpQualifier = BELLATORModel.LookUpQualifiers.getLookUpQualifierForLkupQualifierID(lkUpQualifierId);
                Object compProp = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(compPropId);

                if (lkUpQualifier != null)
                {
                    if (!selectedLookUpQualifiers.Contains(lkUpQualifier) && (lkUpQualifier.GetType() == typeof(BELLATORLookUpQualifier)))
                    {
                        selectedLookUpQualifiers.Add(lkUpQualifier);
                    }
                }

                if (compProp != null)
                {
                    if (!selectedSiteCompProperties.Contains(compProp) && (compProp.GetType() == typeof(BELLATORSiteComponentProperty)))
                    {
                        if((compProp as BELLATORSiteComponentProperty).PropertyID != null)
                        {
                            if (!selectedSiteCompPropertiesIdArray.Contains((compProp as BELLATORSiteComponentProperty).PropertyID))
                            {
                                selectedSiteCompPropertiesIdArray.Add((compProp as BELLATORSiteComponentProperty).PropertyID);
                            selectedSiteCompProperties.Add(compProp);
                        }
                    }
                        else
                        {
                            selectedSiteCompProperties.Add(compProp);
                        }
                    }
                }

            }

            BELLATORLookUpProperties selectedLookUpProperties = new BELLATORLookUpProperties();
            int noOfRows = gridControlInstance.RowCount;
            foreach (GroupColHeaderCell colHeaderCell in colHeaderCellList)
            {
                string lkUpPropId = colHeaderCell.LookUpPropertyID;
                Object lkUpProp = BELLATORModel.LookUpProperties.getLookUpPropertyForLkupPropID(lkUpPropId);

                if (lkUpProp != null)
                {
                    if (!selectedLookUpProperties.Contains(lkUpProp) && (lkUpProp.GetType() == typeof(BELLATORLookUpProperty)))
                    {
                        selectedLookUpProperties.Add(lkUpProp);
                    }
                }
            }

            rsComponentsRecord.PlantItemIDForPlantView = plntItemId;
            rsComponentsRecord.PropertyCollection = selectedSiteCompProperties;
            rsComponentsRecord.LookUpQualifiers = selectedLookUpQualifiers;
            rsComponentsRecord.LookUpProperties = selectedLookUpProperties;

            rsComponentsRecord.Text = "Recorded Components Window :";
            // Subscribes once per controller, as for the trend window.
            if (!isRecordEventSet)
            {
                rsComponentsRecord.RecordedProperties += new ResultComponentsWindowGroupProp.SelectedPropertiesChanged(rsComponents_RecordedProperties);
                isRecordEventSet = true;
            }

            rsComponentsRecord.BindGrid();
            rsComponentsRecord.TopMost = false;
            rsComponentsRecord.Owner = _bellatorApp.MainFrame;
            rsComponentsRecord.Show();
        }
        #endregion recordValue

        #region rsComponents_RecordedProperties
        /// <summary>
        /// rsComponents_RecordedProperties
        /// </summary>
        /// <param name="e">event data</param>
        private void rsComponents_RecordedProperties(RecordingEventArgsGroupProperties e)
        {

            // Mirror of the trend handler that sets IsTracked instead of IsTrended, with the same
            // name matching and the same order of selected then unselected.
            IComponent comp = BELLATORModel.SiteComponentsObj.GetSiteComponentByID(e.SiteCompIDForPlantView);
            CustomCollection properties = comp.GetProperties();

            for (int index = 0; index < e.SelectedLookUpQualifiers.Count; index++)
            {
                BELLATORLookUpQualifier lkUpQualifier = e.SelectedLookUpQualifiers[index] as BELLATORLookUpQualifier;
                IEnumerator propEnumerator = properties.GetEnumerator();

                while (propEnumerator.MoveNext())
                {
                    IProperty prop = propEnumerator.Current as IProperty;

                    string propID = prop.GetMasterPropertyID();
                    if (e.SelectedProperties.Contains(propID))
                    {
                        CustomCollection groupProperties = prop.GetGroupProperties();
                        IEnumerator grpPropEnumerator = groupProperties.GetEnumerator();

                        while (grpPropEnumerator.MoveNext())
                        {
                            BELLATORSiteComponentGroupProperty prop1 = grpPropEnumerator.Current as BELLATORSiteComponentGroupProperty;
                            string lkUpProperty = BELLATORModel.LookUpProperties.getLookUpPropertyForLkupPropID(prop1.LookUpPropertiesID).Name;


                            foreach (string bellatorLkUpPropId in e.SelectedLookUpProperties)
                            {
                                string bellatorLkUpPropID = BELLATORModel.LookUpProperties.getLookUpPropertyForLkupPropID(bellatorLkUpPropId).Name;

                                if (lkUpProperty == bellatorLkUpPropID)
                                {

                                    List<IPropertyValue> qualValList = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetQualifierValuesFromGrpPropIdAndLkupQualId(prop1.GroupPropertyID, lkUpQualifier.LookUpQualifierID);
                                    if (qualValList != null)
                                    {
                                        foreach (IPropertyValue ipropVal in qualValList)
                                        {
                                            BELLATORSiteGroupPropertyQualifierValue lrQualVal = ipropVal as BELLATORSiteGroupPropertyQualifierValue;
                                            if (lrQualVal != null)
                                            {
                                                lrQualVal.IsTracked = true;
                                            }
                                        }
                                    }
                                }
                            }

                            foreach (string bellatorLkUpPropId in e.UnSelectedLookUpProperties)
                            {
                                string bellatorLkUpPropID = BELLATORModel.LookUpProperties.getLookUpPropertyForLkupPropID(bellatorLkUpPropId).Name;

                                if (lkUpProperty == bellatorLkUpPropID)
                                {

                                    List<IPropertyValue> qualValList = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetQualifierValuesFromGrpPropIdAndLkupQualId(prop1.GroupPropertyID, lkUpQualifier.LookUpQualifierID);
                                    if (qualValList != null)
                                    {
                                        foreach (IPropertyValue ipropVal in qualValList)
                                        {
                                            BELLATORSiteGroupPropertyQualifierValue lrQualVal = ipropVal as BELLATORSiteGroupPropertyQualifierValue;
                                            if (lrQualVal != null)
                                            {
                                                lrQualVal.IsTracked = false;
                                            }
                                        }
                                    }
                                }
                            }

                        }
                    }
                }
            }

        }
        #endregion rsComponents_RecordedProperties

        #region viewTrend
        /// <summary>
        /// viewTrend
        /// </summary>
        /// <param name="sender">source of the event</param>
        /// <param name="e">EventArgs</param>
        public void viewTrend(object sender, EventArgs e)
        {
            MenuItem mItem = sender as MenuItem;
            // The clicked submenu's text names the trend scheme and is passed to ShowTrend.
            string headerText = mItem.Text;

            // The item sits in a submenu, so its parent menu item leads to the context menu.
            MenuItem parMenuItem = mItem.Parent as MenuItem;
            ContextMenu contMenu = parMenuItem.GetContextMenu();
            GridControl gridControlInstance = contMenu.SourceControl
                                     as GridControl;
            if (GridGroupPropsManagerHash[gridControlInstance] == null) return;

            int iRow = gridControlInstance.CurrentCell.RowIndex;
            int iCol = gridControlInstance.CurrentCell.ColIndex;


            GridGroupPropertiesManager gridControlManager = GridGroupPropsManagerHash[gridControlInstance] as GridGroupPropertiesManager;

            ArrayList rowHeaderCellList = gridControlManager.RowHeaderCellList;
            ArrayList colHeaderCellList = gridControlManager.ColHeaderCellList;

            GroupRowHeaderCell rowHeaderCell = rowHeaderCellList[iRow - PROPERTIES_COL] as GroupRowHeaderCell;

            string compID = rowHeaderCell.ID;

            GroupColHeaderCell colHeaderCell = colHeaderCellList[iCol - PROPERTIES_COL] as GroupColHeaderCell;

            string modeID = colHeaderCell.ModeID;
            string groupPropID = rowHeaderCell.PropertyID;
            string qualifierID = rowHeaderCell.QualifierID;
            string uiUOMId = colHeaderCell.UIUOMId;

            BELLATORSiteComponentProperty compProp = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(groupPropID);
            string compPropType = compProp.Type;

            BELLATORLookUpProperty bellatorLkUpProp = BELLATORModel.LookUpProperties.GetLkUpPropByMaterialIDAndPropType(compID, compPropType);
            string lookUpPropIDForQualifier = "";

            if (bellatorLkUpProp != null)
            {
                lookUpPropIDForQualifier = BELLATORModel.LookUpProperties.GetLkUpPropByMaterialIDAndPropType(compID, compPropType).LookUpPropertiesID;
            }
            string siteCompGroupPropID = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteGroupPropID(groupPropID, lookUpPropIDForQualifier);


            Object propValueObj = GetGroupPropertyValueObject(gridControlManager, iRow, iCol);


            if (propValueObj != null)
            {
                IPropertyValue grpPropVal = propValueObj as IPropertyValue;
                // The trend is shown for the value at the current cell, with the unit taken from
                // the column header's UIUOMId.
                _bellatorApp.LRRUIManagerObj.ShowTrend(headerText, grpPropVal, colHeaderCell.UIUOMId);
            }
        }
        #endregion viewTrend

        #endregion EventHandlers

        #region BindingCallHandler

        #region BindingManager_BindingCalled
        /// <summary>
        /// BindingManager_BindingCalled
        /// </summary>
        /// <param name="source">source</param>
        /// <param name="target">target</param>
        private void BindingManager_BindingCalled(object source, object target)
        {
            object sourceObj = source;
            object targetObj = target;
            // The bound target is the cell's style; its active grid view and cell identity locate
            // the grid and position.
            GridStyleInfo gsInfo = target as GridStyleInfo;

            GridControl gridControlInstance = gsInfo.GetActiveGridView() as GridControl;
            int iRow = gsInfo.CellIdentity.RowIndex;
            int iCol = gsInfo.CellIdentity.ColIndex;

            // Bindings on grids this controller did not register are ignored.
            if (GridGroupPropsManagerHash[gridControlInstance] != null)
            {
                GridGroupPropertiesManager gridControlManager = GridGroupPropsManagerHash[gridControlInstance] as GridGroupPropertiesManager;

                ArrayList rowHeaderCellList = gridControlManager.RowHeaderCellList;
                ArrayList colHeaderCellList = gridControlManager.ColHeaderCellList;

                GroupRowHeaderCell rowHeaderCell = rowHeaderCellList[iRow - PROPERTIES_COL] as GroupRowHeaderCell;
                string propType = rowHeaderCell.GroupPropertyType;

                GroupColHeaderCell colHeaderCell = colHeaderCellList[iCol - PROPERTIES_COL] as GroupColHeaderCell;
                string uiUOMId = rowHeaderCell.UIUOMId;
                string qualifierID = colHeaderCell.QualifierID;


                string uomID = null;

                // The value is resolved from the cell position through the header lists.
                Object propValueObj = GetGroupPropertyValueObject(gridControlManager, iRow, iCol);

                if (propValueObj != null)
                {
                    IPropertyValue grpPropVal = propValueObj as IPropertyValue;

                    string val = grpPropVal.GetPropertyValue();
                    uomID = grpPropVal.GetUOMID();

                    // The value is converted to the row unit when the two differ, formatted when
                    // untyped, then written with colors and tooltip, as
                    // InitializeGroupPropertyValues shows it.
                    if ((uiUOMId != null) && (uiUOMId.Trim() != "") && (uiUOMId != uomID))
                    {
                        val = grpPropVal.GetPropertyValueForUOM(uomID, uiUOMId, val);
                    }

                    // BindingManager just passes the actual PropertyValue to the UI Cells bound to it.
                    string dataType = grpPropVal.GetDataType();
                    if ((dataType == null) || (dataType.Trim() == ""))
                    {
                        val = Utilities.FormatNumber(val, _bellatorApp);
                    }
                    gsInfo.Text = val;

                    SetColor(grpPropVal, gridControlInstance.Model[iRow, iCol]);
                    SetCellToolTipText(grpPropVal, gridControlInstance.Model[iRow, iCol], uiUOMId);
                }
            }

        }
        #endregion BindingManager_BindingCalled

        #endregion BindingCallHandler

        #region ColorChangeHandlers

        #region gridManager_BackColorChanged
        /// <summary>
        /// gridManager_BackColorChanged
        /// </summary>
        /// <param name="sender"> sender</param>
        /// <param name="e"> ColorEventArgs</param>
        private void gridManager_BackColorChanged(object sender, ColorEventArgs e)
        {
            GridGroupPropertiesManager gridControlManager = sender as GridGroupPropertiesManager;

            // Finds the grid whose manager raised the event by scanning the table, then sets the
            // event cell's back color from the value.
            foreach (DictionaryEntry entry in GridGroupPropsManagerHash)
            {
                GridGroupPropertiesManager gridControlMgr = entry.Value as GridGroupPropertiesManager;

                if (gridControlMgr == gridControlManager)
                {
                    GridControl gControl = entry.Key as GridControl;

                    IPropertyValue iPropValue = e.PropValueObj as IPropertyValue;
                    gControl.Model[e.Row, e.Col].BackColor = iPropValue.GetBackColor();

                    break;
                }
            }

        }
        #endregion gridManager_BackColorChanged

        #region gridManager_ForeColorChanged
        /// <summary>
        /// gridManager_ForeColorChanged
        /// </summary>
        /// <param name="sender"> sender</param>
        /// <param name="e"> ColorEventArgs</param>
        private void gridManager_ForeColorChanged(object sender, ColorEventArgs e)
        {
            GridGroupPropertiesManager gridControlManager = sender as GridGroupPropertiesManager;

            // Uses the same lookup for the fore color.
            foreach (DictionaryEntry entry in GridGroupPropsManagerHash)
            {
                GridGroupPropertiesManager gridControlMgr = entry.Value as GridGroupPropertiesManager;

                if (gridControlMgr == gridControlManager)
                {

                    GridControl gControl = entry.Key as GridControl;

                    IPropertyValue iPropValue = e.PropValueObj as IPropertyValue;
                    gControl.Model[e.Row, e.Col].TextColor = iPropValue.GetForeColor();

                    break;
                }
            }
        }
        #endregion gridManager_ForeColorChanged

        #endregion ColorChangeHandlers

        #region ResizingColumns
        private void gridControlInstance_ResizingColumns(object sender, Syncfusion.Windows.Forms.Grid.GridResizingColumnsEventArgs e)
        {
            GridControl gridControl = sender as GridControl;
            // Cancels the resize when StopResizeHiddenColumns returns true for the range's left
            // column.
            if (GroupedViewUtilities.StopResizeHiddenColumns(gridControl, e.Columns.Left))
                e.Cancel = true;
        }
        #endregion ResizingColumns

        #region OnKeyPress
        /// <summary>
        /// gridControlInstance_CurrentCellKeyDown
        /// </summary>
        /// <param name="sender"> sender</param>
        /// <param name="e"> KeyEventArgs</param>
        private void gridControlInstance_CurrentCellKeyDown(object sender, KeyEventArgs e)
        {
            GridControl grid = sender as GridControl;
            int col = grid.CurrentCell.ColIndex;
            GridRangeInfoList rangeInfoList = new GridRangeInfoList();
            // The active range's top row and the current column decide whether the key falls in
            // the header area.
            grid.Selections.GetSelectedRanges(out rangeInfoList, true);
            int rowTop = rangeInfoList.ActiveRange.Top;

            // Delete, Backspace and Ctrl+V are swallowed when the selection starts above row 3 or
            // the current column is left of column 3, for example on the unit column 2.
            if ((rowTop < DATA_ROW_START || col < DATA_COL_START) &&
                (e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back ||
                (e.Control && e.KeyCode == Keys.V)))
            {
                e.Handled = true;
            }

        }
        #endregion OnKeyPress

        #region Key_Pressed
        /// <summary>
        /// Method for gridControlInstance_CurrentCellKeyPress
        /// </summary>
        /// <param name="sender"> sender</param>
        /// <param name="e"> EventArgs</param>
        private void gridControlInstance_CurrentCellKeyPress(object sender, KeyPressEventArgs e)
        {

            // Forwarded to the shared unit-editing key handler with the argument 1.
            GroupedViewUtilities.HandleUOMEditingKeyPress(sender, e, 1);

        }
        #endregion Key_Pressed

        #region Paint
        /// <summary>
        /// Method for handling the grid_Paint event 
        /// </summary>
        /// <param name="sender"> sender</param>
        /// <param name="e"> PaintEventArges</param>
        private void gridControlInstance_Paint(object sender,System.Windows.Forms.PaintEventArgs e)
        {
        GridControl gridControlInstance = sender as GridControl;
            // Only registered grids get the header text drawn.
            if (GridGroupPropsManagerHash[gridControlInstance] != null)
            {
                GridGroupPropertiesManager gridControlManager =
                    GridGroupPropsManagerHash[gridControlInstance] as GridGroupPropertiesManager;

                // The header text is drawn in the Column Header base style's font and text color.
                GridStyleInfo gStyle = gridControlInstance.BaseStylesMap["Column Header"].StyleInfo;
            
            // The rectangle takes its x from row 0's vertical scroll pixel position and its y from
            // column 0's horizontal one, and spans the grid's full width and row 0's height. Text
            // is left-aligned and vertically centered.
            int rowIndex = gridControlInstance.RowIndexToVScrollPixelPos(HEADER_ROW);
                int colIndex = gridControlInstance.ColIndexToHScrollPixelPos(HEADER_ROW);
                
            int height = gridControlInstance.RowHeights[HEADER_ROW];
                
            StringFormat format = new StringFormat();
            format.Alignment = StringAlignment.Near;
            format.LineAlignment = StringAlignment.Center;

            Graphics g = e.Graphics;
                int width = gridControlInstance.Width;

                // The text is drawn on every paint, so a new HeaderText shows on the next repaint.
                g.DrawString(gridControlManager.HeaderText, gStyle.GdipFont, new SolidBrush(gStyle.TextColor),
                    new RectangleF(rowIndex, colIndex, width, height), format);

            }
          
        }
        #endregion Paint

        #region LookUpBuilder_ReconnectCompleted
        /// <summary>
        /// LookUpBuilder_ReconnectCompleted
        /// </summary>
        /// <param name="sender"> sender</param>
        /// <param name="e"> EventArgs</param>
        private void _bellatorApp_ReconnectCompleted(object sender, EventArgs e)
        {

            // After a reconnect, every grid is refilled and rebound, whichever grid has focus.
            IDictionaryEnumerator gridGroupPropManagerHashEnumerator = GridGroupPropsManagerHash.GetEnumerator();
            
            while (gridGroupPropManagerHashEnumerator.MoveNext())
            {
                GridControl gridControlInstance = (GridControl)gridGroupPropManagerHashEnumerator.Key;
                GridGroupPropertiesManager gridGroupPropsManager = (GridGroupPropertiesManager)gridGroupPropManagerHashEnumerator.Value;

                InitializeGroupPropertyValues(gridControlInstance, gridGroupPropsManager);
            }
        }
        #endregion LookUpBuilder_ReconnectCompleted

        #region RunControllerObj_RunCycleCompleted
        /// <summary>
        /// RunControllerObj_RunCycleCompleted
        /// </summary>
        private void RunControllerObj_RunCycleCompleted(object sender, EventArgs e)
        {
        }


        #endregion RunControllerObj_RunCycleCompleted

        #region RowMovements
        private void gridControlInstance_RowsMoving(object sender, GridRangeMovingEventArgs e)
        {
            GridControl gridControlInstance= sender as GridControl;
            
            // "From" should not begin below PROPERTIES_COL
            // Target should not go below PROPERTIES_COL
            if (e.Target < PROPERTIES_COL || e.From < PROPERTIES_COL)
                e.Cancel = true;
            else
            {
                // Each accepted move is recorded in the three move lists as source row, count and
                // target.
                _gridPersistance._arrGridRowMove[0].Add(e.From);
                _gridPersistance._arrGridRowMove[1].Add(e.Count);
                _gridPersistance._arrGridRowMove[2].Add(e.Target);

                if (GridGroupPropsManagerHash[gridControlInstance] != null)
                {
                    GridGroupPropertiesManager gridControlManager = GridGroupPropsManagerHash[gridControlInstance] as GridGroupPropertiesManager;
                    // The row header list is reordered in step with the grid, so row r still maps
                    // to entry r - 3.
                    GroupedViewUtilities.RowMovement(e.From, e.Target, e.Count, gridControlManager.RowHeaderCellList, PROPERTIES_COL);

                }
            }
        }

        private void gridControlInstance_RowsMoved(object sender, GridRangeMovedEventArgs e)
        {
            GridControl gridControlInstance = sender as GridControl;
            if (GridGroupPropsManagerHash[gridControlInstance] != null)
            {
                GridGroupPropertiesManager gridControlManager = GridGroupPropsManagerHash[gridControlInstance] as GridGroupPropertiesManager;
                // Values are refilled after the move, then any open edit is ended.
                InitializeGroupPropertyValues(gridControlInstance, gridControlManager);

                if (gridControlInstance.CurrentCell.IsEditing)
                    gridControlInstance.CurrentCell.EndEdit();

                // Any sort marker in row 1 is demoted to a plain header, because the rows are no
                // longer in sorted order.
                for (int i = 1; i <= gridControlInstance.ColCount; i++)
                    if (gridControlInstance[1, i].CellType == "ColumnHeaderCell")
                    {
                        gridControlInstance[1, i].CellType = "Header";
                        break;
                    }
            }
        }
        #endregion RowMovements

        #region gridControlInstance_SelectionChanged
        /// <summary>
        /// gridControlInstance_SelectionChanged
        /// </summary>
        /// <param name="sender">source of the event</param>
        /// <param name="e">EventArgs</param>
        private void gridControlInstance_SelectionChanged(object sender, Syncfusion.Windows.Forms.Grid.GridSelectionChangedEventArgs e)
        {
            GridControl gridControlInstance = sender as GridControl;
            // Only a click selection that starts in row 0 over value columns is handled; anything
            // else disables the column-move buttons.
            if (e.Range.Top == 0 && e.Range.Left >= DATA_COL_START)
            {
                if (e.Reason == GridSelectionReason.Click)
                {

                    int count = 0;

                    ArrayList selectedModes = new ArrayList();

                    // Visible modes are those with ViewSelection set; the first and last of them
                    // in project order bound a full mode block.
                    foreach (BELLATORMode mode in BELLATORModel.ProjectModes)
                    {
                        if (mode.ViewSelection)
                        {
                            count++;
                            selectedModes.Add(mode);
                        }
                    }
                    string firstSelectedModeID = null;
                    string lastSelectedModeID = null;

                    // With no visible modes, both IDs stay null and the block test below compares
                    // against null.
                    if (selectedModes.Count > 0)
                    {
                        BELLATORMode firstSelectedMode = selectedModes[0] as BELLATORMode;
                        BELLATORMode lastSelectedMode = selectedModes[selectedModes.Count - 1] as BELLATORMode;

                        firstSelectedModeID = firstSelectedMode.ModeId;
                        lastSelectedModeID = lastSelectedMode.ModeId;

                    }
                 

                    if (GridGroupPropsManagerHash[gridControlInstance] != null)
                    {
                        GridGroupPropertiesManager gridControlManager = GridGroupPropsManagerHash[gridControlInstance] as GridGroupPropertiesManager;

                        ArrayList colHeaderCellList = gridControlManager.ColHeaderCellList;

                        // The column header entries for the range's edges are read at index column
                        // - 3.
                        GroupColHeaderCell leftColHeaderCell = colHeaderCellList[e.Range.Left - 3] as GroupColHeaderCell;
                        GroupColHeaderCell rightColHeaderCell = colHeaderCellList[e.Range.Right - 3] as GroupColHeaderCell;

                        // When the selection runs exactly from the first to the last visible mode,
                        // it is widened to cover hidden modes at both ends, measured by the
                        // numeric gap between mode IDs. With modes 1 to 4, modes 2 and 3 visible,
                        // and a selection of columns 4 to 5, both gaps are 1 and the new range is
                        // columns 3 to 6.
                        if (leftColHeaderCell.ModeID == firstSelectedModeID && rightColHeaderCell.ModeID == lastSelectedModeID)
                        {
                            BELLATORMode firstActiveMode = BELLATORModel.ProjectModes[0];
                            BELLATORMode lastActiveMode = BELLATORModel.ProjectModes[BELLATORModel.ProjectModes.Count - 1];

                            // Mode IDs are parsed as integers with SymConverter.Culture; an ID
                            // that is not a number throws here.
                            int startDiff = int.Parse(firstSelectedModeID, SymConverter.Culture) - int.Parse(firstActiveMode.ModeId, SymConverter.Culture);
                            int lastDiff = int.Parse(lastActiveMode.ModeId, SymConverter.Culture) - int.Parse(lastSelectedModeID, SymConverter.Culture);

                            int left = e.Range.Left - startDiff;
                            int right = e.Range.Right + lastDiff;

                            // The widened range replaces the active selection from row 0 to
                            // RowCount, and both column-move buttons are enabled.
                            gridControlInstance.Selections.ChangeSelection(gridControlInstance.Selections.Ranges.ActiveRange, GridRangeInfo.Cells(0, left, gridControlInstance.RowCount, right), false);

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
            }
            else
            {
                _bellatorApp.MainFrame.BarItemLeftColMovement.Enabled = false;
                _bellatorApp.MainFrame.BarItemRightColMovement.Enabled = false;
            }
        }
        #endregion gridControlInstance_SelectionChanged

        #region ColMovements
        private void gridControlInstance_ColsMoving(object sender, GridRangeMovingEventArgs e)
        {
            GridControl gridControlInstance = sender as GridControl;
            if (GridGroupPropsManagerHash[gridControlInstance] != null)
            {
                GridGroupPropertiesManager gridControlManager = GridGroupPropsManagerHash[gridControlInstance] as GridGroupPropertiesManager;
                // The column header list is reordered with the grid, so column c still maps to
                // entry c - 3. The move is recorded even when the grid has no manager.
                GroupedViewUtilities.ColMovement(e.From, e.Target, e.Count, gridControlManager.ColHeaderCellList, PROPERTIES_COL);
            }
            _gridPersistance._arrGridColMove[0].Add(e.From);
            _gridPersistance._arrGridColMove[1].Add(e.Count);
            _gridPersistance._arrGridColMove[2].Add(e.Target);
        }
        #endregion ColMovements

        #region Clipboard
        private void Model_ClipboardPaste(object sender, Syncfusion.Windows.Forms.Grid.GridCutPasteEventArgs e)
        {
            GridModel model = sender as GridModel;
            // Any open edit is ended before pasting.
            model.CurrentCellInfo.GridView.CurrentCell.EndEdit();
            GridControl gridControlInstance = model.CurrentCellInfo.GridView as GridControl;
            if (GridGroupPropsManagerHash[gridControlInstance] == null)
            {
                return;
            }
            GridGroupPropertiesManager gridControlManager = GridGroupPropsManagerHash[gridControlInstance] as GridGroupPropertiesManager;


            // Only string clipboard data is used. Rows are split on CRLF and columns on tabs, and
            // each selected range is filled from its top-left cell starting again at clipboard row
            // 0 and column 0.
            IDataObject dataObject = Clipboard.GetDataObject();

            if (dataObject.GetDataPresent(typeof(string)))
            {
                string data = (string)dataObject.GetData(typeof(string));

                string[] rows = data.Split(new string[] { "\r\n" }, StringSplitOptions.None);

                GridRangeInfoList rangeList;
                if (gridControlInstance.Selections.GetSelectedRanges(out rangeList, true))
                {
                    foreach (GridRangeInfo range in rangeList)
                    {

                        int rowNum = 0;
                        for (int row = range.Top; row <= range.Bottom; row++)
                        {
                            // Grid rows beyond the clipboard rows are left unchanged.
                            if (rowNum >= rows.Length)
                                continue;

                            string line = rows[rowNum];
                            rowNum++;

                            string[] cols = line.Split('\t');

                            int colNum = 0;
                            for (int col = range.Left; col <= range.Right; col++)
                            {
                                if (colNum < cols.Length)
                                {
                                    string s = cols[colNum];
                                    colNum++;

                                    // Need to check if the rows and cols indicate
                                    // Property Value cells instead of UOM / QUALIFIER cells
                                    if (row < DATA_ROW_START || col < DATA_COL_START)
                                    {
                                        // The clipboard column has already been consumed, so
                                        // header cells keep the clipboard aligned with the grid
                                        // columns.
                                        continue;
                                    }

                                    ArrayList colHeaderCellList = gridControlManager.ColHeaderCellList;

                                    GroupColHeaderCell colHeaderCell = colHeaderCellList[col - DATA_COL_START] as GroupColHeaderCell;


                                    string modeID = colHeaderCell.ModeID;

                                    BELLATORMode mode = BELLATORModel.Modes.GetModeByID(modeID);
                                    // A hidden mode column gives its clipboard entry back. Pasting
                                    // the tab-separated values 1 and 2 into columns 3 to 5 with
                                    // column 4 hidden writes 1 to column 3 and 2 to column 5.
                                    if (!mode.ViewSelection)
                                    {
                                        colNum--;
                                        continue;
                                    }

                                    Object obj = GetGroupPropertyValueObject(gridControlManager, row, col);
                                    if (obj != null)
                                    {
                                        IPropertyValue propValueObj = obj as IPropertyValue;

                                        // Cells without a value object, or with a non-editable
                                        // one, are skipped but still use up their clipboard entry.
                                        if (!propValueObj.GetEditableState())
                                        {
                                            continue;
                                        }
                                    }
                                    else
                                        continue;

                                    // The cell text is set, then the value goes through
                                    // changePropertyValue with the pasted string, so the same
                                    // validation, unit conversion and override handling apply. Its
                                    // result is not checked, so the remaining cells are still
                                    // pasted.
                                    gridControlInstance[row, col].Text = s;
                                    changePropertyValue(gridControlInstance, gridControlManager, row, col, s);
                                }
                            }

                        }

                    }

                    // The paste is marked handled and successful only when a selection was found.
                    e.Result = true;
                    e.Handled = true;
                }


            }
        }
        #endregion Clipboard

        #region gridControlInstance_KeyDown
        /// <summary>
        /// gridControlInstance_KeyDown
        /// </summary>
        /// <param name="sender">ctl</param>
        /// <param name="e">KeyEventArgs</param>
        private void gridControlInstance_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {

                bool deleteContent = true;
                GridControl gridControlInstance = sender as GridControl;

                // Delete outside an edit clears the whole active selection, but only after every
                // cell in it has been checked and the user confirms.
                if (e.KeyCode == Keys.Delete && !gridControlInstance.CurrentCell.IsEditing)
                {
                    GridRangeInfoList rangeList;
                    gridControlInstance.Selections.GetSelectedRanges(out rangeList, true);
                    int SRowTop = rangeList.ActiveRange.Top;
                    int SRowBottom = rangeList.ActiveRange.Bottom;
                    int SColRight = rangeList.ActiveRange.Right;
                    int SColLeft = rangeList.ActiveRange.Left;
                    GridGroupPropertiesManager gridControlManager = GridGroupPropsManagerHash[gridControlInstance] as GridGroupPropertiesManager;

                    ArrayList rowHeaderCellList = gridControlManager.RowHeaderCellList;
                    ArrayList colHeaderCellList = gridControlManager.ColHeaderCellList;

                    if (GridGroupPropsManagerHash[gridControlInstance] == null)
                    {
                        e.Handled = true;
                        return;
                    }

                    // Check if the cells are Property Value cells and not editable
                    // If so set deleteContent is false
                    // if the selected cells contain at least one non-editable cells deleteContent is false
                    for (int iRow = SRowTop; iRow <= SRowBottom; iRow++)
                    {
                        for (int iCol = SColLeft; iCol <= SColRight; iCol++)
                        {
                                                        
                            // A selection reaching into header rows or columns gives a negative
                            // index into the header lists here. The ArrayList throws, the outer
                            // catch logs it, and nothing is cleared.
                            GroupRowHeaderCell rowHeaderCell = rowHeaderCellList[iRow - 3] as GroupRowHeaderCell;
                            string propType = rowHeaderCell.GroupPropertyType;

                            GroupColHeaderCell colHeaderCell = colHeaderCellList[iCol - 3] as GroupColHeaderCell;

                            Object propValue = GetGroupPropertyValueObject(gridControlManager, iRow, iCol);

                            if (propValue != null)
                            {
                                IPropertyValue propValueObj = propValue as IPropertyValue;

                                if (!propValueObj.GetEditableState())
                                {
                                    deleteContent = false;
                                    e.Handled = true;
                                    // break leaves only the inner loop, but deleteContent stays
                                    // false, so one non-editable cell blocks the whole delete.
                                    break;
                                }
                            }
                        }
                    }

                    if (deleteContent)
                    {
                        // A No answer marks the key handled; Yes clears every selected cell
                        // through cascadeChangesToPropValues with an empty value.
                        DialogResult result = MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_DELETE_VALUE", "SID_LABEL", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                        if (result == DialogResult.No)
                        {
                            e.Handled = true;
                        }
                        else
                        {
                            for (int iRow = SRowTop; iRow <= SRowBottom; iRow++)
                            {
                                for (int iCol = SColLeft; iCol <= SColRight; iCol++)
                                {
                                    // this method applies to each Grposprops 
                                    // with qualId depending on the colHeader ID
                                    // and lkupQualifier depending on RowHeader ID
                                    cascadeChangesToPropValues(gridControlInstance, gridControlManager, iRow, iCol);
                                }
                            }
                        }
                    }
                }

            }
            catch (Exception exception)
            {
                // Any failure in the delete path is logged at INFORM level instead of propagating.
                MessageLogger.Logger.LogMessage(typeof(BELLATORSiteComponentGroupProperties), exception.Message, MessageLogger.Logger.Level.INFORM);
            }
        }
        #endregion gridControlInstance_KeyDown
        #endregion Private methods
    }
    #endregion class GridPlantTransposedViewController
}
