/*
 * Loads an XML test template, shows it as a tree, and runs its test cases against business-object
 * collections and the database. Running a case first applies each TableName entry's CSV rows as
 * inserts, updates or deletes on a collection. It then optionally saves a screen object chosen by
 * ScreenID. Finally it checks each ExpectedResult entry by querying the database once per CSV row
 * and writes Passed or Failed into the Status of every TestCase with that ID in the in-memory
 * document, which the TestResult dialog then shows. Handlers share oXML, the tree (whose node Tags
 * hold the XmlNodes), oSelectedNode, _dtBatchCases and boAssembly, so a template must be browsed
 * to and loaded before selecting or performing tests. Batches are lists of test case IDs that
 * CreateBatch copies into a BatchTestCase element and saves back to the template file, while the
 * generate, validate and create-data buttons work on template files directly.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.Reflection;
using Valnoria.BusinessObjects;
using System.IO;

namespace Valnoria.LightRidge.PEAdvisor.TestAutomation
{
	public class FunctionTest : System.Windows.Forms.Form
	{
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txtTestTemplate;
		private System.Windows.Forms.Button btnBrowse;
		private System.Windows.Forms.Button btnLoad;
		private System.Windows.Forms.Panel pnlMain;
		private System.Windows.Forms.Panel pnlLocation;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.Panel pnlTestScenarios;
		private System.Windows.Forms.Panel pnlTreeview;
		private System.Windows.Forms.TreeView treeView1;
		private System.Windows.Forms.Panel pnlTestDetails;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label lblTestID;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox txtCondition;
		private System.Windows.Forms.TextBox txtScreenName;
		private System.Windows.Forms.TextBox txtTestID;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox txtScreenID;
		private System.Windows.Forms.CheckBox chkUseTestSequence;
		private System.Windows.Forms.DataGrid dgTestCases;
		private System.Windows.Forms.Label lblBatchDesc;
		private System.Windows.Forms.Splitter splitter3;
		private System.Windows.Forms.Splitter splitter2;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Button btnValidate;
		private System.Windows.Forms.Button btnBatchTest;
		private System.Windows.Forms.Button btnGenerateXML;
		private System.Windows.Forms.Button btnPerformTest;
		private System.Windows.Forms.Button btnGenerateDataFiles;
		/// <summary>
		/// Application object read from AppDomain data in the constructor; its DBManagerObj runs
		/// the verification queries and populates and commits collections.
		/// </summary>
		private Valnoria.LightRidge.PEAdvisor.BELLATORApp _bellatorApp;
		private System.ComponentModel.Container components = null;
		
		/// <summary>
		/// Tree node the Perform button acts on; set only by treeView1_AfterSelect and cleared to
		/// null there when the selection is not a test case or when batch mode is checked.
		/// </summary>
		private TreeNode oSelectedNode = null;
		/// <summary>
		/// Assembly that holds the business-object model; assigned in FunctionTest_Load and used to
		/// resolve CollectionName types and to enumerate types when generating XML.
		/// </summary>
		Assembly boAssembly = null;
		/// <summary>
		/// The loaded template; test runs change Status values in it and CreateBatch adds
		/// BatchTestCase elements to it before saving it back to disk.
		/// </summary>
		XmlDocument oXML = new XmlDocument();
		/// <summary>
		/// Test cases of the current batch, with the test case ID in column 0; filled either by
		/// CreateDataSource or by the BatchTestCase dialog, and also bound to dgTestCases.
		/// </summary>
		DataTable _dtBatchCases = null;
		/// <summary>
		/// Kept after the checkbox handler shows it so that Define Batch can call CreateBatch again
		/// with the same batch name and sequence.
		/// </summary>
		SaveBatch frmSaveBatch = null;

		#region Constructor
		public FunctionTest()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// The "as" cast yields null when no "AppObject" entry exists or it is of another type,
			// so database work fails later rather than here.
			_bellatorApp = (System.AppDomain.CurrentDomain.GetData("AppObject")) as        Valnoria.LightRidge.PEAdvisor.BELLATORApp;
		}
		#endregion

		#region Dispose
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed components are released when called from Dispose(); base.Dispose runs
			// in both cases.
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Designer Generated Code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.label1 = new System.Windows.Forms.Label();
			this.txtTestTemplate = new System.Windows.Forms.TextBox();
			this.btnBrowse = new System.Windows.Forms.Button();
			this.btnLoad = new System.Windows.Forms.Button();
			this.pnlMain = new System.Windows.Forms.Panel();
			this.pnlTestScenarios = new System.Windows.Forms.Panel();
			this.pnlTestDetails = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.btnValidate = new System.Windows.Forms.Button();
			this.btnBatchTest = new System.Windows.Forms.Button();
			this.btnGenerateXML = new System.Windows.Forms.Button();
			this.btnPerformTest = new System.Windows.Forms.Button();
			this.splitter2 = new System.Windows.Forms.Splitter();
			this.panel1 = new System.Windows.Forms.Panel();
			this.splitter3 = new System.Windows.Forms.Splitter();
			this.lblBatchDesc = new System.Windows.Forms.Label();
			this.dgTestCases = new System.Windows.Forms.DataGrid();
			this.txtScreenID = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.txtCondition = new System.Windows.Forms.TextBox();
			this.txtScreenName = new System.Windows.Forms.TextBox();
			this.txtTestID = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.lblTestID = new System.Windows.Forms.Label();
			this.pnlTreeview = new System.Windows.Forms.Panel();
			this.treeView1 = new System.Windows.Forms.TreeView();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.pnlLocation = new System.Windows.Forms.Panel();
			this.chkUseTestSequence = new System.Windows.Forms.CheckBox();
			this.btnGenerateDataFiles = new System.Windows.Forms.Button();
			this.pnlMain.SuspendLayout();
			this.pnlTestScenarios.SuspendLayout();
			this.pnlTestDetails.SuspendLayout();
			this.panel2.SuspendLayout();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgTestCases)).BeginInit();
			this.pnlTreeview.SuspendLayout();
			this.pnlLocation.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.Location = new System.Drawing.Point(8, 12);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(144, 24);
			this.label1.TabIndex = 0;
			this.label1.Text = "Select Test Template";
			// 
			// txtTestTemplate
			// 
			this.txtTestTemplate.BackColor = System.Drawing.Color.OldLace;
			this.txtTestTemplate.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtTestTemplate.Location = new System.Drawing.Point(160, 12);
			this.txtTestTemplate.Name = "txtTestTemplate";
			this.txtTestTemplate.Size = new System.Drawing.Size(392, 20);
			this.txtTestTemplate.TabIndex = 1;
			this.txtTestTemplate.Text = "";
			// 
			// btnBrowse
			// 
			this.btnBrowse.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.btnBrowse.BackColor = System.Drawing.SystemColors.Control;
			this.btnBrowse.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnBrowse.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnBrowse.Location = new System.Drawing.Point(560, 11);
			this.btnBrowse.Name = "btnBrowse";
			this.btnBrowse.TabIndex = 2;
			this.btnBrowse.Text = "Br&owse";
			this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
			// 
			// btnLoad
			// 
			this.btnLoad.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.btnLoad.BackColor = System.Drawing.SystemColors.Control;
			this.btnLoad.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnLoad.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnLoad.Location = new System.Drawing.Point(640, 11);
			this.btnLoad.Name = "btnLoad";
			this.btnLoad.Size = new System.Drawing.Size(136, 23);
			this.btnLoad.TabIndex = 3;
			this.btnLoad.Text = "&Load Test Scenario";
			this.btnLoad.Click += new System.EventHandler(this.btnLoad_Click);
			// 
			// pnlMain
			// 
			this.pnlMain.Controls.Add(this.pnlTestScenarios);
			this.pnlMain.Controls.Add(this.splitter1);
			this.pnlMain.Controls.Add(this.pnlLocation);
			this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlMain.Location = new System.Drawing.Point(0, 0);
			this.pnlMain.Name = "pnlMain";
			this.pnlMain.Size = new System.Drawing.Size(786, 584);
			this.pnlMain.TabIndex = 4;
			// 
			// pnlTestScenarios
			// 
			this.pnlTestScenarios.Controls.Add(this.pnlTestDetails);
			this.pnlTestScenarios.Controls.Add(this.pnlTreeview);
			this.pnlTestScenarios.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlTestScenarios.Location = new System.Drawing.Point(0, 66);
			this.pnlTestScenarios.Name = "pnlTestScenarios";
			this.pnlTestScenarios.Size = new System.Drawing.Size(786, 518);
			this.pnlTestScenarios.TabIndex = 6;
			// 
			// pnlTestDetails
			// 
			this.pnlTestDetails.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pnlTestDetails.Controls.Add(this.panel2);
			this.pnlTestDetails.Controls.Add(this.splitter2);
			this.pnlTestDetails.Controls.Add(this.panel1);
			this.pnlTestDetails.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlTestDetails.Location = new System.Drawing.Point(280, 0);
			this.pnlTestDetails.Name = "pnlTestDetails";
			this.pnlTestDetails.Size = new System.Drawing.Size(506, 518);
			this.pnlTestDetails.TabIndex = 1;
			// 
			// panel2
			// 
			this.panel2.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.panel2.Controls.Add(this.btnGenerateDataFiles);
			this.panel2.Controls.Add(this.btnValidate);
			this.panel2.Controls.Add(this.btnBatchTest);
			this.panel2.Controls.Add(this.btnGenerateXML);
			this.panel2.Controls.Add(this.btnPerformTest);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(0, 458);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(504, 58);
			this.panel2.TabIndex = 4;
			// 
			// btnValidate
			// 
			this.btnValidate.BackColor = System.Drawing.SystemColors.Control;
			this.btnValidate.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnValidate.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnValidate.Location = new System.Drawing.Point(112, 24);
			this.btnValidate.Name = "btnValidate";
			this.btnValidate.Size = new System.Drawing.Size(88, 23);
			this.btnValidate.TabIndex = 5;
			this.btnValidate.Text = "&Validate XML";
			this.btnValidate.Click += new System.EventHandler(this.btnValidate_Click);
			// 
			// btnBatchTest
			// 
			this.btnBatchTest.BackColor = System.Drawing.SystemColors.Control;
			this.btnBatchTest.Enabled = false;
			this.btnBatchTest.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnBatchTest.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnBatchTest.Location = new System.Drawing.Point(304, 24);
			this.btnBatchTest.Name = "btnBatchTest";
			this.btnBatchTest.Size = new System.Drawing.Size(96, 23);
			this.btnBatchTest.TabIndex = 3;
			this.btnBatchTest.Text = "Define &Batch";
			this.btnBatchTest.Click += new System.EventHandler(this.btnBatchTest_Click);
			// 
			// btnGenerateXML
			// 
			this.btnGenerateXML.BackColor = System.Drawing.SystemColors.Control;
			this.btnGenerateXML.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnGenerateXML.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnGenerateXML.Location = new System.Drawing.Point(8, 24);
			this.btnGenerateXML.Name = "btnGenerateXML";
			this.btnGenerateXML.Size = new System.Drawing.Size(96, 23);
			this.btnGenerateXML.TabIndex = 2;
			this.btnGenerateXML.Text = "&Generate XML";
			this.btnGenerateXML.Click += new System.EventHandler(this.btnGenerateXML_Click);
			// 
			// btnPerformTest
			// 
			this.btnPerformTest.BackColor = System.Drawing.SystemColors.Control;
			this.btnPerformTest.Enabled = false;
			this.btnPerformTest.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnPerformTest.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnPerformTest.Location = new System.Drawing.Point(408, 24);
			this.btnPerformTest.Name = "btnPerformTest";
			this.btnPerformTest.Size = new System.Drawing.Size(88, 23);
			this.btnPerformTest.TabIndex = 0;
			this.btnPerformTest.Text = "&Perform Test";
			this.btnPerformTest.Click += new System.EventHandler(this.btnPerformTest_Click);
			// 
			// splitter2
			// 
			this.splitter2.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitter2.Location = new System.Drawing.Point(0, 456);
			this.splitter2.Name = "splitter2";
			this.splitter2.Size = new System.Drawing.Size(504, 2);
			this.splitter2.TabIndex = 2;
			this.splitter2.TabStop = false;
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.panel1.Controls.Add(this.splitter3);
			this.panel1.Controls.Add(this.lblBatchDesc);
			this.panel1.Controls.Add(this.dgTestCases);
			this.panel1.Controls.Add(this.txtScreenID);
			this.panel1.Controls.Add(this.label4);
			this.panel1.Controls.Add(this.txtCondition);
			this.panel1.Controls.Add(this.txtScreenName);
			this.panel1.Controls.Add(this.txtTestID);
			this.panel1.Controls.Add(this.label3);
			this.panel1.Controls.Add(this.label2);
			this.panel1.Controls.Add(this.lblTestID);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(504, 456);
			this.panel1.TabIndex = 1;
			// 
			// splitter3
			// 
			this.splitter3.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.splitter3.Location = new System.Drawing.Point(0, 156);
			this.splitter3.Name = "splitter3";
			this.splitter3.Size = new System.Drawing.Size(504, 4);
			this.splitter3.TabIndex = 11;
			this.splitter3.TabStop = false;
			// 
			// lblBatchDesc
			// 
			this.lblBatchDesc.BackColor = System.Drawing.Color.OldLace;
			this.lblBatchDesc.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.lblBatchDesc.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblBatchDesc.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblBatchDesc.Location = new System.Drawing.Point(0, 160);
			this.lblBatchDesc.Name = "lblBatchDesc";
			this.lblBatchDesc.Size = new System.Drawing.Size(504, 16);
			this.lblBatchDesc.TabIndex = 10;
			this.lblBatchDesc.Text = "Test Cases In The Selected Batch";
			this.lblBatchDesc.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblBatchDesc.Visible = false;
			// 
			// dgTestCases
			// 
			this.dgTestCases.AlternatingBackColor = System.Drawing.Color.WhiteSmoke;
			this.dgTestCases.BackColor = System.Drawing.Color.Gainsboro;
			this.dgTestCases.BackgroundColor = System.Drawing.Color.DarkGray;
			this.dgTestCases.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.dgTestCases.CaptionBackColor = System.Drawing.Color.DarkKhaki;
			this.dgTestCases.CaptionFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.dgTestCases.CaptionForeColor = System.Drawing.Color.Black;
			this.dgTestCases.CaptionVisible = false;
			this.dgTestCases.DataMember = "";
			this.dgTestCases.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.dgTestCases.FlatMode = true;
			this.dgTestCases.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.dgTestCases.ForeColor = System.Drawing.Color.Black;
			this.dgTestCases.GridLineColor = System.Drawing.Color.Silver;
			this.dgTestCases.HeaderBackColor = System.Drawing.Color.DimGray;
			this.dgTestCases.HeaderFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.dgTestCases.HeaderForeColor = System.Drawing.Color.White;
			this.dgTestCases.LinkColor = System.Drawing.Color.DarkSlateBlue;
			this.dgTestCases.Location = new System.Drawing.Point(0, 176);
			this.dgTestCases.Name = "dgTestCases";
			this.dgTestCases.ParentRowsBackColor = System.Drawing.Color.LightGray;
			this.dgTestCases.ParentRowsForeColor = System.Drawing.Color.DimGray;
			this.dgTestCases.PreferredColumnWidth = 190;
			this.dgTestCases.PreferredRowHeight = 20;
			this.dgTestCases.ReadOnly = true;
			this.dgTestCases.RowHeaderWidth = 20;
			this.dgTestCases.SelectionBackColor = System.Drawing.Color.NavajoWhite;
			this.dgTestCases.SelectionForeColor = System.Drawing.Color.Black;
			this.dgTestCases.Size = new System.Drawing.Size(504, 280);
			this.dgTestCases.TabIndex = 9;
			this.dgTestCases.Visible = false;
			this.dgTestCases.MouseUp += new System.Windows.Forms.MouseEventHandler(this.dgTestCases_MouseUp);
			// 
			// txtScreenID
			// 
			this.txtScreenID.BackColor = System.Drawing.Color.OldLace;
			this.txtScreenID.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtScreenID.Enabled = false;
			this.txtScreenID.Location = new System.Drawing.Point(120, 80);
			this.txtScreenID.Name = "txtScreenID";
			this.txtScreenID.Size = new System.Drawing.Size(40, 20);
			this.txtScreenID.TabIndex = 8;
			this.txtScreenID.Text = "";
			// 
			// label4
			// 
			this.label4.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label4.Location = new System.Drawing.Point(16, 80);
			this.label4.Name = "label4";
			this.label4.TabIndex = 7;
			this.label4.Text = "Screen ID";
			// 
			// txtCondition
			// 
			this.txtCondition.BackColor = System.Drawing.Color.OldLace;
			this.txtCondition.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtCondition.Enabled = false;
			this.txtCondition.Location = new System.Drawing.Point(120, 112);
			this.txtCondition.Name = "txtCondition";
			this.txtCondition.Size = new System.Drawing.Size(40, 20);
			this.txtCondition.TabIndex = 6;
			this.txtCondition.Text = "";
			// 
			// txtScreenName
			// 
			this.txtScreenName.BackColor = System.Drawing.Color.OldLace;
			this.txtScreenName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtScreenName.Enabled = false;
			this.txtScreenName.Location = new System.Drawing.Point(120, 48);
			this.txtScreenName.Name = "txtScreenName";
			this.txtScreenName.Size = new System.Drawing.Size(304, 20);
			this.txtScreenName.TabIndex = 5;
			this.txtScreenName.Text = "";
			// 
			// txtTestID
			// 
			this.txtTestID.BackColor = System.Drawing.Color.OldLace;
			this.txtTestID.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtTestID.Enabled = false;
			this.txtTestID.Location = new System.Drawing.Point(120, 16);
			this.txtTestID.Name = "txtTestID";
			this.txtTestID.Size = new System.Drawing.Size(304, 20);
			this.txtTestID.TabIndex = 4;
			this.txtTestID.Text = "";
			// 
			// label3
			// 
			this.label3.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label3.Location = new System.Drawing.Point(16, 112);
			this.label3.Name = "label3";
			this.label3.TabIndex = 2;
			this.label3.Text = "Test Operation";
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label2.Location = new System.Drawing.Point(16, 48);
			this.label2.Name = "label2";
			this.label2.TabIndex = 1;
			this.label2.Text = "Screen Name";
			// 
			// lblTestID
			// 
			this.lblTestID.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblTestID.Location = new System.Drawing.Point(16, 16);
			this.lblTestID.Name = "lblTestID";
			this.lblTestID.TabIndex = 0;
			this.lblTestID.Text = "Test Case ID";
			// 
			// pnlTreeview
			// 
			this.pnlTreeview.Controls.Add(this.treeView1);
			this.pnlTreeview.Dock = System.Windows.Forms.DockStyle.Left;
			this.pnlTreeview.Location = new System.Drawing.Point(0, 0);
			this.pnlTreeview.Name = "pnlTreeview";
			this.pnlTreeview.Size = new System.Drawing.Size(280, 518);
			this.pnlTreeview.TabIndex = 0;
			// 
			// treeView1
			// 
			this.treeView1.BackColor = System.Drawing.SystemColors.Window;
			this.treeView1.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.treeView1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.treeView1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.treeView1.ForeColor = System.Drawing.SystemColors.ActiveCaption;
			this.treeView1.ImageIndex = -1;
			this.treeView1.Location = new System.Drawing.Point(0, 0);
			this.treeView1.Name = "treeView1";
			this.treeView1.SelectedImageIndex = -1;
			this.treeView1.Size = new System.Drawing.Size(280, 518);
			this.treeView1.TabIndex = 0;
			this.treeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterSelect);
			// 
			// splitter1
			// 
			this.splitter1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitter1.Location = new System.Drawing.Point(0, 64);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(786, 2);
			this.splitter1.TabIndex = 5;
			this.splitter1.TabStop = false;
			// 
			// pnlLocation
			// 
			this.pnlLocation.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.pnlLocation.Controls.Add(this.chkUseTestSequence);
			this.pnlLocation.Controls.Add(this.btnBrowse);
			this.pnlLocation.Controls.Add(this.btnLoad);
			this.pnlLocation.Controls.Add(this.label1);
			this.pnlLocation.Controls.Add(this.txtTestTemplate);
			this.pnlLocation.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlLocation.Location = new System.Drawing.Point(0, 0);
			this.pnlLocation.Name = "pnlLocation";
			this.pnlLocation.Size = new System.Drawing.Size(786, 64);
			this.pnlLocation.TabIndex = 4;
			// 
			// chkUseTestSequence
			// 
			this.chkUseTestSequence.BackColor = System.Drawing.Color.Transparent;
			this.chkUseTestSequence.Enabled = false;
			this.chkUseTestSequence.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.chkUseTestSequence.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.chkUseTestSequence.Location = new System.Drawing.Point(8, 40);
			this.chkUseTestSequence.Name = "chkUseTestSequence";
			this.chkUseTestSequence.Size = new System.Drawing.Size(184, 24);
			this.chkUseTestSequence.TabIndex = 4;
			this.chkUseTestSequence.Text = "Run Test As Batch Test Case ";
			this.chkUseTestSequence.CheckedChanged += new System.EventHandler(this.chkUseTestSequence_CheckedChanged);
			// 
			// btnGenerateDataFiles
			// 
			this.btnGenerateDataFiles.BackColor = System.Drawing.SystemColors.Control;
			this.btnGenerateDataFiles.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnGenerateDataFiles.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnGenerateDataFiles.Location = new System.Drawing.Point(208, 24);
			this.btnGenerateDataFiles.Name = "btnGenerateDataFiles";
			this.btnGenerateDataFiles.Size = new System.Drawing.Size(88, 23);
			this.btnGenerateDataFiles.TabIndex = 6;
			this.btnGenerateDataFiles.Text = "Cr&eate Data";
			this.btnGenerateDataFiles.Click += new System.EventHandler(this.btnGenerateDataFiles_Click);
			// 
			// FunctionTest
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.ClientSize = new System.Drawing.Size(786, 584);
			this.Controls.Add(this.pnlMain);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Name = "FunctionTest";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "FunctionTest";
			this.Load += new System.EventHandler(this.FunctionTest_Load);
			this.pnlMain.ResumeLayout(false);
			this.pnlTestScenarios.ResumeLayout(false);
			this.pnlTestDetails.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dgTestCases)).EndInit();
			this.pnlTreeview.ResumeLayout(false);
			this.pnlLocation.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		
		#region Private Methods
		/// <summary>
		/// Rebuilds the whole tree from oXML's root element, so it must run again after any change
		/// to the document's structure. Each tree node's Tag holds its XmlNode, and the handlers
		/// read those Tags back.
		/// </summary>
		private void RenderTreeView()
		{
			treeView1.SuspendLayout();
			// Sorting orders siblings by their text rather than by document order, so batch and
			// single-case searches over Nodes[0].Nodes see cases in alphabetical order.
			treeView1.Sorted = true;
			treeView1.Nodes.Clear();

			// The root node is created by hand because DisplayTree only adds children below the
			// node it is given.
			TreeNode tnav = new TreeNode();
			tnav.Tag=oXML.DocumentElement;
			tnav.Text=oXML.DocumentElement.Name;
			tnav.Expand();
			DisplayTree(oXML.DocumentElement, tnav);
			treeView1.Nodes.Add(tnav);

			treeView1.ResumeLayout(true);
		}
		/// <summary>
		/// Recursively adds one tree node per child of node under tnav. A node with children is
		/// labelled with its name plus its first child's text, so
		/// &lt;TestCase&gt;&lt;ID&gt;Pump_001&lt;/ID&gt;…&lt;/TestCase&gt; shows as
		/// "TestCase[Pump_001]" and &lt;ID&gt;Pump_001&lt;/ID&gt; shows as "ID[Pump_001]". Text
		/// nodes have no children and show their name, "#text".
		/// </summary>
		private void DisplayTree (XmlNode node, TreeNode tnav)
		{
			if (node.HasChildNodes)
			{
				// The parameter is reused as the sibling cursor; the recursive call below receives
				// the current child.
				node = node.FirstChild;
				while(node != null)
				{
					TreeNode x = new TreeNode();
					// Batch elements are coloured so they stand out from plain test cases in the
					// sorted list.
					if(node.Name.Equals("BatchTestCase"))
						x.ForeColor = Color.Maroon;
					if(node.ChildNodes.Count > 0)
						x.Text = node.Name + "[" + node.ChildNodes.Item(0).InnerText + "]";
					else
						x.Text = node.Name;
					x.Tag = node;
					DisplayTree (node, x);
					tnav.Nodes.Add(x);
					node = node.NextSibling;
				}
			}
		}
		/// <summary>
		/// Runs every ExpectedResult/TableName check of a test case. Only "F" entries with a
		/// non-empty Path query the database; "T" entries show a message, and other source codes
		/// are skipped, which leaves Status unchanged.
		/// </summary>
		private void VerifyTestResults(XmlNode oNode)
		{
			string sTestID = oNode.SelectSingleNode("ID").InnerText;
			XmlNodeList nlExpectedResults = oNode.SelectNodes("ExpectedResult/TableName");
			foreach (XmlNode currElement in nlExpectedResults)
			{ 
				string sSourceOfValue = currElement.SelectSingleNode("SourceOfValue").InnerText;
				switch(sSourceOfValue)
				{
					case "F":
						string sFName = currElement.SelectSingleNode("Path").InnerText;
						if(sFName != "")
							VerifyFromFlatFile(oNode, currElement, sFName, sTestID);
						break;
					case "T":
						UserTextInput(currElement);
						break;
				}
			}
		}
		/// <summary>
		/// Checks one expected-result table against its CSV file. Column 0 of each row is a flag
		/// and the rest are values matched by position to the Fields/Field names. For example, with
		/// fields Id, Code and row N,10,abc it runs "SELECT 1  FROM T WHERE Id = '10' AND Code =
		/// 'abc'". On an "N" row, reading any record is a mismatch. On a "Y" row, a null reader is
		/// a mismatch. The first mismatch stops the scan. When the Name element is absent, no query
		/// runs and the case is marked Passed.
		/// </summary>
		private void VerifyFromFlatFile(XmlNode oParentElement, XmlNode oCurrElement, string sFName, string sTestID)
		{
			string sWhereClause = "";
			string sSelectClause = "SELECT 1 ";
			string sFromClause = "";
			bool bMismatchFound = false;
			if(oCurrElement.SelectSingleNode("Name") != null)
			{
				sFromClause = " FROM " + oCurrElement.SelectSingleNode("Name").InnerText;

				using(CSVParser csvParser = new CSVParser(sFName))
				{
					string sValue;
					string[] row;
					
					// The loop reads rows until GetCSVLine returns null; the using block disposes
					// the parser even when a query throws.
					while ( (row = csvParser.GetCSVLine()) != null)
					{
						System.Text.StringBuilder sQuery = new System.Text.StringBuilder (2000);
						sQuery.Append(sSelectClause);
						sQuery.Append(sFromClause);

						int nColumns = row.Length;
						int nFieldCount = 0;
						string actionToPerform = row[0].ToString();
						XmlNodeList oXMLNodeList = oCurrElement.SelectSingleNode("Fields").SelectNodes("Field");
						// Field names are taken by position starting at 0 while values start at
						// column 1, so the loop consumes at most nColumns-1 fields.
						for(int i=1; i < nColumns; i++)
						{
							// Single quotes are doubled so that a value such as O'Neil stays
							// inside its SQL string literal.
							sValue = row[i].ToString().Replace("'", "''");
							XmlNode oXMLNode = oXMLNodeList[nFieldCount];
							string sFieldName = oXMLNode.SelectSingleNode("Name").InnerText;
							if(sWhereClause.Equals(""))
								sWhereClause = " WHERE " + sFieldName + " = '" + sValue + "'";
							else 
								sWhereClause = sWhereClause + " AND " + sFieldName + " = '" + sValue + "'";
							nFieldCount++;
							if(nFieldCount+1 == nColumns)
								break;
						}
						sQuery.Append(sWhereClause);
						// The clause is reset for each row, so every row's query holds only that
						// row's own conditions.
						sWhereClause="";
					
						System.Data.IDataReader idReader = 
							_bellatorApp.DBManagerObj.DataAdapterObj.GetDataReader(sQuery.ToString());
						if(idReader != null)
						{
							while(idReader.Read())
							{
								if(actionToPerform.Equals("N"))
								{
									bMismatchFound = true;
									break;
								}
							}
							// The reader is closed before the next row's query is issued, even
							// when the loop above stopped early.
							idReader.Close();
						}
						else
						{
							if(actionToPerform.Equals("Y"))
								bMismatchFound = true;
						}
						if(bMismatchFound)
							break;
					}
				}
			}
			
			// Every TestCase with this ID anywhere in the document is updated, including copies
			// stored inside BatchTestCase elements, so a batch and its source case always show the
			// same Status.
			XmlNodeList nlTestCase = oXML.SelectNodes("//TestCase[ID = '" + sTestID + "']" );
			if(bMismatchFound)
			{
				foreach ( XmlNode testStatus in nlTestCase )
				{
					testStatus.SelectSingleNode("Status").InnerText = "Failed";
				}
			}
			else
			{
				foreach ( XmlNode testStatus in nlTestCase )
				{
					testStatus.SelectSingleNode("Status").InnerText = "Passed";                        
				}
			}
		}
		
		/// <summary>
		/// Applies the data changes of one test case node, taken from the tree node's Tag.
		/// Condition holds the operation code ("I", "U" or "D"), and Model defaults to "true" when
		/// the element is absent, which sends OperateFromFlatFile down the in-place model path.
		/// </summary>
		private void CreateTestForCondition(TreeNode oTNode)
		{
			XmlNode oNode = oTNode.Tag as XmlNode;
			XmlNodeList nlTableNames = oNode.SelectNodes("TableName");
			string sOperation = oNode.SelectSingleNode("Condition").InnerText;
			string sModel = "true";
			if(oNode.SelectSingleNode("Model") != null)
			{
				sModel = oNode.SelectSingleNode("Model").InnerText;
			}

			foreach(XmlNode currElement in nlTableNames)
			{
				string sSourceOfValue = currElement.SelectSingleNode("SourceOfValue").InnerText;
				switch(sSourceOfValue)
				{
					case "F":
						string sFName = currElement.SelectSingleNode("Path").InnerText;
						if(sFName != "")
							OperateFromFlatFile(currElement, sFName, sOperation,sModel);
						break;
					case "T":
						UserTextInput(currElement);
						break;
				}
			}
		}

		/// <summary>
		/// Applies one CSV file to a collection. It first looks for a property on the
		/// business-object model type whose type name equals CollectionName, and reads it with a
		/// null target, as a static property. When none is found and Model is "false", it creates
		/// and populates a fresh collection and commits its changes at the end. When none is found
		/// and Model is anything else, nothing is changed.
		/// </summary>
		private void OperateFromFlatFile(XmlNode oCurrElement, string sFName, string sOperation, string sModel)
		{
			CustomCollection oCustomColl = null;
			string sPrimaryKey= "";
			object oBoClass = null;
			object[] args = null;
			bool bCommitChanges = false;
			// Without a PrimaryKey element the key stays empty, GetProperty("") finds nothing, and
			// update and delete rows then match no item.
			if(oCurrElement.SelectSingleNode("PrimaryKey") != null)
				sPrimaryKey = oCurrElement.SelectSingleNode("PrimaryKey").InnerText;
			
			PropertyInfo[] oPropInfo = (typeof(Valnoria.LightRidge.BusinessObjects.BELLATORModel)).GetProperties();
			XmlNodeList oXMLNodeList = oCurrElement.SelectSingleNode("Fields").SelectNodes("Field");
			foreach(PropertyInfo obj in oPropInfo)
			{
				Type propertyInfoType = obj.PropertyType;
				if(propertyInfoType.ToString() == oCurrElement.SelectSingleNode("CollectionName").InnerText)
				{
					oCustomColl = obj.GetValue(oBoClass,args) as CustomCollection;
				}
			}
			// Only a collection created here is committed; a collection taken from the model is
			// edited in place without a commit.
			if(oCustomColl == null)
			{
				if(sModel.Equals("false"))
				{
					oCustomColl =  Activator.CreateInstance(boAssembly.GetType(oCurrElement.SelectSingleNode("CollectionName").InnerText)) as CustomCollection;
					_bellatorApp.DBManagerObj.PopulateCollection(oCustomColl, false);
					bCommitChanges = true;
				}
				else
				{
					bCommitChanges = false;
				}
			}
			if(oCustomColl != null)
			{
				CSVParser csvParser = new CSVParser(sFName);
				try
				{ 
					string sValue ="";
					string[] row;
					while ( (row = csvParser.GetCSVLine()) != null)
					{
						int nColumns = row.Length;
						// Operation codes other than I, U and D still consume the file but change
						// nothing.
						switch(sOperation)
						{
							case "I":
								BaseObject oNewObject;
								oNewObject = FillValues(nColumns,oCurrElement,row,oCustomColl);
								oCustomColl.Add(oNewObject);
								break;
							case "U":
								BaseObject oEditObject;
								oEditObject = FillValues(nColumns,oCurrElement,row,oCustomColl);
								sValue = "";
								// Updates the first item whose primary-key text equals the row's.
								// Only the listed fields whose text differs are copied, so
								// unchanged properties are left alone.
								foreach ( BaseObject obj in oCustomColl)
								{
									if(obj.GetType().GetProperty(sPrimaryKey) != null)
									{
										if(oEditObject.GetType().GetProperty(sPrimaryKey) != null)
										{
											string objValue = obj.GetType().GetProperty(sPrimaryKey).GetValue(obj, null).ToString();
											string newValue = oEditObject.GetType().GetProperty(sPrimaryKey).GetValue(oEditObject, null).ToString();
											if(newValue == objValue)
											{
												foreach ( XmlNode ox in oXMLNodeList )
												{
													sValue = ox.SelectSingleNode("Name").InnerText;
													if(obj.GetType().GetProperty(sValue) != null)
													{
														string sOldValue = (obj.GetType().GetProperty(sValue).GetValue(obj, null) == null)? "":obj.GetType().GetProperty(sValue).GetValue(obj, null).ToString();
														string sNewValue = (oEditObject.GetType().GetProperty(sValue).GetValue(oEditObject, null) == null)?"":oEditObject.GetType().GetProperty(sValue).GetValue(oEditObject, null).ToString();
														if(sOldValue != sNewValue )
														{
															obj.GetType().GetProperty(sValue).SetValue(obj,oEditObject.GetType().GetProperty(sValue).GetValue(oEditObject, null),null);
														}
													}
												}
												break;
											}
										}
									}
								}
								break;
							case "D":
								BaseObject oDeleteObject;
								oDeleteObject = FillValues(nColumns,oCurrElement,row,oCustomColl);
								sValue = "";
								foreach ( BaseObject obj in oCustomColl)
								{
									if(obj.GetType().GetProperty(sPrimaryKey) != null)
									{
										if(oDeleteObject.GetType().GetProperty(sPrimaryKey) != null)
										{
											string objValue = obj.GetType().GetProperty(sPrimaryKey).GetValue(obj, null).ToString();
											string newValue = oDeleteObject.GetType().GetProperty(sPrimaryKey).GetValue(oDeleteObject, null).ToString();
											if(newValue == objValue)
											{
												// The loop breaks right after Remove, so the
												// collection's enumerator is never advanced after it
												// has been modified.
												oCustomColl.Remove(obj);
												break;
											}

										}
									}
								}
								break;
						}
					}
				}
				finally
				{
					if(csvParser != null)
						csvParser.Dispose();
				}
			}
			// The message appears before CommitCollection runs, and only the collection's pending
			// changes are passed to it.
			if(bCommitChanges)
			{
				MessageBox.Show("Save started for " + oCurrElement.SelectSingleNode("CollectionName").InnerText + ". The changes will be visible \r\n On either of the following options: \r\n a) Logout \r\n b) Reconnect \r\n c) Restart PE-Advisor");
				_bellatorApp.DBManagerObj.CommitCollection(oCustomColl.GetChanges());
			}
		}
		
		/// <summary>
		/// Builds a new item of the collection's ItemType from one CSV row by mapping every column,
		/// including column 0, to the Field names by position. For example, with fields Id (int),
		/// Active (bool) and Name (string), the row "",yes,Pump gives Id=0, Active=false and
		/// Name="Pump". Names with no matching property are skipped, but they still use up a
		/// position.
		/// </summary>
		private BaseObject FillValues(int nColumns, XmlNode oCurrElement, string[] fields, CustomCollection oCustomColl)
		{
			int nFieldCount = 0;
			BaseObject oSourceObject = Activator.CreateInstance(oCustomColl.ItemType) as BaseObject;
			XmlNodeList oXMLNodeList = oCurrElement.SelectSingleNode("Fields").SelectNodes("Field");
			foreach(string field in fields)
			{
				XmlNode oXMLNode = oXMLNodeList[nFieldCount];
                string sValue = oXMLNode.SelectSingleNode("Name").InnerText;
				if(oSourceObject.GetType().GetProperty(sValue) != null)
				{
					Type SourceColumnType = oSourceObject.GetType().GetProperty(sValue).PropertyType;
					switch(SourceColumnType.ToString())
					{
						// Any text other than "true" in any letter case becomes false.
						case "System.Boolean":
							if(field.ToUpper() == "TRUE")
								oSourceObject.GetType().GetProperty(sValue).SetValue(oSourceObject,true,null);
							else
								oSourceObject.GetType().GetProperty(sValue).SetValue(oSourceObject,false,null);
							break;
						case "System.DateTime":
							// An empty date leaves the property at its default value instead of
							// failing to parse.
							if(field != "")
								oSourceObject.GetType().GetProperty(sValue).SetValue(oSourceObject,DateTime.Parse(field),null);
							break;
						case "System.Int32":
							// An empty cell becomes 0; any other non-numeric text makes
							// Int32.Parse throw.
							oSourceObject.GetType().GetProperty(sValue).SetValue(oSourceObject,Int32.Parse((field=="")?"0":field),null);
							break;
						default:
							oSourceObject.GetType().GetProperty(sValue).SetValue(oSourceObject,field,null);
							break;
					}
				}
				nFieldCount++;
			}
			return oSourceObject;
		}
		
		/// <summary>
		/// Entries with SourceOfValue "T" only show this notice; no data is read or checked for
		/// them.
		/// </summary>
		private void UserTextInput(XmlNode oCurrElement)
		{
			MessageBox.Show("User Text Input in XML support not provided");
		}

		/// <summary>
		/// Saves a screen object selected by the test case's ScreenID after its data changes have
		/// been applied; IDs not listed here do nothing.
		/// </summary>
		private void ApplyTestChanges(int id)
		{
			switch(id)
			{
				case  100:
					MasterPlantItems masterPlantItems = new MasterPlantItems();
					masterPlantItems.Save();
					break;
				case  130:
					SiteComponentEntry siteComponentsEntry = new SiteComponentEntry();
					siteComponentsEntry.Save();
					break;
				case  260:
					Valnoria.LightRidge.PEAdvisor.UserControls.OptionsUserControl optionsUserControl = new Valnoria.LightRidge.PEAdvisor.UserControls.OptionsUserControl();
					// Every listed control is activated before Save, so the saved state includes
					// all of them.
					optionsUserControl.ActivateControl("SID_0");
					optionsUserControl.ActivateControl("SID_1");
					optionsUserControl.ActivateControl("SID_2");
					optionsUserControl.ActivateControl("SID_3");
					optionsUserControl.ActivateControl("SID_4");
					optionsUserControl.ActivateControl("SID_5");
					optionsUserControl.ActivateControl("SID_6");
					optionsUserControl.ActivateControl("SID_7");
					optionsUserControl.ActivateControl("SID_8");
					optionsUserControl.ActivateControl("SID_10");
					optionsUserControl.ActivateControl("SID_11");
					optionsUserControl.ActivateControl("SID_12");
					optionsUserControl.ActivateControl("SID_13");
					optionsUserControl.ActivateControl("SID_14");
					optionsUserControl.ActivateControl("SID_15");
					optionsUserControl.ActivateControl("SID_17");
					optionsUserControl.ActivateControl("SID_19");
					optionsUserControl.ActivateControl("SID_20");
					optionsUserControl.ActivateControl("SID_21");
					optionsUserControl.ActivateControl("SID_22");
					optionsUserControl.ActivateControl("SID_23");
					optionsUserControl.Save();
					break;
			}
		}

		/// <summary>
		/// Copies one recognised child element of a test case into its text box; callers loop over
		/// all children. Unknown element names are ignored, and null clears all four boxes.
		/// </summary>
		private void SetLabels(XmlNode oNode)
		{
			if(oNode !=null)
			{
				switch(oNode.Name)
				{
					case "ID":
						txtTestID.Text = oNode.InnerText; 
						break;
					case "Condition":
						txtCondition.Text = oNode.InnerText; 
						break;
					case "ScreenName":
						txtScreenName.Text = oNode.InnerText;
						break;
					case "ScreenID":
						txtScreenID.Text = oNode.InnerText;
						break;
				}
			}
			else
			{
				txtTestID.Text = "";
				txtCondition.Text = "";
				txtScreenName.Text = "";
				txtScreenID.Text = "";
			}
		}
		#endregion
		
		#region Event Handlers
		private void FunctionTest_Load(object sender, System.EventArgs e)
		{
			// Every path that resolves or enumerates business-object types needs this value, so it
			// must be set before any button is used.
			boAssembly = typeof(Valnoria.LightRidge.BusinessObjects.BELLATORModel).Assembly;
		}
		private void btnBrowse_Click(object sender, System.EventArgs e)
		{
			openFileDialog1.Filter="XML Files|*.xml";
			// The dialog result is not checked, so after Cancel the text box receives whatever
			// FileName already held.
			openFileDialog1.ShowDialog();
			txtTestTemplate.Text=openFileDialog1.FileName;
		}
		private void btnLoad_Click(object sender, System.EventArgs e)
		{
			// Unchecking first runs the checkbox's unchecked branch, which hides the batch grid
			// from the previous template; the checkbox stays disabled until the load succeeds.
			chkUseTestSequence.Checked=false;
			chkUseTestSequence.Enabled=false;

			// XmlDocument.Load replaces the previous content of oXML. A bad path throws here,
			// before the buttons are re-enabled.
			oXML.Load(txtTestTemplate.Text);
			RenderTreeView();

			chkUseTestSequence.Enabled=true;
			btnPerformTest.Enabled=true;
		}
		/// <summary>
		/// A selected single test case (one whose text contains neither "TESTCASES" nor
		/// "BATCHTESTCASE") is run directly; otherwise every case in _dtBatchCases is run in row
		/// order. Each run applies the data changes, then saves the screen, then verifies, so
		/// verification sees the saved data. The result dialog always opens afterwards with the
		/// whole document.
		/// </summary>
		private void btnPerformTest_Click(object sender, System.EventArgs e)
		{
			Cursor = Cursors.WaitCursor;
			if(oSelectedNode!= null && oSelectedNode.Text.ToUpper().IndexOf("TESTCASES", 0)==-1  && oSelectedNode.Text.ToUpper().IndexOf("BATCHTESTCASE", 0)==-1)
			{
                CreateTestForCondition(oSelectedNode);
				if(txtScreenID.Text != "")
				{
					ApplyTestChanges(Int32.Parse(txtScreenID.Text));
				}
				XmlNode oNode = oSelectedNode.Tag as XmlNode;
				VerifyTestResults(oNode);
			}
			else if(_dtBatchCases != null)
			{
				foreach(DataRow dr in _dtBatchCases.Rows)
				{
					string strTestCaseID = dr[0].ToString().ToUpper();
					// Only the root's direct children are searched, so the copies inside
					// BatchTestCase elements are not matched. The first case in sorted tree order
					// whose ID matches, ignoring case, is the one that runs.
					foreach (TreeNode oTNode in treeView1.Nodes[0].Nodes)
					{
						XmlNode oNode = oTNode.Tag as XmlNode;
						if(oNode.SelectSingleNode("ID") != null)
						{
							if(oNode.SelectSingleNode("ID").InnerText.ToUpper() == strTestCaseID)
							{
								for (XmlNode oBaseLineElement = oNode.FirstChild; oBaseLineElement !=null ; oBaseLineElement = oBaseLineElement.NextSibling)
								{
									// Fills the detail boxes with each case as it runs.
									SetLabels(oBaseLineElement);
								}
								CreateTestForCondition(oTNode);
								if(oNode.SelectSingleNode("ScreenID").InnerText != "")
								{
									ApplyTestChanges(Int32.Parse(oNode.SelectSingleNode("ScreenID").InnerText));
								}
								VerifyTestResults(oNode);
								break;
							}
						}
					}
				}
			}
			TestResult frmTestResult = new TestResult(oXML);
			frmTestResult.ShowDialog();
			this.Cursor = Cursors.Default;
		}
		/// <summary>
		/// Lists a batch's test cases with their IDs and sequence numbers in execution order. Row n
		/// shows the TestCase whose SequenceNumber equals n, and falls back to the nth TestCase in
		/// document order. For example, sequence numbers 2,1,3 give rows 1,2,3; sequence numbers
		/// 1,5,6 give row 1 from sequence 1 and rows 2 and 3 from the second and third elements.
		/// </summary>
		public DataTable CreateDataSource(XmlNode oRootNode)
		{
			DataRow drDataRow;
			DataTable dtTABLE_NAME;
			dtTABLE_NAME = new DataTable("TestCases");
			dtTABLE_NAME.Columns.Add(new DataColumn("Test Case", typeof(string)));
			dtTABLE_NAME.Columns.Add(new DataColumn("Execution Order", typeof(string)));

			XmlNodeList oNodeList = oRootNode.SelectNodes("TestCase");
			int nCount = 1;
			foreach(XmlNode oNode in oNodeList)
			{
				drDataRow = dtTABLE_NAME.NewRow();
				XmlNode oXmlNode = oRootNode.SelectSingleNode("TestCase[SequenceNumber = '" + nCount + "']");
				if(oXmlNode != null)
				{
					drDataRow[0] = oXmlNode.SelectSingleNode("ID").InnerText;
					drDataRow[1] = oXmlNode.SelectSingleNode("SequenceNumber").InnerText;
				}
				else
				{
					drDataRow[0] = oNode.SelectSingleNode("ID").InnerText;
					drDataRow[1] = oNode.SelectSingleNode("SequenceNumber").InnerText;
				}
				dtTABLE_NAME.Rows.Add(drDataRow);
				nCount++;
			}
			return dtTABLE_NAME;
		}
		/// <summary>
		/// Sets oSelectedNode and the detail boxes from the tree selection. Because "TESTCASE" is
		/// also part of "TESTCASES" and "BATCHTESTCASE", the root and batch nodes pass the second
		/// test too. With batch mode checked, oSelectedNode ends up null, so Perform uses
		/// _dtBatchCases.
		/// </summary>
		private void treeView1_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			string sType = treeView1.SelectedNode.Text.ToUpper();
			XmlNode oNode;

			if(sType.IndexOf("BATCHTESTCASE", 0) != -1)
			{
				oSelectedNode = new TreeNode();
				oSelectedNode = treeView1.SelectedNode;
				oNode = oSelectedNode.Tag as XmlNode;
				// Selecting a batch node replaces _dtBatchCases with that batch's cases, which
				// later changes what Perform runs.
				_dtBatchCases = CreateDataSource(oNode);
				if(_dtBatchCases.Rows.Count > 0)
				{
					dgTestCases.Visible =true;
					lblBatchDesc.Visible =true;
					dgTestCases.DataSource = _dtBatchCases;
				}
				btnBatchTest.Enabled=true;
				SetLabels(null);
			}
			else
			{
				dgTestCases.Visible =false;
				lblBatchDesc.Visible =false;
				dgTestCases.DataSource = null;
			}
			// When the checkbox is unchecked, a batch node is kept as oSelectedNode, and SetLabels
			// shows the batch's own ID in the Test Case ID box.
			if(sType.IndexOf("TESTCASE", 0) != -1  && chkUseTestSequence.Checked == false)
			{
				oSelectedNode = new TreeNode();
				oSelectedNode = treeView1.SelectedNode;
				oNode = oSelectedNode.Tag as XmlNode;
				if(oNode.HasChildNodes)
				{
					for (XmlNode oBaseLineElement = oNode.FirstChild; oBaseLineElement !=null ; oBaseLineElement = oBaseLineElement.NextSibling)
					{
						SetLabels(oBaseLineElement);
					}
				}
			}
			else
			{
				oSelectedNode = null;
			}
		}
		/// <summary>
		/// Writes a skeleton template, GeneratedScenarios.xml, to the startup folder. It holds one
		/// TestCase for each class in boAssembly that declares public instance properties. idx
		/// counts only the cases written, so IDs and CSV names run Pump_001, Pump_002, …, and after
		/// nine cases the next is Pump_0010 because "_00" is a fixed prefix. Field names come from
		/// each property's SymDataFieldAttribute.PropName; properties without the attribute are
		/// left out.
		/// </summary>
		private void btnGenerateXML_Click(object sender, System.EventArgs e)
		{
			Type[] types = boAssembly.GetTypes();
			int idx = 1;
			string currPath = Application.StartupPath;
			XmlTextWriter objXWriter = new XmlTextWriter(currPath + "\\GeneratedScenarios.xml",null);
			objXWriter.Formatting =Formatting.Indented; 
			objXWriter.WriteStartDocument();
			objXWriter.WriteStartElement("TestCases");
			foreach (Type oType in types)
			{
				if(oType.IsClass)
				{
					PropertyInfo[] pis = oType.GetProperties(BindingFlags.DeclaredOnly|BindingFlags.Public |BindingFlags.Instance);
					if(pis.Length > 0)
					{
						objXWriter.WriteStartElement("TestCase");
						objXWriter.WriteStartElement("ID");
						objXWriter.WriteString(oType.Name + "_00" + idx.ToString());
						objXWriter.WriteEndElement();
						objXWriter.WriteStartElement("Condition");
						objXWriter.WriteString("");
						objXWriter.WriteEndElement();
						objXWriter.WriteStartElement("Status");
						objXWriter.WriteString("Not Evaluated");
						objXWriter.WriteEndElement();
						objXWriter.WriteStartElement("ScreenName");
						objXWriter.WriteString("");
						objXWriter.WriteEndElement();
						objXWriter.WriteStartElement("ScreenID");
						objXWriter.WriteString("");
						objXWriter.WriteEndElement();					
						objXWriter.WriteStartElement("SequenceNumber");
						objXWriter.WriteString(idx.ToString());
						objXWriter.WriteEndElement();
						objXWriter.WriteStartElement("Model");
						objXWriter.WriteString("");
						objXWriter.WriteEndElement();
						// The TableName block describes the input data file for the case.
						objXWriter.WriteStartElement("TableName");
						objXWriter.WriteStartElement("CollectionName");
						objXWriter.WriteString(oType.ToString());
						objXWriter.WriteEndElement();
						objXWriter.WriteStartElement("SourceOfValue");
						objXWriter.WriteString("F");
						objXWriter.WriteEndElement();
						objXWriter.WriteStartElement("Path");
						objXWriter.WriteString(currPath + "\\" + oType.Name + "_00" + idx.ToString() + ".csv");
						objXWriter.WriteEndElement();
						objXWriter.WriteStartElement("PrimaryKey");
						objXWriter.WriteString("");
						objXWriter.WriteEndElement();
						objXWriter.WriteStartElement("Fields");
						foreach(PropertyInfo pi in pis)
						{
							SymDataFieldAttribute[] attributes = (SymDataFieldAttribute[])pi.GetCustomAttributes(typeof(SymDataFieldAttribute), false);
							if (attributes.Length > 0)
							{
								objXWriter.WriteStartElement("Field");
								objXWriter.WriteStartElement("Name");
								objXWriter.WriteString(attributes[0].PropName);
								objXWriter.WriteEndElement();
								objXWriter.WriteEndElement();
							}
						}
						// These two calls close Fields and then the input TableName.
						objXWriter.WriteEndElement();
						objXWriter.WriteEndElement();
						// The ExpectedResult block repeats the same collection and fields, but
						// points at a separate "_V.csv" verification file.
						objXWriter.WriteStartElement("ExpectedResult");
						objXWriter.WriteStartElement("TableName");
						objXWriter.WriteStartElement("CollectionName");
						objXWriter.WriteString(oType.ToString());
						objXWriter.WriteEndElement();
						objXWriter.WriteStartElement("SourceOfValue");
						objXWriter.WriteString("F");
						objXWriter.WriteEndElement();
						objXWriter.WriteStartElement("Path");
						objXWriter.WriteString(currPath + "\\" + oType.Name + "_00" + idx.ToString() + "_V.csv");
						objXWriter.WriteEndElement();
						objXWriter.WriteStartElement("PrimaryKey");
						objXWriter.WriteString("");
						objXWriter.WriteEndElement();
						objXWriter.WriteStartElement("Fields");
						foreach(PropertyInfo pi in pis)
						{
							SymDataFieldAttribute[] attributes = (SymDataFieldAttribute[])pi.GetCustomAttributes(typeof(SymDataFieldAttribute), false);
							if (attributes.Length > 0)
							{
								objXWriter.WriteStartElement("Field");
								objXWriter.WriteStartElement("Name");
								objXWriter.WriteString(attributes[0].PropName);
								objXWriter.WriteEndElement();
								objXWriter.WriteEndElement();
							}
						}
						// These four calls close Fields, TableName, ExpectedResult and the
						// TestCase itself, in that order.
						objXWriter.WriteEndElement();
						objXWriter.WriteEndElement();
						objXWriter.WriteEndElement();
						objXWriter.WriteEndElement();
						idx = idx + 1;
					}
				}
			}
			// Closes the root TestCases element; Close then releases the output file.
			objXWriter.WriteEndElement();
			objXWriter.WriteEndDocument();
			objXWriter.Flush();
			objXWriter.Close();
			MessageBox.Show("The following file has been successfully created\r\n" + currPath + "\\GeneratedScenarios.xml", "XML", MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
		}

		/// <summary>
		/// On check, the SaveBatch dialog is shown first so that its batch name and sequence are
		/// available. The BatchTestCase dialog then picks cases from oXML, and CreateBatch stores
		/// them. On uncheck, the grid is only hidden; _dtBatchCases keeps its rows.
		/// </summary>
		private void chkUseTestSequence_CheckedChanged(object sender, System.EventArgs e)
		{
			if(chkUseTestSequence.Checked)
			{
				frmSaveBatch = new SaveBatch();
				frmSaveBatch.ShowDialog();
				BatchTestCase frmBatchTestCase = new BatchTestCase();
				frmBatchTestCase.SourceXML = oXML;
				frmBatchTestCase.ShowDialog();
				_dtBatchCases = frmBatchTestCase.BatchTestCases;
				
				if(_dtBatchCases.Rows.Count > 0)
				{
					dgTestCases.Visible =true;
					lblBatchDesc.Visible =true;
					dgTestCases.DataSource = _dtBatchCases;
				}
				btnBatchTest.Enabled=true;
				SetLabels(null);
				CreateBatch(frmSaveBatch.BatchName, frmSaveBatch.BatchSeq);
			}
			else
			{
				dgTestCases.DataSource = null;
				dgTestCases.Visible =false;
				lblBatchDesc.Visible =false;
				btnBatchTest.Enabled=false;
			}
		}
		/// <summary>
		/// Stores the cases in _dtBatchCases under a BatchTestCase element named sBatchName. An
		/// empty name does nothing. An existing batch with that ID is reused, and cases already in
		/// it are not added twice. New entries are deep clones of the root-level TestCase nodes.
		/// The document is saved to the path now in the text box only when at least one row exists.
		/// </summary>
		private void CreateBatch(string sBatchName, string sBatchSequence)
		{
			if(sBatchName !="")
			{
				XmlNode oNode;
				if(oXML.SelectSingleNode("//BatchTestCase[ID='" + sBatchName + "']") == null)
				{
					oNode = oXML.CreateNode(XmlNodeType.Element,"BatchTestCase",null);
                
					XmlElement oBatchElement = oXML.CreateElement("ID");
					oBatchElement.InnerText = sBatchName;
					oNode.AppendChild(oBatchElement);

					XmlElement oSeqElement = oXML.CreateElement("SequenceNumber");
					oSeqElement.InnerText = sBatchSequence;
					oNode.AppendChild(oSeqElement);		
				}
				else
				{
					oNode = oXML.SelectSingleNode("//BatchTestCase[ID='" + sBatchName + "']");
				}

				foreach(DataRow dr in _dtBatchCases.Rows)
				{
					string strTestCaseID = dr[0].ToString().ToUpper();
					
					foreach (TreeNode oTNode in treeView1.Nodes[0].Nodes)
					{
						XmlNode oTestCaseNode = oTNode.Tag as XmlNode;
						if(oTestCaseNode.SelectSingleNode("ID") != null)
						{
							if(oTestCaseNode.SelectSingleNode("ID").InnerText.ToUpper() == strTestCaseID)
							{
								if(oNode.SelectSingleNode("TestCase[ID='" + oTestCaseNode.SelectSingleNode("ID").InnerText + "']") == null)
								{
									oNode.AppendChild(oTestCaseNode.Clone());
								}
								break;
							}
						}
					}
				}
				if(_dtBatchCases.Rows.Count > 0)
				{
					// For an existing batch, AppendChild moves the node to the end of the root
					// instead of duplicating it.
					oXML.DocumentElement.AppendChild(oNode);
					oXML.Save(txtTestTemplate.Text);

					// The tree is rebuilt so that the new or updated batch appears in it.
					RenderTreeView();
				}
			}
		}

		/// <summary>
		/// Reopens the batch picker with the current list and replaces _dtBatchCases with its
		/// result. When a batch name was already given through the checkbox, the change is also
		/// saved with CreateBatch.
		/// </summary>
		private void btnBatchTest_Click(object sender, System.EventArgs e)
		{
			BatchTestCase frmBatchTestCase = new BatchTestCase();
			frmBatchTestCase.SourceXML=oXML;
			frmBatchTestCase.BatchTestCases = _dtBatchCases;
			frmBatchTestCase.ShowDialog();
			DataTable dtBatchCases = frmBatchTestCase.BatchTestCases;
			_dtBatchCases = dtBatchCases;
			if(dtBatchCases.Rows.Count > 0)
			{
				dgTestCases.Visible =true;
				lblBatchDesc.Visible =true;
				dgTestCases.DataSource = dtBatchCases;
			}
			else
			{
				dgTestCases.Visible =false;
				lblBatchDesc.Visible =false;
				dgTestCases.DataSource = null;
			}
			if(frmSaveBatch != null) CreateBatch(frmSaveBatch.BatchName, frmSaveBatch.BatchSeq);
		}

		/// <summary>
		/// Shows the details of the grid row under the cursor. It relies on the grid rows lining up
		/// with _dtBatchCases.Rows and looks the ID up among the root's direct children, ignoring
		/// case.
		/// </summary>
		private void dgTestCases_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			int nCurRowIdx = dgTestCases.CurrentRowIndex;
			DataRow dr = _dtBatchCases.Rows[nCurRowIdx];
			string strTestCaseID = dr[0].ToString().ToUpper();
					
			foreach (TreeNode oTNode in treeView1.Nodes[0].Nodes)
			{
				XmlNode oNode = oTNode.Tag as XmlNode;
				if(oNode.SelectSingleNode("ID") != null)
				{
					if(oNode.SelectSingleNode("ID").InnerText.ToUpper() == strTestCaseID)
					{
						for (XmlNode oBaseLineElement = oNode.FirstChild; oBaseLineElement !=null ; oBaseLineElement = oBaseLineElement.NextSibling)
						{
							SetLabels(oBaseLineElement);
						}
						break;
					}
				}
			}
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Works on GeneratedScenarios.xml in the startup folder, not on the loaded template; the
		/// local oXML hides the field of the same name. It removes every TestCase that has a
		/// TableName with no Field entries, then saves the file back.
		/// </summary>
		private void btnValidate_Click(object sender, System.EventArgs e)
		{
			string sCurrPath = Application.StartupPath + "\\GeneratedScenarios.xml";
			XmlDocument oXML = new XmlDocument();
			oXML.Load(sCurrPath);

			XmlNodeList oTestCaseList = oXML.SelectNodes("//TestCase");
			// Walking backwards means removing a case never shifts the positions of cases not yet
			// visited.
			for(int nIdx = oTestCaseList.Count - 1; nIdx >= 0; nIdx--)
			{
				XmlNode oXMLNode1 = oTestCaseList[nIdx];
				foreach(XmlNode oXMLNode in oXMLNode1.SelectNodes("TableName"))
				{
					// Only TableName elements that sit directly under TestCase are checked; the
					// ExpectedResult tables are not.
					if(oXMLNode.SelectSingleNode("Fields").SelectNodes("Field").Count ==0)
					{
						oXML.SelectSingleNode("TestCases").RemoveChild(oXMLNode1);
						break;
					}
				}
			}
			MessageBox.Show("The following file has been successfully validated\r\n" + sCurrPath, "XML", MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
			oXML.Save(sCurrPath);
		}

		/// <summary>
		/// For every TestCase in the loaded template, including copies inside batches, it creates
		/// or overwrites the file named by each TableName's Path. Int32.Parse requires every
		/// TableName to carry a numeric BatchSize element.
		/// </summary>
		private void btnGenerateDataFiles_Click(object sender, System.EventArgs e)
		{
			foreach(XmlNode oTestNode in oXML.SelectNodes("//TestCase"))
			{
				foreach(XmlNode oTableNameNode in oTestNode.SelectNodes("TableName"))
				{
					string sFileName = oTableNameNode.SelectSingleNode("Path").InnerText;
					int nBatchSize = Int32.Parse(oTableNameNode.SelectSingleNode("BatchSize").InnerText);
					// StreamWriter truncates an existing file at this path.
					StreamWriter oStreamWriter = new StreamWriter(sFileName);
					string sLine = "";
					foreach(XmlNode oFieldsNode in oTableNameNode.SelectSingleNode("Fields").SelectNodes("Field"))
					{
					}
					oStreamWriter.WriteLine(sLine);
					oStreamWriter.Close();
				}
			}
		}
		#endregion
    }
}
