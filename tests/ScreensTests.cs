/*
 * Tests printing and the batch dialog on objects built directly, without the program's start or a
 * login. PrintPages calls PrintManager's private page handler on a bitmap once per page, as
 * PrintDocument would, until a page asks for no more, then reads the manager's count of rows
 * drawn. Table builds the label and value rows it prints. The dialog test reads the private table
 * the dialog fills, and the grid printer test reads one pixel of a page it draws.
 */
using System.Drawing;
using System.Drawing.Printing;
using System.Reflection;
using System.Windows.Forms;
using Valnoria.LightRidge.PEAdvisor;
using Xunit;

namespace Valnoria.Tests
{
    public class ScreensTests
    {
        /// <summary>
        /// Every row has the label "Property i" and the same value, so only the row count and the
        /// value's width differ between tests.
        /// </summary>
        private static PrintData Table(int rows, string value)
        {
            PrintData pd = new PrintData();
            pd.HeaderName = "Site component";
            pd.PrintDataTableObj = new PrintDataTable();
            PrintRow[] list = new PrintRow[rows];
            for (int i = 0; i < rows; i++)
            {
                list[i] = new PrintRow();
                list[i].LabelName = "Property " + i;
                list[i].ValueName = value;
            }
            pd.PrintDataTableObj.Rows = list;
            return pd;
        }

        /// <summary>Runs the print manager's page handler page by page, as PrintDocument does; returns the page count.</summary>
        private static int PrintPages(PrintData pd, out int rowsPrinted)
        {
            PrintManager pm = new PrintManager(null, pd);
            MethodInfo printPage = typeof(PrintManager).GetMethod("document_PrintPage", BindingFlags.Instance | BindingFlags.NonPublic);
            FieldInfo rowCount = typeof(PrintManager).GetField("rowPrintCount", BindingFlags.Instance | BindingFlags.NonPublic);
            int pages = 0;
            // 850 by 1100 is a Letter page in the hundredths of an inch PrintDocument uses; the
            // margin rectangle leaves 100 on each side, a 650 by 900 area.
            using (Bitmap page = new Bitmap(850, 1100))
            using (Graphics g = Graphics.FromImage(page))
            {
                PrintPageEventArgs ev;
                do
                {
                    // Fresh arguments start with HasMorePages false, so the loop goes on only when
                    // the handler sets it for this page; the 100 page limit keeps a handler that
                    // never stops from hanging the test.
                    ev = new PrintPageEventArgs(g, new Rectangle(100, 100, 650, 900), new Rectangle(0, 0, 850, 1100), null);
                    printPage.Invoke(pm, new object[] { null, ev });
                    pages++;
                } while (ev.HasMorePages && pages < 100);
            }
            // The counter grows across pages, so after the last page it holds the rows drawn on
            // all of them.
            rowsPrinted = (int)rowCount.GetValue(pm);
            return pages;
        }

        [Fact]
        public void PrintingALongTableRunsOnToFurtherPagesUntilEveryRowIsDrawn()
        {
            int printed;
            int pages = PrintPages(Table(200, "12.5 kg/s"), out printed);

            // 200 rows need more than one 900 high area, and exactly 200 shows no row is lost or
            // drawn twice at a page break.
            Assert.Equal(200, printed);
            Assert.True(pages > 1);
        }

        [Fact]
        public void ValuesThatWrapTakeMoreLinesSoFewerRowsFitOnAPage()
        {
            int shortPrinted, longPrinted;
            int shortPages = PrintPages(Table(60, "1"), out shortPrinted);
            // 300 W characters are wider than the 650 wide area and wrap, so the same 60 rows take
            // more pages than with a one-character value.
            int longPages = PrintPages(Table(60, new string('W', 300)), out longPrinted);

            Assert.Equal(60, shortPrinted);
            Assert.Equal(60, longPrinted);
            Assert.True(longPages > shortPages);
        }

        [Fact]
        public void NothingIsPrintedWithoutATable()
        {
            int printed;
            PrintData pd = new PrintData();
            // The handler is called once and asks for no further page.
            Assert.Equal(1, PrintPages(pd, out printed));
            Assert.Equal(0, printed);
        }

        /// <summary>
        /// The batch dialog of the functional test lists each test case of the document once, in
        /// execution order, also when one of them has no sequence number yet.
        /// </summary>
        [Fact]
        public void TheBatchDialogListsEachTestCaseOnce()
        {
            var xml = new System.Xml.XmlDocument();
            // The first case has an empty sequence number and the second has 1; First is expected
            // before Unnumbered, each once, with the ID in column 1.
            xml.LoadXml("<TestCases><TestCase><ID>Unnumbered</ID><SequenceNumber></SequenceNumber></TestCase>"
                + "<TestCase><ID>First</ID><SequenceNumber>1</SequenceNumber></TestCase></TestCases>");
            using (var dialog = new Valnoria.LightRidge.PEAdvisor.TestAutomation.BatchTestCase())
            {
                dialog.SourceXML = xml;
                dialog.CreateDataSource();
                var rows = ((System.Data.DataTable)typeof(Valnoria.LightRidge.PEAdvisor.TestAutomation.BatchTestCase)
                    .GetField("_dt", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog)).Rows;
                Assert.Equal(2, rows.Count);
                Assert.Equal("First", rows[0][1]);
                Assert.Equal("Unnumbered", rows[1][1]);
            }
        }

        /// <summary>
        /// A block of cells selected from the grid's second column on prints with that block's
        /// widths: the line between its two columns lies where the first, the wide one, ends.
        /// </summary>
        [Fact]
        public void ASelectedBlockPrintsWithTheWidthsOfItsOwnColumns()
        {
            var grid = new Syncfusion.Windows.Forms.Grid.GridControl();
            grid.RowCount = 2;
            grid.ColCount = 3;
            grid.ColWidths[1] = 20;
            grid.ColWidths[2] = 200;
            grid.ColWidths[3] = 20;
            var table = new System.Data.DataTable();
            table.Columns.Add();
            table.Columns.Add();
            table.Rows.Add("a", "b");
            var document = new PrintDocument();
            var printer = new Valnoria.LightRidge.PEAdvisor.GridUtilities.GridControlPrintData(grid, document, table, "", 1, 2);
            using (Bitmap page = new Bitmap(1200, 1200))
            using (Graphics g = Graphics.FromImage(page))
            {
                g.Clear(Color.White);
                printer.DrawDataGrid(0, 2, g);
                // Just under the top margin only the lines between the columns are drawn.
                int x = document.DefaultPageSettings.Margins.Left + 200 * printer.PageWidth / 220;
                // The block's columns, 200 and 20 wide, are scaled to the page width, so the line
                // between them lies at 200/220 of it: with a width of 660, 600 past the left
                // margin. A dark pixel there on the white page is that line.
                Assert.True(page.GetPixel(x, document.DefaultPageSettings.Margins.Top + 3).GetBrightness() < 0.5f);
            }
        }
    }
}
