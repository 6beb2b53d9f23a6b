/*
 * Checks that the Reporting Services 2005 SOAP proxy can list a report folder recursively and read
 * one report's data source definition. The proxy is pointed at an HttpListener on a loopback port.
 * A background thread reads each posted envelope, passes the SOAPAction header and the parsed body
 * to Answer, and writes back a fixed SOAP envelope. The listener must be started, and its prefix
 * registered, before the proxy's first call, because the proxy expects a server already on that
 * port.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml;
using Microsoft.SqlServer.ReportingService2005;
using Xunit;

namespace Valnoria.Tests
{
    public class DashboardReportsTests
    {
        /// <summary>
        /// The namespace of every request element and of each response body. The XPath lookups in
        /// Answer and the proxy's deserializer both rely on it matching exactly.
        /// </summary>
        private const string Ns = "http://schemas.microsoft.com/sqlserver/2005/06/30/reporting/reportingservices";

        /// <summary>
        /// A report server on 127.0.0.1 that answers the two calls the report window makes: the
        /// listing of the report folder and the data sources of one report.
        /// </summary>
        private static string Answer(string action, XmlDocument request)
        {
            XmlNamespaceManager nm = new XmlNamespaceManager(request.NameTable);
            nm.AddNamespace("rs", Ns);
            // Both calls the proxy makes put the target path in an Item element, so the answer is
            // chosen by this path together with the action.
            string item = request.SelectSingleNode("//rs:Item", nm).InnerText;
            string body;
            // SOAPAction values arrive in quotes, which is why the suffix ends with a quote. The
            // listing is answered only for a recursive request on /Plant; any other request gets
            // the Unknown body.
            if (action.EndsWith("/ListChildren\"") && item == "/Plant" && request.SelectSingleNode("//rs:Recursive", nm).InnerText == "true")
                body = "<ListChildrenResponse xmlns=\"" + Ns + "\"><CatalogItems>"
                    + "<CatalogItem><Name>Daily</Name><Path>/Plant/Daily</Path><Type>Folder</Type></CatalogItem>"
                    + "<CatalogItem><Name>Boilers</Name><Path>/Plant/Daily/Boilers</Path><Type>Report</Type></CatalogItem>"
                    + "</CatalogItems></ListChildrenResponse>";
            else if (action.EndsWith("/GetItemDataSources\"") && item == "/Plant/Daily/Boilers")
                body = "<GetItemDataSourcesResponse xmlns=\"" + Ns + "\"><DataSources><DataSource><Name>PlantDB</Name>"
                    + "<DataSourceDefinition><ConnectString>Data Source=127.0.0.1;Initial Catalog=Plant;User ID=rpt</ConnectString></DataSourceDefinition>"
                    + "</DataSource></DataSources></GetItemDataSourcesResponse>";
            else
                body = "<Unknown/>";
            // Every body, the Unknown one included, goes inside the same SOAP 1.1 envelope.
            return "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>"
                + body + "</soap:Body></soap:Envelope>";
        }

        [Fact]
        public void ReportServerProxyListsTheReportsAndReadsTheirDataSourceDefinitions()
        {
            // With port 0 the system picks a free loopback port. The probe is stopped at once so
            // that the HttpListener below can register that port.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            // HttpListener prefixes must end in a slash, and the proxy's endpoint is appended
            // after it.
            string url = "http://127.0.0.1:" + port + "/ReportServer/";
            using (HttpListener server = new HttpListener())
            {
                server.Prefixes.Add(url);
                server.Start();
                // Serves one request at a time while the listener runs. GetContext blocks until a
                // request comes in. Stopping the listener makes it throw HttpListenerException, or
                // ObjectDisposedException once disposed, and the catches below end the thread
                // quietly.
                Thread serving = new Thread(() =>
                {
                    try
                    {
                        while (server.IsListening)
                        {
                            HttpListenerContext ctx = server.GetContext();
                            XmlDocument request = new XmlDocument();
                            // The whole request body is parsed before Answer looks at it.
                            request.Load(ctx.Request.InputStream);
                            byte[] answer = Encoding.UTF8.GetBytes(Answer(ctx.Request.Headers["SOAPAction"], request));
                            ctx.Response.ContentType = "text/xml; charset=utf-8";
                            ctx.Response.OutputStream.Write(answer, 0, answer.Length);
                            // Closing the response sends it, which lets the proxy's pending call
                            // return.
                            ctx.Response.Close();
                        }
                    }
                    catch (HttpListenerException) { }
                    catch (ObjectDisposedException) { }
                });
                // As a background thread it cannot keep the test process alive if an assertion
                // fails before the listener is stopped.
                serving.IsBackground = true;
                serving.Start();

                ReportingService2005 rService = new ReportingService2005();
                // The proxy posts to the asmx path under the prefix. Answer ignores the path and
                // dispatches on SOAPAction and Item alone.
                rService.Url = url + "ReportService2005.asmx";

                // The answer lists the folder first and the report second, and the index-based
                // asserts depend on that order.
                CatalogItem[] children = rService.ListChildren("/Plant", true);
                Assert.Equal(2, children.Length);
                Assert.Equal(ItemTypeEnum.Folder, children[0].Type);
                Assert.Equal(ItemTypeEnum.Report, children[1].Type);
                Assert.Equal("Boilers", children[1].Name);

                // Uses the path the listing returned, /Plant/Daily/Boilers, which is the only item
                // Answer returns data sources for.
                DataSource[] dataSources = rService.GetItemDataSources(children[1].Path);
                Assert.Single(dataSources);
                Assert.Equal("PlantDB", dataSources[0].Name);
                // Item holds whichever element the response carried; here it is the definition,
                // not a reference.
                DataSourceDefinition def = Assert.IsType<DataSourceDefinition>(dataSources[0].Item);
                Assert.Equal("Data Source=127.0.0.1;Initial Catalog=Plant;User ID=rpt", def.ConnectString);
                // Stopping inside the using block ends the serving loop before Dispose closes the
                // listener.
                server.Stop();
            }
        }
    }
}
