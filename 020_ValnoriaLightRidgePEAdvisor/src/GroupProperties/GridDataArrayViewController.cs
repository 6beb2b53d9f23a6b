/*
 * Builds one Syncfusion grid per property type to show grouped property values of site components.
 * Each property gets one column per project mode, and each group property gets one row. LoadPanel
 * splits the incoming collections, then sizes each grid, draws its header rows and fires a header
 * click that sorts the rows and binds the values. Every later action finds a grid's
 * GridGroupPropertiesManager through a hashtable keyed by the GridControl. That manager's row and
 * column header lists must stay index-aligned with the grid's data rows and columns. Edits,
 * pastes, deletes and context-menu commands write back through IPropertyValue, and the Save
 * methods persist unit choices and layout settings.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;
using Valnoria.LightRidge.PEAdvisor.DataStore;
using Valnoria.Utils.Validator;
using Valnoria.Utils.MessageLogger;
using Valnoria.LightRidge.PEAdvisor.GridUtilities;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.Globals.Enums;
using Valnoria.LightRidge.PEAdvisor.IOScreen;
using Valnoria.Utils.HeaderDispatcher;
using Utilities = Valnoria.LightRidge.PEAdvisor.GridUtilities.Utilities;
using MessageLogger = Valnoria.Utils.MessageLogger;
using MessageDispatcher = Valnoria.Utils.MessageDispatcher;
using ErrorCode = Valnoria.LightRidge.BusinessObjects.Utilities.ErrorCode;

namespace Valnoria.LightRidge.PEAdvisor.GroupProperties
{
	/// <summary>
	/// Most public members walk GridGroupPropsManagerHash, so before LoadPanel has run they find no
	/// grids to act on.
	/// </summary>
	public class GridDataArrayViewController : IGroupGridFactory
	{
		#region Constant Variables

		/// <summary>
		/// Grid layout: row 0 carries the painted header text, row 1 the component names, row 2 the
		/// property names, row 3 the mode names and row 4 the unit combo boxes. Data therefore
		/// starts at row 5. Column 1 holds the group property labels, and data starts at column 2.
		/// </summary>
		private const int PROPERTIES_COL = 1;
		private const int PROPERTIES_ROW = 2;
		private const int MODES_ROW = 3;
		private const int COMPONENT_ROW = 1;
		private const int HEADER_ROW = 0;
		private const int MODE_SIZE = 100;
		private const int COL_SPAN = 5;
		/// <summary>
		/// ChangeUOMSet starts its loop here and treats loop index j as grid column j+1, whose
		/// header entry sits at list index j-1.
		/// </summary>
		private const int UOM_COL = 1;
		private const int UOM_ROW = 4;
		/// <summary>
		/// Every list lookup subtracts these two: data cell (row, col) maps to
		/// RowHeaderCellList[row - 5] and ColHeaderCellList[col - 2].
		/// </summary>
		private const int DATA_COL_START = 2;
		private const int DATA_ROW_START = 5;
		/// <summary>
		/// LoadPanel freezes rows 0 through 3 and column 0, so the component, property and mode
		/// headings stay in view while the unit row and data scroll.
		/// </summary>
		private const int FREEZE_ROW_START = 0;
		private const int FREEZE_ROW_END = 3;
		private const int FREEZE_COL_START = 0;
		private const int FREEZE_COL_END = 0;

		/// <summary>
		/// Number of collection slots SplitComponent fills: slot 0 holds property types and slot 1
		/// site components. createGrid reads slot SUPPORTED_COLLECTION_COUNT - 1, which is the
		/// components.
		/// </summary>
		private const int SUPPORTED_COLLECTION_COUNT = 2;

		#endregion

		#region Members Variables

		/// <summary>
		/// Application object read from the AppDomain in the constructor; it supplies the database
		/// manager, run controller, main frame and binding helpers used throughout.
		/// </summary>
		BELLATORApp _bellatorApp;
		/// <summary>
		/// One docked Panel per property type, in the order LoadPanel builds them;
		/// GetPanelCollection hands out this same list, and grid persistence walks it.
		/// </summary>
		private ArrayList _pnlCollection = new ArrayList();
		/// <summary>
		/// Maps each GridControl to its GridGroupPropertiesManager. Event handlers use the sender
		/// grid as the key, and a null lookup means the grid does not belong to this controller.
		/// </summary>
		private Hashtable _gridGroupPropsManagerHash = new Hashtable();
		/// <summary>
		/// Maps a collection item type to its SplitComponent slot. The constructor adds two
		/// entries, so its Count also sets the width of the split array.
		/// </summary>
		private Hashtable _hashCollectionIndex = new Hashtable();
		/// <summary>
		/// Current search criteria: Save writes its query, items and property types, and LoadPanel
		/// reads its UserSettingsID.
		/// </summary>
		private GroupSearchCriteria _searchCriteria = new GroupSearchCriteria();
		/// <summary>
		/// User-specific unit choices. They are loaded in LoadPanel before any header is drawn,
		/// read by createHeaders while picking units, and updated by Save().
		/// </summary>
		private BELLATORSearchCriteriaUserSpecificUIUOMs _searchCriteriaUserSpecficUIUOMs = new BELLATORSearchCriteriaUserSpecificUIUOMs();
		/// <summary>
		/// Records row and column moves, and reads and writes the grid layout as bytes kept in a
		/// user setting record.
		/// </summary>
		private GridPersistanceUtil _gridPersistance = new GridPersistanceUtil();
		private ArrayList _unSelectedRecords = new ArrayList();
        /// <summary>
        /// Each flag lets this instance add its handler to the shared window's RecordedProperties
        /// event at most once, however often the menu item is used.
        /// </summary>
        private bool isTrendEventSet = false;
        private bool isRecordEventSet = false;

        /// <summary>
        /// Static, so every controller instance shares the trended and recorded windows; each
        /// instance adds its own handler once, guarded by the flags above.
        /// </summary>
        public static ResultComponentsWindowGroupProp rsComponentsTrend = new ResultComponentsWindowGroupProp();
		public static ResultComponentsWindowGroupProp rsComponentsRecord =  new ResultComponentsWindowGroupProp();

		#endregion

		#region Public Properties & Methods

		/// <summary>
		/// Reads the application object stored under the AppDomain key "AppObject"; if nothing of
		/// that type is stored, the as cast leaves _bellatorApp null. The two entries fix the slot
		/// each incoming collection type lands in.
		/// </summary>
		public GridDataArrayViewController()
		{
			_bellatorApp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;

			_hashCollectionIndex.Add(typeof(BELLATORPropertyType), 0);	
			_hashCollectionIndex.Add(typeof(BELLATORSiteComponent), 1);	
		}

		/// <summary>
		/// Builds one panel and grid per property type. The user-specific unit records are
		/// populated before the loop because createHeaders looks them up while drawing the unit
		/// row. For each row of the split array it sizes the grid, freezes the headings, creates
		/// and registers the manager and draws the headers. It then applies any saved layout to the
		/// finished panels.
		/// </summary>
		public void LoadPanel(ArrayList custCollection, BELLATORSearchCriteriaItemGroupPropertiesUIUOMs srchCriteriaUIUOMs)
		{
			int outerCount = 0, innerCount = 0;
			// outerCount is the number of property types and innerCount the number of slots. When
			// the split fails both stay 0, and the loop builds no grid.
			object[,] objCollection = SplitComponent(custCollection, out outerCount, out innerCount);
			_bellatorApp.DBManagerObj.PopulateCollection(_searchCriteriaUserSpecficUIUOMs);
			for (int i = 0; i < outerCount; i++)
			{
				// Columns = matching properties × project modes + 1, and rows = group properties +
				// 4; GetGridColCount and GetGridRowCount trace these.
				int gridColCount = GetGridColCount(objCollection, i, PROPERTIES_COL);
				int gridRowCount = GetGridRowCount(objCollection, i, PROPERTIES_COL);

				GridControl gridInstance = new GridControl();
				gridInstance.Dock = DockStyle.Fill;
				Panel gridPanel = new Panel();
				gridPanel.Dock = DockStyle.Top;
				gridPanel.Controls.Add(gridInstance);
				gridInstance.RowCount = gridRowCount;
				gridInstance.ColCount = gridColCount;
				_pnlCollection.Add(gridPanel);

				// Events are attached before createGrid and the synthetic click below, so that
				// click reaches gridControlInstance_CellClick.
				registerGridEvents(gridInstance);
				gridInstance.Rows.FreezeRange(FREEZE_ROW_START, FREEZE_ROW_END);
				gridInstance.Cols.FreezeRange(FREEZE_COL_START, FREEZE_COL_END);
				GridGroupPropertiesManager gridGroupPropsManager = new GridGroupPropertiesManager();
				// The manager raises these colour events, and the handlers find this grid again by
				// scanning the hashtable for the manager.
				gridGroupPropsManager.ForeColorChanged += new GridGroupPropertiesManager.ForeColorChangesDel(gridManager_ForeColorChanged);
				gridGroupPropsManager.BackColorChanged += new GridGroupPropertiesManager.BackColorChangesDel(gridManager_BackColorChanged);
				// The manager must be in the table before the click below, because the click
				// handler looks it up by grid and skips grids it cannot find.
				GridGroupPropsManagerHash.Add(gridInstance, gridGroupPropsManager);
				// Routes binding callbacks to BindingManager_BindingCalled, which re-renders the
				// target cell with unit conversion and number formatting.
				gridGroupPropsManager.BindingManager.BindingCalled += new BELLATORBindingManager.BindingCallDel(BindingManager_BindingCalled);
				createGrid(gridInstance, objCollection, i, gridGroupPropsManager, srchCriteriaUIUOMs);
				// A left click on cell (1,1) is exactly what gridControlInstance_CellClick reacts
				// to. It sorts the rows by name and then calls InitializeGroupPropertyValues,
				// which is the step that first fills the data cells; without this call the grid
				// shows only headers.
				gridInstance.RaiseCellClick(PROPERTIES_COL, PROPERTIES_COL, new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 1));
			}

			// A saved layout is applied only when the search query carries a user-settings ID.
			string tempUserSettingsID = SearchQuery.SearchQuery.UserSettingsID;

			if (tempUserSettingsID != null)
			{
				BELLATORUserSetting objUserSetting = new BELLATORUserSetting();
				// Single quotes in the ID are doubled so the value stays inside the quoted literal
				// of the WHERE clause.
				_bellatorApp.DBManagerObj.PopulateObject(objUserSetting, typeof(BELLATORUserSetting), " WHERE ID='" + tempUserSettingsID.Replace("'", "''") + '\'');
				if (objUserSetting != null)
				{
					// The stored bytes go to the persistence helper together with the panels just
					// built, so LoadGridSettings applies them to these new grids.
					_gridPersistance.SetBytesToUserSettingsXml(objUserSetting.UserSettings);
					_gridPersistance.GridCollection = GetPanelCollection();
					_gridPersistance.LoadGridSettings(false, false);
				}
			}
		}

		/// <summary>
		/// Returns the controller's own list rather than a copy, so panels added later by LoadPanel
		/// appear in it too.
		/// </summary>
		public ArrayList GetPanelCollection()
		{
			return PanelCollection;
		}

		/// <summary>
		/// Shows the wait cursor. If any project mode lists "Type" among its updated columns, it
		/// revalidates values in every grid; the break after the first such mode means validation
		/// runs once. It then hides mode columns through GroupedViewUtilities, using the
		/// property-name row as reference.
		/// </summary>
		public void HideModes()
		{
			Cursor.Current = Cursors.WaitCursor;
			Cursor.Show();

			foreach(BELLATORMode objMode in BELLATORModel.ProjectModes)
			{
				if(objMode.ArrListUpdatedColNames.Contains("Type"))
				{
					//Handle Qualifier Changes.
					IDictionaryEnumerator hashEnumerator = GridGroupPropsManagerHash.GetEnumerator();
					while(hashEnumerator.MoveNext())
					{
						DictionaryEntry hashEntry = (DictionaryEntry)hashEnumerator.Current;
						GridControl gridInstance = hashEntry.Key as GridControl;
						GridGroupPropertiesManager gridGroupPropsManager = hashEntry.Value as GridGroupPropertiesManager;
						ValidatePropertyValues(gridInstance, gridGroupPropsManager);
					}

					break;
				}
			}
			// Runs whether or not validation ran.
			GroupedViewUtilities.HideModes(GridGroupPropsManagerHash, PROPERTIES_ROW);
            Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Saves the view as a new query. The criteria object is renamed and marked Add, and each
		/// grid's unit choices become paired criteria and user-specific records. The layout is
		/// serialized into a user setting. Then the query, a new group level and a link to
		/// srchGroupLevel's LevelID are committed, followed by the child collections that are not
		/// empty.
		/// </summary>
		public void Save(string name, string desc, BELLATORSearchGroupLevel srchGroupLevel, bool isPublished)
		{
			GroupSearchCriteria dataArrayCriteria = SearchQuery;
			dataArrayCriteria.SearchQuery.Name = name;
			dataArrayCriteria.SearchQuery.Description = desc;
			dataArrayCriteria.SearchQuery.ObjectState = DBOperation.Add;
			// TemplateClass stores this class's full name as a plain string, so renaming or moving
			// the class leaves saved queries holding the old name.
			dataArrayCriteria.SearchQuery.TemplateClass = "Valnoria.LightRidge.PEAdvisor.GroupProperties.GridDataArrayViewController";
			BELLATORSearchCriteriaUserSpecificUIUOMs objCollSearchCriteriaUserSpecficUIUOMs = new BELLATORSearchCriteriaUserSpecificUIUOMs();
			BELLATORSearchCriteriaItemGroupPropertiesUIUOMs objCollSearchCriteriaUIUOMs = new BELLATORSearchCriteriaItemGroupPropertiesUIUOMs();

			//Save User UOM selections.
			IDictionaryEnumerator hashEnumerator = GridGroupPropsManagerHash.GetEnumerator();
			while(hashEnumerator.MoveNext())
			{
				DictionaryEntry hashEntry = (DictionaryEntry)hashEnumerator.Current;
				GridGroupPropertiesManager gridGroupPropsManager = hashEntry.Value as GridGroupPropertiesManager;
				string propType = gridGroupPropsManager.PropertyType;
				ArrayList arrHeaderDetails = gridGroupPropsManager.ColHeaderCellList;
				for (int j=0; j<arrHeaderDetails.Count; j++)
				{
					GroupColHeaderCell colHeaderCell = arrHeaderDetails[j] as GroupColHeaderCell;
					// Only columns with a non-blank unit get records. Because ColHeaderCellList
					// has one entry per mode column, each mode column of a property adds its own
					// pair.
					if (colHeaderCell.UIUOMId != null && colHeaderCell.UIUOMId.Trim() != "")
					{
						BELLATORSearchCriteriaItemGroupPropertiesUIUOM objSearchCriteriaUIUOM = new BELLATORSearchCriteriaItemGroupPropertiesUIUOM();
						objSearchCriteriaUIUOM.SearchCriteriaID = dataArrayCriteria.SearchQuery.ID;
						objSearchCriteriaUIUOM.ItemID = colHeaderCell.ID;
						objSearchCriteriaUIUOM.PropertyType = propType;
						objCollSearchCriteriaUIUOMs.Add(objSearchCriteriaUIUOM);
						BELLATORSearchCriteriaUserSpecificUIUOM objSearchCriteriaUserSpecificUIUOM = new BELLATORSearchCriteriaUserSpecificUIUOM();
						// PropertyID is read from the criteria record created just above, so the
						// two records are linked in memory before either is committed.
						objSearchCriteriaUserSpecificUIUOM.PropertyID = objSearchCriteriaUIUOM.ID;
						objSearchCriteriaUserSpecificUIUOM.UIUomID = colHeaderCell.UIUOMId;
						objCollSearchCriteriaUserSpecficUIUOMs.Add(objSearchCriteriaUserSpecificUIUOM);
					}
				}
			}

			BELLATORSearchGroupLevel srchGroupLevelTemp = new BELLATORSearchGroupLevel();
			// The new group level reuses the query's ID as its LevelID.
			srchGroupLevelTemp.LevelID = dataArrayCriteria.SearchQuery.ID;
			srchGroupLevelTemp.UserID = _bellatorApp.DBManagerObj.AccessControlModel.UserID;
			GridPersistanceUtil objGridPersistanceUtil = _gridPersistance;
			objGridPersistanceUtil.GridCollection = PanelCollection;
			objGridPersistanceUtil.SaveGridSettings(false, false);
			BELLATORUserSetting objUserSetting = new BELLATORUserSetting();
			// A missing UserSettingsID means a new setting record, and its ID is copied onto the
			// query before the query is committed below. Otherwise the existing record is loaded
			// and committed as an update, then its bytes are replaced and it is committed again.
			bool bNewUserSetting = SearchQuery.SearchQuery.UserSettingsID == null;
			if(bNewUserSetting)
			{
				SearchQuery.SearchQuery.UserSettingsID = objUserSetting.ID;
			}
			else
			{
				_bellatorApp.DBManagerObj.PopulateObject(objUserSetting, typeof(BELLATORUserSetting), " WHERE ID='" + SearchQuery.SearchQuery.UserSettingsID.Replace("'", "''") + '\'');
				objUserSetting.ObjectState = DBOperation.Update;
				_bellatorApp.DBManagerObj.CommitObject(objUserSetting);
			}
			objUserSetting.UserSettings = objGridPersistanceUtil.GetUserSettingsXmlBytes();
			objUserSetting.ObjectState = bNewUserSetting ? DBOperation.Add : DBOperation.Update;
			_bellatorApp.DBManagerObj.CommitObject(objUserSetting, dataArrayCriteria.UserID);
			srchGroupLevelTemp.Name = name;
			srchGroupLevelTemp.Description = desc;
			srchGroupLevelTemp.Type = "Query";
			srchGroupLevelTemp.IsPublished = isPublished;
			BELLATORSearchGroupLevelLink objSearchGroupLevelLink = new BELLATORSearchGroupLevelLink();
			// The link makes the new query a child of the level the caller chose.
			objSearchGroupLevelLink.ChildID = dataArrayCriteria.SearchQuery.ID;
			objSearchGroupLevelLink.ParentID = srchGroupLevel.LevelID;
			objSearchGroupLevelLink.ObjectState = DBOperation.Add;
			// Commit order: the query, the level, the link, then criteria items, property types
			// and the two unit collections; empty collections are skipped.
			_bellatorApp.DBManagerObj.CommitObject(dataArrayCriteria.SearchQuery, dataArrayCriteria.UserID);
			_bellatorApp.DBManagerObj.CommitObject(srchGroupLevelTemp, dataArrayCriteria.UserID);
			_bellatorApp.DBManagerObj.CommitObject(objSearchGroupLevelLink, dataArrayCriteria.UserID);
			if(dataArrayCriteria.SearchCriteriaItems.Count > 0) _bellatorApp.DBManagerObj.CommitCollection(dataArrayCriteria.SearchCriteriaItems, dataArrayCriteria.UserID);
			if(dataArrayCriteria.SearchCriteriaPropTypes.Count > 0) _bellatorApp.DBManagerObj.CommitCollection(dataArrayCriteria.SearchCriteriaPropTypes, dataArrayCriteria.UserID);
			if(objCollSearchCriteriaUIUOMs.Count > 0) _bellatorApp.DBManagerObj.CommitCollection(objCollSearchCriteriaUIUOMs);
			if(objCollSearchCriteriaUserSpecficUIUOMs.Count > 0) _bellatorApp.DBManagerObj.CommitCollection(objCollSearchCriteriaUserSpecficUIUOMs);
		}

		/// <summary>
		/// Updates the unit choices of a query that is already saved. For each column with a unit,
		/// it finds or creates the criteria record for that item, a null second key and the
		/// property type; a new record is committed at once. It then finds or creates the
		/// user-specific record linked to it. All user-specific records are committed together at
		/// the end, if any exist.
		/// </summary>
		public void Save()
		{
			BELLATORSearchCriteriaItemGroupPropertiesUIUOMs objCollSearchCriteriaUIUOMs = SearchQuery.SearchCriteriaItemGroupPropertiesUIUOMs;
			IDictionaryEnumerator hashEnumerator = GridGroupPropsManagerHash.GetEnumerator();
			while(hashEnumerator.MoveNext())
			{
				DictionaryEntry hashEntry = (DictionaryEntry)hashEnumerator.Current;
				GridGroupPropertiesManager gridGroupPropsManager = hashEntry.Value as GridGroupPropertiesManager;
				string propType = gridGroupPropsManager.PropertyType;
				ArrayList arrHeaderDetails = gridGroupPropsManager.ColHeaderCellList;
				for (int j=0; j<arrHeaderDetails.Count; j++)
				{
					GroupColHeaderCell colHeaderCell = arrHeaderDetails[j] as GroupColHeaderCell;
					if (colHeaderCell.UIUOMId != null && colHeaderCell.UIUOMId.Trim() != "")
					{
						string strItemID = colHeaderCell.ID;
						// The lookup keys match the values a new record gets below, so a second
						// Save finds the record the first one created.
						BELLATORSearchCriteriaItemGroupPropertiesUIUOM objSearchCriteriaUIUOM = objCollSearchCriteriaUIUOMs.GetUIUOMObject(strItemID, null, propType);
						if (objSearchCriteriaUIUOM == null)
						{
							objSearchCriteriaUIUOM = new BELLATORSearchCriteriaItemGroupPropertiesUIUOM();
							objSearchCriteriaUIUOM.SearchCriteriaID = SearchQuery.SearchQuery.ID;
							objSearchCriteriaUIUOM.ItemID = strItemID;
							objSearchCriteriaUIUOM.PropertyType = propType;
							objCollSearchCriteriaUIUOMs.Add(objSearchCriteriaUIUOM);
							_bellatorApp.DBManagerObj.CommitObject(objSearchCriteriaUIUOM);
						}
						// Lookup is by the criteria record's ID, the same link that Save(name,
						// ...) sets up.
						BELLATORSearchCriteriaUserSpecificUIUOM objUserSpecificUIUOM = _searchCriteriaUserSpecficUIUOMs.GetUIUOMObjectByPropertyID(objSearchCriteriaUIUOM.ID);
						if (objUserSpecificUIUOM == null)
						{
							objUserSpecificUIUOM = new BELLATORSearchCriteriaUserSpecificUIUOM();
							objUserSpecificUIUOM.PropertyID = objSearchCriteriaUIUOM.ID;
							_searchCriteriaUserSpecficUIUOMs.Add(objUserSpecificUIUOM);
						}
						else
						{
							// Records already present are flagged Update; new ones are added to
							// the collection with whatever state their constructor gives.
							objUserSpecificUIUOM.ObjectState = DBOperation.Update;
						}
						objUserSpecificUIUOM.UIUomID = colHeaderCell.UIUOMId;
					}
				}
			}
			if(_searchCriteriaUserSpecficUIUOMs.Count > 0) _bellatorApp.DBManagerObj.CommitCollection(_searchCriteriaUserSpecficUIUOMs);
		}

		/// <summary>
		/// Export, Print and PrintPreview pass the whole grid-to-manager table to
		/// GroupedViewUtilities, which works across every grid in it.
		/// </summary>
		public GridControl Export()
		{
			return GroupedViewUtilities.Export(GridGroupPropsManagerHash);
		}
		public void Print()
		{
			GroupedViewUtilities.Print(GridGroupPropsManagerHash);
		}

		public void PrintPreview()
		{
			GroupedViewUtilities.PrintPreview(GridGroupPropsManagerHash);
		}

		/// <summary>
		/// Removes value bindings from every grid's manager; InitializeGroupPropertyValues is the
		/// method that adds them back.
		/// </summary>
		public void ClearAllBindings()
		{
			IDictionaryEnumerator hashEnumerator = GridGroupPropsManagerHash.GetEnumerator();
			while(hashEnumerator.MoveNext())
			{
				DictionaryEntry hashEntry = (DictionaryEntry)hashEnumerator.Current;
				GridGroupPropertiesManager gridGroupPropsManager = hashEntry.Value as GridGroupPropertiesManager;
				ClearBindings(gridGroupPropsManager);
			}
		}

		public GroupSearchCriteria SearchQuery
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
		/// Switches units to the measurement system measSysID for the first grid, in hashtable
		/// order, that has an active current cell, then stops; other grids keep their units. The
		/// loop visits columns 2 to ColCount. Each unit is stored on the header entry and in
		/// UIUOMHash by property ID, and then the values are re-rendered.
		/// </summary>
		public void ChangeUOMSet(string measSysID)
		{
			IDictionaryEnumerator hashEnumerator = GridGroupPropsManagerHash.GetEnumerator();
			while(hashEnumerator.MoveNext())
			{
				DictionaryEntry hashEntry = (DictionaryEntry)hashEnumerator.Current;
				GridControl gridInstance = (GridControl)hashEntry.Key;
				GridGroupPropertiesManager gridGroupPropsManager = (GridGroupPropertiesManager)hashEntry.Value;
				// Only the grid holding an active current cell is changed; the break below ends
				// the scan after it.
				if (gridInstance.CurrentCell.IsActive)
				{
					for(int j=UOM_COL; j<gridInstance.ColCount; j++)
					{
						// Errors are logged per column, so one failed unit lookup does not stop
						// the remaining columns.
						try
						{
							ArrayList arrHeaderDetails = gridGroupPropsManager.ColHeaderCellList;
							GroupColHeaderCell colHeaderCell = arrHeaderDetails[j-1] as GroupColHeaderCell;
							string uomTypeID = colHeaderCell.UOMTypeID;
							string newUomID = BELLATORModel.ChildModel.MeasSysDef.GetLocaleUOM(measSysID, uomTypeID);
							//Store Selected UIUOM
							colHeaderCell.UIUOMId = newUomID;
							if(gridGroupPropsManager.UIUOMHash.ContainsKey(colHeaderCell.PropertyID))
							{
								gridGroupPropsManager.UIUOMHash[colHeaderCell.PropertyID] = newUomID;
							}
							else
							{
								gridGroupPropsManager.UIUOMHash.Add(colHeaderCell.PropertyID, newUomID);
							}
							string newUomName = BELLATORModel.ChildModel.GetUOMNameFromID(newUomID);
							gridInstance.Model[UOM_ROW, j+1].Text = newUomName;
						}
						catch(Exception ex)
						{
							MessageLogger.Logger.LogMessage(typeof(GridDataArrayViewController), "Exception in applying Changed UOM Set:- " + ex.Message, MessageLogger.Logger.Level.MINOR);
						}
					}
					// Re-rendering converts every value from its stored unit into the header units
					// just set.
					InitializeGroupPropertyValues(gridInstance, gridGroupPropsManager);
					break;
				}
			}
		}

		/// <summary>
		/// Delegates compare equal by target and method, so this removes the one handler that
		/// registerGridEvents attached for this instance.
		/// </summary>
		public void UnSubscribeReconnectCompleted()
		{
			_bellatorApp.ReconnectCompleted -= new EventHandler(_bellatorApp_ReconnectCompleted);
		}

		public void ClearSort()
		{
			GroupedViewUtilities.ClearSort(GridGroupPropsManagerHash);
		}

		/// <summary>
		/// Acts only on the first grid, in hashtable order, with an active current cell. It moves
		/// that grid's selected mode columns through GroupedViewUtilities, then rebinds the values
		/// so cells match the header list again.
		/// </summary>
		public void RightColMovement()
		{
			Cursor.Current = Cursors.WaitCursor;
			Cursor.Show();
			IDictionaryEnumerator hashEnumerator = GridGroupPropsManagerHash.GetEnumerator();
			while(hashEnumerator.MoveNext())
			{
				DictionaryEntry hashEntry = (DictionaryEntry)hashEnumerator.Current;
				GridControl gridInstance = (GridControl)hashEntry.Key;
				if (gridInstance.CurrentCell.IsActive)
				{
					// ResetVolatileData and BeginUpdate hold repainting until EndUpdate, so the
					// move and the rebind show as one change.
					gridInstance.ResetVolatileData();
					gridInstance.BeginUpdate();
					GridGroupPropertiesManager gridGroupPropsManager = GridGroupPropsManagerHash[gridInstance] as GridGroupPropertiesManager;
					GroupedViewUtilities.RightColMovement(gridGroupPropsManager, gridInstance);
					InitializeGroupPropertyValues(gridInstance, gridGroupPropsManager);
					gridInstance.EndUpdate();

					break;
				}
			}
			Cursor.Hide();
		}

		/// <summary>
		/// Same flow as RightColMovement, except the utility is also given the first data column
		/// and the header row.
		/// </summary>
		public void LeftColMovement()
		{
			Cursor.Current = Cursors.WaitCursor;
			Cursor.Show();
			IDictionaryEnumerator hashEnumerator = GridGroupPropsManagerHash.GetEnumerator();
			while(hashEnumerator.MoveNext())
			{
				DictionaryEntry hashEntry = (DictionaryEntry)hashEnumerator.Current;
				GridControl gridInstance = (GridControl)hashEntry.Key;
				if (gridInstance.CurrentCell.IsActive)
				{
					gridInstance.ResetVolatileData();
					gridInstance.BeginUpdate();
					GridGroupPropertiesManager gridGroupPropsManager = GridGroupPropsManagerHash[gridInstance] as GridGroupPropertiesManager;
					GroupedViewUtilities.LeftColMovement(gridGroupPropsManager, gridInstance, DATA_COL_START, HEADER_ROW);
					InitializeGroupPropertyValues(gridInstance, gridGroupPropsManager);
					gridInstance.EndUpdate();

					break;
				}
			}
			Cursor.Hide();
		}

		/// <summary>
		/// Stores the list of unselected components and hides their columns, counting from the
		/// first data column.
		/// </summary>
		public void HideComponents(ArrayList arrayUnSelectedRecords)
		{
			UnSelectedRecords = arrayUnSelectedRecords;
			GroupedViewUtilities.HideColumns(UnSelectedRecords, GridGroupPropsManagerHash, DATA_COL_START);
		}

		/// <summary>
		/// Hides the rows of unselected group properties, counting from the first data row; unlike
		/// HideComponents, the list is not kept.
		/// </summary>
		public void HideProperties(ArrayList arrayUnSelectedRecords)
		{
			GroupedViewUtilities.HideRows(arrayUnSelectedRecords, GridGroupPropsManagerHash, DATA_ROW_START);
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// The row count is the number of group properties of the first property, over this row's
		/// components, whose type matches the grid's property type, plus DATA_ROW_START - 1.
		/// Example: a matching property with 3 group properties gives 3 + 5 - 1 = 7, so data fills
		/// rows 5 to 7. With no match the count is 4, and the grid has only header rows.
		/// </summary>
		private int GetGridRowCount(object[,] objCollection, int iRow, int iCol)
		{// Gets the Grid Row Count based on the Count of Properties
			CustomCollection tempCol = objCollection[iRow, iCol] as CustomCollection;
			BELLATORPropertyType tempPropType = objCollection[iRow, 0] as BELLATORPropertyType;
			string propType = tempPropType.ID;
			// Enumerate through the Object collection and get the properties type
			// based on the properties 
			IEnumerator PropsEnum = tempCol.GetEnumerator();
			int iPropsCount = 0;
			bool bFound = false;
			while (PropsEnum.MoveNext())
			{
				Valnoria.LightRidge.BusinessObjects.IComponent objComp = PropsEnum.Current as Valnoria.LightRidge.BusinessObjects.IComponent;
				CustomCollection objCompProp = objComp.GetProperties();
				IEnumerator objEnum = objCompProp.GetEnumerator();
				while(objEnum.MoveNext())
				{
					Valnoria.LightRidge.BusinessObjects.IProperty objProp = objEnum.Current as Valnoria.LightRidge.BusinessObjects.IProperty;
					if(objProp.GetPropertyType() == propType)
					{
						iPropsCount = objProp.GetGroupProperties().Count;
						bFound = true;
						break;
					}
				}
				if(bFound)
				{
					break;
				}
			}
			// Adds the header rows 1 to 4 on top of the data rows; row 0 is not counted by
			// RowCount.
			iPropsCount = iPropsCount + DATA_ROW_START - 1;
			return iPropsCount;
		}

		/// <summary>
		/// Counts every property of the matching type across all components and multiplies by the
		/// project mode count, then adds DATA_COL_START - 1. Example: two components with one
		/// matching property each and 3 modes give 2 × 3 + 1 = 7 columns, with data in columns 2 to
		/// 7.
		/// </summary>
		private int GetGridColCount(object[,] objCollection, int iRow, int iCol)
		{
			int modeCount = BELLATORModel.ProjectModes.Count;
			Hashtable htGroupedAttributes = new Hashtable();
			CustomCollection tempCol = objCollection[iRow, iCol] as CustomCollection;
			BELLATORPropertyType tempPropType = objCollection[iRow, 0] as BELLATORPropertyType;
			string propType = tempPropType.ID;
			// Enumerate through the Object collection and get the properties type
			// based on the properties 
			IEnumerator PropsEnum = tempCol.GetEnumerator();
			int iPropsCount = 0;
			while (PropsEnum.MoveNext())
			{
				Valnoria.LightRidge.BusinessObjects.IComponent objComp = PropsEnum.Current as Valnoria.LightRidge.BusinessObjects.IComponent;
				CustomCollection objCompProp = objComp.GetProperties();
				IEnumerator objEnum = objCompProp.GetEnumerator();
				while(objEnum.MoveNext())
				{
					Valnoria.LightRidge.BusinessObjects.IProperty objProp = objEnum.Current as Valnoria.LightRidge.BusinessObjects.IProperty;
					if(objProp.GetPropertyType() == propType)
					{
						iPropsCount++;
					}
				}
			}
			iPropsCount = iPropsCount * modeCount + DATA_COL_START - 1;
			return iPropsCount;
		}
		
		/// <summary>
		/// Wires every grid event this controller handles and adds the sortable column-header cell
		/// model that SortCol switches to. It also enables the command stack and gives the grid its
		/// own context menu, whose items are rebuilt on each popup.
		/// </summary>
		private void registerGridEvents(GridControl gridControlInstance)
		{
			#region Grid Events
			gridControlInstance.CurrentCellValidating += new CancelEventHandler(gridControlInstance_CurrentCellValidating);
			gridControlInstance.CurrentCellStartEditing += new CancelEventHandler(gridControlInstance_CurrentCellStartEditing);
			gridControlInstance.CurrentCellCloseDropDown += new PopupClosedEventHandler(gridControlInstance_CurrentCellCloseDropDown);
			gridControlInstance.CellModels.Add("ColumnHeaderCell", new GridSortColumnHeaderCellModel(gridControlInstance.Model));
			gridControlInstance.CellClick += new GridCellClickEventHandler(gridControlInstance_CellClick);
			gridControlInstance.ResizingColumns += new GridResizingColumnsEventHandler(gridControlInstance_ResizingColumns);

			gridControlInstance.CurrentCellKeyDown += new KeyEventHandler(gridControlInstance_CurrentCellKeyDown);
			gridControlInstance.CurrentCellKeyPress += new KeyPressEventHandler(gridControlInstance_CurrentCellKeyPress);
			gridControlInstance.Paint += new PaintEventHandler(gridControlInstance_Paint);
			gridControlInstance.KeyDown += new KeyEventHandler(gridControlInstance_KeyDown);

			gridControlInstance.CommandStack.Enabled = true;
			// RunCycleCompleted gains one handler per grid built. ReconnectCompleted is removed
			// before it is added, so this instance stays subscribed once however many grids it
			// registers.
			_bellatorApp.RunControllerObj.RunCycleCompleted += new EventHandler(RunControllerObj_RunCycleCompleted);
			_bellatorApp.ReconnectCompleted -= new EventHandler(_bellatorApp_ReconnectCompleted);
			_bellatorApp.ReconnectCompleted += new EventHandler(_bellatorApp_ReconnectCompleted);
			gridControlInstance.RowsMoving += new GridRangeMovingEventHandler(gridControlInstance_RowsMoving);
			gridControlInstance.RowsMoved += new GridRangeMovedEventHandler(gridControlInstance_RowsMoved);
			gridControlInstance.SelectionChanged += new GridSelectionChangedEventHandler(gridControlInstance_SelectionChanged);			
			gridControlInstance.ColsMoving += new GridRangeMovingEventHandler(gridControlInstance_ColsMoving);
			gridControlInstance.CurrentCellAcceptedChanges += new CancelEventHandler(gridControlInstance_CurrentCellAcceptedChanges);

			// Pasting is handled at model level by Model_ClipboardPaste, which writes values
			// through changePropertyValue.
			gridControlInstance.Model.ClipboardPaste += new GridCutPasteEventHandler(Model_ClipboardPaste);
			
			ContextMenu contMenu = new ContextMenu();
			gridControlInstance.ContextMenu = contMenu;
			contMenu.Popup += new EventHandler(contMenu_Popup);

			#endregion
		}

		/// <summary>
		/// Marks the hosting form as changed when an accepted edit is in a row whose column 1 label
		/// is not the unit header. The flags are static on the form types, so all open forms of
		/// that type share them.
		/// </summary>
		private void gridControlInstance_CurrentCellAcceptedChanges(object sender, CancelEventArgs e)
		{
			GridControl gridControlInstance = sender as GridControl;
			if(gridControlInstance[gridControlInstance.CurrentCell.RowIndex, PROPERTIES_COL].Text !=  IOSchemes.UOM_HEADER_NAME)
			{
				if(gridControlInstance.Parent.FindForm().GetType() == typeof(GroupedPlantDataArrayView))
					GroupedPlantDataArrayView.BPropertyValChanged = true;
				if(gridControlInstance.Parent.FindForm().GetType() == typeof(GroupedPlantPropertiesResultForm))
					GroupedPlantPropertiesResultForm.BGroupedPlantPropertiesDataArrayResultFormChange = true;
			}
		}

		/// <summary>
		/// Resets the grid and gives the manager fresh header lists and tables. It clears them and
		/// seeds both tables with a HEADER_ROW key, then paints the fixed label cells in column 1.
		/// createHeaders then fills the component, property, mode and unit rows.
		/// </summary>
		private void createGrid(GridControl gridControlInstance, object[,] compCollection, int iRow, GridGroupPropertiesManager gridGroupPropsManager, BELLATORSearchCriteriaItemGroupPropertiesUIUOMs srchCriteriaUIUOMs)
		{
			gridControlInstance.ResetVolatileData();
			gridControlInstance.BeginUpdate();
			GroupedViewUtilities.InitializeGrid(gridControlInstance);
			ArrayList arrRowHeaderCellList = new ArrayList();
			ArrayList arrColHeaderCellList = new ArrayList();
			Hashtable hashRowHeader = new Hashtable();
			Hashtable hashColHeader = new Hashtable();
			BELLATORPropertyType grvPropType = compCollection[iRow, 0] as BELLATORPropertyType;
			string strPropType = grvPropType.ID;
			gridGroupPropsManager.RowHeaderCellList = arrRowHeaderCellList;
			gridGroupPropsManager.ColHeaderCellList = arrColHeaderCellList;
			gridGroupPropsManager.RowHeader = hashRowHeader;
			gridGroupPropsManager.ColHeader = hashColHeader;
			gridGroupPropsManager.PropertyType = strPropType;
			ClearHeaders(gridGroupPropsManager);
			// The HEADER_ROW entry makes each table's Count one more than its real entries, and
			// later loops subtract it: 3 group properties give RowHeader.Count 4 and rows 5 to 7.
			if(!hashRowHeader.Contains(HEADER_ROW)) hashRowHeader.Add(HEADER_ROW, GroupPropertiesSchemes.ATTRIBUTE_HEADER_NAME);
			if(!hashColHeader.Contains(HEADER_ROW)) hashColHeader.Add(HEADER_ROW, GroupPropertiesSchemes.ATTRIBUTE_HEADER_NAME);
			#region Create Header
			try
			{
				gridControlInstance[COMPONENT_ROW, PROPERTIES_COL].Text = GroupPropertiesSchemes.ATTRIBUTE_HEADER_NAME;
				gridControlInstance[COMPONENT_ROW, PROPERTIES_COL].BackColor = GroupPropertiesSchemes.ATTRIBUTES_BACK_COLOR;
				gridControlInstance[PROPERTIES_ROW, PROPERTIES_COL].BackColor = GroupPropertiesSchemes.ATTRIBUTES_BACK_COLOR;
				gridControlInstance[MODES_ROW, PROPERTIES_COL].BackColor = GroupPropertiesSchemes.ATTRIBUTES_BACK_COLOR;
				gridControlInstance[UOM_ROW, PROPERTIES_COL].Text = GroupPropertiesSchemes.UOM_HEADER_NAME;
				gridControlInstance[UOM_ROW, PROPERTIES_COL].BackColor = GroupPropertiesSchemes.ATTRIBUTES_BACK_COLOR;
			}
			catch(Exception ex)
			{
				MessageLogger.Logger.LogMessage(typeof(GridDataArrayViewController), "Exception in rendering Header row:- " + ex.Message,MessageLogger.Logger.Level.MINOR);
			}

			#endregion Create Header
			
			//Header Render
			int gridLastRowNum = DATA_ROW_START;
			int gridLastColNum = DATA_COL_START;
			// gridLastRowNum and gridLastColNum start at the first data row and column, and
			// createHeaders advances them by reference as it draws.
			createHeaders(gridControlInstance, (CustomCollection)compCollection[iRow,SUPPORTED_COLLECTION_COUNT-1], gridGroupPropsManager, ref gridLastRowNum, ref gridLastColNum, srchCriteriaUIUOMs); 
			gridControlInstance.ResumeLayout();
			gridControlInstance.EndUpdate(true);
		}

		/// <summary>
		/// Walks each component and its properties of this grid's type. A group property ID seen
		/// for the first time becomes a row label. A property ID seen for the first time gets a
		/// merged heading over mCol columns, one mode heading and GroupColHeaderCell per mode, and
		/// a merged unit combo box. After each component, its name is merged across the columns its
		/// properties added. Both header lists grow in grid order, which is what later code relies
		/// on when indexing them by row - 5 and col - 2.
		/// </summary>
		private void createHeaders(GridControl gridControlInstance, CustomCollection compCollection, GridGroupPropertiesManager gridGroupPropsManager, ref int gridLastRowNum, ref int gridLastColNum, BELLATORSearchCriteriaItemGroupPropertiesUIUOMs srchCriteriaUIUOMs)
		{
			ArrayList arrRowHeaderCellList = gridGroupPropsManager.RowHeaderCellList;
			ArrayList arrColHeaderCellList = gridGroupPropsManager.ColHeaderCellList;
			Hashtable hashRowHeader = gridGroupPropsManager.RowHeader;
			Hashtable hashColHeader = gridGroupPropsManager.ColHeader;
			string strPropType = gridGroupPropsManager.PropertyType;
			BELLATORPropertyType objProp = null;
			int startCol = gridLastColNum;
			int gridLastColIndex = gridLastColNum;
			int propStartCol = gridLastColNum;
			string strCompID = "";
			string strCompName = "";
			string strPropID = "";
			string strPropName = "";
			string headerText = " ";
			int mCol = BELLATORModel.ProjectModes.Count;
			objProp = BELLATORModel.ChildModel.PropertyTypes.getPropertyTypeForID(strPropType);
			string propType = objProp.PropertyType;
			gridGroupPropsManager.PropertyType = objProp.ID;
			gridControlInstance.ColWidths.SetSize(PROPERTIES_COL,GroupPropertiesSchemes.HEADER_COL_SIZE);
			// HeaderText is painted in row 0 by gridControlInstance_Paint. It starts as "<type>: 0
			// Items" and is replaced by the group-property count of the last matching property
			// seen, such as "<type>: 3 Items".
			gridGroupPropsManager.HeaderText = propType + ": 0 Items";
			foreach (Valnoria.LightRidge.BusinessObjects.IComponent img in compCollection)
			{											
				//Property Logic Start
				CustomCollection propCol = img.GetProperties();
				IEnumerator propEnumerator = propCol.GetEnumerator();
				while (propEnumerator.MoveNext())
				{
					Valnoria.LightRidge.BusinessObjects.IProperty property = propEnumerator.Current as Valnoria.LightRidge.BusinessObjects.IProperty;
					string tempPropType = property.GetPropertyType();
					if (strPropType != tempPropType)
					{
					}
					else
					{
						CustomCollection groupPropCol = property.GetGroupProperties();
						gridGroupPropsManager.HeaderText = propType + ": " + groupPropCol.Count + " Items";
						IEnumerator groupPropEnumerator = groupPropCol.GetEnumerator();
						while (groupPropEnumerator.MoveNext())
						{
							Valnoria.LightRidge.BusinessObjects.IProperty groupProp = groupPropEnumerator.Current as Valnoria.LightRidge.BusinessObjects.IProperty;
							strCompID = groupProp.GetID();
							headerText = BELLATORHeaderText.GetHeaderString("SID_ATTRIBUTEDESC");
							strCompName = groupProp.GetName();
							// A missing ID falls back to the name. The message box shows only when
							// both are null, and such a group property gets no row.
							if(strCompID == null)
								strCompID = strCompName;
							if(strCompID == null && strCompName == null)
							{
								MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_BLANK_ERROR", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Asterisk );
							}
							else if (!hashRowHeader.Contains(strCompID))
							{
								//Attribute Header Logic start
								GroupRowHeaderCell rowHeaderCell = new GroupRowHeaderCell();
								rowHeaderCell.Name = strCompName;
								rowHeaderCell.ID = strCompID;
								rowHeaderCell.PropertyType = strPropType;
								arrRowHeaderCellList.Add(rowHeaderCell);
								// hashRowHeader removes duplicate rows: a group property ID shared
								// by several components gets one row, and gridLastRowNum advances
								// only for new IDs.
								hashRowHeader.Add(strCompID, strCompName);
								try
								{

									gridControlInstance[gridLastRowNum,PROPERTIES_COL].Text = strCompName;
									gridControlInstance[gridLastRowNum,PROPERTIES_COL].BackColor = GroupPropertiesSchemes.ATTRIBUTES_BACK_COLOR;
									gridControlInstance[gridLastRowNum,PROPERTIES_COL].CellTipText = strCompName;
									// The tip ends up as the localized header string, because it
									// is assigned after the name.
									gridControlInstance[gridLastRowNum,PROPERTIES_COL].CellTipText = headerText;
									gridControlInstance[gridLastRowNum,PROPERTIES_COL].HorizontalAlignment = GridHorizontalAlignment.Left;
									gridControlInstance[gridLastRowNum,PROPERTIES_COL].TextMargins.Left = 5;


								}
								catch(Exception ex)
								{
									MessageLogger.Logger.LogMessage(typeof(GridDataArrayViewController), "Exception in rendering Group Property :- " + ex.Message,MessageLogger.Logger.Level.MINOR);
								}

								gridLastRowNum = gridLastRowNum + 1;
								//Attribute Header Logic end
							}
									
						}
								
						strPropID = property.GetID();
						strPropName = property.GetName();
								
						// Columns are created once per property ID; a repeated ID adds no columns
						// and leaves propStartCol where it is.
						if (!hashColHeader.Contains(strPropID))
						{
							hashColHeader.Add(strPropID, strPropName);
							try
							{

								// The property name spans mCol columns from propStartCol; with 3
								// modes and propStartCol 2, the heading covers columns 2 to 4.
								gridControlInstance.CoveredRanges.Add(GridRangeInfo.Cells( PROPERTIES_ROW, propStartCol, PROPERTIES_ROW, propStartCol + mCol -1));
								gridControlInstance[PROPERTIES_ROW, propStartCol].Text = strPropName;
								gridControlInstance[PROPERTIES_ROW, propStartCol].CellTipText = headerText;
								gridControlInstance[PROPERTIES_ROW, propStartCol].BackColor = GroupPropertiesSchemes.ATTRIBUTES_BACK_COLOR;
							}
							catch(Exception ex)
							{
								MessageLogger.Logger.LogMessage(typeof(GridDataArrayViewController), "Exception in rendering Property:- " + ex.Message,MessageLogger.Logger.Level.MINOR);
							}
							string uomTypeID = null;
							uomTypeID = objProp.UOMTypeID;
							BELLATORMeasurementSystemDefinitions measSysDef = (BELLATORMeasurementSystemDefinitions)_bellatorApp.BELLATORDataStoreObj.GetDataStoreObject(typeof(BELLATORMeasurementSystemDefinitions));
							// Unit choice starts from the application locale's unit for this unit
							// type.
							string strLocaleUOMID = measSysDef.GetLocaleUOM(_bellatorApp.AppLocaleID, uomTypeID);
							string strCurretModelUOMID = measSysDef.GetLocaleUOM(BELLATORModel.MeasurementSystems.GetCurrentModelUOM().ID, uomTypeID);
							// The user's saved choice for this component and property type
							// replaces the locale unit when both the criteria record and its
							// user-specific record exist.
							if(srchCriteriaUIUOMs != null)
							{
								BELLATORSearchCriteriaItemGroupPropertiesUIUOM userSelectedUIUOM = srchCriteriaUIUOMs.GetUIUOMObject(img.GetID(), null, strPropType);
								if(userSelectedUIUOM != null)
								{
									BELLATORSearchCriteriaUserSpecificUIUOM objUserSpecficUIUOM = _searchCriteriaUserSpecficUIUOMs.GetUIUOMObjectByPropertyID(userSelectedUIUOM.ID);
									if(objUserSpecficUIUOM != null)
										strLocaleUOMID = objUserSpecficUIUOM.UIUomID;

								}

							}
							// A blank result falls back to the current model's unit for the same
							// unit type.
							if(strLocaleUOMID == null || strLocaleUOMID.Trim() == "") strLocaleUOMID = strCurretModelUOMID;
							// Adds one column per project mode: each gets a read-only, coloured
							// mode heading and a GroupColHeaderCell carrying component ID,
							// property ID, mode ID and the chosen units. startCol advances by one
							// each time.
							foreach(BELLATORMode modeObj in BELLATORModel.ProjectModes)
							{
								try
								{
									gridControlInstance[MODES_ROW,startCol].WrapText = false;		
									gridControlInstance[MODES_ROW,startCol].AutoSize = true;
									gridControlInstance[MODES_ROW,startCol].Text = modeObj.ModeDisplayName;
									gridControlInstance[MODES_ROW,startCol].BackColor = GroupPropertiesSchemes.GetModeBackColor(modeObj.ModeId);
									gridControlInstance[MODES_ROW,startCol].TextColor = GroupPropertiesSchemes.GetModeTextColor(modeObj.ModeId);								
									gridControlInstance[MODES_ROW,startCol].HorizontalAlignment = GridHorizontalAlignment.Center;
									gridControlInstance[MODES_ROW,startCol].ReadOnly = true;
								}
								catch(Exception ex)
								{
									MessageLogger.Logger.LogMessage(typeof(GridDataArrayViewController), "Exception in rendering Mode:- " + ex.Message,MessageLogger.Logger.Level.MINOR);
								}
								GroupColHeaderCell colDet = new GroupColHeaderCell();
								colDet.ID = img.GetID();
								colDet.PropertyID = strPropID;
								colDet.ModeID = modeObj.ModeId;
								colDet.UIUOMId = strLocaleUOMID;
								colDet.UOMTypeID = uomTypeID;
								arrColHeaderCellList.Add(colDet);
								startCol = startCol + 1;
							}
							//UOM logic starts here
							LRRUOMs uomListFromUOMTypeID =  BELLATORModel.ChildModel.GetUOMsFromUOMTypeID(uomTypeID);
							string modelUomName = null;
							string appLocaleUOMName = null;
							string uomName = null;
							if(strCurretModelUOMID != null && strCurretModelUOMID.Trim() != "")
							{
								modelUomName = BELLATORModel.ChildModel.GetUOMNameFromID(strCurretModelUOMID);
							}
							if(strLocaleUOMID != null && strLocaleUOMID.Trim() != "")
							{
								appLocaleUOMName = BELLATORModel.ChildModel.GetUOMNameFromID(strLocaleUOMID);
							}
							// The unit row shows the locale unit's name only when it is set and
							// differs from the model unit; otherwise it shows the model unit's
							// name.
							if(strLocaleUOMID != null && strLocaleUOMID.Trim() != "" && strLocaleUOMID != strCurretModelUOMID)
							{
								uomName = appLocaleUOMName;
							}
							else
							{
								uomName = modelUomName;
							}
							try
							{

								// The merged combo lists every unit of this type sorted by Name.
								// It displays Name and stores ID, which changePropertyValueForUOM
								// later reads back as ControlValue.
								gridControlInstance.CoveredRanges.Add(GridRangeInfo.Cells( UOM_ROW, propStartCol, UOM_ROW, propStartCol + mCol -1));
								gridControlInstance.Model[UOM_ROW, propStartCol].Text = uomName;
								gridControlInstance.Model[UOM_ROW, propStartCol].CellType = "ComboBox";
								gridControlInstance.Model[UOM_ROW, propStartCol].DataSource = uomListFromUOMTypeID;
								uomListFromUOMTypeID.SortColumn = "Name";
								uomListFromUOMTypeID.Sort();
								gridControlInstance.Model[UOM_ROW, propStartCol].DisplayMember = "Name";
								gridControlInstance.Model[UOM_ROW, propStartCol].ValueMember = "ID";
								gridControlInstance.Model[UOM_ROW, propStartCol].BackColor = GroupPropertiesSchemes.UOM_BACK_COLOR;
							}
							catch(Exception ex)
							{
								MessageLogger.Logger.LogMessage(typeof(GridDataArrayViewController), "Exception in rendering UOM:- " + ex.Message,MessageLogger.Logger.Level.MINOR);
							}
							//UOM Logic Ends here
							propStartCol = startCol;
						}
					}
				}				
				strCompID = img.GetID();
				strCompName = img.GetName();
				//Component Logic Code start
				try
				{

					// The component name is merged from its first column to the last column its
					// properties used; two properties with 3 modes from column 2 give columns 2 to
					// 7. gridLastColIndex then moves past them.
					gridControlInstance.CoveredRanges.Add(GridRangeInfo.Cells(COMPONENT_ROW, gridLastColIndex, COMPONENT_ROW, propStartCol - 1));
					gridControlInstance[COMPONENT_ROW, gridLastColIndex].Text = strCompName;
					gridControlInstance[COMPONENT_ROW, gridLastColIndex].BackColor = GroupPropertiesSchemes.COMPONENT_BACK_COLOR;
				}
				catch(Exception ex)
				{
					MessageLogger.Logger.LogMessage(typeof(GridDataArrayViewController), "Exception in rendering Component Name:- " + ex.Message,MessageLogger.Logger.Level.MINOR);
				}
				//Component Logic Code End
				gridLastColIndex = propStartCol;
			}
		}

		/// <summary>
		/// Rebuilds every data cell from the business objects. Each cell (row, col) gets its group
		/// property ID from RowHeaderCellList[row - 5], and its property and mode from
		/// ColHeaderCellList[col - 2], then looks up its qualifier value. Callers run it after
		/// anything that reorders rows or columns, changes units or reconnects.
		/// </summary>
		private void InitializeGroupPropertyValues(GridControl gridControlInstance, GridGroupPropertiesManager gridGroupPropsManager)
		{
			int mCol = BELLATORModel.ProjectModes.Count;
			ArrayList rowHeaderCellList = gridGroupPropsManager.RowHeaderCellList;
			ArrayList colHeaderCellList = gridGroupPropsManager.ColHeaderCellList;
			Hashtable rowHeaders = gridGroupPropsManager.RowHeader;
			Hashtable colHeader = gridGroupPropsManager.ColHeader;
			string qualifierId = gridGroupPropsManager.QualifierID;
			string proptype = gridGroupPropsManager.PropertyType;
			// Bindings and the value-to-cell address map are cleared first, because every cell
			// below adds its entry again.
			ClearBindings(gridGroupPropsManager);
			gridGroupPropsManager.PropValueCellAddress.Clear();
			// Both bounds subtract the seeded HEADER_ROW entry. For example, 2 properties and 3
			// modes give ColHeader.Count 3, so columns run from 2 up to (3 - 1) × 3 + 2 = 8,
			// exclusive.
			for(int rowCount = DATA_ROW_START; rowCount < rowHeaders.Count + DATA_ROW_START - 1; rowCount ++)
			{
				for(int colCount = DATA_COL_START; colCount < (colHeader.Count - 1) * mCol + DATA_COL_START; colCount++)
				{
					try
					{
						GroupRowHeaderCell rowHeaderCell = rowHeaderCellList[rowCount - DATA_ROW_START] as GroupRowHeaderCell;
						string rowHeaderID = rowHeaderCell.ID;
						GroupColHeaderCell colHeaderCell = colHeaderCellList[colCount - DATA_COL_START] as GroupColHeaderCell;
						string modeID = colHeaderCell.ModeID;
						string ID = colHeaderCell.ID;
						string propertyID = colHeaderCell.PropertyID;
						string strUIUOM = colHeaderCell.UIUOMId;

						#region Qualifier Value ComboBox
						
						// A property whose unit type is an enumerated-value type, and not listed
						// in ConstantEVVs, gets an exclusive combo box of its allowed EVV values.
						object objSiteComponentProp = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(propertyID);
						if (objSiteComponentProp != null)
						{
							Valnoria.LightRidge.BusinessObjects.IProperty iProperty = objSiteComponentProp as Valnoria.LightRidge.BusinessObjects.IProperty;
							string strUOMTypeID = iProperty.GetUOMType();
							if (strUOMTypeID != null && strUOMTypeID.Trim() != "")
							{
								LRRUOMType uomTypeObj = BELLATORModel.ChildModel.UomTypes.GetUOMTypeObjectFromID(strUOMTypeID);
								if(uomTypeObj != null && uomTypeObj.IsEVV && !BELLATORModel.ChildModel.ConstantEVVs.ContainsKey(strUOMTypeID))
								{								
									LRREVVs evvs = BELLATORModel.ChildModel.GetEVVsFromUOMTypeID(strUOMTypeID);
									gridControlInstance.Model[rowCount, colCount].CellType = "ComboBox";
									gridControlInstance.Model[rowCount, colCount].DataSource = evvs;
									gridControlInstance.Model[rowCount, colCount].DisplayMember = "EVV";
									gridControlInstance.Model[rowCount, colCount].ValueMember = "EVV";
									gridControlInstance.Model[rowCount, colCount].DropDownStyle = GridDropDownStyle.Exclusive;
								}
							}
						}

						#endregion

						string sitProp = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteGroupPropID(propertyID, rowHeaderID);
						object objPropValue = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetQualifierValueObjectForPropertyMode(sitProp, rowHeaderID, qualifierId, modeID);
						// When a value exists, the cell is bound to its PropertyValue and its
						// address is stored by value ID, and its colour events are forwarded to
						// the manager's handlers.
						if (objPropValue!=null)
						{						
							IPropertyValue property = objPropValue as IPropertyValue;
							GridStyleInfo gsInfo = gridControlInstance.Model[rowCount,colCount];
							gridGroupPropsManager.BindingManager.AddBinding(objPropValue, "PropertyValue", gsInfo, "Text");
							gridGroupPropsManager.PropValueCellAddress.Add(property.GetID(), new GridCellAddress(rowCount, colCount));
							property.ForeColorChanged += new EventHandler(gridGroupPropsManager.ForeColorChangedHandler);
							property.BackColorChanged += new EventHandler(gridGroupPropsManager.BackColorChangedHandler);
							string propertyValue = property.GetPropertyValue();
							string actualPropertyValue = property.GetActualPropertyValue();
							string uomID = property.GetUOMID();
							// Values are kept in the property's own unit and converted only when
							// the column has a non-blank unit that differs from it.
							if(strUIUOM != null && strUIUOM.Trim() != "" && strUIUOM != uomID)
							{
								propertyValue = property.GetPropertyValueForUOM(uomID, strUIUOM, propertyValue);
								actualPropertyValue = property.GetPropertyValueForUOM(uomID, strUIUOM, actualPropertyValue);
							}
							string dataType = property.GetDataType();							
							// A blank data type is treated as numeric, and the text is formatted
							// with Utilities.FormatNumber.
							if(dataType == null || dataType.Trim() == "")
							{
								propertyValue = Utilities.FormatNumber(propertyValue, _bellatorApp);
							}
							gridControlInstance.Model[rowCount, colCount].Text = propertyValue;
							gridControlInstance.Model[rowCount, colCount].HorizontalAlignment = GridHorizontalAlignment.Right;
							gridControlInstance.Model[rowCount, colCount].AutoSize = true;
							gridControlInstance.Model[rowCount, colCount].Trimming = StringTrimming.EllipsisCharacter;
							SetColor(property, gridControlInstance.Model[rowCount, colCount]);
							SetCellToolTipText(property, gsInfo, strUIUOM);
						}
						else
						{
							// Cells with no value object are shown grey with black text.
							gridControlInstance.Model[rowCount, colCount].BackColor = Color.LightGray;
							gridControlInstance.Model[rowCount, colCount].TextColor = Color.Black;
						}
					}
					catch(Exception ex)
					{
						// A failure in one cell is logged, and the loops go on with the next cell.
						MessageLogger.Logger.LogMessage(typeof(GridDataArrayViewController), "Exception in rendering Data Array Value:- " + ex.Message, MessageLogger.Logger.Level.MINOR);
					}
				}
			}
		}

		/// <summary>
		/// Runs Validate on every value object in the grid and refreshes only its colours, inside
		/// one BeginUpdate/EndUpdate. The lookup passes a null qualifier ID rather than the
		/// manager's QualifierID. Text and bindings are left as they are.
		/// </summary>
		private void ValidatePropertyValues(GridControl gridControl, GridGroupPropertiesManager gridControlManager)
		{
			gridControl.BeginUpdate();
			int mCol = BELLATORModel.ProjectModes.Count;
			ArrayList rowHeaderCellList = gridControlManager.RowHeaderCellList;
			ArrayList colHeaderCellList = gridControlManager.ColHeaderCellList;
			Hashtable rowHeaders = gridControlManager.RowHeader;
			Hashtable colHeader = gridControlManager.ColHeader;
			string qualifierId = null;
			for(int rowCount = DATA_ROW_START; rowCount < rowHeaders.Count + DATA_ROW_START - 1; rowCount ++)
			{
				for(int colCount = DATA_COL_START; colCount < (colHeader.Count - 1) * mCol + DATA_COL_START; colCount++)
				{
					try
					{
						GroupRowHeaderCell rowHeaderCell = rowHeaderCellList[rowCount - DATA_ROW_START] as GroupRowHeaderCell;
						string rowHeaderID = rowHeaderCell.ID;
						GroupColHeaderCell colHeaderCell = colHeaderCellList[colCount - DATA_COL_START] as GroupColHeaderCell;
						string modeID = colHeaderCell.ModeID;
						string ID = colHeaderCell.ID;
						string propertyID = colHeaderCell.PropertyID;
						string sitProp = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteGroupPropID(propertyID, rowHeaderID);
						object objPropValue = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetQualifierValueObjectForPropertyMode(sitProp, rowHeaderID, qualifierId, modeID);
						if (objPropValue != null)
						{						
							IPropertyValue objIPropValue = objPropValue as IPropertyValue;
							objIPropValue.Validate();
							SetColor(objIPropValue, gridControl.Model[rowCount, colCount]);
						}
					}
					catch(Exception ex)
					{
						MessageLogger.Logger.LogMessage(typeof(GridQualifierViewController), "Exception in rendering Group Property value:- " + ex.Message, MessageLogger.Logger.Level.MINOR);
					}
				}
			}
			gridControl.EndUpdate(true);
		}

		/// <summary>
		/// The tip starts as the value in the column's unit. For an overridden value it becomes two
		/// lines, the pre-override and post-override values. A historian tag line is added only
		/// when a tag exists and the mode ID is "1".
		/// </summary>
		private void SetCellToolTipText(IPropertyValue iPropValue, GridStyleInfo gsInfo, string uiUOMID)
		{
			// Cleared first, so an exception further down leaves the cell with no tip rather than
			// the previous one.
			gsInfo.CellTipText = null;
			string strUOMID = iPropValue.GetUOMID();
			string strPValue = iPropValue.GetActualPropertyValue();
			// These casts require the value to be a BELLATORSiteGroupPropertyQualifierValue, and
			// the component property and component below must both be found.
			string strComponentPropertyID = ((BELLATORSiteGroupPropertyQualifierValue)(object)iPropValue).SiteComponentPropID; 
			string strHistDataID = ((BELLATORSiteGroupPropertyQualifierValue)(object)iPropValue).HistTagID;
			BELLATORSiteComponentProperty objComponentPropertyType = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(strComponentPropertyID);
			BELLATORSiteComponent objComponent = BELLATORModel.SiteComponentsObj.GetSiteComponentByID(objComponentPropertyType.ComponentID);
			string strEquipmentTag = objComponent.EquipmentTag;
			string strHistTag = null;
			// A null or empty hist tag ID skips the historian lookup, and no tag line is added.
			strHistTag = (strHistDataID==null || strHistDataID == "") ?  null : BELLATORModel.HistDatas.GetHistDataFromHistTagUID(strHistDataID).HistTag;
			if (uiUOMID != null && uiUOMID.Trim() != "" && uiUOMID != strUOMID)
			{
				strPValue = iPropValue.GetPropertyValueForUOM(strUOMID, uiUOMID, strPValue);
			}
			string toolTipText = strPValue;

			gsInfo.CellTipText = toolTipText;
			// Override pre-values are converted with the same unit rule as the current value.
			if(iPropValue.GetOverrideState())
			{
				string strOverRideValue = iPropValue.GetActualOverridedValue();
				if(uiUOMID != null && uiUOMID.Trim() != "" && uiUOMID != strUOMID)
				{
					strOverRideValue = iPropValue.GetPropertyValueForUOM(strUOMID, uiUOMID, strOverRideValue);
				}
				string dataType = iPropValue.GetDataType(); 
				toolTipText = BELLATORHeaderText.GetHeaderString("SID_PREOVERRIDEVALUE") + ":" + strOverRideValue + "\n"
					+ BELLATORHeaderText.GetHeaderString("SID_POSTOVERRIDEVALUE") + ":" + strPValue;
				if(string.IsNullOrEmpty(strHistTag))
				{
					gsInfo.CellTipText = toolTipText;
				}
				else 
				{
					if(iPropValue.GetModeID() == "1")
						gsInfo.CellTipText = toolTipText + "\n" + BELLATORHeaderText.GetHeaderString("SID_HISTTAG") + ":" + strHistTag;
					else
						gsInfo.CellTipText = toolTipText;
				}
			}
			else 
			{
				string dataType = iPropValue.GetDataType();
				if(!string.IsNullOrEmpty(strHistTag) && iPropValue.GetModeID() == "1")
					gsInfo.CellTipText = toolTipText + "\n" + BELLATORHeaderText.GetHeaderString("SID_HISTTAG") + ":" + strHistTag;
			}
		}

		private void ClearHeaders(GridGroupPropertiesManager gridGroupPropsManager)
		{
			gridGroupPropsManager.RowHeader.Clear();
			gridGroupPropsManager.ColHeader.Clear();			
		}
		
		/// <summary>
		/// Does nothing when the manager has no BindingManager.
		/// </summary>
		private void ClearBindings(GridGroupPropertiesManager gridGroupPropsManager)
		{
			if(gridGroupPropsManager.BindingManager != null)
			{
				gridGroupPropsManager.BindingManager.RemoveBinding();
			}
		}

		/// <summary>
		/// Toggles the sort on column col. The first click sorts ascending, and later clicks
		/// alternate, with the direction kept in that column's component-row Tag. After the grid
		/// data is sorted, RowHeaderCellList is sorted the same way so row r still maps to list
		/// index r - 5.
		/// </summary>
		private void SortCol(int col, GridControl gridControl, GridGroupPropertiesManager gridGroupPropsManager)
		{
			if (gridControl.CurrentCell.IsEditing) gridControl.CurrentCell.EndEdit();
			GridStyleInfo prototype = new GridStyleInfo();
			prototype.Tag = "";
			//Remove SortCell
			for (int i=PROPERTIES_COL; i<=gridControl.ColCount; i++)
				if (i != col && gridControl[COMPONENT_ROW, i].CellType == "ColumnHeaderCell")
				{
					// Only one component-row cell keeps the sortable header type; the first other
					// one found goes back to a plain header.
					gridControl[COMPONENT_ROW, i].CellType = "Header";
					break;
				}
			gridControl[COMPONENT_ROW, col].CellType = "ColumnHeaderCell";

			ListSortDirection sortDirection = ListSortDirection.Ascending;
			// No Tag yet means ascending; an ascending Tag flips to descending, and a descending
			// one back to ascending.
			if (gridControl[COMPONENT_ROW, col].HasTag)
			{					
				if ((ListSortDirection)gridControl[COMPONENT_ROW, col].Tag == ListSortDirection.Ascending)
					sortDirection = ListSortDirection.Descending;
			}
			gridControl[COMPONENT_ROW, col].Tag = sortDirection;
			int sortColumn = UOM_ROW;
			string strSortColumn = null;
			// Column 1 sorts the list by Name and column 2 by UOMName; any other column leaves
			// SortColumn null. The only caller passes column 1.
			if (col == PROPERTIES_COL) strSortColumn = "Name";
			if (col == DATA_COL_START) strSortColumn = "UOMName";
			int sortOrder = 0;
			// The comparer takes 0 for ascending and 1 for descending.
			if (sortDirection == ListSortDirection.Ascending) sortOrder = 0;
			if (sortDirection == ListSortDirection.Descending) sortOrder = 1;
			Comparer comparer = GroupedViewUtilities.RowComparer; 
			gridControl.Data.SortByColumn(col, sortDirection, sortColumn);
			gridControl.Refresh();
			// So we can save how it is being sorted later, when switching modes and changing model
			ArrayList arrRowHeaderCellList = gridGroupPropsManager.RowHeaderCellList;
			comparer.SortColumn = strSortColumn;
			comparer.SortingOrder = sortOrder;
			// Sorting the row list in the grid's order keeps lookups by row - 5 in step with the
			// rows just sorted.
			arrRowHeaderCellList.Sort(comparer);
		}

		/// <summary>
		/// Puts each incoming CustomCollection into the slot that _hashCollectionIndex gives its
		/// ItemType. Nulls, other objects and unknown types are skipped, and a later collection of
		/// the same type replaces an earlier one. It then builds one row per property type holding
		/// the type and the site components filtered to it. If the property-type collection is
		/// missing, the exception is logged, null is returned and both counts stay 0.
		/// </summary>
		private object[,] SplitComponent(ArrayList custCollection, out int rowCount, out int colCount)
		{
			rowCount = 0;
			colCount = 0;
			// creating an arraylist of fixed size and initialized to null
			ArrayList tempColArr = new ArrayList(SUPPORTED_COLLECTION_COUNT);
			bool bNewCol = false;
			int i;
			for (i=0;i<SUPPORTED_COLLECTION_COUNT;i++){
				tempColArr.Add(null);
			}
			IEnumerator objCustColEnum = custCollection.GetEnumerator();
			
			// classified the arraylist based on the type 

			while (objCustColEnum.MoveNext())
			{
				CustomCollection tempCol = objCustColEnum.Current as CustomCollection;
				if(tempCol == null)
				{
					continue;
				}
				Type tempColType = tempCol.ItemType;
				// The indexer returns null for a type not in the table, so such collections are
				// ignored.
				if(_hashCollectionIndex[tempColType] != null)
				{
					int iCollIndex = (int)_hashCollectionIndex[tempColType];
					tempColArr[iCollIndex] = tempCol;
				}
			}
			object[,] objCollection = null;
			try
			{
				BELLATORPropertyTypes objPropType = tempColArr[0] as BELLATORPropertyTypes;
				// Columns equal the number of registered slots, 2; row i holds the property type
				// at [i,0] and its components at [i,1].
				objCollection = new object[objPropType.Count, _hashCollectionIndex.Count];
				rowCount = objPropType.Count;
				colCount = _hashCollectionIndex.Count;
				int iRowIndex = 0;
				foreach(BELLATORPropertyType objProp in objPropType)
				{
					string strPropType = objProp.ID;
					BELLATORSiteComponents objSiteComp = tempColArr[1] as BELLATORSiteComponents;
					// Each property-type row keeps only the components that
					// FilterSiteComponentsByPropertyType returns for that type's ID.
					BELLATORSiteComponents objFilteredSiteComp = objSiteComp.FilterSiteComponentsByPropertyType(strPropType);
					objCollection[iRowIndex,0] = objProp;
					objCollection[iRowIndex,1] = objFilteredSiteComp;
					iRowIndex ++;
				}

			}
			catch(Exception ex)
			{
				MessageLogger.Logger.LogMessage(typeof(GridDataArrayViewController), "Exception in splitting component :- " + ex.Message,MessageLogger.Logger.Level.MINOR);

			}
			return objCollection;
		}

		/// <summary>
		/// Gets the appropriate group property value object from the grid row and col
		/// </summary>
		/// <param name="gridControlManager"></param>
		/// <param name="iRow"></param>
		/// <param name="iCol"></param>
		/// <returns></returns>
		private object GetGroupPropertyValueObject(GridGroupPropertiesManager gridControlManager, int iRow, int iCol)
		{
			ArrayList rowHeaderCellList = gridControlManager.RowHeaderCellList;
			ArrayList columnHeaderCellList = gridControlManager.ColHeaderCellList;
			string strQualifierId = gridControlManager.QualifierID;
			string strPropertyType = gridControlManager.PropertyType;
			GroupRowHeaderCell rowHeaderCell = rowHeaderCellList[iRow - DATA_ROW_START] as GroupRowHeaderCell;
			string rowHeaderID = rowHeaderCell.ID;
			GroupColHeaderCell colHeaderCell = columnHeaderCellList[iCol - DATA_COL_START] as GroupColHeaderCell;
			string modeID = colHeaderCell.ModeID;
			string strPropID = colHeaderCell.PropertyID;
			string strSiteGroupProp = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteGroupPropID(strPropID, rowHeaderID);

			return BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetQualifierValueObjectForPropertyMode(strSiteGroupProp,
				rowHeaderID, strQualifierId, modeID);
		}

		private bool changePropertyValue(GridControl gridControl, GridGroupPropertiesManager gridControlManager, int iRow, int iCol)
		{
			return changePropertyValue(gridControl, gridControlManager, iRow, iCol, null);
		}

		/// <summary>
		/// Applies an edit. Text comes from the cell editor unless currentCellValue is given, as
		/// paste does. It is made culture-neutral and checked against the data type, then converted
		/// from the column's unit to the value's stored unit. The method returns false only when
		/// validation fails; a missing value returns true.
		/// </summary>
		private bool changePropertyValue(GridControl gridControl, GridGroupPropertiesManager gridControlManager, int iRow, int iCol, string currentCellValue)
		{
			string text = gridControl.CurrentCell.Renderer.ControlText;
			if(currentCellValue != null)text = currentCellValue;
			// Converts culture-specific text to plain form before validation and unit conversion.
			text = Utilities.ConvertCultureSpecficToPlainString(text, _bellatorApp);
			ArrayList rowHeaderCellList = gridControlManager.RowHeaderCellList;
			ArrayList columnHeaderCellList = gridControlManager.ColHeaderCellList;
			GroupRowHeaderCell rowHeaderCell = rowHeaderCellList[iRow - DATA_ROW_START] as GroupRowHeaderCell;
			string rowHeaderID = rowHeaderCell.ID;
			string strQualifierId = gridControlManager.QualifierID;
			GroupColHeaderCell colHeaderCell = columnHeaderCellList[iCol - DATA_COL_START] as GroupColHeaderCell;
			string modeID = colHeaderCell.ModeID;
			string strPropID = colHeaderCell.PropertyID;
			string strSiteGroupProp = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteGroupPropID(strPropID, rowHeaderID);

			object objQualValue = GetGroupPropertyValueObject(gridControlManager, iRow, iCol);
			if (objQualValue != null)
			{
				IPropertyValue propVal = objQualValue as IPropertyValue;
				// A rejected entry returns false, and gridControlInstance_CurrentCellValidating
				// then resets the cell and cancels.
				if (!inputOutputValidation(propVal, text))
					return false;
				string userSelectedUOM = null;
				string propValUOMID = null;
				propValUOMID = propVal.GetUOMID();
				userSelectedUOM = colHeaderCell.UIUOMId;
				//We need to store the entered value in base unit
				string nonOverrideValue = propVal.GetPropertyValueForUOM(userSelectedUOM, propValUOMID, text);
				// Nothing changes unless the value supports override and the converted text
				// differs from its current value.
				if (propVal.SupportsOverride() && propVal.GetPropertyValue() != nonOverrideValue)
				{
					bool bPreOverrideState = propVal.GetOverrideState();
					// SetOverrideState receives the new value and may flip the override flag,
					// which marks a cascading change. For mode "1" the live bindings are swapped;
					// for other modes cascaded bindings are removed. Either way the override value
					// is set to the actual value before the new value is stored.
					propVal.SetOverrideState(nonOverrideValue);
					bool bPostOverrideState = propVal.GetOverrideState();
					if (bPreOverrideState != bPostOverrideState)
					{
						//Means Cascading.
						if(modeID == "1")
						{
							//Realtime Cascade Case
							_bellatorApp.SwapGroupPropBindings(objQualValue, true);
							propVal.SetOverrideValue(propVal.GetActualPropertyValue());
						}
						if(bPreOverrideState != bPostOverrideState)
						{
							if(modeID != "1")
							{
								//Non realtime Mode cascaded changes.
								_bellatorApp.RemoveCascadedBindings(objQualValue, strSiteGroupProp,
									rowHeaderID, strQualifierId,  true);
								propVal.SetOverrideValue(propVal.GetActualPropertyValue());
							}
						}
					}					
					// After the value is stored, the override record is rebuilt from the new state
					// and the tip refreshed in the column's unit.
					propVal.SetPropertyValue(nonOverrideValue);
					//Save Override values in BELLATORGroupOverride Collection
					PopulateGroupOverrides(propVal, strSiteGroupProp, strQualifierId);
					SetCellToolTipText(propVal, gridControl.Model[iRow, iCol], userSelectedUOM);
				}
			}
			return true;
		}

		/// <summary>
		/// Same flow as changePropertyValue, but the input is always an empty string and is not
		/// validated; the Delete key uses it to clear values. The empty text is converted to the
		/// stored unit and applied under the same override rules. It always returns true.
		/// </summary>
		private bool cascadeChangesToPropValues(GridControl gridControl, GridGroupPropertiesManager gridControlManager, int iRow, int iCol)
		{
			string text = "";
			ArrayList rowHeaderCellList = gridControlManager.RowHeaderCellList;
			ArrayList columnHeaderCellList = gridControlManager.ColHeaderCellList;
			GroupRowHeaderCell rowHeaderCell = rowHeaderCellList[iRow - DATA_ROW_START] as GroupRowHeaderCell;
			string rowHeaderID = rowHeaderCell.ID;
			string strQualifierId = gridControlManager.QualifierID;
			GroupColHeaderCell colHeaderCell = columnHeaderCellList[iCol - DATA_COL_START] as GroupColHeaderCell;
			string modeID = colHeaderCell.ModeID;
			string strPropID = colHeaderCell.PropertyID;
			string strSiteGroupProp = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteGroupPropID(strPropID, rowHeaderID);

			object objQualValue = GetGroupPropertyValueObject(gridControlManager, iRow, iCol);
			if (objQualValue != null)
			{
				IPropertyValue propVal = objQualValue as IPropertyValue;
				string userSelectedUOM = null;
				string propValUOMID = null;
				propValUOMID = propVal.GetUOMID();
				userSelectedUOM = colHeaderCell.UIUOMId;
				//We need to store the entered value in base unit
				string nonOverrideValue = propVal.GetPropertyValueForUOM(userSelectedUOM, propValUOMID, text);
				if (propVal.SupportsOverride() && propVal.GetPropertyValue() != nonOverrideValue)
				{
					bool bPreOverrideState = propVal.GetOverrideState();
					propVal.SetOverrideState(nonOverrideValue);
					bool bPostOverrideState = propVal.GetOverrideState();
					if (bPreOverrideState != bPostOverrideState)
					{
						//Means Cascading.
						if(modeID == "1")
						{
							//Realtime Cascade Case
							_bellatorApp.SwapGroupPropBindings(objQualValue, true);
							propVal.SetOverrideValue(propVal.GetActualPropertyValue());
						}
						if(bPreOverrideState != bPostOverrideState)
						{
							if(modeID != "1")
							{
								//Non realtime Mode cascaded changes.
								_bellatorApp.RemoveCascadedBindings(objQualValue, strSiteGroupProp,
									rowHeaderID, strQualifierId, true);
								propVal.SetOverrideValue(propVal.GetActualPropertyValue());
							}
						}
					}					
					propVal.SetPropertyValue(nonOverrideValue);
					//Save Override values in BELLATORGroupOverride Collection
					PopulateGroupOverrides(propVal, strSiteGroupProp, strQualifierId);
					SetCellToolTipText(propVal, gridControl.Model[iRow, iCol], userSelectedUOM);
				}
			}
			return true;
		}

		/// <summary>
		/// Runs when the unit combo in row 4 is validated. The covered range at that cell gives the
		/// property's mode columns, such as columns 2 to 4 with 3 modes. Every data row in those
		/// columns is re-rendered with its stored value converted to the new unit. Each column
		/// entry and UIUOMHash record the new unit, and the trend manager is told.
		/// </summary>
		private void changePropertyValueForUOM(GridControl gridControl, GridGroupPropertiesManager gridControlManager, int iRow, int iCol)
		{
			ArrayList rowHeaderCellList = gridControlManager.RowHeaderCellList;
			ArrayList columnHeaderCellList = gridControlManager.ColHeaderCellList;
			string strQualifierId = gridControlManager.QualifierID;
			string strPropertyType = gridControlManager.PropertyType;
			// The combo stores unit IDs as values, so ControlValue is the chosen unit ID; null
			// becomes an empty string.
			string changedUOMID = gridControl.CurrentCell.Renderer.ControlValue == null ? "" : gridControl.CurrentCell.Renderer.ControlValue.ToString();
			GridRangeInfo coveredRanges = gridControl.CoveredRanges.FindRange(iRow, iCol);
			// A cell outside any covered range changes nothing.
			if (coveredRanges != GridRangeInfo.Empty)
			{
				int startCol = coveredRanges.Left;
				int endCol = coveredRanges.Right;
				for (int col = startCol; col <= endCol; col++)
				{
					// Rows run to RowCount inclusive, which lines up with the row list when it
					// holds RowCount - 4 entries.
					for (int row=DATA_ROW_START; row <= gridControl.RowCount; row++)
					{
						GroupRowHeaderCell rowHeaderCell = rowHeaderCellList[row - DATA_ROW_START] as GroupRowHeaderCell;
						string rowHeaderID = rowHeaderCell.ID;
						GroupColHeaderCell colHeaderCell = columnHeaderCellList[col - DATA_COL_START] as GroupColHeaderCell;
						string modeID = colHeaderCell.ModeID;
						string ID = colHeaderCell.ID;
						string propertyID = colHeaderCell.PropertyID;
						string sitProp = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteGroupPropID(propertyID, rowHeaderID);
						object objPropValue = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetQualifierValueObjectForPropertyMode(sitProp, rowHeaderID, strQualifierId, modeID);
						if (objPropValue!=null)
						{						
							IPropertyValue property = objPropValue as IPropertyValue;
							string uomID = property.GetUOMID();
							string propertyValue = property.GetPropertyValue();
							// Conversion always starts from the stored unit, not from the previous
							// display unit, so repeated changes do not compound.
							propertyValue = property.GetPropertyValueForUOM(uomID, changedUOMID, propertyValue);
							string dataType = property.GetDataType();							
							if(dataType == null || dataType.Trim() == "")
							{
								propertyValue = Utilities.FormatNumber(propertyValue, _bellatorApp);
							}
							gridControl.Model[row, col].Text = propertyValue;

							SetCellToolTipText(property, gridControl.Model[row, col], changedUOMID);
							// The column's unit is stored only inside the value branch, so a
							// column with no value objects keeps its previous unit.
							colHeaderCell.UIUOMId = changedUOMID;
							if(gridControlManager.UIUOMHash.ContainsKey(colHeaderCell.PropertyID))
							{
								gridControlManager.UIUOMHash[colHeaderCell.PropertyID] = changedUOMID;
							}
							else
							{
								gridControlManager.UIUOMHash.Add(colHeaderCell.PropertyID, changedUOMID);
							}
							_bellatorApp.LRRUIManagerObj.CheckTrendUOMChanged(property, changedUOMID);
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Checks newVal only when the value has a non-blank data type. A failure shows a warning
		/// box and returns false; a null value or blank data type passes.
		/// </summary>
		private bool inputOutputValidation(IPropertyValue iPropValue, string newVal)
		{
			if (iPropValue!=null) 
			{
				if(iPropValue.GetDataType()!=null && iPropValue.GetDataType().Trim() != "")
				{
					ErrorInfo errInfo = Validator.validateDataType(iPropValue.GetDataType(),newVal);
					if(errInfo.ErrorStatus)
					{
						MessageBox.Show(errInfo.ErrorMsg, errInfo.ErrorSource, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return false;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Keeps at most one override record per value ID. Any existing record is removed. When the
		/// value is still overridden, a new record is built from its IDs, its pre- and
		/// post-override values and its unit. When override is off, the record is removed and the
		/// confidence handler detached.
		/// </summary>
		private void PopulateGroupOverrides(IPropertyValue iPropValue, string groupPropID, string qualifierID)
		{
			BELLATORGroupOverride objGroupOverride = BELLATORModel.ChildModel.GroupOverrides.GetOverrideObjectByValueID(iPropValue.GetID());

			if (iPropValue.GetOverrideState())
			{
				if(objGroupOverride != null)
				{
					BELLATORModel.ChildModel.GroupOverrides.Remove(objGroupOverride);
				}
				BELLATORGroupOverride objNewOvrd = new BELLATORGroupOverride();
				string strSitCompPropID = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteCompGroupPropFromID(groupPropID).SiteComponentPropID;
				string strCompID = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(strSitCompPropID).ComponentID;
				string modeID = iPropValue.GetModeID();
				objNewOvrd.ModeID = modeID;
				objNewOvrd.SiteComponentPropertyID = strSitCompPropID;
				objNewOvrd.SiteComponentID = strCompID;
				objNewOvrd.PreOverrideValue = iPropValue.GetActualOverridedValue();
				objNewOvrd.PostOverrideValue = iPropValue.GetActualPropertyValue();
				objNewOvrd.UOM = iPropValue.GetUOMID();
				objNewOvrd.GroupPropertyID = groupPropID;
				objNewOvrd.SiteGroupPropertyQualifierValueID = iPropValue.GetID();
				objNewOvrd.QualifierID = qualifierID;
				string sDataConfidenceLevel = null;
				// Mode IDs "1" and "2" get confidence level "3"; every other mode gets "1".
				if (modeID == "1" || modeID == "2")
					sDataConfidenceLevel = "3";
				else
					sDataConfidenceLevel = "1";
				objNewOvrd.DataConfidenceLevelID = sDataConfidenceLevel;
				BELLATORModel.ChildModel.GroupOverrides.Add(objNewOvrd);
				// Subscribing before the SetDataConfidenceLevelID call below lets that call reach
				// iPropValue_DataConfidenceValueChanged, which copies the level into the new
				// record.
				iPropValue.DataConfidenceValueChanged += new EventHandler(iPropValue_DataConfidenceValueChanged);
				//We need to change the value so that the event gets fired.
				iPropValue.SetDataConfidenceLevelID(sDataConfidenceLevel);
			}
			else
			{
				if(objGroupOverride != null)
				{
					iPropValue.DataConfidenceValueChanged -= new EventHandler(iPropValue_DataConfidenceValueChanged);
					BELLATORModel.ChildModel.GroupOverrides.Remove(objGroupOverride);
				}
			}
		}

		/// <summary>
		/// Copies the value's colours and underline onto the cell. A border thickness of exactly 2
		/// draws thick dash-dot top and left borders in the value's border colour; any other
		/// thickness resets all borders.
		/// </summary>
		private void SetColor(IPropertyValue iPropValue, GridStyleInfo gsInfo)
		{
			gsInfo.BackColor = iPropValue.GetBackColor();
			gsInfo.TextColor = iPropValue.GetForeColor();
			Color borderColor = iPropValue.GetBorderColor();
			int borderThickness = iPropValue.GetBorderThickness();
			if(borderThickness == 2)
			{
				GridBorder border = new GridBorder(GridBorderStyle.DashDot, borderColor, GridBorderWeight.Thick);
				gsInfo.Borders.Top = border;
				gsInfo.Borders.Left = border;
			}
			else gsInfo.Borders.ResetAll();
			gsInfo.Font.Underline = iPropValue.GetUnderLine();
		}
			
		/// <summary>
		/// Enables and checks menu items by position. Item 0 follows the value's trended flag,
		/// items 1 and 5 to 7 are enabled only when overridden, and items 2 to 4 only when not. The
		/// positions must match those set in contMenu_Popup.
		/// </summary>
		private void ProcessMenuItems(IPropertyValue iPropValue, ContextMenu contMenu)
		{
			bool bIsOverriden = iPropValue.GetOverrideState();
			Valnoria.LightRidge.BusinessObjects.Utilities.ErrorCode bellatorErrCode = iPropValue.GetErrorCode();
			for (int i = 0; i<contMenu.MenuItems.Count; i++)
			{
				MenuItem mItem = contMenu.MenuItems[i];
				switch (mItem.Index)
				{
					case 0 :
						if (iPropValue != null) mItem.Enabled = iPropValue.GetIsTrended();
						else mItem.Enabled = false;
						break;
					case 1 :
						mItem.Enabled = bIsOverriden;
						break;
					case 2 :
						mItem.Enabled = !bIsOverriden;
						// An item is checked when every bit of its validation flag is set in the
						// error code and the override state matches its group; item 3, for
						// example, checks for VALIDATION_TRUSTED when not overridden.
						if (((int) bellatorErrCode & (int) ErrorCode.VALIDATION_UNCERTAIN) == (int) ErrorCode.VALIDATION_UNCERTAIN && !bIsOverriden)
						{
							mItem.Checked = true;
						}
						break;
					case 3 :
						mItem.Enabled = !bIsOverriden;
						if (((int) bellatorErrCode & (int) ErrorCode.VALIDATION_TRUSTED) == (int) ErrorCode.VALIDATION_TRUSTED && !bIsOverriden)
						{
							mItem.Checked = true;
						}
						break;
					case 4 :
						mItem.Enabled = !bIsOverriden;
						if (((int) bellatorErrCode & (int) ErrorCode.VALIDATION_TEMPTRUSTED) == (int) ErrorCode.VALIDATION_TEMPTRUSTED && !bIsOverriden)
						{
							mItem.Checked = true;
						}
						break;
					case 5 :
						mItem.Enabled = bIsOverriden;
						if (((int) bellatorErrCode & (int) ErrorCode.VALIDATION_UNCERTAIN) == (int) ErrorCode.VALIDATION_UNCERTAIN && bIsOverriden)
						{
							mItem.Checked = true;
						}
						break;
					case 6 :
						mItem.Enabled = bIsOverriden;
						if (((int) bellatorErrCode & (int) ErrorCode.VALIDATION_TRUSTED) == (int) ErrorCode.VALIDATION_TRUSTED && bIsOverriden)
						{
							mItem.Checked = true;
						}
						break;
					case 7 :
						mItem.Enabled = bIsOverriden;
						if (((int) bellatorErrCode & (int) ErrorCode.VALIDATION_TEMPTRUSTED) == (int) ErrorCode.VALIDATION_TEMPTRUSTED && bIsOverriden)
						{
							mItem.Checked = true;
						}
						break;
				}
			}
		}

		#endregion Private Methods

		#region Properties

		private Hashtable GridGroupPropsManagerHash
		{
			get
			{
				return _gridGroupPropsManagerHash;
			}
			set
			{
				_gridGroupPropsManagerHash = value;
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

		#endregion

		#region Event Handlers

		/// <summary>
		/// Confirms the current cell's change as soon as a drop-down closes and repaints the grid.
		/// </summary>
		private void gridControlInstance_CurrentCellCloseDropDown(object sender, PopupClosedEventArgs e) 
		{
			GridControl gridControlInstance = sender as GridControl;
			gridControlInstance.CurrentCell.ConfirmChanges();
			gridControlInstance.Refresh();
		}

		/// <summary>
		/// Routes validation by position. A unit cell in row 4 right of column 1 re-renders its
		/// property's values, and a data cell applies the edit. Grids not in the table are ignored.
		/// </summary>
		private void gridControlInstance_CurrentCellValidating(object sender, CancelEventArgs e)
		{
			GridControl gridControlInstance = sender as GridControl;
			int iRow = gridControlInstance.CurrentCell.RowIndex;
			int iCol = gridControlInstance.CurrentCell.ColIndex;
			GridGroupPropertiesManager tempGridControlManager = GridGroupPropsManagerHash[gridControlInstance] as GridGroupPropertiesManager;
			if(tempGridControlManager == null)return;
			#region UOM logic
			if((iRow == UOM_ROW) && (iCol > PROPERTIES_COL)) 
			{
				changePropertyValueForUOM(gridControlInstance, tempGridControlManager, iRow, iCol);
			}
			#endregion
			#region Prop Value
			if((iRow >= DATA_ROW_START) && (iCol >= DATA_COL_START)) 
			{
				if(!changePropertyValue(gridControlInstance, tempGridControlManager, iRow, iCol))
				{
					// A rejected edit resets the current cell without leaving it, and cancels the
					// validation.
					gridControlInstance.CurrentCell.ResetCurrentCellWithoutDeactivate();
					gridControlInstance.CurrentCell.Refresh();
					e.Cancel = true;
				}
			}
			#endregion
		}

		/// <summary>
		/// Cancels editing for grids not in the table, for data cells with no value object and for
		/// values that are not editable. Header cells return early and are left to the grid's own
		/// rules.
		/// </summary>
		private void gridControlInstance_CurrentCellStartEditing(object sender, CancelEventArgs e)
		{
			GridControl gridControlInstance = sender as GridControl;
			if(GridGroupPropsManagerHash[gridControlInstance] == null)
			{
				e.Cancel = true;
				return;
			}
			int iRow = gridControlInstance.CurrentCell.RowIndex;
			int iCol = gridControlInstance.CurrentCell.ColIndex;
			if(iRow < DATA_ROW_START || iCol < DATA_COL_START) return;
			// this is to avoid non-permitted cells to start editing
			GridGroupPropertiesManager gridControlManager = GridGroupPropsManagerHash[gridControlInstance] as GridGroupPropertiesManager;
			object objQualValue = GetGroupPropertyValueObject(gridControlManager, iRow, iCol);
			if (objQualValue != null)
			{
				IPropertyValue iQualValue = objQualValue as IPropertyValue;
				if (!iQualValue.GetEditableState()) e.Cancel = true;
			}
			else
			{
				e.Cancel = true;
			}
		}

		/// <summary>
		/// Only a left click on cell (1,1), the label above the row names, sorts; LoadPanel raises
		/// this same click. The values are rebound after SortCol because rows have moved.
		/// </summary>
		private void gridControlInstance_CellClick(object sender, GridCellClickEventArgs e)
		{
			if(e.MouseEventArgs.Button == MouseButtons.Left && e.RowIndex == COMPONENT_ROW && e.ColIndex == PROPERTIES_COL)
			{
				GridControl gridControlInstance = sender as GridControl;
				gridControlInstance.ResetVolatileData();
				gridControlInstance.BeginUpdate();
				Cursor.Current = Cursors.WaitCursor;
				Cursor.Show();
				if(GridGroupPropsManagerHash[gridControlInstance] != null)
				{
					GridGroupPropertiesManager propMgr = GridGroupPropsManagerHash[gridControlInstance] as GridGroupPropertiesManager;
					SortCol(e.ColIndex, gridControlInstance, propMgr);
					InitializeGroupPropertyValues(gridControlInstance, propMgr);
				}
				gridControlInstance.EndUpdate();
				Cursor.Hide();
			}
		}

		/// <summary>
		/// Rebuilds the menu from the current cell each time it opens.
		/// </summary>
		private void contMenu_Popup(object sender, EventArgs e)
		{
			ContextMenu contMenu = sender as ContextMenu;
			contMenu.MenuItems.Clear();
			GridControl gridControlInstance = contMenu.SourceControl as GridControl;
			if (gridControlInstance == null) return;
			int iRow = gridControlInstance.CurrentCell.RowIndex;
			int iCol = gridControlInstance.CurrentCell.ColIndex;			
			#region PanelHeader
			// Component-row cells right of the labels get the record and trend items.
			if (iRow == COMPONENT_ROW && iCol >= DATA_COL_START)
			{
				MenuItem mIRecValue = new MenuItem(BELLATORHeaderText.GetHeaderString("SID_RECORDE_PROP_VALUE"), new EventHandler(recordValue));
				contMenu.MenuItems.Add(mIRecValue);
				MenuItem mITrendValue = new MenuItem(BELLATORHeaderText.GetHeaderString("SID_TREND_PROP_VALUE"), new EventHandler(trendValue));
				contMenu.MenuItems.Add(mITrendValue);
			}
			#endregion
			#region Prop Value
			// Data cells get a view-trend submenu with one entry per trend scheme key. Editable
			// values add override items 1 to 7. Item 8 is added unless a value exists but is not
			// editable.
			if(iRow >= DATA_ROW_START && iCol >= DATA_COL_START)
			{
				GridGroupPropertiesManager gridControlManager = GridGroupPropsManagerHash[gridControlInstance] as GridGroupPropertiesManager;
				object objQualValue = GetGroupPropertyValueObject(gridControlManager, iRow, iCol);
				if (objQualValue != null)
				{
					IPropertyValue objIPropValue = objQualValue as IPropertyValue;
					MenuItem mItemViewTrend = new MenuItem(BELLATORHeaderText.GetHeaderString("SID_VIEW_TREND"));
					foreach(string trend in UserControls.UserControlTrendOptions.HtSchemes.Keys)
					{
						MenuItem mItemTrend = new MenuItem(trend, new EventHandler(viewTrend));
						mItemViewTrend.MenuItems.Add(mItemTrend);
					}
					mItemViewTrend.Index = 0;
					contMenu.MenuItems.Add(mItemViewTrend);
					// Read-only values keep only the view-trend entry, and the method returns
					// before item 8 is added.
					if (!objIPropValue.GetEditableState())
					{
						ProcessMenuItems(objIPropValue, contMenu);
						return;
					}
					MenuItem mItemOverrideValOff = new MenuItem(BELLATORHeaderText.GetHeaderString("SID_OVERRIDE_VAL_OFF"), new EventHandler(overrideValue));
					mItemOverrideValOff.Index = 1;
					contMenu.MenuItems.Add(mItemOverrideValOff);
					MenuItem mItemOverrideValUntrus = new MenuItem(BELLATORHeaderText.GetHeaderString("SID_UNCERTAIN_INPUT"), new EventHandler(overrideValue));
					mItemOverrideValUntrus.Index = 2;
					contMenu.MenuItems.Add(mItemOverrideValUntrus);
					MenuItem mItemOverrideValTrus = new MenuItem(BELLATORHeaderText.GetHeaderString("SID_TRUSTED_INPUT"), new EventHandler(overrideValue));
					mItemOverrideValTrus.Index = 3;
					contMenu.MenuItems.Add(mItemOverrideValTrus);
					MenuItem mItemOverrideValTempTrus = new MenuItem(BELLATORHeaderText.GetHeaderString("SID_TEMP_TRUSTER_INPUT"), new EventHandler(overrideValue));
					mItemOverrideValTempTrus.Index = 4;
					contMenu.MenuItems.Add(mItemOverrideValTempTrus);
					MenuItem mItemOverrideResUntrus = new MenuItem(BELLATORHeaderText.GetHeaderString("SID_UNCERTAIN_OVERRIDE"), new EventHandler(overrideValue));
					mItemOverrideResUntrus.Index = 5;
					contMenu.MenuItems.Add(mItemOverrideResUntrus);
					MenuItem mItemOverrideResTrus = new MenuItem(BELLATORHeaderText.GetHeaderString("SID_TRUSTED_OVERRIDE"), new EventHandler(overrideValue));
					mItemOverrideResTrus.Index = 6;
					contMenu.MenuItems.Add(mItemOverrideResTrus);
					MenuItem mItemOverrideResTempTrus = new MenuItem(BELLATORHeaderText.GetHeaderString("SID_TEMP_TRUSTER_OVERRIDE"), new EventHandler(overrideValue));
					mItemOverrideResTempTrus.Index = 7;
					contMenu.MenuItems.Add(mItemOverrideResTempTrus);
					ProcessMenuItems(objIPropValue, contMenu);
				}
				MenuItem  mItemViewGrpQual = new MenuItem(BELLATORHeaderText.GetHeaderString("SID_OPEN_PLANT_GRP_QUALIFIER_VALUES"), new EventHandler(OpenSiteComponentGroupProperty));
				mItemViewGrpQual.Index = 8;
				contMenu.MenuItems.Add(mItemViewGrpQual);
			}
			#endregion
		}
		
		/// <summary>
		/// Collects the components and properties named by the column header list and the lookup
		/// properties named by the row header list. It loads them into the shared
		/// trended-components window and shows it, owned by the main frame.
		/// </summary>
		public void trendValue(Object sender, EventArgs e)
		{
			MenuItem mItem = sender as MenuItem;
			GridControl gridControlInstance = mItem.Parent.GetContextMenu().SourceControl as GridControl;
			if(GridGroupPropsManagerHash[gridControlInstance] == null)return;
			int iRow = gridControlInstance.CurrentCell.RowIndex;
			int iCol = gridControlInstance.CurrentCell.ColIndex;
			GridGroupPropertiesManager gridControlManager = GridGroupPropsManagerHash[gridControlInstance] as GridGroupPropertiesManager;
			ArrayList arrColHeaderCellList = gridControlManager.ColHeaderCellList;
			ArrayList arrRowHeaderCellList = gridControlManager.RowHeaderCellList;
			BELLATORSiteComponents components = new BELLATORSiteComponents();
			BELLATORSiteComponentProperties properties = new BELLATORSiteComponentProperties();
			int colCount = gridControlInstance.ColCount;
			ArrayList arrPropertyTypesAdded = new ArrayList();
			// Column j maps to list index j - 2 up to ColCount, which needs the list to hold
			// ColCount - 1 entries, as GetGridColCount sizes it.
			for (int j=DATA_COL_START;j<=colCount;j++)
			{
				GroupColHeaderCell colHeaderCell = arrColHeaderCellList[j - DATA_COL_START] as GroupColHeaderCell;
				string ID = colHeaderCell.ID;
				string propertyID = colHeaderCell.PropertyID;
				object objSiteComponent = BELLATORModel.SiteComponentsObj.GetSiteComponentByID(ID);
				BELLATORSiteComponentProperty objSiteComponentProperty = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(propertyID);
				if (objSiteComponent != null )
				{
					if (!components.Contains(objSiteComponent) && objSiteComponent.GetType() == typeof(BELLATORSiteComponent))
					{
						components.Add(objSiteComponent);
					}
				}
				if (objSiteComponentProperty !=  null)
				{
					if (!properties.Contains(objSiteComponentProperty) && objSiteComponentProperty.GetType() == typeof(BELLATORSiteComponentProperty))
					{
						// Only one property per PropertyID is added. Properties with no PropertyID
						// are added whenever the collection does not already contain them.
						if(objSiteComponentProperty.PropertyID != null)
						{
							if(!arrPropertyTypesAdded.Contains(objSiteComponentProperty.PropertyID))
							{
								arrPropertyTypesAdded.Add(objSiteComponentProperty.PropertyID);
								properties.Add(objSiteComponentProperty);
							}
						}
						else
						{
							properties.Add(objSiteComponentProperty);
						}
					}
				}
			}
			BELLATORLookUpProperties lkupPropCol = new BELLATORLookUpProperties();
			int rowCount = gridControlInstance.RowCount;
			// Rows are read to RowCount inclusive through index j - 5, with the same size rule as
			// the columns.
			for (int j=DATA_ROW_START;j<=rowCount;j++)
			{
				GroupRowHeaderCell rowHeadercell = arrRowHeaderCellList[j - DATA_ROW_START] as GroupRowHeaderCell;
				string ID = rowHeadercell.ID;
				object objLkupProperty = BELLATORModel.LookUpProperties.getLookUpPropertyForLkupPropID(ID);
				if (objLkupProperty !=  null)
				{
					if (!lkupPropCol.Contains(objLkupProperty) && objLkupProperty.GetType() == typeof(BELLATORLookUpProperty))
					{
						lkupPropCol.Add(objLkupProperty);
					}
				}
			}			
			rsComponentsTrend.PropertyCollection = properties;
			rsComponentsTrend.SiteComponents = components;
			rsComponentsTrend.LookUpProperties = lkupPropCol;
			rsComponentsTrend.Text = "Trended Components Window :";
            
            if (!isTrendEventSet)
            {
                rsComponentsTrend.RecordedProperties += new ResultComponentsWindowGroupProp.SelectedPropertiesChanged(rsComponents_TrendedProperties);
                isTrendEventSet = true;
            }

            rsComponentsTrend.BindGrid();
            rsComponentsTrend.TopMost = false;
			rsComponentsTrend.Owner = (Form)_bellatorApp.MainFrame;
			rsComponentsTrend.Show();			
		}
		/// <summary>
		/// For each selected component, visits the group properties of every property whose master
		/// property ID was selected. The qualifier value looked up with an empty qualifier string
		/// is marked trended in every project mode for lookups the user selected, and unmarked for
		/// lookups the user cleared.
		/// </summary>
		private void rsComponents_TrendedProperties(RecordingEventArgsGroupProperties e)
		{
			for (int i=0;i<e.SelectedSiteComponents.Count;i++)
			{				
				Valnoria.LightRidge.BusinessObjects.IComponent comp = e.SelectedSiteComponents[i] as Valnoria.LightRidge.BusinessObjects.IComponent;
				CustomCollection propColl = comp.GetProperties();
				IEnumerator propEnumerator = propColl.GetEnumerator();
				BELLATORSiteComponentProperties listToUpdate = new BELLATORSiteComponentProperties();
				while (propEnumerator.MoveNext())
				{
					Valnoria.LightRidge.BusinessObjects.IProperty property = propEnumerator.Current as Valnoria.LightRidge.BusinessObjects.IProperty;
					string tempPropType = property.GetMasterPropertyID();
					// Properties are matched by master property ID, not by their own ID.
					if (e.SelectedProperties.Contains(tempPropType))
					{
						CustomCollection groupPropCol = property.GetGroupProperties();
						IEnumerator groupPropEnumerator = groupPropCol.GetEnumerator();
						BELLATORLookUpProperties selectedProperties = new BELLATORLookUpProperties();
						while (groupPropEnumerator.MoveNext())
						{
							BELLATORSiteComponentGroupProperty groupProp = groupPropEnumerator.Current as BELLATORSiteComponentGroupProperty;
							string lkupPropID = groupProp.LookUpPropertiesID; 
							if (e.SelectedLookUpProperties.Contains(lkupPropID))
							{
								foreach(BELLATORMode mode in BELLATORModel.ProjectModes)
								{
									string modeID = mode.ModeId;
									BELLATORSiteGroupPropertyQualifierValue qualValue= BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetQualifierValueObject(groupProp.GroupPropertyID,"",modeID);
									if(qualValue != null)
									{
										qualValue.IsTrended = true;
									}
								}
							}
							if (e.UnSelectedLookUpProperties.Contains(lkupPropID))
							{
								foreach(BELLATORMode mode in BELLATORModel.ProjectModes)
								{
									string modeID = mode.ModeId;
									BELLATORSiteGroupPropertyQualifierValue qualValue= BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetQualifierValueObject(groupProp.GroupPropertyID,"",modeID);
									if(qualValue != null)
									{
										qualValue.IsTrended = false;
									}
								}
							}
						}
					}
				}
				_bellatorApp.DBManagerObj.ExecuteBatchUpdate(listToUpdate);
			}
		}

		/// <summary>
		/// Same collection logic as trendValue, feeding the shared recorded-components window,
		/// whose selections set IsTracked instead of IsTrended.
		/// </summary>
		public void recordValue(Object sender, EventArgs e)
		{
			MenuItem mItem = sender as MenuItem;
			GridControl gridControlInstance = mItem.Parent.GetContextMenu().SourceControl as GridControl;
			if(GridGroupPropsManagerHash[gridControlInstance] == null)return;
			int iRow = gridControlInstance.CurrentCell.RowIndex;
			int iCol = gridControlInstance.CurrentCell.ColIndex;
			GridGroupPropertiesManager gridControlManager = GridGroupPropsManagerHash[gridControlInstance] as GridGroupPropertiesManager;
			ArrayList arrColHeaderCellList = gridControlManager.ColHeaderCellList;
			ArrayList arrRowHeaderCellList = gridControlManager.RowHeaderCellList;
			BELLATORSiteComponents components = new BELLATORSiteComponents();
			BELLATORSiteComponentProperties properties = new BELLATORSiteComponentProperties();
			int colCount = gridControlInstance.ColCount;
			ArrayList arrPropertyTypesAdded = new ArrayList();
			for (int j=DATA_COL_START;j<=colCount;j++)
			{
				GroupColHeaderCell colHeaderCell = arrColHeaderCellList[j - DATA_COL_START] as GroupColHeaderCell;
				string ID = colHeaderCell.ID;
				string propertyID = colHeaderCell.PropertyID;
				object objSiteComponent = BELLATORModel.SiteComponentsObj.GetSiteComponentByID(ID);
				BELLATORSiteComponentProperty objSiteComponentProperty = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(propertyID);
				if (objSiteComponent != null )
				{
					if (!components.Contains(objSiteComponent) && objSiteComponent.GetType() == typeof(BELLATORSiteComponent))
					{
						components.Add(objSiteComponent);
					}
				}
				if (objSiteComponentProperty !=  null)
				{
					if (!properties.Contains(objSiteComponentProperty) && objSiteComponentProperty.GetType() == typeof(BELLATORSiteComponentProperty))
					{
						if(objSiteComponentProperty.PropertyID != null)
						{
							if(!arrPropertyTypesAdded.Contains(objSiteComponentProperty.PropertyID))
							{
								arrPropertyTypesAdded.Add(objSiteComponentProperty.PropertyID);
								properties.Add(objSiteComponentProperty);
							}
						}
						else
						{
							properties.Add(objSiteComponentProperty);
						}
					}
				}
			}
			BELLATORLookUpProperties lkupPropCol = new BELLATORLookUpProperties();
			int rowCount = gridControlInstance.RowCount;
			for (int j=DATA_ROW_START;j<=rowCount;j++)
			{
				GroupRowHeaderCell rowHeadercell = arrRowHeaderCellList[j - DATA_ROW_START] as GroupRowHeaderCell;
				string ID = rowHeadercell.ID;
				object objLkupProperty = BELLATORModel.LookUpProperties.getLookUpPropertyForLkupPropID(ID);
				if (objLkupProperty !=  null)
				{
					if (!lkupPropCol.Contains(objLkupProperty) && objLkupProperty.GetType() == typeof(BELLATORLookUpProperty))
					{
						lkupPropCol.Add(objLkupProperty);
					}
				}
			}			
			rsComponentsRecord.PropertyCollection = properties;
			rsComponentsRecord.SiteComponents = components;
			rsComponentsRecord.LookUpProperties = lkupPropCol;
			rsComponentsRecord.Text = "Recorded Components Window :";
            
            if (!isRecordEventSet)
            {
                rsComponentsRecord.RecordedProperties += new ResultComponentsWindowGroupProp.SelectedPropertiesChanged(rsComponents_RecordedProperties);
                isRecordEventSet = true;
            }

            rsComponentsRecord.BindGrid();
			rsComponentsRecord.TopMost = false;
			rsComponentsRecord.Owner = (Form)_bellatorApp.MainFrame;
			rsComponentsRecord.Show();
		}

		/// <summary>
		/// Mirror of rsComponents_TrendedProperties that sets IsTracked on selected lookups and
		/// clears it on deselected ones.
		/// </summary>
		private void rsComponents_RecordedProperties(RecordingEventArgsGroupProperties e)
		{
			for (int i=0;i<e.SelectedSiteComponents.Count;i++)
			{				
				Valnoria.LightRidge.BusinessObjects.IComponent comp = e.SelectedSiteComponents[i] as Valnoria.LightRidge.BusinessObjects.IComponent;
				CustomCollection propColl = comp.GetProperties();
				IEnumerator propEnumerator = propColl.GetEnumerator();
				BELLATORSiteComponentProperties listToUpdate = new BELLATORSiteComponentProperties();
				while (propEnumerator.MoveNext())
				{
					Valnoria.LightRidge.BusinessObjects.IProperty property = propEnumerator.Current as Valnoria.LightRidge.BusinessObjects.IProperty;
					string tempPropType = property.GetMasterPropertyID();
					if (e.SelectedProperties.Contains(tempPropType))
					{
						CustomCollection groupPropCol = property.GetGroupProperties();
						IEnumerator groupPropEnumerator = groupPropCol.GetEnumerator();
						BELLATORLookUpProperties selectedProperties = new BELLATORLookUpProperties();
						while (groupPropEnumerator.MoveNext())
						{
							BELLATORSiteComponentGroupProperty groupProp = groupPropEnumerator.Current as BELLATORSiteComponentGroupProperty;
							string lkupPropID = groupProp.LookUpPropertiesID; 
							if (e.SelectedLookUpProperties.Contains(lkupPropID))
							{
								foreach(BELLATORMode mode in BELLATORModel.ProjectModes)
								{
									string modeID = mode.ModeId;
									BELLATORSiteGroupPropertyQualifierValue qualValue = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetQualifierValueObject(groupProp.GroupPropertyID,"",modeID);
									if(qualValue != null)
									{
										qualValue.IsTracked = true;
									}
								}
							}
							if (e.UnSelectedLookUpProperties.Contains(lkupPropID))
							{
								foreach(BELLATORMode mode in BELLATORModel.ProjectModes)
								{
									string modeID = mode.ModeId;
									BELLATORSiteGroupPropertyQualifierValue qualValue = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetQualifierValueObject(groupProp.GroupPropertyID,"",modeID);
									if(qualValue != null)
									{
										qualValue.IsTracked = false;
									}
								}
							}
						}
					}
				}
				_bellatorApp.DBManagerObj.ExecuteBatchUpdate(listToUpdate);
			}
		}

		/// <summary>
		/// The clicked submenu entry's text names the chart style. The context menu is reached
		/// through its parent view-trend item. The trend shows the current cell's value in the
		/// column's unit.
		/// </summary>
		public void viewTrend(Object sender, EventArgs e)
		{
			MenuItem menuTrendName = sender as MenuItem;
			string strChartStyle = menuTrendName.Text;
			MenuItem mItem = menuTrendName.Parent as MenuItem;
			ContextMenu contMenu = mItem.GetContextMenu();
			GridControl gridControlInstance = contMenu.SourceControl as GridControl;
			if(GridGroupPropsManagerHash[gridControlInstance] == null)return;
			int iRow = gridControlInstance.CurrentCell.RowIndex;
			int iCol = gridControlInstance.CurrentCell.ColIndex;
			GridGroupPropertiesManager gridControlManager = GridGroupPropsManagerHash[gridControlInstance] as GridGroupPropertiesManager;
			ArrayList arrRowHeaderCellList = gridControlManager.RowHeaderCellList;
			ArrayList arrColHeaderCellList = gridControlManager.ColHeaderCellList;
			GroupRowHeaderCell rowHeaderCell = arrRowHeaderCellList[iRow - DATA_ROW_START] as GroupRowHeaderCell;
			string strPropId = rowHeaderCell.ID;
			string qualifierId = gridControlManager.QualifierID;
			GroupColHeaderCell colHeaderCell = arrColHeaderCellList[iCol - DATA_COL_START] as GroupColHeaderCell;
			string ID = colHeaderCell.ModeID;
			string propertyID = colHeaderCell.PropertyID;
			string sitCompPropID = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteGroupPropID(propertyID, strPropId);
			string uiUOMID = colHeaderCell.UIUOMId;
			object objQualValue = GetGroupPropertyValueObject(gridControlManager, iRow, iCol);
			if (objQualValue != null)
			{
				IPropertyValue iPropValue = objQualValue as IPropertyValue;
				_bellatorApp.LRRUIManagerObj.ShowTrend(strChartStyle, iPropValue, uiUOMID);
			}			
		}

		/// <summary>
		/// Handles items 1 to 7 by position on the current cell's value. Afterwards the menu checks
		/// and the cell colours are refreshed for every item.
		/// </summary>
		private void overrideValue(Object sender, EventArgs e)
		{
			MenuItem mItem = sender as MenuItem;
			ContextMenu contMenu = mItem.GetContextMenu();
			GridControl gridControlInstance = contMenu.SourceControl as GridControl;
			if(GridGroupPropsManagerHash[gridControlInstance] == null)return;
			int iRow = gridControlInstance.CurrentCell.RowIndex;
			int iCol = gridControlInstance.CurrentCell.ColIndex;
			GridGroupPropertiesManager gridControlManager = GridGroupPropsManagerHash[gridControlInstance] as GridGroupPropertiesManager;
			ArrayList rowHeaderCellList = gridControlManager.RowHeaderCellList;
			ArrayList colHeaderCellList = gridControlManager.ColHeaderCellList;
			GroupRowHeaderCell rowHeaderCell = rowHeaderCellList[iRow - DATA_ROW_START] as GroupRowHeaderCell;
			string rowHeaderID = rowHeaderCell.ID;
			string qualifierId = gridControlManager.QualifierID;
			GroupColHeaderCell colHeaderCell = colHeaderCellList[iCol - DATA_COL_START] as GroupColHeaderCell;
			string modeID = colHeaderCell.ModeID;
			string propertyID = colHeaderCell.PropertyID;
			string sitProp = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteGroupPropID(propertyID, rowHeaderID);
			string uiUOMID = colHeaderCell.UIUOMId;
			object objQualValue = GetGroupPropertyValueObject(gridControlManager, iRow, iCol);
			if (objQualValue != null)
			{
				IPropertyValue iPropValue = objQualValue as IPropertyValue;
				switch(mItem.Index)
				{
					case 1 :
						// Item 1 turns override off. Mode "1" gets its bindings swapped back,
						// while other modes drop cascaded bindings. Both restore the pre-override
						// value and rebuild the override record and tip.
						iPropValue.SetOverrideState(false);
						if(colHeaderCell.ModeID == "1")
						{
							//Add any subscriptions back and make the control show the underlying value.
							_bellatorApp.SwapGroupPropBindings(objQualValue, true);
							iPropValue.SetPropertyValue(iPropValue.GetActualOverridedValue());
						}
						else
						{
							//Non Realtime mode case the property values would reset to the
							//underlying value once the cycle or model has changed
							_bellatorApp.RemoveCascadedBindings(objQualValue, sitProp,
								rowHeaderID, qualifierId, false);
							iPropValue.SetPropertyValue(iPropValue.GetActualOverridedValue());
						}
						PopulateGroupOverrides(iPropValue, sitProp, qualifierId);
						SetCellToolTipText(iPropValue, gridControlInstance.Model[iRow, iCol], uiUOMID);
					// Only turning override off marks the hosting form as changed; the trust and
					// confidence items below do not.
					if(gridControlInstance.Parent.FindForm().GetType() == typeof(GroupedPlantDataArrayView))
						GroupedPlantDataArrayView.BPropertyValChanged = true;
					else if(gridControlInstance.Parent.FindForm().GetType() == typeof(GroupedPlantPropertiesResultForm))
						GroupedPlantPropertiesResultForm.BGroupedPlantPropertiesDataArrayResultFormChange = true;
						break;
					// Items 2 to 4 set the trusted state to "0", "1" or "2".
					case 2 :
						iPropValue.SetTrustedState("0");
						break;
					case 3 :
						iPropValue.SetTrustedState("1");
						break;
					case 4 :
						iPropValue.SetTrustedState("2");
						break;
					// Items 5 to 7 set confidence "3", "1" or "2" and the trusted state "-1".
					case 5 :
						iPropValue.SetDataConfidenceLevelID("3");
						iPropValue.SetTrustedState("-1");
						break;
					case 6 :
						iPropValue.SetDataConfidenceLevelID("1");
						iPropValue.SetTrustedState("-1");
						break;
					case 7 :
						iPropValue.SetDataConfidenceLevelID("2");
						iPropValue.SetTrustedState("-1");
						break;
				}
				ProcessMenuItems(iPropValue, contMenu);
				SetColor(iPropValue, gridControlInstance.Model[iRow, iCol]);
			}						
		}

		/// <summary>
		/// Keeps the override record's confidence level in step with the value that raised the
		/// event; values with no record are ignored.
		/// </summary>
		private void iPropValue_DataConfidenceValueChanged(object sender, EventArgs e)
		{
			IPropertyValue iPropVal = sender as IPropertyValue;
			string ID = iPropVal.GetID();
			BELLATORGroupOverride groupOverride = BELLATORModel.ChildModel.GroupOverrides.GetOverrideObjectByValueID(ID);
			if(groupOverride != null)
			{
				groupOverride.DataConfidenceLevelID = iPropVal.GetDataConfidenceLevelID();
			}
		}
		/// <summary>
		/// Opens the group qualifier dialog for the current cell's value alone, titled with its
		/// mode's name. Static fields on BELLATORFormulaDataStore are set before the modal dialog
		/// opens.
		/// </summary>
		private void OpenSiteComponentGroupProperty(Object sender, EventArgs e)
		{
			MenuItem mItem = sender as MenuItem;
			GridControl gridControlInstance = mItem.Parent.GetContextMenu().SourceControl as GridControl;
			if(GridGroupPropsManagerHash[gridControlInstance] == null)return;
			int iRow = gridControlInstance.CurrentCell.RowIndex;
			int iCol = gridControlInstance.CurrentCell.ColIndex;
			BELLATORSiteGroupPropertyQualifierValues collection = new BELLATORSiteGroupPropertyQualifierValues();
			GridGroupPropertiesManager gridControlManager = GridGroupPropsManagerHash[gridControlInstance] as GridGroupPropertiesManager;
			object qualValueObj = GetGroupPropertyValueObject(gridControlManager, iRow, iCol);
			ArrayList arrRowHeaderCellList = gridControlManager.RowHeaderCellList;
			GroupRowHeaderCell rowHeaderCell = arrRowHeaderCellList[iRow - DATA_ROW_START] as GroupRowHeaderCell;
			string strPropId = rowHeaderCell.ID;
			ArrayList arrColHeaderCellList = gridControlManager.ColHeaderCellList;
			GroupColHeaderCell colHeaderCell = arrColHeaderCellList[iCol - DATA_COL_START] as GroupColHeaderCell;
			string modeId = colHeaderCell.ModeID;
			string propertyID = colHeaderCell.PropertyID;
			// A missing value or an empty mode ID shows a message instead.
			if (qualValueObj == null || modeId == "")
			{
				MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_QUALIFIER_NOTEXISTS","SID_LABEL",MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}
			collection.Add(qualValueObj);
			SiteComponentGroupProperty frmComponents = new SiteComponentGroupProperty(collection);
			frmComponents.Text = frmComponents.Text + " - Mode: " + BELLATORModel.Modes.GetModeByID(modeId).ModeName;
			BELLATORFormulaDataStore.ModeID = modeId;
			BELLATORFormulaDataStore.ShowGroupedAttributes = true;
			BELLATORSiteGroupPropertyQualifierValue objSCGPQual = qualValueObj as BELLATORSiteGroupPropertyQualifierValue;
			string strSiteGroupPropQual = objSCGPQual.SiteGroupPropertyQualifierValueID;
			// When a fractional-value record exists for the value's ID, its source IDs are copied
			// into the store as well, and a null lookup qualifier is stored as an empty string.
			if(BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetSiteCompGroupPropFracValFromID(strSiteGroupPropQual) != null)
			{
				BELLATORFormulaDataStore.SourceObjectID = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetSiteCompGroupPropFracValFromID(strSiteGroupPropQual).SiteGroupPropertyQualifierValueID;
				BELLATORFormulaDataStore.SourcePropertyID = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetSiteCompGroupPropFracValFromID(strSiteGroupPropQual).GroupPropertyID;
				BELLATORFormulaDataStore.SourceLookupPropertyID = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetSiteCompGroupPropFracValFromID(strSiteGroupPropQual).LookUpPropertiesID;
				BELLATORFormulaDataStore.SourceLookupQualifierID = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetSiteCompGroupPropFracValFromID(strSiteGroupPropQual).LookUpQualifierID ==null ? "" : BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetSiteCompGroupPropFracValFromID(strSiteGroupPropQual).LookUpQualifierID;
			}
			frmComponents.ShowDialog();
		}

		/// <summary>
		/// Re-renders the target cell of a binding callback. Row and column come from the style's
		/// cell identity. The value is looked up again and converted to the column's unit when that
		/// differs, and formatted when its data type is blank. Colours and tip are then refreshed.
		/// Cells of grids not in the table are skipped.
		/// </summary>
		private void BindingManager_BindingCalled(object source, object target)
		{
			//Sets the cell value and style.
			//source is proper val obj.
			object propValObj = source;
			object styleInfo = target;
			GridStyleInfo gsInfo = target as GridStyleInfo;
			GridControl gridInst = gsInfo.GetActiveGridView() as GridControl;
			int row = gsInfo.CellIdentity.RowIndex;
			int col = gsInfo.CellIdentity.ColIndex;
			if(GridGroupPropsManagerHash[gridInst] != null)
			{
				GridGroupPropertiesManager gridManager = GridGroupPropsManagerHash[gridInst] as GridGroupPropertiesManager;
				ArrayList rowHeaderCellList = gridManager.RowHeaderCellList;
				ArrayList columnHeaderCellList = gridManager.ColHeaderCellList;
				GroupColHeaderCell colHeaderCell = columnHeaderCellList[col - DATA_COL_START] as GroupColHeaderCell;
				string strPropID = colHeaderCell.PropertyID;
				string strUIUOM = colHeaderCell.UIUOMId;
				string strSourceUOMID = null;
				object objQualValue = GetGroupPropertyValueObject(gridManager, row, col);
				if (objQualValue != null)
				{
					IPropertyValue propVal = objQualValue as IPropertyValue;
					string strPropValue = propVal.GetPropertyValue();
					strSourceUOMID = propVal.GetUOMID();					
					if(strUIUOM != null && strUIUOM.Trim() != "" && strUIUOM != strSourceUOMID)
						strPropValue = propVal.GetPropertyValueForUOM(strSourceUOMID, strUIUOM, strPropValue);
					string dataType = propVal.GetDataType();
					if(dataType == null || dataType.Trim() == "")
					{
						strPropValue = Utilities.FormatNumber(strPropValue, _bellatorApp);						
					}
					gsInfo.Text = strPropValue;
					SetColor(propVal, gridInst.Model[row, col]);
					SetCellToolTipText(propVal, gridInst.Model[row, col], strUIUOM);
				}				
			}
		}

		/// <summary>
		/// Cancels a resize when GroupedViewUtilities reports that the left column of the resize is
		/// hidden.
		/// </summary>
		private void gridControlInstance_ResizingColumns(object sender, GridResizingColumnsEventArgs e)
		{
			GridControl gridControlInstance = sender as GridControl;
			if (GroupedViewUtilities.StopResizeHiddenColumns(gridControlInstance, e.Columns.Left)) e.Cancel = true;
		}
		/// <summary>
		/// Blocks Delete, Backspace and Ctrl+V when the selection starts above the data rows or the
		/// current column is left of the data columns.
		/// </summary>
		private void gridControlInstance_CurrentCellKeyDown(object sender, KeyEventArgs e)
		{
			GridControl gridControlInstance = sender as GridControl;
			int colIndex = gridControlInstance.CurrentCell.ColIndex;
			GridRangeInfoList gridSelectedRects = new GridRangeInfoList();
			gridControlInstance.Selections.GetSelectedRanges(out gridSelectedRects, true);
			int startRow = gridSelectedRects.ActiveRange.Top;
			if ((startRow < DATA_ROW_START ||  colIndex < DATA_COL_START) && 
				(e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back || (e.Control && e.KeyCode == Keys.V))) 
			{
				e.Handled = true;
			}
		}
		/// <summary>
		/// Key presses go to the shared helper, told that row 4 is the unit row.
		/// </summary>
		private void gridControlInstance_CurrentCellKeyPress(object sender, KeyPressEventArgs e)
		{
			GroupedViewUtilities.HandleUOMEditingKeyPress(sender, e, UOM_ROW);
		}

		/// <summary>
		/// Finds the grid whose manager raised the event by scanning the table, then copies the
		/// value's fore colour onto the cell at e.Row, e.Col.
		/// </summary>
		private void gridManager_ForeColorChanged(object sender, ColorEventArgs e)
		{
			GridGroupPropertiesManager gridGroupPropsManager = sender as GridGroupPropertiesManager;
			IDictionaryEnumerator hashEnumerator = GridGroupPropsManagerHash.GetEnumerator();
			while(hashEnumerator.MoveNext())
			{
				GridGroupPropertiesManager taskGrpPropsManager = hashEnumerator.Value as GridGroupPropertiesManager;
				if(taskGrpPropsManager == gridGroupPropsManager)
				{
					GridControl gridControl = hashEnumerator.Key as GridControl;
					Valnoria.LightRidge.BusinessObjects.IPropertyValue iPropValue = (e.PropValueObj) as Valnoria.LightRidge.BusinessObjects.IPropertyValue;
					gridControl.Model[e.Row, e.Col].TextColor = iPropValue.GetForeColor();
					break;
				}
			}
		}

		/// <summary>
		/// Background-colour counterpart of gridManager_ForeColorChanged.
		/// </summary>
		private void gridManager_BackColorChanged(object sender, ColorEventArgs e)
		{
			GridGroupPropertiesManager gridGroupPropsManager = sender as GridGroupPropertiesManager;
			IDictionaryEnumerator hashEnumerator = GridGroupPropsManagerHash.GetEnumerator();
			while(hashEnumerator.MoveNext())
			{
				GridGroupPropertiesManager taskGrpPropsManager = hashEnumerator.Value as GridGroupPropertiesManager;
				if(taskGrpPropsManager == gridGroupPropsManager)
				{
					GridControl gridControl = hashEnumerator.Key as GridControl;
					Valnoria.LightRidge.BusinessObjects.IPropertyValue iPropValue = (e.PropValueObj) as Valnoria.LightRidge.BusinessObjects.IPropertyValue;
					gridControl.Model[e.Row, e.Col].BackColor = iPropValue.GetBackColor();
					break;
				}
			}
		}

		/// <summary>
		/// After each paint, draws the manager's HeaderText, such as "&lt;type&gt;: 3 Items", over
		/// row 0. It uses the column-header style's font and colour, left-aligned and vertically
		/// centred across the grid's width.
		/// </summary>
		private void gridControlInstance_Paint(object sender, PaintEventArgs e)
		{
			GridControl gridControlInstance = sender as GridControl;
			if(GridGroupPropsManagerHash[gridControlInstance] != null)
			{
				GridGroupPropertiesManager gridControlManager = GridGroupPropsManagerHash[gridControlInstance] as GridGroupPropertiesManager;
				GridStyleInfo style = gridControlInstance.BaseStylesMap["Column Header"].StyleInfo;
				int vScrollPos = gridControlInstance.RowIndexToVScrollPixelPos(HEADER_ROW);
				int hScrollPos = gridControlInstance.ColIndexToHScrollPixelPos(HEADER_ROW);
				int rowSize = gridControlInstance.RowHeights.GetSize(HEADER_ROW);
				StringFormat stringFormat = new StringFormat();
				stringFormat.Alignment = StringAlignment.Near;
				stringFormat.LineAlignment = StringAlignment.Center;
				e.Graphics.DrawString(gridControlManager.HeaderText, 
					style.GdipFont, new SolidBrush(style.TextColor),
					new RectangleF(vScrollPos, hScrollPos, gridControlInstance.Width, rowSize), stringFormat);
			}
		}

		/// <summary>
		/// After the application reconnects, every grid's values and bindings are rebuilt.
		/// </summary>
		private void _bellatorApp_ReconnectCompleted(object sender, EventArgs e)
		{
			IDictionaryEnumerator hashEnumerator = GridGroupPropsManagerHash.GetEnumerator();
			while(hashEnumerator.MoveNext())
			{
				GridControl gridInstance = (GridControl)hashEnumerator.Key;
				GridGroupPropertiesManager gridManager = (GridGroupPropertiesManager)hashEnumerator.Value;
				InitializeGroupPropertyValues(gridInstance, gridManager);
			}
		}

		private void RunControllerObj_RunCycleCompleted(object sender, EventArgs e)
		{
		}
		/// <summary>
		/// Moves that start in or land in the header rows are cancelled. Otherwise the row header
		/// list is reordered to match, and the move is stored as From, Count and Target in
		/// _gridPersistance's three parallel lists.
		/// </summary>
		private void gridControlInstance_RowsMoving(object sender, GridRangeMovingEventArgs e)
		{
			GridControl gridControlInstance = sender as GridControl;
			if(e.Target < DATA_ROW_START || e.From < DATA_ROW_START)
			{
				e.Cancel = true;
			}
			else
			{
				if (GridGroupPropsManagerHash[gridControlInstance] != null)
				{
					GridGroupPropertiesManager gridControlManager = GridGroupPropsManagerHash[gridControlInstance] as GridGroupPropertiesManager;
					GroupedViewUtilities.RowMovement(e.From, e.Target, e.Count, gridControlManager.RowHeaderCellList, DATA_ROW_START);
				}
				_gridPersistance._arrGridRowMove[0].Add(e.From);
				_gridPersistance._arrGridRowMove[1].Add(e.Count);
				_gridPersistance._arrGridRowMove[2].Add(e.Target);
			}
		}

		/// <summary>
		/// After rows move, values are rebound to their new positions, and the sortable header
		/// cell, if any, goes back to a plain header so no column shows as sorted.
		/// </summary>
		private void gridControlInstance_RowsMoved(object sender, GridRangeMovedEventArgs e)
		{
			GridControl gridControlInstance = sender as GridControl;
			if (GridGroupPropsManagerHash[gridControlInstance] != null)
			{
				GridGroupPropertiesManager gridControlManager = GridGroupPropsManagerHash[gridControlInstance] as GridGroupPropertiesManager;
				InitializeGroupPropertyValues(gridControlInstance, gridControlManager);
				if (gridControlInstance.CurrentCell.IsEditing) gridControlInstance.CurrentCell.EndEdit();
				for (int i=PROPERTIES_COL; i<=gridControlInstance.ColCount; i++)
					if (gridControlInstance[COMPONENT_ROW, i].CellType == "ColumnHeaderCell")
					{
						gridControlInstance[COMPONENT_ROW, i].CellType = "Header";
						break;
					}
			}
		}

		/// <summary>
		/// Reacts only to selections that start at row 0. Any other selection disables both
		/// column-move buttons. A row-0 selection from column 2 that was not made by a command
		/// method leaves the buttons as they are.
		/// </summary>
		private void gridControlInstance_SelectionChanged(object sender, GridSelectionChangedEventArgs e)
		{
			GridControl gridControlInstance = sender as GridControl;
			if (e.Range.Top == 0 && e.Range.Left >= 2)
			{
				if(e.Reason == GridSelectionReason.CommandMethod)
				{
					// Visible modes are those with ViewSelection set, and their first and last IDs
					// bound the block a selection must cover.
					int viewCount = 0;
					ArrayList selectedModes = new ArrayList();
					foreach(BELLATORMode modeObj in BELLATORModel.ProjectModes)
					{
						if(modeObj.ViewSelection)
						{
							viewCount++;
							selectedModes.Add(modeObj);
						}
					}
					
					string minMode = null;
					string maxMode = null;
					if(selectedModes.Count > 0)
					{
						BELLATORMode firstMode = selectedModes[0] as BELLATORMode;
						BELLATORMode lastMode = selectedModes[selectedModes.Count - 1] as BELLATORMode;
						minMode  = firstMode.ModeId;
						maxMode  = lastMode.ModeId;
					}

					if(GridGroupPropsManagerHash[gridControlInstance] != null)
					{
						GridGroupPropertiesManager gridControlManager = GridGroupPropsManagerHash[gridControlInstance] as GridGroupPropertiesManager;
						ArrayList colHeaderCellList = gridControlManager.ColHeaderCellList;
						GroupColHeaderCell firstColHeaderCell = colHeaderCellList[e.Range.Left - DATA_COL_START] as GroupColHeaderCell;
						GroupColHeaderCell lastColHeaderCell = colHeaderCellList[e.Range.Right - DATA_COL_START] as GroupColHeaderCell;
						// The selection must start at the first visible mode and end at the last.
						// It is then widened by the hidden mode columns on each side. Example:
						// modes 1 to 4 with 2 and 3 visible, and a selection of columns 3 to 4,
						// give 2 - 1 = 1 leading and 4 - 3 = 1 trailing slot, so the selection
						// widens to columns 2 to 5.
						if ((firstColHeaderCell.ModeID == minMode )&& (lastColHeaderCell.ModeID == maxMode))
						{
							BELLATORMode firstMode = BELLATORModel.ProjectModes[0];
							BELLATORMode lastMode = BELLATORModel.ProjectModes[BELLATORModel.ProjectModes.Count - 1];
							// The ID differences count columns only when ModeId values parse as
							// integers and the mode columns are laid out in consecutive ID order.
							int firstLeadingSlots = int.Parse(minMode, SymConverter.Culture) - int.Parse(firstMode.ModeId, SymConverter.Culture);
							int lastTrailingSlots = int.Parse(lastMode.ModeId, SymConverter.Culture) - int.Parse(maxMode, SymConverter.Culture);
							int trendColumnStart = e.Range.Left - firstLeadingSlots;
							int trendColumnEnd = e.Range.Right + lastTrailingSlots;
							gridControlInstance.Selections.ChangeSelection(gridControlInstance.Selections.Ranges.ActiveRange, GridRangeInfo.Cells(0, trendColumnStart, gridControlInstance.RowCount, trendColumnEnd), false);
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

		/// <summary>
		/// Column moves are never cancelled here. The column header list is reordered, and the move
		/// is stored in the same From, Count, Target form as row moves.
		/// </summary>
		private void gridControlInstance_ColsMoving(object sender, GridRangeMovingEventArgs e)
		{
			GridControl gridControlInstance = sender as GridControl;
			if (GridGroupPropsManagerHash[gridControlInstance] != null)
			{
				GridGroupPropertiesManager gridControlManager = GridGroupPropsManagerHash[gridControlInstance] as GridGroupPropertiesManager;
				GroupedViewUtilities.ColMovement(e.From, e.Target, e.Count, gridControlManager.ColHeaderCellList, DATA_COL_START);
			}
			_gridPersistance._arrGridColMove[0].Add(e.From);
			_gridPersistance._arrGridColMove[1].Add(e.Count);
			_gridPersistance._arrGridColMove[2].Add(e.Target);
		}

		/// <summary>
		/// Takes over pasting for this controller's grids. The clipboard text is split into CRLF
		/// lines and tab-separated parts, and each selected range is filled row by row from the
		/// first line. Each accepted part is written to the cell and applied through
		/// changePropertyValue, whose result is not checked.
		/// </summary>
		private void Model_ClipboardPaste(Object sender, GridCutPasteEventArgs e)
		{
			GridModel gridModel = sender as GridModel;
			// Ends any open edit first, so the editor's text does not overwrite the pasted values.
			gridModel.CurrentCellInfo.GridView.CurrentCell.EndEdit();
			GridControl gridControlInstance = gridModel.CurrentCellInfo.GridView as GridControl;
			if(GridGroupPropsManagerHash[gridControlInstance] == null)
			{
				//don't handle
				return;
			}
			GridGroupPropertiesManager gridControlManager = GridGroupPropsManagerHash[gridControlInstance] as GridGroupPropertiesManager;
			System.Windows.Forms.IDataObject iData = Clipboard.GetDataObject();
			if (iData.GetDataPresent(typeof(String)))
			{
				string pastedText = (string)iData.GetData(typeof(String));
				string [] lines = pastedText.Split(new string[] { "\r\n" }, StringSplitOptions.None);

				GridRangeInfoList infoList;
				if(gridControlInstance.Selections.GetSelectedRanges(out infoList, true))
				{
					foreach (Syncfusion.Windows.Forms.Grid.GridRangeInfo info in infoList)
					{
						int lineIndex = 0;
						for (int i = info.Top; i <= info.Bottom; i++)
						{
							if(lineIndex < lines.Length)
							{
								string tempLine = lines[lineIndex++];
								int tempCount = 0;
								string [] parts = tempLine.Split('\t');
								for(int j=info.Left; j<=info.Right; j++)
								{
									if(tempCount < parts.Length)
									{
										string text = parts[tempCount++];
										// A part that falls on a header row or column is consumed
										// and dropped.
										if (i < DATA_ROW_START || j < DATA_COL_START)
										{
											continue;
										}
										ArrayList arrColHeaderCellList = gridControlManager.ColHeaderCellList;
										GroupColHeaderCell colHeaderCell = arrColHeaderCellList[j - DATA_COL_START] as GroupColHeaderCell;
										string modeId = colHeaderCell.ModeID;
										BELLATORMode objMode = BELLATORModel.Modes.GetModeByID(modeId);
										// A hidden mode column hands its part on to the next
										// column. With range columns 2 to 4, column 3's mode
										// hidden and the line "a\tb", column 2 gets a, column 3
										// takes b and gives it back, and column 4 gets b.
										if (!objMode.ViewSelection)
										{//Trim if mode not shown.
											tempCount--;
											continue;
										}
										// Missing or read-only values skip their part, which is
										// not handed on.
										object objQualValue = GetGroupPropertyValueObject(gridControlManager, i, j);
										if (objQualValue != null)
										{
											IPropertyValue propVal = objQualValue as IPropertyValue;
											if (!propVal.GetEditableState())
											{
												continue;
											}
										}
										else
										{
											continue;
										}
										gridControlInstance[i, j].Text = text;
										changePropertyValue(gridControlInstance, gridControlManager, i, j, text);
									}
								}
							}
						}
					}
					// The paste is marked handled whenever selected ranges exist, even if no cell
					// changed.
					e.Result = true;
					e.Handled = true;
				}
			}
		}

		/// <summary>
		/// When Delete is pressed outside editing, the selected values are cleared after
		/// confirmation. Any exception in the handler is logged and swallowed.
		/// </summary>
		private void gridControlInstance_KeyDown(object sender, KeyEventArgs e)
		{
			try
			{
				bool bDeleteOpAllowed = true;
				GridControl gridControlInstance = sender as GridControl;
				if(e.KeyCode == Keys.Delete)
				{
					#region Block Del key if EvnovPropVal not editable, or header selected
					// Handles Deletion cases here
					if(!gridControlInstance.CurrentCell.IsEditing)
					{
						GridRangeInfoList gridSelectedRects = new GridRangeInfoList();
						gridControlInstance.Selections.GetSelectedRanges(out gridSelectedRects, true);
						int startRow = gridSelectedRects.ActiveRange.Top;
						int endRow = gridSelectedRects.ActiveRange.Bottom;
						// startCol holds the range's right edge and endCol its left, so the loops
						// run iCol from endCol up to startCol.
						int startCol = gridSelectedRects.ActiveRange.Right;
						int endCol = gridSelectedRects.ActiveRange.Left;
						GridGroupPropertiesManager gridControlManager = GridGroupPropsManagerHash[gridControlInstance] as GridGroupPropertiesManager;
						ArrayList rowHeaderCellList = gridControlManager.RowHeaderCellList;
						ArrayList colHeaderCellList = gridControlManager.ColHeaderCellList;
						if(GridGroupPropsManagerHash[gridControlInstance] == null)
						{
							e.Handled = true;
							return;
						}
						for (int iRow=startRow; iRow<=endRow; iRow++)
						{
							for (int iCol=endCol; iCol<=startCol; iCol++)
							{
								GroupRowHeaderCell rowHeaderCell = rowHeaderCellList[iRow - DATA_ROW_START] as GroupRowHeaderCell;
								string propType = rowHeaderCell.GroupPropertyType;
								GroupColHeaderCell colHeaderCell = colHeaderCellList[iCol - DATA_COL_START] as GroupColHeaderCell;
								object objPropValue = GetGroupPropertyValueObject(gridControlManager, iRow, iCol);
								if(objPropValue != null)
								{
									IPropertyValue propVal = objPropValue as IPropertyValue;
									if(!propVal.GetEditableState())
									{
										bDeleteOpAllowed = false;
										e.Handled = true;
										// The break leaves only the inner loop, but the flag
										// already blocks the delete.
										break;
									}
								}
							}
						}
						if(bDeleteOpAllowed)
						{
							// After Yes, each data-column cell in the selection gets
							// cascadeChangesToPropValues with empty text; No marks the key handled
							// and changes nothing.
							System.Windows.Forms.DialogResult option = MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_DELETE_VALUE","SID_LABEL",MessageBoxButtons.YesNo , MessageBoxIcon.Question);
							if(option == DialogResult.No)
							{
								e.Handled = true;
								return;
							}
							else
							{
								for (int iRow=startRow; iRow<=endRow; iRow++)
								{
									for (int iCol=endCol; iCol<=startCol; iCol++)
									{
										if(iCol < DATA_COL_START)
										{
											continue;
										}
										cascadeChangesToPropValues(gridControlInstance, gridControlManager, iRow, iCol);
									}
								}
							}
						}
					}
					#endregion 
				}
			}
			catch(Exception ex)
			{
				MessageLogger.Logger.LogMessage(typeof(BELLATORSiteComponentGroupProperties), ex.Message ,MessageLogger.Logger.Level.MINOR);
			}
		}
		#endregion
	}
}
