// The report window (640) and the dashboard viewer (620) as the program opens them, in the
// logged-in program of the screens test.
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.PEAdvisor;
using Valnoria.LightRidge.PEAdvisor.DashBoard;
using Valnoria.LightRidge.PEAdvisor.Reports;
using Valnoria.Stubs.Reporting;
using Xunit;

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

        /// <summary>
        /// The report window lists the reports of the report server the database names, here a
        /// server that serves what the shipped configuration holds with one report added.
        /// </summary>
        [Fact]
        public void ReportWindowListsTheReportsOfTheReportServer()
        {
            // The window reads the configuration beside the program, here the test host.
            string path = Path.Combine(Application.StartupPath, "config", "ReportServerConfig.xml");
            if (!File.Exists(path))
                File.Copy(Path.Combine(_pe.App.AppPath, "config", "ReportServerConfig.xml"), path);
            XmlDocument configuration = new XmlDocument();
            configuration.Load(path);
            XmlElement report = configuration.CreateElement("Report");
            report.SetAttribute("ReportName", "Boilers");
            report.SetAttribute("ReportPath", "/Plant/Daily/Boilers");
            report.SetAttribute("DatabaseServer", "localhost");
            report.SetAttribute("DatabaseName", "Valnoria");
            report.SetAttribute("DataSource", "PlantDB");
            configuration.SelectSingleNode("//ReportDetails").AppendChild(report);
            using (ReportServer server = new ReportServer(configuration))
            {
                BELLATORDefaultRSInfo rsInfo = new BELLATORDefaultRSInfo();
                rsInfo.ReportServerName = server.Name;
                _pe.App.DBManagerObj.CommitObject(rsInfo);
                try
                {
                    _pe.Log.Clear();
                    _pe.Errors.Clear();
                    Assert.True(_pe.App.LRRUIManagerObj.ShowWindow(640));
                    AssertNothingFailed();
                    Form form = (Form)_pe.App.LRRUIManagerObj._windowStore[640];
                    TreeView tree = (TreeView)typeof(BELLATORReportViewer).GetField("trvReportList", Private).GetValue(form);
                    Assert.Equal("Plant", Assert.Single(tree.Nodes.Cast<TreeNode>()).Text);
                    Assert.Equal("Boilers", tree.Nodes[0].Nodes[0].Nodes[0].Text);
                    // Choosing the report reads its data source from the server.
                    tree.SelectedNode = tree.Nodes[0].Nodes[0].Nodes[0];
                    AssertNothingFailed();
                    Assert.Equal("Valnoria", ((BELLATORReportViewer)form).GetReportDetails("Boilers").DBName);
                }
                finally
                {
                    rsInfo.MarkForDeletion();
                    _pe.App.DBManagerObj.CommitObject(rsInfo);
                }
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
