using System;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Valnoria.LightRidge.Options;
using Valnoria.LightRidge.Options.DBOptions;
using Valnoria.Utils.Cryptography;
using Valnoria.Utils.XMLUtils;
using Valnoria.LightRidge.PEAdvisor;
using Valnoria.LightRidge.PEAdvisor.UserControls;
using Xunit;

namespace Valnoria.Tests
{
    public class OptionsTests
    {
        private const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;

        /// <summary>
        /// The program's options as its start loads them (020's config folder, copied), published
        /// under "AppObject" for the option pages.
        /// </summary>
        private static BELLATORApp LoadProgramOptions()
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "Valnoria.sln"))) root = Path.GetDirectoryName(root);
            string appPath = Path.Combine(Path.GetTempPath(), "valnoria-options-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(appPath, "config"));
            foreach (string file in new[] { "options.xml", "version.xml" })
                File.Copy(Path.Combine(root, "020_ValnoriaLightRidgePEAdvisor", "config", file), Path.Combine(appPath, "config", file));

            var app = (BELLATORApp)FormatterServices.GetUninitializedObject(typeof(BELLATORApp));
            typeof(BELLATORApp).GetField("optionsFile", Private).SetValue(app, "\\config\\options.xml");
            typeof(BELLATORApp).GetField("versionFile", Private).SetValue(app, "\\config\\version.xml");
            app.AppPath = appPath;
            AppDomain.CurrentDomain.SetData("AppObject", app);
            Assert.True((bool)typeof(BELLATORApp).GetMethod("LoadOptions", Private).Invoke(app, null));
            return app;
        }

        /// <summary>
        /// The options window as the main window's menu opens it: choosing Preferences in its tree
        /// shows the loaded options, and saving the window writes the edited preferences back.
        /// </summary>
        [Fact]
        public void ThePreferencesPageShowsTheLoadedOptionsAndSavingTheWindowWritesTheEditsBack()
        {
            BELLATOROptions options = LoadProgramOptions().GetOptions();
            options.ShowRunStatus = true;
            options.ShowLabels = false;

            using (Options form = new Options(""))
            {
                TreeView tree = (TreeView)form.Controls["tvOptions"];
                OptionsUserControl window = (OptionsUserControl)form.Controls["panel1"].Controls["userControlOptionsMain"];
                TreeNode preferences = null;
                foreach (TreeNode group in tree.Nodes)
                    foreach (TreeNode node in group.Nodes)
                        if ((string)node.Tag == "SID_PERSISTANCE") preferences = node;
                form.Show();
                tree.SelectedNode = preferences;
                UserControl page = window.GetControl("SID_PERSISTANCE");
                Assert.NotNull(page);
                CheckBox showRunStatus = (CheckBox)page.Controls["chkShowRunStatus"];
                CheckBox showLabels = (CheckBox)page.Controls["chkShowLabels"];
                Assert.True(showRunStatus.Checked);
                Assert.False(showLabels.Checked);

                showRunStatus.Checked = false;
                showLabels.Checked = true;
                form.Save();
            }

            Assert.False(options.ShowRunStatus);
            Assert.True(options.ShowLabels);
        }

        /// <summary>
        /// The options window that the start opens on its database page: saving a changed
        /// connection writes the options file, the password encrypted there and plain in memory.
        /// </summary>
        [Fact]
        public void SavingAChangedConnectionWritesTheOptionsFileWithThePasswordEncrypted()
        {
            BELLATORApp app = LoadProgramOptions();
            DBInfo connection = app.GetOptions().DataBaseConnectionInfosObj[0];

            using (Options form = new Options("Login"))
            {
                connection.ServerName = "127.0.0.1,1434";
                connection.DatabasePWD = "valnoria-pw";
                form.Save();
            }

            BELLATOROptions saved = (BELLATOROptions)SGTXmlSerializer.DeserializeXML(app.OptionsFile, typeof(BELLATOROptions));
            Assert.Equal("127.0.0.1,1434", saved.DataBaseConnectionInfosObj[0].ServerName);
            Assert.NotEqual("valnoria-pw", saved.DataBaseConnectionInfosObj[0].DatabasePWD);
            Assert.Equal("valnoria-pw", CryptographyUtils.DecryptPassword(saved.DataBaseConnectionInfosObj[0].DatabasePWD));
            Assert.Equal("valnoria-pw", connection.DatabasePWD);
        }

        /// <summary>
        /// The drawings' label flags: the shipped options, which hold none, show every label, and
        /// a flag saved in the options file comes back as saved when the file is loaded again.
        /// </summary>
        [Fact]
        public void SavedGraphicsLabelFlagsLoadBackAsSaved()
        {
            BELLATORApp app = LoadProgramOptions();
            Assert.Equal(10, app.GetOptions().GraphicsLblsVisibility.Count);
            Assert.True(app.GetOptions().GraphicsLblsVisibility[0]);
            app.GetOptions().GraphicsLblsVisibility[0] = false;
            SGTXmlSerializer.SerializeAsXML(app.OptionsFile, typeof(BELLATOROptions), app.GetOptions());

            BELLATOROptions saved = (BELLATOROptions)SGTXmlSerializer.DeserializeXML(app.OptionsFile, typeof(BELLATOROptions));
            Assert.Equal(10, saved.GraphicsLblsVisibility.Count);
            Assert.False(saved.GraphicsLblsVisibility[0]);
            Assert.True(saved.GraphicsLblsVisibility[1]);
        }

        /// <summary>
        /// The project options window: the user marks the second option set active and presses
        /// OK; the project options file then holds that set as the active one.
        /// </summary>
        [Fact]
        public void AnOptionSetMarkedActiveIsWrittenToTheProjectOptionsFile()
        {
            BELLATORApp app = LoadProgramOptions();
            typeof(BELLATORApp).GetField("projOptionsFile", Private).SetValue(app, "\\config\\ProjectOptions.xml");
            var sets = new Valnoria.LightRidge.ProjectOptions.BELLATORProjectOptions();
            sets.ProjectInfosObj.Add(new Valnoria.LightRidge.ProjectOptions.ProjectInfo.ProjectInfo("Unit 3") { Active = true });
            sets.ProjectInfosObj.Add(new Valnoria.LightRidge.ProjectOptions.ProjectInfo.ProjectInfo("Unit 4"));
            SGTXmlSerializer.SerializeAsXML(app.ProjectOptionsFile, sets.GetType(), sets);

            using (var form = new ProjectOptionsForm())
            {
                form.Show();
                var grid = (Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl)form.Controls["panel1"].Controls["gridProjectOptions"];
                grid.Table.Records[1].SetValue("Active", true);
                ((Button)form.Controls["cmdOk"]).PerformClick();
            }

            var saved = (Valnoria.LightRidge.ProjectOptions.BELLATORProjectOptions)SGTXmlSerializer.DeserializeXML(app.ProjectOptionsFile, sets.GetType());
            Assert.False(saved.ProjectInfosObj[0].Active);
            Assert.True(saved.ProjectInfosObj[1].Active);
        }
    }

    /// <summary>The options window as Tools > Options opens it in the logged-in program.</summary>
    public class OptionsPagesTests : IClassFixture<LoggedInPEAdvisor>
    {
        private readonly LoggedInPEAdvisor _pe;

        public OptionsPagesTests(LoggedInPEAdvisor pe)
        {
            _pe = pe;
        }

        /// <summary>
        /// The pages that did not open (UOM type definition, data arrays, the historian text
        /// collection of the shipped options) open from the tree, which shows their names; the
        /// messaging server page, built after the window's text fill, has its labels.
        /// </summary>
        [Fact]
        public void ThePagesOfTheTreeOpenWithTheirNamesAndLabels()
        {
            _pe.Log.Clear();
            Assert.True(_pe.App.LRRUIManagerObj.ShowWindow(260));
            Form form = (Form)_pe.App.LRRUIManagerObj._windowStore[260];
            try
            {
                TreeView tree = (TreeView)form.Controls["tvOptions"];
                OptionsUserControl window = (OptionsUserControl)form.Controls["panel1"].Controls["userControlOptionsMain"];
                var names = new System.Collections.Generic.Dictionary<string, string>();
                foreach (TreeNode group in tree.Nodes)
                    foreach (TreeNode node in group.Nodes)
                    {
                        names[(string)node.Tag] = node.Text;
                        if (Array.IndexOf(new[] { "SID_UOM_TYPE_DEF", "SID_DATA_ARRAYS", "SID_HIST_TEXT_COLLECTION", "SID_MSG_SERVER" }, node.Tag) >= 0)
                        {
                            tree.SelectedNode = node;
                            Assert.True(window.GetControl((string)node.Tag) != null, node.Text);
                        }
                    }
                Assert.Equal("Tuning Information", names["SID_13"]);
                var texts = (Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl)window.GetControl("SID_HIST_TEXT_COLLECTION").Controls["gridHistTexts"];
                Assert.Equal("ON", texts.Table.Records[0].GetValue("HistText"));
                Assert.Equal("Server Ip", window.GetControl("SID_MSG_SERVER").Controls["lblServerIP"].Text);
                foreach (log4net.Core.LoggingEvent e in _pe.Log.GetEvents())
                    Assert.True(e.Level < log4net.Core.Level.Warn, e.RenderedMessage);
            }
            finally
            {
                form.Close();
            }
        }

        /// <summary>
        /// The Excel Views page, saved through the window as the tool bar's Save does, keeps a
        /// view typed into its fields: the view is in the database and selected in the page's list.
        /// </summary>
        [Fact]
        public void TheExcelViewsPageSavesAViewTypedIntoItsFields()
        {
            _pe.Log.Clear();
            Assert.True(_pe.App.LRRUIManagerObj.ShowWindow(260));
            Options form = (Options)_pe.App.LRRUIManagerObj._windowStore[260];
            Valnoria.LightRidge.BusinessObjects.BELLATORChart chart = null;
            try
            {
                TreeView tree = (TreeView)form.Controls["tvOptions"];
                OptionsUserControl window = (OptionsUserControl)form.Controls["panel1"].Controls["userControlOptionsMain"];
                foreach (TreeNode group in tree.Nodes)
                    foreach (TreeNode node in group.Nodes)
                        if ((string)node.Tag == "SID_EXCEL_VIEWS") tree.SelectedNode = node;
                UserControl page = window.GetControl("SID_EXCEL_VIEWS");
                foreach (string[] field in new[] { new[] { "textBoxWorkBookName", "Book1.xlsx" }, new[] { "textBoxSheetName", "Sheet1" },
                    new[] { "textBoxChartName", "Chart1" }, new[] { "textBoxDisplayName", "Flow chart" }, new[] { "textBoxDescription", "Flow of P-101" } })
                    page.Controls.Find(field[0], true)[0].Text = field[1];
                form.Save();

                chart = ((ComboBox)page.Controls.Find("comboBoxExcelViews", true)[0]).SelectedItem as Valnoria.LightRidge.BusinessObjects.BELLATORChart;
                Assert.True(chart != null && chart.DisplayName == "Flow chart");
                Assert.Equal("Sheet1", Sql("SELECT [SheetName] FROM [Charts] WHERE [DisplayName] = @value", "Flow chart"));
                Assert.Equal("Chart", Sql("SELECT [ViewType] FROM [ExcelViews] WHERE [ViewID] = @value", chart.ID));
                foreach (log4net.Core.LoggingEvent e in _pe.Log.GetEvents())
                    Assert.True(e.Level < log4net.Core.Level.Warn, e.RenderedMessage);
            }
            finally
            {
                Sql("DELETE FROM [ExcelViews] WHERE [ViewID] = @value", chart == null ? "" : chart.ID);
                Sql("DELETE FROM [Charts] WHERE [DisplayName] = @value", "Flow chart");
                form.Close();
            }
        }

        /// <summary>
        /// The Excel Views page only opened, the window saved: no view is added and no message shown
        /// (the new-view entry "0" gave an empty-named view, and "Excel View Exists" at every save).
        /// </summary>
        [Fact]
        public void TheExcelViewsPageOnlyOpenedAddsNoViewOnSave()
        {
            Assert.True(_pe.App.LRRUIManagerObj.ShowWindow(260));
            Options form = (Options)_pe.App.LRRUIManagerObj._windowStore[260];
            bool shown = false;
            EventHandler box = (sender, e) =>
            {
                foreach (Form open in new System.Collections.Generic.List<Form>(System.Linq.Enumerable.Cast<Form>(Application.OpenForms)))
                    if (open.Visible && open.GetType().Name == "MessageBoxForm") { shown = true; open.Close(); }
            };
            try
            {
                TreeView tree = (TreeView)form.Controls["tvOptions"];
                foreach (TreeNode group in tree.Nodes)
                    foreach (TreeNode node in group.Nodes)
                        if ((string)node.Tag == "SID_EXCEL_VIEWS") tree.SelectedNode = node;
                int charts = Valnoria.LightRidge.BusinessObjects.BELLATORModel.ChildModel.ExcelCharts.Count;
                Application.Idle += box;
                form.Save();
                Assert.False(shown);
                Assert.Equal(charts, Valnoria.LightRidge.BusinessObjects.BELLATORModel.ChildModel.ExcelCharts.Count);
                Assert.Equal(1, Convert.ToInt32(Sql("SELECT COUNT(*) FROM [Charts] WHERE [DisplayName] = @value", "")));
            }
            finally
            {
                Application.Idle -= box;
                form.Close();
            }
        }

        /// <summary>
        /// The Trend Compression page: the user picks two resolutions, fills their rows and saves the
        /// window, then types the second period anew and saves again: the options hold the new
        /// period (the rows that the count change built set no change, so the second save did nothing).
        /// </summary>
        [Fact]
        public void ATrendCompressionPeriodTypedAfterASaveIsSaved()
        {
            Assert.True(_pe.App.LRRUIManagerObj.ShowWindow(260));
            Options form = (Options)_pe.App.LRRUIManagerObj._windowStore[260];
            var options = _pe.App.GetOptions();
            var stored = options.TrendCompDetails;
            try
            {
                TreeView tree = (TreeView)form.Controls["tvOptions"];
                OptionsUserControl window = (OptionsUserControl)form.Controls["panel1"].Controls["userControlOptionsMain"];
                foreach (TreeNode group in tree.Nodes)
                    foreach (TreeNode node in group.Nodes)
                        if ((string)node.Tag == "SID_TREND_COMPRESSION") tree.SelectedNode = node;
                UserControl page = window.GetControl("SID_TREND_COMPRESSION");
                ((ComboBox)page.Controls.Find("comboBoxNoOfRes", true)[0]).SelectedIndex = 1;
                foreach (Control box in page.Controls.Find("textBoxPeriodValue", true)) box.Text = "1";
                foreach (Control box in page.Controls.Find("textBoxNoOfPoints", true)) box.Text = "10";
                form.Save();
                Assert.Equal("1", options.TrendCompDetails.PeriodsDetails[1].Period);
                page.Controls.Find("textBoxPeriodValue", true)[0].Text = "3";
                form.Save();
                Assert.Equal("3", options.TrendCompDetails.PeriodsDetails[1].Period);
            }
            finally
            {
                options.TrendCompDetails = stored;
                form.Close();
            }
        }

        /// <summary>
        /// The Recording Values Information page: the recording database typed into its grid's
        /// add-new row and saved through the window is the RecordingValuesDBConnectionInfos row.
        /// </summary>
        [Fact]
        public void TheRecordingValuesPageSavesADatabaseTypedIntoItsGrid()
        {
            // The program's start marks the collections initialized before its message loop.
            bool wasInitialized = Valnoria.BusinessObjects.CustomCollection.IsInitialized;
            Valnoria.BusinessObjects.CustomCollection.IsInitialized = true;
            Assert.True(_pe.App.LRRUIManagerObj.ShowWindow(260));
            Options form = (Options)_pe.App.LRRUIManagerObj._windowStore[260];
            var connections = _pe.App.GetOptions().RecordingValuesConnectionObj;
            try
            {
                TreeView tree = (TreeView)form.Controls["tvOptions"];
                OptionsUserControl window = (OptionsUserControl)form.Controls["panel1"].Controls["userControlOptionsMain"];
                foreach (TreeNode group in tree.Nodes)
                    foreach (TreeNode node in group.Nodes)
                        if ((string)node.Tag == "SID_15") tree.SelectedNode = node;
                var grid = (Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl)window.GetControl("SID_15").Controls.Find("gridInfo", true)[0];
                PlantItemEntryTests.AddRow(grid, grid.Table, "DatabaseName", "RecordedValues", "DatabaseType", "SQLSERVER", "ServerName", "127.0.0.1");
                form.Save();

                Assert.Equal("127.0.0.1", Sql("SELECT [ServerName] FROM [RecordingValuesDBConnectionInfos] WHERE [DatabaseName] = @value", "RecordedValues"));
            }
            finally
            {
                Sql("DELETE FROM [RecordingValuesDBConnectionInfos] WHERE [DatabaseName] = @value", "RecordedValues");
                for (int i = connections.Count - 1; i >= 0; i--)
                    if (connections[i].DatabaseName == "RecordedValues") connections.RemoveAt(i);
                form.Close();
                Valnoria.BusinessObjects.CustomCollection.IsInitialized = wasInitialized;
            }
        }

        /// <summary>
        /// The Chemical Components page: a group typed with Is Chemical ticked and two components,
        /// each naming a material picked from the Iupacname list (the schema's Materials), saves
        /// through the window with both components and their materials.
        /// </summary>
        [Fact]
        public void TheChemicalComponentsPageSavesAChemicalGroupWithTwoMaterials()
        {
            bool wasInitialized = Valnoria.BusinessObjects.CustomCollection.IsInitialized;
            Valnoria.BusinessObjects.CustomCollection.IsInitialized = true;
            Assert.True(_pe.App.LRRUIManagerObj.ShowWindow(260));
            Options form = (Options)_pe.App.LRRUIManagerObj._windowStore[260];
            try
            {
                TreeView tree = (TreeView)form.Controls["tvOptions"];
                OptionsUserControl window = (OptionsUserControl)form.Controls["panel1"].Controls["userControlOptionsMain"];
                foreach (TreeNode group in tree.Nodes)
                    foreach (TreeNode node in group.Nodes)
                        if ((string)node.Tag == "SID_CHEMICAL_COMP") tree.SelectedNode = node;
                Control page = window.GetControl("SID_CHEMICAL_COMP");
                var groups = (Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl)page.Controls.Find("gridConfiguration", true)[0];
                var components = (Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl)page.Controls.Find("gridChemicalComponents", true)[0];
                PlantItemEntryTests.AddRow(groups, groups.Table, "PropertyType", "Fuel gas");
                int row = PlantItemEntryTests.RowOf(groups, e => e is Syncfusion.Grouping.Record r && (string)r.GetValue("PropertyType") == "Fuel gas");
                int name = groups.TableDescriptor.ColumnToRowColIndex("PropertyType");
                PlantItemEntryTests.Click(groups, row, groups.TableDescriptor.ColumnToRowColIndex("IsChemical"));
                // The group is chosen again (its components then take materials).
                PlantItemEntryTests.Click(groups, PlantItemEntryTests.RowOf(groups, e => e.Kind == Syncfusion.Grouping.DisplayElementKind.AddNewRecord), name);
                PlantItemEntryTests.Click(groups, row, name);
                PlantItemEntryTests.AddRow(components, components.Table, "Name", "Methane", "MaterialID", "Methane");
                PlantItemEntryTests.AddRow(components, components.Table, "Name", "Ethane", "MaterialID", "Ethane");
                form.Save();

                Assert.True((bool)Sql("SELECT [IsChemical] FROM [PropertyTypes] WHERE [PropertyType] = @value", "Fuel gas"));
                Assert.Equal("2", Sql("SELECT COUNT(*) FROM [LookUpProperties] WHERE [MaterialID] IN (1, 2) AND [PropertyID] IN (SELECT [ID] FROM [PropertyTypes] WHERE [PropertyType] = @value)", "Fuel gas").ToString());
            }
            finally
            {
                Sql("DELETE FROM [LookUpProperties] WHERE [PropertyID] IN (SELECT [ID] FROM [PropertyTypes] WHERE [PropertyType] = @value)", "Fuel gas");
                Sql("DELETE FROM [PropertyTypes] WHERE [PropertyType] = @value", "Fuel gas");
                form.Close();
                Valnoria.BusinessObjects.CustomCollection.IsInitialized = wasInitialized;
            }
        }

        /// <summary>Opens Options (260) at a page of its tree and returns the window and the page's grid.</summary>
        private Options OpenPage(string tag, string gridName, out UserControl page, out Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl grid)
        {
            // The program's start marks the collections initialized before its message loop (ClosePage takes it back).
            wasInitialized = Valnoria.BusinessObjects.CustomCollection.IsInitialized;
            Valnoria.BusinessObjects.CustomCollection.IsInitialized = true;
            Assert.True(_pe.App.LRRUIManagerObj.ShowWindow(260));
            Options form = (Options)_pe.App.LRRUIManagerObj._windowStore[260];
            TreeView tree = (TreeView)form.Controls["tvOptions"];
            OptionsUserControl window = (OptionsUserControl)form.Controls["panel1"].Controls["userControlOptionsMain"];
            foreach (TreeNode group in tree.Nodes)
                foreach (TreeNode node in group.Nodes)
                    if ((string)node.Tag == tag) tree.SelectedNode = node;
            page = window.GetControl(tag);
            grid = (Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl)page.Controls.Find(gridName, true)[0];
            return form;
        }

        private bool wasInitialized;
        private void ClosePage(Options form) { form.Close(); Valnoria.BusinessObjects.CustomCollection.IsInitialized = wasInitialized; }

        private static void User(Control control, string handler, EventArgs e)
        {
            typeof(Control).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { e });
        }

        /// <summary>
        /// Data Type Definition: "BELLATORNumber", Tab, "Numeric value" typed into the add-new row land in the
        /// name and description cells (the stand-in's Tab kept the edit, so both landed in the name) and are saved.
        /// </summary>
        [Fact]
        public void TabInTheDataTypeAddNewRowMovesTheTypingToTheNextCell()
        {
            UserControl page;
            Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl grid;
            Options form = OpenPage("SID_45", "gridUOMDefinition", out page, out grid);
            try
            {
                int row = PlantItemEntryTests.RowOf(grid, e => e.Kind == Syncfusion.Grouping.DisplayElementKind.AddNewRecord);
                PlantItemEntryTests.Click(grid, row, grid.TableDescriptor.ColumnToRowColIndex("Name"));
                foreach (char c in "BELLATORNumber") User(grid.TableControl, "OnKeyPress", new KeyPressEventArgs(c));
                User(grid.TableControl, "OnKeyDown", new KeyEventArgs(Keys.Tab));
                foreach (char c in "Numeric value") User(grid.TableControl, "OnKeyPress", new KeyPressEventArgs(c));
                User(grid.TableControl, "OnKeyDown", new KeyEventArgs(Keys.Enter));
                form.Save();
                Assert.Equal("Numeric value", Sql("SELECT [DataTypeDescription] FROM [BELLATORDataTypes] WHERE [DataTypeName] = @value", "BELLATORNumber"));
            }
            finally
            {
                Sql("DELETE FROM [BELLATORDataTypes] WHERE [DataTypeName] = @value", "BELLATORNumber");
                ClosePage(form);
            }
        }

        /// <summary>
        /// UOM Type Definition: a type typed into the grid and saved is in the model's UOM types at once,
        /// which 100's Uom Type column offers (it was offered only after a restart).
        /// </summary>
        [Fact]
        public void ASavedUomTypeIsInTheModelsUomTypesAtOnce()
        {
            UserControl page;
            Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl grid;
            Options form = OpenPage("SID_UOM_TYPE_DEF", "gridUOMTye", out page, out grid);
            try
            {
                PlantItemEntryTests.AddRow(grid, grid.Table, "Name", "Flowrate39", "Description", "Volume flow");
                form.Save();
                bool offered = false;
                foreach (Valnoria.LightRidge.BusinessObjects.LRRUOMType t in Valnoria.LightRidge.BusinessObjects.BELLATORModel.GetObjectCopy(typeof(Valnoria.LightRidge.BusinessObjects.LRRUOMTypes)))
                    offered |= t.Name == "Flowrate39";
                Assert.True(offered);
            }
            finally
            {
                Sql("DELETE FROM [UOMType] WHERE [Name] = @value", "Flowrate39");
                ClosePage(form);
            }
        }

        /// <summary>
        /// UOM Type Definition: the user clicks a type's row header and presses Delete, and answers Yes to the page's
        /// own question (its RecordDeleting handler): the type is gone from the grid and, saved, from the database.
        /// </summary>
        [Fact]
        public void DeleteRemovesTheUomTypeSelectedByItsRowHeader()
        {
            UserControl page;
            Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl grid;
            Options form = OpenPage("SID_UOM_TYPE_DEF", "gridUOMTye", out page, out grid);
            void Yes(Control parent) { foreach (Control c in parent.Controls) if (c is Button b && b.Text == "Yes") b.PerformClick(); else Yes(c); }
            EventHandler answerYes = (s, e) =>
            {
                var open = new Form[Application.OpenForms.Count];
                ((System.Collections.ICollection)Application.OpenForms).CopyTo(open, 0);
                foreach (Form dialog in open) if (dialog.Visible && dialog.Modal) Yes(dialog);
            };
            try
            {
                PlantItemEntryTests.AddRow(grid, grid.Table, "Name", "Length", "Description", "Length units");
                form.Save();
                Assert.Equal("Length units", Sql("SELECT [Description] FROM [UOMType] WHERE [Name] = @value", "Length"));
                PlantItemEntryTests.Click(grid, PlantItemEntryTests.RowOf(grid, e => e.GetData() is Valnoria.LightRidge.BusinessObjects.LRRUOMType t && t.Name == "Length"), 0);
                Application.Idle += answerYes;
                Message key = Message.Create(grid.TableControl.Handle, 0x100, (IntPtr)Keys.Delete, IntPtr.Zero);
                grid.TableControl.PreProcessMessage(ref key);
                User(grid.TableControl, "OnKeyDown", new KeyEventArgs(Keys.Delete));
                Assert.Equal(-1, PlantItemEntryTests.RowOf(grid, e => e.GetData() is Valnoria.LightRidge.BusinessObjects.LRRUOMType t && t.Name == "Length"));
                form.Save();
                Assert.Null(Sql("SELECT [Description] FROM [UOMType] WHERE [Name] = @value", "Length"));
            }
            finally
            {
                Application.Idle -= answerYes;
                Sql("DELETE FROM [UOMType] WHERE [Name] = @value", "Length");
                ClosePage(form);
            }
        }

        /// <summary>
        /// UOM Type Definition: the user stays on a type that is not the first, saves, edits one of the units the unit grid
        /// then shows and saves again: the unit keeps its type (the grid showed every unit, or that type's units while the
        /// save gave the edited unit to the first type).
        /// </summary>
        [Fact]
        public void AUnitEditedAfterASaveKeepsItsType()
        {
            Sql("INSERT INTO [UOMType] ([ID], [Name], [Base], [IsEVV], [UID]) VALUES ('ut61a', 'Pressure61', 0, 0, '1'), ('ut61b', 'Mass61', 0, 0, '1');"
                + " INSERT INTO [UOM] ([ID], [Name], [Base], [UID]) VALUES ('u61a', 'bar61', 0, '1'), ('u61b', 'kg61', 0, '1');"
                + " INSERT INTO [UOMTypeXRef] ([ID], [UOM], [UOMType], [Multiplier], [UID]) VALUES ('x61a', 'u61a', 'ut61a', '1', '1'), ('x61b', 'u61b', 'ut61b', '1', '1')", "");
            UserControl page;
            Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl grid;
            Options form = OpenPage("SID_UOM_TYPE_DEF", "gridUOMTye", out page, out grid);
            try
            {
                var units = (Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl)page.Controls.Find("gridUOM", true)[0];
                Assert.NotEqual("Mass61", ((Valnoria.LightRidge.BusinessObjects.LRRUOMType)grid.Table.Records[0].GetData()).Name);
                PlantItemEntryTests.Click(grid, PlantItemEntryTests.RowOf(grid, e => e.GetData() is Valnoria.LightRidge.BusinessObjects.LRRUOMType t && t.Name == "Mass61"), grid.TableDescriptor.ColumnToRowColIndex("Name"));
                form.Save();
                int row = PlantItemEntryTests.RowOf(units, e => e.GetData() is Valnoria.LightRidge.BusinessObjects.LRRUOMTypeXRef x && x.ID == "x61b");
                PlantItemEntryTests.Click(units, row, units.TableDescriptor.ColumnToRowColIndex("Description"));
                foreach (char c in "Kilogram") User(units.TableControl, "OnKeyPress", new KeyPressEventArgs(c));
                User(units.TableControl, "OnKeyDown", new KeyEventArgs(Keys.Enter));
                form.Save();
                Assert.Equal("Kilogram", Sql("SELECT [Description] FROM [UOMTypeXRef] WHERE [ID] = @value", "x61b"));
                Assert.Equal("ut61b", Sql("SELECT [UOMType] FROM [UOMTypeXRef] WHERE [ID] = @value", "x61b"));
            }
            finally
            {
                Sql("DELETE FROM [UOMTypeXRef] WHERE [ID] IN ('x61a', 'x61b'); DELETE FROM [UOM] WHERE [ID] IN ('u61a', 'u61b'); DELETE FROM [UOMType] WHERE [ID] IN ('ut61a', 'ut61b')", "");
                ClosePage(form);
            }
        }

        /// <summary>
        /// UOM Type Definition: the user clicks a base type's row header, Ctrl-clicks another type's, presses Delete and
        /// answers Yes: the other type goes, the base type stays (the current row, not the row deleted, was checked).
        /// </summary>
        [Fact]
        public void DeletingSeveralTypesKeepsTheBaseTypeAmongThem()
        {
            Sql("INSERT INTO [UOMType] ([ID], [Name], [Base], [IsEVV], [UID]) VALUES ('ut61c', 'Volume61', 1, 0, '1'), ('ut61d', 'Area61', 0, 0, '1')", "");
            UserControl page;
            Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl grid;
            Options form = OpenPage("SID_UOM_TYPE_DEF", "gridUOMTye", out page, out grid);
            void Yes(Control parent) { foreach (Control c in parent.Controls) if (c is Button b && b.Text == "Yes") b.PerformClick(); else Yes(c); }
            EventHandler answerYes = (s, e) =>
            {
                var open = new Form[Application.OpenForms.Count];
                ((System.Collections.ICollection)Application.OpenForms).CopyTo(open, 0);
                foreach (Form dialog in open) if (dialog.Visible && dialog.Modal) Yes(dialog);
            };
            Predicate<Syncfusion.Grouping.Element> volume = e => e.GetData() is Valnoria.LightRidge.BusinessObjects.LRRUOMType t && t.Name == "Volume61";
            Predicate<Syncfusion.Grouping.Element> area = e => e.GetData() is Valnoria.LightRidge.BusinessObjects.LRRUOMType t && t.Name == "Area61";
            try
            {
                PlantItemEntryTests.Click(grid, PlantItemEntryTests.RowOf(grid, volume), 0);
                // Ctrl and a press on a row header: the current cell moves to that row, which joins the selection.
                int areaRow = PlantItemEntryTests.RowOf(grid, area);
                grid.TableControl.CurrentCell.MoveTo(areaRow, 1);
                grid.TableModel.Selections.Add(Syncfusion.Windows.Forms.Grid.GridRangeInfo.Row(areaRow));
                Application.Idle += answerYes;
                Message key = Message.Create(grid.TableControl.Handle, 0x100, (IntPtr)Keys.Delete, IntPtr.Zero);
                grid.TableControl.PreProcessMessage(ref key);
                User(grid.TableControl, "OnKeyDown", new KeyEventArgs(Keys.Delete));
                Assert.Equal(-1, PlantItemEntryTests.RowOf(grid, area));
                Assert.NotEqual(-1, PlantItemEntryTests.RowOf(grid, volume));
            }
            finally
            {
                Application.Idle -= answerYes;
                Sql("DELETE FROM [UOMType] WHERE [ID] IN ('ut61c', 'ut61d')", "");
                ClosePage(form);
            }
        }

        /// <summary>
        /// UOM Type Definition: on a type, the user deletes one unit row (Yes), adds another unit with its multiplier and
        /// saves: the added unit is stored under the type (the delete step committed it before it was given its type).
        /// </summary>
        [Fact]
        public void AUnitAddedBesideADeletedOneIsSavedUnderItsType()
        {
            bool wasTracking = Valnoria.BusinessObjects.CustomCollection.IsInitialized;
            Valnoria.BusinessObjects.CustomCollection.IsInitialized = true;
            var units = Valnoria.LightRidge.BusinessObjects.BELLATORModel.ChildModel.UOMs;
            var kg = new Valnoria.LightRidge.BusinessObjects.LRRUOM { Name = "kg62" };
            var g = new Valnoria.LightRidge.BusinessObjects.LRRUOM { Name = "g62" };
            units.Add(kg);
            units.Add(g);
            _pe.App.DBManagerObj.CommitCollection(units.GetChanges());
            Sql("INSERT INTO [UOMType] ([ID], [Name], [Base], [IsEVV], [UID]) VALUES ('ut62', 'Mass62', 0, 0, '1');"
                + " INSERT INTO [UOMTypeXRef] ([ID], [UOM], [UOMType], [Multiplier], [UID]) VALUES ('x62', @value, 'ut62', '1', '1')", kg.ID);
            UserControl page;
            Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl grid;
            Options form = OpenPage("SID_UOM_TYPE_DEF", "gridUOMTye", out page, out grid);
            void Yes(Control parent) { foreach (Control c in parent.Controls) if (c is Button b && b.Text == "Yes") b.PerformClick(); else Yes(c); }
            EventHandler answerYes = (s, e) =>
            {
                var open = new Form[Application.OpenForms.Count];
                ((System.Collections.ICollection)Application.OpenForms).CopyTo(open, 0);
                foreach (Form dialog in open) if (dialog.Visible && dialog.Modal) Yes(dialog);
            };
            try
            {
                var xrefs = (Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl)page.Controls.Find("gridUOM", true)[0];
                PlantItemEntryTests.Click(grid, PlantItemEntryTests.RowOf(grid, e => e.GetData() is Valnoria.LightRidge.BusinessObjects.LRRUOMType t && t.Name == "Mass62"), grid.TableDescriptor.ColumnToRowColIndex("Name"));
                PlantItemEntryTests.Click(xrefs, PlantItemEntryTests.RowOf(xrefs, e => e.GetData() is Valnoria.LightRidge.BusinessObjects.LRRUOMTypeXRef x && x.ID == "x62"), 0);
                Application.Idle += answerYes;
                Message key = Message.Create(xrefs.TableControl.Handle, 0x100, (IntPtr)Keys.Delete, IntPtr.Zero);
                xrefs.TableControl.PreProcessMessage(ref key);
                User(xrefs.TableControl, "OnKeyDown", new KeyEventArgs(Keys.Delete));
                Application.Idle -= answerYes;
                PlantItemEntryTests.AddRow(xrefs, xrefs.Table, "UOM", "g62", "Multiplier", "0.001");
                form.Save();
                Assert.Null(Sql("SELECT [ID] FROM [UOMTypeXRef] WHERE [ID] = @value", "x62"));
                Assert.Equal("ut62", Sql("SELECT [UOMType] FROM [UOMTypeXRef] WHERE [UOM] = @value", g.ID));
            }
            finally
            {
                Application.Idle -= answerYes;
                Sql("DELETE FROM [UOMTypeXRef] WHERE [UOM] = @value", g.ID);
                Sql("DELETE FROM [UOMTypeXRef] WHERE [UOMType] = @value; DELETE FROM [UOMType] WHERE [ID] = @value", "ut62");
                units.Remove(kg);
                units.Remove(g);
                _pe.App.DBManagerObj.CommitCollection(units.GetChanges());
                units.RefreshCollection();
                ClosePage(form);
                Valnoria.BusinessObjects.CustomCollection.IsInitialized = wasTracking;
            }
        }

        /// <summary>Runs SQL with @value; returns the first column of the first row.</summary>
        private object Sql(string sql, string value)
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
    }
}
