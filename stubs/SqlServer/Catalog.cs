// Stand-in for Microsoft SQL Server: the databases it serves, one SQLite file each in the data
// folder, opened with the functions and the sysobjects view that the translated SQL relies on.
using System;
using System.Globalization;
using System.IO;
using Microsoft.Data.Sqlite;

namespace Valnoria.Stubs.SqlServer
{
    public sealed class Catalog
    {
        private readonly string _dir;
        public readonly string DefaultDatabase;

        public Catalog(string dir, string defaultDatabase)
        {
            _dir = dir;
            DefaultDatabase = defaultDatabase;
            Directory.CreateDirectory(dir);
        }

        public string PathOf(string database) => Path.Combine(_dir, database + ".sqlite");

        public bool Exists(string database) =>
            database.IndexOfAny(Path.GetInvalidFileNameChars()) < 0 && File.Exists(PathOf(database));

        /// <summary>Creates a database from a T-SQL schema script, unless it is there already.</summary>
        public void Create(string database, string schemaSql, bool reset)
        {
            string path = PathOf(database);
            if (reset && File.Exists(path))
            {
                SqliteConnection.ClearAllPools();
                File.Delete(path);
                foreach (var extra in new[] { "-wal", "-shm" }) if (File.Exists(path + extra)) File.Delete(path + extra);
            }
            if (File.Exists(path)) return;
            using var conn = Open(database, create: true);
            using var tx = conn.BeginTransaction();
            foreach (var st in Translator.Translate(schemaSql))
            {
                using var cmd = conn.CreateCommand();
                cmd.Transaction = tx;
                cmd.CommandText = st.Sql;
                cmd.ExecuteNonQuery();
            }
            tx.Commit();
        }

        /// <summary>Runs a T-SQL script in one transaction, binding its @parameters; gives the rows changed.</summary>
        public int RunScript(string database, string sql, System.Collections.Generic.IDictionary<string, string> parameters)
        {
            int rows = 0;
            using var conn = Open(database);
            using var tx = conn.BeginTransaction();
            foreach (var st in Translator.Translate(sql))
            {
                using var cmd = conn.CreateCommand();
                cmd.Transaction = tx;
                cmd.CommandText = st.Sql;
                // SQL Server rejects a script that uses an @variable it never declared; here any
                // such name reaches SQLite as a NULL parameter, through the loop below.
                foreach (var p in parameters)
                    if (st.Sql.IndexOf(p.Key, StringComparison.OrdinalIgnoreCase) >= 0) cmd.Parameters.AddWithValue(p.Key, p.Value);
                // A @name that no --param gave is NULL (a script takes its default for it, e.g. COALESCE).
                foreach (var t in st.Tokens)
                    if (t.Kind == TokenKind.Word && t.Text.StartsWith("@") && !t.Text.StartsWith("@@") && !cmd.Parameters.Contains(t.Text)) cmd.Parameters.AddWithValue(t.Text, DBNull.Value);
                rows += Math.Max(0, cmd.ExecuteNonQuery());
            }
            tx.Commit();
            return rows;
        }

        public SqliteConnection Open(string database, bool create = false)
        {
            var csb = new SqliteConnectionStringBuilder
            {
                DataSource = PathOf(database),
                Mode = create ? SqliteOpenMode.ReadWriteCreate : SqliteOpenMode.ReadWrite,
                Pooling = false,
                DefaultTimeout = 60,
            };
            var conn = new SqliteConnection(csb.ToString());
            conn.Open();
            using (var cmd = conn.CreateCommand())
            {
                // Every SQLite index shows up in this view with xtype PK and every trigger as TR,
                // whereas SQL Server's sysobjects lists primary key constraints rather than
                // indexes and has many more columns, such as id.
                cmd.CommandText =
                    "PRAGMA journal_mode=WAL;" +
                    "CREATE TEMP VIEW IF NOT EXISTS sysobjects AS SELECT name AS name, " +
                    "CASE type WHEN 'table' THEN 'U' WHEN 'view' THEN 'V' WHEN 'index' THEN 'PK' ELSE 'TR' END AS xtype, " +
                    "CASE type WHEN 'table' THEN 'U' WHEN 'view' THEN 'V' WHEN 'index' THEN 'K' ELSE 'TR' END AS type " +
                    "FROM main.sqlite_master;";
                cmd.ExecuteNonQuery();
            }
            conn.CreateFunction("tsql_datetime", (object v) =>
            {
                if (v == null || v is DBNull) return null;
                DateTime d = Results.ToDateTime(v);
                if (d < new DateTime(1753, 1, 1))
                    throw new ConversionException("The conversion of a nvarchar data type to a datetime data type resulted in an out-of-range value.");
                return (object)Results.DateText(d);
            }, isDeterministic: true);
            conn.CreateFunction("tsql_newid", () => Guid.NewGuid().ToString().ToUpperInvariant());
            return conn;
        }
    }
}
