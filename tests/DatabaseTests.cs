/*
 * Runs the data layer's login insert and select queries against a database server process that has
 * the shipped schema. SqlServerFixture either uses the server named by an environment variable or
 * starts one and reads the port from its first output line. ShippedConnection takes a program's
 * shipped options and redirects them to that server. Each test opens its own DataAdapter. Insert
 * wraps the command in an explicit transaction, so the commit and rollback paths can both be
 * checked through Read.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Data;
using System.Xml;
using System.Xml.Serialization;
using Valnoria.Database;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.Options.DBOptions;
using Xunit;

namespace Valnoria.Tests
{
    /// <summary>
    /// The SQL Server stand-in (stubs/SqlServer) with a database made from the shipped schema: the
    /// one that .ci/run started (VALNORIA_SQLSERVER), or one started here on a free loopback port.
    /// </summary>
    public class SqlServerFixture : IDisposable
    {
        /// <summary>
        /// Repository root, found by walking up to the solution file; every path the fixture builds
        /// starts from it.
        /// </summary>
        public readonly string Root;
        /// <summary>
        /// Server name in host,port form, the form SQL Server clients take for a non-default port.
        /// </summary>
        public readonly string Server;
        private readonly Process _process;
        /// <summary>
        /// Per-run folder for the started server's data files. It stays null when an external
        /// server is used, so Dispose then deletes nothing.
        /// </summary>
        private readonly string _dataDir;

        public SqlServerFixture() : this(false) { }

        protected SqlServerFixture(bool ownDatabase)
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "Valnoria.sln"))) dir = Path.GetDirectoryName(dir);
            Root = dir;

            // A fixture with its own database skips the shared variable, so it always starts a
            // private process.
            Server = ownDatabase ? null : Environment.GetEnvironmentVariable("VALNORIA_SQLSERVER");
            // With an external server there is no process to own, and _process stays null.
            if (!string.IsNullOrEmpty(Server)) return;

            // A new GUID-named folder keeps fixtures running at the same time from sharing data
            // files.
            _dataDir = Path.Combine(Path.GetTempPath(), "valnoria-sql-" + Guid.NewGuid().ToString("N"));
            // Port 0 lets the server pick a free port. Standard output is redirected because the
            // chosen port is printed there.
            var start = new ProcessStartInfo("dotnet",
                "\"" + Path.Combine(Root, "stubs", "SqlServer", "bin", "Debug", "Valnoria.Stubs.SqlServer.dll") + "\" --port 0" +
                " --data \"" + _dataDir + "\" --database Valnoria" +
                " --schema \"" + Path.Combine(Root, "003_ValnoriaDatabase", "schema", "Valnoria.sql") + "\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            };
            _process = Process.Start(start);
            // Blocks until the server prints its first line. ReadLine returns null if the process
            // ends first, and the empty string then fails the StartsWith check.
            string line = _process.StandardOutput.ReadLine() ?? "";
            Assert.StartsWith("listening on 127.0.0.1:", line);
            Server = "127.0.0.1," + line.Substring(line.LastIndexOf(':') + 1);
        }

        /// <summary>The selected connection of a program's shipped options, pointed at this server.</summary>
        public DBInfo ShippedConnection(string program)
        {
            var options = new XmlDocument();
            options.Load(Path.Combine(Root, program, "config", "options.xml"));
            // SelectedDBIndex is used as a zero-based index into the DBInfo nodes read below.
            int selected = int.Parse(options.SelectSingleNode("/BELLATOROptions/SelectedDBIndex").InnerText);
            XmlNode node = options.SelectNodes("/BELLATOROptions/DataBaseConnectionInfosObj/DBInfo")[selected];
            // Deserializing the shipped node keeps all of that program's connection settings; only
            // the server name is replaced.
            var info = (DBInfo)new XmlSerializer(typeof(DBInfo)).Deserialize(new XmlNodeReader(node));
            info.ServerName = Server;
            return info;
        }

        public void Dispose()
        {
            if (_process != null)
            {
                // The process is killed and then awaited, so it has ended before its data folder
                // is deleted.
                if (!_process.HasExited) _process.Kill();
                _process.WaitForExit();
                _process.Dispose();
            }
            if (_dataDir != null && Directory.Exists(_dataDir)) Directory.Delete(_dataDir, true);
        }
    }

    /// <summary>
    /// A stand-in with a database of its own, for tests whose logins must not meet another test's
    /// (the access controller asks before letting a user in twice).
    /// </summary>
    public sealed class OwnSqlServerFixture : SqlServerFixture
    {
        public OwnSqlServerFixture() : base(true) { }
    }

    /// <summary>
    /// All tests in this class share one fixture and so one database. Each login gets a new GUID
    /// UserID, so rows from different tests and theory cases never collide.
    /// </summary>
    public class DatabaseTests : IClassFixture<SqlServerFixture>
    {
        private readonly SqlServerFixture _server;

        public DatabaseTests(SqlServerFixture server)
        {
            _server = server;
        }

        private static BELLATORLogin NewLogin(string userName)
        {
            var login = new BELLATORLogin();
            login.UserID = Guid.NewGuid().ToString();
            login.UserName = userName;
            login.PassWord = "secret";
            login.LastDataSetUsed = 3;
            login.IsLoggedIn = true;
            login.LastLogin = new DateTime(2008, 5, 6, 7, 8, 9);
            login.LoginDateTime = new DateTime(2008, 5, 6, 7, 8, 9);
            return login;
        }

        /// <summary>Runs a login's insert command, in a transaction that is committed or rolled back.</summary>
        private static bool Insert(DataAdapter adapter, QueryManager queries, BELLATORLogin login, bool commit)
        {
            // The insert command comes from the query manager's adapter object for the login type.
            // SetData fills its parameters from the login's fields.
            IDbCommand insert = queries.GetQueryAdapterObject(typeof(BELLATORLogin)).InsertCommand;
            login.SetData(insert.Parameters);
            IDbConnection connection = adapter.GetConnection();
            // The connection is opened only when it is closed, so an open one is reused as it is.
            if (connection.State == ConnectionState.Closed)
            {
                connection.ConnectionString = adapter.GetConnectionString();
                connection.Open();
            }
            // The transaction is stored on the adapter for ExecuteCommand to run under. It is
            // cleared afterwards, so later calls on the same adapter run without it.
            adapter.ConnectionTransaction = connection.BeginTransaction(IsolationLevel.ReadCommitted);
            bool done = adapter.ExecuteCommand(insert);
            if (commit) adapter.ConnectionTransaction.Commit(); else adapter.ConnectionTransaction.Rollback();
            adapter.ConnectionTransaction = null;
            // Closing after the commit or rollback leaves the connection closed, and the next
            // Insert or read reopens it.
            connection.Close();
            return done;
        }

        private static BELLATORLogin Read(DataAdapter adapter, QueryManager queries, string userId)
        {
            // Adds a UserID filter to the type's select query.
            string select = queries.GetQueryAdapterObject(typeof(BELLATORLogin)).SelectQuery + " where UserID = '" + userId + "'";
            using (IDataReader reader = adapter.GetDataReader(select))
            {
                // No row means the login was not stored, which is what ARolledBackLoginIsNotStored
                // checks.
                if (!reader.Read()) return null;
                var login = new BELLATORLogin();
                login.CopyRecord(reader);
                return login;
            }
        }

        /// <summary>
        /// Runs once for each program whose shipped options are tested; both must reach the same
        /// server and schema.
        /// </summary>
        [Theory]
        [InlineData("020_ValnoriaLightRidgePEAdvisor")]
        [InlineData("015_ValnoriaLightRidge")]
        public void ShippedOptionsConnectAndALoginIsCommittedAndReadBack(string program)
        {
            var adapter = new DataAdapter();
            Assert.True(adapter.Initialized(_server.ShippedConnection(program)));
            var queries = new QueryManager(adapter);

            BELLATORLogin login = NewLogin("user of " + program);
            Assert.True(Insert(adapter, queries, login, true));

            BELLATORLogin read = Read(adapter, queries, login.UserID);
            Assert.Equal(login.UserName, read.UserName);
            Assert.Equal("secret", read.PassWord);
            Assert.Equal(3, read.LastDataSetUsed);
            Assert.True(read.IsLoggedIn);
            // The exact compare shows the stored dates keep their seconds.
            Assert.Equal(login.LastLogin, read.LastLogin);
            Assert.Equal(login.LoginDateTime, read.LoginDateTime);
        }

        [Fact]
        public void ARolledBackLoginIsNotStored()
        {
            var adapter = new DataAdapter();
            Assert.True(adapter.Initialized(_server.ShippedConnection("020_ValnoriaLightRidgePEAdvisor")));
            var queries = new QueryManager(adapter);

            BELLATORLogin login = NewLogin("dropped");
            // Insert itself reports success; only the rollback keeps the row out.
            Assert.True(Insert(adapter, queries, login, false));
            Assert.Null(Read(adapter, queries, login.UserID));
        }

        [Fact]
        public void ADatabaseThatTheServerDoesNotHoldIsRefused()
        {
            DBInfo info = _server.ShippedConnection("020_ValnoriaLightRidgePEAdvisor");
            // Only the database name changes and the server is reachable, so a false result comes
            // from the unknown database.
            info.DatabaseName = "NoSuchDatabase";
            Assert.False(new DataAdapter().Initialized(info));
        }
    }
}
