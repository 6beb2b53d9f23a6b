/*
 * Checks the trimmed role-type name and loads all role types to refuse an exact duplicate. It then
 * commits one new type with a GUID key and the description as typed. A failed check sets
 * lblMessage and returns with the dialog still open. Only a committed add sets DialogResult to OK
 * and closes the dialog.
 */
using System;
using System.Windows.Forms;
using Valnoria.LightRidge.BusinessObjects;

namespace Valnoria.LightRidge.ApplicationManager
{
	/// <summary>
	/// Creates a role type; a name already taken is refused.
	/// </summary>
	public class NewRoleTypeDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblRoleType;
		private System.Windows.Forms.TextBox txtRoleType;
		private System.Windows.Forms.Label lblRoleDescription;
		private System.Windows.Forms.TextBox txtRoleDescription;
		private System.Windows.Forms.Label lblMessage;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private BELLATORApp _app;

		public NewRoleTypeDialog()
		{
			InitializeComponent();
			_app = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;

		}

		private void InitializeComponent()
		{
			this.lblRoleType = new System.Windows.Forms.Label();
			this.txtRoleType = new System.Windows.Forms.TextBox();
			this.lblRoleDescription = new System.Windows.Forms.Label();
			this.txtRoleDescription = new System.Windows.Forms.TextBox();
			this.lblMessage = new System.Windows.Forms.Label();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblRoleType
			// 
			this.lblRoleType.Location = new System.Drawing.Point(16, 18);
			this.lblRoleType.Name = "lblRoleType";
			this.lblRoleType.Size = new System.Drawing.Size(110, 20);
			this.lblRoleType.Text = "Role Type";
			// 
			// txtRoleType
			// 
			this.txtRoleType.Location = new System.Drawing.Point(132, 16);
			this.txtRoleType.Name = "txtRoleType";
			this.txtRoleType.Size = new System.Drawing.Size(210, 20);
			// 
			// lblRoleDescription
			// 
			this.lblRoleDescription.Location = new System.Drawing.Point(16, 50);
			this.lblRoleDescription.Name = "lblRoleDescription";
			this.lblRoleDescription.Size = new System.Drawing.Size(110, 20);
			this.lblRoleDescription.Text = "Description";
			// 
			// txtRoleDescription
			// 
			this.txtRoleDescription.Location = new System.Drawing.Point(132, 48);
			this.txtRoleDescription.Name = "txtRoleDescription";
			this.txtRoleDescription.Size = new System.Drawing.Size(210, 20);
			// 
			// lblMessage
			// 
			this.lblMessage.ForeColor = System.Drawing.Color.Red;
			this.lblMessage.Location = new System.Drawing.Point(16, 80);
			this.lblMessage.Name = "lblMessage";
			this.lblMessage.Size = new System.Drawing.Size(326, 32);
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(186, 120);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(267, 120);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.Text = "Cancel";
			// 
			// NewRoleTypeDialog
			// 
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(358, 156);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {this.lblRoleType, this.txtRoleType, this.lblRoleDescription, this.txtRoleDescription, this.lblMessage, this.btnOK, this.btnCancel});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "NewRoleTypeDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "New Role Type";
			this.ResumeLayout(false);
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			string roleTypeName = txtRoleType.Text.Trim();
			// The name is trimmed first, so input made only of spaces counts as empty.
			if(roleTypeName == "")
			{
				lblMessage.Text = "Please enter the Role Type.";
				return;
			}
			BELLATORRoleTypes roleTypes = new BELLATORRoleTypes();
			_app.DBManagerObj.PopulateCollection(roleTypes, false);
			foreach(BELLATORRoleType existing in roleTypes)
			{
				if(existing.RoleType == roleTypeName)
				{
					lblMessage.Text = "Role Type '" + roleTypeName + "' already exists.";
					return;
				}
			}
			BELLATORRoleType roleType = new BELLATORRoleType();
			roleType.ID = Guid.NewGuid().ToString();
			roleType.RoleType = roleTypeName;
			// The description is not trimmed and may be empty; only the name is required.
			roleType.RoleDescription = txtRoleDescription.Text;
			roleTypes.Add(roleType);
			_app.DBManagerObj.CommitCollection(roleTypes.GetChanges());
			this.DialogResult = DialogResult.OK;
		}
	}
}
