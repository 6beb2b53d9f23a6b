/*
 * Starts a historian service in its own application domain and seeds one tag with four values. It
 * then loads the online historian adapter by type name and reads, writes and connects through it
 * over TCP. Each test gets a fresh host from the constructor and a Dispose call from xUnit, so a
 * value written in one test never reaches another.
 */
using System;
using System.Reflection;
using System.Text;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.HistorianConnect;
using Valnoria.Stubs.Historians;
using Xunit;

namespace Valnoria.Tests
{
    /// <summary>
    /// The online historian reaching a remote LordaVex historian (the stand-in, in an application
    /// domain of its own) over TCP remoting.
    /// </summary>
    public class HistorianTests : IDisposable
    {
        private const string Server = "PISRV01";
        private static readonly DateTime Start = new DateTime(2024, 3, 1, 6, 0, 0);
        /// <summary>
        /// The period lasts two hours, and the seeded values fall 30 minutes before it, at 30 and
        /// 90 minutes into it, and 30 minutes after it.
        /// </summary>
        private static readonly DateTime End = Start.AddHours(2);
        private readonly HistorianServerDomain _host = new HistorianServerDomain("LordaVexService");

        public HistorianTests()
        {
            LordaVexArchive archive = _host.Archive;
            // The assertions rely on where these values fall: 10 before the start, 14 and 20
            // inside the period, and 25 after the end.
            archive.AddValue(Server, "FT-101", Start.AddMinutes(-30), "10");
            archive.AddValue(Server, "FT-101", Start.AddMinutes(30), "14");
            archive.AddValue(Server, "FT-101", Start.AddMinutes(90), "20");
            archive.AddValue(Server, "FT-101", End.AddMinutes(30), "25");
        }

        public void Dispose()
        {
            _host.Dispose();
        }

        // As RunController does: the adapter is loaded by its assembly and type name.
        private IHistorian Connect()
        {
            // The adapter's own assembly is loaded from its path and the adapter is built from its
            // full type name, so the test reaches it only through IHistorian.
            Assembly assembly = Assembly.LoadFrom(typeof(IHistorian).Assembly.Location);
            IHistorian historian = (IHistorian)Activator.CreateInstance(assembly.GetType("Valnoria.LightRidge.HistorianConnect.OnLineHistorian"));
            LordaVexConnection connection = new LordaVexConnection();
            // Remote, not simulated: the adapter connects over tcp to the loopback address, on the
            // port the host chose and under the service name the host was created with.
            connection.UseSimulator = false;
            connection.IsRemote = true;
            connection.Protocol = "tcp";
            connection.ServerName = "127.0.0.1";
            connection.Port = _host.Port.ToString();
            connection.ServiceName = "LordaVexService";
            historian.Initialize(connection);
            return historian;
        }

        private static string Time(DateTime time)
        {
            // Times reach GetPoint as text formatted with SymConverter.Culture.
            return time.ToString(SymConverter.Culture);
        }

        [Fact]
        public void OnlineHistorianReadsAPeriodFromTheRemoteHistorian()
        {
            IHistorian historian = Connect();
            Assert.True(historian.Initialized);

            LordaVexPoint point = historian.GetPoint("FT-101", Time(Start), Time(End), Server, "I", null, null, 0, null);

            Assert.Equal("FT-101", point.HistTag);
            // Traced from the seeds: the start value 10 is the last one before the period and the
            // end value 20 the last one inside it. The spot value 25 is the latest overall, and 17
            // is the mean of 14 and 20.
            Assert.Equal("10", point.StartOfPeriodValue);
            Assert.Equal("20", point.EndOfPeriodValue);
            Assert.Equal("25", point.SpotValue);
            Assert.Equal("17", point.AverageValueForPeriodEntered);
        }

        [Fact]
        public void TheDataTypeChoosesTheValueForThePeriod()
        {
            IHistorian historian = Connect();
            // D and S take the value at the middle of the period, T the one at its end.
            Assert.Equal("14", historian.GetPoint("FT-101", Time(Start), Time(End), Server, "D", null, null, 0, null).AverageValueForPeriodEntered);
            Assert.Equal("20", historian.GetPoint("FT-101", Time(Start), Time(End), Server, "T", null, null, 0, null).AverageValueForPeriodEntered);
            // An unknown data type such as X still gives a point, but with no period value.
            Assert.Null(historian.GetPoint("FT-101", Time(Start), Time(End), Server, "X", null, null, 0, null).AverageValueForPeriodEntered);

            // A tag the historian has no value of gives no point at all.
            Assert.Null(historian.GetPoint("TT-999", Time(Start), Time(End), Server, "I", null, null, 0, null));
        }

        [Fact]
        public void ValuesWrittenBackAreReadAgainAndUnknownServersAreRefused()
        {
            IHistorian historian = Connect();
            // Written an hour after the period ends, 30f becomes the latest value, so the spot
            // value reads "30".
            Assert.True(historian.SetPoint("FT-101", Server, 30f, End.AddHours(1)));
            Assert.Equal("30", historian.GetPoint("FT-101", Time(Start), Time(End), Server, "I", null, null, 0, null).SpotValue);

            StringBuilder error = new StringBuilder();
            // Connect returns 0 for a server the host knows and non-zero for any other; the error
            // StringBuilder and 64 are passed with each call.
            Assert.NotEqual(0, historian.Connect("NOSUCHSRV", error, 64));
            Assert.Equal(0, historian.Connect(Server, new StringBuilder(), 64));
        }
    }
}
