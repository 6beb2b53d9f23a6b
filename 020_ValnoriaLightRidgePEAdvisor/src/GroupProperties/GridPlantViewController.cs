/*
 * Builds and drives one property grid per site component for a grouped plant view. LoadPanel
 * splits the incoming collections per component and sizes each GridControl. It renders headers for
 * qualifiers, properties, modes and UOMs plus one row per material, and fills value cells from
 * model qualifier values through a binding manager. A Hashtable maps each grid to its
 * GridGroupPropertiesManager, whose row and column header-cell lists let every handler turn a cell
 * back into its model value. Grid events write edits, UOM choices, pastes and deletions to the
 * model and keep override records; Save persists the query, UOM choices and grid layout.
 */
using System;
using System.Data;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Syncfusion.Grouping;
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Syncfusion.Windows.Forms.Tools;
using Syncfusion.Runtime.Serialization;
using Syncfusion.Styles;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.PEAdvisor.IOScreen;
using Valnoria.Utils.Validator;
using Valnoria.Utils.MessageDispatcher;
using Valnoria.Utils.MessageLogger;
using Valnoria.Utils.HeaderDispatcher;
using MessageLogger = Valnoria.Utils.MessageLogger;
using MessageDispatcher = Valnoria.Utils.MessageDispatcher;
using HeaderDispatcher = Valnoria.Utils.HeaderDispatcher;
using IComponent = Valnoria.LightRidge.BusinessObjects.IComponent;
using ErrorCode = Valnoria.LightRidge.BusinessObjects.Utilities.ErrorCode;

namespace Valnoria.LightRidge.PEAdvisor.GroupProperties
{
    #region Plant View Controller
    /// <summary>
    /// Grid Plant View Controller
    /// </summary>
    public class GridPlantViewController : IGroupGridFactory
    {
        #region Global/Local Variables
        /// <summary>
        /// Column index in the grid where the component properties will be displayed
        /// </summary>
        private const int PROPERTIES_COL = 1;

        /// <summary>
        /// Starting Row index in the grid where the component properties data will be displayed
        /// </summary>
        private const int PROPERTIES_ROW = 2;

        /// <summary>
        /// Row 3 holds one mode name per data column. FREEZE_ROW_END reuses this value, so the
        /// frozen header band covers rows 0 through 3, while the UOM row 4 and the data rows below
        /// scroll.
        /// </summary>
        private const int MODES_ROW = 3;

        #region Static Headers

        /// <summary>
        /// Starting Row index in the grid where components will be displayed
        /// </summary>
        private const int COMPONENT_ROW = 1;

        /// <summary>
        /// Starting Row index of the attribute value row
        /// </summary>
        private const int HEADER_ROW = 0;

        /// <summary>
        /// Width of Mode Column
        /// </summary>
        private const int MODE_SIZE = 100;

        /// <summary>
        /// End column for spanning column headers in grid
        /// </summary>
        private const int COL_SPAN = 2 + 3;  // 3 is the number of static columns

        #endregion

        #region Row Headers

        /// <summary>
        /// Row index in grid to display UOMs
        /// </summary>
        private const int UOM_COL = 1;

        #endregion

        #region Col Headers

        /// <summary>
        /// Row index in grid to display UOMs
        /// </summary>
        private const int UOM_ROW = 5 - 1;

        #endregion

        #region Grid Data

        /// <summary>
        /// First Column in base grid where data starts
        /// </summary>
        private const int DATA_COL_START = 2;

        /// <summary>
        /// First row in base grid where data starts
        /// </summary>
        private const int DATA_ROW_START = 5;

        #endregion

        #region Freeze Row
        
        /// <summary>
        /// Ranges passed to Rows.FreezeRange and Cols.FreezeRange in LoadPanel: rows 0 to MODES_ROW
        /// and column 0 only.
        /// </summary>
        private const int FREEZE_ROW_START = 0;
        private const int FREEZE_ROW_END = MODES_ROW;
        private const int FREEZE_COL_START = 0;
        private const int FREEZE_COL_END = 0;
        #endregion

        /// <summary>
        /// Supported Collections Count
        /// </summary>
        private const int SUPPORTED_COLLECTION_COUNT = 2;

        /// <summary>
        /// This is the app object
        /// </summary>
        private BELLATORApp _bellatorApp = null;

        /// <summary>
        /// Static, so every controller instance shares one trend selection dialog; trendValue
        /// refills it from the clicked grid each time before showing it.
        /// </summary>
        public static ResultComponentsWindowGroupProp rsComponentsTrend = new ResultComponentsWindowGroupProp();

        /// <summary>
        /// Static like the trend dialog and shared by all instances; recordValue refills it from
        /// the clicked grid before each show.
        /// </summary>
        public static ResultComponentsWindowGroupProp rsComponentsRecord = new ResultComponentsWindowGroupProp();

        /// <summary>
        /// This collection holds the grid's used in the plant view
        /// </summary>
        private ArrayList _pnlCollection = new ArrayList();
 
        /// <summary>
        /// This hashtable holds the gridcontrol to manager objects.
        /// The manager object holds the business object and header related data.
        /// </summary>
        private Hashtable _gridGroupPropsManagerHash = new Hashtable();

        /// <summary>
        /// Holds the index of the collection passed as an array
        /// </summary>
        private Hashtable _hashCollectionIndex = new Hashtable();

        /// <summary>
        /// Holds the search criteria object
        /// </summary>
        private GroupSearchCriteria _searchCriteria = new GroupSearchCriteria();

        /// <summary>
        /// User-specific UOM choices. LoadPanel loads them before any headers are built,
        /// createHeaders reads them to pick each property block's UOM, and the parameterless Save
        /// updates and commits them.
        /// </summary>
        private BELLATORSearchCriteriaUserSpecificUIUOMs _searchCriteriaUserSpecficUIUOMs = new BELLATORSearchCriteriaUserSpecificUIUOMs();

        /// <summary>
        /// Holds the grid layout that LoadPanel restores and the first Save overload writes. The
        /// row and column move handlers append every accepted move to its move arrays so the layout
        /// can be stored.
        /// </summary>
        private Valnoria.LightRidge.PEAdvisor.IOScreen.GridPersistanceUtil _gridPersistance = new Valnoria.LightRidge.PEAdvisor.IOScreen.GridPersistanceUtil();

        /// <summary>
        /// The last list handed to HideComponents, kept so it can be passed on to the column-hiding
        /// utility.
        /// </summary>
        private ArrayList _unSelectedRecords = new ArrayList();

        /// <summary>
        /// Per-instance flags so that trendValue and recordValue add their handler to the shared
        /// static dialogs only on their first call for this controller.
        /// </summary>
        private bool isTrendEventSet = false, isRecordEventSet = false;
        #endregion

        #region Constructors
        /// <summary>
        /// Constructor for the grid view controller
        /// </summary>
        public GridPlantViewController()
        {
            // The app object is read from the AppDomain slot named AppObject. Most methods
            // dereference it, so the controller has to be built after the app has stored itself in
            // that slot.
            _bellatorApp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
            //Supported Collections added to Hash
            _hashCollectionIndex.Add(typeof(BELLATORSiteComponent), 0);
            // Slot numbers used by SplitComponent: a collection whose item type is a site
            // component goes to slot 0, one of lookup qualifiers to slot 1. The number of entries,
            // two, also fixes the width of the per-component array at three.
            _hashCollectionIndex.Add(typeof(BELLATORLookUpQualifier), 1);
        }

        #endregion

        #region IGroupGridFactory members

        /// <summary>
        /// Implements the abstract factory method to populate the panel controls of the grid
        /// </summary>
        /// <param name="custCollection">ArrayList containing the Site Comp Collection and LookUp Qualifier Collection</param>
        public void LoadPanel(ArrayList custCollection, BELLATORSearchCriteriaItemGroupPropertiesUIUOMs srchCriteriaUIUOMs)
        {
            // SplitComponent sets row to the number of site components and col to three; each row
            // index becomes one grid and one panel.
            int row = 0;
            int col = 0;
            object[,] compCollection;
            // Each row of compCollection holds the component, the full lookup-qualifier collection
            // and the map from qualifier ID to its lookup qualifiers. When no site component
            // collection is supplied, SplitComponent returns null with row left at 0, so the loop
            // below builds no grid.
            compCollection = SplitComponent(custCollection, out row, out col);

            // User UOM choices have to be loaded before createGrid runs, because createHeaders
            // looks them up for every property block it renders.
            _bellatorApp.DBManagerObj.PopulateCollection(_searchCriteriaUserSpecficUIUOMs);

            //Create grid control instances
            for (int iCount = 0; iCount < row; iCount++)
            {
                // Sizes come from the model before any cell is written. Example with three project
                // modes, two lookup qualifier/property pairs and four distinct materials: ColCount
                // is 2 * 3 + 2 - 1 = 7, giving data columns 2 to 7, and RowCount is 4 + 5 - 1 = 8,
                // giving data rows 5 to 8.
                int gridColCount=0;
                int gridRowCount=0;
                
                //Update the component properties across for grid columns
                gridColCount = GetGridColCount(compCollection, iCount, 0);              

                //Update the component properties down the rows for grid rows
                gridRowCount = GetGridRowCount(compCollection, iCount, 0);

                // Each component gets its own grid filling its own panel. Panels dock to the top
                // and are added to PanelCollection in the order of the site component collection;
                // the persistence helper receives this same list here and in Save.
                Syncfusion.Windows.Forms.Grid.GridControl gridControlInstance = new Syncfusion.Windows.Forms.Grid.GridControl();
                gridControlInstance.Dock = DockStyle.Fill;

                Panel pnlPlantView = new Panel();
                pnlPlantView.Dock = DockStyle.Top;
                //ADD : GRID CONTROLS TO A PANEL
                pnlPlantView.Controls.Add(gridControlInstance);
                

                // Counts are set before createGrid, which addresses cells by index and adds
                // covered ranges that have to fall inside these bounds.
                gridControlInstance.RowCount = gridRowCount;
                gridControlInstance.ColCount = gridColCount;

                // ADD : PANELS TO PASCAL INSTANCE 
                PanelCollection.Add(pnlPlantView);

                //ADD : EVENTS TO GRID
                registerGridEvents(gridControlInstance);

                gridControlInstance.Rows.FreezeRange(FREEZE_ROW_START, FREEZE_ROW_END);
                gridControlInstance.Cols.FreezeRange(FREEZE_COL_START, FREEZE_COL_END);

                // The manager goes into GridGroupPropsManagerHash before createGrid and before the
                // synthetic click below, because every grid handler finds its header lists through
                // that map and returns early or cancels when the grid is missing.
                GridGroupPropertiesManager gridGroupPropsManager = new GridGroupPropertiesManager();
                gridGroupPropsManager.ForeColorChanged += new GridGroupPropertiesManager.ForeColorChangesDel(gridManager_ForeColorChanged);
                gridGroupPropsManager.BackColorChanged += new GridGroupPropertiesManager.BackColorChangesDel(gridManager_BackColorChanged);
                GridGroupPropsManagerHash.Add(gridControlInstance, gridGroupPropsManager);
                // BindingCalled fires when a bound model value pushes into a cell;
                // BindingManager_BindingCalled then converts, formats and recolors that cell.
                gridGroupPropsManager.BindingManager.BindingCalled += new Valnoria.LightRidge.PEAdvisor.DataStore.BELLATORBindingManager.BindingCallDel(BindingManager_BindingCalled);
                createGrid(gridControlInstance, compCollection, iCount, gridGroupPropsManager, srchCriteriaUIUOMs);
                // createGrid only renders headers. This synthetic left click on row 1, column 1
                // runs gridControlInstance_CellClick, which sorts the rows by name ascending and
                // calls InitializeGroupPropertyValues, so it is the step that first fills and
                // binds the value cells.
                gridControlInstance.RaiseCellClick(1, 1, new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 1));
            }
            // When the open query already has stored user settings, the saved grid layout is
            // applied after all grids exist.
            if (SearchQuery.SearchQuery.UserSettingsID != null)
            {
                BELLATORUserSetting grievanceUserSettings = new BELLATORUserSetting();
                // Single quotes in the ID are doubled so the value stays inside the quoted literal
                // of the WHERE clause.
                _bellatorApp.DBManagerObj.PopulateObject(grievanceUserSettings, typeof(BELLATORUserSetting), " WHERE ID='" + SearchQuery.SearchQuery.UserSettingsID.Replace("'", "''") + "'");
                if (grievanceUserSettings != null)
                {
                    // The stored bytes are loaded first, then the grids are handed over, then
                    // LoadGridSettings applies the layout to them; the helper needs both before it
                    // can apply anything.
                    _gridPersistance.SetBytesToUserSettingsXml(grievanceUserSettings.UserSettings);
                    _gridPersistance.GridCollection = GetPanelCollection();
                    _gridPersistance.LoadGridSettings(false, false);
                }
            }
        }

        /// <summary>
        /// Returns a collection of panels
        /// </summary>
        /// <returns>Returns a collection of panels</returns>
        public ArrayList GetPanelCollection()
        {
            // Returns the controller's own panel list, so changes made by the caller are seen by
            // Save and by the persistence helper.
            return PanelCollection;
        }

        /// <summary>
        /// This function hides modes which have no project property values.
        /// </summary>
        public void HideModes()
        {
            // The wait cursor is shown while grids are revalidated and mode columns hidden, and is
            // reset at the end.
            Cursor.Current = Cursors.WaitCursor;
            Cursor.Show();

            // If any project mode lists Type among its updated column names, every grid's values
            // are revalidated once; the break stops after the first such mode so the grids are not
            // revalidated again for later modes.
            foreach (BELLATORMode modeObj in BELLATORModel.ProjectModes)
            {
                if (modeObj.ArrListUpdatedColNames.Contains("Type"))
                {
                    IDictionaryEnumerator gridControlGPEnum = GridGroupPropsManagerHash.GetEnumerator();
                    while (gridControlGPEnum.MoveNext())
                    {
                        DictionaryEntry de = (DictionaryEntry)gridControlGPEnum.Current;
                        GridControl gridControlInstance = de.Key as GridControl;
                        GridGroupPropertiesManager gridControlManager = de.Value as GridGroupPropertiesManager;

                        ValidatePropertyValues(gridControlInstance, gridControlManager);
                    }
                    break;
                }
            }
            // Runs whether or not revalidation happened; the utility walks every grid from the
            // first data column.
            GroupedViewUtilities.HideModes(GridGroupPropsManagerHash, DATA_COL_START);
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// This function performs the save of the grid properties,
        /// search criteria and instantiates objects that are required
        /// to store the saved query and grid settings.
        /// </summary>
        /// <param name="name">String containing the saved query name</param>
        /// <param name="desc">String containing the saved query description</param>
        /// <param name="srchGroupLevel">BELLATORSearchGroupLevel instance containing the parent query to which the user wants to save the search criteria</param>
        public void Save(string name, string desc, BELLATORSearchGroupLevel srchGroupLevel, bool isPublished)
        {
            /* 
            * 1. Save Search Criteria
            * 2. Save Items Added to Search Criteria
            * 3. Save Group to the Tree node in search result screen
            * 4. Hook up the Saved Group to the Tree
            * 5. Save the Grid State
            */
           
            GroupSearchCriteria groupSearchCriteriaInstance = SearchQuery;

            // The current query object is filled in place with the given name and description and
            // marked for insert.
            groupSearchCriteriaInstance.SearchQuery.Name = name;
            groupSearchCriteriaInstance.SearchQuery.Description = desc;
            groupSearchCriteriaInstance.SearchQuery.ObjectState = Valnoria.Globals.Enums.DBOperation.Insert;
            // Stores this controller's full type name with the saved query.
            groupSearchCriteriaInstance.SearchQuery.TemplateClass = "Valnoria.LightRidge.PEAdvisor.GroupProperties.GridPlantViewController";

            // Two collections are built from the grid headers: item records keyed by component,
            // qualifier and property type, and the user's UOM choice for each, linked to its item
            // record by that record's ID.
            BELLATORSearchCriteriaUserSpecificUIUOMs userSpecificUIUOMCollection = new BELLATORSearchCriteriaUserSpecificUIUOMs();
            BELLATORSearchCriteriaItemGroupPropertiesUIUOMs newSearchCriteriaUIUOMsCollection = new BELLATORSearchCriteriaItemGroupPropertiesUIUOMs();
            IDictionaryEnumerator gridControlGPEnum = GridGroupPropsManagerHash.GetEnumerator();
            while (gridControlGPEnum.MoveNext())
            {
                DictionaryEntry de = (DictionaryEntry)gridControlGPEnum.Current;
                GridGroupPropertiesManager gridControlManager = de.Value as GridGroupPropertiesManager;

                #region Set search criteria property UOMs selection
                ArrayList colHeaderCellList = gridControlManager.ColHeaderCellList;

                for (int gridHeaderColIndex = 0; gridHeaderColIndex < colHeaderCellList.Count; gridHeaderColIndex++)
                {
                    GroupColHeaderCell colHeaderCellInstance = colHeaderCellList[gridHeaderColIndex] as GroupColHeaderCell;
                    
                    // Only columns with a UI UOM produce records. Each mode column carries its own
                    // header cell, so a property shown under three modes yields three item records
                    // with the same item, qualifier and property type.
                    if (colHeaderCellInstance.UIUOMId != null && colHeaderCellInstance.UIUOMId.Trim() != "")
                    {
                        BELLATORSearchCriteriaItemGroupPropertiesUIUOM newUIUOMObject = new BELLATORSearchCriteriaItemGroupPropertiesUIUOM();
                        newUIUOMObject.SearchCriteriaID = groupSearchCriteriaInstance.SearchQuery.ID;
                        // The column header's ID is the site component ID set in createHeaders, so
                        // item records are keyed per component.
                        newUIUOMObject.ItemID = colHeaderCellInstance.ID;
                        newUIUOMObject.QualifierID = colHeaderCellInstance.QualifierID;
                        newUIUOMObject.PropertyType = colHeaderCellInstance.PropertyType;

                        newSearchCriteriaUIUOMsCollection.Add(newUIUOMObject);

                        BELLATORSearchCriteriaUserSpecificUIUOM userSpecificUIUOM = new BELLATORSearchCriteriaUserSpecificUIUOM();
                        // The user-specific record points at the item record through the ID the
                        // item gets when constructed, read before either of them is committed.
                        userSpecificUIUOM.PropertyID = newUIUOMObject.ID;
                        userSpecificUIUOM.UIUomID = colHeaderCellInstance.UIUOMId;

                        userSpecificUIUOMCollection.Add(userSpecificUIUOM);
                    }
                }
                #endregion
            }

            // The group level reuses the query's ID as its LevelID and belongs to the current
            // user.
            BELLATORSearchGroupLevel searchGroupLevelObj = new BELLATORSearchGroupLevel();
            searchGroupLevelObj.LevelID = groupSearchCriteriaInstance.SearchQuery.ID;
            searchGroupLevelObj.UserID = _bellatorApp.DBManagerObj.AccessControlModel.UserID;

            // The layout is captured from the panel list into the helper before its settings bytes
            // are read below.
            Valnoria.LightRidge.PEAdvisor.IOScreen.GridPersistanceUtil gridPersistanceInstance = _gridPersistance;
            gridPersistanceInstance.GridCollection = _pnlCollection;
            gridPersistanceInstance.SaveGridSettings(false, false);

            BELLATORUserSetting userSettings = new BELLATORUserSetting();
            // On first save a new settings row is created and its ID is written into the query
            // before the query is committed further down, so the stored query points at its
            // settings row.
            if (SearchQuery.SearchQuery.UserSettingsID == null)
            {
                SearchQuery.SearchQuery.UserSettingsID = userSettings.ID;
                userSettings.UserSettings = gridPersistanceInstance.GetUserSettingsXmlBytes();
                userSettings.ObjectState = Valnoria.Globals.Enums.DBOperation.Insert;
                _bellatorApp.DBManagerObj.CommitObject(userSettings, groupSearchCriteriaInstance.UserID);
            }
            else
            {
                // An existing settings row is reloaded by ID, with quotes doubled as in LoadPanel,
                // and overwritten with the current layout bytes.
                _bellatorApp.DBManagerObj.PopulateObject(userSettings, typeof(BELLATORUserSetting), " WHERE ID='" + SearchQuery.SearchQuery.UserSettingsID.Replace("'", "''") + "'");
                userSettings.UserSettings = gridPersistanceInstance.GetUserSettingsXmlBytes();
                userSettings.ObjectState = Valnoria.Globals.Enums.DBOperation.Update;
                _bellatorApp.DBManagerObj.CommitObject(userSettings);
            }

            searchGroupLevelObj.Name = name;
            searchGroupLevelObj.Description = desc;
            searchGroupLevelObj.Type = "Query";
            searchGroupLevelObj.IsPublished = isPublished;

            // The link makes the saved query a child of the parent level the caller chose.
            BELLATORSearchGroupLevelLink srchGrpLevelLinkObj = new BELLATORSearchGroupLevelLink();
            srchGrpLevelLinkObj.ChildID = groupSearchCriteriaInstance.SearchQuery.ID;
            srchGrpLevelLinkObj.ParentID = srchGroupLevel.LevelID;
            srchGrpLevelLinkObj.ObjectState = Valnoria.Globals.Enums.DBOperation.Insert;

            // The query, its level and the link are committed first; each dependent collection
            // below is committed only when it has entries.
            _bellatorApp.DBManagerObj.CommitObject(groupSearchCriteriaInstance.SearchQuery, groupSearchCriteriaInstance.UserID);
            _bellatorApp.DBManagerObj.CommitObject(searchGroupLevelObj, groupSearchCriteriaInstance.UserID);
            _bellatorApp.DBManagerObj.CommitObject(srchGrpLevelLinkObj, groupSearchCriteriaInstance.UserID);

            if (groupSearchCriteriaInstance.SearchCriteriaItems.Count > 0)
                _bellatorApp.DBManagerObj.CommitCollection(groupSearchCriteriaInstance.SearchCriteriaItems, groupSearchCriteriaInstance.UserID);

            if (groupSearchCriteriaInstance.SearchCriteriaPropTypes.Count > 0)
                _bellatorApp.DBManagerObj.CommitCollection(groupSearchCriteriaInstance.SearchCriteriaPropTypes, groupSearchCriteriaInstance.UserID);

            if (newSearchCriteriaUIUOMsCollection.Count > 0)
                _bellatorApp.DBManagerObj.CommitCollection(newSearchCriteriaUIUOMsCollection);

            if (groupSearchCriteriaInstance.SearchCriteriaQualifiers.Count > 0)
                _bellatorApp.DBManagerObj.CommitCollection(groupSearchCriteriaInstance.SearchCriteriaQualifiers, groupSearchCriteriaInstance.UserID);

            if (userSpecificUIUOMCollection.Count > 0)
                _bellatorApp.DBManagerObj.CommitCollection(userSpecificUIUOMCollection);
        }

        /// <summary>
        /// Saves the grid
        /// </summary>
        public void Save()
        {
            // Updates UOM choices for an already saved query: for each column with a UI UOM, the
            // query's stored item record is found by component, qualifier and property type, and
            // the user's choice for it is updated in place or added.
            BELLATORSearchCriteriaItemGroupPropertiesUIUOMs searchCriteriaUIUOMsCollection = SearchQuery.SearchCriteriaItemGroupPropertiesUIUOMs;

            IDictionaryEnumerator gridControlGPEnum = GridGroupPropsManagerHash.GetEnumerator();
            while (gridControlGPEnum.MoveNext())
            {
                DictionaryEntry de = (DictionaryEntry)gridControlGPEnum.Current;
                
                GridGroupPropertiesManager gridControlManager = de.Value as GridGroupPropertiesManager;

                #region Set search criteria property UOMs selection
                ArrayList colHeaderCellList = gridControlManager.ColHeaderCellList;

                for (int gridHeaderColIndex = 0; gridHeaderColIndex < colHeaderCellList.Count; gridHeaderColIndex++)
                {
                    GroupColHeaderCell colHeaderCellInstance = colHeaderCellList[gridHeaderColIndex] as GroupColHeaderCell;
                    if (colHeaderCellInstance.UIUOMId != null && colHeaderCellInstance.UIUOMId.Trim() != "")
                    {
                        string itemID = colHeaderCellInstance.ID;
                        string qualifierID = colHeaderCellInstance.QualifierID;
                        string propType = colHeaderCellInstance.PropertyType;

                        // A column without the UOM item that the other Save overload writes is
                        // skipped.
                        BELLATORSearchCriteriaItemGroupPropertiesUIUOM uiUomObj = searchCriteriaUIUOMsCollection.GetUIUOMObject(itemID, qualifierID, propType);
                        if (uiUomObj == null)
                            continue;
                        BELLATORSearchCriteriaUserSpecificUIUOM userSpecificUIUOMObj = _searchCriteriaUserSpecficUIUOMs.GetUIUOMObjectByPropertyID(uiUomObj.ID);

                        // An existing choice is only changed and marked for update here; it is
                        // written with the rest of the collection at the end.
                        if (userSpecificUIUOMObj != null)
                        {
                            userSpecificUIUOMObj.UIUomID = colHeaderCellInstance.UIUOMId;
                            userSpecificUIUOMObj.ObjectState = Valnoria.Globals.Enums.DBOperation.Update;
                            continue;
                        }

                        userSpecificUIUOMObj = new BELLATORSearchCriteriaUserSpecificUIUOM();
                        userSpecificUIUOMObj.PropertyID = uiUomObj.ID;
                        userSpecificUIUOMObj.UIUomID = colHeaderCellInstance.UIUOMId;
                        _searchCriteriaUserSpecficUIUOMs.Add(userSpecificUIUOMObj);
                    }
                }
                #endregion
            }

            // Commits the whole user-specific collection, including entries loaded in LoadPanel
            // that were not changed by this call.
            if (_searchCriteriaUserSpecficUIUOMs.Count > 0)
                _bellatorApp.DBManagerObj.CommitCollection(_searchCriteriaUserSpecficUIUOMs);
        }
        ///<summary>
        /// This object returns the grid control that is used in the grid view controller.
        /// maintaining the plant view/gross margin pascal rules, depending on the grid that 
        /// is used in the plant view/gross margin pascal.
        ///</summary>
        ///<returns>Returns grid control wrapped in a object. Object because the grid is of type abstract UserControl type</returns>
        public GridControl Export()
        {
            // Export, Print and PrintPreview hand the whole grid-to-manager map to the shared
            // utilities, which work across every component grid together.
            return GroupedViewUtilities.Export(GridGroupPropsManagerHash);
        }

        /// <summary>
        /// Prints the grid control
        /// </summary>
        public void Print()
        {
            GroupedViewUtilities.Print(GridGroupPropsManagerHash);
        }


        /// <summary>
        /// Prints preview of the grid control
        /// </summary>
        public void PrintPreview()
        {
            GroupedViewUtilities.PrintPreview(GridGroupPropsManagerHash);
        }


        /// <summary>
        /// Unbinds all the bindings maintained in the GridGroupPropsManagerHash.
        /// This is called when the controller is being unbinded.
        /// </summary>
        public void ClearAllBindings()
        {
            // Removes each manager's bindings so model values stop writing into the cells of grids
            // that are being discarded.
            IDictionaryEnumerator gridControlManagerEnum = GridGroupPropsManagerHash.GetEnumerator();
            while (gridControlManagerEnum.MoveNext())
            {
                DictionaryEntry de = (DictionaryEntry)gridControlManagerEnum.Current;
                
                GridGroupPropertiesManager gridControlManager = de.Value as GridGroupPropertiesManager;
                ClearBindings(gridControlManager);
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the search criteria object
        /// </summary>
        public GroupSearchCriteria SearchQuery
        {
            get { return _searchCriteria; }
            set { _searchCriteria = value; }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// This function changes the UOM value displayed in the grid control when
        /// the UOM set available in the Model gets changed.
        /// </summary>
        /// <param name="measSysID">String containing the uom type ID</param>
        public void ChangeUOMSet(string measSysID)
        {
            // Only the first grid found with an active current cell is updated; the break stops
            // the walk there, so other component grids keep their UOMs.
            IDictionaryEnumerator gridControlManagerEnum = GridGroupPropsManagerHash.GetEnumerator();
            while (gridControlManagerEnum.MoveNext())
            {
                DictionaryEntry de = (DictionaryEntry)gridControlManagerEnum.Current;
                GridControl gridInstance = (GridControl)de.Key;
                GridGroupPropertiesManager gridGroupPropsManager = (GridGroupPropertiesManager)de.Value;
                if (gridInstance.CurrentCell.IsActive)
                {
                    // Column c maps to header-list index c - 2: the loop runs gridColLoop from 1
                    // to ColCount - 1, reads index gridColLoop - 1 and writes column gridColLoop +
                    // 1. With ColCount 7 it updates columns 2 to 7.
                    for (int gridColLoop = 1; gridColLoop < gridInstance.ColCount; gridColLoop++)
                    {
                        try
                        {
                            ArrayList headerCellList = gridGroupPropsManager.ColHeaderCellList;
                            GroupColHeaderCell colHeaderCellInstance = headerCellList[gridColLoop - 1] as GroupColHeaderCell;
                            string currentUOMTypeID = colHeaderCellInstance.UOMTypeID;
                            // The header's UOM type is mapped to the UOM the chosen measurement
                            // system uses for it, and the header keeps that ID for later
                            // conversions of values and edits.
                            string localeUOMID = BELLATORModel.ChildModel.MeasSysDef.GetLocaleUOM(measSysID, currentUOMTypeID);
                            colHeaderCellInstance.UIUOMId = localeUOMID;

                            string localeUOMName = BELLATORModel.ChildModel.GetUOMNameFromID(localeUOMID);
                            gridInstance.Model[UOM_ROW, gridColLoop + 1].Text = localeUOMName;
                        }
                        catch (Exception e)
                        {
                            // A failure on one column is logged and the remaining columns are
                            // still updated.
                            MessageLogger.Logger.LogMessage(this.GetType(), "Exception in applying Changed UOM Set:- " + e.Message, MessageLogger.Logger.Level.ERRORS);
                        }
                    }
                    // Values are rebound and redrawn so they show in the new UOMs.
                    InitializeGroupPropertyValues(gridInstance, gridGroupPropsManager);
                    break;
                }
            }
        }

        public void UnSubscribeReconnectCompleted()
        {
            // Removing a newly built delegate works because delegates compare equal when their
            // target and method match.
            _bellatorApp.ReconnectCompleted -= new EventHandler(_bellatorApp_ReconnectCompleted);
        }

        public void ClearSort()
        {
            // Delegates to the shared utility with every grid in the map.
            GroupedViewUtilities.ClearSort(GridGroupPropsManagerHash);
        }

        #region Move Columns Right/Left
        /// <summary>
        /// Move a column to the right
        /// </summary>
        public void RightColMovement()
        {
            Cursor.Current = Cursors.WaitCursor;
            Cursor.Show();

            IDictionaryEnumerator gridControlManagerEnum = GridGroupPropsManagerHash.GetEnumerator();
            while (gridControlManagerEnum.MoveNext())
            {
                DictionaryEntry de = (DictionaryEntry)gridControlManagerEnum.Current;
                GridControl gridControlInstance = (GridControl)de.Key;
                if (gridControlInstance.CurrentCell.IsActive)
                {
                    // Works on the first grid whose current cell is active. Volatile data is reset
                    // and painting paused before the move; InitializeGroupPropertyValues then
                    // rebinds because the column header list changes order with the columns.
                    gridControlInstance.ResetVolatileData();
                    gridControlInstance.BeginUpdate();

                    GridGroupPropertiesManager gridGroupPropsManager = GridGroupPropsManagerHash[gridControlInstance] as GridGroupPropertiesManager;
                    GroupedViewUtilities.RightColMovement(gridGroupPropsManager, gridControlInstance);

                    InitializeGroupPropertyValues(gridControlInstance, gridGroupPropsManager);

                    gridControlInstance.EndUpdate();
                    break;
                }
            }

            Cursor.Hide();
        }

        /// <summary>
        /// Move a column to the left
        /// </summary>
        public void LeftColMovement()
        {
            Cursor.Current = Cursors.WaitCursor;
            Cursor.Show();


            IDictionaryEnumerator gridControlManagerEnum = GridGroupPropsManagerHash.GetEnumerator();
            while (gridControlManagerEnum.MoveNext())
            {
                DictionaryEntry de = (DictionaryEntry)gridControlManagerEnum.Current;
                GridControl gridControlInstance = (GridControl)de.Key;

                if (gridControlInstance.CurrentCell.IsActive)
                {
                    gridControlInstance.ResetVolatileData();
                    gridControlInstance.BeginUpdate();
                    GridGroupPropertiesManager gridGroupPropsManager = GridGroupPropsManagerHash[gridControlInstance] as GridGroupPropertiesManager;
                    // Unlike the right move, the left move also passes the first data column and
                    // the header row to the utility.
                    GroupedViewUtilities.LeftColMovement(gridGroupPropsManager, gridControlInstance, DATA_COL_START, HEADER_ROW);
                    InitializeGroupPropertyValues(gridControlInstance, gridGroupPropsManager);
                    gridControlInstance.EndUpdate();
                    break;
                }
            }
            Cursor.Hide();
        }

        public void HideProperties(ArrayList arrayUnSelectedRecords)
        {
            // Hides rows from the first data row on, for the unselected records, in every grid.
            GroupedViewUtilities.HideRows(arrayUnSelectedRecords, GridGroupPropsManagerHash, DATA_ROW_START);
        }

        public void HideComponents(ArrayList arrayUnSelectedRecords)
        {
            // The list is kept before the columns from the first data column are hidden in every
            // grid.
            this.UnSelectedRecords = arrayUnSelectedRecords;

            // REMOVE COLS FROM PASCAL
            GroupedViewUtilities.HideColumns(UnSelectedRecords, GridGroupPropsManagerHash, DATA_COL_START);
        }
        #endregion

        #endregion

        #region Private Methods
        /// <summary>
        /// This function registers the events that happen in the grid control
        /// An effort is made to externalize the events that are happening 
        /// independent of the grid properties.
        /// </summary>
        private void registerGridEvents(GridControl gridControlInstance)
        {
            // Validating and StartEditing gate and write edits; the drop-down close handler
            // commits combo choices as soon as the list closes.
            gridControlInstance.CurrentCellValidating += new CancelEventHandler(gridControlInstance_CurrentCellValidating);
            gridControlInstance.CurrentCellStartEditing += new CancelEventHandler(gridControlInstance_CurrentCellStartEditing);
            gridControlInstance.CurrentCellCloseDropDown += new PopupClosedEventHandler(gridControlInstance_CurrentCellCloseDropDown);
            // Registers the sortable header cell type under the name ColumnHeaderCell; SortCol
            // switches a row-1 header cell to this type to show the sort direction, and RowsMoved
            // switches it back.
            gridControlInstance.CellModels.Add("ColumnHeaderCell", new GridSortColumnHeaderCellModel(gridControlInstance.Model));
            gridControlInstance.CellClick += new GridCellClickEventHandler(gridControlInstance_CellClick);
            gridControlInstance.ResizingColumns += new GridResizingColumnsEventHandler(gridControlInstance_ResizingColumns);
            gridControlInstance.CurrentCellKeyDown += new KeyEventHandler(gridControlInstance_CurrentCellKeyDown);

            gridControlInstance.CurrentCellKeyPress += new System.Windows.Forms.KeyPressEventHandler(this.gridControlInstance_CurrentCellKeyPress);
            // Enables the grid's command stack, which records cell changes for undo.
            gridControlInstance.CommandStack.Enabled = true;
            // Paint draws the manager's header text over row 0 each time the grid repaints.
            gridControlInstance.Paint += new PaintEventHandler(gridControlInstance_Paint);
            gridControlInstance.KeyDown += new KeyEventHandler(gridControlInstance_KeyDown);
            // RunCycleCompleted is subscribed once per grid, so with several panels its handler
            // runs once per panel; ReconnectCompleted stays subscribed once.
            _bellatorApp.RunControllerObj.RunCycleCompleted += new EventHandler(RunControllerObj_RunCycleCompleted);
            _bellatorApp.ReconnectCompleted -= new EventHandler(_bellatorApp_ReconnectCompleted);
            _bellatorApp.ReconnectCompleted += new EventHandler(_bellatorApp_ReconnectCompleted);
            // Row moves are limited to data rows and mirrored in the row header list; column moves
            // are mirrored in the column header list.
            gridControlInstance.RowsMoving += new GridRangeMovingEventHandler(gridControlInstance_RowsMoving);
            gridControlInstance.RowsMoved += new GridRangeMovedEventHandler(gridControlInstance_RowsMoved);
            gridControlInstance.SelectionChanged += new GridSelectionChangedEventHandler(gridControlInstance_SelectionChanged);
            gridControlInstance.ColsMoving += new GridRangeMovingEventHandler(gridControlInstance_ColsMoving);
            // Paste is handled on the model so pasted values go through changePropertyValue
            // instead of the grid's default paste.
            gridControlInstance.Model.ClipboardPaste += new Syncfusion.Windows.Forms.Grid.GridCutPasteEventHandler(this.Model_ClipboardPaste);
            // An empty context menu is attached; its items are rebuilt in contMenu_Popup every
            // time it opens.
            ContextMenu contMenu = new ContextMenu();
            gridControlInstance.ContextMenu = contMenu;
            contMenu.Popup += new EventHandler(contMenu_Popup);

        }

        /// <summary>
        /// Sorts the incoming collections into their slots by item type and builds one row per site
        /// component: column 0 the component, column 1 the lookup qualifier collection, column 2 a
        /// map from qualifier ID to the lookup qualifiers with that ID. Failures are logged and
        /// give null.
        /// </summary>
        private object[,] SplitComponent(ArrayList custCollection, out int rowCount, out int colCount)
        {
            rowCount = 0;
            colCount = 0;
            // Two null placeholders are added because the ArrayList indexer can only replace
            // existing positions, not append.
            ArrayList splitCustCollection = new ArrayList(SUPPORTED_COLLECTION_COUNT);
            for (int count = 0; count < SUPPORTED_COLLECTION_COUNT; count++)
            {
                splitCustCollection.Add(null);
            }

            IEnumerator splitCustCollectionEnumerator = custCollection.GetEnumerator();
            while (splitCustCollectionEnumerator.MoveNext())
            {
                Valnoria.BusinessObjects.CustomCollection custColl = splitCustCollectionEnumerator.Current as Valnoria.BusinessObjects.CustomCollection;
                // Entries that are not custom collections are skipped, and collections of
                // unsupported item types are ignored; a later collection of the same item type
                // replaces an earlier one in its slot.
                if (custColl == null)
                    continue;

                Type itemType = custColl.ItemType;
                if (_hashCollectionIndex[itemType] != null)
                {
                    int item = (int)_hashCollectionIndex[itemType];
                    splitCustCollection[item] = custColl;
                }
            }

            object[,] objCollection = null;
            try
            {
                //Assumption top 0 elements is going to be the site component collection
                BELLATORSiteComponents objSiteComps = splitCustCollection[0] as BELLATORSiteComponents;
                // When no site component collection was supplied this line throws; the exception
                // is logged and null is returned with both counts left at zero.
                objCollection = new object[objSiteComps.Count, (_hashCollectionIndex.Count + 1)];
                //prepare all rowspans, colspans
                rowCount = objSiteComps.Count;
                colCount = (_hashCollectionIndex.Count + 1);
                BELLATORLookUpQualifiers objLookupQuals = splitCustCollection[1] as BELLATORLookUpQualifiers;
                int index = 0;

                //To create grid, a list of unique columns are needed. Hence, a mapping of lookup qualifier ids to lookupqualifiers
                //to another hashtable of site comp propertyIDs to LookupProps which have the qualifier id.
                Hashtable lookUpQualToLookUpProps = new Hashtable();
                BELLATORQualifiers qualifierCollection = new BELLATORQualifiers();

                //Traversing through all lookup qualifiers..
                foreach (BELLATORLookUpQualifier objLookUpQual in objLookupQuals)
                {
                    // Lookup qualifiers are grouped by QualifierID, skipping blank IDs. Example: A
                    // with qualifier Q1, B with Q1 and C with Q2 give Q1 -> [A, B] and Q2 -> [C].
                    string qualifierID = objLookUpQual.QualifierID;
                    if (qualifierID != null && qualifierID.Trim() != "" && !lookUpQualToLookUpProps.ContainsKey(qualifierID))
                    {                        
                        BELLATORLookUpQualifiers lookupQualifiers = new BELLATORLookUpQualifiers();
                        lookupQualifiers.Add(objLookUpQual);

                        lookUpQualToLookUpProps.Add(qualifierID, lookupQualifiers);
                        BELLATORQualifier qualifierObj = BELLATORModel.Qualifiers.getQualifierObjectForQualifierID(qualifierID);
                        qualifierCollection.Add(qualifierObj);
                    }
                    else if (qualifierID != null && qualifierID.Trim() != "")
                    {
                        BELLATORLookUpQualifiers lookupQualifiers = lookUpQualToLookUpProps[qualifierID] as BELLATORLookUpQualifiers;
                        lookupQualifiers.Add(objLookUpQual);
                    }
                }
                //After creating list of unique (lookup qualifiers, look up props with the specified qualifier ides) are found, we take each site comp 
                //and add the colleciton of lookup qualifers, and fill the handle to colleciton of site comp proeprties.

                foreach (BELLATORSiteComponent siteComp in objSiteComps)
                {
                    // Every row shares the same lookup collection and the same map object; only
                    // column 0 differs between rows.
                    objCollection[index, 0] = siteComp;
                    objCollection[index, 1] = objLookupQuals;
                    objCollection[index, 2] = lookUpQualToLookUpProps;
                    index++;
                }
            }
            catch (Exception e)
            {
                MessageLogger.Logger.LogMessage(this.GetType(), "Exception in splitting component :- " + e.Message, MessageLogger.Logger.Level.ERRORS);
            }
            return objCollection;
        }

        /// <summary>
        /// Counts rows as distinct material IDs: for each component property whose type appears
        /// among the lookup qualifiers' PropertyIDs, each group property is mapped through its
        /// lookup property to a MaterialID, and repeats are skipped. createHeaders builds one row
        /// per material in the same way.
        /// </summary>
        private int GetGridRowCount(object[,] objCollection, int iRow, int iCol)
        {
            IComponent compInstance = objCollection[iRow, iCol] as IComponent;
            int itemIndex = 0,gridRowCount = 0;
            ArrayList masterPropertyTypeList = new ArrayList();

            CustomCollection collectionLookUpProps = objCollection[iRow, 1] as CustomCollection;
            
            //Foreach collection..extract same ones and put in a unique set..
            IEnumerator collectionLookUpPropsEnumerator = collectionLookUpProps.GetEnumerator();
            while (collectionLookUpPropsEnumerator.MoveNext())
            {
                BELLATORLookUpQualifier lookupProp = collectionLookUpPropsEnumerator.Current as BELLATORLookUpQualifier;
                string propType = lookupProp.PropertyID;

                // Blank and repeated property types are dropped from the type list.
                if (propType != null && propType.Trim() != "" && !masterPropertyTypeList.Contains(propType))
                {
                    masterPropertyTypeList.Add(propType);
                }
            }

            CustomCollection propCollection = compInstance.GetProperties();
            /*
             * Take the createTreeNode of the component, with each component get the child group props.
             * Take the same propertyTypes which are defined in lookupQualifiers specified as function paramereter.
             * Create a uniq list(of lookup properties) by taking each property type only once from all the available group properties.
             */
            IEnumerator propCollectionEnumerator = propCollection.GetEnumerator();
            ArrayList lookUpMatIDCount = new ArrayList();

            while (propCollectionEnumerator.MoveNext())
            {
                IProperty propInstance = propCollectionEnumerator.Current as IProperty;
                if (!(masterPropertyTypeList.Contains(propInstance.GetPropertyType())))
                    continue;
                CustomCollection groupPropCollection = propInstance.GetGroupProperties();
                IEnumerator groupPropCollectionEnumerator = groupPropCollection.GetEnumerator();
                while (groupPropCollectionEnumerator.MoveNext())
                {
                    IProperty groupProp = groupPropCollectionEnumerator.Current as IProperty;
                    string lkuppropertyID = groupProp.GetID();
                    // The material ID is formatted with the shared culture, the same way
                    // createHeaders forms its row keys, so both count the same materials.
                    string materialID = BELLATORModel.ChildModel.LookUpProperties.getLookUpPropertyForLkupPropID(lkuppropertyID).MaterialID.ToString(Valnoria.BusinessObjects.SymConverter.Culture);
                    if (lookUpMatIDCount.Contains(materialID))
                        continue;

                    lookUpMatIDCount.Add(materialID);
                }
            }

            // Returns the last row index, not the number of data rows. Example: three distinct
            // materials give 3 + 5 - 1 = 7, so data rows are 5 to 7.
            gridRowCount = (lookUpMatIDCount.Count + DATA_ROW_START - 1);
            return gridRowCount;
        }

        /// <summary>
        /// Counts mode columns: every pair of a lookup qualifier and a component property whose
        /// type equals that qualifier's PropertyID adds one column per project mode.
        /// </summary>
        private int GetGridColCount(object[,] objCollection, int iRow, int iCol)
        {
            int localeModesCount = BELLATORModel.ProjectModes.Count;
            Hashtable uniqueLookUpQualifiers = new Hashtable();
            IComponent compInstance = objCollection[iRow, iCol] as IComponent;

            CustomCollection lookupCollection = objCollection[iRow, 1] as CustomCollection;
            int lookUpQualColCount = lookupCollection.Count;

            int gridColCount = 0;

            CustomCollection propCollection = compInstance.GetProperties();

            IEnumerator lookupCollectionEnumerator = lookupCollection.GetEnumerator();
            while (lookupCollectionEnumerator.MoveNext())
            {
                BELLATORLookUpQualifier lookUpQualifierInstance = lookupCollectionEnumerator.Current as BELLATORLookUpQualifier;
                string iPropType = lookUpQualifierInstance.PropertyID;
                
                IEnumerator propCollectionEnumerator = propCollection.GetEnumerator();
                while (propCollectionEnumerator.MoveNext())
                {
                    IProperty propInstance = propCollectionEnumerator.Current as IProperty;
                    if (iPropType == propInstance.GetPropertyType())
                    {
                        gridColCount += localeModesCount;
                    }
                }
            }

            // Returns the last column index. Example: two matching pairs and three modes give 6 +
            // 2 - 1 = 7, so data columns are 2 to 7.
            gridColCount = gridColCount + DATA_COL_START - 1;
            return gridColCount;
        }

        private void ClearHeaders(GridGroupPropertiesManager gridGroupPropsManager)
        {
            gridGroupPropsManager.RowHeader.Clear();
            gridGroupPropsManager.ColHeader.Clear();
        }

        private void ClearBindings(GridGroupPropertiesManager gridGroupPropsManager)
        {
            // Managers without a binding manager are left alone.
            if (gridGroupPropsManager.BindingManager != null)
            {
                gridGroupPropsManager.BindingManager.RemoveBinding();
            }
        }

        /// <summary>
        /// Sorts data rows after a row-1 header click and keeps the row header list in the same
        /// order, since InitializeGroupPropertyValues and every handler read that list by row
        /// position.
        /// </summary>
        private void SortCol(int col, GridControl gridControl, GridGroupPropertiesManager gridGroupPropsManager)
        {
            // An open edit is ended first so its value is committed before rows move.
            if (gridControl.CurrentCell.IsEditing)
                gridControl.CurrentCell.EndEdit();

            GridStyleInfo style = new GridStyleInfo();
            style.Tag = "";
            for (int i = 1; i <= gridControl.ColCount; i++)
                if (i != col && gridControl[HEADER_ROW + 1, i].CellType == "ColumnHeaderCell")
                {
                    gridControl[HEADER_ROW + 1, i].CellType = "Header";
                    break;
                }

            // Only one header cell shows the sort glyph: the loop above turns the first other
            // ColumnHeaderCell in row 1 back into a plain header, then this column takes the
            // sortable type.
            gridControl[HEADER_ROW + 1, col].CellType = "ColumnHeaderCell";
            ListSortDirection order = ListSortDirection.Ascending;

            // The direction toggles on the column's tag: no tag or Descending gives Ascending,
            // Ascending gives Descending. Example: first click sorts ascending, the second
            // descending, the third ascending again.
            if (gridControl[HEADER_ROW + 1, col].HasTag)
            {
                if ((ListSortDirection)gridControl[HEADER_ROW + 1, col].Tag == ListSortDirection.Ascending)
                    order = ListSortDirection.Descending;
            }

            gridControl[HEADER_ROW + 1, col].Tag = order;
            int iSortCol = UOM_ROW;
            string sortCol = null;
            // Column 1 sorts the header list by name; column 2 follows the grid rows below.
            if (col == 1)
                sortCol = "Name";
            if (col == 2)
                sortCol = "GroupPropertyType";
            if (col == 3)
                sortCol = "UOMName";
            // The shared comparer takes 0 for ascending and 1 for descending.
            int iOrder = 0;
            if (order == ListSortDirection.Ascending)
                iOrder = 0;
            
            if (order == ListSortDirection.Descending)
                iOrder = 1;

            // The comparer is the one shared through GroupedViewUtilities; its column and order
            // are set just before the header list is sorted.
            Comparer rowComparer = GroupedViewUtilities.RowComparer;
            ArrayList arrayRowHeaderCellList = gridGroupPropsManager.RowHeaderCellList;
            // Each row carries its header cell in column 0 through the grid sort.
            for (int i = 0; i < arrayRowHeaderCellList.Count; i++)
                gridControl[DATA_ROW_START + i, 0].Tag = arrayRowHeaderCellList[i];

            // Grid rows are sorted first, using the UOM row as the sort boundary, and the header
            // list is then sorted the same way. Column 2 is the first data column, whose values
            // no header cell has, so there the list is read back in the rows' new order.
            gridControl.Data.SortByColumn(col, order, iSortCol);
            gridControl.Refresh();

            rowComparer.SortColumn = sortCol;
            rowComparer.SortingOrder = iOrder;
            if (col == 2)
                for (int i = 0; i < arrayRowHeaderCellList.Count; i++)
                    arrayRowHeaderCellList[i] = gridControl[DATA_ROW_START + i, 0].Tag;
            else
                arrayRowHeaderCellList.Sort(rowComparer);
        }

        /// <summary>
        /// This function creates the base grid based on the property collection passed in to the grid control.
        /// The properties are the properties that are defined in SiteComponentPropertiesCollection
        /// </summary>
        /// <param name="gridControlInstance">GridControl whose base grid has to be created</param>
        private void createGrid(GridControl gridControlInstance, object[,] compCollection, int iRow, GridGroupPropertiesManager gridGroupPropsManager, BELLATORSearchCriteriaItemGroupPropertiesUIUOMs srchCriteriaUIUOMs)
        {
            // Builds the empty frame of one grid: header cell lists and name tables for the
            // manager, the fixed attribute and UOM labels, then createHeaders for qualifier,
            // property, UOM and mode headers plus one row per material. Value cells are not filled
            // here.
            gridControlInstance.ResetVolatileData();
            gridControlInstance.BeginUpdate();
            GroupedViewUtilities.InitializeGrid(gridControlInstance);

            ArrayList arrayRowHeaderCellList = new ArrayList();
            ArrayList arrayColHeaderCellList = new ArrayList();
            Hashtable rowHeaderNames = new Hashtable();
            Hashtable colHeaderNames = new Hashtable();
            // The manager holds the same list and table objects that createHeaders fills, so later
            // handlers see the finished headers through it.
            gridGroupPropsManager.RowHeaderCellList = arrayRowHeaderCellList;
            gridGroupPropsManager.ColHeaderCellList = arrayColHeaderCellList;
            gridGroupPropsManager.RowHeader = rowHeaderNames;
            gridGroupPropsManager.ColHeader = colHeaderNames;

            // After clearing, both tables get a key 0 entry. The row and column loops of
            // InitializeGroupPropertyValues and ValidatePropertyValues count this entry and
            // subtract one for it in their bounds.
            ClearHeaders(gridGroupPropsManager);

            // Set heading - Attributes text
            if (!(rowHeaderNames.Contains(0)))
                rowHeaderNames.Add(0, GroupPropertiesSchemes.ATTRIBUTE_HEADER_NAME);

            if (!(colHeaderNames.Contains(0)))
                colHeaderNames.Add(0, GroupPropertiesSchemes.ATTRIBUTE_HEADER_NAME);

            #region Render Headers

            try
            {
                // Column 1, rows 1 to 3, becomes one covered cell labelled as the attributes
                // header.
                gridControlInstance.CoveredRanges.Add(GridRangeInfo.Cells(COMPONENT_ROW, PROPERTIES_COL, MODES_ROW, PROPERTIES_COL));
                gridControlInstance[COMPONENT_ROW, PROPERTIES_COL].Text = GroupPropertiesSchemes.ATTRIBUTE_HEADER_NAME;
                gridControlInstance[COMPONENT_ROW, PROPERTIES_COL].BackColor = GroupPropertiesSchemes.ATTRIBUTES_BACK_COLOR;
                gridControlInstance[PROPERTIES_ROW, PROPERTIES_COL].BackColor = GroupPropertiesSchemes.ATTRIBUTES_BACK_COLOR;
                // Column 2, the PROPERTIES_ROW value used as a column index, is colored in rows 1,
                // 2 and 4 when the grid has more than one column.
                if (gridControlInstance.ColCount > 1)
                {
                    gridControlInstance[PROPERTIES_ROW, PROPERTIES_ROW].BackColor = GroupPropertiesSchemes.ATTRIBUTES_BACK_COLOR;
                    gridControlInstance[COMPONENT_ROW, PROPERTIES_ROW].BackColor = GroupPropertiesSchemes.ATTRIBUTES_BACK_COLOR;
                    gridControlInstance[UOM_ROW, PROPERTIES_ROW].BackColor = GroupPropertiesSchemes.UOM_BACK_COLOR;
                }

                // The UOM label sits in row 4, column 1, left of the UOM combos.
                gridControlInstance[UOM_ROW, PROPERTIES_COL].Text = GroupPropertiesSchemes.UOM_HEADER_NAME;
                gridControlInstance[UOM_ROW, PROPERTIES_COL].BackColor = GroupPropertiesSchemes.ATTRIBUTES_BACK_COLOR;
            }
            catch (Exception e)
            {
                MessageLogger.Logger.LogMessage(typeof(GridPlantViewController), "Exception in rendering Header row:- " + e.Message, MessageLogger.Logger.Level.ERRORS);
            }     
           
            // Set Attributes List
            //Renders Two Types of Headers
            // 1. Property Value Header
            // 2. Plant Level Component :  Attributes Header
            int gridLastRowNum = DATA_ROW_START;
            int gridLastColNum = DATA_COL_START;
            createHeaders(gridControlInstance, compCollection, iRow, gridGroupPropsManager, ref gridLastRowNum, ref gridLastColNum, srchCriteriaUIUOMs);

            #endregion

            // EndUpdate(true) repaints the grid once after all header changes.
            gridControlInstance.ResumeLayout();
            gridControlInstance.EndUpdate(true);
        }

        /// <summary>
        /// For each qualifier group from SplitComponent and each lookup qualifier in it, walks the
        /// component's properties of that qualifier's PropertyID. Each such property adds a block
        /// of one column per project mode: its name in row 2, a UOM combo in row 4, mode names in
        /// row 3 and a qualifier span in row 1. Its group properties add one row per unseen
        /// material. Header cells go into the manager's lists in column and row order.
        /// </summary>
        private void createHeaders(GridControl gridControlInstance, object[,] objCollection, int iRow, GridGroupPropertiesManager gridGroupPropsManager, ref int gridLastRowNum, ref int gridLastColNum, BELLATORSearchCriteriaItemGroupPropertiesUIUOMs srchCriteriaUIUOMs)
        {
            ArrayList arrayRowHeaderCellList = gridGroupPropsManager.RowHeaderCellList;
            ArrayList arrayColHeaderCellList = gridGroupPropsManager.ColHeaderCellList;
            Hashtable rowHeaderNames = gridGroupPropsManager.RowHeader;
            Hashtable colHeaderNames = gridGroupPropsManager.ColHeader;

            // colHeaderRow1 is the start of the open row-1 qualifier span, colHeaderRow2 the next
            // mode column to fill, and actualcolHeaderRow2 the start of the current property block
            // in rows 2 and 4.
            int colHeaderRow1 = gridLastColNum;
            int colHeaderRow2 = gridLastColNum;
            int actualcolHeaderRow2 = gridLastColNum;
            string uomUUID = "";
            string uomText = "";
            string propertyUUID = "";
            string propertyValue = "";
            int localeModesCount = BELLATORModel.ProjectModes.Count;
            string lookupPropID = "";
            
            /*
             * SITE COMPONENT - SPANNING TABLE STRUCTURE HEADER
            */

            IComponent compInstance = objCollection[iRow, 0] as IComponent;
            // The component ID is kept on the manager for the trend and record dialogs. The
            // painted header defaults to the component name and is replaced with an item count
            // once a matching property is found.
            gridGroupPropsManager.SiteComponentID = compInstance.GetID();

            /*
             * PROPERTY TYPE NAME - SPANNING TABLE STRUCTURE HEADER
             */
            gridGroupPropsManager.HeaderText = compInstance.GetName();

            // Hashtable enumeration order is not defined, so qualifier groups may come out in any
            // column order.
            Hashtable lookUpQualToLookUpProps = objCollection[iRow, 2] as Hashtable;
            IDictionaryEnumerator lookUpQualToLookUpPropsEnumerator = lookUpQualToLookUpProps.GetEnumerator();
            /*
             * Traverse through all the lookup qualifier mappings. Each mapping is a list of lookup prop   
             * to qualifier ids. The key was lookUp qualifier id.
             */
            while (lookUpQualToLookUpPropsEnumerator.MoveNext())
            {
                /*
                 * Istead of showing lookup qualifier names directly, take first lookup qualifier object
                 * and get the type of the qualifier, and dislay it as part of the header
                 */

                DictionaryEntry de = (DictionaryEntry)lookUpQualToLookUpPropsEnumerator.Current;
                string lookUpQualifierID = (String)de.Key;
                BELLATORLookUpQualifiers lookupQualsWithQualifierId = de.Value as BELLATORLookUpQualifiers;
                string qualType = "";
                // Every lookup qualifier of the group is processed in this loop, each adding its
                // own property blocks.
                IEnumerator lookupQualsWithQualifierIdCol = lookupQualsWithQualifierId.GetEnumerator();

                /*
				 * Taking first lookup qualifier object from list, to get its type
				 */
                while (lookupQualsWithQualifierIdCol.MoveNext())
                {
                    BELLATORLookUpQualifier qualTypeHeader = lookupQualsWithQualifierIdCol.Current as BELLATORLookUpQualifier;
                    string type = qualTypeHeader.PropertyID;
                    BELLATORPropertyType propType = BELLATORModel.ChildModel.PropertyTypes.getPropertyTypeForID(type);
                    qualType = propType.PropertyType;

                    // Get UOM preference and also UOM discipline UOM
                    string uomTypeID = qualTypeHeader.UOMTypeID;
                    // UIUOMID starts as the UOM of this UOM type for the app locale, modelUOMID as
                    // the one for the model's current measurement system.
                    BELLATORMeasurementSystemDefinitions measSysDefination = (BELLATORMeasurementSystemDefinitions)_bellatorApp.BELLATORDataStoreObj.GetDataStoreObject(typeof(BELLATORMeasurementSystemDefinitions));
                    string UIUOMID = measSysDefination.GetLocaleUOM(_bellatorApp.AppLocaleID, uomTypeID);
                    string modelUOMID = measSysDefination.GetLocaleUOM(BELLATORModel.MeasurementSystems.GetCurrentModelUOM().ID, uomTypeID);

                    //Now iterate through site comp properties and take all the qualifier and qualifier values and show them as part of
                    //the hierarchy.

                    CustomCollection propCollection = compInstance.GetProperties();
                    IEnumerator propCollectionEnumerator = propCollection.GetEnumerator();
                    while (propCollectionEnumerator.MoveNext())
                    {
                        IProperty groupPropInstance = propCollectionEnumerator.Current as IProperty;
                        // Only component properties of this lookup qualifier's type form columns.
                        if (groupPropInstance.GetPropertyType() != type)
                            continue;

                        CustomCollection groupPropCollection = groupPropInstance.GetGroupProperties();
                        // When several properties match, the header shows the item count of the
                        // last one processed.
                        gridGroupPropsManager.HeaderText = compInstance.GetName() + ": " + groupPropCollection.Count + " Items";

                        /*
                         * Check for empty names...same names are possible
                         */
                        IEnumerator groupPropCollectionEnumerator = groupPropCollection.GetEnumerator();
                        while (groupPropCollectionEnumerator.MoveNext())
                        {
                            IProperty lookupProp = groupPropCollectionEnumerator.Current as IProperty;
                            propertyUUID = lookupProp.GetID();
                            propertyValue = lookupProp.GetName();
                            // Rows are keyed by material ID, so group properties that share a
                            // material collapse into one row, matching the distinct count of
                            // GetGridRowCount. The name is used as the key only when the ID is
                            // null.
                            lookupPropID = BELLATORModel.ChildModel.LookUpProperties.getLookUpPropertyForLkupPropID(propertyUUID).MaterialID.ToString(Valnoria.BusinessObjects.SymConverter.Culture);
                            propertyUUID = lookupPropID;
                            if (propertyUUID == null)
                                propertyUUID = propertyValue;
                            if (propertyUUID == null && propertyValue == null)
                            {
                                // Required Error message
                                Valnoria.Utils.MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_BLANK_ERROR", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            }
                            else if (!(rowHeaderNames.Contains(propertyUUID)))
                            {
                                // A new row is added only for an unseen material, and
                                // gridLastRowNum advances only then, so a row header's list index
                                // equals its row minus DATA_ROW_START.
                                GroupRowHeaderCell groupRowHeaderCellInstance = new GroupRowHeaderCell();
                                groupRowHeaderCellInstance.Name = propertyValue;
                                // The lookup property ID is kept for the trend and record dialogs,
                                // which read it from the row headers.
                                groupRowHeaderCellInstance.LookUpPropertyID = lookupProp.GetID();
                                groupRowHeaderCellInstance.ID = propertyUUID;
                                groupRowHeaderCellInstance.GroupPropertyType = type;
                                arrayRowHeaderCellList.Add(groupRowHeaderCellInstance);

                                rowHeaderNames.Add(propertyUUID, propertyValue);
                                try
                                {
                                    gridControlInstance[gridLastRowNum, 1].Text = propertyValue;
                                    gridControlInstance[gridLastRowNum, 1].BackColor = GroupPropertiesSchemes.ATTRIBUTES_BACK_COLOR;
                                    gridControlInstance[gridLastRowNum, 1].CellTipText = propertyValue;
                                    gridControlInstance[gridLastRowNum, 1].HorizontalAlignment = GridHorizontalAlignment.Left;
                                    gridControlInstance[gridLastRowNum, 1].TextMargins.Left = 5;
                                }
                                catch (Exception e)
                                {
                                    MessageLogger.Logger.LogMessage(this.GetType(), "Exception in rendering Attribute:- " + e.Message, MessageLogger.Logger.Level.ERRORS);
                                }
                                gridLastRowNum++;
                            }
                        }

                        /*
                         * Create the row headers
                         * Foreach property type with same name create columns.
                         * Row headers would remain same..two different property type will have same row headers too
                        */
                        propertyUUID = groupPropInstance.GetID();
                        // propertyUUID, reassigned just above, and propertyValue now hold the site
                        // component property's ID and name for this column block.
                        propertyValue = groupPropInstance.GetName();
                        uomUUID = qualTypeHeader.QualifierID;
                        uomText = BELLATORModel.Qualifiers.getQualifierObjectForQualifierID(uomUUID).Name;
                        // The property name spans the block's mode columns. Example: a block at
                        // column 2 with three modes covers columns 2 to 4 of row 2.
                        gridControlInstance.CoveredRanges.Add(GridRangeInfo.Cells(PROPERTIES_ROW, actualcolHeaderRow2, PROPERTIES_ROW, (actualcolHeaderRow2 + localeModesCount - 1)));
                        gridControlInstance[PROPERTIES_ROW, actualcolHeaderRow2].Text = propertyValue;
                        gridControlInstance[PROPERTIES_ROW, actualcolHeaderRow2].BackColor = GroupPropertiesSchemes.ATTRIBUTES_BACK_COLOR;

                        /*
                        * Updating UOM Table
                        */
                        LRRUOMs uomCollection = BELLATORModel.ChildModel.GetUOMsFromUOMTypeID(uomTypeID);
                        // A saved query's user-specific UOM, found by component, qualifier and
                        // property type, replaces the locale UOM for this block.
                        if (srchCriteriaUIUOMs != null)
                        {
                            BELLATORSearchCriteriaItemGroupPropertiesUIUOM uiUomObj = srchCriteriaUIUOMs.GetUIUOMObject(compInstance.GetID(), uomUUID, type);
                            if (uiUomObj != null)
                            {
                                BELLATORSearchCriteriaUserSpecificUIUOM userSpecificUIUOMObj = _searchCriteriaUserSpecficUIUOMs.GetUIUOMObjectByPropertyID(uiUomObj.ID);
                                if (userSpecificUIUOMObj != null)
                                    UIUOMID = userSpecificUIUOMObj.UIUomID;
                            }
                        }

                        // Falls back to the model UOM when no UI UOM is known.
                        if (UIUOMID == null || UIUOMID.Trim() == "")
                            UIUOMID = modelUOMID;
                        
                        string modelUOMName = null;
                        string uiUOMName = null;
                        string saveUIUOMName = null;
                        if (modelUOMID != null && modelUOMID.Trim() != "")
                        {
                            modelUOMName = BELLATORModel.ChildModel.GetUOMNameFromID(modelUOMID);
                        }

                        if (UIUOMID != null && UIUOMID.Trim() != "")
                        {
                            uiUOMName = BELLATORModel.ChildModel.GetUOMNameFromID(UIUOMID);
                        }

                        // The combo shows the UI UOM's name when it differs from the model UOM,
                        // otherwise the model UOM's name.
                        if (UIUOMID != null && UIUOMID.Trim() != "" && UIUOMID != modelUOMID)
                            saveUIUOMName = uiUOMName;
                        else
                            saveUIUOMName = modelUOMName;


                        try
                        {
                            // The UOM row holds one covered combo per block, listing the UOMs of
                            // this type sorted by name and returning the chosen UOM's ID;
                            // changePropertyValueForUOM reads that ID.
                            gridControlInstance.CoveredRanges.Add(GridRangeInfo.Cells(UOM_ROW, actualcolHeaderRow2, UOM_ROW, (actualcolHeaderRow2 + localeModesCount - 1)));

                            gridControlInstance.Model[UOM_ROW, actualcolHeaderRow2].Text = saveUIUOMName;
                            gridControlInstance.Model[UOM_ROW, actualcolHeaderRow2].CellType = "ComboBox";
                            gridControlInstance.Model[UOM_ROW, actualcolHeaderRow2].DataSource = uomCollection;
                            uomCollection.SortColumn = "Name";
                            uomCollection.Sort();
                            gridControlInstance.Model[UOM_ROW, actualcolHeaderRow2].DisplayMember = "Name";
                            gridControlInstance.Model[UOM_ROW, actualcolHeaderRow2].ValueMember = "ID";
                            gridControlInstance.Model[UOM_ROW, actualcolHeaderRow2].BackColor = GroupPropertiesSchemes.UOM_BACK_COLOR;
                        }
                        catch (Exception e)
                        {
                            MessageLogger.Logger.LogMessage(this.GetType(), "Exception in rendering UOM:- " + e.Message, MessageLogger.Logger.Level.ERRORS);
                        }

                        actualcolHeaderRow2++;

                        /*
						 * Create Modes with mode colors, populate modes in arraylist
						 * We take already populated modes from the model which would be on for the grid.
						 * We will populate array list with GroupColHeaderCell structure for further use.
						 * Because after initializing headers, we want to populate the grid with prop values.
						 * We will lookup whole arraylist with need to update cell.
						*/
                        IEnumerator modeArrayCollectionEnumerator = BELLATORModel.ProjectModes.GetEnumerator();
                        // One column per project mode, in model order. A GroupColHeaderCell is
                        // appended for each, so a column header's list index equals its column
                        // minus DATA_COL_START.
                        while (modeArrayCollectionEnumerator.MoveNext())
                        {
                            BELLATORMode modeInstance = (BELLATORMode)modeArrayCollectionEnumerator.Current;
                            try
                            {
                                gridControlInstance[MODES_ROW, colHeaderRow2].WrapText = false;
                                gridControlInstance[MODES_ROW, colHeaderRow2].AutoSize = true;                                
                                gridControlInstance[MODES_ROW, colHeaderRow2].Text = modeInstance.ModeDisplayName;
                                gridControlInstance[MODES_ROW, colHeaderRow2].BackColor = GroupPropertiesSchemes.GetModeBackColor(modeInstance.ModeId);
                                gridControlInstance[MODES_ROW, colHeaderRow2].TextColor = GroupPropertiesSchemes.GetModeTextColor(modeInstance.ModeId);
                                gridControlInstance[MODES_ROW, colHeaderRow2].HorizontalAlignment = GridHorizontalAlignment.Center;
                                gridControlInstance[MODES_ROW, colHeaderRow2].ReadOnly = true;
                            }
                            catch (Exception e)
                            {
                                MessageLogger.Logger.LogMessage(this.GetType(), "Exception in rendering Mode:- " + e.Message, MessageLogger.Logger.Level.ERRORS);
                            }

                            GroupColHeaderCell groupRowHeaderCellInstance = new GroupColHeaderCell();
                            groupRowHeaderCellInstance.ID = compInstance.GetID();
                            groupRowHeaderCellInstance.LookUpQualifierID = qualTypeHeader.LookUpQualifierID;
                            groupRowHeaderCellInstance.PropertyID = propertyUUID;

                            // Set from property type collection
                            groupRowHeaderCellInstance.PropertyType = type;
                            groupRowHeaderCellInstance.ModeID = modeInstance.ModeId;
                            groupRowHeaderCellInstance.QualifierID = uomUUID;
                            // Every mode column of the block carries the block's UI UOM; a later
                            // combo change updates all of them together.
                            groupRowHeaderCellInstance.UIUOMId = UIUOMID;
                            groupRowHeaderCellInstance.UOMTypeID = uomTypeID;

                            arrayColHeaderCellList.Add(groupRowHeaderCellInstance);
                            colHeaderRow2++;
                        }

                        // The next block starts right after this block's mode columns.
                        actualcolHeaderRow2 = colHeaderRow2;
                        BELLATORQualifier qualObj = BELLATORModel.Qualifiers.getQualifierObjectForQualifierID(uomUUID);
                        // The key joins type, qualifier and property name, so each
                        // qualifier/property pair gets its own row-1 span. Example: block columns
                        // 2 to 4 span row 1 from 2 to 4 and move colHeaderRow1 to 5. A repeated
                        // key draws no span and leaves colHeaderRow1 unchanged.
                        string colHearderText = "(" + qualType + ")" + qualObj.Name + "/" + propertyValue;
                        if (!(colHeaderNames.Contains(colHearderText)))
                        {
                            colHeaderNames.Add(colHearderText, uomText);
                            try
                            {
                                gridControlInstance.CoveredRanges.Add(GridRangeInfo.Cells(COMPONENT_ROW, colHeaderRow1, COMPONENT_ROW, (colHeaderRow2 - 1)));
                                gridControlInstance[COMPONENT_ROW, colHeaderRow1].Text = "(" + qualType + ")" + uomText;
                                gridControlInstance[COMPONENT_ROW, colHeaderRow1].BackColor = GroupPropertiesSchemes.COMPONENT_BACK_COLOR;
                                gridControlInstance[COMPONENT_ROW, colHeaderRow1].HorizontalAlignment = GridHorizontalAlignment.Left;
                            }
                            catch (Exception e)
                            {
                                MessageLogger.Logger.LogMessage(this.GetType(), "Exception in rendering LookUp Qualifier:- " + e.Message, MessageLogger.Logger.Level.ERRORS);
                            }
                            colHeaderRow1 = colHeaderRow2;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fills every data cell from the model: the row header gives the material; the column
        /// header gives the site component property, qualifier, mode and UI UOM. The matching
        /// qualifier value is bound to the cell text, converted to the column UOM, formatted and
        /// colored. Cells without a value turn grey. Called after load, sorts, row and column
        /// moves, UOM changes and reconnects.
        /// </summary>
        private void InitializeGroupPropertyValues(GridControl gridControlInstance, GridGroupPropertiesManager gridGroupPropsManager)
        {
            int localeModesCount = BELLATORModel.ProjectModes.Count;
            ArrayList arrayRowHeaderCellList = gridGroupPropsManager.RowHeaderCellList;
            ArrayList arrayColHeaderCellList = gridGroupPropsManager.ColHeaderCellList;
            Hashtable rowHeaderNames = gridGroupPropsManager.RowHeader;
            Hashtable colHeaderNames = gridGroupPropsManager.ColHeader;
            // Old bindings and cell addresses are cleared first so a rerun after a sort or move
            // does not leave values bound to cells that now show another row.
            ClearBindings(gridGroupPropsManager);
            gridGroupPropsManager.PropValueCellAddress.Clear();

            // Loop through Rows
            for (int gridRowLoop = DATA_ROW_START; gridRowLoop < (rowHeaderNames.Count + DATA_ROW_START - 1); gridRowLoop++)
            {
                // Loop through columns
                int gridColNumber = DATA_COL_START;
                // Bounds count the key 0 entries. Example: four materials make a row table of
                // five, so rows run 5 to 8; two column keys plus key 0 and three modes give endCol
                // (3 - 1) * 3 + 2 = 8, so columns run 2 to 7.
                int endCol = (((colHeaderNames.Count - DATA_COL_START + 1) * localeModesCount) + DATA_COL_START);
                while (gridColNumber < endCol)
                {
                    try
                    {
                        GroupRowHeaderCell groupRowHeaderCellInstance = (GroupRowHeaderCell)arrayRowHeaderCellList[(gridRowLoop - DATA_ROW_START)];
                        string headerLookUpMaterialID = groupRowHeaderCellInstance.ID;
                        GroupColHeaderCell groupColHeaderCellInstance = (GroupColHeaderCell)arrayColHeaderCellList[(gridColNumber - DATA_COL_START)];
                        string headerModeID = groupColHeaderCellInstance.ModeID;
                        string headerPropID = groupColHeaderCellInstance.ID;
                        string siteCompPropID = groupColHeaderCellInstance.PropertyID;
                        string headerQualifierID = groupColHeaderCellInstance.QualifierID;
                        string headerUIUOM = groupColHeaderCellInstance.UIUOMId;
                        string propType = "";
                        // Values of an EVV UOM type that is not in ConstantEVVs get an exclusive
                        // combo listing that type's EVVs by their EVV text.
                        object propertyObj = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(siteCompPropID);
                        if (propertyObj != null)
                        {
                            IProperty propInstance = propertyObj as IProperty;
                            propType = propInstance.GetPropertyType();
                            string prop = propInstance.GetUOMType();
                            if (prop != null && prop.Trim() != "")
                            {
                                LRRUOMType uomP = BELLATORModel.ChildModel.UomTypes.GetUOMTypeObjectFromID(prop);
                                if (uomP != null)
                                {
                                    if (uomP.IsEVV == true)
                                    {
                                        if (BELLATORModel.ChildModel.ConstantEVVs.ContainsKey(prop) == false)
                                        {
                                            LRREVVs uomCollection = BELLATORModel.ChildModel.GetEVVsFromUOMTypeID(prop);
                                            gridControlInstance.Model[gridRowLoop, gridColNumber].CellType = "ComboBox";
                                            gridControlInstance.Model[gridRowLoop, gridColNumber].DataSource = uomCollection;
                                            gridControlInstance.Model[gridRowLoop, gridColNumber].DisplayMember = "EVV";
                                            gridControlInstance.Model[gridRowLoop, gridColNumber].ValueMember = "EVV";
                                            gridControlInstance.Model[gridRowLoop, gridColNumber].DropDownStyle = GridDropDownStyle.Exclusive;
                                        }
                                    }
                                }
                            }
                        }

                        // No lookup property for this material and property type means there is no
                        // value: the cell is greyed. The continue skips the increment at the end
                        // of the loop, so the column is advanced here.
                        BELLATORLookUpProperty lookUpPropertiesObj = BELLATORModel.LookUpProperties.GetLkUpPropByMaterialIDAndPropType(headerLookUpMaterialID, propType);
                        if (lookUpPropertiesObj == null)
                        {
                            gridControlInstance.Model[gridRowLoop, gridColNumber].BackColor = Color.LightGray;
                            gridControlInstance.Model[gridRowLoop, gridColNumber].TextColor = Color.Black;
                            gridColNumber = gridColNumber + 1;
                            continue;
                        }
                        string lookUpPropertyID = BELLATORModel.LookUpProperties.GetLkUpPropByMaterialIDAndPropType(headerLookUpMaterialID, propType).LookUpPropertiesID;

                        string siteCompGroupPropID = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteGroupPropID(siteCompPropID, lookUpPropertyID);
                        // The value is found by group property, lookup property, qualifier and
                        // mode.
                        object siteGroupPropObj = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetQualifierValueObjectForPropertyMode(siteCompGroupPropID, lookUpPropertyID, headerQualifierID, headerModeID);
                        if (siteGroupPropObj != null)
                        {
                            IPropertyValue siteGroupProperty = siteGroupPropObj as IPropertyValue;

                            GridStyleInfo gsInfo = gridControlInstance.Model[gridRowLoop, gridColNumber];
                            // The binding keeps the cell in step with later model changes, and the
                            // address map records where each value ID is shown.
                            gridGroupPropsManager.BindingManager.AddBinding(siteGroupPropObj, "PropertyValue", gsInfo, "Text");
                            gridGroupPropsManager.PropValueCellAddress.Add(siteGroupProperty.GetID(), new GridCellAddress(gridRowLoop, gridColNumber));

                            siteGroupProperty.ForeColorChanged += new EventHandler(gridGroupPropsManager.ForeColorChangedHandler);
                            siteGroupProperty.BackColorChanged += new EventHandler(gridGroupPropsManager.BackColorChangedHandler);

                            string propertyValue = siteGroupProperty.GetPropertyValue();
                            string actualPropertyVal = siteGroupProperty.GetActualPropertyValue();
                            string siteCompUIUOMID = siteGroupProperty.GetUOMID();
                            // The stored value is converted from its own UOM when the column shows
                            // another one.
                            if (headerUIUOM != null && headerUIUOM.Trim() != "" && headerUIUOM != siteCompUIUOMID)
                            {
                                propertyValue = siteGroupProperty.GetPropertyValueForUOM(siteCompUIUOMID, headerUIUOM, propertyValue);
                                actualPropertyVal = siteGroupProperty.GetPropertyValueForUOM(siteCompUIUOMID, headerUIUOM, actualPropertyVal);
                            }

                            string propDataType = siteGroupProperty.GetDataType();
                            // A blank data type is treated as a number and formatted for display.
                            if (propDataType == null || propDataType.Trim() == "")
                            {
                                propertyValue = Valnoria.LightRidge.PEAdvisor.GridUtilities.Utilities.FormatNumber(propertyValue, _bellatorApp);
                            }

                            gridControlInstance.Model[gridRowLoop, gridColNumber].Text = propertyValue;

                            gridControlInstance.Model[gridRowLoop, gridColNumber].HorizontalAlignment = GridHorizontalAlignment.Right;
                            gridControlInstance.Model[gridRowLoop, gridColNumber].AutoSize = true;
                            gridControlInstance.Model[gridRowLoop, gridColNumber].Trimming = StringTrimming.EllipsisCharacter;
                            SetColor(siteGroupProperty, gridControlInstance.Model[gridRowLoop, gridColNumber]);
                            SetCellToolTipText(siteGroupProperty, gsInfo, headerUIUOM);
                        }
                        else
                        {
                            gridControlInstance.Model[gridRowLoop, gridColNumber].BackColor = Color.LightGray;
                            gridControlInstance.Model[gridRowLoop, gridColNumber].TextColor = Color.Black;
                        }
                    }
                    catch (Exception e)
                    {
                        // A failure on one cell is logged and the loop moves on to the next
                        // column.
                        MessageLogger.Logger.LogMessage(this.GetType(), "Exception in rendering Group Property Value:- " + e.Message, MessageLogger.Logger.Level.ERRORS);
                    }
                    gridColNumber = gridColNumber + 1;
                }
            }
        }

        /// <summary>
        /// Walks the same cells and bounds as InitializeGroupPropertyValues, asks each existing
        /// value to revalidate itself and reapplies its colors; text and bindings are left as they
        /// are.
        /// </summary>
        private void ValidatePropertyValues(GridControl gridControl, GridGroupPropertiesManager gridControlManager)
        {
            gridControl.BeginUpdate();
            int localeModesCount = BELLATORModel.ProjectModes.Count;
            ArrayList arrayRowHeaderCellList = gridControlManager.RowHeaderCellList;
            ArrayList arrayColHeaderCellList = gridControlManager.ColHeaderCellList;
            Hashtable rowHeaderNames = gridControlManager.RowHeader;
            Hashtable colHeaderNames = gridControlManager.ColHeader;

            // Loop through Rows
            for (int gridRowLoop = DATA_ROW_START; gridRowLoop < (rowHeaderNames.Count + DATA_ROW_START - 1); gridRowLoop++)
            {
                // Loop through columns
                int gridColNumber = DATA_COL_START;
                // Same column bound as InitializeGroupPropertyValues, counting the key 0 entry.
                int endCol = (((colHeaderNames.Count - DATA_COL_START + 1) * localeModesCount) + DATA_COL_START);
                for ( ; gridColNumber < endCol; gridColNumber++)
                {
                    try
                    {
                        GroupRowHeaderCell groupRowHeaderCellInstance = (GroupRowHeaderCell)arrayRowHeaderCellList[(gridRowLoop - DATA_ROW_START)];
                        string headerLookUpMaterialID = groupRowHeaderCellInstance.ID;
                        GroupColHeaderCell groupColHeaderCellInstance = (GroupColHeaderCell)arrayColHeaderCellList[(gridColNumber - DATA_COL_START)];
                        string headerModeID = groupColHeaderCellInstance.ModeID;
                        string headerPropID = groupColHeaderCellInstance.ID;
                        string siteCompPropID = groupColHeaderCellInstance.PropertyID;
                        string headerQualifierID = groupColHeaderCellInstance.QualifierID;
                        string propType = "";
                        object propertyObj = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(siteCompPropID);
                        if (propertyObj != null)
                        {
                            IProperty propInstance = propertyObj as IProperty;
                            propType = propInstance.GetPropertyType();
                        }
                        BELLATORLookUpProperty lookUpPropertiesObj = BELLATORModel.LookUpProperties.GetLkUpPropByMaterialIDAndPropType(headerLookUpMaterialID, propType);
                        if (lookUpPropertiesObj == null)
                        {
                            // In this for loop continue still advances the column.
                            continue;
                        }
                        string lookUpPropertyID = BELLATORModel.LookUpProperties.GetLkUpPropByMaterialIDAndPropType(headerLookUpMaterialID, propType).LookUpPropertiesID;

                        string siteCompGroupPropID = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteGroupPropID(siteCompPropID, lookUpPropertyID);
                        object siteGroupPropObj = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetQualifierValueObjectForPropertyMode(siteCompGroupPropID, lookUpPropertyID, headerQualifierID, headerModeID);
                        if (siteGroupPropObj != null)
                        {
                            IPropertyValue siteGroupProperty = siteGroupPropObj as IPropertyValue;
                            siteGroupProperty.Validate();
                            SetColor(siteGroupProperty, gridControl.Model[gridRowLoop, gridColNumber]);
                        }
                    }
                    catch (Exception e)
                    {
                        MessageLogger.Logger.LogMessage(typeof(GridQualifierViewController), "Exception in rendering Group Property value:- " + e.Message, MessageLogger.Logger.Level.ERRORS);
                    }
                }
            }
            gridControl.EndUpdate(true);
        }

        /// <summary>
        /// Builds a cell's tip from the value converted to the column UOM. An overridden value
        /// shows its pre-override and post-override values on two lines, and a history tag line is
        /// added only for mode-1 values. Example: an overridden mode-1 value with a tag shows three
        /// lines.
        /// </summary>
        private void SetCellToolTipText(IPropertyValue iPropValue, GridStyleInfo gsInfo, string uiUOMID)
        {
            gsInfo.CellTipText = null;
            string propUOMID = iPropValue.GetUOMID();
            string propCurValue = iPropValue.GetActualPropertyValue();
            string histTagUID = ((BELLATORSiteGroupPropertyQualifierValue)iPropValue).HistTagID;
            string histTag = null;
            // The history tag is looked up only for a non-empty tag ID; the cast above requires
            // the value to be a qualifier value object.
            histTag = (histTagUID == null || histTagUID == "") ? null : BELLATORModel.HistDatas.GetHistDataFromHistTagUID(histTagUID).HistTag;
            if (uiUOMID != null && uiUOMID.Trim() != "" && uiUOMID != propUOMID)
            {
                propCurValue = iPropValue.GetPropertyValueForUOM(propUOMID, uiUOMID, propCurValue);
            }
            string curValue = propCurValue;
            gsInfo.CellTipText = curValue;
            // Without an override the tip stays the plain converted value unless a mode-1 history
            // tag line is appended.
            if (iPropValue.GetOverrideState() == true)
            {
                string overridedValueBeforeOverride = iPropValue.GetActualOverridedValue();
                
                if (uiUOMID != null && uiUOMID.Trim() != "" && uiUOMID != propUOMID)
                {
                    overridedValueBeforeOverride = iPropValue.GetPropertyValueForUOM(propUOMID, uiUOMID, overridedValueBeforeOverride);
                }

                string propDataType = iPropValue.GetDataType();

                curValue = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_PREOVERRIDEVALUE") + ":" + overridedValueBeforeOverride + "\n" + HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_POSTOVERRIDEVALUE") + ":" + curValue;
                if (string.IsNullOrEmpty(histTag))
                {
                    gsInfo.CellTipText = curValue;
                }
                else
                {
                    // Show Hist Tag for mode 1
                    if (iPropValue.GetModeID() == "1")
                    {
                        gsInfo.CellTipText = curValue + "\n" + HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_HISTTAG") + ":" + histTag;
                    }
                    else
                        gsInfo.CellTipText = curValue;
                }
            }
            else
            {
                string propDataType = iPropValue.GetDataType();

                if (!string.IsNullOrEmpty(histTag) && iPropValue.GetModeID() == "1")
                {
                    gsInfo.CellTipText = curValue + "\n" + HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_HISTTAG") + ":" + histTag;
                }
            }
        }

        /// <summary>
        /// Turns a data cell into its model value: the row header's material ID and the column
        /// header's property, qualifier and mode select the qualifier value. Cells above or left of
        /// the data area give a negative list index and throw, so callers check the position first.
        /// When no lookup property matches, an empty lookup ID is passed on.
        /// </summary>
        private object GetGroupPropertyValueObject(GridGroupPropertiesManager gridControlManager, Int32 iRow, Int32 iCol)
        {
            ArrayList arrayRowHeaderCellList = gridControlManager.RowHeaderCellList;
            ArrayList arrayColHeaderCellList = gridControlManager.ColHeaderCellList;

            GroupRowHeaderCell groupRowHeaderCellInstance = (GroupRowHeaderCell)arrayRowHeaderCellList[(iRow - DATA_ROW_START)];
            string headerLookUpMaterialID = groupRowHeaderCellInstance.ID;
            GroupColHeaderCell groupColHeaderCellInstance = (GroupColHeaderCell)arrayColHeaderCellList[(iCol - DATA_COL_START)];
            string headerModeID = groupColHeaderCellInstance.ModeID;
            string headerPropID = groupColHeaderCellInstance.ID;
            string siteCompPropID = groupColHeaderCellInstance.PropertyID;
            string headerQualifierID = groupColHeaderCellInstance.QualifierID;

            BELLATORSiteComponentProperty siteCompPropMapObj = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(siteCompPropID);
            string siteCompPropType = siteCompPropMapObj.Type;

            BELLATORLookUpProperty lookUpPropertiesObj = BELLATORModel.LookUpProperties.GetLkUpPropByMaterialIDAndPropType(headerLookUpMaterialID, siteCompPropType);
            string lookUpPropertyID = "";
            if (lookUpPropertiesObj != null)
            {
                lookUpPropertyID = BELLATORModel.LookUpProperties.GetLkUpPropByMaterialIDAndPropType(headerLookUpMaterialID, siteCompPropType).LookUpPropertiesID;
            }
            string siteCompGroupPropID = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteGroupPropID(siteCompPropID, lookUpPropertyID);
            return BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetQualifierValueObjectForPropertyMode(siteCompGroupPropID, lookUpPropertyID, headerQualifierID, headerModeID);
        }

        /// <summary>
        /// Reads the value from the cell editor.
        /// </summary>
        private bool changePropertyValue(GridControl gridControl, GridGroupPropertiesManager gridControlManager, int iRow, int iCol)
        {
            return changePropertyValue(gridControl, gridControlManager, iRow, iCol, null);
        }

        /// <summary>
        /// Writes an edited or pasted value to the model. The text is converted from culture format
        /// and from the column's UOM to the value's own UOM. Nothing changes when the value does
        /// not support override or is equal to the current value. Returns false when the value
        /// does not fit the data type.
        /// </summary>
        private bool changePropertyValue(GridControl gridControl, GridGroupPropertiesManager gridControlManager, int iRow, int iCol, string currentCellValue)
        {
            string controlValue = gridControl.CurrentCell.Renderer.ControlText;
            // Pasted text takes the place of the editor text.
            if (currentCellValue != null)
                controlValue = currentCellValue;
            controlValue = Valnoria.LightRidge.PEAdvisor.GridUtilities.Utilities.ConvertCultureSpecficToPlainString(controlValue, _bellatorApp);

            ArrayList arrayRowHeaderCellList = gridControlManager.RowHeaderCellList;
            ArrayList arrayColHeaderCellList = gridControlManager.ColHeaderCellList;

            GroupRowHeaderCell groupRowHeaderCellInstance = (GroupRowHeaderCell)arrayRowHeaderCellList[(iRow - DATA_ROW_START)];
            string headerLookUpMaterialID = groupRowHeaderCellInstance.ID;
            GroupColHeaderCell groupColHeaderCellInstance = (GroupColHeaderCell)arrayColHeaderCellList[(iCol - DATA_COL_START)];
            string headerModeID = groupColHeaderCellInstance.ModeID;
            string siteCompPropID = groupColHeaderCellInstance.PropertyID;
            string headerQualifierID = groupColHeaderCellInstance.QualifierID;

            BELLATORSiteComponentProperty siteCompPropMapObj = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(siteCompPropID);
            string siteCompPropType = siteCompPropMapObj.Type;

            BELLATORLookUpProperty lookUpPropertiesObj = BELLATORModel.LookUpProperties.GetLkUpPropByMaterialIDAndPropType(headerLookUpMaterialID, siteCompPropType);
            string lookUpPropertyID = "";
            if (lookUpPropertiesObj != null)
            {
                lookUpPropertyID = BELLATORModel.LookUpProperties.GetLkUpPropByMaterialIDAndPropType(headerLookUpMaterialID, siteCompPropType).LookUpPropertiesID;
            }
            string siteCompGroupPropID = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteGroupPropID(siteCompPropID, lookUpPropertyID);
            object siteGroupPropObj = GetGroupPropertyValueObject(gridControlManager, iRow, iCol);
            if (siteGroupPropObj != null)
            {
                IPropertyValue iPropValue = siteGroupPropObj as IPropertyValue;
                // A value that fails its data type check returns false; the validating handler
                // then resets the editor and cancels.
                if (!inputOutputValidation(iPropValue, controlValue))
                    return false;
                string formatType = groupRowHeaderCellInstance.GroupPropertyType;

                BELLATORLookUpQualifier lkUp = BELLATORModel.LookUpQualifiers.GetLookUpQualifierForPropTypeAndQualifierID(headerQualifierID, formatType);
                string uomID = null;
                uomID = iPropValue.GetUOMID();
                string columnUIUOMID = groupColHeaderCellInstance.UIUOMId;
                // The typed text is in the column's UOM and is converted to the value's own UOM
                // before it is compared and stored.
                string controlValueInUIUOM = iPropValue.GetPropertyValueForUOM(columnUIUOMID, uomID, controlValue);
                if (iPropValue.SupportsOverride() && iPropValue.GetPropertyValue() != controlValueInUIUOM)
                {
                    // SetOverrideState decides from the new value whether it is an override. When
                    // the state flips, mode 1 swaps its group bindings and other modes remove
                    // cascaded bindings; both store the current actual value through
                    // SetOverrideValue before the new value is written.
                    bool prevOverrideState = iPropValue.GetOverrideState();
                    iPropValue.SetOverrideState(controlValueInUIUOM);
                    bool newOverrideState = iPropValue.GetOverrideState();

                    if (prevOverrideState != newOverrideState)
                    {
                        // Handle binding if site comp prop value is override
                        if (headerModeID == "1")
                        {
                            _bellatorApp.SwapGroupPropBindings(siteGroupPropObj, true);
                            iPropValue.SetOverrideValue(iPropValue.GetActualPropertyValue());
                        }

                        if (headerModeID != "1")
                        {
                            _bellatorApp.RemoveCascadedBindings(siteGroupPropObj, siteCompGroupPropID, lookUpPropertyID, headerQualifierID, true);

                            iPropValue.SetOverrideValue(iPropValue.GetActualPropertyValue());
                        }
                    }
                    // The new value is written, then the override record and the tip text are
                    // brought in line with it.
                    iPropValue.SetPropertyValue(controlValueInUIUOM);
                    PopulateGroupOverrides(iPropValue, siteCompGroupPropID, headerQualifierID);
                    SetCellToolTipText(iPropValue, gridControl.Model[iRow, iCol], columnUIUOMID);
                }
            }
            return true;
        }

        /// <summary>
        /// Used by the Delete key: the same steps as changePropertyValue with an empty value and no
        /// data type check, so an editable value is cleared and its override record and tip
        /// updated. Returns true in every case.
        /// </summary>
        private bool cascadeChangesToPropValues(GridControl gridControl, GridGroupPropertiesManager gridControlManager, int iRow, int iCol)
        {
            string controlValue = "";

            ArrayList arrayRowHeaderCellList = gridControlManager.RowHeaderCellList;
            ArrayList arrayColHeaderCellList = gridControlManager.ColHeaderCellList;

            GroupRowHeaderCell groupRowHeaderCellInstance = (GroupRowHeaderCell)arrayRowHeaderCellList[(iRow - DATA_ROW_START)];
            string headerLookUpMaterialID = groupRowHeaderCellInstance.ID;
            GroupColHeaderCell groupColHeaderCellInstance = (GroupColHeaderCell)arrayColHeaderCellList[(iCol - DATA_COL_START)];
            string headerModeID = groupColHeaderCellInstance.ModeID;
            string siteCompPropID = groupColHeaderCellInstance.PropertyID;
            string headerQualifierID = groupColHeaderCellInstance.QualifierID;

            BELLATORSiteComponentProperty siteCompPropMapObj = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(siteCompPropID);
            string siteCompPropType = siteCompPropMapObj.Type;

            BELLATORLookUpProperty lookUpPropertiesObj = BELLATORModel.LookUpProperties.GetLkUpPropByMaterialIDAndPropType(headerLookUpMaterialID, siteCompPropType);
            string lookUpPropertyID = "";
            if (lookUpPropertiesObj != null)
            {
                lookUpPropertyID = BELLATORModel.LookUpProperties.GetLkUpPropByMaterialIDAndPropType(headerLookUpMaterialID, siteCompPropType).LookUpPropertiesID;
            }
            string siteCompGroupPropID = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteGroupPropID(siteCompPropID, lookUpPropertyID);
            object siteGroupPropObj = GetGroupPropertyValueObject(gridControlManager, iRow, iCol);
            if (siteGroupPropObj != null)
            {
                IPropertyValue iPropValue = siteGroupPropObj as IPropertyValue;
                string formatType = groupRowHeaderCellInstance.GroupPropertyType;
                string uomID = null;

                BELLATORLookUpQualifier lkUp = BELLATORModel.LookUpQualifiers.GetLookUpQualifierForPropTypeAndQualifierID(headerQualifierID, formatType);
                uomID = iPropValue.GetUOMID();
                string columnUIUOMID = groupColHeaderCellInstance.UIUOMId;
                // The empty text, converted to the value's UOM, is compared with the stored value;
                // an already empty value is left unchanged.
                string controlValueInUIUOM = iPropValue.GetPropertyValueForUOM(columnUIUOMID, uomID, controlValue);
                if (iPropValue.SupportsOverride() && iPropValue.GetPropertyValue() != controlValueInUIUOM)
                {
                    bool prevOverrideState = iPropValue.GetOverrideState();
                    iPropValue.SetOverrideState(controlValueInUIUOM);
                    bool newOverrideState = iPropValue.GetOverrideState();

                    if (prevOverrideState != newOverrideState)
                    {
                        // Handle binding if site comp prop value is override
                        if (headerModeID == "1")
                        {
                            _bellatorApp.SwapGroupPropBindings(siteGroupPropObj, true);
                            iPropValue.SetOverrideValue(iPropValue.GetActualPropertyValue());
                        }

                        if (headerModeID != "1")
                        {
                            _bellatorApp.RemoveCascadedBindings(siteGroupPropObj, siteCompGroupPropID, lookUpPropertyID, headerQualifierID, true);
                            iPropValue.SetOverrideValue(iPropValue.GetActualPropertyValue());
                        }
                    }
                    iPropValue.SetPropertyValue(controlValueInUIUOM);
                    PopulateGroupOverrides(iPropValue, siteCompGroupPropID, headerQualifierID);
                    SetCellToolTipText(iPropValue, gridControl.Model[iRow, iCol], columnUIUOMID);
                }
            }
            return true;
        }

        /// <summary>
        /// Applies a UOM combo choice to the whole property block: the covered range of the UOM
        /// cell gives the block's columns, and for every data row each column header takes the
        /// chosen UOM ID while the cell text is recomputed from the value's own UOM.
        /// </summary>
        private void changePropertyValueForUOM(GridControl gridControl, GridGroupPropertiesManager gridControlManager, int iRow, int iCol)
        {
            ArrayList arrayRowHeaderCellList = gridControlManager.RowHeaderCellList;
            ArrayList arrayColHeaderCellList = gridControlManager.ColHeaderCellList;

            // The combo's value is the chosen UOM's ID, per the ValueMember set in createHeaders;
            // no value becomes an empty string.
            string controlValue = ((gridControl.CurrentCell.Renderer.ControlValue) == null) ? "" : (gridControl.CurrentCell.Renderer.ControlValue).ToString();

            GridRangeInfo curCell = gridControl.CoveredRanges.FindRange(iRow, iCol);
            // A UOM cell outside any covered range changes nothing.
            if (curCell != GridRangeInfo.Empty)
            {
                int Left = curCell.Left;
                int Right = curCell.Right;
                for (int gridColNumber = Left; gridColNumber <= Right; gridColNumber++)
                {
                    // Rows run to RowCount inclusive, which matches the number of row headers
                    // createHeaders built.
                    for (int iRowLoop = DATA_ROW_START; iRowLoop <= gridControl.RowCount; iRowLoop++)
                    {
                        GroupRowHeaderCell groupRowHeaderCellInstance = (GroupRowHeaderCell)arrayRowHeaderCellList[(iRowLoop - DATA_ROW_START)];
                        string formatType = groupRowHeaderCellInstance.GroupPropertyType;

                        GroupColHeaderCell groupColHeaderCellInstance = (GroupColHeaderCell)arrayColHeaderCellList[(gridColNumber - DATA_COL_START)];
                        string headerQualifierID = groupColHeaderCellInstance.QualifierID;
                        groupColHeaderCellInstance.UIUOMId = controlValue;

                        object siteGroupPropObj = GetGroupPropertyValueObject(gridControlManager, iRowLoop, gridColNumber);
                        if (siteGroupPropObj != null)
                        {
                            IPropertyValue iPropValue = siteGroupPropObj as IPropertyValue;

                            string sourceUIUOMID = iPropValue.GetUOMID();
                            string propValue = iPropValue.GetPropertyValue();
                            propValue = iPropValue.GetPropertyValueForUOM(sourceUIUOMID, controlValue, propValue);
                            
                            string propDataType = iPropValue.GetDataType();
                            if (propDataType == null || propDataType.Trim() == "")
                            {
                                propValue = Valnoria.LightRidge.PEAdvisor.GridUtilities.Utilities.FormatNumber(propValue, _bellatorApp);
                            }

                            gridControl.Model[iRowLoop, gridColNumber].Text = propValue;
                            SetCellToolTipText(iPropValue, gridControl.Model[iRowLoop, gridColNumber], controlValue);

                            // Passes the value and the new UOM ID to the UI manager's trend check.
                            _bellatorApp.LRRUIManagerObj.CheckTrendUOMChanged(iPropValue, controlValue);
                        }
                    }
                }
            }
        }
                       
        /// <summary>
        /// Null values and values with no data type pass. Otherwise the validator checks the text;
        /// an error shows its message and returns false.
        /// </summary>
        private bool inputOutputValidation(IPropertyValue iPropValue, string newVal)
        {
            if (iPropValue != null)
            {
                if (iPropValue.GetDataType() != null && iPropValue.GetDataType().Trim() != "")
                {
                    ErrorInfo errInfo = Valnoria.Utils.Validator.Validator.validateDataType(iPropValue.GetDataType(), newVal);
                    if (errInfo.ErrorStatus)
                    {
                        string[] msg = new string[1];
                        msg[0] = errInfo.ErrorMsg;
                        Valnoria.Utils.MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_ERR_INFO", "SID_LABEL", msg, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Keeps the model's group override list in step with one value: when overridden, any
        /// existing record for the value ID is replaced by a new one; when not, an existing record
        /// is removed and the confidence handler detached.
        /// </summary>
        private void PopulateGroupOverrides(IPropertyValue iPropValue, string groupPropID, string qualifierID)
        {
            BELLATORGroupOverride groupOverrideObj = BELLATORModel.ChildModel.GroupOverrides.GetOverrideObjectByValueID(iPropValue.GetID());

            if (iPropValue.GetOverrideState() == true)
            {
                if(groupOverrideObj != null)
                {
                    ((Valnoria.BusinessObjects.CustomCollection)BELLATORModel.ChildModel.GroupOverrides).Remove(groupOverrideObj);
                }

                BELLATORGroupOverride updGroupOverride = new BELLATORGroupOverride();

                // The group property leads to its site component property, which gives the
                // component ID.
                string siteCompPropID = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteCompGroupPropFromID(groupPropID).SiteComponentPropID;
                string siteCompID = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(siteCompPropID).ComponentID;
                string modeID = iPropValue.GetModeID();
                updGroupOverride.ModeID = modeID;
                updGroupOverride.SiteComponentPropertyID = siteCompPropID;
                updGroupOverride.SiteComponentID = siteCompID;
                updGroupOverride.PreOverrideValue = iPropValue.GetActualOverridedValue();
                updGroupOverride.PostOverrideValue = iPropValue.GetActualPropertyValue();
                updGroupOverride.UOM = iPropValue.GetUOMID();
                updGroupOverride.GroupPropertyID = groupPropID;
                updGroupOverride.SiteGroupPropertyQualifierValueID = iPropValue.GetID();
                updGroupOverride.QualifierID = qualifierID;

                string dataConfidenceLevelID = null;
                // Confidence defaults to 3 for modes 1 and 2 and to 1 for every other mode.
                if (modeID == "1" || modeID == "2")
                {
                    dataConfidenceLevelID = "3";
                }
                else
                {
                    dataConfidenceLevelID = "1";
                }
                updGroupOverride.DataConfidenceLevelID = dataConfidenceLevelID;

                ((Valnoria.BusinessObjects.CustomCollection)BELLATORModel.ChildModel.GroupOverrides).Add(updGroupOverride);
                // The handler copies later confidence changes of this value into its override
                // record.
                iPropValue.DataConfidenceValueChanged += new EventHandler(iPropValue_DataConfidenceValueChanged);
                iPropValue.SetDataConfidenceLevelID(dataConfidenceLevelID);
            }
            else
            {
                if (groupOverrideObj != null)
                {
                    iPropValue.DataConfidenceValueChanged -= new EventHandler(iPropValue_DataConfidenceValueChanged);
                    ((Valnoria.BusinessObjects.CustomCollection)BELLATORModel.ChildModel.GroupOverrides).Remove(groupOverrideObj);
                }
            }
        }

        /// <summary>
        /// Copies the value's colors and underline to the cell. Thickness 2 draws thick solid top
        /// and left borders in the border color; any other thickness clears all borders.
        /// </summary>
        private void SetColor(IPropertyValue iPropValue, GridStyleInfo gsInfo)
        {
            gsInfo.BackColor = iPropValue.GetBackColor();
            gsInfo.TextColor = iPropValue.GetForeColor();
            Color borderColor = iPropValue.GetBorderColor();
            int borderThickness = iPropValue.GetBorderThickness();
            if (borderThickness == 2)
            {
                GridBorder border1 = new GridBorder(GridBorderStyle.Solid, borderColor, GridBorderWeight.Thick);
                gsInfo.Borders.Top = border1;
                gsInfo.Borders.Left = border1;
            }
            else
                gsInfo.Borders.ResetAll();
            gsInfo.Font.Underline = iPropValue.GetUnderLine();
        }

        /// <summary>
        /// Enables and checks menu items by their Index, the positions 0 to 8 set in
        /// contMenu_Popup; the open item at 8 matches no case and stays as built. Input items work
        /// only without an override, override items only with one, and each is checked when its
        /// error code flag is set. Example: overridden with StaleFail set, item 6 is enabled and
        /// checked while items 2 to 4 are disabled.
        /// </summary>
        private void ProcessMenuItems(IPropertyValue iPropValue, ContextMenu contMenu)
        {
            bool bOverride = iPropValue.GetOverrideState();
            ErrorCode errorCode = iPropValue.GetErrorCode();

            for (int i = 0; i < contMenu.MenuItems.Count; i++)
            {
                MenuItem currMI = contMenu.MenuItems[i];

                switch (currMI.Index)
                {                                        
                    // Trending
                    case 0:
                        if (iPropValue != null)
                            currMI.Enabled = iPropValue.GetIsTrended();
                        else
                            currMI.Enabled = false;
                        break;

                    // Override Off
                    case 1:
                        currMI.Enabled = bOverride;
                        break;

                    // Uncertain Input
                    case 2:
                        currMI.Enabled = !bOverride;
                        if ((errorCode & ErrorCode.Default) == ErrorCode.Default && !bOverride)
                        {
                            currMI.Checked = true;
                        }
                        break;

                    // Trusted Input
                    case 3:
                        currMI.Enabled = !bOverride;
                        if ((errorCode & ErrorCode.StaleFail) == ErrorCode.StaleFail && !bOverride)
                        {
                            currMI.Checked = true;
                        }
                        break;

                    // Temp Trust Input
                    case 4:
                        currMI.Enabled = !bOverride;
                        if ((errorCode & ErrorCode.ConflictFail) == ErrorCode.ConflictFail && !bOverride)
                        {
                            currMI.Checked = true;
                        }
                        break;

                    // Uncertain Override
                    case 5:
                        currMI.Enabled = bOverride;
                        if ((errorCode & ErrorCode.Default) == ErrorCode.Default && bOverride)
                        {
                            currMI.Checked = true;
                        }
                        break;

                    // Trusted Override
                    case 6:
                        currMI.Enabled = bOverride;
                        if ((errorCode & ErrorCode.StaleFail) == ErrorCode.StaleFail && bOverride)
                        {
                            currMI.Checked = true;
                        }
                        break;

                    // Temp-Truster Override
                    case 7:
                        currMI.Enabled = bOverride;
                        if ((errorCode & ErrorCode.ConflictFail) == ErrorCode.ConflictFail && bOverride)
                        {
                            currMI.Checked = true;
                        }
                        break;
                }
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or Sets the grid control instance which contains the grid
        /// </summary>
        private Hashtable GridGroupPropsManagerHash
        {
            get { return _gridGroupPropsManagerHash; }
            set { _gridGroupPropsManagerHash = value; }
        }

        /// <summary>
        /// Gets or Sets the panel collection instance which is used in plant view
        /// </summary>
        private ArrayList PanelCollection
        {
            get { return _pnlCollection; }
            set { _pnlCollection = value; }
        }

        private ArrayList UnSelectedRecords
        {
            get { return _unSelectedRecords; }
            set { _unSelectedRecords = value; }
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Event handler called when the cell drop down is closed. 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gridControlInstance_CurrentCellCloseDropDown(object sender, PopupClosedEventArgs e)
        {
            // The drop-down choice is committed as soon as the list closes, and the grid is
            // redrawn.
            GridControl gridControlInstance = sender as GridControl;
            gridControlInstance.CurrentCell.ConfirmChanges();
            gridControlInstance.Refresh();
        }

        /// <summary>
        /// Event handler called when the cell value is getting changed.
        /// This ultimately tells us where changes should be written back to the data store
        /// because all the controllers are listening to changes to this event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gridControlInstance_CurrentCellValidating(object sender, CancelEventArgs e)
        {
            // Handles the two editable areas: a UOM combo in row 4 right of column 1, and the data
            // cells.
            GridControl gridControlInstance = sender as GridControl;
            int rowIndex = gridControlInstance.CurrentCell.RowIndex;
            int colIndex = gridControlInstance.CurrentCell.ColIndex;
            GridGroupPropertiesManager gridControlManager = GridGroupPropsManagerHash[gridControlInstance] as GridGroupPropertiesManager;
            if (gridControlManager == null)
                return;
            if (rowIndex == UOM_ROW && colIndex > PROPERTIES_COL)
            {
                changePropertyValueForUOM(gridControlInstance, gridControlManager, rowIndex, colIndex);
            }

            if (rowIndex >= DATA_ROW_START && colIndex >= DATA_COL_START)
            {
                // A rejected value resets the editor to its old text without leaving the cell, and
                // the validation is cancelled.
                if (!changePropertyValue(gridControlInstance, gridControlManager, rowIndex, colIndex))
                {
                    gridControlInstance.CurrentCell.ResetCurrentCellWithoutDeactivate();
                    gridControlInstance.CurrentCell.Refresh();
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Event handler called when the cell enters the edit mode
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gridControlInstance_CurrentCellStartEditing(object sender, CancelEventArgs e)
        {
            // Grids not in the map cannot be edited. Header cells pass through so the UOM combos
            // can open; data cells need an existing, editable value.
            GridControl gridControlInstance = sender as GridControl;
            if (GridGroupPropsManagerHash[gridControlInstance] == null)
            {
                e.Cancel = true;
                return;
            }
            int rowIndex = gridControlInstance.CurrentCell.RowIndex;
            int colIndex = gridControlInstance.CurrentCell.ColIndex;

            if ((rowIndex < DATA_ROW_START) || (colIndex < DATA_COL_START))
                return;

            GridGroupPropertiesManager gridControlManager = GridGroupPropsManagerHash[gridControlInstance] as GridGroupPropertiesManager;
            object siteGroupPropObj = GetGroupPropertyValueObject(gridControlManager, rowIndex, colIndex);
            if (siteGroupPropObj != null)
            {
                IPropertyValue iPropValue = siteGroupPropObj as IPropertyValue;
                if (iPropValue.GetEditableState() == false)
                    e.Cancel = true;
            }
            else
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Event called when the mouse is clicked in a cell
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gridControlInstance_CellClick(object sender, GridCellClickEventArgs e)
        {
            // Left clicks on row 1 sort: column 1 by name, column 2 (the PROPERTIES_ROW value,
            // used here as a column) by its values.
            if (e.MouseEventArgs.Button == MouseButtons.Left
                && e.RowIndex == COMPONENT_ROW 
                && (e.ColIndex == PROPERTIES_COL || e.ColIndex == PROPERTIES_ROW))
            {
                // Values are rebound after sorting because the row header order changed;
                // BeginUpdate holds painting until both steps are done.
                GridControl gridControlInstance = sender as GridControl;
                gridControlInstance.ResetVolatileData();
                gridControlInstance.BeginUpdate();
                Cursor.Current = Cursors.WaitCursor;
                Cursor.Show();

                if (GridGroupPropsManagerHash[gridControlInstance] != null)
                {
                    GridGroupPropertiesManager gridGroupPropsManager = GridGroupPropsManagerHash[gridControlInstance] as GridGroupPropertiesManager;
                    SortCol(e.ColIndex, gridControlInstance, gridGroupPropsManager);
                    InitializeGroupPropertyValues(gridControlInstance, gridGroupPropsManager);
                }
                gridControlInstance.EndUpdate();
                Cursor.Hide();
            }
        }

        /// <summary>
        /// This event is called when the context menu is about to be popped up
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void contMenu_Popup(object sender, EventArgs e)
        {
            // Items are rebuilt on every open from the current cell: row-1 data columns get the
            // record and trend dialog items; data cells get a trend submenu, the override and
            // trust items when editable, and an item that opens the value's group property screen.
            ContextMenu contMenu = sender as ContextMenu;
            contMenu.MenuItems.Clear();
            GridControl gridControlInstance = contMenu.SourceControl as GridControl;

            if (gridControlInstance == null)
                return;

            int iRow = gridControlInstance.CurrentCell.RowIndex;
            int iCol = gridControlInstance.CurrentCell.ColIndex;

            //FOR RECORDING
            if (iRow == COMPONENT_ROW && iCol >= DATA_COL_START)
            {
                MenuItem recordMenuItem = new MenuItem(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_RECORDE_PROP_VALUE"), new EventHandler(recordValue));
                contMenu.MenuItems.Add(recordMenuItem);

                MenuItem trendMenuItem = new MenuItem(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_TREND_PROP_VALUE"), new EventHandler(trendValue));
                contMenu.MenuItems.Add(trendMenuItem);
                
            }
            //FOR TRENDING

            if (iRow >= DATA_ROW_START && iCol >= DATA_COL_START)
            {
                GridGroupPropertiesManager gridControlManager = GridGroupPropsManagerHash[gridControlInstance] as GridGroupPropertiesManager;
                object siteGroupPropObj = GetGroupPropertyValueObject(gridControlManager, iRow, iCol);

                if (siteGroupPropObj != null)
                {
                    IPropertyValue iPropValue = siteGroupPropObj as IPropertyValue;

                    MenuItem trendMenuItem = new MenuItem(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_VIEW_TREND"));
                    // One submenu item per trend scheme; its text is passed on as the scheme name.
                    foreach (string key in Valnoria.LightRidge.PEAdvisor.UserControls.UserControlTrendOptions.HtSchemes.Keys)
                    {
                        MenuItem trendChildMenuItem = new MenuItem(key, new EventHandler(viewTrend));
                        trendMenuItem.MenuItems.Add(trendChildMenuItem);
                    }
                    trendMenuItem.Index = 0;
                    contMenu.MenuItems.Add(trendMenuItem);

                    // Non-editable values get only the trend submenu, and the method returns
                    // before the open item is added.
                    if (iPropValue.GetEditableState() == false)
                    {
                        ProcessMenuItems(iPropValue, contMenu);
                        return;
                    }
                    MenuItem overrideOffMenuItem = new MenuItem(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_OVERRIDE_VAL_OFF"), new EventHandler(overrideValue));
                    overrideOffMenuItem.Index = 1;
                    contMenu.MenuItems.Add(overrideOffMenuItem);

                    MenuItem stepBackUndo = new MenuItem(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_UNCERTAIN_INPUT"), new EventHandler(overrideValue));
                    stepBackUndo.Index = 2;
                    contMenu.MenuItems.Add(stepBackUndo);

                    MenuItem trustedDataCascade = new MenuItem(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_TRUSTED_INPUT"), new EventHandler(overrideValue));
                    trustedDataCascade.Index = 3;
                    contMenu.MenuItems.Add(trustedDataCascade);

                    MenuItem trustedDataTempTruster = new MenuItem(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_TEMP_TRUSTER_INPUT"), new EventHandler(overrideValue));
                    trustedDataTempTruster.Index = 4;
                    contMenu.MenuItems.Add(trustedDataTempTruster);

                    MenuItem stepBackUndoOverride = new MenuItem(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_UNCERTAIN_OVERRIDE"), new EventHandler(overrideValue));
                    stepBackUndoOverride.Index = 5;
                    contMenu.MenuItems.Add(stepBackUndoOverride);

                    MenuItem trustedDataCascadeOverride = new MenuItem(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_TRUSTED_OVERRIDE"), new EventHandler(overrideValue));
                    trustedDataCascadeOverride.Index = 6;
                    contMenu.MenuItems.Add(trustedDataCascadeOverride);

                    MenuItem trustedDataTempTrusterOverride = new MenuItem(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_TEMP_TRUSTER_OVERRIDE"), new EventHandler(overrideValue));
                    trustedDataTempTrusterOverride.Index = 7;
                    contMenu.MenuItems.Add(trustedDataTempTrusterOverride);

                    ProcessMenuItems(iPropValue, contMenu);
                }

                // Added for every editable data cell, even without a value; the open handler then
                // shows a message.
                MenuItem openGrp = new MenuItem(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_OPEN_PLANT_GRP_QUALIFIER_VALUES"), new EventHandler(OpenSiteComponentGroupProperty));
                openGrp.Index = 8;
                contMenu.MenuItems.Add(openGrp);
            }
        }

        /// <summary>
        /// Fills the shared trend dialog from the whole grid: distinct lookup qualifiers and their
        /// qualifiers from the column headers, site component properties with at most one per
        /// PropertyID, and lookup properties from the row headers. Then it shows the dialog without
        /// blocking, owned by the main frame.
        /// </summary>
        public void trendValue(object sender, EventArgs e)
        {

            MenuItem selectedMenuItem = sender as MenuItem;
            // For a top-level item the parent is the context menu itself, whose SourceControl is
            // the grid that was clicked.
            ContextMenu selectedMenuMain = selectedMenuItem.Parent.GetContextMenu();
            GridControl gridControlInstance = selectedMenuMain.SourceControl as GridControl;
            if (GridGroupPropsManagerHash[gridControlInstance] == null)
                return;
            int iRow = gridControlInstance.CurrentCell.RowIndex;
            int iCol = gridControlInstance.CurrentCell.ColIndex;

            GridGroupPropertiesManager gridGroupPropsManager = GridGroupPropsManagerHash[gridControlInstance] as GridGroupPropertiesManager;
            string compID = gridGroupPropsManager.SiteComponentID;
            ArrayList colHeaderCellList = gridGroupPropsManager.ColHeaderCellList;
            ArrayList rowHeaderCellList = gridGroupPropsManager.RowHeaderCellList;
            BELLATORLookUpQualifiers lookUpQualifierList = new BELLATORLookUpQualifiers();
            BELLATORQualifiers qualifierList = new BELLATORQualifiers();
            BELLATORSiteComponentProperties propertyList = new BELLATORSiteComponentProperties();
            int gridColCount = gridControlInstance.ColCount;
            ArrayList arrPropertyIDs = new ArrayList();


            // Columns run to ColCount inclusive, each read from header index column minus
            // DATA_COL_START.
            for (int gridColLoop = DATA_COL_START; gridColLoop <= gridColCount; gridColLoop++)
            {
                GroupColHeaderCell colHeaderCellInstance = colHeaderCellList[gridColLoop - DATA_COL_START] as GroupColHeaderCell;
                string lookUpQualifierID = colHeaderCellInstance.LookUpQualifierID;
                string propertyID = colHeaderCellInstance.PropertyID;
                object lookUpQualifierObj = BELLATORModel.LookUpQualifiers.getLookUpQualifierForLkupQualifierID(lookUpQualifierID);
                BELLATORSiteComponentProperty propertyObj = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(propertyID);

                if (lookUpQualifierObj != null)
                {
                    if (!lookUpQualifierList.Contains(lookUpQualifierObj) && lookUpQualifierObj.GetType() == typeof(BELLATORLookUpQualifier))
                    {
                        lookUpQualifierList.Add(lookUpQualifierObj);
                        BELLATORQualifier qualifierInstance = BELLATORModel.Qualifiers.getQualifierObjectForQualifierID(((BELLATORLookUpQualifier)lookUpQualifierObj).QualifierID);
                        if (!qualifierList.Contains(qualifierInstance))
                            qualifierList.Add(qualifierInstance);
                    }
                }
                if (propertyObj != null)
                {
                    if (!propertyList.Contains(propertyObj) && propertyObj.GetType() == typeof(BELLATORSiteComponentProperty))
                    {
                        // Properties with no PropertyID are all kept; the others are kept once per
                        // PropertyID.
                        if (propertyObj.PropertyID != null)
                        {
                            if (!arrPropertyIDs.Contains(propertyObj.PropertyID))
                            {
                                arrPropertyIDs.Add(propertyObj.PropertyID);
                                propertyList.Add(propertyObj);
                            }
                        }
                        else
                        {
                            propertyList.Add(propertyObj);
                        }
                    }
                }
            }

            BELLATORLookUpProperties lookUpProperties = new BELLATORLookUpProperties();
            int gridRowCount = gridControlInstance.RowCount;

            // Rows run to RowCount inclusive, each read from header index row minus
            // DATA_ROW_START.
            for (int gridRowLoop = DATA_ROW_START; gridRowLoop <= gridRowCount; gridRowLoop++)
            {
                GroupRowHeaderCell rowHeaderCellInstance = rowHeaderCellList[gridRowLoop - DATA_ROW_START] as GroupRowHeaderCell;
                string lookUpPropertyID = rowHeaderCellInstance.LookUpPropertyID;
                object lookUpPropertyObj = BELLATORModel.LookUpProperties.getLookUpPropertyForLkupPropID(lookUpPropertyID);
                if (lookUpPropertyObj != null)
                {
                    if (!lookUpProperties.Contains(lookUpPropertyObj) && lookUpPropertyObj.GetType() == typeof(BELLATORLookUpProperty))
                    {
                        lookUpProperties.Add(lookUpPropertyObj);
                    }
                }
            }

            rsComponentsTrend.PlantItemIDForPlantView = compID;
            rsComponentsTrend.PropertyCollection = propertyList;
            rsComponentsTrend.LookUpQualifiers = lookUpQualifierList;
            rsComponentsTrend.Qualifiers = qualifierList;
            rsComponentsTrend.LookUpProperties = lookUpProperties;
            rsComponentsTrend.Text = "Trended Components Window :";

            //Event rsComponents_RecordedProperties is not required to be called everytime, Right Clicking menu will be called everytime, once event has subscribed once, no need to attach it further times.
            //This event gets called from thick Dialog Box's -> OK event.
            if (isTrendEventSet == false)
            {
                rsComponentsTrend.RecordedProperties += new ResultComponentsWindowGroupProp.SelectedPropertiesChanged(rsComponents_TrendedProperties);
                isTrendEventSet = true;
            }

            rsComponentsTrend.BindGrid();
            rsComponentsTrend.TopMost = false;
            rsComponentsTrend.Owner = _bellatorApp.MainFrame;
            rsComponentsTrend.Show();
        }

        /// <summary>
        /// Applies the dialog's choice: for each selected lookup qualifier, each component property
        /// whose master property ID was selected and each of its group properties, qualifier values
        /// of lookup properties in the selected list get IsTrended true and those in the unselected
        /// list get false. Lookup properties are compared by name.
        /// </summary>
        private void rsComponents_TrendedProperties(RecordingEventArgsGroupProperties e)
        {
            IComponent component = BELLATORModel.SiteComponentsObj.GetSiteComponentByID(e.SiteCompIDForPlantView);
            CustomCollection properties = component.GetProperties();
            for (int i = 0; i < e.SelectedLookUpQualifiers.Count; i++)
            {
                BELLATORLookUpQualifier lkUpQual = e.SelectedLookUpQualifiers[i] as BELLATORLookUpQualifier;
                IEnumerator propertiesEnumerator = properties.GetEnumerator();
                while (propertiesEnumerator.MoveNext())
                {
                    IProperty iProp = propertiesEnumerator.Current as IProperty;
                    string propTypeID = iProp.GetMasterPropertyID();
                    if (e.SelectedProperties.Contains(propTypeID))
                    {
                        CustomCollection groupProperties = iProp.GetGroupProperties();
                        IEnumerator grpPropEnumerator = groupProperties.GetEnumerator();
                        while (grpPropEnumerator.MoveNext())
                        {
                            BELLATORSiteComponentGroupProperty siteCompGroupProp = grpPropEnumerator.Current as BELLATORSiteComponentGroupProperty;

                            //Note: Group Prop has the lookup name need to match which the lookup name we have..in site comp group obj
                            string lookUpName = BELLATORModel.LookUpProperties.getLookUpPropertyForLkupPropID(siteCompGroupProp.LookUpPropertiesID).Name;

                            foreach (object lookupProp in e.SelectedLookUpProperties)
                            {
                                string lookUpPropID = (string)lookupProp;
                                string selLookupName = Valnoria.LightRidge.BusinessObjects.BELLATORModel.LookUpProperties.getLookUpPropertyForLkupPropID(lookUpPropID).Name;
                                if (lookUpName == selLookupName)
                                {
                                    // Get qualifier Values..with group prop ID & lookupQualifier
                                    List<IPropertyValue> qualifierValues = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetQualifierValuesFromGrpPropIdAndLkupQualId(siteCompGroupProp.GroupPropertyID, lkUpQual.LookUpQualifierID);
                                    if (qualifierValues != null)
                                    {
                                        foreach (IPropertyValue qualifierValue in qualifierValues)
                                        {
                                            BELLATORSiteGroupPropertyQualifierValue qualifierValueObj = (BELLATORSiteGroupPropertyQualifierValue)qualifierValue;
                                            // Side effect still remaining to take care..these properties will get displayed in the grid though it is recorded.
                                            if (qualifierValueObj != null)
                                            {
                                                qualifierValueObj.IsTrended = true;
                                            }
                                        }
                                    }
                                }
                            }

                            // Remove qualifier values..for unchecked properties
                            foreach (object lookupProp in e.UnSelectedLookUpProperties)
                            {
                                string lookUpPropID = (string)lookupProp;
                                string selLookupName = Valnoria.LightRidge.BusinessObjects.BELLATORModel.LookUpProperties.getLookUpPropertyForLkupPropID(lookUpPropID).Name;
                                if (lookUpName == selLookupName)
                                {
                                    // Get qualifier Values..with group prop ID & lookupQualifier
                                    List<IPropertyValue> qualifierValues = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetQualifierValuesFromGrpPropIdAndLkupQualId(siteCompGroupProp.GroupPropertyID, lkUpQual.LookUpQualifierID);
                                    if (qualifierValues != null)
                                    {
                                        foreach (IPropertyValue qualifierValue in qualifierValues)
                                        {
                                            BELLATORSiteGroupPropertyQualifierValue qualifierValueObj = (BELLATORSiteGroupPropertyQualifierValue)qualifierValue;
                                            // Side effect still remaining to take care..these properties will get displayed in the grid though it is recorded.
                                            if (qualifierValueObj != null)
                                            {
                                                qualifierValueObj.IsTrended = false;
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

        /// <summary>
        /// Same collection as trendValue for the shared record dialog, without the qualifier list.
        /// </summary>
        public void recordValue(object sender, EventArgs e)
        {
            MenuItem selectedMenuItem = sender as MenuItem;
            ContextMenu selectedMenuMain = selectedMenuItem.Parent.GetContextMenu();
            GridControl gridControlInstance = selectedMenuMain.SourceControl as GridControl;
            if (GridGroupPropsManagerHash[gridControlInstance] == null)
                return;
            int iRow = gridControlInstance.CurrentCell.RowIndex;
            int iCol = gridControlInstance.CurrentCell.ColIndex;

            GridGroupPropertiesManager gridGroupPropsManager = GridGroupPropsManagerHash[gridControlInstance] as GridGroupPropertiesManager;
            string compID = gridGroupPropsManager.SiteComponentID;
            ArrayList colHeaderCellList = gridGroupPropsManager.ColHeaderCellList;
            ArrayList rowHeaderCellList = gridGroupPropsManager.RowHeaderCellList;
            BELLATORLookUpQualifiers lookUpQualifierList = new BELLATORLookUpQualifiers();
            BELLATORSiteComponentProperties propertyList = new BELLATORSiteComponentProperties();
            int gridColCount = gridControlInstance.ColCount;
            ArrayList arrPropertyIDs = new ArrayList();


            for (int gridColLoop = DATA_COL_START; gridColLoop <= gridColCount; gridColLoop++)
            {
                GroupColHeaderCell colHeaderCellInstance = colHeaderCellList[gridColLoop - DATA_COL_START] as GroupColHeaderCell;
                string lookUpQualifierID = colHeaderCellInstance.LookUpQualifierID;
                string propertyID = colHeaderCellInstance.PropertyID;
                object lookUpQualifierObj = BELLATORModel.LookUpQualifiers.getLookUpQualifierForLkupQualifierID(lookUpQualifierID);
                BELLATORSiteComponentProperty propertyObj = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(propertyID);

                if (lookUpQualifierObj != null)
                {
                    if (!lookUpQualifierList.Contains(lookUpQualifierObj) && lookUpQualifierObj.GetType() == typeof(BELLATORLookUpQualifier))
                    {
                        lookUpQualifierList.Add(lookUpQualifierObj);
                    }
                }
                if (propertyObj != null)
                {
                    if (!propertyList.Contains(propertyObj) && propertyObj.GetType() == typeof(BELLATORSiteComponentProperty))
                    {
                        if (propertyObj.PropertyID != null)
                        {
                            if (!arrPropertyIDs.Contains(propertyObj.PropertyID))
                            {
                                arrPropertyIDs.Add(propertyObj.PropertyID);
                                propertyList.Add(propertyObj);
                            }
                        }
                        else
                        {
                            propertyList.Add(propertyObj);
                        }
                    }
                }
            }

            BELLATORLookUpProperties lookUpProperties = new BELLATORLookUpProperties();
            int gridRowCount = gridControlInstance.RowCount;

            for (int gridRowLoop = DATA_ROW_START; gridRowLoop <= gridRowCount; gridRowLoop++)
            {
                GroupRowHeaderCell rowHeaderCellInstance = rowHeaderCellList[gridRowLoop - DATA_ROW_START] as GroupRowHeaderCell;
                string lookUpPropertyID = rowHeaderCellInstance.LookUpPropertyID;
                object lookUpPropertyObj = BELLATORModel.LookUpProperties.getLookUpPropertyForLkupPropID(lookUpPropertyID);
                if (lookUpPropertyObj != null)
                {
                    if (!lookUpProperties.Contains(lookUpPropertyObj) && lookUpPropertyObj.GetType() == typeof(BELLATORLookUpProperty))
                    {
                        lookUpProperties.Add(lookUpPropertyObj);
                    }
                }
            }

            rsComponentsRecord.PlantItemIDForPlantView = compID;
            rsComponentsRecord.PropertyCollection = propertyList;
            rsComponentsRecord.LookUpQualifiers = lookUpQualifierList;
            rsComponentsRecord.LookUpProperties = lookUpProperties;
            rsComponentsRecord.Text = "Recorded Components Window :";

            //Event rsComponents_RecordedProperties is not required to be called everytime, Right Clicking menu will be called everytime, once event has subscribed once, no need to attach it further times.
            //This event gets called from thick Dialog Box's -> OK event.
            if (isRecordEventSet == false)
            {
                rsComponentsRecord.RecordedProperties += new ResultComponentsWindowGroupProp.SelectedPropertiesChanged(rsComponents_RecordedProperties);
                isRecordEventSet = true;
            }
            
            rsComponentsRecord.BindGrid();
            rsComponentsRecord.TopMost = false;
            rsComponentsRecord.Owner = _bellatorApp.MainFrame;
            rsComponentsRecord.Show();

        }

        /// <summary>
        /// Same walk as rsComponents_TrendedProperties, setting IsTracked instead of IsTrended.
        /// </summary>
        private void rsComponents_RecordedProperties(RecordingEventArgsGroupProperties e)
        {
            IComponent component = BELLATORModel.SiteComponentsObj.GetSiteComponentByID(e.SiteCompIDForPlantView);
            CustomCollection properties = component.GetProperties();
            for (int i = 0; i < e.SelectedLookUpQualifiers.Count; i++)
            {
                BELLATORLookUpQualifier lkUpQual = e.SelectedLookUpQualifiers[i] as BELLATORLookUpQualifier;
                IEnumerator propertiesEnumerator = properties.GetEnumerator();
                while (propertiesEnumerator.MoveNext())
                {
                    IProperty iProp = propertiesEnumerator.Current as IProperty;
                    string propTypeID = iProp.GetMasterPropertyID();
                    if (e.SelectedProperties.Contains(propTypeID))
                    {
                        CustomCollection groupProperties = iProp.GetGroupProperties();
                        IEnumerator grpPropEnumerator = groupProperties.GetEnumerator();
                        while (grpPropEnumerator.MoveNext())
                        {
                            BELLATORSiteComponentGroupProperty siteCompGroupProp = grpPropEnumerator.Current as BELLATORSiteComponentGroupProperty;
                            //The lookup property name of the group property has to match the selected lookup property name.
                            string lookUpName = BELLATORModel.LookUpProperties.getLookUpPropertyForLkupPropID(siteCompGroupProp.LookUpPropertiesID).Name;

                            foreach (object lookupProp in e.SelectedLookUpProperties)
                            {
                                string lookUpPropID = (string)lookupProp;
                                string selLookupName = Valnoria.LightRidge.BusinessObjects.BELLATORModel.LookUpProperties.getLookUpPropertyForLkupPropID(lookUpPropID).Name;
                                if (lookUpName == selLookupName)
                                {
                                    // Get qualifier Values..with group prop ID & lookupQualifier
                                    List<IPropertyValue> qualifierValues = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetQualifierValuesFromGrpPropIdAndLkupQualId(siteCompGroupProp.GroupPropertyID, lkUpQual.LookUpQualifierID);
                                    if (qualifierValues != null)
                                    {
                                        foreach (IPropertyValue qualifierValue in qualifierValues)
                                        {
                                            BELLATORSiteGroupPropertyQualifierValue qualifierValueObj = (BELLATORSiteGroupPropertyQualifierValue)qualifierValue;
                                            // Side effect still remaining to take care..these properties will get displayed in the grid though it is recorded.
                                            if (qualifierValueObj != null)
                                            {
                                                qualifierValueObj.IsTracked = true;
                                            }
                                        }
                                    }
                                }
                            }

                            // Remove qualifier values..for unchecked properties
                            foreach (object lookupProp in e.UnSelectedLookUpProperties)
                            {
                                string lookUpPropID = (string)lookupProp;
                                string selLookupName = Valnoria.LightRidge.BusinessObjects.BELLATORModel.LookUpProperties.getLookUpPropertyForLkupPropID(lookUpPropID).Name;
                                if (lookUpName == selLookupName)
                                {
                                    // Get qualifier Values..with group prop ID & lookupQualifier
                                    List<IPropertyValue> qualifierValues = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetQualifierValuesFromGrpPropIdAndLkupQualId(siteCompGroupProp.GroupPropertyID, lkUpQual.LookUpQualifierID);
                                    if (qualifierValues != null)
                                    {
                                        foreach (IPropertyValue qualifierValue in qualifierValues)
                                        {
                                            BELLATORSiteGroupPropertyQualifierValue qualifierValueObj = (BELLATORSiteGroupPropertyQualifierValue)qualifierValue;
                                            // Side effect still remaining to take care..these properties will get displayed in the grid though it is recorded.
                                            if (qualifierValueObj != null)
                                            {
                                                qualifierValueObj.IsTracked = false;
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

        /// <summary>
        /// The clicked item sits in the trend submenu, so its parent is that submenu item, whose
        /// context menu gives the grid.
        /// </summary>
        public void viewTrend(object sender, EventArgs e)
        {
            MenuItem selectedMenuItem = sender as MenuItem;
            string htSchemeText = selectedMenuItem.Text;

            MenuItem selectedMenuItemMain = (MenuItem)(selectedMenuItem.Parent);
            ContextMenu selectedMenuMain = selectedMenuItemMain.GetContextMenu();
            GridControl gridControlInstance = selectedMenuMain.SourceControl as GridControl;
            if (GridGroupPropsManagerHash[gridControlInstance] == null)
                return;
            int iRow = gridControlInstance.CurrentCell.RowIndex;
            int iCol = gridControlInstance.CurrentCell.ColIndex;
            GridGroupPropertiesManager gridGroupPropsManager = GridGroupPropsManagerHash[gridControlInstance] as GridGroupPropertiesManager;
            ArrayList arrayRowHeaderCellList = gridGroupPropsManager.RowHeaderCellList;
            ArrayList arrayColHeaderCellList = gridGroupPropsManager.ColHeaderCellList;

            GroupRowHeaderCell groupRowHeaderCellInstance = (GroupRowHeaderCell)arrayRowHeaderCellList[(iRow - DATA_ROW_START)];
            string headerLookUpMaterialID = groupRowHeaderCellInstance.ID;
            GroupColHeaderCell groupColHeaderCellInstance = (GroupColHeaderCell)arrayColHeaderCellList[(iCol - DATA_COL_START)];
            string headerModeID = groupColHeaderCellInstance.ModeID;
            string headerPropID = groupColHeaderCellInstance.PropertyID;
            string headerQualifierID = groupColHeaderCellInstance.QualifierID;
            string headerUIUOM = groupColHeaderCellInstance.UIUOMId;

            BELLATORSiteComponentProperty siteCompPropMapObj = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(headerPropID);
            string siteCompPropType = siteCompPropMapObj.Type;

            BELLATORLookUpProperty lookUpPropertiesObj = BELLATORModel.LookUpProperties.GetLkUpPropByMaterialIDAndPropType(headerLookUpMaterialID, siteCompPropType);
            string lookUpPropertyID = "";
            if (lookUpPropertiesObj != null)
            {
                lookUpPropertyID = BELLATORModel.LookUpProperties.GetLkUpPropByMaterialIDAndPropType(headerLookUpMaterialID, siteCompPropType).LookUpPropertiesID;
            }
            string siteCompGroupPropID = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteGroupPropID(headerPropID, lookUpPropertyID);
            object siteGroupPropObj = GetGroupPropertyValueObject(gridGroupPropsManager, iRow, iCol);
            if (siteGroupPropObj != null)
            {
                IPropertyValue iPropValue = siteGroupPropObj as IPropertyValue;
                // The trend opens for the value under the current cell with the scheme name and
                // the column's UI UOM.
                _bellatorApp.LRRUIManagerObj.ShowTrend(htSchemeText, iPropValue, groupColHeaderCellInstance.UIUOMId);
            }
        }

        /// <summary>
        /// Acts on the value under the current cell by the clicked item's Index, the same numbering
        /// ProcessMenuItems uses.
        /// </summary>
        private void overrideValue(object sender, EventArgs e)
        {
            MenuItem selectedMenuItem = sender as MenuItem;
            ContextMenu selectedMenuMain = selectedMenuItem.GetContextMenu();
            GridControl gridControlInstance = selectedMenuMain.SourceControl as GridControl;
            if (GridGroupPropsManagerHash[gridControlInstance] == null)
                return;
            int iRow = gridControlInstance.CurrentCell.RowIndex;
            int iCol = gridControlInstance.CurrentCell.ColIndex;
            GridGroupPropertiesManager gridGroupPropsManager = GridGroupPropsManagerHash[gridControlInstance] as GridGroupPropertiesManager;
            ArrayList arrayRowHeaderCellList = gridGroupPropsManager.RowHeaderCellList;
            ArrayList arrayColHeaderCellList = gridGroupPropsManager.ColHeaderCellList;

            GroupRowHeaderCell groupRowHeaderCellInstance = (GroupRowHeaderCell)arrayRowHeaderCellList[(iRow - DATA_ROW_START)];
            string headerLookUpMaterialID = groupRowHeaderCellInstance.ID;
            GroupColHeaderCell groupColHeaderCellInstance = (GroupColHeaderCell)arrayColHeaderCellList[(iCol - DATA_COL_START)];
            string headerModeID = groupColHeaderCellInstance.ModeID;
            string siteCompPropID = groupColHeaderCellInstance.PropertyID;
            string headerQualifierID = groupColHeaderCellInstance.QualifierID;
            string headerUIUOM = groupColHeaderCellInstance.UIUOMId;

            BELLATORSiteComponentProperty siteCompPropMapObj = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(siteCompPropID);
            string siteCompPropType = siteCompPropMapObj.Type;

            BELLATORLookUpProperty lookUpPropertiesObj = BELLATORModel.LookUpProperties.GetLkUpPropByMaterialIDAndPropType(headerLookUpMaterialID, siteCompPropType);
            string lookUpPropertyID = "";
            if (lookUpPropertiesObj != null)
            {
                lookUpPropertyID = BELLATORModel.LookUpProperties.GetLkUpPropByMaterialIDAndPropType(headerLookUpMaterialID, siteCompPropType).LookUpPropertiesID;
            }
            string siteCompGroupPropID = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteGroupPropID(siteCompPropID, lookUpPropertyID);
            object siteGroupPropObj = GetGroupPropertyValueObject(gridGroupPropsManager, iRow, iCol);
            if (siteGroupPropObj != null)
            {
                IPropertyValue iPropValue = siteGroupPropObj as IPropertyValue;
                switch (selectedMenuItem.Index)
                {
                    // Override OFF
                    case 1:
                        // Turning the override off restores the pre-override value: mode 1 swaps
                        // group bindings back, other modes call RemoveCascadedBindings with false.
                        // Afterwards the override record is removed and the tip rebuilt.
                        iPropValue.SetOverrideState(false);
                        if (groupColHeaderCellInstance.ModeID == "1")
                        {
                            _bellatorApp.SwapGroupPropBindings(siteGroupPropObj, false);
                            iPropValue.SetPropertyValue(iPropValue.GetActualOverridedValue());

                        }
                        else
                        {
                            _bellatorApp.RemoveCascadedBindings(siteGroupPropObj, siteCompGroupPropID, lookUpPropertyID, headerQualifierID, false);
                            iPropValue.SetPropertyValue(iPropValue.GetActualOverridedValue());

                        }
                        PopulateGroupOverrides(iPropValue, siteCompGroupPropID, headerQualifierID);
                        SetCellToolTipText(iPropValue, gridControlInstance.Model[iRow, iCol], headerUIUOM);
                        break;

                    // Uncertain Input
                    case 2:
                        // Input items set trusted state 0, 1 or 2.
                        iPropValue.SetTrustedState("0");
                        break;

                    // Trusted Input
                    case 3:
                        iPropValue.SetTrustedState("1");
                        break;

                    // Temp Truster Input
                    case 4:
                        iPropValue.SetTrustedState("2");
                        break;

                    // Uncertain Override
                    case 5:
                        // Override items set confidence 3, 1 or 2 together with trusted state -1.
                        iPropValue.SetDataConfidenceLevelID("3");
                        iPropValue.SetTrustedState("-1");
                        break;

                    // Trusted Override
                    case 6:
                        iPropValue.SetDataConfidenceLevelID("1");
                        iPropValue.SetTrustedState("-1");
                        break;

                    // Temp Truster Override
                    case 7:
                        iPropValue.SetDataConfidenceLevelID("2");
                        iPropValue.SetTrustedState("-1");
                        break;
                }
                // Menu checks and cell colors are refreshed for the new state.
                ProcessMenuItems(iPropValue, selectedMenuMain);
                SetColor(iPropValue, gridControlInstance.Model[iRow, iCol]);
            }
        }

        /// <summary>
        /// Copies the value's new confidence into its override record, if one exists.
        /// </summary>
        private void iPropValue_DataConfidenceValueChanged(object sender, EventArgs e)
        {
            IPropertyValue iPropValue = sender as IPropertyValue;
            string valueID = iPropValue.GetID();
            BELLATORGroupOverride groupOverride = BELLATORModel.ChildModel.GroupOverrides.GetOverrideObjectByValueID(valueID);

            if (groupOverride != null)
            {
                groupOverride.DataConfidenceLevelID = iPropValue.GetDataConfidenceLevelID();
            }
        }
        
        /// <summary>
        /// Used to open the Site Component Group Properties Screen
        /// </summary>
        /// <param name="sender">Object instance -> Menu Item</param>
        /// <param name="e">Generic event arguments</param>
        private void OpenSiteComponentGroupProperty(object sender, EventArgs e)
        {
            // Opens the group property screen modally for the value under the current cell. Before
            // that it sets the formula data store's mode and, when the value has a fraction entry,
            // its source IDs. Cells without a value or with an empty mode ID show a message
            // instead.
            MenuItem selectedMenuItem = sender as MenuItem;
            ContextMenu selectedMenuMain = selectedMenuItem.Parent.GetContextMenu();
            GridControl gridControlInstance = selectedMenuMain.SourceControl as GridControl;

            if (GridGroupPropsManagerHash[gridControlInstance] == null)
                return;

            int iRow = gridControlInstance.CurrentCell.RowIndex;
            int iCol = gridControlInstance.CurrentCell.ColIndex;

            BELLATORSiteGroupPropertyQualifierValues propValues = new BELLATORSiteGroupPropertyQualifierValues();
            GridGroupPropertiesManager gridGroupPropsManager = GridGroupPropsManagerHash[gridControlInstance] as GridGroupPropertiesManager;
            object siteGroupPropObj = GetGroupPropertyValueObject(gridGroupPropsManager, iRow, iCol);

            ArrayList arrayRowHeaderCellList = gridGroupPropsManager.RowHeaderCellList;
            ArrayList arrayColHeaderCellList = gridGroupPropsManager.ColHeaderCellList;

            GroupRowHeaderCell groupRowHeaderCellInstance = (GroupRowHeaderCell)arrayRowHeaderCellList[(iRow - DATA_ROW_START)];
            string headerLookUpMaterialID = groupRowHeaderCellInstance.ID;
            GroupColHeaderCell groupColHeaderCellInstance = (GroupColHeaderCell)arrayColHeaderCellList[(iCol - DATA_COL_START)];
            string headerModeID = groupColHeaderCellInstance.ModeID;
            string siteCompPropID = groupColHeaderCellInstance.PropertyID;
            string headerQualifierID = groupColHeaderCellInstance.QualifierID;

            BELLATORSiteComponentProperty siteCompPropMapObj = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(siteCompPropID);
            string siteCompPropType = siteCompPropMapObj.Type;

            BELLATORLookUpProperty lookUpPropertiesObj = BELLATORModel.LookUpProperties.GetLkUpPropByMaterialIDAndPropType(headerLookUpMaterialID, siteCompPropType);
            string lookUpPropertyID = "";
            if (lookUpPropertiesObj != null)
            {
                lookUpPropertyID = BELLATORModel.LookUpProperties.GetLkUpPropByMaterialIDAndPropType(headerLookUpMaterialID, siteCompPropType).LookUpPropertiesID;
            }
            
            if (siteGroupPropObj == null || headerModeID == "")
            {
                MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_QUALIFIER_NOTEXISTS", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                propValues.Add(siteGroupPropObj);
                SiteComponentGroupProperty siteGroupPropPopUp = new SiteComponentGroupProperty(propValues);
                siteGroupPropPopUp.Text = siteGroupPropPopUp.Text + " - Mode: " + BELLATORModel.Modes.GetModeByID(headerModeID).ModeName;

                // These static settings are set before ShowDialog so the screen opens with them.
                BELLATORFormulaDataStore.ModeID = headerModeID;
                BELLATORFormulaDataStore.ShowGroupedAttributes = true;

                BELLATORSiteGroupPropertyQualifierValue siteGroupProp = siteGroupPropObj as BELLATORSiteGroupPropertyQualifierValue;
                string iPropValue = siteGroupProp.SiteGroupPropertyQualifierValueID;
                if (BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetSiteCompGroupPropFracValFromID(iPropValue) != null)
                {
                    BELLATORFormulaDataStore.SourceObjectID = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetSiteCompGroupPropFracValFromID(iPropValue).SiteGroupPropertyQualifierValueID;
                    BELLATORFormulaDataStore.SourcePropertyID = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetSiteCompGroupPropFracValFromID(iPropValue).GroupPropertyID;
                    BELLATORFormulaDataStore.SourceLookupPropertyID = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetSiteCompGroupPropFracValFromID(iPropValue).LookUpPropertiesID;
                    BELLATORFormulaDataStore.SourceLookupQualifierID = ((BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetSiteCompGroupPropFracValFromID(iPropValue).LookUpQualifierID) == null) ? "" : BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetSiteCompGroupPropFracValFromID(iPropValue).LookUpQualifierID;
                }
                siteGroupPropPopUp.ShowDialog();
            }
        }

        /// <summary>
        /// Runs when a bound value writes to its cell. The target style leads to its grid and cell;
        /// the text is replaced with the value converted to the column UOM and formatted, and
        /// colors and tip are refreshed. Here headerModeID holds the column's UI UOM ID.
        /// </summary>
        private void BindingManager_BindingCalled(object source, object target)
        {
            object sourceGroupPropVal = source;
            object targetObj = target;

            GridStyleInfo targetSGI = target as GridStyleInfo;
            GridControl gridControlInstance = targetSGI.GetActiveGridView() as GridControl;
            int iRow = targetSGI.CellIdentity.RowIndex;
            int iCol = targetSGI.CellIdentity.ColIndex;
            if (GridGroupPropsManagerHash[gridControlInstance] != null)
            {
                GridGroupPropertiesManager gridGroupPropsManager = GridGroupPropsManagerHash[gridControlInstance] as GridGroupPropertiesManager;
                ArrayList arrayRowHeaderCellList = gridGroupPropsManager.RowHeaderCellList;
                ArrayList arrayColHeaderCellList = gridGroupPropsManager.ColHeaderCellList;

                GroupRowHeaderCell groupRowHeaderCellInstance = (GroupRowHeaderCell)arrayRowHeaderCellList[(iRow - DATA_ROW_START)];
                string headerLookUpMaterialID = groupRowHeaderCellInstance.GroupPropertyType;
                GroupColHeaderCell groupColHeaderCellInstance = (GroupColHeaderCell)arrayColHeaderCellList[(iCol - DATA_COL_START)];
                string headerModeID = groupColHeaderCellInstance.UIUOMId;
                string headerQualifierID = groupColHeaderCellInstance.QualifierID;
                string uomID = null;

                object siteGroupPropObj = GetGroupPropertyValueObject(gridGroupPropsManager, iRow, iCol);
                if (siteGroupPropObj != null)
                {
                    IPropertyValue iPropValue = siteGroupPropObj as IPropertyValue;
                    string propertyValue = iPropValue.GetPropertyValue();
                    uomID = iPropValue.GetUOMID();
                    if (headerModeID != null && headerModeID.Trim() != "" && headerModeID != uomID)
                    {
                        propertyValue = iPropValue.GetPropertyValueForUOM(uomID, headerModeID, propertyValue);
                    }
                    
                    string propDataType = iPropValue.GetDataType();
                    if (propDataType == null || propDataType.Trim() == "")
                    {
                        propertyValue = Valnoria.LightRidge.PEAdvisor.GridUtilities.Utilities.FormatNumber(propertyValue, _bellatorApp);
                    }
                    
                    targetSGI.Text = propertyValue;
                    SetColor(iPropValue, gridControlInstance.Model[iRow, iCol]);
                    SetCellToolTipText(iPropValue, gridControlInstance.Model[iRow, iCol], headerModeID);
                }
            }
        }
        #endregion

        private void gridControlInstance_ResizingColumns(object sender, GridResizingColumnsEventArgs e)
        {
            GridControl gridControlInstance = sender as GridControl;
            // Resizing that starts at a hidden column is cancelled.
            if (GroupedViewUtilities.StopResizeHiddenColumns(gridControlInstance, e.Columns.Left))
                e.Cancel = true;
        }

        private void gridControlInstance_CurrentCellKeyDown(object sender, KeyEventArgs e)
        {
            GridControl gridControlInstance = sender as GridControl;
            int currentColIndex = gridControlInstance.CurrentCell.ColIndex;

            GridRangeInfoList rangeList = new GridRangeInfoList();
            gridControlInstance.Selections.GetSelectedRanges(out rangeList, true);
            int topIndex = rangeList.ActiveRange.Top;
            
            // Delete, Backspace and Ctrl+V are swallowed when the selection starts above the data
            // rows or the current column is left of the data columns. Example: a selection
            // starting at the UOM row, row 4, ignores Delete.
            if ((topIndex < DATA_ROW_START || currentColIndex < DATA_COL_START)
                && (e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back
                || (e.Control == true && e.KeyCode == Keys.V)))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Allows the cell only accepting numeric and also not allowing 
        /// to input values inside the properties column.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gridControlInstance_CurrentCellKeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // Key presses are filtered by the shared utility, which is given the UOM row.
            GroupedViewUtilities.HandleUOMEditingKeyPress(sender, e, UOM_ROW);
        }

        #region Binding Change Events

        /// <summary>
        /// Finds the grid whose manager raised the change and sets the text color of the reported
        /// cell; the back color handler below does the same for the background.
        /// </summary>
        private void gridManager_ForeColorChanged(object sender, ColorEventArgs e)
        {
            GridGroupPropertiesManager gridPropertiesManager = sender as GridGroupPropertiesManager;

            IDictionaryEnumerator gridPropMngrHashEnum = GridGroupPropsManagerHash.GetEnumerator();

            while (gridPropMngrHashEnum.MoveNext())
            {
                GridGroupPropertiesManager currentGridManager = gridPropMngrHashEnum.Value as GridGroupPropertiesManager;
                if (currentGridManager == gridPropertiesManager)
                {
                    GridControl gridControlInstance = gridPropMngrHashEnum.Key as GridControl;
                    IPropertyValue iProp = e.PropValueObj as IPropertyValue;
                    gridControlInstance.Model[e.Row, e.Col].TextColor = iProp.GetForeColor();
                    break;
                }
            }
        }

        private void gridManager_BackColorChanged(object sender, ColorEventArgs e)
        {
            GridGroupPropertiesManager gridPropertiesManager = sender as GridGroupPropertiesManager;

            IDictionaryEnumerator gridPropMngrHashEnum = GridGroupPropsManagerHash.GetEnumerator();

            while (gridPropMngrHashEnum.MoveNext())
            {
                GridGroupPropertiesManager currentGridManager = gridPropMngrHashEnum.Value as GridGroupPropertiesManager;
                if (currentGridManager == gridPropertiesManager)
                {
                    GridControl gridControlInstance = gridPropMngrHashEnum.Key as GridControl;
                    IPropertyValue iProp = e.PropValueObj as IPropertyValue;
                    gridControlInstance.Model[e.Row, e.Col].BackColor = iProp.GetBackColor();
                    break;
                }
            }
        }

        #endregion

        #region Draw String

        /// <summary>
        /// <code>gridControlInstance_Paint</code> is the event handler for <code>GridControl.Paint</code>
        /// event.
        /// </summary>
        /// <param name="sender">
        /// Represents the GridControl.
        /// </param>
        /// <param name="e">
        /// Represents the PaintEventArgs.
        /// </param>
        private void gridControlInstance_Paint(object sender, PaintEventArgs e)
        {
            // Draws the manager's header text, the component name with its item count, across row
            // 0 at full grid width in the font and color of the Column Header style, after the
            // grid paints.
            GridControl gridControlInstance = sender as GridControl;

            if (GridGroupPropsManagerHash[gridControlInstance] != null)
            {
                GridGroupPropertiesManager gridGroupPropsManager = GridGroupPropsManagerHash[gridControlInstance] as GridGroupPropertiesManager;

                GridStyleInfo gsInfo = gridControlInstance.BaseStylesMap["Column Header"].StyleInfo;
                int rowIndexStart = gridControlInstance.RowIndexToVScrollPixelPos(0);//border-thickness of grid 
                int colIndexStart = gridControlInstance.ColIndexToHScrollPixelPos(0);//border-thickness of grid 
                int height = gridControlInstance.RowHeights.GetSize(0);// (0) for 1st row  
                StringFormat drawFormat = new StringFormat();
                drawFormat.Alignment = StringAlignment.Near;
                drawFormat.LineAlignment = StringAlignment.Center;
                System.Drawing.Graphics graphicsInstance = e.Graphics;
                int width = gridControlInstance.Width;
                graphicsInstance.DrawString(gridGroupPropsManager.HeaderText, gsInfo.GdipFont, new SolidBrush(gsInfo.TextColor), new RectangleF((float)rowIndexStart, (float)colIndexStart, (float)width, (float)height), drawFormat);
            }
        }

        #endregion

        #region Event Overloads

        /// <summary>
        /// After a reconnect every grid's values are rebound and redrawn.
        /// </summary>
        private void _bellatorApp_ReconnectCompleted(object sender, EventArgs e)
        {
            IDictionaryEnumerator gridControlGPEnum = GridGroupPropsManagerHash.GetEnumerator();

            while (gridControlGPEnum.MoveNext())
            {
                GridControl gridControlInstance = (GridControl)gridControlGPEnum.Key;
                GridGroupPropertiesManager gridControlManager = (GridGroupPropertiesManager)gridControlGPEnum.Value;

                InitializeGroupPropertyValues(gridControlInstance, gridControlManager);
            }
        }

        private void RunControllerObj_RunCycleCompleted(object sender, EventArgs e)
        {
        }

        private void gridControlInstance_RowsMoving(object sender, GridRangeMovingEventArgs e)
        {
            GridControl gridControlInstance = sender as GridControl;
            // Moves from or into header rows are cancelled. Accepted moves are recorded as from,
            // count and target for the saved layout, and the row header list is reordered in step.
            if (e.Target < DATA_ROW_START || e.From < DATA_ROW_START)
            {
                e.Cancel = true;
            }
            else
            {
                _gridPersistance._arrGridRowMove[0].Add(e.From);
                _gridPersistance._arrGridRowMove[1].Add(e.Count);
                _gridPersistance._arrGridRowMove[2].Add(e.Target);
                if (GridGroupPropsManagerHash[gridControlInstance] != null)
                {
                    GridGroupPropertiesManager gridGroupPropsManager = GridGroupPropsManagerHash[gridControlInstance] as GridGroupPropertiesManager;
                    GroupedViewUtilities.RowMovement(e.From, e.Target, e.Count, gridGroupPropsManager.RowHeaderCellList, DATA_ROW_START);
                }
            }
        }

        /// <summary>
        /// After a row move values are rebound to their new positions, any edit is ended, and the
        /// sort glyph in row 1 is cleared since rows may no longer be in sorted order.
        /// </summary>
        private void gridControlInstance_RowsMoved(object sender, GridRangeMovedEventArgs e)
        {
            GridControl gridControlInstance = sender as GridControl;
            if (GridGroupPropsManagerHash[gridControlInstance] != null)
            {
                GridGroupPropertiesManager gridGroupPropsManager = GridGroupPropsManagerHash[gridControlInstance] as GridGroupPropertiesManager;
                InitializeGroupPropertyValues(gridControlInstance, gridGroupPropsManager);
                if (gridControlInstance.CurrentCell.IsEditing)
                    gridControlInstance.CurrentCell.EndEdit();

                for (int gridColLoop = 1; gridColLoop <= gridControlInstance.ColCount; gridColLoop++)
                {
                    if (gridControlInstance[HEADER_ROW + 1, gridColLoop].CellType == "ColumnHeaderCell")
                    {
                        gridControlInstance[HEADER_ROW + 1, gridColLoop].CellType = "Header";
                        break;
                    }
                }
            }
        }

        private void gridControlInstance_SelectionChanged(object sender, GridSelectionChangedEventArgs e)
        {
            GridControl gridControlInstance = sender as GridControl;
            // Acts on a selection starting in row 0 at a data column, and there only when it comes
            // from setting the current cell; selections elsewhere disable the move buttons.
            if ((e.Range.Top == HEADER_ROW) && (e.Range.Left >= DATA_COL_START))
            {
                if (e.Reason != GridSelectionReason.SetCurrentCell)
                    return;
                // Highlight entire modes of the selected Column
                int modesCount = 0;
                ArrayList selectedModes = new ArrayList();
                // Visible modes are those with ViewSelection; the first and last give the mode
                // range.
                foreach (BELLATORMode mode in BELLATORModel.ProjectModes)
                {
                    if (mode.ViewSelection == true)
                    {
                        modesCount++;
                        selectedModes.Add(mode);
                    }
                }

                string rangeModeIDFrom = null;
                string rangeModeIDTo = null;

                if (selectedModes.Count > 0)
                {
                    BELLATORMode modeFrom = selectedModes[0] as BELLATORMode;
                    BELLATORMode modeTo = selectedModes[selectedModes.Count - 1] as BELLATORMode;
                    rangeModeIDFrom = modeFrom.ModeId;
                    rangeModeIDTo = modeTo.ModeId;
                }

                if (GridGroupPropsManagerHash[gridControlInstance] != null)
                {
                    GridGroupPropertiesManager gridGroupPropsManager = GridGroupPropsManagerHash[gridControlInstance] as GridGroupPropertiesManager;
                    ArrayList arrayColHeaderCellList = gridGroupPropsManager.ColHeaderCellList;

                    GroupColHeaderCell groupColHeaderCellInstanceFrom = arrayColHeaderCellList[(e.Range.Left - DATA_COL_START)] as GroupColHeaderCell;
                    GroupColHeaderCell groupColHeaderCellInstanceTo = arrayColHeaderCellList[(e.Range.Right - DATA_COL_START)] as GroupColHeaderCell;

                    // If the selection runs from the first to the last visible mode, it is widened
                    // to the columns of every project mode and the move buttons are enabled.
                    // Example: modes 1 to 4, visible 2 to 3, selection columns 3 to 4: offsets 2 -
                    // 1 = 1 and 4 - 3 = 1 give columns 2 to 5.
                    if (groupColHeaderCellInstanceFrom.ModeID == rangeModeIDFrom &&
                        groupColHeaderCellInstanceTo.ModeID == rangeModeIDTo)
                    {
                        BELLATORMode defModeFrom = BELLATORModel.ProjectModes[0];
                        BELLATORMode defModeTo = BELLATORModel.ProjectModes[(BELLATORModel.ProjectModes.Count - 1)];
                        int offsetFrom = Int32.Parse(rangeModeIDFrom, Valnoria.BusinessObjects.SymConverter.Culture) - Int32.Parse(defModeFrom.ModeId, Valnoria.BusinessObjects.SymConverter.Culture);
                        int offsetTo = Int32.Parse(defModeTo.ModeId, Valnoria.BusinessObjects.SymConverter.Culture) - Int32.Parse(rangeModeIDTo, Valnoria.BusinessObjects.SymConverter.Culture);
                        int fromCol = (e.Range.Left - offsetFrom);
                        int toCol = (e.Range.Right + offsetTo);
                        gridControlInstance.Selections.ChangeSelection
                            (gridControlInstance.Selections.Ranges.ActiveRange,
                            GridRangeInfo.Cells(HEADER_ROW, fromCol, gridControlInstance.RowCount, toCol),
                            false);

                        // Handle the display of Estimtes to Actual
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

        private void gridControlInstance_ColsMoving(object sender, GridRangeMovingEventArgs e)
        {
            GridControl gridControlInstance = sender as GridControl;
            if (GridGroupPropsManagerHash[gridControlInstance] != null)
            {
                GridGroupPropertiesManager gridGroupPropsManager = GridGroupPropsManagerHash[gridControlInstance] as GridGroupPropertiesManager;
                // The column header list is reordered in step with the move, then the move is
                // recorded for the saved layout.
                GroupedViewUtilities.ColMovement(e.From, e.Target, e.Count, gridGroupPropsManager.ColHeaderCellList, DATA_COL_START);
            }

            _gridPersistance._arrGridColMove[0].Add(e.From);
            _gridPersistance._arrGridColMove[1].Add(e.Count);
            _gridPersistance._arrGridColMove[2].Add(e.Target);
        }

        private void Model_ClipboardPaste(object sender, Syncfusion.Windows.Forms.Grid.GridCutPasteEventArgs e)
        {
            GridModel senderModel = sender as GridModel;
            // The edit is ended so the paste does not land in an open editor.
            senderModel.CurrentCellInfo.GridView.CurrentCell.EndEdit();
            GridControl gridControlInstance = senderModel.CurrentCellInfo.GridView as GridControl;
            if (GridGroupPropsManagerHash[gridControlInstance] == null)
            {
                return;
            }
            else
            {
                GridGroupPropertiesManager gridGroupPropsManager = GridGroupPropsManagerHash[gridControlInstance] as GridGroupPropertiesManager;

                IDataObject clipdata = Clipboard.GetDataObject();
                if (clipdata.GetDataPresent(typeof(string)))
                {
                    string text = (string)clipdata.GetData(typeof(string));
                    // Clipboard text is split into rows on CRLF and cells on tabs; each selected
                    // range starts again from the first clipboard row.
                    string[] textRow = text.Split(new string[] { "\r\n" }, StringSplitOptions.None);
                    string[] tab = null;
                    GridRangeInfoList rngList = null;
                    if (gridControlInstance.Selections.GetSelectedRanges(out rngList, true))
                    {
                        foreach (GridRangeInfo rangeInfo in (System.Collections.IEnumerable)rngList)
                        {
                            int row = 0;
                            for (int iRow = rangeInfo.Top; iRow <= rangeInfo.Bottom; iRow++)
                            {
                                if (row < textRow.Length)
                                {
                                    string rowTab = textRow[row++];
                                    int col = 0;
                                    tab = rowTab.Split('\t');
                                    for (int iCol = rangeInfo.Left; iCol <= rangeInfo.Right; iCol++)
                                    {
                                        if (col < tab.Length)
                                        {
                                            string cellVal = tab[col++];
                                            // Header cells take a clipboard cell but are not
                                            // written.
                                            if (iRow < DATA_ROW_START || iCol < DATA_COL_START)
                                            {
                                                continue;
                                            }
                                            ArrayList colHeaderCellList = gridGroupPropsManager.ColHeaderCellList;
                                            GroupColHeaderCell colCellInstance = colHeaderCellList[iCol - DATA_COL_START] as GroupColHeaderCell;
                                            string modeID = colCellInstance.ModeID;
                                            BELLATORMode mode = BELLATORModel.Modes.GetModeByID(modeID);
                                            // A column whose mode is not in view gives back the
                                            // clipboard cell, so the next column takes it.
                                            // Example: range columns 2 to 4 with column 3's mode
                                            // hidden and text a, b: column 2 gets a and column 4
                                            // gets b.
                                            if (!mode.ViewSelection)
                                            {
                                                col--;
                                                continue;
                                            }
                                            object siteGroupPropObj = GetGroupPropertyValueObject(gridGroupPropsManager, iRow, iCol);
                                            // Missing or non-editable values take their clipboard
                                            // cell and are skipped.
                                            if (siteGroupPropObj != null)
                                            {
                                                IPropertyValue iPropValue = siteGroupPropObj as IPropertyValue;
                                                if (iPropValue.GetEditableState() == false)
                                                {
                                                    continue;
                                                }
                                            }
                                            else
                                            {
                                                continue;
                                            }
                                            // The cell shows the pasted text, then
                                            // changePropertyValue writes it; a value failing its
                                            // data type shows a message and the loop continues.
                                            gridControlInstance[iRow, iCol].Text = cellVal;
                                            changePropertyValue(gridControlInstance, gridGroupPropsManager, iRow, iCol, cellVal);
                                        }
                                    }
                                }
                            }
                        }
                        // Marking the paste handled stops the grid's own paste.
                        e.Result = true;
                        e.Handled = true;
                    }
                }
            }
        }

        private void gridControlInstance_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                bool isEditable = true;
                GridControl gridControlInstance = sender as GridControl;
                // Delete outside an edit clears the active range after confirmation, but only if
                // every existing value in it is editable.
                if (e.KeyCode == Keys.Delete && !(gridControlInstance.CurrentCell.IsEditing))
                {
                    GridRangeInfoList rangeList = new GridRangeInfoList();
                    gridControlInstance.Selections.GetSelectedRanges(out rangeList, true);
                    int topIndex = rangeList.ActiveRange.Top;
                    int bottomIndex = rangeList.ActiveRange.Bottom;
                    int rightIndex = rangeList.ActiveRange.Right;
                    int leftIndex = rangeList.ActiveRange.Left;
                    GridGroupPropertiesManager gridGroupPropsManager = GridGroupPropsManagerHash[gridControlInstance] as GridGroupPropertiesManager;
                    ArrayList arrayRowHeaderCellList = gridGroupPropsManager.RowHeaderCellList;
                    ArrayList arrayColHeaderCellList = gridGroupPropsManager.ColHeaderCellList;

                    if (GridGroupPropsManagerHash[gridControlInstance] == null)
                    {
                        e.Handled = true;
                        return;
                    }
                    for (int iRow = topIndex; iRow <= bottomIndex; iRow++)
                    {
                        for (int iCol = leftIndex; iCol <= rightIndex; iCol++)
                        {
                            GroupRowHeaderCell groupRowHeaderCellInstance = (GroupRowHeaderCell)arrayRowHeaderCellList[(iRow - DATA_ROW_START)];
                            string headerLookUpMaterialID = groupRowHeaderCellInstance.GroupPropertyType;
                            GroupColHeaderCell groupColHeaderCellInstance = (GroupColHeaderCell)arrayColHeaderCellList[(iCol - DATA_COL_START)];
                            object siteGroupPropObj = GetGroupPropertyValueObject(gridGroupPropsManager, iRow, iCol);
                            if (siteGroupPropObj != null)
                            {
                                IPropertyValue iPropValue = siteGroupPropObj as IPropertyValue;

                                if (iPropValue.GetEditableState() == false)
                                {
                                    isEditable = false;
                                    e.Handled = true;
                                    // A non-editable value marks the key handled and blocks the
                                    // clear; the break leaves only the inner loop.
                                    break;
                                }
                            }

                        }
                    }
                    if (isEditable == true)
                    {
                        // No keeps the values and marks the key handled; Yes clears each cell
                        // through cascadeChangesToPropValues.
                        DialogResult Result = MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_DELETE_VALUE", "SID_LABEL", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                        if (Result == DialogResult.No)
                        {
                            e.Handled = true;

                        }
                        else
                        {
                            for (int iRow = topIndex; iRow <= bottomIndex; iRow++)
                            {
                                for (int iCol = leftIndex; iCol <= rightIndex; iCol++)
                                {
                                    cascadeChangesToPropValues(gridControlInstance, gridGroupPropsManager, iRow, iCol);
                                }
                            }
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                // Errors are logged, including a range that reaches header rows or columns and
                // gives a negative header-list index.
                MessageLogger.Logger.LogMessage(typeof(BELLATORSiteComponentGroupProperties), ex.Message, MessageLogger.Logger.Level.ERRORS);
            }
        }

        #endregion
    }
    #endregion
}
