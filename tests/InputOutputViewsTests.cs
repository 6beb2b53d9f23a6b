/*
 * Tests the input/output grid controllers by loading hand-built plant items into them and checking
 * the text of the cells they produce, including what a confirmed Delete key press leaves behind.
 * RunningApp must run first in each test: it builds the application object the views read, from
 * the fixture's database and colour scheme, and stores it in the AppDomain. The plant items,
 * modes, properties and values go into the static BELLATORModel collections, which every test
 * shares. Each test that adds to them removes its own objects again in a finally block.
 */
using System;
using System.Collections;
using System.Collections.Generic;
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
        /// <summary>
        /// Instance, non-public lookup used for every private field set by reflection below and for
        /// the protected Control.OnKeyDown.
        /// </summary>
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
        /// <summary>
        /// Shared across this class's tests through IClassFixture; supplies the database connection
        /// and the Root folder that the colour scheme file is read from.
        /// </summary>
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
            // Created without running its constructor, so only the fields assigned below hold
            // values and every other field stays null or zero.
            var app = (BELLATORApp)FormatterServices.GetUninitializedObject(typeof(BELLATORApp));
            // The database manager wraps the connection the fixture returns for the named
            // component folder.
            app.DBManagerObj = new DBManager(_server.ShippedConnection("020_ValnoriaLightRidgePEAdvisor"));
            var options = new BELLATOROptions(true);
            options.LoadDefaultFormats();
            // The options go straight into the private field, since the object was never
            // constructed.
            typeof(BELLATORApp).GetField("_bellatorOptions", Private).SetValue(app, options);
            var frame = (PEMainWindow)FormatterServices.GetUninitializedObject(typeof(PEMainWindow));
            // The main window is also unconstructed; only its two column-move bar items are filled
            // in.
            typeof(PEMainWindow).GetField("barItemLeftColMovement", Private).SetValue(frame, new BarItem());
            typeof(PEMainWindow).GetField("barItemRightColMovement", Private).SetValue(frame, new BarItem());
            typeof(BELLATORApp).GetField("_mainframe", Private).SetValue(app, frame);
            // Registered under AppObject in the current AppDomain; the delete tests read this same
            // object back from there.
            System.AppDomain.CurrentDomain.SetData("AppObject", app);
            var ui = (LRRUIManager)FormatterServices.GetUninitializedObject(typeof(LRRUIManager));
            // The active scheme is loaded from ColorSchemes.xml under the fixture root and set
            // into the private field of another unconstructed object.
            typeof(LRRUIManager).GetField("_colorScheme", Private).SetValue(ui,
                Valnoria.ColorSchemes.Schemes.GetActiveColorScheme(Path.Combine(_server.Root, "002_ValnoriaColorSchemes", "config", "ColorSchemes.xml")));
            app.LRRUIManagerObj = ui;
        }

        private static BELLATORMode Mode(string id, string name)
        {
            // The display name equals the name, so the header text the tests expect, such as
            // Measured, is the name passed in.
            var mode = new BELLATORMode();
            mode.ModeId = id;
            mode.ModeName = name;
            mode.ModeDisplayName = name;
            return mode;
        }

        private static BELLATORSiteComponentPropertyValue Value(string propertyId, string modeId, string value)
        {
            var propertyValue = new BELLATORSiteComponentPropertyValue();
            // The ID joins the property and mode IDs, so SCP-FLOW with mode 1 becomes SCP-FLOW-1
            // and each property-mode pair gets its own ID.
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
            // The mode IDs 1 and 2 match the mode IDs passed to Value below, pairing 12.5 with
            // Measured and 1300 with Simulated.
            BELLATORMode measured = Mode("1", "Measured"), simulated = Mode("2", "Simulated");
            var pumpType = new BELLATORMasterComponent();
            pumpType.ID = "MC-PUMP";
            pumpType.ComponentName = "Pump";
            var pump = new BELLATORSiteComponent();
            pump.SiteComponentID = "SC-P101";
            pump.Name = "P-101";
            // The pump points to its type by the type's ID, and that type is added to
            // BELLATORModel.Model below.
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
                // The list holds the plant items first and an empty aggregates collection second.
                view.LoadPanel(new ArrayList { pumps, new BELLATORAggregates() }, null);

                // Exactly one panel is expected, and its first control is the grid.
                Panel panel = (Panel)Assert.Single(view.GetPanelCollection());
                GridControl grid = (GridControl)panel.Controls[0];
                // The expected layout puts the item name on row 1, the mode names on row 2 and the
                // first property on row 3, with the property name in column 1 and one column per
                // mode from column 3.
                Assert.Equal("P-101", grid[1, 3].Text);
                Assert.Equal("Measured", grid[2, 3].Text);
                Assert.Equal("Simulated", grid[2, 4].Text);
                Assert.Equal("Flow", grid[3, 1].Text);
                // The stored text 12.5 is expected to show as 12.50 and 1300 as 1,300.00,
                // formatted by the default formats RunningApp loaded.
                Assert.Equal("12.50", grid[3, 3].Text);
                Assert.Equal("1,300.00", grid[3, 4].Text);
            }
            finally
            {
                // Removes only what this test added; ProjectModes was cleared first, so no earlier
                // modes are put back.
                foreach (var value in values) BELLATORModel.PropertyValuesObj.Remove(value);
                BELLATORModel.SiteComponentPropertiesObj.Remove(flow);
                BELLATORModel.Model.Remove(pumpType);
                BELLATORModel.ProjectModes.Remove(simulated);
                BELLATORModel.ProjectModes.Remove(measured);
            }
        }

        /// <summary>
        /// Delete on one selected cell of the transposed view (a row per plant item), answered
        /// Yes, clears that plant item's value only.
        /// </summary>
        [Fact]
        public void DeleteInTheTransposedViewClearsOnlyTheSelectedCell()
        {
            RunningApp();
            // Cleared before this test's single mode is added, so the grid has one mode column.
            BELLATORModel.ProjectModes.Clear();
            BELLATORMode measured = Mode("1", "Measured");
            BELLATORModel.ProjectModes.Add(measured);
            var pumpType = new BELLATORMasterComponent();
            pumpType.ID = "MC-PUMP2";
            pumpType.ComponentName = "Pump";
            BELLATORModel.Model.Add(pumpType);
            var pumps = new BELLATORSiteComponents();
            var flows = new List<BELLATORSiteComponentProperty>();
            var values = new List<BELLATORSiteComponentPropertyValue>();
            // Two pumps of one type, each with its own Flow property and a mode 1 value of 12.5,
            // so the second row's value can be told apart from the first only by which object
            // changes.
            foreach (string name in new[] { "P-201", "P-202" })
            {
                var pump = new BELLATORSiteComponent();
                pump.SiteComponentID = "SC-" + name;
                pump.Name = name;
                pump.MasterComponentType = pumpType.ID;
                var flow = new BELLATORSiteComponentProperty();
                flow.ID = "SCP-FLOW-" + name;
                flow.Name = "Flow";
                flow.ComponentID = pump.SiteComponentID;
                flow.PropertyID = "MP-FLOW";
                flow.ModeID = true;
                flow.UIUomID = "";
                pump.Properties.Add(flow);
                pumps.Add(pump);
                flows.Add(flow);
                BELLATORModel.SiteComponentPropertiesObj.Add(flow);
                values.Add(Value(flow.ID, "1", "12.5"));
                // Each value is marked editable before it goes into the model.
                values[values.Count - 1].IsEditable = true;
                BELLATORModel.PropertyValuesObj.Add(values[values.Count - 1]);
            }
            // Runs on Application.Idle, which the modal message box's own message loop raises
            // while it is open; it clicks Yes on any visible form whose type is named
            // MessageBoxForm.
            EventHandler yes = (sender, e) =>
            {
                // The open forms are copied into a list first, because clicking Yes closes the box
                // while the loop is still walking the forms.
                foreach (Form box in new List<Form>(System.Linq.Enumerable.Cast<Form>(Application.OpenForms)))
                    if (box.Visible && box.GetType().Name == "MessageBoxForm")
                        foreach (Control button in box.Controls)
                            if (button.Text == "Yes") ((Button)button).PerformClick();
            };
            try
            {
                var app = (BELLATORApp)System.AppDomain.CurrentDomain.GetData("AppObject");
                // The app gets a RunController built without its constructor, with all of its
                // fields left at their defaults.
                typeof(BELLATORApp).GetField("_runController", Private).SetValue(app, FormatterServices.GetUninitializedObject(typeof(RunController)));
                var view = new GridTransposedViewController();
                // The transposed view is given an empty search criteria object before loading.
                view.SearchQuery = new SearchCriteria();
                view.SearchQuery.SearchQuery = new BELLATORSearchCriteria();
                view.LoadPanel(new ArrayList { pumps, new BELLATORAggregates() }, null);
                GridControl grid = (GridControl)((Panel)Assert.Single(view.GetPanelCollection())).Controls[0];
                // With one row per plant item, row 5 column 1 holds the second pump, and column 3
                // is that pump's Flow value in the only mode.
                Assert.Equal("P-202", grid[5, 1].Text);
                // The selection and the current cell are both set to that single value cell, so
                // the delete covers only that cell.
                grid.Selections.Clear();
                grid.Selections.Add(GridRangeInfo.Cell(5, 3));
                grid.CurrentCell.MoveTo(5, 3);
                // The handler is attached just for the key press and detached in finally, so it
                // can't answer message boxes in later tests.
                Application.Idle += yes;
                // OnKeyDown is protected, so it is invoked by reflection to feed Delete to the
                // grid without focus or real keyboard input.
                try { typeof(Control).GetMethod("OnKeyDown", Private).Invoke(grid, new object[] { new KeyEventArgs(Keys.Delete) }); }
                finally { Application.Idle -= yes; }

                // The first pump keeps 12.5; for the second, null and empty text both count as
                // cleared.
                Assert.Equal("12.5", values[0].PropertyValue);
                Assert.Equal("", values[1].PropertyValue ?? "");
            }
            finally
            {
                // Removes the values, properties and type this test added to the static model.
                foreach (var value in values) BELLATORModel.PropertyValuesObj.Remove(value);
                foreach (var flow in flows) BELLATORModel.SiteComponentPropertiesObj.Remove(flow);
                BELLATORModel.Model.Remove(pumpType);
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
            // The list holds plant items only, with no aggregates entry after them.
            view.LoadPanel(new ArrayList { pumps }, null);

            // One panel is still expected for that list.
            Assert.Single(view.GetPanelCollection());
        }

        /// <summary>
        /// Delete on one selected cell of the transposed grouped-mode view (a row per plant item),
        /// answered Yes, clears that plant item's value only.
        /// </summary>
        [Fact]
        public void DeleteInTheTransposedGroupedModeViewClearsOnlyTheSelectedCell()
        {
            RunningApp();
            BELLATORModel.ProjectModes.Clear();
            BELLATORMode measured = Mode("1", "Measured");
            BELLATORModel.ProjectModes.Add(measured);
            var pumpType = new BELLATORMasterComponent();
            pumpType.ID = "MC-PUMP3";
            pumpType.ComponentName = "Pump";
            BELLATORModel.Model.Add(pumpType);
            var pumps = new BELLATORSiteComponents();
            var flows = new List<BELLATORSiteComponentProperty>();
            var values = new List<BELLATORSiteComponentPropertyValue>();
            // The same two-pump setup as the transposed test, under a different type ID.
            foreach (string name in new[] { "P-301", "P-302" })
            {
                var pump = new BELLATORSiteComponent();
                pump.SiteComponentID = "SC-" + name;
                pump.Name = name;
                pump.MasterComponentType = pumpType.ID;
                var flow = new BELLATORSiteComponentProperty();
                flow.ID = "SCP-FLOW-" + name;
                flow.Name = "Flow";
                flow.ComponentID = pump.SiteComponentID;
                flow.PropertyID = "MP-FLOW";
                flow.ModeID = true;
                flow.UIUomID = "";
                pump.Properties.Add(flow);
                pumps.Add(pump);
                flows.Add(flow);
                BELLATORModel.SiteComponentPropertiesObj.Add(flow);
                values.Add(Value(flow.ID, "1", "12.5"));
                values[values.Count - 1].IsEditable = true;
                BELLATORModel.PropertyValuesObj.Add(values[values.Count - 1]);
            }
            EventHandler yes = (sender, e) =>
            {
                foreach (Form box in new List<Form>(System.Linq.Enumerable.Cast<Form>(Application.OpenForms)))
                    if (box.Visible && box.GetType().Name == "MessageBoxForm")
                        foreach (Control button in box.Controls)
                            if (button.Text == "Yes") ((Button)button).PerformClick();
            };
            try
            {
                var app = (BELLATORApp)System.AppDomain.CurrentDomain.GetData("AppObject");
                typeof(BELLATORApp).GetField("_runController", Private).SetValue(app, FormatterServices.GetUninitializedObject(typeof(RunController)));
                var view = new GridTransposedGroupedModeViewController();
                view.SearchQuery = new SearchCriteria();
                view.SearchQuery.SearchQuery = new BELLATORSearchCriteria();
                view.LoadPanel(new ArrayList { pumps, new BELLATORAggregates() }, null);
                GridControl grid = (GridControl)((Panel)Assert.Single(view.GetPanelCollection())).Controls[0];
                // The grouped-mode view is expected to use the transposed layout, with the second
                // pump on row 5 and its value in column 3.
                Assert.Equal("P-302", grid[5, 1].Text);
                grid.Selections.Clear();
                grid.Selections.Add(GridRangeInfo.Cell(5, 3));
                grid.CurrentCell.MoveTo(5, 3);
                Application.Idle += yes;
                try { typeof(Control).GetMethod("OnKeyDown", Private).Invoke(grid, new object[] { new KeyEventArgs(Keys.Delete) }); }
                finally { Application.Idle -= yes; }

                // Only the selected pump's value is expected to change.
                Assert.Equal("12.5", values[0].PropertyValue);
                Assert.Equal("", values[1].PropertyValue ?? "");
            }
            finally
            {
                foreach (var value in values) BELLATORModel.PropertyValuesObj.Remove(value);
                foreach (var flow in flows) BELLATORModel.SiteComponentPropertiesObj.Remove(flow);
                BELLATORModel.Model.Remove(pumpType);
                BELLATORModel.ProjectModes.Remove(measured);
            }
        }
    }
}
