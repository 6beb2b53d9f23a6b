/*
 * Shows the application's roles in a read-only grid and opens a properties dialog for the selected
 * role. The constructor builds the controls, takes the application object from the AppDomain slot
 * "AppObject", loads a new role collection through that object's DB manager and binds it to the
 * grid. Refresh repeats the same load and bind steps. The Supports methods tell the host which
 * commands apply: refresh and properties, but not delete.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Syncfusion.Grouping;
using Syncfusion.Drawing;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.PEAdvisor.GridUtilities;

namespace Valnoria.LightRidge.ApplicationManager
{
	/// <summary>
	/// The "Roles" pane: lists the roles; Properties opens the selected role's RolesPropertiesDialog.
	/// </summary>
	public class RolesUC : System.Windows.Forms.UserControl, ILRRUIContainer
	{
		private BELLATORApp _bellatorApp;
		private BELLATORRoles _bellatorRoles = null;

		private System.Windows.Forms.Label label4;
		private Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl gridRoles;

		public RolesUC()
		{
			InitializeComponent();
			// The slot must hold a BELLATORApp before InitDataSource runs, because the load goes
			// through its DBManagerObj.
			_bellatorApp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
			InitDataSource();
			BindGridDataColumns();
		}

		private void InitializeComponent()
		{
			this.label4 = new System.Windows.Forms.Label();
			this.gridRoles = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
			((System.ComponentModel.ISupportInitialize)(this.gridRoles)).BeginInit();
			this.SuspendLayout();
			// 
			// label4
			// 
			this.label4.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.label4.Dock = System.Windows.Forms.DockStyle.Top;
			this.label4.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(904, 48);
			this.label4.Text = "Role Maintenance";
			// 
			// gridRoles
			// 
			this.gridRoles.BackColor = System.Drawing.SystemColors.Window;
			this.gridRoles.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridRoles.Name = "gridRoles";
			this.gridRoles.TableDescriptor.AllowEdit = false;
			this.gridRoles.TableDescriptor.AllowNew = false;
			this.gridRoles.TableDescriptor.AllowRemove = false;
			this.gridRoles.TableOptions.AllowSortColumns = false;
			this.gridRoles.TopLevelGroupOptions.ShowColumnHeaders = true;
			// 
			// RolesUC
			// 
			this.Controls.Add(this.gridRoles);
			this.Controls.Add(this.label4);
			this.Name = "RolesUC";
			this.Size = new System.Drawing.Size(904, 520);
			((System.ComponentModel.ISupportInitialize)(this.gridRoles)).EndInit();
			this.ResumeLayout(false);
		}

		private void InitDataSource()
		{
			// A new collection is made on every call, so a refresh swaps in fresh data rather than
			// adding to the old rows.
			_bellatorRoles = new BELLATORRoles();
			_bellatorApp.DBManagerObj.PopulateCollection(_bellatorRoles, false);
		}

		private void BindGridDataColumns()
		{
			SyncGridUtilities.InitializeGridLookAndFeel(gridRoles);
			gridRoles.SuspendLayout();
			gridRoles.TopLevelGroupOptions.ShowFilterBar = false;
			gridRoles.TopLevelGroupOptions.ShowGroupHeader = false;
			gridRoles.TopLevelGroupOptions.ShowCaption = false;
			// Columns are built from the collection's item type, so they follow the role class
			// rather than a fixed list.
			SyncGridUtilities.InitializeGridColumns(gridRoles, _bellatorRoles.ItemType, null);
			gridRoles.DataSource = _bellatorRoles;
			gridRoles.TableDescriptor.Appearance.AnyHeaderCell.Interior = new BrushInfo(Color.FromArgb(70, 130, 180));
			gridRoles.TableDescriptor.Appearance.AnyHeaderCell.TextColor = Color.White;
			gridRoles.TableOptions.ColumnHeaderRowHeight = 20;
			gridRoles.ResumeLayout(false);
		}

		#region ILRRUIContainer Members

		public void Refresh()
		{
			InitDataSource();
			BindGridDataColumns();
		}

		public void Properties()
		{
			// With no current row nothing opens. Otherwise the row's bound object is passed on,
			// cast with "as" to a role.
			Record currentRecord = this.gridRoles.TableControl.Table.CurrentRecord;
			if (currentRecord != null)
			{
				RolesPropertiesDialog rolesPropertiesDialog = new RolesPropertiesDialog(currentRecord.GetData() as BELLATORRole);
				rolesPropertiesDialog.ShowDialog();
			}
		}

		public void Delete()
		{
		}

		public bool SupportsRefresh()
		{
			return true;
		}

		public bool SupportsProperties()
		{
			return true;
		}

		public bool SupportsDelete()
		{
			return false;
		}

		#endregion
	}
}
