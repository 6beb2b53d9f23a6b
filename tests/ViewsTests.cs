using System.Collections;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;
using Valnoria.LightRidge.PEAdvisor.IOScreen;
using Xunit;

namespace Valnoria.Tests
{
    /// <summary>
    /// The I/O and saved views keep the user's grid layout through GridPersistanceUtil: the view
    /// logs column moves, saves the layout of its panels' grids into the XML bytes of a
    /// BELLATORUserSetting, and applies them when the view is built again.
    /// </summary>
    public class ViewsTests
    {
        static Panel NewGridPanel(out GridControl grid)
        {
            grid = new GridControl();
            grid.RowCount = 4;
            grid.ColCount = 3;
            for (int col = 1; col <= 3; col++)
                grid[1, col].CellValue = "P" + col;
            Panel panel = new Panel();
            panel.Height = 120;
            panel.Controls.Add(grid);
            return panel;
        }

        static byte[] SaveLayoutAfterUserChanges(bool isTranspose)
        {
            GridControl grid;
            Panel panel = NewGridPanel(out grid);
            GridPersistanceUtil util = new GridPersistanceUtil();
            // What the view's ColsMoved handler does when the user drags column 1 behind column 3.
            grid.Cols.MoveRange(1, 1, 3);
            util._arrGridColMove[0].Add(1);
            util._arrGridColMove[1].Add(1);
            util._arrGridColMove[2].Add(3);
            grid.ColWidths[2] = 140;
            grid.RowHeights[3] = 33;
            panel.Height = 200;

            util.GridCollection = new ArrayList { panel };
            util.SaveGridSettings(isTranspose, false);
            return util.GetUserSettingsXmlBytes();
        }

        [Fact]
        public void SavedLayoutIsRestoredOnTheRebuiltView()
        {
            byte[] userSettings = SaveLayoutAfterUserChanges(false);

            GridControl grid;
            Panel panel = NewGridPanel(out grid);
            GridPersistanceUtil util = new GridPersistanceUtil();
            util.SetBytesToUserSettingsXml(userSettings);
            util.GridCollection = new ArrayList { panel };
            util.LoadGridSettings("Valnoria.LightRidge.PEAdvisor.IOScreen.GridSimpleViewController");

            Assert.Equal("P2", grid[1, 1].CellValue);
            Assert.Equal("P1", grid[1, 3].CellValue);
            Assert.Equal(140, grid.ColWidths[2]);
            Assert.Equal(33, grid.RowHeights[3]);
            Assert.Equal(200, panel.Height);
            // The replayed move stays in the log, so saving again keeps it once.
            Assert.Equal(new object[] { 1 }, util._arrGridColMove[0].ToArray());
        }

        [Fact]
        public void LayoutOfTheTransposedViewIsNotAppliedToThePlainView()
        {
            byte[] userSettings = SaveLayoutAfterUserChanges(true);

            GridControl grid;
            Panel panel = NewGridPanel(out grid);
            GridPersistanceUtil util = new GridPersistanceUtil();
            util.SetBytesToUserSettingsXml(userSettings);
            util.GridCollection = new ArrayList { panel };
            util.LoadGridSettings("Valnoria.LightRidge.PEAdvisor.IOScreen.GridSimpleViewController");

            Assert.Equal("P1", grid[1, 1].CellValue);
            Assert.Equal(120, panel.Height);

            util.LoadGridSettings("Valnoria.LightRidge.PEAdvisor.IOScreen.GridTransposedViewController");
            Assert.Equal("P1", grid[1, 3].CellValue);
        }
    }
}
