/*
 * Gives a role access entries for database tables picked in a multi-select list. The constructor
 * loads the roles, the tables and the existing entries through the application's DBManagerObj, and
 * binds the roles and tables to the controls. On Assign, each picked table that the role lacks
 * gets a new entry with only RoleID and DBEntitiesID set. Pending changes are then committed and
 * the entries are reloaded.
 */
using System;
using System.Windows.Forms;
using Valnoria.AccessControl.Model;
using Valnoria.LightRidge.BusinessObjects;

namespace Valnoria.LightRidge.ApplicationManager
{
	/// <summary>
	/// The "Assign DB Tables" pane: gives the chosen role the DB tables picked from those defined, one
	/// access control entry each. An entry starts with no permissions ("Not Assigned"); the role's
	/// properties edit them. A table the role already has is not added again.
	/// </summary>
	public class AssignDBTablesUC : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Label lblRole;
		private System.Windows.Forms.ComboBox cmbRoles;
		private System.Windows.Forms.Label lblTables;
		private System.Windows.Forms.ListBox lstBoxTables;
		private System.Windows.Forms.Button btnAssign;
		private BELLATORApp _bellatorApp;
		private BELLATORRoles _bellatorRoles;
		private DBEntities _dbEntities;
		private AccessControlDBEntities _accessControlDBEntities;

		public AssignDBTablesUC()
		{
			InitializeComponent();
			// The application object is read from the AppDomain data slot "AppObject", and the
			// loads below depend on it being there.
			_bellatorApp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
			_bellatorRoles = new BELLATORRoles();
			_dbEntities = new DBEntities();
			_accessControlDBEntities = new AccessControlDBEntities();
			_bellatorApp.DBManagerObj.PopulateCollection(_bellatorRoles, false);
			_bellatorApp.DBManagerObj.PopulateCollection(_dbEntities, false);
			// Existing entries are loaded so that btnAssign_Click can skip role and table pairs
			// that are already present.
			_bellatorApp.DBManagerObj.PopulateCollection(_accessControlDBEntities, false);
			cmbRoles.DataSource = _bellatorRoles;
			cmbRoles.DisplayMember = "RoleName";
			lstBoxTables.DataSource = _dbEntities;
			lstBoxTables.DisplayMember = "TableName";
		}

		private void InitializeComponent()
		{
			this.lblRole = new System.Windows.Forms.Label();
			this.cmbRoles = new System.Windows.Forms.ComboBox();
			this.lblTables = new System.Windows.Forms.Label();
			this.lstBoxTables = new System.Windows.Forms.ListBox();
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
			// lblTables
			// 
			this.lblTables.Location = new System.Drawing.Point(16, 50);
			this.lblTables.Name = "lblTables";
			this.lblTables.Size = new System.Drawing.Size(110, 20);
			this.lblTables.Text = "DB Tables";
			// 
			// lstBoxTables
			// 
			this.lstBoxTables.Location = new System.Drawing.Point(132, 48);
			this.lstBoxTables.Name = "lstBoxTables";
			this.lstBoxTables.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.lstBoxTables.Size = new System.Drawing.Size(210, 160);
			// 
			// btnAssign
			// 
			this.btnAssign.Location = new System.Drawing.Point(267, 216);
			this.btnAssign.Name = "btnAssign";
			this.btnAssign.Size = new System.Drawing.Size(75, 23);
			this.btnAssign.Text = "Assign";
			this.btnAssign.Click += new System.EventHandler(this.btnAssign_Click);
			// 
			// AssignDBTablesUC
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {this.lblRole, this.cmbRoles, this.lblTables, this.lstBoxTables, this.btnAssign});
			this.Name = "AssignDBTablesUC";
			this.Size = new System.Drawing.Size(358, 252);
			this.ResumeLayout(false);
		}

		private void btnAssign_Click(object sender, System.EventArgs e)
		{
			BELLATORRole role = cmbRoles.SelectedItem as BELLATORRole;
			if(role == null)
				return;
			foreach(DBEntity table in lstBoxTables.SelectedItems)
			{
				// Checked against the in-memory collection, which also holds entries added earlier
				// in this loop, so no pair is added twice.
				if(_accessControlDBEntities.GetAccessControlDBEntityForDBEntityIDAndRoleID(table.DBEntitiesID, role.ID) != null)
					continue;
				AccessControlDBEntity entity = new AccessControlDBEntity();
				entity.RoleID = role.ID;
				entity.DBEntitiesID = table.DBEntitiesID;
				_accessControlDBEntities.Add(entity);
			}
			// Nothing is committed when every picked table was already assigned.
			if(_accessControlDBEntities.GetChanges().Count > 0)
			{
				_bellatorApp.DBManagerObj.CommitCollection(_accessControlDBEntities.GetChanges());
				// Reloaded after the commit so that the next click's duplicate check sees the
				// stored state.
				_accessControlDBEntities.RefreshCollection();
			}
		}
	}
}
