// Stand-in for Syncfusion's grid family: the option values the project sets on its grids.
using System;

namespace Syncfusion.Windows.Forms.Grid
{
    [Flags]
    public enum GridSelectionFlags
    {
        None = 0, Cell = 1, Row = 2, Column = 4, Table = 8, Multiple = 16, Shift = 32, Keyboard = 64,
        AlphaBlend = 128, MixRangeType = 256, Alpha = 512, AlphaBlock = 1024, AlphaTyping = 2048, Alt = 4096, Control = 8192, Mouse = 16384,
        Numeric = 32768, Page = 65536, Range = 131072, Record = 262144, Region = 524288, Unit = 1048576,
        SingleRow = 2097152, SingleColumn = 4194304, MultiRow = 8388608, MultiColumns = 16777216, MultiRange = 33554432,
        CoveredCellsHideCurrentCell = 67108864, CoveredCellsAsRange = 134217728,
        TableDefault = Cell | Row | Column | Table | Multiple | Shift | Keyboard,
        Any = Cell | Row | Column | Table | Multiple | Shift | Keyboard | AlphaBlend,
    }

    public enum GridShowButtons { Hide, Show, ShowCurrentRow, ShowCurrentCell, ReserveSpace }
    public enum GridHorizontalAlignment { Left, Center, Right }
    public enum GridVerticalAlignment { Top, Middle, Bottom }
    public enum GridTextAlign { Default, Left, Right }
    public enum GridCellAppearance { Flat, Raised, Sunken }
    public enum GridDropDownStyle { Editable, Exclusive, AutoComplete }
    public enum GridBorderStyle { None, Solid, Dashed, Dotted, DashDot, DashDotDot, Raised, GridLines }
    public enum GridBorderWeight { ExtraThin, Thin, Medium, Thick, ExtraThick }
    public enum GridShowCurrentCellBorder { Hide, AlwaysVisible, GrayWhenLostFocus, HideAlways, Persistent }
    [Flags] public enum GridSortBehavior { None = 0, SingleClick = 1, DoubleClick = 2, ClickHeaderSortSingleColumn = 4, RefreshSetForAnySortRelatedActivity = 8 }
    public enum GridResizeCellsBehavior { None, ResizeSingle, InsideGrid, OutlineHeaders, OutlineBounds, ResizeAll }
    [Flags] public enum GridResizeToFitOptions { None = 0, IncludeHeaders = 1, NoShrinkSize = 2, ResizeCoveredCells = 4 }
    public enum GridScrollCurrentCellReason { Any, Every, MoveTo, Activate }
    public enum GridSelectionReason { SetCurrentCell, Click, MouseMove, MouseUp, ArrowKey, SelectAll, SelectRange, CommandMethod, CurrentCellChanged }
    public enum GridRangeInfoType { Empty, Cells, Rows, Cols, Table }
    public enum GridMergeCellDirection { None, ColumnsInRow, RowsInColumn, Both }
    public enum GridScrollbarMode { Automatic, Enabled, Disabled, Shared }
    public enum GridBackgroundImageMode { Normal, Stretch, Tiled }
    public enum GridLineType { Default, ForeColor }

    /// <summary>Names of the built-in cell types.</summary>
    public static class GridCellTypeName
    {
        /// <summary>
        /// Only the header name is defined in this stub; Syncfusion's class also names the other
        /// built-in cell types, such as TextBox, CheckBox and ComboBox.
        /// </summary>
        public const string Header = "Header";
    }
}
