// The report window (640), with a report deployed from ApplicationManager's Datasource
// Configuration pane, and the dashboard viewer (620) as the program opens them, in the logged-in
// program of the screens test.
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.PEAdvisor;
using Valnoria.LightRidge.PEAdvisor.DashBoard;
using Valnoria.LightRidge.PEAdvisor.Reports;
using Valnoria.Stubs.Reporting;
using Xunit;
using AppManager = Valnoria.LightRidge.ApplicationManager;

namespace Valnoria.Tests
{
    public class ReportAndDashboardViewersTests : IClassFixture<LoggedInPEAdvisor>
    {
        private static readonly BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;
        private readonly LoggedInPEAdvisor _pe;

        public ReportAndDashboardViewersTests(LoggedInPEAdvisor pe)
        {
            _pe = pe;
            // The program sets this as its last step before its message loop (BELLATORApp),
            // from when on new records are marked for insertion.
            Valnoria.BusinessObjects.CustomCollection.IsInitialized = true;
        }

        private void AssertNothingFailed()
        {
            foreach (log4net.Core.LoggingEvent e in _pe.Log.GetEvents())
                Assert.True(e.Level < log4net.Core.Level.Warn, e.LoggerName + ": " + e.RenderedMessage);
            Assert.Empty(_pe.Errors);
        }

        private static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, Private).GetValue(target);
        }

        /// <summary>
        /// In ApplicationManager's Datasource Configuration pane (tree key 180) the user names the
        /// report server (the stand-in, serving an empty folder), saves it and deploys a report
        /// file through Add Reports (Select Reports, the file dialog, Deploy); the report window
        /// (640) then lists the report under the deploy folder and, chosen, shows its data source.
        /// </summary>
        [Fact]
        public void AReportDeployedFromTheDatasourceConfigurationPaneIsListedInTheReportWindow()
        {
            // Both programs read the report configuration beside them, here the test host.
            string path = Path.Combine(Application.StartupPath, "config", "ReportServerConfig.xml");
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.Copy(Path.Combine(_pe.Server.Root, "015_ValnoriaLightRidge", "config", "ReportServerConfig.xml"), path, true);
            string report = Path.Combine(_pe.Server.Root, "tests", "data", "reports", "Boilers.rdl");
            string reports = Path.Combine(Path.GetTempPath(), "reports-" + Guid.NewGuid().ToString("N"));
            var manager = (AppManager.BELLATORApp)FormatterServices.GetUninitializedObject(typeof(AppManager.BELLATORApp));
            manager.DBManagerObj = _pe.App.DBManagerObj;
            bool selected = false, chosen = false, deploying = false, deployed = false;
            var seen = new System.Collections.Generic.List<string>();
            DateTime start = DateTime.Now;
            EventHandler idle = null;
            var ticks = new Timer { Interval = 200 };
            try
            {
                using (ReportServer server = new ReportServer(0, reports))
                {
                    AppDomain.CurrentDomain.SetData("AppObject", manager);
                    try
                    {
                        using (var window = new Form())
                        {
                            var container = new AppManager.UCContainer();
                            window.Controls.Add(container);
                            container.ActivateControl("180", null);
                            window.Show();
                            Field<TextBox>(container.ActivePane, "txtServerName").Text = server.Name;
                            Field<Button>(container.ActivePane, "btnSave").PerformClick();
                            idle = (sender, e) =>
                            {
                                foreach (Form open in Application.OpenForms.Cast<Form>().ToArray())
                                {
                                    if (!open.Visible) continue;
                                    string name = open.GetType().Name;
                                    bool step = name == "MessageBoxForm" || name == "DialogForm" || open is AppManager.AddReportDialog;
                                    if (step && DateTime.Now - start > TimeSpan.FromMinutes(2))
                                    {
                                        // A step that does not end fails the test, naming what stayed on screen.
                                        seen.Add(name + " stayed open");
                                        open.Close();
                                    }
                                    else if (name == "MessageBoxForm")
                                    {
                                        if (deploying) deployed = true;
                                        else seen.Add("a message box before Deploy");
                                        open.Close();
                                    }
                                    else if (name == "DialogForm" && !chosen)
                                    {
                                        // The file dialog: the file's name typed, then Open.
                                        chosen = true;
                                        Controls(open).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = report;
                                        Controls(open).OfType<Button>().First(b => b.Text == "Open").PerformClick();
                                    }
                                    else if (open is AppManager.AddReportDialog && !selected)
                                    {
                                        selected = true;
                                        Field<Button>(open, "btnFileDialog").PerformClick();
                                        deploying = true;
                                        Field<Button>(open, "btnDeploy").PerformClick();
                                    }
                                }
                            };
                            // The message boxes are closed throughout, so a failing step fails the test; the timer
                            // takes the steps as well, so that a dialog left open ends the test after 2 minutes.
                            Application.Idle += idle;
                            ticks.Tick += idle;
                            ticks.Start();
                            Field<Button>(container.ActivePane, "btnAddReports").PerformClick();
                            Assert.True(deployed, string.Join("; ", seen));
                        }
                    }
                    finally
                    {
                        AppDomain.CurrentDomain.SetData("AppObject", _pe.App);
                    }
                    _pe.Log.Clear();
                    _pe.Errors.Clear();
                    Assert.True(_pe.App.LRRUIManagerObj.ShowWindow(640));
                    AssertNothingFailed();
                    Form form = (Form)_pe.App.LRRUIManagerObj._windowStore[640];
                    TreeView tree = Field<TreeView>(form, "trvReportList");
                    TreeNode folder = Assert.Single(tree.Nodes.Cast<TreeNode>());
                    Assert.Equal("LightRidge Reports", folder.Text);
                    Assert.Equal("Boilers.rdl", folder.Nodes[0].Text);
                    // Choosing the report shows its data source, asked of the server.
                    tree.SelectedNode = folder.Nodes[0];
                    AssertNothingFailed();
                    ListView shown = Field<ListView>(Field<Microsoft.Reporting.WinForms.ReportViewer>(form, "rvReportDisplay"), "_list");
                    Assert.Equal("PlantDB", shown.Items[1].Text);
                    // The report's details saved to the settings file beside the program keep no
                    // database password.
                    ReportInfo details = ((BELLATORReportViewer)form).GetReportDetails("Boilers.rdl");
                    details.Password = "Plant-pw";
                    ((BELLATORReportViewer)form).AddReportDetailsInfo(details);
                    Assert.Contains("Boilers.rdl", File.ReadAllText(path));
                    Assert.DoesNotContain("Plant-pw", File.ReadAllText(path));
                    form.Close();
                }
            }
            finally
            {
                Application.Idle -= idle;
                ticks.Dispose();
                BELLATORDefaultRSInfo rsInfo = new BELLATORDefaultRSInfo();
                _pe.App.DBManagerObj.PopulateObject(rsInfo, typeof(BELLATORDefaultRSInfo), "");
                rsInfo.MarkForDeletion();
                _pe.App.DBManagerObj.CommitObject(rsInfo);
                Directory.Delete(reports, true);
            }
        }

        private static System.Collections.Generic.IEnumerable<Control> Controls(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control grandchild in Controls(child)) yield return grandchild;
            }
        }

        /// <summary>
        /// A dashboard saved from the designer (610) opens in the viewer (620) as the main window's
        /// open-dashboard path opens the view chosen in the open-dashboard dialog.
        /// </summary>
        [Fact]
        public void SavedDashboardOpensInTheDashboardViewer()
        {
            LRRUIManager ui = _pe.App.LRRUIManagerObj;
            Assert.True(ui.ShowWindow(610));
            DashboardCanvas canvas = (DashboardCanvas)ui._windowStore[610];
            var diagram = (Syncfusion.Windows.Forms.Diagram.Controls.Diagram)typeof(DashboardCanvas).GetField("diagram1", Private).GetValue(canvas);
            diagram.Model.BackgroundStyle.Color = Color.Khaki;
            string name = "Boilers " + Guid.NewGuid().ToString("N");
            _pe.Log.Clear();
            _pe.Errors.Clear();
            typeof(DashboardCanvas).GetMethod("SaveFile", Private).Invoke(canvas, new object[] { name, "Boiler overview" });
            AssertNothingFailed();

            OpenDashBoardForm open = new OpenDashBoardForm();
            foreach (BELLATORDashBoardView view in (BELLATORDashBoardViews)typeof(OpenDashBoardForm).GetField("_bellatorDashBoardViews", Private).GetValue(open))
                if (view.SavedViewName == name)
                    open.SelectedDashBoardView = view;
            Assert.NotNull(open.SelectedDashBoardView);
            ArrayList paramsList = new ArrayList();
            paramsList.Add(open.SelectedDashBoardView);
            Assert.True(ui.ShowWindow(620, paramsList, open.SelectedDashBoardView.SavedViewName, true));
            AssertNothingFailed();
            Form viewer = (Form)ui._windowStore[620 + name];
            Assert.True(viewer.Visible);
            var shown = (Syncfusion.Windows.Forms.Diagram.Controls.Diagram)typeof(DashBoardViewer).GetField("diagram1", Private).GetValue(viewer);
            Assert.Equal(Color.Khaki.ToArgb(), shown.Model.BackgroundStyle.Color.ToArgb());
        }
    }
}
