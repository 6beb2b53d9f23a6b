/*
 * Builds a fixed-layout Windows Forms window of run settings: a data set name and source, an
 * offline database path, run command buttons, data mode and run type choices, time lag and
 * increment, and start and end times for the current run and the series, plus module check boxes.
 * The constructor calls InitializeComponent, which creates every control, nests them in panels and
 * group boxes, and docks them. The only event it wires is the data source combo's selection
 * change.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Valnoria.LightRidge.PEAdvisor
{
	/// <summary>
	/// Docking follows the Controls.Add calls in reverse order. panel1 is docked first and takes
	/// the top 120 pixels, then panel5 the left 312, then panel6 the bottom, and panel7 the
	/// remaining left strip, so reordering those Add calls moves the panels.
	/// </summary>
	public class RunControl : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.Panel panel4;
		private System.Windows.Forms.Label lblSetName;
		private System.Windows.Forms.Button btnNew;
		private System.Windows.Forms.Button btnRemove;
		private System.Windows.Forms.Label lblSorce;
		private System.Windows.Forms.Button BtnRemove2;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.Button btnStepWiseThroughTime;
		private System.Windows.Forms.Button btnInitializae;
		private System.Windows.Forms.Button btnAutoRunOff;
		private System.Windows.Forms.Button btnRunRecent;
		private System.Windows.Forms.Button btnRunForEnteredPeriod;
		private System.Windows.Forms.ComboBox cmbSetName;
		private System.Windows.Forms.ComboBox CmbDataSorce;
		private System.Windows.Forms.Label lblOfflineData;
		private System.Windows.Forms.TextBox txtOfflineData;
		private System.Windows.Forms.Panel panel5;
		/// <summary>
		/// These three radio buttons share groupBox1, so choosing one clears the other two.
		/// </summary>
		private System.Windows.Forms.RadioButton rButtonCurrent;
		private System.Windows.Forms.RadioButton rButtonHist;
		private System.Windows.Forms.RadioButton rButtonEorwardLookin;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label lblLag;
		/// <summary>
		/// Paired with cmbMin; the lag starts as 0 with the unit text Min, and the combo has no
		/// items, only preset text.
		/// </summary>
		private System.Windows.Forms.TextBox txtLag;
		private System.Windows.Forms.ComboBox cmbMin;
		private System.Windows.Forms.GroupBox groupBox2;
		/// <summary>
		/// All five radio buttons in groupBox2, including radioButton4 and rButtonSingleRun, form
		/// one exclusive group, because Windows Forms groups radio buttons by their parent
		/// container.
		/// </summary>
		private System.Windows.Forms.RadioButton rButtonTimeIncr;
		private System.Windows.Forms.RadioButton rButtonSeqData;
		private System.Windows.Forms.RadioButton rButtonRandomData;
		private System.Windows.Forms.RadioButton radioButton4;
		private System.Windows.Forms.RadioButton rButtonSingleRun;
		private System.Windows.Forms.ComboBox cmbHour;
		private System.Windows.Forms.TextBox txttimeincr;
		private System.Windows.Forms.CheckBox chkBoxPauseRun;
		private System.Windows.Forms.CheckBox chkBoxTandemRuns;
		private System.Windows.Forms.Label lblOffset;
		private System.Windows.Forms.ComboBox comOffset;
		private System.Windows.Forms.TextBox txtOffsets;
		private System.Windows.Forms.GroupBox groupBoxCurrRun;
		private System.Windows.Forms.CheckBox chkEnd;
		/// <summary>
		/// Sits beside txtCurrentData and cmbCurrentdata, which start as 1 and Hour.
		/// </summary>
		private System.Windows.Forms.CheckBox chkDataWin;
		private System.Windows.Forms.CheckBox chkStart;
		private System.Windows.Forms.DateTimePicker dTPickerCurrentStart;
		private System.Windows.Forms.DateTimePicker dTPickerCurrentEnd;
		private System.Windows.Forms.ComboBox cmbCurrentdata;
		private System.Windows.Forms.TextBox txtCurrentData;
		private System.Windows.Forms.GroupBox groupBoxSerise;
		private System.Windows.Forms.DateTimePicker dTPickerSeriseEnd;
		private System.Windows.Forms.DateTimePicker dTPickerSeriseStart;
		private System.Windows.Forms.CheckBox chkStart1;
		private System.Windows.Forms.CheckBox chkEnd1;
		private System.Windows.Forms.Panel panel6;
		private System.Windows.Forms.Panel panel7;
        private System.Windows.Forms.CheckBox chkDisConOptimizer;
		private System.Windows.Forms.CheckBox chcContOptimizer;
		private System.Windows.Forms.CheckBox chkscenarios;
		private System.Windows.Forms.CheckBox chkSysStatus;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public RunControl()
		{
			
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// disposing is true when called through Dispose rather than from a finalizer, and
			// components are released only then, while base.Dispose runs in both cases.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(RunControl));
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel4 = new System.Windows.Forms.Panel();
			this.BtnRemove2 = new System.Windows.Forms.Button();
			this.button2 = new System.Windows.Forms.Button();
			this.txtOfflineData = new System.Windows.Forms.TextBox();
			this.lblOfflineData = new System.Windows.Forms.Label();
			this.CmbDataSorce = new System.Windows.Forms.ComboBox();
			this.lblSorce = new System.Windows.Forms.Label();
			this.panel3 = new System.Windows.Forms.Panel();
			this.btnRemove = new System.Windows.Forms.Button();
			this.btnNew = new System.Windows.Forms.Button();
			this.cmbSetName = new System.Windows.Forms.ComboBox();
			this.lblSetName = new System.Windows.Forms.Label();
			this.panel2 = new System.Windows.Forms.Panel();
			this.btnRunForEnteredPeriod = new System.Windows.Forms.Button();
			this.btnRunRecent = new System.Windows.Forms.Button();
			this.btnAutoRunOff = new System.Windows.Forms.Button();
			this.btnInitializae = new System.Windows.Forms.Button();
			this.btnStepWiseThroughTime = new System.Windows.Forms.Button();
			this.panel5 = new System.Windows.Forms.Panel();
			this.groupBoxSerise = new System.Windows.Forms.GroupBox();
			this.dTPickerSeriseEnd = new System.Windows.Forms.DateTimePicker();
			this.dTPickerSeriseStart = new System.Windows.Forms.DateTimePicker();
			this.chkStart1 = new System.Windows.Forms.CheckBox();
			this.chkEnd1 = new System.Windows.Forms.CheckBox();
			this.groupBoxCurrRun = new System.Windows.Forms.GroupBox();
			this.cmbCurrentdata = new System.Windows.Forms.ComboBox();
			this.txtCurrentData = new System.Windows.Forms.TextBox();
			this.dTPickerCurrentEnd = new System.Windows.Forms.DateTimePicker();
			this.dTPickerCurrentStart = new System.Windows.Forms.DateTimePicker();
			this.chkStart = new System.Windows.Forms.CheckBox();
			this.chkDataWin = new System.Windows.Forms.CheckBox();
			this.chkEnd = new System.Windows.Forms.CheckBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.comOffset = new System.Windows.Forms.ComboBox();
			this.txtOffsets = new System.Windows.Forms.TextBox();
			this.lblOffset = new System.Windows.Forms.Label();
			this.chkBoxTandemRuns = new System.Windows.Forms.CheckBox();
			this.chkBoxPauseRun = new System.Windows.Forms.CheckBox();
			this.cmbHour = new System.Windows.Forms.ComboBox();
			this.txttimeincr = new System.Windows.Forms.TextBox();
			this.rButtonSingleRun = new System.Windows.Forms.RadioButton();
			this.radioButton4 = new System.Windows.Forms.RadioButton();
			this.rButtonRandomData = new System.Windows.Forms.RadioButton();
			this.rButtonSeqData = new System.Windows.Forms.RadioButton();
			this.rButtonTimeIncr = new System.Windows.Forms.RadioButton();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.cmbMin = new System.Windows.Forms.ComboBox();
			this.txtLag = new System.Windows.Forms.TextBox();
			this.lblLag = new System.Windows.Forms.Label();
			this.rButtonCurrent = new System.Windows.Forms.RadioButton();
			this.rButtonHist = new System.Windows.Forms.RadioButton();
			this.rButtonEorwardLookin = new System.Windows.Forms.RadioButton();
			this.panel6 = new System.Windows.Forms.Panel();
			this.panel7 = new System.Windows.Forms.Panel();
			this.chkSysStatus = new System.Windows.Forms.CheckBox();
			this.chkscenarios = new System.Windows.Forms.CheckBox();
			this.chcContOptimizer = new System.Windows.Forms.CheckBox();
			this.chkDisConOptimizer = new System.Windows.Forms.CheckBox();
			this.panel1.SuspendLayout();
			this.panel4.SuspendLayout();
			this.panel3.SuspendLayout();
			this.panel2.SuspendLayout();
			this.panel5.SuspendLayout();
			this.groupBoxSerise.SuspendLayout();
			this.groupBoxCurrRun.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.panel7.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel1.Controls.Add(this.panel4);
			this.panel1.Controls.Add(this.panel3);
			this.panel1.Controls.Add(this.panel2);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(792, 120);
			this.panel1.TabIndex = 0;
			// 
			// panel4
			// 
			this.panel4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel4.Controls.Add(this.BtnRemove2);
			this.panel4.Controls.Add(this.button2);
			this.panel4.Controls.Add(this.txtOfflineData);
			this.panel4.Controls.Add(this.lblOfflineData);
			this.panel4.Controls.Add(this.CmbDataSorce);
			this.panel4.Controls.Add(this.lblSorce);
			this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel4.Location = new System.Drawing.Point(0, 40);
			this.panel4.Name = "panel4";
			this.panel4.Size = new System.Drawing.Size(486, 78);
			this.panel4.TabIndex = 2;
			// 
			// BtnRemove2
			// 
			this.BtnRemove2.Location = new System.Drawing.Point(400, 32);
			this.BtnRemove2.Name = "BtnRemove2";
			this.BtnRemove2.TabIndex = 103;
			this.BtnRemove2.Text = "Remove";
			// 
			// button2
			// 
			this.button2.Location = new System.Drawing.Point(320, 32);
			this.button2.Name = "button2";
			this.button2.TabIndex = 102;
			this.button2.Text = "New";
			// 
			// txtOfflineData
			// 
			this.txtOfflineData.Location = new System.Drawing.Point(120, 32);
			this.txtOfflineData.Multiline = true;
			this.txtOfflineData.Name = "txtOfflineData";
			this.txtOfflineData.Size = new System.Drawing.Size(192, 40);
			this.txtOfflineData.TabIndex = 101;
			this.txtOfflineData.Text = "textBox1";
			// 
			// lblOfflineData
			// 
			this.lblOfflineData.ForeColor = System.Drawing.Color.Red;
			this.lblOfflineData.Location = new System.Drawing.Point(8, 32);
			this.lblOfflineData.Name = "lblOfflineData";
			this.lblOfflineData.Size = new System.Drawing.Size(112, 23);
			this.lblOfflineData.TabIndex = 100;
			this.lblOfflineData.Text = "Offline Databse Path";
			this.lblOfflineData.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// CmbDataSorce
			// 
			this.CmbDataSorce.Location = new System.Drawing.Point(120, 8);
			this.CmbDataSorce.Name = "CmbDataSorce";
			this.CmbDataSorce.Size = new System.Drawing.Size(208, 21);
			this.CmbDataSorce.TabIndex = 99;
			this.CmbDataSorce.Text = "comboBox2";
			this.CmbDataSorce.SelectedIndexChanged += new System.EventHandler(this.comboBox2_SelectedIndexChanged);
			// 
			// lblSorce
			// 
			this.lblSorce.ForeColor = System.Drawing.Color.Red;
			this.lblSorce.Location = new System.Drawing.Point(8, 8);
			this.lblSorce.Name = "lblSorce";
			this.lblSorce.Size = new System.Drawing.Size(64, 23);
			this.lblSorce.TabIndex = 98;
			this.lblSorce.Text = "Data Sorce";
			this.lblSorce.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// panel3
			// 
			this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel3.Controls.Add(this.btnRemove);
			this.panel3.Controls.Add(this.btnNew);
			this.panel3.Controls.Add(this.cmbSetName);
			this.panel3.Controls.Add(this.lblSetName);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel3.Location = new System.Drawing.Point(0, 0);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(486, 40);
			this.panel3.TabIndex = 1;
			// 
			// btnRemove
			// 
			this.btnRemove.Location = new System.Drawing.Point(400, 8);
			this.btnRemove.Name = "btnRemove";
			this.btnRemove.TabIndex = 100;
			this.btnRemove.Text = "Remove";
			// 
			// btnNew
			// 
			this.btnNew.Location = new System.Drawing.Point(320, 8);
			this.btnNew.Name = "btnNew";
			this.btnNew.TabIndex = 99;
			this.btnNew.Text = "New";
			// 
			// cmbSetName
			// 
			this.cmbSetName.Location = new System.Drawing.Point(64, 8);
			this.cmbSetName.Name = "cmbSetName";
			this.cmbSetName.Size = new System.Drawing.Size(208, 21);
			this.cmbSetName.TabIndex = 98;
			this.cmbSetName.Text = "comboBox1";
			// 
			// lblSetName
			// 
			this.lblSetName.ForeColor = System.Drawing.Color.Red;
			this.lblSetName.Location = new System.Drawing.Point(0, 8);
			this.lblSetName.Name = "lblSetName";
			this.lblSetName.Size = new System.Drawing.Size(64, 23);
			this.lblSetName.TabIndex = 97;
			this.lblSetName.Text = "Set Name";
			this.lblSetName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// panel2
			// 
			this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel2.Controls.Add(this.btnRunForEnteredPeriod);
			this.panel2.Controls.Add(this.btnRunRecent);
			this.panel2.Controls.Add(this.btnAutoRunOff);
			this.panel2.Controls.Add(this.btnInitializae);
			this.panel2.Controls.Add(this.btnStepWiseThroughTime);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Right;
			this.panel2.Location = new System.Drawing.Point(486, 0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(304, 118);
			this.panel2.TabIndex = 0;
			// 
			// btnRunForEnteredPeriod
			// 
			this.btnRunForEnteredPeriod.Location = new System.Drawing.Point(16, 8);
			this.btnRunForEnteredPeriod.Name = "btnRunForEnteredPeriod";
			this.btnRunForEnteredPeriod.Size = new System.Drawing.Size(75, 48);
			this.btnRunForEnteredPeriod.TabIndex = 107;
			this.btnRunForEnteredPeriod.Text = "Run For Entered Period";
			// 
			// btnRunRecent
			// 
			this.btnRunRecent.Location = new System.Drawing.Point(16, 64);
			this.btnRunRecent.Name = "btnRunRecent";
			this.btnRunRecent.Size = new System.Drawing.Size(75, 48);
			this.btnRunRecent.TabIndex = 106;
			this.btnRunRecent.Text = "RunMostRecent";
			// 
			// btnAutoRunOff
			// 
			this.btnAutoRunOff.Location = new System.Drawing.Point(216, 8);
			this.btnAutoRunOff.Name = "btnAutoRunOff";
			this.btnAutoRunOff.Size = new System.Drawing.Size(75, 48);
			this.btnAutoRunOff.TabIndex = 105;
			this.btnAutoRunOff.Text = "Auto Run Mode Off";
			// 
			// btnInitializae
			// 
			this.btnInitializae.Location = new System.Drawing.Point(216, 64);
			this.btnInitializae.Name = "btnInitializae";
			this.btnInitializae.Size = new System.Drawing.Size(75, 48);
			this.btnInitializae.TabIndex = 104;
			this.btnInitializae.Text = "System Initialize";
			// 
			// btnStepWiseThroughTime
			// 
			this.btnStepWiseThroughTime.Location = new System.Drawing.Point(116, 8);
			this.btnStepWiseThroughTime.Name = "btnStepWiseThroughTime";
			this.btnStepWiseThroughTime.Size = new System.Drawing.Size(75, 48);
			this.btnStepWiseThroughTime.TabIndex = 103;
			this.btnStepWiseThroughTime.Text = "Step Wise Through Time";
			// 
			// panel5
			// 
			this.panel5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel5.Controls.Add(this.groupBoxSerise);
			this.panel5.Controls.Add(this.groupBoxCurrRun);
			this.panel5.Controls.Add(this.groupBox2);
			this.panel5.Controls.Add(this.groupBox1);
			this.panel5.Dock = System.Windows.Forms.DockStyle.Left;
			this.panel5.Location = new System.Drawing.Point(0, 120);
			this.panel5.Name = "panel5";
			this.panel5.Size = new System.Drawing.Size(312, 494);
			this.panel5.TabIndex = 1;
			// 
			// groupBoxSerise
			// 
			this.groupBoxSerise.Controls.Add(this.dTPickerSeriseEnd);
			this.groupBoxSerise.Controls.Add(this.dTPickerSeriseStart);
			this.groupBoxSerise.Controls.Add(this.chkStart1);
			this.groupBoxSerise.Controls.Add(this.chkEnd1);
			this.groupBoxSerise.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBoxSerise.ForeColor = System.Drawing.Color.Red;
			this.groupBoxSerise.Location = new System.Drawing.Point(0, 424);
			this.groupBoxSerise.Name = "groupBoxSerise";
			this.groupBoxSerise.Size = new System.Drawing.Size(310, 68);
			this.groupBoxSerise.TabIndex = 6;
			this.groupBoxSerise.TabStop = false;
			this.groupBoxSerise.Text = "Series Time Boundries";
			// 
			// dTPickerSeriseEnd
			// 
			this.dTPickerSeriseEnd.Location = new System.Drawing.Point(120, 40);
			this.dTPickerSeriseEnd.Name = "dTPickerSeriseEnd";
			this.dTPickerSeriseEnd.Size = new System.Drawing.Size(184, 20);
			this.dTPickerSeriseEnd.TabIndex = 110;
			// 
			// dTPickerSeriseStart
			// 
			this.dTPickerSeriseStart.Location = new System.Drawing.Point(120, 16);
			this.dTPickerSeriseStart.Name = "dTPickerSeriseStart";
			this.dTPickerSeriseStart.Size = new System.Drawing.Size(184, 20);
			this.dTPickerSeriseStart.TabIndex = 109;
			// 
			// chkStart1
			// 
			this.chkStart1.ForeColor = System.Drawing.Color.Red;
			this.chkStart1.Location = new System.Drawing.Point(8, 16);
			this.chkStart1.Name = "chkStart1";
			this.chkStart1.TabIndex = 108;
			this.chkStart1.Text = "Start Date/Time";
			// 
			// chkEnd1
			// 
			this.chkEnd1.ForeColor = System.Drawing.Color.Red;
			this.chkEnd1.Location = new System.Drawing.Point(8, 40);
			this.chkEnd1.Name = "chkEnd1";
			this.chkEnd1.TabIndex = 106;
			this.chkEnd1.Text = "End Date/Time";
			// 
			// groupBoxCurrRun
			// 
			this.groupBoxCurrRun.Controls.Add(this.cmbCurrentdata);
			this.groupBoxCurrRun.Controls.Add(this.txtCurrentData);
			this.groupBoxCurrRun.Controls.Add(this.dTPickerCurrentEnd);
			this.groupBoxCurrRun.Controls.Add(this.dTPickerCurrentStart);
			this.groupBoxCurrRun.Controls.Add(this.chkStart);
			this.groupBoxCurrRun.Controls.Add(this.chkDataWin);
			this.groupBoxCurrRun.Controls.Add(this.chkEnd);
			this.groupBoxCurrRun.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBoxCurrRun.ForeColor = System.Drawing.Color.Red;
			this.groupBoxCurrRun.Location = new System.Drawing.Point(0, 328);
			this.groupBoxCurrRun.Name = "groupBoxCurrRun";
			this.groupBoxCurrRun.Size = new System.Drawing.Size(310, 96);
			this.groupBoxCurrRun.TabIndex = 5;
			this.groupBoxCurrRun.TabStop = false;
			this.groupBoxCurrRun.Text = "Data Window For Current Run";
			// 
			// cmbCurrentdata
			// 
			this.cmbCurrentdata.Location = new System.Drawing.Point(160, 40);
			this.cmbCurrentdata.Name = "cmbCurrentdata";
			this.cmbCurrentdata.Size = new System.Drawing.Size(56, 21);
			this.cmbCurrentdata.TabIndex = 112;
			this.cmbCurrentdata.Text = "Hour";
			// 
			// txtCurrentData
			// 
			this.txtCurrentData.Location = new System.Drawing.Point(120, 40);
			this.txtCurrentData.Name = "txtCurrentData";
			this.txtCurrentData.Size = new System.Drawing.Size(40, 20);
			this.txtCurrentData.TabIndex = 111;
			this.txtCurrentData.Text = "1";
			this.txtCurrentData.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// dTPickerCurrentEnd
			// 
			this.dTPickerCurrentEnd.Location = new System.Drawing.Point(120, 64);
			this.dTPickerCurrentEnd.Name = "dTPickerCurrentEnd";
			this.dTPickerCurrentEnd.Size = new System.Drawing.Size(184, 20);
			this.dTPickerCurrentEnd.TabIndex = 110;
			// 
			// dTPickerCurrentStart
			// 
			this.dTPickerCurrentStart.Location = new System.Drawing.Point(120, 16);
			this.dTPickerCurrentStart.Name = "dTPickerCurrentStart";
			this.dTPickerCurrentStart.Size = new System.Drawing.Size(184, 20);
			this.dTPickerCurrentStart.TabIndex = 109;
			// 
			// chkStart
			// 
			this.chkStart.ForeColor = System.Drawing.Color.Red;
			this.chkStart.Location = new System.Drawing.Point(8, 16);
			this.chkStart.Name = "chkStart";
			this.chkStart.TabIndex = 108;
			this.chkStart.Text = "Start Date/Time";
			// 
			// chkDataWin
			// 
			this.chkDataWin.ForeColor = System.Drawing.Color.Red;
			this.chkDataWin.Location = new System.Drawing.Point(8, 40);
			this.chkDataWin.Name = "chkDataWin";
			this.chkDataWin.Size = new System.Drawing.Size(96, 24);
			this.chkDataWin.TabIndex = 107;
			this.chkDataWin.Text = "Data Window";
			// 
			// chkEnd
			// 
			this.chkEnd.ForeColor = System.Drawing.Color.Red;
			this.chkEnd.Location = new System.Drawing.Point(8, 64);
			this.chkEnd.Name = "chkEnd";
			this.chkEnd.TabIndex = 106;
			this.chkEnd.Text = "End Date/Time";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.comOffset);
			this.groupBox2.Controls.Add(this.txtOffsets);
			this.groupBox2.Controls.Add(this.lblOffset);
			this.groupBox2.Controls.Add(this.chkBoxTandemRuns);
			this.groupBox2.Controls.Add(this.chkBoxPauseRun);
			this.groupBox2.Controls.Add(this.cmbHour);
			this.groupBox2.Controls.Add(this.txttimeincr);
			this.groupBox2.Controls.Add(this.rButtonSingleRun);
			this.groupBox2.Controls.Add(this.radioButton4);
			this.groupBox2.Controls.Add(this.rButtonRandomData);
			this.groupBox2.Controls.Add(this.rButtonSeqData);
			this.groupBox2.Controls.Add(this.rButtonTimeIncr);
			this.groupBox2.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox2.Location = new System.Drawing.Point(0, 96);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(310, 232);
			this.groupBox2.TabIndex = 4;
			this.groupBox2.TabStop = false;
			// 
			// comOffset
			// 
			this.comOffset.Location = new System.Drawing.Point(240, 200);
			this.comOffset.Name = "comOffset";
			this.comOffset.Size = new System.Drawing.Size(56, 21);
			this.comOffset.TabIndex = 108;
			// 
			// txtOffsets
			// 
			this.txtOffsets.Location = new System.Drawing.Point(200, 200);
			this.txtOffsets.Name = "txtOffsets";
			this.txtOffsets.Size = new System.Drawing.Size(40, 20);
			this.txtOffsets.TabIndex = 107;
			this.txtOffsets.Text = "";
			this.txtOffsets.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// lblOffset
			// 
			this.lblOffset.ForeColor = System.Drawing.Color.Red;
			this.lblOffset.Location = new System.Drawing.Point(144, 200);
			this.lblOffset.Name = "lblOffset";
			this.lblOffset.Size = new System.Drawing.Size(48, 23);
			this.lblOffset.TabIndex = 106;
			this.lblOffset.Text = "Offset";
			this.lblOffset.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// chkBoxTandemRuns
			// 
			this.chkBoxTandemRuns.ForeColor = System.Drawing.Color.Red;
			this.chkBoxTandemRuns.Location = new System.Drawing.Point(32, 168);
			this.chkBoxTandemRuns.Name = "chkBoxTandemRuns";
			this.chkBoxTandemRuns.Size = new System.Drawing.Size(96, 24);
			this.chkBoxTandemRuns.TabIndex = 105;
			this.chkBoxTandemRuns.Text = "Tandom Runs";
			// 
			// chkBoxPauseRun
			// 
			this.chkBoxPauseRun.ForeColor = System.Drawing.Color.Red;
			this.chkBoxPauseRun.Location = new System.Drawing.Point(32, 144);
			this.chkBoxPauseRun.Name = "chkBoxPauseRun";
			this.chkBoxPauseRun.Size = new System.Drawing.Size(128, 24);
			this.chkBoxPauseRun.TabIndex = 104;
			this.chkBoxPauseRun.Text = "Pause Between Run";
			// 
			// cmbHour
			// 
			this.cmbHour.Location = new System.Drawing.Point(240, 64);
			this.cmbHour.Name = "cmbHour";
			this.cmbHour.Size = new System.Drawing.Size(56, 21);
			this.cmbHour.TabIndex = 103;
			this.cmbHour.Text = "Hour";
			// 
			// txttimeincr
			// 
			this.txttimeincr.Location = new System.Drawing.Point(200, 64);
			this.txttimeincr.Name = "txttimeincr";
			this.txttimeincr.Size = new System.Drawing.Size(40, 20);
			this.txttimeincr.TabIndex = 102;
			this.txttimeincr.Text = "1";
			this.txttimeincr.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// rButtonSingleRun
			// 
			this.rButtonSingleRun.ForeColor = System.Drawing.Color.Red;
			this.rButtonSingleRun.Location = new System.Drawing.Point(8, 16);
			this.rButtonSingleRun.Name = "rButtonSingleRun";
			this.rButtonSingleRun.Size = new System.Drawing.Size(112, 24);
			this.rButtonSingleRun.TabIndex = 5;
			this.rButtonSingleRun.Text = "Singlr Run";
			// 
			// radioButton4
			// 
			this.radioButton4.ForeColor = System.Drawing.Color.Red;
			this.radioButton4.Location = new System.Drawing.Point(8, 40);
			this.radioButton4.Name = "radioButton4";
			this.radioButton4.Size = new System.Drawing.Size(112, 24);
			this.radioButton4.TabIndex = 4;
			this.radioButton4.Text = "Current";
			// 
			// rButtonRandomData
			// 
			this.rButtonRandomData.ForeColor = System.Drawing.Color.Red;
			this.rButtonRandomData.Location = new System.Drawing.Point(32, 120);
			this.rButtonRandomData.Name = "rButtonRandomData";
			this.rButtonRandomData.Size = new System.Drawing.Size(128, 24);
			this.rButtonRandomData.TabIndex = 3;
			this.rButtonRandomData.Text = "Random Data Sets";
			// 
			// rButtonSeqData
			// 
			this.rButtonSeqData.ForeColor = System.Drawing.Color.Red;
			this.rButtonSeqData.Location = new System.Drawing.Point(32, 96);
			this.rButtonSeqData.Name = "rButtonSeqData";
			this.rButtonSeqData.Size = new System.Drawing.Size(232, 24);
			this.rButtonSeqData.TabIndex = 2;
			this.rButtonSeqData.Text = "Sequential Data Sets in Offline Database";
			// 
			// rButtonTimeIncr
			// 
			this.rButtonTimeIncr.ForeColor = System.Drawing.Color.Red;
			this.rButtonTimeIncr.Location = new System.Drawing.Point(32, 72);
			this.rButtonTimeIncr.Name = "rButtonTimeIncr";
			this.rButtonTimeIncr.Size = new System.Drawing.Size(112, 24);
			this.rButtonTimeIncr.TabIndex = 1;
			this.rButtonTimeIncr.Text = "Time Increment";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.cmbMin);
			this.groupBox1.Controls.Add(this.txtLag);
			this.groupBox1.Controls.Add(this.lblLag);
			this.groupBox1.Controls.Add(this.rButtonCurrent);
			this.groupBox1.Controls.Add(this.rButtonHist);
			this.groupBox1.Controls.Add(this.rButtonEorwardLookin);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(310, 96);
			this.groupBox1.TabIndex = 3;
			this.groupBox1.TabStop = false;
			// 
			// cmbMin
			// 
			this.cmbMin.Location = new System.Drawing.Point(240, 16);
			this.cmbMin.Name = "cmbMin";
			this.cmbMin.Size = new System.Drawing.Size(56, 21);
			this.cmbMin.TabIndex = 101;
			this.cmbMin.Text = "Min";
			// 
			// txtLag
			// 
			this.txtLag.Location = new System.Drawing.Point(200, 16);
			this.txtLag.Name = "txtLag";
			this.txtLag.Size = new System.Drawing.Size(40, 20);
			this.txtLag.TabIndex = 100;
			this.txtLag.Text = "0";
			this.txtLag.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// lblLag
			// 
			this.lblLag.ForeColor = System.Drawing.Color.Red;
			this.lblLag.Location = new System.Drawing.Point(168, 16);
			this.lblLag.Name = "lblLag";
			this.lblLag.Size = new System.Drawing.Size(32, 23);
			this.lblLag.TabIndex = 99;
			this.lblLag.Text = "Lag:";
			this.lblLag.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// rButtonCurrent
			// 
			this.rButtonCurrent.ForeColor = System.Drawing.Color.Red;
			this.rButtonCurrent.Location = new System.Drawing.Point(8, 16);
			this.rButtonCurrent.Name = "rButtonCurrent";
			this.rButtonCurrent.Size = new System.Drawing.Size(112, 24);
			this.rButtonCurrent.TabIndex = 0;
			this.rButtonCurrent.Text = "Current";
			// 
			// rButtonHist
			// 
			this.rButtonHist.ForeColor = System.Drawing.Color.Red;
			this.rButtonHist.Location = new System.Drawing.Point(8, 40);
			this.rButtonHist.Name = "rButtonHist";
			this.rButtonHist.Size = new System.Drawing.Size(112, 24);
			this.rButtonHist.TabIndex = 1;
			this.rButtonHist.Text = "Historian";
			// 
			// rButtonEorwardLookin
			// 
			this.rButtonEorwardLookin.ForeColor = System.Drawing.Color.Red;
			this.rButtonEorwardLookin.Location = new System.Drawing.Point(8, 64);
			this.rButtonEorwardLookin.Name = "rButtonEorwardLookin";
			this.rButtonEorwardLookin.Size = new System.Drawing.Size(112, 24);
			this.rButtonEorwardLookin.TabIndex = 2;
			this.rButtonEorwardLookin.Text = "Forward Looking";
			// 
			// panel6
			// 
			this.panel6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel6.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel6.Location = new System.Drawing.Point(312, 326);
			this.panel6.Name = "panel6";
			this.panel6.Size = new System.Drawing.Size(480, 288);
			this.panel6.TabIndex = 2;
			// 
			// panel7
			// 
			this.panel7.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel7.Controls.Add(this.chkSysStatus);
			this.panel7.Controls.Add(this.chkscenarios);
			this.panel7.Controls.Add(this.chcContOptimizer);
			this.panel7.Controls.Add(this.chkDisConOptimizer);
			this.panel7.Dock = System.Windows.Forms.DockStyle.Left;
			this.panel7.Location = new System.Drawing.Point(312, 120);
			this.panel7.Name = "panel7";
			this.panel7.Size = new System.Drawing.Size(176, 206);
			this.panel7.TabIndex = 3;
			// 
			// chkSysStatus
			// 
			this.chkSysStatus.ForeColor = System.Drawing.Color.Red;
			this.chkSysStatus.Location = new System.Drawing.Point(8, 16);
			this.chkSysStatus.Name = "chkSysStatus";
			this.chkSysStatus.TabIndex = 112;
			this.chkSysStatus.Text = "System Status";
			// 
			// chkscenarios
			// 
			this.chkscenarios.ForeColor = System.Drawing.Color.Red;
			this.chkscenarios.Location = new System.Drawing.Point(8, 56);
			this.chkscenarios.Name = "chkscenarios";
			this.chkscenarios.TabIndex = 111;
			this.chkscenarios.Text = "Scenarios";
			// 
			// chcContOptimizer
			// 
			this.chcContOptimizer.ForeColor = System.Drawing.Color.Red;
			this.chcContOptimizer.Location = new System.Drawing.Point(8, 96);
			this.chcContOptimizer.Name = "chcContOptimizer";
			this.chcContOptimizer.Size = new System.Drawing.Size(128, 24);
			this.chcContOptimizer.TabIndex = 110;
			this.chcContOptimizer.Text = "Continues Optimizer";
			// 
			// chkDisConOptimizer
			// 
			this.chkDisConOptimizer.ForeColor = System.Drawing.Color.Red;
			this.chkDisConOptimizer.Location = new System.Drawing.Point(8, 136);
			this.chkDisConOptimizer.Name = "chkDisConOptimizer";
			this.chkDisConOptimizer.Size = new System.Drawing.Size(144, 24);
			this.chkDisConOptimizer.TabIndex = 109;
			this.chkDisConOptimizer.Text = "Discontinues Optimizer";
			// 
			// RunControl
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(792, 614);
			this.Controls.Add(this.panel7);
			this.Controls.Add(this.panel6);
			this.Controls.Add(this.panel5);
			this.Controls.Add(this.panel1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "RunControl";
			this.Text = "Tandom Runs";
			this.panel1.ResumeLayout(false);
			this.panel4.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.panel5.ResumeLayout(false);
			this.groupBoxSerise.ResumeLayout(false);
			this.groupBoxCurrRun.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.panel7.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Runs each time the CmbDataSorce selection changes, as wired in InitializeComponent.
		/// </summary>
		private void comboBox2_SelectedIndexChanged(object sender, System.EventArgs e)
		{
	
		}
				
	} //End Main Form Class
} //End Namespace
