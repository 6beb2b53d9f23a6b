// The PEAdvisor (020) saved views of P-101's values, saved through their screens' own handlers and
// reopened from the organize-views list: a unified view (410) and a composite view (280) holding a
// saved search and a unified view, over the project of PEAdvisorWithAPlantItem.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms.Tools.XPMenus;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.PEAdvisor;
using Valnoria.LightRidge.PEAdvisor.IOScreen;
using Valnoria.LightRidge.PEAdvisor.ScreenManagement;
using Xunit;

namespace Valnoria.Tests
{
    public class SavedViewsTests : IClassFixture<PEAdvisorWithAPlantItem>
    {
        private const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;
        private readonly LoggedInPEAdvisor _pe;

        public SavedViewsTests(PEAdvisorWithAPlantItem model)
        {
            _pe = model.PE;
        }

        private static object Field(object target, string name)
        {
            return target.GetType().GetField(name, Private).GetValue(target);
        }

        private void AssertNoFaults()
        {
            var faults = new List<string>();
            foreach (log4net.Core.LoggingEvent e in _pe.Log.GetEvents())
                if (e.Level >= log4net.Core.Level.Warn) faults.Add(e.LoggerName + ": " + e.RenderedMessage);
            foreach (Exception e in _pe.Errors) faults.Add(e.ToString());
            Assert.True(faults.Count == 0, string.Join("\n", faults));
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

        /// <summary>The texts of the cells of the grids in a control.</summary>
        private static List<string> CellTexts(Control control)
        {
            var texts = new List<string>();
            foreach (Control child in control.Controls)
            {
                var grid = child as GridControl;
                if (grid != null)
                    for (int row = 0; row <= grid.RowCount; row++)
                        for (int col = 0; col <= grid.ColCount; col++)
                            texts.Add(grid[row, col].Text);
                texts.AddRange(CellTexts(child));
            }
            return texts;
        }

        /// <summary>
        /// Runs the user's part in the dialog that <paramref name="show"/> opens (modal): what
        /// <paramref name="answer"/> does to it once it is up; message boxes on the way are closed.
        /// </summary>
        private static void InDialog<T>(Action show, Action<T> answer) where T : Form
        {
            EventHandler idle = (sender, e) =>
            {
                var open = new Form[Application.OpenForms.Count];
                ((System.Collections.ICollection)Application.OpenForms).CopyTo(open, 0);
                foreach (Form form in open)
                    if (form.Visible && form is T) answer((T)form);
                    else if (form.Visible && form.GetType().Name == "MessageBoxForm") form.Close();
            };
            Application.Idle += idle;
            try { show(); }
            finally { Application.Idle -= idle; }
        }

        /// <summary>
        /// The input/output view's search of P-101's Flow (as ModelViewsTests runs it), saved at
        /// the root of the saved views.
        /// </summary>
        private BELLATORSearchCriteria SaveASearch(string name)
        {
            _pe.Log.Clear();
            _pe.Errors.Clear();
            Assert.True(_pe.App.LRRUIManagerObj.ShowWindow(200));
            var view = (InputOutputViews)_pe.App.LRRUIManagerObj._windowStore[200];
            ((TreeView)Field(view, "trvLevels")).Nodes[0].Nodes[0].Checked = true;
            ((Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl)Field(view, "gridPlantItems")).Table.Records[0].SetValue("IsSelected", true);
            foreach (BELLATORMasterProperty attribute in (BELLATORMasterProperties)Field(view, "_bellatorMasterProperties"))
                attribute.IsSelected = true;
            ((Button)Field(view, "btnExec")).PerformClick();
            var root = new BELLATORSearchGroupLevel();
            root.LevelID = "0";
            view.SaveQuery(name, "", root, false);
            AssertNoFaults();
            foreach (BELLATORSearchCriteria saved in BELLATORModel.ChildModel.SearchCriterias)
                if (saved.Name == name) return saved;
            throw new Xunit.Sdk.XunitException(name + " is not saved");
        }

        /// <summary>
        /// In the saved view form (410) the user ticks P-101 and its Flow, runs the view and saves
        /// it as a unified view (its Save View button and dialog: a name at the root folder).
        /// </summary>
        private BELLATORUnifiedViewSearchCrtiteria SaveAUnifiedView(string name)
        {
            _pe.Log.Clear();
            _pe.Errors.Clear();
            Assert.True(_pe.App.LRRUIManagerObj.ShowWindow(410));
            var view = (Form)_pe.App.LRRUIManagerObj._windowStore[410];
            var tree = (TreeView)Field(view, "trvMasterProps");
            Find(tree.Nodes, "P-101").Checked = true;
            Find(tree.Nodes, "Flow").Checked = true;
            view.GetType().GetMethod("btnExec_Click", Private).Invoke(view, new object[] { view, EventArgs.Empty });
            InDialog<SaveQueryForm>(() => view.GetType().GetMethod("btnSaveView_Click", Private).Invoke(view, new object[] { view, EventArgs.Empty }),
                dialog => SaveAs(dialog, name));
            AssertNoFaults();
            foreach (BELLATORUnifiedViewSearchCrtiteria unified in BELLATORModel.ChildModel.UnifiedViewSearchCrtiterias)
                if (unified.Name == name) return unified;
            throw new Xunit.Sdk.XunitException(name + " is not saved");
        }

        /// <summary>In the list of saved views that 280's open commands show, the user picks one.</summary>
        private static void Pick(ScreenListView list, string name)
        {
            list.trvSearchLevels.SelectedNode = Find(list.trvSearchLevels.Nodes, name);
            ((Button)Field(list, "btnAddQuery")).PerformClick();
        }

        /// <summary>In the save dialog the user names the view and picks the root folder.</summary>
        private static void SaveAs(SaveQueryForm dialog, string name)
        {
            ((TextBox)Field(dialog, "txtQuery")).Text = name;
            var folders = (TreeView)Field(dialog, "trvGroups");
            folders.SelectedNode = folders.Nodes[0];
            ((Button)Field(dialog, "btnOK")).PerformClick();
        }

        /// <summary>
        /// A saved view ticked in the organize-views list (as the main window's menu opens it) gets
        /// its entry in the views menu; the user clicks it.
        /// </summary>
        private void ReopenFromTheOrganizeViewsList(string name)
        {
            var menu = (ParentBarItem)Field(_pe.MainFrame, "parentBarItem18");
            var organize = new ScreenListView(menu, (MainFrameBarManager)Field(_pe.MainFrame, "mainFrameBarManager1"));
            Find(organize.trvSearchLevels.Nodes, name).Checked = true;
            Assert.True(organize.PopulateBarItems());
            BarItem entry = null;
            foreach (BarItem folder in menu.Items)
                if (folder is ParentBarItem)
                    foreach (BarItem item in ((ParentBarItem)folder).Items)
                        if (item.Text == name) entry = item;
            entry.PerformClick();
            AssertNoFaults();
        }

        /// <summary>The windows still open are closed as the user closes them.</summary>
        private void Close(params object[] windows)
        {
            _pe.Log.Clear();
            _pe.Errors.Clear();
            foreach (object key in windows)
                if (key != null && _pe.App.LRRUIManagerObj._windowStore.ContainsKey(key))
                    ((Form)_pe.App.LRRUIManagerObj._windowStore[key]).Close();
        }

        /// <summary>
        /// A saved view's rows go again: its own (in <paramref name="table"/>), its search items,
        /// grid settings and place in the saved views' folders.
        /// </summary>
        private void Delete(string table, string id, string settings)
        {
            var deletes = new List<string> { "DELETE FROM [SearchCriteriaUserSpecificUIUOMs] WHERE [PropertyID] IN"
                + " (SELECT [ID] FROM [UnifiedViewSearchItems] WHERE [SearchCriteriaID] = @id UNION SELECT [ID] FROM [SearchCriteriaItemProperties] WHERE [SearchCriteriaID] = @id)",
                "DELETE FROM [" + table + "] WHERE [ID] = @id", "DELETE FROM [UserSettings] WHERE [ID] = @settings",
                "DELETE FROM [SearchGroupLevels] WHERE [ID] = @id", "DELETE FROM [SearchGroupLevelLink] WHERE [ChildID] = @id" };
            foreach (string items in new[] { "SearchCriteriaModes", "SearchCriteriaLevels", "SearchCriteriaItems", "SearchCriteriaItemProperties",
                "SearchCriteriaMasterItems", "SearchCriteriaComponentTypes", "SearchCriteriaAggregateitems", "UnifiedViewSearchItems", "UnifiedViewSearchItemCondition" })
                deletes.Add("DELETE FROM [" + items + "] WHERE [SearchCriteriaID] = @id");
            var adapter = new Valnoria.Database.DataAdapter();
            var options = _pe.App.GetOptions();
            adapter.Initialized(options.DataBaseConnectionInfosObj[options.SelectedDBIndex]);
            using (var connection = new System.Data.SqlClient.SqlConnection(adapter.GetConnectionString()))
            {
                connection.Open();
                foreach (string delete in deletes)
                {
                    var command = new System.Data.SqlClient.SqlCommand(delete, connection);
                    command.Parameters.AddWithValue("@id", id);
                    command.Parameters.AddWithValue("@settings", settings ?? "");
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// In the organize-views list (Screens > Organize Menus) the user adds the folder "Daily",
        /// drags a saved search onto it and presses OK: the search is in the folder, linked to it in
        /// the database and under it in the views menu (Mono's Insert threw past the folder's
        /// children, and OK deleted the search's old link with no new one).
        /// </summary>
        [Fact]
        public void ASavedSearchDraggedOntoAFolderLandsInItWithItsMenuEntry()
        {
            BELLATORSearchCriteria search = SaveASearch("Pump daily");
            var menu = (ParentBarItem)Field(_pe.MainFrame, "parentBarItem18");
            var organize = new ScreenListView(menu, (MainFrameBarManager)Field(_pe.MainFrame, "mainFrameBarManager1"));
            BELLATORSearchGroupLevel folder = null;
            try
            {
                organize.Show();
                TreeView tree = organize.trvSearchLevels;
                tree.SelectedNode = tree.Nodes[0];
                typeof(ScreenListView).GetMethod("mnuAdd_Click", Private).Invoke(organize, new object[] { null, EventArgs.Empty });
                TreeNode daily = tree.SelectedNode;
                typeof(ScreenListView).GetMethod("trvSearchLevels_AfterLabelEdit", Private).Invoke(organize, new object[] { tree, new NodeLabelEditEventArgs(daily, "Daily") });
                daily.Text = "Daily";
                daily.EndEdit(true);
                folder = ((ListItem)daily.Tag).ListItemObject as BELLATORSearchGroupLevel;
                TreeNode dragged = Find(tree.Nodes, "Pump daily");
                dragged.Checked = true;
                typeof(ScreenListView).GetField("selectedNode", Private).SetValue(organize, dragged);
                var drop = tree.PointToScreen(new System.Drawing.Point(daily.Bounds.X + 2, daily.Bounds.Y + 2));
                typeof(ScreenListView).GetMethod("trvSearchLevels_DragDrop", Private).Invoke(organize,
                    new object[] { tree, new DragEventArgs(null, 0, drop.X, drop.Y, DragDropEffects.Move, DragDropEffects.Move) });
                Assert.Same(daily, dragged.Parent);
                InDialog<ScreenListView>(((Button)Field(organize, "btnAddQuery")).PerformClick, list => { });

                var links = new BELLATORSearchGroupLevelLinks();
                _pe.App.DBManagerObj.PopulateCollection(links, false);
                Assert.NotNull(links.GetLevelLink(folder.LevelID, search.ID));
                BarItem entry = null;
                foreach (BarItem root in menu.Items)
                    if (root is ParentBarItem)
                        foreach (BarItem item in ((ParentBarItem)root).Items)
                            if (item is ParentBarItem && item.Text == "Daily")
                                foreach (BarItem inFolder in ((ParentBarItem)item).Items)
                                    if (inFolder.Text == "Pump daily") entry = inFolder;
                Assert.NotNull(entry);
                AssertNoFaults();
            }
            finally
            {
                organize.Close();
                if (folder != null) Delete("SearchGroupLevels", folder.LevelID, null);
                BELLATORModel.ChildModel.SearchCriterias.Remove(search);
                Delete("SearchCriteria", search.ID, search.UserSettingsID);
            }
        }

        /// <summary>
        /// In 280 the user opens the saved search of P-101's values on one side (the menus' Open
        /// Query) and the unified view of them on the other (Open View), saves the composite view
        /// (the Save command, its dialog: a name at the root folder), ticks it in the organize-views
        /// list and opens it from its menu entry: the reopened composite view's grids show P-101's
        /// Flow on both sides.
        /// </summary>
        [Fact]
        public void ACompositeViewReopensFromTheOrganizeViewsList()
        {
            BELLATORSearchCriteria search = SaveASearch("Pump values");
            BELLATORUnifiedViewSearchCrtiteria unifiedView = SaveAUnifiedView("Pump values unified");
            BELLATORCompositeView saved = null;
            try
            {
                Assert.True(_pe.App.LRRUIManagerObj.ShowWindow(280));
                var view = (CompositeView)_pe.App.LRRUIManagerObj._windowStore[280];
                InDialog<ScreenListView>(view.OpenQuery, list => Pick(list, "Pump values"));
                InDialog<ScreenListView>(view.OpenView, list => Pick(list, "Pump values unified"));
                InDialog<SaveQueryForm>(view.Save, dialog => SaveAs(dialog, "Pump composite"));
                AssertNoFaults();
                foreach (BELLATORCompositeView composite in BELLATORModel.ChildModel.CompositeViews)
                    if (composite.Name == "Pump composite") saved = composite;
                Assert.NotNull(saved);

                ReopenFromTheOrganizeViewsList("Pump composite");
                var reopened = (CompositeView)_pe.App.LRRUIManagerObj._windowStore[saved.ID];
                List<string> texts = CellTexts(reopened);
                Assert.Contains("P-101", texts);
                Assert.Contains("Flow", texts);
                Assert.Contains("[S] - Flow", texts);
                Assert.Equal(2, texts.FindAll(text => text == "12.50").Count);
                Close(200, 280, saved.ID);
                AssertNoFaults();
            }
            finally
            {
                Close(200, 280, saved == null ? null : saved.ID);
                BELLATORModel.ChildModel.UnifiedViewSearchCrtiterias.Remove(unifiedView);
                Delete("UnifiedViewSearchCriteria", unifiedView.ID, unifiedView.UserSettingsID);
                if (saved != null)
                {
                    BELLATORModel.ChildModel.CompositeViews.Remove(saved);
                    Delete("CompositeView", saved.ID, saved.UserSettingsID);
                }
                BELLATORModel.ChildModel.SearchCriterias.Remove(search);
                Delete("SearchCriteria", search.ID, search.UserSettingsID);
            }
        }

        /// <summary>
        /// Two composite views saved at the root folder, as 280's Save saves them. In 280's Open
        /// Composite View dialog the user clicks the first, moves to the second with the keyboard
        /// and deletes that row (Yes): only the second is gone from the database.
        /// </summary>
        [Fact]
        public void DeletingACompositeViewsRowDeletesThatViewOnly()
        {
            var views = new List<BELLATORCompositeView>();
            foreach (string name in new[] { "Composite A", "Composite B" })
            {
                var composite = new BELLATORCompositeView();
                composite.Name = name;
                _pe.App.DBManagerObj.CommitObject(composite);
                BELLATORModel.ChildModel.CompositeViews.Add(composite);
                var level = new BELLATORSearchGroupLevel();
                level.LevelID = composite.ID;
                level.Name = name;
                level.Type = "CompositeViews";
                level.ObjectState = Valnoria.Globals.Enums.DBOperation.Add;
                _pe.App.DBManagerObj.CommitObject(level);
                BELLATORModel.ChildModel.SearchGroupLevels.Add(level);
                views.Add(composite);
            }
            bool started = false;
            EventHandler idle = (sender, e) =>
            {
                foreach (Form form in new List<Form>(System.Linq.Enumerable.Cast<Form>(Application.OpenForms)))
                    if (form.Visible && form.GetType().Name == "MessageBoxForm")
                        foreach (Control button in form.Controls)
                            if (button.Text == "Yes" || button.Text == "OK") ((Button)button).PerformClick();
                foreach (Form form in new List<Form>(System.Linq.Enumerable.Cast<Form>(Application.OpenForms)))
                    if (form.Visible && form is CompositeFileDialog && !started)
                    {
                        started = true;
                        var grid = (Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl)Field(form, "gridCompositeViews");
                        var rows = new Dictionary<string, int>();
                        for (int r = 0; r <= grid.TableModel.RowCount; r++)
                            if (grid.TableModel.GetDisplayElementAt(r) is Syncfusion.Grouping.Record rec)
                                rows[((BELLATORCompositeView)rec.GetData()).Name] = r;
                        grid.TableControl.CurrentCell.MoveTo(rows["Composite A"], 2);
                        grid.TableControl.RaiseCellClick(rows["Composite A"], 2, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                        grid.TableControl.CurrentCell.MoveTo(rows["Composite B"], 2);
                        grid.Table.CurrentRecord.Delete();
                        form.Close();
                    }
            };
            Application.Idle += idle;
            try
            {
                Assert.True(_pe.App.LRRUIManagerObj.ShowWindow(280));
                ((CompositeView)_pe.App.LRRUIManagerObj._windowStore[280]).OpenCompositeView();
                Assert.True(started);
                var saved = new BELLATORCompositeViews();
                _pe.App.DBManagerObj.PopulateCollection(saved);
                var names = new List<string>();
                foreach (BELLATORCompositeView each in saved) names.Add(each.Name);
                Assert.Contains("Composite A", names);
                Assert.DoesNotContain("Composite B", names);
            }
            finally
            {
                Application.Idle -= idle;
                Close(280);
                foreach (BELLATORCompositeView composite in views)
                {
                    BELLATORModel.ChildModel.CompositeViews.Remove(composite);
                    Delete("CompositeView", composite.ID, composite.UserSettingsID);
                }
                BELLATORModel.ChildModel.CompositeViews.RefreshCollection();
                BELLATORModel.ChildModel.SearchGroupLevels.RefreshCollection();
            }
        }

        /// <summary>
        /// In 280 the main window's Transpose View puts the two panes side by side, the splitter
        /// between them covering neither, and a second Transpose View puts them one above the other.
        /// </summary>
        [Fact]
        public void TransposeViewPutsTheCompositeViewsPanesSideBySide()
        {
            Assert.True(_pe.App.LRRUIManagerObj.ShowWindow(280));
            try
            {
                var view = (CompositeView)_pe.App.LRRUIManagerObj._windowStore[280];
                Assert.Same(view, _pe.MainFrame.ActiveMdiChild);
                var io = (Control)Field(view, "pnlIO");
                var splitter = (Control)Field(view, "splitter1");
                var graphics = (Control)Field(view, "pnlGraphics");
                MethodInfo transpose = _pe.MainFrame.GetType().GetMethod("barItemTransposeView_Click", Private);
                transpose.Invoke(_pe.MainFrame, new object[] { null, EventArgs.Empty });
                Application.DoEvents();
                Assert.True(splitter.Left - io.Left > io.Width / 2 && splitter.Right <= graphics.Left && io.Top == graphics.Top, io.Bounds + " " + splitter.Bounds + " " + graphics.Bounds);
                transpose.Invoke(_pe.MainFrame, new object[] { null, EventArgs.Empty });
                Application.DoEvents();
                Assert.True(splitter.Top - io.Top > io.Height / 2 && splitter.Bottom <= graphics.Top && io.Left == graphics.Left, io.Bounds + " " + splitter.Bounds + " " + graphics.Bounds);
            }
            finally
            {
                Close(280);
            }
        }

        /// <summary>The texts of the rows the view's grids show (hidden rows left out).</summary>
        private static List<string> ShownTexts(Control control)
        {
            var texts = new List<string>();
            foreach (Control child in control.Controls)
            {
                if (child is Syncfusion.Windows.Forms.Grid.GridControl grid)
                    for (int row = 0; row <= grid.RowCount; row++)
                        if (!grid.Model.IsRowHidden(row))
                            for (int col = 0; col <= grid.ColCount; col++) texts.Add(grid[row, col].Text);
                texts.AddRange(ShownTexts(child));
            }
            return texts;
        }

        /// <summary>
        /// In the saved view form (410) run for P-101's Flow, the user opens the Properties List
        /// (Result Attributes Window), clicks Flow's Select box off and Applies: the view no longer
        /// shows Flow's row.
        /// </summary>
        [Fact]
        public void AnAttributeUntickedInTheResultAttributesWindowLeavesTheView()
        {
            _pe.Log.Clear();
            _pe.Errors.Clear();
            Assert.True(_pe.App.LRRUIManagerObj.ShowWindow(410));
            var view = (Form)_pe.App.LRRUIManagerObj._windowStore[410];
            try
            {
                var tree = (TreeView)Field(view, "trvMasterProps");
                Find(tree.Nodes, "P-101").Checked = true;
                Find(tree.Nodes, "Flow").Checked = true;
                view.GetType().GetMethod("btnExec_Click", Private).Invoke(view, new object[] { view, EventArgs.Empty });
                Assert.Contains(ShownTexts(view), t => t.EndsWith("Flow")); // "[S] - Flow": the attribute's row
                view.GetType().GetMethod("ShowPropertyList").Invoke(view, null);
                var list = (Form)Field(view, "_resultPropertiesWindow");
                var grid = (Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl)Field(list, "gridResultProperties");
                Syncfusion.Grouping.Record flow = null;
                foreach (Syncfusion.Grouping.Record r in grid.Table.Records)
                    if (Convert.ToString(r.GetValue("Name")).EndsWith("Flow")) flow = r;
                Assert.NotNull(flow);
                PlantItemEntryTests.Click(grid, PlantItemEntryTests.RowOf(grid, e => e == flow), grid.TableDescriptor.ColumnToRowColIndex(grid.TableDescriptor.Columns[0].Name));
                Assert.Single(((Valnoria.LightRidge.PEAdvisor.GridUtilities.GridUnBoundColumn)Field(list, "_unBound")).GetUnSelectedRecords());
                ((Button)Field(list, "btnApply")).PerformClick();
                AssertNoFaults();
                Assert.DoesNotContain(ShownTexts(view), t => t.EndsWith("Flow"));
            }
            finally
            {
                Close(410);
            }
        }

        /// <summary>
        /// In the saved view form (410) the user ticks P-101 and its Flow, runs the view and saves
        /// it as a unified view (its Save View button and dialog: a name at the root folder); ticked
        /// in the organize-views list, its menu entry reopens it as a unified view result form whose
        /// grids show P-101's Flow.
        /// </summary>
        [Fact]
        public void AUnifiedViewReopensFromTheOrganizeViewsList()
        {
            BELLATORUnifiedViewSearchCrtiteria saved = null;
            try
            {
                saved = SaveAUnifiedView("Pump unified");
                ReopenFromTheOrganizeViewsList("Pump unified");
                List<string> texts = CellTexts((Form)_pe.App.LRRUIManagerObj._windowStore[saved.ID]);
                Assert.Contains("P-101", texts);
                Assert.Contains("12.50", texts);
                Close(saved.ID);
                AssertNoFaults();
            }
            finally
            {
                Close(saved == null ? null : saved.ID);
                if (saved != null)
                {
                    BELLATORModel.ChildModel.UnifiedViewSearchCrtiterias.Remove(saved);
                    Delete("UnifiedViewSearchCriteria", saved.ID, saved.UserSettingsID);
                }
            }
        }

        /// <summary>
        /// Open Case (the toolbar's) with a case of the user's that fills all three slots, picked in
        /// its list: another user's open of another case is still on record afterwards (it keeps
        /// that case's owner from deleting it), and this open is recorded.
        /// </summary>
        [Fact]
        public void OpeningACaseInAllThreeSlotsKeepsOtherUsersOpens()
        {
            string me = _pe.App.DBManagerObj.AccessControlModel.UserID;
            var mine = new BELLATORSavedCase();
            mine.Name = "Case " + Guid.NewGuid().ToString("N");
            mine.UserID = me;
            mine.Compare1 = mine.Reference = mine.Compare2 = true;
            var theirs = new BELLATORSavedCaseUserMap();
            theirs.SavedCaseID = Guid.NewGuid().ToString();
            theirs.CaseOpenedByUserID = "another user";
            foreach (BaseObject row in new BaseObject[] { mine, theirs })
            {
                row.ObjectState = Valnoria.Globals.Enums.DBOperation.Add;
                _pe.App.DBManagerObj.CommitObject(row);
            }
            var maps = new BELLATORSavedCaseUserMaps();
            try
            {
                InDialog<Valnoria.LightRidge.PEAdvisor.SavedViews.OpenCaseForm>(() => _pe.MainFrame.GetType().GetMethod("tlbOpenCase_Click", Private).Invoke(_pe.MainFrame, new object[] { null, EventArgs.Empty }), dialog =>
                {
                    var list = (Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl)Field(dialog, "gridSavedCase");
                    var manager = (CurrencyManager)list.BindingContext[list.DataSource];
                    for (int i = 0; i < manager.Count; i++)
                        if (((BELLATORSavedCase)manager.List[i]).ID == mine.ID) manager.Position = i;
                    dialog.GetType().GetMethod("gridSavedCase_TableControlCellClick", Private).Invoke(dialog, new object[] { list, null });
                    ((Button)Field(dialog, "btnOk")).PerformClick();
                });
                _pe.App.DBManagerObj.PopulateCollection(maps);
                var kept = new List<string>();
                foreach (BELLATORSavedCaseUserMap map in maps) kept.Add(map.SavedCaseID + " " + map.CaseOpenedByUserID);
                Assert.Contains(theirs.SavedCaseID + " another user", kept);
                Assert.Contains(mine.ID + " " + me, kept);
            }
            finally
            {
                foreach (BELLATORSavedCaseUserMap map in maps)
                    if (map.ID == theirs.ID || map.SavedCaseID == mine.ID) { map.MarkForDeletion(); _pe.App.DBManagerObj.CommitObject(map); }
                mine.MarkForDeletion();
                _pe.App.DBManagerObj.CommitObject(mine);
            }
        }
    }
}
