/*
 * Loads one report-server settings object at construction, shows its server name for editing and
 * writes the trimmed text back on Save. The constructor reads the app object from the AppDomain's
 * "AppObject" entry, so that entry must be set before this control is created.
 */
using System;
using System.Windows.Forms;
using Valnoria.LightRidge.BusinessObjects;

namespace Valnoria.LightRidge.ApplicationManager
{
	/// <summary>
	/// The Datasource Configuration pane (tree key 180): the report server's name (host and port),
	/// saved as the BELLATORDefaultRSInfo row that PEAdvisor's report window reads, and Add Reports,
	/// which opens AddReportDialog to deploy reports to that server.
	/// </summary>
	public class DatasourceConfigurationUC : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Label lblServerName;
		private System.Windows.Forms.TextBox txtServerName;
		private System.Windows.Forms.Button btnSave;
		private System.Windows.Forms.Button btnAddReports;
		private BELLATORApp _app;
		private BELLATORDefaultRSInfo _rsInfo = new BELLATORDefaultRSInfo();

		public DatasourceConfigurationUC()
		{
			InitializeComponent();
			_app = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
			// The text box is filled only after PopulateObject returns, so it shows the stored
			// name.
			_app.DBManagerObj.PopulateObject(_rsInfo, typeof(BELLATORDefaultRSInfo), "");
			txtServerName.Text = _rsInfo.ReportServerName;
		}

		private void InitializeComponent()
		{
			this.lblServerName = new System.Windows.Forms.Label();
			this.txtServerName = new System.Windows.Forms.TextBox();
			this.btnSave = new System.Windows.Forms.Button();
			this.btnAddReports = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblServerName
			// 
			this.lblServerName.Location = new System.Drawing.Point(16, 18);
			this.lblServerName.Name = "lblServerName";
			this.lblServerName.Size = new System.Drawing.Size(110, 20);
			this.lblServerName.Text = "Report Server";
			// 
			// txtServerName
			// 
			this.txtServerName.Location = new System.Drawing.Point(132, 16);
			this.txtServerName.Name = "txtServerName";
			this.txtServerName.Size = new System.Drawing.Size(210, 20);
			// 
			// btnSave
			// 
			this.btnSave.Location = new System.Drawing.Point(132, 48);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(75, 23);
			this.btnSave.Text = "Save";
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// btnAddReports
			// 
			this.btnAddReports.Location = new System.Drawing.Point(213, 48);
			this.btnAddReports.Name = "btnAddReports";
			this.btnAddReports.Size = new System.Drawing.Size(129, 23);
			this.btnAddReports.Text = "Add Reports";
			this.btnAddReports.Click += new System.EventHandler(this.btnAddReports_Click);
			// 
			// DatasourceConfigurationUC
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {this.lblServerName, this.txtServerName, this.btnSave, this.btnAddReports});
			this.Name = "DatasourceConfigurationUC";
			this.Size = new System.Drawing.Size(358, 88);
			this.ResumeLayout(false);
		}

		private void btnSave_Click(object sender, System.EventArgs e)
		{
			_rsInfo.ReportServerName = txtServerName.Text.Trim();
			_app.DBManagerObj.CommitObject(_rsInfo);
			// These two steps run only once CommitObject returns; if it throws, the object keeps
			// its edited, uncommitted state.
			_rsInfo.ResetObjectState();
			_rsInfo.IsPersistent = true;
		}

		private void btnAddReports_Click(object sender, System.EventArgs e)
		{
			// Reads the text box, not _rsInfo, so the dialog gets an edited name even if it has
			// not been saved.
			AddReportDialog dialog = new AddReportDialog(txtServerName.Text.Trim());
			dialog.ShowDialog();
		}
	}
}
