// PEAdvisor (020) screens opened by the main window's own handlers over the project of
// PEAdvisorWithAPlantItem: a dynamic case (CreateDynamicCaseForm, then its plant items in 440),
// the main window's list of the user's views (PQueryList) and the engine value extractor.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms.Tools.XPMenus;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.PEAdvisor;
using Valnoria.LightRidge.PEAdvisor.IOScreen;
using Valnoria.LightRidge.PEAdvisor.SavedViews;
using Xunit;

namespace Valnoria.Tests
{
    /// <summary>
    /// All tests share one logged-in program and its database. Each test uses uniquely named
    /// records, deletes them by ID in a finally block, and reloads the static model so later tests
    /// start from the fixture's project.
    /// </summary>
    public class DynamicCasesAndQueriesTests : IClassFixture<PEAdvisorWithAPlantItem>
    {
        private const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;
        private readonly LoggedInPEAdvisor _pe;

        public DynamicCasesAndQueriesTests(PEAdvisorWithAPlantItem model)
        {
            _pe = model.PE;
        }

        private static object Field(object target, string name)
        {
            return target.GetType().GetField(name, Private).GetValue(target);
        }

        private static void Click(object target, string handler)
        {
            // Unlike the main window helper in the docking pane tests, this passes the target
            // itself as the sender.
            target.GetType().GetMethod(handler, Private).Invoke(target, new object[] { target, EventArgs.Empty });
        }

        private void AssertNoFaults()
        {
            // Fails with every warning or error logged, and every exception captured, since the
            // log was last cleared.
            var faults = new List<string>();
            foreach (log4net.Core.LoggingEvent e in _pe.Log.GetEvents())
                if (e.Level >= log4net.Core.Level.Warn) faults.Add(e.LoggerName + ": " + e.RenderedMessage);
            foreach (Exception e in _pe.Errors) faults.Add(e.ToString());
            Assert.True(faults.Count == 0, string.Join("\n", faults));
        }

        /// <summary>
        /// Runs <paramref name="show"/>; once a modal dialog of type T is up, <paramref name="answer"/>
        /// does the user's part in it; message boxes on the way are closed.
        /// </summary>
        private static void InDialog<T>(Action show, Action<T> answer) where T : Form
        {
            // ShowDialog runs a message loop of its own, which raises Application.Idle, so the
            // idle handler acts on the dialog while show is still blocked inside it. Message boxes
            // are found by the name of their internal form type. The answered set makes answer run
            // only once per form, even though Idle fires again and again.
            var answered = new HashSet<Form>();
            EventHandler idle = (sender, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                    if (form.Visible && form.GetType().Name == "MessageBoxForm") form.Close();
                    else if (form.Visible && form.Modal && form is T && answered.Add(form)) answer((T)form);
            };
            // The handler is removed in finally, so dialogs shown later are never answered by it.
            Application.Idle += idle;
            try { show(); }
            finally { Application.Idle -= idle; }
        }

        /// <summary>Runs SQL with one parameter at the test database.</summary>
        private void Execute(string sql, string id)
        {
            // A separate adapter on the program's selected connection, so this SQL runs outside
            // the program's own connection. The result of Initialized is not checked.
            var adapter = new Valnoria.Database.DataAdapter();
            var options = _pe.App.GetOptions();
            adapter.Initialized(options.DataBaseConnectionInfosObj[options.SelectedDBIndex]);
            using (var connection = new System.Data.SqlClient.SqlConnection(adapter.GetConnectionString()))
            {
                connection.Open();
                var command = new System.Data.SqlClient.SqlCommand(sql, connection);
                command.Parameters.AddWithValue("@id", id);
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Create Dynamic Case: the user names the case in CreateDynamicCaseForm; on OK the dynamic
        /// plant items window (440) opens for it, where a plant item added and saved is stored under
        /// the case.
        /// </summary>
        [Fact]
        public void ADynamicCaseMadeTakesThePlantItemsSavedIn440()
        {
            _pe.Log.Clear();
            _pe.Errors.Clear();
            string name = "Case " + Guid.NewGuid().ToString("N");
            // Create Dynamic Case shows CreateDynamicCaseForm modally. The answer fills in the
            // name and calls OK's handler directly.
            InDialog<CreateDynamicCaseForm>(() => Click(_pe.MainFrame, "barItemCreateDynamicCase_Click"), dialog =>
            {
                ((TextBox)Field(dialog, "txtName")).Text = name;
                Click(dialog, "btnOK_Click");
            });
            // After OK the program holds the new case's ID, which every check and cleanup step
            // below uses.
            string caseID = _pe.App.DynamicCaseID;
            try
            {
                var cases = new BELLATORDynamicSavedCases();
                // PopulateCollection reads the saved cases from the database, so this shows the
                // case was stored, not only held in memory.
                _pe.App.DBManagerObj.PopulateCollection(cases);
                Assert.Contains(cases.Cast<BELLATORDynamicSavedCase>(), c => c.ID == caseID && c.Name == name);
                // OK opened window 440 for the new case, kept in the store under that ID.
                var entry = Assert.IsType<DynamicSiteComponentEntry>(_pe.App.LRRUIManagerObj._windowStore[440]);
                AssertNoFaults();
                var item = new BELLATORDynamicSiteComponent();
                item.Name = "P-102";
                // The master type is the ID of the model's Pump component; First throws if the
                // project has none.
                item.MasterComponentType = BELLATORModel.Model.Cast<BELLATORMasterComponent>().First(m => m.ComponentName == "Pump").ID;
                ((BELLATORDynamicSiteComponents)Field(entry, "_siteComponents")).Add(item);
                // Any message box that Save shows on the way is closed.
                InDialog<Form>(() => entry.Save(), dialog => { });
                AssertNoFaults();
                var saved = new BELLATORDynamicSiteComponents();
                _pe.App.DBManagerObj.PopulateCollection(saved);
                // The database row carries the current case's ID, so the item was saved under this
                // case.
                Assert.Contains(saved.Cast<BELLATORDynamicSiteComponent>(), c => c.Name == "P-102" && c.DynamicCaseID == caseID);

                // Cleared, the case is opened again (Open Dynamic Case, the case picked in its list):
                // its plant item is back in the model and in 440.
                InDialog<Form>(() => Click(_pe.MainFrame, "barItemClearDynamicCase_Click"), dialog => { });
                // Clearing the case takes its items out of the static model.
                Assert.DoesNotContain(BELLATORModel.SiteComponentsObj.Cast<BELLATORSiteComponent>(), c => c.Name == "P-102");
                InDialog<DynamicSavedCaseForm>(() => Click(_pe.MainFrame, "barItemOpenDynamicCase_Click"), dialog =>
                {
                    // The case is selected by setting the grid's currency position to its index in
                    // the bound list.
                    var list = (Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl)Field(dialog, "gridSavedCase");
                    var listed = ((IEnumerable)list.DataSource).Cast<BELLATORDynamicSavedCase>().ToList();
                    ((CurrencyManager)list.BindingContext[list.DataSource]).Position = listed.FindIndex(c => c.ID == caseID);
                    // The cell-click handler is called with null event args after the position is
                    // set, so the form takes that row as the one clicked.
                    dialog.GetType().GetMethod("gridSavedCase_TableControlCellClick", Private).Invoke(dialog, new object[] { list, null });
                    ((Button)Field(dialog, "btnOk")).PerformClick();
                });
                AssertNoFaults();
                // Reopening brings back the case ID, puts the item in the model marked as dynamic,
                // and opens 440 again with the item in it.
                Assert.Equal(caseID, _pe.App.DynamicCaseID);
                Assert.Contains(BELLATORModel.SiteComponentsObj.Cast<BELLATORSiteComponent>(), c => c.Name == "P-102" && c.IsDynamic);
                entry = Assert.IsType<DynamicSiteComponentEntry>(_pe.App.LRRUIManagerObj._windowStore[440]);
                Assert.Contains(((BELLATORDynamicSiteComponents)Field(entry, "_siteComponents")).Cast<BELLATORDynamicSiteComponent>(), c => c.Name == "P-102");
            }
            finally
            {
                // Clear Dynamic Case takes the case's plant items out of the model and closes 440.
                InDialog<Form>(() => Click(_pe.MainFrame, "barItemClearDynamicCase_Click"), dialog => { });
                // Plant items are deleted first, then the case row they point to through
                // DynamicCaseID. The dynamic model is then reloaded from the emptied tables.
                Execute("DELETE FROM [DynamicSiteComponents] WHERE [DynamicCaseID] = @id", caseID);
                Execute("DELETE FROM [DynamicSavedCases] WHERE [ID] = @id", caseID);
                BELLATORDynamicModel.Initialize(_pe.App.DBManagerObj);
            }
        }

        /// <summary>
        /// A plant item saved in 440, its description edited and saved again, is still one plant
        /// item in the model, carrying the new description.
        /// </summary>
        [Fact]
        public void APlantItemEditedAndSavedAgainIn440StaysOneItemInTheModel()
        {
            _pe.Log.Clear();
            _pe.Errors.Clear();
            InDialog<CreateDynamicCaseForm>(() => Click(_pe.MainFrame, "barItemCreateDynamicCase_Click"), dialog =>
            {
                ((TextBox)Field(dialog, "txtName")).Text = "Case " + Guid.NewGuid().ToString("N");
                Click(dialog, "btnOK_Click");
            });
            // As in the test above, a uniquely named case is created, and its window 440 receives
            // a new item.
            string caseID = _pe.App.DynamicCaseID;
            try
            {
                var entry = Assert.IsType<DynamicSiteComponentEntry>(_pe.App.LRRUIManagerObj._windowStore[440]);
                var item = new BELLATORDynamicSiteComponent();
                item.Name = "P-103";
                item.MasterComponentType = BELLATORModel.Model.Cast<BELLATORMasterComponent>().First(m => m.ComponentName == "Pump").ID;
                ((BELLATORDynamicSiteComponents)Field(entry, "_siteComponents")).Add(item);
                InDialog<Form>(() => entry.Save(), dialog => { });
                // The second Save runs on the same item object, which is already stored, after its
                // description changed.
                item.Description = "Standby pump";
                InDialog<Form>(() => entry.Save(), dialog => { });
                AssertNoFaults();
                // Counted by name across the whole model, so a second copy added by the second
                // Save would show up here.
                var inModel = BELLATORModel.SiteComponentsObj.Cast<BELLATORSiteComponent>().Where(c => c.Name == "P-103").ToList();
                Assert.Single(inModel);
                Assert.Equal("Standby pump", inModel[0].Description);
            }
            finally
            {
                InDialog<Form>(() => Click(_pe.MainFrame, "barItemClearDynamicCase_Click"), dialog => { });
                Execute("DELETE FROM [DynamicSiteComponents] WHERE [DynamicCaseID] = @id", caseID);
                Execute("DELETE FROM [DynamicSavedCases] WHERE [ID] = @id", caseID);
                BELLATORDynamicModel.Initialize(_pe.App.DBManagerObj);
            }
        }

        /// <summary>The entry of the views menu (or of its folders) for a view.</summary>
        private static BarItem Entry(BarItem menu, string id)
        {
            // Only a leaf with a matching ID is returned; folder items (ParentBarItem) are
            // searched recursively but never returned themselves.
            if (menu.ID == id && !(menu is ParentBarItem)) return menu;
            BarItem found = null;
            if (menu is ParentBarItem)
                foreach (BarItem item in ((ParentBarItem)menu).Items)
                    found = Entry(item, id) ?? found;
            return found;
        }

        /// <summary>
        /// The user's views list (PQueryList) as the main window restores it from the user's
        /// settings (SetPQueryList) holds a search saved from the input/output view (200): the
        /// main window lists it again for the settings (GetPQueryList) and its entry in the views
        /// menu runs it, a result form showing P-101's Flow.
        /// </summary>
        [Fact]
        public void AQueryInTheViewsListIsListedAndRuns()
        {
            _pe.Log.Clear();
            _pe.Errors.Clear();
            // Opens view 200 and makes a selection in it: the first child level node, the first
            // plant item row and all attributes. Exec then runs the search, which gives SaveQuery
            // something to store.
            Assert.True(_pe.App.LRRUIManagerObj.ShowWindow(200));
            var view = (InputOutputViews)_pe.App.LRRUIManagerObj._windowStore[200];
            ((TreeView)Field(view, "trvLevels")).Nodes[0].Nodes[0].Checked = true;
            ((Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl)Field(view, "gridPlantItems")).Table.Records[0].SetValue("IsSelected", true);
            foreach (BELLATORMasterProperty attribute in (BELLATORMasterProperties)Field(view, "_bellatorMasterProperties"))
                attribute.IsSelected = true;
            ((Button)Field(view, "btnExec")).PerformClick();
            var root = new BELLATORSearchGroupLevel();
            root.LevelID = "0";
            // SaveQuery gets a bare root group level and adds the saved search to the child
            // model's SearchCriterias, where it is found by name below.
            view.SaveQuery("Pump query", "", root, false);
            BELLATORSearchCriteria search = BELLATORModel.ChildModel.SearchCriterias.Cast<BELLATORSearchCriteria>().First(c => c.Name == "Pump query");
            try
            {
                var views = new PQueryList();
                // The views list holds search IDs. GetPQueryList must give back exactly the IDs
                // that SetPQueryList was given.
                views.arrPQueries = new ArrayList { search.ID };
                _pe.MainFrame.SetPQueryList(views);
                Assert.Equal(new object[] { search.ID }, _pe.MainFrame.GetPQueryList().arrPQueries.ToArray());
                // Entry finds the leaf for the search ID in the views menu field; clicking it runs
                // the saved search.
                Entry((ParentBarItem)Field(_pe.MainFrame, "parentBarItem18"), search.ID).PerformClick();
                AssertNoFaults();
                // The result form is kept in the window store under the search ID.
                var result = (Form)_pe.App.LRRUIManagerObj._windowStore[search.ID];
                var texts = new List<string>();
                // Collects the text of every cell, header row and column 0 included, from all
                // grids nested anywhere in the result form.
                foreach (GridControl grid in Controls(result).OfType<GridControl>())
                    for (int row = 0; row <= grid.RowCount; row++)
                        for (int col = 0; col <= grid.ColCount; col++)
                            texts.Add(grid[row, col].Text);
                Assert.Contains("P-101", texts);
                // The result grid shows P-101's Flow with two decimals.
                Assert.Contains("12.50", texts);
                result.Close();
            }
            finally
            {
                // Removes the search from memory and from each table the save wrote to, keyed by
                // the search ID. The user settings row is deleted by its own ID.
                BELLATORModel.ChildModel.SearchCriterias.Remove(search);
                Execute("DELETE FROM [SearchCriteria] WHERE [ID] = @id", search.ID);
                Execute("DELETE FROM [SearchGroupLevels] WHERE [ID] = @id", search.ID);
                Execute("DELETE FROM [SearchGroupLevelLink] WHERE [ChildID] = @id", search.ID);
                Execute("DELETE FROM [UserSettings] WHERE [ID] = @id", search.UserSettingsID ?? "");
                foreach (string table in new[] { "SearchCriteriaModes", "SearchCriteriaLevels", "SearchCriteriaItems", "SearchCriteriaItemProperties",
                    "SearchCriteriaMasterItems", "SearchCriteriaComponentTypes", "SearchCriteriaAggregateitems" })
                    Execute("DELETE FROM [" + table + "] WHERE [SearchCriteriaID] = @id", search.ID);
            }
        }

        /// <summary>
        /// Import Values from Engine: P-101 has an attribute without a value whose input cell in the
        /// engine's workbook holds one. The extractor's Start reads it from the engine into the
        /// model, and Yes to its question saves it: the database holds the engine's value.
        /// </summary>
        [Fact]
        public void TheEngineValueExtractorImportsAnEmptyAttributesValueFromTheEngine()
        {
            // A temporary engine folder with one workbook. Sheet Model holds 33.5 in B2, which is
            // zero-based row 1, column 1, and the name InHead refers to that cell.
            string folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "engine-" + Guid.NewGuid().ToString("N"));
            System.IO.Directory.CreateDirectory(folder);
            NPOI.SS.UserModel.IWorkbook book = new NPOI.XSSF.UserModel.XSSFWorkbook();
            book.CreateSheet("Model").CreateRow(1).CreateCell(1).SetCellValue(33.5);
            NPOI.SS.UserModel.IName cell = book.CreateName();
            cell.NameName = "InHead";
            cell.RefersToFormula = "Model!$B$2";
            using (var file = new System.IO.FileStream(System.IO.Path.Combine(folder, "Engine.xlsb"), System.IO.FileMode.Create))
                book.Write(file);

            // Adds a Head attribute to P-101 and commits it. Its ID then links both the value row
            // and the engine input to it.
            var head = new BELLATORSiteComponentProperty();
            head.Name = "Head";
            head.ComponentID = BELLATORModel.SiteComponentsObj.Cast<BELLATORSiteComponent>().First(c => c.Name == "P-101").SiteComponentID;
            head.Type = "1";
            head.ModeID = true;
            BELLATORModel.SiteComponentPropertiesObj.Add(head);
            _pe.App.DBManagerObj.CommitCollection(BELLATORModel.SiteComponentPropertiesObj.GetChanges());
            var value = new BELLATORSiteComponentPropertyValue();
            value.SiteComponentPropertyID = head.ID;
            value.ModeID = "1";
            value.Direction = "1";
            // The empty value is the one the extractor is expected to fill from the engine.
            value.PropertyValue = "";
            BELLATORModel.PropertyValuesObj.Add(value);
            _pe.App.DBManagerObj.CommitCollection(BELLATORModel.PropertyValuesObj.GetChanges());
            // Reloading the model picks up both new rows as the program reads them.
            Assert.True(BELLATORModel.Initialize(_pe.App.DBManagerObj));

            // The engine model as its load at the login makes it of a workbook with the input cell.
            var engine = new Valnoria.LightRidge.ExecutionEngine.Model.BELLATORExecutionEngineModel();
            engine.WorkBookName = "Engine.xlsb";
            var source = new Valnoria.LightRidge.ExecutionEngine.Model.CellValueSource();
            source.Direction = "I";
            source.Mode = "1";
            source.NamedRange = "InHead";
            source.SourcePropertyValueID = head.ID;
            // Inputs are keyed by named range; this one ties InHead to the Head attribute in mode
            // 1 as an input.
            engine.InputCellRanges.Add(source.NamedRange, source);
            Valnoria.LightRidge.ExecutionEngine.Model.LRREEModel.EEModel.Add(engine);
            // The Excel wrapper's folder is pointed at the temporary folder so OpenWorkBook finds
            // the workbook there; the old folder is restored in finally.
            var excel = _pe.App.SymExcelWrapperObj;
            string modelFolder = excel.ExcelAppPath;
            excel.ExcelAppPath = folder;
            excel.OpenWorkBook(engine.WorkBookName);
            try
            {
                _pe.Log.Clear();
                _pe.Errors.Clear();
                var answered = new HashSet<Form>();
                // Starts each extractor once when it appears, and presses Yes on every message
                // box, which is the answer that saves the imported value.
                EventHandler idle = (sender, e) =>
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                        if (form.Visible && form is EngineValueExtractor && answered.Add(form)) Click(form, "btnStart_Click");
                        else if (form.Visible && form.GetType().Name == "MessageBoxForm")
                            Controls(form).OfType<Button>().First(b => b.Text.Replace("&", "") == "Yes").PerformClick();
                };
                Application.Idle += idle;
                // Runs the import; the idle handler does the user's part while the handler waits.
                try { Click(_pe.MainFrame, "barEngineImport_Click"); }
                finally { Application.Idle -= idle; }
                AssertNoFaults();
                var saved = new BELLATORSiteComponentPropertyValues();
                _pe.App.DBManagerObj.PopulateCollection(saved);
                // Read back from the database by the value's ID: the engine's 33.5 is stored as
                // the text "33.5".
                Assert.Equal("33.5", saved.Cast<BELLATORSiteComponentPropertyValue>().First(v => v.ID == value.ID).PropertyValue);
            }
            finally
            {
                // Undoes everything in turn: the engine model entry, the open workbooks, the Excel
                // folder and the temporary folder, then the value before its attribute. The model
                // is then reloaded.
                Valnoria.LightRidge.ExecutionEngine.Model.LRREEModel.EEModel.Remove(engine);
                excel.CloseAllWorkBooks();
                excel.ExcelAppPath = modelFolder;
                System.IO.Directory.Delete(folder, true);
                Execute("DELETE FROM [SiteComponentPropertyValue] WHERE [ID] = @id", value.ID);
                Execute("DELETE FROM [SiteComponentProperties] WHERE [SiteComponentPropID] = @id", head.ID);
                BELLATORModel.Initialize(_pe.App.DBManagerObj);
            }
        }

        /// <summary>
        /// Yields every control below the given one, depth first, each parent before its children.
        /// </summary>
        private static IEnumerable<Control> Controls(Control control)
        {
            foreach (Control child in control.Controls)
            {
                yield return child;
                foreach (Control inner in Controls(child)) yield return inner;
            }
        }
    }
}
