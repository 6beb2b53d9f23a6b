/*
 * Shows the project's modes in a grid dialog, lets the user edit them, and on Apply either saves
 * them or only announces the change. InitializeModes must run before the dialog is used. It
 * fetches the app object and the mode list, sets up the grid's columns, and hooks the current-cell
 * event. That event stores the selected row in _curMode, which Apply then checks for a duplicate
 * mode type and for the role's update permission. Closing hides the form instead of disposing it,
 * so the instance and its state are reused.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;

using Syncfusion.Windows.Forms;
using Syncfusion.Grouping;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms.Grid.Grouping;

using Valnoria.Utils;
using Valnoria.LightRidge.BusinessObjects;
using System.Data;
using Valnoria.LightRidge.PEAdvisor.GridUtilities;
using MessageDispatcher = Valnoria.Utils.MessageDispatcher;


namespace Valnoria.LightRidge.PEAdvisor
{
	public class ModesDialog : Form
	{
		/// <summary>
		/// Shared mode collection, bound to the grid and saved by Apply; set in InitializeModes.
		/// </summary>
		private BELLATORModes bellatorModes;
		/// <summary>
		/// Row most recently made current in the grid; stays null until the user moves to a cell,
		/// and Apply does nothing while it is null.
		/// </summary>
		private BELLATORMode _curMode = null;
		private BELLATORApp _app;

		
		private Panel pnlMain;
		private Panel pnlDown;
		private Button btnApply;
		private Panel pnlUp;
		private GridGroupingControl gridGlobalModes;
		private Splitter splitter1;

		
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ModesDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			InternationalizationUtils.GetControlText(this, null);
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

		#region Initialize Modes
		public void InitializeModes()
		{
			// The as-cast gives null if the stored object is absent or of another type; OnClosing
			// and Apply use _app without a check.
			_app = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
			bellatorModes = Valnoria.LightRidge.BusinessObjects.BELLATORModel.ProjectModes;
			bellatorModes.SortColumn = "ModeId";
			// Rows appear in ModeId order, and that order holds because the grid refuses user
			// sorting.
			bellatorModes.Sort();

			Hashtable columnWidth = new Hashtable();
			Hashtable readOnlyCols = new Hashtable();

			gridGlobalModes.SuspendLayout();
			SyncGridUtilities.InitializeGridLookAndFeel(gridGlobalModes);
			
			readOnlyCols.Add("ModeName",null);
			readOnlyCols.Add("ModeTypeID",null);
			readOnlyCols.Add("ViewSelection",null);

			SyncGridUtilities.InitializeGridColumns(gridGlobalModes, bellatorModes.ItemType, null, true, readOnlyCols);
			columnWidth.Add("ModeName", 70);
			columnWidth.Add("ModeTypeID_Name",20);
			columnWidth.Add("ViewSelection", 20);

			SyncGridUtilities.InitializeGridColumnsWidth(gridGlobalModes, columnWidth);

			// Data is bound only after columns and widths are set, so the grid builds from the
			// configured descriptor.
			gridGlobalModes.DataSource = bellatorModes;
			gridGlobalModes.Engine.SourceListSet.Add("Parent", bellatorModes);

			gridGlobalModes.TableDescriptor.AllowNew = false;
			gridGlobalModes.TableDescriptor.AllowRemove = false;
			gridGlobalModes.TableDescriptor.AllowEdit = true;

			gridGlobalModes.TableDescriptor.Columns["ModeName"].ReadOnly = true;
			gridGlobalModes.TopLevelGroupOptions.ShowCaption = false;
			gridGlobalModes.TableControlCurrentCellChanged+=new GridTableControlEventHandler(gridGlobalModes_TableControlCurrentCellChanged);


			gridGlobalModes.ResumeLayout(false);
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ModesDialog));
			this.pnlMain = new System.Windows.Forms.Panel();
			this.pnlUp = new System.Windows.Forms.Panel();
			this.gridGlobalModes = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.pnlDown = new System.Windows.Forms.Panel();
			this.btnApply = new System.Windows.Forms.Button();
			this.pnlMain.SuspendLayout();
			this.pnlUp.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridGlobalModes)).BeginInit();
			this.pnlDown.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlMain
			// 
			this.pnlMain.Controls.Add(this.pnlUp);
			this.pnlMain.Controls.Add(this.splitter1);
			this.pnlMain.Controls.Add(this.pnlDown);
			this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlMain.Location = new System.Drawing.Point(0, 0);
			this.pnlMain.Name = "pnlMain";
			this.pnlMain.Size = new System.Drawing.Size(474, 176);
			this.pnlMain.TabIndex = 3;
			// 
			// pnlUp
			// 
			this.pnlUp.Controls.Add(this.gridGlobalModes);
			this.pnlUp.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlUp.Location = new System.Drawing.Point(0, 0);
			this.pnlUp.Name = "pnlUp";
			this.pnlUp.Size = new System.Drawing.Size(474, 133);
			this.pnlUp.TabIndex = 5;
			// 
			// gridGlobalModes
			// 
			this.gridGlobalModes.BackColor = System.Drawing.SystemColors.Window;
			this.gridGlobalModes.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridGlobalModes.Location = new System.Drawing.Point(0, 0);
			this.gridGlobalModes.Name = "gridGlobalModes";
			this.gridGlobalModes.Size = new System.Drawing.Size(474, 133);
			this.gridGlobalModes.TabIndex = 0;
			this.gridGlobalModes.Text = "gridGroupingControl1";
			this.gridGlobalModes.VersionInfo = "3.301.0.0";
			this.gridGlobalModes.TableControlQueryAllowSortColumn += new Syncfusion.Windows.Forms.Grid.Grouping.GridQueryAllowSortColumnEventHandler(this.gridGlobalModes_TableControlQueryAllowSortColumn);
			// 
			// splitter1
			// 
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.splitter1.Enabled = false;
			this.splitter1.Location = new System.Drawing.Point(0, 133);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(474, 3);
			this.splitter1.TabIndex = 6;
			this.splitter1.TabStop = false;
			// 
			// pnlDown
			// 
			this.pnlDown.BackColor = System.Drawing.SystemColors.Control;
			this.pnlDown.Controls.Add(this.btnApply);
			this.pnlDown.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlDown.Location = new System.Drawing.Point(0, 136);
			this.pnlDown.Name = "pnlDown";
			this.pnlDown.Size = new System.Drawing.Size(474, 40);
			this.pnlDown.TabIndex = 4;
			// 
			// btnApply
			// 
			this.btnApply.Location = new System.Drawing.Point(392, 8);
			this.btnApply.Name = "btnApply";
			this.btnApply.Size = new System.Drawing.Size(71, 24);
			this.btnApply.TabIndex = 0;
			this.btnApply.Tag = "SID_APPLY";
			this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
			// 
			// ModesDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.SystemColors.Window;
			this.ClientSize = new System.Drawing.Size(474, 176);
			this.Controls.Add(this.pnlMain);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimumSize = new System.Drawing.Size(256, 200);
			this.Name = "ModesDialog";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Tag = "SID_MODES";
			this.Load += new System.EventHandler(this.ModesDialog_Load);
			this.pnlMain.ResumeLayout(false);
			this.pnlUp.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridGlobalModes)).EndInit();
			this.pnlDown.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void btnApply_Click(object sender, EventArgs e)
		{
			if(_curMode != null)
			{
				foreach(BELLATORMode mode in bellatorModes)
				{
					// Only a non-empty type on the current mode is compared. If another mode
					// already has the same type, the current type is cleared and nothing is
					// committed.
					if( (mode != _curMode) && (_curMode.ModeTypeID != null) && (_curMode.ModeTypeID != "") && (mode.ModeTypeID == _curMode.ModeTypeID))
					{
						MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_DUPLICATE_MODE", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Stop);
						_curMode.ModeTypeID = "";
						gridGlobalModes.Refresh();
						return;
					}
						
				}

				LRRUIEntity uiEntity =  BELLATORModel.UIEntities.GetUIEntityByName("Modes");
				
				// With no "Modes" UI entity or no access entry for the current role, Apply ends
				// silently.
				if(uiEntity != null)
				{
					BELLATORAccessControlUIEntity accessEntity = BELLATORModel.AccessControlUIEntities.GetUIAccessControlByRoleIDandEntityID(BELLATORModel.CurrentRoleID, uiEntity.UIEntitiesID);
					if(accessEntity != null)
					{
						// Only a role whose permissions contain "U" has the collection written to
						// the database. Otherwise the change stays in memory, and either way
						// listeners are notified.
						if(accessEntity.AccessPermissions.Contains("U"))
						{
							_app.DBManagerObj.CommitCollection(bellatorModes);
							bellatorModes.RaiseChangeOfModes();
						}
						else
						{
							System.Windows.Forms.MessageBox.Show("Please note that this change will only persist for the active session (irrespective of your persistence preference setting) for user " + _app.LoggedUser, "PE-Advisor",MessageBoxButtons.OK,MessageBoxIcon.Warning);
							bellatorModes.RaiseChangeOfModes();
						}
					}
				}
			}
			
		}

		private void gridGlobalModes_TableControlCurrentCellChanged(object sender, GridTableControlEventArgs e)
		{
			// Confirming the pending edit first means the row read next already holds the edited
			// values.
			gridGlobalModes.TableControl.CurrentCell.ConfirmChanges();
			_curMode = gridGlobalModes.CurrencyManager.Current as BELLATORMode;
			

		}

		protected override void OnClosing(CancelEventArgs e)
		{
			// Cancelling the close keeps the form and its state alive for the next display.
			e.Cancel = true;
			Hide();
			_app.MainFrame.Activate();

		}

		private void ModesDialog_Load(object sender, System.EventArgs e)
		{
				
		}

		private void gridGlobalModes_TableControlQueryAllowSortColumn(object sender, GridQueryAllowSortColumnEventArgs e)
		{
			
			// Refusing every sort keeps the ModeId order set in InitializeModes.
			e.AllowSort = false;
		}
	}
}
