/*
 * Gives a role access entries for screens picked in a multi-select list. The constructor loads the
 * roles, the screens and the existing entries through the application's DBManagerObj, and binds
 * the roles and screens to the controls. On Assign, each picked screen that the role lacks gets a
 * new entry with only RoleID and UIEntitiesID set. Pending changes are then committed and the
 * entries are reloaded.
 */
using System;
using System.Windows.Forms;
using Valnoria.AccessControl.Model;
using Valnoria.LightRidge.BusinessObjects;

namespace Valnoria.LightRidge.ApplicationManager
{
	/// <summary>
	/// The "Assign Screens" pane: gives the chosen role the screens picked from those defined, one
	/// access control entry each. An entry starts with no permissions ("Not Assigned"); the role's
	/// properties edit them. A screen the role already has is not added again.
	/// </summary>
	public class AssignScreensUC : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Label lblRole;
		private System.Windows.Forms.ComboBox cmbRoles;
		private System.Windows.Forms.Label lblScreens;
		private System.Windows.Forms.ListBox lstBoxScreens;
		private System.Windows.Forms.Button btnAssign;
		private BELLATORApp _bellatorApp;
		private BELLATORRoles _bellatorRoles;
		private UIEntities _uiEntities;
		private AccessControlUIEntities _accessControlUIEntities;

		public AssignScreensUC()
		{
			InitializeComponent();
			// The application object is read from the AppDomain data slot "AppObject", and the
			// loads below depend on it being there.
			_bellatorApp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
			_bellatorRoles = new BELLATORRoles();
			_uiEntities = new UIEntities();
			_accessControlUIEntities = new AccessControlUIEntities();
			_bellatorApp.DBManagerObj.PopulateCollection(_bellatorRoles, false);
			_bellatorApp.DBManagerObj.PopulateCollection(_uiEntities, false);
			// Existing entries are loaded so that btnAssign_Click can skip role and screen pairs
			// that are already present.
			_bellatorApp.DBManagerObj.PopulateCollection(_accessControlUIEntities, false);
			cmbRoles.DataSource = _bellatorRoles;
			cmbRoles.DisplayMember = "RoleName";
			lstBoxScreens.DataSource = _uiEntities;
			lstBoxScreens.DisplayMember = "ItemName";
		}

		private void InitializeComponent()
		{
			this.lblRole = new System.Windows.Forms.Label();
			this.cmbRoles = new System.Windows.Forms.ComboBox();
			this.lblScreens = new System.Windows.Forms.Label();
			this.lstBoxScreens = new System.Windows.Forms.ListBox();
			this.btnAssign = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblRole
			// 
			this.lblRole.Location = new System.Drawing.Point(16, 18);
			this.lblRole.Name = "lblRole";
			this.lblRole.Size = new System.Drawing.Size(110, 20);
			this.lblRole.Text = "Role";
			// 
			// cmbRoles
			// 
			this.cmbRoles.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbRoles.Location = new System.Drawing.Point(132, 16);
			this.cmbRoles.Name = "cmbRoles";
			this.cmbRoles.Size = new System.Drawing.Size(210, 20);
			// 
			// lblScreens
			// 
			this.lblScreens.Location = new System.Drawing.Point(16, 50);
			this.lblScreens.Name = "lblScreens";
			this.lblScreens.Size = new System.Drawing.Size(110, 20);
			this.lblScreens.Text = "Screens";
			// 
			// lstBoxScreens
			// 
			this.lstBoxScreens.Location = new System.Drawing.Point(132, 48);
			this.lstBoxScreens.Name = "lstBoxScreens";
			this.lstBoxScreens.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.lstBoxScreens.Size = new System.Drawing.Size(210, 160);
			// 
			// btnAssign
			// 
			this.btnAssign.Location = new System.Drawing.Point(267, 216);
			this.btnAssign.Name = "btnAssign";
			this.btnAssign.Size = new System.Drawing.Size(75, 23);
			this.btnAssign.Text = "Assign";
			this.btnAssign.Click += new System.EventHandler(this.btnAssign_Click);
			// 
			// AssignScreensUC
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {this.lblRole, this.cmbRoles, this.lblScreens, this.lstBoxScreens, this.btnAssign});
			this.Name = "AssignScreensUC";
			this.Size = new System.Drawing.Size(358, 252);
			this.ResumeLayout(false);
		}

		private void btnAssign_Click(object sender, System.EventArgs e)
		{
			BELLATORRole role = cmbRoles.SelectedItem as BELLATORRole;
			if(role == null)
				return;
			foreach(UIEntity screen in lstBoxScreens.SelectedItems)
			{
				// Checked against the in-memory collection, which also holds entries added earlier
				// in this loop, so no pair is added twice.
				if(_accessControlUIEntities.GetAccessControlUIEntityForUIEntityIDAndRoleID(screen.UIEntitiesID, role.ID) != null)
					continue;
				AccessControlUIEntity entity = new AccessControlUIEntity();
				entity.RoleID = role.ID;
				entity.UIEntitiesID = screen.UIEntitiesID;
				_accessControlUIEntities.Add(entity);
			}
			// Nothing is committed when every picked screen was already assigned.
			if(_accessControlUIEntities.GetChanges().Count > 0)
			{
				_bellatorApp.DBManagerObj.CommitCollection(_accessControlUIEntities.GetChanges());
				// Reloaded after the commit so that the next click's duplicate check sees the
				// stored state.
				_accessControlUIEntities.RefreshCollection();
			}
		}
	}
}
