/*
 * A WinForms control that shows one collection of database connection settings in an editable
 * grouping grid, with a connection test button and a purge panel below it. The constructor picks
 * the collection from the application options by CollectionNames, sets up the purge panel, which
 * tests the connection and may load run sets, and then binds the grid. Save commits grid changes
 * through the application's DB manager, reinitializes the run controller and recording-values
 * manager, refreshes the collection and rebuilds the purge panel. A grid row is deleted only after
 * the Delete key is pressed and a yes/no prompt is confirmed.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.Options.DBOptions;
using Valnoria.LightRidge.PEAdvisor.GridUtilities;
using Valnoria.Database;
using Valnoria.Utils.MessageDispatcher;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Valnoria.Utils;
using HeaderDispatcher = Valnoria.Utils.HeaderDispatcher;
#endregion

namespace Valnoria.LightRidge.PEAdvisor.UserControls
{
    /// <summary>
    /// Of the ILRRUIContainer Supports methods, only SupportsPrint, SupportsPageSetup and
    /// SupportsClearSort return true; the other command members are empty.
    /// </summary>
    public class UserControlDataBaseConnectionInfos : System.Windows.Forms.UserControl, ILRRUIContainer
    {
        #region Data Memebers

        /// <summary>
        /// Typed as object, but BindGrid, GetDBInfo and Save all cast it to CustomCollection before
        /// use.
        /// </summary>
        private object _custCollection;
        /// <summary>
        /// Read from the current AppDomain's "AppObject" data slot; the as-cast yields null if that
        /// slot holds some other type.
        /// </summary>
        private BELLATORApp _bellatorApp;
        /// <summary>
        /// Set by ProcessCmdKey when Delete is pressed, and read and cleared by
        /// gridInfo_RecordDeleting.
        /// </summary>
        private bool _isDeletePress = false;
        /// <summary>
        /// Holds the answer to the last delete prompt and is not reset afterwards, so a later
        /// RecordDeleting with no Delete key press reuses that answer.
        /// </summary>
        private bool _isRecordeDel = false;
        /// <summary>
        /// Chooses the purge panel layout and purge action; the parameterless constructor leaves it
        /// at its default value.
        /// </summary>
        private CollectionNames _collectionName;

        #endregion
        #region Constructor / Destructor
        /// <summary>
        /// Loads no collection and binds nothing; BindGrid reads CustCollection, so one must be
        /// assigned before BindGrid is called.
        /// </summary>
        public UserControlDataBaseConnectionInfos()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // Runs after InitializeComponent so the designer-created child controls already exist
            // when their texts are localized.
            InternationalizationUtils.GetControlText(this, null);
            _bellatorApp = System.AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
        }

        public UserControlDataBaseConnectionInfos(CollectionNames collectionName)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            InternationalizationUtils.GetControlText(this, null);
            _bellatorApp = System.AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
            _collectionName = collectionName;
            // Any value not listed here, such as NONE, leaves CustCollection unset.
            switch (collectionName)
            {
                case CollectionNames.TUNING:
                    this.CustCollection = _bellatorApp.GetOptions().TuningConnectionObj;
                    break;
                case CollectionNames.OFFLINE:
                    this.CustCollection = _bellatorApp.GetOptions().OfflineConnectionObj;
                    break;
                case CollectionNames.RECORDING_VALUES:
                    this.CustCollection = _bellatorApp.GetOptions().RecordingValuesConnectionObj;
                    break;
            }

            // Must come after the switch, because the purge setup calls GetDBInfo, which casts
            // CustCollection.
            InitializePurgePanel();
            BindGrid();
        }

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
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Designer layout: the grid sits in the top split panel and the purge group in the bottom
        /// one, and the status panel is docked at the bottom of the control; both radio buttons
        /// share rbRecByDate_CheckedChanged.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlFull = new System.Windows.Forms.Panel();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.gridInfo = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
            this.grpPurgeRecording = new System.Windows.Forms.GroupBox();
            this.rbRecByRunset = new System.Windows.Forms.RadioButton();
            this.btnPurgeRecording = new System.Windows.Forms.Button();
            this.grpRunset = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cmbRunSets = new System.Windows.Forms.ComboBox();
            this.rbRecByDate = new System.Windows.Forms.RadioButton();
            this.grpByDate = new System.Windows.Forms.GroupBox();
            this.dtRecStartDate = new System.Windows.Forms.DateTimePicker();
            this.lblStartDate = new System.Windows.Forms.Label();
            this.lblEndDate = new System.Windows.Forms.Label();
            this.dtRecEndDate = new System.Windows.Forms.DateTimePicker();
            this.btnTestConn = new System.Windows.Forms.Button();
            this.panelDBCI1 = new System.Windows.Forms.Panel();
            this.lblRecDBConnectionStatus = new System.Windows.Forms.Label();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.pnlFull.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridInfo)).BeginInit();
            this.grpPurgeRecording.SuspendLayout();
            this.grpRunset.SuspendLayout();
            this.grpByDate.SuspendLayout();
            this.panelDBCI1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlFull
            // 
            this.pnlFull.Controls.Add(this.splitContainer1);
            this.pnlFull.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlFull.Location = new System.Drawing.Point(0, 0);
            this.pnlFull.Name = "pnlFull";
            this.pnlFull.Size = new System.Drawing.Size(760, 343);
            this.pnlFull.TabIndex = 0;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.gridInfo);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.grpPurgeRecording);
            this.splitContainer1.Panel2.Padding = new System.Windows.Forms.Padding(5);
            this.splitContainer1.Size = new System.Drawing.Size(760, 343);
            this.splitContainer1.SplitterDistance = 169;
            this.splitContainer1.TabIndex = 1;
            // 
            // gridInfo
            // 
            this.gridInfo.BackColor = System.Drawing.SystemColors.Window;
            this.gridInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridInfo.Location = new System.Drawing.Point(0, 0);
            this.gridInfo.Name = "gridInfo";
            this.gridInfo.Size = new System.Drawing.Size(760, 169);
            this.gridInfo.TabIndex = 0;
            this.gridInfo.TopLevelGroupOptions.IsExpandedInitialValue = true;
            this.gridInfo.TopLevelGroupOptions.ShowAddNewRecordAfterDetails = true;
            this.gridInfo.TopLevelGroupOptions.ShowAddNewRecordBeforeDetails = false;
            this.gridInfo.TopLevelGroupOptions.ShowCaptionPlusMinus = false;
            this.gridInfo.TopLevelGroupOptions.ShowColumnHeaders = true;
            this.gridInfo.VersionInfo = "3.301.0.0";
            this.gridInfo.RecordDeleting += new Syncfusion.Grouping.RecordEventHandler(this.gridInfo_RecordDeleting);
            this.gridInfo.TableControlCellButtonClicked += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlCellButtonClickedEventHandler(this.gridInfo_TableControlCellButtonClicked);
            this.gridInfo.TableControlCheckBoxClick += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlCellClickEventHandler(this.gridInfo_TableControlCheckBoxClick);
            // 
            // grpPurgeRecording
            // 
            this.grpPurgeRecording.Controls.Add(this.rbRecByRunset);
            this.grpPurgeRecording.Controls.Add(this.btnPurgeRecording);
            this.grpPurgeRecording.Controls.Add(this.grpRunset);
            this.grpPurgeRecording.Controls.Add(this.rbRecByDate);
            this.grpPurgeRecording.Controls.Add(this.grpByDate);
            this.grpPurgeRecording.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpPurgeRecording.Location = new System.Drawing.Point(5, 5);
            this.grpPurgeRecording.Name = "grpPurgeRecording";
            this.grpPurgeRecording.Size = new System.Drawing.Size(750, 160);
            this.grpPurgeRecording.TabIndex = 1;
            this.grpPurgeRecording.TabStop = false;
            this.grpPurgeRecording.Tag = "SID_PURGE_DATA";
            this.grpPurgeRecording.Text = "Purge Data";
            // 
            // rbRecByRunset
            // 
            this.rbRecByRunset.AutoSize = true;
            this.rbRecByRunset.Location = new System.Drawing.Point(26, 71);
            this.rbRecByRunset.Name = "rbRecByRunset";
            this.rbRecByRunset.Size = new System.Drawing.Size(78, 17);
            this.rbRecByRunset.TabIndex = 1;
            this.rbRecByRunset.Tag = "SID_BY_RUN_SET";
            this.rbRecByRunset.Text = "by Run Set";
            this.rbRecByRunset.UseVisualStyleBackColor = true;
            this.rbRecByRunset.CheckedChanged += new System.EventHandler(this.rbRecByDate_CheckedChanged);
            // 
            // btnPurgeRecording
            // 
            this.btnPurgeRecording.Location = new System.Drawing.Point(669, 128);
            this.btnPurgeRecording.Name = "btnPurgeRecording";
            this.btnPurgeRecording.Size = new System.Drawing.Size(75, 23);
            this.btnPurgeRecording.TabIndex = 9;
            this.btnPurgeRecording.Tag = "SID_PURGE";
            this.btnPurgeRecording.Text = "Purge";
            this.btnPurgeRecording.UseVisualStyleBackColor = true;
            this.btnPurgeRecording.Click += new System.EventHandler(this.btnPurgeRecording_Click);
            // 
            // grpRunset
            // 
            this.grpRunset.Controls.Add(this.label1);
            this.grpRunset.Controls.Add(this.cmbRunSets);
            this.grpRunset.Location = new System.Drawing.Point(16, 73);
            this.grpRunset.Name = "grpRunset";
            this.grpRunset.Size = new System.Drawing.Size(728, 46);
            this.grpRunset.TabIndex = 8;
            this.grpRunset.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(7, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(46, 13);
            this.label1.TabIndex = 6;
            this.label1.Tag = "SID_RUN_SET";
            this.label1.Text = "Run Set";
            // 
            // cmbRunSets
            // 
            this.cmbRunSets.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Append;
            this.cmbRunSets.FormattingEnabled = true;
            this.cmbRunSets.Location = new System.Drawing.Point(70, 19);
            this.cmbRunSets.Name = "cmbRunSets";
            this.cmbRunSets.Size = new System.Drawing.Size(121, 21);
            this.cmbRunSets.TabIndex = 6;
            // 
            // rbRecByDate
            // 
            this.rbRecByDate.AutoSize = true;
            this.rbRecByDate.Checked = true;
            this.rbRecByDate.Location = new System.Drawing.Point(26, 15);
            this.rbRecByDate.Name = "rbRecByDate";
            this.rbRecByDate.Size = new System.Drawing.Size(62, 17);
            this.rbRecByDate.TabIndex = 0;
            this.rbRecByDate.TabStop = true;
            this.rbRecByDate.Tag = "SID_BY_DATE";
            this.rbRecByDate.Text = "by Date";
            this.rbRecByDate.UseVisualStyleBackColor = true;
            this.rbRecByDate.CheckedChanged += new System.EventHandler(this.rbRecByDate_CheckedChanged);
            // 
            // grpByDate
            // 
            this.grpByDate.Controls.Add(this.dtRecStartDate);
            this.grpByDate.Controls.Add(this.lblStartDate);
            this.grpByDate.Controls.Add(this.lblEndDate);
            this.grpByDate.Controls.Add(this.dtRecEndDate);
            this.grpByDate.Location = new System.Drawing.Point(16, 17);
            this.grpByDate.Name = "grpByDate";
            this.grpByDate.Size = new System.Drawing.Size(728, 50);
            this.grpByDate.TabIndex = 7;
            this.grpByDate.TabStop = false;
            // 
            // dtRecStartDate
            // 
            this.dtRecStartDate.CustomFormat = "dd-MMM-yyyy HH:mm:ss";
            this.dtRecStartDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtRecStartDate.Location = new System.Drawing.Point(95, 16);
            this.dtRecStartDate.Name = "dtRecStartDate";
            this.dtRecStartDate.Size = new System.Drawing.Size(200, 20);
            this.dtRecStartDate.TabIndex = 2;
            // 
            // lblStartDate
            // 
            this.lblStartDate.AutoSize = true;
            this.lblStartDate.Location = new System.Drawing.Point(7, 19);
            this.lblStartDate.Name = "lblStartDate";
            this.lblStartDate.Size = new System.Drawing.Size(84, 13);
            this.lblStartDate.TabIndex = 3;
            this.lblStartDate.Tag = "SID_START_DATETIME";
            this.lblStartDate.Text = "Start Date & Time";
            // 
            // lblEndDate
            // 
            this.lblEndDate.AutoSize = true;
            this.lblEndDate.Location = new System.Drawing.Point(310, 20);
            this.lblEndDate.Name = "lblEndDate";
            this.lblEndDate.Size = new System.Drawing.Size(81, 13);
            this.lblEndDate.TabIndex = 5;
            this.lblEndDate.Tag = "SID_END_DATETIME";
            this.lblEndDate.Text = "End Date & Time";
            // 
            // dtRecEndDate
            // 
            this.dtRecEndDate.CustomFormat = "dd-MMM-yyyy HH:mm:ss";
            this.dtRecEndDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtRecEndDate.Location = new System.Drawing.Point(394, 15);
            this.dtRecEndDate.Name = "dtRecEndDate";
            this.dtRecEndDate.Size = new System.Drawing.Size(200, 20);
            this.dtRecEndDate.TabIndex = 4;
            // 
            // btnTestConn
            // 
            this.btnTestConn.Location = new System.Drawing.Point(368, 13);
            this.btnTestConn.Name = "btnTestConn";
            this.btnTestConn.Size = new System.Drawing.Size(96, 23);
            this.btnTestConn.TabIndex = 1;
            this.btnTestConn.Tag = "SID_TESTCONNECTTION";
            this.btnTestConn.Click += new System.EventHandler(this.btnTestConn_Click);
            // 
            // panelDBCI1
            // 
            this.panelDBCI1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelDBCI1.Controls.Add(this.lblRecDBConnectionStatus);
            this.panelDBCI1.Controls.Add(this.btnTestConn);
            this.panelDBCI1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelDBCI1.Location = new System.Drawing.Point(0, 343);
            this.panelDBCI1.Name = "panelDBCI1";
            this.panelDBCI1.Size = new System.Drawing.Size(760, 67);
            this.panelDBCI1.TabIndex = 4;
            // 
            // lblRecDBConnectionStatus
            // 
            this.lblRecDBConnectionStatus.AutoSize = true;
            this.lblRecDBConnectionStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRecDBConnectionStatus.ForeColor = System.Drawing.Color.Maroon;
            this.lblRecDBConnectionStatus.Location = new System.Drawing.Point(27, 18);
            this.lblRecDBConnectionStatus.Name = "lblRecDBConnectionStatus";
            this.lblRecDBConnectionStatus.Size = new System.Drawing.Size(0, 13);
            this.lblRecDBConnectionStatus.TabIndex = 10;
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitter1.Enabled = false;
            this.splitter1.Location = new System.Drawing.Point(0, 340);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(760, 3);
            this.splitter1.TabIndex = 3;
            this.splitter1.TabStop = false;
            // 
            // UserControlDataBaseConnectionInfos
            // 
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.pnlFull);
            this.Controls.Add(this.panelDBCI1);
            this.Name = "UserControlDataBaseConnectionInfos";
            this.Size = new System.Drawing.Size(760, 410);
            this.Tag = "SID_DBCONINFO";
            this.pnlFull.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridInfo)).EndInit();
            this.grpPurgeRecording.ResumeLayout(false);
            this.grpPurgeRecording.PerformLayout();
            this.grpRunset.ResumeLayout(false);
            this.grpRunset.PerformLayout();
            this.grpByDate.ResumeLayout(false);
            this.grpByDate.PerformLayout();
            this.panelDBCI1.ResumeLayout(false);
            this.panelDBCI1.PerformLayout();
            this.ResumeLayout(false);

        }
		#endregion

        #region Utility Functions
        /// <summary>
        /// Populates the Grid
        /// </summary>
        public void BindGrid()
        {
            // Columns are generated from the collection's ItemType, so the indices 1 and 2 used
            // below are positional and depend on that generated column order.
            SyncGridUtilities.InitializeGridLookAndFeel(this.gridInfo);
            CustomCollection aCustomCollection = this.CustCollection as CustomCollection;
            SyncGridUtilities.InitializeGridColumns(this.gridInfo, aCustomCollection.ItemType, null, true, null);
            // The "EllipsisText" cell model has to be registered before any column names it as its
            // CellType.
            this.gridInfo.TableModel.Model.CellModels.Add("EllipsisText", new EllipsisCellModel(this.gridInfo.TableModel.Model));
            // In the add-new row, column 1 is a plain text box, while existing rows get the
            // ellipsis cell with a button that raises gridInfo_TableControlCellButtonClicked.
            this.gridInfo.TableDescriptor.Columns[1].Appearance.AddNewRecordFieldCell.CellType = "TextBox";
            this.gridInfo.TableDescriptor.Columns[1].Appearance.AnyRecordFieldCell.CellType = "EllipsisText";
            this.gridInfo.TableDescriptor.Columns[2].Appearance.AnyRecordFieldCell.CellType = "ComboBox";
            // Column 2 becomes a drop-down whose choices come from the options' DBTypes list.
            this.gridInfo.TableDescriptor.Columns[2].Appearance.AnyRecordFieldCell.DataSource = _bellatorApp.GetOptions().DBTypes;
            this.gridInfo.TableDescriptor.Columns[1].Appearance.AnyRecordFieldCell.ShowButtons = GridShowButtons.Show;
            // The data source is assigned only after the cell types are set up.
            this.gridInfo.DataSource = aCustomCollection;
			this.gridInfo.TableOptions.AllowSelection = GridSelectionFlags.Row | GridSelectionFlags.Column | GridSelectionFlags.Table | GridSelectionFlags.Cell | GridSelectionFlags.Multiple | GridSelectionFlags.Shift | GridSelectionFlags.Keyboard | GridSelectionFlags.AlphaBlend | GridSelectionFlags.MixRangeType;
        }

        /// <summary>
        /// Chooses the branch by the collection's ItemType, not by _collectionName, and returns the
        /// active DBInfo held in the options object. It returns null when ItemType matches none of
        /// the three connection types.
        /// </summary>
        public DBInfo GetDBInfo()
        {
			CustomCollection aCustomCollection = this.CustCollection as CustomCollection;
			DBInfo aDBInfo = null;

            if (aCustomCollection.ItemType == typeof(BELLATORTuningConnection))
                aDBInfo = _bellatorApp.GetOptions().TuningConnectionObj.GetActiveTuningDBInfo();
            else if (aCustomCollection.ItemType == typeof(BELLATORRecordingValuesConnection))
                aDBInfo = _bellatorApp.GetOptions().RecordingValuesConnectionObj.GetActiveRecordingValuesDBInfo();
            else if (aCustomCollection.ItemType == typeof(BELLATOROfflineConnection))
                aDBInfo = _bellatorApp.GetOptions().OfflineConnectionObj.GetActiveOfflineDBInfo();

			return aDBInfo;
        }

        #endregion


        /// <summary>
        /// Plain get and set with no notification; setting it does not rebind the grid.
        /// </summary>
        public object CustCollection
        {
            get
            {
                return this._custCollection;
            }
            set
            {
                this._custCollection = value;
            }
        }
        /// <summary>
        /// Only ellipsis cells open the file dialog. The chosen path is made absolute and written
        /// through ApplyText, so it lands in the grid cell as an edit and reaches the collection
        /// only when Save commits changes.
        /// </summary>
        private void gridInfo_TableControlCellButtonClicked(object sender, GridTableControlCellButtonClickedEventArgs e)
        {
            if (e.TableControl.Table.TableModel.Model[e.Inner.RowIndex, e.Inner.ColIndex].CellType == "EllipsisText")
            {
                OpenFileDialog aOpenFileDialog = new OpenFileDialog();
                aOpenFileDialog.Filter = "*.mdb |";
                if (aOpenFileDialog.ShowDialog() == DialogResult.OK)
                {
                    string str = Path.GetFullPath(aOpenFileDialog.FileName);
                    GridTableCellStyleInfo aGridTableCellStyleInfo = this.gridInfo.TableControl.Model[e.Inner.RowIndex, e.Inner.ColIndex];
                    aGridTableCellStyleInfo.ApplyText(str);
                }
            }
        }
        private void gridInfo_TableControlCheckBoxClick(object sender, GridTableControlCellClickEventArgs e)
        {

        }

        #region ILRRUIContainer Members

        public void Refresh()
        {

        }

        public void CopyMasterProperties()
        {
            
        }

        public void Paste()
        {
           
        }

        public void Copy()
        {
            
        }

        /// <summary>
        /// Prints only while a grid cell is active; otherwise the call does nothing.
        /// </summary>
        public void Print()
        {
            if (this.gridInfo.TableControl.CurrentCell.IsActive)
            {
                GridGroupingPrint aGridGroupingPrint = new GridGroupingPrint();
                aGridGroupingPrint.PrintData(this.gridInfo, true);
            }
        }

        public void Delete()
        {
            
        }

        public void ArrangeColumns()
        {
            
        }

        public void ClearFilter()
        {
           
        }

        public void InsertNewRows()
        {
          
        }

        public void ImportToExcel()
        {
          
        }

        public void Export()
        {
            
        }

        public void SelectionPaste()
        {
           
        }

        public void RightLevel()
        {
            
        }

        public void LeftLevel()
        {
            
        }

        public void UpLevel()
        {
            
        }

        public void DownLevel()
        {
            
        }

        public bool SupportsMasterPropertiesCopy()
        {
            return false;
        }

        public bool SupportsCopy()
        {
            return false;
        }

        public bool SupportsPaste()
        {
            return false;
        }

        public bool SupportsExport()
        {
            return false;
        }

        public bool SupportsSave()
        {
            return false;
        }

        public bool SupportsRefresh()
        {
            return false;
        }

        public bool SupportsDelete()
        {
            return false;
        }

        public bool SupportsPrint()
        {
            return true;
        }

        public bool SupportsArrangeColumns()
        {
            return false;
        }

        public bool SupportsClearFilter()
        {
            return false;
        }

        public bool SupportsInsertNewRows()
        {
            return false;
        }

        public bool SupportsImportToExcel()
        {
            return false;
        }

        public bool SupportsSelectionPaste()
        {
            return false;
        }

        public bool SupportsLevel()
        {
            return false;
        }

        public System.Windows.Forms.TabControl ParentTabControl
        {
            get
            {
                return null;
            }
            set
            {
                
            }
        }

        public System.Windows.Forms.TabPage ParentTabPage
        {
            get
            {
                    return null;
            }
            set
            {
                
            }
        }

        /// <summary>
        /// Does nothing when the collection reports no changes.
        /// </summary>
        public void Save()
        {
            CustomCollection aCustomCollection = this.CustCollection as CustomCollection;

            if (aCustomCollection.GetChanges().Count > 0)
            {
                // The commit comes before the run controller and recording-values manager are
                // reinitialized, so they are set up again only after the new rows are written.
                _bellatorApp.DBManagerObj.CommitCollection(aCustomCollection.GetChanges());
                _bellatorApp.RunControllerObj.Initialize();
                _bellatorApp.RecordingValuesManagerObj.Initialize();
                aCustomCollection.RefreshCollection();
                    // A static flag on OptionsUserControl, set on every save that had changes,
                    // whichever collection it is.
                    OptionsUserControl.saved = true;
                // The flag is raised only for the tuning collection. It compares the exact runtime
                // type, so a subclass of BELLATORTuningConnections would not raise it.
                if (aCustomCollection.GetType() == typeof(BELLATORTuningConnections))
                {
                    _bellatorApp.GetOptions().TunningConfigurationChanged = true;
                }
                // Rebuilt after saving so that the status label, enabled state and run-set list
                // reflect the stored settings.
                InitializePurgePanel();
            }
        }

       

        /// <summary>
        /// Returns false when GetDBInfo gives null or the DBManager constructor throws. Exceptions
        /// from DBManager.TestConnection itself are not caught here.
        /// </summary>
        private bool TestConnection()
        {
            DBInfo aDBInfo = GetDBInfo();
            if (aDBInfo != null)
            {
                DBManager aDBManager;
                try
                {
                    aDBManager = new DBManager(aDBInfo);
                }
                catch
                {
                    return false;
                }
                return aDBManager.TestConnection(aDBInfo);
            }
            else
                return false;
        }

        /// <summary>
        /// After the message box, InitializePurgePanel runs TestConnection again, so one click
        /// tests the connection twice.
        /// </summary>
        private void btnTestConn_Click(object sender, EventArgs e)
        {

            if (TestConnection())
            {
                BELLATORMessagBox.ShowMessage("SID_TEST_SUCCESS", "SID_TESTSUCCESS", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                BELLATORMessagBox.ShowMessage("SID_TEST_FAILURE", "SID_TESTFAIL", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            InitializePurgePanel();
        }

        #region ILRRUIContainer Members


        public void ClearSort()
        {
            SyncGridUtilities.ClearSort(gridInfo);
        }

        public bool SupportsClearSort()
        {
            return true;
        }

        #endregion

        #region ILRRUIContainer Members


        public void CopyUOMTypes()
        {
            
        }

        public bool SupportsCopyUOMTypes()
        {
            return false;
        }

        #endregion

        #region ILRRUIContainer Members


        /// <summary>
        /// Goes through the same active-cell check and PrintData call as Print.
        /// </summary>
        public void PrintPreview()
        {
            if (this.gridInfo.TableControl.CurrentCell.IsActive)
            {
                GridGroupingPrint aGridGroupingPrint = new GridGroupingPrint();
                aGridGroupingPrint.PrintData(this.gridInfo, true);
            }
        }

        #endregion

        #region ILRRUIContainer Members


        public void ShowPropertyList()
        {
            
        }

        #endregion

        #region ILRRUIContainer Members


        public void ShowComponentList()
        {
           
        }

        #endregion

        #region ILRRUIContainer Members


        public bool SupportsResultsFilter()
        {
            return false;
        }

        #endregion

        #region ILRRUIContainer Members


        public void LeftColMovement()
        {
            
        }

        public void RightColMovement()
        {
           
        }

        #endregion

        #region ILRRUIContainer Members


        /// <summary>
        /// Uses a new GridGroupingPrint on each call and has no active-cell condition.
        /// </summary>
        public void PageSetup()
        {
            GridGroupingPrint aGridGroupingPrint = new GridGroupingPrint();
            aGridGroupingPrint.PageSetUp();
        }

        public void Undo()
        {
            
        }

        public bool SupportsPageSetup()
        {
            return true;
        }

        public bool SupportsUndo()
        {
            return false;
        }

        #endregion      

        #region ILRRUIContainer Members



        public void OpenCompositeView()
        {
            
        }

        public void TransposeView()
        {
            
        }

        public void OpenQuery()
        {
            
        }

        public void OpenView()
        {
            
        }

        public bool SupportsOpenCompositeView()
        {
            return false;
        }

        public bool SupportsTransposeView()
        {
            return false;
        }

        public bool SupportsOpenQuery()
        {
            return false;
        }

        public bool SupportsOpenView()
        {
            return false;
        }

        public bool SupportsCompositeView()
        {
            return false;
        }

        #endregion

        #region Data Member Declaration

        private Panel pnlFull;
        private Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl gridInfo;
        private Button btnTestConn;
        private Panel panel1;
        private Splitter splitter1;
        private Panel panelDBCI1;
        private SplitContainer splitContainer1;
        private GroupBox grpPurgeRecording;
        private Label lblRecDBConnectionStatus;
        private Button btnPurgeRecording;
        private RadioButton rbRecByRunset;

        private GroupBox grpRunset;
        private Label label1;
        private ComboBox cmbRunSets;
        private RadioButton rbRecByDate;
        private GroupBox grpByDate;
        private DateTimePicker dtRecStartDate;
        private Label lblStartDate;
        private Label lblEndDate;
        private DateTimePicker dtRecEndDate;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        #endregion

        #region ILRRUIContainer Members

        /// <summary>
        /// Only records the Delete key; every key, Delete included, still goes on to the base
        /// handler, so the grid still sees it.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Delete)
            {
                _isDeletePress = true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        #endregion

        /// <summary>
        /// Example: the user presses Delete and answers No, so the flag is false and the deletion
        /// is cancelled. The user then presses Delete again and answers Yes, so this deletion and
        /// any later one not started by the Delete key go ahead.
        /// </summary>
        private void gridInfo_RecordDeleting(object sender, Syncfusion.Grouping.RecordEventArgs e)
        {
            if (_isDeletePress)
            {
                DialogResult aDialogResult = BELLATORMessagBox.ShowMessage("SID_DELETE_RECORD", "SID_LABEL", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (aDialogResult == DialogResult.Yes)
                {
                    _isRecordeDel= true;
                }
                else
                {
                    
                    _isRecordeDel = false;
                }
                _isDeletePress = false;

            }
            if (!_isRecordeDel)
            {
                e.Cancel = true;
            }
        }

        #region ILRRUIContainer Members


        /// <summary>
        /// Always true, so this control always takes part in dirty checks.
        /// </summary>
        public bool PerformDirtyChk
        {
            get
            {
               return true;
            }
        }
        #endregion

        /// <summary>
        /// OFFLINE and NONE do nothing here; for OFFLINE the purge group is hidden anyway.
        /// </summary>
        private void btnPurgeRecording_Click(object sender, EventArgs e)
        {
            switch (_collectionName)
            {
                case CollectionNames.TUNING:
                    PurgeTuningData();
                    break;
                    
                case CollectionNames.RECORDING_VALUES:
                    PurgeRecordingValues();
                    break;
             }
        }

        /// <summary>
        /// Always purges by date range, since the tuning panel hides the radio buttons and the
        /// run-set group.
        /// </summary>
        private void PurgeTuningData()
        {
            // The tuning historian is looked up by the _bellatorApp.TUNNING key. If no assembly of that
            // type is loaded, the cast yields null and PurgeData throws.
            Valnoria.LightRidge.HistorianConnect.TuningHistorian aTuningHistorian = _bellatorApp.LoadedOffLineHistorianAssemblies[_bellatorApp.TUNNING] as Valnoria.LightRidge.HistorianConnect.TuningHistorian;
            // Both bounds are formatted with SymConverter.Culture before being passed as strings.
            aTuningHistorian.PurgeData(dtRecStartDate.Value.ToString(SymConverter.Culture), dtRecEndDate.Value.ToString(SymConverter.Culture));
        }

        /// <summary>
        /// The date branch deletes only rows lying wholly inside the range. For a range of 10:00 to
        /// 12:00, a row from 10:15 to 11:00 is deleted, but a row from 09:30 to 10:30 is kept. The
        /// run-set branch deletes by RunID and then reloads the combo.
        /// </summary>
        private void PurgeRecordingValues()
        {
            string sql;
            if (rbRecByDate.Checked)
            {
                sql = @"Delete From SiteComponentPropertyValueChangeUserAndTime
Where Cast(startTime As DateTime) >= '" + dtRecStartDate.Value.ToString(SymConverter.Culture) + "' and Cast(EndTime As DateTime) <= '" + dtRecEndDate.Value.ToString(SymConverter.Culture) + "'";
                _bellatorApp.RecordingValuesManagerObj.RecordingValuesDBManagerObj.CommitSQL(sql);
            }
            else
            {
                BELLATORRunRecords records = new BELLATORRunRecords();
                // Single quotes in the selected RunID are doubled so the value stays inside its
                // SQL string literal.
                string runId = Convert.ToString(cmbRunSets.SelectedValue).Replace("'", "''");
                string deletedRunRecordSQL = "Delete from RunRecords where RunID = '" + runId + "'";
                // The RunRecords row is deleted first, then the value rows for the same run; each
                // is a separate CommitSQL call.
                _bellatorApp.RecordingValuesManagerObj.RecordingValuesDBManagerObj.CommitSQL(deletedRunRecordSQL);
                sql = "Delete from SiteComponentPropertyValueChangeUserAndTime where RunID = '" + runId + "'";
                _bellatorApp.RecordingValuesManagerObj.RecordingValuesDBManagerObj.CommitSQL(sql);
                _bellatorApp.RecordingValuesManagerObj.PopulateCollection(records);
                // The old binding is cleared before the freshly loaded list is bound, and the
                // display and value members are set again afterwards.
                cmbRunSets.DataSource = null;
                cmbRunSets.DataSource = records;
                cmbRunSets.DisplayMember = "RunName";
                cmbRunSets.ValueMember = "RunID";
            }
        }

        /// <summary>
        /// Both radio buttons call this, so each change enables exactly the group that belongs to
        /// the checked radio.
        /// </summary>
        private void rbRecByDate_CheckedChanged(object sender, EventArgs e)
        {
            this.grpByDate.Enabled = this.rbRecByDate.Checked;
            this.grpRunset.Enabled = this.rbRecByRunset.Checked;
        }

        /// <summary>
        /// NONE leaves the purge group as the designer built it.
        /// </summary>
        private void InitializePurgePanel()
        {
            switch (_collectionName)
            {
                case CollectionNames.TUNING:
                    InitializePurgePanelForTuning();
                    break;

                case CollectionNames.OFFLINE:
                    this.grpPurgeRecording.Visible = false;
                    break;

                case CollectionNames.RECORDING_VALUES:
                    InitializePurgePanelForRecordingValues();
                    break;

                case CollectionNames.NONE:
                    break;

            }
        }

        private void InitializePurgePanelForTuning()
        {
            // The "{0:S}" placeholder in the localized header is replaced with a fixed word rather
            // than run through string.Format.
            this.grpPurgeRecording.Text = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_Purge_DATABASE").Replace("{0:S}", "Tuning");
            // On success only the date-range group stays visible; its enabled state is whatever
            // the radio buttons last set.
            if (TestConnection())
            {
                rbRecByDate.Visible = false;
                rbRecByRunset.Visible = false;
                this.grpPurgeRecording.Enabled = true;
                grpRunset.Visible = false;
                // GetDBInfo is called again here, and the database name is appended directly to
                // the localized prefix.
                lblRecDBConnectionStatus.Text = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_CONNECTED_TO") + GetDBInfo().DatabaseName;
            }
            else
            {
                lblRecDBConnectionStatus.Text = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_CONNECTION_FAILED").Replace("{0:S}", "Tuning");
                // On failure the whole purge group is disabled, so the Purge button cannot be
                // clicked.
                this.grpPurgeRecording.Enabled = false;
            }
        }

        private void InitializePurgePanelForRecordingValues()
        {
            this.grpPurgeRecording.Text = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_Purge_DATABASE").Replace("{0:S}", "Recording");
            if (TestConnection())
            {
                // The run-set list comes from the recording-values manager and shows RunName while
                // its value is RunID, which PurgeRecordingValues reads.
                BELLATORRunRecords aRunRecords = new BELLATORRunRecords();
                _bellatorApp.RecordingValuesManagerObj.PopulateCollection(aRunRecords);
                cmbRunSets.DataSource = aRunRecords;
                cmbRunSets.DisplayMember = "RunName";
                cmbRunSets.ValueMember = "RunID";
                this.grpPurgeRecording.Enabled = true;
                // Mirrors rbRecByDate_CheckedChanged so the subgroups match the radio buttons even
                // if no change event has fired yet.
                this.grpByDate.Enabled = this.rbRecByDate.Checked;
                this.grpRunset.Enabled = this.rbRecByRunset.Checked;
                lblRecDBConnectionStatus.Text = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_CONNECTED_TO") + GetDBInfo().DatabaseName;

            }
            else
            {
                lblRecDBConnectionStatus.Text = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_CONNECTION_FAILED").Replace("{0:S}", "Recording");
                this.grpPurgeRecording.Enabled = false;
            }
        }

        #endregion
    }
}
