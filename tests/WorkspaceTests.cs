// The PEAdvisor (020) workspace: the windows open when the main window saves its settings (as it
// does when it closes) reopen, with their grids' column settings, when it loads them (as it does
// when it loads at the next start).
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.PEAdvisor;
using Xunit;

namespace Valnoria.Tests
{
    public class WorkspaceTests : IClassFixture<LoggedInPEAdvisor>
    {
        private const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;
        private readonly LoggedInPEAdvisor _pe;

        public WorkspaceTests(LoggedInPEAdvisor pe)
        {
            _pe = pe;
        }

        private GridGroupingControl MasterPlantItemsGrid()
        {
            object window = _pe.App.LRRUIManagerObj._windowStore[LRRUIManager.MASTER_COMPONENT_WINDOW_ID];
            return (GridGroupingControl)typeof(MasterPlantItems).GetField("gridMasterPlantItems", Private).GetValue(window);
        }

        /// <summary>
        /// The plant tree (180) and the master plant items (100), with a column widened, are open
        /// when the main window closes: their Closing keeps the grids' settings and the main
        /// window's saves the workspace in the database. Closed and loaded again, both reopen in
        /// the main window and the column has its width. The windows, the stored row and the
        /// settings in memory are then as they were.
        /// </summary>
        [Fact]
        public void TheWindowsOpenAtCloseReopenAtTheNextLoad()
        {
            _pe.Log.Clear();
            _pe.Errors.Clear();
            LRRUIManager ui = _pe.App.LRRUIManagerObj;
            FieldInfo inMemory = typeof(ApplicationPersistanceUtil).GetField("_appSettings", BindingFlags.Static | BindingFlags.NonPublic);
            object before = inMemory.GetValue(null);
            int[] ids = { LRRUIManager.SITE_LEVELS, LRRUIManager.MASTER_COMPONENT_WINDOW_ID };
            foreach (int id in ids) Assert.True(ui.ShowWindow(id));
            GridColumnDescriptor column = MasterPlantItemsGrid().TableDescriptor.Columns[0];
            int width = column.Width + 37;
            column.Width = width;
            try
            {
                foreach (int id in ids)
                    typeof(LRRUIManager).GetMethod("frm_Closing", Private).Invoke(ui, new object[] { ui._windowStore[id], new CancelEventArgs() });
                ApplicationPersistanceUtil.SaveAppSettings(_pe.App, _pe.MainFrame);
                foreach (int id in ids) ((Form)ui._windowStore[id]).Close();
                Assert.False(ui._windowStore.ContainsKey(LRRUIManager.SITE_LEVELS));
                ApplicationPersistanceUtil.LoadAppSettings(_pe.App, _pe.MainFrame);
                var faults = new System.Collections.Generic.List<string>();
                foreach (log4net.Core.LoggingEvent e in _pe.Log.GetEvents())
                    if (e.Level >= log4net.Core.Level.Warn) faults.Add(e.LoggerName + ": " + e.RenderedMessage);
                foreach (Exception e in _pe.Errors) faults.Add(e.ToString());
                Assert.True(faults.Count == 0, string.Join("\n", faults));
                foreach (int id in ids) Assert.Same(_pe.MainFrame, ((Form)ui._windowStore[id]).MdiParent);
                Assert.Equal(width, MasterPlantItemsGrid().TableDescriptor.Columns[column.Name].Width);
            }
            finally
            {
                foreach (int id in ids)
                    if (ui._windowStore.ContainsKey(id)) ((Form)ui._windowStore[id]).Close();
                var stored = new BELLATORPersistances();
                _pe.App.DBManagerObj.PopulateCollection(stored, false);
                _pe.App.DBManagerObj.ExecuteBatchDelete(stored);
                inMemory.SetValue(null, before);
            }
        }
    }
}
