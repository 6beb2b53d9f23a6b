/*
 * Main window of an administration tool, built around a tree of management categories on the left
 * and a content area on the right. Selecting a tagged leaf passes its string code to
 * ucContainer1.ActivateControl, while selecting a category lists its children in listView1. The
 * toolbar and menus forward Refresh, Properties and Delete to whichever hosted view implements
 * ILRRUIContainer. They also restart the process on logout, and they can write every named range
 * from the configured model workbooks to a text file. Most actions read the shared BELLATORApp
 * held in _app, so the AppDomain slot must be filled before the window is constructed.
 */
namespace Valnoria.LightRidge.ApplicationManager
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Windows.Forms;
	using Valnoria.LightRidge.ExecutionEngine.Model;
	using Valnoria.LightRidge.ExcelWrapper;
	using System.IO;
	
	public class MainWindow : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.MenuItem menuItem9;
		private System.Windows.Forms.MenuItem menuItem16;
		private System.Windows.Forms.ImageList imageListAdmin;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.ContextMenu contextMenuCreateUser;
		private System.Windows.Forms.MenuItem mnuNewUser;
		private System.Windows.Forms.MenuItem mnuLogOut;
		private System.Windows.Forms.MenuItem mnuExit;
		private System.Windows.Forms.MenuItem mnuRefresh;
		private System.Windows.Forms.MenuItem mnuDelete;
		private System.Windows.Forms.MenuItem mnuProperties;
		private System.Windows.Forms.StatusBar statusBar1;
		private System.Windows.Forms.TreeView trvMain;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.Panel pnlContainer;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel pnlFull;
		private System.Windows.Forms.ListView listView1;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.StatusBarPanel stsPnlUSer;
		private System.Windows.Forms.StatusBarPanel stspnlDBName;
		private System.Windows.Forms.StatusBarPanel stspnlDBType;
		private System.Windows.Forms.StatusBarPanel stspnlDBPath;
		private System.Windows.Forms.StatusBarPanel stspnlDate;
		private System.Windows.Forms.StatusBarPanel stspnlTime;
		private System.Windows.Forms.StatusBarPanel statusBarPanel1;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ContextMenu ctxtMenuUserCreation;
		private System.Windows.Forms.MenuItem mnuUserCreation;
		private System.Windows.Forms.MenuItem mnuUserCreationWizard;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.ToolBarButton tlbCreateFlatFile;
		private System.Windows.Forms.ToolBarButton tlbExit;
		private System.Windows.Forms.ToolBarButton toolBarButton3;
		private System.Windows.Forms.ToolBarButton tlbLogOut;
		private System.Windows.Forms.ToolBarButton toolBarButton5;
		private System.Windows.Forms.ToolBarButton tlbProperties;
		private System.Windows.Forms.ToolBarButton toolBarButton4;
		private System.Windows.Forms.ToolBarButton tlbDelete;
		private System.Windows.Forms.ToolBarButton toolBarButton2;
		private System.Windows.Forms.ToolBarButton tlbRefresh;
		private System.Windows.Forms.ToolBarButton toolBarButton1;
		private System.Windows.Forms.ToolBar toolBar1;
		/// <summary>
		/// Hosts the views chosen from the tree; toolbar and menu actions reach the active view as
		/// the first control inside this container's first child.
		/// </summary>
		private UCContainer ucContainer1;
		private SplashForm _frmSplash;
		private BELLATORApp _app;
		private SymExcelWrapper _symExcelWrapper;
		/// <summary>
		/// Workbook names already handled during one CreateFlatFile run, so a workbook shared by
		/// several models is scanned only once; cleared at the start of each run.
		/// </summary>
		private ArrayList _processedWorkBook = new ArrayList();

		public MainWindow()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// InitializeComponent must run first, because CreateNodes and MenuCreation fill the
			// tree and the View menu it has just created.
			_frmSplash  = new SplashForm();
			// The BELLATORApp instance is read from the AppDomain slot "AppObject", so it must be
			// stored there before this form is constructed. The next line dereferences it without
			// a null check.
			_app	= AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
			_symExcelWrapper =_app.SymExcelWrapperObj;
			CreateNodes();
			MenuCreation();
			this.FormClosing +=new FormClosingEventHandler(MainWindow_FormClosing);
		}
	
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainWindow));
			this.mainMenu1 = new System.Windows.Forms.MainMenu(this.components);
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.mnuLogOut = new System.Windows.Forms.MenuItem();
			this.mnuExit = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.mnuProperties = new System.Windows.Forms.MenuItem();
			this.menuItem9 = new System.Windows.Forms.MenuItem();
			this.mnuRefresh = new System.Windows.Forms.MenuItem();
			this.mnuDelete = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.mnuUserCreationWizard = new System.Windows.Forms.MenuItem();
			this.menuItem16 = new System.Windows.Forms.MenuItem();
			this.imageListAdmin = new System.Windows.Forms.ImageList(this.components);
			this.contextMenuCreateUser = new System.Windows.Forms.ContextMenu();
			this.mnuNewUser = new System.Windows.Forms.MenuItem();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.statusBar1 = new System.Windows.Forms.StatusBar();
			this.stsPnlUSer = new System.Windows.Forms.StatusBarPanel();
			this.stspnlDBName = new System.Windows.Forms.StatusBarPanel();
			this.stspnlDBType = new System.Windows.Forms.StatusBarPanel();
			this.stspnlDBPath = new System.Windows.Forms.StatusBarPanel();
			this.statusBarPanel1 = new System.Windows.Forms.StatusBarPanel();
			this.stspnlDate = new System.Windows.Forms.StatusBarPanel();
			this.stspnlTime = new System.Windows.Forms.StatusBarPanel();
			this.trvMain = new System.Windows.Forms.TreeView();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.pnlContainer = new System.Windows.Forms.Panel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.pnlFull = new System.Windows.Forms.Panel();
			this.listView1 = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.ctxtMenuUserCreation = new System.Windows.Forms.ContextMenu();
			this.mnuUserCreation = new System.Windows.Forms.MenuItem();
			this.tlbCreateFlatFile = new System.Windows.Forms.ToolBarButton();
			this.tlbExit = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton3 = new System.Windows.Forms.ToolBarButton();
			this.tlbLogOut = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton5 = new System.Windows.Forms.ToolBarButton();
			this.tlbProperties = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton4 = new System.Windows.Forms.ToolBarButton();
			this.tlbDelete = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton2 = new System.Windows.Forms.ToolBarButton();
			this.tlbRefresh = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
			this.toolBar1 = new System.Windows.Forms.ToolBar();
			this.ucContainer1 = new UCContainer();
			((System.ComponentModel.ISupportInitialize)(this.stsPnlUSer)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.stspnlDBName)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.stspnlDBType)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.stspnlDBPath)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.stspnlDate)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.stspnlTime)).BeginInit();
			this.pnlContainer.SuspendLayout();
			this.panel1.SuspendLayout();
			this.pnlFull.SuspendLayout();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuItem1,
																					  this.menuItem4,
																					  this.menuItem9,
																					  this.menuItem16});
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 0;
			this.menuItem1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.mnuLogOut,
																					  this.mnuExit});
			this.menuItem1.Text = "File";
			// 
			// mnuLogOut
			// 
			this.mnuLogOut.Index = 0;
			this.mnuLogOut.Text = "Logout";
			this.mnuLogOut.Click += new System.EventHandler(this.mnuLogOut_Click);
			// 
			// mnuExit
			// 
			this.mnuExit.Index = 1;
			this.mnuExit.Text = "Exit";
			this.mnuExit.Click += new System.EventHandler(this.mnuExit_Click);
			// 
			// menuItem4
			// 
			this.menuItem4.Index = 1;
			this.menuItem4.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.mnuProperties});
			this.menuItem4.Text = "View";
			// 
			// mnuProperties
			// 
			this.mnuProperties.Index = 0;
			this.mnuProperties.Text = "Poperties";
			this.mnuProperties.Click += new System.EventHandler(this.mnuProperties_Click);
			// 
			// menuItem9
			// 
			this.menuItem9.Index = 2;
			this.menuItem9.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.mnuRefresh,
																					  this.mnuDelete,
																					  this.menuItem3,
																					  this.mnuUserCreationWizard});
			this.menuItem9.Text = "Action";
			// 
			// mnuRefresh
			// 
			this.mnuRefresh.Index = 0;
			this.mnuRefresh.Text = "Refresh";
			this.mnuRefresh.Click += new System.EventHandler(this.mnuRefresh_Click);
			// 
			// mnuDelete
			// 
			this.mnuDelete.Index = 1;
			this.mnuDelete.Text = "Delete";
			// 
			// menuItem3
			// 
			this.menuItem3.Index = 2;
			this.menuItem3.Text = "-";
			// 
			// mnuUserCreationWizard
			// 
			this.mnuUserCreationWizard.Index = 3;
			this.mnuUserCreationWizard.Text = "User Creation Wizard";
			this.mnuUserCreationWizard.Click += new System.EventHandler(this.mnuUserCreationWizard_Click);
			// 
			// menuItem16
			// 
			this.menuItem16.Index = 3;
			this.menuItem16.Text = "About";
			// 
			// imageListAdmin
			// 
			this.imageListAdmin.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListAdmin.ImageStream")));
			this.imageListAdmin.TransparentColor = System.Drawing.Color.Transparent;
			this.imageListAdmin.Images.SetKeyName(0, "");
			this.imageListAdmin.Images.SetKeyName(1, "");
			this.imageListAdmin.Images.SetKeyName(2, "");
			this.imageListAdmin.Images.SetKeyName(3, "");
			this.imageListAdmin.Images.SetKeyName(4, "");
			this.imageListAdmin.Images.SetKeyName(5, "");
			this.imageListAdmin.Images.SetKeyName(6, "");
			this.imageListAdmin.Images.SetKeyName(7, "");
			this.imageListAdmin.Images.SetKeyName(8, "");
			this.imageListAdmin.Images.SetKeyName(9, "");
			this.imageListAdmin.Images.SetKeyName(10, "");
			this.imageListAdmin.Images.SetKeyName(11, "");
			this.imageListAdmin.Images.SetKeyName(12, "");
			this.imageListAdmin.Images.SetKeyName(13, "");
			this.imageListAdmin.Images.SetKeyName(14, "");
			this.imageListAdmin.Images.SetKeyName(15, "");
			this.imageListAdmin.Images.SetKeyName(16, "");
			this.imageListAdmin.Images.SetKeyName(17, "");
			this.imageListAdmin.Images.SetKeyName(18, "");
			this.imageListAdmin.Images.SetKeyName(19, "");
			this.imageListAdmin.Images.SetKeyName(20, "");
			this.imageListAdmin.Images.SetKeyName(21, "");
			this.imageListAdmin.Images.SetKeyName(22, "");
			this.imageListAdmin.Images.SetKeyName(23, "");
			this.imageListAdmin.Images.SetKeyName(24, "");
			this.imageListAdmin.Images.SetKeyName(25, "");
			this.imageListAdmin.Images.SetKeyName(26, "");
			this.imageListAdmin.Images.SetKeyName(27, "");
			this.imageListAdmin.Images.SetKeyName(28, "");
			this.imageListAdmin.Images.SetKeyName(29, "");
			this.imageListAdmin.Images.SetKeyName(30, "");
			this.imageListAdmin.Images.SetKeyName(31, "");
			this.imageListAdmin.Images.SetKeyName(32, "");
			// 
			// contextMenuCreateUser
			// 
			this.contextMenuCreateUser.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																								  this.mnuNewUser});
			// 
			// mnuNewUser
			// 
			this.mnuNewUser.Index = 0;
			this.mnuNewUser.Text = "New User";
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "");
			this.imageList1.Images.SetKeyName(1, "");
			this.imageList1.Images.SetKeyName(2, "");
			// 
			// statusBar1
			// 
			this.statusBar1.Location = new System.Drawing.Point(0, 398);
			this.statusBar1.Name = "statusBar1";
			this.statusBar1.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
																						  this.stsPnlUSer,
																						  this.stspnlDBName,
																						  this.stspnlDBType,
																						  this.stspnlDBPath,
																						  this.statusBarPanel1,
																						  this.stspnlDate,
																						  this.stspnlTime});
			this.statusBar1.ShowPanels = true;
			this.statusBar1.Size = new System.Drawing.Size(896, 22);
			this.statusBar1.TabIndex = 7;
			this.statusBar1.Text = "statusBar1";
			// 
			// stsPnlUSer
			// 
			this.stsPnlUSer.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
			this.stsPnlUSer.Name = "stsPnlUSer";
			this.stsPnlUSer.Width = 10;
			// 
			// stspnlDBName
			// 
			this.stspnlDBName.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
			this.stspnlDBName.Name = "stspnlDBName";
			this.stspnlDBName.Width = 10;
			// 
			// stspnlDBType
			// 
			this.stspnlDBType.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
			this.stspnlDBType.Name = "stspnlDBType";
			this.stspnlDBType.Width = 10;
			// 
			// stspnlDBPath
			// 
			this.stspnlDBPath.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
			this.stspnlDBPath.Name = "stspnlDBPath";
			this.stspnlDBPath.Width = 10;
			// 
			// statusBarPanel1
			// 
			this.statusBarPanel1.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
			this.statusBarPanel1.Name = "statusBarPanel1";
			this.statusBarPanel1.Width = 820;
			// 
			// stspnlDate
			// 
			this.stspnlDate.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
			this.stspnlDate.Name = "stspnlDate";
			this.stspnlDate.Width = 10;
			// 
			// stspnlTime
			// 
			this.stspnlTime.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
			this.stspnlTime.Name = "stspnlTime";
			this.stspnlTime.Width = 10;
			// 
			// trvMain
			// 
			this.trvMain.ContextMenu = this.contextMenuCreateUser;
			this.trvMain.Dock = System.Windows.Forms.DockStyle.Left;
			this.trvMain.Location = new System.Drawing.Point(0, 30);
			this.trvMain.Name = "trvMain";
			this.trvMain.Size = new System.Drawing.Size(200, 368);
			this.trvMain.TabIndex = 8;
			this.trvMain.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.trvMain_AfterSelect);
			this.trvMain.Click += new System.EventHandler(this.trvMain_Click);
			// 
			// splitter1
			// 
			this.splitter1.Location = new System.Drawing.Point(200, 30);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(3, 368);
			this.splitter1.TabIndex = 9;
			this.splitter1.TabStop = false;
			// 
			// pnlContainer
			// 
			this.pnlContainer.Controls.AddRange(new System.Windows.Forms.Control[] {
																					   this.panel1});
			this.pnlContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlContainer.Location = new System.Drawing.Point(203, 30);
			this.pnlContainer.Name = "pnlContainer";
			this.pnlContainer.Size = new System.Drawing.Size(693, 368);
			this.pnlContainer.TabIndex = 10;
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.SystemColors.Control;
			this.panel1.Controls.AddRange(new System.Windows.Forms.Control[] {
																				 this.pnlFull});
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(693, 368);
			this.panel1.TabIndex = 10;
			// 
			// pnlFull
			// 
			this.pnlFull.Controls.AddRange(new System.Windows.Forms.Control[] {
																				  this.listView1,
																				  this.ucContainer1});
			this.pnlFull.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlFull.Location = new System.Drawing.Point(0, 0);
			this.pnlFull.Name = "pnlFull";
			this.pnlFull.Size = new System.Drawing.Size(693, 368);
			this.pnlFull.TabIndex = 8;
			// 
			// listView1
			// 
			this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						this.columnHeader1});
			this.listView1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listView1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.listView1.Location = new System.Drawing.Point(0, 0);
			this.listView1.Name = "listView1";
			this.listView1.Size = new System.Drawing.Size(693, 368);
			this.listView1.TabIndex = 15;
			this.listView1.UseCompatibleStateImageBehavior = false;
			this.listView1.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Name";
			this.columnHeader1.Width = 337;
			// 
			// ctxtMenuUserCreation
			// 
			this.ctxtMenuUserCreation.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																								  this.mnuUserCreation});
			// 
			// mnuUserCreation
			// 
			this.mnuUserCreation.Index = 0;
			this.mnuUserCreation.Text = "User Creation Wizard";
			this.mnuUserCreation.Click += new System.EventHandler(this.mnuUserCreation_Click);
			// 
			// tlbCreateFlatFile
			// 
			this.tlbCreateFlatFile.ImageIndex = 31;
			this.tlbCreateFlatFile.Name = "tlbCreateFlatFile";
			this.tlbCreateFlatFile.Tag = "CreateFlatFile";
			this.tlbCreateFlatFile.ToolTipText = "Create flat file for name-ranges";
			// 
			// tlbExit
			// 
			this.tlbExit.ImageIndex = 25;
			this.tlbExit.Name = "tlbExit";
			this.tlbExit.Tag = "Exit";
			this.tlbExit.ToolTipText = "Exit";
			// 
			// toolBarButton3
			// 
			this.toolBarButton3.Name = "toolBarButton3";
			this.toolBarButton3.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// tlbLogOut
			// 
			this.tlbLogOut.ImageIndex = 24;
			this.tlbLogOut.Name = "tlbLogOut";
			this.tlbLogOut.Tag = "LogOut";
			this.tlbLogOut.ToolTipText = "LogOut";
			// 
			// toolBarButton5
			// 
			this.toolBarButton5.Name = "toolBarButton5";
			this.toolBarButton5.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// tlbProperties
			// 
			this.tlbProperties.ImageIndex = 26;
			this.tlbProperties.Name = "tlbProperties";
			this.tlbProperties.Tag = "Properties";
			this.tlbProperties.ToolTipText = "Properties";
			// 
			// toolBarButton4
			// 
			this.toolBarButton4.Name = "toolBarButton4";
			this.toolBarButton4.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// tlbDelete
			// 
			this.tlbDelete.ImageIndex = 27;
			this.tlbDelete.Name = "tlbDelete";
			this.tlbDelete.Tag = "Delete";
			this.tlbDelete.ToolTipText = "Delete";
			// 
			// toolBarButton2
			// 
			this.toolBarButton2.Name = "toolBarButton2";
			this.toolBarButton2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// tlbRefresh
			// 
			this.tlbRefresh.ImageIndex = 23;
			this.tlbRefresh.Name = "tlbRefresh";
			this.tlbRefresh.Tag = "Refresh";
			this.tlbRefresh.ToolTipText = "Refresh";
			// 
			// toolBarButton1
			// 
			this.toolBarButton1.Name = "toolBarButton1";
			this.toolBarButton1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// toolBar1
			// 
			this.toolBar1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.toolBar1.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																						this.toolBarButton1,
																						this.tlbRefresh,
																						this.toolBarButton2,
																						this.tlbDelete,
																						this.toolBarButton4,
																						this.tlbProperties,
																						this.toolBarButton5,
																						this.tlbLogOut,
																						this.toolBarButton3,
																						this.tlbExit,
																						this.tlbCreateFlatFile});
			this.toolBar1.DropDownArrows = true;
			this.toolBar1.ImageList = this.imageListAdmin;
			this.toolBar1.Location = new System.Drawing.Point(0, 0);
			this.toolBar1.Name = "toolBar1";
			this.toolBar1.ShowToolTips = true;
			this.toolBar1.Size = new System.Drawing.Size(896, 30);
			this.toolBar1.TabIndex = 0;
			this.toolBar1.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar1_ButtonClick);
			// 
			// ucContainer1
			// 
			this.ucContainer1.ActivePane = null;
			this.ucContainer1.BackColor = System.Drawing.SystemColors.Control;
			this.ucContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ucContainer1.Location = new System.Drawing.Point(0, 0);
			this.ucContainer1.Name = "ucContainer1";
			this.ucContainer1.Size = new System.Drawing.Size(693, 368);
			this.ucContainer1.TabIndex = 7;
			// 
			// MainWindow
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.SystemColors.AppWorkspace;
			this.ClientSize = new System.Drawing.Size(896, 420);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.pnlContainer,
																		  this.splitter1,
																		  this.trvMain,
																		  this.statusBar1,
																		  this.toolBar1});
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.IsMdiContainer = true;
			this.Menu = this.mainMenu1;
			this.Name = "MainWindow";
			this.Text = "PE-Advisor Application Manager";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Load += new System.EventHandler(this.MainWindow_Load);
			((System.ComponentModel.ISupportInitialize)(this.stsPnlUSer)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.stspnlDBName)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.stspnlDBType)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.stspnlDBPath)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.stspnlDate)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.stspnlTime)).EndInit();
			this.pnlContainer.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.pnlFull.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	

		#region LayoutLoad
		private void LoadPanels()
		{
			stspnlDate.Text = DateTime.Today.ToShortDateString();
			stspnlTime.Text = DateTime.Now.ToLongTimeString();
			// Runs from the Load event, after the constructor has set _app. The date and time are
			// captured once here and are not refreshed later.
			stsPnlUSer.Text = _app.LoggedUser;
			stspnlDBName.Text = _app.dbinfObj.DatabaseName;
			stspnlDBType.Text = _app.dbinfObj.DatabaseType.ToString();
			stspnlDBPath.Text = _app.dbinfObj.DatabaseFilePath;
			
			// Tooltips repeat the panel text, so values too long for a content-sized panel can
			// still be read on hover.
			stspnlDate.ToolTipText = DateTime.Today.ToShortDateString();
			stspnlTime.ToolTipText = DateTime.Now.ToLongTimeString();
			stsPnlUSer.ToolTipText = _app.LoggedUser;
			stspnlDBName.ToolTipText = _app.dbinfObj.DatabaseName;
			stspnlDBType.ToolTipText = _app.dbinfObj.DatabaseType.ToString();
			stspnlDBPath.ToolTipText = _app.dbinfObj.DatabaseFilePath;

		}
		#endregion

		#region Treeview creation

		/// <summary>
		/// Only leaf nodes made by AddChildNode carry a Tag, for example "Users" carries "10" and
		/// "Datasource Configuration" carries "180". The root and the five category nodes keep a
		/// null Tag, and trvMain_AfterSelect uses that to choose between loading a view and listing
		/// children.
		/// </summary>
		private void CreateNodes()
		{
			trvMain.ImageList = imageListAdmin;
			
			TreeNode PEAdminNode = new TreeNode("PE Admin Management",16 ,16);
			
			TreeNode user=CreateParentNode("Users & Roles",17);
			AddChildNode(user,"Users", "10",2);
			AddChildNode(user,"RoleTypes", "140",2);
			AddChildNode(user,"Roles", "20",2);
			AddChildNode(user,"WebUsers","170",2);

			TreeNode entity=CreateParentNode("Entities",22);
			AddChildNode(entity,"DB Tables", "30",4);
			AddChildNode(entity,"Screens", "40",4);

			TreeNode access=CreateParentNode("Access Permissions",18);
			AddChildNode(access,"Assign Roles To User", "60",19);
			AddChildNode(access,"Assign  Screens", "70",20);
			AddChildNode(access,"Assign  DB Tables", "80",21);

			
			TreeNode tools=CreateParentNode("Tools",15);
			AddChildNode(tools,"Direction & Derivation", "90",28);
			AddChildNode(tools,"Set Values", "100",29);
			AddChildNode(tools,"Graphics","110",30);
			AddChildNode(tools,"Update","120",31);
			AddChildNode(tools,"Calculate Property Values","130",32);

			TreeNode reportingServer = CreateParentNode("Reporting Server Management", 10);
			AddChildNode(reportingServer, "Datasource Configuration", "180", 10);

			trvMain.Nodes.Add(PEAdminNode);
			PEAdminNode.Nodes.Add(user);
			PEAdminNode.Nodes.Add(entity);
			PEAdminNode.Nodes.Add(access);
			PEAdminNode.Nodes.Add(tools);
			PEAdminNode.Nodes.Add(reportingServer);
	    	PEAdminNode.Expand();
		}

		/// <summary>
		/// Sets only ImageIndex, so the selected-state image falls back to the tree's default.
		/// </summary>
		private TreeNode CreateParentNode(string name,int imageindex)
		{
			TreeNode parentNode = new TreeNode(name);
			parentNode.ImageIndex = imageindex;
			return parentNode;
		}
		
		/// <summary>
		/// The string index becomes the node's Tag, which trvMain_AfterSelect later hands to
		/// ucContainer1.ActivateControl.
		/// </summary>
		private void AddChildNode(TreeNode parentNode,string childName,string index,int imageindex)
		{
			TreeNode childNode = new TreeNode(childName);
			childNode.Tag = index;
			childNode.ImageIndex = imageindex;
			parentNode.Nodes.Add(childNode);
		}

		#endregion
		 
		#region MenuCreation
		/// <summary>
		/// Inserts creation items into the View menu around its existing Properties item. Traced in
		/// order, the final list is New User(0), New Role(1), Properties(2), New DBTable(3), New
		/// Screen(4), New Web User(5), New RoleType(6). Indices 0-5 are then hidden, and
		/// trvMain_Click toggles these same positions.
		/// </summary>
		private void MenuCreation()
		{
			mainMenu1.MenuItems[1].MenuItems.Add(0,new MenuItem("New User",new EventHandler(this.mnuCreateUser_Click)));
			mainMenu1.MenuItems[1].MenuItems.Add(2,new MenuItem("New RoleType",new EventHandler(this.mnuCreateRoleType_Click)));
			mainMenu1.MenuItems[1].MenuItems.Add(1,new MenuItem("New Role",new EventHandler(this.mnuCreateRole_Click)));
			mainMenu1.MenuItems[1].MenuItems.Add(3,new MenuItem("New DBTable",new EventHandler(this.mnuCreateDBTable_Click)));
			mainMenu1.MenuItems[1].MenuItems.Add(4,new MenuItem("New Screen",new EventHandler(this.mnuCreateScreens_Click)));
			mainMenu1.MenuItems[1].MenuItems.Add(5,new MenuItem("New Web User",new EventHandler(this.mnuCreateWebUser_Click)));
			mainMenu1.MenuItems[1].MenuItems[0].Visible = false;
			mainMenu1.MenuItems[1].MenuItems[1].Visible = false;
			mainMenu1.MenuItems[1].MenuItems[2].Visible = false;
			mainMenu1.MenuItems[1].MenuItems[3].Visible = false;
			mainMenu1.MenuItems[1].MenuItems[4].Visible = false;
			mainMenu1.MenuItems[1].MenuItems[5].Visible = false;
		}
		#endregion

		/// <summary>
		/// Skips Terminate when another handler has already cancelled the close. Application.Exit
		/// also raises FormClosing, so the Exit paths reach this handler too.
		/// </summary>
		private void MainWindow_FormClosing(object sender,FormClosingEventArgs e)
		{
			if(!e.Cancel)
			{
				_app.Terminate();
			}
		}

		#region trvMain_After_Select
		/// <summary>
		/// A non-null Tag marks a leaf, whose code loads a view and hides the list. Any other node
		/// fills listView1 with its direct children, reusing their tree image indices from
		/// imageListAdmin.
		/// </summary>
		private void trvMain_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			
			this.Cursor = Cursors.WaitCursor;
			string name;
			//Check whether we are loading the GUI from the Treeview or from the ListView
			try
			{ 
				if(e.Node.Tag != null)
				{
					listView1.Visible = false;
					name = e.Node.Tag.ToString();
					ucContainer1.ActivateControl(name,null);
				}
				else
				{
					listView1.Visible = true;
					ListView childNodes = new ListView();
					listView1.Items.Clear();
					listView1.SmallImageList = imageListAdmin;
					// After selection SelectedNode is the node in e.Node, so this lists the
					// children of the node just chosen.
					foreach(TreeNode tNode in trvMain.SelectedNode.Nodes)
					{
						listView1.Items.Add(tNode.Text, tNode.ImageIndex);
					}
					name = "50";
				}
			}
			catch(Exception ex)
			{
				// Any exception from loading a view is caught here, so the cursor reset below
				// still runs.
				string errorText = ex.ToString();
			}
			this.Cursor = Cursors.Default;
		}
		#endregion

		#region TrvMain_Click
		private void trvMain_Click(object sender, System.EventArgs e)
		{
			// Selects the node under the mouse right away, so the context menu chosen below
			// matches the node that was clicked even before AfterSelect fires.
			trvMain.SelectedNode = trvMain.GetNodeAt(trvMain.PointToClient(Cursor.Position));

			if(trvMain.SelectedNode != null)
			{
				// The "Users & Roles" category gets the wizard menu. Every other node shares
				// contextMenuCreateUser, which is rebuilt on each click.
				if(trvMain.SelectedNode.Text == "Users & Roles")
					trvMain.ContextMenu = ctxtMenuUserCreation;
				else
				{
					trvMain.ContextMenu = contextMenuCreateUser;
					// Clearing first stops items from earlier clicks from building up in the
					// shared menu.
					contextMenuCreateUser.MenuItems.Clear();
					
					// Node text is compared exactly, so renaming a node in CreateNodes also needs
					// a change here. The Visible flags use the View menu positions listed at
					// MenuCreation.
					if(trvMain.SelectedNode.Text == "Users")
					{
						contextMenuCreateUser.MenuItems.Add("New User" , new EventHandler(mnuCreateUser_Click));
						mainMenu1.MenuItems[1].MenuItems[0].Visible = true;
						mainMenu1.MenuItems[1].MenuItems[1].Visible = false;
						mainMenu1.MenuItems[1].MenuItems[2].Visible = true;
						mainMenu1.MenuItems[1].MenuItems[3].Visible = false;
						mainMenu1.MenuItems[1].MenuItems[4].Visible = false;
						mainMenu1.MenuItems[1].MenuItems[5].Visible = false;
					}
					else if(trvMain.SelectedNode.Text == "Roles")
					{
						contextMenuCreateUser.MenuItems.Add("New Role" , new EventHandler(mnuCreateRole_Click));
						mainMenu1.MenuItems[1].MenuItems[0].Visible = false;
						mainMenu1.MenuItems[1].MenuItems[1].Visible = true;
						mainMenu1.MenuItems[1].MenuItems[2].Visible = true;
						mainMenu1.MenuItems[1].MenuItems[3].Visible = false;
						mainMenu1.MenuItems[1].MenuItems[4].Visible = false;
						mainMenu1.MenuItems[1].MenuItems[5].Visible = false;
					}
					else if(trvMain.SelectedNode.Text == "RoleTypes")
					{
						contextMenuCreateUser.MenuItems.Add("New RoleType" , new EventHandler(mnuCreateRoleType_Click));
						mainMenu1.MenuItems[1].MenuItems[0].Visible = false;
						mainMenu1.MenuItems[1].MenuItems[1].Visible = false;
						mainMenu1.MenuItems[1].MenuItems[2].Visible = false;
						mainMenu1.MenuItems[1].MenuItems[3].Visible = false;
						mainMenu1.MenuItems[1].MenuItems[4].Visible = false;
						mainMenu1.MenuItems[1].MenuItems[5].Visible = true;
					}
					else if(trvMain.SelectedNode.Text == "DB Tables")
					{
						contextMenuCreateUser.MenuItems.Add("Add DB Table" , new EventHandler(mnuCreateDBTable_Click));
						mainMenu1.MenuItems[1].MenuItems[0].Visible = false;
						mainMenu1.MenuItems[1].MenuItems[1].Visible = false;
						mainMenu1.MenuItems[1].MenuItems[2].Visible = false;
						mainMenu1.MenuItems[1].MenuItems[3].Visible = true;
						mainMenu1.MenuItems[1].MenuItems[4].Visible = false;
						mainMenu1.MenuItems[1].MenuItems[5].Visible = false;
						
					}
					else if(trvMain.SelectedNode.Text == "Screens")
					{
						contextMenuCreateUser.MenuItems.Add("New Screen", new EventHandler(mnuCreateScreens_Click));
						mainMenu1.MenuItems[1].MenuItems[0].Visible = false;
						mainMenu1.MenuItems[1].MenuItems[1].Visible = false;
						mainMenu1.MenuItems[1].MenuItems[2].Visible = false;
						mainMenu1.MenuItems[1].MenuItems[3].Visible = false;
						mainMenu1.MenuItems[1].MenuItems[4].Visible = true;
						mainMenu1.MenuItems[1].MenuItems[5].Visible = false;
					}
					else if(trvMain.SelectedNode.Text == "WebUsers")
					{
						contextMenuCreateUser.MenuItems.Add("New Web User", new EventHandler(mnuCreateWebUser_Click));
						mainMenu1.MenuItems[1].MenuItems[0].Visible = false;
						mainMenu1.MenuItems[1].MenuItems[1].Visible = false;
						mainMenu1.MenuItems[1].MenuItems[2].Visible = false;
						mainMenu1.MenuItems[1].MenuItems[3].Visible = false;
						mainMenu1.MenuItems[1].MenuItems[4].Visible = false;
						mainMenu1.MenuItems[1].MenuItems[5].Visible = true;
					}
					else 
					{
						mainMenu1.MenuItems[1].MenuItems[0].Visible = false;
						mainMenu1.MenuItems[1].MenuItems[1].Visible = false;
						mainMenu1.MenuItems[1].MenuItems[2].Visible = false;
						mainMenu1.MenuItems[1].MenuItems[3].Visible = false;
						mainMenu1.MenuItems[1].MenuItems[4].Visible = false;
						mainMenu1.MenuItems[1].MenuItems[5].Visible = false;
					}
				}
			}
		}
		#endregion
		#region Create  Dialogs
		/// <summary>
		/// Each handler opens its dialog modally with no owner set and ignores the dialog result.
		/// </summary>
		private void mnuCreateUser_Click(object sender, System.EventArgs e)
		{
			NewUserDialog dialog = new NewUserDialog();
			dialog.ShowDialog();
		}

		private void mnuCreateRole_Click(object sender, System.EventArgs e)
		{
			RolesDialog dialog = new RolesDialog();
			dialog.ShowDialog();
		}

		private void mnuCreateRoleType_Click(object sender, System.EventArgs e)
		{
			NewRoleTypeDialog dialog = new NewRoleTypeDialog();
			dialog.ShowDialog();
		}

		private void mnuCreateDBTable_Click(object sender, System.EventArgs e)
		{
			NewDBTableDialog dialog = new NewDBTableDialog();
			dialog.ShowDialog();
		}

		private void mnuCreateScreens_Click(object sender, System.EventArgs e)
		{
			NewScreensDialog dialog = new NewScreensDialog();
			dialog.ShowDialog();
		}

		private void mnuCreateWebUser_Click(object sender, System.EventArgs e)
		{
			CreateWebUserDialog dialog = new CreateWebUserDialog();
			dialog.ShowDialog();
		}
		#endregion
		/// <summary>
		/// Dispatches on the clicked button's Tag string, using the Tag values given in
		/// InitializeComponent. Each block tests the Tag on its own, and at most one matches.
		/// </summary>
		private void toolBar1_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			if(e.Button.Tag.ToString() == "Refresh")
			{
				ILRRUIContainer uiContainer = null;
				// Only the first control inside ucContainer1's first child is treated as the
				// active view. If none is loaded, or it does not implement ILRRUIContainer, the
				// click does nothing.
				if(ucContainer1.Controls[0].Controls.Count > 0)
				{
					uiContainer = ucContainer1.Controls[0].Controls[0] as ILRRUIContainer;
					if(uiContainer != null)
						uiContainer.Refresh();
				}
			}

			if(e.Button.Tag.ToString() == "LogOut")
			{
				//Logout implementation
				Process currentProcess = Process.GetCurrentProcess(); 
				// Logout starts a fresh copy of the executable from the startup folder, then ends
				// this one.
				string path = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "Valnoria.LightRidge.ApplicationManager.exe");
				Process newProcess = new Process();
				newProcess.StartInfo.FileName = path;
				newProcess.Start();
				// Kill ends the process at once, so FormClosing does not fire and _app.Terminate
				// is not called on this path.
				currentProcess.Kill();
			}
			if(e.Button.Tag.ToString() == "Properties")
			{
				ILRRUIContainer uiContainer = null;
				if(ucContainer1.Controls[0].Controls.Count > 0)
				{
					uiContainer = ucContainer1.Controls[0].Controls[0] as ILRRUIContainer;
					if(uiContainer != null)
						uiContainer.Properties();
				}
			}
			if(e.Button.Tag.ToString() == "Delete")
			{
				ILRRUIContainer uiContainer = null;
				if(ucContainer1.Controls[0].Controls.Count > 0)
				{
					uiContainer = ucContainer1.Controls[0].Controls[0] as ILRRUIContainer;
					if(uiContainer != null)
						uiContainer.Delete();
				}
			}
			if(e.Button.Tag.ToString() == "CreateFlatFile")
			{
				string _databaseName = _app.dbinfObj.DatabaseName.ToString();
				// The file is named after the database and written to the startup folder. The
				// false argument overwrites any earlier file rather than appending to it.
				string _flatFilesPath = Application.StartupPath +"\\" + _databaseName + "_ExcelNamedRanges.txt";
				StreamWriter streamWriter = new StreamWriter(_flatFilesPath,false);
				BELLATORModelConfiguration bellatorModelConfiguration = new BELLATORModelConfiguration();
				// The model folder comes from the configuration row whose ParamName is
				// ModelFolder. A new wrapper is built on that folder for this run.
				_app.DBManagerObj.PopulateObject(bellatorModelConfiguration,typeof(BELLATORModelConfiguration)," WHERE ParamName ='ModelFolder'");
				string path = bellatorModelConfiguration.ParamValue;
				SymExcelWrapper symExcelWrapper = new SymExcelWrapper(path);
				BELLATORExecutionEngineModels bellatorExecutionEngineModels = new BELLATORExecutionEngineModels();
				BELLATORModelConfiguration bellatorModelConfig = new BELLATORModelConfiguration();
				_app.DBManagerObj.PopulateCollection(bellatorExecutionEngineModels,false);
				_processedWorkBook.Clear();
				foreach(BELLATORExecutionEngineModel bellatorExecutionEngineModel in bellatorExecutionEngineModels)
				{
					// With models A and B using wb1 and model C using wb2, only wb1 and wb2 are
					// scanned, each once. The name is recorded before the existence check, so a
					// missing workbook is skipped only once.
					if(!_processedWorkBook.Contains(bellatorExecutionEngineModel.WorkBookName))
					{
						_processedWorkBook.Add(bellatorExecutionEngineModel.WorkBookName);
						if(!(File.Exists(symExcelWrapper.ExcelAppPath + "\\" +bellatorExecutionEngineModel.WorkBookName )))
						{
							continue;
						}
						symExcelWrapper.OpenWorkBook(bellatorExecutionEngineModel.WorkBookName);
					
						string[] allnamedRanges = symExcelWrapper.GetAllNamedRanges(bellatorExecutionEngineModel.WorkBookName,"_");
					
						// A null result skips the workbook. Otherwise each named range is written
						// on its own line.
						if(allnamedRanges == null)
						{
							continue;
						}
						if(allnamedRanges.Length > 0)
						{
							for(int i=0;i<allnamedRanges.Length;i++)
							{
								streamWriter.WriteLine(allnamedRanges[i].ToString());
							}
						}
					}
				}
				// Closing flushes the written lines to disk before the completion message appears.
				streamWriter.Close();
				MessageBox.Show("Write operation completed:");
			}

			if(e.Button.Tag.ToString() == "Exit")
				Application.Exit();
		}

		/// <summary>
		/// Same restart-and-kill sequence as the LogOut toolbar button, so the same FormClosing
		/// bypass applies.
		/// </summary>
		private void mnuLogOut_Click(object sender, System.EventArgs e)
		{
			//Logout implementation
			Process currentProcess = Process.GetCurrentProcess(); 
			string path = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "Valnoria.LightRidge.ApplicationManager.exe");
			Process newProcess = new Process();
			newProcess.StartInfo.FileName = path;
			newProcess.Start();
			currentProcess.Kill();
		}

		private void mnuExit_Click(object sender, System.EventArgs e)
		{
			Application.Exit();
		}

		/// <summary>
		/// Menu twin of the toolbar Refresh. It reaches the active view in the same way and does
		/// nothing when no view is loaded.
		/// </summary>
		private void mnuRefresh_Click(object sender, System.EventArgs e)
		{
			if(ucContainer1.Controls[0].Controls.Count > 0)
			{
				ILRRUIContainer uiContainer = null;
				uiContainer = ucContainer1.Controls[0].Controls[0] as ILRRUIContainer;
				if(uiContainer != null)
					uiContainer.Refresh();
			}
		}

		private void mnuProperties_Click(object sender, System.EventArgs e)
		{
			ILRRUIContainer uiContainer = null;
			if(ucContainer1.Controls[0].Controls.Count > 0)
			{
				uiContainer = ucContainer1.Controls[0].Controls[0] as ILRRUIContainer;
				if(uiContainer != null)
					uiContainer.Properties();
			}
		}

		private void mnuUtilitiesWizard_Click(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Returns the splash form created in the constructor.
		/// </summary>
		public SplashForm SplashDialog
		{
			get
			{
				return _frmSplash;
			}
		}

		private void MainWindow_Load(object sender, System.EventArgs e)
		{
			LoadPanels();
		}

		/// <summary>
		/// Both wizard handlers open the same wizard modally with this window as owner, from the
		/// context menu and from the Action menu respectively.
		/// </summary>
		private void mnuUserCreation_Click(object sender, System.EventArgs e)
		{
			USerCreationWizard oUserCreationWizard = new USerCreationWizard();
			oUserCreationWizard.ShowDialog(this);
		}

		private void mnuUserCreationWizard_Click(object sender, System.EventArgs e)
		{
			USerCreationWizard oUserCreationWizard = new USerCreationWizard();
			oUserCreationWizard.ShowDialog(this);
		}
	}
}
