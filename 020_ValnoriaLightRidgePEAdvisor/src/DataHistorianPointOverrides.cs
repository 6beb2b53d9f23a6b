/*
 * A dialog for editing a collection of historian user-and-time override records in a Syncfusion
 * grouping grid. The constructor binds the caller's collection to the grid and keeps a clone of
 * its first record as a template for new rows. When the user reaches the add-new row, the
 * context-change and cell-click handlers append a new record with PlantEffectiveTime cleared to
 * that same collection. Deleting a row marks a persistent record for deletion. Save commits only
 * the collection's changes through the application's DB manager and then closes the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.PEAdvisor.GridUtilities;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.Utils.MessageDispatcher;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms.Grid.Grouping;
using System.Data.SqlClient;


namespace Valnoria.LightRidge.PEAdvisor
{
	#region DataHistorianPointOverrides : Form
	/// <summary>
	/// Summary description for DataHistorianPointList.
	/// </summary>
	public class DataHistorianPointOverrides : Form
	{
        /// <summary>
        /// The action value that CurrentRecordContextChange must report before the handler appends
        /// the template record.
        /// </summary>
        private const Syncfusion.Grouping.CurrentRecordAction NewRecordContextAction = (Syncfusion.Grouping.CurrentRecordAction)11;

        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Panel panel1;
        private GridGroupingControl gridHistDataOverrides;
        private BELLATORApp _app;
        /// <summary>
        /// The caller's collection, which is also the grid's DataSource. Rows added in the grid are
        /// appended here, and Save commits the changes found in it.
        /// </summary>
        private BELLATORHistDataUserAndTimes _objHistDatas;
        private System.Windows.Forms.Button btnSave;
        /// <summary>
        /// A template made once in the constructor by cloning the first record.
        /// CurrentRecordContextChange appends this same object.
        /// </summary>
        private BELLATORHistDataUserAndTime _objNewHistOverrideRecord;
        #region private variables
        /// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		#endregion
		#region Constructors
		public DataHistorianPointOverrides(Valnoria.LightRidge.BusinessObjects.BELLATORHistDataUserAndTimes collectionBase)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			InternationalizationUtils.GetControlText(this,null);
			// The form needs the application object to be stored under "AppObject" in the current
			// AppDomain, because Save uses its DBManagerObj.
			_app = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
            _objHistDatas = collectionBase;
            // The collection needs at least one record, because element 0 is cloned to give new
            // rows their initial values.
            _objNewHistOverrideRecord = ((BaseObject)collectionBase[0]).Clone() as BELLATORHistDataUserAndTime;
			gridHistDataOverrides.DataSource = _objHistDatas;
			// Grid columns are built from the collection's ItemType, not from the records
			// themselves, so the layout is the same whatever the record count.
			SyncGridUtilities.InitializeGridColumns(gridHistDataOverrides, ((CustomCollection)_objHistDatas).ItemType, null);
			SyncGridUtilities.InitializeGridLookAndFeel(gridHistDataOverrides);
		}
		#endregion

		#region Protected methods
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if ( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Component Designer generated code

		private void InitializeComponent()
		{
			#region window initialisation
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DataHistorianPointOverrides));
            this.btnSave = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.gridHistDataOverrides = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridHistDataOverrides)).BeginInit();
            this.SuspendLayout();
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSave.Location = new System.Drawing.Point(296, 136);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(80, 24);
            this.btnSave.TabIndex = 2;
            this.btnSave.Tag = "SID_SAVE";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(384, 136);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 24);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Tag = "SID_CANCEL";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gridHistDataOverrides);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(470, 128);
            this.panel1.TabIndex = 0;
            // 
            // gridHistDataOverrides
            // 
            this.gridHistDataOverrides.BackColor = System.Drawing.SystemColors.Window;
            this.gridHistDataOverrides.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridHistDataOverrides.Location = new System.Drawing.Point(0, 0);
            this.gridHistDataOverrides.Name = "gridHistDataOverrides";
            this.gridHistDataOverrides.Size = new System.Drawing.Size(470, 128);
            this.gridHistDataOverrides.TabIndex = 1;
            // 
            // gridHistDataOverrides.TableDescriptor
            // 
            this.gridHistDataOverrides.TableDescriptor.AllowRemove = true;
            this.gridHistDataOverrides.TableDescriptor.Appearance.AddNewRecordRowHeaderCell.AllowEnter = false;
            this.gridHistDataOverrides.TableDescriptor.TopLevelGroupOptions.IsExpandedInitialValue = true;
            this.gridHistDataOverrides.TableDescriptor.TopLevelGroupOptions.ShowAddNewRecordAfterDetails = true;
            this.gridHistDataOverrides.TableDescriptor.TopLevelGroupOptions.ShowAddNewRecordBeforeDetails = false;
            this.gridHistDataOverrides.TableDescriptor.TopLevelGroupOptions.ShowCaptionPlusMinus = false;
            this.gridHistDataOverrides.TableDescriptor.TopLevelGroupOptions.ShowColumnHeaders = true;
            this.gridHistDataOverrides.TableDescriptor.TopLevelGroupOptions.ShowFilterBar = true;
            // 
            // gridHistDataOverrides.TableOptions
            // 
            this.gridHistDataOverrides.TableOptions.AllowSelection = ((Syncfusion.Windows.Forms.Grid.GridSelectionFlags)((Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Any | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.MixRangeType)));
            this.gridHistDataOverrides.TableOptions.ListBoxSelectionColorOptions = Syncfusion.Windows.Forms.Grid.Grouping.GridListBoxSelectionColorOptions.None;
            this.gridHistDataOverrides.TableOptions.ListBoxSelectionCurrentCellOptions = Syncfusion.Windows.Forms.Grid.Grouping.GridListBoxSelectionCurrentCellOptions.None;
            this.gridHistDataOverrides.TableOptions.ListBoxSelectionMode = System.Windows.Forms.SelectionMode.None;
            this.gridHistDataOverrides.Text = "gridHistDataOverrides";
            this.gridHistDataOverrides.ThemesEnabled = false;
            this.gridHistDataOverrides.TopLevelGroupOptions.CaptionText = Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_HISTDATOVERRIDES") + " { RecordCount } " + Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_ITEMS");
            this.gridHistDataOverrides.TopLevelGroupOptions.IsExpandedInitialValue = true;
            this.gridHistDataOverrides.TopLevelGroupOptions.ShowAddNewRecordAfterDetails = true;
            this.gridHistDataOverrides.TopLevelGroupOptions.ShowAddNewRecordBeforeDetails = false;
            this.gridHistDataOverrides.TopLevelGroupOptions.ShowCaptionPlusMinus = false;
            this.gridHistDataOverrides.TopLevelGroupOptions.ShowColumnHeaders = true;
            this.gridHistDataOverrides.TopLevelGroupOptions.ShowFilterBar = true;
            this.gridHistDataOverrides.VersionInfo = "3.301.0.0";
            this.gridHistDataOverrides.TableControlCellClick += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlCellClickEventHandler(this.gridHistDataOverrides_TableControlCellClick);
            this.gridHistDataOverrides.CurrentRecordContextChange += new Syncfusion.Grouping.CurrentRecordContextChangeEventHandler(this.gridHistDataOverrides_CurrentRecordContextChange);
            this.gridHistDataOverrides.RecordDeleted += new Syncfusion.Grouping.RecordEventHandler(this.gridHistDataOverrides_RecordDeleted);
            // 
            // DataHistorianPointOverrides
            // 
            this.AcceptButton = this.btnSave;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(470, 164);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSave);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DataHistorianPointOverrides";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Tag = "SID_HISTDATOVERRIDES";
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridHistDataOverrides)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion
		#endregion

		#region private methods




        private void gridHistDataOverrides_RecordDeleted(object sender, Syncfusion.Grouping.RecordEventArgs e)
        {
            // The deleted row's own record, which left the dialog's list and was marked for
            // deletion there; Save deletes it in the database, Cancel keeps it.
            BELLATORHistDataUserAndTime _obj = e.Record.GetData() as BELLATORHistDataUserAndTime;
            // Only a record with IsPersistent set is given the Delete state. Any other removed
            // record just leaves the list with its state unchanged.
            if (_obj != null && _obj.IsPersistent)
            {
                _obj.ObjectState = Valnoria.Globals.Enums.DBOperation.Delete;
            }
        }

        private void gridHistDataOverrides_RecordDeleted(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlCellClickEventArgs e)
        {
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // Only the changed records from GetChanges are committed, not the whole list. HasError
            // is then read from that same changes collection after the commit.
            BELLATORHistDataUserAndTimes _histDataUserAndTimes = _objHistDatas.GetChanges();
            _app.DBManagerObj.CommitCollection(_histDataUserAndTimes);
            if (_histDataUserAndTimes.HasError)
            {
                BELLATORMessagBox.ShowMessage("SID_SAVE_WITHERROR", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Error);
                
            }
            else { BELLATORMessagBox.ShowMessage("SID_SAVEDINFO", true); }
            // The form closes whether or not the commit reported errors. A failed save is not kept
            // open for another try.
            this.Close();
        }


        private void gridHistDataOverrides_CurrentRecordContextChange(object sender, Syncfusion.Grouping.CurrentRecordContextChangeEventArgs e)
        {
            // Both checks must pass: the action must match the constant, and the element must be a
            // data record. Other context changes and other element kinds add nothing.
            if (NewRecordContextAction == e.Action)
            {
                if (Syncfusion.Grouping.DisplayElementKind.Record == e.Record.Kind)
                {
                    BELLATORHistDataUserAndTime _newHistOverrideRecord = _objNewHistOverrideRecord;
                    // The new row starts with no plant effective time. Its other values come from
                    // the cloned first record.
                    _newHistOverrideRecord.PlantEffectiveTime = null;
                    _objHistDatas.Add(_newHistOverrideRecord);
                    _newHistOverrideRecord = null;
                }
            }
        }
        private void gridHistDataOverrides_TableControlCellClick(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlCellClickEventArgs e)
        {
            if (e.TableControl.Table.CurrentRecord != null)
            {
                if (Syncfusion.Grouping.DisplayElementKind.Record == e.TableControl.Table.CurrentRecord.Kind)
                {
                    // The caption, column header and filter bar rows come first, so the grid row
                    // index is offset by 4 to line up with the list position. Only a click on the
                    // row after the last record appends a clone of the first record.
                    if ((e.TableControl.Table.TableModel.CurrentCellRenderer.RowIndex - 4) == _objHistDatas.Count)
                    {
                        // This clones whichever record is first in the list at click time, not the
                        // constructor's template. For example, with 3 records, a click on grid row
                        // 7 gives 7 - 4 = 3, which equals Count, so one clone is appended.
                        BELLATORHistDataUserAndTime _newHistOverrideRecord = ((BaseObject)_objHistDatas[0]).Clone() as BELLATORHistDataUserAndTime;
                        _newHistOverrideRecord.PlantEffectiveTime = null;
                        _objHistDatas.Add(_newHistOverrideRecord);
                    }
                }
            }

        }
        private void gridHistDataOverrides_QueryCellStyleInfo(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellStyleInfoEventArgs e)
        {
            int tableColIndex = e.TableCellIdentity.ColIndex;
            int tableRowIndex = e.TableCellIdentity.RowIndex;
            if (tableRowIndex >= 0)
            {
                if (e.TableCellIdentity.Table.TableModel.GetColumnDescriptorAt(tableRowIndex, tableColIndex).HeaderText.ToUpper().IndexOf("TIME")!=-1)
                {
                    e.Style.CellType = "MonthCalendar";
                    e.Style.CellValueType = DateTime.Now.GetType();
                    e.Style.Format = "MM-dd-yyyy HH:mm:ss";
                }
            }
        }
        #endregion private methods

	}
	#endregion //DataHistorianPointOverrides : Form
}
