// The graphics windows of the PEAdvisor (020): a drawing saved in the implementer's screen (160)
// opens in the operator's screen (270), in the logged-in program of the screens test.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Valnoria.BusinessObjects;
using Valnoria.Globals.Enums;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.PEAdvisor;
using Valnoria.LightRidge.PEAdvisor.ScreenManagement;
using Valnoria.Lightridge.LRRUI.Controls;
using Xunit;

namespace Valnoria.Tests
{
    public class GraphicsTests : IClassFixture<LoggedInPEAdvisor>
    {
        private readonly LoggedInPEAdvisor _pe;
        private readonly string _name = "Pump overview " + Guid.NewGuid().ToString("N");

        public GraphicsTests(LoggedInPEAdvisor pe)
        {
            _pe = pe;
        }

        private void AssertNoFaults()
        {
            var faults = new List<string>();
            foreach (log4net.Core.LoggingEvent e in _pe.Log.GetEvents())
                if (e.Level >= log4net.Core.Level.Warn) faults.Add(e.LoggerName + ": " + e.RenderedMessage);
            foreach (Exception e in _pe.Errors) faults.Add(e.ToString());
            Assert.True(faults.Count == 0, string.Join("\n", faults));
        }

        /// <summary>The user names the drawing in the save-as dialog and presses Save.</summary>
        private void NameTheDrawing(object sender, EventArgs e)
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                if (form is Valnoria.LightRidge.PEAdvisor.FileDialog dialog && dialog.Visible)
                {
                    dialog.FileName = _name;
                    dialog.FileDescription = "Pump P-101";
                    ((Button)typeof(Valnoria.LightRidge.PEAdvisor.FileDialog).GetField("btnSave", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog)).PerformClick();
                }
        }

        /// <summary>
        /// A shape drawn on a new drawing of the implementer's screen, saved with the screen's
        /// Save (the toolbar's), shows in the operator's screen when the saved view is opened from
        /// the list of views.
        /// </summary>
        [Fact]
        public void ADrawingSavedInTheImplementersScreenShowsInTheOperatorsScreen()
        {
            bool wasInitialized = CustomCollection.IsInitialized;
            CustomCollection.IsInitialized = true;
            LRRUIManager ui = _pe.App.LRRUIManagerObj;
            string fileID = null;
            try
            {
                _pe.Log.Clear();
                _pe.Errors.Clear();
                Assert.True(ui.ShowWindow(160));
                // The screen opens with a new drawing, as the Create Site Overview menu opens it.
                ImplementerScreen implementer = ui.GetImplementerScreen();
                Canvas drawing = (Canvas)implementer.GetTabControl().SelectedTab.Controls[0];
                var pump = new Syncfusion.Windows.Forms.Diagram.Rectangle(40, 30, 120, 60);
                pump.Name = "P-101";
                drawing.Model.AppendChild(pump);
                Application.Idle += NameTheDrawing;
                try { implementer.Save(); }
                finally { Application.Idle -= NameTheDrawing; }
                fileID = drawing.FileID;
                AssertNoFaults();

                var views = new BELLATORSavedViews();
                _pe.App.DBManagerObj.PopulateCollection(views);
                BELLATORSavedView saved = views.GetSavedViewFromID(fileID);
                Assert.Equal(_name, saved?.SavedViewName);
                BELLATORViewManager.OpenGraphics(saved);
                AssertNoFaults();
                Canvas shown = (Canvas)ui.GetOperatorScreen().GetTabControl().SelectedTab.Controls[0];
                Assert.Equal(fileID, shown.FileID);
                var node = Assert.Single(shown.Model.Nodes.Cast<object>());
                Assert.Equal("P-101", ((Syncfusion.Windows.Forms.Diagram.Node)node).Name);
            }
            finally
            {
                foreach (int id in new[] { 270, 160 })
                    if (ui._windowStore.ContainsKey(id)) ((Form)ui._windowStore[id]).Close();
                if (fileID != null) Delete(fileID);
                CustomCollection.IsInitialized = wasInitialized;
            }
        }

        /// <summary>Deletes the saved view, its data and the level and link that file it.</summary>
        private void Delete(string fileID)
        {
            var doomed = new List<BaseObject>();
            var links = new BELLATORSearchGroupLevelLinks();
            _pe.App.DBManagerObj.PopulateCollection(links);
            foreach (BELLATORSearchGroupLevelLink link in links)
                if (link.ChildID == fileID) doomed.Add(link);
            var levels = new BELLATORSearchGroupLevels();
            _pe.App.DBManagerObj.PopulateCollection(levels);
            foreach (BELLATORSearchGroupLevel level in levels)
                if (level.LevelID == fileID) doomed.Add(level);
            var datas = new BELLATORSavedViewDatas();
            _pe.App.DBManagerObj.PopulateCollection(datas);
            doomed.Add(datas.GetSavedViewDataFromID(fileID));
            var views = new BELLATORSavedViews();
            _pe.App.DBManagerObj.PopulateCollection(views);
            doomed.Add(views.GetSavedViewFromID(fileID));
            foreach (BaseObject item in doomed)
                if (item != null)
                {
                    item.ObjectState = DBOperation.DELETE;
                    _pe.App.DBManagerObj.CommitObject(item);
                }
        }
    }
}
