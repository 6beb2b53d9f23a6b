using Valnoria.CCLibrary.Controls;
using Valnoria.Globals.Enums;
using Valnoria.Utils.Alert.Messages;
using Xunit;

namespace Valnoria.Tests
{
    public class AlertTests
    {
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
