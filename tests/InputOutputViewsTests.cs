using System.Collections;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms.Tools.XPMenus;
using Valnoria.Database;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.Options;
using Valnoria.LightRidge.PEAdvisor;
using Valnoria.LightRidge.PEAdvisor.IOScreen;
using Xunit;

namespace Valnoria.Tests
{
    /// <summary>
    /// The input/output view (InputOutputViews, opened from the main window's menus) hands the
    /// plant items the user picked to its grid controller, which lays out one row per property and
    /// one column per item and mode, and fills each cell with the property's value in that mode.
    /// </summary>
    public class InputOutputViewsTests : IClassFixture<SqlServerFixture>
    {
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
        private readonly SqlServerFixture _server;

        public InputOutputViewsTests(SqlServerFixture server)
        {
            _server = server;
        }

        /// <summary>
        /// The running program as the view reads it: its database, its options (none saved, so
        /// the default number formats), its colour scheme and the main window's column-move buttons.
        /// </summary>
        private void RunningApp()
        {
            var app = (BELLATORApp)FormatterServices.GetUninitializedObject(typeof(BELLATORApp));
            app.DBManagerObj = new DBManager(_server.ShippedConnection("020_ValnoriaLightRidgePEAdvisor"));
            var options = new BELLATOROptions(true);
            options.LoadDefaultFormats();
            typeof(BELLATORApp).GetField("_bellatorOptions", Private).SetValue(app, options);
            var frame = (PEMainWindow)FormatterServices.GetUninitializedObject(typeof(PEMainWindow));
            typeof(PEMainWindow).GetField("barItemLeftColMovement", Private).SetValue(frame, new BarItem());
            typeof(PEMainWindow).GetField("barItemRightColMovement", Private).SetValue(frame, new BarItem());
            typeof(BELLATORApp).GetField("_mainframe", Private).SetValue(app, frame);
            System.AppDomain.CurrentDomain.SetData("AppObject", app);
            var ui = (LRRUIManager)FormatterServices.GetUninitializedObject(typeof(LRRUIManager));
            typeof(LRRUIManager).GetField("_colorScheme", Private).SetValue(ui,
                Valnoria.ColorSchemes.Schemes.GetActiveColorScheme(Path.Combine(_server.Root, "002_ValnoriaColorSchemes", "config", "ColorSchemes.xml")));
            app.LRRUIManagerObj = ui;
        }

        private static BELLATORMode Mode(string id, string name)
        {
            var mode = new BELLATORMode();
            mode.ModeId = id;
            mode.ModeName = name;
            mode.ModeDisplayName = name;
            return mode;
        }

        private static BELLATORSiteComponentPropertyValue Value(string propertyId, string modeId, string value)
        {
            var propertyValue = new BELLATORSiteComponentPropertyValue();
            propertyValue.ID = propertyId + "-" + modeId;
            propertyValue.SiteComponentPropertyID = propertyId;
            propertyValue.ModeID = modeId;
            propertyValue.PropertyValue = value;
            return propertyValue;
        }

        [Fact]
        public void TheSimpleViewShowsEachPropertyOfAPlantItemWithItsValueInEveryMode()
        {
            RunningApp();
            BELLATORMode measured = Mode("1", "Measured"), simulated = Mode("2", "Simulated");
            var pumpType = new BELLATORMasterComponent();
            pumpType.ID = "MC-PUMP";
            pumpType.ComponentName = "Pump";
            var pump = new BELLATORSiteComponent();
            pump.SiteComponentID = "SC-P101";
            pump.Name = "P-101";
            pump.MasterComponentType = pumpType.ID;
            var flow = new BELLATORSiteComponentProperty();
            flow.ID = "SCP-FLOW";
            flow.Name = "Flow";
            flow.ComponentID = pump.SiteComponentID;
            flow.PropertyID = "MP-FLOW";
            flow.ModeID = true;
            flow.UIUomID = "";
            pump.Properties.Add(flow);

            BELLATORModel.ProjectModes.Clear(); // the model is static: a project another test loaded goes
            BELLATORModel.ProjectModes.Add(measured);
            BELLATORModel.ProjectModes.Add(simulated);
            BELLATORModel.Model.Add(pumpType);
            BELLATORModel.SiteComponentPropertiesObj.Add(flow);
            BELLATORSiteComponentPropertyValue[] values = { Value(flow.ID, "1", "12.5"), Value(flow.ID, "2", "1300") };
            foreach (var value in values) BELLATORModel.PropertyValuesObj.Add(value);
            try
            {
                var pumps = new BELLATORSiteComponents();
                pumps.Add(pump);
                var view = new GridSimpleViewController();
                view.LoadPanel(new ArrayList { pumps, new BELLATORAggregates() }, null);

                Panel panel = (Panel)Assert.Single(view.GetPanelCollection());
                GridControl grid = (GridControl)panel.Controls[0];
                Assert.Equal("P-101", grid[1, 3].Text);
                Assert.Equal("Measured", grid[2, 3].Text);
                Assert.Equal("Simulated", grid[2, 4].Text);
                Assert.Equal("Flow", grid[3, 1].Text);
                Assert.Equal("12.50", grid[3, 3].Text);
                Assert.Equal("1,300.00", grid[3, 4].Text);
            }
            finally
            {
                foreach (var value in values) BELLATORModel.PropertyValuesObj.Remove(value);
                BELLATORModel.SiteComponentPropertiesObj.Remove(flow);
                BELLATORModel.Model.Remove(pumpType);
                BELLATORModel.ProjectModes.Remove(simulated);
                BELLATORModel.ProjectModes.Remove(measured);
            }
        }

        /// <summary>A search that found plant items but no aggregates still gets its grid.</summary>
        [Fact]
        public void ASearchWithPlantItemsButNoAggregatesGetsItsGrid()
        {
            RunningApp();
            var pump = new BELLATORSiteComponent();
            pump.SiteComponentID = "SC-P102";
            pump.Name = "P-102";
            var pumps = new BELLATORSiteComponents();
            pumps.Add(pump);
            var view = new GridSimpleViewController();
            view.LoadPanel(new ArrayList { pumps }, null);

            Assert.Single(view.GetPanelCollection());
        }
    }
}
