#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects.Utilities;
using Valnoria.LightRidge.HistorianConnect;
using Valnoria.LightRidge.PEAdvisor.DataStore;
using Valnoria.LightRidge.PEAdvisor.GridUtilities;
using Valnoria.LightRidge.PEAdvisor.IOScreen;
using Valnoria.LightRidge.PEAdvisor.UserControls;
using Valnoria.Utils;
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;
using HeaderDispatcher = Valnoria.Utils.HeaderDispatcher;
using MessageDispatcher = Valnoria.Utils.MessageDispatcher;
using MessageLogger = Valnoria.Utils.MessageLogger;

#endregion

namespace Valnoria.LightRidge.PEAdvisor.CommonViews
{
    /// <summary>
    /// Grid factory behind IUnifiedGridFactory. Per-view state (grids, managers, panels,
    /// persistence, trend forms) lives in instance fields, while the rollback snapshots and the two
    /// flags exposed as static properties are shared by all instances.
    /// </summary>
    public class
        GridSavedViewController : IUnifiedGridFactory
    {
        #region Constructor

        /// <summary>
        /// Reads the application object from AppDomain data under the key "AppObject". If it is
        /// missing or of another type the field stays null, and nearly every method below
        /// dereferences _bellatorApp.
        /// </summary>
        public GridSavedViewController()
        {
            _bellatorApp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
        }

        /// <summary>
        /// Load Controls for the Given IOScreen Search Criteria
        /// </summary>
        /// <param name="arrXCollection"></param>
        /// <param name="arrYCollection"></param>
        /// <returns></returns>
        public Panel LoadPanel(ArrayList arrXCollection, ArrayList arrYCollection)
        {
            // Receives the number of component-type groups from SplitComponent; each group becomes
            // one grid stacked in the returned panel.
            int iRowCount = 0;

            // Each row of the result is one group: column 0 holds that type's column criteria,
            // column 1 its property criteria. Column 1 is null when no property criterion belongs
            // to the type.
            object[,] arrListOfSplitCriterias = SplitComponent(arrXCollection, arrYCollection, out iRowCount);
            Panel panelInstance = new Panel();

            // One pass per group; every pass builds a complete grid with its own manager, events
            // and bindings.
            for (int iCounter = 0; iCounter < iRowCount; iCounter++)
            {
                var arXAxis = new ArrayList();
                var arYAxis = new ArrayList();

                // A null slot keeps the empty list created above, so the row and column counts
                // below become zero rather than throwing.
                if (arrListOfSplitCriterias[iCounter, 0] != null)
                {
                    arXAxis = arrListOfSplitCriterias[iCounter, 0] as ArrayList;
                }

                if (arrListOfSplitCriterias[iCounter, 1] != null)
                {
                    arYAxis = arrListOfSplitCriterias[iCounter, 1] as ArrayList;
                }

                // A fresh grid for this group; it is the key under which its manager is found in
                // GridManagerHash by every handler.
                GridControl gridControlInstance = new GridControl();

                gridControlInstance.Dock = DockStyle.Fill;

                // The cover panel is docked to the top so successive groups stack vertically
                // inside panelInstance, while the grid fills its cover.
                Panel panelControlCover = new Panel();
                panelControlCover.Dock = DockStyle.Top;
                panelControlCover.Controls.Add(gridControlInstance);

                // Panels are kept in creation order; GetPanelCollection hands this same list to
                // the grid persistence helper when loading or saving layout.
                _pnlCollection.Add(panelControlCover);

                panelInstance.Controls.Add(panelControlCover);

                // Base styles must be in place before sizing and header writing, because the
                // header cells below override some of these defaults.
                InitializeGrid(gridControlInstance);

                // Rows 0 to 2 are headers and data starts at row 3, so RowCount = properties + 2
                // makes the last row index equal to the last property. Example: 4 properties give
                // RowCount 6, data rows 3 to 6.
                gridControlInstance.RowCount = arYAxis.Count + 2;
                // Each component gets one column per project mode, after the property and UOM
                // columns. Example: 2 components and 3 modes give ColCount 8, data columns 3 to 8.
                gridControlInstance.ColCount = arXAxis.Count * BELLATORModel.ProjectModes.Count + 2;
                // Rows 0 and 1 and columns 0 and 1 stay frozen, so the header row, component names
                // and property names remain visible while scrolling.
                gridControlInstance.Rows.FreezeRange(FREEZE_ROW_START, FREEZE_ROW_END);
                gridControlInstance.Cols.FreezeRange(FREEZE_COL_START, FREEZE_COL_END);

                // The manager holds this grid's criteria lists, its CellHeader lists, binding
                // manager, cell addresses and per-row display units.
                GridControlManager gridControlManager = new GridControlManager();

                gridControlManager.RowList = arYAxis;
                gridControlManager.ColList = arXAxis;

                // Registering the pair before events are wired matters: the handlers look up the
                // manager by grid and skip their work when it is missing.
                GridManagerHash.Add(gridControlInstance, gridControlManager);

                // Bound values report changes through BindingCalled, which reformats the cell; the
                // colour events repaint single cells when a value's colours change.
                gridControlManager.BindingManager.BindingCalled +=
                    new BELLATORBindingManager.BindingCallDel(bindingManager_BindingCalled);
                gridControlManager.ForeColorChanged +=
                    new GridControlManager.ForeColorChangesDel(gridManager_ForeColorChanged);
                gridControlManager.BackColorChanged +=
                    new GridControlManager.BackColorChangesDel(gridManager_BackColorChanged);

                // Wires the grid's edit, click, move, paint and paste handlers and the shared
                // reconnect handler.
                registerGridEvents(gridControlInstance);

                gridControlInstance.ResetVolatileData();
                // Painting is suspended while headers and values are written; EndUpdate(true)
                // below resumes it once the grid is complete.
                gridControlInstance.BeginUpdate();

                // Header lists must be empty before CreateXAxis and CreateYAxis append, because
                // cell-to-header mapping counts from index zero.
                ClearHeaders(gridControlManager);
                CreateXAxis(gridControlInstance, gridControlManager, arXAxis);

                CreateYAxis(gridControlInstance, gridControlManager, arYAxis);

                // Both constants are 1, so this simulates a left click on cell (1,1). The
                // CellClick handler treats that as a sort on the property-name column, so rows
                // start sorted ascending by name, and it already binds values once.
                gridControlInstance.RaiseCellClick(PROPERTIES_COL, COMPONENT_ROW,
                    new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 1));

                // Binds and fills every data cell using the header order left by the simulated
                // sort click.
                InitializePropertyValues(gridControlInstance, gridControlManager);

                gridControlInstance.ResumeLayout();
                gridControlInstance.EndUpdate(true);
            }

            panelInstance.Dock = DockStyle.Fill;

            // Saved-view path: a stored view carries serialized grid layout in a user-setting row
            // that is reapplied to the new grids.
            if (SearchQueryID != null)
            {
                // PopulateObject fills the object from the row matched by the WHERE text;
                // EscapeSqlValue doubles single quotes so the ID stays inside the quoted literal.
                var srUnifiedview = new BELLATORUnifiedViewSearchCrtiteria();
                _bellatorApp.DBManagerObj.PopulateObject(srUnifiedview,
                                                    typeof(BELLATORUnifiedViewSearchCrtiteria),
                                                    " WHERE ID='" + EscapeSqlValue(SearchQueryID) + "'");

                string userSettingsID;

                if (srUnifiedview != null)
                {
                    // The view row refers to the user-setting row that holds the layout bytes
                    // written by Save(name, desc, levelID).
                    userSettingsID = srUnifiedview.UserSettingsID;
                    if (userSettingsID != null)
                    {
                        var ius = new BELLATORUserSetting();
                        _bellatorApp.DBManagerObj.PopulateObject(ius, typeof(BELLATORUserSetting), " WHERE ID='" + EscapeSqlValue(userSettingsID) + "'");

                        if (userSettingsID != null)
                        {
                            // Layout is applied only after every grid exists, since the
                            // persistence helper works on the panel collection handed to it just
                            // below.
                            _gridPersistance.SetBytesToUserSettingsXml(ius.UserSettings);
                            _gridPersistance.GridCollection = GetPanelCollection();
                            GridPersistance.LoadGridSettings(false, false);
                        }
                    }
                }
            }

            // Returned panel is docked to fill its host and contains one cover panel per component
            // type.
            return panelInstance;
        }

        #endregion

        #region Constants

        /// <summary>
        /// Rows 0 to 1 are frozen by FreezeRange in LoadPanel.
        /// </summary>
        private const int FREEZE_ROW_START = 0;
        private const int FREEZE_ROW_END = 1;

        /// <summary>
        /// Columns 0 to 1 are frozen, keeping the property names column in view.
        /// </summary>
        private const int FREEZE_COL_START = 0;
        private const int FREEZE_COL_END = 1;

        /// <summary>
        /// Single-bit masks tested by HasErrorFlag against a value's error code: 4096 is
        /// 1&lt;&lt;12, 8192 is 1&lt;&lt;13 and 16384 is 1&lt;&lt;14. ProcessMenuItems uses them to
        /// tick the matching trust item.
        /// </summary>
        private const int ERROR_CODE_TRUSTED = 4096;
        private const int ERROR_CODE_TEMP_TRUSTED = 8192;
        private const int ERROR_CODE_UNCERTAIN = 16384;

        /// <summary>
        /// Fixed grid layout: row 0 holds the component-type header, row 1 component names plus the
        /// "Attributes" and "UOM" labels, row 2 mode names, and rows from 3 the properties. Column
        /// 1 holds property names, column 2 the UOM combo, and columns from 3 the values. These are
        /// instance fields, not constants, though no code here changes them.
        /// </summary>
        private int COMPONENT_ROW = 1;
        private int COMPONENT_COL = 3;
        private int MODES_ROW = 2;
        private int PROPERTIES_ROW = 3;
        private int PROPERTIES_COL = 1;
        private int ATTRIBUTE_ROW = 1;
        private int ATTRIBUTE_COL = 1;
        private int HEADER_ROW = 0;
        private int HEADER_COL = 1;
        private int DATA_ROW_START = 3;
        private int DATA_COL_START = 3;
        /// <summary>
        /// Width of the covered header range written into row 0 for aggregate columns, starting at
        /// HEADER_COL.
        /// </summary>
        private int COL_SPAN = 5;
        private int UOM_COL = 2;
        private int UOM_ROW = 1;

        #endregion

        #region Private Members

        /// <summary>
        /// Maps each GridControl to its GridControlManager. Hashtable enumeration order is not
        /// defined, so methods that look for the grid with an active current cell take whichever
        /// one they meet first.
        /// </summary>
        private Hashtable _gridManagerHash = new Hashtable();
        /// <summary>
        /// Cover panels in creation order, shared with the persistence helper for layout load and
        /// save.
        /// </summary>
        private ArrayList _pnlCollection = new ArrayList();

        private BELLATORApp _bellatorApp;

        /// <summary>
        /// SearchQueryID identifies a stored view; CreateYAxis treats null and "0" as no stored
        /// view, LoadPanel checks only for null.
        /// </summary>
        private SearchCriteria _searchCriteria = new SearchCriteria();
        private string _searchCriteriaID;

        /// <summary>
        /// Static rollback state shared by every instance of this controller, also mirrored into
        /// collections on the application object.
        /// </summary>
        private static bool _removeOverride = false;
        private static BELLATOROverrides _rollBackPVOverrides = new BELLATOROverrides();
        private static BELLATORSiteComponentPropertyValues _rollBackPropertyValues = new BELLATORSiteComponentPropertyValues();
        /// <summary>
        /// One list reused for each snapshot taken by ProcessRollBackforPV. Because
        /// changePropertyValue clears the rollback hashes before each capture, the hashes hold at
        /// most the one entry referring to this list.
        /// </summary>
        private static ArrayList _arrRollBakcsettings = new ArrayList();
        public static Hashtable _rollBackSettingsHash = new Hashtable();

        private static Hashtable _rollBackQVSettingsHash = new Hashtable();
        private static ArrayList _arrRollBackSettingsQVs = new ArrayList();

        private static BELLATORSiteGroupPropertyQualifierValues _rollBackQVa =
            new BELLATORSiteGroupPropertyQualifierValues();

        /// <summary>
        /// Collects row and column move records from the move handlers and serializes or reapplies
        /// grid layout for saved views.
        /// </summary>
        private GridPersistanceUtil _gridPersistance = new GridPersistanceUtil();

        private BELLATORSearchCriteriaUserSpecificUIUOMs _searchCriteriaUserSpecficUIUOMs =
            new BELLATORSearchCriteriaUserSpecificUIUOMs();

        /// <summary>
        /// Set by trendValue and recordValue before their dialog opens, so code behind the dialog
        /// can tell which menu opened it.
        /// </summary>
        public static bool _calledFromTrendedWindow = false;

        /// <summary>
        /// Both forms are created once per controller and reused for every ShowDialog; the
        /// constructor flag selects trended (true) or recorded (false) behaviour.
        /// </summary>
        private SetRecordedTrendedForm trendForm = new SetRecordedTrendedForm(true);
        private SetRecordedTrendedForm recordForm = new SetRecordedTrendedForm(false);

        #endregion

        #region Properties

        /// <summary>
        /// Returns the live list, not a copy, so callers see panels added later and changes they
        /// make affect this controller.
        /// </summary>
        public ArrayList GetPanelCollection()
        {
            return _pnlCollection;
        }

        public SearchCriteria SearchQuery
        {
            get { return _searchCriteria; }
            set { _searchCriteria = value; }
        }

        public string SearchQueryID
        {
            get { return _searchCriteriaID; }
            set { _searchCriteriaID = value; }
        }

        /// <summary>
        /// Replacing the map detaches every grid from its manager for all handlers, which then skip
        /// their work.
        /// </summary>
        public Hashtable GridManagerHash
        {
            get { return _gridManagerHash; }
            set { _gridManagerHash = value; }
        }

        private GridPersistanceUtil GridPersistance
        {
            get { return _gridPersistance; }
            set { _gridPersistance = value; }
        }

        /// <summary>
        /// Static: a new value replaces the rollback collection for every instance of the
        /// controller.
        /// </summary>
        public static BELLATORSiteComponentPropertyValues RollBackPropertyValues
        {
            get { return _rollBackPropertyValues; }
            set { _rollBackPropertyValues = value; }
        }

        public static Hashtable RollBackSettingsHash
        {
            get { return _rollBackSettingsHash; }
            set { _rollBackSettingsHash = value; }
        }

        public static BELLATORSiteGroupPropertyQualifierValues RollBackQValues
        {
            get { return _rollBackQVa; }
            set { _rollBackQVa = value; }
        }

        public static Hashtable RollBackQVSettingsHash
        {
            get { return _rollBackQVSettingsHash; }
            set { _rollBackQVSettingsHash = value; }
        }

        public static bool RemoveOverride
        {
            get { return _removeOverride; }
            set { _removeOverride = value; }
        }

        /// <summary>
        /// Static flag written by the trend and record menu handlers before showing their dialog.
        /// </summary>
        public static bool CalledFromTrendedWindow
        {
            get { return _calledFromTrendedWindow; }
            set { _calledFromTrendedWindow = value; }
        }

        public static BELLATOROverrides RollBackPVOverrides
        {
            get { return _rollBackPVOverrides; }
            set { _rollBackPVOverrides = value; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Commits pending changes of the shared model collections. GetChanges returns only the
        /// changed entries, and each collection is committed and then refreshed in the order
        /// property values, qualifier values, overrides, group overrides.
        /// </summary>
        public void Save()
        {
            BELLATORSiteComponentPropertyValues changedPropertyValues = BELLATORModel.PropertyValuesObj.GetChanges();
            BELLATORSiteGroupPropertyQualifierValues changedQualifierValues =
                BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetChanges();
            BELLATOROverrides changedOverrides = BELLATORModel.ChildModel.Overrides.GetChanges();
            BELLATORGroupOverrides changedGroupOverrides = BELLATORModel.ChildModel.GroupOverrides.GetChanges();

            // Override and group-override changes are written only inside this branch, so they are
            // committed only when property or qualifier values also changed; otherwise the no-data
            // message is shown.
            if (changedPropertyValues.Count > 0 || changedQualifierValues.Count > 0)
            {
                if (changedPropertyValues.Count > 0)
                {
                    _bellatorApp.DBManagerObj.CommitCollection(changedPropertyValues);
                    BELLATORModel.PropertyValuesObj.RefreshCollection();
                }

                if (changedQualifierValues.Count > 0)
                {
                    _bellatorApp.DBManagerObj.CommitCollection(changedQualifierValues);
                    BELLATORModel.SiteGroupPropertyQualifierValuesObj.RefreshCollection();
                }

                if (changedOverrides.Count > 0)
                {
                    _bellatorApp.DBManagerObj.CommitCollection(changedOverrides);
                    BELLATORModel.ChildModel.Overrides.RefreshCollection();
                }

                if (changedGroupOverrides.Count > 0)
                {
                    _bellatorApp.DBManagerObj.CommitCollection(changedGroupOverrides);
                    BELLATORModel.ChildModel.GroupOverrides.RefreshCollection();
                }

                // Message texts are looked up by string ID and shown through the shared message
                // dispatcher.
                MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_SAVEDINFO", true);
            }
            else
            {
                MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_NODATASAVED", true);
            }
        }

        /// <summary>
        /// Removes the bindings of every grid's manager, so model value changes no longer reach the
        /// cells until InitializePropertyValues runs again.
        /// </summary>
        public void ClearAllBindings()
        {
            IEnumerator gridManagers = GridManagerHash.GetEnumerator();

            while (gridManagers.MoveNext())
            {
                DictionaryEntry entry = (DictionaryEntry)gridManagers.Current;
                GridControlManager gridManager = entry.Value as GridControlManager;
                ClearBindings(gridManager);
            }
        }

        /// <summary>
        /// Switches the display units of one grid to a measurement system: the first grid found
        /// with an active current cell. Each row gets its type's unit for that system, the UOM
        /// column shows the new name, and the values are rebound in the new units.
        /// </summary>
        public void ChangeUOMSet(string measSysID)
        {
            IDictionaryEnumerator gridManagers = GridManagerHash.GetEnumerator();

            while (gridManagers.MoveNext())
            {
                DictionaryEntry entry = (DictionaryEntry)gridManagers.Current;
                GridControl gridControlInstance = (GridControl)entry.Key;
                GridControlManager gridManager = (GridControlManager)entry.Value;

                if (gridControlInstance.CurrentCell.IsActive)
                {
                    // Runs from the first data row to RowCount inclusive and maps row to header by
                    // subtracting DATA_ROW_START. Example: RowCount 6 gives rows 3 to 6, headers 0
                    // to 3.
                    for (int iRow = DATA_ROW_START; iRow <= gridControlInstance.RowCount; iRow++)
                    {
                        try
                        {
                            CellHeader rowData = gridManager.RowHeader[iRow - DATA_ROW_START] as CellHeader;
                            // The locale unit of the row's unit type within the chosen measurement
                            // system becomes the row's display unit.
                            string uiUomId = BELLATORModel.ChildModel.MeasSysDef.GetLocaleUOM(measSysID, rowData.UOMTypeID);
                            rowData.UIUOMId = uiUomId;

                            // UIUOMHash keeps one entry per row ID, so a repeated ID overwrites
                            // instead of adding.
                            if (gridManager.UIUOMHash.ContainsKey(rowData.ID))
                            {
                                gridManager.UIUOMHash[rowData.ID] = uiUomId;
                            }
                            else
                            {
                                gridManager.UIUOMHash.Add(rowData.ID, uiUomId);
                            }

                            gridControlInstance.Model[iRow, UOM_COL].Text = BELLATORModel.ChildModel.GetUOMNameFromID(uiUomId);
                        }
                        catch (Exception ex)
                        {
                            // A failure on one row is logged at INFO level, tagged with
                            // GridSimpleViewController, and the loop carries on with the next row.
                            MessageLogger.Logger.LogMessage(typeof(GridSimpleViewController),
                                                            "Exception in changing UOMSet:- " + ex.Message,
                                                            MessageLogger.Logger.Level.INFO);
                        }
                    }

                    // Rebinding converts every value of this grid into the new display units; the
                    // break leaves the other grids unchanged.
                    InitializePropertyValues(gridControlInstance, gridManager);
                    break;
                }
            }
        }

        /// <summary>
        /// Needed once the view closes. registerGridEvents keeps a single subscription for all
        /// grids, which this removes.
        /// </summary>
        public void UnSubscribeReconnectCompleted()
        {
            // Removal with a new delegate works because delegate equality compares target object
            // and method, so this detaches the handler this instance added.
            _bellatorApp.ReconnectCompleted -= new EventHandler(_bellatorApp_ReconnectCompleted);
        }

        public void ClearSort()
        {
            // Sort state is cleared for all grids through the shared IOScreen utility.
            IOScreenUtilities.ClearSort(GridManagerHash);
        }

        public void Print()
        {
            // Only the grid with an active current cell is printed; with none, nothing happens.
            GridControl gridControlInstance = Export();

            if (gridControlInstance != null)
            {
                GridControlPrint gridControlPrint = new GridControlPrint();
                gridControlPrint.PrintData(gridControlInstance, false);
            }
        }

        public void PrintPreview()
        {
            GridControl gridControlInstance = Export();

            if (gridControlInstance != null)
            {
                GridControlPrint gridControlPrint = new GridControlPrint();
                // Same as Print except for the flag passed to PrintData, which gives the preview
                // instead of the direct print.
                gridControlPrint.PrintData(gridControlInstance, true);
            }
        }

        /// <summary>
        /// Returns the first grid in GridManagerHash enumeration whose current cell is active, or
        /// null when none is. Print, PrintPreview and callers use it to find the grid the user is
        /// working in.
        /// </summary>
        public GridControl Export()
        {
            IDictionaryEnumerator gridManagers = GridManagerHash.GetEnumerator();

            while (gridManagers.MoveNext())
            {
                DictionaryEntry entry = (DictionaryEntry)gridManagers.Current;
                GridControl gridControlInstance = (GridControl)entry.Key;

                if (gridControlInstance.CurrentCell.IsActive)
                {
                    return gridControlInstance;
                }
            }

            return null;
        }

        /// <summary>
        /// Sorts one grid by column 1 (property name) or 2 (UOM name), toggling direction on each
        /// call, and sorts RowHeader the same way so header index still matches grid row.
        /// </summary>
        public void SortCol(int col, GridControl gridControl, GridControlManager gridControlManager)
        {
            // A pending edit is committed first so the sort sees the edited text.
            if (gridControl.CurrentCell.IsEditing)
                gridControl.CurrentCell.EndEdit();

            // At most one other column loses its sort indicator: the first whose row-1 cell uses
            // the sort header cell type is reset to "Header" and the loop stops.
            for (int iCol = 1; iCol <= gridControl.ColCount; iCol++)
            {
                if (iCol != col && gridControl[1, iCol].CellType == "ColumnHeaderCell")
                {
                    gridControl[1, iCol].CellType = "Header";
                    break;
                }
            }

            // "ColumnHeaderCell" is the sort-arrow cell model registered per grid in
            // registerGridEvents.
            gridControl[1, col].CellType = "ColumnHeaderCell";

            ListSortDirection sortDirection = ListSortDirection.Ascending;

            // The direction is stored in the header cell's Tag. No tag or a stored descending
            // gives ascending; stored ascending gives descending. Example: first click ascending,
            // second descending, third ascending again.
            if (gridControl[1, col].HasTag
                && (ListSortDirection)gridControl[1, col].Tag == ListSortDirection.Ascending)
            {
                sortDirection = ListSortDirection.Descending;
            }

            gridControl[1, col].Tag = sortDirection;

            // The header comparer sorts CellHeader objects by Name for column 1 and by UOMName for
            // column 2.
            string sortColumn = null;
            if (col == 1)
                sortColumn = "Name";
            if (col == 2)
                sortColumn = "UOMName";

            // Comparer convention used here: 1 means descending, 0 ascending.
            int sortingOrder = sortDirection == ListSortDirection.Descending ? 1 : 0;

            Comparer comparer = new Comparer();
            gridControl.Data.SortByColumn(col, sortDirection, 2);
            gridControl.Refresh();

            // Sorting the header list with the same key and direction keeps RowHeader[i]
            // describing grid row i + DATA_ROW_START; without it every cell would map to the wrong
            // property after the sort.
            ArrayList rowHeaders = gridControlManager.RowHeader;
            comparer.SortColumn = sortColumn;
            comparer.SortingOrder = sortingOrder;
            rowHeaders.Sort(comparer);

            // For the UOM column the name and UOM cells are rewritten from the sorted headers,
            // including each row's UOM combo list.
            if (col == 2)
            {
                createRowHeaders(gridControl, gridControlManager);
                gridControl.Refresh();
            }
        }

        /// <summary>
        /// Hides every data column whose mode has ViewSelection off, in all grids, and shows the
        /// wait cursor meanwhile.
        /// </summary>
        public void HideModes()
        {
            Cursor.Current = Cursors.WaitCursor;
            Cursor.Show();

            ArrayList hiddenModeIds = new ArrayList();

            foreach (BELLATORMode bellatorMode in BELLATORModel.ProjectModes)
            {
                if (!bellatorMode.ViewSelection)
                    hiddenModeIds.Add(bellatorMode.ModeId);
            }

            IDictionaryEnumerator gridManagers = GridManagerHash.GetEnumerator();

            while (gridManagers.MoveNext())
            {
                DictionaryEntry entry = (DictionaryEntry)gridManagers.Current;
                GridControl gridControlInstance = (GridControl)entry.Key;
                GridControlManager gridManager = entry.Value as GridControlManager;
                ArrayList colHeaders = gridManager.ColHeader;

                // Clearing first makes previously hidden columns visible again, including those
                // hidden by HideComponents, unless their mode is still unselected.
                gridControlInstance.ColHiddenEntries.Clear();

                for (int iCol = 0; iCol < colHeaders.Count; iCol++)
                {
                    CellHeader colData = colHeaders[iCol] as CellHeader;

                    if (hiddenModeIds.Contains(colData.ModeID))
                    {
                        // ColHeader index iCol maps to grid column iCol + DATA_COL_START. Example:
                        // header 4 is column 7.
                        gridControlInstance.ColHiddenEntries.Add(new GridColHidden(iCol + DATA_COL_START));
                    }
                }

                gridControlInstance.Refresh();
            }

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Moves the selected component block in the active grid one block to the left, where a
        /// block is the set of mode columns of one component.
        /// </summary>
        public void LeftColMovement()
        {
            IDictionaryEnumerator gridManagers = GridManagerHash.GetEnumerator();

            while (gridManagers.MoveNext())
            {
                DictionaryEntry entry = (DictionaryEntry)gridManagers.Current;
                GridControl gridControlInstance = (GridControl)entry.Key;

                if (gridControlInstance.CurrentCell.IsActive)
                {
                    GridRangeInfo activeRange = gridControlInstance.Selections.Ranges.ActiveRange;
                    int rangeWidth = activeRange.Right - activeRange.Left;
                    // The target lies one block width to the left. Example: 3 modes and a
                    // selection of columns 6 to 8 give rangeWidth 2 and targetCol 3, so 3 columns
                    // move to column 3.
                    int targetCol = activeRange.Left - BELLATORModel.ProjectModes.Count;

                    // Nothing moves when the target would enter the property or UOM columns, or
                    // when the selection does not start in the header row.
                    if (targetCol < DATA_COL_START || activeRange.Top != HEADER_ROW)
                        return;

                    gridControlInstance.ResetVolatileData();
                    gridControlInstance.BeginUpdate();
                    Cursor.Current = Cursors.WaitCursor;
                    Cursor.Show();

                    // MoveRange takes a count, hence rangeWidth + 1 columns from the left edge of
                    // the selection.
                    gridControlInstance.Cols.MoveRange(activeRange.Left, rangeWidth + 1, targetCol);

                    GridControlManager gridManager = GridManagerHash[gridControlInstance] as GridControlManager;
                    // Rebinding after the move makes each cell's binding follow the current
                    // ColHeader order.
                    InitializePropertyValues(gridControlInstance, gridManager);

                    gridControlInstance.EndUpdate();
                    Cursor.Hide();
                    return;
                }
            }
        }

        /// <summary>
        /// Moves the selected component block in the active grid one block to the right.
        /// </summary>
        public void RightColMovement()
        {
            IDictionaryEnumerator gridManagers = GridManagerHash.GetEnumerator();

            while (gridManagers.MoveNext())
            {
                DictionaryEntry entry = (DictionaryEntry)gridManagers.Current;
                GridControl gridControlInstance = (GridControl)entry.Key;

                if (gridControlInstance.CurrentCell.IsActive)
                {
                    GridRangeInfo activeRange = gridControlInstance.Selections.Ranges.ActiveRange;
                    int rangeWidth = activeRange.Right - activeRange.Left;

                    // Stops when no full block lies to the right. Example: ColCount 8, 3 modes,
                    // selection 3 to 5: 5 + 3 = 8 is not greater than 8, so the move goes ahead
                    // with targetCol 6.
                    if (activeRange.Right + BELLATORModel.ProjectModes.Count > gridControlInstance.ColCount)
                        return;

                    gridControlInstance.ResetVolatileData();
                    gridControlInstance.BeginUpdate();
                    Cursor.Current = Cursors.WaitCursor;
                    Cursor.Show();

                    int targetCol = activeRange.Left + BELLATORModel.ProjectModes.Count;
                    gridControlInstance.Cols.MoveRange(activeRange.Left, rangeWidth + 1, targetCol);

                    GridControlManager gridManager = GridManagerHash[gridControlInstance] as GridControlManager;
                    InitializePropertyValues(gridControlInstance, gridManager);

                    gridControlInstance.EndUpdate();
                    Cursor.Hide();
                    return;
                }
            }
        }

        /// <summary>
        /// Hides the columns of each component whose ID is in the list, in all grids. Each
        /// component has one header per mode, so all its mode columns hide together.
        /// </summary>
        public void HideComponents(ArrayList arrayUnSelectedRecords)
        {
            IDictionaryEnumerator gridManagers = GridManagerHash.GetEnumerator();

            while (gridManagers.MoveNext())
            {
                DictionaryEntry entry = (DictionaryEntry)gridManagers.Current;
                GridControl gridControlInstance = (GridControl)entry.Key;
                GridControlManager gridManager = entry.Value as GridControlManager;
                ArrayList colHeaders = gridManager.ColHeader;

                // Existing hidden entries are kept, so columns hidden by earlier calls stay
                // hidden.
                for (int iCol = 0; iCol < colHeaders.Count; iCol++)
                {
                    CellHeader colData = colHeaders[iCol] as CellHeader;

                    if (arrayUnSelectedRecords.Contains(colData.ID))
                    {
                        gridControlInstance.ColHiddenEntries.Add(new GridColHidden(iCol + DATA_COL_START));
                    }
                }

                gridControlInstance.Refresh();
            }
        }

        /// <summary>
        /// Hides the property rows whose row ID is in the list, in all grids, and shows all other
        /// rows.
        /// </summary>
        public void HideProperties(ArrayList arrayUnSelectedRecords)
        {
            IDictionaryEnumerator gridManagers = GridManagerHash.GetEnumerator();

            while (gridManagers.MoveNext())
            {
                DictionaryEntry entry = (DictionaryEntry)gridManagers.Current;
                GridControl gridControlInstance = (GridControl)entry.Key;
                GridControlManager gridManager = entry.Value as GridControlManager;

                gridControlInstance.RowHiddenEntries.Clear();

                ArrayList rowHeaders = gridManager.RowHeader;

                for (int iRow = 0; iRow < rowHeaders.Count; iRow++)
                {
                    CellHeader rowData = rowHeaders[iRow] as CellHeader;
                    // IsVisible is reset for every row and set false only for listed rows; the
                    // CellClick sort path reads it to hide rows again at their new positions.
                    rowData.IsVisible = true;

                    if (arrayUnSelectedRecords.Contains(rowData.ID))
                    {
                        rowData.IsVisible = false;
                        // Header index iRow maps to grid row iRow + DATA_ROW_START.
                        gridControlInstance.RowHiddenEntries.Add(new GridRowHidden(iRow + DATA_ROW_START));
                    }
                }

                gridControlInstance.Refresh();
            }
        }

        /// <summary>
        /// Stores the current view under a name: the view record, its grid layout, one search item
        /// per row and column criterion with its conditions, per-property display units, and a
        /// group-level entry linked under levelID.
        /// </summary>
        public void Save(string name, string desc, string levelID)
        {
            BELLATORUnifiedViewSearchCrtiteria unifiedView = new BELLATORUnifiedViewSearchCrtiteria();
            string userSettingsID = null;

            // A view with the same name is replaced only after the user agrees; answering No
            // leaves everything unchanged. Only the first view with that name is handled, because
            // of the break.
            foreach (BELLATORUnifiedViewSearchCrtiteria existingView in BELLATORModel.ChildModel.UnifiedViewSearchCrtiterias)
            {
                if (existingView.Name == name)
                {
                    DialogResult result = MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_QUERYNAME_DUPLICATE",
                                                                                     "SID_LABEL",
                                                                                     MessageBoxButtons.YesNo,
                                                                                     MessageBoxIcon.Question);
                    if (result == DialogResult.No)
                        return;

                    // The old view's user-setting ID is kept so the new layout is stored under the
                    // same ID.
                    userSettingsID = existingView.UserSettingsID;
                    existingView.ObjectState = Valnoria.Globals.Enums.DBOperation.Delete;
                    // The old view record is deleted from the store, removed from the model, and
                    // its group level and level link are deleted as well.
                    _bellatorApp.DBManagerObj.CommitObject(existingView);

                    BELLATORUnifiedViewSearchCrtiteria modelView =
                        BELLATORModel.ChildModel.UnifiedViewSearchCrtiterias.GetUnifiedViewByID(existingView.ID);

                    modelView.ObjectState = Valnoria.Globals.Enums.DBOperation.Delete;
                    BELLATORModel.ChildModel.UnifiedViewSearchCrtiterias.Remove(modelView);

                    BELLATORSearchGroupLevel existingLevel = new BELLATORSearchGroupLevel();
                    existingLevel.LevelID = modelView.ID;
                    existingLevel.ObjectState = Valnoria.Globals.Enums.DBOperation.Delete;
                    _bellatorApp.DBManagerObj.CommitObject(existingLevel);

                    BELLATORSearchGroupLevelLink existingLink = new BELLATORSearchGroupLevelLink();
                    // The link row is found by its ChildID, which is the old view's ID.
                    _bellatorApp.DBManagerObj.PopulateObject(existingLink, typeof(BELLATORSearchGroupLevelLink),
                                                        " where ChildID = '" + EscapeSqlValue(modelView.ID) + "'");
                    existingLink.ObjectState = Valnoria.Globals.Enums.DBOperation.Delete;
                    _bellatorApp.DBManagerObj.CommitObject(existingLink);

                    break;
                }
            }

            // Same instance as the field, not a copy; it now serializes the layout of this
            // controller's panels.
            GridPersistanceUtil gridPersistance = _gridPersistance;
            gridPersistance.GridCollection = _pnlCollection;
            gridPersistance.SaveGridSettings(false, false);

            BELLATORUserSetting userSetting = new BELLATORUserSetting();

            // With no old view, the new user-setting object's own ID is used; otherwise that
            // object is loaded from the row with the old ID and deleted.
            if (userSettingsID == null)
            {
                userSettingsID = userSetting.ID;
            }
            else
            {
                _bellatorApp.DBManagerObj.PopulateObject(userSetting, typeof(BELLATORUserSetting),
                                                    " WHERE ID='" + EscapeSqlValue(userSettingsID) + "'");
                userSetting.ObjectState = Valnoria.Globals.Enums.DBOperation.Delete;
                _bellatorApp.DBManagerObj.CommitObject(userSetting);
            }

            unifiedView.UserSettingsID = userSettingsID;
            // The same object, still carrying the old ID when one existed, is filled with the new
            // layout bytes and marked for insert, so the old row is replaced by a new one with
            // that ID.
            userSetting.UserSettings = gridPersistance.GetUserSettingsXmlBytes();
            userSetting.ObjectState = Valnoria.Globals.Enums.DBOperation.Insert;

            BELLATORModel.ChildModel.UnifiedViewSearchCrtiterias.Add(unifiedView);
            unifiedView.Name = name;
            unifiedView.Description = desc;
            unifiedView.ObjectState = Valnoria.Globals.Enums.DBOperation.Insert;
            // The view records this class's full name as the class that displays it.
            unifiedView.TemplateClass = "Valnoria.LightRidge.PEAdvisor.CommonViews.GridSavedViewController";
            _bellatorApp.DBManagerObj.CommitObject(unifiedView);

            // The controller now points at the new view, so later loads and CreateYAxis calls use
            // it.
            SearchQueryID = unifiedView.ID;

            // The user setting is written with the current user's ID.
            _bellatorApp.DBManagerObj.CommitObject(userSetting, _bellatorApp.DBManagerObj.AccessControlModel.UserID);

            BELLATORUnifiedViewSearchCrtiterias searchItems = new BELLATORUnifiedViewSearchCrtiterias();
            BELLATORUnifiedViewSearchItemConditions searchItemConditions = new BELLATORUnifiedViewSearchItemConditions();
            BELLATORSearchCriteriaUserSpecificUIUOMs userSpecificUIUOMs = new BELLATORSearchCriteriaUserSpecificUIUOMs();

            IDictionaryEnumerator gridManagers = GridManagerHash.GetEnumerator();

            // For each grid, every row criterion and then every column criterion becomes a search
            // item with its conditions.
            while (gridManagers.MoveNext())
            {
                DictionaryEntry entry = (DictionaryEntry)gridManagers.Current;
                GridControlManager gridManager = entry.Value as GridControlManager;

                ArrayList rowList = gridManager.RowList;

                for (int iRow = 0; iRow < rowList.Count; iRow++)
                {
                    string propertyKey = null;

                    SearchCriteria searchCriteria = rowList[iRow] as SearchCriteria;
                    BELLATORUnifiedViewSearchItem searchItem = AddSearchItem(searchCriteria, unifiedView.ID, searchItems,
                                                                        searchItemConditions);
                    ArrayList conditions = searchCriteria.ArrListSearchCondition;

                    // Group property rows rebuild the same key CreateYAxis stores as the row ID,
                    // so the display unit recorded under that key can be found. Example: qualifier
                    // Q1, lookup property L2, master property M3 give "Q1|L2|M3"; without a
                    // qualifier condition the key is "M3|L2".
                    if (searchCriteria.ObjType == typeof(BELLATORSiteGroupPropertyQualifierValue))
                    {
                        string lookUpPropertiesId;
                        string lookUpQualifierId;
                        string masterPropId;
                        ReadGroupConditions(conditions, out lookUpPropertiesId, out lookUpQualifierId, out masterPropId);

                        BELLATORLookUpProperty lookUpProperty =
                            BELLATORModel.LookUpProperties.getLookUpPropertyForLkupPropID(lookUpPropertiesId);

                        if (masterPropId != null)
                        {
                            // The master property ID alone is the fallback key, kept when the
                            // qualifier condition exists but cannot be resolved.
                            propertyKey = masterPropId;
                        }

                        if (lookUpQualifierId != null && masterPropId != null && lookUpPropertiesId != null)
                        {
                            BELLATORLookUpQualifier lookUpQualifier =
                                BELLATORModel.LookUpQualifiers.getLookUpQualifierForLkupQualifierID(lookUpQualifierId);

                            if (lookUpQualifier != null)
                            {
                                BELLATORQualifier qualifier =
                                    BELLATORModel.Qualifiers.getQualifierObjectForQualifierID(lookUpQualifier.QualifierID);
                                propertyKey = string.Concat(qualifier.QualifierID, "|",
                                                            lookUpProperty.LookUpPropertiesID, "|", masterPropId);
                            }
                        }
                        else if (masterPropId != null && lookUpPropertiesId != null)
                        {
                            propertyKey = masterPropId + "|" + lookUpProperty.LookUpPropertiesID;
                        }
                    }
                    else if (searchCriteria.ObjType == typeof(BELLATORSiteComponentPropertyValue))
                    {
                        string siteComponentPropertyId = null;

                        // For site property rows the key is the SiteComponentPropertyID condition
                        // value; once found it stays set for the rest of the loop.
                        foreach (SearchCondition condition in conditions)
                        {
                            if (condition.Name == "SiteComponentPropertyID")
                                siteComponentPropertyId = condition.Value;

                            if (siteComponentPropertyId != null)
                            {
                                propertyKey = siteComponentPropertyId;
                            }
                        }
                    }

                    // The display unit recorded for this key by CreateYAxis or a UOM change. Rows
                    // of other types have a null key.
                    string uiUomId = ChangedUIUOMDictionary.RetrieveUOM(typeof(GridSavedViewController), propertyKey);

                    if (uiUomId != null)
                    {
                        BELLATORSearchCriteriaUserSpecificUIUOM userSpecificUIUOM = new BELLATORSearchCriteriaUserSpecificUIUOM();
                        // The stored unit is tied to the search item ID, which
                        // GetFirstUserSpecificUIUOM later queries as PropertyID.
                        userSpecificUIUOM.PropertyID = searchItem.ID;
                        userSpecificUIUOM.UIUomID = uiUomId;
                        userSpecificUIUOM.IsVisible = true;
                        userSpecificUIUOMs.Add(userSpecificUIUOM);
                    }
                }

                ArrayList colList = gridManager.ColList;

                for (int iCol = 0; iCol < colList.Count; iCol++)
                {
                    AddSearchItem(colList[iCol] as SearchCriteria, unifiedView.ID, searchItems, searchItemConditions);
                }
            }

            // The recorded units are cleared once collected, so a later save starts from the units
            // recorded after it.
            ChangedUIUOMDictionary.Clear(typeof(GridSavedViewController));

            // Each collection is written only when it has entries.
            if (searchItems.Count > 0)
                _bellatorApp.DBManagerObj.CommitCollection(searchItems);
            if (searchItemConditions.Count > 0)
                _bellatorApp.DBManagerObj.CommitCollection(searchItemConditions);
            if (userSpecificUIUOMs.Count > 0)
                _bellatorApp.DBManagerObj.CommitCollection(userSpecificUIUOMs);

            userSpecificUIUOMs.RefreshCollection();

            // A group-level entry of type "UnifiedView" with the view's ID as its level ID, linked
            // under the given parent level.
            BELLATORSearchGroupLevel searchGroupLevel = new BELLATORSearchGroupLevel();
            searchGroupLevel.LevelID = unifiedView.ID;
            searchGroupLevel.UserID = _bellatorApp.DBManagerObj.AccessControlModel.UserID;
            searchGroupLevel.Name = name;
            searchGroupLevel.Description = desc;
            searchGroupLevel.Type = "UnifiedView";

            BELLATORSearchGroupLevelLink searchGroupLevelLink = new BELLATORSearchGroupLevelLink();
            searchGroupLevelLink.ChildID = unifiedView.ID;
            searchGroupLevelLink.ParentID = levelID;
            searchGroupLevelLink.ObjectState = Valnoria.Globals.Enums.DBOperation.Insert;

            _bellatorApp.DBManagerObj.CommitObject(searchGroupLevel);
            _bellatorApp.DBManagerObj.CommitObject(searchGroupLevelLink);

            // Remaining view state of all grids is saved through the shared IOScreen utility under
            // the new view ID.
            IOScreenUtilities.Save(unifiedView.ID, GridManagerHash, false);

            MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_SAVE_VIEW_SUCCESSFULLY", true);
        }

        public void ProcessRollBackforQV(object objPropValue, IPropertyValue iPropValue, bool removeOverride)
        {
        }

        /// <summary>
        /// Records a rollback snapshot of one property value: the value object is moved to the end
        /// of both rollback lists, then its settings are stored under it.
        /// </summary>
        public void ProcessRollBackforPV(object objPropValue, IPropertyValue iPropValue, bool removeOverride)
        {
            // Remove then Add keeps one entry per object with the most recent last.
            if (_bellatorApp.RollBackPropertyValuesGSVC.Contains(objPropValue))
            {
                _bellatorApp.RollBackPropertyValuesGSVC.Remove(objPropValue);
                _bellatorApp.RollBackPropertyValuesGSVC.Add(objPropValue);
            }
            else
            {
                _bellatorApp.RollBackPropertyValuesGSVC.Add(objPropValue);
            }

            if (RollBackPropertyValues.Contains(objPropValue))
            {
                RollBackPropertyValues.Remove(objPropValue);
                RollBackPropertyValues.Add(objPropValue);
            }
            else
            {
                RollBackPropertyValues.Add(objPropValue);
            }

            // The snapshot is always read from objPropValue cast to IPropertyValue.
            iPropValue = objPropValue as IPropertyValue;

            // Snapshot order: displayed value, actual value, error code, fore colour, underline,
            // trusted state (site component values only, null for other types), override state.
            _arrRollBakcsettings.Clear();
            _arrRollBakcsettings.Add(iPropValue.GetPropertyValue());
            _arrRollBakcsettings.Add(iPropValue.GetActualPropertyValue());
            _arrRollBakcsettings.Add(iPropValue.GetErrorCode());
            _arrRollBakcsettings.Add(iPropValue.GetForeColor());
            _arrRollBakcsettings.Add(iPropValue.GetUnderLine());
            _arrRollBakcsettings.Add(objPropValue is BELLATORSiteComponentPropertyValue
                                         ? (object)((BELLATORSiteComponentPropertyValue)objPropValue).TrustedState
                                         : null);

            // With removeOverride the stored override state is inverted.
            if (removeOverride)
            {
                _arrRollBakcsettings.Add(!iPropValue.GetOverrideState());
            }
            else
            {
                _arrRollBakcsettings.Add(iPropValue.GetOverrideState());
            }

            // Only the first snapshot per value is stored; a value already present keeps its
            // earlier entry in both hashes.
            if (!RollBackSettingsHash.ContainsKey(iPropValue))
            {
                RollBackSettingsHash.Add(iPropValue, _arrRollBakcsettings);

                if (!_bellatorApp.RollBackPropertyValueGSVCSettingsHash.ContainsKey(iPropValue))
                {
                    _bellatorApp.RollBackPropertyValueGSVCSettingsHash.Add(iPropValue, _arrRollBakcsettings);
                }
            }
        }

        #endregion

        #region Grid Creation

        /// <summary>
        /// Empties both header lists so CreateXAxis and CreateYAxis can append from index zero.
        /// </summary>
        private void ClearHeaders(GridControlManager gridManager)
        {
            gridManager.RowHeader.Clear();
            gridManager.ColHeader.Clear();
        }

        /// <summary>
        /// Groups the column and row criteria by the component type they belong to
        /// </summary>
        private object[,] SplitComponent(ArrayList arrXCollection, ArrayList arrYCollection, out int rowCount)
        {
            // Column criteria are keyed by component type: a site component by its
            // MasterComponentType, an aggregate by its EquipmentTypeID.
            Hashtable componentTypeColumns = new Hashtable();
            Hashtable componentTypeRows = new Hashtable();
            rowCount = 0;

            for (int iX = 0; iX < arrXCollection.Count; iX++)
            {
                SearchCriteria searchCriteria = arrXCollection[iX] as SearchCriteria;
                ArrayList conditions = searchCriteria.ArrListSearchCondition;

                // Each condition of a column criterion adds the criterion once, so a criterion
                // with two conditions is listed twice.
                for (int iCondition = 0; iCondition < conditions.Count; iCondition++)
                {
                    SearchCondition condition = conditions[iCondition] as SearchCondition;

                    if (searchCriteria.ObjType == typeof(BELLATORSiteComponent))
                    {
                        BELLATORSiteComponent siteComponent = BELLATORModel.SiteComponentsObj.GetSiteComponentByID(condition.Value);
                        AddToGroup(componentTypeColumns, siteComponent.MasterComponentType, searchCriteria);
                    }
                    else if (searchCriteria.ObjType == typeof(BELLATORAggregate))
                    {
                        BELLATORAggregate aggregate = BELLATORModel.AggregatesObj.GetAggregateFromID(condition.Value);
                        AddToGroup(componentTypeColumns, aggregate.EquipmentTypeID, searchCriteria);
                    }
                }
            }

            for (int iY = 0; iY < arrYCollection.Count; iY++)
            {
                SearchCriteria searchCriteria = arrYCollection[iY] as SearchCriteria;
                ArrayList conditions = searchCriteria.ArrListSearchCondition;

                // Site property rows take the component type from the master property, or, when
                // the condition value is not a master property ID, from the site component that
                // owns the property.
                if (searchCriteria.ObjType == typeof(BELLATORSiteComponentPropertyValue))
                {
                    SearchCondition condition = conditions[0] as SearchCondition;
                    BELLATORMasterProperty masterProperty =
                        BELLATORModel.MasterComponentPropertiesObj.GetMasterPropertyByID(condition.Value);
                    string componentType;

                    if (masterProperty != null)
                    {
                        componentType = masterProperty.ComponentID;
                    }
                    else
                    {
                        BELLATORSiteComponentProperty siteComponentProperty =
                            BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(condition.Value);
                        BELLATORSiteComponent siteComponent =
                            BELLATORModel.SiteComponentsObj.GetSiteComponentByID(siteComponentProperty.ComponentID);
                        componentType = siteComponent.MasterComponentType;
                    }

                    AddToGroup(componentTypeRows, componentType, searchCriteria);
                }

                // Group qualifier rows are typed through the MasterPropID condition; a later
                // condition with that name overrides an earlier one.
                if (searchCriteria.ObjType == typeof(BELLATORSiteGroupPropertyQualifierValue))
                {
                    string masterPropId = null;

                    for (int iCondition = 0; iCondition < conditions.Count; iCondition++)
                    {
                        SearchCondition condition = conditions[iCondition] as SearchCondition;
                        if (condition.Name == "MasterPropID")
                            masterPropId = condition.Value;
                    }

                    BELLATORMasterProperty masterProperty =
                        BELLATORModel.MasterComponentPropertiesObj.GetMasterPropertyByID(masterPropId);

                    AddToGroup(componentTypeRows, masterProperty.ComponentID, searchCriteria);
                }

                // Aggregate property rows take the type from the master property or, failing that,
                // from the aggregate that owns the property.
                if (searchCriteria.ObjType == typeof(BELLATORAggregatePropertyValue))
                {
                    SearchCondition condition = conditions[0] as SearchCondition;
                    BELLATORMasterProperty masterProperty =
                        BELLATORModel.MasterComponentPropertiesObj.GetMasterPropertyByID(condition.Value);
                    string componentType;

                    if (masterProperty != null)
                    {
                        componentType = masterProperty.ComponentID;
                    }
                    else
                    {
                        BELLATORAggregateProperty aggregateProperty =
                            BELLATORModel.AggregatePropertiesObj.GetAggregatePropFromID(condition.Value);
                        BELLATORAggregate aggregate = BELLATORModel.AggregatesObj.GetAggregateFromID(aggregateProperty.AggregateID);
                        componentType = aggregate.EquipmentTypeID;
                    }

                    AddToGroup(componentTypeRows, componentType, searchCriteria);
                }
            }

            // One result row per column group. Row groups whose type has no column are dropped,
            // and a column group with no rows gets null, as the Hashtable indexer returns null for
            // a missing key. Example: two pumps and one valve as columns with one pump property
            // give 2 groups: pumps with the property, valve with null.
            rowCount = componentTypeColumns.Count;
            object[,] splitCriterias = new object[rowCount, 2];
            int iIndex = 0;

            IDictionaryEnumerator componentTypes = componentTypeColumns.GetEnumerator();

            while (componentTypes.MoveNext())
            {
                string componentType = (string)componentTypes.Key;
                splitCriterias[iIndex, 0] = componentTypes.Value as ArrayList;
                splitCriterias[iIndex, 1] = componentTypeRows[componentType] as ArrayList;
                iIndex++;
            }

            return splitCriterias;
        }

        /// <summary>
        /// Appends the criterion to the list under key, creating the list on first use. A null key
        /// makes Hashtable throw.
        /// </summary>
        private static void AddToGroup(Hashtable groups, string key, SearchCriteria searchCriteria)
        {
            if (!groups.ContainsKey(key))
            {
                ArrayList groupItems = new ArrayList();
                groupItems.Add(searchCriteria);
                groups.Add(key, groupItems);
            }
            else
            {
                ArrayList groupItems = groups[key] as ArrayList;
                groupItems.Add(searchCriteria);
            }
        }

        /// <summary>
        /// Subscribes this controller's handlers to one grid's events; LoadPanel calls it once per
        /// grid.
        /// </summary>
        private void registerGridEvents(GridControl gridControlInstance)
        {
            gridControlInstance.CurrentCellCloseDropDown += new PopupClosedEventHandler(gridControlInstance_CurrentCellCloseDropDown);
            gridControlInstance.CurrentCellValidating += new CancelEventHandler(gridControlInstance_CurrentCellValidating);
            gridControlInstance.CurrentCellStartEditing += new CancelEventHandler(gridControlInstance_CurrentCellStartEditing);
            // The sort-arrow cell model used by SortCol is registered under the name
            // "ColumnHeaderCell".
            gridControlInstance.CellModels.Add("ColumnHeaderCell",
                                               new GridSortColumnHeaderCellModel(gridControlInstance.Model));
            gridControlInstance.CellClick += new GridCellClickEventHandler(gridControlInstance_CellClick);
            gridControlInstance.RowsMoving += new GridRangeMovingEventHandler(gridControlInstance_RowsMoving);
            gridControlInstance.RowsMoved += new GridRangeMovedEventHandler(gridControlInstance_RowsMoved);
            gridControlInstance.ColsMoving += new GridRangeMovingEventHandler(gridControlInstance_ColsMoving);
            gridControlInstance.SelectionChanged += new GridSelectionChangedEventHandler(gridControlInstance_SelectionChanged);
            gridControlInstance.KeyDown += new KeyEventHandler(gridControlInstance_KeyDown);
            gridControlInstance.Paint += new PaintEventHandler(gridControlInstance_Paint);
            gridControlInstance.CurrentCellAcceptedChanges += new CancelEventHandler(gridControlInstance_CurrentCellAcceptedChanges);
            gridControlInstance.Model.ClipboardPaste += new GridCutPasteEventHandler(Model_ClipboardPaste);

            // Keeps a single subscription for all grids. The handler refreshes every grid, so a
            // reconnect refreshes each grid once.
            _bellatorApp.ReconnectCompleted -= new EventHandler(_bellatorApp_ReconnectCompleted);
            _bellatorApp.ReconnectCompleted += new EventHandler(_bellatorApp_ReconnectCompleted);

            // The menu starts empty; contMenu_Popup fills it each time it opens, according to the
            // cell under the current cell.
            ContextMenu gridContextMenu = new ContextMenu();
            gridControlInstance.ContextMenu = gridContextMenu;
            gridContextMenu.Popup += new EventHandler(contMenu_Popup);
        }

        /// <summary>
        /// Sets the shared look of a grid: dark blue headers, grey row headers, read-only static
        /// cells in rows 0 to 2 and column 1, and right-aligned wrapping text for value cells.
        /// </summary>
        public static void InitializeGrid(GridControl gridControlInstance)
        {
            gridControlInstance.BaseStylesMap["Column Header"].StyleInfo.BackColor = Color.DarkBlue;
            gridControlInstance.BaseStylesMap["Column Header"].StyleInfo.TextColor = SystemColors.ActiveCaptionText;
            gridControlInstance.BaseStylesMap["Column Header"].StyleInfo.CellType = "Static";
            gridControlInstance.BaseStylesMap["Column Header"].StyleInfo.ReadOnly = true;
            gridControlInstance.BaseStylesMap["Row Header"].StyleInfo.BackColor = Color.FromArgb(192, 192, 192);

            gridControlInstance.Properties.RowHeaders = true;
            gridControlInstance.NumberedRowHeaders = false;
            gridControlInstance.AllowDragSelectedRows = true;

            gridControlInstance.BaseStylesMap["Row Header"].StyleInfo.Borders.Right =
                new GridBorder(GridBorderStyle.Solid, SystemColors.WindowFrame);
            // Column 0, the row header column, is kept 10 pixels wide.
            gridControlInstance.ColWidths.SetSize(0, 10);
            gridControlInstance.BaseStylesMap["Header"].StyleInfo.BackColor = Color.DarkBlue;

            gridControlInstance.ColStyles[1].CellType = "Static";
            gridControlInstance.RowStyles[1].CellType = "Static";
            gridControlInstance.RowStyles[2].CellType = "Static";
            gridControlInstance.ColStyles[1].ReadOnly = true;
            gridControlInstance.RowStyles[0].ReadOnly = true;
            gridControlInstance.RowStyles[1].ReadOnly = true;
            gridControlInstance.RowStyles[2].ReadOnly = true;

            gridControlInstance.Model.Options.DefaultGridBorderStyle = GridBorderStyle.Solid;
            gridControlInstance.Model.Options.ExcelLikeSelectionFrame = false;

            gridControlInstance.BaseStylesMap["Standard"].StyleInfo.WrapText = true;
            gridControlInstance.BaseStylesMap["Standard"].StyleInfo.Trimming = StringTrimming.None;
            gridControlInstance.BaseStylesMap["Standard"].StyleInfo.AutoSize = true;
            gridControlInstance.BaseStylesMap["Standard"].StyleInfo.HorizontalAlignment = GridHorizontalAlignment.Right;

            gridControlInstance.Properties.BackgroundColor = Color.FromArgb(150, 150, 150);
            gridControlInstance.Properties.GridLineColor = Color.FromArgb(0, 0, 0);
            gridControlInstance.DefaultGridBorderStyle = GridBorderStyle.Solid;
            gridControlInstance.Properties.Buttons3D = false;
        }

        /// <summary>
        /// Writes the column side of the header: the labels in row 1, then for each column
        /// criterion its name spanning its mode columns and one mode header per project mode.
        /// </summary>
        private void CreateXAxis(GridControl gridControl, GridControlManager gridControlManager, ArrayList arrXCollection)
        {
            gridControl[ATTRIBUTE_ROW, ATTRIBUTE_COL].Text = "Attributes";
            gridControl.ColWidths.SetSize(ATTRIBUTE_COL, 300);
            gridControl[ATTRIBUTE_ROW, ATTRIBUTE_COL].BackColor = IOSchemes.ATTRIBUTES_BACK_COLOR;
            gridControl[ATTRIBUTE_ROW + 1, ATTRIBUTE_COL].BackColor = IOSchemes.ATTRIBUTES_BACK_COLOR;

            gridControl[UOM_ROW, UOM_COL].Text = "UOM";
            gridControl[UOM_ROW, UOM_COL].BackColor = IOSchemes.UOM_BACK_COLOR;
            gridControl[UOM_ROW + 1, UOM_COL].BackColor = IOSchemes.UOM_BACK_COLOR;

            // Columns advance by the mode count per component. Example: 3 modes and two components
            // place the first name over columns 3 to 5 and the second over 6 to 8.
            int iCol = COMPONENT_COL;
            int modeCount = BELLATORModel.ProjectModes.Count;

            for (int iCounter = 0; iCounter < arrXCollection.Count; iCounter++)
            {
                SearchCriteria searchCriteria = arrXCollection[iCounter] as SearchCriteria;
                SearchCondition condition = searchCriteria.ArrListSearchCondition[0] as SearchCondition;

                // The covered range merges the component name cell across all of this component's
                // mode columns.
                gridControl.CoveredRanges.Add(GridRangeInfo.Cells(COMPONENT_ROW, iCol, COMPONENT_ROW, iCol + modeCount - 1));

                if (searchCriteria.ObjType == typeof(BELLATORAggregate))
                {
                    BELLATORAggregate aggregate = BELLATORModel.AggregatesObj.GetAggregateFromID(condition.Value);

                    gridControl.Model[COMPONENT_ROW, iCol].Text = "[Aggregate]" + aggregate.Name;
                    gridControl[COMPONENT_ROW, iCol].BackColor = IOSchemes.COMPONENT_BACK_COLOR;
                    gridControl[COMPONENT_ROW, iCol].TextAlign = GridTextAlign.Left;
                    gridControl[COMPONENT_ROW, iCol].CellTipText = "[Aggregate]" + aggregate.Name + "\n" + aggregate.Description;

                    BELLATORMasterComponent masterComponent = BELLATORModel.Model.GetMasterComponentByID(aggregate.EquipmentTypeID);

                    // Row 0 from column 1 is merged across COL_SPAN columns for the component-type
                    // name.
                    gridControl.CoveredRanges.Add(GridRangeInfo.Cells(HEADER_ROW, HEADER_COL, HEADER_ROW, HEADER_COL + COL_SPAN - 1));
                    gridControl[HEADER_ROW, HEADER_COL].HorizontalAlignment = GridHorizontalAlignment.Left;
                    gridControl[HEADER_ROW, HEADER_COL].Text = masterComponent.ComponentName;
                    // HeaderText is what the Paint handler draws over the header area, and the
                    // trend dialogs receive it as their title text.
                    gridControlManager.HeaderText = masterComponent.ComponentName;

                    // AddModeHeaders returns the column after this component's last mode column.
                    iCol = AddModeHeaders(gridControl, gridControlManager, searchCriteria, aggregate.AggregateID, iCol);
                }
                else
                {
                    BELLATORSiteComponent siteComponent = BELLATORModel.SiteComponentsObj.GetSiteComponentByID(condition.Value);

                    // A site component that cannot be found gets no name, no headers, and does not
                    // advance iCol.
                    if (siteComponent != null)
                    {
                        gridControl.Model[COMPONENT_ROW, iCol].Text = siteComponent.Name;
                        gridControl[COMPONENT_ROW, iCol].BackColor = IOSchemes.COMPONENT_BACK_COLOR;
                        gridControl[COMPONENT_ROW, iCol].TextAlign = GridTextAlign.Left;

                        string equipmentTag = siteComponent.EquipmentTag;
                        string plantItemName = siteComponent.Name;

                        BELLATORLevels levels = new BELLATORLevels();
                        // The level list is loaded from the store for every site component, to
                        // name its plant-unit level in the tooltip.
                        _bellatorApp.DBManagerObj.PopulateCollection(levels);
                        BELLATORLevel level = levels.getLevelByLevelID(siteComponent.PlantUnit);

                        // When the level is missing, no mode headers are added and iCol does not
                        // advance.
                        if (level != null)
                        {
                            gridControl[COMPONENT_ROW, iCol].CellTipText = string.Concat(
                                HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_PLANTITEM"), ": ", plantItemName, "\n",
                                HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_EQUIPTAG"), ": ", equipmentTag, "\n",
                                HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_LEVEL"), ": ", level.Name);

                            BELLATORMasterComponent masterComponent =
                                BELLATORModel.Model.GetMasterComponentByID(siteComponent.MasterComponentType);

                            gridControl[HEADER_ROW, HEADER_COL].HorizontalAlignment = GridHorizontalAlignment.Left;
                            // Site component grids do not write row 0 text; the Paint handler
                            // draws HeaderText there instead.
                            gridControlManager.HeaderText = masterComponent.ComponentName;

                            iCol = AddModeHeaders(gridControl, gridControlManager, searchCriteria,
                                                  siteComponent.SiteComponentID, iCol);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds one CellHeader per project mode to ColHeader and writes the mode names in row 2;
        /// ColHeader index equals grid column minus DATA_COL_START.
        /// </summary>
        private int AddModeHeaders(GridControl gridControl, GridControlManager gridControlManager,
                                   SearchCriteria searchCriteria, string componentID, int startCol)
        {
            int iCol = startCol;

            foreach (BELLATORMode bellatorMode in BELLATORModel.ProjectModes)
            {
                CellHeader colData = new CellHeader();
                colData.SearchCriteriaObj = searchCriteria;
                colData.ModeID = bellatorMode.ModeId;
                // All mode headers of a component share its criterion and ID and differ only in
                // ModeID.
                colData.ID = componentID;
                gridControlManager.ColHeader.Add(colData);

                gridControl[MODES_ROW, iCol].Text = bellatorMode.ModeDisplayName;
                gridControl[MODES_ROW, iCol].CellTipText = bellatorMode.ModeName;
                gridControl[MODES_ROW, iCol].BackColor = IOSchemes.GetModeBackColor(bellatorMode.ModeId);
                gridControl[MODES_ROW, iCol].TextColor = IOSchemes.GetModeTextColor(bellatorMode.ModeId);
                iCol++;
            }

            return iCol;
        }

        /// <summary>
        /// Writes the row side: one RowHeader entry per property criterion, its name in column 1,
        /// its unit type, display unit and ID, and the UOM combo in column 2.
        /// </summary>
        private void CreateYAxis(GridControl gridControl, GridControlManager gridControlManager, ArrayList arrYCollection)
        {
            int iRow = PROPERTIES_ROW;

            for (int iCounter = 0; iCounter < arrYCollection.Count; iCounter++)
            {
                SearchCriteria searchCriteria = arrYCollection[iCounter] as SearchCriteria;
                string objTypeName = searchCriteria.ObjType.ToString();

                CellHeader rowData = new CellHeader();
                rowData.SearchCriteriaObj = searchCriteria;
                // Headers are added before filling, so a criterion whose lookup fails still
                // occupies its row and keeps indices aligned.
                gridControlManager.RowHeader.Add(rowData);

                string uomTypeId = null;
                ArrayList conditions = searchCriteria.ArrListSearchCondition;

                // Site property rows: a master property gives "[S] - name" with the unit of its
                // type in the project's UI measurement system and the master PropID as row ID;
                // otherwise the site component property supplies name, unit type, display unit and
                // ID.
                if (searchCriteria.ObjType == typeof(BELLATORSiteComponentPropertyValue))
                {
                    SearchCondition condition = conditions[0] as SearchCondition;
                    BELLATORMasterProperty masterProperty =
                        BELLATORModel.MasterComponentPropertiesObj.GetMasterPropertyByID(condition.Value);

                    if (masterProperty != null)
                    {
                        string propertyName = "[S] - " + masterProperty.Name;

                        gridControl.Model[iRow, PROPERTIES_COL].WrapText = false;
                        gridControl.Model[iRow, PROPERTIES_COL].Text = propertyName;
                        gridControl.Model[iRow, PROPERTIES_COL].CellTipText = propertyName + "\n" + masterProperty.Description;
                        gridControl.Model[iRow, PROPERTIES_COL].TextAlign = GridTextAlign.Left;

                        uomTypeId = masterProperty.MasterPropertyUOMTypeID;
                        string measSysId = BELLATORModel.ChildModel.BELLATORProjConfigObj.MeasurementSystemUserInterfaceID;
                        rowData.UIUOMId = BELLATORModel.ChildModel.MeasSysDef.GetLocaleUOM(measSysId, uomTypeId);
                        rowData.Name = propertyName;
                        rowData.ID = masterProperty.PropID;
                    }
                    else
                    {
                        BELLATORSiteComponentProperty siteComponentProperty =
                            BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(condition.Value);
                        string propertyName = "[S] - " + siteComponentProperty.Name;

                        gridControl.Model[iRow, PROPERTIES_COL].Text = propertyName;
                        gridControl.Model[iRow, PROPERTIES_COL].CellTipText = propertyName;
                        gridControl.Model[iRow, PROPERTIES_COL].WrapText = false;
                        gridControl.Model[iRow, PROPERTIES_COL].TextAlign = GridTextAlign.Left;

                        uomTypeId = siteComponentProperty.UOMTypeID;
                        rowData.UIUOMId = siteComponentProperty.UIUomID;
                        rowData.Name = propertyName;
                        rowData.ID = siteComponentProperty.ID;
                    }

                    gridControl.Model[iRow, PROPERTIES_COL].HorizontalAlignment = GridHorizontalAlignment.Left;
                }

                // Group property rows: with a qualifier condition the name is "[GP] -
                // master/qualifier/lookup/type" and the ID "qualifier|lookup|master"; without it
                // the name is "[DA] - master/lookup/type" and the ID "master|lookup". Save and the
                // saved-view lookup below rebuild these same IDs.
                if (searchCriteria.ObjType == typeof(BELLATORSiteGroupPropertyQualifierValue))
                {
                    string lookUpPropertiesId;
                    string lookUpQualifierId;
                    string masterPropId;
                    ReadGroupConditions(conditions, out lookUpPropertiesId, out lookUpQualifierId, out masterPropId);

                    BELLATORLookUpProperty lookUpProperty =
                        BELLATORModel.LookUpProperties.getLookUpPropertyForLkupPropID(lookUpPropertiesId);

                    string masterPropertyName = null;
                    string propertyTypeName = null;
                    BELLATORPropertyType propertyType = null;

                    BELLATORMasterProperty masterProperty =
                        BELLATORModel.MasterComponentPropertiesObj.GetMasterPropertyByID(masterPropId);

                    if (masterProperty != null)
                    {
                        masterPropertyName = masterProperty.Name;
                        propertyType = BELLATORModel.ChildModel.PropertyTypes.getPropertyTypeForID(masterProperty.Type);
                        propertyTypeName = propertyType.PropertyType;
                        uomTypeId = propertyType.UOMTypeID;
                        string measSysId = BELLATORModel.ChildModel.BELLATORProjConfigObj.MeasurementSystemUserInterfaceID;
                        rowData.UIUOMId = BELLATORModel.ChildModel.MeasSysDef.GetLocaleUOM(measSysId, uomTypeId);
                    }

                    if (lookUpQualifierId != null)
                    {
                        BELLATORLookUpQualifier lookUpQualifier =
                            BELLATORModel.LookUpQualifiers.getLookUpQualifierForLkupQualifierID(lookUpQualifierId);

                        if (lookUpQualifier != null)
                        {
                            BELLATORQualifier qualifier =
                                BELLATORModel.Qualifiers.getQualifierObjectForQualifierID(lookUpQualifier.QualifierID);

                            string propertyName = string.Concat("[GP] - ", masterPropertyName, "/", qualifier.Name, "/",
                                                                lookUpProperty.Name, "/", propertyTypeName);

                            gridControl.Model[iRow, PROPERTIES_COL].Text = propertyName;
                            gridControl.Model[iRow, PROPERTIES_COL].WrapText = false;
                            gridControl.Model[iRow, PROPERTIES_COL].CellTipText = propertyName;
                            gridControl.Model[iRow, PROPERTIES_COL].TextAlign = GridTextAlign.Left;
                            gridControl.Model[iRow, PROPERTIES_COL].HorizontalAlignment = GridHorizontalAlignment.Left;

                            // A resolved qualifier supplies its own unit type and display unit,
                            // replacing those of the property type.
                            uomTypeId = lookUpQualifier.UOMTypeID;
                            rowData.Name = propertyName;
                            rowData.UIUOMId = lookUpQualifier.UIUomID;
                            rowData.ID = string.Concat(qualifier.QualifierID, "|", lookUpProperty.LookUpPropertiesID,
                                                       "|", masterPropId);
                        }
                    }
                    else
                    {
                        string propertyName = string.Concat("[DA] - ", masterPropertyName, "/", lookUpProperty.Name, "/",
                                                            propertyTypeName);

                        gridControl.Model[iRow, PROPERTIES_COL].Text = propertyName;
                        gridControl.Model[iRow, PROPERTIES_COL].WrapText = false;
                        gridControl.Model[iRow, PROPERTIES_COL].CellTipText = propertyName;
                        gridControl.Model[iRow, PROPERTIES_COL].TextAlign = GridTextAlign.Left;
                        gridControl.Model[iRow, PROPERTIES_COL].HorizontalAlignment = GridHorizontalAlignment.Left;

                        rowData.Name = propertyName;
                        rowData.ID = masterPropId + "|" + lookUpProperty.LookUpPropertiesID;
                        uomTypeId = propertyType.UOMTypeID;
                    }
                }

                // Rows of other types, such as aggregate property values, reach here with no
                // label, ID or unit type set above.
                rowData.UOMTypeID = uomTypeId;

                // For a stored view, a display unit saved with the view replaces the default one
                // when a saved item's key matches this row's ID.
                if (SearchQueryID != null && SearchQueryID != "0")
                {
                    BELLATORSearchCriteriaUserSpecificUIUOM userSpecificUIUOM = null;

                    BELLATORUnifiedViewSearchItemConditions savedConditions = new BELLATORUnifiedViewSearchItemConditions();
                    // The condition rows are read by view ID; the first one's SearchCriteriaID is
                    // then used to load the saved items of this row's type.
                    _bellatorApp.DBManagerObj.PopulateCollection(savedConditions,
                                                            " where SearchCriteriaID = '" + EscapeSqlValue(SearchQueryID) + "'");

                    if (savedConditions != null && savedConditions.Count != 0)
                    {
                        string savedLookUpPropertiesId = null;
                        string savedLookUpQualifierId = null;
                        string savedMasterPropId = null;
                        string savedSiteComponentPropertyId = null;
                        string savedPropertyKey = null;

                        string savedSearchCriteriaId = savedConditions[0].SearchCriteriaID;

                        BELLATORUnifiedViewSearchItems savedItems = new BELLATORUnifiedViewSearchItems();
                        _bellatorApp.DBManagerObj.PopulateCollection(savedItems,
                                                                " where SearchCriteriaID = '" + EscapeSqlValue(savedSearchCriteriaId) +
                                                                "' and Type = '" + EscapeSqlValue(objTypeName) + "'");

                        foreach (BELLATORUnifiedViewSearchItem savedItem in savedItems)
                        {
                            BELLATORUnifiedViewSearchItemConditions itemConditions =
                                savedConditions.GetItemConditionsByItemID(savedItem.ID);

                            // The saved conditions rebuild the key the same way as Save and
                            // CreateYAxis, so it can be compared with rowData.ID.
                            if (savedItem.Type == typeof(BELLATORSiteGroupPropertyQualifierValue).ToString())
                            {
                                foreach (BELLATORUnifiedViewSearchItemCondition itemCondition in itemConditions)
                                {
                                    if (itemCondition.Name == "LookUpPropertiesID")
                                        savedLookUpPropertiesId = itemCondition.ConditionValue;
                                    if (itemCondition.Name == "LookUpQualifierID")
                                        savedLookUpQualifierId = itemCondition.ConditionValue;
                                    if (itemCondition.Name == "MasterPropID")
                                        savedMasterPropId = itemCondition.ConditionValue;
                                }

                                BELLATORLookUpProperty savedLookUpProperty =
                                    BELLATORModel.LookUpProperties.getLookUpPropertyForLkupPropID(savedLookUpPropertiesId);

                                if (savedLookUpQualifierId != null && savedMasterPropId != null && savedLookUpPropertiesId != null)
                                {
                                    BELLATORLookUpQualifier savedLookUpQualifier =
                                        BELLATORModel.LookUpQualifiers.getLookUpQualifierForLkupQualifierID(savedLookUpQualifierId);

                                    if (savedLookUpQualifier != null)
                                    {
                                        BELLATORQualifier savedQualifier =
                                            BELLATORModel.Qualifiers.getQualifierObjectForQualifierID(savedLookUpQualifier.QualifierID);
                                        savedPropertyKey = string.Concat(savedQualifier.QualifierID, "|",
                                                                         savedLookUpProperty.LookUpPropertiesID, "|",
                                                                         savedMasterPropId);
                                    }
                                }
                                else if (savedMasterPropId != null && savedLookUpPropertiesId != null)
                                {
                                    savedPropertyKey = savedMasterPropId + "|" + savedLookUpProperty.LookUpPropertiesID;
                                }

                                // On a match, the first stored unit for the saved item is taken;
                                // with several matching items the last one wins.
                                if (rowData.ID == savedPropertyKey)
                                {
                                    BELLATORSearchCriteriaUserSpecificUIUOM foundUIUOM = GetFirstUserSpecificUIUOM(savedItem.ID);
                                    if (foundUIUOM != null)
                                        userSpecificUIUOM = foundUIUOM;
                                }

                                // Reset after each item so one item's conditions cannot carry into
                                // the next.
                                savedLookUpPropertiesId = null;
                                savedLookUpQualifierId = null;
                                savedMasterPropId = null;
                            }
                            else if (savedItem.Type == typeof(BELLATORSiteComponentPropertyValue).ToString())
                            {
                                foreach (BELLATORUnifiedViewSearchItemCondition itemCondition in itemConditions)
                                {
                                    if (itemCondition.Name == "SiteComponentPropertyID")
                                        savedSiteComponentPropertyId = itemCondition.ConditionValue;
                                }

                                if (savedSiteComponentPropertyId != null)
                                {
                                    savedPropertyKey = savedSiteComponentPropertyId;
                                }

                                if (rowData.ID == savedPropertyKey)
                                {
                                    BELLATORSearchCriteriaUserSpecificUIUOM foundUIUOM = GetFirstUserSpecificUIUOM(savedItem.ID);
                                    if (foundUIUOM != null)
                                        userSpecificUIUOM = foundUIUOM;
                                }

                                savedSiteComponentPropertyId = null;
                            }
                        }

                        if (userSpecificUIUOM != null)
                        {
                            rowData.UIUOMId = userSpecificUIUOM.UIUomID;
                        }
                    }
                }

                // The UOM combo lists every unit of the row's unit type.
                LRRUOMs uoms = BELLATORModel.ChildModel.GetUOMsFromUOMTypeID(uomTypeId);
                // UOMId is the locale unit for the application locale; changePropertyValue reads
                // entered text in it when no display unit is set.
                string localeUomId = BELLATORModel.ChildModel.MeasSysDef.GetLocaleUOM(_bellatorApp.AppLocaleID, uomTypeId);
                rowData.UOMId = localeUomId;

                string localeUomName = "";
                string uiUomName = "";
                string uomDisplayName;
                string uiUomId = rowData.UIUOMId;

                // The row's display unit is recorded under its ID; Save reads these back and
                // stores them with the view.
                ChangedUIUOMDictionary.AddUOM(typeof(GridSavedViewController), rowData.ID, uiUomId);

                if (localeUomId != null && localeUomId.Trim() != "")
                {
                    localeUomName = BELLATORModel.ChildModel.GetUOMNameFromID(localeUomId);
                }

                if (uiUomId != null && uiUomId.Trim() != "")
                {
                    uiUomName = BELLATORModel.ChildModel.GetUOMNameFromID(uiUomId);
                }

                // The display unit's name is shown only when it is set and differs from the locale
                // unit; otherwise the locale unit's name. Example: display unit U2 and locale unit
                // U1 show U2's name; an empty display unit shows U1's name.
                if (uiUomId != null && uiUomId.Trim() != "" && uiUomId != localeUomId)
                {
                    uomDisplayName = uiUomName;
                }
                else
                {
                    uomDisplayName = localeUomName;
                }

                rowData.UOMDisplayName = uomDisplayName;

                SetUOMCell(gridControl, iRow, uomDisplayName, uoms);

                gridControl[iRow, PROPERTIES_COL].BackColor = IOSchemes.GRID_ROW_COLOR;
                gridControl[iRow, PROPERTIES_COL].HorizontalAlignment = GridHorizontalAlignment.Left;
                gridControl[iRow, PROPERTIES_COL].TextMargins.Left = 5;

                iRow++;
            }
        }

        /// <summary>
        /// Loads every stored display unit whose PropertyID matches and returns the first in
        /// collection order, or null when there is none.
        /// </summary>
        private BELLATORSearchCriteriaUserSpecificUIUOM GetFirstUserSpecificUIUOM(string propertyID)
        {
            BELLATORSearchCriteriaUserSpecificUIUOMs userSpecificUIUOMs = new BELLATORSearchCriteriaUserSpecificUIUOMs();
            _bellatorApp.DBManagerObj.PopulateCollection(userSpecificUIUOMs,
                                                    " WHERE PropertyID = '" + EscapeSqlValue(propertyID) + "'");

            foreach (BELLATORSearchCriteriaUserSpecificUIUOM userSpecificUIUOM in userSpecificUIUOMs)
            {
                return userSpecificUIUOM;
            }

            return null;
        }

        /// <summary>
        /// Turns the UOM cell into a combo over the given units sorted by Name; it shows Name and
        /// holds ID as its value, which changePropertyValueForUOM reads back as the new unit.
        /// </summary>
        private void SetUOMCell(GridControl gridControl, int iRow, string uomDisplayName, LRRUOMs uoms)
        {
            gridControl.Model[iRow, UOM_COL].Text = uomDisplayName;
            gridControl.Model[iRow, UOM_COL].CellType = "ComboBox";
            gridControl.Model[iRow, UOM_COL].DataSource = uoms;
            uoms.SortColumn = "Name";
            uoms.Sort();
            gridControl.Model[iRow, UOM_COL].DisplayMember = "Name";
            gridControl.Model[iRow, UOM_COL].ValueMember = "ID";
            gridControl.Model[iRow, UOM_COL].HorizontalAlignment = GridHorizontalAlignment.Left;
            gridControl.Model[iRow, UOM_COL].BackColor = IOSchemes.UOM_BACK_COLOR;
        }

        /// <summary>
        /// Rewrites the name and UOM cells of every row from RowHeader, after SortCol has reordered
        /// the headers.
        /// </summary>
        private void createRowHeaders(GridControl gridControlInstance, GridControlManager gridControlManager)
        {
            ArrayList rowHeaders = gridControlManager.RowHeader;

            for (int iRow = DATA_ROW_START; iRow < rowHeaders.Count + DATA_ROW_START; iRow++)
            {
                CellHeader rowData = rowHeaders[iRow - DATA_ROW_START] as CellHeader;

                gridControlInstance[iRow, PROPERTIES_COL].Text = rowData.Name;
                gridControlInstance[iRow, PROPERTIES_COL].BackColor = IOSchemes.GRID_ROW_COLOR;
                gridControlInstance[iRow, PROPERTIES_COL].CellTipText = rowData.Name;
                gridControlInstance[iRow, PROPERTIES_COL].HorizontalAlignment = GridHorizontalAlignment.Left;
                gridControlInstance[iRow, PROPERTIES_COL].TextMargins.Left = 5;

                LRRUOMs uoms = BELLATORModel.ChildModel.GetUOMsFromUOMTypeID(rowData.UOMTypeID);
                SetUOMCell(gridControlInstance, iRow, rowData.UOMDisplayName, uoms);
            }
        }

        /// <summary>
        /// Removes all bindings of the grid, then resolves, binds, colours, converts and formats
        /// every data cell. Sort, move, reconnect and UOM changes call it again to remap cells
        /// after their headers changed.
        /// </summary>
        private void InitializePropertyValues(GridControl gridControl, GridControlManager gridControlManager)
        {
            ClearBindings(gridControlManager);

            // Covers RowList.Count rows and ColList.Count × mode-count columns. Example: 4
            // properties, 2 components and 3 modes give rows 3 to 6 and columns 3 to 8, 24 cells.
            for (int iRow = DATA_ROW_START; iRow < gridControlManager.RowList.Count + DATA_ROW_START; iRow++)
            {
                for (int iCol = DATA_COL_START;
                     iCol < gridControlManager.ColList.Count * BELLATORModel.ProjectModes.Count + DATA_COL_START;
                     iCol++)
                {
                    CellHeader rowData = gridControlManager.RowHeader[iRow - DATA_ROW_START] as CellHeader;
                    CellHeader colData = gridControlManager.ColHeader[iCol - DATA_COL_START] as CellHeader;
                    string uiUomId = rowData.UIUOMId;

                    // Null when the column's component has no value for this property and mode;
                    // such cells get the empty style in the else branch.
                    object propObject = GetPropertyValueObject(rowData, colData);

                    if (propObject != null)
                    {
                        IPropertyValue iPropValue = propObject as IPropertyValue;
                        string uom = iPropValue.GetUOMID();

                        // An editable value whose unit type is an enumerated type without a
                        // constant entry becomes an exclusive combo, so only the listed values can
                        // be chosen.
                        if (iPropValue.GetEditableState())
                        {
                            string uomTypeId = rowData.UOMTypeID;

                            if (uomTypeId != null && uomTypeId.Trim() != "")
                            {
                                LRRUOMType uomType = BELLATORModel.ChildModel.UomTypes.GetUOMTypeObjectFromID(uomTypeId);

                                if (uomType != null && uomType.IsEVV
                                    && !BELLATORModel.ChildModel.ConstantEVVs.ContainsKey(uomTypeId))
                                {
                                    LRREVVs evvs = BELLATORModel.ChildModel.GetEVVsFromUOMTypeID(uomTypeId);
                                    gridControl.Model[iRow, iCol].CellType = "ComboBox";
                                    gridControl.Model[iRow, iCol].DataSource = evvs;
                                    gridControl.Model[iRow, iCol].DisplayMember = "EVV";
                                    gridControl.Model[iRow, iCol].ValueMember = "EVV";
                                    gridControl.Model[iRow, iCol].DropDownStyle = GridDropDownStyle.Exclusive;
                                }
                            }
                        }

                        // Binds the value's PropertyValue to the cell text; later value changes
                        // raise BindingCalled, which reformats the cell.
                        gridControlManager.BindingManager.AddBinding(propObject, "PropertyValue",
                                                                     gridControl.Model[iRow, iCol], "Text");

                        // Addresses and colour subscriptions are added only on the first pass for
                        // a value ID, so later passes do not subscribe the colour events again.
                        if (!gridControlManager.PropValueCellAddress.ContainsKey(iPropValue.GetID()))
                        {
                            gridControlManager.PropValueCellAddress.Add(iPropValue.GetID(), new GridCellAddress(iRow, iCol));
                            iPropValue.ForeColorChanged += new EventHandler(gridControlManager.ForeColorChangedHandler);
                            iPropValue.BackColorChanged += new EventHandler(gridControlManager.BackColorChangedHandler);
                        }

                        SetColor(iPropValue, gridControl.Model[iRow, iCol]);

                        string propertyValue = iPropValue.GetPropertyValue();

                        // Values are stored in their own unit; the cell shows them in the row's
                        // display unit when that is set and differs.
                        if (uiUomId != null && uiUomId.Trim() != "" && uiUomId != uom)
                        {
                            propertyValue = iPropValue.GetPropertyValueForUOM(uom, uiUomId, propertyValue);
                        }

                        if (gridControlManager.UIUOMHash.ContainsKey(rowData.ID))
                        {
                            gridControlManager.UIUOMHash[rowData.ID] = uiUomId;
                        }
                        else
                        {
                            gridControlManager.UIUOMHash.Add(rowData.ID, uiUomId);
                        }

                        string dataTypeID = iPropValue.GetDataType();

                        // Values with no data type are formatted as numbers through
                        // Utilities.FormatNumber.
                        if (dataTypeID == null || dataTypeID.Trim() == "")
                        {
                            propertyValue = Utilities.FormatNumber(propertyValue, _bellatorApp);
                        }

                        gridControl.Model[iRow, iCol].Text = propertyValue;
                        SetCellToolTipText(iPropValue, gridControl.Model[iRow, iCol], rowData.UIUOMId);
                        gridControl.Model[iRow, iCol].HorizontalAlignment = GridHorizontalAlignment.Center;
                        gridControl.Model[iRow, iCol].AutoSize = true;
                        gridControl.Model[iRow, iCol].Trimming = StringTrimming.EllipsisCharacter;
                    }
                    else
                    {
                        gridControl.Model[iRow, iCol].BackColor = IOSchemes.GRID_ROW_COLOR;
                        gridControl.Model[iRow, iCol].Borders.All = new GridBorder(GridBorderStyle.Solid,
                                                                                   IOSchemes.GRID_PROPVALUE_LINE_COLOR,
                                                                                   GridBorderWeight.Thin);
                    }
                }
            }

            // Fits the data column widths to their content; NoShrinkSize keeps columns from
            // getting narrower.
            gridControl.ColWidths.ResizeToFit(
                GridRangeInfo.Cells(DATA_ROW_START, DATA_COL_START, gridControl.RowCount, gridControl.ColCount),
                GridResizeToFitOptions.NoShrinkSize);
        }

        /// <summary>
        /// Finds the value object behind a cell from the row's property criterion, the column's
        /// component or aggregate, and the column's mode; returns null when there is none. Nearly
        /// every cell handler relies on it.
        /// </summary>
        private object GetPropertyValueObject(CellHeader rowData, CellHeader colData)
        {
            SearchCriteria rowCriteria = rowData.SearchCriteriaObj;
            SearchCriteria colCriteria = colData.SearchCriteriaObj;
            string modeId = colData.ModeID;

            SearchCondition colCondition = colCriteria.ArrListSearchCondition[0] as SearchCondition;
            ArrayList rowConditions = rowCriteria.ArrListSearchCondition;

            // Aggregate columns are resolved here and always return before the site-component code
            // below.
            if (colCriteria.ObjType == typeof(BELLATORAggregate))
            {
                BELLATORAggregate aggregate = BELLATORModel.AggregatesObj.GetAggregateFromID(colCondition.Value);

                foreach (SearchCondition rowCondition in rowConditions)
                {
                    // For aggregate columns each row condition's own ObjType selects the branch,
                    // not the criterion's type.
                    if (rowCondition.ObjType == typeof(BELLATORAggregatePropertyValue))
                    {
                        BELLATORMasterProperty masterProperty =
                            BELLATORModel.MasterComponentPropertiesObj.GetMasterPropertyByID(rowCondition.Value);
                        BELLATORAggregateProperty aggregateProperty = null;

                        // A master property maps to the aggregate's own property; otherwise the
                        // condition value is looked up as the property itself.
                        if (masterProperty != null)
                        {
                            aggregateProperty = aggregate.GetPropertyFromMasterPropID(masterProperty.PropID);
                        }
                        else
                        {
                            object propertyObject = BELLATORModel.GetPropertyObject(typeof(BELLATORAggregate), rowCondition.Value,
                                                                               aggregate.AggregateID);
                            if (propertyObject != null)
                                aggregateProperty = propertyObject as BELLATORAggregateProperty;
                        }

                        if (aggregateProperty != null)
                        {
                            List<IPropertyValue> propValues =
                                BELLATORModel.AggregatePropertyValuesObj.GetPropValuesByPropID(aggregateProperty.ID);

                            if (propValues != null)
                            {
                                for (int iValue = 0; iValue < propValues.Count; iValue++)
                                {
                                    BELLATORAggregatePropertyValue aggregateValue = propValues[iValue] as BELLATORAggregatePropertyValue;

                                    // The first value of that property with the column's mode is
                                    // returned.
                                    if (aggregateValue != null && aggregateValue.ModeID == modeId)
                                    {
                                        return aggregateValue;
                                    }
                                }
                            }
                        }
                    }
                    else if (rowCondition.ObjType == typeof(BELLATORAggregateGroupedPropertyValue))
                    {
                        string lookUpPropertiesId;
                        string lookUpQualifierId;
                        string masterPropId;
                        // Grouped aggregate values are matched on aggregate property, group
                        // property, lookup property, qualifier and mode; the qualifier is null
                        // when the condition is absent or unknown.
                        ReadGroupConditions(rowConditions, out lookUpPropertiesId, out lookUpQualifierId, out masterPropId);

                        BELLATORAggregateProperty aggregateProperty =
                            BELLATORModel.AggregatePropertiesObj.GetAggregatePropFromMasterPropertyID(aggregate.AggregateID,
                                                                                                 masterPropId);

                        if (aggregateProperty != null)
                        {
                            string aggGroupPropId =
                                BELLATORModel.AggregateGroupedPropertiesObj.GetAggregateGroupPropID(aggregateProperty.ID,
                                                                                               lookUpPropertiesId);
                            string qualifierId = GetQualifierID(lookUpQualifierId);

                            BELLATORAggregateGroupedPropertyValue groupedValue =
                                BELLATORModel.AggregateGroupedPropertyValuesObj.GetGroupedValueObjectForPropertyMode(
                                    aggGroupPropId, lookUpPropertiesId, qualifierId, modeId);

                            if (groupedValue != null)
                            {
                                return groupedValue;
                            }
                        }
                    }
                }

                return null;
            }

            BELLATORSiteComponent siteComponent = BELLATORModel.SiteComponentsObj.GetSiteComponentByID(colCondition.Value);

            // Site columns: a site property row uses only its first condition, resolved through a
            // master property or directly, then the value with the column's mode.
            if (rowCriteria.ObjType == typeof(BELLATORSiteComponentPropertyValue))
            {
                SearchCondition rowCondition = rowConditions[0] as SearchCondition;
                BELLATORMasterProperty masterProperty =
                    BELLATORModel.MasterComponentPropertiesObj.GetMasterPropertyByID(rowCondition.Value);
                BELLATORSiteComponentProperty siteComponentProperty = null;

                if (masterProperty != null)
                {
                    siteComponentProperty = siteComponent.GetPropertyFromMasterPropID(masterProperty.PropID);
                }
                else
                {
                    object propertyObject = BELLATORModel.GetPropertyObject(typeof(BELLATORSiteComponent), rowCondition.Value,
                                                                       siteComponent.SiteComponentID);
                    if (propertyObject != null)
                        siteComponentProperty = propertyObject as BELLATORSiteComponentProperty;
                }

                if (siteComponentProperty != null)
                {
                    List<IPropertyValue> propValues =
                        BELLATORModel.PropertyValuesObj.GetPropValuesByPropID(siteComponentProperty.ID);

                    if (propValues != null)
                    {
                        for (int iValue = 0; iValue < propValues.Count; iValue++)
                        {
                            BELLATORSiteComponentPropertyValue siteValue = propValues[iValue] as BELLATORSiteComponentPropertyValue;

                            if (siteValue != null && siteValue.ModeID == modeId)
                            {
                                return siteValue;
                            }
                        }
                    }
                }
            }

            // Group property rows resolve the site property from the master property, then the
            // group property, qualifier and mode.
            if (rowCriteria.ObjType == typeof(BELLATORSiteGroupPropertyQualifierValue))
            {
                string lookUpPropertiesId;
                string lookUpQualifierId;
                string masterPropId;
                ReadGroupConditions(rowConditions, out lookUpPropertiesId, out lookUpQualifierId, out masterPropId);

                BELLATORSiteComponentProperty siteComponentProperty =
                    BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromMasterPropertyID(siteComponent.SiteComponentID,
                                                                                            masterPropId);

                if (siteComponentProperty != null)
                {
                    string siteGroupPropId =
                        BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteGroupPropID(siteComponentProperty.ID,
                                                                                    lookUpPropertiesId);
                    string qualifierId = GetQualifierID(lookUpQualifierId);

                    BELLATORSiteGroupPropertyQualifierValue qualifierValue =
                        BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetQualifierValueObjectForPropertyMode(
                            siteGroupPropId, lookUpPropertiesId, qualifierId, modeId);

                    if (qualifierValue != null)
                    {
                        return qualifierValue;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Reads the three group condition values by name; missing ones stay null and a repeated
        /// name keeps its last value.
        /// </summary>
        private static void ReadGroupConditions(ArrayList conditions, out string lookUpPropertiesID,
                                                out string lookUpQualifierID, out string masterPropID)
        {
            lookUpPropertiesID = null;
            lookUpQualifierID = null;
            masterPropID = null;

            for (int iCondition = 0; iCondition < conditions.Count; iCondition++)
            {
                SearchCondition condition = conditions[iCondition] as SearchCondition;

                if (condition.Name == "LookUpPropertiesID")
                    lookUpPropertiesID = condition.Value;
                if (condition.Name == "LookUpQualifierID")
                    lookUpQualifierID = condition.Value;
                if (condition.Name == "MasterPropID")
                    masterPropID = condition.Value;
            }
        }

        /// <summary>
        /// Returns the qualifier ID for a lookup qualifier ID, or null when the input is null,
        /// blank or unknown.
        /// </summary>
        private static string GetQualifierID(string lookUpQualifierID)
        {
            BELLATORLookUpQualifier lookUpQualifier = null;

            if (lookUpQualifierID != null && lookUpQualifierID.Trim() != "")
                lookUpQualifier = BELLATORModel.LookUpQualifiers.getLookUpQualifierForLkupQualifierID(lookUpQualifierID);

            return lookUpQualifier == null ? null : lookUpQualifier.QualifierID;
        }

        /// <summary>
        /// Builds one search item of the criterion's full type name for the view, plus one
        /// condition row per condition copying its name, value and operator, linked through
        /// searchItem.ID.
        /// </summary>
        private static BELLATORUnifiedViewSearchItem AddSearchItem(SearchCriteria searchCriteria, string searchCriteriaID,
                                                              BELLATORUnifiedViewSearchCrtiterias searchItems,
                                                              BELLATORUnifiedViewSearchItemConditions searchItemConditions)
        {
            BELLATORUnifiedViewSearchItem searchItem = new BELLATORUnifiedViewSearchItem();
            searchItem.Type = searchCriteria.ObjType.ToString();
            searchItem.SearchCriteriaID = searchCriteriaID;
            searchItems.Add(searchItem);

            ArrayList conditions = searchCriteria.ArrListSearchCondition;

            for (int iCondition = 0; iCondition < conditions.Count; iCondition++)
            {
                SearchCondition condition = conditions[iCondition] as SearchCondition;

                BELLATORUnifiedViewSearchItemCondition itemCondition = new BELLATORUnifiedViewSearchItemCondition();
                itemCondition.SearchCriteriaID = searchCriteriaID;
                itemCondition.SearchCriteriaItemID = searchItem.ID;
                itemCondition.Name = condition.Name;
                itemCondition.ConditionValue = condition.Value;
                itemCondition.Oper = condition.Operator;
                searchItemConditions.Add(itemCondition);
            }

            return searchItem;
        }

        /// <summary>
        /// Doubles single quotes so the value stays inside a quoted SQL literal: a'b becomes a''b.
        /// Null passes through, and concatenating null adds nothing to the string.
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Drops every binding held by the manager; a manager without a binding manager is left
        /// unchanged.
        /// </summary>
        private void ClearBindings(GridControlManager gridControlManager)
        {
            if (gridControlManager.BindingManager != null)
            {
                gridControlManager.BindingManager.RemoveBinding();
            }
        }

        /// <summary>
        /// Applies a value's colours and underline to a cell. A border thickness of exactly 2 draws
        /// thick top and left borders in the value's border colour; any other thickness gives the
        /// thin default border on all sides.
        /// </summary>
        private void SetColor(IPropertyValue iPropValue, GridStyleInfo gsInfo)
        {
            gsInfo.BackColor = iPropValue.GetBackColor();
            gsInfo.TextColor = iPropValue.GetForeColor();

            Color borderColor = iPropValue.GetBorderColor();
            int borderThickness = iPropValue.GetBorderThickness();

            if (borderThickness == 2)
            {
                GridBorder border = new GridBorder(GridBorderStyle.Solid, borderColor, GridBorderWeight.Thick);
                gsInfo.Borders.Top = border;
                gsInfo.Borders.Left = border;
            }
            else
            {
                gsInfo.Borders.All = new GridBorder(GridBorderStyle.Solid, IOSchemes.GRID_PROPVALUE_LINE_COLOR,
                                                    GridBorderWeight.Thin);
            }

            gsInfo.Font.Underline = iPropValue.GetUnderLine();
        }

        #endregion

        #region Property Value Changes

        /// <summary>
        /// Handles a UOM combo change for one row: each value in the row is converted from its own
        /// unit into the chosen unit, formatted, and the row's display unit is updated.
        /// </summary>
        private void changePropertyValueForUOM(GridControl gridControl, GridControlManager gridControlManager, int iRow, int iCol)
        {
            // The combo's value member is the unit ID; a null value becomes the empty string.
            string newUomId = gridControl.CurrentCell.Renderer.ControlValue == null
                                  ? ""
                                  : gridControl.CurrentCell.Renderer.ControlValue.ToString();

            // Runs to ColCount inclusive and maps columns to headers from DATA_COL_START. Example:
            // ColCount 8 covers headers 0 to 5.
            for (int iDataCol = DATA_COL_START; iDataCol <= gridControl.ColCount; iDataCol++)
            {
                CellHeader colData = gridControlManager.ColHeader[iDataCol - DATA_COL_START] as CellHeader;
                CellHeader rowData = gridControlManager.RowHeader[iRow - DATA_ROW_START] as CellHeader;

                object propObject = GetPropertyValueObject(rowData, colData);

                if (propObject != null)
                {
                    IPropertyValue iPropValue = propObject as IPropertyValue;
                    string uom = iPropValue.GetUOMID();
                    string propertyValue = iPropValue.GetActualPropertyValue();
                    // Conversion starts from the actual value, not the displayed text.
                    propertyValue = iPropValue.GetPropertyValueForUOM(uom, newUomId, propertyValue);

                    string dataTypeID = iPropValue.GetDataType();

                    if (dataTypeID == null || dataTypeID.Trim() == "")
                    {
                        propertyValue = Utilities.FormatNumber(propertyValue, _bellatorApp);
                    }
                    else
                    {
                        // Typed values are rounded to the precision named by their data type
                        // instead of number formatting.
                        BELLATORDataType dataType = BELLATORModel.ChildModel.DataTypes.GetDataTypeObjByID(dataTypeID);
                        propertyValue = RoundToDataTypePrecision(propertyValue, dataType.Name);
                    }

                    gridControl.Model[iRow, iDataCol].Text = propertyValue;
                    SetCellToolTipText(iPropValue, gridControl.Model[iRow, iDataCol], newUomId);

                    // The row's display unit, its name and its recorded unit for Save change only
                    // when at least one value in the row exists.
                    rowData.UIUOMId = newUomId;
                    rowData.UOMDisplayName = BELLATORModel.ChildModel.GetUOMNameFromID(newUomId);
                    ChangedUIUOMDictionary.AddUOM(typeof(GridSavedViewController), rowData.ID, newUomId);
                }
            }
        }

        /// <summary>
        /// Rounds a value to the number of decimals given by an "BELLATORNumber" data type name
        /// </summary>
        private static string RoundToDataTypePrecision(string propertyValue, string dataTypeName)
        {
            // Names not starting with "BELLATORNumber" leave the value unchanged. After the
            // prefix, the text after the first comma is the decimal count. Example:
            // "BELLATORNumber10,2" gives 2 digits.
            if (!dataTypeName.StartsWith("BELLATORNumber"))
                return propertyValue;

            string[] precision = dataTypeName.Remove(0, "BELLATORNumber".Length).Split(new[] { ',' }, 2);

            // Without a comma there is no precision and the value is returned unchanged.
            if (precision.Length <= 1)
                return propertyValue;

            // A precision part that is not an integer makes int.Parse throw here.
            int decimalDigits = int.Parse(precision[1], SymConverter.Culture);

            if (propertyValue == null || propertyValue.Trim() == "")
                return propertyValue;

            // The fraction is found by splitting on '.', independent of the culture's decimal
            // separator.
            string[] valueParts = propertyValue.Split(new[] { '.' }, 2);
            string roundedValue = propertyValue;
            object parsedValue;

            if (valueParts.Length > 1)
            {
                // Exponent forms and fractions already within the precision are returned
                // unchanged. Example: "3.1" with 2 digits stays "3.1".
                if (valueParts[1].ToUpper().IndexOf("E") != -1 || valueParts[1].Length <= decimalDigits)
                    return propertyValue;

                int savedDecimalDigits = SymConverter.Culture.NumberFormat.NumberDecimalDigits;
                // The "N" format without a precision uses NumberDecimalDigits, so it is set to the
                // wanted digits for the formatting and then restored.
                SymConverter.Culture.NumberFormat.NumberDecimalDigits = decimalDigits;

                try
                {
                    if (Valnoria.Utils.Validator.Validator.CanConvertToDouble(roundedValue, out parsedValue))
                    {
                        // Math.Round rounds halves to even by default. Example: 0.125 with 2
                        // digits gives 0.12; "N" also inserts group separators, so 1234.567 gives
                        // "1,234.57" in a culture using commas.
                        roundedValue = Math.Round((double)parsedValue, decimalDigits).ToString("N", SymConverter.Culture);
                    }

                    SymConverter.Culture.NumberFormat.NumberDecimalDigits = savedDecimalDigits;
                }
                catch
                {
                }

                return roundedValue;
            }

            // Values without a fraction are rounded to 0 decimals and shown with "N" formatting.
            // Example: "1234" gives "1,234" in a culture using commas.
            if (Valnoria.Utils.Validator.Validator.CanConvertToDouble(roundedValue, out parsedValue))
            {
                int savedDecimalDigits = SymConverter.Culture.NumberFormat.NumberDecimalDigits;
                SymConverter.Culture.NumberFormat.NumberDecimalDigits = 0;
                roundedValue = Math.Round((double)parsedValue, 0).ToString("N", SymConverter.Culture);
                SymConverter.Culture.NumberFormat.NumberDecimalDigits = savedDecimalDigits;
            }

            return roundedValue;
        }

        /// <summary>
        /// Takes the new text from the cell editor.
        /// </summary>
        private bool changePropertyValue(GridControl gridControl, GridControlManager gridControlManager, int iRow, int iCol)
        {
            return changePropertyValue(gridControl, gridControlManager, iRow, iCol, null);
        }

        /// <summary>
        /// Applies a new cell value to its value object: records a rollback snapshot, converts the
        /// text from the row's display unit, updates override state, bindings and override records,
        /// then sets the value. Returns true in every case.
        /// </summary>
        private bool changePropertyValue(GridControl gridControl, GridControlManager gridControlManager, int iRow, int iCol,
                                         string currentCellValue)
        {
            // A pasted value, when given, replaces the editor text; either one is turned from
            // culture-specific into plain text.
            string cellValue = gridControl.CurrentCell.Renderer.ControlText;

            if (currentCellValue != null)
                cellValue = currentCellValue;

            cellValue = Utilities.ConvertCultureSpecficToPlainString(cellValue, _bellatorApp);

            CellHeader rowData = gridControlManager.RowHeader[iRow - DATA_ROW_START] as CellHeader;
            CellHeader colData = gridControlManager.ColHeader[iCol - DATA_COL_START] as CellHeader;
            string modeId = colData.ModeID;

            // All rollback hashes are cleared first, so only this edit's snapshot is kept.
            RollBackSettingsHash.Clear();
            RollBackQVSettingsHash.Clear();
            _bellatorApp.RollBackPropertyValueGSVCSettingsHash.Clear();
            _bellatorApp.RollBackQualifierValueGSVCSettingsHash.Clear();

            object propObject = GetPropertyValueObject(rowData, colData);

            if (propObject != null)
            {
                IPropertyValue iPropValue = propObject as IPropertyValue;

                // Chosen by type name: names containing "Qualifier" go to ProcessRollBackforQV,
                // all others to ProcessRollBackforPV.
                if (propObject.GetType().Name.Contains("Qualifier"))
                {
                    ProcessRollBackforQV(propObject, iPropValue, false);
                }
                else
                {
                    ProcessRollBackforPV(propObject, iPropValue, false);
                }

                string uom = iPropValue.GetUOMID();
                string measSysId = BELLATORModel.ChildModel.BELLATORProjConfigObj.MeasurementSystemUserInterfaceID;
                // The locale unit of the project's UI measurement system becomes the unit of any
                // override record written below for site properties.
                string localeUomId = BELLATORModel.ChildModel.MeasSysDef.GetLocaleUOM(measSysId, rowData.UOMTypeID);

                string cellUomId;
                // Entered text is in the row's display unit, or in its locale unit when no display
                // unit is set, and is converted into the value's own unit.
                if (rowData.UIUOMId == null)
                {
                    cellUomId = rowData.UOMId;
                }
                else
                {
                    cellUomId = rowData.UIUOMId;
                }

                string newValue = iPropValue.GetPropertyValueForUOM(cellUomId, uom, cellValue);
                SearchCriteria rowCriteria = rowData.SearchCriteriaObj;

                // Only overridable values whose value actually changes are touched; anything else
                // leaves the model unchanged.
                if (iPropValue.SupportsOverride() && iPropValue.GetPropertyValue() != newValue)
                {
                    bool wasOverridden = iPropValue.GetOverrideState();
                    // The value decides its new override state from the new text; comparing before
                    // and after detects a toggle.
                    iPropValue.SetOverrideState(newValue);
                    bool isOverridden = iPropValue.GetOverrideState();

                    // In mode "1" a toggle resets the trusted state and swaps the value's
                    // bindings, picking the method by value type or row type, then stores the
                    // actual value as the override value.
                    if (wasOverridden != isOverridden && modeId == "1")
                    {
                        iPropValue.SetTrustedState("-1");

                        if (iPropValue.GetType() == typeof(BELLATORAggregatePropertyValue))
                        {
                            _bellatorApp.SwapBindings(iPropValue, true);
                            iPropValue.SetOverrideValue(iPropValue.GetActualPropertyValue());
                        }
                        else if (iPropValue.GetType() == typeof(BELLATORAggregateGroupedPropertyValue))
                        {
                            _bellatorApp.SwapGroupPropBindings(iPropValue, true);
                            iPropValue.SetOverrideValue(iPropValue.GetActualPropertyValue());
                        }
                        else
                        {
                            if (rowCriteria.ObjType == typeof(BELLATORSiteComponentPropertyValue))
                                _bellatorApp.SwapBindings(propObject, true);
                            if (rowCriteria.ObjType == typeof(BELLATORSiteGroupPropertyQualifierValue))
                                _bellatorApp.SwapGroupPropBindings(propObject, true);
                            iPropValue.SetOverrideValue(iPropValue.GetActualPropertyValue());
                        }
                    }

                    // In other modes a toggle removes cascaded bindings instead, keyed by owner
                    // type and row and column IDs, or by group property, lookup and qualifier for
                    // site group values.
                    if (wasOverridden != isOverridden && modeId != "1")
                    {
                        if (iPropValue.GetType() == typeof(BELLATORAggregatePropertyValue))
                        {
                            _bellatorApp.RemoveCascadedBindings(propObject, typeof(BELLATORAggregate), rowData.ID, colData.ID, true);
                            iPropValue.SetOverrideValue(iPropValue.GetActualPropertyValue());
                        }
                        else if (iPropValue.GetType() == typeof(BELLATORAggregateGroupedPropertyValue))
                        {
                            _bellatorApp.RemoveCascadedBindings(propObject, typeof(BELLATORAggregate), rowData.ID, colData.ID, true);
                            iPropValue.SetOverrideValue(iPropValue.GetActualPropertyValue());
                        }
                        else
                        {
                            if (rowCriteria.ObjType == typeof(BELLATORSiteComponentPropertyValue))
                                _bellatorApp.RemoveCascadedBindings(propObject, typeof(BELLATORSiteComponent), rowData.ID, colData.ID, true);

                            if (rowCriteria.ObjType == typeof(BELLATORSiteGroupPropertyQualifierValue))
                            {
                                var qualifierValue = propObject as BELLATORSiteGroupPropertyQualifierValue;
                                _bellatorApp.RemoveCascadedBindings(propObject,
                                                               qualifierValue.GroupPropertyID,
                                                               qualifierValue.LookUpPropertiesID,
                                                               qualifierValue.QualifierID,
                                                               true);
                            }

                            iPropValue.SetOverrideValue(iPropValue.GetActualPropertyValue());
                        }
                    }

                    // The new value is set after the binding changes, and the tooltip is refreshed
                    // in the unit the text was entered in.
                    iPropValue.SetPropertyValue(newValue);
                    SetCellToolTipText(iPropValue, gridControl.Model[iRow, iCol], cellUomId);

                    // Site property rows add or remove an override record for the property and
                    // mode; aggregate values use the aggregate as owner type, others the site
                    // component.
                    if (rowCriteria.ObjType == typeof(BELLATORSiteComponentPropertyValue))
                    {
                        Type ownerType = iPropValue.GetType() == typeof(BELLATORAggregatePropertyValue)
                                             ? typeof(BELLATORAggregate)
                                             : typeof(BELLATORSiteComponent);

                        object propertyObject = BELLATORModel.GetPropertyObject(ownerType, rowData.ID, colData.ID);

                        if (propertyObject != null)
                        {
                            IProperty property = propertyObject as IProperty;
                            PopulateOverrides(iPropValue, property.GetID(), colData.ID, modeId, localeUomId);
                        }
                    }

                    // Group property rows add or remove a group override keyed by value ID, for
                    // aggregate or site group values.
                    if (rowCriteria.ObjType == typeof(BELLATORSiteGroupPropertyQualifierValue))
                    {
                        if (iPropValue.GetType() == typeof(BELLATORAggregateGroupedPropertyValue))
                        {
                            var aggGroupvalueObj = propObject as BELLATORAggregateGroupedPropertyValue;
                            if (aggGroupvalueObj != null)
                            {
                                PopulateAggGroupOverrides(aggGroupvalueObj, aggGroupvalueObj.AggregateGroupPropertyID,
                                                          aggGroupvalueObj.QualifierID);
                            }
                        }
                        else
                        {
                            var siteQualValueObj = propObject as BELLATORSiteGroupPropertyQualifierValue;
                            if (siteQualValueObj != null)
                            {
                                PopulateGroupOverrides(siteQualValueObj, siteQualValueObj.GroupPropertyID,
                                                       siteQualValueObj.QualifierID);
                            }
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Clears one cell for the Delete key: same flow as changePropertyValue but with an empty
        /// new value, without a rollback snapshot, and with bindings handled by the column
        /// criterion's type.
        /// </summary>
        private bool cascadeChangesToPropValues(GridControl gridControl, GridControlManager gridControlManager, int iRow, int iCol)
        {
            string newCellValue = "";

            CellHeader rowData = gridControlManager.RowHeader[iRow - DATA_ROW_START] as CellHeader;
            string rowId = rowData.ID;

            CellHeader colData = gridControlManager.ColHeader[iCol - DATA_COL_START] as CellHeader;
            Type objType = colData.SearchCriteriaObj.ObjType;
            string modeId = colData.ModeID;
            string colId = colData.ID;

            object propObject = GetPropertyValueObject(rowData, colData);

            if (propObject != null)
            {
                IPropertyValue iPropValue = propObject as IPropertyValue;
                string uom = iPropValue.GetUOMID();
                string uiUomId = rowData.UIUOMId;
                // The empty text is converted from the row's display unit into the value's unit.
                string newValue = iPropValue.GetPropertyValueForUOM(uiUomId, uom, newCellValue);

                if (iPropValue.SupportsOverride() && iPropValue.GetPropertyValue() != newValue)
                {
                    bool wasOverridden = iPropValue.GetOverrideState();
                    iPropValue.SetOverrideState(newValue);
                    bool isOverridden = iPropValue.GetOverrideState();

                    // On a toggle both mode branches reset the trusted state; mode "1" swaps
                    // bindings, other modes remove cascaded bindings.
                    if (wasOverridden != isOverridden && modeId == "1")
                    {
                        iPropValue.SetTrustedState("-1");
                        _bellatorApp.SwapBindings(propObject, true);
                        iPropValue.SetOverrideValue(iPropValue.GetActualPropertyValue());
                    }

                    if (wasOverridden != isOverridden && modeId != "1")
                    {
                        iPropValue.SetTrustedState("-1");
                        _bellatorApp.RemoveCascadedBindings(propObject, objType, rowId, colId, true);
                        iPropValue.SetOverrideValue(iPropValue.GetActualPropertyValue());
                    }

                    iPropValue.SetPropertyValue(newValue);
                    SetCellToolTipText(iPropValue, gridControl.Model[iRow, iCol], uiUomId);

                    // The property is looked up with the column criterion type as owner; the
                    // override record uses the value's own unit.
                    object propertyObject = BELLATORModel.GetPropertyObject(objType, rowId, colId);

                    if (propertyObject != null)
                    {
                        IProperty property = propertyObject as IProperty;
                        PopulateOverrides(iPropValue, property.GetID(), colId, modeId, uom);
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Default data confidence level for a new override: modes "1" and "2" get "3", any other
        /// mode "1". Example: mode "4" gives "1".
        /// </summary>
        private static string GetDefaultDataConfidenceLevelID(string modeID)
        {
            if (modeID == "1" || modeID == "2")
            {
                return "3";
            }

            return "1";
        }

        /// <summary>
        /// Adds or removes the override record for a property and mode after a value's override
        /// state changed, choosing aggregate, grouped aggregate or site overrides by the value's
        /// type.
        /// </summary>
        private void PopulateOverrides(IPropertyValue iPropValue, string propertyID, string compID, string modeID, string sNewUOM)
        {
            if (iPropValue.GetType() == typeof(BELLATORAggregatePropertyValue))
            {
                BELLATORAggregateOverride existingOverride =
                    BELLATORModel.ChildModel.AggregateOverrides.GetOverrideObjectByAggPropertyAndModeID(propertyID, modeID);

                // An overridden value replaces any existing record for the same property and mode.
                // The existing record's unit is kept, so the unit of the first override stays.
                // Example: existing unit U1 and passed unit U2 give a record in U1.
                if (iPropValue.GetOverrideState())
                {
                    if (existingOverride != null)
                    {
                        sNewUOM = existingOverride.UOM;
                        BELLATORModel.ChildModel.AggregateOverrides.Remove(existingOverride);
                    }

                    BELLATORAggregateOverride aggOverride = new BELLATORAggregateOverride();
                    aggOverride.ModeID = modeID;
                    aggOverride.AggregatePropertyID = propertyID;
                    aggOverride.AggregateID = compID;

                    string uom = iPropValue.GetUOMID();
                    // Pre and post values are the overridden and current actual values, converted
                    // from the value's unit into the record's unit.
                    aggOverride.PreOverrideValue = iPropValue.GetPropertyValueForUOM(uom, sNewUOM, iPropValue.GetActualOverridedValue());
                    aggOverride.PostOverrideValue = iPropValue.GetPropertyValueForUOM(uom, sNewUOM, iPropValue.GetActualPropertyValue());
                    aggOverride.UOM = sNewUOM;

                    string dataConfidenceLevelID = GetDefaultDataConfidenceLevelID(modeID);
                    aggOverride.DataConfidenceLevelID = dataConfidenceLevelID;

                    BELLATORModel.ChildModel.AggregateOverrides.Add(aggOverride);
                    // The value is watched for confidence changes, which
                    // iPropValue_DataConfidenceValueChanged copies into the record.
                    iPropValue.DataConfidenceValueChanged += new EventHandler(iPropValue_DataConfidenceValueChanged);
                    iPropValue.SetDataConfidenceLevelID(dataConfidenceLevelID);
                }
                else if (existingOverride != null)
                {
                    iPropValue.DataConfidenceValueChanged -= new EventHandler(iPropValue_DataConfidenceValueChanged);
                    BELLATORModel.ChildModel.AggregateOverrides.Remove(existingOverride);
                }

                // Override points are refreshed for aggregate values.
                _bellatorApp.UpdateAggregateOverridePoints();
            }
            else if (iPropValue.GetType() == typeof(BELLATORAggregateGroupedPropertyValue))
            {
                BELLATORAggGroupOverride existingOverride =
                    BELLATORModel.ChildModel.GroupAggOverrides.GetOverrideObjectByAggPropertyAndModeID(propertyID, modeID);

                if (iPropValue.GetOverrideState())
                {
                    if (existingOverride != null)
                    {
                        sNewUOM = existingOverride.UOM;
                        BELLATORModel.ChildModel.GroupAggOverrides.Remove(existingOverride);
                    }

                    BELLATORAggGroupOverride aggGroupOverride = new BELLATORAggGroupOverride();
                    aggGroupOverride.ModeID = modeID;
                    aggGroupOverride.AggregatePropertyID = propertyID;
                    aggGroupOverride.AggregateID = compID;

                    string uom = iPropValue.GetUOMID();
                    aggGroupOverride.PreOverrideValue = iPropValue.GetPropertyValueForUOM(uom, sNewUOM, iPropValue.GetActualOverridedValue());
                    aggGroupOverride.PostOverrideValue = iPropValue.GetPropertyValueForUOM(uom, sNewUOM, iPropValue.GetActualPropertyValue());
                    aggGroupOverride.UOM = sNewUOM;

                    string dataConfidenceLevelID = GetDefaultDataConfidenceLevelID(modeID);
                    aggGroupOverride.DataConfidenceLevelID = dataConfidenceLevelID;

                    BELLATORModel.ChildModel.GroupAggOverrides.Add(aggGroupOverride);
                    iPropValue.DataConfidenceValueChanged += new EventHandler(iPropValue_DataConfidenceValueChanged);
                    iPropValue.SetDataConfidenceLevelID(dataConfidenceLevelID);
                }
                else if (existingOverride != null)
                {
                    iPropValue.DataConfidenceValueChanged -= new EventHandler(iPropValue_DataConfidenceValueChanged);
                    BELLATORModel.ChildModel.GroupAggOverrides.Remove(existingOverride);
                }
            }
            else
            {
                BELLATOROverride existingOverride =
                    BELLATORModel.ChildModel.Overrides.GetOverrideObjectByPropertyAndModeID(propertyID, modeID);

                if (iPropValue.GetOverrideState())
                {
                    if (existingOverride != null)
                    {
                        sNewUOM = existingOverride.UOM;
                        BELLATORModel.ChildModel.Overrides.Remove(existingOverride);
                    }

                    BELLATOROverride propOverride = new BELLATOROverride();
                    propOverride.IsTemplateOverride = false;
                    propOverride.ModeID = modeID;
                    propOverride.SiteComponentPropertyID = propertyID;
                    propOverride.SiteComponentID = compID;
                    propOverride.UserID = _bellatorApp.UID;

                    string uom = iPropValue.GetUOMID();
                    propOverride.PreOverrideValue = iPropValue.GetPropertyValueForUOM(uom, sNewUOM, iPropValue.GetActualOverridedValue());
                    propOverride.PostOverrideValue = iPropValue.GetPropertyValueForUOM(uom, sNewUOM, iPropValue.GetActualPropertyValue());
                    propOverride.UOM = sNewUOM;

                    string dataConfidenceLevelID = GetDefaultDataConfidenceLevelID(modeID);
                    propOverride.DataConfidenceLevelID = dataConfidenceLevelID;

                    BELLATORModel.ChildModel.Overrides.Add(propOverride);
                    iPropValue.DataConfidenceValueChanged += new EventHandler(iPropValue_DataConfidenceValueChanged);
                    iPropValue.SetDataConfidenceLevelID(dataConfidenceLevelID);
                }
                else if (existingOverride != null)
                {
                    iPropValue.DataConfidenceValueChanged -= new EventHandler(iPropValue_DataConfidenceValueChanged);
                    BELLATORModel.ChildModel.Overrides.Remove(existingOverride);
                }

                // Override points are refreshed for site values.
                _bellatorApp.UpdateOverridePoints();
            }
        }

        /// <summary>
        /// Adds or removes the grouped aggregate override for one value, keyed by the value ID.
        /// Aggregate property and aggregate IDs come through the group property; values are stored
        /// unconverted in the value's own unit.
        /// </summary>
        private void PopulateAggGroupOverrides(IPropertyValue iPropValue, string aggGroupPropID, string qualifierID)
        {
            BELLATORAggGroupOverride existingOverride =
                BELLATORModel.ChildModel.GroupAggOverrides.GetOverrideObjectByValueID(iPropValue.GetID());

            if (iPropValue.GetOverrideState())
            {
                if (existingOverride != null)
                {
                    BELLATORModel.ChildModel.GroupAggOverrides.Remove(existingOverride);
                }

                BELLATORAggGroupOverride aggGroupOverride = new BELLATORAggGroupOverride();
                string aggregatePropertyId =
                    BELLATORModel.AggregateGroupedPropertiesObj.GetAggregateGroupPropFromID(aggGroupPropID).AggregatePropertyID;
                string aggregateId = BELLATORModel.AggregatePropertiesObj.GetAggregatePropFromID(aggregatePropertyId).AggregateID;
                string modeId = iPropValue.GetModeID();

                aggGroupOverride.ModeID = modeId;
                aggGroupOverride.AggregatePropertyID = aggregatePropertyId;
                aggGroupOverride.AggregateID = aggregateId;
                aggGroupOverride.PreOverrideValue = iPropValue.GetActualOverridedValue();
                aggGroupOverride.PostOverrideValue = iPropValue.GetActualPropertyValue();
                aggGroupOverride.UOM = iPropValue.GetUOMID();
                aggGroupOverride.AggGroupPropertyID = aggGroupPropID;
                aggGroupOverride.AggregatePropertyValueID = iPropValue.GetID();
                aggGroupOverride.QualifierID = qualifierID;

                string dataConfidenceLevelID = GetDefaultDataConfidenceLevelID(modeId);
                aggGroupOverride.DataConfidenceLevelID = dataConfidenceLevelID;

                BELLATORModel.ChildModel.GroupAggOverrides.Add(aggGroupOverride);
                iPropValue.DataConfidenceValueChanged += new EventHandler(iPropValue_DataConfidenceValueChanged);
                iPropValue.SetDataConfidenceLevelID(dataConfidenceLevelID);
                // Group aggregate override points are refreshed in both branches.
                _bellatorApp.UpdataGrpAggOverridePoints();
            }
            else
            {
                if (existingOverride != null)
                {
                    iPropValue.DataConfidenceValueChanged -= new EventHandler(iPropValue_DataConfidenceValueChanged);
                    BELLATORModel.ChildModel.GroupAggOverrides.Remove(existingOverride);
                }

                _bellatorApp.UpdataGrpAggOverridePoints();
            }
        }

        /// <summary>
        /// Adds or removes the site group override for one value, keyed by value ID; the site
        /// property and component IDs come through the group property.
        /// </summary>
        private void PopulateGroupOverrides(IPropertyValue iPropValue, string groupPropID, string qualifierID)
        {
            BELLATORGroupOverride existingOverride =
                BELLATORModel.ChildModel.GroupOverrides.GetOverrideObjectByValueID(iPropValue.GetID());

            if (iPropValue.GetOverrideState())
            {
                if (existingOverride != null)
                {
                    BELLATORModel.ChildModel.GroupOverrides.Remove(existingOverride);
                }

                BELLATORGroupOverride groupOverride = new BELLATORGroupOverride();
                string siteComponentPropId =
                    BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteCompGroupPropFromID(groupPropID).SiteComponentPropID;
                string siteComponentId = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(siteComponentPropId).ComponentID;
                string modeId = iPropValue.GetModeID();

                groupOverride.ModeID = modeId;
                groupOverride.SiteComponentPropertyID = siteComponentPropId;
                groupOverride.SiteComponentID = siteComponentId;
                groupOverride.PreOverrideValue = iPropValue.GetActualOverridedValue();
                groupOverride.PostOverrideValue = iPropValue.GetActualPropertyValue();
                groupOverride.UOM = iPropValue.GetUOMID();
                groupOverride.GroupPropertyID = groupPropID;
                groupOverride.SiteGroupPropertyQualifierValueID = iPropValue.GetID();
                groupOverride.QualifierID = qualifierID;

                string dataConfidenceLevelID = GetDefaultDataConfidenceLevelID(modeId);
                groupOverride.DataConfidenceLevelID = dataConfidenceLevelID;

                BELLATORModel.ChildModel.GroupOverrides.Add(groupOverride);
                iPropValue.DataConfidenceValueChanged += new EventHandler(iPropValue_DataConfidenceValueChanged);
                iPropValue.SetDataConfidenceLevelID(dataConfidenceLevelID);
                _bellatorApp.UpdateGrpOverridePoints();
            }
            else
            {
                if (existingOverride != null)
                {
                    iPropValue.DataConfidenceValueChanged -= new EventHandler(iPropValue_DataConfidenceValueChanged);
                    BELLATORModel.ChildModel.GroupOverrides.Remove(existingOverride);
                }
            }

            _bellatorApp.UpdateGrpOverridePoints();
        }

        /// <summary>
        /// Builds a cell tooltip: the actual value in the display unit, replaced by pre and post
        /// override values for overridden site or group values, plus the historian tag for mode
        /// "1".
        /// </summary>
        private void SetCellToolTipText(IPropertyValue iPropValue, GridStyleInfo gsInfo, string uiUOMID)
        {
            gsInfo.CellTipText = null;

            string uom = iPropValue.GetUOMID();
            string actualValue = iPropValue.GetActualPropertyValue();
            string histTag = null;

            // Converted only when a display unit is set and differs from the value's unit.
            if (uiUOMID != null && uiUOMID.Trim() != "" && uiUOMID != uom)
            {
                actualValue = ConvertUOM(uom, uiUOMID, actualValue, iPropValue.GetDataType());
            }

            string toolTipText = actualValue;
            gsInfo.CellTipText = toolTipText;

            string typeName = iPropValue.GetType().Name;

            // Qualifier values carry their own historian tag ID; site values take it from their
            // site component property.
            if (typeName == "BELLATORSiteGroupPropertyQualifierValue")
            {
                string histTagId = ((BELLATORSiteGroupPropertyQualifierValue)iPropValue).HistTagID;

                histTag = histTagId != null && histTagId != ""
                              ? BELLATORModel.HistDatas.GetHistDataFromHistTagUID(histTagId).HistTag
                              : null;
            }
            else if (typeName == "BELLATORSiteComponentPropertyValue")
            {
                string siteComponentPropId = ((BELLATORSiteComponentPropertyValue)iPropValue).SiteComponentPropertyID;
                BELLATORSiteComponentProperty siteComponentProperty =
                    BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(siteComponentPropId);
                BELLATORHistData histData = BELLATORModel.HistDatas.GetHistDataFromHistTagUID(siteComponentProperty.HistTagID);

                histTag = histData == null ? null : histData.HistTag;
            }

            // For an overridden value the matching override record supplies the pre and post
            // values; with no record the converted value stays.
            if (iPropValue.GetOverrideState())
            {
                BELLATORSiteComponentPropertyValue siteValue = null;
                BELLATORSiteGroupPropertyQualifierValue qualifierValue = null;

                if (typeName == "BELLATORSiteComponentPropertyValue")
                {
                    siteValue = BELLATORModel.PropertyValuesObj.GetPropValueBysiteCompAndModeID(iPropValue.GetPropertyID(),
                                                                                           iPropValue.GetModeID());
                }
                else if (typeName == "BELLATORSiteGroupPropertyQualifierValue")
                {
                    var groupValue = (BELLATORSiteGroupPropertyQualifierValue)iPropValue;

                    if (groupValue.LookUpQualifierID != null && groupValue.LookUpQualifierID != "")
                    {
                        qualifierValue = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetQualifierValueObjectForPropertyMode(
                            groupValue.GroupPropertyID, groupValue.LookUpPropertiesID, groupValue.QualifierID,
                            groupValue.ModeID);
                    }
                    else
                    {
                        qualifierValue = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetGroupQualifierValueFromGroupPropIDandModeID(
                            groupValue.GroupPropertyID, groupValue.ModeID);
                    }
                }

                if (siteValue != null)
                {
                    BELLATOROverride propOverride =
                        BELLATORModel.ChildModel.Overrides.GetOverrideObjectByPropertyAndModeID(siteValue.SiteComponentPropertyID,
                                                                                           siteValue.ModeID);
                    if (propOverride != null)
                    {
                        toolTipText = "Pre-Override Value :" + propOverride.PreOverrideValue +
                                      "\nPost-Override Value :" + propOverride.PostOverrideValue;
                    }
                }
                else if (qualifierValue != null)
                {
                    BELLATORGroupOverride groupOverride =
                        BELLATORModel.ChildModel.GroupOverrides.GetOverrideObjectByValueID(
                            qualifierValue.SiteGroupPropertyQualifierValueID);

                    if (groupOverride != null)
                    {
                        toolTipText = "Pre-Override Value :" + groupOverride.PreOverrideValue +
                                      "\nPost-Override Value :" + groupOverride.PostOverrideValue;
                    }
                }

                // The historian tag is added only in mode "1".
                if (string.IsNullOrEmpty(histTag))
                {
                    gsInfo.CellTipText = toolTipText;
                }
                else if (iPropValue.GetModeID() == "1")
                {
                    gsInfo.CellTipText = string.Concat(toolTipText, "\n",
                                                       HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_HISTTAG"),
                                                       ":", histTag);
                }
                else
                {
                    gsInfo.CellTipText = toolTipText;
                }
            }
            else
            {
                // A value that is not overridden keeps the plain value, with the historian tag
                // added in mode "1".
                if (!string.IsNullOrEmpty(histTag) && iPropValue.GetModeID() == "1")
                {
                    gsInfo.CellTipText = string.Concat(toolTipText, "\n",
                                                       HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_HISTTAG"),
                                                       ":", histTag);
                }
            }
        }

        /// <summary>
        /// Converts a value between two units. An empty or null value gives ""; equal units return
        /// it unchanged; otherwise both units must be non-empty. Example: value "5", old unit null,
        /// new unit U2 gives "".
        /// </summary>
        private string ConvertUOM(string oldUOMValue, string newUOMValue, string propVal, string bellatorDataTypeID)
        {
            string convertedValue = "";

            if (propVal != null && propVal != "")
            {
                if (oldUOMValue == newUOMValue)
                {
                    convertedValue = propVal;
                }
                else if (oldUOMValue != null && oldUOMValue != "" && newUOMValue != null && newUOMValue != "")
                {
                    convertedValue = UOMConversionUtility.ConvertUOM(oldUOMValue, newUOMValue, propVal, bellatorDataTypeID);
                }
            }

            return convertedValue;
        }

        /// <summary>
        /// True only when every bit of flag is set. Example: code 4096 | 16384 = 20480 has 4096 set
        /// but not 8192.
        /// </summary>
        private static bool HasErrorFlag(ErrorCode errorCode, int flag)
        {
            return ((int)errorCode & flag) == flag;
        }

        /// <summary>
        /// Enables and ticks context-menu items from a value's override state and error code, by
        /// item position: 0 is the trend submenu, 1 to 7 match the cases in overrideValue.
        /// </summary>
        private void ProcessMenuItems(IPropertyValue iPropValue, ContextMenu contMenu)
        {
            bool isOverridden = iPropValue.GetOverrideState();
            ErrorCode errorCode = iPropValue.GetErrorCode();

            for (int iItem = 0; iItem < contMenu.MenuItems.Count; iItem++)
            {
                MenuItem menuItem = contMenu.MenuItems[iItem];

                switch (menuItem.Index)
                {
                    case 0:
                        // The trend submenu is enabled for trended qualifier values, and for site
                        // values only when the current user has that property set as a trended
                        // property.
                        if (iPropValue is BELLATORSiteGroupPropertyQualifierValue)
                        {
                            menuItem.Enabled = iPropValue.GetIsTrended();
                        }
                        else if (iPropValue is BELLATORSiteComponentPropertyValue)
                        {
                            BELLATORSiteComponentPropertyValue siteValue = (BELLATORSiteComponentPropertyValue)iPropValue;
                            menuItem.Enabled = BELLATORModel.UserSpecificTrendedProperties.GetUserSpecificTrendedPropertyByUIDAndSCPID(_bellatorApp.UID, siteValue.SiteComponentPropertyID) != null;
                        }
                        else
                        {
                            menuItem.Enabled = false;
                        }
                        break;
                    case 1:
                        menuItem.Enabled = isOverridden;
                        break;
                    // Items 2 to 4 apply to values that are not overridden and are ticked by the
                    // uncertain, trusted and temporarily trusted flags in turn.
                    case 2:
                        menuItem.Enabled = !isOverridden;
                        if (HasErrorFlag(errorCode, ERROR_CODE_UNCERTAIN) && !isOverridden)
                            menuItem.Checked = true;
                        break;
                    case 3:
                        menuItem.Enabled = !isOverridden;
                        if (HasErrorFlag(errorCode, ERROR_CODE_TRUSTED) && !isOverridden)
                            menuItem.Checked = true;
                        break;
                    case 4:
                        menuItem.Enabled = !isOverridden;
                        if (HasErrorFlag(errorCode, ERROR_CODE_TEMP_TRUSTED) && !isOverridden)
                            menuItem.Checked = true;
                        break;
                    // Items 5 to 7 mirror 2 to 4 for overridden values.
                    case 5:
                        menuItem.Enabled = isOverridden;
                        if (HasErrorFlag(errorCode, ERROR_CODE_UNCERTAIN) && isOverridden)
                            menuItem.Checked = true;
                        break;
                    case 6:
                        menuItem.Enabled = isOverridden;
                        if (HasErrorFlag(errorCode, ERROR_CODE_TRUSTED) && isOverridden)
                            menuItem.Checked = true;
                        break;
                    case 7:
                        menuItem.Enabled = isOverridden;
                        if (HasErrorFlag(errorCode, ERROR_CODE_TEMP_TRUSTED) && isOverridden)
                            menuItem.Checked = true;
                        break;
                }
            }
        }

        #endregion

        #region Grid Event Methods

        /// <summary>
        /// After a reconnect every grid is rebound, so cells pick up value objects as they now are
        /// in the model.
        /// </summary>
        private void _bellatorApp_ReconnectCompleted(object sender, EventArgs e)
        {
            IDictionaryEnumerator gridManagers = GridManagerHash.GetEnumerator();

            while (gridManagers.MoveNext())
            {
                GridControl gridControlInstance = (GridControl)gridManagers.Key;
                GridControlManager gridManager = (GridControlManager)gridManagers.Value;
                InitializePropertyValues(gridControlInstance, gridManager);
            }
        }

        /// <summary>
        /// Finds the grid of the manager that raised the event and sets the cell's text colour from
        /// the value.
        /// </summary>
        private void gridManager_ForeColorChanged(object sender, ColorEventArgs e)
        {
            GridControlManager gridManager = sender as GridControlManager;

            IDictionaryEnumerator gridManagers = GridManagerHash.GetEnumerator();

            while (gridManagers.MoveNext())
            {
                GridControlManager tempGridManager = gridManagers.Value as GridControlManager;
                if (tempGridManager == gridManager)
                {
                    GridControl gridControlInstance = gridManagers.Key as GridControl;

                    IPropertyValue iPropValue = e.PropValueObj as IPropertyValue;

                    gridControlInstance.Model[e.Row, e.Col].TextColor = iPropValue.GetForeColor();
                    break;
                }
            }
        }

        /// <summary>
        /// Same as the fore-colour handler for the cell's back colour.
        /// </summary>
        private void gridManager_BackColorChanged(object sender, ColorEventArgs e)
        {
            GridControlManager gridManager = sender as GridControlManager;

            IDictionaryEnumerator gridManagers = GridManagerHash.GetEnumerator();

            while (gridManagers.MoveNext())
            {
                GridControlManager tempGridManager = gridManagers.Value as GridControlManager;
                if (tempGridManager == gridManager)
                {
                    GridControl gridControlInstance = gridManagers.Key as GridControl;

                    IPropertyValue iPropValue = e.PropValueObj as IPropertyValue;

                    gridControlInstance.Model[e.Row, e.Col].BackColor = iPropValue.GetBackColor();
                    break;
                }
            }
        }

        /// <summary>
        /// Confirms the changes of the current cell when its drop down closes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gridControlInstance_CurrentCellCloseDropDown(object sender, PopupClosedEventArgs e)
        {
            // Commits the combo choice when its drop-down closes and repaints the grid.
            GridControl gridControlInstance = sender as GridControl;
            gridControlInstance.CurrentCell.ConfirmChanges();
            gridControlInstance.Refresh();
        }

        /// <summary>
        /// Routes a validated edit: UOM column cells below row 1 change a row's display unit, data
        /// cells change a value. Grids without a manager are ignored.
        /// </summary>
        private void gridControlInstance_CurrentCellValidating(object sender, CancelEventArgs e)
        {
            GridControl gridControlInstance = sender as GridControl;

            int iRow = gridControlInstance.CurrentCell.RowIndex;
            int iCol = gridControlInstance.CurrentCell.ColIndex;

            GridControlManager gridManager = GridManagerHash[gridControlInstance] as GridControlManager;

            if (gridManager == null)
                return;

            if (iRow > UOM_ROW && iCol == UOM_COL)
            {
                changePropertyValueForUOM(gridControlInstance, gridManager, iRow, iCol);
            }

            if (iRow >= DATA_ROW_START && iCol >= DATA_COL_START)
            {
                // changePropertyValue returns true in every case, so the edit is accepted.
                if (!changePropertyValue(gridControlInstance, gridManager, iRow, iCol))
                {
                    gridControlInstance.CurrentCell.ResetCurrentCellWithoutDeactivate();
                    gridControlInstance.CurrentCell.Refresh();
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Marks the hosting form changed through its static flag, unless the row-1 cell of the
        /// edited column shows IOSchemes.UOM_HEADER_NAME.
        /// </summary>
        private void gridControlInstance_CurrentCellAcceptedChanges(object sender, CancelEventArgs e)
        {
            GridControl gridControlInstance = sender as GridControl;

            if (gridControlInstance[UOM_ROW, gridControlInstance.CurrentCell.ColIndex].Text !=
                IOSchemes.UOM_HEADER_NAME)
            {
                if (gridControlInstance.Parent.FindForm().GetType() == typeof(SavedViewForm))
                {
                    SavedViewForm.BPropertyValChanged = true;
                }
                else if (gridControlInstance.Parent.FindForm().GetType() == typeof(UnifiedViewResultForm))
                {
                    UnifiedViewResultForm.BUnifiedResultFormChange = true;
                }
            }
        }

        /// <summary>
        /// Allows editing a data cell only when a value object exists and is editable; header rows
        /// and columns pass through unchanged.
        /// </summary>
        private void gridControlInstance_CurrentCellStartEditing(object sender, CancelEventArgs e)
        {
            GridControl gridControlInstance = sender as GridControl;

            if (GridManagerHash[gridControlInstance] == null)
            {
                e.Cancel = true;
                return;
            }

            int iRow = gridControlInstance.CurrentCell.RowIndex;
            int iCol = gridControlInstance.CurrentCell.ColIndex;

            if (iRow < DATA_ROW_START || iCol < DATA_COL_START)
                return;

            GridControlManager gridManager = GridManagerHash[gridControlInstance] as GridControlManager;
            CellHeader colData = (CellHeader)gridManager.ColHeader[iCol - DATA_COL_START];
            CellHeader rowData = (CellHeader)gridManager.RowHeader[iRow - DATA_ROW_START];
            object propObject = GetPropertyValueObject(rowData, colData);

            if (propObject != null)
            {
                IPropertyValue iPropValue = propObject as IPropertyValue;

                if (!iPropValue.GetEditableState())
                    e.Cancel = true;
            }
            else
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// A left click on row 1 over the name or UOM column sorts the grid by it, rebinds every
        /// cell and hides again the rows HideProperties marked invisible, at their new positions.
        /// </summary>
        private void gridControlInstance_CellClick(object sender, GridCellClickEventArgs e)
        {
            if (e.MouseEventArgs.Button == MouseButtons.Left
                && e.RowIndex == 1
                && (e.ColIndex == 1 || e.ColIndex == 2))
            {
                GridControl gridControlInstance = sender as GridControl;

                gridControlInstance.ResetVolatileData();
                gridControlInstance.BeginUpdate();
                Cursor.Current = Cursors.WaitCursor;
                Cursor.Show();

                if (GridManagerHash[gridControlInstance] != null)
                {
                    GridControlManager gridManager = GridManagerHash[gridControlInstance] as GridControlManager;

                    SortCol(e.ColIndex, gridControlInstance, gridManager);

                    InitializePropertyValues(gridControlInstance, gridManager);

                    var rowsData = gridManager.RowHeader;

                    gridControlInstance.RowHiddenEntries.Clear();

                    for (int iRowsIter = 0; iRowsIter < rowsData.Count; iRowsIter++)
                    {
                        CellHeader rowData = rowsData[iRowsIter] as CellHeader;

                        if (rowData.IsVisible == false)
                        {
                            gridControlInstance.RowHiddenEntries.Add(
                                new GridRowHidden(iRowsIter + DATA_ROW_START));
                        }
                    }
                }

                gridControlInstance.EndUpdate();
                Cursor.Hide();
            }
        }

        /// <summary>
        /// Handled the KeyDown (like delete) event on the grid
        /// </summary>
        /// <param name="sender">The grid in which the the keyDown event Happened</param>
        /// <param name="e">The KeyEventArgs telling  which key was pressed</param>
        private void gridControlInstance_KeyDown(object sender, KeyEventArgs e)
        {
            // Delete outside edit mode clears the selected values, after a confirmation, provided
            // every value in the selection is editable.
            GridControl gridControlInstance = sender as GridControl;
            try
            {
                bool validated = true;
                if (e.KeyCode == Keys.Delete && gridControlInstance.CurrentCell.IsEditing == false)
                {
                    GridRangeInfoList selectedRangelist = new GridRangeInfoList();
                    gridControlInstance.Selections.GetSelectedRanges(out selectedRangelist, true);

                    int selectedRangeStartRow = selectedRangelist.ActiveRange.Top;
                    int selectedRangeEndRow = selectedRangelist.ActiveRange.Bottom;
                    int selectedRangeEndCol = selectedRangelist.ActiveRange.Right;
                    int selectedRangeStartCol = selectedRangelist.ActiveRange.Left;

                    // The selection must start in a data row and end in a data column.
                    if (selectedRangeStartRow < DATA_ROW_START || selectedRangeEndCol < DATA_COL_START)
                        return;

                    GridControlManager gridManager = GridManagerHash[gridControlInstance] as GridControlManager;

                    // allColHeaders holds the row header list and allRowHeaders the column header
                    // list; the loops below index them as rows and columns accordingly.
                    ArrayList allColHeaders = gridManager.RowHeader;
                    ArrayList allRowHeaders = gridManager.ColHeader;

                    if (GridManagerHash[gridControlInstance] == null)
                    {
                        e.Handled = true;
                        return;
                    }

                    // A single non-editable value makes validated false; break leaves only the
                    // inner loop, but the outcome is already fixed.
                    for (int i = selectedRangeStartRow; i <= selectedRangeEndRow; i++)
                    {
                        for (int j = selectedRangeStartCol; j <= selectedRangeEndCol; j++)
                        {
                            CellHeader rowData = (CellHeader)allColHeaders[i - DATA_ROW_START];

                            CellHeader colData = (CellHeader)allRowHeaders[j - DATA_COL_START];

                            object ob = GetPropertyValueObject(rowData, colData);

                            if (ob != null)
                            {
                                IPropertyValue iPropValue = ob as IPropertyValue;

                                if (!iPropValue.GetEditableState())
                                {
                                    validated = false;
                                    e.Handled = true;
                                    break;
                                }
                            }
                        }
                    }

                    if (validated)
                    {
                        DialogResult result = MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_DELETE_VALUE",
                                                                                         "SID_LABEL",
                                                                                         MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        if (result == DialogResult.No)
                        {
                            e.Handled = true;
                        }
                        else
                        {
                            for (int i = selectedRangeStartRow; i <= selectedRangeEndRow; i++)
                            {
                                for (int j = selectedRangeStartCol; j <= selectedRangeEndCol; j++)
                                {
                                    // Each cell is cleared through cascadeChangesToPropValues; any
                                    // exception in this handler is logged at INFO level and the
                                    // key is otherwise left alone.
                                    cascadeChangesToPropValues(gridControlInstance, gridManager, i, j);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageLogger.Logger.LogMessage(typeof(IOScreenUtilities), ex.Message, MessageLogger.Logger.Level.INFO);
            }
        }

        /// <summary>
        /// Handled RowsMoving event in the grid
        /// </summary>
        /// <param name="sender">The grid in which the rows are Moving</param>
        /// <param name="e">The GridRangeMovingEventArgs with the moving information</param>
        private void gridControlInstance_RowsMoving(object sender, GridRangeMovingEventArgs e)
        {
            // Rejects moves to or from header rows, records the move for layout persistence, and
            // reorders RowHeader the way the grid will move its rows.
            GridControl gridControlInstance = sender as GridControl;

            if (e.Target < DATA_ROW_START || e.From < DATA_ROW_START)
            {
                e.Cancel = true;
                return;
            }

            // The three lists keep the from row, count and target of each move in step, so a saved
            // layout can replay moves in order.
            _gridPersistance._arrGridRowMove[0].Add(e.From);
            _gridPersistance._arrGridRowMove[1].Add(e.Count);
            _gridPersistance._arrGridRowMove[2].Add(e.Target);

            if (GridManagerHash[gridControlInstance] != null)
            {
                GridControlManager gridManager = GridManagerHash[gridControlInstance] as GridControlManager;

                int from = e.From;
                int to = e.Target;
                int range = e.Count;

                var rowsData = gridManager.RowHeader;

                int startKey = DATA_ROW_START;
                int loopFrom = -1;
                int loopTo = -1;

                // Moving up takes the last moved header and inserts it at the target, count times;
                // moving down takes the first and inserts it at target + count - 1. Example:
                // headers a to f on rows 3 to 8, moving 2 rows from 3 to 6 gives c, d, e, a, b, f.
                if (from > to)
                {
                    loopFrom = from + (range - 1);
                    loopTo = to;
                }
                else
                {
                    loopFrom = from;
                    loopTo = to + range - 1;
                }

                for (int iRow = 0; iRow < range; iRow++)
                {
                    CellHeader earlierRowInfo = (CellHeader)rowsData[loopFrom - startKey];

                    rowsData.RemoveAt(loopFrom - startKey);
                    rowsData.Insert(loopTo - startKey, earlierRowInfo);
                }
            }
        }

        /// <summary>
        /// Handled RowsMoved event in the grid
        /// </summary>
        /// <param name="sender">The grid in which the rows are Moved</param>
        /// <param name="e">The GridRangeMovedEventArgs with the moved information</param>
        private void gridControlInstance_RowsMoved(object sender, GridRangeMovedEventArgs e)
        {
            // After rows moved, every cell is rebound to its new header and the sort arrow is
            // removed, since the rows are no longer in sorted order.
            GridControl gridControlInstance = sender as GridControl;

            if (GridManagerHash[gridControlInstance] != null)
            {
                GridControlManager gridManager = GridManagerHash[gridControlInstance] as GridControlManager;

                InitializePropertyValues(gridControlInstance, gridManager);

                if (gridControlInstance.CurrentCell.IsEditing)
                    gridControlInstance.CurrentCell.EndEdit();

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
        /// Mirrors a column move in ColHeader with the same reorder as RowsMoving, then records the
        /// move; the record is kept even for a grid without a manager.
        /// </summary>
        private void gridControlInstance_ColsMoving(object sender, GridRangeMovingEventArgs e)
        {
            GridControl gridControlInstance = sender as GridControl;

            if (GridManagerHash[gridControlInstance] != null)
            {
                GridControlManager gridManager = GridManagerHash[gridControlInstance] as GridControlManager;

                int from = e.From;
                int to = e.Target;
                int range = e.Count;

                var colsData = gridManager.ColHeader;

                int startKey = DATA_COL_START;
                int loopFrom = -1;
                int loopTo = -1;

                if (from > to)
                {
                    loopFrom = from + (range - 1);
                    loopTo = to;
                }
                else
                {
                    loopFrom = from;
                    loopTo = to + range - 1;
                }

                for (int iCol = 0; iCol < range; iCol++)
                {
                    CellHeader earlierColInfo = (CellHeader)colsData[loopFrom - startKey];

                    colsData.RemoveAt(loopFrom - startKey);
                    colsData.Insert(loopTo - startKey, earlierColInfo);
                }
            }

            _gridPersistance._arrGridColMove[0].Add(e.From);
            _gridPersistance._arrGridColMove[1].Add(e.Count);
            _gridPersistance._arrGridColMove[2].Add(e.Target);
        }

        /// <summary>
        /// Draws the manager's HeaderText on each paint over the header area, with the
        /// column-header font and text colour, starting at the scroll positions of row 0 and column
        /// 0.
        /// </summary>
        private void gridControlInstance_Paint(object sender, PaintEventArgs e)
        {
            GridControl gridControlInstance = sender as GridControl;

            if (GridManagerHash[gridControlInstance] != null)
            {
                GridControlManager gridManager = GridManagerHash[gridControlInstance] as GridControlManager;
                GridStyleInfo gridStyleInfo = gridControlInstance.BaseStylesMap["Column Header"].StyleInfo;
                int x = gridControlInstance.RowIndexToVScrollPixelPos(HEADER_ROW);
                int y = gridControlInstance.ColIndexToHScrollPixelPos(PROPERTIES_COL-1);
                int height = gridControlInstance.RowHeights[HEADER_ROW];

                System.Drawing.StringFormat stringFormat = new StringFormat();
                stringFormat.Alignment = StringAlignment.Near;
                stringFormat.LineAlignment = StringAlignment.Center;

                Graphics graphics = e.Graphics;
                int width = gridControlInstance.Width;
                graphics.DrawString(gridManager.HeaderText,
                                     gridStyleInfo.GdipFont,
                                     new SolidBrush(gridStyleInfo.TextColor),
                                     new System.Drawing.RectangleF(x, y,width,height),
                                     stringFormat);
            }
        }

        /// <summary>
        /// Extends a header-row selection over hidden mode columns so a whole component block is
        /// selected, and enables the block move buttons only when the selection spans from the
        /// first to the last visible mode.
        /// </summary>
        private void gridControlInstance_SelectionChanged(object sender, GridSelectionChangedEventArgs e)
        {
            GridControl gridControlInstance = sender as GridControl;

            if (e.Range.Top == HEADER_ROW && e.Range.Left >= DATA_COL_START)
            {
                // Only selections made by moving the current cell are handled; other reasons leave
                // the buttons as they are.
                if (e.Reason != GridSelectionReason.CurrentCellChanged)
                    return;

                int iModeCounter = 0;

                ArrayList selectedModes = new ArrayList();

                foreach (BELLATORMode bellatorMode in BELLATORModel.ProjectModes)
                {
                    if (bellatorMode.ViewSelection == true)
                    {
                        iModeCounter++;
                        selectedModes.Add(bellatorMode);
                    }
                }

                string firstSelectedModeId = null;
                string lastSelectedModeId = null;

                if (selectedModes.Count > 0)
                {
                    var selectedFirstMode = selectedModes[0] as BELLATORMode;
                    var selectedLastMode = selectedModes[selectedModes.Count - 1] as BELLATORMode;

                    firstSelectedModeId = selectedFirstMode.ModeId;

                    lastSelectedModeId = selectedLastMode.ModeId;
                }

                if (GridManagerHash[gridControlInstance] != null)
                {
                    var gridManager = GridManagerHash[gridControlInstance] as GridControlManager;
                    var colHeaders = gridManager.ColHeader;

                    var firstColHeader = (CellHeader)colHeaders[(e.Range.Left - DATA_COL_START)];
                    var lastColHeader = (CellHeader)colHeaders[(e.Range.Right - DATA_COL_START)];

                    // A match means the selection starts on the first visible mode and ends on the
                    // last visible mode of a block.
                    if (firstColHeader.ModeID == firstSelectedModeId && lastColHeader.ModeID == lastSelectedModeId)
                    {
                        var firstMode = BELLATORModel.ProjectModes[0];
                        var lastMode = BELLATORModel.ProjectModes[BELLATORModel.ProjectModes.Count - 1];

                        // Offsets are the numeric distance between the first project mode and the
                        // first visible one, and between the last visible and the last project
                        // mode. Example: modes 1, 2, 3 with 2 and 3 visible give a left offset of
                        // 1, so a selection starting at column 4 widens to column 3.
                        var leftOffSet = int.Parse(firstSelectedModeId, SymConverter.Culture) - int.Parse(firstMode.ModeId, SymConverter.Culture);
                        var rightOffSet = int.Parse(lastMode.ModeId, SymConverter.Culture) - int.Parse(lastSelectedModeId, SymConverter.Culture);

                        var leftRange = e.Range.Left - leftOffSet;
                        var rightRange = e.Range.Right + rightOffSet;

                        // The new selection covers all rows from the header down, so the move
                        // buttons act on the whole block.
                        gridControlInstance.Selections.ChangeSelection(gridControlInstance.Selections.Ranges.ActiveRange, GridRangeInfo.Cells(HEADER_ROW, leftRange, gridControlInstance.RowCount, rightRange),false);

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

        /// <summary>
        /// Copies a value's new data confidence level into its override record, chosen by value
        /// type, tells the overrides window, and refreshes override points.
        /// </summary>
        private void iPropValue_DataConfidenceValueChanged(object sender, EventArgs e)
        {
            IPropertyValue iPropValue = sender as IPropertyValue;

            string modeId = iPropValue.GetModeID();
            string propertyId = iPropValue.GetPropertyID();

            if (iPropValue.GetType() == typeof(BELLATORAggregatePropertyValue))
            {
                BELLATORAggregateOverride aggOverrideObj =
                    BELLATORModel.ChildModel.AggregateOverrides.GetOverrideObjectByAggPropertyAndModeID(propertyId,
                                                                                                   modeId);

                if (aggOverrideObj != null)
                {
                    aggOverrideObj.DataConfidenceLevelID = iPropValue.GetDataConfidenceLevelID();
                    _bellatorApp.OverridesWindow.SetDataConfidanceLevel(aggOverrideObj.ID);
                }
                _bellatorApp.UpdateAggregateOverridePoints();

            }
            else if (iPropValue.GetType() == typeof(BELLATORAggregateGroupedPropertyValue))
            {
                BELLATORAggGroupOverride aggOverrideObj =
                    BELLATORModel.ChildModel.GroupAggOverrides.GetOverrideObjectByAggPropertyAndModeID(propertyId,
                                                                                                  modeId);

                if (aggOverrideObj != null)
                {
                    aggOverrideObj.DataConfidenceLevelID = iPropValue.GetDataConfidenceLevelID();
                    _bellatorApp.OverridesWindow.SetDataConfidanceLevel(aggOverrideObj.ID);
                }
                _bellatorApp.UpdataGrpAggOverridePoints();
            }
            //for Group Property
            else if (iPropValue.GetType() == typeof(BELLATORSiteGroupPropertyQualifierValue))
            {
                BELLATORGroupOverride overrideObj =
                    BELLATORModel.ChildModel.GroupOverrides.GetOverrideObjectByValueID(iPropValue.GetID());

                if (overrideObj != null)
                {
                    overrideObj.DataConfidenceLevelID = iPropValue.GetDataConfidenceLevelID();
                    _bellatorApp.OverridesWindow.SetDataConfidanceLevel(overrideObj.ID);
                }
                _bellatorApp.UpdateGrpOverridePoints();

            }
            else
            {
                BELLATOROverride overrideObj =
                    BELLATORModel.ChildModel.Overrides.GetOverrideObjectByPropertyAndModeID(propertyId, modeId);

                if (overrideObj != null)
                {
                    overrideObj.DataConfidenceLevelID = iPropValue.GetDataConfidenceLevelID();
                    _bellatorApp.OverridesWindow.SetDataConfidanceLevel(overrideObj.ID);
                }
                _bellatorApp.UpdateOverridePoints();
            }
        }

        #region Context Menu Event Handler Methods

        /// <summary>
        /// Opens the trended-components dialog for the grid under the context menu, passing the
        /// grid's column and row headers and its header text.
        /// </summary>
        private void trendValue(object sender, EventArgs e)
        {
            MenuItem mnuItem = sender as MenuItem;
            var gridControlInstance = mnuItem.Parent.GetContextMenu().SourceControl as GridControl;

            if (GridManagerHash[gridControlInstance] == null)
                return;

            var gridManager = GridManagerHash[gridControlInstance] as GridControlManager;
            var colItems = gridManager.ColHeader;
            var rowItems = gridManager.RowHeader;
            trendForm.Text = "Trended Components Window :";
            // The static flag is set before the dialog opens and is shared by all instances.
            CalledFromTrendedWindow = true;
            trendForm.BindTree(colItems, rowItems, gridManager.HeaderText, true);

            trendForm.ShowDialog();
        }

        /// <summary>
        /// Opens the recorded-components dialog for the grid, with the flag cleared.
        /// </summary>
        private void recordValue(object sender, EventArgs e)
        {
            MenuItem mnuItem = sender as MenuItem;
            var gridControlInstance = mnuItem.Parent.GetContextMenu().SourceControl as GridControl;

            if (GridManagerHash[gridControlInstance] == null)
                return;

            var gridManager = GridManagerHash[gridControlInstance] as GridControlManager;
            var colItems = gridManager.ColHeader;
            var rowItems = gridManager.RowHeader;
            recordForm.Text = "Recorded Components Window :";
            CalledFromTrendedWindow = false;
            recordForm.BindTree(colItems, rowItems, gridManager.HeaderText, false);

            recordForm.ShowDialog();
        }

        /// <summary>
        /// Rebuilds the context menu on every open from the grid's current cell, not the clicked
        /// cell.
        /// </summary>
        private void contMenu_Popup(object sender, EventArgs e)
        {
            ContextMenu gridContextMenu = sender as ContextMenu;
            gridContextMenu.MenuItems.Clear();

            var gridControlInstance = gridContextMenu.SourceControl as GridControl;

            if (gridControlInstance == null)
                return;

            int iRow = gridControlInstance.CurrentCell.RowIndex;
            int iCol = gridControlInstance.CurrentCell.ColIndex;

            CellHeader columnData = new CellHeader();
            CellHeader rowData = new CellHeader();

            if (GridManagerHash[gridControlInstance] == null)
                return;

            GridControlManager gridManager = GridManagerHash[gridControlInstance] as GridControlManager;

            // The component-name row right of the UOM column offers the record and trend dialogs.
            if (iRow == COMPONENT_ROW && iCol > PROPERTIES_COL && iCol > UOM_COL)
            {
                var menuItemRecordPropValue = new MenuItem(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_RECORDE_PROP_VALUE"), recordValue);
                gridContextMenu.MenuItems.Add(menuItemRecordPropValue);
                var menuItemTrendPropValue = new MenuItem(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_TREND_PROP_VALUE"), trendValue);
                gridContextMenu.MenuItems.Add(menuItemTrendPropValue);
            }

            // Data cells with a value get a trend submenu with one entry per trend scheme key;
            // editable values also get seven override and trust items.
            if (iRow >= DATA_ROW_START && iCol >= DATA_COL_START)
            {
                rowData = (CellHeader)gridManager.RowHeader[(iRow - DATA_ROW_START)];
                columnData = (CellHeader)gridManager.ColHeader[(iCol - DATA_COL_START)];

                object propObject = GetPropertyValueObject(rowData, columnData);

                if (propObject != null)
                {
                    IPropertyValue iPropValue = propObject as IPropertyValue;

                    var menuItem = new MenuItem(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_VIEW_TREND"));

                    foreach (string styleKey in UserControlTrendOptions.HtSchemes.Keys)
                    {
                        var menuItemTrends = new MenuItem(styleKey, viewTrend);
                        menuItem.MenuItems.Add(menuItemTrends);
                    }

                    // Index is the item's position in the menu; ProcessMenuItems and overrideValue
                    // switch on it, so positions must stay aligned with their cases.
                    menuItem.Index = 0;
                    gridContextMenu.MenuItems.Add(menuItem);

                    // Non-editable values keep only the trend submenu.
                    if (iPropValue.GetEditableState() == false)
                    {
                        ProcessMenuItems(iPropValue, gridContextMenu);
                    }
                    else
                    {
                        var menuItemOverrideOff =
                            new MenuItem(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_OVERRIDE_VAL_OFF"),
                                         overrideValue);
                        menuItemOverrideOff.Index = 1;
                        gridContextMenu.MenuItems.Add(menuItemOverrideOff);

                        var menuItemUncertainPVChange =
                            new MenuItem(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_UNCERTAIN_INPUT"),
                                         overrideValue);
                        menuItemUncertainPVChange.Index = 2;
                        gridContextMenu.MenuItems.Add(menuItemUncertainPVChange);

                        var menuItemTrustedPVChange =
                            new MenuItem(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_TRUSTED_INPUT"),
                                         overrideValue);
                        menuItemTrustedPVChange.Index = 3;
                        gridContextMenu.MenuItems.Add(menuItemTrustedPVChange);

                        var menuItemTempTrustedPVChange =
                            new MenuItem(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_TEMP_TRUSTER_INPUT"),
                                         overrideValue);
                        menuItemTempTrustedPVChange.Index = 4;
                        gridContextMenu.MenuItems.Add(menuItemTempTrustedPVChange);

                        var menuItemUncertainPVOV =
                            new MenuItem(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_UNCERTAIN_OVERRIDE"),
                                         overrideValue);
                        menuItemUncertainPVOV.Index = 5;
                        gridContextMenu.MenuItems.Add(menuItemUncertainPVOV);

                        var menuItemTrustedPVOV =
                            new MenuItem(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_TRUSTED_OVERRIDE"),
                                         overrideValue);
                        menuItemTrustedPVOV.Index = 6;
                        gridContextMenu.MenuItems.Add(menuItemTrustedPVOV);

                        var menuItemTempTrustedPVOV =
                            new MenuItem(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_TEMP_TRUSTER_OVERRIDE"),
                                         overrideValue);
                        menuItemTempTrustedPVOV.Index = 6;
                        gridContextMenu.MenuItems.Add(menuItemTempTrustedPVOV);

                        ProcessMenuItems(iPropValue, gridContextMenu);
                    }
                }
            }
        }

        /// <summary>
        /// Shows a trend for the value under the current cell, using the clicked submenu item's
        /// text as the trend scheme key.
        /// </summary>
        public void viewTrend(object sender, EventArgs e)
        {
            MenuItem mnuItem = sender as MenuItem;
            string mnuItemText = mnuItem.Text;
            ContextMenu contextMenu = mnuItem.GetContextMenu();
            var gridControlInstance = contextMenu.SourceControl as GridControl;

            if (GridManagerHash[gridControlInstance] == null)
                return;

            int iRow = gridControlInstance.CurrentCell.RowIndex;
            int iCol = gridControlInstance.CurrentCell.ColIndex;

            CellHeader rowData = new CellHeader();
            CellHeader colData = new CellHeader();

            GridControlManager gridManager = GridManagerHash[gridControlInstance] as GridControlManager;

            rowData = (CellHeader)gridManager.RowHeader[(iRow - DATA_ROW_START)];
            colData = (CellHeader)gridManager.ColHeader[(iCol - DATA_COL_START)];

            object propObject = GetPropertyValueObject(rowData, colData);

            if (propObject != null)
            {
                IPropertyValue iPropValue = propObject as IPropertyValue;

                // Qualifier values are trended directly; site values through their site component
                // property with the column's mode; other value types show nothing.
                if (iPropValue is BELLATORSiteGroupPropertyQualifierValue)
                    _bellatorApp.LRRUIManagerObj.ShowTrend(mnuItemText, iPropValue, rowData.UIUOMId);
                else if (iPropValue is BELLATORSiteComponentPropertyValue)
                {
                    BELLATORSiteComponentPropertyValue siteCompPropVal = (BELLATORSiteComponentPropertyValue)iPropValue;
                    string sitePropId = siteCompPropVal.SiteComponentPropertyID;

                    BELLATORSiteComponentProperty siteComponentProperty =
                        BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(sitePropId);

                    if (siteComponentProperty != null)
                    {
                        _bellatorApp.LRRUIManagerObj.ShowTrend(mnuItemText, (IProperty)siteComponentProperty, colData.ModeID, rowData.UIUOMId);
                    }
                }
            }
        }

        /// <summary>
        /// Applies an override or trust menu choice to the value under the current cell, then
        /// updates the menu states and cell colours.
        /// </summary>
        public void overrideValue(object sender, EventArgs e)
        {
            MenuItem mnuItem = sender as MenuItem;
            ContextMenu contextMenu = mnuItem.GetContextMenu();
            var gridControlInstance = contextMenu.SourceControl as GridControl;

            if (GridManagerHash[gridControlInstance] == null)
                return;

            int iRow = gridControlInstance.CurrentCell.RowIndex;
            int iCol = gridControlInstance.CurrentCell.ColIndex;

            CellHeader colData = new CellHeader();
            CellHeader rowData = new CellHeader();

            GridControlManager gridManager = GridManagerHash[gridControlInstance] as GridControlManager;
            rowData = (CellHeader)gridManager.RowHeader[(iRow - DATA_ROW_START)];
            colData = (CellHeader)gridManager.ColHeader[(iCol - DATA_COL_START)];

            object propObject = GetPropertyValueObject(rowData, colData);

            if (propObject != null)
            {
                //Overrideing logic, checking for override state and accordingly changing the bindings.
                IPropertyValue iPropValue = propObject as IPropertyValue;
                // Case 1 turns the override off: bindings are swapped back and the pre-override
                // value restored in every mode, and outside mode "1" cascaded bindings are removed
                // too.
                switch (mnuItem.Index)
                {
                    case 1:
                        iPropValue.SetOverrideState(false);
                        SearchCriteria srCriteria = rowData.SearchCriteriaObj;

                        if (colData.ModeID == "1")
                        {
                            _bellatorApp.SwapBindings(propObject, false);
                            iPropValue.SetPropertyValue(iPropValue.GetActualOverridedValue());
                        }
                        else
                        {
                            if (colData.ModeID == "2")
                            {
                                _bellatorApp.SwapBindings(propObject, false);
                                iPropValue.SetPropertyValue(iPropValue.GetActualOverridedValue());
                            }
                            else
                            {
                                _bellatorApp.SwapBindings(propObject, false);
                                iPropValue.SetPropertyValue(iPropValue.GetActualOverridedValue());
                            }

                            if (srCriteria.ObjType == typeof(BELLATORSiteComponentPropertyValue))
                                _bellatorApp.RemoveCascadedBindings(propObject, typeof(BELLATORSiteComponent), rowData.ID, colData.ID, false);
                            if (srCriteria.ObjType == typeof(BELLATORSiteGroupPropertyQualifierValue))
                            {
                                if (propObject.GetType() == typeof(BELLATORAggregateGroupedPropertyValue))
                                {
                                    var aggGroupvalueObj = propObject as BELLATORAggregateGroupedPropertyValue;
                                    _bellatorApp.RemoveCascadedBindings(aggGroupvalueObj,
                                                                   aggGroupvalueObj.AggregateGroupPropertyID,
                                                                   aggGroupvalueObj.LookUpPropertiesID,
                                                                   aggGroupvalueObj.QualifierID,
                                                                   false);
                                }
                                else
                                {
                                    var siteQualValueObj = propObject as BELLATORSiteGroupPropertyQualifierValue;
                                    _bellatorApp.RemoveCascadedBindings(propObject,
                                                                   siteQualValueObj.GroupPropertyID,
                                                                   siteQualValueObj.LookUpPropertiesID,
                                                                   siteQualValueObj.QualifierID,
                                                                   false);
                                }
                            }
                        }

                        // With the override off, PopulateOverrides and the group variants remove
                        // the matching record, and the hosting form is marked changed.
                        SetCellToolTipText(iPropValue, gridControlInstance.Model[iRow, iCol], rowData.UIUOMId);

                        if (srCriteria.ObjType == typeof(BELLATORSiteComponentPropertyValue))
                        {
                            object ob = BELLATORModel.GetPropertyObject(typeof(BELLATORSiteComponent), rowData.ID, colData.ID);

                            if (ob != null)
                            {
                                IProperty itsProp = ob as IProperty;

                                string compPropId = itsProp.GetID();

                                PopulateOverrides(iPropValue, compPropId, colData.ID, colData.ModeID, rowData.UOMId);
                            }
                        }
                        else
                        {
                            if (propObject.GetType() == typeof(BELLATORAggregateGroupedPropertyValue))
                            {
                                var aggGroupvalueObj = propObject as BELLATORAggregateGroupedPropertyValue;
                                if (aggGroupvalueObj != null)
                                {
                                    string aggGroupPropId = aggGroupvalueObj.AggregateGroupPropertyID;
                                    PopulateAggGroupOverrides(iPropValue, aggGroupPropId, aggGroupvalueObj.QualifierID);
                                }
                            }
                            else
                            {
                                var siteQualValueObj = propObject as BELLATORSiteGroupPropertyQualifierValue;
                                if (siteQualValueObj != null)
                                {
                                    string groupPropId = siteQualValueObj.GroupPropertyID;
                                    PopulateGroupOverrides(iPropValue, groupPropId, siteQualValueObj.QualifierID);
                                }
                            }
                        }
                        if (gridControlInstance.Parent.FindForm()
                            .GetType() == typeof(SavedViewForm))
                        {
                            SavedViewForm.BPropertyValChanged = true;
                        }
                        else if (gridControlInstance.Parent.FindForm().GetType() == typeof(UnifiedViewResultForm))
                        {
                            UnifiedViewResultForm.BUnifiedResultFormChange = true;
                        }
                        break;
                    // Cases 2 to 4 set the trusted state to "0", "1" and "2" in turn.
                    case 2:
                        iPropValue.SetTrustedState("0");
                        break;
                    case 3:
                        iPropValue.SetTrustedState("1");
                        break;
                    case 4:
                        iPropValue.SetTrustedState("2");
                        break;
                    // Cases 5 to 7 set data confidence levels "3", "1" and "2" and reset the
                    // trusted state to "-1".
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

                ProcessMenuItems(iPropValue, contextMenu);

                SetColor(iPropValue, gridControlInstance.Model[iRow, iCol]);
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Runs when a bound value changes: finds the cell from the bound style, then redisplays
        /// the value in the row's display unit with number formatting, tooltip and colours.
        /// </summary>
        private void bindingManager_BindingCalled(object source, object target)
        {
            // find out the grid control and the cell range to be updated

            // update the UI
            GridStyleInfo gsInfo = target as GridStyleInfo;
            var gridControlInstance = gsInfo.GetActiveGridView() as GridControl;
            int row = gsInfo.CellIdentity.RowIndex;
            int col = gsInfo.CellIdentity.ColIndex;

            if (GridManagerHash[gridControlInstance] != null)
            {
                GridControlManager gridManager = GridManagerHash[gridControlInstance] as GridControlManager;


                CellHeader rowData = (CellHeader)gridManager.RowHeader[(row - DATA_ROW_START)];
                CellHeader colData = (CellHeader)gridManager.ColHeader[(col - DATA_COL_START)];

                string rowUomId = rowData.UIUOMId;

                object obj = GetPropertyValueObject(rowData, colData);

                if (obj != null)
                {
                    IPropertyValue iPropValue = obj as IPropertyValue;

                    string uom = iPropValue.GetUOMID();

                    string sPropVal = iPropValue.GetPropertyValue();

                    if (rowUomId != null && rowUomId.Trim() != "" && rowUomId != uom)
                    {
                        sPropVal = iPropValue.GetPropertyValueForUOM(uom, rowUomId, sPropVal);
                    }

                    string dataTypeID = iPropValue.GetDataType();

                    if (dataTypeID == null || dataTypeID.Trim() == "")
                    {
                        sPropVal = Utilities.FormatNumber(sPropVal, _bellatorApp);
                    }

                    gsInfo.Text = sPropVal;
                    SetCellToolTipText(iPropValue, gsInfo, rowUomId);


                    SetColor(iPropValue, gridControlInstance.Model[row, col]);
                }
            }
        }

        /// <summary>
        /// Pastes tab-separated clipboard text into the selected ranges, writing only editable
        /// values in visible modes, and passes each pasted text through changePropertyValue.
        /// </summary>
        private void Model_ClipboardPaste(object sender, GridCutPasteEventArgs e)
        {
            GridModel gridModel = sender as GridModel;

            // commit current cell value
            gridModel.CurrentCellInfo.GridView.CurrentCell.EndEdit();
            var gridControlInstance = gridModel.CurrentCellInfo.GridView as GridControl;

            if (GridManagerHash[gridControlInstance] == null)
            {
                return;
            }

            GridControlManager gridManager = GridManagerHash[gridControlInstance] as GridControlManager;

            IDataObject dataObject = Clipboard.GetDataObject();

            if (dataObject.GetDataPresent(typeof(string)))
            {
                string dataText = (string)dataObject.GetData(typeof(string));

                // Clipboard rows are split on CRLF and columns on tabs; range cells are filled row
                // by row, left to right.
                string[] gridRows = dataText.Split(new[] { "\r\n" }, StringSplitOptions.None);

                GridRangeInfoList result;
                if (gridControlInstance.Selections.GetSelectedRanges(out result, true))
                {
                    foreach (GridRangeInfo range in result)
                    {
                        int pasteRowIndex = 0;
                        for (int rangeRow = range.Top; rangeRow <= range.Bottom; rangeRow++)
                        {
                            if (pasteRowIndex < gridRows.Length)
                            {
                                string row = gridRows[pasteRowIndex++];

                                int pasteColIndex = 0;
                                string[] pasteColumns = row.Split(new[] { '\t' });

                                for (int rangeCol = range.Left; rangeCol <= range.Right; rangeCol++)
                                {
                                    if (pasteColIndex < pasteColumns.Length)
                                    {
                                        string cellVal = pasteColumns[pasteColIndex++];

                                        // Header cells consume a pasted field without writing it.
                                        if (rangeRow < DATA_ROW_START || rangeCol < DATA_COL_START)
                                        {
                                            continue;
                                        }

                                        CellHeader colData = (CellHeader)gridManager.ColHeader[(rangeCol - DATA_COL_START)];
                                        CellHeader rowData = (CellHeader)gridManager.RowHeader[(rangeRow - DATA_ROW_START)];

                                        string modeID = colData.ModeID;
                                        BELLATORMode mode = BELLATORModel.Modes.GetModeByID(modeID);

                                        // A hidden mode's column is skipped without consuming the
                                        // field, so it lands in the next visible column. Example:
                                        // "1\t2" across three columns with the middle mode hidden
                                        // puts 1 in the first and 2 in the third.
                                        if (mode.ViewSelection == false)
                                        {
                                            pasteColIndex--;
                                            continue;
                                        }
                                        object obj = GetPropertyValueObject(rowData, colData);
                                        if (obj != null)
                                        {
                                            IPropertyValue iPropValue = obj as IPropertyValue;
                                            // Non-editable or missing values consume the field and
                                            // are left unchanged.
                                            if (iPropValue.GetEditableState() == false)
                                            {
                                                continue;
                                            }
                                        }
                                        else
                                        {
                                            continue;
                                        }

                                        gridControlInstance[rangeRow, rangeCol].Text = cellVal;
                                        changePropertyValue(gridControlInstance, gridManager, rangeRow, rangeCol, cellVal);
                                    }
                                }
                            }
                        }
                    }
                    // The paste is marked handled whenever selected ranges exist.
                    e.Result = true;
                    e.Handled = true;
                }
            }
        }

        #endregion
    }
}
