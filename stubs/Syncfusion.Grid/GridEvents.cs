// Stand-in for Syncfusion's grid family: the events a grid raises and what they carry.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms.Grid
{
    public class GridCellClickEventArgs : GridCellCancelEventArgs
    {
        public GridCellClickEventArgs(int rowIndex, int colIndex, MouseEventArgs e) : base(rowIndex, colIndex) { MouseEventArgs = e; }
        public MouseEventArgs MouseEventArgs { get; }
    }
    public delegate void GridCellClickEventHandler(object sender, GridCellClickEventArgs e);

    public class GridCellButtonClickedEventArgs : CancelEventArgs
    {
        public GridCellButtonClickedEventArgs(int rowIndex, int colIndex) { RowIndex = rowIndex; ColIndex = colIndex; }
        public int RowIndex { get; }
        public int ColIndex { get; }
    }
    public delegate void GridCellButtonClickedEventHandler(object sender, GridCellButtonClickedEventArgs e);

    public class GridCellTextEventArgs : EventArgs
    {
        public GridCellTextEventArgs(string text, GridStyleInfo style) { Text = text; Style = style; }
        public string Text { get; set; }
        public GridStyleInfo Style { get; }
        public bool Handled { get; set; }
    }
    public delegate void GridCellTextEventHandler(object sender, GridCellTextEventArgs e);

    public class GridQueryCellInfoEventArgs : EventArgs
    {
        public GridQueryCellInfoEventArgs(int rowIndex, int colIndex, GridStyleInfo style) { RowIndex = rowIndex; ColIndex = colIndex; Style = style; }
        public int RowIndex { get; }
        public int ColIndex { get; }
        public GridStyleInfo Style { get; }
        public bool Handled { get; set; }
    }
    public delegate void GridQueryCellInfoEventHandler(object sender, GridQueryCellInfoEventArgs e);

    public class GridSaveCellInfoEventArgs : GridQueryCellInfoEventArgs
    {
        public GridSaveCellInfoEventArgs(int rowIndex, int colIndex, GridStyleInfo style) : base(rowIndex, colIndex, style) { }
    }
    public delegate void GridSaveCellInfoEventHandler(object sender, GridSaveCellInfoEventArgs e);

    public class GridRangeMovingEventArgs : CancelEventArgs
    {
        public GridRangeMovingEventArgs(int from, int count, int target) { From = from; Count = count; Target = target; }
        public int From { get; set; }
        public int Count { get; set; }
        public int Target { get; set; }
        public bool Handled { get; set; }
        public bool Result { get; set; } = true;
    }
    public delegate void GridRangeMovingEventHandler(object sender, GridRangeMovingEventArgs e);

    public class GridRangeMovedEventArgs : EventArgs
    {
        public GridRangeMovedEventArgs(int from, int count, int target) { From = from; Count = count; Target = target; }
        public int From { get; }
        public int Count { get; }
        public int Target { get; }
    }
    public delegate void GridRangeMovedEventHandler(object sender, GridRangeMovedEventArgs e);

    public class GridCutPasteEventArgs : EventArgs
    {
        public bool Handled { get; set; }
        public bool Result { get; set; }
    }
    public delegate void GridCutPasteEventHandler(object sender, GridCutPasteEventArgs e);

    public class GridSelectionChangedEventArgs : EventArgs
    {
        public GridSelectionChangedEventArgs(GridRangeInfo range, GridSelectionReason reason) { Range = range; Reason = reason; }
        public GridRangeInfo Range { get; }
        public GridSelectionReason Reason { get; }
    }
    public delegate void GridSelectionChangedEventHandler(object sender, GridSelectionChangedEventArgs e);

    public class GridResizingColumnsEventArgs : CancelEventArgs
    {
        public GridResizingColumnsEventArgs(GridRangeInfo columns) { Columns = columns; }
        public GridRangeInfo Columns { get; }
    }
    public delegate void GridResizingColumnsEventHandler(object sender, GridResizingColumnsEventArgs e);

    public class GridActivateToolTipEventArgs : CancelEventArgs
    {
        public GridActivateToolTipEventArgs(int rowIndex, int colIndex, GridStyleInfo style) { RowIndex = rowIndex; ColIndex = colIndex; Style = style; }
        public int RowIndex { get; }
        public int ColIndex { get; }
        public GridStyleInfo Style { get; }
    }
    public delegate void GridActivateToolTipEventHandler(object sender, GridActivateToolTipEventArgs e);

    public class GridCurrentCellShowingDropDownEventArgs : CancelEventArgs
    {
        public System.Drawing.Size Size { get; set; }
    }
    public delegate void GridCurrentCellShowingDropDownEventHandler(object sender, GridCurrentCellShowingDropDownEventArgs e);

    public class GridCellCancelEventArgs : CancelEventArgs
    {
        public GridCellCancelEventArgs(int rowIndex, int colIndex) { RowIndex = rowIndex; ColIndex = colIndex; }
        public int RowIndex { get; }
        public int ColIndex { get; }
    }

    public class GridPrepareViewStyleInfoEventArgs : EventArgs
    {
        public GridPrepareViewStyleInfoEventArgs(int rowIndex, int colIndex, GridStyleInfo style) { RowIndex = rowIndex; ColIndex = colIndex; Style = style; }
        public int RowIndex { get; }
        public int ColIndex { get; }
        public GridStyleInfo Style { get; }
    }
    public delegate void GridPrepareViewStyleInfoEventHandler(object sender, GridPrepareViewStyleInfoEventArgs e);
}
