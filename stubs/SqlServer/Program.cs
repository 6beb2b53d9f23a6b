// Stand-in for Microsoft SQL Server: listens on 127.0.0.1, speaks the part of the TDS protocol that
// System.Data.SqlClient uses (pre-login, login, SQL batches, RPC calls such as sp_executesql,
// transactions) and hands the SQL on to SQLite databases kept in a data folder.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Valnoria.Stubs.SqlServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = 1433;
            string dataDir = "sqlserver-data";
            string user = null, password = null, database = null, schema = null;
            bool reset = false;
            string script = null;
            var parameters = new System.Collections.Generic.Dictionary<string, string>();

            for (int i = 0; i < args.Length; i++)
            {
                string a = args[i];
                string Next() => i + 1 < args.Length ? args[++i] : throw new ArgumentException("missing value after " + a);
                switch (a)
                {
                    case "--port": port = int.Parse(Next()); break;
                    case "--data": dataDir = Next(); break;
                    case "--user": user = Next(); break;
                    case "--password": password = Next(); break;
                    case "--database": database = Next(); break;
                    case "--schema": schema = Next(); break;
                    case "--reset": reset = true; break;
                    case "--script": script = Next(); break;
                    case "--param":
                        string pair = Next();
                        int eq = pair.IndexOf('=');
                        if (eq <= 0) throw new ArgumentException("--param takes @name=value");
                        parameters[pair.Substring(0, eq)] = pair.Substring(eq + 1);
                        break;
                    default:
                        Console.Error.WriteLine("usage: Valnoria.Stubs.SqlServer [--port N] [--data DIR] [--database NAME [--schema FILE] [--reset]] [--user NAME --password PWD]\n" +
                            "       Valnoria.Stubs.SqlServer [--data DIR] --database NAME --script FILE [--param @name=value ...]");
                        return 2;
                }
            }

            var catalog = new Catalog(Path.GetFullPath(dataDir), database);
            if (database != null && schema != null)
                catalog.Create(database, File.ReadAllText(schema), reset);
            if (script != null)
            {
                // Runs a T-SQL script against the database, its @parameters bound to the given values, and ends.
                if (database == null || !catalog.Exists(database)) { Console.Error.WriteLine("no database " + database); return 1; }
                try
                {
                    int rows = catalog.RunScript(database, File.ReadAllText(script), parameters);
                    Console.WriteLine(rows + " row(s) affected");
                    return 0;
                }
                catch (Microsoft.Data.Sqlite.SqliteException e)
                {
                    Console.Error.WriteLine(e.Message);
                    return 1;
                }
            }

            // Only the loopback address is bound, so clients on other machines cannot connect,
            // whereas a SQL Server instance with TCP enabled normally listens on all of its
            // addresses; with --port 0 the system picks a free port, which the next lines read
            // back and print.
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            int actual = ((IPEndPoint)listener.LocalEndpoint).Port;
            Console.WriteLine("listening on 127.0.0.1:" + actual);
            Console.Out.Flush();

            int spid = 50;
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                client.NoDelay = true;
                var session = new Session(client, catalog, user, password, (ushort)Interlocked.Increment(ref spid));
                var thread = new Thread(session.Run) { IsBackground = true };
                thread.Start();
            }
        }
    }
}
