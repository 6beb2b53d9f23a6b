/*
 * Paginates a DataTable onto printed pages, sizing columns in proportion to a Syncfusion
 * GridControl's column widths and following its covered (merged) cell ranges. The constructor
 * reads the page size and margins from the PrintDocument's default settings. Each DrawDataGrid
 * call draws as many rows as fit, then the footer, and returns true while rows remain.
 * startRowIndex carries the next row from one call to the next and is reset to 0 once the last
 * page is drawn. DrawGrid fills and writes the rows, then DrawHorizontalLines and
 * DrawVerticalGridLines rule them using the row bottoms saved in Lines and HeaderBottom.
 */
using System;
using Syncfusion.Windows.Forms.Grid;
using System.Data;
using System.Collections;
using System.Drawing;
using System.Drawing.Printing;
using System.Drawing.Text;
using System.Windows.Forms;
using Valnoria.Utils.MessageLogger;

namespace Valnoria.LightRidge.PEAdvisor.GridUtilities
{
	/// <summary>
	/// Prints DataTable rows using the GridControl's column widths and merged cells, one page per
	/// DrawDataGrid call. Table row i and column j map to grid row i+FirstGridRow and column
	/// j+FirstGridCol.
	/// </summary>
	public class GridControlPrintData
	{
		#region Private

		/// <summary>
		/// Added to the font size to give each printed row its height; an 8-point font yields rows
		/// 18 page units tall.
		/// </summary>
		private const int kVerticalCellLeeway = 10;
		private PrintDocument ThePrintDocument;
		private DataTable TheTable;
		private GridControl TheDataGrid;
		public int PageWidth;
		private int PageHeight;
		private int TopMargin;
		private int BottomMargin;
	
		private string _sFooterString;


		private int startRowIndex;
		private int endRowIndex;
		public int RowCount = 0;
		public int initialRowCount = 0;
		public int PageNumber = 1;
		/// <summary>
		/// Grid row and column of the table's first cell: 1 and 1 for the whole grid, the top-left
		/// cell of a selected block otherwise.
		/// </summary>
		public int FirstGridRow;
		public int FirstGridCol;
		
		/// <summary>
		/// Bottom edges of drawn rows, in page units, which DrawHorizontalLines turns into
		/// horizontal rules.
		/// </summary>
		public ArrayList Lines = new ArrayList();
		/// <summary>
		/// Bottoms of the first four rows drawn from startRowIndex, used to cut vertical lines
		/// around merged header cells; a zero entry means that row's bottom was never recorded.
		/// </summary>
		float[] HeaderBottom = new float[4];
		private int LEFT_MARGIN = 10;
		private int RIGHT_MARGIN = 10;
		#endregion
		public GridControlPrintData(GridControl aGrid,
			PrintDocument aPrintDocument, 
			DataTable aTable,string footerString, int firstGridRow, int firstGridCol)
		{
			TheDataGrid = aGrid;
			ThePrintDocument = aPrintDocument;
			TheTable = aTable;
			// The page setup dialog has no settings before its first use; .NET's PrintDocument takes
			// that null as new default settings, Mono's keeps it.
			if (ThePrintDocument.DefaultPageSettings == null)
				ThePrintDocument.DefaultPageSettings = new PageSettings();
			// Landscape swaps the paper's sides, so the printable height comes from the paper
			// width; paper sizes are in hundredths of an inch.
			PageHeight = ThePrintDocument.DefaultPageSettings.Landscape ? ThePrintDocument.DefaultPageSettings.PaperSize.Width : ThePrintDocument.DefaultPageSettings.PaperSize.Height;
			TopMargin = ThePrintDocument.DefaultPageSettings.Margins.Top;
			BottomMargin = ThePrintDocument.DefaultPageSettings.Margins.Bottom;
			LEFT_MARGIN = ThePrintDocument.DefaultPageSettings.Margins.Left;
			RIGHT_MARGIN = ThePrintDocument.DefaultPageSettings.Margins.Right;
			_sFooterString = footerString;
			FirstGridRow = firstGridRow;
			FirstGridCol = firstGridCol;
			
			// Printable width between the side margins: for example 850-wide paper with margins of
			// 100 on each side gives 650.
			PageWidth = (ThePrintDocument.DefaultPageSettings.Landscape ? ThePrintDocument.DefaultPageSettings.PaperSize.Height : ThePrintDocument.DefaultPageSettings.PaperSize.Width) - LEFT_MARGIN - RIGHT_MARGIN;
			// The whole table is printed; this row index is exclusive.
			endRowIndex = TheTable.Rows.Count ;
			startRowIndex = 0;
		}

		/// <summary>
		/// Draws table rows from strtRowIndex up to the exclusive endRowIndex for columns
		/// startColIndex to endColIndex-1, stopping once the page is full. It returns true when it
		/// stopped early, having stored the next row in startRowIndex, and false when every
		/// remaining row fit.
		/// </summary>
		public bool DrawGrid(int startColIndex, int endColIndex,int strtRowIndex,int endRowIndex ,Graphics g)
		{
			int Bottom = TopMargin;
			SolidBrush TheBrush = new SolidBrush(TheDataGrid.ForeColor);
			SolidBrush TheSelectedRowBrush = new SolidBrush(TheDataGrid.BackColor);
			SolidBrush TheSelectedRow1Brush = new SolidBrush(TheDataGrid.BackColor);
			Pen TheLinePen = new Pen(Color.Black, 1);
			StringFormat TheStringFormat = new StringFormat();
			TheStringFormat.Trimming = StringTrimming.EllipsisCharacter;
			int SelectedCols = endColIndex - startColIndex;
			int selectedWidth = PageWidth * SelectedCols / TheDataGrid.ColCount;
			int allcolumWidth = 0;

			for(int j=startColIndex; j<endColIndex; j++)
			{
				// Sum of the grid widths of the chosen columns, the base for scaling them to the
				// page width; if it is zero the scaling below throws, and DrawDataGrid logs that
				// and returns false.
				allcolumWidth += TheDataGrid.ColWidths[j+FirstGridCol];
			}
			// One slot more than the column count; the extra slot stays 0 and gives
			// DrawVerticalGridLines its final index for the right border.
			int[] ColumnWidth = new int[(endColIndex - startColIndex ) + 1];

			RectangleF TheBox = new RectangleF(0,0,0,0);

			RowCount = 0;

			for (int i = strtRowIndex; i < endRowIndex; i++)
			{
				DataRow TheRow = TheTable.Rows[i];
				int Left = LEFT_MARGIN;
				TheBox.X = LEFT_MARGIN;
				// Row top is TopMargin plus one row height for each row already drawn (less
				// initialRowCount) plus one; with TopMargin 100, an 8-point font and RowCount
				// equal to initialRowCount, the first row starts at 118.
				TheBox.Y = TopMargin + ((RowCount - this.initialRowCount)+1) * (TheDataGrid.Font.SizeInPoints + kVerticalCellLeeway);
				TheBox.Height = TheDataGrid.Font.SizeInPoints + kVerticalCellLeeway;
				TheBox.Width = PageWidth;
				// Index relative to the field startRowIndex, which equals strtRowIndex when called
				// from DrawDataGrid.
				if(i-startRowIndex < 4)
					HeaderBottom[i-startRowIndex] = TheBox.Bottom;
				Lines.Add(TheBox.Bottom);
				
				// Parity follows the table row index, so alternation carries across pages; both
				// brushes are made from the grid's BackColor.
				if ((i) % 2 == 0)
				{
					g.FillRectangle(TheSelectedRowBrush, TheBox);
				}
				else
				{
					g.FillRectangle(TheSelectedRow1Brush, TheBox);
				}

				for (int j = startColIndex; j < endColIndex; j++)
				{
					// Scales each grid width to the page: widths 100, 50 and 50 on a 650-wide page
					// give 325, 162 and 162 after integer division.
					ColumnWidth[j-startColIndex] = TheDataGrid.ColWidths[j+FirstGridCol]*PageWidth/allcolumWidth;
					
					GridRangeInfo range;
					// Finds the covered range holding this cell; Right minus Left is the number of
					// extra columns it spans.
					TheDataGrid.CoveredRanges.Find(i+FirstGridRow, j+FirstGridCol, out range);
					
					int colRange = range.Right - range.Left;
					// A merged cell's box is this column's width times its span, so a 162-wide
					// column spanning three columns gets a 486-wide box.
					RectangleF TheCellRect = new RectangleF(Left, TopMargin + (((RowCount - this.initialRowCount)+1) * 
						(TheDataGrid.Font.SizeInPoints + kVerticalCellLeeway)) , 
						ColumnWidth[j-startColIndex] * (1 + colRange), TheDataGrid.Font.SizeInPoints + kVerticalCellLeeway);
					// An unmerged column scaled to zero width gets no text.
					if(colRange == 0)
					{
						if( ColumnWidth[j-startColIndex] > 0)
						{
							DrawText(g, TheRow[j].ToString() , TheDataGrid.Font, TheBrush, TheCellRect, TheStringFormat);
						}
					}
					else
						DrawText(g, TheRow[j].ToString() , TheDataGrid.Font, TheBrush, TheCellRect, TheStringFormat);   
					Bottom = (int)TheCellRect.Bottom;
					Left += ColumnWidth[j-startColIndex];
				}
				RowCount++;
				
				// Page-full test: a 1100-high page with top and bottom margins of 100 leaves 900,
				// so with 18-unit rows the 51st row (918) ends the page.
				if (RowCount * (TheDataGrid.Font.SizeInPoints + kVerticalCellLeeway) > PageHeight - (BottomMargin + TopMargin))
				{
					//i+1 mean row whose data does not fit in current page.
					startRowIndex = i + 1;
					DrawHorizontalLines(g,Lines);
					DrawVerticalGridLines(g,TheLinePen,ColumnWidth,Bottom,startColIndex);
					
					return true;
				}
			}
			DrawHorizontalLines(g,Lines);
			DrawVerticalGridLines(g,TheLinePen,ColumnWidth,Bottom,startColIndex);
			return false;
		}


		/// <summary>
		/// Rules the top margin and one horizontal line per saved row bottom across the printable
		/// width.
		/// </summary>
		private void DrawHorizontalLines(Graphics g, ArrayList lines)
		{
			Pen TheLinePen = new Pen(Color.Black);

			g.DrawLine(TheLinePen,LEFT_MARGIN,TopMargin,PageWidth + RIGHT_MARGIN,TopMargin);
			for(int i=0;i<lines.Count;i++)
			{
				g.DrawLine(TheLinePen,(float)LEFT_MARGIN ,(float)lines[i],(float)(PageWidth + RIGHT_MARGIN),(float)lines[i]);
			}
			
		}
		/// <summary>
		/// Walks the page's columns left to right, with xpos as the running offset from the left
		/// margin. A plain column gets a full-height line at its left edge, and the final slot gets
		/// the right border. When the column's cell in the first printed grid row is merged, the
		/// columns inside that merge are ruled only in header bands whose HeaderBottom entries are
		/// nonzero and whose matching covered range is unmerged, and below HeaderBottom[3] when the
		/// grid has more than three rows.
		/// </summary>
		private void DrawVerticalGridLines(Graphics g, Pen TheLinePen, int[] columnwidth, int bottom, int startColIndex)
		{
			int columnSize = columnwidth.Length;
			int xpos = 0;
			for (int h = 0; h < columnSize; )
			{
				if (h == columnSize - 1)
				{
					g.DrawLine(TheLinePen, PageWidth + RIGHT_MARGIN, TopMargin, PageWidth + RIGHT_MARGIN ,bottom);
					xpos += columnwidth[h];
					h++;
				}
				else
				{
					GridRangeInfo[] tempRange = new GridRangeInfo[4];
					// Covered ranges of this column in the first four grid rows of the printed
					// block.
					TheDataGrid.CoveredRanges.Find(FirstGridRow + 0, h + startColIndex + FirstGridCol, out tempRange[0]);
					TheDataGrid.CoveredRanges.Find(FirstGridRow + 1, h + startColIndex + FirstGridCol, out tempRange[1]); 
					TheDataGrid.CoveredRanges.Find(FirstGridRow + 2, h + startColIndex + FirstGridCol, out tempRange[2]); 
					TheDataGrid.CoveredRanges.Find(FirstGridRow + 3, h + startColIndex + FirstGridCol, out tempRange[3]); 
					int[] TheRange = new int[4];
					TheRange[0] = tempRange[0].Right - tempRange[0].Left;
					TheRange[1] = tempRange[1].Right - tempRange[1].Left;
					TheRange[2] = tempRange[2].Right - tempRange[2].Left;
					TheRange[3] = tempRange[3].Right - tempRange[3].Left;

					if(TheRange[0] == 0)
					{
						g.DrawLine(TheLinePen, LEFT_MARGIN + xpos, TopMargin, LEFT_MARGIN + xpos ,bottom);
						xpos += columnwidth[h];
						h++;
					}
					else
					{
						g.DrawLine(TheLinePen, LEFT_MARGIN + xpos, TopMargin, LEFT_MARGIN + xpos, bottom);
						xpos += columnwidth[h];
						h++;
						// Continues through the columns covered by the first-row merge, stopping
						// at the page's last slot.
						while (h + startColIndex + FirstGridCol <= tempRange[0].Right && h < columnSize) 
						{
							if (h == columnSize - 1)
							{
								g.DrawLine(TheLinePen, PageWidth + RIGHT_MARGIN, TopMargin, PageWidth + RIGHT_MARGIN ,bottom);
							}
							else
							{
								if(TheRange[3] == 0 && HeaderBottom[1] != 0)
								{
									g.DrawLine(TheLinePen, LEFT_MARGIN + xpos, HeaderBottom[0], LEFT_MARGIN + xpos, HeaderBottom[1]);
								}
								if(TheRange[2] == 0 && HeaderBottom[2] != 0)
								{
									g.DrawLine(TheLinePen, LEFT_MARGIN + xpos, HeaderBottom[1], LEFT_MARGIN + xpos, HeaderBottom[2]);
								}
								if(TheRange[1] == 0 && HeaderBottom[3] != 0)
								{
									g.DrawLine(TheLinePen, LEFT_MARGIN + xpos, HeaderBottom[2], LEFT_MARGIN + xpos, HeaderBottom[3]);
								}
								if(TheDataGrid.RowCount > 3)
									g.DrawLine(TheLinePen, LEFT_MARGIN + xpos, HeaderBottom[3], LEFT_MARGIN + xpos, bottom);
							}
							xpos += columnwidth[h];
							h++;
						}
					}
					
				}
			}
		}
		

		/// <summary>
		/// Centres the footer text along the bottom of its box, which starts BottomMargine above
		/// the page's lower edge and is kVerticalCellLeeway shorter than that margin.
		/// </summary>
		private void DrowFooter(Graphics g, int pageSize, int BottomMargine,  string footerString)
		{
			Font TheFont = new Font("Arial", 11);
			SolidBrush TheBrush = new SolidBrush(TheDataGrid.ForeColor);
			StringFormat TheStringFormat = new StringFormat();
			TheStringFormat.Alignment = StringAlignment.Center;
			TheStringFormat.LineAlignment = StringAlignment.Far;
			RectangleF TheBox = new RectangleF(LEFT_MARGIN, ThePrintDocument.DefaultPageSettings.Bounds.Height - BottomMargine ,
				PageWidth , BottomMargine - kVerticalCellLeeway);

			DrawText(g, footerString, TheFont, TheBrush, TheBox, TheStringFormat);

		}

		// On a printer the page unit is a hundredth of an inch; Mono's printer graphics lay a text
		// rectangle out in points whatever the page unit, so there the text is given in points.
		private void DrawText(Graphics g, string text, Font font, Brush brush, RectangleF box, StringFormat format)
		{
			// Print preview draws in the given units; a real printer gets the box scaled by 0.72,
			// because one hundredth of an inch is 0.72 points, so x = 100 becomes 72.
			if (ThePrintDocument.PrintController.IsPreview)
				g.DrawString(text, font, brush, box, format);
			else
			{
				GraphicsUnit unit = g.PageUnit;
				g.PageUnit = GraphicsUnit.Point;
				g.DrawString(text, font, brush, new RectangleF(box.X * 0.72f, box.Y * 0.72f, box.Width * 0.72f, box.Height * 0.72f), format);
				// Restores the page unit so later fills and lines keep using the original units.
				g.PageUnit = unit;
			}
		}

		/// <summary>
		/// Prints one page of columns startColIndex to endColIndex-1 and returns true while rows
		/// remain for another page.
		/// </summary>
		public bool DrawDataGrid(int startColIndex, int endColIndex,  Graphics g)
		{
			try
			{
				int strtRowIndex = this.startRowIndex;
				bool result = DrawGrid(startColIndex, endColIndex,strtRowIndex, endRowIndex, g );
				
					// The footer is drawn on every page, the last one included.
					DrowFooter(g, PageHeight, BottomMargin, _sFooterString);
				
				if(result == false)
				{
					// Rewinds so that the next print run starts again at the first table row.
					startRowIndex = 0;
				}
				
				return result;
			}
			catch(Exception ex)
			{
				// Any drawing failure is logged and returned as false, the same result as having
				// no more rows.
				Logger.LogMessage(typeof(GridControlPrintData),
					"DrawDataGrid:" + ex.Message,
					Logger.Level.PROD);
				return false;
			}
		}


	}
}
