/*
 * Dialog that creates a new web user. OK checks that a name and two matching passwords were
 * entered, then loads all web users and refuses a name that is already taken. Otherwise it adds a
 * new web user with a fresh GUID string as its ID and commits the collection's pending changes.
 */
using System;
using System.Windows.Forms;
using Valnoria.LightRidge.BusinessObjects;

namespace Valnoria.LightRidge.ApplicationManager
{
	/// <summary>
	/// Creates a web user with its password; a name already taken is refused.
	/// </summary>
	public class CreateWebUserDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblWebUser;
		private System.Windows.Forms.TextBox txtWebUser;
		private System.Windows.Forms.Label lblPassword;
		private System.Windows.Forms.TextBox txtPassword;
		private System.Windows.Forms.Label lblConfirmPassword;
		private System.Windows.Forms.TextBox txtConfirmPassword;
		private System.Windows.Forms.Label lblMessage;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private BELLATORApp _app;

		public CreateWebUserDialog()
		{
			InitializeComponent();
			_app = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;

		}

		private void InitializeComponent()
		{
			this.lblWebUser = new System.Windows.Forms.Label();
			this.txtWebUser = new System.Windows.Forms.TextBox();
			this.lblPassword = new System.Windows.Forms.Label();
			this.txtPassword = new System.Windows.Forms.TextBox();
			this.lblConfirmPassword = new System.Windows.Forms.Label();
			this.txtConfirmPassword = new System.Windows.Forms.TextBox();
			this.lblMessage = new System.Windows.Forms.Label();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblWebUser
			// 
			this.lblWebUser.Location = new System.Drawing.Point(16, 18);
			this.lblWebUser.Name = "lblWebUser";
			this.lblWebUser.Size = new System.Drawing.Size(110, 20);
			this.lblWebUser.Text = "Web User";
			// 
			// txtWebUser
			// 
			this.txtWebUser.Location = new System.Drawing.Point(132, 16);
			this.txtWebUser.Name = "txtWebUser";
			this.txtWebUser.Size = new System.Drawing.Size(210, 20);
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
			// CreateWebUserDialog
			// 
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(358, 188);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {this.lblWebUser, this.txtWebUser, this.lblPassword, this.txtPassword, this.lblConfirmPassword, this.txtConfirmPassword, this.lblMessage, this.btnOK, this.btnCancel});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CreateWebUserDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "New Web User";
			this.ResumeLayout(false);
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			string userName = txtWebUser.Text.Trim();
			if(userName == "" || txtPassword.Text == "")
			{
				lblMessage.Text = "Please enter User Name & Password.";
				return;
			}
			if(txtPassword.Text != txtConfirmPassword.Text)
			{
				lblMessage.Text = "The passwords do not match.";
				return;
			}
			BELLATORWebUsers webUsers = new BELLATORWebUsers();
			// The full list is read on every OK, so the name check also sees users added since the
			// dialog opened.
			_app.DBManagerObj.PopulateCollection(webUsers, false);
			foreach(BELLATORWebUser existing in webUsers)
			{
				// Exact, case-sensitive match on the trimmed name, so "Ann" and "ann" count as
				// different users.
				if(existing.WebUser == userName)
				{
					lblMessage.Text = "Web user '" + userName + "' already exists.";
					return;
				}
			}
			BELLATORWebUser webUser = new BELLATORWebUser();
			webUser.ID = Guid.NewGuid().ToString();
			webUser.WebUser = userName;
			webUser.WebPassword = txtPassword.Text;
			webUsers.Add(webUser);
			// Commits the collection's pending changes, which include the user just added.
			_app.DBManagerObj.CommitCollection(webUsers.GetChanges());
			this.DialogResult = DialogResult.OK;
		}
	}
}
