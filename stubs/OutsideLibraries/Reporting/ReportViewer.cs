// Stand-in for Microsoft.Reporting.WinForms (the ReportViewer control and its server report).
// Only the members the report window calls. It does not render reports: it shows which report
// it was given and that report's data sources, asked of the report server's SOAP service
// (GetItemDataSources of ReportService2005.asmx), each with the user its credentials name.
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Security;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace Microsoft.Reporting.WinForms
{
    public enum ProcessingMode { Local = 0, Remote = 1 }

    public class ReportDataSourceInfo
    {
        internal ReportDataSourceInfo(string name) { Name = name; }
        public string Name { get; private set; }
    }

    public class ReportDataSourceInfoCollection : ReadOnlyCollectionBase
    {
        internal void Add(ReportDataSourceInfo item) { InnerList.Add(item); }
        public ReportDataSourceInfo this[int index] { get { return (ReportDataSourceInfo)InnerList[index]; } }
    }

    public class DataSourceCredentials
    {
        public string Name { get; set; }
        public string UserId { get; set; }
        public string Password { get; set; }
    }

    /// <summary>A report on a report server: where it is, and the credentials for its data sources.</summary>
    public class ServerReport
    {
        private DataSourceCredentials[] _credentials = new DataSourceCredentials[0];

        public Uri ReportServerUrl { get; set; }
        public string ReportPath { get; set; }

        internal DataSourceCredentials[] Credentials { get { return _credentials; } }

        public void SetDataSourceCredentials(IEnumerable credentials)
        {
            ArrayList list = new ArrayList();
            if (credentials != null)
                foreach (DataSourceCredentials c in credentials) list.Add(c);
            _credentials = (DataSourceCredentials[])list.ToArray(typeof(DataSourceCredentials));
        }

        /// <summary>The data sources of the report, as the report server lists them.</summary>
        public ReportDataSourceInfoCollection GetDataSources()
        {
            if (ReportServerUrl == null || string.IsNullOrEmpty(ReportPath))
                throw new InvalidOperationException("The report server and report path are not set.");
            const string ns = "http://schemas.microsoft.com/sqlserver/2005/06/30/reporting/reportingservices";
            string body = "<?xml version=\"1.0\" encoding=\"utf-8\"?>"
                + "<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>"
                + "<GetItemDataSources xmlns=\"" + ns + "\"><Item>" + SecurityElement.Escape(ReportPath) + "</Item></GetItemDataSources>"
                + "</soap:Body></soap:Envelope>";
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(ReportServerUrl.ToString().TrimEnd('/') + "/ReportService2005.asmx");
            request.Method = "POST";
            request.ContentType = "text/xml; charset=utf-8";
            request.Headers.Add("SOAPAction", "\"" + ns + "/GetItemDataSources\"");
            request.Credentials = CredentialCache.DefaultCredentials;
            byte[] bytes = Encoding.UTF8.GetBytes(body);
            using (Stream s = request.GetRequestStream()) s.Write(bytes, 0, bytes.Length);
            XmlDocument doc = new XmlDocument();
            using (WebResponse response = request.GetResponse())
            using (Stream s = response.GetResponseStream())
                doc.Load(s);
            XmlNamespaceManager nm = new XmlNamespaceManager(doc.NameTable);
            nm.AddNamespace("rs", ns);
            ReportDataSourceInfoCollection result = new ReportDataSourceInfoCollection();
            foreach (XmlNode name in doc.SelectNodes("//rs:DataSource/rs:Name", nm))
                result.Add(new ReportDataSourceInfo(name.InnerText));
            return result;
        }
    }

    /// <summary>Shows the report it was given and its data sources.</summary>
    public class ReportViewer : UserControl
    {
        private readonly ServerReport _serverReport = new ServerReport();
        private readonly ListView _list = new ListView();

        public ReportViewer()
        {
            _list.Dock = DockStyle.Fill;
            _list.View = View.Details;
            _list.Columns.Add("Data source", 200);
            _list.Columns.Add("User", 150);
            Controls.Add(_list);
        }

        public ProcessingMode ProcessingMode { get; set; }
        public ServerReport ServerReport { get { return _serverReport; } }
        /// <summary>
        /// PromptAreaCollapsed, ShowProgress and ShowCredentialPrompts are only stored in this stub
        /// and change nothing on screen. In the real viewer they govern the prompt area, the
        /// progress display and the credential prompts.
        /// </summary>
        public bool PromptAreaCollapsed { get; set; }
        public bool ShowProgress { get; set; }
        public bool ShowCredentialPrompts { get; set; }

        /// <summary>Lists the report's data sources again, or the reason they cannot be had.</summary>
        public void RefreshReport()
        {
            // This runs synchronously on the calling thread and renders nothing, listing the data
            // sources instead. The real viewer processes and renders the report in the background.
            _list.Items.Clear();
            if (string.IsNullOrEmpty(_serverReport.ReportPath)) return;
            _list.Items.Add(new ListViewItem(new string[] { _serverReport.ReportPath, Convert.ToString(_serverReport.ReportServerUrl) }));
            try
            {
                foreach (ReportDataSourceInfo info in _serverReport.GetDataSources())
                {
                    string user = "";
                    foreach (DataSourceCredentials c in _serverReport.Credentials)
                        if (c != null && c.Name == info.Name) user = c.UserId;
                    _list.Items.Add(new ListViewItem(new string[] { info.Name, user }));
                }
            }
            catch (Exception ex)
            {
                _list.Items.Add(new ListViewItem(new string[] { "The report server did not answer", ex.Message }));
            }
        }
    }
}
