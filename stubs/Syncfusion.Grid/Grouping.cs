// Stand-in for Syncfusion's grid family (Syncfusion.Grouping): the engine that reads the records of a data source
// and sorts, filters and groups them by the descriptors that the code sets.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Syncfusion.Grouping
{
    /// <summary>AddOrFilter is the add-new row's kind under another name: 190 tells that row by it, other screens by AddNewRecord (or its text).</summary>
    public enum DisplayElementKind { None, Record, RecordRow, Caption, ColumnHeader, AddNewRecord, AddOrFilter = AddNewRecord, FilterBar, Summary, ChildList, NestedTable }
    public enum RelationKind { None, ForeignKey, ForeignKeyReference, RelatedMasterDetails, ChildList, UniformChildList, ListItemReference }
    public enum ShowRelationFields { Hide, Show, ShowDisabledFields, ShowDisabledAndHidden, ShowDisabledAtEnd, ShowDescriptiveFields, ShowDisabledParentFields, ShowDisabledRelatedFields }
    public enum FilterCompareOperator { Equals, NotEquals, LessThan, LessThanOrEqualTo, GreaterThan, GreaterThanOrEqualTo, Like, Match, Custom }
    public enum FilterLogicalOperator { And, Or }
    public enum CurrentRecordAction
    {
        None, Add, AddNewRecord, Added, AfterCurrentRecordPositioned, BeginAdd, BeginEditComplete, CancelAddNew, ChangeCurrentRecord,
        CurrentFocusChange, CurrentRecordChange, DeleteRecordCalled, EndAddNew, EndEditCalled, EndEditComplete, EnterRecordCalled,
        EnterRecordComplete, EnteredRecord, FlatItemChanged, GettingItemsProperties, LastRecord, LeaveRecordCalled, MoveTo, NavigateCalled,
        NavigateComplete, RecordChanged, RecordContextChanged, RecordStatusChanged, Remove, RowExit, RowMoved, ValidCurrentRecordChanged,
        ValidateCurrentRecord,
    }

    public class FieldDescriptor
    {
        public FieldDescriptor(string name) : this(name, name, typeof(object)) { }
        public FieldDescriptor(string name, string mappingName, Type type) { Name = name; MappingName = mappingName; FieldPropertyType = type; }
        public string Name { get; set; }
        public string MappingName { get; set; }
        public Type FieldPropertyType { get; set; }
        public bool ReadOnly { get; set; }
        public bool ForceImmediateSaveValue { get; set; }
        public bool IsRelatedField() => Name != null && Name.Contains("_") && MappingName != Name;
        public override string ToString() => Name;
    }

    public class FieldValueEventArgs : EventArgs
    {
        public FieldValueEventArgs(FieldDescriptor field, Record record, object value) { Field = field; Record = record; Value = value; }
        public FieldDescriptor Field { get; }
        public Record Record { get; }
        public object Value { get; set; }
    }
    public delegate void FieldValueEventHandler(object sender, FieldValueEventArgs e);

    public enum SummaryType { None, Count, Int32Aggregate, DoubleAggregate, Vector, DistinctCount, Custom }

    public class FieldDescriptorCollection : List<FieldDescriptor>
    {
        public FieldDescriptor this[string name] => Find(f => string.Equals(f.Name, name, StringComparison.OrdinalIgnoreCase));
        public int IndexOf(string name) => FindIndex(f => string.Equals(f.Name, name, StringComparison.OrdinalIgnoreCase));
        public bool Contains(string name) => IndexOf(name) >= 0;
        public FieldDescriptor Add(string name) { var f = new FieldDescriptor(name); Add(f); return f; }
    }

    public class SortColumnDescriptor
    {
        public SortColumnDescriptor(string name) : this(name, ListSortDirection.Ascending) { }
        public SortColumnDescriptor(string name, ListSortDirection direction) { Name = name; SortDirection = direction; }
        public string Name { get; set; }
        public ListSortDirection SortDirection { get; set; }
        public override string ToString() => Name;
    }

    public class SortColumnDescriptorCollection : IEnumerable<SortColumnDescriptor>
    {
        readonly List<SortColumnDescriptor> list = new List<SortColumnDescriptor>();
        internal Action Changed;
        public int Count => list.Count;
        public SortColumnDescriptor this[int i] => list[i];
        public SortColumnDescriptor this[string name] => list.Find(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase));
        public int Add(string name) => Add(new SortColumnDescriptor(name));
        public int Add(string name, ListSortDirection direction) => Add(new SortColumnDescriptor(name, direction));
        public int Add(SortColumnDescriptor d) { list.Add(d); Changed?.Invoke(); return list.Count - 1; }
        public void Insert(int index, SortColumnDescriptor d) { list.Insert(index, d); Changed?.Invoke(); }
        public bool Contains(string name) => this[name] != null;
        public bool Contains(SortColumnDescriptor d) => list.Contains(d);
        public int IndexOf(string name) => list.FindIndex(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase));
        public void Remove(string name) { list.RemoveAll(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase)); Changed?.Invoke(); }
        public void Remove(SortColumnDescriptor d) { list.Remove(d); Changed?.Invoke(); }
        public void RemoveAt(int i) { list.RemoveAt(i); Changed?.Invoke(); }
        public void Clear() { list.Clear(); Changed?.Invoke(); }
        public IEnumerator<SortColumnDescriptor> GetEnumerator() => list.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => list.GetEnumerator();
    }

    public class FilterCondition
    {
        public FilterCondition() { }
        public FilterCondition(FilterCompareOperator op, object value) { CompareOperator = op; CompareValue = value; }
        public FilterCompareOperator CompareOperator { get; set; }
        public object CompareValue { get; set; }

        internal bool Matches(object v)
        {
            int c = Compare(v, CompareValue);
            switch (CompareOperator)
            {
                case FilterCompareOperator.Equals: return c == 0;
                case FilterCompareOperator.NotEquals: return c != 0;
                case FilterCompareOperator.LessThan: return c < 0;
                case FilterCompareOperator.LessThanOrEqualTo: return c <= 0;
                case FilterCompareOperator.GreaterThan: return c > 0;
                case FilterCompareOperator.GreaterThanOrEqualTo: return c >= 0;
                case FilterCompareOperator.Like:
                    return Microsoft.VisualBasic.CompilerServices.LikeOperator.LikeString(Convert.ToString(v), Convert.ToString(CompareValue), Microsoft.VisualBasic.CompareMethod.Text);
                case FilterCompareOperator.Match:
                    return System.Text.RegularExpressions.Regex.IsMatch(Convert.ToString(v), Convert.ToString(CompareValue));
                default: return true;
            }
        }

        internal static int Compare(object a, object b)
        {
            if (a == null || a is DBNull) return b == null || b is DBNull ? 0 : -1;
            if (b == null || b is DBNull) return 1;
            if (a.GetType() == b.GetType() && a is IComparable ca) return ca.CompareTo(b);
            double x, y;
            if (double.TryParse(Convert.ToString(a), out x) && double.TryParse(Convert.ToString(b), out y)) return x.CompareTo(y);
            return string.Compare(Convert.ToString(a), Convert.ToString(b), StringComparison.CurrentCultureIgnoreCase);
        }
    }

    public class RecordFilterDescriptor
    {
        public RecordFilterDescriptor() { }
        public RecordFilterDescriptor(string fieldName, params FilterCondition[] conditions) { Name = fieldName; Conditions.AddRange(conditions); }
        public RecordFilterDescriptor(string fieldName, FilterLogicalOperator op, FilterCondition[] conditions) : this(fieldName, conditions) { LogicalOperator = op; }
        public string Name { get; set; }
        public FilterLogicalOperator LogicalOperator { get; set; }
        public List<FilterCondition> Conditions { get; } = new List<FilterCondition>();
        /// <summary>A filter written as a condition text; kept with the descriptor.</summary>
        public string Expression { get; set; }
        public RecordFilterDescriptor Clone()
        {
            return new RecordFilterDescriptor(Name, LogicalOperator, Conditions.ToArray()) { Expression = Expression };
        }
        internal bool Matches(Record r)
        {
            if (Conditions.Count == 0) return true;
            var v = r.GetValue(Name);
            return LogicalOperator == FilterLogicalOperator.And ? Conditions.TrueForAll(c => c.Matches(v)) : Conditions.Exists(c => c.Matches(v));
        }
    }

    public class RecordFilterDescriptorCollection : IEnumerable<RecordFilterDescriptor>
    {
        readonly List<RecordFilterDescriptor> list = new List<RecordFilterDescriptor>();
        internal Action Changed;
        public int Count => list.Count;
        public RecordFilterDescriptor this[int i] => list[i];
        public RecordFilterDescriptor this[string name] => list.Find(f => f.Name == name);
        public int Add(RecordFilterDescriptor f) { list.Add(f); Changed?.Invoke(); return list.Count - 1; }
        public int Add(string fieldName, FilterCompareOperator op, object value) => Add(new RecordFilterDescriptor(fieldName, new FilterCondition(op, value)));
        public void Remove(RecordFilterDescriptor f) { list.Remove(f); Changed?.Invoke(); }
        public void Remove(string name) { list.RemoveAll(f => f.Name == name); Changed?.Invoke(); }
        public bool Contains(string name) => this[name] != null;
        public void Clear() { list.Clear(); Changed?.Invoke(); }
        public void CopyTo(RecordFilterDescriptor[] array, int index) => list.CopyTo(array, index);
        public IEnumerator<RecordFilterDescriptor> GetEnumerator() => list.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => list.GetEnumerator();
    }

    /// <summary>Something shown in a table: a record, a group caption, a header.</summary>
    public class Element
    {
        protected Element(Table table, DisplayElementKind kind) { ParentTable = table; Kind = kind; }
        public Table ParentTable { get; }
        public DisplayElementKind Kind { get; }
        public Group ParentGroup { get; internal set; }
        public virtual Record ParentRecord => ParentTable?.ParentRecord;
        /// <summary>The group of the whole table that holds this element (named as its table).</summary>
        public ChildTable ParentChildTable => ParentTable?.AsChildTable;
        public TableDescriptor ParentTableDescriptor => ParentTable?.TableDescriptor;
        /// <summary>The element that holds this one: the record of a nested table, else none.</summary>
        public Element ParentElement => ParentTable?.ParentRecord;
        public Element ParentDisplayElement => ParentElement;
        public virtual bool IsCaption() => Kind == DisplayElementKind.Caption;
        public bool IsRecord() => Kind == DisplayElementKind.Record;
        public virtual Record GetRecord() => null;
        public virtual object GetData() => null;
    }

    public class CaptionElement : Element
    {
        internal CaptionElement(Table table, Group group) : base(table, DisplayElementKind.Caption) { ParentGroup = group; }
        public override Record ParentRecord => ParentGroup?.Records.Count > 0 ? ParentGroup.Records[0] : base.ParentRecord;
    }

    public class ColumnHeaderElement : Element
    {
        internal ColumnHeaderElement(Table table) : base(table, DisplayElementKind.ColumnHeader) { }
    }

    /// <summary>The row that adds a record: editing it starts a new item of the table's source (with the keys of
    /// the parent record in a nested table), and ending the edit adds that item to the source.</summary>
    public class AddNewRecord : Record
    {
        protected internal AddNewRecord(Table table) : base(table, null, DisplayElementKind.AddNewRecord) { }
        public override bool BeginEdit()
        {
            if (Data != null) return true;
            ParentTable.Engine.RaiseCurrentRecordContextChange(ParentTable, this, CurrentRecordAction.BeginAdd);
            Data = ParentTable.NewItem();
            ParentTable.Engine.RaiseCurrentRecordContextChange(ParentTable, this, CurrentRecordAction.BeginEditComplete);
            return Data != null;
        }
        // The item is the data of the add-new row until it is added, as the currency manager
        // holds the new item while the row is committed; the end is told while the row still holds it.
        public override bool EndEdit()
        {
            if (Data != null) ParentTable.Engine.RaiseCurrentRecordContextChange(ParentTable, this, CurrentRecordAction.EndEditCalled);
            var item = Data; Data = null; Edited = false; if (item != null) ParentTable.AddItem(item, this); return true;
        }
        public override void CancelEdit() => Data = null;
    }

    /// <summary>One item of the data source.</summary>
    public class Record : Element
    {
        protected internal Record(Table table, object data) : this(table, data, DisplayElementKind.Record) { }
        protected Record(Table table, object data, DisplayElementKind kind) : base(table, kind) { Data = data; }
        internal object Data { get; set; }
        public override object GetData() => Data;
        public override Record GetRecord() => this;
        public int Index => ParentTable.Records.IndexOf(this);
        public bool IsCurrent => ParentTable.CurrentRecord == this;
        public bool IsSelected() => ParentTable.SelectedRecords.Contains(this);

        /// <summary>The value of a field of the item: a property, a column of a row, or a key of a dictionary.</summary>
        public object GetValue(string fieldName)
        {
            if (Data == null || fieldName == null) return null;
            var uf = ParentTable.TableDescriptor.UnboundFields[fieldName];
            if (uf != null) return ParentTable.TableDescriptor.QueryUnbound(uf, this);
            var p = ParentTable.Property(fieldName);
            if (p != null) return p.GetValue(Data);
            if (Data is IDictionary d) return d[fieldName];
            // "<relation>_<field>": the field of the child item that a foreign-key reference relation points at.
            var fk = ParentTable.TableDescriptor.ForeignKey(fieldName);
            var child = fk?.ChildList(this);
            return child == null || child.Count == 0 ? null : TypeDescriptor.GetProperties(child[0]).Find(fieldName.Substring(fk.Name.Length + 1), true)?.GetValue(child[0]);
        }

        /// <summary>Sets a foreign-key reference field ("relation_field") by the related item that shows that value (or
        /// has it as its key, as the field's drop-down gives it): the keys of that item go into this record's key fields.</summary>
        bool SetForeignKey(string fieldName, object value)
        {
            var fk = ParentTable.TableDescriptor.ForeignKey(fieldName);
            var source = fk == null ? null : ParentTable.Engine.SourceListSet[fk.ChildTableName ?? fk.Name]?.List;
            if (source == null) return false;
            var props = ListBindingHelper.GetListItemProperties(source);
            var shown = props.Find(fieldName.Substring(fk.Name.Length + 1), true);
            foreach (var item in source)
                if (shown != null && Convert.ToString(shown.GetValue(item)) == Convert.ToString(value)
                    || fk.RelationKeys.Count > 0 && Convert.ToString(props.Find(fk.RelationKeys[0].ChildKeyFieldName, true)?.GetValue(item)) == Convert.ToString(value))
                {
                    foreach (var k in fk.RelationKeys) SetValue(k.ParentKeyFieldName, props.Find(k.ChildKeyFieldName, true)?.GetValue(item));
                    return true;
                }
            return false;
        }
        public object GetValue(FieldDescriptor field) => GetValue(field.MappingName ?? field.Name);

        public void SetValue(string fieldName, object value)
        {
            var uf = ParentTable.TableDescriptor.UnboundFields[fieldName];
            if (uf != null) { ParentTable.TableDescriptor.SaveUnbound(uf, this, value); ParentTable.Engine.RaiseRecordValueChanged(this, fieldName); return; }
            if (Data == null) BeginEdit();
            var p = ParentTable.Property(fieldName);
            if (p == null && Data != null && SetForeignKey(fieldName, value)) ParentTable.Engine.RaiseRecordValueChanged(this, fieldName);
            if (p == null || Data == null) return;
            var type = Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType;
            if (value is string text && text == "" && type != typeof(string)) value = null;
            if (value == null && p.PropertyType.IsValueType && Nullable.GetUnderlyingType(p.PropertyType) == null) return;
            if (value != null && !(value is DBNull) && !p.PropertyType.IsInstanceOfType(value))
                try { value = type.IsEnum ? Enum.Parse(type, Convert.ToString(value)) : Convert.ChangeType(value, type); }
                catch (FormatException) { return; }
            p.SetValue(Data, value);
            Edited = true;
            ParentTable.Engine.RaiseRecordValueChanged(this, fieldName);
        }
        public void SetValue(FieldDescriptor field, object value) => SetValue(field.MappingName ?? field.Name, value);

        public bool SetCurrent() => ParentTable.SetCurrentRecord(this);
        /// <summary>
        /// The field name is ignored in this stub: the record is only made current. Syncfusion's
        /// SetCurrent(fieldName) also moves the current cell to that field.
        /// </summary>
        public bool SetCurrent(string fieldName) => SetCurrent();
        public void SetSelected(bool selected)
        {
            if (selected && !ParentTable.SelectedRecords.Contains(this)) ParentTable.SelectedRecords.Add(this);
            else if (!selected) ParentTable.SelectedRecords.Remove(this);
        }
        /// <summary>
        /// A plain record's BeginEdit does nothing and returns true in this stub. A record only
        /// counts as being edited once SetValue sets Edited. Syncfusion's Record.BeginEdit starts
        /// editing the record.
        /// </summary>
        public virtual bool BeginEdit() => true;
        /// <summary>Set when a field was changed since the record was entered; leaving it ends its edit.</summary>
        internal bool Edited { get; set; }
        public virtual bool EndEdit()
        {
            if (!Edited) return true;
            ParentTable.Engine.RaiseCurrentRecordContextChange(ParentTable, this, CurrentRecordAction.EndEditCalled);
            (Data as IEditableObject)?.EndEdit();
            Edited = false;
            ParentTable.Engine.RaiseCurrentRecordContextChange(ParentTable, this, CurrentRecordAction.EndEditComplete);
            return true;
        }
        public virtual void CancelEdit() => (Data as IEditableObject)?.CancelEdit();
        public bool Delete() => ParentTable.DeleteRecord(this);
        public bool IsExpanded { get; set; }
        /// <summary>Expands or collapses this record; with <paramref name="nestedRecords"/> also the records of its
        /// nested tables, and with <paramref name="allLevels"/> theirs too, down to the last level.</summary>
        public void SetExpanded(bool expanded, bool nestedRecords, bool allLevels)
        {
            SetExpanded(expanded);
            if (!nestedRecords) return;
            foreach (NestedTable nt in NestedTables)
                foreach (Record r in nt.Table.Records)
                    r.SetExpanded(expanded, allLevels, allLevels);
        }
        public void SetExpanded(bool expanded)
        {
            if (expanded == IsExpanded) return;
            if (!ParentTable.Engine.RaiseRecordEvent(expanded ? ParentTable.Engine.recordExpanding : ParentTable.Engine.recordCollapsing, this)) return;
            IsExpanded = expanded;
            ParentTable.Engine.OnTableChanged(ParentTable);
        }

        NestedTableCollection nested;
        internal void InvalidateNested(bool reset = false) { if (nested != null) foreach (var n in nested) n.Table.Invalidate(reset); }
        /// <summary>True when a nested table shown under this record (or further down) had items of its list added or removed behind its back.</summary>
        internal bool FollowNested() { bool changed = false; if (nested != null) foreach (var n in nested) changed |= n.Table.FollowList() | n.Table.FollowNestedLists(); return changed; }
        /// <summary>The child tables of this record, one per relation of its table.</summary>
        public NestedTableCollection NestedTables
        {
            get
            {
                var rels = ParentTable.TableDescriptor.RelationDescriptors;
                if (nested == null || nested.Count != rels.Count)
                {
                    var res = new List<NestedTable>();
                    for (int i = 0; i < rels.Count; i++) res.Add(ParentTable.CreateNestedTable(this, rels[i]));
                    nested = new NestedTableCollection(res);
                }
                return nested;
            }
        }
    }

    /// <summary>The child rows of one record for one relation.</summary>
    public class NestedTable : Element
    {
        protected internal NestedTable(Record parent, RelationDescriptor relation) : base(parent.ParentTable, DisplayElementKind.NestedTable)
        {
            parentRecord = parent; Relation = relation;
            var td = relation.ChildTableDescriptor ?? relation.CreateChildTableDescriptor();
            Table = parent.ParentTable.CreateChildTableInstance(td, relation.ChildList(parent), parent);
            Table.OwnerNestedTable = this;
        }
        readonly Record parentRecord;
        ChildTable childTable;
        public RelationDescriptor Relation { get; }
        /// <summary>The child rows as a table of their own.</summary>
        internal Table Table { get; }
        /// <summary>The child rows as one group, with the records the table holds now.</summary>
        public ChildTable ChildTable { get { var c = childTable ?? (childTable = CreateChildTable(Table)); c.Records.Clear(); c.Records.AddRange(Table.Records); return c; } }
        protected virtual ChildTable CreateChildTable(Table table) => new ChildTable(table, this);
        public string Name => Relation.Name;
        public bool IsExpanded { get; set; }
        public override Record ParentRecord => parentRecord;
        public override Record GetRecord() => parentRecord;
    }

    public class NestedTableCollection : IEnumerable<NestedTable>
    {
        readonly List<NestedTable> list;
        internal NestedTableCollection(List<NestedTable> list) { this.list = list; }
        public int Count => list.Count;
        public NestedTable this[int i] => list[i];
        public NestedTable this[string name] => list.Find(n => n.Name == name);
        public IEnumerator<NestedTable> GetEnumerator() => list.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>The records of a nested table as one group.</summary>
    public class ChildTable : Group
    {
        public ChildTable(Table table, NestedTable parentNestedTable) : base(table, null, table.TableDescriptor.Name, null)
        {
            ParentNestedTable = parentNestedTable;
            Records.AddRange(table.Records);
        }
        public NestedTable ParentNestedTable { get; }
        public TableDescriptor ParentTableDescriptor => Table.TableDescriptor;
        public Element ParentDisplayElement => ParentNestedTable;
        public RecordsInTableCollection FilteredRecords => Table.Records;
    }

    public class Group
    {
        protected internal Group(Table table, Group parent, string name, object category) { Table = table; ParentGroup = parent; Name = name; Category = category; }
        public Table Table { get; }
        public Table ParentTable => Table;
        public Group ParentGroup { get; }
        public string Name { get; }
        public object Category { get; }
        public bool IsExpanded { get; set; } = true;
        public List<Record> Records { get; } = new List<Record>();
        public List<Group> Groups { get; } = new List<Group>();
        public bool IsTopLevelGroup => ParentGroup == null;
    }

    /// <summary>The records of a table in display order (sorted and filtered).</summary>
    public class RecordsInTableCollection : IEnumerable<Record>
    {
        readonly Func<List<Record>> get;
        internal RecordsInTableCollection(Func<List<Record>> get) { this.get = get; }
        public int Count => get().Count;
        public Record this[int i] => get()[i];
        public int IndexOf(Record r) => get().IndexOf(r);
        public bool Contains(Record r) => get().Contains(r);
        public IEnumerator<Record> GetEnumerator() => get().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class ElementCollection : IEnumerable<Element>
    {
        readonly Func<List<Element>> get;
        internal ElementCollection(Func<List<Element>> get) { this.get = get; }
        public int Count => get().Count;
        public Element this[int i] => get()[i];
        public int IndexOf(Element e) => get().IndexOf(e);
        public IEnumerator<Element> GetEnumerator() => get().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class SelectedRecordsCollection : List<Record>
    {
        internal Action Changed;
        public new void Add(Record r) { if (!Contains(r)) { base.Add(r); Changed?.Invoke(); } }
        public new void Remove(Record r) { if (base.Remove(r)) Changed?.Invoke(); }
        public new void Clear() { base.Clear(); Changed?.Invoke(); }
    }

    /// <summary>The records of a data source as shown by a table descriptor.</summary>
    public class Table
    {
        List<Record> all, records;
        List<Element> elements;
        PropertyDescriptorCollection props;
        Group topGroup;
        Record current;

        public Table(Engine engine, TableDescriptor descriptor) : this(engine, descriptor, null, null) { }
        internal Table(Engine engine, TableDescriptor descriptor, IList list, Record parent)
        {
            Engine = engine; TableDescriptor = descriptor; ParentRecord = parent; fixedList = list;
            SelectedRecords.Changed = () => { Engine?.RaiseSelectedRecordsChanged(this); Engine?.OnTableChanged(this); };
        }
        readonly IList fixedList;

        public Engine Engine { get; }
        public TableDescriptor TableDescriptor { get; }
        public Record ParentRecord { get; }
        /// <summary>The nested-table element that shows this table's rows under its parent record; none at the top.</summary>
        internal NestedTable OwnerNestedTable { get; set; }
        /// <summary>The descriptor of the table that holds this one's parent record; its own at the top.</summary>
        public TableDescriptor ParentTableDescriptor => ParentRecord?.ParentTable.TableDescriptor ?? TableDescriptor;
        public Group TopLevelGroup { get { Ensure(); return topGroup; } }
        /// <summary>The items shown: for a nested table the parent record's related items, read anew.</summary>
        public IList SourceList => OwnerNestedTable != null ? OwnerNestedTable.Relation.ChildList(ParentRecord) : fixedList ?? Engine?.SourceList(TableDescriptor);
        public RecordsInTableCollection Records => new RecordsInTableCollection(() => { Ensure(); return records; });
        public RecordsInTableCollection FilteredRecords => Records;
        public RecordsInTableCollection UnsortedRecords => new RecordsInTableCollection(() => { Ensure(); return all; });
        public ElementCollection Elements => new ElementCollection(() => { Ensure(); return elements; });
        public ElementCollection DisplayElements => Elements;
        public SelectedRecordsCollection SelectedRecords { get; } = new SelectedRecordsCollection();
        AddNewRecord addNew;
        public AddNewRecord AddNewRecord => addNew ?? (addNew = CreateAddNewRecord());
        protected virtual AddNewRecord CreateAddNewRecord() => new AddNewRecord(this);
        public Record CurrentRecord => current;
        /// <summary>The current record, or the nested table that holds the current record further down.</summary>
        public Element CurrentElement => (Element)current ?? currentNested;
        NestedTable currentNested;
        public Element GetInnerMostCurrentElement() => current ?? currentNested?.Table.GetInnerMostCurrentElement() ?? currentNested;
        Table Root => ParentRecord == null ? this : ParentRecord.ParentTable.Root;
        public Record CurrentRecordManager => current;
        /// <summary>The record the currency manager is at: the record current last.</summary>
        internal Record PositionRecord => current != null && !(current is AddNewRecord) ? current : positionRecord;
        Record positionRecord;

        internal PropertyDescriptor Property(string name)
        {
            Ensure();
            if (props == null) return null;
            var f = TableDescriptor.Fields[name];
            return props.Find(f?.MappingName ?? name, true) ?? props.Find(name, true);
        }

        /// <summary>The currency manager of the source list, at the current record's row.</summary>
        public CurrencyManager GetCurrencyManager()
        {
            if (SourceList == null) return null;
            var manager = (CurrencyManager)new BindingContext()[SourceList];
            int i = current == null ? -1 : SourceList.IndexOf(current.GetData());
            if (i >= 0) manager.Position = i;
            return manager;
        }

        /// <summary>Reads the data source again and sorts, filters and groups its records.</summary>
        public void Invalidate() => Invalidate(false);
        /// <summary>With <paramref name="reset"/>, as binding another data source resets the table, also drops the current record
        /// and the add-new row's begun record (nothing is added), here and in the nested tables.</summary>
        internal void Invalidate(bool reset)
        {
            if (reset) { current = null; currentNested = null; addNew?.CancelEdit(); }
            if (all != null) kept = all;
            all = null;
            if (kept != null) foreach (var r in kept) r.InvalidateNested(reset);
        }
        List<Record> kept;
        public void Reload() => Invalidate();

        /// <summary>True (and the records to be read again) when items were added to or removed from the list behind the
        /// table's back, as a list that raises no change events is changed.</summary>
        internal bool FollowList()
        {
            if (all == null || !(SourceList is ICollection c) || c.Count == all.Count) return false;
            Invalidate();
            return true;
        }

        internal bool FollowNestedLists() { bool changed = false; if (all != null) foreach (var r in all) changed |= r.FollowNested(); return changed; }

        /// <summary>The top tables shown, looked at whenever the program is idle: one whose list (or a nested table's) was
        /// changed behind its back is shown again, as a bound grid follows its list.</summary>
        static readonly List<WeakReference<Table>> watched = new List<WeakReference<Table>>();
        bool isWatched;
        static bool idleHooked;
        static void FollowWatchedLists(object sender, EventArgs e)
        {
            foreach (var w in watched.ToArray())
                if (!w.TryGetTarget(out var t)) watched.Remove(w);
                else if (t.FollowList() | t.FollowNestedLists()) t.Engine?.OnTableChanged(t);
        }

        internal void Ensure()
        {
            if (ParentRecord == null && !isWatched)
            {
                isWatched = true;
                if (!idleHooked) { idleHooked = true; Application.Idle += FollowWatchedLists; }
                watched.Add(new WeakReference<Table>(this));
            }
            if (all != null)
            {
                // A top table follows items added to or removed from its list behind its back (the screens refill lists
                // that raise no change events), and is shown again once the work at hand (maybe a layout) is done.
                if (OwnerNestedTable != null || !FollowList()) return;
                System.Threading.SynchronizationContext.Current?.Post(_ => Engine?.OnTableChanged(this), null);
            }
            var list = SourceList;
            all = new List<Record>();
            props = list == null ? null : ListBindingHelper.GetListItemProperties(ItemsSource ?? list);
            if (props != null) TableDescriptor.LearnFields(props);
            // The records of items shown before are kept, with their expanded state and nested tables.
            if (list != null) foreach (var item in list) all.Add(kept?.Find(r => ReferenceEquals(r.Data, item)) ?? CreateRecord(item));
            kept = null;
            Arrange();
        }

        internal void Arrange()
        {
            if (all == null) { Ensure(); return; }
            var filters = new List<RecordFilterDescriptor>(TableDescriptor.RecordFilters);
            var shown = all.FindAll(r => filters.TrueForAll(f => f.Matches(r)));
            var keys = new List<SortColumnDescriptor>();
            foreach (var g in TableDescriptor.GroupedColumns) keys.Add(g);
            foreach (var s in TableDescriptor.SortedColumns) if (!keys.Exists(k => k.Name == s.Name)) keys.Add(s);
            if (keys.Count > 0)
            {
                var order = new Dictionary<Record, int>();
                for (int i = 0; i < shown.Count; i++) order[shown[i]] = i;
                shown.Sort((a, b) =>
                {
                    foreach (var k in keys)
                    {
                        int c = FilterCondition.Compare(a.GetValue(k.Name), b.GetValue(k.Name));
                        if (c != 0) return k.SortDirection == ListSortDirection.Descending ? -c : c;
                    }
                    return order[a].CompareTo(order[b]);
                });
            }
            records = shown;
            topGroup = new Group(this, null, TableDescriptor.Name, null);
            elements = new List<Element>();
            // A nested table's elements begin with its caption and column header rows, as the grouping grid's do.
            if (OwnerNestedTable != null) { elements.Add(new CaptionElement(this, null)); elements.Add(new ColumnHeaderElement(this)); }
            BuildGroups(topGroup, shown, 0);
            // A record the filter hides stays current, as in the grouping grid (its filter bar's drop-down handlers read it); one gone from the list does not.
            if (current != null && current != addNew && !all.Contains(current)) current = null;
            SelectedRecords.RemoveAll(r => !records.Contains(r));
        }

        void BuildGroups(Group parent, List<Record> recs, int level)
        {
            var grouped = TableDescriptor.GroupedColumns;
            if (level >= grouped.Count)
            {
                parent.Records.AddRange(recs);
                foreach (var r in recs) { r.ParentGroup = parent; elements.Add(r); }
                return;
            }
            string field = grouped[level].Name;
            Group g = null;
            var chunk = new List<Record>();
            foreach (var r in recs)
            {
                var v = r.GetValue(field);
                if (g == null || FilterCondition.Compare(g.Category, v) != 0)
                {
                    if (g != null) BuildGroups(g, chunk, level + 1);
                    chunk = new List<Record>();
                    g = new Group(this, parent, field, v);
                    parent.Groups.Add(g);
                    elements.Add(new CaptionElement(this, g));
                }
                chunk.Add(r);
            }
            if (g != null) BuildGroups(g, chunk, level + 1);
        }

        protected virtual Record CreateRecord(object item) => new Record(this, item);
        protected internal virtual Table CreateChildTableInstance(TableDescriptor td, IList list, Record parent) => new Table(Engine, td, list, parent);
        ChildTable asChild;
        /// <summary>This table's records as one group (the child table of its parent record, if any).</summary>
        internal ChildTable AsChildTable => asChild ?? (asChild = new ChildTable(this, null));
        protected internal virtual NestedTable CreateNestedTable(Record parent, RelationDescriptor relation) => new NestedTable(parent, relation);

        /// <summary>The whole list this table's items come from: for a nested table the related source list.</summary>
        IList ItemsSource => OwnerNestedTable == null ? SourceList : Engine.SourceListSet[OwnerNestedTable.Relation.ChildTableName ?? OwnerNestedTable.Relation.Name]?.List ?? fixedList;

        /// <summary>A new item of the source's type; in a nested table it takes the key values of the parent record.</summary>
        internal object NewItem()
        {
            var source = ItemsSource;
            if (source == null) return null;
            var item = Activator.CreateInstance(ListBindingHelper.GetListItemType(source));
            if (OwnerNestedTable != null)
                foreach (var k in OwnerNestedTable.Relation.RelationKeys)
                    TypeDescriptor.GetProperties(item).Find(k.ChildKeyFieldName, true)?.SetValue(item, ParentRecord.GetValue(k.ParentKeyFieldName));
            return item;
        }

        /// <summary>Adds the new item of the add-new row to the source and makes its record current, raising the
        /// add events.</summary>
        internal void AddItem(object item, Record addNew)
        {
            ItemsSource.Add(item);
            Invalidate();
            Ensure();
            var added = all.Find(r => r.Data == item);
            if (added != null)
            {
                if (current == addNew) current = added;
                positionRecord = added;
                Engine.RaiseCurrentRecordContextChange(this, added, CurrentRecordAction.Added);
                Engine.RaiseCurrentRecordContextChange(this, added, CurrentRecordAction.EndAddNew);
                Engine.RaiseCurrentRecordContextChange(this, added, CurrentRecordAction.EndEditComplete);
            }
            Engine.OnTableChanged(this);
        }

        /// <summary>Makes a record current: the record left ends its edit (an add-new row adds its item), and
        /// the tables above a nested one hold the nested table as their current element.</summary>
        internal bool SetCurrentRecord(Record r)
        {
            if (r == current && (r == null || Root.GetInnerMostCurrentElement() == r)) return true;
            var left = Root.GetInnerMostCurrentElement() as Record;
            if (left != null && left != r) { if (!Engine.RaiseCurrentRecordContextChange(left.ParentTable, left, CurrentRecordAction.LeaveRecordCalled)) return false; left.EndEdit(); }
            if (!Engine.RaiseCurrentRecordContextChange(this, r, CurrentRecordAction.EnterRecordCalled)) return false;
            if (current != null && !(current is AddNewRecord)) positionRecord = current;
            current = r; currentNested = null;
            for (var t = this; t.ParentRecord != null; t = t.ParentRecord.ParentTable)
            {
                var above = t.ParentRecord.ParentTable;
                above.current = null; above.currentNested = t.OwnerNestedTable;
            }
            // The move to the record (190 reloads its Select ticks on it for a record in a nested table).
            if (r != null) Engine.RaiseCurrentRecordContextChange(this, r, CurrentRecordAction.MoveTo);
            Engine.RaiseCurrentRecordContextChange(this, r, CurrentRecordAction.EnterRecordComplete);
            // The position in the records moved (the Chemical Components page lists the chosen group's rows on it).
            if (r != null) Engine.RaiseCurrentRecordContextChange(this, r, CurrentRecordAction.FlatItemChanged);
            Engine.RaiseCurrentRecordContextChange(this, r, CurrentRecordAction.RecordContextChanged);
            if (r != null) Engine.RaiseCurrentRecordContextChange(this, r, CurrentRecordAction.CurrentRecordChange);
            Engine.OnTableChanged(this);
            return true;
        }

        internal bool DeleteRecord(Record r)
        {
            if (!Engine.RaiseRecordEvent(Engine.recordDeleting, r)) return false;
            var list = SourceList;
            if (list != null && !list.IsReadOnly && !list.IsFixedSize) list.Remove(r.GetData());
            else if (r.GetData() is System.Data.DataRowView drv) drv.Delete();
            if (current == r) current = null;
            all?.Remove(r);
            Arrange();
            Engine.RaiseRecordEvent(Engine.recordDeleted, r);
            Engine.OnTableChanged(this);
            return true;
        }

        public bool EndEdit() { (GetInnerMostCurrentElement() as Record)?.EndEdit(); return true; }
        /// <summary>
        /// Table.BeginEdit has an empty body in this stub. Syncfusion's begins editing the current
        /// record.
        /// </summary>
        public void BeginEdit() { }
        public void CancelEdit() => current?.CancelEdit();
        /// <summary>
        /// These four methods have empty bodies in this stub, so they expand and collapse nothing.
        /// Syncfusion's expand or collapse every record or group of the table. In this stub only
        /// SetExpanded changes a record's state, and Group.IsExpanded changes only when it is set.
        /// </summary>
        public void ExpandAllRecords() { }
        public void CollapseAllRecords() { }
        public void ExpandAllGroups() { }
        public void CollapseAllGroups() { }
    }

    public class RelationDescriptor
    {
        public RelationDescriptor() { }
        public string Name { get; set; }
        public string MappingName { get; set; }
        public string ChildTableName { get; set; }
        public RelationKind RelationKind { get; set; }
        public TableDescriptor ChildTableDescriptor { get; set; }
        /// <summary>The descriptor whose relations hold this one.</summary>
        internal TableDescriptor ParentTableDescriptor { get; set; }
        public RelationKeyDescriptorCollection RelationKeys { get; } = new RelationKeyDescriptorCollection();
        protected internal virtual TableDescriptor CreateChildTableDescriptor() => ChildTableDescriptor = new TableDescriptor { Name = ChildTableName ?? Name };

        /// <summary>The child items of a parent record: its child list property, or the rows of the child list whose keys match.</summary>
        internal IList ChildList(Record parent)
        {
            var engine = parent.ParentTable.Engine;
            if (RelationKind == RelationKind.ChildList || RelationKind == RelationKind.UniformChildList)
                return parent.GetValue(MappingName ?? Name) as IList ?? new ArrayList();
            var source = engine.SourceListSet[ChildTableName ?? Name]?.List;
            var res = new ArrayList();
            if (source == null) return res;
            var props = ListBindingHelper.GetListItemProperties(source);
            foreach (var item in source)
            {
                bool ok = true;
                foreach (var k in RelationKeys)
                {
                    var p = props.Find(k.ChildKeyFieldName, true);
                    if (p == null || FilterCondition.Compare(parent.GetValue(k.ParentKeyFieldName), p.GetValue(item)) != 0) { ok = false; break; }
                }
                if (ok) res.Add(item);
            }
            return res;
        }
    }

    public class RelationKeyDescriptor
    {
        public RelationKeyDescriptor(string parentField, string childField) { ParentKeyFieldName = parentField; ChildKeyFieldName = childField; }
        public string ParentKeyFieldName { get; set; }
        public string ChildKeyFieldName { get; set; }
    }

    public class RelationKeyDescriptorCollection : List<RelationKeyDescriptor>
    {
        public void Add(string parentField, string childField) => Add(new RelationKeyDescriptor(parentField, childField));
    }

    /// <summary>The descriptor of a source list, known by its name; a table descriptor is one.</summary>
    public class SourceListDescriptor
    {
        public string Name { get; set; } = "";
    }

    /// <summary>How the records of a source are shown: their fields, sort order, groups, filters and relations.</summary>
    public class TableDescriptor : SourceListDescriptor
    {
        public TableDescriptor()
        {
            SortedColumns.Changed = GroupedColumns.Changed = RecordFilters.Changed = () => Engine?.OnDescriptorChanged(this);
        }
        public string MappingName { get; set; }
        /// <summary>The engine of the table, or for a related child table that of its parent's table.</summary>
        public Engine Engine { get => engine ?? ParentRelation?.ParentTableDescriptor?.Engine; internal set => engine = value; }
        Engine engine;
        public FieldDescriptorCollection Fields { get; } = new FieldDescriptorCollection();
        public FieldDescriptorCollection UnboundFields { get; } = new FieldDescriptorCollection();
        public SortColumnDescriptorCollection SortedColumns { get; } = new SortColumnDescriptorCollection();
        public SortColumnDescriptorCollection GroupedColumns { get; } = new SortColumnDescriptorCollection();
        public RecordFilterDescriptorCollection RecordFilters { get; } = new RecordFilterDescriptorCollection();
        protected internal virtual IList<RelationDescriptor> RelationDescriptors => new List<RelationDescriptor>();
        public RelationDescriptor ParentRelation { get; internal set; }
        public bool AllowEdit { get; set; } = true;
        public bool AllowNew { get; set; } = true;
        public bool AllowRemove { get; set; } = true;
        public event FieldValueEventHandler QueryValue, SaveValue;
        /// <summary>An unbound field holds no value of its own: QueryValue gives it and SaveValue keeps it, as in the grouping grid.</summary>
        internal object QueryUnbound(FieldDescriptor f, Record r)
        {
            var e = new FieldValueEventArgs(f, r, null);
            QueryValue?.Invoke(this, e);
            return e.Value;
        }
        internal void SaveUnbound(FieldDescriptor f, Record r, object value) => SaveValue?.Invoke(this, new FieldValueEventArgs(f, r, value));
        public void ResetSortedColumns() => SortedColumns.Clear();
        /// <summary>The foreign-key reference relation that a "relation_field" name reads through, if any.</summary>
        internal RelationDescriptor ForeignKey(string fieldName)
        {
            int u = fieldName == null ? -1 : fieldName.IndexOf('_');
            return u <= 0 ? null : new List<RelationDescriptor>(RelationDescriptors).Find(r => r.RelationKind == RelationKind.ForeignKeyReference && r.Name == fieldName.Substring(0, u));
        }
        public event DescriptorPropertyChangedEventHandler PropertyChanged;
        internal void RaisePropertyChanged(string name) => PropertyChanged?.Invoke(this, new DescriptorPropertyChangedEventArgs(name));

        internal void LearnFields(PropertyDescriptorCollection props)
        {
            foreach (PropertyDescriptor p in props)
                if (!Fields.Contains(p.Name)) Fields.Add(new FieldDescriptor(p.Name, p.Name, p.PropertyType) { ReadOnly = p.IsReadOnly });
            OnFieldsLearned(props);
        }
        protected virtual void OnFieldsLearned(PropertyDescriptorCollection props) { }
    }

    public class SourceListSetEntry
    {
        public SourceListSetEntry(string name, IList list) { Name = name; List = list; }
        public string Name { get; }
        public IList List { get; }
    }

    public class SourceListSet : IEnumerable<SourceListSetEntry>
    {
        readonly List<SourceListSetEntry> entries = new List<SourceListSetEntry>();
        public void Add(string name, object list) => Add(new SourceListSetEntry(name, list as IList ?? new ArrayList(new List<object>(Cast(list as IEnumerable)))));
        /// <summary>Adds a list under the name of the type of its items.</summary>
        public void Add(object list) => Add(ListBindingHelper.GetListItemType(list).Name, list);
        public void Add(SourceListSetEntry e) { entries.RemoveAll(x => x.Name == e.Name); entries.Add(e); }
        public SourceListSetEntry this[string name] => entries.Find(e => string.Equals(e.Name, name, StringComparison.OrdinalIgnoreCase));
        public bool Contains(string name) => this[name] != null;
        public void Remove(string name) => entries.RemoveAll(e => e.Name == name);
        public void Clear() => entries.Clear();
        public int Count => entries.Count;
        static IEnumerable<object> Cast(IEnumerable e) { if (e != null) foreach (var o in e) yield return o; }
        public SourceListSetEnumerator GetEnumerator() => new SourceListSetEnumerator(entries);
        IEnumerator<SourceListSetEntry> IEnumerable<SourceListSetEntry>.GetEnumerator() => entries.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => entries.GetEnumerator();
    }

    public class SourceListSetEnumerator : IEnumerator<SourceListSetEntry>
    {
        readonly List<SourceListSetEntry> entries;
        int i = -1;
        internal SourceListSetEnumerator(List<SourceListSetEntry> entries) { this.entries = new List<SourceListSetEntry>(entries); }
        public SourceListSetEntry Current => entries[i];
        object IEnumerator.Current => Current;
        public bool MoveNext() => ++i < entries.Count;
        public void Reset() => i = -1;
        public void Dispose() { }
    }

    public class RecordEventArgs : CancelEventArgs
    {
        public RecordEventArgs(Record record) { Record = record; }
        public Record Record { get; }
    }
    public delegate void RecordEventHandler(object sender, RecordEventArgs e);

    public class RecordValueChangedEventArgs : EventArgs
    {
        public RecordValueChangedEventArgs(Record record, string fieldName) { Record = record; FieldName = fieldName; }
        public Record Record { get; }
        public string FieldName { get; }
    }
    public delegate void RecordValueChangedEventHandler(object sender, RecordValueChangedEventArgs e);

    public class RecordValueChangingEventArgs : CancelEventArgs
    {
        public RecordValueChangingEventArgs(Record record, string fieldName) { Record = record; FieldName = fieldName; }
        public Record Record { get; }
        public string FieldName { get; }
    }
    public delegate void RecordValueChangingEventHandler(object sender, RecordValueChangingEventArgs e);

    public class CurrentRecordContextChangeEventArgs : CancelEventArgs
    {
        public CurrentRecordContextChangeEventArgs(Table table, Record record, CurrentRecordAction action) { Table = table; Record = record; Action = action; }
        public Table Table { get; }
        public Element Record { get; }
        public CurrentRecordAction Action { get; }
    }
    public delegate void CurrentRecordContextChangeEventHandler(object sender, CurrentRecordContextChangeEventArgs e);

    public class GroupEventArgs : CancelEventArgs
    {
        public GroupEventArgs(Group group) { Group = group; }
        public Group Group { get; }
    }
    public delegate void GroupEventHandler(object sender, GroupEventArgs e);

    /// <summary>Holds the data source, the main table descriptor and the lists of related tables.</summary>
    public class Engine : Component
    {
        object dataSource;
        string dataMember = "";
        Table table;
        TableDescriptor tableDescriptor;

        public Engine() { }

        public SourceListSet SourceListSet { get; } = new SourceListSet();
        public object DataSource { get => dataSource; set { if (value != dataSource) table?.Invalidate(true); dataSource = value; InvalidateAll(); } }
        public string DataMember { get => dataMember; set { dataMember = value ?? ""; InvalidateAll(); } }

        public TableDescriptor TableDescriptor
        {
            get { if (tableDescriptor == null) { tableDescriptor = CreateTableDescriptor(); tableDescriptor.Engine = this; } return tableDescriptor; }
        }
        protected virtual TableDescriptor CreateTableDescriptor() => new TableDescriptor();
        protected virtual Table CreateTable(TableDescriptor td) => new Table(this, td);
        public Table Table => table ?? (table = CreateTable(TableDescriptor));

        internal IList SourceList(TableDescriptor td)
        {
            if (td != TableDescriptor)
                return SourceListSet[td.MappingName ?? td.Name]?.List;
            if (dataSource == null) return null;
            var list = ListBindingHelper.GetList(dataSource, dataMember);
            if (list is IListSource ls) list = ls.GetList();
            return list as IList ?? (list is IEnumerable e ? new ArrayList(new List<object>(Enum(e))) : null);
        }
        static IEnumerable<object> Enum(IEnumerable e) { foreach (var o in e) yield return o; }

        public void InvalidateAll() { table?.Invalidate(); OnTableChanged(table); }
        internal void OnDescriptorChanged(TableDescriptor td) { if (table != null && td == TableDescriptor) table.Arrange(); else table?.Invalidate(); td.RaisePropertyChanged(""); OnTableChanged(table); }
        internal virtual void OnTableChanged(Table t) => TableChanged?.Invoke(this, EventArgs.Empty);
        public event EventHandler TableChanged;

        internal RecordEventHandler recordDeleting, recordDeleted, recordExpanding, recordCollapsing;
        public event RecordEventHandler RecordDeleting { add => recordDeleting += value; remove => recordDeleting -= value; }
        public event RecordEventHandler RecordDeleted { add => recordDeleted += value; remove => recordDeleted -= value; }
        public event RecordEventHandler RecordExpanding { add => recordExpanding += value; remove => recordExpanding -= value; }
        public event RecordEventHandler RecordCollapsing { add => recordCollapsing += value; remove => recordCollapsing -= value; }
        public event RecordValueChangedEventHandler RecordValueChanged;
        /// <summary>
        /// Nothing in this stub raises RecordValueChanging: SetValue only raises RecordValueChanged
        /// after the value is stored, so cancelling this event cannot stop a change. Syncfusion
        /// raises it before a record's value is changed.
        /// </summary>
        public event RecordValueChangingEventHandler RecordValueChanging;
        public event CurrentRecordContextChangeEventHandler CurrentRecordContextChange;
        /// <summary>
        /// Nothing in this stub raises GroupExpanding, since no code here expands a group.
        /// Syncfusion raises it before a group is expanded.
        /// </summary>
        public event GroupEventHandler GroupExpanding;
        public event SelectedRecordsChangedEventHandler SelectedRecordsChanged;
        internal void RaiseSelectedRecordsChanged(Table t) => SelectedRecordsChanged?.Invoke(this, new SelectedRecordsChangedEventArgs(t));

        internal bool RaiseRecordEvent(RecordEventHandler h, Record r)
        {
            if (h == null) return true;
            var e = new RecordEventArgs(r);
            h(this, e);
            return !e.Cancel;
        }
        internal void RaiseRecordValueChanged(Record r, string field) => RecordValueChanged?.Invoke(this, new RecordValueChangedEventArgs(r, field));
        internal bool RaiseRecordValueChanging(Record r, string field)
        {
            var e = new RecordValueChangingEventArgs(r, field);
            RecordValueChanging?.Invoke(this, e);
            return !e.Cancel;
        }
        internal bool RaiseCurrentRecordContextChange(Table t, Record r, CurrentRecordAction action)
        {
            var e = new CurrentRecordContextChangeEventArgs(t, r, action);
            CurrentRecordContextChange?.Invoke(this, e);
            return !e.Cancel;
        }
    }
}
