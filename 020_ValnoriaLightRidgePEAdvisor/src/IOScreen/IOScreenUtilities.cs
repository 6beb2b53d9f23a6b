/*
 * Static helpers behind the IO screen's Syncfusion grids. Most methods take a Hashtable whose keys
 * are GridControl instances and whose values are GridControlManager objects, and walk every entry.
 * They find the active grid to export or print, hide rows and columns by ID or mode, reorder
 * manager lists after a drag, clear sort headers, resize columns and block edits of the unit row
 * or column. HideRows and HideColumns set IsVisible flags that Save later reads back, so hiding
 * must happen before saving. SplitComponents lays out site components and aggregates by type, and
 * SaveQuery and Save persist a search and its per-user settings through the app object's DB
 * manager.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using System.Collections;

using Valnoria.LightRidge.BusinessObjects;
using Valnoria.BusinessObjects;
using Valnoria.Globals.Enums;
using Valnoria.LightRidge.PEAdvisor;
using Syncfusion.Windows.Forms.Grid;
using Valnoria.LightRidge.PEAdvisor.GridUtilities;


namespace Valnoria.LightRidge.PEAdvisor.IOScreen
{
	/// <summary>
	/// Summary description for IOScreenUtilities.
	/// </summary>
	public class IOScreenUtilities
	{
		/// <summary>
		/// Number of column kinds SplitComponents fills. It has to agree with the two entries put
		/// into hashCollectionIndex and the two switch cases, because slots come from this value
		/// while the output column count comes from the hashtable.
		/// </summary>
		private static int SUPPORTED_COLLECTION_COUNT = 2;
		/// <summary>
		/// Maps an item type to its output column: site components to 0, aggregates to 1. It is
		/// filled once by the static constructor.
		/// </summary>
		private static Hashtable hashCollectionIndex = new Hashtable();
		
		private static Comparer _ioComparer = new Comparer();
		private static GridControlComparer _gridControlComparer = new GridControlComparer();

		/// <summary>
		/// Read once from the AppDomain's "AppObject" slot when the class is first used. The
		/// as-cast leaves it null if that slot is unset or holds another type, and it is never read
		/// again, so the slot must be filled before any method here runs.
		/// </summary>
		private static BELLATORApp _bellatorApp  = System.AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;

		/// <summary>
		/// Static Initializer
		/// </summary>
		static  IOScreenUtilities()
		{
			hashCollectionIndex.Add (typeof(BELLATORSiteComponent), 0);
			hashCollectionIndex.Add (typeof(BELLATORAggregate), 1); 

		}


		/// <summary>
		/// Builds a table with one row per distinct key and one column per supported kind, each
		/// cell holding that kind's items filtered by the row's key. Inputs that are not
		/// CustomCollection, or whose ItemType is not in hashCollectionIndex, are ignored, and a
		/// later input of the same item type replaces an earlier one. Example: site components
		/// keyed A, B, A and aggregates keyed B, C give rows A, B, C. So rowCount is 3, colCount is
		/// 2, and cell [1,0] holds site components filtered by B.
		/// </summary>
		public static object[,] SplitComponents(System.Collections.ArrayList custCollection, out int rowCount, out int colCount)
		{
			rowCount = 0;
			colCount = 0;

			ArrayList list = new ArrayList(SUPPORTED_COLLECTION_COUNT);
			// A kind missing from the input keeps an empty collection, so its column is empty.
			for( int i = 0; i < SUPPORTED_COLLECTION_COUNT; i++)
				list.Add(i == 0 ? (object)new BELLATORSiteComponents() : new BELLATORAggregates());

			foreach (object collObj in custCollection)
			{
				CustomCollection collection = collObj as CustomCollection;

				if (collection == null)
					continue;

				Type tp = collection.ItemType;
				if (hashCollectionIndex [tp] != null)
				{
					int index = (int)hashCollectionIndex[tp]; 
					list[index] = collection;
				}
			}

			if( list == null && list.Count == 0)   return null;

			// Maps row number to key string in order of first appearance: site component keys
			// first, then aggregate keys not already present. Each ContainsValue check scans every
			// key stored so far.
			Hashtable rowIndex = new Hashtable(); 
			int uniqueRowValue = 0; 
			for(int i = 0; i < list.Count; i++)
			{
				CustomCollection collection = list[i] as CustomCollection;
				switch( i)
				{
					case 0: 
						BELLATORSiteComponents siteComps = (object)collection as BELLATORSiteComponents;
						foreach(BELLATORSiteComponent  siteComp in siteComps)
						{
							// A null master component type becomes the empty string, so all such
							// items share one row keyed by "". Aggregates with no equipment type
							// fall into that same row.
							string uniqueRowKey = (siteComp.MasterComponentType == null) ? "" :siteComp.MasterComponentType.ToString(SymConverter.Culture);
							if (!rowIndex.ContainsValue(uniqueRowKey))
							{
								   rowIndex.Add(uniqueRowValue, uniqueRowKey);
								   uniqueRowValue++ ;
							}
						}
						break;

					case 1: 
						BELLATORAggregates aggrs= (object)collection as BELLATORAggregates;
						foreach(BELLATORAggregate aggr in aggrs)
						{
							// Aggregate keys share the row table with site component keys, so an
							// EquipmentTypeID string equal to an existing site component key
							// reuses that row instead of adding one.
							string uniqueRowKey = (aggr.EquipmentTypeID == null)? "" : aggr.EquipmentTypeID.ToString(SymConverter.Culture);
							if (!rowIndex.ContainsValue(uniqueRowKey))
							{
								rowIndex.Add(uniqueRowValue, uniqueRowKey);
								uniqueRowValue++;
							}
						}
						break;

				}
			}

			// Rows follow rowIndex numbering, and the loop below assigns every cell once per row
			// and kind.
			object[,] mainOutputCollectionArray = new object[uniqueRowValue, hashCollectionIndex.Count]; 
			rowCount = uniqueRowValue; 
			colCount = hashCollectionIndex.Count;


			for(int uniqueRow = 0; uniqueRow < uniqueRowValue ; uniqueRow++)
			{
				// Keys were stored as strings, so ToString returns the key unchanged.
				string uniqVal = rowIndex[uniqueRow].ToString();
				for(int i = 0; i < list.Count; i++)
				{
					CustomCollection collection = list[i] as CustomCollection;
					switch( i)
					{
						case 0: 
							BELLATORSiteComponents siteComps = (object)collection as BELLATORSiteComponents;
							BELLATORSiteComponents filteredSiteComps = 
								siteComps.FilterSiteComponentsByMasterComponentID(uniqVal); 
							
							mainOutputCollectionArray[uniqueRow, 0] = filteredSiteComps;
							break;

						case 1: 
							BELLATORAggregates aggrs= (object)collection as BELLATORAggregates;
							BELLATORAggregates filteredAggrs = 
								aggrs.FilterAggregatesByMasterComponentType(uniqVal); 

							mainOutputCollectionArray[uniqueRow, 1] = filteredAggrs;
							break;
					}
				}
			}

			return mainOutputCollectionArray;
           
		}

		/// <summary>
		/// To Set the Grid properties
		/// </summary>
		/// <param name="gridControlInstance"></param>
		public static void InitializeGrid(GridControl gridControlInstance)
		{
			// Header colours come from IOSchemes. Column 0 holds row headers, and column 1 is a
			// static, read-only column sized separately at the end. Rows 0 to 2 are read-only, and
			// rows 1 and 2 render as static text.
			gridControlInstance.BaseStylesMap["Column Header"].StyleInfo.BackColor = IOSchemes.COLUMN_HEADER_BACK_COLOR;
			gridControlInstance.BaseStylesMap["Column Header"].StyleInfo.TextColor = IOSchemes.COLUMN_HEADER_TEXT_COLOR;
			gridControlInstance.BaseStylesMap["Column Header"].StyleInfo.CellType = "Static";
			gridControlInstance.BaseStylesMap["Column Header"].StyleInfo.ReadOnly = true;
			gridControlInstance.BaseStylesMap["Row Header"].StyleInfo.BackColor 	      = IOSchemes.ROW_HEADER_BACK_COLOR;
			gridControlInstance.Properties.RowHeaders = true;
			// Row headers are shown, but without automatic numbers.
			gridControlInstance.NumberedRowHeaders  = false;
			gridControlInstance.AllowDragSelectedRows = true;

			gridControlInstance.BaseStylesMap["Row Header"].StyleInfo.Borders.Right = new GridBorder ( GridBorderStyle.Raised, SystemColors.WindowFrame);
			gridControlInstance.ColWidths.SetSize(0, IOSchemes.HEADER_COL_SIZE);
			gridControlInstance.BaseStylesMap["Header"].StyleInfo.BackColor = IOSchemes.HEADER_BACK_COLOR;

			// Static cell type makes these cells display-only. The ReadOnly settings that follow
			// also lock row 0, which is not made static.
			gridControlInstance.ColStyles[1].CellType = "Static";
			gridControlInstance.RowStyles[1].CellType = "Static"; 
			gridControlInstance.RowStyles[2].CellType = "Static"; 

			gridControlInstance.ColStyles[1].ReadOnly = true;
			gridControlInstance.RowStyles[0].ReadOnly = true;
			gridControlInstance.RowStyles[1].ReadOnly = true;
			gridControlInstance.RowStyles[2].ReadOnly = true;
 
			gridControlInstance.Model.Options.DefaultGridBorderStyle = GridBorderStyle.Raised;
			gridControlInstance.Model.Options.ExcelLikeSelectionFrame = false; 

			// Text in standard cells wraps and auto-sizes without trimming, and is centred
			// horizontally.
			gridControlInstance.BaseStylesMap["Standard"].StyleInfo.WrapText = true;
			gridControlInstance.BaseStylesMap["Standard"].StyleInfo.Trimming = System.Drawing.StringTrimming.None;
			gridControlInstance.BaseStylesMap["Standard"].StyleInfo.AutoSize = true;
			gridControlInstance.BaseStylesMap["Standard"].StyleInfo.HorizontalAlignment = GridHorizontalAlignment.Center;
			gridControlInstance.Properties.BackgroundColor = IOSchemes.GRID_BACK_COLOR;
			gridControlInstance.Properties.GridLineColor = IOSchemes.GRID_LINE_COLOR;
			gridControlInstance.DefaultGridBorderStyle = GridBorderStyle.Raised;
			gridControlInstance.Properties.Buttons3D = false;
			// Column 1 gets its own width, distinct from the header width given to column 0.
			gridControlInstance.ColWidths.SetSize(1,IOSchemes.ROW_HEADER_COL_SIZE);
		}

		
		/// <summary>
		/// Returns the first grid, in Hashtable order, whose current cell is active, or null if
		/// none is. Hashtable order is not defined, so if several grids have an active cell the one
		/// returned is not predictable. Nothing is exported here; the caller works with the
		/// returned grid.
		/// </summary>
		public static GridControl Export(Hashtable gridManagerHash)
		{
			IDictionaryEnumerator enumerator =  gridManagerHash.GetEnumerator();
			while(enumerator.MoveNext())
			{
				DictionaryEntry entry = (DictionaryEntry)enumerator.Current;
				GridControl gridControl = (GridControl)entry.Key; 
				
				// Get the  focued grid.
				if(gridControl.CurrentCell.IsActive)
				{
					return gridControl;

				}
			}

			return null;
		}

		/// <summary>
		/// To Print the GridControl
		/// </summary>
		/// <param name="gridManagerHash"></param>
		public static void Print(Hashtable gridManagerHash)
		{
			// Same search as Export. Prints only the first grid whose current cell is active,
			// passing false where PrintPreview passes true, and does nothing if no grid is active.
			IDictionaryEnumerator enumerator =  gridManagerHash.GetEnumerator();
			while(enumerator.MoveNext())
			{
				DictionaryEntry entry = (DictionaryEntry)enumerator.Current;
				GridControl gridControl = (GridControl)entry.Key; 
				
				// Get the  focued grid.
				if(gridControl.CurrentCell.IsActive)
				{
					GridControlPrint gridPrinter = new GridControlPrint();
					gridPrinter.PrintData(gridControl, false);
					
					return; 
				}
			}
		}

		/// <summary>
		/// To Print the Grid Preview
		/// </summary>
		/// <param name="gridManagerHash"></param>
		public static void PrintPreview(Hashtable gridManagerHash)
		{
			// Identical to Print except that PrintData receives true.
			IDictionaryEnumerator enumerator =  gridManagerHash.GetEnumerator();
			while(enumerator.MoveNext())
			{
				DictionaryEntry entry = (DictionaryEntry)enumerator.Current;
				GridControl gridControl = (GridControl)entry.Key; 
				
				// Get the  focued grid.
				if(gridControl.CurrentCell.IsActive)
				{
					GridControlPrint gridPrinter = new GridControlPrint();
					gridPrinter.PrintData(gridControl, true);
					
					return; 
				}
			}

		}

		/// <summary>
		///  To Hide the unselected Rows.
		/// </summary>
		/// <param name="arrayUnSelectedRecords"></param>
		/// <param name="GridManagerHash"></param>
		/// <param name="rowStart"></param>
		public static void HideRows(ArrayList arrayUnSelectedRecords, Hashtable GridManagerHash, int rowStart)
		{
			// For every grid, hidden rows are rebuilt from scratch: entries are cleared, then each
			// sort manager whose ID is in the list is flagged invisible and its row hidden. The
			// grid row is the manager's list index plus rowStart, so list order must match row
			// order. Example: rowStart 3 and an unselected manager at index 2 hides row 5.
			IDictionaryEnumerator enumerator = GridManagerHash.GetEnumerator();
			while(enumerator.MoveNext())
			{
				DictionaryEntry entry = (DictionaryEntry)enumerator.Current;
				GridControl gridControl		   =	(GridControl)entry.Key; 
				GridControlManager manager =	entry.Value as GridControlManager; 
				ArrayList sortManagerList = manager.SortManagerList; 
				gridControl.RowHiddenEntries.Clear();

				// Loop the SortManager List.
				for(int index = 0 ; index < sortManagerList.Count; index++)
				{
					IOSortManager ioManager  = sortManagerList[index] as IOSortManager;
					// Reset to visible first, so a record no longer in the unselected list shows
					// again. IsRowVisible reads this flag during Save.
					ioManager.IsVisible = true; 
					if( arrayUnSelectedRecords.Contains(ioManager.ID))
					{
						ioManager.IsVisible= false; 
						gridControl.RowHiddenEntries.Add(new GridRowHidden(index + rowStart)); 
					}
				}

				gridControl.Refresh(); 
			}
		}

		/// <summary>
		/// To Hide the unselected coulumns.
		/// </summary>
		/// <param name="arrayUnSelectedRecords"></param>
		/// <param name="GridManagerHash"></param>
		/// <param name="colStart"></param>
		public static void HideColumns(ArrayList arrayUnSelectedRecords, Hashtable GridManagerHash, int colStart)
		{
			// Column counterpart of HideRows: clears each grid's hidden columns and re-hides those
			// whose header ID is listed, at list index plus colStart. It updates the IsVisible
			// flags that IsColumnVisible reads. Unlike HideRows, it does not call Refresh.
			IDictionaryEnumerator enumerator = GridManagerHash.GetEnumerator();
			while(enumerator.MoveNext())
			{
				DictionaryEntry entry = (DictionaryEntry)enumerator.Current;
				GridControl gridControl = (GridControl)entry.Key; 
				GridControlManager manager =entry.Value as GridControlManager; 
				// Clearing here also removes columns hidden by HideModes, so HideModes must run
				// after this call to keep mode-based hiding.
				gridControl.ColHiddenEntries.Clear(); 
				ArrayList colHeaderCellList  = manager.ColHeaderCellList; 

				// Loop the ColHeader List.
				for(int index = 0 ; index < colHeaderCellList.Count; index++)
				{
					ColHeaderCell colHeaderCell = colHeaderCellList[index] as ColHeaderCell; 
					colHeaderCell.IsVisible = true; 
					if( arrayUnSelectedRecords.Contains(colHeaderCell.ID))
					{
						colHeaderCell.IsVisible = false; 
						gridControl.ColHiddenEntries.Add(new GridColHidden(index + colStart)); 
					}
				}
			}
		}

		/// <summary>
		/// To StopResizeHiddenColumns
		/// </summary>
		/// <param name="gridControl"></param>
		/// <param name="col"></param>
		/// <returns></returns>
		public static bool StopResizeHiddenColumns(GridControl gridControl, int col)
		{
			// Returns true when col is among the grid's hidden-column entries, found by a linear
			// scan. Example: with columns 4 and 7 hidden, col 7 gives true and col 5 gives false.
			GridColHiddenCollection colHiddenCollection = gridControl.ColHiddenEntries;
			GridColHiddenCollectionEnumerator colEnumerator = colHiddenCollection.GetEnumerator(); 
			while(colEnumerator.MoveNext())
			{
				GridColHidden hidden = colEnumerator.Current; 
				if(hidden.ColIndex == col)
				{
					return true; 
				}
			}
			return false;
		}
		/// <summary>
		/// To Hide the columns based on the Mode Selections.
		/// </summary>
		/// <param name="GridManagerHash"></param>
		/// <param name="colStart"></param>
		public static void HideModes(Hashtable GridManagerHash, int colStart)
		{
			// Collects the ModeId of every project mode whose ViewSelection is off.
			ArrayList arrayUnSelectedRecords = new ArrayList();
			// Loop the Modes.
			foreach(BELLATORMode mode in BELLATORModel.ProjectModes)
			{
				if(!mode.ViewSelection)				arrayUnSelectedRecords.Add(mode.ModeId); 	
			}
			
			//Hide the Columns. 
			IDictionaryEnumerator enumerator = GridManagerHash.GetEnumerator();
			// Hidden entries are added without clearing, so columns already hidden by HideColumns
			// stay hidden. Header IsVisible flags are not changed, so IsColumnVisible does not
			// reflect hiding by mode.
			while(enumerator.MoveNext())
			{
				DictionaryEntry entry = (DictionaryEntry)enumerator.Current;
				GridControl gridControl = (GridControl)entry.Key; 
				GridControlManager manager =entry.Value as GridControlManager; 
				ArrayList colHeaderCellList  = manager.ColHeaderCellList; 

				// Loop the ColHeader List.
				for(int index = 0 ; index < colHeaderCellList.Count; index++)
				{
					ColHeaderCell colHeaderCell = colHeaderCellList[index] as ColHeaderCell; 
					if( arrayUnSelectedRecords.Contains(colHeaderCell.ModeID))
					{
						gridControl.ColHiddenEntries.Add(new GridColHidden(index + colStart)); 
					}
				}

				gridControl.Refresh(); 
			}
		}

		/// <summary>
		/// To Save the quey
		/// </summary>
		/// <param name="name"></param>
		/// <param name="desc"></param>
		/// <param name="srchGroupLevel"></param>
		/// <param name="GridManagerHash"></param>
		/// <param name="searchQuery"></param>
		/// <param name="isPublished"></param>
		public static void SaveQuery(string name, String desc, BELLATORSearchGroupLevel srchGroupLevel, Hashtable GridManagerHash,SearchCriteria searchQuery, bool isPublished )
		{
			// For each criteria item property whose ItemPropertyID appears in a grid manager's
			// UIUOMHash, one visible unit record is added per matching grid. Its PropertyID is the
			// criteria property's own ID, and its unit ID comes from that hash.
			BELLATORSearchCriteriaItemProperties srchCriteriaItemProps = searchQuery.SearchCriteriaItemProps;
			BELLATORSearchCriteriaUserSpecificUIUOMs srchUIUOMs = new BELLATORSearchCriteriaUserSpecificUIUOMs();  
			
			// Loop the Item properties.
			foreach(BELLATORSearchCriteriaItemProperty itemProp in srchCriteriaItemProps)
			{
				IDictionaryEnumerator enumerator = GridManagerHash.GetEnumerator();
				while(enumerator.MoveNext())
				{
					DictionaryEntry entry = (DictionaryEntry)enumerator.Current;
					GridControlManager manager = entry.Value as GridControlManager; 

					if(manager.UIUOMHash.ContainsKey(itemProp.ItemPropertyID))
					{
						BELLATORSearchCriteriaUserSpecificUIUOM newObj = new BELLATORSearchCriteriaUserSpecificUIUOM();
						newObj.PropertyID = itemProp.ID; 
						newObj.UIUomID = (String)manager.UIUOMHash[itemProp.ItemPropertyID]; 
						newObj.IsVisible = true; 
						srchUIUOMs.Add(newObj); 
					}
				}
			}
		
			// The query is marked for insertion. Its ID then becomes both the new group level's
			// LevelID and the link's child, and the link's parent is the level passed in.
			searchQuery.SearchQuery.Name = name; 
			searchQuery.SearchQuery.Description = desc; 
			searchQuery.SearchQuery.ObjectState = DBOperation.Add; 

			BELLATORSearchGroupLevel searchGroupLevel  = new BELLATORSearchGroupLevel();
			searchGroupLevel.LevelID =   searchQuery.SearchQuery.ID;
			searchGroupLevel.Name		 =	 name; 
			searchGroupLevel.Description =	 desc; 
			searchGroupLevel.Type		 = "Query";
			
			searchGroupLevel.IsPublished = isPublished; 
			
			BELLATORSearchGroupLevelLink searchGroupLevelLink = new BELLATORSearchGroupLevelLink();
			searchGroupLevelLink.ChildID  =  searchQuery.SearchQuery.ID; 
			searchGroupLevelLink.ParentID = srchGroupLevel.LevelID;
			searchGroupLevelLink.ObjectState  = DBOperation.Add;
			
			// Commits run in sequence: query, level, link, then each criteria collection only when
			// it has items, all under the query's UserID. The unit records are committed last,
			// without a user ID. If one commit throws, those already made are not undone here.
			_bellatorApp.DBManagerObj.CommitObject(searchQuery.SearchQuery, searchQuery.UserID);
			_bellatorApp.DBManagerObj.CommitObject(searchGroupLevel, searchQuery.UserID);
			_bellatorApp.DBManagerObj.CommitObject(searchGroupLevelLink, searchQuery.UserID);
			if (searchQuery.SearchCriteriaModes.Count > 0 )
				_bellatorApp.DBManagerObj.CommitCollection(searchQuery.SearchCriteriaModes, searchQuery.UserID);
			if (searchQuery.SearchCriteriaLevels.Count > 0 )
				_bellatorApp.DBManagerObj.CommitCollection(searchQuery.SearchCriteriaLevels, searchQuery.UserID);
			if (searchQuery.SearchCriteriaItems.Count > 0 )
				_bellatorApp.DBManagerObj.CommitCollection(searchQuery.SearchCriteriaItems, searchQuery.UserID);
			if (searchQuery.SearchCriteriaItemProps.Count > 0 )
				_bellatorApp.DBManagerObj.CommitCollection(searchQuery.SearchCriteriaItemProps, searchQuery.UserID);
			if (searchQuery.SearchCriteriaAggrItems.Count > 0 )
				_bellatorApp.DBManagerObj.CommitCollection(searchQuery.SearchCriteriaAggrItems, searchQuery.UserID);
			if (searchQuery.SearchCriteriaMasterItems.Count > 0 )
				_bellatorApp.DBManagerObj.CommitCollection(searchQuery.SearchCriteriaMasterItems, searchQuery.UserID);
			if (searchQuery.SearchCriteriaCompTypes.Count > 0 )
				_bellatorApp.DBManagerObj.CommitCollection(searchQuery.SearchCriteriaCompTypes, searchQuery.UserID);
			if ( srchUIUOMs.Count > 0 )
				_bellatorApp.DBManagerObj.CommitCollection(srchUIUOMs);
			
		}
		
		/// <summary>
		/// To save the UIUOMs for the Columns
		/// </summary>
		/// <param name="searchID"></param>
		/// <param name="GridManagerHash"></param>
		/// <param name="isTransposed"></param>
		public static void Save(String searchID, Hashtable GridManagerHash, bool isTransposed)
		{
			// Loads this search's criteria item properties and items, filtered by the escaped ID,
			// plus all user-specific unit and item records with no filter. Lookups below search
			// those full collections.
			BELLATORSearchCriteriaItemProperties searchCriteriaItemsProperties = new BELLATORSearchCriteriaItemProperties();
			_bellatorApp.DBManagerObj.PopulateCollection(searchCriteriaItemsProperties, " where SearchCriteriaID = '" + EscapeSqlValue(searchID) + "'");

			BELLATORSearchCriteriaUserSpecificUIUOMs userSpecificUIUOMs = new BELLATORSearchCriteriaUserSpecificUIUOMs() ; 
			_bellatorApp.DBManagerObj.PopulateCollection(userSpecificUIUOMs); 

			BELLATORSearchCriteriaItems srchCriteriaItems =  new BELLATORSearchCriteriaItems(); 
			_bellatorApp.DBManagerObj.PopulateCollection(srchCriteriaItems, " where SearchCriteriaID = '" + EscapeSqlValue(searchID) + "'" );


			BELLATORSearchCriteriaUserSpecificItems userSpecificItems = new BELLATORSearchCriteriaUserSpecificItems(); 
			_bellatorApp.DBManagerObj.PopulateCollection(userSpecificItems); 


			foreach(BELLATORSearchCriteriaItemProperty itemProp in searchCriteriaItemsProperties)
			{
				IDictionaryEnumerator enumerator = GridManagerHash.GetEnumerator();
				while(enumerator.MoveNext())
				{
					DictionaryEntry entry = (DictionaryEntry)enumerator.Current;
					GridControlManager manager = entry.Value as GridControlManager; 

					// Only properties present in some grid's unit table are touched. When
					// transposed, properties run along columns, so their visibility comes from
					// column headers; otherwise it comes from row sort managers. Items below use
					// the opposite mapping.
					if(manager.UIUOMHash.ContainsKey(itemProp.ItemPropertyID))
					{
						BELLATORSearchCriteriaUserSpecificUIUOM userSpecificUIUOMObj = 
							userSpecificUIUOMs.GetUIUOMObjectByPropertyID(itemProp.ID); 
						// An existing record only has IsVisible refreshed; its UIUomID keeps the
						// loaded value.
						if(userSpecificUIUOMObj != null)
						{
							if(isTransposed)
								userSpecificUIUOMObj.IsVisible = IsColumnVisible(itemProp.ItemPropertyID,GridManagerHash); 
							else
								userSpecificUIUOMObj.IsVisible = IsRowVisible(itemProp.ItemPropertyID,GridManagerHash); 
							
							continue; 
						}
						else
						{ 
							// A new record takes its unit ID from the grid manager that matched.
							userSpecificUIUOMObj = new BELLATORSearchCriteriaUserSpecificUIUOM();
							userSpecificUIUOMObj.PropertyID = itemProp.ID; 
							if(isTransposed)	
								userSpecificUIUOMObj.IsVisible		= IsColumnVisible(itemProp.ItemPropertyID,GridManagerHash); 
							else
								userSpecificUIUOMObj.IsVisible		= IsRowVisible(itemProp.ItemPropertyID,GridManagerHash); 
				
							userSpecificUIUOMObj.UIUomID  = (String)manager.UIUOMHash[itemProp.ItemPropertyID]; 
							
							userSpecificUIUOMs.Add(userSpecificUIUOMObj); 
						}
					}
				}
			}

			// Every criteria item gets a user-specific record whether or not it is on a grid. An
			// ID found in no grid gets IsVisible false, because the visibility helpers return
			// false in that case.
			foreach(BELLATORSearchCriteriaItem item in srchCriteriaItems)
			{
				BELLATORSearchCriteriaUserSpecificItem userSpecificItem = 
					userSpecificItems.GetUIItemObjectByItemID(item.ID); 
				if(userSpecificItem != null)
				{
					if(isTransposed) 
						userSpecificItem.IsVisible =  IsRowVisible(item.ItemID, GridManagerHash);
					else
						userSpecificItem.IsVisible = IsColumnVisible(item.ItemID, GridManagerHash); 

					continue; 
				}
				else
				{
					userSpecificItem = new BELLATORSearchCriteriaUserSpecificItem();
					userSpecificItem.ItemID  = item.ID; 
					if(isTransposed) 
						userSpecificItem.IsVisible =  IsRowVisible(item.ItemID, GridManagerHash);
					else
						userSpecificItem.IsVisible = IsColumnVisible(item.ItemID, GridManagerHash); 
					userSpecificItems.Add(userSpecificItem); 
				}
			}

			// Only non-empty collections are committed. Both hold the records loaded unchanged as
			// well as those added or updated here.
			if(userSpecificItems.Count > 0 )
				_bellatorApp.DBManagerObj.CommitCollection(userSpecificItems);		

			if (userSpecificUIUOMs.Count >0)
				_bellatorApp.DBManagerObj.CommitCollection(userSpecificUIUOMs);		
		}

		/// <summary>
		/// Doubles single quotes so that a value can be placed inside a quoted SQL literal.
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		private static string EscapeSqlValue(string value)
		{
			// Example: a'b becomes a''b. A null ID returns null, which string concatenation turns
			// into empty text, so the filter becomes SearchCriteriaID = ''.
			return value == null ? null : value.Replace("'", "''");
		}

		/// <summary>
		/// To determine whether the Column is visible. 
		/// </summary>
		/// <param name="itemID"></param>
		/// <param name="GridManagerHash"></param>
		/// <returns></returns>
		private static bool IsColumnVisible(String itemID, Hashtable GridManagerHash)
		{
			// Returns the IsVisible flag of the first column header with this ID, searching grids
			// in Hashtable order and headers in list order. It returns false when no grid has such
			// a header. The flag is the one HideColumns last set.
			IDictionaryEnumerator enumerator = GridManagerHash.GetEnumerator();
			while(enumerator.MoveNext())
			{
				DictionaryEntry entry = (DictionaryEntry)enumerator.Current;
				GridControlManager gridControlManager =entry.Value as GridControlManager; 
				ArrayList colHeaders = gridControlManager.ColHeaderCellList; 
				
				for(int index = 0 ; index < colHeaders.Count; index++)
				{
					ColHeaderCell colHeader = colHeaders[index] as ColHeaderCell; 
					if( colHeader.ID == itemID)
					{
						return colHeader.IsVisible ; 
					}
				}
			}
			
			return false; 
		}

		/// <summary>
		/// To determine whether the row is visible.
		/// </summary>
		/// <param name="itemID"></param>
		/// <param name="GridManagerHash"></param>
		/// <returns></returns>
		private static bool IsRowVisible(String itemID, Hashtable GridManagerHash)
		{
			// Row counterpart: returns the IsVisible flag that HideRows set on the first sort
			// manager with this ID, or false if none matches.
			IDictionaryEnumerator enumerator = GridManagerHash.GetEnumerator();
			while(enumerator.MoveNext())
			{
				DictionaryEntry entry = (DictionaryEntry)enumerator.Current;
				GridControlManager gridControlManager =entry.Value as GridControlManager; 
				ArrayList sortManagers= gridControlManager.SortManagerList; 
				
				for(int index = 0 ; index < sortManagers.Count; index++)
				{
					IOSortManager sortManager = sortManagers[index] as IOSortManager; 
					if( sortManager.ID == itemID)
					{
						return sortManager.IsVisible ; 
					}
				}
			}
			
			return false; 
		}
		
		/// <summary>
		/// To Move the Rows
		/// </summary>
		/// <param name="oldIndex"></param>
		/// <param name="newIndex"></param>
		/// <param name="countOFItems"></param>
		/// <param name="sortManagerList"></param>
		/// <param name="rowStart"></param>
		public static void RowMovement(int oldIndex, int newIndex, int countOFItems, ArrayList sortManagerList,int rowStart)
		{									
			// Moves a block of countOFItems managers so its first item ends at grid row newIndex,
			// keeping block order. Grid rows become list positions by subtracting rowStart. Moving
			// up, each pass takes the block's current last item and inserts it at newIndex.
			// Example, rowStart 0: in list A B C D E, moving block C D from 2 to 0 moves D, then
			// C, to the front, giving C D A B E.
			int startingIndex = -1; 
			int endingIndex = -1; 
			if(oldIndex > newIndex)
			{
				startingIndex = oldIndex +(countOFItems - 1); 
				endingIndex = newIndex; 
			}
			else
			{
				startingIndex = oldIndex;  
				// Moving down, e.g. block A B from 0 to 2: endingIndex is 3, and A then B are
				// taken from position 0 and inserted at 3, giving C D A B E.
				endingIndex = newIndex + countOFItems - 1; 
			}
			
			for ( int index = 0; index <  countOFItems  ; index++)
			{
				// The source index stays fixed across passes because each removal shifts the next
				// block item into that slot.
				IOSortManager sortManagerInstance = (IOSortManager)sortManagerList[startingIndex- rowStart]; 
				sortManagerList.RemoveAt(startingIndex - rowStart); 
				sortManagerList.Insert(endingIndex -rowStart, sortManagerInstance); 
			}  
							
		}
		
		/// <summary>
		/// To Move the Columns.
		/// </summary>
		/// <param name="oldIndex"></param>
		/// <param name="newIndex"></param>
		/// <param name="countOFItems"></param>
		/// <param name="colList"></param>
		/// <param name="colStart"></param>
		public static void ColMovement(int oldIndex, int newIndex, int countOFItems, ArrayList colList, int colStart)
		{
			// Same block move as RowMovement, applied to column headers with colStart as the
			// offset. This keeps header order matching the grid column order that HideColumns and
			// IsColumnVisible rely on.
			int startingIndex = -1; 
			int endingIndex = -1; 
			if(oldIndex > newIndex)
			{
				startingIndex = oldIndex +(countOFItems - 1); 
				endingIndex = newIndex; 
			}
			else
			{
				startingIndex = oldIndex;  
				endingIndex = newIndex + countOFItems - 1; 
			}
			
			for ( int index = 0; index <  countOFItems  ; index++)
			{
				ColHeaderCell colHeader = (ColHeaderCell)colList[startingIndex- colStart]; 
				colList.RemoveAt(startingIndex - colStart); 
				colList.Insert(endingIndex -colStart, colHeader); 
			}  

		}

		/// <summary>
		/// To Clear the Sort for the Gridcontrol.
		/// </summary>
		/// <param name="GridManagerHash"></param>
		public static void ClearSort (Hashtable GridManagerHash)
		{
			IEnumerator enumerator =  GridManagerHash.GetEnumerator();
			while(enumerator.MoveNext())
			{
				DictionaryEntry entry = (DictionaryEntry)enumerator.Current;
				GridControl gridControlInstance = entry.Key as GridControl; 
				
				// An active edit is ended first, so it finishes before header cells change type.
				if(gridControlInstance.CurrentCell.IsEditing)
					gridControlInstance.CurrentCell.EndEdit();


				// Scans header row 1 from column 1 and turns only the first cell of type
				// "ColumnHeaderCell" back into a plain "Header", then stops. Any later such cells
				// in that row keep their type.
				for(int index = 1 ; index <= gridControlInstance.ColCount ; index++)
				{
					if(gridControlInstance[1,index].CellType == "ColumnHeaderCell")
					{
						gridControlInstance[1,index].CellType = "Header";
						break;
					}
				}
			}
		}

		public static void ResizeToFit(Hashtable GridManagerHash, int DATA_ROW_START, int DATA_COL_START)
		{
			IEnumerator enumerator =  GridManagerHash.GetEnumerator();
			while(enumerator.MoveNext())
			{
				DictionaryEntry entry = (DictionaryEntry)enumerator.Current;
				GridControl gridControlInstance = entry.Key as GridControl; 
				
				// Fits column widths to content from the first data cell to the grid's last row
				// and column, including header text.
				gridControlInstance.ColWidths.ResizeToFit(GridRangeInfo.Cells(DATA_ROW_START, DATA_COL_START, 
					gridControlInstance.RowCount, 
					gridControlInstance.ColCount),GridResizeToFitOptions.IncludeHeaders);
			}
		}


		/// <summary>
		/// Marks the key handled when the current cell lies on the unit column (normal layout) or
		/// the unit row (transposed), so the grid does not act on it; other cells are untouched.
		/// Example: uomIndex 2, not transposed, blocks column 2 but not row 2.
		/// </summary>
		public static void HandleUOMEditingKeyDown(object sender, KeyEventArgs e, int uomIndex,bool isTransposed)
		{
			GridControl gridControl = sender as GridControl; 
			int colIndex = gridControl.CurrentCell.ColIndex; 
			int rowIndex = gridControl.CurrentCell.RowIndex; 

			if(colIndex == uomIndex && !isTransposed)
			{
				e.Handled = true; 
				return; 
			}
			else if(rowIndex == uomIndex && isTransposed)
			{
				e.Handled = true; 
				return; 
			}
		}
		
		/// <summary>
		/// Same check for KeyPress, so typed characters are also kept out of the unit row or
		/// column.
		/// </summary>
		public static void HandleUOMEditingKeyPress(object sender, KeyPressEventArgs e, int uomIndex, bool isTransposed)
		{
			GridControl gridControl = sender as GridControl; 
			int colIndex = gridControl.CurrentCell.ColIndex; 
			int rowIndex = gridControl.CurrentCell.RowIndex; 

			if(colIndex == uomIndex && !isTransposed)
			{
				e.Handled = true; 
				return; 
			}
			else if(rowIndex == uomIndex && isTransposed)
			{
				e.Handled = true; 
				return; 
			}
		}


		/// <summary>
		/// Static, so one comparer instance is shared by every caller, and setting it replaces it
		/// for all of them.
		/// </summary>
		public static Comparer IOComparer
		{
			get { return _ioComparer; }
			set { _ioComparer = value;}
		}

		/// <summary>
		/// Shared the same way as IOComparer: one static instance for all callers.
		/// </summary>
		public static GridControlComparer GridComparer
		{
			get { return _gridControlComparer; }
			set { _gridControlComparer = value;}
		}
	}
}
