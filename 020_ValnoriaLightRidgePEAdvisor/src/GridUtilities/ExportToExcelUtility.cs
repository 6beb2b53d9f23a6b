/*
 * Exports a Syncfusion grid's contents to a spreadsheet file through XlsIO, either as a new
 * workbook or by writing into a sheet of an existing file. ExportToExcel picks which
 * GridTableModel of a GridGroupingControl to export and records in isChildTable whether the
 * nested-table path was taken, then passes the model to the first writeToExcel overload; the
 * second overload takes a plain GridControl directly. Both overloads open or create a workbook,
 * pick a target sheet (asking before writing into a sheet that already has rows), copy each cell's
 * formatted text with newlines turned into spaces, scale row heights, and save to fileName. They
 * return true only when SaveAs completes; a declined prompt or a caught ExternalException gives
 * false. isChildTable is shared state: writeToExcel(GridTableModel, ...) reads whatever value the
 * last ExportToExcel call left, which is false before any call.
 */
using System;
using System.Windows.Forms;
using Syncfusion.Grouping;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Syncfusion.XlsIO;
using Valnoria.Utils.MessageDispatcher;
using XLSIOModel = Syncfusion.XlsIO;
using MessageBox = System.Windows.Forms.MessageBox;
namespace Valnoria.LightRidge.PEAdvisor.GridUtilities
{
    public class ExportToExcelUtility
    {
        /// <summary>
        /// Set by ExportToExcel and read only by the GridTableModel overload of writeToExcel. When
        /// true, cells are written at their grid positions; when false, the compacting iRow cursor
        /// is used.
        /// </summary>
        bool isChildTable = false;
        public ExportToExcelUtility()
        {
        }

        /// <summary>
        /// Resolves the table model to export from the grid's current position, then delegates all
        /// writing and saving to writeToExcel. It returns that method's result, which is true only
        /// when the file was saved.
        /// </summary>
        public bool ExportToExcel(GridGroupingControl grid, string fileName, bool isfileExists)
        {
            GridTableModel tableModel = null;
            bool existingSheet = false;
            #region Detect whether it is ChildTables
            // No current record means the focus is not on a record of the top-level table. This
            // case is handled as a child-table export, so cells keep their grid row positions.
            if (((Table)grid.TableControl.Table).CurrentRecord == null)
            {
                this.isChildTable = true;
                // With no active current cell there is no nested element to follow, so the grid's
                // own top-level table model is exported.
                if (!grid.TableControl.CurrentCell.IsActive)
                {
                    tableModel = grid.TableModel.Table.TableModel;
                 }
                else
                {
                    // The current element is a GridNestedTable only when the focus sits inside an
                    // expanded child table; otherwise nestedTable1 is null and the fallback below
                    // applies.
                    Element element = ((Table)grid.TableControl.Table).CurrentElement;
                    GridNestedTable nestedTable1 = element as GridNestedTable;
                    GridNestedTable nestedTable2 = nestedTable1;
                    GridTableDescriptor tableDescriptor = (GridTableDescriptor)null;
                    // Walks down through nested levels, following each child table's current
                    // element while it is again a nested table. The loop leaves nestedTable1 on
                    // the deepest nested table that still has a child table.
                    while (nestedTable2 != null && nestedTable2.ChildTable != null)
                    {
                        nestedTable1 = nestedTable2;
                        nestedTable2 = ((Table)nestedTable1.ChildTable.ParentTable).CurrentElement as GridNestedTable;
                        tableDescriptor = nestedTable1.ParentTable.ParentTableDescriptor;
                    }
                    GridChildTable childTable = nestedTable1 != null ? nestedTable1.ChildTable : null;
                    // The model exported is the parent table of that deepest child table. If no
                    // nested table was found, the grid's top-level table model is used instead.
                    tableModel = childTable != null ? childTable.ParentTable.TableModel : grid.TableModel.Table.TableModel;
                }
            }
            else
            {
                this.isChildTable = false;
                tableModel = grid.TableModel;
            }
            #endregion
            existingSheet = this.writeToExcel(tableModel, fileName, isfileExists);

            return existingSheet;
        }

        /// <summary>
        /// Writes tableModel into a sheet and saves the workbook to fileName. When isFileExists is
        /// true, fileName is opened and its sheets are searched for a target; otherwise a new
        /// workbook is created and its first sheet is used.
        /// </summary>
        public bool writeToExcel(GridTableModel tableModel, string fileName, bool isFileExists)
        {
            ExcelEngine excelEngine = new ExcelEngine();
            bool existingSheet = false;
            IWorkbook workbook = null;

            IApplication app = excelEngine.Excel;
            try
            {

                if (isFileExists)
                {
                    // Opens the existing file at fileName as a workbook, so its current sheets and
                    // contents are kept on save.
                    workbook = excelEngine.Excel.Workbooks.Add(fileName);
                    IWorksheet matchSheet = null;
                    // Sheets are tried in order. The first sheet with at most one row is used
                    // without asking. Each fuller sheet triggers a yes/no prompt; Yes selects it
                    // for appending, and No moves on to the next sheet.
                    foreach (IWorksheet wsheet in workbook.Worksheets)
                    {
                        if (wsheet.Rows.Length <= 1)
                        {
                            matchSheet = wsheet;
                            break;
                        }
                        else
                        {
                            DialogResult result = BELLATORMessagBox.ShowMessage("SID_UPEND_WORKSHEET",
                                    "SID_LABEL", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                            if (result == DialogResult.Yes)
                            {
                                matchSheet = wsheet;
                                existingSheet = true;
                                break;
                            }
                        }
                    }
                    // Every sheet was declined, so nothing is written or saved. Turning off
                    // ThrowNotSavedOnDestroy lets the engine be disposed while holding an unsaved
                    // workbook without raising an exception.
                    if (matchSheet == null)
                    {
                        excelEngine.ThrowNotSavedOnDestroy = false;
                        excelEngine.Dispose();
                        return false;
                    }
                    if (existingSheet)
                    {
                        // The first columnIndent grid columns are indent columns and are skipped;
                        // grid column col goes to sheet column col - columnIndent + 1. For
                        // example, with an indent of 2, grid column 2 lands in sheet column 1.
                        int columnIndent = tableModel.Table.TableDescriptor.GetColumnIndentCount();
                        // Appending starts below the existing data. If the sheet has 10 rows, grid
                        // row 0 goes to sheet row 11 and iRow starts at 10.
                        int count = matchSheet.Rows.Length;
                        int iRow = count;
                        int iCol = tableModel.Table.TableDescriptor.Columns.Count;
                        // The loop covers grid rows 0 through RowCount + 1, which is RowCount + 2
                        // rows in all.
                        for (int row = count; row <= count + tableModel.RowCount + 1; row++)
                        {
                            // Grid row heights are divided by 1.33 before they are given to the
                            // sheet; a height of 20 becomes about 15.04.
                            matchSheet.Range[row + 1, 1].RowHeight = tableModel.RowHeights[row - count] / 1.33;
                            int nCol = 0;
                            for (int col = columnIndent; col <= tableModel.ColCount; col++)
                            {
                                string str = ((GridStyleInfo)tableModel[row - count, col]).FormattedText.Replace("\n", " ");
                                // In the child-table case, every cell, including empty text, is
                                // written at its grid row offset, and iRow is not used.
                                if (isChildTable)
                                {
                                    matchSheet.Range[row + 1, col - columnIndent + 1].Value2 = str;
                                }
                                else
                                {
                                    // With nested-table group options set, only non-empty cells
                                    // are written. iRow advances only when the last exported
                                    // column has text, so a grid row whose last cell is empty
                                    // leaves the cursor in place and the next row writes to the
                                    // same sheet row.
                                    if (str != "" && !tableModel.Table.Engine.NestedTableGroupOptions.IsEmpty)
                                    {
                                        matchSheet.Range[iRow + 1, col - columnIndent + 1].Value2 = str;
                                        // nCol counts the exported columns of the current grid
                                        // row; ColCount - columnIndent is the index of the
                                        // last exported one.
                                        if (nCol == tableModel.ColCount - columnIndent)
                                            iRow++;
                                    }
                                    else if (tableModel.Table.Engine.NestedTableGroupOptions.IsEmpty)
                                    {
                                        // With empty group options, empty cells are skipped, but
                                        // iRow still advances at the last column. Each grid row
                                        // therefore takes exactly one sheet row, and its blank
                                        // cells keep whatever the sheet already held.
                                        if (str != "")
                                        {
                                            matchSheet.Range[iRow + 1, col - columnIndent + 1].Value2 = str;

                                        }
                                        if (nCol == tableModel.ColCount - columnIndent)
                                            iRow++;
                                    }
                                    // nCol counts exported columns within the current grid row and
                                    // is reset to 0 for each row, so it matches ColCount -
                                    // columnIndent only at the last column.
                                    nCol++;
                                }
                            }
                        }
                    }
                    else
                    {
                        // The target sheet holds at most one row, so writing starts at sheet row 1
                        // and overwrites it. The cell logic is the same as in the appending
                        // branch, with grid row n mapped to sheet row n + 1.
                        int columnIndent = tableModel.Table.TableDescriptor.GetColumnIndentCount();
                        int iRow = 0;
                        int iCol = tableModel.Table.TableDescriptor.Columns.Count;
                        for (int row = 0; row <= tableModel.RowCount + 1; row++)
                        {
                            matchSheet.Range[row + 1, 1].RowHeight = tableModel.RowHeights[row] / 1.33;
                            int nCol = 0;
                            for (int col = columnIndent; col <= tableModel.ColCount; col++)
                            {
                                string str = ((GridStyleInfo)tableModel[row, col]).FormattedText.Replace("\n", " ");
                                if (isChildTable)
                                {
                                    matchSheet.Range[row + 1, col - columnIndent + 1].Value2 = str;
                                }
                                else
                                {
                                    if (str != "" && !tableModel.Table.Engine.NestedTableGroupOptions.IsEmpty)
                                    {
                                        matchSheet.Range[iRow + 1, col - columnIndent + 1].Value2 = str;
                                        if (nCol == tableModel.ColCount - columnIndent)
                                            iRow++;
                                    }
                                    else if (tableModel.Table.Engine.NestedTableGroupOptions.IsEmpty)
                                    {
                                        if (str != "")
                                        {
                                            matchSheet.Range[iRow + 1, col - columnIndent + 1].Value2 = str;

                                        }
                                        if (nCol == tableModel.ColCount - columnIndent)
                                            iRow++;
                                    }
                                    nCol++;
                                }
                            }
                        }
                    }
                }
                else
                {
                    // No existing file is used: a new workbook is created and filled through its
                    // first worksheet, with the same row and column mapping as the empty-sheet
                    // branch.
                    workbook = excelEngine.Excel.Workbooks.Add();

                    IWorksheet xlNewSheet = workbook.Worksheets[0];
                    int columnIndent = tableModel.Table.TableDescriptor.GetColumnIndentCount();
                    int iCol = tableModel.Table.TableDescriptor.Columns.Count;
                    int iRow = 0;
                    for (int row = 0; row <= tableModel.RowCount + 1; row++)
                    {
                        xlNewSheet.Range[row + 1, 1].RowHeight = tableModel.RowHeights[row] / 1.33;
                        int nCol = 0;
                        for (int col = columnIndent; col <= tableModel.ColCount; col++)
                        {
                            string str = ((GridStyleInfo)tableModel[row, col]).FormattedText.Replace("\n", " ");
                            if (isChildTable)
                            {
                                xlNewSheet.Range[row + 1, col - columnIndent + 1].Value2 = str;
                            }
                            else
                            {

                                if (str != "" && !tableModel.Table.Engine.NestedTableGroupOptions.IsEmpty)
                                {
                                    xlNewSheet.Range[iRow + 1, col - columnIndent + 1].Value2 = str;
                                    if (nCol == tableModel.ColCount - columnIndent)
                                        iRow++;
                                }
                                else if (tableModel.Table.Engine.NestedTableGroupOptions.IsEmpty)
                                {
                                    if (str != "")
                                    {
                                        xlNewSheet.Range[iRow + 1, col - columnIndent + 1].Value2 = str;

                                    }
                                    if (nCol == tableModel.ColCount - columnIndent) iRow++;
                                }
                                nCol++;
                            }
                        }
                    }
                }
                try
                {
                    // Saving is the only path that returns true. The engine is disposed after the
                    // workbook is written to disk.
                    workbook.SaveAs(fileName);
                    excelEngine.ThrowNotSavedOnDestroy = false;
                    excelEngine.Dispose();
                    return true;
                 }
                catch (System.Runtime.InteropServices.ExternalException ex)
                {
                    // Only this specific error code shows the SID_EXCEL_FILE_OPEN message and
                    // disposes the engine. Any other ExternalException returns false without
                    // disposing it.
                    if (ex.ErrorCode == -2147287007)
                    {
                        BELLATORMessagBox.ShowMessage("SID_EXCEL_FILE_OPEN",
                        "SID_LABLE", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        excelEngine.ThrowNotSavedOnDestroy = false;
                        excelEngine.Dispose();
                     }
                    return false;
                }
            }
            catch (System.Runtime.InteropServices.ExternalException ex)
            {
                // Catches ExternalException raised while opening or filling the workbook. A
                // different specific code from the save handler's is checked here for the same
                // message and dispose.
                if (ex.ErrorCode == -2147287008)
                {
                    BELLATORMessagBox.ShowMessage("SID_EXCEL_FILE_OPEN",
                    "SID_LABLE", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    excelEngine.ThrowNotSavedOnDestroy = false;
                    excelEngine.Dispose();
                }
                return false;
            }
        }

        /// <summary>
        /// Variant for a plain GridControl with no indent columns or grouping: grid column col maps
        /// straight to sheet column col. Filling and saving sit in separate try blocks, so a
        /// failure while writing returns before SaveAs is ever attempted.
        /// </summary>
        public bool writeToExcel(GridControl gridInstance, string fileName, bool isFileExists)
        {
            ExcelEngine excelEngine = new ExcelEngine();
            IApplication app = excelEngine.Excel;
            bool existingSheet = false;
            IWorkbook workbook = null;
            try
            {
                if (isFileExists)
                {
                    workbook = excelEngine.Excel.Workbooks.Add(fileName);
                    IWorksheet matchSheet = null;
                    foreach (IWorksheet wsheet in workbook.Worksheets)
                    {
                        if (wsheet.Rows.Length <= 1)
                        {
                            matchSheet = wsheet;
                            break;
                        }
                        else
                        {
                            DialogResult result = BELLATORMessagBox.ShowMessage("SID_UPEND_WORKSHEET",
                                    "SID_LABEL", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                            if (result == DialogResult.Yes)
                            {
                                matchSheet = wsheet;
                                existingSheet = true;
                                break;
                            }
                        }
                    }
                    if (matchSheet == null)
                    {
                        excelEngine.ThrowNotSavedOnDestroy = false;
                        excelEngine.Dispose();
                        return false;
                    }
                    if (existingSheet)
                    {
                        // Appending copies grid rows 0 through RowCount, header row included,
                        // below the existing rows. With 10 existing rows, grid row 0 goes to sheet
                        // row 11.
                        int count = matchSheet.Rows.Length;
                        //Insert new rows one after another
                        for (int row = count; row <= gridInstance.RowCount + count; row++)
                        {
                            matchSheet.Range[row + 1, 1].RowHeight = gridInstance.RowHeights[row - count] / 1.33;
                            for (int col = 1; col <= gridInstance.ColCount; col++)
                            {
                                string str = gridInstance[row - count, col].FormattedText.Replace("\n", " ");
                                // Empty cells are skipped, so they keep whatever the sheet already
                                // held at that position.
                                if (str != "")
                                {
                                    matchSheet.Range[row + 1, col].Value2 = str;
                                }
                            }
                        }
                    }
                    else
                    {
                        //Insert new rows one after another
                        for (int row = 1; row <= gridInstance.RowCount; row++)
                        {
                            // Here grid row 0 is not exported. Heights go to sheet row row + 1
                            // while values go to sheet row row, so grid row 1's text lands in
                            // sheet row 1 but its scaled height is set on sheet row 2.
                            matchSheet.Range[row + 1, 1].RowHeight = gridInstance.RowHeights[row] / 1.33;
                            for (int col = 1; col <= gridInstance.ColCount; col++)
                            {
                                string str = gridInstance[row, col].FormattedText.Replace("\n", " ");
                                if (str != "")
                                {
                                    matchSheet.Range[row, col].Value2 = str;
                                }
                            }
                        }
                    }
                }
                else
                {
                    // A new workbook's first sheet receives grid rows 1 through RowCount with the
                    // same row mapping as the branch above: values at sheet row row and heights at
                    // sheet row row + 1.
                    workbook = excelEngine.Excel.Workbooks.Add();
                    IWorksheet matchSheet = workbook.Worksheets[0];

                    //Insert new rows one after another
                    for (int row = 1; row <= gridInstance.RowCount; row++)
                    {
                        matchSheet.Range[row + 1, 1].RowHeight = gridInstance.RowHeights[row] / 1.33;
                        for (int col = 1; col <= gridInstance.ColCount; col++)
                        {
                            string str = gridInstance[row, col].FormattedText.Replace("\n", " ");
                            if (str != "" || str != " ")
                            {
                                str = gridInstance[row, col].FormattedText.Replace("\n", " ");
                                matchSheet.Range[row, col].Value2 = str;
                            }
                            // Every cell in the range is assigned, so empty grid cells become
                            // empty strings in the sheet.
                            matchSheet.Range[row, col].Value2 = str;
                        }
                    }
                }
            }
            catch (System.Runtime.InteropServices.ExternalException ex)
            {
                // Only this specific code shows the message and disposes the engine; other
                // ExternalException codes return false with the engine left undisposed.
                if (ex.ErrorCode == -2147287008)
                {
                    BELLATORMessagBox.ShowMessage("SID_EXCEL_FILE_OPEN",
                    "SID_LABLE", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    excelEngine.ThrowNotSavedOnDestroy = false;
                    excelEngine.Dispose();
                }
                return false;
            }

            // Reached only when filling the sheet raised no ExternalException and a target sheet
            // was found.
            try
            {
                workbook.SaveAs(fileName);
                excelEngine.ThrowNotSavedOnDestroy = false;
                excelEngine.Dispose();
                return true;
            }
            catch (System.Runtime.InteropServices.ExternalException ex)
            {
                // Handles failure of SaveAs with its own specific error code, showing the same
                // SID_EXCEL_FILE_OPEN message before returning false.
                if (ex.ErrorCode == -2147287007)
                {
                    BELLATORMessagBox.ShowMessage("SID_EXCEL_FILE_OPEN",
                    "SID_LABLE", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    excelEngine.ThrowNotSavedOnDestroy = false;
                    excelEngine.Dispose();
                 }
                return false;
            }
        }
    }


}
