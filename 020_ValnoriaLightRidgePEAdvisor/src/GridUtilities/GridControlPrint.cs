using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Data;
using Syncfusion.Windows.Forms.Grid;
using Valnoria;
using Valnoria.Utils.MessageDispatcher;
using Valnoria.Utils.HeaderDispatcher;
using Valnoria.Utils.MessageLogger;

namespace Valnoria.LightRidge.PEAdvisor.GridUtilities
{
	/// <summary>
	/// Prints GridControl Contents.
	/// </summary>
	public class GridControlPrint
	{
		// The Grid Object to be printed.
		private Syncfusion.Windows.Forms.Grid.GridControl _gridControl;
        /// <summary>
        /// One PrintDocument is shared by preview, print and page setup, so page settings chosen in
        /// PageSetUp apply to both.
        /// </summary>
        private System.Drawing.Printing.PrintDocument printDocument1 = null;
        private System.Windows.Forms.PrintPreviewDialog printPreviewDialog1 = null;
        private System.Windows.Forms.PrintDialog printDialog1=null;
        private System.Windows.Forms.PageSetupDialog pageSetUpDialog=null;

        /// <summary>
        /// Supplies the footer text; when it is null the footer stays null.
        /// </summary>
        private TimeWindow timeWnd = null;
        BELLATORApp _bellatorApp = null;

		// This module does the actual printing of data
		private GridControlPrintData dataGridPrinter1 = null;
		private string footer=null;

		// Variables that keep track of no. of columns printed in a page
		// There are three variables because there may be more no. of 
		// columns in a page than the printing paper size.
		int nColCtr=0;
		int iTotalWidth=0;
		int nPrevColCtr=0;
		int totalColCount = 0;

		// Constructor
		public GridControlPrint()
		{
            // Needs the application object stored in the AppDomain under "AppObject"; without it,
            // the constructor throws a NullReferenceException.
            _bellatorApp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
      
            timeWnd = _bellatorApp.TimeWindowObj;
            if (timeWnd != null)
            {

                string refTimestr = "[" + timeWnd.ModeSlotsObj.RefMode.StartTime + " To " + timeWnd.ModeSlotsObj.RefMode.EndTime + "]";
                string cmpr1Str = "[" + timeWnd.ModeSlotsObj.Compare1Mode.StartTime + " To " + timeWnd.ModeSlotsObj.Compare1Mode.EndTime + "]";
                string cmpr2Str = "[" + timeWnd.ModeSlotsObj.Compare2Mode.StartTime + " To " + timeWnd.ModeSlotsObj.Compare2Mode.EndTime + "]";
                // The footer has three lines, for example "Ref [start To end]", then Cmpr1, then
                // Cmpr2, each on its own line.
                footer = "Ref " + refTimestr + "\nCmpr1 " + cmpr1Str + "\nCmpr2 " + cmpr2Str;
            }
			// Instantiate the printDocument control
			printDocument1 = new System.Drawing.Printing.PrintDocument();
			printDocument1.PrintPage += new PrintPageEventHandler(printDocument1_PrintPage);
			// The dialogs are shared application objects, so their Document is pointed at this
			// instance's PrintDocument each time it is constructed.
			printPreviewDialog1=_bellatorApp.PrintPreviewDialogObj;
			printPreviewDialog1.Document = printDocument1;
			printDialog1=_bellatorApp.PrintDialogObj;
			printDialog1.Document=printDocument1;
		}

		/// <summary>
		/// Handles the userselected records in the grid
		/// and calls the respective methods.
		/// ‘showPrintPreview’ is true for Print Preview.
		/// ‘showPrintPreview’ is false for Print.
		/// </summary>
		/// <param name="grid"></param>
		/// <param name="showPrintPreview"></param>
		public void PrintData(Syncfusion.Windows.Forms.Grid.GridControl grid, bool showPrintPreview)
		{
			_gridControl = grid;
			GridRangeInfoList rangeinfolist = _gridControl.Selections.Ranges;
			// Only one rectangular block of cells is printed as a selection; several ranges, or
			// whole rows or columns, print the entire grid.
			if (rangeinfolist.Count == 1 && rangeinfolist.ActiveRange.IsCells)
			{
				GetSelectedData(showPrintPreview);
			}
			else
				printingData( showPrintPreview);
		}

		#region Private Methods
		/// <summary>
		/// Prints the selected range of cells.
		/// </summary>
		private void GetSelectedData(bool showPrintPreview)
		{
			GridRangeInfoList rangeinfolist = _gridControl.Selections.Ranges;
			GridRangeInfo range = rangeinfolist.ActiveRange;
			DataTable dtTable = new DataTable();
			for (int i = range.Left; i <= range.Right; i++)
				dtTable.Columns.Add(new DataColumn());
			
			for (int i = range.Top; i <= range.Bottom; i++)
			{
				DataRow dr = dtTable.NewRow();
				int col_ctr=0;
				for (int j = range.Left; j <= range.Right; j++)
				{
					// Newlines become spaces so that each cell prints on a single line.
					string str = _gridControl[i, j].FormattedText.Replace("\n", " ");
					dr[col_ctr]=str;
					col_ctr++;
				}
				dtTable.Rows.Add(dr);
			}
			SetupGridPrinter(dtTable, range.Top, range.Left, showPrintPreview);
		}

		/// <summary>
		/// Prints the entire grid.
		/// </summary>
		private void printingData(bool showPrintPreview)
		{
			DataTable dtTable = new DataTable();
			// Loops 0..ColCount-1 but the data loops start at 1, so row and column 0 (the headers)
			// are not copied; the table still gets ColCount columns.
			for (int i = 0; i < _gridControl.ColCount; i++)
				dtTable.Columns.Add(new DataColumn());

			for (int j = 1; j <= _gridControl.RowCount; j++)
			{
				DataRow dr = dtTable.NewRow();
				int col_ctr=0;
				for (int k = 1; k <= _gridControl.ColCount; k++)
				{
					string str =_gridControl[j, k].FormattedText.Replace("\n", " ");
					dr[col_ctr]=str;
					col_ctr++;
				}
				dtTable.Rows.Add(dr);
			}
		
			SetupGridPrinter(dtTable, 1, 1, showPrintPreview);
		}
	
		/// <summary>
		/// Sets up the parameters (Printer, PageSettings etc..)  to the GridControlPrintData Class.
		/// calls the respective methods as per the showPrintPreview option.
		/// ‘showPrintPreview’ is true for Print Preview.
		/// ‘showPrintPreview’ is false for Print.
		/// </summary>
		/// <param name="dtTable"></param>
		/// <param name="showPrintPreview"></param>
		private void SetupGridPrinter(DataTable dtTable, int firstGridRow, int firstGridCol, bool showPrintPreview)
		{
			// Page settings come from the shared page setup dialog, so a margin or orientation
			// chosen there carries over to this job.
			printDocument1.DefaultPageSettings = _bellatorApp.PageSetupDialogObj.PageSettings ;
			dataGridPrinter1 = new GridControlPrintData(_gridControl,printDocument1,
                dtTable, footer, firstGridRow, firstGridCol);
			// The printer's page and row counters are reset for each job before the dialog runs.
			dataGridPrinter1.PageNumber = 1;
			dataGridPrinter1.RowCount = 0;
			totalColCount  = dtTable.Columns.Count;
			if (showPrintPreview)
			{
				// Call the print Preview dialog
				
				DialogResult res = printPreviewDialog1.ShowDialog();

			}
			else
			{
				// Call the print dialog
				if (printDialog1.ShowDialog() == DialogResult.OK)
				{
					printDocument1.Print();
				}

			}
		}

		/// <summary>
		/// When implemented, launches a user-defined method
		/// that defines the end point of an output page and
		/// prepares to render the next page.
		/// </summary>
		/// <param name="sender"> The source of the event, printDocument1. </param>
		/// <param name="e"> A PrintPageEventArgs,
		/// which contains the event data. </param>
		private void printDocument1_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
		{
			// Graphics represents the drawing surface the printer GDI 
			//handles internally.
			Graphics g = e.Graphics;
			
			//Flag for extra column remaining check
			bool bFlag=true;

			// Intialize total width which keps count how many columns are in 1 page
			iTotalWidth=0;

			// use Column count to see if any column remains
			for(int i=nPrevColCtr; i < totalColCount ; i++)
			{
				//Column width
				int iColWidth = _gridControl.ColWidths.GetSize(nColCtr);
				// Widths are added from nColCtr, the grid column index, while the loop counter i
				// only limits how many are added.
				iTotalWidth += iColWidth;
				// When the running width passes the page width, the columns from nPrevColCtr up to
				// but not including nColCtr are drawn on this page; a column wider than the page
				// is drawn alone.
				if ( iTotalWidth > dataGridPrinter1.PageWidth && nColCtr > nPrevColCtr)
				{
					//Remaining forms the next page
					bool bSuccess = dataGridPrinter1.DrawDataGrid(nPrevColCtr, nColCtr, g);
					e.HasMorePages = true;
					dataGridPrinter1.PageNumber++;
					
					// if last page is printed successfully
					if (! bSuccess)
					{
						// sets Next sequence from where it should proceed
						nPrevColCtr = nColCtr;
					}
					else
					{
						// Utilizes the remaining column if printed successfully.
						nColCtr = nPrevColCtr;
					}

					// if more columns remain then sets EventArg HasMorePages to true else false
					bFlag = false;
					break;
				}
				nColCtr++;
			}
			
			// if any column doesn’t make it to the list in PrintPage
			if (bFlag)
			{
				// Draws the last band of columns; DrawDataGrid's return value decides whether
				// another page is asked for.
				if(dataGridPrinter1.DrawDataGrid(nPrevColCtr, totalColCount, g))
				{
					e.HasMorePages = true;
					dataGridPrinter1.PageNumber++;
					nColCtr = nPrevColCtr;
				}
				else
				{
					bFlag = false;
					nPrevColCtr = 0;
					nColCtr = 0;
				}
			}
		}

		#endregion

		/// <summary>
		/// Lets the user change the shared page settings that SetupGridPrinter later copies onto
		/// the document.
		/// </summary>
		public void PageSetUp()
		{
			// Call the page setup dialog
			_bellatorApp.PageSetupDialogObj.Document=printDocument1 ;
			_bellatorApp.PageSetupDialogObj.ShowDialog();
		}

	}
}
