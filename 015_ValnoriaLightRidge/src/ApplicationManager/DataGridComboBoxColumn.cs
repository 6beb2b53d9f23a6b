/*
 * Grid column style that shows and edits its cells through one hidden combo box shared by every
 * row of the column. Cells store the combo box's value and are painted with the text that
 * GetDisplayText returns for it, or with NullText for null and DBNull. Edit places the combo box
 * over the cell. A choice made by the user marks the column as editing, and Commit writes
 * SelectedValue back only in that case, while Abort discards it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Valnoria.LightRidge.ApplicationManager
{
	/// <summary>
	/// DataGrid column that stores the ValueMember of its combo box and shows the matching
	/// DisplayMember text; editing a cell drops the combo box over it and writes the chosen value
	/// back when the edit is committed.
	/// </summary>
	public class DataGridComboBoxColumn : DataGridColumnStyle
	{
		public DataGridComboBox comboBox;
		private bool _isEditing;

		public DataGridComboBoxColumn() : base()
		{
			comboBox = new DataGridComboBox();
			comboBox.Visible = false;
			comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			// Only a choice made by the user raises this event, so setting SelectedValue in Edit
			// does not mark the cell as changed.
			comboBox.SelectionChangeCommitted += new EventHandler(comboBox_SelectionChangeCommitted);
		}

		private void comboBox_SelectionChangeCommitted(object sender, EventArgs e)
		{
			_isEditing = true;
			// Tells the grid that the cell is being edited, so the grid will later call Commit or
			// Abort.
			base.ColumnStartedEditing(comboBox);
		}

		private string GetText(object value)
		{
			if(value == null || value == DBNull.Value)
				return NullText;
			return comboBox.GetDisplayText(value);
		}

		protected override void Abort(int rowNum)
		{
			_isEditing = false;
			comboBox.Hide();
			Invalidate();
		}

		protected override bool Commit(CurrencyManager dataSource, int rowNum)
		{
			comboBox.Hide();
			// Leaving a cell without making a choice writes nothing back, and the stored value
			// stays as it was.
			if(!_isEditing)
				return true;
			_isEditing = false;
			try
			{
				SetColumnValueAtRow(dataSource, rowNum, comboBox.SelectedValue);
			}
			catch
			{
				// A value the data source rejects is dropped, and returning false tells the grid
				// that the commit failed.
				Abort(rowNum);
				return false;
			}
			Invalidate();
			return true;
		}

		protected override void Edit(CurrencyManager source, int rowNum, Rectangle bounds, bool readOnly, string displayText, bool cellIsVisible)
		{
			// Read-only cells and cells scrolled out of view are not edited.
			if(readOnly || ReadOnly || !cellIsVisible)
				return;
			object value = GetColumnValueAtRow(source, rowNum);
			// For a null or DBNull cell, the combo box keeps the selection left by the previous
			// edit.
			if(value != null && value != DBNull.Value)
				comboBox.SelectedValue = value;
			// The combo box becomes a child of the grid on the first edit, so the cell bounds it
			// receives are in grid coordinates.
			if(comboBox.Parent != DataGridTableStyle.DataGrid)
				comboBox.Parent = DataGridTableStyle.DataGrid;
			comboBox.Bounds = bounds;
			comboBox.Visible = true;
			comboBox.BringToFront();
			comboBox.Focus();
		}

		protected override int GetMinimumHeight()
		{
			return comboBox.PreferredHeight;
		}

		protected override int GetPreferredHeight(Graphics g, object value)
		{
			return comboBox.PreferredHeight;
		}

		protected override Size GetPreferredSize(Graphics g, object value)
		{
			Size size = Size.Ceiling(g.MeasureString(GetText(value), DataGridTableStyle.DataGrid.Font));
			// Adds 20 px to the measured text: text 63.4 px wide becomes 64 after Ceiling and 84
			// in all.
			size.Width += 20;
			return size;
		}

		protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum)
		{
			Paint(g, bounds, source, rowNum, false);
		}

		protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum, bool alignToRight)
		{
			// Uses a white background and black text by default.
			Paint(g, bounds, source, rowNum, Brushes.White, Brushes.Black, alignToRight);
		}

		protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum, Brush backBrush, Brush foreBrush, bool alignToRight)
		{
			string text = GetText(GetColumnValueAtRow(source, rowNum));
			g.FillRectangle(backBrush, bounds);
			// The text is inset 2 px from the cell's top-left corner.
			RectangleF textBounds = new RectangleF(bounds.X + 2, bounds.Y + 2, bounds.Width - 2, bounds.Height - 2);
			g.DrawString(text, DataGridTableStyle.DataGrid.Font, foreBrush, textBounds);
		}
	}
}
