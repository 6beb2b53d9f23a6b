/*
 * Shows one role in a dialog: its type, name, parent role and description, the users mapped to it,
 * and two read-only grids of the DB tables and screens the role can reach, each with a permission
 * string. The constructor first loads every collection from the database with InitDataSource, then
 * stores the role, then calls SetData. SetData filters those shared collections by the role's ID
 * and binds the list box and grids. Each context-menu action deletes an entry, edits permissions
 * or refreshes, and then runs InitDataSource followed by SetData, so the screen is rebuilt from
 * freshly loaded data.
 */
#region Using directives
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.ComponentModel;
//
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.ExecutionEngine;
using Valnoria.AccessControl.Model;
using Fenvevel.Utils;

#endregion

namespace Valnoria.LightRidge.ApplicationManager
{
	/// <summary>
	/// Shows the properties of a role.
	/// </summary>
	public class RolesPropertiesDialog : Form,ILRRUIContainer
	{
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.PictureBox pictureBox2;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.TabPage tabPage2;
		private System.Windows.Forms.TabPage tabPage3;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox txtRoleName;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txtDescr;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label lblRoleType;
		private System.Windows.Forms.PictureBox pictureBox3;
		private System.Windows.Forms.ListBox lstUsers;
		private System.Windows.Forms.DataGrid gridAccessibleDBs;
		private System.Windows.Forms.DataGrid gridAccessibleUIs;
		private System.Windows.Forms.ContextMenu contextMenuAccsDBTables;
		private System.Windows.Forms.ContextMenu contextMenuAccScreens;
		private System.Windows.Forms.MenuItem mnuDeleteTable;
		private System.Windows.Forms.MenuItem mnuDeleteScreen;
		private System.Windows.Forms.MenuItem mnuEditPermissionsDB;
		private System.Windows.Forms.MenuItem mnuEditPermissionsUI;
		private System.Windows.Forms.MenuItem mnuRefreshDB;
		private System.Windows.Forms.MenuItem mnuRefreshUIs;
		private System.Windows.Forms.TextBox txtParentRole;
		private System.Windows.Forms.Label label2;
		/// <summary>
		/// Application object whose DBManagerObj does every load in InitDataSource and every commit
		/// in the delete handlers.
		/// </summary>
		private BELLATORApp _bellatorApp;
        /// <summary>
        /// Role being displayed. SetData reads its RoleTypeID, ParentRoleID, name, description and
        /// ID.
        /// </summary>
        private BELLATORRole _role;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

        //variables
        private BELLATORRoles _bellatorRoles=null;                                        // role objects
        private BELLATORRoleTypes _bellatorRoleTypes=null;                                // role type objects for roles.
        private BELLATORLogins _bellatorLogins=null;										// Login objects.
        private BELLATORUserRoleMappings _bellatorUserRoleMapping=null;					// user role mapping. Which user is mapped to which group
        private BELLATORUserRoleMappings _bellatorUserRoleMappingOrg=null;					// user role mapping. Which user is mapped to which group
        private BELLATORHistTagUserPermissions _bellatorHistTagUserPermissions=null;      // assigned user hist permissions
        private BELLATORHistTagUserPermissions _bellatorHistTagUserPermissionsOrg=null;   // assigned user hist permissions
        private AccessControlDBEntities _AccessControlDBEntities=null;			// user's DB Tag permissions against role
        private AccessControlUIEntities _AccessControlUIEntities=null;			// user's UI permissions against role
        /// <summary>
        /// Filtered subsets built by SetData that the grids are bound to. The handlers find the
        /// selected row by passing the grid's DataSource, which is one of these objects, to
        /// BindingContext.
        /// </summary>
        private AccessControlUIEntities objAccessibleUIs=null;					// accessible UI tags for role-- linking and specific access
        private AccessControlDBEntities objAccessibleDBs=null;                  // accessible DB tags for role-- linking and specific access
        private BELLATORRoles rolesObj=null;                                         // roles collection
        /// <summary>
        /// Lookup lists for the grids' combo columns: they turn an entity ID into a table name or
        /// screen name.
        /// </summary>
        private DBEntities _dbEntities=null;									// list of all configured db tags in database
        private UIEntities _uiEntities=null;									// list of all configured ui tags in database


		public RolesPropertiesDialog(BELLATORRole role)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            // The application object comes from AppDomain data under "AppObject". If no BELLATORApp is
            // stored there, this field stays null and every database call below goes through a
            // null reference.
            _bellatorApp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;

            // InitDataSource must run before SetData, because SetData reads only the collections
            // it fills.
            InitDataSource();
            _role=role;
            // SetData reads _role right away, so the role passed in must not be null.
            SetData();
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(RolesPropertiesDialog));
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.lstUsers = new System.Windows.Forms.ListBox();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.lblRoleType = new System.Windows.Forms.Label();
            this.txtDescr = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.txtRoleName = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label6 = new System.Windows.Forms.Label();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.gridAccessibleDBs = new System.Windows.Forms.DataGrid();
            this.contextMenuAccsDBTables = new System.Windows.Forms.ContextMenu();
            this.mnuDeleteTable = new System.Windows.Forms.MenuItem();
            this.mnuEditPermissionsDB = new System.Windows.Forms.MenuItem();
            this.mnuRefreshDB = new System.Windows.Forms.MenuItem();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.gridAccessibleUIs = new System.Windows.Forms.DataGrid();
            this.contextMenuAccScreens = new System.Windows.Forms.ContextMenu();
            this.mnuDeleteScreen = new System.Windows.Forms.MenuItem();
            this.mnuEditPermissionsUI = new System.Windows.Forms.MenuItem();
            this.mnuRefreshUIs = new System.Windows.Forms.MenuItem();
            this.txtParentRole = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridAccessibleDBs)).BeginInit();
            this.tabPage3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridAccessibleUIs)).BeginInit();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(416, 462);
            this.tabControl1.TabIndex = 59;
            // 
            // tabPage1
            // 
            this.tabPage1.BackColor = System.Drawing.SystemColors.HighlightText;
            this.tabPage1.Controls.Add(this.txtParentRole);
            this.tabPage1.Controls.Add(this.label2);
            this.tabPage1.Controls.Add(this.lstUsers);
            this.tabPage1.Controls.Add(this.pictureBox3);
            this.tabPage1.Controls.Add(this.lblRoleType);
            this.tabPage1.Controls.Add(this.txtDescr);
            this.tabPage1.Controls.Add(this.label5);
            this.tabPage1.Controls.Add(this.txtRoleName);
            this.tabPage1.Controls.Add(this.label1);
            this.tabPage1.Controls.Add(this.pictureBox2);
            this.tabPage1.Controls.Add(this.pictureBox1);
            this.tabPage1.Controls.Add(this.label6);
            this.tabPage1.Location = new System.Drawing.Point(4, 23);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(408, 435);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "General";
            // 
            // lstUsers
            // 
            this.lstUsers.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lstUsers.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lstUsers.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lstUsers.ItemHeight = 14;
            this.lstUsers.Location = new System.Drawing.Point(136, 280);
            this.lstUsers.Name = "lstUsers";
            this.lstUsers.Size = new System.Drawing.Size(208, 114);
            this.lstUsers.TabIndex = 64;
            // 
            // pictureBox3
            // 
            this.pictureBox3.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox3.Image")));
            this.pictureBox3.Location = new System.Drawing.Point(16, 240);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(512, 16);
            this.pictureBox3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox3.TabIndex = 63;
            this.pictureBox3.TabStop = false;
            // 
            // lblRoleType
            // 
            this.lblRoleType.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.lblRoleType.Enabled = false;
            this.lblRoleType.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblRoleType.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblRoleType.Location = new System.Drawing.Point(136, 40);
            this.lblRoleType.Name = "lblRoleType";
            this.lblRoleType.Size = new System.Drawing.Size(248, 23);
            this.lblRoleType.TabIndex = 62;
            // 
            // txtDescr
            // 
            this.txtDescr.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.txtDescr.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtDescr.Enabled = false;
            this.txtDescr.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.txtDescr.ForeColor = System.Drawing.SystemColors.ControlText;
            this.txtDescr.Location = new System.Drawing.Point(136, 168);
            this.txtDescr.Multiline = true;
            this.txtDescr.Name = "txtDescr";
            this.txtDescr.Size = new System.Drawing.Size(232, 56);
            this.txtDescr.TabIndex = 61;
            this.txtDescr.Text = "";
            // 
            // label5
            // 
            this.label5.BackColor = System.Drawing.SystemColors.HighlightText;
            this.label5.Enabled = false;
            this.label5.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.label5.Location = new System.Drawing.Point(56, 168);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(72, 23);
            this.label5.TabIndex = 60;
            this.label5.Text = "Description";
            // 
            // txtRoleName
            // 
            this.txtRoleName.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.txtRoleName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtRoleName.Enabled = false;
            this.txtRoleName.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.txtRoleName.ForeColor = System.Drawing.SystemColors.ControlText;
            this.txtRoleName.Location = new System.Drawing.Point(136, 120);
            this.txtRoleName.Name = "txtRoleName";
            this.txtRoleName.Size = new System.Drawing.Size(232, 20);
            this.txtRoleName.TabIndex = 59;
            this.txtRoleName.Text = "";
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label1.Enabled = false;
            this.label1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.label1.Location = new System.Drawing.Point(56, 120);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(64, 23);
            this.label1.TabIndex = 58;
            this.label1.Text = "Role Name";
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
            this.pictureBox2.Location = new System.Drawing.Point(16, 64);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(528, 24);
            this.pictureBox2.TabIndex = 57;
            this.pictureBox2.TabStop = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(32, 32);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(40, 40);
            this.pictureBox1.TabIndex = 56;
            this.pictureBox1.TabStop = false;
            // 
            // label6
            // 
            this.label6.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label6.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.label6.Location = new System.Drawing.Point(56, 264);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(48, 23);
            this.label6.TabIndex = 48;
            this.label6.Text = "User(s) :";
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.gridAccessibleDBs);
            this.tabPage2.Location = new System.Drawing.Point(4, 23);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Size = new System.Drawing.Size(408, 435);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Accessible DBTables";
            this.tabPage2.Visible = false;
            // 
            // gridAccessibleDBs
            // 
            this.gridAccessibleDBs.AllowNavigation = false;
            this.gridAccessibleDBs.AlternatingBackColor = System.Drawing.SystemColors.Control;
            this.gridAccessibleDBs.BackColor = System.Drawing.Color.White;
            this.gridAccessibleDBs.BackgroundColor = System.Drawing.SystemColors.ControlDark;
            this.gridAccessibleDBs.CaptionBackColor = System.Drawing.Color.Maroon;
            this.gridAccessibleDBs.CaptionFont = new System.Drawing.Font("Tahoma", 8F);
            this.gridAccessibleDBs.CaptionForeColor = System.Drawing.Color.White;
            this.gridAccessibleDBs.CaptionVisible = false;
            this.gridAccessibleDBs.ContextMenu = this.contextMenuAccsDBTables;
            this.gridAccessibleDBs.DataMember = "";
            this.gridAccessibleDBs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridAccessibleDBs.Font = new System.Drawing.Font("Tahoma", 8F);
            this.gridAccessibleDBs.ForeColor = System.Drawing.Color.Black;
            this.gridAccessibleDBs.HeaderBackColor = System.Drawing.Color.LightSteelBlue;
            this.gridAccessibleDBs.HeaderFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.gridAccessibleDBs.HeaderForeColor = System.Drawing.Color.Black;
            this.gridAccessibleDBs.LinkColor = System.Drawing.Color.Maroon;
            this.gridAccessibleDBs.Location = new System.Drawing.Point(0, 0);
            this.gridAccessibleDBs.Name = "gridAccessibleDBs";
            this.gridAccessibleDBs.ParentRowsForeColor = System.Drawing.Color.Black;
            this.gridAccessibleDBs.ReadOnly = true;
            this.gridAccessibleDBs.SelectionBackColor = System.Drawing.Color.LightSteelBlue;
            this.gridAccessibleDBs.SelectionForeColor = System.Drawing.Color.Black;
            this.gridAccessibleDBs.Size = new System.Drawing.Size(408, 435);
            this.gridAccessibleDBs.TabIndex = 1;
            // 
            // contextMenuAccsDBTables
            // 
            this.contextMenuAccsDBTables.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                                    this.mnuDeleteTable,
                                                                                                    this.mnuEditPermissionsDB,
                                                                                                    this.mnuRefreshDB});
            // 
            // mnuDeleteTable
            // 
            this.mnuDeleteTable.Index = 0;
            this.mnuDeleteTable.Text = "Delete";
            this.mnuDeleteTable.Click += new System.EventHandler(this.mnuDeleteTable_Click);
            // 
            // mnuEditPermissionsDB
            // 
            this.mnuEditPermissionsDB.Index = 1;
            this.mnuEditPermissionsDB.Text = "Edit Permisions";
            this.mnuEditPermissionsDB.Click += new System.EventHandler(this.mnuEditPermissionsDB_Click);
            // 
            // mnuRefreshDB
            // 
            this.mnuRefreshDB.Index = 2;
            this.mnuRefreshDB.Text = "Refresh";
            this.mnuRefreshDB.Click += new System.EventHandler(this.mnuRefreshDB_Click);
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.gridAccessibleUIs);
            this.tabPage3.Location = new System.Drawing.Point(4, 23);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Size = new System.Drawing.Size(408, 435);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "Accessible Screens";
            this.tabPage3.Visible = false;
            // 
            // gridAccessibleUIs
            // 
            this.gridAccessibleUIs.AllowNavigation = false;
            this.gridAccessibleUIs.AlternatingBackColor = System.Drawing.SystemColors.Control;
            this.gridAccessibleUIs.BackColor = System.Drawing.Color.White;
            this.gridAccessibleUIs.BackgroundColor = System.Drawing.SystemColors.ControlDark;
            this.gridAccessibleUIs.CaptionBackColor = System.Drawing.Color.Maroon;
            this.gridAccessibleUIs.CaptionFont = new System.Drawing.Font("Tahoma", 8F);
            this.gridAccessibleUIs.CaptionForeColor = System.Drawing.Color.White;
            this.gridAccessibleUIs.CaptionVisible = false;
            this.gridAccessibleUIs.ContextMenu = this.contextMenuAccScreens;
            this.gridAccessibleUIs.DataMember = "";
            this.gridAccessibleUIs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridAccessibleUIs.Font = new System.Drawing.Font("Tahoma", 8F);
            this.gridAccessibleUIs.ForeColor = System.Drawing.Color.Black;
            this.gridAccessibleUIs.HeaderBackColor = System.Drawing.Color.LightSteelBlue;
            this.gridAccessibleUIs.HeaderFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.gridAccessibleUIs.HeaderForeColor = System.Drawing.Color.Black;
            this.gridAccessibleUIs.LinkColor = System.Drawing.Color.Maroon;
            this.gridAccessibleUIs.Location = new System.Drawing.Point(0, 0);
            this.gridAccessibleUIs.Name = "gridAccessibleUIs";
            this.gridAccessibleUIs.ParentRowsForeColor = System.Drawing.Color.Black;
            this.gridAccessibleUIs.ReadOnly = true;
            this.gridAccessibleUIs.SelectionBackColor = System.Drawing.Color.LightSteelBlue;
            this.gridAccessibleUIs.SelectionForeColor = System.Drawing.Color.Black;
            this.gridAccessibleUIs.Size = new System.Drawing.Size(408, 435);
            this.gridAccessibleUIs.TabIndex = 1;
            // 
            // contextMenuAccScreens
            // 
            this.contextMenuAccScreens.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                                  this.mnuDeleteScreen,
                                                                                                  this.mnuEditPermissionsUI,
                                                                                                  this.mnuRefreshUIs});
            // 
            // mnuDeleteScreen
            // 
            this.mnuDeleteScreen.Index = 0;
            this.mnuDeleteScreen.Text = "Delete";
            this.mnuDeleteScreen.Click += new System.EventHandler(this.mnuDeleteScreen_Click);
            // 
            // mnuEditPermissionsUI
            // 
            this.mnuEditPermissionsUI.Index = 1;
            this.mnuEditPermissionsUI.Text = "Edit Permissions";
            this.mnuEditPermissionsUI.Click += new System.EventHandler(this.mnuEditPermissionsUI_Click);
            // 
            // mnuRefreshUIs
            // 
            this.mnuRefreshUIs.Index = 2;
            this.mnuRefreshUIs.Text = "Refresh";
            this.mnuRefreshUIs.Click += new System.EventHandler(this.mnuRefreshUIs_Click);
            // 
            // txtParentRole
            // 
            this.txtParentRole.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.txtParentRole.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtParentRole.Enabled = false;
            this.txtParentRole.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.txtParentRole.ForeColor = System.Drawing.SystemColors.ControlText;
            this.txtParentRole.Location = new System.Drawing.Point(136, 144);
            this.txtParentRole.Name = "txtParentRole";
            this.txtParentRole.Size = new System.Drawing.Size(232, 20);
            this.txtParentRole.TabIndex = 66;
            this.txtParentRole.Text = "";
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label2.Enabled = false;
            this.label2.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.label2.Location = new System.Drawing.Point(56, 144);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(64, 23);
            this.label2.TabIndex = 65;
            this.label2.Text = "Parent Role";
            // 
            // RolesPropertiesDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(416, 462);
            this.Controls.Add(this.tabControl1);
            this.ForeColor = System.Drawing.SystemColors.ControlText;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RolesPropertiesDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Roles Properties";
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridAccessibleDBs)).EndInit();
            this.tabPage3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridAccessibleUIs)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion

        /// <summary>
        /// Builds new collection objects and fills each one from the database; it runs on
        /// construction and again after every menu action. When it runs again, the collections from
        /// the previous load are cleared first and then replaced by the new instances.
        /// </summary>
        private void InitDataSource()
        {
            _bellatorLogins=new BELLATORLogins();
            _bellatorRoles=new BELLATORRoles();
            _bellatorRoleTypes=new BELLATORRoleTypes();

            //cleaning all the collections
            if (_bellatorUserRoleMapping!=null) _bellatorUserRoleMapping.Clear();
            if (_bellatorUserRoleMappingOrg!=null) _bellatorUserRoleMappingOrg.Clear();
            if (_AccessControlDBEntities!=null) _AccessControlDBEntities.Clear();
            if (_AccessControlUIEntities!=null) _AccessControlUIEntities.Clear();
            if (_bellatorHistTagUserPermissions!=null) _bellatorHistTagUserPermissions.Clear();
            if (_bellatorHistTagUserPermissionsOrg!=null) _bellatorHistTagUserPermissionsOrg.Clear();

            _dbEntities=new DBEntities();
            _uiEntities=new UIEntities();
            _bellatorUserRoleMapping=new BELLATORUserRoleMappings();
            _bellatorUserRoleMappingOrg=new BELLATORUserRoleMappings();

            _AccessControlDBEntities=new AccessControlDBEntities();
            _AccessControlUIEntities=new AccessControlUIEntities();

            _bellatorHistTagUserPermissions=new BELLATORHistTagUserPermissions();
            _bellatorHistTagUserPermissionsOrg=new BELLATORHistTagUserPermissions();

            // All loads share one try block. If one throws, the loads after it are skipped, and
            // those collections stay as the empty instances just created, so SetData then shows no
            // rows for them.
            try{
                _bellatorApp.DBManagerObj.PopulateCollection(_bellatorRoles,false);
                _bellatorApp.DBManagerObj.PopulateCollection(_bellatorRoleTypes,false);
                _bellatorApp.DBManagerObj.PopulateCollection(_bellatorLogins,false);

                _bellatorApp.DBManagerObj.PopulateCollection(_bellatorUserRoleMapping,false);
                _bellatorApp.DBManagerObj.PopulateCollection(_bellatorUserRoleMappingOrg,false);

                _bellatorApp.DBManagerObj.PopulateCollection(_AccessControlDBEntities,false);
                _bellatorApp.DBManagerObj.PopulateCollection(_AccessControlUIEntities,false);

                _bellatorApp.DBManagerObj.PopulateCollection(_bellatorHistTagUserPermissions,false);
                _bellatorApp.DBManagerObj.PopulateCollection(_bellatorHistTagUserPermissionsOrg,false);

                _bellatorApp.DBManagerObj.PopulateCollection(_dbEntities,false);
                _bellatorApp.DBManagerObj.PopulateCollection(_uiEntities,false);
            }
            catch (Exception e)
            {
                // The exception is caught here and its message is shown to the user. The
                // constructor and the handlers carry on with whatever was loaded.
                string msg=e.Message;
                MessageBox.Show(msg,"Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// binds data grids
        /// </summary>
        /// <param name="objAccessControlDBEntities"></param>
        /// <param name="objAccessControlUIEntities"></param>
        private void bindGrids(AccessControlDBEntities objAccessControlDBEntities,AccessControlUIEntities objAccessControlUIEntities){
            bindAccessibleDBs(objAccessControlDBEntities);
            bindAccessibleUIs(objAccessControlUIEntities);
        }

        /// <summary>
        /// Binds the grid which contains the list of the DB Tables accessiable by the current Role/user
        /// </summary>
        /// <param name="objAccessControlDBEntities">list of entities which user has access to</param>
        private void bindAccessibleDBs(AccessControlDBEntities objAccessControlDBEntities) {			
			// The style gets its two columns first, then joins the grid, and the data is bound last.
			DataGridTableStyle ctsTableStyle = new DataGridTableStyle();			
			// The combo box takes its items from _dbEntities, showing TableName and using
			// DBEntitiesID as the value. The column maps to the entity's DBEntitiesID, so an entry
			// with DBEntitiesID 7 is paired with the _dbEntities item whose DBEntitiesID is 7.
			DataGridComboBoxColumn cboGrdCol = new DataGridComboBoxColumn();
			cboGrdCol.comboBox.Parent = this;
			cboGrdCol.comboBox.DataSource = _dbEntities;
			cboGrdCol.comboBox.DisplayMember = "TableName";
			cboGrdCol.comboBox.ValueMember = "DBEntitiesID";

			cboGrdCol.MappingName = "DBEntitiesID";
			cboGrdCol.HeaderText = "Table Name";
			cboGrdCol.Width = 220;
			ctsTableStyle.GridColumnStyles.Add(cboGrdCol);

			DataGridTextBoxColumn colAccessPermisssions = new DataGridTextBoxColumn();
			colAccessPermisssions.MappingName = "AccessPermissions";
			colAccessPermisssions.HeaderText = "Access Permissions";
			colAccessPermisssions.Width = 130;
			ctsTableStyle.GridColumnStyles.Add(colAccessPermisssions);
			// Old styles are removed because this method runs on every reload; without this,
			// styles with the same mapping name would pile up.
			gridAccessibleDBs.TableStyles.Clear();			
			// A DataGrid bound to a list picks the table style whose MappingName equals the list's
			// type name, so this name has to match the class of the bound collection.
			ctsTableStyle.MappingName = "AccessControlDBEntities";
            clsGridUtilities.SetGridTableStyle(gridAccessibleDBs, "AccessControlDBEntities", ctsTableStyle);
			// The data is assigned only after the style is in place, so the grid draws with these
			// columns from the start.
			gridAccessibleDBs.DataSource = objAccessControlDBEntities;
		}
        /// <summary>
        /// Binds the grid which contains the list of the UI globals/tables accessiable by the current Role/user
        /// </summary>
        /// <param name="objAccessControlUIEntities">list of entities which user has access to</param>
        private void bindAccessibleUIs(AccessControlUIEntities objAccessControlUIEntities) {			
			// Mirrors bindAccessibleDBs for screens. The combo box uses _uiEntities with ItemName
			// shown and UIEntitiesID as the value, and the style is mapped to the
			// AccessControlUIEntities type name.
			DataGridTableStyle ctsTableStyle = new DataGridTableStyle();			
			DataGridComboBoxColumn cboGrdCol = new DataGridComboBoxColumn();
			cboGrdCol.comboBox.Parent = this;
			cboGrdCol.comboBox.DataSource = _uiEntities;
			cboGrdCol.comboBox.DisplayMember = "ItemName";
			cboGrdCol.comboBox.ValueMember = "UIEntitiesID";

			cboGrdCol.MappingName = "UIEntitiesID";
			cboGrdCol.HeaderText = "Screen Name";
			cboGrdCol.Width = 220;
			ctsTableStyle.GridColumnStyles.Add(cboGrdCol);

			DataGridTextBoxColumn colAccessPermisssions = new DataGridTextBoxColumn();
			colAccessPermisssions.MappingName = "AccessPermissions";
			colAccessPermisssions.HeaderText = "Access Permissions";
			colAccessPermisssions.Width = 130;
			ctsTableStyle.GridColumnStyles.Add(colAccessPermisssions);
			gridAccessibleUIs.TableStyles.Clear();			
			ctsTableStyle.MappingName = "AccessControlUIEntities";
            clsGridUtilities.SetGridTableStyle(gridAccessibleUIs, "AccessControlUIEntities", ctsTableStyle);
			gridAccessibleUIs.DataSource = objAccessControlUIEntities;
		}

        /// <summary>
        /// Displays the roles information
        /// </summary>
        private void SetData(){
            BELLATORRole role;

            // setting the text fields with role info
            string RoleTypeID=_role.RoleTypeID;
            // The role type is looked up by the role's RoleTypeID among all loaded role types.
            BELLATORRoleType roleType=_bellatorRoleTypes.getRoleTypeObjectForRoleTypeID(RoleTypeID);
            lblRoleType.Text=roleType.RoleType;
            txtRoleName.Text=_role.RoleName;
            // When no loaded role matches ParentRoleID, txtParentRole is not touched and keeps
            // whatever text it already had.
            role=_bellatorRoles.getRoleObjectForRoleID(_role.ParentRoleID);
            if (role!=null) txtParentRole.Text=role.RoleName;

            txtDescr.Text=_role.RoleDescription;

            // Displaying users mapped to current role...
            BELLATORUserRoleMappings userRoleMappings=_bellatorUserRoleMapping.GetUserRoleMappingForRoleId(_role.ID);
            // Builds one login per mapping, in mapping order. For example, mappings for UIDs 3 and
            // 5 produce a list of two logins, and the list box shows their UserName values.
            BELLATORLogins users=new BELLATORLogins();
            foreach(BELLATORUserRoleMapping map in userRoleMappings) 
            {
                users.Add(_bellatorLogins.GetBELLATORLoginObjFromID(map.UID));
            }
            // DisplayMember and ValueMember are set after DataSource and name properties of the
            // login objects.
            lstUsers.DataSource=users;                   
            lstUsers.DisplayMember="UserName";
            lstUsers.ValueMember="UserID";


            // collects the DB tables and screens accessible by the current role
            objAccessibleDBs=new AccessControlDBEntities();
            objAccessibleUIs=new AccessControlUIEntities();

            // A linear scan copies each entry whose RoleID equals the role's ID. For example,
            // entries for roles 1, 2 and 1 with role ID 1 give two rows. The subset holds the same
            // entity objects, so a selected row can later be removed from the full collection by
            // reference.
            foreach(AccessControlDBEntity entity in _AccessControlDBEntities) {
                if (entity.RoleID==_role.ID){
                    objAccessibleDBs.Add(entity);
                }
            }

            foreach(AccessControlUIEntity entity in _AccessControlUIEntities) {
                if (entity.RoleID==_role.ID) objAccessibleUIs.Add(entity);
            }
            // Rebinding replaces both grids' data sources with the new subsets, so BindingContext
            // lookups made after this return a fresh CurrencyManager.
            bindGrids(objAccessibleDBs,objAccessibleUIs);
        }


        #region ILRRUIContainer Members

        /// <summary>
        /// This declares a new Refresh rather than overriding Control.Refresh. A call through this
        /// class or ILRRUIContainer does nothing, while a call through a Control reference still
        /// repaints.
        /// </summary>
        public void Refresh()
        {
        }

        public void Properties()
        {
        }

        public void Delete()
        {
        }

        /// <summary>
        /// All three Supports methods return false, to match the empty Refresh, Properties and
        /// Delete bodies.
        /// </summary>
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
        /// Gets the CurrencyManager for the exact list object bound to the grid, so Current is the
        /// highlighted AccessControlDBEntity. The user must answer Yes before anything is removed.
        /// </summary>
        private void mnuDeleteTable_Click(object sender, System.EventArgs e)
        {
            CurrencyManager cm;
            cm = (CurrencyManager)this.BindingContext[gridAccessibleDBs.DataSource];
            AccessControlDBEntity accControDBEntity=cm.Current as AccessControlDBEntity;

            if (accControDBEntity!=null) {
                DialogResult result=MessageBox.Show("Do you want to delete the selected record ? ","Message",MessageBoxButtons.YesNo,MessageBoxIcon.Question);
                if (result==DialogResult.Yes){
                    // The entry is removed from the full collection, and only its pending changes
                    // are committed. The data is then reloaded so the grid no longer lists the row.
                    _AccessControlDBEntities.Remove(accControDBEntity);
                    // After Remove, GetChanges holds the pending removal. A commit is sent only
                    // when at least one change exists, and only the changes are passed to
                    // CommitCollection.
                    if(_AccessControlDBEntities.GetChanges().Count >0)
                    {
                        _bellatorApp.DBManagerObj.CommitCollection(_AccessControlDBEntities.GetChanges());
                        _AccessControlDBEntities.RefreshCollection();
                    }
                    // Reloading replaces every collection and rebinds the grids, so the deleted
                    // row disappears from the display.
                    InitDataSource();
                    SetData();
                    MessageBox.Show("Record Deleted Successfully","Message",MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
                }
                else {
                }
            }
        }

        /// <summary>
        /// Same flow as mnuDeleteTable_Click, but it works on the screens grid and the full
        /// AccessControlUIEntities collection.
        /// </summary>
        private void mnuDeleteScreen_Click(object sender, System.EventArgs e)
        {
            CurrencyManager cm;
            cm = (CurrencyManager)this.BindingContext[gridAccessibleUIs.DataSource];
            AccessControlUIEntity accControlUIEntity=cm.Current as AccessControlUIEntity;

            //User needs to know that he is deleting the record so ask him 
            //a confirmation
            if (accControlUIEntity!=null) {
                DialogResult result=MessageBox.Show("Do you want to delete the selected record ? ","Message",MessageBoxButtons.YesNo,MessageBoxIcon.Question);
                if (result==DialogResult.Yes){
                    // Same as the DB delete: the entry is removed from the full UI collection,
                    // only its changes are committed, and the data is then reloaded.
                    _AccessControlUIEntities.Remove(accControlUIEntity);
                    if(_AccessControlUIEntities.GetChanges().Count >0)
                    {
                        _bellatorApp.DBManagerObj.CommitCollection(_AccessControlUIEntities.GetChanges());
                        _AccessControlUIEntities.RefreshCollection();
                    }
                    InitDataSource();
                    SetData();
                    MessageBox.Show("Record Deleted Successfully","Message",MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
                }
                else {
                }
            }
        }

        /// <summary>
        /// The edit is offered only when the grid has a current position. A null or empty
        /// permission string is shown to ChangePermissionsDialog as "Not Assigned". The DB entity
        /// is passed second and null third, which tells that dialog which kind of entry it is
        /// editing.
        /// </summary>
        private void mnuEditPermissionsDB_Click(object sender, System.EventArgs e)
        {
            CurrencyManager cm;
            cm = (CurrencyManager)this.BindingContext[gridAccessibleDBs.DataSource];
            if (cm.Position!=-1){
                AccessControlDBEntity accControlDBEntity=cm.Current as AccessControlDBEntity;
                if (accControlDBEntity!=null) {
                    string permissions=accControlDBEntity.AccessPermissions;
                    if ((permissions==null) || (permissions=="")) permissions="Not Assigned";
                    ChangePermissionsDialog dialog=new ChangePermissionsDialog(permissions,accControlDBEntity,null);
                    dialog.ShowDialog(this);
                }
            }
            // This reload runs even when no row was selected or the dialog made no change, so any
            // edit saved by the dialog shows up in the grid.
            InitDataSource();
            SetData();
        }

        /// <summary>
        /// Same as the DB edit, except the UI entity is passed in the third argument and null in
        /// the second.
        /// </summary>
        private void mnuEditPermissionsUI_Click(object sender, System.EventArgs e)
        {
            CurrencyManager cm;
            cm = (CurrencyManager)this.BindingContext[gridAccessibleUIs.DataSource];
            if (cm.Position!=-1){
                AccessControlUIEntity accControlUIEntity=cm.Current as AccessControlUIEntity;
                if (accControlUIEntity!=null){
                    string permissions=accControlUIEntity.AccessPermissions;
                    if ((permissions==null) || (permissions=="")) permissions="Not Assigned";
                    ChangePermissionsDialog dialog=new ChangePermissionsDialog(permissions,null,accControlUIEntity);
                    dialog.ShowDialog(this);
                }
            }
            InitDataSource();
            SetData();
        }

        /// <summary>
        /// Refresh runs only the full reload, InitDataSource then SetData. Both grids and the
        /// General tab are rebuilt, not just the screens grid.
        /// </summary>
        private void mnuRefreshUIs_Click(object sender, System.EventArgs e)
        {
            InitDataSource();
            SetData();
        }

        /// <summary>
        /// Same full reload as the screens refresh. Both grids and the user list are rebuilt from
        /// the database.
        /// </summary>
        private void mnuRefreshDB_Click(object sender, System.EventArgs e)
        {
            InitDataSource();
            SetData();
        }

	}
}
