using System;
using System.Collections;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Syncfusion.Grouping;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Syncfusion.Drawing ;
using Syncfusion.Windows.Forms.Grid;

using Valnoria.LightRidge .BusinessObjects;
using Valnoria.Database;
using Valnoria.Utils.HeaderDispatcher;

namespace Valnoria.LightRidge.ApplicationManager
{
	public class  UsersUC : System.Windows.Forms.UserControl, ILRRUIContainer
	{
		#region fields

		/// <summary>
		/// The LightRidge Application Object
		/// </summary>
		private BELLATORApp _bellatorApp;

		private BELLATORLogins _bellatorLogins = null;

		private BELLATORUserRoleMappings _bellatorUserRoleMapping = null;
	    private BELLATORModes _bellatorModes ;

		#endregion 

		#region Controls declared
		private System.Windows.Forms.ContextMenu contextMenuUsers;
        private System.Windows.Forms.MenuItem ctxtmnuChangePassword;
        private System.Windows.Forms.MenuItem mnuProperties;
        private System.Windows.Forms.MenuItem mnuDeleteUser;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Splitter splitter1;
		private Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl gridUsers;
		private DBManager dbManager;
	    private ArrayList _arrExistingPermission;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
	    #endregion

		#region Public Ctor
		public UsersUC()
		{
			InitializeComponent();
			// Get a handle to the LightRidgeApp object

			_bellatorApp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
			InitDataSource();
			BindGridDataColumns();
			dbManager = _bellatorApp.DBManagerObj;
		}
		#endregion
		
		#region Component Designer generated code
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

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		/// 
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UsersUC));
            this.contextMenuUsers = new System.Windows.Forms.ContextMenu();
            this.ctxtmnuChangePassword = new System.Windows.Forms.MenuItem();
            this.mnuProperties = new System.Windows.Forms.MenuItem();
            this.mnuDeleteUser = new System.Windows.Forms.MenuItem();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label4 = new System.Windows.Forms.Label();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.gridUsers = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
            ((System.ComponentModel.ISupportInitialize)(this.gridUsers)).BeginInit();
            this.SuspendLayout();
            // 
            // contextMenuUsers
            // 
            this.contextMenuUsers.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.ctxtmnuChangePassword,
            this.mnuProperties,
            this.mnuDeleteUser});
            // 
            // ctxtmnuChangePassword
            // 
            this.ctxtmnuChangePassword.Index = 0;
            this.ctxtmnuChangePassword.Text = "Change Password";
            this.ctxtmnuChangePassword.Click += new System.EventHandler(this.ctxtmnuChangePassword_Click);
            // 
            // mnuProperties
            // 
            this.mnuProperties.Index = 1;
            this.mnuProperties.Text = "Properties";
            this.mnuProperties.Click += new System.EventHandler(this.mnuProperties_Click);
            // 
            // mnuDeleteUser
            // 
            this.mnuDeleteUser.Index = 2;
            this.mnuDeleteUser.Text = "Delete User";
            this.mnuDeleteUser.Click += new System.EventHandler(this.mnuDeleteUser_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(904, 48);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 4;
            this.pictureBox1.TabStop = false;
            // 
            // label4
            // 
            this.label4.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.label4.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(80, 16);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(256, 24);
            this.label4.TabIndex = 5;
            this.label4.Text = "User Maintenance";
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter1.Location = new System.Drawing.Point(0, 48);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(904, 3);
            this.splitter1.TabIndex = 6;
            this.splitter1.TabStop = false;
            // 
            // gridUsers
            // 
            this.gridUsers.Appearance.AnyHeaderCell.Interior = new Syncfusion.Drawing.BrushInfo(System.Drawing.Color.LightSteelBlue);
            this.gridUsers.Appearance.ColumnHeaderCell.BackgroundImageMode = Syncfusion.Windows.Forms.Grid.GridBackgroundImageMode.Tiled;
            this.gridUsers.Appearance.ColumnHeaderCell.Interior = new Syncfusion.Drawing.BrushInfo(System.Drawing.Color.LightSteelBlue);
            this.gridUsers.BackColor = System.Drawing.SystemColors.Window;
            this.gridUsers.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridUsers.Location = new System.Drawing.Point(0, 51);
            this.gridUsers.Name = "gridUsers";
            this.gridUsers.Size = new System.Drawing.Size(904, 469);
            this.gridUsers.TabIndex = 7;
            this.gridUsers.TableOptions.AllowSelection = ((Syncfusion.Windows.Forms.Grid.GridSelectionFlags)((((((Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Cell | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Row) 
            | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Column) 
            | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Table) 
            | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.CoveredCellsAsRange) 
            | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.CoveredCellsHideCurrentCell)));
            this.gridUsers.TableOptions.AllowSortColumns = false;
            this.gridUsers.Text = "gridGroupingControl1";
            this.gridUsers.TopLevelGroupOptions.IsExpandedInitialValue = true;
            this.gridUsers.TopLevelGroupOptions.ShowAddNewRecordAfterDetails = true;
            this.gridUsers.TopLevelGroupOptions.ShowAddNewRecordBeforeDetails = false;
            this.gridUsers.TopLevelGroupOptions.ShowCaptionPlusMinus = false;
            this.gridUsers.TopLevelGroupOptions.ShowColumnHeaders = true;
            this.gridUsers.TopLevelGroupOptions.ShowFilterBar = true;
            this.gridUsers.VersionInfo = "3.301.0.0";
            this.gridUsers.TableControlCurrentCellCloseDropDown += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlPopupClosedEventHandler(this.gridUsers_TableControlCurrentCellCloseDropDown);
            this.gridUsers.QueryCellStyleInfo += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellStyleInfoEventHandler(this.gridUsers_QueryCellStyleInfo);
            // 
            // UsersUC
            // 
            this.Controls.Add(this.gridUsers);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.pictureBox1);
            this.Name = "UsersUC";
            this.Size = new System.Drawing.Size(904, 520);
            ((System.ComponentModel.ISupportInitialize)(this.gridUsers)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion
		#region BindGridDataColumns
        /// <summary>
        /// To initialize data source :_bellatorLogins and _bellatorUserRoleMapping 
        /// </summary>
        private void InitDataSource()
        {
            _bellatorLogins = new BELLATORLogins();

            if (_bellatorUserRoleMapping != null) _bellatorUserRoleMapping.Clear();

			_bellatorApp.DBManagerObj.PopulateCollection(_bellatorLogins, false);

			_bellatorUserRoleMapping = new BELLATORUserRoleMappings();
			_bellatorApp.DBManagerObj.PopulateCollection(_bellatorUserRoleMapping, false);

			_bellatorModes = new BELLATORModes();
			_bellatorApp.DBManagerObj.PopulateCollection(_bellatorModes, false);

            _arrExistingPermission = new ArrayList();

            foreach (BELLATORLogin login in _bellatorLogins)
            {
                _arrExistingPermission.Add(login.ModePermission);
            }
        }

        /// <summary>
        /// To intialize columns and headertext of grid
        /// </summary>
        private void BindGridDataColumns()
        {
            //GridGroupingControl 
            Valnoria.LightRidge.PEAdvisor.GridUtilities.SyncGridUtilities.InitializeGridLookAndFeel(gridUsers);//appearance

            gridUsers.SuspendLayout();

            gridUsers.TopLevelGroupOptions.ShowFilterBar = false; 
            gridUsers.TopLevelGroupOptions.ShowGroupHeader = false; 
            gridUsers.TopLevelGroupOptions.ShowCaption = false; 

            Valnoria.LightRidge.PEAdvisor.GridUtilities.SyncGridUtilities.InitializeGridColumns(gridUsers, _bellatorLogins.ItemType, null);//binding datasource

            //Set the data source
            gridUsers.DataSource = _bellatorLogins;
            gridUsers.SourceListSet.Add("Login", _bellatorLogins);

            gridUsers.TableDescriptor.Columns.Remove("PassWord");
            gridUsers.TableDescriptor.Columns["UserName"].HeaderText = BELLATORHeaderText.GetHeaderString("SID_USERNAME");
            gridUsers.TableDescriptor.Columns["UserName"].Width = 500 ;

            //For Mode
            gridUsers.TableDescriptor.Columns.Add("Modes", "ModePermission");
            gridUsers.TableDescriptor.Columns["Modes"].Appearance.AnyRecordFieldCell.DataSource = _bellatorModes;
            gridUsers.TableDescriptor.Columns["Modes"].HeaderText = BELLATORHeaderText.GetHeaderString("SID_MODENAME");
            gridUsers.TableDescriptor.Columns["Modes"].Appearance.AnyRecordFieldCell.CellType = "ComboBox";
            gridUsers.TableDescriptor.Columns["Modes"].Appearance.AnyRecordFieldCell.DisplayMember = "ModeName";
            gridUsers.TableDescriptor.Columns["Modes"].Appearance.AnyRecordFieldCell.ValueMember = "ModeId";
            gridUsers.TableDescriptor.Columns["Modes"].Appearance.AnyRecordFieldCell.ReadOnly = true;
            gridUsers.TableDescriptor.Columns["Modes"].Appearance.AnyRecordFieldCell.ExclusiveChoiceList =false ;
            gridUsers.TableDescriptor.Columns["Modes"].Width = 500;

            //appearance of anyHeadercell of table
            gridUsers.TableDescriptor.Appearance.AnyHeaderCell.Interior = new BrushInfo(Color.FromArgb(70,130,180));
            gridUsers.TableDescriptor.Appearance.AnyHeaderCell.AutoSize = true;
            gridUsers.TableDescriptor.Appearance.AnyHeaderCell.TextColor = Color.White;
            //Miscellaneous grid options
            gridUsers.TableOptions.ColumnHeaderRowHeight = 20;
            gridUsers.ResumeLayout(false);

            this.gridUsers.ContextMenu =this. contextMenuUsers;
        }
		#endregion
    	#region gridUsers control events
		private void gridUsers_TableControlCurrentCellCloseDropDown(object sender, GridTableControlPopupClosedEventArgs e)
		{
			
			int rIdx = e.TableControl.CurrentCell.RowIndex;
			int colIdx = e.TableControl.CurrentCell.ColIndex;

             if (gridUsers.Table.TableModel.GetColumnDescriptorAt(e.TableControl.CurrentCell.RowIndex, e.TableControl.CurrentCell.ColIndex) == null ) return;
            if (gridUsers.Table.TableModel.GetColumnDescriptorAt(rIdx, colIdx).HeaderText == BELLATORHeaderText.GetHeaderString("SID_MODENAME"))
            {
                if (e.TableControl.Table.CurrentRecord == null) return;
                BELLATORLogin login = (BELLATORLogin)e.TableControl.Table.CurrentRecord.GetData();
                string modeID = e.TableControl.CurrentCell.Renderer.ControlValue == null ? "" : e.TableControl.CurrentCell.Renderer.ControlValue.ToString();

                if (modeID != "")
                {
                    foreach (BELLATORLogin loginItem in _bellatorLogins)
                    {
                        if (loginItem.UserID == login.UserID)
                        {
                            if (loginItem.ModePermission == modeID)
                            {
                                _arrExistingPermission.Add(modeID);
                                break;
                            }
                            else if (!_arrExistingPermission.Contains(modeID))
                            {
                                _arrExistingPermission.Remove(loginItem.ModePermission);
                                loginItem.ModePermission = modeID;
                                _arrExistingPermission.Add(modeID);
                            }
                            else
                            {
                                MessageBox.Show("This permission has already been assigned to another user");
                            }
                        }
                    }
                }
            }
            _bellatorApp.DBManagerObj.CommitCollection(_bellatorLogins);
            gridUsers.Refresh();
		}

        /// <summary>
        /// To delete the user's data from Database SiteComponents,SiteComponentProperties,SiteComponentPropertyValue,
        /// SiteComponentGroupedProperties,SiteGroupPropertyQualifierValue,HistPropCompPropMapping,AggregatePropertyValue,
        /// MessagingServerInfo,HistConnectInfos
        /// </summary>
        /// <param name="userId">User Id</param>
        private void DeletePropertyValues(string userId)
        {
            string safeUserId = userId == null ? null : userId.Replace("'", "''");

            String sql = "DELETE From SiteComponents Where UID = '" + safeUserId + "'";
            String sql1 = "DELETE From SiteComponentProperties Where UID = '" + safeUserId + "'";
            String sql2 = "DELETE From SiteComponentPropertyValue Where UID = '" + safeUserId + "'";
            String sql3 = "DELETE From SiteComponentGroupedProperties Where UID = '" + safeUserId + "'";
            String sql4 = "DELETE From SiteGroupPropertyQualifierValue Where UID = '" + safeUserId + "'";
            String sql5 = "DELETE From HistPropCompPropMapping Where UID = '" + safeUserId + "'";
            String sql6 = "Delete from AggregatePropertyValue where UID= '" + safeUserId + "'";
            String sql7 = "Delete from MessagingServerInfo where UID= '" + safeUserId + "'";
            String sql8 = "Delete from HistConnectInfos where UID= '" + safeUserId + "'";
            try
            {
                dbManager.CommitSQL(sql);
                dbManager.CommitSQL(sql1);
                dbManager.CommitSQL(sql2);
                dbManager.CommitSQL(sql3);
                dbManager.CommitSQL(sql4);
                dbManager.CommitSQL(sql5);
                dbManager.CommitSQL(sql6);
                dbManager.CommitSQL(sql7);
                dbManager.CommitSQL(sql8);
            }
            catch
            {
                MessageBox.Show("Error");
            }
        }
		#endregion

        #region MENU CONTROL EVENTS
        private void ctxtmnuChangePassword_Click(object sender, System.EventArgs e)
        {
            
            CurrencyManager currencymanager = (CurrencyManager)this.BindingContext[this.gridUsers.DataSource];
            
            BELLATORLogin loginObj = currencymanager.Current as BELLATORLogin;

            ChangePasswordDialog changePassDlg = new ChangePasswordDialog(loginObj);
            changePassDlg.ShowDialog();
        }

        private void mnuProperties_Click(object sender, System.EventArgs e)
        {
            this.Properties();
        }

        private void mnuDeleteUser_Click(object sender, System.EventArgs e)
        {
            try
            {
                _bellatorApp.IsUpdateSessionSuspended = true;
                Delete();
            }
            catch (Exception except)
            {
#if DEBUG 
				System.Diagnostics.Debug.Assert(false,except.StackTrace  );
#endif
                MessageBox.Show(this, except.Message, "Cannot delete User", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                _bellatorApp.IsUpdateSessionSuspended = false;

            }
        }
        #endregion
        #region ILRRUIContainer Members

        public void Refresh()
        {
            _bellatorLogins.RefreshCollection ();
            gridUsers.TableModel.CellModels.Remove("DropDownTree");
            gridUsers.TableDescriptor.Relations.Clear();
            this.gridUsers.QueryCellStyleInfo -= new GridTableCellStyleInfoEventHandler(gridUsers_QueryCellStyleInfo);
            InitDataSource();
            BindGridDataColumns();
        }

        private void gridUsers_QueryCellStyleInfo (object sender, GridTableCellStyleInfoEventArgs e)
        {
            if (e.TableCellIdentity .RowIndex < 0) return;
            if (e.TableCellIdentity.Table.TableModel.GetColumnDescriptorAt(e.TableCellIdentity.RowIndex, e.TableCellIdentity.ColIndex) == null ) return;
            if (e.TableCellIdentity.Table.TableModel.GetColumnDescriptorAt(e.TableCellIdentity.RowIndex, e.TableCellIdentity.ColIndex).HeaderText == BELLATORHeaderText.GetHeaderString("SID_MODENAME") && e.TableCellIdentity.RowIndex > 3)
            {
                e.Style.CellType = "DropDownTree";
                string modeId = (e.TableCellIdentity.DisplayElement.GetRecord().GetValue("ModePermission") == null ? "" : e.TableCellIdentity.DisplayElement.GetRecord().GetValue("ModePermission").ToString());
                if (modeId != "")
                {
                    string filter = "ModeID = " + modeId;
                    _bellatorModes.ItemFilter = filter;
                    GridTableCellStyleInfo style = new GridTableCellStyleInfo();
                    style = e.Style;
                    if (style != null)
                    {
                        if(_bellatorModes.Count >0)style.FormattedText = _bellatorModes[0].ModeName;
                        style.WrapText = true;
                        style.AutoSize = true;
                    }
                    _bellatorModes.ItemFilter = "";
                }
            }
        }
        public bool SupportsRefresh()
        {
            return false;
        }


        public void Properties()
        {
            Record currentRecord = this.gridUsers.TableControl.Table.CurrentRecord;
            if (currentRecord != null)
            {
                BELLATORLogin login = currentRecord.GetData() as BELLATORLogin;

                string currentLoginName = login.UserName;
                UserPropertiesDialog userpropertyDialog = new UserPropertiesDialog(login);
                userpropertyDialog.ShowDialog();
            }
        }

        public bool SupportsProperties()
        {
            return false;
        }

        public void Delete()
        {
            if (this.gridUsers.TableControl.Table.CurrentRecord != null)
            {
                BELLATORLogin login = this.gridUsers.TableControl.Table.CurrentRecord.GetData() as BELLATORLogin;
                if (login != null)
                {
                    if (login.UserID == _bellatorApp.UID || login.UserID == "1")
                    {
                        MessageBox.Show(this, "Selected User Cannot be Deleted", "Cannot delete User");
                        return;
                    }
                    else if (login.IsLoggedIn)
                    {
                        DateTime currDateTime = login.CurrentDateTime;
                        TimeSpan difference = _bellatorApp.DBManagerObj.GetDBCurrentDateTime().Subtract(currDateTime);
                        if (difference.TotalSeconds < 30)
                        {
                            MessageBox.Show(this, "Selected User Cannot be Deleted, User Logged In on Another System", "Cannot delete User");
                            return;
                        }

                    }
                    string userName = login.UserName;

                    BELLATORUserRoleMapping urMapping = _bellatorUserRoleMapping.GetUserRoleMappingForUserId(login.UserID );

                    if (urMapping != null)
                    {
                        DialogResult dialog = MessageBox.Show(this, "The selected User is being referenced.Are you sure you want to delete?All referenced values will be deleted.", "", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                        if (dialog == DialogResult.Yes)
                        {
                            _bellatorUserRoleMapping.Remove(urMapping);
                            BELLATORUserRoleMappings urMappingChanges = _bellatorUserRoleMapping.GetChanges();

                            if (urMappingChanges.Count > 0)
                            {
                                _bellatorApp.DBManagerObj.CommitCollection(urMappingChanges);
                            }


                            _bellatorLogins.Remove(login);
                            BELLATORLogins loginChanges = _bellatorLogins.GetChanges();

                            if (loginChanges.Count > 0)
                            {
                                _bellatorApp.DBManagerObj.CommitCollection(loginChanges);
                                DeletePropertyValues(login.UserID);
                                _bellatorLogins.RefreshCollection();
                            }

                            MessageBox.Show("User " + userName + " deleted", "Message", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            Refresh();

                        }
                    }
                    else
                    {
                        _bellatorLogins.Remove(login);
                        BELLATORLogins loginChanges = _bellatorLogins.GetChanges();

                        if (loginChanges.Count > 0)
                        {
                            _bellatorApp.DBManagerObj.CommitCollection(loginChanges);
                            DeletePropertyValues(login.UserID);
                            _bellatorLogins.RefreshCollection();
                        }
                        MessageBox.Show("User " + userName + " deleted", "Message", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        Refresh();
                    }
                }
                Refresh();
            }
        }
        

        public bool SupportsDelete()
        {
            return false;
        }

        #endregion
    }
}
