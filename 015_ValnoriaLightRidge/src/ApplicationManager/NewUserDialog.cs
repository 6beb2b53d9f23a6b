/*
 * Checks that a user name and a password were entered and that both password boxes match, then
 * loads all logins to refuse a name already stored. A new login gets a GUID id and the trimmed
 * name. Its password is passed through clsCryptography.EncryptedPassword, and LastLogin is set to
 * the current time. A refusal writes to lblMessage and leaves the dialog open; a commit sets
 * DialogResult to OK and closes it.
 */
using System;
using System.Windows.Forms;
using Valnoria.LightRidge.BusinessObjects;

namespace Valnoria.LightRidge.ApplicationManager
{
	/// <summary>
	/// Creates a user: name and password, the password stored encrypted as the login
	/// check reads it (clsCryptography). A name already taken is refused.
	/// </summary>
	public class NewUserDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblUserName;
		private System.Windows.Forms.TextBox txtUserName;
		private System.Windows.Forms.Label lblPassword;
		private System.Windows.Forms.TextBox txtPassword;
		private System.Windows.Forms.Label lblConfirmPassword;
		private System.Windows.Forms.TextBox txtConfirmPassword;
		private System.Windows.Forms.Label lblMessage;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private BELLATORApp _app;

		public NewUserDialog()
		{
			InitializeComponent();
			_app = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;

		}

		private void InitializeComponent()
		{
			this.lblUserName = new System.Windows.Forms.Label();
			this.txtUserName = new System.Windows.Forms.TextBox();
			this.lblPassword = new System.Windows.Forms.Label();
			this.txtPassword = new System.Windows.Forms.TextBox();
			this.lblConfirmPassword = new System.Windows.Forms.Label();
			this.txtConfirmPassword = new System.Windows.Forms.TextBox();
			this.lblMessage = new System.Windows.Forms.Label();
			this.btnOK = new System.Windows.Forms.Button();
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
			// 
			// lblPassword
			// 
			this.lblPassword.Location = new System.Drawing.Point(16, 50);
			this.lblPassword.Name = "lblPassword";
			this.lblPassword.Size = new System.Drawing.Size(110, 20);
			this.lblPassword.Text = "Password";
			// 
			// txtPassword
			// 
			this.txtPassword.Location = new System.Drawing.Point(132, 48);
			this.txtPassword.Name = "txtPassword";
			this.txtPassword.Size = new System.Drawing.Size(210, 20);
			this.txtPassword.PasswordChar = '*';
			// 
			// lblConfirmPassword
			// 
			this.lblConfirmPassword.Location = new System.Drawing.Point(16, 82);
			this.lblConfirmPassword.Name = "lblConfirmPassword";
			this.lblConfirmPassword.Size = new System.Drawing.Size(110, 20);
			this.lblConfirmPassword.Text = "Confirm Password";
			// 
			// txtConfirmPassword
			// 
			this.txtConfirmPassword.Location = new System.Drawing.Point(132, 80);
			this.txtConfirmPassword.Name = "txtConfirmPassword";
			this.txtConfirmPassword.Size = new System.Drawing.Size(210, 20);
			this.txtConfirmPassword.PasswordChar = '*';
			// 
			// lblMessage
			// 
			this.lblMessage.ForeColor = System.Drawing.Color.Red;
			this.lblMessage.Location = new System.Drawing.Point(16, 112);
			this.lblMessage.Name = "lblMessage";
			this.lblMessage.Size = new System.Drawing.Size(326, 32);
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(186, 152);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(267, 152);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.Text = "Cancel";
			// 
			// NewUserDialog
			// 
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(358, 188);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {this.lblUserName, this.txtUserName, this.lblPassword, this.txtPassword, this.lblConfirmPassword, this.txtConfirmPassword, this.lblMessage, this.btnOK, this.btnCancel});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "NewUserDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "New User";
			this.ResumeLayout(false);
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			string userName = txtUserName.Text.Trim();
			// Only the name is trimmed. A password made of spaces is not empty here and is kept as
			// typed.
			if(userName == "" || txtPassword.Text == "")
			{
				lblMessage.Text = "Please enter User Name & Password.";
				return;
			}
			// This is an ordinal comparison, so "abc" and "abc " count as different.
			if(txtPassword.Text != txtConfirmPassword.Text)
			{
				lblMessage.Text = "The passwords do not match.";
				return;
			}
			BELLATORLogins logins = new BELLATORLogins();
			_app.DBManagerObj.PopulateCollection(logins, false);
			foreach(BELLATORLogin existing in logins)
			{
				if(existing.UserName == userName)
				{
					lblMessage.Text = "User '" + userName + "' already exists.";
					return;
				}
			}
			BELLATORLogin login = new BELLATORLogin();
			login.UserID = Guid.NewGuid().ToString();
			login.UserName = userName;
			// The plain text is never assigned to the login object; only the encrypted form is
			// stored.
			login.PassWord = clsCryptography.EncryptedPassword(txtPassword.Text);
			// LastLogin is a datetime column, which cannot hold DateTime's default (year 1): a new
			// login starts from the time it is made.
			login.LastLogin = DateTime.Now;
			logins.Add(login);
			_app.DBManagerObj.CommitCollection(logins.GetChanges());
			this.DialogResult = DialogResult.OK;
		}
	}
}
