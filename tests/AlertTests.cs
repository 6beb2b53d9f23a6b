using Valnoria.CCLibrary.Controls;
using Valnoria.Globals.Enums;
using Valnoria.Utils.Alert.Messages;
using Xunit;

namespace Valnoria.Tests
{
    public class AlertTests
    {
        /// <summary>
        /// An alert in the shown Messages window: its list fills the last column to its right edge once, and its
        /// later paints set no width (under Mono each set repaints the list, so a set on every paint kept it
        /// repainting).
        /// </summary>
        [Fact]
        public void TheMessagesWindowsListFillsItsLastColumnOnceAndStopsRepainting()
        {
            var panel = new MessagePanel();
            try
            {
                BELLATORAlert.Clear();
                BELLATORAlert.InitializeMessagePanel(panel);
                panel.Show();
                var list = (System.Windows.Forms.ListView)panel.Controls[0];
                int widthSets = 0;
                list.ColumnWidthChanged += (sender, e) => widthSets++;
                BELLATORAlert.AddAlert(MessageType.Information, "New UOM: m3/h added.");
                for (int i = 0; i < 20; i++) { System.Windows.Forms.Application.DoEvents(); System.Threading.Thread.Sleep(20); }
                Assert.Equal(1, widthSets);
                Assert.Equal(list.ClientSize.Width, list.Columns[0].Width + list.Columns[1].Width + list.Columns[2].Width);
            }
            finally
            {
                BELLATORAlert.Hide(); // closed as the user closes it, so the next alert shows a panel again
                BELLATORAlert.Clear();
                BELLATORAlert.GetAlertPanel = null;
                panel.Dispose();
            }
        }

        [Fact]
        public void AddAlertShowsThePanelAndDropsTheOldestAtTheRollOverLimit()
        {
            var panel = new MessagePanel();
            try
            {
                BELLATORAlert.Clear();
                BELLATORAlert.InitializeMessagePanel(panel);
                BELLATORAlert.RollOverLimit = 2;

                BELLATORAlert.AddAlert(MessageType.Type1, "first");
                BELLATORAlert.AddAlert(MessageType.Type1, "second");
                Assert.True(panel.Visible);
                BELLATORAlert.AddAlert(MessageType.Type2, "third");

                Assert.Equal(2, BELLATORAlert.AlertMessagesMaster.Count);
                Assert.Equal("second", BELLATORAlert.AlertMessagesMaster[0].MsgText);
                Assert.Equal("third", BELLATORAlert.AlertMessagesMaster[1].MsgText);
                // The shown list is rebuilt from the master when the oldest is dropped.
                Assert.Equal(2, BELLATORAlert.AlertMessages.Count);
                Assert.Equal("third", BELLATORAlert.AlertMessages[1].MsgText);
                Assert.False(panel.IsFilterApplied);
            }
            finally
            {
                BELLATORAlert.RollOverLimit = 0;
                BELLATORAlert.Clear();
                BELLATORAlert.GetAlertPanel = null;
                panel.Dispose();
            }
        }
    }
}
