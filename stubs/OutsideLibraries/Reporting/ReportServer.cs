// Stand-in for a SQL Server Reporting Services report server: the calls of its SOAP service
// (ReportService2005.asmx) that the program makes, answered on a loopback port: CreateReport
// (ApplicationManager's AddReportDialog deploys a report definition), ListChildren and
// GetItemDataSources (PEAdvisor's report window). It runs as a program:
//   Valnoria.Stubs.ReportServer.exe --port N --reports FOLDER
// Its catalog is the folder: each subfolder a folder of the server, each file a report of that
// name holding its definition (RDL); a deployed report is written there, its parent folders made
// as needed. A report's data sources are the DataSource elements of its definition.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security;
using System.Text;
using System.Threading;
using System.Xml;

namespace Valnoria.Stubs.Reporting
{
    public sealed class ReportServer : IDisposable
    {
        private const string Ns = "http://schemas.microsoft.com/sqlserver/2005/06/30/reporting/reportingservices";
        private readonly HttpListener _listener = new HttpListener();
        private readonly string _reports;

        /// <summary>The server's name as the program keeps it (host and port).</summary>
        public string Name { get; private set; }

        /// <summary>Serves the reports under the folder on the port (0: a free one).</summary>
        public ReportServer(int port, string reports)
        {
            _reports = Path.GetFullPath(reports);
            Directory.CreateDirectory(_reports);
            if (port == 0)
            {
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            Name = "localhost:" + port;
            _listener.Prefixes.Add("http://localhost:" + port + "/ReportServer/");
            _listener.Prefixes.Add("http://127.0.0.1:" + port + "/ReportServer/");
            _listener.Start();
            Thread serving = new Thread(Serve);
            serving.IsBackground = true;
            serving.Start();
        }

        public static void Main(string[] args)
        {
            int port = 8080;
            string reports = "reports";
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--port") port = int.Parse(args[i + 1]);
                else if (args[i] == "--reports") reports = args[i + 1];
                else { Console.Error.WriteLine("usage: --port N --reports FOLDER"); Environment.Exit(2); }
            }
            ReportServer server = new ReportServer(port, reports);
            Console.WriteLine("listening on " + server.Name + ", reports in " + server._reports);
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>
        /// Every caller is answered without any authentication check. A real report server requires
        /// Windows authentication by default.
        /// </summary>
        private void Serve()
        {
            try
            {
                while (_listener.IsListening)
                {
                    HttpListenerContext ctx = _listener.GetContext();
                    string body;
                    try
                    {
                        XmlDocument request = new XmlDocument();
                        request.Load(ctx.Request.InputStream);
                        body = Answer((ctx.Request.Headers["SOAPAction"] ?? "").Trim('"'), request);
                    }
                    catch (Exception ex)
                    {
                        ctx.Response.StatusCode = 500;
                        body = "<soap:Fault><faultcode>soap:Server</faultcode><faultstring>" + SecurityElement.Escape(ex.Message) + "</faultstring></soap:Fault>";
                    }
                    byte[] answer = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>"
                        + body + "</soap:Body></soap:Envelope>");
                    ctx.Response.ContentType = "text/xml; charset=utf-8";
                    ctx.Response.OutputStream.Write(answer, 0, answer.Length);
                    ctx.Response.Close();
                }
            }
            catch (HttpListenerException) { }
            catch (ObjectDisposedException) { }
            catch (InvalidOperationException) { }
        }

        /// <summary>The file or folder of a catalog path ("/" the root); a path out of the catalog is refused.</summary>
        private string Local(string item)
        {
            string local = Path.GetFullPath(Path.Combine(_reports, item.Trim('/')));
            if (local != _reports && !local.StartsWith(_reports + Path.DirectorySeparatorChar))
                throw new ArgumentException("The path '" + item + "' is not valid.");
            return local;
        }

        private static string Field(XmlDocument request, string name)
        {
            XmlNamespaceManager nm = new XmlNamespaceManager(request.NameTable);
            nm.AddNamespace("rs", Ns);
            XmlNode node = request.SelectSingleNode("//rs:" + name, nm);
            return node == null ? "" : node.InnerText;
        }

        /// <summary>The answer to the call the action names.</summary>
        private string Answer(string action, XmlDocument request)
        {
            string item = Field(request, "Item");
            StringBuilder body = new StringBuilder();
            if (action == Ns + "/ListChildren")
            {
                string folder = Local(item);
                if (!Directory.Exists(folder)) throw new ArgumentException("The item '" + item + "' cannot be found.");
                body.Append("<ListChildrenResponse xmlns=\"" + Ns + "\"><CatalogItems>");
                // Each catalog item carries only Name, Path and Type here. A real server also
                // returns fields such as the item's ID, creation date and creator, which this stub
                // never sends.
                ListChildren(folder, "/" + item.Trim('/'), Field(request, "Recursive") == "true", body);
                return body.Append("</CatalogItems></ListChildrenResponse>").ToString();
            }
            if (action == Ns + "/GetItemDataSources")
            {
                string report = Local(item);
                if (!File.Exists(report)) throw new ArgumentException("The item '" + item + "' cannot be found.");
                XmlDocument definition = new XmlDocument();
                definition.Load(report);
                body.Append("<GetItemDataSourcesResponse xmlns=\"" + Ns + "\"><DataSources>");
                foreach (XmlElement source in definition.SelectNodes("//*[local-name()='DataSources']/*[local-name()='DataSource']"))
                {
                    XmlNode connect = source.SelectSingleNode("*[local-name()='ConnectionProperties']/*[local-name()='ConnectString']");
                    // Every data source comes back as a DataSourceDefinition holding only its
                    // ConnectString. A shared data source that the report refers to gives an empty
                    // connect string here, where a real server returns a reference to it.
                    body.Append("<DataSource><Name>" + SecurityElement.Escape(source.GetAttribute("Name")) + "</Name><DataSourceDefinition><ConnectString>"
                        + SecurityElement.Escape(connect == null ? "" : connect.InnerText) + "</ConnectString></DataSourceDefinition></DataSource>");
                }
                return body.Append("</DataSources></GetItemDataSourcesResponse>").ToString();
            }
            if (action == Ns + "/CreateReport")
            {
                string parent = Local(Field(request, "Parent"));
                string report = Local(Field(request, "Parent") + "/" + Field(request, "Report"));
                if (File.Exists(report) && Field(request, "Overwrite") != "true")
                    throw new ArgumentException("The item '" + Field(request, "Report") + "' already exists.");
                // Missing parent folders are created here, whereas a real report server refuses
                // CreateReport when the parent folder does not exist.
                Directory.CreateDirectory(parent);
                File.WriteAllBytes(report, Convert.FromBase64String(Field(request, "Definition")));
                // No warnings are ever returned, unlike the real CreateReport, which can answer
                // with warnings it found in the definition.
                return "<CreateReportResponse xmlns=\"" + Ns + "\" />";
            }
            throw new NotSupportedException(action + " is not served.");
        }

        private static void ListChildren(string folder, string path, bool recursive, StringBuilder body)
        {
            string prefix = path.TrimEnd('/') + "/";
            foreach (string sub in Directory.GetDirectories(folder))
            {
                string name = Path.GetFileName(sub);
                body.Append("<CatalogItem><Name>" + SecurityElement.Escape(name) + "</Name><Path>" + SecurityElement.Escape(prefix + name) + "</Path><Type>Folder</Type></CatalogItem>");
                if (recursive) ListChildren(sub, prefix + name, true, body);
            }
            foreach (string file in Directory.GetFiles(folder))
            {
                string name = Path.GetFileName(file);
                body.Append("<CatalogItem><Name>" + SecurityElement.Escape(name) + "</Name><Path>" + SecurityElement.Escape(prefix + name) + "</Path><Type>Report</Type></CatalogItem>");
            }
        }

        public void Dispose()
        {
            _listener.Close();
        }
    }
}
