/*
 * Shows a dialog where the user picks one available messaging user and one or more project modes,
 * then subscribes the current client to that user as a source. On load it reads the application
 * object from AppDomain data. If the messaging client is initialized, it binds the user list and
 * fills the mode list, restoring checks from _arrayModes. The ItemCheck handler keeps _arrayModes
 * in step with the checkboxes. Subscribing sends the checked mode IDs to the server and switches
 * the matching mode slots to LIVE, while unsubscribing turns LIVE slots back to LOCAL. Both then
 * call the app's two binding methods.
 */
#region Using Directives

using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Resources;

using Valnoria.LightRidge.BusinessObjects;

using Valnoria.LightRidge.PEAdvisor.SavedViews;
#endregion

namespace Valnoria.LightRidge.PEAdvisor
{
    public class MessageSubscriptionDialog : System.Windows.Forms.Form
    {
        private System.Windows.Forms.ListBox lstAvailableUsers;

        private System.Windows.Forms.GroupBox grpSubscriptionPanel;
        private System.Windows.Forms.Panel pnlTop;

        private System.Windows.Forms.Panel pnlAvailableUsers;
        private System.Windows.Forms.Label lblAvailableUsers;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.Label lblHeader;
        private System.Windows.Forms.Button btnConnect;
        private System.Windows.Forms.Splitter splitter2;
        private System.Windows.Forms.Splitter splitter3;
        private System.Windows.Forms.Splitter splitter4;
        private System.Windows.Forms.Splitter splitter5;
        private System.Windows.Forms.Panel pnlModes;
        private System.Windows.Forms.ListView lstModes;
        private System.Windows.Forms.Label lblModes;
        private System.Windows.Forms.Button btnUnsubscribe;
        private System.Windows.Forms.Panel pnlBottom;
        private System.Windows.Forms.Button btnReload;
        /// <summary>
        /// Assigned in the Load handler through an as-cast, so it stays null until Load runs. The
        /// button handlers and OnClosing dereference it, so they depend on Load having run first.
        /// </summary>
        private BELLATORApp _app = null;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Holds the mode IDs (item Tags) the user has checked, with no duplicates. It outlives
        /// reloads of the list, and InitializeModes reads it to restore check states.
        /// </summary>
        ArrayList _arrayModes = new ArrayList();

        public MessageSubscriptionDialog()
        {
            InitializeComponent();
            // Runs after InitializeComponent so that the controls it processes already exist.
            InternationalizationUtils.GetControlText(this, null);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MessageSubscriptionDialog));
            this.lstAvailableUsers = new System.Windows.Forms.ListBox();
            this.grpSubscriptionPanel = new System.Windows.Forms.GroupBox();
            this.splitter5 = new System.Windows.Forms.Splitter();
            this.pnlModes = new System.Windows.Forms.Panel();
            this.lstModes = new System.Windows.Forms.ListView();
            this.splitter2 = new System.Windows.Forms.Splitter();
            this.lblModes = new System.Windows.Forms.Label();
            this.pnlAvailableUsers = new System.Windows.Forms.Panel();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.lblAvailableUsers = new System.Windows.Forms.Label();
            this.btnUnsubscribe = new System.Windows.Forms.Button();
            this.btnConnect = new System.Windows.Forms.Button();
            this.pnlTop = new System.Windows.Forms.Panel();
            this.splitter4 = new System.Windows.Forms.Splitter();
            this.splitter3 = new System.Windows.Forms.Splitter();
            this.lblHeader = new System.Windows.Forms.Label();
            this.pnlBottom = new System.Windows.Forms.Panel();
            this.btnReload = new System.Windows.Forms.Button();
            this.grpSubscriptionPanel.SuspendLayout();
            this.pnlModes.SuspendLayout();
            this.pnlAvailableUsers.SuspendLayout();
            this.pnlTop.SuspendLayout();
            this.pnlBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // lstAvailableUsers
            // 
            this.lstAvailableUsers.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstAvailableUsers.Location = new System.Drawing.Point(0, 26);
            this.lstAvailableUsers.Name = "lstAvailableUsers";
            this.lstAvailableUsers.Size = new System.Drawing.Size(468, 147);
            this.lstAvailableUsers.TabIndex = 0;
            // 
            // grpSubscriptionPanel
            // 
            this.grpSubscriptionPanel.Controls.Add(this.splitter5);
            this.grpSubscriptionPanel.Controls.Add(this.pnlModes);
            this.grpSubscriptionPanel.Controls.Add(this.pnlAvailableUsers);
            this.grpSubscriptionPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpSubscriptionPanel.Location = new System.Drawing.Point(0, 26);
            this.grpSubscriptionPanel.Name = "grpSubscriptionPanel";
            this.grpSubscriptionPanel.Size = new System.Drawing.Size(474, 371);
            this.grpSubscriptionPanel.TabIndex = 4;
            this.grpSubscriptionPanel.TabStop = false;
            this.grpSubscriptionPanel.Tag = "SID_SELECT_USER_AND_MODE";
            // 
            // splitter5
            // 
            this.splitter5.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter5.Enabled = false;
            this.splitter5.Location = new System.Drawing.Point(3, 189);
            this.splitter5.Name = "splitter5";
            this.splitter5.Size = new System.Drawing.Size(468, 3);
            this.splitter5.TabIndex = 9;
            this.splitter5.TabStop = false;
            // 
            // pnlModes
            // 
            this.pnlModes.Controls.Add(this.lstModes);
            this.pnlModes.Controls.Add(this.splitter2);
            this.pnlModes.Controls.Add(this.lblModes);
            this.pnlModes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlModes.Location = new System.Drawing.Point(3, 189);
            this.pnlModes.Name = "pnlModes";
            this.pnlModes.Size = new System.Drawing.Size(468, 179);
            this.pnlModes.TabIndex = 8;
            // 
            // lstModes
            // 
            this.lstModes.Activation = System.Windows.Forms.ItemActivation.OneClick;
            this.lstModes.CheckBoxes = true;
            this.lstModes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstModes.Location = new System.Drawing.Point(0, 26);
            this.lstModes.Name = "lstModes";
            this.lstModes.Size = new System.Drawing.Size(468, 153);
            this.lstModes.TabIndex = 1;
            this.lstModes.View = System.Windows.Forms.View.List;
            this.lstModes.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.lstModes_ItemCheck);
            // 
            // splitter2
            // 
            this.splitter2.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter2.Enabled = false;
            this.splitter2.Location = new System.Drawing.Point(0, 23);
            this.splitter2.Name = "splitter2";
            this.splitter2.Size = new System.Drawing.Size(468, 3);
            this.splitter2.TabIndex = 2;
            this.splitter2.TabStop = false;
            // 
            // lblModes
            // 
            this.lblModes.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblModes.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblModes.Location = new System.Drawing.Point(0, 0);
            this.lblModes.Name = "lblModes";
            this.lblModes.Size = new System.Drawing.Size(468, 23);
            this.lblModes.TabIndex = 1;
            this.lblModes.Tag = "SID_MODES";
            this.lblModes.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pnlAvailableUsers
            // 
            this.pnlAvailableUsers.Controls.Add(this.lstAvailableUsers);
            this.pnlAvailableUsers.Controls.Add(this.splitter1);
            this.pnlAvailableUsers.Controls.Add(this.lblAvailableUsers);
            this.pnlAvailableUsers.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlAvailableUsers.Location = new System.Drawing.Point(3, 16);
            this.pnlAvailableUsers.Name = "pnlAvailableUsers";
            this.pnlAvailableUsers.Size = new System.Drawing.Size(468, 173);
            this.pnlAvailableUsers.TabIndex = 4;
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter1.Enabled = false;
            this.splitter1.Location = new System.Drawing.Point(0, 23);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(468, 3);
            this.splitter1.TabIndex = 2;
            this.splitter1.TabStop = false;
            // 
            // lblAvailableUsers
            // 
            this.lblAvailableUsers.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblAvailableUsers.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblAvailableUsers.Location = new System.Drawing.Point(0, 0);
            this.lblAvailableUsers.Name = "lblAvailableUsers";
            this.lblAvailableUsers.Size = new System.Drawing.Size(468, 23);
            this.lblAvailableUsers.TabIndex = 1;
            this.lblAvailableUsers.Tag = "SID_AVAILABLE_USER";
            this.lblAvailableUsers.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnUnsubscribe
            // 
            this.btnUnsubscribe.Location = new System.Drawing.Point(288, 16);
            this.btnUnsubscribe.Name = "btnUnsubscribe";
            this.btnUnsubscribe.Size = new System.Drawing.Size(80, 24);
            this.btnUnsubscribe.TabIndex = 7;
            this.btnUnsubscribe.Tag = "SID_UN_SUBSCRIBE";
            this.btnUnsubscribe.Click += new System.EventHandler(this.button1_Click);
            // 
            // btnConnect
            // 
            this.btnConnect.Location = new System.Drawing.Point(384, 16);
            this.btnConnect.Name = "btnConnect";
            this.btnConnect.Size = new System.Drawing.Size(80, 24);
            this.btnConnect.TabIndex = 6;
            this.btnConnect.Tag = "SID_SUBSCRIBE";
            this.btnConnect.Click += new System.EventHandler(this.btnConnect_Click);
            // 
            // pnlTop
            // 
            this.pnlTop.Controls.Add(this.grpSubscriptionPanel);
            this.pnlTop.Controls.Add(this.splitter4);
            this.pnlTop.Controls.Add(this.splitter3);
            this.pnlTop.Controls.Add(this.lblHeader);
            this.pnlTop.Controls.Add(this.pnlBottom);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlTop.Location = new System.Drawing.Point(0, 0);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new System.Drawing.Size(474, 456);
            this.pnlTop.TabIndex = 5;
            // 
            // splitter4
            // 
            this.splitter4.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitter4.Enabled = false;
            this.splitter4.Location = new System.Drawing.Point(0, 397);
            this.splitter4.Name = "splitter4";
            this.splitter4.Size = new System.Drawing.Size(474, 3);
            this.splitter4.TabIndex = 10;
            this.splitter4.TabStop = false;
            // 
            // splitter3
            // 
            this.splitter3.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter3.Enabled = false;
            this.splitter3.Location = new System.Drawing.Point(0, 23);
            this.splitter3.Name = "splitter3";
            this.splitter3.Size = new System.Drawing.Size(474, 3);
            this.splitter3.TabIndex = 8;
            this.splitter3.TabStop = false;
            // 
            // lblHeader
            // 
            this.lblHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblHeader.Location = new System.Drawing.Point(0, 0);
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Size = new System.Drawing.Size(474, 23);
            this.lblHeader.TabIndex = 0;
            this.lblHeader.Tag = "SID_MSG_SUBSCRIPTION";
            this.lblHeader.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pnlBottom
            // 
            this.pnlBottom.Controls.Add(this.btnReload);
            this.pnlBottom.Controls.Add(this.btnUnsubscribe);
            this.pnlBottom.Controls.Add(this.btnConnect);
            this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBottom.Location = new System.Drawing.Point(0, 400);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new System.Drawing.Size(474, 56);
            this.pnlBottom.TabIndex = 9;
            // 
            // btnReload
            // 
            this.btnReload.Location = new System.Drawing.Point(200, 16);
            this.btnReload.Name = "btnReload";
            this.btnReload.Size = new System.Drawing.Size(72, 24);
            this.btnReload.TabIndex = 8;
            this.btnReload.Tag = "SID_RELOAD";
            this.btnReload.Click += new System.EventHandler(this.btnReload_Click);
            // 
            // MessageSubscriptionDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(474, 456);
            this.Controls.Add(this.pnlTop);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MessageSubscriptionDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Tag = "SID_MESSAGE_SUBSCRIBE_DIALOG";
            this.Load += new System.EventHandler(this.MessageSubscriptionDialog_Load);
            this.grpSubscriptionPanel.ResumeLayout(false);
            this.pnlModes.ResumeLayout(false);
            this.pnlAvailableUsers.ResumeLayout(false);
            this.pnlTop.ResumeLayout(false);
            this.pnlBottom.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Adds one item per project mode, showing ModeName and storing ModeId in Tag. The index
        /// counter matches the new item only because the list starts empty, either on first load or
        /// after Reload clears it. Setting Checked raises ItemCheck, whose Contains test stops
        /// restored IDs from being added twice. Exceptions are swallowed, which can leave the list
        /// partly filled.
        /// </summary>
        private void InitializeModes()
        {
            try
            {
                int index = 0;
                foreach (BELLATORMode mode in BELLATORModel.ProjectModes)
                {
                    this.lstModes.Items.Add(mode.ModeName);
                    this.lstModes.Items[index].Tag = mode.ModeId;

                    if (_arrayModes.Contains(mode.ModeId))
                    {
                        this.lstModes.Items[index].Checked = true;
                    }
                    else
                    {
                        this.lstModes.Items[index].Checked = false;
                    }
                    index++;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Needs at least one checked mode and a selected user. Any existing subscription is
        /// dropped, both on the server and in the local list, before the new one is made, so only
        /// one source is held.
        /// </summary>
        private void btnConnect_Click(object sender, System.EventArgs e)
        {
            if (MessagingClient.IsInitialized)
            {

                //before we subscribe to the new source, we need
                // to unsubscribe from the current one.
                //for now, we won't bother checking if the call failed
                ArrayList selectedModes = GetSelectedSubcriptionModes();
                if (selectedModes.Count == 0)
                {
                    MessageBox.Show("Atleast one Mode Needs to be Selected");
                    return;
                }

                // Null when nothing is selected or the list has no data source, and the handler
                // then returns without a message.
                if (this.lstAvailableUsers.SelectedValue == null)
                {
                    return;
                }

                if (MessagingClient.Subscriptions.Count > 0)
                {
                    MessagingClient.SrvObj.UnSubscribeCurrentClientForSource();
                    MessagingClient.Subscriptions.Clear();
                }

                // A user is selected here, so SelectedValue is not null.
                MessagingClient.Subscriptions.Add(this.lstAvailableUsers.SelectedItem);
                // Sends the selected entry's UserID as the source, the logged-in user's ID from
                // the access control model, and the checked mode IDs.
                MessagingClient.SrvObj.SubscribeCurrentClientForSource(this.lstAvailableUsers.SelectedValue.ToString(), _app.DBManagerObj.AccessControlModel.UserID, selectedModes);

                // Each checked mode switches the slot for its type. For example, checked modes
                // with ModeTypeID "1" and "3" set Compare1Mode and Compare2Mode to LIVE and leave
                // RefMode unchanged.
                foreach (string selectedMode in selectedModes)
                {
                    string modeTypeId = BELLATORModel.ProjectModes.GetModeByID(selectedMode).ModeTypeID;
                    if (modeTypeId == "1")
                    {
                        _app.TimeWindowObj.ModeSlotsObj.Compare1Mode.Source = SourceEnum.LIVE;
                    }
                    else if (modeTypeId == "2")
                    {
                        _app.TimeWindowObj.ModeSlotsObj.RefMode.Source = SourceEnum.LIVE;
                    }
                    else if (modeTypeId == "3")
                    {
                        _app.TimeWindowObj.ModeSlotsObj.Compare2Mode.Source = SourceEnum.LIVE;
                    }
                }  

                // Called after the slot sources change, so both binding calls see the new LIVE
                // settings.
                _app.SetPropertyValueBinding();
                _app.SetGroupPropertyValueBinding();
            }
        }

        /// <summary>
        /// Unsubscribe button handler. It walks every project mode rather than only the checked
        /// ones. Each slot whose type appears and that is LIVE is set to LOCAL; slots in any other
        /// state are left alone.
        /// </summary>
        private void button1_Click(object sender, System.EventArgs e)
        {
            if (MessagingClient.IsInitialized)
            {
                MessagingClient.SrvObj.UnSubscribeCurrentClientForSource();
                ArrayList selectedModes = GetSelectedSubcriptionModes();

                foreach (BELLATORMode mode in BELLATORModel.ProjectModes)
                {
                    string ModeType_ID = mode.ModeTypeID;
                    if (ModeType_ID == "1")
                    {
                        if (_app.TimeWindowObj.ModeSlotsObj.Compare1Mode.Source == SourceEnum.LIVE)
                            _app.TimeWindowObj.ModeSlotsObj.Compare1Mode.Source = SourceEnum.LOCAL;
                    }
                    else if (ModeType_ID == "2")
                    {
                        if (_app.TimeWindowObj.ModeSlotsObj.RefMode.Source == SourceEnum.LIVE)
                            _app.TimeWindowObj.ModeSlotsObj.RefMode.Source = SourceEnum.LOCAL;
                    }
                    else if (ModeType_ID == "3")
                    {
                        if (_app.TimeWindowObj.ModeSlotsObj.Compare2Mode.Source == SourceEnum.LIVE)
                            _app.TimeWindowObj.ModeSlotsObj.Compare2Mode.Source = SourceEnum.LOCAL;
                    }
                }

                // Each item whose check changes raises ItemCheck, so clearing the checkboxes also
                // empties _arrayModes.
                foreach(ListViewItem item in lstModes.Items)
                {
                    item.Checked = false;
                }

                _app.SetPropertyValueBinding();
                _app.SetGroupPropertyValueBinding();
            }
        }

        /// <summary>
        /// Cancels the close and hides the form instead, so the same instance, with its lists and
        /// _arrayModes, is reused on the next show. Focus is handed back to the main frame.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            e.Cancel = true;
            this.Hide();
            _app.MainFrame.Activate();
        }

        /// <summary>
        /// Load fires only on the first show because closing merely hides the form. Later refreshes
        /// come from the Reload button.
        /// </summary>
        private void MessageSubscriptionDialog_Load(object sender, System.EventArgs e)
        {
            _app = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
            if (MessagingClient.IsInitialized)
                Initialize();
        }

        /// <summary>
        /// Clears the user data source and the mode items so that Initialize rebuilds both from
        /// scratch. _arrayModes is kept, so modes that were checked come back checked.
        /// </summary>
        private void btnReload_Click(object sender, System.EventArgs e)
        {
            lstAvailableUsers.DataSource = null;
            lstModes.Items.Clear();
            Initialize();
        }

        /// <summary>
        /// ItemCheck fires before the state changes, so e.NewValue is read rather than
        /// item.Checked. An Indeterminate value changes nothing.
        /// </summary>
        private void lstModes_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
        {
            ListViewItem item = lstModes.Items[e.Index];

            // mode is being checked
            if (e.NewValue == CheckState.Checked)
            {
                if (!_arrayModes.Contains(item.Tag))
                {
                    _arrayModes.Add(item.Tag);
                }
            }
            // mode is being unchecked
            else if (e.NewValue == CheckState.Unchecked)
            {
                if (_arrayModes.Contains(item.Tag))
                {
                    _arrayModes.Remove(item.Tag);
                }
            }
        }

        /// <summary>
        /// Binds the user list only when AvailableUsers is non-empty, showing UserName and using
        /// UserID as the value. The mode list is filled whether or not that happens, and exceptions
        /// are swallowed.
        /// </summary>
        private void Initialize()
        {
            try
            {
                if (MessagingClient.IsInitialized)
                {
                    if (MessagingClient.AvailableUsers.Count > 0)
                    {
                        lstAvailableUsers.DataSource = MessagingClient.AvailableUsers;
                        lstAvailableUsers.DisplayMember = "UserName";
                        lstAvailableUsers.ValueMember = "UserID";
                    }
                }

                InitializeModes();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Reads the checkboxes directly rather than _arrayModes and returns the checked items'
        /// Tags in list order. The result is empty when nothing is checked.
        /// </summary>
        private ArrayList GetSelectedSubcriptionModes()
        {
            ArrayList modes = new ArrayList();

            foreach (ListViewItem item in lstModes.Items)
            {
                if (item.Checked == true)
                {
                    modes.Add(item.Tag);
                }
            }

            return modes;
        }
    }
}
