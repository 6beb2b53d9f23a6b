using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Valnoria.BusinessObjects;
using Valnoria.Utils;
using Valnoria.LightRidge.DashBoardControlsLibrary;
using HeaderDispatcher = Valnoria.Utils.HeaderDispatcher;
using MessageDispatcher = Valnoria.Utils.MessageDispatcher;

namespace Valnoria.LightRidge.BusinessObjects.TypeEditors
{
	/// <summary>
	/// Dialog to build and evaluate inbuild functions or scripts on formula parameters.
	/// </summary>
	public class InbuildFormulas  : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ComboBox cmbFunctions;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Panel panelFunctionSelection;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button btnEvaluat;
		private System.Windows.Forms.Button btnSave;
		private System.Windows.Forms.Button BtnCancel;
		private System.Windows.Forms.Splitter splitter2;
		private System.Windows.Forms.Panel pnlPropertyValues;
		public System.Windows.Forms.Label lblResult;
		private System.Windows.Forms.Label labelFunctionName;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Splitter splitter3;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Panel pnlAddUC;
		private System.Windows.Forms.Panel panelGroupBoxContainer;
		private System.Windows.Forms.Splitter splitter4;
		private System.Windows.Forms.Panel panelScriptContainer;
		public System.Windows.Forms.TextBox txtScriptBox;
		private System.Windows.Forms.Label labelHelp;
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		public System.Windows.Forms.RadioButton rButtonScript;
		private System.Windows.Forms.RadioButton rButtonFunction;
		private System.Windows.Forms.Button btnClearScript;
		private PictureBox pictureBox1;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		Dictionary<object, UserControl> addedControl = new Dictionary<object, UserControl>();

		ArrayList formulaParams = new ArrayList();
		CustomCollection dataSource = null;
		ArrayList fParams = new ArrayList();
		Panel pnlContainer = null;
		bool isVisible = true;
		
		public InbuildFormulas(ArrayList FormulaParams , CustomCollection ParentCollection)
		{
			//
			// Required for Windows Form Designer support
			//
			formulaParams = FormulaParams;
			dataSource = ParentCollection;

			
			InitializeComponent();
			// Runs after InitializeComponent, so every control already exists. It replaces each
			// control's text with the localized string for its Tag.
			getControlText(this);
			LoadFunctionsCombo();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InbuildFormulas));
			this.cmbFunctions = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.panelFunctionSelection = new System.Windows.Forms.Panel();
			this.btnClearScript = new System.Windows.Forms.Button();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.rButtonFunction = new System.Windows.Forms.RadioButton();
			this.rButtonScript = new System.Windows.Forms.RadioButton();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.panel1 = new System.Windows.Forms.Panel();
			this.labelFunctionName = new System.Windows.Forms.Label();
			this.lblResult = new System.Windows.Forms.Label();
			this.BtnCancel = new System.Windows.Forms.Button();
			this.btnSave = new System.Windows.Forms.Button();
			this.btnEvaluat = new System.Windows.Forms.Button();
			this.splitter2 = new System.Windows.Forms.Splitter();
			this.pnlPropertyValues = new System.Windows.Forms.Panel();
			this.panelScriptContainer = new System.Windows.Forms.Panel();
			this.txtScriptBox = new System.Windows.Forms.TextBox();
			this.splitter4 = new System.Windows.Forms.Splitter();
			this.panelGroupBoxContainer = new System.Windows.Forms.Panel();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.pnlAddUC = new System.Windows.Forms.Panel();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.splitter3 = new System.Windows.Forms.Splitter();
			this.panel2 = new System.Windows.Forms.Panel();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.labelHelp = new System.Windows.Forms.Label();
			this.panelFunctionSelection.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.panel1.SuspendLayout();
			this.pnlPropertyValues.SuspendLayout();
			this.panelScriptContainer.SuspendLayout();
			this.panelGroupBoxContainer.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.pnlAddUC.SuspendLayout();
			this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// cmbFunctions
			// 
			this.cmbFunctions.Location = new System.Drawing.Point(152, 10);
			this.cmbFunctions.Name = "cmbFunctions";
			this.cmbFunctions.Size = new System.Drawing.Size(121, 21);
			this.cmbFunctions.TabIndex = 0;
			this.cmbFunctions.Tag = "SID_FUNCTIONS";
			this.cmbFunctions.SelectedIndexChanged += new System.EventHandler(this.cmbFunctions_SelectedIndexChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(24, 10);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(100, 23);
			this.label1.TabIndex = 1;
			this.label1.Tag = "SID_FUNCTIONS";
			// 
			// panelFunctionSelection
			// 
			this.panelFunctionSelection.Controls.Add(this.btnClearScript);
			this.panelFunctionSelection.Controls.Add(this.groupBox2);
			this.panelFunctionSelection.Controls.Add(this.label1);
			this.panelFunctionSelection.Controls.Add(this.cmbFunctions);
			this.panelFunctionSelection.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelFunctionSelection.Location = new System.Drawing.Point(0, 0);
			this.panelFunctionSelection.Name = "panelFunctionSelection";
			this.panelFunctionSelection.Size = new System.Drawing.Size(680, 48);
			this.panelFunctionSelection.TabIndex = 2;
			// 
			// btnClearScript
			// 
			this.btnClearScript.Location = new System.Drawing.Point(564, 9);
			this.btnClearScript.Name = "btnClearScript";
			this.btnClearScript.Size = new System.Drawing.Size(76, 23);
			this.btnClearScript.TabIndex = 3;
			this.btnClearScript.Tag = "SID_CLEAR_SCRIPT";
			this.btnClearScript.UseVisualStyleBackColor = true;
			this.btnClearScript.Click += new System.EventHandler(this.btnClearScript_Click);
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.rButtonFunction);
			this.groupBox2.Controls.Add(this.rButtonScript);
			this.groupBox2.Location = new System.Drawing.Point(288, 0);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(264, 40);
			this.groupBox2.TabIndex = 2;
			this.groupBox2.TabStop = false;
			this.groupBox2.Tag = "SID_OPTION";
			// 
			// rButtonFunction
			// 
			this.rButtonFunction.Checked = true;
			this.rButtonFunction.Location = new System.Drawing.Point(144, 17);
			this.rButtonFunction.Name = "rButtonFunction";
			this.rButtonFunction.Size = new System.Drawing.Size(112, 16);
			this.rButtonFunction.TabIndex = 1;
			this.rButtonFunction.TabStop = true;
			this.rButtonFunction.Tag = "SID_EVALUTE_FUNCTION";
			// 
			// rButtonScript
			// 
			this.rButtonScript.Location = new System.Drawing.Point(24, 17);
			this.rButtonScript.Name = "rButtonScript";
			this.rButtonScript.Size = new System.Drawing.Size(104, 16);
			this.rButtonScript.TabIndex = 0;
			this.rButtonScript.Tag = "SID_EVALUTE_SCRIPT";
			this.rButtonScript.CheckedChanged += new System.EventHandler(this.rButtonScript_CheckedChanged);
			// 
			// splitter1
			// 
			this.splitter1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitter1.Location = new System.Drawing.Point(0, 48);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(680, 3);
			this.splitter1.TabIndex = 3;
			this.splitter1.TabStop = false;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.labelFunctionName);
			this.panel1.Controls.Add(this.lblResult);
			this.panel1.Controls.Add(this.BtnCancel);
			this.panel1.Controls.Add(this.btnSave);
			this.panel1.Controls.Add(this.btnEvaluat);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(0, 398);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(680, 48);
			this.panel1.TabIndex = 4;
			// 
			// labelFunctionName
			// 
			this.labelFunctionName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelFunctionName.Location = new System.Drawing.Point(8, 16);
			this.labelFunctionName.Name = "labelFunctionName";
			this.labelFunctionName.Size = new System.Drawing.Size(48, 23);
			this.labelFunctionName.TabIndex = 4;
			this.labelFunctionName.Tag = "SID_RESULT";
			// 
			// lblResult
			// 
			this.lblResult.Location = new System.Drawing.Point(64, 16);
			this.lblResult.Name = "lblResult";
			this.lblResult.Size = new System.Drawing.Size(88, 23);
			this.lblResult.TabIndex = 3;
			// 
			// BtnCancel
			// 
			this.BtnCancel.Location = new System.Drawing.Point(593, 16);
			this.BtnCancel.Name = "BtnCancel";
			this.BtnCancel.Size = new System.Drawing.Size(75, 23);
			this.BtnCancel.TabIndex = 2;
			this.BtnCancel.Tag = "SID_CANCEL";
			this.BtnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
			// 
			// btnSave
			// 
			this.btnSave.Location = new System.Drawing.Point(513, 16);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(75, 23);
			this.btnSave.TabIndex = 1;
			this.btnSave.Tag = "SID_SAVE";
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// btnEvaluat
			// 
			this.btnEvaluat.Location = new System.Drawing.Point(433, 16);
			this.btnEvaluat.Name = "btnEvaluat";
			this.btnEvaluat.Size = new System.Drawing.Size(75, 23);
			this.btnEvaluat.TabIndex = 0;
			this.btnEvaluat.Tag = "SID_EVALUTE";
			this.btnEvaluat.Click += new System.EventHandler(this.btnEvaluat_Click);
			// 
			// splitter2
			// 
			this.splitter2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.splitter2.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.splitter2.Location = new System.Drawing.Point(0, 395);
			this.splitter2.Name = "splitter2";
			this.splitter2.Size = new System.Drawing.Size(680, 3);
			this.splitter2.TabIndex = 5;
			this.splitter2.TabStop = false;
			// 
			// pnlPropertyValues
			// 
			this.pnlPropertyValues.Controls.Add(this.panelScriptContainer);
			this.pnlPropertyValues.Controls.Add(this.splitter4);
			this.pnlPropertyValues.Controls.Add(this.panelGroupBoxContainer);
			this.pnlPropertyValues.Controls.Add(this.splitter3);
			this.pnlPropertyValues.Controls.Add(this.panel2);
			this.pnlPropertyValues.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlPropertyValues.Location = new System.Drawing.Point(0, 51);
			this.pnlPropertyValues.Name = "pnlPropertyValues";
			this.pnlPropertyValues.Size = new System.Drawing.Size(680, 344);
			this.pnlPropertyValues.TabIndex = 6;
			this.pnlPropertyValues.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlPropertyValues_Paint);
			// 
			// panelScriptContainer
			// 
			this.panelScriptContainer.Controls.Add(this.txtScriptBox);
			this.panelScriptContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelScriptContainer.Location = new System.Drawing.Point(379, 0);
			this.panelScriptContainer.Name = "panelScriptContainer";
			this.panelScriptContainer.Size = new System.Drawing.Size(301, 293);
			this.panelScriptContainer.TabIndex = 10;
			// 
			// txtScriptBox
			// 
			this.txtScriptBox.AcceptsReturn = true;
			this.txtScriptBox.AcceptsTab = true;
			this.txtScriptBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.txtScriptBox.Location = new System.Drawing.Point(0, 0);
			this.txtScriptBox.Multiline = true;
			this.txtScriptBox.Name = "txtScriptBox";
			this.txtScriptBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.txtScriptBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.txtScriptBox.Size = new System.Drawing.Size(301, 293);
			this.txtScriptBox.TabIndex = 0;
			// 
			// splitter4
			// 
			this.splitter4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.splitter4.Location = new System.Drawing.Point(376, 0);
			this.splitter4.Name = "splitter4";
			this.splitter4.Size = new System.Drawing.Size(3, 293);
			this.splitter4.TabIndex = 9;
			this.splitter4.TabStop = false;
			// 
			// panelGroupBoxContainer
			// 
			this.panelGroupBoxContainer.Controls.Add(this.groupBox1);
			this.panelGroupBoxContainer.Dock = System.Windows.Forms.DockStyle.Left;
			this.panelGroupBoxContainer.Location = new System.Drawing.Point(0, 0);
			this.panelGroupBoxContainer.Name = "panelGroupBoxContainer";
			this.panelGroupBoxContainer.Size = new System.Drawing.Size(376, 293);
			this.panelGroupBoxContainer.TabIndex = 8;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.pnlAddUC);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(376, 293);
			this.groupBox1.TabIndex = 7;
			this.groupBox1.TabStop = false;
			// 
			// pnlAddUC
			// 
			this.pnlAddUC.AutoScroll = true;
			this.pnlAddUC.Controls.Add(this.textBox1);
			this.pnlAddUC.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlAddUC.Location = new System.Drawing.Point(3, 16);
			this.pnlAddUC.Name = "pnlAddUC";
			this.pnlAddUC.Size = new System.Drawing.Size(370, 274);
			this.pnlAddUC.TabIndex = 0;
			// 
			// textBox1
			// 
			this.textBox1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.textBox1.Location = new System.Drawing.Point(0, 242);
			this.textBox1.Multiline = true;
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size(370, 32);
			this.textBox1.TabIndex = 0;
			// 
			// splitter3
			// 
			this.splitter3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.splitter3.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.splitter3.Location = new System.Drawing.Point(0, 293);
			this.splitter3.Name = "splitter3";
			this.splitter3.Size = new System.Drawing.Size(680, 3);
			this.splitter3.TabIndex = 2;
			this.splitter3.TabStop = false;
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.pictureBox1);
			this.panel2.Controls.Add(this.labelHelp);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel2.Location = new System.Drawing.Point(0, 296);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(680, 48);
			this.panel2.TabIndex = 1;
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(644, 18);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(24, 24);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBox1.TabIndex = 1;
			this.pictureBox1.TabStop = false;
			this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
			// 
			// labelHelp
			// 
			this.labelHelp.Dock = System.Windows.Forms.DockStyle.Fill;
			this.labelHelp.Location = new System.Drawing.Point(0, 0);
			this.labelHelp.Name = "labelHelp";
			this.labelHelp.Size = new System.Drawing.Size(680, 48);
			this.labelHelp.TabIndex = 0;
			this.labelHelp.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// InbuildFormulas
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(680, 446);
			this.Controls.Add(this.pnlPropertyValues);
			this.Controls.Add(this.splitter2);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.panelFunctionSelection);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "InbuildFormulas";
			this.Tag = "SID_INBUILD_FUNCTION";
			this.panelFunctionSelection.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.pnlPropertyValues.ResumeLayout(false);
			this.panelScriptContainer.ResumeLayout(false);
			this.panelScriptContainer.PerformLayout();
			this.panelGroupBoxContainer.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.pnlAddUC.ResumeLayout(false);
			this.pnlAddUC.PerformLayout();
			this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
		} 

		#endregion

		/// <summary>
		/// Load inbuild functions
		/// </summary>
		private void LoadFunctionsCombo()
		{
			cmbFunctions.Items.Add(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_STDEV"));
			cmbFunctions.Items.Add(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_MAX"));
			cmbFunctions.Items.Add(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_COUNT"));
			cmbFunctions.Items.Add(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_AVERAGE"));
			cmbFunctions.Items.Add(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_SUM"));
			cmbFunctions.Items.Add(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_SIN"));
			cmbFunctions.Items.Add(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_COS"));
			cmbFunctions.Items.Add(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_MIN"));
			cmbFunctions.Items.Add(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_POWER_X^Y"));
		}

		/// <summary>
		/// Event to Invoke when selecting different inbuild functions
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void cmbFunctions_SelectedIndexChanged(object sender, EventArgs e)
		{
			ComboBox comboBox = sender as ComboBox;
			LoadPanalPropertyValues(comboBox.SelectedItem.ToString());
			labelHelp.Text = SetHelpText(comboBox.SelectedItem.ToString());
		}
		private void LoadPanalPropertyValues(string functionName)
		{
			// Each function switch discards the old container and clears addedControl, so the keys
			// always describe the controls on screen right now.
			if(pnlAddUC.Controls.Contains(pnlContainer))
			{
				addedControl.Clear();
				pnlAddUC.Controls.Remove(pnlContainer);
				pnlContainer = new Panel();
				pnlContainer.Dock = DockStyle.Fill;
				pnlContainer.AutoScroll = true;
				pnlAddUC.Controls.Add(pnlContainer);
			}
				// If controls are not added to the form at design time
			else
			{
				pnlContainer = new Panel();
				pnlContainer.Dock = DockStyle.Fill;
				pnlContainer.AutoScroll = true;
				pnlAddUC.Controls.Add(pnlContainer);
			}
			LoadPanalForm(functionName);
		}
		#region Public variables and events

		FormulaWindow formulaWnd = null;
		ScriptEditor scriptWnd=null;
		public FormulaWindow FormulaWnd
		{
			get
			{
				return formulaWnd;
			}
			set
			{
				formulaWnd = value;
			}
		}

		public ScriptEditor ScriptWnd
		{
			get{return scriptWnd ;}
			set{scriptWnd=value;}
		}

		bool runScript = false;

		private void BtnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		///<summary>
		/// Invokes when Evalute button clicks
		///</summary>
		///<param name="sender">Object Compoent (Here, Evalute button) on which event is raised</param>
		///<param name="e">Paramentes that action performs</param>
		private void btnEvaluat_Click(object sender, System.EventArgs e)
		{
			// In script mode the typed script runs whether or not a function is selected. In
			// function mode a selection is required.
			if(cmbFunctions.SelectedItem!=null)
			{
				string functionName = cmbFunctions.SelectedItem.ToString();
				
				if(!runScript)
				{
				 Evalute(functionName);
				}
				else
				{
					EvaluteFunction();
				}
				
			}
			else if(runScript)
			{
				EvaluteFunction();
			}
			else
			{
				MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_SELECT_PROPER_FUNCTION");
			}
		}
		/// <summary>
		/// Fills a ComboBox with parameters names 
		/// </summary>
		/// <param name="cmb">Reference to a ComboBox</param>
		private void fillParamsCombo(ComboBox cmb)
		{
			for(int count=0;count<formulaParams.Count;count++)
			{
				BELLATORFormulaParam fParams = formulaParams[count] as BELLATORFormulaParam;
				cmb.Items.Add(fParams.ParamName);
			}
		}
		
		/// <summary>
		/// Loads General Panal
		/// </summary>
		/// <param name="functionName">Function name to display in GroupBox header</param>
		private void LoadPanalGeneral(string functionName)
		{	
			if(formulaParams.Count == 0)
			{
				MessageBox.Show("SID_LABLE","SID_SELECT_PARAM",MessageBoxButtons.OK);
			}
			else
			{
				// Builds one row per parameter. The rows are added in reverse, and a panel docked
				// Top that is added later stacks above the earlier ones, so row 0 ends up on top.
				for(int count = formulaParams.Count-1 ;count >= 0 ; count--)
				{
					groupBox1.Text=functionName;
					Panel pl = new Panel();
					pl.Dock = DockStyle.Top;
					UserControlEnterValues ucAV = new UserControlEnterValues();
					pl.Width = ucAV.Width;
					pl.Height = ucAV.Height;
					// Population ComboBox
					fillParamsCombo(ucAV.comboBox1);
					ucAV.comboBox1.Name = "CmbBox"+count.ToString();
					ucAV.comboBox1.SelectedIndexChanged += new EventHandler(comboBox1_SelectedIndexChanged);
					ucAV.Name  = count.ToString();
					// Storing User Controls in Hash Table
					if(!addedControl.ContainsKey(count))
					{
						addedControl.Add(count , ucAV );
					}
					else
					{
						// Control has already been added to container
						break;
					}
					ucAV.Visible = false;
					ucAV.Dock = DockStyle.Fill;
					// Reloading the container
					pl.Controls.Add(ucAV);
					pnlContainer.Controls.Add(pl);
				}
				// Makeing visible first User Control which Contains comboBox for selecting a single propert
				UserControlEnterValues uc1 = addedControl[0] as UserControlEnterValues;
				uc1.Visible = true;
			}
		}

		/// <summary>
		/// Loads Panal for COS and SIN 
		/// </summary>
		/// <param name="functionName">Function name to display in GroupBox header</param>
        private void LoadPanalCOSTANSIN(string functionName)
		{
			labelFunctionName.Text = "Result:";

			UserControlEnterValues ucAV = new UserControlEnterValues();
			fillParamsCombo(ucAV.comboBox1);
			ucAV.comboBox1.SelectedIndexChanged += new EventHandler(comboBox1_SelectedIndexChanged);
			// Named for index 0 so that comboBox1_SelectedIndexChanged finds this row under key 0.
			ucAV.comboBox1.Name = "CmbBox"+0.ToString();
			// The check is against the function name, but the entry is added under key 0. Row 0 is
			// what SIN and COS read back.
			if(!addedControl.ContainsKey(functionName))
			{
				addedControl.Add(0, ucAV );
			}
			
			groupBox1.Text = functionName;
			ucAV.Dock = DockStyle.Top;
			ucAV.textBox1.Name = "textBox";
			ucAV.label1.Text = "Value";
			pnlContainer.Controls.Add(ucAV);
		}

		/// <summary>
		/// Load Panal for count
		/// </summary>
		/// <param name="functionName">Function name to display in GroupBox header</param>
        private void LoadPanalCOUNTIF(string functionName)
		{
			UserControlCountIF ucCountIF = new UserControlCountIF();
			if(!addedControl.ContainsKey(functionName))
			{
				addedControl.Add(functionName , ucCountIF);
			}

			ucCountIF.CmbOption.SelectedIndexChanged += new EventHandler(CmbOption_SelectedIndexChanged);
			pnlContainer.Controls.Add(ucCountIF);
			ucCountIF.Dock = DockStyle.Top;
			LoadPanalGeneral(functionName);
			groupBox1.Text = functionName;
        }
        
		/// <summary>
		/// Load Panal for Power of X^Y
		/// </summary>
		/// <param name="functionName">Function name to display in GroupBox header</param>
		private void LoadPanalPowerXtoY(string functionName)
		{	
			UserControlPowerXtoY ucPOWXTOY = new UserControlPowerXtoY();
			if(!addedControl.ContainsKey(functionName))
			{
				addedControl.Add(functionName , ucPOWXTOY);
			}

			ucPOWXTOY.cmbXParam.SelectedIndexChanged += new EventHandler(cmbXParam_SelectedIndexChanged);
			ucPOWXTOY.cmbYParam.SelectedIndexChanged += new EventHandler(cmbYParam_SelectedIndexChanged);
			pnlContainer.Controls.Add(ucPOWXTOY);
			ucPOWXTOY.Dock= DockStyle.Top;
			fillParamsCombo(ucPOWXTOY.cmbXParam);
			fillParamsCombo(ucPOWXTOY.cmbYParam);
			groupBox1.Text = functionName;
	
		}

		/// <summary>
		/// Shows the value of the parameter selected as Y
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void cmbYParam_SelectedIndexChanged(object sender, EventArgs e)
		{
			ComboBox cmbYParam = sender as ComboBox;
			string propertyName = cmbYParam.SelectedItem.ToString();
			// The key has to match the function name that LoadPanalPowerXtoY used as its key.
			UserControlPowerXtoY uc = addedControl["PowerOfX^Y"] as UserControlPowerXtoY;
			for(int count=0;count<formulaParams.Count;count++)
			{
				BELLATORFormulaParam fParams = formulaParams[count] as BELLATORFormulaParam;
				if(fParams.ParamName == propertyName)
				{ 
					if(fParams.CurrentValue == "" || fParams.CurrentValue == null)
					{
				  MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_PROPVALUE_NULL", "SID_LABLE" ,MessageBoxButtons.OK ,MessageBoxIcon.Information );
					  return;
					}
					uc.txtYValue.Text = fParams.CurrentValue;
					LRRUOM objUOM = BELLATORModel.ChildModel.UOMs.GetUOMObjectFromID(fParams.UIUOM);
					string uomName= "";
					if(objUOM!=null)
					{
						uomName=objUOM.Name;
					}
					uc.lblYParam.Text = "("+uomName+")  " + fParams.PropertyName;
					// Every pick is appended to the form-level list, so picking again adds the
					// same parameter another time.
					this.fParams.Add(fParams);
					break;
				}
			}			
		}
		
		/// <summary>
		/// Shows the value of the parameter selected as X
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void cmbXParam_SelectedIndexChanged(object sender, EventArgs e)
		{
			ComboBox cmbXParam = sender as ComboBox;
			string propertyName = cmbXParam.SelectedItem.ToString();
			UserControlPowerXtoY uc = addedControl["PowerOfX^Y"] as UserControlPowerXtoY;
			for(int count=0;count<formulaParams.Count;count++)
			{
				BELLATORFormulaParam fParams = formulaParams[count] as BELLATORFormulaParam;
				if(fParams.ParamName == propertyName)
				{ 
					if(fParams.CurrentValue == "" || fParams.CurrentValue == null)
					{
						MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_PROPVALUE_NULL", "SID_LABLE" ,MessageBoxButtons.OK , MessageBoxIcon.Information );
						return;						
					}
					uc.txtXValue.Text = fParams.CurrentValue;
					LRRUOM objUOM = BELLATORModel.ChildModel.UOMs.GetUOMObjectFromID(fParams.UIUOM);
					string uomName= "";
					if(objUOM!=null)
					{
						uomName=objUOM.Name;
					}
					uc.labelXParam.Text = "("+ uomName+")"+"  " + fParams.PropertyName;
					this.fParams.Add(fParams);
					break;
				}
			}			
		}
		
		/// <summary>
		/// Load Panal for IF Condition
		/// </summary>
		/// <param name="functionName">Function name to display in GroupBox header</param>
		private void LoadIFConditionPanal(string functionName)
		{	
			UserControlIFCondition uc = new UserControlIFCondition();
			if(!addedControl.ContainsKey(functionName))
			{
				addedControl.Add(functionName , uc);
			}
			pnlContainer.Controls.Add(uc);
			uc.Dock = DockStyle.Top;
			LoadPanalGeneral(functionName);
			groupBox1.Text = functionName;
		}
        
		/// <summary>
		/// This is use set help text of each functions
		/// </summary>
		/// <param name="FunctionName">Name of function</param>
		/// <returns>Returns Help string</returns>
		private string SetHelpText(string FunctionName)
		{
			try
			{
				string strHelp="";

				// These cases compare against the displayed item text, so they match only when the
				// localized names are exactly these strings.
				switch(FunctionName)
				{
					case "MAX":
						strHelp = "MAX(number1,number2,...)\nNumber1, number2, ...    are numbers for which you want to find the maximum value.";
						break;
					case "MIN":
						strHelp = "MIN(number1,number2,...)\nNumber1, number2, ...    are numbers for which you want to find the minimum value.";
						break;
					case "STDEV":
						strHelp = "STDEV(number1,number2,...)\nNumber1, number2, ...    are number which you want to find the Standard Deviation Factor.";
						break;
					case "IF":
						break;
					case "COUNT":
						break;
					case "AVERAGE":
						strHelp = "AVERAGE(number1,number2,...)\nNumber1, number2, ...    are numeric arguments for which you want the average.";
						break;
					case "SUM":
						strHelp = "SUM(number1,number2, ...)\nNumber1, number2, ...    are arguments for which you want the total value or sum.";
						break;
					case "SIN":
						strHelp = "SIN(number)\nNumber is the angle in radians for which you want the sine.";
						break;
					case "SUMIF":
						break;
					case "COS":
						strHelp = "COS(number)\nNumber is the angle in radians for which you want the cosine.";
						break;
					case "COUNTIF":
						break;
					case "PowerOfX^Y":
						strHelp ="PowerOf X^Y";
						break;
				}
				return strHelp;
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}
		/// <summary>
		/// Load Panal for function selected
		/// </summary>
		/// <param name="FunctionName">Function Name</param>
		private void LoadPanalForm(string FunctionName)
		{
			try
			{
				switch(FunctionName)
				{
					case "MAX":
						LoadPanalGeneral(FunctionName);
						break;

					case "MIN":
						LoadPanalGeneral(FunctionName);
						break;

					case "STDEV":
						LoadPanalGeneral(FunctionName);
						break;

					case "IF":
						LoadIFConditionPanal(FunctionName);
						break;

					case "COUNT":
					break;

					case "AVERAGE":
						LoadPanalGeneral(FunctionName);
						break;

					case "SUM":
						LoadPanalGeneral(FunctionName);
						break;

					case "SIN":
						LoadPanalCOSTANSIN(FunctionName);
						break;

					case "SUMIF":
						break;

					case "COS":
						LoadPanalCOSTANSIN(FunctionName);
						break;

					case "COUNTIF":
						LoadPanalCOUNTIF(FunctionName);
						break;

					case "PowerOfX^Y":
						LoadPanalPowerXtoY(FunctionName);
						break;
				}
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}
		/// <summary>
		/// Evalute the caculation
		/// </summary>
		/// <param name="functionName">Function Name</param>
		private void Evalute(string functionName)
		{
			try
			{
				switch(functionName)
				{
					case "MAX":
						MAXVALUE();
						break;

					case "MIN":
						MINVALUE();
						break;

					case "STDEV":
						STDEV();
						break;

					case "COUNT":
					break;

					case "AVERAGE":
						AVERAGE();
						break;

					case "SUM":
						SUM();
						break;

					case "SIN":
						SIN();
						break;

					case "SUMIF":
						break;

					case "COS":
						COS();
						break;

					case "PowerOfX^Y":
						PowerOfXToY(functionName);
						break;

					case "COUNTIF":
						int result1 = COUNTIF(functionName);
						lblResult.Text = result1.ToString();
						break;
				}
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}
		
		/// <summary>
		/// This is use get text from resource file for each control
		/// </summary>
		/// <param name="ctl">Object of control to set the text</param>
		private void getControlText(Control ctl)
		{
			if(ctl.Tag != null)
			{
				ctl.Text = HeaderDispatcher.BELLATORHeaderText.GetHeaderString(ctl.Tag.ToString());
			}
			foreach(Control child in ctl.Controls)
				getControlText(child);
		}
		#endregion
		/// <summary>
		/// Execute Script
		/// </summary>
		public void EvaluteFunction()
		{
			bool allParamsHaveValues = true;//Flag to indicate all Params have values
			   
			if(txtScriptBox.Text!="")
			{
				BELLATORFormulaParams LocalParams	=new BELLATORFormulaParams();
				//dataSource ==Class objects collection Which has the Script to be Run
				//This is a refernce to the Custom Collection

				
				//Commom for both
				for(int count=0;count<formulaParams.Count;count++)
				{
					BELLATORFormulaParam fParams = formulaParams[count] as BELLATORFormulaParam;
				
					//ADD to Object	that can be Passed
					LocalParams.Add(fParams);
					// A parameter whose value is null or whitespace clears allParamsHaveValues. That blocks the
					// run, though compilation still happens.
					if(fParams.CurrentValue==null||fParams.CurrentValue.Trim()=="")
					{
						//Set flag to indicate that All values are not defined so skip compilation
						allParamsHaveValues = false;
					}
				}

				string useDefinedScript = txtScriptBox.Text;
				ScriptEditor scriptEditor = new ScriptEditor();
				// A script that starts with "import System" is compiled exactly as written, with
				// no parsing and no template insertion.
				if(useDefinedScript.StartsWith("import System"))
				{
					//don't parse script!
					scriptEditor.DataSourceObj      = dataSource;
					scriptEditor.localCopyOfParamsObj=LocalParams;
					scriptEditor.ScriptValue        =useDefinedScript;
				
					//call compile method
					//if successful then 
					bool success = scriptEditor.CompileScript();
					if(success==true)
					{
						// The script is compiled even when some parameter has no value, but it is
						// run only when every parameter has one. Otherwise the label shows a
						// failure text.
						if(allParamsHaveValues)
						{
							lblResult.Text = scriptEditor.RunScript();
						}
						else
						{
							lblResult.Text = "Script Fail";
						}
					}
					// Copies the script back to the attached editor window. scriptWnd has to be
					// set through ScriptWnd before this runs.
					scriptWnd.ScriptValue = useDefinedScript;
				}
				else
				{
				
					string scriptValue            = BELLATORScriptParser.ScriptParser(useDefinedScript, LocalParams , dataSource);
				
					//Copy parsed script to ScriptEditor
					//Create another ScriptEditor to compile the script
					scriptEditor.DataSourceObj      = dataSource;
					scriptEditor.localCopyOfParamsObj=LocalParams;
					//Insert parsed script in script editor window
					int index=scriptEditor.ScriptValue.LastIndexOfAny(new char[]{'{'});
					string script = scriptEditor.ScriptValue.Insert(index+1,scriptValue);
					scriptEditor.ScriptValue        =script;

					//call compile method
					//if successful then Run
					bool success = scriptEditor.CompileScript();
					if(success==true)
					{
						if(allParamsHaveValues)
						{
							lblResult.Text = scriptEditor.RunScript();
						}
						else
						{
							lblResult.Text = "Script Failed";
						}
					}
				
					scriptWnd.ScriptValue = script;

				}
			}
			else
				MessageDispatcher.BELLATORMessagBox.ShowMessage(this , "SID_INVALID_SCRIPT" , "SID_LABLE" , MessageBoxButtons.OKCancel , MessageBoxIcon.Stop);

		}

		/// <summary>
		/// Runs a single generated statement such as "RESULT = SUM(a,b);". The statement is parsed
		/// against the parameters and placed inside the ScriptEditor template before it is
		/// compiled.
		/// </summary>
		public void EvaluteFunction(string s)
		{
			if(s!="")
			{
				bool allParamsHaveValues = true;
				string function = s;
				ScriptEditor SEObj = new ScriptEditor();
				BELLATORFormulaParams BELLATORFormulaParamsObj  =new BELLATORFormulaParams();
				// The same check as in EvaluteFunction(): any parameter without a value blocks the
				// run.
				for(int count=0;count<formulaParams.Count;count++)
				{
					BELLATORFormulaParam fParams = formulaParams[count] as BELLATORFormulaParam;
					BELLATORFormulaParamsObj.Add(fParams);
					if(fParams.CurrentValue==null||fParams.CurrentValue.Trim()=="")
					{
						allParamsHaveValues=false;
					}
				}
				function = BELLATORScriptParser.ScriptParser(function , BELLATORFormulaParamsObj , dataSource);
				//Copy parsed script to ScriptEditor
				//Create another ScriptEditor to compile the script
				SEObj.DataSourceObj = dataSource;
				SEObj.localCopyOfParamsObj = BELLATORFormulaParamsObj;
				//Insert parsed script in script editor window
				int index=SEObj.ScriptValue.LastIndexOfAny(new char[]{'{'});
				string script = SEObj.ScriptValue.Insert(index+1,function);
				SEObj.ScriptValue =script;
				//call compile method
				//if successful then Run
				if(SEObj.CompileScript()==true)
				{
					if(allParamsHaveValues)
					{
						lblResult.Text = SEObj.RunScript();
					}
					else
					{
						lblResult.Text = "Script Failed";
					}
				}
				scriptWnd.ScriptValue = script;
			}
			else
			{
				MessageDispatcher.BELLATORMessagBox.ShowMessage(this , "SID_INVALID_FUNCTION_PARAM" , "SID_LABLE" , MessageBoxButtons.OKCancel , MessageBoxIcon.Stop);
			}

		}
		#region Functions
		/// <summary>
		/// Function to get the Maximum value of the parameters.
		/// </summary>
		public void MAXVALUE()
		{
			//ADD function and outer begining parentheses
			string function = "MAX(";
			
			//For each control
			for (int count=0 ; count < formulaParams.Count ; count++)
			{
				UserControlEnterValues ucEG = addedControl[count] as UserControlEnterValues;
				if(ucEG.Visible)
				{
					if(ucEG.comboBox1.SelectedItem!=null)
					{
						if(ucEG.comboBox1.SelectedItem.ToString() != "" && ucEG.comboBox1.SelectedItem.ToString() !=null )
						{
							function = function + ucEG.comboBox1.SelectedItem.ToString() + ",";
						}
					}
					
				}
			}
			// Drops the trailing comma after the last chosen name, so "MAX(a,b," becomes
			// "MAX(a,b". If no name was chosen there is no comma and nothing is removed.
			if(function.EndsWith(","))
				function = function.Remove(function.LastIndexOf(","),1);
			// ADD Closing parentheses to the function
			function = function + ")";
			textBox1.Text = function +";";
			// textBox1 shows the call on its own. The script gets the assignment to RESULT, for
			// example "RESULT = MAX(a,b);".
			function = "RESULT = " + function +";";
			EvaluteFunction(function);
		}
		/// <summary>
		/// Function to get the Minimum value of the parameters.
		/// </summary>
		public void MINVALUE()
		{
			//ADD function and outer begining parentheses
			string function = "MIN(";
			
			//For each control
			for (int count=0 ; count < formulaParams.Count ; count++)
			{
				UserControlEnterValues ucEG = addedControl[count] as UserControlEnterValues;
				if(ucEG.Visible)
				{
					if(ucEG.comboBox1.SelectedItem!=null)
					{
						if(ucEG.comboBox1.SelectedItem.ToString() != "" && ucEG.comboBox1.SelectedItem.ToString() !=null )
						{
							function = function + ucEG.comboBox1.SelectedItem.ToString() + ",";
						}
					}
					
				}
				
			}
			if(function.EndsWith(","))
				function = function.Remove(function.LastIndexOf(","),1);
			// ADD Closing parentheses to the function
			function = function + ")";
			textBox1.Text = function +";";
			function = "RESULT = " + function +";";
			EvaluteFunction(function);
		}
		/// <summary>
		/// Function to Sum Up Parameters
		/// </summary>
		public void SUM()
		{
			//ADD function and outer begining parentheses
			string function = "SUM(";
			
			//For each control
			for (int count=0 ; count < formulaParams.Count ; count++)
			{
				UserControlEnterValues ucEG = addedControl[count] as UserControlEnterValues;
				if(ucEG.Visible)
				{
					if(ucEG.comboBox1.SelectedItem!=null)
					{
						if(ucEG.comboBox1.SelectedItem.ToString() != "" && ucEG.comboBox1.SelectedItem.ToString() !=null )
						{
							function = function + ucEG.comboBox1.SelectedItem.ToString() + ",";
						}
					}
				
				}
			}
			if(function.EndsWith(","))
				function = function.Remove(function.LastIndexOf(","),1);
			// ADD Closing parentheses to the function
			function = function + ")";
			textBox1.Text = function +";";
			function = "RESULT = " + function +";";
			EvaluteFunction(function);
		}

		/// <summary>
		/// Function to Sum Up the selected parameters
		/// </summary>
		/// <param name="formulaParams">Parameters to consider while evaluating the function</param>
		public void SUM(ArrayList formulaParams)
		{
			//ADD function and outer begining parentheses
			string function = "SUM(";
			
			//For each control
			for (int count=0 ; count < formulaParams.Count ; count++)
			{
				// The parameter gives the loop count, but the rows are still read from this form's
				// addedControl.
				UserControlEnterValues ucEG = addedControl[count] as UserControlEnterValues;
				if(ucEG.Visible)
				{
					if(ucEG.comboBox1.SelectedItem!=null)
					{
						if(ucEG.comboBox1.SelectedItem.ToString() != "" && ucEG.comboBox1.SelectedItem.ToString() !=null )
						{
							function = function + ucEG.comboBox1.SelectedItem.ToString() + ",";
						}
					}
				
				}
			}
			if(function.EndsWith(","))
				function = function.Remove(function.LastIndexOf(","),1);
			// ADD Closing parentheses to the function
			function = function + ")";
			textBox1.Text = function +";";
			function = "RESULT = " + function +";";
			EvaluteFunction(function);
		}

		/// <summary>
		/// Function to get the Average value of the parameters.
		/// </summary>
		public void AVERAGE()
		{
			//ADD function and outer begining parentheses
			string function = "AVERAGE(";
			
			//For each control
			for (int count=0 ; count < formulaParams.Count ; count++)
			{
				UserControlEnterValues ucEG = addedControl[count] as UserControlEnterValues;
				if(ucEG.Visible)
				{
					if(ucEG.comboBox1.SelectedItem!=null)
					{
						if(ucEG.comboBox1.SelectedItem.ToString() != "" && ucEG.comboBox1.SelectedItem.ToString() !=null )
						{
							function = function + ucEG.comboBox1.SelectedItem.ToString() + ",";
						}
					}
					
				}
			}
			if(function.EndsWith(","))
				function = function.Remove(function.LastIndexOf(","),1);
			// ADD Closing parentheses to the function
			function = function + ")";
			textBox1.Text = function +";";
			function = "RESULT = " + function +";";
			EvaluteFunction(function);
		}

		/// <summary>
		/// Function to get the Standard Deviation value of the parameters.
		/// </summary>
		public void STDEV()
		{
			//ADD function and outer begining parentheses
			string function = "STDEV(";
			
			//For each control
			for(int count=0 ; count < formulaParams.Count ; count++)
			{
				UserControlEnterValues ucEG = addedControl[count] as UserControlEnterValues;
				if(ucEG.Visible)
				{
					if(ucEG.comboBox1.SelectedItem!=null)
					{
						if(ucEG.comboBox1.SelectedItem.ToString() != "" && ucEG.comboBox1.SelectedItem.ToString() !=null )
						{
							function = function + ucEG.comboBox1.SelectedItem.ToString() + ",";
						}
					}
					
				}
			}

			if(function.EndsWith(","))
				function = function.Remove(function.LastIndexOf(","),1);
			// ADD Closing parentheses to the function
			function = function + ")";
			textBox1.Text = function +";";
			function = "RESULT = " + function +";";
			EvaluteFunction(function);
		}
		/// <summary>
		/// Function to return the Sin value of the parameter
		/// </summary>
		public void SIN()
		{
			//ADD function and outer begining parentheses
			string function = "SIN(";
			
			UserControlEnterValues ucEG = addedControl[0] as UserControlEnterValues;
			// SelectedItem is null until a parameter is chosen in row 0.
			if(ucEG.comboBox1.SelectedItem == null)
			{
				MessageDispatcher.BELLATORMessagBox.ShowMessage(this , "SID_INVALID_FUNCTION_PARAM" , "SID_LABLE" , MessageBoxButtons.OKCancel , MessageBoxIcon.Stop);
				return;
			}
			function = function + ucEG.comboBox1.SelectedItem.ToString();
			// ADD Closing parentheses to the function
			function = function + ")";
			textBox1.Text = function +";";
			function = "RESULT = " + function +";";
			EvaluteFunction(function);
		}
		/// <summary>
		/// Function to return the Cos value of the parameter
		/// </summary>
		public void COS()
		{
			//ADD function and outer begining parentheses
			string function = "COS(";
			if((addedControl[0] as UserControlEnterValues).comboBox1.SelectedItem == null)
			{
				MessageDispatcher.BELLATORMessagBox.ShowMessage(this , "SID_INVALID_FUNCTION_PARAM" , "SID_LABLE" , MessageBoxButtons.OKCancel , MessageBoxIcon.Stop);
				return;
			}
			
			UserControlEnterValues ucEG = addedControl[0] as UserControlEnterValues;
			function = function + ucEG.comboBox1.SelectedItem.ToString();
			// ADD Closing parentheses to the function
			function = function + ")";
			textBox1.Text = function +";";
			function = "RESULT = " + function +";";
			EvaluteFunction(function);
		}
		/// <summary>
		///	Function to return the X ^ Y 
		/// </summary>
		public void PowerOfXToY(string FunctionName)
		{
			//ADD function and outer begining parentheses
			string function = "PowerOfXToY(";

			UserControlPowerXtoY ucXY = addedControl[FunctionName] as UserControlPowerXtoY;
			if(ucXY.Visible)
			{
				if(ucXY.cmbXParam.SelectedItem != null && ucXY.cmbXParam.SelectedItem.ToString() != "")
				{
					if(ucXY.cmbYParam.SelectedItem != null && ucXY.cmbYParam.SelectedItem.ToString() != "")
					{
						// Both names are added with a trailing comma, which the Remove below
						// strips again, giving "PowerOfXToY(x,y)".
						function = function + ucXY.cmbXParam.SelectedItem.ToString() + "," + ucXY.cmbYParam.SelectedItem.ToString() + ",";
					}
				}
			}
		
			if(function.EndsWith(","))
				function = function.Remove(function.LastIndexOf(","),1);
			// ADD Closing parentheses to the function
			function = function + ")";
			textBox1.Text = function +";";
			function = "RESULT = " + function +";";
			EvaluteFunction(function);
		}

		/// <summary>
		/// Call function to Calculate COUNTIF.
		/// </summary>
		/// <param name="FunctionName">Function Name to Evalute</param>
		/// <returns>Returns calculated value</returns>
		public int COUNTIF(string FunctionName)
		{
			UserControlCountIF ucCountIF = addedControl[FunctionName] as UserControlCountIF;
			
			//Flag indicate criteria has apply on IN numbers or string
			bool isConditionApplyOn = true;
			//Reading Selected Option(Weather selected option is Value Is or Value In
			string selectedOption = ucCountIF.CmbOption.SelectedItem.ToString();
			//Read selected Condition(=, <>, >= ..)
			string condition = ucCountIF.cmbBoxCondition.SelectedItem.ToString();
			//Read criteria
			string criteria = ucCountIF.txtBoxCriteria.Text;
			
			// The arrays are sized to the number of parameters. Slots for rows that are hidden or
			// empty stay 0 or null, and the comparisons still count them; for example, a 0 matches
			// "= 0".
			int[] arrIntValues = new int[formulaParams.Count];
			string[] arrStringValues = new string[formulaParams.Count];

			//Read parameters valuse
			for(int count=0 ; count < formulaParams.Count ; count++)
			{
				UserControlEnterValues ucEG = addedControl[count] as UserControlEnterValues;
				
				if(ucEG.Visible )
				{			
					if( ucEG.textBox1.Text != "" && ucEG.textBox1.Text != null )
					{
						// Under "Value is" the row's textbox text is compared as an int, and text
						// that is not an integer throws. Under any other option the row's label
						// text is compared as a string.
						if(selectedOption == "Value is")
						{
							//Reading value
							string number = ucEG.textBox1.Text;
							//Convert to int
							int val = System.Convert.ToInt32(number);
							//Storing in array
							arrIntValues[count] = val;
						}
						else
						{
							//Reading value
							string pathName = ucEG.label1.Text;
							arrStringValues[count] = pathName;
							// A single row under the string option switches the whole evaluation
							// to string comparison.
							isConditionApplyOn = false;
						}
					}
					
				}
			}
			// With no parameters the result is 0 and the criteria is never parsed.
			if(formulaParams.Count > 0)
			{
				if(isConditionApplyOn)
				{
					//Evalute if criteria is apply on numbers
					return evaluteCountIF(condition , arrIntValues , null , criteria , isConditionApplyOn);
				}
				else
				{
					//Evalute if criteria is apply on strings
					return evaluteCountIF(condition , null , arrStringValues , criteria , isConditionApplyOn);
				}
			}
			else
			{
				return 0;
			}
		}
		/// <summary>
		/// Function to Evalute COUNTIF 
		/// </summary>
		/// <param name="condition">Condition to consider (= or <>...)</param>
		/// <param name="arrIntValues">Array of Integer values</param>
		/// <param name="arrStringValues">Array of string values</param>
		/// <param name="criteria">Critera to consider (Propertie name)</param>
		/// <param name="isConditionApplyOn">Flag indicate weather condition apply on Number or String</param>
		/// <returns>Return Evalute Value</returns>
		private int evaluteCountIF(string condition , int[] arrIntValues , string[] arrStringValues , string criteria , bool isConditionApplyOn)
		{
			try
			{
				int count = 0;
				if(isConditionApplyOn)
				{
					// The criteria must parse as an int. Empty or non-numeric text throws before
					// any counting starts.
					int val = System.Convert.ToInt32(criteria);
					switch(condition)
					{
						//Check if criteria is equal to property value
						case "=":
							for(int i=0;i<arrIntValues.Length;i++)
							{
								int tempVal = arrIntValues[i];
								if(tempVal == val)
								{
									count++;
								}
							}
							break;
						//Check if criteria is less than property value
						case ">":
							for(int i=0;i<arrIntValues.Length;i++)
							{
								int tempVal = arrIntValues[i];
								if(tempVal > val)
								{
									count++;
								}
							}
							break;
						//Check if criteria is greater than property value
						case "<":
							for(int i=0;i<arrIntValues.Length;i++)
							{
								int tempVal = arrIntValues[i];
								if(tempVal < val)
								{
									count++;
								}
							}
							break;
						//Check if criteria is less or equal to property value
						case ">=":
							for(int i=0;i<arrIntValues.Length;i++)
							{
								int tempVal = arrIntValues[i];
								if(tempVal >= val)
								{
									count++;
								}
							}
							break;
						//Check if criteria is greater or equal to property value
						case "<=":
							for(int i=0;i<arrIntValues.Length;i++)
							{
								int tempVal = arrIntValues[i];
								if(tempVal <= val)
								{
									count++;
								}
							}
							break;
					}
					// Returns the tally as counted; the postfix increment takes effect after the
					// value is read, so it does not change the result.
					return count++;
				}
				else
				{
					switch(condition)
					{
						//Check if criteria is equal to property value
						case "=":
							for(int i=0;i<arrStringValues.Length;i++)
							{
								string pathName = arrStringValues[i];
								if(pathName == criteria)
								{
									count++;
								}
							}
							break;
						//Check if criteria is not equal to property value
						case "<>":
							for(int i=0;i<arrStringValues.Length;i++)
							{
								string pathName = arrStringValues[i];
								if(pathName != criteria)
								{
									count++;
								}
							}
							break;
					}
					return count++;
				}
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}
		#endregion

		#region Event
		/// <summary>
		/// Shows the value of the selected parameter and makes the next control visible
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
		{
			bool selectedParamHasValue = true;
			ComboBox cmbBox = sender as ComboBox;
			//To Get property name from selected control
			string propertyName = cmbBox.SelectedItem.ToString();
			
			//To store current controls
			string cmbName = cmbBox.Name;
			// The row index comes back from the combo name: "CmbBox3" becomes "3" and then 3,
			// which is the key of the row in addedControl. The name set in the loaders must keep
			// this "CmbBox" + index form.
			string count = cmbName.Replace("CmbBox" , "");
			int intCount = Convert.ToInt32(count);
			// Integer keys hold the value rows. Function names such as "COUNTIF" or "PowerOfX^Y"
			// hold the extra controls. Both kinds share this one dictionary.
			UserControlEnterValues ucEG = addedControl[intCount] as UserControlEnterValues;
			//Read Values
			for(int i=0;i<formulaParams.Count;i++)
			{
				BELLATORFormulaParam fParams = formulaParams[i] as BELLATORFormulaParam;
				if(fParams.ParamName == propertyName)
				{ 
					if(fParams.CurrentValue == "" || fParams.CurrentValue == null)
					{
						MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_ENTER_VALUE" , "SID_LABLE" ,MessageBoxButtons.OK , MessageBoxIcon.Information );
						selectedParamHasValue = false;
						break;
					}
					//Reading Values
					ucEG.textBox1.Text = fParams.CurrentValue;
					
					LRRUOM objUOM = BELLATORModel.ChildModel.UOMs.GetUOMObjectFromID(fParams.UIUOM);
					string uomName= "";
					if(objUOM!=null)
					{
						uomName=objUOM.Name;
					}
					//Set property name in selected control label
					ucEG.label1.Text = "("+uomName+")"+"  " + fParams.PropertyName;
					this.fParams.Add(fParams);
					break;
				}
			}
			//Read next control
			if(selectedParamHasValue)
			AddNextControl(intCount+1);
		}
		/// <summary>
		/// Makes the value control with the given number visible
		/// </summary>
		/// <param name="counterNo"></param>
		private void AddNextControl(int counterNo)
		{	
			
			if(addedControl.ContainsKey(counterNo))
			{
				UserControlEnterValues ucGE = addedControl[counterNo] as UserControlEnterValues ;
				if(ucGE!=null)
				{
					ucGE.Visible = true;
				}
		        
			}
		}

		/// <summary>
		/// Event fires on selcted index changed for COUNTIF
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void CmbOption_SelectedIndexChanged(object sender, EventArgs e)
		{
			ComboBox cmbBox = sender as ComboBox;
			string selectedOption = cmbBox.SelectedItem.ToString();
			// Looks up the key "COUNTIF", which matches the key LoadPanalCOUNTIF uses only when
			// the selected function name is exactly "COUNTIF".
			UserControlCountIF uc = addedControl["COUNTIF"] as UserControlCountIF;
			fillConditionComboBox(uc.cmbBoxCondition , selectedOption);
		}

		/// <summary>
		/// To Populate Condition combo box
		/// </summary>
		/// <param name="cmbBox">Reference to Condition ComboBox</param>
		/// <param name="option">Selected Option wheather Value is or Value In</param>
		private void fillConditionComboBox(ComboBox cmbBox , string option)
		{
			// The condition list is rebuilt on every option change. Numbers get five comparisons,
			// while strings get only equal and not equal.
			cmbBox.Items.Clear();
			if(option == "Value is")
			{
				
				cmbBox.Items.Add("=");
				cmbBox.Items.Add(">");
				cmbBox.Items.Add("<");
				cmbBox.Items.Add(">=");
				cmbBox.Items.Add("<=");
			}
			else
			{
				cmbBox.Items.Add("=");
				cmbBox.Items.Add("<>");
			}
		}
		#endregion

		private void pnlPropertyValues_Paint(object sender, PaintEventArgs e)
		{

		}

		/// <summary>
		/// This keeps runScript in step with the radio pair. btnEvaluat_Click uses it to choose
		/// between the typed script and the built-in function.
		/// </summary>
		private void rButtonScript_CheckedChanged(object sender, EventArgs e)
		{
			if(rButtonScript.Checked)
			{
				rButtonFunction.Checked=false;
				runScript=true;

				btnClearScript.Enabled=true;
			}
			else
			{
				rButtonFunction.Checked=true;
				runScript=false;
				
				btnClearScript.Enabled=false;
			}
		}

		private void btnSave_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		private void btnClearScript_Click(object sender, EventArgs e)
		{
			txtScriptBox.Text = "";
		}

		private void pictureBox1_Click(object sender, EventArgs e)
		{
            // The help file is looked for in a help folder under the application start-up
            // directory.
            string strhelpFile = Application.StartupPath + "\\help\\PE-Advisor Help.chm";
			Help.ShowHelp(this,strhelpFile);
		}



	}

}
