/*
 * Prints a PrintData's header followed by label and value rows, spreading the rows over as many
 * pages as needed. Print shows a print dialog and, on OK, resets rowPrintCount and starts the job.
 * document_PrintPage is then called once per page and resumes from rowPrintCount, the only state
 * kept between page calls. Exceptions from the dialog or printing are logged at informational
 * level.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Valnoria.BusinessObjects;
using System.Drawing.Printing;
using MessageLogger = Valnoria.Utils.MessageLogger;

namespace Valnoria.LightRidge.PEAdvisor
{
    public class PrintManager
    {

        private PrintData printData;
        private PrintDocument docToPrint;
        private PrintDialog printDialog = null;
        private Form parent = null;
        private int rowPrintCount = 0;

        public PrintManager(Form Parent, PrintData pd)
        {
            printDialog = new PrintDialog();
            printData = pd;
            this.docToPrint = new PrintDocument();
            parent = Parent;
        }
        public void Print()
        {
            printDialog.AllowSomePages = false;
            printDialog.ShowHelp = false;
            
            printDialog.Document = docToPrint;
            try
            {
                DialogResult result = printDialog.ShowDialog();
                if (result == DialogResult.OK)
                {
                    // Reset so a repeated Print starts again from the first row.
                    rowPrintCount = 0;

                    // Any earlier handler is removed before attaching, so the document keeps a
                    // single subscription across repeated Print calls.
                    docToPrint.PrintPage -= new PrintPageEventHandler(document_PrintPage);
                    docToPrint.PrintPage += new
                       PrintPageEventHandler(document_PrintPage);
                    docToPrint.Print();

                }
            }
            catch (Exception e)
            {
                MessageLogger.Logger.LogMessage(typeof(PrintManager), "Print:" + e.Message, MessageLogger.Logger.Level.INFORMATIONAL);
            }
        }

        void document_PrintPage(object sender, PrintPageEventArgs ev)
        {
            int rowsOnThisPage = 0;
            float printableRows;
            float xpos = ev.MarginBounds.Left;
            float ypos = ev.MarginBounds.Top;
            float right = ev.MarginBounds.Right;
            float yHopeFull = ypos;
            float headerHeight = 0F;
            float extraWidth = 0f;

            // With no data nothing is drawn and HasMorePages stays false, ending the job after
            // this page.
            if (printData == null || printData.PrintDataTableObj == null) return;

            ev.Graphics.DrawString(printData.HeaderName, printData.HeaderPrintFont, Brushes.Black, xpos, yHopeFull, new StringFormat());
            // The header takes its font's line height plus a 20-unit gap.
            headerHeight = printData.HeaderPrintFont.GetHeight(ev.Graphics) + 20;
            PrintRow[] rows = printData.PrintDataTableObj.Rows;
            if (rows.Length > 0)
            {
                // Rows that fit below the header, measured in the first row's label font; a
                // 900-unit margin height, 50-unit header and 17-unit line give about 50.
                printableRows = (ev.MarginBounds.Height - headerHeight) / rows[0].LabelPrintFont.GetHeight(ev.Graphics);
                // Width left for value text right of the first row's label, less 15; it is used
                // for every row.
                extraWidth =right - xpos- rows[0].LabelWidth-15F;
            }
            else
            {
                printableRows = 0;
            }
            yHopeFull = ypos + headerHeight;
            while (rowPrintCount < rows.Length)
            {
                PrintRow row = rows[rowPrintCount];
                ev.Graphics.DrawString(row.LabelName, row.LabelPrintFont, Brushes.Black, xpos, yHopeFull);
                SizeF size = ev.Graphics.MeasureString(row.ValueName, row.ValuePrintFont);
                // Extra lines a value needs, truncated; a 500-wide value with extraWidth 200 gives
                // 2, so it is drawn wrapped in a rectangle three lines tall.
                int addRows = (int)(size.Width / (extraWidth));
                if (addRows > 0)
                {
                    rowsOnThisPage += addRows;
                    float height = (addRows + 1) * row.ValuePrintFont.GetHeight(ev.Graphics);
                    // The rectangle bounds the text, so DrawString wraps it inside that width and
                    // height.
                    RectangleF rect = new RectangleF(xpos + row.LabelWidth, yHopeFull, extraWidth+25, height);
                    ev.Graphics.DrawString(row.ValueName, row.ValuePrintFont, Brushes.Black, rect);
                }
                else
                {
                    ev.Graphics.DrawString(row.ValueName, row.ValuePrintFont, Brushes.Black, xpos + row.LabelWidth, yHopeFull);
                }
                rowPrintCount++;
                rowsOnThisPage++;
                // The next row's position is derived from the running row count times the current
                // row's label font height.
                yHopeFull = ypos + headerHeight + (rowsOnThisPage * row.LabelPrintFont.GetHeight(ev.Graphics));
                // The check runs after the increment, so rowPrintCount already points at the next
                // row; with printableRows 50, the page stops once the count reaches 51.
                if (rowsOnThisPage > printableRows)
                {
                    ev.HasMorePages = true;
                    return;
                }
                // Stays false after the last row, so the loop exits and the job ends.
                ev.HasMorePages = false;

            }

        }
    }
}
