using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.HistorianConnect;
using Xunit;

namespace Valnoria.Tests
{
    /// <summary>
    /// The SQL Server stand-in (stubs/SqlServer) serving the historian databases that the adapters
    /// read, made from tests/data/adapters/historians.sql, on a free loopback port.
    /// </summary>
    public sealed class AdapterHistorianServer : IDisposable
    {
        public const string Database = "AdapterHistorians";
        public readonly string Server;
        private readonly Process _process;
        private readonly string _dataDir;

        public AdapterHistorianServer()
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "Valnoria.sln"))) root = Path.GetDirectoryName(root);
            _dataDir = Path.Combine(Path.GetTempPath(), "valnoria-adapters-" + Guid.NewGuid().ToString("N"));
            var start = new ProcessStartInfo("dotnet",
                "\"" + Path.Combine(root, "stubs", "SqlServer", "bin", "Debug", "Valnoria.Stubs.SqlServer.dll") + "\" --port 0" +
                " --data \"" + _dataDir + "\" --database " + Database +
                " --schema \"" + Path.Combine(root, "tests", "data", "adapters", "historians.sql") + "\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            };
            _process = Process.Start(start);
            string line = _process.StandardOutput.ReadLine() ?? "";
            Assert.StartsWith("listening on 127.0.0.1:", line);
            Server = "127.0.0.1," + line.Substring(line.LastIndexOf(':') + 1);
        }

        public void Dispose()
        {
            if (!_process.HasExited) _process.Kill();
            _process.WaitForExit();
            _process.Dispose();
            if (Directory.Exists(_dataDir)) Directory.Delete(_dataDir, true);
        }
    }

    /// <summary>
    /// Each online adapter as the run controller joins it: the online connection names a tag source,
    /// whose assembly and type name the adapter; the adapter is created by reflection, initialized
    /// from its connection (found again by its ConnectID in the model) and asked for a period's point.
    /// </summary>
    public class AdapterTests : IClassFixture<AdapterHistorianServer>, IDisposable
    {
        private const string Start = "03/01/2024 06:00:00";
        private const string End = "03/01/2024 08:00:00";
        private readonly AdapterHistorianServer _server;
        private readonly BELLATOROnlineAdaptorConnections _savedConnections;
        private readonly BELLATORHistTagSourceInfos _savedSources;

        public AdapterTests(AdapterHistorianServer server)
        {
            _server = server;
            _savedConnections = BELLATORModel.ChildModel.OnlineAdaptorConnections;
            _savedSources = BELLATORModel.ChildModel.TagSourceInfos;
            BELLATORModel.ChildModel.OnlineAdaptorConnections = new BELLATOROnlineAdaptorConnections();
            BELLATORModel.ChildModel.TagSourceInfos = new BELLATORHistTagSourceInfos();
        }

        public void Dispose()
        {
            BELLATORModel.ChildModel.OnlineAdaptorConnections = _savedConnections;
            BELLATORModel.ChildModel.TagSourceInfos = _savedSources;
        }

        /// <summary>
        /// Registers a connection to the historian stand-in whose source is the given adapter type,
        /// then loads and initializes the adapter as RunController does when it first meets the
        /// connection from the adapter's file beside the program.
        /// </summary>
        private IHistorian Connect(string assemblyName, string typeName, bool useSimulator)
        {
            BELLATORHistTagSourceInfo source = new BELLATORHistTagSourceInfo();
            source.AssemblyName = assemblyName;
            source.TypeName = typeName;
            BELLATORModel.ChildModel.TagSourceInfos.Add(source);

            BELLATOROnlineAdaptorConnection connection = new BELLATOROnlineAdaptorConnection();
            connection.SourceType = source.ID;
            connection.ServerName = _server.Server;
            connection.DatabaseName = AdapterHistorianServer.Database;
            connection.DatabaseType = "SQLSERVER";
            connection.UserName = "valnoria";
            connection.Passwd = "historian";
            connection.IntervalUnits = "5";
            connection.UseSimulator = useSimulator;
            BELLATORModel.ChildModel.OnlineAdaptorConnections.Add(connection);

            string startupPath = AppDomain.CurrentDomain.BaseDirectory;
            BELLATOROnlineAdaptorConnection onlineConn = BELLATORModel.ChildModel.OnlineAdaptorConnections.GetOnlineAdaptorByID(connection.ConnectID);
            BELLATORHistTagSourceInfo info = BELLATORModel.ChildModel.TagSourceInfos.GetSourceInfoByID(onlineConn.SourceType);
            Assembly assembly = Assembly.LoadFrom(Path.Combine(startupPath, info.AssemblyName));
            IHistorian historian = (IHistorian)Activator.CreateInstance(assembly.GetType(info.TypeName));
            historian.Initailize(onlineConn, startupPath);
            if (historian.Initialized)
                historian.IsFirstRunCycle = onlineConn.IsFirstTimeRun;
            return historian;
        }

        [Fact]
        public void SquareDAdapterReadsADeviceTopicFromThePowerMonitoringLog()
        {
            IHistorian historian = Connect("Valnoria.LightRidge.SquareDAdapter.dll", "Valnoria.LightRidge.SquareDAdapter", false);
            Assert.True(historian.Initialized);

            LordaVexPoint point = historian.GetPoint("1090+1621", Start, End, "", "I", null, "SINGLE_RUN", 30, "Min");

            Assert.Equal("1090+1621", point.HistTag);
            Assert.Equal("10", point.StartOfPeriodValue);
            Assert.Equal("21", point.EndOfPeriodValue);
            Assert.Equal("15", point.AverageValueForPeriodEntered);
        }

        [Fact]
        public void SiteDataAdaptorReadsAWeatherProperty()
        {
            IHistorian historian = Connect("Valnoria.LightRidge.SiteDataAdaptor.dll", "Valnoria.LightRidge.SiteDataAdaptor", false);
            Assert.True(historian.Initialized);

            // Type I averages the two ends of the period.
            LordaVexPoint point = historian.GetPoint("AMB-TEMP", Start, End, "", "I", null, "SINGLE_RUN", 30, "Min");

            Assert.Equal("10", point.StartOfPeriodValue);
            Assert.Equal("30", point.EndOfPeriodValue);
            Assert.Equal("20", point.AverageValueForPeriodEntered);
        }

        [Fact]
        public void ContractDataAdaptorReadsAContractPrice()
        {
            IHistorian historian = Connect("Valnoria.LightRidge.SiteDataAdaptor.dll", "Valnoria.LightRidge.ContractDataAdaptor", false);
            Assert.True(historian.Initialized);

            // Other types take the database's average over the period.
            LordaVexPoint point = historian.GetPoint("MCPE", Start, End, "", "T", null, "SINGLE_RUN", 30, "Min");

            Assert.Equal("40", point.StartOfPeriodValue);
            Assert.Equal("49", point.EndOfPeriodValue);
            Assert.Equal("45", point.AverageValueForPeriodEntered);
        }

        [Fact]
        public void BravoTixAdapterReadsAPointHistory()
        {
            IHistorian historian = Connect("Valnoria.LightRidge.BravoTixAdapter.dll", "Valnoria.LightRidge.BravoTixAdapter", false);
            Assert.True(historian.Initialized);

            LordaVexPoint point = historian.GetPoint("FT-201", Start, End, "", "I", null, "SINGLE_RUN", 30, "Min");

            Assert.Equal("FT-201", point.HistTag);
            Assert.Equal("5", point.StartOfPeriodValue);
            Assert.Equal("11", point.EndOfPeriodValue);
            Assert.Equal("8", point.AverageValueForPeriodEntered);
        }

        /// <summary>
        /// A period with no sample at its bounds (06:30 to 06:45, samples each hour) is worked out
        /// from the samples nearest around it, 06:00 and 07:00, inside the 180 Min data window.
        /// </summary>
        [Theory]
        [InlineData("Valnoria.LightRidge.SquareDAdapter.dll", "Valnoria.LightRidge.SquareDAdapter", "1090+1621", "N", "12", "13")]
        [InlineData("Valnoria.LightRidge.SiteDataAdaptor.dll", "Valnoria.LightRidge.SiteDataAdaptor", "AMB-TEMP", "I", "30", "40")]
        [InlineData("Valnoria.LightRidge.SiteDataAdaptor.dll", "Valnoria.LightRidge.ContractDataAdaptor", "MCPE", "I", "43", "44.5")]
        public void APeriodBetweenSamplesIsInterpolatedFromTheNearestSamples(string assemblyName, string typeName, string tag, string dataType, string startValue, string endValue)
        {
            IHistorian historian = Connect(assemblyName, typeName, false);

            LordaVexPoint point = historian.GetPoint(tag, "03/01/2024 06:30:00", "03/01/2024 06:45:00", "", dataType, null, "SINGLE_RUN", 180, "Min");

            Assert.Equal(startValue, point.StartOfPeriodValue);
            Assert.Equal(endValue, point.EndOfPeriodValue);

            // The same under a regional setting that writes the day first (01/03/2024 for 1 March).
            CultureInfo saved = CultureInfo.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture = new CultureInfo("en-GB");
            try
            {
                point = historian.GetPoint(tag, "03/01/2024 06:30:00", "03/01/2024 06:45:00", "", dataType, null, "SINGLE_RUN", 180, "Min");
                Assert.Equal(startValue, point.StartOfPeriodValue);
                Assert.Equal(endValue, point.EndOfPeriodValue);
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = saved;
            }
        }

        /// <summary>A period without samples gives no point, as a tag without data does.</summary>
        [Theory]
        [InlineData("Valnoria.LightRidge.SiteDataAdaptor.dll", "Valnoria.LightRidge.SiteDataAdaptor", "AMB-TEMP")]
        [InlineData("Valnoria.LightRidge.SiteDataAdaptor.dll", "Valnoria.LightRidge.ContractDataAdaptor", "MCPE")]
        [InlineData("Valnoria.LightRidge.BravoTixAdapter.dll", "Valnoria.LightRidge.BravoTixAdapter", "FT-201")]
        public void APeriodWithoutSamplesGivesNoPoint(string assemblyName, string typeName, string tag)
        {
            IHistorian historian = Connect(assemblyName, typeName, false);

            Assert.Null(historian.GetPoint(tag, "03/02/2024 06:00:00", "03/02/2024 08:00:00", "", "T", null, "SINGLE_RUN", 30, "Min"));
        }

        [Fact]
        public void OvationAdaptorSimulatorAnswersEachTagOfABatch()
        {
            // The Ovation historian is read through its OLE DB provider, which Mono does not have;
            // a connection that uses the simulator answers a batch of tags, quoted as the run
            // controller lists them, with a point each.
            IHistorian historian = Connect("Valnoria.LightRidge.OvationAdaptor.dll", "Valnoria.LightRidge.OvationAdaptor", true);
            Assert.True(historian.Initialized);

            LordaVexPoints points = historian.GetPoints("'FT-301','FT-302'", Start, End, null, null, null, "SINGLE_RUN", 30, "Min");

            Assert.Equal(2, points.Count);
            Assert.Equal("FT-301", points[0].HistTag.Replace("'", ""));
            Assert.Equal("FT-302", points[1].HistTag.Replace("'", ""));
            foreach (LordaVexPoint point in points)
                Assert.InRange(int.Parse(point.AverageValueForPeriodEntered), 0, 99);
        }
    }

    /// <summary>
    /// The online BravoTix adapter reads its historian through an ODBC data source: here one that
    /// names a SQLite file through Debian's SQLite ODBC driver (unixodbc, libsqliteodbc), made
    /// from tests/data/adapters/bravotix-odbc.sql.
    /// </summary>
    public class OnlineBravoTixAdapterTests : IDisposable
    {
        private const string DataSource = "BravoTixHistorian";
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "valnoria-odbc-" + Guid.NewGuid().ToString("N"));
        private readonly string _savedOdbcIni = Environment.GetEnvironmentVariable("ODBCINI");
        private readonly BELLATOROnlineAdaptorConnections _savedConnections = BELLATORModel.ChildModel.OnlineAdaptorConnections;
        private readonly BELLATORHistTagSourceInfos _savedSources = BELLATORModel.ChildModel.TagSourceInfos;

        public OnlineBravoTixAdapterTests()
        {
            Directory.CreateDirectory(_dir);
            File.WriteAllText(Path.Combine(_dir, "odbc.ini"),
                "[" + DataSource + "]\nDriver=SQLite3\nDatabase=" + Path.Combine(_dir, "bravotix.db") + "\n");
            Environment.SetEnvironmentVariable("ODBCINI", Path.Combine(_dir, "odbc.ini"));

            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "Valnoria.sln"))) root = Path.GetDirectoryName(root);
            using (var connection = new System.Data.Odbc.OdbcConnection("DSN=" + DataSource))
            {
                connection.Open();
                foreach (string statement in File.ReadAllText(Path.Combine(root, "tests", "data", "adapters", "bravotix-odbc.sql")).Split(';'))
                {
                    string sql = string.Join("\n", Array.FindAll(statement.Split('\n'), l => !l.TrimStart().StartsWith("--"))).Trim();
                    if (sql.Length == 0) continue;
                    using (var command = new System.Data.Odbc.OdbcCommand(sql, connection)) command.ExecuteNonQuery();
                }
            }
            BELLATORModel.ChildModel.OnlineAdaptorConnections = new BELLATOROnlineAdaptorConnections();
            BELLATORModel.ChildModel.TagSourceInfos = new BELLATORHistTagSourceInfos();
        }

        public void Dispose()
        {
            BELLATORModel.ChildModel.OnlineAdaptorConnections = _savedConnections;
            BELLATORModel.ChildModel.TagSourceInfos = _savedSources;
            Environment.SetEnvironmentVariable("ODBCINI", _savedOdbcIni);
            Directory.Delete(_dir, true);
        }

        [Fact]
        public void OnlineBravoTixAdapterReadsAPointThroughItsDataSource()
        {
            BELLATORHistTagSourceInfo source = new BELLATORHistTagSourceInfo();
            source.AssemblyName = "Valnoria.LightRidge.BravoTixAdapter.dll";
            source.TypeName = "Valnoria.LightRidge.OnlineBravoTixAdapter";
            BELLATORModel.ChildModel.TagSourceInfos.Add(source);
            BELLATOROnlineAdaptorConnection connection = new BELLATOROnlineAdaptorConnection();
            connection.SourceType = source.ID;
            connection.DatabaseName = DataSource;
            connection.UseSimulator = false;
            BELLATORModel.ChildModel.OnlineAdaptorConnections.Add(connection);

            BELLATORHistTagSourceInfo info = BELLATORModel.ChildModel.TagSourceInfos.GetSourceInfoByID(connection.SourceType);
            string startupPath = AppDomain.CurrentDomain.BaseDirectory;
            IHistorian historian = (IHistorian)Activator.CreateInstance(Assembly.LoadFrom(Path.Combine(startupPath, info.AssemblyName)).GetType(info.TypeName));
            historian.Initailize(connection, startupPath);
            Assert.True(historian.Initialized);

            LordaVexPoint point = historian.GetPoint("FT-201", "03/01/2024 06:00:00", "03/01/2024 08:00:00", "", "I", null, "SINGLE_RUN", 30, "Min");

            Assert.Equal("5", point.StartOfPeriodValue);
            Assert.Equal("11", point.EndOfPeriodValue);
            Assert.Equal("8", point.AverageValueForPeriodEntered);
            Assert.Equal("12", point.SpotValue);
        }
    }

    /// <summary>
    /// The tuning and offline historians that RunController sets up from the options' tuning and
    /// offline connections: a run that saves its data set stores the points under a set for its
    /// period, and a later tuning or offline run over the same period finds that set and is served
    /// its points.
    /// </summary>
    public class SavedDataSetHistorianTests : IClassFixture<SqlServerFixture>
    {
        private readonly SqlServerFixture _server;

        public SavedDataSetHistorianTests(SqlServerFixture server)
        {
            _server = server;
        }

        [Theory]
        [InlineData(typeof(TuningHistorian))]
        [InlineData(typeof(OffLineHistorian))]
        public void ARunIsServedTheDataSetSavedForItsPeriod(Type historianType)
        {
            IHistorian historian = (IHistorian)Activator.CreateInstance(historianType);
            historian.Initialize(_server.ShippedConnection("020_ValnoriaLightRidgePEAdvisor"));
            Assert.True(historian.Initialized);

            // As RunController saves a run's data set.
            string tag = "TT-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            BELLATORHistSavedSet set = new BELLATORHistSavedSet();
            set.ID = Guid.NewGuid().ToString();
            set.Name = "DataSet " + tag;
            // A period of its own, so that sets saved by other runs of the test do not match it.
            set.StartTime = new DateTime(2031, 1, 1).AddMinutes(new Random().Next(1000000));
            set.EndTime = set.StartTime.AddHours(2);
            set.ObjectState = Valnoria.Globals.Enums.DBOperation.Create;
            LordaVexPoints points = new LordaVexPoints();
            LordaVexPoint saved = new LordaVexPoint();
            saved.HistTag = tag;
            saved.DataSetID = set.ID;
            saved.StartOfPeriodValue = "61";
            saved.EndOfPeriodValue = "67";
            saved.AverageValueForPeriodEntered = "64";
            saved.ObjectState = Valnoria.Globals.Enums.DBOperation.ADD;
            points.Add(saved);
            historian.SetPoints(set, points, null);

            // As a run over that period from the stored sets: its times are written MM-dd-yyyy HH:mm:ss.
            string start = set.StartTime.ToString("MM-dd-yyyy HH:mm:ss", CultureInfo.InvariantCulture), end = set.EndTime.ToString("MM-dd-yyyy HH:mm:ss", CultureInfo.InvariantCulture);
            string setID = historian.GetSetIDFromStartEndTime(start, end);
            Assert.Equal(set.ID, setID);
            if (historian.GetType() == typeof(TuningHistorian))
                ((TuningHistorian)historian).PrepareCollectionByDataSetID(setID);
            else
                historian.PrepareCollection(setID);
            LordaVexPoint point = historian.GetPoint(tag, start, end, "", "I", setID, "SINGLE_RUN", 30, "Min");

            Assert.Equal("61", point.StartOfPeriodValue);
            Assert.Equal("67", point.EndOfPeriodValue);
            Assert.Equal("64", point.AverageValueForPeriodEntered);
            Assert.Null(historian.GetSetIDFromStartEndTime(start, set.EndTime.AddHours(1).ToString("MM-dd-yyyy HH:mm:ss", CultureInfo.InvariantCulture)));
        }

        [Fact]
        public void TheTuningStoreGivesItsFirstTwoDataSets()
        {
            TuningHistorian historian = new TuningHistorian();
            historian.Initialize(_server.ShippedConnection("020_ValnoriaLightRidgePEAdvisor"));
            Assert.True(historian.Initialized);

            // Three sets earlier than those of the other tests, an hour apart, as a run saves them.
            DateTime start = new DateTime(1971, 1, 1).AddMinutes(new Random().Next(1000000));
            BELLATORHistSavedSet[] saved = new BELLATORHistSavedSet[3];
            for (int i = 0; i < saved.Length; i++)
            {
                saved[i] = new BELLATORHistSavedSet();
                saved[i].Name = "First sets " + i;
                saved[i].StartTime = start.AddHours(i);
                saved[i].EndTime = saved[i].StartTime.AddMinutes(30);
                saved[i].ObjectState = Valnoria.Globals.Enums.DBOperation.Create;
                historian.SetPoints(saved[i], new LordaVexPoints(), null);
            }
            try
            {
                // The run control panel takes its data window from the first set and its
                // increment from the gap to the second.
                BELLATORHistSavedSets sets = historian.GetFirstTwoDataSet();
                Assert.NotNull(sets);
                Assert.Equal(2, sets.Count);
                Assert.Equal(saved[0].ID, sets[0].ID);
                Assert.Equal(saved[1].ID, sets[1].ID);
            }
            finally
            {
                foreach (BELLATORHistSavedSet set in saved)
                {
                    set.MarkForDeletion();
                    historian.CommitObject(set);
                }
            }
        }

        [Fact]
        public void AManualEntryRunIsServedTheSetEffectiveAtItsEndNotALaterOne()
        {
            TuningHistorian historian = new TuningHistorian();
            historian.Initialize(_server.ShippedConnection("020_ValnoriaLightRidgePEAdvisor"));
            Assert.True(historian.Initialized);

            // Two manual entry sets a day apart, later than those of the other tests.
            DateTime first = new DateTime(2041, 1, 1).AddMinutes(new Random().Next(1000000));
            BELLATORManualEntryHistorianDataSet[] sets = new BELLATORManualEntryHistorianDataSet[2];
            for (int i = 0; i < sets.Length; i++)
            {
                sets[i] = new BELLATORManualEntryHistorianDataSet();
                sets[i].EffectiveTime = first.AddDays(i);
                sets[i].ObjectState = Valnoria.Globals.Enums.DBOperation.Create;
                historian.CommitObject(sets[i]);
            }
            try
            {
                // A run over the two hours after the first set, its times written MM-dd-yyyy HH:mm:ss.
                string start = first.ToString("MM-dd-yyyy HH:mm:ss", CultureInfo.InvariantCulture), end = first.AddHours(2).ToString("MM-dd-yyyy HH:mm:ss", CultureInfo.InvariantCulture);
                Assert.Equal(sets[0].ID, historian.GetManualEntryHistDataSet(start, end).ID);
            }
            finally
            {
                foreach (BELLATORManualEntryHistorianDataSet set in sets)
                {
                    set.ObjectState = Valnoria.Globals.Enums.DBOperation.Delete;
                    historian.CommitObject(set);
                }
            }
        }
    }

    /// <summary>
    /// The filter that the run applies to a historian point before it is used (018's
    /// HistorianUtilities.SmartDataFilter): the value, the range and on/off threshold checks.
    /// </summary>
    public class HistorianFilterTests
    {
        private static string[] Filter(string average, string userOverride = null)
        {
            BELLATORHistData point = new BELLATORHistData();
            point.MeasType = "I";
            point.FilterSelection = "0";
            point.ValidRangeLowerLimit = "0";
            point.ValidRangeUpperLimit = "100";
            point.OnOffThresholdLowerLimit = "5";
            point.OnOffThresholdUpperLimit = "100";
            point.OffConditionSubstituteValue = "0";
            point.StartOfPeriodValue = "10";
            point.EndOfPeriodValue = "20";
            point.SpotValue = "25";
            point.LastValidAverageValue = "12";
            point.AverageValueForPeriodEntered = average;
            point.PreFilterUserOverride = userOverride;
            return HistorianUtilities.SmartDataFilter("C", "03/01/2024 06:00:00", "03/01/2024 08:00:00", point);
        }

        [Fact]
        public void APointInRangePassesAndOneBelowTheThresholdOrOutOfRangeTakesTheSubstitute()
        {
            // [0] valid range, [1] value kept, [2] quality.
            Assert.Equal(new[] { "1", "17", "1" }, Filter("17"));
            Assert.Equal(new[] { "1", "0", "0" }, Filter("3"));
            Assert.Equal(new[] { "0", "0", "0" }, Filter("150"));
        }

        [Fact]
        public void AnOverrideOfAnEmptyReadingLeavesTheReadingMarkedNotValid()
        {
            // The historian gave no reading; the user's override 40 is used in its place.
            string[] result = Filter("", "40");

            // [0] tells of the reading before the override, so it stays "0".
            Assert.Equal("0", result[0]);
            Assert.Equal("40", result[1]);
        }

        [Fact]
        public void AVoteWhoseFirstInputIsEmptySumsTheNumericOnes()
        {
            // A derived point's "ALL" vote over inputs A (no reading), B 10 and C 20.
            BELLATORFormulaParams inputs = new BELLATORFormulaParams();
            string[] values = { "", "10", "20" };
            for (int i = 0; i < values.Length; i++)
                inputs.Add(new BELLATORFormulaParam { ParamName = ((char)('A' + i)).ToString(), CurrentValue = values[i] });

            Assert.Equal(30.0, new HistorianUtilities().SelectBasedOnVote(inputs, HistorianUtilities.MyOperationEnum.SUM, "ALL"));
        }
    }
}
