/*
 * Shows one login record read-only: user name, last login, login time and whether it is logged in,
 * with Close as the only button.
 */
using System;
using System.Windows.Forms;
using Valnoria.LightRidge.BusinessObjects;

namespace Valnoria.LightRidge.ApplicationManager
{
	/// <summary>
	/// Shows a user's login record: name, last login and whether a session is open.
	/// </summary>
	public class UserPropertiesDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblUserName;
		private System.Windows.Forms.TextBox txtUserName;
		private System.Windows.Forms.Label lblLastLogin;
		private System.Windows.Forms.TextBox txtLastLogin;
		private System.Windows.Forms.Label lblLoginDateTime;
		private System.Windows.Forms.TextBox txtLoginDateTime;
		private System.Windows.Forms.Label lblLoggedIn;
		private System.Windows.Forms.TextBox txtLoggedIn;
		private System.Windows.Forms.Label lblMessage;

		private System.Windows.Forms.Button btnCancel;
		private BELLATORApp _app;

		public UserPropertiesDialog(BELLATORLogin login)
		{
			InitializeComponent();
			_app = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
			// login must not be null, since every field is read from it at once.
			txtUserName.Text = login.UserName;
			// The date values use DateTime.ToString, so their format follows the current culture.
			txtLastLogin.Text = login.LastLogin.ToString();
			txtLoginDateTime.Text = login.LoginDateTime.ToString();
			// The IsLoggedIn flag is shown as "Yes" or "No" rather than True or False.
			txtLoggedIn.Text = login.IsLoggedIn ? "Yes" : "No";
		}

		private void InitializeComponent()
		{
			this.lblUserName = new System.Windows.Forms.Label();
			this.txtUserName = new System.Windows.Forms.TextBox();
			this.lblLastLogin = new System.Windows.Forms.Label();
			this.txtLastLogin = new System.Windows.Forms.TextBox();
			this.lblLoginDateTime = new System.Windows.Forms.Label();
			this.txtLoginDateTime = new System.Windows.Forms.TextBox();
			this.lblLoggedIn = new System.Windows.Forms.Label();
			this.txtLoggedIn = new System.Windows.Forms.TextBox();
			this.lblMessage = new System.Windows.Forms.Label();

			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblUserName
			// 
			this.lblUserName.Location = new System.Drawing.Point(16, 18);
			this.lblUserName.Name = "lblUserName";
			this.lblUserName.Size = new System.Drawing.Size(110, 20);
			this.lblUserName.Text = "User Name";
			// 
			// txtUserName
			// 
			this.txtUserName.Location = new System.Drawing.Point(132, 16);
			this.txtUserName.Name = "txtUserName";
			this.txtUserName.Size = new System.Drawing.Size(210, 20);
			this.txtUserName.ReadOnly = true;
			// 
			// lblLastLogin
			// 
			this.lblLastLogin.Location = new System.Drawing.Point(16, 50);
			this.lblLastLogin.Name = "lblLastLogin";
			this.lblLastLogin.Size = new System.Drawing.Size(110, 20);
			this.lblLastLogin.Text = "Last Login";
			// 
			// txtLastLogin
			// 
			this.txtLastLogin.Location = new System.Drawing.Point(132, 48);
			this.txtLastLogin.Name = "txtLastLogin";
			this.txtLastLogin.Size = new System.Drawing.Size(210, 20);
			this.txtLastLogin.ReadOnly = true;
			// 
			// lblLoginDateTime
			// 
			this.lblLoginDateTime.Location = new System.Drawing.Point(16, 82);
			this.lblLoginDateTime.Name = "lblLoginDateTime";
			this.lblLoginDateTime.Size = new System.Drawing.Size(110, 20);
			this.lblLoginDateTime.Text = "Login Time";
			// 
			// txtLoginDateTime
			// 
			this.txtLoginDateTime.Location = new System.Drawing.Point(132, 80);
			this.txtLoginDateTime.Name = "txtLoginDateTime";
			this.txtLoginDateTime.Size = new System.Drawing.Size(210, 20);
			this.txtLoginDateTime.ReadOnly = true;
			// 
			// lblLoggedIn
			// 
			this.lblLoggedIn.Location = new System.Drawing.Point(16, 114);
			this.lblLoggedIn.Name = "lblLoggedIn";
			this.lblLoggedIn.Size = new System.Drawing.Size(110, 20);
			this.lblLoggedIn.Text = "Logged In";
			// 
			// txtLoggedIn
			// 
			this.txtLoggedIn.Location = new System.Drawing.Point(132, 112);
			this.txtLoggedIn.Name = "txtLoggedIn";
			this.txtLoggedIn.Size = new System.Drawing.Size(210, 20);
			this.txtLoggedIn.ReadOnly = true;
			// 
			// lblMessage
			// 
			this.lblMessage.ForeColor = System.Drawing.Color.Red;
			this.lblMessage.Location = new System.Drawing.Point(16, 144);
			this.lblMessage.Name = "lblMessage";
			this.lblMessage.Size = new System.Drawing.Size(326, 32);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(267, 184);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.Text = "Close";
			// 
			// UserPropertiesDialog
			// 

			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(358, 220);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {this.lblUserName, this.txtUserName, this.lblLastLogin, this.txtLastLogin, this.lblLoginDateTime, this.txtLoginDateTime, this.lblLoggedIn, this.txtLoggedIn, this.lblMessage, this.btnCancel});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "UserPropertiesDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "User Properties";
			this.ResumeLayout(false);
		}
	}
}
