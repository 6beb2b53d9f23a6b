// Crashes of PEAdvisor found on the grid screens, each driven as the user met it.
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
    /// <summary>
    /// All tests share one PEAdvisorWithAPlantItem fixture. So each test that adds database rows or
    /// changes the static BELLATORModel deletes them and reloads the model in finally, leaving
    /// P-101 as the next test expects.
    /// </summary>
    public class GridCrashTests : IClassFixture<PEAdvisorWithAPlantItem>
    {
        private readonly LoggedInPEAdvisor _pe;

        public GridCrashTests(PEAdvisorWithAPlantItem model)
        {
            _pe = model.PE;
        }

        /// <summary>
        /// These flags reach the forms' private grid fields and protected Control methods such as
        /// OnMouseUp, which the tests invoke to act as the user would.
        /// </summary>
        private const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;

        private int Sql(string sql, string value)
        {
            var adapter = new Valnoria.Database.DataAdapter();
            var options = _pe.App.GetOptions();
            // The adapter is initialised with the selected connection info only to build the
            // connection string; the query itself runs on a plain SqlConnection.
            adapter.Initialized(options.DataBaseConnectionInfosObj[options.SelectedDBIndex]);
            using (var connection = new System.Data.SqlClient.SqlConnection(adapter.GetConnectionString()))
            {
                connection.Open();
                var command = new System.Data.SqlClient.SqlCommand(sql, connection);
                command.Parameters.AddWithValue("@value", value);
                return Convert.ToInt32(command.ExecuteScalar() ?? 0);
            }
        }

        /// <summary>
        /// 100: a saved attribute of P-101's master, simple with a value on P-101, is given a data array
        /// type in the Simplegroup drop-down and saved; the old values go (Save threw NullReferenceException
        /// in DBManager.ExecuteBatchDelete).
        /// </summary>
        [Fact]
        public void ASavedAttributesTypeChangeIsSavedIn100()
        {
            // P-101 is looked up by name and must already exist from the fixture, since its master
            // type and ID are read below.
            BELLATORSiteComponent item = null;
            foreach (BELLATORSiteComponent s in BELLATORModel.SiteComponentsObj)
                if (s.Name == "P-101") item = s;
            // Builds a master property, a site property on P-101 and one value for it. Each
            // collection's changes are committed before the next object is built, and the next
            // object reads head.PropID and then property.ID after those commits.
            var head = new BELLATORMasterProperty();
            head.Name = "Head";
            head.ComponentID = item.MasterComponentType;
            head.Type = "1";
            head.ModeID = true;
            head.Direction = "1";
            BELLATORModel.MasterComponentPropertiesObj.Add(head);
            _pe.App.DBManagerObj.CommitCollection(BELLATORModel.MasterComponentPropertiesObj.GetChanges());
            var property = new BELLATORSiteComponentProperty();
            property.Name = head.Name;
            property.PropertyID = head.PropID;
            property.ComponentID = item.SiteComponentID;
            property.Type = "1";
            property.ModeID = true;
            BELLATORModel.SiteComponentPropertiesObj.Add(property);
            _pe.App.DBManagerObj.CommitCollection(BELLATORModel.SiteComponentPropertiesObj.GetChanges());
            var value = new BELLATORSiteComponentPropertyValue();
            value.SiteComponentPropertyID = property.ID;
            value.ModeID = "1";
            value.Direction = "1";
            value.PropertyValue = "30";
            BELLATORModel.PropertyValuesObj.Add(value);
            _pe.App.DBManagerObj.CommitCollection(BELLATORModel.PropertyValuesObj.GetChanges());
            // Reloads the static model from the database so that screen 100 opens on the committed
            // rows.
            BELLATORModel.Initialize(_pe.App.DBManagerObj);
            Assert.True(_pe.App.LRRUIManagerObj.ShowWindow(100));
            // ShowWindow has stored the screen under its number in _windowStore; the finally block
            // closes it whatever the outcome.
            var window = (Form)_pe.App.LRRUIManagerObj._windowStore[100];
            try
            {
                var grid = (GridGroupingControl)window.GetType().GetField("gridMasterPlantItems", Private).GetValue(window);
                // Clicks column 0 of P-101's master row so the master's properties appear as
                // nested rows, which the next RowOf needs in order to find the Head property.
                PlantItemEntryTests.Click(grid, PlantItemEntryTests.RowOf(grid, e => e.IsRecord() && e.GetData() is BELLATORMasterComponent m && m.ID == item.MasterComponentType), 0);
                int row = PlantItemEntryTests.RowOf(grid, e => e.IsRecord() && e.GetData() is BELLATORMasterProperty p && p.PropID == head.PropID);
                var td = (GridTableDescriptor)grid.TableModel.GetDisplayElementAt(row).ParentTable.TableDescriptor;
                // The Type column's mapping name may be plain or carry a "Type_" suffix. So it is
                // found in the nested table's descriptor and turned into a grid column index.
                int col = td.ColumnToRowColIndex(td.VisibleColumns.Find(c => c.MappingName == "Type" || c.MappingName.StartsWith("Type_")).Name);
                PlantItemEntryTests.Click(grid, row, col);
                PlantItemEntryTests.Click(grid, row, col, true);
                // After the two clicks the current cell must be a combo cell, since its renderer
                // is cast to GridComboBoxCellRenderer to reach the list.
                var list = ((Syncfusion.Windows.Forms.Grid.GridComboBoxCellRenderer)grid.TableControl.CurrentCell.Renderer).ListBoxPart;
                list.SelectedIndex = list.FindStringExact("Vibration spectrum");
                // The protected OnMouseUp is invoked with a left-button release, so the list
                // reacts as to a mouse pick and not only to the index set above.
                typeof(Control).GetMethod("OnMouseUp", Private).Invoke(list, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 2, 2, 0) });
                // Clicking column 1 of the master row moves the current cell off the edited
                // property row before saving.
                PlantItemEntryTests.Click(grid, PlantItemEntryTests.RowOf(grid, e => e.IsRecord() && e.GetData() is BELLATORMasterComponent m && m.ID == item.MasterComponentType), 1);
                // Errors is cleared just before Save, so the Empty assertion counts only what Save
                // reports.
                _pe.Errors.Clear();
                window.Activate();
                // Save runs through the main frame's private toolbar handler with a null sender,
                // just as the button would; the window is activated first.
                _pe.MainFrame.GetType().GetMethod("barSave_Click", Private).Invoke(_pe.MainFrame, new object[] { null, EventArgs.Empty });
                Assert.Empty(_pe.Errors);
                // After the save, no value rows remain for the property, and its row's Type column
                // holds '3'.
                Assert.Equal(0, Sql("SELECT COUNT(*) FROM [SiteComponentPropertyValue] WHERE [SiteComponentPropertyID] = @value", property.ID));
                Assert.Equal(1, Sql("SELECT COUNT(*) FROM [SiteComponentProperties] WHERE [SiteComponentPropID] = @value AND [Type] = '3'", property.ID));
            }
            finally
            {
                window.Close();
                // Cleanup deletes children before parents: qualifier values, grouped rows, values,
                // the site property, the master's grouped rows, then the master property. It
                // finally reloads the model for the other tests on the fixture.
                Sql("DELETE FROM [SiteGroupPropertyQualifierValue] WHERE [GroupPropertyID] IN (SELECT [GroupPropertyID] FROM [SiteComponentGroupedProperties] WHERE [SiteComponentPropID] = @value)", property.ID);
                Sql("DELETE FROM [SiteComponentGroupedProperties] WHERE [SiteComponentPropID] = @value", property.ID);
                Sql("DELETE FROM [SiteComponentPropertyValue] WHERE [SiteComponentPropertyID] = @value", property.ID);
                Sql("DELETE FROM [SiteComponentProperties] WHERE [SiteComponentPropID] = @value", property.ID);
                Sql("DELETE FROM [GroupedProperties] WHERE [MasterPropertyID] = @value", head.PropID);
                Sql("DELETE FROM [MasterProperties] WHERE [PropertyID] = @value", head.PropID);
                BELLATORModel.Initialize(_pe.App.DBManagerObj);
            }
        }

        /// <summary>
        /// 130: the plus of P-101's attribute of a grouped (here data array) type opens it; the screen's
        /// RecordExpanding handler looked for a GroupedProperties nested table that 130 does not have.
        /// </summary>
        [Fact]
        public void AnAttributeOfAGroupedTypeExpandsIn130()
        {
            Assert.True(_pe.App.LRRUIManagerObj.ShowWindow(130));
            var window = (Form)_pe.App.LRRUIManagerObj._windowStore[130];
            try
            {
                var grid = (GridGroupingControl)window.GetType().GetField("gridSiteComponent", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(window);
                // Clicking column 0 of P-101's row opens it so its properties become display rows.
                PlantItemEntryTests.Click(grid, PlantItemEntryTests.RowOf(grid, e => e.IsRecord() && e.GetData() is BELLATORSiteComponent s && s.Name == "P-101"), 0);
                int row = PlantItemEntryTests.RowOf(grid, e => e.IsRecord() && e.GetData() is BELLATORSiteComponentProperty p && p.Name == "Vibration");
                // Clicking column 0 of the Vibration row must leave that record expanded; the
                // display element is cast to Record to read IsExpanded.
                PlantItemEntryTests.Click(grid, row, 0);
                Assert.True(((Record)grid.TableModel.GetDisplayElementAt(row)).IsExpanded);
            }
            finally
            {
                window.Close();
            }
        }

        /// <summary>
        /// 130: P-101's level picked from its drop-down with the mouse; the keys that follow (Tab, then the
        /// Description's text) go to the grid again. The list's closed window had taken them and they reached no cell.
        /// </summary>
        [Fact]
        public void TheKeysGoToTheGridAfterALevelIsPickedIn130()
        {
            Assert.True(_pe.App.LRRUIManagerObj.ShowWindow(130));
            var window = (Form)_pe.App.LRRUIManagerObj._windowStore[130];
            try
            {
                var grid = (GridGroupingControl)window.GetType().GetField("gridSiteComponent", Private).GetValue(window);
                int row = PlantItemEntryTests.RowOf(grid, e => e.IsRecord() && e.GetData() is BELLATORSiteComponent s && s.Name == "P-101");
                // PlantUnit is found by mapping name, plain or with a "PlantUnit_" suffix, in the
                // top-level descriptor, because P-101 is a top-level record on this screen.
                int col = grid.TableDescriptor.ColumnToRowColIndex(grid.TableDescriptor.VisibleColumns.Find(c => c.MappingName == "PlantUnit" || c.MappingName.StartsWith("PlantUnit_")).Name);
                PlantItemEntryTests.Click(grid, row, col);
                PlantItemEntryTests.Click(grid, row, col, true);
                var list = ((Syncfusion.Windows.Forms.Grid.GridComboBoxCellRenderer)grid.TableControl.CurrentCell.Renderer).ListBoxPart;
                list.SelectedIndex = list.FindStringExact("Area 1");
                typeof(Control).GetMethod("OnMouseUp", Private).Invoke(list, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 2, 2, 0) });
                // The only check is that focus is back on the TableControl straight after the
                // mouse pick, since keys sent next go to the focused control.
                Assert.True(grid.TableControl.Focused);
            }
            finally
            {
                window.Close();
            }
        }

        /// <summary>
        /// 130: with P-101 current, the Plantitem column's filter bar drops down and picks P-102, then P-101, then (All).
        /// The stand-in dropped the current record the filter hid, and the screen's ShowingDropDown handler, finding no
        /// current record, looked for a nested table (NullReferenceException) at the second drop-down.
        /// </summary>
        [Fact]
        public void TheFilterBarDropsDownAgainIn130()
        {
            // Adds P-102 with P-101's master type and unit and commits it, so the Name filter has
            // two values to choose between.
            BELLATORSiteComponent first = null;
            foreach (BELLATORSiteComponent s in BELLATORModel.SiteComponentsObj)
                if (s.Name == "P-101") first = s;
            var second = new BELLATORSiteComponent();
            second.Name = "P-102";
            second.MasterComponentType = first.MasterComponentType;
            second.PlantUnit = first.PlantUnit;
            BELLATORModel.SiteComponentsObj.Add(second);
            _pe.App.DBManagerObj.CommitCollection(BELLATORModel.SiteComponentsObj.GetChanges());
            Assert.True(_pe.App.LRRUIManagerObj.ShowWindow(130));
            var window = (Form)_pe.App.LRRUIManagerObj._windowStore[130];
            try
            {
                var grid = (GridGroupingControl)window.GetType().GetField("gridSiteComponent", Private).GetValue(window);
                // Scans every row and keeps the last one whose Name cell is a filter-bar cell;
                // filterRow stays -1 if the grid shows no filter bar.
                int col = grid.TableDescriptor.ColumnToRowColIndex("Name");
                int filterRow = -1;
                for (int row = 1; row <= grid.TableModel.RowCount; row++)
                    if (grid.TableModel[row, col].TableCellIdentity.TableCellType == GridTableCellType.FilterBarCell) filterRow = row;
                // P-101 is made current before any filter is applied.
                PlantItemEntryTests.Click(grid, PlantItemEntryTests.RowOf(grid, e => e.IsRecord() && e.GetData() == first), col);
                // The order matters: P-102 hides the current record, P-101 brings it back, and
                // (All) clears the filter. Each drop-down after the first opens while the previous
                // pick is in force.
                foreach (string pick in new[] { "P-102", "P-101", "(All)" })
                {
                    PlantItemEntryTests.Click(grid, filterRow, col, true);
                    var list = ((Syncfusion.Windows.Forms.Grid.GridComboBoxCellRenderer)grid.TableControl.CurrentCell.Renderer).ListBoxPart;
                    list.SelectedIndex = list.FindStringExact(pick);
                    typeof(Control).GetMethod("OnMouseUp", Private).Invoke(list, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 2, 2, 0) });
                    // Expects one record under a single-name filter and two, P-101 and P-102,
                    // under (All).
                    Assert.Equal(pick == "(All)" ? 2 : 1, grid.Table.Records.Count);
                    // The filter cell's text shows the pick, and it is empty once (All) is chosen.
                    Assert.Equal(pick == "(All)" ? "" : pick, grid.TableControl.CurrentCell.Renderer.ControlText);
                }
            }
            finally
            {
                // Window 130 is closed through GridSelectionTests.CloseUnsaved before the added
                // P-102 row is deleted and the model reloaded.
                GridSelectionTests.CloseUnsaved(_pe, 130);
                Sql("DELETE FROM [SiteComponents] WHERE [SiteComponentID] = @value", second.SiteComponentID);
                BELLATORModel.Initialize(_pe.App.DBManagerObj);
            }
        }

        /// <summary>
        /// 100: Edit > Undo binds the grid anew and Edit > Insert New Rows follows; the stand-in kept the old current
        /// cell active with no current record, so InsertNewRows read a null data source and PEAdvisor ended.
        /// </summary>
        [Fact]
        public void InsertNewRowsAfterUndoIn100()
        {
            Assert.True(_pe.App.LRRUIManagerObj.ShowWindow(100));
            var window = (Form)_pe.App.LRRUIManagerObj._windowStore[100];
            try
            {
                var grid = (GridGroupingControl)window.GetType().GetField("gridMasterPlantItems", Private).GetValue(window);
                // A record is made current before the count is taken and Undo runs.
                PlantItemEntryTests.Click(grid, PlantItemEntryTests.RowOf(grid, e => e.IsRecord()), 1);
                int records = grid.Table.Records.Count;
                ((ILRRUIContainer)window).Undo();
                // InsertNewRows is called with 1 right after Undo; it must return normally and
                // leave the record count as it was before Undo.
                Valnoria.LightRidge.PEAdvisor.GridUtilities.SyncGridUtilities.InsertNewRows(grid, 1);
                Assert.Equal(records, grid.Table.Records.Count);
            }
            finally
            {
                window.Close();
            }
        }

        /// <summary>
        /// 100: "Fan" typed in the add-new row, then Edit > Undo (the grid bound anew) and Save: nothing is added (the
        /// stand-in kept the row's begun record, so Save added a blank master and showed "Masterplantitem Null").
        /// </summary>
        [Fact]
        public void UndoDropsTheTypedAddNewRowIn100()
        {
            Assert.True(_pe.App.LRRUIManagerObj.ShowWindow(100));
            var window = (Form)_pe.App.LRRUIManagerObj._windowStore[100];
            // The static model's master count is taken before the edit so the test can show that
            // Save adds none.
            int masters = BELLATORModel.Model.Count;
            bool box = false;
            // Closes any visible MessageBoxForm and records that one appeared. OpenForms is copied
            // into a list first, because closing a form changes that collection during the loop.
            EventHandler ok = (sender, e) =>
            {
                foreach (Form f in new List<Form>(System.Linq.Enumerable.Cast<Form>(Application.OpenForms)))
                    if (f.Visible && f.GetType().Name == "MessageBoxForm") { box = true; f.Close(); }
            };
            try
            {
                var grid = (GridGroupingControl)window.GetType().GetField("gridMasterPlantItems", Private).GetValue(window);
                // Clicks the ComponentName cell of the add-new row so the typed keys begin a
                // record there.
                PlantItemEntryTests.Click(grid, PlantItemEntryTests.RowOf(grid, e => e.Kind == DisplayElementKind.AddNewRecord), grid.TableDescriptor.ColumnToRowColIndex("ComponentName"));
                // Each character goes through the TableControl's protected OnKeyPress, as typing
                // would.
                foreach (char c in "Fan") typeof(Control).GetMethod("OnKeyPress", Private).Invoke(grid.TableControl, new object[] { new KeyPressEventArgs(c) });
                ((ILRRUIContainer)window).Undo();
                // The handler is attached only after Undo, so it catches only a box raised by
                // Save; finally detaches it.
                Application.Idle += ok;
                ((ILRRUIContainer)window).Save();
                Assert.False(box);
                Assert.Equal(masters, BELLATORModel.Model.Count);
            }
            finally
            {
                Application.Idle -= ok;
                GridSelectionTests.CloseUnsaved(_pe, 100);
            }
        }
    }
}
