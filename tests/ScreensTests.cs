/*
 * Checks how PrintManager spreads a table of label and value rows over pages, and how the batch
 * test dialog orders test cases. Table builds a PrintData with a header and a given number of rows
 * that all share one value. PrintPages calls the manager's private page handler through
 * reflection, once per page and for as long as the handler sets HasMorePages. It then reads the
 * private rowPrintCount field to learn how many rows were drawn. The last test fills the dialog
 * from XML and reads its private _dt table in the same way.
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
        /// Every row gets the same value, so the page count depends only on the number of rows and
        /// on how far that value wraps.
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
            // The handler and the counter are private and found by name, so renaming either in
            // PrintManager makes GetMethod or GetField return null and the tests fail.
            MethodInfo printPage = typeof(PrintManager).GetMethod("document_PrintPage", BindingFlags.Instance | BindingFlags.NonPublic);
            FieldInfo rowCount = typeof(PrintManager).GetField("rowPrintCount", BindingFlags.Instance | BindingFlags.NonPublic);
            int pages = 0;
            // The bitmap only supplies a Graphics to measure and draw on; nothing is shown or
            // saved.
            using (Bitmap page = new Bitmap(850, 1100))
            using (Graphics g = Graphics.FromImage(page))
            {
                PrintPageEventArgs ev;
                do
                {
                    // A new event args object for each page, as PrintDocument gives: margin bounds
                    // from 100,100 to 750,1000 inside an 850 x 1100 page. HasMorePages starts
                    // false, so the loop goes on only if the handler sets it.
                    ev = new PrintPageEventArgs(g, new Rectangle(100, 100, 650, 900), new Rectangle(0, 0, 850, 1100), null);
                    // Null sender; the same PrintManager is used for every page, so its row
                    // counter carries over from one page to the next.
                    printPage.Invoke(pm, new object[] { null, ev });
                    pages++;
                } while (ev.HasMorePages && pages < 100);
            }
            // Read after the last page, so it is the total of rows counted over all pages.
            rowsPrinted = (int)rowCount.GetValue(pm);
            return pages;
        }

        [Fact]
        public void PrintingALongTableRunsOnToFurtherPagesUntilEveryRowIsDrawn()
        {
            int printed;
            // 200 rows cannot fit on one 900 pixel high margin area, so the handler must ask for
            // more pages and go on where it stopped.
            int pages = PrintPages(Table(200, "12.5 kg/s"), out printed);

            Assert.Equal(200, printed);
            Assert.True(pages > 1);
        }

        [Fact]
        public void ValuesThatWrapTakeMoreLinesSoFewerRowsFitOnAPage()
        {
            int shortPrinted, longPrinted;
            int shortPages = PrintPages(Table(60, "1"), out shortPrinted);
            // 300 'W' characters are far wider than the page, so each value wraps over several
            // lines and every row takes more height.
            int longPages = PrintPages(Table(60, new string('W', 300)), out longPrinted);

            Assert.Equal(60, shortPrinted);
            Assert.Equal(60, longPrinted);
            // The same 60 rows are printed either way; only the height per row differs, so more
            // pages are needed.
            Assert.True(longPages > shortPages);
        }

        [Fact]
        public void NothingIsPrintedWithoutATable()
        {
            int printed;
            PrintData pd = new PrintData();
            // With no PrintDataTableObj the handler runs once, counts no row and asks for no
            // further page.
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
            // The unnumbered case comes first in the XML, yet the expected order puts it after the
            // numbered one.
            xml.LoadXml("<TestCases><TestCase><ID>Unnumbered</ID><SequenceNumber></SequenceNumber></TestCase>"
                + "<TestCase><ID>First</ID><SequenceNumber>1</SequenceNumber></TestCase></TestCases>");
            using (var dialog = new Valnoria.LightRidge.PEAdvisor.TestAutomation.BatchTestCase())
            {
                dialog.SourceXML = xml;
                dialog.CreateDataSource();
                // Column 1 of the private _dt table holds the test case ID, as the asserts read
                // it.
                var rows = ((System.Data.DataTable)typeof(Valnoria.LightRidge.PEAdvisor.TestAutomation.BatchTestCase)
                    .GetField("_dt", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog)).Rows;
                Assert.Equal(2, rows.Count);
                Assert.Equal("First", rows[0][1]);
                Assert.Equal("Unnumbered", rows[1][1]);
            }
        }
    }
}
