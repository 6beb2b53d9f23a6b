// Stand-in for Syncfusion's grid family: a block of cells, rows, columns or the whole table, and lists of them.
using System;
using System.Collections.Generic;

namespace Syncfusion.Windows.Forms.Grid
{
    public class GridRangeInfo
    {
        GridRangeInfo(GridRangeInfoType type, int top, int left, int bottom, int right)
        {
            RangeType = type;
            Top = Math.Min(top, bottom); Bottom = Math.Max(top, bottom);
            Left = Math.Min(left, right); Right = Math.Max(left, right);
        }

        public static readonly GridRangeInfo Empty = new GridRangeInfo(GridRangeInfoType.Empty, 0, 0, 0, 0);
        public static GridRangeInfo Cell(int row, int col) => new GridRangeInfo(GridRangeInfoType.Cells, row, col, row, col);
        public static GridRangeInfo Cells(int top, int left, int bottom, int right) => new GridRangeInfo(GridRangeInfoType.Cells, top, left, bottom, right);
        public static GridRangeInfo Row(int row) => new GridRangeInfo(GridRangeInfoType.Rows, row, 0, row, 0);
        public static GridRangeInfo Rows(int top, int bottom) => new GridRangeInfo(GridRangeInfoType.Rows, top, 0, bottom, 0);
        public static GridRangeInfo Col(int col) => new GridRangeInfo(GridRangeInfoType.Cols, 0, col, 0, col);
        public static GridRangeInfo Cols(int left, int right) => new GridRangeInfo(GridRangeInfoType.Cols, 0, left, 0, right);
        public static GridRangeInfo Table() => new GridRangeInfo(GridRangeInfoType.Table, 0, 0, 0, 0);

        public GridRangeInfoType RangeType { get; }
        public int Top { get; }
        public int Left { get; }
        public int Bottom { get; }
        public int Right { get; }
        public bool IsEmpty => RangeType == GridRangeInfoType.Empty;
        public bool IsCells => RangeType == GridRangeInfoType.Cells;
        public bool IsRows => RangeType == GridRangeInfoType.Rows;
        public bool IsCols => RangeType == GridRangeInfoType.Cols;
        public bool IsTable => RangeType == GridRangeInfoType.Table;
        /// <summary>The rows (columns) the range spans: none for the empty range.</summary>
        public int Height => IsEmpty ? 0 : Bottom - Top + 1;
        public int Width => IsEmpty ? 0 : Right - Left + 1;

        /// <summary>The same range as cells of a grid with this many rows and columns.</summary>
        public GridRangeInfo ExpandRange(int minRow, int minCol, int maxRow, int maxCol)
        {
            switch (RangeType)
            {
                case GridRangeInfoType.Rows: return Cells(Top, minCol, Bottom, maxCol);
                case GridRangeInfoType.Cols: return Cells(minRow, Left, maxRow, Right);
                case GridRangeInfoType.Table: return Cells(minRow, minCol, maxRow, maxCol);
                default: return this;
            }
        }

        public bool Contains(GridRangeInfo r)
        {
            if (r == null || IsEmpty || r.IsEmpty) return false;
            if (IsTable) return true;
            bool rowsIn = IsCols || (r.Top >= Top && r.Bottom <= Bottom && !r.IsCols && !r.IsTable);
            bool colsIn = IsRows || (r.Left >= Left && r.Right <= Right && !r.IsRows && !r.IsTable);
            return rowsIn && colsIn;
        }

        public bool IntersectsWith(GridRangeInfo r)
        {
            if (r == null || IsEmpty || r.IsEmpty) return false;
            bool rows = IsCols || IsTable || r.IsCols || r.IsTable || (r.Top <= Bottom && r.Bottom >= Top);
            bool cols = IsRows || IsTable || r.IsRows || r.IsTable || (r.Left <= Right && r.Right >= Left);
            return rows && cols;
        }

        public override bool Equals(object obj)
        {
            var r = obj as GridRangeInfo;
            return r != null && r.RangeType == RangeType && r.Top == Top && r.Left == Left && r.Bottom == Bottom && r.Right == Right;
        }
        public override int GetHashCode() => ((int)RangeType * 31 + Top) * 31 + Left ^ (Bottom << 8) ^ (Right << 16);
        public override string ToString()
        {
            switch (RangeType)
            {
                case GridRangeInfoType.Cells: return "R" + Top + "C" + Left + ":R" + Bottom + "C" + Right;
                case GridRangeInfoType.Rows: return "R" + Top + ":R" + Bottom;
                case GridRangeInfoType.Cols: return "C" + Left + ":C" + Right;
                case GridRangeInfoType.Table: return "T";
                default: return "Empty";
            }
        }
    }

    public class GridRangeInfoList : List<GridRangeInfo>
    {
        public GridRangeInfoList() { }
        public GridRangeInfoList(IEnumerable<GridRangeInfo> ranges) : base(ranges) { }
        /// <summary>The ranges written out, as in "R1C1:R2C2;R4".</summary>
        public string Info => string.Join(";", ConvertAll(r => r.ToString()));
        public GridRangeInfo ActiveRange => Count > 0 ? this[Count - 1] : GridRangeInfo.Empty;
        public bool AnyRangeContains(GridRangeInfo r) => Exists(x => x.Contains(r));
        public bool AnyRangeIntersects(GridRangeInfo r) => Exists(x => x.IntersectsWith(r));
        public GridRangeInfo FindRange(int row, int col)
        {
            var cell = GridRangeInfo.Cell(row, col);
            return Find(x => x.Contains(cell)) ?? GridRangeInfo.Empty;
        }
        public bool Find(int row, int col, out GridRangeInfo range)
        {
            range = FindRange(row, col);
            return !range.IsEmpty;
        }
        public new void Remove(GridRangeInfo r) { RemoveAll(x => x.Equals(r)); }
    }
}
