/*
 * Dialog that lists the application's logins so one can be chosen. The constructor takes the
 * application object from the AppDomain data slot "AppObject". It loads every login through the
 * database manager and adds a list item for each login except the one whose UserID matches the
 * access-control model's. Each item's Tag holds its login object. OK copies the first selected
 * login into SelectedUser.
 */
using System;
using System.Data;
using System.Drawing;
using System.CodeDom.Compiler;
using System.Windows.Forms;
using System.ComponentModel;
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Syncfusion.Grouping;

using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.PEAdvisor;
using Valnoria.LightRidge.PEAdvisor.UserControls;

using Valnoria.Utils;

namespace Valnoria.LightRidge.PEAdvisor.SharingPermissions
{
	/// <summary>
	/// Summary description for AddUserForm.
	/// </summary>
	public class AddUserForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblUser;
		private System.Windows.Forms.Panel pnlUsers;
		private System.Windows.Forms.ListView listViewUsers;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.ColumnHeader colHeaderUsers;

        /// <summary>
        /// Supplies the database manager, the current user's ID and the main frame's image list, so
        /// it must be set before InitDataSource and BindListViewUsers run.
        /// </summary>
        private BELLATORApp _bellatorApp;        
        private BELLATORLogins _bellatorLogins;
        /// <summary>
        /// Null unless OK was clicked with an item selected.
        /// </summary>
        private BELLATORLogin _selectedUser;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// InitDataSource needs _bellatorApp, so the application object must be fetched before it.
		/// </summary>
		public AddUserForm()
		{
			// Required for Windows Form Designer support
			InitializeComponent();
			InternationalizationUtils.GetControlText(this,null);
            _bellatorApp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
            InitDataSource();
            BindListViewUsers();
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(AddUserForm));
            this.lblUser = new System.Windows.Forms.Label();
            this.pnlUsers = new System.Windows.Forms.Panel();
            this.listViewUsers = new System.Windows.Forms.ListView();
            this.colHeaderUsers = new System.Windows.Forms.ColumnHeader();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.pnlUsers.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblUser
            // 
            this.lblUser.Location = new System.Drawing.Point(8, 8);
            this.lblUser.Name = "lblUser";
            this.lblUser.Size = new System.Drawing.Size(100, 16);
            this.lblUser.TabIndex = 0;
            this.lblUser.Tag = "SID_SELECT_USER";
            // 
            // pnlUsers
            // 
            this.pnlUsers.Controls.Add(this.listViewUsers);
            this.pnlUsers.Location = new System.Drawing.Point(8, 32);
            this.pnlUsers.Name = "pnlUsers";
            this.pnlUsers.Size = new System.Drawing.Size(392, 144);
            this.pnlUsers.TabIndex = 2;
            // 
            // listViewUsers
            // 
            this.listViewUsers.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colHeaderUsers});
            this.listViewUsers.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewUsers.Location = new System.Drawing.Point(0, 0);
            this.listViewUsers.Name = "listViewUsers";
            this.listViewUsers.Size = new System.Drawing.Size(392, 144);
            this.listViewUsers.TabIndex = 1;
            this.listViewUsers.View = System.Windows.Forms.View.SmallIcon;
            // 
            // colHeaderUsers
            // 
            this.colHeaderUsers.Width = 388;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnOk);
            this.panel1.Controls.Add(this.btnCancel);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 180);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(408, 40);
            this.panel1.TabIndex = 3;
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(248, 8);
            this.btnOk.Name = "btnOk";
            this.btnOk.TabIndex = 1;
            this.btnOk.Tag = "SID_OK";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(328, 8);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.TabIndex = 0;
            this.btnCancel.Tag = "SID_CANCEL";
            // 
            // AddUserForm
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(408, 220);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.pnlUsers);
            this.Controls.Add(this.lblUser);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddUserForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Tag = "SID_ADD_USER";
            this.pnlUsers.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion


        private void btnOk_Click(object sender, EventArgs e)
        {
            if (listViewUsers.SelectedItems.Count > 0)
            {
                // The Tag holds the BELLATORLogin set in BindListViewUsers; only the first selected
                // item is used, and SelectedUser stays null if none is picked.
                this.SelectedUser = listViewUsers.SelectedItems[0].Tag as BELLATORLogin;
            }
        }

        private void BindListViewUsers() {
            // The image list must be assigned before items are added, because each item's image is
            // given as an index into this list.
            listViewUsers.SmallImageList = _bellatorApp.MainFrame.ImageList3;
            listViewUsers.ArrangeIcons(System.Windows.Forms.ListViewAlignment.Top);
            foreach (BELLATORLogin user in _bellatorLogins)
            {
                // The signed-in user is left out, so the list holds only other logins. If no other
                // login exists, the list stays empty.
                if (user.UserID != _bellatorApp.DBManagerObj.AccessControlModel.UserID)
                {
                    ListViewItem lItem = new ListViewItem(user.UserName, (int)ResIconIndex.User_Model);
                    lItem.Tag = user;
                    listViewUsers.Items.Add(lItem);
                }
            }
        }

        /// <summary>
        /// Always builds a new collection and fills it through PopulateCollection. Any earlier
        /// collection is cleared first.
        /// </summary>
        private void InitDataSource()
        {
            if (_bellatorLogins != null)
                _bellatorLogins.Clear();
            _bellatorLogins = new BELLATORLogins();            
            _bellatorApp.DBManagerObj.PopulateCollection(_bellatorLogins);
        }
        
        /// <summary>
        /// Callers read this after the dialog closes. It is null after Cancel or after OK with no
        /// selection.
        /// </summary>
        public BELLATORLogin SelectedUser
        {
            get
            {
                return _selectedUser;
            }
            set
            {
                _selectedUser = value;
            }
        }        
	}
}
