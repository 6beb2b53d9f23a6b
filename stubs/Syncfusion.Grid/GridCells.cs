// Stand-in for Syncfusion's grid family: cell types (models) and what draws and edits them (renderers).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.Serialization;
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms.Grid
{
    public enum GridQueryBounds { Width, Height }

    /// <summary>A cell type: makes the renderer that draws and edits cells of that type.</summary>
    public class GridCellModelBase
    {
        public GridCellModelBase(GridModel grid) { Grid = grid; }
        protected GridCellModelBase(SerializationInfo info, StreamingContext context) { }
        public GridModel Grid { get; }
        public virtual GridCellRendererBase CreateRenderer(GridControlBase control) => new GridStaticCellRenderer(control, this);
        public virtual string GetActiveText(GridStyleInfo style) => style.Text;
        public string GetActiveText(int rowIndex, int colIndex) => GetActiveText(Grid[rowIndex, colIndex]);
        public bool SupportsChoiceList { get; set; }
        /// <summary>The size of the buttons drawn at the right of the cell.</summary>
        public Size ButtonBarSize { get; set; }
        /// <summary>
        /// The style's Format is not applied here: a value is written with Convert.ToString, while
        /// Syncfusion formats it by the style's Format and culture.
        /// </summary>
        public virtual string GetFormattedText(GridStyleInfo style, object value, int textInfo) => value == null ? "" : Convert.ToString(value);
        /// <summary>
        /// The text is stored as it stands here, not parsed into the style's value type as
        /// Syncfusion does.
        /// </summary>
        public virtual bool ApplyFormattedText(GridStyleInfo style, string text, int textInfo) { style.Text = text; return true; }
        public virtual void FillWithChoices(ListBox listBox, GridStyleInfo style, out bool exclusive)
        {
            exclusive = style.ExclusiveChoiceList;
            if (style.ChoiceList != null) foreach (var s in style.ChoiceList) listBox.Items.Add(s);
        }
        protected virtual Size OnQueryPrefferedClientSize(Graphics g, int rowIndex, int colIndex, GridStyleInfo style, GridQueryBounds queryBounds)
        {
            var s = g.MeasureString(style.Text, style.GdipFont);
            return new Size((int)Math.Ceiling(s.Width), (int)Math.Ceiling(s.Height));
        }
    }

    public class GridStaticCellModel : GridCellModelBase
    {
        public GridStaticCellModel(GridModel grid) : base(grid) { }
        protected GridStaticCellModel(SerializationInfo info, StreamingContext context) : base(info, context) { }
        public override GridCellRendererBase CreateRenderer(GridControlBase control) => new GridStaticCellRenderer(control, this);
    }

    public class GridTextBoxCellModel : GridStaticCellModel
    {
        public GridTextBoxCellModel(GridModel grid) : base(grid) { }
        public override GridCellRendererBase CreateRenderer(GridControlBase control) => new GridTextBoxCellRenderer(control, this);
    }

    public class GridDropDownCellModel : GridTextBoxCellModel
    {
        public GridDropDownCellModel(GridModel grid) : base(grid) { SupportsChoiceList = true; }
        protected GridDropDownCellModel(SerializationInfo info, StreamingContext context) : base(null) { }
    }

    public class GridComboBoxCellModel : GridDropDownCellModel
    {
        public GridComboBoxCellModel(GridModel grid) : base(grid) { }
        public override GridCellRendererBase CreateRenderer(GridControlBase control) => new GridComboBoxCellRenderer(control, this);
        /// <summary>A cell bound to a list shows the display member of the item whose value member is the cell's value.</summary>
        public override string GetActiveText(GridStyleInfo style)
        {
            if (style.DataSource is System.Collections.IEnumerable items && style.DisplayMember != "" && style.ValueMember != "")
                foreach (var item in items)
                {
                    var props = TypeDescriptor.GetProperties(item);
                    if (Equals(Convert.ToString(props.Find(style.ValueMember, true)?.GetValue(item)), style.Text))
                        return Convert.ToString(props.Find(style.DisplayMember, true)?.GetValue(item));
                }
            return base.GetActiveText(style);
        }
    }

    public class GridDropDownGridCellModel : GridDropDownCellModel
    {
        public GridDropDownGridCellModel(GridModel grid) : base(grid) { }
        protected GridDropDownGridCellModel(SerializationInfo info, StreamingContext context) : base(info, context) { }
        public override GridCellRendererBase CreateRenderer(GridControlBase control) => new GridDropDownGridCellRenderer(control, this);
    }

    public class GridCheckBoxCellModel : GridCellModelBase
    {
        public GridCheckBoxCellModel(GridModel grid) : base(grid) { }
        public override GridCellRendererBase CreateRenderer(GridControlBase control) => new GridCheckBoxCellRenderer(control, this);
    }

    public class GridHeaderCellModel : GridStaticCellModel
    {
        public GridHeaderCellModel(GridModel grid) : base(grid) { }
    }

    /// <summary>A column header that sorts the grid's rows by its column when clicked.</summary>
    public class GridSortColumnHeaderCellModel : GridHeaderCellModel
    {
        public GridSortColumnHeaderCellModel(GridModel grid) : base(grid) { }
        public override GridCellRendererBase CreateRenderer(GridControlBase control) => new GridSortColumnHeaderCellRenderer(control, this);
    }

    public class GridCellModelCollection
    {
        readonly GridModel model;
        readonly Dictionary<string, GridCellModelBase> models = new Dictionary<string, GridCellModelBase>(StringComparer.OrdinalIgnoreCase);
        internal GridCellModelCollection(GridModel model) { this.model = model; }
        public void Add(string name, GridCellModelBase cellModel) { models[name] = cellModel; }
        public void Remove(string name) => models.Remove(name);
        public bool ContainsKey(string name) => models.ContainsKey(name);
        public GridCellModelBase this[string name]
        {
            get
            {
                GridCellModelBase m;
                if (name != null && models.TryGetValue(name, out m)) return m;
                switch ((name ?? "").ToLowerInvariant())
                {
                    case "combobox": case "gridlistcontrol": m = new GridComboBoxCellModel(model); break;
                    case "filterbarcell": m = new Grouping.GridTableFilterBarCellModel(model); break;
                    case "checkbox": m = new GridCheckBoxCellModel(model); break;
                    case "ellipsistext": m = new EllipsisCellModel(model); break;
                    case "monthcalendar": m = new GridDropDownMonthCalendarCellModel(model); break;
                    case "static": case "header": case "columnheadercell": case "rowheadercell": m = new GridStaticCellModel(model); break;
                    default: m = new GridTextBoxCellModel(model); break;
                }
                if (name != null) models[name] = m;
                return m;
            }
        }
    }

    /// <summary>The drop-down part of a cell renderer: the container it opens.</summary>
    public class GridDropDownCellImp
    {
        public GridDropDownCellImp(GridCellRendererBase renderer) { Renderer = renderer; }
        public GridCellRendererBase Renderer { get; }
    }

    public class GridDropDownContainer : Control
    {
        public event PopupClosedEventHandler CloseDropDown;
        /// <summary>When set, Enter and Escape go on to the control inside instead of closing the drop-down.</summary>
        public bool IgnoreDialogKey { get; set; }
        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (!IgnoreDialogKey && (keyData == Keys.Enter || keyData == Keys.Escape))
            {
                HidePopup(keyData == Keys.Enter ? PopupCloseType.Done : PopupCloseType.Canceled);
                return true;
            }
            return base.ProcessDialogKey(keyData);
        }
        public void ShowPopup(Point location) { Location = location; Show(); }
        public void HidePopup(PopupCloseType how) { Hide(); CloseDropDown?.Invoke(this, new PopupClosedEventArgs(how)); }
    }

    /// <summary>Draws a cell plainly and keeps the text being edited in it.</summary>
    public class GridCellRendererBase
    {
        object controlValue;

        public GridCellRendererBase(GridControlBase grid, GridCellModelBase cellModel) { Grid = grid; Model = cellModel; }
        public GridControlBase Grid { get; }
        public GridCellModelBase Model { get; }
        public int RowIndex { get; private set; } = -1;
        public int ColIndex { get; private set; } = -1;
        public bool AlwaysRaiseCellClick { get; set; }
        public bool IsModified { get; private set; }
        protected void ResetModified() => IsModified = false;
        public GridCellComboBoxButton DropDownButton { get; set; }
        public List<GridCellComboBoxButton> Buttons { get; } = new List<GridCellComboBoxButton>();
        protected void AddButton(GridCellComboBoxButton button) => Buttons.Add(button);
        public GridDropDownCellImp DropDownPart { get; set; }
        public GridStyleInfo CurrentStyle => Grid != null && RowIndex >= 0 ? Grid.GetViewStyleInfo(RowIndex, ColIndex) : null;
        public GridStyleInfo StyleInfo => CurrentStyle;
        public GridCurrentCell CurrentCell => Grid?.CurrentCell;
        public bool SupportsFocusControl { get; set; }
        /// <summary>The value in the cell now: the edited one while the cell is current, else the stored one.</summary>
        public object GetCellValue() => controlValue;
        public string GetDisplayText() => controlValue == null ? "" : Model.GetFormattedText(CurrentStyle ?? new GridStyleInfo(), controlValue, 0);
        public GridDropDownContainer DropDownContainer { get; protected set; }
        public object ControlValue { get => controlValue; set { controlValue = value; IsModified = true; } }
        public virtual string ControlText { get => controlValue == null ? "" : Convert.ToString(controlValue); set => ControlValue = value; }

        internal void Initialize(int rowIndex, int colIndex) => OnInitialize(rowIndex, colIndex);
        internal virtual void ShowDropDown() => Grid.RaiseShowingDropDown(new GridCurrentCellShowingDropDownEventArgs());
        internal virtual void ClosePopup() { }

        protected virtual void OnInitialize(int rowIndex, int colIndex)
        {
            RowIndex = rowIndex; ColIndex = colIndex;
            controlValue = Grid.GetViewStyleInfo(rowIndex, colIndex).CellValue;
            IsModified = false;
        }

        protected virtual void OnBeginEdit() { }
        protected virtual void OnEndEdit() { }
        internal bool SaveChanges() => OnSaveChanges();
        protected virtual bool OnSaveChanges()
        {
            if (!IsModified || RowIndex < 0) return true;
            var st = new GridStyleInfo();
            st.CellValue = controlValue;
            if (controlValue is string text && Grid.RaiseSaveCellText(text, CurrentStyle)) { IsModified = false; return true; }
            Grid.Model.SaveCell(RowIndex, ColIndex, st);
            IsModified = false;
            return true;
        }
        /// <summary>Asks the grid's CurrentCellChanging handlers; false when one cancels the change.</summary>
        protected bool NotifyCurrentCellChanging() => !Grid.RaiseCancel(Grid.currentCellChanging);
        protected void NotifyCurrentCellChanged() => Grid.RaiseEvent(Grid.currentCellChanged);
        protected virtual void InitializeDropDownContainer() { if (DropDownContainer == null) DropDownContainer = new GridDropDownContainer(); }
        public virtual void DropDownContainerShowingDropDown(object sender, CancelEventArgs e) { }
        public virtual void DropDownContainerShowedDropDown(object sender, EventArgs e) { }
        public virtual void DropDownContainerCloseDropDown(object sender, PopupClosedEventArgs e) { }
        protected virtual void OnButtonClicked(int rowIndex, int colIndex, int button) { }
        protected virtual void OnClick(int rowIndex, int colIndex, MouseEventArgs e) { }
        protected virtual void OnMouseUp(int rowIndex, int colIndex, MouseEventArgs e) { }
        public void RaiseMouseUp(int rowIndex, int colIndex, MouseEventArgs e) => OnMouseUp(rowIndex, colIndex, e);
        internal void RaiseClick(int rowIndex, int colIndex, MouseEventArgs e) => Shown(Grid.GetViewStyleInfo(rowIndex, colIndex)).OnClick(rowIndex, colIndex, e);
        internal void Draw(Graphics g, Rectangle bounds, int rowIndex, int colIndex, GridStyleInfo style) => Shown(style).OnDraw(g, bounds, rowIndex, colIndex, style);
        /// <summary>A cell that the style handlers make a check box (a select-all column header) draws and ticks as one.</summary>
        GridCellRendererBase Shown(GridStyleInfo style) => !(this is GridCheckBoxCellRenderer) && style.CellType != null && Grid.Model.CellModels[style.CellType] is GridCheckBoxCellModel m ? checkBox ?? (checkBox = m.CreateRenderer(Grid)) : this;
        GridCellRendererBase checkBox;

        /// <summary>Fills the cell with its interior and writes its text in the text colour and alignment.</summary>
        protected virtual void OnDraw(Graphics g, Rectangle clientRectangle, int rowIndex, int colIndex, GridStyleInfo style)
        {
            var interior = style.Interior;
            if (interior != null && !interior.IsEmpty)
                using (var b = interior.CreateBrush(clientRectangle)) g.FillRectangle(b, clientRectangle);
            string text = Grid.CurrentCell.IsEditing && Grid.CurrentCell.RowIndex == rowIndex && Grid.CurrentCell.ColIndex == colIndex ? ControlText : Model.GetActiveText(style);
            if (string.IsNullOrEmpty(text)) return;
            // VerticalAlignment is not read here and text is always centred up and down, and a
            // Trimming of None still ends cut text with an ellipsis, while Syncfusion honours both
            // settings.
            var fmt = new StringFormat { Trimming = style.Trimming == StringTrimming.None ? StringTrimming.EllipsisCharacter : style.Trimming, LineAlignment = StringAlignment.Center };
            if (!style.WrapText) fmt.FormatFlags |= StringFormatFlags.NoWrap;
            fmt.Alignment = style.HorizontalAlignment == GridHorizontalAlignment.Center ? StringAlignment.Center
                : style.HorizontalAlignment == GridHorizontalAlignment.Right ? StringAlignment.Far : StringAlignment.Near;
            var color = style.TextColor.IsEmpty ? SystemColors.WindowText : style.TextColor;
            if (!style.Enabled) color = SystemColors.GrayText;
            using (var b = new SolidBrush(color))
            using (var f = style.GdipFont)
                g.DrawString(text, f, b, new RectangleF(clientRectangle.X + 2, clientRectangle.Y, clientRectangle.Width - 4, clientRectangle.Height), fmt);
        }
    }

    /// <summary>A check box that shows a bool value; a click turns it over and saves the cell (its handlers get the
    /// text "True" or "False" first).</summary>
    public class GridCheckBoxCellRenderer : GridCellRendererBase
    {
        public GridCheckBoxCellRenderer(GridControlBase grid, GridCellModelBase cellModel) : base(grid, cellModel) { }
        /// <summary>
        /// CheckBoxOptions are not read here: a bool value, text that parses as true, or "1" counts
        /// as ticked, while Syncfusion compares the value with the style's checked value.
        /// </summary>
        static bool Checked(GridStyleInfo style) { bool b; return style.CellValue is bool v ? v : bool.TryParse(style.Text, out b) && b || style.Text == "1"; }

        protected override void OnDraw(Graphics g, Rectangle clientRectangle, int rowIndex, int colIndex, GridStyleInfo style)
        {
            var interior = style.Interior;
            if (interior != null && !interior.IsEmpty)
                using (var b = interior.CreateBrush(clientRectangle)) g.FillRectangle(b, clientRectangle);
            var box = new Rectangle(clientRectangle.X + (clientRectangle.Width - 13) / 2, clientRectangle.Y + (clientRectangle.Height - 13) / 2, 13, 13);
            ControlPaint.DrawCheckBox(g, box, (Checked(style) ? ButtonState.Checked : ButtonState.Normal) | (style.Enabled && !style.ReadOnly ? 0 : ButtonState.Inactive));
        }

        protected override void OnClick(int rowIndex, int colIndex, MouseEventArgs e)
        {
            var style = Grid.GetViewStyleInfo(rowIndex, colIndex);
            if (style.ReadOnly && !Grid.Model.IgnoreReadOnly || !style.Enabled) return;
            string text = (!Checked(style)).ToString();
            if (Grid.RaiseSaveCellText(text, style)) { Grid.Invalidate(); return; }
            Grid.Model.SaveCell(rowIndex, colIndex, new GridStyleInfo { CellValue = !Checked(style) });
            Grid.Invalidate();
        }
    }

    public class GridStaticCellRenderer : GridCellRendererBase
    {
        public GridStaticCellRenderer(GridControlBase grid, GridCellModelBase cellModel) : base(grid, cellModel) { }
    }

    public class GridTextBoxCellRenderer : GridStaticCellRenderer
    {
        public GridTextBoxCellRenderer(GridControlBase grid, GridCellModelBase cellModel) : base(grid, cellModel) { }
        /// <summary>When set, typing does not change the cell's text; only its button edits it.</summary>
        public bool DisableTextBox { get; set; }
    }

    /// <summary>A cell with a drop-down button: the button (or Alt+Down, F4) opens the list of its choices, and the
    /// choice clicked becomes the cell's value; a mouse down anywhere outside the open list closes it as a cancel.</summary>
    public class GridComboBoxCellRenderer : GridTextBoxCellRenderer, IMessageFilter
    {
        const int ButtonWidth = 16;
        Form popup;
        public GridComboBoxCellRenderer(GridControlBase grid, GridCellModelBase cellModel) : base(grid, cellModel) { ListBoxPart.MouseUp += (s, e) => ListBoxMouseUp(s, e); }
        public ListBox ListBoxPart { get; } = new ListBox { IntegralHeight = false, Dock = DockStyle.Fill };

        /// <summary>The clicked choice (a bound list's value member) goes into the cell and the cell is saved.</summary>
        protected internal virtual void ListBoxMouseUp(object sender, MouseEventArgs e)
        {
            if (ListBoxPart.SelectedIndex < 0) return;
            object value = values != null && ListBoxPart.SelectedIndex < values.Count ? values[ListBoxPart.SelectedIndex] : ListBoxPart.GetItemText(ListBoxPart.SelectedItem);
            if (!CurrentCell.IsEditing && !CurrentCell.BeginEdit()) { CurrentCell.CloseDropDown(PopupCloseType.Canceled); return; }
            chosenText = ListBoxPart.GetItemText(ListBoxPart.SelectedItem);
            chosenValue = value;
            ControlValue = value;
            CurrentCell.CloseDropDown(PopupCloseType.Done);
            CurrentCell.EndEdit();
        }

        internal override void ShowDropDown()
        {
            var style = CurrentStyle;
            if (style == null || popup != null) return;
            // The list opens in the cell's edit, as the grid's drop-down does (an add-new row's record begins with it).
            if (!CurrentCell.IsEditing && !CurrentCell.BeginEdit()) return;
            ListBoxPart.DataSource = null;
            ListBoxPart.Items.Clear();
            var e = new GridCurrentCellShowingDropDownEventArgs();
            Grid.RaiseShowingDropDown(e);
            if (e.Cancel) return;
            values = null;
            // A bound list (the handlers' or the cell's) is listed by its display member; a choice gives its value member.
            // A handler's list that names none (150's units of a type) takes the cell's own.
            bool named = !string.IsNullOrEmpty(ListBoxPart.DisplayMember);
            if (ListBoxPart.DataSource is System.Collections.IList bound) Fill(bound, named ? ListBoxPart.DisplayMember : style.DisplayMember, named ? ListBoxPart.ValueMember : style.ValueMember);
            else if (ListBoxPart.Items.Count == 0)
            {
                if (style.DataSource is System.Collections.IList list) Fill(list, style.DisplayMember, style.ValueMember);
                else { bool exclusive; Model.FillWithChoices(ListBoxPart, style, out exclusive); }
            }
            var cell = Grid.RangeInfoToRectangle(GridRangeInfo.Cell(RowIndex, ColIndex));
            // The list opens here in a borderless top-most form of its own, not in a
            // GridDropDownContainer as Syncfusion's combo box does.
            popup = new Form { FormBorderStyle = FormBorderStyle.None, ShowInTaskbar = false, StartPosition = FormStartPosition.Manual, TopMost = true };
            popup.Controls.Add(ListBoxPart);
            popup.Location = Grid.PointToScreen(new Point(cell.Left, cell.Bottom));
            popup.Size = new Size(Math.Max(cell.Width, 120), Math.Min(240, ListBoxPart.ItemHeight * Math.Max(1, ListBoxPart.Items.Count) + 6));
            popup.Deactivate += (s, a) => { if (popup != null) CurrentCell.CloseDropDown(PopupCloseType.Deactivated); };
            // The list closes with its window, as the grid's drop-down does: a list left open would
            // set a closed window's cell.
            var owner = Grid.FindForm();
            FormClosingEventHandler closing = null;
            closing = (s, a) => { owner.FormClosing -= closing; if (popup != null) CurrentCell.CloseDropDown(PopupCloseType.Deactivated); };
            owner.FormClosing += closing;
            Application.AddMessageFilter(this);
            popup.Show(owner);
        }

        /// <summary>A click elsewhere (another row, the tool bar) closes the list before it moves the current cell.</summary>
        bool IMessageFilter.PreFilterMessage(ref Message m)
        {
            if (popup != null && (m.Msg == 0x201 || m.Msg == 0x204 || m.Msg == 0xA1) && Control.FromHandle(m.HWnd) is var c && c != popup && !popup.Contains(c)) CurrentCell.CloseDropDown(PopupCloseType.Canceled);
            return false;
        }

        System.Collections.Generic.List<object> values;
        string chosenText;
        object chosenValue;
        /// <summary>The text of the choice picked from the list (its display member), while its value is the cell's.</summary>
        public override string ControlText { get => chosenText != null && Equals(ControlValue, chosenValue) ? chosenText : base.ControlText; set => base.ControlText = value; }
        void Fill(System.Collections.IList list, string display, string value)
        {
            ListBoxPart.DataSource = null;
            ListBoxPart.Items.Clear();
            values = new System.Collections.Generic.List<object>();
            foreach (var item in list)
            {
                var props = TypeDescriptor.GetProperties(item);
                ListBoxPart.Items.Add(Convert.ToString(string.IsNullOrEmpty(display) ? item : props.Find(display, true)?.GetValue(item)));
                values.Add(string.IsNullOrEmpty(value) ? (string.IsNullOrEmpty(display) ? item : props.Find(display, true)?.GetValue(item)) : props.Find(value, true)?.GetValue(item));
            }
        }

        internal override void ClosePopup()
        {
            var p = popup;
            popup = null;
            Application.RemoveMessageFilter(this);
            if (p == null) return;
            p.Controls.Remove(ListBoxPart);
            p.Close();
            // The keys go to the grid again, as after the grid's drop-down (Tab moves on from the cell).
            Grid.Focus();
        }

        protected override void OnDraw(Graphics g, Rectangle clientRectangle, int rowIndex, int colIndex, GridStyleInfo style)
        {
            bool button = style.ShowButtons != GridShowButtons.Hide && !style.ReadOnly;
            var text = new Rectangle(clientRectangle.X, clientRectangle.Y, Math.Max(0, clientRectangle.Width - (button ? ButtonWidth : 0)), clientRectangle.Height);
            base.OnDraw(g, text, rowIndex, colIndex, style);
            if (button) ControlPaint.DrawComboButton(g, new Rectangle(text.Right, clientRectangle.Y + 1, clientRectangle.Right - text.Right - 1, clientRectangle.Height - 2), ButtonState.Normal);
        }

        protected override void OnClick(int rowIndex, int colIndex, MouseEventArgs e)
        {
            var bounds = Grid.RangeInfoToRectangle(GridRangeInfo.Cell(rowIndex, colIndex));
            if (e.X >= bounds.Right - ButtonWidth && Grid.CurrentCell.RowIndex == rowIndex && Grid.CurrentCell.ColIndex == colIndex) ShowDropDown();
        }
    }

    public class GridDropDownGridCellRenderer : GridTextBoxCellRenderer
    {
        public GridDropDownGridCellRenderer(GridControlBase grid, GridCellModelBase cellModel) : base(grid, cellModel) { }
        /// <summary>
        /// No inner control is made here, so no grid drops down from the cell, unlike Syncfusion,
        /// where this renderer shows a grid in its drop-down.
        /// </summary>
        protected virtual Control CreateInnerControl(out GridControlBase grid) { grid = null; return null; }
    }

    /// <summary>A text box cell with a "..." button; the button raises the grid's cell button click.</summary>
    public class EllipsisCellModel : GridTextBoxCellModel
    {
        public EllipsisCellModel(GridModel grid) : base(grid) { }
        public override GridCellRendererBase CreateRenderer(GridControlBase control) => new EllipsisCellRenderer(control, this);
    }

    public class EllipsisCellRenderer : GridTextBoxCellRenderer
    {
        const int ButtonWidth = 18;
        public EllipsisCellRenderer(GridControlBase grid, GridCellModelBase cellModel) : base(grid, cellModel) { }

        /// <summary>The modal editor (its [Editor], as a formula's) of a bound record's field, which its "..." button opens.</summary>
        internal static System.Drawing.Design.UITypeEditor ModalEditor(object data, string field)
        {
            var property = data == null || field == null ? null : TypeDescriptor.GetProperties(data)[field];
            var editor = property?.GetEditor(typeof(System.Drawing.Design.UITypeEditor)) as System.Drawing.Design.UITypeEditor;
            return editor != null && editor.GetEditStyle() == System.Drawing.Design.UITypeEditorEditStyle.Modal ? editor : null;
        }

        protected override void OnDraw(Graphics g, Rectangle clientRectangle, int rowIndex, int colIndex, GridStyleInfo style)
        {
            var text = new Rectangle(clientRectangle.X, clientRectangle.Y, Math.Max(0, clientRectangle.Width - ButtonWidth), clientRectangle.Height);
            base.OnDraw(g, text, rowIndex, colIndex, style);
            var button = new Rectangle(text.Right, clientRectangle.Y, clientRectangle.Right - text.Right, clientRectangle.Height);
            ButtonRenderer.DrawButton(g, button, "...", style.GdipFont, false, System.Windows.Forms.VisualStyles.PushButtonState.Normal);
        }

        /// <summary>A click on the button part raises the button click for the cell; unless a handler cancels it, the
        /// editor of a grouping grid's record field opens on its value (a value it gives back anew is saved in the cell).</summary>
        protected override void OnClick(int rowIndex, int colIndex, MouseEventArgs e)
        {
            var bounds = Grid.RangeInfoToRectangle(GridRangeInfo.Cell(rowIndex, colIndex));
            if (e.X < bounds.Right - ButtonWidth || Grid.RaiseCellButtonClicked(rowIndex, colIndex) || !(Grid is Grouping.GridTableControl table)) return;
            var record = table.Model.GetDisplayElementAt(rowIndex)?.GetRecord();
            var field = table.Model.GetColumnDescriptorAt(rowIndex, colIndex)?.MappingName;
            var editor = ModalEditor(record?.GetData(), field);
            if (editor == null) return;
            object value = record.GetValue(field), edited = editor.EditValue(null, null, value);
            if (edited != value) record.SetValue(field, edited);
            Grid.Invalidate();
        }
    }

    /// <summary>A click sorts nothing: the program sorts the rows in its CellClick handler (Data.SortByColumn).</summary>
    public class GridSortColumnHeaderCellRenderer : GridStaticCellRenderer
    {
        public GridSortColumnHeaderCellRenderer(GridControlBase grid, GridCellModelBase cellModel) : base(grid, cellModel) { }
    }
}
