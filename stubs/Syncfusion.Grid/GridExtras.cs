// Stand-in for Syncfusion's grid family: the Excel-like comment tip of a cell, the drop-down button
// of a cell and the calendar drop-down cell.
using System;
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms.Grid
{
    /// <summary>The comment text shown as a tip over a cell; kept with the cell's style.</summary>
    public class GridExcelTipStyleProperties
    {
        readonly GridStyleInfo style;
        public GridExcelTipStyleProperties(GridStyleInfo style) { this.style = style; }
        public string ExcelTipText
        {
            get => style.GetValue<string>("ExcelTipText", null);
            set { style.SetValue("ExcelTipText", value); style.CellTipText = value ?? ""; }
        }
        public bool HasExcelTipText => style.HasValue("ExcelTipText");
        public void ResetExcelTipText() { style.ResetValue("ExcelTipText"); style.CellTipText = ""; }
    }

    /// <summary>The button at the right of a drop-down cell.</summary>
    public class GridCellComboBoxButton
    {
        public GridCellComboBoxButton(GridCellRendererBase renderer) { Renderer = renderer; }
        public GridCellRendererBase Renderer { get; }
    }

    public class GridDropDownMonthCalendarCellModel : GridDropDownCellModel
    {
        public GridDropDownMonthCalendarCellModel(GridModel grid) : base(grid) { }
        public override GridCellRendererBase CreateRenderer(GridControlBase control) => new GridDropDownMonthCalendarCellRenderer(control, this);
    }

    /// <summary>A cell whose drop-down picks a date.</summary>
    public class GridDropDownMonthCalendarCellRenderer : GridTextBoxCellRenderer
    {
        public GridDropDownMonthCalendarCellRenderer(GridControlBase grid, GridCellModelBase cellModel) : base(grid, cellModel) { }
        string text;
        /// <summary>The typed text; the cell's value is the DateTime it reads as (null while it reads as no date), as the calendar cell hands a DateTime.</summary>
        public override string ControlText { get => text ?? base.ControlText; set { DateTime d; text = value; ControlValue = DateTime.TryParse(value, out d) ? d : (object)null; } }
        protected override void OnInitialize(int rowIndex, int colIndex) { text = null; base.OnInitialize(rowIndex, colIndex); }
        public void SetTextBoxText(string text, bool setModified) { ControlText = text; if (!setModified) ResetModified(); }
    }
}
