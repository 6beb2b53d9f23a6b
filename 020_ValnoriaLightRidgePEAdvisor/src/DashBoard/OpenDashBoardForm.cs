/*
 * Lists the stored dashboard views in a grouping grid so the user can pick one or delete one. The
 * constructor loads the views from the application's database manager and binds them before the
 * form is shown. A cell click records the current row in SelectedDashBoardView, which the caller
 * reads after OK. Pressing Delete sets a flag that RecordDeleting uses to ask for confirmation. A
 * confirmed deletion is committed to the database at once.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Valnoria.BusinessObjects;
using Valnoria.Globals.Enums;

using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.PEAdvisor.GridUtilities;

using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Syncfusion.Grouping;
using Syncfusion.Drawing;


namespace Valnoria.LightRidge.PEAdvisor.DashBoard
{
	/// <summary>
	/// Summary description for OpenDashBoardForm.
	/// </summary>
	public class OpenDashBoardForm : System.Windows.Forms.Form
	{
		#region Fields
		BELLATORDashBoardViews _bellatorDashBoardViews = null;
		BELLATORDashBoardView _selectedDashBoardView = null;

		/// <summary>
		/// Set by ProcessCmdKey when Delete is pressed and cleared once the confirmation prompt has
		/// been answered.
		/// </summary>
		bool _isDeletePress = false;
		/// <summary>
		/// Keeps the last confirmation answer and is never reset. A RecordDeleting raised without a
		/// fresh Delete press therefore reuses the previous answer.
		/// </summary>
		bool _isRecordeDel = false;

		/// <summary>
		/// Read from the AppDomain data slot "AppObject", which must be filled before the form is
		/// built because InitDataSource uses it at once.
		/// </summary>
		BELLATORApp _bellatorApp = null;

		private System.Windows.Forms.Panel pnlBottom;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Panel pnlTop;
		private Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl gridDashBoards;
		private System.Windows.Forms.Splitter splitter1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#endregion //end of Fields

		#region Constructors/Destructor
		public OpenDashBoardForm()
		{
			InitializeComponent();

			InternationalizationUtils.GetControlText(this, null);
			//Set application instance object
			_bellatorApp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;

			// Data must be loaded before BindGrid, which reads the collection's item type to build
			// the columns.
			InitDataSource();
			BindGrid();
		}
		#endregion //end of Constructors/Destructor

		#region Methods

		#region Private Methods
		/// <summary>
		/// Replaces the view collection with a new one filled by the database manager.
		/// </summary>
		private void InitDataSource()
		{
			//Clearing any existing items
			if(_bellatorDashBoardViews!=null) 
				_bellatorDashBoardViews.Clear();

			//Create the collection object
			_bellatorDashBoardViews = new BELLATORDashBoardViews();
			//Populate all dashboards 
			_bellatorApp.DBManagerObj.PopulateCollection(_bellatorDashBoardViews);
		}

		/// <summary>
		/// Only the constructor calls this, so the RecordDeleting handler is attached once.
		/// </summary>
		private void BindGrid()
		{
			this.gridDashBoards.SuspendLayout();

			//Initializing grid appearance
			SyncGridUtilities.InitializeGridLookAndFeel(this.gridDashBoards);

			//Initializing grid
			SyncGridUtilities.InitializeGridColumns(this.gridDashBoards,_bellatorDashBoardViews.ItemType,null,true,null);

			//Setting header font bold
			this.gridDashBoards.Appearance.AnyHeaderCell.Font.Bold = true;

			//Setting header  backcolor
			this.gridDashBoards.Appearance.AnyHeaderCell.Interior = new BrushInfo(SystemColors.InactiveCaptionText);

			//Background color
			this.gridDashBoards.BackColor = SystemColors.Window;

			this.gridDashBoards.TableDescriptor.Appearance.AlternateRecordFieldCell.Interior = new BrushInfo(SystemColors.InactiveCaptionText);
			this.gridDashBoards.TableDescriptor.Appearance.AnyHeaderCell.Interior = new BrushInfo(SystemColors.ControlLight);

			//Group customisation
			this.gridDashBoards.TableDescriptor.Appearance.GroupCaptionCell.Font.Bold = true;
			// {RecordCount} is left in the caption for the grid to fill with the number of
			// records.
			this.gridDashBoards.TableDescriptor.Appearance.GroupCaptionCell.Interior = new BrushInfo(PatternStyle.None, SystemColors.WindowText, Color.RoyalBlue);
			//Set captiontext along with dashboards count
			this.gridDashBoards.TableDescriptor.TopLevelGroupOptions.CaptionText = Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_DASHBOARD")+ ": {RecordCount} " +Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_ITEMS");

			//Set group caption text color
			this.gridDashBoards.TableDescriptor.Appearance.GroupCaptionCell.TextColor = Color.White;

			//Enable/disable  records
			this.gridDashBoards.TableDescriptor.AllowNew = false;
			this.gridDashBoards.TableDescriptor.AllowEdit = false;
			// Removal stays allowed because deletion is the one edit this form offers;
			// RecordDeleting decides whether it goes ahead.
			this.gridDashBoards.TableDescriptor.AllowRemove = true;

			this.gridDashBoards.SourceListSet.Add("Parent", _bellatorDashBoardViews);
			this.gridDashBoards.TableDescriptor.Relations.Clear();

			// Setting the source to null first makes the grid rebind even if the same collection
			// is assigned again.
			this.gridDashBoards.DataSource = null;
			this.gridDashBoards.DataSource = _bellatorDashBoardViews;

			this.gridDashBoards.ResumeLayout(true);

			this.gridDashBoards.TableDescriptor.RecordDeleting+=new RecordEventHandler(TableDescriptor_RecordDeleting);
		}
		#endregion //end of Private Methods

		#region Public Methods
		public BELLATORDashBoardView  SelectedDashBoardView
		{
			get{ return _selectedDashBoardView;}
			set{_selectedDashBoardView = value;}
		}

		//Get selected dashboard objects
		private void gridDashBoards_TableControlCellClick(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlCellClickEventArgs e)
		{
			// Position is -1 when the list is empty, which leaves the selection null.
			CurrencyManager cur = (CurrencyManager)gridDashBoards.BindingContext[gridDashBoards.DataSource];
			SelectedDashBoardView = cur.Position >= 0 ? cur.Current as BELLATORDashBoardView : null;
		}

		//Delete selected dashboard objects
		private void TableDescriptor_RecordDeleting(object sender, RecordEventArgs e)
		{
			// The view comes from the currency manager's current row rather than from the event
			// arguments.
			CurrencyManager cur = (CurrencyManager)gridDashBoards.BindingContext[gridDashBoards.DataSource];

			BELLATORDashBoardView view = cur.Current as BELLATORDashBoardView;

			// If there is no current view, the event is not cancelled and the grid's removal goes
			// ahead.
			if(view!=null)
			{
				if(_isDeletePress==true)
				{
					DialogResult res  = Utils.MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_DELETE_RECORD","SID_LABEL" ,MessageBoxButtons.YesNo,MessageBoxIcon.Question);

					if(res == DialogResult.Yes)
						_isRecordeDel = true;
					else
						_isRecordeDel = false;

					_isDeletePress = false;
				}
			
				if(_isRecordeDel == true)
				{
					// The view is marked for deletion and committed immediately, so the Cancel
					// button cannot undo it.
					view.ObjectState = DBOperation.Delete;
					_bellatorApp.DBManagerObj.CommitObject(view);
					SelectedDashBoardView = null;
				}
				else
					e.Cancel = true;
			}
		}

		//Key press handling
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// This override runs before the key reaches the grid, so the flag is already set when
			// the grid raises RecordDeleting.
			if(keyData == Keys.Delete)
				_isDeletePress = true;

			return base.ProcessCmdKey(ref msg, keyData);
		}
		#endregion //end of Public Methods

		#endregion //end of Methods
		
		#region Dispose Method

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
		#endregion Dispose Method

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OpenDashBoardForm));
			this.pnlBottom = new System.Windows.Forms.Panel();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOk = new System.Windows.Forms.Button();
			this.pnlTop = new System.Windows.Forms.Panel();
			this.gridDashBoards = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.pnlBottom.SuspendLayout();
			this.pnlTop.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridDashBoards)).BeginInit();
			this.SuspendLayout();
			// 
			// pnlBottom
			// 
			this.pnlBottom.Controls.Add(this.btnCancel);
			this.pnlBottom.Controls.Add(this.btnOk);
			this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlBottom.Location = new System.Drawing.Point(0, 115);
			this.pnlBottom.Name = "pnlBottom";
			this.pnlBottom.Size = new System.Drawing.Size(470, 49);
			this.pnlBottom.TabIndex = 3;
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(390, 17);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 1;
			this.btnCancel.Tag = "SID_CANCEL";
			// 
			// btnOk
			// 
			this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.Location = new System.Drawing.Point(302, 17);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 23);
			this.btnOk.TabIndex = 0;
			this.btnOk.Tag = "SID_OK";
			// 
			// pnlTop
			// 
			this.pnlTop.Controls.Add(this.gridDashBoards);
			this.pnlTop.Controls.Add(this.splitter1);
			this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlTop.Location = new System.Drawing.Point(0, 0);
			this.pnlTop.Name = "pnlTop";
			this.pnlTop.Size = new System.Drawing.Size(470, 126);
			this.pnlTop.TabIndex = 4;
			// 
			// gridDashBoards
			// 
			this.gridDashBoards.BackColor = System.Drawing.SystemColors.Window;
			this.gridDashBoards.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridDashBoards.Location = new System.Drawing.Point(0, 0);
			this.gridDashBoards.Name = "gridDashBoards";
			this.gridDashBoards.Size = new System.Drawing.Size(470, 123);
			this.gridDashBoards.TabIndex = 1;
			this.gridDashBoards.TableOptions.AllowSelection = Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Row;
			this.gridDashBoards.TableOptions.ListBoxSelectionMode = System.Windows.Forms.SelectionMode.One;
			this.gridDashBoards.Text = "gridGroupingControl1";
			this.gridDashBoards.VersionInfo = "3.302.0.0";
			this.gridDashBoards.TableControlCellClick += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlCellClickEventHandler(this.gridDashBoards_TableControlCellClick);
			// 
			// splitter1
			// 
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.splitter1.Location = new System.Drawing.Point(0, 123);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(470, 3);
			this.splitter1.TabIndex = 0;
			this.splitter1.TabStop = false;
			// 
			// OpenDashBoardForm
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(470, 164);
			this.Controls.Add(this.pnlTop);
			this.Controls.Add(this.pnlBottom);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "OpenDashBoardForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "OpenDashBoardForm";
			this.pnlBottom.ResumeLayout(false);
			this.pnlTop.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridDashBoards)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
