/*
 * Loads all role types and all roles once at construction and binds them to two drop-down lists,
 * so the user picks a type and a parent by name. On OK, the trimmed name, both selections and the
 * loaded roles list decide whether a role is created. A new role stores the chosen type's ID and
 * the parent's ID, and is committed through the same _roles collection. A refusal leaves the
 * dialog open with a message; success sets DialogResult to OK.
 */
using System;
using System.Windows.Forms;
using Valnoria.LightRidge.BusinessObjects;

namespace Valnoria.LightRidge.ApplicationManager
{
	/// <summary>
	/// Creates a role of a role type under a parent role; a name already taken is refused.
	/// </summary>
	public class RolesDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblRoleName;
		private System.Windows.Forms.TextBox txtRoleName;
		private System.Windows.Forms.Label lblRoleDescription;
		private System.Windows.Forms.TextBox txtRoleDescription;
		private System.Windows.Forms.Label lblRoleType;
		private System.Windows.Forms.ComboBox cmbRoleType;
		private System.Windows.Forms.Label lblParentRole;
		private System.Windows.Forms.ComboBox cmbParentRole;
		private System.Windows.Forms.Label lblMessage;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private BELLATORApp _app;
		private BELLATORRoleTypes _roleTypes;
		private BELLATORRoles _roles;

		public RolesDialog()
		{
			InitializeComponent();
			_app = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
			_roleTypes = new BELLATORRoleTypes();
			_app.DBManagerObj.PopulateCollection(_roleTypes, false);
			// The list is bound after PopulateCollection so it shows the loaded items.
			// DropDownList style lets the user choose only from those items.
			cmbRoleType.DataSource = _roleTypes;
			cmbRoleType.DisplayMember = "RoleType";
			_roles = new BELLATORRoles();
			_app.DBManagerObj.PopulateCollection(_roles, false);
			cmbParentRole.DataSource = _roles;
			cmbParentRole.DisplayMember = "RoleName";
		}

		private void InitializeComponent()
		{
			this.lblRoleName = new System.Windows.Forms.Label();
			this.txtRoleName = new System.Windows.Forms.TextBox();
			this.lblRoleDescription = new System.Windows.Forms.Label();
			this.txtRoleDescription = new System.Windows.Forms.TextBox();
			this.lblRoleType = new System.Windows.Forms.Label();
			this.cmbRoleType = new System.Windows.Forms.ComboBox();
			this.lblParentRole = new System.Windows.Forms.Label();
			this.cmbParentRole = new System.Windows.Forms.ComboBox();
			this.lblMessage = new System.Windows.Forms.Label();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblRoleName
			// 
			this.lblRoleName.Location = new System.Drawing.Point(16, 18);
			this.lblRoleName.Name = "lblRoleName";
			this.lblRoleName.Size = new System.Drawing.Size(110, 20);
			this.lblRoleName.Text = "Role Name";
			// 
			// txtRoleName
			// 
			this.txtRoleName.Location = new System.Drawing.Point(132, 16);
			this.txtRoleName.Name = "txtRoleName";
			this.txtRoleName.Size = new System.Drawing.Size(210, 20);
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
			// lblRoleType
			// 
			this.lblRoleType.Location = new System.Drawing.Point(16, 82);
			this.lblRoleType.Name = "lblRoleType";
			this.lblRoleType.Size = new System.Drawing.Size(110, 20);
			this.lblRoleType.Text = "Role Type";
			// 
			// cmbRoleType
			// 
			this.cmbRoleType.Location = new System.Drawing.Point(132, 80);
			this.cmbRoleType.Name = "cmbRoleType";
			this.cmbRoleType.Size = new System.Drawing.Size(210, 20);
			this.cmbRoleType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			// 
			// lblParentRole
			// 
			this.lblParentRole.Location = new System.Drawing.Point(16, 114);
			this.lblParentRole.Name = "lblParentRole";
			this.lblParentRole.Size = new System.Drawing.Size(110, 20);
			this.lblParentRole.Text = "Parent Role";
			// 
			// cmbParentRole
			// 
			this.cmbParentRole.Location = new System.Drawing.Point(132, 112);
			this.cmbParentRole.Name = "cmbParentRole";
			this.cmbParentRole.Size = new System.Drawing.Size(210, 20);
			this.cmbParentRole.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			// 
			// lblMessage
			// 
			this.lblMessage.ForeColor = System.Drawing.Color.Red;
			this.lblMessage.Location = new System.Drawing.Point(16, 144);
			this.lblMessage.Name = "lblMessage";
			this.lblMessage.Size = new System.Drawing.Size(326, 32);
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(186, 184);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(267, 184);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.Text = "Cancel";
			// 
			// RolesDialog
			// 
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(358, 220);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {this.lblRoleName, this.txtRoleName, this.lblRoleDescription, this.txtRoleDescription, this.lblRoleType, this.cmbRoleType, this.lblParentRole, this.cmbParentRole, this.lblMessage, this.btnOK, this.btnCancel});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "RolesDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "New Role";
			this.ResumeLayout(false);
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			string roleName = txtRoleName.Text.Trim();
			BELLATORRoleType roleType = cmbRoleType.SelectedItem as BELLATORRoleType;
			BELLATORRole parentRole = cmbParentRole.SelectedItem as BELLATORRole;
			// If no role exists yet, the parent list is empty, parentRole is null, and every
			// attempt is refused here.
			if(roleName == "" || roleType == null || parentRole == null)
			{
				lblMessage.Text = "Please enter the Role Name, Role Type and Parent Role.";
				return;
			}
			// The duplicate check uses the roles loaded when the dialog opened, not a fresh query.
			foreach(BELLATORRole existing in _roles)
			{
				if(existing.RoleName == roleName)
				{
					lblMessage.Text = "Role '" + roleName + "' already exists.";
					return;
				}
			}
			BELLATORRole role = new BELLATORRole();
			role.ID = Guid.NewGuid().ToString();
			role.RoleName = roleName;
			role.RoleDescription = txtRoleDescription.Text;
			role.RoleTypeID = roleType.ID;
			role.ParentRoleID = parentRole.ID;
			_roles.Add(role);
			_app.DBManagerObj.CommitCollection(_roles.GetChanges());
			this.DialogResult = DialogResult.OK;
		}
	}
}
