// Stand-in for Syncfusion's grid family: the plain grid control and the grid bound to a list or table.
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms.Grid
{
    /// <summary>The styles of whole rows or columns by index.</summary>
    public class GridStyleInfoIndexer
    {
        readonly Func<int, GridStyleInfo> get;
        internal GridStyleInfoIndexer(Func<int, GridStyleInfo> get) { this.get = get; }
        public GridStyleInfo this[int index] => get(index);
    }

    public class GridControlBaseImp : GridControlBase
    {
        public GridControlBaseImp() { }
        public GridControlBaseImp(GridModel model) : base(model) { }
    }

    public class GridControl : GridControlBase
    {
        public GridControl() { }
        public GridControl(GridModel model) : base(model) { }
        public new GridStyleInfo this[int row, int col] => Model[row, col];
    }

    public class GridBoundColumn
    {
        public GridBoundColumn() { }
        public GridBoundColumn(string mappingName) { MappingName = mappingName; }
        public string MappingName { get; set; }
        public string HeaderText { get; set; }
        public GridStyleInfo StyleInfo { get; set; } = new GridStyleInfo();
    }

    public class GridBoundColumnsCollection : System.Collections.Generic.List<GridBoundColumn>
    {
        internal Action Changed;
        /// <summary>
        /// Only Add and Clear rebind the grid, because Remove, Insert and AddRange come unchanged
        /// from List and take effect only at the next rebind; Syncfusion's collection reports every
        /// change.
        /// </summary>
        public new void Add(GridBoundColumn c) { base.Add(c); Changed?.Invoke(); }
        public new void Clear() { base.Clear(); Changed?.Invoke(); }
        public GridBoundColumn this[string mappingName] => Find(c => c.MappingName == mappingName);
    }

    /// <summary>Maps grid rows to list positions.</summary>
    public class GridModelDataBinder
    {
        readonly GridDataBoundGrid grid;
        internal GridModelDataBinder(GridDataBoundGrid grid) { this.grid = grid; }
        public object DataSource => grid.DataSource;
        public int RowIndexToListManagerPosition(int rowIndex) => rowIndex - 1;
        public int ListManagerPositionToRowIndex(int position) => position + 1;
    }

    /// <summary>A grid whose rows are the items of a list or the rows of a table: row 0 holds the column names.</summary>
    public class GridDataBoundGrid : GridControlBase
    {
        object dataSource;
        string dataMember = "";

        public GridDataBoundGrid()
        {
            Model.Rows.HeaderCount = 0; Model.Cols.HeaderCount = 0; Model.QueryCellInfo += QueryValue; Model.SaveCellInfo += SaveValue;
            Binder = new GridModelDataBinder(this);
            GridBoundColumns.Changed = Bind;
        }

        /// <summary>The columns shown, in order; all the fields of the source when none is given.</summary>
        public GridBoundColumnsCollection GridBoundColumns { get; } = new GridBoundColumnsCollection();
        public GridModelDataBinder Binder { get; }
        public bool UseListChangedEvent { get; set; }
        public bool OptimizeInsertRemoveCells { get; set; }
        public bool SmoothControlResize { get; set; }

        public object DataSource { get => dataSource; set { dataSource = value; Bind(); } }
        public string DataMember { get => dataMember; set { dataMember = value ?? ""; Bind(); } }
        public GridSortBehavior SortBehavior { get; set; }
        public bool AllowResizeToFit { get; set; }
        public IList List { get; private set; }
        PropertyDescriptorCollection props;

        /// <summary>
        /// Counts are set only here, when the source, the member or the bound columns change;
        /// unlike Syncfusion's grid, this stub does not follow the list's ListChanged events, so
        /// items added or removed later leave the row count as it was until a rebind.
        /// </summary>
        void Bind()
        {
            List = null; props = null;
            if (dataSource == null) { Model.RowCount = 0; Model.ColCount = 0; return; }
            var list = ListBindingHelper.GetList(dataSource, dataMember) as IList;
            if (list == null && ListBindingHelper.GetList(dataSource, dataMember) is IListSource ls) list = ls.GetList();
            List = list;
            props = ListBindingHelper.GetListItemProperties(dataSource, dataMember, null);
            if (GridBoundColumns.Count > 0)
            {
                var chosen = new System.Collections.Generic.List<PropertyDescriptor>();
                foreach (var c in GridBoundColumns) { var p = props.Find(c.MappingName, true); if (p != null) chosen.Add(p); }
                props = new PropertyDescriptorCollection(chosen.ToArray());
            }
            Model.ColCount = props.Count;
            Model.RowCount = list == null ? 0 : list.Count;
            Invalidate();
        }

        void QueryValue(object sender, GridQueryCellInfoEventArgs e)
        {
            if (props == null || e.ColIndex < 1 || e.ColIndex > props.Count) return;
            var p = props[e.ColIndex - 1];
            var bound = GridBoundColumns[p.Name];
            if (e.RowIndex == 0) { e.Style.CellValue = bound?.HeaderText ?? p.DisplayName; return; }
            if (bound != null) e.Style.ModifyStyle(bound.StyleInfo, Syncfusion.Styles.StyleModifyType.ApplyNew);
            if (List == null || e.RowIndex < 1 || e.RowIndex > List.Count) return;
            if (!e.Style.HasValue("CellValue")) e.Style.CellValue = p.GetValue(List[e.RowIndex - 1]);
            e.Style.CellValueType = p.PropertyType;
        }

        void SaveValue(object sender, GridSaveCellInfoEventArgs e)
        {
            if (props == null || List == null || e.RowIndex < 1 || e.RowIndex > List.Count || e.ColIndex < 1 || e.ColIndex > props.Count) return;
            var p = props[e.ColIndex - 1];
            if (p.IsReadOnly) return;
            object v = e.Style.CellValue;
            try { if (v != null && !p.PropertyType.IsInstanceOfType(v)) v = Convert.ChangeType(v, Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType); }
            catch (FormatException) { return; }
            p.SetValue(List[e.RowIndex - 1], v);
            e.Handled = true;
        }
    }
}
