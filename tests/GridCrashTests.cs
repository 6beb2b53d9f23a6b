// Crashes of PEAdvisor found on the grid screens, each driven as the user met it.
using System.Reflection;
using System.Windows.Forms;
using Syncfusion.Grouping;
using Record = Syncfusion.Grouping.Record;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Valnoria.LightRidge.BusinessObjects;
using Xunit;

namespace Valnoria.Tests
{
    public class GridCrashTests : IClassFixture<PEAdvisorWithAPlantItem>
    {
        private readonly LoggedInPEAdvisor _pe;

        public GridCrashTests(PEAdvisorWithAPlantItem model)
        {
            _pe = model.PE;
        }

        /// <summary>
        /// 130: the plus of P-101's attribute of a grouped (here data array) type opens it; the screen's
        /// RecordExpanding handler looked for a GroupedProperties nested table that 130 does not have.
        /// </summary>
        [Fact]
        public void AnAttributeOfAGroupedTypeExpandsIn130()
        {
            Assert.True(_pe.App.LRRUIManagerObj.ShowWindow(130));
            var window = (Form)_pe.App.LRRUIManagerObj._windowStore[130];
            try
            {
                var grid = (GridGroupingControl)window.GetType().GetField("gridSiteComponent", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(window);
                PlantItemEntryTests.Click(grid, PlantItemEntryTests.RowOf(grid, e => e.IsRecord() && e.GetData() is BELLATORSiteComponent s && s.Name == "P-101"), 0);
                int row = PlantItemEntryTests.RowOf(grid, e => e.IsRecord() && e.GetData() is BELLATORSiteComponentProperty p && p.Name == "Vibration");
                PlantItemEntryTests.Click(grid, row, 0);
                Assert.True(((Record)grid.TableModel.GetDisplayElementAt(row)).IsExpanded);
            }
            finally
            {
                window.Close();
            }
        }
    }
}
