// The PEAdvisor (020) plant tree (180) and plant item connectors (170) windows doing their work
// as a user does it, opened from the main window's menus and saved through its toolbar.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.PEAdvisor;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Xunit;

namespace Valnoria.Tests
{
    public class PlantLevelsTests : IClassFixture<PEAdvisorWithAPlantItem>
    {
        private const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;
        private readonly LoggedInPEAdvisor _pe;

        public PlantLevelsTests(PEAdvisorWithAPlantItem model)
        {
            _pe = model.PE;
        }

        private static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, Private).Invoke(target, args);
        }

        private void AssertNoFaults()
        {
            var faults = new System.Collections.Generic.List<string>();
            foreach (log4net.Core.LoggingEvent e in _pe.Log.GetEvents())
                if (e.Level >= log4net.Core.Level.Warn) faults.Add(e.LoggerName + ": " + e.RenderedMessage);
            foreach (Exception e in _pe.Errors) faults.Add(e.ToString());
            Assert.True(faults.Count == 0, string.Join("\n", faults));
        }

        /// <summary>
        /// In the plant tree the plant is selected, a level added under it and named, then a second
        /// one likewise, and the main window's Save pressed: the levels and their links to the plant
        /// are in the database and, with no new load, in the model that 130 looks levels up in. The levels are then
        /// deleted as they were saved.
        /// </summary>
        [Fact]
        public void TwoAreasAddedUnderThePlantAreSavedAndInTheReloadedModel()
        {
            _pe.Log.Clear();
            _pe.Errors.Clear();
            LRRUIManager ui = _pe.App.LRRUIManagerObj;
            Assert.True(ui.ShowWindow(LRRUIManager.SITE_LEVELS));
            var window = (PlantLevels)ui._windowStore[LRRUIManager.SITE_LEVELS];
            var tree = (TreeView)typeof(PlantLevels).GetField("trvLevels", Private).GetValue(window);
            var added = new List<BaseObject>();
            try
            {
                foreach (string name in new[] { "Area 2", "Area 3" })
                {
                    tree.SelectedNode = tree.Nodes[0];
                    Call(window, "btnAdd_Click", null, EventArgs.Empty);
                    TreeNode node = tree.SelectedNode;
                    Call(window, "trvLevels_AfterLabelEdit", tree, new NodeLabelEditEventArgs(node, name));
                    added.Add((BELLATORLevel)node.Tag);
                }
                Assert.Same(window, _pe.MainFrame.ActiveMdiChild);
                Call(_pe.MainFrame, "barSave_Click", null, EventArgs.Empty);
                AssertNoFaults();
                var stored = new BELLATORLevels();
                _pe.App.DBManagerObj.PopulateCollection(stored, false);
                var links = new BELLATORLevelLinks();
                _pe.App.DBManagerObj.PopulateCollection(links, false);
                foreach (BELLATORLevel level in added.ToArray())
                {
                    Assert.Equal(level.Name, stored.getLevelByLevelID(level.LevelID).Name);
                    foreach (BELLATORLevelLink each in links)
                        if (each.ChildID == level.LevelID) { Assert.Equal("0", each.ParentID); added.Add(each); }
                    Assert.Equal(level.Name, BELLATORModel.ChildModel.Levels.getLevelByLevelID(level.LevelID).Name);
                }
                Assert.Equal(4, added.Count);
            }
            finally
            {
                added.Reverse();
                foreach (BaseObject saved in added)
                {
                    if (saved == null) continue;
                    CustomCollection collection = saved is BELLATORLevel ? (CustomCollection)new BELLATORLevels() : new BELLATORLevelLinks();
                    saved.MarkForDeletion();
                    collection.Add(saved);
                    _pe.App.DBManagerObj.CommitCollection(collection);
                }
                BELLATORModel.Initialize(_pe.App.DBManagerObj);
                window.Close();
            }
        }

        /// <summary>
        /// A plant item of a master plant item of the given plant item type, saved as the fixture
        /// saves its plant item.
        /// </summary>
        private void AddPlantItem(string name, string type, List<BaseObject> saved)
        {
            var master = new BELLATORMasterComponent();
            master.ComponentName = name + " type";
            master.ComponentID = type;
            var item = new BELLATORSiteComponent();
            item.Name = name;
            item.PlantUnit = "0";
            item.MasterComponentType = master.ID;
            foreach (BaseObject each in new BaseObject[] { master, item })
            {
                CustomCollection collection = each is BELLATORSiteComponent ? (CustomCollection)new BELLATORSiteComponents() : new BELLATORMasterComponents();
                collection.Add(each);
                _pe.App.DBManagerObj.CommitCollection(collection.GetChanges());
                Assert.False(each.HasError, each.ErrMsg);
                saved.Insert(0, each);
            }
        }

        private static GridGroupingControl Grid(Form window, string name)
        {
            return (GridGroupingControl)typeof(PlantItemConnectors).GetField(name, Private).GetValue(window);
        }

        /// <summary>
        /// In the plant item connectors window an equipment and a system are selected, the mode
        /// ticked, an effective time picked, the equipment connected to the system and the main
        /// window's Save pressed: the connection is in the database, and the window opened again
        /// lists it with the two plant items and the mode, and its connector type to choose.
        /// </summary>
        [Fact]
        public void AnEquipmentConnectedToASystemIsSavedAndListed()
        {
            var saved = new List<BaseObject>();
            // The window lists the plant items of the plant item types named System and Equipment,
            // which the schema ships (2 and 3): no screen makes them.
            LRRUIManager ui = _pe.App.LRRUIManagerObj;
            try
            {
                AddPlantItem("Loop 1", "2", saved);
                AddPlantItem("Pump 2", "3", saved);
                _pe.Log.Clear();
                _pe.Errors.Clear();
                Assert.True(ui.ShowWindow(LRRUIManager.SITE_COMPONENT_CONNECTORS));
                var window = (Form)ui._windowStore[LRRUIManager.SITE_COMPONENT_CONNECTORS];
                Grid(window, "gridModesForConnectors").Table.Records[0].SetValue("IsSelected", true);
                var effective = new DateTime(2026, 12, 1, 16, 30, 0);
                ((DateTimePicker)typeof(PlantItemConnectors).GetField("dtPlantEffectiveTime", Private).GetValue(window)).Value = effective;
                foreach (string grid in new[] { "gridConnectorEquipments", "gridSystems" })
                    Grid(window, grid).TableControl.Selections.Add(GridRangeInfo.Row(4));
                Call(window, "btnConnectToSystem_Click", null, EventArgs.Empty);
                Call(_pe.MainFrame, "barSave_Click", null, EventArgs.Empty);
                window.Close();
                var stored = new BELLATORConnectorGroupItems();
                _pe.App.DBManagerObj.PopulateCollection(stored, false);
                var connection = (BELLATORConnectorGroupItem)Assert.Single(stored);
                saved.Insert(0, connection);
                Assert.Equal(((BELLATORSiteComponent)saved[1]).SiteComponentID, connection.SourceItemID);
                Assert.Equal(((BELLATORSiteComponent)saved[3]).SiteComponentID, connection.DestinationItemID);
                Assert.Equal("1", connection.ModeID);
                Assert.Equal(effective, connection.EffectivePlantTime);
                Assert.True(ui.ShowWindow(LRRUIManager.SITE_COMPONENT_CONNECTORS));
                window = (Form)ui._windowStore[LRRUIManager.SITE_COMPONENT_CONNECTORS];
                GridGroupingControl connectors = Grid(window, "gridPlantItemConnectors");
                Assert.Equal("Pump 2 - to - Loop 1", connectors.Table.Records[0].GetValue("Name"));
                Assert.Equal("Pump 2", connectors.Table.Records[0].GetValue("SourceItemID_Name"));
                Assert.Equal("Loop 1", connectors.Table.Records[0].GetValue("DestinationItemID_Name"));
                foreach (string shown in new[] { "SourceItemID_Name", "DestinationItemID_Name", "ModeID_ModeName" })
                    Assert.True(connectors.TableDescriptor.Columns[shown].ReadOnly);
                Assert.False(connectors.TableDescriptor.Columns["ConnectorType_Name"].ReadOnly);
                AssertNoFaults();
            }
            finally
            {
                foreach (BELLATORMode mode in BELLATORModel.ProjectModes) mode.IsSelected = false;
                foreach (BaseObject each in saved)
                {
                    var collection = (CustomCollection)Activator.CreateInstance(each.Parent.GetType());
                    each.MarkForDeletion();
                    collection.Add(each);
                    _pe.App.DBManagerObj.CommitCollection(collection);
                }
                var open = ui._windowStore[LRRUIManager.SITE_COMPONENT_CONNECTORS] as Form;
                if (open != null) open.Close();
            }
        }
    }
}
