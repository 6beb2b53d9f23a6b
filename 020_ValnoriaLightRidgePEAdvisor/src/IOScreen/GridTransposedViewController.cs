/*
 * Builds and drives a transposed grid view: each data row is a component, and each property spans
 * one column per project mode, with one grid for each row of the split component collection.
 * LoadPanel creates each grid inside a top-docked panel and pairs it with a GridControlManager in
 * GridManagerHash. It then builds the headers and raises a click on cell (1,1), so the sort
 * handler fills and binds the values. Every later step finds model objects through two lists on
 * the manager: SortManagerList, indexed by row minus DATA_ROW_START, and ColHeaderCellList,
 * indexed by column minus DATA_COL_START. Sorting and row and column moves reorder these lists
 * along with the grid. Edits, pastes, deletes and context-menu actions write back through the
 * property-value interfaces, which keeps override records and UOM conversions in step, while both
 * Save overloads store the layout bytes through GridPersistanceUtil.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;

using System.Windows.Forms;

using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Styles;
using Syncfusion.Grouping;


using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.PEAdvisor.DataStore;
using Valnoria.LightRidge.PEAdvisor.GridUtilities;
using Valnoria.Utils.Validator;
using Valnoria.LightRidge.PEAdvisor.UserControls;
using Valnoria.Utils.MessageDispatcher;
using Valnoria.BusinessObjects;
using Valnoria.Utils.HeaderDispatcher;
using COR     = System.Windows.Forms;
using IComponent = Valnoria.LightRidge.BusinessObjects.IComponent;
using Utilities = Valnoria.LightRidge.PEAdvisor.GridUtilities.Utilities;
using ErrorCode = Valnoria.LightRidge.BusinessObjects.Utilities.ErrorCode;

#endregion



namespace Valnoria.LightRidge.PEAdvisor.IOScreen
{
	/// <summary>
	/// Transposed view controller class which used by LRRIOViews class to view the transposed view layout 
	/// </summary>
	public class GridTransposedViewController : IGridFactory
	{
		#region Constants
		/// <summary>
		/// Grid layout used throughout: row 0 is the band where Paint draws the header text, row 1
		/// holds property names, row 2 mode names and row 3 UOMs. Column 1 holds component names
		/// and column 2 the attribute and UOM label column. Data cells start at row 4 and column 3.
		/// </summary>
		private const int PROPERTIES_COL		= 2;
		private const int PROPERTIES_ROW		= 1;		
		private const int MODES_ROW				= 2;
		private const int COMPONENT_ROW			= 1;
		private const int COMPONENT_COL			= 1;
		private const int HEADER_ROW			= 0;
		private const int COL_SPAN				= 2;
		private const int UOM_COL				= 2;
		private const int UOM_ROW				= 3;
		private const int DATA_COL_START		= 3;
		/// <summary>
		/// These two offsets are subtracted from a cell's row or column to index SortManagerList
		/// and ColHeaderCellList. For example, row 6 maps to sort manager entry 2, and column 3
		/// maps to header cell entry 0.
		/// </summary>
		private const int DATA_ROW_START		= 4;
		/// <summary>
		/// Rows 0 to 2 and columns 0 to 1 stay frozen when scrolling, so the header band, property
		/// names, mode names and component names stay visible. The UOM row 3 is outside the frozen
		/// rows and scrolls with the data.
		/// </summary>
		private const int FREEZE_ROW_START		= 0;
		private const int FREEZE_ROW_END		= 2;
		private const int FREEZE_COL_START		= HEADER_ROW;
		private const int FREEZE_COL_END		= 1;
		#endregion Constants

		#region Class member Variables
		/// <summary>
		/// Application object read from the AppDomain in the constructor. It supplies the database
		/// manager, the main frame's column-move buttons, binding swaps, override point updates and
		/// the reconnect event.
		/// </summary>
		private BELLATORApp								_bellatorApp;
		/// <summary>
		/// One docked Panel per grid, in creation order. GetPanelCollection returns it, and the
		/// persistence helpers receive it as their grid collection when settings are loaded or
		/// saved.
		/// </summary>
		private ArrayList							_pnlCollection                      = new ArrayList();
		/// <summary>
		/// Maps each GridControl to its GridControlManager. Every event handler uses this map to
		/// find the manager for the sending grid, and most handlers return early for grids that are
		/// not in it.
		/// </summary>
		private Hashtable							_gridManagerHash                    = new Hashtable();
		private SearchCriteria						_searchCriteria                     = new SearchCriteria();
		/// <summary>
		/// Records handed to HideProperties; HideModes later hides their columns through
		/// IOScreenUtilities.HideColumns.
		/// </summary>
		private ArrayList							_unSelectedRecords                  = new ArrayList();
		/// <summary>
		/// Replaced for each grid that LoadPanel creates, so after loading it refers to the
		/// controller added to the last grid.
		/// </summary>
		private CommentMouseController				_commentMouseControler;
		/// <summary>
		/// Persistence helper that applies stored settings in LoadPanel and records column moves
		/// made by dragging, through ColsMoving. Both Save overloads and the column-move buttons
		/// use the separate _gutil instance instead.
		/// </summary>
		private GridPersistanceUtil					_gridPersistance                    = new GridPersistanceUtil();
		/// <summary>
		/// Scratch wrapper rebuilt each time an Excel-style tip marker is set or reset on a cell.
		/// Nothing reads its previous value.
		/// </summary>
		private GridExcelTipStyleProperties			_style;
		/// <summary>
		/// Static, so the most recently opened record window and trend window can be reached from
		/// outside this instance. recordValue and trendValue replace them on each call.
		/// </summary>
		public  static ResultComponentsWindow		rsComponents;
		public static ResultComponentsWindow		rsComponentsTrend;
		/// <summary>
		/// When false, the track and trend change handlers leave the cell markers alone.
		/// ResetRecordingTrendingDisplayFlag sets it together with clearing or restoring the
		/// markers.
		/// </summary>
		private bool								_recTrendDisplayFlag                = true;
		/// <summary>
		/// Collects row moves and button-driven column moves, and produces the settings bytes that
		/// both Save overloads write to the user settings record.
		/// </summary>
		private GridPersistanceUtil					_gutil                              = new GridPersistanceUtil();
		/// <summary>
		/// These guard against subscribing more than once. recordValue/trendValue reset them for each
		/// new window, so every window gets its handler.
		/// </summary>
		private bool								isRecordEventSet                    = false;
		private bool								isTrendEventSet                     = false;
		/// <summary>
		/// User-specific UI UOM choices, filled from the database at the start of LoadPanel.
		/// createHeaders consults it when a search criteria item property exists for a column's
		/// property.
		/// </summary>
		private BELLATORSearchCriteriaUserSpecificUIUOMs	_searchCriteriaUserSpecficUIUOMs    = new BELLATORSearchCriteriaUserSpecificUIUOMs();
		#endregion Class member Variables

		#region Class Constructor
		/// <summary>
		/// Constructor.
		/// </summary>
		public GridTransposedViewController()
		{
			// The application object is looked up from the AppDomain slot "AppObject". If nothing
			// is stored there, _bellatorApp stays null and every later use throws.
			_bellatorApp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
		}
		#endregion Class Constructor

		#region Public Methods
		/// <summary>
		/// Loads the both components and property values into the grid
		/// </summary>
		/// <param name="custCollection">
		/// Collection of STForms
		/// </param>
		/// <param name="srchCriteriaItemProperties">
		/// An instance of BELLATORSearchCriteriaItemProperties class.
		/// </param>
		public void LoadPanel( ArrayList custCollection, BELLATORSearchCriteriaItemProperties srchCriteriaItemProperties)
		{
			// SplitComponents returns a two-dimensional array of component collections and its
			// dimensions. One grid is built per array row, and each grid merges the gridCols
			// collections of that row into one block.
			int gridRows = 0;
			int gridCols = 0;

			object [,] compCollection = IOScreenUtilities.SplitComponents( custCollection, out gridRows, out gridCols );
			
			// Loaded before any grid is built, because createHeaders reads user-specific UI UOMs
			// from this collection while it builds the UOM row.
			_bellatorApp.DBManagerObj.PopulateCollection( _searchCriteriaUserSpecficUIUOMs );

			for( int iRow = 0; iRow < gridRows; iRow++ )
			{
				// Sizes come from the row's collections. For example, 5 components and 4 distinct
				// properties with 3 modes give ColCount 14 and RowCount 8. As both are last
				// indexes, data columns run from 3 to 14 and data rows from 4 to 8.
				int iGridCol = GetGridColCount( compCollection, iRow, gridCols );
				int iGridRow = GetGridRowCount( compCollection, iRow, gridCols );

				// The grid fills its panel, and the panel is docked to the top, so successive
				// grids stack vertically in the host control.
				GridControl gridControlInstance = new GridControl( );

				gridControlInstance.Dock	= DockStyle.Fill;	
				Panel gridPanel				= new Panel( );
				gridPanel.Dock				= DockStyle.Top;
				gridPanel.Controls.Add( gridControlInstance );
				
				gridControlInstance.RowCount	= iGridRow;
				gridControlInstance.ColCount	= iGridCol;

				// The panel is recorded before events are wired, headers are built and the grid is
				// filled. The wired events include the cell click raised at the end of this loop
				// body.
				_pnlCollection.Add( gridPanel ); 

				//Register grid events
				registerGridEvents( gridControlInstance );
			
				
				//Close Left and right column movement button (Column Pinning button).
				_bellatorApp.MainFrame.BarItemLeftColMovement.Enabled = false;
				_bellatorApp.MainFrame.BarItemRightColMovement.Enabled = false;


				gridControlInstance.Rows.FreezeRange(FREEZE_ROW_START, FREEZE_ROW_END);
				gridControlInstance.Cols.FreezeRange(FREEZE_COL_START, FREEZE_COL_END);

				// The manager holds the whole split array, not just this grid's row. Its color and
				// track/trend events come back through the handlers below, which find the grid by
				// scanning GridManagerHash for this manager.
				GridControlManager gridManager		= new GridControlManager( );
				gridManager.GridData				= compCollection;

				gridManager.ForeColorChanged		+= new GridControlManager.ForeColorChangesDel( gridManager_ForeColorChanged );
				gridManager.BackColorChanged		+= new GridControlManager.BackColorChangesDel( gridManager_BackColorChanged );
				gridManager.IsTrackChanged			+= new GridControlManager.IsTrackChangesDel( gridManager_IsTrackChanged );
				gridManager.IsTrendedChanged		+= new GridControlManager.IsTrendedChangesDel( gridManager_IsTrendedChanged );

				// Registration must come before createGrid and the raised click: the click,
				// binding and validation handlers only act on grids found in GridManagerHash.
				GridManagerHash.Add( gridControlInstance, gridManager );
				gridManager.BindingManager.BindingCalled += new BELLATORBindingManager.BindingCallDel( bindingManager_BindingCalled );
				
				// createGrid builds the headers and the row and column lists only; no property
				// values or bindings exist in the data cells yet.
				createGrid			( gridControlInstance, compCollection, iRow, gridManager, srchCriteriaItemProperties );
				_commentMouseControler = new CommentMouseController(gridControlInstance);
				gridControlInstance.MouseControllerDispatcher.Add(_commentMouseControler);
                
				// A simulated left click on the component-name heading.
				// gridControlInstance_CellClick sorts by component name, ascending because no sort
				// tag exists yet, and then calls InitializePropertyValues. That call is what first
				// puts values, colors and bindings into the data cells.
				gridControlInstance.RaiseCellClick(1, 1, new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 1));
			
				// This subscription sits inside the loop, so it is added once for each grid built.
				_bellatorApp.RunControllerObj.RunCycleCompleted += new System.EventHandler(RunControllerObj_RunCycleCompleted);
			}
		
			// Stored layout settings are applied only after every grid exists, so the persistence
			// helper sees the full panel list. Single quotes in the ID are doubled before the ID
			// is placed in the WHERE text.
			if (_searchCriteria.SearchQuery.UserSettingsID != null)
			{
				BELLATORUserSetting userSettingsObj = new BELLATORUserSetting();
				_bellatorApp.DBManagerObj.PopulateObject(userSettingsObj, typeof(BELLATORUserSetting), " WHERE ID='" + _searchCriteria.SearchQuery.UserSettingsID.Replace("'", "''") + "'");
				if (userSettingsObj != null)
				{
					// The settings bytes are loaded first and the panel list second;
					// LoadGridSettings then runs, keyed by this class's type name. Save stores
					// that same name as the query's TemplateClass.
					_gridPersistance.SetBytesToUserSettingsXml(userSettingsObj.UserSettings); 
					_gridPersistance.GridCollection = GetPanelCollection();
					GridPersistance.LoadGridSettings(this.GetType().ToString());
				}
			}
		}
				

		/// <summary>
		/// Returns the ArrayList of IO POV Panel Collection
		/// </summary>
		/// <returns>
		/// ArrayList
		/// </returns>
		public ArrayList GetPanelCollection()
		{
			return PanelCollection;
		}
		
		
		/// <summary>
		/// Saves the Searchquery / IO POV state.
		/// </summary>
		/// <param name="name">Search Name</param>
		/// <param name="desc">Search description</param>
		/// <param name="srchGroupLevel">PrIntfId/Cust/Muser/Public</param>
		/// <param name="isPublished">If search is published for other users or not</param>
		public void Save(string name, string desc, BELLATORSearchGroupLevel srchGroupLevel, bool isPublished)
		{
			// Records this controller's type name on the query; LoadPanel passes the same name to
			// LoadGridSettings when the query is opened again.
			SearchQuery.SearchQuery.TemplateClass = GetType().ToString();
		
			// Captures the current layout, including the moves recorded in _gutil, into the helper
			// before its bytes are read further down.
			_gutil.GridCollection				= _pnlCollection;
			_gutil.SaveGridSettings(true, false);
            string iOid							= SearchQuery.SearchQuery.ID;

			BELLATORUserSetting userSettingsObj = new BELLATORUserSetting();
			// A query without settings takes the ID of the new settings object. Otherwise the
			// stored settings row is loaded into the object and deleted. The same object is then
			// committed again below with Create, carrying the new bytes.
			if (SearchQuery.SearchQuery.UserSettingsID == null)
			{
				SearchQuery.SearchQuery.UserSettingsID = userSettingsObj.ID;
			}
			else
			{
				_bellatorApp.DBManagerObj.PopulateObject(userSettingsObj, typeof(BELLATORUserSetting), " WHERE ID='" + SearchQuery.SearchQuery.UserSettingsID.Replace("'", "''") + "'");
				userSettingsObj.ObjectState = Valnoria.Globals.Enums.DBOperation.Delete;
				_bellatorApp.DBManagerObj.CommitObject(userSettingsObj);					
			}

			string userID = "";
			// The owner falls back to the logged-in user's ID when the query's UserID is null or
			// empty.
			if(SearchQuery.SearchQuery.UserID == "" || SearchQuery.SearchQuery.UserID == null)
			{
				userID = _bellatorApp.DBManagerObj.AccessControlModel.UserID;
			}
			else
			{
				userID = SearchQuery.SearchQuery.UserID;
			}

			userSettingsObj.UserSettings = _gutil.GetUserSettingsXmlBytes();
			userSettingsObj.ObjectState = Valnoria.Globals.Enums.DBOperation.Create;
			_bellatorApp.DBManagerObj.CommitObject(userSettingsObj,userID);		
			// The query itself is saved last, after its settings record exists, with the grid
			// managers passed along.
			IOScreenUtilities.SaveQuery(name, desc, srchGroupLevel,GridManagerHash,SearchQuery, isPublished);
		}


		/// <summary>
		/// Exports the BELLATOR IO POV Grid Data to Excel
		/// </summary>
		/// <returns>GridControl containing IO POV Grid Data to export</returns>
		public GridControl Export()
		{
			// All grids in GridManagerHash go to the shared utility, which builds the one
			// GridControl that is returned for export.
			return IOScreenUtilities.Export(GridManagerHash);
		}


		/// <summary>
		/// Prints the grid
		/// </summary>
		public void Print()
		{
			IOScreenUtilities.Print(GridManagerHash);
		}

		/// <summary>
		/// Print preview of the grids
		/// </summary>
		public void PrintPreview()
		{
			IOScreenUtilities.PrintPreview(GridManagerHash);
		}

		/// <summary>
		/// Hides the unselected properties and the modes
		/// </summary>
		/// <param name="arrayUnSelectedRecords">Collection of the unselected records</param>
		public void HideProperties(ArrayList arrayUnSelectedRecords)
		{
			// The list is stored before HideModes runs, because HideModes reads it through
			// UnSelectedRecords.
			UnSelectedRecords = arrayUnSelectedRecords;
			HideModes();
		}

		/// <summary>
		/// Hides the rows of the unselected components
		/// </summary>
		/// <param name="arrayUnSelectedRecords">Collection of the unselected records</param>
		public void HideComponents(ArrayList arrayUnSelectedRecords)
		{
			// Passes DATA_ROW_START so the utility can map the records onto grid rows of every
			// grid.
			IOScreenUtilities.HideRows(arrayUnSelectedRecords, GridManagerHash, DATA_ROW_START);
		}

		/// <summary>
		/// Hides the unselected columns and modes, revalidating the values when a mode type was changed
		/// </summary>
		public void HideModes()
		{
			Cursor.Current = Cursors.WaitCursor;
			Cursor.Show();

			// If any project mode has a changed Type column, every grid is revalidated once. The
			// break stops the scan at the first such mode, because that single pass already covers
			// all grids.
			foreach( BELLATORMode modeObj in BELLATORModel.ProjectModes )
			{
				if(modeObj.ArrListUpdatedColNames.Contains("Type"))
				{
					foreach( DictionaryEntry dEntry in GridManagerHash )
					{
						GridControl gridControl					= dEntry.Key as GridControl;
						GridControlManager gridControlManager	= dEntry.Value as GridControlManager;
						ValidatePropertyValues(gridControl, gridControlManager);
					}
					break;
				}
			}

			// Both hiding calls count columns from DATA_COL_START. The wait cursor is reset to the
			// default only after both have finished.
			IOScreenUtilities.HideColumns(UnSelectedRecords, GridManagerHash, DATA_COL_START);
			IOScreenUtilities.HideModes(GridManagerHash, DATA_COL_START);
			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Clears the bindings of all grids
		/// </summary>
		public void ClearAllBindings()
		{
			foreach( DictionaryEntry dEntry in GridManagerHash )
			{
				// Only the managers' bindings are removed here; cell text, colors and the address
				// map are left as they are.
				GridControlManager gridControlManager = dEntry.Value as GridControlManager;
				ClearBindings(gridControlManager);
			}
		}

		/// <summary>
		/// Clears the sorting of all grids
		/// </summary>
		public void ClearSort()
		{
			IOScreenUtilities.ClearSort(GridManagerHash);
		}

		/// <summary>
		/// Moves the selected property columns one property to the right
		/// </summary>
		public void RightColMovement()
		{
			// Acts on the first grid whose current cell is active and returns after it, so at most
			// one grid moves per call.
			IDictionaryEnumerator iEnum = GridManagerHash.GetEnumerator();
			while(iEnum.MoveNext())
			{
				GridControl grid = (GridControl)iEnum.Key;

				if(grid.CurrentCell.IsActive)
				{
					GridRangeInfo activeRange	= grid.Selections.Ranges.ActiveRange;
					// rangeWidth is one less than the number of selected columns, which is why
					// MoveRange gets rangeWidth + 1 as the count.
					int rangeWidth				= activeRange.Right - activeRange.Left;
					int rightCol				= activeRange.Right;
					int leftCol					= activeRange.Left;

					// A move shifts the selection by one property block, that is
					// ProjectModes.Count columns. With 3 modes and columns 6 to 8 selected in a
					// 14-column grid, 8 + 3 = 11 fits and the block goes to column 9. Selecting
					// columns 12 to 14 gives 15, so the method returns without moving.
					if(rightCol + BELLATORModel.ProjectModes.Count > grid.ColCount)
						return;

					// ResetVolatileData and BeginUpdate hold back repainting through the move and
					// refill; EndUpdate below ends that.
					grid.ResetVolatileData();
					grid.BeginUpdate();
					Cursor.Current = Cursors.WaitCursor;
					Cursor.Show();

					int targetCol				= leftCol + BELLATORModel.ProjectModes.Count;
					grid.Cols.MoveRange(leftCol, rangeWidth + 1, targetCol);

					GridControlManager gridControlManager = GridManagerHash[grid] as GridControlManager;
					// The three lists hold the from, count and target of each move, so saved
					// settings can replay the moves.
					_gutil._arrGridColMove[0].Add(leftCol);
					_gutil._arrGridColMove[1].Add(rangeWidth + 1);
					_gutil._arrGridColMove[2].Add(targetCol);

					// InitializePropertyValues clears every binding and rebuilds them in the
					// current list order, so the moved columns show and edit the right values
					// again.
					InitializePropertyValues(grid, gridControlManager);
					grid.EndUpdate();
					Cursor.Hide();
					return;
				}
			}
		}

		/// <summary>
		/// Moves the selected property columns one property to the left
		/// </summary>
		public void LeftColMovement()
		{
			IDictionaryEnumerator iEnum = GridManagerHash.GetEnumerator();
			while(iEnum.MoveNext())
			{
				GridControl grid = (GridControl)iEnum.Key;

				if(grid.CurrentCell.IsActive)
				{
					GridRangeInfo activeRange	= grid.Selections.Ranges.ActiveRange;
					int rangeWidth				= activeRange.Right - activeRange.Left;
					int rightCol				= activeRange.Right;
					int leftCol					= activeRange.Left;
					// Moving left needs a target at or after the first data column, and a
					// selection that starts in the header row. With 3 modes, columns 6 to 8 go to
					// column 3, but columns 3 to 5 would target column 0, so the method returns.
					int targetCol				= leftCol - BELLATORModel.ProjectModes.Count;

					if(targetCol < DATA_COL_START || activeRange.Top != HEADER_ROW)
						return;

					grid.ResetVolatileData();
					grid.BeginUpdate();
					Cursor.Current = Cursors.WaitCursor;
					Cursor.Show();

					grid.Cols.MoveRange(leftCol, rangeWidth + 1, targetCol);

					GridControlManager gridControlManager = GridManagerHash[grid] as GridControlManager;
					// Same persistence record as in RightColMovement, kept in _gutil, which Save
					// reads.
					_gutil._arrGridColMove[0].Add(leftCol);
					_gutil._arrGridColMove[1].Add(rangeWidth + 1);
					_gutil._arrGridColMove[2].Add(targetCol);

					InitializePropertyValues(grid, gridControlManager);
					grid.EndUpdate();
					Cursor.Hide();
					return;
				}
			}
		}

		/// <summary>
		/// Changes the displayed UOMs of the active grid to the given measurement system
		/// </summary>
		/// <param name="measSysID">ID of the measurement system</param>
		public void ChangeUOMSet(string measSysID)
		{
			// Only the first grid with an active current cell is converted; the loop breaks after
			// it.
			IDictionaryEnumerator iEnum = GridManagerHash.GetEnumerator();
			while(iEnum.MoveNext())
			{
				GridControl grid						= (GridControl)iEnum.Key;
				GridControlManager gridControlManager	= (GridControlManager)iEnum.Value;

				if(grid.CurrentCell.IsActive)
				{
					// iCol starts at UOM_COL, while the header list index is iCol minus UOM_COL
					// and the written column is iCol plus 1. So entry 0 lands on column 3, the
					// first data column, and entry k always lands on column k + 3.
					for(int iCol = UOM_COL; iCol < grid.ColCount; iCol++)
					{
						try
						{
							ArrayList arrColHeaderCellList	= gridControlManager.ColHeaderCellList;
							ColHeaderCell headerCell		= arrColHeaderCellList[iCol - UOM_COL] as ColHeaderCell;
							string uomTypeID				= headerCell.UOMTypeId;
							// Each column takes the locale UOM that the chosen measurement system
							// defines for the column's UOM type.
							string uiUomID					= BELLATORModel.ChildModel.MeasSysDef.GetLocaleUOM(measSysID, uomTypeID);

							headerCell.UIUOMId				= uiUomID;

							// UIUOMHash is keyed by property ID, so all mode columns of one
							// property write the same entry, and the last one written wins.
							if(gridControlManager.UIUOMHash.ContainsKey(headerCell.ID))
								gridControlManager.UIUOMHash[headerCell.ID] = uiUomID;
							else
								gridControlManager.UIUOMHash.Add(headerCell.ID, uiUomID);

							string uomName					= BELLATORModel.ChildModel.GetUOMNameFromID(uiUomID);
							// Only the UOM row's name is set here. The data cells are converted in
							// InitializePropertyValues below, which reads the new UIUOMId from
							// each header cell.
							grid.Model[UOM_ROW, iCol + 1].Text = uomName;
						}
						catch(Exception err)
						{
							// A failing column is logged at DEBUG level and skipped, and the loop
							// carries on with the next column.
							Valnoria.Utils.MessageLogger.Logger.LogMessage(typeof(GridTransposedViewController), "Exception in changing UOMSet:- " + err.Message, Valnoria.Utils.MessageLogger.Logger.Level.DEBUG);
						}
					}

					InitializePropertyValues(grid, gridControlManager);
					break;
				}
			}
		}

		/// <summary>
		/// Saves the grid settings of the current search query.
		/// </summary>
		public void Save()
		{
			// Same settings flow as the named Save, with two differences. The settings row is
			// committed for the query's own UserID, with no fallback to the logged-in user. The
			// query is stored through IOScreenUtilities.Save under its existing ID.
			string iOid							= SearchQuery.SearchQuery.ID;

			_gutil.GridCollection				= _pnlCollection;
			_gutil.SaveGridSettings(true, false);

			BELLATORUserSetting userSettingsObj = new BELLATORUserSetting();
			if (SearchQuery.SearchQuery.UserSettingsID == null)
			{
				SearchQuery.SearchQuery.UserSettingsID = userSettingsObj.ID;
			}
			else
			{
				_bellatorApp.DBManagerObj.PopulateObject(userSettingsObj, typeof(BELLATORUserSetting), " WHERE ID='" + SearchQuery.SearchQuery.UserSettingsID.Replace("'", "''") + "'");
				userSettingsObj.ObjectState = Valnoria.Globals.Enums.DBOperation.Delete;
				_bellatorApp.DBManagerObj.CommitObject(userSettingsObj);
			}

			userSettingsObj.UserSettings = _gutil.GetUserSettingsXmlBytes();
			userSettingsObj.ObjectState = Valnoria.Globals.Enums.DBOperation.Create;
			_bellatorApp.DBManagerObj.CommitObject(userSettingsObj, SearchQuery.SearchQuery.UserID);
			IOScreenUtilities.Save(iOid, GridManagerHash, true);
		}

		/// <summary>
		/// Unsubscribes from the reconnect completed event of the application
		/// </summary>
		public void UnSubscribeReconnectCompleted()
		{
			// registerGridEvents subscribes once per grid, and each call here removes one of those
			// subscriptions.
			_bellatorApp.ReconnectCompleted -= new EventHandler(_bellatorApp_ReconnectCompleted);
		}
		#endregion Public Methods

		#region Public Properties

		/// <summary>
		/// Get or Set the Current search Criteria for IO POV
		/// </summary>
		public SearchCriteria SearchQuery
		{
			get 
			{
				// LoadPanel reads the user settings ID from this query, and both Save overloads
				// write the settings ID and template class into it.
				return _searchCriteria;
			}
			set
			{
				_searchCriteria = value;
			}
		}
		#endregion Public Properties

		#region Private Methods

		/// <summary>
		/// Returns the grid row count
		/// </summary>
		/// <param name="objCollection">
		/// Components collection
		/// </param>
		/// <param name="row">
		/// Grid row number
		/// </param>
		/// <param name="colCount">
		/// Number of columns in each grid
		/// </param>
		/// <returns>
		/// Grid row count
		/// </returns>
		private int GetGridRowCount(object [,] objCollection, int iRow, int colCount )
		{
			// Counts every component in the row's collections and adds 3. As RowCount is the last
			// row index, data rows run from 4 up to 3 plus the count; 5 components give 8. A null
			// entry in the array throws.
			int nCount = 0;
           
			for( int iCol = 0; iCol < colCount; iCol++ )
			{
				// The presence of a panel defines the existence of the custom collection
				CustomCollection compCollection = objCollection[iRow, iCol] as CustomCollection;
                
				nCount = nCount + compCollection.Count;
			}

			nCount = nCount + 3;

			return nCount;	
		}

		/// <summary>
		/// Returns the grid column count
		/// </summary>
		/// <param name="objCollection">
		/// Components collection
		/// </param>
		/// <param name="row">
		/// Grid row number
		/// </param>
		/// <param name="colCount">
		/// Number of columns in each grid
		/// </param>
		/// <returns>
		/// Grid column count
		/// </returns>
		private int GetGridColCount(object [,] objCollection, int iRow, int colCount)
		{
			int nCount = 0;
			// Distinct property IDs are counted across all components of the row. The master
			// property ID is preferred, the property's own ID is the fallback, and blank IDs are
			// ignored.
			Hashtable hashTable = new Hashtable();

			for( int iCol = 0; iCol < colCount; iCol++ )
			{
				// The presence of a panel defines the existence of the custom collection
				CustomCollection compCollection = objCollection[iRow, iCol] as CustomCollection;

				foreach( IComponent compObj in compCollection )
				{
					CustomCollection propCollection = compObj.GetProperties();

					foreach( IProperty propObj in propCollection )
					{
						string propID = propObj.GetMasterPropertyID();
						if(propID == null || propID.Trim() == "")
							propID = propObj.GetID();

						if(propID != null && propID.Trim() != "" && !hashTable.ContainsKey(propID))
							hashTable.Add(propID, iCol);
					}
				}
			}

			// Each distinct property gets one column per mode, plus 2 for the name and UOM
			// columns. 4 properties and 3 modes give 14, which is the last column index.
			nCount = hashTable.Count * BELLATORModel.ProjectModes.Count + 2;

			return nCount;	
		}

		/// <summary>
		/// Registers grid events on the instance of the GridControl
		/// </summary>
		/// <param name="gridControlInstance">
		/// Instance of the GridControl
		/// </param>
		private void registerGridEvents( GridControl gridControlInstance )
		{
			// Editing events drive the write-back. Closing a drop-down commits the combo choice,
			// validation writes values or UOMs, and start-editing blocks read-only cells.
			gridControlInstance.CurrentCellCloseDropDown	+= new PopupClosedEventHandler( gridControlInstance_CurrentCellCloseDropDown );
			gridControlInstance.CurrentCellValidating		+= new CancelEventHandler( gridControlInstance_CurrentCellValidating );
			gridControlInstance.CurrentCellStartEditing		+= new CancelEventHandler( gridControlInstance_CurrentCellStartEditing );
			// Registers the cell type that SortCol assigns to the header cell of the sorted
			// column.
			gridControlInstance.CellModels.Add				( "ColumnHeaderCell", new GridSortColumnHeaderCellModel( gridControlInstance.Model ) );

			// The click, move and key handlers keep SortManagerList and ColHeaderCellList aligned
			// with the grid, and limit deletes and pastes to data cells.
			gridControlInstance.CellClick					+= new GridCellClickEventHandler( gridControlInstance_CellClick );
			gridControlInstance.RowsMoving					+= new GridRangeMovingEventHandler( gridControlInstance_RowsMoving );
			gridControlInstance.RowsMoved					+= new Syncfusion.Windows.Forms.Grid.GridRangeMovedEventHandler( gridControlInstance_RowsMoved );
			gridControlInstance.ColsMoving					+= new GridRangeMovingEventHandler( gridControlInstance_ColsMoving );
			gridControlInstance.KeyDown						+= new KeyEventHandler( gridControlInstance_KeyDown );
			gridControlInstance.CurrentCellKeyDown			+= new KeyEventHandler( gridControlInstance_CurrentCellKeyDown );
			gridControlInstance.CurrentCellKeyPress			+= new KeyPressEventHandler( gridControlInstance_CurrentCellKeyPress );
			gridControlInstance.CurrentCellAcceptedChanges	+= new CancelEventHandler( gridControlInstance_CurrentCellAcceptedChanges );

			// Registered once per grid. Each call of the handler refills every grid in
			// GridManagerHash.
			_bellatorApp.ReconnectCompleted						+=new EventHandler(_bellatorApp_ReconnectCompleted);

			// Enables the grid's command stack, which records cell changes for undo and redo.
			gridControlInstance.CommandStack.Enabled		= true;
			gridControlInstance.SelectionChanged			+= new GridSelectionChangedEventHandler(gridControlInstance_SelectionChanged);
			gridControlInstance.ResizingColumns				+= new GridResizingColumnsEventHandler(gridControlInstance_ResizingColumns);
			gridControlInstance.Paint						+= new PaintEventHandler(gridControlInstance_Paint);
			gridControlInstance.Model.ClipboardPaste		+=new GridCutPasteEventHandler(Model_ClipboardPaste);
			// The menu starts empty; contMenu_Popup rebuilds its items every time it opens, based
			// on the current cell.
			COR.ContextMenu contMenu						= new COR.ContextMenu(  );
			gridControlInstance.ContextMenu					= contMenu;
			contMenu.Popup									+= new EventHandler( contMenu_Popup );
		}
		/// <summary>
		/// Creates a new grid on allocated panel with attributes
		/// </summary>
		/// <param name="gridControlInstance">
		/// GridControl object
		/// </param>
		/// <param name="compCollection">
		/// collection of the components
		/// </param>
		/// <param name="iRow">
		/// Grid row number
		/// </param>
		/// <param name="gridManager">
		/// GridManager object
		/// </param>
		/// <param name="srchCriteriaItemProperties">
		/// A BELLATORSearchCriteriaItemProperties object.
		/// </param>
		private void createGrid( GridControl gridControlInstance, object [,] compCollection, int iRow, GridControlManager gridManager, BELLATORSearchCriteriaItemProperties srchCriteriaItemProperties)
		{  
			// ResetVolatileData and BeginUpdate hold back painting until EndUpdate(true) at the
			// end of this method.
			gridControlInstance.ResetVolatileData();
			gridControlInstance.BeginUpdate();

			IOScreenUtilities.InitializeGrid(gridControlInstance);

			// Fresh lists and hashtables go to the manager. createHeaders fills them through the
			// manager, and every later lookup uses them as the row and column maps.
			ArrayList arrSortManagerList		= new ArrayList();
			ArrayList arrColHeaderCellList		= new ArrayList();

			Hashtable arrRowHeader		= new Hashtable();
			Hashtable arrColHeader		= new Hashtable();

			gridManager.SortManagerList = arrSortManagerList;
			gridManager.ColHeaderCellList = arrColHeaderCellList;
			gridManager.RowHeader = arrRowHeader;
			gridManager.ColHeader = arrColHeader;

			// Clears the header tables just assigned, which are still empty at this point.
			ClearHeaders(gridManager);

			// Key 0 reserves one row-header entry for the component column heading. As a result,
			// RowHeader.Count is one more than the number of component rows, and the data loops
			// subtract that 1.
			if(!arrRowHeader.Contains(0))
				arrRowHeader.Add(0, IOSchemes.PLANT_ITEM_HEADER);
			gridControlInstance[PROPERTIES_ROW, COMPONENT_COL].Text			= IOSchemes.PLANT_ITEM_HEADER;
			gridControlInstance[PROPERTIES_ROW, COMPONENT_COL].BackColor	= IOSchemes.COMPONENT_BACK_COLOR;
			gridControlInstance[MODES_ROW, COMPONENT_COL].BackColor			= IOSchemes.COMPONENT_BACK_COLOR;
			gridControlInstance[UOM_ROW, COMPONENT_COL].BackColor			= IOSchemes.COMPONENT_BACK_COLOR;
			
			gridControlInstance[PROPERTIES_ROW, UOM_COL].Text				= IOSchemes.ATTRIBUTE_HEADER_NAME;
			gridControlInstance[PROPERTIES_ROW, UOM_COL].BackColor			= IOSchemes.UOM_BACK_COLOR;
			gridControlInstance[MODES_ROW, UOM_COL].BackColor				= IOSchemes.UOM_BACK_COLOR;
			gridControlInstance[UOM_ROW, UOM_COL].Text						= IOSchemes.UOM_HEADER_NAME;
			gridControlInstance[UOM_ROW, UOM_COL].BackColor					= IOSchemes.UOM_BACK_COLOR;
			
			// Both counters start at the first data row and column, and createHeaders advances
			// them by ref across all collections of this grid row.
			int gridLastRowNum									= DATA_ROW_START;
			int gridLastColNum									= DATA_COL_START;

			// Every column of the split array for this grid row adds its components, so they form
			// one continuous block of rows and property columns.
			for( int iCol = 0; iCol <= compCollection.GetUpperBound( 1 ); iCol++ )
			{
				createHeaders( gridControlInstance, (CustomCollection)compCollection[iRow, iCol], gridManager, ref gridLastRowNum, ref gridLastColNum, srchCriteriaItemProperties );
			}

			gridControlInstance.ResumeLayout();
			gridControlInstance.EndUpdate(true);
		}

		/// <summary>
		/// Creates the row and column headers for the components
		/// </summary>
		/// <param name="gridControlInstance">
		/// GridControl object
		/// </param>
		/// <param name="compCollection">
		/// collection of the components
		/// </param>
		/// <param name="gridManager">
		/// GridManager object
		/// </param>
		/// <param name="gridLastRowNum">
		/// Grid last row number
		/// </param>
		/// <param name="gridLastColNum">
		/// Grid last column number
		/// </param>
		/// <param name="srchCriteriaItemProperties">
		/// A BELLATORSearchCriteriaItemProperties object.
		/// </param>
		private void createHeaders(GridControl gridControlInstance, CustomCollection compCollection, GridControlManager gridManager, ref int gridLastRowNum, ref int gridLastColNum, BELLATORSearchCriteriaItemProperties srchCriteriaItemProperties)
		{				
			ArrayList arrSortManagerList		= gridManager.SortManagerList;
			ArrayList arrColHeaderCellList		= gridManager.ColHeaderCellList;

			Hashtable arrRowHeader		= gridManager.RowHeader;
			Hashtable arrColHeader		= gridManager.ColHeader;

			int origGridLastColNum				= gridLastColNum;
			string sPropertyID					= "";
			string sPropertyName				= "";
			// modeCount fixes how many columns each property takes in the grid.
			int modeCount						= BELLATORModel.ProjectModes.Count;

			foreach( IComponent compObjInstance in compCollection )
			{
				CustomCollection propCollection				= compObjInstance.GetProperties();

				// HeaderText is overwritten for each component. The text that Paint draws is
				// therefore the last component's master name with the item count of this
				// collection.
				BELLATORMasterComponent masterComponent			= BELLATORModel.Model.GetMasterComponentByID(compObjInstance.GetMasterComponentID());
                gridControlInstance[HEADER_ROW,COMPONENT_COL].HorizontalAlignment = GridHorizontalAlignment.Left;
				gridManager.HeaderText						= masterComponent.ComponentName + ": " + compCollection.Count + " Items";

				foreach( IProperty propInstance in propCollection )
				{
					sPropertyID = propInstance.GetMasterPropertyID();
					sPropertyName = propInstance.GetName();

					// Falls back to the property's own ID when it has no master property ID. This
					// is the same rule GetGridColCount uses, so the column count and the headers
					// built here agree.
					if(sPropertyID == null || sPropertyID.Trim() == "")
					{
						sPropertyID = propInstance.GetID();
					}

					// A property with neither ID nor name only shows a message and gets no
					// columns.
					if(sPropertyID == null && sPropertyName == null)
					{
						BELLATORMessagBox.ShowMessage( "SID_BLANK_ERROR","SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Asterisk );
					}
					else if(!arrColHeader.Contains(sPropertyID))
					{
						// Only the first occurrence of a property ID creates columns. Later
						// components that share the property reuse them, which matches the
						// distinct count in GetGridColCount.
						arrColHeader.Add(sPropertyID,sPropertyName);

						// The property name and its UOM each span all mode columns. With 3 modes
						// and gridLastColNum 6, the covered ranges are columns 6 to 8 in rows 1
						// and 3.
						gridControlInstance.CoveredRanges.Add(GridRangeInfo.Cells(PROPERTIES_ROW, gridLastColNum, PROPERTIES_ROW, gridLastColNum + modeCount - 1));
						gridControlInstance.CoveredRanges.Add(GridRangeInfo.Cells(UOM_ROW, gridLastColNum, UOM_ROW, gridLastColNum + modeCount - 1));
						gridControlInstance[PROPERTIES_ROW, gridLastColNum].Text					= sPropertyName;
						gridControlInstance[PROPERTIES_ROW, gridLastColNum].CellTipText				= sPropertyName;
						gridControlInstance[PROPERTIES_ROW, gridLastColNum].BackColor               = IOSchemes.GRID_ROW_COLOR;
						gridControlInstance[PROPERTIES_ROW, gridLastColNum].CellTipText				= sPropertyName;
						gridControlInstance[PROPERTIES_ROW, gridLastColNum].HorizontalAlignment		= GridHorizontalAlignment.Center;
						gridControlInstance[PROPERTIES_ROW, gridLastColNum].TextMargins.Left			= 5;
                
						string UomTypeValue = null;
						string UomValue		= null;
						string UIUomValue	= null;
						
						UomTypeValue		= propInstance.GetUOMType();
						UomValue			= propInstance.GetUOM();
						UIUomValue			= propInstance.GetUIUOMID();

						// The search criteria can hold a user-specific UI UOM for this property.
						// When one is found, it replaces the property's own UI UOM for display and
						// for every later conversion.
						if(srchCriteriaItemProperties != null)
						{
						// Replacing the value with user specific UIUOM value.
							BELLATORSearchCriteriaItemProperty itemProperty = srchCriteriaItemProperties.GetItemPropertyFromPropertyID(sPropertyID);
						
							if(itemProperty != null)
							{
								BELLATORSearchCriteriaUserSpecificUIUOM userSpecificUIUOM = _searchCriteriaUserSpecficUIUOMs.GetUIUOMObjectByPropertyID(itemProperty.ID);
								if(userSpecificUIUOM != null)
									UIUomValue = userSpecificUIUOM.UIUomID;
							}
						}

						LRRUOMs uomList = BELLATORModel.ChildModel.GetUOMsFromUOMTypeID(UomTypeValue);

						string propFullUOM	= null;
						string propUIUOM	= null;
						string propShowUOM	= null;

						// Both the stored UOM ID and the UI UOM ID are turned into names; a blank
						// ID leaves its name null.
						if((UomValue != null) && ((UomValue.Trim()) != ""))
						{
							propFullUOM         = BELLATORModel.ChildModel.GetUOMNameFromID(UomValue);
						}

						if((UIUomValue != null) && ((UIUomValue.Trim()) != ""))
						{
							propUIUOM			= BELLATORModel.ChildModel.GetUOMNameFromID(UIUomValue);
						}

						// The UI UOM name is shown only when the UI UOM is set and differs from
						// the stored one. A stored UOM A with UI UOM B shows B, while a blank UI
						// UOM or one equal to A shows A.
						if((UIUomValue != null) && 
							((UIUomValue.Trim()) != "") &&
							(UIUomValue != UomValue))
						{
							propShowUOM			= propUIUOM;
						}
						else
						{
							propShowUOM			= propFullUOM;
						}

					
						// The UOM cell becomes a combo listing all UOMs of the property's type,
						// showing Name and holding ID. changePropertyValueForUOM reads that ID
						// when the user picks an entry.
						gridControlInstance.Model[UOM_ROW, gridLastColNum].Text					= propShowUOM;
						gridControlInstance.Model[UOM_ROW, gridLastColNum].CellType				= "ComboBox";
						gridControlInstance.Model[UOM_ROW, gridLastColNum].DataSource			= uomList;
						gridControlInstance.Model[UOM_ROW, gridLastColNum].DisplayMember		= "Name";
						gridControlInstance.Model[UOM_ROW, gridLastColNum].ValueMember			= "ID";
						gridControlInstance.Model[UOM_ROW, gridLastColNum].BackColor			= IOSchemes.UOM_BACK_COLOR;

						// One column per project mode, in ProjectModes order. Each gets its mode
						// header and a ColHeaderCell appended to ColHeaderCellList, so the list
						// index always equals the column minus DATA_COL_START.
						foreach( BELLATORMode modeObj in BELLATORModel.ProjectModes )
						{
							gridControlInstance.ColWidths.SetSize(gridLastColNum, IOSchemes.MODE_COL_SIZE);
							gridControlInstance[MODES_ROW, gridLastColNum].WrapText				= false;
							gridControlInstance[MODES_ROW, gridLastColNum].AutoSize				= true;
							gridControlInstance[MODES_ROW, gridLastColNum].Text					= modeObj.ModeDisplayName;
							gridControlInstance[MODES_ROW, gridLastColNum].CellTipText			= modeObj.ModeName;
							gridControlInstance[MODES_ROW, gridLastColNum].BackColor			= IOSchemes.GetModeBackColor(modeObj.ModeId);
							gridControlInstance[MODES_ROW, gridLastColNum].TextColor			= IOSchemes.GetModeTextColor(modeObj.ModeId);

							ColHeaderCell headerCell		= new ColHeaderCell( );
							headerCell.ID					= sPropertyID;
							headerCell.ModeID				= modeObj.ModeId;
							headerCell.UOMTypeId			= UomTypeValue;
							headerCell.UOMID				= UomValue;
							headerCell.UIUOMId				= UIUomValue;

							arrColHeaderCellList.Add		( headerCell );

							// The hash keeps the first UI UOM per property ID; all mode columns of
							// a property carry the same value.
							if(!gridManager.UIUOMHash.ContainsKey(headerCell.ID))
								gridManager.UIUOMHash.Add(headerCell.ID, headerCell.UIUOMId);

							gridLastColNum = gridLastColNum + 1;

							origGridLastColNum = origGridLastColNum + 1;
						}
					}
				}

				// Each component adds at most one row, keyed by its ID. Its IOSortManager is
				// appended at the same time, so the SortManagerList index equals the row minus
				// DATA_ROW_START.
				sPropertyID			= compObjInstance.GetID();
				sPropertyName		= compObjInstance.GetName();
                
				if(!arrRowHeader.Contains(sPropertyID))
				{
					arrRowHeader.Add(sPropertyID,sPropertyName);
					// COMPONENT_ROW serves as the column index here; its value 1 equals
					// COMPONENT_COL, the component-name column.
					gridControlInstance[gridLastRowNum, COMPONENT_ROW].Text					= sPropertyName;
					gridControlInstance[gridLastRowNum, COMPONENT_ROW].CellTipText			= sPropertyName;
					gridControlInstance[gridLastRowNum, COMPONENT_ROW].BackColor			= IOSchemes.COMPONENT_BACK_COLOR;
					gridControlInstance[gridLastRowNum, COMPONENT_ROW].HorizontalAlignment	= GridHorizontalAlignment.Left;
					gridControlInstance[gridLastRowNum, COMPONENT_COL + 1].BackColor		= IOSchemes.UOM_BACK_COLOR;

					IOSortManager sortManager		= new IOSortManager(  );
					sortManager.Name				= sPropertyName;
					sortManager.ID					= sPropertyID;
					sortManager.ObjectType			= compObjInstance.GetObjectType();
					arrSortManagerList.Add(sortManager);

					gridLastRowNum					= gridLastRowNum + 1;
				}

				// Restores the column counter after each component. Both counters advance
				// together, so the next component continues right after the property columns added
				// so far.
				gridLastColNum										= origGridLastColNum;
			}

			// Integer keys 0 and 1 are added once, so ColHeader.Count is the number of distinct
			// properties plus 2. The data loops rely on this: Count minus DATA_COL_START plus 1
			// gives back the property count.
			if(!arrColHeader.Contains(0))
				arrColHeader.Add(0, IOSchemes.PLANT_ITEM_HEADER);
			
			if(!arrColHeader.Contains(1))
				arrColHeader.Add(1, IOSchemes.UOM_HEADER_NAME);
		}
		#region Data Initialization
		/// <summary>
		/// Initializes the property values inside a grid
		/// </summary>
		/// <param name="gridControlInstance">
		/// GridControl object
		/// </param>
		/// <param name="gridControlManager">
		/// GridManager object
		/// </param>
		private void  InitializePropertyValues(GridControl gridControlInstance, GridControlManager gridControlManager)
		{
			int modeCount = BELLATORModel.ProjectModes.Count;
			ArrayList arrSortManagerList		= gridControlManager.SortManagerList;
			ArrayList arrColHeaderCellList		= gridControlManager.ColHeaderCellList;

			Hashtable arrRowHeader		= gridControlManager.RowHeader;
			Hashtable arrColHeader		= gridControlManager.ColHeader;
			
			// Old bindings and the value-to-cell address map are dropped first. This method runs
			// again after sorts, row and column moves, UOM changes and reconnects, and rebuilds
			// both from the current list order each time.
			ClearBindings(gridControlManager);
			gridControlManager.PropValueCellAddress.Clear();

			// The row bound covers RowHeader.Count minus 1 components, so 5 components (Count 6)
			// visit rows 4 to 8. The column bound is (ColHeader.Count minus 2) properties times
			// the modes, so 4 properties (Count 6) and 3 modes visit columns 3 to 14.
			for(int iRow = DATA_ROW_START; iRow < (arrRowHeader.Count + DATA_ROW_START - 1); iRow++)
			{
				for(int iCol = DATA_COL_START; iCol < (arrColHeader.Count - DATA_COL_START + 1) * modeCount + DATA_COL_START; iCol++)
				{
					try
					{
						// The row entry gives the component ID and type; the column entry gives
						// the property ID, the mode and the UI UOM for this cell.
						IOSortManager sortManagerObject = arrSortManagerList[iRow - DATA_ROW_START] as IOSortManager;
						string rowID			= sortManagerObject.ID;
						Type rowType			= sortManagerObject.ObjectType;

						ColHeaderCell headerCell = arrColHeaderCellList[iCol - DATA_COL_START] as ColHeaderCell;
						string modeID		= headerCell.ModeID;
						string colID		= headerCell.ID;
						
						string UIUOMValue	= headerCell.UIUOMId;

						object propObj = BELLATORModel.GetPropertyObject(rowType, colID, rowID);

						if(propObj != null)
						{
							IProperty propertyInstance = propObj as IProperty;
							// Both the tracked and the trended change events of the property are
							// routed to the manager's IsTrackChangedHandler.
							propertyInstance.IsTrackedChanged += new EventHandler(gridControlManager.IsTrackChangedHandler);
							propertyInstance.IsTrendedChanged += new EventHandler(gridControlManager.IsTrackChangedHandler);
							object propertyValueObject = null;
							
							// A property without a per-mode definition has a single value stored
							// under mode "0", which is looked up for, and shown in, every mode
							// column of that property.
							if(propertyInstance.GetModeDefinition())
							{
								propertyValueObject = BELLATORModel.GetPropertyValueObject(rowType, modeID, colID, rowID);
							}
							else
							{
								propertyValueObject = BELLATORModel.GetPropertyValueObject(rowType, "0", colID, rowID);
							}

							if(propertyValueObject != null)
							{
								IPropertyValue iPropertyValue = propertyValueObject as IPropertyValue;

								string propUomID	= iPropertyValue.GetUOMID();

								// An editable value whose UOM type is an EVV type, and not in the
								// constant EVV set, becomes an exclusive combo listing that type's
								// EVVs. Only entries from the list can then be chosen.
								if(iPropertyValue.GetEditableState() == true)
								{
									string UOMTypeID = propertyInstance.GetUOMType();

									if(UOMTypeID != null && UOMTypeID.Trim() != "")
									{
										LRRUOMType UOMType = BELLATORModel.ChildModel.UomTypes.GetUOMTypeObjectFromID(UOMTypeID);
										
										if(UOMType != null && UOMType.IsEVV)
										{
											if(!BELLATORModel.ChildModel.ConstantEVVs.ContainsKey(UOMTypeID))
											{
												// Add the rows for the subset of EVVs
												LRREVVs evvList					= BELLATORModel.ChildModel.GetEVVsFromUOMTypeID(UOMTypeID);
												gridControlInstance.Model[iRow, iCol].CellType			= "ComboBox";
												gridControlInstance.Model[iRow, iCol].DataSource		= evvList;
												gridControlInstance.Model[iRow, iCol].DisplayMember		= "EVV";
												gridControlInstance.Model[iRow, iCol].ValueMember		= "EVV";
												gridControlInstance.Model[iRow, iCol].DropDownStyle		= GridDropDownStyle.Exclusive;
											}
										}
									}
								}
									
								GridStyleInfo gsInfo	= gridControlInstance.Model[iRow,iCol];
								// Only cells that own their value are bound: every column of a
								// mode-defined property, or the mode "0" column. The other mode
								// columns of a single-value property show the same text but get
								// the default mode colors and no binding.
								if ((propertyInstance.GetModeDefinition()) || (modeID == "0"))
								{
									gridControlManager.BindingManager.AddBinding(propertyValueObject, "PropertyValue", gsInfo, "Text");
									// The address map lets code that holds a value ID find that
									// value's cell.
									gridControlManager.PropValueCellAddress.Add(iPropertyValue.GetID(), new GridCellAddress(iRow, iCol));

									iPropertyValue.ForeColorChanged	+= new EventHandler( gridControlManager.ForeColorChangedHandler );
									iPropertyValue.BackColorChanged	+= new EventHandler( gridControlManager.BackColorChangedHandler );
									// A mode "0" cell also copies its text to the property's other
									// columns in the same row, through gsInfo_Changed.
									if (modeID == "0")
										gsInfo.Changed += new StyleChangedEventHandler(gsInfo_Changed);
									SetColor(iPropertyValue, gridControlInstance.Model[iRow,iCol]);
									SetRecordedNotification(iPropertyValue, gridControlInstance.Model[iRow,iCol]);
								}
								else
								{
									gridControlInstance.Model[iRow,iCol].BackColor		= IOSchemes.DEFAULT_MODE_COLOR;
									gridControlInstance.Model[iRow,iCol].TextColor		= IOSchemes.MODE_TEXT_COLOR;
								}

								string sShowValue	= iPropertyValue.GetPropertyValue();
								
								// Values are stored in their own UOM and converted for display
								// only when the column's UI UOM is set and different from it.
								if((UIUOMValue != null) && ((UIUOMValue.Trim()) != "") &&
									(UIUOMValue != propUomID))
								{
									sShowValue	= iPropertyValue.GetPropertyValueForUOM(propUomID, UIUOMValue, sShowValue);
								}

								string propertyDataType = iPropertyValue.GetDataType();
								// Values without a data type go through Utilities.FormatNumber;
								// values with a data type are shown as stored.
								if(propertyDataType == null || propertyDataType.Trim() == "")
								{
									sShowValue = Utilities.FormatNumber(sShowValue, _bellatorApp);
								}

								gridControlInstance.Model[iRow,iCol].Text			= sShowValue;

								//Show the value in ToolTip Text
								SetCellToolTipText(iPropertyValue, gridControlInstance.Model[iRow,iCol], UIUOMValue);

								gridControlInstance.Model[iRow,iCol].HorizontalAlignment		= GridHorizontalAlignment.Right;
							    gridControlInstance.Model[iRow,iCol].AutoSize    = true;
								gridControlInstance.Model[iRow,iCol].Trimming    = StringTrimming.EllipsisCharacter;
							}
							else
							{
								// No value object exists for this mode, so the cell only gets the
								// plain row color and stays empty.
								gridControlInstance.Model[iRow,iCol].BackColor	= IOSchemes.GRID_ROW_COLOR;
							}
						}
						else
						{
							// No property exists for this component and column, so the cell gets
							// the same plain row color.
							gridControlInstance.Model[iRow,iCol].BackColor		= IOSchemes.GRID_ROW_COLOR;
						}
					}
					catch(Exception err)
					{
						// An exception in one cell is logged at DEBUG level, and the loop moves on
						// to the next cell.
						Valnoria.Utils.MessageLogger.Logger.LogMessage(typeof(GridTransposedViewController), "Exception in rendering SiteComponentProperty Value:- " + err.Message, Valnoria.Utils.MessageLogger.Logger.Level.DEBUG);
					}
				}
			}
			// Columns across the data area are widened to fit their text but never narrowed,
			// because of NoShrinkSize.
			gridControlInstance.ColWidths.ResizeToFit(GridRangeInfo.Cells(DATA_ROW_START, DATA_COL_START, gridControlInstance.RowCount, gridControlInstance.ColCount), GridResizeToFitOptions.NoShrinkSize);
		}

		/// <summary>
		/// Validates the property values of the grid and refreshes their colors and notifications
		/// </summary>
		/// <param name="gridControl">
		/// GridControl object
		/// </param>
		/// <param name="gridControlManager">
		/// GridManager object
		/// </param>
		private void ValidatePropertyValues(GridControl gridControl, GridControlManager gridControlManager)
		{
			// Runs Validate on each value and refreshes its colors and recorded/trended marker.
			// Unlike InitializePropertyValues, values are looked up by the column's own mode
			// without the mode "0" fallback, and exceptions are not caught here. The row and
			// column bounds are the same as there.
			gridControl.BeginUpdate();

			int modeCount						= BELLATORModel.ProjectModes.Count;
			ArrayList arrSortManagerList		= gridControlManager.SortManagerList;
			ArrayList arrColHeaderCellList		= gridControlManager.ColHeaderCellList;

			Hashtable arrRowHeader				= gridControlManager.RowHeader;
			Hashtable arrColHeader				= gridControlManager.ColHeader;

			for(int iRow = DATA_ROW_START; iRow < (arrRowHeader.Count + DATA_ROW_START - 1); iRow++)
			{
				for(int iCol = DATA_COL_START; iCol < (arrColHeader.Count - DATA_COL_START + 1) * modeCount + DATA_COL_START; iCol++)
				{
					IOSortManager sortManagerObject = arrSortManagerList[iRow - DATA_ROW_START] as IOSortManager;
					string rowID			= sortManagerObject.ID;
					Type rowType			= sortManagerObject.ObjectType;

					ColHeaderCell headerCell = arrColHeaderCellList[iCol - DATA_COL_START] as ColHeaderCell;
					string modeID		= headerCell.ModeID;
					string colID		= headerCell.ID;

					object propertyValueObject = BELLATORModel.GetPropertyValueObject(rowType, modeID, colID, rowID);

					if(propertyValueObject != null)
					{
						IPropertyValue iPropertyValue = propertyValueObject as IPropertyValue;
						iPropertyValue.Validate();
						SetColor(iPropertyValue, gridControl.Model[iRow, iCol]);
						SetRecordedNotification(iPropertyValue, gridControl.Model[iRow, iCol]);
					}
				}
			}

			gridControl.EndUpdate(true);
		}

		/// <summary>
		/// Clears the Headers Hash tables of this instance of GridControlManager
		/// </summary>
		/// <param name="gridManager">
		/// An instance of GridControlManager.
		/// </param>
		private void ClearHeaders(GridControlManager gridManager)
		{
			// Clears both header tables in place, so the manager keeps the same table objects.
			gridManager.RowHeader.Clear();
			gridManager.ColHeader.Clear();
		}

		/// <summary>
		/// Clears the both property value and UOM bindings
		/// </summary>
		/// <param name="gridControlManager">
		/// Instance of Grid Control Manager class
		/// </param>
		private void ClearBindings(GridControlManager gridControlManager)
		{
			// A manager without a BindingManager is skipped.
			if(gridControlManager.BindingManager != null)
			{
				gridControlManager.BindingManager.RemoveBinding();
			}		
		}
		#endregion Data Initialization

		/// <summary>
		/// Returns the grids collection from its views
		/// </summary>
		/// <returns>
		/// An array list of grids
		/// </returns>
		private ArrayList GetGridList()
		{
			// Grids come out in hashtable order, which need not match creation order.
			ArrayList arrList = new ArrayList();

			foreach( DictionaryEntry dEntry in GridManagerHash )
			{
				GridControl gridControl = dEntry.Key as GridControl;
				arrList.Add( gridControl );
			}
			return arrList;
		}

		/// <summary>
		/// This function sorts the given column.
		/// </summary>
		/// <param name="col">
		/// This parameter specifies the index of column that will be sorted.
		/// </param>
		/// <param name="gridControl">
		/// This parameter specifies the GridControl which is being sorted.
		/// </param>
        /// <param name="gridControlManager">
		/// This parameter specifies the GridControlManager which is having the sort managers associated with the grid.
		/// </param>
		public void SortCol(int col, GridControl gridControl, GridControlManager gridControlManager )
		{
			// An open edit is ended first, so its value is committed before the rows are
			// reordered.
			if (gridControl.CurrentCell.IsEditing)
				gridControl.CurrentCell.EndEdit();
            
			GridStyleInfo style = new GridStyleInfo();
			style.Tag = "";

			//Remove previous sortstyle from previous sorted column
			for(int c=1;c<=gridControl.ColCount;c++)
				if (c!=col && gridControl[1,c].CellType == "ColumnHeaderCell") 
				{
					gridControl[1, c].CellType = "Header"; 
					break;
				}

			//Add sortstyle from column that will be sorted.
			gridControl[1, col].CellType = "ColumnHeaderCell"; 
		
			// Only the first other row-1 cell still marked as ColumnHeaderCell goes back to a
			// plain Header before the clicked column takes that type. The direction toggles
			// through the cell's Tag: no tag gives Ascending, Ascending gives Descending, and
			// Descending gives Ascending again.
			ListSortDirection direction = ListSortDirection.Ascending;
			if (gridControl[1, col].HasTag)
			{
				if ((ListSortDirection)gridControl[1, col].Tag == ListSortDirection.Ascending)
					direction = ListSortDirection.Descending;
			}
			gridControl[1, col].Tag = direction;

			
			int startIndex = DATA_COL_START;

			string compareType = null;
			// The IO comparer sorts the row list by component name for column 1 and by UOM name
			// for column 2. Any other column leaves the compare key null.
			if(col == 1)
				compareType = "Name";
			if(col == 2)
				compareType = "UOMName";

			// Both comparers take 0 for ascending and 1 for descending.
			int tempSortingOrder = 0;
			if(direction == ListSortDirection.Ascending)
				tempSortingOrder = 0;
			if(direction == ListSortDirection.Descending)
				tempSortingOrder = 1;
			GridControlComparer gridCompare	= IOScreenUtilities.GridComparer;
			gridCompare.SortingOrder		= tempSortingOrder;
			Comparer iOCompare				= IOScreenUtilities.IOComparer;

			// The grid rows are sorted first, then SortManagerList is sorted in the same
			// direction, so row i still matches list entry i minus DATA_ROW_START. Callers must
			// refill the values afterwards, as CellClick does.
			gridControl.Data.SortByColumn(col, direction, startIndex);
			gridControl.Refresh();
			 
			ArrayList arrSortManagerList			= gridControlManager.SortManagerList;
			iOCompare.SortColumn					= compareType;
			iOCompare.SortingOrder					= tempSortingOrder;
			
			arrSortManagerList.Sort(iOCompare);
		}

		/// <summary>
		/// The UOM for the selected column is changed 
		/// </summary>
		/// <param name="gridControl">
		/// Grid control object
		/// </param>
		/// <param name="gridControlManager">
		/// GridManager object
		/// </param>
		/// <param name="iRow">
		/// Index of the row 
		/// </param>
		/// <param name="iCol">
		/// Index of the column
		/// </param>
		private void changePropertyValueForUOM( GridControl gridControl, GridControlManager gridControlManager, int iRow, int iCol )
		{
			ArrayList arrSortManagerList	= gridControlManager.SortManagerList;
			ArrayList arrColHeaderCellList	= gridControlManager.ColHeaderCellList;

			// The combo's value member is the UOM ID, so uomValue is the newly chosen UOM ID, or
			// empty when nothing is selected.
			string uomValue					= gridControl.CurrentCell.Renderer.ControlValue == null ? "" : gridControl.CurrentCell.Renderer.ControlValue.ToString();

			// The UOM cell is covered across all mode columns of its property. When no covered
			// range contains the cell, nothing changes.
			GridRangeInfo covrdRngInfo = gridControl.CoveredRanges.FindRange( iRow, iCol );

			if ( covrdRngInfo != GridRangeInfo.Empty )
			{
				int iColStart	= covrdRngInfo.Left;
				int iColEnd		= covrdRngInfo.Right;
			
				// Every mode column of the property is converted for every data row. The row loop
				// runs up to RowCount, the last data row.
				for( int j = iColStart; j <= iColEnd; j ++ )
				{
					for(int i = DATA_ROW_START; i <= gridControl.RowCount; i++)
					{
						IOSortManager sortManagerObject = arrSortManagerList[i - DATA_ROW_START] as IOSortManager;

						string rowID			= sortManagerObject.ID;
						Type rowType			= sortManagerObject.ObjectType;

						ColHeaderCell headerCell = arrColHeaderCellList[j - DATA_COL_START] as ColHeaderCell;

						string modeID		= headerCell.ModeID;
						string colID		= headerCell.ID;
						
						object propObj = BELLATORModel.GetPropertyObject(rowType, colID, rowID);

						object propertyValueObject = null;

						if(propObj != null)
						{		
							IProperty propertyInstance = propObj as IProperty;
							if(propertyInstance.GetModeDefinition())
							{
								propertyValueObject = BELLATORModel.GetPropertyValueObject(rowType, modeID, colID, rowID);
							}
							else
							{
								propertyValueObject = BELLATORModel.GetPropertyValueObject(rowType, "0", colID, rowID);
							}
							// The UI manager is told about the UOM change for this property and
							// mode whenever a property exists, even when no value follows.
							_bellatorApp.LRRUIManagerObj.CheckTrendUOMChanged( propertyInstance, modeID, uomValue );
						}

						if(propertyValueObject != null)
						{
							IPropertyValue iPropertyValue = propertyValueObject as IPropertyValue;

							string propUomID	= iPropertyValue.GetUOMID();
							string propValue    = iPropertyValue.GetPropertyValue();

							// Converts from the value's stored UOM to the chosen one. Only the
							// cell text and tooltip show the converted figure; the stored value is
							// not set here.
							propValue			= iPropertyValue.GetPropertyValueForUOM(propUomID, uomValue, propValue);

							string propertyDataType = iPropertyValue.GetDataType();
							if(propertyDataType == null || propertyDataType.Trim() == "")
							{
								propValue = Utilities.FormatNumber(propValue, _bellatorApp);
							}

							gridControl.Model[i, j].Text			= propValue;
							
							//Display value in tool tip
							SetCellToolTipText(iPropertyValue, gridControl.Model[i, j], uomValue);

							// The new UI UOM is kept on the header cell and in UIUOMHash, so later
							// refills and edits convert with it.
							headerCell.UIUOMId	= uomValue;

							if(gridControlManager.UIUOMHash.ContainsKey(headerCell.ID))
								gridControlManager.UIUOMHash[headerCell.ID] = uomValue;
							else
								gridControlManager.UIUOMHash.Add(headerCell.ID,uomValue);
						}
					}
				}
			}
		}

		/// <summary>
		/// The value for the property is changed in the corresponding object
		/// </summary>
		/// <param name="gridControl">
		/// GridControl object
		/// </param>
		/// <param name="gridControlManager">
		/// GridManager object
		/// </param>
		/// <param name="iRow">
		/// Index of the row
		/// </param>
		/// <param name="iCol">
		/// Index of the column
		/// </param>
		private bool changePropertyValue( GridControl gridControl, GridControlManager gridControlManager, int iRow, int iCol )
		{
			// Overload used by cell validation; the text comes from the cell renderer.
			return changePropertyValue( gridControl,gridControlManager,iRow,iCol,null);
		}
		private bool changePropertyValue( GridControl gridControl, GridControlManager gridControlManager, int iRow, int iCol,string currentCellValue)
		{
			// A paste passes its clipboard text, which takes the place of the renderer text.
			string propValue				= gridControl.CurrentCell.Renderer.ControlText;
			if(currentCellValue!=null)
				propValue					= currentCellValue;

			// Culture-specific formatting, such as the decimal separator, is turned into the plain
			// form before validation and storage.
			propValue						= Utilities.ConvertCultureSpecficToPlainString(propValue, _bellatorApp);
			ArrayList arrSortManagerList	= gridControlManager.SortManagerList;
			ArrayList arrColHeaderCellList	= gridControlManager.ColHeaderCellList;

			IOSortManager sortManagerObject = arrSortManagerList[iRow - DATA_ROW_START] as IOSortManager;

			string rowID					= sortManagerObject.ID;
			Type rowType					= sortManagerObject.ObjectType;

			ColHeaderCell headerCell		= arrColHeaderCellList[iCol - DATA_COL_START] as ColHeaderCell ; 

			string modeID					= headerCell.ModeID;
			string colID					= headerCell.ID;

			object propertyValueObject		= BELLATORModel.GetPropertyValueObject(rowType, modeID, colID, rowID);

			if(propertyValueObject != null)
			{
				IPropertyValue iPropertyValue	= propertyValueObject as IPropertyValue;
				// A failed data-type check returns false, and the validating handler then resets
				// the cell and cancels.
				if(!inputOutputValidation(iPropertyValue, propValue))
					return false;

				string propUomID				= iPropertyValue.GetUOMID();

				// propDefUomID is the locale UOM of the project's UI measurement system for this
				// column's UOM type. It becomes the UOM of any new override record.
				string propDefUomID					= BELLATORModel.ChildModel.BELLATORProjConfigObj.MeasurementSystemUserInterfaceID;
				propDefUomID = BELLATORModel.ChildModel.MeasSysDef.GetLocaleUOM(propDefUomID, headerCell.UOMTypeId);

				string rowUIUOM					= headerCell.UIUOMId;

				// User input is in the column's UI UOM and is converted into the value's stored
				// UOM before it is compared.
				string convPropValue			= iPropertyValue.GetPropertyValueForUOM(rowUIUOM, propUomID, propValue);

				// Nothing is written unless the value supports overrides and the converted input
				// differs from the stored value. Typing the figure already stored changes nothing,
				// and the method still returns true.
				if((iPropertyValue.SupportsOverride() == true) && (iPropertyValue.GetPropertyValue() != convPropValue))
				{
					bool oldOverrideState			= iPropertyValue.GetOverrideState();

					// The override state is recomputed from the new value and compared with the
					// state before the edit.
					iPropertyValue.SetOverrideState(convPropValue);

					bool newOverrideState			= iPropertyValue.GetOverrideState();

					// When the state flips, the trusted state goes to "-1" and the current actual
					// value is kept as the override value. Mode "1" swaps its bindings; every
					// other mode drops its cascaded bindings.
					if((oldOverrideState != newOverrideState) && (modeID == "1"))
					{
						iPropertyValue.SetTrustedState("-1");
						_bellatorApp.SwapBindings(propertyValueObject, true);
						iPropertyValue.SetOverrideValue(iPropertyValue.GetActualPropertyValue());
					}

					if((oldOverrideState != newOverrideState) && (modeID != "1"))
					{
						iPropertyValue.SetTrustedState("-1");
						_bellatorApp.RemoveCascadedBindings(propertyValueObject, rowType, colID, rowID, true);
						iPropertyValue.SetOverrideValue(iPropertyValue.GetActualPropertyValue());
					}

					// The new value is set, and the tooltip refreshed, only after the override
					// bookkeeping is done.
					iPropertyValue.SetPropertyValue(convPropValue);
					
					SetCellToolTipText(iPropertyValue, gridControl.Model[iRow, iCol], rowUIUOM);
					
					// Override records are keyed by the property's own ID, the component ID of the
					// row and the mode.
					object propObjTemp = BELLATORModel.GetPropertyObject(rowType, colID, rowID);
					if(propObjTemp != null)
					{
						IProperty compObjTemp = propObjTemp as IProperty;
						string propID		= compObjTemp.GetID();
						PopulateOverrides(iPropertyValue, propID, rowID, modeID, propDefUomID);
					}
				}
			}

			// Also returns true when no value object exists for the cell.
			return true;
		}
		private bool cascadeChangesToPropValues(GridControl gridControl, GridControlManager gridControlManager, int iRow, int iCol )
		{
			// Runs the same override path as changePropertyValue with an empty value and no
			// data-type check. The Delete key handler uses it to clear cells.
			string propValue		= "";

			ArrayList arrSortManagerList	= gridControlManager.SortManagerList;
			ArrayList arrColHeaderCellList	= gridControlManager.ColHeaderCellList;

			IOSortManager sortManagerObject = arrSortManagerList[iRow - DATA_ROW_START] as IOSortManager;

			string rowID					= sortManagerObject.ID;
			Type rowType					= sortManagerObject.ObjectType;

			ColHeaderCell headerCell		= arrColHeaderCellList[iCol - DATA_COL_START] as ColHeaderCell; 

			string modeID					= headerCell.ModeID;
			string colID					= headerCell.ID;

			object propertyValueObject		= BELLATORModel.GetPropertyValueObject(rowType, modeID, colID, rowID);

			if(propertyValueObject != null)
			{
				IPropertyValue iPropertyValue	= propertyValueObject as IPropertyValue;

				string propUomID				= iPropertyValue.GetUOMID();

				// The UI UOM comes from the row's sort manager here, not from the column's header
				// cell.
				string rowUIUOM					= sortManagerObject.UIUOMId;

				string convPropValue			= iPropertyValue.GetPropertyValueForUOM(rowUIUOM, propUomID, propValue);

				if((iPropertyValue.SupportsOverride() == true) && (iPropertyValue.GetPropertyValue() != convPropValue))
				{
					bool oldOverrideState			= iPropertyValue.GetOverrideState();

					iPropertyValue.SetOverrideState(convPropValue);

					bool newOverrideState			= iPropertyValue.GetOverrideState();

					if((oldOverrideState != newOverrideState) && (modeID == "1"))
					{
						iPropertyValue.SetTrustedState("-1");
						_bellatorApp.SwapBindings(propertyValueObject, true);
						iPropertyValue.SetOverrideValue(iPropertyValue.GetActualPropertyValue());
					}

					if((oldOverrideState != newOverrideState) && (modeID != "1"))
					{
						iPropertyValue.SetTrustedState("-1");
						_bellatorApp.RemoveCascadedBindings(propertyValueObject, rowType, colID, rowID, true);
						iPropertyValue.SetOverrideValue(iPropertyValue.GetActualPropertyValue());
					}

					iPropertyValue.SetPropertyValue(convPropValue);
					
					//Display changes in tool tip
					SetCellToolTipText(iPropertyValue, gridControl.Model[iRow, iCol], rowUIUOM);

					object propObjTemp = BELLATORModel.GetPropertyObject(rowType, colID, rowID);
					if(propObjTemp != null)
					{
						IProperty compObjTemp = propObjTemp as IProperty;
						string propID		= compObjTemp.GetID();
						// New override records get the value's stored UOM here.
						PopulateOverrides(iPropertyValue, propID, rowID, modeID, propUomID);
					}
				}
			}
			// Always returns true.
			return true;
		}

		/// <summary>
		///  The input value for the property is validated against its data type
		/// </summary>
		/// <param name="iPropValue">
		/// IPropertyValue object
		/// </param>
		/// <param name="newVal">
		/// Input value for the property
		/// </param>
		/// <returns>
		/// True in case of success
		/// </returns>
		private bool inputOutputValidation(IPropertyValue iPropValue, string newVal)
		{
			// A null value, or one without a data type, is accepted without checking.
			if(iPropValue != null)
			{
				if(iPropValue.GetDataType() != null && iPropValue.GetDataType().Trim() != "")
				{
					ErrorInfo errorInfo = Validator.validateDataType(iPropValue.GetDataType(), newVal);

					// ErrorStatus true means the input failed the check; its message is shown and
					// false is returned.
					if( errorInfo.ErrorStatus == true)
					{
						string[] args=new string[1];
						args[0] = errorInfo.ErrorMsg;
						BELLATORMessagBox.ShowMessage( "SID_ERR_INFO","SID_LABEL", args, MessageBoxButtons.OK, MessageBoxIcon.Warning );
						return false;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Populate the overrides for the site component based on the property value and mode
		/// </summary>
		/// <param name="iPropValue">IPropertyValue object</param>
		/// <param name="propertyID">The id of the current site-component property</param>
		/// <param name="compID">The componentID for the current property</param>
		/// <param name="modeID">The modeID for the current property</param>
		/// <param name="sNewUOM">The new UOM of the overriden value</param>
		private void PopulateOverrides(IPropertyValue iPropValue, string propertyID, string compID, string modeID, string sNewUOM)
		{
			// An exact type check decides the collection: aggregate values keep their overrides in
			// AggregateOverrides, and every other type keeps them in Overrides. Both branches
			// follow the same steps.
			if(((object)(iPropValue)).GetType() == typeof(BELLATORAggregatePropertyValue))
			{
				BELLATORAggregateOverride overrideObject = BELLATORModel.ChildModel.AggregateOverrides.GetOverrideObjectByAggPropertyAndModeID(propertyID, modeID);
			
				// An active override replaces any existing record for the property and mode; the
				// existing record's UOM carries over to the new one.
				if(iPropValue.GetOverrideState() == true)
				{
					if(overrideObject != null)
					{
						sNewUOM															= overrideObject.UOM;
						BELLATORModel.ChildModel.AggregateOverrides.Remove						(overrideObject);
					}
					BELLATORAggregateOverride iOverride									= new BELLATORAggregateOverride();
					iOverride.ModeID												= modeID;
					iOverride.AggregatePropertyID										= propertyID;
					iOverride.AggregateID												= compID;

					string propUomID												= iPropValue.GetUOMID();

					// The pre and post values are the earlier overridden value and the current
					// actual value, both converted from the value's stored UOM into the record's
					// UOM.
					iOverride.PreOverrideValue										= iPropValue.GetPropertyValueForUOM(propUomID, sNewUOM, iPropValue.GetActualOverridedValue());
					iOverride.PostOverrideValue										= iPropValue.GetPropertyValueForUOM(propUomID, sNewUOM, iPropValue.GetActualPropertyValue());
					iOverride.UOM													= sNewUOM;
								
					string dataConfidenceLevelID									= null;

					// The confidence level is "3" for modes "1" and "2" and "1" for any other
					// mode; mode "4" gives "1", for example.
					if(modeID == "1" || modeID == "2")
					{
						dataConfidenceLevelID										= "3";
					}
					else
					{
						dataConfidenceLevelID										= "1";
					}

					iOverride.DataConfidenceLevelID									= dataConfidenceLevelID;

					BELLATORModel.ChildModel.AggregateOverrides.Add							(iOverride);
					// The handler is attached before the level is set, so
					// iPropValue_DataConfidenceValueChanged copies this and later changes into the
					// override record.
					iPropValue.DataConfidenceValueChanged							+= new EventHandler(iPropValue_DataConfidenceValueChanged);
					iPropValue.SetDataConfidenceLevelID								(dataConfidenceLevelID);
				}
				else
				{
					// With the override off, any existing record is removed and the confidence
					// handler detached.
					if(overrideObject != null)
					{
						iPropValue.DataConfidenceValueChanged						-= new EventHandler(iPropValue_DataConfidenceValueChanged);
						BELLATORModel.ChildModel.AggregateOverrides.Remove						(overrideObject);
					}
				}

				// The aggregate override points are refreshed whether or not a record changed.
				_bellatorApp.UpdateAggregateOverridePoints();
			}
			else
			{
				// Same steps for non-aggregate values, ending with UpdateOverridePoints.
				BELLATOROverride overrideObject = BELLATORModel.ChildModel.Overrides.GetOverrideObjectByPropertyAndModeID(propertyID, modeID);
			
				if(iPropValue.GetOverrideState() == true)
				{
					if(overrideObject != null)
					{
						sNewUOM															= overrideObject.UOM;
						BELLATORModel.ChildModel.Overrides.Remove								(overrideObject);
					}
					BELLATOROverride iOverride											= new BELLATOROverride();
					iOverride.ModeID												= modeID;
					iOverride.SiteComponentPropertyID								= propertyID;
					iOverride.SiteComponentID										= compID;

					string propUomID												= iPropValue.GetUOMID();

					iOverride.PreOverrideValue										= iPropValue.GetPropertyValueForUOM(propUomID, sNewUOM, iPropValue.GetActualOverridedValue());
					iOverride.PostOverrideValue										= iPropValue.GetPropertyValueForUOM(propUomID, sNewUOM, iPropValue.GetActualPropertyValue());
					iOverride.UOM													= sNewUOM;
								
					string dataConfidenceLevelID									= null;

					if(modeID == "1" || modeID == "2")
					{
						dataConfidenceLevelID										= "3";
					}
					else
					{
						dataConfidenceLevelID										= "1";
					}

					iOverride.DataConfidenceLevelID									= dataConfidenceLevelID;

					BELLATORModel.ChildModel.Overrides.Add									(iOverride);
					iPropValue.DataConfidenceValueChanged							+= new EventHandler(iPropValue_DataConfidenceValueChanged);
					iPropValue.SetDataConfidenceLevelID								(dataConfidenceLevelID);
				}
				else
				{
					if(overrideObject != null)
					{
						iPropValue.DataConfidenceValueChanged						-= new EventHandler(iPropValue_DataConfidenceValueChanged);
						BELLATORModel.ChildModel.Overrides.Remove								(overrideObject);
					}
				}

				_bellatorApp.UpdateOverridePoints();
			}
		}

		/// <summary>
		/// Gets the Object Data
		/// </summary>
		/// <param name="iRow">
		/// Index of the row
		/// </param>
		/// <param name="iCol">
		/// Index of the column
		/// </param>
		/// <param name="gridControlManager">
		/// GridManager object
		/// </param>
		/// <param name="colData">
		/// ColHeaderCell object
		/// </param>
		/// <param name="rowData">
		/// SortManager object
		/// </param>
		private void GetObjectData(GridControlManager gridControlManager, int iRow,int iCol, out ColHeaderCell colData, out IOSortManager rowData)
		{
			ArrayList arrSortManagerList		= gridControlManager.SortManagerList;
			ArrayList arrColHeaderCellList		= gridControlManager.ColHeaderCellList;

			// Maps a cell to its row and column entries by subtracting the data start offsets.
			// Callers must pass a data cell, because header cells give negative indexes.
			rowData								= arrSortManagerList[iRow - DATA_ROW_START] as IOSortManager;
			colData								= arrColHeaderCellList[iCol - DATA_COL_START] as ColHeaderCell ; 
		}

		/// <summary>
		/// Processes the menu items
		/// </summary>
		/// <param name="iProp">
		/// IProperty object
		/// </param>
		/// <param name="iPropValue">
		/// IPropertyValue object 
		/// </param>
		/// <param name="contMenu">
		/// ContextMenu object
		/// </param>
		private void ProcessMenuItems( IProperty iProp, IPropertyValue iPropValue, COR.ContextMenu contMenu  )
		{
			bool overrideState = iPropValue.GetOverrideState();
			ErrorCode errorCode = iPropValue.GetErrorCode();
			// Items are told apart by Index, their position in the menu. Position 0 is enabled
			// only for trended properties, positions 1 and 5 to 7 only while the value is
			// overridden, and positions 2 to 4 only while it is not.
			for(int itr = 0; itr < contMenu.MenuItems.Count; itr ++ )
			{
				COR.MenuItem menuItem = contMenu.MenuItems[itr];

				switch(menuItem.Index)
				{
					case 0:
						// Without a property, as after overrideValue's cases 2 to 7, position 0 is
						// disabled.
						if((object)iProp != null)
							menuItem.Enabled = iProp.GetTrended();
						else
							menuItem.Enabled = false;
						break;
					case 1:
						menuItem.Enabled = overrideState;
						break;
					case 2:
						menuItem.Enabled = ! overrideState;
						// An item is checked when the error code has the matching flag and the
						// override state fits. For example, VALIDATION_TRUSTED with no override
						// checks position 3, and with an override position 6.
						if( ( ( (int) (errorCode) & (int) (ErrorCode.VALIDATION_UNCERTAIN) ) == ( (int) (ErrorCode.VALIDATION_UNCERTAIN)  ) ) && ( ! overrideState ) )
						{
							menuItem.Checked = true;
						}
						break;
					case 3:
						menuItem.Enabled = ! overrideState;
						if( ( ( (int) (errorCode) & (int) (ErrorCode.VALIDATION_TRUSTED) ) == ( (int) (ErrorCode.VALIDATION_TRUSTED)  ) ) && ( ! overrideState ) )
						{
							menuItem.Checked = true;
						}
						break;
					case 4:
						menuItem.Enabled = ! overrideState;
						if( ( ( (int) (errorCode) & (int) (ErrorCode.VALIDATION_TEMPTRUSTED) ) == ( (int) (ErrorCode.VALIDATION_TEMPTRUSTED)  ) ) && ( ! overrideState ) )
						{
							menuItem.Checked = true;
						}
						break;
					case 5:
						menuItem.Enabled = overrideState;
						if( ( ( (int) (errorCode) & (int) (ErrorCode.VALIDATION_UNCERTAIN) ) == ( (int) (ErrorCode.VALIDATION_UNCERTAIN)  ) ) && ( overrideState ) )
						{
							menuItem.Checked = true;
						}
						break;
					case 6:
						menuItem.Enabled = overrideState;
						if( ( ( (int) (errorCode) & (int) (ErrorCode.VALIDATION_TRUSTED) ) == ( (int) (ErrorCode.VALIDATION_TRUSTED)  ) ) && ( overrideState ) )
						{
							menuItem.Checked = true;
						}
						break;
					case 7:
						menuItem.Enabled = overrideState;
						if( ( ( (int) (errorCode) & (int) (ErrorCode.VALIDATION_TEMPTRUSTED) ) == ( (int) (ErrorCode.VALIDATION_TEMPTRUSTED)  ) ) && ( overrideState ) )
						{
							menuItem.Checked = true;
						}
						break;

					default:
						break;
				}
				
			}
		}

		/// <summary>
		/// Sets the Cell style color to ForeColor and BackColor of IPropertyValue
		/// </summary>
		/// <param name="iPropValue">
		/// IPropertyValue object.
		/// </param>
		/// <param name="gsInfo">
		/// GridStyleInfo object
		/// </param>
		private void SetColor(IPropertyValue iPropValue, GridStyleInfo gsInfo)
		{
			// Copies the value's colors onto the cell style.
			gsInfo.BackColor			= iPropValue.GetBackColor();
			gsInfo.TextColor			= iPropValue.GetForeColor();

			Color boarderColor			= iPropValue.GetBorderColor();
			int noBorder				= iPropValue.GetBorderThickness();
			
			// A border thickness of 2 draws a thick solid border on the top and left edges. Any
			// other value leaves the existing borders as they are.
			if(noBorder == 2)
			{
				GridBorder border				= new GridBorder(GridBorderStyle.Solid, boarderColor, GridBorderWeight.Thick);
				gsInfo.Borders.Top				= border;
				gsInfo.Borders.Left				= border;
			}

			gsInfo.Font.Underline		= iPropValue.GetUnderLine();
		}

		/// <summary>
		/// Sets the Notification for Recorded Property
		/// </summary>
		/// <param name="iPropValue">
		/// IPropertyValue object.
		/// </param>
		/// <param name="gsInfo">
		/// Grid Style Info Object.
		/// </param>
		private void SetRecordedNotification(IPropertyValue iPropValue, GridStyleInfo gsInfo)
		{
			// The Excel-style tip marker reports recorded, trended or both, and is removed for a
			// value that is neither.
			_style = new GridExcelTipStyleProperties(gsInfo);
			if(iPropValue.GetIsRecorded() && iPropValue.GetIsTrended())
			{
				_style.ExcelTipText = BELLATORHeaderText.GetHeaderString("SID_RECORDED_AND_TRENDED");
			}
			else if(iPropValue.GetIsRecorded())
			{
				_style.ExcelTipText = BELLATORHeaderText.GetHeaderString("SID_RECORDED");
			}
			else if(iPropValue.GetIsTrended())
			{
				_style.ExcelTipText = BELLATORHeaderText.GetHeaderString("SID_TRENDED");
			}
			else
			{
				_style.ResetExcelTipText();
			}
		}
		
		private void SetCellToolTipText(IPropertyValue iPropValue, GridStyleInfo gsInfo, string uiUOMID)
		{
			// The tip is cleared first and then rebuilt from the value's actual property value,
			// not from the cell text.
			gsInfo.CellTipText = null;
			string propUomID	= iPropValue.GetUOMID();
			
			string propValue	= iPropValue.GetActualPropertyValue();

			string propertyID	= iPropValue.GetPropertyID();

			// The historian tag is looked up only when the value belongs to a site component
			// property and a historian mapping exists for the property ID.
			BELLATORSiteComponentProperty siteComponentPropObj = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(propertyID);

			// Values that do not belong to a site component property have no component and no
			// historian tag.
			BELLATORSiteComponent siteComponent = siteComponentPropObj == null ? null : BELLATORModel.SiteComponentsObj.GetSiteComponentByID(siteComponentPropObj.ComponentID);

			string equipmentTag = siteComponent == null ? null : siteComponent.EquipmentTag; 

			string sHistDataTag = null;
			

			BELLATORHistPropCompPropMapping histMapping = BELLATORModel.HistPropMaps.GetHistMapObjFromValID(propertyID);

			if(histMapping != null && siteComponentPropObj != null)
			{
				BELLATORHistData histData	= BELLATORModel.HistDatas.GetHistDataFromHistTagUID(siteComponentPropObj.HistTagID);

				if(histData != null)
				{
					sHistDataTag = histData.HistTag;
				}
				else
				{
					sHistDataTag = null;
				}
			}

			// Same display conversion as the cell text: only a set UI UOM that differs from the
			// stored UOM triggers it.
			if((uiUOMID != null) && ((uiUOMID.Trim())!= "") && 
				(uiUOMID != propUomID))
			{
				propValue = iPropValue.GetPropertyValueForUOM(propUomID, uiUOMID, propValue);
			}
			string sShown	= propValue;
			gsInfo.CellTipText	= sShown;
			// An overridden value shows two lines, the pre-override and the post-override value,
			// both in the UI UOM. A historian tag line is added only for mode "1".
			if(iPropValue.GetOverrideState() == true)
			{
				string prevOverridenValue	= iPropValue.GetActualOverridedValue();

				if((uiUOMID != null) && ((uiUOMID.Trim())!= "") && 
					(uiUOMID != propUomID))
				{
					prevOverridenValue = iPropValue.GetPropertyValueForUOM(propUomID, uiUOMID, prevOverridenValue);
				}
				string datafrmt     = iPropValue.GetDataType();
				sShown = BELLATORHeaderText.GetHeaderString("SID_PREOVERRIDEVALUE") + ":" + prevOverridenValue +
					"\n"+ BELLATORHeaderText.GetHeaderString("SID_POSTOVERRIDEVALUE") +":" + propValue;
				
				if(string.IsNullOrEmpty(sHistDataTag)== false)
				{
					if(iPropValue.GetModeID() == "1")
					{
						gsInfo.CellTipText = sShown + "\n"+ BELLATORHeaderText.GetHeaderString("SID_HISTTAG") + ":" + sHistDataTag;
					}
					else
					{
						gsInfo.CellTipText = sShown;
					}
				}
				else
				{
					gsInfo.CellTipText = sShown;
				}
			}
			else
			{
				// Without an override, the tip is the value alone, with the historian tag line
				// appended for mode "1".
				string datafrmt     = iPropValue.GetDataType();
				if(string.IsNullOrEmpty(sHistDataTag) == false && iPropValue.GetModeID() == "1")
				{
					gsInfo.CellTipText = sShown + "\n"+ BELLATORHeaderText.GetHeaderString("SID_HISTTAG") + ":" + sHistDataTag; 
				}
			}
		}

		/// <summary>
		/// Sets or clears the Excel-style recorded and trended markers on every data cell of one
		/// grid, with the same bounds as InitializePropertyValues. A false flag clears every
		/// marker.
		/// </summary>
		private void ResetDisplayFlag(GridControl gridControlInstance, GridControlManager gridControlManager, bool displayFlag)
		{
			int modeCount						= BELLATORModel.ProjectModes.Count;
			ArrayList arrSortManagerList		= gridControlManager.SortManagerList;
			ArrayList arrColHeaderCellList		= gridControlManager.ColHeaderCellList;

			Hashtable arrRowHeader				= gridControlManager.RowHeader;
			Hashtable arrColHeader				= gridControlManager.ColHeader;

			for(int iRow = DATA_ROW_START; iRow < (arrRowHeader.Count + DATA_ROW_START - 1); iRow++)
			{
				for(int iCol = DATA_COL_START; iCol < (arrColHeader.Count - DATA_COL_START + 1) * modeCount + DATA_COL_START; iCol++)
				{
					try
					{
						IOSortManager sortManagerObject = arrSortManagerList[iRow - DATA_ROW_START] as IOSortManager;

						string rowID			= sortManagerObject.ID;
						Type rowType			= sortManagerObject.ObjectType;

						ColHeaderCell headerCell = arrColHeaderCellList[iCol - DATA_COL_START] as ColHeaderCell;

						string modeID		= headerCell.ModeID;
						string colID		= headerCell.ID;
					
						object propertyValueObject	= null;
						propertyValueObject			= BELLATORModel.GetPropertyValueObject(rowType, modeID, colID, rowID);

						if(propertyValueObject != null)
						{
							IPropertyValue iPropertyValue = propertyValueObject as IPropertyValue;

							_style = new GridExcelTipStyleProperties(gridControlInstance[iRow, iCol]);
							if(displayFlag)
							{
								if(iPropertyValue.GetIsRecorded() && iPropertyValue.GetIsTrended())
								{
									_style.ExcelTipText = BELLATORHeaderText.GetHeaderString("SID_RECORDED_AND_TRENDED");
								}
								else if(iPropertyValue.GetIsTrended())
								{
									_style.ExcelTipText = BELLATORHeaderText.GetHeaderString("SID_TRENDED");
								}
								else if(iPropertyValue.GetIsRecorded())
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
					catch(Exception err)
					{
						// An error in one cell is logged at DEBUG level, and the loop continues.
						Valnoria.Utils.MessageLogger.Logger.LogMessage(typeof(GridSimpleViewController), "Exception in display recording/trending flag:- " + err.Message, Valnoria.Utils.MessageLogger.Logger.Level.DEBUG);
					}
				}
			}
		}
		#endregion Private Methods
		#region Class Properties

		/// <summary>
		/// Get or Set the GridManagerHash
		/// </summary>
		private Hashtable GridManagerHash
		{
			get { return _gridManagerHash; }
			set { _gridManagerHash = value; }
		}

		/// <summary>
		/// Get or Set the IO POV Panels Collection
		/// </summary>
		private ArrayList PanelCollection
		{
			get { return _pnlCollection; }
			set { _pnlCollection = value; }
		}

		/// <summary>
		///  Collection of the unselected records to hide.
		/// </summary>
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
				// Returns _gridPersistance, the instance that loads settings and records dragged
				// column moves.
				return _gridPersistance;
			}
			set
			{
				_gridPersistance = value;
			}
		}
		#endregion Class Properties

		#region Class Events

		/// <summary>
		/// Acceptes the changes of this property with mode
		/// </summary>
		/// <param name="sender">
		/// GridControl object
		/// </param>
		/// <param name="e">
		/// PopupClosedEventArgs object
		/// </param>
		private void gridControlInstance_CurrentCellCloseDropDown(object sender, PopupClosedEventArgs e )
		{
			// Confirms the drop-down choice as soon as the list closes, so UOM and EVV combo picks
			// take effect, then repaints.
			GridControl grid = sender as GridControl;
			grid.CurrentCell.ConfirmChanges();
			grid.Refresh();
		}

		/// <summary>
		/// Validates the changes of this property with mode
		/// </summary>
		/// <param name="sender">
		/// GridControl object
		/// </param>
		/// <param name="e">
		/// CancelEventArgs object
		/// </param>
		private void gridControlInstance_CurrentCellValidating(object sender, CancelEventArgs e)
		{
			GridControl grid = sender as GridControl;
			int iRow	= grid.CurrentCell.RowIndex;
			int iCol	= grid.CurrentCell.ColIndex;

			GridControlManager gridControlManager	= GridManagerHash[grid] as GridControlManager;

			if( gridControlManager == null )
				return;

			// UOM row cells right of the label column convert the displayed values; this change is
			// never cancelled.
			if(iRow == UOM_ROW && iCol > UOM_COL)
			{
				changePropertyValueForUOM( grid, gridControlManager, iRow, iCol );
			}
			// Data cells write the value back. A rejected value restores the cell and cancels,
			// which keeps the user in the cell.
			if(iRow >= DATA_ROW_START && iCol >= DATA_COL_START)
			{
				if(!changePropertyValue( grid, gridControlManager, iRow, iCol ))
				{
      
					grid.CurrentCell.ResetCurrentCellWithoutDeactivate();
					grid.CurrentCell.Refresh();
					e.Cancel = true;
				}
				
			}
		}

		/// <summary>
		/// Is executed when any change accepted
		/// </summary>
		/// <param name="sender">GridControl object</param>
		/// <param name="e">CancelEventArgs object</param>
		private void gridControlInstance_CurrentCellAcceptedChanges(object sender, CancelEventArgs e)
		{
			GridControl grid = sender as GridControl;

			// Column 2 holds the UOM label only in row 3, so edits in any other row set the
			// hosting form's static changed flag. Only InputOutputViews and ResultForm hosts get a
			// flag.
			if(grid[grid.CurrentCell.RowIndex, PROPERTIES_COL].Text != IOSchemes.UOM_HEADER_NAME)
			{
				if(grid.Parent.FindForm().GetType() == typeof(InputOutputViews))
				{
					InputOutputViews.BPropertyValChanged =  true;
				}
				else if(grid.Parent.FindForm().GetType() == typeof(ResultForm))
				{
					ResultForm.BIOViewsResultFormChange =  true;
				}
			}
		}
		
		/// <summary>
		/// Is called before a cell is editable to examine whether this cell is editable
		/// </summary>
		/// <param name="sender">GridControl object</param>
		/// <param name="e">CancelEventArgs object</param>
		private void gridControlInstance_CurrentCellStartEditing(object sender, CancelEventArgs e)
		{
			GridControl grid			= sender as GridControl;

			// Grids not in the hash are read-only.
			if(GridManagerHash[grid] == null)
			{
				e.Cancel = true;
				return;
			}

			int iRow					= grid.CurrentCell.RowIndex;
			int iCol					= grid.CurrentCell.ColIndex;

			// Header rows and columns, including the UOM combos in row 3, may be edited.
			if(iRow < DATA_ROW_START || iCol < DATA_COL_START)
				return;

			GridControlManager gridControlManager	= GridManagerHash[grid] as GridControlManager;

			ArrayList arrSortManagerList			= gridControlManager.SortManagerList;
			ArrayList arrColHeaderCellList			= gridControlManager.ColHeaderCellList;

			IOSortManager sortManagerObject			= arrSortManagerList[iRow - DATA_ROW_START] as IOSortManager;
	
			string rowID							= sortManagerObject.ID;
			Type rowType							= sortManagerObject.ObjectType;

			ColHeaderCell headerCell				= arrColHeaderCellList[iCol - DATA_COL_START] as ColHeaderCell;

			string modeID							= headerCell.ModeID;
			string colID							= headerCell.ID;
			object propertyValueObject				= BELLATORModel.GetPropertyValueObject(rowType, modeID, colID, rowID);
			
			// A data cell is editable only when a value exists and reports an editable state.
			if(propertyValueObject != null)
			{
				IPropertyValue iPropertyValue	= propertyValueObject as IPropertyValue;

				if(iPropertyValue.GetEditableState() == false)
					e.Cancel = true;
			}
			else
			{
				e.Cancel = true;
			}
		}

		/// <summary>
		/// Event called when clicked on cells to sort by column
		/// </summary>
		/// <param name="sender">GridControl object</param>
		/// <param name="e">GridCellClickEventArgs object</param>
		private void gridControlInstance_CellClick( object sender, GridCellClickEventArgs e )
		{
			if(e.MouseEventArgs.Button == MouseButtons.Left)
			{
				// Only a left click on the component-name heading at (1,1) sorts. LoadPanel raises
				// this click once per grid to fill it.
				if (e.RowIndex==1 && e.ColIndex==1)
				{	
					GridControl grid = sender as GridControl;
					grid.ResetVolatileData();
					grid.BeginUpdate();
					Cursor.Current = Cursors.WaitCursor;

					Cursor.Show ();
            
					if(GridManagerHash[grid] != null)
					{
						GridControlManager	gridControlManager	= GridManagerHash[grid] as GridControlManager;
					
						SortCol(e.ColIndex, grid, gridControlManager );
						// Values are rebound after sorting, because the rows moved.
						InitializePropertyValues(grid, gridControlManager);

						ArrayList arrSortManagerList			= gridControlManager.SortManagerList;

						// Hidden rows are rebuilt from each sort manager's IsVisible flag, as
						// hidden components may now sit on other rows. List entry itr maps to row
						// itr + 4.
						grid.RowHiddenEntries.Clear();
						for(int itr = 0; itr < arrSortManagerList.Count; itr ++)
						{
							IOSortManager sortManager	= arrSortManagerList[itr] as IOSortManager;
							if(! sortManager.IsVisible )
							{
								grid.RowHiddenEntries.Add(new GridRowHidden(itr + DATA_ROW_START));
							}
						}
					}
           
					grid.EndUpdate();
					Cursor.Hide();
				}
			}
		}

		/// <summary>
		/// This function populate the grids with property values
		/// </summary>
		/// <param name="source">
		/// An object that represents Source for the binding
		/// </param>
		/// <param name="target">
		/// An object that represents the target for the binding 
		/// </param>
		private void bindingManager_BindingCalled(object source, object target)
		{
			object sourceObj			= source;
			object targetObj			= target;
			// The binding target is the cell's style, which gives the grid and the cell position;
			// the row and column entries then locate the value.
			GridStyleInfo gsInfo		= target as GridStyleInfo;
			GridControl grid			= gsInfo.GetActiveGridView() as GridControl;
			int iRow					= gsInfo.CellIdentity.RowIndex;
			int iCol					= gsInfo.CellIdentity.ColIndex;

			if(GridManagerHash[grid] != null)
			{
				GridControlManager gridControlManager	= GridManagerHash[grid] as GridControlManager;
			
				IOSortManager sortManagerObject			= new IOSortManager();
				ColHeaderCell headerCell				= new ColHeaderCell();

				GetObjectData(gridControlManager, iRow, iCol, out headerCell, out sortManagerObject);

				object propObj					= BELLATORModel.GetPropertyObject(sortManagerObject.ObjectType, headerCell.ID, sortManagerObject.ID);

				string rowID					= sortManagerObject.ID;
				Type rowType					= sortManagerObject.ObjectType;
				string modeID				    = headerCell.ModeID;
				string colID				    = headerCell.ID;
				string UIUOMValue				= headerCell.UIUOMId;

				object propertyValueObject = BELLATORModel.GetPropertyValueObject(rowType, modeID, colID, rowID);

				if(propertyValueObject != null)
				{
					IPropertyValue iPropertyValue	= propertyValueObject as IPropertyValue;

					string propUomID				= iPropertyValue.GetUOMID();

					// Shows the value with the same UOM conversion and number formatting as
					// InitializePropertyValues, then refreshes the tooltip and colors.
					string sShowValue				= iPropertyValue.GetPropertyValue();

					if((UIUOMValue != null) && ((UIUOMValue.Trim()) != "") && 
						(UIUOMValue != propUomID))
					{
						sShowValue	= iPropertyValue.GetPropertyValueForUOM(propUomID, UIUOMValue, sShowValue);
					}

					string propertyDataType = iPropertyValue.GetDataType();
					if(propertyDataType == null || propertyDataType.Trim() == "")
					{
						sShowValue = Utilities.FormatNumber(sShowValue, _bellatorApp);
					}

					gsInfo.Text						= sShowValue;

					SetCellToolTipText(iPropertyValue, gsInfo, UIUOMValue);
					SetColor(iPropertyValue, grid.Model[iRow,iCol]);
				}
			}
		}

		/// <summary>
		/// Accepts and denies the rows moving with columns pinned
		/// </summary>
		/// <param name="sender">GridControl object</param>
		/// <param name="e">GridRangeMovingEventArgs object</param>
		private void gridControlInstance_RowsMoving(object sender, GridRangeMovingEventArgs e)
		{
			GridControl grid = sender as GridControl;

			// Moves that start or end in header rows are cancelled.
			if(e.Target < DATA_ROW_START || e.From < DATA_ROW_START)
			{
				e.Cancel = true;
			}
			else
			{
				// The move is recorded for persistence and applied to SortManagerList while the
				// grid rows move, so both stay aligned.
				_gutil._arrGridRowMove[0].Add(e.From);
				_gutil._arrGridRowMove[1].Add(e.Count);
				_gutil._arrGridRowMove[2].Add(e.Target);
				if(GridManagerHash[grid] != null)
				{
					GridControlManager gridControlManager		= GridManagerHash[grid] as GridControlManager;
			
					IOScreenUtilities.RowMovement(e.From, e.Target, e.Count, gridControlManager.SortManagerList, DATA_ROW_START);
				}
			}
		}

		/// <summary>
		/// This function populate the grids with property values when row moved
		/// </summary>
		/// <param name="sender">
		/// An object that represents grid control instance.
		/// </param> 
		/// <param name="e">
		/// Event arguments for the event.
		/// </param>
		private void gridControlInstance_RowsMoved(object sender, GridRangeMovedEventArgs e)
		{
			GridControl grid = sender as GridControl;

			if(GridManagerHash[grid] != null)
			{
				GridControlManager gridControlManager		= GridManagerHash[grid] as GridControlManager;
				// Values are rebound to the new row order. The sort marker in row 1 then goes back
				// to a plain header, because the rows are no longer in sorted order.
				InitializePropertyValues(grid, gridControlManager);
				if(grid.CurrentCell.IsEditing)
					grid.CurrentCell.EndEdit();
			
				for(int a=1;a<=grid.ColCount;a++)
					if (grid[PROPERTIES_ROW,a].CellType == "ColumnHeaderCell")
					{
						grid[PROPERTIES_ROW, a].CellType = "Header"; 
						break;
					}
			}
		}

		/// <summary>
		/// Creates the context menu
		/// </summary>
		/// <param name="sender">ContextMenu object</param>
		/// <param name="e">EventArgs object</param>
		private void contMenu_Popup( object sender, EventArgs e )
		{
			COR.ContextMenu contextMenu = sender as COR.ContextMenu;
			// Items are rebuilt on every popup for the current cell. A menu not opened from a
			// grid, or from an unknown grid, stays empty.
			contextMenu.MenuItems.Clear();

			GridControl grid = contextMenu.SourceControl as GridControl;

			if( grid == null )
				return;

			int iRow	= grid.CurrentCell.RowIndex;
			int iCol	= grid.CurrentCell.ColIndex;

			ColHeaderCell headerData	= new ColHeaderCell();
			IOSortManager sortManager	= new IOSortManager();

			if(GridManagerHash[grid] == null)
				return ;

			GridControlManager gridControlManager	= GridManagerHash[grid] as GridControlManager;

			// Component names on data rows (rows after 3) offer the record and trend windows.
			if(iCol == 1 && iRow > 3)
			{
				COR.MenuItem itmItemRecorded	= new System.Windows.Forms.MenuItem( BELLATORHeaderText.GetHeaderString("SID_RECORDE_PROP_VALUE"), new System.EventHandler( recordValue ) );
				contextMenu.MenuItems.Add      ( itmItemRecorded );

				COR.MenuItem itmItemTrended	= new System.Windows.Forms.MenuItem( BELLATORHeaderText.GetHeaderString("SID_TREND_PROP_VALUE"), new System.EventHandler( trendValue ) );
				contextMenu.MenuItems.Add      ( itmItemTrended );
			}
			// Data cells with a value offer View Trend, with one sub-item per scheme name.
			if(iRow >= DATA_ROW_START && iCol >= DATA_COL_START)
			{
				GetObjectData(gridControlManager, iRow, iCol, out headerData, out sortManager);
				object propertyValueObject		= BELLATORModel.GetPropertyValueObject(sortManager.ObjectType, headerData.ModeID,
					headerData.ID, sortManager.ID);

				if(propertyValueObject != null)
				{
					IProperty iProp			= BELLATORModel.GetPropertyObject(sortManager.ObjectType, 
						headerData.ID, sortManager.ID) as IProperty;
					IPropertyValue iPropValue = propertyValueObject as IPropertyValue;

					//Display the 'View Trend' context menu
					COR.MenuItem viewTrend	= new System.Windows.Forms.MenuItem( 
						BELLATORHeaderText.GetHeaderString("SID_VIEW_TREND") );
			
					//Create the sub menu items for the 'View Trend' context menu - 1 for each hashtable in the "Scheme Collection"
					foreach ( string strID in UserControlTrendOptions.HtSchemes.Keys )
					{                                                                     
						COR.MenuItem subMenu = new COR.MenuItem( strID, new System.EventHandler( this.viewTrend ) );          
						viewTrend.MenuItems.Add( subMenu );
					}                
					viewTrend.Index			= 0;
					contextMenu.MenuItems.Add( viewTrend );

					// Read-only values get View Trend only. Editable values also get the override
					// and trusted-state items; their final positions decide which case of
					// ProcessMenuItems and overrideValue applies to each.
					if(iPropValue.GetEditableState() == false)
					{
						ProcessMenuItems( iProp, iPropValue, contextMenu);
					}
					else
					{
						COR.MenuItem itmOverrideOff = new System.Windows.Forms.MenuItem( BELLATORHeaderText.GetHeaderString("SID_OVERRIDE_VAL_OFF"), new System.EventHandler( overrideValue ) );
						itmOverrideOff.Index		= 1;
						contextMenu.MenuItems.Add		( itmOverrideOff );

						COR.MenuItem itmUncertainInput = new System.Windows.Forms.MenuItem( BELLATORHeaderText.GetHeaderString("SID_UNCERTAIN_INPUT"), new System.EventHandler( overrideValue ) );
						itmUncertainInput.Index		= 2;
						contextMenu.MenuItems.Add		( itmUncertainInput );

						COR.MenuItem itmTrustedInput = new System.Windows.Forms.MenuItem( BELLATORHeaderText.GetHeaderString("SID_TRUSTED_INPUT"), new System.EventHandler( overrideValue ) );
						itmTrustedInput.Index		= 4;
						contextMenu.MenuItems.Add		( itmTrustedInput  );

						COR.MenuItem itmTempTrustedInput = new System.Windows.Forms.MenuItem( BELLATORHeaderText.GetHeaderString("SID_TEMP_TRUSTER_INPUT"), new System.EventHandler( overrideValue ) );
						itmTempTrustedInput.Index		= 5;
						contextMenu.MenuItems.Add		( itmTempTrustedInput  );

						COR.MenuItem itmUncertainOverride = new System.Windows.Forms.MenuItem( BELLATORHeaderText.GetHeaderString("SID_UNCERTAIN_OVERRIDE"), new System.EventHandler( overrideValue ) );
						itmUncertainOverride.Index		= 5;
						contextMenu.MenuItems.Add		( itmUncertainOverride );

						COR.MenuItem itmTrustedOverride = new System.Windows.Forms.MenuItem( BELLATORHeaderText.GetHeaderString("SID_TRUSTED_OVERRIDE"), new System.EventHandler( overrideValue ) );
						itmTrustedOverride.Index		= 6;
						contextMenu.MenuItems.Add		( itmTrustedOverride  );

						COR.MenuItem itmTempTrustedOverride = new System.Windows.Forms.MenuItem( BELLATORHeaderText.GetHeaderString("SID_TEMP_TRUSTER_OVERRIDE"), new System.EventHandler( overrideValue ) );
						itmTempTrustedOverride.Index		= 7;
						contextMenu.MenuItems.Add		( itmTempTrustedOverride  );
					
						ProcessMenuItems( iProp, iPropValue, contextMenu );
					}
				}
			}
		}

		/// <summary>
		/// The choice for the view trend is recognized and the trend is shown for the property
		/// </summary>
		/// <param name="sender">MenuItem object</param>
		/// <param name="e">EventArgs object</param>
		public void viewTrend( object sender, EventArgs e )
		{
			COR.MenuItem itmMenuItem = sender as COR.MenuItem;
			// The sub-item's text is the scheme name, used as the trend title. Its parent is the
			// View Trend item, through which the source grid is found.
			string strTitle          = itmMenuItem.Text;

			COR.MenuItem prntItemObject	= itmMenuItem.Parent as COR.MenuItem;
			COR.ContextMenu contextMenu	= prntItemObject.GetContextMenu();

			GridControl grid = contextMenu.SourceControl as GridControl;

			if(GridManagerHash[grid] == null)
				return ;

			int iRow	= grid.CurrentCell.RowIndex;
			int iCol	= grid.CurrentCell.ColIndex;

			ColHeaderCell headerData	= new ColHeaderCell();
			IOSortManager sortManager	= new IOSortManager();

			GridControlManager gridControlManager	= GridManagerHash[grid] as GridControlManager;
			
			GetObjectData(gridControlManager, iRow, iCol, out headerData, out sortManager);

			IProperty iProp				= BELLATORModel.GetPropertyObject(sortManager.ObjectType, 
				headerData.ID, sortManager.ID) as IProperty;

			if(iProp != null)
			{
				// The trend is shown for the property, the column's mode and the column's UI UOM.
				_bellatorApp.LRRUIManagerObj.ShowTrend(strTitle, iProp, headerData.ModeID, headerData.UIUOMId);
			}
		}

		/// <summary>
		/// The choice for the context menu is identified in the switch case and the property value is populated accordingly
		/// </summary>
		/// <param name="sender">MenuItem object</param>
		/// <param name="e">EventArgs object</param>
		public void overrideValue( object sender, EventArgs e )
		{
			COR.MenuItem itmMenuItem	= sender as COR.MenuItem;

			COR.ContextMenu contextMenu	= itmMenuItem.GetContextMenu();

			GridControl grid			= contextMenu.SourceControl as GridControl;

			if(GridManagerHash[grid] == null)
				return ;

			int iRow					= grid.CurrentCell.RowIndex;
			int iCol					= grid.CurrentCell.ColIndex;

			ColHeaderCell headerData	= new ColHeaderCell();
			IOSortManager sortManager	= new IOSortManager();

			GridControlManager gridControlManager	= GridManagerHash[grid] as GridControlManager;
			
			GetObjectData(gridControlManager, iRow, iCol, out headerData, out sortManager);
						
			object propertyValueObject	= BELLATORModel.GetPropertyValueObject(sortManager.ObjectType, headerData.ModeID,
				headerData.ID, sortManager.ID);

			if(propertyValueObject != null)
			{
				IPropertyValue iPropertyValue	= propertyValueObject as IPropertyValue;

				IProperty iProp	= null;

				// Dispatches on the item's menu position, the same positions ProcessMenuItems
				// reads.
				switch(itmMenuItem.Index)
				{
					case 1:
						// Position 1 turns the override off. Mode "1" restores its bindings and
						// other modes remove cascaded bindings; the pre-override value is put back
						// and the override record updated.
						iPropertyValue.SetOverrideState(false);

						if(headerData.ModeID == "1")
						{
							_bellatorApp.SwapBindings(propertyValueObject, false);
							iPropertyValue.SetPropertyValue(iPropertyValue.GetActualOverridedValue());
						}
						else
						{
							_bellatorApp.RemoveCascadedBindings(propertyValueObject, sortManager.ObjectType, headerData.ID, sortManager.ID, false);
							iPropertyValue.SetPropertyValue(iPropertyValue.GetActualOverridedValue());
						}
						object iPropObject = BELLATORModel.GetPropertyObject(sortManager.ObjectType,
							headerData.ID, sortManager.ID);
						if(iPropObject != null)
						{
							iProp	= iPropObject as IProperty;
							string propID		= iProp.GetID();
							PopulateOverrides(iPropertyValue, propID, sortManager.ID, headerData.ModeID, iPropertyValue.GetUOMID());
						}

						SetCellToolTipText(iPropertyValue, grid.Model[iRow, iCol],headerData.UIUOMId);
						break;
					case 2:
						// Positions 2 to 4 set the trusted state to "0", "1" and "2".
						iPropertyValue.SetTrustedState("0");
						break;
					case 3:
						iPropertyValue.SetTrustedState("1");
						break;
					case 4:
						iPropertyValue.SetTrustedState("2");
						break;

					case 5:
						// Positions 5 to 7 set confidence levels "3", "1" and "2" with trusted
						// state "-1".
						iPropertyValue.SetDataConfidenceLevelID("3");
						iPropertyValue.SetTrustedState("-1");
						break;
					case 6:
						iPropertyValue.SetDataConfidenceLevelID("1");
						iPropertyValue.SetTrustedState("-1");
						break;
					case 7:
						iPropertyValue.SetDataConfidenceLevelID("2");
						iPropertyValue.SetTrustedState("-1");
						break;
					default:
						break;
				}
				
				// Menu states and cell colors are refreshed. iProp is only set in case 1, so
				// otherwise View Trend becomes disabled.
				ProcessMenuItems( iProp, iPropertyValue, contextMenu );
				SetColor(iPropertyValue, grid.Model[iRow,iCol]);

			}
		}

		/// <summary>
		/// Opens the window to select the properties of the grid components to be recorded
		/// </summary>
		/// <param name="sender">MenuItem object</param>
		/// <param name="e">EventArgs object</param>
		public void recordValue( object sender, EventArgs e )
		{
			// A new window is created on each call and replaces the static reference.
			rsComponents				= new ResultComponentsWindow( false );
			isRecordEventSet = false;
			COR.MenuItem itmMenuItem	= sender as COR.MenuItem;

			GridControl grid			= ( itmMenuItem.Parent.GetContextMenu() ).SourceControl as GridControl;

			if(GridManagerHash[grid] == null)
				return ;

			int iRow					= grid.CurrentCell.RowIndex;
			int iCol					= grid.CurrentCell.ColIndex;

			GridControlManager gridControlManager	= GridManagerHash[grid] as GridControlManager;
			
			ArrayList arrSortManagerList			= gridControlManager.SortManagerList;

			BELLATORSiteComponents siteComponents		= new BELLATORSiteComponents();

			int rowsCount							= grid.RowCount;

			// Collects the distinct components of all data rows. Only objects whose exact type is
			// BELLATORSiteComponent are kept.
			for(int i = DATA_ROW_START; i <= rowsCount; i++)
			{
				IOSortManager sortManagerObject		= arrSortManagerList[i - DATA_ROW_START] as IOSortManager;

				Type compType						= sortManagerObject.ObjectType;
				string sCompID						= sortManagerObject.ID;
				object compObj						= BELLATORModel.GetComponentObject(compType, sCompID);
				
				if(compObj != null)
				{
					if(!(siteComponents).Contains(compObj))
					{
						if(compObj.GetType() == typeof(BELLATORSiteComponent))
							(siteComponents).Add(compObj);
					}
				}
			}

			ArrayList arrColHeaderCellList			= gridControlManager.ColHeaderCellList;
			BELLATORSiteComponentProperties reCompProps	= new BELLATORSiteComponentProperties();
			ArrayList indexArrList					= new ArrayList();

			int cols								= grid.ColCount ;

			foreach( BELLATORSiteComponent siteComp in siteComponents )
			{
				// Every data column is checked against each site component. A property is listed
				// once per PropertyID; properties without one are added each time they are met.
				for(int i = DATA_COL_START; i <= cols; i++)
				{
					ColHeaderCell headerCell			= arrColHeaderCellList[i - DATA_COL_START] as ColHeaderCell;

					string colID						= headerCell.ID;

					BELLATORSiteComponentProperty scProperty	= BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromMasterPropertyID(siteComp.SiteComponentID, colID);
					if(scProperty != null)
					{
                        if(scProperty.PropertyID != null)
                        {
                            if(!indexArrList.Contains(scProperty.PropertyID))
                            {
                                indexArrList.Add(scProperty.PropertyID);                    
                                reCompProps.Add(scProperty);
                            }
                        }
                        else
                        {
                            reCompProps.Add(scProperty);
                        }
					}
				}
			}
			rsComponents.PropertyCollection					= reCompProps;
			rsComponents.SiteComponents						= siteComponents;
			rsComponents.Text								= "Recorded Components Window :";
			if(!isRecordEventSet)
			{
				rsComponents.RecordedProperties += new ResultComponentsWindow.SelectedPropertiesChanged(rsComponents_RecordedProperties);
				isRecordEventSet = true;
			}
			// The window is modeless, owned by the main frame and not topmost; the selection comes
			// back through rsComponents_RecordedProperties.
			rsComponents.BindGrid();
			rsComponents.TopMost = false;
			rsComponents.Owner				= _bellatorApp.MainFrame;
			rsComponents.Show();
		}

		/// <summary>
		/// Opens the window to select the properties of the grid components to be trended
		/// </summary>
		/// <param name="sender">MenuItem object</param>
		/// <param name="e">EventArgs object</param>
		public void trendValue( object sender, EventArgs e )
		{
			// Same flow as recordValue for the trend window, whose RecordedProperties event goes
			// to rsComponents_TrendedProperties.
			rsComponentsTrend = new ResultComponentsWindow( true );
			isTrendEventSet = false;
			COR.MenuItem itmMenuItem	= sender as COR.MenuItem;

			GridControl grid			= ( itmMenuItem.Parent.GetContextMenu() ).SourceControl as GridControl;

			if(GridManagerHash[grid] == null)
				return ;

			int iRow					= grid.CurrentCell.RowIndex;
			int iCol					= grid.CurrentCell.ColIndex;

			GridControlManager gridControlManager	= GridManagerHash[grid] as GridControlManager;
			
			ArrayList arrSortManagerList			= gridControlManager.SortManagerList;

			BELLATORSiteComponents siteComponents		= new BELLATORSiteComponents();

			int rowsCount							= grid.RowCount;

			for(int i = DATA_ROW_START; i <= rowsCount; i++)
			{
				IOSortManager sortManagerObject		= arrSortManagerList[i - DATA_ROW_START] as IOSortManager;

				Type compType						= sortManagerObject.ObjectType;
				string sCompID						= sortManagerObject.ID;
				object compObj						= BELLATORModel.GetComponentObject(compType, sCompID);
				
				if(compObj != null)
				{
					if(!(siteComponents).Contains(compObj))
					{
						if(compObj.GetType() == typeof(BELLATORSiteComponent))
							(siteComponents).Add(compObj);
					}
				}
			}

			ArrayList arrColHeaderCellList			= gridControlManager.ColHeaderCellList;
			BELLATORSiteComponentProperties reCompProps	= new BELLATORSiteComponentProperties();
			ArrayList indexArrList					= new ArrayList();

			int cols								= grid.ColCount ;

			foreach( BELLATORSiteComponent siteComp in siteComponents )
			{
				for(int i = DATA_COL_START; i <= cols; i++)
				{
					ColHeaderCell headerCell			= arrColHeaderCellList[i - DATA_COL_START] as ColHeaderCell;

					string colID						= headerCell.ID;

					BELLATORSiteComponentProperty scProperty	= BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromMasterPropertyID(siteComp.SiteComponentID, colID);
					if(scProperty != null)
					{
                        if(scProperty.PropertyID!=null)
                        {
						    if(!indexArrList.Contains(scProperty.PropertyID))
						    {
							    indexArrList.Add(scProperty.PropertyID);                    
							    reCompProps.Add(scProperty);
						    }
                        }
                        else
                        {
                            reCompProps.Add(scProperty);
                        }
					}
				}
			}
			rsComponentsTrend.PropertyCollection					= reCompProps;
			rsComponentsTrend.SiteComponents						= siteComponents;
			rsComponentsTrend.Text									= "Trended Components Window :";
			if(!isTrendEventSet)
			{
				rsComponentsTrend.RecordedProperties += new ResultComponentsWindow.SelectedPropertiesChanged(rsComponents_TrendedProperties);
				isTrendEventSet = true;
			}
			rsComponentsTrend.BindGrid();
			rsComponentsTrend.TopMost = false;
			rsComponentsTrend.Owner				= _bellatorApp.MainFrame;
			rsComponentsTrend.Show();
		}
		/// <summary>
		/// Updates the override if the data confidence level is changed.
		/// </summary>
		/// <param name="sender">IPropertyValue object</param>
		/// <param name="e">EventArgs object</param>
		private void iPropValue_DataConfidenceValueChanged(object sender, EventArgs e)
		{
			IPropertyValue iPropValue	= sender as IPropertyValue;

			string modeID				= iPropValue.GetModeID();
			string propertyID			= iPropValue.GetPropertyID();

			// The exact runtime type picks the override collection: aggregate, grouped aggregate,
			// site component group (found by value ID alone) or plain overrides found by property
			// and mode.
			if(((object)(iPropValue)).GetType() == typeof(BELLATORAggregatePropertyValue))
			{
				BELLATORAggregateOverride overrideObject = BELLATORModel.ChildModel.AggregateOverrides.GetOverrideObjectByAggPropertyAndModeID(propertyID, modeID);

				if(overrideObject != null)
				{
					// An existing record takes the new level and the overrides window is told; the
					// matching points are refreshed even when no record exists.
					overrideObject.DataConfidenceLevelID = iPropValue.GetDataConfidenceLevelID();
					_bellatorApp.OverridesWindow.SetDataConfidanceLevel(overrideObject.ID);
				}

				_bellatorApp.UpdateAggregateOverridePoints();
			}
			else if(((object)(iPropValue)).GetType() == typeof(BELLATORAggregateGroupedPropertyValue))
			{
				BELLATORAggGroupOverride overrideObject = BELLATORModel.ChildModel.GroupAggOverrides.GetOverrideObjectByAggPropertyAndModeID(propertyID, modeID);

				if(overrideObject != null)
				{
					overrideObject.DataConfidenceLevelID = iPropValue.GetDataConfidenceLevelID();
					_bellatorApp.OverridesWindow.SetDataConfidanceLevel(overrideObject.ID);
				}

				_bellatorApp.UpdataGrpAggOverridePoints();
			}
			else if(((object)(iPropValue)).GetType() == typeof(BELLATORSiteComponentGroupPropertyValue))
			{
				BELLATORGroupOverride overrideObject = BELLATORModel.ChildModel.GroupOverrides.GetOverrideObjectByValueID(propertyID);

				if(overrideObject != null)
				{
					overrideObject.DataConfidenceLevelID = iPropValue.GetDataConfidenceLevelID();
					_bellatorApp.OverridesWindow.SetDataConfidanceLevel(overrideObject.ID);
				}

				_bellatorApp.UpdateGrpOverridePoints();
			}
			else
			{
				BELLATOROverride overrideObject   = BELLATORModel.ChildModel.Overrides.GetOverrideObjectByPropertyAndModeID(propertyID, modeID);

				if(overrideObject != null)
				{
					overrideObject.DataConfidenceLevelID = iPropValue.GetDataConfidenceLevelID();
					_bellatorApp.OverridesWindow.SetDataConfidanceLevel(overrideObject.ID);
				}

				_bellatorApp.UpdateOverridePoints();
			}
		}

		private void gridManager_ForeColorChanged(object sender, ColorEventArgs e)
		{
			GridControlManager gridContManager	= sender as GridControlManager;

			// Finds the grid whose manager raised the event by scanning GridManagerHash, then
			// applies the value's fore color to the event's cell.
			IDictionaryEnumerator iEnum			= GridManagerHash.GetEnumerator();

			while (iEnum.MoveNext()) 
			{		
				GridControlManager gridCntMnger	= iEnum.Value as GridControlManager; 

				if(gridCntMnger == gridContManager)
				{
					GridControl grid			= iEnum.Key as GridControl;
					IPropertyValue iPropValue	= e.PropValueObj as IPropertyValue;
					grid.Model[e.Row, e.Col].TextColor = iPropValue.GetForeColor();
					return;
				}
			}
		}

		private void gridManager_BackColorChanged(object sender, ColorEventArgs e)
		{
			GridControlManager gridContManager	= sender as GridControlManager;

			// Same reverse lookup, applying the value's back color.
			IDictionaryEnumerator iEnum			= GridManagerHash.GetEnumerator();

			while (iEnum.MoveNext()) 
			{		
				GridControlManager gridCntMnger	= iEnum.Value as GridControlManager; 

				if(gridCntMnger == gridContManager)
				{
					GridControl grid			= iEnum.Key as GridControl;
					IPropertyValue iPropValue	= e.PropValueObj as IPropertyValue;
					grid.Model[e.Row, e.Col].BackColor = iPropValue.GetBackColor();
					return;
				}
			}
		}

		private void gridControlInstance_ResizingColumns(object sender, GridResizingColumnsEventArgs e)
		{
			GridControl gridControl			= sender as GridControl;

			// The utility decides from the resize's left column whether the resize is cancelled.
			if(IOScreenUtilities.StopResizeHiddenColumns(gridControl, e.Columns.Left))
				e.Cancel					= true;
		}

		private void gridControlInstance_SelectionChanged(object sender, GridSelectionChangedEventArgs e)
		{
			GridControl gridControl			= sender as GridControl;

			// Only selections that start in header row 0 at a data column are handled; any other
			// selection disables the column-move buttons.
			if(e.Range.Top == HEADER_ROW && e.Range.Left >= DATA_COL_START)
			{

				// Reasons other than SelectAll return early and leave the buttons as they are.
				if(e.Reason != GridSelectionReason.SelectAll)
				{
					return;
				}

				// Visible modes are those with ViewSelection set; the first and the last give the
				// mode IDs the selection must start and end on.
				int noOfModesSelected			= 0;
				ArrayList selectedRanges		= new ArrayList();
				foreach (BELLATORMode mode in BELLATORModel.ProjectModes )
				{
					if (mode.ViewSelection == true)
					{
						noOfModesSelected++;
						selectedRanges.Add(mode);
					}
				}
				string startMode			= null;
				string endMode				= null;
				if(selectedRanges.Count > 0)
				{
					BELLATORMode modeStart = selectedRanges[0] as BELLATORMode;
					BELLATORMode modeEnd = selectedRanges[selectedRanges.Count-1] as BELLATORMode;
					startMode	= modeStart.ModeId;
					endMode		= modeEnd.ModeId;
				}
				if(GridManagerHash[gridControl] != null)
				{
					GridControlManager gridControlManager		= GridManagerHash[gridControl] as GridControlManager;

					ArrayList arrColHeaderCellList				= gridControlManager.ColHeaderCellList;
			
					ColHeaderCell headerCell1					= arrColHeaderCellList[e.Range.Left - DATA_COL_START] as ColHeaderCell;
					ColHeaderCell headerCell2					= arrColHeaderCellList[e.Range.Right - DATA_COL_START] as ColHeaderCell;
					//so as to make sure all the cells out of visible ranges are selected the check must
					//be done on the beginning and end of the ranges
					if(headerCell1.ModeID == startMode && headerCell2.ModeID == endMode)
					{
						// A selection spanning the first to the last visible mode is widened to
						// cover hidden modes. Mode IDs count as numbers in column order: with
						// modes 1 to 4, modes 2 and 3 visible and columns 7 to 8 selected, both
						// offsets are 1, giving columns 6 to 9.
						BELLATORMode modeObjectStart		= BELLATORModel.ProjectModes[0];
						BELLATORMode modeObjectEnd		= BELLATORModel.ProjectModes[BELLATORModel.ProjectModes.Count-1];

						int startDif			= Int32.Parse(startMode, SymConverter.Culture) - Int32.Parse(modeObjectStart.ModeId, SymConverter.Culture);
						int endDif				= Int32.Parse(modeObjectEnd.ModeId, SymConverter.Culture) - Int32.Parse(endMode, SymConverter.Culture);

						int startCol			= e.Range.Left - startDif;
						int endCol				= e.Range.Right + endDif;
						// The widened range covers rows 0 to RowCount; only then are the move
						// buttons enabled.
						gridControl.Selections.ChangeSelection(gridControl.Selections.Ranges.ActiveRange, GridRangeInfo.Cells( 0, startCol, gridControl.RowCount, endCol ),false);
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
			GridControl gridControl		=	sender as GridControl;
			if(GridManagerHash[gridControl] != null)
			{
				GridControlManager gridControlManager		= GridManagerHash[gridControl] as GridControlManager;

				// ColHeaderCellList is reordered with the columns so the column-to-entry mapping
				// holds. The move is recorded in _gridPersistance even without a manager.
				IOScreenUtilities.ColMovement(e.From, e.Target, e.Count, gridControlManager.ColHeaderCellList , DATA_COL_START);
			}
			GridPersistance._arrGridColMove[0].Add(e.From);
			GridPersistance._arrGridColMove[1].Add(e.Count);
			GridPersistance._arrGridColMove[2].Add(e.Target);
			
		}

		private void gridControlInstance_KeyDown(object sender, KeyEventArgs e)
		{
			try
			{
				// A non-editable selected value clears this, which skips the prompt.
				bool  DeleteStatus = true;
				GridControl gridControl		=	sender as GridControl;	
				// Delete outside edit mode clears the active selection range as a whole.
				if (e.KeyCode == Keys.Delete && !gridControl.CurrentCell.IsEditing) 
				{
					GridRangeInfoList gRangeList = new GridRangeInfoList();
					gridControl.Selections.GetSelectedRanges(out gRangeList,true);
					int top = gRangeList.ActiveRange.Top;
					int bottom = gRangeList.ActiveRange.Bottom;
					int right = gRangeList.ActiveRange.Right;
					int left = gRangeList.ActiveRange.Left;
					GridControlManager gridControlManager = GridManagerHash[gridControl] as GridControlManager;
					ArrayList arrSortManagerList	= gridControlManager.SortManagerList;
					ArrayList arrColHeaderCellList	= gridControlManager.ColHeaderCellList;

					if(GridManagerHash[gridControl] == null) 
					{
						e.Handled = true;
						return;
					}
                    
					// A read-only value anywhere in the range prevents the delete. The break
					// leaves only the inner loop, but DeleteStatus stays false, so no prompt
					// appears.
					for(int i=top;i<=bottom;i++)
					{
						for(int j=left;j<=right;j++)
						{
							IOSortManager sortManagerObject = arrSortManagerList[i - DATA_ROW_START] as IOSortManager;
							string rowID			= sortManagerObject.ID;
							Type rowType			= sortManagerObject.ObjectType;

							ColHeaderCell headerCell = arrColHeaderCellList[j - DATA_COL_START] as ColHeaderCell;
							string modeID		= headerCell.ModeID;
							string colID		= headerCell.ID;						

							object propertyValueObject = BELLATORModel.GetPropertyValueObject(rowType, modeID, colID, rowID);
						
							if(propertyValueObject != null)
							{
								IPropertyValue iPropertyValue	= propertyValueObject as IPropertyValue;
								if(iPropertyValue.GetEditableState() == false)
								{
									e.Handled = true;
									DeleteStatus = false;
									break;
								}
							}				
						}
					}
					if (DeleteStatus)
					{
						// After the user confirms, each cell goes through
						// cascadeChangesToPropValues, which writes an empty value through the
						// override path.
						DialogResult res = BELLATORMessagBox.ShowMessage("SID_DELETE_VALUE","SID_LABEL",
							MessageBoxButtons.YesNo,MessageBoxIcon.Question);
						if (res == DialogResult.No)
						{
							e.Handled = true;
						}
						else
						{
							// Clears the selected cells only.
							for(int i=top;i<=bottom;i++)
							{
								for(int j=left;j<=right;j++)
								{
									cascadeChangesToPropValues( gridControl, gridControlManager, i, j );
								}
							}
						}
					}
				}
			}
			catch(Exception exc)
			{
				// Exceptions, such as from cells outside the data lists, are only logged at DEBUG
				// level.
				Valnoria.Utils.MessageLogger.Logger.LogMessage(typeof(IOScreenUtilities), exc.Message, Valnoria.Utils.MessageLogger.Logger.Level.DEBUG);
			}

		}

		private void gridControlInstance_CurrentCellKeyDown(object sender, KeyEventArgs e)
		{
			GridControl gridControl		= sender as GridControl;
			int iCol					= gridControl.CurrentCell.ColIndex;
			GridRangeInfoList gRangeList = new GridRangeInfoList();
			gridControl.Selections.GetSelectedRanges(out gRangeList,true);
			int iRow					= gRangeList.ActiveRange.Top;

			// Delete, Backspace and Ctrl+V are swallowed in header rows and columns, so headers
			// cannot be cleared or pasted over from the keyboard.
			if((iRow < DATA_ROW_START || iCol < DATA_COL_START)&& ( e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back || ( e.Control && e.KeyCode == Keys.V ) ))
			{
				e.Handled = true;
			}
		}

		private void gridControlInstance_CurrentCellKeyPress(object sender, KeyPressEventArgs e)
		{
			// Key handling is passed to the shared utility with the first data column.
			IOScreenUtilities.HandleUOMEditingKeyPress(sender, e, DATA_COL_START, true);
		}

		private void RunControllerObj_RunCycleCompleted(object sender, System.EventArgs e)
		{
		}

		private void gsInfo_Changed(object sender, Syncfusion.Styles.StyleChangedEventArgs e)
		{

			GridStyleInfo gsInfo		= sender as GridStyleInfo;
			// Raised for mode "0" cells of single-value properties. The text is copied into the
			// row's other columns holding the same property ID, so every mode column shows the
			// shared value.
			string propValue			= gsInfo.Text;

			GridControl grid			= gsInfo.GetActiveGridView() as GridControl;
			int iRow					= gsInfo.CellIdentity.RowIndex;
			int iCol					= gsInfo.CellIdentity.ColIndex;

			if(GridManagerHash[grid] != null)
			{
				GridControlManager gridControlManager	= GridManagerHash[grid] as GridControlManager;
			
				IOSortManager sortManagerObject			= new IOSortManager();
				ColHeaderCell headerCell				= new ColHeaderCell();

				GetObjectData(gridControlManager, iRow, iCol, out headerCell, out sortManagerObject);

				object propObj							= BELLATORModel.GetPropertyObject(sortManagerObject.ObjectType, headerCell.ID, sortManagerObject.ID);

				if(propObj != null)
				{
					IProperty propertyInstance	= propObj as IProperty;
					string colPropID			= propertyInstance.GetID();

					// Scans from the first data column; the i != iCol test skips the changed cell
					// itself.
					for(int i = DATA_COL_START; i < grid.ColCount; i++)
					{
						IOSortManager sortManagerObject1		= new IOSortManager();
						ColHeaderCell headerCell1				= new ColHeaderCell();

						GetObjectData(gridControlManager, iRow, i, out headerCell1, out sortManagerObject1);

						object propObj1							= BELLATORModel.GetPropertyObject(sortManagerObject1.ObjectType, headerCell1.ID, sortManagerObject1.ID);

						if(propObj1 != null)
						{
							IProperty propertyInstance1	= propObj1 as IProperty;
							string propID1				= propertyInstance1.GetID();

							if(propID1 == colPropID && i != iCol)
							{
								grid.Model[iRow,i].Text = propValue;
							}
						}
					}

				}
			}
		}

		private void gridControlInstance_Paint(object sender, PaintEventArgs e)
		{
			GridControl gridControl = sender as GridControl;
			if(GridManagerHash[gridControl] != null)
			{
				GridControlManager	gridControlManager	= GridManagerHash[gridControl] as GridControlManager;

				// Draws the manager's HeaderText, the component name and item count, across the
				// full grid width in row 0's band, using the column header style's font and color.
				Syncfusion.Windows.Forms.Grid.GridStyleInfo gridHeaderStyles=gridControl.BaseStylesMap["Column Header"].StyleInfo ;
				int left= gridControl.RowIndexToVScrollPixelPos(0);
				int top=gridControl.ColIndexToHScrollPixelPos(0);
				int height=gridControl.RowHeights.GetSize(0);

				System.Drawing.StringFormat sf = new System.Drawing.StringFormat();
            
				sf.Alignment		= System.Drawing.StringAlignment.Near;
				sf.LineAlignment	= System.Drawing.StringAlignment.Center;
				System.Drawing.Graphics g=e.Graphics;              
				int width = gridControl.Width;
				g.DrawString(gridControlManager.HeaderText, gridHeaderStyles.GdipFont, new System.Drawing.SolidBrush(gridHeaderStyles.TextColor), new System.Drawing.RectangleF(left, top, width , height),sf);
			}
		}

		private void _bellatorApp_ReconnectCompleted(object sender, EventArgs e)
		{
			// Refills every grid, so the cells show values from the model again after a reconnect.
			IDictionaryEnumerator iEnum = GridManagerHash.GetEnumerator();
			while(iEnum.MoveNext())
			{
				GridControl grid = (GridControl)iEnum.Key;
                GridControlManager gridControlManager = (GridControlManager)iEnum.Value;

                InitializePropertyValues(grid, gridControlManager);
			}
		}

		private void Model_ClipboardPaste(object sender, GridCutPasteEventArgs e)
		{
			GridModel model = sender as GridModel;
			// Ends any open edit before cells are written.
			model.CurrentCellInfo.GridView.CurrentCell.EndEdit();
			GridControl grid = model.CurrentCellInfo.GridView as GridControl;
			if(GridManagerHash[grid] == null)
				return ;
			
			GridControlManager gridControlManager	= GridManagerHash[grid] as GridControlManager;
			
			IDataObject _dataObject1 = Clipboard.GetDataObject();			
			// Only text is pasted. Rows split on CRLF and columns on tabs, and each selected range
			// is filled from its top-left cell.
			if (_dataObject1.GetDataPresent(typeof(string)))
			{
				String dataString=(string) _dataObject1.GetData(typeof(string));
				string dataString2 = dataString;
				string []arrRow = dataString2.Split( new string[]{"\r\n"}, StringSplitOptions.None );
				GridRangeInfoList cellList;
				if(grid.Selections.GetSelectedRanges(out cellList, true))
				{
					foreach(GridRangeInfo rangeInfo in cellList)
					{
						int iClipboardRow	= 0;
						for( int i = rangeInfo.Top; i <= rangeInfo.Bottom; i++ )
						{
							// Grid rows or columns beyond the clipboard data are left untouched.
							if(iClipboardRow >= arrRow.Length)
								break;
							string row		= arrRow[iClipboardRow ++];

							int iClipboardCol		= 0;

							string[] arrCol			= row.Split(new char[]{'\t'});

							for( int j = rangeInfo.Left; j <= rangeInfo.Right; j++ )
							{
								if(iClipboardCol >= arrCol.Length)
									break;
							
								string colText			= arrCol[iClipboardCol++];

								// Header cells use up a clipboard cell but are not written.
								if(i < DATA_ROW_START || j < DATA_COL_START)
									continue;

								ArrayList arrSortManagerList	= gridControlManager.SortManagerList;
								ArrayList arrColHeaderCellList	= gridControlManager.ColHeaderCellList;

								IOSortManager sortManagerObject = arrSortManagerList[i - DATA_ROW_START] as IOSortManager;

								string rowID					= sortManagerObject.ID;
								Type rowType					= sortManagerObject.ObjectType;

								ColHeaderCell headerCell		= arrColHeaderCellList[j - DATA_COL_START] as ColHeaderCell; 

								string colID					= headerCell.ID;
								string modeID					= headerCell.ModeID;
							
								BELLATORMode modeobj					= BELLATORModel.Modes.GetModeByID(modeID);

                                // Hidden mode columns do not use up a clipboard cell. Pasting
                                // "1\t2" over columns 3 to 5, with column 4's mode hidden, puts 1
                                // into column 3 and 2 into column 5.
                                if(!modeobj.ViewSelection)
                                {
                                    iClipboardCol--;
                                    continue;
                                }
                                else
                                {
                                    object propertyValueObject		= BELLATORModel.GetPropertyValueObject(rowType, modeID, colID, rowID);

                                    if(propertyValueObject != null)
                                    {
                                        IPropertyValue iPropertyValue	= propertyValueObject as IPropertyValue;

                                        // A read-only or missing value uses up its clipboard cell
                                        // and is skipped.
                                        if(iPropertyValue.GetEditableState() == false)
                                        {
                                            continue;
                                        }
                                    }
                                    else
                                    {
                                        continue;
                                    }

                                    grid[i, j].Text = colText;
                                    // The text is written into the cell, then passed through the
                                    // validation and override path.
                                    changePropertyValue(grid, gridControlManager, i, j, colText);
                                }
                            }
						}
					}
                    // Marked handled, so the grid's own paste does not also run.
                    e.Result = true;
                    e.Handled = true;
				}
			}
		}

		#endregion Class Events

        #region ResultComponents window : record/trend : event handlers
		private void rsComponents_RecordedProperties(RecordingEventArgs e)
		{
			// For each chosen component, properties whose master ID was selected are marked
			// recorded and explicitly unselected ones unmarked; others are left alone. Each
			// component's changes go out in one batch update.
			for(int i=0; i < e.SelectedSiteComponents.Count; i++)
			{
				IComponent componentObj			= e.SelectedSiteComponents[i] as IComponent;
				CustomCollection propertyList	= componentObj.GetProperties ();
				IEnumerator enumObj				= propertyList.GetEnumerator ();
                BELLATORSiteComponentProperties recordedList = new BELLATORSiteComponentProperties();
				while(enumObj.MoveNext())
				{
					IProperty propertyObj		= enumObj.Current as IProperty;

					string scMasterPropertyID	= propertyObj.GetMasterPropertyID();
					if (e.SelectedProperties.Contains(scMasterPropertyID))
					{
						propertyObj.SetRecorded	( true );
                      recordedList.Add(propertyObj);
					}
					else if(e.UnSelectedSiteProperties.Contains(scMasterPropertyID))
					{
						propertyObj.SetRecorded	( false );
                        recordedList.Add(propertyObj);
                    }
				}
                _bellatorApp.DBManagerObj.ExecuteBatchUpdate(recordedList);
			}
		}

		private void rsComponents_TrendedProperties(RecordingEventArgs e)
		{
			// Same as the recorded handler, but sets the trended flag.
			for(int i=0; i < e.SelectedSiteComponents.Count; i++)
			{
				IComponent componentObj			= e.SelectedSiteComponents[i] as IComponent;
				CustomCollection propertyList	= componentObj.GetProperties ();
				IEnumerator enumObj				= propertyList.GetEnumerator ();
			    BELLATORSiteComponentProperties trendedList = new BELLATORSiteComponentProperties();
				while(enumObj.MoveNext())
				{
					IProperty propertyObj		= enumObj.Current as IProperty;

					string scMasterPropertyID	= propertyObj.GetMasterPropertyID();
					if (e.SelectedProperties.Contains(scMasterPropertyID))
					{
						propertyObj.SetTrended	( true );
                        trendedList.Add(propertyObj);
					}
					else if(e.UnSelectedSiteProperties.Contains(scMasterPropertyID))
					{
						propertyObj.SetTrended	( false );
                        trendedList.Add(propertyObj);
                    }
				}
                _bellatorApp.DBManagerObj.ExecuteBatchUpdate(trendedList);
			}
		}
        #endregion ResultComponents window : record/trend

        #region Track Trend notification region
		private void gridManager_IsTrackChanged(object sender, ColorEventArgs e)
		{
		    // Ignored while the display flag is off.
		    if ( !_recTrendDisplayFlag ) return;
			GridControlManager gridContManager	= sender as GridControlManager;

			IDictionaryEnumerator iEnum			= GridManagerHash.GetEnumerator();

			while (iEnum.MoveNext()) 
			{		
				GridControlManager gridCntMnger	= iEnum.Value as GridControlManager; 

				if(gridCntMnger == gridContManager)
				{
					GridControl grid			= iEnum.Key as GridControl;
					IPropertyValue iPropValue	= e.PropValueObj as IPropertyValue;
					
					_style = new GridExcelTipStyleProperties(grid[e.Row,e.Col]);
					// The recorded state comes from the event and the trended state from the
					// value; the marker text is chosen from the two.
					if(e.IsRecordedValue && iPropValue.GetIsTrended())
					{
						_style.ExcelTipText = BELLATORHeaderText.GetHeaderString("SID_RECORDED_AND_TRENDED");
					}
					else if(iPropValue.GetIsTrended())
					{
						_style.ExcelTipText = BELLATORHeaderText.GetHeaderString("SID_TRENDED");
					}
					else if(e.IsRecordedValue)
					{
						_style.ExcelTipText = BELLATORHeaderText.GetHeaderString("SID_RECORDED");
					}
						
					else
					{
						_style.ResetExcelTipText();
					}

					return;
				}
			}
		}

		private void gridManager_IsTrendedChanged(object sender, ColorEventArgs e)
		{
		    if ( !_recTrendDisplayFlag ) return;
			GridControlManager gridContManager	= sender as GridControlManager;

			IDictionaryEnumerator iEnum			= GridManagerHash.GetEnumerator();

			while (iEnum.MoveNext()) 
			{		
				GridControlManager gridCntMnger	= iEnum.Value as GridControlManager; 

				if(gridCntMnger == gridContManager)
				{
					GridControl grid			= iEnum.Key as GridControl;
					IPropertyValue iPropValue	= e.PropValueObj as IPropertyValue;
					_style = new GridExcelTipStyleProperties(grid[e.Row,e.Col]);
					// Mirror of the track handler: the trended state comes from the event and the
					// recorded state from the value.
					if(e.IsTrendedValue && iPropValue.GetIsRecorded())
					{
						_style.ExcelTipText = BELLATORHeaderText.GetHeaderString("SID_RECORDED_AND_TRENDED");
					}
					else if(e.IsTrendedValue)
					{
						_style.ExcelTipText = BELLATORHeaderText.GetHeaderString("SID_TRENDED");
					}
					else if(iPropValue.GetIsRecorded())
					{
						_style.ExcelTipText = BELLATORHeaderText.GetHeaderString("SID_RECORDED");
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
		/// Calls the ResetDisplayFlag() to change the display flag
		/// </summary>
		/// <param name="displayFlag">
		/// A bool type value to retain the display flag
		/// </param>
		public void ResetRecordingTrendingDisplayFlag(bool displayFlag)
		{
			IDictionaryEnumerator iEnum			= GridManagerHash.GetEnumerator();

			while (iEnum.MoveNext()) 
			{		
				GridControlManager gridContManager	= iEnum.Value as GridControlManager; 
				GridControl grid					= iEnum.Key as GridControl;
				ResetDisplayFlag(grid, gridContManager, displayFlag);
				// The flag is set inside the loop, so with no grids it keeps its old value.
				_recTrendDisplayFlag				= displayFlag;
			}
		}
        #endregion Display recording/trending flag
	}
}
