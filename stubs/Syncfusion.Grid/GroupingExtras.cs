// Stand-in for Syncfusion's grid family: summaries, descriptor and selection change events, the filter bar cell and
// the record navigation bar.
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;

namespace Syncfusion.Grouping
{
    public interface ITreeTableSummary { }

    /// <summary>A value summed up over records: each record gives one, and two combine into one.</summary>
    public abstract class SummaryBase : ITreeTableSummary
    {
        public abstract SummaryBase Combine(SummaryBase other);
    }

    public delegate ITreeTableSummary CreateSummaryDelegate(SummaryDescriptor sd, Record record);

    public class SummaryDescriptor
    {
        public SummaryDescriptor() { }
        public SummaryDescriptor(string name, string dataMember) { Name = name; DataMember = dataMember; }
        public string Name { get; set; }
        public string DataMember { get; set; }
        public CreateSummaryDelegate CreateSummaryMethod { get; set; }

        /// <summary>Combines the summaries of the given records with <see cref="CreateSummaryMethod"/>.</summary>
        public ITreeTableSummary Summarize(System.Collections.Generic.IEnumerable<Record> records)
        {
            SummaryBase total = null;
            if (CreateSummaryMethod == null) return null;
            foreach (var r in records)
            {
                var s = CreateSummaryMethod(this, r) as SummaryBase;
                total = total == null ? s : s == null ? total : total.Combine(s);
            }
            return total;
        }
    }

    public class DescriptorPropertyChangedEventArgs : EventArgs
    {
        public DescriptorPropertyChangedEventArgs(string propertyName) { PropertyName = propertyName; }
        public string PropertyName { get; }
    }
    public delegate void DescriptorPropertyChangedEventHandler(object sender, DescriptorPropertyChangedEventArgs e);

    public class SelectedRecordsChangedEventArgs : EventArgs
    {
        public SelectedRecordsChangedEventArgs(Table table) { Table = table; }
        public Table Table { get; }
    }
    public delegate void SelectedRecordsChangedEventHandler(object sender, SelectedRecordsChangedEventArgs e);
}

namespace Syncfusion.Windows.Forms.Grid.Grouping
{
    /// <summary>The filter bar cell: a drop-down of the column's distinct values.</summary>
    public class GridTableFilterBarCellModel : GridComboBoxCellModel
    {
        public GridTableFilterBarCellModel(GridModel grid) : base(grid) { }
        public override GridCellRendererBase CreateRenderer(GridControlBase control) => new GridTableFilterBarCellRenderer(control, this);
        public string SelectAllText { get; set; } = "(All)";
        public string SelectCustomText { get; set; } = "(Custom...)";
        public string SelectEmptyText { get; set; } = "Empty";

        /// <summary>The column's distinct values in record order: the choices after the fixed entries.</summary>
        public System.Collections.Generic.List<object> GetDistinctValues(GridTableCellStyleInfoIdentity identity)
        {
            var values = new System.Collections.Generic.List<object>();
            foreach (Syncfusion.Grouping.Record r in identity.Table.UnsortedRecords)
            {
                var v = r.GetValue(identity.Column.MappingName);
                if (v != null && !values.Contains(v)) values.Add(v);
            }
            return values;
        }

        /// <summary>The list of the filter bar: (All), then the column's distinct values.</summary>
        public override void FillWithChoices(System.Windows.Forms.ListBox listBox, GridStyleInfo style, out bool exclusive)
        {
            exclusive = true;
            listBox.Items.Clear();
            listBox.Items.Add(SelectAllText);
            var identity = (style as GridTableCellStyleInfo)?.TableCellIdentity;
            if (identity?.Column != null)
                foreach (var v in GetDistinctValues(identity)) listBox.Items.Add(Convert.ToString(v));
        }

        /// <summary>Shows all records again: drops the column's filter.</summary>
        public void ResetFilterBar(GridTableCellStyleInfoIdentity identity)
        {
            identity.Table.TableDescriptor.RecordFilters.Remove(identity.Column.MappingName);
        }

        /// <summary>Filters the column to its <paramref name="index"/>-th distinct value.</summary>
        public void SelectItem(GridTableCellStyleInfoIdentity identity, int index)
        {
            var values = GetDistinctValues(identity);
            if (index < 0 || index >= values.Count) return;
            var filters = identity.Table.TableDescriptor.RecordFilters;
            filters.Remove(identity.Column.MappingName);
            filters.Add(identity.Column.MappingName, Syncfusion.Grouping.FilterCompareOperator.Equals, values[index]);
        }
    }

    public class GridTableFilterBarCellRenderer : GridComboBoxCellRenderer
    {
        public GridTableFilterBarCellRenderer(GridControlBase grid, GridCellModelBase cellModel) : base(grid, cellModel) { DisableTextBox = true; }
        public new GridTableControl Grid => (GridTableControl)base.Grid;

        /// <summary>(All) shows every record again; a value shows the records that hold it in the column. The cell then
        /// shows the column's filter: the value, or nothing after (All).</summary>
        protected internal override void ListBoxMouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            int index = ListBoxPart.SelectedIndex;
            var identity = (StyleInfo as GridTableCellStyleInfo)?.TableCellIdentity;
            CurrentCell.CloseDropDown(PopupCloseType.Done);
            var model = Model as GridTableFilterBarCellModel;
            if (index < 0 || identity?.Column == null || model == null) return;
            if (index == 0) model.ResetFilterBar(identity);
            else model.SelectItem(identity, index - 1);
            CurrentCell.RejectChanges();
        }
    }
}

namespace Syncfusion.Windows.Forms.Grid
{
    /// <summary>A bar of first/previous/next/last buttons that moves the current record of a grouping grid.</summary>
    public class GridRecordNavigationControl : UserControl
    {
        readonly Label position = new Label { AutoSize = true, Dock = DockStyle.Left };
        Grouping.GridGroupingControl grid;

        public GridRecordNavigationControl()
        {
            var flow = new FlowLayoutPanel { Dock = DockStyle.Fill };
            foreach (var (text, step) in new[] { ("|<", int.MinValue), ("<", -1), (">", 1), (">|", int.MaxValue) })
            {
                var b = new Button { Text = text, Width = 30 };
                b.Click += (s, e) => Move(step);
                flow.Controls.Add(b);
            }
            flow.Controls.Add(position);
            Controls.Add(flow);
            Height = 26;
        }

        public Control NavigationControl { get; set; }
        public Grouping.GridGroupingControl GroupingControl { get => grid; set { grid = value; ShowPosition(); } }

        void Move(int step)
        {
            if (grid == null) return;
            var recs = grid.Table.Records;
            if (recs.Count == 0) return;
            int i = grid.Table.CurrentRecord == null ? -1 : recs.IndexOf(grid.Table.CurrentRecord);
            i = step == int.MinValue ? 0 : step == int.MaxValue ? recs.Count - 1 : Math.Max(0, Math.Min(recs.Count - 1, i + step));
            recs[i].SetCurrent();
            ShowPosition();
        }

        void ShowPosition()
        {
            if (grid == null) return;
            var cur = grid.Table.CurrentRecord;
            position.Text = (cur == null ? 0 : grid.Table.Records.IndexOf(cur) + 1) + " / " + grid.Table.Records.Count;
        }
    }
}
