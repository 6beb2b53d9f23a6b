/*
 * Applies shared look, hiding, reordering, printing and key handling to a set of Syncfusion grids
 * that show grouped properties. Most methods take a Hashtable whose keys are GridControl instances
 * and whose values are the GridGroupPropertiesManager for each grid. They walk the table and act
 * on each grid, or stop at the first grid whose current cell is active. Column and row header cell
 * lists in each manager are indexed from zero, while grid indices are offset by the colStart or
 * rowStart passed in, so list index i maps to grid index i + start. The movement methods keep
 * these lists in the same order as the grid.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Web;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.PEAdvisor.GridUtilities;


namespace Valnoria.LightRidge.PEAdvisor.GroupProperties
{
    public class GroupedViewUtilities
    {
        /// <summary>
        /// Read once in the static constructor from the AppDomain data slot "AppObject"; the
        /// as-cast leaves it null when the slot is empty or holds another type.
        /// </summary>
        private static BELLATORApp _bellatorApp;
        /// <summary>
        /// Created in the static constructor, so the property returns a usable Comparer unless a
        /// caller assigns another value or null.
        /// </summary>
        private static Comparer _rowComparer;

        /// <summary>
        /// Using this to compare the performance entity name
        /// </summary>
        public static Comparer RowComparer
        {
            get
            {
                return _rowComparer;
            }
            set
            {
                _rowComparer = value;
            }
        }

        /// <summary>
        /// Runs once before the first use of any static member, so RowComparer and _bellatorApp are
        /// set before any method runs.
        /// </summary>
        static GroupedViewUtilities()
        {
            _rowComparer = new Comparer();
            _bellatorApp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
        }

        /// <summary>
        /// Initialize the grid properties
        /// </summary>
        /// <param name="gridControlInstance"></param>
        public static void InitializeGrid(GridControl gridControlInstance)
        {
            // Column header cells are made static and read-only, so clicking a header never opens
            // an editor in it.
            gridControlInstance.BaseStylesMap["Column Header"].StyleInfo.BackColor = GroupPropertiesSchemes.COLUMN_HEADER_BACK_COLOR;
            gridControlInstance.BaseStylesMap["Column Header"].StyleInfo.TextColor = GroupPropertiesSchemes.COLUMN_HEADER_TEXT_COLOR;
            gridControlInstance.BaseStylesMap["Column Header"].StyleInfo.CellType = "Static";
            gridControlInstance.BaseStylesMap["Column Header"].StyleInfo.ReadOnly = true;

            // Column 0 is the row header column; its width is set to ROW_HEADER_COL_SIZE and it
            // gets a solid right border to set it apart from the data.
            gridControlInstance.BaseStylesMap["Row Header"].StyleInfo.BackColor = GroupPropertiesSchemes.ROW_HEADER_BACK_COLOR;
            gridControlInstance.Properties.RowHeaders = true;
            gridControlInstance.NumberedRowHeaders = false;
            gridControlInstance.AllowDragSelectedRows = true;
            gridControlInstance.BaseStylesMap["Row Header"].StyleInfo.Borders.Right = new GridBorder(GridBorderStyle.Solid, SystemColors.WindowFrame);
            gridControlInstance.ColWidths.SetSize(0, GroupPropertiesSchemes.ROW_HEADER_COL_SIZE);

            gridControlInstance.BaseStylesMap["Header"].StyleInfo.BackColor = GroupPropertiesSchemes.HEADER_BACK_COLOR;

            // Column 1 and rows 1 and 2 are static cells, and rows 0 to 2 and column 1 are
            // read-only, which keeps the header rows and the mode column from being edited.
            gridControlInstance.ColStyles[1].CellType = "Static";
            gridControlInstance.RowStyles[1].CellType = "Static";
            gridControlInstance.RowStyles[2].CellType = "Static";

            gridControlInstance.ColStyles[1].ReadOnly = true;
            gridControlInstance.RowStyles[0].ReadOnly = true;
            gridControlInstance.RowStyles[1].ReadOnly = true;
            gridControlInstance.RowStyles[2].ReadOnly = true;

            gridControlInstance.Model.Options.DefaultGridBorderStyle = GridBorderStyle.GridLines;
            gridControlInstance.Model.Options.ExcelLikeSelectionFrame = false;
            
            // Standard cells wrap and auto-size without trimming, so long values grow the row
            // instead of being cut off; ResizeToFit relies on this content when it sizes columns.
            gridControlInstance.BaseStylesMap["Standard"].StyleInfo.WrapText = true;
            gridControlInstance.BaseStylesMap["Standard"].StyleInfo.Trimming = System.Drawing.StringTrimming.None;
            gridControlInstance.BaseStylesMap["Standard"].StyleInfo.AutoSize = true;
            gridControlInstance.BaseStylesMap["Standard"].StyleInfo.HorizontalAlignment = GridHorizontalAlignment.Center;

            gridControlInstance.Properties.BackgroundColor = GroupPropertiesSchemes.PROPERTIES_BACK_COLOR;
            gridControlInstance.Properties.GridLineColor = GroupPropertiesSchemes.GRID_LINE_COLOR;

            gridControlInstance.DefaultGridBorderStyle = GridBorderStyle.GridLines;
            gridControlInstance.Properties.Buttons3D = false;

            // Column 1 gets MODE_COL_SIZE after the row header width, so each of the two fixed
            // columns has its own width.
            gridControlInstance.ColWidths.SetSize(1, GroupPropertiesSchemes.MODE_COL_SIZE);
        }

        /// <summary>
        /// Hide the modes based on the ViewSelection property
        /// </summary>
        /// <param name="GridManagerHash"></param>
        public static void HideModes(Hashtable GridManagerHash, int colStart)
        {
            // Collects the ModeId of every project mode whose ViewSelection is false; these are
            // the modes whose columns will be hidden in every grid.
            ArrayList unSelectedModes = new ArrayList();
            foreach (BELLATORMode mode in BELLATORModel.ProjectModes)
            {
                if (!mode.ViewSelection)
                    unSelectedModes.Add(mode.ModeId);
            }

            // Loop through every GridControl
            IDictionaryEnumerator iter = GridManagerHash.GetEnumerator();
            while (iter.MoveNext())
            {
                DictionaryEntry entry = (DictionaryEntry)iter.Current;
                GridControl gridControlInstance = (GridControl)entry.Key;

                // Clear the col hidden enteries and load the unrequired modes
                gridControlInstance.ColHiddenEntries.Clear();
                GridGroupPropertiesManager gridControlManager = entry.Value as GridGroupPropertiesManager;
                ArrayList colHeaderList = gridControlManager.ColHeaderCellList;
                for (int i = 0; i < colHeaderList.Count; ++i)
                {
                    GroupColHeaderCell colHeaderCell = colHeaderList[i] as GroupColHeaderCell;
                    // The list position i plus colStart gives the grid column; for example with
                    // colStart 2, the header at list index 3 hides grid column 5.
                    if (unSelectedModes.Contains(colHeaderCell.ModeID))
                    {
                        gridControlInstance.ColHiddenEntries.Add(new GridColHidden(i + colStart));
                    }
                }
                // The grid is refreshed so the changed hidden set is redrawn at once.
                gridControlInstance.Refresh();
            }
        }

        /// <summary>
        /// Print the first gridcontrol which has the focus
        /// </summary>
        /// <param name="gridManagerHash"></param>
        public static void Print(Hashtable gridManagerHash)
        {
            IDictionaryEnumerator iter = gridManagerHash.GetEnumerator();
            while (iter.MoveNext())
            {
                DictionaryEntry entry = (DictionaryEntry)iter.Current;
                GridControl gridControlInstance = (GridControl)entry.Key;
                // Hashtable order is not defined, so with more than one grid this prints whichever
                // grid with an active current cell the enumeration reaches first; if none is
                // active, nothing is printed.
                if (gridControlInstance.CurrentCell.IsActive)
                {
                    GridControlPrint gridControlPrint = new GridControlPrint();
                    // The false argument is the only difference from PrintPreview, which passes
                    // true.
                    gridControlPrint.PrintData(gridControlInstance, false);
                    break;
                }
            }
        }

        /// <summary>
        /// Hide the unRequired rows
        /// </summary>
        /// <param name="arrayUnSelectedRecords"></param>
        /// <param name="GridManagerHash"></param>
        public static void HideRows(ArrayList arrayUnSelectedRecords, Hashtable GridManagerHash, int rowStart)
        {
            // Loop through every gridconrol
            IDictionaryEnumerator iter = GridManagerHash.GetEnumerator();
            while (iter.MoveNext())
            {
                DictionaryEntry entry = (DictionaryEntry)iter.Current;
                GridControl gridControlInstance = entry.Key as GridControl;
                GridGroupPropertiesManager gridControlManager = entry.Value as GridGroupPropertiesManager;

                ArrayList rowHeaderList = gridControlManager.RowHeaderCellList;

                // Clearing the hidden rows and setting each cell's IsVisible back to true before
                // testing it means only the records in arrayUnSelectedRecords stay hidden after
                // each call.
                gridControlInstance.RowHiddenEntries.Clear();
                for (int i = 0; i < rowHeaderList.Count; ++i)
                {
                    GroupRowHeaderCell rowHeaderCell = rowHeaderList[i] as GroupRowHeaderCell;
                    rowHeaderCell.IsVisible = true;
                    string ID = string.Empty;
                    Form currentForm = gridControlInstance.FindForm();
                    // By default the lookup key is the row header ID; the checks below replace it
                    // with a composite key for certain form and controller pairs.
                    ID = rowHeaderCell.ID;
                    // The form type and its gridView controller type choose the key. For
                    // GridPlantViewController a row with ID "R1" in a grid whose manager has
                    // SiteComponentID "S7" is looked up as "R1|S7"; the transposed view puts the
                    // qualifier first and the qualifier view puts the manager's QualifierID last.
                    if (currentForm != null && currentForm.GetType() == typeof(GroupedPlantPropertiesView))
                    {
                        Type gridViewType = (currentForm as GroupedPlantPropertiesView).gridView.GetType();
                        if (gridViewType == typeof(GridPlantViewController))
                            ID = rowHeaderCell.ID + "|" + gridControlManager.SiteComponentID;
                        else if (gridViewType == typeof(GridPlantTransposedViewController))
                            ID = rowHeaderCell.QualifierID + "|" + rowHeaderCell.ID;
                        else if (gridViewType == typeof(GridQualifierViewController))
                            ID = rowHeaderCell.ID + "|" + gridControlManager.QualifierID;
                    }

                    // For the data array form, only GridDataArrayViewController adds the manager's
                    // PropertyType to the key; any other controller keeps the plain ID.
                    if (currentForm != null && currentForm.GetType() == typeof(GroupedPlantDataArrayView))
                    {
                        Type gridViewType = (currentForm as GroupedPlantDataArrayView).gridView.GetType();
                        if (gridViewType == typeof(GridDataArrayViewController))
                        {
                            ID = rowHeaderCell.ID + "|" + gridControlManager.PropertyType;
                        }

                    }

                    // ArrayList.Contains compares with Equals, so the key must match a stored
                    // string exactly, separator included.
                    if (arrayUnSelectedRecords.Contains(ID))
                    {
                        rowHeaderCell.IsVisible = false;
                        // The grid row hidden is list index i plus rowStart, which keeps the row
                        // header list and the grid rows in step.
                        gridControlInstance.RowHiddenEntries.Add(new GridRowHidden(i + rowStart));
                    }
                }
                gridControlInstance.Refresh();
            }
        }

        /// <summary>
        /// Hide the unRequired columns
        /// </summary>
        /// <param name="arrayUnSelectedRecords"></param>
        /// <param name="GridManagerHash"></param>
        public static void HideColumns(ArrayList arrayUnSelectedRecords, Hashtable GridManagerHash, int colStart)
        {
            // Same mode scan as HideModes, so this method hides both unselected records and
            // unselected modes in one pass and does not need HideModes afterwards.
            ArrayList unSelectedModes = new ArrayList();
            foreach (BELLATORMode mode in BELLATORModel.ProjectModes)
            {
                if (!mode.ViewSelection)
                    unSelectedModes.Add(mode.ModeId);
            }

            // Loop throuhg every grid control
            IDictionaryEnumerator iter = GridManagerHash.GetEnumerator();
            while (iter.MoveNext())
            {
                DictionaryEntry entry = (DictionaryEntry)iter.Current;
                GridControl gridControlInstance = entry.Key as GridControl;
                GridGroupPropertiesManager gridControlManager = entry.Value as GridGroupPropertiesManager;

                // Hide the columns
                gridControlInstance.ColHiddenEntries.Clear();
                ArrayList colHeaderList = gridControlManager.ColHeaderCellList;
                for (int i = 0; i < colHeaderList.Count; ++i)
                {
                    GroupColHeaderCell colHeaderCell = colHeaderList[i] as GroupColHeaderCell;
                    // Each header is marked visible again before the test, so columns dropped from
                    // arrayUnSelectedRecords come back on the next call.
                    colHeaderCell.IsVisible = true;
                    string ID = colHeaderCell.ID;
                    Form currentForm = gridControlInstance.FindForm();
                    // The column key swaps the parts of the row key in HideRows: for
                    // GridPlantViewController it is QualifierID + "|" + ID, while for
                    // GridPlantTransposedViewController it is ID + "|" + the manager's
                    // SiteComponentID.
                    if (currentForm != null && currentForm.GetType() == typeof(GroupedPlantPropertiesView))
                    {
                        Type gridViewType = (currentForm as GroupedPlantPropertiesView).gridView.GetType();
                        if (gridViewType == typeof(GridPlantViewController))
                        {
                            ID = colHeaderCell.QualifierID + "|" + colHeaderCell.ID;
                        }
                        else if (gridViewType == typeof(GridPlantTransposedViewController))
                        {
                            ID = colHeaderCell.ID + "|" + gridControlManager.SiteComponentID;
                        }
                        else if (gridViewType == typeof(GridQualifierTransposedViewController))
                        {
                            ID = colHeaderCell.ID + "|" + colHeaderCell.QualifierID;
                        }
                    }

                    // For the data array form only the transposed controller adds PropertyType,
                    // mirroring HideRows where the plain data array controller does so for rows.
                    if (currentForm != null && currentForm.GetType() == typeof(GroupedPlantDataArrayView))
                    {
                        Type gridViewType = (currentForm as GroupedPlantDataArrayView).gridView.GetType();
                        if (gridViewType == typeof(GridDataArrayTransposeViewController))
                        {
                            ID = colHeaderCell.ID + "|" + gridControlManager.PropertyType;
                        }
                    }

                    if (arrayUnSelectedRecords.Contains(ID))
                    {
                        colHeaderCell.IsVisible = false;
                        gridControlInstance.ColHiddenEntries.Add(new GridColHidden(i + colStart));
                    }

                    // A column can be hidden for its mode even when its record is selected;
                    // IsVisible is not changed in that case, so it reflects only the record test.
                    if (unSelectedModes.Contains(colHeaderCell.ModeID))
                    {
                        gridControlInstance.ColHiddenEntries.Add(new GridColHidden(i + colStart));
                    }
                }
                gridControlInstance.Refresh();
            }
        }

        /// <summary>
        /// Print the currently focused gridcontrol
        /// </summary>
        /// <param name="gridManagerHash"></param>
        public static void PrintPreview(Hashtable gridManagerHash)
        {
            IDictionaryEnumerator iter = gridManagerHash.GetEnumerator();
            while (iter.MoveNext())
            {
                DictionaryEntry entry = (DictionaryEntry)iter.Current;
                GridControl gridControlInstance = (GridControl)entry.Key;
                if (gridControlInstance.CurrentCell.IsActive)
                {
                    GridControlPrint gridControlPrint = new GridControlPrint();
                    // Passes true where Print passes false; the same first-active-grid rule
                    // applies, and nothing happens if no grid has an active current cell.
                    gridControlPrint.PrintData(gridControlInstance, true);
                    break;
                }
            }
        }

        /// <summary>
        /// Export the required things
        /// </summary>
        /// <param name="gridManagerHash"></param>
        public static GridControl Export(Hashtable gridManagerHash)
        {
            IDictionaryEnumerator iter = gridManagerHash.GetEnumerator();
            while (iter.MoveNext())
            {
                DictionaryEntry entry = (DictionaryEntry)iter.Current;
                GridControl gridControlInstance = (GridControl)entry.Key;
                // Returns the first grid found with an active current cell, or null when there is
                // none, so callers must check for null before exporting.
                if (gridControlInstance.CurrentCell.IsActive)
                {
                    return gridControlInstance;
                }
            }
            return null;
        }

        /// <summary>
        /// Stop the hidden columns being resize to fit
        /// </summary>
        /// <param name="gridControl"></param>
        /// <param name="col"></param>
        /// <returns></returns>
        public static bool StopResizeHiddenColumns(GridControl gridControl, int col)
        {
            // Walks the hidden column entries one by one; the method returns true as soon as an
            // entry's ColIndex equals col, and false for a column that was never hidden.
            GridColHiddenCollection colHiddenCollection = gridControl.ColHiddenEntries;
            GridColHiddenCollectionEnumerator iter = colHiddenCollection.GetEnumerator();
            while (iter.MoveNext())
            {
                GridColHidden hiddenCol = iter.Current;
                if (hiddenCol.ColIndex == col)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// If the grid is in UOM editing, then RAISE the key down event, the handled property 
        /// will stop bubbling up to the UI
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public static void HandleUOMEditingKeyDown(object sender, KeyEventArgs e, int uomIndex)
        {
            // The sender is cast with as, so this expects to be wired only to GridControl events.
            GridControl gridControlInstance = sender as GridControl;
            int currentCellRowIndex = gridControlInstance.CurrentCell.RowIndex;
            // Marking the event handled only when the current cell sits on row uomIndex stops the
            // key from going further for that row; keys on every other row pass through unchanged.
            if (currentCellRowIndex == uomIndex)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// If the grid is in UOM editing then RAISE the key press event so that this will
        /// stop from being populated to UI by the handled property
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public static void HandleUOMEditingKeyPress(object sender, KeyPressEventArgs e, int uomIndex)
        {
            GridControl gridControlInstance = sender as GridControl;
            int currentCellRowIndex = gridControlInstance.CurrentCell.RowIndex;
            // Same row test as HandleUOMEditingKeyDown, applied to KeyPress so the typed character
            // is also kept back on row uomIndex.
            if (currentCellRowIndex == uomIndex)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Resize to fit the column widths
        /// </summary>
        /// <param name="GridManagerHash"></param>
        public static void ResizeToFit(Hashtable GridManagerHash, int DATA_ROW_START, int DATA_COL_START)
        {
            IEnumerator iter = GridManagerHash.GetEnumerator();
            while (iter.MoveNext())
            {
                DictionaryEntry entry = (DictionaryEntry)iter.Current;
                GridControl gridControl = entry.Key as GridControl;
                // The range runs from the first data cell to the last row and column, so header
                // rows and columns are left out; NoShrinkSize lets columns widen but never get
                // narrower than they are now.
                gridControl.ColWidths.ResizeToFit(GridRangeInfo.Cells(DATA_ROW_START,DATA_COL_START,gridControl.RowCount,gridControl.ColCount), GridResizeToFitOptions.NoShrinkSize);
            }
        }

        /// <summary>
        /// Move the individual selected rows from old index to new index
        /// </summary>
        /// <param name="oldIndex"></param>
        /// <param name="newIndex"></param>
        /// <param name="countOFItems"></param>
        /// <param name="rowHeaderList"></param>
        public static void RowMovement(int oldIndex, int newIndex, int countOFItems, ArrayList rowHeaderList, int rowStart)
        {
            int movingIndex = -1;
            int insertingIndex = -1;

            // Depending on whether we are moving up or down, we need to different logic
            if (oldIndex > newIndex)
            {
                movingIndex = oldIndex + (countOFItems - 1);
                insertingIndex = newIndex;
            }
            else
            {
                // Moving down, the first row is taken each time and inserted at the block's far
                // end. For oldIndex 2, newIndex 4, two rows and rowStart 1, the items at list
                // indices 1 and 2 end at 3 and 4, in the same order.
                movingIndex = oldIndex;
                insertingIndex = newIndex + (countOFItems - 1);
            }

            // Loop through the number of selected rows and move the selected rows based on condition
            for (int j = 0; j < countOFItems; ++j)
            {
                // movingIndex and insertingIndex stay fixed because every removal and insert
                // shifts the remaining block by one; both are grid indices, so rowStart is
                // subtracted to reach list positions, and out-of-range values throw from the
                // ArrayList.
                GroupRowHeaderCell rowHeaderCell = (GroupRowHeaderCell)rowHeaderList[movingIndex - rowStart];
                rowHeaderList.RemoveAt(movingIndex - rowStart);
                rowHeaderList.Insert(insertingIndex - rowStart, rowHeaderCell);
            }
        }

        /// <summary>
        /// Clears the sort
        /// </summary>
        /// <param name="GridManagerHash"></param>
        public static void ClearSort(Hashtable GridManagerHash)
        {
            IEnumerator iter = GridManagerHash.GetEnumerator();
            while (iter.MoveNext())
            {
                DictionaryEntry entry = (DictionaryEntry)iter.Current;
                GridControl grid = entry.Key as GridControl;

                // If the cell is currently being edited then end the edit
                if(grid.CurrentCell.IsEditing)
                    grid.CurrentCell.EndEdit();

                // Only row 1 is scanned, and only the first cell of type "ColumnHeaderCell" in
                // each grid is turned back to "Header"; later columns with that type are left as
                // they are.
                for (int j = 1; j <= grid.ColCount; ++j)
                {
                    if (grid[1, j].CellType == "ColumnHeaderCell")
                    {
                        grid[1, j].CellType = "Header";
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Move the individual selected cols from old index to new index
        /// </summary>
        /// <param name="oldIndex"></param>
        /// <param name="newIndex"></param>
        /// <param name="countOFItems"></param>
        /// <param name="colList"></param>
        public static void ColMovement(int oldIndex, int newIndex, int countOFItems, ArrayList colList, int colStart)
        {
            int movingIndex = -1;
            int insertingIndex = -1;

            //Depending on whether we are moving left or right, we need to do different logic
            if (oldIndex > newIndex)
            {
                movingIndex = oldIndex + (countOFItems - 1);
                insertingIndex = newIndex;
            }
            else
            {
                movingIndex = oldIndex;
                insertingIndex = newIndex + (countOFItems - 1);
            }

            // Loop through the number of selected cols and move the selected cols based on logic

            for (int j = 0; j < countOFItems; ++j)
            {
                GroupColHeaderCell colHeaderCell = (GroupColHeaderCell)colList[movingIndex - colStart];
                colList.RemoveAt(movingIndex-colStart);
                colList.Insert(insertingIndex-colStart, colHeaderCell);
            }
        }

        /// <summary>
        /// Move the right by number of modes
        /// </summary>
        /// <param name="gridControlManager"></param>
        /// <param name="gridControl"></param>
        public static void RightColMovement(GridGroupPropertiesManager gridControlManager, GridControl gridControl)
        {
            // The active selection gives the block to move; countMinusOne + 1 is its width in
            // columns.
            GridRangeInfo range = gridControl.Selections.Ranges.ActiveRange;
            int countMinusOne = range.Right - range.Left;
            int oldIndex = range.Right;
            int oldLeft = range.Left;
            // If we are at the rightmost then do not move anything
            if (oldIndex + BELLATORModel.ProjectModes.Count > gridControl.ColCount) return;

            int newIndex = oldLeft + BELLATORModel.ProjectModes.Count;
            gridControl.Cols.MoveRange(oldLeft, countMinusOne + 1, newIndex);
        }

        /// <summary>
        /// Move the left by number of modes
        /// </summary>
        /// <param name="gridControlManager"></param>
        /// <param name="gridControl"></param>
        public static void LeftColMovement(GridGroupPropertiesManager gridControlManager, GridControl gridControl, int DATA_COL_START, int HEADER_ROW)
        {
            GridRangeInfo range = gridControl.Selections.Ranges.ActiveRange;
            int countMinusOne = range.Right - range.Left;
            int oldIndex = range.Right;
            int oldLeft = range.Left;
            // The block moves left by the number of project modes; with Left 7 and three modes the
            // target is column 4.
            int newIndex = oldLeft - BELLATORModel.ProjectModes.Count;

            // If we are at the leftmost then do not move anything
            if (newIndex < DATA_COL_START || range.Top != HEADER_ROW) return;

            gridControl.Cols.MoveRange(oldLeft, countMinusOne + 1, newIndex);
        }

        
    }
}
