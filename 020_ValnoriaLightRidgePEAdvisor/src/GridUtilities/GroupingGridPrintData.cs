using System;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Valnoria.Utils.MessageLogger;

namespace Valnoria.LightRidge.PEAdvisor.GridUtilities
{
	/// <summary>
	/// Prints the DataTable that GridGroupingPrint builds from a grouping grid, one page per
	/// DrawDataGrid call, for the columns the caller picked for the page. Column widths are the
	/// table descriptor's, scaled so the page's columns fill the printable width; the first line of
	/// every page holds the column names.
	/// </summary>
	public class GroupingGridPrintData
	{
		private const int kVerticalCellLeeway = 10;
		private GridGroupingControl TheGrid;
		private GridTableDescriptor TheTableDescriptor;
		private PrintDocument ThePrintDocument;
		private DataTable TheTable;
		private int PageHeight;
		private int TopMargin;
		private int BottomMargin;
		private int LEFT_MARGIN;
		private int startRowIndex = 0;

		public int PageWidth;
		public int RowCount = 0;
		public int PageNumber = 1;

		public GroupingGridPrintData(GridGroupingControl aGrid, GridTableDescriptor aTableDescriptor,
			PrintDocument aPrintDocument, DataTable aTable)
		{
			TheGrid = aGrid;
			TheTableDescriptor = aTableDescriptor;
			ThePrintDocument = aPrintDocument;
			TheTable = aTable;
			// The page setup dialog has no settings before its first use; .NET's PrintDocument takes
			// that null as new default settings, Mono's keeps it.
			if (ThePrintDocument.DefaultPageSettings == null)
				ThePrintDocument.DefaultPageSettings = new PageSettings();
			PageHeight = ThePrintDocument.DefaultPageSettings.Landscape ? ThePrintDocument.DefaultPageSettings.PaperSize.Width : ThePrintDocument.DefaultPageSettings.PaperSize.Height;
			TopMargin = ThePrintDocument.DefaultPageSettings.Margins.Top;
			BottomMargin = ThePrintDocument.DefaultPageSettings.Margins.Bottom;
			LEFT_MARGIN = ThePrintDocument.DefaultPageSettings.Margins.Left;
			PageWidth = (ThePrintDocument.DefaultPageSettings.Landscape ? ThePrintDocument.DefaultPageSettings.PaperSize.Height : ThePrintDocument.DefaultPageSettings.PaperSize.Width) - LEFT_MARGIN - ThePrintDocument.DefaultPageSettings.Margins.Right;
		}

		/// <summary>
		/// Draws the rows that fit on this page for columns startColIndex to endColIndex - 1. It
		/// returns true while rows remain, so the caller prints the same columns on the next page;
		/// when the rows are done the next call starts again at the first row.
		/// </summary>
		public bool DrawDataGrid(int startColIndex, int endColIndex, Graphics g)
		{
			try
			{
				float rowHeight = TheGrid.Font.SizeInPoints + kVerticalCellLeeway;
				int[] columnWidth = new int[endColIndex - startColIndex];
				int allColumnWidth = 0;
				for (int j = startColIndex; j < endColIndex; j++)
					allColumnWidth += TheTableDescriptor.Columns[j].Width;
				for (int j = startColIndex; j < endColIndex; j++)
					columnWidth[j - startColIndex] = allColumnWidth == 0 ? 0 : TheTableDescriptor.Columns[j].Width * PageWidth / allColumnWidth;

				SolidBrush theBrush = new SolidBrush(TheGrid.ForeColor);
				Pen theLinePen = new Pen(Color.Black, 1);
				StringFormat theStringFormat = new StringFormat();
				theStringFormat.Trimming = StringTrimming.EllipsisCharacter;

				float top = TopMargin;
				DrawRow(g, startColIndex, columnWidth, top, rowHeight, theBrush, theStringFormat, null);
				g.DrawLine(theLinePen, LEFT_MARGIN, top, LEFT_MARGIN + PageWidth, top);
				top += rowHeight;
				g.DrawLine(theLinePen, LEFT_MARGIN, top, LEFT_MARGIN + PageWidth, top);

				RowCount = 0;
				for (int i = startRowIndex; i < TheTable.Rows.Count; i++)
				{
					// The page is full once the next row would reach the bottom margin.
					if (top + rowHeight > PageHeight - BottomMargin)
					{
						DrawColumnLines(g, theLinePen, columnWidth, top);
						startRowIndex = i;
						return true;
					}
					DrawRow(g, startColIndex, columnWidth, top, rowHeight, theBrush, theStringFormat, TheTable.Rows[i]);
					top += rowHeight;
					g.DrawLine(theLinePen, LEFT_MARGIN, top, LEFT_MARGIN + PageWidth, top);
					RowCount++;
				}
				DrawColumnLines(g, theLinePen, columnWidth, top);
				startRowIndex = 0;
				return false;
			}
			catch (Exception ex)
			{
				Logger.LogMessage(typeof(GroupingGridPrintData),
					"DrawDataGrid:" + ex.Message,
					Logger.Level.PROD);
				return false;
			}
		}

		/// <summary>
		/// Draws one line of cells; a null row draws the column names.
		/// </summary>
		private void DrawRow(Graphics g, int startColIndex, int[] columnWidth, float top, float rowHeight,
			Brush brush, StringFormat format, DataRow row)
		{
			float left = LEFT_MARGIN;
			for (int j = 0; j < columnWidth.Length; j++)
			{
				if (columnWidth[j] > 0)
				{
					string text = row == null ? TheTable.Columns[startColIndex + j].ColumnName : row[startColIndex + j].ToString();
					// On a printer the page unit is a hundredth of an inch; Mono's printer graphics lay a text
					// rectangle out in points whatever the page unit, so there the cell is given in points.
					if (ThePrintDocument.PrintController.IsPreview)
						g.DrawString(text, TheGrid.Font, brush, new RectangleF(left, top, columnWidth[j], rowHeight), format);
					else
					{
						GraphicsUnit unit = g.PageUnit;
						g.PageUnit = GraphicsUnit.Point;
						g.DrawString(text, TheGrid.Font, brush, new RectangleF(left * 0.72f, top * 0.72f, columnWidth[j] * 0.72f, rowHeight * 0.72f), format);
						g.PageUnit = unit;
					}
				}
				left += columnWidth[j];
			}
		}

		private void DrawColumnLines(Graphics g, Pen pen, int[] columnWidth, float bottom)
		{
			float left = LEFT_MARGIN;
			g.DrawLine(pen, left, TopMargin, left, bottom);
			for (int j = 0; j < columnWidth.Length; j++)
			{
				left += columnWidth[j];
				g.DrawLine(pen, left, TopMargin, left, bottom);
			}
		}
	}
}
