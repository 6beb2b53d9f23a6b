/*
 * Edits the named run control sets held in the RunOptions given to the constructor, and starts
 * runs through the application object stored in the AppDomain slot "AppObject". Choosing a set
 * rebinds every control to that set and its sub-objects through WinForms data binding. SetUI and
 * the data source handler then enable or disable controls according to the data source type, auto
 * run and schedule choices. The four run buttons share one sequence: connection check, save check,
 * copying the grid's checked modes into the active set, record-run validation, then one run call
 * on the application. Events from the shared RunController update the status label and the data
 * window, and the Initialize Models button chains repeated runs through its own completed and
 * stopped handlers.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using System.Runtime.CompilerServices;
using Valnoria.LightRidge.Runcontrol;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.ExecutionEngine.Model;
using Valnoria.LightRidge.HistorianConnect;
using Valnoria.LightRidge.Options;
using Valnoria.Utils;
using Valnoria.Utils.MessageLogger;
using Valnoria.Utils.MessageDispatcher;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.PEAdvisor.GridUtilities;
using Syncfusion.Windows.Forms.Grid.Grouping;
using HeaderDispatcher = Valnoria.Utils.HeaderDispatcher;
using DBOptions = Valnoria.LightRidge.Options.DBOptions;



namespace Valnoria.LightRidge.PEAdvisor
{
    /// <summary>
    /// The ILRRUIContainer members further down let a host query and issue container commands; in
    /// this dialog most command methods have empty bodies and the Supports members return fixed
    /// answers.
    /// </summary>
    public class RunControlPanelDialog : Form, ILRRUIContainer
    {
        #region Fielda
        /// <summary>
        /// Holds every run control set. RunControlSetsObj is indexed both by
        /// SelectedRunControlIndex and by cmbRunControlSet.SelectedIndex, which stay aligned
        /// because Load adds combo items in list order and New, Cancel and Delete change both lists
        /// at the same position.
        /// </summary>
        private Valnoria.LightRidge.Runcontrol.RunOptions _runOptionsObj = null;
        /// <summary>
        /// The application's shared controller. The four run events subscribed in the two-argument
        /// constructor are removed in Dispose, while the tuning database event is removed in the
        /// Closing handler.
        /// </summary>
        private RunController _runController = null;
        private BELLATORApp _app = null;
        /// <summary>
        /// RunCompleted takes one saved set from this queue per completion and asks each loaded
        /// online historian to prepare a collection for it; when isAborted is set, it clears the
        /// whole queue instead.
        /// </summary>
        private Queue _runQueue = new Queue();
        /// <summary>
        /// When set, RunCompleted puts its name in the status label and raises _flagged.
        /// </summary>
        private BELLATORHistSavedSet _savedSet = null;
        private LordaVexPoints _savedPoints = null;
        /// <summary>
        /// Name of the active tuning database, read at construction. It is shown in lblTuningDB
        /// when the tuning source is chosen and the tuning configuration has not changed since. It
        /// stays empty when no active tuning database exists.
        /// </summary>
        string _sDBName = "";
        private System.ComponentModel.IContainer components;
        private System.Threading.Timer timer;
        /// <summary>
        /// checkAndRun logs this as the run start, and this value plus the data window span as the
        /// run end.
        /// </summary>
        private DateTime timeSliceStart;
        private DateTime timeSliceEnd;
        private DateTime startSeris;
        private DateTime timeTandemSeries;
        private BELLATORModes _bellatorModes;
        private BELLATOROptions _bellatorOptions = null;

        /// <summary>
        /// Time window passed to the constructor; dateTimeWindow_ValueChanged replaces a null value
        /// with the public TimeWnd property.
        /// </summary>
        TimeWindow _timeWnd;
        /// <summary>
        /// False while the data window end picker's calendar is open, true again after it closes.
        /// </summary>
        bool _isEndDateTimeClose = true;
        /// <summary>
        /// False between DropDown and CloseUp of the auto run end picker, so ValueChanged skips the
        /// end-after-start check while the user browses the calendar; CloseUp sets it back and runs
        /// the check once on the final value.
        /// </summary>
        bool _isDateTimePickerAutoRunEndTime = true;
        /// <summary>
        /// Same role as the end flag, for the auto run start picker.
        /// </summary>
        bool _isDateTimePickerAutoRunStartTime = true;
        /// <summary>
        /// When true, the next RunCompleted that finds queued sets empties the queue and re-enables
        /// the form instead of preparing another set.
        /// </summary>
        bool isAborted = false;

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox groupBox8;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox cmbTandemOffsetUnits;
        private System.Windows.Forms.TextBox txtTandemOffset;
        private System.Windows.Forms.CheckBox chkTandemRuns;
        private System.Windows.Forms.ComboBox cmbIncrementUnits;
        private System.Windows.Forms.TextBox txtTimeIncrment;
        private System.Windows.Forms.RadioButton rbSequentialDataSets;
        private System.Windows.Forms.RadioButton rbRandomSets;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.Button btnRun;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnNew;
        private System.Windows.Forms.Button btnInitializeModels;
        private System.Windows.Forms.Button btnRunAdvance;
        private System.Windows.Forms.Button btnRunEnteredWindow;
        private System.Windows.Forms.CheckBox chkRecordValues;
        private System.Windows.Forms.CheckBox chkAutoRun;
        private System.Windows.Forms.CheckBox chkSaveDataSets;
        private System.Windows.Forms.GroupBox groupBoxAutoRun;
        private System.Windows.Forms.DateTimePicker dateTimePickerAutoRunEnd;
        private System.Windows.Forms.Label lblAutoRunEndDateTime;
        private System.Windows.Forms.DateTimePicker dateTimePickerAutoRunStart;
        private System.Windows.Forms.Label lblAutoRunStartTime;
        private System.Windows.Forms.CheckBox chkAutoRunBoundries;
        private System.Windows.Forms.ComboBox cmbRunControlSet;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label lblDBName;
        private System.Windows.Forms.Label lblTuningDB;
        private System.Windows.Forms.ComboBox cmbOfflineDataSource;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox cmbDataSourceType;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox groupBox2;
        private Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl  gridModes;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.ComboBox cmbDataWindowUnits;
        private System.Windows.Forms.TextBox txtDataWindowSize;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.DateTimePicker dateTimeDataWindowEnd;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.DateTimePicker dateTimeDataWindowStart;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.ComboBox cmbLagUnits;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtLag;
        private System.Windows.Forms.RadioButton rbForwardLooking;
        private System.Windows.Forms.RadioButton rbHistorical;
        private System.Windows.Forms.RadioButton rbCurrent;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.DateTimePicker dateTimeSeriesEnd;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.DateTimePicker dateTimeSeriesStart;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Button BtnRunNextStep;
        private System.Windows.Forms.RadioButton chkTimeIncrement;
        /// <summary>
        /// Unbound checkbox column wired into gridModes. It records which modes are checked
        /// separately from the bound mode list, and SetSelectedModes and the grid's cell handler
        /// read it through GetSelectedRecords.
        /// </summary>
        private Valnoria.LightRidge.PEAdvisor.GridUtilities.GridUnBoundColumn _unBoundModes;

        /// <summary>
        /// Raised by RunCompleted whenever _savedSet is present.
        /// </summary>
        bool _flagged = false;
        private System.Windows.Forms.GroupBox grpRecordRun;
        private System.Windows.Forms.Label lblRunName;
        private System.Windows.Forms.Label lblDesc;
        private System.Windows.Forms.TextBox txtDesc;
        private System.Windows.Forms.ComboBox cmbRecordRun;
        /// <summary>
        /// Run records searched by SetRecordRunDesc and counted by the Activated handler.
        /// </summary>
        private BELLATORRunRecords _bellatorRunRecords = new BELLATORRunRecords();
        private System.Windows.Forms.CheckBox chkEnableBackfilling;
        private System.Windows.Forms.CheckBox chkSaveOfflinehistorian;
        /// <summary>
        /// Filled by the recording values manager and used as the record run combo's data source.
        /// </summary>
        private BELLATORRunSets _bellatorRunSets = new BELLATORRunSets();

        /// <summary>
        /// Pass counter for least-squares tuning runs. The Initialize Models button sets it to 1
        /// after the first run, and each completion adds one and runs again while the counter is at
        /// most NumberOfPasses. With NumberOfPasses 3 the counter goes 1, 2, 3, 4, giving three
        /// runs before the workbook is saved and closed.
        /// </summary>
        private int _numberOfPasses = 0;

        private System.EventHandler _lastExecutedMethod;
        private System.Windows.Forms.TabPage _parentTabPage;
        private System.Windows.Forms.TabControl _parentTabControl;
        /// <summary>
        /// Backing field of the TimeWnd property.
        /// </summary>
        public TimeWindow timeWindow;
        #endregion
        #region Constructors

        /// <summary>
        /// Builds the controls and the data source list only; it sets no run options, application
        /// object or mode grid, which the two-argument constructor provides.
        /// </summary>
        public RunControlPanelDialog()
        {
            InitializeComponent();
            bindDataSorceTypeComboBox();
            _runController.CurrentTunningDBChanged += new EventHandler(_runController_CurrentTunningDBChanged);
        }

        /// <summary>
        /// The controller passes the database name as the sender; a sender of any other type
        /// becomes null through the as cast.
        /// </summary>
        void _runController_CurrentTunningDBChanged(object sender, EventArgs e)
        {
            lblTuningDB.Text = sender as string;

        }

        /// <summary>
        /// Adds the four localized source names in a fixed order. The handlers compare
        /// cmbDataSourceType.Text with these same header strings, so the text, not the index,
        /// selects the behaviour.
        /// </summary>
        private void bindDataSorceTypeComboBox()
        {

            cmbDataSourceType.Items.Add(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_ONLINE"));
            cmbDataSourceType.Items.Add(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_OFFLINE"));
            cmbDataSourceType.Items.Add(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_OFFLINE_FEEDBACK_ONLINE"));
            cmbDataSourceType.Items.Add(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_TUNING"));

        }

        /// <summary>
        /// Order matters: _runOptionsObj and _bellatorModes must be set before BindGridModes, because
        /// that method reads the selected set's modes from _runOptionsObj.
        /// </summary>
        public RunControlPanelDialog(Valnoria.LightRidge.Runcontrol.RunOptions runOptions, TimeWindow timeWnd)
        {

            InitializeComponent();
            _timeWnd = timeWnd;

            _runOptionsObj = runOptions;

            // Every later step that touches _app depends on the host having stored the application
            // object in this AppDomain slot before the dialog is created.
            _app = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;

            // The project's mode list, which BindGridModes uses both as the grid's data source and
            // for looking up mode ids.
            _bellatorModes = Valnoria.LightRidge.BusinessObjects.BELLATORModel.ProjectModes;
            bindDataSorceTypeComboBox();
            BindGridModes();


            // Each subscription made here is matched by a removal in Dispose. Removing with a
            // freshly created delegate works because delegate equality compares target and method.
            _runController = _app.RunControllerObj;
            _runController.RunStarted += new RunStartedDel(_runController_RunStarted);
            _runController.ReceivedPoint += new Valnoria.LightRidge.PEAdvisor.ReceivedPointDataDel(_runController_ReceivedPoint);
            _runController.RunCompleted += new EventHandler(_runController_RunCompleted);
            _runController.RunStopped += new EventHandler(_runController_RunStopped);

            int activeIndex = 0;

            // Options object kept for reading the active tuning and offline database names later.
            _bellatorOptions = _app.GetOptions();

            _runController.CurrentTunningDBChanged += new EventHandler(_runController_CurrentTunningDBChanged);

            // Failures while reading the tuning database or the recorded runs are logged and
            // swallowed, so the dialog still opens with whatever record-run state was reached.
            try
            {

                DBOptions.DBInfo aDbInfo = _bellatorOptions.TuningConnectionObj.GetActiveTuningDBInfo();

                // A null info leaves _sDBName empty.
                if (aDbInfo != null) _sDBName = aDbInfo.DatabaseName;

                // CheckRecordingValuesDB also enables or disables chkRecordValues, so the checkbox
                // and the record-run inputs are set together here.
                if (CheckRecordingValuesDB())
                {

                    BindRecordRunCombo();

                    // The name and description inputs open enabled only when the selected set
                    // already asks to record values.
                    if (this._runOptionsObj.RunControlSetsObj[this._runOptionsObj.SelectedRunControlIndex].RecordValues)
                    {
                        SetRecordRunActivityUI(true);
                        SetRecordRunDesc();
                    }
                    else
                        SetRecordRunActivityUI(false);
                }
                else
                    SetRecordRunActivityUI(false);

            }
            catch (Exception ex)
            {

                // Logged at ERROR level; the exception is not rethrown.
                Logger.LogMessage(typeof(RunControlPanel), "RunControlPanelDialog:" + ex.Message, Logger.Level.ERROR);
            }
        }

        /// <summary>
        /// Rebuilds the mode grid from scratch. It reassigns the data source, clears the columns,
        /// wires a fresh unbound selection column, checks the modes listed in the selected set,
        /// then adds a ModeName column. It runs from the constructor and again from Load, so the
        /// grid ends up reflecting the set selected when Load runs.
        /// </summary>
        private void BindGridModes()
        {
            //Grid Appearance for behaviour 
            gridModes.Appearance.AnyHeaderCell.Font.Bold = true;
            gridModes.Appearance.AnyHeaderCell.Interior = new Syncfusion.Drawing.BrushInfo(System.Drawing.SystemColors.InactiveCaptionText);
            gridModes.BackColor = SystemColors.Window;

            gridModes.TableDescriptor.Appearance.AlternateRecordFieldCell.Interior = new Syncfusion.Drawing.BrushInfo(System.Drawing.SystemColors.InactiveCaptionText);
            gridModes.TableDescriptor.Appearance.AnyHeaderCell.Interior = new Syncfusion.Drawing.BrushInfo(System.Drawing.SystemColors.ControlLight);
            gridModes.TableDescriptor.Appearance.GroupCaptionCell.Font.Bold = true;
            gridModes.TableDescriptor.Appearance.GroupCaptionCell.Interior = new Syncfusion.Drawing.BrushInfo(Syncfusion.Drawing.PatternStyle.Solid, System.Drawing.SystemColors.WindowText, Color.RoyalBlue);
            // The caption places the grid's {RecordCount} placeholder between two localized header
            // strings.
            gridModes.TableDescriptor.TopLevelGroupOptions.CaptionText = (HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_MODES") + " {RecordCount} " + HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_ITEMS"));
            gridModes.TableDescriptor.Appearance.GroupCaptionCell.TextColor = System.Drawing.Color.White;

            //Setting the Grid Settings
            gridModes.TableDescriptor.AllowNew = false;
            // Editing stays allowed so the selection checkboxes can be toggled, while adding and
            // removing rows is blocked so the bound mode list cannot change from the grid.
            gridModes.TableDescriptor.AllowEdit = true;
            gridModes.TableDescriptor.AllowRemove = false;


            gridModes.DataSource = _bellatorModes;
            // Columns[0], styled below, must be the selection column that WireGrid adds, because
            // the list is empty after this Clear and ModeName is only added afterwards.
            gridModes.TableDescriptor.Columns.Clear();

            _unBoundModes = new GridUnBoundColumn();

            _unBoundModes.WireGrid(gridModes);

            BELLATORModes activeModes = new BELLATORModes();

            // SelectedModes holds mode ids; each is turned into a string and looked up, and an id
            // with no matching mode is skipped.
            ArrayList layerModes = _runOptionsObj.RunControlSetsObj[_runOptionsObj.RunControlSetsObj.SelectedIndex].SelectedModes;

            foreach (Object o in layerModes)
            {
                String modeId = o.ToString();
                BELLATORMode activeMode = _bellatorModes.GetModeByID(modeId);
                if (activeMode != null)
                {
                    activeModes.Add(activeMode);
                }

            }

            // Marks each listed mode as checked in the unbound column.
            foreach (BELLATORMode mode in activeModes)
            {
                _unBoundModes.SetRecord(mode, true);
            }

            this.gridModes.TableDescriptor.Columns[0].Appearance.AnyHeaderCell.BackColor = Color.Blue;
            this.gridModes.TableDescriptor.Columns[0].HeaderText = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_IS_SELECTED");
            this.gridModes.TableDescriptor.Columns[0].Appearance.ColumnHeaderCell.TextColor = Color.White;

            GridColumnDescriptor colDesc1 = new GridColumnDescriptor();
            colDesc1.HeaderText = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_MODENAME");
            colDesc1.MappingName = "ModeName";
            colDesc1.AllowFilter = true;
            // Fixed width. Column resizing is cancelled by gridModes_TableControlResizingColumns,
            // so this width stays.
            colDesc1.Width = 193;

            GridTableCellStyleInfo gridCollStyle1 = colDesc1.Appearance.GetStyle(GridTableCellType.TableSummaryCell);
            GridTableCellStyleInfo gridColAppearance = colDesc1.Appearance.GetStyle(GridTableCellType.ColumnHeaderCell);
            gridColAppearance.BackColor = System.Drawing.Color.Blue;
            gridColAppearance.TextColor = System.Drawing.Color.White;

            gridCollStyle1.ReadOnly = true;

            this.gridModes.TableDescriptor.Columns.Add(colDesc1);

            // The cell handler keeps the dependencies between modes "1", "2" and "3" whenever a
            // selection changes.
            this.gridModes.TableControlCurrentCellChanged += new GridTableControlEventHandler(gridModes_TableControlCurrentCellChanged);
            this.gridModes.TableControlResizingColumns += new GridTableControlResizingColumnsEventHandler(gridModes_TableControlResizingColumns);

        }

        /// <summary>
        /// Cancels every column resize the user starts.
        /// </summary>
        void gridModes_TableControlResizingColumns(object sender, GridTableControlResizingColumnsEventArgs e)
        {
            e.Inner.Cancel = true;
        }
        private void BindRunControlPanelToRunControlSet(RunControlSet rcs)
        {

        }


        #endregion

        #region Private Methods

        /// <summary>
        /// Returns whether a recording database exists. When none does, it also clears RecordValues
        /// on the application's active set and disables the checkbox, so a set cannot stay in
        /// record mode without a database.
        /// </summary>
        private bool CheckRecordingValuesDB()
        {
            bool retVal=false;
            if (!_app.RecordingValuesManagerObj.ExistsRecordingDB())//No Recording DB is available
            {
                _app.ActiveRunControlSet.RecordValues = false;
                chkRecordValues.Enabled = false;
                retVal=false;
            }
            else
            {
                chkRecordValues.Enabled = true;
                retVal = true;
            }
            return retVal;
        }
        /// <summary>
        /// Clears data bindings on the whole control tree on both dispose paths. The run controller
        /// handlers are removed only on an explicit Dispose, before the components are released.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            ClearBindings(this);
            if (disposing)
            {
                _runController.RunStarted -= new RunStartedDel(_runController_RunStarted);
                _runController.ReceivedPoint -= new Valnoria.LightRidge.PEAdvisor.ReceivedPointDataDel(_runController_ReceivedPoint);
                _runController.RunCompleted -= new EventHandler(_runController_RunCompleted);
                _runController.RunStopped -= new EventHandler(_runController_RunStopped);
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. A few settings here shape behaviour. rbCurrent has AutoCheck off, so a
        /// click does not check it and its state comes from the binding. chkTimeIncrement is a
        /// RadioButton that shares groupBox8 with the two data set buttons, making the three
        /// mutually exclusive. cmbRunControlSet is a drop-down list that cannot be typed into. Save
        /// and Initialize Models start disabled.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RunControlPanelDialog));
            this.panel1 = new System.Windows.Forms.Panel();
            this.chkSaveOfflinehistorian = new System.Windows.Forms.CheckBox();
            this.chkEnableBackfilling = new System.Windows.Forms.CheckBox();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.chkTimeIncrement = new System.Windows.Forms.RadioButton();
            this.label5 = new System.Windows.Forms.Label();
            this.cmbTandemOffsetUnits = new System.Windows.Forms.ComboBox();
            this.txtTandemOffset = new System.Windows.Forms.TextBox();
            this.chkTandemRuns = new System.Windows.Forms.CheckBox();
            this.cmbIncrementUnits = new System.Windows.Forms.ComboBox();
            this.txtTimeIncrment = new System.Windows.Forms.TextBox();
            this.rbSequentialDataSets = new System.Windows.Forms.RadioButton();
            this.rbRandomSets = new System.Windows.Forms.RadioButton();
            this.btnDelete = new System.Windows.Forms.Button();
            this.lblStatus = new System.Windows.Forms.Label();
            this.btnRun = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnNew = new System.Windows.Forms.Button();
            this.btnInitializeModels = new System.Windows.Forms.Button();
            this.btnRunAdvance = new System.Windows.Forms.Button();
            this.btnRunEnteredWindow = new System.Windows.Forms.Button();
            this.chkAutoRun = new System.Windows.Forms.CheckBox();
            this.chkSaveDataSets = new System.Windows.Forms.CheckBox();
            this.groupBoxAutoRun = new System.Windows.Forms.GroupBox();
            this.dateTimePickerAutoRunEnd = new System.Windows.Forms.DateTimePicker();
            this.lblAutoRunEndDateTime = new System.Windows.Forms.Label();
            this.dateTimePickerAutoRunStart = new System.Windows.Forms.DateTimePicker();
            this.lblAutoRunStartTime = new System.Windows.Forms.Label();
            this.chkAutoRunBoundries = new System.Windows.Forms.CheckBox();
            this.cmbRunControlSet = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lblDBName = new System.Windows.Forms.Label();
            this.lblTuningDB = new System.Windows.Forms.Label();
            this.cmbOfflineDataSource = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.cmbDataSourceType = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.gridModes = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.cmbDataWindowUnits = new System.Windows.Forms.ComboBox();
            this.txtDataWindowSize = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.dateTimeDataWindowEnd = new System.Windows.Forms.DateTimePicker();
            this.label7 = new System.Windows.Forms.Label();
            this.dateTimeDataWindowStart = new System.Windows.Forms.DateTimePicker();
            this.label6 = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.cmbLagUnits = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtLag = new System.Windows.Forms.TextBox();
            this.rbForwardLooking = new System.Windows.Forms.RadioButton();
            this.rbHistorical = new System.Windows.Forms.RadioButton();
            this.rbCurrent = new System.Windows.Forms.RadioButton();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.dateTimeSeriesEnd = new System.Windows.Forms.DateTimePicker();
            this.label8 = new System.Windows.Forms.Label();
            this.dateTimeSeriesStart = new System.Windows.Forms.DateTimePicker();
            this.label9 = new System.Windows.Forms.Label();
            this.BtnRunNextStep = new System.Windows.Forms.Button();
            this.grpRecordRun = new System.Windows.Forms.GroupBox();
            this.txtDesc = new System.Windows.Forms.TextBox();
            this.lblDesc = new System.Windows.Forms.Label();
            this.cmbRecordRun = new System.Windows.Forms.ComboBox();
            this.lblRunName = new System.Windows.Forms.Label();
            this.chkRecordValues = new System.Windows.Forms.CheckBox();
            this.panel1.SuspendLayout();
            this.groupBox8.SuspendLayout();
            this.groupBoxAutoRun.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridModes)).BeginInit();
            this.groupBox5.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.grpRecordRun.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.chkSaveOfflinehistorian);
            this.panel1.Controls.Add(this.chkEnableBackfilling);
            this.panel1.Controls.Add(this.groupBox8);
            this.panel1.Controls.Add(this.btnDelete);
            this.panel1.Controls.Add(this.lblStatus);
            this.panel1.Controls.Add(this.btnRun);
            this.panel1.Controls.Add(this.btnSave);
            this.panel1.Controls.Add(this.btnNew);
            this.panel1.Controls.Add(this.btnInitializeModels);
            this.panel1.Controls.Add(this.btnRunAdvance);
            this.panel1.Controls.Add(this.btnRunEnteredWindow);
            this.panel1.Controls.Add(this.chkAutoRun);
            this.panel1.Controls.Add(this.chkSaveDataSets);
            this.panel1.Controls.Add(this.groupBoxAutoRun);
            this.panel1.Controls.Add(this.cmbRunControlSet);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Controls.Add(this.groupBox2);
            this.panel1.Controls.Add(this.groupBox5);
            this.panel1.Controls.Add(this.groupBox3);
            this.panel1.Controls.Add(this.groupBox6);
            this.panel1.Controls.Add(this.BtnRunNextStep);
            this.panel1.Controls.Add(this.grpRecordRun);
            this.panel1.Location = new System.Drawing.Point(8, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(568, 585);
            this.panel1.TabIndex = 0;
            // 
            // chkSaveOfflinehistorian
            // 
            this.chkSaveOfflinehistorian.ForeColor = System.Drawing.Color.Brown;
            this.chkSaveOfflinehistorian.Location = new System.Drawing.Point(8, 505);
            this.chkSaveOfflinehistorian.Name = "chkSaveOfflinehistorian";
            this.chkSaveOfflinehistorian.Size = new System.Drawing.Size(408, 19);
            this.chkSaveOfflinehistorian.TabIndex = 53;
            this.chkSaveOfflinehistorian.Tag = "SID_SAVE_DATA_AFTER_EXEC_MODEL";
            this.chkSaveOfflinehistorian.Text = "Save data in PE-Advisor Online Plant Database post models execution...";
            this.chkSaveOfflinehistorian.CheckedChanged += new System.EventHandler(this.chkSaveOfflinehistorian_CheckedChanged);
            // 
            // chkEnableBackfilling
            // 
            this.chkEnableBackfilling.ForeColor = System.Drawing.Color.Brown;
            this.chkEnableBackfilling.Location = new System.Drawing.Point(424, 492);
            this.chkEnableBackfilling.Name = "chkEnableBackfilling";
            this.chkEnableBackfilling.Size = new System.Drawing.Size(128, 24);
            this.chkEnableBackfilling.TabIndex = 51;
            this.chkEnableBackfilling.Tag = "SID_BACKFILL_QUESTION";
            // 
            // groupBox8
            // 
            this.groupBox8.Controls.Add(this.chkTimeIncrement);
            this.groupBox8.Controls.Add(this.label5);
            this.groupBox8.Controls.Add(this.cmbTandemOffsetUnits);
            this.groupBox8.Controls.Add(this.txtTandemOffset);
            this.groupBox8.Controls.Add(this.chkTandemRuns);
            this.groupBox8.Controls.Add(this.cmbIncrementUnits);
            this.groupBox8.Controls.Add(this.txtTimeIncrment);
            this.groupBox8.Controls.Add(this.rbSequentialDataSets);
            this.groupBox8.Controls.Add(this.rbRandomSets);
            this.groupBox8.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.groupBox8.Location = new System.Drawing.Point(296, 38);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new System.Drawing.Size(264, 117);
            this.groupBox8.TabIndex = 44;
            this.groupBox8.TabStop = false;
            // 
            // chkTimeIncrement
            // 
            this.chkTimeIncrement.Location = new System.Drawing.Point(8, 12);
            this.chkTimeIncrement.Name = "chkTimeIncrement";
            this.chkTimeIncrement.Size = new System.Drawing.Size(104, 24);
            this.chkTimeIncrement.TabIndex = 33;
            this.chkTimeIncrement.Tag = "SID_TIEM_INCRE";
            this.chkTimeIncrement.CheckedChanged += new System.EventHandler(this.chkTimeIncrement_CheckStateChanged);
            // 
            // label5
            // 
            this.label5.Enabled = false;
            this.label5.Location = new System.Drawing.Point(112, 95);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(40, 16);
            this.label5.TabIndex = 29;
            this.label5.Tag = "SID_OFFSETS";
            // 
            // cmbTandemOffsetUnits
            // 
            this.cmbTandemOffsetUnits.Enabled = false;
            this.cmbTandemOffsetUnits.Items.AddRange(new object[] {
            "Hr",
            "Min",
            "Sec"});
            this.cmbTandemOffsetUnits.Location = new System.Drawing.Point(200, 88);
            this.cmbTandemOffsetUnits.Name = "cmbTandemOffsetUnits";
            this.cmbTandemOffsetUnits.Size = new System.Drawing.Size(56, 21);
            this.cmbTandemOffsetUnits.TabIndex = 28;
            // 
            // txtTandemOffset
            // 
            this.txtTandemOffset.Enabled = false;
            this.txtTandemOffset.Location = new System.Drawing.Point(160, 88);
            this.txtTandemOffset.Name = "txtTandemOffset";
            this.txtTandemOffset.Size = new System.Drawing.Size(32, 20);
            this.txtTandemOffset.TabIndex = 27;
            // 
            // chkTandemRuns
            // 
            this.chkTandemRuns.Enabled = false;
            this.chkTandemRuns.Location = new System.Drawing.Point(7, 88);
            this.chkTandemRuns.Name = "chkTandemRuns";
            this.chkTandemRuns.Size = new System.Drawing.Size(96, 24);
            this.chkTandemRuns.TabIndex = 26;
            this.chkTandemRuns.Tag = "SID_TANDEM_RUNS";
            // 
            // cmbIncrementUnits
            // 
            this.cmbIncrementUnits.Enabled = false;
            this.cmbIncrementUnits.Items.AddRange(new object[] {
            "Hr",
            "Min",
            "Sec",
            "Day"});
            this.cmbIncrementUnits.Location = new System.Drawing.Point(200, 11);
            this.cmbIncrementUnits.Name = "cmbIncrementUnits";
            this.cmbIncrementUnits.Size = new System.Drawing.Size(56, 21);
            this.cmbIncrementUnits.TabIndex = 20;
            // 
            // txtTimeIncrment
            // 
            this.txtTimeIncrment.Enabled = false;
            this.txtTimeIncrment.Location = new System.Drawing.Point(160, 12);
            this.txtTimeIncrment.Name = "txtTimeIncrment";
            this.txtTimeIncrment.Size = new System.Drawing.Size(32, 20);
            this.txtTimeIncrment.TabIndex = 19;
            // 
            // rbSequentialDataSets
            // 
            this.rbSequentialDataSets.Location = new System.Drawing.Point(8, 40);
            this.rbSequentialDataSets.Name = "rbSequentialDataSets";
            this.rbSequentialDataSets.Size = new System.Drawing.Size(136, 16);
            this.rbSequentialDataSets.TabIndex = 31;
            this.rbSequentialDataSets.Tag = "SID_SEQU_DATASETS";
            this.rbSequentialDataSets.CheckedChanged += new System.EventHandler(this.rbSequentialDataSets_CheckedChanged);
            // 
            // rbRandomSets
            // 
            this.rbRandomSets.Location = new System.Drawing.Point(8, 64);
            this.rbRandomSets.Name = "rbRandomSets";
            this.rbRandomSets.Size = new System.Drawing.Size(128, 16);
            this.rbRandomSets.TabIndex = 32;
            this.rbRandomSets.Tag = "SID_RAND_DATASETS";
            // 
            // btnDelete
            // 
            this.btnDelete.Location = new System.Drawing.Point(480, 14);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(70, 24);
            this.btnDelete.TabIndex = 45;
            this.btnDelete.Tag = "SID_DEL";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // lblStatus
            // 
            this.lblStatus.Location = new System.Drawing.Point(320, 488);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(240, 16);
            this.lblStatus.TabIndex = 43;
            this.lblStatus.Visible = false;
            // 
            // btnRun
            // 
            this.btnRun.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnRun.ImageIndex = 57;
            this.btnRun.Location = new System.Drawing.Point(480, 446);
            this.btnRun.Name = "btnRun";
            this.btnRun.Size = new System.Drawing.Size(80, 32);
            this.btnRun.TabIndex = 42;
            this.btnRun.Tag = "SID_RUN";
            this.btnRun.Click += new System.EventHandler(this.btnRun_Click);
            // 
            // btnSave
            // 
            this.btnSave.Enabled = false;
            this.btnSave.Location = new System.Drawing.Point(400, 14);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(70, 24);
            this.btnSave.TabIndex = 41;
            this.btnSave.Tag = "SID_SAVE";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnNew
            // 
            this.btnNew.Location = new System.Drawing.Point(320, 14);
            this.btnNew.Name = "btnNew";
            this.btnNew.Size = new System.Drawing.Size(70, 24);
            this.btnNew.TabIndex = 40;
            this.btnNew.Tag = "SID_NEW";
            this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
            // 
            // btnInitializeModels
            // 
            this.btnInitializeModels.Enabled = false;
            this.btnInitializeModels.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnInitializeModels.ImageIndex = 81;
            this.btnInitializeModels.Location = new System.Drawing.Point(0, 446);
            this.btnInitializeModels.Name = "btnInitializeModels";
            this.btnInitializeModels.Size = new System.Drawing.Size(88, 32);
            this.btnInitializeModels.TabIndex = 39;
            this.btnInitializeModels.Tag = "SID_EXECUTE_MODEL_TUNING";
            this.btnInitializeModels.Click += new System.EventHandler(this.btnInitializeModels_Click);
            // 
            // btnRunAdvance
            // 
            this.btnRunAdvance.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnRunAdvance.ImageIndex = 67;
            this.btnRunAdvance.Location = new System.Drawing.Point(384, 446);
            this.btnRunAdvance.Name = "btnRunAdvance";
            this.btnRunAdvance.Size = new System.Drawing.Size(88, 32);
            this.btnRunAdvance.TabIndex = 38;
            this.btnRunAdvance.Tag = "SUD_RUN_ADVANCE";
            this.btnRunAdvance.Click += new System.EventHandler(this.btnRunAdvance_Click);
            // 
            // btnRunEnteredWindow
            // 
            this.btnRunEnteredWindow.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnRunEnteredWindow.ImageIndex = 66;
            this.btnRunEnteredWindow.Location = new System.Drawing.Point(288, 446);
            this.btnRunEnteredWindow.Name = "btnRunEnteredWindow";
            this.btnRunEnteredWindow.Size = new System.Drawing.Size(88, 32);
            this.btnRunEnteredWindow.TabIndex = 37;
            this.btnRunEnteredWindow.Tag = "SID_RUN_ENTEREDWND";
            this.btnRunEnteredWindow.Click += new System.EventHandler(this.btnRunEnteredWindow_Click);
            // 
            // chkAutoRun
            // 
            this.chkAutoRun.Appearance = System.Windows.Forms.Appearance.Button;
            this.chkAutoRun.BackColor = System.Drawing.SystemColors.Control;
            this.chkAutoRun.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.chkAutoRun.ImageIndex = 80;
            this.chkAutoRun.Location = new System.Drawing.Point(96, 446);
            this.chkAutoRun.Name = "chkAutoRun";
            this.chkAutoRun.Size = new System.Drawing.Size(88, 32);
            this.chkAutoRun.TabIndex = 48;
            this.chkAutoRun.Tag = "";
            this.chkAutoRun.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.chkAutoRun.UseVisualStyleBackColor = false;
            this.chkAutoRun.CheckStateChanged += new System.EventHandler(this.chkAutoRun_CheckStateChanged);
            this.chkAutoRun.CheckedChanged += new System.EventHandler(this.chkAutoRun_CheckedChanged);
            // 
            // chkSaveDataSets
            // 
            this.chkSaveDataSets.ForeColor = System.Drawing.Color.Brown;
            this.chkSaveDataSets.Location = new System.Drawing.Point(8, 482);
            this.chkSaveDataSets.Name = "chkSaveDataSets";
            this.chkSaveDataSets.Size = new System.Drawing.Size(408, 16);
            this.chkSaveDataSets.TabIndex = 47;
            this.chkSaveDataSets.Tag = "SID_SAVE_DATA_WITHOUT_EXEC_MODEL";
            this.chkSaveDataSets.Text = "Save datasets in offline without executing models...";
            this.chkSaveDataSets.CheckedChanged += new System.EventHandler(this.chkSaveDataSets_CheckedChanged);
            // 
            // groupBoxAutoRun
            // 
            this.groupBoxAutoRun.Controls.Add(this.dateTimePickerAutoRunEnd);
            this.groupBoxAutoRun.Controls.Add(this.lblAutoRunEndDateTime);
            this.groupBoxAutoRun.Controls.Add(this.dateTimePickerAutoRunStart);
            this.groupBoxAutoRun.Controls.Add(this.lblAutoRunStartTime);
            this.groupBoxAutoRun.Controls.Add(this.chkAutoRunBoundries);
            this.groupBoxAutoRun.Location = new System.Drawing.Point(295, 351);
            this.groupBoxAutoRun.Name = "groupBoxAutoRun";
            this.groupBoxAutoRun.Size = new System.Drawing.Size(265, 88);
            this.groupBoxAutoRun.TabIndex = 46;
            this.groupBoxAutoRun.TabStop = false;
            // 
            // dateTimePickerAutoRunEnd
            // 
            this.dateTimePickerAutoRunEnd.CustomFormat = "dd-MMM-yyyy HH:mm:ss";
            this.dateTimePickerAutoRunEnd.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerAutoRunEnd.Location = new System.Drawing.Point(96, 52);
            this.dateTimePickerAutoRunEnd.Name = "dateTimePickerAutoRunEnd";
            this.dateTimePickerAutoRunEnd.Size = new System.Drawing.Size(152, 20);
            this.dateTimePickerAutoRunEnd.TabIndex = 7;
            this.dateTimePickerAutoRunEnd.ValueChanged += new System.EventHandler(this.dateTimePickerAutoRunEnd_ValueChanged);
            this.dateTimePickerAutoRunEnd.DropDown += new System.EventHandler(this.dateTimePickerAutoRunEnd_DropDown);
            this.dateTimePickerAutoRunEnd.CloseUp += new System.EventHandler(this.dateTimePickerAutoRunEnd_CloseUp);
            // 
            // lblAutoRunEndDateTime
            // 
            this.lblAutoRunEndDateTime.Location = new System.Drawing.Point(10, 58);
            this.lblAutoRunEndDateTime.Name = "lblAutoRunEndDateTime";
            this.lblAutoRunEndDateTime.Size = new System.Drawing.Size(135, 16);
            this.lblAutoRunEndDateTime.TabIndex = 6;
            this.lblAutoRunEndDateTime.Tag = "SID_END_DATETIME";
            // 
            // dateTimePickerAutoRunStart
            // 
            this.dateTimePickerAutoRunStart.CustomFormat = "dd-MMM-yyyy HH:mm:ss";
            this.dateTimePickerAutoRunStart.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerAutoRunStart.Location = new System.Drawing.Point(96, 24);
            this.dateTimePickerAutoRunStart.Name = "dateTimePickerAutoRunStart";
            this.dateTimePickerAutoRunStart.Size = new System.Drawing.Size(152, 20);
            this.dateTimePickerAutoRunStart.TabIndex = 5;
            this.dateTimePickerAutoRunStart.ValueChanged += new System.EventHandler(this.dateTimePickerAutoRunStart_ValueChanged);
            this.dateTimePickerAutoRunStart.DropDown += new System.EventHandler(this.dateTimePickerAutoRunStart_DropDown);
            this.dateTimePickerAutoRunStart.CloseUp += new System.EventHandler(this.dateTimePickerAutoRunStart_CloseUp);
            // 
            // lblAutoRunStartTime
            // 
            this.lblAutoRunStartTime.Location = new System.Drawing.Point(9, 28);
            this.lblAutoRunStartTime.Name = "lblAutoRunStartTime";
            this.lblAutoRunStartTime.Size = new System.Drawing.Size(136, 16);
            this.lblAutoRunStartTime.TabIndex = 4;
            this.lblAutoRunStartTime.Tag = "SID_START_DATETIME";
            // 
            // chkAutoRunBoundries
            // 
            this.chkAutoRunBoundries.BackColor = System.Drawing.SystemColors.Control;
            this.chkAutoRunBoundries.Location = new System.Drawing.Point(6, 1);
            this.chkAutoRunBoundries.Name = "chkAutoRunBoundries";
            this.chkAutoRunBoundries.Size = new System.Drawing.Size(178, 16);
            this.chkAutoRunBoundries.TabIndex = 25;
            this.chkAutoRunBoundries.Tag = "SID_CURRENT_BOUNDARIES";
            this.chkAutoRunBoundries.UseVisualStyleBackColor = false;
            this.chkAutoRunBoundries.CheckedChanged += new System.EventHandler(this.chkAutoRunBoundries_CheckedChanged);
            // 
            // cmbRunControlSet
            // 
            this.cmbRunControlSet.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbRunControlSet.Location = new System.Drawing.Point(120, 11);
            this.cmbRunControlSet.Name = "cmbRunControlSet";
            this.cmbRunControlSet.Size = new System.Drawing.Size(160, 21);
            this.cmbRunControlSet.TabIndex = 31;
            this.cmbRunControlSet.SelectedIndexChanged += new System.EventHandler(this.cmbRunControlSet_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(1, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(111, 16);
            this.label1.TabIndex = 30;
            this.label1.Tag = "SID_RUNCONTROL_SETS";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lblDBName);
            this.groupBox1.Controls.Add(this.lblTuningDB);
            this.groupBox1.Controls.Add(this.cmbOfflineDataSource);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.cmbDataSourceType);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Location = new System.Drawing.Point(0, 38);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(288, 80);
            this.groupBox1.TabIndex = 29;
            this.groupBox1.TabStop = false;
            this.groupBox1.Tag = "SID_DATA_SOURCE";
            // 
            // lblDBName
            // 
            this.lblDBName.Location = new System.Drawing.Point(8, 56);
            this.lblDBName.Name = "lblDBName";
            this.lblDBName.Size = new System.Drawing.Size(112, 16);
            this.lblDBName.TabIndex = 4;
            this.lblDBName.Tag = "SID_SELECTED_TUNINGDB";
            this.lblDBName.Visible = false;
            // 
            // lblTuningDB
            // 
            this.lblTuningDB.Location = new System.Drawing.Point(116, 45);
            this.lblTuningDB.Name = "lblTuningDB";
            this.lblTuningDB.Size = new System.Drawing.Size(150, 24);
            this.lblTuningDB.TabIndex = 5;
            this.lblTuningDB.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.lblTuningDB.Visible = false;
            // 
            // cmbOfflineDataSource
            // 
            this.cmbOfflineDataSource.Location = new System.Drawing.Point(160, 44);
            this.cmbOfflineDataSource.Name = "cmbOfflineDataSource";
            this.cmbOfflineDataSource.Size = new System.Drawing.Size(112, 21);
            this.cmbOfflineDataSource.TabIndex = 3;
            this.cmbOfflineDataSource.Visible = false;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(8, 56);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(144, 16);
            this.label3.TabIndex = 2;
            this.label3.Tag = "SID_SELE_OFFLINE_DB";
            this.label3.Visible = false;
            // 
            // cmbDataSourceType
            // 
            this.cmbDataSourceType.Location = new System.Drawing.Point(120, 16);
            this.cmbDataSourceType.Name = "cmbDataSourceType";
            this.cmbDataSourceType.Size = new System.Drawing.Size(160, 21);
            this.cmbDataSourceType.TabIndex = 1;
            this.cmbDataSourceType.SelectedIndexChanged += new System.EventHandler(this.cmbDataSourceType_SelectedIndexChanged);
            this.cmbDataSourceType.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cmbDataSourceType_KeyPress);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 19);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(136, 13);
            this.label2.TabIndex = 0;
            this.label2.Tag = "SID_DATA_SOURCE_TYPE";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.gridModes);
            this.groupBox2.Location = new System.Drawing.Point(0, 223);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(288, 216);
            this.groupBox2.TabIndex = 32;
            this.groupBox2.TabStop = false;
            this.groupBox2.Tag = "SID_SELECT_MOD_RUN";
            // 
            // gridModes
            // 
            this.gridModes.Appearance.ColumnHeaderCell.Interior = new Syncfusion.Drawing.BrushInfo(System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255))))));
            this.gridModes.BackColor = System.Drawing.SystemColors.Window;
            this.gridModes.Location = new System.Drawing.Point(8, 19);
            this.gridModes.Name = "gridModes";
            this.gridModes.NestedTableGroupOptions.ShowAddNewRecordBeforeDetails = false;
            this.gridModes.NestedTableGroupOptions.ShowCaption = false;
            this.gridModes.NestedTableGroupOptions.ShowColumnHeaders = true;
            this.gridModes.Size = new System.Drawing.Size(272, 189);
            this.gridModes.TabIndex = 0;
            this.gridModes.TableDescriptor.Appearance.ColumnHeaderCell.AutoSize = true;
            this.gridModes.TableOptions.AllowDragColumns = false;
            this.gridModes.TableOptions.AllowSortColumns = false;
            this.gridModes.TableOptions.ShowRowHeader = false;
            this.gridModes.Text = "gridGroupingControl1";
            this.gridModes.ThemesEnabled = false;
            this.gridModes.TopLevelGroupOptions.IsExpandedInitialValue = true;
            this.gridModes.TopLevelGroupOptions.ShowAddNewRecordBeforeDetails = false;
            this.gridModes.TopLevelGroupOptions.ShowCaption = false;
            this.gridModes.TopLevelGroupOptions.ShowCaptionPlusMinus = false;
            this.gridModes.TopLevelGroupOptions.ShowColumnHeaders = true;
            this.gridModes.TopLevelGroupOptions.ShowSummaries = false;
            this.gridModes.VersionInfo = "3.301.0.0";
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.cmbDataWindowUnits);
            this.groupBox5.Controls.Add(this.txtDataWindowSize);
            this.groupBox5.Controls.Add(this.label10);
            this.groupBox5.Controls.Add(this.dateTimeDataWindowEnd);
            this.groupBox5.Controls.Add(this.label7);
            this.groupBox5.Controls.Add(this.dateTimeDataWindowStart);
            this.groupBox5.Controls.Add(this.label6);
            this.groupBox5.Location = new System.Drawing.Point(296, 158);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(264, 100);
            this.groupBox5.TabIndex = 34;
            this.groupBox5.TabStop = false;
            this.groupBox5.Tag = "SID_DATAWND_FOR_RUN";
            // 
            // cmbDataWindowUnits
            // 
            this.cmbDataWindowUnits.Items.AddRange(new object[] {
            "Hr",
            "Min",
            "Sec"});
            this.cmbDataWindowUnits.Location = new System.Drawing.Point(134, 45);
            this.cmbDataWindowUnits.Name = "cmbDataWindowUnits";
            this.cmbDataWindowUnits.Size = new System.Drawing.Size(56, 21);
            this.cmbDataWindowUnits.TabIndex = 10;
            this.cmbDataWindowUnits.SelectedIndexChanged += new System.EventHandler(this.cmbDataWindowUnits_SelectedIndexChanged);
            // 
            // txtDataWindowSize
            // 
            this.txtDataWindowSize.Location = new System.Drawing.Point(96, 46);
            this.txtDataWindowSize.Name = "txtDataWindowSize";
            this.txtDataWindowSize.Size = new System.Drawing.Size(32, 20);
            this.txtDataWindowSize.TabIndex = 9;
            this.txtDataWindowSize.TextChanged += new System.EventHandler(this.txtDataWindowSize_TextChanged);
            this.txtDataWindowSize.Validating += new System.ComponentModel.CancelEventHandler(this.txtDataWindowSize_Validating);
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(8, 48);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(88, 16);
            this.label10.TabIndex = 4;
            this.label10.Tag = "SID_DATAWND";
            // 
            // dateTimeDataWindowEnd
            // 
            this.dateTimeDataWindowEnd.CustomFormat = "dd-MMM-yyyy HH:mm:ss";
            this.dateTimeDataWindowEnd.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimeDataWindowEnd.Location = new System.Drawing.Point(96, 72);
            this.dateTimeDataWindowEnd.Name = "dateTimeDataWindowEnd";
            this.dateTimeDataWindowEnd.Size = new System.Drawing.Size(160, 20);
            this.dateTimeDataWindowEnd.TabIndex = 3;
            this.dateTimeDataWindowEnd.ValueChanged += new System.EventHandler(this.dateTimeDataWindowEnd_ValueChanged);
            this.dateTimeDataWindowEnd.DropDown += new System.EventHandler(this.dateTimeDataWindowEnd_DropDown);
            this.dateTimeDataWindowEnd.CloseUp += new System.EventHandler(this.dateTimeDataWindowEnd_CloseUp);
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(8, 75);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(88, 16);
            this.label7.TabIndex = 2;
            this.label7.Tag = "SID_END_DATETIME";
            // 
            // dateTimeDataWindowStart
            // 
            this.dateTimeDataWindowStart.CustomFormat = "dd-MMM-yyyy HH:mm:ss";
            this.dateTimeDataWindowStart.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimeDataWindowStart.Location = new System.Drawing.Point(96, 20);
            this.dateTimeDataWindowStart.Name = "dateTimeDataWindowStart";
            this.dateTimeDataWindowStart.Size = new System.Drawing.Size(160, 20);
            this.dateTimeDataWindowStart.TabIndex = 1;
            this.dateTimeDataWindowStart.ValueChanged += new System.EventHandler(this.dateTimeWindow_ValueChanged);
            this.dateTimeDataWindowStart.Validating += new System.ComponentModel.CancelEventHandler(this.dateTimeDataWindowStart_Validating);
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(8, 24);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(88, 16);
            this.label6.TabIndex = 0;
            this.label6.Tag = "SID_START_DATETIME";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.cmbLagUnits);
            this.groupBox3.Controls.Add(this.label4);
            this.groupBox3.Controls.Add(this.txtLag);
            this.groupBox3.Controls.Add(this.rbForwardLooking);
            this.groupBox3.Controls.Add(this.rbHistorical);
            this.groupBox3.Controls.Add(this.rbCurrent);
            this.groupBox3.Location = new System.Drawing.Point(0, 123);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(288, 96);
            this.groupBox3.TabIndex = 33;
            this.groupBox3.TabStop = false;
            this.groupBox3.Tag = "SID_RUN_SETTINGS";
            // 
            // cmbLagUnits
            // 
            this.cmbLagUnits.Items.AddRange(new object[] {
            "Min",
            "Sec",
            "Hrs",
            "Days"});
            this.cmbLagUnits.Location = new System.Drawing.Point(225, 16);
            this.cmbLagUnits.Name = "cmbLagUnits";
            this.cmbLagUnits.Size = new System.Drawing.Size(56, 21);
            this.cmbLagUnits.TabIndex = 5;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(160, 20);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(29, 16);
            this.label4.TabIndex = 4;
            this.label4.Tag = "SID_LAG";
            // 
            // txtLag
            // 
            this.txtLag.Location = new System.Drawing.Point(192, 16);
            this.txtLag.Name = "txtLag";
            this.txtLag.Size = new System.Drawing.Size(32, 20);
            this.txtLag.TabIndex = 3;
            // 
            // rbForwardLooking
            // 
            this.rbForwardLooking.Enabled = false;
            this.rbForwardLooking.Location = new System.Drawing.Point(8, 64);
            this.rbForwardLooking.Name = "rbForwardLooking";
            this.rbForwardLooking.Size = new System.Drawing.Size(112, 24);
            this.rbForwardLooking.TabIndex = 2;
            this.rbForwardLooking.Tag = "SID_FORWARD_LOOKING";
            // 
            // rbHistorical
            // 
            this.rbHistorical.Location = new System.Drawing.Point(8, 40);
            this.rbHistorical.Name = "rbHistorical";
            this.rbHistorical.Size = new System.Drawing.Size(104, 24);
            this.rbHistorical.TabIndex = 1;
            this.rbHistorical.Tag = "SID_HISTORICAL";
            this.rbHistorical.CheckedChanged += new System.EventHandler(this.rbHistorical_CheckedChanged);
            // 
            // rbCurrent
            // 
            this.rbCurrent.AutoCheck = false;
            this.rbCurrent.Location = new System.Drawing.Point(8, 16);
            this.rbCurrent.Name = "rbCurrent";
            this.rbCurrent.Size = new System.Drawing.Size(72, 24);
            this.rbCurrent.TabIndex = 0;
            this.rbCurrent.Tag = "SID_CURRENT";
            this.rbCurrent.CheckedChanged += new System.EventHandler(this.rbCurrent_CheckedChanged);
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.dateTimeSeriesEnd);
            this.groupBox6.Controls.Add(this.label8);
            this.groupBox6.Controls.Add(this.dateTimeSeriesStart);
            this.groupBox6.Controls.Add(this.label9);
            this.groupBox6.Location = new System.Drawing.Point(296, 261);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(264, 88);
            this.groupBox6.TabIndex = 35;
            this.groupBox6.TabStop = false;
            this.groupBox6.Tag = "SID_HISTORICAL_BOUNDARIES";
            // 
            // dateTimeSeriesEnd
            // 
            this.dateTimeSeriesEnd.CustomFormat = "dd-MMM-yyyy HH:mm:ss";
            this.dateTimeSeriesEnd.Enabled = false;
            this.dateTimeSeriesEnd.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimeSeriesEnd.Location = new System.Drawing.Point(96, 47);
            this.dateTimeSeriesEnd.Name = "dateTimeSeriesEnd";
            this.dateTimeSeriesEnd.Size = new System.Drawing.Size(160, 20);
            this.dateTimeSeriesEnd.TabIndex = 7;
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(9, 53);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(88, 16);
            this.label8.TabIndex = 6;
            this.label8.Tag = "SID_END_DATETIME";
            // 
            // dateTimeSeriesStart
            // 
            this.dateTimeSeriesStart.CustomFormat = "dd-MMM-yyyy HH:mm:ss";
            this.dateTimeSeriesStart.Enabled = false;
            this.dateTimeSeriesStart.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimeSeriesStart.Location = new System.Drawing.Point(96, 19);
            this.dateTimeSeriesStart.Name = "dateTimeSeriesStart";
            this.dateTimeSeriesStart.Size = new System.Drawing.Size(160, 20);
            this.dateTimeSeriesStart.TabIndex = 5;
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(8, 23);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(88, 16);
            this.label9.TabIndex = 4;
            this.label9.Tag = "SID_START_DATETIME";
            // 
            // BtnRunNextStep
            // 
            this.BtnRunNextStep.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.BtnRunNextStep.ImageIndex = 65;
            this.BtnRunNextStep.Location = new System.Drawing.Point(192, 446);
            this.BtnRunNextStep.Name = "BtnRunNextStep";
            this.BtnRunNextStep.Size = new System.Drawing.Size(88, 32);
            this.BtnRunNextStep.TabIndex = 36;
            this.BtnRunNextStep.Tag = "SID_RUN_NEXTSTEP";
            this.BtnRunNextStep.Click += new System.EventHandler(this.BtnRunNextStep_Click);
            // 
            // grpRecordRun
            // 
            this.grpRecordRun.Controls.Add(this.txtDesc);
            this.grpRecordRun.Controls.Add(this.lblDesc);
            this.grpRecordRun.Controls.Add(this.cmbRecordRun);
            this.grpRecordRun.Controls.Add(this.lblRunName);
            this.grpRecordRun.Controls.Add(this.chkRecordValues);
            this.grpRecordRun.ForeColor = System.Drawing.Color.Brown;
            this.grpRecordRun.Location = new System.Drawing.Point(8, 525);
            this.grpRecordRun.Name = "grpRecordRun";
            this.grpRecordRun.Size = new System.Drawing.Size(544, 56);
            this.grpRecordRun.TabIndex = 50;
            this.grpRecordRun.TabStop = false;
            this.grpRecordRun.Tag = "SID_RECORD_RUN_DETL";
            // 
            // txtDesc
            // 
            this.txtDesc.Location = new System.Drawing.Point(376, 23);
            this.txtDesc.Name = "txtDesc";
            this.txtDesc.Size = new System.Drawing.Size(160, 20);
            this.txtDesc.TabIndex = 53;
            this.txtDesc.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtDesc_KeyPress);
            // 
            // lblDesc
            // 
            this.lblDesc.ForeColor = System.Drawing.Color.Brown;
            this.lblDesc.Location = new System.Drawing.Point(304, 24);
            this.lblDesc.Name = "lblDesc";
            this.lblDesc.Size = new System.Drawing.Size(72, 23);
            this.lblDesc.TabIndex = 52;
            this.lblDesc.Tag = "SID_DESCRIPTION";
            // 
            // cmbRecordRun
            // 
            this.cmbRecordRun.Location = new System.Drawing.Point(208, 23);
            this.cmbRecordRun.Name = "cmbRecordRun";
            this.cmbRecordRun.Size = new System.Drawing.Size(88, 21);
            this.cmbRecordRun.TabIndex = 51;
            this.cmbRecordRun.SelectedIndexChanged += new System.EventHandler(this.cmbRecordRun_SelectedIndexChanged);
            this.cmbRecordRun.TextChanged += new System.EventHandler(this.cmbRecordRun_TextChanged);
            // 
            // lblRunName
            // 
            this.lblRunName.ForeColor = System.Drawing.Color.Brown;
            this.lblRunName.Location = new System.Drawing.Point(150, 24);
            this.lblRunName.Name = "lblRunName";
            this.lblRunName.Size = new System.Drawing.Size(56, 16);
            this.lblRunName.TabIndex = 50;
            this.lblRunName.Tag = "SID_NAME";
            // 
            // chkRecordValues
            // 
            this.chkRecordValues.ForeColor = System.Drawing.Color.Brown;
            this.chkRecordValues.Location = new System.Drawing.Point(8, 24);
            this.chkRecordValues.Name = "chkRecordValues";
            this.chkRecordValues.Size = new System.Drawing.Size(128, 16);
            this.chkRecordValues.TabIndex = 49;
            this.chkRecordValues.Tag = "SID_RECORD_RUN";
            this.chkRecordValues.CheckedChanged += new System.EventHandler(this.chkRecordValues_CheckedChanged);
            // 
            // RunControlPanelDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(578, 590);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "RunControlPanelDialog";
            this.ShowInTaskbar = false;
            this.Tag = "310";
            this.Load += new System.EventHandler(this.RunControlPanelDialog_Load);
            this.Activated += new System.EventHandler(this.RunControlPanelDialog_Activated);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.RunControlPanelDialog_Closing);
            this.panel1.ResumeLayout(false);
            this.groupBox8.ResumeLayout(false);
            this.groupBox8.PerformLayout();
            this.groupBoxAutoRun.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridModes)).EndInit();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox6.ResumeLayout(false);
            this.grpRecordRun.ResumeLayout(false);
            this.grpRecordRun.PerformLayout();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Marks the calendar closed and re-runs the range check once on the value the user settled
        /// on.
        /// </summary>
        private void dateTimePickerAutoRunStart_CloseUp(object sender, EventArgs e)
        {
            _isDateTimePickerAutoRunStartTime = true;
            dateTimePickerAutoRunStart_ValueChanged(this.dateTimePickerAutoRunStart, new EventArgs());
        }

        /// <summary>
        /// Suspends the range check while the calendar is open.
        /// </summary>
        private void dateTimePickerAutoRunStart_DropDown(object sender, EventArgs e)
        {

            _isDateTimePickerAutoRunStartTime = false;

        }

        /// <summary>
        /// Rejects an auto run start later than the auto run end: it warns and restores the set's
        /// stored AutoRunsObj.StartTime. For example, a start of 10:00 with an end of 09:00 gives a
        /// span of minus one hour and is reverted; equal times are accepted.
        /// </summary>
        private void dateTimePickerAutoRunStart_ValueChanged(object sender, System.EventArgs e)
        {

            if (_isDateTimePickerAutoRunStartTime)
            {
                System.TimeSpan sp = new System.TimeSpan(0);
                sp = this.dateTimePickerAutoRunEnd.Value.Subtract(this.dateTimePickerAutoRunStart.Value);

                // The three totals always share the span's sign, so the condition is true exactly
                // when the end is earlier than the start.
                if (sp.TotalHours < 0 || sp.TotalSeconds < 0 || sp.TotalMinutes < 0)
                {
                    BELLATORMessagBox.ShowMessage(_app.MainFrame, "SID_INVALID_ETIME", "SID_LABLE", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    // Bindings added in BindForm use the default update mode, which writes back on
                    // validation, so the stored time is the last committed start rather than the
                    // rejected value.
                    RunControlSet rc = _runOptionsObj.RunControlSetsObj[cmbRunControlSet.SelectedIndex];
                    this.dateTimePickerAutoRunStart.Value = rc.AutoRunsObj.StartTime;

                    return;

                }
            }
        }

        /// <summary>
        /// Suspends the end-time check while the calendar is open.
        /// </summary>
        private void dateTimePickerAutoRunEnd_DropDown(object sender, EventArgs e)
        { _isDateTimePickerAutoRunEndTime = false; }

        /// <summary>
        /// Marks the calendar closed and checks the chosen end once.
        /// </summary>
        private void dateTimePickerAutoRunEnd_CloseUp(object sender, EventArgs e)
        {
            _isDateTimePickerAutoRunEndTime = true;
            dateTimePickerAutoRunEnd_ValueChanged(this.dateTimePickerAutoRunEnd, new EventArgs());

        }

        /// <summary>
        /// Mirror of the start check: an end earlier than the start is reported and replaced by the
        /// set's stored AutoRunsObj.EndTime.
        /// </summary>
        private void dateTimePickerAutoRunEnd_ValueChanged(object sender, System.EventArgs e)
        {
            if (_isDateTimePickerAutoRunEndTime)
            {
                System.TimeSpan sp = new System.TimeSpan(0);
                sp = this.dateTimePickerAutoRunEnd.Value.Subtract(this.dateTimePickerAutoRunStart.Value);

                if (sp.TotalHours < 0 || sp.TotalSeconds < 0 || sp.TotalMinutes < 0)
                {
                    BELLATORMessagBox.ShowMessage(_app.MainFrame, "SID_INVALID_ETIME", "SID_LABLE", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    RunControlSet rc = _runOptionsObj.RunControlSetsObj[cmbRunControlSet.SelectedIndex];
                    this.dateTimePickerAutoRunEnd.Value = rc.AutoRunsObj.EndTime;

                    return;

                }
            }
        }
 
        /// <summary>
        /// Marks the data window end calendar as open; CloseUp sets the flag back.
        /// </summary>
        private void dateTimeDataWindowEnd_DropDown(object sender, EventArgs e)
        {
            _isEndDateTimeClose = false;
        }

        private void dateTimeDataWindowEnd_CloseUp(object sender, EventArgs e)
        {
            _isEndDateTimeClose = true;
            dateTimeDataWindowEnd_ValueChanged(this.dateTimeDataWindowEnd, new EventArgs());
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Fills the set combo in list order so that item i names RunControlSetsObj[i]. It then
        /// selects the stored index, which raises cmbRunControlSet_SelectedIndexChanged and binds
        /// the form while Save is still disabled. Tooltips follow and the mode grid is rebuilt.
        /// Finally the data window is read from the current user's row in DetailsForWebApp.
        /// </summary>
        private void RunControlPanelDialog_Load(object sender, EventArgs e)
        {


            foreach (RunControlSet rcs in _runOptionsObj.RunControlSetsObj)
            {

                this.cmbRunControlSet.Items.Add(rcs.SetName);

            }

            // Changing SelectedIndex from its initial -1 raises the change handler, which commits
            // the index and binds the chosen set.
            this.cmbRunControlSet.SelectedIndex = _runOptionsObj.SelectedRunControlIndex;



            ToolTip t = new ToolTip();
            t.SetToolTip(this.btnInitializeModels, BELLATORMessages.GetMessageString("SID_TOOLTIP_INITIALIZE_MODEL"));
            t.SetToolTip(this.chkAutoRun, BELLATORMessages.GetMessageString("SID_TOOLTIP_CHK_AUTORUN"));
            t.SetToolTip(this.BtnRunNextStep, BELLATORMessages.GetMessageString("SID_TOOLTIP_RUN_NEXT_STEP"));
            t.SetToolTip(this.btnRunEnteredWindow, BELLATORMessages.GetMessageString("SID_TOOLTIP_RUN_ENTERED_WND"));
            t.SetToolTip(this.btnRunAdvance, BELLATORMessages.GetMessageString("SID_TOOLTIP_RUN_ADVANCE"));
            t.SetToolTip(this.btnRun, BELLATORMessages.GetMessageString("SID_TOOL_TIP_RUN"));


            // Rebuilt after the binding so the checks reflect the set selected in
            // RunControlSetsObj at this point.
            BindGridModes();

            // The user id is turned into a string and embedded in a quoted literal, with each
            // single quote doubled.
            string sSQL = "Select CurrentRunStartTime,CurrentRunEndTime,DWSize,DWUnits From DetailsForWebApp Where UID = '" + ("" + _app.DBManagerObj.AccessControlModel.UserID).Replace("'", "''") + "'";
            IDataReader dr = _app.DBManagerObj.DataAdapterObj.GetDataReader(sSQL);
            // When several rows match, the last one wins. Column 2 (DWSize) goes into the size
            // box and column 3 (DWUnits) into the units box.
            while (dr.Read())
            {
                dateTimeDataWindowStart.Value = DateTime.Parse(dr[0].ToString(), SymConverter.Culture);
                dateTimeDataWindowEnd.Value = DateTime.Parse(dr[1].ToString(), SymConverter.Culture);
                cmbDataWindowUnits.Text = dr[3].ToString();
                // Each assignment here raises that control's own handler. The size box is set
                // last, and when its text changes its TextChanged handler sets the end to start
                // plus the new size. A valid stored size therefore overrides CurrentRunEndTime:
                // start 08:00 with DWSize 2 and DWUnits Hr leaves the end at 10:00 whatever the
                // row held.
                txtDataWindowSize.Text = dr[2].ToString();
            }
            dr.Close();

        }
        /// <summary>
        /// Detaches all existing bindings, then binds each control to a property of the set or of
        /// its RunSettingsObj, RunSchedulesObj, DataWindowObj, TimeSeriesObj or AutoRunsObj, and
        /// finishes with SetUI. A null set leaves the controls unbound.
        /// </summary>
        private void BindForm(RunControlSet runControlSet)
        {
            // WinForms rejects a second binding to a control property that is already bound, so
            // the old bindings must go before the new set is bound.
            ClearBindings(this);

            if (runControlSet != null)
            {
                chkAutoRun.DataBindings.Add("Checked", runControlSet, "AutoRun");
                cmbRunControlSet.DataBindings.Add("Text", runControlSet, "SetName");
                cmbDataSourceType.DataBindings.Add("Text", runControlSet, "DataSourceType");
                cmbOfflineDataSource.DataBindings.Add("Text", runControlSet, "OffLineDBSelection");

                rbCurrent.DataBindings.Add("Checked", runControlSet.RunSettingsObj, "IsCurrent");
                rbHistorical.DataBindings.Add("Checked", runControlSet.RunSettingsObj, "IsHistorical");
                rbForwardLooking.DataBindings.Add("Checked", runControlSet.RunSettingsObj, "ForwardLooking");

                txtLag.DataBindings.Add("Text", runControlSet.RunSettingsObj, "LagTime");
                cmbLagUnits.DataBindings.Add("Text", runControlSet.RunSettingsObj, "LagTimeUnits");

                // These three radio buttons share groupBox8, so the three schedule flags bound
                // here are shown as one exclusive choice.
                chkTimeIncrement.DataBindings.Add("Checked", runControlSet.RunSchedulesObj, "TimeIncrementFlag");
                rbSequentialDataSets.DataBindings.Add("Checked", runControlSet.RunSchedulesObj, "SequentialDataSetFlag");
                rbRandomSets.DataBindings.Add("Checked", runControlSet.RunSchedulesObj, "RandomDataSetFlag");

                chkTandemRuns.DataBindings.Add("Checked", runControlSet.RunSchedulesObj, "TandomRuns");
                txtTandemOffset.DataBindings.Add("Text", runControlSet.RunSchedulesObj, "TandomOffsetTime");
                cmbTandemOffsetUnits.DataBindings.Add("Text", runControlSet.RunSchedulesObj, "TandomOffsetUnits");
                txtTimeIncrment.DataBindings.Add("Text", runControlSet.RunSchedulesObj, "TimeIncrement");
                cmbIncrementUnits.DataBindings.Add("Text", runControlSet.RunSchedulesObj, "TimeIncrementUnits");

                // The window start and end bind to DataWindowObj, which the size and unit handlers
                // also write to directly.
                dateTimeDataWindowStart.DataBindings.Add("Value", runControlSet.DataWindowObj, "StartTime");
                dateTimeDataWindowEnd.DataBindings.Add("Value", runControlSet.DataWindowObj, "EndTime");
                txtDataWindowSize.DataBindings.Add("Text", runControlSet.DataWindowObj, "DataWindowSize");
                cmbDataWindowUnits.DataBindings.Add("Text", runControlSet.DataWindowObj, "DataWindowUnits");

                dateTimeSeriesStart.DataBindings.Add("Value", runControlSet.TimeSeriesObj, "StartTime");
                dateTimeSeriesEnd.DataBindings.Add("Value", runControlSet.TimeSeriesObj, "EndTime");

                chkAutoRunBoundries.DataBindings.Add("Checked", runControlSet.AutoRunsObj, "AutoRun");
                dateTimePickerAutoRunStart.DataBindings.Add("Value", runControlSet.AutoRunsObj, "StartTime");
                dateTimePickerAutoRunEnd.DataBindings.Add("Value", runControlSet.AutoRunsObj, "EndTime");

                chkSaveDataSets.DataBindings.Add("Checked", runControlSet, "SaveDataSets");
      
                chkSaveOfflinehistorian.DataBindings.Add("Checked", runControlSet, "SaveToOfflineHistorian");

                chkEnableBackfilling.DataBindings.Add("Checked", runControlSet, "BackFillDatasets");

                // Backfilling is offered only when at least one of the two save options is
                // checked.
                chkEnableBackfilling.Enabled = chkSaveDataSets.Checked || chkSaveOfflinehistorian.Checked;
                // Clears a stored backfill flag when the control has just been disabled:
                // SaveDataSets false, SaveToOfflineHistorian false and BackFillDatasets true leave
                // the box disabled and unchecked.
                if (chkEnableBackfilling.Checked)
                {
                    chkEnableBackfilling.Checked = chkEnableBackfilling.Enabled && chkEnableBackfilling.Checked;
                }

                chkRecordValues.DataBindings.Add("Checked", runControlSet, "RecordValues");

            }
            SetUI();
        }

        /// <summary>
        /// PopulateCollection fills _bellatorRunSets, which becomes the record combo's source.
        /// SetRecordRunDesc searches _bellatorRunRecords, a separate collection that nothing here fills.
        /// </summary>
        private void BindRecordRunCombo()
        {
            _app.RecordingValuesManagerObj.PopulateCollection(_bellatorRunSets);

            // With a data source set, SelectedItem returns elements of _bellatorRunSets.
            // RecordRunActivity and cmbRecordRun_SelectedIndexChanged cast them with as and act on
            // a record only when that cast succeeds.
            this.cmbRecordRun.DataSource = this._bellatorRunSets;

            // The combo shows RunName, while RunID is its value member.
            this.cmbRecordRun.DisplayMember = "RunName";
            this.cmbRecordRun.ValueMember = "RunID";

        }
        /// <summary>
        /// Asks for a name and description and rejects a name already in the combo. Otherwise it
        /// appends the name and a new RunControlSet to the combo and to RunControlSetsObj at the
        /// same position, then selects and binds the new item. The dialog then enters the unsaved
        /// state, in which Save is enabled, New is disabled and Delete works as Cancel.
        /// </summary>
        private void btnNew_Click(object sender, EventArgs e)
        {
            SaveDataSetForm f = new SaveDataSetForm();
            DialogResult res = f.ShowDialog();

            if (res == DialogResult.OK)
            {
                // Items.Contains compares with string equality, so a name that differs only in
                // case counts as new.
                if (!this.cmbRunControlSet.Items.Contains(f.name))
                {
                    this.cmbRunControlSet.Items.Add(f.name);
                    ToolTip t = new ToolTip();
                    t.SetToolTip(this.cmbRunControlSet, "Description:" + f.desc);
                    RunControlSet runControlSet = new RunControlSet();
                    runControlSet.SetName = f.name;
                    runControlSet.SetDescription = f.desc;
                    this._runOptionsObj.RunControlSetsObj.Add(runControlSet);
                    // Selecting before enabling Save makes the change handler take its binding
                    // branch instead of the discard prompt.
                    cmbRunControlSet.SelectedIndex = cmbRunControlSet.Items.Count - 1;
                    this.btnSave.Enabled = true;
                    btnNew.Enabled = false;
                    btnDelete.Text = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_CANCEL");
                }
                else
                {
                    string[] parameters = new string[1] { f.Name };

                    BELLATORMessagBox.ShowMessage(this, "SID_DATASET_EXISTS", "SID_LABEL", parameters,MessageBoxButtons.OK, MessageBoxIcon.Error);

                }
            }

        }
        /// <summary>
        /// With an unsaved new set (btnSave enabled), any change of selection first asks whether to
        /// drop it. Answering No returns the combo to the set that is still bound; Yes binds the
        /// newly chosen set.
        /// </summary>
        private void cmbRunControlSet_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.btnSave.Enabled)
            {
                if (BELLATORMessagBox.ShowMessage("SID_ON_CHANGE", "SID_LABEL", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {

                    // SelectedRunControlIndex still points at the unsaved set, because the new
                    // selection has not been committed yet. Removing at that index from both the
                    // combo and the list keeps the two aligned. Since the new set is the last
                    // item, the index the user picked stays valid: with Default, A and New,
                    // picking A (1) removes index 2 and leaves A selected.
                    cmbRunControlSet.Items.RemoveAt(_runOptionsObj.SelectedRunControlIndex);
                    cmbRunControlSet.Refresh();
                    _runOptionsObj.RunControlSetsObj.RemoveAt(_runOptionsObj.SelectedRunControlIndex);
                    // SaveOptions only validates the focused control, which commits its pending
                    // binding.
                    SaveOptions();

                    btnSave.Enabled = false;
                    btnNew.Enabled = true;
                    btnDelete.Text = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_DELETE");
                    // Save is now disabled, so the repeated call takes the binding branch for the
                    // set the user picked.
                    cmbRunControlSet_SelectedIndexChanged(sender, e);


                }
                else
                {
                    // Detaching the handler during the reset stops the assignment from re-entering
                    // this handler and prompting again.
                    cmbRunControlSet.SelectedIndexChanged -= new EventHandler(cmbRunControlSet_SelectedIndexChanged);
                    cmbRunControlSet.SelectedIndex = _runOptionsObj.SelectedRunControlIndex;
                    cmbRunControlSet.SelectedIndexChanged += new EventHandler(cmbRunControlSet_SelectedIndexChanged);
                    return;
                }

            }
            else
            {


                // Commits the new index before the lookup, so the rest of the dialog addresses the
                // same set.
                this._runOptionsObj.SelectedRunControlIndex = this.cmbRunControlSet.SelectedIndex;
                RunControlSet r = _runOptionsObj.RunControlSetsObj[_runOptionsObj.SelectedRunControlIndex];

                if (r != null)
                {
                    BindForm(r);

                    // SetSelectedModes, CheckRecordingValuesDB and the Initialize Models button
                    // work on the application's active set, so it is switched together with the
                    // binding.
                    _app.ActiveRunControlSet = r;
                }

                ToolTip t = new ToolTip();
                t.SetToolTip(this.cmbRunControlSet, "Description:" + r.SetDescription);
                SetUI();

            }

        }

        /// <summary>
        /// Works depth-first. The bindings are copied to an array before Clear, so each data source
        /// can still be passed to TypeDescriptor.Refresh, which drops its cached property
        /// information. Every child control is then processed the same way.
        /// </summary>
        private void ClearBindings(Control c)
        {
            Binding[] bindings = new Binding[c.DataBindings.Count];
            c.DataBindings.CopyTo(bindings, 0);
            c.DataBindings.Clear();
            foreach (Binding bind in bindings)
                System.ComponentModel.TypeDescriptor.Refresh(bind.DataSource);
            foreach (Control cont in c.Controls)
                ClearBindings(cont);
        }

        /// <summary>
        /// Form.Validate validates the focused control, which pushes a pending bound value into the
        /// current set; it does not persist anything by itself.
        /// </summary>
        private void SaveOptions()
        {
            this.Validate();
        }

        /// <summary>
        /// Stops early when the connection check fails, or when recording is on without a usable
        /// run name. Otherwise the checked modes are copied into the active set and DoRun starts
        /// the run.
        /// </summary>
        private void btnRun_Click(object sender, EventArgs e)
        {

            if (!_app.CheckConnection()) return;

            this._app.CheckForSaveBeforeRun();

            this.SetSelectedModes();

            if(RecordRunActivity())
            _app.DoRun();

        }

        /// <summary>
        /// Replaces the active set's selected modes with the checked rows. It expects every
        /// selected record to be an BELLATORMode.
        /// </summary>
        private void SetSelectedModes()
        {
            // The previous selection is discarded first, so the set holds exactly the ids checked
            // now, in grid order.
            _app.ActiveRunControlSet.SelectedModes.Clear();

            object[] selectedModes = _unBoundModes.GetSelectedRecords();

            for (int i = 0; i < selectedModes.GetLength(0); i++)
            {

                BELLATORMode m = selectedModes.GetValue(i) as BELLATORMode;
               
                _app.ActiveRunControlSet.SelectedModes.Add(m.ModeId);

            }
        }

        /// <summary>
        /// Computes the data window span from the size and unit boxes, and logs the run slice as
        /// timeSliceStart to timeSliceStart plus that span. With units Min, size 15 and a slice
        /// start of 10:00, it logs 10:00 to 10:15. An unknown unit leaves the span zero, and a
        /// non-numeric size makes int.Parse throw.
        /// </summary>
        private void checkAndRun(Object objSavedSet)
        {
            BELLATORHistSavedSet savedSet = objSavedSet as BELLATORHistSavedSet;

            DateTime dataSetEndTime = this.dateTimeSeriesEnd.Value;
            TimeSpan sp = new TimeSpan(0);
            int span;

            if (this.cmbDataWindowUnits.Text == "Min")
            {
                span = int.Parse(txtDataWindowSize.Text, SymConverter.Culture);
                sp = new TimeSpan(0, span, 0);
            }
            if (this.cmbDataWindowUnits.Text == "Hr")
            {
                span = int.Parse(txtDataWindowSize.Text, SymConverter.Culture);
                sp = new TimeSpan(span, 0, 0);
            }
            if (this.cmbDataWindowUnits.Text == "Sec")
            {
                span = int.Parse(txtDataWindowSize.Text, SymConverter.Culture);
                sp = new TimeSpan(0, 0, span);
            }

            DateTime time1 = timeSliceStart;
            DateTime time2 = timeSliceStart.Add(sp);
            Logger.LogMessage("Run Start Time:" + time1.ToString("dd-MMM-yyyy HH:mm:ss") + "Run End Time:" + time2.ToString("dd-MMM-yyyy HH:mm:ss"), Logger.Level.INFO);

        }

        /// <summary>
        /// Commits pending edits and removes the tuning database subscription. The run controller
        /// handlers are removed at Dispose, as a cancelled close keeps the dialog open.
        /// </summary>
        private void RunControlPanelDialog_Closing(object sender, CancelEventArgs e)
        {
            SaveOptions();
            _runController.CurrentTunningDBChanged -= new EventHandler(_runController_CurrentTunningDBChanged);

        }


        /// <summary>
        /// Updates the label only when the event is raised off the UI thread. Invoke marshals the
        /// text to the UI thread and blocks the caller until SetLabel has run. A call made on the
        /// UI thread leaves the label unchanged.
        /// </summary>
        private void _runController_ReceivedPoint(BELLATORHistData point, string startTime, string endTime)
        {
            if (lblStatus.InvokeRequired)
            {
                lblStatus.Invoke(new SetLabelDel(SetLabel), new object[] { "Received Point " + point.HistTag });
            }
        }

        /// <summary>
        /// Target of the SetLabelDel delegate passed to Invoke.
        /// </summary>
        private void SetLabel(String text)
        {
            lblStatus.Text = text;
        }


        /// <summary>
        /// Synchronized makes this instance method lock the dialog object for its whole duration,
        /// so completions raised on several threads run one at a time.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        private void _runController_RunCompleted(object sender, EventArgs e)
        {
            if (_savedSet != null)
            {
                String textSaving = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_SAVEING_DATASET");

                this.lblStatus.Text = (textSaving + _savedSet.Name);

                String text = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_SAVED_DATASET");

                this.lblStatus.Text = (text + _savedSet.Name);

                _flagged = true;

            }

            // The status texts assigned in this method replace one another at once, so the label
            // ends up showing only the last one.
            this.lblStatus.Text = "Starting Exec Engine Write and Read!";

            this.lblStatus.Text = "Exec Engine Completed";

            // When sets are queued and the run was aborted, the queue is emptied, the whole form
            // re-enabled, and the method returns before the panel and tracking flag below are
            // reset. Otherwise one set is dequeued and each loaded online historian is asked to
            // prepare a collection for its ID.
            if (_runQueue.Count > 0)
            {
                if (isAborted)
                {
                    //Clear the queue...
                    _runQueue.Clear();

                    this.Enabled = true;

                    return;
                }

                BELLATORHistSavedSet save = _runQueue.Dequeue() as BELLATORHistSavedSet;

                foreach (IHistorian plugin in _app.LoadedOnLineHistorianAssemblies.Values)
                {

                    plugin.PrepareCollection(save.ID);

                }

            }
            // Re-enables the panel and turns UI tracking back on after RunStarted turned it off.
            this.panel1.Enabled = true;
            TrackingController.TrackUIUpdate = true;


        }

        /// <summary>
        /// SetUI runs first, and this handler then overrides parts of its result per source type.
        /// Tuning and offline sources lock the live-data options and can derive the window and
        /// increment from the tuning database. Online sources open the lag, window and increment
        /// inputs. Both branches end with Validate.
        /// </summary>
        private void cmbDataSourceType_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetUI();

            // Compared by localized text, matching the entries added in bindDataSorceTypeComboBox.
            if (this.cmbDataSourceType.Text == HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_TUNING") || this.cmbDataSourceType.Text == HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_OFFLINE"))
            {
                rbSequentialDataSets.Enabled = true;
                rbRandomSets.Enabled = true;
                chkTandemRuns.Enabled = false;
                txtTimeIncrment.Enabled = false;
                cmbIncrementUnits.Enabled = false;
                txtTandemOffset.Enabled = false;
                cmbTandemOffsetUnits.Enabled = false;
                this.dateTimeSeriesStart.Enabled = false;
                // A checked data set choice means the data sets supply the windows, so the window
                // inputs are locked; otherwise the increment and window inputs are opened.
                if (this.rbSequentialDataSets.Checked || this.rbRandomSets.Checked)
                {
                    this.txtDataWindowSize.Enabled = false;
                    this.dateTimeDataWindowStart.Enabled = false;
                    this.cmbDataWindowUnits.Enabled = false;
                }
                else
                {
                    this.txtTimeIncrment.Enabled = true;
                    this.cmbIncrementUnits.Enabled = true;
                    this.txtDataWindowSize.Enabled = true;
                    this.cmbDataWindowUnits.Enabled = true;
                    this.dateTimeDataWindowStart.Enabled = true;
                    this.chkAutoRunBoundries.Enabled = true;


                }

                this.dateTimeSeriesEnd.Enabled = false;
                // Historian index used by the controller: 0 for tuning and offline, 1 for online,
                // 2 for any other source.
                _runController.ActiveHistorianIndex = 0;


                if (this.cmbDataSourceType.Text == HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_OFFLINE"))
                {


                    // The offline source shows the active offline database name, or an empty label
                    // when none is active.
                    DBOptions.DBInfo aOfflineDBInfo = _bellatorOptions.OfflineConnectionObj.GetActiveOfflineDBInfo();

                    if (aOfflineDBInfo != null)
                                            lblTuningDB.Text = aOfflineDBInfo.DatabaseName;

                    else
                        lblTuningDB.Text = "";

                }

                else
                {
                    // The cached tuning name is shown first. When the options report a changed
                    // tuning configuration, the name is re-read and the window and increment are
                    // derived from the first two data sets. The flag is then cleared, so this
                    // happens once per change.
                    lblTuningDB.Text = _sDBName;

                    if (_app.GetOptions().TunningConfigurationChanged)
                    {

                        DBOptions.DBInfo aDbInfo = _bellatorOptions.TuningConnectionObj.GetActiveTuningDBInfo();

                        if (aDbInfo != null)
                        {
                            lblTuningDB.Text = aDbInfo.DatabaseName;

                            if (_app.LoadedOffLineHistorianAssemblies.ContainsKey(_app.TUNNING))
                            {

                                TuningHistorian th = _app.LoadedOffLineHistorianAssemblies[_app.TUNNING] as TuningHistorian;


                                if (th != null)
                                {
                                    // Only the first two data sets are fetched: the first sets the
                                    // window and the gap between the two starts sets the
                                    // increment.
                                    BELLATORHistSavedSets sets = th.GetFirstTwoDataSet();

                                    if (sets != null && sets.Count > 0)
                                    {
                                        BELLATORHistSavedSet setOne = sets[0];

                                        if (setOne != null)
                                        {
                                            // The first data set defines the window, which is
                                            // written both to the pickers and to the selected set.
                                            dateTimeDataWindowStart.Value = setOne.StartTime;
                                            dateTimeDataWindowEnd.Value = setOne.EndTime;
                                            _runOptionsObj.RunControlSetsObj[_runOptionsObj.SelectedRunControlIndex].DataWindowObj.StartTime = dateTimeDataWindowStart.Value;
                                            _runOptionsObj.RunControlSetsObj[_runOptionsObj.SelectedRunControlIndex].DataWindowObj.EndTime = dateTimeDataWindowEnd.Value;

                                        }

                                        // A tuning database with a single data set has no second
                                        // set, so the increment is left as it is.
                                        BELLATORHistSavedSet setTwo = sets.Count > 1 ? sets[1] : null;

                                        TimeSpan setDiffTimeSpan = setTwo == null ? TimeSpan.Zero : setTwo.StartTime.Subtract(setOne.StartTime);

                                        // Only a non-negative gap between the two sets' start
                                        // times is used, and a zero gap gives an increment of 0
                                        // Sec.
                                        if (setTwo != null && !setDiffTimeSpan.TotalSeconds.ToString().StartsWith("-"))
                                        {
                                            // A gap under 60 seconds is stored in seconds, a gap
                                            // under 60 minutes in minutes, and anything longer in
                                            // hours, so a 300-second gap becomes 5 Min.
                                            // Convert.ToInt16 rounds halves to even: 90 minutes is
                                            // 1.5 hours and gives 2 Hr, and 150 minutes is 2.5
                                            // hours and also gives 2 Hr. A gap over 32767 hours
                                            // makes it throw OverflowException.
                                            if (setDiffTimeSpan.TotalSeconds < 60)
                                            {

                                                _runOptionsObj.RunControlSetsObj[_runOptionsObj.SelectedRunControlIndex].RunSchedulesObj.TimeIncrement = (int)Convert.ToInt16(setDiffTimeSpan.TotalSeconds);
                                                _runOptionsObj.RunControlSetsObj[_runOptionsObj.SelectedRunControlIndex].RunSchedulesObj.TimeIncrementUnits = "Sec";

                                                this.txtTimeIncrment.Text = Convert.ToInt16(setDiffTimeSpan.TotalSeconds).ToString();
                                                this.cmbIncrementUnits.Text = "Sec";

                                            }
                                            else if (setDiffTimeSpan.TotalMinutes < 60)
                                            {
                                                _runOptionsObj.RunControlSetsObj[_runOptionsObj.SelectedRunControlIndex].RunSchedulesObj.TimeIncrement = (int)Convert.ToInt16(setDiffTimeSpan.TotalMinutes);
                                                _runOptionsObj.RunControlSetsObj[_runOptionsObj.SelectedRunControlIndex].RunSchedulesObj.TimeIncrementUnits = "Min";

                                                this.txtTimeIncrment.Text = Convert.ToInt16(setDiffTimeSpan.TotalMinutes).ToString();

                                                this.cmbIncrementUnits.Text = "Min";
                                            }
                                            else
                                            {
                                                _runOptionsObj.RunControlSetsObj[_runOptionsObj.SelectedRunControlIndex].RunSchedulesObj.TimeIncrement = (int)Convert.ToInt16(setDiffTimeSpan.TotalHours);
                                                _runOptionsObj.RunControlSetsObj[_runOptionsObj.SelectedRunControlIndex].RunSchedulesObj.TimeIncrementUnits = "Hr";

                                                this.txtTimeIncrment.Text = Convert.ToInt16(setDiffTimeSpan.TotalHours).ToString();

                                                this.cmbIncrementUnits.Text = "Hr";
                                            }
                                        }
                                    }


                                }
                            }

                        }
                        _app.GetOptions().TunningConfigurationChanged = false;


                    }
                        
                }

                // Whatever the tuning branch did, tuning and offline sources then show the
                // database label and disable the current, historical and lag inputs. They switch
                // the three save and backfill options off in the controls and in the set, disable
                // those options, and disable Run Advance.
                this.lblTuningDB.Visible = true;
                this.lblDBName.Visible = true;
                this.rbCurrent.Enabled = false;
                this.rbHistorical.Enabled = false;
                this.txtLag.Enabled = false;
                this.cmbLagUnits.Enabled = false;
                this.chkSaveDataSets.Checked = false;
                this.chkEnableBackfilling.Checked = false;
                chkSaveOfflinehistorian.Checked = false;
                // The set is addressed through the combo index, which matches
                // SelectedRunControlIndex after a committed selection.
                this._runOptionsObj.RunControlSetsObj[this.cmbRunControlSet.SelectedIndex].SaveDataSets = false;
                this._runOptionsObj.RunControlSetsObj[this.cmbRunControlSet.SelectedIndex].SaveToOfflineHistorian = false;
                this._runOptionsObj.RunControlSetsObj[this.cmbRunControlSet.SelectedIndex].BackFillDatasets = false;
                this.chkSaveDataSets.Enabled = false;
                this.chkEnableBackfilling.Enabled = false;
                chkSaveOfflinehistorian.Enabled = false;
                btnRunAdvance.Enabled = false;
                // Without auto run, time increment mode is forced; because it shares groupBox8,
                // this clears the data set choices, which are then locked. With auto run both data
                // set choices stay available.
                if (!chkAutoRun.Checked)
                {
                    chkTimeIncrement.Checked = true;
                    rbSequentialDataSets.Enabled = false;
                    rbRandomSets.Enabled = false;
                }
                else
                {
                    rbSequentialDataSets.Enabled = true;
                    rbRandomSets.Enabled = true;
                }

                // Commits the value of the focused control into the set.
                this.Validate();
            }
            else
            {
                // Online-style sources lock the data set choices and open the increment and window
                // inputs. They also clear the database label and make current mode and its lag
                // available, while historical stays disabled.
                rbSequentialDataSets.Enabled = false;
                rbRandomSets.Enabled = false;
                chkTimeIncrement.Enabled = true;
                if (this.chkTimeIncrement.Checked)
                {
                    this.txtTimeIncrment.Enabled = true;
                    this.cmbIncrementUnits.Enabled = true;
                }
                this.dateTimeDataWindowStart.Enabled = true;
                this.txtDataWindowSize.Enabled = true;
                this.cmbDataWindowUnits.Enabled = true;
                this.lblTuningDB.Text = "";
                lblDBName.Visible = false;
                this.chkAutoRun.Enabled = true;
                this.rbCurrent.Enabled = true;
                this.rbHistorical.Enabled = false;
                if (this.rbCurrent.Checked)
                {
                    this.txtLag.Enabled = true;
                    this.cmbLagUnits.Enabled = true;
                }
                this.chkSaveDataSets.Enabled = true;
                chkSaveOfflinehistorian.Enabled = true;

                // Run Advance is offered only when auto run is off.
                if (!chkAutoRun.Checked)
                {
                    btnRunAdvance.Enabled = true;
                }
                else
                {
                    btnRunAdvance.Enabled = false;
                }
                // Time increment is forced on both in the control and in the set's schedule.
                if (!this.chkTimeIncrement.Checked)
                {
                    this.chkTimeIncrement.Checked = true;
                    this._runOptionsObj.RunControlSetsObj[this.cmbRunControlSet.SelectedIndex].RunSchedulesObj.TimeIncrementFlag = true;

                }
                if (this.cmbDataSourceType.Text == HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_ONLINE"))
                {
                    _runController.ActiveHistorianIndex = 1;
                }
                else if (this.cmbDataSourceType.Text == HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_TUNING") || this.cmbDataSourceType.Text == HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_OFFLINE"))
                {
                    _runController.ActiveHistorianIndex = 0;
                }
                else
                {
                    _runController.ActiveHistorianIndex = 2;
                }
                // This branch writes DataSourceType directly, while the tuning and offline branch
                // leaves it to the Text binding, committed by Validate.
                this._runOptionsObj.RunControlSetsObj[this.cmbRunControlSet.SelectedIndex].DataSourceType = this.cmbDataSourceType.Text;

                this.Validate();
            }
        }

        /// <summary>
        /// Reapplies enable states whenever current mode toggles.
        /// </summary>
        private void rbCurrent_CheckedChanged(object sender, EventArgs e)
        {
            SetUI();
        }

        /// <summary>
        /// Accepts an integer size and checks it against one day in the chosen unit: 1440 Min, 24
        /// Hr or 86400 Sec. It then sets the end to start plus the size, and stores the end, size
        /// and units in the selected set. A size over the limit shows a message and empties the
        /// box, and non-numeric text empties it too.
        /// </summary>
        private void txtDataWindowSize_TextChanged(object sender, EventArgs e)
        {
            int i = 0;

            int temp;
            if (int.TryParse(this.txtDataWindowSize.Text, out temp))
            {
                TimeSpan sp = new TimeSpan(0);

                if (this.cmbDataWindowUnits.Text == "Min")
                {
                    i = int.Parse(txtDataWindowSize.Text, SymConverter.Culture);
                    if (!(i > 1440))
                    {
                        // Uses temp from TryParse, while i holds the same value parsed with
                        // SymConverter.Culture for the limit check.
                        sp = new TimeSpan(0, temp, 0);
                    }
                    else
                    {

                        MessageBox.Show(" Minutes of Data Windows Entered is not correct. It should be less than or equal to 1440 ");

                        this.txtDataWindowSize.Focus();
                        this.txtDataWindowSize.Text = "";
                        return;
                    }
                }
                if (this.cmbDataWindowUnits.Text == "Hr")
                {
                    i = int.Parse(txtDataWindowSize.Text, SymConverter.Culture);
                    if (!(i > 24))
                    {
                        sp = new TimeSpan(temp, 0, 0);
                    }
                    else
                    {

                        MessageBox.Show(" Hours of Data Window Entered is not correct. It should by less than or equal to 24 ");
                        this.txtDataWindowSize.Focus();
                        this.txtDataWindowSize.Text = "";
                        return;
                    }
                }

                if (this.cmbDataWindowUnits.Text == "Sec")
                {
                    i = int.Parse(txtDataWindowSize.Text, SymConverter.Culture);
                    if (!(i > 86400))
                    {
                        sp = new TimeSpan(0, 0, temp);
                    }
                    else
                    {

                        MessageBox.Show(" Seconds of Data Window Entered is not correct. It should by less than or equal to 86400 ");
                        this.txtDataWindowSize.Focus();
                        this.txtDataWindowSize.Text = "";
                        return;
                    }
                }

                // An unknown or empty unit leaves the span zero, so the end equals the start, and
                // the size is then rewritten from that span as 0 through the hours branch below.
                dateTimeDataWindowEnd.Value = this.dateTimeDataWindowStart.Value.Add(sp);

                RunControlSet rc = _runOptionsObj.RunControlSetsObj[cmbRunControlSet.SelectedIndex];

                rc.DataWindowObj.EndTime = this.dateTimeDataWindowEnd.Value;

                // The size is recomputed from the actual span and written back, which normalizes
                // the text: "05" with Min becomes "5". Negative sizes pass the limit checks and
                // place the end before the start.
                sp = dateTimeDataWindowEnd.Value.Subtract(this.dateTimeDataWindowStart.Value);

          
                if (sp.TotalHours > 24)
                {

                }
                else
                {
                    if (this.cmbDataWindowUnits.Text == "Sec")
                        this.txtDataWindowSize.Text = Convert.ToInt32(sp.TotalSeconds).ToString();
                    else if (this.cmbDataWindowUnits.Text == "Min")
                        this.txtDataWindowSize.Text = Convert.ToInt16(sp.TotalMinutes).ToString();
                    else
                        this.txtDataWindowSize.Text = Convert.ToInt16(sp.TotalHours).ToString();

                    rc = _runOptionsObj.RunControlSetsObj[cmbRunControlSet.SelectedIndex];

                    if (rc.DataWindowObj.EndTime != this.dateTimeDataWindowEnd.Value) 
                        rc.DataWindowObj.EndTime = this.dateTimeDataWindowEnd.Value;

                    // The stored size and units are written only when they differ from the
                    // controls.
                    if (rc.DataWindowObj.DataWindowSize != Convert.ToInt32(this.txtDataWindowSize.Text)) 
                        rc.DataWindowObj.DataWindowSize = Convert.ToInt32(this.txtDataWindowSize.Text);

                    if (rc.DataWindowObj.DataWindowUnits != this.cmbDataWindowUnits.Text) 
                        rc.DataWindowObj.DataWindowUnits = this.cmbDataWindowUnits.Text;
              
                }
            }
            else
            {
                // Non-numeric or empty text is replaced by an empty box.
                this.txtDataWindowSize.Text = "";
            }
            
        }

        /// <summary>
        /// Applies the same one-day limits when the unit changes, keeping the number and reading it
        /// in the new unit. Size 2 switched from Hr to Min moves the end to start plus 2 minutes.
        /// Size 90 switched from Min to Hr exceeds 24 and empties the box.
        /// </summary>
        private void cmbDataWindowUnits_SelectedIndexChanged(object sender, EventArgs e)
        {
            int i = 0;

            int temp;
            if (int.TryParse(this.txtDataWindowSize.Text, out temp))
            {
                TimeSpan sp = new TimeSpan(0);

                if (this.cmbDataWindowUnits.Text == "Min")
                {
                    i = int.Parse(txtDataWindowSize.Text, SymConverter.Culture);
                    if (i <= 1440)
                    {
                        sp = new TimeSpan(0, temp, 0);
                    }
                    else
                    {

                        MessageBox.Show(" Minutes of Data Windows Entered is not correct. It should be less than or equal to 1440 ");

                        this.txtDataWindowSize.Focus();
                        this.txtDataWindowSize.Text = "";
                        return;
                    }
                }
                if (this.cmbDataWindowUnits.Text == "Hr")
                {
                    i = int.Parse(txtDataWindowSize.Text, SymConverter.Culture);
                    if (i <= 24)
                    {
                        sp = new TimeSpan(temp, 0, 0);
                    }
                    else
                    {

                        MessageBox.Show(" Hours of Data Window Entered is not correct. It should by less than or equal to 24 ");
                        this.txtDataWindowSize.Focus();
                        this.txtDataWindowSize.Text = "";
                        return;
                    }
                }

                if (this.cmbDataWindowUnits.Text == "Sec")
                {
                    i = int.Parse(txtDataWindowSize.Text, SymConverter.Culture);
                    if (i <= 86400)
                    {
                        sp = new TimeSpan(0, 0, temp);
                    }
                    else
                    {

                        MessageBox.Show(" Seconds of Data Window Entered is not correct. It should by less than or equal to 86400 ");
                        this.txtDataWindowSize.Focus();
                        this.txtDataWindowSize.Text = "";
                        return;
                    }
                }

                // End derived from the start and the reinterpreted size, then stored in the
                // selected set.
                dateTimeDataWindowEnd.Value = this.dateTimeDataWindowStart.Value.Add(sp);

                sp = dateTimeDataWindowEnd.Value.Subtract(this.dateTimeDataWindowStart.Value);
                
                RunControlSet rc = _runOptionsObj.RunControlSetsObj[cmbRunControlSet.SelectedIndex];

                rc.DataWindowObj.EndTime = this.dateTimeDataWindowEnd.Value;


                if (sp.TotalHours > 24)
                {

                }
                else
                {
                    if (this.cmbDataWindowUnits.Text == "Sec")
                        this.txtDataWindowSize.Text = Convert.ToInt32(sp.TotalSeconds).ToString();
                    else if (this.cmbDataWindowUnits.Text == "Min")
                        this.txtDataWindowSize.Text = Convert.ToInt16(sp.TotalMinutes).ToString();
                    else
                        this.txtDataWindowSize.Text = Convert.ToInt16(sp.TotalHours).ToString();

                    rc = _runOptionsObj.RunControlSetsObj[cmbRunControlSet.SelectedIndex];

                    if (rc.DataWindowObj.EndTime != this.dateTimeDataWindowEnd.Value)
                        rc.DataWindowObj.EndTime = this.dateTimeDataWindowEnd.Value;

                    if (rc.DataWindowObj.DataWindowSize != Convert.ToInt32(this.txtDataWindowSize.Text))
                        rc.DataWindowObj.DataWindowSize = Convert.ToInt32(this.txtDataWindowSize.Text);

                    if (rc.DataWindowObj.DataWindowUnits != this.cmbDataWindowUnits.Text)
                        rc.DataWindowObj.DataWindowUnits = this.cmbDataWindowUnits.Text;

                   
                }

                
            }
            else
            {
                this.txtDataWindowSize.Text = "";
            }
            
        }

        /// <summary>
        /// Acts according to the button text. Delete removes a saved set after confirmation, while
        /// Cancel, set by New, drops the unsaved new set without asking. Both refuse a set named
        /// "Default", and both finish by leaving the unsaved state and selecting the last remaining
        /// set.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {

            if (this.btnDelete.Text == HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_DELETE"))
            {
                // The default set is recognized only by its name.
                if (_runOptionsObj.RunControlSetsObj[this.cmbRunControlSet.SelectedIndex].SetName == "Default")
                {
                    BELLATORMessagBox.ShowMessage("SID_DEFAULTSET_DELETE", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                if (BELLATORMessagBox.ShowMessage(this, "SID_DELETESET_CONFIMATION", "SID_LABEL", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
        
                        RunControlSet r = _runOptionsObj.RunControlSetsObj[this.cmbRunControlSet.SelectedIndex];

                        // The set object is removed from the list and its name from the combo. New
                        // rejects duplicate names, so both removals reach the same entry.
                        this._runOptionsObj.RunControlSetsObj.Remove(r);
                        this.cmbRunControlSet.Items.Remove(r.SetName);
                        this.cmbRunControlSet.Refresh();
                        this.SaveOptions();
                        BELLATORMessagBox.ShowMessage("SID_DELETE_CONFIRMATION", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    // Save is disabled before the selection changes, so the change handler binds
                    // the new selection instead of prompting.
                    this.btnSave.Enabled = false;
                    this.btnNew.Enabled = true;
                    cmbRunControlSet.SelectedIndex = cmbRunControlSet.Items.Count - 1;
                }
            }
            else
            {
                RunControlSet rc = _runOptionsObj.RunControlSetsObj[this.cmbRunControlSet.SelectedIndex];
                if (rc.SetName == "Default")
                {
                    BELLATORMessagBox.ShowMessage("SID_DEFAULTSET_DELETE", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                else
                {
                    // No confirmation in this branch, and Delete's text is restored before the
                    // selection moves.
                    this._runOptionsObj.RunControlSetsObj.Remove(rc);
                    this.cmbRunControlSet.Items.Remove(rc.SetName);
                    BELLATORMessagBox.ShowMessage("SID_DELETE_CONFIRMATION", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    this.btnSave.Enabled = false;
                    this.btnNew.Enabled = true;
                    btnDelete.Text = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_DELETE");
                    cmbRunControlSet.SelectedIndex = cmbRunControlSet.Items.Count - 1;

                    this.SaveOptions();
                    this.cmbRunControlSet.Refresh();
                }
            }
        }

        /// <summary>
        /// Commits the pending edit and confirms it. It then leaves the unsaved state, so New is
        /// available again and Delete deletes rather than cancels.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            this.SaveOptions();

            BELLATORMessagBox.ShowMessage("SID_SAVEDINFO", true);

            this.btnSave.Enabled = false;
            this.btnNew.Enabled = true;
            this.btnDelete.Text = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_DELETE");

        }

        /// <summary>
        /// Start picker handler. When the size box is not empty, the end moves to start plus the
        /// size in the chosen unit, with no limit check here. int.Parse relies on the size box
        /// holding integer text.
        /// </summary>
        private void dateTimeWindow_ValueChanged(object sender, EventArgs e)
        {
            if (_timeWnd == null)
            {
                // Falls back to the public TimeWnd property when the constructor received no time
                // window.
                _timeWnd = TimeWnd;

            }

            TimeSpan sp = new TimeSpan(0);

            if (this.txtDataWindowSize.Text != "")
            {

                int span;

                if (this.cmbDataWindowUnits.Text == "Min")
                {
                    span = int.Parse(txtDataWindowSize.Text, SymConverter.Culture);
                    sp = new TimeSpan(0, span, 0);
                }
                if (this.cmbDataWindowUnits.Text == "Hr")
                {
                    span = int.Parse(txtDataWindowSize.Text, SymConverter.Culture);
                    sp = new TimeSpan(span, 0, 0);
                }
                if (this.cmbDataWindowUnits.Text == "Sec")
                {
                    span = int.Parse(txtDataWindowSize.Text, SymConverter.Culture);
                    sp = new TimeSpan(0, 0, span);
                }

                dateTimeDataWindowEnd.Value = this.dateTimeDataWindowStart.Value.Add(sp);
            }
        }

        private void dateTimeDataWindowEnd_ValueChanged(object sender, EventArgs e)
        {

        }
        public TimeWindow TimeWnd
        {
            get { return timeWindow; }
            set { timeWindow = value; }
        }

        /// <summary>
        /// Asks the shared controller to stop the current run.
        /// </summary>
        private void btnStop_Click(object sender, EventArgs e)
        {
            _runController.Stop();
        }


        private void checkedListBox1_SelectedIndexChanged(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// Recomputes enabled states from the current controls in stages, where later blocks
        /// override earlier ones. The stages are current or historical mode, auto run, time
        /// increment, the auto run boundary checkbox, and the data set choices for tuning and
        /// offline sources. Then come the source-specific run buttons and Initialize Models, ending
        /// with Validate.
        /// </summary>
        private void SetUI()
        {
            // Current mode counts only while its button is enabled, which the data source handler
            // turns off for tuning and offline sources.
            if (this.rbCurrent.Checked && this.rbCurrent.Enabled)
            {
                this.chkTandemRuns.Enabled = false;
                this.txtTandemOffset.Enabled = false;
                this.cmbTandemOffsetUnits.Enabled = false;
                this.dateTimeSeriesStart.Enabled = false;
                this.dateTimeSeriesEnd.Enabled = false;
                this.txtLag.Enabled = true;
                this.cmbLagUnits.Enabled = true;
                this.dateTimePickerAutoRunEnd.Enabled = true;
                this.dateTimePickerAutoRunStart.Enabled = true;

            }
            else if (this.rbHistorical.Checked)
            {
                // Historical mode locks the lag, series and auto run boundary inputs only for
                // online-style sources.
                if (!(
                    this.cmbDataSourceType.Text == HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_TUNING")
                    || this.cmbDataSourceType.Text == HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_OFFLINE")))
                {
                    this.txtLag.Enabled = false;
                    this.cmbLagUnits.Enabled = false;
                    this.dateTimeSeriesStart.Enabled = false;
                    this.dateTimeSeriesEnd.Enabled = false;
                    this.dateTimePickerAutoRunEnd.Enabled = false;
                    this.dateTimePickerAutoRunStart.Enabled = false;
                    this.chkAutoRunBoundries.Enabled = false;

                }

            }



            // Auto run disables the three manual run buttons, sets the toggle's caption, and opens
            // the boundary checkbox and pickers; manual mode does the opposite.
            if (this.chkAutoRun.Checked)
            {
                this.btnRunAdvance.Enabled = false;
                this.btnRunEnteredWindow.Enabled = false;
                this.BtnRunNextStep.Enabled = false;
                this.chkAutoRun.Text = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_AUTORUN_ON");
                this.chkAutoRunBoundries.Enabled = true;
                this.dateTimePickerAutoRunEnd.Enabled = true;
                this.dateTimePickerAutoRunStart.Enabled = true;
            }
            else
            {
                this.btnRunAdvance.Enabled = true;
                this.btnRunEnteredWindow.Enabled = true;
                this.BtnRunNextStep.Enabled = true;
                this.chkAutoRun.Text = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_AUTORUN_OFF");
                this.chkAutoRunBoundries.Enabled = false;
                this.dateTimePickerAutoRunEnd.Enabled = false;
                this.dateTimePickerAutoRunStart.Enabled = false;
            }

            if (this.chkTimeIncrement.Checked)
            {
                this.txtTimeIncrment.Enabled = true;
                this.cmbIncrementUnits.Enabled = true;

            }
            else
            {
                this.txtTimeIncrment.Enabled = false;
                this.cmbIncrementUnits.Enabled = false;

            }

            // The auto run pickers finally follow the boundary checkbox, and are closed whenever
            // that checkbox is disabled, overriding the earlier settings.
            if (chkAutoRunBoundries.Enabled)
            {
                if (chkAutoRunBoundries.Checked)
                {
                    this.dateTimePickerAutoRunEnd.Enabled = true;
                    this.dateTimePickerAutoRunStart.Enabled = true;
                }
                else
                {
                    this.dateTimePickerAutoRunEnd.Enabled = false;
                    this.dateTimePickerAutoRunStart.Enabled = false;
                }
            }
            else
            {
                this.dateTimePickerAutoRunEnd.Enabled = false;
                this.dateTimePickerAutoRunStart.Enabled = false;
            }




            // For tuning and offline sources, a data set mode locks the window inputs, the auto
            // run pickers and the boundary checkbox. The three buttons in groupBox8 are exclusive,
            // so at most one of this block, the next one and the time increment block applies.
            if (this.rbSequentialDataSets.Checked && (this.cmbDataSourceType.Text == HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_TUNING") || this.cmbDataSourceType.Text == HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_OFFLINE")))
            {
                this.txtDataWindowSize.Enabled = false;
                this.cmbDataWindowUnits.Enabled = false;
                this.dateTimeDataWindowStart.Enabled = false;
                this.dateTimePickerAutoRunEnd.Enabled = false;
                this.dateTimePickerAutoRunStart.Enabled = false;
                this.chkAutoRunBoundries.Enabled = false;
            }


            if (this.rbRandomSets.Checked && (this.cmbDataSourceType.Text == HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_TUNING") || this.cmbDataSourceType.Text == HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_OFFLINE")))
            {
                this.txtDataWindowSize.Enabled = false;
                this.cmbDataWindowUnits.Enabled = false;
                this.dateTimeDataWindowStart.Enabled = false;
                this.dateTimePickerAutoRunEnd.Enabled = false;
                this.dateTimePickerAutoRunStart.Enabled = false;
                this.chkAutoRunBoundries.Enabled = false;
            }

            // Time increment mode reopens the window inputs for tuning and offline sources.
            if (this.chkTimeIncrement.Checked && (this.cmbDataSourceType.Text == HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_TUNING") || this.cmbDataSourceType.Text == HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_OFFLINE")))
            {
                this.txtDataWindowSize.Enabled = true;
                this.cmbDataWindowUnits.Enabled = true;
                this.dateTimeDataWindowStart.Enabled = true;


            }

            if (this.cmbDataSourceType.Text == HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_TUNING") || this.cmbDataSourceType.Text == HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_OFFLINE"))
            {
                this.btnRunAdvance.Enabled = false;
               
                if (!chkAutoRun.Checked)
                {
                    // Checking the button here raises chkTimeIncrement_CheckStateChanged, which
                    // calls SetUI again. That nested pass finds it already checked and goes no
                    // deeper.
                    chkTimeIncrement.Checked = true;
                    this._runOptionsObj.RunControlSetsObj[this.cmbRunControlSet.SelectedIndex].RunSchedulesObj.TimeIncrementFlag = true;

                    this.rbSequentialDataSets.Enabled = false;
                    this.rbRandomSets.Enabled = false;
                }
                else
                {
                    this.rbSequentialDataSets.Enabled = true;
                    this.rbRandomSets.Enabled = true;
                }
            }
            else
            {
                // Online-style sources have no data set choices, and Run Advance follows the auto
                // run state.
                this.rbSequentialDataSets.Enabled = false;
                this.rbRandomSets.Enabled = false;

                if (this.chkAutoRun.Checked)
                {
                    this.btnRunAdvance.Enabled = false;
                }
                else
                {
                    this.btnRunAdvance.Enabled = true;
                }
              
            }

            // Initialize Models requires the tuning source with auto run on.
            if (this.cmbDataSourceType.Text == HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_TUNING") && chkAutoRun.Checked)
            {
                this.btnInitializeModels.Enabled = true;
            }
            else
            {
                this.btnInitializeModels.Enabled = false;
            }
            this.Validate();
        }

        private void rbHistorical_CheckedChanged(object sender, EventArgs e)
        {
            SetUI();

        }

        private void chkAutoRunBoundries_CheckedChanged(object sender, EventArgs e)
        {
            SetUI();
        }

        /// <summary>
        /// Same sequence as Run, ending in RunEnteredWindow.
        /// </summary>
        private void btnRunEnteredWindow_Click(object sender, EventArgs e)
        {

            if(!_app.CheckConnection()) return;

            _app.CheckForSaveBeforeRun();

            this.SetSelectedModes();

            if (RecordRunActivity()) 
            _app.RunEnteredWindow();

        }

        /// <summary>
        /// Same sequence as Run, ending in RunNextStep.
        /// </summary>
        private void BtnRunNextStep_Click(object sender, EventArgs e)
        {

            if (!_app.CheckConnection()) return;

            _app.CheckForSaveBeforeRun();

            this.SetSelectedModes();

            if (RecordRunActivity()) 
            _app.RunNextStep();


        }

        /// <summary>
        /// Same sequence as Run, ending in RunAdvanceToNow.
        /// </summary>
        private void btnRunAdvance_Click(object sender, EventArgs e)
        {

            if (!_app.CheckConnection()) return;

            _app.CheckForSaveBeforeRun();

            this.SetSelectedModes();

            if (RecordRunActivity()) 
            _app.RunAdvanceToNow();


        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Sets the selected set's data window start to the current local time.
            _runOptionsObj.RunControlSetsObj[this.cmbRunControlSet.SelectedIndex].DataWindowObj.StartTime = DateTime.Now;

        }

        /// <summary>
        /// Turns UI tracking off until RunCompleted turns it back on. It copies the run's start and
        /// end strings, parsed with SymConverter.Culture, into the pickers and the selected set.
        /// </summary>
        private void _runController_RunStarted(RunStartedEventArgs e)
        {

            TrackingController.TrackUIUpdate = false;

            // Setting the start raises dateTimeWindow_ValueChanged, which moves the end to start
            // plus the size. The next line then overwrites the end with the controller's value, so
            // the controller's window wins.
            this.dateTimeDataWindowStart.Value = (DateTime.Parse(e.StartTime, SymConverter.Culture));

            this.dateTimeDataWindowEnd.Value = (DateTime.Parse(e.EndTime, SymConverter.Culture));

            _runOptionsObj.RunControlSetsObj[this.cmbRunControlSet.SelectedIndex].DataWindowObj.StartTime = this.dateTimeDataWindowStart.Value;

            _runOptionsObj.RunControlSetsObj[this.cmbRunControlSet.SelectedIndex].DataWindowObj.EndTime = this.dateTimeDataWindowEnd.Value;

        }

        /// <summary>
        /// The button-style checkbox turns red while auto run is on, then enable states are
        /// recomputed.
        /// </summary>
        private void chkAutoRun_CheckStateChanged(object sender, EventArgs e)
        {
            if (this.chkAutoRun.Checked)
            {

                this.chkAutoRun.BackColor = Color.Red;

            }
            else this.chkAutoRun.BackColor = Color.FromKnownColor(System.Drawing.KnownColor.Control);
            SetUI();
        }



        /// <summary>
        /// Returns true when recording is off. With recording on, a chosen existing record passes
        /// its id, name and description to the recording manager. A typed name passes a null id
        /// together with the typed name and description text. An empty or blank name shows a
        /// message, focuses the combo and returns false, which stops the run.
        /// </summary>
        private bool RecordRunActivity()
        {
            if (!chkRecordValues.Checked)
                return true;

            BELLATORRunRecord rr = cmbRecordRun.SelectedItem as BELLATORRunRecord;

            if (rr != null)
            {
                _app.RecordingValuesManagerObj.RunRecordID = rr.RunID;
                _app.RecordingValuesManagerObj.RunRecordName = rr.RunName;
                _app.RecordingValuesManagerObj.RunRecordDesc = rr.RunDescription;

                return true;
            }
            else
            {

                if (cmbRecordRun.Text == null || cmbRecordRun.Text.Trim() == "")
                {
                    
                    BELLATORMessagBox.ShowMessage("SID_VALIDNAME", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    
                    cmbRecordRun.Focus();
                    return false;
                }

                _app.RecordingValuesManagerObj.RunRecordID = null;
                _app.RecordingValuesManagerObj.RunRecordName = cmbRecordRun.Text;
                _app.RecordingValuesManagerObj.RunRecordDesc = txtDesc.Text;

                return true;

            }
            
        }

        /// <summary>
        /// Enables or disables the run name and description inputs together.
        /// </summary>
        private void SetRecordRunActivityUI(bool state)
        {
            cmbRecordRun.Enabled = state;
            txtDesc.Enabled = state;
        }

        /// <summary>
        /// Looks up the typed name in _bellatorRunRecords. A known name shows its stored description
        /// read-only; an unknown name clears the description and leaves it editable.
        /// </summary>
        private void SetRecordRunDesc()
        {
            IEnumerator e = _bellatorRunRecords.GetEnumerator();
            while (e.MoveNext())
            {
                BELLATORRunRecord rr = e.Current as BELLATORRunRecord;
                if (rr.RunName == cmbRecordRun.Text)
                {
                    txtDesc.Text = rr.RunDescription;
                    txtDesc.Enabled = false;
                    return;
                }
            }
            txtDesc.Text = "";
            txtDesc.Enabled = true;

        }

      
        /// <summary>
        /// Re-enables the panel and leaves UI tracking off.
        /// </summary>
        private void _runController_RunStopped(object sender, EventArgs e)
        {

            this.panel1.Enabled = true;
            TrackingController.TrackUIUpdate = false;

        }

        /// <summary>
        /// Wired to CheckedChanged, so it also runs when the button is cleared because a data set
        /// choice in groupBox8 was selected.
        /// </summary>
        private void chkTimeIncrement_CheckStateChanged(object sender, EventArgs e)
        {
            SetUI();
        }

        #endregion
        #region ILRRUIContainer Members

        /// <summary>
        /// Container command with no effect in this dialog.
        /// </summary>
        public void Refresh()
        {
        }


        public void Save()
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


        public void Print()
        {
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

        /// <summary>
        /// Fixed capability answers: among these members, only export, save and page setup are
        /// reported as supported.
        /// </summary>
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
            return true;
        }

        public bool SupportsSave()
        {
            return true;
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
            return false;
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

        /// <summary>
        /// Tab control set by the host around this container.
        /// </summary>
        public TabControl ParentTabControl
        {
            get { return _parentTabControl; }
            set { _parentTabControl = value; }
        }

        public TabPage ParentTabPage
        {
            get { return _parentTabPage; }
            set { _parentTabPage = value; }

        }


        public void ClearSort()
        {
        }

        public bool SupportsClearSort()
        {
            return false;
        }

        /// <summary>
        /// Swallows typed characters, so the data source combo changes only through its list.
        /// </summary>
        private void cmbDataSourceType_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
        }

        private void cmbDataSourceType_KeyDown(object sender, KeyEventArgs e)
        {
            e.Handled = true;
        }

        private void cmbIncrementUnits_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
        }

        private void cmbIncrementUnits_KeyDown(object sender, KeyEventArgs e)
        {
            e.Handled = true;
        }

        private void cmbLagUnits_KeyDown(object sender, KeyEventArgs e)
        {
            e.Handled = true;
        }

        private void cmbLagUnits_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
        }

        private void cmbDataWindowUnits_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
        }

        private void cmbDataWindowUnits_KeyDown(object sender, KeyEventArgs e)
        {
            e.Handled = true;
        }

        public void CopyUOMTypes()
        {
        }

        public bool SupportsCopyUOMTypes()
        {
            return false;
        }


        public void PrintPreview()
        {
        }

        #endregion

        private void rbSequentialDataSets_CheckedChanged(object sender, System.EventArgs e)
        {

        }




        private void txtDataWindowSize_Validating(object sender, CancelEventArgs e)
        {
        }


        /// <summary>
        /// When the start picker loses focus with a size entered, the end is recomputed as start
        /// plus size and stored in the selected set; an unknown unit makes the two equal.
        /// </summary>
        private void dateTimeDataWindowStart_Validating(object sender, CancelEventArgs e)
        {
            if (this.txtDataWindowSize.Text != "")
            {

                int parsedSize;

                TimeSpan sp = new TimeSpan(0);

                if (this.cmbDataWindowUnits.Text == "Min")
                {
                    parsedSize = System.Int32.Parse(txtDataWindowSize.Text,SymConverter.Culture);
                    sp = new TimeSpan(0, parsedSize, 0);
                }
                if (this.cmbDataWindowUnits.Text == "Hr")
                {
                    parsedSize = System.Int32.Parse(txtDataWindowSize.Text, SymConverter.Culture);
                    sp = new TimeSpan(parsedSize, 0, 0);
                }
                if (this.cmbDataWindowUnits.Text == "Sec")
                {
                    parsedSize = System.Int32.Parse(txtDataWindowSize.Text, SymConverter.Culture);
                    sp = new TimeSpan(0, 0, parsedSize);
                }

                dateTimeDataWindowEnd.Value = this.dateTimeDataWindowStart.Value.Add(sp);

                RunControlSet r = _runOptionsObj.RunControlSetsObj[cmbRunControlSet.SelectedIndex];

                r.DataWindowObj.EndTime = this.dateTimeDataWindowEnd.Value;
            }
        }

        public void ShowPropertyList()
        {



        }

        public void ShowComponentList()
        {
        }
        public bool SupportsResultsFilter()
        {
            return false;
        }

        /// <summary>
        /// Turning record mode on enables the name and description inputs and refreshes the
        /// description from the typed name; turning it off disables them.
        /// </summary>
        private void chkRecordValues_CheckedChanged(object sender, EventArgs e)
        {
            if (chkRecordValues.Checked)
            {
                SetRecordRunActivityUI(true);
                SetRecordRunDesc();
            }
            else
                SetRecordRunActivityUI(false);
        }

        /// <summary>
        /// A chosen existing record shows its description read-only, while a null selection changes
        /// nothing.
        /// </summary>
        private void cmbRecordRun_SelectedIndexChanged(object sender, EventArgs e)
        {
            BELLATORRunRecord rr = cmbRecordRun.SelectedItem as BELLATORRunRecord;

            if (rr != null)
            {
                txtDesc.Text = rr.RunDescription;
                txtDesc.Enabled = false;
            }
        }

        /// <summary>
        /// Each edit of the name looks it up again, so typing a known name locks the description.
        /// </summary>
        private void cmbRecordRun_TextChanged(object sender, EventArgs e)
        {
            SetRecordRunDesc();
        }

        /// <summary>
        /// On each activation with run records present, the first entry of the record combo is
        /// selected.
        /// </summary>
        private void RunControlPanelDialog_Activated(object sender, EventArgs e)
        {
            if(_bellatorRunRecords.Count > 0)
            {
                cmbRecordRun.SelectedIndex = 0;
            }
        }

        public void LeftColMovement()
        {
        }

        public void RightColMovement()
        {
        }

        /// <summary>
        /// Warns when the text already has 255 or more characters at a key press. The key is still
        /// accepted, so the warning appears and the new character is added.
        /// </summary>
        private void txtDesc_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (this.txtDesc.Text.Length > 254)
            {
                BELLATORMessagBox.ShowMessage("SID_RUN_CHARAC", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                
            }
        }

       #region ILRRUIContainer Members

        /// <summary>
        /// Opens page setup on a new GridGroupingPrint object.
        /// </summary>
        public void PageSetup()
        {
            GridGroupingPrint p = new GridGroupingPrint();
            p.PageSetUp();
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

        private void chkAutoRun_CheckedChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Always asks the host to check for unsaved changes.
        /// </summary>
        public bool PerformDirtyChk
        {
            get { return true; }
        }

        /// <summary>
        /// Keeps the mode checks consistent: modes "2" and "3" depend on "1", and "3" also depends
        /// on "2". When the current mode is not among the checked records, its prerequisites are
        /// checked. When it is, and a mode depending on it is checked, the cell edit is deactivated
        /// with its change discarded. For example, with 1 and 3 checked, the current cell on mode 1
        /// is deactivated because 3 depends on it. The grid is redrawn at the end.
        /// </summary>
        private void gridModes_TableControlCurrentCellChanged(object sender, GridTableControlEventArgs e)
        {
          
            BELLATORMode mode = e.TableControl.Table.CurrentRecord.GetData() as BELLATORMode;
            bool isSelected = false;

            object[] selectedModes = _unBoundModes.GetSelectedRecords();
            ArrayList allSelectedModes = new ArrayList();

            for (int i = 0; i < selectedModes.GetLength(0); i++)
            {

                BELLATORMode m = selectedModes.GetValue(i) as BELLATORMode;
                if (m.ModeId == mode.ModeId) isSelected = true;
                allSelectedModes.Add(m.ModeId);

            }
            // Mode "1" has no prerequisites, so nothing is added for it.
            if (!isSelected)
            {

                if (mode.ModeId == "2")
                {
                    BELLATORMode pre = _bellatorModes.GetModeByID("1");
                    _unBoundModes.SetRecord(pre, true);
                }
                else if (mode.ModeId == "3")
                {

                    BELLATORMode pre = _bellatorModes.GetModeByID("1");
                    _unBoundModes.SetRecord(pre, true);

                    BELLATORMode pre2 = _bellatorModes.GetModeByID("2");
                    _unBoundModes.SetRecord(pre2, true);

                }
            }
            else
            {

                if (mode.ModeId == "2")
                {

                    if (allSelectedModes.Contains("3"))
                    {
                        e.TableControl.CurrentCell.Deactivate(true);

                    }
                }

                if (mode.ModeId == "1")
                {
                    if (allSelectedModes.Contains("2") || allSelectedModes.Contains("3"))
                    {
                        e.TableControl.CurrentCell.Deactivate(true);

                    }


                }


            }
            this.gridModes.Refresh();
        }

        /// <summary>
        /// Backfilling stays enabled while either save option is checked; clearing the last one
        /// disables and clears it.
        /// </summary>
        private void chkSaveDataSets_CheckedChanged(object sender, EventArgs e)
        {
            if (chkSaveDataSets.Checked)
            {
				chkEnableBackfilling.Enabled = true; 
            }
            else if(!chkSaveOfflinehistorian.Checked)
            {
                chkEnableBackfilling.Enabled = false;
                chkEnableBackfilling.Checked = false;
            }

               
        }

        /// <summary>
        /// Replaces the {0:S} placeholder in the two save checkboxes' texts with the active tuning
        /// and offline database names. It uses "???" when the options object, a connection list,
        /// the active database or its name is missing. The replacement removes the placeholder, so
        /// later calls leave the texts as they are.
        /// </summary>
        public void chkSaveDataSets_SetText()
        {
            //Setting Save DataSet UI
            String onlineDb = "???";
            String offlineDb = "???";
            if (_bellatorOptions != null)
            {

                BELLATORTuningConnections tuningDbs = _bellatorOptions.TuningConnectionObj;
                BELLATOROfflineConnections offlineDbs = _bellatorOptions.OfflineConnectionObj;

                if (tuningDbs != null)
                {
                    BELLATORTuningConnection activeTuningDb = tuningDbs.GetActiveTuningDB();

                    if (activeTuningDb != null)
                    {
                        if (activeTuningDb.DatabaseName != null && activeTuningDb.DatabaseName != "")
                            onlineDb = activeTuningDb.DatabaseName;

                    }
                }

                if (offlineDbs != null)
                {
                    BELLATOROfflineConnection activeOfflineDb = offlineDbs.GetActiveOfflineDB();
                    if (activeOfflineDb != null)
                    {
                        if (activeOfflineDb.DatabaseName != null && activeOfflineDb.DatabaseName != "")
                        {
                            offlineDb = activeOfflineDb.DatabaseName;

                        }
                    }
                }
            }

            chkSaveDataSets.Text = chkSaveDataSets.Text.Replace("{0:S}", onlineDb);
            chkSaveOfflinehistorian.Text = chkSaveOfflinehistorian.Text.Replace("{0:S}", offlineDb);
        }

        /// <summary>
        /// After two confirmations and the tuning settings dialog, it marks the active set for the
        /// tuning tool and opens the workbook named by the TuningToolWB model setting. It then
        /// starts a run and subscribes the completion and stop handlers that continue or end the
        /// tuning. In least-squares mode this happens only when NumberOfPasses is positive, and the
        /// pass counter starts at 1.
        /// </summary>
        private void btnInitializeModels_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_TUNING_TOOL_CHECK1"), HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_WARNING") + "!", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                TuningToolSettingsDialog tuningToolSettingsDlg = new TuningToolSettingsDialog();

                if (tuningToolSettingsDlg.ShowDialog() == DialogResult.OK)
                {
                    if (MessageBox.Show(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_TUNING_TOOL_CHECK2"), HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_WARNING") + "!", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                    {
                        if (_app.ActiveRunControlSet.LeastSqureMode)
                        {
                            if (_app.ActiveRunControlSet.NumberOfPasses > 0)
                            {
                                _app.ActiveRunControlSet.IfRunTuningTool = true;
                                string workbookName = LRREEModel.ModelConfigs.GetValueForParam("TuningToolWB");
                                _app.SymExcelWrapperObj.OpenWorkBook(workbookName);


                                _app.DoRun();

                                _numberOfPasses = 1;
                                try
                                {
                                    // Removing before adding leaves exactly one subscription each
                                    // after repeated clicks, since removing a handler that is not
                                    // subscribed is a no-op.
                                    _app.RunControllerObj.RunCompleted -= new EventHandler(RunControllerObj_RunCompleted);
                                    _app.RunControllerObj.RunStopped -= new EventHandler(RunControllerObj_RunStopped);
                                }
                                catch { }
                                _app.RunControllerObj.RunCompleted += new EventHandler(RunControllerObj_RunCompleted);
                                _app.RunControllerObj.RunStopped += new EventHandler(RunControllerObj_RunStopped);
                            }
                        }
                        else
                        {
                            _app.ActiveRunControlSet.IfRunTuningTool = true;
                            string workbookName = LRREEModel.ModelConfigs.GetValueForParam("TuningToolWB");
                            _app.SymExcelWrapperObj.OpenWorkBook(workbookName);
                            _app.DoRun();
                            try
                            {
                                _app.RunControllerObj.RunCompleted -= new EventHandler(RunControllerObj_RunCompleted);
                                _app.RunControllerObj.RunStopped -= new EventHandler(RunControllerObj_RunStopped);
                            }
                            catch { }
                            _app.RunControllerObj.RunCompleted += new EventHandler(RunControllerObj_RunCompleted);
                            _app.RunControllerObj.RunStopped += new EventHandler(RunControllerObj_RunStopped);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A stopped run ends the tuning: the completion handler is detached, the tuning flag is
        /// cleared, and the workbook is saved and closed.
        /// </summary>
        private void RunControllerObj_RunStopped(object sender, EventArgs e)
        {
            try { _app.RunControllerObj.RunCompleted -= new EventHandler(RunControllerObj_RunCompleted); }
            catch { }
            _app.ActiveRunControlSet.IfRunTuningTool = false;
            string workbookName = LRREEModel.ModelConfigs.GetValueForParam("TuningToolWB");
            _app.SymExcelWrapperObj.SaveAndCloseWorkBook(workbookName);
        }

        /// <summary>
        /// In least-squares mode, each completion counts a pass and starts another run until the
        /// counter exceeds NumberOfPasses. Without that mode, one completion ends the tuning and
        /// saves and closes the workbook.
        /// </summary>
        private void RunControllerObj_RunCompleted(object sender, EventArgs e)
        {
            if (_app.ActiveRunControlSet.LeastSqureMode)
            {
                _numberOfPasses += 1;
                if (_numberOfPasses <= _app.ActiveRunControlSet.NumberOfPasses)
                {
                    _app.DoRun();
                }
                else
                {
                    _app.ActiveRunControlSet.IfRunTuningTool = false;
                    string workbookName = LRREEModel.ModelConfigs.GetValueForParam("TuningToolWB");
                    _app.SymExcelWrapperObj.SaveAndCloseWorkBook(workbookName);
                }
            }
            else
            {
                _app.ActiveRunControlSet.IfRunTuningTool = false;
                string workbookName = LRREEModel.ModelConfigs.GetValueForParam("TuningToolWB");
                _app.SymExcelWrapperObj.SaveAndCloseWorkBook(workbookName);
            }
        }

        /// <summary>
        /// Mirror of the data set save handler, for the offline historian option.
        /// </summary>
        private void chkSaveOfflinehistorian_CheckedChanged(object sender, EventArgs e)
        {
            if (chkSaveOfflinehistorian.Checked)
            {
				chkEnableBackfilling.Enabled = true; 
            }
            else if (!chkSaveDataSets.Checked)
            {
                chkEnableBackfilling.Enabled = false;
                chkEnableBackfilling.Checked = false;
            }
        }
    }

}
