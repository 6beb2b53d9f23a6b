// The PEAdvisor (020) screens that make a master plant item (100) and plant items (130), driven as a
// user drives them: rows typed into their grids' add-new rows, their buttons and dialogs, and the
// main window's Save command; what they save is read back from the database and the model reloaded.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Syncfusion.Grouping;
using Record = Syncfusion.Grouping.Record;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects;
using Xunit;

namespace Valnoria.Tests
{
    public class PlantItemEntryTests : IClassFixture<LoggedInPEAdvisor>
    {
        private const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;
        private readonly LoggedInPEAdvisor _pe;

        public PlantItemEntryTests(LoggedInPEAdvisor pe)
        {
            _pe = pe;
        }

        private static object Field(object target, string name)
        {
            return target.GetType().GetField(name, Private).GetValue(target);
        }

        /// <summary>Opens a window as the menus do, types a row into its grid's add-new row and returns the window.</summary>
        private Form OpenAndAdd(int id, string grid, params string[] columnsAndTexts)
        {
            Assert.True(_pe.App.LRRUIManagerObj.ShowWindow(id));
            var window = (Form)_pe.App.LRRUIManagerObj._windowStore[id];
            var control = (GridGroupingControl)Field(window, grid);
            AddRow(control, control.Table, columnsAndTexts);
            return window;
        }

        private static void User(Control control, string handler, EventArgs e)
        {
            typeof(Control).GetMethod(handler, Private).Invoke(control, new object[] { e });
        }

        /// <summary>The grid row that shows the element.</summary>
        internal static int RowOf(GridGroupingControl grid, Predicate<Element> element)
        {
            for (int row = 1; row <= grid.TableModel.RowCount; row++)
                if (grid.TableModel.GetDisplayElementAt(row) is Element e && element(e)) return row;
            return -1;
        }

        /// <summary>The user clicks a cell of the grid (at its right edge: a drop-down cell's button).</summary>
        internal static void Click(GridGroupingControl grid, int row, int col, bool atRightEdge = false)
        {
            var cell = grid.TableControl.RangeInfoToRectangle(Syncfusion.Windows.Forms.Grid.GridRangeInfo.Cell(row, col));
            var at = new MouseEventArgs(MouseButtons.Left, 1, atRightEdge ? cell.Right - 3 : cell.X + cell.Width / 2, cell.Y + cell.Height / 2, 0);
            User(grid.TableControl, "OnMouseDown", at);
            User(grid.TableControl, "OnMouseUp", at);
        }

        /// <summary>
        /// The user types a row into a table's add-new row: clicks each of its cells and types the text (a drop-down
        /// cell's text is picked from its list; the last one's with Enter), then presses Enter. A column is named by its field or, for a
        /// foreign key, by the key field whose related name it shows.
        /// </summary>
        internal static void AddRow(GridGroupingControl grid, Table table, params string[] columnsAndTexts)
        {
            var model = grid.TableModel;
            int row = RowOf(grid, e => e.Kind == DisplayElementKind.AddNewRecord && e.ParentTable == table);
            for (int i = 0; i < columnsAndTexts.Length; i += 2)
            {
                var td = (GridTableDescriptor)table.TableDescriptor;
                var column = td.VisibleColumns.Find(c => c.MappingName == columnsAndTexts[i] || c.MappingName.StartsWith(columnsAndTexts[i] + "_"));
                int col = td.ColumnToRowColIndex(column.Name);
                Click(grid, row, col);
                if (model[row, col].CellType == "ComboBox")
                {
                    Click(grid, row, col, true);
                    var list = ((Syncfusion.Windows.Forms.Grid.GridComboBoxCellRenderer)grid.TableControl.CurrentCell.Renderer).ListBoxPart;
                    list.SelectedIndex = list.FindStringExact(columnsAndTexts[i + 1]);
                    if (i + 2 == columnsAndTexts.Length) { User(list, "OnKeyDown", new KeyEventArgs(Keys.Enter)); return; } // the last choice taken with Enter adds the row
                    User(list, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 2, 2, 0));
                }
                else
                    foreach (char c in columnsAndTexts[i + 1]) User(grid.TableControl, "OnKeyPress", new KeyPressEventArgs(c));
            }
            User(grid.TableControl, "OnKeyDown", new KeyEventArgs(Keys.Enter));
        }

        /// <summary>The main window's Save command on its active window; nothing is logged as a fault.</summary>
        private void Save(Form window)
        {
            _pe.Log.Clear();
            _pe.Errors.Clear();
            window.Activate();
            _pe.MainFrame.GetType().GetMethod("barSave_Click", Private).Invoke(_pe.MainFrame, new object[] { null, EventArgs.Empty });
            var faults = new List<string>();
            foreach (log4net.Core.LoggingEvent e in _pe.Log.GetEvents())
                if (e.Level >= log4net.Core.Level.Warn) faults.Add(e.LoggerName + ": " + e.RenderedMessage);
            foreach (Exception e in _pe.Errors) faults.Add(e.ToString());
            Assert.True(faults.Count == 0, string.Join("\n", faults));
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

        private static T Find<T>(CustomCollection collection, Predicate<T> match) where T : class
        {
            foreach (T item in collection)
                if (match(item)) return item;
            return null;
        }

        /// <summary>
        /// In 100 the user adds the master plant item "Blower" of the project's plant item type and,
        /// under it, its attribute "Speed", and saves. In 130 the user adds the plant item "B-201" of
        /// that master item in the plant level, takes the master item's attributes for it in the
        /// Add Master Properties dialog, and saves. All is in the database and in the reloaded model;
        /// at the end it is deleted again and the model reloaded.
        /// </summary>
        [Fact]
        public void AMasterPlantItemAndAPlantItemOfItAreSavedFromTheirScreens()
        {
            bool wasInitialized = CustomCollection.IsInitialized;
            CustomCollection.IsInitialized = true;
            string masterID = null;
            try
            {
                Form masters = OpenAndAdd(100, "gridMasterPlantItems", "ComponentName", "Blower", "ComponentID", "Rotating equipment");
                var mastersGrid = (GridGroupingControl)Field(masters, "gridMasterPlantItems");
                Record blowerRow = null;
                foreach (Record r in mastersGrid.Table.Records)
                    if ((string)r.GetValue("ComponentName") == "Blower") blowerRow = r;
                // The user opens the master's attributes with its row header's plus and types one into their add-new row.
                Click(mastersGrid, RowOf(mastersGrid, e => e == blowerRow), 0);
                AddRow(mastersGrid, blowerRow.NestedTables["Properties"].ChildTable.Table, "Name", "Speed", "Direction", "Output");
                Save(masters);
                masterID = (string)blowerRow.GetValue("ID");
                Assert.Equal("Blower", Scalar("SELECT [Name] FROM [MasterComponentTypes] WHERE [ID] = @value", masterID));
                Assert.Equal("Speed", Scalar("SELECT [Name] FROM [MasterProperties] WHERE [ComponentTypeID] = @value", masterID));
                // Its I/o, picked from the nested drop-down of the directions: Output.
                Assert.Equal("2", Scalar("SELECT [DirectionType] FROM [MasterProperties] WHERE [ComponentTypeID] = @value", masterID));

                Form items = OpenAndAdd(130, "gridSiteComponent", "Name", "B-201", "MasterComponentType", "Blower", "PlantUnit", "Unit 3 plant");
                // The user selects the new plant item's row for the tool bar's Master Properties.
                var itemsGrid = (GridGroupingControl)Field(items, "gridSiteComponent");
                Click(itemsGrid, RowOf(itemsGrid, e => e.GetData() is BELLATORSiteComponent s && s.Name == "B-201"), 1);
                Application.Idle += TakeAllMasterProperties;
                try { ((Syncfusion.Windows.Forms.Tools.XPMenus.BarItem)Field(items, "barMasterProperties")).PerformClick(); }
                finally { Application.Idle -= TakeAllMasterProperties; }
                Save(items);

                Assert.True(BELLATORModel.Initialize(_pe.App.DBManagerObj));
                var blower = Find<BELLATORMasterComponent>(BELLATORModel.Model, m => m.ID == masterID);
                var speed = Find<BELLATORMasterProperty>(BELLATORModel.MasterComponentPropertiesObj, p => p.ComponentID == masterID);
                var item = Find<BELLATORSiteComponent>(BELLATORModel.SiteComponentsObj, s => s.MasterComponentType == masterID);
                Assert.Equal("Blower", blower?.ComponentName);
                Assert.Equal("Speed", speed?.Name);
                Assert.Equal("B-201", item?.Name);
                Assert.Equal("0", item?.PlantUnit);
                var itemSpeed = Find<BELLATORSiteComponentProperty>(BELLATORModel.SiteComponentPropertiesObj, p => p.ComponentID == item.SiteComponentID);
                Assert.Equal("Speed", itemSpeed?.Name);
                Assert.Equal(speed.PropID, itemSpeed?.PropertyID);
            }
            finally
            {
                DeleteSaved(masterID, wasInitialized);
            }
        }

        /// <summary>
        /// Search / Result(s) (200) over the project's plant level alone (no sub-level yet): its level tree shows the
        /// plant level, and checking it lists the plant item that 130 put in that level.
        /// </summary>
        [Fact]
        public void TheSearchWindowsLevelTreeShowsThePlantLevelAlone()
        {
            bool wasInitialized = CustomCollection.IsInitialized;
            CustomCollection.IsInitialized = true;
            string masterID = null;
            try
            {
                Save(OpenAndAdd(100, "gridMasterPlantItems", "ComponentName", "Fan", "ComponentID", "Rotating equipment"));
                masterID = Find<BELLATORMasterComponent>(BELLATORModel.Model, m => m.ComponentName == "Fan").ID;
                Save(OpenAndAdd(130, "gridSiteComponent", "Name", "F-301", "MasterComponentType", "Fan", "PlantUnit", "Unit 3 plant"));
                Assert.True(_pe.App.LRRUIManagerObj.ShowWindow(200));
                var view = (Form)_pe.App.LRRUIManagerObj._windowStore[200];
                var levels = (TreeView)Field(view, "trvLevels");
                Assert.Equal("Unit 3 plant", levels.Nodes[0].Text);
                levels.Nodes[0].Checked = true;
                var names = new List<object>();
                foreach (Record r in ((GridGroupingControl)Field(view, "gridPlantItems")).Table.Records) names.Add(r.GetValue("Name"));
                Assert.Contains("F-301", names);
                view.Close();
            }
            finally
            {
                DeleteSaved(masterID, wasInitialized);
            }
        }

        /// <summary>
        /// In 100 the user adds the master plant item "Pump" with its attribute "Flow" and saves; in 130 the plant
        /// item "P-101" of it (its master picked first) with the master's attributes, and saves. At the next start (the model loaded again)
        /// Flow has the value rows the model makes; under P-101's Flow the user types 41.5 into the first mode's
        /// value cell and saves. The value is in the database.
        /// </summary>
        [Fact]
        public void AValueTypedIntoAPlantItemsAttributeIsSaved()
        {
            bool wasInitialized = CustomCollection.IsInitialized;
            CustomCollection.IsInitialized = true;
            string masterID = null;
            try
            {
                Form masters = OpenAndAdd(100, "gridMasterPlantItems", "ComponentName", "Pump", "ComponentID", "Rotating equipment");
                var mastersGrid = (GridGroupingControl)Field(masters, "gridMasterPlantItems");
                Record pump = null;
                foreach (Record r in mastersGrid.Table.Records)
                    if ((string)r.GetValue("ComponentName") == "Pump") pump = r;
                Click(mastersGrid, RowOf(mastersGrid, e => e == pump), 0);
                AddRow(mastersGrid, pump.NestedTables["Properties"].ChildTable.Table, "Name", "Flow");
                Save(masters);
                masterID = (string)pump.GetValue("ID");

                // The master is picked first, with the drop-down button of the empty add-new row; no fault is logged.
                _pe.Log.Clear();
                Form items = OpenAndAdd(130, "gridSiteComponent", "MasterComponentType", "Pump", "Name", "P-101", "PlantUnit", "Unit 3 plant");
                var picked = _pe.Log.GetEvents();
                var grid = (GridGroupingControl)Field(items, "gridSiteComponent");
                Record p101 = null;
                foreach (Record r in grid.Table.Records)
                    if ((string)r.GetValue("Name") == "P-101") p101 = r;
                Click(grid, RowOf(grid, e => e == p101), 1);
                Application.Idle += TakeAllMasterProperties;
                try { ((Syncfusion.Windows.Forms.Tools.XPMenus.BarItem)Field(items, "barMasterProperties")).PerformClick(); }
                finally { Application.Idle -= TakeAllMasterProperties; }
                Save(items);
                Assert.DoesNotContain(picked, e => e.Level >= log4net.Core.Level.Warn);
                items.Close();
                // The model loaded as at the program's start, before objects track their changes.
                CustomCollection.IsInitialized = false;
                Assert.True(BELLATORModel.Initialize(_pe.App.DBManagerObj));
                CustomCollection.IsInitialized = true;
                Assert.True(_pe.App.LRRUIManagerObj.ShowWindow(130));
                items = (Form)_pe.App.LRRUIManagerObj._windowStore[130];
                grid = (GridGroupingControl)Field(items, "gridSiteComponent");
                foreach (Record r in grid.Table.Records)
                    if ((string)r.GetValue("Name") == "P-101") p101 = r;
                // The user opens P-101's attributes and Flow's values with their pluses and types into the first value.
                Click(grid, RowOf(grid, e => e == p101), 0);
                Record flow = p101.NestedTables["Properties"].ChildTable.Records[0];
                Click(grid, RowOf(grid, e => e == flow), 0);
                Record value = flow.NestedTables["PropertyValues"].ChildTable.Records[0];
                var td = (GridTableDescriptor)value.ParentTableDescriptor;
                int row = RowOf(grid, e => e == value), col = td.ColumnToRowColIndex(td.VisibleColumns.Find(c => c.MappingName == "PropertyValue").Name);
                Click(grid, row, col);
                _pe.Log.Clear();
                foreach (char c in "41.5")
                {
                    User(grid.TableControl, "OnKeyDown", new KeyEventArgs(c == '.' ? Keys.OemPeriod : (Keys)c));
                    User(grid.TableControl, "OnKeyPress", new KeyPressEventArgs(c));
                }
                User(grid.TableControl, "OnKeyDown", new KeyEventArgs(Keys.Enter));
                var typed = _pe.Log.GetEvents(); // the keys typed into the nested table's cell log no fault
                Save(items);
                Assert.DoesNotContain(typed, e => e.Level >= log4net.Core.Level.Warn);
                string id = ((BELLATORSiteComponentPropertyValue)value.GetData()).SiteComponentPropertyID;
                Assert.Equal("41.5", Scalar("SELECT MAX([PropertyValue]) FROM [SiteComponentPropertyValue] WHERE [SiteComponentPropertyID] = @value", id));
            }
            finally
            {
                DeleteSaved(masterID, wasInitialized);
            }
        }

        /// <summary>
        /// The master plant item "Feed pump" with its simple attribute Flow (saved as 100 saves them). In 130
        /// the user types the plant items P-101 and P-102 of it, takes Edit > Copy Master Properties on
        /// P-101 with Copytoallplant ticked, which gives both their Flow and its value rows, types each its
        /// own Flow value and saves; then copies P-101's value cell (Ctrl+C, as Edit > Copy sends it),
        /// pastes it into P-102's (Ctrl+V) and saves. The database has each value in turn.
        /// </summary>
        [Fact]
        public void TwoPlantItemsTakeTheirFlowValuesAndACopiedValueIsPasted()
        {
            bool wasInitialized = CustomCollection.IsInitialized;
            CustomCollection.IsInitialized = true;
            var pump = new BELLATORMasterComponent();
            Action unpermit = null;
            try
            {
                pump.ComponentName = "Feed pump";
                pump.ComponentID = "1";
                BELLATORModel.Model.Add(pump);
                _pe.App.DBManagerObj.CommitCollection(BELLATORModel.Model.GetChanges());
                var flow = new BELLATORMasterProperty();
                flow.Name = "Flow";
                flow.ComponentID = pump.ID;
                flow.Type = "1";
                flow.ModeID = true;
                BELLATORModel.MasterComponentPropertiesObj.Add(flow);
                _pe.App.DBManagerObj.CommitCollection(BELLATORModel.MasterComponentPropertiesObj.GetChanges());
                Assert.True(BELLATORModel.Initialize(_pe.App.DBManagerObj));
                unpermit = Permit("ACU"); // Copy Master Properties asks for the creating permission, a record change for the updating one

                Form items = OpenAndAdd(130, "gridSiteComponent", "Name", "P-101", "MasterComponentType", "Feed pump", "PlantUnit", "Unit 3 plant");
                var grid = (GridGroupingControl)Field(items, "gridSiteComponent");
                AddRow(grid, grid.Table, "Name", "P-102", "MasterComponentType", "Feed pump", "PlantUnit", "Unit 3 plant");
                Click(grid, RowOf(grid, e => e.GetData() is BELLATORSiteComponent s && s.Name == "P-101"), 1);
                Application.Idle += TakeAllMasterPropertiesForAll;
                try { Command(items, "barCopyMasterProperties_Click"); }
                finally { Application.Idle -= TakeAllMasterPropertiesForAll; }
                // The program goes idle after the command, as its message loop does (Mono's DoEvents raises no Idle).
                Application.RaiseIdle(EventArgs.Empty);
                int[] cell101 = FlowValueCell(grid, "P-101"), cell102 = FlowValueCell(grid, "P-102");
                TypeInto(grid, cell101, "41.5");
                cell102 = FlowValueCell(grid, "P-102");
                TypeInto(grid, cell102, "38.2");
                Save(items);
                string sql = "SELECT v.[PropertyValue] FROM [SiteComponentPropertyValue] v JOIN [SiteComponentProperties] p ON p.[SiteComponentPropID] = v.[SiteComponentPropertyID]"
                    + " JOIN [SiteComponents] s ON s.[SiteComponentID] = p.[ComponentID] WHERE s.[Name] = @value AND v.[ModeID] = '1'";
                Assert.Equal("41.5", Scalar(sql, "P-101"));
                Assert.Equal("38.2", Scalar(sql, "P-102"));

                Click(grid, FlowValueCell(grid, "P-101")[0], FlowValueCell(grid, "P-101")[1]);
                User(grid.TableControl, "OnKeyDown", new KeyEventArgs(Keys.Control | Keys.C));
                Click(grid, FlowValueCell(grid, "P-102")[0], FlowValueCell(grid, "P-102")[1]);
                User(grid.TableControl, "OnKeyDown", new KeyEventArgs(Keys.Control | Keys.V));
                Save(items);
                Assert.Equal("41.5", Scalar(sql, "P-102"));
            }
            finally
            {
                unpermit?.Invoke();
                DeleteSaved(pump.ID, wasInitialized);
            }
        }

        /// <summary>
        /// In 130 the user types the attribute "Speed" into the add-new row of a new plant item's attributes, picks its
        /// Simplegroup "Simple" from the drop-down (the handler read the top table's current record, null while a nested
        /// row is current, and its values were never made), types 12.5 into its first mode's value and saves.
        /// </summary>
        [Fact]
        public void ATypedAttributeGetsItsValueRowsWhenItsSimplegroupIsPicked()
        {
            bool wasInitialized = CustomCollection.IsInitialized;
            CustomCollection.IsInitialized = true;
            var pump = new BELLATORMasterComponent();
            try
            {
                pump.ComponentName = "Seal pump";
                pump.ComponentID = "1";
                BELLATORModel.Model.Add(pump);
                _pe.App.DBManagerObj.CommitCollection(BELLATORModel.Model.GetChanges());
                Assert.True(BELLATORModel.Initialize(_pe.App.DBManagerObj));
                Form items = OpenAndAdd(130, "gridSiteComponent", "Name", "P-401", "MasterComponentType", "Seal pump", "PlantUnit", "Unit 3 plant");
                var grid = (GridGroupingControl)Field(items, "gridSiteComponent");
                Record item = null;
                foreach (Record r in grid.Table.Records)
                    if ((string)r.GetValue("Name") == "P-401") item = r;
                Click(grid, RowOf(grid, e => e == item), 0);
                AddRow(grid, item.NestedTables["Properties"].ChildTable.Table, "Name", "Speed");
                Record speed = item.NestedTables["Properties"].ChildTable.Records[0];
                var td = (GridTableDescriptor)speed.ParentTableDescriptor;
                int row = RowOf(grid, e => e == speed), col = td.ColumnToRowColIndex(td.VisibleColumns.Find(c => c.MappingName == "Type" || c.MappingName.StartsWith("Type_")).Name);
                Click(grid, row, col);
                Click(grid, row, col, true);
                var list = ((Syncfusion.Windows.Forms.Grid.GridComboBoxCellRenderer)grid.TableControl.CurrentCell.Renderer).ListBoxPart;
                list.SelectedIndex = list.FindStringExact("Simple");
                _pe.Log.Clear();
                User(list, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 2, 2, 0));
                var picked = _pe.Log.GetEvents();
                Save(items); // saved first, so a failure below leaves no unsaved window to ask at its close
                Assert.DoesNotContain(picked, e => e.Level >= log4net.Core.Level.Warn);
                TypeInto(grid, FlowValueCell(grid, "P-401"), "12.5");
                Save(items);
                string sql = "SELECT v.[PropertyValue] FROM [SiteComponentPropertyValue] v JOIN [SiteComponentProperties] p ON p.[SiteComponentPropID] = v.[SiteComponentPropertyID]"
                    + " JOIN [SiteComponents] s ON s.[SiteComponentID] = p.[ComponentID] WHERE s.[Name] = @value AND v.[ModeID] = '1'";
                Assert.Equal("12.5", Scalar(sql, "P-401"));
            }
            finally
            {
                DeleteSaved(pump.ID, wasInitialized);
            }
        }

        /// <summary>
        /// Under a plant item in 130 the user types the attribute "Speed" with its Simplegroup picked in the add-new line
        /// (it gets its value rows), then picks its Uomtype, and a unit from the list of that type's units alone; the type and values are saved.
        /// </summary>
        [Fact]
        public void AnAttributeTypedInTheAddNewLineTakesItsValueRowsUomTypeAndUnit()
        {
            bool wasInitialized = CustomCollection.IsInitialized;
            CustomCollection.IsInitialized = true;
            var pump = new BELLATORMasterComponent();
            var type = new LRRUOMType();
            try
            {
                pump.ComponentName = "Lube pump";
                pump.ComponentID = "1";
                BELLATORModel.Model.Add(pump);
                type.Name = "Flowrate45";
                var types = new LRRUOMTypes { type };
                var units = new LRRUOMs();
                var xrefs = new LRRUOMTypeXRefs();
                foreach (string name in new[] { "m3/h45", "l/s45", "bar45" })
                {
                    var unit = new LRRUOM { Name = name };
                    units.Add(unit);
                    if (name != "bar45") xrefs.Add(new LRRUOMTypeXRef { UOMType = type.UOMTypeID, UOM = unit.ID, Multiplier = "1" });
                }
                foreach (CustomCollection c in new CustomCollection[] { BELLATORModel.Model.GetChanges(), types, units, xrefs }) _pe.App.DBManagerObj.CommitCollection(c);
                Assert.True(BELLATORModel.Initialize(_pe.App.DBManagerObj));
                Form items = OpenAndAdd(130, "gridSiteComponent", "Name", "P-451", "MasterComponentType", "Lube pump", "PlantUnit", "Unit 3 plant");
                var grid = (GridGroupingControl)Field(items, "gridSiteComponent");
                Record item = null;
                foreach (Record r in grid.Table.Records)
                    if ((string)r.GetValue("Name") == "P-451") item = r;
                Click(grid, RowOf(grid, e => e == item), 0);
                _pe.Log.Clear();
                AddRow(grid, item.NestedTables["Properties"].ChildTable.Table, "Name", "Speed", "Type", "Simple");
                Assert.DoesNotContain(_pe.Log.GetEvents(), e => e.Level >= log4net.Core.Level.Warn);
                Record speed = item.NestedTables["Properties"].ChildTable.Records[0];
                Assert.NotEmpty(speed.NestedTables["PropertyValues"].ChildTable.Records);
                var td = (GridTableDescriptor)speed.ParentTableDescriptor;
                Syncfusion.Windows.Forms.Grid.GridComboBoxCellRenderer Open(string field)
                {
                    int row = RowOf(grid, e => e == speed), col = td.ColumnToRowColIndex(td.VisibleColumns.Find(c => c.MappingName == field).Name);
                    Click(grid, row, col);
                    Click(grid, row, col, true);
                    return (Syncfusion.Windows.Forms.Grid.GridComboBoxCellRenderer)grid.TableControl.CurrentCell.Renderer;
                }
                void Pick(ListBox list, string text) { list.SelectedIndex = list.FindStringExact(text); User(list, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 2, 2, 0)); }
                Pick(Open("UOMTypeID_Name").ListBoxPart, "Flowrate45");
                var unitList = Open("UOM").ListBoxPart;
                Assert.Equal(new[] { "l/s45", "m3/h45" }, System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Cast<string>(unitList.Items)));
                Pick(unitList, "l/s45");
                Assert.Equal(units[1].ID, speed.GetValue("UOM")); // shown until the model sets the measurement system's unit (the UOM is not saved)
                Save(items);
                string sql = "SELECT COUNT(*) FROM [SiteComponentProperties] p JOIN [SiteComponentPropertyValue] v ON v.[SiteComponentPropertyID] = p.[SiteComponentPropID]"
                    + " JOIN [UOMType] t ON t.[ID] = p.[UOMType] AND t.[Name] = 'Flowrate45' WHERE p.[Name] = @value";
                Assert.NotEqual(0, Convert.ToInt32(Scalar(sql, "Speed")));
            }
            finally
            {
                Scalar("DELETE FROM [UOMTypeXRef] WHERE [UOMType] = @value", type.UOMTypeID);
                Scalar("DELETE FROM [UOM] WHERE [Name] LIKE @value", "%45");
                Scalar("DELETE FROM [UOMType] WHERE [ID] = @value", type.UOMTypeID);
                DeleteSaved(pump.ID, wasInitialized);
            }
        }

        /// <summary>
        /// In 130 the user types the attribute "Flow" with Simple under a plant item (a value row a mode), picks its Uomtype and a
        /// unit in its unit column: the unit column's header was taken for the Mode column's, and the pick added a second set of
        /// value rows that Save wrote. The rows stay as they were, on screen and in the database.
        /// </summary>
        [Fact]
        public void AUnitPickedForAnAttributeLeavesItsValueRows()
        {
            bool wasInitialized = CustomCollection.IsInitialized;
            CustomCollection.IsInitialized = true;
            var pump = new BELLATORMasterComponent { ComponentName = "Feed pump", ComponentID = "1" };
            var type = new LRRUOMType { Name = "Flowrate51" };
            var unit = new LRRUOM { Name = "m3/h51" };
            try
            {
                BELLATORModel.Model.Add(pump);
                var xrefs = new LRRUOMTypeXRefs { new LRRUOMTypeXRef { UOMType = type.UOMTypeID, UOM = unit.ID, Multiplier = "1" } };
                foreach (CustomCollection c in new CustomCollection[] { BELLATORModel.Model.GetChanges(), new LRRUOMTypes { type }, new LRRUOMs { unit }, xrefs })
                    _pe.App.DBManagerObj.CommitCollection(c);
                Assert.True(BELLATORModel.Initialize(_pe.App.DBManagerObj));
                Form items = OpenAndAdd(130, "gridSiteComponent", "Name", "P-511", "MasterComponentType", "Feed pump", "PlantUnit", "Unit 3 plant");
                var grid = (GridGroupingControl)Field(items, "gridSiteComponent");
                Record item = null;
                foreach (Record r in grid.Table.Records)
                    if ((string)r.GetValue("Name") == "P-511") item = r;
                Click(grid, RowOf(grid, e => e == item), 0);
                AddRow(grid, item.NestedTables["Properties"].ChildTable.Table, "Name", "Flow", "Type", "Simple");
                Record flow = item.NestedTables["Properties"].ChildTable.Records[0];
                var values = flow.NestedTables["PropertyValues"].ChildTable.Records;
                Assert.Equal(2, values.Count); // the project's modes: Measurement, SystemStatus
                var td = (GridTableDescriptor)flow.ParentTableDescriptor;
                void Pick(string field, string text)
                {
                    int row = RowOf(grid, e => e == flow), col = td.ColumnToRowColIndex(td.VisibleColumns.Find(c => c.MappingName == field).Name);
                    Click(grid, row, col);
                    Click(grid, row, col, true);
                    var list = ((Syncfusion.Windows.Forms.Grid.GridComboBoxCellRenderer)grid.TableControl.CurrentCell.Renderer).ListBoxPart;
                    list.SelectedIndex = list.FindStringExact(text);
                    User(list, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 2, 2, 0));
                }
                Pick("UOMTypeID_Name", "Flowrate51");
                Pick("UOM", "m3/h51");
                Assert.Equal(unit.ID, flow.GetValue("UOM"));
                Assert.Equal(2, values.Count);
                Save(items);
                string sql = "SELECT COUNT(*) FROM [SiteComponentPropertyValue] v JOIN [SiteComponentProperties] p ON p.[SiteComponentPropID] = v.[SiteComponentPropertyID]"
                    + " JOIN [SiteComponents] s ON s.[SiteComponentID] = p.[ComponentID] WHERE s.[Name] = @value";
                Assert.Equal(2, Convert.ToInt32(Scalar(sql, "P-511")));
            }
            finally
            {
                Scalar("DELETE FROM [UOMTypeXRef] WHERE [UOMType] = @value", type.UOMTypeID);
                Scalar("DELETE FROM [UOM] WHERE [ID] = @value", unit.ID);
                Scalar("DELETE FROM [UOMType] WHERE [ID] = @value", type.UOMTypeID);
                DeleteSaved(pump.ID, wasInitialized);
            }
        }

        /// <summary>
        /// Gives the role these permission letters on the attributes screen (130), as ApplicationManager's Screens,
        /// Assign Screens and Edit Permissions give them (the screen and the role's entry made if the model has none);
        /// the action returned takes them back.
        /// </summary>
        internal static Action Permit(string letters)
        {
            var screen = BELLATORModel.UIEntities.GetUIEntityByName("Plant Items Attributes");
            bool newScreen = screen == null;
            if (newScreen)
            {
                screen = new LRRUIEntity();
                screen.UIEntitiesID = Guid.NewGuid().ToString();
                screen.ItemName = "Plant Items Attributes";
                BELLATORModel.UIEntities.Add(screen);
            }
            var access = BELLATORModel.AccessControlUIEntities.GetUIAccessControlByRoleIDandEntityID(BELLATORModel.CurrentRoleID, screen.UIEntitiesID);
            bool newAccess = access == null;
            if (newAccess)
            {
                access = new BELLATORAccessControlUIEntity();
                access.RoleID = BELLATORModel.CurrentRoleID;
                access.UIEntitiesID = screen.UIEntitiesID;
                BELLATORModel.AccessControlUIEntities.Add(access);
            }
            string before = access.AccessPermissions;
            access.AccessPermissions = letters;
            // The model's lookups keep what was added until the next login, so a new entry keeps its letters when removed.
            return () =>
            {
                if (!newAccess) access.AccessPermissions = before;
                if (newAccess) BELLATORModel.AccessControlUIEntities.Remove(access);
                if (newScreen) BELLATORModel.UIEntities.Remove(screen);
            };
        }

        /// <summary>The grid row and column of the first mode's value of a plant item's Flow, its rows opened with their pluses.</summary>
        private static int[] FlowValueCell(GridGroupingControl grid, string plantItem)
        {
            Record item = null;
            foreach (Record r in grid.Table.Records)
                if ((string)r.GetValue("Name") == plantItem) item = r;
            if (!item.IsExpanded) Click(grid, RowOf(grid, e => e == item), 0);
            Record flow = item.NestedTables["Properties"].ChildTable.Records[0];
            if (!flow.IsExpanded) Click(grid, RowOf(grid, e => e == flow), 0);
            Record value = null;
            foreach (Record r in flow.NestedTables["PropertyValues"].ChildTable.Records)
                if ((string)r.GetValue("ModeID") == "1") value = r;
            var td = (GridTableDescriptor)value.ParentTableDescriptor;
            return new[] { RowOf(grid, e => e == value), td.ColumnToRowColIndex(td.VisibleColumns.Find(c => c.MappingName == "PropertyValue").Name) };
        }

        /// <summary>The user clicks a cell, types the text and presses Enter.</summary>
        internal static void TypeInto(GridGroupingControl grid, int[] cell, string text)
        {
            Click(grid, cell[0], cell[1]);
            foreach (char c in text)
            {
                User(grid.TableControl, "OnKeyDown", new KeyEventArgs(c == '.' ? Keys.OemPeriod : (Keys)c));
                User(grid.TableControl, "OnKeyPress", new KeyPressEventArgs(c));
            }
            User(grid.TableControl, "OnKeyDown", new KeyEventArgs(Keys.Enter));
        }

        /// <summary>A main window command (its menu item's handler) on the window, made active.</summary>
        private void Command(Form window, string handler)
        {
            window.Activate();
            _pe.MainFrame.GetType().GetMethod(handler, Private).Invoke(_pe.MainFrame, new object[] { null, EventArgs.Empty });
        }

        /// <summary>In the Add Master Properties dialog the user ticks Copytoallplant and all the attributes and presses OK.</summary>
        private static void TakeAllMasterPropertiesForAll(object sender, EventArgs e)
        {
            foreach (Form form in new List<Form>(System.Linq.Enumerable.Cast<Form>(Application.OpenForms)))
                if (form is Valnoria.LightRidge.PEAdvisor.AddMasterProperties && form.Visible)
                    User((Control)Field(form, "chkCopyToAll"), "OnClick", EventArgs.Empty);
            TakeAllMasterProperties(sender, e);
        }

        /// <summary>
        /// In 100 the user adds the master plant item "Mixer", closes the window and answers Yes to
        /// keeping the changes: the master is saved and no fault is logged (the close check walked the
        /// screens' changed records while the save took the screen's entry out: "Collection was modified").
        /// </summary>
        [Fact]
        public void AMasterPlantItemIsSavedWhen100IsClosedWithYes()
        {
            bool wasInitialized = CustomCollection.IsInitialized;
            CustomCollection.IsInitialized = true;
            string masterID = null;
            EventHandler yes = (sender, e) =>
            {
                foreach (Form box in new List<Form>(System.Linq.Enumerable.Cast<Form>(Application.OpenForms)))
                    if (box.Visible && box.GetType().Name == "MessageBoxForm")
                        foreach (Control button in box.Controls)
                            if (button.Text == "Yes") ((Button)button).PerformClick();
            };
            try
            {
                Form masters = OpenAndAdd(100, "gridMasterPlantItems", "ComponentName", "Mixer", "ComponentID", "Rotating equipment");
                foreach (Record r in ((GridGroupingControl)Field(masters, "gridMasterPlantItems")).Table.Records)
                    if ((string)r.GetValue("ComponentName") == "Mixer") masterID = (string)r.GetValue("ID");
                _pe.Log.Clear();
                _pe.Errors.Clear();
                Application.Idle += yes;
                masters.Close();
                Assert.Equal("Mixer", Scalar("SELECT [Name] FROM [MasterComponentTypes] WHERE [ID] = @value", masterID));
                var faults = new List<string>();
                foreach (log4net.Core.LoggingEvent e in _pe.Log.GetEvents())
                    if (e.Level >= log4net.Core.Level.Warn) faults.Add(e.LoggerName + ": " + e.RenderedMessage);
                foreach (Exception e in _pe.Errors) faults.Add(e.ToString());
                Assert.True(faults.Count == 0, string.Join("\n", faults));
            }
            finally
            {
                Application.Idle -= yes;
                DeleteSaved(masterID, wasInitialized);
            }
        }

        /// <summary>
        /// The master plant item "Sump pump" with its attribute Flow typed in 100 (no type: the project marks none default), its plant
        /// item P-301 in 130 with a Flow value typed and saved. In 100 the user picks Flow's Simplegroup "Simple" and saves: the
        /// save is refused (no UOM type, OK pressed), and saves again. That second save ended PEAdvisor (the type change removed
        /// the old values from the model a second time: ArgumentException) and left P-301's Flow without value rows; a refused
        /// save now comes before the type change's cascade, so P-301's Flow keeps its rows and its value.
        /// </summary>
        [Fact]
        public void AnAttributesTypeChangeSavedTwiceIn100KeepsItsValueRows()
        {
            bool wasInitialized = CustomCollection.IsInitialized;
            CustomCollection.IsInitialized = true;
            string masterID = null;
            EventHandler ok = (sender, e) =>
            {
                foreach (Form box in new List<Form>(System.Linq.Enumerable.Cast<Form>(Application.OpenForms)))
                    if (box.Visible && box.GetType().Name == "MessageBoxForm")
                        foreach (Control button in box.Controls)
                            if (button.Text == "OK" || button.Text == "No") ((Button)button).PerformClick(); // No: 100 closed with its refused change
            };
            Application.Idle += ok;
            try
            {
                Form masters = OpenAndAdd(100, "gridMasterPlantItems", "ComponentName", "Sump pump", "ComponentID", "Rotating equipment");
                var mastersGrid = (GridGroupingControl)Field(masters, "gridMasterPlantItems");
                Record pump = null;
                foreach (Record r in mastersGrid.Table.Records)
                    if ((string)r.GetValue("ComponentName") == "Sump pump") pump = r;
                Click(mastersGrid, RowOf(mastersGrid, e => e == pump), 0);
                AddRow(mastersGrid, pump.NestedTables["Properties"].ChildTable.Table, "Name", "Flow");
                Save(masters);
                masterID = (string)pump.GetValue("ID");
                masters.Close();
                Form items = OpenAndAdd(130, "gridSiteComponent", "MasterComponentType", "Sump pump", "Name", "P-301", "PlantUnit", "Unit 3 plant");
                var grid = (GridGroupingControl)Field(items, "gridSiteComponent");
                Click(grid, RowOf(grid, e => e.GetData() is BELLATORSiteComponent s && s.Name == "P-301"), 1);
                Application.Idle += TakeAllMasterProperties;
                try { ((Syncfusion.Windows.Forms.Tools.XPMenus.BarItem)Field(items, "barMasterProperties")).PerformClick(); }
                finally { Application.Idle -= TakeAllMasterProperties; }
                Save(items);
                items.Close();
                CustomCollection.IsInitialized = false; // the model loaded as at the next start makes Flow's value rows
                Assert.True(BELLATORModel.Initialize(_pe.App.DBManagerObj));
                CustomCollection.IsInitialized = true;
                Assert.True(_pe.App.LRRUIManagerObj.ShowWindow(130));
                items = (Form)_pe.App.LRRUIManagerObj._windowStore[130];
                grid = (GridGroupingControl)Field(items, "gridSiteComponent");
                TypeInto(grid, FlowValueCell(grid, "P-301"), "41.5");
                Save(items);
                string sql = "SELECT COUNT(*), MAX(v.[PropertyValue]) FROM [SiteComponentPropertyValue] v JOIN [SiteComponentProperties] p ON p.[SiteComponentPropID] = v.[SiteComponentPropertyID]"
                    + " JOIN [SiteComponents] s ON s.[SiteComponentID] = p.[ComponentID] WHERE s.[Name] = @value";
                Assert.Equal("41.5", Scalar(sql.Replace("COUNT(*), ", ""), "P-301"));

                Assert.True(_pe.App.LRRUIManagerObj.ShowWindow(100));
                masters = (Form)_pe.App.LRRUIManagerObj._windowStore[100];
                mastersGrid = (GridGroupingControl)Field(masters, "gridMasterPlantItems");
                foreach (Record r in mastersGrid.Table.Records)
                    if ((string)r.GetValue("ComponentName") == "Sump pump") pump = r;
                Click(mastersGrid, RowOf(mastersGrid, e => e == pump), 0);
                Record flow = pump.NestedTables["Properties"].ChildTable.Records[0];
                var td = (GridTableDescriptor)flow.ParentTableDescriptor;
                int row = RowOf(mastersGrid, e => e == flow), col = td.ColumnToRowColIndex(td.VisibleColumns.Find(c => c.MappingName == "Type" || c.MappingName.StartsWith("Type_")).Name);
                Click(mastersGrid, row, col);
                Click(mastersGrid, row, col, true);
                var list = ((Syncfusion.Windows.Forms.Grid.GridComboBoxCellRenderer)mastersGrid.TableControl.CurrentCell.Renderer).ListBoxPart;
                list.SelectedIndex = list.FindStringExact("Simple");
                User(list, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 2, 2, 0));
                Save(masters);
                Save(masters);
                Assert.Equal(1L, Convert.ToInt64(Scalar(sql, "P-301")));
                Assert.Equal("41.5", Scalar(sql.Replace("COUNT(*), ", ""), "P-301"));
            }
            finally
            {
                DeleteSaved(masterID, wasInitialized);
                Application.Idle -= ok;
            }
        }

        /// <summary>
        /// The master plant item "Bilge pump" with its attribute Flow typed in 100, its plant item P-601 in 130 with a Flow
        /// value typed and saved. In 100 the user picks Flow's Simplegroup "Simple", deletes its name and saves: the save is
        /// refused for the blank name (OK pressed) and P-601's Flow keeps its value (the type change's cascade had already
        /// rebuilt the values in the database).
        /// </summary>
        [Fact]
        public void ASaveRefusedForABlankAttributeNameIn100KeepsThePlantItemsValue()
        {
            bool wasInitialized = CustomCollection.IsInitialized;
            CustomCollection.IsInitialized = true;
            string masterID = null;
            EventHandler ok = (sender, e) =>
            {
                foreach (Form box in new List<Form>(System.Linq.Enumerable.Cast<Form>(Application.OpenForms)))
                    if (box.Visible && box.GetType().Name == "MessageBoxForm")
                        foreach (Control button in box.Controls)
                            if (button.Text == "OK" || button.Text == "No") ((Button)button).PerformClick(); // No: 100 closed with its refused change
            };
            Application.Idle += ok;
            try
            {
                Form masters = OpenAndAdd(100, "gridMasterPlantItems", "ComponentName", "Bilge pump", "ComponentID", "Rotating equipment");
                var mastersGrid = (GridGroupingControl)Field(masters, "gridMasterPlantItems");
                Record pump = null;
                foreach (Record r in mastersGrid.Table.Records)
                    if ((string)r.GetValue("ComponentName") == "Bilge pump") pump = r;
                Click(mastersGrid, RowOf(mastersGrid, e => e == pump), 0);
                AddRow(mastersGrid, pump.NestedTables["Properties"].ChildTable.Table, "Name", "Flow");
                Save(masters);
                masterID = (string)pump.GetValue("ID");
                masters.Close();
                Form items = OpenAndAdd(130, "gridSiteComponent", "MasterComponentType", "Bilge pump", "Name", "P-601", "PlantUnit", "Unit 3 plant");
                var grid = (GridGroupingControl)Field(items, "gridSiteComponent");
                Click(grid, RowOf(grid, e => e.GetData() is BELLATORSiteComponent s && s.Name == "P-601"), 1);
                Application.Idle += TakeAllMasterProperties;
                try { ((Syncfusion.Windows.Forms.Tools.XPMenus.BarItem)Field(items, "barMasterProperties")).PerformClick(); }
                finally { Application.Idle -= TakeAllMasterProperties; }
                Save(items);
                items.Close();
                CustomCollection.IsInitialized = false;
                Assert.True(BELLATORModel.Initialize(_pe.App.DBManagerObj));
                CustomCollection.IsInitialized = true;
                Assert.True(_pe.App.LRRUIManagerObj.ShowWindow(130));
                items = (Form)_pe.App.LRRUIManagerObj._windowStore[130];
                TypeInto((GridGroupingControl)Field(items, "gridSiteComponent"), FlowValueCell((GridGroupingControl)Field(items, "gridSiteComponent"), "P-601"), "41.5");
                Save(items);
                items.Close();
                string sql = "SELECT MAX(v.[PropertyValue]) FROM [SiteComponentPropertyValue] v JOIN [SiteComponentProperties] p ON p.[SiteComponentPropID] = v.[SiteComponentPropertyID]"
                    + " JOIN [SiteComponents] s ON s.[SiteComponentID] = p.[ComponentID] WHERE s.[Name] = @value";
                Assert.Equal("41.5", Scalar(sql, "P-601"));

                Assert.True(_pe.App.LRRUIManagerObj.ShowWindow(100));
                masters = (Form)_pe.App.LRRUIManagerObj._windowStore[100];
                mastersGrid = (GridGroupingControl)Field(masters, "gridMasterPlantItems");
                foreach (Record r in mastersGrid.Table.Records)
                    if ((string)r.GetValue("ComponentName") == "Bilge pump") pump = r;
                Click(mastersGrid, RowOf(mastersGrid, e => e == pump), 0);
                Record flow = pump.NestedTables["Properties"].ChildTable.Records[0];
                var td = (GridTableDescriptor)flow.ParentTableDescriptor;
                int row = RowOf(mastersGrid, e => e == flow), col = td.ColumnToRowColIndex(td.VisibleColumns.Find(c => c.MappingName == "Type" || c.MappingName.StartsWith("Type_")).Name);
                Click(mastersGrid, row, col);
                Click(mastersGrid, row, col, true);
                var list = ((Syncfusion.Windows.Forms.Grid.GridComboBoxCellRenderer)mastersGrid.TableControl.CurrentCell.Renderer).ListBoxPart;
                list.SelectedIndex = list.FindStringExact("Simple");
                User(list, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 2, 2, 0));
                Click(mastersGrid, row, td.ColumnToRowColIndex(td.VisibleColumns.Find(c => c.MappingName == "Name").Name));
                User(mastersGrid.TableControl, "OnKeyDown", new KeyEventArgs(Keys.Delete));
                Assert.True(string.IsNullOrEmpty(((BELLATORMasterProperty)flow.GetData()).Name));
                Save(masters);
                Assert.Equal("41.5", Scalar(sql, "P-601"));
            }
            finally
            {
                DeleteSaved(masterID, wasInitialized);
                Application.Idle -= ok;
            }
        }

        /// <summary>
        /// The master plant item "Dosing pump" with its attributes Flow and Speed typed in 100, its plant item P-501 in 130 with
        /// a Flow value typed and saved. In 100 the user picks Speed's Simplegroup "Simple", types a description for Flow,
        /// and saves. Flow's type never changed: its value stays (the save rebuilt the values of every changed attribute).
        /// </summary>
        [Fact]
        public void AnotherAttributesTypeChangeKeepsAnEditedAttributesValue()
        {
            bool wasInitialized = CustomCollection.IsInitialized;
            CustomCollection.IsInitialized = true;
            string masterID = null;
            EventHandler answer = (sender, e) =>
            {
                foreach (Form box in new List<Form>(System.Linq.Enumerable.Cast<Form>(Application.OpenForms)))
                    if (box.Visible && box.GetType().Name == "MessageBoxForm")
                        foreach (Control button in box.Controls)
                            if (button.Text == "OK" || button.Text == "No") ((Button)button).PerformClick(); // OK: no UOM type for Speed; No: 100 closed with it
            };
            Application.Idle += answer;
            try
            {
                Form masters = OpenAndAdd(100, "gridMasterPlantItems", "ComponentName", "Dosing pump", "ComponentID", "Rotating equipment");
                var mastersGrid = (GridGroupingControl)Field(masters, "gridMasterPlantItems");
                Record pump = null;
                foreach (Record r in mastersGrid.Table.Records)
                    if ((string)r.GetValue("ComponentName") == "Dosing pump") pump = r;
                Click(mastersGrid, RowOf(mastersGrid, e => e == pump), 0);
                AddRow(mastersGrid, pump.NestedTables["Properties"].ChildTable.Table, "Name", "Flow");
                AddRow(mastersGrid, pump.NestedTables["Properties"].ChildTable.Table, "Name", "Speed");
                Save(masters);
                masterID = (string)pump.GetValue("ID");
                masters.Close();
                Form items = OpenAndAdd(130, "gridSiteComponent", "MasterComponentType", "Dosing pump", "Name", "P-501", "PlantUnit", "Unit 3 plant");
                var grid = (GridGroupingControl)Field(items, "gridSiteComponent");
                Click(grid, RowOf(grid, e => e.GetData() is BELLATORSiteComponent s && s.Name == "P-501"), 1);
                Application.Idle += TakeAllMasterProperties;
                try { ((Syncfusion.Windows.Forms.Tools.XPMenus.BarItem)Field(items, "barMasterProperties")).PerformClick(); }
                finally { Application.Idle -= TakeAllMasterProperties; }
                Save(items);
                items.Close();
                CustomCollection.IsInitialized = false;
                Assert.True(BELLATORModel.Initialize(_pe.App.DBManagerObj));
                CustomCollection.IsInitialized = true;
                Assert.True(_pe.App.LRRUIManagerObj.ShowWindow(130));
                items = (Form)_pe.App.LRRUIManagerObj._windowStore[130];
                grid = (GridGroupingControl)Field(items, "gridSiteComponent");
                TypeInto(grid, FlowValueCell(grid, "P-501"), "41.5");
                Save(items);
                items.Close();
                string sql = "SELECT MAX(v.[PropertyValue]) FROM [SiteComponentPropertyValue] v JOIN [SiteComponentProperties] p ON p.[SiteComponentPropID] = v.[SiteComponentPropertyID]"
                    + " JOIN [SiteComponents] s ON s.[SiteComponentID] = p.[ComponentID] WHERE s.[Name] = @value AND p.[Name] = 'Flow'";
                Assert.Equal("41.5", Scalar(sql, "P-501"));

                Assert.True(_pe.App.LRRUIManagerObj.ShowWindow(100));
                masters = (Form)_pe.App.LRRUIManagerObj._windowStore[100];
                mastersGrid = (GridGroupingControl)Field(masters, "gridMasterPlantItems");
                foreach (Record r in mastersGrid.Table.Records)
                    if ((string)r.GetValue("ComponentName") == "Dosing pump") pump = r;
                Click(mastersGrid, RowOf(mastersGrid, e => e == pump), 0);
                Record flow = null, speed = null;
                foreach (Record r in pump.NestedTables["Properties"].ChildTable.Records)
                    if ((string)r.GetValue("Name") == "Flow") flow = r; else speed = r;
                var td = (GridTableDescriptor)speed.ParentTableDescriptor;
                int row = RowOf(mastersGrid, e => e == speed), col = td.ColumnToRowColIndex(td.VisibleColumns.Find(c => c.MappingName == "Type" || c.MappingName.StartsWith("Type_")).Name);
                Click(mastersGrid, row, col);
                Click(mastersGrid, row, col, true);
                var list = ((Syncfusion.Windows.Forms.Grid.GridComboBoxCellRenderer)mastersGrid.TableControl.CurrentCell.Renderer).ListBoxPart;
                list.SelectedIndex = list.FindStringExact("Simple");
                User(list, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 2, 2, 0));
                TypeInto(mastersGrid, new[] { RowOf(mastersGrid, e => e == flow), td.ColumnToRowColIndex(td.VisibleColumns.Find(c => c.MappingName == "Description").Name) }, "Flow feed");
                Save(masters);
                Assert.Equal("41.5", Scalar(sql, "P-501"));
            }
            finally
            {
                DeleteSaved(masterID, wasInitialized);
                Application.Idle -= answer;
            }
        }

        /// <summary>
        /// In 100 the user presses the tool bar's Refresh, adds the master plant item "Fan" and under it an
        /// attribute whose Simplegroup is the data array type: the type's entries are added under it once
        /// (each Refresh subscribed the drop-down's handler again, so they were added twice).
        /// </summary>
        [Fact]
        public void ADataArrayTypePickedIn100AfterRefreshAddsItsEntriesOnce()
        {
            bool wasInitialized = CustomCollection.IsInitialized;
            CustomCollection.IsInitialized = true;
            string masterID = null;
            EventHandler no = (sender, e) =>
            {
                foreach (Form box in new List<Form>(System.Linq.Enumerable.Cast<Form>(Application.OpenForms)))
                    if (box.Visible && box.GetType().Name == "MessageBoxForm")
                        foreach (Control button in box.Controls)
                            if (button.Text == "No") ((Button)button).PerformClick();
            };
            Application.Idle += no;
            try
            {
                Assert.True(_pe.App.LRRUIManagerObj.ShowWindow(100));
                var masters = (Form)_pe.App.LRRUIManagerObj._windowStore[100];
                masters.Activate();
                _pe.MainFrame.GetType().GetMethod("barRefersh_Click", Private).Invoke(_pe.MainFrame, new object[] { null, EventArgs.Empty });
                var grid = (GridGroupingControl)Field(masters, "gridMasterPlantItems");
                AddRow(grid, grid.Table, "ComponentName", "Fan", "ComponentID", "Rotating equipment");
                Record fan = null;
                foreach (Record r in grid.Table.Records)
                    if ((string)r.GetValue("ComponentName") == "Fan") fan = r;
                masterID = (string)fan.GetValue("ID");
                Click(grid, RowOf(grid, e => e == fan), 0);
                AddRow(grid, fan.NestedTables["Properties"].ChildTable.Table, "Name", "Spectrum", "Type", "Vibration spectrum");
                var spectrum = Find<BELLATORMasterProperty>(BELLATORModel.MasterComponentPropertiesObj, p => p.ComponentID == masterID);
                int entries = BELLATORModel.LookUpProperties.getLookUpPropertiesForPropTypeID(spectrum.Type).Count, added = 0;
                foreach (BELLATORGroupProperty g in BELLATORModel.MasterGroupPropertiesObj)
                    if (g.MasterPropertyID == spectrum.PropID) added++;
                Assert.True(entries > 0);
                Assert.Equal(entries, added);
            }
            finally
            {
                DeleteSaved(masterID, wasInitialized);
                Application.Idle -= no;
            }
        }

        /// <summary>
        /// In 100 a click on the aggregation rule of an attribute that is not aggregatable leaves the cell without an edit,
        /// through the click handler's read of the attribute's own record (it read the top table's and logged an NRE).
        /// </summary>
        [Fact]
        public void TheAggregationRuleOfAnAttributeNotAggregatableIn100IsNotEdited()
        {
            bool wasInitialized = CustomCollection.IsInitialized;
            CustomCollection.IsInitialized = true;
            string masterID = null;
            EventHandler no = (sender, e) =>
            {
                foreach (Form box in new List<Form>(System.Linq.Enumerable.Cast<Form>(Application.OpenForms)))
                    if (box.Visible && box.GetType().Name == "MessageBoxForm")
                        foreach (Control button in box.Controls)
                            if (button.Text == "No") ((Button)button).PerformClick();
            };
            Application.Idle += no;
            try
            {
                Form masters = OpenAndAdd(100, "gridMasterPlantItems", "ComponentName", "Blower", "ComponentID", "Rotating equipment");
                var grid = (GridGroupingControl)Field(masters, "gridMasterPlantItems");
                Record blower = null;
                foreach (Record r in grid.Table.Records)
                    if ((string)r.GetValue("ComponentName") == "Blower") blower = r;
                masterID = (string)blower.GetValue("ID");
                Click(grid, RowOf(grid, e => e == blower), 0);
                AddRow(grid, blower.NestedTables["Properties"].ChildTable.Table, "Name", "Speed");
                Record speed = blower.NestedTables["Properties"].ChildTable.Records[0];
                var td = (GridTableDescriptor)speed.ParentTableDescriptor;
                _pe.Log.Clear();
                Click(grid, RowOf(grid, e => e == speed), td.ColumnToRowColIndex(td.VisibleColumns.Find(c => c.MappingName == "AggregationRule_Expression").Name));
                Assert.False(grid.TableControl.CurrentCell.IsActive);
                Assert.Empty(_pe.Log.GetEvents());
            }
            finally
            {
                DeleteSaved(masterID, wasInitialized);
                Application.Idle -= no;
            }
        }

        /// <summary>
        /// In 100 the user opens the Simplegroup drop-down of the attribute "Inflow" and, the list open, clicks the
        /// attribute "Outflow": the list closes as a cancel on Inflow's row before the click moves the current cell
        /// (left open, a pick in it ran the drop-down's handler against the row clicked later).
        /// </summary>
        [Fact]
        public void AnOpenDropDownIn100ClosesOnItsRowWhenTheUserClicksAnotherRow()
        {
            bool wasInitialized = CustomCollection.IsInitialized;
            CustomCollection.IsInitialized = true;
            string masterID = null;
            EventHandler no = (sender, e) =>
            {
                foreach (Form box in new List<Form>(System.Linq.Enumerable.Cast<Form>(Application.OpenForms)))
                    if (box.Visible && box.GetType().Name == "MessageBoxForm")
                        foreach (Control button in box.Controls)
                            if (button.Text == "No") ((Button)button).PerformClick();
            };
            Application.Idle += no;
            try
            {
                Assert.True(_pe.App.LRRUIManagerObj.ShowWindow(100));
                var grid = (GridGroupingControl)Field(_pe.App.LRRUIManagerObj._windowStore[100], "gridMasterPlantItems");
                AddRow(grid, grid.Table, "ComponentName", "Mixer", "ComponentID", "Rotating equipment");
                Record mixer = null;
                foreach (Record r in grid.Table.Records)
                    if ((string)r.GetValue("ComponentName") == "Mixer") mixer = r;
                masterID = (string)mixer.GetValue("ID");
                Click(grid, RowOf(grid, e => e == mixer), 0);
                AddRow(grid, mixer.NestedTables["Properties"].ChildTable.Table, "Name", "Inflow");
                AddRow(grid, mixer.NestedTables["Properties"].ChildTable.Table, "Name", "Outflow");
                var attributes = mixer.NestedTables["Properties"].ChildTable;
                Record inflow = attributes.Records[0], outflow = attributes.Records[1];
                var td = (GridTableDescriptor)inflow.ParentTableDescriptor;
                int row = RowOf(grid, e => e == inflow), col = td.ColumnToRowColIndex(td.VisibleColumns.Find(c => c.MappingName == "Type" || c.MappingName.StartsWith("Type_")).Name);
                Click(grid, row, col);
                Click(grid, row, col, true);
                var list = ((Syncfusion.Windows.Forms.Grid.GridComboBoxCellRenderer)grid.TableControl.CurrentCell.Renderer).ListBoxPart;
                Assert.NotNull(list.Parent);
                var closedOn = new List<int>();
                grid.TableControlCurrentCellCloseDropDown += (s, e) => closedOn.Add(grid.TableControl.CurrentCell.RowIndex);
                // The mouse down on Outflow passes the message loop's filters before the grid gets it.
                var down = Message.Create(grid.TableControl.Handle, 0x201, IntPtr.Zero, IntPtr.Zero);
                Application.FilterMessage(ref down);
                Click(grid, RowOf(grid, e => e == outflow), col - 1);
                Assert.Null(list.Parent);
                Assert.Equal(new[] { row }, closedOn);
            }
            finally
            {
                DeleteSaved(masterID, wasInitialized);
                Application.Idle -= no;
            }
        }

        /// <summary>Closes 130 and 100 and deletes the master plant item, its plant items and what hangs on them.</summary>
        private void DeleteSaved(string masterID, bool wasInitialized)
        {
            {
                // The windows are closed as the user closes them: open, they keep handling the model's changes.
                foreach (int id in new[] { 130, 100 })
                    if (_pe.App.LRRUIManagerObj._windowStore.ContainsKey(id))
                        ((Form)_pe.App.LRRUIManagerObj._windowStore[id]).Close();
                // What was saved goes again through the DBManager, plant item first, and the model is reloaded.
                BELLATORModel.Initialize(_pe.App.DBManagerObj);
                var saved = new List<BaseObject>();
                foreach (BELLATORSiteComponent item in BELLATORModel.SiteComponentsObj)
                    if (item.MasterComponentType == masterID)
                    {
                        // The attributes' values first: left, the model loads them without their attribute.
                        foreach (BELLATORSiteComponentProperty property in item.Properties)
                            saved.AddRange(Items(BELLATORModel.PropertyValuesObj.GetPropValuesCollectionByPropID(property.ID)));
                        saved.AddRange(Items(item.Properties));
                        saved.Add(item);
                    }
                foreach (BELLATORMasterProperty property in BELLATORModel.MasterComponentPropertiesObj)
                    if (property.ComponentID == masterID) saved.Add(property);
                saved.Add(BELLATORModel.Model.GetMasterComponentByID(masterID));
                foreach (BaseObject item in saved)
                {
                    if (item == null) continue;
                    var collection = (CustomCollection)Activator.CreateInstance(item.Parent.GetType());
                    item.MarkForDeletion();
                    collection.Add(item);
                    _pe.App.DBManagerObj.CommitCollection(collection);
                }
                BELLATORModel.Initialize(_pe.App.DBManagerObj);
                CustomCollection.IsInitialized = wasInitialized;
            }
        }

        private static List<BaseObject> Items(CustomCollection collection)
        {
            var items = new List<BaseObject>();
            if (collection == null) return items;
            foreach (BaseObject item in collection) items.Add(item);
            return items;
        }

        /// <summary>The user ticks all the attributes in the Add Master Properties dialog and presses OK.</summary>
        private static void TakeAllMasterProperties(object sender, EventArgs e)
        {
            var open = new Form[Application.OpenForms.Count];
            ((System.Collections.ICollection)Application.OpenForms).CopyTo(open, 0);
            foreach (Form form in open)
                if (form is Valnoria.LightRidge.PEAdvisor.AddMasterProperties && form.Visible)
                {
                    ((Button)Field(form, "btnCheckAll")).PerformClick();
                    ((Button)Field(form, "btnOK")).PerformClick();
                }
        }
    }
}
