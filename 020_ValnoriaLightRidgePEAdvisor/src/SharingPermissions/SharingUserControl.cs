/*
 * Edits the view-sharing permissions of one view through a list of roles and users and a three-row
 * grid of FullControl, Change and Read checkboxes. InitializeControl loads roles, sharings,
 * user-role mappings and logins through DBManagerObj, fills the list, then builds the grid table.
 * Selecting a list item copies the matching sharing into the grid. A mouse-up in the Allow column
 * toggles a row, carries the change to the neighbouring rows and writes the three flags into the
 * matching sharing, with a user's flags capped by the sharing of that user's role. The add button
 * adds only user items, and the remove button removes only user items.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Drawing;

using Valnoria.LightRidge.BusinessObjects;
using Valnoria.Utils.MessageDispatcher;
using LightRidgeApplication = Valnoria.LightRidge.PEAdvisor;

namespace Valnoria.LightRidge.PEAdvisor.SharingPermissions
{
	/// <summary>
	/// Lists the roles and the users that have a sharing on ViewID, and shows three permission rows
	/// for the selected item. Edits are kept in _bellatorViewSharings and reach the database only
	/// through Save or ApplyPermissions.
	/// </summary>
	public class SharingUserControl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Label lblRoles;
		private System.Windows.Forms.Panel pnlLblRoles;
		private System.Windows.Forms.Panel pnlUsersAndRoles;
		private System.Windows.Forms.ListView listViewUsersAndRoles;
		private System.Windows.Forms.Panel pnlAddRmvUser;
		private System.Windows.Forms.Panel pnlPermissions;
		private System.Windows.Forms.Button btnRemoveRole;
		private LightRidgeApplication.BELLATORApp _bellatorApp;
		private System.Windows.Forms.ColumnHeader colHeaderRoles;
		private System.Windows.Forms.Button btnAddRole;
		private System.Windows.Forms.Label lblPermissions;
		private System.Windows.Forms.Label lblAllow;
		private System.Windows.Forms.DataGrid dataGridPermissions;
		private System.Windows.Forms.DataGridTableStyle dataGridTableStyle1;
		/// <summary>
		/// Every role is listed, whether or not it has a sharing for ViewID.
		/// </summary>
		private BELLATORRoles _bellatorRoles;
		private BELLATORViewSharings _bellatorViewSharings;
		private BELLATORViewSharings _bellatorTempViewSharings = new BELLATORViewSharings();
		/// <summary>
		/// Used only to find the role of a user, whose sharing for ViewID then caps that user's
		/// permissions.
		/// </summary>
		private BELLATORUserRoleMappings _bellatorUserRoleMappings;
		/// <summary>
		/// The last highlighted item, whose back colour is reset when another item is selected.
		/// </summary>
		private System.Windows.Forms.ListViewItem prevSelectedItem;
		private string _viewID;
		/// <summary>
		/// Resolves the UserID of each user sharing into the login that is shown and stored in the
		/// list item.
		/// </summary>
		private BELLATORLogins _bellatorLogins;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public SharingUserControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblRoles = new System.Windows.Forms.Label();
			this.pnlLblRoles = new System.Windows.Forms.Panel();
			this.pnlUsersAndRoles = new System.Windows.Forms.Panel();
			this.listViewUsersAndRoles = new System.Windows.Forms.ListView();
			this.colHeaderRoles = new System.Windows.Forms.ColumnHeader();
			this.pnlAddRmvUser = new System.Windows.Forms.Panel();
			this.lblAllow = new System.Windows.Forms.Label();
			this.lblPermissions = new System.Windows.Forms.Label();
			this.btnAddRole = new System.Windows.Forms.Button();
			this.btnRemoveRole = new System.Windows.Forms.Button();
			this.pnlPermissions = new System.Windows.Forms.Panel();
			this.dataGridPermissions = new System.Windows.Forms.DataGrid();
			this.dataGridTableStyle1 = new System.Windows.Forms.DataGridTableStyle();
			this.pnlLblRoles.SuspendLayout();
			this.pnlUsersAndRoles.SuspendLayout();
			this.pnlAddRmvUser.SuspendLayout();
			this.pnlPermissions.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataGridPermissions)).BeginInit();
			this.SuspendLayout();
			// 
			// lblRoles
			// 
			this.lblRoles.Location = new System.Drawing.Point(8, 16);
			this.lblRoles.Name = "lblRoles";
			this.lblRoles.Size = new System.Drawing.Size(144, 16);
			this.lblRoles.TabIndex = 0;
			this.lblRoles.Tag = "SID_ROLES";
			// 
			// pnlLblRoles
			// 
			this.pnlLblRoles.Controls.Add(this.lblRoles);
			this.pnlLblRoles.Location = new System.Drawing.Point(8, 8);
			this.pnlLblRoles.Name = "pnlLblRoles";
			this.pnlLblRoles.Size = new System.Drawing.Size(376, 40);
			this.pnlLblRoles.TabIndex = 2;
			// 
			// pnlUsersAndRoles
			// 
			this.pnlUsersAndRoles.Controls.Add(this.listViewUsersAndRoles);
			this.pnlUsersAndRoles.Location = new System.Drawing.Point(8, 48);
			this.pnlUsersAndRoles.Name = "pnlUsersAndRoles";
			this.pnlUsersAndRoles.Size = new System.Drawing.Size(376, 112);
			this.pnlUsersAndRoles.TabIndex = 3;
			// 
			// listViewUsersAndRoles
			// 
			this.listViewUsersAndRoles.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																									 this.colHeaderRoles});
			this.listViewUsersAndRoles.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listViewUsersAndRoles.Location = new System.Drawing.Point(0, 0);
			this.listViewUsersAndRoles.MultiSelect = false;
			this.listViewUsersAndRoles.Name = "listViewUsersAndRoles";
			this.listViewUsersAndRoles.Size = new System.Drawing.Size(376, 112);
			this.listViewUsersAndRoles.TabIndex = 0;
			this.listViewUsersAndRoles.View = System.Windows.Forms.View.SmallIcon;
			this.listViewUsersAndRoles.SelectedIndexChanged += new System.EventHandler(this.listViewUsersAndRoles_SelectedIndexChanged);
			// 
			// colHeaderRoles
			// 
			this.colHeaderRoles.Width = 376;
			// 
			// pnlAddRmvUser
			// 
			this.pnlAddRmvUser.Controls.Add(this.lblAllow);
			this.pnlAddRmvUser.Controls.Add(this.lblPermissions);
			this.pnlAddRmvUser.Controls.Add(this.btnAddRole);
			this.pnlAddRmvUser.Controls.Add(this.btnRemoveRole);
			this.pnlAddRmvUser.Location = new System.Drawing.Point(8, 160);
			this.pnlAddRmvUser.Name = "pnlAddRmvUser";
			this.pnlAddRmvUser.Size = new System.Drawing.Size(376, 64);
			this.pnlAddRmvUser.TabIndex = 4;
			// 
			// lblAllow
			// 
			this.lblAllow.Location = new System.Drawing.Point(312, 40);
			this.lblAllow.Name = "lblAllow";
			this.lblAllow.Size = new System.Drawing.Size(40, 16);
			this.lblAllow.TabIndex = 3;
			this.lblAllow.Tag = "SID_ALLOW";
			// 
			// lblPermissions
			// 
			this.lblPermissions.Location = new System.Drawing.Point(8, 40);
			this.lblPermissions.Name = "lblPermissions";
			this.lblPermissions.Size = new System.Drawing.Size(144, 16);
			this.lblPermissions.TabIndex = 2;
			this.lblPermissions.Tag = "SID_PERMISSIONS_LABEL";
			// 
			// btnAddRole
			// 
			this.btnAddRole.Location = new System.Drawing.Point(216, 8);
			this.btnAddRole.Name = "btnAddRole";
			this.btnAddRole.TabIndex = 1;
			this.btnAddRole.Tag = "SID_ADD";
			this.btnAddRole.Click += new System.EventHandler(this.btnAddRole_Click);
			// 
			// btnRemoveRole
			// 
			this.btnRemoveRole.Enabled = false;
			this.btnRemoveRole.Location = new System.Drawing.Point(296, 8);
			this.btnRemoveRole.Name = "btnRemoveRole";
			this.btnRemoveRole.TabIndex = 0;
			this.btnRemoveRole.Tag = "SID_DEL";
			this.btnRemoveRole.Click += new System.EventHandler(this.btnRemoveRole_Click);
			// 
			// pnlPermissions
			// 
			this.pnlPermissions.Controls.Add(this.dataGridPermissions);
			this.pnlPermissions.Location = new System.Drawing.Point(8, 224);
			this.pnlPermissions.Name = "pnlPermissions";
			this.pnlPermissions.Size = new System.Drawing.Size(376, 144);
			this.pnlPermissions.TabIndex = 5;
			// 
			// dataGridPermissions
			// 
			this.dataGridPermissions.BackgroundColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.dataGridPermissions.CaptionBackColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.dataGridPermissions.CaptionVisible = false;
			this.dataGridPermissions.ColumnHeadersVisible = false;
			this.dataGridPermissions.DataMember = "";
			this.dataGridPermissions.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dataGridPermissions.ForeColor = System.Drawing.Color.Black;
			this.dataGridPermissions.GridLineColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.dataGridPermissions.GridLineStyle = System.Windows.Forms.DataGridLineStyle.None;
			this.dataGridPermissions.HeaderForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.dataGridPermissions.LinkColor = System.Drawing.SystemColors.ControlLightLight;
			this.dataGridPermissions.Location = new System.Drawing.Point(0, 0);
			this.dataGridPermissions.Name = "dataGridPermissions";
			this.dataGridPermissions.ParentRowsForeColor = System.Drawing.SystemColors.InactiveBorder;
			this.dataGridPermissions.RowHeadersVisible = false;
			this.dataGridPermissions.SelectionBackColor = System.Drawing.SystemColors.ActiveBorder;
			this.dataGridPermissions.SelectionForeColor = System.Drawing.Color.Silver;
			this.dataGridPermissions.Size = new System.Drawing.Size(376, 144);
			this.dataGridPermissions.TabIndex = 0;
			this.dataGridPermissions.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
																											this.dataGridTableStyle1});
			this.dataGridPermissions.MouseUp += new System.Windows.Forms.MouseEventHandler(this.dataGridPermissions_MouseUp);
			// 
			// dataGridTableStyle1
			// 
			this.dataGridTableStyle1.AllowSorting = false;
			this.dataGridTableStyle1.ColumnHeadersVisible = false;
			this.dataGridTableStyle1.DataGrid = this.dataGridPermissions;
			this.dataGridTableStyle1.GridLineColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.dataGridTableStyle1.GridLineStyle = System.Windows.Forms.DataGridLineStyle.None;
			this.dataGridTableStyle1.HeaderBackColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.dataGridTableStyle1.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGridTableStyle1.MappingName = "Permissions";
			this.dataGridTableStyle1.RowHeadersVisible = false;
			this.dataGridTableStyle1.SelectionBackColor = System.Drawing.SystemColors.ActiveCaptionText;
			// 
			// SharingUserControl
			// 
			this.Controls.Add(this.pnlPermissions);
			this.Controls.Add(this.pnlAddRmvUser);
			this.Controls.Add(this.pnlUsersAndRoles);
			this.Controls.Add(this.pnlLblRoles);
			this.Name = "SharingUserControl";
			this.Size = new System.Drawing.Size(392, 376);
			this.pnlLblRoles.ResumeLayout(false);
			this.pnlUsersAndRoles.ResumeLayout(false);
			this.pnlAddRmvUser.ResumeLayout(false);
			this.pnlPermissions.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dataGridPermissions)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void BindListViewUsersAndRoles()
		{
			listViewUsersAndRoles.SmallImageList = _bellatorApp.MainFrame.ImageList3;
			listViewUsersAndRoles.ArrangeIcons(System.Windows.Forms.ListViewAlignment.Top);

			//Bind the roles
			foreach(BELLATORRole role in _bellatorRoles)
			{
				System.Windows.Forms.ListViewItem item = new System.Windows.Forms.ListViewItem(role.RoleName,65);
				ListItem tmpItem = new ListItem();
				tmpItem.ItemType = "Role";
				tmpItem.ItemObject = role;
				item.Tag = tmpItem;
				listViewUsersAndRoles.Items.Add(item);
			}
			
			//Bind the users
			BELLATORViewSharings views = _bellatorViewSharings.GetViewSharingsByViewID(this.ViewID);
			foreach(BELLATORViewSharing view in views)
			{
				// Roles are already listed from _bellatorRoles, so only user sharings add items here. A
				// sharing whose login is not found is skipped.
				if(!view.IsRole)
				{
					BELLATORLogin login = _bellatorLogins.GetBELLATORLoginObjFromID(view.UserID);
					if(login != null)
					{
						System.Windows.Forms.ListViewItem item = new System.Windows.Forms.ListViewItem(login.UserName,66);
						ListItem tmpItem = new ListItem();
						tmpItem.ItemType = "User";
						tmpItem.ItemObject = login;
						item.Tag = tmpItem;
						listViewUsersAndRoles.Items.Add(item);
						// The remove button is enabled once any user item exists, because only
						// user items can be removed.
						btnRemoveRole.Enabled = true;
					}
				}
			}
			// Roles are added before users, so when any role exists the item selected first is a
			// role.
			if(listViewUsersAndRoles.Items.Count > 0)
				listViewUsersAndRoles.Items[0].Selected = true;
		}

		private void BindUserPermissions()
		{
			// The table name matches the MappingName of dataGridTableStyle1, so that style, with
			// its hidden headers, applies to this table.
			DataTable dt = new DataTable("Permissions");
			dt.Columns.Add(new DataColumn("Name",typeof(String)));
			dt.Columns.Add(new DataColumn("Allow",typeof(bool)));

			DataRow dr;
			// Rows run from strongest to weakest: 0 FullControl, 1 Change, 2 Read. Every other
			// method reads view[0], view[1] and view[2] in this order, and the cascade in
			// dataGridPermissions_MouseUp depends on it.
			for(int i=0 ; i<3 ; i++)
			{
				dr = dt.NewRow();
				if(i == 0)
					dr[0] = "FullControl";
				if(i == 1)
					dr[0] = "Change";
				if(i == 2)
					dr[0] = "Read";
				dr[1] = false;
				dt.Rows.Add(dr);
			}

			DataView view = new DataView(dt);
			dataGridPermissions.DataSource = view;
			// With AllowNew false the grid shows no empty add row, so the view holds only these
			// three rows.
			view.AllowNew = false;

			// The column styles are found by the table's column names. The Name column is
			// read-only, and 290 plus 76 pixels fill most of the 376-pixel grid.
			DataGridTextBoxColumn col1 = dataGridPermissions.TableStyles[0].GridColumnStyles["Name"] as DataGridTextBoxColumn;
			col1.MappingName = "Name";
			col1.Width = 290;
			col1.ReadOnly = true;

			DataGridBoolColumn col2 = dataGridPermissions.TableStyles[0].GridColumnStyles["Allow"] as DataGridBoolColumn;
			col2.AllowNull = false;
			col2.MappingName = "Allow";
			col2.Width = 76;
			col2.ReadOnly = false;
		}

		private void InitDataSource()
		{
			// The old collections are cleared before new ones replace them, so a second
			// InitializeControl call reloads all four from the database.
			if(this._bellatorRoles != null)
				this._bellatorRoles.Clear();
			if(_bellatorViewSharings != null)
				_bellatorViewSharings.Clear();
			if(_bellatorUserRoleMappings != null)
				_bellatorUserRoleMappings.Clear();
			if(_bellatorLogins != null)
				_bellatorLogins.Clear();

			_bellatorRoles = new BELLATORRoles();
			this._bellatorApp.DBManagerObj.PopulateCollection(_bellatorRoles);

			_bellatorViewSharings = new BELLATORViewSharings();
			_bellatorApp.DBManagerObj.PopulateCollection(_bellatorViewSharings,"",false,true);

			_bellatorUserRoleMappings = new BELLATORUserRoleMappings();
			_bellatorApp.DBManagerObj.PopulateCollection(_bellatorUserRoleMappings);

			_bellatorLogins = new BELLATORLogins();
			_bellatorApp.DBManagerObj.PopulateCollection(_bellatorLogins);
		}


		public void InitializeControl()
		{
			// If "AppObject" is not set, _bellatorApp is null and InitDataSource throws. ViewID must be
			// set before this call because the binding filters on it.
			_bellatorApp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;

			InitDataSource();

			//Bind the users and roles
			BindListViewUsersAndRoles();
			BindUserPermissions();
		}

		public void ApplyPermissions()
		{
			// The list behind the grid is the DataView that BindUserPermissions set as the
			// DataSource.
			CurrencyManager currencyManager = (CurrencyManager)BindingContext[dataGridPermissions.DataSource];
			DataView view = (DataView)currencyManager.List;

			DataRowView drv1 = view[0];
			DataRowView drv2 = view[1];
			DataRowView drv3 = view[2];

			// Only the selected item's sharing is committed here, and other edits held in
			// _bellatorViewSharings are left for Save.
			if(listViewUsersAndRoles.SelectedItems.Count > 0)
			{
				ListViewItem item = listViewUsersAndRoles.SelectedItems[0];
				BELLATORViewSharings tmpViewSharings = new BELLATORViewSharings();
				ListItem tmpItem = item.Tag as ListItem;
				// A role with no stored sharing commits nothing. A user with none gets a new
				// sharing with all three flags false, so a stored row exists for that user with no
				// permissions.
				if(tmpItem.ItemType == "Role")
				{
					BELLATORRole role = tmpItem.ItemObject as BELLATORRole;
					BELLATORViewSharing viewSharing = this._bellatorViewSharings.GetViewSharingByRoleIDAndViewID(role.ID,this.ViewID);
					if(viewSharing != null)
						tmpViewSharings.Add(viewSharing);
				}
				if(tmpItem.ItemType == "User")
				{
					BELLATORLogin login = tmpItem.ItemObject as BELLATORLogin;
					BELLATORViewSharing viewSharing = this._bellatorViewSharings.GetViewSharingOnlyByUserIDAndViewID(login.UserID,this.ViewID);
					if(viewSharing != null)
						tmpViewSharings.Add(viewSharing);
					else
					{
						viewSharing = new BELLATORViewSharing();
						viewSharing.ViewID = ViewID;
						viewSharing.UserID = login.UserID;
						viewSharing.FullControlPermission = false;
						viewSharing.ChangePermission = false;
						viewSharing.ReadPermission = false;
						tmpViewSharings.Add(viewSharing);
					}
				}
				if(tmpViewSharings.Count > 0)
					this._bellatorApp.DBManagerObj.CommitCollection(tmpViewSharings);

				tmpViewSharings.RefreshCollection();
			}
		}

		/// <summary>
		/// Commits only the changed sharings returned by GetChanges, which can include edits for
		/// items other than the selected one. With no changes, nothing is sent.
		/// </summary>
		public void Save()
		{
			//Save the ViewSharings
			if(_bellatorViewSharings.GetChanges().Count > 0)
				_bellatorApp.DBManagerObj.CommitCollection(_bellatorViewSharings.GetChanges());
		}

		public string ViewID
		{
			get
			{
				return this._viewID;
			}
			set
			{
				this._viewID = value;
			}
		}

		private void dataGridPermissions_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Clicks in the Name column, and clicks made while no list item is selected, change
			// nothing.
			int currentRow = dataGridPermissions.CurrentRowIndex;
			int currentCol = dataGridPermissions.CurrentCell.ColumnNumber;
			if(currentCol == 0)
				return;
			if(listViewUsersAndRoles.SelectedItems.Count <= 0)
				return;

			// The cell under the pointer is flipped here. If the cast or the index fails, the
			// message is shown in a box and the cascade below still runs.
			DataGrid.HitTestInfo dgridHitInfo = dataGridPermissions.HitTest(e.X,e.Y);
			try
			{
				if(dgridHitInfo.Type == DataGrid.HitTestType.Cell)
					dataGridPermissions[dgridHitInfo.Row,dgridHitInfo.Column] = !(bool)dataGridPermissions[dgridHitInfo.Row,dgridHitInfo.Column];
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message);
			}

			// Current is the row of the current cell, so value is that row's Allow state after the
			// flip.
			CurrencyManager currencyManager = (CurrencyManager)BindingContext[dataGridPermissions.DataSource];
			DataView view = (DataView)currencyManager.List;
			DataRowView rowView = currencyManager.Current as DataRowView;

			bool value = (bool)rowView["Allow"];

			// Checking a row checks every weaker row below it, and unchecking a row unchecks every
			// stronger row above it. Example: checking Change (row 1) also checks Read, and
			// unchecking Change also unchecks FullControl.
			for(int i=currentRow; i<3; i++)
			{
				DataRowView drv = view[i];
				if(value)
					drv[currentCol] = true;
			}
			for(int i=currentRow; i>=0; i--)
			{
				DataRowView drv = view[i];
				if(!value)
					drv[currentCol] = false;
			}

			//Check the access and uncheck dependancies
			DataRowView drv1 = view[0];
			DataRowView drv2 = view[1];
			DataRowView drv3 = view[2];

			ListViewItem item = listViewUsersAndRoles.SelectedItems[0];
			ListItem tmpItem = item.Tag as ListItem;
			// A role has no cap. Its sharing is created in _bellatorViewSharings when missing and
			// takes the three grid values as they are.
			if(tmpItem.ItemType == "Role")
			{
				BELLATORRole role = tmpItem.ItemObject as BELLATORRole;
				BELLATORViewSharing viewSharing = this._bellatorViewSharings.GetViewSharingByRoleIDAndViewID(role.ID,this.ViewID);
				if(viewSharing == null)
				{
					viewSharing = new BELLATORViewSharing();
					this._bellatorViewSharings.Add(viewSharing);
				}
				viewSharing.ViewID = ViewID;
				viewSharing.RoleID = role.ID;
				viewSharing.FullControlPermission = (bool)drv1["Allow"];
				viewSharing.ChangePermission = (bool)drv2["Allow"];
				viewSharing.ReadPermission = (bool)drv3["Allow"];
				viewSharing.IsRole = true;
			}
			if(tmpItem.ItemType == "User")
			{
				BELLATORLogin login = tmpItem.ItemObject as BELLATORLogin;
				// The user's role comes from the user-role mapping, and that role's sharing for
				// ViewID sets the most the user may be given.
				BELLATORUserRoleMapping userRoleMapping = this._bellatorUserRoleMappings.GetUserRoleMappingForUserId(login.UserID);
				string roleID = userRoleMapping.RoleID;
				BELLATORViewSharing roleViewSharing = this._bellatorViewSharings.GetViewSharingByRoleIDAndViewID(roleID,this.ViewID);
				bool fullControlRole = false;
				bool changeRole = false;
				bool readRole = false;
				bool access = true;
				// Each branch keeps the flags the role allows and forces the others false, and
				// asking for more than the role has clears access. Example: the role has Change
				// and the user checks FullControl; the cascade checks all three rows, then the
				// flags become false, true, true and the warning is shown.
				if(roleViewSharing != null)
				{
					if(roleViewSharing.FullControlPermission)
					{
						fullControlRole = (bool)drv1["Allow"];
						changeRole = (bool)drv2["Allow"];
						readRole = (bool)drv3["Allow"];
					}
					else if(roleViewSharing.ChangePermission)
					{
						fullControlRole = false;
						if((bool)drv1["Allow"])
							access = false;
						changeRole = (bool)drv2["Allow"];
						readRole = (bool)drv3["Allow"];
					}
					else if(roleViewSharing.ReadPermission)
					{
						fullControlRole = false;
						changeRole = false;
						if((bool)drv1["Allow"] || (bool)drv2["Allow"])
							access = false;
						readRole = (bool)drv3["Allow"];
					}
					else
					{
						fullControlRole = false;
						changeRole = false;
						readRole = false;
						if((bool)drv1["Allow"] || (bool)drv2["Allow"] || (bool)drv3["Allow"])
							access = false;
					}
				}
				else
				{
					//A user whose role has no sharing for this view gets no permissions
					access = false;
				}
				// When the role has no sharing, all three flags stay false and the warning appears
				// on every click.
				if(!access)
				{
					BELLATORMessagBox.ShowMessage("SID_PERMISSIONS","SID_LABEL",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				}

				// The user's own sharing is created when missing, so a click alone adds a user
				// sharing to _bellatorViewSharings, even when every flag ends false.
				BELLATORViewSharing viewSharing = this._bellatorViewSharings.GetViewSharingOnlyByUserIDAndViewID(login.UserID,this.ViewID);
				if(viewSharing == null)
				{
					viewSharing = new BELLATORViewSharing();
					this._bellatorViewSharings.Add(viewSharing);
				}
				viewSharing.ViewID = ViewID;
				viewSharing.UserID = login.UserID;
				viewSharing.FullControlPermission = fullControlRole;
				viewSharing.ChangePermission = changeRole;
				viewSharing.ReadPermission = readRole;

				try
				{
					// Writing the capped values back keeps the grid in step with the stored
					// sharing. AcceptChanges clears the row state, because saving goes through
					// _bellatorViewSharings and not this table.
					drv1[1] = fullControlRole;
					drv2[1] = changeRole;
					drv3[1] = readRole;

					drv1.Row.AcceptChanges();
					drv2.Row.AcceptChanges();
					drv3.Row.AcceptChanges();
				}
				catch
				{
				}
			}
			
			dataGridPermissions.Refresh();
		}

		private void listViewUsersAndRoles_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ListView listView = sender as ListView;
			// The old highlight is removed before the new one is set, so only one item is coloured
			// at a time.
			if(prevSelectedItem != null)
				prevSelectedItem.BackColor = System.Drawing.SystemColors.Window;
			// When the selection becomes empty, the grid keeps its last values.
			if(listView.SelectedItems.Count > 0)
			{
				ListViewItem item = listView.SelectedItems[0];
				if(item != null)
				{
					item.BackColor = SystemColors.ControlLight;
					prevSelectedItem = item;
					CurrencyManager currencyManager = (CurrencyManager)BindingContext[dataGridPermissions.DataSource];
					DataView view = (DataView)currencyManager.List;

					DataRowView drv1 = view[0];
					DataRowView drv2 = view[1];
					DataRowView drv3 = view[2];

					ListItem tmpItem = item.Tag as ListItem;
					BELLATORViewSharing viewSharing = null;
					if(tmpItem.ItemType == "Role")
					{
						BELLATORRole role = tmpItem.ItemObject as BELLATORRole;
						viewSharing = this._bellatorViewSharings.GetViewSharingByRoleIDAndViewID(role.ID,this.ViewID);
					}
					else if(tmpItem.ItemType == "User")
					{
						BELLATORLogin login = tmpItem.ItemObject as BELLATORLogin;
						viewSharing = this._bellatorViewSharings.GetViewSharingOnlyByUserIDAndViewID(login.UserID,this.ViewID);
					}

					// The strongest stored flag decides the grid: FullControl checks all three
					// rows, Change checks Change and Read, and Read checks only Read. No flag, or
					// no sharing at all, clears all three.
					if(viewSharing != null)
					{
						if(viewSharing.FullControlPermission)
						{
							drv1["Allow"] = true;
							drv2["Allow"] = true;
							drv3["Allow"] = true;
						}
						else if(viewSharing.ChangePermission)
						{
							drv2["Allow"] = true;
							drv3["Allow"] = true;
							drv1["Allow"] = false;
						}
						else if(viewSharing.ReadPermission)
						{
							drv3["Allow"] = true;
							drv1["Allow"] = false;
							drv2["Allow"] = false;
						}
						else
						{
							drv1["Allow"] = false;
							drv2["Allow"] = false;
							drv3["Allow"] = false;
						}
					}
					else
					{
						drv1["Allow"] = false;
						drv2["Allow"] = false;
						drv3["Allow"] = false;
					}
					// AcceptChanges leaves the grid rows with no pending edits, because the values
					// are kept only in the sharing objects.
					drv1.Row.AcceptChanges();
					drv2.Row.AcceptChanges();
					drv3.Row.AcceptChanges();
				}
			}
			dataGridPermissions.Refresh();
		}

		private void btnAddRole_Click(object sender, System.EventArgs e)
		{
			AddUserForm userForm = new AddUserForm();

			DialogResult rslt = userForm.ShowDialog();

			if(rslt == DialogResult.OK)
			{
				if(userForm.SelectedUser != null)
				{
					BELLATORLogin login = userForm.SelectedUser;

					// A user already listed, matched by UserName, is not added again, and the
					// dialog then ends with no other change.
					for(int i=0; i<listViewUsersAndRoles.Items.Count; i++)
					{
						ListViewItem item = listViewUsersAndRoles.Items[i];
						ListItem listItem = item.Tag as ListItem;
						if(listItem != null)
						{
							if(listItem.ItemType == "User")
							{
								BELLATORLogin tmpLogin = listItem.ItemObject as BELLATORLogin;
								if(tmpLogin.UserName == login.UserName)
									return;
							}
						}
					}

					// The new item has no sharing yet. One is created when a grid cell is clicked
					// for it or when ApplyPermissions runs with it selected.
					System.Windows.Forms.ListViewItem item1 = new System.Windows.Forms.ListViewItem(login.UserName,66);
					ListItem tmpItem = new ListItem();
					tmpItem.ItemType = "User";
					tmpItem.ItemObject = login;
					item1.Tag = tmpItem;
					listViewUsersAndRoles.Items.Add(item1);
					listViewUsersAndRoles.Items[item1.Index].Selected = true;
					btnRemoveRole.Enabled = true;
				}
			}
		}

		private void btnRemoveRole_Click(object sender, System.EventArgs e)
		{
			if(listViewUsersAndRoles.SelectedItems.Count > 0)
			{
				ListViewItem item = listViewUsersAndRoles.SelectedItems[0];
				ListItem listItem = item.Tag as ListItem;
				// Role items are never removed, and for them only the button's enabled state is
				// recomputed.
				if(listItem != null && listItem.ItemType == "User")
				{
					listViewUsersAndRoles.Items.Remove(item);

					BELLATORLogin login = listItem.ItemObject as BELLATORLogin;
					BELLATORViewSharing viewSharing = this._bellatorViewSharings.GetViewSharingOnlyByUserIDAndViewID(login.UserID,this.ViewID);
					// The grid's Allow column is cleared only when the removed user had a sharing,
					// and that sharing is taken out of _bellatorViewSharings.
					if(viewSharing != null)
					{
						_bellatorViewSharings.Remove(viewSharing);
						dataGridPermissions[0,1] = false;
						dataGridPermissions[1,1] = false;
						dataGridPermissions[2,1] = false;
						dataGridPermissions.Refresh();
					}
				}
				//If no more users are in the listView disable the btnRemove
				bool enableBtn = false;
				// The button stays enabled while at least one user item remains in the list.
				for(int i=0; i<listViewUsersAndRoles.Items.Count; i++)
				{
					ListViewItem tmpItem = listViewUsersAndRoles.Items[i];
					ListItem tmpListItem = tmpItem.Tag as ListItem;
					if(tmpListItem != null)
					{
						if(tmpListItem.ItemType == "User")
						{
							btnRemoveRole.Enabled = true;
							enableBtn = true;
							break;
						}
					}
				}
				if(!enableBtn)
				{
					btnRemoveRole.Enabled = false;
				}
			}
		}
	}

	/// <summary>
	/// Pairs the "Role" or "User" tag with its BELLATORRole or BELLATORLogin, stored in ListViewItem.Tag.
	/// </summary>
	public class ListItem
	{
		private string _itemType;
		private object _itemObject;

		public ListItem()
		{
		}

		/// <summary>
		/// Callers compare ItemType with the exact strings "Role" and "User", then cast ItemObject
		/// with as to BELLATORRole or BELLATORLogin to match.
		/// </summary>
		public string ItemType
		{
			get{return this._itemType;}
			set{this._itemType = value;}
		}

		public object ItemObject
		{
			get{return this._itemObject;}
			set{this._itemObject = value;}
		}
	}
}
