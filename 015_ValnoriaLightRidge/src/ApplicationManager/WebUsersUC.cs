/*
 * Shows the web users in a read-only grid and lets the user change a password, create a user or
 * delete one through the grid's context menu. The constructor loads a fresh BELLATORWebUsers
 * collection from the application's database manager and binds it to the grid. Create and delete
 * both end by calling Refresh, which rebuilds the collection and rebinds the grid. The BELLATORApp
 * object comes from the AppDomain slot "AppObject" and supplies both the database manager and the
 * update-session flag set around deletes.
 */
using System;
using System.Data;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.Utils.HeaderDispatcher;
using Syncfusion.Grouping;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Syncfusion.Drawing;
using Valnoria.LightRidge.PEAdvisor.GridUtilities;

namespace Valnoria.LightRidge.ApplicationManager
{
	/// <summary>
	/// User control for the maintenance of web users.
	/// </summary>
	public class WebUsersUC : System.Windows.Forms.UserControl, ILRRUIContainer
	{
		/// <summary>
		/// Collection bound to gridUsers. InitDataSource replaces it on every load, so code must
		/// not keep references to an earlier instance.
		/// </summary>
		private BELLATORWebUsers _bellatorWebUsers=null;
		private BELLATORUserRoleMappings _bellatorUserRoleMapping = null;
        private BELLATORApp _bellatorApp;
        private BELLATORWebUser objWebUser = new BELLATORWebUser();
        /// <summary>
        /// Mode lookup read by gridUsers_QueryCellStyleInfo, which narrows its ItemFilter to one
        /// mode and then clears it again.
        /// </summary>
        private Valnoria.LightRidge.BusinessObjects.BELLATORModes _bellatorModes;

        private System.Windows.Forms.ContextMenu contextMenuUsers;
        private System.Windows.Forms.MenuItem ctxtmnuChangePassword;
        private System.Windows.Forms.MenuItem mnuCreateUser;
        private System.Windows.Forms.MenuItem mnuDeleteUser;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Splitter splitter1;
        private Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl gridUsers;

        private Valnoria.Database.DBManager dbManager;
        private System.Collections.ArrayList _arrExistingPermission;
		
        /// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Order matters: InitializeComponent creates gridUsers before BindGridDataColumns uses it,
		/// and _bellatorApp must be set before InitDataSource reads its DBManagerObj.
		/// </summary>
		public WebUsersUC()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			
            // If the "AppObject" slot is missing or holds another type, the as-cast yields null
            // and InitDataSource then throws a NullReferenceException.
            _bellatorApp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;

            this.InitDataSource();
            this.BindGridDataColumns();
            dbManager   = _bellatorApp.DBManagerObj;			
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


		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WebUsersUC));
            this.contextMenuUsers = new System.Windows.Forms.ContextMenu();
            this.ctxtmnuChangePassword = new System.Windows.Forms.MenuItem();
            this.mnuCreateUser = new System.Windows.Forms.MenuItem();
            this.mnuDeleteUser = new System.Windows.Forms.MenuItem();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label4 = new System.Windows.Forms.Label();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.gridUsers = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridUsers)).BeginInit();
            this.SuspendLayout();
            // 
            // contextMenuUsers
            // 
            this.contextMenuUsers.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.ctxtmnuChangePassword,
            this.mnuCreateUser,
            this.mnuDeleteUser});
            // 
            // ctxtmnuChangePassword
            // 
            this.ctxtmnuChangePassword.Index = 0;
            this.ctxtmnuChangePassword.Text = "Change Password";
            this.ctxtmnuChangePassword.Click += new System.EventHandler(this.ctxtmnuChangePassword_Click);
            // 
            // mnuCreateUser
            // 
            this.mnuCreateUser.Index = 1;
            this.mnuCreateUser.Text = "Create Web User";
            this.mnuCreateUser.Click += new System.EventHandler(this.mnuCreateUser_Click);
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
            this.label4.Text = "Web User Maintenance";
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
            this.gridUsers.Appearance.ColumnHeaderCell.BackgroundImageMode = Syncfusion.Windows.Forms.Grid.GridBackgroundImageMode.Stretch;
            this.gridUsers.Appearance.ColumnHeaderCell.Interior = new Syncfusion.Drawing.BrushInfo(System.Drawing.Color.LightSteelBlue);
            this.gridUsers.BackColor = System.Drawing.SystemColors.Window;
            this.gridUsers.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridUsers.Location = new System.Drawing.Point(0, 51);
            this.gridUsers.Name = "gridUsers";
            this.gridUsers.Size = new System.Drawing.Size(904, 469);
            this.gridUsers.TabIndex = 7;
            this.gridUsers.TableDescriptor.AllowEdit = false;
            this.gridUsers.TableDescriptor.AllowNew = false;
            this.gridUsers.TableDescriptor.AllowRemove = false;
            this.gridUsers.TableOptions.AllowSelection = ((Syncfusion.Windows.Forms.Grid.GridSelectionFlags)(((((((Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Any | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Any) 
            | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.MultiColumns) 
            | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.MultiRange) 
            | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.MultiRow) 
            | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.SingleColumn) 
            | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.SingleRow)));
            this.gridUsers.TableOptions.AllowSortColumns = false;
            this.gridUsers.Text = "gridGroupingControl1";
            this.gridUsers.TopLevelGroupOptions.IsExpandedInitialValue = true;
            this.gridUsers.TopLevelGroupOptions.ShowAddNewRecordAfterDetails = true;
            this.gridUsers.TopLevelGroupOptions.ShowAddNewRecordBeforeDetails = false;
            this.gridUsers.TopLevelGroupOptions.ShowCaptionPlusMinus = false;
            this.gridUsers.TopLevelGroupOptions.ShowColumnHeaders = true;
            this.gridUsers.TopLevelGroupOptions.ShowFilterBar = true;
            this.gridUsers.VersionInfo = "3.301.0.0";
            // 
            // WebUsersUC
            // 
            this.Controls.Add(this.gridUsers);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.pictureBox1);
            this.Name = "WebUsersUC";
            this.Size = new System.Drawing.Size(904, 520);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridUsers)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion
		#region Private methods

        /// <summary>
        /// Method which will initialize all the necessary objects
        /// to fetch the data for the web users.
        /// The data will be obtained from the database.
        /// </summary>
        private void InitDataSource()
        {
            _bellatorWebUsers            = new BELLATORWebUsers();
            // Loads the rows from the database into the new collection; the grid shows whatever
            // this call fills in.
            _bellatorApp.DBManagerObj.PopulateCollection(_bellatorWebUsers, "", false, true);
        }

        
        /// <summary>
        /// Method to bind the web users collection in the user interface.
        /// </summary>
        private void BindGridDataColumns()
        {
            // The shared look and feel is applied first, so the settings below override it, for
            // example hiding the filter bar the designer turned on.
            SyncGridUtilities.InitializeGridLookAndFeel(this.gridUsers);
            
            gridUsers.SuspendLayout();
            gridUsers.TopLevelGroupOptions.ShowFilterBar = false;
            gridUsers.TopLevelGroupOptions.ShowGroupHeader = false;
            gridUsers.TopLevelGroupOptions.ShowCaption = false;
            // Grid columns are generated from the collection's item type before the data source is
            // assigned, so the column names used below exist.
            SyncGridUtilities.InitializeGridColumns(gridUsers, this._bellatorWebUsers.ItemType, null);

            gridUsers.DataSource = this._bellatorWebUsers;
            // Registers the collection under the name "WebUser" in the grid's source list set.
            this.gridUsers.SourceListSet.Add("WebUser", _bellatorWebUsers);
            // Removing the password column must follow column generation; the user name column is
            // then relabelled.
            gridUsers.TableDescriptor.Columns.Remove("WebPassword");
            gridUsers.TableDescriptor.Columns["WebUser"].HeaderText = "UserName";

            // Overrides the designer's header colour with a darker blue and white text on every
            // rebind.
            gridUsers.TableDescriptor.Appearance.AnyHeaderCell.Interior = new BrushInfo(Color.FromArgb(70, 130, 180));
            gridUsers.TableDescriptor.Appearance.AnyHeaderCell.AutoSize = true;
            gridUsers.TableDescriptor.Appearance.AnyHeaderCell.TextColor = Color.White;
            this.gridUsers.TableOptions.ColumnHeaderRowHeight = 20;
            this.gridUsers.TableOptions.DefaultColumnWidth = 500;

            gridUsers.ResumeLayout(false);
            // The context menu is reattached on each bind, so it stays in place after Refresh.
            this.gridUsers.ContextMenu = this.contextMenuUsers;
        }

        
	    /// <summary>
	    /// Method to delete the users. Removes the records for the selected users from the databases.
	    /// </summary>
	    /// <param name="userId"></param>
	    private void DeletePropertyValues(string userId)
	    {
	        // Single quotes are doubled so the value stays inside the SQL string literal, e.g.
	        // O'Neil becomes O''Neil. A null id concatenates as empty text, giving UID = ''.
	        string safeUserId = userId == null ? null : userId.Replace("'", "''");
	        string del1 = "DELETE From SiteComponents Where UID = '" + safeUserId + "'";
	        string del2 = "DELETE From SiteComponentProperties Where UID = '" + safeUserId + "'";
	        string del3 = "DELETE From SiteComponentPropertyValue Where UID = '" + safeUserId + "'";
	        string del4 = "DELETE From SiteComponentGroupedProperties Where UID = '" + safeUserId + "'";
	        string del5 = "DELETE From SiteGroupPropertyQualifierValue Where UID = '" + safeUserId + "'";
	        string del6 = "DELETE From HistPropCompPropMapping Where UID = '" + safeUserId + "'";
	        string del7 = "Delete from AggregatePropertyValue where UID= '" + safeUserId + "'";
	        string del8 = "Delete from MessagingServerInfo where UID= '" + safeUserId + "'";
	        string del9 = "Delete from HistConnectInfos where UID= '" + safeUserId + "'";

	        try
	        {
	            // The nine deletes run as separate commits in this order. If one throws, the later
	            // ones are skipped, the earlier ones stay applied, and only a generic message is
	            // shown.
	            dbManager.CommitSQL(del1);
	            dbManager.CommitSQL(del2);
	            dbManager.CommitSQL(del3);
	            dbManager.CommitSQL(del4);
	            dbManager.CommitSQL(del5);
	            dbManager.CommitSQL(del6);
	            dbManager.CommitSQL(del7);
	            dbManager.CommitSQL(del8);
	            dbManager.CommitSQL(del9);

	        }
	        catch
	        {
	            MessageBox.Show("Error");
	        }
	    }


	    #endregion

		#region Event Handling Methods
		private void ctxtmnuChangePassword_Click(object sender, System.EventArgs e)
		{
			// Takes the row the binding context treats as current; if it is not a BELLATORWebUser,
			// the dialog receives null.
			CurrencyManager currencyManager = (CurrencyManager)this.BindingContext[gridUsers.DataSource];
			BELLATORWebUser objConWebUser	= currencyManager.Current as BELLATORWebUser;
			ChangePasswrodDialogWebUser frmchgpwd=new ChangePasswrodDialogWebUser(objConWebUser);
			frmchgpwd.ShowDialog();
		}

        private void mnuCreateUser_Click(object sender, System.EventArgs e)
        {
            CreateWebUserDialog frmCrt = new CreateWebUserDialog();
            // The dialog is modal, so Refresh runs only after it closes and reloads the list so a
            // new user appears.
            frmCrt.ShowDialog();
            Refresh();
        }

        private void mnuDeleteUser_Click(object sender, System.EventArgs e)
        {
            try
            {
                // The flag stays true for the whole delete and is reset in finally, even when
                // Delete throws. Exceptions are reported only through Debug.Assert.
                _bellatorApp.IsUpdateSessionSuspended = true;
                this.Delete();
            }
            catch (System.Exception ex)
            {
                Debug.Assert(false, ex.StackTrace);
            }
            finally
            {
                _bellatorApp.IsUpdateSessionSuspended = false;
            }
        }
		#endregion
		#region ILRRUIContainerImplementation
        /// <summary>
        /// Method to be overridden from the base class. When invoked
        /// will enable the user to refresh the contents of the grid.
        /// </summary>
		public void Refresh()
		{
            // Refresh collection will refresh with original values from database
            _bellatorWebUsers.RefreshCollection();

            // Remove the relations of the table descriptor.
            this.gridUsers.TableDescriptor.Relations.Clear();

            // Remove the QueryCellStyleInfo custom event handler.
            this.gridUsers.QueryCellStyleInfo -= new Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellStyleInfoEventHandler(gridUsers_QueryCellStyleInfo);

            // Runs after the collection is refreshed, the relations are cleared and the style
            // handler is detached. It builds a new collection, and the bind step then reapplies
            // columns, styles and the context menu.
            this.InitDataSource();
            this.BindGridDataColumns();
		}

        /// <summary>
        /// Method to apply styles/rows/columns to the Grid based upon the 
        /// conditions in the event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gridUsers_QueryCellStyleInfo(object sender, GridTableCellStyleInfoEventArgs e)
        {
            // Header and other non-record cells have negative row indexes or no column descriptor,
            // and both are skipped.
            if (e.TableCellIdentity.RowIndex < 0)
                return;
            if(e.TableCellIdentity.Table.TableModel.GetColumnDescriptorAt(e.TableCellIdentity.RowIndex, e.TableCellIdentity.ColIndex) == null)
                return;

            // The column is matched by its localized header text, so it is found only if that text
            // matches the header string for SID_MODENAME.
            if(e.TableCellIdentity.Table.TableModel.GetColumnDescriptorAt(e.TableCellIdentity.RowIndex, e.TableCellIdentity.ColIndex).HeaderText == BELLATORHeaderText.GetHeaderString("SID_MODENAME"))
            {
                // Only rows with an index above 3 are turned into drop-down tree cells; lower rows
                // keep their default style.
                if(e.TableCellIdentity.RowIndex > 3)
                {
                    e.Style.CellType = "DropDownTree";
                    string plantUnit = e.TableCellIdentity.DisplayElement.GetRecord().GetValue("PlantUnit") == null ? "" : e.TableCellIdentity.DisplayElement.GetRecord().GetValue("ModeName").ToString();

                    if(plantUnit != "")
                    {
                        // Builds an equality filter from the cell value, e.g. a value of 7 gives
                        // "ModeID = 7".
                        string filter = "ModeID = " + plantUnit;

                        // The shared _bellatorModes filter is narrowed to a single mode to read its
                        // name. It is reset to empty afterwards so other readers see every mode
                        // again.
                        this._bellatorModes.ItemFilter = filter;

                        GridTableCellStyleInfo styleInfo = new GridTableCellStyleInfo();
                        styleInfo = e.Style;

                        if(styleInfo != null)
                        {
                            // When no mode matches, the cell's text is left as it was, but
                            // wrapping and autosize are still applied.
                            if (this._bellatorModes.Count > 0)
                                styleInfo.FormattedText = this._bellatorModes[0].ModeName;
                            styleInfo.WrapText = true;
                            styleInfo.AutoSize = true;
                        }
                        this._bellatorModes.ItemFilter = "";
                    }
                }
            }

        }
		
		/// <summary>
		/// Property for the Refresh control. This will control the 
        /// visibility of the refresh toolbar button in the layout from which
		/// this user control is hosted.
		/// </summary>
		public bool SupportsRefresh()
		{
			// Refresh is still called directly after create and delete, whatever this returns.
			return false;
		}

		public void Properties()
		{
            // Nothing happens when the grid has no current record.
            Record currentRecord = this.gridUsers.TableControl.Table.CurrentRecord;

            if(currentRecord != null)
            {
                BELLATORLogin login = currentRecord.GetData() as BELLATORLogin;
                string currentLoginName = login.UserName;

                UserPropertiesDialog frmchgpwd = new UserPropertiesDialog(login);
                frmchgpwd.ShowDialog();
            }
		}
				
		/// <summary>
		/// Property for the Properties control. This will control the 
		/// visibility of the properties toolbar button in the layout from which
		/// this user control is hosted.
		/// </summary>
		public bool SupportsProperties()
		{
			return false;
		}

        /// <summary>
        /// Method to delete the selected users based upon the user selection.
        /// </summary>
        public void Delete()
        {
            // Delete uses the same current-row lookup as the password change handler.
            CurrencyManager currencyManager = (CurrencyManager)this.BindingContext[this.gridUsers.DataSource];
            BELLATORWebUser webUser = currencyManager.Current as BELLATORWebUser;

            //Remove web user object from collection.
            if (webUser != null)
            {
                // Removing the user from the collection records a pending change, which GetChanges
                // then returns.
                this._bellatorWebUsers.Remove(webUser);
            }

            //Below statement may throw error when ApplyEdit fails either in above code Or SP
            if (this._bellatorWebUsers.GetChanges().Count > 0)
            {
                // Pending changes are committed and the collection is then reloaded, so it holds
                // no stale deleted entries.
                this._bellatorApp.DBManagerObj.CommitCollection(this._bellatorWebUsers.GetChanges());
                this._bellatorWebUsers.RefreshCollection();
            }

            MessageBox.Show("Web User Deleted", "Message",
            MessageBoxButtons.OK, MessageBoxIcon.Information);
            // The wait cursor is shown only while Refresh reloads and rebinds the grid.
            Cursor = Cursors.WaitCursor;
            this.Refresh();
            Cursor = Cursors.Default;
        }

		/// <summary>
		/// Property for the Delete control. This will control the 
		/// visibility of the Delete toolbar button in the layout from which
		/// this user control is hosted.
		/// </summary>
		public bool SupportsDelete()
		{
			return false;
		}
		#endregion
        
        
	}
}
