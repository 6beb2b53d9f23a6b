/*
 * Lets an operator pick a login and assign, change or remove its role mapping, and on assignment
 * rebuilds that user's per-user data rows. The constructor loads logins, roles and mappings
 * through the app object's DBManager and binds them to the combo box and list box, and the
 * selection handlers keep the login and role fields and the mapping panel in step. Assigning runs
 * OnAssignClick on a background thread while the splash dialog is shown modally. The worker
 * reports progress through Invoke and closes the dialog in its finally block. Deleting a mapping
 * and reassigning both clear the user's rows from nine tables with DeletePropertyValues.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using System.Threading;

using Valnoria.LightRidge.BusinessObjects;
using Valnoria.Database;
using Valnoria.BusinessObjects;


namespace Valnoria.LightRidge.ApplicationManager
{
	/// <summary>
	/// Implements ILRRUIContainer with a Refresh that reloads data, while all Supports methods
	/// return false.
	/// </summary>
	public class UserRoleMappingsUC : System.Windows.Forms.UserControl, ILRRUIContainer
	{
		#region Class Variables
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox cmbUsers;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label lblUserSelected;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.Button btnEdit;
		private System.Windows.Forms.Label lblRoleSelected;
		private System.Windows.Forms.ListBox lstBoxRoles;
		private System.Windows.Forms.Label lblRoleDesc;
		private System.Windows.Forms.Button btnAssign;
		private System.Windows.Forms.Label lblMapExixt;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.Button btnDelete;
		/// <summary>
		/// Taken from the hosting MainWindow in the Load handler, so it is null until the control
		/// has loaded; every splash helper checks for that.
		/// </summary>
		private SplashForm frmSplash;
		private System.Windows.Forms.Panel pnlRoleMappingBox;
		private System.Windows.Forms.Button btnReset;
		/// <summary>
		/// Loaded in full by InitDataSource; assign, edit and delete change it, commit only
		/// GetChanges(), then call RefreshCollection.
		/// </summary>
		BELLATORUserRoleMappings						_bellatorUserRoleMapping = null;
		BELLATORRoles								_bellatorRoles = null;
		BELLATORLogins								_bellatorUsers = null;
		/// <summary>
		/// role and login hold the current list and combo selections, set by the selection
		/// handlers, and OnAssignClick reads them on the worker thread.
		/// </summary>
		BELLATORRole									role;
		BELLATORLogin								login;
		private BELLATORApp						_bellatorApp;
		private bool addNew = true;
		private Valnoria.Database.DBManager dbManager;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private bool _wait = true;
		#endregion
		#region Contructors
		public UserRoleMappingsUC()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Placeholders so role and login are not null before any selection event fires.
			role = new BELLATORRole();
			login = new BELLATORLogin();
				
			// _bellatorApp must be set before InitDataSource, which reads its DBManagerObj; if the
			// AppDomain holds no BELLATORApp under "AppObject", the as-cast gives null and
			// InitDataSource throws NullReferenceException.
			_bellatorApp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;

			InitDataSource();
			SetData();
			// dbManager is set only after loading, so InitDataSource and SetData go through
			// _bellatorApp.DBManagerObj directly, while the Create and Delete helpers use
			// dbManager.
			dbManager = _bellatorApp.DBManagerObj;
		}
		#endregion
		#region Protected Methods
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#endregion
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(UserRoleMappingsUC));
			this.label4 = new System.Windows.Forms.Label();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.lstBoxRoles = new System.Windows.Forms.ListBox();
			this.pnlRoleMappingBox = new System.Windows.Forms.Panel();
			this.btnDelete = new System.Windows.Forms.Button();
			this.btnReset = new System.Windows.Forms.Button();
			this.lblMapExixt = new System.Windows.Forms.Label();
			this.btnEdit = new System.Windows.Forms.Button();
			this.btnAssign = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.lblRoleSelected = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.lblUserSelected = new System.Windows.Forms.Label();
			this.lblRoleDesc = new System.Windows.Forms.Label();
			this.cmbUsers = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.panel3 = new System.Windows.Forms.Panel();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.pnlRoleMappingBox.SuspendLayout();
			this.panel3.SuspendLayout();
			this.SuspendLayout();
			// 
			// label4
			// 
			this.label4.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.label4.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label4.Location = new System.Drawing.Point(80, 16);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(400, 24);
			this.label4.TabIndex = 6;
			this.label4.Text = "User Role Mapping Maintenance";
			// 
			// pictureBox1
			// 
			this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Top;
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(0, 0);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(888, 48);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBox1.TabIndex = 5;
			this.pictureBox1.TabStop = false;
			// 
			// lstBoxRoles
			// 
			this.lstBoxRoles.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.lstBoxRoles.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lstBoxRoles.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lstBoxRoles.Location = new System.Drawing.Point(56, 152);
			this.lstBoxRoles.Name = "lstBoxRoles";
			this.lstBoxRoles.Size = new System.Drawing.Size(216, 275);
			this.lstBoxRoles.TabIndex = 14;
			this.lstBoxRoles.SelectedIndexChanged += new System.EventHandler(this.lstBoxRoles_SelectedIndexChanged);
			// 
			// pnlRoleMappingBox
			// 
			this.pnlRoleMappingBox.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.pnlRoleMappingBox.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pnlRoleMappingBox.Controls.Add(this.btnDelete);
			this.pnlRoleMappingBox.Controls.Add(this.btnReset);
			this.pnlRoleMappingBox.Controls.Add(this.lblMapExixt);
			this.pnlRoleMappingBox.Controls.Add(this.btnEdit);
			this.pnlRoleMappingBox.Controls.Add(this.btnAssign);
			this.pnlRoleMappingBox.Controls.Add(this.label2);
			this.pnlRoleMappingBox.Controls.Add(this.lblRoleSelected);
			this.pnlRoleMappingBox.Controls.Add(this.label6);
			this.pnlRoleMappingBox.Controls.Add(this.lblUserSelected);
			this.pnlRoleMappingBox.Controls.Add(this.lblRoleDesc);
			this.pnlRoleMappingBox.Location = new System.Drawing.Point(336, 152);
			this.pnlRoleMappingBox.Name = "pnlRoleMappingBox";
			this.pnlRoleMappingBox.Size = new System.Drawing.Size(352, 275);
			this.pnlRoleMappingBox.TabIndex = 13;
			// 
			// btnDelete
			// 
			this.btnDelete.BackColor = System.Drawing.SystemColors.Control;
			this.btnDelete.Location = new System.Drawing.Point(176, 184);
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.TabIndex = 19;
			this.btnDelete.Text = "Delete Role";
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			// 
			// btnReset
			// 
			this.btnReset.BackColor = System.Drawing.SystemColors.Control;
			this.btnReset.Location = new System.Drawing.Point(256, 184);
			this.btnReset.Name = "btnReset";
			this.btnReset.TabIndex = 18;
			this.btnReset.Text = "Reset";
			this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
			// 
			// lblMapExixt
			// 
			this.lblMapExixt.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblMapExixt.Location = new System.Drawing.Point(24, 40);
			this.lblMapExixt.Name = "lblMapExixt";
			this.lblMapExixt.Size = new System.Drawing.Size(160, 24);
			this.lblMapExixt.TabIndex = 17;
			// 
			// btnEdit
			// 
			this.btnEdit.BackColor = System.Drawing.SystemColors.Control;
			this.btnEdit.Location = new System.Drawing.Point(96, 184);
			this.btnEdit.Name = "btnEdit";
			this.btnEdit.TabIndex = 14;
			this.btnEdit.Text = "Edit Role";
			this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
			// 
			// btnAssign
			// 
			this.btnAssign.BackColor = System.Drawing.SystemColors.Control;
			this.btnAssign.Location = new System.Drawing.Point(16, 184);
			this.btnAssign.Name = "btnAssign";
			this.btnAssign.TabIndex = 13;
			this.btnAssign.Text = "Assign Role";
			this.btnAssign.Click += new System.EventHandler(this.btnAssign_Click);
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label2.Location = new System.Drawing.Point(24, 88);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(96, 24);
			this.label2.TabIndex = 8;
			this.label2.Text = "Selected User is :";
			// 
			// lblRoleSelected
			// 
			this.lblRoleSelected.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblRoleSelected.Location = new System.Drawing.Point(120, 112);
			this.lblRoleSelected.Name = "lblRoleSelected";
			this.lblRoleSelected.Size = new System.Drawing.Size(248, 16);
			this.lblRoleSelected.TabIndex = 12;
			this.lblRoleSelected.Text = "Not Selected";
			// 
			// label6
			// 
			this.label6.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label6.Location = new System.Drawing.Point(24, 112);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(96, 23);
			this.label6.TabIndex = 11;
			this.label6.Text = "Selected Role is :";
			// 
			// lblUserSelected
			// 
			this.lblUserSelected.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblUserSelected.Location = new System.Drawing.Point(120, 88);
			this.lblUserSelected.Name = "lblUserSelected";
			this.lblUserSelected.Size = new System.Drawing.Size(248, 16);
			this.lblUserSelected.TabIndex = 9;
			this.lblUserSelected.Text = "Not Selected";
			// 
			// lblRoleDesc
			// 
			this.lblRoleDesc.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblRoleDesc.ForeColor = System.Drawing.SystemColors.ActiveCaption;
			this.lblRoleDesc.Location = new System.Drawing.Point(24, 64);
			this.lblRoleDesc.Name = "lblRoleDesc";
			this.lblRoleDesc.Size = new System.Drawing.Size(344, 24);
			this.lblRoleDesc.TabIndex = 16;
			// 
			// cmbUsers
			// 
			this.cmbUsers.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbUsers.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmbUsers.ItemHeight = 14;
			this.cmbUsers.Location = new System.Drawing.Point(56, 96);
			this.cmbUsers.Name = "cmbUsers";
			this.cmbUsers.Size = new System.Drawing.Size(216, 22);
			this.cmbUsers.TabIndex = 7;
			this.cmbUsers.SelectedIndexChanged += new System.EventHandler(this.cmbUsers_SelectedIndexChanged);
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.Location = new System.Drawing.Point(56, 72);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(88, 23);
			this.label1.TabIndex = 0;
			this.label1.Text = "Select a User:";
			// 
			// label3
			// 
			this.label3.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label3.Location = new System.Drawing.Point(56, 128);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(88, 23);
			this.label3.TabIndex = 10;
			this.label3.Text = "Select a Role:";
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.pnlRoleMappingBox);
			this.panel3.Controls.Add(this.lstBoxRoles);
			this.panel3.Controls.Add(this.label3);
			this.panel3.Controls.Add(this.cmbUsers);
			this.panel3.Controls.Add(this.label1);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel3.Location = new System.Drawing.Point(0, 48);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(888, 544);
			this.panel3.TabIndex = 8;
			// 
			// splitter1
			// 
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitter1.Location = new System.Drawing.Point(0, 48);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(888, 3);
			this.splitter1.TabIndex = 9;
			this.splitter1.TabStop = false;
			// 
			// UserRoleMappingsUC
			// 
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.panel3);
			this.Controls.Add(this.pictureBox1);
			this.Name = "UserRoleMappingsUC";
			this.Size = new System.Drawing.Size(888, 592);
			this.Load += new System.EventHandler(this.UserRoleMappingsUC_Load);
			this.pnlRoleMappingBox.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		#region Private Methods
		/// <summary>
		/// Replaces all three collections with fresh loads, clearing the old ones first; the
		/// controls keep showing the old instances until SetData rebinds them to the new ones.
		/// </summary>
		private void InitDataSource()
		{
			if (this._bellatorUsers != null)
			{
				this._bellatorUsers.Clear();
			}
			if (this._bellatorRoles != null)
			{
				this._bellatorRoles.Clear();
			}
			if (this._bellatorUserRoleMapping != null)
			{
				this._bellatorUserRoleMapping.Clear();
			}
			this._bellatorUsers = new BELLATORLogins();
			this._bellatorApp.DBManagerObj.PopulateCollection(this._bellatorUsers, false);

			this._bellatorRoles = null;
			this._bellatorRoles = new BELLATORRoles();
			this._bellatorApp.DBManagerObj.PopulateCollection(this._bellatorRoles, false);

			this._bellatorUserRoleMapping = null;
			this._bellatorUserRoleMapping = new BELLATORUserRoleMappings();
			this._bellatorApp.DBManagerObj.PopulateCollection(this._bellatorUserRoleMapping, false);

		}

		private void SetData()
		{
			// DisplayMember and ValueMember are property names on the bound items and must match
			// BELLATORLogin and BELLATORRole.
			this.cmbUsers.DataSource = this._bellatorUsers;
			this.cmbUsers.DisplayMember = "UserName";
			this.cmbUsers.ValueMember = "UserID";

			// cmbUsers is bound first, so its selection handler may run while lstBoxRoles still
			// has no items, which GetUserRole guards against.
			this.lstBoxRoles.DataSource = this._bellatorRoles;
			this.lstBoxRoles.DisplayMember = "RoleName";
			this.lstBoxRoles.ValueMember = "ID";
		}


		/// <summary>
		/// Scans the mappings for the first whose UID equals the selected login's UserID and
		/// returns that role's name, selecting the role in lstBoxRoles as a side effect. It returns
		/// null when no login is selected or no mapping matches. Example: a mapping with UID "7"
		/// and RoleID "3", plus a role "3" named Operator, gives "Operator" for user "7".
		/// </summary>
		private string GetUserRole()
		{
			BELLATORLogin selectedUser = this.cmbUsers.SelectedItem as BELLATORLogin;
			if (selectedUser != null)
			{
				String result = null;
				foreach (BELLATORUserRoleMapping tmpUserRoleMapping in this._bellatorUserRoleMapping)
				{
					if (tmpUserRoleMapping.UID == selectedUser.UserID)
					{
						BELLATORRole tmpRole = this._bellatorRoles.getRoleObjectForRoleID(tmpUserRoleMapping.RoleID);
						if (tmpRole != null)
						{
							result = tmpRole.RoleName ;
							// Skips the selection while the list has no items.
							if(lstBoxRoles.Items.Count>0)
								lstBoxRoles.SetSelected(lstBoxRoles.Items.IndexOf(tmpRole),true);
						}
						// Only the first mapping found for the user counts. The result is null
						// when that mapping's role is not in _bellatorRoles.
						return result;
					}
				}
				return null;
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Loads the rows whose uid is '1', gives each loaded object a new ID, marks it New and
		/// commits them all with userId. A commit error is shown and swallowed, so OnAssignClick
		/// carries on with its next step.
		/// </summary>
		private void CreatePropertyValues(string userId)
		{	
			this.Invoke(new UpdateUIMessage(UpdateSplashMessage), new object[]{"Creating Site Component Property Values"});

			BELLATORSiteComponentPropertyValues tmpPropertyValues = new BELLATORSiteComponentPropertyValues();
			this.dbManager.PopulateCollection(tmpPropertyValues," where uid='1'",false);
			this.Invoke(new ResetProgressDelegate(ResetProgress), new Object[]{tmpPropertyValues.Count});
			int i = 0;
			BELLATORSiteComponentPropertyValues siteComponentPv = new BELLATORSiteComponentPropertyValues();
			foreach(BELLATORSiteComponentPropertyValue tmpPv in tmpPropertyValues)
			{
				// Progress advances once per ten rows: with 25 rows the bar maximum is 25, but
				// UpdateProgress runs only at rows 10 and 20.
				i++;
				if(i == 10)
				{
					this.Invoke(new UpdateProgressDelegate(UpdateProgress));
					i=0;
				}
				BELLATORSiteComponentPropertyValue pv = new BELLATORSiteComponentPropertyValue();
				// pv now refers to the loaded object itself, so the ID and state changes below
				// land on tmpPv, which is the object that gets added.
				pv = tmpPv;
				pv.ID = Guid.NewGuid().ToString();
				pv.ObjectState = Valnoria.Globals.Enums.DBOperation.New;
				siteComponentPv.Add(tmpPv);
			}
			try
			{
				this.dbManager.CommitCollection(siteComponentPv,userId);
			}
			catch(Exception e)
			{
				MessageBox.Show(e.Message);
			}
			
		}

		/// <summary>
		/// Same load, re-ID and commit steps as CreatePropertyValues, applied to group property
		/// qualifier values, whose key is SiteGroupPropertyQualifierValueID.
		/// </summary>
		private void CreateGroupPropertyQualifierValues(string userId)
		{	
			this.Invoke(new UpdateUIMessage(UpdateSplashMessage), new object[]{"Creating Group Property Qualifier Values"});

			BELLATORSiteGroupPropertyQualifierValues tmpPropertyValues = new BELLATORSiteGroupPropertyQualifierValues();
			this.dbManager.PopulateCollection(tmpPropertyValues," where uid='1'",false);
			this.Invoke(new ResetProgressDelegate(ResetProgress), new Object[]{tmpPropertyValues.Count});
			int i = 0;
			BELLATORSiteGroupPropertyQualifierValues siteComponentPv = new BELLATORSiteGroupPropertyQualifierValues();
			foreach(BELLATORSiteGroupPropertyQualifierValue tmpPv in tmpPropertyValues)
			{
				i++;
				if(i == 10)
				{
					this.Invoke(new UpdateProgressDelegate(UpdateProgress));
					i=0;
				}
				BELLATORSiteGroupPropertyQualifierValue pv = new BELLATORSiteGroupPropertyQualifierValue();
				pv = tmpPv;
				pv.SiteGroupPropertyQualifierValueID = Guid.NewGuid().ToString();
				pv.ObjectState = Valnoria.Globals.Enums.DBOperation.New;
				siteComponentPv.Add(tmpPv);
			}
			try
			{
				this.dbManager.CommitCollection(siteComponentPv,userId);
			}
				
			catch(Exception e)
			{
				MessageBox.Show(e.Message);
			}
			
		}


		/// <summary>
		/// Same steps again for aggregate property values, changing the loaded objects directly.
		/// </summary>
		private void CreateAggregatePropertyValues(string userId)
		{
			this.Invoke(new UpdateUIMessage(UpdateSplashMessage), new object[]{"Creating Aggregate Property Values"});
			BELLATORAggregatePropertyValues tmpPropertyValues = new BELLATORAggregatePropertyValues();
			this.dbManager.PopulateCollection(tmpPropertyValues," where uid='1'",false);
			this.Invoke(new ResetProgressDelegate(ResetProgress), new Object[]{tmpPropertyValues.Count});
			int i = 0;
			BELLATORAggregatePropertyValues siteComponentPv = new BELLATORAggregatePropertyValues();
			foreach(BELLATORAggregatePropertyValue tmpPv in tmpPropertyValues)
			{
				i++;
				if(i == 10)
				{
					this.Invoke(new UpdateProgressDelegate(UpdateProgress));
					i=0;
				}
				tmpPv.ID = Guid.NewGuid().ToString();
				tmpPv.ObjectState = Valnoria.Globals.Enums.DBOperation.New;
				siteComponentPv.Add(tmpPv);
			}
			try
			{
				this.dbManager.CommitCollection(siteComponentPv,userId);
			}
			catch(Exception e)
			{
				MessageBox.Show(e.Message);
			}
			
		}


		/// <summary>
		/// Re-IDs the uid '1' messaging server rows and commits them with userId; the bar is reset
		/// to the row count but never advanced here.
		/// </summary>
		private void CreateMesagingServerInfo(string userId)
		{
			this.Invoke(new UpdateUIMessage(UpdateSplashMessage), new object[]{"Creating Messaging Server Information"});
			BELLATORMessagingServerInfos tmpMessagingServerInfos = new BELLATORMessagingServerInfos();
			this.dbManager.PopulateCollection(tmpMessagingServerInfos," where uid='1'",false);
			this.Invoke(new ResetProgressDelegate(ResetProgress), new Object[]{tmpMessagingServerInfos.Count});
			BELLATORMessagingServerInfos infoCopies = new BELLATORMessagingServerInfos();
			foreach(BELLATORMessagingServerInfo tmpPv in tmpMessagingServerInfos)
			{
				tmpPv.ID = Guid.NewGuid().ToString();
				tmpPv.ObjectState = Valnoria.Globals.Enums.DBOperation.New;
				infoCopies.Add(tmpPv);
			}
			try
			{
				this.dbManager.CommitCollection(infoCopies,userId);
			}
			catch(Exception e)
			{
				MessageBox.Show(e.Message);
			}
			
		}

		/// <summary>
		/// Same steps as CreateMesagingServerInfo, applied to LordaVexConnections.
		/// </summary>
		private void CreateHistConnectionInfo(string userId)
		{
			this.Invoke(new UpdateUIMessage(UpdateSplashMessage), new object[]{"Creating Historian Server Information"});
			LordaVexConnections tmpconnections = new LordaVexConnections();
			this.dbManager.PopulateCollection(tmpconnections," where uid='1'",false);
			this.Invoke(new ResetProgressDelegate(ResetProgress), new Object[]{tmpconnections.Count});
			LordaVexConnections connectionCopies = new LordaVexConnections();
			foreach(LordaVexConnection tmpPv in tmpconnections)
			{
				tmpPv.ID = Guid.NewGuid().ToString();
				tmpPv.ObjectState = Valnoria.Globals.Enums.DBOperation.New;
				connectionCopies.Add(tmpPv);
			}
			try
			{
				this.dbManager.CommitCollection(connectionCopies,userId);
			}
			catch(Exception e)
			{
				MessageBox.Show(e.Message);
			}
			
		}

		/// <summary>
		/// Derives the panel state from GetUserRole. With no role name, the list and Assign are
		/// enabled and Edit and Delete are disabled. With a mapping, the list and Assign lock, Edit
		/// and Delete unlock, and the labels describe the mapping.
		/// </summary>
		private void UpdateRoleMappingBox()
		{
			String userName = null;
			if (this.cmbUsers.SelectedItem != null)
			{
				userName = this.cmbUsers.GetItemText(this.cmbUsers.SelectedItem);
			}

			String roleName = this.GetUserRole();
			if (roleName == null || roleName == "")
			{
				this.lblUserSelected.Text = userName;
				this.lblRoleDesc.Text = null;
				this.lblMapExixt.Text = null;
				this.lstBoxRoles.Enabled = true;
				this.btnAssign.Enabled = true;
				this.btnEdit.Enabled = false;
				this.btnDelete.Enabled = false;
			}
			else
			{
				this.lblUserSelected.Text = userName;
				this.lblMapExixt.Text = "Mapping Exists!!!";
				this.lblRoleDesc.Text = userName + " is mapped to " + roleName + ".";
				this.lstBoxRoles.Enabled = false;
				this.btnAssign.Enabled = false;
				this.btnEdit.Enabled = true;
				this.btnDelete.Enabled = true;
			}
		}
		#endregion
		#region Public Events
		/// <summary>
		/// Two-step button: the first click only enables the list and relabels the button "Update
		/// Role", and the next click writes the chosen role ID into the user's mapping and commits.
		/// Role "1" is refused, and unlike assignment this path does not rebuild the user's
		/// property rows.
		/// </summary>
		private void btnEdit_Click(object sender, System.EventArgs e)
		{
			this.lstBoxRoles.Enabled = true;
			if (btnEdit.Text == "Update Role")
			{
				BELLATORLogin selectedUser = this.cmbUsers.SelectedItem as BELLATORLogin;
				BELLATORRole selectedRole = this.lstBoxRoles.SelectedItem as BELLATORRole;
				
				if (selectedRole.ID == "1")
				{
					MessageBox.Show("You can't assign the selected User to this Role");
					return;
				}
				BELLATORUserRoleMapping tmpUserRoleMapping = this._bellatorUserRoleMapping.GetUserRoleMappingForUserId(selectedUser.UserID);
				if (tmpUserRoleMapping != null)
				{
					tmpUserRoleMapping.RoleID = selectedRole.ID;
				}

				if (this._bellatorUserRoleMapping.GetChanges().Count > 0)
				{
					this._bellatorApp.DBManagerObj.CommitCollection(this._bellatorUserRoleMapping.GetChanges());
					this._bellatorUserRoleMapping.RefreshCollection();
				}
				this.btnEdit.Text = "Edit";

			}
			else
			{
				this.btnEdit.Text = "Update Role";
			}
		}

		/// <summary>
		/// Stores the selection in login, disables the mapping panel for UserID "1", recomputes the
		/// panel state and turns a pending "Update Role" back into "Edit".
		/// </summary>
		private void cmbUsers_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			login = this.cmbUsers.SelectedItem as BELLATORLogin;
			if(login != null)
			{	
				if(login.UserID == "1")
					pnlRoleMappingBox.Enabled = false;
				else if(login != null)
					pnlRoleMappingBox.Enabled = true;
			}
			this.UpdateRoleMappingBox();
			if(this.btnEdit.Text != "Edit")
				this.btnEdit.Text = "Edit";
		}

		private void lstBoxRoles_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			role = this.lstBoxRoles.SelectedItem as BELLATORRole;
			this.lblRoleSelected.Text = this.lstBoxRoles.GetItemText(this.lstBoxRoles.SelectedItem);
		}

		/// <summary>
		/// Role "1" is rejected here on the UI thread before any work starts. The worker must start
		/// before ShowDialog, which blocks until HideSplash sets DialogResult; while the dialog is
		/// modal, its message loop serves the worker's Invoke calls.
		/// </summary>
		private void btnAssign_Click(object sender, System.EventArgs e)
		{	
			try
			{
				if (role.ID == "1")
				{
					MessageBox.Show("You can't assign the selected User to this Role");
					return;
				}
				Thread t =new Thread(new ThreadStart(this.OnAssignClick));
				t.IsBackground = true;
				t.Start();
	
				this.frmSplash.ResetProgressbar();
				
				this.frmSplash.ShowDialog(this);
			}
			catch(Exception ex)
			{
				MessageBox.Show("Error Perfoming Task: "+ex.Message);
			}
		}

		private void AssignLoginAndRole()
		{
			login = this.cmbUsers.SelectedItem as BELLATORLogin;
			role = this.lstBoxRoles.SelectedItem as BELLATORRole;
			_wait = false;
		}
		/// <summary>
		/// Runs on the worker thread: builds a mapping from login and role with a new ID, commits
		/// it, then clears and rebuilds the user's per-user rows. RefreshCollection runs only if
		/// CommitCollection returns true.
		/// </summary>
		void OnAssignClick()
		{
			try
			{
				if (role.ID == "1")
				{
					MessageBox.Show("You can't assign the selected User to this Role");
					return;
				}
				BELLATORUserRoleMapping newMap = new BELLATORUserRoleMapping();
				newMap.ID = System.Guid.NewGuid().ToString();
				newMap.UID = login.UserID;
				newMap.RoleID = role.ID;
				this._bellatorUserRoleMapping.Add(newMap);
		
				if (this._bellatorUserRoleMapping.GetChanges().Count > 0)
				{
					if(this._bellatorApp.DBManagerObj.CommitCollection(this._bellatorUserRoleMapping.GetChanges()))
						this._bellatorUserRoleMapping.RefreshCollection();
				}


				// Deleting first removes the user's existing rows in these tables before the new
				// copies are committed.
				this.DeletePropertyValues(login.UserID);
				this.CreatePropertyValues(login.UserID);
				this.CreateGroupPropertyQualifierValues(login.UserID);
				this.CreateAggregatePropertyValues(login.UserID);
				this.CreateMesagingServerInfo(this.login.UserID);
				this.CreateHistConnectionInfo(this.login.UserID);

				// BeginInvoke queues the reload and the panel update on the main frame's UI thread
				// without blocking the worker.
				this._bellatorApp.MainFrame.BeginInvoke(new MainFrameDelegate(this.Refresh));
				this._bellatorApp.MainFrame.BeginInvoke(new MainFrameDelegate(this.UpdateRoleMappingBox));
			}
			catch(Exception ex)
			{
				MessageBox.Show("Error Perfoming Task: "+ex.Message);
			}
			finally
			{
				// Runs even after an error, so the splash closes and ShowDialog in btnAssign_Click
				// returns.
				this.Invoke(new UpdateUIDelegate(this.HideSplash),new object[]{true});
			}
			

		}

		/// <summary>
		/// Setting DialogResult on the modal dialog ends its ShowDialog call.
		/// </summary>
		private void HideSplash(bool isDone)
		{
			if(isDone)
			{
				if(frmSplash != null)
				{
					frmSplash.DialogResult = DialogResult.OK;
				}
			}
		}

		private void UpdateSplashMessage(string message)
		{
			if(frmSplash != null)
			{
				frmSplash.UpdateDialog(message);
			}
		}
		private void UpdateProgress()
		{
			if(frmSplash != null)
			{
				frmSplash.UpdateProgressBar();
			}
		}

		private void ResetProgress(int maxValue)
		{
			if(frmSplash != null)
			{
				frmSplash.SetProgressBar(maxValue);
			}
		}

		private void btnReset_Click(object sender, System.EventArgs e)
		{
			this.Refresh();
		}
		#endregion
		#region ILRRUIContainer
		/// <summary>
		/// Declared without override, so it hides Control.Refresh: only calls bound to this type,
		/// such as those from btnReset and MainFrameDelegate, reload the data, and no repaint is
		/// requested.
		/// </summary>
		public void Refresh()
		{
			this.InitDataSource();
			this.SetData();
		}

		public void Properties()
		{
		}

		public void Delete()
		{
		}

		public bool SupportsRefresh()
		{
			return false;
		}

		public bool SupportsProperties()
		{
			return false;
		}

		public bool SupportsDelete()
		{
			return false;
		}
		#endregion

		/// <summary>
		/// Marks for deletion every mapping that matches both the selected user and the selected
		/// role, which GetUserRole had selected in the list. Only when something changed does it
		/// commit, reload the mappings and clear the user's rows; the labels and bindings are reset
		/// either way.
		/// </summary>
		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			this.Cursor = Cursors.WaitCursor;
			BELLATORLogin selectedUser = this.cmbUsers.SelectedItem as BELLATORLogin;
			BELLATORRole tmpRole = this.lstBoxRoles.SelectedItem as BELLATORRole;
			if (selectedUser != null && tmpRole != null)
			{
				foreach (BELLATORUserRoleMapping tmpUserRoleMapping in this._bellatorUserRoleMapping)
				{
					if (tmpUserRoleMapping.UID == selectedUser.UserID && tmpUserRoleMapping.RoleID == tmpRole.ID)
					{
						tmpUserRoleMapping.ObjectState = Valnoria.Globals.Enums.DBOperation.Delete;
					}
				}
				if (this._bellatorUserRoleMapping.GetChanges().Count > 0)
				{
					this.dbManager.CommitCollection(this._bellatorUserRoleMapping.GetChanges());
					this._bellatorUserRoleMapping.RefreshCollection();
					this.DeletePropertyValues(selectedUser.UserID);
					MessageBox.Show("Role Deleted");
				}
			}
			
			this.lblMapExixt.Text = null;
			this.lblRoleDesc.Text = null;
			this.lblRoleSelected.Text = "Not Selected";
			this.Refresh();
			this.UpdateRoleMappingBox();
			this.Cursor = Cursors.Default;
		}


		/// <summary>
		/// The control must sit on a MainWindow, because otherwise the as-cast gives null and
		/// reading SplashDialog throws.
		/// </summary>
		private void UserRoleMappingsUC_Load(object sender, System.EventArgs e)
		{
			MainWindow mainWindow = this.ParentForm as MainWindow;
			frmSplash = mainWindow.SplashDialog;
		}
		/// <summary>
		/// Suspends update sessions on the app object while nine DELETE statements remove the
		/// user's rows, and restores the flag in finally. Single quotes are doubled, so ab'c
		/// becomes 'ab''c' in the SQL, and a null userId concatenates as UID = ''. The first
		/// failing statement stops the rest and shows "Error".
		/// </summary>
		private void DeletePropertyValues(string userId)
		{
			_bellatorApp.IsUpdateSessionSuspended = true;
			string safeUserId = userId == null ? null : userId.Replace("'", "''");
			string sqlDelete = "DELETE From SiteComponents Where UID = '" + safeUserId + "'";
			string sql2Delete = "DELETE From SiteComponentProperties Where UID = '" + safeUserId + "'";
			string sql3Delete = "DELETE From SiteComponentPropertyValue Where UID = '" + safeUserId + "'";
			string sql4Delete = "DELETE From SiteComponentGroupedProperties Where UID = '" + safeUserId + "'";
			string sql5Delete = "DELETE From SiteGroupPropertyQualifierValue Where UID = '" + safeUserId + "'";
			string sql6Delete = "DELETE From HistPropCompPropMapping Where UID = '" + safeUserId + "'";
			string sql7Delete = "Delete from AggregatePropertyValue where UID= '"+safeUserId+"'";
			string sql8Delete = "Delete from MessagingServerInfo where UID= '"+safeUserId+"'";
			string sql9Delete = "Delete from HistConnectInfos where UID= '"+safeUserId+"'";

			try
			{
				this.dbManager.CommitSQL(sqlDelete);
				this.dbManager.CommitSQL(sql2Delete);
				this.dbManager.CommitSQL(sql3Delete);
				this.dbManager.CommitSQL(sql4Delete);
				this.dbManager.CommitSQL(sql5Delete);
				this.dbManager.CommitSQL(sql6Delete);
				this.dbManager.CommitSQL(sql7Delete);
				this.dbManager.CommitSQL(sql8Delete);
				this.dbManager.CommitSQL(sql9Delete);
			}
			catch
			{
				MessageBox.Show("Error");
			}
			finally
			{
				_bellatorApp.IsUpdateSessionSuspended = false;
			}

		}

		#region Delegates

		/// <summary>
		/// Delegates used with Invoke and BeginInvoke to carry calls from the worker thread to the
		/// UI thread.
		/// </summary>
		public delegate void ResetProgressDelegate(int maxValue);
		public delegate void UpdateProgressDelegate();
		public delegate void UpdateUIMessage(string message);
		public delegate void UpdateUIDelegate(bool IsUpDated);
		public delegate void MainFrameDelegate();
		
		#endregion
	}
}
