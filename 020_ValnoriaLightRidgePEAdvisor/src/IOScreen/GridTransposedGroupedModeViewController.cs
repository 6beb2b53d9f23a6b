using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Collections;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
using System.Xml.Serialization;
using System.Web;
using System.Timers;


using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Syncfusion.Grouping;
using Syncfusion.Drawing;


using Valnoria.LightRidge.PEAdvisor.GridUtilities;
using Valnoria.Globals;
using Valnoria.Globals.Enums;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects.Utilities;
using Valnoria.LightRidge.PEAdvisor.UserControls;
using Valnoria.Utils.MessageDispatcher;
using Valnoria.Utils.MessageLogger;
using Valnoria.Utils.Validator;

using MessageBox = System.Windows.Forms.MessageBox;
using IComponent = Valnoria.LightRidge.BusinessObjects.IComponent;
using Valnoria.LightRidge.PEAdvisor.IOScreen;
using Valnoria.Utils.HeaderDispatcher;
using Valnoria.LightRidge.PEAdvisor.DataStore;

namespace Valnoria.LightRidge.PEAdvisor.IOScreen
{
	/// <summary>
	/// One instance owns every grid that LoadPanel builds and is the target of all their event
	/// handlers, so the fields below are shared by all of those grids rather than kept per grid.
	/// </summary>
	public class GridTransposedGroupedModeViewController: IGridFactory
    {
        #region constants
        /// <summary>
        /// Grid layout used throughout: row 0 carries the header text painted by
        /// gridControlInstance_Paint, row 1 the property names (with the component header at column
        /// 1), row 2 the mode names, row 3 the unit combo boxes, and data starts at row 4. Column 1
        /// holds component names, column 2 the unit label, and data starts at column 3.
        /// PROPERTIES_ROW and COMPONENT_ROW are both 1, so either can address the first header row.
        /// </summary>
        private const int PROPERTIES_COL = 2;
        private const int PROPERTIES_ROW = 1;
        private const int MODES_ROW = 2;
        private const int COMPONENT_ROW = 1;
        private const int COMPONENT_COL = 1;
        private const int HEADER_ROW = 0;
        private const int COL_SPAN = 2;
        private const int UOM_COL = 2;
        private const int UOM_ROW = 3;
        private const int DATA_COL_START = 3;
        private const int DATA_ROW_START = 4;
        /// <summary>
        /// LoadPanel passes these to FreezeRange, so rows 0 to 2 and columns 0 to 1 stay in place
        /// while the data area scrolls.
        /// </summary>
        private const int FREEZE_ROW_START = 0;
        private const int FREEZE_ROW_END = 2;
        private const int FREEZE_COL_START = 0;
        private const int FREEZE_COL_END = 1;


        #endregion

        #region variables

        /// <summary>
        /// Application object taken from the AppDomain in the constructor; it supplies the database
        /// manager, main frame, run controller and the binding and override helpers used below.
        /// </summary>
        private BELLATORApp _bellatorApp;
        /// <summary>
        /// Outer panels in creation order, one per grid; the same list is handed to the persistence
        /// helpers as their GridCollection when settings are loaded or saved.
        /// </summary>
        private ArrayList _pnlCollection = new ArrayList();
        /// <summary>
        /// Maps each GridControl (key) to its GridControlManager (value). Handlers use a missing
        /// entry as the signal to return early or cancel, and the color and tip handlers scan it in
        /// the other direction to find the grid for a manager.
        /// </summary>
        private Hashtable _gridManagerHash = new Hashtable();
        /// <summary>
        /// Reassigned for every grid LoadPanel builds, so after loading it refers to the controller
        /// of the last grid only; each grid keeps its own controller in its
        /// MouseControllerDispatcher.
        /// </summary>
        private CommentMouseController _commentMouseControler;
        private SearchCriteria _searchCriteria = new SearchCriteria();
        /// <summary>
        /// Set by HideProperties and read by HideModes when columns are hidden.
        /// </summary>
        private ArrayList _unSelectedRecords = new ArrayList();
        /// <summary>
        /// Persistence helper that LoadPanel loads saved settings into;
        /// gridControlInstance_ColsMoved also appends column moves to it.
        /// </summary>
        private GridPersistanceUtil _gridPersistance = new GridPersistanceUtil();
        /// <summary>
        /// Filled from the database at the start of LoadPanel and consulted by createHeaders to
        /// pick a user-specific display unit for a property.
        /// </summary>
        private BELLATORSearchCriteriaUserSpecificUIUOMs _searchCriteriaUserSpecficUIUOMs = new BELLATORSearchCriteriaUserSpecificUIUOMs();
        /// <summary>
        /// Scratch tip-style wrapper, replaced on every use; no state carries over between calls.
        /// </summary>
        private GridExcelTipStyleProperties _style;
        /// <summary>
        /// Starts true; when false, the IsTrack and IsTrended handlers leave the recorded/trended
        /// tips alone.
        /// </summary>
        private bool _recTrendDisplayFlag = true;
        /// <summary>
        /// Persistence helper used by both Save overloads; row and column moves from the Moving
        /// handlers are appended to it, so they are part of what Save serializes.
        /// </summary>
        private GridPersistanceUtil _gutil = new GridPersistanceUtil();
        /// <summary>
        /// Static, so they hold the most recently opened recorded and trended component windows
        /// across all instances of this class.
        /// </summary>
        public static ResultComponentsWindow rsComponents;
        public static ResultComponentsWindow rsComponentsTrend;
        #endregion

        public GridTransposedGroupedModeViewController()
        {
            // The "as" cast yields null when the AppDomain slot is empty or holds another type;
            // LoadPanel and most handlers dereference this field without a check.
            _bellatorApp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
        }
        #region Implementation of IGridFactory


        private bool isRecordEventSet = false;
        private bool isTrendEventSet = false;
        /// <summary>
        /// Builds one grid per row of the split component collection, then restores saved grid
        /// settings if the search query refers to a user setting record. The order inside the loop
        /// matters: the manager must be in GridManagerHash before createGrid and the synthetic
        /// header click, because the click handler looks the manager up there.
        /// </summary>
        public void LoadPanel(ArrayList custCollection, BELLATORSearchCriteriaItemProperties srchCriteriaItemProperties)
        {

            int numRows;
            int numCols;
            // SplitComponents returns a two-dimensional array of CustomCollection cells and
            // reports its size through numRows and numCols; each grid takes all numCols
            // collections of one row.
            object[,] compCollection = IOScreenUtilities.SplitComponents(custCollection, out numRows, out numCols);
            // The user-specific display units must be loaded before createGrid runs, because
            // createHeaders reads them to choose the unit for each property column.
            _bellatorApp.DBManagerObj.PopulateCollection(_searchCriteriaUserSpecficUIUOMs);

            for (int iRow = 0; iRow < numRows; iRow++)
            {

                // Example: a row holding two collections with 5 and 3 components whose properties
                // give 4 distinct IDs, in a project with 3 modes, yields ph = 5 + 3 + 3 = 11 and
                // pw = 4 * 3 + 2 = 14, so data occupies rows 4 to 11 and columns 3 to 14.
                int pw = GetGridColCount(compCollection, iRow, numCols);
                int ph = GetGridRowCount(compCollection, iRow, numCols);



                GridControl gridControlPropertyMode = new GridControl();
                gridControlPropertyMode.Dock = DockStyle.Fill;
                Panel outerPnlPropertyMode = new Panel();
                outerPnlPropertyMode.Dock = DockStyle.Top;
                outerPnlPropertyMode.Controls.Add(gridControlPropertyMode);
                // RowCount and ColCount are the last row and column indexes here, which is why the
                // header rows and columns are added into ph and pw rather than counted separately.
                gridControlPropertyMode.RowCount = ph;
                gridControlPropertyMode.ColCount = pw;

                _pnlCollection.Add(outerPnlPropertyMode);

                // Events are registered before the grid is filled, so the handlers are already
                // attached when the synthetic CellClick below runs.
                registerGridEvents(gridControlPropertyMode);
                // Column movement is not supported by this view (LeftColMovement and
                // RightColMovement do nothing), so the main frame's movement buttons are switched
                // off for as long as this view is loaded.
                _bellatorApp.MainFrame.BarItemLeftColMovement.Enabled = false;
                _bellatorApp.MainFrame.BarItemRightColMovement.Enabled = false;

                gridControlPropertyMode.Rows.FreezeRange(FREEZE_ROW_START, FREEZE_ROW_END);
                gridControlPropertyMode.Cols.FreezeRange(FREEZE_COL_START, FREEZE_COL_END);

                // Each grid gets its own manager holding its row list, column list and header
                // tables; GridData points at the whole split array, not just this row.
                GridControlManager gridManager = new GridControlManager();
                gridManager.GridData = compCollection;
                // The four manager events are routed back to handlers here, which find the owning
                // grid by searching GridManagerHash for this manager and then recolor or retip one
                // cell.
                gridManager.ForeColorChanged += new GridControlManager.ForeColorChangesDel(gridManager_ForeColorChanged);
                gridManager.BackColorChanged += new GridControlManager.BackColorChangesDel(gridManager_BackColorChanged);
                gridManager.IsTrackChanged += new GridControlManager.IsTrackChangesDel(gridManager_IsTrackChanged);
                gridManager.IsTrendedChanged += new GridControlManager.IsTrendedChangesDel(gridManager_IsTrendedChanged);
                GridManagerHash.Add(gridControlPropertyMode, gridManager);
                // BindingCalled fires when a bound model value changes;
                // bindingManager_BindingCalled then re-renders that cell in its display unit.
                gridManager.BindingManager.BindingCalled += new BELLATORBindingManager.BindingCallDel(bindingManager_BindingCalled);
                createGrid(gridControlPropertyMode, compCollection, iRow, gridManager, srchCriteriaItemProperties);

                // Adds the comment mouse controller to this grid's dispatcher so it receives the
                // grid's mouse input.
                _commentMouseControler = new CommentMouseController(gridControlPropertyMode);
                gridControlPropertyMode.MouseControllerDispatcher.Add(_commentMouseControler);
                //Trigger the CellClick event on the plant item header cell. Raising a 
                //CellClick event there sorts the grid and initializes the property values.
                gridControlPropertyMode.RaiseCellClick(PROPERTIES_ROW, COMPONENT_COL, new MouseEventArgs(MouseButtons.Left, 1, PROPERTIES_ROW, COMPONENT_COL, 1));
                // Subscribed once per grid built; the handler has no body.
                _bellatorApp.RunControllerObj.RunCycleCompleted += new EventHandler(RunControllerObj_RunCycleCompleted);
            }
            // A saved layout is applied only after all grids exist, because the persistence helper
            // receives the full panel collection and matches settings against it.
            if (SearchQuery.SearchQuery.UserSettingsID != null)
            {
                BELLATORUserSetting objBELLATORUserSetting = new BELLATORUserSetting();
                // Single quotes in the ID are doubled so the value stays inside the quoted string
                // literal of the WHERE clause.
                _bellatorApp.DBManagerObj.PopulateObject(objBELLATORUserSetting, typeof(BELLATORUserSetting), " WHERE ID='" + SearchQuery.SearchQuery.UserSettingsID.Replace("'", "''") + "'");

                if (objBELLATORUserSetting != null)
                {
                    // The stored bytes are loaded into the persistence helper first;
                    // LoadGridSettings then applies them to the panels under the key of this
                    // class's full type name.
                    _gridPersistance.SetBytesToUserSettingsXml(objBELLATORUserSetting.UserSettings);
                    _gridPersistance.GridCollection = GetPanelCollection();
                    GridPersistance.LoadGridSettings(this.GetType().ToString());
                }
            }

        }

        /// <summary>
        /// Gets the panel collection.
        /// </summary>
        /// <returns></returns>
        public ArrayList GetPanelCollection()
        {
            return PanelCollection;
        }

        /// <summary>
        /// Saves the grid layout into a user setting record and then saves the query itself with
        /// its name, description, group level and published flag.
        /// </summary>
        public void Save(string name, string desc, BELLATORSearchGroupLevel srchGroupLevel, bool isPublished)
        {

            // The same full type name is the key LoadPanel passes to LoadGridSettings, so saved
            // settings are restored by this class.
            SearchQuery.SearchQuery.TemplateClass = this.GetType().ToString();

            GridPersistanceUtil gridPersistUtil = _gutil;
            gridPersistUtil.GridCollection = _pnlCollection;
            // Serializes the current layout of every panel, including the row and column moves
            // collected in _gutil, before the bytes are read below.
            gridPersistUtil.SaveGridSettings(true, true);

            string prevSavedId = SearchQuery.SearchQuery.ID;
            BELLATORUserSetting objBELLATORUserSetting = new BELLATORUserSetting();
            // A new BELLATORUserSetting supplies its ID for the first save. Later saves reuse the
            // stored ID: the old row is loaded, deleted, and then the same object is inserted
            // again with the new bytes.
            if (SearchQuery.SearchQuery.UserSettingsID == null)
            {
                SearchQuery.SearchQuery.UserSettingsID = objBELLATORUserSetting.ID;
            }
            else
            {
                _bellatorApp.DBManagerObj.PopulateObject(objBELLATORUserSetting, typeof(BELLATORUserSetting), " WHERE ID='" + SearchQuery.SearchQuery.UserSettingsID.Replace("'", "''") + "'");
                objBELLATORUserSetting.ObjectState = DBOperation.Delete;
                _bellatorApp.DBManagerObj.CommitObject(objBELLATORUserSetting);
            }


            string assignedUserID = "";
            // An empty or null user ID on the query falls back to the user ID of the current
            // access-control model, so the record is always committed under some user ID.
            if (SearchQuery.SearchQuery.UserID == "" || SearchQuery.SearchQuery.UserID == null)
                assignedUserID = _bellatorApp.DBManagerObj.AccessControlModel.UserID;
            else
                assignedUserID = SearchQuery.SearchQuery.UserID;


            // The same object serves both cases: a fresh one keeps the ID just written into the
            // query, and a loaded-then-deleted one keeps the loaded ID, so the insert reuses the
            // ID the query refers to.
            objBELLATORUserSetting.UserSettings = _gutil.GetUserSettingsXmlBytes();
            objBELLATORUserSetting.ObjectState = DBOperation.Insert;
            _bellatorApp.DBManagerObj.CommitObject(objBELLATORUserSetting, assignedUserID);


            // The query is saved after the settings record, so the UserSettingsID written above is
            // present on the query when it is stored.
            IOScreenUtilities.SaveQuery(name, desc, srchGroupLevel, GridManagerHash, SearchQuery, isPublished);

        }

        /// <summary>
        /// Export, Print and PrintPreview each pass the whole manager table to IOScreenUtilities
        /// and add nothing of their own.
        /// </summary>
        public GridControl Export()
        {

            return IOScreenUtilities.Export(GridManagerHash);

        }

        public void Print()
        {

            IOScreenUtilities.Print(GridManagerHash);

        }

        public void PrintPreview()
        {
            IOScreenUtilities.PrintPreview(GridManagerHash);

        }


        #endregion

        #region Variable Properties
        private Hashtable GridManagerHash
        {
            get { return _gridManagerHash; }
            set { _gridManagerHash = value; }
        }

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

        private GridPersistanceUtil GridPersistance
        {
            get { return _gridPersistance; }
            set { _gridPersistance = value; }
        }
        #endregion

        #region ISearchCriteria Members

        /// <summary>
        /// Holds the outer search criteria; the saved query, its user ID and its user settings ID
        /// are reached through SearchQuery.SearchQuery.
        /// </summary>
        public SearchCriteria SearchQuery
        {
            get
            {
                return _searchCriteria;
            }
            set
            {
                _searchCriteria = value;

            }
        }
        #endregion

        /// <summary>
        /// Stores the unselected records for HideModes and then reapplies column hiding for all
        /// grids.
        /// </summary>
        public void HideProperties(ArrayList arrayUnSelectedRecords)
        {
            UnSelectedRecords = arrayUnSelectedRecords;
            HideModes();
        }
        /// <summary>
        /// Hides component rows across all grids; DATA_ROW_START tells the helper where data rows
        /// begin.
        /// </summary>
        public void HideComponents(ArrayList arrayUnSelectedRecords)
        {
            IOScreenUtilities.HideRows(arrayUnSelectedRecords, GridManagerHash, DATA_ROW_START);
        }
        /// <summary>
        /// Revalidates every grid if any project mode reports a changed "Type" column, then hides
        /// the columns of unselected records and the columns of hidden modes.
        /// </summary>
        public void HideModes()
        {
            Cursor.Current = Cursors.WaitCursor;
            Cursor.Show();
            // The break after the first matching mode means the grids are revalidated once,
            // however many modes changed.
            foreach (BELLATORMode objMode in BELLATORModel.ProjectModes)
            {
                if (objMode.ArrListUpdatedColNames.Contains("Type"))
                {
                    foreach (DictionaryEntry hashGData in GridManagerHash)
                    {
                        GridControl gridControl = hashGData.Key as GridControl;
                        GridControlManager gridControlManager = hashGData.Value as GridControlManager;
                        ValidatePropertyValues(gridControl, gridControlManager);
                    }
                    break;
                }
            }

            // Column hiding runs after revalidation, so cells that are about to be hidden are
            // still recolored.
            IOScreenUtilities.HideColumns(UnSelectedRecords, GridManagerHash, DATA_COL_START);
            IOScreenUtilities.HideModes(GridManagerHash, DATA_COL_START);
            Cursor.Current = Cursors.Default;
        }
        /// <summary>
        /// Revalidates every data cell of one grid and reapplies its colors and recorded/trended
        /// tip. BeginUpdate and EndUpdate(true) wrap the loop so the grid repaints once at the end
        /// instead of per cell.
        /// </summary>
        private void ValidatePropertyValues(GridControl gridControl, GridControlManager gridControlManager)
        {
            gridControl.BeginUpdate();
            int numModes = BELLATORModel.ProjectModes.Count;
            ArrayList lstSubComponents = gridControlManager.SortManagerList;
            ArrayList lstProperties = gridControlManager.ColHeaderCellList;
            Hashtable hashSubComponentRows = gridControlManager.RowHeader;
            Hashtable hashColHeaders = gridControlManager.ColHeader;
            // RowHeader holds one entry per component plus the header entry at key 0, and
            // ColHeader one per data column plus keys 0 and 1. Example: 8 components and 12 data
            // columns give counts 9 and 14, so iRow runs 4 to 11 and iCol 3 to 14.
            for (int iRow = DATA_ROW_START; iRow < (hashSubComponentRows.Count + DATA_ROW_START - 1); iRow++)
            {
                for (int iCol = DATA_COL_START; iCol < (hashColHeaders.Count + DATA_COL_START - 2); iCol++)
                {
                    IOSortManager rowData = lstSubComponents[iRow - DATA_ROW_START] as IOSortManager;
                    string ssubCompId = rowData.ID;
                    Type objType = rowData.ObjectType;
                    ColHeaderCell colData = lstProperties[iCol - DATA_COL_START] as ColHeaderCell;
                    string modeID = colData.ModeID;
                    string propID = colData.ID;
                    // Each cell is looked up by the column's own mode, so only values that exist
                    // for that exact mode are validated; cells with no value object are left as
                    // they are.
                    object objProperty = BELLATORModel.GetPropertyValueObject(objType, modeID, propID, ssubCompId);
                    if (objProperty != null)
                    {
                        IPropertyValue iPropValue = objProperty as IPropertyValue;
                        iPropValue.Validate();
                        SetColor(iPropValue, gridControl.Model[iRow, iCol]);
                        SetRecordedNotification(iPropValue, gridControl.Model[iRow, iCol]);
                    }

                }
            }
            gridControl.EndUpdate(true);
        }


        /// <summary>
        /// Removes the model bindings of every grid's manager, so model changes no longer push text
        /// into the cells until InitializePropertyValues binds them again.
        /// </summary>
        public void ClearAllBindings()
        {
            foreach (DictionaryEntry hashGData in GridManagerHash)
            {
                GridControlManager gridControlManager = hashGData.Value as GridControlManager;
                ClearBindings(gridControlManager);
            }
        }

        public void ClearSort()
        {
            IOScreenUtilities.ClearSort(GridManagerHash);
        }
        /// <summary>
        /// Both movement methods do nothing; LoadPanel disables the matching toolbar items.
        /// </summary>
        public void LeftColMovement()
        {
            //not needed in this type of view

        }
        public void RightColMovement()
        {

        }

        /// <summary>
        /// Switches the display units of one grid to the units of the given measurement system and
        /// re-renders its values. Only the first grid found whose current cell is active is
        /// changed; the loop stops there.
        /// </summary>
        public void ChangeUOMSet(string measSysID)
        {

            IDictionaryEnumerator objEnumerator = GridManagerHash.GetEnumerator();
            while (objEnumerator.MoveNext())
            {
                DictionaryEntry entry = (DictionaryEntry)objEnumerator.Current;
                GridControl gridControl = (GridControl)entry.Key;
                GridControlManager gridControlManager = (GridControlManager)entry.Value;
                if (gridControl.CurrentCell.IsActive)
                {
                    // Loop index j maps to list index j - 2 and grid column j + 1, so list entry k
                    // is still column k + 3. Example: j = 2 reads entry 0 and writes the unit name
                    // into column 3.
                    for (int j = PROPERTIES_COL; j < gridControl.ColCount; j++)
                    {
                        try
                        {
                            ArrayList lstProperties = gridControlManager.ColHeaderCellList;
                            ColHeaderCell colData = lstProperties[j - 2] as ColHeaderCell;
                            string typeid = colData.UOMTypeId;
                            // The new display unit is the locale unit the measurement system
                            // defines for the column's unit type.
                            string strUIUOMId = BELLATORModel.ChildModel.MeasSysDef.GetLocaleUOM(measSysID, typeid);
                            colData.UIUOMId = strUIUOMId;

                            // UIUOMHash is keyed by property ID alone, so every mode column of one
                            // property writes the same entry and the last one written stays.
                            if (gridControlManager.UIUOMHash.ContainsKey(colData.ID))
                            {
                                gridControlManager.UIUOMHash[colData.ID] = strUIUOMId;
                            }
                            else
                            {
                                gridControlManager.UIUOMHash.Add(colData.ID, strUIUOMId);
                            }

                            string uomName = BELLATORModel.ChildModel.GetUOMNameFromID(strUIUOMId);
                            gridControl.Model[UOM_ROW, j + 1].Text = uomName;
                        }
                        catch (Exception exc)
                        {
                            Logger.LogMessage(this.GetType(), "Exception in changing UOMSet:- " + exc.Message, Logger.Level.ERROR);
                        }
                    }
                    // Values are re-rendered after all headers are updated, so every cell uses the
                    // column's new UIUOMId.
                    InitializePropertyValues(gridControl, gridControlManager);
                    break;
                }
            }
        }

        /// <summary>
        /// Same settings save as the overload above, but the record is committed under the query's
        /// UserID as it stands, and IOScreenUtilities.Save receives the query ID read before any
        /// change.
        /// </summary>
        public void Save()
        {
            string prevSavedId = SearchQuery.SearchQuery.ID;

            GridPersistanceUtil gridPersistUtil = _gutil;
            gridPersistUtil.GridCollection = _pnlCollection;
            gridPersistUtil.SaveGridSettings(true, true);

            BELLATORUserSetting objBELLATORUserSetting = new BELLATORUserSetting();
            if (SearchQuery.SearchQuery.UserSettingsID == null)
            {
                SearchQuery.SearchQuery.UserSettingsID = objBELLATORUserSetting.ID;
            }
            else
            {
                _bellatorApp.DBManagerObj.PopulateObject(objBELLATORUserSetting, typeof(BELLATORUserSetting), " WHERE ID='" + SearchQuery.SearchQuery.UserSettingsID.Replace("'", "''") + "'");
                objBELLATORUserSetting.ObjectState = DBOperation.Delete;
                _bellatorApp.DBManagerObj.CommitObject(objBELLATORUserSetting);
            }



            objBELLATORUserSetting.UserSettings = _gutil.GetUserSettingsXmlBytes();
            objBELLATORUserSetting.ObjectState = DBOperation.Insert;
            _bellatorApp.DBManagerObj.CommitObject(objBELLATORUserSetting, SearchQuery.SearchQuery.UserID);

            IOScreenUtilities.Save(prevSavedId, GridManagerHash, true);
        }

        /// <summary>
        /// Removes the reconnect handler that registerGridEvents added, so this instance stops
        /// re-rendering its grids on reconnect.
        /// </summary>
        public void UnSubscribeReconnectCompleted()
        {
            _bellatorApp.ReconnectCompleted -= new EventHandler(_bellatorApp_ReconnectCompleted);
        }

        /// <summary>
        /// Resets the recorded/trended tips of every grid for the given flag and stores the flag
        /// for the change handlers. The flag is stored inside the loop, so with no grids it keeps
        /// its previous value.
        /// </summary>
        public void ResetRecordingTrendingDisplayFlag(bool displayFlag)
        {
            IDictionaryEnumerator objEnumerator = GridManagerHash.GetEnumerator();
            while (objEnumerator.MoveNext())
            {
                GridControlManager gridControlManager = objEnumerator.Value as GridControlManager;
                GridControl gridControlInstance = objEnumerator.Key as GridControl;
                ResetDisplayFlag(gridControlInstance, gridControlManager, displayFlag);
                _recTrendDisplayFlag = displayFlag;
            }
        }

        /// <summary>
        /// Counts the grid rows for one split row: one row per component across all its
        /// collections, plus 3 for header rows 1 to 3. Example: collections of 5 and 3 components
        /// give 11, the index of the last data row.
        /// </summary>
        private int GetGridRowCount(object[,] objCollection, int iRow, int colCount)
        {
            int rowCount = 0;
            //code to find total rows added
            for (int iCol = 0; iCol < colCount; iCol++)
            {
                CustomCollection components = objCollection[iRow, iCol] as CustomCollection;
                rowCount += components.Count;
            }
            rowCount += 3;
            return rowCount;

        }

        /// <summary>
        /// Counts the grid columns: distinct properties times project modes, plus DATA_COL_START -
        /// 1 for columns 1 and 2. Properties shared by several components are counted once because
        /// the Hashtable keeps only the first occurrence of each ID.
        /// </summary>
        private int GetGridColCount(object[,] objCollection, int iRow, int colCount)
        {
            int gridTotColCount = 0;
            //code to find total columns added
            Hashtable htProperties = new Hashtable();
            for (int iCol = 0; iCol < colCount; iCol++)
            {
                CustomCollection components = objCollection[iRow, iCol] as CustomCollection;
                foreach (IComponent objComponent in components)
                {
                    CustomCollection objPropertys = objComponent.GetProperties();
                    foreach (IProperty objProperty in objPropertys)
                    {
                        string strPropertyID = objProperty.GetMasterPropertyID();
                        // A property is identified by its master property ID and falls back to its
                        // own ID when that is blank, the same rule createHeaders uses, so both
                        // counts agree on which properties are distinct.
                        if (strPropertyID == null || strPropertyID.Trim() == "") strPropertyID = objProperty.GetID();
                        //if new property encountered then only add
                        if (strPropertyID != null && strPropertyID.Trim() != "" && !htProperties.ContainsKey(strPropertyID))
                            htProperties.Add(strPropertyID, iCol);
                    }
                }
            }
            // Example: 4 distinct properties and 3 modes give 4 * 3 + 3 - 1 = 14, so data columns
            // run from 3 to 14.
            gridTotColCount = htProperties.Count * (BELLATORModel.ProjectModes.Count) + DATA_COL_START - 1;
            return gridTotColCount;
        }
        /// <summary>
        /// Wires every grid event to the shared handlers here; each handler recovers its grid from
        /// the sender and its manager from GridManagerHash.
        /// </summary>
        private void registerGridEvents(GridControl gridControlInstance)
        {

            gridControlInstance.CurrentCellCloseDropDown += new PopupClosedEventHandler(gridControlInstance_CurrentCellCloseDropDown);
            gridControlInstance.CurrentCellValidating += new CancelEventHandler(gridControlInstance_CurrentCellValidating);
            gridControlInstance.CurrentCellStartEditing += new CancelEventHandler(gridControlInstance_CurrentCellStartEditing);
            // Registers the sortable header cell model under the name "ColumnHeaderCell"; SortCol
            // and RowsMoved switch header cells between this type and "Header" to show or clear
            // the sort indicator.
            gridControlInstance.CellModels.Add("ColumnHeaderCell", new GridSortColumnHeaderCellModel(gridControlInstance.Model));
            gridControlInstance.CellClick += new GridCellClickEventHandler(gridControlInstance_CellClick);
            gridControlInstance.RowsMoving += new GridRangeMovingEventHandler(gridControlInstance_RowsMoving);
            gridControlInstance.RowsMoved += new GridRangeMovedEventHandler(gridControlInstance_RowsMoved);
            gridControlInstance.ColsMoving += new GridRangeMovingEventHandler(gridControlInstance_ColsMoving);
            gridControlInstance.ColsMoved += new GridRangeMovedEventHandler(gridControlInstance_ColsMoved);
            gridControlInstance.KeyDown += new KeyEventHandler(gridControlInstance_KeyDown);
            gridControlInstance.CurrentCellKeyDown += new KeyEventHandler(gridControlInstance_CurrentCellKeyDown);
            gridControlInstance.CurrentCellKeyPress += new KeyPressEventHandler(gridControlInstance_CurrentCellKeyPress);
            // The grid's command stack is enabled, so its edit commands are kept for undo.
            gridControlInstance.CommandStack.Enabled = true;
            gridControlInstance.ResizingColumns += new GridResizingColumnsEventHandler(gridControlInstance_ResizingColumns);
            gridControlInstance.Paint += new PaintEventHandler(gridControlInstance_Paint);
            gridControlInstance.Model.ClipboardPaste += new GridCutPasteEventHandler(Model_ClipboardPaste);
            // Any earlier subscription is removed first, so the handler stays subscribed once
            // however many grids are built.
            _bellatorApp.ReconnectCompleted -= new EventHandler(_bellatorApp_ReconnectCompleted);
            _bellatorApp.ReconnectCompleted += new EventHandler(_bellatorApp_ReconnectCompleted);
            // A new, empty context menu per grid; its items are built on each Popup from the cell
            // under the current cell.
            ContextMenu contMenu = new ContextMenu();
            gridControlInstance.ContextMenu = contMenu;
            contMenu.Popup += new EventHandler(contMenu_Popup);


        }
        /// <summary>
        /// Lays out one grid: resets cached data, writes the fixed header labels and colors, then
        /// lets createHeaders add the property columns and component rows for each collection in
        /// the given row.
        /// </summary>
        private void createGrid(GridControl gridControlInstance, object[,] compCollection, int iRow, GridControlManager gridManager, BELLATORSearchCriteriaItemProperties srchCriteriaItemProperties)
        {
            // ResetVolatileData drops the grid's cached cell data before it is rebuilt.
            gridControlInstance.ResetVolatileData();
            gridControlInstance.BeginUpdate();
            IOScreenUtilities.InitializeGrid(gridControlInstance);
            ArrayList lstSubComponents = new ArrayList();
            ArrayList lstProperties = new ArrayList();
            Hashtable hashSubComponentRows = new Hashtable();
            Hashtable hashProperties = new Hashtable();

            // The fresh lists and tables are stored on the manager first; createHeaders reads them
            // back from the manager and fills them in place.
            gridManager.SortManagerList = lstSubComponents;
            gridManager.ColHeaderCellList = lstProperties;
            gridManager.RowHeader = hashSubComponentRows;
            gridManager.ColHeader = hashProperties;
            ClearHeaders(gridManager);
            // Key 0 stands for the header row, so RowHeader.Count is one more than the number of
            // components; the loops over data rows subtract 1 for it.
            if (!hashSubComponentRows.Contains(0)) hashSubComponentRows.Add(0, IOSchemes.PLANT_ITEM_HEADER);
            gridControlInstance.AllowDragSelectedCols = true;
            // Row 1, column 1 is the cell whose left click triggers sorting in
            // gridControlInstance_CellClick.
            gridControlInstance[COMPONENT_ROW, COMPONENT_COL].Text = IOSchemes.PLANT_ITEM_HEADER;
            gridControlInstance[COMPONENT_ROW, COMPONENT_COL].BackColor = IOSchemes.COMPONENT_BACK_COLOR;
            gridControlInstance[MODES_ROW, COMPONENT_COL].BackColor = IOSchemes.COMPONENT_BACK_COLOR;
            gridControlInstance[UOM_ROW, COMPONENT_COL].BackColor = IOSchemes.COMPONENT_BACK_COLOR;
            gridControlInstance[PROPERTIES_ROW, PROPERTIES_COL].Text = IOSchemes.ATTRIBUTE_HEADER_NAME;
            gridControlInstance[PROPERTIES_ROW, PROPERTIES_COL].BackColor = IOSchemes.UOM_BACK_COLOR;
            gridControlInstance[MODES_ROW, PROPERTIES_COL].BackColor = IOSchemes.UOM_BACK_COLOR;
            gridControlInstance[UOM_ROW, UOM_COL].Text = IOSchemes.UOM_HEADER_NAME;
            gridControlInstance[UOM_ROW, UOM_COL].BackColor = IOSchemes.UOM_BACK_COLOR;

            int gridLastRowNum = DATA_ROW_START;
            int gridLastColNum = DATA_COL_START;

            // gridLastRowNum and gridLastColNum are passed by reference, so each collection
            // appends its rows and columns after those of the previous one.
            for (int iCol = 0; iCol <= compCollection.GetUpperBound(1); iCol++)
            {
                createHeaders(gridControlInstance, (CustomCollection)compCollection[iRow, iCol], gridManager, ref gridLastRowNum, ref gridLastColNum, srchCriteriaItemProperties);
            }

            gridControlInstance.ResumeLayout();
            gridControlInstance.EndUpdate(true);

        }
        /// <summary>
        /// Adds one column for each new pairing of property and mode and one row for each new
        /// component, recording each column in ColHeaderCellList and each row in SortManagerList in
        /// the same order as the grid.
        /// </summary>
        private void createHeaders(GridControl gridControlInstance, CustomCollection compCollection, GridControlManager gridManager, ref int gridLastRowNum, ref int gridLastColNum, BELLATORSearchCriteriaItemProperties srchCriteriaItemProperties)
        {
            ArrayList lstSubComponents = gridManager.SortManagerList;
            ArrayList lstProperties = gridManager.ColHeaderCellList;
            Hashtable hashSubComponentRows = gridManager.RowHeader;
            Hashtable hashProperties = gridManager.ColHeader;
            // ColStartVal starts equal to gridLastColNum and both advance together, so the mode
            // header and the property header of a new column land in the same column.
            int ColStartVal = gridLastColNum;
            string id = "";
            string name = "";
            int numModes = BELLATORModel.ProjectModes.Count;
            // Copies the project modes into a list so they can be read by index in the loop below.
            ArrayList proModes = new ArrayList();
            foreach (BELLATORMode objMode in BELLATORModel.ProjectModes)
            {
                proModes.Add(objMode);
            }
            foreach (IComponent objComponent in compCollection)
            {
                CustomCollection objProperties = objComponent.GetProperties();
                BELLATORMasterComponent objMasterComp = BELLATORModel.Model.GetMasterComponentByID(objComponent.GetMasterComponentID());
                gridControlInstance[HEADER_ROW, COMPONENT_COL].HorizontalAlignment = GridHorizontalAlignment.Left;
                // HeaderText is overwritten for each component, so the header painted in row 0
                // names the master component of the last component processed, with that
                // collection's item count.
                gridManager.HeaderText = objMasterComp.ComponentName + ": " + compCollection.Count + " Items";
                // Modes form the outer loop and properties the inner one, so for each component
                // the columns run through all properties of mode 1, then all properties of mode 2,
                // and so on.
                for (int i = 0; i < proModes.Count; i++)
                {
                    foreach (IProperty objProperty in objProperties)
                    {
                        // The property is identified as in GetGridColCount; a property with
                        // neither an ID nor a name shows a message and gets no column.
                        id = objProperty.GetMasterPropertyID();
                        name = objProperty.GetName();
                        if (id == null || id.Trim() == "")
                        {
                            id = objProperty.GetID();
                        }
                        //if both name and id is null then
                        if (id == null && name == null)
                        {
                            BELLATORMessagBox.ShowMessage("SID_BLANK_ERROR", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                        else
                        {
                            BELLATORMode objMode = proModes[i] as BELLATORMode;
                            // The key is the property ID followed directly by the mode ID, e.g.
                            // "P1" and "2" give "P12"; a pairing seen for an earlier component
                            // adds no second column.
                            if (!hashProperties.Contains(id + objMode.ModeId))
                            {
                                hashProperties.Add(id + objMode.ModeId, name);

                                // DATA_COL_START - 2 is 1, so this writes the property name into
                                // the properties header row, not into a column index.
                                gridControlInstance[DATA_COL_START - 2, gridLastColNum].Text = name;
                                gridControlInstance[DATA_COL_START - 2, gridLastColNum].CellTipText = name;
                                gridControlInstance[DATA_COL_START - 2, gridLastColNum].BackColor = IOSchemes.GRID_ROW_COLOR;
                                gridControlInstance[DATA_COL_START - 2, gridLastColNum].CellTipText = name;
                                gridControlInstance[DATA_COL_START - 2, gridLastColNum].HorizontalAlignment = GridHorizontalAlignment.Center;
                                gridControlInstance[DATA_COL_START - 2, gridLastColNum].TextMargins.Left = 5;


                                string uomTypeID = objProperty.GetUOMType();
                                string sOrigUOMID = objProperty.GetUOM();
                                string sDefUOMID = objProperty.GetUIUOMID();
                                // The display unit starts as the property's own UI unit and is
                                // replaced by a user-specific unit when the search criteria has an
                                // item for this property and the user has a unit stored for that
                                // item.
                                if (srchCriteriaItemProperties != null)
                                {
                                    BELLATORSearchCriteriaItemProperty itemProp = srchCriteriaItemProperties.GetItemPropertyFromPropertyID(id);
                                    if (itemProp != null)
                                    {
                                        BELLATORSearchCriteriaUserSpecificUIUOM userSpecUIUOM = _searchCriteriaUserSpecficUIUOMs.GetUIUOMObjectByPropertyID(itemProp.ID);
                                        if (userSpecUIUOM != null)
                                            sDefUOMID = userSpecUIUOM.UIUomID;
                                    }
                                }


                                LRRUOMs availUom = BELLATORModel.ChildModel.GetUOMsFromUOMTypeID(uomTypeID);
                                string orgUomName=null, defUomName=null, uomName=null;
                                if (sOrigUOMID != null && sOrigUOMID.Trim() != "")
                                {
                                    orgUomName = BELLATORModel.ChildModel.GetUOMNameFromID(sOrigUOMID);
                                }
                                if (sDefUOMID != null && sDefUOMID.Trim() != "")
                                {
                                    defUomName = BELLATORModel.ChildModel.GetUOMNameFromID(sDefUOMID);
                                }
                                // The column shows the display unit's name only when that unit is
                                // set and differs from the stored unit; otherwise it shows the
                                // stored unit's name. Example: stored "A", display "B" shows B's
                                // name; display blank shows A's name.
                                if (sDefUOMID != null && sDefUOMID.Trim() != "" && sDefUOMID != sOrigUOMID)
                                {
                                    uomName = defUomName;
                                }
                                else
                                {
                                    uomName = orgUomName;
                                }
                                gridControlInstance.Model[UOM_ROW, gridLastColNum].Text = uomName;
                                // The unit cell becomes a combo box listing every unit of the
                                // property's unit type; ValueMember is "ID", so after a choice the
                                // control value is a unit ID, which changePropertyValueForUOM
                                // reads.
                                gridControlInstance.Model[UOM_ROW, gridLastColNum].CellType = "ComboBox";
                                gridControlInstance.Model[UOM_ROW, gridLastColNum].DataSource = availUom;
                                gridControlInstance.Model[UOM_ROW, gridLastColNum].DisplayMember = "Name";
                                gridControlInstance.Model[UOM_ROW, gridLastColNum].ValueMember = "ID";
                                gridControlInstance.Model[UOM_ROW, gridLastColNum].BackColor = IOSchemes.UOM_BACK_COLOR;

                                //set the fixed col size for the mode col
                                gridControlInstance.ColWidths.SetSize(ColStartVal, IOSchemes.MODE_COL_SIZE);
                                // The mode header is written at ColStartVal for every new column,
                                // with a fixed width, the mode's display name, the full mode name
                                // as tip, and per-mode colors.
                                gridControlInstance[MODES_ROW, ColStartVal].WrapText = false;
                                gridControlInstance[MODES_ROW, ColStartVal].AutoSize = true;
                                

                                gridControlInstance[MODES_ROW, ColStartVal].Text = objMode.ModeDisplayName;
                                gridControlInstance[MODES_ROW, ColStartVal].CellTipText = objMode.ModeName;
                                gridControlInstance[MODES_ROW, ColStartVal].BackColor = IOSchemes.GetModeBackColor(objMode.ModeId);
                                gridControlInstance[MODES_ROW, ColStartVal].TextColor = IOSchemes.GetModeTextColor(objMode.ModeId);


                                // The column record is appended once per new column, so entry k of
                                // ColHeaderCellList always describes grid column k +
                                // DATA_COL_START; every cell lookup depends on this.
                                ColHeaderCell colData = new ColHeaderCell();
                                colData.ID = id;
                                colData.ModeID = objMode.ModeId;
                                colData.UOMID = sOrigUOMID;
                                colData.UIUOMId = sDefUOMID;
                                colData.UOMTypeId = uomTypeID;
                                lstProperties.Add(colData);

                                // Only the first unit seen for a property ID is stored; later mode
                                // columns of the same property do not overwrite it.
                                if (!gridManager.UIUOMHash.ContainsKey(colData.ID))
                                    gridManager.UIUOMHash.Add(colData.ID, colData.UIUOMId);

                                gridLastColNum += 1;
                                ColStartVal ++;
                            }
                        }
                    }
                }
                id = objComponent.GetID();
                name = objComponent.GetName();
                // A component that appears in more than one collection gets a single row; its row
                // record is appended so entry k of SortManagerList is grid row k + DATA_ROW_START.
                if (!hashSubComponentRows.Contains(id))
                {
                    hashSubComponentRows.Add(id, name);

                    gridControlInstance[gridLastRowNum, 1].Text = name;
                    gridControlInstance[gridLastRowNum, 1].CellTipText = name;
                    gridControlInstance[gridLastRowNum, 1].BackColor = IOSchemes.COMPONENT_BACK_COLOR;
                    gridControlInstance[gridLastRowNum, 1].HorizontalAlignment = GridHorizontalAlignment.Left;
                    gridControlInstance[gridLastRowNum, 2].BackColor = IOSchemes.UOM_BACK_COLOR;
                    IOSortManager row = new IOSortManager(); ;
                    row.Name = name;
                    row.ID = id;
                    row.ObjectType = objComponent.GetObjectType();
                    lstSubComponents.Add(row);
                    gridLastRowNum += 1;
                }

                //set the non fixed last col for each sub component

                gridLastColNum = ColStartVal;

            }
            // Keys 0 and 1 stand for the component and unit header columns, so ColHeader.Count is
            // the number of data columns plus 2; the data loops subtract 2 for them.
            if (!hashProperties.Contains(0)) hashProperties.Add(0, IOSchemes.PLANT_ITEM_HEADER);
            if (!hashProperties.Contains(1)) hashProperties.Add(1, IOSchemes.UOM_HEADER_NAME);
        }
        /// <summary>
        /// Rebuilds every data cell of one grid from the model: drops old bindings and cell
        /// addresses, then for each cell sets up an enumeration combo box, binding, colors, tip and
        /// text in the column's display unit. It is called after sorting, row or column moves, unit
        /// changes and reconnects, because all of these change which model value belongs at which
        /// cell.
        /// </summary>
        private void InitializePropertyValues(GridControl gridControlInstance, GridControlManager gridControlManager)
        {
            int numModes = BELLATORModel.ProjectModes.Count;
            ArrayList lstSubComponents = gridControlManager.SortManagerList;
            ArrayList lstProperties = gridControlManager.ColHeaderCellList;
            Hashtable hashSubComponentRows = gridControlManager.RowHeader;
            Hashtable hashColHeaders = gridControlManager.ColHeader;
            // Old bindings point at cells that may now hold other values, so they are removed and
            // PropValueCellAddress is emptied before new ones are made.
            ClearBindings(gridControlManager);
            gridControlManager.PropValueCellAddress.Clear();
            // Same bounds as ValidatePropertyValues: RowHeader and ColHeader carry one and two
            // extra header keys respectively.
            for (int iRow = DATA_ROW_START; iRow < (hashSubComponentRows.Count + DATA_ROW_START - 1); iRow++)
            {
                for (int iCol = DATA_COL_START; iCol < (hashColHeaders.Count + DATA_COL_START - 2); iCol++)
                {
                    try
                    {
                        IOSortManager rowData = lstSubComponents[iRow - DATA_ROW_START] as IOSortManager;
                        string ssubCompId = rowData.ID;
                        Type objType = rowData.ObjectType;
                        ColHeaderCell colData = lstProperties[iCol - DATA_COL_START] as ColHeaderCell;
                        string modeID = colData.ModeID;
                        string propID = colData.ID;
                        string sDefUOMID = colData.UIUOMId;

                        object objProperty = BELLATORModel.GetPropertyObject(objType, propID, ssubCompId);
                        if (objProperty != null)
                        {
                            IProperty iProp = objProperty as IProperty;
                            // Both the tracked and the trended change events of the property go to
                            // the manager's IsTrackChangedHandler.
                            iProp.IsTrackedChanged += new EventHandler(gridControlManager.IsTrackChangedHandler);
                            iProp.IsTrendedChanged += new EventHandler(gridControlManager.IsTrackChangedHandler);
                            object objPropVal = null;
                            // A property without mode definitions has one value stored under mode
                            // "0", which is then shown in every mode column of that property.
                            if (iProp.GetModeDefinition())
                            {
                                objPropVal = BELLATORModel.GetPropertyValueObject(objType, modeID, propID, ssubCompId);
                            }
                            else
                            {
                                objPropVal = BELLATORModel.GetPropertyValueObject(objType, "0", propID, ssubCompId);
                            }
                            if (objPropVal != null)
                            {
                                IPropertyValue iPropValue = objPropVal as IPropertyValue;
                                string sOrigUOMID = iPropValue.GetUOMID();
                                if (iPropValue.GetEditableState())
                                {
                                    string uomtypeID = iProp.GetUOMType();
                                    if (uomtypeID != null && uomtypeID.Trim() != "")
                                    {
                                        LRRUOMType uomType = BELLATORModel.ChildModel.UomTypes.GetUOMTypeObjectFromID(uomtypeID);
                                        if (uomType != null)
                                        {
                                            // Editable values whose unit type is an enumeration,
                                            // and not a constant enumeration, get an exclusive
                                            // combo box, so only listed values can be chosen.
                                            if (uomType.IsEVV && !BELLATORModel.ChildModel.ConstantEVVs.ContainsKey(uomtypeID))
                                            {
                                                LRREVVs evvs = BELLATORModel.ChildModel.GetEVVsFromUOMTypeID(uomtypeID);
                                                gridControlInstance.Model[iRow, iCol].CellType = "ComboBox";
                                                gridControlInstance.Model[iRow, iCol].DataSource = evvs;
                                                gridControlInstance.Model[iRow, iCol].DisplayMember = "EVV";
                                                gridControlInstance.Model[iRow, iCol].ValueMember = "EVV";
                                                gridControlInstance.Model[iRow, iCol].DropDownStyle = GridDropDownStyle.Exclusive;
                                            }
                                        }
                                    }
                                }
                                GridStyleInfo gsInfo = gridControlInstance.Model[iRow, iCol];
                                // Only cells that own their value are bound: mode-defined
                                // properties and the mode "0" column. A mode-independent property
                                // shown in another mode column is only painted in the mode colors
                                // and left unbound.
                                if (iProp.GetModeDefinition() || modeID == "0")
                                {
                                    gridControlManager.BindingManager.AddBinding(objPropVal, "PropertyValue", gsInfo, "Text");
                                    gridControlManager.PropValueCellAddress.Add(iPropValue.GetID(), new GridCellAddress(iRow, iCol));
                                    iPropValue.ForeColorChanged += new EventHandler(gridControlManager.ForeColorChangedHandler);
                                    iPropValue.BackColorChanged += new EventHandler(gridControlManager.BackColorChangedHandler);
								    // Mode "0" cells also watch their own style, so gsInfo_Changed
								    // can copy a new text into the other columns of the same
								    // property in this row.
								    if (modeID == "0") gsInfo.Changed += new Syncfusion.Styles.StyleChangedEventHandler(gsInfo_Changed); 
                                    SetColor(iPropValue, gridControlInstance.Model[iRow, iCol]);
                                    SetRecordedNotification(iPropValue, gridControlInstance.Model[iRow, iCol]);

                                }
                                else
                                {
                                    gridControlInstance.Model[iRow, iCol].BackColor = IOSchemes.DEFAULT_MODE_COLOR;
                                    gridControlInstance.Model[iRow, iCol].TextColor = IOSchemes.MODE_TEXT_COLOR;
                                }

                                string sActualValue = iPropValue.GetPropertyValue();
                                // The stored value is converted only when the column's display
                                // unit is set and differs from the value's unit; otherwise it is
                                // shown as stored.
                                if (sDefUOMID != null && sDefUOMID.Trim() != "" && sDefUOMID != sOrigUOMID)
                                {
                                    sActualValue = iPropValue.GetPropertyValueForUOM(sOrigUOMID, sDefUOMID, sActualValue);
                                }

                                string dataType = iPropValue.GetDataType();

                                // Values with a blank data type are treated as numbers and
                                // formatted for the current culture.
                                if (dataType == null || dataType.Trim() == "")
                                {
                                    sActualValue = Utilities.FormatNumber(sActualValue, _bellatorApp);
                                }

                                gridControlInstance.Model[iRow, iCol].Text = sActualValue;
                                SetCellToolTipText(iPropValue, gridControlInstance.Model[iRow, iCol], sDefUOMID);
                                gridControlInstance.Model[iRow, iCol].HorizontalAlignment = GridHorizontalAlignment.Right;
                                gridControlInstance.Model[iRow, iCol].AutoSize = true;
                                gridControlInstance.Model[iRow, iCol].Trimming = StringTrimming.EllipsisCharacter;

                            }
                            else
                            {
                                // A cell with no value object, or no property object, is painted
                                // as an empty grid cell.
                                gridControlInstance.Model[iRow, iCol].BackColor = IOSchemes.GRID_ROW_COLOR;

                            }
                        }
                        else
                        {
                            gridControlInstance.Model[iRow, iCol].BackColor = IOSchemes.GRID_ROW_COLOR;

                        }
                    }
                    catch (Exception exc)
                    {
                        // A failing cell is logged and skipped so the rest of the grid still
                        // renders.
                        Logger.LogMessage(this.GetType(), "Exception in rendering SiteComponentProperty Value:- " + exc.Message, Logger.Level.ERROR);
                    }
                }
            }
            // Widths are fitted to the data area only; NoShrinkSize keeps any column from becoming
            // narrower than it already is.
            gridControlInstance.ColWidths.ResizeToFit(GridRangeInfo.Cells(DATA_ROW_START, DATA_COL_START, gridControlInstance.RowCount, gridControlInstance.ColCount), GridResizeToFitOptions.NoShrinkSize);
        }

        /// <summary>
        /// Empties the row and column header tables before createHeaders refills them.
        /// </summary>
        private void ClearHeaders(GridControlManager gridManager)
        {
            gridManager.RowHeader.Clear();
            gridManager.ColHeader.Clear();
        }
        /// <summary>
        /// The binding manager may be null, in which case nothing is removed.
        /// </summary>
        private void ClearBindings(GridControlManager gridControlManager)
        {
            if (gridControlManager.BindingManager != null)
            {
                gridControlManager.BindingManager.RemoveBinding();
            }
        }
        //These grids are identified by the Key of GridManagerHash Hashtable,
        //whose values are GridControlManager
        private ArrayList GetGridList()
        {
            // The list follows Hashtable enumeration order, which is not the order in which the
            // grids were created.
            ArrayList gridCollection = new ArrayList();
            IDictionaryEnumerator objEnumerator = GridManagerHash.GetEnumerator();

            while (objEnumerator.MoveNext())
            {
                DictionaryEntry entry = (DictionaryEntry)objEnumerator.Current;
                GridControl gridControlInstance = entry.Key as GridControl;
                gridCollection.Add(gridControlInstance);
            }
            return gridCollection;
        }

        //Sort The Grid on Specified Column
        public void SortCol(int col, GridControl gridControl, GridControlManager gridControlManager)
        {
            //End the edit to save the modified changes
            if (gridControl.CurrentCell.IsEditing) gridControl.CurrentCell.EndEdit();
            GridStyleInfo gsInfo = new GridStyleInfo();
            gsInfo.Tag = @"";
            // Only the first other column found as a sort header is turned back into a plain
            // header; the break stops the search there.
            for (int i = COMPONENT_COL; i <= gridControl.ColCount; i++)
                if (i != col && gridControl[PROPERTIES_ROW, i].CellType == "ColumnHeaderCell")
                {	//change merged cell type back to GridCellModelBase.StaticType because we keep
                    //cell type names 'ColumnHeaderCell' that are automatically created by GridSortColumnHeaderCellModel.
                    gridControl[PROPERTIES_ROW, i].CellType = "Header";
                    break;
                }
            gridControl[PROPERTIES_ROW, col].CellType = "ColumnHeaderCell";

            //toggle sort direction
            ListSortDirection direction = ListSortDirection.Ascending;

            // Direction toggles through the header cell's Tag: no tag or Descending gives
            // Ascending, Ascending gives Descending. Example: the first click sorts ascending, the
            // second descending, the third ascending again.
            if (gridControl[PROPERTIES_ROW, col].HasTag)
            {
                if ((ListSortDirection)gridControl[PROPERTIES_ROW, col].Tag == ListSortDirection.Ascending) direction = ListSortDirection.Descending;
            }

            gridControl[PROPERTIES_ROW, col].Tag = direction;
            int refCol = DATA_COL_START;
            string sortColName = null;
            // Column 1 sorts the component list by "Name" and column 2 by "UOMName"; any other
            // column leaves the sort column name null.
            if (col == COMPONENT_COL) sortColName = "Name";
            if (col == COMPONENT_COL + 1) sortColName = "UOMName";

            int sortingOrder = 0;
            if (direction == ListSortDirection.Ascending) sortingOrder = 0;
            if (direction == ListSortDirection.Descending) sortingOrder = 1;

            // The shared grid comparer gets the order before the grid sorts, and the shared list
            // comparer gets the same order and column afterwards.
            GridControlComparer gridcomparer = IOScreenUtilities.GridComparer;
            gridcomparer.SortingOrder = sortingOrder;

            Comparer comparer = IOScreenUtilities.IOComparer;
            // The grid rows are sorted first and then SortManagerList with the matching comparer,
            // so entry k still describes row k + DATA_ROW_START once both are done.
            gridControl.Data.SortByColumn(col, direction, refCol);
            gridControl.Refresh();
            ArrayList lstSubComponents = gridControlManager.SortManagerList;
            comparer.SortColumn = sortColName;
            comparer.SortingOrder = sortingOrder;
            lstSubComponents.Sort(comparer);
        }
        /// <summary>
        /// Re-renders one data column after its unit combo box changes: every data row's value is
        /// converted from its stored unit to the chosen unit, and the column record and UIUOMHash
        /// are updated to that unit.
        /// </summary>
        private void changePropertyValueForUOM(GridControl gridControl, GridControlManager gridControlManager, int iRow, int iCol)
        {
            ArrayList lstSubComponents = gridControlManager.SortManagerList;
            ArrayList lstProperties = gridControlManager.ColHeaderCellList;
            // The control value is the chosen unit's ID because the combo box uses "ID" as
            // ValueMember; a null value becomes the empty string.
            string strUIUomId = ((gridControl.CurrentCell.Renderer.ControlValue == null) ? "" : (gridControl.CurrentCell.Renderer.ControlValue).ToString());
            // RowCount is the last data row index, so this visits every component row, hidden ones
            // included.
            for (int iRow1 = DATA_ROW_START; iRow1 <= gridControl.RowCount; iRow1++)
            {
                IOSortManager rowData = lstSubComponents[iRow1 - DATA_ROW_START] as IOSortManager;
                string ssubCompId = rowData.ID;
                Type objType = rowData.ObjectType;
                ColHeaderCell colData = lstProperties[iCol - DATA_COL_START] as ColHeaderCell;
                string modeID = colData.ModeID;
                string propID = colData.ID;
                object objProperty = BELLATORModel.GetPropertyObject(objType, propID, ssubCompId);
                object objPropVal = null;
                if (objProperty != null)
                {
                    IProperty iProp = objProperty as IProperty;
                    // Same mode rule as InitializePropertyValues: mode-independent properties read
                    // the mode "0" value.
                    if (iProp.GetModeDefinition())
                    {
                        objPropVal = BELLATORModel.GetPropertyValueObject(objType, modeID, propID, ssubCompId);
                    }
                    else
                    {
                        objPropVal = BELLATORModel.GetPropertyValueObject(objType, "0", propID, ssubCompId);
                    }

                    // The trend UI is told of the new unit for this property and mode before the
                    // value is converted.
                    _bellatorApp.LRRUIManagerObj.CheckTrendUOMChanged(iProp, modeID, strUIUomId);
                }

                if (objPropVal != null)
                {
                    IPropertyValue iPropValue = objPropVal as IPropertyValue;
                    string sOrigUOMID = iPropValue.GetUOMID();
                    string sActualValue = iPropValue.GetPropertyValue();
                    // Unlike InitializePropertyValues, the conversion is applied even when the
                    // chosen unit equals the stored one.
                    sActualValue = iPropValue.GetPropertyValueForUOM(sOrigUOMID, strUIUomId, sActualValue);
                    string dataType = iPropValue.GetDataType();
                    if (dataType == null || dataType.Trim() == "") 
                        sActualValue = Utilities.FormatNumber(sActualValue, _bellatorApp);
                    gridControl.Model[iRow1, iCol].Text = sActualValue;
                    SetCellToolTipText(iPropValue, gridControl.Model[iRow1, iCol], strUIUomId);
                    // The column and the hash are updated only for rows whose value exists, so a
                    // column with no values keeps its old display unit.
                    colData.UIUOMId = strUIUomId;
                    if (gridControlManager.UIUOMHash.ContainsKey(colData.ID))
                    {
                        gridControlManager.UIUOMHash[colData.ID] = strUIUomId;
                    }
                    else
                    {
                        gridControlManager.UIUOMHash.Add(colData.ID, strUIUomId);
                    }

                }
            }
        }
        //returns true if change handled properly else false
        private bool changePropertyValue(GridControl gridControl, GridControlManager gridControlManager, int iRow, int iCol)
        {
            // Passing null makes the other overload read the text from the cell's editor.
            return changePropertyValue(gridControl, gridControlManager, iRow, iCol, null);
        }
        //returns true if change handled properly else false
        //passes the current cell value as parameter instead of getting the control value from the model
        private bool changePropertyValue(GridControl gridControl, GridControlManager gridControlManager, int iRow, int iCol, string currentCellValue)
        {
            // The edited text comes from the renderer's control text unless the caller supplies
            // the value, as the paste handler does.
            string sActualValue = gridControl.CurrentCell.Renderer.ControlText;

            //if currentCellValue is not null assign to sActualValue
            if (currentCellValue != null) sActualValue = currentCellValue;
            // Converts the culture specific value to the plain string.
            sActualValue = Utilities.ConvertCultureSpecficToPlainString(sActualValue, _bellatorApp);

            ArrayList lstSubComponents = gridControlManager.SortManagerList;
            ArrayList lstProperties = gridControlManager.ColHeaderCellList;
            IOSortManager rowData = lstSubComponents[iRow - DATA_ROW_START] as IOSortManager;
            string ssubCompId = rowData.ID;
            Type objType = rowData.ObjectType;
            ColHeaderCell colData = lstProperties[iCol - DATA_COL_START] as ColHeaderCell;
            string modeID = colData.ModeID;
            string propID = colData.ID;
            // The value is fetched for the column's own mode, with no mode "0" fallback; a cell
            // with no value object makes no change and still returns true.
            object objPropVal = BELLATORModel.GetPropertyValueObject(objType, modeID, propID, ssubCompId);
            if (objPropVal != null)
            {
                IPropertyValue iPropValue = objPropVal as IPropertyValue;
                string sOrigUOMID = iPropValue.GetUOMID();
                // A data-type failure shows a warning and returns false, which makes the
                // validating handler reset the cell and cancel.
                if (!inputOutputValidation(iPropValue, sActualValue))
                    return false;
                string strDefUomId = BELLATORModel.ChildModel.BELLATORProjConfigObj.MeasurementSystemUserInterfaceID;
                // The locale unit for the project's UI measurement system is passed to
                // PopulateOverrides as the override's unit when no override exists yet.
                string sAppUOMID = BELLATORModel.ChildModel.MeasSysDef.GetLocaleUOM(strDefUomId, colData.UOMTypeId);
                string sDefUOMID = colData.UIUOMId;
                // The entered value is in the column's display unit, so it is converted back to
                // the value's stored unit before comparing or storing.
                string sCalculatedValue = iPropValue.GetPropertyValueForUOM(sDefUOMID, sOrigUOMID, sActualValue);
                // Nothing is written unless the value supports overrides and the converted value
                // differs from the current one.
                if (iPropValue.SupportsOverride() && iPropValue.GetPropertyValue() != sCalculatedValue)
                {
                    // Override state is read before and after SetOverrideState; only a change of
                    // state swaps bindings (mode "1") or removes cascaded bindings (other modes)
                    // and captures the override value.
                    bool prevState = iPropValue.GetOverrideState();
                    iPropValue.SetOverrideState(sCalculatedValue);
                    bool newState = iPropValue.GetOverrideState();
                    if (prevState != newState && modeID == "1")
                    {
                        iPropValue.SetTrustedState("-1");
                        _bellatorApp.SwapBindings(objPropVal, true);
                        // The override value is captured from GetActualPropertyValue before
                        // SetPropertyValue stores the new value below.
                        iPropValue.SetOverrideValue(iPropValue.GetActualPropertyValue());
                    }
                    if (prevState != newState && modeID != "1")
                    {
                        iPropValue.SetTrustedState("-1");
                        _bellatorApp.RemoveCascadedBindings(objPropVal, objType, propID, ssubCompId, true);
                        iPropValue.SetOverrideValue(iPropValue.GetActualPropertyValue());
                    }

                    // Storing the value updates any bound cells through the binding manager; the
                    // tip is refreshed here because it also shows the pre- and post-override
                    // values.
                    iPropValue.SetPropertyValue(sCalculatedValue);
                    SetCellToolTipText(iPropValue, gridControl.Model[iRow, iCol], sDefUOMID);
                    //////calculate the derived values from the changed values
                    object objProperty = BELLATORModel.GetPropertyObject(objType, propID, ssubCompId);
                    if (objProperty != null)
                    {
                        IProperty iProp = objProperty as IProperty;
                        string strPropID = iProp.GetID();
                        // Adds, replaces or removes the override record for this property and mode
                        // to match the override state just set.
                        PopulateOverrides(iPropValue, strPropID, ssubCompId, modeID, sAppUOMID);
                    }
                }
            }
            return true;
        }
        //method used to update the uncertain value only!
        //returns true if change handled properly else false
        private bool cascadeChangesToPropValues(GridControl gridControl, GridControlManager gridControlManager, int iRow, int iCol)
        {
            // Same flow as changePropertyValue but with an empty string as the new value, no
            // data-type check, the unit taken from the row record, and the stored unit passed to
            // PopulateOverrides.
            string sActualValue = "";
            ArrayList lstSubComponents = gridControlManager.SortManagerList;
            ArrayList lstProperties = gridControlManager.ColHeaderCellList;
            IOSortManager rowData = lstSubComponents[iRow - DATA_ROW_START] as IOSortManager;
            Type objType = rowData.ObjectType;
            string ssubCompId = rowData.ID;
            ColHeaderCell colData = lstProperties[iCol - DATA_COL_START] as ColHeaderCell;
            string modeID = colData.ModeID;
            string propID = colData.ID;
            object objPropVal = BELLATORModel.GetPropertyValueObject(objType, modeID, propID, ssubCompId);
            if (objPropVal != null)
            {
                IPropertyValue iPropValue = objPropVal as IPropertyValue;
                string sOrigUOMID = iPropValue.GetUOMID();
                string sDefUOMID = rowData.UIUOMId;
                string sCalculatedValue = iPropValue.GetPropertyValueForUOM(sDefUOMID, sOrigUOMID, sActualValue);
                if (iPropValue.SupportsOverride() && iPropValue.GetPropertyValue() != sCalculatedValue)
                {
                    bool prevState = iPropValue.GetOverrideState();
                    iPropValue.SetOverrideState(sCalculatedValue);
                    bool newState = iPropValue.GetOverrideState();
                    if (prevState != newState && modeID == "1")
                    {
                        iPropValue.SetTrustedState("-1");
                        _bellatorApp.SwapBindings(objPropVal, true);
                        iPropValue.SetOverrideValue(iPropValue.GetActualPropertyValue());
                    }
                    if (prevState != newState && modeID != "1")
                    {
                        iPropValue.SetTrustedState("-1");
                        _bellatorApp.RemoveCascadedBindings(objPropVal, objType, propID, ssubCompId, true);
                        iPropValue.SetOverrideValue(iPropValue.GetActualPropertyValue());
                    }
                    iPropValue.SetPropertyValue(sCalculatedValue);
                    SetCellToolTipText(iPropValue, gridControl.Model[iRow, iCol], sDefUOMID);

                    //////calculate the derived values from the changed values
                    object objProperty = BELLATORModel.GetPropertyObject(objType, propID, ssubCompId);
                    if (objProperty != null)
                    {
                        IProperty iProp = objProperty as IProperty;
                        string strPropID = iProp.GetID();
                        PopulateOverrides(iPropValue, strPropID, ssubCompId, modeID, sOrigUOMID);
                    }

                }
            }
            return true;
        }
        /// <summary>
        /// Returns true when there is no value object or no data type to check; otherwise the
        /// validator decides and a failure is shown to the user.
        /// </summary>
        private bool inputOutputValidation(IPropertyValue iPropValue, string newVal)
        {
            if (iPropValue != null)
            {
                if (iPropValue.GetDataType() != null && iPropValue.GetDataType().Trim() != "")
                {

                    ErrorInfo err = Validator.validateDataType(iPropValue.GetDataType(), newVal);

                    if (err.ErrorStatus)
                    {
                        string[] strList ={ err.ErrorMsg };

                        BELLATORMessagBox.ShowMessage("SID_ERR_INFO", "SID_LABEL", strList, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return false;
                    }

                }
            }
            return true;

        }
        /// <summary>
        /// Keeps the override table in step with a value's override state: an overridden value gets
        /// a fresh override record (replacing any old one for the same property and mode), a value
        /// no longer overridden loses its record. The override points are refreshed in both cases.
        /// </summary>
        private void PopulateOverrides(IPropertyValue iPropValue, string propertyID, string compID, string modeID, string sNewUOM)
        {
            BELLATOROverride objOverride = BELLATORModel.ChildModel.Overrides.GetOverrideObjectByPropertyAndModeID(propertyID, modeID);
            if (iPropValue.GetOverrideState())
            {
                //the old uom of the override will be retained always
                if (objOverride != null)
                {
                    sNewUOM = objOverride.UOM;
                    BELLATORModel.ChildModel.Overrides.Remove(objOverride);
                }
                // A new record is built even when one existed; the old one is removed first and
                // only its unit is carried over.
                BELLATOROverride overrideObj = new BELLATOROverride();
                overrideObj.ModeID = modeID;
                overrideObj.SiteComponentPropertyID = propertyID;
                overrideObj.SiteComponentID = compID;
                string sOrigUOM = iPropValue.GetUOMID();
                // Both the pre- and post-override values are converted from the value's stored
                // unit to the record's unit, so the record holds them in the unit it names.
                overrideObj.PreOverrideValue = iPropValue.GetPropertyValueForUOM(sOrigUOM, sNewUOM, iPropValue.GetActualOverridedValue());
                overrideObj.PostOverrideValue = iPropValue.GetPropertyValueForUOM(sOrigUOM, sNewUOM, iPropValue.GetActualPropertyValue());
                overrideObj.UOM = sNewUOM;
                string confID = null;
                // Modes "1" and "2" get confidence level "3"; every other mode gets "1".
                if (modeID == "1" || modeID == "2")
                {
                    confID = "3";
                }
                else
                {
                    confID = "1";
                }
                overrideObj.DataConfidenceLevelID = confID;
                BELLATORModel.ChildModel.Overrides.Add(overrideObj);
                // The confidence handler is attached before the level is set, so changes to this
                // value's confidence are copied into its override record by
                // iPropValue_DataConfidenceValueChanged.
                iPropValue.DataConfidenceValueChanged += new EventHandler(iPropValue_DataConfidenceValueChanged);
                iPropValue.SetDataConfidenceLevelID(confID);
            }
            else
            {
                //remove the override   
                if (objOverride != null)
                {
                    // The handler is detached only when an override record existed; a value that
                    // never had one is left untouched.
                    iPropValue.DataConfidenceValueChanged -= new EventHandler(iPropValue_DataConfidenceValueChanged);
                    BELLATORModel.ChildModel.Overrides.Remove(objOverride);
                }

            }
            _bellatorApp.UpdateOverridePoints();
        }

        /// <summary>
        /// Maps a data cell to its row and column records by the layout offsets. The cell must lie
        /// in the data area: a header cell gives a negative index, which ArrayList rejects with an
        /// exception.
        /// </summary>
        private void GetObjectData(GridControlManager gridControlManager, int iRow, int iCol, out ColHeaderCell colData, out IOSortManager rowData)
        {
            ArrayList lstSubComponents = gridControlManager.SortManagerList;
            ArrayList lstProperties = gridControlManager.ColHeaderCellList;
            rowData = lstSubComponents[iRow - DATA_ROW_START] as IOSortManager;
            colData = lstProperties[iCol - DATA_COL_START] as ColHeaderCell;

        }
        /// <summary>
        /// Enables and checks the context menu items for the clicked value by their Index, which
        /// contMenu_Popup assigns as 0 to 7.
        /// </summary>
        private void ProcessMenuItems(IProperty iProp, IPropertyValue iPropValue, ContextMenu contMenu)
        {
            bool isOverride = iPropValue.GetOverrideState();
            ErrorCode eCode = iPropValue.GetErrorCode();

            for (int j = 0; j < contMenu.MenuItems.Count; j++)
            {
                MenuItem item = contMenu.MenuItems[j];

                // Index 0 is the trend submenu, index 1 turns the override off, indexes 2 to 4 set
                // the input state and 5 to 7 the override state; input items apply only when not
                // overridden and override items only when overridden, and each is checked when its
                // error code flag is set.
                switch (item.Index)
                {
                    case 0:
                        if (iProp != null)
                            item.Enabled = iProp.GetTrended();
                        else
                            item.Enabled = false;
                        break;
                    case 1:
                        item.Enabled = isOverride;
                        break;
                    case 2:
                        item.Enabled = !isOverride;
                        // Error codes are bit flags, so a value can carry several; each item tests
                        // its own flag with a mask.
                        if (((eCode & ErrorCode.UNCERTAIN) == ErrorCode.UNCERTAIN) && !isOverride)
                        {
                            item.Checked = true;
                        }
                        break;
                    case 3:
                        item.Enabled = !isOverride;
                        if (((eCode & ErrorCode.TRUSTED) == ErrorCode.TRUSTED) && !isOverride)
                        {
                            item.Checked = true;
                        }
                        break;
                    case 4:
                        item.Enabled = !isOverride;
                        if (((eCode & ErrorCode.TEMP_TRUSTED) == ErrorCode.TEMP_TRUSTED) && !isOverride)
                        {
                            item.Checked = true;
                        }
                        break;
                    case 5:
                        item.Enabled = isOverride;
                        if (((eCode & ErrorCode.UNCERTAIN) == ErrorCode.UNCERTAIN) && isOverride)
                        {
                            item.Checked = true;
                        }
                        break;
                    case 6:
                        item.Enabled = isOverride;
                        if (((eCode & ErrorCode.TRUSTED) == ErrorCode.TRUSTED) && isOverride)
                        {
                            item.Checked = true;
                        }
                        break;
                    case 7:
                        item.Enabled = isOverride;
                        if (((eCode & ErrorCode.TEMP_TRUSTED) == ErrorCode.TEMP_TRUSTED) && isOverride)
                        {
                            item.Checked = true;
                        }
                        break;
                }
            }

        }
        /// <summary>
        /// Copies the value's fore and back colors and underline onto the cell style.
        /// </summary>
        private void SetColor(IPropertyValue iPropValue, GridStyleInfo gsInfo)
        {
            gsInfo.BackColor = iPropValue.GetBackColor();
            gsInfo.TextColor = iPropValue.GetForeColor();
            Color borderColor = iPropValue.GetBorderColor();
            int thickness = iPropValue.GetBorderThickness();
            // Only a thickness of 2 draws a border, and only on the top and left edges; other
            // thicknesses leave the borders as they were.
            if (thickness == 2)
            {
                GridBorder bd = new GridBorder(GridBorderStyle.Solid, borderColor, GridBorderWeight.Thick);
                gsInfo.Borders.Top = bd;
                gsInfo.Borders.Left = bd;
            }
            gsInfo.Font.Underline = iPropValue.GetUnderLine();
        }
        /// <summary>
        /// Sets the Excel-style tip from the value's recorded and trended flags, or clears it when
        /// neither is set.
        /// </summary>
        private void SetRecordedNotification(IPropertyValue iPropValue, GridStyleInfo gsInfo)
        {
            _style = new GridExcelTipStyleProperties(gsInfo);
            if (iPropValue.GetIsRecorded() && iPropValue.GetIsTrended())
            {
                _style.ExcelTipText = BELLATORHeaderText.GetHeaderString("SID_RECORDED_AND_TRENDED");
            }
            else if (iPropValue.GetIsRecorded())
            {
                _style.ExcelTipText = BELLATORHeaderText.GetHeaderString("SID_RECORDED");
            }
            else if (iPropValue.GetIsTrended())
            {
                _style.ExcelTipText = BELLATORHeaderText.GetHeaderString("SID_TRENDED");
            }
            else
            {
                _style.ResetExcelTipText();
            }
        }
        /// <summary>
        /// Builds the cell tip from the model: the value in the display unit, plus pre- and
        /// post-override values for overridden values, plus the historian tag for mode "1" values
        /// that have one. Example: an overridden mode "1" value shows three lines, pre-override,
        /// post-override and historian tag.
        /// </summary>
        private void SetCellToolTipText(IPropertyValue iPropValue, GridStyleInfo gsInfo, string uiUOMID)
        {
            gsInfo.CellTipText = null;
            string sOrigUOMID = iPropValue.GetUOMID();
            string sActualValue = iPropValue.GetActualPropertyValue();
            string sPropID = iPropValue.GetPropertyID();
            BELLATORSiteComponentProperty objSiteCompProp = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(sPropID);
            // Values that do not belong to a site component property have no component.
            BELLATORSiteComponent siteComp = objSiteCompProp == null ? null : BELLATORModel.SiteComponentsObj.GetSiteComponentByID(objSiteCompProp.ComponentID);
            string sEqTag = siteComp == null ? null : siteComp.EquipmentTag;
            string sHistTag = null;

            // The historian mapping is looked up by the value's property ID; no mapping means no
            // tag line.
            BELLATORHistPropCompPropMapping objHistMap = BELLATORModel.HistPropMaps.GetHistMapObjFromValID(sPropID);
            sHistTag = (objHistMap == null) ? null : objHistMap.HistTag;

            // The shown value is converted to the display unit only when that unit is set and
            // differs from the stored one, matching the cell text.
            if (uiUOMID != null && uiUOMID.Trim() != "" && uiUOMID != sOrigUOMID)
            {
                sActualValue = iPropValue.GetPropertyValueForUOM(sOrigUOMID, uiUOMID, sActualValue);
            }


            string str = sActualValue;
            gsInfo.CellTipText = str;
            // An overridden value replaces the plain value with two labelled lines, the
            // pre-override value and the current value, both in the display unit.
            if (iPropValue.GetOverrideState())
            {
                string actualOrig = iPropValue.GetActualOverridedValue();
                if (uiUOMID != null && uiUOMID.Trim() != "" && uiUOMID != sOrigUOMID)
                {
                    actualOrig = iPropValue.GetPropertyValueForUOM(sOrigUOMID, uiUOMID, actualOrig);
                }
                string propDataType = iPropValue.GetDataType();

                str = BELLATORHeaderText.GetHeaderString("SID_PREOVERRIDEVALUE")
                                                                + ":" + actualOrig
                                                                + "\n" + BELLATORHeaderText.GetHeaderString("SID_POSTOVERRIDEVALUE")
                                                                + ":" + sActualValue;
                if (String.IsNullOrEmpty(sHistTag))
                {
                    gsInfo.CellTipText = str;
                }
                else
                {
                    if (iPropValue.GetModeID() == "1")
                    {
                        gsInfo.CellTipText = str + "\n" + BELLATORHeaderText.GetHeaderString("SID_HISTTAG") + ":" + sHistTag;
                    }
                    else
                    {
                        gsInfo.CellTipText = str;
                    }
                }
            }
            else
            {
                string propDataType = iPropValue.GetDataType();
                // A non-overridden value keeps the plain value as tip and gains the historian tag
                // line only for mode "1".
                if (!String.IsNullOrEmpty(sHistTag))
                {
                    if (iPropValue.GetModeID() == "1")
                    {
                        gsInfo.CellTipText = str + "\n" + BELLATORHeaderText.GetHeaderString("SID_HISTTAG") + ":" + sHistTag;
                    }
                }
            }
        }

        /// <summary>
        /// Sets or clears the recorded/trended tip of every data cell of one grid, using the value
        /// stored for the column's own mode.
        /// </summary>
        private void ResetDisplayFlag(GridControl gridControlInstance, GridControlManager gridControlManager, bool displayFlag)
        {
            int numModes = BELLATORModel.ProjectModes.Count;
            ArrayList lstSubComponents = gridControlManager.SortManagerList;
            ArrayList lstProperties = gridControlManager.ColHeaderCellList;
            Hashtable hashSubComponentRows = gridControlManager.RowHeader;
            Hashtable hashColHeaders = gridControlManager.ColHeader;

            for (int iRow = DATA_ROW_START; iRow < (hashSubComponentRows.Count + DATA_ROW_START - 1); iRow++)
            {
                for (int iCol = DATA_COL_START; iCol < (hashColHeaders.Count + DATA_COL_START - 2); iCol++)
                {
                    try
                    {
                        IOSortManager rowData = lstSubComponents[iRow - DATA_ROW_START] as IOSortManager;
                        string ssubCompId = rowData.ID;
                        Type objType = rowData.ObjectType;
                        ColHeaderCell colData = lstProperties[iCol - DATA_COL_START] as ColHeaderCell;
                        string modeID = colData.ModeID;
                        string propID = colData.ID;
                        object objPropVal = null;
                        {
                            objPropVal = BELLATORModel.GetPropertyValueObject(objType, modeID, propID, ssubCompId);
                        }

                        if (objPropVal != null)
                        {
                            IPropertyValue iPropValue = objPropVal as IPropertyValue;
                            _style = new GridExcelTipStyleProperties(gridControlInstance[iRow, iCol]);
                            // With the flag on the tip follows the value's flags; with it off
                            // every tip is cleared regardless of the flags.
                            if (displayFlag)
                            {
                                if (iPropValue.GetIsRecorded() && iPropValue.GetIsTrended())
                                {
                                    _style.ExcelTipText = BELLATORHeaderText.GetHeaderString("SID_RECORDED_AND_TRENDED");
                                }
                                else if (iPropValue.GetIsTrended())
                                {
                                    _style.ExcelTipText = BELLATORHeaderText.GetHeaderString("SID_TRENDED");
                                }
                                else if (iPropValue.GetIsRecorded())
                                {
                                    _style.ExcelTipText = BELLATORHeaderText.GetHeaderString("SID_RECORDED");
                                }
                                else
                                {
                                    _style.ResetExcelTipText();
                                }
                            }
                            else
                            {
                                _style.ResetExcelTipText();
                            }

                        }

                    }
                    catch (Exception exc)
                    {
                        Logger.LogMessage(this.GetType(), "Exception in display recording/trending flag:- " + exc.Message, Logger.Level.ERROR);
                    }
                }
            }
        }
        #region - grid events -

        /// <summary>
        /// Closing a drop-down commits the chosen item into the cell at once, so the following
        /// validation reads the new value.
        /// </summary>
        private void gridControlInstance_CurrentCellCloseDropDown(object sender, PopupClosedEventArgs e)
        {
            GridControl gridControlInstance = sender as GridControl;
            gridControlInstance.CurrentCell.ConfirmChanges();
            gridControlInstance.Refresh();
        }
        /// <summary>
        /// Routes a finished edit by cell area: unit header cells right of column 2 trigger a unit
        /// change for their column, data cells a value change.
        /// </summary>
        private void gridControlInstance_CurrentCellValidating(object sender, CancelEventArgs e)
        {
            GridControl gridControlInstance = sender as GridControl;
            int iRow = gridControlInstance.CurrentCell.RowIndex;
            int iCol = gridControlInstance.CurrentCell.ColIndex;
            GridControlManager gridControlManager = GridManagerHash[gridControlInstance] as GridControlManager;
            if (gridControlManager == null) return;
            if (iRow == UOM_ROW && iCol > UOM_COL)
            {
                changePropertyValueForUOM(gridControlInstance, gridControlManager, iRow, iCol);
            }
            if (iRow >= DATA_ROW_START && iCol >= DATA_COL_START)
            {
                // When the value is rejected the cell reverts to its model value while staying
                // current, and the cancel keeps the focus in the cell.
                if (!changePropertyValue(gridControlInstance, gridControlManager, iRow, iCol))
                {
                    gridControlInstance.CurrentCell.ResetCurrentCellWithoutDeactivate();
                    gridControlInstance.CurrentCell.Refresh();
                    e.Cancel = true;
                }
            }
        }
        /// <summary>
        /// Allows editing of header cells, but a data cell only when it has a value object whose
        /// editable state is true; an unknown grid cancels every edit.
        /// </summary>
        private void gridControlInstance_CurrentCellStartEditing(object sender, CancelEventArgs e)
        {
            GridControl gridControlInstance = sender as GridControl;
            if (GridManagerHash[gridControlInstance] == null)
            {
                e.Cancel = true;
            }
            else
            {
                int iRow = gridControlInstance.CurrentCell.RowIndex;
                int iCol = gridControlInstance.CurrentCell.ColIndex;
                if (iRow < DATA_ROW_START || iCol < DATA_COL_START) return;
                GridControlManager gridControlManager = GridManagerHash[gridControlInstance] as GridControlManager;
                ArrayList lstSubComponents = gridControlManager.SortManagerList;
                ArrayList lstProperties = gridControlManager.ColHeaderCellList;
                IOSortManager rowData = lstSubComponents[iRow - DATA_ROW_START] as IOSortManager;
                string ssubCompId = rowData.ID;
                Type objType = rowData.ObjectType;
                ColHeaderCell colData = lstProperties[iCol - DATA_COL_START] as ColHeaderCell;
                string modeID = colData.ModeID;
                string propID = colData.ID;
                object objPropVal = BELLATORModel.GetPropertyValueObject(objType, modeID, propID, ssubCompId);
                if (objPropVal != null)
                {
                    IPropertyValue iPropValue = objPropVal as IPropertyValue;
                    if (!iPropValue.GetEditableState()) e.Cancel = true;
                }
                else
                {
                    e.Cancel = true;
                }
            }
        }
        /// <summary>
        /// Handles only a left click on the component header cell (row 1, column 1), which
        /// LoadPanel also raises once per grid. The grid is sorted by component, values are rebuilt
        /// for the new row order, and hidden rows are reapplied.
        /// </summary>
        private void gridControlInstance_CellClick(object sender, GridCellClickEventArgs e)
        {
            if (e.MouseEventArgs.Button == MouseButtons.Left && e.RowIndex == PROPERTIES_ROW && e.ColIndex == COMPONENT_COL)
            {
                GridControl gridControlInstance = sender as GridControl;
                // Cached cell data is dropped and painting is suspended until EndUpdate below.
                gridControlInstance.ResetVolatileData();
                gridControlInstance.BeginUpdate();
                Cursor.Current = Cursors.WaitCursor;
                Cursor.Show();


                if (GridManagerHash[gridControlInstance] != null)
                {
                    GridControlManager gridControlManager = GridManagerHash[gridControlInstance] as GridControlManager;
                    SortCol(e.ColIndex, gridControlInstance, gridControlManager);

                    // Sorting moves rows but not bindings, so values and bindings are rebuilt for
                    // the new order.
                    InitializePropertyValues(gridControlInstance, gridControlManager);

                    ArrayList subCompArrlist = gridControlManager.SortManagerList;

                    // Hidden rows are stored by row index, which the sort has changed, so they are
                    // rebuilt from each row record's IsVisible flag at list index +
                    // DATA_ROW_START.
                    gridControlInstance.RowHiddenEntries.Clear();
                    for (int i = 0; i < subCompArrlist.Count; i++)
                    {
                        IOSortManager obj = subCompArrlist[i] as IOSortManager;
                        if (obj.IsVisible == false)
                        {
                            gridControlInstance.RowHiddenEntries.Add(new GridRowHidden(i + DATA_ROW_START));
                        }
                    }

                }
                gridControlInstance.EndUpdate();
                Cursor.Hide();
            }
        }
        /// <summary>
        /// Runs when a bound model value changes: the target is the bound cell style, from which
        /// the grid and cell position are read, and the cell text, tip and colors are rebuilt from
        /// the value in the column's display unit.
        /// </summary>
        private void bindingManager_BindingCalled(object source, object target)
        {
            GridStyleInfo gsInfo = target as GridStyleInfo;
            GridControl gridControlInstance = gsInfo.GetActiveGridView() as GridControl;
            int iRow = gsInfo.CellIdentity.RowIndex;
            int iCol = gsInfo.CellIdentity.ColIndex;
            if (GridManagerHash[gridControlInstance] != null)
            {
                GridControlManager gridControlManager = GridManagerHash[gridControlInstance] as GridControlManager;
                IOSortManager rowData = new IOSortManager();
                ColHeaderCell colData = new ColHeaderCell();
                GetObjectData(gridControlManager, iRow, iCol, out colData, out rowData);
                object objProperty = BELLATORModel.GetPropertyObject(rowData.ObjectType, colData.ID, rowData.ID);
                string ssubCompId = rowData.ID;
                Type objType = rowData.ObjectType;
                string modeID = colData.ModeID;
                string propID = colData.ID;
                string sDefUOMID = colData.UIUOMId;
                // The value is fetched for the column's own mode, as the binding was made for it.
                object objPropVal = BELLATORModel.GetPropertyValueObject(objType, modeID, propID, ssubCompId);
                if (objPropVal != null)
                {
                    IPropertyValue iPropValue = objPropVal as IPropertyValue;
                    string sOrigUOMID = iPropValue.GetUOMID();
                    string sActualValue = iPropValue.GetPropertyValue();
                    if (sDefUOMID != null && sDefUOMID.Trim() != "" && sDefUOMID != sOrigUOMID)
                    {
                        sActualValue = iPropValue.GetPropertyValueForUOM(sOrigUOMID, sDefUOMID, sActualValue);
                    }

                    string dataType = iPropValue.GetDataType();

                    if (dataType == null || dataType.Trim() == "")
                    {
                        sActualValue = Utilities.FormatNumber(sActualValue, _bellatorApp);
                    }
                    gsInfo.Text = sActualValue;
                    SetCellToolTipText(iPropValue, gsInfo, sDefUOMID);
                    SetColor(iPropValue, gridControlInstance.Model[iRow, iCol]);
                }


            }

        }
        private void gridControlInstance_RowsMoving(object sender, GridRangeMovingEventArgs e)
        {

            // Moves from or into header rows are cancelled. Valid moves are recorded into _gutil
            // for saving and applied to SortManagerList so the list keeps the row order of the
            // grid.
            GridControl gridControlInstance = sender as GridControl;

            //Validate the to and from positions for dragging rows.
            if (e.Target < DATA_ROW_START || e.From < DATA_ROW_START)
            {
                e.Cancel = true;
                return;
            }
            else
            {
                _gutil._arrGridRowMove[0].Add(e.From);
                _gutil._arrGridRowMove[1].Add(e.Count);
                _gutil._arrGridRowMove[2].Add(e.Target);
                if (GridManagerHash[gridControlInstance] != null)
                {
                    GridControlManager gridControlManager = GridManagerHash[gridControlInstance] as GridControlManager;
                    IOScreenUtilities.RowMovement(e.From, e.Target, e.Count, gridControlManager.SortManagerList, DATA_ROW_START);
                }

            }
        }

        /// <summary>
        /// After rows move, values and bindings are rebuilt for the new order and the sort
        /// indicator is cleared, since the manual order no longer matches the sort.
        /// </summary>
        private void gridControlInstance_RowsMoved(object sender, GridRangeMovedEventArgs e)
        {
            GridControl gridControlInstance = sender as GridControl;
            if (GridManagerHash[gridControlInstance] != null)
            {
                GridControlManager gridControlManager = GridManagerHash[gridControlInstance] as GridControlManager;
                InitializePropertyValues(gridControlInstance, gridControlManager);
                if (gridControlInstance.CurrentCell.IsEditing) gridControlInstance.CurrentCell.EndEdit();
                // Only the first sort header found is reset; SortCol keeps at most one other
                // header of that type at a time.
                for (int i = 1; i <= gridControlInstance.ColCount; i++)
                {
                    if (gridControlInstance[PROPERTIES_ROW, i].CellType == "ColumnHeaderCell")
                    {	//change merged cell type back to GridCellModelBase.StaticType because we keep
                        //cell type names 'ColumnHeaderCell' that are automatically created by GridSortColumnHeaderCellModel.
                        gridControlInstance[PROPERTIES_ROW, i].CellType = "Header";
                        break;

                    }
                }
            }
        }
        /// <summary>
        /// Rebuilds the context menu every time it opens, from the grid's current cell. The grid
        /// comes from SourceControl because one handler serves every grid's menu.
        /// </summary>
        private void contMenu_Popup(object sender, EventArgs e)
        {
            ContextMenu contMenu = sender as ContextMenu;
            contMenu.MenuItems.Clear();
            GridControl gridControlInstance = contMenu.SourceControl as GridControl;
            if (gridControlInstance == null) return;
            int iRow = gridControlInstance.CurrentCell.RowIndex;
            int iCol = gridControlInstance.CurrentCell.ColIndex;
            ColHeaderCell colData = new ColHeaderCell();
            IOSortManager rowData = new IOSortManager();
            if (GridManagerHash[gridControlInstance] == null)
                return;
            GridControlManager gridControlManager = GridManagerHash[gridControlInstance] as GridControlManager;

            // On a component row in column 1 the menu offers opening the recorded and trended
            // component windows.
            if (iCol == 1 && iRow > DATA_ROW_START-1)
            {

                MenuItem recProperty = new MenuItem(BELLATORHeaderText.GetHeaderString("SID_RECORDE_PROP_VALUE"), new EventHandler(recordValue));
                contMenu.MenuItems.Add(recProperty);

                MenuItem trackProperty = new MenuItem(BELLATORHeaderText.GetHeaderString("SID_TREND_PROP_VALUE"), new EventHandler(trendValue));
                contMenu.MenuItems.Add(trackProperty);

            }

            // On a data cell the menu offers the trend schemes and, for editable values, the
            // override and input-state items.
            if (iRow >= DATA_ROW_START && iCol >= DATA_COL_START)
            {
                GetObjectData(gridControlManager, iRow, iCol, out colData, out rowData);
                object objPropVal = BELLATORModel.GetPropertyValueObject(rowData.ObjectType, colData.ModeID, colData.ID, rowData.ID);
                object objPropertyRaw = BELLATORModel.GetPropertyObject(rowData.ObjectType, colData.ID, rowData.ID);
                if (objPropVal != null)
                {
                    IProperty iProp = objPropertyRaw as IProperty;
                    IPropertyValue iPropValue = objPropVal as IPropertyValue;
                    MenuItem subItem = new MenuItem(BELLATORHeaderText.GetHeaderString("SID_VIEW_TREND"));
                    // One submenu item per trend scheme name; viewTrend reads the clicked item's
                    // text as the scheme name.
                    foreach (string tagName in UserControlTrendOptions.HtSchemes.Keys)
                    {
                        MenuItem tempCM = new MenuItem(tagName, new EventHandler(viewTrend));
                        subItem.MenuItems.Add(tempCM);
                    }
                    // Index assignments fix each item's position, which ProcessMenuItems and
                    // overrideValue use to tell the items apart.
                    subItem.Index = 0;
                    contMenu.MenuItems.Add(subItem);

                    // Non-editable values get only the trend submenu; ProcessMenuItems then only
                    // applies its index 0 rule.
                    if (!iPropValue.GetEditableState())
                    {
                        ProcessMenuItems(iProp, iPropValue, contMenu);
                    }
                    else
                    {
                        // All seven state items share the overrideValue handler and are told apart
                        // by their Index 1 to 7.
                        MenuItem itemUData = new MenuItem(BELLATORHeaderText.GetHeaderString("SID_OVERRIDE_VAL_OFF"), new EventHandler(overrideValue));
                        itemUData.Index = 1;
                        contMenu.MenuItems.Add(itemUData);

                        MenuItem itemTempTrusterFData = new MenuItem(BELLATORHeaderText.GetHeaderString("SID_UNCERTAIN_INPUT"), new EventHandler(overrideValue));
                        itemTempTrusterFData.Index = 2;
                        contMenu.MenuItems.Add(itemTempTrusterFData);

                        MenuItem itemTTData = new MenuItem(BELLATORHeaderText.GetHeaderString("SID_TRUSTED_INPUT"), new EventHandler(overrideValue));
                        itemTTData.Index = 3;
                        contMenu.MenuItems.Add(itemTTData);

                        MenuItem itemTData = new MenuItem(BELLATORHeaderText.GetHeaderString("SID_TEMP_TRUSTER_INPUT"), new EventHandler(overrideValue));
                        itemTData.Index = 4;
                        contMenu.MenuItems.Add(itemTData);

                        MenuItem itemUOData = new MenuItem(BELLATORHeaderText.GetHeaderString("SID_UNCERTAIN_OVERRIDE"), new EventHandler(overrideValue));
                        itemUOData.Index = 5;
                        contMenu.MenuItems.Add(itemUOData);

                        MenuItem itemTOData = new MenuItem(BELLATORHeaderText.GetHeaderString("SID_TRUSTED_OVERRIDE"), new EventHandler(overrideValue));
                        itemTOData.Index = 6;
                        contMenu.MenuItems.Add(itemTOData);

                        MenuItem itemTOTData = new MenuItem(BELLATORHeaderText.GetHeaderString("SID_TEMP_TRUSTER_OVERRIDE"), new EventHandler(overrideValue));
                        itemTOTData.Index = 7;
                        contMenu.MenuItems.Add(itemTOTData);

                        ProcessMenuItems(iProp, iPropValue, contMenu);
                    }



                }
            }

        }
		/// <summary>
		/// Opens the trend for the current cell's property in the scheme named by the clicked item,
		/// using the column's mode and display unit.
		/// </summary>
		public void viewTrend(object sender, EventArgs e)
        {
            MenuItem menuItem = sender as MenuItem;
            // The item's parent is the trend submenu, whose context menu gives the grid that was
            // right-clicked.
            string tagType = menuItem.Text;
            MenuItem parent = menuItem.Parent as MenuItem;
            ContextMenu contMenu = parent.GetContextMenu();
            GridControl gridControlInstance = contMenu.SourceControl as GridControl;
            if (GridManagerHash[gridControlInstance] == null) return;
            int iRow = gridControlInstance.CurrentCell.RowIndex;
            int iCol = gridControlInstance.CurrentCell.ColIndex;
            ColHeaderCell colData = new ColHeaderCell();
            IOSortManager rowData = new IOSortManager();
            GridControlManager gridControlManager = GridManagerHash[gridControlInstance] as GridControlManager;
            GetObjectData(gridControlManager, iRow, iCol, out colData, out rowData);
            IProperty iProp = BELLATORModel.GetPropertyObject(rowData.ObjectType, colData.ID, rowData.ID) as IProperty;
            if (iProp != null)
            {
                _bellatorApp.LRRUIManagerObj.ShowTrend(tagType, iProp, colData.ModeID, colData.UIUOMId);
            }

        }
        /// <summary>
        /// Applies the clicked state item to the current cell's value (for the column's own mode),
        /// then refreshes the menu states and the cell colors.
        /// </summary>
        public void overrideValue(object sender, EventArgs e)
        {
            MenuItem menuItem = sender as MenuItem;
            ContextMenu contMenu = menuItem.GetContextMenu();
            GridControl gridControlInstance = contMenu.SourceControl as GridControl;
            if (GridManagerHash[gridControlInstance] == null) return;
            int iRow = gridControlInstance.CurrentCell.RowIndex;
            int iCol = gridControlInstance.CurrentCell.ColIndex;
            ColHeaderCell colData = new ColHeaderCell();
            IOSortManager rowData = new IOSortManager();
            GridControlManager gridControlManager = GridManagerHash[gridControlInstance] as GridControlManager;
            GetObjectData(gridControlManager, iRow, iCol, out colData, out rowData);
            object objPropVal = BELLATORModel.GetPropertyValueObject(rowData.ObjectType, colData.ModeID, colData.ID, rowData.ID);
            if (objPropVal != null)
            {
                IPropertyValue iPropValue = objPropVal as IPropertyValue;
                IProperty iProp = null;
                switch (menuItem.Index)
                {
                    case 1:
                        // Index 1 turns the override off, undoes the binding change made when it
                        // was set (a swap for mode "1", cascaded bindings otherwise), restores the
                        // pre-override value, removes the override record through
                        // PopulateOverrides and refreshes the tip.
                        iPropValue.SetOverrideState(false);
                        if (colData.ModeID == "1")
                        {
                            _bellatorApp.SwapBindings(objPropVal, false);
                            iPropValue.SetPropertyValue(iPropValue.GetActualOverridedValue());
                        }
                        else
                        {
                            _bellatorApp.RemoveCascadedBindings(objPropVal, rowData.ObjectType, colData.ID, rowData.ID, false);
                            iPropValue.SetPropertyValue(iPropValue.GetActualOverridedValue());
                        }
                        object objProperty = BELLATORModel.GetPropertyObject(rowData.ObjectType, colData.ID, rowData.ID);
                        if (objProperty != null)
                        {
                            iProp = objProperty as IProperty;
                            string strPropID = iProp.GetID();
                            PopulateOverrides(iPropValue, strPropID, rowData.ID, colData.ModeID, iPropValue.GetUOMID());
                        }
                        SetCellToolTipText(iPropValue, gridControlInstance.Model[iRow, iCol], colData.UIUOMId);
                        break;
                    // Indexes 2 to 4 set the trusted state to "0", "1" and "2" in that order.
                    case 2:
                        iPropValue.SetTrustedState("0");
                        break;
                    case 3:
                        iPropValue.SetTrustedState("1");
                        break;
                    case 4:
                        iPropValue.SetTrustedState("2");
                        break;
                    // Indexes 5 to 7 set confidence levels "3", "1" and "2" and reset the trusted
                    // state to "-1".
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
                // iProp is set only in case 1, so after the other items the trend entry at index 0
                // is disabled by ProcessMenuItems.
                ProcessMenuItems(iProp, iPropValue, contMenu);
                SetColor(iPropValue, gridControlInstance.Model[iRow, iCol]);
            }
        }
        /// <summary>
        /// Opens a window listing the site components of this grid and the properties of its
        /// columns, where properties can be marked as recorded.
        /// </summary>
        public void recordValue(object sender, EventArgs e)
        {
            // A new window is created on every call, and the selection handler is attached to
            // each new window.
            rsComponents = new ResultComponentsWindow(false);
            isRecordEventSet = false;
            MenuItem menuItem = sender as MenuItem;
            ContextMenu contMenu = menuItem.Parent.GetContextMenu();
            GridControl gridControlInstance = contMenu.SourceControl as GridControl;
            if (GridManagerHash[gridControlInstance] == null) return;
            int iRow = gridControlInstance.CurrentCell.RowIndex;
            int iCol = gridControlInstance.CurrentCell.ColIndex;

            GridControlManager gridControlManager = GridManagerHash[gridControlInstance] as GridControlManager;
            ArrayList lstSubComponents = gridControlManager.SortManagerList;
            BELLATORSiteComponents colcomp = new BELLATORSiteComponents();
            int numRows = gridControlInstance.RowCount;
            // Collects each distinct component of the grid whose runtime type is exactly
            // BELLATORSiteComponent; other component types are skipped.
            for (int iRow1 = DATA_ROW_START; iRow1 <= numRows; iRow1++)
            {
                IOSortManager rowData = lstSubComponents[iRow1 - DATA_ROW_START] as IOSortManager;
                Type objType = rowData.ObjectType;
                string ssubCompId = rowData.ID;
                object objComp = BELLATORModel.GetComponentObject(objType, ssubCompId);
                if (objComp != null)
                {
                    if (!colcomp.Contains(objComp) && objComp.GetType() == typeof(BELLATORSiteComponent))
                    {
                        colcomp.Add(objComp);
                    }
                }
            }


            ArrayList lstProperties = gridControlManager.ColHeaderCellList;
            BELLATORSiteComponentProperties objsCompProperies = new BELLATORSiteComponentProperties();
            ArrayList recvPropIds = new ArrayList();
            int colCount = gridControlInstance.ColCount;
            foreach (BELLATORSiteComponent objSComp in colcomp)
            {
                for (int iCol1 = DATA_COL_START; iCol1 <= colCount; iCol1++)
                {
                    ColHeaderCell colData = lstProperties[iCol1 - DATA_COL_START] as ColHeaderCell;
                    string propID = colData.ID;
                    // Each data column's property ID is treated as a master property ID and
                    // resolved to the component's own property; properties are deduplicated by
                    // PropertyID, while those with a null PropertyID are added each time.
                    BELLATORSiteComponentProperty objsProp = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromMasterPropertyID(objSComp.SiteComponentID, propID);
                    if (objsProp != null)
                    {
                        if (objsProp.PropertyID != null)
                        {
                            if (!recvPropIds.Contains(objsProp.PropertyID))
                            {
                                recvPropIds.Add(objsProp.PropertyID);
                                objsCompProperies.Add(objsProp);
                            }
                        }
                        else
                        {
                            objsCompProperies.Add(objsProp);
                        }
                    }
                }
            }
            rsComponents.PropertyCollection = objsCompProperies;
            rsComponents.SiteComponents = colcomp;
            rsComponents.Text = "Recorded Components Window :";
            if (!isRecordEventSet)
            {
                rsComponents.RecordedProperties += new ResultComponentsWindow.SelectedPropertiesChanged(rsComponents_RecordedProperties);
                isRecordEventSet = true;
            }
            rsComponents.BindGrid();
            rsComponents.TopMost = false;
            // Owned by the main frame and not TopMost, so it stays above its owner but not above
            // other applications.
            rsComponents.Owner = _bellatorApp.MainFrame;
            rsComponents.Show();

        }
        /// <summary>
        /// Same as recordValue, for trending. The handler is attached to each new window
        /// created.
        /// </summary>
        public void trendValue(object sender, EventArgs e)
        {
            // Same flow as recordValue with the trend window and the trended-properties handler.
            rsComponentsTrend = new ResultComponentsWindow(true);
            isTrendEventSet = false;
            MenuItem menuItem = sender as MenuItem;
            ContextMenu contMenu = menuItem.Parent.GetContextMenu();
            GridControl gridControlInstance = contMenu.SourceControl as GridControl;
            if (GridManagerHash[gridControlInstance] == null) return;
            int iRow = gridControlInstance.CurrentCell.RowIndex;
            int iCol = gridControlInstance.CurrentCell.ColIndex;

            GridControlManager gridControlManager = GridManagerHash[gridControlInstance] as GridControlManager;
            ArrayList lstSubComponents = gridControlManager.SortManagerList;
            BELLATORSiteComponents colcomp = new BELLATORSiteComponents();
            int numRows = gridControlInstance.RowCount;
            for (int iRow1 = DATA_ROW_START; iRow1 <= numRows; iRow1++)
            {
                IOSortManager rowData = lstSubComponents[iRow1 - DATA_ROW_START] as IOSortManager;
                Type objType = rowData.ObjectType;
                string ssubCompId = rowData.ID;
                object objComp = BELLATORModel.GetComponentObject(objType, ssubCompId);
                if (objComp != null)
                {
                    if (!colcomp.Contains(objComp) && objComp.GetType() == typeof(BELLATORSiteComponent))
                    {
                        colcomp.Add(objComp);
                    }
                }
            }


            ArrayList lstProperties = gridControlManager.ColHeaderCellList;
            BELLATORSiteComponentProperties objsCompProperies = new BELLATORSiteComponentProperties();
            ArrayList recvPropIds = new ArrayList();
            int colCount = gridControlInstance.ColCount;
            foreach (BELLATORSiteComponent objSComp in colcomp)
            {
                for (int iCol1 = DATA_COL_START; iCol1 <= colCount; iCol1++)
                {
                    ColHeaderCell colData = lstProperties[iCol1 - DATA_COL_START] as ColHeaderCell;
                    string propID = colData.ID;
                    BELLATORSiteComponentProperty objsProp = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromMasterPropertyID(objSComp.SiteComponentID, propID);
                    if (objsProp != null)
                    {
                        if (objsProp.PropertyID != null)
                        {
                            if (!recvPropIds.Contains(objsProp.PropertyID))
                            {
                                recvPropIds.Add(objsProp.PropertyID);
                                objsCompProperies.Add(objsProp);
                            }
                        }
                        else
                        {
                            objsCompProperies.Add(objsProp);
                        }
                    }
                }
            }
            rsComponentsTrend.PropertyCollection = objsCompProperies;
            rsComponentsTrend.SiteComponents = colcomp;
            rsComponentsTrend.Text = "Trended Components Window :";
            if (!isTrendEventSet)
            {
                rsComponentsTrend.RecordedProperties += new ResultComponentsWindow.SelectedPropertiesChanged(rsComponents_TrendedProperties);
                isTrendEventSet = true;
            }
            rsComponentsTrend.BindGrid();
            rsComponentsTrend.TopMost = false;
            rsComponentsTrend.Owner = _bellatorApp.MainFrame;
            rsComponentsTrend.Show();
        }

        /// <summary>
        /// Moves from or into the header columns are cancelled. Valid moves are recorded into
        /// _gutil for saving and applied to ColHeaderCellList so the list keeps the column order of
        /// the grid.
        /// </summary>
        private void gridControlInstance_ColsMoving(object sender, GridRangeMovingEventArgs e)
        {

            GridControl gridControlInstance = sender as GridControl;
            //Validate the to and from positions for dragging rows & columns.
            if (e.From < DATA_COL_START || e.Target < DATA_COL_START)
            {
                e.Cancel = true;
                return;
            }

            _gutil._arrGridColMove[0].Add(e.From);
            _gutil._arrGridColMove[1].Add(e.Count);
            _gutil._arrGridColMove[2].Add(e.Target);

            if (GridManagerHash[gridControlInstance] != null)
            {
                GridControlManager gridControlManager = GridManagerHash[gridControlInstance] as GridControlManager;
                IOScreenUtilities.ColMovement(e.From, e.Target, e.Count, gridControlManager.ColHeaderCellList, DATA_COL_START);
            }
        }
        /// <summary>
        /// Rebuilds values after the columns move, then records the same move in _gridPersistance,
        /// the helper LoadPanel loads settings into.
        /// </summary>
        private void gridControlInstance_ColsMoved(object sender, GridRangeMovedEventArgs e)
        {
            GridControl gridControlInstance = sender as GridControl;
            if (GridManagerHash[gridControlInstance] != null)
            {
                GridControlManager gridControlManager = GridManagerHash[gridControlInstance] as GridControlManager;
                InitializePropertyValues(gridControlInstance, gridControlManager);
            }
            _gridPersistance._arrGridColMove[0].Add(e.From);
            _gridPersistance._arrGridColMove[1].Add(e.Count);
            _gridPersistance._arrGridColMove[2].Add(e.Target);
        }


        /// <summary>
        /// Copies a value's new confidence level into its override record and refreshes the
        /// overrides window and the override points. The record table is chosen by the value's
        /// exact runtime type: aggregate, grouped aggregate, site component group, or plain
        /// override for any other type.
        /// </summary>
        private void iPropValue_DataConfidenceValueChanged(object sender, EventArgs e)
        {
            IPropertyValue iPropValue = sender as IPropertyValue;
            string modeID = iPropValue.GetModeID();
            string detailid = iPropValue.GetPropertyID();
            if (iPropValue.GetType() == typeof(BELLATORAggregatePropertyValue))
            {
                BELLATORAggregateOverride aggOver = BELLATORModel.ChildModel.AggregateOverrides.GetOverrideObjectByAggPropertyAndModeID(detailid, modeID);
                if (aggOver != null)
                {
                    aggOver.DataConfidenceLevelID = iPropValue.GetDataConfidenceLevelID();
                    _bellatorApp.OverridesWindow.SetDataConfidanceLevel(aggOver.ID);
                }
                _bellatorApp.UpdateAggregateOverridePoints();
            }
            else if (iPropValue.GetType() == typeof(BELLATORAggregateGroupedPropertyValue))
            {
                BELLATORAggGroupOverride aggGroup = BELLATORModel.ChildModel.GroupAggOverrides.GetOverrideObjectByAggPropertyAndModeID(detailid, modeID);
                if (aggGroup != null)
                {
                    aggGroup.DataConfidenceLevelID = iPropValue.GetDataConfidenceLevelID();
                    _bellatorApp.OverridesWindow.SetDataConfidanceLevel(aggGroup.ID);
                }
                _bellatorApp.UpdataGrpAggOverridePoints();
            }
            else if (iPropValue.GetType() == typeof(BELLATORSiteComponentGroupPropertyValue))
            {
                BELLATORGroupOverride siteGroup = BELLATORModel.ChildModel.GroupOverrides.GetOverrideObjectByValueID(detailid);
                if (siteGroup != null)
                {
                    siteGroup.DataConfidenceLevelID = iPropValue.GetDataConfidenceLevelID();
                    _bellatorApp.OverridesWindow.SetDataConfidanceLevel(siteGroup.ID);
                }
                _bellatorApp.UpdateGrpOverridePoints();
            }
            else
            {
                BELLATOROverride tempObj = BELLATORModel.ChildModel.Overrides.GetOverrideObjectByPropertyAndModeID(detailid, modeID);
                if (tempObj != null)
                {
                    tempObj.DataConfidenceLevelID = iPropValue.GetDataConfidenceLevelID();
                    _bellatorApp.OverridesWindow.SetDataConfidanceLevel(tempObj.ID);
                }
                _bellatorApp.UpdateOverridePoints();
            }
        }

        /// <summary>
        /// Finds the grid whose manager raised the event and sets the event cell's text color from
        /// the value; only the first match is updated.
        /// </summary>
        private void gridManager_ForeColorChanged(object sender, ColorEventArgs e)
        {
            GridControlManager gridManager = sender as GridControlManager;
            IDictionaryEnumerator objEnumerator = GridManagerHash.GetEnumerator();

            while (objEnumerator.MoveNext())
            {
                GridControlManager existingManager = objEnumerator.Value as GridControlManager;
                if (existingManager == gridManager)
                {
                    GridControl gridControlInstance = objEnumerator.Key as GridControl;
                    IPropertyValue iPropValue = e.PropValueObj as IPropertyValue;
                    gridControlInstance.Model[e.Row, e.Col].TextColor = iPropValue.GetForeColor();
                    break;
                }
            }
        }
        /// <summary>
        /// Same lookup as the fore color handler, setting the cell's back color instead.
        /// </summary>
        private void gridManager_BackColorChanged(object sender, ColorEventArgs e)
        {
            GridControlManager gridManager = sender as GridControlManager;
            IDictionaryEnumerator objEnumerator = GridManagerHash.GetEnumerator();

            while (objEnumerator.MoveNext())
            {
                GridControlManager existingManager = objEnumerator.Value as GridControlManager;
                if (existingManager == gridManager)
                {
                    GridControl gridControlInstance = objEnumerator.Key as GridControl;
                    IPropertyValue iPropValue = e.PropValueObj as IPropertyValue;
                    gridControlInstance.Model[e.Row, e.Col].BackColor = iPropValue.GetBackColor();
                    break;
                }
            }
        }
        /// <summary>
        /// Cancels resizing when IOScreenUtilities reports that the leftmost column of the resize
        /// is one it stops for hidden columns.
        /// </summary>
        private void gridControlInstance_ResizingColumns(object sender, GridResizingColumnsEventArgs e)
        {
            GridControl gridControlInstance = sender as GridControl;
            if (IOScreenUtilities.StopResizeHiddenColumns(gridControlInstance, e.Columns.Left)) e.Cancel = true;
        }
        /// <summary>
        /// The Delete key outside edit mode asks for confirmation and then clears values through
        /// cascadeChangesToPropValues for the selected cells.
        /// </summary>
        private void gridControlInstance_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                bool doDelete = true;
                GridControl gridControlInstance = sender as GridControl;
                // Only the Delete key outside edit mode is handled; only the active range of the
                // selection is used, not every selected range.
                if (e.KeyCode == Keys.Delete && (!gridControlInstance.CurrentCell.IsEditing))
                {
                    GridRangeInfoList selectedRangeListColl = new GridRangeInfoList();
                    gridControlInstance.Selections.GetSelectedRanges(out selectedRangeListColl, true);
                    int iRowTop = selectedRangeListColl.ActiveRange.Top;
                    int iRowBottom = selectedRangeListColl.ActiveRange.Bottom;
                    int iColRight = selectedRangeListColl.ActiveRange.Right;
                    int iColLeft = selectedRangeListColl.ActiveRange.Left;
                    GridControlManager gridControlManager = GridManagerHash[gridControlInstance] as GridControlManager;
                    ArrayList lstSubComponents = gridControlManager.SortManagerList;
                    ArrayList lstProperties = gridControlManager.ColHeaderCellList;
                    if (GridManagerHash[gridControlInstance] == null)
                    {
                        e.Handled = true;
                        return;
                    }
                    //first check if the particular combination is not editable then set handled to true
                    for (int iRow = iRowTop; iRow <= iRowBottom; iRow++)
                    {
                        for (int iCol = iColLeft; iCol <= iColRight; iCol++)
                        {
                            IOSortManager rowData = lstSubComponents[iRow - DATA_ROW_START] as IOSortManager;
                            string ssubCompId = rowData.ID;
                            Type objType = rowData.ObjectType;
                            ColHeaderCell colData = lstProperties[iCol - DATA_COL_START] as ColHeaderCell;
                            string modeID = colData.ModeID;
                            string propID = colData.ID;
                            object objPropVal = BELLATORModel.GetPropertyValueObject(objType, modeID, propID, ssubCompId);
                            if (objPropVal != null)
                            {
                                IPropertyValue iPropValue = objPropVal as IPropertyValue;
                                if (!iPropValue.GetEditableState())
                                {
                                    e.Handled = true;
                                    // doDelete is cleared, so no prompt or delete follows.
                                    doDelete = false;
                                    break;
                                }
                            }
                        }
                    }
                    // The confirmation is shown once for the whole range; No marks the key handled
                    // and changes nothing.
                    if (doDelete)
                    {
                        DialogResult result = BELLATORMessagBox.ShowMessage("SID_DELETE_VALUE", "SID_LABEL", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        if (result == DialogResult.No)
                        {
                            e.Handled = true;
                        }
                        else
                        {
                            // Each cell of the active range is cleared in turn through
                            // cascadeChangesToPropValues.
                            for (int iRow = iRowTop; iRow <= iRowBottom; iRow++)
                            {
                                for (int iCol = iColLeft; iCol <= iColRight; iCol++)
                                {
                                    cascadeChangesToPropValues(gridControlInstance, gridControlManager, iRow, iCol);
                                }
                            }
                        }

                    }

                }
            }
            catch (Exception exc)
            {
                Logger.LogMessage(typeof(IOScreenUtilities), exc.Message, Logger.Level.ERROR);
            }

        }

        /// <summary>
        /// Blocks Delete, Backspace and Ctrl+V inside the current cell when the selection starts
        /// above the data rows or the current column is a header column, so header text cannot be
        /// cleared or pasted over.
        /// </summary>
        private void gridControlInstance_CurrentCellKeyDown(object sender, KeyEventArgs e)
        {
            GridControl gridControlInstance = sender as GridControl;
            int iCol = gridControlInstance.CurrentCell.ColIndex;
            GridRangeInfoList selectedRangeListColl = new GridRangeInfoList();
            gridControlInstance.Selections.GetSelectedRanges(out selectedRangeListColl, true);
            int iRowTop = selectedRangeListColl.ActiveRange.Top;
            if ((iRowTop < DATA_ROW_START || iCol < DATA_COL_START) && (e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back || (e.Control && e.KeyCode == Keys.V)))
            {
                e.Handled = true;
            }
        }
        /// <summary>
        /// Key presses are passed to the shared helper with the first data column and a true flag;
        /// the helper handles keys typed into unit cells.
        /// </summary>
        private void gridControlInstance_CurrentCellKeyPress(object sender, KeyPressEventArgs e)
        {
            IOScreenUtilities.HandleUOMEditingKeyPress(sender, e, DATA_COL_START, true);
        }

        /// <summary>
        /// Attached once per grid in LoadPanel and does nothing.
        /// </summary>
        private void RunControllerObj_RunCycleCompleted(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Attached only to mode "0" cells in InitializePropertyValues. When such a cell's style
        /// changes, its text is copied into every other column of the same row that shows the same
        /// property, so a mode-independent value reads the same in all mode columns.
        /// </summary>
        private void gsInfo_Changed(object sender, Syncfusion.Styles.StyleChangedEventArgs e)
        {
            GridStyleInfo gsInfo = sender as GridStyleInfo;
            string enteredValue = gsInfo.Text;
            GridControl gridControlInstance = gsInfo.GetActiveGridView() as GridControl;
            int iRow = gsInfo.CellIdentity.RowIndex;
            int iCol = gsInfo.CellIdentity.ColIndex;
            if (GridManagerHash[gridControlInstance] != null)
            {
                GridControlManager gridControlManager = GridManagerHash[gridControlInstance] as GridControlManager;
                IOSortManager rowData = new IOSortManager();
                ColHeaderCell colData = new ColHeaderCell();
                GetObjectData(gridControlManager, iRow, iCol, out colData, out rowData);
                object objProperty = BELLATORModel.GetPropertyObject(rowData.ObjectType, colData.ID, rowData.ID);
                if (objProperty != null)
                {
                    IProperty iProp = objProperty as IProperty;
                    string propID = iProp.GetID();
                    // Walks the data columns of the changed row and compares each column's
                    // property ID with the changed cell's.
                    for (int iCol1 = DATA_COL_START; iCol1 < gridControlInstance.ColCount; iCol1++)
                    {
                        IOSortManager rowData1 = new IOSortManager();
                        ColHeaderCell colData1 = new ColHeaderCell();
                        GetObjectData(gridControlManager, iRow, iCol1, out colData1, out rowData1);
                        object objProperty1 = BELLATORModel.GetPropertyObject(rowData1.ObjectType, colData1.ID, rowData1.ID);
                        if (objProperty1 != null)
                        {
                            IProperty iProp1 = objProperty1 as IProperty;
                            string propID1 = iProp1.GetID();
                            if (propID1 == propID && iCol1 != iCol)
                            {
                                gridControlInstance.Model[iRow, iCol1].Text = enteredValue;
                            }
                        }
                    }
                }
            }

        }
        /// <summary>
        /// Draws the manager's HeaderText across the top of the grid in the column header font and
        /// text color, from the pixel position of row 0 and column 0, as wide as the grid and as
        /// high as row 0.
        /// </summary>
        private void gridControlInstance_Paint(object sender, PaintEventArgs e)
        {
            GridControl gridControlInstance = sender as GridControl;
            if (_gridManagerHash[gridControlInstance] != null)
            {
                GridControlManager gridManager = _gridManagerHash[gridControlInstance] as GridControlManager;
                GridStyleInfo gsInfo = gridControlInstance.BaseStylesMap["Column Header"].StyleInfo;

                int x = gridControlInstance.RowIndexToVScrollPixelPos(0);
                int y = gridControlInstance.ColIndexToHScrollPixelPos(0);
                int LeftColWidth = gridControlInstance.RowHeights.GetSize(0);
                StringFormat strFormat = new StringFormat();
                strFormat.Alignment = StringAlignment.Near;
                strFormat.LineAlignment = StringAlignment.Center;
                Graphics graph = e.Graphics;
                int currWidth = gridControlInstance.Width;
                graph.DrawString(gridManager.HeaderText, gsInfo.GdipFont, new SolidBrush(gsInfo.TextColor), new RectangleF(x, y, currWidth, LeftColWidth), strFormat);
            }
        }
        /// <summary>
        /// After a reconnect every grid is rebuilt from the model so its values, bindings and
        /// drop-downs reflect the reconnected data.
        /// </summary>
        private void _bellatorApp_ReconnectCompleted(object sender, System.EventArgs e)
        {
            //reinitialize the grids to refresh the drop down for the clicked row/cell
            IDictionaryEnumerator objEnumerator = GridManagerHash.GetEnumerator();
            while (objEnumerator.MoveNext())
            {
                GridControl gridControlInstance = (GridControl)objEnumerator.Key;
                GridControlManager gridControlManager = (GridControlManager)objEnumerator.Value;
                InitializePropertyValues(gridControlInstance, gridControlManager);
            }

        }
        /// <summary>
        /// Handles a paste into any grid: clipboard text is split into rows on CRLF and cells on
        /// tabs and written into each selected range from its top-left cell, skipping header cells,
        /// hidden-mode columns and non-editable values. Setting Result and Handled stops the grid
        /// from doing its own paste.
        /// </summary>
        private void Model_ClipboardPaste(object sender, GridCutPasteEventArgs e)
        {
            GridModel model = sender as GridModel;
            // Any open edit is ended first so it does not overwrite the pasted values.
            model.CurrentCellInfo.GridView.CurrentCell.EndEdit();
            GridControl gridControlInstance = model.CurrentCellInfo.GridView as GridControl;
            if (GridManagerHash[gridControlInstance] == null)
            {
                return;
            }
            GridControlManager gridControlManager = GridManagerHash[gridControlInstance] as GridControlManager;
            IDataObject iData = System.Windows.Forms.Clipboard.GetDataObject();
            if (iData.GetDataPresent(typeof(System.String)))
            {
                string str = (string)iData.GetData(typeof(System.String));

                string[] rows = str.Split(new string[] { "\r\n" }, StringSplitOptions.None);

                GridRangeInfoList selectedRangeListColl;
                if (gridControlInstance.Selections.GetSelectedRanges(out selectedRangeListColl, true))
                {
                    foreach (GridRangeInfo gridRangeInfoItem in selectedRangeListColl)
                    {
                        // Clipboard row n is pasted into the nth row of each range, so every
                        // selected range starts again from the first clipboard row.
                        int n = 0;
                        for (int r = gridRangeInfoItem.Top; r <= gridRangeInfoItem.Bottom; r++)
                        {
                            if (n < rows.Length)
                            {
                                string row = rows[n++];
                                int o = 0;
                                string[] cells = row.Split('\t');

                                for (int c = gridRangeInfoItem.Left; c <= gridRangeInfoItem.Right; c++)
                                {
                                    if (o < cells.Length)
                                    {
                                        string cellValue = cells[o++];

                                        // The literals 4 and 3 match DATA_ROW_START and
                                        // DATA_COL_START; a header cell inside the range still
                                        // uses up its clipboard value.
                                        if (r < 4 || c < 3)
                                        {
                                            continue;
                                        }

                                        ArrayList lstSubComponents = gridControlManager.SortManagerList;
                                        ArrayList lstProperties = gridControlManager.ColHeaderCellList;
                                        IOSortManager rowData = lstSubComponents[r - DATA_ROW_START] as IOSortManager;
                                        string ssubCompId = rowData.ID;
                                        Type objType = rowData.ObjectType;
                                        ColHeaderCell colData = lstProperties[c - 3] as ColHeaderCell;
                                        string modeID = colData.ModeID;
                                        string propID = colData.ID;
                                        BELLATORMode objMode = BELLATORModel.Modes.GetModeByID(modeID);
                                        // A column whose mode is not selected for viewing gives
                                        // its clipboard value back to the next column. Example:
                                        // with cells "1\t2" over columns 3 to 5 and column 4 in a
                                        // hidden mode, column 3 gets 1 and column 5 gets 2.
                                        if (!objMode.ViewSelection)
                                        {
                                            o--; continue;
                                        }
                                       
                                        object objPropVal = BELLATORModel.GetPropertyValueObject(objType, modeID, propID, ssubCompId);
                                        if (objPropVal != null)
                                        {
                                            IPropertyValue iPropValue = objPropVal as IPropertyValue;
                                            // A non-editable or missing value uses up its
                                            // clipboard value and leaves the cell unchanged.
                                            if (!iPropValue.GetEditableState()) continue;

                                        }
                                        else
                                        {
                                            continue;
                                        }
                                        //calls the change property value function for implementing the changes of the pasted values:
                                        gridControlInstance[r, c].Text = cellValue;
                    
                                        // The pasted text is written to the cell and then passed
                                        // to changePropertyValue directly, so it is converted and
                                        // stored without going through the cell editor.
                                        changePropertyValue(gridControlInstance, gridControlManager, r, c,cellValue);

                                    }
                                }
                            }
                        }
                    }
                    e.Result = true;
                    e.Handled = true;
                }

            }
        }


        /// <summary>
        /// Applies the selections made in the recorded component window: for each selected site
        /// component, properties whose master ID is selected are marked recorded, those in the
        /// unselected set are unmarked, and others are left alone. Each component's changed
        /// properties are written in one batch update.
        /// </summary>
        private void rsComponents_RecordedProperties(RecordingEventArgs e)
        {
            for (int i = 0; i < e.SelectedSiteComponents.Count; i++)
            {
                IComponent comp = e.SelectedSiteComponents[i] as IComponent;
                CustomCollection comProps = comp.GetProperties();
                IEnumerator iEnum = comProps.GetEnumerator();
                BELLATORSiteComponentProperties props = new BELLATORSiteComponentProperties();
                while (iEnum.MoveNext())
                {
                    IProperty prop = iEnum.Current as IProperty;
                    string mapID = prop.GetMasterPropertyID();
                    if (e.SelectedProperties.Contains(mapID))
                    {
                        prop.SetRecorded(true);
                        props.Add(prop);
                    }
                    else if (e.UnSelectedSiteProperties.Contains(mapID))
                    {
                        prop.SetRecorded(false);
                        props.Add(prop);
                    }
                }
                _bellatorApp.DBManagerObj.ExecuteBatchUpdate(props);
            }

        }
        /// <summary>
        /// Same as the recorded handler, but sets the trended flag.
        /// </summary>
        private void rsComponents_TrendedProperties(RecordingEventArgs e)
        {
            for (int i = 0; i < e.SelectedSiteComponents.Count; i++)
            {
                IComponent comp = e.SelectedSiteComponents[i] as IComponent;
                CustomCollection comProps = comp.GetProperties();
                IEnumerator iEnum = comProps.GetEnumerator();
                BELLATORSiteComponentProperties props = new BELLATORSiteComponentProperties();
                while (iEnum.MoveNext())
                {
                    IProperty prop = iEnum.Current as IProperty;
                    string mapID = prop.GetMasterPropertyID();
                    if (e.SelectedProperties.Contains(mapID))
                    {
                        prop.SetTrended(true);
                        props.Add(prop);
                    }
                    else if (e.UnSelectedSiteProperties.Contains(mapID))
                    {
                        prop.SetTrended(false);
                        props.Add(prop);
                    }
                }
                _bellatorApp.DBManagerObj.ExecuteBatchUpdate(props);
            }

        }
        /// <summary>
        /// Updates one cell's tip when a value's recorded flag changes: the event's recorded flag
        /// is combined with the value's current trended flag. Nothing is done while the display
        /// flag is off.
        /// </summary>
        private void gridManager_IsTrackChanged(object sender, ColorEventArgs e)
        {
            
			if (!_recTrendDisplayFlag) return;
            GridControlManager gridManager = sender as GridControlManager;
            IDictionaryEnumerator objEnumerator = GridManagerHash.GetEnumerator();

            while (objEnumerator.MoveNext())
            {
                GridControlManager existingManager = objEnumerator.Value as GridControlManager;
                if (existingManager == gridManager)
                {
                    GridControl gridControlInstance = objEnumerator.Key as GridControl;
                    IPropertyValue iPropValue = e.PropValueObj as IPropertyValue;

                    _style = new GridExcelTipStyleProperties(gridControlInstance[e.Row, e.Col]);
                    if (e.IsRecordedValue && iPropValue.GetIsTrended())
                    {
                        _style.ExcelTipText = BELLATORHeaderText.GetHeaderString("SID_RECORDED_AND_TRENDED");
                    }
                    else if (iPropValue.GetIsTrended())
                    {
                        _style.ExcelTipText = BELLATORHeaderText.GetHeaderString("SID_TRENDED");
                    }
                    else if (e.IsRecordedValue)
                    {
                        _style.ExcelTipText = BELLATORHeaderText.GetHeaderString("SID_RECORDED");
                    }
                    else
                    {
                        _style.ResetExcelTipText();
                    }

                    break;
                }
            }
        }
        /// <summary>
        /// Mirror of the recorded handler: the event's trended flag is combined with the value's
        /// current recorded flag.
        /// </summary>
        private void gridManager_IsTrendedChanged(object sender, ColorEventArgs e)
        {
			if (!_recTrendDisplayFlag) return;
            GridControlManager gridManager = sender as GridControlManager;
            IDictionaryEnumerator objEnumerator = GridManagerHash.GetEnumerator();

            while (objEnumerator.MoveNext())
            {
                GridControlManager existingManager = objEnumerator.Value as GridControlManager;
                if (existingManager == gridManager)
                {
                    GridControl gridControlInstance = objEnumerator.Key as GridControl;
                    IPropertyValue iPropValue = e.PropValueObj as IPropertyValue;

                    _style = new GridExcelTipStyleProperties(gridControlInstance[e.Row, e.Col]);
                    if (e.IsTrendedValue && iPropValue.GetIsRecorded())
                    {
                        _style.ExcelTipText = BELLATORHeaderText.GetHeaderString("SID_RECORDED_AND_TRENDED");
                    }
                    else if (e.IsTrendedValue)
                    {
                        _style.ExcelTipText = BELLATORHeaderText.GetHeaderString("SID_TRENDED");
                    }
                    else if (iPropValue.GetIsRecorded())
                    {
                        _style.ExcelTipText = BELLATORHeaderText.GetHeaderString("SID_RECORDED");
                    }
                    else
                    {
                        _style.ResetExcelTipText();
                    }

                    break;
                }
            }
        }


        #endregion

    }
}
