/*
 * Supplies a read-only DataGrid column whose cell text is asked from the handler of EventGetText,
 * which receives the row's CurrencyManager, the row number and the column value. Paint fetches
 * that text on every draw and fills the cell with the table's normal or selection colors. Edit and
 * Abort do nothing and Commit always returns true, so the column never changes data.
 */
#region namespace
using System;
using System.Drawing;
using System.Windows.Forms;
#endregion

/// <summary>
/// Delegate for EventGetText
/// </summary>
/// <param name="rowSource">CurrencyManager.</param>
/// <param name="rowNum">Row number.</param>
/// <param name="rowData">Object with data.</param>
/// <returns>string</returns>
public delegate string DataGridEventColumnEvent(CurrencyManager rowSource, int rowNum, object rowData);

namespace Valnoria.LightRidge.ApplicationManager
{
	/// <summary>
	/// Custom Datagrid column
	/// </summary>
	public class DataGridEventColumn : DataGridColumnStyle
	{
		private event DataGridEventColumnEvent eGetText;

        /// <summary>
        /// Default constructor
        /// </summary>
        public DataGridEventColumn() : base()
        {
        }

		/// <summary>
		/// Occurs when a cell needs to be uppdated.
		/// </summary>
		/// <example>
		/// <code>
		/// dataGridTextBoxColumn.EventGetText += new DataGridEventColumnEvent(this.EventGetText);
		/// private string EventGetText(CurrencyManager rowSource, int rowNum, object rowData) 
		/// {
		/// 	return string.Empty;
		/// }
		/// </code>
		/// <param name="rowSource">CurrencyManager.</param>
		/// <param name="rowNum">Row number.</param>
		/// <param name="rowData">Object with data.</param>
		/// <returns>string</returns>
		/// </example>
		public event DataGridEventColumnEvent EventGetText
		{
			add {this.eGetText += value;}
			remove {this.eGetText-=value;}
		}

		private string OnGetText(CurrencyManager rowSource, int rowNum, object rowData)
		{
			try
			{
				// With no handler the event is null and the call throws, so the catch paints an
				// empty cell; a handler exception also gives empty text, and with several handlers
				// the last one's return value is used.
				return eGetText(rowSource,rowNum,rowData);
			}
			catch
			{
				return string.Empty;
			}
		}

		#region DataGridColumnStyle
		protected override void Abort(int rowNum)
		{
			
		}
		protected override void Edit(CurrencyManager source,
			int rowNum,
			Rectangle bounds,
			bool readOnly,
			string instantText,
			bool cellIsVisible)
		{
			
		}
		protected override bool Commit(CurrencyManager source, int rowNum)
		{
			return true;
		}
		protected override int GetMinimumHeight()
		{
			return 2;
		}
		protected override int GetPreferredHeight(Graphics g,
			object val)
		{
			// Two pixels above the font height match the 2-pixel offset that Paint applies to the
			// text.
			return FontHeight + 2;
		}
		protected override Size GetPreferredSize(Graphics g,
			object val)
		{
			// The width is a fixed 50 pixels whatever the value is.
			return new Size(50,FontHeight + 2);
		}
		protected override void Paint(Graphics g,
			Rectangle bounds,
			CurrencyManager source,
			int rowNum)
		{
			// The shorter overload always paints left to right.
			Paint(g,bounds,source,rowNum,false);
		}
		protected override void Paint(Graphics g,
			Rectangle bounds,
			CurrencyManager source,
			int rowNum,
			bool alignToRight)
		{
			string text = OnGetText(source,rowNum,GetColumnValueAtRow(source,rowNum));

			Brush backBrush = new SolidBrush(DataGridTableStyle.BackColor);
			Brush foreBrush = new SolidBrush(DataGridTableStyle.ForeColor);
			
			Rectangle rect = bounds;
			StringFormat format = new StringFormat();

			// Selected rows use the table's selection colors instead of its normal ones.
			if(DataGridTableStyle.DataGrid.IsSelected(rowNum))
			{
				backBrush = new SolidBrush(DataGridTableStyle.SelectionBackColor);
				foreBrush = new SolidBrush(DataGridTableStyle.SelectionForeColor);
			}
			if(alignToRight)
			{
				format.FormatFlags  = StringFormatFlags.DirectionRightToLeft;
			}
			switch(Alignment)
			{
				case HorizontalAlignment.Left:
					format.Alignment = StringAlignment.Near;
					break;
				case HorizontalAlignment.Right:
					format.Alignment = StringAlignment.Far;
					break;
				case HorizontalAlignment.Center:
					format.Alignment =  StringAlignment.Center;
					break;
			}
			format.FormatFlags = StringFormatFlags.NoWrap;
			g.FillRectangle(backBrush,rect);

			// Text starts 2 pixels below the top of the cell and the height shrinks by the same
			// amount, so the rectangle still ends at the bottom of the cell.
			rect.Offset(0,2);
			rect.Height -= 2;

			g.DrawString(text,DataGridTableStyle.DataGrid.Font,foreBrush,rect,format);

			format.Dispose();
		}
		#endregion
	}
}
