// The grid stand-in's selections and commands as the PEAdvisor (020) screens use them, driven as a user
// drives them: mouse presses and drags on a grid's own control, its filter bar's list, its keys and
// scroll bar, and the main window's commands on the active window; over a project with two plant items.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects;
using Xunit;

namespace Valnoria.Tests
{
    /// <summary>
    /// PEAdvisorWithAPlantItem's project with a second plant item of Pump, P-102, with the Flow
    /// attribute and its value, saved through the DBManager as that fixture saves P-101; deleted again
    /// at the end.
    /// </summary>
    public sealed class PEAdvisorWithTwoPlantItems : IDisposable
    {
        public readonly PEAdvisorWithAPlantItem Model = new PEAdvisorWithAPlantItem();
        private readonly List<BaseObject> _saved = new List<BaseObject>();

        public PEAdvisorWithTwoPlantItems()
        {
            CustomCollection.IsInitialized = true;
            BELLATORSiteComponent first = null;
            foreach (BELLATORSiteComponent s in BELLATORModel.SiteComponentsObj)
                if (s.Name == "P-101") first = s;
            BELLATORSiteComponentProperty flow = null;
            foreach (BELLATORSiteComponentProperty p in BELLATORModel.SiteComponentPropertiesObj)
                if (p.ComponentID == first.SiteComponentID && p.Name == "Flow") flow = p;
            var item = new BELLATORSiteComponent();
            item.Name = "P-102";
            item.MasterComponentType = first.MasterComponentType;
            item.PlantUnit = first.PlantUnit;
            Save(BELLATORModel.SiteComponentsObj, item);
            var property = new BELLATORSiteComponentProperty();
            property.Name = flow.Name;
            property.PropertyID = flow.PropertyID;
            property.ComponentID = item.SiteComponentID;
            property.Type = flow.Type;
            property.ModeID = flow.ModeID;
            Save(BELLATORModel.SiteComponentPropertiesObj, property);
            var value = new BELLATORSiteComponentPropertyValue();
            value.SiteComponentPropertyID = property.ID;
            value.ModeID = "1";
            value.Direction = "1";
            value.PropertyValue = "7.5";
            Save(BELLATORModel.PropertyValuesObj, value);
            Assert.True(BELLATORModel.Initialize(Model.PE.App.DBManagerObj));
        }

        private void Save(CustomCollection collection, BaseObject item)
        {
            collection.Add(item);
            Model.PE.App.DBManagerObj.CommitCollection(collection.GetChanges());
            Assert.False(item.HasError, item.ErrMsg);
            collection.RefreshCollection();
            _saved.Insert(0, item);
        }

        public void Dispose()
        {
            foreach (BaseObject item in _saved)
            {
                var collection = (CustomCollection)Activator.CreateInstance(item.Parent.GetType());
                item.MarkForDeletion();
                collection.Add(item);
                Model.PE.App.DBManagerObj.CommitCollection(collection);
            }
            Model.Dispose();
        }
    }

    public class GridSelectionTests : IClassFixture<PEAdvisorWithTwoPlantItems>
    {
        private const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;
        private readonly LoggedInPEAdvisor _pe;

        public GridSelectionTests(PEAdvisorWithTwoPlantItems model)
        {
            _pe = model.Model.PE;
        }

        private static object Field(object target, string name)
        {
            return target.GetType().GetField(name, Private).GetValue(target);
        }

        private static void User(Control control, string handler, EventArgs e)
        {
            typeof(Control).GetMethod(handler, Private).Invoke(control, new object[] { e });
        }

        /// <summary>The mouse at the middle of a cell (at its right edge: a drop-down cell's button).</summary>
        private static MouseEventArgs At(GridControlBase grid, int row, int col, bool atRightEdge = false)
        {
            var cell = grid.RangeInfoToRectangle(GridRangeInfo.Cell(row, col));
            return new MouseEventArgs(MouseButtons.Left, 1, atRightEdge ? cell.Right - 3 : cell.X + cell.Width / 2, cell.Y + cell.Height / 2, 0);
        }

        /// <summary>The user presses the left button on one cell, drags to another and lets go there.</summary>
        private static void Drag(GridControlBase grid, int row, int col, int toRow, int toCol)
        {
            User(grid, "OnMouseDown", At(grid, row, col));
            User(grid, "OnMouseMove", At(grid, toRow, toCol));
            User(grid, "OnMouseUp", At(grid, toRow, toCol));
        }

        /// <summary>Opens a window as the menus do and activates it for the main window's commands.</summary>
        private Form Open(int id)
        {
            _pe.Log.Clear();
            _pe.Errors.Clear();
            Assert.True(_pe.App.LRRUIManagerObj.ShowWindow(id));
            var window = (Form)_pe.App.LRRUIManagerObj._windowStore[id];
            window.Activate();
            return window;
        }

        /// <summary>A main window command (its handler, as its menu or tool bar item calls it) on the active window.</summary>
        private void Command(string handler)
        {
            _pe.MainFrame.GetType().GetMethod(handler, Private).Invoke(_pe.MainFrame, new object[] { null, EventArgs.Empty });
        }

        private void AssertNoFaults()
        {
            var faults = new List<string>();
            foreach (log4net.Core.LoggingEvent e in _pe.Log.GetEvents())
                if (e.Level >= log4net.Core.Level.Warn) faults.Add(e.LoggerName + ": " + e.RenderedMessage);
            foreach (Exception e in _pe.Errors) faults.Add(e.ToString());
            Assert.True(faults.Count == 0, string.Join("\n", faults));
        }

        /// <summary>Closes a window as the user does, answering No to keeping unsaved changes.</summary>
        private void Close(int id) => CloseUnsaved(_pe, id);

        /// <summary>The window closed unsaved (No on its question), as a user leaves it.</summary>
        internal static void CloseUnsaved(LoggedInPEAdvisor pe, int id)
        {
            if (!pe.App.LRRUIManagerObj._windowStore.ContainsKey(id)) return;
            EventHandler no = (sender, e) =>
            {
                foreach (Form box in new List<Form>(System.Linq.Enumerable.Cast<Form>(Application.OpenForms)))
                    if (box.Visible && box.GetType().Name == "MessageBoxForm")
                        foreach (Control button in box.Controls)
                            if (button.Text == "No") ((Button)button).PerformClick();
            };
            Application.Idle += no;
            try { ((Form)pe.App.LRRUIManagerObj._windowStore[id]).Close(); }
            finally { Application.Idle -= no; }
            BELLATORModel.Initialize(pe.App.DBManagerObj);
        }

        private object Scalar(string sql, string value)
        {
            var adapter = new Valnoria.Database.DataAdapter();
            var options = _pe.App.GetOptions();
            adapter.Initialized(options.DataBaseConnectionInfosObj[options.SelectedDBIndex]);
            using (var connection = new System.Data.SqlClient.SqlConnection(adapter.GetConnectionString()))
            {
                connection.Open();
                var command = new System.Data.SqlClient.SqlCommand(sql, connection);
                command.Parameters.AddWithValue("@value", value);
                return command.ExecuteScalar();
            }
        }

        private static int RowOf(GridGroupingControl grid, string plantItem)
        {
            return PlantItemEntryTests.RowOf(grid, e => e.Kind == Syncfusion.Grouping.DisplayElementKind.Record && e.GetData() is BELLATORSiteComponent s && s.Name == plantItem);
        }

        /// <summary>
        /// In the plant items window (130) the user types a description into P-101's cell, selects it
        /// and P-102's below it by dragging the mouse, and takes the tool bar's Selection Paste and Save:
        /// P-102 has P-101's description in the database.
        /// </summary>
        [Fact]
        public void ACellRangeSelectedWithTheMouseTakesSelectionPaste()
        {
            try
            {
                var window = Open(130);
                var grid = (GridGroupingControl)Field(window, "gridSiteComponent");
                int col = grid.TableDescriptor.ColumnToRowColIndex("Description");
                PlantItemEntryTests.Click(grid, RowOf(grid, "P-101"), col);
                foreach (char c in "Centrifugal") User(grid.TableControl, "OnKeyPress", new KeyPressEventArgs(c));
                User(grid.TableControl, "OnKeyDown", new KeyEventArgs(Keys.Enter));
                Drag(grid.TableControl, RowOf(grid, "P-101"), col, RowOf(grid, "P-102"), col);
                Assert.Equal(GridRangeInfo.Cells(RowOf(grid, "P-101"), col, RowOf(grid, "P-102"), col), grid.TableControl.Selections.Ranges.ActiveRange);
                Command("tlbPasteSelection_Click");
                Command("barSave_Click");
                AssertNoFaults();
                Assert.Equal("Centrifugal", Scalar("SELECT [Description] FROM [SiteComponents] WHERE [Name] = @value", "P-102"));
            }
            finally { Close(130); }
        }

        /// <summary>
        /// In 130 the user types a description and a comment into P-101's row, selects both cells and
        /// P-102's below them by dragging the mouse, and takes Selection Paste and Save: P-102 has
        /// P-101's description and comment in the database.
        /// </summary>
        [Fact]
        public void ASelectionPasteCopiesEachSelectedColumn()
        {
            try
            {
                var window = Open(130);
                var grid = (GridGroupingControl)Field(window, "gridSiteComponent");
                int description = grid.TableDescriptor.ColumnToRowColIndex("Description"), comments = grid.TableDescriptor.ColumnToRowColIndex("Comments");
                foreach (int col in new[] { description, comments })
                {
                    PlantItemEntryTests.Click(grid, RowOf(grid, "P-101"), col);
                    foreach (char c in col == description ? "Centrifugal" : "hot") User(grid.TableControl, "OnKeyPress", new KeyPressEventArgs(c));
                    User(grid.TableControl, "OnKeyDown", new KeyEventArgs(Keys.Enter));
                }
                Drag(grid.TableControl, RowOf(grid, "P-101"), description, RowOf(grid, "P-102"), comments);
                Command("tlbPasteSelection_Click");
                Command("barSave_Click");
                AssertNoFaults();
                Assert.Equal("Centrifugal", Scalar("SELECT [Description] FROM [SiteComponents] WHERE [Name] = @value", "P-102"));
                Assert.Equal("hot", Scalar("SELECT [Comments] FROM [SiteComponents] WHERE [Name] = @value", "P-102"));
            }
            finally { Close(130); }
        }

        /// <summary>
        /// In 130 the user drops down the filter bar's list of the plant item column and picks P-102:
        /// only P-102's row shows; the tool bar's Clear Filter shows P-101's again.
        /// </summary>
        [Fact]
        public void TheFilterBarListFiltersTheRowsAndClearFilterRestoresThem()
        {
            try
            {
                var window = Open(130);
                var grid = (GridGroupingControl)Field(window, "gridSiteComponent");
                int col = grid.TableDescriptor.ColumnToRowColIndex("Name");
                int filterRow = -1;
                for (int row = 1; row <= grid.TableModel.RowCount; row++)
                    if (grid.TableModel[row, col].TableCellIdentity.TableCellType == GridTableCellType.FilterBarCell) filterRow = row;
                User(grid.TableControl, "OnMouseDown", At(grid.TableControl, filterRow, col, true));
                User(grid.TableControl, "OnMouseUp", At(grid.TableControl, filterRow, col, true));
                var list = ((GridComboBoxCellRenderer)grid.TableControl.CurrentCell.Renderer).ListBoxPart;
                list.SelectedIndex = list.FindStringExact("P-102");
                User(list, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 2, 2, 0));
                Assert.Equal(-1, RowOf(grid, "P-101"));
                Assert.NotEqual(-1, RowOf(grid, "P-102"));
                Command("tlbRemoveFilter_Click");
                Assert.NotEqual(-1, RowOf(grid, "P-101"));
                AssertNoFaults();
            }
            finally { Close(130); }
        }

        /// <summary>
        /// In 130 the user types a plant item's name into the add-new row and drops it with Escape twice (the text,
        /// then the row's begun record), clicks P-101 and saves: no plant item is added, in the grid nor in the database.
        /// </summary>
        [Fact]
        public void AnAddNewRowDroppedWithEscapeAddsNoRecord()
        {
            try
            {
                var window = Open(130);
                var grid = (GridGroupingControl)Field(window, "gridSiteComponent");
                int col = grid.TableDescriptor.ColumnToRowColIndex("Name");
                PlantItemEntryTests.Click(grid, PlantItemEntryTests.RowOf(grid, e => e.Kind == Syncfusion.Grouping.DisplayElementKind.AddNewRecord), col);
                foreach (char c in "P-199") User(grid.TableControl, "OnKeyPress", new KeyPressEventArgs(c));
                User(grid.TableControl, "OnKeyDown", new KeyEventArgs(Keys.Escape));
                User(grid.TableControl, "OnKeyDown", new KeyEventArgs(Keys.Escape));
                PlantItemEntryTests.Click(grid, RowOf(grid, "P-101"), col);
                Assert.Equal(2, grid.Table.Records.Count);
                Command("barSave_Click");
                AssertNoFaults();
                Assert.Equal(2, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM [SiteComponents] WHERE [SiteComponentID] <> @value", "")));
            }
            finally { Close(130); }
        }

        /// <summary>In 130 the user selects P-101's and P-102's comments with the mouse and presses Delete: both are emptied.</summary>
        [Fact]
        public void DeleteEmptiesTheSelectedCells()
        {
            try
            {
                var window = Open(130);
                var grid = (GridGroupingControl)Field(window, "gridSiteComponent");
                int col = grid.TableDescriptor.ColumnToRowColIndex("Comments");
                foreach (string item in new[] { "P-101", "P-102" })
                {
                    PlantItemEntryTests.Click(grid, RowOf(grid, item), col);
                    foreach (char c in "hot") User(grid.TableControl, "OnKeyPress", new KeyPressEventArgs(c));
                    User(grid.TableControl, "OnKeyDown", new KeyEventArgs(Keys.Enter));
                }
                Drag(grid.TableControl, RowOf(grid, "P-101"), col, RowOf(grid, "P-102"), col);
                User(grid.TableControl, "OnKeyDown", new KeyEventArgs(Keys.Delete));
                foreach (BELLATORSiteComponent item in BELLATORModel.SiteComponentsObj)
                    Assert.True(string.IsNullOrEmpty(item.Comments), item.Name + ": " + item.Comments);
                AssertNoFaults();
            }
            finally { Close(130); }
        }

        /// <summary>
        /// In the saved view form (410) the user runs the view of the Pump items' Flow, presses the header
        /// of P-101's column and takes the Results Filter bar's Right Column Movement: P-101's column is
        /// now right of P-102's.
        /// </summary>
        [Fact]
        public void AColumnSelectedByItsHeaderMovesRight()
        {
            try
            {
                var window = Open(410);
                var tree = (TreeView)Field(window, "trvMasterProps");
                foreach (string node in new[] { "P-101", "P-102", "Flow" }) Find(tree.Nodes, node).Checked = true;
                window.GetType().GetMethod("btnExec_Click", Private).Invoke(window, new object[] { window, EventArgs.Empty });
                var grid = Find<GridControl>(window);
                int col = 1;
                while (grid[1, col].Text != "P-101") col++;
                User(grid, "OnMouseDown", At(grid, 0, col));
                User(grid, "OnMouseUp", At(grid, 0, col));
                Assert.True(_pe.MainFrame.BarItemRightColMovement.Enabled);
                _pe.MainFrame.BarItemRightColMovement.PerformClick();
                Assert.Equal("P-102", grid[1, col].Text);
                int next = col + 1;
                while (grid[1, next].Text == "") next++; // the plant item's other modes' columns
                Assert.Equal("P-101", grid[1, next].Text);
                AssertNoFaults();
            }
            finally { Close(410); }
        }

        private static TreeNode Find(TreeNodeCollection nodes, string text)
        {
            foreach (TreeNode node in nodes)
            {
                if (node.Text == text) return node;
                TreeNode found = Find(node.Nodes, text);
                if (found != null) return found;
            }
            return null;
        }

        private static T Find<T>(Control parent) where T : Control
        {
            foreach (Control child in parent.Controls)
            {
                if (child is T found && found.Visible) return found;
                var inner = Find<T>(child);
                if (inner != null) return inner;
            }
            return null;
        }

        /// <summary>
        /// In the master plant items window (100) the user opens Pump's attributes, whose columns are
        /// wider than the window, and drags the grid's scroll bar to its end: the last column shows whole.
        /// </summary>
        [Fact]
        public void TheScrollBarShowsTheColumnsBeyondTheGridsWidth()
        {
            try
            {
                var window = Open(100);
                var grid = (GridGroupingControl)Field(window, "gridMasterPlantItems");
                window.Width = 600;
                PlantItemEntryTests.Click(grid, PlantItemEntryTests.RowOf(grid, e => e.Kind == Syncfusion.Grouping.DisplayElementKind.Record), 0);
                grid.TableControl.Refresh();
                var bar = Find<HScrollBar>(grid.TableControl);
                Assert.NotNull(bar);
                int last = grid.TableModel.ColCount;
                Func<int> lastRight = () => grid.TableControl.RangeInfoToRectangle(GridRangeInfo.Cell(grid.TableModel.RowCount, last)).Right;
                Assert.True(lastRight() > grid.TableControl.ClientSize.Width);
                bar.Value = bar.Maximum;
                Assert.InRange(lastRight(), 1, grid.TableControl.ClientSize.Width);
                AssertNoFaults();
            }
            finally { Close(100); }
        }

        /// <summary>
        /// In the plant items window (130) the user opens P-101's Flow values and clicks the "..." button of the first
        /// mode's Formula cell: the formula window opens on that value. There the user picks P-102's Flow in the tree as
        /// the parameter A, types the name and the expression "2 * A", presses OK and then Save: the formula is in the
        /// database for that value, as the run looks it up, and the formula browser lists it once.
        /// </summary>
        [Fact]
        public void TheFormulaCellsButtonOpensTheFormulaWindowAndItsFormulaIsSaved()
        {
            string value = null;
            Action unpermit = PlantItemEntryTests.Permit("ACU"); // the record change publishes the formula context to updating roles
            try
            {
                var window = Open(130);
                var grid = (GridGroupingControl)Field(window, "gridSiteComponent");
                var item = (Syncfusion.Grouping.Record)grid.TableModel.GetDisplayElementAt(RowOf(grid, "P-101"));
                PlantItemEntryTests.Click(grid, RowOf(grid, "P-101"), 0);
                Syncfusion.Grouping.Record flow = null;
                foreach (Syncfusion.Grouping.Record r in item.NestedTables["Properties"].ChildTable.Records)
                    if ((string)r.GetValue("Name") == "Flow") flow = r;
                PlantItemEntryTests.Click(grid, PlantItemEntryTests.RowOf(grid, e => e == flow), 0);
                var first = flow.NestedTables["PropertyValues"].ChildTable.Records[0];
                value = ((BELLATORSiteComponentPropertyValue)first.GetData()).ID;
                var td = (GridTableDescriptor)first.ParentTableDescriptor;
                int col = td.ColumnToRowColIndex(td.VisibleColumns.Find(c => c.MappingName == "FormulaObj").Name);
                Application.Idle += TypeFormula;
                try { PlantItemEntryTests.Click(grid, PlantItemEntryTests.RowOf(grid, e => e == first), col, true); }
                finally { Application.Idle -= TypeFormula; }
                Assert.True(paramsTaken == 1, "params " + paramsTaken + ": " + string.Join("\n", System.Linq.Enumerable.Select(_pe.Log.GetEvents(), ev => ev.RenderedMessage)));
                _pe.Log.Clear();
                Command("barSave_Click");
                AssertNoFaults();
                Assert.Equal("2 * A", Scalar("SELECT [Expression] FROM [Formulas] WHERE [SourceObjectID] = @value", value));
                // The formula browser lists it once.
                var listed = ((ListView)Field(Open(650), "lvFormulas")).Items;
                Assert.Single(System.Linq.Enumerable.Where(System.Linq.Enumerable.Cast<ListViewItem>(listed), i => i.Text == "Flow from P-102"));
            }
            finally
            {
                Execute("DELETE FROM [FormulaParams] WHERE [FormulaID] IN (SELECT [ID] FROM [Formulas] WHERE [SourceObjectID] = @value)", value);
                Execute("DELETE FROM [Formulas] WHERE [SourceObjectID] = @value", value);
                unpermit();
                Close(650);
                Close(130);
            }
        }

        /// <summary>
        /// In 130 the user opens P-101's attributes and types "Flow", the name of one it has, into their add-new line and
        /// presses Enter: the program's duplicate check shows its box, and P-101 keeps its one Flow.
        /// </summary>
        [Fact]
        public void AnAttributeNameTypedTwiceUnderAPlantItemIsRefused()
        {
            string shown = null;
            EventHandler ok = (sender, e) =>
            {
                foreach (Form box in new List<Form>(System.Linq.Enumerable.Cast<Form>(Application.OpenForms)))
                    if (box.Visible && box.GetType().Name == "MessageBoxForm")
                    {
                        shown = box.Text + ": " + string.Join(" ", System.Linq.Enumerable.Select(System.Linq.Enumerable.Cast<Control>(box.Controls), c => c.Text));
                        foreach (Control button in box.Controls)
                            if (button.Text == "OK") ((Button)button).PerformClick();
                    }
            };
            try
            {
                var window = Open(130);
                var grid = (GridGroupingControl)Field(window, "gridSiteComponent");
                var item = (Syncfusion.Grouping.Record)grid.TableModel.GetDisplayElementAt(RowOf(grid, "P-101"));
                PlantItemEntryTests.Click(grid, RowOf(grid, "P-101"), 0);
                var attributes = item.NestedTables["Properties"].ChildTable;
                Application.Idle += ok;
                PlantItemEntryTests.AddRow(grid, attributes.Table, "Name", "Flow");
                Assert.NotNull(shown);
                Assert.Single(System.Linq.Enumerable.Where(System.Linq.Enumerable.Cast<Syncfusion.Grouping.Record>(attributes.Records), r => (string)r.GetValue("Name") == "Flow"));
            }
            finally
            {
                Application.Idle -= ok;
                Close(130);
            }
        }

        static int paramsTaken;

        /// <summary>In the formula window the user picks P-102's Flow as the parameter A, types the name and the expression and presses OK.</summary>
        private static void TypeFormula(object sender, EventArgs e)
        {
            foreach (Form form in new List<Form>(System.Linq.Enumerable.Cast<Form>(Application.OpenForms)))
            {
                if (!(form is Valnoria.LightRidge.BusinessObjects.TypeEditors.FormulaWindow) || !form.Visible) continue;
                var tree = (TreeView)Field(form, "trvModel");
                foreach (TreeNode plant in tree.Nodes[0].Nodes)
                    foreach (TreeNode node in plant.Nodes)
                        if (plant.Text == "P-102" && node.Text.StartsWith("Flow")) tree.SelectedNode = node;
                Application.Idle -= TypeFormula;
                ((TextBox)Field(form, "txtCode")).Text = "A";
                ((Button)Field(form, "btnSelectObj")).PerformClick();
                ((TextBox)Field(form, "txtFormulaName")).Text = "Flow from P-102";
                ((TextBox)Field(form, "synTaxBox")).Text = "2 * A";
                paramsTaken = ((Valnoria.LightRidge.BusinessObjects.TypeEditors.FormulaWindow)form).localCopyOfParams.Count;
                ((Button)Field(form, paramsTaken == 1 ? "btnOK" : "btnCancel")).PerformClick();
            }
        }

        private void Execute(string sql, string value)
        {
            var adapter = new Valnoria.Database.DataAdapter();
            var options = _pe.App.GetOptions();
            adapter.Initialized(options.DataBaseConnectionInfosObj[options.SelectedDBIndex]);
            using (var connection = new System.Data.SqlClient.SqlConnection(adapter.GetConnectionString()))
            {
                connection.Open();
                var command = new System.Data.SqlClient.SqlCommand(sql, connection);
                command.Parameters.AddWithValue("@value", (object)value ?? DBNull.Value);
                command.ExecuteNonQuery();
            }
        }
    }
}
