// Stand-in for Syncfusion's grid family: the data of a grid (cells, row and column styles and sizes, hidden and
// covered cells, selections) apart from the control that shows it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using Syncfusion.Styles;

namespace Syncfusion.Windows.Forms.Grid
{
    public class GridBaseStyle
    {
        public GridBaseStyle(string name) { Name = name; }
        public string Name { get; }
        public GridStyleInfo StyleInfo { get; } = new GridStyleInfo();
    }

    public class GridBaseStylesMap
    {
        readonly Dictionary<string, GridBaseStyle> map = new Dictionary<string, GridBaseStyle>(StringComparer.OrdinalIgnoreCase);
        public GridBaseStylesMap()
        {
            foreach (var n in new[] { "Standard", "Header", "Row Header", "Column Header" }) map[n] = new GridBaseStyle(n);
            this["Header"].StyleInfo.BaseStyle = "Standard";
            this["Row Header"].StyleInfo.BaseStyle = "Header";
            this["Column Header"].StyleInfo.BaseStyle = "Header";
            this["Header"].StyleInfo.CellType = "Header";
            this["Header"].StyleInfo.BackColor = SystemColors.Control;
            this["Header"].StyleInfo.HorizontalAlignment = GridHorizontalAlignment.Center;
        }
        public bool Contains(string name) => name != null && map.ContainsKey(name);
        public GridBaseStyle this[string name]
        {
            get { GridBaseStyle s; if (!map.TryGetValue(name, out s)) map[name] = s = new GridBaseStyle(name); return s; }
        }
        internal void Wire(GridModel model) { foreach (var s in map.Values) s.StyleInfo.Model = model; }
    }

    /// <summary>Widths of columns or heights of rows, with a default size for those not set.</summary>
    public class GridRowColSizeIndexer
    {
        readonly GridModel model;
        readonly bool cols;
        readonly Dictionary<int, int> sizes = new Dictionary<int, int>();
        internal GridRowColSizeIndexer(GridModel model, bool cols, int dflt) { this.model = model; this.cols = cols; DefaultSize = dflt; }
        public int DefaultSize { get; set; }
        public int this[int index] { get => GetSize(index); set => SetSize(index, value); }
        public int GetSize(int index)
        {
            if (cols ? model.IsColHidden(index) : model.IsRowHidden(index)) return 0;
            int s; return sizes.TryGetValue(index, out s) ? s : DefaultSize;
        }
        public void SetSize(int index, int size) { sizes[index] = Math.Max(0, size); model.OnChanged(); }
        public void SetRange(int from, int to, int size) { for (int i = from; i <= to; i++) sizes[i] = size; model.OnChanged(); }
        internal void Move(int from, int count, int target) => GridModel.MoveKeys(sizes, from, count, target);
        /// <summary>Sizes the columns (rows) of the range to the widest (tallest) text in them.</summary>
        public bool ResizeToFit(GridRangeInfo range) => ResizeToFit(range, GridResizeToFitOptions.None);
        public bool ResizeToFit(GridRangeInfo range, GridResizeToFitOptions options)
        {
            var r = range.ExpandRange((options & GridResizeToFitOptions.IncludeHeaders) != 0 ? 0 : 1, 0, model.RowCount, model.ColCount);
            using (var bmp = new Bitmap(1, 1))
            using (var g = Graphics.FromImage(bmp))
            {
                int first = cols ? r.Left : r.Top, last = cols ? r.Right : r.Bottom;
                for (int i = first; i <= last; i++)
                {
                    int need = 0;
                    int from = cols ? r.Top : r.Left, to = cols ? r.Bottom : r.Right;
                    for (int j = from; j <= to; j++)
                    {
                        var st = cols ? model[j, i] : model[i, j];
                        var sz = g.MeasureString(st.Text, st.GdipFont);
                        need = Math.Max(need, (int)Math.Ceiling(cols ? sz.Width : sz.Height) + 6);
                    }
                    if ((options & GridResizeToFitOptions.NoShrinkSize) != 0) need = Math.Max(need, GetSize(i));
                    sizes[i] = need;
                }
            }
            model.OnChanged();
            return true;
        }
    }

    /// <summary>Rows or columns as a whole: header and frozen counts, moving and removing.</summary>
    public class GridModelRowColOperations
    {
        readonly GridModel model;
        readonly bool cols;
        internal GridModelRowColOperations(GridModel model, bool cols) { this.model = model; this.cols = cols; }
        public int HeaderCount { get; set; }
        public int FrozenCount { get; set; }
        /// <summary>The width of each column (or height of each row), by index.</summary>
        public GridRowColSizeIndexer Size => cols ? model.ColWidths : model.RowHeights;
        public void FreezeRange(int from, int to) { FrozenCount = to; model.OnChanged(); }
        public void UnfreezeRange(int from, int to) { FrozenCount = Math.Min(FrozenCount, from - 1); model.OnChanged(); }
        public bool MoveRange(int from, int count, int target) => cols ? model.MoveCols(from, count, target) : model.MoveRows(from, count, target);
        public bool RemoveRange(int from, int to) => cols ? model.RemoveCols(from, to) : model.RemoveRows(from, to);
        public bool InsertRange(int index, int count) => cols ? model.InsertCols(index, count) : model.InsertRows(index, count);
    }

    public class GridRowHidden { public GridRowHidden(int index) { Index = index; } public int Index { get; } public bool Hide { get; set; } = true; }
    public class GridColHidden { public GridColHidden(int index) { Index = index; } public int Index { get; } public int ColIndex => Index; public bool Hide { get; set; } = true; }

    public class GridRowHiddenCollection : List<GridRowHidden>
    {
        internal Action Changed;
        public new void Add(GridRowHidden h) { base.Add(h); Changed?.Invoke(); }
        public new void Clear() { base.Clear(); Changed?.Invoke(); }
    }
    public class GridColHiddenCollectionEnumerator : IEnumerator<GridColHidden>
    {
        readonly List<GridColHidden> list;
        int i = -1;
        internal GridColHiddenCollectionEnumerator(List<GridColHidden> list) { this.list = new List<GridColHidden>(list); }
        public GridColHidden Current => list[i];
        object IEnumerator.Current => Current;
        public bool MoveNext() => ++i < list.Count;
        public void Reset() => i = -1;
        public void Dispose() { }
    }

    public class GridColHiddenCollection : List<GridColHidden>
    {
        public new GridColHiddenCollectionEnumerator GetEnumerator() => new GridColHiddenCollectionEnumerator(this);
        internal Action Changed;
        public new void Add(GridColHidden h) { base.Add(h); Changed?.Invoke(); }
        public new void Clear() { base.Clear(); Changed?.Invoke(); }
    }

    /// <summary>Columns hidden by name (for grids whose columns have names).</summary>
    public class GridHideColsByName
    {
        readonly Dictionary<string, bool> hidden = new Dictionary<string, bool>(StringComparer.OrdinalIgnoreCase);
        readonly Action changed;
        internal GridHideColsByName(Action changed) { this.changed = changed; }
        public bool this[string name] { get { bool b; return hidden.TryGetValue(name, out b) && b; } set { hidden[name] = value; changed?.Invoke(); } }
        public bool this[int col] { get => this[col.ToString()]; set => this[col.ToString()] = value; }
    }

    public class GridCoveredRangesCollection : GridRangeInfoList
    {
        public new void Add(GridRangeInfo r) { RemoveAll(x => x.IntersectsWith(r)); base.Add(r); }
        public void AddRange(GridRangeInfo[] ranges) { foreach (var r in ranges) Add(r); }
    }

    public class GridModelOptions
    {
        public bool ExcelLikeSelectionFrame { get; set; }
        public bool ExcelLikeCurrentCell { get; set; }
        public GridBorderStyle DefaultGridBorderStyle { get; set; } = GridBorderStyle.Solid;
        public GridSelectionFlags AllowSelection { get; set; } = GridSelectionFlags.Any;
        public bool WrapCellBehavior { get; set; }
        public bool ActivateCurrentCellBehavior { get; set; }
    }

    public class GridProperties
    {
        public Color BackgroundColor { get; set; } = SystemColors.AppWorkspace;
        public Color GridLineColor { get; set; } = SystemColors.ControlDark;
        public bool RowHeaders { get; set; } = true;
        public bool ColHeaders { get; set; } = true;
        public bool Buttons3D { get; set; } = true;
        public bool DisplayHorzLines { get; set; } = true;
        public bool DisplayVertLines { get; set; } = true;
        public bool MarkColHeader { get; set; }
        public bool MarkRowHeader { get; set; }
    }

    /// <summary>Undo of cell changes: kept as a switch only; the grids here record no history.</summary>
    public class GridCommandStack
    {
        public bool Enabled { get; set; }
        /// <summary>
        /// Undo and Redo have empty bodies in this stub, whatever Enabled is set to. Syncfusion's
        /// command stack, when enabled, undoes the last recorded change and redoes an undone one.
        /// </summary>
        public void Undo() { }
        public void Redo() { }
    }

    /// <summary>The stored values of one cell's style.</summary>
    public class GridStyleInfoStore
    {
        readonly GridStyleInfo style;
        public GridStyleInfoStore(GridStyleInfo style) { this.style = style; }
        public StyleInfoProperty FindStyleInfoProperty(string name) => new StyleInfoProperty(name, typeof(object));
        public object GetValue(StyleInfoProperty property) => style.GetValue<object>(property.PropertyName, null);
    }

    /// <summary>The grid's data: cell styles by row and column, on top of row, column and table styles.</summary>
    public class GridModel : Component
    {
        readonly Dictionary<long, GridStyleInfo> cells = new Dictionary<long, GridStyleInfo>();
        readonly Dictionary<int, GridStyleInfo> rowStyles = new Dictionary<int, GridStyleInfo>();
        readonly Dictionary<int, GridStyleInfo> colStyles = new Dictionary<int, GridStyleInfo>();
        int rowCount, colCount;

        public GridModel()
        {
            BaseStylesMap = new GridBaseStylesMap();
            BaseStylesMap.Wire(this);
            TableStyle = new GridStyleInfo { Model = this, BaseStyle = "Standard" };
            ColWidths = new GridRowColSizeIndexer(this, true, 65);
            RowHeights = new GridRowColSizeIndexer(this, false, 19);
            Rows = new GridModelRowColOperations(this, false) { HeaderCount = 0 };
            Cols = new GridModelRowColOperations(this, true) { HeaderCount = 0 };
            RowHiddenEntries = new GridRowHiddenCollection { Changed = OnChanged };
            ColHiddenEntries = new GridColHiddenCollection { Changed = OnChanged };
            HideCols = new GridHideColsByName(OnChanged);
            CellModels = new GridCellModelCollection(this);
            Selections = new GridModelSelections(this);
            CurrentCellInfo = new GridCurrentCellInfo(this);
            Data = new GridData(this);
        }

        internal event EventHandler ModelChanged;
        internal void OnChanged() => ModelChanged?.Invoke(this, EventArgs.Empty);

        /// <summary>The control that shows this model, where one does.</summary>
        public GridControlBase ActiveGridView { get; internal set; }

        public GridBaseStylesMap BaseStylesMap { get; }
        public GridModel Model => this;
        public GridStyleInfo TableStyle { get; }
        public GridModelOptions Options { get; } = new GridModelOptions();
        public GridProperties Properties { get; } = new GridProperties();
        public GridCommandStack CommandStack { get; } = new GridCommandStack();
        public GridRowColSizeIndexer ColWidths { get; }
        public GridRowColSizeIndexer RowHeights { get; }
        public GridModelRowColOperations Rows { get; }
        public GridModelRowColOperations Cols { get; }
        public GridRowHiddenCollection RowHiddenEntries { get; }
        public GridColHiddenCollection ColHiddenEntries { get; }
        public GridHideColsByName HideCols { get; }
        public GridCoveredRangesCollection CoveredRanges { get; } = new GridCoveredRangesCollection();
        public GridCellModelCollection CellModels { get; }
        public GridModelSelections Selections { get; }
        public GridRangeInfoList SelectedRanges => Selections.Ranges;
        public GridCurrentCellInfo CurrentCellInfo { get; }
        public GridData Data { get; }
        public bool ReadOnly { get; set; }
        public bool IgnoreReadOnly { get; set; }
        public bool NumberedRowHeaders { get; set; } = true;
        public bool NumberedColHeaders { get; set; } = true;

        public event GridQueryCellInfoEventHandler QueryCellInfo;
        public event GridSaveCellInfoEventHandler SaveCellInfo;
        public event GridCutPasteEventHandler ClipboardPaste;
        public event GridRangeMovingEventHandler RowsMoving, ColsMoving;
        public event GridRangeMovedEventHandler RowsMoved, ColsMoved;

        public int RowCount { get => rowCount; set { rowCount = Math.Max(0, value); OnChanged(); } }
        public int ColCount { get => colCount; set { colCount = Math.Max(0, value); OnChanged(); } }

        static long Key(int row, int col) => ((long)row << 32) | (uint)col;

        public GridStyleInfo RowStyle(int row) => Styles(rowStyles, row, TableStyle);
        public GridStyleInfo ColStyle(int col) => Styles(colStyles, col, TableStyle);
        GridStyleInfo Styles(Dictionary<int, GridStyleInfo> d, int i, GridStyleInfo fb)
        {
            GridStyleInfo s;
            if (!d.TryGetValue(i, out s)) d[i] = s = new GridStyleInfo { Model = this, BaseStyleInfo = fb };
            return s;
        }

        /// <summary>The cell's style; a grid that makes its cells' styles (the grouping grid) gives them here.</summary>
        public GridStyleInfo this[int row, int col] => CellStyle(row, col);
        protected internal virtual GridStyleInfo CellStyle(int row, int col) => Stored(row, col);

        /// <summary>The cell's own style: the values stored for it, falling back to its column, row and table styles.</summary>
        internal GridStyleInfo Stored(int row, int col)
        {
            GridStyleInfo s;
            if (!cells.TryGetValue(Key(row, col), out s))
            {
                s = new GridStyleInfo { Model = this, CellIdentity = new GridStyleInfoIdentity(this, row, col) };
                cells[Key(row, col)] = s;
            }
            if (s.BaseStyleInfo == null) s.BaseStyleInfo = HeaderStyle(row, col);
            return s;
        }

        GridStyleInfo HeaderStyle(int row, int col)
        {
            if (row < 0 || col < 0) return TableStyle;
            var baseStyle = row <= Rows.HeaderCount ? (col <= Cols.HeaderCount ? "Header" : "Column Header") : col <= Cols.HeaderCount ? "Row Header" : null;
            var inner = colStyles.ContainsKey(col) ? colStyles[col] : rowStyles.ContainsKey(row) ? rowStyles[row] : TableStyle;
            if (colStyles.ContainsKey(col) && rowStyles.ContainsKey(row)) colStyles[col].BaseStyleInfo = rowStyles[row];
            else if (colStyles.ContainsKey(col)) colStyles[col].BaseStyleInfo = TableStyle;
            if (baseStyle == null) return inner;
            var hs = new GridStyleInfo { Model = this, BaseStyleInfo = inner };
            hs.BaseStyle = baseStyle;
            return hs;
        }

        /// <summary>The style the grid shows for a cell: the stored style after the QueryCellInfo handlers have had it.</summary>
        public GridStyleInfo GetViewStyle(int row, int col)
        {
            var s = this[row, col];
            var h = QueryCellInfo;
            if (h != null)
            {
                var copy = new GridStyleInfo { Model = this, BaseStyleInfo = s, CellIdentity = s.CellIdentity };
                h(this, new GridQueryCellInfoEventArgs(row, col, copy));
                return copy;
            }
            return s;
        }

        internal void SaveCell(int row, int col, GridStyleInfo style)
        {
            var e = new GridSaveCellInfoEventArgs(row, col, style);
            SaveCellInfo?.Invoke(this, e);
            if (!e.Handled) Stored(row, col).ModifyStyle(style, StyleModifyType.Override);
            OnChanged();
        }

        public void ChangeCells(GridRangeInfo range, GridStyleInfo style) => ChangeCells(range, style, StyleModifyType.Override);
        public void ChangeCells(GridRangeInfo range, GridStyleInfo style, StyleModifyType mt)
        {
            var r = range.ExpandRange(0, 0, RowCount, ColCount);
            for (int i = r.Top; i <= r.Bottom; i++)
                for (int j = r.Left; j <= r.Right; j++)
                    Stored(i, j).ModifyStyle(style, mt);
            OnChanged();
        }

        /// <summary>
        /// The clearStyle argument is ignored in this stub: every cell in the range loses its whole
        /// stored style, values and formatting alike. In Syncfusion, passing false clears only the
        /// cell values and keeps the formatting.
        /// </summary>
        public void ClearCells(GridRangeInfo range, bool clearStyle)
        {
            var r = range.ExpandRange(0, 0, RowCount, ColCount);
            for (int i = r.Top; i <= r.Bottom; i++)
                for (int j = r.Left; j <= r.Right; j++)
                    cells.Remove(Key(i, j));
            OnChanged();
        }

        public bool IsRowHidden(int row) => RowHiddenEntries.Exists(h => h.Index == row && h.Hide);
        /// <summary>The column whose header (row 0) shows this name, or -1.</summary>
        public int NameToColIndex(string name)
        {
            for (int c = 0; c <= ColCount; c++) if (string.Equals(this[0, c].Text, name, StringComparison.OrdinalIgnoreCase)) return c;
            return -1;
        }
        public bool IsColHidden(int col) => ColHiddenEntries.Exists(h => h.Index == col && h.Hide) || HideCols[col];

        internal bool RaiseClipboardPaste()
        {
            var e = new GridCutPasteEventArgs();
            ClipboardPaste?.Invoke(this, e);
            return e.Handled;
        }

        internal static void MoveKeys<T>(Dictionary<int, T> d, int from, int count, int target)
        {
            var moved = new Dictionary<int, T>();
            foreach (var kv in d)
            {
                int i = kv.Key, n = Shift(i, from, count, target);
                moved[n] = kv.Value;
            }
            d.Clear();
            foreach (var kv in moved) d[kv.Key] = kv.Value;
        }

        /// <summary>Where index <paramref name="i"/> goes when <paramref name="count"/> lines at <paramref name="from"/> move to <paramref name="target"/>.</summary>
        internal static int Shift(int i, int from, int count, int target)
        {
            if (i >= from && i < from + count) return target + (i - from);
            if (target > from) { if (i >= from + count && i < target + count) return i - count; }
            else if (i >= target && i < from) return i + count;
            return i;
        }

        void MoveCells(bool cols, int from, int count, int target)
        {
            var moved = new Dictionary<long, GridStyleInfo>();
            foreach (var kv in cells)
            {
                int r = (int)(kv.Key >> 32), c = (int)(kv.Key & 0xffffffff);
                if (cols) c = Shift(c, from, count, target); else r = Shift(r, from, count, target);
                kv.Value.CellIdentity = new GridStyleInfoIdentity(this, r, c);
                kv.Value.BaseStyleInfo = null;
                moved[Key(r, c)] = kv.Value;
            }
            cells.Clear();
            foreach (var kv in moved) cells[kv.Key] = kv.Value;
        }

        public bool MoveRows(int from, int count, int target)
        {
            var e = new GridRangeMovingEventArgs(from, count, target);
            RowsMoving?.Invoke(this, e);
            if (e.Cancel) return false;
            MoveCells(false, e.From, e.Count, e.Target);
            MoveKeys(rowStyles, e.From, e.Count, e.Target);
            RowHeights.Move(e.From, e.Count, e.Target);
            RowsMoved?.Invoke(this, new GridRangeMovedEventArgs(e.From, e.Count, e.Target));
            OnChanged();
            return true;
        }

        public bool MoveCols(int from, int count, int target)
        {
            var e = new GridRangeMovingEventArgs(from, count, target);
            ColsMoving?.Invoke(this, e);
            if (e.Cancel) return false;
            MoveCells(true, e.From, e.Count, e.Target);
            MoveKeys(colStyles, e.From, e.Count, e.Target);
            ColWidths.Move(e.From, e.Count, e.Target);
            ColsMoved?.Invoke(this, new GridRangeMovedEventArgs(e.From, e.Count, e.Target));
            OnChanged();
            return true;
        }

        public bool RemoveRows(int top, int bottom)
        {
            int n = bottom - top + 1;
            if (n <= 0) return false;
            MoveRows(top, n, RowCount - n + 1);
            var keys = new List<long>(cells.Keys);
            foreach (var k in keys) if ((int)(k >> 32) > RowCount - n) cells.Remove(k);
            RowCount -= n;
            return true;
        }

        public bool RemoveCols(int left, int right)
        {
            int n = right - left + 1;
            if (n <= 0) return false;
            MoveCols(left, n, ColCount - n + 1);
            var keys = new List<long>(cells.Keys);
            foreach (var k in keys) if ((int)(k & 0xffffffff) > ColCount - n) cells.Remove(k);
            ColCount -= n;
            return true;
        }

        public bool InsertRows(int index, int count)
        {
            RowCount += count;
            MoveRows(RowCount - count + 1, count, index);
            return true;
        }

        public bool InsertCols(int index, int count)
        {
            ColCount += count;
            MoveCols(ColCount - count + 1, count, index);
            return true;
        }
    }

    /// <summary>The selected ranges of a grid.</summary>
    public class GridModelSelections
    {
        readonly GridModel model;
        internal GridModelSelections(GridModel model) { this.model = model; }
        public GridRangeInfoList Ranges { get; } = new GridRangeInfoList();
        internal event GridSelectionChangedEventHandler SelectionChanged;
        public void Add(GridRangeInfo r) { Ranges.Add(r); Raise(r, GridSelectionReason.SelectRange); }
        public void Remove(GridRangeInfo r) { Ranges.Remove(r); Raise(r, GridSelectionReason.SelectRange); }
        public void Clear() { Clear(true); }
        /// <summary>The selected rows as row ranges.</summary>
        public GridRangeInfoList GetSelectedRows(bool rangeRowsOnly, bool considerCurrentCell)
        {
            GridRangeInfoList all;
            GetSelectedRanges(out all, considerCurrentCell);
            var res = new GridRangeInfoList();
            foreach (var r in all) if (!rangeRowsOnly || r.IsRows) res.Add(r.IsCols || r.IsTable ? GridRangeInfo.Rows(1, model.RowCount) : GridRangeInfo.Rows(r.Top, r.Bottom));
            return res;
        }
        public GridRangeInfoList GetSelectedCols(bool rangeColsOnly, bool considerCurrentCell)
        {
            GridRangeInfoList all;
            GetSelectedRanges(out all, considerCurrentCell);
            var res = new GridRangeInfoList();
            foreach (var r in all) if (!rangeColsOnly || r.IsCols) res.Add(r.IsRows || r.IsTable ? GridRangeInfo.Cols(1, model.ColCount) : GridRangeInfo.Cols(r.Left, r.Right));
            return res;
        }
        public void Clear(bool clearCurrentCell) { Ranges.Clear(); Raise(GridRangeInfo.Empty, GridSelectionReason.SelectRange); }
        public void SelectRange(GridRangeInfo r, bool select) { if (select) Add(r); else Remove(r); }
        public void ChangeSelection(GridRangeInfo oldRange, GridRangeInfo newRange) => ChangeSelection(oldRange, newRange, false);
        public void ChangeSelection(GridRangeInfo oldRange, GridRangeInfo newRange, bool keepOld)
        {
            if (!keepOld && newRange.Equals(oldRange) && Ranges.Contains(newRange)) return; // nothing changes, nothing is raised
            if (!keepOld && oldRange != null) Ranges.Remove(oldRange);
            Ranges.Add(newRange);
            Raise(newRange, GridSelectionReason.SelectRange);
        }
        /// <summary>The selected ranges; with the current cell when nothing else is selected and <paramref name="considerCurrentCell"/>.</summary>
        public bool GetSelectedRanges(out GridRangeInfoList ranges, bool considerCurrentCell)
        {
            ranges = new GridRangeInfoList(Ranges);
            var cc = model.CurrentCellInfo;
            if (ranges.Count == 0 && considerCurrentCell && cc.RowIndex >= 0 && cc.ColIndex >= 0 && (cc.RowIndex > 0 || cc.ColIndex > 0))
                ranges.Add(GridRangeInfo.Cell(cc.RowIndex, cc.ColIndex));
            return ranges.Count > 0;
        }
        /// <summary>The range the user's mouse gesture selects: it takes the place of the gesture's range so far (of all
        /// ranges unless <paramref name="keepOthers"/>), raised with the gesture's reason.</summary>
        internal void SelectByUser(GridRangeInfo old, GridRangeInfo r, bool keepOthers, GridSelectionReason reason)
        {
            if (keepOthers) Ranges.Remove(old); else Ranges.Clear();
            Ranges.Add(r);
            Raise(r, reason);
        }
        internal void Raise(GridRangeInfo r, GridSelectionReason reason) { SelectionChanged?.Invoke(model, new GridSelectionChangedEventArgs(r, reason)); model.OnChanged(); }
    }

    public class GridCurrentCellInfo
    {
        readonly GridModel model;
        internal GridCurrentCellInfo(GridModel model) { this.model = model; }
        public int RowIndex { get; internal set; } = -1;
        public int ColIndex { get; internal set; } = -1;
        public GridControlBase GridView => model.ActiveGridView;
    }

    /// <summary>Sorting of a plain grid's rows by one column.</summary>
    public class GridData
    {
        readonly GridModel model;
        internal GridData(GridModel model) { this.model = model; }
        /// <summary>Sorts the rows below <paramref name="headerRows"/> by the values in column <paramref name="col"/>.</summary>
        public void SortByColumn(int col, ListSortDirection direction) => SortByColumn(col, direction, model.Rows.HeaderCount);
        public void SortByColumn(int col, ListSortDirection direction, int headerRows)
        {
            int first = headerRows + 1, last = model.RowCount;
            if (last <= first) return;
            var rows = new List<int>();
            for (int r = first; r <= last; r++) rows.Add(r);
            rows.Sort((a, b) =>
            {
                int c = Compare(model[a, col].CellValue, model[b, col].CellValue);
                if (c == 0) c = a.CompareTo(b);
                return direction == ListSortDirection.Descending ? -c : c;
            });
            var snapshot = new Dictionary<int, List<GridStyleInfo>>();
            for (int i = 0; i < rows.Count; i++)
            {
                var list = new List<GridStyleInfo>();
                for (int c = 0; c <= model.ColCount; c++) list.Add(new GridStyleInfo(model[rows[i], c]));
                snapshot[first + i] = list;
            }
            foreach (var kv in snapshot)
                for (int c = 0; c <= model.ColCount; c++)
                {
                    var cell = model[kv.Key, c];
                    cell.Clear();
                    cell.ModifyStyle(kv.Value[c], StyleModifyType.Override);
                }
            model.OnChanged();
        }

        internal static int Compare(object a, object b)
        {
            if (a == null || a is DBNull) return b == null || b is DBNull ? 0 : -1;
            if (b == null || b is DBNull) return 1;
            double x, y;
            if (double.TryParse(Convert.ToString(a), out x) && double.TryParse(Convert.ToString(b), out y)) return x.CompareTo(y);
            if (a is IComparable ca && a.GetType() == b.GetType()) return ca.CompareTo(b);
            return string.Compare(Convert.ToString(a), Convert.ToString(b), StringComparison.CurrentCultureIgnoreCase);
        }
    }
}
