// Stand-in for Syncfusion's grid family: the control that shows a grid model, paints its cells plainly and raises
// the cell click, current cell and selection events.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms.Grid
{
    /// <summary>The cell that has the focus, and its editing.</summary>
    public class GridCurrentCell
    {
        readonly GridControlBase grid;
        GridCellRendererBase renderer;
        internal GridCurrentCell(GridControlBase grid) { this.grid = grid; }
        public int RowIndex => grid.Model.CurrentCellInfo.RowIndex;
        public int ColIndex => grid.Model.CurrentCellInfo.ColIndex;
        public bool IsActive => RowIndex >= 0 && ColIndex >= 0;
        public bool HasCurrentCell => IsActive;
        public bool IsEditing { get; private set; }
        public bool IsModified => renderer != null && renderer.IsModified;
        public GridCellRendererBase Renderer => IsActive ? renderer : null;
        public GridCellModelBase Model => Renderer?.Model;
        public void ScrollInView() { if (IsActive) grid.ScrollCellInView(RowIndex, ColIndex); }
        public void ScrollInView(GridScrollCurrentCellReason reason) => ScrollInView();
        public GridRangeInfo RangeInfo => IsActive ? GridRangeInfo.Cell(RowIndex, ColIndex) : GridRangeInfo.Empty;

        public bool MoveTo(int rowIndex, int colIndex) => MoveTo(rowIndex, colIndex, GridSetCurrentCellOptions.None);
        /// <summary>
        /// The options are ignored: SetFocus does not focus and ScrollInView does not scroll, as
        /// they do in the grid.
        /// </summary>
        public bool MoveTo(int rowIndex, int colIndex, GridSetCurrentCellOptions options)
        {
            if (IsActive && !Deactivate(false)) return false;
            return Activate(rowIndex, colIndex);
        }
        public bool Activate(int rowIndex, int colIndex)
        {
            grid.Model.CurrentCellInfo.RowIndex = rowIndex;
            grid.Model.CurrentCellInfo.ColIndex = colIndex;
            renderer = grid.GetCellRenderer(rowIndex, colIndex);
            renderer.Initialize(rowIndex, colIndex);
            grid.OnCurrentCellActivated();
            grid.Invalidate();
            return true;
        }
        public bool Activate() => IsActive;
        public bool Reactivate() { int r = RowIndex, c = ColIndex; return r >= 0 && Deactivate(false) && Activate(r, c); }
        public bool BeginEdit(bool focusCellControl) => BeginEdit();
        public bool BeginEdit()
        {
            if (!IsActive || IsEditing) return IsEditing;
            var style = grid.Model[RowIndex, ColIndex];
            if ((style.ReadOnly || grid.Model.ReadOnly) && !grid.Model.IgnoreReadOnly) return false;
            if (grid.RaiseCancel(grid.currentCellStartEditing)) return false;
            IsEditing = true;
            renderer.Initialize(RowIndex, ColIndex);
            return true;
        }
        /// <summary>Saves the edited value into the cell and leaves edit mode.</summary>
        public bool EndEdit()
        {
            if (!IsEditing) return true;
            if (!ConfirmChanges()) return false;
            IsEditing = false;
            grid.Invalidate();
            return true;
        }
        public bool ConfirmChanges() => ConfirmChanges(true);
        public bool ConfirmChanges(bool closeDropDown)
        {
            if (renderer == null || !renderer.IsModified) return true;
            if (grid.RaiseCancel(grid.currentCellValidating)) return false;
            if (grid.RaiseCancel(grid.currentCellAcceptedChanges)) return false;
            renderer.SaveChanges();
            grid.RaiseEvent(grid.currentCellValidated);
            grid.RaiseEvent(grid.currentCellEditingComplete);
            return true;
        }
        public void RejectChanges() { if (renderer != null && IsActive) renderer.Initialize(RowIndex, ColIndex); IsEditing = false; grid.Invalidate(); }
        public bool Deactivate(bool discardChanges)
        {
            if (!discardChanges && !EndEdit()) return false;
            IsEditing = false;
            grid.Model.CurrentCellInfo.RowIndex = grid.Model.CurrentCellInfo.ColIndex = -1;
            renderer = null;
            grid.Invalidate();
            return true;
        }
        public void ResetCurrentCellWithoutDeactivate() { IsEditing = false; if (renderer != null && IsActive) renderer.Initialize(RowIndex, ColIndex); }
        public void Refresh() { if (renderer != null && IsActive && !IsEditing) renderer.Initialize(RowIndex, ColIndex); grid.Invalidate(); }
        public void CloseDropDown(PopupCloseType how) { Renderer?.ClosePopup(); grid.RaiseCloseDropDown(how); }
        public void ShowDropDown() { if (Renderer != null) Renderer.ShowDropDown(); else grid.RaiseShowingDropDown(new GridCurrentCellShowingDropDownEventArgs()); }
        public bool Lock() => true;
        public void Unlock() { }
    }

    public enum GridSetCurrentCellOptions { None, SetFocus, ScrollInView, BeginEndUpdate }

    public class GridControlBase : Control, ISupportInitialize
    {
        /// <summary>The designer brackets its settings with these; nothing here waits for EndInit.</summary>
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        GridModel model;
        int updateDepth;
        readonly Dictionary<string, GridCellRendererBase> renderers = new Dictionary<string, GridCellRendererBase>(StringComparer.OrdinalIgnoreCase);
        int topRow = 1, leftCol = 1;

        public GridControlBase() : this(new GridModel()) { }
        public GridControlBase(GridModel model)
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            BackColor = SystemColors.Window;
            CurrentCell = new GridCurrentCell(this);
            Model = model;
            hScroll.ValueChanged += (s, e) => LeftColIndex = Model.Cols.FrozenCount + 1 + hScroll.Value;
            Controls.Add(hScroll);
        }
        /// <summary>Another view of a shown grid (a nested table's control in a grouping grid): its model, current cell and renderers are that grid's.</summary>
        internal GridControlBase(GridControlBase grid) { model = grid.model; CurrentCell = grid.CurrentCell; viewOf = grid; }
        readonly GridControlBase viewOf;

        // Shown when the columns are wider than the grid: its value is the number of columns scrolled out on the left.
        readonly HScrollBar hScroll = new HScrollBar { Dock = DockStyle.Bottom, Visible = false, Minimum = 0, SmallChange = 1, LargeChange = 1 };

        /// <summary>Shows the horizontal scroll bar while the columns overflow, scrolling up to the last column's showing whole.</summary>
        void UpdateHScroll()
        {
            int first = Model.Cols.FrozenCount + 1, width = ClientSize.Width;
            for (int c = 0; c < first && c <= Model.ColCount; c++) if (ShowCol(c)) width -= Model.ColWidths.GetSize(c);
            int last = Model.ColCount;
            for (int w = 0; last >= first && w + Model.ColWidths.GetSize(last) <= width; last--) w += Model.ColWidths.GetSize(last);
            int max = Math.Max(0, last + 1 - first);
            if (hScroll.Maximum != max) hScroll.Maximum = max;
            int value = Math.Max(0, Math.Min(max, leftCol - first));
            if (hScroll.Value != value) hScroll.Value = value;
            if (hScroll.Visible != max > 0) hScroll.Visible = max > 0;
            if (max == 0 && leftCol != first) leftCol = first;
        }

        public GridModel Model
        {
            get => model;
            set
            {
                if (model != null) { model.ModelChanged -= ModelChanged; model.Selections.SelectionChanged -= OnSelectionChanged; }
                model = value ?? new GridModel();
                model.ActiveGridView = this;
                model.ModelChanged += ModelChanged;
                model.Selections.SelectionChanged += OnSelectionChanged;
                model.RowsMoving += (s, e) => { if (model == s) RowsMoving?.Invoke(this, e); };
                model.ColsMoving += (s, e) => { if (model == s) ColsMoving?.Invoke(this, e); };
                model.RowsMoved += (s, e) => { if (model == s) RowsMoved?.Invoke(this, e); };
                model.ColsMoved += (s, e) => { if (model == s) ColsMoved?.Invoke(this, e); };
                renderers.Clear();
                Invalidate();
            }
        }
        void ModelChanged(object sender, EventArgs e) { if (updateDepth == 0) Invalidate(); }

        public GridCurrentCell CurrentCell { get; }
        public MouseControllerDispatcher MouseControllerDispatcher { get; } = new MouseControllerDispatcher();
        public virtual int RowCount { get => Model.RowCount; set => Model.RowCount = value; }
        public virtual int ColCount { get => Model.ColCount; set => Model.ColCount = value; }
        public GridRowColSizeIndexer ColWidths => Model.ColWidths;
        public GridRowColSizeIndexer RowHeights => Model.RowHeights;
        public GridModelRowColOperations Rows => Model.Rows;
        public GridModelRowColOperations Cols => Model.Cols;
        public GridBaseStylesMap BaseStylesMap => Model.BaseStylesMap;
        public GridCellModelCollection CellModels => Model.CellModels;
        public GridModelSelections Selections => Model.Selections;
        public GridCoveredRangesCollection CoveredRanges => Model.CoveredRanges;
        public GridRowHiddenCollection RowHiddenEntries => Model.RowHiddenEntries;
        public GridColHiddenCollection ColHiddenEntries => Model.ColHiddenEntries;
        public GridProperties Properties => Model.Properties;
        public GridCommandStack CommandStack => Model.CommandStack;
        public GridData Data => Model.Data;
        public GridModelOptions Options => Model.Options;
        public bool ReadOnly { get => Model.ReadOnly; set => Model.ReadOnly = value; }
        public bool NumberedRowHeaders { get => Model.NumberedRowHeaders; set { Model.NumberedRowHeaders = value; Invalidate(); } }
        public bool NumberedColHeaders { get => Model.NumberedColHeaders; set { Model.NumberedColHeaders = value; Invalidate(); } }
        public bool ExcelLikeSelectionFrame { get => Model.Options.ExcelLikeSelectionFrame; set => Model.Options.ExcelLikeSelectionFrame = value; }
        public bool ExcelLikeCurrentCell { get => Model.Options.ExcelLikeCurrentCell; set => Model.Options.ExcelLikeCurrentCell = value; }
        public GridBorderStyle DefaultGridBorderStyle { get => Model.Options.DefaultGridBorderStyle; set => Model.Options.DefaultGridBorderStyle = value; }
        public GridSelectionFlags AllowSelection { get => Model.Options.AllowSelection; set => Model.Options.AllowSelection = value; }
        public bool AllowDragSelectedRows { get; set; }
        public bool AllowDragSelectedCols { get; set; }
        public bool SmartSizeBox { get; set; }
        public bool ScrollFrozen { get; set; }
        public SizeGripStyle SizeGripStyle { get; set; }
        public GridScrollbarMode HScrollBehavior { get; set; }
        public GridScrollbarMode VScrollBehavior { get; set; }
        public GridResizeCellsBehavior ResizeColsBehavior { get; set; }
        public GridResizeCellsBehavior ResizeRowsBehavior { get; set; }
        /// <summary>Kept for the callers; this grid scrolls and resizes by whole cells.</summary>
        public bool HScrollPixel { get; set; }
        public bool VScrollPixel { get; set; }
        public int MinResizeColSize { get; set; }
        public int MinResizeRowSize { get; set; }
        public GridShowCurrentCellBorder ShowCurrentCellBorderBehavior { get; set; }
        public GridStyleInfo TableStyle => Model.TableStyle;
        /// <summary>
        /// This stub has no vertical scroll bar, unlike the grid, so the top row moves only through
        /// this setter, the mouse wheel and ScrollCellInView; the setter does not cap the value at
        /// the row count.
        /// </summary>
        public int TopRowIndex { get => topRow; set { topRow = Math.Max(Model.Rows.FrozenCount + 1, value); Invalidate(); } }
        public int LeftColIndex { get => leftCol; set { leftCol = Math.Max(Model.Cols.FrozenCount + 1, value); Invalidate(); } }

        public GridStyleInfo this[int row, int col] => Model[row, col];
        public GridStyleInfoIndexer RowStyles => new GridStyleInfoIndexer(Model.RowStyle);
        public GridStyleInfoIndexer ColStyles => new GridStyleInfoIndexer(Model.ColStyle);

        public event GridCellClickEventHandler CellClick, CellDoubleClick;
        public event GridCellButtonClickedEventHandler CellButtonClicked;
        public event GridSelectionChangedEventHandler SelectionChanged;
        /// <summary>
        /// ResizingColumns and ActivateToolTip are never raised in this stub, which has no resizing
        /// by mouse and no tool tips; the resize behaviours and minimum sizes above are only
        /// stored.
        /// </summary>
        public event GridResizingColumnsEventHandler ResizingColumns;
        public event GridActivateToolTipEventHandler ActivateToolTip;
        public event GridCurrentCellShowingDropDownEventHandler CurrentCellShowingDropDown;
        public event GridPrepareViewStyleInfoEventHandler PrepareViewStyleInfo;
        public event PopupClosedEventHandler CurrentCellCloseDropDown;
        public event KeyEventHandler CurrentCellKeyDown;
        public event GridCellTextEventHandler SaveCellText;
        /// <summary>Lets the handlers take the typed text; true when one of them did.</summary>
        internal bool RaiseSaveCellText(string text, GridStyleInfo style)
        {
            var e = new GridCellTextEventArgs(text, style);
            SaveCellText?.Invoke(this, e);
            return e.Handled;
        }
        public BorderStyle BorderStyle { get; set; }
        public event KeyPressEventHandler CurrentCellKeyPress;
        internal CancelEventHandler currentCellStartEditing, currentCellChanging, currentCellValidating, currentCellAcceptedChanges, currentCellMoving;
        internal EventHandler currentCellValidated, currentCellEditingComplete, currentCellActivated, currentCellMoved, currentCellChanged;
        public event CancelEventHandler CurrentCellStartEditing { add => currentCellStartEditing += value; remove => currentCellStartEditing -= value; }
        public event CancelEventHandler CurrentCellChanging { add => currentCellChanging += value; remove => currentCellChanging -= value; }
        public event CancelEventHandler CurrentCellValidating { add => currentCellValidating += value; remove => currentCellValidating -= value; }
        public event CancelEventHandler CurrentCellAcceptedChanges { add => currentCellAcceptedChanges += value; remove => currentCellAcceptedChanges -= value; }
        public event EventHandler CurrentCellValidated { add => currentCellValidated += value; remove => currentCellValidated -= value; }
        public event EventHandler CurrentCellEditingComplete { add => currentCellEditingComplete += value; remove => currentCellEditingComplete -= value; }
        public event EventHandler CurrentCellActivated { add => currentCellActivated += value; remove => currentCellActivated -= value; }
        public event EventHandler CurrentCellChanged { add => currentCellChanged += value; remove => currentCellChanged -= value; }
        public event GridQueryCellInfoEventHandler QueryCellInfo { add => Model.QueryCellInfo += value; remove => Model.QueryCellInfo -= value; }
        public event GridSaveCellInfoEventHandler SaveCellInfo { add => Model.SaveCellInfo += value; remove => Model.SaveCellInfo -= value; }
        /// <summary>The model's moves, raised with the control as sender, as the grid raises them.</summary>
        public event GridRangeMovingEventHandler RowsMoving, ColsMoving;
        public event GridRangeMovedEventHandler RowsMoved, ColsMoved;
        public event GridCutPasteEventHandler ClipboardPaste { add => Model.ClipboardPaste += value; remove => Model.ClipboardPaste -= value; }

        internal bool RaiseCancel(CancelEventHandler h) { if (h == null) return false; var e = new CancelEventArgs(); h(this, e); return e.Cancel; }
        internal void RaiseEvent(EventHandler h) => h?.Invoke(this, EventArgs.Empty);
        internal void OnCurrentCellActivated() { RaiseEvent(currentCellActivated); RaiseEvent(currentCellChanged); }
        internal void RaiseCloseDropDown(PopupCloseType how) => CurrentCellCloseDropDown?.Invoke(this, new PopupClosedEventArgs(how));
        internal void RaiseShowingDropDown(GridCurrentCellShowingDropDownEventArgs e) => CurrentCellShowingDropDown?.Invoke(this, e);
        void OnSelectionChanged(object sender, GridSelectionChangedEventArgs e) => SelectionChanged?.Invoke(this, e);

        public void BeginUpdate() { updateDepth++; }
        public void BeginUpdate(BeginUpdateOptions options) { updateDepth++; }
        public void EndUpdate() => EndUpdate(true);
        public void EndUpdate(bool invalidate) { if (updateDepth > 0) updateDepth--; if (updateDepth == 0 && invalidate) Invalidate(); }
        public bool IsUpdateLocked => updateDepth > 0;
        public virtual void ResetVolatileData() { Invalidate(); }
        public void RefreshRange(GridRangeInfo range) { Invalidate(); }
        public void RefreshRange(GridRangeInfo range, bool flag) { Invalidate(); }
        public void InvalidateRange(GridRangeInfo range) { Invalidate(); }
        public void ScrollCellInView(int row, int col)
        {
            // Only a row above the view scrolls in, unlike the grid, so moving down past the
            // bottom row shown leaves the current cell out of sight.
            if (row > Model.Rows.FrozenCount && row < topRow) TopRowIndex = row;
            // A column left of the view, or past its right edge, scrolls in.
            if (col > Model.Cols.FrozenCount && col < leftCol) LeftColIndex = col;
            while (col > leftCol && ColRight(col) > ClientSize.Width) LeftColIndex = leftCol + 1;
        }
        int ColRight(int col)
        {
            int right = 0;
            foreach (var c in VisibleCols()) { if (!ShowCol(c)) continue; right += Model.ColWidths.GetSize(c); if (c == col) break; }
            return right;
        }
        public void ScrollCellInView(GridRangeInfo range) => ScrollCellInView(range.Top, range.Left);

        /// <summary>The renderer for the type of the given cell (one per type and grid).</summary>
        public GridCellRendererBase GetCellRenderer(int rowIndex, int colIndex)
        {
            if (viewOf != null) return viewOf.GetCellRenderer(rowIndex, colIndex);
            string type = Model[rowIndex, colIndex].CellType ?? "TextBox";
            GridCellRendererBase r;
            if (!renderers.TryGetValue(type, out r))
            {
                renderers[type] = r = Model.CellModels[type].CreateRenderer(this);
                // Escape in the open drop-down's list closes it, as in the grid's combo box; Enter takes the highlighted
                // choice as its click does and then ends the edit as Enter in a text cell does (an add-new row adds its record).
                if (r is GridComboBoxCellRenderer cb) cb.ListBoxPart.KeyDown += (s, e) =>
                {
                    if (e.KeyCode == Keys.Escape) CurrentCell.CloseDropDown(PopupCloseType.Canceled);
                    if (e.KeyCode != Keys.Enter) return;
                    if (cb.ListBoxPart.SelectedIndex < 0) CurrentCell.CloseDropDown(PopupCloseType.Canceled);
                    else cb.ListBoxMouseUp(s, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                    OnKeyDown(e);
                };
            }
            return r;
        }

        /// <summary>The style the grid shows for the cell: QueryCellInfo, then PrepareViewStyleInfo handlers may change it.</summary>
        public virtual GridStyleInfo GetViewStyleInfo(int row, int col)
        {
            var s = Model.GetViewStyle(row, col);
            if (row == 0 && col > 0 && Model.NumberedColHeaders && !s.HasValue("CellValue") && s.CellValue == null) { s = new GridStyleInfo(s) { Model = Model, BaseStyleInfo = s }; s.CellValue = ColumnName(col); }
            if (col == 0 && row > 0 && Model.NumberedRowHeaders && s.CellValue == null) { s = new GridStyleInfo(s) { Model = Model, BaseStyleInfo = s }; s.CellValue = row.ToString(); }
            PrepareViewStyleInfo?.Invoke(this, new GridPrepareViewStyleInfoEventArgs(row, col, s));
            return s;
        }

        static string ColumnName(int col)
        {
            string s = "";
            for (int c = col; c > 0; c = (c - 1) / 26) s = (char)('A' + (c - 1) % 26) + s;
            return s;
        }

        IEnumerable<int> VisibleRows()
        {
            for (int r = 0; r <= Model.Rows.FrozenCount && r <= Model.RowCount; r++) yield return r;
            for (int r = Math.Max(topRow, Model.Rows.FrozenCount + 1); r <= Model.RowCount; r++) yield return r;
        }
        IEnumerable<int> VisibleCols()
        {
            for (int c = 0; c <= Model.Cols.FrozenCount && c <= Model.ColCount; c++) yield return c;
            for (int c = Math.Max(leftCol, Model.Cols.FrozenCount + 1); c <= Model.ColCount; c++) yield return c;
        }

        bool ShowRow(int r) => r > 0 || Model.Properties.ColHeaders;
        bool ShowCol(int c) => c > 0 || Model.Properties.RowHeaders;

        /// <summary>The bounds of a cell on the control (empty when it is scrolled out or hidden).</summary>
        public Rectangle RangeInfoToRectangle(GridRangeInfo range)
        {
            // Only the range's top-left cell is measured, so a range of several cells, or a
            // covered range, gives that one cell's bounds, where the grid gives the bounds of the
            // whole range.
            if (viewOf != null) return viewOf.RangeInfoToRectangle(range);
            int y = 0;
            foreach (var r in VisibleRows())
            {
                if (!ShowRow(r)) continue;
                int h = Model.RowHeights.GetSize(r);
                if (r == range.Top)
                {
                    int x = 0;
                    foreach (var c in VisibleCols())
                    {
                        if (!ShowCol(c)) continue;
                        int w = Model.ColWidths.GetSize(c);
                        if (c == range.Left) return new Rectangle(x, y, w, h);
                        x += w;
                    }
                }
                y += h;
            }
            return Rectangle.Empty;
        }

        public bool PointToRowCol(Point pt, out int rowIndex, out int colIndex) => PointToRowCol(pt, out rowIndex, out colIndex, -1);
        public bool PointToRowCol(Point pt, out int rowIndex, out int colIndex, int allowHiddenCells)
        {
            if (viewOf != null) return viewOf.PointToRowCol(pt, out rowIndex, out colIndex, allowHiddenCells);
            rowIndex = colIndex = -1;
            int y = 0;
            foreach (var r in VisibleRows())
            {
                if (!ShowRow(r)) continue;
                int h = Model.RowHeights.GetSize(r);
                if (pt.Y >= y && pt.Y < y + h) { rowIndex = r; break; }
                y += h;
            }
            int x = 0;
            foreach (var c in VisibleCols())
            {
                if (!ShowCol(c)) continue;
                int w = Model.ColWidths.GetSize(c);
                if (pt.X >= x && pt.X < x + w) { colIndex = c; break; }
                x += w;
            }
            return rowIndex >= 0 && colIndex >= 0;
        }

        public int RowIndexToVScrollPixelPos(int row)
        {
            int y = 0;
            for (int r = Model.Properties.ColHeaders ? 0 : 1; r < row; r++) y += Model.RowHeights.GetSize(r);
            return y;
        }
        public int ColIndexToHScrollPixelPos(int col)
        {
            int x = 0;
            for (int c = Model.Properties.RowHeaders ? 0 : 1; c < col; c++) x += Model.ColWidths.GetSize(c);
            return x;
        }

        public void RaiseCellClick(int rowIndex, int colIndex, MouseEventArgs e)
        {
            var args = new GridCellClickEventArgs(rowIndex, colIndex, e);
            CellClick?.Invoke(this, args);
            // A cancelled click keeps the cell's text from editing; a "..." button still takes its press.
            if (rowIndex < 0 || colIndex < 0 || args.Cancel && !(GetCellRenderer(rowIndex, colIndex) is EllipsisCellRenderer)) return;
            GetCellRenderer(rowIndex, colIndex).RaiseClick(rowIndex, colIndex, e);
        }
        /// <summary>Raises CellButtonClicked; true when a handler cancels it.</summary>
        protected internal bool RaiseCellButtonClicked(int rowIndex, int colIndex)
        {
            var e = new GridCellButtonClickedEventArgs(rowIndex, colIndex);
            CellButtonClicked?.Invoke(this, e);
            return e.Cancel;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            UpdateHScroll();
            var g = e.Graphics;
            using (var bg = new SolidBrush(Model.Properties.BackgroundColor)) g.FillRectangle(bg, ClientRectangle);
            using (var pen = new Pen(Model.Properties.GridLineColor))
            {
                int y = 0;
                foreach (var r in VisibleRows())
                {
                    if (!ShowRow(r)) continue;
                    int h = Model.RowHeights.GetSize(r);
                    if (h <= 0) continue;
                    if (y > ClientSize.Height) break;
                    int x = 0;
                    foreach (var c in VisibleCols())
                    {
                        if (!ShowCol(c)) continue;
                        int w = Model.ColWidths.GetSize(c);
                        if (w <= 0) continue;
                        if (x > ClientSize.Width) break;
                        var rect = new Rectangle(x, y, w, h);
                        var covered = Model.CoveredRanges.FindRange(r, c);
                        // A covered range scrolled partly out on the left shows from its first column in view.
                        int first = covered.Left > Model.Cols.FrozenCount && covered.Left < leftCol ? leftCol : covered.Left;
                        // A covered range whose top row has scrolled out above the view is skipped
                        // entirely here, while the grid still draws the part of it in view; only
                        // the left edge is adjusted for scrolling.
                        if (!covered.IsEmpty && (covered.Top != r || first != c)) { x += w; continue; }
                        if (!covered.IsEmpty)
                        {
                            for (int cc = c + 1; cc <= covered.Right; cc++) rect.Width += Model.ColWidths.GetSize(cc);
                            for (int rr = r + 1; rr <= covered.Bottom; rr++) rect.Height += Model.RowHeights.GetSize(rr);
                        }
                        var style = GetViewStyleInfo(r, covered.IsEmpty ? c : covered.Left);
                        bool header = r <= Model.Rows.HeaderCount || c <= Model.Cols.HeaderCount;
                        using (var cellBg = new SolidBrush(header ? SystemColors.Control : SystemColors.Window)) g.FillRectangle(cellBg, rect);
                        GetCellRenderer(r, c).Draw(g, rect, r, c, style);
                        // The selected cells are shaded over their own colour, as the grid's alpha-blended selection.
                        if (!header && Model.Selections.Ranges.AnyRangeIntersects(GridRangeInfo.Cell(r, c)))
                            using (var sel = new SolidBrush(Color.FromArgb(112, SystemColors.Highlight))) g.FillRectangle(sel, rect);
                        // Every cell gets the same one-pixel line in GridLineColor;
                        // DefaultGridBorderStyle is not consulted here.
                        g.DrawRectangle(pen, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
                        // The current cell's frame is drawn whatever ShowCurrentCellBorderBehavior
                        // says, unlike the grid, which can hide it.
                        if (CurrentCell.RowIndex == r && CurrentCell.ColIndex == c)
                            using (var cur = new Pen(SystemColors.WindowText, 2)) g.DrawRectangle(cur, rect.X + 1, rect.Y + 1, rect.Width - 3, rect.Height - 3);
                        x += w;
                    }
                    y += h;
                }
            }
        }

        /// <summary>What the user may select here (the grouping grid's table options say it for its table).</summary>
        protected virtual GridSelectionFlags SelectionFlags => Model.Options.AllowSelection;
        /// <summary>Whether a press on a column header selects the column (the grouping grid's sorts instead).</summary>
        protected virtual bool HeaderSelectsColumn => true;
        // The cell (row 0 for a column header) where the left button went down, and the range the drag selects so far.
        int anchorRow = -1, anchorCol;
        GridRangeInfo dragRange;

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            anchorRow = -1;
            dragRange = null;
            int r, c;
            if (!PointToRowCol(e.Location, out r, out c)) return;
            var flags = SelectionFlags;
            bool left = e.Button == MouseButtons.Left, keep = (ModifierKeys & Keys.Control) != 0 && (flags & GridSelectionFlags.Multiple) != 0;
            bool cells = r > Model.Rows.HeaderCount && c > Model.Cols.HeaderCount;
            // Shift and a press on a cell select the cells from the current cell to it.
            if (cells && left && (ModifierKeys & Keys.Shift) != 0 && (flags & (GridSelectionFlags.Cell | GridSelectionFlags.Shift)) == (GridSelectionFlags.Cell | GridSelectionFlags.Shift) && CurrentCell.IsActive)
            {
                Model.Selections.SelectByUser(null, GridRangeInfo.Cells(CurrentCell.RowIndex, CurrentCell.ColIndex, r, c), keep, GridSelectionReason.SelectRange);
                return;
            }
            if (cells && (CurrentCell.RowIndex != r || CurrentCell.ColIndex != c))
                CurrentCell.MoveTo(r, c);
            if (cells && left)
            {
                // A press on a cell clears the selection; dragging from it selects cells.
                if (!keep && Model.Selections.Ranges.Count > 0) Model.Selections.Clear();
                if ((flags & GridSelectionFlags.Cell) != 0) { anchorRow = r; anchorCol = c; }
            }
            // A row header press has no anchor (anchorRow stays -1), so dragging over row headers,
            // or Shift with a press, does not extend the row selection as it does in the grid.
            if (r > Model.Rows.HeaderCount && (flags & GridSelectionFlags.Row) != 0 && c <= Model.Cols.HeaderCount)
            {
                // The current cell goes to the first column of the row whose header is clicked (the commands on selected
                // rows ask for one; 130's key handler lets Delete through there, not in a lookup column).
                if (CurrentCell.RowIndex != r || CurrentCell.ColIndex != Model.Cols.HeaderCount + 1) CurrentCell.MoveTo(r, Model.Cols.HeaderCount + 1);
                if ((ModifierKeys & Keys.Control) == 0) Model.Selections.Ranges.Clear();
                Model.Selections.Add(GridRangeInfo.Row(r));
            }
            // A press on a column header selects the column, the current cell moving into it; dragging selects more columns.
            if (r <= Model.Rows.HeaderCount && c > Model.Cols.HeaderCount && left && HeaderSelectsColumn && (flags & GridSelectionFlags.Column) != 0)
            {
                if (Model.RowCount > Model.Rows.HeaderCount && (CurrentCell.ColIndex != c || !CurrentCell.IsActive)) CurrentCell.MoveTo(Model.Rows.HeaderCount + 1, c);
                anchorRow = 0; anchorCol = c;
                dragRange = GridRangeInfo.Col(c);
                Model.Selections.SelectByUser(null, dragRange, keep, GridSelectionReason.CurrentCellChanged);
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            int r, c;
            if (anchorRow < 0 || (e.Button & MouseButtons.Left) == 0 || !PointToRowCol(e.Location, out r, out c) || c <= Model.Cols.HeaderCount) return;
            GridRangeInfo range;
            if (anchorRow == 0) range = GridRangeInfo.Cols(anchorCol, c);
            else if (r > Model.Rows.HeaderCount && (dragRange != null || r != anchorRow || c != anchorCol)) range = GridRangeInfo.Cells(anchorRow, anchorCol, r, c);
            else return;
            if (range.Equals(dragRange)) return;
            Model.Selections.SelectByUser(dragRange, range, (ModifierKeys & Keys.Control) != 0, GridSelectionReason.MouseMove);
            dragRange = range;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            int r, c;
            if (PointToRowCol(e.Location, out r, out c)) RaiseCellClick(r, c, e);
            if (dragRange != null && Model.Selections.Ranges.Count > 0) Model.Selections.Raise(Model.Selections.Ranges.ActiveRange, GridSelectionReason.MouseUp);
            anchorRow = -1;
            dragRange = null;
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            int r, c;
            if (!PointToRowCol(e.Location, out r, out c)) return;
            var args = new GridCellClickEventArgs(r, c, e);
            CellDoubleClick?.Invoke(this, args);
            if (!args.Cancel && CurrentCell.RowIndex == r && CurrentCell.ColIndex == c) CurrentCell.BeginEdit();
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            TopRowIndex = Math.Min(Math.Max(1, Model.RowCount), TopRowIndex - Math.Sign(e.Delta) * 3);
        }

        /// <summary>Enter in a cell being edited is the grid's (it ends the edit), not the form's accept button.</summary>
        protected override bool IsInputKey(Keys keyData) => (keyData & Keys.KeyCode) is Keys.Up or Keys.Down or Keys.Left or Keys.Right or Keys.Tab || keyData == Keys.Enter && CurrentCell.IsEditing || base.IsInputKey(keyData);
        /// <summary>The characters typed into the current cell are the grid's, as a text box's are (no menu mnemonic takes them).</summary>
        protected override bool IsInputChar(char charCode) => CurrentCell.IsActive && !char.IsControl(charCode) || base.IsInputChar(charCode);

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (!CurrentCell.IsActive) return;
            CurrentCellKeyDown?.Invoke(this, e);
            if (e.Handled) return;
            int r = CurrentCell.RowIndex, c = CurrentCell.ColIndex;
            // Only these keys are handled, so Home, End, Page Up, Page Down and Ctrl+Z do nothing
            // in this stub, unlike the grid, and Up and Down do not skip hidden rows.
            switch (e.KeyCode)
            {
                case Keys.Up: if (r > Model.Rows.HeaderCount + 1) CurrentCell.MoveTo(r - 1, c); break;
                case Keys.Down: case Keys.Enter: if (r < Model.RowCount) CurrentCell.MoveTo(r + 1, c); else CurrentCell.EndEdit(); break;
                // While a cell is being edited, Left and Right do nothing, because this stub's
                // editing has no caret: typing appends at the end and Back removes the last
                // character, where the grid edits in a text box with a caret.
                case Keys.Left: if (!CurrentCell.IsEditing && c > Model.Cols.HeaderCount + 1) CurrentCell.MoveTo(r, c - 1); break;
                case Keys.Right: if (!CurrentCell.IsEditing && c < Model.ColCount) CurrentCell.MoveTo(r, c + 1); break;
                case Keys.Tab: if (c < Model.ColCount) CurrentCell.MoveTo(r, c + 1); else CurrentCell.EndEdit(); break;
                case Keys.Escape: if (CurrentCell.Renderer is GridComboBoxCellRenderer cb && cb.ListBoxPart.Parent != null) CurrentCell.CloseDropDown(PopupCloseType.Canceled); else CurrentCell.RejectChanges(); break;
                case Keys.F2: CurrentCell.BeginEdit(); break;
                case Keys.F4: CurrentCell.ShowDropDown(); break;
                case Keys.Back: if (CurrentCell.IsEditing && CurrentCell.Renderer.ControlText.Length > 0) { var t = CurrentCell.Renderer.ControlText; CurrentCell.Renderer.ControlText = t.Substring(0, t.Length - 1); Invalidate(); } break;
                case Keys.C: if (e.Control) CopyCells(false); break;
                case Keys.X: if (e.Control) CopyCells(true); break;
                case Keys.V: if (e.Control && !Model.RaiseClipboardPaste()) PasteCells(); break;
                // Delete while editing does nothing here, while the grid's text box deletes the
                // character after the caret.
                case Keys.Delete: if (!CurrentCell.IsEditing) ClearCells(); break;
            }
            if (CurrentCell.IsActive) ScrollCellInView(CurrentCell.RowIndex, CurrentCell.ColIndex);
        }

        /// <summary>Delete: empties the selected cells (else the current cell) that can be edited.</summary>
        protected virtual void ClearCells()
        {
            GridRangeInfoList ranges;
            Model.Selections.GetSelectedRanges(out ranges, true);
            foreach (var range in ranges)
                if (range.IsCells)
                    for (int r = range.Top; r <= range.Bottom; r++)
                        for (int c = range.Left; c <= range.Right; c++)
                            if (r > Model.Rows.HeaderCount && c > Model.Cols.HeaderCount) SaveText(r, c, "");
            CurrentCell.Refresh();
        }

        /// <summary>The selected cells (else the current cell) as text, a tab between cells and a line per row.</summary>
        GridRangeInfo CopyRange()
        {
            GridRangeInfoList ranges;
            Model.Selections.GetSelectedRanges(out ranges, true);
            return ranges.Count == 0 ? null : ranges.ActiveRange.ExpandRange(Model.Rows.HeaderCount + 1, Model.Cols.HeaderCount + 1, Model.RowCount, Model.ColCount);
        }

        /// <summary>Ctrl+C (Edit > Copy): the cells' text to the clipboard; Ctrl+X also empties them.</summary>
        void CopyCells(bool cut)
        {
            CurrentCell.EndEdit();
            var range = CopyRange();
            if (range == null) return;
            var text = new System.Text.StringBuilder();
            for (int r = range.Top; r <= range.Bottom; r++)
            {
                for (int c = range.Left; c <= range.Right; c++) text.Append(c > range.Left ? "\t" : "").Append(GetViewStyleInfo(r, c).CellModel?.GetActiveText(GetViewStyleInfo(r, c)));
                if (r < range.Bottom) text.Append("\r\n");
            }
            Clipboard.SetText(text.Length == 0 ? " " : text.ToString());
            if (cut) for (int r = range.Top; r <= range.Bottom; r++) for (int c = range.Left; c <= range.Right; c++) SaveText(r, c, "");
        }

        /// <summary>Ctrl+V (Edit > Paste) the handlers leave: the clipboard's rows and cells from the current cell on.</summary>
        void PasteCells()
        {
            if (!Clipboard.ContainsText() || !CurrentCell.IsActive) return;
            CurrentCell.EndEdit();
            int top = CurrentCell.RowIndex, left = CurrentCell.ColIndex;
            var lines = Clipboard.GetText().Replace("\r\n", "\n").TrimEnd('\n').Split('\n');
            for (int i = 0; i < lines.Length && top + i <= Model.RowCount; i++)
            {
                var cells = lines[i].Split('\t');
                for (int j = 0; j < cells.Length && left + j <= Model.ColCount; j++) SaveText(top + i, left + j, cells[j]);
            }
            CurrentCell.Refresh();
        }

        /// <summary>Saves text into a cell that can be edited, as the cell's editing saves it.</summary>
        void SaveText(int row, int col, string text)
        {
            var style = GetViewStyleInfo(row, col);
            if ((style.ReadOnly || Model.ReadOnly) && !Model.IgnoreReadOnly) return;
            if (!RaiseSaveCellText(text, style)) Model.SaveCell(row, col, new GridStyleInfo { CellValue = text });
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (!CurrentCell.IsActive) return;
            CurrentCellKeyPress?.Invoke(this, e);
            if (e.Handled || char.IsControl(e.KeyChar)) return;
            if ((CurrentCell.Renderer as GridTextBoxCellRenderer)?.DisableTextBox == true) return;
            if (!CurrentCell.IsEditing)
            {
                if (!CurrentCell.BeginEdit()) return;
                CurrentCell.Renderer.ControlText = "";
            }
            CurrentCell.Renderer.ControlText += e.KeyChar;
            Invalidate();
        }

        protected override void OnLostFocus(EventArgs e) { base.OnLostFocus(e); Invalidate(); }
    }

    public enum BeginUpdateOptions { None, Invalidate, InvalidateAndScroll, Scrollbars }
}
