// Stand-in for Syncfusion's grid family (Syncfusion.Windows.Forms.Grid.Grouping): the grouping grid, which shows the
// records of its engine's table as rows (group captions, column headers, records, the add-new row and the nested
// tables of expanded records) and raises its table events.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Syncfusion.Drawing;
using Syncfusion.Grouping;

namespace Syncfusion.Windows.Forms.Grid.Grouping
{
    public enum GridTableCellType
    {
        None, Any, Default, Cell, Cells, Control, Header, HeaderCell, AnyCell, AnyHeaderCell, AnyRecordFieldCell, AlternateRecordFieldCell, RecordFieldCell,
        RecordCell, RecordRowHeaderCell, RowHeaderCell, ColumnHeaderCell, ColumnHeader, TopLeftHeaderCell, CaptionCell, GroupCaptionCell,
        GroupSummaryCell, SummaryFieldCell, SummaryRow, TableSummaryCell, TableSummaryCells, FilterBarCell, AddNewRecordFieldCell,
        AddNewRecordRowHeaderCell, StackedHeaderCell, NestedTableColumnHeader, DetailsViewHeader, DescriptionCell, CommandCell, FormulaCell,
        Text, CheckBox, ComboBox,
    }
    public enum GridListBoxSelectionCurrentCellOptions { None, HideCurrentCell, MoveCurrentCellWithMouse }
    [Flags] public enum GridListBoxSelectionColorOptions { None = 0, ApplySelectionColor = 1, OneColor = 2 }

    public class GridTableCellStyleInfoIdentity : GridStyleInfoIdentity
    {
        internal GridTableCellStyleInfoIdentity(GridTable table, int row, int col, GridTableCellType type, Element element, GridColumnDescriptor column)
            : base(table.TableModel, row, col) { Table = table; TableCellType = type; DisplayElement = element; Column = column; }
        public GridTable Table { get; }
        public GridTableCellType TableCellType { get; }
        public Element DisplayElement { get; }
        public GridColumnDescriptor Column { get; }
    }

    public class GridTableCellStyleInfo : GridStyleInfo
    {
        public GridTableCellStyleInfo() { }
        public GridTableCellStyleInfoIdentity TableCellIdentity { get; internal set; }
    }

    /// <summary>The styles the table descriptor applies to kinds of cells.</summary>
    public class GridAppearance
    {
        readonly Dictionary<GridTableCellType, GridTableCellStyleInfo> styles = new Dictionary<GridTableCellType, GridTableCellStyleInfo>();
        GridTableCellStyleInfo S(GridTableCellType t) { GridTableCellStyleInfo s; if (!styles.TryGetValue(t, out s)) styles[t] = s = new GridTableCellStyleInfo(); return s; }
        public GridTableCellStyleInfo GetStyle(GridTableCellType t) => S(t);
        internal bool Has(GridTableCellType t) => styles.ContainsKey(t);
        public GridTableCellStyleInfo AnyCell => S(GridTableCellType.AnyCell);
        public GridTableCellStyleInfo AnyHeaderCell => S(GridTableCellType.AnyHeaderCell);
        public GridTableCellStyleInfo AnyRecordFieldCell => S(GridTableCellType.AnyRecordFieldCell);
        public GridTableCellStyleInfo RecordFieldCell => S(GridTableCellType.RecordFieldCell);
        public GridTableCellStyleInfo AlternateRecordFieldCell => S(GridTableCellType.AlternateRecordFieldCell);
        public GridTableCellStyleInfo ColumnHeaderCell => S(GridTableCellType.ColumnHeaderCell);
        public GridTableCellStyleInfo TopLeftHeaderCell => S(GridTableCellType.TopLeftHeaderCell);
        public GridTableCellStyleInfo GroupCaptionCell => S(GridTableCellType.GroupCaptionCell);
        public GridTableCellStyleInfo GroupCaptionSummaryCell => S(GridTableCellType.GroupSummaryCell);
        public GridTableCellStyleInfo FilterBarCell => S(GridTableCellType.FilterBarCell);
        public GridTableCellStyleInfo AddNewRecordFieldCell => S(GridTableCellType.AddNewRecordFieldCell);
        public GridTableCellStyleInfo AddNewRecordRowHeaderCell => S(GridTableCellType.AddNewRecordRowHeaderCell);
        internal void ApplyTo(GridStyleInfo style, params GridTableCellType[] types) { foreach (var t in types) if (Has(t)) style.ModifyStyle(S(t), Syncfusion.Styles.StyleModifyType.Override); }
        public GridTableCellStyleInfo RowHeaderCell => S(GridTableCellType.RowHeaderCell);
    }

    public class GridColumnDescriptor
    {
        public GridColumnDescriptor() { }
        public GridColumnDescriptor(string name) : this(name, name) { }
        public GridColumnDescriptor(string name, string mappingName) { Name = name; MappingName = mappingName; }
        public GridColumnDescriptor(string name, string mappingName, string headerText) : this(name, mappingName) { HeaderText = headerText; }
        public GridColumnDescriptor(string name, string mappingName, string headerText, bool readOnly, int width) : this(name, mappingName, headerText) { ReadOnly = readOnly; Width = width; }
        string name, mappingName, headerText;
        /// <summary>A column given only its mapping name is named after it.</summary>
        public string Name { get => name ?? mappingName; set => name = value; }
        public string MappingName { get => mappingName ?? name; set => mappingName = value; }
        public string HeaderText { get => headerText ?? Name; set => headerText = value; }
        public int Width { get; set; } = 80;
        public bool ReadOnly { get; set; }
        public bool AllowFilter { get; set; }
        public bool AllowSort { get; set; } = true;
        public bool AllowGroupByColumn { get; set; } = true;
        public bool AllowDropDownCell { get; set; }
        public GridTextAlign TextAlign { get; set; }
        public GridColumnAppearance Appearance => appearance ?? (appearance = new GridColumnAppearance());
        GridColumnAppearance appearance;
        public GridTableCellStyleInfo StyleInfo => Appearance.AnyRecordFieldCell;
        public FieldDescriptor FieldDescriptor { get; internal set; }
        public string GetName() => Name;
        public event DescriptorPropertyChangedEventHandler PropertyChanged;
        public override string ToString() => Name;
    }

    /// <summary>The styles of one column's cells by kind.</summary>
    public class GridColumnAppearance : GridAppearance
    {
        public GridTableCellStyleInfo FilterBarRowHeaderCell => GetStyle(GridTableCellType.RowHeaderCell);
    }

    public class GridColumnDescriptorCollection : IEnumerable<GridColumnDescriptor>
    {
        readonly List<GridColumnDescriptor> list = new List<GridColumnDescriptor>();
        internal Action Changed;
        internal bool Explicit => list.Count > 0;
        public int Count => list.Count;
        public GridColumnDescriptor this[int i] => list[i];
        public GridColumnDescriptor this[string name] => list.Find(c => string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase)) ?? list.Find(c => string.Equals(c.MappingName, name, StringComparison.OrdinalIgnoreCase));
        public int Add(GridColumnDescriptor c) { list.Add(c); Changed?.Invoke(); return list.Count - 1; }
        public int Add(string name) => Add(new GridColumnDescriptor(name));
        /// <summary>Adds a column named <paramref name="name"/> that shows the field <paramref name="mappingName"/>.</summary>
        public int Add(string name, string mappingName) => Add(new GridColumnDescriptor(name, mappingName));
        public void AddRange(GridColumnDescriptor[] cs) { list.AddRange(cs); Changed?.Invoke(); }
        public void Insert(int index, GridColumnDescriptor c) { list.Insert(index, c); Changed?.Invoke(); }
        public int IndexOf(string name) => list.IndexOf(this[name]);
        public int IndexOf(GridColumnDescriptor c) => list.IndexOf(c);
        public bool Contains(string name) => this[name] != null;
        public bool Contains(GridColumnDescriptor c) => list.Contains(c);
        public void Remove(string name) { list.Remove(this[name]); Changed?.Invoke(); }
        public void Remove(GridColumnDescriptor c) { list.Remove(c); Changed?.Invoke(); }
        public void RemoveAt(int i) { list.RemoveAt(i); Changed?.Invoke(); }
        public void Clear() { list.Clear(); Changed?.Invoke(); }
        public void Move(int from, int to) { var c = list[from]; list.RemoveAt(from); list.Insert(Math.Min(to, list.Count), c); Changed?.Invoke(); }
        /// <summary>
        /// This is an empty body in this stub. Syncfusion's LoadDefault fills the collection with
        /// one column for each field of the table.
        /// </summary>
        public void LoadDefault() { }
        // Enumerates a copy: the screens remove columns while they go through them (UserControlDataArrays.BindGridUserDefined).
        public IEnumerator<GridColumnDescriptor> GetEnumerator() => ((IEnumerable<GridColumnDescriptor>)list.ToArray()).GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class GridRelationDescriptor : RelationDescriptor
    {
        public GridRelationDescriptor() { }
        public GridRelationDescriptor(string name) { Name = name; }
        public new GridTableDescriptor ChildTableDescriptor
        {
            get => (GridTableDescriptor)(base.ChildTableDescriptor ?? CreateChildTableDescriptor());
            set => base.ChildTableDescriptor = value;
        }
        protected internal override TableDescriptor CreateChildTableDescriptor() => base.ChildTableDescriptor = new GridTableDescriptor { Name = ChildTableName ?? Name, ParentRelation = this };
    }

    public class GridRelationDescriptorCollection : List<GridRelationDescriptor>
    {
        public GridRelationDescriptor this[string name] => Find(r => r.Name == name);
        readonly GridTableDescriptor owner;
        public GridRelationDescriptorCollection() { }
        internal GridRelationDescriptorCollection(GridTableDescriptor owner) { this.owner = owner; }
        /// <summary>A relation added to a table's descriptor hands its child table the engine of that table.</summary>
        public new void Add(GridRelationDescriptor relation) { relation.ParentTableDescriptor = owner; base.Add(relation); }
        public bool Contains(string name) => this[name] != null;
    }

    /// <summary>The rows a table shows; a change to the caption, headers, filter bar or add-new rows lays the grid out again.</summary>
    public class GridGroupOptions
    {
        internal Action Changed;
        T Set<T>(ref T field, T value) { if (!Equals(field, value)) { field = value; Changed?.Invoke(); } return value; }
        string captionText;
        bool showCaption = true, showColumnHeaders = true, addNewBefore, addNewAfter, showFilterBar;
        public string CaptionText { get => captionText; set => Set(ref captionText, value); }
        public bool ShowCaption { get => showCaption; set => Set(ref showCaption, value); }
        public bool ShowCaptionPlusMinus { get; set; } = true;
        public bool ShowColumnHeaders { get => showColumnHeaders; set => Set(ref showColumnHeaders, value); }
        public bool ShowAddNewRecordBeforeDetails { get => addNewBefore; set => Set(ref addNewBefore, value); }
        public bool ShowAddNewRecordAfterDetails { get => addNewAfter; set => Set(ref addNewAfter, value); }
        public bool ShowFilterBar { get => showFilterBar; set => Set(ref showFilterBar, value); }
        public bool ShowGroupHeader { get; set; }
        public bool ShowSummaries { get; set; } = true;
        public bool IsExpandedInitialValue { get; set; } = true;
        public bool IsEmpty => CaptionText == null;
    }

    public class GridTableOptions
    {
        public GridSelectionFlags AllowSelection { get; set; } = GridSelectionFlags.Any;
        public SelectionMode ListBoxSelectionMode { get; set; } = SelectionMode.None;
        public GridListBoxSelectionCurrentCellOptions ListBoxSelectionCurrentCellOptions { get; set; }
        public GridListBoxSelectionColorOptions ListBoxSelectionColorOptions { get; set; }
        public bool AllowSortColumns { get; set; } = true;
        public bool ShowRowHeader { get; set; } = true;
        public int ColumnHeaderRowHeight { get; set; } = 22;
        public int CaptionRowHeight { get; set; } = 22;
        public int RecordRowHeight { get; set; } = 19;
        public bool AllowDropDownCell { get; set; }
        public bool AllowDragColumns { get; set; }
        public Color SelectionBackColor { get; set; } = SystemColors.Highlight;
        public int DefaultColumnWidth { get; set; } = 80;
    }

    public class GridSummaryColumnDescriptor
    {
        public GridSummaryColumnDescriptor() { }
        public GridSummaryColumnDescriptor(string name) { Name = name; }
        public string Name { get; set; }
        public string DataMember { get; set; }
        public string DisplayColumn { get; set; }
        public string Format { get; set; }
        public SummaryType SummaryType { get; set; }
    }
    public class GridSummaryRowDescriptorCollection : List<GridSummaryRowDescriptor>
    {
        public GridSummaryRowDescriptor this[string name] => Find(r => r.Name == name);
    }

    public class GridSummaryRowDescriptor
    {
        public GridSummaryRowDescriptor() { }
        public GridSummaryRowDescriptor(string name) { Name = name; }
        public GridSummaryRowDescriptor(string name, string title, GridSummaryColumnDescriptor column) { Name = name; Title = title; SummaryColumns.Add(column); }
        public string Title { get; set; }
        public string Name { get; set; }
        public bool Visible { get; set; } = true;
        public List<GridSummaryColumnDescriptor> SummaryColumns { get; } = new List<GridSummaryColumnDescriptor>();
    }

    public class GridTableDescriptor : TableDescriptor
    {
        public GridTableDescriptor()
        {
            Relations = new GridRelationDescriptorCollection(this);
            Columns.Changed = () => Engine?.OnDescriptorChanged(this);
            TopLevelGroupOptions.Changed = () => Engine?.OnTableChanged(Engine.Table);
        }
        public GridColumnDescriptorCollection Columns { get; } = new GridColumnDescriptorCollection();
        public GridRelationDescriptorCollection Relations { get; }
        protected internal override IList<RelationDescriptor> RelationDescriptors => Relations.ConvertAll(r => (RelationDescriptor)r);
        public GridAppearance Appearance { get; } = new GridAppearance();
        public GridGroupOptions TopLevelGroupOptions { get; } = new GridGroupOptions();
        public GridGroupOptions ChildGroupOptions { get; } = new GridGroupOptions();
        public GridTableOptions TableOptions => Engine is GridEngine ge ? ge.TableOptions : tableOptions;
        readonly GridTableOptions tableOptions = new GridTableOptions();
        /// <summary>
        /// Layout and AddRows add no row for these descriptors, so no summary row is ever shown
        /// here. Syncfusion's grid shows each visible summary row under its table's records.
        /// </summary>
        public GridSummaryRowDescriptorCollection SummaryRows { get; } = new GridSummaryRowDescriptorCollection();
        public bool AllowNew { get => allowNew; set { if (allowNew != value) { allowNew = value; Engine?.OnTableChanged(Engine.Table); } } }
        bool allowNew = true;
        public bool AllowRemove { get; set; } = true;
        public bool IsForeignKeyRelationChildTableDescriptor() => ParentRelation != null && ParentRelation.RelationKind == RelationKind.ForeignKey;
        public new GridRelationDescriptor ParentRelation { get => base.ParentRelation as GridRelationDescriptor; set => base.ParentRelation = value; }
        public List<string> RelationChildColumns { get; } = new List<string>();
        public event RecordEventHandler RecordDeleting { add => Engine.RecordDeleting += value; remove => Engine.RecordDeleting -= value; }
        /// <summary>Raised for the records of this descriptor's table only, as the grouping grid raises a table descriptor's record events.</summary>
        public event RecordEventHandler RecordExpanding { add => Engine.RecordExpanding += Own(value); remove => Engine.RecordExpanding -= Own(value); }
        public event RecordEventHandler RecordCollapsing { add => Engine.RecordCollapsing += Own(value); remove => Engine.RecordCollapsing -= Own(value); }
        RecordEventHandler Own(RecordEventHandler h) => own.TryGetValue(h, out var o) ? o : own[h] = (s, e) => { if (e.Record.ParentTable.TableDescriptor == this) h(s, e); };
        readonly Dictionary<RecordEventHandler, RecordEventHandler> own = new Dictionary<RecordEventHandler, RecordEventHandler>();
        public event RecordValueChangedEventHandler RecordValueChanged { add => Engine.RecordValueChanged += value; remove => Engine.RecordValueChanged -= value; }
        public event GroupEventHandler GroupExpanding { add => Engine.GroupExpanding += value; remove => Engine.GroupExpanding -= value; }
        public event CurrentRecordContextChangeEventHandler CurrentRecordContextChange { add => Engine.CurrentRecordContextChange += value; remove => Engine.CurrentRecordContextChange -= value; }
        public event GridTableCellStyleInfoEventHandler QueryCellStyleInfo;
        internal void RaiseQueryCellStyleInfo(object sender, GridTableCellStyleInfoEventArgs e) => QueryCellStyleInfo?.Invoke(sender, e);

        /// <summary>The columns shown: those the code added, else one per field of the source.</summary>
        public GridVisibleColumnList VisibleColumns
        {
            get
            {
                var res = new GridVisibleColumnList(this);
                if (Columns.Explicit) { foreach (var c in Columns) if (!HiddenByModel(c)) res.Add(c); }
                else foreach (var f in Fields) res.Add(auto.TryGetValue(f.Name, out var c) ? c : auto[f.Name] = new GridColumnDescriptor(f.Name) { FieldDescriptor = f });
                foreach (var c in res) if (c.FieldDescriptor == null) c.FieldDescriptor = Fields[c.MappingName] ?? UnboundFields[c.MappingName] ?? RelatedField(c.MappingName);
                return res;
            }
        }
        /// <summary>The field of a foreign-key reference column ("relation_field"): a related field, read through its relation.</summary>
        FieldDescriptor RelatedField(string name) { var fk = ForeignKey(name); return fk == null ? null : new FieldDescriptor(name, fk.Name + "." + name.Substring(fk.Name.Length + 1), typeof(object)); }
        readonly Dictionary<string, GridColumnDescriptor> auto = new Dictionary<string, GridColumnDescriptor>();
        internal Func<GridColumnDescriptor, bool> HiddenByModel = c => false;

        /// <summary>
        /// This is a fixed 1 here, the row header alone. Syncfusion's count also adds one indent
        /// column for each grouped column.
        /// </summary>
        public int GetColumnIndentCount() => 1;
        /// <summary>The grid column that shows the named column, or -1.</summary>
        public int ColumnToRowColIndex(string name)
        {
            var vis = VisibleColumns;
            int i = vis.FindIndex(c => string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase) || string.Equals(c.MappingName, name, StringComparison.OrdinalIgnoreCase));
            return i < 0 ? -1 : i + GetColumnIndentCount();
        }
        public int FieldToColIndex(string name) => ColumnToRowColIndex(name);
        /// <summary>The place of the named column in a record's fields: its field index (the grid column less the indent).</summary>
        public void ColumnToRowColIndex(string name, out int row, out int col) { col = ColumnToRowColIndex(name); if (col >= 0) col -= GetColumnIndentCount(); row = TopLevelGroupOptions.ShowColumnHeaders ? 0 : -1; }
        public GridColumnDescriptor ColIndexToColumn(int col)
        {
            var vis = VisibleColumns;
            int i = col - GetColumnIndentCount();
            return i >= 0 && i < vis.Count ? vis[i] : null;
        }
        /// <summary>The index in <see cref="TableDescriptor.Fields"/> of the field a grid column shows, or -1.</summary>
        public int ColIndexToField(int col) { var f = ColIndexToColumn(col)?.FieldDescriptor; return f == null ? -1 : Fields.IndexOf(f); }
    }

    /// <summary>The columns shown; adding a name shows that field as a column.</summary>
    public class GridVisibleColumnList : List<GridColumnDescriptor>
    {
        readonly GridTableDescriptor owner;
        internal GridVisibleColumnList(GridTableDescriptor owner) { this.owner = owner; }
        public void Add(string name)
        {
            if (!owner.Columns.Contains(name)) owner.Columns.Add(name);
            Add(owner.Columns[name]);
        }
    }

    public class GridEngine : Engine
    {
        public GridTableOptions TableOptions { get; } = new GridTableOptions();
        public GridGroupOptions NestedTableGroupOptions { get; } = new GridGroupOptions();
        public GridEngine() { NestedTableGroupOptions.Changed = () => OnTableChanged(Table); }
        protected override TableDescriptor CreateTableDescriptor() => new GridTableDescriptor();
        protected override Table CreateTable(TableDescriptor td) => new GridTable(this, (GridTableDescriptor)td);
        public new GridTableDescriptor TableDescriptor => (GridTableDescriptor)base.TableDescriptor;
        public new GridTable Table => (GridTable)base.Table;
        public GridTableControl TableControl => Table.TableModel?.ActiveGridView as GridTableControl;
        public bool RecordAsDisplayElements { get; set; }
    }

    public class GridTable : Table
    {
        internal GridTable(GridEngine engine, GridTableDescriptor td) : base(engine, td) { }
        internal GridTable(GridEngine engine, GridTableDescriptor td, IList list, Record parent) : base(engine, td, list, parent) { }
        protected internal override Table CreateChildTableInstance(TableDescriptor td, IList list, Record parent) => td is GridTableDescriptor gtd ? new GridTable(Engine, gtd, list, parent) : base.CreateChildTableInstance(td, list, parent);
        protected override Record CreateRecord(object item) => new GridRecord(this, item);
        protected override AddNewRecord CreateAddNewRecord() => new GridAddNewRecord(this);
        protected internal override NestedTable CreateNestedTable(Record parent, RelationDescriptor relation) => new GridNestedTable(parent, relation);
        public new GridTableDescriptor TableDescriptor => (GridTableDescriptor)base.TableDescriptor;
        GridTableModel tableModel;
        /// <summary>The model of the grid: a nested table's rows are in the model of its top table.</summary>
        public GridTableModel TableModel { get => tableModel ?? (ParentRecord?.ParentTable as GridTable)?.TableModel ?? new GridTableModel(this); internal set => tableModel = value; }
        public new GridEngine Engine => (GridEngine)base.Engine;
        public new GridTableDescriptor ParentTableDescriptor => (GridTableDescriptor)base.ParentTableDescriptor;
        /// <summary>The child tables of the current record.</summary>
        public Table[] RelatedTables { get { var res = new List<Table>(); if (CurrentRecord != null) foreach (var n in CurrentRecord.NestedTables) res.Add(n.ChildTable.Table); return res.ToArray(); } }
        public GridColumnDescriptor GetColumnDescriptorAt(int rowIndex, int colIndex) => TableDescriptor.ColIndexToColumn(colIndex);
        /// <summary>The elements one a row of the grid, the caption and header rows first, so a grid row index finds its element.</summary>
        public new ElementCollection DisplayElements => new ElementCollection(() => { var rows = new List<Element>(); for (int i = 0; i < TableModel.FirstRecordRow; i++) rows.Add(new ColumnHeaderElement(this)); rows.AddRange(Elements); return rows; });
    }

    public class GridRecord : Record
    {
        internal GridRecord(GridTable table, object data) : base(table, data) { }
        public new GridTable ParentTable => (GridTable)base.ParentTable;
    }

    /// <summary>One row of a record in the grid.</summary>
    public class GridRecordRow : Element
    {
        internal GridRecordRow(Table table, Record record) : base(table, DisplayElementKind.RecordRow) { this.record = record; }
        readonly Record record;
        public override Record GetRecord() => record;
        public override object GetData() => record?.GetData();
    }

    /// <summary>The rows of a nested table bound to a list.</summary>
    public class GridDataBoundGroup : ChildTable
    {
        internal GridDataBoundGroup(Table table, NestedTable nested) : base(table, nested) { }
        /// <summary>The current element of the group's table.</summary>
        public Element CurrentElement => Table.CurrentElement;
        /// <summary>The group that shows a table: for a nested table, the child table of its parent record's
        /// nested table; for the top table, a group of all its records.</summary>
        public static explicit operator GridDataBoundGroup(GridTable table)
        {
            if (table == null) return null;
            if (table.ParentRecord != null)
                foreach (NestedTable nt in table.ParentRecord.NestedTables)
                    if (nt.ChildTable.Table == table && nt.ChildTable is GridDataBoundGroup g) return g;
            return new GridDataBoundGroup(table, null);
        }
    }

    /// <summary>The rows of one relation under a record, shown as a group of its child table.</summary>
    public class GridChildTable : GridDataBoundGroup
    {
        internal GridChildTable(Table table, GridNestedTable nested) : base(table, nested) { }
        public new GridNestedTable ParentNestedTable => (GridNestedTable)base.ParentNestedTable;
        public new GridTableDescriptor ParentTableDescriptor => base.ParentTableDescriptor as GridTableDescriptor;
        public new GridTable ParentTable => Table as GridTable;
    }

    public class GridAddNewRecord : AddNewRecord
    {
        internal GridAddNewRecord(GridTable table) : base(table) { }
    }

    public class GridNestedTable : NestedTable
    {
        internal GridNestedTable(Record parent, RelationDescriptor relation) : base(parent, relation) { }
        protected override ChildTable CreateChildTable(Table table) => new GridChildTable(table, this);
        public new GridChildTable ChildTable => (GridChildTable)base.ChildTable;
        public new GridTable ParentTable => base.ParentTable as GridTable;
        /// <summary>The current element of the child table shown here.</summary>
        public Element CurrentElement => Table.CurrentElement;
        /// <summary>A child table as the nested-table element that shows it (none for a top-level table).</summary>
        public static explicit operator GridNestedTable(GridTable table) => table?.OwnerNestedTable as GridNestedTable;
    }

    public class GridVisibleColumnDescriptor
    {
        public GridVisibleColumnDescriptor() { }
        public GridVisibleColumnDescriptor(string name) { Column = new GridColumnDescriptor(name); }
        internal GridVisibleColumnDescriptor(GridColumnDescriptor column) { Column = column; }
        public GridColumnDescriptor Column { get; set; }
        public string Name => Column.Name;
        public string MappingName => Column.MappingName;
        public static implicit operator GridVisibleColumnDescriptor(GridColumnDescriptor c) => new GridVisibleColumnDescriptor(c);
    }

    /// <summary>The rows the grouping grid shows: column headers, group captions, records, the add-new row and,
    /// under an expanded record, the caption, column headers, records and add-new row of its nested tables.</summary>
    public class GridTableModel : GridModel
    {
        internal GridTableModel(GridTable table) { Table = table; table.TableModel = this; }
        public GridTableModel() : this(new GridEngine().Table) { }
        public new GridTableCellStyleInfo this[int row, int col] => BuildStyle(row, col);
        protected internal override GridStyleInfo CellStyle(int row, int col) => BuildStyle(row, col);
        public GridColumnDescriptor GetColumnDescriptorAt(int rowIndex, int colIndex) => RowDescriptor(rowIndex).ColIndexToColumn(colIndex);
        public void ScrollCellInView(int row, int col) => ActiveGridView?.ScrollCellInView(row, col);
        public void ScrollCellInView(GridRangeInfo range, GridScrollCurrentCellReason reason) => ActiveGridView?.ScrollCellInView(range);
        public GridTable Table { get; }
        public new GridTableModel Model => this;
        public GridTableDescriptor TableDescriptor => Table.TableDescriptor;
        internal List<Element> Rows2 = new List<Element>();
        /// <summary>
        /// As in the grouping grid, row 0 is a hidden row; the caption, column header and filter bar rows
        /// (-1 when not shown) follow in that order, and records start at FirstRecordRow: row 3, or 4
        /// with the filter bar, when caption and headers are shown.
        /// </summary>
        internal int CaptionRow = -1, HeaderRow = 1, FilterBarRow = -1, FirstRecordRow = 2;

        /// <summary>Lays out the rows and columns from the table's elements.</summary>
        internal void Layout()
        {
            var opts = TableDescriptor.TopLevelGroupOptions;
            int next = 1;
            // The top-level caption row is laid out only when CaptionText is set. Syncfusion's
            // grid shows the caption with its default text whenever ShowCaption is true.
            CaptionRow = opts.ShowCaption && !string.IsNullOrEmpty(opts.CaptionText) ? next++ : -1;
            HeaderRow = opts.ShowColumnHeaders ? next++ : -1;
            FilterBarRow = opts.ShowFilterBar ? next++ : -1;
            FirstRecordRow = next;
            Rows.HeaderCount = FirstRecordRow - 1;
            var before = new List<Element>(Rows2);
            Rows2.Clear();
            if (!TableDescriptor.Columns.Explicit) { Table.Records.GetEnumerator(); }
            TableDescriptor.HiddenByModel = c => HideCols[c.MappingName] || HideCols[c.Name];
            var vis = TableDescriptor.VisibleColumns;
            int cols = vis.Count;
            AddRows(Table, true, ref cols);
            // The selected cells of rows that now show other elements (from the first changed row on) go; a record's
            // row selected by its header stays selected when its nested tables open below it.
            int same = 0;
            while (same < before.Count && same < Rows2.Count && (before[same] == Rows2[same] || !(before[same] is Record) && before[same].Kind == Rows2[same].Kind && before[same].ParentTable == Rows2[same].ParentTable)) same++;
            if (same < before.Count || same < Rows2.Count) Selections.Ranges.RemoveAll(x => !(x.IsRows || x.IsCells) || x.Bottom >= same + FirstRecordRow);
            base.ColCount = cols;
            base.RowCount = Rows2.Count + FirstRecordRow - 1;
            ColWidths.SetSize(0, TableDescriptor.TableOptions.ShowRowHeader ? 17 : 0);
            for (int i = 0; i < cols; i++) ColWidths.SetSize(i + 1, i < vis.Count ? vis[i].Width : TableDescriptor.TableOptions.DefaultColumnWidth);
            Properties.ColHeaders = false;
            Properties.RowHeaders = TableDescriptor.TableOptions.ShowRowHeader;
            CoveredRanges.Clear();
            if (CaptionRow > 0 && cols > 0) CoveredRanges.Add(GridRangeInfo.Cells(CaptionRow, 0, CaptionRow, cols));
            for (int i = 0; i < Rows2.Count; i++)
                if (Rows2[i].Kind == DisplayElementKind.Caption && cols > 1) CoveredRanges.Add(GridRangeInfo.Cells(i + FirstRecordRow, 1, i + FirstRecordRow, cols));
        }

        /// <summary>The rows of one table: a nested one's caption and headers first, the add-new row before or after
        /// its records as its options ask, and the nested tables of its expanded records under them.</summary>
        void AddRows(GridTable t, bool top, ref int cols)
        {
            var td = t.TableDescriptor;
            var nested = Table.Engine.NestedTableGroupOptions;
            if (!top)
            {
                td.HiddenByModel = TableDescriptor.HiddenByModel;
                cols = Math.Max(cols, td.VisibleColumns.Count);
                Rows2.Add(new CaptionElement(t, null));
                if (nested.ShowColumnHeaders) Rows2.Add(new ColumnHeaderElement(t));
            }
            var list = t.SourceList;
            bool canAdd = td.AllowNew && list != null && !list.IsReadOnly && !list.IsFixedSize;
            // A nested table's rows follow the grid's nested table options.
            var opts = top ? td.TopLevelGroupOptions : nested;
            if (canAdd && opts.ShowAddNewRecordBeforeDetails) Rows2.Add(t.AddNewRecord);
            foreach (var e in t.Elements)
            {
                if (e.Kind == DisplayElementKind.ColumnHeader || e is CaptionElement c && c.ParentGroup == null) continue; // added above
                Rows2.Add(e);
                if (e is Record r && r.IsExpanded)
                    foreach (NestedTable nt in r.NestedTables)
                        if (ShowsNested(nt.Relation) && nt.Table is GridTable child) AddRows(child, false, ref cols);
            }
            if (canAdd && opts.ShowAddNewRecordAfterDetails) Rows2.Add(t.AddNewRecord);
        }

        /// <summary>True when the lists of the table or of the nested tables shown were changed behind their backs.</summary>
        internal bool FollowLists(Table t)
        {
            bool changed = t.FollowList();
            foreach (var e in t.Elements)
                if (e is Record r && r.IsExpanded)
                    foreach (NestedTable nt in r.NestedTables)
                        if (ShowsNested(nt.Relation)) changed |= FollowLists(nt.Table);
            return changed;
        }

        /// <summary>Related tables (a foreign-key relation's too) show under their parent record; a foreign-key reference lookup shows in its column instead.</summary>
        internal static bool ShowsNested(RelationDescriptor r) => r.RelationKind != RelationKind.ForeignKeyReference;

        public Element GetDisplayElementAt(int rowIndex)
        {
            int i = rowIndex - FirstRecordRow;
            return i >= 0 && i < Rows2.Count ? Rows2[i] : null;
        }
        /// <summary>The descriptor of the table that a row belongs to (a nested table's own for its rows).</summary>
        internal GridTableDescriptor RowDescriptor(int rowIndex) => GetDisplayElementAt(rowIndex)?.ParentTable?.TableDescriptor as GridTableDescriptor ?? TableDescriptor;
        public GridColumnDescriptor GetColumnDescriptorAt(int colIndex) => TableDescriptor.ColIndexToColumn(colIndex);
        public GridColumnDescriptor GetHeaderColumnDescriptorAt(int rowIndex, int colIndex) => RowDescriptor(rowIndex).ColIndexToColumn(colIndex);
        public GridColumnDescriptor GetHeaderColumnDescriptorAt(int colIndex) => TableDescriptor.ColIndexToColumn(colIndex);
        public bool ConfirmPendingChanges() { ActiveGridView?.CurrentCell.EndEdit(); Table.EndEdit(); return true; }
        public GridCellRendererBase CurrentCellRenderer => ActiveGridView?.CurrentCell.Renderer;
        public void ScrollCellInView(GridRangeInfo range) => ActiveGridView?.ScrollCellInView(range);
        public void BeginUpdate() => ActiveGridView?.BeginUpdate();
        public void EndUpdate() => ActiveGridView?.EndUpdate();

        internal GridTableCellType CellTypeAt(int row, int col, out Element el, out GridColumnDescriptor column)
        {
            el = null; column = GetColumnDescriptorAt(col);
            if (row == CaptionRow) return GridTableCellType.CaptionCell;
            if (row == HeaderRow) return col == 0 ? GridTableCellType.TopLeftHeaderCell : GridTableCellType.ColumnHeaderCell;
            if (row == FilterBarRow) return GridTableCellType.FilterBarCell;
            el = GetDisplayElementAt(row);
            if (el == null) return GridTableCellType.None;
            column = RowDescriptor(row).ColIndexToColumn(col);
            switch (el.Kind)
            {
                case DisplayElementKind.Caption: return el.ParentGroup == null ? GridTableCellType.CaptionCell : GridTableCellType.GroupCaptionCell;
                case DisplayElementKind.ColumnHeader: return col == 0 ? GridTableCellType.TopLeftHeaderCell : GridTableCellType.ColumnHeaderCell;
                case DisplayElementKind.AddNewRecord: return col == 0 ? GridTableCellType.AddNewRecordRowHeaderCell : GridTableCellType.AddNewRecordFieldCell;
            }
            if (col == 0) return GridTableCellType.RecordRowHeaderCell;
            int recIdx = el.ParentTable.Records.IndexOf(el as Record);
            return recIdx % 2 == 1 ? GridTableCellType.AlternateRecordFieldCell : GridTableCellType.RecordFieldCell;
        }

        /// <summary>The style of a cell of the grouping grid: its kind's appearance, its column's style and its record's value.</summary>
        internal GridTableCellStyleInfo BuildStyle(int row, int col)
        {
            Element el; GridColumnDescriptor column;
            var type = CellTypeAt(row, col, out el, out column);
            var table = el?.ParentTable as GridTable ?? Table;
            var td = table.TableDescriptor;
            var style = new GridTableCellStyleInfo { Model = this };
            style.TableCellIdentity = new GridTableCellStyleInfoIdentity(table, row, col, type, el, column);
            style.CellIdentity = style.TableCellIdentity;
            var app = td.Appearance;
            Apply(style, app, GridTableCellType.AnyCell);
            switch (type)
            {
                case GridTableCellType.ColumnHeaderCell:
                case GridTableCellType.TopLeftHeaderCell:
                case GridTableCellType.RecordRowHeaderCell:
                case GridTableCellType.AddNewRecordRowHeaderCell:
                    style.BackColor = SystemColors.Control;
                    style.CellType = "Header";
                    style.ReadOnly = true;
                    Apply(style, app, GridTableCellType.AnyHeaderCell);
                    Apply(style, app, type == GridTableCellType.RecordRowHeaderCell ? GridTableCellType.RowHeaderCell : type);
                    if (type == GridTableCellType.ColumnHeaderCell && column != null)
                    {
                        column.Appearance.ApplyTo(style, GridTableCellType.AnyCell, GridTableCellType.AnyHeaderCell, GridTableCellType.ColumnHeaderCell);
                        style.CellValue = column.HeaderText;
                        style.HorizontalAlignment = GridHorizontalAlignment.Center;
                    }
                    // The row header marks the add-new row, and whether a record's nested tables are shown (-) or not (+).
                    if (type == GridTableCellType.AddNewRecordRowHeaderCell) style.CellValue = "*";
                    if (type == GridTableCellType.RecordRowHeaderCell && el is Record rr && HasNested(rr)) style.CellValue = rr.IsExpanded ? "-" : "+";
                    break;
                case GridTableCellType.CaptionCell:
                    style.BackColor = SystemColors.ControlLight;
                    style.ReadOnly = true;
                    Apply(style, app, GridTableCellType.GroupCaptionCell);
                    style.CellValue = System.Text.RegularExpressions.Regex.Replace(td.TopLevelGroupOptions.CaptionText ?? td.Name, @"\{\s*(RecordCount|TableName)\s*\}", m => m.Groups[1].Value == "RecordCount" ? table.Records.Count.ToString() : td.Name);
                    break;
                case GridTableCellType.FilterBarCell:
                    style.CellType = "FilterBarCell";
                    // A column that may be filtered drops down its values and shows the one it is filtered to.
                    style.ReadOnly = column == null || !column.AllowFilter;
                    Apply(style, app, GridTableCellType.FilterBarCell);
                    var filter = column == null ? null : td.RecordFilters[column.MappingName];
                    if (filter != null && filter.Conditions.Count > 0) style.CellValue = filter.Conditions[0].CompareValue;
                    break;
                case GridTableCellType.GroupCaptionCell:
                    Apply(style, app, GridTableCellType.GroupCaptionCell);
                    var g = el.ParentGroup;
                    if (col == 1 && g != null) style.CellValue = g.Name + ": " + Convert.ToString(g.Category) + " - " + g.Records.Count + " Items";
                    style.ReadOnly = true;
                    break;
                case GridTableCellType.RecordFieldCell:
                case GridTableCellType.AlternateRecordFieldCell:
                case GridTableCellType.AddNewRecordFieldCell:
                    Apply(style, app, GridTableCellType.AnyRecordFieldCell);
                    Apply(style, app, type);
                    if (column != null)
                    {
                        // A column's Control and RecordCell styles are its record cells' too (140's and 530's time is a MonthCalendar cell).
                        column.Appearance.ApplyTo(style, GridTableCellType.Control, GridTableCellType.AnyCell, GridTableCellType.RecordCell, GridTableCellType.AnyRecordFieldCell, type);
                        var rec = el.GetRecord();
                        var v = rec?.GetValue(column.MappingName);
                        style.CellValue = v ?? ""; // an empty field's cell holds empty text, as the grid's standard style
                        if (column.FieldDescriptor != null) style.CellValueType = column.FieldDescriptor.FieldPropertyType;
                        // A bool field shows as a check box, as the grouping grid shows it.
                        if (column.FieldDescriptor?.FieldPropertyType == typeof(bool) && !style.HasValue("CellType")) style.CellType = "CheckBox";
                        // A field with a modal editor (a formula) shows a "..." button that opens it.
                        if (!style.HasValue("CellType") && EllipsisCellRenderer.ModalEditor(rec?.GetData(), column.MappingName) != null) style.CellType = "EllipsisText";
                        if (column.ReadOnly || !td.AllowEdit && type != GridTableCellType.AddNewRecordFieldCell) style.ReadOnly = true;
                        // A foreign-key reference column drops down the related items' names; a choice gives the
                        // related item's key (100's and 130's Simplegroup handlers read the type's ID from it).
                        var fk = td.ForeignKey(column.MappingName);
                        var related = fk == null ? null : table.Engine.SourceListSet[fk.ChildTableName ?? fk.Name]?.List;
                        if (related != null)
                        {
                            var shown = ListBindingHelper.GetListItemProperties(related).Find(column.MappingName.Substring(fk.Name.Length + 1), true);
                            style.CellType = "ComboBox";
                            style.DataSource = related;
                            style.DisplayMember = shown?.Name ?? "";
                            style.ValueMember = fk.RelationKeys.Count > 0 ? fk.RelationKeys[0].ChildKeyFieldName : style.DisplayMember;
                            style.ExclusiveChoiceList = true;
                        }
                    }
                    if (type == GridTableCellType.AddNewRecordFieldCell) break;
                    var stored = Stored(row, col);
                    if (!stored.IsEmpty) style.ModifyStyle(stored, Syncfusion.Styles.StyleModifyType.Override);
                    break;
            }
            return style;
        }

        internal static bool HasNested(Record r) => r.ParentTable.TableDescriptor.RelationDescriptors.Count > 0 && new List<RelationDescriptor>(r.ParentTable.TableDescriptor.RelationDescriptors).Exists(ShowsNested);

        static void Apply(GridStyleInfo style, GridAppearance app, GridTableCellType t)
        {
            if (app.Has(t)) style.ModifyStyle(app.GetStyle(t), Syncfusion.Styles.StyleModifyType.Override);
        }
    }

    public class GridTableControl : GridControlBase
    {
        internal GridGroupingControl owner;
        internal GridTableControl(GridGroupingControl owner, GridTableModel model) : base(model) { this.owner = owner; }
        /// <summary>The control of a nested table, as a cell click's and a drop-down's events hand it for its rows: the grid's own, answering for that table.</summary>
        internal GridTableControl(GridTableControl grid, GridTable table) : base(grid) { owner = grid.owner; this.table = table; }
        readonly GridTable table;
        public new GridTableModel Model => (GridTableModel)base.Model;
        public GridTable Table => table ?? Model.Table;
        public GridTableDescriptor TableDescriptor => Table.TableDescriptor;
        public GridGroupingControl GroupingControl => owner;
        public SelectedRecordsCollection SelectRecords => Table.SelectedRecords;
        public int GetColWidth(int col) => Model.ColWidths.GetSize(col);
        public bool Updating => IsUpdateLocked;
        public void CancelUpdate() => EndUpdate(false);

        protected override void OnPaint(PaintEventArgs e)
        {
            if (Model.FollowLists(Table)) Model.Layout();
            base.OnPaint(e);
        }

        protected override GridSelectionFlags SelectionFlags => TableDescriptor.TableOptions.AllowSelection;
        protected override bool HeaderSelectsColumn => false;

        /// <summary>Delete with records selected (their row headers) removes them through the record removal and its
        /// events, as the grouping grid does; the current cell then goes to the row in their place. Else the cells empty.</summary>
        protected override void ClearCells()
        {
            var records = new List<Record>();
            foreach (GridRangeInfo range in Model.Selections.Ranges)
                if (range.IsRows)
                    for (int r = range.Top; r <= range.Bottom; r++)
                        if (Model.GetDisplayElementAt(r) is Record rec && rec.Kind == DisplayElementKind.Record && Model.RowDescriptor(r).AllowRemove) records.Add(rec);
            if (records.Count == 0) { base.ClearCells(); return; }
            int row = CurrentCell.RowIndex, col = CurrentCell.ColIndex;
            foreach (var rec in records)
            {
                // A nested record's item also goes from the related list that its table is read from.
                var relation = rec.ParentTable.OwnerNestedTable?.Relation;
                var related = relation == null ? null : owner.Engine.SourceListSet[relation.ChildTableName ?? relation.Name]?.List;
                if (rec.Delete() && related != null && related.Contains(rec.GetData())) related.Remove(rec.GetData());
            }
            // The bound list tells its currency manager nothing of the removal: it is brought back inside the list.
            if (owner.DataSource != null && owner.BindingContext?[owner.DataSource, owner.DataMember] is CurrencyManager cm && cm.Position >= cm.Count) cm.Refresh();
            Model.Layout();
            CurrentCell.Deactivate(true);
            if (Model.RowCount >= Model.FirstRecordRow) CurrentCell.MoveTo(Math.Min(row, Model.RowCount), col);
        }

        /// <summary>A press on a filter bar cell makes it the current cell (its button then drops down the values); the
        /// table keeps a current record meanwhile, the first one when none was entered yet, as the grouping grid starts at it.</summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            int r, c;
            if (PointToRowCol(e.Location, out r, out c) && r == Model.FilterBarRow && c > 0 && (CurrentCell.RowIndex != r || CurrentCell.ColIndex != c))
            {
                if (Table.CurrentRecord == null && Table.Records.Count > 0) Table.Records[0].SetCurrent();
                CurrentCell.MoveTo(r, c);
            }
            base.OnMouseDown(e);
        }

        public override GridStyleInfo GetViewStyleInfo(int row, int col)
        {
            var style = Model.BuildStyle(row, col);
            owner.RaiseQueryCellStyleInfo(style);
            var e = new GridTableControlPrepareViewStyleInfoEventArgs(this, new GridPrepareViewStyleInfoEventArgs(row, col, style));
            owner.RaisePrepareViewStyleInfo(e);
            return style;
        }
    }

    /// <summary>A grid that shows the records of its data source, grouped, sorted and filtered by its table descriptor.</summary>
    public class GridGroupingControl : Control, ISupportInitialize
    {
        public GridGroupingControl()
        {
            Engine = new GridEngine();
            // A change raised on another thread (a context that posts the deferred layout to a worker) is laid out on the grid's own thread.
            EventHandler relayOut = (s, e) => { if (TableControl != null && !TableControl.IsUpdateLocked) RelayOut(); };
            Engine.TableChanged += (s, e) => { if (!InvokeRequired) relayOut(s, e); else if (IsHandleCreated) BeginInvoke(relayOut, s, e); };
            Engine.RecordValueChanged += (s, e) => RecordValueChanged?.Invoke(this, e);
            Engine.RecordValueChanging += (s, e) => RecordValueChanging?.Invoke(this, e);
            Engine.CurrentRecordContextChange += (s, e) => { if ((e.Action == CurrentRecordAction.MoveTo || e.Action == CurrentRecordAction.EnterRecordComplete) && e.Table == Table) MovePosition(e.Record); };
            Engine.CurrentRecordContextChange += (s, e) => CurrentRecordContextChange?.Invoke(this, e);
            Engine.RecordDeleting += (s, e) => RecordDeleting?.Invoke(this, e);
            Engine.RecordDeleted += (s, e) => RecordDeleted?.Invoke(this, e);
            Engine.RecordExpanding += (s, e) => RecordExpanding?.Invoke(this, e);
            Engine.RecordCollapsing += (s, e) => RecordCollapsing?.Invoke(this, e);
            Engine.GroupExpanding += (s, e) => GroupExpanding?.Invoke(this, e);
            Engine.SelectedRecordsChanged += (s, e) => SelectedRecordsChanged?.Invoke(this, e);
            TableModel = new GridTableModel(Engine.Table);
            TableModel.SaveCellInfo += SaveRecordValue;
            TableControl = new GridTableControl(this, TableModel) { Dock = DockStyle.Fill };
            TableControl.CellClick += (s, e) => OnCellClick(e);
            TableControl.CellDoubleClick += (s, e) => TableControlCellDoubleClick?.Invoke(this, new GridTableControlCellClickEventArgs(TableControl, e));
            TableControl.CellButtonClicked += (s, e) => TableControlCellButtonClicked?.Invoke(this, new GridTableControlCellButtonClickedEventArgs(TableControl, e));
            TableControl.CurrentCellActivated += (s, e) => OnCurrentCellActivated();
            TableControl.CurrentCellKeyDown += (s, e) => TableControlCurrentCellKeyDown?.Invoke(this, new GridTableControlKeyEventArgs(TableControl, e));
            TableControl.CurrentCellKeyPress += (s, e) => TableControlCurrentCellKeyPress?.Invoke(this, new GridTableControlKeyPressEventArgs(TableControl, e));
            TableControl.CurrentCellStartEditing += (s, e) => { var a = new GridTableControlCancelEventArgs(TableControl, e); TableControlCurrentCellStartEditing?.Invoke(this, a); };
            // Editing a cell of the add-new row begins its record, so the new item is there while the cell is edited
            // (a drop-down's close handler reads it, as 100's Simplegroup does before anything is typed).
            TableControl.CurrentCellStartEditing += (s, e) => { if (!e.Cancel) (TableModel.GetDisplayElementAt(TableControl.CurrentCell.RowIndex) as AddNewRecord)?.BeginEdit(); };
            TableControl.CurrentCellChanging += (s, e) => { var a = new GridTableControlCancelEventArgs(TableControl, e); TableControlCurrentCellChanging?.Invoke(this, a); };
            TableControl.CurrentCellValidating += (s, e) => { var a = new GridTableControlCancelEventArgs(CurrentControl, e); TableControlCurrentCellValidating?.Invoke(this, a); };
            TableControl.CurrentCellCloseDropDown += (s, e) => TableControlCurrentCellCloseDropDown?.Invoke(this, new GridTableControlPopupClosedEventArgs(CurrentControl, e));
            TableControl.CurrentCellShowingDropDown += (s, e) => TableControlCurrentCellShowingDropDown?.Invoke(this, new GridTableControlCurrentCellShowingDropDownEventArgs(CurrentControl, e));
            TableControl.KeyUp += (s, e) => TableControlKeyUp?.Invoke(this, new GridTableControlKeyEventArgs(TableControl, e));
            TableControl.CurrentCellKeyDown += (s, e) => { if (!e.Handled && e.KeyCode == Keys.Enter) e.Handled = CommitAddNew(); };
            // Escape with the cell no longer in edit cancels the edit of the add-new row's record, which then is not added.
            TableControl.CurrentCellKeyDown += (s, e) => { if (!e.Handled && e.KeyCode == Keys.Escape && !TableControl.CurrentCell.IsEditing) (TableModel.GetDisplayElementAt(TableControl.CurrentCell.RowIndex) as AddNewRecord)?.CancelEdit(); };
            Engine.CurrentRecordContextChange += (s, e) => FollowAddNew(e);
            Controls.Add(TableControl);
            RelayOut();
        }

        public GridEngine Engine { get; }
        public GridTableModel TableModel { get; }
        public GridTableControl TableControl { get; }
        public GridTableDescriptor TableDescriptor => Engine.TableDescriptor;
        public GridTable Table => Engine.Table;
        public GridTableOptions TableOptions => Engine.TableOptions;
        public GridGroupOptions TopLevelGroupOptions => TableDescriptor.TopLevelGroupOptions;
        public GridGroupOptions ChildGroupOptions => TableDescriptor.ChildGroupOptions;
        public GridGroupOptions NestedTableGroupOptions => Engine.NestedTableGroupOptions;
        public GridAppearance Appearance => TableDescriptor.Appearance;
        /// <summary>Binding the grid anew leaves no current cell, as the grouping grid resets its table.</summary>
        public object DataSource { get => Engine.DataSource; set { if (value != Engine.DataSource) TableControl.CurrentCell.Deactivate(true); Engine.DataSource = value; RelayOut(); } }
        public string DataMember { get => Engine.DataMember; set => Engine.DataMember = value; }
        public SourceListSet SourceListSet => Engine.SourceListSet;
        public bool ShowGroupDropArea { get; set; }
        public bool ShowNavigationBar { get; set; }
        public bool FreezeCaption { get; set; }
        public bool InvalidateAllWhenListChanged { get; set; }
        public bool AllowProportionalColumnSizing { get; set; }
        public bool ShowCurrentCellBorderBehavior { get; set; }
        public bool IgnoreReadOnly { get => TableModel.IgnoreReadOnly; set => TableModel.IgnoreReadOnly = value; }
        /// <summary>
        /// SortByHeader sorts on a single header click without reading this value. Syncfusion's
        /// grid sorts on a double click instead when it holds DoubleClick.
        /// </summary>
        public GridSortBehavior SortBehavior { get; set; } = GridSortBehavior.SingleClick;
        public GridSelectionFlags AllowSelection { get => TableOptions.AllowSelection; set => TableOptions.AllowSelection = value; }
        public Color BackgroundColor { get => TableModel.Properties.BackgroundColor; set => TableModel.Properties.BackgroundColor = value; }

        public void BeginInit() { }
        public void EndInit() { RelayOut(); }
        public void BeginUpdate() => TableControl.BeginUpdate();
        public void EndUpdate() => EndUpdate(true);
        public void EndUpdate(bool invalidate) { TableControl.EndUpdate(false); RelayOut(); }
        public new void Refresh() { Table.Invalidate(); RelayOut(); base.Refresh(); }
        /// <summary>The table control of a nested table by its descriptor name: that of the current cell's table when it is so named, else the main one.</summary>
        public GridTableControl GetTableControl(string name) => CurrentControl.TableDescriptor.Name == name ? CurrentControl : TableControl;
        /// <summary>The table control of the current cell's table (a nested table's view of this grid's control), as a cell click's, a drop-down's and the current cell's validating events hand it.</summary>
        GridTableControl CurrentControl => TableModel.GetDisplayElementAt(TableControl.CurrentCell.RowIndex)?.ParentTable is GridTable t && t != Table ? (view?.Table == t ? view : view = new GridTableControl(TableControl, t)) : TableControl;
        GridTableControl view;
        /// <summary>
        /// The name is ignored here: this method and GetTableDescriptor always give the top-level
        /// table's objects. Syncfusion's give those of the named table, a nested one included.
        /// </summary>
        public GridTable GetTable(string name) => Table;
        public GridTableDescriptor GetTableDescriptor(string name) => TableDescriptor;
        public GridTableModel GetTableModel(string name) => TableModel;
        public string VersionInfo { get; set; }
        public bool ThemesEnabled { get; set; }
        public bool IntelliMousePanning { get; set; }
        public BorderStyle BorderStyle { get; set; }
        public ShowRelationFields ShowRelationFields { get; set; }
        public Control GridGroupDropArea { get; } = new Panel();
        /// <summary>
        /// This is an empty body in this stub. Syncfusion's adds a group drop area for the given
        /// table, where its columns can be dragged to group by them.
        /// </summary>
        public void AddGroupDropArea(GridTable table) { }
        public event GridCellTextEventHandler SaveCellText { add => TableControl.SaveCellText += value; remove => TableControl.SaveCellText -= value; }
        /// <summary>The position in the records: the current record and its index.</summary>
        public GridCurrencyManager CurrencyManager => new GridCurrencyManager(Table);

        void RelayOut() { TableModel.Layout(); TableControl.Invalidate(); }

        /// <summary>The bound grid moves the position of its data source's currency manager to the current record.</summary>
        void MovePosition(Element record)
        {
            if (DataSource == null || record?.GetData() == null || BindingContext == null) return;
            var manager = BindingContext[DataSource, DataMember] as CurrencyManager;
            int i = manager == null ? -1 : manager.List.IndexOf(record.GetData());
            // A position left past the end by items removed behind the manager's back is brought back into the list first.
            if (i >= 0 && manager.Position >= manager.Count) manager.Refresh();
            if (i >= 0) manager.Position = i;
        }

        public event GridTableCellStyleInfoEventHandler QueryCellStyleInfo;
        public event GridTableControlPrepareViewStyleInfoEventHandler TableControlPrepareViewStyleInfo;
        public event GridTableControlCellClickEventHandler TableControlCellClick, TableControlCheckBoxClick, TableControlCellDoubleClick;
        public event GridTableControlCellButtonClickedEventHandler TableControlCellButtonClicked;
        public event GridTableControlEventHandler TableControlCurrentCellChanged, TableControlCurrentCellShowedDropDown;
        public event GridTableControlCurrentCellMovedEventHandler TableControlCurrentCellMoved;
        public event GridTableControlCancelEventHandler TableControlCurrentCellValidating, TableControlCurrentCellChanging, TableControlCurrentCellStartEditing;
        public event GridTableControlKeyEventHandler TableControlCurrentCellKeyDown, TableControlKeyUp;
        public event GridTableControlKeyPressEventHandler TableControlCurrentCellKeyPress;
        public event GridTableControlPopupClosedEventHandler TableControlCurrentCellCloseDropDown;
        public event GridTableControlCurrentCellShowingDropDownEventHandler TableControlCurrentCellShowingDropDown;
        public event GridQueryAllowSortColumnEventHandler TableControlQueryAllowSortColumn;
        public event GridTableControlResizingColumnsEventHandler TableControlResizingColumns;
        public event GridTableControlCellMouseEventHandler TableControlCellMouseHover;
        public event GridQueryCustomSummaryEventHandler QueryCustomSummary;
        public event RecordValueChangedEventHandler RecordValueChanged;
        public event RecordValueChangingEventHandler RecordValueChanging;
        public event CurrentRecordContextChangeEventHandler CurrentRecordContextChange;
        public event RecordEventHandler RecordDeleting, RecordDeleted, RecordExpanding, RecordCollapsing;
        public event GroupEventHandler GroupExpanding;
        public event SelectedRecordsChangedEventHandler SelectedRecordsChanged;

        internal void RaiseQueryCellStyleInfo(GridTableCellStyleInfo style)
        {
            var e = new GridTableCellStyleInfoEventArgs(style.TableCellIdentity, style);
            TableDescriptor.RaiseQueryCellStyleInfo(this, e);
            QueryCellStyleInfo?.Invoke(this, e);
        }
        internal void RaisePrepareViewStyleInfo(GridTableControlPrepareViewStyleInfoEventArgs e) => TableControlPrepareViewStyleInfo?.Invoke(this, e);

        void OnCellClick(GridCellClickEventArgs e)
        {
            var rec = TableModel.GetDisplayElementAt(e.RowIndex) as Record;
            if (rec != null && e.ColIndex >= 0) rec.SetCurrent();
            var args = new GridTableControlCellClickEventArgs(CurrentControl, e);
            TableControlCellClick?.Invoke(this, args);
            if (TableControl.GetViewStyleInfo(e.RowIndex, e.ColIndex).CellType == "CheckBox") TableControlCheckBoxClick?.Invoke(this, args);
            // A click on the row header of a record with nested tables shows or hides them.
            if (rec != null && rec.Kind == DisplayElementKind.Record && e.ColIndex == 0 && GridTableModel.HasNested(rec)) rec.SetExpanded(!rec.IsExpanded);
            bool header = e.RowIndex == TableModel.HeaderRow || TableModel.GetDisplayElementAt(e.RowIndex)?.Kind == DisplayElementKind.ColumnHeader;
            if (header && e.RowIndex >= 0 && e.ColIndex > 0 && TableControl.GetViewStyleInfo(e.RowIndex, e.ColIndex).CellType != "CheckBox") SortByHeader(e.RowIndex, e.ColIndex);
        }

        /// <summary>Enter in the add-new row adds its record, which stays current, as the grouping grid leaves it.</summary>
        bool CommitAddNew()
        {
            var cc = TableControl.CurrentCell;
            var addNew = TableModel.GetDisplayElementAt(cc.RowIndex) as AddNewRecord;
            // Enter on the record the row has just added (by a drop-down's pick) ends the edit there too.
            if (addNew == null) { if (added == null) return false; added = null; cc.EndEdit(); return true; }
            if (cc.EndEdit()) addNew.EndEdit();
            added = null;
            return true;
        }

        bool followAdded;
        Record added;
        /// <summary>The add-new row's record, however its edit ends (Enter, or a drop-down's close handler, as 190's
        /// Equiptype ends it): once added, the current cell moves with it to the row it sorts to, the value still
        /// being edited in the cell (a drop-down's pick) going along unsaved, so the close handlers after it (100's
        /// Simplegroup) still see the pick as a change and the cell's end saves it into the new record.</summary>
        void FollowAddNew(CurrentRecordContextChangeEventArgs e)
        {
            var cc = TableControl.CurrentCell;
            if (e.Action == CurrentRecordAction.EndEditCalled && e.Record is AddNewRecord)
                followAdded = TableModel.GetDisplayElementAt(cc.RowIndex) == e.Record;
            else if (e.Action == CurrentRecordAction.EndAddNew && followAdded && e.Table.CurrentRecord == e.Record)
            {
                followAdded = false;
                var edit = cc.IsEditing && cc.Renderer.IsModified ? cc.Renderer : null;
                object value = edit?.ControlValue;
                RelayOut();
                int row = TableModel.Rows2.IndexOf(e.Record);
                if (row < 0 || !cc.Activate(row + TableModel.FirstRecordRow, cc.ColIndex)) return;
                added = (Record)e.Record;
                if (edit != null) cc.Renderer.ControlValue = value;
            }
        }

        void SortByHeader(int row, int col)
        {
            var column = TableModel.GetColumnDescriptorAt(row, col);
            if (column == null || !TableOptions.AllowSortColumns || !column.AllowSort) return;
            var q = new GridQueryAllowSortColumnEventArgs(TableControl, column);
            TableControlQueryAllowSortColumn?.Invoke(this, q);
            if (!q.AllowSort) return;
            var sc = TableModel.RowDescriptor(row).SortedColumns;
            var existing = sc[column.MappingName];
            var dir = existing != null && existing.SortDirection == ListSortDirection.Ascending ? ListSortDirection.Descending : ListSortDirection.Ascending;
            sc.Clear();
            sc.Add(column.MappingName, dir);
        }

        void OnCurrentCellActivated()
        {
            added = null;
            // The record of the current cell's row becomes the current record, as in Syncfusion.
            (TableModel.GetDisplayElementAt(TableControl.CurrentCell.RowIndex) as Record)?.SetCurrent();
            var e = new GridTableControlEventArgs(TableControl);
            TableControlCurrentCellChanged?.Invoke(this, e);
            TableControlCurrentCellMoved?.Invoke(this, new GridTableControlCurrentCellMovedEventArgs(TableControl));
        }

        void SaveRecordValue(object sender, GridSaveCellInfoEventArgs e)
        {
            var rec = TableModel.GetDisplayElementAt(e.RowIndex) as Record;
            var column = TableModel.GetColumnDescriptorAt(e.RowIndex, e.ColIndex);
            if (rec == null || column == null) return;
            if (!Engine.RaiseRecordValueChanging(rec, column.MappingName)) { e.Handled = true; return; }
            rec.SetValue(column.MappingName, e.Style.CellValue);
            e.Handled = true;
        }
    }

    /// <summary>The position in the records, as a currency manager keeps it: at the current record, else at the record
    /// current last (or the first), so it has a current item while there are records.</summary>
    public class GridCurrencyManager
    {
        readonly Table table;
        internal GridCurrencyManager(Table table) { this.table = table; }
        public object Current => table.CurrentRecord is AddNewRecord a && a.GetData() != null ? a.GetData() : Position >= 0 ? table.Records[Position].GetData() : null;
        public int Count => table.Records.Count;
        public int Position
        {
            get { int i = table.Records.IndexOf(table.PositionRecord); return i >= 0 ? i : Count > 0 ? 0 : -1; }
            set { if (value >= 0 && value < table.Records.Count) table.Records[value].SetCurrent(); }
        }
        public IList List => table.SourceList == null ? null : new FollowedList(table);
    }

    /// <summary>A table's source list as its currency manager hands it: items added or removed through it show at once.</summary>
    class FollowedList : IList
    {
        readonly Table table;
        readonly IList list;
        internal FollowedList(Table table) { this.table = table; list = table.SourceList; }
        T Changed<T>(T result) { table.Invalidate(); table.Engine?.OnTableChanged(table); return result; }
        public int Add(object value) => Changed(list.Add(value));
        public void Clear() { list.Clear(); Changed(0); }
        public void Insert(int index, object value) { list.Insert(index, value); Changed(0); }
        public void Remove(object value) { list.Remove(value); Changed(0); }
        public void RemoveAt(int index) { list.RemoveAt(index); Changed(0); }
        public object this[int index] { get => list[index]; set { list[index] = value; Changed(0); } }
        public bool Contains(object value) => list.Contains(value);
        public int IndexOf(object value) => list.IndexOf(value);
        public bool IsFixedSize => list.IsFixedSize;
        public bool IsReadOnly => list.IsReadOnly;
        public int Count => list.Count;
        public bool IsSynchronized => list.IsSynchronized;
        public object SyncRoot => list.SyncRoot;
        public void CopyTo(Array array, int index) => list.CopyTo(array, index);
        public IEnumerator GetEnumerator() => list.GetEnumerator();
    }

    public class GridTableControlEventArgs : EventArgs
    {
        public GridTableControlEventArgs(GridTableControl tableControl) { TableControl = tableControl; }
        public GridTableControl TableControl { get; }
        public bool Cancel { get; set; }
    }
    public delegate void GridTableControlEventHandler(object sender, GridTableControlEventArgs e);

    public class GridTableControlCurrentCellMovedEventArgs : GridTableControlEventArgs
    {
        public GridTableControlCurrentCellMovedEventArgs(GridTableControl tc) : base(tc) { }
    }
    public delegate void GridTableControlCurrentCellMovedEventHandler(object sender, GridTableControlCurrentCellMovedEventArgs e);

    public class GridTableControlCancelEventArgs : GridTableControlEventArgs
    {
        public GridTableControlCancelEventArgs(GridTableControl tc, CancelEventArgs inner) : base(tc) { Inner = inner; }
        public CancelEventArgs Inner { get; }
    }
    public delegate void GridTableControlCancelEventHandler(object sender, GridTableControlCancelEventArgs e);

    public class GridTableControlCellClickEventArgs : GridTableControlEventArgs
    {
        public GridTableControlCellClickEventArgs(GridTableControl tc, GridCellClickEventArgs inner) : base(tc) { Inner = inner; }
        public GridCellClickEventArgs Inner { get; }
    }
    public delegate void GridTableControlCellClickEventHandler(object sender, GridTableControlCellClickEventArgs e);

    public class GridTableControlCellMouseEventArgs : GridTableControlEventArgs
    {
        public GridTableControlCellMouseEventArgs(GridTableControl tc, GridCellClickEventArgs inner) : base(tc) { Inner = inner; }
        public GridCellClickEventArgs Inner { get; }
    }
    public delegate void GridTableControlCellMouseEventHandler(object sender, GridTableControlCellMouseEventArgs e);

    public class GridTableControlCellButtonClickedEventArgs : GridTableControlEventArgs
    {
        public GridTableControlCellButtonClickedEventArgs(GridTableControl tc, GridCellButtonClickedEventArgs inner) : base(tc) { Inner = inner; }
        public GridCellButtonClickedEventArgs Inner { get; }
    }
    public delegate void GridTableControlCellButtonClickedEventHandler(object sender, GridTableControlCellButtonClickedEventArgs e);

    public class GridTableControlKeyEventArgs : GridTableControlEventArgs
    {
        public GridTableControlKeyEventArgs(GridTableControl tc, KeyEventArgs inner) : base(tc) { Inner = inner; }
        public KeyEventArgs Inner { get; }
    }
    public delegate void GridTableControlKeyEventHandler(object sender, GridTableControlKeyEventArgs e);

    public class GridTableControlKeyPressEventArgs : GridTableControlEventArgs
    {
        public GridTableControlKeyPressEventArgs(GridTableControl tc, KeyPressEventArgs inner) : base(tc) { Inner = inner; }
        public KeyPressEventArgs Inner { get; }
    }
    public delegate void GridTableControlKeyPressEventHandler(object sender, GridTableControlKeyPressEventArgs e);

    public class GridTableControlPopupClosedEventArgs : GridTableControlEventArgs
    {
        public GridTableControlPopupClosedEventArgs(GridTableControl tc, PopupClosedEventArgs inner) : base(tc) { Inner = inner; }
        public PopupClosedEventArgs Inner { get; }
    }
    public delegate void GridTableControlPopupClosedEventHandler(object sender, GridTableControlPopupClosedEventArgs e);

    public class GridTableControlCurrentCellShowingDropDownEventArgs : GridTableControlEventArgs
    {
        public GridTableControlCurrentCellShowingDropDownEventArgs(GridTableControl tc, GridCurrentCellShowingDropDownEventArgs inner) : base(tc) { Inner = inner; }
        public GridCurrentCellShowingDropDownEventArgs Inner { get; }
    }
    public delegate void GridTableControlCurrentCellShowingDropDownEventHandler(object sender, GridTableControlCurrentCellShowingDropDownEventArgs e);

    public class GridTableControlPrepareViewStyleInfoEventArgs : GridTableControlEventArgs
    {
        public GridTableControlPrepareViewStyleInfoEventArgs(GridTableControl tc, GridPrepareViewStyleInfoEventArgs inner) : base(tc) { Inner = inner; }
        public GridPrepareViewStyleInfoEventArgs Inner { get; }
    }
    public delegate void GridTableControlPrepareViewStyleInfoEventHandler(object sender, GridTableControlPrepareViewStyleInfoEventArgs e);

    public class GridTableControlResizingColumnsEventArgs : GridTableControlEventArgs
    {
        public GridTableControlResizingColumnsEventArgs(GridTableControl tc, GridResizingColumnsEventArgs inner) : base(tc) { Inner = inner; }
        public GridResizingColumnsEventArgs Inner { get; }
    }
    public delegate void GridTableControlResizingColumnsEventHandler(object sender, GridTableControlResizingColumnsEventArgs e);

    public class GridTableCellStyleInfoEventArgs : EventArgs
    {
        public GridTableCellStyleInfoEventArgs(GridTableCellStyleInfoIdentity identity, GridTableCellStyleInfo style) { TableCellIdentity = identity; Style = style; }
        public GridTableCellStyleInfoIdentity TableCellIdentity { get; }
        public GridTableCellStyleInfo Style { get; }
        public bool Handled { get; set; }
    }
    public delegate void GridTableCellStyleInfoEventHandler(object sender, GridTableCellStyleInfoEventArgs e);

    public class GridQueryAllowSortColumnEventArgs : EventArgs
    {
        public GridQueryAllowSortColumnEventArgs(GridTableControl tc, GridColumnDescriptor column) { TableControl = tc; Column = column; }
        public GridTableControl TableControl { get; }
        public GridColumnDescriptor Column { get; }
        public bool AllowSort { get; set; } = true;
    }
    public delegate void GridQueryAllowSortColumnEventHandler(object sender, GridQueryAllowSortColumnEventArgs e);

    public class GridQueryCustomSummaryEventArgs : EventArgs
    {
        public GridQueryCustomSummaryEventArgs(GridSummaryColumnDescriptor column, SummaryDescriptor descriptor) { SummaryColumn = column; SummaryDescriptor = descriptor; }
        public GridSummaryColumnDescriptor SummaryColumn { get; }
        public SummaryDescriptor SummaryDescriptor { get; }
    }
    public delegate void GridQueryCustomSummaryEventHandler(object sender, GridQueryCustomSummaryEventArgs e);
}
