/*
 * Collects a user name and password, prefilled from the options passed in, and hands the actual
 * login to the BELLATORApp object kept in the app domain. OK does not close the form itself: it
 * checks the fields, copies both check boxes onto that object and calls Initialize while the wait
 * cursor shows. ErrorMessage paints text red and ShowProgress paints it in the normal colour.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Valnoria.LightRidge.Options;

namespace Valnoria.LightRidge.PEAdvisor
{
	/// <summary>
	/// Login dialog that BELLATORApp shows at start. OK asks BELLATORApp.Initialize to log in
	/// with the typed name and password; Initialize reports a failure through ErrorMessage,
	/// shows each start-up step through ShowProgress and closes the dialog with OK on success.
	/// Cancel ends start-up.
	/// </summary>
	public class Login : System.Windows.Forms.Form
	{
		public const string EMPTY_LOGIN_MESSAGE = "Please enter User Name & Password.";

		private System.Windows.Forms.Label lblUserName;
		private System.Windows.Forms.Label lblPassword;
		private System.Windows.Forms.Label lblDatabase;
		private System.Windows.Forms.TextBox txtUserName;
		private System.Windows.Forms.TextBox txtPassword;
		private System.Windows.Forms.CheckBox chkRememberPwd;
		private System.Windows.Forms.CheckBox chkResetNamedRanges;
		private System.Windows.Forms.Label lblMessage;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;

		private BELLATOROptions _bellatorOptions;

		public Login(BELLATOROptions bellatorOptions)
		{
			InitializeComponent();
			_bellatorOptions = bellatorOptions;
			// With null options the name stays blank, the remember box stays unchecked and no
			// database is shown.
			if(_bellatorOptions != null)
			{
				if(_bellatorOptions.LastLoggedInUser != null)
					txtUserName.Text = _bellatorOptions.LastLoggedInUser;
				chkRememberPwd.Checked = _bellatorOptions.RememberPwd;
				// Guards the list index: with two connections and SelectedDBIndex 1 the label
				// shows the second entry's name, while with index 2 it stays empty.
				if(_bellatorOptions.DataBaseConnectionInfosObj.Count > _bellatorOptions.SelectedDBIndex)
					lblDatabase.Text = "Database: " + _bellatorOptions.DataBaseConnectionInfosObj[_bellatorOptions.SelectedDBIndex].DatabaseName;
			}
		}

		private void InitializeComponent()
		{
			this.lblUserName = new System.Windows.Forms.Label();
			this.lblPassword = new System.Windows.Forms.Label();
			this.lblDatabase = new System.Windows.Forms.Label();
			this.txtUserName = new System.Windows.Forms.TextBox();
			this.txtPassword = new System.Windows.Forms.TextBox();
			this.chkRememberPwd = new System.Windows.Forms.CheckBox();
			this.chkResetNamedRanges = new System.Windows.Forms.CheckBox();
			this.lblMessage = new System.Windows.Forms.Label();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblDatabase
			// 
			this.lblDatabase.Location = new System.Drawing.Point(16, 12);
			this.lblDatabase.Name = "lblDatabase";
			this.lblDatabase.Size = new System.Drawing.Size(288, 20);
			// 
			// lblUserName
			// 
			this.lblUserName.Location = new System.Drawing.Point(16, 44);
			this.lblUserName.Name = "lblUserName";
			this.lblUserName.Size = new System.Drawing.Size(80, 20);
			this.lblUserName.Text = "User Name";
			// 
			// txtUserName
			// 
			this.txtUserName.Location = new System.Drawing.Point(104, 42);
			this.txtUserName.Name = "txtUserName";
			this.txtUserName.Size = new System.Drawing.Size(200, 20);
			this.txtUserName.TabIndex = 0;
			// 
			// lblPassword
			// 
			this.lblPassword.Location = new System.Drawing.Point(16, 76);
			this.lblPassword.Name = "lblPassword";
			this.lblPassword.Size = new System.Drawing.Size(80, 20);
			this.lblPassword.Text = "Password";
			// 
			// txtPassword
			// 
			this.txtPassword.Location = new System.Drawing.Point(104, 74);
			this.txtPassword.Name = "txtPassword";
			this.txtPassword.PasswordChar = '*';
			this.txtPassword.Size = new System.Drawing.Size(200, 20);
			this.txtPassword.TabIndex = 1;
			// 
			// chkRememberPwd
			// 
			this.chkRememberPwd.Location = new System.Drawing.Point(104, 100);
			this.chkRememberPwd.Name = "chkRememberPwd";
			this.chkRememberPwd.Size = new System.Drawing.Size(200, 20);
			this.chkRememberPwd.TabIndex = 2;
			this.chkRememberPwd.Text = "Remember password";
			// 
			// chkResetNamedRanges
			// 
			this.chkResetNamedRanges.Location = new System.Drawing.Point(104, 122);
			this.chkResetNamedRanges.Name = "chkResetNamedRanges";
			this.chkResetNamedRanges.Size = new System.Drawing.Size(200, 20);
			this.chkResetNamedRanges.TabIndex = 3;
			this.chkResetNamedRanges.Text = "Reset named ranges";
			// 
			// lblMessage
			// 
			this.lblMessage.Location = new System.Drawing.Point(16, 148);
			this.lblMessage.Name = "lblMessage";
			this.lblMessage.Size = new System.Drawing.Size(288, 32);
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(148, 188);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 4;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(229, 188);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 5;
			this.btnCancel.Text = "Cancel";
			// 
			// Login
			// 
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(320, 224);
			this.Controls.Add(this.lblDatabase);
			this.Controls.Add(this.lblUserName);
			this.Controls.Add(this.txtUserName);
			this.Controls.Add(this.lblPassword);
			this.Controls.Add(this.txtPassword);
			this.Controls.Add(this.chkRememberPwd);
			this.Controls.Add(this.chkResetNamedRanges);
			this.Controls.Add(this.lblMessage);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Login";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "PE-Advisor Login";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		public string UserName
		{
			get
			{
				return txtUserName.Text;
			}
		}

		public string PassW
		{
			get
			{
				return txtPassword.Text;
			}
		}

		/// <summary>
		/// The message shown under the fields; set when a login attempt fails.
		/// </summary>
		public string ErrorMessage
		{
			get
			{
				return lblMessage.Text;
			}
			set
			{
				lblMessage.ForeColor = Color.Red;
				lblMessage.Text = value;
				// Refresh repaints at once rather than waiting for the message loop, which is busy
				// while Initialize runs on this thread.
				lblMessage.Refresh();
			}
		}

		/// <summary>
		/// Shows a start-up step in the message area while Initialize works.
		/// </summary>
		public void ShowProgress(string message)
		{
			// Resets the red colour that an earlier ErrorMessage may have left on the label.
			lblMessage.ForeColor = SystemColors.ControlText;
			lblMessage.Text = message;
			lblMessage.Refresh();
		}

		/// <summary>
		/// Turns every input on or off together, Cancel included, so while false the user can
		/// neither resubmit nor back out.
		/// </summary>
		public void SetControlEnabledState(bool state)
		{
			txtUserName.Enabled = state;
			txtPassword.Enabled = state;
			chkRememberPwd.Enabled = state;
			chkResetNamedRanges.Enabled = state;
			btnOK.Enabled = state;
			btnCancel.Enabled = state;
		}

		/// <summary>
		/// An empty name or password is refused here; any other pair goes to
		/// BELLATORApp.Initialize, which checks it against the database. The two check boxes
		/// become the application's RememberPwd and ResetNamedRangesFile, which Initialize reads.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// Only the name is trimmed: a name of spaces is refused, but a password of spaces is
			// sent as typed.
			if(UserName.Trim() == "" || PassW == "")
			{
				ErrorMessage = EMPTY_LOGIN_MESSAGE;
				return;
			}
			// Relies on the app domain entry "AppObject" holding the BELLATORApp instance; the two
			// flags are set before Initialize so that it reads this attempt's choices.
			BELLATORApp app = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
			app.RememberPwd = chkRememberPwd.Checked;
			app.ResetNamedRangesFile = chkResetNamedRanges.Checked;
			this.Cursor = Cursors.WaitCursor;
			try
			{
				app.Initialize();
			}
			finally
			{
				// Restores the cursor even if Initialize throws. The dialog stays open unless
				// Initialize closes it, because OK has no DialogResult.
				this.Cursor = Cursors.Default;
			}
		}
	}
}
