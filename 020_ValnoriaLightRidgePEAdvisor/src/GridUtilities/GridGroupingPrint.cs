/*
 * Copies either one selected cell range or the whole visible table of a GridGroupingControl into a
 * DataTable of strings, then prints or previews it through one PrintDocument. PrintData picks the
 * table model: the innermost nested table reached from the current element when no record is
 * current and that element is a nested table, otherwise the top-level table. GetSelectedData or
 * printingData then builds the DataTable, and SetupGridPrinter hands it to a new
 * GroupingGridPrintData and opens the preview or print dialog. The PrintPage handler splits the
 * columns into page-wide groups. It keeps its progress in the column counter fields from one page
 * event to the next and resets them after the last group.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Valnoria.BusinessObjects;
using System.Collections;
using Syncfusion.Grouping;
using System.Collections.Generic;

namespace Valnoria.LightRidge.PEAdvisor.GridUtilities
{
    public class GridGroupingPrint
    {
        #region Data Members
        /// <summary>
        /// Column position of the PrintPage handler, kept between page events; at the start of each
        /// page it equals nPrevColCtr.
        /// </summary>
        int nColCtr = 0;
        int iTotalWidth = 0;
        /// <summary>
        /// First column of the column group that the current page prints.
        /// </summary>
        int nPrevColCtr = 0;
        /// <summary>
        /// Set by SetupGridPrinter from the DataTable's column count; it is the upper bound of the
        /// column loop in printDocument1_PrintPage.
        /// </summary>
        int totalColCount = 0;
        private PrintDocument printDocument1;
        private PrintPreviewDialog printPreviewDialog1;
        private PrintDialog printDialog;
        /// <summary>
        /// Replaced with a new instance on every SetupGridPrinter call, so page numbering starts
        /// again at 1 for each print.
        /// </summary>
        private GroupingGridPrintData dataGridPrinter1 = null;
        private GridGroupingControl _gridControl = null;
        private GridTableModel tableModel = null;
        private GridTableDescriptor tableDescriptor = null;
        private PageSetupDialog pageSetUpDialog;

        private BELLATORApp _bellatorApp;
        #endregion

        #region Public Methods
        /// <summary>
        /// Needs a BELLATORApp stored in the AppDomain data under "AppObject"; the preview and
        /// print dialogs belong to that app object, and this instance attaches its own document to
        /// them.
        /// </summary>
        public GridGroupingPrint()
        {
            _bellatorApp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
            //Initialy configure the print and print preview objects
            printDocument1 = new PrintDocument();
            // Subscribed once, so every print or preview of printDocument1 goes through
            // printDocument1_PrintPage.
            printDocument1.PrintPage += new PrintPageEventHandler(printDocument1_PrintPage);
            printPreviewDialog1 = _bellatorApp.PrintPreviewDialogObj;
            printPreviewDialog1.Document = printDocument1;
            printDialog = _bellatorApp.PrintDialogObj;
            printDialog.Document = printDocument1;
        }

        /// <summary>
        /// Any exception thrown while choosing the table, building the data or showing the dialogs
        /// is caught and discarded, so the caller gets no result or error.
        /// </summary>
        public void PrintData(GridGroupingControl grid, bool showPrintPreview)
        {
            _gridControl = grid;
            try
            {
                    if (grid.TableControl.Table.CurrentRecord == null && grid.TableControl.Table.CurrentElement is GridNestedTable)
                    {
                        Syncfusion.Grouping.Element ele = grid.TableControl.Table.CurrentElement;
                        GridNestedTable parentTable = ele as GridNestedTable;
                        GridNestedTable currParentTable = parentTable;
                        GridTableDescriptor parentDescriptor = null;
                        // Walks down the nested tables: each step reads the current element of the
                        // child table's parent table and stops once that element is not a
                        // GridNestedTable.
                        while (currParentTable != null && currParentTable.ChildTable != null)
                        {
                            parentTable = currParentTable;
                            currParentTable = parentTable.ChildTable.ParentTable.CurrentElement as GridNestedTable;
                            parentDescriptor = parentTable.ParentTable.ParentTableDescriptor;
                        }

                        GridChildTable childTable = parentTable.ChildTable;
                        // These fields stay set after the call; SetupGridPrinter passes
                        // tableDescriptor on, and the PrintPage handler reads column widths from
                        // it.
                        this.tableModel = childTable.ParentTable.TableModel;
                        this.tableDescriptor = childTable.ParentTable.TableDescriptor;
                        GridRangeInfoList gridRangeInfoList = tableModel.SelectedRanges;

                        // Exactly one selected range that is a block of cells prints only that
                        // block; any other selection falls through to printing the whole table.
                        if (gridRangeInfoList.Count == 1 && gridRangeInfoList.ActiveRange.IsCells)
                        {
                            GetSelectedData(this.tableModel, showPrintPreview);
                            return;
                        }
                    }
                    else
                    {
                        this.tableModel = grid.TableModel;
                        this.tableDescriptor = grid.TableDescriptor;
                        GridRangeInfoList gridRangeInfoList = tableModel.SelectedRanges;

                        if (gridRangeInfoList.Count == 1 && gridRangeInfoList.ActiveRange.IsCells)
                        {
                            GetSelectedData(this.tableModel, showPrintPreview);
                            return;
                        }
                    }

                printingData(this.tableModel, showPrintPreview);
           }
            catch
            {
            }
        }

        /// <summary>
        /// Builds one string column per distinct header text found in the selection, so columns
        /// with the same header share one DataTable column. The first row repeats the column names,
        /// and each later row holds one row of the selection. For example, rows 3–5 by columns 2–4
        /// with three different headers give 3 columns and 4 rows.
        /// </summary>
        private void GetSelectedData(GridTableModel tableModel, bool showPrintPreview)
        {
            GridRangeInfoList selectedList = tableModel.SelectedRanges;
            GridRangeInfo selectedArea = selectedList.ActiveRange;
            DataTable printDt = new DataTable();
            for (int i = selectedArea.Top; i <= selectedArea.Bottom; i++)
            {
                for (int j = selectedArea.Left; j <= selectedArea.Right; j++)
                {
                    string columnName = tableModel.GetColumnDescriptorAt(i, j).HeaderText;
                    if (!printDt.Columns.Contains(columnName))
                    {
                        printDt.Columns.Add(new DataColumn(columnName, typeof(string)));
                    }
                }
            }
            // The header names are stored as an ordinary data row, so they print as the first line
            // of the table.
            DataRow headerRow = printDt.NewRow();
            for (int ind = 0; ind < printDt.Columns.Count; ind++)
            {
                headerRow[ind] = printDt.Columns[ind].ColumnName;
            }
            printDt.Rows.Add(headerRow);
            for (int i = selectedArea.Top; i <= selectedArea.Bottom; i++)
            {
                DataRow dr = printDt.NewRow();
                int ind = 0;
                for (int j = selectedArea.Left; j <= selectedArea.Right; j++)
                {
                    // Newlines in the formatted text become spaces, so each cell's text is
                    // flattened to a single line.
                    string value = ((GridStyleInfo)tableModel[i, j]).FormattedText.Replace('\n', ' ');
                    dr[ind] = value;
                    ind++;
                }
                printDt.Rows.Add(dr);
            }
            SetupGridPrinter(printDt, showPrintPreview);
        }
                
        /// <summary>
        /// Creates one string column per visible column, named by the column's Name, and reads
        /// model rows 0 through rowCount + 1. The leading indent columns reported by
        /// GetColumnIndentCount are skipped.
        /// </summary>
        private void printingData(GridTableModel tableModel, bool showPrintPreview)
        {
            DataTable printDt = new DataTable();
            int boundColumnCount = tableModel.Table.TableDescriptor.VisibleColumns.Count;
            int columnIndent = tableModel.Table.TableDescriptor.GetColumnIndentCount();

            for (int i = 0; i < boundColumnCount; i++)
            {
                string columnName = tableModel.Table.TableDescriptor.VisibleColumns[i].Name;
                if (!printDt.Columns.Contains(columnName))
                {
                    printDt.Columns.Add(new DataColumn(columnName, typeof(string)));
                }
            }

            int totalColumns = tableModel.Table.TableDescriptor.VisibleColumns.Count;
            int recordCount = totalColumns;
            int rowCount = tableModel.RowCount;
            for (int sr = 0; sr <= rowCount + 1; sr++)
            {
                DataRow nextRow = printDt.NewRow();
                int ind = 0;
                // With an indent of 2 and 5 visible columns, model columns 2 through 6 fill
                // DataTable columns 0 through 4.
                for (int sc = columnIndent; sc < (columnIndent + recordCount); sc++)
                {
                    GridTableCellStyleInfoIdentity tableIdentity = ((GridStyleInfo)tableModel[sr, sc]).CellIdentity as GridTableCellStyleInfoIdentity;

                    // When a summary field cell is met, every row gathered so far is removed, so
                    // the table keeps only rows from that point on.
                    if (tableIdentity != null && tableIdentity.TableCellType == GridTableCellType.SummaryFieldCell)
                    {
                        if (printDt.Rows.Count > 0)
                        {
                            //remove the previous rows from here
                            int rowCounter = printDt.Rows.Count;
                            // The rows are copied into a list first, so the removal loop does not
                            // index a collection that shrinks as it goes.
                            ArrayList rowstoDelete = new ArrayList();
                            for (int i = 0; i < rowCounter; i++)
                            {
                                rowstoDelete.Add(printDt.Rows[i]);

                            }

                            for (int j = 0; j < rowstoDelete.Count; j++)
                            {
                                printDt.Rows.Remove((DataRow)rowstoDelete[j]);
                            }
                        }


                    }
                    string value = ((GridStyleInfo)tableModel[sr, sc]).FormattedText.Replace('\n', ' ');
                    nextRow[ind] = value;
                    ind++;
                }

                printDt.Rows.Add(nextRow);
            }

           
            SetupGridPrinter(printDt, showPrintPreview);
        }

        /// <summary>
        /// Page settings come from the app's shared page setup dialog, so choices made in PageSetUp
        /// apply here. Row numbering is switched off by setting RowCount to 0.
        /// </summary>
        private void SetupGridPrinter(DataTable dtTable, bool showPrintPreview)
        {
            totalColCount = dtTable.Columns.Count;
            printDocument1.DefaultPageSettings = _bellatorApp.PageSetupDialogObj.PageSettings;
            dataGridPrinter1 = new GroupingGridPrintData(_gridControl, tableDescriptor, printDocument1, dtTable);

            dataGridPrinter1.PageNumber = 1;
            dataGridPrinter1.RowCount = 0; //No Row numbers
            printPreviewDialog1.Document = printDocument1;
            printDialog.Document = printDocument1;

            // The preview renders pages through the PrintPage handler; without a preview, printing
            // starts only when the print dialog returns OK.
            if (showPrintPreview)
            {
                DialogResult result = printPreviewDialog1.ShowDialog();
            }
            else
            {
                if (printDialog.ShowDialog() == DialogResult.OK)
                {
                    printDocument1.Print();
                }
            }
        }

        public void PageSetUp()
        {
            // Attaching printDocument1 lets the dialog edit its page settings; the dialog result
            // is not checked here.
            _bellatorApp.PageSetupDialogObj.Document = printDocument1; 
            _bellatorApp.PageSetupDialogObj.ShowDialog();
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// Prints one page per event. Column widths are added up from nPrevColCtr, and when the sum
        /// passes PageWidth after at least one column, the group from nPrevColCtr to nColCtr is
        /// drawn. If DrawDataGrid returns true, nColCtr goes back to nPrevColCtr, so the next page
        /// repeats the same group; if it returns false, the next page starts at nColCtr. For
        /// example, with widths 300, 300, 300 and a page width of 700, the third column brings the
        /// sum to 900, so the page is drawn with the bounds 0 and 2.
        /// </summary>
        private void printDocument1_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            Graphics g = e.Graphics;
            bool bStart = true;
            iTotalWidth = 0;
            for (int i = nPrevColCtr; i < totalColCount; i++)
            {
                int iColWidth = tableDescriptor.Columns[nColCtr].Width;
                iTotalWidth += iColWidth;

                // A column wider than the page is printed alone on its page.
                if (iTotalWidth > dataGridPrinter1.PageWidth && nColCtr > nPrevColCtr)
                {
                    bool bContinue = dataGridPrinter1.DrawDataGrid(nPrevColCtr, nColCtr, g);
                    e.HasMorePages = true;
                    dataGridPrinter1.PageNumber++;

                    if (!bContinue)
                    {
                        nPrevColCtr = nColCtr;
                    }
                    else
                    {
                        nColCtr = nPrevColCtr;
                    }

                    bStart = false;

                    break;
                }
                nColCtr++;
            }

            if (bStart)
            {
                // The last group of columns fits on one page; when the rows are done the counters
                // are reset, so a later print starts from the first column.
                if (dataGridPrinter1.DrawDataGrid(nPrevColCtr, totalColCount, g))
                {
                    e.HasMorePages = true;
                    dataGridPrinter1.PageNumber++;
                    nColCtr = nPrevColCtr;
                }
                else
                {
                    // HasMorePages stays false here, so this is the last page event of the print
                    // job.
                    bStart = false;
                    nPrevColCtr = 0;
                    nColCtr = 0;
                }
            }
        }
        #endregion
    }
}
