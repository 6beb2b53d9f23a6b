/*
 * Exports Syncfusion grids through ExportToExcelUtility into .xlsx files and reads them back with
 * NPOI. A plain GridControl goes through writeToExcel. A grouping grid bound to Reading records
 * goes through ExportToExcel, once into a new workbook and once again into the same, already
 * filled one. Each test writes to a random temp file and deletes it in finally, even when an
 * assertion fails.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Valnoria.LightRidge.PEAdvisor.GridUtilities;
using Xunit;

namespace Valnoria.Tests
{
    public class ExcelExportTests
    {
        [Fact]
        public void GridExportWritesAWorkbookThatReadsBackWithTheSameValues()
        {
            // Grid rows and columns here are counted from 1, while NPOI's GetRow and GetCell count
            // from 0, so grid[1, 1] is read back as GetRow(0).GetCell(0).
            GridControl grid = new GridControl();
            grid.RowCount = 2;
            grid.ColCount = 2;
            grid[1, 1].Text = "Boiler 1";
            grid[1, 2].Text = "42.5";
            grid[2, 1].Text = "Outlet\ntemperature";
            // An empty grid cell must still be written as a cell: the read back finds one holding
            // "" rather than no cell.
            grid[2, 2].Text = "";
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xlsx");
            try
            {
                Assert.True(new ExportToExcelUtility().writeToExcel(grid, file, false));

                using (FileStream stream = File.OpenRead(file))
                {
                    ISheet sheet = new XSSFWorkbook(stream).GetSheetAt(0);
                    // Grid cell (r, c) lands in sheet cell (r, c); line breaks become spaces.
                    Assert.Equal("Boiler 1", sheet.GetRow(0).GetCell(0).StringCellValue);
                    Assert.Equal("42.5", sheet.GetRow(0).GetCell(1).StringCellValue);
                    Assert.Equal("Outlet temperature", sheet.GetRow(1).GetCell(0).StringCellValue);
                    Assert.Equal("", sheet.GetRow(1).GetCell(1).StringCellValue);
                }
            }
            finally
            {
                File.Delete(file);
            }
        }

        public class Reading
        {
            /// <summary>
            /// Public get/set properties, so the bound grouping grid shows Name and Value as its
            /// columns.
            /// </summary>
            public string Name { get; set; }
            public string Value { get; set; }
        }

        private static GridGroupingControl ReadingsGrid()
        {
            GridGroupingControl grid = new GridGroupingControl();
            grid.DataSource = new List<Reading> { new Reading { Name = "Boiler 1", Value = "42.5" }, new Reading { Name = "Boiler 2", Value = "40" } };
            grid.Table.Records[0].SetCurrent();
            return grid;
        }

        /// <summary>The text of the first two cells of each row of the workbook's first sheet.</summary>
        private static List<string> SheetRows(string file)
        {
            var rows = new List<string>();
            using (FileStream stream = File.OpenRead(file))
            {
                ISheet sheet = new XSSFWorkbook(stream).GetSheetAt(0);
                // Rows that are missing or lack a first cell are skipped, and a missing second
                // cell gives an empty part, so a row holding "Boiler 1" and "42.5" becomes "Boiler
                // 1|42.5".
                for (int r = sheet.FirstRowNum; r <= sheet.LastRowNum; r++)
                    if (sheet.GetRow(r) != null && sheet.GetRow(r).GetCell(0) != null)
                        rows.Add(sheet.GetRow(r).GetCell(0).StringCellValue + "|" + (sheet.GetRow(r).GetCell(1) == null ? "" : sheet.GetRow(r).GetCell(1).StringCellValue));
            }
            return rows;
        }

        /// <summary>
        /// A grouping grid's records (one current) exported to a new workbook: each record's cells
        /// stay on one sheet row, its last column's beside its first.
        /// </summary>
        [Fact]
        public void GroupingGridExportKeepsEachRecordOnOneRow()
        {
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xlsx");
            try
            {
                Assert.True(new ExportToExcelUtility().ExportToExcel(ReadingsGrid(), file, false));
                // Contains rather than a fixed row index, so header rows and row order do not
                // matter.
                Assert.Contains("Boiler 1|42.5", SheetRows(file));
                Assert.Contains("Boiler 2|40", SheetRows(file));
            }
            finally
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// The same grid exported again to that workbook, the user answering Yes to add to its filled
        /// sheet: the sheet keeps the first export's rows and has the second's after them.
        /// </summary>
        [Fact]
        public void GroupingGridExportAddedToAFilledSheetKeepsItsRows()
        {
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xlsx");
            // On each Idle, clicks the Yes button of every visible modal form, answering the
            // prompt of the second export; Idle is raised by the dialog's own message loop while
            // ExportToExcel waits on it.
            EventHandler yes = (sender, e) =>
            {
                // OpenForms is copied first because a click can close the form and change the
                // collection while it is being enumerated.
                foreach (Form box in new List<Form>(Enumerable.Cast<Form>(Application.OpenForms)))
                    if (box.Visible && box.Modal)
                        foreach (Control button in box.Controls)
                            if (button.Text == "Yes") ((Button)button).PerformClick();
            };
            Application.Idle += yes;
            try
            {
                Assert.True(new ExportToExcelUtility().ExportToExcel(ReadingsGrid(), file, false));
                // The same grid and file as the first call; only the last argument differs, true.
                Assert.True(new ExportToExcelUtility().ExportToExcel(ReadingsGrid(), file, true));
                // Each record appears twice, once from each export, so the first export's rows
                // were not lost.
                Assert.Equal(2, SheetRows(file).Count(row => row == "Boiler 1|42.5"));
                Assert.Equal(2, SheetRows(file).Count(row => row == "Boiler 2|40"));
            }
            finally
            {
                // Application.Idle is static, so the handler is removed before it can click Yes in
                // dialogs of later tests.
                Application.Idle -= yes;
                File.Delete(file);
            }
        }
    }
}
