// The PEAdvisor (020) plant tree (180) and plant item connectors (170) windows doing their work
// as a user does it, opened from the main window's menus and saved through its toolbar.
using System;
using System.Reflection;
using System.Windows.Forms;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.PEAdvisor;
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
        /// In the plant tree the plant is selected, a level added under it and named, and the
        /// main window's Save pressed: the level and its link to the plant are in the database and,
        /// with the model loaded again, in the model. The level is then deleted as it was saved.
        /// </summary>
        [Fact]
        public void AnAreaAddedUnderThePlantIsSavedAndInTheReloadedModel()
        {
            _pe.Log.Clear();
            _pe.Errors.Clear();
            LRRUIManager ui = _pe.App.LRRUIManagerObj;
            Assert.True(ui.ShowWindow(LRRUIManager.SITE_LEVELS));
            var window = (PlantLevels)ui._windowStore[LRRUIManager.SITE_LEVELS];
            var tree = (TreeView)typeof(PlantLevels).GetField("trvLevels", Private).GetValue(window);
            tree.SelectedNode = tree.Nodes[0];
            Call(window, "btnAdd_Click", null, EventArgs.Empty);
            TreeNode node = tree.SelectedNode;
            Call(window, "trvLevels_AfterLabelEdit", tree, new NodeLabelEditEventArgs(node, "Area 2"));
            Assert.Same(window, _pe.MainFrame.ActiveMdiChild);
            Call(_pe.MainFrame, "barSave_Click", null, EventArgs.Empty);
            var level = (BELLATORLevel)node.Tag;
            BELLATORLevelLink link = null;
            try
            {
                AssertNoFaults();
                var stored = new BELLATORLevels();
                _pe.App.DBManagerObj.PopulateCollection(stored, false);
                Assert.Equal("Area 2", stored.getLevelByLevelID(level.LevelID).Name);
                var links = new BELLATORLevelLinks();
                _pe.App.DBManagerObj.PopulateCollection(links, false);
                foreach (BELLATORLevelLink each in links)
                    if (each.ChildID == level.LevelID) link = each;
                Assert.Equal("0", link.ParentID);
                Assert.True(BELLATORModel.Initialize(_pe.App.DBManagerObj));
                Assert.Equal("Area 2", BELLATORModel.ChildModel.Levels.getLevelByLevelID(level.LevelID).Name);
            }
            finally
            {
                foreach (BaseObject saved in new BaseObject[] { link, level })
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
    }
}
