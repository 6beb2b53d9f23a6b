/*
 * Lets the user pick report definition files, list them in a grid and, on Deploy, record each one
 * in ReportServerConfig.xml and upload it to the report server named in the constructor. The
 * constructor loads the XML into xDoc and builds the dtReports columns. SelectReports then fills
 * dtReports and binds it to dgReports. DeployReports runs three steps in a fixed order:
 * WriteToReportConfig adds or updates Report elements, GetReportsToDeploy turns the matching ones
 * into "DBName=…;DataSource=…;ReportPath=…" strings, and Deploy parses each string and uploads the
 * file. The steps pass data through instance fields such as ReportPath, DBName and
 * ConnectionStrings rather than through parameters.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Xml;
using System.Reflection;
using System.Web.Services.Protocols;
using System.IO;
using System.Data;
using Microsoft.SqlServer.ReportingService2005;
namespace Valnoria.LightRidge.ApplicationManager
{
	/// <summary>
	/// Summary description for AddReportDialog.
	/// </summary>
	public class AddReportDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Button btnClear;
		private System.Windows.Forms.Button btnDeploy;
		private System.Windows.Forms.Button btnFileDialog;
		private System.Windows.Forms.DataGrid dgReports;

		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Filled only by GetReportsToDeploy and read by Deploy. Entries are only ever added, so
		/// each call to GetReportsToDeploy appends to what is already there.
		/// </summary>
		private ArrayList ConnectionStrings = new ArrayList(); 
		/// <summary>
		/// Loaded once in the constructor from path. WriteToReportConfig saves it back to the same
		/// file, and GetReportsToDeploy reads this in-memory copy.
		/// </summary>
		private XmlDocument xDoc = new XmlDocument();
		private string path = "";
		
		private string installFolder = ""; 
		private System.Reflection.Assembly Asm = System.Reflection.Assembly.GetExecutingAssembly();
		/// <summary>
		/// xDoc.Load must come before InitDataSource, which reads appSettings from it. If the file
		/// is missing or malformed, Load throws and the dialog is never built.
		/// </summary>
		public AddReportDialog(string ServerName)
		{
			path = Application.StartupPath + @"\config\ReportServerConfig.xml";
			xDoc.Load(path);
			_serverName = ServerName;
			InitDataSource();
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.panel2 = new System.Windows.Forms.Panel();
			this.btnClear = new System.Windows.Forms.Button();
			this.btnFileDialog = new System.Windows.Forms.Button();
			this.btnDeploy = new System.Windows.Forms.Button();
			this.dgReports = new System.Windows.Forms.DataGrid();
			this.panel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgReports)).BeginInit();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.SystemColors.Desktop;
			this.label1.Dock = System.Windows.Forms.DockStyle.Top;
			this.label1.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.label1.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.label1.Location = new System.Drawing.Point(0, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(826, 22);
			this.label1.TabIndex = 59;
			this.label1.Text = "Selected Report Details";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// panel2
			// 
			this.panel2.BackColor = System.Drawing.SystemColors.Control;
			this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel2.Controls.Add(this.btnClear);
			this.panel2.Controls.Add(this.btnFileDialog);
			this.panel2.Controls.Add(this.btnDeploy);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel2.Font = new System.Drawing.Font("Arial Black", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.panel2.Location = new System.Drawing.Point(0, 164);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(826, 40);
			this.panel2.TabIndex = 64;
			// 
			// btnClear
			// 
			this.btnClear.BackColor = System.Drawing.SystemColors.Control;
			this.btnClear.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnClear.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnClear.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnClear.Location = new System.Drawing.Point(686, 5);
			this.btnClear.Name = "btnClear";
			this.btnClear.Size = new System.Drawing.Size(75, 23);
			this.btnClear.TabIndex = 35;
			this.btnClear.Text = "Cancel";
			this.btnClear.UseVisualStyleBackColor = false;
			// 
			// btnFileDialog
			// 
			this.btnFileDialog.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnFileDialog.Location = new System.Drawing.Point(461, 5);
			this.btnFileDialog.Name = "btnFileDialog";
			this.btnFileDialog.Size = new System.Drawing.Size(101, 23);
			this.btnFileDialog.TabIndex = 68;
			this.btnFileDialog.Text = "Select Reports";
			this.btnFileDialog.UseVisualStyleBackColor = true;
			this.btnFileDialog.Click += new System.EventHandler(this.btnFileDialog_Click_1);
			// 
			// btnDeploy
			// 
			this.btnDeploy.BackColor = System.Drawing.SystemColors.Control;
			this.btnDeploy.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnDeploy.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnDeploy.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnDeploy.Location = new System.Drawing.Point(587, 5);
			this.btnDeploy.Name = "btnDeploy";
			this.btnDeploy.Size = new System.Drawing.Size(75, 23);
			this.btnDeploy.TabIndex = 34;
			this.btnDeploy.Text = "Deploy";
			this.btnDeploy.UseVisualStyleBackColor = false;
			this.btnDeploy.Click += new System.EventHandler(this.btnDeploy_Click);
			// 
			// dgReports
			// 
			this.dgReports.AllowNavigation = false;
			this.dgReports.AlternatingBackColor = System.Drawing.SystemColors.Control;
			this.dgReports.BackColor = System.Drawing.Color.White;
			this.dgReports.BackgroundColor = System.Drawing.SystemColors.ControlDark;
			this.dgReports.CaptionBackColor = System.Drawing.Color.Maroon;
			this.dgReports.CaptionFont = new System.Drawing.Font("Tahoma", 8F);
			this.dgReports.CaptionForeColor = System.Drawing.Color.White;
			this.dgReports.CaptionVisible = false;
			this.dgReports.DataMember = "";
			this.dgReports.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dgReports.Font = new System.Drawing.Font("Tahoma", 8F);
			this.dgReports.ForeColor = System.Drawing.Color.Black;
			this.dgReports.HeaderBackColor = System.Drawing.Color.LightSteelBlue;
			this.dgReports.HeaderFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.dgReports.HeaderForeColor = System.Drawing.Color.Black;
			this.dgReports.LinkColor = System.Drawing.Color.Maroon;
			this.dgReports.Location = new System.Drawing.Point(0, 22);
			this.dgReports.Name = "dgReports";
			this.dgReports.ParentRowsForeColor = System.Drawing.Color.Black;
			this.dgReports.ReadOnly = true;
			this.dgReports.SelectionBackColor = System.Drawing.Color.LightSteelBlue;
			this.dgReports.SelectionForeColor = System.Drawing.Color.Black;
			this.dgReports.Size = new System.Drawing.Size(826, 142);
			this.dgReports.TabIndex = 65;
			// 
			// AddReportDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(826, 204);
			this.Controls.Add(this.dgReports);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "AddReportDialog";
			this.Text = "AddReportDialog";
			this.panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dgReports)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		#region "Deployment"
		/// <summary>
		/// Deploy closes the dialog even if no report was selected; reports are read from
		/// dtReports, which exists before the grid is bound.
		/// </summary>
		private void btnDeploy_Click(object sender, System.EventArgs e)
		{
			DeployReports();
			MessageBox.Show("The selected reports have been deployed to reporting server");
			this.Close();
		}
		#endregion
		#region   "Browse"
		/// <summary>
		/// Each click appends the newly chosen files to the rows already in dtReports; nothing here
		/// removes earlier rows.
		/// </summary>
		private void btnFileDialog_Click_1(object sender, System.EventArgs e)
		{
			this.SelectReports();
		}
		#endregion 
		#region "WriteToReportConfig"

		public void WriteToReportConfig()
		{
			int columnCount = dtReports.Columns.Count;
			for(int i = 0; i< dtReports.Rows.Count;i++)
			{
				// Column 0 is the "Select" column, 1 "ReportName" and 2 "ReportPath". Reordering the
				// column styles in SelectReports changes what these reads return.
				string RptName=Convert.ToString(dgReports[i,1]);
				// Holds the local file path only until SetReportInfo overwrites it during Deploy.
				ReportPath=Convert.ToString(dgReports[i,2]);

				ReportServerURL = "http://"+_serverName+"/ReportServer";
				DatabaseServer=_serverName;
				DataSourceName=_serverName;
				DBName=_serverName;
				UserName = "";
				Password = "";
				
				// With an empty _folder this becomes "//Sales.rdl".
				string rptPath =  "/" + _folder + "/" + RptName;
				
				XmlNode ReportsNode = xDoc.SelectSingleNode("//ReportDetails");
				// Creating the section requires a ReportConfiguration element; without one,
				// ConfigurationNode is null and AppendChild throws.
				if(ReportsNode == null)
				{
					XmlNode ConfigurationNode = xDoc.SelectSingleNode("//ReportConfiguration");
					XmlElement newElement = xDoc.CreateElement("ReportDetails");
					ConfigurationNode.AppendChild(newElement);
					xDoc.Save(path);
					ReportsNode = newElement;
				}
				// The expression starts with "//", so it searches the whole document, not just
				// ReportsNode. The name is inserted inside single quotes, so a name containing an
				// apostrophe makes the XPath invalid and the call throws.
				XmlElement ReportDetailsNode =(XmlElement)ReportsNode.SelectSingleNode(string.Format("//Report[@ReportName='{0}']",RptName));
				if (ReportDetailsNode == null)
				{
					ReportDetailsNode= xDoc.CreateElement("Report");
					ReportDetailsNode.SetAttribute("ReportName",RptName);
					ReportDetailsNode.SetAttribute("ReportServerURL",ReportServerURL);
					ReportDetailsNode.SetAttribute("ReportPath",rptPath);
					ReportDetailsNode.SetAttribute("DatabaseServer",DatabaseServer);
					ReportDetailsNode.SetAttribute("DatabaseName",DBName);
					ReportDetailsNode.SetAttribute("DataSource",DataSourceName);
					ReportDetailsNode.SetAttribute("UserName",UserName);
					ReportDetailsNode.SetAttribute("PassWord",Password);
					ReportsNode.AppendChild(ReportDetailsNode);
				}
				else
				{
					// AppendChild on a node already in the tree removes it first, so an updated
					// entry moves to the end of ReportDetails.
					ReportDetailsNode.SetAttribute("ReportName",RptName);
					ReportDetailsNode.SetAttribute("ReportServerURL",ReportServerURL);
					ReportDetailsNode.SetAttribute("ReportPath",rptPath);
					ReportDetailsNode.SetAttribute("DatabaseServer",DatabaseServer);
					ReportDetailsNode.SetAttribute("DatabaseName",DBName);
					ReportDetailsNode.SetAttribute("DataSource",DataSourceName);
					ReportDetailsNode.SetAttribute("UserName",UserName);
					ReportDetailsNode.SetAttribute("PassWord",Password);
					ReportsNode.AppendChild(ReportDetailsNode);
				}
			}
            xDoc.Save(path);
		}		
		#endregion
		#region "Deploy"

		/// <summary>
		/// WriteToReportConfig must run first so that every grid row has a Report element for
		/// GetReportsToDeploy to match.
		/// </summary>
		private void DeployReports()
		{
			WriteToReportConfig();

			this.GetReportsToDeploy("ReportDetails");
			Deploy();
		}
		/// <summary>
		/// Each entry is parsed back into fields, and the file at ReportPath is read into memory and
		/// put on the report server under the Folder setting, named by its file name.
		/// </summary>
		private void Deploy()
		{
			byte[] reportDefinition = null;
			// Empty strings are skipped. For each remaining entry, SetReportInfo must run before
			// the file is opened because it sets ReportPath. Example: ReportPath "C:\r\Sales.rdl"
			// with folder "Reports" uploads "Sales.rdl" under "/Reports", using the current
			// Windows user's credentials.
			foreach(Object entry in ConnectionStrings)
			{
				_connectString=entry.ToString();
				if(_connectString.Length > 0)
				{
					SetReportInfo();
					FileStream stream = File.OpenRead(ReportPath);
					reportDefinition = new Byte[stream.Length];
					stream.Read(reportDefinition,0,(int) stream.Length);
					stream.Close();
					string rptName = Path.GetFileName(ReportPath);
					ReportingService2005 rs = new ReportingService2005();
					rs.Url = "http://" + _serverName + "/ReportServer/ReportService2005.asmx";
					rs.Credentials = System.Net.CredentialCache.DefaultCredentials;
					rs.CreateReport(rptName, "/" + _folder, true, reportDefinition);
				}
			}
		}
		#region "Get Selected reports. I mean already deployed reports, to save datasources"
		/// <summary>
		/// For each Report element, scans the grid for the first row with the same name. Elements
		/// without a matching row add nothing. Example: DatabaseName "srv1", DataSource "srv1" and
		/// path "C:\r\Sales.rdl" give "DBName=srv1;DataSource=srv1;ReportPath=C:\r\Sales.rdl".
		/// </summary>
		private void GetReportsToDeploy(string sectionName)
		{
				try
				{
					XmlNodeList XmlNodeList = this.xDoc.SelectNodes("//ReportDetails/Report");
					foreach (XmlNode XmlNode in XmlNodeList)
					{
						XmlElement element =(XmlElement) XmlNode;
						int intRowCount = dtReports.Rows.Count;
						for(int i = 0; i < intRowCount; i++)
						{
							string repName = Convert.ToString(dgReports[i,1]);
							if(repName == element.GetAttribute("ReportName"))
							{
								string rptPath = Convert.ToString(dgReports[i,2]);
								string conString = ("DBName="+element.GetAttribute("DatabaseName")+";DataSource="+element.GetAttribute("DataSource")+ ";ReportPath=" + rptPath);
								ConnectionStrings.Add(conString);
								break;
							}
						}
					}
				}
				catch (Exception e)
				{
					throw e;
				}
		}
		#endregion
		#endregion
		#region "SetReportInfo"

		/// <summary>
		/// Splits on ';' and keeps the text between the first and second '=' of each part. Fields
		/// are assigned only when there are exactly three parts, in the order DBName, DataSource,
		/// ReportPath. A part with no '=' makes keyValue[1] throw IndexOutOfRangeException. A path
		/// containing ';' yields more than three parts, so ReportPath keeps its previous value.
		/// </summary>
		private void SetReportInfo()
		{
			string[] keyValue;
			string[] connstr = _connectString.Split(";".ToCharArray());
			string[] propertyValue=new string[connstr.Length];
			for (int i=0;i<connstr.Length;i++)
			{
				keyValue=connstr[i].Split("=".ToCharArray());
				propertyValue[i]=keyValue[1];
			}
			if(propertyValue.Length == 3)
			{
				DBName = propertyValue[0];
				DataSourceName = propertyValue[1];
				ReportPath = propertyValue[2];
			}
		}
		#endregion
		private string _extension = "";
		private string _serverName = "";
		private string _datasourceLocation = "";
		private string _parent = "";
		/// <summary>
		/// Only _folder is read elsewhere in this class; it becomes the parent folder on the server
		/// and the middle segment of each stored ReportPath.
		/// </summary>
		private string _folder = "";
		/// <summary>
		/// The "Select" column is Boolean; the other two take the DataColumn default type, string.
		/// If appSettings is absent, the four settings stay "". If appSettings is present but any
		/// of the four keys is missing, GetAttribute is called on null and throws.
		/// </summary>
		private void InitDataSource()
		{
			dataCol = new DataColumn(); 
			dataCol.ColumnName = "Select"; 
			dataCol.DataType = Type.GetType("System.Boolean"); 
			dtReports.Columns.Add(dataCol); 
			
			dataCol = new DataColumn();
			dataCol.ColumnName = "ReportName"; 
			dtReports.Columns.Add(dataCol); 

			dataCol = new DataColumn(); 
			dataCol.ColumnName = "ReportPath"; 
			dtReports.Columns.Add(dataCol); 
			
			XmlNode node = xDoc.SelectSingleNode("//appSettings");
			if(node != null)
			{
				// These expressions also start with "//", so they match add elements anywhere in
				// the document, not only under node.
				XmlElement extensionElement =(XmlElement) node.SelectSingleNode(string.Format("//add[@key='{0}']","Extension"));
				XmlElement dataSourceLocationElement =(XmlElement) node.SelectSingleNode(string.Format("//add[@key='{0}']","DataSourceLocation"));
				XmlElement parentElement =(XmlElement) node.SelectSingleNode(string.Format("//add[@key='{0}']","Parent"));
				XmlElement folderElement =(XmlElement) node.SelectSingleNode(string.Format("//add[@key='{0}']","Folder"));
				_extension = extensionElement.GetAttribute("value");
				_datasourceLocation = dataSourceLocationElement.GetAttribute("value");
				_parent = parentElement.GetAttribute("value");
				_folder = folderElement.GetAttribute("value");
			}
		}

		private string ReportServerURL = "";
		private string ReportPath = "";
		private string DatabaseServer = "";
		private string DataSourceName = "";
		private string DBName = "";
		private string UserName = "";
		private string Password = "";
		private string reportFilePath = "";
		private string ReportingServerName="";


		/// <summary>
		/// Holds the entry Deploy is currently processing; SetReportInfo parses it.
		/// </summary>
		private string _connectString=string.Empty;
	
		private System.Data.DataColumn dataCol = new DataColumn();
		/// <summary>
		/// Its row count drives the loops in WriteToReportConfig and GetReportsToDeploy, while the
		/// values themselves are read from the grid cells.
		/// </summary>
		private System.Data.DataTable dtReports = new DataTable();
		private System.Data.DataRow dataRow = null;
		#region "SelectReports"
		private System.IO.FileInfo FileInfo = null;
		/// <summary>
		/// Each chosen file becomes a row whose ReportName is the text after the last '\' or '/',
		/// for example "C:\r\Sales.rdl" gives "Sales.rdl". The Select column is left unset.
		/// Cancelling adds no rows, but the column styles are still rebuilt and the table rebound.
		/// </summary>
		private void SelectReports()
		{
			OpenFileDialog fileDialog = new OpenFileDialog();
			fileDialog.InitialDirectory = "c:" + @"\" ;
			fileDialog.Filter = "rdl files (*.rdl)|*.rdl|All files (*.*)|*.*";
			fileDialog.FilterIndex= 1 ;
			fileDialog.RestoreDirectory = true;
			fileDialog.Multiselect = true;
			
			ArrayList arrPath = new ArrayList();
			

			if (fileDialog.ShowDialog() == DialogResult.OK)  
			{
				string[] selectedList = fileDialog.FileNames;
				for(int i = 0; i < selectedList.Length; i++)
				{
					string filename = selectedList[i];
					this.dataRow = this.dtReports.NewRow();
					string[] splitName = filename.Split('\\', '/');
					this.dataRow["ReportPath"] = filename;
					this.dataRow["ReportName"] = splitName[splitName.Length -1];
					this.dtReports.Rows.Add(this.dataRow);
				}
			}

			DataGridTableStyle cmStyle = new DataGridTableStyle();
			dgReports.TableStyles.Clear();
			cmStyle.MappingName = "BELLATORReports";
			// SetGridTableStyle adds the style to the grid, once.
			clsGridUtilities.SetGridTableStyle(this.dgReports, "BELLATORReports", cmStyle);
			dgReports.TableStyles[cmStyle.MappingName].GridColumnStyles.Clear();

			DataGridColumnStyle dgColReports = new DataGridBoolColumn();
			dgColReports.MappingName = "Select";
			dgColReports.HeaderText = "Select";
			((DataGridBoolColumn)dgColReports).AllowNull=false;
			dgColReports.Width = 150;
			cmStyle.GridColumnStyles.Add(dgColReports);
			
			dgColReports= 	new DataGridTextBoxColumn();
			dgColReports.MappingName = "ReportName";
			dgColReports.HeaderText = "Report Name";
			dgColReports.Width = 400;
			cmStyle.GridColumnStyles.Add(dgColReports);

			dgColReports= 	new DataGridTextBoxColumn();
			dgColReports.MappingName = "ReportPath";
			dgColReports.HeaderText = "Report Path";
			dgColReports.Width = 600;
			cmStyle.GridColumnStyles.Add(dgColReports);
			
			dgReports.DataSource = dtReports;

		}
		#endregion	
		#region "Clean up"

		private bool CheckExist(string type, string path, string folderName)
		{
			return false;
		}
		#endregion
	}
}
