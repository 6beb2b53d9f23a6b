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
                    default:
                        Console.Error.WriteLine("usage: Valnoria.Stubs.SqlServer [--port N] [--data DIR] [--database NAME [--schema FILE] [--reset]] [--user NAME --password PWD]");
                        return 2;
                }
            }

            var catalog = new Catalog(Path.GetFullPath(dataDir), database);
            if (database != null && schema != null)
                catalog.Create(database, File.ReadAllText(schema), reset);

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
