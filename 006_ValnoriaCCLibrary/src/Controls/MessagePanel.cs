using System;
using System.Drawing;
using System.Windows.Forms;
using Valnoria.Utils.Alert.Messages;

namespace Valnoria.CCLibrary.Controls
{
    /// <summary>
    /// The window that lists the alerts (type, text, time stamp). Its list header carries the
    /// filter boxes: a filter shows the matching alerts of BELLATORAlert's master list, and while
    /// it is in force new alerts go to the master list only. Closing the window hides it.
    /// </summary>
    public class MessagePanel : Form
    {
        private ListView _listView;
        private bool _isFilterApplied = false;

        public MessagePanel()
        {
            _listView = new ListView();
            _listView.Dock = DockStyle.Fill;
            _listView.View = View.Details;
            _listView.FullRowSelect = true;
            _listView.Filtered = true;
            _listView.Columns.Add("Type", 80, HorizontalAlignment.Left);
            _listView.Columns.Add("Message", 420, HorizontalAlignment.Left);
            _listView.Columns.Add("Time", 140, HorizontalAlignment.Left);
            _listView.Filter += new FilterDelegate(listView_Filter);

            this.Text = "Messages";
            this.ClientSize = new Size(660, 220);
            this.ShowInTaskbar = false;
            this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            this.Controls.Add(_listView);
        }

        /// <summary>
        /// True while a header filter narrows the list.
        /// </summary>
        public bool IsFilterApplied
        {
            get { return _isFilterApplied; }
        }

        /// <summary>
        /// Shows the given alerts and follows their later changes.
        /// </summary>
        public void BindPanel(AlertMessages messages)
        {
            _listView.Items.Clear();
            _listView.BindMessages(messages);
        }

        /// <summary>
        /// Applies the header filters to all alerts; with every filter empty all alerts are shown
        /// again.
        /// </summary>
        private void listView_Filter(string[] filterTxt)
        {
            AlertMessages filtered = new ListViewFilterManager(BELLATORAlert.AlertMessagesMaster).FilterData(filterTxt);
            _isFilterApplied = filtered != null;
            AlertMessages shown = filtered != null ? filtered : (AlertMessages)BELLATORAlert.AlertMessagesMaster.Clone();
            BELLATORAlert.AlertMessages = shown;
            BindPanel(shown);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                BELLATORAlert.Hide();
                return;
            }
            base.OnFormClosing(e);
        }
    }
}
