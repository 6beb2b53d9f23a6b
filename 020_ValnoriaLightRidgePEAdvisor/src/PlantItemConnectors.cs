/*
 * Provides a maximized form where the user links plant items to systems by creating connector
 * group items, reviews them in the bottom grid and saves them to the database. The constructor
 * loads the collections through the application's DB manager (InitDataSource) and binds each one
 * to a Syncfusion grouping grid (bindGrids); Refresh and Undo repeat that pair. The two connect
 * buttons read the row selections in the plant item and systems grids and take the checked mode
 * and the effective-time picker value. They add new connector items unless a matching source and
 * destination pair is already in the collection. Save commits only the changed items, and the
 * closing handler offers to save pending changes. The remaining public members answer the
 * ILRRUIContainer commands, and the Supports methods return a fixed value for each command.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

using Syncfusion.Drawing;
using Syncfusion.Grouping;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Syncfusion.Windows.Forms.Tools;
using Syncfusion.Windows.Forms.Grid;

using Valnoria.Utils.HeaderDispatcher;
using Valnoria.Utils.MessageDispatcher;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects.Utilities;
using Valnoria.AccessControl;
using Valnoria.LightRidge.PEAdvisor.GridUtilities;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.PEAdvisor.UserControls;

namespace Valnoria.LightRidge.PEAdvisor
{
	/// <summary>
	/// Form for connecting plant items to systems.
	/// </summary>
	public class PlantItemConnectors : System.Windows.Forms.Form,ILRRUIContainer
	{
        #region Private Member variables
        /// <summary>
        /// Set true once Save has committed any changes and never cleared afterwards; Save reads it
        /// to decide whether to show the no-data message.
        /// </summary>
        private bool isSaved=false;
		private System.ComponentModel.IContainer components;
        /// <summary>
        /// Wired to the connectors grid in the constructor and unwired in the Closed handler.
        /// </summary>
        private GridExcelFormatter _gridExcelFormatter = new GridExcelFormatter();
		/// <summary>
		/// Every database load and commit in this form goes through its DBManagerObj, so it has to
		/// be set before InitDataSource runs.
		/// </summary>
		private BELLATORApp _app;
		private BELLATORConnectors _bellatorConnectors = null;
        /// <summary>
        /// Connector items shown in the bottom grid; the connect buttons add to it,
        /// chkIfConnectorsExists searches a clone of it, and Save commits its changes.
        /// </summary>
        private BELLATORConnectorGroupItems _bellatorConnectorGroupItems = null;
        /// <summary>
        /// Filled from the project's modes; the modes grid edits IsSelected on these objects, and
        /// the connect buttons filter them to find the checked one.
        /// </summary>
        private BELLATORModes _bellatorModes = null;
        /// <summary>
        /// Both site component collections hold the same item type and differ only in the SQL
        /// filter InitDataSource loads them with: 'System' for this one and 'Equipment' for the
        /// next.
        /// </summary>
        private BELLATORSiteComponents _bellatorSystems=null;
        private BELLATORSiteComponents _bellatorEquipment=null;
        /// <summary>
        /// Set by ProcessCmdKey when Delete is pressed, and cleared by the RecordDeleting handler
        /// once it has asked the user.
        /// </summary>
        private bool _isDeletePress = false;
        /// <summary>
        /// Holds the user's last answer to the delete prompt; RecordDeleting cancels every deletion
        /// while it is false.
        /// </summary>
        private bool _isRecordeDel = false;
        #endregion

        #region Private Controls

        private System.Windows.Forms.Panel pnlMain;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.Splitter splitter2;
		private System.Windows.Forms.Panel panel4;
		private System.Windows.Forms.Splitter splitter3;
		private System.Windows.Forms.Panel panel5;
		private System.Windows.Forms.Splitter splitter4;
		private System.Windows.Forms.Panel panel6;
		private System.Windows.Forms.Panel panel7;
		private System.Windows.Forms.Splitter splitter5;
		private System.Windows.Forms.Panel panel8;
		private System.Windows.Forms.Label lblPlantEffectiveDateTime;
        private GridGroupingControl gridPlantItemConnectors;
        private GridGroupingControl gridConnectorEquipments;
        private GridGroupingControl gridModesForConnectors;
        private GridGroupingControl gridSystems;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.Button btnUndoConnect;
        private System.Windows.Forms.Button btnConnectToSystem;
        private System.Windows.Forms.Button btnConnectToEquipment;
		private System.Windows.Forms.TabControl _parentTabControl;
		private System.Windows.Forms.DateTimePicker dtPlantEffectiveTime;
		private System.Windows.Forms.TabPage _parentTabPage;

        #endregion
        #region constructor and Destructor

		/// <summary>
		/// The order matters: the controls must exist before the grid formatter is wired, _app must
		/// be read before InitDataSource uses its DBManagerObj, and the collections must be loaded
		/// before bindGrids reads their item types. The AppDomain slot "AppObject" is cast with as,
		/// so a missing or different object leaves _app null.
		/// </summary>
		public PlantItemConnectors()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			_app = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
            _gridExcelFormatter.WireGrid(gridPlantItemConnectors);
            InitDataSource();
			bindGrids();
			this.FormClosing+=new FormClosingEventHandler(PlantItemConnectors_FormClosing);
		}

        #endregion

        #region public properties

		/// <summary>
		/// Always true, so a dirty check is requested for this form regardless of its state.
		/// </summary>
		public bool PerformDirtyChk
		{
			get{return true;}
		}
		#endregion


        protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Builds the layout: a top panel holds, from left to right, the plant item grid, the three
		/// action buttons, the systems grid, and a column with the modes grid above the
		/// effective-time picker; the connectors grid fills the area below a horizontal splitter.
		/// It also wires the record-deleting, cell-click, value-changed, load and closed handlers
		/// used further down.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PlantItemConnectors));
			this.pnlMain = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.gridPlantItemConnectors = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel6 = new System.Windows.Forms.Panel();
			this.panel8 = new System.Windows.Forms.Panel();
			this.dtPlantEffectiveTime = new System.Windows.Forms.DateTimePicker();
			this.lblPlantEffectiveDateTime = new System.Windows.Forms.Label();
			this.splitter5 = new System.Windows.Forms.Splitter();
			this.panel7 = new System.Windows.Forms.Panel();
			this.gridModesForConnectors = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
			this.splitter4 = new System.Windows.Forms.Splitter();
			this.panel5 = new System.Windows.Forms.Panel();
			this.gridSystems = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
			this.splitter3 = new System.Windows.Forms.Splitter();
			this.panel4 = new System.Windows.Forms.Panel();
			this.btnUndoConnect = new System.Windows.Forms.Button();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.btnConnectToSystem = new System.Windows.Forms.Button();
			this.btnConnectToEquipment = new System.Windows.Forms.Button();
			this.splitter2 = new System.Windows.Forms.Splitter();
			this.panel3 = new System.Windows.Forms.Panel();
			this.gridConnectorEquipments = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
			this.pnlMain.SuspendLayout();
			this.panel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridPlantItemConnectors)).BeginInit();
			this.panel1.SuspendLayout();
			this.panel6.SuspendLayout();
			this.panel8.SuspendLayout();
			this.panel7.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridModesForConnectors)).BeginInit();
			this.panel5.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridSystems)).BeginInit();
			this.panel4.SuspendLayout();
			this.panel3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridConnectorEquipments)).BeginInit();
			this.SuspendLayout();
			// 
			// pnlMain
			// 
			this.pnlMain.AutoScroll = true;
			this.pnlMain.Controls.Add(this.panel2);
			this.pnlMain.Controls.Add(this.splitter1);
			this.pnlMain.Controls.Add(this.panel1);
			this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlMain.Location = new System.Drawing.Point(0, 0);
			this.pnlMain.Name = "pnlMain";
			this.pnlMain.Size = new System.Drawing.Size(1028, 741);
			this.pnlMain.TabIndex = 0;
			// 
			// panel2
			// 
			this.panel2.AutoScroll = true;
			this.panel2.Controls.Add(this.gridPlantItemConnectors);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(0, 467);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(1028, 274);
			this.panel2.TabIndex = 2;
			// 
			// gridPlantItemConnectors
			// 
			this.gridPlantItemConnectors.BackColor = System.Drawing.SystemColors.Window;
			this.gridPlantItemConnectors.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridPlantItemConnectors.IntelliMousePanning = true;
			this.gridPlantItemConnectors.Location = new System.Drawing.Point(0, 0);
			this.gridPlantItemConnectors.Name = "gridPlantItemConnectors";
			this.gridPlantItemConnectors.Size = new System.Drawing.Size(1028, 274);
			this.gridPlantItemConnectors.TabIndex = 0;
			this.gridPlantItemConnectors.TableOptions.AllowSelection = Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Any;
			this.gridPlantItemConnectors.TableOptions.ListBoxSelectionCurrentCellOptions = Syncfusion.Windows.Forms.Grid.Grouping.GridListBoxSelectionCurrentCellOptions.None;
			this.gridPlantItemConnectors.TableOptions.ListBoxSelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.gridPlantItemConnectors.Text = "gridPlantItemConnectors";
			this.gridPlantItemConnectors.TopLevelGroupOptions.CaptionText = "Connectors : {RecordCount} Items";
			this.gridPlantItemConnectors.TopLevelGroupOptions.IsExpandedInitialValue = true;
			this.gridPlantItemConnectors.TopLevelGroupOptions.ShowAddNewRecordAfterDetails = true;
			this.gridPlantItemConnectors.TopLevelGroupOptions.ShowAddNewRecordBeforeDetails = false;
			this.gridPlantItemConnectors.TopLevelGroupOptions.ShowCaptionPlusMinus = false;
			this.gridPlantItemConnectors.TopLevelGroupOptions.ShowColumnHeaders = true;
			this.gridPlantItemConnectors.TopLevelGroupOptions.ShowFilterBar = true;
			this.gridPlantItemConnectors.VersionInfo = "3.301.0.0";
			this.gridPlantItemConnectors.RecordDeleting += new Syncfusion.Grouping.RecordEventHandler(this.gridPlantItemConnectors_RecordDeleting);
			this.gridPlantItemConnectors.Click += new System.EventHandler(this.gridPlantItemConnectors_Click);
			// 
			// splitter1
			// 
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitter1.Location = new System.Drawing.Point(0, 464);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(1028, 3);
			this.splitter1.TabIndex = 1;
			this.splitter1.TabStop = false;
			// 
			// panel1
			// 
			this.panel1.AutoScroll = true;
			this.panel1.Controls.Add(this.panel6);
			this.panel1.Controls.Add(this.splitter4);
			this.panel1.Controls.Add(this.panel5);
			this.panel1.Controls.Add(this.splitter3);
			this.panel1.Controls.Add(this.panel4);
			this.panel1.Controls.Add(this.splitter2);
			this.panel1.Controls.Add(this.panel3);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(1028, 464);
			this.panel1.TabIndex = 0;
			// 
			// panel6
			// 
			this.panel6.AutoScroll = true;
			this.panel6.Controls.Add(this.panel8);
			this.panel6.Controls.Add(this.splitter5);
			this.panel6.Controls.Add(this.panel7);
			this.panel6.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel6.Location = new System.Drawing.Point(795, 0);
			this.panel6.Name = "panel6";
			this.panel6.Size = new System.Drawing.Size(233, 464);
			this.panel6.TabIndex = 6;
			// 
			// panel8
			// 
			this.panel8.AutoScroll = true;
			this.panel8.Controls.Add(this.dtPlantEffectiveTime);
			this.panel8.Controls.Add(this.lblPlantEffectiveDateTime);
			this.panel8.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel8.Location = new System.Drawing.Point(0, 395);
			this.panel8.Name = "panel8";
			this.panel8.Size = new System.Drawing.Size(233, 69);
			this.panel8.TabIndex = 2;
			// 
			// dtPlantEffectiveTime
			// 
			this.dtPlantEffectiveTime.CustomFormat = " MM/dd/yyyy HH:mm:ss";
			this.dtPlantEffectiveTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dtPlantEffectiveTime.Location = new System.Drawing.Point(192, 24);
			this.dtPlantEffectiveTime.Name = "dtPlantEffectiveTime";
			this.dtPlantEffectiveTime.Size = new System.Drawing.Size(136, 20);
			this.dtPlantEffectiveTime.TabIndex = 11;
			this.dtPlantEffectiveTime.Value = new System.DateTime(2006, 1, 27, 16, 58, 51, 893);
			this.dtPlantEffectiveTime.ValueChanged += new System.EventHandler(this.dtPlantEffectiveTime_ValueChanged);
			// 
			// lblPlantEffectiveDateTime
			// 
			this.lblPlantEffectiveDateTime.Location = new System.Drawing.Point(16, 24);
			this.lblPlantEffectiveDateTime.Name = "lblPlantEffectiveDateTime";
			this.lblPlantEffectiveDateTime.Size = new System.Drawing.Size(160, 23);
			this.lblPlantEffectiveDateTime.TabIndex = 10;
			this.lblPlantEffectiveDateTime.Tag = "SID_PLANTEFFECDATETIME";
			// 
			// splitter5
			// 
			this.splitter5.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitter5.Location = new System.Drawing.Point(0, 392);
			this.splitter5.Name = "splitter5";
			this.splitter5.Size = new System.Drawing.Size(233, 3);
			this.splitter5.TabIndex = 1;
			this.splitter5.TabStop = false;
			// 
			// panel7
			// 
			this.panel7.AutoScroll = true;
			this.panel7.Controls.Add(this.gridModesForConnectors);
			this.panel7.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel7.Location = new System.Drawing.Point(0, 0);
			this.panel7.Name = "panel7";
			this.panel7.Size = new System.Drawing.Size(233, 392);
			this.panel7.TabIndex = 0;
			this.panel7.Paint += new System.Windows.Forms.PaintEventHandler(this.panel7_Paint);
			// 
			// gridModesForConnectors
			// 
			this.gridModesForConnectors.BackColor = System.Drawing.SystemColors.Window;
			this.gridModesForConnectors.Location = new System.Drawing.Point(16, 0);
			this.gridModesForConnectors.Name = "gridModesForConnectors";
			this.gridModesForConnectors.Size = new System.Drawing.Size(296, 288);
			this.gridModesForConnectors.TabIndex = 0;
			this.gridModesForConnectors.Text = "gridModesForConnectors";
			this.gridModesForConnectors.TopLevelGroupOptions.CaptionText = "Modes : {RecordCount} Items";
			this.gridModesForConnectors.TopLevelGroupOptions.IsExpandedInitialValue = true;
			this.gridModesForConnectors.TopLevelGroupOptions.ShowCaptionPlusMinus = false;
			this.gridModesForConnectors.TopLevelGroupOptions.ShowColumnHeaders = true;
			this.gridModesForConnectors.TopLevelGroupOptions.ShowFilterBar = true;
			this.gridModesForConnectors.VersionInfo = "3.301.0.0";
			this.gridModesForConnectors.RecordValueChanged += new Syncfusion.Grouping.RecordValueChangedEventHandler(this.gridModesForConnectors_RecordValueChanged);
			// 
			// splitter4
			// 
			this.splitter4.Location = new System.Drawing.Point(792, 0);
			this.splitter4.Name = "splitter4";
			this.splitter4.Size = new System.Drawing.Size(3, 464);
			this.splitter4.TabIndex = 5;
			this.splitter4.TabStop = false;
			// 
			// panel5
			// 
			this.panel5.AutoScroll = true;
			this.panel5.Controls.Add(this.gridSystems);
			this.panel5.Dock = System.Windows.Forms.DockStyle.Left;
			this.panel5.Location = new System.Drawing.Point(467, 0);
			this.panel5.Name = "panel5";
			this.panel5.Size = new System.Drawing.Size(325, 464);
			this.panel5.TabIndex = 4;
			// 
			// gridSystems
			// 
			this.gridSystems.BackColor = System.Drawing.SystemColors.Window;
			this.gridSystems.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridSystems.Location = new System.Drawing.Point(0, 0);
			this.gridSystems.Name = "gridSystems";
			this.gridSystems.Size = new System.Drawing.Size(325, 464);
			this.gridSystems.TabIndex = 0;
			this.gridSystems.TableOptions.AllowSelection = Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Row;
			this.gridSystems.TableOptions.ListBoxSelectionCurrentCellOptions = Syncfusion.Windows.Forms.Grid.Grouping.GridListBoxSelectionCurrentCellOptions.None;
			this.gridSystems.TableOptions.ListBoxSelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.gridSystems.Text = "gridSystems";
			this.gridSystems.TopLevelGroupOptions.CaptionText = "Systems: {RecordCount} Items";
			this.gridSystems.TopLevelGroupOptions.IsExpandedInitialValue = true;
			this.gridSystems.TopLevelGroupOptions.ShowAddNewRecordAfterDetails = true;
			this.gridSystems.TopLevelGroupOptions.ShowAddNewRecordBeforeDetails = false;
			this.gridSystems.TopLevelGroupOptions.ShowCaptionPlusMinus = false;
			this.gridSystems.TopLevelGroupOptions.ShowColumnHeaders = true;
			this.gridSystems.TopLevelGroupOptions.ShowFilterBar = true;
			this.gridSystems.VersionInfo = "3.301.0.0";
			this.gridSystems.TableControlCellClick += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlCellClickEventHandler(this.gridSystems_TableControlCellClick);
			this.gridSystems.DragDrop += new System.Windows.Forms.DragEventHandler(this.gridSystems_DragDrop);
			this.gridSystems.Click += new System.EventHandler(this.gridSystems_Click);
			// 
			// splitter3
			// 
			this.splitter3.Location = new System.Drawing.Point(464, 0);
			this.splitter3.Name = "splitter3";
			this.splitter3.Size = new System.Drawing.Size(3, 464);
			this.splitter3.TabIndex = 3;
			this.splitter3.TabStop = false;
			// 
			// panel4
			// 
			this.panel4.AutoScroll = true;
			this.panel4.Controls.Add(this.btnUndoConnect);
			this.panel4.Controls.Add(this.btnConnectToSystem);
			this.panel4.Controls.Add(this.btnConnectToEquipment);
			this.panel4.Dock = System.Windows.Forms.DockStyle.Left;
			this.panel4.Location = new System.Drawing.Point(355, 0);
			this.panel4.Name = "panel4";
			this.panel4.Size = new System.Drawing.Size(109, 464);
			this.panel4.TabIndex = 2;
			// 
			// btnUndoConnect
			// 
			this.btnUndoConnect.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
			this.btnUndoConnect.ImageIndex = 4;
			this.btnUndoConnect.ImageList = this.imageList1;
			this.btnUndoConnect.Location = new System.Drawing.Point(16, 256);
			this.btnUndoConnect.Name = "btnUndoConnect";
			this.btnUndoConnect.Size = new System.Drawing.Size(72, 32);
			this.btnUndoConnect.TabIndex = 2;
			this.btnUndoConnect.Tag = "SID_CLEARSELECTION";
			this.btnUndoConnect.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.btnUndoConnect.Click += new System.EventHandler(this.btnUndoConnect_Click);
			// 
			// imageList1
			// 
			this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// btnConnectToSystem
			// 
			this.btnConnectToSystem.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
			this.btnConnectToSystem.ImageIndex = 0;
			this.btnConnectToSystem.ImageList = this.imageList1;
			this.btnConnectToSystem.Location = new System.Drawing.Point(8, 160);
			this.btnConnectToSystem.Name = "btnConnectToSystem";
			this.btnConnectToSystem.Size = new System.Drawing.Size(88, 32);
			this.btnConnectToSystem.TabIndex = 1;
			this.btnConnectToSystem.Tag = "SID_CONNECTTOSYS";
			this.btnConnectToSystem.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.btnConnectToSystem.Click += new System.EventHandler(this.btnConnectToSystem_Click);
			// 
			// btnConnectToEquipment
			// 
			this.btnConnectToEquipment.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
			this.btnConnectToEquipment.ImageIndex = 1;
			this.btnConnectToEquipment.ImageList = this.imageList1;
			this.btnConnectToEquipment.Location = new System.Drawing.Point(8, 208);
			this.btnConnectToEquipment.Name = "btnConnectToEquipment";
			this.btnConnectToEquipment.Size = new System.Drawing.Size(88, 32);
			this.btnConnectToEquipment.TabIndex = 1;
			this.btnConnectToEquipment.Tag = "SID_CONNECTTOEQUIP";
			this.btnConnectToEquipment.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.btnConnectToEquipment.Click += new System.EventHandler(this.btnConnectToEquipment_Click);
			// 
			// splitter2
			// 
			this.splitter2.Location = new System.Drawing.Point(352, 0);
			this.splitter2.Name = "splitter2";
			this.splitter2.Size = new System.Drawing.Size(3, 464);
			this.splitter2.TabIndex = 1;
			this.splitter2.TabStop = false;
			// 
			// panel3
			// 
			this.panel3.AutoScroll = true;
			this.panel3.Controls.Add(this.gridConnectorEquipments);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Left;
			this.panel3.Location = new System.Drawing.Point(0, 0);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(352, 464);
			this.panel3.TabIndex = 0;
			// 
			// gridConnectorEquipments
			// 
			this.gridConnectorEquipments.BackColor = System.Drawing.SystemColors.Window;
			this.gridConnectorEquipments.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridConnectorEquipments.Location = new System.Drawing.Point(0, 0);
			this.gridConnectorEquipments.Name = "gridConnectorEquipments";
			this.gridConnectorEquipments.Size = new System.Drawing.Size(352, 464);
			this.gridConnectorEquipments.TabIndex = 0;
			this.gridConnectorEquipments.TableOptions.AllowSelection = Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Row;
			this.gridConnectorEquipments.TableOptions.ListBoxSelectionCurrentCellOptions = Syncfusion.Windows.Forms.Grid.Grouping.GridListBoxSelectionCurrentCellOptions.None;
			this.gridConnectorEquipments.TableOptions.ListBoxSelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.gridConnectorEquipments.Text = "gridConnectorEquipments";
			this.gridConnectorEquipments.TopLevelGroupOptions.CaptionText = "Plant Items: {RecordCount} Items";
			this.gridConnectorEquipments.TopLevelGroupOptions.IsExpandedInitialValue = true;
			this.gridConnectorEquipments.TopLevelGroupOptions.ShowAddNewRecordAfterDetails = true;
			this.gridConnectorEquipments.TopLevelGroupOptions.ShowAddNewRecordBeforeDetails = false;
			this.gridConnectorEquipments.TopLevelGroupOptions.ShowCaptionPlusMinus = false;
			this.gridConnectorEquipments.TopLevelGroupOptions.ShowColumnHeaders = true;
			this.gridConnectorEquipments.TopLevelGroupOptions.ShowFilterBar = true;
			this.gridConnectorEquipments.VersionInfo = "3.301.0.0";
			this.gridConnectorEquipments.TableControlCellClick += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlCellClickEventHandler(this.gridConnectorEquipments_TableControlCellClick);
			// 
			// PlantItemConnectors
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(1028, 741);
			this.Controls.Add(this.pnlMain);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "PlantItemConnectors";
			this.Tag = "SID_PLANT_CONNECTORS";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Load += new System.EventHandler(this.PlantItemConnectors_Load);
			this.Closed += new System.EventHandler(this.PlantItemConnectors_Closed);
			this.pnlMain.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridPlantItemConnectors)).EndInit();
			this.panel1.ResumeLayout(false);
			this.panel6.ResumeLayout(false);
			this.panel8.ResumeLayout(false);
			this.panel7.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridModesForConnectors)).EndInit();
			this.panel5.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridSystems)).EndInit();
			this.panel4.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridConnectorEquipments)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

        #region Dataobject Intialization & Grid binding

        /// <summary>
        /// Empties the previous collections and then builds new ones. Connector items are loaded
        /// with no filter, and modes are copied one by one from BELLATORModel.ProjectModes rather
        /// than read from the database. Site components are loaded twice, with WHERE clauses that
        /// keep the component types whose ComponentTypes name is 'System' or 'Equipment'. Because
        /// new collection objects are created, the grids keep the old ones until bindGrids assigns
        /// these.
        /// </summary>
        public void InitDataSource()
        {
            // The null checks cover the first call from the constructor, when no collection exists
            // yet.
            if (_bellatorConnectorGroupItems != null)
                _bellatorConnectorGroupItems.Clear();
            if (_bellatorModes != null)
                _bellatorModes.Clear();
            if (_bellatorSystems != null)
                _bellatorSystems.Clear();
            if (_bellatorEquipment != null)
                _bellatorEquipment.Clear();
            _bellatorConnectorGroupItems = new BELLATORConnectorGroupItems();
            _app.DBManagerObj.PopulateCollection(_bellatorConnectorGroupItems, false);
            _bellatorModes = new BELLATORModes();
            for (int i = 0; i < BELLATORModel.ProjectModes.Count; i++)
            {
                BELLATORMode mode = BELLATORModel.ProjectModes[i];
                _bellatorModes.Add(mode);
            }
            _bellatorSystems = new BELLATORSiteComponents();
            _app.DBManagerObj.PopulateCollection(_bellatorSystems, " WHERE ComponentTypeID IN (SELECT ID From MasterComponentTypes Where ComponentID = (SELECT ID FROM ComponentTypes WHERE Name = 'System'))", false);
            _bellatorEquipment = new BELLATORSiteComponents();
            _app.DBManagerObj.PopulateCollection(_bellatorEquipment, " WHERE ComponentTypeID IN (SELECT ID From MasterComponentTypes Where ComponentID = (SELECT ID FROM ComponentTypes WHERE Name = 'Equipment'))", false);
        }

        /// <summary>
        /// Binds the four grids in turn; each bind step reads its collection's ItemType, so
        /// InitDataSource has to run first.
        /// </summary>
        public void bindGrids()
        {
			bindConnectorGroupItemsGrid();
			bindConnectorEquipmentsGrid();
            bindModesForConnectorsGrid();
            bindSystemsGrid();
        }
        
        /// <summary>
        /// Binds the connectors grid: it refreshes the collection, sets the caption and look, loads
        /// the lookup collections for foreign keys, builds the columns and then limits which
        /// columns can be edited.
        /// </summary>
        private void bindConnectorGroupItemsGrid()
        {
            _bellatorConnectorGroupItems.RefreshCollection();
            gridPlantItemConnectors.SuspendLayout();
            // The grid fills in {RecordCount}, so the caption reads the translated connectors
            // label, the record count, then the translated items label; the other grids build
            // their captions the same way.
            gridPlantItemConnectors.TopLevelGroupOptions.CaptionText = BELLATORHeaderText.GetHeaderString("SID_CONNECTORS")+ " {RecordCount} " + BELLATORHeaderText.GetHeaderString("SID_ITEMS");
            SyncGridUtilities.InitializeGridLookAndFeel(gridPlantItemConnectors);
            gridConnectorEquipments.QueryCellStyleInfo += new GridTableCellStyleInfoEventHandler(gridConnectorEquipments_QueryCellStyleInfo);
			gridPlantItemConnectors.QueryCellStyleInfo += new GridTableCellStyleInfoEventHandler(gridPlantItemConnectors_QueryCellStyleInfo);
            // Relations are cleared before the columns are rebuilt, so a rebind starts without
            // relations left from an earlier bind.
            gridPlantItemConnectors.TableDescriptor.Relations.Clear();

			Dictionary<string,SymForeignKeyFieldAttribute> foreignKeys;
			Dictionary<string,SymChildDataAttribute> symchildData;
			// GetObjectInfo returns the item type's foreign-key attributes keyed by property name.
			// For each one, an instance of the attribute's CollectionType is created by
			// reflection, filled from the database and stored under the same key.
			// InitializeGridColumns then receives that table.
			BELLATORBusinessObjectUtilities.GetObjectInfo(_bellatorConnectorGroupItems.ItemType,out foreignKeys,out symchildData);
			Hashtable foreignKeyCollection = new Hashtable();
			string key;
			SymForeignKeyFieldAttribute fKeyAttribute;
			object collection;

			foreach (object o in foreignKeys.Keys)
			{
				key = (string)o;
				fKeyAttribute = foreignKeys[key];
				collection = Activator.CreateInstance(fKeyAttribute.CollectionType);
				_app.DBManagerObj.PopulateCollection(collection,false);
			    foreignKeyCollection.Add(key,collection);
			}
		
			SyncGridUtilities.InitializeGridColumns(gridPlantItemConnectors,_bellatorConnectorGroupItems.ItemType,null,foreignKeyCollection);

            ((Engine)gridPlantItemConnectors.Engine).SourceListSet.Add("ParentTable", _bellatorConnectorGroupItems);
            gridPlantItemConnectors.DataSource = _bellatorConnectorGroupItems;
            // Rows can be edited and removed here but not added in the grid; new connector rows
            // come only from the two connect buttons.
            gridPlantItemConnectors.TableDescriptor.AllowEdit = true;
            gridPlantItemConnectors.TableDescriptor.AllowNew = false;
            gridPlantItemConnectors.TableDescriptor.AllowRemove = true;

			// Only ConnectorType_Name, EffectivePlantTime and Description stay editable; every
			// other column is made read-only and has its cell buttons hidden.
			foreach (GridColumnDescriptor column in gridPlantItemConnectors.TableDescriptor.Columns)
            {
                if ((column.MappingName != "ConnectorType_Name") && (column.MappingName != "EffectivePlantTime") && (column.MappingName != "Description" ))
                {
                    column.ReadOnly = true;
					column.Appearance.AnyRecordFieldCell.ExclusiveChoiceList = false;
					column.Appearance.AnyCell.ShowButtons = Syncfusion.Windows.Forms.Grid.GridShowButtons.Hide;
                }                
            }
            gridPlantItemConnectors.ResumeLayout(false);
        }

        /// <summary>
        /// Shows the equipment collection read-only. Name and MasterComponentType are listed in the
        /// table given to InitializeGridColumns, and the width table gives them 50 and 48. Adding,
        /// removing and editing are all disabled, and every column is read-only with its buttons
        /// hidden.
        /// </summary>
        public void bindConnectorEquipmentsGrid()
        {
            Hashtable columnSpanHash = new Hashtable();
            gridConnectorEquipments.SuspendLayout();
            gridConnectorEquipments.TopLevelGroupOptions.CaptionText = BELLATORHeaderText.GetHeaderString("SID_PLANT_ITEMS") + " {RecordCount} " + BELLATORHeaderText.GetHeaderString("SID_ITEMS");
            SyncGridUtilities.InitializeGridLookAndFeel(gridConnectorEquipments);
            gridConnectorEquipments.QueryCellStyleInfo += new GridTableCellStyleInfoEventHandler(gridConnectorEquipments_QueryCellStyleInfo);
            Hashtable hash = new Hashtable();
            hash.Add("Name", null);
            hash.Add("MasterComponentType", null);
            SyncGridUtilities.InitializeGridColumns(gridConnectorEquipments, _bellatorEquipment.ItemType, null, true, hash);
            columnSpanHash.Add("Name", 50);
            columnSpanHash.Add("MasterComponentType", 48);
            SyncGridUtilities.InitializeGridColumnsWidth(gridConnectorEquipments, columnSpanHash);
            gridConnectorEquipments.DataSource = _bellatorEquipment;
            gridConnectorEquipments.TableDescriptor.AllowNew = false;
            gridConnectorEquipments.TableDescriptor.AllowRemove = false;
            gridConnectorEquipments.TableDescriptor.AllowEdit = false;
            gridConnectorEquipments.ResumeLayout(false);
            ((Syncfusion.Grouping.Engine)gridConnectorEquipments.Engine).SourceListSet.Add("ParentTable", _bellatorEquipment);
            foreach (GridColumnDescriptor column in gridConnectorEquipments.TableDescriptor.Columns)
            {
                column.ReadOnly = true;
                column.Appearance.AnyRecordFieldCell.ExclusiveChoiceList = false;
                column.Appearance.AnyCell.ShowButtons = Syncfusion.Windows.Forms.Grid.GridShowButtons.Hide;
            }
        }

        /// <summary>
        /// Binds the modes grid with ModeName and IsSelected listed for InitializeGridColumns and
        /// given 85 and 15 in the width table. Editing is allowed on the grid, but every column
        /// other than IsSelected is read-only, so the check box is the only value a user can
        /// change.
        /// </summary>
        public void bindModesForConnectorsGrid()
        {
            Hashtable columnSpanHash = new Hashtable();
            gridModesForConnectors.SuspendLayout();
            gridConnectorEquipments.TopLevelGroupOptions.CaptionText = BELLATORHeaderText.GetHeaderString("SID_EQUIPMENTS") + " {RecordCount} " + BELLATORHeaderText.GetHeaderString("SID_ITEMS");
            SyncGridUtilities.InitializeGridLookAndFeel(gridModesForConnectors);
            gridModesForConnectors.QueryCellStyleInfo += new GridTableCellStyleInfoEventHandler(gridModesForConnectors_QueryCellStyleInfo);
            Hashtable hash = new Hashtable();
            hash.Add("ModeName", null);
            hash.Add("IsSelected", null);
            SyncGridUtilities.InitializeGridColumns(gridModesForConnectors, _bellatorModes.ItemType, null, true, hash);
            columnSpanHash.Add("ModeName", 85);
            columnSpanHash.Add("IsSelected", 15);
            SyncGridUtilities.InitializeGridColumnsWidth(gridModesForConnectors, columnSpanHash);
            gridModesForConnectors.DataSource = _bellatorModes;
            gridModesForConnectors.TableDescriptor.AllowNew = false;
            gridModesForConnectors.TableDescriptor.AllowRemove = false;
            gridModesForConnectors.TableDescriptor.AllowEdit = true;
            gridModesForConnectors.ResumeLayout(false);
            ((Syncfusion.Grouping.Engine)gridModesForConnectors.Engine).SourceListSet.Add("ParentTable", _bellatorModes);
            foreach (GridColumnDescriptor column in gridModesForConnectors.TableDescriptor.Columns)
            {
				if (column.MappingName != "IsSelected")
					column.ReadOnly = true;
            }
        }
        /// <summary>
        /// Binds the systems grid the same way as the plant item grid: the same two columns and
        /// widths, no adding, removing or editing, and every column read-only with its buttons
        /// hidden.
        /// </summary>
        public void bindSystemsGrid()
        {
            Hashtable columnSpanHash = new Hashtable();
            gridSystems.SuspendLayout();
            gridSystems.TopLevelGroupOptions.CaptionText = BELLATORHeaderText.GetHeaderString("SID_SYSTEMS") + " {RecordCount} " + BELLATORHeaderText.GetHeaderString("SID_ITEMS");
            SyncGridUtilities.InitializeGridLookAndFeel(gridSystems);
            gridSystems.QueryCellStyleInfo += new GridTableCellStyleInfoEventHandler(gridSystems_QueryCellStyleInfo);
            Hashtable hash = new Hashtable();
            hash.Add("Name", null);
            hash.Add("MasterComponentType", null);
            SyncGridUtilities.InitializeGridColumns(gridSystems, _bellatorSystems.ItemType, null, true, hash);
            columnSpanHash.Add("Name", 50);
            columnSpanHash.Add("MasterComponentType", 48);
            SyncGridUtilities.InitializeGridColumnsWidth(gridSystems, columnSpanHash);
            gridSystems.DataSource = _bellatorSystems;
            gridSystems.TableDescriptor.AllowNew = false;
            gridSystems.TableDescriptor.AllowRemove = false;
            gridSystems.TableDescriptor.AllowEdit = false;
            gridSystems.ResumeLayout(false);
            ((Syncfusion.Grouping.Engine)gridSystems.Engine).SourceListSet.Add("ParentTable", _bellatorSystems);
            foreach (GridColumnDescriptor column in gridSystems.TableDescriptor.Columns)
            {
                column.ReadOnly = true;
                column.Appearance.AnyRecordFieldCell.ExclusiveChoiceList = false;
                column.Appearance.AnyCell.ShowButtons = Syncfusion.Windows.Forms.Grid.GridShowButtons.Hide;
            }
        }
        #endregion

        #region Private methods

		/// <summary>
		/// Returns true when the connector collection already holds an item with this source and
		/// destination. The filter string is built by concatenation; for example, source 12 and
		/// destination 7 give "DestinationItemID = 7 and SourceItemID = 12". It is set on the
		/// object returned by Clone, and any filtered count above zero counts as a match.
		/// </summary>
		private bool chkIfConnectorsExists(string SourceItemID, string DestItemID)
		{
			BELLATORConnectorGroupItems colns = _bellatorConnectorGroupItems.Clone() as BELLATORConnectorGroupItems;
			colns.ItemFilter = "DestinationItemID = " + DestItemID + " and SourceItemID = " + SourceItemID;

            if (colns.Count > 0)
                return true;
            else
                return false;
		}

		#endregion

		#region UI Framework
        /// <summary>
        /// Reloads every collection from the database and rebinds all four grids; Undo calls this
        /// after rolling back.
        /// </summary>
        public void Refresh()
        {
            InitDataSource();
            bindGrids();
		}

		/// <summary>
		/// Commits only the changed connector items returned by GetChanges. If the commit reports
		/// HasError, the error message is shown and the method returns before the refresh.
		/// Otherwise the collection is refreshed and the saved message is shown. With no changes,
		/// the no-data message appears only while isSaved is still false, that is, before any
		/// commit from this form.
		/// </summary>
		public void Save()
		{
			BELLATORConnectorGroupItems lrrconnList = _bellatorConnectorGroupItems.GetChanges();
			if (lrrconnList.Count > 0)
			{
                isSaved = true;
				_app.DBManagerObj.CommitCollection(lrrconnList);
				if (lrrconnList.HasError)
				{
				    BELLATORMessagBox.ShowMessage("SID_SAVE_WITHERROR", "SID_LABEL",
						MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
                _bellatorConnectorGroupItems.RefreshCollection();
				BELLATORMessagBox.ShowMessage("SID_SAVEDINFO", true);
			}
            if (!isSaved)
                BELLATORMessagBox.ShowMessage("SID_NODATASAVED", true);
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
		/// Prints every grid whose current cell is active, so one call can print more than one
		/// grid. PrintPreview runs the same tests and passes true instead of false to PrintData.
		/// </summary>
		public void Print()
        {
            if (gridConnectorEquipments.TableControl.CurrentCell.IsActive)
            {
                GridGroupingPrint printOutput = new GridGroupingPrint();
                printOutput.PrintData(gridConnectorEquipments, false);
            }

			if (gridPlantItemConnectors.TableControl.CurrentCell.IsActive)
            {
                GridGroupingPrint printOutput = new GridGroupingPrint();
                printOutput.PrintData(gridPlantItemConnectors, false);
            }
            if (gridSystems.TableControl.CurrentCell.IsActive)
            {
                GridGroupingPrint printOutput = new GridGroupingPrint();
                printOutput.PrintData(gridSystems, false);
            }
            if (gridModesForConnectors.TableControl.CurrentCell.IsActive)
            {
                GridGroupingPrint printOutput = new GridGroupingPrint();
                printOutput.PrintData(gridModesForConnectors, false);
            }
        }

		public void Delete()
		{
        }
        
		public void ArrangeColumns()
		{
		}

		/// <summary>
		/// Clears the filter bars of all four grids.
		/// </summary>
		public void ClearFilter()
		{
            SyncGridUtilities.ClearFilter(gridPlantItemConnectors);
            SyncGridUtilities.ClearFilter(gridConnectorEquipments);
            SyncGridUtilities.ClearFilter(gridModesForConnectors);
            SyncGridUtilities.ClearFilter(gridSystems);
        }

		/// <summary>
		/// The import acts on the connectors grid only.
		/// </summary>
		public void ImportToExcel()
		{
            SyncGridUtilities.ImportFromExcel(gridPlantItemConnectors);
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
		/// Each Supports method returns a constant that does not depend on grid state or selection.
		/// </summary>
		public bool SupportsSelectionPaste()
		{
			return true;
		}

		/// <summary>
		/// Pastes into the connectors grid only.
		/// </summary>
		public void SelectionPaste()
		{
            SyncGridUtilities.PasteSelection(gridPlantItemConnectors);

		}

		public bool SupportsCopy()
		{
			return false;
		}

		public bool SupportsPaste()
		{
			return true;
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
			return true;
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
			return true;
		}

		public bool SupportsMasterPropertiesCopy()
		{
			return false;
		}

        public bool SupportsInsertNewRows()
        {
            return false;
        }

        public bool SupportsImportToExcel()
        {
            return true;
        }

        public bool SupportsLevel()
        {
            return false;
        }

        public void InsertNewRows()
        {
        }

        #endregion

        #region Main Form Methods

		/// <summary>
		/// Opens the ExportToExcel dialog for the connectors grid only when that grid's current
		/// cell is active. Otherwise it shows the export error text and returns, even if another
		/// grid holds the active cell.
		/// </summary>
		public void Export()
		{
			if (gridPlantItemConnectors.TableControl.CurrentCell.IsActive)
			{
			    new ExportToExcel(gridPlantItemConnectors).ShowDialog(this);				
			}
			else
			{
                System.Windows.Forms.MessageBox.Show(this, BELLATORHeaderText.GetHeaderString("SID_EXPORT_ERROR"));
				return;
			}
		}

		#endregion

		#region ILRRUIContainer Members

        /// <summary>
        /// Stored for the container interface; nothing else in this form reads it.
        /// </summary>
        public TabControl ParentTabControl
		{
			set{_parentTabControl=value;}
			get{return _parentTabControl;}
		}

        public TabPage ParentTabPage
		{
			set{_parentTabPage = value;}
			get{return _parentTabPage;}
		}
		#endregion

		#region Event Handlers
		/// <summary>
		/// If GetChanges returns any items, the user is asked whether to save, and Yes calls Save.
		/// The close goes ahead whichever answer is given: e.Cancel is never set here, so an error
		/// reported by Save does not keep the form open.
		/// </summary>
		private void PlantItemConnectors_FormClosing(object sender,System.Windows.Forms.FormClosingEventArgs e)
		{
			BELLATORConnectorGroupItems changedList = _bellatorConnectorGroupItems.GetChanges();
			
			if (changedList.Count>0)
			{
				DialogResult result = BELLATORMessagBox.ShowMessage(this,
					"SID_SAVEINFO_QUESTION", "SID_LABEL", MessageBoxButtons.YesNo,
					MessageBoxIcon.Question);
				if (result == DialogResult.Yes)
				{
					Save();
				}
			}
		
		}

		private void barClose_Click(object sender, System.EventArgs e)
		{
		}

        /// <summary>
        /// Gives column header and group caption cells a tooltip looked up under the key "SID_" +
        /// cell text + "_DESC"; for example, a header reading ModeName uses SID_ModeName_DESC. Any
        /// exception is shown in a message box instead of propagating.
        /// </summary>
        private void gridModesForConnectors_QueryCellStyleInfo(object sender, GridTableCellStyleInfoEventArgs e)
        {
            try
            {
                if (e.TableCellIdentity.TableCellType == GridTableCellType.ColumnHeaderCell || e.TableCellIdentity.TableCellType == GridTableCellType.GroupCaptionCell)
                {
                    string cellDescription = BELLATORHeaderText.GetHeaderString("SID_" + e.Style.Text + "_DESC");
                    e.Style.CellTipText = cellDescription;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

		/// <summary>
		/// Same tooltip lookup as the modes grid handler, applied to the connectors grid.
		/// </summary>
		private void gridPlantItemConnectors_QueryCellStyleInfo(object sender, GridTableCellStyleInfoEventArgs e)
		{
			try
            {
				if (e.TableCellIdentity.TableCellType == GridTableCellType.ColumnHeaderCell || e.TableCellIdentity.TableCellType == GridTableCellType.GroupCaptionCell)
                {
                    string cellDescription = BELLATORHeaderText.GetHeaderString("SID_" + e.Style.Text + "_DESC");
                    e.Style.CellTipText = cellDescription;
				}
			}
			catch (Exception ex)
			{
			    MessageBox.Show(ex.Message);
			}
		
		}
        /// <summary>
        /// Same tooltip lookup, applied to the plant item grid.
        /// </summary>
        private void gridConnectorEquipments_QueryCellStyleInfo(object sender, GridTableCellStyleInfoEventArgs e)
        {
            try
            {
                if (e.TableCellIdentity.TableCellType == GridTableCellType.ColumnHeaderCell || e.TableCellIdentity.TableCellType == GridTableCellType.GroupCaptionCell)
                {
                    string cellDescription = BELLATORHeaderText.GetHeaderString("SID_" + e.Style.Text + "_DESC");
                    e.Style.CellTipText = cellDescription;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

        }

        /// <summary>
        /// Same tooltip lookup, applied to the systems grid.
        /// </summary>
        private void gridSystems_QueryCellStyleInfo(object sender, GridTableCellStyleInfoEventArgs e)
        {
            try
            {
                if (e.TableCellIdentity.TableCellType == GridTableCellType.ColumnHeaderCell || e.TableCellIdentity.TableCellType == GridTableCellType.GroupCaptionCell)
                {
                    string cellDescription = BELLATORHeaderText.GetHeaderString("SID_" + e.Style.Text + "_DESC");
                    e.Style.CellTipText = cellDescription;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

        }
        #endregion

        /// <summary>
        /// Makes the first connector record current once the form loads; an empty grid is left as
        /// it is.
        /// </summary>
        private void PlantItemConnectors_Load(object sender, System.EventArgs e)
        {
            if (gridPlantItemConnectors.Table.Records.Count > 0)
                gridPlantItemConnectors.Table.Records[0].SetCurrent();
        }

        /// <summary>
        /// Unwires the Excel formatter that the constructor wired to the connectors grid.
        /// </summary>
        private void PlantItemConnectors_Closed(object sender, System.EventArgs e)
        {
            _gridExcelFormatter.UnwireGrid();
		}

        private void panel1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {

        }

        private void gridConnectorEquipments_SelectedRecordsChanged(object sender, Syncfusion.Grouping.SelectedRecordsChangedEventArgs e)
        {
            MessageBox.Show(e.Table.SelectedRecords.Count.ToString(SymConverter.Culture));
        }

        /// <summary>
        /// When the plant item grid has more than one selected range, the systems grid drops to
        /// single selection; with one range or none, it returns to extended multi-selection. The
        /// systems grid handler below mirrors this, so only one side of a connection can hold
        /// several ranges at a time.
        /// </summary>
        private void gridConnectorEquipments_TableControlCellClick(object sender, GridTableControlCellClickEventArgs e)
        {
            if (e.TableControl.Model.SelectedRanges.Count > 1)
                gridSystems.TableOptions.ListBoxSelectionMode = System.Windows.Forms.SelectionMode.One;
            else
                gridSystems.TableOptions.ListBoxSelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
        }

        private void gridSystems_TableControlCellClick(object sender, GridTableControlCellClickEventArgs e)
        {
            if (e.TableControl.Model.SelectedRanges.Count > 1)
                gridConnectorEquipments.TableOptions.ListBoxSelectionMode = System.Windows.Forms.SelectionMode.One;
            else
                gridConnectorEquipments.TableOptions.ListBoxSelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
        }

        /// <summary>
        /// Connects each selected plant item to the one selected system. If the active selected row
        /// range of the systems grid has height 0 or more than 1, a message is shown and nothing is
        /// added.
        /// </summary>
        private void btnConnectToSystem_Click(object sender, System.EventArgs e)
        {
            if (gridSystems.TableControl.Selections.GetSelectedRows(false, true).ActiveRange.Height == 0)
            {
                BELLATORMessagBox.ShowMessage("SID_NOSYS", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else if (gridSystems.TableControl.Selections.GetSelectedRows(false, true).ActiveRange.Height > 1)
            {
                BELLATORMessagBox.ShowMessage("SID_NO_MULTIPLESYS", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                IEnumerator rangeCollectionEnumerator = gridSystems.TableControl.Model.SelectedRanges.GetEnumerator();
                string sysName="";
                string sysId="";
                // This filter leaves only the checked modes visible, so _bellatorModes[0] below is the
                // checked mode. The grid's value-changed handler keeps at most one mode checked.
                _bellatorModes.ItemFilter = "IsSelected = true";
                // Reads the system from each selected range, using the range's Bottom minus 4 as
                // the record index; for example, Bottom 6 reads record 2. With several ranges, the
                // last one read supplies sysName and sysId. An index below zero shows the
                // no-system message and returns.
                while (rangeCollectionEnumerator.MoveNext())
                {
                    GridRangeInfo range = (GridRangeInfo)rangeCollectionEnumerator.Current;
                    int sysTop = range.Bottom;
                    sysTop -= 4;
                    if (sysTop<0)
                    {
                        BELLATORMessagBox.ShowMessage("SID_NOSYS", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    BELLATORSiteComponent bellatorSys = gridSystems.TableControl.Table.Records[sysTop].GetData() as BELLATORSiteComponent;
                    sysName = bellatorSys.Name.ToString(SymConverter.Culture);
                    sysId = bellatorSys.SiteComponentID.ToString(SymConverter.Culture);
                }
                // Each selected plant item range is walked from its bottom record up to its top
                // one; for example, Top 5 and Bottom 7 give records 3, 2 and 1. A range whose
                // bottom index falls below zero is skipped.
                IEnumerator rangeCollectionEnumerator1 = gridConnectorEquipments.TableControl.Model.SelectedRanges.GetEnumerator();
                while (rangeCollectionEnumerator1.MoveNext())
                {
                    GridRangeInfo range = (GridRangeInfo)rangeCollectionEnumerator1.Current;
                    int equiTop = range.Bottom;
                    int equiBottom = range.Top;
                    equiTop -= 4;
                    equiBottom -= 4;
                    if (equiTop < 0)
                        continue;
                    for (int i = equiTop; i >= equiBottom; i--)
                    {
                        BELLATORSiteComponent bellatorEqui = gridConnectorEquipments.TableControl.Table.Records[i].GetData() as BELLATORSiteComponent;
                        // Each new connector runs from the plant item (source) to the system
                        // (destination) and is named "<item> - to - <system>". Its effective time
                        // is parsed from the picker's text using SymConverter.Culture.
                        BELLATORConnectorGroupItem lrrcgItem = new BELLATORConnectorGroupItem();
                        lrrcgItem.Name = bellatorEqui.Name + " - to - " + sysName;
                        lrrcgItem.SourceItemID = bellatorEqui.SiteComponentID;
                        lrrcgItem.DestinationItemID = sysId;
                        lrrcgItem.EffectivePlantTime = Convert.ToDateTime(dtPlantEffectiveTime.Text, SymConverter.Culture);
                        // The filter leaves only checked modes, so ModeID is left unset when no
                        // mode is checked.
                        if (_bellatorModes.Count > 0)
                            lrrcgItem.ModeID = _bellatorModes[0].ModeId;
                        // A pair already in the collection is not added again; instead a message
                        // naming both items is shown, and the loop moves on to the next record.
                        if (!chkIfConnectorsExists(bellatorEqui.SiteComponentID.ToString(SymConverter.Culture), sysId))
                            _bellatorConnectorGroupItems.Add(lrrcgItem);
                        else
                        {
                            BELLATORMessagBox.ShowMessage("SID_CONN_EXITS", "SID_LABEL", new string[] { bellatorEqui.Name, sysName }, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                }
                // Clears the mode filter set before the loops.
                _bellatorModes.ItemFilter = "";
            }
       }

        /// <summary>
        /// Mirrors btnConnectToSystem with the roles swapped. Exactly one plant item row must be
        /// selected, and each selected system becomes the source of a connector whose destination
        /// is that plant item.
        /// </summary>
        private void btnConnectToEquipment_Click(object sender, System.EventArgs e)
        {
            if (gridConnectorEquipments.TableControl.Selections.GetSelectedRows(false, true).ActiveRange.Height == 0)
            {
                BELLATORMessagBox.ShowMessage("SID_NOSYS", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else if (gridConnectorEquipments.TableControl.Selections.GetSelectedRows(false, true).ActiveRange.Height > 1)
            {
                BELLATORMessagBox.ShowMessage("SID_MULTIPLEEQUIP", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Information );
            }
            else
            {
                IEnumerator rangeCollectionEnumerator = gridConnectorEquipments.TableControl.Model.SelectedRanges.GetEnumerator();
                string equiName = "";
                string equiId = "";
                _bellatorModes.ItemFilter = "IsSelected = true";
                // The plant item is read with the same Bottom minus 4 index; with several ranges,
                // the last one read supplies equiName and equiId.
                while (rangeCollectionEnumerator.MoveNext())
                {
                    GridRangeInfo range = (GridRangeInfo)rangeCollectionEnumerator.Current;
                    int equiTop = range.Bottom;
                    equiTop -= 4;
                    if (equiTop < 0)
                    {
                        BELLATORMessagBox.ShowMessage("SID_NOEQUIP", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    BELLATORSiteComponent bellatorSys = gridConnectorEquipments.TableControl.Table.Records[equiTop].GetData() as BELLATORSiteComponent;
                    equiName = bellatorSys.Name.ToString(SymConverter.Culture);
                    equiId = bellatorSys.SiteComponentID.ToString(SymConverter.Culture);
                }
                // Every system in every selected range becomes a connector, walked from the bottom
                // record up; ranges whose bottom index is below zero are skipped.
                IEnumerator rangeCollectionEnumerator1 = gridSystems.TableControl.Model.SelectedRanges.GetEnumerator();
                while (rangeCollectionEnumerator1.MoveNext())
                {
                    GridRangeInfo range = (GridRangeInfo)rangeCollectionEnumerator1.Current;
                    int sysTop = range.Bottom;
                    int sysBottom = range.Top;
                    sysTop -= 4;
                    sysBottom -= 4;
                    if (sysTop < 0)
                        continue;
                    for (int i = sysTop; i >= sysBottom; i--)
                    {
                        BELLATORSiteComponent bellatorSys = gridSystems.TableControl.Table.Records[i].GetData() as BELLATORSiteComponent;
                        BELLATORConnectorGroupItem lrrcgItem = new BELLATORConnectorGroupItem();
                        // Here the name reads "<system> - to - <item>", and the duplicate check
                        // uses the system as source and the plant item as destination.
                        lrrcgItem.Name = bellatorSys.Name + " - to - " + equiName;
                        lrrcgItem.SourceItemID = bellatorSys.SiteComponentID;
                        lrrcgItem.DestinationItemID = equiId;
                        lrrcgItem.EffectivePlantTime = Convert.ToDateTime(dtPlantEffectiveTime.Text, SymConverter.Culture);
                        if (_bellatorModes.Count > 0)
                            lrrcgItem.ModeID = _bellatorModes[0].ModeId;
                        if (!chkIfConnectorsExists(bellatorSys.SiteComponentID.ToString(SymConverter.Culture), equiId))
                            _bellatorConnectorGroupItems.Add(lrrcgItem);
                        else
                        {
                            BELLATORMessagBox.ShowMessage("SID_CONN_EXITS", "SID_LABEL", new string[] { bellatorSys.Name, equiName}, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }

                    }
                }
                _bellatorModes.ItemFilter = "";
            }
       }

        /// <summary>
        /// Clears both selections and restores row selection with extended multi-select on both
        /// grids, undoing any single-selection limit set by the cell click handlers. Connector
        /// items already added stay in the collection.
        /// </summary>
        private void btnUndoConnect_Click(object sender, System.EventArgs e)
        {
            gridConnectorEquipments.TableControl.Selections.Clear();
            gridSystems.TableControl.Selections.Clear();
            gridConnectorEquipments.TableOptions.AllowSelection = Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Row;
            gridConnectorEquipments.TableOptions.ListBoxSelectionCurrentCellOptions = Syncfusion.Windows.Forms.Grid.Grouping.GridListBoxSelectionCurrentCellOptions.None;
            gridConnectorEquipments.TableOptions.ListBoxSelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            gridSystems.TableOptions.AllowSelection = Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Row;
            gridSystems.TableOptions.ListBoxSelectionCurrentCellOptions = Syncfusion.Windows.Forms.Grid.Grouping.GridListBoxSelectionCurrentCellOptions.None;
            gridSystems.TableOptions.ListBoxSelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
        }

        private void dtPlantEffectiveTime_ValueChanged(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// Makes the mode check boxes act as a single choice: whenever a value in a mode record
        /// changes, every other mode has IsSelected cleared. The edited record keeps the value the
        /// user gave it, so unchecking it leaves no mode checked.
        /// </summary>
        private void gridModesForConnectors_RecordValueChanged(object sender, Syncfusion.Grouping.RecordValueChangedEventArgs e)
        {
            foreach(BELLATORMode mode in _bellatorModes)
            {
                BELLATORMode recmode = e.Record.GetData() as BELLATORMode;
                if(mode.ModeId != recmode.ModeId)
                    mode.IsSelected=false;
            }

        }

        private void gridSystems_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {

        }

        private void gridSystems_Click(object sender, System.EventArgs e)
        {

        }

        private void gridPlantItemConnectors_Click(object sender, System.EventArgs e)
        {

		}

        private void panel7_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {

        }
		#region ILRRUIContainer Members

        /// <summary>
        /// Clears the sort order of all four grids.
        /// </summary>
        public void ClearSort()
        {
            SyncGridUtilities.ClearSort(gridConnectorEquipments);
            SyncGridUtilities.ClearSort(gridPlantItemConnectors);
            SyncGridUtilities.ClearSort(gridSystems);
            SyncGridUtilities.ClearSort(gridModesForConnectors);
        }

        public bool SupportsClearSort()
        {
            return true;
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
            if (gridConnectorEquipments.TableControl.CurrentCell.IsActive)
            {
                GridGroupingPrint printOutput = new GridGroupingPrint();
                printOutput.PrintData(gridConnectorEquipments, true);
            }

            if (gridPlantItemConnectors.TableControl.CurrentCell.IsActive)
            {
                GridGroupingPrint printOutput = new GridGroupingPrint();
                printOutput.PrintData(gridPlantItemConnectors, true);
            }
			if (gridSystems.TableControl.CurrentCell.IsActive)
			{
				GridGroupingPrint printOutput = new GridGroupingPrint();
				printOutput.PrintData(gridSystems, true);
			}
			if (gridModesForConnectors.TableControl.CurrentCell.IsActive)
			{
				GridGroupingPrint printOutput = new GridGroupingPrint();
				printOutput.PrintData(gridModesForConnectors, true);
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

        public void LeftColMovement()
        {
        }

        public void RightColMovement()
        {
        }

        /// <summary>
        /// Opens page setup through a new GridGroupingPrint, whichever grid is active.
        /// </summary>
        public void PageSetup()
        {
            GridGroupingPrint printOutput = new GridGroupingPrint();
            printOutput.PageSetUp();
        }

        /// <summary>
        /// Rolls back the connectors grid and then reloads and rebinds everything from the
        /// database. Connectors added but not yet saved are therefore not in the reloaded
        /// collection.
        /// </summary>
        public void Undo()
        {
            SyncGridUtilities.RollBackChanges(gridPlantItemConnectors);
            Refresh();
        }

        public bool SupportsPageSetup()
        {
            return true;
        }

        public bool SupportsUndo()
        {
            return true;
        }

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

		/// <summary>
		/// Records a Delete key press before normal key handling continues; the record-deleting
		/// handler prompts only when this flag is set. The base call still runs, so the key still
		/// reaches the focused grid.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if (keyData == Keys.Delete)
			{
				_isDeletePress = true;
			}


			return base.ProcessCmdKey(ref msg, keyData);
		}

		/// <summary>
		/// Confirms deletions from the connectors grid. After a Delete key press, the user is asked
		/// once, the answer is stored in _isRecordeDel and the key flag is cleared. A later
		/// RecordDeleting without a new Delete press reuses the stored answer. Whenever that answer
		/// is No, or none has been given yet, the deletion is cancelled.
		/// </summary>
		private void gridPlantItemConnectors_RecordDeleting(object sender, Syncfusion.Grouping.RecordEventArgs e)
		{
			if (_isDeletePress)
			{
				DialogResult result = BELLATORMessagBox.ShowMessage(
					"SID_DELETE_RECORD", "SID_LABEL", MessageBoxButtons.YesNo,
					MessageBoxIcon.Question);			
                
                if (result == DialogResult.Yes)
				{
					_isRecordeDel = true;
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
    } 
} 
