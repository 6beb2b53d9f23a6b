// Messages between users: the message server stand-in (stubs/MessageServer) started as
// the README says, PEAdvisor's Msg Server options page pointed at it, and MessagingClient joined
// to it as the program's start joins it.
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Remoting.Activation;
using System.Windows.Forms;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.MessageService;
using Valnoria.LightRidge.PEAdvisor;
using Valnoria.LightRidge.PEAdvisor.UserControls;
using Xunit;

namespace Valnoria.Tests
{
    public class MessagesBetweenUsersTests : IClassFixture<PEAdvisorWithAPlantItem>
    {
        private const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;
        private readonly LoggedInPEAdvisor _pe;

        public MessagesBetweenUsersTests(PEAdvisorWithAPlantItem model)
        {
            _pe = model.PE;
        }

        private static object Field(object target, string name)
        {
            return target.GetType().GetField(name, Private).GetValue(target);
        }

        /// <summary>Runs the program's message loop until the condition holds (at most 10 s).</summary>
        private static bool Until(Func<bool> condition)
        {
            var clock = Stopwatch.StartNew();
            while (!condition() && clock.ElapsedMilliseconds < 10000)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            return condition();
        }

        private string SavedFlowValue(string id)
        {
            var values = new BELLATORSiteComponentPropertyValues();
            _pe.App.DBManagerObj.PopulateCollection(values, "", false, true);
            return values.Cast<BELLATORSiteComponentPropertyValue>().First(v => v.ID == id).PropertyValue;
        }

        /// <summary>
        /// This program's user subscribes in Tools > Message Subscriptions to another user of the
        /// message server; that user's program then sends a property value update and the commit
        /// that follows it (what its MessagingClient sends after a run cycle), and this program
        /// changes the value in its model and saves it.
        /// </summary>
        [Fact]
        public void ASubscriberGetsAndSavesTheValuesOfTheUserItSubscribedTo()
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "Valnoria.sln"))) root = Path.GetDirectoryName(root);
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            string exe = Path.Combine(root, "stubs", "MessageServer", "bin", "Debug", "Valnoria.Stubs.MessageServer.exe");
            Process server = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" " + port + " MessageServer")
                { UseShellExecute = false, RedirectStandardOutput = true });
            // MessagingClient takes the program and its user once per process; here they are this program's.
            typeof(MessagingClient).GetField("_app", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, _pe.App);
            typeof(MessagingClient).GetField("_userID", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, _pe.App.DBManagerObj.AccessControlModel.UserID);
            BELLATORMessagingServerInfo info = _pe.App.GetOptions().MessagingServerInfoObj;
            MessageSubscriptionDialog dialog = null;
            MessageComponent first = null;
            try
            {
                Assert.StartsWith("listening on tcp://127.0.0.1:" + port + "/MessageServer", server.StandardOutput.ReadLine());

                // Tools > Options > Msg Server: address, port and application name, saved.
                using (Options form = new Options(""))
                {
                    TreeView tree = (TreeView)form.Controls["tvOptions"];
                    OptionsUserControl window = (OptionsUserControl)form.Controls["panel1"].Controls["userControlOptionsMain"];
                    form.Show();
                    foreach (TreeNode group in tree.Nodes)
                        foreach (TreeNode node in group.Nodes)
                            if ((string)node.Tag == "SID_MSG_SERVER") tree.SelectedNode = node;
                    UserControl page = window.GetControl("SID_MSG_SERVER");
                    page.Controls["txtServerIP"].Text = "127.0.0.1";
                    page.Controls["txtServerPort"].Text = port.ToString();
                    page.Controls["txtApplicationName"].Text = "MessageServer";
                    form.Save();
                }
                MessagingClient.InitializeClient();
                Assert.True(MessagingClient.IsInitialized);

                // The other user's program, joined to the server as MessagingClient joins.
                first = (MessageComponent)Activator.CreateInstance(typeof(MessageComponent), null,
                    new object[] { new UrlAttribute("tcp://127.0.0.1:" + port + "/MessageServer") });
                first.RegisterClient("first-user", "First User");

                typeof(PEMainWindow).GetMethod("barItemMsgSubscriptions_Click", Private).Invoke(_pe.MainFrame, new object[] { null, EventArgs.Empty });
                dialog = (MessageSubscriptionDialog)Field(_pe.App.LRRUIManagerObj, "_messageSubscriptionDialog");
                var users = (ListBox)Field(dialog, "lstAvailableUsers");
                Assert.Equal(new[] { "First User" }, users.Items.Cast<UserMap>().Select(u => u.UserName).ToArray());
                users.SelectedIndex = 0;
                ((ListView)Field(dialog, "lstModes")).Items[0].Checked = true;
                ((Button)Field(dialog, "btnConnect")).PerformClick();

                BELLATORSiteComponentPropertyValue flow = BELLATORModel.PropertyValuesObj.Cast<BELLATORSiteComponentPropertyValue>()
                    .First(v => v.PropertyValue == "12.5");
                first.BroadcastPropertyValueChanged(flow.SiteComponentPropertyID, "20", flow.ModeID);
                Assert.True(Until(() => flow.PropertyValue == "20"), "value in the model");
                // The commit reaches the subscribers of the user alone.
                first.BroadcastCommitUpdates("first-user");
                Assert.True(Until(() => BELLATORModel.PropertyValuesObj.GetChanges().Count == 0), "value saved");
                Assert.Equal("20", SavedFlowValue(flow.ID));
                Assert.Empty(_pe.Errors);
            }
            finally
            {
                if (dialog != null)
                {
                    ((Button)Field(dialog, "btnUnsubscribe")).PerformClick();
                    dialog.Dispose();
                }
                if (first != null) first.Release();
                MessagingClient.Terminate();
                if (!server.HasExited) server.Kill();
                server.WaitForExit();
                server.Dispose();
                var infos = new BELLATORMessagingServerInfos();
                info.MarkForDeletion();
                infos.Add(info);
                _pe.App.DBManagerObj.CommitCollection(infos);
            }
        }
        /// <summary>
        /// The value a user changes in the plant items window (130) before its Save sends it to the
        /// subscribers: P-101's Flow value cell takes the typed text, its Inputsource UserSupplied.
        /// </summary>
        [Fact]
        public void ThePlantItemsWindowTakesAValueTypedIntoItsValueCell()
        {
            Assert.True(_pe.App.LRRUIManagerObj.ShowWindow(130));
            var form = (Form)_pe.App.LRRUIManagerObj._windowStore[130];
            try
            {
                var grid = (Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl)Field(form, "gridSiteComponent");
                Syncfusion.Grouping.Record item = grid.Table.Records[0];
                item.IsExpanded = true;
                item.NestedTables["Properties"].IsExpanded = true;
                Syncfusion.Grouping.Record flow = item.NestedTables["Properties"].ChildTable.Records.Cast<Syncfusion.Grouping.Record>().First(r => (string)r.GetValue("Name") == "Flow");
                flow.IsExpanded = true;
                flow.NestedTables["PropertyValues"].IsExpanded = true;
                grid.Refresh();
                var value = (BELLATORSiteComponentPropertyValue)flow.NestedTables["PropertyValues"].ChildTable.Records[0].GetData();
                int row = Enumerable.Range(0, 40).First(r => grid.TableModel[r, 2].TableCellIdentity.DisplayElement?.GetData() == value);
                grid.TableControl.CurrentCell.MoveTo(row, 2);
                foreach (char key in "20")
                    typeof(Control).GetMethod("OnKeyPress", Private).Invoke(grid.TableControl, new object[] { new KeyPressEventArgs(key) });
                typeof(Control).GetMethod("OnKeyDown", Private).Invoke(grid.TableControl, new object[] { new KeyEventArgs(Keys.Enter) });
                Assert.Equal("20", value.PropertyValue);
                // Only a value the user supplies (derivation 4) is sent: its Inputsource drop-down
                // lists the schema's derivations.
                var values = (Syncfusion.Windows.Forms.Grid.Grouping.GridTableDescriptor)flow.NestedTables["PropertyValues"].ChildTable.ParentTable.TableDescriptor;
                int source = values.ColumnToRowColIndex(values.VisibleColumns.Find(c => c.MappingName.StartsWith("Derivation")).Name);
                PlantItemEntryTests.Click(grid, row, source);
                PlantItemEntryTests.Click(grid, row, source, true);
                var list = ((Syncfusion.Windows.Forms.Grid.GridComboBoxCellRenderer)grid.TableControl.CurrentCell.Renderer).ListBoxPart;
                list.SelectedIndex = list.FindStringExact("UserSupplied");
                typeof(Control).GetMethod("OnKeyDown", Private).Invoke(list, new object[] { new KeyEventArgs(Keys.Enter) });
                Assert.Equal("4", value.Derivation);
            }
            finally
            {
                // The change is given up unsaved, as the user answers No when the window closes.
                EventHandler no = (sender, e) =>
                {
                    foreach (Form box in Application.OpenForms.Cast<Form>().ToArray())
                        if (box.Visible && box.GetType().Name == "MessageBoxForm")
                            foreach (Control button in box.Controls)
                                if (button.Text == "No") ((Button)button).PerformClick();
                };
                Application.Idle += no;
                try { form.Close(); }
                finally { Application.Idle -= no; }
                BELLATORModel.Initialize(_pe.App.DBManagerObj);
            }
        }
    }
}
