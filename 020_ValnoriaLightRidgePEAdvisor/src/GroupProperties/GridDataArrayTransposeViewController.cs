using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Syncfusion.Windows.Forms.Grid;

using Valnoria.BusinessObjects;
using Valnoria.Globals.Enums;
using Valnoria.Utils.Validator;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects.Utilities;
using Valnoria.LightRidge.PEAdvisor.DataStore;
using Valnoria.LightRidge.PEAdvisor.GridUtilities;
using Valnoria.LightRidge.PEAdvisor.IOScreen;
using Valnoria.LightRidge.PEAdvisor.UserControls;

using HeaderDispatcher = Valnoria.Utils.HeaderDispatcher;
using MessageDispatcher = Valnoria.Utils.MessageDispatcher;
using MessageLogger = Valnoria.Utils.MessageLogger;
using IComponent = Valnoria.LightRidge.BusinessObjects.IComponent;

namespace Valnoria.LightRidge.PEAdvisor.GroupProperties
{

	/// <summary>
	/// Grid layout used throughout: row 0 carries the painted header text, row 1 the group-property
	/// names and sort headers, row 2 the mode names, rows 3 and up the data. Column 1 holds
	/// component names, column 2 the unit combo and columns 3 and up the values. Many methods use
	/// the literal 3 as the offset from a grid index to a header list index, so these constants and
	/// that literal must change together.
	/// </summary>
	public class GridDataArrayTransposeViewController : IGroupGridFactory
	{
		#region private const variables

		/// <summary>
		/// Row 1 doubles as the group-property caption row and the UOM caption row (UOM_ROW is also
		/// 1), which is why a left click on row 1 in column 1 or 2 sorts rather than edits.
		/// </summary>
		private const int PROPERTIES_COL = 1;
		private const int PROPERTIES_ROW = 1;
		/// <summary>
		/// Each group property gets one cell per project mode in this row, all under a covered
		/// range in row 1 that spans the same columns.
		/// </summary>
		private const int MODES_ROW = 2;
		private const int COMPONENT_ROW = 1;
		private const int COMPONENT_COL = 2;
		/// <summary>
		/// Paint draws the manager's header text across this row, and SelectionChanged treats a
		/// mouse drag that starts here in a data column as a request to select a whole mode block.
		/// </summary>
		private const int HEADER_ROW = 0;

		private const int MODE_SIZE = 100;
		private const int COL_SPAN = 5;

		/// <summary>
		/// Column 2 holds a combo of units for each data row; its row-1 caption is the sort target
		/// for ordering rows by unit name.
		/// </summary>
		private const int UOM_COL = 2;
		private const int UOM_ROW = 1;

		/// <summary>
		/// First data row and column; the header lists are indexed from here, so grid cell (3,3)
		/// maps to RowHeaderCellList[0] and ColHeaderCellList[0].
		/// </summary>
		private const int DATA_COL_START = 3;
		private const int DATA_ROW_START = 3;
		
		/// <summary>
		/// Rows 0-1 and columns 0-1 are frozen so the caption rows and the name column stay visible
		/// while the data scrolls.
		/// </summary>
		private const int FREEZE_ROW_START = 0;
		private const int FREEZE_ROW_END = 1;
		private const int FREEZE_COL_START = 0;
		private const int FREEZE_COL_END = 1;

		/// <summary>
		/// Number of slots SplitComponent reserves; it matches the two item types registered in
		/// _hashCollectionIndex by the constructor.
		/// </summary>
		private const int SUPPORTED_COLLECTION_COUNT = 2;

		#endregion

		#region private variables

		/// <summary>
		/// Application object read from AppDomain data in the constructor; it supplies the database
		/// manager, data store, main frame and the run and reconnect events used here.
		/// </summary>
		private BELLATORApp _bellatorApp;
		/// <summary>
		/// Panels built by LoadPanel, one per property type, in the order the types were
		/// enumerated; returned by GetPanelCollection and handed to the persistence helper for
		/// loading and saving layouts.
		/// </summary>
		private ArrayList _pnlCollection = new ArrayList();
		
		/// <summary>
		/// Maps each GridControl to its GridGroupPropertiesManager; event handlers look up the
		/// manager by their sender and several return early when the grid is not a key.
		/// </summary>
		private Hashtable _gridGroupPropsManagerHash = new Hashtable();
		/// <summary>
		/// Maps a collection's item type to its slot in SplitComponent's table: property types to
		/// 0, site components to 1. Its Count also sets the table's second dimension.
		/// </summary>
		private Hashtable _hashCollectionIndex = new Hashtable();

		/// <summary>
		/// Static, so one trend window and one record window are shared by every controller
		/// instance; each instance subscribes its own handler once, guarded by isTrendEventSet and
		/// isRecordEventSet.
		/// </summary>
		public static ResultComponentsWindowGroupProp rsComponentsTrend = new ResultComponentsWindowGroupProp();
		public static ResultComponentsWindowGroupProp rsComponentsRecord = new ResultComponentsWindowGroupProp();

		/// <summary>
		/// Query being viewed; LoadPanel reads its UserSettingsID to restore layout, and Save(name,
		/// ...) fills and commits it.
		/// </summary>
		private GroupSearchCriteria _searchCriteria = new GroupSearchCriteria();
		/// <summary>
		/// User-specific unit choices, loaded from the database at the start of LoadPanel, read by
		/// createHeaders to pick each row's unit, and updated and committed by Save().
		/// </summary>
		private BELLATORSearchCriteriaUserSpecificUIUOMs _searchCriteriaUserSpecficUIUOMs = new BELLATORSearchCriteriaUserSpecificUIUOMs();
		/// <summary>
		/// Persistence helper: RowsMoving and ColsMoving append moves to its lists, and it converts
		/// the grid layout to and from the user-settings bytes.
		/// </summary>
		private GridPersistanceUtil _gridPersistance = new GridPersistanceUtil();
		private ArrayList _unSelectedRecords = new ArrayList();

		/// <summary>
		/// Prevents adding the same handler to the shared static windows again each time the menu
		/// item is used.
		/// </summary>
		private bool isTrendEventSet = false;
		private bool isRecordEventSet = false;

		#endregion

		#region public GridDataArrayTransposeViewController()
		public GridDataArrayTransposeViewController()
		{
			// Registration order here fixes the slot indexes: property types land in slot 0 and
			// site components in slot 1 of SplitComponent's table.
			_bellatorApp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
			_hashCollectionIndex.Add(typeof(BELLATORPropertyType), 0);
			_hashCollectionIndex.Add(typeof(BELLATORSiteComponent), 1);
		}
		#endregion

		#region IGroupGridFactory Members

		#region public void LoadPanel()

		/// <summary>
		/// Builds one docked panel with a grid per property type, then restores saved layout.
		/// srchCriteriaUIUOMs, when not null, supplies the saved per-component unit records that
		/// createHeaders consults.
		/// </summary>
		public void LoadPanel(ArrayList custCollection, BELLATORSearchCriteriaItemGroupPropertiesUIUOMs srchCriteriaUIUOMs)
		{
			int rowCount = 0;
			int colCount = 0;
			// Returns a table where row i holds a property type in column 0 and the site
			// components filtered to that type in column 1; rowCount is the number of property
			// types.
			object[,] compCollection = SplitComponent(custCollection, out rowCount, out colCount);
			
			// Loaded before any grid is built because createHeaders looks up each row's saved unit
			// in this collection.
			_bellatorApp.DBManagerObj.PopulateCollection(_searchCriteriaUserSpecficUIUOMs);

			for (int iRow = 0; iRow < rowCount; iRow++)
			{
				// Column count is groups times modes plus 2, so with 4 group properties and 3
				// modes the grid gets 14 columns, data in 3..14.
				int gridColCount = GetGridColCount(compCollection, iRow, 1);
				int gridRowCount = GetGridRowCount(compCollection, iRow, 1);

				Syncfusion.Windows.Forms.Grid.GridControl gridControlInstance = new Syncfusion.Windows.Forms.Grid.GridControl();				
				// The grid fills its panel and the panel docks to the top, so successive
				// property-type panels stack vertically in the host.
				gridControlInstance.Dock = DockStyle.Fill;				
				Panel gridPanel = new Panel();
				gridPanel.Dock = DockStyle.Top;
				gridPanel.Controls.Add(gridControlInstance);				
				gridControlInstance.RowCount = gridRowCount;
				gridControlInstance.ColCount = gridColCount;
				PanelCollection.Add(gridPanel);

				// Events are wired before the headers are built, so handlers are in place when
				// createGrid and the synthetic click below run.
				registerGridEvents(gridControlInstance);				
				// Freezing happens after RowCount and ColCount are set so the frozen ranges fall
				// inside the grid.
				gridControlInstance.Rows.FreezeRange(FREEZE_ROW_START,FREEZE_ROW_END);
				gridControlInstance.Cols.FreezeRange(FREEZE_COL_START,FREEZE_COL_END);

				GridGroupPropertiesManager gridManager = new GridGroupPropertiesManager();
				// The manager raises these when a bound value's colours change; the handlers find
				// this grid in the map and recolour the cell.
				gridManager.ForeColorChanged += new GridGroupPropertiesManager.ForeColorChangesDel(gridManager_ForeColorChanged);
				gridManager.BackColorChanged += new GridGroupPropertiesManager.BackColorChangesDel(gridManager_BackColorChanged);
                // Registered before the synthetic click at the end of the loop because
                // gridControlInstance_CellClick does nothing for a grid missing from the map.
                GridGroupPropsManagerHash.Add(gridControlInstance,gridManager);
				// Fires when a bound value object changes so BindingManager_BindingCalled can
				// redraw that cell in the row's unit.
				gridManager.BindingManager.BindingCalled +=new BELLATORBindingManager.BindingCallDel(BindingManager_BindingCalled);

				createGrid(gridControlInstance, compCollection, iRow, gridManager, srchCriteriaUIUOMs);				
				// A left click on (1,1) goes through gridControlInstance_CellClick, which sorts by
				// the name column (ascending on first click) and then calls
				// InitializeGroupPropertyValues. Values are filled and bound only through this
				// path at load time.
				gridControlInstance.RaiseCellClick(1, 1, new System.Windows.Forms.MouseEventArgs(MouseButtons.Left, 1, 1, 1, 1));
            }

			#region Apply Persitance

			// Layout restore runs after the loop so every panel exists before saved settings are
			// applied to GetPanelCollection().
			string userSettingsID = SearchQuery.SearchQuery.UserSettingsID;
			if (userSettingsID != null)
			{
				BELLATORUserSetting obj = new BELLATORUserSetting();
				// Single quotes in the ID are doubled so the value stays inside the SQL string
				// literal of the WHERE clause.
				_bellatorApp.DBManagerObj.PopulateObject(obj , typeof(BELLATORUserSetting), " WHERE ID='" + userSettingsID.Replace("'", "''") + "'");
				if( obj != null )
				{
					_gridPersistance.SetBytesToUserSettingsXml(obj.UserSettings);
					_gridPersistance.GridCollection = GetPanelCollection();
					// Applies the saved row and column layout to the panels that were just built.
					_gridPersistance.LoadGridSettings(true,false);
				}
			}

			#endregion
       	}
		#endregion

		#region public ArrayList GetPanelCollection()

		public ArrayList GetPanelCollection()
		{
			return PanelCollection;
		}
		#endregion

	    #region public void HideModes()

        /// <summary>
        /// Revalidates and recolours every grid when any project mode reports a change to its
        /// "Type" column, then hides columns for modes that are not selected.
        /// </summary>
        public void HideModes()
        {
            Cursor.Current = Cursors.WaitCursor;
            Cursor.Show();
            foreach (BELLATORMode mode in BELLATORModel.ProjectModes)
            {
                // One matching mode is enough: every grid is revalidated once and the break stops
                // the scan of the remaining modes.
                if (mode.ArrListUpdatedColNames.Contains("Type"))
                {
                    IDictionaryEnumerator itr = GridGroupPropsManagerHash.GetEnumerator();
                    while (itr.MoveNext())
                    {
                        DictionaryEntry de = (DictionaryEntry)itr.Current;
                        GridControl gridControl = de.Key as GridControl;
                        GridGroupPropertiesManager gridControlManager = de.Value as GridGroupPropertiesManager;
                        ValidatePropertyValues(gridControl, gridControlManager);
                    }
                    break;
                }

            }

            

			// Hiding is driven by the manager map, starting at the first data column.
			GroupedViewUtilities.HideModes(GridGroupPropsManagerHash,DATA_COL_START);
			                 
			Cursor.Current = Cursors.Default;
        }
        #endregion

        #region public void Save(string name, string desc, BELLATORSearchGroupLevel srchGroupLevel, bool isPublished)

		/// <summary>
		/// Stores the current view as a new query: writes unit choices per row, grid layout
		/// settings, the query itself, its group level and its link to the parent level
		/// srchGroupLevel.
		/// </summary>
		public void Save(string name, string desc, BELLATORSearchGroupLevel srchGroupLevel, bool isPublished)
		{
			// Works on the controller's own criteria object, so the name, state and settings ID
			// set below stay on SearchQuery after saving.
			GroupSearchCriteria groupSearchCriteria = SearchQuery;

 			//1. Set properties to search object...
 			groupSearchCriteria.SearchQuery.Name = name;
			groupSearchCriteria.SearchQuery.Description = desc;
			groupSearchCriteria.SearchQuery.ObjectState = DBOperation.DATA_INSERT;

			// The full type name of this controller is stored so the saved query records which
			// view class built it.
			groupSearchCriteria.SearchQuery.TemplateClass = this.GetType().ToString() ;						
			
			//2. Prepare Search Criteria, Search Criteria Items and Search Criteria PropTypes....
			 
			BELLATORSearchCriteriaUserSpecificUIUOMs srchCriteriaUserSpecficUIUOMs = new BELLATORSearchCriteriaUserSpecificUIUOMs() ;
			BELLATORSearchCriteriaItemGroupPropertiesUIUOMs srchCriteriaItemGroupPropsUIUOMs = new BELLATORSearchCriteriaItemGroupPropertiesUIUOMs() ;
			IDictionaryEnumerator itr = GridGroupPropsManagerHash.GetEnumerator();			
			while (itr.MoveNext())
			{
				DictionaryEntry de = (DictionaryEntry)itr.Current;
				GridGroupPropertiesManager gridControlManager = de.Value as GridGroupPropertiesManager;
                // Every row header cell in this grid is tagged with the grid's property type so
                // records from different type grids stay distinct.
                string pType = gridControlManager.PropertyType; 
				ArrayList arrRowHeaderCell = gridControlManager.RowHeaderCellList;
				for (int i = 0; i < arrRowHeaderCell.Count; i++)
				{
					GroupRowHeaderCell rowHeaderCell = arrRowHeaderCell[i] as GroupRowHeaderCell;
					// Rows with no UI unit are skipped, so only rows whose unit was resolved or
					// chosen produce records.
					if(rowHeaderCell.UIUOMId != null && rowHeaderCell.UIUOMId.Trim() != "")
					{
						
						BELLATORSearchCriteriaItemGroupPropertiesUIUOM srchCriteriaItmGrpPropsUIUOM = new BELLATORSearchCriteriaItemGroupPropertiesUIUOM();
						srchCriteriaItmGrpPropsUIUOM.SearchCriteriaID = groupSearchCriteria.SearchQuery.ID;												
						// ItemID is the component ID from the row header, the same key
						// createHeaders passes to GetUIUOMObject when reloading.
						srchCriteriaItmGrpPropsUIUOM.ItemID = rowHeaderCell.ID ;
						srchCriteriaItmGrpPropsUIUOM.PropertyType = pType;
						srchCriteriaItemGroupPropsUIUOMs.Add(srchCriteriaItmGrpPropsUIUOM);
						
						BELLATORSearchCriteriaUserSpecificUIUOM srchCriteriaUserSpecificUIUOM = new BELLATORSearchCriteriaUserSpecificUIUOM();
						// The user record points at the item record's ID, read right after the
						// item object is created, linking the two before either is committed.
						srchCriteriaUserSpecificUIUOM.PropertyID = srchCriteriaItmGrpPropsUIUOM.ID;
						srchCriteriaUserSpecificUIUOM.UIUomID = rowHeaderCell.UIUOMId;
						srchCriteriaUserSpecficUIUOMs.Add(srchCriteriaUserSpecificUIUOM);
					
					}					
				}
			}


			BELLATORSearchGroupLevel groupLevel = new BELLATORSearchGroupLevel();
			groupLevel.LevelID = groupSearchCriteria.SearchQuery.ID;
            groupLevel.UserID = _bellatorApp.DBManagerObj.AccessControlModel.UserID;
            
			GridPersistanceUtil persistanceUtil = _gridPersistance;
			// Layout is captured from the panels this controller built, including the row and
			// column moves recorded by the move handlers.
			persistanceUtil.GridCollection = _pnlCollection;
			persistanceUtil.SaveGridSettings(true, false);
			
			BELLATORUserSetting obj = new BELLATORUserSetting();
			// A query without saved settings takes the new setting's ID. An existing one is
			// reloaded by ID first and then updated.
			if (SearchQuery.SearchQuery.UserSettingsID == null)
			{
				// The new setting's ID is put on the query before the query is committed below, so
				// the stored query references its settings row.
				SearchQuery.SearchQuery.UserSettingsID = obj.ID;
				obj.ObjectState = DBOperation.DATA_INSERT;
			}
			else
			{
				// An existing row is reloaded first so the update keeps its identity and only the
				// settings bytes change.
				_bellatorApp.DBManagerObj.PopulateObject(obj , typeof(BELLATORUserSetting), " WHERE ID='" + SearchQuery.SearchQuery.UserSettingsID.Replace("'", "''") + "'");
				obj.ObjectState = DBOperation.DATA_UPDATE;
			}
			
			obj.UserSettings = persistanceUtil.GetUserSettingsXmlBytes();
			// Settings are committed before the query, group level and link; all commits use the
			// criteria's user ID.
			_bellatorApp.DBManagerObj.CommitObject(obj, groupSearchCriteria.UserID);

			groupLevel.Name = name;
			groupLevel.Description = desc;
			groupLevel.Type = "Query";
			groupLevel.IsPublished = isPublished;

			BELLATORSearchGroupLevelLink grplink = new BELLATORSearchGroupLevelLink();
			// Links the new query as a child under the level the caller picked.
			grplink.ChildID = groupSearchCriteria.SearchQuery.ID;
			grplink.ParentID = srchGroupLevel.LevelID;
			grplink.ObjectState = DBOperation.DATA_INSERT;

			_bellatorApp.DBManagerObj.CommitObject(groupSearchCriteria.SearchQuery, groupSearchCriteria.UserID);
			_bellatorApp.DBManagerObj.CommitObject(groupLevel, groupSearchCriteria.UserID);
			_bellatorApp.DBManagerObj.CommitObject(grplink, groupSearchCriteria.UserID);


			// Empty collections are skipped so no commit call is made with nothing to write.
			if (groupSearchCriteria.SearchCriteriaItems.Count > 0)
				_bellatorApp.DBManagerObj.CommitCollection(groupSearchCriteria.SearchCriteriaItems, groupSearchCriteria.UserID);

			if (groupSearchCriteria.SearchCriteriaPropTypes.Count > 0)
				_bellatorApp.DBManagerObj.CommitCollection(groupSearchCriteria.SearchCriteriaPropTypes, groupSearchCriteria.UserID);


            // Unit records are committed after the query so their SearchCriteriaID refers to a
            // query that is already stored.
            if (srchCriteriaItemGroupPropsUIUOMs.Count > 0)
                _bellatorApp.DBManagerObj.CommitCollection(srchCriteriaItemGroupPropsUIUOMs);

            if (srchCriteriaUserSpecficUIUOMs.Count > 0)
                _bellatorApp.DBManagerObj.CommitCollection(srchCriteriaUserSpecficUIUOMs);


		}
        #endregion

        #region public void Save()

        /// <summary>
        /// Updates the unit choices of an already saved query. Each column header cell with a UI
        /// unit is matched to its item record by group property ID and type, and its user-specific
        /// unit is updated or created.
        /// </summary>
        public void Save()
        {
            BELLATORSearchCriteriaItemGroupPropertiesUIUOMs srchCriteriaItemGroupPropsUIUOMs = SearchQuery.SearchCriteriaItemGroupPropertiesUIUOMs;

            IDictionaryEnumerator itr = GridGroupPropsManagerHash.GetEnumerator();
            while (itr.MoveNext())
            {
                DictionaryEntry de = (DictionaryEntry)itr.Current;
                GridGroupPropertiesManager gridControlManager = de.Value as GridGroupPropertiesManager;
                string pType = gridControlManager.PropertyType;
                // Each group property appears once per mode in this list, so the same item record
                // can be looked up several times; the unit written is the same each time.
                ArrayList arrColHeaderCell = gridControlManager.ColHeaderCellList;
                for (int i = 0; i < arrColHeaderCell.Count; i++)
                {
                    GroupColHeaderCell colHeaderCell = arrColHeaderCell[i] as GroupColHeaderCell;
                    if (colHeaderCell.UIUOMId != null && colHeaderCell.UIUOMId.Trim() != "")
                    {
                        string grpPropID = colHeaderCell.ID;
                        // A column without an item record in the query is skipped.
                        BELLATORSearchCriteriaItemGroupPropertiesUIUOM srchCriteriaItmGrpPropsUIUOM = srchCriteriaItemGroupPropsUIUOMs.GetUIUOMObject(grpPropID, null, pType);
                        if (srchCriteriaItmGrpPropsUIUOM == null)
                            continue;
                        BELLATORSearchCriteriaUserSpecificUIUOM srchCriteriaUserSpecificUIUOM = _searchCriteriaUserSpecficUIUOMs.GetUIUOMObjectByPropertyID(srchCriteriaItmGrpPropsUIUOM.ID);
                        if (srchCriteriaUserSpecificUIUOM != null)
                        {
                            // An existing record is marked for update; a missing one is created
                            // and appended to the loaded collection, so the single commit below
                            // writes both.
                            srchCriteriaUserSpecificUIUOM.ObjectState = DBOperation.Update;
                        }
                        else
                        {
                            srchCriteriaUserSpecificUIUOM = new BELLATORSearchCriteriaUserSpecificUIUOM();
				            srchCriteriaUserSpecificUIUOM.PropertyID = srchCriteriaItmGrpPropsUIUOM.ID;
				            _searchCriteriaUserSpecficUIUOMs.Add(srchCriteriaUserSpecificUIUOM);
			            }
                        srchCriteriaUserSpecificUIUOM.UIUomID = colHeaderCell.UIUOMId;
                    }
                }
            }

            // One commit covers every grid; nothing is written when the collection is empty.
            if (_searchCriteriaUserSpecficUIUOMs.Count > 0)
                _bellatorApp.DBManagerObj.CommitCollection(_searchCriteriaUserSpecficUIUOMs);
        }
        #endregion

        #region public GridControl Export()

		/// <summary>
		/// Export, Print and PrintPreview all hand the full grid-to-manager map to the shared
		/// utility, so they cover every property-type grid at once.
		/// </summary>
		public GridControl Export()
		{            
            return GroupedViewUtilities.Export(GridGroupPropsManagerHash);
        }
        #endregion

		#region public void Print()

		public void Print()
		{
			GroupedViewUtilities.Print(GridGroupPropsManagerHash);
		}
		#endregion

        #region public void PrintPreview()

		public void PrintPreview()
		{
			GroupedViewUtilities.PrintPreview(GridGroupPropsManagerHash);
		}
		#endregion

        #region public void ClearAllBindings()

		/// <summary>
		/// After this, value changes no longer reach the cells until InitializeGroupPropertyValues
		/// rebinds a grid.
		/// </summary>
		public void ClearAllBindings()
		{                
			IDictionaryEnumerator itr = GridGroupPropsManagerHash.GetEnumerator();
            while (itr.MoveNext())
			{
                DictionaryEntry de = (DictionaryEntry)itr.Current;
                GridGroupPropertiesManager gridControlManager = de.Value as GridGroupPropertiesManager;
                ClearBindings(gridControlManager);
            }	
         }
         #endregion

        #region public GroupSearchCriteria SearchQuery

        public GroupSearchCriteria SearchQuery
		{
			get{return _searchCriteria;}
			set{_searchCriteria = value;}
		}
		#endregion
		
		#region public void ChangeUOMSet(string measSysID)

		/// <summary>
		/// Switches the grid that holds the active cell to the units of measurement system
		/// measSysID: each row gets that system's unit for its unit type, the unit column shows the
		/// unit's name, and values are reconverted.
		/// </summary>
		public void ChangeUOMSet(string measSysID)
		{
			IDictionaryEnumerator itr = GridGroupPropsManagerHash.GetEnumerator();
			while (itr.MoveNext())
			{
				DictionaryEntry de = (DictionaryEntry)itr.Current;
				GridControl gridControlInstance = (GridControl)de.Key;
				GridGroupPropertiesManager gridControlManager = (GridGroupPropertiesManager)de.Value;

				// Only the grid with an active current cell is changed; the break after it stops
				// the scan, so at most one grid changes per call.
				if (gridControlInstance.CurrentCell.IsActive)
				{
					for (int iRow = 3; iRow < gridControlInstance.RowCount + 3; iRow++)
					{
						// An exception for one row is logged and the loop continues with the next
						// row.
						try
						{
							ArrayList arrRowHeaderCell = gridControlManager.RowHeaderCellList;

							GroupRowHeaderCell rowHeaderCell = arrRowHeaderCell [ iRow - 3 ] as GroupRowHeaderCell;
							string uomTypeID = rowHeaderCell.UomTypeID;
							// Resolves the unit that measSysID uses for this row's unit type.
							string uomID = BELLATORModel.ChildModel.MeasSysDef.GetLocaleUOM(measSysID, uomTypeID);
							rowHeaderCell.UIUOMId = uomID;
                            // Update-or-add because Hashtable.Add throws on a key that already
                            // exists; the hash is keyed by property ID.
                            if (gridControlManager.UIUOMHash.ContainsKey(rowHeaderCell.PropertyID))
                            {
                                gridControlManager.UIUOMHash[rowHeaderCell.PropertyID] = uomID;
                            }
                            else
                            {
                                gridControlManager.UIUOMHash.Add(rowHeaderCell.PropertyID, uomID);
                            }
							string uomName = BELLATORModel.ChildModel.GetUOMNameFromID(uomID);							   							   		
							gridControlInstance.Model[iRow,UOM_COL].Text = uomName;
							
						}
						catch(Exception exc)
						{
							MessageLogger.Logger.LogMessage(this.GetType(), "Exception in applying Changed UOM Set:- "+ exc.Message);
						}
					}
					// Rebinds and redraws all values so they appear in the new units.
					InitializeGroupPropertyValues(gridControlInstance, gridControlManager);
					break;
				}
			}
		}
		#endregion

		#region public void UnSubscribeReconnectCompleted()

		/// <summary>
		/// Removal matches by method and target, so new delegate instances remove the handlers that
		/// registerGridEvents added.
		/// </summary>
		public void UnSubscribeReconnectCompleted()
		{
			_bellatorApp.ReconnectCompleted -= new EventHandler(_bellatorApp_ReconnectCompleted);
			_bellatorApp.RunControllerObj.RunCycleCompleted -= new EventHandler(RunControllerObj_RunCycleCompleted);
		}
		#endregion

		#region public void ClearSort()

		public void ClearSort()
		{
		   	GroupedViewUtilities.ClearSort(GridGroupPropsManagerHash);
        }
        #endregion

        #region public void RightColMovement()

		/// <summary>
		/// Moves the selected mode columns one step right in the grid with the active cell, then
		/// rebinds its values.
		/// </summary>
		public void RightColMovement()
		{
            Cursor.Current = Cursors.WaitCursor;
            Cursor.Show();

            IDictionaryEnumerator itr = GridGroupPropsManagerHash.GetEnumerator();
            while (itr.MoveNext())
            {
                DictionaryEntry de = (DictionaryEntry)itr.Current;
                GridControl gridControlInstance = (GridControl)de.Key;

                if (gridControlInstance.CurrentCell.IsActive)
                {
                    // Volatile data is reset and updates suspended so the column reorder and the
                    // rebind show as one repaint.
                    gridControlInstance.ResetVolatileData();
                    gridControlInstance.BeginUpdate();
				    
				
				    GridGroupPropertiesManager gridGroupPropsManager = GridGroupPropsManagerHash [ gridControlInstance ] as GridGroupPropertiesManager;
                    // The utility reorders the grid and the manager's column header list together;
                    // the rebind that follows relies on that list matching the new column order.
                    GroupedViewUtilities.RightColMovement(gridGroupPropsManager, gridControlInstance);             
                    InitializeGroupPropertyValues(gridControlInstance, gridGroupPropsManager);                  
                    gridControlInstance.EndUpdate();
                    break;
                }
            }
            Cursor.Hide();
        }
        #endregion

        #region public void LeftColMovement()

		public void LeftColMovement()
		{
            Cursor.Current = Cursors.WaitCursor;
            Cursor.Show();

            IDictionaryEnumerator itr = GridGroupPropsManagerHash.GetEnumerator();
            while (itr.MoveNext())
            {
                DictionaryEntry de = (DictionaryEntry)itr.Current;
                GridControl gridControlInstance = (GridControl)de.Key;

                if (gridControlInstance.CurrentCell.IsActive)
                {
                    gridControlInstance.ResetVolatileData();
                    gridControlInstance.BeginUpdate();				    				
				   
                    GridGroupPropertiesManager gridGroupPropsManager = GridGroupPropsManagerHash [ gridControlInstance ] as GridGroupPropertiesManager;
                    // Same as RightColMovement but moving left; the first data column and 0 are
                    // passed as the bounds.
                    GroupedViewUtilities.LeftColMovement(gridGroupPropsManager, gridControlInstance, DATA_COL_START, 0);                              
                    InitializeGroupPropertyValues(gridControlInstance, gridGroupPropsManager);                  
                    gridControlInstance.EndUpdate();
                    break;
                }
            }
            Cursor.Hide();
        }
        #endregion

        #region public void HideComponents(ArrayList arrayUnSelectedRecords)

		public void HideComponents(ArrayList arrayUnSelectedRecords)
		{
           
			// Hides the rows for the unselected components across every grid, starting from the
			// first data column.
			GroupedViewUtilities.HideRows (arrayUnSelectedRecords, GridGroupPropsManagerHash, DATA_COL_START);
			

		}
		#endregion
		
		#region public void HideProperties(ArrayList arrayUnSelectedRecords)

		public void HideProperties(ArrayList arrayUnSelectedRecords)
		{
			// The unselected list is kept on the controller before hiding the matching columns in
			// every grid.
			UnSelectedRecords = arrayUnSelectedRecords;
			GroupedViewUtilities.HideColumns(UnSelectedRecords, GridGroupPropsManagerHash, DATA_COL_START);
           
		}
		#endregion

		#endregion

		#region private int GetGridColCount(object[,] objCollection, int iRow, int iCol)

		/// <summary>
		/// Total column count for the grid of property type iRow: group properties times modes plus
		/// two.
		/// </summary>
		private int GetGridColCount(object[, ] objCollection, int iRow, int iCol)
		{			
			int attribColSpan = 3;
			int modeCount = BELLATORModel.ProjectModes.Count;
			CustomCollection custCollection = objCollection [iRow,iCol] as CustomCollection;
			// The table row's property type is matched against each property's type ID to find the
			// first property of that type.
			BELLATORPropertyType prType = objCollection [iRow,0] as BELLATORPropertyType;					
			string propertyTypeID = prType.ID;

			IEnumerator itr = custCollection.GetEnumerator();
			
			int groupCount = 0;
			bool propertyExists = false;
			while(itr.MoveNext())
			{
				IComponent component = itr.Current as IComponent;
				CustomCollection propertyColl = component.GetProperties();
				IEnumerator iTemp = propertyColl.GetEnumerator();
				while(iTemp.MoveNext())
				{
					IProperty property = iTemp.Current as IProperty;
					if(property.GetPropertyType() == propertyTypeID)
					{                                                
						// The group count is taken from the first matching property only; the
						// search stops there.
						groupCount = property.GetGroupProperties().Count;
						propertyExists = true;
						break;
					}
				}
				if(propertyExists)
				{
					break;
				}
			}
			
			// With 4 group properties and 3 modes: 4 * 3 + 3 - 1 = 14, so data columns run 3..14
			// (12 columns).
			groupCount = (groupCount*modeCount) + attribColSpan - 1;
			return groupCount;
		
		}

		#endregion

		#region private Hashtable GridGroupPropsManagerHash

		private Hashtable GridGroupPropsManagerHash
		{
			get{return _gridGroupPropsManagerHash;}
			set{_gridGroupPropsManagerHash = value;}
		}

		#endregion

		#region private ArrayList PanelCollection

		private ArrayList PanelCollection
		{
			get{return _pnlCollection;}
			set{_pnlCollection = value;}
		}

		#endregion

		#region private ArrayList UnSelectedRecords

		private ArrayList UnSelectedRecords
		{
			get{return _unSelectedRecords;}
			set{_unSelectedRecords = value;}
		}

		#endregion
      
		#region private int GetGridRowCount(object[,] objCollection, int iRow, int iCol)

		/// <summary>
		/// Row count for the grid of property type iRow: every matching property across all
		/// components counts once, plus two.
		/// </summary>
		private int GetGridRowCount(object [,] objCollection, int iRow, int iCol)
		{
			Hashtable compPropHash = new Hashtable();
			CustomCollection custCollection = objCollection [iRow,iCol] as CustomCollection;
			BELLATORPropertyType prType = objCollection [iRow,0] as BELLATORPropertyType;					
			string propertyTypeID = prType.ID;
			
			
			IEnumerator itr = custCollection.GetEnumerator();
			
			int componentRow = 0;
			while(itr.MoveNext())
			{
				IComponent component = itr.Current as IComponent;
				CustomCollection propertyColl = component.GetProperties();
				IEnumerator iTemp = propertyColl.GetEnumerator();
				while(iTemp.MoveNext())
				{
					IProperty property = iTemp.Current as IProperty;
					if(property.GetPropertyType() == propertyTypeID)
					{
						// With three components holding 2, 1 and 2 matching properties,
						// componentRow reaches 5 and the method returns 7, giving data rows 3..7.
						componentRow++;
					}
				}
			}
			componentRow = componentRow + 3 - 1;
			return componentRow;
		}

		#endregion

		#region private void registerGridEvents(GridControl gridControlInstance)

		/// <summary>
		/// Wires all per-grid handlers and adds the sort-glyph cell model. The app-level run and
		/// reconnect events are subscribed at most once per controller.
		/// </summary>
		private void registerGridEvents(GridControl gridControlInstance)
		{
			gridControlInstance.CurrentCellValidating += new CancelEventHandler(gridControlInstance_CurrentCellValidating);
			gridControlInstance.CurrentCellStartEditing += new CancelEventHandler(gridControlInstance_CurrentCellStartEditing);
			gridControlInstance.CurrentCellCloseDropDown += new Syncfusion.Windows.Forms.PopupClosedEventHandler(gridControlInstance_CurrentCellCloseDropDown);
			// Adds the sort-glyph cell model under the name "ColumnHeaderCell", which SortCol sets
			// on the sorted column and RowsMoved resets.
			gridControlInstance.CellModels.Add("ColumnHeaderCell", new GridSortColumnHeaderCellModel(gridControlInstance.Model));
			gridControlInstance.CellClick += new GridCellClickEventHandler(gridControlInstance_CellClick);
			gridControlInstance.ResizingColumns += new GridResizingColumnsEventHandler(gridControlInstance_ResizingColumns);
			gridControlInstance.CurrentCellKeyDown += new KeyEventHandler(gridControlInstance_CurrentCellKeyDown);
			gridControlInstance.CurrentCellKeyPress += new KeyPressEventHandler(gridControlInstance_CurrentCellKeyPress);
			gridControlInstance.CurrentCellAcceptedChanges += new CancelEventHandler(gridControlInstance_CurrentCellAcceptedChanges);
			gridControlInstance.Paint += new PaintEventHandler(gridControlInstance_Paint);
			gridControlInstance.KeyDown += new KeyEventHandler(gridControlInstance_KeyDown);
			// Turns on the grid's undo/redo command stack.
			gridControlInstance.CommandStack.Enabled = true;
			_bellatorApp.RunControllerObj.RunCycleCompleted -= new EventHandler(RunControllerObj_RunCycleCompleted);
			_bellatorApp.RunControllerObj.RunCycleCompleted += new EventHandler(RunControllerObj_RunCycleCompleted);
			_bellatorApp.ReconnectCompleted -= new EventHandler(_bellatorApp_ReconnectCompleted);
			_bellatorApp.ReconnectCompleted += new EventHandler(_bellatorApp_ReconnectCompleted);
			gridControlInstance.RowsMoving += new GridRangeMovingEventHandler(gridControlInstance_RowsMoving);
			gridControlInstance.RowsMoved += new GridRangeMovedEventHandler(gridControlInstance_RowsMoved);
			gridControlInstance.SelectionChanged += new GridSelectionChangedEventHandler(gridControlInstance_SelectionChanged);
			gridControlInstance.ColsMoving += new GridRangeMovingEventHandler(gridControlInstance_ColsMoving);
			gridControlInstance.Model.ClipboardPaste += new GridCutPasteEventHandler(Model_ClipboardPaste);

			// The menu starts empty; contMenu_Popup rebuilds its items on each opening from the
			// current cell.
			ContextMenu contMenu = new ContextMenu();
			gridControlInstance.ContextMenu = contMenu;
			contMenu.Popup += new EventHandler(contMenu_Popup);
		}
		#endregion

		#region private void createGrid(...)

		/// <summary>
		/// Lays out the header part of one grid: shared captions, then group-property columns and
		/// component-property rows via createHeaders, all inside one Begin/EndUpdate pair.
		/// </summary>
		private void createGrid(GridControl gridControlInstance, object[,] compCollection, int iRow, GridGroupPropertiesManager gridGroupPropsManager, BELLATORSearchCriteriaItemGroupPropertiesUIUOMs srchCriteriaUIUOMs)
		{
			gridControlInstance.ResetVolatileData();
			gridControlInstance.BeginUpdate();
			GroupedViewUtilities.InitializeGrid(gridControlInstance);

			ArrayList arrRowHeaderCell = new ArrayList();
			ArrayList arrColHeaderCell = new ArrayList();
			Hashtable rowHeader = new Hashtable();
			Hashtable colHeader = new Hashtable();

			BELLATORPropertyType prType = compCollection[iRow, 0] as BELLATORPropertyType;
			string propertyTypeID = prType.ID;

			// The new lists and tables are stored on the manager first because createHeaders reads
			// them back from the manager.
			gridGroupPropsManager.RowHeaderCellList = arrRowHeaderCell;
			gridGroupPropsManager.ColHeaderCellList = arrColHeaderCell;
			gridGroupPropsManager.RowHeader = rowHeader;
			gridGroupPropsManager.ColHeader = colHeader;
			gridGroupPropsManager.PropertyType = propertyTypeID;

			// After clearing, key 0 is added to both tables as a placeholder, so each Count is one
			// more than the number of real rows or group properties; the value loops subtract 1
			// for this.
			ClearHeaders(gridGroupPropsManager);

			if (!rowHeader.Contains(0))
				rowHeader.Add(0, GroupPropertiesSchemes.ATTRIBUTE_HEADER_NAME);
			if (!colHeader.Contains(0))
				colHeader.Add(0, GroupPropertiesSchemes.ATTRIBUTE_HEADER_NAME);

			try
			{
				// Caption cells in rows 1-2 of columns 1 and 2; any exception while styling them
				// is logged and the build continues.
				gridControlInstance[PROPERTIES_ROW, PROPERTIES_COL].Text = GroupPropertiesSchemes.ATTRIBUTE_HEADER_NAME;
				gridControlInstance[PROPERTIES_ROW, PROPERTIES_COL].BackColor = GroupPropertiesSchemes.ATTRIBUTES_BACK_COLOR;
				gridControlInstance[MODES_ROW, PROPERTIES_COL].BackColor = GroupPropertiesSchemes.ATTRIBUTES_BACK_COLOR;
				gridControlInstance[UOM_ROW, UOM_COL].Text = GroupPropertiesSchemes.UOM_HEADER_NAME;
				gridControlInstance[UOM_ROW, UOM_COL].BackColor = GroupPropertiesSchemes.ATTRIBUTES_BACK_COLOR;
				gridControlInstance[MODES_ROW, UOM_COL].BackColor = GroupPropertiesSchemes.ATTRIBUTES_BACK_COLOR;
			}
			catch (Exception ex)
			{
				MessageLogger.Logger.LogMessage(this.GetType(), "Exception in rendering Header row:- " + ex.Message);
			}

			// Both cursors start at the first data row and column and are passed by reference;
			// createHeaders advances the column cursor as it adds group properties.
			int gridLastRowNum = DATA_ROW_START;
			int gridLastColNum = DATA_COL_START;
			createHeaders(gridControlInstance, (CustomCollection)compCollection[iRow, 1], gridGroupPropsManager, ref gridLastRowNum, ref gridLastColNum, srchCriteriaUIUOMs);

			gridControlInstance.ResumeLayout();
			// EndUpdate(true) ends the update batch started at the top of the method.
			gridControlInstance.EndUpdate(true);
		}
		#endregion

		#region private void createHeaders(...)

		/// <summary>
		/// Walks every component's properties of this grid's type. Each new group property becomes
		/// a captioned block of one column per mode, and each new property ID becomes a row with
		/// name and unit combo. Matching header cells are appended to the manager's lists in grid
		/// order.
		/// </summary>
		private void createHeaders(GridControl gridControlInstance, CustomCollection compCollection, GridGroupPropertiesManager gridGroupPropsManager, ref int gridLastRowNum, ref int gridLastColNum, BELLATORSearchCriteriaItemGroupPropertiesUIUOMs srchCriteriaUIUOMs)
		{
			ArrayList arrRowHeaderCell = gridGroupPropsManager.RowHeaderCellList;
			ArrayList arrColHeaderCell = gridGroupPropsManager.ColHeaderCellList;
			Hashtable rowHeader = gridGroupPropsManager.RowHeader;
			Hashtable colHeader = gridGroupPropsManager.ColHeader;
			string propertyTypeID = gridGroupPropsManager.PropertyType;

			// modeCol tracks the next free data column and compRow the next free data row.
			int modeCol = gridLastColNum;
			int compRow = gridLastRowNum;
			string grpPropID = "";
			string grpPropName = "";
			string propID = "";
			string propName = "";
			string attributeDesc = " ";
			int modeCount = BELLATORModel.ProjectModes.Count;

			BELLATORPropertyType propType = BELLATORModel.ChildModel.PropertyTypes.getPropertyTypeForID(propertyTypeID);
			string propTypeName = propType.PropertyType;
			gridGroupPropsManager.PropertyType = propType.ID;
			gridControlInstance.ColWidths.SetSize(PROPERTIES_COL, GroupPropertiesSchemes.HEADER_COL_SIZE);
			// Placeholder header text, replaced below by the group count of the last matching
			// property seen.
			gridGroupPropsManager.HeaderText = propTypeName + ": 0 Items";

			IEnumerator itr = compCollection.GetEnumerator();
			while (itr.MoveNext())
			{
				IComponent component = itr.Current as IComponent;
				CustomCollection propertyColl = component.GetProperties();
				IEnumerator iTemp = propertyColl.GetEnumerator();
				while (iTemp.MoveNext())
				{
					IProperty property = iTemp.Current as IProperty;
					if (property.GetPropertyType() != propertyTypeID)
					{
						continue;
					}

					CustomCollection grpPropColl = property.GetGroupProperties();
					// Every matching property rewrites this, so the final text reflects the last
					// matching property's group count.
					gridGroupPropsManager.HeaderText = propTypeName + ": " + grpPropColl.Count + " Items";

					IEnumerator itrGrp = grpPropColl.GetEnumerator();
					while (itrGrp.MoveNext())
					{
						IProperty grpProp = itrGrp.Current as IProperty;
						grpPropID = grpProp.GetID();
						grpPropName = grpProp.GetName();
						// The localized description is fetched for every group property and also
						// reused as the tip on the row names.
						attributeDesc = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_ATTRIBUTEDESC");
						// A missing ID falls back to the name, so the name becomes the column key.
						if (grpPropID == null)
							grpPropID = grpPropName;

						if (grpPropID == null && grpPropName == null)
						{
							MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_BLANK_ERROR", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						}
						else if (!colHeader.Contains(grpPropID))
						{
							colHeader.Add(grpPropID, grpPropName);
							try
							{
								// The caption cell spans one column per mode: with 3 modes and the
								// block starting at column 3, it covers columns 3..5 of row 1.
								gridControlInstance.CoveredRanges.Add(GridRangeInfo.Cells(PROPERTIES_ROW, gridLastColNum, PROPERTIES_ROW, gridLastColNum + modeCount - 1));
								gridControlInstance[PROPERTIES_ROW, gridLastColNum].Text = grpPropName;
								gridControlInstance[PROPERTIES_ROW, gridLastColNum].BackColor = GroupPropertiesSchemes.ATTRIBUTES_BACK_COLOR;
								gridControlInstance[PROPERTIES_ROW, gridLastColNum].CellTipText = grpPropName;
								// The tip is set twice; the localized description assigned second
								// is the one that stays.
								gridControlInstance[PROPERTIES_ROW, gridLastColNum].CellTipText = attributeDesc;
								gridControlInstance[PROPERTIES_ROW, gridLastColNum].HorizontalAlignment = GridHorizontalAlignment.Left;
								gridControlInstance[PROPERTIES_ROW, gridLastColNum].TextMargins.Left = 5;

								// Each mode adds one mode cell and one column header cell, so
								// ColHeaderCellList grows in step with the columns and index =
								// column - 3.
								foreach (BELLATORMode mode in BELLATORModel.ProjectModes)
								{
									try
									{
										gridControlInstance[MODES_ROW, modeCol].WrapText = false;
										gridControlInstance[MODES_ROW, modeCol].AutoSize = true;
										gridControlInstance[MODES_ROW, modeCol].Text = mode.ModeDisplayName;
										gridControlInstance[MODES_ROW, modeCol].BackColor = GroupPropertiesSchemes.GetModeBackColor(mode.ModeId);
										gridControlInstance[MODES_ROW, modeCol].TextColor = GroupPropertiesSchemes.GetModeTextColor(mode.ModeId);
										gridControlInstance[MODES_ROW, modeCol].HorizontalAlignment = GridHorizontalAlignment.Center;
										gridControlInstance[MODES_ROW, modeCol].ReadOnly = true;
									}
									catch (Exception ex)
									{
										MessageLogger.Logger.LogMessage(this.GetType(), "Exception in rendering Mode:- " + ex.Message);
									}

									GroupColHeaderCell colHeaderCell = new GroupColHeaderCell();
									colHeaderCell.Name = grpPropName;
									colHeaderCell.ID = grpPropID;
									colHeaderCell.ModeID = mode.ModeId;
									arrColHeaderCell.Add(colHeaderCell);
									modeCol++;
								}
							}
							catch (Exception ex)
							{
								MessageLogger.Logger.LogMessage(this.GetType(), "Exception in rendering Group Property :- " + ex.Message);
							}
							// The next group property's block starts right after the mode columns
							// just added.
							gridLastColNum = modeCol;
						}
					}

					propID = property.GetID();
					propName = property.GetName();
					// One row per distinct property ID; a property ID seen before adds no row.
					if (!rowHeader.Contains(propID))
					{
						rowHeader.Add(propID, propName);
						try
						{
							gridControlInstance[compRow, PROPERTIES_COL].Text = propName;
							gridControlInstance[compRow, PROPERTIES_COL].CellTipText = attributeDesc;
							gridControlInstance[compRow, PROPERTIES_COL].BackColor = GroupPropertiesSchemes.ATTRIBUTES_BACK_COLOR;
							gridControlInstance[compRow, PROPERTIES_COL].HorizontalAlignment = GridHorizontalAlignment.Left;
						}
						catch (Exception ex)
						{
							MessageLogger.Logger.LogMessage(this.GetType(), "Exception in rendering Property:- " + ex.Message);
						}

						string uomTypeID = propType.UOMTypeID;
						BELLATORMeasurementSystemDefinitions measSysDefs = (BELLATORMeasurementSystemDefinitions)_bellatorApp.BELLATORDataStoreObj.GetDataStoreObject(typeof(BELLATORMeasurementSystemDefinitions));
						// The UI unit starts from the application locale and the model unit from
						// the current model measurement system, both for the property type's unit
						// type.
						string uiUOMID = measSysDefs.GetLocaleUOM(_bellatorApp.AppLocaleID, uomTypeID);
						string modelUOMID = measSysDefs.GetLocaleUOM(BELLATORModel.MeasurementSystems.GetCurrentModelUOM().ID, uomTypeID);

						// A saved per-component record, when there is one, replaces the locale
						// unit with the user's chosen unit.
						if (srchCriteriaUIUOMs != null)
						{
							BELLATORSearchCriteriaItemGroupPropertiesUIUOM srchCriteriaItmGrpPropsUIUOM = srchCriteriaUIUOMs.GetUIUOMObject(component.GetID(), null, propertyTypeID);
							if (srchCriteriaItmGrpPropsUIUOM != null)
							{
								BELLATORSearchCriteriaUserSpecificUIUOM srchCriteriaUserSpecificUIUOM = _searchCriteriaUserSpecficUIUOMs.GetUIUOMObjectByPropertyID(srchCriteriaItmGrpPropsUIUOM.ID);
								if (srchCriteriaUserSpecificUIUOM != null)
									uiUOMID = srchCriteriaUserSpecificUIUOM.UIUomID;
							}
						}
						// An empty UI unit falls back to the model unit.
						if (uiUOMID == null || uiUOMID.Trim() == "")
							uiUOMID = modelUOMID;

						LRRUOMs uoms = BELLATORModel.ChildModel.GetUOMsFromUOMTypeID(uomTypeID);
						string modelUOMName = null;
						string uiUOMName = null;
						string displayUOMName = null;
						if (modelUOMID != null && modelUOMID.Trim() != "")
						{
							modelUOMName = BELLATORModel.ChildModel.GetUOMNameFromID(modelUOMID);
						}
						if (uiUOMID != null && uiUOMID.Trim() != "")
						{
							uiUOMName = BELLATORModel.ChildModel.GetUOMNameFromID(uiUOMID);
						}
						// The UI unit's name is shown only when it differs from the model unit; if
						// both are the same unit, or the UI unit is empty, the model unit's name
						// is shown.
						if (uiUOMID != null && uiUOMID.Trim() != "" && uiUOMID != modelUOMID)
						{
							displayUOMName = uiUOMName;
						}
						else
						{
							displayUOMName = modelUOMName;
						}

						try
						{
							gridControlInstance.Model[compRow, UOM_COL].Text = displayUOMName;
							// The unit cell becomes a combo over every unit of the type, listed by
							// Name and storing the chosen unit's ID as its value.
							gridControlInstance.Model[compRow, UOM_COL].CellType = "ComboBox";
							gridControlInstance.Model[compRow, UOM_COL].DataSource = uoms;
							uoms.SortColumn = "Name";
							uoms.Sort();
							gridControlInstance.Model[compRow, UOM_COL].DisplayMember = "Name";
							gridControlInstance.Model[compRow, UOM_COL].ValueMember = "ID";
							gridControlInstance.Model[compRow, UOM_COL].BackColor = GroupPropertiesSchemes.UOM_BACK_COLOR;
						}
						catch (Exception ex)
						{
							MessageLogger.Logger.LogMessage(this.GetType(), "Exception in rendering UOM:- " + ex.Message);
						}

						// Appended in row order, so this cell sits at RowHeaderCellList[compRow -
						// 3].
						GroupRowHeaderCell rowHeaderCell = new GroupRowHeaderCell();
						rowHeaderCell.ID = component.GetID();
						rowHeaderCell.PropertyID = property.GetID();
						// UOMName is the model unit's name, the key used when rows are sorted by
						// the unit column.
						rowHeaderCell.UOMName = modelUOMName;
						rowHeaderCell.UIUOMId = uiUOMID;
						rowHeaderCell.UomTypeID = uomTypeID;
						arrRowHeaderCell.Add(rowHeaderCell);

						// The name cell is rewritten as component name plus property name, for
						// example "P-101(Flow)", replacing the plain property name set above.
						string compPropName = component.GetName() + "(" + propName + ")";
						rowHeaderCell.Name = compPropName;
						try
						{
							gridControlInstance[compRow, PROPERTIES_COL].Text = compPropName;
							gridControlInstance[compRow, PROPERTIES_COL].CellTipText = attributeDesc;
							gridControlInstance[compRow, PROPERTIES_COL].BackColor = GroupPropertiesSchemes.COMPONENT_BACK_COLOR;
						}
						catch (Exception ex)
						{
							MessageLogger.Logger.LogMessage(this.GetType(), "Exception in rendering Component Name:- " + ex.Message);
						}
						// compRow advances once per property row added. This matches the row
						// header list for the property type being built.
						compRow++;
					}
				}
			}
		}
		#endregion

		#region private void InitializeGroupPropertyValues(GridControl gridControlInstance, GridGroupPropertiesManager gridGroupPropsManager)

		/// <summary>
		/// Clears all bindings of one grid, then for every data cell fetches the value object,
		/// binds it to the cell text, converts it to the row's UI unit, formats it and applies
		/// colours and tip. Cells with no value object are greyed.
		/// </summary>
		private void InitializeGroupPropertyValues(GridControl gridControlInstance, GridGroupPropertiesManager gridGroupPropsManager)
		{
			int modeCount = BELLATORModel.ProjectModes.Count;
			ArrayList arrRowHeaderCell = gridGroupPropsManager.RowHeaderCellList;
			ArrayList arrColHeaderCell = gridGroupPropsManager.ColHeaderCellList;
			Hashtable rowHeader = gridGroupPropsManager.RowHeader;
			Hashtable colHeader = gridGroupPropsManager.ColHeader;
			string qualifierID = gridGroupPropsManager.QualifierID;

			// Bindings and the value-to-cell address map are cleared first so cells that moved
			// through a sort, move or reorder are not updated at their old address.
			ClearBindings(gridGroupPropsManager);
			gridGroupPropsManager.PropValueCellAddress.Clear();

			// With 5 property rows rowHeader.Count is 6 (placeholder included), so rows 3..7 are
			// visited.
			for (int iRow = DATA_ROW_START; iRow < rowHeader.Count + DATA_ROW_START - 1; iRow++)
			{
				for (int iCol = DATA_COL_START; iCol < (colHeader.Count - 1) * modeCount + DATA_COL_START; iCol++)
				{
					try
					{
						GroupRowHeaderCell rowHeaderCell = arrRowHeaderCell[iRow - 3] as GroupRowHeaderCell;
						GroupColHeaderCell colHeaderCell = arrColHeaderCell[iCol - 3] as GroupColHeaderCell;
						string id = colHeaderCell.ID;
						string mode = colHeaderCell.ModeID;
						string propertyID = rowHeaderCell.PropertyID;
						string uiUOMID = rowHeaderCell.UIUOMId;

						object compProp = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(propertyID);
						if (compProp != null)
						{
							IProperty iProperty = compProp as IProperty;
							string uomTypeID = iProperty.GetUOMType();
							if (uomTypeID != null && uomTypeID.Trim() != "")
							{
								LRRUOMType uomType = BELLATORModel.ChildModel.UomTypes.GetUOMTypeObjectFromID(uomTypeID);
								// Unit types flagged as enumerated, other than constant ones, get
								// an exclusive combo of their allowed values.
								if (uomType != null && uomType.IsEVV && !BELLATORModel.ChildModel.ConstantEVVs.ContainsKey(uomTypeID))
								{
									LRREVVs evvs = BELLATORModel.ChildModel.GetEVVsFromUOMTypeID(uomTypeID);
									gridControlInstance.Model[iRow, iCol].CellType = "ComboBox";
									gridControlInstance.Model[iRow, iCol].DataSource = evvs;
									gridControlInstance.Model[iRow, iCol].DisplayMember = "EVV";
									gridControlInstance.Model[iRow, iCol].ValueMember = "EVV";
									gridControlInstance.Model[iRow, iCol].DropDownStyle = GridDropDownStyle.Exclusive;
								}
							}
						}

						string siteGroupPropertyID = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteGroupPropID(propertyID, id);
						// The manager's qualifier narrows the lookup; GetGroupPropertyValueObject
						// uses the same lookup.
						object propValueObj = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetQualifierValueObjectForPropertyMode(siteGroupPropertyID, id, qualifierID, mode);
						if (propValueObj != null)
						{
							IPropertyValue iPropValue = propValueObj as IPropertyValue;
							GridStyleInfo gsInfo = gridControlInstance.Model[iRow, iCol];
							// Binds the value's PropertyValue to the cell's Text; a change later
							// fires BindingManager_BindingCalled for this cell.
							gridGroupPropsManager.BindingManager.AddBinding(propValueObj, "PropertyValue", gsInfo, "Text");
							// Records the cell address for this value ID, in the map that was
							// emptied at the start of this method.
							gridGroupPropsManager.PropValueCellAddress.Add(iPropValue.GetID(), new GridCellAddress(iRow, iCol));
							// Colour changes on the value are forwarded through the manager to
							// gridManager_ForeColorChanged and gridManager_BackColorChanged.
							iPropValue.ForeColorChanged += new EventHandler(gridGroupPropsManager.ForeColorChangedHandler);
							iPropValue.BackColorChanged += new EventHandler(gridGroupPropsManager.BackColorChangedHandler);

							string val = iPropValue.GetPropertyValue();
							string actualVal = iPropValue.GetActualPropertyValue();
							string uomID = iPropValue.GetUOMID();
							// Values are stored in their own unit; when the row shows a different
							// UI unit both shown and actual values are converted to it.
							if (uiUOMID != null && uiUOMID.Trim() != "" && uiUOMID != uomID)
							{
								val = iPropValue.GetPropertyValueForUOM(uomID, uiUOMID, val);
								actualVal = iPropValue.GetPropertyValueForUOM(uomID, uiUOMID, actualVal);
							}
							string dataType = iPropValue.GetDataType();
							// Values with no data type are treated as numbers and formatted for
							// display.
							if (dataType == null || dataType.Trim() == "")
							{
								val = Utilities.FormatNumber(val, _bellatorApp);
							}
							gridControlInstance.Model[iRow, iCol].Text = val;
							gridControlInstance.Model[iRow, iCol].HorizontalAlignment = GridHorizontalAlignment.Right;
							gridControlInstance.Model[iRow, iCol].AutoSize = true;
							gridControlInstance.Model[iRow, iCol].Trimming = StringTrimming.EllipsisCharacter;
							SetColor(iPropValue, gridControlInstance.Model[iRow, iCol]);
							SetCellToolTipText(iPropValue, gsInfo, uiUOMID);
						}
						else
						{
							// Cells with no value object for this component, group property and
							// mode are shown grey.
							gridControlInstance.Model[iRow, iCol].BackColor = Color.LightGray;
							gridControlInstance.Model[iRow, iCol].TextColor = Color.Black;
						}
					}
					catch (Exception ex)
					{
						MessageLogger.Logger.LogMessage(this.GetType(), "Exception in rendering Data Array Value:- " + ex.Message);
					}
				}
			}
		}
		#endregion

		#region private void ValidatePropertyValues(GridControl gridControl, GridGroupPropertiesManager gridControlManager)

		/// <summary>
		/// Re-validates every value in the grid and repaints its colours. The column span is
		/// (colHeader.Count - 1) * modes; with 4 attributes and 3 modes that is 4 * 3 = 12 columns
		/// starting at 3. The qualifier passed to the lookup is null.
		/// </summary>
		private void ValidatePropertyValues(GridControl gridControl, GridGroupPropertiesManager gridControlManager)
		{
			gridControl.BeginUpdate();
			int modeCount = BELLATORModel.ProjectModes.Count;
			ArrayList arrRowHeaderCell = gridControlManager.RowHeaderCellList;
			ArrayList arrColHeaderCell = gridControlManager.ColHeaderCellList;
			Hashtable rowHeader = gridControlManager.RowHeader;
			Hashtable colHeader = gridControlManager.ColHeader;
			string qualifierID = null;

			for (int iRow = DATA_ROW_START; iRow < rowHeader.Count + DATA_ROW_START - 1; iRow++)
			{
				for (int iCol = DATA_COL_START; iCol < (colHeader.Count - 1) * modeCount + DATA_COL_START; iCol++)
				{
					try
					{
						GroupRowHeaderCell rowHeaderCell = arrRowHeaderCell[iRow - 3] as GroupRowHeaderCell;
						GroupColHeaderCell colHeaderCell = arrColHeaderCell[iCol - 3] as GroupColHeaderCell;
						string id = colHeaderCell.ID;
						string mode = colHeaderCell.ModeID;
						string propertyID = rowHeaderCell.PropertyID;
						string siteGroupPropertyID = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteGroupPropID(propertyID, id);
						object propValueObj = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetQualifierValueObjectForPropertyMode(siteGroupPropertyID, id, qualifierID, mode);
						if (propValueObj != null)
						{
							IPropertyValue iPropValue = propValueObj as IPropertyValue;
							iPropValue.Validate();
							SetColor(iPropValue, gridControl.Model[iRow, iCol]);
						}
					}
					catch (Exception ex)
					{
						MessageLogger.Logger.LogMessage(typeof(GridQualifierViewController), "Exception in rendering Group Property value:- " + ex.Message);
					}
				}
			}
			gridControl.EndUpdate(true);
		}
		#endregion

		#region private void ClearHeaders(GridGroupPropertiesManager gridGroupPropsManager)
		private void ClearHeaders(GridGroupPropertiesManager gridGroupPropsManager)
		{
			gridGroupPropsManager.RowHeader.Clear();
			gridGroupPropsManager.ColHeader.Clear();
		}
		#endregion
		
		#region private void ClearBindings(GridGroupPropertiesManager gridGroupPropsManager)
		private void ClearBindings(GridGroupPropertiesManager gridGroupPropsManager)
		{
			// Managers without a binding manager are left alone.
			if(gridGroupPropsManager.BindingManager != null)
			{			
				gridGroupPropsManager.BindingManager.RemoveBinding();
			}			
        }
        #endregion

		#region private void SortCol(int col, GridControl gridControl, GridGroupPropertiesManager gridGroupPropsManager)

		/// <summary>
		/// Sorts the grid's data rows by the clicked caption column (1 = names, 2 = units),
		/// toggling direction on each click, and sorts the row header list the same way so it still
		/// matches the rows.
		/// </summary>
		private void SortCol(int col, GridControl gridControl, GridGroupPropertiesManager gridGroupPropsManager)
		{
			// An open edit is ended first so its text is committed before rows are rearranged.
			if (gridControl.CurrentCell.IsEditing)
				gridControl.CurrentCell.EndEdit();

			// The sort glyph is removed from one other caption column, the first found; the loop
			// stops there.
			for (int iCol = PROPERTIES_COL; iCol <= gridControl.ColCount; iCol++)
			{
				if (iCol != col && gridControl[PROPERTIES_ROW, iCol].CellType == "ColumnHeaderCell")
				{
					gridControl[PROPERTIES_ROW, iCol].CellType = "Header";
					break;
				}
			}
			gridControl[PROPERTIES_ROW, col].CellType = "ColumnHeaderCell";

			ListSortDirection sortDirection = ListSortDirection.Ascending;
			// The direction is kept in the caption cell's Tag: the first click sorts ascending,
			// and a column whose Tag says ascending switches to descending.
			if (gridControl[PROPERTIES_ROW, col].HasTag)
			{
				if ((ListSortDirection)gridControl[PROPERTIES_ROW, col].Tag == ListSortDirection.Ascending)
					sortDirection = ListSortDirection.Descending;
			}
			gridControl[PROPERTIES_ROW, col].Tag = sortDirection;

			int headerRowCount = 2;
			string sortColumn = null;
			// Column 1 sorts header cells by Name and column 2 by UOMName; this matches the text
			// each column shows.
			if (col == PROPERTIES_COL)
				sortColumn = "Name";
			if (col == UOM_COL)
				sortColumn = "UOMName";

			// Comparer order flag: 1 for descending, 0 for ascending.
			int sortingOrder = (sortDirection == ListSortDirection.Descending) ? 1 : 0;

			Comparer rowComparer = GroupedViewUtilities.RowComparer;
			gridControl.Data.SortByColumn(col, sortDirection, headerRowCount);
			gridControl.Refresh();

			ArrayList arrRowHeaderCell = gridGroupPropsManager.RowHeaderCellList;
			rowComparer.SortColumn = sortColumn;
			rowComparer.SortingOrder = sortingOrder;
			// Sorting the header list with the same key keeps RowHeaderCellList[row - 3] aligned
			// with the reordered grid rows.
			arrRowHeaderCell.Sort(rowComparer);
		}
		#endregion

        #region private void gridControlInstance_CurrentCellCloseDropDown(object sender, Syncfusion.Windows.Forms.PopupClosedEventArgs e)

		/// <summary>
		/// Commits the item picked in a combo (unit or enumerated value) as soon as its drop-down
		/// closes, then repaints.
		/// </summary>
		private void gridControlInstance_CurrentCellCloseDropDown(object sender, Syncfusion.Windows.Forms.PopupClosedEventArgs e)
		{
			GridControl gridControlInstance = sender as GridControl;
			gridControlInstance.CurrentCell.ConfirmChanges();
			gridControlInstance.Refresh();
		}
		#endregion

		#region private void gridControlInstance_CurrentCellValidating(object sender, System.ComponentModel.CancelEventArgs e)

		/// <summary>
		/// Applies the edit of the current cell: a unit change in column 2 reconverts that row, and
		/// a data cell edit is written to its value object. A rejected data value resets the cell
		/// and cancels validation.
		/// </summary>
		private void gridControlInstance_CurrentCellValidating(object sender, CancelEventArgs e)
		{
			GridControl gridControlInstance = sender as GridControl;
			int iRow = gridControlInstance.CurrentCell.RowIndex;
			int iCol = gridControlInstance.CurrentCell.ColIndex;

            GridGroupPropertiesManager gridControlManager = GridGroupPropsManagerHash[gridControlInstance] as GridGroupPropertiesManager;
            if (gridControlManager == null)
                return;
			if(iCol == UOM_COL && iRow > UOM_ROW)
			{				
				changePropertyValueForUOM(gridControlInstance, gridControlManager,iRow,iCol);
			}
			if(iRow >= 3 && iCol >= 3)
			{
				bool valueChangeStatus = changePropertyValue(gridControlInstance, gridControlManager,iRow,iCol);				
				if(valueChangeStatus == false)
				{
					// Resets the cell to its stored text without leaving it, and the cancel keeps
					// focus there.
					gridControlInstance.CurrentCell.ResetCurrentCellWithoutDeactivate();
					gridControlInstance.CurrentCell.Refresh();
					e.Cancel = true;
				}
			}
		}
		#endregion

		#region private void gridControlInstance_CurrentCellAcceptedChanges(object sender, System.ComponentModel.CancelEventArgs e)

		/// <summary>
		/// Raises the host form's static "changed" flag after an accepted edit, except in a column
		/// whose row-1 caption is the UOM header text.
		/// </summary>
		private void gridControlInstance_CurrentCellAcceptedChanges(object sender, CancelEventArgs e)
		{
			GridControl gridControlInstance = sender as GridControl;
			if(gridControlInstance[UOM_ROW,gridControlInstance.CurrentCell.ColIndex].Text != IOSchemes.UOM_HEADER_NAME)
			{
				if(gridControlInstance.Parent.FindForm().GetType() == typeof(GroupedPlantDataArrayView))
					GroupedPlantDataArrayView.BPropertyValChanged = true;
				if(gridControlInstance.Parent.FindForm().GetType() == typeof(GroupedPlantPropertiesResultForm))
					GroupedPlantPropertiesResultForm.BGroupedPlantPropertiesDataArrayResultFormChange = true;
			}

		}
		#endregion

		#region private void gridControlInstance_CurrentCellStartEditing(object sender, System.ComponentModel.CancelEventArgs e)

		/// <summary>
		/// Allows editing a data cell only when a value object exists for it and reports itself
		/// editable; unknown grids are cancelled.
		/// </summary>
		private void gridControlInstance_CurrentCellStartEditing (object sender, CancelEventArgs e)
		{
			GridControl gridControlInstance = sender as GridControl;
            
            if (GridGroupPropsManagerHash [ gridControlInstance ] == null )
			{
				e.Cancel = true;
				return;
			}

			int iRow = gridControlInstance.CurrentCell.RowIndex;
			int iCol = gridControlInstance.CurrentCell.ColIndex;
			// Caption, name and unit cells are not cancelled here.
			if (iRow < 3 || iCol < 3 )
			{
				return;
			}

			GridGroupPropertiesManager gridControlManager = GridGroupPropsManagerHash [ gridControlInstance ] as GridGroupPropertiesManager;
			object propValueObj = GetGroupPropertyValueObject ( gridControlManager , iRow, iCol );

			if (propValueObj != null)
			{
				IPropertyValue iPropValue = propValueObj as IPropertyValue;
				if(! iPropValue.GetEditableState() )
				{
					e.Cancel = true;
				}
			}
			else
			{
				e.Cancel = true;
			}


		}
		#endregion

		#region private void gridControlInstance_CellClick(object sender, Syncfusion.Windows.Forms.Grid.GridCellClickEventArgs e)

		/// <summary>
		/// A left click on a row-1 caption in column 1 or 2 sorts by that column and rebinds the
		/// values; other clicks are ignored.
		/// </summary>
		private void gridControlInstance_CellClick(object sender, GridCellClickEventArgs e)
		{
			if ((e.MouseEventArgs.Button == MouseButtons.Left) && (e.RowIndex == UOM_ROW) && (e.ColIndex == PROPERTIES_COL || e.ColIndex == UOM_COL))
			{
				GridControl gridControlInstance = sender as GridControl;
                gridControlInstance.ResetVolatileData();
                gridControlInstance.BeginUpdate();
				
				Cursor.Current = Cursors.WaitCursor;
				Cursor.Show();
                if (GridGroupPropsManagerHash[gridControlInstance] != null)
                {
                    GridGroupPropertiesManager gridGroupPropsManager = GridGroupPropsManagerHash[gridControlInstance] as GridGroupPropertiesManager;
				    SortCol(e.ColIndex, gridControlInstance, gridGroupPropsManager);
				    // Rebinding is needed because sorting moved values to new rows, and bindings
				    // and the address map still point at the old cells.
				    InitializeGroupPropertyValues(gridControlInstance, gridGroupPropsManager);				
                }
                gridControlInstance.EndUpdate();
                Cursor.Hide();
            }	
		}
		#endregion

		#region private void contMenu_Popup(object sender, System.EventArgs e)
		/// <summary>
		/// Rebuilds the context menu for the current cell each time it opens.
		/// </summary>
		private void contMenu_Popup(object sender, EventArgs e)
		{
			ContextMenu  contMenu = sender as ContextMenu;
			contMenu.MenuItems.Clear();

			GridControl gridControlInstance = contMenu.SourceControl as GridControl;
			if(gridControlInstance == null)
				return;

			int iRow = gridControlInstance.CurrentCell.RowIndex;
			int iCol = gridControlInstance.CurrentCell.ColIndex;

			// Data rows of the unit column offer the record and trend windows for the grid's
			// components.
			if (iRow >= 3 && iCol == 2)
			{
				MenuItem miRecord = new MenuItem(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_RECORDE_PROP_VALUE"),new EventHandler(recordValue));
				contMenu.MenuItems.Add(miRecord);
				MenuItem miViewTrend = new MenuItem(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_TREND_PROP_VALUE"), new EventHandler(trendValue));
				contMenu.MenuItems.Add(miViewTrend);
			}
			if (iRow >= 3 && iCol >= 3)
			{				
				GridGroupPropertiesManager gridManager = GridGroupPropsManagerHash [ gridControlInstance ] as GridGroupPropertiesManager;
				object propValueObj = GetGroupPropertyValueObject(gridManager,iRow,iCol);	
				if (propValueObj != null)
				{
					IPropertyValue iPropertyValue = propValueObj as IPropertyValue;
					// "View trend" gets one subitem per trend scheme key; viewTrend uses the
					// clicked subitem's text as the scheme.
					MenuItem miViewTrend = new MenuItem(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_VIEW_TREND"));
					foreach (string key in UserControlTrendOptions.HtSchemes.Keys)
					{
						MenuItem html =new MenuItem(key,new EventHandler(viewTrend));
						miViewTrend.MenuItems.Add(html);
					}
					miViewTrend.Index = 0;
					contMenu.MenuItems.Add(miViewTrend);

					// For a read-only value the menu keeps just the trend item, and the return
					// skips the qualifier item too.
					if (!iPropertyValue.GetEditableState())
					{
						ProcessMenuItems(iPropertyValue, contMenu);
						return;
					}

					// Items are appended in position order 1..7; overrideValue and
					// ProcessMenuItems both switch on that Index, so the order must stay in step
					// with their cases.
					MenuItem miOverrideValOff = new MenuItem(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_OVERRIDE_VAL_OFF"), new EventHandler(overrideValue));
					miOverrideValOff.Index = 1;
					contMenu.MenuItems.Add(miOverrideValOff);

					MenuItem miPreOverVal = new MenuItem(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_UNCERTAIN_INPUT"), new EventHandler(overrideValue));
					miPreOverVal.Index = 2;					
					contMenu.MenuItems.Add(miPreOverVal);

					MenuItem miPostOverVal = new MenuItem(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_TRUSTED_INPUT"), new EventHandler(overrideValue));
					miPostOverVal.Index = 3;
					contMenu.MenuItems.Add(miPostOverVal);

					MenuItem miReconVal = new MenuItem(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_TEMP_TRUSTER_INPUT"), new EventHandler(overrideValue));
					miReconVal.Index = 4;
					contMenu.MenuItems.Add(miReconVal);
					
					MenuItem miPreOverOver = new MenuItem(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_UNCERTAIN_OVERRIDE"), new EventHandler(overrideValue));
					miPreOverOver.Index = 5;
					contMenu.MenuItems.Add(miPreOverOver);

					MenuItem miPostOverOver = new MenuItem(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_TRUSTED_OVERRIDE"), new EventHandler(overrideValue));
					miPostOverOver.Index = 6;
					contMenu.MenuItems.Add(miPostOverOver);

					MenuItem miReconOver = new MenuItem(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_TEMP_TRUSTER_OVERRIDE"), new EventHandler(overrideValue));
					miReconOver.Index = 7;
					contMenu.MenuItems.Add(miReconOver);

					ProcessMenuItems(iPropertyValue, contMenu);
				}

				// Added for any data cell, including cells with no value object, where
				// OpenSiteComponentGroupProperty shows a message instead.
				MenuItem miQualifierValues = new MenuItem(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_OPEN_PLANT_GRP_QUALIFIER_VALUES"), new EventHandler(OpenSiteComponentGroupProperty));
				miQualifierValues.Index = 8;
				contMenu.MenuItems.Add(miQualifierValues);

			}	
		}
		#endregion

		#region public void trendValue(object sender, System.EventArgs e)

		/// <summary>
		/// Opens the shared trend window for the whole grid, listing its distinct site components,
		/// component properties and lookup properties.
		/// </summary>
		public void trendValue(object sender, System.EventArgs e)
		{
			MenuItem menuItem = sender as MenuItem;
			GridControl gridControlInstance = menuItem.Parent.GetContextMenu().SourceControl as GridControl;
            if (GridGroupPropsManagerHash[gridControlInstance] == null)
                return;
			int iRow = gridControlInstance.CurrentCell.RowIndex;
			int iCol = gridControlInstance.CurrentCell.ColIndex;

			GridGroupPropertiesManager gridControlManager = GridGroupPropsManagerHash [ gridControlInstance ] as GridGroupPropertiesManager;
			ArrayList arrColHeaderCell = gridControlManager.ColHeaderCellList;
			ArrayList arrRowHeaderCell = gridControlManager.RowHeaderCellList;

			BELLATORSiteComponents siteComponents = new BELLATORSiteComponents();
			BELLATORSiteComponentProperties compProps = new BELLATORSiteComponentProperties();

			int noOfRows = gridControlInstance.RowCount;
			ArrayList arrCompPropIDs = new ArrayList();
			// Rows 3..RowCount map to header list indexes 0..RowCount-3, so every data row is
			// visited.
			for(int iRow1=3;iRow1<=noOfRows;iRow1++)
			{
				GroupRowHeaderCell grp = arrRowHeaderCell[iRow1-3] as GroupRowHeaderCell;
				string cmpID = grp.ID;
				string propID = grp.PropertyID;

				object component = BELLATORModel.SiteComponentsObj.GetSiteComponentByID(cmpID);
				BELLATORSiteComponentProperty compProp = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(propID);

				if(component != null)
				{
					// Components are added once, and only exact BELLATORSiteComponent instances
					// count.
					if((!siteComponents.Contains(component)) && (component.GetType() == typeof(BELLATORSiteComponent)))
					{
						siteComponents.Add(component);
					}
				}

				if(compProp != null)
				{
					if((!compProps.Contains(compProp)) && (compProp.GetType() == typeof(BELLATORSiteComponentProperty)))
					{
						if(compProp.PropertyID != null)
						{
							// Properties with a PropertyID are deduplicated by that ID; those
							// without one are added once per distinct object.
							if(!arrCompPropIDs.Contains(compProp.PropertyID))
							{
								arrCompPropIDs.Add(compProp.PropertyID);
								compProps.Add(compProp);
							}
						}
						else
						{
							compProps.Add(compProp);
						}
					}
				}


			}
			BELLATORLookUpProperties lkups = new BELLATORLookUpProperties();
			int noOfCols = gridControlInstance.ColCount;
			// Each group property appears once per mode, so the Contains check keeps one lookup
			// property per group.
			for(int iCol1=3;iCol1<=noOfCols;iCol1++)
			{
				GroupColHeaderCell grp1 = arrColHeaderCell[iCol1-3] as GroupColHeaderCell;
				string lkupPropId = grp1.ID;
				object lkupProps = BELLATORModel.LookUpProperties.getLookUpPropertyForLkupPropID(lkupPropId);
				if(lkupProps != null)
				{
					if((!lkups.Contains(lkupProps)) && (lkupProps.GetType() == typeof(BELLATORLookUpProperty)))
					{
						lkups.Add(lkupProps);
					}
				}
			}

			rsComponentsTrend.PropertyCollection = compProps;
            rsComponentsTrend.SiteComponents = siteComponents;
            rsComponentsTrend.LookUpProperties = lkups;
            rsComponentsTrend.Text = "Trended Components Window :";
			// The shared window gets this controller's handler only once, however many times the
			// menu is used.
			if (!isTrendEventSet)
			{
                rsComponentsTrend.RecordedProperties += new ResultComponentsWindowGroupProp.SelectedPropertiesChanged(rsComponents_TrendedProperties);
				isTrendEventSet = true;
			}            
            rsComponentsTrend.BindGrid();
            // Shown modeless and owned by the main frame.
            rsComponentsTrend.TopMost = false;
			rsComponentsTrend.Owner = _bellatorApp.MainFrame;
			rsComponentsTrend.Show();

		}
		#endregion

		#region private void rsComponents_TrendedProperties(RecordingEventArgsGroupProperties e)

		/// <summary>
		/// Applies trend choices from the shared window: for each chosen component and chosen
		/// master property, group properties whose lookup is selected are marked trended in every
		/// project mode, and unselected ones are unmarked.
		/// </summary>
		private void rsComponents_TrendedProperties(RecordingEventArgsGroupProperties e)
		{
			for (int i = 0 ; i < e.SelectedSiteComponents.Count ; i++)
			{
				IComponent component = e.SelectedSiteComponents [ i ] as IComponent;
				CustomCollection propColl = component.GetProperties();
				IEnumerator itr = propColl.GetEnumerator();

				BELLATORSiteComponentProperties siteCompPropForBatchUpdate = new BELLATORSiteComponentProperties();

				while(itr.MoveNext())
				{
                    IProperty propObj = itr.Current as IProperty;				
					string mpID = propObj.GetMasterPropertyID();

					if(e.SelectedProperties.Contains(mpID))
					{
						CustomCollection propGrpColl = propObj.GetGroupProperties();
						IEnumerator itr1 = propGrpColl.GetEnumerator();
					
						BELLATORLookUpProperties lkups = new BELLATORLookUpProperties();

						while(itr1.MoveNext())
						{
							BELLATORSiteComponentGroupProperty grpPropObj = itr1.Current as BELLATORSiteComponentGroupProperty;
							string lkupPropID = grpPropObj.LookUpPropertiesID;

							if(e.SelectedLookUpProperties.Contains(lkupPropID))
							{								
								foreach(BELLATORMode mode in BELLATORModel.ProjectModes)
								{
									string mode_id = mode.ModeId;
									// The empty qualifier is passed, so only the value with no
									// qualifier is found for each mode.
									BELLATORSiteGroupPropertyQualifierValue sgpqvalue = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetQualifierValueObject(grpPropObj.GroupPropertyID, "", mode_id);
									if(sgpqvalue != null)
									{
										sgpqvalue.IsTrended = true ;
									}
								}
							}

							if(e.UnSelectedLookUpProperties.Contains(lkupPropID))
							{
								foreach(BELLATORMode mode in BELLATORModel.ProjectModes)
								{
									string mode_id = mode.ModeId;									
									BELLATORSiteGroupPropertyQualifierValue sgpqvalue = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetQualifierValueObject(grpPropObj.GroupPropertyID, "", mode_id);
									if(sgpqvalue != null)									
									{										
										sgpqvalue.IsTrended = false ;
									}
								}
							}
						}						
					}
				}
				// One batch update call per selected component.
				_bellatorApp.DBManagerObj.ExecuteBatchUpdate(siteCompPropForBatchUpdate);
			}
		}
		#endregion

		#region public void recordValue(object sender, System.EventArgs e)

		/// <summary>
		/// Same collection as trendValue, but it fills and shows the shared record window instead.
		/// </summary>
		public void recordValue(object sender, System.EventArgs e)
		{
			MenuItem menuItem = sender as MenuItem;
			GridControl gridControlInstance = menuItem.Parent.GetContextMenu().SourceControl as GridControl;
            if (GridGroupPropsManagerHash[gridControlInstance] == null)
                return;
			int iRow = gridControlInstance.CurrentCell.RowIndex;
			int iCol = gridControlInstance.CurrentCell.ColIndex;

			GridGroupPropertiesManager gridControlManager = GridGroupPropsManagerHash [ gridControlInstance ] as GridGroupPropertiesManager;
			ArrayList arrColHeaderCell = gridControlManager.ColHeaderCellList;
			ArrayList arrRowHeaderCell = gridControlManager.RowHeaderCellList;

			BELLATORSiteComponents siteComponents = new BELLATORSiteComponents();
			BELLATORSiteComponentProperties compProps = new BELLATORSiteComponentProperties();

			int noOfRows = gridControlInstance.RowCount;
			ArrayList arrCompPropIDs = new ArrayList();
			for(int iRow1=3;iRow1<=noOfRows;iRow1++)
			{
                GroupRowHeaderCell grp = arrRowHeaderCell[iRow1 - 3] as GroupRowHeaderCell;
                string cmpID = grp.ID;
                string propID = grp.PropertyID;

				object component = BELLATORModel.SiteComponentsObj.GetSiteComponentByID(cmpID);
				BELLATORSiteComponentProperty compProp = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(propID);

				if(component != null)
				{
					if((!siteComponents.Contains(component)) && (component.GetType() == typeof(BELLATORSiteComponent)))
					{
						siteComponents.Add(component);
					}
				}

				if(compProp != null)
				{
					if((!compProps.Contains(compProp)) && (compProp.GetType() == typeof(BELLATORSiteComponentProperty)))
					{
						if(compProp.PropertyID != null)
						{
							if(!arrCompPropIDs.Contains(compProp.PropertyID))
							{
								arrCompPropIDs.Add(compProp.PropertyID);
								compProps.Add(compProp);
							}
						}
						else
						{						
							compProps.Add(compProp);
						}
					}
				}                
			}
			BELLATORLookUpProperties lkups = new BELLATORLookUpProperties();
			int noOfCols = gridControlInstance.ColCount;
			for(int iCol1=3;iCol1<=noOfCols;iCol1++)
			{
				GroupColHeaderCell grp1 = arrColHeaderCell[iCol1-3] as GroupColHeaderCell;
				string lkupPropId = grp1.ID;
				object lkupProps = BELLATORModel.LookUpProperties.getLookUpPropertyForLkupPropID(lkupPropId);
				if(lkupProps != null)
				{
					if((!lkups.Contains(lkupProps)) && (lkupProps.GetType() == typeof(BELLATORLookUpProperty)))
					{
						lkups.Add(lkupProps);
					}
				}
			}

			rsComponentsRecord.PropertyCollection = compProps;
            rsComponentsRecord.SiteComponents = siteComponents;
            rsComponentsRecord.LookUpProperties = lkups;
            rsComponentsRecord.Text = "Recorded Components Window :";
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
		#endregion

		#region private void rsComponents_RecordedProperties(RecordingEventArgsGroupProperties e)

		/// <summary>
		/// Applies record choices from the shared window as trendValue's handler does, but sets
		/// IsTracked instead of IsTrended.
		/// </summary>
		private void rsComponents_RecordedProperties(RecordingEventArgsGroupProperties e)
		{
			for (int i = 0 ; i < e.SelectedSiteComponents.Count ; i++)
			{
				IComponent component = e.SelectedSiteComponents [ i ] as IComponent;
				CustomCollection propColl = component.GetProperties();
				IEnumerator itr = propColl.GetEnumerator();

				BELLATORSiteComponentProperties siteCompPropForBatchUpdate = new BELLATORSiteComponentProperties();

				while(itr.MoveNext())
				{
                    IProperty propObj = itr.Current as IProperty;				
					string mpID = propObj.GetMasterPropertyID();

					if(e.SelectedProperties.Contains(mpID))
					{
						CustomCollection propGrpColl = propObj.GetGroupProperties();
						IEnumerator itr1 = propGrpColl.GetEnumerator();
					
						BELLATORLookUpProperties lkups = new BELLATORLookUpProperties();

						while(itr1.MoveNext())
						{
							BELLATORSiteComponentGroupProperty grpPropObj = itr1.Current as BELLATORSiteComponentGroupProperty;
							string lkupPropID = grpPropObj.LookUpPropertiesID;

							if(e.SelectedLookUpProperties.Contains(lkupPropID))
							{								
								foreach(BELLATORMode mode in BELLATORModel.ProjectModes)
								{
									string mode_id = mode.ModeId;
									BELLATORSiteGroupPropertyQualifierValue sgpqvalue = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetQualifierValueObject(grpPropObj.GroupPropertyID, "", mode_id);
									if(sgpqvalue != null)
									{
										sgpqvalue.IsTracked = true ;
									}
								}
							}

							if(e.UnSelectedLookUpProperties.Contains(lkupPropID))
							{
								foreach(BELLATORMode mode in BELLATORModel.ProjectModes)
								{
									string mode_id = mode.ModeId;									
									BELLATORSiteGroupPropertyQualifierValue sgpqvalue = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetQualifierValueObject(grpPropObj.GroupPropertyID, "", mode_id);
									if(sgpqvalue != null)									
									{										
										sgpqvalue.IsTracked = false ;
									}
								}
							}
						}						
					}
				}
				_bellatorApp.DBManagerObj.ExecuteBatchUpdate(siteCompPropForBatchUpdate);
			}
		}
		#endregion

		#region public void viewTrend(object sender, System.EventArgs e)

		/// <summary>
		/// Opens a trend for the current cell's value, using the clicked subitem's text as the
		/// scheme and the column's UI unit.
		/// </summary>
		public void viewTrend(object sender, System.EventArgs e)
		{
			MenuItem trendValue = sender as MenuItem;
			string hType = trendValue.Text;

			MenuItem viewTrendList = trendValue.Parent as MenuItem;
			
			// The subitem's parent is the "View trend" item, and its context menu gives the grid
			// that was right-clicked.
			ContextMenu contMenu = viewTrendList.GetContextMenu();
			GridControl gridControlInstance = contMenu.SourceControl as GridControl;
            if (GridGroupPropsManagerHash[gridControlInstance] == null)
                return;

			int iRow = gridControlInstance.CurrentCell.RowIndex;
			int iCol = gridControlInstance.CurrentCell.ColIndex;

            GridGroupPropertiesManager gridControlManager = GridGroupPropsManagerHash[gridControlInstance] as GridGroupPropertiesManager;            
            ArrayList arrRowHeaderCell = gridControlManager.RowHeaderCellList;
			ArrayList arrColHeaderCell = gridControlManager.ColHeaderCellList;

			GroupRowHeaderCell rowHeaderCell = arrRowHeaderCell [ iRow - 3 ] as GroupRowHeaderCell;
			string siteComponentID = rowHeaderCell.ID;
            string qualifierID = gridControlManager.QualifierID;

            GroupColHeaderCell colHeaderCell = arrColHeaderCell[iCol - 3] as GroupColHeaderCell;
			string mode = colHeaderCell.ModeID;
            string groupPropertyID = colHeaderCell.PropertyID;
            string siteGroupPropertyID = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteGroupPropID(groupPropertyID, siteComponentID);

			string uiUOMID = colHeaderCell.UIUOMId;

			object propValueObj = GetGroupPropertyValueObject ( gridControlManager , iRow, iCol );
			// No trend is shown for a cell without a value object.
			if(propValueObj == null)
				return;
			IPropertyValue iPropValue = propValueObj as IPropertyValue;				
			_bellatorApp.LRRUIManagerObj.ShowTrend(hType, iPropValue, uiUOMID);
		}
		#endregion

		#region private void overrideValue(object sender, System.EventArgs e)

		/// <summary>
		/// Runs an override or trust action from the menu on the current cell's value; the clicked
		/// item's Index selects the action.
		/// </summary>
		private void overrideValue(object sender, EventArgs e)
		{
			MenuItem miOverride = sender as MenuItem;
			ContextMenu contMenu = miOverride.GetContextMenu();

			GridControl gridControlInstance = contMenu.SourceControl as GridControl;
            if (GridGroupPropsManagerHash[gridControlInstance] == null)
                return;

			int iRow = gridControlInstance.CurrentCell.RowIndex;
			int iCol = gridControlInstance.CurrentCell.ColIndex;

            GridGroupPropertiesManager gridControlManager = GridGroupPropsManagerHash[gridControlInstance] as GridGroupPropertiesManager;            
            ArrayList arrRowHeaderCell = gridControlManager.RowHeaderCellList;
			ArrayList arrColHeaderCell = gridControlManager.ColHeaderCellList;
			
			GroupRowHeaderCell rowHeaderCell = arrRowHeaderCell [ iRow - 3 ] as GroupRowHeaderCell;
            string groupPropertyID = rowHeaderCell.PropertyID;
			string uiUOMID = rowHeaderCell.UIUOMId;
            string qualifierID = gridControlManager.QualifierID;

			GroupColHeaderCell colHeaderCell = arrColHeaderCell [ iCol - 3 ] as GroupColHeaderCell;

			string mode = colHeaderCell.ModeID;
			string id = colHeaderCell.ID;
			string siteGroupPropertyID = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteGroupPropID(groupPropertyID, id);
			object propValueObj = GetGroupPropertyValueObject(gridControlManager,iRow,iCol);
			
			if (propValueObj != null)
			{
				IPropertyValue iPropValue = propValueObj as IPropertyValue;
				switch (miOverride.Index)
				{
					// Index 1 turns the override off: bindings are swapped for mode "1" and
					// cascaded bindings removed for other modes, then the value reverts to its
					// stored pre-override value.
					case 1:
						iPropValue.SetOverrideState(false);
						if (colHeaderCell.ModeID == "1")
						{
							_bellatorApp.SwapGroupPropBindings(propValueObj, true);
							iPropValue.SetPropertyValue(iPropValue.GetActualOverridedValue());
						}
						else
						{
							_bellatorApp.RemoveCascadedBindings(propValueObj, siteGroupPropertyID, id, qualifierID, false);
							iPropValue.SetPropertyValue(iPropValue.GetActualOverridedValue());
						}
						// With the override now off, PopulateGroupOverrides removes the value's
						// override record.
						PopulateGroupOverrides(iPropValue, siteGroupPropertyID, qualifierID);						
						SetCellToolTipText(iPropValue,gridControlInstance.Model[iRow,iCol], uiUOMID);
						break;
					// Indexes 2-4 set trusted states "0", "1" and "2"; indexes 5-7 set confidence
					// "3", "1" and "2" together with trusted state "-1".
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
				// Check marks and cell colours are refreshed from the value's new state.
				ProcessMenuItems(iPropValue, contMenu);
				SetColor(iPropValue, gridControlInstance.Model[iRow,iCol]);				
			}
        }

		#endregion

		#region private void iPropValue_DataConfidenceValueChanged(object sender, EventArgs e)

		/// <summary>
		/// Keeps the override record's confidence level in step with the value;
		/// PopulateGroupOverrides subscribes it when an override is recorded.
		/// </summary>
		private void iPropValue_DataConfidenceValueChanged(object sender, EventArgs e)
		{
			IPropertyValue iPropValue = sender as IPropertyValue;
			string valuePropID = iPropValue.GetID();
			BELLATORGroupOverride grpOverrideObj = BELLATORModel.ChildModel.GroupOverrides.GetOverrideObjectByValueID(valuePropID);
			if (grpOverrideObj != null)
			{
				grpOverrideObj.DataConfidenceLevelID = iPropValue.GetDataConfidenceLevelID();
			}

		}
		#endregion

		#region private void OpenSiteComponentGroupProperty(object sender, System.EventArgs e)
		/// <summary>
		/// Opens the qualifier-values dialog for the current cell's value in its mode; cells with
		/// no value or no mode get a message.
		/// </summary>
		private void OpenSiteComponentGroupProperty(object sender, EventArgs e)
		{
			MenuItem menuItem = sender as MenuItem;
			GridControl gridControlInstance = menuItem.Parent.GetContextMenu().SourceControl as GridControl;	
            if (GridGroupPropsManagerHash[gridControlInstance] == null)
                return;					

			int iRow = gridControlInstance.CurrentCell.RowIndex;
			int iCol = gridControlInstance.CurrentCell.ColIndex;
			BELLATORSiteGroupPropertyQualifierValues qualifierColl = new BELLATORSiteGroupPropertyQualifierValues();
			GridGroupPropertiesManager gridGroupPropsMgr = GridGroupPropsManagerHash [ gridControlInstance ] as GridGroupPropertiesManager;
			object propValueObj = GetGroupPropertyValueObject(gridGroupPropsMgr,iRow,iCol);

            ArrayList arrRowHeaderCell = gridGroupPropsMgr.RowHeaderCellList;
			GroupRowHeaderCell rowHeaderCell = arrRowHeaderCell [ iRow - 3 ] as GroupRowHeaderCell;
			string id = rowHeaderCell.ID;
			ArrayList arrColHeaderCell = gridGroupPropsMgr.ColHeaderCellList;

			GroupColHeaderCell colHeaderCell = arrColHeaderCell [ iCol - 3 ] as GroupColHeaderCell;

			string modeID = colHeaderCell.ModeID;
			string propertyID = colHeaderCell.PropertyID;

			if (propValueObj == null || modeID == "")
			{
				MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_QUALIFIER_NOTEXISTS",	"SID_LABEL", MessageBoxButtons.OK,	MessageBoxIcon.Exclamation);
				return;
			}
			// The dialog is given a collection holding only this one value.
			qualifierColl.Add(propValueObj);
			SiteComponentGroupProperty siteCompGrpProp = new SiteComponentGroupProperty(qualifierColl);
			siteCompGrpProp.Text = siteCompGrpProp.Text + " - Mode: " + BELLATORModel.Modes.GetModeByID(modeID).ModeName;
			// These static fields are set before the modal dialog opens.
			BELLATORFormulaDataStore.ModeID = modeID;
			BELLATORFormulaDataStore.ShowGroupedAttributes = true;
			BELLATORSiteGroupPropertyQualifierValue sgpqVal = propValueObj as BELLATORSiteGroupPropertyQualifierValue;
			string sgpqValID = sgpqVal.SiteGroupPropertyQualifierValueID;
			// When the value has a fractional source, its ID, group property, lookup property and
			// lookup qualifier are copied to the data store, with a null qualifier stored as "".
			if (BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetSiteCompGroupPropFracValFromID(sgpqValID) != null)
			{
				BELLATORFormulaDataStore.SourceObjectID =  BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetSiteCompGroupPropFracValFromID(sgpqValID).SiteGroupPropertyQualifierValueID;
				BELLATORFormulaDataStore.SourcePropertyID = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetSiteCompGroupPropFracValFromID(sgpqValID).GroupPropertyID;
				BELLATORFormulaDataStore.SourceLookupPropertyID = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetSiteCompGroupPropFracValFromID(sgpqValID).LookUpPropertiesID;
				BELLATORFormulaDataStore.SourceLookupQualifierID = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetSiteCompGroupPropFracValFromID(sgpqValID).LookUpQualifierID == null ? "" : BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetSiteCompGroupPropFracValFromID(sgpqValID).LookUpQualifierID;
			}
			siteCompGrpProp.ShowDialog();
		}
		#endregion

		#region private void BindingManager_BindingCalled(object source, object target)
		/// <summary>
		/// Redraws a bound cell after its value object changed: the text is converted to the column
		/// header's UI unit, formatted when untyped, and colours and tip are reapplied.
		/// </summary>
		private void BindingManager_BindingCalled(object source, object target)
		{
			object s = source;
			object t = target;
            GridStyleInfo gridStyleInfo = target as GridStyleInfo;
			GridControl gridControlInstance = gridStyleInfo.GetActiveGridView() as GridControl;

			// The cell position comes from the changed style's identity, so it follows the address
			// set by the last rebind.
			int iRow = gridStyleInfo.CellIdentity.RowIndex;
			int iCol = gridStyleInfo.CellIdentity.ColIndex;

			if(GridGroupPropsManagerHash [ gridControlInstance ] != null)
			{
				GridGroupPropertiesManager gridControlManager = GridGroupPropsManagerHash [ gridControlInstance ] as GridGroupPropertiesManager;            
                ArrayList arrRowHeaderCell = gridControlManager.RowHeaderCellList;
                ArrayList arrColHeaderCell = gridControlManager.ColHeaderCellList;

                GroupColHeaderCell colHeaderCell = arrColHeaderCell[iCol - 3] as GroupColHeaderCell;
                string groupPropertyID = colHeaderCell.PropertyID;
                string uiUOMID = colHeaderCell.UIUOMId;
            
                string uomID = null;
                
				object propValueObj = GetGroupPropertyValueObject(gridControlManager,iRow,iCol);
				if (propValueObj != null)
				{
					IPropertyValue iPropValue = propValueObj as IPropertyValue;
                    string val = iPropValue.GetPropertyValue();
                
                    uomID = iPropValue.GetUOMID();
					if (uiUOMID != null && uiUOMID.Trim() != "" && uiUOMID != uomID)
                    {
                        val = iPropValue.GetPropertyValueForUOM(uomID, uiUOMID, val);
                    }
                    string dataType = iPropValue.GetDataType();
                    if (dataType == null || dataType.Trim() == "")
                    {
                        val = Utilities.FormatNumber(val,_bellatorApp);
                    }
					gridStyleInfo.Text = val;
					SetColor(iPropValue,gridControlInstance.Model[iRow,iCol]);
					SetCellToolTipText(iPropValue,gridControlInstance.Model[iRow,iCol], uiUOMID);

				}
			}
		}
		#endregion

		#region private void gridControlInstance_ResizingColumns(object sender, Syncfusion.Windows.Forms.Grid.GridResizingColumnsEventArgs e)
		private void gridControlInstance_ResizingColumns(object sender, GridResizingColumnsEventArgs e)
		{
			GridControl gridControlInstance = sender as GridControl;
			// Resizing is cancelled when the utility says the left column of the range is a hidden
			// one.
			if(GroupedViewUtilities.StopResizeHiddenColumns(gridControlInstance, e.Columns.Left))
				e.Cancel = true;		
		}
		#endregion

		#region private void gridControlInstance_CurrentCellKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		/// <summary>
		/// Blocks Delete, Backspace and Ctrl+V when the active selection starts above the data rows
		/// or the current column is left of the data columns.
		/// </summary>
		private void gridControlInstance_CurrentCellKeyDown(object sender, KeyEventArgs e)
		{
			GridControl gridControlInstance = sender as GridControl;
			int iCol = gridControlInstance.CurrentCell.ColIndex;
			GridRangeInfoList selRanges = new GridRangeInfoList();
			gridControlInstance.Selections.GetSelectedRanges(out selRanges, true);
			int tRow = selRanges.ActiveRange.Top;
			if ((tRow < DATA_ROW_START || iCol < DATA_COL_START)  &&(e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back || (e.Control && e.KeyCode == Keys.V)))
			{
				e.Handled = true;
			}
		}
		#endregion

		#region private void gridControlInstance_CurrentCellKeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)

		private void gridControlInstance_CurrentCellKeyPress(object sender, KeyPressEventArgs e)
		{
			// Key handling for unit editing is shared with other views through the utility.
			GroupedViewUtilities.HandleUOMEditingKeyPress(sender, e, PROPERTIES_COL);
		}
		#endregion

		#region private void gridManager_ForeColorChanged(object sender, ColorEventArgs e)

		/// <summary>
		/// Finds the grid whose manager raised the event and sets the cell's text colour from the
		/// value object; the scan stops at the first match.
		/// </summary>
		private void gridManager_ForeColorChanged(object sender, ColorEventArgs e)
		{
			GridGroupPropertiesManager gridManager = sender as GridGroupPropertiesManager;
			IDictionaryEnumerator itr = GridGroupPropsManagerHash.GetEnumerator();			
			while(itr.MoveNext())
			{
				GridGroupPropertiesManager gridMgr = itr.Value as GridGroupPropertiesManager;
				if(gridMgr == gridManager)
				{
					GridControl grid = itr.Key as GridControl;					
					IPropertyValue iPropValue = e.PropValueObj as IPropertyValue;
					grid.Model[e.Row, e.Col].TextColor = iPropValue.GetForeColor();                    
					return;
				}				
			}
		}
		#endregion

		#region private void gridManager_BackColorChanged(object sender, ColorEventArgs e)

		/// <summary>
		/// As the fore-colour handler, but sets the cell's back colour.
		/// </summary>
		private void gridManager_BackColorChanged(object sender, ColorEventArgs e)
		{
			GridGroupPropertiesManager gridManager = sender as GridGroupPropertiesManager;
			IDictionaryEnumerator itr = GridGroupPropsManagerHash.GetEnumerator();			
			while(itr.MoveNext())
			{
				GridGroupPropertiesManager gridMgr = itr.Value as GridGroupPropertiesManager;
				if(gridMgr == gridManager)
				{
					GridControl grid = itr.Key as GridControl;					
					IPropertyValue iPropValue = e.PropValueObj as IPropertyValue;					
					grid.Model[e.Row, e.Col].BackColor = iPropValue.GetBackColor();                    
					return;
				}				
			}
		}
		#endregion

		#region private void gridControlInstance_Paint(object sender, System.Windows.Forms.PaintEventArgs e)

		/// <summary>
		/// Paints the manager's header text (such as "Type: 4 Items") over row 0 in the
		/// column-header style's font and colour.
		/// </summary>
		private void gridControlInstance_Paint(object sender, PaintEventArgs e)
		{
			GridControl gridControlInstance = sender as GridControl;
			if(GridGroupPropsManagerHash [ gridControlInstance ] != null)
			{
				GridGroupPropertiesManager gridManager = GridGroupPropsManagerHash [ gridControlInstance ] as GridGroupPropertiesManager;
				Syncfusion.Windows.Forms.Grid.GridStyleInfo topHeader = gridControlInstance.BaseStylesMap["Column Header"].StyleInfo;
	
				// The text rectangle starts at the scroll pixel positions of row 0 and column 0,
				// spans the grid's width and takes row 0's height.
				int hScrollPos = gridControlInstance.RowIndexToVScrollPixelPos(0);
				int vScrollPos = gridControlInstance.ColIndexToHScrollPixelPos(0);
				int displayRowHeight = gridControlInstance.RowHeights[0];
				StringFormat strFmt = new StringFormat();
				strFmt.Alignment = StringAlignment.Near;
				strFmt.LineAlignment = StringAlignment.Center;

				Graphics g = e.Graphics;
				int width = gridControlInstance.Width;
				g.DrawString(gridManager.HeaderText, topHeader.GdipFont, 
					new SolidBrush(topHeader.TextColor), 
					new RectangleF(hScrollPos, vScrollPos, width, displayRowHeight), 
					strFmt);

			}
		}

		#endregion

		#region private void _bellatorApp_ReconnectCompleted(object sender, EventArgs e)

		/// <summary>
		/// Rebinds and redraws every grid after the application reconnects.
		/// </summary>
		private void _bellatorApp_ReconnectCompleted(object sender, EventArgs e)
		{
			IDictionaryEnumerator itr = GridGroupPropsManagerHash.GetEnumerator();
			while(itr.MoveNext())
			{                
                GridControl gridControlInstance = (GridControl)itr.Key;
                GridGroupPropertiesManager gridControlManager = (GridGroupPropertiesManager)itr.Value;
				InitializeGroupPropertyValues(gridControlInstance, gridControlManager);				
			}
        }
        #endregion

		#region private void RunControllerObj_RunCycleCompleted(object sender, EventArgs e)
		private void RunControllerObj_RunCycleCompleted(object sender, EventArgs e)
		{
			
		}
		#endregion

		#region private void gridControlInstance_RowsMoving(object sender, Syncfusion.Windows.Forms.Grid.GridRangeMovingEventArgs e)
		/// <summary>
		/// Rejects any row move into or out of the caption rows; allowed moves are recorded and
		/// applied to the row header list.
		/// </summary>
		private void gridControlInstance_RowsMoving(object sender, GridRangeMovingEventArgs e)
		{
			GridControl gridControlInstance = sender as GridControl;
			// For example, moving row 2 or dropping a row at index 1 is cancelled.
			if(e.Target < DATA_ROW_START || e.From < DATA_ROW_START)
			{
				e.Cancel = true;
			}
			else
			{            
				// Source, count and target go into three parallel lists on the persistence helper,
				// which SaveGridSettings later stores with the layout.
				_gridPersistance._arrGridRowMove[0].Add(e.From);
				_gridPersistance._arrGridRowMove[1].Add(e.Count);            
				_gridPersistance._arrGridRowMove[2].Add(e.Target);

				if(GridGroupPropsManagerHash [ gridControlInstance ] != null)
				{
					GridGroupPropertiesManager gridGroupPropsManager = GridGroupPropsManagerHash [ gridControlInstance ] as GridGroupPropertiesManager;
                    // The header list is reordered now so it matches the rows after the move.
                    GroupedViewUtilities.RowMovement(e.From, e.Target, e.Count, gridGroupPropsManager.RowHeaderCellList, DATA_COL_START);
				}
			}
		}

		#endregion

		#region private void gridControlInstance_RowsMoved(object sender, Syncfusion.Windows.Forms.Grid.GridRangeMovedEventArgs e)
		/// <summary>
		/// After rows move, values are rebound at their new cells and the sort glyph is cleared,
		/// since the rows are no longer in sorted order.
		/// </summary>
		private void gridControlInstance_RowsMoved(object sender, GridRangeMovedEventArgs e)
		{
			GridControl gridControlInstance = sender as GridControl;						
			if(GridGroupPropsManagerHash [ gridControlInstance ] != null)
			{
				GridGroupPropertiesManager gridGroupPropsManager = GridGroupPropsManagerHash [ gridControlInstance ] as GridGroupPropertiesManager;			
				InitializeGroupPropertyValues(gridControlInstance,gridGroupPropsManager);
				if(gridControlInstance.CurrentCell.IsEditing)
					gridControlInstance.CurrentCell.EndEdit();
				for(int iCol = PROPERTIES_COL ; iCol <= gridControlInstance.ColCount;iCol++)
				{
					if(gridControlInstance[PROPERTIES_ROW,iCol].CellType == "ColumnHeaderCell")
					{
						gridControlInstance[PROPERTIES_ROW,iCol].CellType = "Header";
						break;
					}
				}
			}
		}

		#endregion

		#region private void gridControlInstance_SelectionChanged(object sender, GridSelectionChangedEventArgs e)
		/// <summary>
		/// A mouse drag over row 0 in the data area is widened to cover the whole group's mode
		/// block and turns the column move buttons on; other selections turn them off.
		/// </summary>
		private void gridControlInstance_SelectionChanged(object sender, GridSelectionChangedEventArgs e)
		{
			GridControl gridControlInstance = sender as GridControl;

			if (e.Range.Top == HEADER_ROW && e.Range.Left >= DATA_COL_START)
			{
				
				// Only selections made by dragging the mouse are handled; others return with the
				// buttons left as they are.
				if(e.Reason != GridSelectionReason.MouseMove)
					return;

				int selectedModesCount = 0;
				ArrayList arrListModes = new ArrayList();
				// The first and last modes marked for view give the mode IDs expected at the
				// selection's edges.
				foreach (BELLATORMode mode in BELLATORModel.ProjectModes)
				{
					if (mode.ViewSelection)
					{
						selectedModesCount += 1;
						arrListModes.Add(mode);
					}
				}
				string fromModeId = null;
				string toModeId = null;
				if (arrListModes.Count > 0)
				{
					BELLATORMode fromMode = arrListModes[0] as BELLATORMode;
					BELLATORMode toMode = arrListModes[arrListModes.Count-1] as BELLATORMode;
					fromModeId = fromMode.ModeId;
					toModeId = toMode.ModeId;
				}

				if (GridGroupPropsManagerHash [ gridControlInstance ] != null)
				{
					GridGroupPropertiesManager gridControlManager = GridGroupPropsManagerHash [ gridControlInstance ] as GridGroupPropertiesManager;
					ArrayList arrColHeaderCell = gridControlManager.ColHeaderCellList;
					GroupColHeaderCell colHeaderCell1 = arrColHeaderCell[e.Range.Left - DATA_COL_START] as GroupColHeaderCell;
					GroupColHeaderCell colHeaderCell2 = arrColHeaderCell[e.Range.Right- DATA_COL_START] as GroupColHeaderCell;
					if (colHeaderCell1.ModeID == fromModeId && colHeaderCell2.ModeID == toModeId)
					{
						BELLATORMode projectFirstMode = BELLATORModel.ProjectModes[0];
						BELLATORMode projectLastMode = BELLATORModel.ProjectModes[BELLATORModel.ProjectModes.Count - 1];
						// Widening assumes numeric mode IDs that follow project order. With
						// project modes 1..4 shown in columns 3..6, a selection of columns 4..5
						// (modes 2 and 3) gives 2-1 = 1 and 4-3 = 1, so it grows to 3..6 across
						// all rows.
						int leftRelativeCount = Int32.Parse(fromModeId, SymConverter.Culture) - Int32.Parse(projectFirstMode.ModeId, SymConverter.Culture);
						int rightRealativeCount = Int32.Parse(projectLastMode.ModeId, SymConverter.Culture) - Int32.Parse(toModeId, SymConverter.Culture);
						int startCol = e.Range.Left - leftRelativeCount;
						int endCol = e.Range.Right + rightRealativeCount;
						gridControlInstance.Selections.ChangeSelection(gridControlInstance.Selections.Ranges.ActiveRange, GridRangeInfo.Cells(HEADER_ROW, startCol, gridControlInstance.RowCount, endCol), false);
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
		#endregion

		#region private void gridControlInstance_ColsMoving(object sender, Syncfusion.Windows.Forms.Grid.GridRangeMovingEventArgs e)
		/// <summary>
		/// Applies a column move to the column header list, then records it in the persistence
		/// helper's three parallel lists (from, count, target).
		/// </summary>
		private void gridControlInstance_ColsMoving(object sender, GridRangeMovingEventArgs e)
		{
			GridControl gridControlInstance = sender as GridControl;
			if(GridGroupPropsManagerHash [ gridControlInstance ] != null)
			{
				GridGroupPropertiesManager gridControlManager = GridGroupPropsManagerHash [ gridControlInstance ] as GridGroupPropertiesManager;
                GroupedViewUtilities.ColMovement(e.From, e.Target, e.Count, gridControlManager.ColHeaderCellList, DATA_COL_START);                
			}
			_gridPersistance._arrGridColMove[0].Add(e.From);
			_gridPersistance._arrGridColMove[1].Add(e.Count);
			_gridPersistance._arrGridColMove[2].Add(e.Target);            			
		}
		#endregion

		
		#region private void Model_ClipboardPaste(object sender, Syncfusion.Windows.Forms.Grid.GridCutPasteEventArgs e)

		/// <summary>
		/// Pastes tab-separated clipboard text into the selected ranges. Values go only to editable
		/// value cells in visible modes, each through changePropertyValue, and the grid's own paste
		/// is suppressed.
		/// </summary>
		private void Model_ClipboardPaste(object sender, GridCutPasteEventArgs e)
		{                			
			GridModel gridModel = sender as GridModel;   
			gridModel.CurrentCellInfo.GridView.CurrentCell.EndEdit();
			GridControl gridControlInstance = gridModel.CurrentCellInfo.GridView as GridControl;
            if (GridGroupPropsManagerHash[gridControlInstance] == null)
            {
                return;
            }
			GridGroupPropertiesManager gridControlManager = GridGroupPropsManagerHash[gridControlInstance] as GridGroupPropertiesManager;
			IDataObject iData = System.Windows.Forms.Clipboard.GetDataObject();
			if(iData.GetDataPresent(typeof(System.String))) 
			{                
				string strData = (string)iData.GetData(typeof(System.String));
				string pasteData = strData;
				// Rows split on CRLF and columns on tab; each range restarts at the first
				// clipboard row.
				string [] strRows = pasteData.Split(new string[] { "\r\n" }, StringSplitOptions.None);                
				GridRangeInfoList ranges;
				if(gridControlInstance.Selections.GetSelectedRanges(out ranges, true)) 
				{
					foreach(GridRangeInfo range in ranges)
					{
						int arrRowCount = 0;
						for(int iRow = range.Top; iRow <= range.Bottom; iRow++) 
						{
							if (arrRowCount < strRows.Length)
							{
								string str = strRows[arrRowCount++];
								int pos = 0;
								string[] strCols = str.Split(new char[]{'\t'});
								for(int iCol = range.Left; iCol <= range.Right; iCol++) 
								{
									if(pos < strCols.Length) 
									{
										string strCol = strCols[pos++];                                        
										// Caption and name cells still use up a clipboard value;
										// they are skipped without writing it.
										if (iRow < DATA_ROW_START || iCol < DATA_COL_START)
										{
											continue;
										}
										ArrayList arrColHeaderCell = gridControlManager.ColHeaderCellList;
										GroupColHeaderCell colHeaderCell = arrColHeaderCell[iCol - DATA_COL_START] as GroupColHeaderCell;
										string modeID = colHeaderCell.ModeID;
										BELLATORMode mode = BELLATORModel.Modes.GetModeByID(modeID);
										if (!mode.ViewSelection)
										{
											// Columns of hidden modes give their value back:
											// pasting "1\t2" across columns 3..5 with column 4's
											// mode hidden writes 1 to column 3 and 2 to column 5.
											pos--;
											continue;
										}

										object propValueObj = GetGroupPropertyValueObject(gridControlManager,iRow,iCol);
										if (propValueObj != null)
										{
											IPropertyValue iPropValue = propValueObj as IPropertyValue;
											if(!iPropValue.GetEditableState() )
											{
												// Read-only cells and cells without a value object
												// use up their clipboard value and are skipped.
												continue;
											}
										}
										else
										{
											continue;
										}


										gridControlInstance[iRow, iCol].Text = strCol;
										// The string is passed in so changePropertyValue uses it
										// in place of the editor text.
										changePropertyValue(gridControlInstance, gridControlManager,iRow,iCol, strCol);
									}
								}
							}
						}
					}
					// Marked handled so the grid does not paste the same data again.
					e.Result = true;
					e.Handled = true;
				}
			}
		}
		#endregion

		#region private void gridControlInstance_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		/// <summary>
		/// Delete outside edit mode clears every value in the active selection, after checking all
		/// are editable and asking the user to confirm. Exceptions are logged.
		/// </summary>
		private void gridControlInstance_KeyDown(object sender, KeyEventArgs e)
		{               
			try
			{
				bool isValid = true;
				GridControl gridControl = sender as GridControl;

				if(e.KeyCode == Keys.Delete && !gridControl.CurrentCell.IsEditing)
				{
					GridRangeInfoList selRanges = new GridRangeInfoList();
					gridControl.Selections.GetSelectedRanges(out selRanges, true);

					int tRow = selRanges.ActiveRange.Top;
					int bRow = selRanges.ActiveRange.Bottom;
					int rCol = selRanges.ActiveRange.Right;
					int lCol = selRanges.ActiveRange.Left;

					GridGroupPropertiesManager gridControlManager = GridGroupPropsManagerHash [ gridControl ] as GridGroupPropertiesManager;
					ArrayList arrRowHeaderCell = gridControlManager.RowHeaderCellList;
					ArrayList arrColHeaderCell = gridControlManager.ColHeaderCellList;

                    if (GridGroupPropsManagerHash[gridControl] == null)
                    {
                        e.Handled = true;
                        return;
                    }


					// Pre-check pass: one read-only value blocks the whole deletion and marks the
					// key handled.
					for (int iRow = tRow; iRow <= bRow; iRow++)
					{
						for (int iCol = lCol; iCol <= rCol; iCol++)
						{
							GroupRowHeaderCell rowHeaderCell = arrRowHeaderCell [ iRow - 3 ] as GroupRowHeaderCell;
							string grpPropType = rowHeaderCell.GroupPropertyType;
                            
							GroupColHeaderCell colHeaderCell = arrColHeaderCell [ iCol - 3 ] as GroupColHeaderCell;							
							
							object propValueObj = GetGroupPropertyValueObject(gridControlManager, iRow, iCol);
							if (propValueObj != null)
							{
								IPropertyValue iPropValue = propValueObj as IPropertyValue;
								if(!iPropValue.GetEditableState() )
								{
									isValid = false;
									e.Handled = true;
									break;
								}
							}
						}
					}

					if (isValid)
					{
						DialogResult dialogResult = MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_DELETE_VALUE",
							"SID_LABEL",MessageBoxButtons.YesNo,MessageBoxIcon.Question);
						// Answering No leaves every value untouched.
						if(dialogResult == DialogResult.No)
						{
							e.Handled = true;
							return;
						}
						for (int iRow = tRow; iRow <= bRow; iRow++)
						{
							for (int iCol = lCol; iCol <= rCol; iCol++)
							{
                                // Name and unit columns are skipped; only data columns are
                                // cleared.
                                if (iCol < 3)
                                {
                                    continue;
                                }
                                cascadeChangesToPropValues(gridControl, gridControlManager, iRow, iCol);
							}
						}
					}
				}
            }
			catch(Exception exc)
			{
				MessageLogger.Logger.LogMessage(typeof(BELLATORSiteComponentGroupProperties), exc.Message);
			}
		}
		#endregion

		#region private object[,] SplitComponent(ArrayList custCollection, out int rowCount, out int colCount)

		/// <summary>
		/// Sorts the incoming collections into slots by item type, then builds one table row per
		/// property type pairing it with the site components that have that type.
		/// </summary>
		private object[,] SplitComponent(ArrayList custCollection, out int rowCount, out int colCount)
		{                              
			rowCount = 0;
			colCount = 0;
			ArrayList orderedColl = new ArrayList(SUPPORTED_COLLECTION_COUNT);
		
			for (int idx = 0 ; idx < SUPPORTED_COLLECTION_COUNT ; idx++)
			{
				orderedColl.Add(null);
			}
		
			IEnumerator itr = custCollection.GetEnumerator();
			while (itr.MoveNext())
			{
				CustomCollection coll = itr.Current as CustomCollection;
				// Entries that are not CustomCollections are ignored.
				if(coll == null)
				{
					continue;
				}
			
				Type colType = coll.ItemType;
						
				// Collections of unregistered item types are ignored, and a later collection of a
				// registered type replaces an earlier one.
				if(_hashCollectionIndex [ colType ] != null)
				{
					int ptrIndex = (int)_hashCollectionIndex [ colType ];
					orderedColl [ ptrIndex ] = coll;
				}
			}

			object [,] objCollection = null;
			try
			{
				// If no property-type collection was supplied the exception is logged and rowCount
				// stays 0, so LoadPanel builds no grids.
				BELLATORPropertyTypes propTypeColl = orderedColl [ 0 ] as BELLATORPropertyTypes;
				objCollection = new object [propTypeColl.Count, _hashCollectionIndex.Count];
				rowCount = propTypeColl.Count;
				colCount = _hashCollectionIndex.Count;
				int arrIndex = 0;
				IEnumerator itr1 = propTypeColl.GetEnumerator();
				while(itr1.MoveNext())
				{
					BELLATORPropertyType prType = itr1.Current as BELLATORPropertyType;
					string ptID = prType.ID;
					BELLATORSiteComponents tempHolder1 = orderedColl [ 1 ] as BELLATORSiteComponents;
					// Each property type gets its own filtered subset of the site components.
					BELLATORSiteComponents compColl = tempHolder1.FilterSiteComponentsByPropertyType(ptID);
					objCollection [ arrIndex, 0 ] = prType;
					objCollection [ arrIndex, 1 ] = compColl;
					arrIndex++;
				}
			}
			catch (Exception ex)
			{
				MessageLogger.Logger.LogMessage(this.GetType(), "Exception in splitting component :- " + ex.Message);
			}
			return objCollection;
		}
		#endregion						

		#region private object GetGroupPropertyValueObject

		/// <summary>
		/// Resolves the value object behind data cell (iRow, iCol): the row gives the component
		/// property, the column the group property and mode, and the manager the qualifier. The
		/// result is null when no value exists.
		/// </summary>
		private object GetGroupPropertyValueObject(GridGroupPropertiesManager gridControlManager,int iRow,int iCol)
		{
			ArrayList arrRowHeaderCell = gridControlManager.RowHeaderCellList;
			ArrayList arrColHeaderCell = gridControlManager.ColHeaderCellList;
            string qualifierID = gridControlManager.QualifierID;
            string propertyType = gridControlManager.PropertyType;

			GroupRowHeaderCell rowHeaderCell = arrRowHeaderCell [ iRow - 3 ] as GroupRowHeaderCell;

			GroupColHeaderCell colHeaderCell = arrColHeaderCell [ iCol - 3 ] as GroupColHeaderCell;

			string id = colHeaderCell.ID;
			string mode = colHeaderCell.ModeID;
			string propertyID = rowHeaderCell.PropertyID;
			string siteGroupPropertyID = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteGroupPropID(propertyID, id);
						
			return BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetQualifierValueObjectForPropertyMode
                (siteGroupPropertyID, id, qualifierID, mode);
        }
        #endregion

        #region private bool changePropertyValue

		private bool changePropertyValue(GridControl gridControl, GridGroupPropertiesManager gridControlManager ,int iRow, int iCol)
		{
			// The null string means the text is taken from the current cell's editor.
			return changePropertyValue(gridControl, gridControlManager, iRow, iCol, null);
		}

		/// <summary>
		/// Applies a new cell text to the value object. The text is taken from the edit control
		/// unless passed in, made culture neutral, and converted from the row's UI unit back to the
		/// stored unit. It returns false when the text does not fit the value's data type.
		/// </summary>
		private bool changePropertyValue(GridControl gridControl, GridGroupPropertiesManager gridControlManager ,int iRow, int iCol, string currentCellValue)
		{
			string strCurrentCellValue = gridControl.CurrentCell.Renderer.ControlText;
            if (currentCellValue != null)
                strCurrentCellValue = currentCellValue;
            // Culture-specific number formatting is removed before validation and unit conversion.
            strCurrentCellValue = Utilities.ConvertCultureSpecficToPlainString(strCurrentCellValue, _bellatorApp);
            

			ArrayList arrRowHeaderCell = gridControlManager.RowHeaderCellList;
			ArrayList arrColHeaderCell = gridControlManager.ColHeaderCellList;

			GroupRowHeaderCell rowHeaderCell = arrRowHeaderCell [ iRow - 3 ] as GroupRowHeaderCell;
            string qualifierID = gridControlManager.QualifierID;

			GroupColHeaderCell colHeaderCell = arrColHeaderCell [ iCol - 3 ] as GroupColHeaderCell;

			string mode = colHeaderCell.ModeID;
			string id = colHeaderCell.ID;
			string propertyID = rowHeaderCell.PropertyID;
            string siteGroupPropertyID = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteGroupPropID(propertyID, id);

			object propValueObj = GetGroupPropertyValueObject(gridControlManager,iRow,iCol); 

			if (propValueObj != null)
			{
				IPropertyValue iPropValue = propValueObj as IPropertyValue;
				if(!inputOutputValidation(iPropValue, strCurrentCellValue))
					return false;
				
                string oldValue = null;
                string newValue = null;
                newValue = iPropValue.GetUOMID();
                string tempValue = rowHeaderCell.UIUOMId;
                // The entered text is in the row's UI unit and is converted back to the value's
                // stored unit.
                string txt = iPropValue.GetPropertyValueForUOM(tempValue, newValue, strCurrentCellValue);
                {
					// Nothing is written unless the value supports override and the converted text
					// differs from what is stored.
					if (iPropValue.SupportsOverride() && iPropValue.GetPropertyValue() != txt)
                    {
                        // When the new text flips the override state, the current actual value is
                        // kept as the override value before the new text is written; mode "1"
                        // swaps bindings and other modes drop cascaded bindings.
                        bool oldOverrideState = iPropValue.GetOverrideState();
					    iPropValue.SetOverrideState(txt);
                        bool newOverrideState = iPropValue.GetOverrideState();
					    if (oldOverrideState != newOverrideState && colHeaderCell.ModeID == "1")
                        {
                            _bellatorApp.SwapGroupPropBindings(propValueObj, true);
                            iPropValue.SetOverrideValue(iPropValue.GetActualPropertyValue());
                        }
                        if (oldOverrideState != newOverrideState && colHeaderCell.ModeID != "1")
                        {
                            _bellatorApp.RemoveCascadedBindings(propValueObj, siteGroupPropertyID,id, qualifierID, true);
                            iPropValue.SetOverrideValue(iPropValue.GetActualPropertyValue());
                        }
                        iPropValue.SetPropertyValue(txt);
                        // The override record is then created, replaced or removed to match the
                        // new state, and the tip is redrawn in the row's unit.
                        PopulateGroupOverrides(iPropValue, siteGroupPropertyID, qualifierID);
                        SetCellToolTipText(iPropValue,gridControl.Model[iRow,iCol], tempValue);
                    }
                }
			}
			// Reached after validation passes, whether or not a value was written.
			return true;
		}

        /// <summary>
        /// Writes an empty value to the cell's value object through the same override path as
        /// changePropertyValue; used by Delete in gridControlInstance_KeyDown.
        /// </summary>
        private bool cascadeChangesToPropValues(GridControl gridControl, GridGroupPropertiesManager gridControlManager, int iRow, int iCol)
        {
            string strCurrentCellValue = "";
            ArrayList arrRowHeaderCell = gridControlManager.RowHeaderCellList;
            ArrayList arrColHeaderCell = gridControlManager.ColHeaderCellList;

            GroupRowHeaderCell rowHeaderCell = arrRowHeaderCell[iRow - 3] as GroupRowHeaderCell;
            string qualifierID = gridControlManager.QualifierID;

            GroupColHeaderCell colHeaderCell = arrColHeaderCell[iCol - 3] as GroupColHeaderCell;

            string mode = colHeaderCell.ModeID;
            string id = colHeaderCell.ID;
            string propertyID = rowHeaderCell.PropertyID;
            string siteGroupPropertyID = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteGroupPropID(propertyID, id);

            object propValueObj = GetGroupPropertyValueObject(gridControlManager, iRow, iCol);

            if (propValueObj != null)
            {
                IPropertyValue iPropValue = propValueObj as IPropertyValue;

                string oldValue = null;
                string newValue = null;
                newValue = iPropValue.GetUOMID();
                // Conversion here uses the column header cell's UI unit.
                string tempValue = colHeaderCell.UIUOMId;
                string txt = iPropValue.GetPropertyValueForUOM(tempValue, newValue, strCurrentCellValue);
                {
                    if (iPropValue.SupportsOverride() && iPropValue.GetPropertyValue() != txt)
                    {
                        bool oldOverrideState = iPropValue.GetOverrideState();
                        iPropValue.SetOverrideState(txt);
                        bool newOverrideState = iPropValue.GetOverrideState();
                        if (oldOverrideState != newOverrideState && colHeaderCell.ModeID == "1")
                        {
                            _bellatorApp.SwapGroupPropBindings(propValueObj, true);
                            iPropValue.SetOverrideValue(iPropValue.GetActualPropertyValue());
                        }
                        if (oldOverrideState != newOverrideState && colHeaderCell.ModeID != "1")
                        {
                            _bellatorApp.RemoveCascadedBindings(propValueObj, siteGroupPropertyID, id, qualifierID, true);
                            iPropValue.SetOverrideValue(iPropValue.GetActualPropertyValue());
                        }
                        iPropValue.SetPropertyValue(txt);
                        PopulateGroupOverrides(iPropValue, siteGroupPropertyID, qualifierID);
                        SetCellToolTipText(iPropValue, gridControl.Model[iRow, iCol], tempValue);
                    }
                }
            }
            return true;
		}
        #endregion

        #region private void changePropertyValueForUOM(GridControl gridControl, GridGroupPropertiesManager gridControlManager, int iRow, int iCol)

        /// <summary>
        /// Applies the unit just picked in row iRow's combo to that row. Every data cell is
        /// reconverted and reformatted, and the row header, the manager's unit hash and any open
        /// trend get the new unit.
        /// </summary>
        private void changePropertyValueForUOM(GridControl gridControl, GridGroupPropertiesManager gridControlManager, int iRow, int iCol)
        {

            ArrayList arrRowHeaderCell = gridControlManager.RowHeaderCellList;
			ArrayList arrColHeaderCell = gridControlManager.ColHeaderCellList;
            string qualifierID = gridControlManager.QualifierID;
            string propertyType = gridControlManager.PropertyType;
			// The combo's value member is the unit ID, so ControlValue gives the chosen unit's ID,
			// or "" when nothing is selected.
			string strUOMID = gridControl.CurrentCell.Renderer.ControlValue == null ? "" : gridControl.CurrentCell.Renderer.ControlValue.ToString();

			for(int iCol1 = DATA_COL_START; iCol1 <= gridControl.ColCount ; iCol1++)
			{

				GroupRowHeaderCell rowHeaderCell = arrRowHeaderCell [ iRow - 3 ] as GroupRowHeaderCell;
				string id = rowHeaderCell.ID;
      			string propertyID = rowHeaderCell.PropertyID;

				GroupColHeaderCell colHeaderCell = arrColHeaderCell [ iCol1 - 3 ] as GroupColHeaderCell;

				string mode = colHeaderCell.ModeID;
				string propertyColID = colHeaderCell.ID;
				string siteGroupPropertyID = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteGroupPropID(propertyID, propertyColID);
				
				object propValueObj = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetQualifierValueObjectForPropertyMode(siteGroupPropertyID, propertyColID, qualifierID, mode);
			
				if (propValueObj != null)
				{
					IPropertyValue iPropValue = propValueObj as IPropertyValue;
					string oldUOMID = iPropValue.GetUOMID();
					string txt = iPropValue.GetPropertyValue();
					// Conversion always starts from the value's stored unit, so switching units
					// several times does not compound rounding.
					txt = iPropValue.GetPropertyValueForUOM(oldUOMID, strUOMID, txt);
                    string dataType = iPropValue.GetDataType();
                    if (dataType == null || dataType.Trim() == "")
                    {
                        txt = Utilities.FormatNumber(txt,_bellatorApp);
                    }
                    gridControl.Model[iRow,iCol1].Text = txt;
					SetCellToolTipText(iPropValue,gridControl.Model[iRow,iCol1], strUOMID);
                    // The row header takes the new unit only when the row has at least one value
                    // object.
                    rowHeaderCell.UIUOMId = strUOMID;
                    if(gridControlManager.UIUOMHash.ContainsKey(rowHeaderCell.PropertyID))
                    {
                        gridControlManager.UIUOMHash[rowHeaderCell.PropertyID] = strUOMID;
                    }
                    else
                    {
                        gridControlManager.UIUOMHash.Add(rowHeaderCell.PropertyID, strUOMID);
                    }
                    // Lets any open trend of this value follow the new unit.
                    _bellatorApp.LRRUIManagerObj.CheckTrendUOMChanged(iPropValue, strUOMID);
				}
			}
        }
        #endregion

        #region private bool inputOutputValidation(IPropertyValue iPropValue, string newVal)

        /// <summary>
        /// Validates text against the value's data type; untyped values and a null value pass. On
        /// failure the validator's message is shown and false is returned.
        /// </summary>
        private bool inputOutputValidation(IPropertyValue iPropValue, string newVal)
		{
			if(iPropValue != null)
			{
				if (iPropValue.GetDataType() != null && iPropValue.GetDataType().Trim() != "")
				{
					ErrorInfo error = Validator.validateDataType(iPropValue.GetDataType(), newVal);
					if (error.ErrorStatus == true)
					{
						System.Windows.Forms.MessageBox.Show(error.ErrorMsg, error.ErrorSource, 
							System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation); 
						return false;
					}
				}
			}
			return true;
		}
        #endregion

        #region private void PopulateGroupOverrides(IPropertyValue iPropValue, string groupPropID, string qualifierID)

		/// <summary>
		/// Keeps the model's group-override record in step with the value's override state. Any
		/// existing record is removed, and a fresh one holding the pre- and post-override values is
		/// added while the override is on.
		/// </summary>
		private void PopulateGroupOverrides(IPropertyValue iPropValue, string groupPropID, string qualifierID)
		{
			BELLATORGroupOverride grpOverrideObj = BELLATORModel.ChildModel.GroupOverrides.GetOverrideObjectByValueID(iPropValue.GetID());

			if (iPropValue.GetOverrideState())
			{
				if (grpOverrideObj != null)
				{
					BELLATORModel.ChildModel.GroupOverrides.Remove(grpOverrideObj);
				}

				BELLATORGroupOverride grpOverObj = new BELLATORGroupOverride();
				string siteComponentPropID = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteCompGroupPropFromID(groupPropID).SiteComponentPropID;
				string componentID = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(siteComponentPropID).ComponentID;
                string mode_id = iPropValue.GetModeID();
                grpOverObj.ModeID = mode_id;                
				grpOverObj.SiteComponentPropertyID = siteComponentPropID;
				grpOverObj.SiteComponentID = componentID;
				grpOverObj.PreOverrideValue = iPropValue.GetActualOverridedValue();
                grpOverObj.PostOverrideValue = iPropValue.GetActualPropertyValue();
				grpOverObj.UOM = iPropValue.GetUOMID();
				grpOverObj.GroupPropertyID = groupPropID;
				grpOverObj.SiteGroupPropertyQualifierValueID = iPropValue.GetID();
				grpOverObj.QualifierID = qualifierID;
				string dataConfidenceLevelID = null;
                // Mode "1" or "2" starts the record at confidence "3"; other modes start at "1".
                if(mode_id == "1" || mode_id == "2")
                    dataConfidenceLevelID = "3";
                else
                    dataConfidenceLevelID = "1";
                grpOverObj.DataConfidenceLevelID = dataConfidenceLevelID;
				BELLATORModel.ChildModel.GroupOverrides.Add(grpOverObj);
				// The record is added before confidence is set on the value, so the change handler
				// can find it and copy the level.
				iPropValue.DataConfidenceValueChanged += new EventHandler(iPropValue_DataConfidenceValueChanged);
				iPropValue.SetDataConfidenceLevelID(dataConfidenceLevelID);
			}
			else
			{
				if(grpOverrideObj != null)
				{
					// Turning the override off unsubscribes the confidence handler and removes the
					// record.
					iPropValue.DataConfidenceValueChanged -= new EventHandler(iPropValue_DataConfidenceValueChanged);
					BELLATORModel.ChildModel.GroupOverrides.Remove(grpOverrideObj);					
				}
			}

		}
		#endregion
			
        #region private void SetColor(IPropertyValue iPropValue, GridStyleInfo gsInfo)

		/// <summary>
		/// Copies the value's colours, border and underline to the cell style.
		/// </summary>
		private void SetColor(IPropertyValue iPropValue, GridStyleInfo gsInfo)
		{            
			gsInfo.BackColor = iPropValue.GetBackColor();
			gsInfo.TextColor = iPropValue.GetForeColor();
			Color borderColor = iPropValue.GetBorderColor();
			int borderThickness = iPropValue.GetBorderThickness();
			// Thickness 2 draws a thick solid border on the top and left edges only; any other
			// thickness resets all borders.
			if (borderThickness == 2)
			{
				GridBorder border = new GridBorder( GridBorderStyle.Solid, 
					borderColor, GridBorderWeight.Thick);
				gsInfo.Borders.Top = border;
				gsInfo.Borders.Left = border;
			}
			else
				gsInfo.Borders.ResetAll();

			gsInfo.Font.Underline = iPropValue.GetUnderLine();
			
		}
		#endregion

		#region private void ProcessMenuItems(IPropertyValue iPropValue, ContextMenu contMenu)

		/// <summary>
		/// Enables and checks the context menu items by position from the value's override state
		/// and error flags.
		/// </summary>
		private void ProcessMenuItems(IPropertyValue iPropValue, ContextMenu contMenu)
		{
			bool iOverrideState = iPropValue.GetOverrideState();
			ErrorCode errCode = iPropValue.GetErrorCode();
			for (int i = 0; i < contMenu.MenuItems.Count; i++)				
			{
				MenuItem menuItem = contMenu.MenuItems[i];

				// Position 0 (trend) follows the trended flag; 1 (override off) needs an override.
				// Positions 2-4 need no override and 5-7 need one, each checked when its trusted
				// flag is set. Position 8 is left as is.
				switch(menuItem.Index)
				{
					case 0 :
						if(iPropValue != null)
							menuItem.Enabled = iPropValue.GetIsTrended();
						else
							menuItem.Enabled = false;
						break;
					case 1 :
						menuItem.Enabled = iOverrideState;
						break;
					case 2 :
						menuItem.Enabled = ! iOverrideState;
						if ((errCode & ErrorCode.PRE_OVERRIDE_TRUSTED) == ErrorCode.PRE_OVERRIDE_TRUSTED && !iOverrideState)
						{
							menuItem.Checked = true;
						}
						break;
					case 3 :
						menuItem.Enabled = ! iOverrideState;
						if ((errCode & ErrorCode.POST_OVERRIDE_TRUSTED) == ErrorCode.POST_OVERRIDE_TRUSTED && !iOverrideState)
						{
							menuItem.Checked = true;
						}
						break;
					case 4 :
						menuItem.Enabled = ! iOverrideState;
						if ((errCode & ErrorCode.RECON_OVERRIDE_TRUSTED) == ErrorCode.RECON_OVERRIDE_TRUSTED && !iOverrideState)
						{
							menuItem.Checked = true;
						}
						break;
					case 5 :
						menuItem.Enabled = iOverrideState;
						if ((errCode & ErrorCode.PRE_OVERRIDE_TRUSTED) == ErrorCode.PRE_OVERRIDE_TRUSTED && iOverrideState)
						{
							menuItem.Checked = true;
						}
						break;
					case 6 :
						menuItem.Enabled = iOverrideState;
						if ((errCode & ErrorCode.POST_OVERRIDE_TRUSTED) == ErrorCode.POST_OVERRIDE_TRUSTED && iOverrideState)
						{
							menuItem.Checked = true;
						}
						break;
					case 7 :
						menuItem.Enabled = iOverrideState;
						if ((errCode & ErrorCode.RECON_OVERRIDE_TRUSTED) == ErrorCode.RECON_OVERRIDE_TRUSTED && iOverrideState)
						{
							menuItem.Checked = true;
						}
						break;
				}

			} 
		}
		#endregion
	
		#region private void SetCellToolTipText(IPropertyValue iPropValue, GridStyleInfo gsInfo, string uiUOMID)

		/// <summary>
		/// Builds the cell tip in the row's UI unit: the actual value, both pre- and post-override
		/// values when overridden, plus the historian tag for mode "1" values that have one.
		/// </summary>
		private void SetCellToolTipText(IPropertyValue iPropValue, GridStyleInfo gsInfo, string uiUOMID)
		{
			gsInfo.CellTipText = null;

			string uomID = iPropValue.GetUOMID();
			string val = iPropValue.GetActualPropertyValue();
            string siteCompPropID = (iPropValue as BELLATORSiteGroupPropertyQualifierValue).SiteComponentPropID;
            string histTagID = (iPropValue as BELLATORSiteGroupPropertyQualifierValue).HistTagID;
            BELLATORSiteComponentProperty compProp = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(siteCompPropID);
            BELLATORSiteComponent compObj = BELLATORModel.SiteComponentsObj.GetSiteComponentByID(compProp.ComponentID);
            string equipTag = compObj.EquipmentTag;

            string histTag = null;
            // The historian tag is looked up only when the value carries a non-empty tag ID.
            histTag = (histTagID != null && histTagID != "" ? BELLATORModel.HistDatas.GetHistDataFromHistTagUID(histTagID).HistTag : null);

            // The tip uses the actual value, not the formatted cell text, converted to the UI unit
            // when that differs from the stored unit.
            if (uiUOMID != null && uiUOMID.Trim() != "" && uiUOMID != uomID)
            {
                val = iPropValue.GetPropertyValueForUOM(uomID, uiUOMID, val);
            }
			string ttString = val;
            
			gsInfo.CellTipText = ttString;
            
			// Overridden values show two lines, the pre-override value first and the current value
			// second, both in the UI unit.
			if(iPropValue.GetOverrideState())
			{
				string overrideVal = iPropValue.GetActualOverridedValue();
                if (uiUOMID != null && uiUOMID.Trim() != "" && uiUOMID != uomID)
                {
                    overrideVal = iPropValue.GetPropertyValueForUOM(uomID, uiUOMID, overrideVal);
                }
				string dataType = iPropValue.GetDataType();
                ttString = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_PREOVERRIDEVALUE") + ":" + overrideVal + "\n" + 
                    HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_POSTOVERRIDEVALUE") + ":" + val ;
                                   
                if (String.IsNullOrEmpty(histTag))
                {
                    gsInfo.CellTipText = ttString;
                }
                else
                {
                    // The historian tag line is added only for mode "1" values.
                    if (iPropValue.GetModeID() == "1")
                    {
                        gsInfo.CellTipText = ttString + "\n" + HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_HISTTAG") + ":" + histTag;
                    }
                    else
                        gsInfo.CellTipText = ttString;
                }
			}
            else
            {
                string dataType = iPropValue.GetDataType();
                // Non-overridden values keep the plain value tip, with the tag line added for mode
                // "1" values that have a tag.
                if (!String.IsNullOrEmpty(histTag) && iPropValue.GetModeID() == "1")
                {
                    gsInfo.CellTipText = ttString + "\n" + HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_HISTTAG") + ":" + histTag;
                }
            }
        }
		#endregion

	}
}
