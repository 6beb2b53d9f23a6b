/*
 * Builds one Syncfusion grid per group of components and writes user edits back into the model.
 * Each grid shows property values with one column for each component and project mode. Each grid's
 * GridControlManager, kept in GridManagerHash, holds SortManagerList and ColHeaderCellList; their
 * indexes are the grid row or column minus 3, and they must follow every sort and move.
 * InitializePropertyValues draws the values: first through a simulated header click in LoadPanel,
 * then again after sorts, moves, UOM changes and reconnects. Edits, pastes and deletes go through
 * changePropertyValue or cascadeChangesToPropValues, which convert UOMs and keep overrides
 * current, and Save stores the layout as a user setting.
 */
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.PEAdvisor.DataStore;
using Syncfusion.Windows.Forms.Grid;
using Valnoria.LightRidge.BusinessObjects.Utilities;
using Valnoria.LightRidge.PEAdvisor.GridUtilities;
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Syncfusion.Grouping;
using Syncfusion.Windows.Forms.Tools;
using System.Collections;
using System.Drawing.Printing;
using System.Drawing.Imaging;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Valnoria.BusinessObjects;
using IComponent = Valnoria.LightRidge.BusinessObjects.IComponent;

namespace Valnoria.LightRidge.PEAdvisor.IOScreen
{
	/// <summary>
	/// Implements IGridFactory for the grouped layout with one column per mode. One instance can
	/// own several grids, one per group row returned by SplitComponents, and all of them share the
	/// instance's handlers. Handlers that need row or column metadata therefore first resolve their
	/// sender through GridManagerHash.
	/// </summary>
	public class GridSimpleGroupedModeViewController : IGridFactory
	{
		/// <summary>
		/// Application object taken from the AppDomain in the constructor. It is used for database
		/// access, main-frame toolbar state, binding swaps, override point refreshes and the
		/// reconnect event.
		/// </summary>
		private BELLATORApp _bellatorApp;
		/// <summary>
		/// Holds the comment mouse controller of the most recently built grid. LoadPanel replaces
		/// it for each group, while each grid keeps its own controller in its
		/// MouseControllerDispatcher.
		/// </summary>
		private CommentMouseController _commentMouseControler;
		/// <summary>
		/// Scratch wrapper for writing Excel-style tip text onto one cell style. It is created anew
		/// for each cell it touches and carries nothing from one call to the next.
		/// </summary>
		private GridExcelTipStyleProperties _style;
		/// <summary>
		/// Panels created by LoadPanel, one per grid, in group order. They reach the host through
		/// GetPanelCollection and are handed to the persistence helpers as their grid collection.
		/// </summary>
		private ArrayList _pnlCollection = new ArrayList();
		/// <summary>
		/// Maps each GridControl to the GridControlManager that holds its header hashes, row and
		/// column metadata lists, bindings and UOM choices. Handlers use it to find the manager for
		/// a sender. The color and tracking handlers scan it the other way, to find the grid for a
		/// manager.
		/// </summary>
		private System.Collections.Hashtable _gridManagerHash = new Hashtable();
		/// <summary>
		/// Current search query. Its UserSettingsID links the query to the stored grid layout, and
		/// its IDs and UserID are used when saving.
		/// </summary>
		private SearchCriteria _searchCriteria = new SearchCriteria();
		/// <summary>
		/// Records last passed to HideComponents; HideModes reuses them to hide the matching
		/// columns.
		/// </summary>
		private ArrayList _unSelectedRecords = new ArrayList();
		/// <summary>
		/// Persistence helper that LoadPanel fills from the stored user setting and uses to apply
		/// the saved layout; ColsMoved also logs column moves into it.
		/// </summary>
		private GridPersistanceUtil _gridPersistance = new GridPersistanceUtil();
		/// <summary>
		/// User-specific display UOM choices. They are loaded on each LoadPanel call and consulted
		/// by createHeaders to replace a property's default UI UOM.
		/// </summary>
		private Valnoria.LightRidge.BusinessObjects.BELLATORSearchCriteriaUserSpecificUIUOMs _searchCriteriaUserSpecficUIUOMs = new BELLATORSearchCriteriaUserSpecificUIUOMs();
		/// <summary>
		/// When false, the track and trend change handlers leave cell tips untouched.
		/// ResetRecordingTrendingDisplayFlag sets it.
		/// </summary>
		private bool _recTrendDisplayFlag = true;
		/// <summary>
		/// Persistence helper that both Save overloads serialize. RowsMoving and ColsMoving append
		/// each accepted move to its lists, so the saved layout carries them.
		/// </summary>
		private GridPersistanceUtil _gutil = new GridPersistanceUtil();
		/// <summary>
		/// Static, so it refers to whichever recorded-components window was opened last by any
		/// instance; each recordValue call replaces it with a new window.
		/// </summary>
		public static ResultComponentsWindow rsComponents;
		/// <summary>
		/// Trend counterpart of rsComponents, replaced by each trendValue call.
		/// </summary>
		public static ResultComponentsWindow rsComponentsTrend;
		/// <summary>
		/// These flags ensure the selection-changed handler is subscribed at most once per
		/// window instance. Each new window instance resets its flag and is subscribed again.
		/// </summary>
		private bool isRecordEventSet = false;
		private bool isTrendEventSet = false;
		#region Constants

		/// <summary>
		/// Grid layout: row 0 holds the painted group caption, row 1 the component names, and row 2
		/// the mode names. Column 1 lists property names and column 2 the UOM drop-downs, with
		/// their headers in row 1. Values fill rows and columns from 3 onward.
		/// </summary>
		private const int PROPERTIES_COL = 1;
		private const int MODES_ROW = 2;
		private const int COMPONENT_ROW = 1;
		private const int HEADER_ROW = 0;
		private const int COL_SPAN = 2;
		private const int UOM_COL = 2;
		/// <summary>
		/// ChangeUOMSet starts its row loop at this value and writes to the row below. Loop index 2
		/// therefore addresses list entry 0 and grid row 3.
		/// </summary>
		private const int UOM_ROW = 2;
		private const int DATA_COL_START = 3;
		private const int DATA_ROW_START = 3;
		/// <summary>
		/// LoadPanel passes these to FreezeRange for every grid, so rows 0 and 1 and columns 0 and
		/// 1 stay fixed while the rest scrolls.
		/// </summary>
		private const int FREEZE_ROW_START = 0;
		private const int FREEZE_ROW_END = 1;
		private const int FREEZE_COL_START = 0;
		private const int FREEZE_COL_END = 1;

		#endregion

		#region Constructors

		public GridSimpleGroupedModeViewController()
		{
            // The application object must already be stored in the AppDomain under "AppObject".
            // Otherwise _bellatorApp is null and the first use of it throws.
            _bellatorApp = System.AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
		}

        #endregion

        #region InterfaceMethods

        /// <summary>
        /// Builds one grid per group row of the split collection. For each group it sizes the grid,
        /// registers handlers, creates and registers a GridControlManager and writes the headers.
        /// It then raises a left click on the property-name header, and the click handler sorts by
        /// name and fills the values. After all grids exist, it applies the saved layout when the
        /// query already has a UserSettingsID. Calling it again on the same instance adds more
        /// panels and managers to the existing ones.
        /// </summary>
        public void LoadPanel(ArrayList custCollection, BELLATORSearchCriteriaItemProperties srchCriteriaItemProperties)
		{
			int rowCount;
			int colCount;

			// SplitComponents returns a rowCount by colCount array whose cells are
			// CustomCollections of components. Each array row becomes one grid, and createGrid
			// lays that row's cells out side by side.
			object[,] sortedArr = IOScreenUtilities.SplitComponents(custCollection, out rowCount, out colCount);
			// Loaded before any headers are built, because createHeaders reads these user-specific
			// UI UOMs for each new property row.
			_bellatorApp.DBManagerObj.PopulateCollection(_searchCriteriaUserSpecficUIUOMs);

			for(int iRow = 0; iRow < rowCount; iRow++)
			{
				// Column count is components times modes plus 2, and row count is distinct
				// properties plus 2. This leaves the data area starting at index 3, as the
				// constants expect.
				int iGroupGridColCnt = this.GetGridColCount(sortedArr, iRow, colCount);
				int iGroupGridRowCnt = this.GetGridRowCount(sortedArr, iRow, colCount);
				GridControl gridControlInstance = new GridControl();
				gridControlInstance.Dock = DockStyle.Fill;
				Panel pnlInstance = new Panel();
				pnlInstance.Dock = DockStyle.Top;
				pnlInstance.Controls.Add(gridControlInstance);
				gridControlInstance.RowCount = iGroupGridRowCnt;
				gridControlInstance.ColCount = iGroupGridColCnt;
				// The panel is added before the grid is filled. This order is the one
				// GetPanelCollection returns and the one persistence applies saved settings in.
				PanelCollection.Add(pnlInstance);
				// Handlers are attached before createGrid and before the simulated click below,
				// which needs the CellClick handler to be present.
				this.registerGridEvents(gridControlInstance);
				
				// The left and right column movement toolbar items are turned off while this view
				// is loaded.
				_bellatorApp.MainFrame.BarItemLeftColMovement.Enabled = false;
				_bellatorApp.MainFrame.BarItemRightColMovement.Enabled = false;

				//Freeze the Rows and Cols on Default
				gridControlInstance.Rows.FreezeRange(FREEZE_ROW_START, FREEZE_ROW_END);
				gridControlInstance.Cols.FreezeRange(FREEZE_COL_START, FREEZE_COL_END);

				// The manager carries the grid's metadata and raises color and tracking events for
				// bound cells. The handlers subscribed here map those events back to this grid
				// through GridManagerHash.
				GridControlManager gridManager = new GridControlManager();
				gridManager.GridData = sortedArr;
				gridManager.ForeColorChanged += new GridControlManager.ForeColorChangesDel(gridManager_ForeColorChanged);
				gridManager.BackColorChanged += new GridControlManager.BackColorChangesDel(gridManager_BackColorChanged);
				gridManager.IsTrackChanged += new GridControlManager.IsTrackChangesDel(gridManager_IsTrackChanged);
				gridManager.IsTrendedChanged += new GridControlManager.IsTrendedChangesDel(gridManager_IsTrendedChanged);
				// Registered before createGrid and the click below, so handlers fired during
				// building can find the manager for this grid.
				GridManagerHash.Add(gridControlInstance, gridManager) ;
				// Raised whenever a bound property value pushes into a cell.
				// bindingManager_BindingCalled then redoes the UOM conversion, formatting, tip and
				// colors for that cell.
				gridManager.BindingManager.BindingCalled += new BELLATORBindingManager.BindingCallDel(bindingManager_BindingCalled);
				this.createGrid(gridControlInstance,sortedArr,iRow,gridManager,srchCriteriaItemProperties);
				
				// Each grid gets its own CommentMouseController in its mouse dispatcher.
				_commentMouseControler = new CommentMouseController(gridControlInstance);
				gridControlInstance.MouseControllerDispatcher.Add(_commentMouseControler);
				// Simulates a left click on row 1, column 1. gridControlInstance_CellClick handles
				// it by sorting rows ascending by property name and calling
				// InitializePropertyValues, which first fills the values and bindings. Without
				// this click a new grid shows headers only.
				gridControlInstance.RaiseCellClick(COMPONENT_ROW, PROPERTIES_COL,
					new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 1));
				
				// Subscribed once per group, so with several groups the run-cycle handler is
				// attached several times.
				_bellatorApp.RunControllerObj.RunCycleCompleted += new EventHandler(RunControllerObj_RunCycleCompleted);
			}

			// A saved layout is applied only when the query already points at a stored user
			// setting. The ID is put into the WHERE clause with single quotes doubled.
			if(_searchCriteria.SearchQuery.UserSettingsID != null)
			{
				BELLATORUserSetting bellatorUsrSettings = new BELLATORUserSetting();
				_bellatorApp.DBManagerObj.PopulateObject(bellatorUsrSettings,typeof(BELLATORUserSetting)," WHERE ID='"+_searchCriteria.SearchQuery.UserSettingsID.Replace("'", "''")+"'");
				if( bellatorUsrSettings != null)
				{
					// The stored bytes are loaded into the helper and the new panels become its
					// grid collection. LoadGridSettings then applies the layout keyed by this
					// controller's type name, the same string the first Save overload stores as
					// the query's TemplateClass.
					_gridPersistance.SetBytesToUserSettingsXml(bellatorUsrSettings.UserSettings);
					_gridPersistance.GridCollection = GetPanelCollection();
					GridPersistance.LoadGridSettings( this.GetType().ToString()); 
				}
			}
		}

        /// <summary>
        /// Returns the live panel list, not a copy, so changes made by the caller affect what
        /// persistence and later calls see.
        /// </summary>
        public ArrayList GetPanelCollection()
        {
            return PanelCollection;
        }

		/// <summary>
		/// Saves the grid layout as a user setting and then saves the query itself. The earlier
		/// user setting row is deleted and a new one is added rather than updated in place. When
		/// the query has no settings ID yet, it takes the ID of the new BELLATORUserSetting object.
		/// </summary>
		public void Save(string name, string desc, BELLATORSearchGroupLevel srchGroupLevel , bool isPublished)
		{
            // Records this controller's type name on the query, matching the key LoadPanel passes
            // to LoadGridSettings.
            this.SearchQuery.SearchQuery.TemplateClass = this.GetType().ToString();
            // The layout is serialized from _gutil, which holds the row and column moves logged
            // while editing, with the current panels as its grid collection.
            GridPersistanceUtil gList = _gutil;
			gList.GridCollection = _pnlCollection;
            gList.SaveGridSettings(false,true);
			string ID = this.SearchQuery.SearchQuery.ID;

			BELLATORUserSetting bellatorUsrSettings = new BELLATORUserSetting();

			// A query without settings takes the ID of this fresh BELLATORUserSetting. Otherwise
			// the existing row is loaded into the same object and deleted, and the object is
			// re-added below with the new bytes.
			if(SearchQuery.SearchQuery.UserSettingsID == null)
			{
				SearchQuery.SearchQuery.UserSettingsID = bellatorUsrSettings.ID;
			}
			else
			{
				_bellatorApp.DBManagerObj.PopulateObject(bellatorUsrSettings,typeof(BELLATORUserSetting)," WHERE ID='"+SearchQuery.SearchQuery.UserSettingsID.Replace("'", "''")+"'");
				bellatorUsrSettings.ObjectState = Globals.Enums.DBOperation.Delete;
				_bellatorApp.DBManagerObj.CommitObject(bellatorUsrSettings);
			}
			
			// The setting is committed under the query's owner when it has one, and otherwise
			// under the logged-in user from the access control model.
			string UserID =  "";
			if(SearchQuery.SearchQuery.UserID == "" || SearchQuery.SearchQuery.UserID == null)
			{
				UserID = _bellatorApp.DBManagerObj.AccessControlModel.UserID;
			}
			else
			{
				UserID = SearchQuery.SearchQuery.UserID;			
			}

			// The serialized layout bytes replace the setting's content, and the object is
			// committed as an Add after any earlier row has been deleted.
			bellatorUsrSettings.UserSettings = _gutil.GetUserSettingsXmlBytes();
			bellatorUsrSettings.ObjectState = Globals.Enums.DBOperation.Add;
			_bellatorApp.DBManagerObj.CommitObject(bellatorUsrSettings,UserID);

			// The query is saved last, after UserSettingsID has been assigned, so the stored query
			// refers to the setting written above.
			IOScreenUtilities.SaveQuery(name, desc,srchGroupLevel, GridManagerHash, SearchQuery, isPublished);
		}

        /// <summary>
        /// Export, Print and PrintPreview pass the whole manager map to IOScreenUtilities, so every
        /// grid of this view is included.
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

        
        /// <summary>
        /// Stores the unselected records and rebuilds column visibility through HideModes, which
        /// reapplies the same list on later calls.
        /// </summary>
        public void HideComponents(ArrayList arrayUnSelectedRecords)
        {
            UnSelectedRecords = arrayUnSelectedRecords;
            this.HideModes();
        }

        /// <summary>
        /// Hides rows for the given records in every grid, counting data rows from DATA_ROW_START.
        /// </summary>
        public void HideProperties(ArrayList arrayUnSelectedRecords)
        {
            IOScreenUtilities.HideRows(arrayUnSelectedRecords, GridManagerHash, DATA_ROW_START);
        }

        /// <summary>
        /// When a project mode reports a changed Type column, every grid's value colors and
        /// recorded tips are revalidated before columns are hidden. The break stops after the first
        /// such mode, because one pass already covers all grids.
        /// </summary>
        public void HideModes()
        {
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            System.Windows.Forms.Cursor.Show();
            foreach (BELLATORMode mode in BELLATORModel.ProjectModes)
            {
                if (mode.ArrListUpdatedColNames.Contains("Type"))
                {
                    foreach (DictionaryEntry entry in this.GridManagerHash)
                    {
                        GridControl gridControl = entry.Key as GridControl;
                        GridControlManager gridManager = entry.Value as GridControlManager;
                        ValidatePropertyValues(gridControl, gridManager);
                    }
                    break;
                }
            }

            // Column hiding runs after revalidation and uses the records last given to
            // HideComponents.
            IOScreenUtilities.HideColumns(this.UnSelectedRecords, this.GridManagerHash, DATA_COL_START );
            IOScreenUtilities.HideModes(this.GridManagerHash, DATA_COL_START);
            System.Windows.Forms.Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Revalidates each value and refreshes its colors and recorded tip. The loop bounds
        /// subtract the sentinel header entries: rowHeaderHash holds key 0 plus one key per
        /// property, and colHeaderHash holds keys 0 and 1 plus one per component and mode. With 4
        /// properties and 6 columns the counts are 5 and 8, so rows 3 to 6 and columns 3 to 8 are
        /// visited.
        /// </summary>
        private void ValidatePropertyValues(GridControl gridControl, GridControlManager gridControlManager)
        {
            // BeginUpdate and EndUpdate(true) bracket the loop, so the grid repaints once at the
            // end rather than once per cell.
            gridControl.BeginUpdate();
            int noOfModes = BELLATORModel.ProjectModes.Count;
            ArrayList sortManagerList = gridControlManager.SortManagerList;
            ArrayList colHeaderCellList = gridControlManager.ColHeaderCellList;
            Hashtable rowHeaderHash = gridControlManager.RowHeader;
            Hashtable colHeaderHash = gridControlManager.ColHeader;

            for (int iRow = DATA_ROW_START; iRow < rowHeaderHash.Count + DATA_ROW_START - 1; iRow++)
            {
                for (int iCol = DATA_COL_START; iCol < colHeaderHash.Count + DATA_COL_START - 2; iCol++)
                {
                    IOSortManager mgr = ((IOSortManager)sortManagerList[iRow - DATA_ROW_START]);
                    string rowHeaderHashKey = mgr.ID;
                    ColHeaderCell cell = ((ColHeaderCell)colHeaderCellList[iCol - DATA_COL_START]);
                    Type cellObjectType = cell.ObjectType;
                    string cellModeID = cell.ModeID;
                    string cellPropertyId = cell.ID;
                    // cell.ID holds the component ID written by createHeaders, and mgr.ID holds
                    // the master property ID. Together with the type and mode they select one
                    // value object; null means the component has no such value.
                    object anObject = BELLATORModel.GetPropertyValueObject(cellObjectType, cellModeID, rowHeaderHashKey, cellPropertyId);

                    if (anObject != null)
                    {
                        IPropertyValue iPropValue = anObject as IPropertyValue;
                        iPropValue.Validate();
                        SetColor(iPropValue, gridControl.Model[iRow, iCol]);
                        this.SetRecordedNotification(iPropValue, gridControl.Model[iRow, iCol]);
                    }
                }
            }
            gridControl.EndUpdate(true);
        }

        /// <summary>
        /// Removes bindings from every manager. InitializePropertyValues also clears bindings on
        /// its own before it rebinds.
        /// </summary>
        public void ClearAllBindings()
        {
            foreach (DictionaryEntry entry in this.GridManagerHash)
            {
                GridControlManager gridManager = entry.Value as GridControlManager;
                this.ClearBindings(gridManager);
            }
        }

        public void ClearSort()
		{
            IOScreenUtilities.ClearSort(GridManagerHash);
		}

        public void LeftColMovement()
        {
        }

        public void RightColMovement()
        {
        }

        /// <summary>
        /// Switches the rows of one grid to the UOM the given measurement system uses for each
        /// row's UOM type. Only the first grid whose current cell is active is changed; the break
        /// stops after it. A failure in one row is logged and the loop continues. The values are
        /// re-rendered afterwards so they appear in the new UOMs.
        /// </summary>
        public void ChangeUOMSet(string measSysID)
		{
            foreach (DictionaryEntry entry in this.GridManagerHash)
            {
                GridControl gridControl = (GridControl)entry.Key;
                GridControlManager gridManager = (GridControlManager)entry.Value;
                if (gridControl.CurrentCell.IsActive)
                {
                    // iRow starts at UOM_ROW (2), so list index iRow - 2 and grid row iRow + 1
                    // line up, with index 0 at row 3. With RowCount n + 2 for n properties, the
                    // last index reached is n - 1.
                    for (int iRow = UOM_ROW; iRow < gridControl.RowCount; iRow++)
                    {
                        try
                        {
                            ArrayList sortManagerList = gridManager.SortManagerList;
                            IOSortManager mgr = ((IOSortManager)sortManagerList[iRow - UOM_ROW]);
                            string objUomTypeId = mgr.UOMTypeId;
                            string UIUOMId = BELLATORModel.ChildModel.MeasSysDef.GetLocaleUOM(measSysID, objUomTypeId);
                            mgr.UIUOMId = UIUOMId;
                            // UIUOMHash mirrors each row's chosen UI UOM, keyed by property ID.
                            // The indexer is used when the key exists, so the entry is replaced
                            // rather than added twice.
                            if (gridManager.UIUOMHash.ContainsKey(mgr.ID))
                            {
                                gridManager.UIUOMHash[mgr.ID] = UIUOMId;
                            }
                            else
                            {
                                gridManager.UIUOMHash.Add(mgr.ID, UIUOMId);
                            }
                            string UOMDisplayName = BELLATORModel.ChildModel.GetUOMNameFromID(UIUOMId);
                            gridControl.Model[iRow + 1, UOM_COL].Text = UOMDisplayName;
                        }
                        catch (Exception ex)
                        {
                            Valnoria.Utils.MessageLogger.Logger.LogMessage(typeof(GridSimpleGroupedModeViewController), "Exception in changing UOMSet:- " + ex.Message, Valnoria.Utils.MessageLogger.Logger.Level.CRITICALCATASTROPHIC);
                        }
                    }
                    // Re-rendering reads each manager's updated UIUOMId and converts stored values
                    // into the new display UOMs.
                    this.InitializePropertyValues(gridControl, gridManager);
                    break;
                }
            }
        }

        /// <summary>
        /// Persists the layout like the other overload, but does not set TemplateClass. It commits
        /// the setting under the query's UserID as it stands, with no fallback to the logged-in
        /// user, and finishes with IOScreenUtilities.Save for the query ID.
        /// </summary>
        public void Save()
        {
            string ID = this.SearchQuery.SearchQuery.ID;
            GridPersistanceUtil gList = _gutil;
            gList.GridCollection = _pnlCollection;
            gList.SaveGridSettings(false,true);

            BELLATORUserSetting bellatorUsrSettings = new BELLATORUserSetting();

            if (SearchQuery.SearchQuery.UserSettingsID == null)
            {
                SearchQuery.SearchQuery.UserSettingsID = bellatorUsrSettings.ID;
            }
            else
            {
                _bellatorApp.DBManagerObj.PopulateObject(bellatorUsrSettings, typeof(BELLATORUserSetting), " WHERE ID='" + SearchQuery.SearchQuery.UserSettingsID.Replace("'", "''") + "'");
                bellatorUsrSettings.ObjectState = Globals.Enums.DBOperation.Delete;
                _bellatorApp.DBManagerObj.CommitObject(bellatorUsrSettings);
            }

            bellatorUsrSettings.UserSettings = _gutil.GetUserSettingsXmlBytes();
            bellatorUsrSettings.ObjectState = Globals.Enums.DBOperation.Add;
            _bellatorApp.DBManagerObj.CommitObject(bellatorUsrSettings, SearchQuery.SearchQuery.UserID);

            IOScreenUtilities.Save(ID, GridManagerHash,false);
        }
        
        /// <summary>
        /// Detaches the reconnect handler that registerGridEvents attaches. Removing with a new
        /// delegate works because delegates to the same method and target compare equal. While
        /// subscribed, the application object keeps a reference to this controller.
        /// </summary>
        public void UnSubscribeReconnectCompleted()
		{
			_bellatorApp.ReconnectCompleted -= new EventHandler(this._bellatorApp_ReconnectCompleted);
		}

        /// <summary>
        /// Shows or clears the recorded and trended tips on every grid and stores the flag that the
        /// track and trend change handlers check. The flag is assigned inside the loop, so with no
        /// grids registered it keeps its earlier value.
        /// </summary>
        public void ResetRecordingTrendingDisplayFlag(bool displayFlag)
        {
            foreach (DictionaryEntry entry in this.GridManagerHash)
            {
                GridControlManager gridControlManager = entry.Value as GridControlManager;
                GridControl gridControlInstance = entry.Key as GridControl;
                this.ResetDisplayFlag(gridControlInstance, gridControlManager, displayFlag);
                _recTrendDisplayFlag = displayFlag;
            }
        }

        #endregion

        /// <summary>
        /// Counts the distinct properties in one group row, keyed by master property ID with the
        /// property's own ID as fallback, so a property present on several components takes one
        /// row. GridControl numbers rows 0 to RowCount, and the result adds 2, so the last data row
        /// is the count plus 2. For example, 5 distinct properties give 7, with data in rows 3 to
        /// 7.
        /// </summary>
        private int GetGridRowCount(object[,] objCollection, int iRow, int colCount)
		{
			/*
			 * To get the total no of rows we should separate out the properties which are shown more than once
			 * so we use a hash table here keyed on the master property id
			 * */
			int iGridRowCnt = 0;
			Hashtable tempHash = new Hashtable();

			for(int jCol = 0; jCol < colCount; jCol++)
			{
				CustomCollection nextCompCollection = objCollection[iRow, jCol] as CustomCollection;
				IEnumerator compsEnumerator = nextCompCollection.GetEnumerator();
				while(compsEnumerator.MoveNext())
				{
					IComponent nextComp = compsEnumerator.Current as IComponent;
					CustomCollection allPropertiesCollection = nextComp.GetProperties();
					System.Collections.IEnumerator allProperyEnumerator = allPropertiesCollection.GetEnumerator();
					while(allProperyEnumerator.MoveNext())
					{
						IProperty nextProperty = allProperyEnumerator.Current as IProperty;
						string propertyID = nextProperty.GetMasterPropertyID();
                        if (propertyID == null || propertyID.Trim() == "") propertyID = nextProperty.GetID();
						// Only the number of keys is used; the column stored as each key's value
						// is never read back.
						if(propertyID != null && propertyID.Trim() != "" && !tempHash.ContainsKey(propertyID)) tempHash.Add(propertyID,jCol);												
					}
				}
			}
			iGridRowCnt = tempHash.Count + 2 ;
			return iGridRowCnt;
		}

		/// <summary>
		/// Adds up the components in all cells of the group row and multiplies by the number of
		/// project modes, because createHeaders gives each component one column per mode. The extra
		/// 2 covers the property and UOM columns: 3 components and 2 modes give 8, with data in
		/// columns 3 to 8.
		/// </summary>
		private int GetGridColCount(object[,] objCollection, int iRow, int colCount)
		{
			int iGridColCnt = 0;
			
			for(int jCol =0; jCol < colCount; jCol++)
			{
				CustomCollection compCollection = objCollection[iRow, jCol] as CustomCollection;
				iGridColCnt += compCollection.Count;
			}

			iGridColCnt = (iGridColCnt * BELLATORModel.ProjectModes.Count ) +  2;
			return iGridColCnt;
		}

        #region GridControl Events

        /// <summary>
        /// Wires the grid events this view handles. The ColumnHeaderCell model registered here is
        /// the cell type SortCol assigns to mark the sorted header. CommandStack is enabled so the
        /// grid records its own edits for undo.
        /// </summary>
        private void registerGridEvents(GridControl gridControlInstance)
		{
			//Holistic Grid Events
            gridControlInstance.CurrentCellCloseDropDown += new Syncfusion.Windows.Forms.PopupClosedEventHandler(gridControlInstance_CurrentCellCloseDropDown);
            gridControlInstance.CurrentCellValidating += new System.ComponentModel.CancelEventHandler(gridControlInstance_CurrentCellValidating);
            gridControlInstance.CurrentCellStartEditing += new System.ComponentModel.CancelEventHandler(gridControlInstance_CurrentCellStartEditing);
            gridControlInstance.CellModels.Add("ColumnHeaderCell", new Syncfusion.Windows.Forms.Grid.GridSortColumnHeaderCellModel(gridControlInstance.Model));
            gridControlInstance.CellClick += new Syncfusion.Windows.Forms.Grid.GridCellClickEventHandler(gridControlInstance_CellClick);
            gridControlInstance.RowsMoving += new Syncfusion.Windows.Forms.Grid.GridRangeMovingEventHandler(gridControlInstance_RowsMoving);
            gridControlInstance.RowsMoved += new Syncfusion.Windows.Forms.Grid.GridRangeMovedEventHandler(gridControlInstance_RowsMoved);
            gridControlInstance.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridControlInstance_KeyDown);
            gridControlInstance.CurrentCellKeyDown += new System.Windows.Forms.KeyEventHandler(this.gridControlInstance_CurrentCellKeyDown);
            gridControlInstance.CurrentCellKeyPress += new System.Windows.Forms.KeyPressEventHandler(this.gridControlInstance_CurrentCellKeyPress);
            gridControlInstance.CommandStack.Enabled = true;
            gridControlInstance.ColsMoving += new Syncfusion.Windows.Forms.Grid.GridRangeMovingEventHandler(gridControlInstance_ColsMoving);
            gridControlInstance.ColsMoved += new Syncfusion.Windows.Forms.Grid.GridRangeMovedEventHandler(gridControlInstance_ColsMoved);
            gridControlInstance.ResizingColumns += new Syncfusion.Windows.Forms.Grid.GridResizingColumnsEventHandler(this.gridControlInstance_ResizingColumns);
			gridControlInstance.Paint +=new PaintEventHandler(gridControlInstance_Paint);
            // Paste is intercepted at model level, so Model_ClipboardPaste can push each pasted
            // value through changePropertyValue.
            gridControlInstance.Model.ClipboardPaste += new Syncfusion.Windows.Forms.Grid.GridCutPasteEventHandler(Model_ClipboardPaste);
			// Any earlier subscription is removed first, so the handler stays subscribed once
			// however many grids are built.
			_bellatorApp.ReconnectCompleted -= new EventHandler(this._bellatorApp_ReconnectCompleted);
			_bellatorApp.ReconnectCompleted += new EventHandler(this._bellatorApp_ReconnectCompleted);

            // The menu starts empty; contMenu_Popup fills it on each opening according to the
            // current cell.
            ContextMenu curMenu = new ContextMenu();
            gridControlInstance.ContextMenu = curMenu;
            curMenu.Popup += new EventHandler(contMenu_Popup);
        }

		/// <summary>
		/// Prepares one grid for one group row. The manager receives fresh header hashes and
		/// metadata lists before createHeaders fills them. The same objects are shared by
		/// reference, so later lookups through the manager see what createHeaders wrote. No values
		/// are written here; they come from InitializePropertyValues.
		/// </summary>
		private void createGrid(GridControl gridControlInstance, object[,] compCollection, int iRow, GridControlManager gridManager, BELLATORSearchCriteriaItemProperties srchCriteriaItemProperties)
		{
            gridControlInstance.ResetVolatileData();
			gridControlInstance.BeginUpdate();
			
			//Row and Column Headers
			IOScreenUtilities.InitializeGrid(gridControlInstance);
            
			ArrayList sortManagerList = new ArrayList();
			ArrayList colHeaderCellList = new ArrayList();
			Hashtable rowHeaderHash = new Hashtable();
			Hashtable colHeaderHash = new Hashtable();
			
			gridManager.RowHeader = rowHeaderHash;
			gridManager.ColHeader = colHeaderHash;
			gridManager.SortManagerList = sortManagerList;
			gridManager.ColHeaderCellList = colHeaderCellList;
			this.ClearHeaders(gridManager);

			// Key 0 is a sentinel, so rowHeaderHash.Count is one more than the number of property
			// rows; the data-row loops subtract 1 for it.
			if (!rowHeaderHash.Contains(0))
				rowHeaderHash.Add(0,IOSchemes.ATTRIBUTE_HEADER_NAME);
			
			gridControlInstance.AllowDragSelectedCols=true;
			
			// The two top-left header cells name the property and UOM columns. Rows 1 and 2 of
			// both columns get the attribute background, then column 2 is recolored with the UOM
			// color.
			gridControlInstance[1,1].Text = IOSchemes.ATTRIBUTE_HEADER_NAME;
            gridControlInstance[1, 1].BackColor = IOSchemes.ATTRIBUTES_BACK_COLOR;
            gridControlInstance[1, 2].BackColor = IOSchemes.ATTRIBUTES_BACK_COLOR;
            gridControlInstance[2, 1].BackColor = IOSchemes.ATTRIBUTES_BACK_COLOR;
            gridControlInstance[2, 2].BackColor = IOSchemes.ATTRIBUTES_BACK_COLOR;

            
			gridControlInstance[1,2].Text = IOSchemes.UOM_HEADER_NAME;
            gridControlInstance[1, 2].BackColor = IOSchemes.UOM_BACK_COLOR;
            gridControlInstance[2, 2].BackColor = IOSchemes.UOM_BACK_COLOR;
	
			// Both counters start at the first data row and column and are passed by reference.
			// Each cell of the group row therefore continues where the previous one stopped
			// instead of overwriting it.
			int iGridLastRowNum = DATA_ROW_START, iGridLastColNum = DATA_COL_START;

			// GetUpperBound(1) is the last column index of the split array, so every cell of row
			// iRow is visited, matching the colCount used to size the grid.
			for (int jCol = 0; jCol <= (compCollection.GetUpperBound(1)); jCol++)
			{
				createHeaders(gridControlInstance,(CustomCollection)compCollection[iRow, jCol],gridManager, ref iGridLastRowNum, ref iGridLastColNum, srchCriteriaItemProperties);
			}

            gridControlInstance.ResumeLayout();
			gridControlInstance.EndUpdate(true);

		}

		/// <summary>
		/// Writes row and column headers for one collection of components and appends the matching
		/// metadata. Modes form the outer loop, so columns come out mode by mode. For example,
		/// components A and B with modes M1 and M2 give columns 3 A/M1, 4 B/M1, 5 A/M2 and 6 B/M2.
		/// A property row is created the first time its master ID is met; later modes and
		/// components reuse it.
		/// </summary>
		private void createHeaders(GridControl gridControlInstance, CustomCollection compCollection, GridControlManager gridManager, ref int gridLastRowNum, ref int gridLastColNum, BELLATORSearchCriteriaItemProperties srchCriteriaItemProperties)
		{
			ArrayList sortManagerList = gridManager.SortManagerList;
			ArrayList colHeaderCellList = gridManager.ColHeaderCellList;
			Hashtable rowHeaderHash = gridManager.RowHeader;
			Hashtable colHeaderHash = gridManager.ColHeader;

			int iLastColNum  =  gridLastColNum;
			string headerID = "";
			string headerName = "";

			int noOfModes = BELLATORModel.ProjectModes.Count;
			// Copied into an ArrayList so a mode can be fetched by index inside the component
			// loop.
			ArrayList allModes = new ArrayList();
			foreach (BELLATORMode mode in BELLATORModel.ProjectModes)
			{
				allModes.Add(mode);
			}
            
			for (int iMode = 0; iMode < allModes.Count; iMode++)
			{
				IEnumerator nextComponentEnumerator = compCollection.GetEnumerator();
				while(nextComponentEnumerator.MoveNext())
				{
					IComponent component = nextComponentEnumerator.Current as IComponent;
					CustomCollection allPropertiesCollection = component.GetProperties();
					BELLATORMasterComponent mstrComp = BELLATORModel.Model.GetMasterComponentByID(component.GetMasterComponentID());
					gridControlInstance[0, 1].HorizontalAlignment = GridHorizontalAlignment.Left;
					// The caption names the current component's master component and the size of
					// this collection. It is rewritten for each component and collection, so
					// gridControlInstance_Paint draws the last one written.
					gridManager.HeaderText = mstrComp.ComponentName + ": " +	compCollection.Count + " Items";

					
					System.Collections.IEnumerator allProperyEnumerator = allPropertiesCollection.GetEnumerator();
					while(allProperyEnumerator.MoveNext())
					{
						IProperty iProp = allProperyEnumerator.Current as IProperty;
						headerID = iProp.GetMasterPropertyID();
						headerName = iProp.GetName();
                        // Properties without a master property ID fall back to their own ID. This
                        // matches the key GetGridRowCount counted, so the row count and the rows
                        // created agree.
                        if (headerID == null || headerID.Trim() == "")
                        {
                            headerID = iProp.GetID();
                        }

                        // A property is skipped only when both its ID and name are null, after a
                        // message box. One box is shown for each such property in each mode.
                        if (headerID == null && headerName == null)
                        {
                            Valnoria.Utils.MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_BLANK_ERROR",
                                "SID_LABEL", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                            continue;
                        }

						// rowHeaderHash also serves as the set of rows already created. On first
						// sight a property gets an IOSortManager whose list position is its grid
						// row minus 3.
						if (!rowHeaderHash.Contains(headerID))
						{
							IOSortManager mgr = new IOSortManager();
							mgr.Name = headerName;
							mgr.ID = headerID;
							string UOMTypeId = iProp.GetUOMType();
							string UOMId = iProp.GetUOM();
							string UIUomId = iProp.GetUIUOMID();
							
							// A per-user UI UOM replaces the property's own when the search
							// criteria have an item for this property and the user saved a UOM for
							// that item.
							if(srchCriteriaItemProperties != null)
							{
								BELLATORSearchCriteriaItemProperty itemProperty = srchCriteriaItemProperties.GetItemPropertyFromPropertyID(headerID);
								if(itemProperty != null)
								{
									BELLATORSearchCriteriaUserSpecificUIUOM uomItem = this._searchCriteriaUserSpecficUIUOMs.GetUIUOMObjectByPropertyID(itemProperty.ID);
									if(uomItem != null) UIUomId = uomItem.UIUomID;									
								}									
							}

							// UOMName holds the stored UOM's name and is the key SortCol sorts by
							// when the UOM column header is clicked.
							if(UOMId != null && UOMId.Trim() != "") mgr.UOMName = BELLATORModel.ChildModel.GetUOMNameFromID(UOMId);
							else mgr.UOMName = "";
							mgr.UOMID = UOMId;
							mgr.UIUOMId = UIUomId;
							mgr.UOMTypeId = UOMTypeId;
							
							sortManagerList.Add(mgr);
							rowHeaderHash.Add(headerID, headerName);
							
							gridControlInstance[gridLastRowNum, 1].Text= headerName;
							gridControlInstance[gridLastRowNum, 1].CellTipText = headerName;
							gridControlInstance[gridLastRowNum, 1].BackColor = IOSchemes.GRID_ROW_COLOR;
							gridControlInstance[gridLastRowNum, 1].CellTipText = headerName;
							gridControlInstance[gridLastRowNum, 1].HorizontalAlignment = GridHorizontalAlignment.Left;
							gridControlInstance[gridLastRowNum, 1].TextMargins.Left = 5;

							Valnoria.LightRidge.BusinessObjects.LRRUOMs uomCollection = BELLATORModel.ChildModel.GetUOMsFromUOMTypeID(UOMTypeId);

							#region UOM Text
							//### Set UOM Begin
							string uomStr1 = "";
							string uomStr2 = "";
							string uomStrL = "";

							// The UOM column shows the UI UOM when it is set and differs from the
							// stored UOM; otherwise it shows the stored UOM's name. For example,
							// stored UOM ID A with UI UOM B shows B's name, while a blank UI UOM
							// shows A's.
							if(UOMId != null && UOMId.Trim() != "")
							{
								uomStr1 = BELLATORModel.ChildModel.GetUOMNameFromID(UOMId);
							}

							if(UIUomId != null && UIUomId.Trim() != "")
							{
								uomStr2 = BELLATORModel.ChildModel.GetUOMNameFromID(UIUomId) ;
							}

							if(UIUomId != null && UIUomId.Trim() != "" && UIUomId!= UOMId)
							{
								uomStrL = uomStr2;
							}
							else
							{
								uomStrL = uomStr1;
							}

							mgr.UOMDisplayName = uomStrL;
                            gridControlInstance.Model[gridLastRowNum, 2].Text = uomStrL;
                            // The UOM cell becomes a combo over all UOMs of the property's UOM
                            // type, sorted by name, showing Name and returning ID.
                            // changePropertyValueForUOM reads that ID as the newly chosen UOM.
                            gridControlInstance.Model[gridLastRowNum, 2].CellType = "ComboBox"; // to set a ComboBox 
                            gridControlInstance.Model[gridLastRowNum, 2].DataSource = uomCollection ; // to set the list source
                            uomCollection.SortColumn = "Name" ;
                            uomCollection.Sort(); 
                            gridControlInstance.Model[gridLastRowNum, 2].DisplayMember = "Name"; // to set the display field
                            gridControlInstance.Model[gridLastRowNum, 2].ValueMember = "ID" ; // to set the column to Get value from.
                            gridControlInstance.Model[gridLastRowNum, 2].BackColor = IOSchemes.UOM_BACK_COLOR;
                            gridControlInstance.Model[gridLastRowNum, 2].HorizontalAlignment = GridHorizontalAlignment.Left;
							//### Set UOM End
							#endregion							
							
							gridLastRowNum = gridLastRowNum + 1;
							// UIUOMHash keeps the first UI UOM recorded for a property.
							// ChangeUOMSet and changePropertyValueForUOM overwrite the entry
							// later.
							if(!gridManager.UIUOMHash.ContainsKey(mgr.ID)) gridManager.UIUOMHash.Add(mgr.ID,mgr.UIUOMId);
						}
					}

					// headerID and headerName are reused for the component. The column key is the
					// component ID followed by the mode ID, so each component appears once per
					// mode.
					headerID = component.GetID();
					headerName = component.GetName();

					BELLATORMode mode = allModes[iMode] as BELLATORMode ;

					if (!colHeaderHash.Contains(headerID + mode.ModeId))
					{
						colHeaderHash.Add(headerID + mode.ModeId, headerName);
						
						//## Set ColumnHeader Text Begin
                        gridControlInstance[1, gridLastColNum].Text = headerName;
                        gridControlInstance[1, gridLastColNum].CellTipText = headerName;
						
						gridControlInstance.ColWidths.SetSize(iLastColNum, IOSchemes.MODE_COL_SIZE);
						gridControlInstance[2, iLastColNum].WrapText = false;
						gridControlInstance[2, iLastColNum].AutoSize = true;
                        gridControlInstance[2, iLastColNum].Text = mode.ModeDisplayName;
                        gridControlInstance[2, iLastColNum].CellTipText = mode.ModeName;
						gridControlInstance[2, iLastColNum].BackColor = IOSchemes.GetModeBackColor(mode.ModeId);
						gridControlInstance[2, iLastColNum].TextColor = IOSchemes.GetModeTextColor(mode.ModeId);
						//## Set ColumnHeader Text End

						ColHeaderCell cell = new ColHeaderCell();
						cell.ID = headerID;
                        cell.ModeID = mode.ModeId;
						cell.ObjectType = component.GetObjectType();
						colHeaderCellList.Add(cell);

						iLastColNum++;
                        gridControlInstance[1, gridLastColNum].BackColor = IOSchemes.COMPONENT_BACK_COLOR;
                        gridLastColNum = gridLastColNum + 1;
					}
					// Both counters advance together when a column is added and stay put when the
					// key already existed.
					gridLastColNum = iLastColNum;
				}

			}

			// Keys 0 and 1 are added once as sentinels, making colHeaderHash.Count two more than
			// the number of data columns; the data-column loops subtract 2 for them.
			if (!colHeaderHash.Contains(0))
				colHeaderHash.Add(0,IOSchemes.ATTRIBUTE_HEADER_NAME);
			if (!colHeaderHash.Contains(1))
				colHeaderHash.Add(1,IOSchemes.UOM_HEADER_NAME);
		}

		/// <summary>
		/// Rewrites the property-name and UOM columns from SortManagerList after it has been
		/// re-sorted by the UOM header, so the text follows the new list order.
		/// InitializePropertyValues redraws the value cells afterwards.
		/// </summary>
		private void createRowHeaders(GridControl gridControlInstance, GridControlManager gridControlManager)
		{
			ArrayList sortManagerList = gridControlManager.SortManagerList;
			for (int iRow = DATA_ROW_START; iRow < (sortManagerList.Count + DATA_ROW_START); iRow++)
			{
				IOSortManager mgr = ((IOSortManager)sortManagerList[iRow - DATA_ROW_START]);
				gridControlInstance[iRow, 1].Text = mgr.Name;
				gridControlInstance[iRow, 1].BackColor = IOSchemes.GRID_ROW_COLOR;
				gridControlInstance[iRow, 1].CellTipText = mgr.Name;
				gridControlInstance[iRow, 1].HorizontalAlignment = GridHorizontalAlignment.Left;
				gridControlInstance[iRow, 1].TextMargins.Left = 5;
				
				Valnoria.LightRidge.BusinessObjects.LRRUOMs uomCollection = BELLATORModel.ChildModel.GetUOMsFromUOMTypeID(mgr.UOMTypeId);
                gridControlInstance.Model[iRow, 2].Text = mgr.UOMDisplayName;
                gridControlInstance.Model[iRow, 2].CellType = "ComboBox"; // to set a ComboBox 
                gridControlInstance.Model[iRow, 2].DataSource = uomCollection; // to set the list source
                uomCollection.SortColumn = "Name";
                uomCollection.Sort(); 
                gridControlInstance.Model[iRow, 2].DisplayMember = "Name"; // to set the display field
                gridControlInstance.Model[iRow, 2].ValueMember = "ID" ; // to set the column to Get value from.
                gridControlInstance.Model[iRow, 2].BackColor = IOSchemes.UOM_BACK_COLOR;
                gridControlInstance.Model[iRow, 2].HorizontalAlignment = GridHorizontalAlignment.Left;
            }
		}

		/// <summary>
		/// Renders and binds every data cell of one grid from the model. Old bindings and the
		/// value-to-cell address map are cleared first, so rebinding after sorts, moves or UOM
		/// changes leaves no cell bound to its previous position. Each cell has its own try, so a
		/// failing value is logged and the rest still render. Column widths are fitted at the end.
		/// </summary>
		private void InitializePropertyValues(GridControl gridControlInstance, GridControlManager gridControlManager)
		{
			int noOfModes = BELLATORModel.ProjectModes.Count;
			ArrayList sortManagerList = gridControlManager.SortManagerList;
			ArrayList colHeaderCellList = gridControlManager.ColHeaderCellList;
			Hashtable rowHeaderHash = gridControlManager.RowHeader;
			Hashtable colHeaderHash = gridControlManager.ColHeader;

            this.ClearBindings(gridControlManager);
            gridControlManager.PropValueCellAddress.Clear();
			// Uses the same sentinel-adjusted bounds as ValidatePropertyValues: one row per
			// property and one column per component and mode.
			for (int iRow = DATA_ROW_START; iRow < rowHeaderHash.Count + DATA_ROW_START - 1; iRow++)
			{
                for (int iCol = DATA_COL_START; iCol < colHeaderHash.Count + DATA_COL_START - 2; iCol++)
				{
                    try
                    {
                        IOSortManager mgr = ((IOSortManager)sortManagerList[iRow - DATA_ROW_START]);
                        string rowHeaderHashKey = mgr.ID;
                        string propertyUOM = mgr.UIUOMId;
                        ColHeaderCell cell = ((ColHeaderCell)colHeaderCellList[iCol - DATA_COL_START]);
                        Type cellObjectType = cell.ObjectType;
                        string cellModeID = cell.ModeID;
                        string cellPropertyId = cell.ID;
                        // The property object decides how the value is fetched. When it is null,
                        // the cell is blanked.
                        object anObject = BELLATORModel.GetPropertyObject( cellObjectType, rowHeaderHashKey, cellPropertyId);
                        if (anObject != null)
                        {
                            IProperty iProperty = anObject as IProperty;
                            
							// Both tracking and trending changes on the property go to the
							// manager's IsTrackChangedHandler, which feeds this controller's track
							// and trend handlers. These subscriptions are added on every call.
							iProperty.IsTrackedChanged +=new EventHandler(gridControlManager.IsTrackChangedHandler);
							iProperty.IsTrendedChanged +=new EventHandler(gridControlManager.IsTrackChangedHandler);
                            
							object propertyValueObj = null;
                            // A property that is not mode-defined has one value under mode "0",
                            // and that value is shown in every mode column of the row.
                            if (iProperty.GetModeDefinition())
                            {
                                propertyValueObj = BELLATORModel.GetPropertyValueObject(cellObjectType, cellModeID, rowHeaderHashKey, cellPropertyId);
                            }
                            else
                            {
                                propertyValueObj = BELLATORModel.GetPropertyValueObject(cellObjectType, "0", rowHeaderHashKey, cellPropertyId);
                            }

                            if (propertyValueObj != null)
                            {
                                IPropertyValue iPropValue = propertyValueObj as IPropertyValue;
                                string PropValUOM = iPropValue.GetUOMID();

                                #region Drop Down setting
                                // An editable value whose UOM type is flagged IsEVV, and is not
                                // listed in ConstantEVVs, gets an exclusive combo of that type's
                                // EVVs, so only listed entries can be chosen.
                                if (iPropValue.GetEditableState())
                                {
                                    string dataType = iProperty.GetUOMType();
                                    if (dataType != null && dataType.Trim() != "")
                                    {
                                        LRRUOMType type = BELLATORModel.ChildModel.UomTypes.GetUOMTypeObjectFromID(dataType);
                                        if (type != null && type.IsEVV && !BELLATORModel.ChildModel.ConstantEVVs.ContainsKey(dataType))
                                        {
                                            LRREVVs evvs = BELLATORModel.ChildModel.GetEVVsFromUOMTypeID(dataType);
                                            gridControlInstance.Model[iRow, iCol].CellType = "ComboBox";
                                            gridControlInstance.Model[iRow, iCol].DataSource = evvs;
                                            gridControlInstance.Model[iRow, iCol].DisplayMember = "EVV";
                                            gridControlInstance.Model[iRow, iCol].ValueMember = "EVV";
                                            gridControlInstance.Model[iRow, iCol].DropDownStyle = GridDropDownStyle.Exclusive;
                                        }
                                    }
                                }
                                #endregion

                                GridStyleInfo gsInfo = gridControlInstance.Model[iRow, iCol];
                                // Only the owning column is bound: every column of a mode-defined
                                // property, or the mode "0" column of a shared one. The other
                                // columns show the shared value unbound, in the default mode
                                // colors.
                                if (iProperty.GetModeDefinition() || cellModeID=="0")
                                {
                                    gridControlManager.BindingManager.AddBinding(propertyValueObj, "PropertyValue", gsInfo, "Text");
                                    // PropValueCellAddress maps a value ID to its bound cell, so
                                    // the cell for a value can be found from the value.
                                    gridControlManager.PropValueCellAddress.Add(iPropValue.GetID(), new GridCellAddress(iRow, iCol));
                                    iPropValue.ForeColorChanged += new EventHandler(gridControlManager.ForeColorChangedHandler);
                                    iPropValue.BackColorChanged += new EventHandler(gridControlManager.BackColorChangedHandler);
                                    // Mode "0" cells also watch their own style, so gsInfo_Changed
                                    // can copy new text to the other cells of the same property in
                                    // the row.
                                    if (cellModeID == "0") gsInfo.Changed +=new Syncfusion.Styles.StyleChangedEventHandler(gsInfo_Changed);
                                    SetColor(iPropValue, gridControlInstance.Model[iRow, iCol]);
                                    this.SetRecordedNotification(iPropValue, gridControlInstance.Model[iRow, iCol]);
                                }
                                else
                                {
                                    gridControlInstance.Model[iRow, iCol].BackColor = IOSchemes.DEFAULT_MODE_COLOR;
                                    gridControlInstance.Model[iRow, iCol].TextColor = IOSchemes.MODE_TEXT_COLOR;
                                }

                                #region Text Property Value
                                string strPropValue = iPropValue.GetPropertyValue();
                                // The stored value is converted into the row's UI UOM only when a
                                // UI UOM is set and differs from the stored one. Values without a
                                // data type are then formatted as numbers for the application's
                                // culture.
                                if (propertyUOM != null && propertyUOM.Trim() != "" && propertyUOM !=  PropValUOM)
                                {
                                    strPropValue = iPropValue.GetPropertyValueForUOM(PropValUOM, propertyUOM, strPropValue);
                                }
                                string strDataType = iPropValue.GetDataType();
                                if (strDataType == null || strDataType.Trim() == "")
                                {
                                    strPropValue = Utilities.FormatNumber(strPropValue,_bellatorApp);
                                }
                                gridControlInstance.Model[iRow, iCol].Text = strPropValue;
                                #endregion

                                SetCellToolTipText(iPropValue, gridControlInstance.Model[iRow, iCol], propertyUOM);
                                gridControlInstance.Model[iRow, iCol].HorizontalAlignment = GridHorizontalAlignment.Right;
                                gridControlInstance.Model[iRow, iCol].AutoSize = true;
                                gridControlInstance.Model[iRow, iCol].Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
                            }
                            else
                            {
                                gridControlInstance.Model[iRow, iCol].BackColor = IOSchemes.GRID_ROW_COLOR;
                                gridControlInstance.Model[iRow, iCol].Text = "";
                                gridControlInstance.Model[iRow, iCol].CellTipText = "";
                                // Cells with no value are blanked and lose their Excel tip, so a
                                // reused position keeps no tip from its previous content.
                                _style = new GridExcelTipStyleProperties(gridControlInstance.Model[iRow, iCol]);
                                _style.ResetExcelTipText();
                            }
                        }
                        else
                        {
                            gridControlInstance.Model[iRow, iCol].BackColor = IOSchemes.GRID_ROW_COLOR;
                            gridControlInstance.Model[iRow, iCol].Text = "";
                            gridControlInstance.Model[iRow, iCol].CellTipText = "";
                            _style = new GridExcelTipStyleProperties(gridControlInstance.Model[iRow, iCol]);
                            _style.ResetExcelTipText();
                        }
                    }
                    catch (Exception e)
                    {
                        Valnoria.Utils.MessageLogger.Logger.LogMessage(typeof(GridSimpleGroupedModeViewController), "Exception in rendering SiteComponentProperty Value:- " + e.Message, Valnoria.Utils.MessageLogger.Logger.Level.CRITICALCATASTROPHIC);
                    }
                }
            }

            // Widths are fitted over the data block from row and column 3 to the last row and
            // column, including headers.
            gridControlInstance.ColWidths.ResizeToFit(GridRangeInfo.Cells(DATA_ROW_START, DATA_COL_START, gridControlInstance.RowCount, gridControlInstance.ColCount), GridResizeToFitOptions.IncludeHeaders);

		}

		private void ClearHeaders(GridControlManager gridManager)
		{
			gridManager.RowHeader.Clear();
			gridManager.ColHeader.Clear();
		}

		private void ClearBindings(GridControlManager gridControlManager)
		{
			if (gridControlManager.BindingManager != null)
			{
				gridControlManager.BindingManager.RemoveBinding();
			}
		}

        /// <summary>
        /// Sorts the property rows by the clicked header; only columns 1 and 2 have a sort key. The
        /// header's Tag stores the last direction: no tag or Descending gives Ascending, and
        /// Ascending gives Descending. Three clicks therefore go ascending, descending, ascending.
        /// </summary>
        public void SortCol(int col, GridControl gridControl, GridControlManager gridControlManager)
        {
            // An edit in progress is ended first, so its value is committed before rows move.
            if (gridControl.CurrentCell.IsEditing) gridControl.CurrentCell.EndEdit();
            GridStyleInfo style = new GridStyleInfo();
            style.Tag = "";
            // The previous sort marker becomes a plain header again. Only the first other
            // ColumnHeaderCell found is reset, then the clicked header takes the marker.
            for (int i = 1; i <= gridControl.ColCount; i++)
                if (i != col && gridControl[1, i].CellType == "ColumnHeaderCell")
                {
                    gridControl[1, i].CellType = "Header";
                    break;
                }

            gridControl[1, col].CellType = "ColumnHeaderCell";
            ListSortDirection direction = ListSortDirection.Ascending;

            if (gridControl[1, col].HasTag)
            {
                // The Tag is cast to ListSortDirection, so this cell's Tag must only ever hold a
                // direction.
                if ((System.ComponentModel.ListSortDirection)gridControl[1, col].Tag == System.ComponentModel.ListSortDirection.Ascending)
                    direction = System.ComponentModel.ListSortDirection.Descending;
            }
            gridControl[1, col].Tag = direction;

            int typecol = 2;
            string headertoSort = null;
            if (col == 1) headertoSort = "Name";
            if (col == 2) headertoSort = "UOMName";

            int sortOrder = 0;
            if (direction == ListSortDirection.Ascending) sortOrder = 0;
            if (direction == ListSortDirection.Descending) sortOrder = 1;
            // For the name column the grid's own rows are sorted too. SortManagerList is then
            // sorted by Name in the same direction, so list index and grid row stay matched.
            if (col == 1)
            {
                gridControl.Data.SortByColumn(col, direction, typecol);
                gridControl.Refresh();
            }

            // Shared comparer from IOScreenUtilities. Its SortColumn and SortingOrder (0
            // ascending, 1 descending) are set before each sort.
            Comparer compObj = IOScreenUtilities.IOComparer;
            ArrayList arrList = gridControlManager.SortManagerList;
            compObj.SortColumn = headertoSort;
            compObj.SortingOrder = sortOrder;
            arrList.Sort(compObj);

            // For the UOM column the grid rows are not moved; instead the names and UOM cells are
            // rewritten from the sorted list.
            if (col == 2)
            {
                this.createRowHeaders(gridControl, gridControlManager);
                gridControl.Refresh();
            }
        }

        /// <summary>
        /// Applies a newly chosen UOM to one property row. The combo's ControlValue is a UOM ID,
        /// the combo's ValueMember. Every data column of the row is redrawn: the stored value is
        /// converted from its own UOM into the new one, formatted, and given a fresh tip. The row's
        /// UIUOMId, display name and UIUOMHash entry are updated, so later edits convert back from
        /// the new UOM.
        /// </summary>
        private void changePropertyValueForUOM(GridControl gridControl, GridControlManager gridControlManager, int iRow, int iCol)
        {
            ArrayList sortManagerList = gridControlManager.SortManagerList;
            ArrayList colHeaderCellList = gridControlManager.ColHeaderCellList;
            string currentCellValue = gridControl.CurrentCell.Renderer.ControlValue == null ? "" : gridControl.CurrentCell.Renderer.ControlValue.ToString();
            IOSortManager mgr = ((IOSortManager)sortManagerList[iRow - DATA_ROW_START]);
            string rowHeaderHashKey = mgr.ID;
            // Columns 3 to ColCount inclusive cover list indexes 0 to ColCount - 3, one per
            // component and mode.
            for (int iCol2 = 3; iCol2 <= gridControl.ColCount; iCol2++)
            {
                ColHeaderCell cell = ((ColHeaderCell)colHeaderCellList[iCol2 - DATA_COL_START]);
                Type cellObjectType = cell.ObjectType;
                string cellModeID = cell.ModeID ;
                string cellPropertyId = cell.ID;
                object anObject = BELLATORModel.GetPropertyObject(cellObjectType, rowHeaderHashKey, cellPropertyId);
                object propertyValueObj = null;
                if (anObject != null)
                {
                    IProperty iProp = anObject as IProperty;
                    if (iProp.GetModeDefinition())
                    {
                        propertyValueObj = BELLATORModel.GetPropertyValueObject(cellObjectType, cellModeID, rowHeaderHashKey, cellPropertyId);
                    }
                    else
                    {
                        propertyValueObj = BELLATORModel.GetPropertyValueObject(cellObjectType, "0", rowHeaderHashKey, cellPropertyId);
                    }
					
					// CheckTrendUOMChanged receives the property, this column's mode and the new
					// UOM ID, for each column that has a property object.
					_bellatorApp.LRRUIManagerObj.CheckTrendUOMChanged(iProp,cellModeID, currentCellValue);
				}
				if (propertyValueObj != null)
                {
                    IPropertyValue iPropValue = propertyValueObj as IPropertyValue;
                    string sOldUOM = iPropValue.GetUOMID();
                    string propertyValue = iPropValue.GetPropertyValue();
                    // Converts from the stored UOM to the new one for display only; the stored
                    // value is not set here.
                    propertyValue = iPropValue.GetPropertyValueForUOM(sOldUOM, currentCellValue, propertyValue);
                    string datatype = iPropValue.GetDataType();
                    if (datatype == null || datatype.Trim() == "")
                    {
                        propertyValue = Utilities.FormatNumber(propertyValue,_bellatorApp);
                    }

                    gridControl.Model[iRow, iCol2].Text = propertyValue ;
                    SetCellToolTipText(iPropValue, gridControl.Model[iRow, iCol2], currentCellValue);
                    mgr.UIUOMId = currentCellValue;
					
					
                    mgr.UOMDisplayName = BELLATORModel.ChildModel.GetUOMNameFromID(currentCellValue);
					
					if(gridControlManager.UIUOMHash.ContainsKey(mgr.ID))
					{
						gridControlManager.UIUOMHash[mgr.ID] = currentCellValue;
					}
					else
					{
					    gridControlManager.UIUOMHash.Add(mgr.ID, currentCellValue);
					}

                }
            }
        }

        /// <summary>
        /// Commits the text currently in the cell editor.
        /// </summary>
        private bool changePropertyValue(GridControl gridControl, GridControlManager gridControlManager, int iRow, int iCol)
        {
            return changePropertyValue(gridControl, gridControlManager, iRow, iCol, null);
        }

        /// <summary>
        /// Validates an edit and writes it into the model. The text comes from the editor, or from
        /// currentCellValue when pasting, and is turned from culture-specific into plain form.
        /// Returns false only when validation fails, which makes the validating handler cancel.
        /// Returns true when there is no value object or the value did not change.
        /// </summary>
        private bool changePropertyValue(GridControl gridControl, GridControlManager gridControlManager, int iRow, int iCol, string currentCellValue)
        {
            string strControlText = gridControl.CurrentCell.Renderer.ControlText;
            if(currentCellValue != null) strControlText = currentCellValue ;
            strControlText = Utilities.ConvertCultureSpecficToPlainString(strControlText,_bellatorApp);
            ArrayList sortManagerList = gridControlManager.SortManagerList;
            ArrayList colHeaderCellList = gridControlManager.ColHeaderCellList;
            IOSortManager mgr = ((IOSortManager)sortManagerList[iRow - DATA_ROW_START]);
            string rowHeaderHashKey = mgr.ID;
            ColHeaderCell cell = ((ColHeaderCell)colHeaderCellList[iCol - DATA_COL_START]);
            Type cellObjectType = cell.ObjectType;
            string cellModeID = cell.ModeID;
            string cellPropertyId = cell.ID;
            object anObject = BELLATORModel.GetPropertyValueObject(cellObjectType, cellModeID, rowHeaderHashKey, cellPropertyId);

            if (anObject != null)
            {
                IPropertyValue iPropValue = anObject as IPropertyValue;
                string sOldUOM = iPropValue.GetUOMID();
                string bellatorProjUOM = BELLATORModel.ChildModel.BELLATORProjConfigObj.MeasurementSystemUserInterfaceID;
                // projUOM is the UOM the project's UI measurement system uses for this row's UOM
                // type. PopulateOverrides records it on a new override unless an earlier override
                // supplies its own UOM.
                string projUOM = BELLATORModel.ChildModel.MeasSysDef.GetLocaleUOM(bellatorProjUOM, mgr.UOMTypeId);
                // Blank text skips validation, so clearing a cell is accepted and passed on as an
                // empty value.
                if (strControlText != null && strControlText.Trim() != "")
                {
                    if (!inputOutputValidation(iPropValue, strControlText))
                    {
                        return false;
                    }
                }
				string newUOM = mgr.UIUOMId;				
                // The conversion runs from the row's UI UOM to the stored UOM, the reverse of
                // display, so a value typed in the UI UOM becomes the value kept in the model.
                string newPropValue = iPropValue.GetPropertyValueForUOM(newUOM, sOldUOM, strControlText);
                // Values that do not support overrides, or whose converted text equals the current
                // value, are left untouched.
                if (iPropValue.SupportsOverride() && iPropValue.GetPropertyValue() != newPropValue)
                {
                    bool oldOR = iPropValue.GetOverrideState();
                    // SetOverrideState receives the new value and decides the override state from
                    // it. Only a change of that state triggers the binding work below.
                    iPropValue.SetOverrideState(newPropValue);
                    bool currOR = iPropValue.GetOverrideState();
                    // For mode "1" the value's bindings are swapped; for other modes the cascaded
                    // bindings are removed. In both cases the trusted state becomes "-1", and the
                    // override value is read from GetActualPropertyValue before SetPropertyValue
                    // stores the new value.
                    if ((oldOR != currOR) && cellModeID == "1")
                    {
                        iPropValue.SetTrustedState("-1");
                        _bellatorApp.SwapBindings(anObject, true);
                        iPropValue.SetOverrideValue(iPropValue.GetActualPropertyValue());
                    }
                    if ((oldOR != currOR) && cellModeID != "1")
                    {
                        iPropValue.SetTrustedState("-1");
                        _bellatorApp.RemoveCascadedBindings( anObject, cellObjectType, rowHeaderHashKey, cellPropertyId, true);
                        iPropValue.SetOverrideValue(iPropValue.GetActualPropertyValue());
                    }
                    iPropValue.SetPropertyValue(newPropValue);
                    // The tip is rebuilt with the row's UI UOM, so it shows the new value in the
                    // same unit as the cell.
                    SetCellToolTipText(iPropValue, gridControl.Model[iRow, iCol], newUOM);
                    #region Populate Overrides
                    // Overrides are keyed by the property object's own ID, while cellPropertyId
                    // (the component ID) becomes the override's SiteComponentID.
                    object PropertyObject = BELLATORModel.GetPropertyObject(cellObjectType, rowHeaderHashKey, cellPropertyId);
                    if (PropertyObject != null)
                    {
                        IProperty iProp = PropertyObject as IProperty;
                        string propertyID = iProp.GetID();
                        this.PopulateOverrides(iPropValue, propertyID, cellPropertyId, cellModeID, projUOM);
                    }
                    #endregion
                }
            }
            return true;
        }

        /// <summary>
        /// Clears one cell's value; the Delete handler calls it for each cell of a selection. It
        /// works like changePropertyValue with empty text and no validation, but passes the value's
        /// stored UOM rather than the project UOM to PopulateOverrides. It always returns true.
        /// </summary>
        private bool cascadeChangesToPropValues(GridControl gridControl, GridControlManager gridControlManager, int iRow, int iCol)
        {
            string strControlText = "";
            ArrayList sortManagerList = gridControlManager.SortManagerList;
            ArrayList colHeaderCellList = gridControlManager.ColHeaderCellList;
            IOSortManager mgr = ((IOSortManager)sortManagerList[iRow - DATA_ROW_START]);
            string rowHeaderHashKey = mgr.ID;
            ColHeaderCell cell = ((ColHeaderCell)colHeaderCellList[iCol - DATA_COL_START]);
            Type cellObjectType = cell.ObjectType;
            string cellModeID = cell.ModeID;
            string cellPropertyId = cell.ID;
            object anObject = BELLATORModel.GetPropertyValueObject(cellObjectType, cellModeID, rowHeaderHashKey, cellPropertyId);

            if (anObject != null)
            {
                IPropertyValue iPropValue = anObject as IPropertyValue;
                string sOldUOM = iPropValue.GetUOMID();
                string sNewUOM = mgr.UIUOMId;
                // The converted result of the empty text is what gets compared with the current
                // value and stored.
                string newPropValue = iPropValue.GetPropertyValueForUOM(sNewUOM, sOldUOM, strControlText);
                if (iPropValue.SupportsOverride() && iPropValue.GetPropertyValue() != newPropValue)
                {
                    bool oldOR = iPropValue.GetOverrideState();
                    iPropValue.SetOverrideState(newPropValue);
                    bool currOR = iPropValue.GetOverrideState();
                    if ((oldOR != currOR) && cellModeID == "1")
                    {
                        iPropValue.SetTrustedState("-1");
                        _bellatorApp.SwapBindings(anObject, true);
                        iPropValue.SetOverrideValue(iPropValue.GetActualPropertyValue());
                    }
                    if ((oldOR != currOR) && cellModeID != "1")
                    {
                        iPropValue.SetTrustedState("-1");
                        _bellatorApp.RemoveCascadedBindings(anObject,cellObjectType,rowHeaderHashKey,cellPropertyId, true); 
                        iPropValue.SetOverrideValue(iPropValue.GetActualPropertyValue());
                    }
                    iPropValue.SetPropertyValue(newPropValue);
                    SetCellToolTipText(iPropValue, gridControl.Model[iRow, iCol], sNewUOM);
                    #region Populate Overrides
                    object PropertyObject = BELLATORModel.GetPropertyObject(cellObjectType, rowHeaderHashKey, cellPropertyId);
                    if (PropertyObject != null)
                    {
                        IProperty iProp = PropertyObject as IProperty;
                        string propertyID = iProp.GetID();
                        this.PopulateOverrides(iPropValue, propertyID, cellPropertyId, cellModeID, sOldUOM);
                    }
                    #endregion
                }
            }
            return true;
        }


        /// <summary>
        /// Checks a typed value against the value's data type using the validator. Values without a
        /// data type, and a null value object, pass. On failure a warning box shows the validator's
        /// message and source, and false is returned.
        /// </summary>
        private bool inputOutputValidation(IPropertyValue iPropValue, string newVal)
        {
            if (iPropValue != null)
            {
                if (iPropValue.GetDataType() != null && iPropValue.GetDataType().Trim() != "")
                {
                    Valnoria.Utils.Validator.ErrorInfo errInfo = Valnoria.Utils.Validator.Validator.validateDataType(iPropValue.GetDataType(), newVal);
                    if (errInfo.ErrorStatus)
                    {
                        System.Windows.Forms.MessageBox.Show(errInfo.ErrorMsg, errInfo.ErrorSource, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Keeps the model's override list in line with a value's override state. When overridden,
        /// any existing override for the property and mode is replaced by a new one holding pre-
        /// and post-override values, converted from the stored UOM to sNewUOM. When not overridden,
        /// the old override is dropped. Override points are refreshed in both cases.
        /// </summary>
        private void PopulateOverrides(IPropertyValue iPropValue, string propertyID, string compID, string modeID, string sNewUOM)
        {
            BELLATOROverride bellatorOverride = BELLATORModel.ChildModel.Overrides.GetOverrideObjectByPropertyAndModeID(propertyID, modeID);
            if (iPropValue.GetOverrideState())
            {
                if (bellatorOverride != null)
                {
                    // An existing override's UOM takes the place of the argument, so a repeated
                    // override keeps the unit of the first one.
                    sNewUOM = bellatorOverride.UOM;
                    BELLATORModel.ChildModel.Overrides.Remove(bellatorOverride);
                }
                BELLATOROverride newOverride = new BELLATOROverride();
                newOverride.ModeID = modeID;
                newOverride.SiteComponentPropertyID = propertyID;
                newOverride.SiteComponentID = compID;
                string oldUOM = iPropValue.GetUOMID();
                // The pre-override value is the saved overridden value and the post-override value
                // is the current actual value, both converted from the stored UOM into the
                // override's UOM.
                newOverride.PreOverrideValue = iPropValue.GetPropertyValueForUOM(oldUOM, sNewUOM, iPropValue.GetActualOverridedValue());
                newOverride.PostOverrideValue = iPropValue.GetPropertyValueForUOM(oldUOM, sNewUOM, iPropValue.GetActualPropertyValue());
                newOverride.UOM = sNewUOM;
                string confLevelID = null;
                // Modes "1" and "2" get confidence level "3" and every other mode gets "1"; the
                // same level is then set on the value.
                if (modeID == "1" || modeID == "2")
                {
                    confLevelID = "3";
                }
                else
                {
                    confLevelID = "1";
                }
                newOverride.DataConfidenceLevelID = confLevelID;
                BELLATORModel.ChildModel.Overrides.Add(newOverride);
                // The handler is attached before SetDataConfidenceLevelID. If setting the level
                // raises the event, the handler already receives it and updates the override just
                // added.
                iPropValue.DataConfidenceValueChanged += new EventHandler(iPropValue_DataConfidenceValueChanged);
                iPropValue.SetDataConfidenceLevelID(confLevelID);
            }
            else
            {
                if (bellatorOverride != null)
                {
                    // Detaching with an equal delegate removes one earlier subscription of this
                    // handler.
                    iPropValue.DataConfidenceValueChanged -= new EventHandler(iPropValue_DataConfidenceValueChanged);
                    BELLATORModel.ChildModel.Overrides.Remove(bellatorOverride);
                }
            }
            _bellatorApp.UpdateOverridePoints();
        }

		/// <summary>
		/// Maps a grid cell to its row and column metadata by subtracting 3 from both indexes.
		/// Header cells give negative indexes, which make ArrayList throw
		/// ArgumentOutOfRangeException, so callers pass data cells.
		/// </summary>
		private void GetObjectData(GridControlManager gridControlManager, int iRow, int iCol, out ColHeaderCell colData, out IOSortManager rowData)
		{
			ArrayList sortManagerList = gridControlManager.SortManagerList;
			ArrayList colHeaderCellList = gridControlManager.ColHeaderCellList;
			
			rowData = ((IOSortManager)sortManagerList[iRow - DATA_ROW_START]);
			colData = ((ColHeaderCell)colHeaderCellList[iCol - DATA_COL_START]);
		}

		/// <summary>
		/// Lists the grid controls in GridManagerHash. Hashtable order is not the order in which
		/// the grids were created.
		/// </summary>
		private ArrayList GetGridList()
		{
			ArrayList gridCtlList = new ArrayList();
			foreach (DictionaryEntry entry in this.GridManagerHash)
			{
				GridControl gc = entry.Key as GridControl;
				gridCtlList.Add(gc);
			}
			return gridCtlList;
		}

        /// <summary>
        /// Enables and checks context-menu items by Index. Item 0 depends on the property being
        /// trended, and item 1 on an active override. Items 2 to 4 apply to a non-overridden value
        /// and are checked when the matching ER_CAL_IO flag is set. Items 5 to 7 apply to an
        /// overridden value and are checked when that flag is clear. For non-editable values only
        /// item 0 exists.
        /// </summary>
        private void ProcessMenuItems(IProperty iProp, IPropertyValue iPropValue, ContextMenu contMenu)
        {
            bool isOverrideOn = iPropValue.GetOverrideState();
            ErrorCode iPropErrorCode = iPropValue.GetErrorCode();
            
			for (int l=0; l < contMenu.MenuItems.Count ; l++)
            {
                MenuItem mItem = contMenu.MenuItems[l];
                switch (mItem.Index)
                {
                    case 0:
						if(iProp != null) mItem.Enabled = iProp.GetTrended();
						else mItem.Enabled = false;
                        break;

                    case 1:
                        mItem.Enabled = isOverrideOn;
                        break;

                    case 2:
                        mItem.Enabled = !isOverrideOn;
                        if (((iPropErrorCode & ErrorCode.ER_CAL_IO_U) == ErrorCode.ER_CAL_IO_U) && !isOverrideOn)
                        {
                            mItem.Checked = true;
                        }
                        break;

                    case 3:
                        mItem.Enabled = !isOverrideOn;
                        if (((iPropErrorCode & ErrorCode.ER_CAL_IO_T) == ErrorCode.ER_CAL_IO_T) && !isOverrideOn)
                        {
							mItem.Checked = true;
                        }
                        break;

                    case 4:
                        mItem.Enabled = !isOverrideOn;
                        if (((iPropErrorCode & ErrorCode.ER_CAL_IO_T_TEMP) == ErrorCode.ER_CAL_IO_T_TEMP) && !isOverrideOn)
                        {
							mItem.Checked = true;
                        }
                        break;

                    case 5:
                        mItem.Enabled = isOverrideOn;
                        if (((iPropErrorCode & ErrorCode.ER_CAL_IO_U) != ErrorCode.ER_CAL_IO_U) && isOverrideOn)
                        {
                            mItem.Checked = true;
                        }
                        break;

                    case 6:
                        mItem.Enabled = isOverrideOn;
                        if (((iPropErrorCode & ErrorCode.ER_CAL_IO_T) != ErrorCode.ER_CAL_IO_T) && isOverrideOn)
                        {
							mItem.Checked = true;
                        }
                        break;

                    case 7:
                        mItem.Enabled = isOverrideOn;
                        if (((iPropErrorCode & ErrorCode.ER_CAL_IO_T_TEMP) != ErrorCode.ER_CAL_IO_T_TEMP) && isOverrideOn)
                        {
							mItem.Checked = true;
                        }
                        break;
                }
            }
        }

		/// <summary>
		/// Copies the value's back and fore colors and its underline onto the cell. A border
		/// thickness of exactly 2 draws a medium solid border in the value's border color on the
		/// top and left edges; any other thickness clears all borders.
		/// </summary>
		private void SetColor(IPropertyValue iPropValue, GridStyleInfo gsInfo)
		{
            gsInfo.BackColor = iPropValue.GetBackColor();
            gsInfo.TextColor = iPropValue.GetForeColor();
            Color borderColor = iPropValue.GetBorderColor();
			int thickness = iPropValue.GetBorderThickness();
            if (thickness == 2)
            {
                GridBorder bd = new GridBorder(GridBorderStyle.Solid, borderColor, GridBorderWeight.Medium);
                gsInfo.Borders.Top = bd;
                gsInfo.Borders.Left = bd;
            }
            else gsInfo.Borders.ResetAll();
            gsInfo.Font.Underline = iPropValue.GetUnderLine();
		}

        /// <summary>
        /// Sets the cell's Excel tip from the value's recorded and trended flags. Both flags give
        /// the combined text, one alone gives its own text, and neither clears the tip.
        /// </summary>
        private void SetRecordedNotification(IPropertyValue iPropValue, GridStyleInfo gsInfo)
        {
            _style = new GridExcelTipStyleProperties(gsInfo);
			if (iPropValue.GetIsRecorded() && iPropValue.GetIsTrended())
			{
                _style.ExcelTipText = Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_RECORDED_AND_TRENDED");
			}
			else if (iPropValue.GetIsRecorded())
			{
                _style.ExcelTipText = Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_RECORDED");
			}
			else if (iPropValue.GetIsTrended())
			{
                _style.ExcelTipText = Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_TRENDED");
			}
			else
			{
				_style.ResetExcelTipText();
			}
        }

        /// <summary>
        /// Builds the hover text for a value cell. It shows the actual value, converted into
        /// uiUOMID when one is given and differs from the stored UOM. For an overridden value the
        /// text becomes two lines, pre-override and post-override, each converted the same way. A
        /// historian tag line is appended only for mode "1" and only when a tag exists, so an
        /// overridden mode "1" value with a tag gets three lines.
        /// </summary>
        private void SetCellToolTipText(IPropertyValue iPropValue, GridStyleInfo gsInfo, string uiUOMID)
        {
			gsInfo.CellTipText = null;
			string origpropertyValue = iPropValue.GetUOMID();
			string propertyVal = iPropValue.GetActualPropertyValue();			
			string propertyID = iPropValue.GetPropertyID();
            BELLATORSiteComponentProperty siteCompProp = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(propertyID);
            // Values that do not belong to a site component property have no component.
            BELLATORSiteComponent siteComp = siteCompProp == null ? null : BELLATORModel.SiteComponentsObj.GetSiteComponentByID(siteCompProp.ComponentID);
			string equipmentTag = siteComp == null ? null : siteComp.EquipmentTag;
			string equipmentTagText = null;

            // The historian tag comes from the mapping for this value's property ID. A missing
            // mapping leaves it null, and then no tag line is added.
            BELLATORHistPropCompPropMapping histMap = BELLATORModel.HistPropMaps.GetHistMapObjFromValID(propertyID);
            equipmentTagText = (histMap == null) ? null : histMap.HistTag;

			// origpropertyValue holds the stored UOM ID returned by GetUOMID; conversion happens
			// only when uiUOMID is set and differs from it.
			if(uiUOMID != null && uiUOMID.Trim() != "" && uiUOMID !=  origpropertyValue)
			{
				propertyVal = iPropValue.GetPropertyValueForUOM(origpropertyValue, uiUOMID, propertyVal);
            }
			string displaystring = propertyVal;
			gsInfo.CellTipText = displaystring;
			if(iPropValue.GetOverrideState())
			{
				string origpropval = iPropValue.GetActualOverridedValue();
				if(uiUOMID != null && uiUOMID.Trim() != "" && uiUOMID != origpropertyValue) 
				{
					origpropval = iPropValue.GetPropertyValueForUOM(origpropertyValue, uiUOMID, origpropval);
				}
                string strDataType = iPropValue.GetDataType();

				displaystring = Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_PREOVERRIDEVALUE") + ":" + origpropval + "\n" 
                    + Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_POSTOVERRIDEVALUE") + ":" + propertyVal;
				if(String.IsNullOrEmpty(equipmentTagText))
				{
					gsInfo.CellTipText = displaystring ;
				}
				else
				{
					if (iPropValue.GetModeID()=="1")
					{
						gsInfo.CellTipText = displaystring + "\n" + Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_HISTTAG") + ":" + equipmentTagText;
					}
					else
					{
						gsInfo.CellTipText = displaystring ;
					}
				}
			}
			else
			{
				string strDataType = iPropValue.GetDataType();
				
				if(!String.IsNullOrEmpty(equipmentTagText) && iPropValue.GetModeID()=="1")
				{
					gsInfo.CellTipText = displaystring + "\n" + Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_HISTTAG") + ":" + equipmentTagText;
				}
			}
        }

        /// <summary>
        /// Shows or clears the recorded and trended tips on every data cell of one grid. With
        /// displayFlag true, each value gets the same text SetRecordedNotification would give; with
        /// false, every tip is cleared. Errors in a cell are logged and the loop continues.
        /// </summary>
        private void ResetDisplayFlag(GridControl gridControlInstance, GridControlManager gridControlManager, bool displayFlag)
        {
            int noOfModes = BELLATORModel.ProjectModes.Count;
            ArrayList sortManagerList = gridControlManager.SortManagerList;
            ArrayList colHeaderCellList = gridControlManager.ColHeaderCellList;
            Hashtable rowHeaderHash = gridControlManager.RowHeader;
            Hashtable colHeaderHash = gridControlManager.ColHeader;

            for (int iRow = DATA_ROW_START; iRow < rowHeaderHash.Count + DATA_ROW_START - 1; iRow++)
            {
                for (int iCol = DATA_COL_START; iCol < colHeaderHash.Count + DATA_COL_START - 2; iCol++)
                {
                    try
                    {
                        IOSortManager mgr = ((IOSortManager)sortManagerList[iRow - DATA_ROW_START]);
                        string rowHeaderHashKey = mgr.ID;
                        ColHeaderCell cell = ((ColHeaderCell)colHeaderCellList[iCol - DATA_COL_START]);
                        Type cellObjectType = cell.ObjectType;
                        string cellModeID = cell.ModeID;
                        string cellPropertyId = cell.ID;
                        object anObject = null;
                        anObject = BELLATORModel.GetPropertyValueObject(cellObjectType, cellModeID, rowHeaderHashKey, cellPropertyId);

                        if (anObject != null)
                        {
                            IPropertyValue iPropValue = anObject as IPropertyValue;
                            _style = new GridExcelTipStyleProperties(gridControlInstance[iRow, iCol]);
                            if (displayFlag)
                            {
                                if (iPropValue.GetIsRecorded() && iPropValue.GetIsTrended())
                                {
                                    _style.ExcelTipText = Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_RECORDED_AND_TRENDED");
                                }
                                else if (iPropValue.GetIsTrended())
                                {
                                    _style.ExcelTipText = Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_TRENDED");
                                }
                                else if (iPropValue.GetIsRecorded())
                                {
                                    _style.ExcelTipText = Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_RECORDED");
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
                    catch (Exception e)
                    {
                        Valnoria.Utils.MessageLogger.Logger.LogMessage(typeof(GridSimpleViewController), "Exception in display recording/trending flag:- " + e.Message, Valnoria.Utils.MessageLogger.Logger.Level.CRITICALCATASTROPHIC);
                    }
                }
            }
        }

		#endregion

		#region Properties

		private Hashtable GridManagerHash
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
        private ArrayList PanelCollection
		{
			get
			{
				return _pnlCollection;
			}
			set
			{
				_pnlCollection = value;
			}
		}
        private ArrayList UnSelectedRecords
        {
            get
            {
                return _unSelectedRecords;
            }
            set
            {
                _unSelectedRecords = value;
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

		#endregion

		#region GridEventHandlers

        /// <summary>
        /// Confirms the drop-down choice into the cell as soon as the list closes and repaints, so
        /// UOM and value combos show the picked item at once.
        /// </summary>
        private void gridControlInstance_CurrentCellCloseDropDown(object sender, Syncfusion.Windows.Forms.PopupClosedEventArgs e)
        {
            GridControl gridControlInstance = (GridControl)sender;
            gridControlInstance.CurrentCell.ConfirmChanges();
            gridControlInstance.Refresh();
        }

        /// <summary>
        /// Routes an edit to the right writer before the cell is left. UOM combos in data rows (row
        /// above 2, column 2) go to changePropertyValueForUOM, and value cells go to
        /// changePropertyValue. A failed validation resets the current cell without leaving it and
        /// cancels, so the cursor stays on the bad entry. Grids without a manager are ignored.
        /// </summary>
        private void gridControlInstance_CurrentCellValidating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            GridControl gridControlInstance = (GridControl)sender;
            int iRow = gridControlInstance.CurrentCell.RowIndex;
            int iCol = gridControlInstance.CurrentCell.ColIndex;
			GridControlManager gridManager = GridManagerHash[gridControlInstance] as GridControlManager;
			if(gridManager == null) return;
            
			if (iRow > 2 && iCol == 2)
            {
                changePropertyValueForUOM(gridControlInstance, gridManager, iRow, iCol);
            }

			if (iRow >= DATA_ROW_START && iCol >= DATA_COL_START)
            {
				if (!changePropertyValue(gridControlInstance, gridManager, iRow, iCol))
                {
                    gridControlInstance.CurrentCell.ResetCurrentCellWithoutDeactivate();
                    gridControlInstance.CurrentCell.Refresh();
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Allows editing only where an edit can be written back. Header cells and the name and UOM
        /// columns return without cancelling, which keeps the UOM combo editable. A value cell is
        /// editable only when a value object exists and reports itself editable. Grids without a
        /// manager cancel every edit.
        /// </summary>
        private void gridControlInstance_CurrentCellStartEditing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            GridControl gridControlInstance = (GridControl)sender;
            if (GridManagerHash[gridControlInstance] == null)
            {
                e.Cancel = true;
                return;
            }
            int iRow = gridControlInstance.CurrentCell.RowIndex;
            int iCol = gridControlInstance.CurrentCell.ColIndex;
			if(iRow < DATA_ROW_START || iCol < DATA_COL_START ) return;
            GridControlManager gridControlManager = GridManagerHash[gridControlInstance] as GridControlManager;
            ArrayList sortManagerList = gridControlManager.SortManagerList;
            ArrayList colHeaderCellList = gridControlManager.ColHeaderCellList;

            IOSortManager mgr = ((IOSortManager)sortManagerList[iRow - DATA_ROW_START]);
            string rowHeaderHashKey = mgr.ID;
            ColHeaderCell cell = ((ColHeaderCell)colHeaderCellList[iCol - DATA_COL_START]);
            Type cellObjectType = cell.ObjectType;
            string cellModeID = cell.ModeID;
            string cellPropertyId = cell.ID;
			object anObject = BELLATORModel.GetPropertyValueObject(cellObjectType, cellModeID, rowHeaderHashKey, cellPropertyId);

			if (anObject != null)
			{
					IPropertyValue iPropValue = anObject as IPropertyValue;
					if (!iPropValue.GetEditableState()) e.Cancel = true;
	
			}
			else
			{
				e.Cancel = true;
			}
        }

        /// <summary>
        /// A left click on the property-name or UOM header (row 1, column 1 or 2) sorts the rows
        /// and re-renders the values in the new order. It then rebuilds the hidden-row list from
        /// each row's IsVisible flag. LoadPanel relies on this handler to fill a new grid by
        /// raising a click on column 1.
        /// </summary>
        private void gridControlInstance_CellClick(object sender, GridCellClickEventArgs e)
        {
            if (e.MouseEventArgs.Button == MouseButtons.Left && e.RowIndex == COMPONENT_ROW
                && (e.ColIndex == 1 || e.ColIndex == 2))
            {
                GridControl gridControlInstance = sender as GridControl;
                gridControlInstance.ResetVolatileData();
                gridControlInstance.BeginUpdate();
                System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
                System.Windows.Forms.Cursor.Show();

                if (GridManagerHash[gridControlInstance] != null)
                {
                    GridControlManager gridControlManager = GridManagerHash[gridControlInstance] as GridControlManager;
                    SortCol(e.ColIndex,  gridControlInstance,  gridControlManager);
                    this.InitializePropertyValues(gridControlInstance, gridControlManager);
                    ArrayList sortManagerList = gridControlManager.SortManagerList;
                    // Hidden rows are cleared and re-added by list index, because sorting moves
                    // properties to new rows; an invisible property at list index 4 hides row 7.
                    gridControlInstance.RowHiddenEntries.Clear();
                    for (int nRow = 0; nRow < sortManagerList.Count; nRow++)
                    {
                        IOSortManager iObj = sortManagerList[nRow] as IOSortManager;
                        if (!iObj.IsVisible)
                        {
                            gridControlInstance.RowHiddenEntries.Add(new GridRowHidden(nRow + DATA_ROW_START));
                        }
                    }
                }
                gridControlInstance.EndUpdate();
                System.Windows.Forms.Cursor.Hide();
            }
        }

        /// <summary>
        /// Called when a bound value pushes into its cell. The text is recomputed from the value
        /// object, converted into the row's UI UOM and formatted, then the tip and colors are
        /// refreshed. The target is treated as a GridStyleInfo, and its grid is found through the
        /// cell's active view.
        /// </summary>
        void bindingManager_BindingCalled(object source, object target)
        {
            object observable = source;
            object dataObject = target;
            GridStyleInfo boundCell = target as GridStyleInfo;
            GridControl dataObjectParentCtl = (GridControl)boundCell.GetActiveGridView();
            int iRow = boundCell.CellIdentity.RowIndex;
            int iCol = boundCell.CellIdentity.ColIndex;

            if (GridManagerHash[dataObjectParentCtl] != null)
            {
                GridControlManager gridControlManager = GridManagerHash[dataObjectParentCtl] as GridControlManager;
                IOSortManager rData = new IOSortManager();
                ColHeaderCell cData = new ColHeaderCell();
                GetObjectData(gridControlManager, iRow, iCol, out cData, out rData);

                object anObject = BELLATORModel.GetPropertyObject(cData.ObjectType, rData.ID, cData.ID);

                string rowHeaderHashKey = rData.ID;
                string propertyUOM = rData.UIUOMId;
                Type cellObjectType = cData.ObjectType;
                string cellModeID = cData.ModeID;
                string cellPropertyId = cData.ID;
                object propertyValueObj = BELLATORModel.GetPropertyValueObject(cellObjectType, cellModeID, rowHeaderHashKey, cellPropertyId);
                if (propertyValueObj != null)
                {
                    IPropertyValue iPropValue = propertyValueObj as IPropertyValue;
                    string PropValUOM = iPropValue.GetUOMID();
                    #region Text Property Value
                    string strPropValue = iPropValue.GetPropertyValue();
                    if (propertyUOM != null && propertyUOM.Trim() != "" && propertyUOM != PropValUOM)
                    {
                        strPropValue = iPropValue.GetPropertyValueForUOM(PropValUOM, propertyUOM, strPropValue);
                    }
                    string strDataType = iPropValue.GetDataType();
                    if (strDataType == null || strDataType.Trim() == "")
                    {
                        strPropValue = Utilities.FormatNumber(strPropValue,_bellatorApp);
                    }
                    boundCell.Text = strPropValue;
                    #endregion

                    SetCellToolTipText(iPropValue, boundCell, propertyUOM);
                    SetColor(iPropValue, dataObjectParentCtl.Model[iRow, iCol]);
                }
            }
        }

        /// <summary>
        /// Refuses moves that start at or land on header rows. Accepted moves are logged (from,
        /// count, target) into _gutil for saving. SortManagerList is reordered the same way, so
        /// list index and grid row stay matched.
        /// </summary>
        private void gridControlInstance_RowsMoving(object sender, GridRangeMovingEventArgs e)
        {
            GridControl gridControlInstance = (GridControl)sender;
            if (e.Target < DATA_ROW_START || e.From < DATA_ROW_START)
            {
                e.Cancel = true;
                return;
            }
            _gutil._arrGridRowMove[0].Add(e.From);
            _gutil._arrGridRowMove[1].Add(e.Count);
            _gutil._arrGridRowMove[2].Add(e.Target);
            if (GridManagerHash[gridControlInstance] != null)
            {
                GridControlManager gridManager = GridManagerHash[gridControlInstance] as GridControlManager;
                IOScreenUtilities.RowMovement(e.From, e.Target, e.Count, gridManager.SortManagerList, DATA_ROW_START);
            }
        }

        /// <summary>
        /// After a row move, the values are re-rendered at their new rows and any edit is ended.
        /// The sort marker on row 1 reverts to a plain header, because the manual order no longer
        /// follows a sort.
        /// </summary>
        private void gridControlInstance_RowsMoved(object sender, GridRangeMovedEventArgs e)
        {
            GridControl gridControlInstance = (GridControl)sender;
            if (GridManagerHash[gridControlInstance] != null)
            {
                GridControlManager gridManager = GridManagerHash[gridControlInstance] as GridControlManager;
                this.InitializePropertyValues(gridControlInstance, gridManager);
                if (gridControlInstance.CurrentCell.IsEditing) gridControlInstance.CurrentCell.EndEdit();
                for (int i = 1; i <= gridControlInstance.ColCount; i++)
                {
                    if (gridControlInstance[1, i].CellType == "ColumnHeaderCell")
                    {
                        gridControlInstance[1, i].CellType = "Header";
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the menu on each opening for the current cell. On the component row past column
        /// 1 it offers record and trend actions. On a value cell with a value object it offers a
        /// view-trend submenu with one entry per trend scheme key. Editable values also get seven
        /// override and trust items, Index 1 to 7, which ProcessMenuItems and overrideValue address
        /// by that Index.
        /// </summary>
        void contMenu_Popup(object sender, EventArgs e)
        {
            ContextMenu contMenu = sender as ContextMenu ;
            // Items are cleared first, so entries from the previous cell are never kept.
            contMenu.MenuItems.Clear();
            GridControl gridControlInstance = contMenu.SourceControl as GridControl;
            if (gridControlInstance == null) return;
            
			int iRow = gridControlInstance.CurrentCell.RowIndex;
            int iCol = gridControlInstance.CurrentCell.ColIndex;
            
			ColHeaderCell cData = new ColHeaderCell();
            IOSortManager rData = new IOSortManager();

            if (GridManagerHash[gridControlInstance] == null) return;
            GridControlManager gridControlManager = GridManagerHash[gridControlInstance] as GridControlManager;
			
			if(iRow == COMPONENT_ROW && iCol > PROPERTIES_COL)
			{
				//Record- Default Do not Track Context Menu
				MenuItem mItem1 = new MenuItem(Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_RECORDE_PROP_VALUE"), new EventHandler(this.recordValue));
				contMenu.MenuItems.Add(mItem1);
                //Trending
				MenuItem mItem2 = new MenuItem(Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_TREND_PROP_VALUE"),new EventHandler(this.trendValue));
				contMenu.MenuItems.Add(mItem2);
                
			}
			
			if (iRow >= DATA_ROW_START && iCol >= DATA_COL_START)
            {
				this.GetObjectData(gridControlManager, iRow, iCol, out cData, out rData);
				object propertyValueObj = BELLATORModel.GetPropertyValueObject(cData.ObjectType, cData.ModeID, rData.ID, cData.ID);
                if (propertyValueObj != null)
                {
					IProperty iProp = BELLATORModel.GetPropertyObject(cData.ObjectType, rData.ID, cData.ID) as IProperty; 
					IPropertyValue iPropValue = propertyValueObj as IPropertyValue;
                	
					MenuItem mItem = new MenuItem(Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_VIEW_TREND"));
				
					// Each submenu entry carries a scheme key as its text, and viewTrend reads the
					// key back from the clicked item.
					foreach(string mainTag in Valnoria.LightRidge.PEAdvisor.UserControls.UserControlTrendOptions.HtSchemes.Keys)
					{
						MenuItem subMenu = new MenuItem(mainTag, new EventHandler(this.viewTrend));
						mItem.MenuItems.Add(subMenu);					
					}

					// Index is set explicitly so each item's position matches the case numbers
					// that ProcessMenuItems and overrideValue switch on.
					mItem.Index = 0;
					contMenu.MenuItems.Add(mItem);
					if (!iPropValue.GetEditableState() )
					{
						ProcessMenuItems(iProp, iPropValue, contMenu);
					}
					else
					{
						mItem = new MenuItem(Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_OVERRIDE_VAL_OFF"), new EventHandler(this.overrideValue));
						mItem.Index = 1;
						contMenu.MenuItems.Add(mItem);
						mItem = new MenuItem(Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_UNCERTAIN_INPUT"), new EventHandler(this.overrideValue));
						mItem.Index = 2;
						contMenu.MenuItems.Add(mItem);
						mItem = new MenuItem(Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_TRUSTED_INPUT"), new EventHandler(this.overrideValue));
						mItem.Index = 3;
						contMenu.MenuItems.Add(mItem);
						mItem = new MenuItem(Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_TEMP_TRUSTER_INPUT"), new EventHandler(this.overrideValue));
						mItem.Index = 4;
						contMenu.MenuItems.Add(mItem);
						mItem = new MenuItem(Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_UNCERTAIN_OVERRIDE"), new EventHandler(this.overrideValue));
						mItem.Index = 5;
						contMenu.MenuItems.Add(mItem);
						mItem = new MenuItem(Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_TRUSTED_OVERRIDE"), new EventHandler(this.overrideValue));
						mItem.Index = 6;
						contMenu.MenuItems.Add(mItem);
						mItem = new MenuItem(Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_TEMP_TRUSTER_OVERRIDE"), new EventHandler(this.overrideValue));
						mItem.Index = 7;
						contMenu.MenuItems.Add(mItem);
						ProcessMenuItems( iProp, iPropValue, contMenu);
					}
				}
			}
		}

		/// <summary>
		/// Opens a trend for the current cell's property, using the clicked scheme key, the
		/// column's mode and the row's UI UOM. The grid is found through the submenu's parent menu.
		/// Nothing happens when the cell has no property object.
		/// </summary>
		public void viewTrend(object sender, EventArgs e)
		{
			MenuItem mitem = sender as MenuItem;
			string mainTag = mitem.Text;
			MenuItem parentmenu = (MenuItem)mitem.Parent;
			ContextMenu contMenu = parentmenu.GetContextMenu();
			GridControl gridControlInstance = contMenu.SourceControl as GridControl;
			if (GridManagerHash[gridControlInstance] == null) return;
			
			int iRow = gridControlInstance.CurrentCell.RowIndex;
			int iCol = gridControlInstance.CurrentCell.ColIndex;
			ColHeaderCell cData = new ColHeaderCell() ;
			IOSortManager rData = new IOSortManager() ;
			GridControlManager gridControlManager = GridManagerHash[gridControlInstance] as GridControlManager;
			this.GetObjectData(gridControlManager, iRow, iCol, out cData, out rData);

			IProperty iProp = BELLATORModel.GetPropertyObject(cData.ObjectType, rData.ID, cData.ID) as IProperty; 
			if(iProp != null)
			{
				_bellatorApp.LRRUIManagerObj.ShowTrend(mainTag,iProp,cData.ModeID,rData.UIUOMId);
			}
		}

		/// <summary>
		/// Applies the clicked override or trust item to the current cell's value. Item 1 switches
		/// the override off: mode "1" swaps bindings back, other modes remove cascaded bindings,
		/// and the value returns to its saved overridden value. Items 2 to 4 set trusted state "0",
		/// "1" or "2". Items 5 to 7 set confidence level "3", "1" or "2" with trusted state "-1".
		/// Menu state and colors are refreshed afterwards.
		/// </summary>
		public void overrideValue(object sender, EventArgs e)
		{
			MenuItem mitem = sender as MenuItem;
			ContextMenu contMenu = mitem.GetContextMenu();
			GridControl gridControlInstance = contMenu.SourceControl as GridControl;
			if(GridManagerHash[gridControlInstance] == null) return;
			int iRow = gridControlInstance.CurrentCell.RowIndex;
			int iCol = gridControlInstance.CurrentCell.ColIndex;
			ColHeaderCell cData = new ColHeaderCell() ;
			IOSortManager rData = new IOSortManager() ;
			GridControlManager gridControlManager = GridManagerHash[gridControlInstance] as GridControlManager;
			this.GetObjectData(gridControlManager, iRow, iCol, out cData, out rData);
			object iObj = BELLATORModel.GetPropertyValueObject(cData.ObjectType, cData.ModeID, rData.ID, cData.ID);
			if (iObj != null)
			{
				IPropertyValue iPropValue = iObj as IPropertyValue;
				IProperty iProp = null;
				switch(mitem.Index)
				{
					case 1:
						iPropValue.SetOverrideState(false);
						if(cData.ModeID == "1")
						{
							_bellatorApp.SwapBindings(iObj, false);
							iPropValue.SetPropertyValue(iPropValue.GetActualOverridedValue());
						}
						else
						{
							_bellatorApp.RemoveCascadedBindings(iObj, cData.ObjectType, rData.ID, cData.ID, false);
							iPropValue.SetPropertyValue(iPropValue.GetActualOverridedValue());
						}

						object anObject = BELLATORModel.GetPropertyObject(cData.ObjectType, rData.ID, cData.ID);
						if (anObject != null)
						{
							iProp = anObject as IProperty; 
							string propertyID = iProp.GetID();
							// With the override now off, PopulateOverrides removes the stored
							// override for this property and mode.
							this.PopulateOverrides(iPropValue, propertyID, cData.ID, cData.ModeID, iPropValue.GetUOMID());
						}
						SetCellToolTipText(iPropValue, gridControlInstance.Model[iRow, iCol], rData.UIUOMId);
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
				this.ProcessMenuItems( iProp, iPropValue, contMenu);
				SetColor(iPropValue, gridControlInstance.Model[iRow, iCol]);
			}
		}
		

		#region Context Menu Events

        /// <summary>
        /// Opens a fresh recorded-components window for the grid's site components. For each site
        /// component found in the data columns, every row's master property is resolved to that
        /// component's site property. Properties are de-duplicated by PropertyID, and those with a
        /// null PropertyID are always added.
        /// </summary>
        public void recordValue(object sender, EventArgs e)
        {
			rsComponents = new ResultComponentsWindow(false);
			isRecordEventSet = false;
			MenuItem mitem = sender as MenuItem;
			// The item's parent is the context menu opened on the grid, and its SourceControl
			// gives the grid.
			GridControl gridControlInstance = mitem.Parent.GetContextMenu().SourceControl as GridControl;
			
			if(GridManagerHash[gridControlInstance] == null) return;
			
			int iRow = gridControlInstance.CurrentCell.RowIndex;
			int iCol = gridControlInstance.CurrentCell.ColIndex;

			GridControlManager gridControlManager = GridManagerHash[gridControlInstance] as GridControlManager;
			ArrayList colHeaderCellList = gridControlManager.ColHeaderCellList;
			BELLATORSiteComponents siteCollection = new BELLATORSiteComponents();
			int noOfCols = gridControlInstance.ColCount;
			// Columns 3 to ColCount inclusive match list indexes 0 to ColCount - 3; each column's
			// ID is a component ID.
			for (int iCol2 = DATA_COL_START; iCol2 <= noOfCols; iCol2++)
			{
				ColHeaderCell cell = ((ColHeaderCell)colHeaderCellList[iCol2 - DATA_COL_START]);
				Type cellObjectType = cell.ObjectType;
				string cellPropertyId = cell.ID;
				object anObject = BELLATORModel.GetComponentObject(cellObjectType, cellPropertyId);
				if (anObject != null)
				{
					// Only objects of exactly type BELLATORSiteComponent are kept. Contains stops
					// a component shown in several mode columns from being added more than once.
					if (!siteCollection.Contains(anObject) && anObject.GetType() == typeof(BELLATORSiteComponent))
					{
						siteCollection.Add(anObject);
					}
				}
			}
			
			ArrayList sortManagerList = gridControlManager.SortManagerList;
			BELLATORSiteComponentProperties allPropCollection = new BELLATORSiteComponentProperties();
			ArrayList propAddressList = new ArrayList();
			int noOfRows = gridControlInstance.RowCount;

			foreach (BELLATORSiteComponent nextComponent in siteCollection)
			{
				// Rows 3 to RowCount inclusive cover one list entry per property row.
				for (int iRow2 = DATA_ROW_START; iRow2 <= noOfRows; iRow2++)
				{
					IOSortManager mgr = ((IOSortManager)sortManagerList[iRow2 - DATA_ROW_START]);
					Type cellType = mgr.ObjectType;
					string mastPropertyId = mgr.ID;
					BELLATORSiteComponentProperty iProp = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromMasterPropertyID(nextComponent.SiteComponentID, mastPropertyId);
					if (iProp != null)
					{
						if (iProp.PropertyID != null)
						{
							if (!propAddressList.Contains(iProp.PropertyID))
							{
								propAddressList.Add(iProp.PropertyID);
								allPropCollection.Add(iProp);
							}
						}
						else
						{
							allPropCollection.Add(iProp);
						}
					}
				}
			}
			rsComponents.PropertyCollection = allPropCollection;
			rsComponents.SiteComponents = siteCollection;
			rsComponents.Text = "Recorded Components Window :";
			// The window was just created and the flag reset above, so this subscription happens
			// for every new window.
			if(!isRecordEventSet)
			{
				rsComponents.RecordedProperties += new ResultComponentsWindow.SelectedPropertiesChanged(rsComponents_RecordedProperties);
				isRecordEventSet = true ;
			}
			rsComponents.BindGrid();
			rsComponents.TopMost = false;
			rsComponents.Owner = _bellatorApp.MainFrame;
			// Shown modeless and owned by the main frame, so it stays above the main frame without
			// blocking input to the grid.
			rsComponents.Show();
		}

        /// <summary>
        /// Trend counterpart of recordValue. It collects site components and properties the same
        /// way, but creates the window with true, titles it for trending, and handles its selection
        /// with rsComponents_TrendedProperties.
        /// </summary>
        public void trendValue(object sender, EventArgs e)
		{
			rsComponentsTrend = new ResultComponentsWindow(true);
			isTrendEventSet = false;
            MenuItem mitem = sender as MenuItem;
            GridControl gridControlInstance = mitem.Parent.GetContextMenu().SourceControl as GridControl ;
			
			if(GridManagerHash[gridControlInstance] == null) return;
			
			int iRow = gridControlInstance.CurrentCell.RowIndex;
			int iCol = gridControlInstance.CurrentCell.ColIndex;

			GridControlManager gridControlManager = GridManagerHash[gridControlInstance] as GridControlManager;
			ArrayList colHeaderCellList = gridControlManager.ColHeaderCellList;
			BELLATORSiteComponents siteCollection = new BELLATORSiteComponents();
			int noOfCols = gridControlInstance.ColCount;
			for (int iCol2 = DATA_COL_START; iCol2 <= noOfCols; iCol2++)
			{
				ColHeaderCell cell = ((ColHeaderCell)colHeaderCellList[iCol2 - DATA_COL_START]);
				Type cellObjectType = cell.ObjectType;
				string cellPropertyId = cell.ID;
				object anObject = BELLATORModel.GetComponentObject(cellObjectType, cellPropertyId);
				if (anObject != null)
				{
					if (!siteCollection.Contains(anObject) && anObject.GetType() == typeof(BELLATORSiteComponent))
					{
						siteCollection.Add(anObject);
					}
				}
			}
			ArrayList sortManagerList = gridControlManager.SortManagerList;
			BELLATORSiteComponentProperties allPropCollection = new BELLATORSiteComponentProperties();
			ArrayList propAddressList = new ArrayList();
			int noOfRows = gridControlInstance.RowCount;
			foreach (BELLATORSiteComponent nextComponent in siteCollection)
			{
				for (int iRow2 = DATA_ROW_START; iRow2 <= noOfRows; iRow2++)
				{
					IOSortManager mgr = ((IOSortManager)sortManagerList[iRow2 - DATA_ROW_START]);
					Type cellType = mgr.ObjectType;
					string mastPropertyId = mgr.ID;
					BELLATORSiteComponentProperty iProp = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromMasterPropertyID(nextComponent.SiteComponentID, mastPropertyId);
					if (iProp != null)
					{
						if (iProp.PropertyID != null)
						{
							if (!propAddressList.Contains(iProp.PropertyID))
							{
								propAddressList.Add(iProp.PropertyID);
								allPropCollection.Add(iProp);
							}
						}
						else
						{
							allPropCollection.Add(iProp);
						}
					}
				}
			}
			rsComponentsTrend.PropertyCollection = allPropCollection;
			rsComponentsTrend.SiteComponents = siteCollection;
			rsComponentsTrend.Text = "Trended Components Window :";
			if(!isTrendEventSet)
			{
				// The trend window raises the same RecordedProperties event; subscribing the trend
				// handler to it is what makes a selection set trended flags.
				rsComponentsTrend.RecordedProperties += new ResultComponentsWindow.SelectedPropertiesChanged(rsComponents_TrendedProperties);
				isTrendEventSet = true;
			}
			rsComponentsTrend.BindGrid();
			rsComponentsTrend.TopMost = false;
			rsComponentsTrend.Owner = _bellatorApp.MainFrame;
			rsComponentsTrend.Show();
		}
		#endregion			
		#region Column Movement Event

        /// <summary>
        /// Refuses moves from or onto the name and UOM columns. Accepted moves are logged into
        /// _gutil, and ColHeaderCellList is reordered the same way, so column metadata keeps
        /// matching the grid.
        /// </summary>
        private void gridControlInstance_ColsMoving(object sender, GridRangeMovingEventArgs e)
        {
            GridControl gridControlInstance = (GridControl)sender;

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
                IOScreenUtilities.ColMovement(e.From, e.Target, e.Count,gridControlManager.ColHeaderCellList, DATA_COL_START);
            }
        }

        /// <summary>
        /// Re-renders values at their new positions, then logs the same move into _gridPersistance,
        /// the helper LoadPanel uses to apply saved layouts.
        /// </summary>
        private void gridControlInstance_ColsMoved(object sender, GridRangeMovedEventArgs e)
        {
            GridControl gridControlInstance = (GridControl)sender;
            if (GridManagerHash[gridControlInstance] != null)
            {
                GridControlManager gridControlManager = GridManagerHash[gridControlInstance] as GridControlManager;
                InitializePropertyValues(gridControlInstance, gridControlManager);
            }
            _gridPersistance._arrGridColMove[0].Add(e.From);
            _gridPersistance._arrGridColMove[1].Add(e.Count);
            _gridPersistance._arrGridColMove[2].Add(e.Target);
        }

		#endregion
		#region Communication Events

		/// <summary>
		/// Copies a changed data-confidence level into the override record that matches the value's
		/// concrete type: aggregate, grouped aggregate, group, or otherwise the plain Overrides
		/// list. It then updates the overrides window for that record and refreshes that kind of
		/// override points, even when no record is found.
		/// </summary>
		void iPropValue_DataConfidenceValueChanged(object sender, EventArgs e)
		{
			IPropertyValue iPropValue = sender as IPropertyValue;
			string modeId = iPropValue.GetModeID();
			string propertyID = iPropValue.GetPropertyID();
			if(iPropValue.GetType() == typeof(BELLATORAggregatePropertyValue))
			{
				BELLATORAggregateOverride bellatorOverride = BELLATORModel.ChildModel.AggregateOverrides.GetOverrideObjectByAggPropertyAndModeID(propertyID, modeId);
				if(bellatorOverride != null) 
				{
					bellatorOverride.DataConfidenceLevelID = iPropValue.GetDataConfidenceLevelID();
                    _bellatorApp.OverridesWindow.SetDataConfidanceLevel(bellatorOverride.ID);
				}
				_bellatorApp.UpdateAggregateOverridePoints();
			}
			else if(iPropValue.GetType() == typeof(BELLATORAggregateGroupedPropertyValue))
			{
				BELLATORAggGroupOverride bellatorOverride = BELLATORModel.ChildModel.GroupAggOverrides.GetOverrideObjectByAggPropertyAndModeID(propertyID, modeId);
				if(bellatorOverride != null) 
				{	
					bellatorOverride.DataConfidenceLevelID = iPropValue.GetDataConfidenceLevelID();
				    _bellatorApp.OverridesWindow.SetDataConfidanceLevel(bellatorOverride.ID);
				}
				_bellatorApp.UpdataGrpAggOverridePoints();
			}
			else if(iPropValue.GetType() == typeof(BELLATORSiteComponentGroupPropertyValue))
			{
				BELLATORGroupOverride bellatorOverride = BELLATORModel.ChildModel.GroupOverrides.GetOverrideObjectByValueID(propertyID);
				if(bellatorOverride != null) 
				{
					bellatorOverride.DataConfidenceLevelID = iPropValue.GetDataConfidenceLevelID();
				    _bellatorApp.OverridesWindow.SetDataConfidanceLevel(bellatorOverride.ID);
				}
				_bellatorApp.UpdateGrpOverridePoints();
			}
            else
            {
                BELLATOROverride bellatorOverride = BELLATORModel.ChildModel.Overrides.GetOverrideObjectByPropertyAndModeID(propertyID, modeId);
                if (bellatorOverride != null)
                {
                    bellatorOverride.DataConfidenceLevelID = iPropValue.GetDataConfidenceLevelID();
                    _bellatorApp.OverridesWindow.SetDataConfidanceLevel(bellatorOverride.ID);
                }
                _bellatorApp.UpdateOverridePoints();
            }
		}

		/// <summary>
		/// Finds the grid that owns the manager raising the event by scanning GridManagerHash, then
		/// copies the value's fore color onto the reported cell. It stops at the first match.
		/// </summary>
		private void gridManager_ForeColorChanged(object sender, ColorEventArgs e)
		{
			GridControlManager gcm = sender as GridControlManager;
			IDictionaryEnumerator iE = this.GridManagerHash.GetEnumerator();
			while(iE.MoveNext())
			{
				GridControlManager temp = iE.Value as GridControlManager;
				if(temp == gcm)
				{
					GridControl gc = iE.Key as GridControl ;
					IPropertyValue iPropVal = e.PropValueObj as IPropertyValue;
					gc.Model[e.Row, e.Col].TextColor = iPropVal.GetForeColor();
					return;				
				}
			}
			
		}

		/// <summary>
		/// Uses the same lookup as the fore color handler and applies the value's back color.
		/// </summary>
		private void gridManager_BackColorChanged(object sender, ColorEventArgs e)
		{
			GridControlManager gcm = sender as GridControlManager;
			IDictionaryEnumerator iE = this.GridManagerHash.GetEnumerator();
			while(iE.MoveNext())
			{
				GridControlManager temp = iE.Value as GridControlManager;
				if(temp == gcm)
				{
					GridControl gc = iE.Key as GridControl ;
					IPropertyValue iPropVal = e.PropValueObj as IPropertyValue;
					gc.Model[e.Row, e.Col].BackColor = iPropVal.GetBackColor();
					return;				
				}	
			}
			
		}

        #endregion

        /// <summary>
        /// Cancels a resize that IOScreenUtilities judges to start at a hidden column, so hidden
        /// columns cannot be dragged open.
        /// </summary>
        private void gridControlInstance_ResizingColumns(object sender, Syncfusion.Windows.Forms.Grid.GridResizingColumnsEventArgs e)
        {
            GridControl gridControlInstance = (GridControl)sender;
            if (IOScreenUtilities.StopResizeHiddenColumns(gridControlInstance, e.Columns.Left)) e.Cancel = true;
        }

        /// <summary>
        /// Delete outside an edit clears every value in the active selected range after a Yes/No
        /// prompt. If any cell in the range holds a value that is not editable, nothing is cleared
        /// and the key is marked handled; cells without a value object do not block. Each cleared
        /// cell goes through cascadeChangesToPropValues, and exceptions are logged.
        /// </summary>
        private void gridControlInstance_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
			 try
            {
                bool bProceed = true;
                GridControl gridControlInstance = sender as GridControl;
                if (e.KeyCode == System.Windows.Forms.Keys.Delete && gridControlInstance.CurrentCell.IsEditing == false)
                {
                    GridRangeInfoList rangeCollection = new GridRangeInfoList();
                    gridControlInstance.Selections.GetSelectedRanges(out rangeCollection, true);
                    // Only the active range is used. For rows 3 to 4 and columns 3 to 5, the check
                    // and the clear each visit six cells.
                    int iRowStart = rangeCollection.ActiveRange.Top;
                    int iRowEnd = rangeCollection.ActiveRange.Bottom;
                    int iColEnd = rangeCollection.ActiveRange.Right;
                    int iColStart = rangeCollection.ActiveRange.Left;

					
					GridControlManager gridControlManager = GridManagerHash[gridControlInstance] as GridControlManager;
					ArrayList sortManagerList = gridControlManager.SortManagerList;
					ArrayList colHeaderCellList = gridControlManager.ColHeaderCellList;

					if(GridManagerHash[gridControlInstance] == null)
					{
						e.Handled = true; 
						return;
					}
                    for (int iRow = iRowStart; iRow <= iRowEnd; iRow++)
                    {
                        for (int iCol = iColStart; iCol <= iColEnd; iCol++)
                        {
                            IOSortManager mgr = ((IOSortManager)sortManagerList[iRow - DATA_ROW_START]);
                            string rowHeaderHashKey = mgr.ID;
                            ColHeaderCell cell = ((ColHeaderCell)colHeaderCellList[iCol - DATA_COL_START]);
                            Type cellObjectType = cell.ObjectType;
                            string cellModeID = cell.ModeID;
                            string cellPropertyId = cell.ID;
                            object anObject = BELLATORModel.GetPropertyValueObject(cellObjectType, cellModeID, rowHeaderHashKey, cellPropertyId);

                            if (anObject != null)
                            {
                                IPropertyValue iPropValue = anObject as IPropertyValue;
                                if (!iPropValue.GetEditableState())
                                {
                                    bProceed = false;
                                    e.Handled = true;
                                    // break leaves only the column loop, but bProceed is already
                                    // false, so no cell is cleared.
                                    break;
                                }
                            }
                        }
                    }

                    if (bProceed)
                    {
                        // The prompt appears only when every value in the range is editable.
                        // Answering No marks the key handled and leaves the values.
                        System.Windows.Forms.DialogResult dr = Valnoria.Utils.MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_DELETE_VALUE", "SID_LABEL", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        if (dr == System.Windows.Forms.DialogResult.No)
                        {
                            e.Handled = true;
                        }
                        else
                        {
                           for (int iRow = iRowStart; iRow <= iRowEnd; iRow++)
                            {
                                for (int iCol = iColStart; iCol <= iColEnd; iCol++)
                                {
                                    this.cascadeChangesToPropValues(gridControlInstance, gridControlManager, iRow, iCol);
                                }
                            }
                        }
                    }
                    
                }
            }
            catch (Exception exception)
            {
                Valnoria.Utils.MessageLogger.Logger.LogMessage(typeof(IOScreenUtilities), exception.Message, Valnoria.Utils.MessageLogger.Logger.Level.CRITICALCATASTROPHIC);
            }
        }

        /// <summary>
        /// Blocks Delete, Backspace and Ctrl+V in the header rows and in the name and UOM columns.
        /// The check uses the current row and the left edge of the active range.
        /// </summary>
        private void gridControlInstance_CurrentCellKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            GridControl gridControlInstance = sender as GridControl;
            int iRow = gridControlInstance.CurrentCell.RowIndex;
            GridRangeInfoList rangeCollection = new GridRangeInfoList();
            gridControlInstance.Selections.GetSelectedRanges(out rangeCollection, true);
            int iCol = rangeCollection.ActiveRange.Left;
            if ((iRow < 3 || iCol < 3) && (e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back || (e.Control && e.KeyCode == Keys.V)))
            {
                e.Handled = true;
            }
        }

        private void gridControlInstance_CurrentCellKeyPress(object sender, KeyPressEventArgs e)
        {
            IOScreenUtilities.HandleUOMEditingKeyPress(sender, e, UOM_COL, false);
        }

        private void RunControllerObj_RunCycleCompleted(object sender, EventArgs e)
        {
           
        }

		/// <summary>
		/// Fires when the style of a bound mode "0" cell changes. The cell's text is copied to
		/// every other column in the row whose property object has the same property ID, so a
		/// shared value reads the same across mode columns.
		/// </summary>
		private void gsInfo_Changed(object sender, Syncfusion.Styles.StyleChangedEventArgs e)
		{
			GridStyleInfo gsInfo = sender as GridStyleInfo;
			string cellText = gsInfo.Text;
			GridControl dataObjectParentCtl = gsInfo.GetActiveGridView() as GridControl;
			int iRow = gsInfo.CellIdentity.RowIndex;
			int iCol = gsInfo.CellIdentity.ColIndex;

			if (GridManagerHash[dataObjectParentCtl] != null)
			{
				GridControlManager gridControlManager = GridManagerHash[dataObjectParentCtl] as GridControlManager;
				IOSortManager rData = new IOSortManager() ;
				ColHeaderCell cData = new ColHeaderCell();
				GetObjectData(gridControlManager, iRow, iCol ,out cData, out rData);
				object anObject = BELLATORModel.GetPropertyObject(cData.ObjectType, rData.ID, cData.ID);
				if (anObject != null)
				{
					IProperty bellatorProp = anObject as IProperty;
					string propertyID = bellatorProp.GetID();
					// Data columns are scanned from 3, and the changed column itself is skipped.
					for(int col=3;col<dataObjectParentCtl.ColCount;col++)
					{
						IOSortManager rData2 = new IOSortManager() ;
						ColHeaderCell cData2 = new ColHeaderCell();
						GetObjectData(gridControlManager, iRow, col ,out cData2, out rData2);
						object anObject2 = BELLATORModel.GetPropertyObject(cData2.ObjectType, rData2.ID, cData2.ID);
						if (anObject2 != null)
						{
							IProperty bellatorProp2 = anObject2 as IProperty;
							string propertyID2 = bellatorProp2.GetID();
							if ( propertyID2 == propertyID && col != iCol )
							{
								dataObjectParentCtl.Model[iRow,col].Text = cellText;
							}
						}
					}
				}
            }
		}

		/// <summary>
		/// Draws the manager's caption across row 0 in the Column Header base style's font and text
		/// color.
		/// </summary>
		private void gridControlInstance_Paint(object sender, PaintEventArgs e)
		{
			GridControl gridControlInstance = (GridControl)sender;
			if (GridManagerHash[gridControlInstance] != null)
			{
				GridControlManager gridManager = GridManagerHash[gridControlInstance] as GridControlManager;
				GridStyleInfo gsInfo = gridControlInstance.BaseStylesMap["Column Header"].StyleInfo;
				
				int iTopPos = gridControlInstance.RowIndexToVScrollPixelPos(0);
				int iLeftPos = gridControlInstance.ColIndexToHScrollPixelPos(0);
				
				int iHeight = gridControlInstance.RowHeights.GetSize(0);
				
				StringFormat sf = new StringFormat();
				sf.Alignment = StringAlignment.Near;
				sf.LineAlignment = StringAlignment.Center;
				
				Graphics g = e.Graphics;
				int iWidth = gridControlInstance.Width ;
				g.DrawString(gridManager.HeaderText, gsInfo.GdipFont, new SolidBrush(gsInfo.TextColor), new RectangleF(iTopPos, iLeftPos, iWidth, iHeight), sf);
				
			}
		}

		/// <summary>
		/// Re-renders and rebinds every grid after the application reconnects, fetching fresh value
		/// objects from the model through InitializePropertyValues.
		/// </summary>
		private void _bellatorApp_ReconnectCompleted(object sender, System.EventArgs e)
		{
			IDictionaryEnumerator iDE = this.GridManagerHash.GetEnumerator();
			while(iDE.MoveNext())
			{
				GridControl gc = (GridControl)iDE.Key;
				GridControlManager gcm =(GridControlManager)iDE.Value;
				this.InitializePropertyValues(gc,gcm);
			}
		}

        /// <summary>
        /// Replaces the grid's own paste with one that writes values into the model. Clipboard text
        /// is split into rows on CRLF and into columns on tabs, then laid over each selected range
        /// from its top-left corner. Header cells, and missing or non-editable values, each consume
        /// a clipboard value, while columns whose mode is out of the view selection consume none.
        /// Each accepted value is committed through changePropertyValue.
        /// </summary>
        private void Model_ClipboardPaste(object sender, Syncfusion.Windows.Forms.Grid.GridCutPasteEventArgs e)
        {
            GridModel dataModel = sender as GridModel;
			dataModel.CurrentCellInfo.GridView.CurrentCell.EndEdit();
            GridControl gridControlInstance = dataModel.CurrentCellInfo.GridView as GridControl;
			if(GridManagerHash[gridControlInstance] == null)return;
			GridControlManager gridControlManager = GridManagerHash[gridControlInstance] as GridControlManager;

            #region Paste
            IDataObject iData = Clipboard.GetDataObject();
            if (iData.GetDataPresent(typeof(string)))
            {
                string clStr = (string)iData.GetData(typeof(string));
                string stringData = clStr;
                // Rows are split only on CRLF. A trailing line break gives a final empty row,
                // which pastes as an empty value if the selection reaches that far.
                string[] strRows = stringData.Split(new string[] { "\r\n" }, StringSplitOptions.None);
                GridRangeInfoList rangeCollection = new GridRangeInfoList();
                if (gridControlInstance.Selections.GetSelectedRanges(out rangeCollection, true))
                {
                    foreach (GridRangeInfo rangeInfoItem in rangeCollection)
                    {
                        int iRowOffset = 0;
                        for (int iRow1 = rangeInfoItem.Top; iRow1 <= rangeInfoItem.Bottom; iRow1++)
                        {
                            // Selection rows beyond the clipboard rows, and columns beyond a row's
                            // values, are left unchanged.
                            if (iRowOffset < strRows.Length)
                            {
                                string rowStr = strRows[iRowOffset++];
                                int iColOffset = 0;
                                string[] strCols = rowStr.Split('\t');
                                for (int jCol1 = rangeInfoItem.Left; jCol1 <= rangeInfoItem.Right; jCol1++)
                                {
                                    if (iColOffset < strCols.Length)
                                    {
                                        string cellStr = strCols[iColOffset++];
										if(iRow1 < DATA_ROW_START || jCol1 < DATA_COL_START)
										{
											continue;
										}

                                        ArrayList sortManagerList = gridControlManager.SortManagerList;
                                        ArrayList colHeaderCellList = gridControlManager.ColHeaderCellList;
                                        IOSortManager mgr = ((IOSortManager)sortManagerList[iRow1 - DATA_ROW_START]);
                                        string rowHeaderHashKey = mgr.ID;
                                        ColHeaderCell cell = ((ColHeaderCell)colHeaderCellList[jCol1 - DATA_COL_START]);
                                        Type cellObjectType = cell.ObjectType;
                                        string cellPropertyId = cell.ID;
                                        string cellModeID = cell.ModeID;
                            			// The mode is looked up for every pasted cell to learn
                            			// whether its column is in the view selection.
                            			BELLATORMode mode =  BELLATORModel.Modes.GetModeByID(cellModeID);

										//If the mode is not in the view selection, the same pasted value is kept for the next column

											if(!mode.ViewSelection)
                                        	{
												// Example: a selection of columns 3 to 5 and a
												// clipboard row with a and b, where column 4's mode
												// is out of view. Column 3 gets a, column 4 steps
												// the offset back, and column 5 gets b.
												iColOffset--;
											}
											else
											{
												object anObject = BELLATORModel.GetPropertyValueObject(cellObjectType, cellModeID, rowHeaderHashKey, cellPropertyId);

												if (anObject != null)
												{

													IPropertyValue iPropValue = anObject as IPropertyValue;
													// The offset has already advanced, so a non-editable
													// or missing value uses up its clipboard entry.
													if (!iPropValue.GetEditableState())
													{
														continue;
													}

												}
												else
												{
													continue;
												}

												gridControlInstance[iRow1, jCol1].Text = cellStr;
												// The text is written first and then committed. If
												// validation fails, changePropertyValue shows a
												// warning, and the pasted text stays in the cell
												// while the model keeps its old value.
												this.changePropertyValue(gridControlInstance, gridControlManager, iRow1, jCol1, cellStr);
											}
                                    }
                                }
                            }
                        }
                    }
                    // Marked handled only when a selection exists, which suppresses the grid's own
                    // paste in that case.
                    e.Result = true;
                    e.Handled = true;
                }
            }
        }
            #endregion

		/// <summary>
		/// Applies the window's recorded selection. On each selected site component, properties
		/// whose master ID is selected are set recorded and those listed as unselected are cleared;
		/// the rest are untouched.
		/// </summary>
		private void rsComponents_RecordedProperties(RecordingEventArgs e)
		{
			for(int i=0; i < e.SelectedSiteComponents.Count; i++)
			{				
				IComponent comp = e.SelectedSiteComponents[i] as IComponent;
				CustomCollection allProperties = comp.GetProperties();
				IEnumerator iEProperties = allProperties.GetEnumerator();
				BELLATORSiteComponentProperties tempCollection = new  BELLATORSiteComponentProperties();
				while(iEProperties.MoveNext())
				{
					IProperty iProp = iEProperties.Current as IProperty;
					string mastPropertyId =  iProp.GetMasterPropertyID();
					if (e.SelectedProperties.Contains(mastPropertyId))
					{							
						iProp.SetRecorded(true);
						tempCollection.Add(iProp);
					}
					else if (e.UnSelectedSiteProperties.Contains(mastPropertyId))
					{
						iProp.SetRecorded(false);
						tempCollection.Add(iProp);
					}
				}
				// One batch update per selected component, holding only the properties whose flag
				// was set or cleared.
				_bellatorApp.DBManagerObj.ExecuteBatchUpdate(tempCollection)	;	
			}
		}

		/// <summary>
		/// Trended counterpart of rsComponents_RecordedProperties, setting and clearing the trended
		/// flag instead of the recorded one.
		/// </summary>
		private void rsComponents_TrendedProperties(RecordingEventArgs e)
		{
			for(int i=0; i < e.SelectedSiteComponents.Count; i++)
			{				
				IComponent comp = e.SelectedSiteComponents[i] as IComponent;
				CustomCollection allProperties = comp.GetProperties();
				IEnumerator iEProperties = allProperties.GetEnumerator();
				BELLATORSiteComponentProperties tempCollection = new  BELLATORSiteComponentProperties();
				while(iEProperties.MoveNext())
				{
					IProperty iProp = iEProperties.Current as IProperty;
					string mastPropertyId =  iProp.GetMasterPropertyID();
					if (e.SelectedProperties.Contains(mastPropertyId))
					{							
						iProp.SetTrended(true);
						tempCollection.Add(iProp);
					}
					else if (e.UnSelectedSiteProperties.Contains(mastPropertyId))
					{
						iProp.SetTrended(false);
						tempCollection.Add(iProp);
					}
				}
				_bellatorApp.DBManagerObj.ExecuteBatchUpdate(tempCollection);		
			}
		}

		/// <summary>
		/// Updates one cell's tip after a recorded flag changes, unless tips are switched off. The
		/// recorded state comes from the event and the trended state from the value; both give the
		/// combined text, one alone its own text, and neither clears the tip.
		/// </summary>
		private void gridManager_IsTrackChanged(object sender, ColorEventArgs e)
		{
			if (!_recTrendDisplayFlag) return;
			GridControlManager gcm = sender as GridControlManager;
			IDictionaryEnumerator iE = this.GridManagerHash.GetEnumerator();
			while(iE.MoveNext())
			{
				GridControlManager temp = iE.Value as GridControlManager;
				if(temp == gcm)
				{
					GridControl gc = iE.Key as GridControl ;
					IPropertyValue iPropVal = e.PropValueObj as IPropertyValue;
					_style = new GridExcelTipStyleProperties(gc[e.Row, e.Col]);
					if (e.IsRecordedValue && iPropVal.GetIsTrended())
					{
                        _style.ExcelTipText = Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_RECORDED_AND_TRENDED");
					}
					else if (iPropVal.GetIsTrended())
					{
                        _style.ExcelTipText = Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_TRENDED");
					}
					else if (e.IsRecordedValue)
					{
                        _style.ExcelTipText = Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_RECORDED");
					}
					else
					{
						_style.ResetExcelTipText();
					}
					return;				
				}	
			}	
		}

		/// <summary>
		/// Mirror of gridManager_IsTrackChanged, taking the trended state from the event and the
		/// recorded state from the value.
		/// </summary>
		private void gridManager_IsTrendedChanged(object sender, ColorEventArgs e)
		{
			if (!_recTrendDisplayFlag) return;
			GridControlManager gcm = sender as GridControlManager;
			IDictionaryEnumerator iE = this.GridManagerHash.GetEnumerator();
			while(iE.MoveNext())
			{
				GridControlManager temp = iE.Value as GridControlManager;
				if(temp == gcm)
				{
					GridControl gc = iE.Key as GridControl ;
					IPropertyValue iPropVal = e.PropValueObj as IPropertyValue;
					_style = new GridExcelTipStyleProperties(gc[e.Row, e.Col]);
					if (e.IsTrendedValue && iPropVal.GetIsRecorded())
					{
                        _style.ExcelTipText = Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_RECORDED_AND_TRENDED");
					}
					else if (e.IsTrendedValue)
					{
                        _style.ExcelTipText = Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_TRENDED");
					}
					else if (iPropVal.GetIsRecorded())
					{
                        _style.ExcelTipText = Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_RECORDED");
					}
					else
					{
						_style.ResetExcelTipText();
					}
					return;				
				}	
			}	
		}
		#endregion
	}
}
