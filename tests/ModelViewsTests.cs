// The PEAdvisor (020) views of a model's plant items and their property values, opened from the
// main window's menus as in ScreensFromMenusTests, over a project that holds a plant item.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.PEAdvisor;
using Valnoria.LightRidge.PEAdvisor.IOScreen;
using Xunit;

namespace Valnoria.Tests
{
    /// <summary>
    /// The logged-in program with a plant item in its project: a master plant item of the
    /// project's plant item type with a simple attribute, an area under the plant, and in that
    /// area a plant item with the attribute and its value in the project's mode. They are made as
    /// business objects, put in the model's collections and saved through the program's DBManager
    /// as the master plant item and plant item screens save theirs; the model is then loaded from
    /// the database as at the login. At the end they are deleted the same way and the model is
    /// loaded again.
    /// </summary>
    public sealed class PEAdvisorWithAPlantItem : IDisposable
    {
        public readonly LoggedInPEAdvisor PE = new LoggedInPEAdvisor();
        private readonly List<BaseObject> _saved = new List<BaseObject>();
        private readonly List<CustomCollection> _collections = new List<CustomCollection>();
        private readonly bool _wasInitialized = CustomCollection.IsInitialized;

        public PEAdvisorWithAPlantItem()
        {
            // The program's start sets this just before its message loop: from then on the
            // business objects mark themselves new or changed for the DBManager to save.
            CustomCollection.IsInitialized = true;
            var pump = new BELLATORMasterComponent();
            pump.ComponentName = "Pump";
            pump.ComponentID = "1"; // the plant item type of project.sql
            Save(BELLATORModel.Model, pump);
            var flow = new BELLATORMasterProperty();
            flow.Name = "Flow";
            flow.ComponentID = pump.ID;
            flow.Type = "1";
            flow.ModeID = true;
            flow.Direction = "1";
            flow.IsExposed = true;
            Save(BELLATORModel.MasterComponentPropertiesObj, flow);
            var area = new BELLATORLevel();
            area.LevelID = Guid.NewGuid().ToString();
            area.Name = "Area 1";
            Save(BELLATORModel.ChildModel.Levels, area);
            var link = new BELLATORLevelLink();
            link.ParentID = "0";
            link.ChildID = area.LevelID;
            Save(new BELLATORLevelLinks(), link);
            var item = new BELLATORSiteComponent();
            item.Name = "P-101";
            item.MasterComponentType = pump.ID;
            item.PlantUnit = area.LevelID;
            Save(BELLATORModel.SiteComponentsObj, item);
            var property = new BELLATORSiteComponentProperty();
            property.Name = flow.Name;
            property.PropertyID = flow.PropID;
            property.ComponentID = item.SiteComponentID;
            property.Type = flow.Type;
            property.ModeID = flow.ModeID;
            Save(BELLATORModel.SiteComponentPropertiesObj, property);
            var value = new BELLATORSiteComponentPropertyValue();
            value.SiteComponentPropertyID = property.ID;
            value.ModeID = "1";
            value.Direction = flow.Direction;
            value.PropertyValue = "12.5";
            Save(BELLATORModel.PropertyValuesObj, value);
            // A plant item's own attribute of the data array type: as the plant item screen adds
            // one, it gets its grouped attributes and their values from the model.
            var spectrum = new BELLATORSiteComponentProperty();
            spectrum.Name = "Vibration";
            spectrum.ComponentID = item.SiteComponentID;
            spectrum.Type = "3"; // the data array type of project.sql
            spectrum.ModeID = true;
            Save(BELLATORModel.SiteComponentPropertiesObj, spectrum);
            ArrayList grouped, groupedValues;
            BELLATORModel.CreateGroupedProperties(spectrum, out grouped, out groupedValues);
            foreach (BELLATORSiteGroupPropertyQualifierValue groupedValue in groupedValues)
            {
                groupedValue.PropertyValue = "4.2";
                Save(BELLATORModel.SiteGroupPropertyQualifierValuesObj, groupedValue);
            }
            foreach (BELLATORSiteComponentGroupProperty group in grouped)
                Save(BELLATORModel.SiteComponentGroupPropertiesObj, group);
            Assert.True(BELLATORModel.Initialize(PE.App.DBManagerObj));
        }

        /// <summary>
        /// Adds an object to the model's collection and saves that collection's changes; the
        /// collection then counts them as saved.
        /// </summary>
        private void Save(CustomCollection collection, BaseObject item)
        {
            collection.Add(item);
            PE.App.DBManagerObj.CommitCollection(collection.GetChanges());
            Assert.False(item.HasError, item.ErrMsg);
            collection.RefreshCollection();
            _saved.Insert(0, item);
            _collections.Insert(0, (CustomCollection)Activator.CreateInstance(collection.GetType()));
        }

        public void Dispose()
        {
            for (int i = 0; i < _saved.Count; i++)
            {
                _saved[i].MarkForDeletion();
                _collections[i].Add(_saved[i]);
                PE.App.DBManagerObj.CommitCollection(_collections[i]);
            }
            BELLATORModel.Initialize(PE.App.DBManagerObj);
            CustomCollection.IsInitialized = _wasInitialized;
            PE.Dispose();
        }
    }

    public class ModelViewsTests : IClassFixture<PEAdvisorWithAPlantItem>
    {
        private const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;
        private readonly LoggedInPEAdvisor _pe;

        public ModelViewsTests(PEAdvisorWithAPlantItem model)
        {
            _pe = model.PE;
        }

        private static object Field(object target, string name)
        {
            return target.GetType().GetField(name, Private).GetValue(target);
        }

        /// <summary>Opens a window as the menus do; nothing on the way is logged as a fault.</summary>
        private Form Open(int id)
        {
            _pe.Log.Clear();
            _pe.Errors.Clear();
            Assert.True(_pe.App.LRRUIManagerObj.ShowWindow(id));
            return (Form)_pe.App.LRRUIManagerObj._windowStore[id];
        }

        private void AssertNoFaults()
        {
            var faults = new List<string>();
            foreach (log4net.Core.LoggingEvent e in _pe.Log.GetEvents())
                if (e.Level >= log4net.Core.Level.Warn) faults.Add(e.LoggerName + ": " + e.RenderedMessage);
            foreach (Exception e in _pe.Errors) faults.Add(e.ToString());
            Assert.True(faults.Count == 0, string.Join("\n", faults));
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
        /// The input/output view as the user runs it: the area checked in the plant level tree, the
        /// plant item and its attribute ticked, and the view run.
        /// </summary>
        private InputOutputViews RunTheInputOutputView()
        {
            var view = (InputOutputViews)Open(200);
            ((TreeView)Field(view, "trvLevels")).Nodes[0].Nodes[0].Checked = true;
            var plantItems = (Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl)Field(view, "gridPlantItems");
            Assert.Equal(1, plantItems.Table.Records.Count);
            plantItems.Table.Records[0].SetValue("IsSelected", true);
            foreach (BELLATORMasterProperty attribute in (BELLATORMasterProperties)Field(view, "_bellatorMasterProperties"))
                attribute.IsSelected = true;
            ((Button)Field(view, "btnExec")).PerformClick();
            AssertNoFaults();
            return view;
        }

        private static IEnumerable<Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl> Grids(Control control)
        {
            foreach (Control child in control.Controls)
            {
                if (child is Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl grid) yield return grid;
                foreach (var inner in Grids(child)) yield return inner;
            }
        }

        /// <summary>The user clicks the IsSelected check box of a record's row.</summary>
        private static void Tick(Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl grid, Syncfusion.Grouping.Record record)
        {
            var td = (Syncfusion.Windows.Forms.Grid.Grouping.GridTableDescriptor)record.ParentTable.TableDescriptor;
            PlantItemEntryTests.Click(grid, PlantItemEntryTests.RowOf(grid, e => e == record), td.ColumnToRowColIndex("IsSelected"));
        }

        /// <summary>
        /// Search / Result(s) as the user runs it by clicks: the area checked in the level tree, the
        /// plant item's and then its attribute's check boxes clicked (the attribute under its master
        /// item's plus), Execute; the view shows the value. The plant items' select-all header,
        /// clicked, ticks the plant item again after the user unticks it.
        /// </summary>
        [Fact]
        public void TheInputOutputViewRunsThePlantItemAndAttributeTheUserTicks()
        {
            var view = (InputOutputViews)Open(200);
            ((TreeView)Field(view, "trvLevels")).Nodes[0].Nodes[0].Checked = true;
            var plantItems = (Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl)Field(view, "gridPlantItems");
            var item = plantItems.Table.Records[0];
            Tick(plantItems, item);
            Assert.True(((BELLATORSiteComponent)item.GetData()).IsSelected);
            Application.DoEvents();
            Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl attributes = null;
            Syncfusion.Grouping.Record flow = null;
            foreach (var grid in Grids(view))
                foreach (Syncfusion.Grouping.Record master in grid.Table.Records)
                {
                    if (master.GetData() is BELLATORMasterProperty a && a.Name == "Flow") { attributes = grid; flow = master; }
                    foreach (Syncfusion.Grouping.NestedTable nested in master.NestedTables)
                        foreach (Syncfusion.Grouping.Record r in nested.ChildTable.Records)
                            if (r.GetData() is BELLATORMasterProperty p && p.Name == "Flow")
                            {
                                attributes = grid;
                                if (!master.IsExpanded) PlantItemEntryTests.Click(grid, PlantItemEntryTests.RowOf(grid, e => e == master), 0);
                                flow = r;
                            }
                }

            Assert.NotNull(flow);
            Tick(attributes, flow);
            Assert.True(((BELLATORMasterProperty)flow.GetData()).IsSelected);
            ((Button)Field(view, "btnExec")).PerformClick();
            AssertNoFaults();
            AssertShowsTheValue((Control)Field(view, "pnlGridContainer"));

            Tick(plantItems, item);
            Assert.False(((BELLATORSiteComponent)item.GetData()).IsSelected);
            int row, col;
            plantItems.TableDescriptor.ColumnToRowColIndex("IsSelected", out row, out col);
            for (row = 1; row < plantItems.TableModel.RowCount; row++)
                if (plantItems.TableModel[row, col + 1].TableCellIdentity.TableCellType == Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellType.ColumnHeaderCell) break;
            PlantItemEntryTests.Click(plantItems, row, col + 1);
            Assert.True(((BELLATORSiteComponent)item.GetData()).IsSelected);
            // Closed, the window asks whether to save the search: the user answers No.
            Application.Idle += AnswerNo;
            try { view.Close(); }
            finally { Application.Idle -= AnswerNo; }
        }

        private static void AnswerNo(object sender, EventArgs e)
        {
            var open = new Form[Application.OpenForms.Count];
            ((ICollection)Application.OpenForms).CopyTo(open, 0);
            foreach (Form form in open)
                if (form.Visible && form.Modal)
                    foreach (Control control in form.Controls)
                        if (control is Button button && button.Text == "No") button.PerformClick();
        }

        private static void AssertShowsTheValue(Control grids)
        {
            List<string> texts = CellTexts(grids);
            Assert.Contains("P-101", texts);
            Assert.Contains("Flow", texts);
            Assert.Contains("12.50", texts);
        }

        [Fact]
        public void TheInputOutputViewShowsThePlantItemsValue()
        {
            InputOutputViews view = RunTheInputOutputView();
            AssertShowsTheValue((Control)Field(view, "pnlGridContainer"));
        }

        /// <summary>
        /// The input/output view's result printed as the user does (a cell of its grid clicked, Print,
        /// the print dialog's OK) to the default printer (cups-pdf's): the PDF holds the rows' text.
        /// </summary>
        [Fact]
        public void TheInputOutputViewPrintsItsRowsText()
        {
            if (_pe.App.PrintDialogObj == null)
            {
                _pe.App.PrintDialogObj = new PrintDialog();
                _pe.App.PrintPreviewDialogObj = new PrintPreviewDialog();
                _pe.App.PageSetupDialogObj = new PageSetupDialog();
            }
            InputOutputViews view = RunTheInputOutputView();
            string folder = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF");
            var before = new HashSet<string>(System.IO.Directory.Exists(folder) ? System.IO.Directory.GetFiles(folder) : new string[0]);
            string printed = null;
            EventHandler ok = (sender, e) =>
            {
                foreach (Form form in new List<Form>(System.Linq.Enumerable.Cast<Form>(Application.OpenForms)))
                    if (form.Visible && form.Modal && ToolBarCommandsTests.FindButton(form, "OK") != null) ToolBarCommandsTests.FindButton(form, "OK").PerformClick();
            };
            try
            {
                Func<Control, GridControl> first = null;
                first = c => { foreach (Control child in c.Controls) { var g = child as GridControl ?? first(child); if (g != null) return g; } return null; };
                GridControl grid = first((Control)Field(view, "pnlGridContainer"));
                grid.CurrentCell.MoveTo(1, 1);
                Application.Idle += ok;
                view.Print();
                for (int i = 0; i < 100 && printed == null; i++)
                {
                    System.Threading.Thread.Sleep(200);
                    if (System.IO.Directory.Exists(folder))
                        foreach (string file in System.IO.Directory.GetFiles(folder))
                            if (!before.Contains(file) && ToolBarCommandsTests.PdfText(file).Contains("P-101")) printed = file;
                }
                Assert.NotNull(printed);
            }
            finally
            {
                Application.Idle -= ok;
                // The ticks go again, so the next search starts unticked.
                ((BELLATORSiteComponent)((Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl)Field(view, "gridPlantItems")).Table.Records[0].GetData()).IsSelected = false;
                foreach (BELLATORMasterProperty attribute in (BELLATORMasterProperties)Field(view, "_bellatorMasterProperties"))
                    attribute.IsSelected = false;
                Application.Idle += AnswerNo;
                try { view.Close(); }
                finally { Application.Idle -= AnswerNo; }
                if (printed != null) System.IO.File.Delete(printed);
            }
        }

        /// <summary>
        /// The grouped data arrays view: the user picks the data array type in its tree; its grid
        /// lists the plant item with the attribute of that type, its grouped attribute and value.
        /// </summary>
        [Fact]
        public void TheGroupedDataArraysViewShowsThePlantItemsArrayValue()
        {
            Form view = Open(420);
            var tree = (TreeView)Field(view, "trvGroupType");
            TreeNode type = tree.Nodes[0].Nodes[0];
            Assert.Equal("Vibration spectrum", type.Text);
            tree.SelectedNode = type;
            view.GetType().GetMethod("trvGroupType_AfterSelect", Private).Invoke(view,
                new object[] { tree, new TreeViewEventArgs(type, TreeViewAction.ByKeyboard) });
            AssertNoFaults();
            var grid = (Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl)Field(view, "gridGP");
            Syncfusion.Grouping.Record item = Assert.Single(grid.Table.Records);
            Assert.Equal("P-101", item.GetValue("Name"));
            Syncfusion.Grouping.Record attribute = Assert.Single(item.NestedTables["Properties"].ChildTable.Records);
            Assert.Equal("Vibration", attribute.GetValue("Name"));
            Syncfusion.Grouping.Record entry = Assert.Single(attribute.NestedTables["GroupedProperties"].ChildTable.Records);
            Assert.Equal("1x running speed", entry.GetValue("AttributeName"));
            // One value per project mode (Measurement, SystemStatus); the first is Measurement's.
            Syncfusion.Grouping.Record value = entry.NestedTables["GroupPropertyValues"].ChildTable.Records[0];
            Assert.Equal("4.2", value.GetValue("PropertyValue"));
        }

        /// <summary>
        /// The input/output view's search, saved in a folder of saved views, reopens from the list
        /// of views (BELLATORViewManager) as a result form whose grid shows the value.
        /// </summary>
        [Fact]
        public void ASavedSearchReopensWithThePlantItemsValue()
        {
            InputOutputViews view = RunTheInputOutputView();
            var folder = new BELLATORSearchGroupLevel();
            folder.Name = "Pumps";
            folder.Type = "Level";
            _pe.App.DBManagerObj.CommitObject(folder);
            view.SaveQuery("Pump flows", "", folder, false);
            BELLATORSearchCriteria search = null;
            foreach (BELLATORSearchCriteria saved in BELLATORModel.ChildModel.SearchCriterias)
                if (saved.Name == "Pump flows") search = saved;
            try
            {
                // The main window's list of the user's views, as the start restores it from the
                // user's settings, holds the saved search.
                var views = new PQueryList();
                views.arrPQueries = new ArrayList { search.ID };
                _pe.MainFrame.SetPQueryList(views);
                _pe.Log.Clear();
                Valnoria.LightRidge.PEAdvisor.ScreenManagement.BELLATORViewManager.OpenQuery(search);
                AssertNoFaults();
                var result = (ResultForm)_pe.App.LRRUIManagerObj._windowStore[search.ID];
                AssertShowsTheValue(result);
            }
            finally
            {
                BELLATORModel.ChildModel.SearchCriterias.Remove(search);
                DeleteSavedSearch(search, folder);
            }
        }

        /// <summary>The rows of the saved search and its folder go again.</summary>
        private void DeleteSavedSearch(BELLATORSearchCriteria search, BELLATORSearchGroupLevel folder)
        {
            string[] deletes = {
                "DELETE FROM [SearchCriteria] WHERE [ID] = @id", "DELETE FROM [UserSettings] WHERE [ID] = @settings",
                "DELETE FROM [SearchGroupLevels] WHERE [ID] = @id OR [ID] = @folder", "DELETE FROM [SearchGroupLevelLink] WHERE [ChildID] = @id" };
            var tables = new List<string>(deletes);
            foreach (string table in new[] { "SearchCriteriaModes", "SearchCriteriaLevels", "SearchCriteriaItems", "SearchCriteriaItemProperties",
                "SearchCriteriaMasterItems", "SearchCriteriaComponentTypes", "SearchCriteriaAggregateitems" })
                tables.Add("DELETE FROM [" + table + "] WHERE [SearchCriteriaID] = @id");
            var adapter = new Valnoria.Database.DataAdapter();
            var options = _pe.App.GetOptions();
            adapter.Initialized(options.DataBaseConnectionInfosObj[options.SelectedDBIndex]);
            using (var connection = new System.Data.SqlClient.SqlConnection(adapter.GetConnectionString()))
            {
                connection.Open();
                foreach (string delete in tables)
                {
                    var command = new System.Data.SqlClient.SqlCommand(delete, connection);
                    command.Parameters.AddWithValue("@id", search.ID);
                    command.Parameters.AddWithValue("@settings", search.UserSettingsID ?? "");
                    command.Parameters.AddWithValue("@folder", folder.LevelID);
                    command.ExecuteNonQuery();
                }
            }
        }
    }
}
