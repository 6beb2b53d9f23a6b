// The PEAdvisor (020) historian mapping windows (140, 530), opened from the main window's menus
// as in ModelViewsTests, over its project with the plant item P-101.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Syncfusion.Windows.Forms.Tools;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects;
using Xunit;

namespace Valnoria.Tests
{
    /// <summary>
    /// Every test works against the one shared fixture instance. It commits any rows it needs
    /// before opening a window, so the window can load them, and drives the window through
    /// reflection on its private fields and methods. In finally it deletes what it committed and
    /// reloads BELLATORModel, so the next test starts from the fixture's own project again.
    /// </summary>
    public class HistorianMappingTests : IClassFixture<PEAdvisorWithAPlantItem>
    {
        /// <summary>
        /// Selects instance members that are not public. These are the windows' grid and button
        /// fields, plus the protected OnKeyPress and OnKeyDown of Control, which are invoked to
        /// simulate typing.
        /// </summary>
        private const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;
        /// <summary>
        /// The logged-in program shared by all tests in the class. Its Log and Errors build up
        /// across tests, which is why Open clears both before each window is shown.
        /// </summary>
        private readonly LoggedInPEAdvisor _pe;

        public HistorianMappingTests(PEAdvisorWithAPlantItem model)
        {
            _pe = model.PE;
        }

        /// <summary>
        /// Returns the value of a non-public instance field declared on the target's runtime type.
        /// If the name is wrong, GetField returns null and the GetValue call throws, so a renamed
        /// field fails the test right here.
        /// </summary>
        private static object Field(object target, string name)
        {
            return target.GetType().GetField(name, Private).GetValue(target);
        }

        /// <summary>Opens a window as the menus do.</summary>
        private Form Open(int id)
        {
            // Both are cleared first, so AssertNoFaults sees only what happened from this window's
            // opening onwards.
            _pe.Log.Clear();
            _pe.Errors.Clear();
            // ShowWindow reports success as a bool; false fails the test before the window store
            // is read.
            Assert.True(_pe.App.LRRUIManagerObj.ShowWindow(id));
            // The UI manager keeps each shown window in _windowStore under the same id it was
            // opened with; the cast fails the test if the entry is not a Form.
            return (Form)_pe.App.LRRUIManagerObj._windowStore[id];
        }

        /// <summary>
        /// Nothing was logged as a fault, nor anything by the window itself (its Save logs its
        /// failures at debug level). The binding manager's logs are left out: binding a point
        /// that had no binding yet, the program first removes its bindings, which logs that none
        /// are there.
        /// </summary>
        private void AssertNoFaults(Form view)
        {
            // Each fault becomes one line. Lines from the log come first, then exceptions from
            // Errors.
            var faults = new List<string>();
            // An event counts if it is Warn or above from any logger except the binding manager's,
            // or if it comes at any level from the logger named after the view's full type name.
            // So a debug message from the window's own Save still counts as a fault.
            foreach (log4net.Core.LoggingEvent e in _pe.Log.GetEvents())
                if ((e.Level >= log4net.Core.Level.Warn && !e.LoggerName.EndsWith(".BELLATORBindingManager")) || e.LoggerName == view.GetType().FullName)
                    faults.Add(e.LoggerName + ": " + e.RenderedMessage);
            foreach (Exception e in _pe.Errors) faults.Add(e.ToString());
            // All faults are joined into the failure message, so one failed run shows every one of
            // them.
            Assert.True(faults.Count == 0, string.Join("\n", faults));
        }

        /// <summary>Adds, or deletes, a historian point through the program's DBManager.</summary>
        private void Commit(CustomCollection collection, BaseObject point)
        {
            // The same helper both inserts and deletes, because the caller marks the object for
            // deletion before passing it in. The fresh collection holds only this one object, so
            // the commit touches nothing else.
            collection.Add(point);
            _pe.App.DBManagerObj.CommitCollection(collection);
            // HasError is read from the object after the commit, and its ErrMsg becomes the
            // failure text.
            Assert.False(point.HasError, point.ErrMsg);
        }

        /// <summary>The first node of a tree whose text starts with the text.</summary>
        private static TreeNodeAdv Find(TreeNodeAdvCollection nodes, string text)
        {
            // Depth-first in pre-order: a node is tested before its children, and its whole
            // subtree before the next sibling. Because the match is by prefix, a node whose text
            // merely begins with the searched text can be found before a later exact match.
            foreach (TreeNodeAdv node in nodes)
            {
                TreeNodeAdv found = node.Text.StartsWith(text) ? node : Find(node.Nodes, text);
                if (found != null) return found;
            }
            // Null when no node in the tree matches.
            return null;
        }

        /// <summary>Makes the record of a grid whose column has the text the current one, as a click does.</summary>
        private static object Pick(Form view, string grid, string column, string text)
        {
            // Scans the table's records and compares the column value as text. Convert.ToString
            // turns a null value into an empty string, and the == comparison is ordinal and
            // case-sensitive.
            foreach (Syncfusion.Grouping.Record record in ((GridGroupingControl)Field(view, grid)).Table.Records)
                if (Convert.ToString(record.GetValue(column)) == text)
                {
                    // Making the record current is what the window reacts to. The Map button later
                    // works on whichever records are current in the attribute and point grids.
                    record.SetCurrent();
                    // The bound business object is returned, so callers can compare its ID or find
                    // its row by reference.
                    return record.GetData();
                }
            // Assert.True(false) throws, so the return below it is never reached when no record
            // matches.
            Assert.True(false, text + " is not listed in " + grid);
            return null;
        }

        /// <summary>
        /// 140 and 530 each take the data store's table of changed objects by its name when they open.
        /// </summary>
        [Fact]
        public void TheMappingWindowsGetTheTableOfChangedObjectsByItsName()
        {
            // The same name the windows use, looked up once here so each window's field can be
            // compared to this instance.
            object changed = _pe.App.BELLATORDataStoreObj.GetDataStoreObject("ObjectsChanged");
            Assert.IsType<System.Collections.Hashtable>(changed);
            foreach (int id in new[] { 140, 530 })
            {
                Form view = Open(id);
                // Assert.Same requires the very same Hashtable instance, not an equal copy. The
                // finally block closes the window even when the assertion fails.
                try { Assert.Same(changed, Field(view, "_oForAlerts")); }
                finally { view.Close(); }
            }
        }

        /// <summary>
        /// The user picks P-101 in 140's plant item tree, its attribute Flow and a historian point,
        /// maps them and saves: the mapping is read back from the database.
        /// </summary>
        [Fact]
        public void AnAttributeMappedToAHistorianPointIsSaved()
        {
            // The point is committed before the model is loaded, so it is listed in the window's
            // point grid. Its HistTagUID, read after the commit, is what saved mappings are
            // matched against.
            var point = new BELLATORHistData();
            point.HistTag = "FI-101";
            Commit(new BELLATORHistDatas(), point);
            // Created outside the try block so finally can delete whatever was read into it. If
            // the test fails before PopulateCollection, the collection is empty and no mapping is
            // deleted.
            var saved = new BELLATORHistPropCompPropMappings();
            try
            {
                // Reloads the model from the database so it includes the point committed above.
                Assert.True(BELLATORModel.Initialize(_pe.App.DBManagerObj));
                Form view = Open(140);
                var tree = (TreeViewAdv)Field(view, "treeViewAdv1");
                // Order matters: the plant item is selected first, then the attribute is picked
                // from gridComponentProperties, then the point, and only then is Map clicked.
                tree.SelectedNode = Find(tree.Nodes, "P-101");
                var flow = (BELLATORPlantItemProperty)Pick(view, "gridComponentProperties", "Name", "Flow");
                Pick(view, "gridHistTags", "HistTag", "FI-101");
                ((ToolStripItem)Field(view, "btnMap")).PerformClick();
                // GetMethod without flags finds only a public Save. Invoke passes no arguments.
                view.GetType().GetMethod("Save").Invoke(view, null);
                AssertNoFaults(view);
                // Reads every mapping row from the database. The loop then keeps the last one
                // whose HistPropID is this point's UID.
                _pe.App.DBManagerObj.PopulateCollection(saved);
                BELLATORHistPropCompPropMapping mapping = null;
                foreach (BELLATORHistPropCompPropMapping m in saved)
                    if (m.HistPropID == point.HistTagUID) mapping = m;
                Assert.NotNull(mapping);
                // The mapping must point to Flow's ID and to P-101's SiteComponentID in the
                // freshly loaded model.
                Assert.Equal(flow.ID, mapping.SiteComponentPropID);
                Assert.Equal(BELLATORModel.SiteComponentsObj.GetSiteComponentByName("P-101").SiteComponentID, mapping.ComponentID);
                Assert.Equal("FI-101", mapping.HistTag);
                // The model loaded again, the window refreshed (its Refresh command) lists it for P-101.
                Assert.True(BELLATORModel.Initialize(_pe.App.DBManagerObj));
                // Only Log is cleared here, not Errors, so an exception from anywhere earlier in
                // the test still fails AssertNoFaults.
                _pe.Log.Clear();
                view.GetType().GetMethod("Refresh").Invoke(view, null);
                // The node is selected again after Refresh, so the mapping grid is filled from the
                // reloaded model.
                tree.SelectedNode = Find(tree.Nodes, "P-101");
                AssertNoFaults(view);
                // Assert.Single fails on zero or several records and otherwise returns the one
                // record.
                Syncfusion.Grouping.Record listed = Assert.Single(((GridGroupingControl)Field(view, "gridComponentHistMapping")).Table.Records);
                Assert.Equal(mapping.MappingId, ((BELLATORHistPropCompPropMapping)listed.GetData()).MappingId);
                // Its row shows the attribute's and the point's names, not their ids.
                var mappings = (GridGroupingControl)Field(view, "gridComponentHistMapping");
                int row = PlantItemEntryTests.RowOf(mappings, e => e == listed);
                // Reads the text the cell renderer would display, which is not the same as the
                // bound value. That is what allows the next two asserts to check names rather than
                // IDs.
                Func<int, string> shown = col => mappings.TableControl.GetCellRenderer(row, col).Model.GetActiveText(mappings.TableControl.GetViewStyleInfo(row, col));
                // Column 1 shows the attribute and column 2 shows the point.
                Assert.Equal("Flow", shown(1));
                Assert.Equal("FI-101", shown(2));
            }
            finally
            {
                // Cleanup order: this point's mappings are deleted first, then the point itself,
                // and then the model is reloaded without them. The last Initialize result is not
                // asserted, so a cleanup hiccup does not hide the test's own failure.
                foreach (BELLATORHistPropCompPropMapping m in saved)
                    if (m.HistPropID == point.HistTagUID) m.MarkForDeletion();
                _pe.App.DBManagerObj.CommitCollection(saved);
                point.MarkForDeletion();
                Commit(new BELLATORHistDatas(), point);
                BELLATORModel.Initialize(_pe.App.DBManagerObj);
            }
        }

        /// <summary>
        /// P-101's Flow, with a value for mode 2 too, mapped to a historian point in 140 and saved:
        /// the mode 2 value is stored as derived from the point's history ("11").
        /// </summary>
        [Fact]
        public void AMappingSavedIn140StoresTheMode2ValueAsDerivedFromThePoint()
        {
            var point = new BELLATORHistData();
            point.HistTag = "FI-142";
            Commit(new BELLATORHistDatas(), point);
            // P-101's ID is needed to tell its Flow apart from any other plant item's attribute
            // named Flow.
            string itemID = BELLATORModel.SiteComponentsObj.GetSiteComponentByName("P-101").SiteComponentID;
            BELLATORSiteComponentProperty flow = null;
            // The last match wins. If P-101 had no Flow, flow would stay null and the next
            // assignment would throw.
            foreach (BELLATORSiteComponentProperty p in BELLATORModel.SiteComponentPropertiesObj)
                if (p.Name == "Flow" && p.ComponentID == itemID) flow = p;
            // An extra value row for Flow under mode 2. Its Derivation is what the save in the
            // window is expected to change.
            var mode2 = new BELLATORSiteComponentPropertyValue();
            mode2.SiteComponentPropertyID = flow.ID;
            mode2.ModeID = "2";
            mode2.Direction = "1";
            Commit(new BELLATORSiteComponentPropertyValues(), mode2);
            var saved = new BELLATORHistPropCompPropMappings();
            try
            {
                Assert.True(BELLATORModel.Initialize(_pe.App.DBManagerObj));
                Form view = Open(140);
                // Refresh runs right after opening, before the tree is used.
                view.GetType().GetMethod("Refresh").Invoke(view, null);
                var tree = (TreeViewAdv)Field(view, "treeViewAdv1");
                tree.SelectedNode = Find(tree.Nodes, "P-101");
                Pick(view, "gridComponentProperties", "Name", "Flow");
                Pick(view, "gridHistTags", "HistTag", "FI-142");
                ((ToolStripItem)Field(view, "btnMap")).PerformClick();
                view.GetType().GetMethod("Save").Invoke(view, null);
                AssertNoFaults(view);
                _pe.App.DBManagerObj.PopulateCollection(saved);
                // The value rows are read back from the database, not from the model, so the check
                // sees what Save stored.
                var values = new BELLATORSiteComponentPropertyValues();
                _pe.App.DBManagerObj.PopulateCollection(values);
                string derivation = null;
                foreach (BELLATORSiteComponentPropertyValue v in values)
                    if (v.ID == mode2.ID) derivation = v.Derivation;
                Assert.Equal("11", derivation);
            }
            finally
            {
                foreach (BELLATORHistPropCompPropMapping m in saved)
                    if (m.HistPropID == point.HistTagUID) m.MarkForDeletion();
                _pe.App.DBManagerObj.CommitCollection(saved);
                point.MarkForDeletion();
                Commit(new BELLATORHistDatas(), point);
                (_pe.App.LRRUIManagerObj._windowStore[140] as Form)?.Close();
                mode2.MarkForDeletion();
                Commit(new BELLATORSiteComponentPropertyValues(), mode2);
                BELLATORModel.Initialize(_pe.App.DBManagerObj);
            }
        }

        /// <summary>
        /// The user types a time into the Effective Plant Time cell of P-101's Flow mapping in 140 and presses Tab (a
        /// text that is no date first): Save writes the time, and the window refreshed shows it in the cell.
        /// </summary>
        [Fact]
        public void AnEffectivePlantTimeTypedIn140IsSavedAndShown()
        {
            var point = new BELLATORHistData();
            point.HistTag = "FI-141";
            Commit(new BELLATORHistDatas(), point);
            var saved = new BELLATORHistPropCompPropMappings();
            try
            {
                Assert.True(BELLATORModel.Initialize(_pe.App.DBManagerObj));
                Form view = Open(140);
                view.GetType().GetMethod("Refresh").Invoke(view, null);
                var tree = (TreeViewAdv)Field(view, "treeViewAdv1");
                tree.SelectedNode = Find(tree.Nodes, "P-101");
                Pick(view, "gridComponentProperties", "Name", "Flow");
                Pick(view, "gridHistTags", "HistTag", "FI-141");
                ((ToolStripItem)Field(view, "btnMap")).PerformClick();
                var mappings = (GridGroupingControl)Field(view, "gridComponentHistMapping");
                // The row of the first record element and the grid column of EffectivePlantTime,
                // both in the table control's cell coordinates.
                int row = PlantItemEntryTests.RowOf(mappings, e => e is Syncfusion.Grouping.Record), col = mappings.TableDescriptor.ColumnToRowColIndex("EffectivePlantTime");
                // Text that is not a date is typed first, then a valid time into the same cell.
                // The saved value shows the second text replaced the refused first one.
                TypeAndTab(mappings, row, col, "soon");
                TypeAndTab(mappings, row, col, "03/01/2024 06:00:00");
                view.GetType().GetMethod("Save").Invoke(view, null);
                AssertNoFaults(view);
                _pe.App.DBManagerObj.PopulateCollection(saved);
                BELLATORHistPropCompPropMapping mapping = null;
                foreach (BELLATORHistPropCompPropMapping m in saved)
                    if (m.HistPropID == point.HistTagUID) mapping = m;
                // The expected value reads the typed text as month first, at six o'clock.
                Assert.Equal(new DateTime(2024, 3, 1, 6, 0, 0), mapping.EffectivePlantTime);
                Assert.True(BELLATORModel.Initialize(_pe.App.DBManagerObj));
                view.GetType().GetMethod("Refresh").Invoke(view, null);
                tree.SelectedNode = Find(tree.Nodes, "P-101");
                // The row is looked up again because Refresh and the new selection rebuild the
                // grid.
                row = PlantItemEntryTests.RowOf(mappings, e => e is Syncfusion.Grouping.Record);
                // The cell shows the time with dashes, a different format from the slashes that
                // were typed.
                Assert.Equal("03-01-2024 06:00:00", mappings.TableControl.GetCellRenderer(row, col).Model.GetActiveText(mappings.TableControl.GetViewStyleInfo(row, col)));
            }
            finally
            {
                foreach (BELLATORHistPropCompPropMapping m in saved)
                    if (m.HistPropID == point.HistTagUID) m.MarkForDeletion();
                _pe.App.DBManagerObj.CommitCollection(saved);
                point.MarkForDeletion();
                Commit(new BELLATORHistDatas(), point);
                BELLATORModel.Initialize(_pe.App.DBManagerObj);
            }
        }

        /// <summary>
        /// 150 and 140 move one position over the model's historian points (the main window's children share its
        /// binding context). FI-102 picked in 150 and deleted there (its Delete takes it out of the list), a click on
        /// FI-101 in 140 leaves PEAdvisor running.
        /// </summary>
        [Fact]
        public void APointClickedIn140AfterTheLastPointWasDeletedIn150LeavesThePEAdvisorRunning()
        {
            // Two points are committed, so deleting one in 150 still leaves FI-101 to click in
            // 140.
            var points = new[] { new BELLATORHistData(), new BELLATORHistData() };
            points[0].HistTag = "FI-101";
            points[1].HistTag = "FI-102";
            foreach (var point in points) Commit(new BELLATORHistDatas(), point);
            try
            {
                Assert.True(BELLATORModel.Initialize(_pe.App.DBManagerObj));
                // 150 is opened first. Open(140) then clears the log again, so only what happens
                // after 140 opens is checked.
                Form historianPoints = Open(150);
                Form mapping = Open(140);
                // Pick makes FI-102 current in 150's grid, and the object it returns is removed
                // straight from the model's HistDatas list.
                BELLATORModel.HistDatas.Remove(Pick(historianPoints, "gridHistorianData", "HistTag", "FI-102"));
                Pick(mapping, "gridHistTags", "HistTag", "FI-101");
                // Passing means the click on FI-101 in 140 logged no fault and raised no collected
                // exception.
                AssertNoFaults(mapping);
            }
            finally
            {
                // Both windows are closed before their points are deleted; the cast throws if
                // either is no longer in the store.
                foreach (int id in new[] { 140, 150 }) ((Form)_pe.App.LRRUIManagerObj._windowStore[id]).Close();
                foreach (var point in points) { point.MarkForDeletion(); Commit(new BELLATORHistDatas(), point); }
                BELLATORModel.Initialize(_pe.App.DBManagerObj);
            }
        }

        /// <summary>
        /// A constant that the model gives its value (input source 2, the ones the Constant Historian Mapping page lists)
        /// and no mapping yet: a click in the page's empty mapping grid leaves PEAdvisor running.
        /// </summary>
        [Fact]
        public void AClickInTheEmptyConstantMappingGridLeavesThePEAdvisorRunning()
        {
            // Input source 2 is what puts the constant on the Constant Historian Mapping page. It
            // has no mapping, so that page's grid stays empty.
            var constant = new BELLATORConstant { Name = "K-101", InputSourceID = "2" };
            Commit(new BELLATORConstants(), constant);
            // Shown directly rather than through Open, so Log and Errors are not cleared and no
            // fault check follows. The test fails only if the click throws.
            Assert.True(_pe.App.LRRUIManagerObj.ShowWindow(260));
            var form = (Form)_pe.App.LRRUIManagerObj._windowStore[260];
            try
            {
                // Walks the two levels of tvOptions and selects the node tagged with the page's
                // key. If several nodes match, the last one is selected, and a non-string Tag
                // makes the cast throw.
                foreach (TreeNode group in ((TreeView)form.Controls["tvOptions"]).Nodes)
                    foreach (TreeNode node in group.Nodes)
                        if ((string)node.Tag == "SID_CONST_HIST_MAPPING") ((TreeView)form.Controls["tvOptions"]).SelectedNode = node;
                // The page control is looked up by the same key after its node is selected.
                var page = ((Valnoria.LightRidge.PEAdvisor.UserControls.OptionsUserControl)form.Controls["panel1"].Controls["userControlOptionsMain"]).GetControl("SID_CONST_HIST_MAPPING");
                // Clicks cell (1, 1) of the page's mapping grid while it has no records.
                PlantItemEntryTests.Click((GridGroupingControl)Field(page, "gridConstantsHistMapping"), 1, 1);
            }
            finally
            {
                form.Close();
                constant.MarkForDeletion();
                Commit(new BELLATORConstants(), constant);
            }
        }

        /// <summary>The user clicks a cell of the grid, types the text and presses Tab.</summary>
        private static void TypeAndTab(GridGroupingControl grid, int row, int col, string text)
        {
            // The click makes the cell current, so the keys below go to its editor.
            PlantItemEntryTests.Click(grid, row, col);
            // Each character is delivered through the protected OnKeyPress. Invoking it through
            // reflection still dispatches to the grid table control's override.
            foreach (char c in text) typeof(Control).GetMethod("OnKeyPress", Private).Invoke(grid.TableControl, new object[] { new KeyPressEventArgs(c) });
            // Tab ends the edit, which is the point where the window validates and keeps the typed
            // value.
            typeof(Control).GetMethod("OnKeyDown", Private).Invoke(grid.TableControl, new object[] { new KeyEventArgs(Keys.Tab) });
        }

        /// <summary>
        /// With the project's EnablePET on (the login reads it from ProjectConfigurations, which
        /// project.sql's @EnablePET writes) 140 keeps a second mapping of P-101's Flow: FI-101 and
        /// FI-102 mapped, a time typed into FI-101's Effective Plant Time cell is kept, the same
        /// time typed into FI-102's is refused with the program's box.
        /// </summary>
        [Fact]
        public void WithEnablePETTheSameEffectivePlantTimeOfAnAttributesTwoMappingsIsRefused()
        {
            var points = new[] { new BELLATORHistData { HistTag = "FI-101" }, new BELLATORHistData { HistTag = "FI-102" } };
            foreach (var point in points) Commit(new BELLATORHistDatas(), point);
            // Collects the text of every program message box that appears. The handler copies
            // OpenForms into a list first, because clicking a button closes a form while the loop
            // is running.
            var boxes = new List<string>();
            EventHandler ok = (sender, e) =>
            {
                foreach (Form box in new List<Form>(System.Linq.Enumerable.Cast<Form>(Application.OpenForms)))
                    if (box.Visible && box.GetType().Name == "MessageBoxForm")
                    {
                        // The message text is read from the box's private msgbox_text field.
                        boxes.Add((string)box.GetType().GetField("msgbox_text", Private).GetValue(box));
                        foreach (Control button in box.Controls)
                            if (button.Text == "OK" || button.Text == "No") ((Button)button).PerformClick();
                    }
            };
            // Attached before any typing. A box shown modally runs its own message loop, Idle
            // fires there, and the handler records the box and dismisses it.
            Application.Idle += ok;
            // Set on the program's options object for this test only; finally sets it back to
            // false.
            _pe.App.GetOptions().EnablePET = true;
            Form view = null;
            try
            {
                Assert.True(BELLATORModel.Initialize(_pe.App.DBManagerObj));
                view = Open(140);
                var tree = (TreeViewAdv)Field(view, "treeViewAdv1");
                tree.SelectedNode = Find(tree.Nodes, "P-101");
                Pick(view, "gridComponentProperties", "Name", "Flow");
                // The same attribute is mapped once to each point, which should give two mapping
                // records.
                foreach (var point in points)
                {
                    Pick(view, "gridHistTags", "HistTag", point.HistTag);
                    ((ToolStripItem)Field(view, "btnMap")).PerformClick();
                }
                var mappings = (GridGroupingControl)Field(view, "gridComponentHistMapping");
                Assert.Equal(2, mappings.Table.Records.Count);
                var time = new DateTime(2024, 3, 1, 6, 0, 0);
                foreach (Syncfusion.Grouping.Record record in mappings.Table.Records)
                    TypeAndTab(mappings, PlantItemEntryTests.RowOf(mappings, e => e == record), 3, "03/01/2024 06:00:00");
                // Exactly one box is expected, and it must have this text, so the first record's
                // time was accepted without a box.
                Assert.Equal(new[] { "Cannot have two records with same Plant Effective Time!!" }, boxes);
                // The first record kept the time, and the second did not take it.
                Assert.Equal(time, ((BELLATORHistPropCompPropMapping)mappings.Table.Records[0].GetData()).EffectivePlantTime);
                Assert.NotEqual(time, ((BELLATORHistPropCompPropMapping)mappings.Table.Records[1].GetData()).EffectivePlantTime);
            }
            finally
            {
                // Restored before the window is closed and the handler is removed.
                _pe.App.GetOptions().EnablePET = false;
                if (view != null) view.Close();
                Application.Idle -= ok;
                foreach (var point in points) { point.MarkForDeletion(); Commit(new BELLATORHistDatas(), point); }
                BELLATORModel.Initialize(_pe.App.DBManagerObj);
            }
        }

        /// <summary>
        /// 530 maps the other way, an attribute to a historian point that the program writes (a
        /// point given write access in 520, under the same UID): the user picks P-101, its
        /// attribute Flow and the point, maps them and saves; the mapping is read back from the
        /// database and 530 lists it for P-101.
        /// </summary>
        [Fact]
        public void AnAttributeMappedToAWrittenHistorianPointIsSavedAndListed()
        {
            // The written point is a BELLATORUserHistData that shares the historian point's
            // HistTagUID and tag. Both are committed, and finally deletes them in reverse order.
            var historian = new BELLATORHistData();
            historian.HistTag = "FO-101";
            Commit(new BELLATORHistDatas(), historian);
            var point = new BELLATORUserHistData();
            point.HistTagUID = historian.HistTagUID;
            point.HistTag = historian.HistTag;
            Commit(new BELLATORUserHistDatas(), point);
            // 530's mappings are a different collection type from 140's, read back the same way.
            var saved = new BELLATORCompPropHistPropMappings();
            try
            {
                Assert.True(BELLATORModel.Initialize(_pe.App.DBManagerObj));
                Form view = Open(530);
                var tree = (TreeViewAdv)Field(view, "treeViewAdv1");
                tree.SelectedNode = Find(tree.Nodes, "P-101");
                var flow = (BELLATORPlantItemProperty)Pick(view, "gridComponentProperties", "Name", "Flow");
                Pick(view, "gridHistTags", "HistTag", "FO-101");
                ((ToolStripItem)Field(view, "btnMap")).PerformClick();
                view.GetType().GetMethod("Save").Invoke(view, null);
                AssertNoFaults(view);
                _pe.App.DBManagerObj.PopulateCollection(saved);
                BELLATORCompPropHistPropMapping mapping = null;
                foreach (BELLATORCompPropHistPropMapping m in saved)
                    if (m.HistPropID == point.HistTagUID) mapping = m;
                Assert.NotNull(mapping);
                Assert.Equal(flow.ID, mapping.SiteComponentPropID);
                // Clearing the selection first makes the next assignment a real change of selected
                // node, so the mapping grid is filled again.
                tree.SelectedNode = null;
                tree.SelectedNode = Find(tree.Nodes, "P-101");
                Syncfusion.Grouping.Record listed = Assert.Single(((GridGroupingControl)Field(view, "gridComponentHistMapping")).Table.Records);
                // The listed record must be the saved mapping, matched by MappingId.
                Assert.Equal(mapping.MappingId, ((BELLATORCompPropHistPropMapping)listed.GetData()).MappingId);
            }
            finally
            {
                foreach (BELLATORCompPropHistPropMapping m in saved)
                    if (m.HistPropID == point.HistTagUID) m.MarkForDeletion();
                _pe.App.DBManagerObj.CommitCollection(saved);
                point.MarkForDeletion();
                Commit(new BELLATORUserHistDatas(), point);
                historian.MarkForDeletion();
                Commit(new BELLATORHistDatas(), historian);
                BELLATORModel.Initialize(_pe.App.DBManagerObj);
            }
        }

        /// <summary>
        /// In the historian tag permissions window (230) the user assigns FO-101 to the
        /// administrator without saving, then transfers another user's grant on FO-101 to the
        /// administrator and answers No: the assignment is still there for Save.
        /// </summary>
        [Fact]
        public void AnUnsavedTagPermissionStaysAfterATransferAnsweredNo()
        {
            // The point, a second login and that login's grant on the point are committed before
            // 230 opens, so the transfer has a grant to move.
            var historian = new BELLATORHistData { HistTag = "FO-101" };
            Commit(new BELLATORHistDatas(), historian);
            var other = new BELLATORLogin { UserID = Guid.NewGuid().ToString(), UserName = "operator", PassWord = "pw", LastLogin = DateTime.Now, LoginDateTime = DateTime.Now };
            Commit(new BELLATORLogins(), other);
            var grant = new BELLATORHistTagUserPermission { ID = Guid.NewGuid().ToString(), HistTagID = historian.HistTagUID, HistTag = "FO-101", UserID = other.UserID, UserName = "operator", UserPermission = true };
            Commit(new BELLATORHistTagUserPermissions(), grant);
            // Handles the transfer dialog by choosing operator as the source and admin as the
            // target, then pressing OK. It answers No to the program's message box that follows.
            EventHandler transferAndNo = (sender, e) =>
            {
                foreach (Form box in new List<Form>(System.Linq.Enumerable.Cast<Form>(Application.OpenForms)))
                    if (box.Visible && box is Valnoria.LightRidge.PEAdvisor.TransferPermissionDialog)
                    {
                        foreach (string combo in new[] { "comboFromUser", "comboToUser" })
                            foreach (BELLATORLogin login in ((ComboBox)Field(box, combo)).Items)
                                if (login.UserName == (combo == "comboFromUser" ? "operator" : "admin")) ((ComboBox)Field(box, combo)).SelectedItem = login;
                        ((Button)Field(box, "btnOK")).PerformClick();
                    }
                    else if (box.Visible && box.GetType().Name == "MessageBoxForm")
                        foreach (Control button in box.Controls)
                            if (button.Text == "No") ((Button)button).PerformClick();
            };
            Form view = null;
            try
            {
                view = Open(230);
                var users = (GridGroupingControl)Field(view, "gridUser");
                var tags = (GridGroupingControl)Field(view, "gridHistTag");
                // The private toolbar handlers are invoked directly with a null sender, in the
                // order a user would click them.
                view.GetType().GetMethod("barBeginAssignment_Click", Private).Invoke(view, new object[] { null, EventArgs.Empty });
                // Selects admin's whole row in the user grid and FO-101's whole row in the point
                // grid before assigning.
                users.TableModel.Selections.SelectRange(Syncfusion.Windows.Forms.Grid.GridRangeInfo.Row(PlantItemEntryTests.RowOf(users, r => r.GetData() is BELLATORLogin l && l.UserName == "admin")), true);
                tags.TableModel.Selections.SelectRange(Syncfusion.Windows.Forms.Grid.GridRangeInfo.Row(PlantItemEntryTests.RowOf(tags, r => r.GetData() is BELLATORHistData h && h.HistTag == "FO-101")), true);
                view.GetType().GetMethod("barAssignUsers_Click", Private).Invoke(view, new object[] { null, EventArgs.Empty });
                var permissions = (BELLATORHistTagUserPermissions)Field(view, "_bellatorHistTagUserPermissions");
                // After the assignment there is exactly one unsaved change in the window's
                // permission collection.
                Assert.Equal(1, permissions.GetChanges().Count);
                // The handler is attached only around the transfer, so no other box is answered
                // for the test.
                Application.Idle += transferAndNo;
                view.GetType().GetMethod("barTransfer_Click", Private).Invoke(view, new object[] { null, EventArgs.Empty });
                Application.Idle -= transferAndNo;
                // Still exactly one change: answering No must neither drop the unsaved assignment
                // nor add another change.
                Assert.Equal(1, permissions.GetChanges().Count);
                AssertNoFaults(view);
            }
            finally
            {
                Application.Idle -= transferAndNo;
                if (view != null) view.Close();
                // All three rows are marked first, then committed in this order: grant, login,
                // point.
                foreach (BaseObject row in new BaseObject[] { grant, other, historian }) row.MarkForDeletion();
                Commit(new BELLATORHistTagUserPermissions(), grant);
                Commit(new BELLATORLogins(), other);
                Commit(new BELLATORHistDatas(), historian);
            }
        }

        /// <summary>Answers Yes in the message box that the program shows.</summary>
        private static void AnswerYes(object sender, EventArgs e)
        {
            // The open forms are copied into a list before clicking, since Yes closes a box while
            // the loop is running.
            foreach (Form box in new List<Form>(System.Linq.Enumerable.Cast<Form>(Application.OpenForms)))
                if (box.Visible && box.GetType().Name == "MessageBoxForm")
                    foreach (Control button in box.Controls)
                        if (button.Text == "Yes") ((Button)button).PerformClick();
        }

        /// <summary>
        /// In 530 FO-101, mapped to Flow and saved, is mapped to P-101's Speed without PET; the
        /// user answers Yes and saves: the one mapping of FO-101 now feeds Speed's value.
        /// </summary>
        [Fact]
        public void A530PointMappedAgainToAnotherAttributeMovesItsMapping()
        {
            var historian = new BELLATORHistData { HistTag = "FO-101" };
            Commit(new BELLATORHistDatas(), historian);
            var point = new BELLATORUserHistData { HistTagUID = historian.HistTagUID, HistTag = historian.HistTag };
            Commit(new BELLATORUserHistDatas(), point);
            // An extra Speed attribute on P-101 with a mode 1 value, so the point can be moved
            // from Flow to Speed. Speed's value is what the moved mapping must refer to.
            var speed = new BELLATORSiteComponentProperty { Name = "Speed", PropertyID = Guid.NewGuid().ToString(), Type = "1", ModeID = true, ComponentID = BELLATORModel.SiteComponentsObj.GetSiteComponentByName("P-101").SiteComponentID };
            Commit(new BELLATORSiteComponentProperties(), speed);
            var speedValue = new BELLATORSiteComponentPropertyValue { SiteComponentPropertyID = speed.ID, ModeID = "1" };
            Commit(new BELLATORSiteComponentPropertyValues(), speedValue);
            // Held in a variable so the same delegate can be attached here and removed in finally.
            EventHandler yes = AnswerYes;
            var saved = new BELLATORCompPropHistPropMappings();
            Form view = null;
            try
            {
                Assert.True(BELLATORModel.Initialize(_pe.App.DBManagerObj));
                view = Open(530);
                var tree = (TreeViewAdv)Field(view, "treeViewAdv1");
                tree.SelectedNode = Find(tree.Nodes, "P-101");
                Pick(view, "gridComponentProperties", "Name", "Flow");
                Pick(view, "gridHistTags", "HistTag", "FO-101");
                ((ToolStripItem)Field(view, "btnMap")).PerformClick();
                // The first save stores the Flow mapping before the point is mapped again.
                view.GetType().GetMethod("Save").Invoke(view, null);
                Pick(view, "gridComponentProperties", "Name", "Speed");
                Pick(view, "gridHistTags", "HistTag", "FO-101");
                // Attached just before the second Map, whose confirmation box is answered Yes.
                Application.Idle += yes;
                ((ToolStripItem)Field(view, "btnMap")).PerformClick();
                view.GetType().GetMethod("Save").Invoke(view, null);
                AssertNoFaults(view);
                _pe.App.DBManagerObj.PopulateCollection(saved);
                var mappings = new List<BELLATORCompPropHistPropMapping>();
                foreach (BELLATORCompPropHistPropMapping m in saved)
                    if (m.HistPropID == point.HistTagUID) mappings.Add(m);
                // Only one mapping of the point remains, and it refers to Speed, not Flow.
                Assert.Equal(speed.ID, Assert.Single(mappings).SiteComponentPropID);
                // The moved mapping also carries the ID of Speed's value row.
                Assert.Equal(speedValue.ID, mappings[0].SiteComponentPropValID);
            }
            finally
            {
                if (view != null) view.Close();
                Application.Idle -= yes;
                foreach (BELLATORCompPropHistPropMapping m in saved)
                    if (m.HistPropID == point.HistTagUID) m.MarkForDeletion();
                _pe.App.DBManagerObj.CommitCollection(saved);
                // Marked together, then committed one at a time: the point first and Speed's
                // property row last.
                foreach (BaseObject row in new BaseObject[] { point, historian, speedValue, speed }) row.MarkForDeletion();
                Commit(new BELLATORUserHistDatas(), point);
                Commit(new BELLATORHistDatas(), historian);
                Commit(new BELLATORSiteComponentPropertyValues(), speedValue);
                Commit(new BELLATORSiteComponentProperties(), speed);
                BELLATORModel.Initialize(_pe.App.DBManagerObj);
            }
        }

        /// <summary>
        /// In 530 the user clicks an attribute that has a mapping (its mapping row and point are
        /// highlighted), then deletes the mapping row with the Delete key, answers Yes and saves:
        /// PEAdvisor keeps running and the mapping is gone from the database.
        /// </summary>
        [Fact]
        public void A530MappingClickedThroughItsAttributeAndDeletedWithTheDeleteKeyIsGone()
        {
            var historian = new BELLATORHistData { HistTag = "FO-101" };
            Commit(new BELLATORHistDatas(), historian);
            var point = new BELLATORUserHistData { HistTagUID = historian.HistTagUID, HistTag = historian.HistTag };
            Commit(new BELLATORUserHistDatas(), point);
            EventHandler yes = AnswerYes;
            var saved = new BELLATORCompPropHistPropMappings();
            Form view = null;
            try
            {
                Assert.True(BELLATORModel.Initialize(_pe.App.DBManagerObj));
                view = Open(530);
                var tree = (TreeViewAdv)Field(view, "treeViewAdv1");
                tree.SelectedNode = Find(tree.Nodes, "P-101");
                // Kept as the returned object, so the row below can be found by reference.
                var flow = Pick(view, "gridComponentProperties", "Name", "Flow");
                Pick(view, "gridHistTags", "HistTag", "FO-101");
                ((ToolStripItem)Field(view, "btnMap")).PerformClick();
                view.GetType().GetMethod("Save").Invoke(view, null);
                var properties = (GridGroupingControl)Field(view, "gridComponentProperties");
                // Clicking Flow's row highlights its mapping row and its point, as the summary
                // describes.
                PlantItemEntryTests.Click(properties, PlantItemEntryTests.RowOf(properties, e => e.GetData() == flow), 1);
                var mappings = (GridGroupingControl)Field(view, "gridComponentHistMapping");
                // Column 0 of the first mapping record is clicked, so that record is the one the
                // Delete key acts on.
                PlantItemEntryTests.Click(mappings, PlantItemEntryTests.RowOf(mappings, e => e is Syncfusion.Grouping.Record), 0);
                Application.Idle += yes;
                // A window message carrying the Delete key is built for the table control's handle
                // and offered to PreProcessMessage. Then OnKeyDown delivers the same key, covering
                // both ways the key can reach the grid.
                Message key = Message.Create(mappings.TableControl.Handle, 0x100, (IntPtr)Keys.Delete, IntPtr.Zero);
                mappings.TableControl.PreProcessMessage(ref key);
                typeof(Control).GetMethod("OnKeyDown", Private).Invoke(mappings.TableControl, new object[] { new KeyEventArgs(Keys.Delete) });
                // The record is gone right after Yes, before Save runs.
                Assert.Empty(mappings.Table.Records);
                view.GetType().GetMethod("Save").Invoke(view, null);
                AssertNoFaults(view);
                _pe.App.DBManagerObj.PopulateCollection(saved);
                // None of the mapping rows in the database still refers to the point.
                foreach (BELLATORCompPropHistPropMapping m in saved) Assert.NotEqual(point.HistTagUID, m.HistPropID);
            }
            finally
            {
                if (view != null) view.Close();
                Application.Idle -= yes;
                foreach (BELLATORCompPropHistPropMapping m in saved)
                    if (m.HistPropID == point.HistTagUID) m.MarkForDeletion();
                _pe.App.DBManagerObj.CommitCollection(saved);
                point.MarkForDeletion();
                Commit(new BELLATORUserHistDatas(), point);
                historian.MarkForDeletion();
                Commit(new BELLATORHistDatas(), historian);
                BELLATORModel.Initialize(_pe.App.DBManagerObj);
            }
        }

        /// <summary>
        /// With Effective Plant Time the bindings use, of each group value's mappings, only the one
        /// in force at the data window's start (the latest not after it), also where another value
        /// of the same group property sorts between them; a mapping deleted is no longer used.
        /// </summary>
        [Fact]
        public void WithEnablePETEachGroupValueBindsOnlyItsMappingInForceAndADeletedMappingNone()
        {
            // This test uses no database or window: it builds mappings in memory and checks
            // GetMappingsWithPET.
            var start = new DateTime(2024, 5, 1, 10, 0, 0);
            var maps = new BELLATORHistPropCompPropMappings();
            // Each array holds a group value ID, an attribute ID, a point ID and an hour of
            // start's day.
            foreach (string[] m in new[] {
                new[] { "pet-b", "", "tag-b-old", "8" }, new[] { "pet-a", "", "tag-a", "8" },
                new[] { "pet-b", "", "tag-b-new", "9" }, new[] { "", "pet-flow", "tag-flow", "8" } })
            {
                var map = new BELLATORHistPropCompPropMapping();
                // A row with a group value ID becomes a group mapping; a row without one becomes a
                // mapping of an attribute.
                if (m[0] != "") { map.GroupPropertyID = "pet-group"; map.GroupPropertyValID = m[0]; }
                else map.SiteComponentPropID = m[1];
                map.HistPropID = m[2];
                // For example, "8" gives 08:00 on start's day, two hours before the 10:00 start.
                map.EffectivePlantTime = start.Date.AddHours(int.Parse(m[3]));
                maps.Add(map);
            }
            // Removes the fourth mapping, Flow's, which checks that a removed mapping is not used.
            maps.Remove(maps[3]);

            var bound = new List<string>();
            // Traced: pet-b has 08:00 and 09:00, both not after 10:00, so the later one,
            // tag-b-new, is kept. pet-a has only 08:00, giving tag-a, even though it sits between
            // pet-b's two mappings in the list.
            foreach (BELLATORHistPropCompPropMapping m in maps.GetMappingsWithPET(start)) bound.Add(m.HistPropID);
            // Sorted, so the assert does not depend on the order the method returns.
            bound.Sort();
            Assert.Equal(new[] { "tag-a", "tag-b-new" }, bound);
        }

        /// <summary>
        /// An attribute mapped twice at different Effective Plant Times (530 in a PET project), with
        /// the later mapping deleted: the first one stays the attribute's mapping, found by the
        /// attribute and by its group value.
        /// </summary>
        [Fact]
        public void DeletingTheSecondMappingOfAnAttributeKeepsTheFirstFound()
        {
            var mappings = new BELLATORCompPropHistPropMappings();
            // The first mapping has no Effective Plant Time set, while the second has one, as two
            // mappings from a PET project would.
            var first = new BELLATORCompPropHistPropMapping();
            first.SiteComponentPropID = "flow";
            first.GroupPropertyValID = "flow-measurement";
            first.HistPropID = "tag-1";
            var second = new BELLATORCompPropHistPropMapping();
            second.SiteComponentPropID = "flow";
            second.GroupPropertyValID = "flow-measurement";
            second.HistPropID = "tag-2";
            second.EffectivePlantTime = new DateTime(2008, 5, 6);
            mappings.Add(first);
            mappings.Add(second);
            // After the later mapping is removed, all three lookups must lead back to the first
            // mapping.
            mappings.Remove(second);
            Assert.Same(first, mappings.GetHistMapObjFromValID("flow"));
            // The lookup by attribute ID returns the point UID of the first mapping.
            Assert.Equal("tag-1", mappings.GetHistTagUIDFromSiteComponentPropertyID("flow"));
            Assert.Same(first, mappings.GetCompHistMapObjFromGrpValID("flow-measurement"));
        }
    }
}
