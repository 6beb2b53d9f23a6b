/*
 * Lets the user pick a giving user, tick some of that user's hist tag permissions and pick a
 * receiving user, then leaves the choice in public fields for the caller to read after OK. The
 * constructor loads every login and every permission once, and both combo boxes list the same
 * login objects. Choosing a giving user refills the tag list from the permissions already loaded,
 * and the OK handler checks the choice before it fills the fields and closes the dialog.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using Valnoria.LightRidge.BusinessObjects;

namespace Valnoria.LightRidge.PEAdvisor
{
	/// <summary>
	/// Picks the hist tag permissions to hand from one user to another. On OK, frmUserID names
	/// the user who gives them, toUserID and toUserName the user who gets them, and ht holds the
	/// chosen permissions of the giving user under the keys 0 to Count-1, as
	/// HistTagUserPermissions.Transfer reads them.
	/// </summary>
	public class TransferPermissionDialog : Form
	{
		public string frmUserID = "";
		public string toUserID = "";
		public string toUserName = "";
		public Hashtable ht = new Hashtable();

		private BELLATORLogins _logins;
		private BELLATORHistTagUserPermissions _permissions;

		private Label labelFrom;
		private ComboBox comboFromUser;
		private Label labelTags;
		private CheckedListBox listTags;
		private Label labelTo;
		private ComboBox comboToUser;
		private Button btnOK;
		private Button btnCancel;

		public TransferPermissionDialog()
		{
			InitializeComponent();

			// Both collections are read only here; the tag list is later filtered in memory from
			// _permissions.
			BELLATORApp app = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
			_logins = new BELLATORLogins();
			app.DBManagerObj.PopulateCollection(_logins, false);
			_permissions = new BELLATORHistTagUserPermissions();
			app.DBManagerObj.PopulateCollection(_permissions, false);

			comboFromUser.DisplayMember = "UserName";
			comboToUser.DisplayMember = "UserName";
			foreach (BELLATORLogin login in _logins)
			{
				comboFromUser.Items.Add(login);
				comboToUser.Items.Add(login);
			}
		}

		private void InitializeComponent()
		{
			this.labelFrom = new Label();
			this.comboFromUser = new ComboBox();
			this.labelTags = new Label();
			this.listTags = new CheckedListBox();
			this.labelTo = new Label();
			this.comboToUser = new ComboBox();
			this.btnOK = new Button();
			this.btnCancel = new Button();
			this.SuspendLayout();
			// 
			// labelFrom
			// 
			this.labelFrom.Location = new Point(12, 15);
			this.labelFrom.Size = new Size(90, 20);
			this.labelFrom.Text = "From User";
			// 
			// comboFromUser
			// 
			this.comboFromUser.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboFromUser.Location = new Point(108, 12);
			this.comboFromUser.Size = new Size(220, 21);
			this.comboFromUser.SelectedIndexChanged += new EventHandler(this.comboFromUser_SelectedIndexChanged);
			// 
			// labelTags
			// 
			this.labelTags.Location = new Point(12, 44);
			this.labelTags.Size = new Size(90, 20);
			this.labelTags.Text = "Hist Tags";
			// 
			// listTags
			// 
			this.listTags.CheckOnClick = true;
			this.listTags.DisplayMember = "HistTag";
			this.listTags.Location = new Point(108, 42);
			this.listTags.Size = new Size(220, 154);
			// 
			// labelTo
			// 
			this.labelTo.Location = new Point(12, 209);
			this.labelTo.Size = new Size(90, 20);
			this.labelTo.Text = "To User";
			// 
			// comboToUser
			// 
			this.comboToUser.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboToUser.Location = new Point(108, 206);
			this.comboToUser.Size = new Size(220, 21);
			// 
			// btnOK
			// 
			this.btnOK.Location = new Point(172, 240);
			this.btnOK.Size = new Size(75, 23);
			this.btnOK.Text = "OK";
			this.btnOK.Click += new EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new Point(253, 240);
			this.btnCancel.Size = new Size(75, 23);
			this.btnCancel.Text = "Cancel";
			// 
			// TransferPermissionDialog
			// 
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(340, 275);
			this.Controls.Add(this.labelFrom);
			this.Controls.Add(this.comboFromUser);
			this.Controls.Add(this.labelTags);
			this.Controls.Add(this.listTags);
			this.Controls.Add(this.labelTo);
			this.Controls.Add(this.comboToUser);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Transfer Permissions";
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Lists the hist tags the chosen user holds a permission for, all of them ticked.
		/// </summary>
		private void comboFromUser_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The list is cleared first so that switching users never leaves tags of the earlier
			// user, and with no selection it stays empty.
			listTags.Items.Clear();
			BELLATORLogin from = comboFromUser.SelectedItem as BELLATORLogin;
			if (from == null)
				return;
			foreach (BELLATORHistTagUserPermission permission in _permissions)
			{
				if (permission.UserID == from.UserID)
					listTags.Items.Add(permission, true);
			}
		}

		/// <summary>
		/// Both users must be chosen and differ, and at least one tag must be ticked; otherwise
		/// the dialog says so and stays open.
		/// </summary>
		private void btnOK_Click(object sender, EventArgs e)
		{
			BELLATORLogin from = comboFromUser.SelectedItem as BELLATORLogin;
			BELLATORLogin to = comboToUser.SelectedItem as BELLATORLogin;
			// Each list holds every login, so the same login can be picked in both; equal UserIDs
			// are refused here.
			if (from == null || to == null || from.UserID == to.UserID)
			{
				MessageBox.Show(this, "Choose two different users.", "Valnoria", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}
			if (listTags.CheckedItems.Count == 0)
			{
				MessageBox.Show(this, "Choose the hist tags to transfer.", "Valnoria", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}
			frmUserID = from.UserID;
			toUserID = to.UserID;
			toUserName = to.UserName;
			// Clearing first means ht holds only this choice; with three ticked tags the keys are
			// 0, 1 and 2, in list order.
			ht.Clear();
			for (int i = 0; i < listTags.CheckedItems.Count; i++)
				ht.Add(i, listTags.CheckedItems[i]);
			// btnOK has no DialogResult of its own, so only this line closes the dialog, and a
			// failed check above keeps it open.
			DialogResult = DialogResult.OK;
		}
	}
}
