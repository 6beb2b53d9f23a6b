using System.IO;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using Syncfusion.Windows.Forms.Grid;
using Valnoria.LightRidge.PEAdvisor.GridUtilities;
using Xunit;

namespace Valnoria.Tests
{
    public class ExcelExportTests
    {
        [Fact]
        public void GridExportWritesAWorkbookThatReadsBackWithTheSameValues()
        {
            GridControl grid = new GridControl();
            grid.RowCount = 2;
            grid.ColCount = 2;
            grid[1, 1].Text = "Boiler 1";
            grid[1, 2].Text = "42.5";
            grid[2, 1].Text = "Outlet\ntemperature";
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
    }
}
