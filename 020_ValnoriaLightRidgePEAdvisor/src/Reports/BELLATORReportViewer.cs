/*
 * Lists the reports on a Reporting Services server as a folder tree and shows the chosen one in a
 * remote-mode report viewer. The constructor loads an XML settings file, takes the application
 * object from the AppDomain and builds the controls. It then asks the server catalog for every
 * item under the initial report path and turns each report's path into tree nodes. Selecting a
 * leaf node looks the report up again by name and reads server, database and login from its data
 * source connection string. It passes that login to the viewer for each of the report's data
 * sources, then refreshes. The rest of the class answers the container interface with fixed flags
 * and empty commands.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using System.Xml;
using Microsoft.Reporting.WinForms;
using Microsoft.SqlServer.ReportingService2005;
using System.Net;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.Utils.MessageDispatcher;

namespace Valnoria.LightRidge.PEAdvisor.Reports
{
    public class BELLATORReportViewer : Form,ILRRUIContainer
    {
        private TabControl _parentTabControl;
        private TabPage _parentTabPage;
        private BELLATORApp _bellatorApp;
        /// <summary>
        /// One proxy is shared by tree building and report lookup. Its Url is set only in
        /// InitializeReportTree, so GetReportDetails depends on that call having succeeded first.
        /// </summary>
        private ReportingService2005 rService = new ReportingService2005();
        /// <summary>
        /// The settings file is read once in the constructor and written back whole by
        /// AddReportDetailsInfo.
        /// </summary>
        private string path = Application.StartupPath + @"\config\ReportServerConfig.xml";
        XmlDocument xDoc = new XmlDocument();
        /// <summary>
        /// Holds the selected leaf's text, or empty when a folder is selected. GetReportDetails and
        /// AddReportDetailsInfo read this field rather than their arguments.
        /// </summary>
        private string _reportName = "";
        private string _reportingServerName = "";
        /// <summary>
        /// The trimmed host name is kept so GetReportDetails can build the viewer's server address
        /// from it.
        /// </summary>
        private string rServerName = "";
        public BELLATORReportViewer()
        {
            // The order matters here. Load throws if the file is absent. _bellatorApp must be set
            // before InitializeReportTree uses DBManagerObj. InitializeComponent must create the
            // tree, image list and split container before the tree is filled.
            xDoc.Load(path);
            _bellatorApp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
            InitializeComponent();
            InitializeReportTree();
        }

        public void InitializeReportTree()
        {
            // The web-service calls run under the Windows identity of the current user.
            rService.Credentials = System.Net.CredentialCache.DefaultCredentials;
            BELLATORDefaultRSInfo bellatorDefaultRSInfo1 = new BELLATORDefaultRSInfo();
            // Fills the info object from the database, which is where the server name comes from.
            _bellatorApp.DBManagerObj.PopulateObject(bellatorDefaultRSInfo1, typeof(BELLATORDefaultRSInfo), "");
            string rsOutPut = bellatorDefaultRSInfo1.ReportServerName;
            // A null or empty name shows the message below. A name of only spaces passes this
            // check but trims to empty, so the inner check skips loading and no message is shown.
            if (!String.IsNullOrEmpty(rsOutPut))
            {
                rServerName = rsOutPut.Trim();
                
                if (!String.IsNullOrEmpty(rServerName))
                {
                    _reportingServerName = "http://" + rServerName + "/ReportServer/ReportService2005.asmx";
                    rService.Url = _reportingServerName;

                    // Recursive listing returns folders and other items from every subfolder.
                    // BuildTree keeps only reports.
                    CatalogItem[] children = this.rService.ListChildren(ReportInfo.InitialReportPath, true);

                    BuildTree(children);
                    // Icons are applied after the tree exists, because the method only walks nodes
                    // already added.
                    AddImagesToTreeView(trvReportList);
                }
            }
            else
            {
                BELLATORMessagBox.ShowMessage("SID_NO_ReportServer", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Root nodes get image 0, or 2 when selected, and their direct children get 1, or 3 when
        /// selected. Nodes deeper than two levels keep the list's default index. The type-name
        /// check matches plain TreeNode instances only, not subclasses.
        /// </summary>
        public void AddImagesToTreeView(TreeView trvReportList)
        {
            trvReportList.ImageList = imageList1;
            foreach (TreeNode tn in trvReportList.Nodes)
            {
                if (tn.GetType().Name == "TreeNode")
                {
                    tn.ImageIndex = 0;
                    tn.SelectedImageIndex = 2;
                    foreach (TreeNode tn1 in tn.Nodes)
                    {
                        tn1.ImageIndex = 1;
                        tn1.SelectedImageIndex = 3;
                    }
                }
            }
        }

        void BuildTree(CatalogItem[] catalogItems)
        {
            // Tracks whether any report was found, so the split container can be hidden when the
            // server has none.
            bool hasReports = false;

            foreach (CatalogItem item in catalogItems)
            {
                if (item.Type == ItemTypeEnum.Report)
                {
                    hasReports = true;
                    // Each report path must start with the initial report path. Remove throws
                    // ArgumentOutOfRangeException when the path is shorter than that prefix.
                    string cleanedPath = item.Path.Remove(0, ReportInfo.InitialReportPath.Length);
                    // Suppose the separators split the remainder into Plant and Daily. Then Plant
                    // becomes a folder node and Daily becomes a leaf under it.
                    string[] tokens = cleanedPath.Split(ReportInfo.PathSeparatorArray);
                    BuildNodesFromTokens(tokens, 0, trvReportList.Nodes);
                }
            }

            if (!hasReports)
            {
                MessageBox.Show("There are no reports available in the Reporting Server");
                splitContainer1.Visible = false;
            }
            else
            {
                splitContainer1.Visible = true;
            }
        }
        /// <summary>
        /// Finds or creates the node whose text equals tokens[index], then recurses into its
        /// children with the next token. Take reports Plant/Daily and then Plant/Weekly. The first
        /// creates Plant and Daily, and the second finds Plant and adds only Weekly. Matching is an
        /// exact, case-sensitive text comparison by linear scan.
        /// </summary>
        void BuildNodesFromTokens(string[] tokens, int index, TreeNodeCollection nodes)
        {
            TreeNode node = null;
            for (int i = 0; i < nodes.Count; i++)
            {
                if (nodes[i].Text == tokens[index])
                {
                    node = nodes[i];
                    break;
                }
            }
            if (node == null)
            {
                node = new TreeNode();
                node.Text = tokens[index];
                nodes.Add(node);
            }
            index++;
            // Recursion stops once the last token has been placed, so that token is a node without
            // children.
            if (tokens.Length > index)
            {
                BuildNodesFromTokens(tokens, index, node.Nodes);
            }
        }

        /// <summary>
        /// Updates or adds the settings entry for the selected report, then saves the file. The
        /// file must contain a ReportDetails element, otherwise node is null and the next lookup
        /// throws.
        /// </summary>
        public void AddReportDetailsInfo(ReportInfo reportInfo)
        {
            XmlNode node = xDoc.SelectSingleNode("//ReportDetails");
            // The database password is not written to the settings file; the report window reads
            // it from the report server each time a report is chosen (GetReportDetails).
            string strConnect = "DBName=" + reportInfo.DBName +
                                ";DataSource=" + reportInfo.DBName +
                                ";ReportPath=" + reportInfo.ReportPath;

            // The leading double slash searches the whole document, not only below ReportDetails.
            XmlElement elmNode = (XmlElement)node.SelectSingleNode(string.Format("//Report[@ReportName='{0}']", _reportName));
            if (elmNode != null)
            {
                // On a match the ReportName attribute is left as it is and the other attributes
                // are overwritten.
                if (_reportName == elmNode.GetAttribute("ReportName"))
                {
                    elmNode.SetAttribute("ReportServerURL", reportInfo.ReportServerURL);
                    elmNode.SetAttribute("ReportPath", reportInfo.ReportPath);
                    elmNode.SetAttribute("DatabaseServer", reportInfo.DatabaseServer);
                    elmNode.SetAttribute("DatabaseName", reportInfo.DBName);
                    elmNode.SetAttribute("DataSource", reportInfo.DBName);
                    elmNode.SetAttribute("UserName", reportInfo.UserName);
                    elmNode.SetAttribute("PassWord", string.Empty);
                    // Appending an element that is already in the document moves it to the end of
                    // ReportDetails rather than copying it.
                    node.AppendChild(elmNode);
                }
                else
                {
                    elmNode = xDoc.CreateElement("Report");
                    elmNode.SetAttribute("ReportName", reportInfo.ReportName);
                    elmNode.SetAttribute("ReportServerURL", reportInfo.ReportServerURL);
                    elmNode.SetAttribute("ReportPath", reportInfo.ReportPath);
                    elmNode.SetAttribute("DatabaseServer", reportInfo.DatabaseServer);
                    elmNode.SetAttribute("DatabaseName", reportInfo.DBName);
                    elmNode.SetAttribute("DataSource", reportInfo.DBName);
                    elmNode.SetAttribute("UserName", reportInfo.UserName);
                    elmNode.SetAttribute("PassWord", string.Empty);
                    node.AppendChild(elmNode);
                }
            }
            else
            {
                elmNode = xDoc.CreateElement("Report");
                elmNode.SetAttribute("ReportName", reportInfo.ReportName);
                elmNode.SetAttribute("ReportServerURL", reportInfo.ReportServerURL);
                elmNode.SetAttribute("ReportPath", reportInfo.ReportPath);
                elmNode.SetAttribute("DatabaseServer", reportInfo.DatabaseServer);
                elmNode.SetAttribute("DatabaseName", reportInfo.DBName);
                elmNode.SetAttribute("DataSource", reportInfo.DBName);
                elmNode.SetAttribute("UserName", reportInfo.UserName);
                elmNode.SetAttribute("PassWord", string.Empty);
                node.AppendChild(elmNode);
            }

            // The whole document is rewritten, so other reports' entries are kept as they were
            // loaded.
            xDoc.Save(path);
        }

        /// <summary>
        /// Lists the full catalog again on every call and takes the first report whose Name equals
        /// _reportName. Reports with the same name in different folders therefore resolve to
        /// whichever the server lists first. If nothing matches, an empty ReportInfo is returned.
        /// </summary>
        public ReportInfo GetReportDetails(string reportName)
        {
            ReportInfo reportInfo = new ReportInfo();
            rService.Credentials = System.Net.CredentialCache.DefaultCredentials;
            CatalogItem[] children = this.rService.ListChildren(ReportInfo.InitialReportPath, true);
            DataSource[] dataSources = null;

            foreach (CatalogItem item in children)
            {
                if (item.Type == ItemTypeEnum.Report)
                {
                    if (item.Name == _reportName)
                    {
                        reportInfo.ReportName = item.Name;
                        reportInfo.ReportPath = item.Path;

                        dataSources = rService.GetItemDataSources(item.Path);
                        // The viewer needs the server root, not the SOAP endpoint used by the
                        // proxy.
                        reportInfo.ReportServerURL = "http://" + rServerName + "/ReportServer";
                        foreach (DataSource ds in dataSources)
                        {
                            DataSourceDefinition def = (DataSourceDefinition)dataSources[0].Item;

                            string connectStr = def.ConnectString;
                            // The connection string is read by key, not by position, so the order
                            // of the segments does not matter. For example,
                            // "Data Source=db01;Initial Catalog=Plant;User ID=rpt;Password=x"
                            // gives server "db01", database "Plant", user "rpt" and password "x".
                            reportInfo.ReportPath = item.Path;
                            reportInfo.DataSourceName = item.Name;
                            // Keyword synonyms are recognised. The user and password are only
                            // taken when the connection string supplies them.
                            SqlConnectionStringBuilder csb = new SqlConnectionStringBuilder(connectStr);
                            reportInfo.DatabaseServer = csb.DataSource;
                            reportInfo.DBName = csb.InitialCatalog;
                            if (!String.IsNullOrEmpty(csb.UserID))
                            {
                                reportInfo.UserName = csb.UserID;
                                if (!String.IsNullOrEmpty(csb.Password))
                                {
                                    reportInfo.Password = csb.Password;
                                }
                            }
                        }
                        // Stops after the first report with a matching name.
                        break;
                    }
                }
            }
            return reportInfo;
        }

        private void BELLATORReportViewer_Load(object sender, EventArgs e)
        {
            // Runs before any report path is set, so the viewer starts empty.
            rvReportDisplay.RefreshReport();
        }

        private void trvReportList_AfterSelect(object sender, TreeViewEventArgs e)
        {
            string reportName = "";
            string reportServerURL = "";
            string reportPath = "";
            string dataSource = "";
            string databaseServer = "";
            string databaseName = "";
            string userName = "";
            string password = "";
            ReportInfo reportInfo = new ReportInfo(); 
            // Nodes are created only from report paths, so a node without children is always the
            // last token of some report, that is a report name.
            if (trvReportList.SelectedNode.Nodes.Count == 0)
            {
                _reportName = e.Node.Text;
            }
            else
            {
                _reportName = "";
            }

            // Selecting a folder clears _reportName and leaves the viewer showing the previous
            // report.
            if (_reportName != "")
            {
                reportInfo = GetReportDetails(_reportName);
                reportName = _reportName;
                reportServerURL = reportInfo.ReportServerURL;
                reportPath = reportInfo.ReportPath;
                databaseServer = reportInfo.DatabaseServer;
                databaseName = reportInfo.DBName;
                dataSource = reportInfo.DataSourceName;
                userName = reportInfo.UserName;
                password = reportInfo.Password;

                rvReportDisplay.ProcessingMode = ProcessingMode.Remote;
                ServerReport sr = rvReportDisplay.ServerReport;
                // Built from the host name read in InitializeReportTree, so an unset host gives an
                // invalid Uri here.
                rvReportDisplay.ServerReport.ReportServerUrl = new Uri(reportServerURL);
                rvReportDisplay.PromptAreaCollapsed = true;
                rvReportDisplay.ShowProgress = true;
                rvReportDisplay.ServerReport.ReportPath = reportPath;
                DataSourceCredentials dsc = new DataSourceCredentials();
                DataSourceCredentials [] dscs = null;
                dsc.UserId = userName;
                dsc.Password = password;
                try
                {
                    // Asks the server which data sources the report uses. Any failure in this
                    // block is swallowed, and the viewer is refreshed without credentials.
                    ReportDataSourceInfoCollection dataSourceCollection = rvReportDisplay.ServerReport.GetDataSources();
                    if (dataSourceCollection != null)
                    {
                        if (dataSourceCollection.Count > 0)
                        {
                            // One credential per data source, matched by Name. Every data source
                            // receives the same user and password from the first connection
                            // string.
                            dscs = new DataSourceCredentials[dataSourceCollection.Count];
                        }
                        for (int i = 0; i < dataSourceCollection.Count; i++)
                        {
                            ReportDataSourceInfo dataSource1 = dataSourceCollection[i];
                            dsc = new DataSourceCredentials();
                            dsc.UserId = userName;
                            dsc.Password = password;
                            dsc.Name = dataSource1.Name;
                            dscs[i] = dsc;
                        }
                    }

                    rvReportDisplay.ServerReport.SetDataSourceCredentials(dscs);
                }
                catch (Exception)
                {
                }

                // Renders the report with the path and credentials set above.
                rvReportDisplay.RefreshReport();
            }
        }
        /// <summary>
        /// This and the other empty commands satisfy the container interface and do nothing.
        /// </summary>
        public void LeftColMovement()
        {
        }

        public void ClearSort()
        {
        }

        public void RightLevel()
        {
        }

        public void UpLevel()
        {
        }

        /// <summary>
        /// The Supports answers are constants and do not depend on the viewer's state.
        /// </summary>
        public bool SupportsImportToExcel()
        {
            return true;
        }

        public bool SupportsLevel()
        {
            return false;
        }

        /// <summary>
        /// Always false, so this window reports no unsaved changes.
        /// </summary>
        public bool PerformDirtyChk
        {
            get { return false; }
        }

        public bool SupportsRefresh()
        {
            return true;
        }

        public void Undo()
        {
        }

        public bool SupportsCopy()
        {
            return false;
        }

        public void SelectionPaste()
        {
        }

        /// <summary>
        /// Set by the host and only stored and returned here.
        /// </summary>
        public TabPage ParentTabPage
        {
            get
            {
                return this._parentTabPage;
            }
            set
            {
                this._parentTabPage = value;
            }
        }

        public void PageSetup()
        {
        }

        public void OpenQuery()
        {
        }

        public void Copy()
        {
        }

        public bool SupportsInsertNewRows()
        {
            return false;
        }

        public bool SupportsPageSetup()
        {
            return false;
        }

        public void ShowPropertyList()
        {
        }

        public bool SupportsCompositeView()
        {
            return false;
        }

        public bool SupportsClearSort()
        {
            return true;
        }

        public void RightColMovement()
        {
        }

        public void LeftLevel()
        {
        }

        public bool SupportsClearFilter()
        {
            return true;
        }


        public bool SupportsDelete()
        {
            return false;
        }

        public void PrintPreview()
        {
        }

        public bool SupportsResultsFilter()
        {
            return false;
        }

        public bool SupportsPaste()
        {
            return false;
        }

        public void Print()
        {
        }

        public bool SupportsArrangeColumns()
        {
            return false;
        }

        public bool SupportsPrint()
        {
            return false;
        }

        public void OpenView()
        {
        }

        public void TransposeView()
        {
        }

        public void ArrangeColumns()
        {
        }

        public void Export()
        {
        }

        public bool SupportsMasterPropertiesCopy()
        {
            return false;
        }

        public void ShowComponentList()
        {
        }

        public void ClearFilter()
        {
        }

        public void OpenCompositeView()
        {
        }

        public void Delete()
        {
        }

        public bool SupportsUndo()
        {
            return true;
        }

        public bool SupportsExport()
        {
            return true;
        }

        public void CopyUOMTypes()
        {
        }

        public void ImportToExcel()
        {
        }

        public void Refresh()
        {
        }

        public bool SupportsSelectionPaste()
        {
            return true;
        }

        public void DownLevel()
        {
        }

        public void Paste()
        {
        }

        public bool SupportsSave()
        {
            return true;
        }

        public void InsertNewRows()
        {
        }

        public void CopyMasterProperties()
        {
        }

        public void Save()
        {
        }

        /// <summary>
        /// Set by the host and only stored and returned here, like ParentTabPage.
        /// </summary>
        public TabControl ParentTabControl
        {
            get
            {
                return this._parentTabControl;
            }
            set
            {
                this._parentTabControl = value;
            }
        }

        public bool SupportsCopyUOMTypes()
        {
            return false;
        }

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes designer components such as the image list, then the form itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The image order here, 0 folder closed, 1 report, 2 folder open and 3 selected report, is
        /// what AddImagesToTreeView's indexes rely on. ShowCredentialPrompts is off, so the viewer
        /// gets credentials only from SetDataSourceCredentials.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BELLATORReportViewer));
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.trvReportList = new System.Windows.Forms.TreeView();
            this.rvReportDisplay = new Microsoft.Reporting.WinForms.ReportViewer();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "Folderclosed.gif");
            this.imageList1.Images.SetKeyName(1, "reportIcon3.gif");
            this.imageList1.Images.SetKeyName(2, "Folderopen.gif");
            this.imageList1.Images.SetKeyName(3, "ReportIcon2.jpg");
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.trvReportList);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.rvReportDisplay);
            this.splitContainer1.Size = new System.Drawing.Size(1054, 776);
            this.splitContainer1.SplitterDistance = 247;
            this.splitContainer1.TabIndex = 1;
            // 
            // trvReportList
            // 
            this.trvReportList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.trvReportList.Location = new System.Drawing.Point(0, 0);
            this.trvReportList.Name = "trvReportList";
            this.trvReportList.Size = new System.Drawing.Size(247, 776);
            this.trvReportList.TabIndex = 0;
            this.trvReportList.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.trvReportList_AfterSelect);
            // 
            // rvReportDisplay
            // 
            this.rvReportDisplay.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rvReportDisplay.Location = new System.Drawing.Point(0, 0);
            this.rvReportDisplay.Name = "rvReportDisplay";
            this.rvReportDisplay.ProcessingMode = Microsoft.Reporting.WinForms.ProcessingMode.Remote;
            this.rvReportDisplay.ShowCredentialPrompts = false;
            this.rvReportDisplay.Size = new System.Drawing.Size(803, 776);
            this.rvReportDisplay.TabIndex = 0;
            // 
            // BELLATORReportViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1054, 776);
            this.Controls.Add(this.splitContainer1);
            this.Name = "BELLATORReportViewer";
            this.Tag = "ReportViewer";
            this.Text = "ReportViewer";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.BELLATORReportViewer_Load);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.SplitContainer splitContainer1;
        /// <summary>
        /// Filled by BuildTree and read by the AfterSelect handler.
        /// </summary>
        private System.Windows.Forms.TreeView trvReportList;
        /// <summary>
        /// Always used in remote mode against the report server.
        /// </summary>
        private Microsoft.Reporting.WinForms.ReportViewer rvReportDisplay;
    }
}
