/*
 * Builds and drives a set of editable grids, one per lookup qualifier, that show group-property
 * values of site components: each row is a component property, and each group property gets one
 * column per project mode. LoadPanel splits the incoming collections, creates a Panel-hosted
 * GridControl for each qualifier and pairs it with a GridGroupPropertiesManager in
 * GridGroupPropsManagerHash. It then lays out the headers with createGrid and createHeaders, and a
 * simulated click fills the values through InitializeGroupPropertyValues. Every event handler
 * finds its manager by sender and maps a cell back to its value object through the manager's row
 * and column header lists, offset by DATA_ROW_START and DATA_COL_START, so those lists must stay
 * in grid order; the sort and move handlers keep them in step. The save methods write the query,
 * group level, link, UI UOM choices and grid layout through DBManagerObj.
 */
#region Using
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Syncfusion.Drawing;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms.Tools;
using Syncfusion.Windows.Forms;

// Valnoria Libraries
using Valnoria.Utils;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.PEAdvisor.IOScreen;
using Valnoria.Utils.MessageLogger;
using Valnoria.LightRidge.PEAdvisor.DataStore;
using Valnoria.LightRidge.BusinessObjects.Utilities;
using Valnoria.LightRidge.PEAdvisor.UserControls;
using Valnoria.Utils.MessageDispatcher;
using Valnoria.Utils.HeaderDispatcher;
#endregion
using System.Drawing.Printing;
using MessageDispatcher = Valnoria.Utils.MessageDispatcher;
using MessageLogger = Valnoria.Utils.MessageLogger;
using IComponent = Valnoria.LightRidge.BusinessObjects.IComponent;

namespace Valnoria.LightRidge.PEAdvisor.GroupProperties
{
	public class GridQualifierTransposedViewController : IGroupGridFactory
	{
		/// <summary>
		/// Grid layout shared by every method: row 0 is the header band painted by
		/// gridControlInstance_Paint, row 1 holds the group property names (each spanned over its
		/// mode columns) and the column headings, row 2 the mode names, and data starts at row 3.
		/// Column 1 holds the row names, column 2 the UI UOM combo, and data starts at column 3.
		/// </summary>
		const Int32 PROPERTIES_COL = 1;
		const Int32 PROPERTIES_ROW = 1;
		const Int32 MODES_ROW = PROPERTIES_ROW + 1;
		const Int32 COMPONENT_ROW = 1;
		const Int32 HEADER_ROW = 0;
		const Int32 MODE_SIZE = 100;
		const Int32 COL_SPAN = 5;
		
        const Int32 UOM_COL = 2;
        const Int32 UOM_ROW = 1;

		/// <summary>
		/// First data column. Column header cell lists are indexed by col - DATA_COL_START, so
		/// column 3 maps to entry 0.
		/// </summary>
		const Int32 DATA_COL_START = 3;
		/// <summary>
		/// First data row (3). Row header cell lists are indexed by row - DATA_ROW_START, so row 3
		/// maps to entry 0.
		/// </summary>
		const Int32 DATA_ROW_START = MODES_ROW + 1;
		/// <summary>
		/// Passed to FreezeRange in LoadPanel so that rows 0 to 1 and columns 0 to 1 stay in place
		/// while the data area scrolls.
		/// </summary>
		const Int32 FREEZE_ROW_START = 0;
		const Int32 FREEZE_ROW_END = 1;
		const Int32 FREEZE_COL_START = 0;
		const Int32 FREEZE_COL_END = FREEZE_COL_START + 1;
		/// <summary>
		/// Number of slots SplitComponent reserves; it matches the two types registered in the
		/// constructor.
		/// </summary>
		const Int32 SUPPORTED_COLLECTION_COUNT = 2;

		/// <summary>
		/// Application object taken from the AppDomain in the constructor; database, model, main
		/// frame and run-controller access all go through it.
		/// </summary>
		private BELLATORApp _bellatorApp = null;
		/// <summary>
		/// Maps each GridControl (key) to its GridGroupPropertiesManager (value). Handlers look
		/// their manager up by sender, and the loops over this table visit every grid the
		/// controller built.
		/// </summary>
		private Hashtable _gridGroupPropsManagerHash = new Hashtable();
		/// <summary>
		/// Maps a collection item type to its slot in SplitComponent's container: lookup qualifiers
		/// go to slot 0 and site components to slot 1.
		/// </summary>
		private Hashtable _hashCollectionIndex = new Hashtable();
		/// <summary>
		/// Panels hosting the grids, in qualifier order. GridPersistanceUtil receives this list
		/// when layout settings are loaded or saved.
		/// </summary>
		private System.Collections.ArrayList _pnlCollection = new System.Collections.ArrayList();
		private GroupSearchCriteria _searchCriteria = new GroupSearchCriteria();
		/// <summary>
		/// User-specific UI UOM records. LoadPanel populates them from the database, createHeaders
		/// reads them to choose each row's UOM, and Save() updates and commits them.
		/// </summary>
		private BELLATORSearchCriteriaUserSpecificUIUOMs _searchCriteriaUserSpecficUIUOMs = new BELLATORSearchCriteriaUserSpecificUIUOMs();
		/// <summary>
		/// Holds the serialized user settings and the row and column move arrays that the move
		/// handlers append to, so a saved layout can replay the moves.
		/// </summary>
		private GridPersistanceUtil _gridPersistance = new GridPersistanceUtil();
		/// <summary>
		/// Keeps the last list given to HideProperties.
		/// </summary>
		private ArrayList _unSelectedRecords = new ArrayList();
		/// <summary>
		/// Flags that keep trendValue and recordValue from subscribing to the shared windows'
		/// RecordedProperties event more than once per controller instance.
		/// </summary>
		private Boolean isTrendEventSet=false;
		private Boolean isRecordEventSet=false;
		/// <summary>
		/// Static, so one trend window and one record window are shared by every instance of this
		/// controller; trendValue and recordValue refill and show them.
		/// </summary>
		public static ResultComponentsWindowGroupProp rsComponentsTrend = new ResultComponentsWindowGroupProp();
		public static ResultComponentsWindowGroupProp rsComponentsRecord = new ResultComponentsWindowGroupProp();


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

		private System.Collections.ArrayList PanelCollection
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
		private System.Collections.ArrayList UnSelectedRecords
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

		public GridQualifierTransposedViewController()
		{
			// The as cast leaves _bellatorApp null when the AppDomain slot holds no BELLATORApp.
			_bellatorApp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
			//This controller retrieves data in the order of 
			// BELLATORLookUpQualifiers,BELLATORSiteComponents
			_hashCollectionIndex.Add(typeof(BELLATORLookUpQualifier), 0);
			// SplitComponent indexes its container by these values, and createGrid,
			// GetGridColCount and GetGridRowCount read column 0 as the qualifier and column 1 as
			// the components.
			_hashCollectionIndex.Add(typeof(BELLATORSiteComponent), 1);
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
		/// Builds one grid for each qualifier row that SplitComponent returns. Each grid is sized
		/// by GetGridRowCount and GetGridColCount, hosted in a top-docked Panel, wired to its
		/// events, frozen at the header rows and columns, and paired with a new manager before
		/// createGrid lays out its headers. The other public methods work on the grids registered
		/// here, so this must run first.
		/// </summary>
		public void LoadPanel(ArrayList custCollection, BELLATORSearchCriteriaItemGroupPropertiesUIUOMs srchCriteriaUIUOMs)
		{
			int nRowCount = 0;
			int nColCount = 0;

			// If the qualifier collection is missing, SplitComponent logs the exception and
			// returns with nRowCount still 0, so the loop below builds no grid.
			Object[,] compCollection = SplitComponent(custCollection, out nRowCount, out nColCount);
			// The user-specific UI UOMs must be loaded before createHeaders runs, because it looks
			// up each row's saved UOM in this collection.
			_bellatorApp.DBManagerObj.PopulateCollection(_searchCriteriaUserSpecficUIUOMs);

			for(int i = 0; i < nRowCount; i++)
			{
				// Sizes come from the components in column 1. For example, 4 group properties and
				// 3 modes give 4 * 3 + 3 - 1 = 14 columns, and 5 matching properties give 5 + 3 -
				// 1 = 7 rows.
				Int32 iColCount = GetGridColCount(compCollection, i, 1);
				Int32 iRowCount = GetGridRowCount(compCollection, i, 1);

				Syncfusion.Windows.Forms.Grid.GridControl gridControlInstance = new Syncfusion.Windows.Forms.Grid.GridControl();
				gridControlInstance.Dock = DockStyle.Fill;
				Panel _panel = new Panel();
				_panel.Dock = System.Windows.Forms.DockStyle.Top;
				_panel.Controls.Add(gridControlInstance);
				// The counts are set before any cell is written, because createGrid and
				// createHeaders address cells up to these bounds.
				gridControlInstance.RowCount = iRowCount;
				gridControlInstance.ColCount = iColCount;
				_pnlCollection.Add(_panel);
				// Subscribes the per-grid handlers. Each call also subscribes to the application's
				// RunCycleCompleted and ReconnectCompleted events.
				registerGridEvents(gridControlInstance);
				gridControlInstance.Rows.FreezeRange(FREEZE_ROW_START, FREEZE_ROW_END);
				gridControlInstance.Cols.FreezeRange(FREEZE_COL_START, FREEZE_COL_END);
				GridGroupPropertiesManager gridGroupPropsManager = new GridGroupPropertiesManager();
				gridGroupPropsManager.ForeColorChanged += new GridGroupPropertiesManager.ForeColorChangesDel(gridManager_ForeColorChanged); 
				gridGroupPropsManager.BackColorChanged += new GridGroupPropertiesManager.BackColorChangesDel(gridManager_BackColorChanged);
				// The grid is registered before createGrid and the simulated click, so handlers
				// that look up the manager by sender already find it.
				GridGroupPropsManagerHash.Add(gridControlInstance, gridGroupPropsManager);

				// Changes reported by the binding manager go to BindingManager_BindingCalled,
				// which rewrites the target cell with UOM conversion, number format, colors and
				// tooltip.
				gridGroupPropsManager.BindingManager.BindingCalled += new BELLATORBindingManager.BindingCallDel(BindingManager_BindingCalled);
				// Only headers are laid out here. The simulated left click on row 1, column 1 that
				// follows goes through gridControlInstance_CellClick, which sorts by row name and
				// calls InitializeGroupPropertyValues; that is the first point at which value
				// cells are filled and bound.
				createGrid(gridControlInstance, compCollection, i, gridGroupPropsManager, srchCriteriaUIUOMs);
				//Click on the First Cell
				gridControlInstance.RaiseCellClick(1, 1, new System.Windows.Forms.MouseEventArgs(System.Windows.Forms.MouseButtons.Left, 1, 1, 1, 1));
			}
			//If the user has saved the Property View Settings, Load those settings
            string userSettingsID = SearchQuery.SearchQuery.UserSettingsID;
            // Saved layout is applied only after every grid exists, because LoadGridSettings works
            // over the whole panel list.
            if (userSettingsID != null)
            {
                BELLATORUserSetting userSetting = new BELLATORUserSetting();
                // PopulateObject fills userSetting in place from the row whose ID matches; single
                // quotes inside the ID are doubled before the ID is placed in the WHERE text.
                _bellatorApp.DBManagerObj.PopulateObject(userSetting,typeof(BELLATORUserSetting), " WHERE ID='" + userSettingsID.Replace("'", "''") + "'");
                if (userSetting != null)
                {
                    _gridPersistance.SetBytesToUserSettingsXml(userSetting.UserSettings);

                    // The persistence helper needs the current panel list before it can apply the
                    // stored arrangement to the grids.
                    _gridPersistance.GridCollection = GetPanelCollection();
                    //Load the grid arrangement settings
                    _gridPersistance.LoadGridSettings(true, false);

                }
                
            }
		}

		/// <summary>
		/// Returns the controller's own list instance, so changes made by the caller affect the
		/// panels that are saved and loaded.
		/// </summary>
		public System.Collections.ArrayList GetPanelCollection()
		{
			return PanelCollection;
		}
		/// <summary>
		/// Hides the Modes that are unselected
		/// </summary>
        public void HideModes()
        {
            // Wait cursor during the revalidation and hiding below; it is set back to Default at
            // the end.
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            System.Windows.Forms.Cursor.Show();

            // Revalidates every grid at most once: as soon as one project mode lists "Type" among
            // its updated column names, all grids go through ValidatePropertyValues and the break
            // ends the mode scan.
            foreach (BELLATORMode mode in BELLATORModel.ProjectModes)
            {
                if (mode.ArrListUpdatedColNames.Contains("Type"))
                {
                    IDictionaryEnumerator gridEnumerator = GridGroupPropsManagerHash.GetEnumerator();
                    while(gridEnumerator.MoveNext())
                    {
                        DictionaryEntry d = (DictionaryEntry)gridEnumerator.Current;
                        GridControl gridInstance = d.Key as GridControl;
                        GridGroupPropertiesManager gridManager = d.Value as GridGroupPropertiesManager;
                        ValidatePropertyValues(gridInstance, gridManager);
                    }
                    break;                    
                }
            }

            // The utility then hides the columns of unselected modes in every grid; the 3 passed
            // has the same value as DATA_COL_START.
            GroupedViewUtilities.HideModes(this.GridGroupPropsManagerHash, 3);
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

		/// <summary>
		/// Saves the current query as a new one. It stamps name, description and an Add state,
		/// gathers a UI UOM item and a user-specific record for each row that has a UI UOM, and
		/// stores the grid layout as a replaced user setting. It then commits the query, group
		/// level and link, followed by the non-empty child collections.
		/// </summary>
		public void Save(string name, string desc, BELLATORSearchGroupLevel srchGroupLevel, bool isPublished)
		{
			//Save the Qualifier query
			GroupSearchCriteria searchQuery = this.SearchQuery;
			searchQuery.SearchQuery.Name = name;
			searchQuery.SearchQuery.Description = desc;
            searchQuery.SearchQuery.ObjectState = Globals.Enums.DBOperation.Add;
            // Stores this controller's type name with the query.
            searchQuery.SearchQuery.TemplateClass = this.GetType().ToString();

			//NOTE: UI UOMs are saved as a part of search criteria, in this case the cretiria is the query itself
			BELLATORSearchCriteriaUserSpecificUIUOMs srchUIUOMs = new BELLATORSearchCriteriaUserSpecificUIUOMs();
            // Filled across all grids with one item per row that has a non-blank UI UOM, keyed by
            // row ID, qualifier and property type; GetUIUOMObject later uses the same triple.
            BELLATORSearchCriteriaItemGroupPropertiesUIUOMs srchGrpPropUIUOMs = new BELLATORSearchCriteriaItemGroupPropertiesUIUOMs();

			foreach (DictionaryEntry entry in GridGroupPropsManagerHash)
			{
				GridGroupPropertiesManager gridGrpMgr = entry.Value as GridGroupPropertiesManager;
				string qualifierID = gridGrpMgr.QualifierID;
				string propertyType = gridGrpMgr.PropertyType;
				ArrayList rowHeaderList = gridGrpMgr.RowHeaderCellList;
				for(int i = 0; i < rowHeaderList.Count; i++)
				{
					GroupRowHeaderCell rowHeaderCell = rowHeaderList[i] as GroupRowHeaderCell;
					// Rows whose UIUOMId is null or blank produce neither an item nor a
					// user-specific record.
					if ((rowHeaderCell.UIUOMId != null) && rowHeaderCell.UIUOMId.Trim() != "")
					{
						BELLATORSearchCriteriaItemGroupPropertiesUIUOM srchGrpPropUIUOM = new BELLATORSearchCriteriaItemGroupPropertiesUIUOM();

                        srchGrpPropUIUOM.SearchCriteriaID = searchQuery.SearchQuery.ID;
						srchGrpPropUIUOM.ItemID = rowHeaderCell.ID;
						srchGrpPropUIUOM.QualifierID = qualifierID;
						srchGrpPropUIUOM.PropertyType = propertyType;

						srchGrpPropUIUOMs.Add(srchGrpPropUIUOM);

						BELLATORSearchCriteriaUserSpecificUIUOM srchUserSpecificUIUOM = new BELLATORSearchCriteriaUserSpecificUIUOM();
						// The user-specific record points at the item through the ID the new item
						// object already carries, so both collections must be committed for the
						// link to resolve.
						srchUserSpecificUIUOM.PropertyID = srchGrpPropUIUOM.ID;
						srchUserSpecificUIUOM.UIUomID = rowHeaderCell.UIUOMId;
						srchUIUOMs.Add(srchUserSpecificUIUOM);
					}
				}
			}

			BELLATORSearchGroupLevel srchLevel = new BELLATORSearchGroupLevel();
            // The group level reuses the query's ID as its LevelID; the link below uses the same
            // ID as its child.
            srchLevel.LevelID = searchQuery.SearchQuery.ID;
			srchLevel.UserID = _bellatorApp.DBManagerObj.AccessControlModel.UserID;

			GridPersistanceUtil gridPersistance = _gridPersistance;
			gridPersistance.GridCollection = _pnlCollection;
			// Serializes the layout of every panel, including any recorded row and column moves,
			// into the helper; the bytes are read back a few lines below.
			gridPersistance.SaveGridSettings(true, false);	
			//With the group save, we will be saving the user setting as well
            BELLATORUserSetting userSetting = new BELLATORUserSetting();
            // On first save the new setting's ID is adopted by the query. Otherwise the existing
            // record is loaded, committed as a delete, and the same object is then committed again
            // as an Add carrying the new bytes.
            if (SearchQuery.SearchQuery.UserSettingsID == null)
                SearchQuery.SearchQuery.UserSettingsID = userSetting.ID;
            else
            {
                _bellatorApp.DBManagerObj.PopulateObject(userSetting,typeof(BELLATORUserSetting), " WHERE ID='" + SearchQuery.SearchQuery.UserSettingsID.Replace("'", "''") + "'");
                userSetting.ObjectState = Valnoria.Globals.Enums.DBOperation.Delete;
                _bellatorApp.DBManagerObj.CommitObject(userSetting);
            }
            // The layout bytes serialized by SaveGridSettings become the setting's content.
            userSetting.UserSettings = gridPersistance.GetUserSettingsXmlBytes();
            userSetting.ObjectState = Globals.Enums.DBOperation.Add;
            _bellatorApp.DBManagerObj.CommitObject(userSetting, searchQuery.UserID);

			srchLevel.Name = name;
			srchLevel.Description = desc;
			// Marks the saved group level as a query entry.
			srchLevel.Type = "Query";
			srchLevel.IsPublished = isPublished;

			BELLATORSearchGroupLevelLink linker = new BELLATORSearchGroupLevelLink();
			linker.ChildID = searchQuery.SearchQuery.ID;
			linker.ParentID = srchGroupLevel.LevelID;
			linker.ObjectState = Valnoria.Globals.Enums.DBOperation.Add;

			//Order of saving is important as Child Tables are referring to parent
			_bellatorApp.DBManagerObj.CommitObject(searchQuery.SearchQuery, searchQuery.UserID);
			_bellatorApp.DBManagerObj.CommitObject(srchLevel, searchQuery.UserID);
			_bellatorApp.DBManagerObj.CommitObject(linker, searchQuery.UserID);

			// Each child collection is committed only when it has entries, so an empty collection
			// causes no database call.
			if (searchQuery.SearchCriteriaItems.Count > 0)
				_bellatorApp.DBManagerObj.CommitCollection(searchQuery.SearchCriteriaItems, searchQuery.UserID);

			if (searchQuery.SearchCriteriaPropTypes.Count > 0)
				_bellatorApp.DBManagerObj.CommitCollection(searchQuery.SearchCriteriaPropTypes, searchQuery.UserID);			

			// The two UI UOM collections are committed without a user ID, unlike the query
			// collections.
			if (srchGrpPropUIUOMs.Count > 0)
				_bellatorApp.DBManagerObj.CommitCollection(srchGrpPropUIUOMs);		

			if (searchQuery.SearchCriteriaQualifiers.Count > 0)
				_bellatorApp.DBManagerObj.CommitCollection(searchQuery.SearchCriteriaQualifiers, searchQuery.UserID);
			
			if (srchUIUOMs.Count > 0)
                _bellatorApp.DBManagerObj.CommitCollection(srchUIUOMs);
        }

        /// <summary>
        /// Adds a user-specific record for every row with a UI UOM whose criteria record has none
        /// yet, then commits. Existing user records take the row's current UI UOM; the new ones
        /// carry the property ID and the UI UOM.
        /// </summary>
        public void Save()
        {
            // Reuses the UI UOM items that already belong to the loaded query, instead of building
            // new ones as the other Save overload does.
            BELLATORSearchCriteriaItemGroupPropertiesUIUOMs srchGrpPropUIUOMs = SearchQuery.SearchCriteriaItemGroupPropertiesUIUOMs;

            IDictionaryEnumerator gridEnumerator = GridGroupPropsManagerHash.GetEnumerator();
            while (gridEnumerator.MoveNext())
            {
                DictionaryEntry d = (DictionaryEntry)gridEnumerator.Current;
                GridGroupPropertiesManager gridGrpMgr = d.Value as GridGroupPropertiesManager;
                string qualifierID = gridGrpMgr.QualifierID;
                string propertyType = gridGrpMgr.PropertyType;
                ArrayList rowHeaderList = gridGrpMgr.RowHeaderCellList;
                for (int i = 0; i < rowHeaderList.Count; i++)
                {
                    GroupRowHeaderCell rowHeaderCell = rowHeaderList[i] as GroupRowHeaderCell;
                    if ((rowHeaderCell.UIUOMId != null) && rowHeaderCell.UIUOMId.Trim() != "")
                    {
                        string itemID = rowHeaderCell.ID;
                        // Finds the criteria item by row ID, qualifier and property type, the same
                        // triple used by Save(name, ...) and createHeaders.
                        BELLATORSearchCriteriaItemGroupPropertiesUIUOM srchGrpPropUIUOM = srchGrpPropUIUOMs.GetUIUOMObject(itemID, qualifierID, propertyType);
                        BELLATORSearchCriteriaUserSpecificUIUOM userSrchGrpPropUIUOM = _searchCriteriaUserSpecficUIUOMs.GetUIUOMObjectByPropertyID(srchGrpPropUIUOM.ID);

                        if (userSrchGrpPropUIUOM != null)
                        {
                            userSrchGrpPropUIUOM.UIUomID = rowHeaderCell.UIUOMId;
                        }
                        else
                        {
                            userSrchGrpPropUIUOM = new BELLATORSearchCriteriaUserSpecificUIUOM();

                            userSrchGrpPropUIUOM.PropertyID = srchGrpPropUIUOM.ID;
                            userSrchGrpPropUIUOM.UIUomID = rowHeaderCell.UIUOMId;

                            _searchCriteriaUserSpecficUIUOMs.Add(userSrchGrpPropUIUOM);
                        }
                    }
                }
            }
            // Commits the whole user-specific collection, which includes the records loaded in
            // LoadPanel as well as those updated or added here.
            if (_searchCriteriaUserSpecficUIUOMs.Count > 0)
                _bellatorApp.DBManagerObj.CommitCollection(_searchCriteriaUserSpecficUIUOMs);
        }

        /// <summary>
        /// Export, Print and PrintPreview hand the full grid-to-manager table to
        /// GroupedViewUtilities, which works across all grids.
        /// </summary>
        public Syncfusion.Windows.Forms.Grid.GridControl Export()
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
		/// After this, value objects no longer update their cells until
		/// InitializeGroupPropertyValues binds them again.
		/// </summary>
		public void ClearAllBindings()
		{
			IEnumerator gridManagerEnumerator = GridGroupPropsManagerHash.GetEnumerator();
			while(gridManagerEnumerator.MoveNext())
			{
				DictionaryEntry d = (DictionaryEntry)gridManagerEnumerator.Current;
				GridGroupPropertiesManager gridManager = d.Value as GridGroupPropertiesManager;
                ClearBindings(gridManager);
			}
		}

		/// <summary>
		/// Applies a measurement system to the grid whose current cell is active, and only to that
		/// grid. Each row's UI UOM becomes the locale UOM for its UOM type, and the UOM name is
		/// written into column 2. Values are then reloaded in the new units and the loop stops.
		/// </summary>
		public void ChangeUOMSet(string measSysID)
		{
			IDictionaryEnumerator gridEnumerator = GridGroupPropsManagerHash.GetEnumerator();
			while(gridEnumerator.MoveNext())
			{
				DictionaryEntry d = (DictionaryEntry)gridEnumerator.Current;
                GridControl gridInstance = (GridControl)d.Key;
				GridGroupPropertiesManager gridControlManager = (GridGroupPropertiesManager)d.Value;

				// Only the grid the user is working in has an active current cell; the break at
				// the end leaves the other grids unchanged.
				if (gridInstance.CurrentCell.IsActive)
				{
					for (int row = DATA_ROW_START; row < gridInstance.RowCount + DATA_ROW_START; row++)
					{
						// Each row is handled in its own try, so a lookup failure on one row is
						// logged and the remaining rows are still processed.
						try
						{
							ArrayList rowHeaderCellList = gridControlManager.RowHeaderCellList;	
							GroupRowHeaderCell cell = rowHeaderCellList[row - DATA_ROW_START] as GroupRowHeaderCell;
							string uomTypeID = cell.UomTypeID;
							string locUOMID = BELLATORModel.ChildModel.MeasSysDef.GetLocaleUOM(measSysID, uomTypeID);
							cell.UIUOMId = locUOMID;
							string uomName = BELLATORModel.ChildModel.GetUOMNameFromID(locUOMID);
							gridInstance.Model[row,UOM_COL].Text = uomName;
						}
						catch(Exception e)
						{
							MessageLogger.Logger.LogMessage(typeof(GridQualifierViewController), "Exception in applying Changed UOM Set:- " + e.Message, MessageLogger.Logger.Level.FATAL);
						}
					}
					// Reloading converts every value from its stored UOM into the row's new UI UOM
					// and rebinds the cells.
					InitializeGroupPropertyValues(gridInstance, gridControlManager);
					break;
				}
			}
		}

		/// <summary>
		/// Must be called when the view closes; registerGridEvents keeps a single subscription of
		/// this handler, which is removed here.
		/// </summary>
		public void UnSubscribeReconnectCompleted()
		{
			// A new delegate built on the same target and method compares equal to the subscribed
			// one, so this removes the existing subscription.
			_bellatorApp.ReconnectCompleted -= new EventHandler(_bellatorApp_ReconnectCompleted);
		}

		public void ClearSort()
		{
			GroupedViewUtilities.ClearSort(GridGroupPropsManagerHash);
		}

		#region "Grid Event Handlers"

		/// <summary>
		/// Registers grid events specific to the Component view
		/// </summary>
		/// <param name="gridControlInstance"></param>
		private void registerGridEvents(GridControl gridControlInstance)
		{
			// Validating applies edits, StartEditing blocks read-only values, CloseDropDown
			// commits combo choices, and AcceptedChanges flags the hosting form as changed.
			gridControlInstance.CurrentCellValidating += new CancelEventHandler(gridControlInstance_CurrentCellValidating);
			gridControlInstance.CurrentCellStartEditing += new CancelEventHandler(gridControlInstance_CurrentCellStartEditing);
			gridControlInstance.CurrentCellCloseDropDown += new PopupClosedEventHandler(gridControlInstance_CurrentCellCloseDropDown);
			// Registers the sortable header cell type; SortCol switches a row-1 cell to
			// "ColumnHeaderCell" to mark the sorted column.
			gridControlInstance.CellModels.Add("ColumnHeaderCell", new Syncfusion.Windows.Forms.Grid.GridSortColumnHeaderCellModel(gridControlInstance.Model));
			gridControlInstance.CellClick += new Syncfusion.Windows.Forms.Grid.GridCellClickEventHandler(gridControlInstance_CellClick);
			gridControlInstance.ResizingColumns += new GridResizingColumnsEventHandler(gridControlInstance_ResizingColumns);
			gridControlInstance.CurrentCellKeyDown += new KeyEventHandler(gridControlInstance_CurrentCellKeyDown);
			gridControlInstance.CurrentCellKeyPress += new KeyPressEventHandler(gridControlInstance_CurrentCellKeyPress);
			gridControlInstance.CurrentCellAcceptedChanges += new CancelEventHandler(gridControlInstance_CurrentCellAcceptedChanges);
			// Enables the grid's command stack, so cell edits are recorded for undo.
			gridControlInstance.CommandStack.Enabled = true;

            gridControlInstance.Paint += new PaintEventHandler(gridControlInstance_Paint);

            gridControlInstance.KeyDown += new KeyEventHandler(gridControlInstance_KeyDown);

			//Hook the RunCycleCompleted event to update RunControl
			_bellatorApp.RunControllerObj.RunCycleCompleted += new EventHandler(RunControllerObj_RunCycleCompleted);
			// subscribe to the reconnect event
			_bellatorApp.ReconnectCompleted -= new EventHandler(_bellatorApp_ReconnectCompleted);
			// This runs once per grid, so the handler is removed before it is added; the
			// application keeps a single ReconnectCompleted subscription from this controller.
			_bellatorApp.ReconnectCompleted += new EventHandler(_bellatorApp_ReconnectCompleted);

            gridControlInstance.RowsMoving += new GridRangeMovingEventHandler(gridControlInstance_RowsMoving);
            gridControlInstance.RowsMoved += new GridRangeMovedEventHandler(gridControlInstance_RowsMoved);
            gridControlInstance.SelectionChanged += new GridSelectionChangedEventHandler(gridControlInstance_SelectionChanged);
            gridControlInstance.ColsMoving += new GridRangeMovingEventHandler(gridControlInstance_ColsMoving);
			// Paste is intercepted on the model so that clipboard text goes through
			// changePropertyValue and the editability checks in Model_ClipboardPaste.
			gridControlInstance.Model.ClipboardPaste +=new GridCutPasteEventHandler(Model_ClipboardPaste);

            //Context menu for the trend view
            ContextMenu contMenu = new ContextMenu();
            // The menu starts empty; contMenu_Popup fills it each time it opens, based on the
            // current cell.
            gridControlInstance.ContextMenu = contMenu;
            contMenu.Popup += new EventHandler(contMenu_Popup);
		}
		#endregion

		#region "Grid Rendering methods"
        /// <summary>
        /// Create the Grid for a Site Component
        /// </summary>
        /// <param name="gridControlInstance">Grid control Instance</param>
        /// <param name="compCollection">Collection of Site Components</param>
        /// <param name="iRow">Row Number</param>
        /// <param name="gridGroupPropsManager">Group Properties Manager Instance</param>
		private void createGrid(GridControl gridControlInstance, Object[,] compCollection, int iRow, 
            GridGroupPropertiesManager gridGroupPropsManager, BELLATORSearchCriteriaItemGroupPropertiesUIUOMs srchCriteriaUIUOMs)
		{
			// ResetVolatileData and BeginUpdate are paired with the EndUpdate(true) at the end, so
			// the header layout is painted once.
			gridControlInstance.ResetVolatileData();
			gridControlInstance.BeginUpdate();
            GroupedViewUtilities.InitializeGrid(gridControlInstance);

			//Initialize at every grid instance to that row & column header
			//caches are unique for each unique instance of qualifiers and components
			ArrayList rowHeaderList = new ArrayList();
			ArrayList colHeaderList = new ArrayList();
			Hashtable rowAttributes = new Hashtable();
			Hashtable colAttributes = new Hashtable();

			// Column 0 of the split array holds this grid's lookup qualifier, and column 1 holds
			// the components already filtered by its property ID.
			BELLATORLookUpQualifier qualifier = compCollection[iRow, 0] as BELLATORLookUpQualifier;
			string qualifierID = qualifier.QualifierID;
			string propertyTypeID = qualifier.PropertyID; //Since this case involves group properties, property = groupproperty
			
			// The manager receives fresh lists and tables. createHeaders fills them through the
			// manager, and every later cell lookup reads them from there.
			gridGroupPropsManager.RowHeaderCellList = rowHeaderList;
			gridGroupPropsManager.ColHeaderCellList = colHeaderList;
			gridGroupPropsManager.RowHeader = rowAttributes;
			gridGroupPropsManager.ColHeader = colAttributes;
			gridGroupPropsManager.QualifierID = qualifierID;
			gridGroupPropsManager.PropertyType = propertyTypeID;

			ClearHeaders(gridGroupPropsManager);

			//Initialize the column header at the start of every grid until the selection can be preserved
			if ( !rowAttributes.Contains(HEADER_ROW) )
				rowAttributes.Add(HEADER_ROW, GroupPropertiesSchemes.ATTRIBUTE_HEADER_NAME);			
			if ( !colAttributes.Contains(HEADER_ROW) )
				colAttributes.Add(HEADER_ROW,GroupPropertiesSchemes.ATTRIBUTE_HEADER_NAME);

            
			// All header styling is in one try, so a failure is logged and layout still continues
			// with createHeaders.
			try
			{
				gridControlInstance[PROPERTIES_ROW, PROPERTIES_COL].Text = GroupPropertiesSchemes.ATTRIBUTE_HEADER_NAME;
				gridControlInstance[PROPERTIES_ROW, PROPERTIES_COL].BackColor = GroupPropertiesSchemes.ATTRIBUTES_BACK_COLOR;
				gridControlInstance[DATA_ROW_START, PROPERTIES_COL].BackColor = GroupPropertiesSchemes.ATTRIBUTES_BACK_COLOR;
				gridControlInstance[MODES_ROW, PROPERTIES_COL].BackColor = GroupPropertiesSchemes.ATTRIBUTES_BACK_COLOR;
				if (gridControlInstance.ColCount > 1)
				{
					gridControlInstance[PROPERTIES_ROW, UOM_COL].BackColor = GroupPropertiesSchemes.ATTRIBUTES_BACK_COLOR;
					gridControlInstance[MODES_ROW, UOM_COL].BackColor = GroupPropertiesSchemes.ATTRIBUTES_BACK_COLOR;
				}
				gridControlInstance[PROPERTIES_ROW, UOM_COL].Text = GroupPropertiesSchemes.UOM_HEADER_NAME;
				gridControlInstance[PROPERTIES_ROW, UOM_COL].BackColor = GroupPropertiesSchemes.ATTRIBUTES_BACK_COLOR;
			}
			catch(Exception ex)
			{
				MessageLogger.Logger.LogMessage(typeof(GridQualifierViewController), "Exception in rendering header row :- " + ex.Message, MessageLogger.Logger.Level.FATAL);
			}
			// Both start values are 3. createHeaders takes its second ref argument as the first
			// data column, and it starts rows at 3 on its own.
			int startColNum = DATA_COL_START;
			int startRowNum = DATA_ROW_START;
			createHeaders(gridControlInstance, (CustomCollection)compCollection[iRow, 1], gridGroupPropsManager, ref startColNum, ref startRowNum, srchCriteriaUIUOMs);

			// EndUpdate(true) repaints the grid once the headers are complete.
			gridControlInstance.ResumeLayout();
			gridControlInstance.EndUpdate(true);			
		}

		/// <summary>
		/// Creates the rows & column headers
		/// </summary>
		/// <param name="gridControlInstance">Intance of the Grid</param>
		/// <param name="compCollection">Site Components</param>
		///  <param name="gridLastRowNum">Index of the next Grid Row( current max + 1)</param>
		///  <param name="gridLastColNum">Index of the next Grid Col( current max + 1)</param>
		private void createHeaders(GridControl gridControlInstance, CustomCollection compCollection,
            GridGroupPropertiesManager gridGroupPropsManager, ref int gridLastRowNum, ref int gridLastColNum, BELLATORSearchCriteriaItemGroupPropertiesUIUOMs srchCriteriaUIUOMs)
		{
			// Works on the lists and tables the manager received in createGrid, so the entries
			// added here are what the rest of the controller reads.
			ArrayList rowHeaderCellList = gridGroupPropsManager.RowHeaderCellList;
			ArrayList colHeaderCellList = gridGroupPropsManager.ColHeaderCellList;
			Hashtable rowHeader = gridGroupPropsManager.RowHeader;
			Hashtable colHeader = gridGroupPropsManager.ColHeader;
			string qualifierID = gridGroupPropsManager.QualifierID;
			string propertyTypeID = gridGroupPropsManager.PropertyType;
			Int32 highestGridCol = gridLastColNum;
			// modeColNum marks the first column of the next group property's span, and startColNum
			// moves one column per mode. With 3 modes, the first group property covers columns 3
			// to 5 and the next one starts at 6.
			Int32 modeColNum = gridLastColNum;
			Int32 startColNum = gridLastColNum;
			// Component property rows begin at DATA_ROW_START and advance by one for each distinct
			// property ID.
			Int32 startRowNum = 3;

			string rowCompID = "";
			string rowCompName = "";

			string rowPropID = "";
			string rowPropName = "";

			int iModeCount = BELLATORModel.ProjectModes.Count;
			BELLATORPropertyType propType = BELLATORModel.ChildModel.PropertyTypes.getPropertyTypeForID(propertyTypeID);
			string propertyType = propType.PropertyType;
            
            gridControlInstance.ColWidths.SetSize(PROPERTIES_COL, GroupPropertiesSchemes.HEADER_COL_SIZE);
			// Row 2, column 1 shows the group property heading followed by the name of this grid's
			// property type.
			gridControlInstance[PROPERTIES_ROW+1, 1].Text = GroupPropertiesSchemes.GRP_PROPERTY_HEADER_NAME + propertyType;

			BELLATORQualifier qualifier = BELLATORModel.Qualifiers.getQualifierObjectForQualifierID(qualifierID);
			string headerValue = qualifier.Name;
			// The qualifier name becomes the band text painted in row 0; the count of group
			// properties is appended once a matching property is found.
			gridGroupPropsManager.HeaderText = headerValue;
			//Iterate through the Components Collection
			foreach(IComponent component in compCollection)
			{	
				CustomCollection properties = component.GetProperties();
                // The lookup qualifier depends only on the grid's qualifier and property type. It
                // supplies the UOM type, the app locale's UOM and the current model's UOM, which
                // are the candidates for each row's display unit.
                BELLATORLookUpQualifier lkupQualifier = BELLATORModel.LookUpQualifiers.GetLookUpQualifierForPropTypeAndQualifierID(qualifierID, propertyTypeID);
                string uomTypeID = null;
                string orgUIUOMID = null;
                string localeUOM = null;
                if (lkupQualifier != null)
                {
                    uomTypeID = lkupQualifier.UOMTypeID;
                    BELLATORMeasurementSystemDefinitions meassysDef = (BELLATORMeasurementSystemDefinitions)_bellatorApp.BELLATORDataStoreObj.GetDataStoreObject(typeof(BELLATORMeasurementSystemDefinitions));
                    localeUOM = meassysDef.GetLocaleUOM(_bellatorApp.AppLocaleID, uomTypeID);
                    // orgUIUOMID is the model's UOM for this type; it is the fallback whenever no
                    // user or locale UOM is found.
                    orgUIUOMID = meassysDef.GetLocaleUOM(BELLATORModel.MeasurementSystems.GetCurrentModelUOM().ID, uomTypeID);
                }

				IEnumerator compCollEnum = properties.GetEnumerator();
				while(compCollEnum.MoveNext())
				{
					IProperty property = compCollEnum.Current as IProperty;
					// Only properties of this grid's property type become rows; the others are
					// skipped.
					if (property.GetPropertyType() != propertyTypeID)
						continue;
					
                    //get all the group properties 
					CustomCollection propCollection = property.GetGroupProperties();
					// The item count reflects the group properties of the most recent matching
					// property.
					gridGroupPropsManager.HeaderText = headerValue + ": " + propCollection.Count + " Items";
					IEnumerator propCollEnum = propCollection.GetEnumerator();
					while(propCollEnum.MoveNext())
					{
						try
						{
							IProperty groupProp = propCollEnum.Current as IProperty;
							rowPropID = groupProp.GetID();
							rowPropName = groupProp.GetName();
							//In case of Ratio Properties, the properties won't have a PropertyID. In this cae, ID will be empty.
							//this would disturb the flow and hence we make sure that the PropertyID is not empty and populate it with
							//the name.
							if (rowPropID == null)
								rowPropID = rowPropName;

							// A null ID has already been replaced by the name above, so this holds
							// only when the name is also null. In that case a message is shown and
							// the group property is skipped.
							if (rowPropID == null&&rowPropName==null)
							{
                                MessageDispatcher.BELLATORMessagBox.ShowMessage(
                                        "SID_BLANK_ERROR",
                                        "SID_LABEL",
                                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
								continue;
							}

							//Only add Attribute name to the Hash if it does not exist yet
							if ( !colHeader.Contains(rowPropID) )
							{
								colHeader.Add(rowPropID, rowPropName);
								//Add the Attributes as headers for number 1 iff it does not exist
								gridControlInstance.CoveredRanges.Add( GridRangeInfo.Cells(PROPERTIES_ROW, modeColNum, PROPERTIES_ROW, modeColNum + BELLATORModel.ProjectModes.Count - 1) );
							
								gridControlInstance[1, modeColNum].Text = rowPropName;
                                gridControlInstance[1, modeColNum].BackColor=GroupPropertiesSchemes.ATTRIBUTES_BACK_COLOR;
					
                                gridControlInstance[1, modeColNum].CellTipText = rowPropName;
                                gridControlInstance[1, modeColNum].HorizontalAlignment = GridHorizontalAlignment.Center;
                                gridControlInstance[1, modeColNum].TextMargins.Left = 5;
								//Render the mode columns for each group property
								foreach(BELLATORMode mode in BELLATORModel.ProjectModes)
								{
                                    try
                                    {
                                        gridControlInstance[MODES_ROW, startColNum].WrapText = false;
                                        gridControlInstance[MODES_ROW, startColNum].AutoSize = true;
                                        gridControlInstance[MODES_ROW, startColNum].Text = mode.ModeDisplayName;
                                        gridControlInstance[MODES_ROW, startColNum].BackColor = GroupPropertiesSchemes.GetModeBackColor(mode.ModeId);
                                        gridControlInstance[MODES_ROW, startColNum].TextColor = GroupPropertiesSchemes.GetModeTextColor(mode.ModeId);
                                        gridControlInstance[MODES_ROW, startColNum].HorizontalAlignment = GridHorizontalAlignment.Center;
                                        gridControlInstance[MODES_ROW, startColNum].ReadOnly = true;

                                        // colHeaderCellList gains one entry per group property and
                                        // mode, in the same order as the columns. That order is
                                        // what lets col - DATA_COL_START find a column's group
                                        // property ID and mode.
                                        startColNum++;
                                        GroupColHeaderCell groupColHeaderCell = new GroupColHeaderCell();
                                        groupColHeaderCell.Name = rowPropName;
                                        groupColHeaderCell.ID = rowPropID;
                                        groupColHeaderCell.QualifierID = qualifierID;
                                        colHeaderCellList.Add(groupColHeaderCell);
                                        groupColHeaderCell.ModeID = mode.ModeId;
                                    }
                                    catch { }
								}
								
								//Start col num is the highest column upto which the mode columns have been rendered. 
								//This derived from the modeColNum
								modeColNum = startColNum;						
							}
						}
						catch(Exception excp)
						{
							MessageLogger.Logger.LogMessage(typeof(GridQualifierViewController), "Exception in Group Properties rendering:- " + excp.Message, MessageLogger.Logger.Level.FATAL);
						}
					}
					// From here, rowCompID and rowCompName hold the property's own ID and name;
					// each property ID yields at most one row.
					rowCompID = property.GetID();
					rowCompName = property.GetName();
					//Structures the Rows by grouping together the Property of each Site Component
					if (!rowHeader.Contains(rowCompID))
					{
						try
						{
							rowHeader.Add(rowCompID, rowCompName);
						}
            
						catch(Exception excp)
						{
							MessageLogger.Logger.LogMessage(typeof(GridQualifierViewController), "Exception in rendering Property name:- " + excp.Message, MessageLogger.Logger.Level.FATAL);
						}
                        GroupRowHeaderCell rowAttribute = new GroupRowHeaderCell();
                        // The row header keeps the component ID in ID and the property ID in
                        // PropertyID. Value lookups use PropertyID, while the UI UOM records are
                        // keyed by ID.
                        rowAttribute.ID = component.GetID();
                        rowAttribute.PropertyID = rowCompID;
                        //convert UOM type to the UIUOM set by the user
                        if (srchCriteriaUIUOMs != null)
                        {
                            // A user-specific UI UOM saved for this row, qualifier and property
                            // type replaces the locale UOM as the row's display unit.
                            BELLATORSearchCriteriaItemGroupPropertiesUIUOM templrrSearchCriteriaItemGroupPropertiesUIUOM =
                                srchCriteriaUIUOMs.GetUIUOMObject(rowAttribute.ID, qualifierID, propertyTypeID);
                            if (templrrSearchCriteriaItemGroupPropertiesUIUOM != null)
                            {
                                BELLATORSearchCriteriaUserSpecificUIUOM tempSrchUserSpecUIUOM =
                                    _searchCriteriaUserSpecficUIUOMs.GetUIUOMObjectByPropertyID(templrrSearchCriteriaItemGroupPropertiesUIUOM.ID);
                                if(tempSrchUserSpecUIUOM != null)
                                    localeUOM = tempSrchUserSpecUIUOM.UIUomID;
                            }
                        }
                        // If no locale or saved UOM is found, the row falls back to the model UOM.
                        if (localeUOM == null || localeUOM.Trim() == "")
                            localeUOM = orgUIUOMID;

                        rowAttribute.UIUOMId = localeUOM;
                        rowAttribute.UomTypeID = uomTypeID;
                        rowHeaderCellList.Add(rowAttribute);

                        //the UOMs for this UOMType of the current model
                        LRRUOMs uoms = BELLATORModel.ChildModel.GetUOMsFromUOMTypeID(uomTypeID);

                        string orgUOMName = null;
                        string localeUOMName = null;
                        string userUOMName = null;
                        if (orgUIUOMID != null && orgUIUOMID.Trim() != "")
                        {
                            orgUOMName = BELLATORModel.ChildModel.GetUOMNameFromID(orgUIUOMID);
                        }

                        if (localeUOM != null && localeUOM.Trim() != "")
                        {
                            localeUOMName = BELLATORModel.ChildModel.GetUOMNameFromID(localeUOM);
                        }
                        // The name shown is the locale or user UOM when it is set and differs from
                        // the model UOM; otherwise it is the model UOM's name.
                        if (localeUOM != null && localeUOM.Trim() != "" && localeUOM != orgUIUOMID)
                            userUOMName = localeUOMName;
                        else
                            userUOMName = orgUOMName;
                        
                        rowAttribute.UOMName = userUOMName;
						try
						{
							gridControlInstance.CoveredRanges.Add( GridRangeInfo.Cells(PROPERTIES_ROW, startColNum, PROPERTIES_ROW, startColNum + iModeCount - 1) );
							// Column 2 of the row becomes a combo that shows UOM names sorted by
							// Name and stores the UOM ID as its value. changePropertyValueForUOM
							// and the validating handler read this value.
							gridControlInstance.Model[startRowNum,UOM_COL].Text = userUOMName;
							gridControlInstance.Model[startRowNum,UOM_COL].CellType = "ComboBox";
                            gridControlInstance.Model[startRowNum, UOM_COL].DataSource = uoms;
                            ((CustomCollection)uoms).SortColumn = "Name";
                            ((CustomCollection)uoms).Sort();
							gridControlInstance.Model[startRowNum,UOM_COL].DisplayMember="Name";
							gridControlInstance.Model[startRowNum,UOM_COL].ValueMember="ID";      
							gridControlInstance.Model[startRowNum,UOM_COL].BackColor = GroupPropertiesSchemes.UOM_BACK_COLOR;
						}
						catch(Exception exception)
						{
							MessageLogger.Logger.LogMessage(typeof(GridQualifierViewController), "Exception in rendering UOMs:- " + exception.Message, MessageLogger.Logger.Level.FATAL);
						}
						
						// rowPropID and rowPropName are reused here to hold the component's ID and
						// name.
						rowPropID = component.GetID();
						rowPropName = component.GetName();
						//Render Site Component Names
						try
						{
                            // The row label is the component name in parentheses followed by the
                            // property name, for example "(P1)Flow"; it is also kept in
                            // rowAttribute.Name, which the name sort compares.
                            string checkProperty = "(" + rowPropName + ")" + rowCompName;
							rowAttribute.Name = checkProperty;
							gridControlInstance[startRowNum, PROPERTIES_COL].Text = checkProperty;
                            gridControlInstance[startRowNum, PROPERTIES_COL].BackColor=GroupPropertiesSchemes.COMPONENT_BACK_COLOR;
							gridControlInstance[startRowNum, PROPERTIES_COL].HorizontalAlignment =  GridHorizontalAlignment.Left;
						}
						catch(Exception excp)
						{
							MessageLogger.Logger.LogMessage(typeof(GridQualifierViewController), "Exception in rendering Component name:- " + excp.Message, MessageLogger.Logger.Level.FATAL);

						}
						
						//Go to the next Row
						startRowNum++;
					}
				}
			}
		}
		#endregion

		#region "Initialize Data"
		/// <summary>
		/// Initializes the data in the Grid for the Group Properties
		/// </summary>
		/// <param name="gridControlInstance">gridInstance</param>
		private void InitializeGroupPropertyValues(GridControl gridControlInstance, GridGroupPropertiesManager gridGroupPropsManager)
		{
			// Called after the headers exist and again after any sort, move, reconnect or UOM
			// change; each call rebuilds the cell bindings from scratch.
			int iModeCount = BELLATORModel.ProjectModes.Count;
			ArrayList rowHeaderCellList = gridGroupPropsManager.RowHeaderCellList;
			ArrayList colHeaderCellList = gridGroupPropsManager.ColHeaderCellList;
			Hashtable rowHeader = gridGroupPropsManager.RowHeader;
			Hashtable colHeader = gridGroupPropsManager.ColHeader;
			string qualifierID = gridGroupPropsManager.QualifierID;
			string propertyTypeID = gridGroupPropsManager.PropertyType;

			//Clears the bindings
			ClearBindings(gridGroupPropsManager);
			// The address map is rebuilt by the loops below, one entry per value found, keyed by
			// the value's ID.
			gridGroupPropsManager.PropValueCellAddress.Clear();


			//Parses through each row to add data
			for(int row = DATA_ROW_START; row < rowHeader.Count + DATA_ROW_START - 1; row++)
			{
				//startColNum for data should always be the next col after the last Project Mode column
				for(int col = DATA_COL_START; col < (colHeader.Count - DATA_COL_START + 2) * iModeCount + DATA_COL_START; col++)
				{
					// Worked bounds: with 4 rows, 2 group properties and 3 modes, rowHeader has 5
					// entries and colHeader 3. Rows then run 3 to 6 and columns from 3 up to (3 -
					// 3 + 2) * 3 + 3 - 1 = 8, which reach header list entries 0 to 3 and 0 to 5.
					try
					{
						// The column header supplies the group property and the mode, and the row
						// header supplies the component property; together with the qualifier they
						// identify one value.
						GroupColHeaderCell groupColHeaderCell = colHeaderCellList[col - DATA_COL_START] as GroupColHeaderCell;
						string groupPropID = groupColHeaderCell.ID;
						string modeID = groupColHeaderCell.ModeID;

						GroupRowHeaderCell rowAttribute = rowHeaderCellList[row - DATA_ROW_START] as GroupRowHeaderCell;
						string rowCompID = rowAttribute.ID;
						string rowPropID = rowAttribute.PropertyID;

                        string uiUOMID = rowAttribute.UIUOMId;

						// The row's site component property decides whether the cell becomes an
						// EVV drop-down instead of a text cell.
						object siteCompProp = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(rowPropID);
                        if (siteCompProp != null)
                        {
                            IProperty monEvvUOMConv = siteCompProp as IProperty;
                            string uomType = monEvvUOMConv.GetUOMType();
                            if (uomType != null && uomType.Trim() != "")
                            {
                                LRRUOMType templrrUomType = BELLATORModel.ChildModel.UomTypes.GetUOMTypeObjectFromID(uomType);
                                //to check that it is EVV, sometimes a constant EVV is populated in the UOM Type field which has the same
                                //UOMType etc. so to check that it is not EVV it also checks if it has been stored in ConstantEVVs in BELLATORModel
                                if (templrrUomType != null && templrrUomType.IsEVV && !BELLATORModel.ChildModel.ConstantEVVs.ContainsKey(uomType))
                                {
                                    LRREVVs monEVVuoms = BELLATORModel.ChildModel.GetEVVsFromUOMTypeID(uomType);

                                    // An exclusive drop-down limits the cell to the EVV entries of
                                    // this UOM type, showing and storing the EVV field.
                                    gridControlInstance.Model[row, col].CellType = "ComboBox";
                                    gridControlInstance.Model[row, col].DataSource = monEVVuoms;
                                    gridControlInstance.Model[row, col].DisplayMember = "EVV";
                                    gridControlInstance.Model[row, col].ValueMember = "EVV";
                                    gridControlInstance.Model[row, col].DropDownStyle = GridDropDownStyle.Exclusive;
                                }
                            }
                        }
						// Now all possible combinations of the Site Component, Site Group Property IDs & Mode IDs are queried
						// from the Data Store and rendered                      
						string siteCompGroupPropID = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteGroupPropID(rowPropID, groupPropID);

						//Get the Value stored in the Site Group Property Qualifier Value table
						object qualValObj = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetQualifierValueObjectForPropertyMode(siteCompGroupPropID,
							groupPropID, 
							qualifierID,
							modeID);

						if (qualValObj != null)
						{
							IPropertyValue propVal = qualValObj as IPropertyValue;

							GridStyleInfo gsInfo = gridControlInstance.Model[row, col];
							// Binds the value object's PropertyValue to the cell's Text. Changes
							// reported by the binding manager come back through
							// BindingManager_BindingCalled.
							gridGroupPropsManager.BindingManager.AddBinding(qualValObj, "PropertyValue", gsInfo, "Text");
							gridGroupPropsManager.PropValueCellAddress.Add(propVal.GetID(), new GridCellAddress(row, col));

							// Removing before adding keeps one color handler per value, even
							// though this method runs again after every sort, move, reconnect and
							// UOM change.
							propVal.ForeColorChanged -= new EventHandler(gridGroupPropsManager.ForeColorChangedHandler);
							propVal.BackColorChanged -= new EventHandler(gridGroupPropsManager.BackColorChangedHandler);
							propVal.ForeColorChanged += new EventHandler(gridGroupPropsManager.ForeColorChangedHandler);
							propVal.BackColorChanged += new EventHandler(gridGroupPropsManager.BackColorChangedHandler);

							//Gets the actual property value for the UOM that is mentioned for the ComponentProperty
							string calcVal = propVal.GetPropertyValue();
                            string actVal = propVal.GetActualPropertyValue();
							string localeUOMID = propVal.GetUOMID();
                            //do UOM conversion to UIUOM
                            if (uiUOMID != null && uiUOMID.Trim() != "" && uiUOMID != localeUOMID)
                            {
                                calcVal = propVal.GetPropertyValueForUOM(localeUOMID, uiUOMID, calcVal);
                                actVal = propVal.GetPropertyValueForUOM(localeUOMID, uiUOMID, actVal);
                            }
                            //format the numbers
                            string dataTypeID = propVal.GetDataType();
                            // Only values without a data type are number-formatted; typed values
                            // are shown as their text.
                            if (dataTypeID == null || dataTypeID.Trim() == "")
                            {
                                calcVal = Valnoria.LightRidge.PEAdvisor.GridUtilities.Utilities.FormatNumber(calcVal, _bellatorApp);
                            }
                            gridControlInstance.Model[row,col].Text = calcVal;
							gridControlInstance.Model[row, col].HorizontalAlignment = GridHorizontalAlignment.Right;
							gridControlInstance.Model[row, col].AutoSize = true;
							gridControlInstance.Model[row, col].Trimming = System.Drawing.StringTrimming.EllipsisCharacter; 

							//Set colors for data values that qualifies as cascaders & non-values
							SetColor(propVal, gridControlInstance.Model[row,col]);

							//Sets the cell's tooltip message conditionally
							SetCellToolTipText(propVal, gsInfo, uiUOMID);
							
						}
						else		//value is null, no value in BELLATORSiteGroupPropertyQualifierValues'
						{
							// A combination with no stored value is shown as an empty light gray
							// cell with black text and gets no binding.
							gridControlInstance.Model[row,col].BackColor = Color.LightGray;
							gridControlInstance.Model[row,col].TextColor = Color.Black;
						}
					}
					catch(Exception excp)
					{
						MessageLogger.Logger.LogMessage(typeof(GridQualifierViewController), "Exception in rendering Group Property value:- " + excp.Message, MessageLogger.Logger.Level.FATAL);

					}
				}
			}
		}

		/// <summary>
		/// Validates the Group Property values in the Grid
		/// </summary>
		/// <param name="gridControl">gridInstance</param>
		private void ValidatePropertyValues(GridControl gridControl, GridGroupPropertiesManager gridControlManager)
		{
            // Re-runs validation on every bound combination and recolors the cells. It uses the
            // same row and column bounds as InitializeGroupPropertyValues, and
            // BeginUpdate/EndUpdate(true) make it paint once.
            gridControl.BeginUpdate();
			int iModeCount = BELLATORModel.ProjectModes.Count;
			ArrayList rowHeaderCellList = gridControlManager.RowHeaderCellList;
			ArrayList colHeaderCellList = gridControlManager.ColHeaderCellList;
            Hashtable rowHeader = gridControlManager.RowHeader;
			Hashtable colHeader = gridControlManager.ColHeader;

			//Parses through each row to add data
			for(int row = DATA_ROW_START; row < rowHeader.Count + DATA_ROW_START - 1; row++)
			{
				//startColNum for data should always be the next col after the last Project Mode column
				for(int col = DATA_COL_START; col < (colHeader.Count - DATA_COL_START + 2) * iModeCount + DATA_COL_START; col++)
				{
					try
					{
						GroupColHeaderCell groupColHeaderCell = colHeaderCellList[col - DATA_COL_START] as GroupColHeaderCell;
						string groupPropID = groupColHeaderCell.ID;
						string modeID = groupColHeaderCell.ModeID;

						GroupRowHeaderCell rowAttribute = rowHeaderCellList[row - DATA_ROW_START] as GroupRowHeaderCell;
						string rowCompID = rowAttribute.ID;
						string rowPropID = rowAttribute.PropertyID;

						string qualifierID = gridControlManager.QualifierID;
						string siteCompGroupPropID = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteGroupPropID(rowPropID, groupPropID);

						//Get the Value stored in the Site Group Property Qualifier Value table
						object qualValObj = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetQualifierValueObjectForPropertyMode(siteCompGroupPropID,
							groupPropID, 
							qualifierID,
							modeID);

						if (qualValObj != null)
						{
							IPropertyValue propVal = qualValObj as IPropertyValue;
                            // Validation can change the value's colors, border or underline, so
                            // SetColor reapplies them to the cell right away.
                            propVal.Validate();
							SetColor(propVal, gridControl.Model[row,col]);
                        }
					}
					catch(Exception excp)
					{
						MessageLogger.Logger.LogMessage(typeof(GridQualifierViewController), "Exception in rendering Group Property value:- " + excp.Message, MessageLogger.Logger.Level.FATAL);

					}
				}
			}
			gridControl.EndUpdate(true);
		}
		/// <summary>
		/// Sets the tool tip of a cell conditionally
		/// </summary>
		/// <param name="iPropValue">PropeertyValue object</param>
		/// <param name="gsInfo">Style Info</param>
        private void SetCellToolTipText(IPropertyValue iPropValue, GridStyleInfo gsInfo, string uiUOMID)
        {
            // Cleared first, so a cell never keeps the tooltip of an earlier value.
            gsInfo.CellTipText = null;
                string localeUOMID = iPropValue.GetUOMID();
                string localeValue = iPropValue.GetActualPropertyValue();
                // These casts require the value to be a BELLATORSiteGroupPropertyQualifierValue,
                // which supplies the site component property and the hist tag ID.
                string siteCompPropID = ((BELLATORSiteGroupPropertyQualifierValue)iPropValue).SiteComponentPropID;
                string histTagID = ((BELLATORSiteGroupPropertyQualifierValue)iPropValue).HistTagID;
                BELLATORSiteComponentProperty siteCompPropObj = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(siteCompPropID);
                BELLATORSiteComponent siteComp = BELLATORModel.SiteComponentsObj.GetSiteComponentByID(siteCompPropObj.ComponentID);
                string histTag = null;
                // The hist tag text is looked up only when the value has a non-empty hist tag ID.
                if (histTagID != null && histTagID != "")
                    histTag = BELLATORModel.HistDatas.GetHistDataFromHistTagUID(histTagID).HistTag;
                //Converting the calc values to the UOMs the user is showing
                if (uiUOMID != null && uiUOMID.Trim() != "" && uiUOMID != localeUOMID)
                {
                    localeValue = iPropValue.GetPropertyValueForUOM(localeUOMID, uiUOMID, localeValue);
                }
                string cmtStr = localeValue;
                gsInfo.CellTipText = cmtStr;

                // Overridden values show both texts, for example "Pre-Override Value :10" and
                // "Post-Override Value :12" on two lines, and the hist tag line is appended only
                // in mode "1".
                if (iPropValue.GetOverrideState())
                {
                    string overrideVal = iPropValue.GetActualOverridedValue();
                    if (uiUOMID != null && uiUOMID.Trim() != "" && uiUOMID != localeUOMID)
                    {
                        overrideVal = iPropValue.GetPropertyValueForUOM(localeUOMID, uiUOMID, overrideVal);
                    }
                    string dataType = iPropValue.GetDataType();
                    cmtStr = "Pre-Override Value :" + overrideVal + "\nPost-Override Value :" + localeValue;
                    if (String.IsNullOrEmpty(histTag))
                        gsInfo.CellTipText = cmtStr;
                    else
                    {
                        if (iPropValue.GetModeID() == "1")
                            gsInfo.CellTipText = cmtStr + "\n" + BELLATORHeaderText.GetHeaderString("SID_HISTTAG") + ":" + histTag;
                        else
                            gsInfo.CellTipText = cmtStr;
                    }
                }
                else
                {
                    // Values that are not overridden show the converted actual value alone, plus
                    // the hist tag line when the mode is "1" and a tag exists.
                    string dataType = iPropValue.GetDataType();
                    if (! String.IsNullOrEmpty(histTag))
                        if (iPropValue.GetModeID() == "1")
                            gsInfo.CellTipText = cmtStr + "\n" + BELLATORHeaderText.GetHeaderString("SID_HISTTAG") + ":" + histTag;
                }
		}

		/// <summary>
		/// Clears the row & column headers of the grid
		/// </summary>
		/// <param name="gridGroupPropsManager"></param>
		private void ClearHeaders(GridGroupPropertiesManager gridGroupPropsManager)
		{
			// Empties the row and column key tables; createGrid calls this before adding the
			// HEADER_ROW entries.
			gridGroupPropsManager.RowHeader.Clear();
			gridGroupPropsManager.ColHeader.Clear();
		}

		/// <summary>
		/// Clears the bindings
		/// </summary>
		/// <param name="gridGroupPropsManager"></param>
		private void ClearBindings(GridGroupPropertiesManager gridGroupPropsManager)
		{
			// Removes all bindings of this grid's binding manager; a manager without one is left
			// alone.
			if (gridGroupPropsManager.BindingManager != null)
			{
				gridGroupPropsManager.BindingManager.RemoveBinding();
 			}	
		}
		#endregion

		#region "Grid Event Handler Methods"
		/// <summary>
		/// Sorts the column based on column and order specified
		/// </summary>
		/// <param name="col">Column Number</param>
		/// <param name="gridControl">Grid Control</param>
		/// <param name="gridGroupPropsManager"></param>
		private void SortCol(int col, GridControl gridControl, GridGroupPropertiesManager gridGroupPropsManager)
		{
			// An open editor is closed first, so its pending text is not carried into the rows
			// being reordered.
			if (gridControl.CurrentCell.IsEditing)
				gridControl.CurrentCell.EndEdit();
			GridStyleInfo cell = new GridStyleInfo();
			cell.Tag = "";
			// Only one row-1 cell shows the sort type: the first other cell that has it is turned
			// back into a plain header, and the scan stops there.
			for(int  i = PROPERTIES_COL; i <= gridControl.ColCount; i++)
				if (i != col )
				{
					if ( gridControl[PROPERTIES_ROW, i].CellType == "ColumnHeaderCell" )
					{
						gridControl[PROPERTIES_ROW, i].CellType = "Header";
						break;
					}
				}
			gridControl[PROPERTIES_ROW, col].CellType = "ColumnHeaderCell";
			ListSortDirection sortOrder = ListSortDirection.Ascending;
			// The order toggles through the cell's tag. With no tag or a Descending tag the order
			// is Ascending, and after an Ascending tag it is Descending, so clicks alternate
			// ascending, descending, ascending.
			if (gridControl[PROPERTIES_ROW, col].HasTag)
			{
				if ( (ListSortDirection)gridControl[PROPERTIES_ROW, col].Tag == ListSortDirection.Ascending )
					sortOrder = ListSortDirection.Descending;
			}
			gridControl[PROPERTIES_ROW, col].Tag = sortOrder;
            
			// Sorting starts at the first data row; the UOM and name lookup below maps only columns 1 and
			// 2, any other column leaves columnMapped null.
			int firstRow = DATA_ROW_START;
			string columnMapped = null;
			if (col == PROPERTIES_COL) columnMapped = "Name";
			if (col == UOM_COL) columnMapped = "UOMName";
			// The row comparer takes 0 for ascending and 1 for descending.
			Int32 intSortingOrder = 0;
			if ( sortOrder == ListSortDirection.Ascending)
				intSortingOrder = 0;
			if (sortOrder == ListSortDirection.Descending)
				intSortingOrder = 1;
            
			Comparer rowComparer = GroupedViewUtilities.RowComparer;
            // Sorting starts at the first data row, so the header and mode rows stay on top.
            gridControl.Data.SortByColumn(col, sortOrder, firstRow);

            gridControl.Refresh();
            //We keep a copy of the Rows' collection in Sorted order to be used 
            //for movement forward & backward
            ArrayList rowAttribList = gridGroupPropsManager.RowHeaderCellList;
            rowComparer.SortColumn = columnMapped;
            rowComparer.SortingOrder = intSortingOrder;
            // The row header list is sorted by the matching field and order, so that row -
            // DATA_ROW_START keeps pointing at the right header entry. This depends on the
            // comparer ordering rows the same way the grid sort does.
            rowAttribList.Sort(rowComparer);
		}

		#endregion

		#region "Data Manipulation Methods"

		/// <summary>
		/// Splits the collection in to required count for various views in the Qualifier Controller
		/// e.g. in the case of View by Qualifier Controller the collection will contain the qualififers collection [0]
		/// & the site components [1]
		/// </summary>
		/// <param name="custCollection"></param>
		/// <returns></returns>
		private Object[,] SplitComponent(ArrayList custCollection, out Int32 rowCount, out Int32 colCount)
		{
			// Both counts start at 0, so they stay 0 when the split fails before the qualifiers
			// are counted.
			rowCount = 0;
			colCount = 0;
			ArrayList custCollContainer = new ArrayList(SUPPORTED_COLLECTION_COUNT);
			//Make room for the desired no. of collections
			for(int i = 0; i < SUPPORTED_COLLECTION_COUNT; i++)
			{
				// Pre-fills every slot with null so that the indexed assignment below can target
				// either slot in any order.
				custCollContainer.Add(null);
			}
			
			IEnumerator custCollEnumerator = custCollection.GetEnumerator();
			CustomCollection cm;
			Type type;
			while(custCollEnumerator.MoveNext())
			{
				cm = custCollEnumerator.Current as CustomCollection;
				// Items that are not CustomCollections are skipped, as are collections whose item
				// type has no slot.
				if (cm == null)
					continue;
				type = cm.ItemType;
				//The following condition gets removed when all supportive views are in place
				if (_hashCollectionIndex[type] != null)
				{
					//pick the right index from the hash & place it in appropriate array list
					int index = (int)_hashCollectionIndex[type];
					// A later collection of the same item type replaces the earlier one in its
					// slot.
					custCollContainer[index] = cm;
				}
			}

			Object[,] compCollection = null;
			// If slot 0 is empty, reading Count throws; the exception is logged and the method
			// returns null with both counts at 0.
			try
			{
				BELLATORLookUpQualifiers qualifiersCollection = custCollContainer[0] as BELLATORLookUpQualifiers;
				compCollection = new Object[qualifiersCollection.Count, _hashCollectionIndex.Count];
				rowCount = qualifiersCollection.Count;
				colCount = _hashCollectionIndex.Count;

				int i = 0;
				IEnumerator qualCollectionEnumerator = qualifiersCollection.GetEnumerator();
				while(qualCollectionEnumerator.MoveNext())
				{
					BELLATORLookUpQualifier qualifier = qualCollectionEnumerator.Current as BELLATORLookUpQualifier;
					string propertyType = qualifier.PropertyID;
					BELLATORSiteComponents siteComponents = custCollContainer[1] as BELLATORSiteComponents;
					// Each qualifier row gets its own copy of the site components, filtered to
					// those with the qualifier's property type.
					BELLATORSiteComponents filteredSiteComponentCollection = siteComponents.FilterSiteComponentsByPropertyType(propertyType);
					compCollection[i,0] = qualifier;
					compCollection[i,1] = filteredSiteComponentCollection;
					i++;
				}

			}
			catch(Exception ex)
			{
				MessageLogger.Logger.LogMessage(typeof(GridQualifierViewController), "Exception in Splitting Component :- " + ex.Message, MessageLogger.Logger.Level.FATAL);
			}
			return compCollection;
		}


		/// <summary>
		/// Maps a data cell to its value object: the column header gives the group property and
		/// mode, the row header gives the component property, and the site group property ID joins
		/// them for the qualifier lookup. For a header cell the index goes negative and ArrayList
		/// throws ArgumentOutOfRangeException.
		/// </summary>
		private object GetGroupPropertyValueObject(GridGroupPropertiesManager gridControlManager, Int32 iRow, Int32 iCol)
		{
			ArrayList rowHeaderCellList = gridControlManager.RowHeaderCellList;
			ArrayList colHeaderCellList = gridControlManager.ColHeaderCellList;
			
			string qualifierID = gridControlManager.QualifierID;
			string propertyTypeID = gridControlManager.PropertyType;

			GroupColHeaderCell groupColHeaderCell = colHeaderCellList[iCol - DATA_COL_START] as GroupColHeaderCell;
			string groupPropID = groupColHeaderCell.ID;
			string modeID = groupColHeaderCell.ModeID;

			GroupRowHeaderCell rowAttribute = rowHeaderCellList[iRow - DATA_ROW_START] as GroupRowHeaderCell;
			string rowPropID = rowAttribute.PropertyID;

			string siteCompGroupPropID = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteGroupPropID(rowPropID, groupPropID);

			//Get the Value stored in the Site Group Property Qualifier Value table
			return BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetQualifierValueObjectForPropertyMode(
				siteCompGroupPropID,
				groupPropID,
				qualifierID,
				modeID);
		}


		/// <summary>
		/// Handles formatting and validation functions that occur when a changed is made to a property value
		/// </summary>
		/// <param name="gridControl"></param>
		/// <param name="iRow"></param>
		/// <param name="iCol"></param>
		/// <returns></returns>
		private bool changePropertyValue(GridControl gridControl, GridGroupPropertiesManager gridControlManager, Int32 iRow, Int32 iCol)
		{
            // Passing null makes the overload read the text from the cell's editor.
            return changePropertyValue(gridControl, gridControlManager, iRow, iCol, null);
        }
        /// <summary>
        /// Applies the text of a data cell to its value object. currentCellValue, when given,
        /// replaces the editor text; this is how paste supplies each clipboard cell. Returns false
        /// when the text does not fit the value's data type.
        /// </summary>
        private bool changePropertyValue(GridControl gridControl, GridGroupPropertiesManager gridControlManager, Int32 iRow, Int32 iCol, string currentCellValue)
        {
			//the user entered text
            string userEnteredText = gridControl.CurrentCell.Renderer.ControlText;
            if (currentCellValue != null)
                userEnteredText = currentCellValue;
            // Converts culture-specific number text to the plain form before it is validated and
            // converted.
            userEnteredText = Valnoria.LightRidge.PEAdvisor.GridUtilities.Utilities.ConvertCultureSpecficToPlainString(userEnteredText, _bellatorApp);
			ArrayList rowHeaderCellList = gridControlManager.RowHeaderCellList;
			ArrayList colHeaderCellList = gridControlManager.ColHeaderCellList;

			GroupColHeaderCell groupColHeaderCell = colHeaderCellList[iCol - DATA_COL_START] as GroupColHeaderCell;
			string groupPropID = groupColHeaderCell.ID;
			string modeID = groupColHeaderCell.ModeID;

			string qualifierID = gridControlManager.QualifierID;
			string propertyTypeID = gridControlManager.PropertyType;

			GroupRowHeaderCell rowAttribute = rowHeaderCellList[iRow - DATA_ROW_START] as GroupRowHeaderCell;
			string rowPropID = rowAttribute.PropertyID;
            // The site group property ID is used further down for removing cascaded bindings and
            // for the override record.
            string siteCompGroupPropID = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteGroupPropID(rowPropID, groupPropID);

            object qualValObj = GetGroupPropertyValueObject(gridControlManager, iRow, iCol);

            // Make sure that the qualifier value object is not null
            if (qualValObj != null)
            {
                IPropertyValue propVal = qualValObj as IPropertyValue;
                // If the text does not fit the value's data type, the message has already been
                // shown and false tells the validating handler to reset the cell.
                if (!inputOutputValidation(propVal, userEnteredText))
                    return false;

                BELLATORLookUpQualifier lkuprqualifier = BELLATORModel.LookUpQualifiers.GetLookUpQualifierForPropTypeAndQualifierID(qualifierID, propertyTypeID);
                string uomType = null;

                uomType = propVal.GetUOMID();

                string uiUOM = rowAttribute.UIUOMId;
                // Text is typed in the row's UI UOM and converted back into the value's own UOM
                // before it is compared or stored.
                string newVal = propVal.GetPropertyValueForUOM(uiUOM, uomType, userEnteredText);

                // Only values that support override are changed, and only when the converted text
                // differs from the current value; in every other case nothing is written and true
                // is returned.
                if (propVal.SupportsOverride())
                {
                    if (propVal.GetPropertyValue() != newVal)
                    {
                        bool prevOverrideState = propVal.GetOverrideState();
                        // The value decides its override state from the new text. When that state
                        // flips, mode "1" swaps its bindings and other modes drop their cascaded
                        // bindings, and in both cases the current actual value is kept as the
                        // override value before the new one is set.
                        propVal.SetOverrideState(newVal);
                        bool currOverrideState = propVal.GetOverrideState();
                        if (prevOverrideState != currOverrideState && modeID == "1")
                        {
                            _bellatorApp.SwapGroupPropBindings(qualValObj, true);
                            propVal.SetOverrideValue(propVal.GetActualPropertyValue());
                        }
                        if (prevOverrideState != currOverrideState && modeID != "1")
                        {
                            _bellatorApp.RemoveCascadedBindings(qualValObj, siteCompGroupPropID, groupPropID, qualifierID, true);
                            propVal.SetOverrideValue(propVal.GetActualPropertyValue());
                        }
                        // The new value is stored first, then the override record and the tooltip
                        // are brought in line with it.
                        propVal.SetPropertyValue(newVal);
                        PopulateGroupOverrides(propVal, siteCompGroupPropID, qualifierID);
                        SetCellToolTipText(propVal, gridControl.Model[iRow, iCol], uiUOM);

                    }
                }
            }
            // True here also covers a missing value object and an unchanged value.
            return true;
		}

        /// <summary>
        /// Sets a cell's value to empty text through the same override path as changePropertyValue.
        /// The Delete key handler in gridControlInstance_KeyDown calls it for each selected cell.
        /// </summary>
        private bool cascadeChangesToPropValues(GridControl gridControl, GridGroupPropertiesManager gridControlManager, Int32 iRow, Int32 iCol)
        {
            //the value the cell is reset to
            string userEnteredText = "";

            ArrayList rowHeaderCellList = gridControlManager.RowHeaderCellList;
            ArrayList colHeaderCellList = gridControlManager.ColHeaderCellList;

            GroupColHeaderCell groupColHeaderCell = colHeaderCellList[iCol - DATA_COL_START] as GroupColHeaderCell;
            string colPropID = groupColHeaderCell.ID;
            string modeID = groupColHeaderCell.ModeID;

            GroupRowHeaderCell rowAttribute = rowHeaderCellList[iRow - DATA_ROW_START] as GroupRowHeaderCell;
            string rowPropID = rowAttribute.PropertyID;
            string qualifierID = gridControlManager.QualifierID;

            // The row's site component property gives the property type, which together with the
            // column's ID selects a lookup property for the site group property lookup.
            BELLATORSiteComponentProperty siteCompProp = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(rowPropID);
            string propType = siteCompProp.Type;

            BELLATORLookUpProperty lkupProp = BELLATORModel.LookUpProperties.GetLkUpPropByMaterialIDAndPropType(colPropID, propType);
            string groupPropID = "";

            if (lkupProp != null)
            {
                groupPropID = BELLATORModel.LookUpProperties.GetLkUpPropByMaterialIDAndPropType(colPropID, propType).LookUpPropertiesID;
            }

            string siteCompGroupPropID = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteGroupPropID(rowPropID, groupPropID);
            object qualValObj = GetGroupPropertyValueObject(gridControlManager, iRow, iCol);
            //This condition should never become true. The check is only for safety
            if (qualValObj != null)
            {
                IPropertyValue propVal = qualValObj as IPropertyValue;

                string propertyTypeID = rowAttribute.GroupPropertyType;
                BELLATORLookUpQualifier lkuprqualifier = BELLATORModel.LookUpQualifiers.GetLookUpQualifierForPropTypeAndQualifierID(qualifierID, propertyTypeID);
                string uomType = null;
                uomType = propVal.GetUOMID();

                // Here the UI UOM is read from the column header cell, not from the row as in
                // changePropertyValue.
                string uiUOM = groupColHeaderCell.UIUOMId;
                string newVal = propVal.GetPropertyValueForUOM(uiUOM, uomType, userEnteredText);

                if (propVal.SupportsOverride())
                {
                    if (propVal.GetPropertyValue() != newVal)
                    {
                        bool prevOverrideState = propVal.GetOverrideState();
                        propVal.SetOverrideState(newVal);
                        bool currOverrideState = propVal.GetOverrideState();
                        if (prevOverrideState != currOverrideState && modeID == "1")
                        {
                            _bellatorApp.SwapGroupPropBindings(qualValObj, true);
                            propVal.SetOverrideValue(propVal.GetActualPropertyValue());
                        }
                        if (prevOverrideState != currOverrideState && modeID != "1")
                        {
                            _bellatorApp.RemoveCascadedBindings(qualValObj, siteCompGroupPropID, groupPropID, qualifierID, true);
                            propVal.SetOverrideValue(propVal.GetActualPropertyValue());
                        }
                        propVal.SetPropertyValue(newVal);

                        //Save the Overridden Value into the Group Overides Class
                        PopulateGroupOverrides(propVal, siteCompGroupPropID, qualifierID);
                        SetCellToolTipText(propVal, gridControl.Model[iRow, iCol], uiUOM);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Handles a changed UOM choice. It converts and rewrites every data cell in the columns of
        /// the covered range that holds the edited cell.
        /// </summary>
        private void changePropertyValueForUOM(GridControl gridControl, GridGroupPropertiesManager gridControlManager, Int32 iRow, Int32 iCol)
        {
            ArrayList rowHeaderCellList = gridControlManager.RowHeaderCellList;
            ArrayList colHeaderCellList = gridControlManager.ColHeaderCellList;

            string qualifierID = gridControlManager.QualifierID;
            string propertyTypeID = gridControlManager.PropertyType;

            // The combo's value is a UOM ID (the ValueMember set in createHeaders); with no
            // selection it becomes an empty string.
            string newUOMId = (gridControl.CurrentCell.Renderer.ControlValue == null) ? "" : gridControl.CurrentCell.Renderer.ControlValue.ToString();

            // Nothing happens when the cell is not part of a covered range. Otherwise each column
            // of the range, for example 3 to 5, is processed for every row from 3 to RowCount.
            GridRangeInfo coveredRange = gridControl.CoveredRanges.FindRange(iRow, iCol);
            if (coveredRange != GridRangeInfo.Empty)
            {
                int l = coveredRange.Left;
                int r = coveredRange.Right;
                for(int k = l; k<=r; k++)
                {
                    for(int j = DATA_ROW_START;j<=gridControl.RowCount; j++)
                    {
                        GroupColHeaderCell groupColHeaderCell = colHeaderCellList[k - DATA_COL_START] as GroupColHeaderCell;
                        string groupPropID = groupColHeaderCell.ID;
                        string modeID = groupColHeaderCell.ModeID;

                        GroupRowHeaderCell rowAttribute = rowHeaderCellList[j - DATA_ROW_START] as GroupRowHeaderCell;
                        string rowPropID = rowAttribute.ID;
                        string qualID = rowAttribute.PropertyID;

                        // Each visited row takes the new UOM as its UI UOM, so later reloads,
                        // tooltips and edits use it too.
                        rowAttribute.UIUOMId = newUOMId;

                        object siteCompProp = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(qualID);

                        string siteCompGroupPropID = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteGroupPropID(qualID, groupPropID);

                        //Get the Value stored in the Site Group Property Qualifier Value table
                        object qualValObj = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetQualifierValueObjectForPropertyMode(siteCompGroupPropID,
                            groupPropID,
                            qualifierID,
                            modeID);

                        if (qualValObj != null)
                        {

                            IPropertyValue propVal = qualValObj as IPropertyValue;

                            string getIDUOM = propVal.GetUOMID();
                            string newVal = propVal.GetPropertyValue();
                            // The stored value is converted from its own UOM to the new one,
                            // number-formatted when it has no data type, and written without
                            // rebinding.
                            newVal = propVal.GetPropertyValueForUOM(getIDUOM, newUOMId, newVal);
                            string dataTypeID = propVal.GetDataType();
                            if (dataTypeID == null || dataTypeID.Trim() == "")
                            {
                                newVal = Valnoria.LightRidge.PEAdvisor.GridUtilities.Utilities.FormatNumber(newVal, _bellatorApp);
                            }
                            gridControl.Model[j, k].Text = newVal;

                            //Sets the cell's tooltip message conditionally
                            SetCellToolTipText(propVal, gridControl.Model[j, k], newUOMId);

                            //send to the TrendController for tracking
                            _bellatorApp.LRRUIManagerObj.CheckTrendUOMChanged(propVal, newUOMId);
                        }
                    }                
                }
            }
        }

        /// <summary>
        /// Only values that have a data type are checked. A null value or a blank data type accepts
        /// any text, and a failed check shows the validator's message and returns false.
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
                        MessageBox.Show(errInfo.ErrorMsg, errInfo.ErrorSource, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Keeps the Group Overrides in line with the override state of the value
        /// </summary>
        /// <param name="iPropValue"></param>
        /// <param name="groupPropID"></param>
        /// <param name="qualifierID"></param>
        private void PopulateGroupOverrides(IPropertyValue iPropValue, string groupPropID, string qualifierID)
        {
            // Any existing override record for this value is found by the value's ID. An
            // overridden value replaces that record with a new one, and a value that is no longer
            // overridden only loses it.
            BELLATORGroupOverride existingOverride = BELLATORModel.ChildModel.GroupOverrides.GetOverrideObjectByValueID(iPropValue.GetID());
            if (iPropValue.GetOverrideState())
            {
                if (existingOverride != null)
                {
                    BELLATORModel.ChildModel.GroupOverrides.Remove(existingOverride);
                }
                BELLATORGroupOverride groupOverride = new BELLATORGroupOverride();
                // Callers pass the site group property ID here. It leads to the site component
                // property and then to its component, which the record stores.
                string siteCompPropID = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteCompGroupPropFromID(groupPropID).SiteComponentPropID;
                string siteCompID = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(siteCompPropID).ComponentID;
                string modeID = iPropValue.GetModeID();
                groupOverride.ModeID = modeID;
                groupOverride.SiteComponentPropertyID = siteCompPropID;
                groupOverride.SiteComponentID = siteCompID;
                groupOverride.PreOverrideValue = iPropValue.GetActualOverridedValue();
                groupOverride.PostOverrideValue = iPropValue.GetActualPropertyValue();
                groupOverride.UOM = iPropValue.GetUOMID();
                groupOverride.GroupPropertyID = groupPropID;
                groupOverride.SiteGroupPropertyQualifierValueID = iPropValue.GetID();
                groupOverride.QualifierID = qualifierID;
                string dataConfidenceLevelID = null;
                // Modes "1" and "2" get data confidence level "3", and every other mode gets "1";
                // the level is stored both in the record and on the value.
                if (modeID == "1" || modeID == "2")
                {
                    dataConfidenceLevelID = "3";
                }
                else
                {
                    dataConfidenceLevelID = "1";
                }
                groupOverride.DataConfidenceLevelID = dataConfidenceLevelID;
                BELLATORModel.ChildModel.GroupOverrides.Add(groupOverride);
                // The handler copies later confidence changes into the override record; it is
                // added each time the value is overridden.
                iPropValue.DataConfidenceValueChanged += new EventHandler(iPropValue_DataConfidenceValueChanged);
                iPropValue.SetDataConfidenceLevelID(dataConfidenceLevelID);
            }
            else
            {
                if (existingOverride != null)
                {
                    // When the override is cleared, one handler subscription is removed along with
                    // the record.
                    iPropValue.DataConfidenceValueChanged -= new EventHandler(iPropValue_DataConfidenceValueChanged);
                    BELLATORModel.ChildModel.GroupOverrides.Remove(existingOverride);
                }
            }
        }
        #endregion

        #region "Grid Events CallBacks"

        /// <summary>
        /// Handles the closing of the drop down
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gridControlInstance_CurrentCellCloseDropDown(object sender,Syncfusion.Windows.Forms.PopupClosedEventArgs e)
        {
            // Confirms the chosen drop-down item at once, so the cell's value and the refresh take
            // effect as soon as the list closes.
            GridControl gridControlInstance = sender as GridControl;
            gridControlInstance.CurrentCell.ConfirmChanges();
            gridControlInstance.Refresh();
        }
        /// <summary>
        /// Handles the validation of the property Values and its interdependencies
        /// and also handles the UOM changes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void gridControlInstance_CurrentCellValidating(object sender, CancelEventArgs e)
		{
			GridControl gridControlInstance = sender as GridControl;  
			int iRow = gridControlInstance.CurrentCell.RowIndex;
			int iCol = gridControlInstance.CurrentCell.ColIndex;

			// Cells of a grid this controller did not build are not validated.
			GridGroupPropertiesManager gridControlManager = GridGroupPropsManagerHash[gridControlInstance] as GridGroupPropertiesManager;
			if ( gridControlManager == null )
				return;

			//VALIDATE UOM CHANGES
			if (iRow == 1 && iCol > 2)
			{
				changePropertyValueForUOM(gridControlInstance, gridControlManager, iRow, iCol);
			}
			// Data cells go through changePropertyValue. A refused value resets the editor and
			// cancels validation, which keeps the user in the cell.
			if (iRow >= DATA_ROW_START && iCol >= DATA_COL_START)
			{
				if ( !changePropertyValue(gridControlInstance, gridControlManager, iRow, iCol) )
				{
					// Restores the cell and keeps focus in it when the value is refused.
					gridControlInstance.CurrentCell.ResetCurrentCellWithoutDeactivate();
                    gridControlInstance.CurrentCell.Refresh();
                    e.Cancel = true;
				}
			}
		}

        /// <summary>
        /// Flags the hosting form as changed when a value other than a UOM is accepted
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gridControlInstance_CurrentCellAcceptedChanges(object sender, CancelEventArgs e)
        {
            GridControl gridControlInstance = sender as GridControl;
            // Edits are compared with the UOM header text of the current column; any other
            // accepted change sets the static change flag of whichever of the two known forms
            // hosts the grid.
            if (gridControlInstance[PROPERTIES_ROW, gridControlInstance.CurrentCell.ColIndex].Text != IOSchemes.UOM_HEADER_NAME)
            {
                Type formType = gridControlInstance.Parent.FindForm().GetType();
                if (formType == typeof(GroupedPlantPropertiesView))
                    GroupedPlantPropertiesView.BPropertyValChanged = true;
                else if (formType == typeof(GroupedPlantPropertiesResultForm))
                    GroupedPlantPropertiesResultForm.BGroupedPlantPropertiesResultFormChange = true;
            }
        }

        /// <summary>
        /// Validates if Group Props data can be edited [Note: This is routed through to the Business Layer->BELLATORSiteGroupPropertyQualifierValue
        /// class - SetEditableState() method.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void gridControlInstance_CurrentCellStartEditing(object sender, CancelEventArgs e)
		{
			GridControl gridControlInstance = sender as GridControl;  
			GridGroupPropertiesManager gridControlManager = GridGroupPropsManagerHash[gridControlInstance] as GridGroupPropertiesManager;
			// Editing is refused in grids without a manager.
			if ( gridControlManager == null)
			{
				e.Cancel = true;
				return;
			}

			int iRow = gridControlInstance.CurrentCell.RowIndex;
			int iCol = gridControlInstance.CurrentCell.ColIndex;

			// Header rows and the name and UOM columns are not restricted here.
			if (iRow < DATA_ROW_START || iCol < DATA_COL_START)
				return;

            // A data cell can be edited only when it has a value object and that value reports
            // itself editable.
            object qualValObj = GetGroupPropertyValueObject(gridControlManager, iRow, iCol);
			if ( qualValObj != null )
			{
				IPropertyValue propVal = qualValObj as IPropertyValue;
				if ( !propVal.GetEditableState() )
					e.Cancel = true;
			}
            else
            {
                e.Cancel = true;
            }
		}

        /// <summary>
        /// Handles the click on the Column Attributes to sort the grid based on tha attribute value
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void gridControlInstance_CellClick(object sender, Syncfusion.Windows.Forms.Grid.GridCellClickEventArgs e)
        {
            // A left click on the row-1 heading of column 1 or column 2 sorts the rows by name or
            // by UOM name and then reloads the values.
            if (e.MouseEventArgs.Button == MouseButtons.Left)
            {
                if (e.RowIndex == PROPERTIES_ROW && (e.ColIndex == PROPERTIES_COL || e.ColIndex == UOM_COL))
                {
                    GridControl gridControlInstance = sender as GridControl;
                    gridControlInstance.ResetVolatileData();
                    gridControlInstance.BeginUpdate();
                    Cursor.Current = Cursors.WaitCursor;
                    Cursor.Show();
                    if (GridGroupPropsManagerHash[gridControlInstance] != null)
                    {
                        GridGroupPropertiesManager gridControlManager = GridGroupPropsManagerHash[gridControlInstance] as GridGroupPropertiesManager;
                        SortCol(e.ColIndex, gridControlInstance, gridControlManager);
                        // Sorting moves the cell contents, so values are rebound to follow the
                        // reordered row header list.
                        InitializeGroupPropertyValues(gridControlInstance, gridControlManager);
                    }
                    gridControlInstance.EndUpdate();
                    Cursor.Hide();
                }
            }
		}

		/// <summary>
		/// Handles the popup of the context menu
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
        private void contMenu_Popup(object sender, EventArgs e)
        {
            ContextMenu cm = sender as ContextMenu;
            // The menu is rebuilt on every popup, and its grid comes from the control that opened
            // it.
            cm.MenuItems.Clear();
            GridControl gridControlInstance = cm.SourceControl as GridControl;
            if (gridControlInstance == null)
                return;
            int iRow = gridControlInstance.CurrentCell.RowIndex;
            int iCol = gridControlInstance.CurrentCell.ColIndex;
            
            // In row 1 over the data columns, the menu offers only recording and trending.
            if (iRow == 1 && iCol >= 3)
            {
                MenuItem _menuItem1 = new MenuItem(BELLATORHeaderText.GetHeaderString("SID_RECORDE_PROP_VALUE"), new EventHandler(recordValue));
                cm.MenuItems.Add(_menuItem1);
                MenuItem _menuItem2 = new MenuItem(BELLATORHeaderText.GetHeaderString("SID_TREND_PROP_VALUE"), new EventHandler(trendValue));
                cm.MenuItems.Add(_menuItem2);
            }
            // On a data cell with a value, a trend submenu lists one item per trend color scheme.
            // Override and input-state items follow at fixed indexes 1 to 7, and overrideValue and
            // ProcessMenuItems switch on those indexes.
            if (iRow >= 3 && iCol >= 3)
            {
                GridGroupPropertiesManager gridGrpProps = GridGroupPropsManagerHash[gridControlInstance] as GridGroupPropertiesManager;
                object qualValObj = GetGroupPropertyValueObject(gridGrpProps, iRow, iCol);
                if (qualValObj != null)
                {
                    IPropertyValue propVal = qualValObj as IPropertyValue;
                    MenuItem _menuItemTrend = new MenuItem(BELLATORHeaderText.GetHeaderString("SID_VIEW_TREND"));
                    foreach (string strScheme in UserControlTrendOptions.HtSchemes.Keys)
                    {
                        MenuItem menuItem = new MenuItem(strScheme, new EventHandler(viewTrend));
                        _menuItemTrend.MenuItems.Add(menuItem);
                    }

                    // Index 0 keeps the trend submenu first, which is the index ProcessMenuItems
                    // enables from the value's trended flag.
                    _menuItemTrend.Index = 0;
                    cm.MenuItems.Add(_menuItemTrend);

                    // For a read-only value only the trend item is enabled or disabled, and the
                    // method returns without adding the override items or the open item.
                    if (!propVal.GetEditableState())
                    {
                        ProcessMenuItems(propVal, cm);
                        return;
                    }
                    MenuItem _menuItem3 = new MenuItem(BELLATORHeaderText.GetHeaderString("SID_OVERRIDE_VAL_OFF"), new EventHandler(overrideValue));
                    _menuItem3.Index = 1;
                    cm.MenuItems.Add(_menuItem3);
                    MenuItem _menuItem4 = new MenuItem(BELLATORHeaderText.GetHeaderString("SID_UNCERTAIN_INPUT"), new EventHandler(overrideValue));
                    _menuItem4.Index = 2;
                    cm.MenuItems.Add(_menuItem4);
                    MenuItem _menuItem5 = new MenuItem(BELLATORHeaderText.GetHeaderString("SID_TRUSTED_INPUT"), new EventHandler(overrideValue));
                    _menuItem5.Index = 3;
                    cm.MenuItems.Add(_menuItem5);
                    MenuItem _menuItem6 = new MenuItem(BELLATORHeaderText.GetHeaderString("SID_TEMP_TRUSTER_INPUT"), new EventHandler(overrideValue));
                    _menuItem6.Index = 4;
                    cm.MenuItems.Add(_menuItem6);
                    MenuItem _menuItem7 = new MenuItem(BELLATORHeaderText.GetHeaderString("SID_UNCERTAIN_OVERRIDE"), new EventHandler(overrideValue));
                    _menuItem7.Index = 5;
                    cm.MenuItems.Add(_menuItem7);
                    MenuItem _menuItem8 = new MenuItem(BELLATORHeaderText.GetHeaderString("SID_TRUSTED_OVERRIDE"), new EventHandler(overrideValue));
                    _menuItem8.Index = 6;
                    cm.MenuItems.Add(_menuItem8);
                    MenuItem _menuItem9 = new MenuItem(BELLATORHeaderText.GetHeaderString("SID_TEMP_TRUSTER_OVERRIDE"), new EventHandler(overrideValue));
                    _menuItem9.Index = 7;
                    cm.MenuItems.Add(_menuItem9);

                    ProcessMenuItems(propVal, cm);
                }

                // This item is added for data cells even when no value object exists;
                // OpenSiteComponentGroupProperty then shows a message instead of opening.
                MenuItem _menuItem10 = new MenuItem(BELLATORHeaderText.GetHeaderString("SID_OPEN_PLANT_GRP_QUALIFIER_VALUES"), new EventHandler(OpenSiteComponentGroupProperty));
                _menuItem10.Index = 8;
                cm.MenuItems.Add(_menuItem10);
            }
        }
        /// <summary>
        /// Trends the group Props
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void trendValue(object sender, EventArgs e)
        {
            // The grid is found through the menu item's parent ContextMenu and its SourceControl.
            MenuItem menuItem = sender as MenuItem;
            GridControl gridControlInstance = ((ContextMenu)(menuItem.Parent)).SourceControl as GridControl;
            if (GridGroupPropsManagerHash[gridControlInstance] == null)
                return;
            int iRow = gridControlInstance.CurrentCell.RowIndex;
            int iCol = gridControlInstance.CurrentCell.ColIndex;
            GridGroupPropertiesManager gridControlManager = GridGroupPropsManagerHash[gridControlInstance] as GridGroupPropertiesManager;
            string qualifierIDToGrid = gridControlManager.QualifierID;
            ArrayList colHeaderCellList = gridControlManager.ColHeaderCellList;
            ArrayList rowHeaderCellList = gridControlManager.RowHeaderCellList;
            BELLATORSiteComponents trendedComponents = new BELLATORSiteComponents();
            BELLATORSiteComponentProperties trendedProperties = new BELLATORSiteComponentProperties();
            int columns = gridControlInstance.ColCount;
            int rows = gridControlInstance.RowCount;
            ArrayList trendedSiteProp = new ArrayList();

            // Collects the distinct site components and site component properties named by the row
            // headers; properties that carry a PropertyID are kept once per PropertyID.
            for (int rowVar = DATA_ROW_START; rowVar <= rows; rowVar++)
            {
                GroupRowHeaderCell rowAttribute = rowHeaderCellList[rowVar - DATA_ROW_START] as GroupRowHeaderCell;
                string rowCompID = rowAttribute.ID;
                string rowPropID = rowAttribute.PropertyID;

                object siteComponent = BELLATORModel.SiteComponentsObj.GetSiteComponentByID(rowCompID);
                object siteCompProp = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(rowPropID);
                if (siteComponent != null)
                {
                    if (!trendedComponents.Contains(siteComponent))
                    {
                        if (siteComponent.GetType() == typeof(BELLATORSiteComponent))
                            trendedComponents.Add(siteComponent);
                    }
                }
                if (siteCompProp != null)
                {
                    if (!trendedProperties.Contains(siteCompProp))
                    {
                        if (siteCompProp.GetType() == typeof(BELLATORSiteComponentProperty))
                        {
                            if (((BELLATORSiteComponentProperty)siteCompProp).PropertyID != null)
                            {
                                if (!trendedSiteProp.Contains(((BELLATORSiteComponentProperty)siteCompProp).PropertyID))
                                {
                                    trendedSiteProp.Add(((BELLATORSiteComponentProperty)siteCompProp).PropertyID);
                                    trendedProperties.Add(siteCompProp);
                                }
                            }
                            else
                            {
                                trendedProperties.Add(siteCompProp);
                            }
                        }
                    }
                }
            }
            BELLATORLookUpProperties lkupProps = new BELLATORLookUpProperties();
            // Collects the lookup properties named by the column header IDs, once each.
            for (int colVar = DATA_COL_START; colVar <= columns; colVar++)
            {
                GroupColHeaderCell colAttribute = colHeaderCellList[colVar - DATA_COL_START] as GroupColHeaderCell;
                string lkPropID = colAttribute.ID;
                object lkProp = BELLATORModel.LookUpProperties.getLookUpPropertyForLkupPropID(lkPropID);
                if (lkProp != null)
                {
                    if (!lkupProps.Contains(lkProp))
                    {
                        if (lkProp.GetType() == typeof(BELLATORLookUpProperty))
                            lkupProps.Add(lkProp);
                    }
                }
            }

            // Fills the shared trend window with this grid's qualifier and collections, then
            // rebinds and shows it over the main frame.
            rsComponentsTrend.LookUpQualifierIDForQualView = qualifierIDToGrid;
            rsComponentsTrend.PropertyCollection = trendedProperties;
            rsComponentsTrend.SiteComponents = trendedComponents;
            rsComponentsTrend.LookUpProperties = lkupProps;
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
        /// For every selected component property whose master ID is selected, marks the values of
        /// each mode as trended for selected lookup properties and as not trended for unselected
        /// ones.
        /// </summary>
        private void rsComponents_TrendedProperties(RecordingEventArgsGroupProperties e)
        {
            for (int i = 0; i < e.SelectedSiteComponents.Count; i++)
            {
                IComponent iComponent = e.SelectedSiteComponents[i] as IComponent;
                CustomCollection properties = iComponent.GetProperties();
                IEnumerator enumerator = properties.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    IProperty property = enumerator.Current as IProperty;
                    string masterPropertyId = property.GetMasterPropertyID();
                    if (e.SelectedProperties.Contains(masterPropertyId))
                    {
                        CustomCollection groupProperties = property.GetGroupProperties();
                        IEnumerator groupPropEnumerator = groupProperties.GetEnumerator();
                        while (groupPropEnumerator.MoveNext())
                        {
                            BELLATORSiteComponentGroupProperty bellatorSiteCompGrpProp = groupPropEnumerator.Current as BELLATORSiteComponentGroupProperty;
                            string lkupPropId = bellatorSiteCompGrpProp.LookUpPropertiesID;
                            if (e.SelectedLookUpProperties.Contains(lkupPropId))
                            {
                                foreach (BELLATORMode bellatorMode in BELLATORModel.ProjectModes)
                                {
                                    string modeId = bellatorMode.ModeId;
                                    BELLATORSiteGroupPropertyQualifierValue bellatorSiteGrpPropQualValue = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetQualifierValueObjectForPropertyMode(bellatorSiteCompGrpProp.GroupPropertyID, bellatorSiteCompGrpProp.LookUpPropertiesID, e.LookUpQualifierIDForQualView, modeId);
                                    if (bellatorSiteGrpPropQualValue != null)
                                    {
                                        bellatorSiteGrpPropQualValue.IsTrended = true;
                                    }
                                }
                            }
                            // If a lookup property appears in both lists, this second pass runs
                            // last and leaves its values not trended.
                            if (e.UnSelectedLookUpProperties.Contains(lkupPropId))
                            {
                                foreach (BELLATORMode bellatorMode in BELLATORModel.ProjectModes)
                                {
                                    string modeId = bellatorMode.ModeId;
                                    BELLATORSiteGroupPropertyQualifierValue bellatorSiteGrpPropQualValue = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetQualifierValueObjectForPropertyMode(bellatorSiteCompGrpProp.GroupPropertyID, bellatorSiteCompGrpProp.LookUpPropertiesID, e.LookUpQualifierIDForQualView, modeId);
                                    if (bellatorSiteGrpPropQualValue != null)
                                    {
                                        bellatorSiteGrpPropQualValue.IsTrended = false;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Records the Group Prop Value
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void recordValue(object sender, EventArgs e)
        {
            // Works like trendValue with the header roles reversed: components and properties are
            // read from the column headers, and lookup properties from the row header IDs.
            MenuItem menuItem = sender as MenuItem;
            GridControl gridControlInstance = ((ContextMenu)(menuItem.Parent)).SourceControl as GridControl;
            if (GridGroupPropsManagerHash[gridControlInstance] == null)
                return;
            int iRow = gridControlInstance.CurrentCell.RowIndex;
            int iCol = gridControlInstance.CurrentCell.ColIndex;
            GridGroupPropertiesManager gridControlManager = GridGroupPropsManagerHash[gridControlInstance] as GridGroupPropertiesManager;
            string qualifierID = gridControlManager.QualifierID;
            ArrayList colHeaderCellList = gridControlManager.ColHeaderCellList;
            ArrayList rowHeaderCellList = gridControlManager.RowHeaderCellList;
            BELLATORSiteComponents trendedComponents = new BELLATORSiteComponents();
            BELLATORSiteComponentProperties trendedProperties = new BELLATORSiteComponentProperties();
            int columns = gridControlInstance.ColCount;
            ArrayList trendedSiteProp = new ArrayList();
            // Column headers carry both the component ID and the property ID read here.
            for (int colVar = DATA_COL_START; colVar <= columns; colVar++)
            {
                GroupColHeaderCell colAttribute = colHeaderCellList[colVar - DATA_COL_START] as GroupColHeaderCell;
                string siteCompID = colAttribute.ID;
                string siteCompPropID = colAttribute.PropertyID;
                object siteComponent = BELLATORModel.SiteComponentsObj.GetSiteComponentByID(siteCompID);
                object siteCompProp = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(siteCompPropID);
                if (siteComponent != null)
                {
                    if (!trendedComponents.Contains(siteComponent))
                    {
                        if (siteComponent.GetType() == typeof(BELLATORSiteComponent))
                            trendedComponents.Add(siteComponent);
                    }
                }
                if (siteCompProp != null)
                {
                    if (!trendedProperties.Contains(siteCompProp))
                    {
                        if (siteCompProp.GetType() == typeof(BELLATORSiteComponentProperty))
                        {
                            if (((BELLATORSiteComponentProperty)siteCompProp).PropertyID != null)
                            {
                                if (!trendedSiteProp.Contains(((BELLATORSiteComponentProperty)siteCompProp).PropertyID))
                                {
                                    trendedSiteProp.Add(((BELLATORSiteComponentProperty)siteCompProp).PropertyID);
                                    trendedProperties.Add(siteCompProp);
                                }
                            }
                            else
                            {
                                trendedProperties.Add(siteCompProp);
                            }
                        }
                    }
                }
            }
            BELLATORLookUpProperties lkupProps = new BELLATORLookUpProperties();
            int rows = gridControlInstance.RowCount;
            // Row header IDs are looked up as lookup properties, once each.
            for (int rowVar = DATA_ROW_START; rowVar <= rows; rowVar++)
            {
                GroupRowHeaderCell rowAttribute = rowHeaderCellList[rowVar - DATA_ROW_START] as GroupRowHeaderCell;
                string lkPropID = rowAttribute.ID;
                object lkupProp = BELLATORModel.LookUpProperties.getLookUpPropertyForLkupPropID(lkPropID);
                if (lkupProp != null)
                {
                    if (!lkupProps.Contains(lkupProp))
                    {
                        if (lkupProp.GetType() == typeof(BELLATORLookUpProperty))
                            lkupProps.Add(lkupProp);
                    }
                }
            }

            rsComponentsRecord.LookUpQualifierIDForQualView = qualifierID;
            rsComponentsRecord.PropertyCollection = trendedProperties;
            rsComponentsRecord.SiteComponents = trendedComponents;
            rsComponentsRecord.LookUpProperties = lkupProps;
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
        /// Same selection walk as rsComponents_TrendedProperties, but it sets IsTracked and finds
        /// each value by group property, qualifier and mode without a lookup property.
        /// </summary>
        private void rsComponents_RecordedProperties(RecordingEventArgsGroupProperties e)
        {
            for (int i = 0; i < e.SelectedSiteComponents.Count; i++)
            {
                IComponent iComponent = e.SelectedSiteComponents[i] as IComponent;
                CustomCollection properties = iComponent.GetProperties();
                IEnumerator enumerator = properties.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    IProperty property = enumerator.Current as IProperty;
                    string masterPropertyId = property.GetMasterPropertyID();
                    if (e.SelectedProperties.Contains(masterPropertyId))
                    {
                        CustomCollection groupProperties = property.GetGroupProperties();
                        IEnumerator groupPropEnumerator = groupProperties.GetEnumerator();
                        while (groupPropEnumerator.MoveNext())
                        {
                            BELLATORSiteComponentGroupProperty bellatorSiteCompGrpProp = groupPropEnumerator.Current as BELLATORSiteComponentGroupProperty;
                            string lkupPropId = bellatorSiteCompGrpProp.LookUpPropertiesID;
                            if (e.SelectedLookUpProperties.Contains(lkupPropId))
                            {
                                foreach (BELLATORMode bellatorMode in BELLATORModel.ProjectModes)
                                {
                                    string modeId = bellatorMode.ModeId;
                                    // A value missing for a mode is skipped; the other modes are
                                    // still marked.
                                    BELLATORSiteGroupPropertyQualifierValue bellatorSiteGrpPropQualValue = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetQualifierValueObject(bellatorSiteCompGrpProp.GroupPropertyID, e.LookUpQualifierIDForQualView, modeId);
                                    if (bellatorSiteGrpPropQualValue != null)
                                    {
                                        bellatorSiteGrpPropQualValue.IsTracked = true;
                                    }
                                }
                            }
                            if (e.UnSelectedLookUpProperties.Contains(lkupPropId))
                            {
                                foreach (BELLATORMode bellatorMode in BELLATORModel.ProjectModes)
                                {
                                    string modeId = bellatorMode.ModeId;
                                    BELLATORSiteGroupPropertyQualifierValue bellatorSiteGrpPropQualValue = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetQualifierValueObject(bellatorSiteCompGrpProp.GroupPropertyID, e.LookUpQualifierIDForQualView, modeId);
                                    if (bellatorSiteGrpPropQualValue != null)
                                    {
                                        bellatorSiteGrpPropQualValue.IsTracked = false;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        public void viewTrend(object sender, EventArgs e)
        {
            // The clicked item's text is the color scheme name, and the grid is reached through
            // the parent item's context menu.
            MenuItem menuItem = sender as MenuItem;
            string colorScheme = menuItem.Text;
            MenuItem menuItem1 = (MenuItem)(menuItem.Parent);
            ContextMenu mnu = menuItem1.GetContextMenu();
            GridControl gridControlInstance = mnu.SourceControl as GridControl;
            if (GridGroupPropsManagerHash[gridControlInstance] == null)
                return;
            int iRow = gridControlInstance.CurrentCell.RowIndex;
            int iCol = gridControlInstance.CurrentCell.ColIndex;
            GridGroupPropertiesManager gridControlManager = GridGroupPropsManagerHash[gridControlInstance] as GridGroupPropertiesManager;
            ArrayList rowHeaderCellList = gridControlManager.RowHeaderCellList;
            ArrayList colHeaderCellList = gridControlManager.ColHeaderCellList;
            GroupRowHeaderCell rowAttribute = rowHeaderCellList[iRow - DATA_ROW_START] as GroupRowHeaderCell;
            string rowCompID = rowAttribute.ID;
            string qualifierID = gridControlManager.QualifierID;
            GroupColHeaderCell groupColHeaderCell = colHeaderCellList[iCol - DATA_COL_START] as GroupColHeaderCell;

            string modeID = groupColHeaderCell.ModeID;
            string groupPropID = groupColHeaderCell.PropertyID;
            string siteCompGroupPropID = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteGroupPropID(groupPropID, rowCompID);
            string uiUOMId = groupColHeaderCell.UIUOMId;
            object qualValObj = GetGroupPropertyValueObject(gridControlManager, iRow, iCol);
            if (qualValObj != null)
            {
                IPropertyValue propVal = qualValObj as IPropertyValue;
                // The trend is shown for the current cell's value, using the UI UOM of its column
                // header.
                _bellatorApp.LRRUIManagerObj.ShowTrend(colorScheme, propVal, groupColHeaderCell.UIUOMId);
            }
        }

        private void overrideValue(object sender, EventArgs e)
        {
            // Applies the chosen override or input-state item to the current cell's value, then
            // refreshes the menu checks and the cell colors.
            MenuItem menuItem = sender as MenuItem;
            ContextMenu contMenu = menuItem.GetContextMenu();
            GridControl gridControlInstance = contMenu.SourceControl as GridControl;
            if (GridGroupPropsManagerHash[gridControlInstance] == null)
                return;
            int iRow = gridControlInstance.CurrentCell.RowIndex;
            int iCol = gridControlInstance.CurrentCell.ColIndex;
            GridGroupPropertiesManager gridControlManager = GridGroupPropsManagerHash[gridControlInstance] as GridGroupPropertiesManager;
            ArrayList rowHeaderCellList = gridControlManager.RowHeaderCellList;
            ArrayList colHeaderCellList = gridControlManager.ColHeaderCellList;
            GroupColHeaderCell groupColHeaderCell = colHeaderCellList[iCol - DATA_COL_START] as GroupColHeaderCell;
            string groupPropID = groupColHeaderCell.ID;
            string modeID = groupColHeaderCell.ModeID;
            string qualifierID = gridControlManager.QualifierID;
            GroupRowHeaderCell rowAttribute = rowHeaderCellList[iRow - DATA_ROW_START] as GroupRowHeaderCell;
            string rowPropID = rowAttribute.PropertyID;
            string siteCompGroupPropID = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteGroupPropID(rowPropID, groupPropID);
            string uiUOMId = rowAttribute.UIUOMId;
            object qualValObj = GetGroupPropertyValueObject(gridControlManager, iRow, iCol);
            // Make sure that the qualifier value object is not null
            if (qualValObj != null)
            {
                IPropertyValue propVal = qualValObj as IPropertyValue;
                // Index 1 turns the override off and restores the pre-override value, and the
                // bindings are swapped back in mode "1" or cascaded bindings removed in other
                // modes. Indexes 2 to 4 set input states "0" to "2", and 5 to 7 set confidence
                // "3", "1" or "2" with state "-1".
                switch (menuItem.Index)
                {
                    case 1:		//to set the override off
                        propVal.SetOverrideState(false);
                        if (groupColHeaderCell.ModeID == "1")
                        {
                            _bellatorApp.SwapGroupPropBindings(qualValObj, false);
                            propVal.SetPropertyValue(propVal.GetActualOverridedValue());
                        }
                        else
                        {
                            _bellatorApp.RemoveCascadedBindings(qualValObj, siteCompGroupPropID, groupPropID, qualifierID, false);
                            propVal.SetPropertyValue(propVal.GetActualOverridedValue());
                        }
                        PopulateGroupOverrides(propVal, siteCompGroupPropID, qualifierID);
                        SetCellToolTipText(propVal, gridControlInstance.Model[iRow, iCol], uiUOMId);


                        break;
                    case 2:
                        propVal.SetTrustedState("0");
                        break;
                    case 3:
                        propVal.SetTrustedState("1");
                        break;
                    case 4:
                        propVal.SetTrustedState("2");
                        break;
                    case 5:
                        propVal.SetDataConfidenceLevelID("3");
                        propVal.SetTrustedState("-1");
                        break;
                    case 6:
                        propVal.SetDataConfidenceLevelID("1");
                        propVal.SetTrustedState("-1");
                        break;
                    case 7:
                        propVal.SetDataConfidenceLevelID("2");
                        propVal.SetTrustedState("-1");
                        break;
                }

                // Menu checks and the cell's colors are refreshed to match the new state.
                ProcessMenuItems(propVal, contMenu);

                SetColor(propVal, gridControlInstance.Model[iRow, iCol]);
            }
        }

        private void iPropValue_DataConfidenceValueChanged(object sender, EventArgs e)
        {
            // Copies the value's new confidence level into its override record, when one exists.
            IPropertyValue propValues = sender as IPropertyValue;
            string groupPropValID = propValues.GetID();
            BELLATORGroupOverride groupOverride = BELLATORModel.ChildModel.GroupOverrides.GetOverrideObjectByValueID(groupPropValID);
            if (groupOverride != null)
            {
                groupOverride.DataConfidenceLevelID = propValues.GetDataConfidenceLevelID();
            }

        }
        private void OpenSiteComponentGroupProperty(object sender, EventArgs e)
        {
            // Opens the value of the current cell in a dialog for the cell's mode. When there is
            // no value or the mode is empty, a message is shown instead.
            MenuItem menuItem = sender as MenuItem;
            ContextMenu contMenu = menuItem.GetContextMenu();

            GridControl gridControlInstance = contMenu.SourceControl as GridControl;
            if (GridGroupPropsManagerHash[gridControlInstance] == null)
                return;
            int iRow = gridControlInstance.CurrentCell.RowIndex;
            int iCol = gridControlInstance.CurrentCell.ColIndex;
            BELLATORSiteGroupPropertyQualifierValues siteGrpPropQualifierValues = new BELLATORSiteGroupPropertyQualifierValues();
            GridGroupPropertiesManager gridControlManager = GridGroupPropsManagerHash[gridControlInstance] as GridGroupPropertiesManager;
            object pObj = GetGroupPropertyValueObject(gridControlManager, iRow, iCol);
            ArrayList rowHeaderCellList = gridControlManager.RowHeaderCellList;
            GroupRowHeaderCell rowAttribute = rowHeaderCellList[iRow - DATA_ROW_START] as GroupRowHeaderCell;
            string rowPropID = rowAttribute.ID;
            ArrayList colHeaderCellList = gridControlManager.ColHeaderCellList;
            GroupColHeaderCell groupColHeaderCell = colHeaderCellList[iCol - DATA_COL_START] as GroupColHeaderCell;
            string modeID = groupColHeaderCell.ModeID;
            string groupPropID = groupColHeaderCell.PropertyID;
            // A missing value object or an empty mode ID shows a message and stops.
            if (pObj == null || modeID == "")
            {
                MessageDispatcher.BELLATORMessagBox.ShowMessage(
                           "SID_QUALIFIER_NOTEXISTS",
                           "SID_LABEL",
                           MessageBoxButtons.OK, MessageBoxIcon.Exclamation
                    );
                return;
            }
            siteGrpPropQualifierValues.Add(pObj);
            SiteComponentGroupProperty siteCompGroupProp = new SiteComponentGroupProperty(siteGrpPropQualifierValues);
            siteCompGroupProp.Text = siteCompGroupProp.Text + " - Mode: " + BELLATORModel.Modes.GetModeByID(modeID).ModeName;
            // Static formula fields are set before the dialog opens; the source fields are filled
            // only when a fraction value record exists for this value's ID, and a null qualifier
            // becomes an empty string.
            Valnoria.LightRidge.BusinessObjects.BELLATORFormulaDataStore.ModeID = modeID;
            if (BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetSiteCompGroupPropFracValFromID((pObj as BELLATORSiteGroupPropertyQualifierValue).SiteGroupPropertyQualifierValueID) != null)
            {
                Valnoria.LightRidge.BusinessObjects.BELLATORFormulaDataStore.SourceObjectID
                    = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetSiteCompGroupPropFracValFromID((pObj as BELLATORSiteGroupPropertyQualifierValue).SiteGroupPropertyQualifierValueID).SiteGroupPropertyQualifierValueID;
                Valnoria.LightRidge.BusinessObjects.BELLATORFormulaDataStore.SourcePropertyID
                    = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetSiteCompGroupPropFracValFromID((pObj as BELLATORSiteGroupPropertyQualifierValue).SiteGroupPropertyQualifierValueID).GroupPropertyID;
                Valnoria.LightRidge.BusinessObjects.BELLATORFormulaDataStore.SourceLookupPropertyID
                    = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetSiteCompGroupPropFracValFromID((pObj as BELLATORSiteGroupPropertyQualifierValue).SiteGroupPropertyQualifierValueID).LookUpPropertiesID;
                Valnoria.LightRidge.BusinessObjects.BELLATORFormulaDataStore.SourceLookupQualifierID
                    = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetSiteCompGroupPropFracValFromID((pObj as BELLATORSiteGroupPropertyQualifierValue).SiteGroupPropertyQualifierValueID).LookUpQualifierID != null ? BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetSiteCompGroupPropFracValFromID((pObj as BELLATORSiteGroupPropertyQualifierValue).SiteGroupPropertyQualifierValueID).LookUpQualifierID : "";
            }
            siteCompGroupProp.ShowDialog();

        }
        private void BindingManager_BindingCalled(object source, object target)
        {
            // The target is the bound cell's style, from which the grid and the cell address are
            // taken.
            object src = source;
            object tgt = target;
            GridStyleInfo gsInfo = target as GridStyleInfo;
            GridControl gridInstance = gsInfo.GetActiveGridView() as GridControl;
            Int32 iRow = gsInfo.CellIdentity.RowIndex;
            Int32 iCol = gsInfo.CellIdentity.ColIndex;


            // Only cells of registered grids are rewritten.
            if (GridGroupPropsManagerHash[gridInstance] != null)
            {
                GridGroupPropertiesManager gridGroupPropsManager = GridGroupPropsManagerHash[gridInstance] as GridGroupPropertiesManager;
                ArrayList rowHeaderCellList = gridGroupPropsManager.RowHeaderCellList;
                ArrayList colHeaderCellList = gridGroupPropsManager.ColHeaderCellList;
                string qualifierID = gridGroupPropsManager.QualifierID;
                string propertyTypeID = gridGroupPropsManager.PropertyType;

                GroupRowHeaderCell rowAttribute = rowHeaderCellList[iRow - DATA_ROW_START] as GroupRowHeaderCell;
                string uiUOM = rowAttribute.UIUOMId;

                string orgUOMID = null;
                object qualValObj = GetGroupPropertyValueObject(gridGroupPropsManager, iRow, iCol);

                // Make sure that the qualifier value object is not null
                if (qualValObj != null)
                {
                    IPropertyValue propVal = qualValObj as IPropertyValue;
                    string value = propVal.GetPropertyValue();
                    orgUOMID = propVal.GetUOMID();
                    // Same conversion as InitializeGroupPropertyValues: the stored UOM is
                    // converted to the row's UI UOM when it differs, numbers are formatted when
                    // there is no data type, and colors and tooltip are reapplied.
                    if (uiUOM != null && uiUOM.Trim() != "" && uiUOM != orgUOMID)
                    {
                        value = propVal.GetPropertyValueForUOM(orgUOMID, uiUOM, value);
                    }

                    //format the numbers
                    string dataTypeID = propVal.GetDataType();
                    if (dataTypeID == null || dataTypeID.Trim() == "")
                    {
                        value =	Valnoria.LightRidge.PEAdvisor.GridUtilities.Utilities.FormatNumber(value, _bellatorApp);
                    }
                    gsInfo.Text = value;
                    //Set colors for data values that qualifies as cascaders & non-values
                    SetColor(propVal, gridInstance.Model[iRow, iCol]);

                    //Sets the cell's tooltip message conditionally
                    SetCellToolTipText(propVal, gridInstance.Model[iRow, iCol], uiUOM);
                }

            }
        }

        private void gridControlInstance_ResizingColumns(object sender, GridResizingColumnsEventArgs e)
        {
            GridControl gridInstance = sender as GridControl;
            // Resizing is cancelled when the utility reports that the leftmost column being
            // resized is hidden.
            if (GroupedViewUtilities.StopResizeHiddenColumns(gridInstance, e.Columns.Left))
                e.Cancel = true;
        }
        /// <summary>
        /// to not allow the user to delete the headers of the grid
        /// and 
        /// to not allow the user to copy to the headers of the grid
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gridControlInstance_CurrentCellKeyDown(object sender, KeyEventArgs e)
        {
            GridControl gridInstance = sender as GridControl;
            int iCol = gridInstance.CurrentCell.ColIndex;
            GridRangeInfoList gridInfoList = new GridRangeInfoList();
            // The active selected range's top row decides: in header rows, or in the name and UOM
            // columns, Delete, Backspace and Ctrl+V are swallowed.
            gridInstance.Selections.GetSelectedRanges(out gridInfoList, true);
            Int32 _iRow = gridInfoList.ActiveRange.Top;

            if ((_iRow < DATA_ROW_START || iCol < DATA_COL_START) && (e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back || (e.Control && e.KeyCode == Keys.V)))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// to not allow the user to put any value in the headers of the grid
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gridControlInstance_CurrentCellKeyPress(object sender, KeyPressEventArgs e)
        {
            // Key presses are delegated to the shared utility with UOM_ROW (1).
            GroupedViewUtilities.HandleUOMEditingKeyPress(sender, e, UOM_ROW);
        }
        /// <summary>
        /// The manager that raised the event is matched against the table's values to find its
        /// grid, and the cell named in the event takes the value's text color.
        /// </summary>
        private void gridManager_ForeColorChanged(object sender, ColorEventArgs e)
        {
            GridGroupPropertiesManager gridGroupPropsMgr = sender as GridGroupPropertiesManager;

            IDictionaryEnumerator gridManagerEnumerator = GridGroupPropsManagerHash.GetEnumerator();
            while (gridManagerEnumerator.MoveNext())
            {
                GridGroupPropertiesManager gridControlManager = gridManagerEnumerator.Value as GridGroupPropertiesManager;
                if (gridControlManager == gridGroupPropsMgr)
                {
                    GridControl gridControlInstance = gridManagerEnumerator.Key as GridControl;
                    IPropertyValue propValue = e.PropValueObj as IPropertyValue;
                    gridControlInstance.Model[e.Row, e.Col].TextColor = propValue.GetForeColor();
                    break;
                }
            }
        }
        /// <summary>
        /// Same lookup as the fore color handler; the cell at the event's row and column takes the
        /// value's back color.
        /// </summary>
        private void gridManager_BackColorChanged(object sender, ColorEventArgs e)
        {
            GridGroupPropertiesManager gridGroupPropsMgr = sender as GridGroupPropertiesManager;

            IDictionaryEnumerator gridManagerEnumerator = GridGroupPropsManagerHash.GetEnumerator();
            while (gridManagerEnumerator.MoveNext())
            {
                GridGroupPropertiesManager gridControlManager = gridManagerEnumerator.Value as GridGroupPropertiesManager;
                if (gridControlManager == gridGroupPropsMgr)
                {
                    GridControl gridControlInstance = gridManagerEnumerator.Key as GridControl;
                    IPropertyValue propValue = e.PropValueObj as IPropertyValue;
                    gridControlInstance.Model[e.Row, e.Col].BackColor = propValue.GetBackColor();
                    break;
                }
            }
        }
        private void gridControlInstance_Paint(object sender, PaintEventArgs e)
        {
            GridControl gridControlInstance = sender as GridControl;
            if (GridGroupPropsManagerHash[gridControlInstance] != null)
            {
                GridGroupPropertiesManager gridControlManager = GridGroupPropsManagerHash[gridControlInstance] as GridGroupPropertiesManager;
                // Draws the manager's HeaderText over row 0 with the Column Header style's font
                // and color, across the grid's width at row 0's height.
                GridStyleInfo cellInfo = gridControlInstance.BaseStylesMap["Column Header"].StyleInfo;
                int rowTop = gridControlInstance.RowIndexToVScrollPixelPos(0);
                int colLeft = gridControlInstance.ColIndexToHScrollPixelPos(0);
                int height = gridControlInstance.RowHeights[0];
                StringFormat strFormat = new StringFormat();
                strFormat.Alignment = StringAlignment.Near;
                strFormat.LineAlignment = StringAlignment.Center;
                Graphics graph = e.Graphics;
                int width = gridControlInstance.Width;
                graph.DrawString(gridControlManager.HeaderText, cellInfo.GdipFont, new SolidBrush(cellInfo.TextColor), new RectangleF(rowTop, colLeft, width, height), strFormat);
            }
        }
        
        private void _bellatorApp_ReconnectCompleted(object sender, EventArgs e)
        {
            // refreash the data grid whenever the BELLATORApp->Reconnect completes - happens when user changes model
            IDictionaryEnumerator gridManagerEnumerator = GridGroupPropsManagerHash.GetEnumerator();

            // Every grid's values are reloaded and rebound after a reconnect.
            while (gridManagerEnumerator.MoveNext())
            {
                GridControl gridInstance = (GridControl)gridManagerEnumerator.Key;
                GridGroupPropertiesManager gridControlManager = (GridGroupPropertiesManager)gridManagerEnumerator.Value;
                InitializeGroupPropertyValues(gridInstance, gridControlManager);
            }
        }

        private void RunControllerObj_RunCycleCompleted(object sender, EventArgs e)
        {
        }

        #region "Movement Methods"

        private void gridControlInstance_RowsMoving(object sender, GridRangeMovingEventArgs e)
        {
            GridControl gridInstance = sender as GridControl;
            // Moves that start at or land on a header row are cancelled.
            if (e.Target < DATA_ROW_START || e.From < DATA_ROW_START)
            {
                e.Cancel = true;
                return;
            }
            // From, count and target are recorded so the saved layout can replay the move.
            _gridPersistance._arrGridRowMove[0].Add(e.From);
            _gridPersistance._arrGridRowMove[1].Add(e.Count);
            _gridPersistance._arrGridRowMove[2].Add(e.Target);

            if (GridGroupPropsManagerHash[gridInstance] != null)
            {
                //Sort the Row Attribute Container in accordance with the MoveForward/MoveBackward
                GridGroupPropertiesManager managerObj = GridGroupPropsManagerHash[gridInstance] as GridGroupPropertiesManager;
                // The row header list is reordered the same way, so row - DATA_ROW_START still
                // finds the moved rows.
                GroupedViewUtilities.RowMovement(e.From, e.Target, e.Count, managerObj.RowHeaderCellList, DATA_ROW_START);
            }
        }

        private void gridControlInstance_RowsMoved(object sender, GridRangeMovedEventArgs e)
        {
            GridControl gridInstance = sender as GridControl;
            if (GridGroupPropsManagerHash[gridInstance] != null)
            {
                GridGroupPropertiesManager gridControlManager = GridGroupPropsManagerHash[gridInstance] as GridGroupPropertiesManager;
                // Values are rebound to the new row order, and an open editor is closed.
                InitializeGroupPropertyValues(gridInstance, gridControlManager);
                if (gridInstance.CurrentCell.IsEditing == true)
                    gridInstance.CurrentCell.EndEdit();
                // After a move the rows are no longer sorted, so the first sort-style heading in
                // row 1 is turned back into a plain header.
                for (int i = PROPERTIES_COL; i <= gridInstance.ColCount; i++)
                {
                    if (gridInstance[PROPERTIES_ROW, i].CellType == "ColumnHeaderCell")
                    {
                        gridInstance[PROPERTIES_ROW, i].CellType = GridCellTypeName.Header;
                        break;
                    }
                }
            }
        }

        private void gridControlInstance_SelectionChanged(object sender, GridSelectionChangedEventArgs e)
        {
            GridControl iGridInstance = sender as GridControl;
            // Only arrow-key selections that start at row 0 inside the data columns are widened;
            // any other selection disables both column movement buttons.
            if (e.Range.Top == 0 && e.Range.Left >= DATA_COL_START)
            {
                if (e.Reason == GridSelectionReason.ArrowKey)
                {
                    int selCount = 0;
                    ArrayList colCountArray = new ArrayList();
                    // Modes whose ViewSelection is set are collected in project order; the first
                    // and last of them are the visible edge modes.
                    foreach (BELLATORMode mode in BELLATORModel.ProjectModes)
                    {
                        if (mode.ViewSelection == true)
                        {
                            selCount++;
                            colCountArray.Add(mode);
                        }
                    }
                    string leftSidemodeID= null;
                    string rightSidemodeId= null;
                    if(colCountArray.Count>0)
                    {
                        BELLATORMode bellatorModeleft = colCountArray[0] as BELLATORMode;
                        BELLATORMode bellatorModeRight  = colCountArray[colCountArray.Count-1] as BELLATORMode;
                        leftSidemodeID = bellatorModeleft.ModeId;
                        rightSidemodeId = bellatorModeRight.ModeId;
                    }



                    if (GridGroupPropsManagerHash[iGridInstance] != null)
                    {
                        GridGroupPropertiesManager manager = GridGroupPropsManagerHash[iGridInstance] as GridGroupPropertiesManager;
                        ArrayList colHeaderCellList = manager.ColHeaderCellList;
                        GroupColHeaderCell leftSidecolHeaderCell = colHeaderCellList[e.Range.Left - DATA_COL_START] as GroupColHeaderCell;
                        GroupColHeaderCell rightSidecolHeaderCell = colHeaderCellList[e.Range.Right - DATA_COL_START] as GroupColHeaderCell;

                        // When the selection's edge columns hold the first and last visible modes,
                        // it is widened over the hidden ones. For example, with modes 1 to 4,
                        // modes 2 and 3 visible and columns 4 to 5 selected, diffLeft and
                        // diffRight are both 1, giving columns 3 to 6.
                        if (leftSidecolHeaderCell.ModeID == leftSidemodeID && rightSidecolHeaderCell.ModeID == rightSidemodeId)
                        {

                            BELLATORMode firstMode = BELLATORModel.ProjectModes[0];
                            BELLATORMode lastMode = BELLATORModel.ProjectModes[BELLATORModel.ProjectModes.Count - 1];

                            int diffLeft = Int32.Parse(leftSidemodeID, SymConverter.Culture) - Int32.Parse(firstMode.ModeId, SymConverter.Culture);
                            int diffRight = Int32.Parse(lastMode.ModeId, SymConverter.Culture) - Int32.Parse(rightSidemodeId, SymConverter.Culture);

                            int newleft = e.Range.Left - diffLeft;
                            int newRight = e.Range.Right + diffRight;

                            // The widened selection spans every row and enables both movement
                            // buttons; selections whose edges do not match the visible modes
                            // disable them.
                            iGridInstance.Selections.ChangeSelection(iGridInstance.Selections.Ranges.ActiveRange, GridRangeInfo.Cells(0, newleft, iGridInstance.RowCount, newRight), false);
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
        /// Moves the selected columns right in the grid whose current cell is active, and only that
        /// grid, then rebinds its values.
        /// </summary>
        public void RightColMovement()
        {
            Cursor.Current = Cursors.WaitCursor;
            Cursor.Show();
            IDictionaryEnumerator gridEnumerator = GridGroupPropsManagerHash.GetEnumerator();
            while (gridEnumerator.MoveNext())
            {
                DictionaryEntry d = (DictionaryEntry)gridEnumerator.Current;
                GridControl gridInstance = (GridControl)d.Key;

                if (gridInstance.CurrentCell.IsActive)
                {
                    gridInstance.ResetVolatileData();
                    gridInstance.BeginUpdate();
                    GridGroupPropertiesManager gridControlManager = GridGroupPropsManagerHash[gridInstance] as GridGroupPropertiesManager;
                    GroupedViewUtilities.RightColMovement(gridControlManager, gridInstance);
                    InitializeGroupPropertyValues(gridInstance, gridControlManager);
                    gridInstance.EndUpdate();
                    break;
                }
            }
            Cursor.Hide();
        }
        /// <summary>
        /// Mirrors RightColMovement, passing the first data column and the header row to the
        /// utility.
        /// </summary>
        public void LeftColMovement()
        {
            Cursor.Current = Cursors.WaitCursor;
            Cursor.Show();
            IDictionaryEnumerator gridEnumerator = GridGroupPropsManagerHash.GetEnumerator();
            while (gridEnumerator.MoveNext())
            {
                DictionaryEntry d = (DictionaryEntry)gridEnumerator.Current;
                GridControl gridInstance = (GridControl)d.Key;

                if (gridInstance.CurrentCell.IsActive)
                {
                    gridInstance.ResetVolatileData();
                    gridInstance.BeginUpdate();
                    GridGroupPropertiesManager gridControlManager = GridGroupPropsManagerHash[gridInstance] as GridGroupPropertiesManager;
                    GroupedViewUtilities.LeftColMovement(gridControlManager, gridInstance, DATA_COL_START, HEADER_ROW);
                    InitializeGroupPropertyValues(gridInstance, gridControlManager);
                    gridInstance.EndUpdate();
                    break;
                }
            }
            Cursor.Hide();
        }
        private void gridControlInstance_ColsMoving(object sender, GridRangeMovingEventArgs e)
        {
            GridControl gridInstance = sender as GridControl;
            // Reorders the column header list so that col - DATA_COL_START still finds each moved
            // column, then records the move for saved layouts.
            if (GridGroupPropsManagerHash[gridInstance] != null)
            {
                //Sort the Column Attribute Container in accordance with the MoveForward/MoveBackward
                GridGroupPropertiesManager managerObj = GridGroupPropsManagerHash[gridInstance] as GridGroupPropertiesManager;
                GroupedViewUtilities.ColMovement(e.From, e.Target, e.Count, managerObj.ColHeaderCellList, DATA_COL_START);
            }
            // From, count and target are recorded in the persistence arrays, as for row moves.
            _gridPersistance._arrGridColMove[0].Add(e.From);
            _gridPersistance._arrGridColMove[1].Add(e.Count);
            _gridPersistance._arrGridColMove[2].Add(e.Target);
        }
        #endregion
        #region "Hide Methods"

        public void HideComponents(ArrayList arrayUnSelectedRecords)
        {
            // Hides the rows of the given records across all grids.
            GroupedViewUtilities.HideRows(arrayUnSelectedRecords, GridGroupPropsManagerHash, DATA_ROW_START);
        }
        public void HideProperties(ArrayList arrayUnSelectedRecords)
        {
            // Stores the list, then hides the matching columns across all grids.
            UnSelectedRecords = arrayUnSelectedRecords;
            GroupedViewUtilities.HideColumns(UnSelectedRecords, GridGroupPropsManagerHash, DATA_COL_START);
        }

        #endregion
        #region "Copy - Paste"

        private void Model_ClipboardPaste(object sender, GridCutPasteEventArgs e)
        {
            GridModel model = sender as GridModel;
            // An open editor is ended first, so its text is not pasted over.
            model.CurrentCellInfo.GridView.CurrentCell.EndEdit();

            GridControl gridControl = model.CurrentCellInfo.GridView as GridControl;
            if (GridGroupPropsManagerHash[gridControl] == null)
                return;

            GridGroupPropertiesManager gridGroupPropsManager = GridGroupPropsManagerHash[gridControl] as GridGroupPropertiesManager;

            // Only string data on the clipboard is pasted; other formats leave the event
            // unhandled.
            IDataObject iData = Clipboard.GetDataObject();

            // Determines whether the data is in a format you can use.
            if (iData.GetDataPresent(typeof(String)))
            {

                String sData = (String)iData.GetData(typeof(string));
                // Clipboard rows split on CRLF and cells on tab. Each selected range is filled
                // from the top-left of the clipboard block, and both counters restart for every
                // range.
                string[] stringrows = sData.Split(new string[] { "\r\n" }, StringSplitOptions.None);
                GridRangeInfoList rangeInfoList;

                if (gridControl.Selections.GetSelectedRanges(out rangeInfoList, true))
                {
                    foreach (GridRangeInfo info in rangeInfoList)
                    {
                        int rowCount = 0;
                        // Rows beyond the clipboard's row count are left unchanged.
                        for (int row = info.Top; row <= info.Bottom; row++)
                        {
                            if (rowCount < stringrows.Length)
                            {
                                string temp = stringrows[rowCount++];
                                int colCount = 0;
                                string[] stringcols = temp.Split('\t');
                                for (int col = info.Left; col <= info.Right; col++)
                                {
                                    if (colCount < stringcols.Length)
                                    {
                                        String cellString = stringcols[colCount++];
                                        //skip the mode and attribute headers
                                        if (row < DATA_ROW_START || col < DATA_COL_START)
                                        {
                                            continue;
                                        }
                                        ArrayList colHeaderList = gridGroupPropsManager.ColHeaderCellList;
                                        GroupColHeaderCell groupCol = colHeaderList[col - DATA_COL_START] as GroupColHeaderCell;
                                        string modeID = groupCol.ModeID;
                                        BELLATORMode mode = BELLATORModel.Modes.GetModeByID(modeID);
                                        // Columns of modes whose ViewSelection is off are skipped
                                        // without using up a clipboard cell. With "a\tb" pasted
                                        // over columns 3 to 5 and column 4 hidden, column 3 gets a
                                        // and column 5 gets b.
                                        if (!mode.ViewSelection)
                                        {
                                            colCount--;
                                            continue;
                                        }
                                        // Cells without a value or with a read-only value are
                                        // skipped and still use up their clipboard cell, as do
                                        // header cells.
                                        object qualValObj = GetGroupPropertyValueObject(gridGroupPropsManager, row, col);

                                        // Make sure that the qualifier value object is not null
                                        if (qualValObj != null)
                                        {
                                            IPropertyValue propVal = qualValObj as IPropertyValue;
                                            if (!propVal.GetEditableState())
                                            {
                                                continue;
                                            }
                                        }
                                        else
                                            continue;
                                        // The text is written to the cell and then applied to the
                                        // value object through changePropertyValue with the
                                        // clipboard string.
                                        gridControl[row, col].Text = cellString;
                                        changePropertyValue(gridControl, gridGroupPropsManager, row, col, cellString);
                                    }
                                }
                            }
                        }
                    }

                    // Marking the paste handled stops the grid from pasting the same text again.
                    e.Result = true;
                    e.Handled = true;
                }
            }
        }
        #endregion
        #endregion

        #region "Other Methods"


        #region "KeyDown Events"
        private void gridControlInstance_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                Boolean allowed = true;
                GridControl gridControlInstance = sender as GridControl;

                // Delete outside edit mode clears the selected values: it checks every cell, asks
                // for confirmation, then empties each cell through cascadeChangesToPropValues.
                if (e.KeyCode == Keys.Delete && !gridControlInstance.CurrentCell.IsEditing)
                {
                    {
                        //allows deletion only if all cells in highlighted range are editable
                        GridRangeInfoList gridInfoList = new GridRangeInfoList();
                        gridControlInstance.Selections.GetSelectedRanges(out gridInfoList, true);
                        int iRowTop = gridInfoList.ActiveRange.Top;
                        int irowBottom = gridInfoList.ActiveRange.Bottom;
                        int iColRight = gridInfoList.ActiveRange.Right;
                        int iColLeft = gridInfoList.ActiveRange.Left;


                        GridGroupPropertiesManager gridControlManager = GridGroupPropsManagerHash[gridControlInstance] as GridGroupPropertiesManager;
                        ArrayList rowHeaderCellList = gridControlManager.RowHeaderCellList;
                        ArrayList colHeaderCellList = gridControlManager.ColHeaderCellList;
                        if (GridGroupPropsManagerHash[gridControlInstance] == null)
                        {
                            e.Handled = true;
                            return;
                        }

                        // Any read-only value blocks the whole deletion; break leaves only the
                        // inner loop, but allowed stays false.
                        for (int iRow = iRowTop; iRow <= irowBottom; iRow++)
                        {
                            for (int iCol = iColLeft; iCol <= iColRight; iCol++)
                            {
                                GroupColHeaderCell groupColHeaderCell = colHeaderCellList[iCol - DATA_COL_START] as GroupColHeaderCell;
                                string propertyTypeID = groupColHeaderCell.PropertyType;
                                GroupRowHeaderCell rowAttribute = rowHeaderCellList[iRow - DATA_ROW_START] as GroupRowHeaderCell;

                                object qualValObj = GetGroupPropertyValueObject(gridControlManager, iRow, iCol);

                                // Make sure that the qualifier value object is not null
                                if (qualValObj != null)
                                {
                                    IPropertyValue propVal = qualValObj as IPropertyValue;
                                    if (!propVal.GetEditableState())
                                    {
                                        allowed = false;
                                        e.Handled = true;
                                        break;
                                    }
                                }
                                
                            }
                        }
                        if (allowed)
                        {
                            // Choosing No leaves the values as they are; Yes sets each selected
                            // cell to empty text.
                            DialogResult result = MessageDispatcher.BELLATORMessagBox.ShowMessage(
                                "SID_DELETE_VALUE",
                                "SID_LABEL",
                                MessageBoxButtons.YesNo, MessageBoxIcon.Question
                            );
                            if (result == DialogResult.No)
                                e.Handled = true;
                            else
                            {
                                for (int iRow = iRowTop; iRow <= irowBottom; iRow++)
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
            }
            catch (Exception exc)
            {
                // Any failure in the check or the deletion is logged.
                Valnoria.Utils.MessageLogger.Logger.LogMessage(typeof(BELLATORSiteComponentGroupProperties), exc.Message, Valnoria.Utils.MessageLogger.Logger.Level.FATAL);
            }
        }
        #endregion
        /// <summary>
        /// Sets the colors, border and underline of a cell
        /// </summary>
        /// <param name="iPropValue"></param>
        /// <param name="gsInfo"></param>
        private void SetColor(IPropertyValue iPropValue, GridStyleInfo gsInfo)
        {
            // Copies the value's back and text colors onto the cell.
            gsInfo.BackColor = iPropValue.GetBackColor();
            gsInfo.TextColor = iPropValue.GetForeColor();
            Color borderColor = iPropValue.GetBorderColor();
            int borderThickness = iPropValue.GetBorderThickness();
            // A border thickness of 2 draws a thick dash-dot line on the top and left edges; any
            // other thickness clears the borders.
            if (borderThickness == 2)
            {
                GridBorder newBorder = new GridBorder(GridBorderStyle.DashDot, borderColor, GridBorderWeight.Thick);
                gsInfo.Borders.Top = newBorder;
                gsInfo.Borders.Left = newBorder;
            }
            else
                gsInfo.Borders.ResetAll();
            gsInfo.Font.Underline = iPropValue.GetUnderLine();
        }

        /// <summary>
        /// processes the menu items
        /// </summary>
        /// <param name="iPropValue">ipropvalue</param>
        /// <param name="contMenu">context menu</param>
        private void ProcessMenuItems(IPropertyValue iPropValue, ContextMenu contMenu)
        {
            // Enables and checks items by their index: 0 follows the trended flag, 1 and 5 to 7
            // need an override, and 2 to 4 need no override. An item is checked when the error
            // code carries its flag, for example Trusted_Input on a value that is not overridden
            // checks item 3.
            bool b_OverrideState = iPropValue.GetOverrideState();
            Valnoria.LightRidge.BusinessObjects.Utilities.ErrorCode errCode = iPropValue.GetErrorCode();
            for (int i = 0; i < contMenu.MenuItems.Count; i++)
            {
                MenuItem menuItem = contMenu.MenuItems[i];
                // Items are matched by Index, so this depends on the positions set in
                // contMenu_Popup.
                switch (menuItem.Index)
                {
                    case 0:
                        if (iPropValue != null)
                            menuItem.Enabled = iPropValue.GetIsTrended();
                        else menuItem.Enabled = false;
                        break;
                    case 1:
                        menuItem.Enabled = b_OverrideState;
                        break;
                    case 2:		//to set it to uncertain input
                        menuItem.Enabled = !b_OverrideState;
                        if ((errCode & Valnoria.LightRidge.BusinessObjects.Utilities.ErrorCode.Uncertain_Input) == Valnoria.LightRidge.BusinessObjects.Utilities.ErrorCode.Uncertain_Input && !b_OverrideState)
                        {
                            menuItem.Checked = true;
                        }
                        break;
                    case 3:		//to set it to trusted input
                        menuItem.Enabled = !b_OverrideState;
                        if ((errCode & Valnoria.LightRidge.BusinessObjects.Utilities.ErrorCode.Trusted_Input) == Valnoria.LightRidge.BusinessObjects.Utilities.ErrorCode.Trusted_Input && !b_OverrideState)
                        {
                            menuItem.Checked = true;
                        }
                        break;
                    case 4:		//to set it to temp trusted input
                        menuItem.Enabled = !b_OverrideState;
                        if ((errCode & Valnoria.LightRidge.BusinessObjects.Utilities.ErrorCode.Trusted_Temp) == Valnoria.LightRidge.BusinessObjects.Utilities.ErrorCode.Trusted_Temp && !b_OverrideState)
                        {
                            menuItem.Checked = true;
                        }
                        break;
                    case 5:		//to set it to uncertain override
                        menuItem.Enabled = b_OverrideState;
                        if ((errCode & Valnoria.LightRidge.BusinessObjects.Utilities.ErrorCode.Uncertain_Input) == Valnoria.LightRidge.BusinessObjects.Utilities.ErrorCode.Uncertain_Input && b_OverrideState)
                        {
                            menuItem.Checked = true;
                        }
                        break;
                    case 6:		//to set it to trusted override
                        menuItem.Enabled = b_OverrideState;
                        if ((errCode & Valnoria.LightRidge.BusinessObjects.Utilities.ErrorCode.Trusted_Input) == Valnoria.LightRidge.BusinessObjects.Utilities.ErrorCode.Trusted_Input && b_OverrideState)
                        {
                            menuItem.Checked = true;
                        }
                        break;
                    case 7:		//to set it to temp trusted override
                        menuItem.Enabled = b_OverrideState;
                        if ((errCode & Valnoria.LightRidge.BusinessObjects.Utilities.ErrorCode.Trusted_Temp) == Valnoria.LightRidge.BusinessObjects.Utilities.ErrorCode.Trusted_Temp && b_OverrideState)
                        {
                            menuItem.Checked = true;
                        }
                        break;
                }
            }
        }
        #endregion

        /// <summary>
        /// Uses the group property count of the first matching property found.
        /// </summary>
        private int GetGridColCount(object[,] objCollection, int iRow, int iCol)
        {
            CustomCollection custCollection = (CustomCollection)(objCollection[iRow, iCol]);
            //split out the propertytypeID from the objCollection attribute
            BELLATORLookUpQualifier lkupQualififer = objCollection[iRow, 0] as BELLATORLookUpQualifier;
            string propertyTypeID = lkupQualififer.PropertyID;

            int iModeCount = BELLATORModel.ProjectModes.Count;
            IEnumerator enumComponents = custCollection.GetEnumerator();
            int iColCount = 0;
            Boolean isFound = false;
            while (enumComponents.MoveNext())
            {
                IComponent icomponent = enumComponents.Current as IComponent;
                CustomCollection properties = icomponent.GetProperties();
                IEnumerator enumProperty = properties.GetEnumerator();
                while (enumProperty.MoveNext())
                {
                    IProperty iproperty = enumProperty.Current as IProperty;
                    if (iproperty.GetPropertyType() == propertyTypeID)
                    {
                        //the number of group properties of the property type
                        iColCount = iproperty.GetGroupProperties().Count;
                        isFound = true;
                        break;
                    }
                }
                if (isFound == true)
                {
                    break;
                }
            }

            // For example, 3 group properties and 2 modes give 3 * 2 + 3 - 1 = 8, the highest
            // column index.
            iColCount = iColCount * iModeCount + DATA_COL_START - 1;
            return iColCount;
        }

        /// <summary>
        /// Counts every property of the qualifier's property type across all components.
        /// </summary>
        private int GetGridRowCount(object[,] objCollection, int iRow, int iCol)
        {
            Hashtable hash = new Hashtable();

            CustomCollection custCollection = (CustomCollection)(objCollection[iRow, iCol]);
            //split out the propertytypeID from the objCollection attribute
            BELLATORLookUpQualifier lkupQualififer = objCollection[iRow, 0] as BELLATORLookUpQualifier;
            string propertyTypeID = lkupQualififer.PropertyID;

            IEnumerator enumComponents = custCollection.GetEnumerator();
            int iRowCount = 0;
            while (enumComponents.MoveNext())
            {
                IComponent icomponent = enumComponents.Current as IComponent;
                CustomCollection properties = icomponent.GetProperties();
                IEnumerator enumProperty = properties.GetEnumerator();
                while (enumProperty.MoveNext())
                {
                    IProperty iproperty = enumProperty.Current as IProperty;
                    if (iproperty.GetPropertyType() == propertyTypeID)
                    {
                        //count the properties of the property type
                        iRowCount++;
                    }
                }
            }

            // For example, 5 matching properties give 5 + 3 - 1 = 7, the last data row.
            iRowCount = iRowCount + DATA_ROW_START - 1;
            return iRowCount;
        }	}
}
