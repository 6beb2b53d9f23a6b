/*
 * Edits the permission string of one access-control entry chosen by the caller. The constructor
 * shows the current value, takes the application object from AppDomain data "AppObject" and loads
 * fresh DB and UI entity collections through its DBManagerObj. Apply joins the selected list
 * letters, writes them to the copy in the collection with the same ID, commits the collection's
 * changes and refreshes it. The DB entity takes precedence: the UI entity is edited only when no
 * DB entity was passed. The dialog closes after Apply in every case.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using System.Data.SqlClient;
using System.Data;
using Valnoria.LightRidge.BusinessObjects;

namespace Valnoria.LightRidge.ApplicationManager
{
	/// <summary>
	/// Summary description for ChangePermissionsDialog.
	/// </summary>
	public class ChangePermissionsDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button btnApply;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label lblPermission;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ListBox lstBoxPermissions;
		private BELLATORApp _bellatorApp;
		/// <summary>
		/// The entities passed in are used only for their ID; edits go to the matching objects in
		/// the loaded collections.
		/// </summary>
		private Valnoria.AccessControl.Model.AccessControlDBEntity bellatorAccessControlDBEntity;
		private Valnoria.AccessControl.Model.AccessControlUIEntity bellatorAccessControlUIEntity;
		/// <summary>
		/// Rebuilt by InitDataSource; these are what Apply edits and commits.
		/// </summary>
		private Valnoria.AccessControl.Model.AccessControlDBEntities bellatorAccessControlDBEntities;
		private Valnoria.AccessControl.Model.AccessControlUIEntities bellatorAccessControlUIEntities;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The "AppObject" domain data must hold an BELLATORApp before this dialog is built. If it does
		/// not, _bellatorApp is null and InitDataSource throws.
		/// </summary>
		public ChangePermissionsDialog(string accessPermission, Valnoria.AccessControl.Model.AccessControlDBEntity accessControlDBEntity, Valnoria.AccessControl.Model.AccessControlUIEntity accessControlUIEntity)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// InitializeComponent must run first because it creates lblPermission.
			lblPermission.Text = accessPermission;
			bellatorAccessControlDBEntity = accessControlDBEntity;
			bellatorAccessControlUIEntity = accessControlUIEntity;

			_bellatorApp= ((AppDomain.CurrentDomain.GetData("AppObject")))  as BELLATORApp;
			InitDataSource();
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ChangePermissionsDialog));
			this.btnApply = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.lblPermission = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.label2 = new System.Windows.Forms.Label();
			this.lstBoxPermissions = new System.Windows.Forms.ListBox();
			this.SuspendLayout();
			// 
			// btnApply
			// 
			this.btnApply.Location = new System.Drawing.Point(184, 200);
			this.btnApply.Name = "btnApply";
			this.btnApply.TabIndex = 34;
			this.btnApply.Text = "Apply";
			this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(112, 16);
			this.label1.TabIndex = 35;
			this.label1.Text = "Curent Permission :";
			// 
			// lblPermission
			// 
			this.lblPermission.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblPermission.Location = new System.Drawing.Point(120, 8);
			this.lblPermission.Name = "lblPermission";
			this.lblPermission.Size = new System.Drawing.Size(120, 16);
			this.lblPermission.TabIndex = 36;
			this.lblPermission.Text = "Not Assigned";
			// 
			// panel1
			// 
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(266, 32);
			this.panel1.TabIndex = 37;
			// 
			// splitter1
			// 
			this.splitter1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitter1.Location = new System.Drawing.Point(0, 32);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(266, 3);
			this.splitter1.TabIndex = 38;
			this.splitter1.TabStop = false;
			// 
			// label2
			// 
			this.label2.Dock = System.Windows.Forms.DockStyle.Top;
			this.label2.Location = new System.Drawing.Point(0, 35);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(266, 24);
			this.label2.TabIndex = 39;
			this.label2.Text = "Select Permissions :";
			// 
			// lstBoxPermissions
			// 
			this.lstBoxPermissions.BackColor = System.Drawing.Color.White;
			this.lstBoxPermissions.Dock = System.Windows.Forms.DockStyle.Top;
			this.lstBoxPermissions.Items.AddRange(new object[] {
                "C",
                "U",
                "D",
                "A"});
			this.lstBoxPermissions.Location = new System.Drawing.Point(0, 59);
			this.lstBoxPermissions.Name = "lstBoxPermissions";
			this.lstBoxPermissions.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.lstBoxPermissions.Size = new System.Drawing.Size(266, 134);
			this.lstBoxPermissions.TabIndex = 40;
			// 
			// ChangePermissionsDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(266, 232);
			this.Controls.Add(this.lstBoxPermissions);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.lblPermission);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.btnApply);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "ChangePermissionsDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Edit Permissions";
			this.ResumeLayout(false);
		}
		#endregion

		#region Methods

		/// <summary>
		/// Clears any earlier collections, replaces them with new ones and fills both through
		/// PopulateCollection with false. It relies on _bellatorApp being set first.
		/// </summary>
		private void InitDataSource()
		{
			if(bellatorAccessControlDBEntities != null)
				bellatorAccessControlDBEntities.Clear();

			if(bellatorAccessControlUIEntities != null)
				bellatorAccessControlUIEntities.Clear();

			bellatorAccessControlDBEntities = new Valnoria.AccessControl.Model.AccessControlDBEntities();
			bellatorAccessControlUIEntities = new Valnoria.AccessControl.Model.AccessControlUIEntities();

            _bellatorApp.DBManagerObj.PopulateCollection(bellatorAccessControlDBEntities,false);
            _bellatorApp.DBManagerObj.PopulateCollection(bellatorAccessControlUIEntities,false);
		}
		#endregion

		#region Events

		private void btnApply_Click(object sender, System.EventArgs e)
		{
			if(this.bellatorAccessControlDBEntity != null)
			{
				Valnoria.AccessControl.Model.AccessControlDBEntity accessControlDBEntity = this.bellatorAccessControlDBEntities.GetAccessControlDBEntityObjFromID(this.bellatorAccessControlDBEntity.ID);
			
				//Formatting PermissionName
                string permissionName = null;
                // Selected letters are joined with no separator, so selecting C and D stores "CD".
                for (int i = 0; i < this.lstBoxPermissions.SelectedItems.Count; i++)
                {
                    permissionName += this.lstBoxPermissions.GetItemText(this.lstBoxPermissions.SelectedItems[i]);
                }

                // Concatenating onto a null string treats it as empty, so permissionName stays
                // null only when nothing is selected; the entity is then left unchanged.
                if (permissionName != null)
                {
                    accessControlDBEntity.AccessPermissions = permissionName;

                    // Only a collection that reports changes is committed, and the refresh runs
                    // only after a commit.
                    if (this.bellatorAccessControlDBEntities.GetChanges().Count > 0)
                    {
                        this._bellatorApp.DBManagerObj.CommitCollection(this.bellatorAccessControlDBEntities.GetChanges());

                        this.bellatorAccessControlDBEntities.RefreshCollection();
                    }
                }
			}
			else if(this.bellatorAccessControlUIEntity != null)
			{
				Valnoria.AccessControl.Model.AccessControlUIEntity accessControlUIEntity = this.bellatorAccessControlUIEntities.GetAccessControlUIEntityObjFromID(this.bellatorAccessControlUIEntity.ID);
			
				//Formatting PermissionName
				string permissionName = null;
				for(int i = 0; i < this.lstBoxPermissions.SelectedItems.Count; i++)
				{
					permissionName += this.lstBoxPermissions.GetItemText(this.lstBoxPermissions.SelectedItems[i]);
				}

				// As in the DB branch, when nothing is selected the UI entity is left unchanged.
				if(permissionName != null)
					accessControlUIEntity.AccessPermissions = permissionName;

				// Unlike the DB branch, this check runs whether or not a permission was selected.
				if(this.bellatorAccessControlUIEntities.GetChanges().Count > 0)
				{
                    this._bellatorApp.DBManagerObj.CommitCollection(this.bellatorAccessControlUIEntities.GetChanges());

                    this.bellatorAccessControlUIEntities.RefreshCollection();
				}
			}

			// Also reached when neither entity was passed, in which case nothing is saved.
			this.Close();
		}

		#endregion
	}
}
