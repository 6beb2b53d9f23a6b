// The PI historian reached from the program's own path: the Options page "Online Hist Detl"
// (020 UserControlDataHistorian) connecting an online connection to the remote LordaVex historian
// (stubs/Historians, in an application domain of its own), with the tag source and connection
// type rows the schema ships.
using System;
using System.Reflection;
using System.Windows.Forms;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.HistorianConnect;
using Valnoria.LightRidge.PEAdvisor.UserControls;
using Valnoria.Stubs.Historians;
using Xunit;

namespace Valnoria.Tests
{
    public class OnlineHistorianTests : IClassFixture<LoggedInPEAdvisor>
    {
        private const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;
        private readonly LoggedInPEAdvisor _pe;

        public OnlineHistorianTests(LoggedInPEAdvisor pe)
        {
            _pe = pe;
        }

        /// <summary>
        /// An online connection of the PI historian (the shipped OnLineHistorian tag source) of the
        /// remote connection type, naming the stand-in's address: with Uses Simulator unchecked the
        /// page's save connects it (OnLineHistorian.Initailize with that connection), and the
        /// historian loaded for it reads the stand-in's value.
        /// </summary>
        [Fact]
        public void TheOnlineHistPageConnectsThePIHistorianAtTheRemoteAddressItNames()
        {
            DateTime time = new DateTime(2024, 3, 1, 6, 0, 0);
            BELLATORHistTagSourceInfo source = BELLATORModel.ChildModel.TagSourceInfos.GetSourceInfoByTypeName("Valnoria.LightRidge.HistorianConnect.OnLineHistorian");
            Assert.NotNull(source);
            BELLATORConnectionType remote = null;
            foreach (BELLATORConnectionType type in BELLATORModel.ChildModel.ConnectionTypes)
                if (type.ConnectionType == "Remote") remote = type;
            Assert.NotNull(remote);
            BELLATOROnlineAdaptorConnections connections = BELLATORModel.ChildModel.OnlineAdaptorConnections;
            var connection = new BELLATOROnlineAdaptorConnection();
            UserControlDataHistorian page = null;
            // The page loads the tag source's assembly from beside the program; under the test host
            // that is the host's folder, which keeps it as it keeps the fixture's files there.
            string program = System.IO.Path.Combine(Application.StartupPath, source.AssemblyName);
            if (!System.IO.File.Exists(program))
                System.IO.File.Copy(typeof(OnLineHistorian).Assembly.Location, program);
            // The program's start sets this just before its message loop: from then on the business
            // objects mark themselves changed for the DBManager to save.
            bool wasInitialized = CustomCollection.IsInitialized;
            CustomCollection.IsInitialized = true;
            using (var host = new HistorianServerDomain("LordaVexService"))
            {
                try
                {
                    host.Archive.AddValue("127.0.0.1", "FI-101", time, "41.5");
                    connection.SourceType = source.ID;
                    connection.ConnectionType = remote.ID;
                    connection.AdaptorName = "PI";
                    connection.ServerName = "127.0.0.1";
                    connection.PortNumber = host.Port.ToString();
                    connection.DatabaseName = "LordaVexService";
                    connection.IsActive = true;
                    connection.ObjectState = Valnoria.Globals.Enums.DBOperation.Insert;
                    connections.Add(connection);
                    _pe.App.DBManagerObj.CommitCollection(connections.GetChanges());
                    Assert.False(connection.HasError, connection.ErrMsg);
                    connections.RefreshCollection();

                    page = new UserControlDataHistorian();
                    var form = new Form();
                    form.Controls.Add(page);
                    form.Show();
                    // The user unchecks Uses Simulator, and the Options window's save saves the page.
                    ((CheckBox)page.GetType().GetField("chkUseSimulator", Private).GetValue(page)).Checked = false;
                    page.Save();

                    Assert.Equal("TRUE", connection.IsConnected);
                    IHistorian historian = _pe.App.LoadedOnLineHistorianAssemblies[connection.ConnectID];
                    Assert.IsType<OnLineHistorian>(historian);
                    LordaVexPoint point = historian.GetPoint("FI-101", time.AddHours(-1).ToString(SymConverter.Culture), time.AddHours(1).ToString(SymConverter.Culture), "127.0.0.1", "I", null, null, 0, null);
                    Assert.Equal("41.5", point.AverageValueForPeriodEntered);
                    form.Close();
                }
                finally
                {
                    _pe.App.LoadedOnLineHistorianAssemblies.Remove(connection.ConnectID);
                    connection.MarkForDeletion();
                    _pe.App.DBManagerObj.CommitCollection(connections.GetChanges());
                    connections.RefreshCollection();
                    if (page != null) page.Dispose();
                    CustomCollection.IsInitialized = wasInitialized;
                }
            }
        }
    }
}
