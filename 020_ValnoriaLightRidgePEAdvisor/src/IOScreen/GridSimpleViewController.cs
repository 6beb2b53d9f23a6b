/*
 * Builds one Syncfusion grid per row of a split component array and drives all editing in it. Each
 * distinct property becomes a row, and each component becomes a block of one column per project
 * mode. Rows 0 to 2 and columns 0 to 2 hold headers, property names and a UOM combo box, and
 * values start at row 3, column 3. Each grid is paired in GridManagerHash with a
 * GridControlManager whose SortManagerList and ColHeaderCellList map row r and column c back to
 * property, component and mode. Sorts, moves and edits keep those lists aligned with the grid.
 * Edits convert from the row's UI UOM to the stored UOM, may add or remove override records, and
 * refresh bindings, colours and tips.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Chart;
using Syncfusion.Drawing;
using Syncfusion.Styles;
using Valnoria.BusinessObjects;
using Valnoria.Globals.Enums;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects.Utilities;
using Valnoria.LightRidge.PEAdvisor;
using Valnoria.LightRidge.PEAdvisor.DataStore;
using Valnoria.LightRidge.PEAdvisor.UserControls;
using Valnoria.LightRidge.PEAdvisor.GridUtilities;
using Valnoria.Utils.MessageLogger;
using Valnoria.Utils;
using Valnoria.Utils.MessageDispatcher;
using Valnoria.Utils.Validator;
using Valnoria.Utils.HeaderDispatcher;
using IComponent = Valnoria.LightRidge.BusinessObjects.IComponent;

namespace Valnoria.LightRidge.PEAdvisor.IOScreen
{
	/// <summary>
	/// Implements IGridFactory. LoadPanel must run first, because every other public method walks
	/// the grids and managers it registers in GridManagerHash.
	/// </summary>
	public class GridSimpleViewController : IGridFactory
	{
		/// <summary>
		/// Grid layout indices. Column 1 holds property names and column 2 their UOM combo box. Row
		/// 1 holds component names and the Attribute/UOM labels, and row 2 the mode names. Data
		/// cells begin at row 3, column 3. Methods also combine these (HEADER_ROW + 1 for row 1,
		/// HEADER_ROW + 2 for row or column 2, UOM_ROW in ChangeUOMSet), so changing one value
		/// shifts more cells than its name suggests.
		/// </summary>
		private const int PROPERTIES_COL = 1;
		private const int MODES_ROW = 2;
		private const int COMPONENT_ROW = 1;
		private const int HEADER_ROW = 0;
		private const int COL_SPAN = 2;
		private const int UOM_COL = 2;
		private const int UOM_ROW = 2;
		private const int DATA_COL_START = 3;
		private const int DATA_ROW_START = 3;
		/// <summary>
		/// Rows 0 to 1 and columns 0 to 1 are frozen, so component names and property names stay in
		/// view while the rest scrolls.
		/// </summary>
		private const int FREEZE_ROW_START = 0;
		private const int FREEZE_ROW_END = 1;
		private const int FREEZE_COL_START = 0;
		private const int FREEZE_COL_END = 1;
		//------------------------------------

		//------------------------------------
		private BELLATORApp _bellatorApp;
		/// <summary>
		/// Replaced for every grid LoadPanel builds, so only the last controller stays referenced
		/// here; each grid keeps its own in its mouse controller dispatcher.
		/// </summary>
		private CommentMouseController _commentMouseControler;
		/// <summary>
		/// Scratch wrapper, rebuilt by every method that sets or clears a cell's Excel-style tip;
		/// it carries nothing from one call to the next.
		/// </summary>
		private GridExcelTipStyleProperties _style; 

		//------------------------------------
		private ArrayList _pnlCollection = new ArrayList();

		//-------------------------------
		private Hashtable _gridManagerHash = new Hashtable();

		//-----------------------
		private SearchCriteria _searchCriteria = new SearchCriteria();

		//-----------------------
		private ArrayList _unSelectedRecords = new ArrayList();
		/// <summary>
		/// _gridPersistance restores saved layout in LoadPanel and logs column drags from
		/// gridControlInstance_ColsMoving. _gutil logs row drags and toolbar column moves and
		/// writes the settings in both Save overloads.
		/// </summary>
		private GridPersistanceUtil _gridPersistance = new GridPersistanceUtil();
		/// <summary>
		/// Per-user UI UOM choices for search criteria items, filled from the database in
		/// LoadPanel. createHeaders prefers them over a property's own UI UOM.
		/// </summary>
		private BELLATORSearchCriteriaUserSpecificUIUOMs _searchCriteriaUserSpecficUIUOMs = new BELLATORSearchCriteriaUserSpecificUIUOMs();
		/// <summary>
		/// Gates gridManager_IsTrackChanged and gridManager_IsTrendedChanged. When false,
		/// recording/trending tips are not updated on change. Set by
		/// ResetRecordingTrendingDisplayFlag.
		/// </summary>
		private bool _recTrendDisplayFlag = true;
		/// <summary>
		/// Static, so it holds the last recording window opened by any controller. recordValue and
		/// trendValue create a fresh window on every call and overwrite these.
		/// </summary>
		public static ResultComponentsWindow rsComponents;
		public static ResultComponentsWindow rsComponentsTrend;
		private GridPersistanceUtil _gutil = null;
		/// <summary>
		/// Reset to false each time a new window is made, so the selection handler is added once
		/// per window.
		/// </summary>
		private bool isRecordEventSet=false;
		private bool isTrendEventSet=false;
		/// <summary>
		/// Reads the application object stored in the AppDomain under "AppObject". LoadPanel and
		/// most handlers need it to be a BELLATORApp.
		/// </summary>
		public GridSimpleViewController()
		{
			_bellatorApp =  AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
			_gutil = new GridPersistanceUtil();
		}

		//--------------------------------------
		public void LoadPanel(ArrayList custCollection, BELLATORSearchCriteriaItemProperties srchCriteriaItemProperties)
		{
			int iRowCount = 0;
			int iColCount = 0;
			// SplitComponents returns a 2-D array of component collections plus its row and column
			// counts. Each array row becomes its own grid in its own panel, and the array columns
			// are component groups laid side by side in that grid.
			object[,] objComponentCollection = IOScreenUtilities.SplitComponents(custCollection, out iRowCount, out iColCount);

			//----------------------------------------
			_bellatorApp.DBManagerObj.PopulateCollection(_searchCriteriaUserSpecficUIUOMs);

			//-------------------------------------
			for (Int32 rootRow = 0; rootRow < iRowCount; rootRow++)
			{
				// The per-user UOMs were loaded above, before any createHeaders call reads them.
				// Each grid fills its panel, and each panel is docked to the top of its host.
				Syncfusion.Windows.Forms.Grid.GridControl gridControlInstance = new Syncfusion.Windows.Forms.Grid.GridControl();
				gridControlInstance.Dock = System.Windows.Forms.DockStyle.Fill;				

				//---------------------------------------
				Panel gridControlInstancePanel = new Panel();
				gridControlInstancePanel.Dock = System.Windows.Forms.DockStyle.Top;
				gridControlInstancePanel.Controls.Add(gridControlInstance);
				
				//--------------------------------------
				int rowCount = this.GetGridRowCount(objComponentCollection, rootRow, iColCount);
				// The grid treats RowCount and ColCount as the last usable index, as every loop
				// that runs up to them with <= shows. For example, 4 distinct properties give
				// RowCount 6, so data rows are 3 to 6.
				int colCount = this.GetGridColCount(objComponentCollection, rootRow, iColCount);
				gridControlInstance.RowCount = rowCount;
				gridControlInstance.ColCount = colCount;
				// This list is what GetPanelCollection returns and what grid settings are saved
				// from and restored onto.
				_pnlCollection.Add(gridControlInstancePanel);
				// Handlers are wired before the header build and before the simulated click below,
				// which depends on gridControlInstance_CellClick.
				registerGridEvents(gridControlInstance);

				//----------------------------------------------
				_bellatorApp.MainFrame.BarItemLeftColMovement.Enabled = false;
				_bellatorApp.MainFrame.BarItemRightColMovement.Enabled = false;

                //---------------------------------------------
                gridControlInstance.Rows.FreezeRange(FREEZE_ROW_START, FREEZE_ROW_END);
                gridControlInstance.Cols.FreezeRange(FREEZE_COL_START, FREEZE_COL_END);

				//----------------------------
				GridControlManager gridControlManager = new GridControlManager();
				// The manager keeps the whole split array, not just this grid's row.
				gridControlManager.GridData = objComponentCollection;
				// The manager raises these when a bound value's colours or recording/trending
				// state change. Each handler finds this grid again by scanning GridManagerHash for
				// the sending manager.
				gridControlManager.ForeColorChanged += new GridControlManager.ForeColorChangesDel(gridManager_ForeColorChanged);
				gridControlManager.BackColorChanged += new GridControlManager.BackColorChangesDel(gridManager_BackColorChanged);
				gridControlManager.IsTrackChanged += new GridControlManager.IsTrackChangesDel(gridManager_IsTrackChanged);
				gridControlManager.IsTrendedChanged += new GridControlManager.IsTrendedChangesDel(gridManager_IsTrendedChanged);
				// The grid is the key for every later lookup. Handlers treat a grid missing from
				// the hash as unmanaged and then do nothing or cancel.
				GridManagerHash.Add(gridControlInstance, gridControlManager);
				// BindingCalled fires when a bound value pushes into its cell;
				// bindingManager_BindingCalled then reformats that cell.
				gridControlManager.BindingManager.BindingCalled += new Valnoria.LightRidge.PEAdvisor.DataStore.BELLATORBindingManager.BindingCallDel(bindingManager_BindingCalled);
				// Builds headers and the row and column descriptor lists but writes no values.
				createGrid(gridControlInstance, objComponentCollection, rootRow, gridControlManager, srchCriteriaItemProperties);
				_commentMouseControler = new CommentMouseController(gridControlInstance);

				// After the controller is added, a left click on row 1, column 1 is raised.
				// gridControlInstance_CellClick treats it as a sort on the property name column:
				// it sorts rows, runs InitializePropertyValues to bind and fill every data cell,
				// and hides rows marked invisible. Without it the data cells stay empty.
				gridControlInstance.MouseControllerDispatcher.Add(_commentMouseControler);

				//------------------------------
				gridControlInstance.RaiseCellClick(PROPERTIES_COL, 1, new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 1));
				
			}

			//-------if UserSettingsID is not null --------------
			if(SearchQuery.SearchQuery.UserSettingsID != null)
			{
				// A saved layout is restored only when the query refers to a stored user setting.
				// Single quotes in the ID are doubled before it goes into the WHERE text.
				BELLATORUserSetting compUserSetting =  new BELLATORUserSetting();
				_bellatorApp.DBManagerObj.PopulateObject(compUserSetting,typeof(BELLATORUserSetting)," WHERE ID='" + SearchQuery.SearchQuery.UserSettingsID.Replace("'", "''") + "'");
				if(compUserSetting!=null)
				{
					// The stored bytes are applied to the panels built above under this
					// controller's type name, the same key Save writes into TemplateClass.
					GridPersistance.SetBytesToUserSettingsXml(compUserSetting.UserSettings);
					GridPersistance.GridCollection = GetPanelCollection();
					GridPersistance.LoadGridSettings(this.GetType().ToString());
				}//----
			}
			
		}
		/// <summary>
		/// Counts distinct property keys across all component groups of array row iRow. The key is
		/// the master property ID or, when blank, the property's own ID, and properties with
		/// neither are skipped. For example, one component with p1 and p2 and another with p2 and
		/// p3 give 3 keys and a RowCount of 5, so data rows are 3 to 5.
		/// </summary>
		private int GetGridRowCount(object[,] objCollection, int iRow, int colCount)
		{
			int totalRows = 0;
			Hashtable hashPropertyRow = new Hashtable();
			for(int iCol = 0; iCol < colCount ; iCol++ )
			{
				CustomCollection compCollection = objCollection[iRow, iCol] as CustomCollection;
				IEnumerator ator = compCollection.GetEnumerator();
				while(ator.MoveNext())
				{
					IComponent comp = ator.Current as IComponent;
					CustomCollection propColl = comp.GetProperties();
					IEnumerator propAtor = propColl.GetEnumerator();
					while(propAtor.MoveNext())
					{
						IProperty prop = propAtor.Current as IProperty;
						string propertyID = prop.GetMasterPropertyID();

						if((propertyID == null) || (propertyID.Trim() == ""))
							propertyID = prop.GetID();

						if((propertyID != null) && (propertyID.Trim() != ""))
						{
							// Only the first sighting of a key counts, so a property shared by
							// several components takes a single row.
							if(!hashPropertyRow.ContainsKey(propertyID))
								hashPropertyRow.Add(propertyID, iCol);
						}//end if

					}//end while
				}//end while
			}//end for

			totalRows = hashPropertyRow.Count + 2; // 2  denotes the two header rows - component and model
			return totalRows;
		}

		//------------------------------
		private int GetGridColCount(object[,] objCollection, int iRow, int colCount)
		{
			// Sums the component counts of all groups, then gives each component one column per
			// project mode. For example, 2 components and 3 modes give ColCount 8, so data columns
			// are 3 to 8.
			Int32 totalCols = 0;
            for (Int32 iCol = 0; iCol < colCount; iCol++ )
			{
				CustomCollection compCollection = objCollection[iRow, iCol] as CustomCollection;
				totalCols = totalCols + compCollection.Count;
			}//end for

            totalCols = totalCols * BELLATORModel.ProjectModes.Count + 2; // 2  denotes the first two headercolumns - the component and property name column
			return totalCols;
		}
        
		//--------------------------
		private void registerGridEvents(GridControl gridControlInstance)
		{
			// Wires every grid-level handler of this class. Each handler finds its manager through
			// GridManagerHash, using the sender as key.
			gridControlInstance.CurrentCellCloseDropDown += new PopupClosedEventHandler(gridControlInstance_CurrentCellCloseDropDown);
			gridControlInstance.CurrentCellValidating += new CancelEventHandler(gridControlInstance_CurrentCellValidating);
			gridControlInstance.CurrentCellStartEditing += new CancelEventHandler(gridControlInstance_CurrentCellStartEditing);
			// Registers the cell type that SortCol puts on the row 1 label of the column being
			// sorted.
			gridControlInstance.CellModels.Add("ColumnHeaderCell", new GridSortColumnHeaderCellModel(gridControlInstance.Model));
			gridControlInstance.CellClick +=new GridCellClickEventHandler(gridControlInstance_CellClick);
			gridControlInstance.RowsMoving += new GridRangeMovingEventHandler(gridControlInstance_RowsMoving);
			gridControlInstance.RowsMoved += new GridRangeMovedEventHandler(gridControlInstance_RowsMoved);
			gridControlInstance.ColsMoving += new GridRangeMovingEventHandler(gridControlInstance_ColsMoving);
			gridControlInstance.ResizingColumns +=new GridResizingColumnsEventHandler(gridControlInstance_ResizingColumns);
			gridControlInstance.SelectionChanged +=new GridSelectionChangedEventHandler(gridControlInstance_SelectionChanged);
			gridControlInstance.KeyDown +=new KeyEventHandler(gridControlInstance_KeyDown);
			gridControlInstance.CurrentCellKeyDown +=new KeyEventHandler(gridControlInstance_CurrentCellKeyDown);
			gridControlInstance.CurrentCellKeyPress +=new KeyPressEventHandler(gridControlInstance_CurrentCellKeyPress);
			// Turns on the grid's undo/redo command stack.
			gridControlInstance.CommandStack.Enabled = true;
			gridControlInstance.Paint +=new System.Windows.Forms.PaintEventHandler(gridControlInstance_Paint);
            gridControlInstance.CurrentCellAcceptedChanges += new CancelEventHandler(gridControlInstance_CurrentCellAcceptedChanges);
			// Pastes are intercepted at model level, so each pasted value passes through the same
			// conversion and override logic as a typed edit.
			gridControlInstance.Model.ClipboardPaste += new GridCutPasteEventHandler(Model_ClipboardPaste);
            // Any earlier subscription is removed first, so the handler stays subscribed once
            // however many grids are built.
            _bellatorApp.ReconnectCompleted -= new EventHandler(_bellatorApp_ReconnectCompleted);
            _bellatorApp.ReconnectCompleted += new EventHandler(_bellatorApp_ReconnectCompleted);
			// Each grid gets an empty context menu. contMenu_Popup rebuilds its items from the
			// current cell each time it opens.
			ContextMenu contMenu = new ContextMenu();
			gridControlInstance.ContextMenu = contMenu;
			contMenu.Popup+=new EventHandler(contMenu_Popup);
		}

        /// <summary>
        /// Flags the hosting form as changed after an accepted edit, except in a column whose row 1
        /// label is the UOM header, so a UOM switch alone does not flag a change.
        /// </summary>
        void gridControlInstance_CurrentCellAcceptedChanges(object sender, CancelEventArgs e)
        {
            GridControl gridControl = sender as GridControl;
            if (gridControl[HEADER_ROW + 1, gridControl.CurrentCell.ColIndex].Text != IOSchemes.UOM_HEADER_NAME)
            {
                // Only InputOutputViews and ResultForm hosts are recognised; under any other form
                // no flag is set.
                if (gridControl.Parent.FindForm().GetType() == typeof(InputOutputViews))
                {
                    InputOutputViews.BPropertyValChanged = true;
                }
                else if (gridControl.Parent.FindForm().GetType() == typeof(ResultForm))
                {
                    ResultForm.BIOViewsResultFormChange = true;
                }
            }

           
        }

		/// <summary>
		/// Creates the grid
		/// </summary>
		/// <param name="gridControlInstance">GridControl instance being constructed</param>
		/// <param name="compCollection">2 Dimensional Object array holding the collection of data</param>
		/// <param name="iRow">Current Row index within the Object array</param>
		private void createGrid(GridControl gridControlInstance, object[,] compCollection, int iRow, GridControlManager gridManager, BELLATORSearchCriteriaItemProperties srchCriteriaItemProperties)
		{
			// ResetVolatileData drops cached cell data, and BeginUpdate suspends painting until
			// the EndUpdate(true) at the end.
			gridControlInstance.ResetVolatileData();
			gridControlInstance.BeginUpdate();
            IOScreenUtilities.InitializeGrid(gridControlInstance);

            // The lists and tables are handed to the manager first, because createHeaders reads
            // them back from it and fills them. SortManagerList grows in row order and
            // ColHeaderCellList in column order.
            ArrayList arrayList = new ArrayList();    
            ArrayList columnHeaderCellArrayList = new ArrayList();            

			Hashtable hashRowHeaders = new Hashtable();   
			Hashtable hashColHeaders = new Hashtable();

			gridManager.SortManagerList = arrayList;
			gridManager.ColHeaderCellList = columnHeaderCellArrayList;  
			gridManager.RowHeader = hashRowHeaders;
			gridManager.ColHeader = hashColHeaders;		 

			this.ClearHeaders(gridManager);
			// Key HEADER_ROW (the integer 0) is a placeholder that makes RowHeader.Count one more
			// than the number of property rows; the value loops subtract that 1 again. Property
			// keys are strings, so they never match it.
			if(!hashRowHeaders.Contains(HEADER_ROW))
				hashRowHeaders.Add(HEADER_ROW, IOSchemes.ATTRIBUTE_HEADER_NAME);

			//------------------Heading Property Column------------------
			try
			{
				// Row 1 (MODES_ROW - 1) carries the column labels. Cells [1,2] and [2,2] first get
				// the attribute colour here, then the UOM block below recolours them, so the UOM
				// colour is what shows.
				gridControlInstance[MODES_ROW - 1, PROPERTIES_COL].Text = IOSchemes.ATTRIBUTE_HEADER_NAME;
				gridControlInstance[MODES_ROW - 1, PROPERTIES_COL].BackColor = IOSchemes.ATTRIBUTES_BACK_COLOR;
				gridControlInstance[MODES_ROW, PROPERTIES_COL].BackColor = IOSchemes.ATTRIBUTES_BACK_COLOR;
				gridControlInstance[MODES_ROW - 1, HEADER_ROW + 2].BackColor = IOSchemes.ATTRIBUTES_BACK_COLOR;
				gridControlInstance[HEADER_ROW + 2, UOM_COL].BackColor = IOSchemes.ATTRIBUTES_BACK_COLOR;
			}
			catch(Exception ex)
			{
				Logger.LogMessage(this.GetType(), "Exception in rendering Attribute Header Row:- " + ex.Message, Logger.Level.ERR);
			}

			//------------------Heading UOM Column------------------
			try
			{
				gridControlInstance[MODES_ROW - 1, UOM_COL].Text = IOSchemes.UOM_HEADER_NAME;
				gridControlInstance[MODES_ROW - 1, UOM_COL].BackColor = IOSchemes.UOM_BACK_COLOR;
				gridControlInstance[HEADER_ROW + 2, UOM_COL].BackColor = IOSchemes.UOM_BACK_COLOR;
			
			}
			catch(Exception ex)
			{
				Logger.LogMessage(this.GetType(), "Exception in rendering UOM Header Row:- " + ex.Message, Logger.Level.ERR);		
			}

			// Next free property row and next free component column, both starting at 3. They are
			// passed by ref so each component group continues where the previous one ended.
			int gridLastRowNum = HEADER_ROW + 3;   
			int gridLastColNum = HEADER_ROW + 3;

			//---------------------------------------------------			
			for(Int32 objCollColCnt = 0; objCollColCnt <= compCollection.GetUpperBound(1); objCollColCnt++)
			{
				CustomCollection customCollectionComp = (CustomCollection)compCollection.GetValue(iRow, objCollColCnt);
				createHeaders(gridControlInstance, customCollectionComp, gridManager, ref gridLastRowNum, ref gridLastColNum, srchCriteriaItemProperties);            
			}//end for

			//-------------------------
			gridControlInstance.ResumeLayout();
			gridControlInstance.EndUpdate(true);
        }

		//-----------------------------
		private void createHeaders(GridControl gridControlInstance, CustomCollection compCollection, GridControlManager gridManager, ref int gridLastRowNum, ref int gridLastColNum, BELLATORSearchCriteriaItemProperties srchCriteriaItemProperties)
		{
			// These are the manager's own lists and tables, so headers from every group accumulate
			// in one grid.
			ArrayList arrayList = gridManager.SortManagerList;
			ArrayList columnHeaderCellArrayList = gridManager.ColHeaderCellList;
			Hashtable hashRowHeaders = gridManager.RowHeader;
			Hashtable hashColHeaders = gridManager.ColHeader;
			
			// gridLastColNumOnEntry is the running mode column cursor. It advances by one for each
			// mode of each new component, and gridLastColNum is set back to it after every
			// component.
			int gridLastColNumOnEntry = gridLastColNum;
			string propertyID = "";
			string propertyName = "";
			int modeCount = BELLATORModel.ProjectModes.Count;

			//--------------------
			string componentHeader = BELLATORHeaderText.GetHeaderString("SID_ATTRIBUTEDESC");

			//----------Create Property Rows Header------------
			IEnumerator compAtor;
			compAtor = compCollection.GetEnumerator();
			while(compAtor.MoveNext())
			{
				IComponent comp = compAtor.Current as IComponent;
				CustomCollection properties = comp.GetProperties();

				//------------
				BELLATORMasterComponent masterComponent = BELLATORModel.Model.GetMasterComponentByID(comp.GetMasterComponentID());			
				
				// Set again for every component; the row 0 tip is the same header string each
				// time.
				gridControlInstance[HEADER_ROW, 1].HorizontalAlignment = GridHorizontalAlignment.Left;
				gridControlInstance[HEADER_ROW, 1].CellTipText = componentHeader;

				// Overwritten per component, so gridControlInstance_Paint shows the last
				// component's master name and this group's count, such as "<name>: 4 Items" for a
				// group of four.
				gridManager.HeaderText = masterComponent.ComponentName + ": " + compCollection.Count + " Items";

				//--------------
				IEnumerator propAtor = properties.GetEnumerator();
				while(propAtor.MoveNext())
				{
					IProperty prop = propAtor.Current as IProperty;

					// Keys match GetGridRowCount (master property ID, else own ID), so both agree
					// on how many property rows exist.
					propertyID = prop.GetMasterPropertyID();
					propertyName = prop.GetName();
					if((propertyID == null) || (propertyID.Trim() == ""))
					{
						propertyID = prop.GetID();
					}

					// A message box appears only when both the key and the name are null.
					if((propertyID == null) && (propertyName == null))
					{
						BELLATORMessagBox.ShowMessage("SID_BLANK_ERROR", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
					else
					{
						//this statement prevents duplication of properties appearing in 2 different components
						if(!hashRowHeaders.Contains(propertyID))
						{
							// One IOSortManager per distinct property serves as the row descriptor
							// (index = row - 3) and as the sort record. It carries the stored UOM,
							// the UI UOM and the UOM type used later for conversion.
							IOSortManager iosorting = new IOSortManager();
							iosorting.Name = propertyName;
							iosorting.ID = propertyID;
							string uomTypeID = prop.GetUOMType();
							string uomId = prop.GetUOM();
							string uiUOMId = prop.GetUIUOMID();
							// A user-specific UI UOM saved for this property in the search
							// criteria replaces the property's own UI UOM.
							if (srchCriteriaItemProperties != null)
							{
								BELLATORSearchCriteriaItemProperty srchCrItemProp = srchCriteriaItemProperties.GetItemPropertyFromPropertyID(propertyID);
								if (srchCrItemProp != null)
								{
									BELLATORSearchCriteriaUserSpecificUIUOM srCrUserSpecificUIUOM = _searchCriteriaUserSpecficUIUOMs.GetUIUOMObjectByPropertyID(srchCrItemProp.ID);
									if (srCrUserSpecificUIUOM != null) uiUOMId = srCrUserSpecificUIUOM.UIUomID;
								}
							}

							// UOMName holds the stored UOM's name, and it is the field SortCol
							// compares when the UOM column is sorted.
							if((uomId != null) && (uomId.Trim() != ""))
								iosorting.UOMName = BELLATORModel.ChildModel.GetUOMNameFromID(uomId);
							else
								iosorting.UOMName = "";
							iosorting.UOMID = uomId;
							iosorting.UIUOMId =  uiUOMId;
							iosorting.UOMTypeId = uomTypeID;
							arrayList.Add(iosorting);

							try
							{
								// The key is added before any styling, so if a later style call
								// throws, the row is still counted and the property is not
								// rendered again.
								hashRowHeaders.Add(propertyID, propertyName);
								gridControlInstance[gridLastRowNum, 1].Text = propertyName;
								gridControlInstance[gridLastRowNum, 1].CellTipText = componentHeader;
								gridControlInstance[gridLastRowNum, 1].BackColor = IOSchemes.GRID_ROW_COLOR;
								gridControlInstance[gridLastRowNum, 1].CellTipText = propertyName;
								gridControlInstance[gridLastRowNum, 1].HorizontalAlignment = GridHorizontalAlignment.Left;
								gridControlInstance[gridLastRowNum, 1].TextMargins.Left = 5;
							}
							catch(Exception ex)
							{
								Logger.LogMessage(this.GetType(), "Exception in rendering Properties Row:- " + ex.Message, Logger.Level.ERR);
							}

							// The combo box lists every UOM belonging to the property's UOM type.
							LRRUOMs uoms = BELLATORModel.ChildModel.GetUOMsFromUOMTypeID(uomTypeID);
							
							string storedSysUOM = "";
							string storedSysUIUOM = "";
							string displayUOM = "";

							if((uomId != null) && (uomId.Trim() != ""))
							{
								storedSysUOM = BELLATORModel.ChildModel.GetUOMNameFromID(uomId);
							}

							if((uiUOMId != null) && (uiUOMId.Trim() != ""))
							{
								storedSysUIUOM = BELLATORModel.ChildModel.GetUOMNameFromID(uiUOMId);
							}

							// The UI UOM's name is shown only when a UI UOM is set and differs
							// from the stored one; otherwise the stored UOM's name is shown.
							if(((uiUOMId != null) && (uiUOMId.Trim() != "")) && (uiUOMId != uomId))
							{
								displayUOM = storedSysUIUOM;
							}
							else
							{
								displayUOM = storedSysUOM;
							}

							//==============creating Combobox of UOM's=============          
							try
							{
								iosorting.UOMDisplayName = displayUOM;
								// Column 2 becomes a combo box bound to that UOM list, showing
								// Name and yielding ID. changePropertyValueForUOM reads that ID as
								// the row's new UI UOM.
								gridControlInstance.Model[gridLastRowNum, 2].Text = displayUOM;
								gridControlInstance.Model[gridLastRowNum, 2].CellType = "ComboBox";
								gridControlInstance.Model[gridLastRowNum, 2].DataSource = uoms;
								// Sorting the list orders the drop-down by name.
								uoms.SortColumn = "Name";
								uoms.Sort();
								gridControlInstance.Model[gridLastRowNum, 2].DisplayMember = "Name";
								gridControlInstance.Model[gridLastRowNum, 2].ValueMember = "ID";
								gridControlInstance.Model[gridLastRowNum, 2].BackColor = IOSchemes.UOM_BACK_COLOR;
								gridControlInstance.Model[gridLastRowNum, 2].HorizontalAlignment = GridHorizontalAlignment.Left;

								// UIUOMHash keeps the first UI UOM recorded per property ID.
								// changePropertyValueForUOM and ChangeUOMSet overwrite it later.
								if(!gridManager.UIUOMHash.ContainsKey(iosorting.ID))
									gridManager.UIUOMHash.Add(iosorting.ID, iosorting.UIUOMId);
							}
							catch(Exception ex)
							{
								Logger.LogMessage(this.GetType(), "Exception in rendering UOM:- " + ex.Message, Logger.Level.ERR);
							}
					         
							//=====================================================
							gridLastRowNum = gridLastRowNum + 1;
						}//end if
					}//end if
				}//end while

				//------------Modes Header and Col Sorting List------
				propertyID = comp.GetID();
                // From here propertyID and propertyName hold the component's own ID and name,
                // which key hashColHeaders and label the component block.
                propertyName = comp.GetName();

				// A component ID already present adds neither a header nor columns.
				if(!hashColHeaders.Contains(propertyID))
				{
					hashColHeaders.Add(propertyID, propertyName);
					// The row 1 cells over this component's modeCount columns are merged into one
					// covered range that shows its name. For example, with 3 modes and the cursor
					// at 6, columns 6 to 8 are merged.
					gridControlInstance.CoveredRanges.Add(GridRangeInfo.Cells(MODES_ROW - 1, gridLastColNum, MODES_ROW - 1, gridLastColNum + modeCount - 1));
					gridControlInstance[MODES_ROW - 1, gridLastColNum].Text = propertyName;
				    gridControlInstance[MODES_ROW - 1, gridLastColNum].CellTipText = propertyName;
					// One column per project mode, in ProjectModes order. Each column gets its
					// mode label in row 2, and a ColHeaderCell (component ID, mode ID, object
					// type) is appended, so ColHeaderCellList[col - 3] describes column col.
					foreach (BELLATORMode mode in BELLATORModel.ProjectModes)
					{
						try
						{
							gridControlInstance.ColWidths.SetSize(gridLastColNumOnEntry, IOSchemes.MODE_COL_SIZE);
							gridControlInstance[MODES_ROW, gridLastColNumOnEntry].WrapText = false;
							gridControlInstance[MODES_ROW, gridLastColNumOnEntry].AutoSize = true;
							gridControlInstance[MODES_ROW, gridLastColNumOnEntry].Text = mode.ModeDisplayName;
							gridControlInstance[MODES_ROW, gridLastColNumOnEntry].CellTipText = mode.ModeName;
							gridControlInstance[MODES_ROW, gridLastColNumOnEntry].BackColor = IOSchemes.GetModeBackColor(mode.ModeId);
							gridControlInstance[MODES_ROW, gridLastColNumOnEntry].TextColor = IOSchemes.GetModeTextColor(mode.ModeId);
						}
						catch(Exception ex)
						{
							Logger.LogMessage(this.GetType(), "Exception in rendering Mode:- " + ex.Message, Logger.Level.ERR);
						}

						//-----------------------------
						ColHeaderCell cellData = new ColHeaderCell();
						cellData.ID = propertyID;
						cellData.ModeID = mode.ModeId;
						cellData.ObjectType = comp.GetObjectType();
						columnHeaderCellArrayList.Add(cellData);
						gridLastColNumOnEntry++;
					}//end for

					//-----------------------
					gridControlInstance[MODES_ROW - 1, gridLastColNum].BackColor = IOSchemes.COMPONENT_BACK_COLOR;
					gridLastColNum = gridLastColNum + 1;	
				}//end if
			
				//---------------------------------
				gridLastColNum = gridLastColNumOnEntry;
			}//end if

			// Integer keys 0 and 1 stand for the attribute and UOM label columns, so
			// ColHeader.Count is the number of components plus 2. The value loops undo that
			// offset: 2 components give Count 4 and (4 - 3 + 1) * modeCount data columns.
			if(!hashColHeaders.Contains(0))
				hashColHeaders.Add(0, IOSchemes.ATTRIBUTE_HEADER_NAME);    // HEADER_ROW

			//---------------------
			if(!hashColHeaders.Contains(1)) 
				hashColHeaders.Add(1, IOSchemes.UOM_HEADER_NAME);
		}


		//---------------------------
		private void createRowHeaders(GridControl gridControlInstance, GridControlManager gridControlManager)
		{
			// Rewrites columns 1 and 2 of each data row from SortManagerList after it was
			// re-sorted, so row r shows item r - 3. Used for a UOM column sort, where the grid's
			// own row sort is not applied.
			ArrayList arrList = gridControlManager.SortManagerList;
			for(Int32 headerCount = DATA_ROW_START; headerCount < arrList.Count + DATA_ROW_START; headerCount++)
			{
				IOSortManager iosortManager = arrList[headerCount - DATA_ROW_START] as IOSortManager;

				gridControlInstance[headerCount, 1].Text = iosortManager.Name;
				gridControlInstance[headerCount, 1].BackColor = IOSchemes.GRID_ROW_COLOR;
				gridControlInstance[headerCount, 1].CellTipText = iosortManager.Name;
				gridControlInstance[headerCount, 1].HorizontalAlignment = GridHorizontalAlignment.Left;
				gridControlInstance[headerCount, 1].TextMargins.Left = 5;

				//---------Combobox of UOM's--------
				LRRUOMs uoms = BELLATORModel.ChildModel.GetUOMsFromUOMTypeID(iosortManager.UOMTypeId);

				gridControlInstance.Model[headerCount, 2].Text = iosortManager.UOMDisplayName;
				gridControlInstance.Model[headerCount, 2].CellType = "ComboBox";
				gridControlInstance.Model[headerCount, 2].DataSource = uoms;
				uoms.SortColumn = "Name";
				uoms.Sort();
				gridControlInstance.Model[headerCount, 2].DisplayMember = "Name";
				gridControlInstance.Model[headerCount, 2].ValueMember = "ID";
				gridControlInstance.Model[headerCount, 2].BackColor = IOSchemes.UOM_BACK_COLOR;
				gridControlInstance.Model[headerCount, 2].HorizontalAlignment = GridHorizontalAlignment.Left;		

				//=====================================================
			}//end for
		}

		//---------------------------
		private void InitializePropertyValues(GridControl gridControlInstance, GridControlManager gridControlManager)
		{
			// Rebuilds every data cell from the model in the current row and column descriptor
			// order. It drops all bindings, then for each cell finds the property and value
			// objects, sets up combo boxes, bindings, colours and tips, and writes the display
			// text. It runs after sorts, row and column moves, UOM set changes and reconnects.
			int modeCount = BELLATORModel.ProjectModes.Count;
			ArrayList arrList = gridControlManager.SortManagerList;
			ArrayList columnHeaderCellList = gridControlManager.ColHeaderCellList;
			Hashtable hashRows = gridControlManager.RowHeader;
			Hashtable hashCols = gridControlManager.ColHeader;

			// Bindings and the value to cell address map are rebuilt from scratch, since after a
			// sort or a move the same value may sit in a different cell.
			this.ClearBindings(gridControlManager);
			gridControlManager.PropValueCellAddress.Clear();
            

			//---------Load Cells
			for(Int32 contRowHeaders = DATA_ROW_START; contRowHeaders < hashRows.Count + DATA_ROW_START -1; contRowHeaders++)
			{
				// The bounds undo the placeholder keys. Rows run from 3 up to RowHeader.Count + 2
				// exclusive, one per property, and columns run from 3 up to (ColHeader.Count - 2)
				// * modeCount + 3 exclusive, one per component and mode pair. For example, 5
				// properties and 2 components with 3 modes give rows 3 to 7 and columns 3 to 8.
				for(Int32 contColHeaders = DATA_COL_START; contColHeaders < (hashCols.Count - DATA_COL_START + 1) * modeCount + DATA_COL_START; contColHeaders++)
				{
					// Each cell has its own try, so a failing cell is logged and the remaining
					// cells are still filled.
					try
					{
						IOSortManager iosortManager = arrList[contRowHeaders - DATA_ROW_START] as IOSortManager;
						string propertyId = iosortManager.ID;
						string propUIUOMId = iosortManager.UIUOMId;

						ColHeaderCell colHeaderCell =	columnHeaderCellList[contColHeaders - DATA_COL_START] as ColHeaderCell;
						Type objType = colHeaderCell.ObjectType;
						string modeId = colHeaderCell.ModeID;
						string componentId = colHeaderCell.ID;	

						// The column's object type and component ID select the property object.
						// Null means this component lacks the row's property, and the cell is
						// blanked below.
						object obj = BELLATORModel.GetPropertyObject(objType, propertyId, componentId);
						if(obj != null)
						{
							IProperty prop = obj as IProperty;
							// Both recording and trending changes of the property are routed to
							// the manager's IsTrackChangedHandler.
							prop.IsTrackedChanged +=new EventHandler(gridControlManager.IsTrackChangedHandler);
							prop.IsTrendedChanged +=new EventHandler(gridControlManager.IsTrackChangedHandler);
							object propValueObj = null;
							// A property without mode definition has one value stored under mode
							// "0" (the comment below calls it mode ALL), and that value is shown
							// in every mode column of the component.
							if(prop.GetModeDefinition())
							{
								propValueObj = BELLATORModel.GetPropertyValueObject(objType, modeId, propertyId, componentId);
							}
							else
							{
							    // Select property associated with  mode "ALL"
                                propValueObj = BELLATORModel.GetPropertyValueObject(objType, "0" , propertyId, componentId);
							}
							//---------------
							if(propValueObj != null)
							{
								IPropertyValue propValue = propValueObj as IPropertyValue;
								string uomId = propValue.GetUOMID();

								//-----------------------------
								if(propValue.GetEditableState())
								{
									//the UOMTypeID is retrieved from Property as at this point in time only bellatorProperty
									//information is availabe and BELLATORPropertyVlaue has been populated
									string bellatorUomTypeID = prop.GetUOMType();
									// An editable value whose UOM type is an EVV type gets an
									// exclusive drop-down of that type's EVVs, displayed and
									// stored by the EVV field, unless the type is listed in
									// ConstantEVVs.
									if((bellatorUomTypeID != null) && (bellatorUomTypeID.Trim() != ""))
									{
										LRRUOMType uomType = BELLATORModel.ChildModel.UomTypes.GetUOMTypeObjectFromID(bellatorUomTypeID);
										if((uomType != null)&& (uomType.IsEVV))
										{
											//the following statement makes sure the EVVs that delfaults to an already assigned value
											//do not get populated in the UOM Values list
											if(!BELLATORModel.ChildModel.ConstantEVVs.ContainsKey(bellatorUomTypeID))
											{
												LRREVVs evvs = 	BELLATORModel.ChildModel.GetEVVsFromUOMTypeID(bellatorUomTypeID);

												gridControlInstance.Model[contRowHeaders, contColHeaders].CellType = "ComboBox";
												gridControlInstance.Model[contRowHeaders, contColHeaders].DataSource = evvs;
												gridControlInstance.Model[contRowHeaders, contColHeaders].DisplayMember = "EVV";
												gridControlInstance.Model[contRowHeaders, contColHeaders].ValueMember = "EVV";
												gridControlInstance.Model[contRowHeaders, contColHeaders].DropDownStyle = GridDropDownStyle.Exclusive;
											}//end if
										}//end if
									}//end if
								}//end if

								//------------Binding Assignment to Cells---------
								GridStyleInfo gsInfo = gridControlInstance.Model[contRowHeaders, contColHeaders];

								// Only cells that own their value are bound: every column of a
								// mode-defined property, or the mode "0" column itself. Other mode
								// columns of a property without mode definition just get the
								// neutral mode colours.
								if(prop.GetModeDefinition() || (modeId == "0"))
								{
									// Binds the value's PropertyValue to the cell's Text and
									// records the cell address under the value ID, so that value
									// can later be mapped back to this cell.
									gridControlManager.BindingManager.AddBinding(propValueObj, "PropertyValue", gsInfo, "Text");
									gridControlManager.PropValueCellAddress.Add(propValue.GetID(), new GridCellAddress(contRowHeaders, contColHeaders));
									propValue.ForeColorChanged += new EventHandler(gridControlManager.ForeColorChangedHandler);
									propValue.BackColorChanged += new EventHandler(gridControlManager.BackColorChangedHandler);
									// Edits in a mode "0" cell are mirrored by gsInfo_Changed into
									// the row's other columns of the same property.
									if(modeId == "0")
										gsInfo.Changed += new StyleChangedEventHandler(gsInfo_Changed);
									this.SetColor(propValue, gridControlInstance.Model[contRowHeaders, contColHeaders]);
									SetRecordedNotification(propValue,gridControlInstance.Model[contRowHeaders, contColHeaders]);
								}
								else
								{
									gridControlInstance.Model[contRowHeaders, contColHeaders].BackColor = IOSchemes.DEFAULT_MODE_COLOR;
									gridControlInstance.Model[contRowHeaders, contColHeaders].TextColor = IOSchemes.MODE_TEXT_COLOR;
								}//end if

								// Both updated and actual values are converted from the stored UOM
								// to the row's UI UOM, but only when the UI UOM is set and
								// differs.
								string strUpdatedPropVal = propValue.GetPropertyValue();
								string strActualPropVal = propValue.GetActualPropertyValue();
								if((propUIUOMId != null) && (propUIUOMId.Trim() != "") && (propUIUOMId != uomId))
								{
									strUpdatedPropVal = propValue.GetPropertyValueForUOM(uomId, propUIUOMId, strUpdatedPropVal);
									strActualPropVal = propValue.GetPropertyValueForUOM(uomId, propUIUOMId, strActualPropVal);													
								}
								// Values with a blank data type go through FormatNumber; values
								// with a data type are shown as returned.
								string dataType = propValue.GetDataType();
								if (dataType == null || dataType.Trim() == "")
								{
									strUpdatedPropVal = GridUtilities.Utilities.FormatNumber(strUpdatedPropVal, this._bellatorApp);
								}

							
								//-----------------

								gridControlInstance.Model[contRowHeaders, contColHeaders].Text = strUpdatedPropVal;
								SetCellToolTipText(propValue, gridControlInstance.Model[contRowHeaders, contColHeaders], propUIUOMId);								
								gridControlInstance.Model[contRowHeaders, contColHeaders].HorizontalAlignment = GridHorizontalAlignment.Right;
								gridControlInstance.Model[contRowHeaders, contColHeaders].AutoSize = true;
								gridControlInstance.Model[contRowHeaders, contColHeaders].Trimming = StringTrimming.EllipsisCharacter;
							}
							else
							{
								// A missing value object blanks the text, the tip and the Excel
								// tip, and uses the plain row colour.
								gridControlInstance.Model[contRowHeaders, contColHeaders].BackColor = IOSchemes.GRID_ROW_COLOR;
								gridControlInstance.Model[contRowHeaders, contColHeaders].Text = "";
								gridControlInstance.Model[contRowHeaders, contColHeaders].CellTipText = "";
								_style = new GridExcelTipStyleProperties(gridControlInstance.Model[contRowHeaders, contColHeaders]);
								_style.ResetExcelTipText();
							}
						}//end if
						else
						{
							// A missing property object is shown the same way as a missing value.
							gridControlInstance.Model[contRowHeaders, contColHeaders].BackColor = IOSchemes.GRID_ROW_COLOR;
							gridControlInstance.Model[contRowHeaders, contColHeaders].Text = "";
							gridControlInstance.Model[contRowHeaders, contColHeaders].CellTipText = "";
							_style = new GridExcelTipStyleProperties(gridControlInstance.Model[contRowHeaders, contColHeaders]);
							_style.ResetExcelTipText();
						}
					}//end try		
					catch(Exception ex)
					{
						Logger.LogMessage(this.GetType(), "Exception in rendering SiteComponentProperty Value:- " + ex.Message, Logger.Level.ERR);
					}
				}//end for
			}//end for

			// Finally fits data column widths to their content, headers included.
			gridControlInstance.ColWidths.ResizeToFit(GridRangeInfo.Cells(DATA_ROW_START, DATA_COL_START, gridControlInstance.RowCount, gridControlInstance.ColCount), GridResizeToFitOptions.IncludeHeaders);
		}

		//------------------
		private void ClearHeaders(GridControlManager gridManager)
		{
			gridManager.RowHeader.Clear();
			gridManager.ColHeader.Clear();
		}

		//------------------------------
		private void ClearBindings(GridControlManager gridControlManager)
		{
			if(gridControlManager.BindingManager != null)
			{
				gridControlManager.BindingManager.RemoveBinding();
			}
		}

		//------------------------------
		public void SortCol(int col, GridControl gridControl, GridControlManager gridControlManager)
		{
			// Ends any edit so the sort acts on committed text.
			if(gridControl.CurrentCell.IsEditing) gridControl.CurrentCell.EndEdit();
			GridStyleInfo s = new GridStyleInfo();
			s.Tag = "";

			//---Deactivate previous header state-----------------
			for(Int32 hadCntr = 1; hadCntr <= gridControl.ColCount; hadCntr++)
			{
				// Turns the first other row 1 cell that still has the ColumnHeaderCell type back
				// into a plain header, so only one column carries that type.
				if(hadCntr != col)
					if(gridControl[HEADER_ROW + 1, hadCntr].CellType == "ColumnHeaderCell")
					{
						gridControl[HEADER_ROW + 1, hadCntr].CellType = "Header";
						break;
					}
			}

			//-----------------
			gridControl[HEADER_ROW + 1, col].CellType = "ColumnHeaderCell";


			// The direction toggles. The row 1 cell's Tag stores the last direction, so the first
			// click sorts ascending and each later click flips it.
			ListSortDirection listSortDir = ListSortDirection.Ascending;
			if(gridControl[HEADER_ROW + 1, col].HasTag)
			{
				if( (ListSortDirection)gridControl[HEADER_ROW + 1, col].Tag == ListSortDirection.Ascending)
					listSortDir = ListSortDirection.Descending;
			}
			gridControl[HEADER_ROW + 1, col].Tag = listSortDir;


			int hlp = HEADER_ROW + 2;
			string colName = null;
			// colName selects the IOSortManager field the comparer sorts on: Name for column 1,
			// UOMName for column 2. sortorder is 0 for ascending and 1 for descending.
			if(col == 1)
				colName = "Name";
			if(col == 2)
				colName = "UOMName";

			int sortorder= 0;
			if(listSortDir == ListSortDirection.Ascending)
				sortorder=0;
			if(listSortDir == ListSortDirection.Descending)
				sortorder=1;

			// For column 1 the grid sorts its own rows, and the descriptor list is then sorted on
			// the same key, so SortManagerList[r - 3] still matches row r.
			if(col == 1)
			{
				gridControl.Data.SortByColumn(col,listSortDir,hlp);
				gridControl.Refresh();
			}//end if

			Comparer iocomparer = IOScreenUtilities.IOComparer;
			ArrayList arrList = gridControlManager.SortManagerList;
			iocomparer.SortColumn = colName;
			iocomparer.SortingOrder = sortorder;
			arrList.Sort(iocomparer);

			// For column 2 only the list is sorted, and createRowHeaders rewrites columns 1 and 2
			// from it. The caller then refills the values through InitializePropertyValues.
			if(col == 2)
			{
				createRowHeaders(gridControl, gridControlManager);
				gridControl.Refresh();
			}//end if
		}

		//===================================
		private void changePropertyValueForUOM(GridControl gridControl, GridControlManager gridControlManager, int iRow, int iCol)
		{
			// Applies a UOM picked in column 2 to every data cell of row iRow. Each value is
			// converted from its stored UOM to the chosen UI UOM and shown. The row descriptor and
			// UIUOMHash are updated, so later edits in this row convert back from that unit.
			ArrayList arrList = gridControlManager.SortManagerList;
			ArrayList columnHeaderCellList = gridControlManager.ColHeaderCellList;	
			// ControlValue is the picked item's ID (the combo box ValueMember); a null value gives
			// an empty UI UOM.
			string controlValue = (gridControl.CurrentCell.Renderer.ControlValue == null) ? "" : gridControl.CurrentCell.Renderer.ControlValue.ToString();

			IOSortManager iosortManager = arrList[iRow - DATA_ROW_START] as IOSortManager;
			string propertyID = iosortManager.ID;
			//-----One Call to BELLATORModel----------------

			for(Int32 contColNum = DATA_COL_START; contColNum <= gridControl.ColCount; contColNum++)
			{
				ColHeaderCell colHeaderCell = columnHeaderCellList[contColNum - DATA_COL_START] as ColHeaderCell;
				Type objType = colHeaderCell.ObjectType;
				string modeId = colHeaderCell.ModeID;	
				string componentID = colHeaderCell.ID;

				// Same mode "0" fallback as InitializePropertyValues for properties without mode
				// definition.
				object obj = BELLATORModel.GetPropertyObject(objType, propertyID, componentID);

				//--------------
				object propValueObj = null;
				if(obj != null)
				{
					IProperty prop = obj as IProperty;
					if(prop.GetModeDefinition())
					{
						propValueObj = BELLATORModel.GetPropertyValueObject(objType, modeId, propertyID, componentID);
					}
					else
					{
						// Select property associated with  mode "ALL"
						propValueObj = BELLATORModel.GetPropertyValueObject(objType, "0" , propertyID, componentID);
					}

					// The trend view is told of the new UOM for each property and mode before any
					// cell text changes.
					_bellatorApp.LRRUIManagerObj.CheckTrendUOMChanged(prop, modeId, controlValue);
				}

				if(propValueObj != null)
				{
					//-------------------
					IPropertyValue propValue = propValueObj as IPropertyValue;
					// Conversion starts from the stored UOM and stored value, not from the
					// displayed text, so each switch converts from the same source.
					string oldUOM = propValue.GetUOMID();
					string oldPropVal = propValue.GetPropertyValue();
					string clientUIUOM = controlValue;

					//-------------
					string newVal = propValue.GetPropertyValueForUOM(oldUOM, clientUIUOM, oldPropVal);
					string dataType = propValue.GetDataType();
					if (dataType == null || dataType.Trim() == "")
					{
						newVal = GridUtilities.Utilities.FormatNumber(newVal, this._bellatorApp);
					}

					gridControl.Model[iRow, contColNum].Text = newVal;
					this.SetCellToolTipText(propValue, gridControl.Model[iRow, contColNum], clientUIUOM);

					//--------------
					// set ui UOM in the SortingManager
					iosortManager.UIUOMId = clientUIUOM;			
					iosortManager.UOMDisplayName = BELLATORModel.ChildModel.GetUOMNameFromID(clientUIUOM);

					//---------------
					if(gridControlManager.UIUOMHash.ContainsKey(iosortManager.ID))
					{
						gridControlManager.UIUOMHash[iosortManager.ID] = clientUIUOM;
					}
					else
					{
						gridControlManager.UIUOMHash.Add(iosortManager.ID, clientUIUOM);
					}		
				}//end if
			}//end for
		}


        //======================================================
        private bool changePropertyValue(GridControl gridControl, GridControlManager gridControlManager, int iRow, int iCol)
        {
            // Overload for typed edits: the value is taken from the cell renderer's text.
            return changePropertyValue(gridControl, gridControlManager, iRow, iCol, null);
        }

		//======================================================
        private bool changePropertyValue(GridControl gridControl, GridControlManager gridControlManager, int iRow, int iCol, string currentCellValue)
		{
            // A non-null currentCellValue, as passed by clipboard paste, replaces the renderer
            // text.
            string controlText = gridControl.CurrentCell.Renderer.ControlText;
            if (currentCellValue != null)
                controlText = currentCellValue;
            //--------------
            controlText= Utilities.ConvertCultureSpecficToPlainString(controlText, this._bellatorApp);

			ArrayList arrList = gridControlManager.SortManagerList;
			ArrayList columnHeaderCellList = gridControlManager.ColHeaderCellList;

			IOSortManager iosortManager = arrList[iRow - DATA_ROW_START] as IOSortManager;
			string propertyID = iosortManager.ID;

			ColHeaderCell colHeaderCell =	columnHeaderCellList[iCol - DATA_COL_START] as ColHeaderCell;
			Type objType = colHeaderCell.ObjectType;
			string modeId = colHeaderCell.ModeID;	
			string componentId = colHeaderCell.ID;	

			//--
			object propValueObj =  BELLATORModel.GetPropertyValueObject(objType, modeId, propertyID, componentId);

			//------
			if(propValueObj != null)
			{
				IPropertyValue propValue = propValueObj as IPropertyValue;
				string uomId = propValue.GetUOMID();

				// The only false return: the data type check failed and a warning was shown, and
				// the caller then cancels the edit. A missing value object returns true without
				// any change.
				if(!inputOutputValidation(propValue, controlText))
					return false;

				//------------------------
				//configure for localized UOM
				//the Localized UOM does not affect actual property value undrstood by the Processors
				//therefore the locale UOM is used for UI purposes only
				string measurementSystUIId = BELLATORModel.ChildModel.BELLATORProjConfigObj.MeasurementSystemUserInterfaceID;
				// The locale UOM of the UI measurement system is what PopulateOverrides records as
				// the unit of a new override.
				string localeUOM = BELLATORModel.ChildModel.MeasSysDef.GetLocaleUOM(measurementSystUIId, iosortManager.UOMTypeId);
				string clientUIUOM = iosortManager.UIUOMId;
				//----------------------

				//control text passed is in clients UOM------
				string pNewValue = propValue.GetPropertyValueForUOM(clientUIUOM, uomId, controlText);


                // Nothing is written unless the value supports override and the converted input
                // differs from the stored value.
                if (propValue.SupportsOverride() && propValue.GetPropertyValue() != pNewValue)
                {
                    // SetOverrideState is given the new value, and the override state is read
                    // before and after, so a flip can be detected.
                    bool oldOverrideState = propValue.GetOverrideState();

                    propValue.SetOverrideState(pNewValue);

                    //------- Swap Bindings
                    bool newOverrideState = propValue.GetOverrideState();
                    // On a flip the trusted state resets to "-1" and bindings are reworked: mode
                    // "1" swaps them, while other modes remove the cascaded ones. The override
                    // value is then set from the actual value.
                    if (oldOverrideState != newOverrideState && modeId == "1")
                    {
                        propValue.SetTrustedState("-1");
                        this._bellatorApp.SwapBindings(propValueObj, true);
                        propValue.SetOverrideValue(propValue.GetActualPropertyValue());
                    }

                    if (oldOverrideState != newOverrideState && modeId != "1")
                    {
                        propValue.SetTrustedState("-1");
                        this._bellatorApp.RemoveCascadedBindings(propValueObj, objType, propertyID, componentId, true);
                        propValue.SetOverrideValue(propValue.GetActualPropertyValue());
                    }

					//-----pNewValue is passed in serverside UOM-----
					propValue.SetPropertyValue(pNewValue);
					// The tip is rebuilt in the row's UI UOM after the new value is stored.
					this.SetCellToolTipText(propValue, gridControl.Model[iRow, iCol], clientUIUOM);

					//------Update Override Val in BELLATOROverrides for the current mode
					object propObj = BELLATORModel.GetPropertyObject(objType, propertyID, componentId);
					if(propObj != null)
					{
						IProperty prop = propObj as IProperty;
						string propertyValueID = prop.GetID();
						PopulateOverrides(propValue,propertyValueID, componentId, modeId, localeUOM);
					}
				}//end if


			}//if(propValueObj != null)

			return true;
		}

        //==============
        private bool cascadeChangesToPropValues(GridControl gridControl, GridControlManager gridControlManager, int iRow, int iCol)
        {
            // Empty text means this path clears the cell's value, as the Delete key uses it. It
            // applies the same override handling as changePropertyValue but skips data type
            // validation.
            string controlText = "";
            ArrayList arrList = gridControlManager.SortManagerList;
            ArrayList columnHeaderCellList = gridControlManager.ColHeaderCellList;

            IOSortManager iosortManager = arrList[iRow - DATA_ROW_START] as IOSortManager;
            string propertyID = iosortManager.ID;

            ColHeaderCell colHeaderCell = columnHeaderCellList[iCol - DATA_COL_START] as ColHeaderCell;
            Type objType = colHeaderCell.ObjectType;
            string modeId = colHeaderCell.ModeID;
            string componentId = colHeaderCell.ID;

            //--
            object propValueObj = BELLATORModel.GetPropertyValueObject(objType, modeId, propertyID, componentId);

            if (propValueObj != null)
            {
                IPropertyValue propValue = propValueObj as IPropertyValue;
                string uomId = propValue.GetUOMID();
                string clientUIUOM = iosortManager.UIUOMId;

                string pNewValue = propValue.GetPropertyValueForUOM(clientUIUOM, uomId, controlText);

                if (propValue.SupportsOverride() && propValue.GetPropertyValue() != pNewValue)
                {
                    bool oldOverrideState = propValue.GetOverrideState();

                    propValue.SetOverrideState(pNewValue);

                    //------- Swap Bindings
                    bool newOverrideState = propValue.GetOverrideState();
                    if (oldOverrideState != newOverrideState && modeId == "1")
                    {
                        propValue.SetTrustedState("-1");
                        this._bellatorApp.SwapBindings(propValueObj, true);
                        propValue.SetOverrideValue(propValue.GetActualPropertyValue());
                    }

                    if (oldOverrideState != newOverrideState && modeId != "1")
                    {
                        propValue.SetTrustedState("-1");
                        this._bellatorApp.RemoveCascadedBindings(propValueObj, objType, propertyID, componentId, true);
                        propValue.SetOverrideValue(propValue.GetActualPropertyValue());
                    }

                    //-----pNewValue is passed in serverside UOM-----
                    propValue.SetPropertyValue(pNewValue);
                    this.SetCellToolTipText(propValue, gridControl.Model[iRow, iCol], clientUIUOM);

                    //------Update Override Val in BELLATOROverrides for the current mode
                    object propObj = BELLATORModel.GetPropertyObject(objType, propertyID, componentId);
                    if (propObj != null)
                    {
                        IProperty prop = propObj as IProperty;
                        string propertyValueID = prop.GetID();
                        // Unlike changePropertyValue, the stored UOM rather than the locale UOM is
                        // given as the unit of a new override.
                        PopulateOverrides(propValue, propertyValueID, componentId, modeId, uomId);
                    }
                }//end if

            }//if(propValueObj != null)
            return true;
        }

		//=======
		private bool inputOutputValidation(IPropertyValue iPropValue, string newVal)
		{

			// Values without a data type are never rejected. Otherwise Validator.validateDataType
			// decides, and its message is shown in a warning box.
			if(iPropValue != null)
			{
				if((iPropValue.GetDataType() != null) && (iPropValue.GetDataType().Trim() != ""))
				{
					ErrorInfo overallErrInfo = Validator.validateDataType(iPropValue.GetDataType(), newVal);
					if(overallErrInfo.ErrorStatus == true)
					{
						MessageBox.Show(overallErrInfo.ErrorMsg, overallErrInfo.ErrorSource, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return false;
					}//end if
				}//end if
			}//end if

			return true;
		}

		//====================
		private void PopulateOverrides(IPropertyValue iPropValue, string propertyID, string compID, string modeID, string sNewUOM)
		{
			// Keeps the override collections in step with the value's override state. Aggregate
			// values use AggregateOverrides and all other types use Overrides; both are looked up
			// by property ID and mode.
			if(iPropValue.GetType() == typeof(BELLATORAggregatePropertyValue))
			{
				BELLATORAggregateOverride overRide = BELLATORModel.ChildModel.AggregateOverrides.GetOverrideObjectByAggPropertyAndModeID(propertyID, modeID);
				// When the override is on, any existing record is replaced, and its UOM replaces
				// sNewUOM, so the new record keeps the unit of the earlier one.
				if(iPropValue.GetOverrideState())
				{
					if(overRide != null)
					{
						sNewUOM = overRide.UOM;
						BELLATORModel.ChildModel.AggregateOverrides.Remove(overRide);
					}//end if
						
					//--
					BELLATORAggregateOverride aggrOverride = new BELLATORAggregateOverride();
					aggrOverride.ModeID = modeID;
					aggrOverride.AggregatePropertyID = propertyID;
					aggrOverride.AggregateID = compID;
					string propUOM = iPropValue.GetUOMID();
					// Pre- and post-override values are converted from the value's stored UOM into
					// the record's UOM.
					aggrOverride.PreOverrideValue = iPropValue.GetPropertyValueForUOM(propUOM, sNewUOM, iPropValue.GetActualOverridedValue());
					aggrOverride.PostOverrideValue = iPropValue.GetPropertyValueForUOM(propUOM, sNewUOM, iPropValue.GetActualPropertyValue());
					aggrOverride.UOM = sNewUOM;
						
					//--
					string confLevelID = null;
					// Confidence level "3" is used for modes "1" and "2", and "1" for every other
					// mode.
					if ((modeID == "1") || (modeID == "2"))
					{
						confLevelID = "3";
					} 
					else 
					{
						confLevelID = "1"; 
					} 
					aggrOverride.DataConfidenceLevelID = confLevelID;
					BELLATORModel.ChildModel.AggregateOverrides.Add(aggrOverride);
					// The handler copies later confidence changes of this value into its override
					// record.
					iPropValue.DataConfidenceValueChanged +=new EventHandler(iPropValue_DataConfidenceValueChanged);
					iPropValue.SetDataConfidenceLevelID(confLevelID);
				}
				else
				{
					// When the override is off, the record is removed and the handler detached;
					// with no record nothing changes.
					if(overRide != null)
					{
						iPropValue.DataConfidenceValueChanged -=new EventHandler(iPropValue_DataConfidenceValueChanged);
						BELLATORModel.ChildModel.AggregateOverrides.Remove(overRide);
					}//end if
				}//end if

				//---- Update the Override Hashtables---------
				_bellatorApp.UpdateAggregateOverridePoints();
			}
			else
			{
				// Same rules as the aggregate branch, applied to the Overrides collection.
				BELLATOROverride over = 	BELLATORModel.ChildModel.Overrides.GetOverrideObjectByPropertyAndModeID(propertyID, modeID);
						
				if(iPropValue.GetOverrideState())
				{
					if(over != null)
					{
						sNewUOM = over.UOM;
						BELLATORModel.ChildModel.Overrides.Remove(over);
					}//end if
							
					BELLATOROverride overRide = new BELLATOROverride();
					overRide.ModeID = modeID;
					overRide.SiteComponentPropertyID = propertyID;
					overRide.SiteComponentID = compID;
					string propUOM = iPropValue.GetUOMID();
					overRide.PreOverrideValue = iPropValue.GetPropertyValueForUOM(propUOM, sNewUOM, iPropValue.GetActualOverridedValue());
					overRide.PostOverrideValue = iPropValue.GetPropertyValueForUOM(propUOM, sNewUOM, iPropValue.GetActualPropertyValue());
					overRide.UOM = sNewUOM;

					string confLevelID = null;
					if ((modeID == "1") || (modeID == "2"))
					{
						confLevelID = "3";
					} 
					else 
					{
						confLevelID = "1"; 
					} 

					overRide.DataConfidenceLevelID = confLevelID;
					BELLATORModel.ChildModel.Overrides.Add(overRide);
					iPropValue.DataConfidenceValueChanged +=new EventHandler(iPropValue_DataConfidenceValueChanged);
					iPropValue.SetDataConfidenceLevelID(confLevelID);
				}
				else
				{
					if(over != null)
					{
						iPropValue.DataConfidenceValueChanged -=new EventHandler(iPropValue_DataConfidenceValueChanged);
						BELLATORModel.ChildModel.Overrides.Remove(over);
					}
				}//end if

				//---- Update the Override Hashtables---------
				_bellatorApp.UpdateOverridePoints();
			}//end if
			
		}

		//------------------
		private void GetObjectData(GridControlManager gridControlManager, int iRow, int iCol, out ColHeaderCell colData, out IOSortManager rowData)
		{
			// Maps grid cell (iRow, iCol) to its descriptors: rowData is SortManagerList[iRow - 3]
			// and colData is ColHeaderCellList[iCol - 3]. Callers must pass data cells only,
			// because header indices fall outside both lists.
			ArrayList arrList = gridControlManager.SortManagerList;
			ArrayList columnHeaderCellList = gridControlManager.ColHeaderCellList;

			rowData = arrList[iRow - DATA_ROW_START] as IOSortManager;			
			colData =	columnHeaderCellList[iCol - DATA_COL_START] as ColHeaderCell;			
		}
        
		//---------------------------------
		private ArrayList GetGridList()
		{
			ArrayList retList = new ArrayList();

			IEnumerator enumer = GridManagerHash.GetEnumerator();

			while(enumer.MoveNext())
			{
				DictionaryEntry dicEntry = (DictionaryEntry) enumer.Current;
				GridControl gridControl = dicEntry.Key as GridControl;

				retList.Add(gridControl);
			}

			return retList;
		}

		//--------------------------------------
		private void ProcessMenuItems(IProperty iProp, IPropertyValue iPropValue, ContextMenu contMenu)
		{
			// Sets the enabled and checked state by each item's Index as assigned in
			// contMenu_Popup: 0 view trend, 1 override off, 2 to 4 the input trust options, then
			// the override confidence options.
			bool uiOverrideState = iPropValue.GetOverrideState();
			ErrorCode bellatorErrorCode = iPropValue.GetErrorCode();
			for(int i=0; i<contMenu.MenuItems.Count; i++)
			{
				MenuItem menuItem = contMenu.MenuItems[i];
				//--------------
				switch(menuItem.Index)
				{
					// View trend is enabled only for a trended property. prop is null after
					// overrideValue handled anything other than item 1.
					case 0 :
                        if (iProp != null)
                            menuItem.Enabled = iProp.GetTrended();
                        else
                            menuItem.Enabled = false;
						break;

					case 1 :
						menuItem.Enabled = uiOverrideState;
						//--------------
						break;

					// Options 2 to 4 apply to values that are not overridden, and each is checked
					// when its matching error flag bit is set.
					case 2 :
						menuItem.Enabled = !uiOverrideState;
						//--------------
						if(((bellatorErrorCode & Valnoria.LightRidge.BusinessObjects.Utilities.ErrorCode.ErrorOverrideDataUncertain) == Valnoria.LightRidge.BusinessObjects.Utilities.ErrorCode.ErrorOverrideDataUncertain) && 
							!uiOverrideState)
						{
							menuItem.Checked = true;
						}//end if
						break;

					case 3 :
						menuItem.Enabled = !uiOverrideState;
						if(((bellatorErrorCode & Valnoria.LightRidge.BusinessObjects.Utilities.ErrorCode.ErrorOverrideDataTrustedInput) == Valnoria.LightRidge.BusinessObjects.Utilities.ErrorCode.ErrorOverrideDataTrustedInput) &&
							!uiOverrideState)
						{
							menuItem.Checked = true;
						}//end if
						break;
						
					case 4 :
						menuItem.Enabled = !uiOverrideState;
						if(((bellatorErrorCode & Valnoria.LightRidge.BusinessObjects.Utilities.ErrorCode.ErrorOverrideDataInputTemporary) == Valnoria.LightRidge.BusinessObjects.Utilities.ErrorCode.ErrorOverrideDataInputTemporary) && 
							!uiOverrideState)
						{
							menuItem.Checked = true;
						}//end if
						break;

					// Options 5 to 7 apply to overridden values, and each is checked when its
					// matching flag bit is clear, the reverse of options 2 to 4.
					case 5 :
						menuItem.Enabled = uiOverrideState;
						if((((bellatorErrorCode & Valnoria.LightRidge.BusinessObjects.Utilities.ErrorCode.ErrorOverrideDataUncertain) != Valnoria.LightRidge.BusinessObjects.Utilities.ErrorCode.ErrorOverrideDataUncertain)  && uiOverrideState))
						{
							menuItem.Checked = true;
						}//end if
						break;

					case 6 :
						menuItem.Enabled = uiOverrideState;
						if((((bellatorErrorCode & Valnoria.LightRidge.BusinessObjects.Utilities.ErrorCode.ErrorOverrideDataTrustedInput) != Valnoria.LightRidge.BusinessObjects.Utilities.ErrorCode.ErrorOverrideDataTrustedInput)  && uiOverrideState))
						{
							menuItem.Checked = true;
						}//end if
						break;
						
					case 7 :
						menuItem.Enabled = uiOverrideState;
						if((((bellatorErrorCode & Valnoria.LightRidge.BusinessObjects.Utilities.ErrorCode.ErrorOverrideDataInputTemporary) != Valnoria.LightRidge.BusinessObjects.Utilities.ErrorCode.ErrorOverrideDataInputTemporary)  && uiOverrideState))
						{
							menuItem.Checked = true;
						}//end if
						break;

				}
			}//end foreach
		}

		//--------------
		private void SetColor(IPropertyValue iPropValue, GridStyleInfo gsInfo)
		{
			//---------------
			gsInfo.BackColor = iPropValue.GetBackColor(); 
			gsInfo.TextColor = iPropValue.GetForeColor(); 

			//---------------
			Color borderColor = iPropValue.GetBorderColor();
            // Colours and underline come from the value object. A border thickness of exactly 2
            // draws a thick top and left border in the value's border colour; any other thickness
            // removes all borders.
            int borderThickness = iPropValue.GetBorderThickness();

			if(borderThickness == 2)
			{
                GridBorder gb = new GridBorder(GridBorderStyle.Solid, borderColor, GridBorderWeight.Thick);
                gsInfo.Borders.Top = gb;
                gsInfo.Borders.Left = gb;
			}
			else
			{
				gsInfo.Borders.ResetAll();
			}

			//-------------------
			gsInfo.Font.Underline = iPropValue.GetUnderLine();
		}

		/// <summary>
		/// Method SetRecordedNotification
		/// <param name="iPropValue">IPropertyValue</param>
		/// <param name="gsInfo">GridStyleInfo</param>
		/// </summary>
		private void SetRecordedNotification(IPropertyValue iPropValue,GridStyleInfo gsInfo)
		{
			// Excel-style corner tip showing recorded and trended, recorded only or trended only,
			// or cleared when neither applies.
			_style = new GridExcelTipStyleProperties(gsInfo);			
			if(iPropValue.GetIsRecorded() && iPropValue.GetIsTrended())
			{
				_style.ExcelTipText = BELLATORHeaderText.GetHeaderString((IOUIMessages.SID_RECORDED_AND_TRENDED));
			}
			else if(iPropValue.GetIsRecorded())
			{
				_style.ExcelTipText = BELLATORHeaderText.GetHeaderString((IOUIMessages.SID_RECORDED));
			}
			else if(iPropValue.GetIsTrended())
			{
				_style.ExcelTipText = BELLATORHeaderText.GetHeaderString((IOUIMessages.SID_TRENDED));			
			}
			else
			{
				_style.ResetExcelTipText();
			}
		}

		//------------------------
		private void SetCellToolTipText(IPropertyValue iPropValue, GridStyleInfo gsInfo, string uiUOMID)
		{
			// Builds the hover tip: the actual value in the UI UOM, extended with pre- and
			// post-override values when overridden and with a HistTag line for mode "1".
			gsInfo.CellTipText = null;

			string currUOMID = iPropValue.GetUOMID();
			string uomValue = iPropValue.GetActualPropertyValue();

			// Converted only when a different, non-blank UI UOM applies. ConvertUOM yields an
			// empty string if the stored UOM is blank.
			if((uiUOMID != null) && (uiUOMID.Trim() != "") && (uiUOMID != currUOMID))
			{
				uomValue = this.ConvertUOM(currUOMID, uiUOMID, uomValue, iPropValue.GetDataType());
			}
    
			string displayTipText = uomValue;
			
			gsInfo.CellTipText = displayTipText;

			//--------------------
			string histTag = null;
			// The HistTag source depends on the runtime type name. Group qualifier values look it
			// up by HistTagID, site component property values through their hist mapping, and
			// aggregate values have none.
			if(iPropValue.GetType().Name == "BELLATORSiteGroupPropertyQualifierValue")
			{
				string sitecomppropID = ((BELLATORSiteGroupPropertyQualifierValue)iPropValue).SiteComponentPropID;
				string histTagID = ((BELLATORSiteGroupPropertyQualifierValue)iPropValue).HistTagID;
				BELLATORSiteComponentProperty siteCompProp =  BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(sitecomppropID);
				BELLATORSiteComponent siteComp = BELLATORModel.SiteComponentsObj.GetSiteComponentByID(siteCompProp.ComponentID);
				histTag = 	(((histTagID != null) && (histTagID != "")) ? 
					BELLATORModel.HistDatas.GetHistDataFromHistTagUID(histTagID).HistTag : 
					null);
			}
			if(iPropValue.GetType().Name == "BELLATORSiteComponentPropertyValue")
			{
				string sitecomppropID = ((BELLATORSiteComponentPropertyValue)iPropValue).SiteComponentPropertyID;
				BELLATORSiteComponentProperty siteCompProp =  BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(sitecomppropID);
				BELLATORSiteComponent siteComp = BELLATORModel.SiteComponentsObj.GetSiteComponentByID(siteCompProp.ComponentID);
				BELLATORHistPropCompPropMapping histMapping = 	BELLATORModel.HistPropMaps.GetHistMapObjFromValID(sitecomppropID);
				histTag = 	(histMapping == null) ? null : histMapping.HistTag;
			}

			if(iPropValue.GetType().Name == "BELLATORAggregatePropertyValue")
			{
				histTag = null;
			}

			//-------------------------
			if(iPropValue.GetOverrideState())
			{
				//--------
				string oldVal = iPropValue.GetActualOverridedValue();
				if((uiUOMID != null) && (uiUOMID.Trim() != "") && (uiUOMID != currUOMID))
				{
					oldVal = ConvertUOM(currUOMID, uiUOMID, oldVal, iPropValue.GetDataType());
				}

				string dataType = iPropValue.GetDataType();
				//--------
				if(histTag == null || histTag == "")
				{
					// Override tip without a tag, such as "Pre-Override Value :10" and
					// "Post-Override Value :12" on two lines. The tagged form below adds the
					// HistTag line only for mode "1".
					displayTipText = "Pre-Override Value :" + oldVal + "\n" + "Post-Override Value :" + displayTipText + "";
					gsInfo.CellTipText = displayTipText;
				}
				else
				{
					if(iPropValue.GetModeID() == "1")
					{
						displayTipText = "Pre-Override Value :" + oldVal + "\n" + "Post-Override Value :" + displayTipText + "\n" + BELLATORHeaderText.GetHeaderString((IOUIMessages.SID_HISTTAG)) + ":" + histTag + "" ;
						gsInfo.CellTipText = displayTipText;
					}
					else
						gsInfo.CellTipText = "Pre-Override Value :" + oldVal + "\n" + "Post-Override Value :" + displayTipText + "";
				}
			}
			else
			{
                string dataType = iPropValue.GetDataType();
                if (dataType == null || dataType.Trim() == "")
                {
                    uomValue = Valnoria.LightRidge.PEAdvisor.GridUtilities.Utilities.FormatNumber(uomValue, this._bellatorApp);
                }

				//---------------------
				if(histTag != null && histTag != "" && iPropValue.GetModeID() == "1")
				{
					// Without an override, the plain value tip gains a HistTag line only for mode
					// "1" values that have a tag.
					displayTipText = displayTipText + "\n" + BELLATORHeaderText.GetHeaderString((IOUIMessages.SID_HISTTAG)) + ":" + histTag + "" ;
					gsInfo.CellTipText = displayTipText;
				}//end if

			}//end if
		}

		//---------------------------
		private string ConvertUOM(string oldUOMValue, string newUOMValue, string propVal, string bellatorDataTypeID)
		{
			// Returns the value unchanged when both UOMs are equal, including both null, and
			// converts through UOMConversionUtility when both are non-blank. It returns an empty
			// string for a null or empty value, or when only one UOM is blank.
			string retNewValue = "";
			if((propVal != null) && (propVal != ""))
			{
				if(oldUOMValue == newUOMValue)
				{
					retNewValue = propVal;
				}
				else
				{
					if((oldUOMValue != null) && (oldUOMValue != "") && (newUOMValue != null) && (newUOMValue != ""))
					{
						retNewValue = UOMConversionUtility.ConvertUOM(oldUOMValue, newUOMValue, propVal, bellatorDataTypeID);						
					}
				}
			}

			return retNewValue;
		}

		//--------------------------
		private void ResetDisplayFlag(GridControl gridControlInstance, GridControlManager gridControlManager, bool displayFlag)
		{
			// Walks the same cells with the same bounds as InitializePropertyValues, but only
			// rewrites each value's recording/trending tip, or clears every tip when displayFlag
			// is false. There is no mode "0" fallback here.
			int modeCount = BELLATORModel.ProjectModes.Count;
			ArrayList arrList = gridControlManager.SortManagerList;
			ArrayList columnHeaderCellList = gridControlManager.ColHeaderCellList;
			Hashtable hashRows = gridControlManager.RowHeader;
			Hashtable hashCols = gridControlManager.ColHeader;

			//---------Load Cells
			for(Int32 contRowHeaders = DATA_ROW_START; contRowHeaders < hashRows.Count + DATA_ROW_START -1; contRowHeaders++)
			{
				for(Int32 contColHeaders = DATA_COL_START; contColHeaders < (hashCols.Count - DATA_COL_START + 1) * modeCount + DATA_COL_START; contColHeaders++)
				{
					try
					{
						IOSortManager iosortManager = arrList[contRowHeaders - DATA_ROW_START] as IOSortManager;
						string propertyId = iosortManager.ID;

						ColHeaderCell colHeaderCell =	columnHeaderCellList[contColHeaders - DATA_COL_START] as ColHeaderCell;
						Type objType = colHeaderCell.ObjectType;
						string modeId = colHeaderCell.ModeID;
						string componentId = colHeaderCell.ID;	

						object propValueObj = null;
					
						propValueObj = BELLATORModel.GetPropertyValueObject(objType, modeId, propertyId, componentId);						
						if(propValueObj != null)
						{
							IPropertyValue propValue = propValueObj as IPropertyValue;

							_style = new GridExcelTipStyleProperties(gridControlInstance[contRowHeaders,contColHeaders]); 
							
							//show the recordin/trending flags as per the block recording/trending
							if(displayFlag)
							{
								if(propValue.GetIsRecorded() && propValue.GetIsTrended())
								{
									_style.ExcelTipText = BELLATORHeaderText.GetHeaderString((IOUIMessages.SID_RECORDED_AND_TRENDED));
								}
								else if(propValue.GetIsTrended())
								{
									_style.ExcelTipText = BELLATORHeaderText.GetHeaderString((IOUIMessages.SID_TRENDED));
								}
								else if(propValue.GetIsRecorded())
								{
									_style.ExcelTipText = BELLATORHeaderText.GetHeaderString((IOUIMessages.SID_RECORDED));
								}
								else
								{
									_style.ResetExcelTipText();
								}//end if
							}
							else
							{
								_style.ResetExcelTipText();
							}//end if
						}//end if
					}//end try		
					catch(Exception ex)
					{
						Logger.LogMessage(this.GetType(), "Exception in display recording/trending flag:- " + ex.Message, Logger.Level.ERR);
					}
				}//end for
			}//end for
		}
		
		//====================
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

		//----------------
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

		//-------------------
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

		//-------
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

		//=============== UI Grid Event Handlers ======================

		//-------------------------
		private void gridControlInstance_CurrentCellCloseDropDown(object sender, Syncfusion.Windows.Forms.PopupClosedEventArgs e)
		{			
			//-------------Confirm Changes and Force Validating in Cell being Exited--------------
			GridControl gridControlInstance = sender as GridControl;
			gridControlInstance.CurrentCell.ConfirmChanges();
			// Repaints after the commit, so values converted in other cells of the row show at
			// once.
			gridControlInstance.Refresh();
		}

		//=====
		private void gridControlInstance_CurrentCellValidating(object sender, CancelEventArgs e)
		{

			// Runs while a cell edit is committed, and the cell's position decides what is
			// written.
			GridControl gridControlInstance = sender as GridControl;

			int rowNum = gridControlInstance.CurrentCell.RowIndex;
			int colNum = gridControlInstance.CurrentCell.ColIndex;

            GridControlManager gridControlManager = GridManagerHash[gridControlInstance] as GridControlManager;
            if (gridControlManager == null) return;

			// Column 2 of a data row is a UOM switch and converts the whole row.
			if(rowNum > HEADER_ROW + 2) 
			{
				if(colNum == UOM_COL)
				{
					this.changePropertyValueForUOM(gridControlInstance, gridControlManager, rowNum, colNum);
				}
			}

			// A data cell writes its new value. If the value is rejected, the cell is reset to its
			// old content and e.Cancel keeps the user in the cell.
			if( (rowNum >= DATA_ROW_START) && (colNum >= DATA_COL_START) )
			{
				bool blnGridCellValid = this.changePropertyValue(gridControlInstance, gridControlManager, rowNum,colNum);
				if(blnGridCellValid == false)
				{
					gridControlInstance.CurrentCell.ResetCurrentCellWithoutDeactivate();
					gridControlInstance.CurrentCell.Refresh();

					e.Cancel = true;
				}
			}
		}

		//=====
		private void gridControlInstance_CurrentCellStartEditing(object sender, CancelEventArgs e)
		{
            // Blocks editing in unmanaged grids and in data cells whose value is missing or not
            // editable. Header and label cells (row or column below 3) are left to the grid.
            GridControl gridControlInstance = sender as GridControl;

            if (GridManagerHash[gridControlInstance] == null)
            {
				e.Cancel = true;
				return;
			}

			//-----
			int rowNum = gridControlInstance.CurrentCell.RowIndex;
			int colNum = gridControlInstance.CurrentCell.ColIndex;

			if(rowNum < DATA_ROW_START || colNum <DATA_COL_START)
				return;

			//-------------For Cancelling EDIT Mode In case the Current Cell is not editable-----------------------
           
			GridControlManager gridControlManager = GridManagerHash[gridControlInstance] as GridControlManager;
			if(gridControlManager == null)
				return;

			ArrayList arrList = gridControlManager.SortManagerList;
			ArrayList columnHeaderCellList = gridControlManager.ColHeaderCellList;

			IOSortManager iosortManager = arrList[rowNum - DATA_ROW_START] as IOSortManager;
			string propertyId = iosortManager.ID;

			ColHeaderCell colHeaderCell =	columnHeaderCellList[colNum - DATA_COL_START] as ColHeaderCell;
			Type objType = colHeaderCell.ObjectType;
			string modeId = colHeaderCell.ModeID;	
			string componentId = colHeaderCell.ID;	

			//--
			object propValueObj =  BELLATORModel.GetPropertyValueObject(objType, modeId, propertyId, componentId);

			//-----
			if(propValueObj != null)
			{
				IPropertyValue propValue = propValueObj as IPropertyValue;
				if(propValue.GetEditableState() == false)
					e.Cancel = true;
			}
			else
			{
				e.Cancel = true;
			}
		}

       //-----
		private void gridControlInstance_CellClick(object sender, GridCellClickEventArgs e)
		{
			// Only left clicks on the Attribute (column 1) or UOM (column 2) label in row 1 sort.
			// LoadPanel raises such a click to fill each new grid.
			if(e.MouseEventArgs.Button == MouseButtons.Left)
			{
				//SortHeaderCols
				if( (e.RowIndex == HEADER_ROW + 1) && ((e.ColIndex == PROPERTIES_COL) || (e.ColIndex == UOM_COL)) )
				{
					GridControl gridControlInstance = sender as GridControl;

					//-----Resets the cache of the Grid Instance and Suspends Painting of UI Components------
					gridControlInstance.ResetVolatileData();
					gridControlInstance.BeginUpdate();

					//--------
					Cursor.Current = Cursors.WaitCursor;
					// The wait cursor shows for the duration of the sort and refill.
					Cursor.Show();

					//-----------
					if(GridManagerHash[gridControlInstance] != null)
					{
						GridControlManager gridControlManager = GridManagerHash[gridControlInstance] as GridControlManager;
						SortCol(e.ColIndex, gridControlInstance, gridControlManager);
						// Values are rebuilt after every sort, because the sort changed which
						// descriptor each row index maps to.
						InitializePropertyValues(gridControlInstance, gridControlManager);
						ArrayList srtMngList = gridControlManager.SortManagerList;

						//----
						gridControlInstance.RowHiddenEntries.Clear();
						for(Int32 sortCount=0; sortCount < srtMngList.Count; sortCount++)
						{
							IOSortManager iosortManager = srtMngList[sortCount] as IOSortManager;
							if(iosortManager.IsVisible == false)
							{
								gridControlInstance.RowHiddenEntries.Add(new GridRowHidden(sortCount + DATA_ROW_START));
							}//end if
						}//end for
					}//end if

					//---------------
					gridControlInstance.EndUpdate();

					//---------
					Cursor.Hide();
				}//end if
			}//end if
		}

		//==============
		private void bindingManager_BindingCalled(object source, object target)
		{
			// Runs when the binding manager pushes a value into a cell. The target is the cell
			// style, so the grid and the cell position come from it.
			object sourceObj = source;
			object targetObj = target;

			GridStyleInfo	gsInfo = target as GridStyleInfo; //actually gridStyleInfo is returned
			GridControl gridControlInstance = gsInfo.GetActiveGridView() as GridControl;

			int rowIndex = gsInfo.CellIdentity.RowIndex ; //the row number of the cell being updated
			int colIndex = gsInfo.CellIdentity.ColIndex; // column number of the cell being updated.
	
			if(GridManagerHash[gridControlInstance] != null)
			{
				GridControlManager gridControlManager = GridManagerHash[gridControlInstance] as GridControlManager;

				//----Getting Data--------------------
				IOSortManager iosortManager = new IOSortManager();
				ColHeaderCell colHeaderCell = new ColHeaderCell();
				// The descriptors come from the cell position, so they are only right while the
				// lists match the grid order.
				this.GetObjectData(gridControlManager, rowIndex, colIndex, out colHeaderCell, out iosortManager);
				object obj = BELLATORModel.GetPropertyObject(colHeaderCell.ObjectType, iosortManager.ID, colHeaderCell.ID);
				
				//--------------

				string propertyId = iosortManager.ID;
				string ui_uomId = iosortManager.UIUOMId;

				Type objType = colHeaderCell.ObjectType;
				string modeId = colHeaderCell.ModeID;	
				string componentId = colHeaderCell.ID;	

				object propValueObj =  BELLATORModel.GetPropertyValueObject(objType, modeId, propertyId, componentId);
				
				if(propValueObj != null)
				{
					//----Get the UOM and PropertyValue----
					IPropertyValue propValue = propValueObj as IPropertyValue;
					string uomId = propValue.GetUOMID();
					string propVal = propValue.GetPropertyValue();

					// The bound value is in the stored UOM, so it is converted to the row's UI UOM
					// and formatted as in InitializePropertyValues before it replaces the raw
					// bound text.
					if( (ui_uomId != null) && (ui_uomId.Trim() != "") && (ui_uomId != uomId))
					{
						propVal = propValue.GetPropertyValueForUOM(uomId, ui_uomId, propVal);
					}//end if
   
					//get dataType
					string dataType = propValue.GetDataType();
					if (dataType == null || dataType.Trim() == "")
					{
						propVal = GridUtilities.Utilities.FormatNumber(propVal, this._bellatorApp);
					}//end if
									 
					gsInfo.Text = propVal;
					this.SetCellToolTipText(propValue, gsInfo, ui_uomId);
					this.SetColor(propValue, gridControlInstance.Model[rowIndex, colIndex]);					
				}
			}//end if
		}

		//--------------------------
		private void gridControlInstance_RowsMoving(object sender, GridRangeMovingEventArgs e)
		{
			//--------------
			GridControl gridControlInstance = sender as GridControl;
			// Rows 0 to 2 can be neither moved nor used as a drop target.
			int SortRowStartPos = HEADER_ROW + 3;
			if( (e.Target < SortRowStartPos) || (e.From < SortRowStartPos))
			{
				e.Cancel = true;
			}
			else
			{			
				//------adding the new row movements to the util class
				_gutil._arrGridRowMove[0].Add(e.From);
				_gutil._arrGridRowMove[1].Add(e.Count);
				_gutil._arrGridRowMove[2].Add(e.Target);
				//--------
				//moving the RowHiddenEntries
				if(GridManagerHash[gridControlInstance] != null)
				{
					//--------
					GridControlManager gridControlManager = GridManagerHash[gridControlInstance] as GridControlManager;
					// The descriptor list is reordered the same way as the rows, keeping
					// SortManagerList[r - 3] aligned with row r.
					IOScreenUtilities.RowMovement(e.From, e.Target, e.Count, gridControlManager.SortManagerList, DATA_ROW_START);
				}//end if
			}//end if
		}

		//--------------------------
		private void gridControlInstance_RowsMoved(object sender, GridRangeMovedEventArgs e)
		{
			GridControl gridControlInstance = sender as GridControl;
			if(GridManagerHash[gridControlInstance] != null)
			{
				//--------
				GridControlManager gridControlManager = GridManagerHash[gridControlInstance] as GridControlManager;
				// After the move, values are rebound and refilled in the new row order.
				this.InitializePropertyValues(gridControlInstance, gridControlManager);
				//--------
				if(gridControlInstance.CurrentCell.IsEditing) gridControlInstance.CurrentCell.EndEdit();

				//-----------------
				for(Int32 startHrCntr = 1; startHrCntr <= gridControlInstance.ColCount; startHrCntr++)
				{
					// A manual row order no longer matches a column sort, so the first row 1 cell
					// marked as sorted goes back to a plain header.
					if(gridControlInstance[HEADER_ROW + 1, startHrCntr].CellType == "ColumnHeaderCell")
					{
						gridControlInstance[HEADER_ROW + 1, startHrCntr].CellType = "Header";
						break;
					}//end if
				}//end for
			}//end if
		}

		//--------------
		private void contMenu_Popup(object sender, System.EventArgs e)
		{
			ContextMenu contMenu = sender as ContextMenu;
			// Items are rebuilt on every open from the current cell, so the grid's single menu
			// matches the cell under the user.
			contMenu.MenuItems.Clear();

			GridControl gridControl = contMenu.SourceControl as GridControl;

			if (gridControl == null) return;

			int rowNum = gridControl.CurrentCell.RowIndex;
			int colNum = gridControl.CurrentCell.ColIndex;

			ColHeaderCell colData = new ColHeaderCell();
			IOSortManager rowData = new IOSortManager();

			if (GridManagerHash[gridControl] == null) return;

			GridControlManager gridControlManager = GridManagerHash[gridControl] as GridControlManager;

			if(rowNum == HEADER_ROW + 1)
			{
                // Row 1 over a component block (column above 2) offers the recording and trending
                // windows.
                if (colNum > UOM_COL && colNum > MODES_ROW - 1)
                {
                    //record value
                    MenuItem record = new MenuItem(BELLATORHeaderText.GetHeaderString(IOUIMessages.SID_RECORDE_PROP_VALUE), new EventHandler(this.recordValue));
                    contMenu.MenuItems.Add(record);

                    //trend menuitem
                    MenuItem trend = new MenuItem(BELLATORHeaderText.GetHeaderString(IOUIMessages.SID_TREND_PROP_VALUE), new EventHandler(this.trendValue));
                    contMenu.MenuItems.Add(trend);
                }
			}
			
			if((rowNum >= DATA_ROW_START) && (colNum >= DATA_COL_START))
			{
				this.GetObjectData(gridControlManager, rowNum, colNum, out colData, out rowData);

				// Value cells get a view trend submenu with one entry per scheme in
				// UserControlTrendOptions.HtSchemes.
				object obj = BELLATORModel.GetPropertyValueObject(colData.ObjectType, colData.ModeID, rowData.ID, colData.ID);
				if(obj != null)
				{
					IProperty prop = BELLATORModel.GetPropertyObject(colData.ObjectType, rowData.ID, colData.ID) as IProperty;
					IPropertyValue propValue = obj as IPropertyValue;

					//-------------------
					MenuItem viewTrendItem = new MenuItem(BELLATORHeaderText.GetHeaderString((IOUIMessages.SID_VIEW_TREND)));

					//----------------
					foreach(string schemeKey in UserControlTrendOptions.HtSchemes.Keys)
					{
						MenuItem trendSubMenu = new MenuItem(schemeKey, new EventHandler(viewTrend));
						viewTrendItem.MenuItems.Add(trendSubMenu);
					}//end foreach

					//-----------------
					viewTrendItem.Index = 0;
					contMenu.MenuItems.Add(viewTrendItem);

					//-------------
					if(!propValue.GetEditableState())
					{
						ProcessMenuItems(prop, propValue, contMenu);
					}
					else
					{
						//-------------------
						MenuItem overrideVal = new MenuItem(BELLATORHeaderText.GetHeaderString((IOUIMessages.SID_OVERRIDE_VAL_OFF)), new EventHandler(this.overrideValue));
						overrideVal.Index = 1;
						contMenu.MenuItems.Add(overrideVal);

						//-------------------
						MenuItem uncertainOVInput = new MenuItem(BELLATORHeaderText.GetHeaderString((IOUIMessages.SID_UNCERTAIN_INPUT)), new EventHandler(this.overrideValue));
						uncertainOVInput.Index = 2;
						contMenu.MenuItems.Add(uncertainOVInput);

						//-------------------
						MenuItem trustedOVInput = new MenuItem(BELLATORHeaderText.GetHeaderString((IOUIMessages.SID_TRUSTED_INPUT)), new EventHandler(this.overrideValue));
						trustedOVInput.Index = 3;
						contMenu.MenuItems.Add(trustedOVInput);

						//-------------------
						MenuItem tempTrustedOVInput = new MenuItem(BELLATORHeaderText.GetHeaderString((IOUIMessages.SID_TEMP_TRUSTER_INPUT)), new EventHandler(this.overrideValue));
						tempTrustedOVInput.Index = 4;
						contMenu.MenuItems.Add(tempTrustedOVInput);

						//-------------------
						MenuItem uncertainOV = new MenuItem(BELLATORHeaderText.GetHeaderString((IOUIMessages.SID_UNCERTAIN_OVERRIDE)), new EventHandler(this.overrideValue));
						uncertainOV.Index = 5;
						contMenu.MenuItems.Add(uncertainOV);
                        
						//-------------------
						MenuItem trustedOV = new MenuItem(BELLATORHeaderText.GetHeaderString((IOUIMessages.SID_TRUSTED_OVERRIDE)), new EventHandler(this.overrideValue));
						trustedOV.Index = 6;
						contMenu.MenuItems.Add(trustedOV);

						//-------------------
						MenuItem tempTrustedOV = new MenuItem(BELLATORHeaderText.GetHeaderString((IOUIMessages.SID_TEMP_TRUSTER_OVERRIDE)), new EventHandler(this.overrideValue));
						tempTrustedOV.Index = 6;
						contMenu.MenuItems.Add(tempTrustedOV);
						

						ProcessMenuItems(prop, propValue, contMenu);
					}//end if
				}//end if			
			}//end if
		}

		//------------
        public void viewTrend(object sender, System.EventArgs e)
        {
            // The clicked submenu's text is the trend scheme name, and the grid is reached through
            // the parent item's context menu.
            MenuItem mnuItem = sender as MenuItem;
            string histUIScheme = mnuItem.Text;

            MenuItem parentMnuItem = mnuItem.Parent as MenuItem;
            ContextMenu contMenu = parentMnuItem.GetContextMenu();
            GridControl gridControl = contMenu.SourceControl as GridControl;
            if (GridManagerHash[gridControl] == null) return;

            int rowNum = gridControl.CurrentCell.RowIndex;
            int colNum = gridControl.CurrentCell.ColIndex;

            ColHeaderCell colData = new ColHeaderCell();
            IOSortManager rowData = new IOSortManager();
            GridControlManager gridControlManager = GridManagerHash[gridControl] as GridControlManager;

            this.GetObjectData(gridControlManager, rowNum, colNum, out colData, out rowData);
            IProperty iprop = BELLATORModel.GetPropertyObject(colData.ObjectType, rowData.ID, colData.ID) as IProperty;

            if (iprop != null)
            {
                // The row's UI UOM is passed so the trend uses the unit shown in the grid.
                this._bellatorApp.LRRUIManagerObj.ShowTrend(histUIScheme, iprop, colData.ModeID, rowData.UIUOMId);
            }
        }

		//--------------------
		//-------Function to change the Property Value based on Overrides user input---------
		public void overrideValue(object sender, System.EventArgs e)
		{
			// Override entries are top-level items, so GetContextMenu reaches the grid's menu
			// directly.
			MenuItem mnuItem = sender as MenuItem;

			ContextMenu contMenu = mnuItem.GetContextMenu();
			GridControl gridControl = contMenu.SourceControl as GridControl;
			if(GridManagerHash[gridControl] == null) return;
			
			int rowNum = gridControl.CurrentCell.RowIndex;
			int colNum = gridControl.CurrentCell.ColIndex;

			//--
			ColHeaderCell colData = new ColHeaderCell();
			IOSortManager rowData = new IOSortManager();
			GridControlManager gridControlManager = GridManagerHash[gridControl] as GridControlManager;
			
			this.GetObjectData(gridControlManager, rowNum, colNum, out colData, out rowData);

			//--------------
			object obj = BELLATORModel.GetPropertyValueObject(colData.ObjectType, colData.ModeID, rowData.ID, colData.ID);
			if(obj != null)
			{
				IPropertyValue propValue = obj as IPropertyValue;
                IProperty prop = null;

				//--------
				switch(mnuItem.Index)
				{
					// Item 1 switches the override off. Bindings are restored (swapped back for
					// mode "1", cascaded ones removed otherwise), the pre-override value is
					// written back, PopulateOverrides removes the record, and the host form is
					// flagged as changed.
					case 1:
						propValue.SetOverrideState(false);
                        if (colData.ModeID == "1")
                        {
                            this._bellatorApp.SwapBindings(obj, false);
                            propValue.SetPropertyValue(propValue.GetActualOverridedValue());
                        }
                        else
                        {
                            this._bellatorApp.RemoveCascadedBindings(obj, colData.ObjectType, rowData.ID, colData.ID, false);
                            propValue.SetPropertyValue(propValue.GetActualOverridedValue());
                        }

                        //-----Remove the BELLATOROverride Object from the SiteCompOverides Collection-----------
                        object propObj = BELLATORModel.GetPropertyObject(colData.ObjectType, rowData.ID, colData.ID);
                        if (propObj != null)
                        {
    						prop = propObj as IProperty;
                            string propertyValueID = prop.GetID();
                            PopulateOverrides(propValue, propertyValueID, colData.ID, colData.ModeID, propValue.GetUOMID());
                        }//end if
                        SetCellToolTipText(propValue, gridControl.Model[rowNum, colNum], rowData.UIUOMId);


                        //-----------------
                        if (gridControl.Parent.FindForm().GetType() == typeof(InputOutputViews))
                        {
                            InputOutputViews.BPropertyValChanged = true;
                        }
                        else    if (gridControl.Parent.FindForm().GetType() == typeof(ResultForm))
                        {
                            ResultForm.BIOViewsResultFormChange = true;
                        }

						break;

					// Items 2 to 4 set the trusted state to "0", "1" or "2".
					case 2:
						propValue.SetTrustedState("0");
						break;

					case 3:
						propValue.SetTrustedState("1");
						break;

					case 4:
						propValue.SetTrustedState("2");
						break;

					// Items 5 to 7 set the confidence level to "3", "1" or "2" and reset the
					// trusted state to "-1". Where the handler is attached,
					// iPropValue_DataConfidenceValueChanged carries the level into the override
					// record.
					case 5:
						propValue.SetDataConfidenceLevelID("3");
						propValue.SetTrustedState("-1");
						break;

					case 6:
						propValue.SetDataConfidenceLevelID("1");
						propValue.SetTrustedState("-1");
						break;

					case 7:
						propValue.SetDataConfidenceLevelID("2");
						propValue.SetTrustedState("-1");
						break;
				}

				// Menu checks and cell colours are refreshed for the new state. prop stays null
				// except in case 1, so the view trend entry ends disabled in the other cases.
				this.ProcessMenuItems(prop, propValue, contMenu);
				this.SetColor(propValue, gridControl.Model[rowNum, colNum]);
			}
		}

		//-----------------
		public void recordValue(object sender, System.EventArgs e)
		{
            // A new window is created on every call and held in the static rsComponents.
            rsComponents = new ResultComponentsWindow(false);
            isRecordEventSet = false;

			MenuItem mnuItem = sender as MenuItem;

			// Record and Trend are top-level items, so Parent is the context menu itself.
			ContextMenu contMenu = mnuItem.Parent.GetContextMenu();
			GridControl gridControl = contMenu.SourceControl as GridControl;
			if(GridManagerHash[gridControl] == null) return;
		
			int rowNum = gridControl.CurrentCell.RowIndex;
			int colNum = gridControl.CurrentCell.ColIndex;

			GridControlManager gridControlManager = GridManagerHash[gridControl] as GridControlManager;
			ArrayList colHeaderArray = gridControlManager.ColHeaderCellList;

			//-----Have to now take the Comp IDs from the ColHeaderArray------------

			BELLATORSiteComponents siteComponents= new BELLATORSiteComponents();
			// Collects each distinct component behind the grid's data columns whose exact type is
			// BELLATORSiteComponent; derived types are left out.
			Int32 colCount = gridControl.ColCount;

			for(Int32 contColNum = DATA_COL_START; contColNum <= colCount; contColNum++)
			{
				ColHeaderCell colHeaderCell =	colHeaderArray[contColNum - DATA_COL_START] as ColHeaderCell;
				Type objType = colHeaderCell.ObjectType;
				string componentId = colHeaderCell.ID;	

				BELLATORSiteComponent sitecomp = BELLATORModel.GetComponentObject(objType,componentId) as BELLATORSiteComponent;

				if(sitecomp != null )
				{
					if(!siteComponents.Contains(sitecomp))
					{
						if(sitecomp.GetType() == typeof(BELLATORSiteComponent))
							siteComponents.Add(sitecomp);
					}//end if
				}//end if
			}

			ArrayList sortManagerArray = gridControlManager.SortManagerList;

			BELLATORSiteComponentProperties selectedProperties = new BELLATORSiteComponentProperties();
			ArrayList alist = new ArrayList();
			Int32 rowCount = gridControl.RowCount;

			foreach(BELLATORSiteComponent siteComp in siteComponents)
			{
				// Runs from row 3 to RowCount, the last data row, so each descriptor is visited
				// once per component. A match with a PropertyID is kept once per PropertyID, while
				// one without a PropertyID is always added.
				for(Int32 contColNum = DATA_ROW_START; contColNum <= rowCount; contColNum++)
				{
					IOSortManager iosortManager = sortManagerArray[contColNum - DATA_ROW_START] as IOSortManager;
					Type objType = iosortManager.ObjectType;
					string propId = iosortManager.ID;

					BELLATORSiteComponentProperty siteCompProp = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromMasterPropertyID(
						siteComp.SiteComponentID, propId );
		
					if(siteCompProp!= null)
					{
						if(siteCompProp.PropertyID != null)
						{
							if(!alist.Contains(siteCompProp.PropertyID))
							{
								alist.Add(siteCompProp.PropertyID);
								selectedProperties.Add(siteCompProp);
							}

						}
						else
						{
							selectedProperties.Add(siteCompProp);
						}
					}
				}//end for
			}//end foreach

            rsComponents.PropertyCollection = selectedProperties;
			rsComponents.SiteComponents = siteComponents;
			rsComponents.Text = "Recorded Components Window :";
            // The handler stores the user's choice through rsComponents_RecordedProperties.
            if (!isRecordEventSet)
            {
                rsComponents.RecordedProperties += new ResultComponentsWindow.SelectedPropertiesChanged(rsComponents_RecordedProperties);
                isRecordEventSet = true;
            }
            rsComponents.BindGrid();
			rsComponents.TopMost = false;
			// Owned by the main frame but not topmost; Show returns at once.
			rsComponents.Owner = _bellatorApp.MainFrame;
			rsComponents.Show();

		}
        
		//--------------------------
		private void iPropValue_DataConfidenceValueChanged(object sender, System.EventArgs e)
		{
			// Copies a value's new confidence level into its override record, chosen by the
			// value's exact runtime type: aggregate, grouped aggregate, site component group, or
			// any other type. The overrides window is told of the change, and the matching
			// override points are refreshed even when no record is found.
			IPropertyValue iPropVal = sender as IPropertyValue;
			string modeID = iPropVal.GetModeID();
			string propertyID = iPropVal.GetPropertyID();

			if(iPropVal.GetType() == typeof(BELLATORAggregatePropertyValue))
			{
				BELLATORAggregateOverride overRide = BELLATORModel.ChildModel.AggregateOverrides.GetOverrideObjectByAggPropertyAndModeID(propertyID, modeID);
				if(overRide != null)
				{
					overRide.DataConfidenceLevelID = iPropVal.GetDataConfidenceLevelID();	
					_bellatorApp.OverridesWindow.SetDataConfidanceLevel(overRide.ID);

				}//end if
				//---- Update the Override Hashtables---------
				_bellatorApp.UpdateAggregateOverridePoints();
			}
			else if(iPropVal.GetType() == typeof(BELLATORAggregateGroupedPropertyValue))
			{
				BELLATORAggGroupOverride overRide = 	BELLATORModel.ChildModel.GroupAggOverrides.GetOverrideObjectByAggPropertyAndModeID(propertyID, modeID);
				if(overRide != null)
				{
					overRide.DataConfidenceLevelID = iPropVal.GetDataConfidenceLevelID();	
					_bellatorApp.OverridesWindow.SetDataConfidanceLevel(overRide.ID);
				}//end if
				//---- Update the Override Hashtables---------
				_bellatorApp.UpdataGrpAggOverridePoints();
			}
			else if(iPropVal.GetType() == typeof(BELLATORSiteComponentGroupPropertyValue))
			{
				// Group overrides are looked up by the value's property ID alone, without a mode.
				BELLATORGroupOverride overRide = 	BELLATORModel.ChildModel.GroupOverrides.GetOverrideObjectByValueID(propertyID);
				if(overRide != null)
				{
					overRide.DataConfidenceLevelID = iPropVal.GetDataConfidenceLevelID();	
					_bellatorApp.OverridesWindow.SetDataConfidanceLevel(overRide.ID);
				}//end if
				//---- Update the Override Hashtables---------
				_bellatorApp.UpdateGrpOverridePoints();
			}
			else
			{
				BELLATOROverride overRide = 	BELLATORModel.ChildModel.Overrides.GetOverrideObjectByPropertyAndModeID(propertyID, modeID);
				if(overRide != null)
				{
					overRide.DataConfidenceLevelID = iPropVal.GetDataConfidenceLevelID();	
					_bellatorApp.OverridesWindow.SetDataConfidanceLevel(overRide.ID);
				}//end if
				//---- Update the Override Hashtables---------
				_bellatorApp.UpdateOverridePoints();
			}//end if
		}

        private void gridManager_ForeColorChanged(object sender, ColorEventArgs e)
		{
			// The hash maps grid to manager, so the grid of the sending manager is found by a
			// linear scan. e.Row and e.Col locate the cell to recolour.
			GridControlManager gridControlManager = sender as GridControlManager;

			IDictionaryEnumerator IDEnumer = GridManagerHash.GetEnumerator();
			while(IDEnumer.MoveNext())
			{
				GridControlManager gridControlMgr = IDEnumer.Value as GridControlManager;
				if(gridControlMgr == gridControlManager)
				{
					GridControl gridControl = IDEnumer.Key as GridControl;
					IPropertyValue iPropValue = e.PropValueObj as IPropertyValue;
					gridControl.Model[e.Row, e.Col].TextColor = iPropValue.GetForeColor();
					break;
				}//end if
			}//end while
		}

        private void gridManager_BackColorChanged(object sender, ColorEventArgs e)
		{
			//checks for the hashtable and then updates the backcolor for a cell on which property value has changed
			
			GridControlManager gridControlManager = sender as GridControlManager;

			IDictionaryEnumerator IDEnumer = GridManagerHash.GetEnumerator();
			while(IDEnumer.MoveNext())
			{
				GridControlManager gridControlMgr = IDEnumer.Value as GridControlManager;
				if(gridControlMgr == gridControlManager)
				{
					GridControl gridControl = IDEnumer.Key as GridControl;
					IPropertyValue iPropValue = e.PropValueObj as IPropertyValue;
					gridControl.Model[e.Row, e.Col].BackColor = iPropValue.GetBackColor();
					break;
				}//end if
			}//end while
		}

		//------------------
		private void gridControlInstance_ResizingColumns(object sender, GridResizingColumnsEventArgs e)
		{
			GridControl gridControlInstance = sender as GridControl;
			// Resizing is cancelled whenever StopResizeHiddenColumns returns true for the leftmost
			// column being resized.
			if(IOScreenUtilities.StopResizeHiddenColumns(gridControlInstance, e.Columns.Left))
				e.Cancel = true;
		}

		//--------------
		private void gridControlInstance_SelectionChanged(object sender, GridSelectionChangedEventArgs e)
		{
			GridControl gridControl = sender as GridControl;
			// Only a mouse-up selection that starts in row 0 at a data column can enable the move
			// buttons. A selection outside that area disables them.
			if((e.Range.Top == HEADER_ROW) && (e.Range.Left >= DATA_COL_START))
			{
				if(e.Reason == GridSelectionReason.MouseUp)
				{
					//------------
					Int32 recCount = 0;
					ArrayList viewingModes = new ArrayList();
					// Visible modes are those with ViewSelection set, in ProjectModes order.
					foreach(BELLATORMode mode in BELLATORModel.ProjectModes)
					{
						if(mode.ViewSelection == true)
						{
							recCount = recCount + 1;
							viewingModes.Add(mode);
						}//end if
					}//end foreach

					//-----------
					string firstModeId = null;
					string lastModeId = null;

					if(viewingModes.Count > 0)
					{
						BELLATORMode firstMode = viewingModes[0]  as BELLATORMode;
						BELLATORMode lastMode = viewingModes[viewingModes.Count - 1] as BELLATORMode;

						firstModeId = firstMode.ModeId;
						lastModeId = lastMode.ModeId;
					}//end if

					if(GridManagerHash[gridControl] != null)
					{
						GridControlManager gridControlManager = GridManagerHash[gridControl] as GridControlManager;

						//--------
						ArrayList columnHeaderCellArrayList = gridControlManager.ColHeaderCellList;

						//-----------
						ColHeaderCell columnHeaderCellLeft = columnHeaderCellArrayList[e.Range.Left - DATA_COL_START] as ColHeaderCell;
						ColHeaderCell columnHeaderCellRight = columnHeaderCellArrayList[e.Range.Right - DATA_COL_START] as ColHeaderCell;

						// If the selection runs from the first to the last visible mode of a
						// block, it is widened to the whole block, hidden mode columns included.
						// The widening counts mode IDs as consecutive integers. For example, with
						// project modes 1 to 4 and modes 2 to 3 visible, columns 5 to 6 grow by 1
						// on each side to 4 to 7.
						if((columnHeaderCellLeft.ModeID == firstModeId) && (columnHeaderCellRight.ModeID == lastModeId))
						{
							BELLATORMode firstModeSet = BELLATORModel.ProjectModes[0];
							BELLATORMode lastModeSet = BELLATORModel.ProjectModes[BELLATORModel.ProjectModes.Count - 1];

							int leftMove = Int32.Parse(firstModeId, SymConverter.Culture) - 
								Int32.Parse(firstModeSet.ModeId, SymConverter.Culture);

							int rightMove = Int32.Parse(lastModeSet.ModeId, SymConverter.Culture)-
								Int32.Parse(lastModeId, SymConverter.Culture);

							int newLeft = e.Range.Left - leftMove;
							int newRight = e.Range.Right + rightMove;
							// The widened range runs from row 0 to the last row, so the block
							// moves as a whole.
							gridControl.Selections.ChangeSelection(gridControl.Selections.Ranges.ActiveRange, GridRangeInfo.Cells(HEADER_ROW, newLeft, gridControl.RowCount, newRight), false);
							_bellatorApp.MainFrame.BarItemLeftColMovement.Enabled = true;
							_bellatorApp.MainFrame.BarItemRightColMovement.Enabled = true;

						}//end if
						else
						{
							_bellatorApp.MainFrame.BarItemLeftColMovement.Enabled = false;
							_bellatorApp.MainFrame.BarItemRightColMovement.Enabled = false;
						}
					}//end if
				}
			}
			else
			{
				_bellatorApp.MainFrame.BarItemLeftColMovement.Enabled = false;
				_bellatorApp.MainFrame.BarItemRightColMovement.Enabled = false;
			}//end if
		}

		//------------------
		public void trendValue(object sender, System.EventArgs e)
		{
            // Same collection as recordValue, for trending. The result goes to
            // rsComponents_TrendedProperties through the window's RecordedProperties event.
            rsComponentsTrend = new ResultComponentsWindow(true);
            isTrendEventSet = false;
			MenuItem mnuItem = sender as MenuItem;

			ContextMenu contMenu = mnuItem.Parent.GetContextMenu();
			GridControl gridControl = contMenu.SourceControl as GridControl;
			if(GridManagerHash[gridControl] == null) return;
		
			int rowNum = gridControl.CurrentCell.RowIndex;
			int colNum = gridControl.CurrentCell.ColIndex;

			GridControlManager gridControlManager = GridManagerHash[gridControl] as GridControlManager;
			ArrayList colHeaderArray = gridControlManager.ColHeaderCellList;

			//-----Have to now take the Comp IDs from the ColHeaderArray------------

			BELLATORSiteComponents siteComponents= new BELLATORSiteComponents();
			Int32 colCount = gridControl.ColCount;

			for(Int32 contColNum = DATA_COL_START; contColNum <= colCount; contColNum++)
			{
				ColHeaderCell colHeaderCell =	colHeaderArray[contColNum - DATA_COL_START] as ColHeaderCell;
				Type objType = colHeaderCell.ObjectType;
				string componentId = colHeaderCell.ID;	

				BELLATORSiteComponent sitecomp = BELLATORModel.GetComponentObject(objType,componentId) as BELLATORSiteComponent;

				if(sitecomp != null )
				{
					if(!siteComponents.Contains(sitecomp))
					{
						if(sitecomp.GetType() == typeof(BELLATORSiteComponent))
							siteComponents.Add(sitecomp);
					}//end if
				}//end if
			}

			ArrayList sortManagerArray = gridControlManager.SortManagerList;

			BELLATORSiteComponentProperties selectedProperties = new BELLATORSiteComponentProperties();
			ArrayList alist = new ArrayList();
			Int32 rowCount = gridControl.RowCount;

			foreach(BELLATORSiteComponent siteComp in siteComponents)
			{
				for(Int32 contColNum = DATA_ROW_START; contColNum <= rowCount; contColNum++)
				{
					IOSortManager iosortManager = sortManagerArray[contColNum - DATA_ROW_START] as IOSortManager;
					Type objType = iosortManager.ObjectType;
					string propId = iosortManager.ID;

					BELLATORSiteComponentProperty siteCompProp = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromMasterPropertyID(
						siteComp.SiteComponentID, propId );
		
					if(siteCompProp!= null)
					{
						if(siteCompProp.PropertyID != null)
						{
							if(!alist.Contains(siteCompProp.PropertyID))
							{
								alist.Add(siteCompProp.PropertyID);
								selectedProperties.Add(siteCompProp);
							}
						}
						else
						{
							selectedProperties.Add(siteCompProp);
						}//end if
					}//end if
				}//end for
			}//end foreach
	
			rsComponentsTrend.PropertyCollection = selectedProperties;
			rsComponentsTrend.SiteComponents = siteComponents;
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

		//=========================
		private void gridControlInstance_ColsMoving(object sender, GridRangeMovingEventArgs e)
		{
			GridControl gridControlInstance = sender as GridControl;
			
			if(GridManagerHash[gridControlInstance] != null)
			{
				GridControlManager gridControlManager = GridManagerHash[gridControlInstance] as GridControlManager;
				// Reorders ColHeaderCellList like the columns, so ColHeaderCellList[c - 3] stays
				// in step, and logs the move as (from, count, target) in _gridPersistance.
				IOScreenUtilities.ColMovement(e.From, e.Target, e.Count, gridControlManager.ColHeaderCellList, DATA_COL_START);
			}
			//------adding the new col movements to the util class
			_gridPersistance._arrGridColMove[0].Add(e.From);
			_gridPersistance._arrGridColMove[1].Add(e.Count);
			_gridPersistance._arrGridColMove[2].Add(e.Target);
		}

		//------------------------------
		private void gridControlInstance_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			//------
			try
			{
				// Delete outside edit mode clears the whole active selection, but only if every
				// existing value in it is editable and the user confirms.
				bool isPropEditable = true;
				GridControl gridControlInstance = sender as GridControl;

				//--
				if(e.KeyCode == System.Windows.Forms.Keys.Delete && !gridControlInstance.CurrentCell.IsEditing)
				{
					GridRangeInfoList gRiList = new GridRangeInfoList();
					gridControlInstance.Selections.GetSelectedRanges(out gRiList, true);
					int topMostRow = gRiList.ActiveRange.Top;
					int bottomMostRow = gRiList.ActiveRange.Bottom;
					
					int rightMostCol = gRiList.ActiveRange.Right;
					int leftMostCol = gRiList.ActiveRange.Left;
					
					// A selection whose right edge is before column 3 is ignored.
					if(topMostRow < DATA_ROW_START || rightMostCol < DATA_COL_START )
						return;

					GridControlManager gridControlManager = GridManagerHash[gridControlInstance] as GridControlManager;
					ArrayList arrList = gridControlManager.SortManagerList;
					ArrayList columnHeaderCellList = gridControlManager.ColHeaderCellList;

					if(GridManagerHash[gridControlInstance] == null)
					{
						e.Handled = true;
						return;
					}

					//------
					for (int rowNumber = topMostRow; rowNumber <= bottomMostRow; rowNumber++)
					{
						for (int colNumber = leftMostCol; colNumber <= rightMostCol; colNumber++)
						{
							//--------------
							IOSortManager iosortManager = arrList[rowNumber - DATA_ROW_START] as IOSortManager;
							string propertyId = iosortManager.ID;

							ColHeaderCell colHeaderCell =	columnHeaderCellList[colNumber - DATA_COL_START] as ColHeaderCell;
							Type objType = colHeaderCell.ObjectType;
							string modeId = colHeaderCell.ModeID;	
							string componentId = colHeaderCell.ID;	

							//--
							object propValueObj =  BELLATORModel.GetPropertyValueObject(objType, modeId, propertyId, componentId);
							if(propValueObj != null)
							{
								IPropertyValue propValue = propValueObj as IPropertyValue;
								if(propValue.GetEditableState() == false)
								{
									// One non-editable value blocks the delete. The break leaves
									// only the inner loop, but the flag already stops the clear.
									isPropEditable = false;
									e.Handled = true;
									break;
								}
							}
						}
					}

					//---Confirmation Dialog for Deleting CurrentCell Value
					if(isPropEditable)
					{
						DialogResult result = BELLATORMessagBox.ShowMessage("SID_DELETE_VALUE", "SID_LABEL", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
						//--------
						if (result == DialogResult.No)
						{
							e.Handled = true;
						}
						else
						{
							//------Cascade the delete to the Grid here
							for (int rowNumber = topMostRow; rowNumber <= bottomMostRow; rowNumber++)
							{
								for (int colNumber = leftMostCol; colNumber <= rightMostCol; colNumber++)
								{
									// Each cell is cleared through cascadeChangesToPropValues with
									// empty text.
									cascadeChangesToPropValues(gridControlInstance, gridControlManager, rowNumber, colNumber);
								}
							}
						}
					}

				}
			}
			catch(Exception ex)
			{
				// Exceptions in this handler are only logged.
				Valnoria.Utils.MessageLogger.Logger.LogMessage(typeof(IOScreenUtilities),ex.Message,Logger.Level.ERR);
			}
		}

		//-------
		private void gridControlInstance_CurrentCellKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			GridControl gridControlInstance = sender as GridControl;
			// Swallows Delete, Backspace and Ctrl+V while the current row or the selection's
			// leftmost column is in the header area (below 3).
			int rowNum = gridControlInstance.CurrentCell.RowIndex;
			GridRangeInfoList gRiList = new GridRangeInfoList();
			gridControlInstance.Selections.GetSelectedRanges(out gRiList, true);
			int leftmostCol = gRiList.ActiveRange.Left;

			if (((rowNum < DATA_ROW_START) || (leftmostCol < DATA_COL_START)) &&

				(e.KeyCode == System.Windows.Forms.Keys.Delete || e.KeyCode == System.Windows.Forms.Keys.Back ||
				(e.Control && e.KeyCode == System.Windows.Forms.Keys.V)))
			{
				e.Handled = true;
			}
		}

		//------
		private void gridControlInstance_CurrentCellKeyPress(object sender, KeyPressEventArgs e)
        {
            IOScreenUtilities.HandleUOMEditingKeyPress(sender, e, UOM_COL, false);
		}

		//------
		private void RunControllerObj_RunCycleCompleted(object sender, System.EventArgs e)
		{
		}

		//------
		public void ClearAllBindings()
		{
			IEnumerator enumer = GridManagerHash.GetEnumerator();

			while(enumer.MoveNext())
			{
				DictionaryEntry dicEntry = (DictionaryEntry) enumer.Current;
				GridControlManager gridControlManager = dicEntry.Value as GridControlManager;
				
				this.ClearBindings(gridControlManager);
			}
		}

		//-------
		public void ClearSort()
		{
			IOScreenUtilities.ClearSort(GridManagerHash);
		}

        public void UnSubscribeReconnectCompleted()
        {
            // Removes the subscription that registerGridEvents keeps on the application object;
            // while it remains, that object holds a reference to this controller.
            this._bellatorApp.ReconnectCompleted -=new EventHandler(_bellatorApp_ReconnectCompleted);
        }
        
		//------------------
		public void ResetRecordingTrendingDisplayFlag(bool displayFlag)
		{
			IDictionaryEnumerator enumer = GridManagerHash.GetEnumerator();

			while(enumer.MoveNext())
			{
				GridControlManager gridControlManager = enumer.Value as GridControlManager;
				GridControl gridControlInstance = enumer.Key as GridControl;
				
				this.ResetDisplayFlag(gridControlInstance, gridControlManager, displayFlag);
                // The flag is stored inside the loop, so with no grids it keeps its old value.
                // Both IsTrack handlers read it.
                _recTrendDisplayFlag = displayFlag;
			}
		}

		//------------------
		public void RightColMovement()
		{
			// Only the first grid found with an active current cell is moved, and the method
			// returns after it.
			IDictionaryEnumerator hashEnum = GridManagerHash.GetEnumerator();
			while(hashEnum.MoveNext())
			{
				DictionaryEntry entry = (DictionaryEntry) hashEnum.Current;
				GridControl gridControl = (GridControl) entry.Key;

				if(gridControl.CurrentCell.IsActive)
				{
					GridRangeInfo rInfo = gridControl.Selections.Ranges.ActiveRange;
					//----------
					Int32 size = rInfo.Right - rInfo.Left;
					Int32 right = rInfo.Right;
					Int32 left = rInfo.Left;
					//---------
					if(right + BELLATORModel.ProjectModes.Count > gridControl.ColCount)
						return;
					//---------
					gridControl.ResetVolatileData();
					gridControl.BeginUpdate();
					Cursor.Current = Cursors.WaitCursor;
					Cursor.Show();
					
					//-------
					int targetPos = left + BELLATORModel.ProjectModes.Count;
					// Shifts the selected block right by one component width (modeCount columns).
					// For example, with 3 modes and columns 3 to 5 selected, right is 5 and 5 + 3
					// = 8 is not above ColCount 8, so the block moves to start at 6.
					gridControl.Cols.MoveRange(left, size + 1, targetPos);

					//---------
					GridControlManager gridControlManager = GridManagerHash[gridControl] as GridControlManager;

					// The move is logged in _gutil as (from, count, target) so Save can persist
					// the layout; values are rebuilt for the new column order.
					this._gutil._arrGridColMove[0].Add(left);
					this._gutil._arrGridColMove[1].Add(size + 1);
					this._gutil._arrGridColMove[2].Add(targetPos);
					
					//------------
					this.InitializePropertyValues(gridControl, gridControlManager);
					gridControl.EndUpdate();
					Cursor.Hide();
					return;
				}
			}
		}

        //------------------
		public void LeftColMovement()
		{
			IDictionaryEnumerator hashEnum = GridManagerHash.GetEnumerator();
			while(hashEnum.MoveNext())
			{
				DictionaryEntry entry = (DictionaryEntry) hashEnum.Current;
				GridControl gridControl = (GridControl) entry.Key;

				if(gridControl.CurrentCell.IsActive)
				{
					GridRangeInfo rInfo = gridControl.Selections.Ranges.ActiveRange;
					//----------
					Int32 size = rInfo.Right - rInfo.Left;
					Int32 right = rInfo.Right;
					Int32 left = rInfo.Left;
					//----------
					int targetPos = left - BELLATORModel.ProjectModes.Count;


					// Moving left stops when the block would start before column 3 or the
					// selection does not begin in row 0, which a block widened by
					// gridControlInstance_SelectionChanged does.
					if (targetPos < DATA_COL_START || rInfo.Top != HEADER_ROW)
						return;
					

					gridControl.ResetVolatileData();
					gridControl.BeginUpdate();
					Cursor.Current = Cursors.WaitCursor;
					Cursor.Show();

					//---------
					gridControl.Cols.MoveRange(left, size + 1, targetPos);

					//---------
					GridControlManager gridControlManager = GridManagerHash[gridControl] as GridControlManager;

					this._gutil._arrGridColMove[0].Add(left);
					this._gutil._arrGridColMove[1].Add(size + 1);
					this._gutil._arrGridColMove[2].Add(targetPos);

					//------------
					this.InitializePropertyValues(gridControl, gridControlManager);
					gridControl.EndUpdate();
					Cursor.Hide();
					return;
				}
			}
		}

		//------------------
		//----Function called by IOView & Result Page
		public void ChangeUOMSet(string measSysID)
		{
			// Switches every row of the active grid to the locale UOM of measurement system
			// measSysID, then rebuilds the values so they show in the new units.
			IDictionaryEnumerator hashEnum = GridManagerHash.GetEnumerator();
			while(hashEnum.MoveNext())
			{
				DictionaryEntry entry = (DictionaryEntry) hashEnum.Current;
				GridControl gridControl = (GridControl) entry.Key;
				GridControlManager gcm = (GridControlManager) entry.Value;

				if(gridControl.CurrentCell.IsActive)
				{
					// The loop variable runs from 2, so the descriptor is item contRowHeaders - 2
					// and the row written is contRowHeaders + 1. For example, 2 updates item 0
					// shown in row 3, and the last pass (RowCount - 1) reaches the last data row.
					for(Int32 contRowHeaders = UOM_ROW; contRowHeaders < gridControl.RowCount; contRowHeaders++)
					{
						try
						{
							ArrayList arrList = gcm.SortManagerList;
							IOSortManager iosortManager = arrList[contRowHeaders - UOM_ROW] as IOSortManager;
							string localUOMTypeID = iosortManager.UOMTypeId;
							string clientUIUOMID = BELLATORModel.ChildModel.MeasSysDef.GetLocaleUOM(measSysID, localUOMTypeID);

							//get uom name for display
							string displayName  = BELLATORModel.ChildModel.GetUOMNameFromID(clientUIUOMID);
							//set the display name
							iosortManager.UIUOMId = clientUIUOMID;
							if(gcm.UIUOMHash.ContainsKey(iosortManager.ID))
							{
								gcm.UIUOMHash[iosortManager.ID] = clientUIUOMID;
							}
							else
							{
								gcm.UIUOMHash.Add(iosortManager.ID, clientUIUOMID);
							}	
							
							gridControl.Model[contRowHeaders + 1, UOM_COL].Text = displayName;
						}
						catch(Exception ex)
						{
							Logger.LogMessage(this.GetType(), "Exception in changing UOMSet:- " + ex.Message, Logger.Level.ERR);
						}

					}

					this.InitializePropertyValues(gridControl, gcm);

					// Only the first grid with an active current cell is changed.
					break;	
				}//end if
			
			}//end while

		}

		//--------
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
    
		//-------
		public ArrayList GetPanelCollection()
		{
			return PanelCollection;
		}
    
		//---------
        public void Save(string name, string desc, BELLATORSearchGroupLevel srchGroupLevel, bool isPublished)
		{
			// TemplateClass records this controller's type, the same key LoadPanel restores layout
			// under.
			SearchQuery.SearchQuery.TemplateClass = this.GetType().ToString();
            _gutil.GridCollection = _pnlCollection;

			//-------------
			_gutil.SaveGridSettings(false, false);
				string searchCriteriaID = SearchQuery.SearchQuery.ID;
			BELLATORUserSetting compUserSetting= new BELLATORUserSetting();
				
			

			// A query without a user setting takes the new object's ID. Otherwise the stored row
			// is loaded and deleted, and the same object, still carrying that ID, is inserted
			// again with fresh bytes.
			if(SearchQuery.SearchQuery.UserSettingsID == null)
			{
				SearchQuery.SearchQuery.UserSettingsID = compUserSetting.ID;
			}
			else
			{
				_bellatorApp.DBManagerObj.PopulateObject(compUserSetting, typeof(BELLATORUserSetting), " WHERE ID='" + SearchQuery.SearchQuery.UserSettingsID.Replace("'", "''") + "'");
				compUserSetting.ObjectState = DBOperation.DELETE;
				_bellatorApp.DBManagerObj.CommitObject(compUserSetting);
			}
			// The owner is the query's user or, when that is blank, the logged-in user.
			string userId = "";
			if (SearchQuery.SearchQuery.UserID == "" || SearchQuery.SearchQuery.UserID == null)
			{
				userId = _bellatorApp.DBManagerObj.AccessControlModel.UserID;
			}
			else
			{
				userId = SearchQuery.SearchQuery.UserID;
			}
			compUserSetting.UserSettings = _gutil.GetUserSettingsXmlBytes();
			compUserSetting.ObjectState = DBOperation.INSERT;
			_bellatorApp.DBManagerObj.CommitObject(compUserSetting, userId);

			// The query and grids are saved after the user setting ID has been put on the query.
			IOScreenUtilities.SaveQuery(name, desc, srchGroupLevel, GridManagerHash, this.SearchQuery, isPublished);

		}

        public void Save()
        {

            // Same user setting replacement as the other overload, without setting TemplateClass,
            // then saves through IOScreenUtilities.Save under the existing search criteria ID.
            string searchCriteriaID = SearchQuery.SearchQuery.ID;
            _gutil.GridCollection = _pnlCollection;

            //-------------
            _gutil.SaveGridSettings(false, false);
            BELLATORUserSetting compUserSetting = new BELLATORUserSetting();
            
            if (SearchQuery.SearchQuery.UserSettingsID == null)
            {
                SearchQuery.SearchQuery.UserSettingsID = compUserSetting.ID;
            }
            else
            {
                _bellatorApp.DBManagerObj.PopulateObject(compUserSetting, typeof(BELLATORUserSetting), " WHERE ID='" + SearchQuery.SearchQuery.UserSettingsID.Replace("'", "''") + "'");
                compUserSetting.ObjectState = DBOperation.DELETE;
                _bellatorApp.DBManagerObj.CommitObject(compUserSetting);
            }
            string userId = "";
            if (SearchQuery.SearchQuery.UserID == "" || SearchQuery.SearchQuery.UserID == null)
            {
                userId = _bellatorApp.DBManagerObj.AccessControlModel.UserID;
            }
            else
            {
                userId = SearchQuery.SearchQuery.UserID;
            }
            compUserSetting.UserSettings = _gutil.GetUserSettingsXmlBytes();
            compUserSetting.ObjectState = DBOperation.INSERT;
            _bellatorApp.DBManagerObj.CommitObject(compUserSetting, userId);

            IOScreenUtilities.Save(searchCriteriaID, GridManagerHash, false);

        }

		//-------------
		public GridControl Export()
		{
			return  IOScreenUtilities.Export(GridManagerHash); 
		}

		//---------
		public void Print()
		{
			IOScreenUtilities.Print(GridManagerHash);
		}

		//------
		public void PrintPreview()
		{
			IOScreenUtilities.PrintPreview(GridManagerHash);
		}

       
		//--------
		public void HideComponents(ArrayList arrayUnSelectedRecords)
		{
			// Stores the unselected records that HideModes passes to HideColumns, then hides
			// columns and modes again.
			this.UnSelectedRecords = arrayUnSelectedRecords;
			HideModes();
		}

		//-------
		public void HideProperties(ArrayList arrayUnSelectedRecords)
		{
			IOScreenUtilities.HideRows(arrayUnSelectedRecords, GridManagerHash, DATA_ROW_START);
		}

		//-------
		public void HideModes()
		{
			Cursor.Current = Cursors.WaitCursor;
			Cursor.Show();
			//----------

			foreach(BELLATORMode bellatorMode in BELLATORModel.ProjectModes)
			{
				// If any mode lists "Type" among its updated columns, every grid is revalidated
				// once before columns and modes are hidden.
				if(bellatorMode.ArrListUpdatedColNames.Contains("Type"))
				{
					IEnumerator enumer = GridManagerHash.GetEnumerator();
					while(enumer.MoveNext())
					{
						DictionaryEntry gridMgrEntry = (DictionaryEntry) enumer.Current;
						GridControl gridControl = gridMgrEntry.Key as GridControl;
						GridControlManager gridControlManager = gridMgrEntry.Value as GridControlManager;
						ValidatePropertyValues(gridControl, gridControlManager);
					}//end while
					break;
				}//end if
			}//end foreach
			//----------
			IOScreenUtilities.HideColumns(UnSelectedRecords, GridManagerHash, DATA_ROW_START);
			IOScreenUtilities.HideModes(GridManagerHash, DATA_ROW_START);
			Cursor.Current = Cursors.Default;
		}
		//------------------
		private void ValidatePropertyValues(GridControl gridControl, GridControlManager gridControlManager)
		{
			//--------------
			gridControl.BeginUpdate();

			// Same bounds as InitializePropertyValues. Each value is revalidated and recoloured,
			// with no mode "0" fallback.
			int modeCount = BELLATORModel.ProjectModes.Count;
			ArrayList arrList = gridControlManager.SortManagerList;
			ArrayList columnHeaderCellList = gridControlManager.ColHeaderCellList;
			Hashtable hashRows = gridControlManager.RowHeader;
			Hashtable hashCols = gridControlManager.ColHeader;

			//---------Load Cells
			for(Int32 contRowHeaders = DATA_ROW_START; contRowHeaders < hashRows.Count + DATA_ROW_START -1; contRowHeaders++)
			{
				for(Int32 contColHeaders = DATA_COL_START; contColHeaders < (hashCols.Count - DATA_COL_START + 1) * modeCount + DATA_COL_START; contColHeaders++)
				{
					IOSortManager iosortManager = arrList[contRowHeaders - DATA_ROW_START] as IOSortManager;
					string propertyId = iosortManager.ID;

					ColHeaderCell colHeaderCell =	columnHeaderCellList[contColHeaders - DATA_COL_START] as ColHeaderCell;
					Type objType = colHeaderCell.ObjectType;
					string modeId = colHeaderCell.ModeID;
					string componentId = colHeaderCell.ID;	

					object propValueObj = BELLATORModel.GetPropertyValueObject(objType, modeId, propertyId, componentId);
					if(propValueObj != null)
					{
						IPropertyValue propValue = propValueObj as IPropertyValue;
						propValue.Validate();
						this.SetColor(propValue, gridControl.Model[contRowHeaders, contColHeaders]);
					}//end if
				}//end for
			}//end for
			gridControl.EndUpdate(true);
		}//end function ValidateProperties

		//-----------------------
		private void gsInfo_Changed(object sender, Syncfusion.Styles.StyleChangedEventArgs e)
		{
			// Attached only to mode "0" cells. It copies their new text to each other column in
			// the row whose property object has the same ID, such as that component's other mode
			// columns that share the value.
			GridStyleInfo theCell = sender as GridStyleInfo;

			string text = theCell.Text;
			GridControl gridControlInstance = theCell.GetActiveGridView() as GridControl;

			int rowIndex = theCell.CellIdentity.RowIndex; 
			int colIndex = theCell.CellIdentity.ColIndex; 
	
			if(GridManagerHash[gridControlInstance] != null)
			{
				GridControlManager gridControlManager = GridManagerHash[gridControlInstance] as GridControlManager;

				//----Getting Data--------------------
				IOSortManager iosortManager = new IOSortManager();
				ColHeaderCell colHeaderCell = new ColHeaderCell();
				GetObjectData(gridControlManager, rowIndex, colIndex, out colHeaderCell, out iosortManager);
				object obj = BELLATORModel.GetPropertyObject(colHeaderCell.ObjectType, iosortManager.ID, colHeaderCell.ID);
				
				//--------
				if(obj != null)
				{
					IProperty prop = obj as IProperty;
					string propID = prop.GetID();

					//---------
					for(Int32 contColNum = DATA_COL_START; contColNum < gridControlInstance.ColCount + 1; contColNum++)
					{
						IOSortManager iosortManager1 = new IOSortManager();
						ColHeaderCell colHeaderCell1 = new ColHeaderCell();
						GetObjectData(gridControlManager, rowIndex, contColNum, out colHeaderCell1, out iosortManager1);
						object obj1 = BELLATORModel.GetPropertyObject(colHeaderCell1.ObjectType, iosortManager1.ID, colHeaderCell1.ID);
				
						//---------
						if(obj1 != null)
						{
							IProperty prop1 = obj1 as IProperty;
							string propID1 = prop1.GetID();
							if(propID1 == propID && contColNum != colIndex )
							{
								gridControlInstance.Model[rowIndex,contColNum].Text = text;
							}//end if
						}//end if
					}//end for
				}//end if

			}//end if
		}

        //----------
        private void gridControlInstance_Paint(object sender, PaintEventArgs e)
        {
            GridControl gridControlInstance = sender as GridControl;
            //-------------
            if (GridManagerHash[gridControlInstance] != null)
            {
                GridControlManager gridControlManager = GridManagerHash[gridControlInstance] as GridControlManager;
                //----------
                GridStyleInfo styleInfo = gridControlInstance.BaseStylesMap["Column Header"].StyleInfo;
                int Y = gridControlInstance.RowIndexToVScrollPixelPos(0);
                int X = gridControlInstance.ColIndexToHScrollPixelPos(0);
                int width = gridControlInstance.RowHeights.GetSize(0);


                StringFormat strFormat = new StringFormat();
                strFormat.Alignment = StringAlignment.Near;
                strFormat.LineAlignment = StringAlignment.Center;

                Graphics gr = e.Graphics;
                int Width = gridControlInstance.Width;
                gr.DrawString(gridControlManager.HeaderText, styleInfo.GdipFont, new System.Drawing.SolidBrush(styleInfo.TextColor), new RectangleF(Y, X, Width, width), strFormat);
            }  //----------

        }

        //--------
        private void _bellatorApp_ReconnectCompleted(object sender, EventArgs e)
        {
            // After the application reconnects, every grid's values are rebound and refilled from
            // the model.
            IDictionaryEnumerator enumer = GridManagerHash.GetEnumerator();
            while (enumer.MoveNext())
            {
                GridControl gridControl = (GridControl)enumer.Key;
                GridControlManager gridCntrlManager = (GridControlManager)enumer.Value;

                this.InitializePropertyValues(gridControl, gridCntrlManager);
            }
        }

		//-----
		private void Model_ClipboardPaste(object sender, GridCutPasteEventArgs e)
		{
			GridModel gridModel = sender as GridModel;
			// Any open edit is ended first, so the paste lands on committed cells.
			gridModel.CurrentCellInfo.GridView.CurrentCell.EndEdit();
			GridControl gridControlInstance = gridModel.CurrentCellInfo.GridView as GridControl;
			if(GridManagerHash[gridControlInstance] == null)
			{
				return;
			}

			GridControlManager gridControlManager = GridManagerHash[gridControlInstance] as GridControlManager;

			// Only string clipboard data is handled. Rows split on CRLF and columns on tabs, and
			// each selected range is filled from the start of the text.
			IDataObject d = Clipboard.GetDataObject();
			if (d.GetDataPresent(typeof(string))) 
			{
				string s = (string) d.GetData(typeof(string));

				string[] rows = s.Split(new string[] { "\r\n" }, System.StringSplitOptions.None);
				GridRangeInfoList dest = null;
				
				if (gridControlInstance.Selections.GetSelectedRanges(out dest, true)) 
				{
					foreach (GridRangeInfo ri in dest) 
					{
						int x = 0;
						for (int r = ri.Top; r <= ri.Bottom; r++) 
						{
							// Clipboard rows or columns beyond the range are dropped, and range
							// cells beyond the text keep their content.
							if (x < rows.Length) 
							{
								string row = rows[x++];

								int y = 0;
								string[] cols = row.Split('\t');
								for (int c = ri.Left; c <= ri.Right; c++) 
								{
									if (y < cols.Length) 
									{
										string text = cols[y++];

										// Header cells use up a clipboard value but are not
										// written.
										if (r < DATA_ROW_START || c < DATA_COL_START)
											continue;

										//--------------
										ArrayList arrList = gridControlManager.SortManagerList;
										ArrayList columnHeaderCellList = gridControlManager.ColHeaderCellList;

										IOSortManager iosortManager = arrList[r - DATA_ROW_START] as IOSortManager;
										string propertyId = iosortManager.ID;

										ColHeaderCell colHeaderCell =	columnHeaderCellList[c - DATA_COL_START] as ColHeaderCell;
										Type objType = colHeaderCell.ObjectType;
										string componentId = colHeaderCell.ID;	
										string modeId = colHeaderCell.ModeID;

										BELLATORMode bellatorMode = BELLATORModel.Modes.GetModeByID(modeId);
										// Hidden mode columns (ViewSelection false) give their
										// value back by stepping y down, so visible columns get
										// consecutive values. For example, "a" then tab then "b"
										// over columns 3 to 5 with column 4 hidden puts a in 3 and
										// b in 5.
										if (bellatorMode.ViewSelection == false)
										{
											y = y - 1 ;
											continue;
										}//end if

										object obj = BELLATORModel.GetPropertyValueObject(objType, modeId, propertyId, componentId);
										if(obj != null)
										{
											IPropertyValue propValue = obj as IPropertyValue;
											// Non-editable or missing values use up their
											// clipboard value and stay unchanged.
											if(propValue.GetEditableState() == false)
											{
												continue;
											}//end if
										}//end if
										else
										{
											continue;
										}//end if

										//-----------
										gridControlInstance[r, c].Text = text;
										// The text goes through changePropertyValue just like a
										// typed edit.
										this.changePropertyValue(gridControlInstance, gridControlManager, r, c, text);
									}
								}
							}
						}
					}
					
					// Handled and Result mark the paste as done, so the grid does not apply it
					// again itself.
					e.Result = true;
					e.Handled = true;
				}
			}

			//--------------
		}

		//----------------------
		private void rsComponents_RecordedProperties(RecordingEventArgs e)
		{
			// For each selected component, sets recorded on properties whose master ID was
			// selected and clears it on those explicitly unselected; all others are untouched.
			// Changes are written in one batch per component.
			for (int i = 0; i < e.SelectedSiteComponents.Count; i++)
			{
				IComponent iComp = e.SelectedSiteComponents[i] as IComponent;
				CustomCollection iCompcollection = iComp.GetProperties();
				IEnumerator iEnumer = iCompcollection.GetEnumerator();

				//---------
				BELLATORSiteComponentProperties updateProps = new BELLATORSiteComponentProperties();
				while(iEnumer.MoveNext())
				{
					IProperty iProp = iEnumer.Current as IProperty;
					string masterPropertyId = iProp.GetMasterPropertyID();
					if(e.SelectedProperties.Contains(masterPropertyId))
					{
						iProp.SetRecorded(true);
						updateProps.Add(iProp);
					}
					else if (e.UnSelectedSiteProperties.Contains(masterPropertyId))
					{
						iProp.SetRecorded(false);
						updateProps.Add(iProp);
					}//end if
				}
				_bellatorApp.DBManagerObj.ExecuteBatchUpdate(updateProps);
			}
		}

		//----------------------
		private void rsComponents_TrendedProperties(RecordingEventArgs e)
		{
			// Same as rsComponents_RecordedProperties, but sets or clears trended instead.
			for (int i = 0; i < e.SelectedSiteComponents.Count; i++)
			{
				IComponent iComp = e.SelectedSiteComponents[i] as IComponent;
				CustomCollection iCompcollection = iComp.GetProperties();
				IEnumerator iEnumer = iCompcollection.GetEnumerator();

				//---------
				BELLATORSiteComponentProperties updateProps = new BELLATORSiteComponentProperties();
				while(iEnumer.MoveNext())
				{
					IProperty iProp = iEnumer.Current as IProperty;
					string masterPropertyId = iProp.GetMasterPropertyID();
					if(e.SelectedProperties.Contains(masterPropertyId))
					{
						iProp.SetTrended(true);
						updateProps.Add(iProp);
					}
					else if (e.UnSelectedSiteProperties.Contains(masterPropertyId))
					{
						iProp.SetTrended(false);
						updateProps.Add(iProp);
					}//end if
				}

				//----------
				_bellatorApp.DBManagerObj.ExecuteBatchUpdate(updateProps);
			}
		}

		//--------------------
		private void gridManager_IsTrackChanged(object sender, ColorEventArgs e)
		{
			//-----Only if the recording/trending display flag is set
			if(!this._recTrendDisplayFlag)
				return;
				
			// Updates the Excel tip of a value whose recording state changed. The recorded state
			// comes from the event and the trended state from the value.
			GridControlManager gridControlManager = sender as GridControlManager;

			IDictionaryEnumerator IDEnumer = GridManagerHash.GetEnumerator();
			while(IDEnumer.MoveNext())
			{
				GridControlManager gridControlMgr = IDEnumer.Value as GridControlManager;
				if(gridControlMgr == gridControlManager)
				{
					GridControl gridControlInstance = IDEnumer.Key as GridControl;
					IPropertyValue propValue = e.PropValueObj as IPropertyValue;

					//-----------
					_style = new GridExcelTipStyleProperties(gridControlInstance[e.Row, e.Col]);			
					if(e.IsRecordedValue && propValue.GetIsTrended())
					{
						_style.ExcelTipText = BELLATORHeaderText.GetHeaderString((IOUIMessages.SID_RECORDED_AND_TRENDED));
					}
					else if(propValue.GetIsTrended())
					{
						_style.ExcelTipText = BELLATORHeaderText.GetHeaderString((IOUIMessages.SID_TRENDED));
					}
					else if(e.IsRecordedValue)
					{
						_style.ExcelTipText = BELLATORHeaderText.GetHeaderString((IOUIMessages.SID_RECORDED));
					}
					else
					{
						_style.ResetExcelTipText();
					}
					break;
				}//end if
			}//end while
		}

		//--------------------
		private void gridManager_IsTrendedChanged(object sender, ColorEventArgs e)
		{
			//-----Only if the recording/trending display flag is set
			if(!this._recTrendDisplayFlag)
				return;

			// Mirror of gridManager_IsTrackChanged. The trended state comes from the event and the
			// recorded state from the value.
			GridControlManager gridControlManager = sender as GridControlManager;

			IDictionaryEnumerator IDEnumer = GridManagerHash.GetEnumerator();
			while(IDEnumer.MoveNext())
			{
				GridControlManager gridControlMgr = IDEnumer.Value as GridControlManager;
				if(gridControlMgr == gridControlManager)
				{
					GridControl gridControlInstance = IDEnumer.Key as GridControl;
					IPropertyValue propValue = e.PropValueObj as IPropertyValue;

					//-----------
					_style = new GridExcelTipStyleProperties(gridControlInstance[e.Row, e.Col]);			
					if(e.IsTrendedValue && propValue.GetIsRecorded()) 
					{
						_style.ExcelTipText = BELLATORHeaderText.GetHeaderString((IOUIMessages.SID_RECORDED_AND_TRENDED));
					}
					else if(e.IsTrendedValue)
					{
						_style.ExcelTipText = BELLATORHeaderText.GetHeaderString((IOUIMessages.SID_TRENDED));
					}
					else if(propValue.GetIsRecorded())
					{
						_style.ExcelTipText = BELLATORHeaderText.GetHeaderString((IOUIMessages.SID_RECORDED));
					}
					else
					{
						_style.ResetExcelTipText();
					}
					break;
				}//end if
			}//end while
		}
	}
}
