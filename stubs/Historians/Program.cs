// Stands in for the host of the remote LordaVex (PI) historian service: runs a
// LordaVexHistorianServer on 127.0.0.1 as a program a user starts, serving the values given on
// its command line. Usage:
//   mono Valnoria.Stubs.Historians.exe --port N [--service NAME] [--server NAME]... [--value SERVER TAG TIME VALUE]...
// TIME is read in the invariant culture (2024-03-01T06:00:00); --server names a historian server
// that has no values yet (Connect accepts only the servers it knows).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;

namespace Valnoria.Stubs.Historians
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = -1;
            string service = "LordaVexService";
            LordaVexHistorianServer server = new LordaVexHistorianServer();
            List<string[]> values = new List<string[]>();
            List<string> servers = new List<string>();
            try
            {
                for (int i = 0; i < args.Length; i++)
                {
                    if (args[i] == "--port") port = int.Parse(args[++i], CultureInfo.InvariantCulture);
                    else if (args[i] == "--service") service = args[++i];
                    else if (args[i] == "--server") servers.Add(args[++i]);
                    else if (args[i] == "--value") { values.Add(new[] { args[i + 1], args[i + 2], args[i + 3], args[i + 4] }); i += 4; }
                    else throw new ArgumentException("unknown option " + args[i]);
                }
                if (port < 0) throw new ArgumentException("--port is required");
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e.Message);
                Console.Error.WriteLine("usage: Valnoria.Stubs.Historians.exe --port N [--service NAME] [--server NAME]... [--value SERVER TAG TIME VALUE]...");
                return 2;
            }
            port = server.Start(port, service);
            foreach (string name in servers) server.Archive.AddServer(name);
            foreach (string[] v in values)
                server.Archive.AddValue(v[0], v[1], DateTime.Parse(v[2], CultureInfo.InvariantCulture), v[3]);
            Console.WriteLine("listening on 127.0.0.1:" + port + "/" + service);
            Console.Out.Flush();
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
