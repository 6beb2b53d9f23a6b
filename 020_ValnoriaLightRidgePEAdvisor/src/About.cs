/*
 * Shows a fixed-size dialog with the product name, the client version and release date, and the
 * logged-in user, all read from the application object stored in the current AppDomain under
 * "AppObject". The OK button is both the accept and the cancel button, so Enter and Esc each close
 * it with DialogResult.OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Valnoria.LightRidge.PEAdvisor
{
	/// <summary>
	/// The Help/About dialog of the main window: the product name, the client version and
	/// release date that config\version.xml gives the application, and the logged-in user.
	/// </summary>
	public class About : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblProduct;
		private System.Windows.Forms.Label lblVersion;
		private System.Windows.Forms.Label lblReleaseDate;
		private System.Windows.Forms.Label lblUser;
		private System.Windows.Forms.Button btnOK;

		public About()
		{
			InitializeComponent();
			InternationalizationUtils.GetControlText(this, null);

			BELLATORApp bellatorApp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
			if (bellatorApp != null && bellatorApp.VersionInfo != null)
			{
				lblVersion.Text = "Version: " + bellatorApp.VersionInfo.ClientVersion;
				lblReleaseDate.Text = "Released: " + bellatorApp.VersionInfo.ReleaseDateTime;
			}
			// The user label is filled only when a database manager exists; otherwise it keeps no
			// text, since the designer gives it none.
			if (bellatorApp != null && bellatorApp.DBManagerObj != null)
				lblUser.Text = "User: " + bellatorApp.LoggedUser;
		}

		private void InitializeComponent()
		{
			this.lblProduct = new System.Windows.Forms.Label();
			this.lblVersion = new System.Windows.Forms.Label();
			this.lblReleaseDate = new System.Windows.Forms.Label();
			this.lblUser = new System.Windows.Forms.Label();
			this.btnOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblProduct
			// 
			this.lblProduct.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
			this.lblProduct.Location = new System.Drawing.Point(16, 16);
			this.lblProduct.Name = "lblProduct";
			this.lblProduct.Size = new System.Drawing.Size(300, 24);
			this.lblProduct.Text = "PE-Advisor";
			// 
			// lblVersion
			// 
			this.lblVersion.Location = new System.Drawing.Point(16, 48);
			this.lblVersion.Name = "lblVersion";
			this.lblVersion.Size = new System.Drawing.Size(300, 18);
			// 
			// lblReleaseDate
			// 
			this.lblReleaseDate.Location = new System.Drawing.Point(16, 70);
			this.lblReleaseDate.Name = "lblReleaseDate";
			this.lblReleaseDate.Size = new System.Drawing.Size(300, 18);
			// 
			// lblUser
			// 
			this.lblUser.Location = new System.Drawing.Point(16, 92);
			this.lblUser.Name = "lblUser";
			this.lblUser.Size = new System.Drawing.Size(300, 18);
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(241, 122);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.Tag = "SID_OK";
			this.btnOK.Text = "OK";
			// 
			// About
			// 
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnOK;
			this.ClientSize = new System.Drawing.Size(332, 157);
			this.Controls.Add(this.lblProduct);
			this.Controls.Add(this.lblVersion);
			this.Controls.Add(this.lblReleaseDate);
			this.Controls.Add(this.lblUser);
			this.Controls.Add(this.btnOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "About";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "About PE-Advisor";
			this.ResumeLayout(false);
		}
	}
}
