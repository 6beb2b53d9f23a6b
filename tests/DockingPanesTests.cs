// The main window's docking panes (overrides, modes) as its tool bar's handlers open them, over
// the project with the plant item P-101 (PEAdvisorWithAPlantItem).
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.PEAdvisor;
using Xunit;

namespace Valnoria.Tests
{
    /// <summary>
    /// The logged-in program is shared with other test classes, so each test restores in a finally
    /// block the model entries, database rows and windows it changes.
    /// </summary>
    public class DockingPanesTests : IClassFixture<PEAdvisorWithAPlantItem>
    {
        /// <summary>
        /// Tool bar handlers and window fields are private instance members, reached by reflection
        /// with these flags.
        /// </summary>
        private const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;
        private readonly LoggedInPEAdvisor _pe;

        public DockingPanesTests(PEAdvisorWithAPlantItem model)
        {
            _pe = model.PE;
        }

        private static T Field<T>(object target, string name)
        {
            // Looks the field up on the runtime type. An unknown name makes GetField return null,
            // and the call then throws.
            return (T)target.GetType().GetField(name, Private).GetValue(target);
        }

        /// <summary>Clicks a tool bar item of the main window through its handler.</summary>
        private void Click(string handler)
        {
            // The log and the error list are cleared first, so AssertNoFaults sees only what this
            // click caused.
            _pe.Log.Clear();
            _pe.Errors.Clear();
            // Called on the main window with a null sender and empty event args. An exception
            // thrown by the handler arrives wrapped in TargetInvocationException.
            typeof(PEMainWindow).GetMethod(handler, Private).Invoke(_pe.MainFrame, new object[] { null, EventArgs.Empty });
        }

        private void AssertNoFaults()
        {
            // Collects every logged event at Warn or above and every captured exception, and fails
            // with all of them in one message.
            var faults = new List<string>();
            foreach (log4net.Core.LoggingEvent e in _pe.Log.GetEvents())
                if (e.Level >= log4net.Core.Level.Warn) faults.Add(e.LoggerName + ": " + e.RenderedMessage);
            foreach (Exception e in _pe.Errors) faults.Add(e.ToString());
            Assert.True(faults.Count == 0, string.Join("\n", faults));
        }

        private object Stored(string sql, string id)
        {
            // Reads over a new SqlClient connection built from the program's connection string, so
            // it sees what was committed, not the model's objects. ExecuteScalar gives null when
            // no row matches.
            using (var connection = new System.Data.SqlClient.SqlConnection(_pe.App.DBManagerObj.DataAdapterObj.GetConnectionString()))
            {
                connection.Open();
                var read = new System.Data.SqlClient.SqlCommand(sql, connection);
                read.Parameters.AddWithValue("@id", id);
                return read.ExecuteScalar();
            }
        }

        /// <summary>
        /// An override of P-101's Flow, entered as the grids enter one, shows in the overrides
        /// window, is saved as the program saves the model's overrides, and read back from the
        /// database it is applied to the attribute's value.
        /// </summary>
        [Fact]
        public void AnOverrideOfTheFlowIsListedSavedAndApplied()
        {
            BELLATORSiteComponentProperty flow = null;
            // Keeps the last property named Flow in the model.
            foreach (BELLATORSiteComponentProperty p in BELLATORModel.SiteComponentPropertiesObj)
                if (p.Name == "Flow") flow = p;
            var entered = new BELLATOROverride();
            entered.ModeID = "1";
            entered.SiteComponentPropertyID = flow.ID;
            entered.SiteComponentID = flow.ComponentID;
            entered.PreOverrideValue = "12.5";
            entered.PostOverrideValue = "20";
            entered.DataConfidenceLevelID = "3";
            entered.UOM = flow.GetValueObjectForPropertyMode("1").GetUOMID(); // the grid's UOM
            // Added to the child model's overrides without being saved, as an edit in the grid
            // leaves it.
            BELLATORModel.ChildModel.Overrides.Add(entered);
            try
            {
                Click("barItemOverrides_Click");
                var list = Field<ListView>(_pe.App.OverridesWindow, "lvOverrides");
                ListViewItem row = null;
                foreach (ListViewItem item in list.Items)
                    if ((string)item.Tag == entered.ID) row = item;
                // Sub-item 0 is skipped; sub-items 1 to 4 hold the plant item, the attribute, the
                // value before and the value after.
                Assert.Equal(new[] { "P-101", "Flow", "12.5", "20" }, new[] { row.SubItems[1].Text, row.SubItems[2].Text, row.SubItems[3].Text, row.SubItems[4].Text });
                // GetChanges hands CommitCollection only the unsaved override, which is then
                // stored.
                _pe.App.DBManagerObj.CommitCollection(BELLATORModel.ChildModel.Overrides.GetChanges());
                Assert.Equal("20", Stored("SELECT [PostOverrideValue] FROM [ValueOverrides] WHERE [ID] = @id", entered.ID));
                AssertNoFaults();
                // Reloads the model from the database, so the override applied next is the stored
                // one, not the object added above.
                Assert.True(BELLATORModel.Initialize(_pe.App.DBManagerObj));
                _pe.App.ApplyOverrides();
                // Flow is looked up again because Initialize built new property objects.
                foreach (BELLATORSiteComponentProperty p in BELLATORModel.SiteComponentPropertiesObj)
                    if (p.Name == "Flow") flow = p;
                BELLATORSiteComponentPropertyValue value = flow.GetValueObjectForPropertyMode("1");
                Assert.Equal("20", value.PropertyValue);
                Assert.True(value.IsOverrided);
            }
            finally
            {
                // Cleanup deletes the override through the same commit path: it is marked for
                // deletion, committed alone, and the model is reloaded without it.
                _pe.App.LRRUIManagerObj.HideOverridesWindow();
                entered.MarkForDeletion();
                var saved = new BELLATOROverrides();
                saved.Add(entered);
                _pe.App.DBManagerObj.CommitCollection(saved);
                BELLATORModel.Initialize(_pe.App.DBManagerObj);
            }
        }

        /// <summary>
        /// The modes pane, opened by the tool bar's Modes, makes the project's mode the reference
        /// mode; Apply saves it for a role allowed to update the "Modes" screen.
        /// </summary>
        [Fact]
        public void TheModesPaneMakesTheModeTheReference()
        {
            BELLATORMode mode = null;
            // The mode with ID 1 is the one changed; its type is kept so it can be restored.
            foreach (BELLATORMode m in BELLATORModel.ProjectModes)
                if (m.ModeId == "1") mode = m;
            string type = mode.ModeTypeID;
            // The Modes screen and a permission on it for the current role are added only in
            // memory, so Apply is allowed for this role.
            var screen = new LRRUIEntity();
            screen.UIEntitiesID = "dock-modes";
            screen.ItemName = "Modes";
            var access = new BELLATORAccessControlUIEntity();
            access.ID = "dock-modes";
            access.RoleID = BELLATORModel.CurrentRoleID;
            access.UIEntitiesID = screen.UIEntitiesID;
            access.AccessPermissions = "AU";
            BELLATORModel.UIEntities.Add(screen);
            BELLATORModel.AccessControlUIEntities.Add(access);
            try
            {
                Click("barItemModes_Click");
                var pane = Field<Form>(_pe.App.LRRUIManagerObj, "_modesDialog");
                var grid = Field<GridGroupingControl>(pane, "gridGlobalModes");
                int row = -1;
                // Rows run from 0 to RowCount inclusive. The row kept is the one whose record
                // wraps this mode object.
                for (int r = 0; r <= grid.TableModel.RowCount; r++)
                    if (grid.TableModel.GetDisplayElementAt(r) is Syncfusion.Grouping.Record rec && rec.GetData() == mode) row = r;
                // Moves the current cell to the mode's type column, where the user's choice is
                // made.
                grid.TableControl.CurrentCell.MoveTo(row, grid.TableDescriptor.ColumnToRowColIndex("ModeTypeID_Name"));
                mode.ModeTypeID = "2"; // the drop-down's choice "Reference", kept in the record
                // Apply commits the modes; the stored Type is then read straight from the Mode
                // table.
                Field<Button>(pane, "btnApply").PerformClick();
                AssertNoFaults();
                Assert.Equal("2", Stored("SELECT [Type] FROM [Mode] WHERE [ModeId] = @id", "1"));
            }
            finally
            {
                // Restores the earlier type and commits all project modes, so the database is back
                // to its earlier value.
                mode.ModeTypeID = type;
                _pe.App.DBManagerObj.CommitCollection(BELLATORModel.ProjectModes);
                BELLATORModel.UIEntities.Remove(screen);
                BELLATORModel.AccessControlUIEntities.Remove(access);
                _pe.App.LRRUIManagerObj.HideModesDialog();
            }
        }

        /// <summary>The item of a menu whose text, without its mnemonic marker, is the one given.</summary>
        private static ToolStripMenuItem Item(ToolStripItemCollection items, string text)
        {
            foreach (ToolStripItem item in items)
                if (item is ToolStripMenuItem menuItem && (item.Text ?? "").Replace("&", "") == text) return menuItem;
            var texts = new List<string>();
            foreach (ToolStripItem item in items) texts.Add(item.Text);
            // With no match, the test fails with every item text in the menu, so the return below
            // is never reached.
            Assert.True(false, text + " is not in the menu: " + string.Join("|", texts));
            return null;
        }

        /// <summary>
        /// Window > Window List lists the open windows; the one chosen becomes the active window
        /// and its tab the selected one.
        /// </summary>
        [Fact]
        public void TheWindowListSwitchesToTheChosenWindow()
        {
            // Opens the two windows through the UI manager, which keeps each form in _windowStore
            // under its ID.
            Assert.True(_pe.App.LRRUIManagerObj.ShowWindow(300));
            Assert.True(_pe.App.LRRUIManagerObj.ShowWindow(400));
            var grouped = (Form)_pe.App.LRRUIManagerObj._windowStore[300];
            var arrays = (Form)_pe.App.LRRUIManagerObj._windowStore[400];
            try
            {
                ToolStripMenuItem window = Item(_pe.MainFrame.MainMenuStrip.Items, "Window");
                // Each drop-down is shown before its items are read, as the user opens it.
                window.ShowDropDown();
                ToolStripMenuItem list = Item(window.DropDownItems, "Window List");
                list.ShowDropDown();
                // Only the two windows opened here are listed.
                Assert.Equal(2, list.DropDownItems.Count);
                // Looks up the other window only to check that it is listed; Item fails if it is
                // not.
                Item(list.DropDownItems, arrays.Text);
                Item(list.DropDownItems, grouped.Text).PerformClick();
                window.HideDropDown();
                // The chosen form becomes the active MDI child, and its tab becomes the selected
                // one.
                Assert.Same(grouped, _pe.MainFrame.ActiveMdiChild);
                Assert.Equal(grouped.Text, _pe.MainFrame.TabbedMDIChildList.SelectedTab.Text);
            }
            finally
            {
                // Both forms are closed, so they leave the window list before other tests run.
                arrays.Close();
                grouped.Close();
            }
        }
    }
}
