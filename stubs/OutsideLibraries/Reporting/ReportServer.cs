// Stand-in for a SQL Server Reporting Services report server: the two calls of its SOAP service
// (ReportService2005.asmx) that the report window makes, ListChildren and GetItemDataSources,
// answered on a loopback port. It holds no reports of its own: it serves those that a report
// configuration (ReportServerConfig.xml) lists under ReportDetails, each Report with its path and
// its data source.
using System;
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
        private readonly XmlDocument _configuration;

        /// <summary>The server's name as the program keeps it (host and port).</summary>
        public string Name { get; private set; }

        public ReportServer(XmlDocument configuration)
        {
            _configuration = configuration;
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Name = "localhost:" + ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            _listener.Prefixes.Add("http://" + Name + "/ReportServer/");
            _listener.Start();
            Thread serving = new Thread(Serve);
            serving.IsBackground = true;
            serving.Start();
        }

        private void Serve()
        {
            try
            {
                while (_listener.IsListening)
                {
                    HttpListenerContext ctx = _listener.GetContext();
                    XmlDocument request = new XmlDocument();
                    request.Load(ctx.Request.InputStream);
                    byte[] answer = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>"
                        + Answer(ctx.Request.Headers["SOAPAction"] ?? "", request) + "</soap:Body></soap:Envelope>");
                    ctx.Response.ContentType = "text/xml; charset=utf-8";
                    ctx.Response.OutputStream.Write(answer, 0, answer.Length);
                    ctx.Response.Close();
                }
            }
            catch (HttpListenerException) { }
            catch (ObjectDisposedException) { }
            catch (InvalidOperationException) { }
        }

        /// <summary>The reports under the folder asked, or the data source of the report asked.</summary>
        private string Answer(string action, XmlDocument request)
        {
            XmlNamespaceManager nm = new XmlNamespaceManager(request.NameTable);
            nm.AddNamespace("rs", Ns);
            XmlNode itemNode = request.SelectSingleNode("//rs:Item", nm);
            string item = itemNode == null ? "" : itemNode.InnerText;
            StringBuilder body = new StringBuilder();
            if (action.Trim('"').EndsWith("/ListChildren"))
            {
                string folder = item.TrimEnd('/') + "/";
                body.Append("<ListChildrenResponse xmlns=\"" + Ns + "\"><CatalogItems>");
                foreach (XmlElement report in _configuration.SelectNodes("//ReportDetails/Report"))
                    if (report.GetAttribute("ReportPath").StartsWith(folder))
                        body.Append("<CatalogItem><Name>" + SecurityElement.Escape(report.GetAttribute("ReportName")) + "</Name><Path>"
                            + SecurityElement.Escape(report.GetAttribute("ReportPath")) + "</Path><Type>Report</Type></CatalogItem>");
                return body.Append("</CatalogItems></ListChildrenResponse>").ToString();
            }
            if (action.Trim('"').EndsWith("/GetItemDataSources"))
            {
                body.Append("<GetItemDataSourcesResponse xmlns=\"" + Ns + "\"><DataSources>");
                foreach (XmlElement report in _configuration.SelectNodes("//ReportDetails/Report"))
                    if (report.GetAttribute("ReportPath") == item)
                    {
                        string connect = "Data Source=" + report.GetAttribute("DatabaseServer") + ";Initial Catalog=" + report.GetAttribute("DatabaseName");
                        if (report.GetAttribute("UserName") != "")
                            connect += ";User ID=" + report.GetAttribute("UserName") + ";Password=" + report.GetAttribute("PassWord");
                        body.Append("<DataSource><Name>" + SecurityElement.Escape(report.GetAttribute("DataSource")) + "</Name><DataSourceDefinition><ConnectString>"
                            + SecurityElement.Escape(connect) + "</ConnectString></DataSourceDefinition></DataSource>");
                    }
                return body.Append("</DataSources></GetItemDataSourcesResponse>").ToString();
            }
            return "<soap:Fault><faultcode>soap:Client</faultcode><faultstring>" + SecurityElement.Escape(action) + " is not served</faultstring></soap:Fault>";
        }

        public void Dispose()
        {
            _listener.Close();
        }
    }
}
