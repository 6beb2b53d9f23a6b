using System.Windows.Forms;
using Syncfusion.Windows.Forms.Grid.Grouping;

namespace Valnoria.LightRidge.PEAdvisor.IOScreen
{
    public partial class InputOutputViews
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.dockingManager1 = new Syncfusion.Windows.Forms.Tools.DockingManager(this.components);
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.imageList2 = new System.Windows.Forms.ImageList(this.components);
            this.imageList3 = new System.Windows.Forms.ImageList(this.components);
            this.imageList4 = new System.Windows.Forms.ImageList(this.components);
            this.xpToolBar1 = new Syncfusion.Windows.Forms.Tools.XPMenus.XPToolBar();
            this.barItemSave = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barItemCopy = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barItemPaste = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barItemClear = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barItemDelete = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barItemArrangeCols = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barItemPrint = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barItemExport = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.btnExecute = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barItem1 = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.gpVPlantItems = new Syncfusion.Windows.Forms.Tools.GroupView();
            this.gpVTemplates = new Syncfusion.Windows.Forms.Tools.GroupView();
            this.gpvScenarios = new Syncfusion.Windows.Forms.Tools.GroupView();
            this.gpVModes = new Syncfusion.Windows.Forms.Tools.GroupView();
            this.pnlFull = new System.Windows.Forms.Panel();
            this.pnlLeft = new System.Windows.Forms.Panel();
            this.pnlCombo = new System.Windows.Forms.Panel();
            this.label7 = new System.Windows.Forms.Label();
            this.cmbOpen = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.cmbMasterPlantItem = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.lblUser = new System.Windows.Forms.Label();
            this.cmbUsers = new System.Windows.Forms.ComboBox();
            this.pnlScenarios = new System.Windows.Forms.Panel();
            this.rdBtnSavedViews = new System.Windows.Forms.RadioButton();
            this.rdBtDynamicCase = new System.Windows.Forms.RadioButton();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.chkAutomatic = new System.Windows.Forms.CheckBox();
            this.btnSelectAll = new System.Windows.Forms.Button();
            this.trvLevels = new System.Windows.Forms.TreeView();
            this.panel5 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.comboBoxBase1 = new Syncfusion.Windows.Forms.Tools.ComboBoxBase();
            this.checkedListBox1 = new System.Windows.Forms.CheckedListBox();
            this.pnlFilterSection = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.dtPickerStart = new System.Windows.Forms.DateTimePicker();
            this.label4 = new System.Windows.Forms.Label();
            this.dtPickerEnd = new System.Windows.Forms.DateTimePicker();
            this.chkTimeSeriesData = new System.Windows.Forms.CheckBox();
            this.pnlTemplates = new System.Windows.Forms.Panel();
            this.chkLstTemplates = new System.Windows.Forms.CheckedListBox();
            this.pnlModes = new System.Windows.Forms.Panel();
            this.chkLstModes = new System.Windows.Forms.CheckedListBox();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.panel2 = new System.Windows.Forms.Panel();
            this.pnlUp = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.gridPlantItems = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
            this.splitter2 = new System.Windows.Forms.Splitter();
            this.panel8 = new System.Windows.Forms.Panel();
            this.gridProperties2 = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
            this.splitter3 = new System.Windows.Forms.Splitter();
            this.panel4 = new System.Windows.Forms.Panel();
            this.pnlGridMasterPlantItems = new System.Windows.Forms.Panel();
            this.gridMasterPlantItems = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
            this.splitter5 = new System.Windows.Forms.Splitter();
            this.pnlSiteComps = new System.Windows.Forms.Panel();
            this.gridSiteSpecificProperties = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
            this.splitter6 = new System.Windows.Forms.Splitter();
            this.pnlAggregates = new System.Windows.Forms.Panel();
            this.gridAggregates = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
            this.gridPlantItems2 = new Syncfusion.Windows.Forms.Grid.GridDataBoundGrid();
            this.gridDropDownProperties = new Syncfusion.Windows.Forms.Grid.GridDataBoundGrid();
            this.splitter4 = new System.Windows.Forms.Splitter();
            this.panel6 = new System.Windows.Forms.Panel();
            this.panel7 = new System.Windows.Forms.Panel();
            this.label9 = new System.Windows.Forms.Label();
            this.dateTimePicker2 = new System.Windows.Forms.DateTimePicker();
            this.label8 = new System.Windows.Forms.Label();
            this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
            this.lblRunStartTime = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.chkGroupMode = new System.Windows.Forms.CheckBox();
            this.chkRecTrendingFlag = new System.Windows.Forms.CheckBox();
            this.btnExec = new System.Windows.Forms.Button();
            this.btnTranspose = new System.Windows.Forms.Button();
            this.btnSaveView = new System.Windows.Forms.Button();
            this.pnlRun = new System.Windows.Forms.Panel();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.lblRunStart = new System.Windows.Forms.Label();
            this.txtRunStartTime = new System.Windows.Forms.TextBox();
            this.lblEndRun = new System.Windows.Forms.Label();
            this.txtRunEndTime = new System.Windows.Forms.TextBox();
            this.splitter8 = new System.Windows.Forms.Splitter();
            this.panel9 = new System.Windows.Forms.Panel();
            this.panel10 = new System.Windows.Forms.Panel();
            this.pnlGridContainer = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.gridPlantItems)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridProperties2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridMasterPlantItems)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridSiteSpecificProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridAggregates)).BeginInit();
            this.pnlFull.SuspendLayout();
            this.pnlLeft.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            //
            // dockingManager1
            //
            this.dockingManager1.AutoHideAnimationStart += new Syncfusion.Windows.Forms.Tools.AutoHideAnimationEventHandler(this.dockingManager1_AutoHideAnimationStart);
            //
            // xpToolBar1
            //
            this.barItemSave.Text = "Save";
            this.barItemCopy.Text = "Copy";
            this.barItemPaste.Text = "Paste";
            this.barItemClear.Text = "Clear";
            this.barItemDelete.Text = "Delete";
            this.barItemArrangeCols.Text = "Arrange Columns";
            this.barItemPrint.Text = "Print";
            this.barItemPrint.Click += new System.EventHandler(this.btnPrint_Click);
            this.barItemExport.Text = "Export";
            this.btnExecute.Text = "Execute";
            this.barItem1.Text = "";
            this.xpToolBar1.Name = "xpToolBar1";
            this.xpToolBar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.xpToolBar1.Items.Add(this.barItemSave);
            this.xpToolBar1.Items.Add(this.barItemCopy);
            this.xpToolBar1.Items.Add(this.barItemPaste);
            this.xpToolBar1.Items.Add(this.barItemClear);
            this.xpToolBar1.Items.Add(this.barItemDelete);
            this.xpToolBar1.Items.Add(this.barItemArrangeCols);
            this.xpToolBar1.Items.Add(this.barItemPrint);
            this.xpToolBar1.Items.Add(this.barItemExport);
            this.xpToolBar1.Items.Add(this.btnExecute);
            this.xpToolBar1.Visible = false;
            //
            // group views (not shown; kept for the filters they stand for)
            //
            this.gpVPlantItems.Name = "gpVPlantItems";
            this.gpVPlantItems.Visible = false;
            this.gpVTemplates.Name = "gpVTemplates";
            this.gpVTemplates.Visible = false;
            this.gpvScenarios.Name = "gpvScenarios";
            this.gpvScenarios.Visible = false;
            this.gpVModes.Name = "gpVModes";
            this.gpVModes.Visible = false;
            //
            // pnlCombo: saved views and master plant item
            //
            this.label7.Name = "label7";
            this.label7.Text = "Open View";
            this.label7.Location = new System.Drawing.Point(4, 6);
            this.label7.Size = new System.Drawing.Size(80, 20);
            this.cmbOpen.Name = "cmbOpen";
            this.cmbOpen.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbOpen.Location = new System.Drawing.Point(88, 4);
            this.cmbOpen.Size = new System.Drawing.Size(160, 21);
            this.cmbOpen.DataSourceChanged += new System.EventHandler(this.cmbOpen_DataSourceChanged);
            this.cmbOpen.DropDown += new System.EventHandler(this.cmbOpen_DropDown);
            this.cmbOpen.SelectedIndexChanged += new System.EventHandler(this.cmbOpen_SelectedIndexChanged);
            this.label6.Name = "label6";
            this.label6.Text = "Master Item";
            this.label6.Location = new System.Drawing.Point(4, 32);
            this.label6.Size = new System.Drawing.Size(80, 20);
            this.cmbMasterPlantItem.Name = "cmbMasterPlantItem";
            this.cmbMasterPlantItem.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbMasterPlantItem.Location = new System.Drawing.Point(88, 30);
            this.cmbMasterPlantItem.Size = new System.Drawing.Size(160, 21);
            this.cmbMasterPlantItem.SelectedIndexChanged += new System.EventHandler(this.cmbMasterPlantItem_SelectedIndexChanged);
            this.lblUser.Name = "lblUser";
            this.lblUser.Text = "User";
            this.lblUser.Location = new System.Drawing.Point(4, 58);
            this.lblUser.Size = new System.Drawing.Size(80, 20);
            this.cmbUsers.Name = "cmbUsers";
            this.cmbUsers.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbUsers.Location = new System.Drawing.Point(88, 56);
            this.cmbUsers.Size = new System.Drawing.Size(160, 21);
            this.label2.Name = "label2";
            this.label2.Location = new System.Drawing.Point(4, 82);
            this.label2.Size = new System.Drawing.Size(244, 2);
            this.label2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.rdBtnSavedViews.Name = "rdBtnSavedViews";
            this.rdBtnSavedViews.Text = "Saved Views";
            this.rdBtnSavedViews.Checked = true;
            this.rdBtnSavedViews.Location = new System.Drawing.Point(4, 2);
            this.rdBtnSavedViews.Size = new System.Drawing.Size(110, 20);
            this.rdBtDynamicCase.Name = "rdBtDynamicCase";
            this.rdBtDynamicCase.Text = "Dynamic Case";
            this.rdBtDynamicCase.Location = new System.Drawing.Point(120, 2);
            this.rdBtDynamicCase.Size = new System.Drawing.Size(120, 20);
            this.pnlScenarios.Name = "pnlScenarios";
            this.pnlScenarios.Location = new System.Drawing.Point(0, 86);
            this.pnlScenarios.Size = new System.Drawing.Size(252, 24);
            this.pnlScenarios.Controls.Add(this.rdBtnSavedViews);
            this.pnlScenarios.Controls.Add(this.rdBtDynamicCase);
            this.pnlCombo.Name = "pnlCombo";
            this.pnlCombo.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlCombo.Height = 112;
            this.pnlCombo.Controls.Add(this.label7);
            this.pnlCombo.Controls.Add(this.cmbOpen);
            this.pnlCombo.Controls.Add(this.label6);
            this.pnlCombo.Controls.Add(this.cmbMasterPlantItem);
            this.pnlCombo.Controls.Add(this.lblUser);
            this.pnlCombo.Controls.Add(this.cmbUsers);
            this.pnlCombo.Controls.Add(this.label2);
            this.pnlCombo.Controls.Add(this.pnlScenarios);
            //
            // groupBox4: level selection
            //
            this.chkAutomatic.Name = "chkAutomatic";
            this.chkAutomatic.Text = "Automatic child selection";
            this.chkAutomatic.Checked = true;
            this.chkAutomatic.Location = new System.Drawing.Point(6, 16);
            this.chkAutomatic.Size = new System.Drawing.Size(160, 20);
            this.btnSelectAll.Name = "btnSelectAll";
            this.btnSelectAll.Text = "Select All";
            this.btnSelectAll.Location = new System.Drawing.Point(170, 14);
            this.btnSelectAll.Size = new System.Drawing.Size(76, 23);
            this.btnSelectAll.Click += new System.EventHandler(this.btnSelectAll_Click);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Text = "Levels";
            this.groupBox4.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox4.Height = 42;
            this.groupBox4.Controls.Add(this.chkAutomatic);
            this.groupBox4.Controls.Add(this.btnSelectAll);
            //
            // trvLevels
            //
            this.trvLevels.Name = "trvLevels";
            this.trvLevels.CheckBoxes = true;
            this.trvLevels.HideSelection = false;
            this.trvLevels.Dock = System.Windows.Forms.DockStyle.Fill;
            //
            // panel5: master component types
            //
            this.label1.Name = "label1";
            this.label1.Text = "Component Types";
            this.label1.Dock = System.Windows.Forms.DockStyle.Top;
            this.label1.Height = 18;
            this.comboBoxBase1.Name = "comboBoxBase1";
            this.comboBoxBase1.Dock = System.Windows.Forms.DockStyle.Top;
            this.comboBoxBase1.Height = 21;
            this.checkedListBox1.Name = "checkedListBox1";
            this.checkedListBox1.CheckOnClick = true;
            this.checkedListBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel5.Name = "panel5";
            this.panel5.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel5.Height = 120;
            this.panel5.Controls.Add(this.checkedListBox1);
            this.panel5.Controls.Add(this.comboBoxBase1);
            this.panel5.Controls.Add(this.label1);
            //
            // pnlFilterSection: time window, templates and modes
            //
            this.label3.Name = "label3";
            this.label3.Text = "Start";
            this.label3.Location = new System.Drawing.Point(6, 18);
            this.label3.Size = new System.Drawing.Size(40, 20);
            this.dtPickerStart.Name = "dtPickerStart";
            this.dtPickerStart.Location = new System.Drawing.Point(50, 16);
            this.dtPickerStart.Size = new System.Drawing.Size(190, 20);
            this.label4.Name = "label4";
            this.label4.Text = "End";
            this.label4.Location = new System.Drawing.Point(6, 42);
            this.label4.Size = new System.Drawing.Size(40, 20);
            this.dtPickerEnd.Name = "dtPickerEnd";
            this.dtPickerEnd.Location = new System.Drawing.Point(50, 40);
            this.dtPickerEnd.Size = new System.Drawing.Size(190, 20);
            this.dtPickerEnd.Validated += new System.EventHandler(this.dtPickerEnd_Validated);
            this.chkTimeSeriesData.Name = "chkTimeSeriesData";
            this.chkTimeSeriesData.Text = "Time series data";
            this.chkTimeSeriesData.Location = new System.Drawing.Point(6, 64);
            this.chkTimeSeriesData.Size = new System.Drawing.Size(160, 20);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Text = "Time Window";
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Height = 90;
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.dtPickerStart);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.dtPickerEnd);
            this.groupBox1.Controls.Add(this.chkTimeSeriesData);
            this.chkLstTemplates.Name = "chkLstTemplates";
            this.chkLstTemplates.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlTemplates.Name = "pnlTemplates";
            this.pnlTemplates.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTemplates.Height = 60;
            this.pnlTemplates.Controls.Add(this.chkLstTemplates);
            this.chkLstModes.Name = "chkLstModes";
            this.chkLstModes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlModes.Name = "pnlModes";
            this.pnlModes.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlModes.Height = 60;
            this.pnlModes.Controls.Add(this.chkLstModes);
            this.pnlFilterSection.Name = "pnlFilterSection";
            this.pnlFilterSection.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlFilterSection.Height = 90;
            this.pnlFilterSection.Visible = false;
            this.pnlFilterSection.Controls.Add(this.pnlModes);
            this.pnlFilterSection.Controls.Add(this.pnlTemplates);
            this.pnlFilterSection.Controls.Add(this.groupBox1);
            //
            // pnlLeft
            //
            this.pnlLeft.Name = "pnlLeft";
            this.pnlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlLeft.Width = 256;
            this.pnlLeft.Controls.Add(this.trvLevels);
            this.pnlLeft.Controls.Add(this.panel5);
            this.pnlLeft.Controls.Add(this.pnlFilterSection);
            this.pnlLeft.Controls.Add(this.groupBox4);
            this.pnlLeft.Controls.Add(this.pnlCombo);
            this.pnlLeft.Controls.Add(this.gpVPlantItems);
            this.pnlLeft.Controls.Add(this.gpVTemplates);
            this.pnlLeft.Controls.Add(this.gpvScenarios);
            this.pnlLeft.Controls.Add(this.gpVModes);
            //
            // splitter1
            //
            this.splitter1.Name = "splitter1";
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Left;
            //
            // the selection grids
            //
            this.gridPlantItems.Name = "gridPlantItems";
            this.gridPlantItems.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridPlantItems.RecordValueChanged += new Syncfusion.Grouping.RecordValueChangedEventHandler(this.gridPlantItems_RecordValueChanged);
            this.panel3.Name = "panel3";
            this.panel3.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel3.Width = 300;
            this.panel3.Controls.Add(this.gridPlantItems);
            this.splitter2.Name = "splitter2";
            this.splitter2.Dock = System.Windows.Forms.DockStyle.Left;
            this.gridProperties2.Name = "gridProperties2";
            this.gridProperties2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel8.Name = "panel8";
            this.panel8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel8.Controls.Add(this.gridProperties2);
            this.panel1.Name = "panel1";
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
            this.panel1.Controls.Add(this.panel8);
            this.panel1.Controls.Add(this.splitter2);
            this.panel1.Controls.Add(this.panel3);
            this.splitter3.Name = "splitter3";
            this.splitter3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.gridMasterPlantItems.Name = "gridMasterPlantItems";
            this.gridMasterPlantItems.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridMasterPlantItems.RecordValueChanged += new Syncfusion.Grouping.RecordValueChangedEventHandler(this.gridMasterPlantItems_RecordValueChanged);
            this.pnlGridMasterPlantItems.Name = "pnlGridMasterPlantItems";
            this.pnlGridMasterPlantItems.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlGridMasterPlantItems.Width = 300;
            this.pnlGridMasterPlantItems.Controls.Add(this.gridMasterPlantItems);
            this.splitter5.Name = "splitter5";
            this.splitter5.Dock = System.Windows.Forms.DockStyle.Left;
            this.gridSiteSpecificProperties.Name = "gridSiteSpecificProperties";
            this.gridSiteSpecificProperties.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlSiteComps.Name = "pnlSiteComps";
            this.pnlSiteComps.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlSiteComps.Controls.Add(this.gridSiteSpecificProperties);
            this.splitter6.Name = "splitter6";
            this.splitter6.Dock = System.Windows.Forms.DockStyle.Right;
            this.gridAggregates.Name = "gridAggregates";
            this.gridAggregates.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridAggregates.RecordValueChanged += new Syncfusion.Grouping.RecordValueChangedEventHandler(this.gridAggregates_RecordValueChanged);
            this.pnlAggregates.Name = "pnlAggregates";
            this.pnlAggregates.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnlAggregates.Width = 250;
            this.pnlAggregates.Controls.Add(this.gridAggregates);
            this.gridPlantItems2.Name = "gridPlantItems2";
            this.gridPlantItems2.Visible = false;
            this.gridDropDownProperties.Name = "gridDropDownProperties";
            this.gridDropDownProperties.Visible = false;
            this.panel4.Name = "panel4";
            this.panel4.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel4.Height = 180;
            this.panel4.Controls.Add(this.pnlSiteComps);
            this.panel4.Controls.Add(this.splitter5);
            this.panel4.Controls.Add(this.pnlGridMasterPlantItems);
            this.panel4.Controls.Add(this.splitter6);
            this.panel4.Controls.Add(this.pnlAggregates);
            this.panel4.Controls.Add(this.gridPlantItems2);
            this.panel4.Controls.Add(this.gridDropDownProperties);
            this.pnlUp.Name = "pnlUp";
            this.pnlUp.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlUp.Height = 380;
            this.pnlUp.Controls.Add(this.panel1);
            this.pnlUp.Controls.Add(this.splitter3);
            this.pnlUp.Controls.Add(this.panel4);
            this.splitter4.Name = "splitter4";
            this.splitter4.Dock = System.Windows.Forms.DockStyle.Top;
            //
            // panel7: run window and commands
            //
            this.label9.Name = "label9";
            this.label9.Text = "Start";
            this.label9.Location = new System.Drawing.Point(4, 8);
            this.label9.Size = new System.Drawing.Size(40, 20);
            this.dateTimePicker2.Name = "dateTimePicker2";
            this.dateTimePicker2.Location = new System.Drawing.Point(46, 6);
            this.dateTimePicker2.Size = new System.Drawing.Size(180, 20);
            this.dateTimePicker2.ValueChanged += new System.EventHandler(this.dateTimePicker2_ValueChanged);
            this.label8.Name = "label8";
            this.label8.Text = "End";
            this.label8.Location = new System.Drawing.Point(232, 8);
            this.label8.Size = new System.Drawing.Size(34, 20);
            this.dateTimePicker1.Name = "dateTimePicker1";
            this.dateTimePicker1.Location = new System.Drawing.Point(268, 6);
            this.dateTimePicker1.Size = new System.Drawing.Size(180, 20);
            this.dateTimePicker1.ValueChanged += new System.EventHandler(this.dateTimePicker1_ValueChanged);
            this.chkGroupMode.Name = "chkGroupMode";
            this.chkGroupMode.Text = "Group by mode";
            this.chkGroupMode.Location = new System.Drawing.Point(456, 6);
            this.chkGroupMode.Size = new System.Drawing.Size(110, 20);
            this.chkRecTrendingFlag.Name = "chkRecTrendingFlag";
            this.chkRecTrendingFlag.Text = "Recorded/Trended";
            this.chkRecTrendingFlag.Location = new System.Drawing.Point(568, 6);
            this.chkRecTrendingFlag.Size = new System.Drawing.Size(130, 20);
            this.chkRecTrendingFlag.CheckedChanged += new System.EventHandler(this.chkRecTrendingFlag_CheckedChanged);
            this.btnExec.Name = "btnExec";
            this.btnExec.Text = "Execute";
            this.btnExec.Location = new System.Drawing.Point(700, 4);
            this.btnExec.Size = new System.Drawing.Size(75, 23);
            this.btnExec.Click += new System.EventHandler(this.btnExec_Click);
            this.btnTranspose.Name = "btnTranspose";
            this.btnTranspose.Text = "Transpose";
            this.btnTranspose.Location = new System.Drawing.Point(778, 4);
            this.btnTranspose.Size = new System.Drawing.Size(75, 23);
            this.btnTranspose.Click += new System.EventHandler(this.btnTranspose_Click);
            this.btnSaveView.Name = "btnSaveView";
            this.btnSaveView.Text = "Save View";
            this.btnSaveView.Location = new System.Drawing.Point(856, 4);
            this.btnSaveView.Size = new System.Drawing.Size(75, 23);
            this.btnSaveView.Click += new System.EventHandler(this.btnSaveView_Click);
            this.lblRunStartTime.Name = "lblRunStartTime";
            this.lblRunStartTime.Visible = false;
            this.textBox1.Name = "textBox1";
            this.textBox1.Visible = false;
            this.textBox2.Name = "textBox2";
            this.textBox2.Visible = false;
            this.panel7.Name = "panel7";
            this.panel7.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel7.Height = 32;
            this.panel7.Controls.Add(this.label9);
            this.panel7.Controls.Add(this.dateTimePicker2);
            this.panel7.Controls.Add(this.label8);
            this.panel7.Controls.Add(this.dateTimePicker1);
            this.panel7.Controls.Add(this.chkGroupMode);
            this.panel7.Controls.Add(this.chkRecTrendingFlag);
            this.panel7.Controls.Add(this.btnExec);
            this.panel7.Controls.Add(this.btnTranspose);
            this.panel7.Controls.Add(this.btnSaveView);
            this.panel7.Controls.Add(this.lblRunStartTime);
            this.panel7.Controls.Add(this.textBox1);
            this.panel7.Controls.Add(this.textBox2);
            //
            // pnlRun: the run that the results come from (shown after execution)
            //
            this.lblRunStart.Name = "lblRunStart";
            this.lblRunStart.Text = "Run Start";
            this.lblRunStart.Location = new System.Drawing.Point(6, 16);
            this.lblRunStart.Size = new System.Drawing.Size(60, 20);
            this.txtRunStartTime.Name = "txtRunStartTime";
            this.txtRunStartTime.ReadOnly = true;
            this.txtRunStartTime.Location = new System.Drawing.Point(68, 14);
            this.txtRunStartTime.Size = new System.Drawing.Size(160, 20);
            this.lblEndRun.Name = "lblEndRun";
            this.lblEndRun.Text = "Run End";
            this.lblEndRun.Location = new System.Drawing.Point(236, 16);
            this.lblEndRun.Size = new System.Drawing.Size(60, 20);
            this.txtRunEndTime.Name = "txtRunEndTime";
            this.txtRunEndTime.ReadOnly = true;
            this.txtRunEndTime.Location = new System.Drawing.Point(298, 14);
            this.txtRunEndTime.Size = new System.Drawing.Size(160, 20);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox2.Controls.Add(this.lblRunStart);
            this.groupBox2.Controls.Add(this.txtRunStartTime);
            this.groupBox2.Controls.Add(this.lblEndRun);
            this.groupBox2.Controls.Add(this.txtRunEndTime);
            this.pnlRun.Name = "pnlRun";
            this.pnlRun.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlRun.Height = 42;
            this.pnlRun.Visible = false;
            this.pnlRun.Controls.Add(this.groupBox2);
            this.splitter8.Name = "splitter8";
            this.splitter8.Dock = System.Windows.Forms.DockStyle.Top;
            //
            // pnlGridContainer: the result grids are added here
            //
            this.pnlGridContainer.Name = "pnlGridContainer";
            this.pnlGridContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlGridContainer.AutoScroll = true;
            this.pnlGridContainer.Click += new System.EventHandler(this.pnlGridContainer_Click);
            this.panel10.Name = "panel10";
            this.panel10.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel10.Controls.Add(this.pnlGridContainer);
            this.panel10.Controls.Add(this.splitter8);
            this.panel10.Controls.Add(this.pnlRun);
            this.panel9.Name = "panel9";
            this.panel9.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel9.Controls.Add(this.panel10);
            this.panel6.Name = "panel6";
            this.panel6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel6.Controls.Add(this.panel9);
            this.panel6.Controls.Add(this.panel7);
            this.panel2.Name = "panel2";
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Controls.Add(this.panel6);
            this.panel2.Controls.Add(this.splitter4);
            this.panel2.Controls.Add(this.pnlUp);
            //
            // pnlFull
            //
            this.pnlFull.Name = "pnlFull";
            this.pnlFull.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlFull.Controls.Add(this.panel2);
            this.pnlFull.Controls.Add(this.splitter1);
            this.pnlFull.Controls.Add(this.pnlLeft);
            //
            // InputOutputViews
            //
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1000, 720);
            this.Controls.Add(this.pnlFull);
            this.Controls.Add(this.xpToolBar1);
            this.Name = "InputOutputViews";
            this.Text = "Input Output Views";
            this.Load += new System.EventHandler(this.InputOutputViews_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.InputOutputViews_Closing);
            this.Closed += new System.EventHandler(this.InputOutputViews_Closed);
            ((System.ComponentModel.ISupportInitialize)(this.gridPlantItems)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridProperties2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridMasterPlantItems)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridSiteSpecificProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridAggregates)).EndInit();
            this.panel2.ResumeLayout(false);
            this.pnlLeft.ResumeLayout(false);
            this.pnlFull.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
