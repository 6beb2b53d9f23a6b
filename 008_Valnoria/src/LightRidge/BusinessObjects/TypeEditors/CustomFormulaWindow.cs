/*
 * Edits a custom formula that runs a method of the HistorianUtilities type, which is found by
 * reflection in the assembly that holds BELLATORFormula. On load, the formula's params are cloned
 * into localCopyOfParams. Params tagged with the current method name are moved out into
 * _methodParams, and the rest fill the grid, while a tree of historian tags lets the user link new
 * params. Choosing a method builds one label and input for each argument after the first, and each
 * input is bound to a Param in _objParams. Validate and OK invoke the method with a params clone
 * plus those values, and OK writes the settings back to both the model's formula and FormulaObj.
 */
using System;
using Valnoria.LightRidge.BusinessObjects;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Valnoria.Globals;
using Valnoria.Globals.Enums;
using Valnoria.Utils.Validator;
using Valnoria.Utils.MessageDispatcher;
using Valnoria.Utils.HeaderDispatcher;
using System.Collections.Generic;
using System.Reflection;


namespace Valnoria.LightRidge.BusinessObjects.TypeEditors
{
	/// <summary>
	/// Summary description for FormulaWindow.
	/// </summary>
	public class CustomFormulaWindow : System.Windows.Forms.Form
	{
		#region Controls
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txtFormulaName;
		private System.Windows.Forms.TextBox txtFormulaDescription;
		private System.Windows.Forms.Label lblFormulaName;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TreeView treeView1;
		private System.Windows.Forms.Button btnselect;
		private System.Windows.Forms.TextBox txtVarName;
		private System.Windows.Forms.Label label6;
		/// <summary>
		/// Its Click is wired to btnselect_Click, which adds a param named by txtCode and linked to
		/// the selected tree node.
		/// </summary>
		private System.Windows.Forms.Button btnSelectObj;
		/// <summary>
		/// Holds the name for a new param; the designer limits it to four upper-case characters.
		/// </summary>
		private System.Windows.Forms.TextBox txtCode;
		/// <summary>
		/// Shows localCopyOfParams; a change of current record moves the tree selection to the
		/// row's source tag.
		/// </summary>
		private Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl gridFormulaParams;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label lblExpression;
		private System.Windows.Forms.Button btnValidate;
		private System.Windows.Forms.Label label5;
		/// <summary>
		/// Tree of historian tags, sorted by text; its leaf nodes carry a BELLATORHistData in Tag,
		/// and AfterSelect goes to treeView1_AfterSelect.
		/// </summary>
		private System.Windows.Forms.TreeView trvModel;
		private System.Windows.Forms.Label lblResult;
		private System.Windows.Forms.Label lblSelectFormula;
		/// <summary>
		/// Hosts the per-argument inputs that cmbSelectFormula_SelectedIndexChanged rebuilds:
		/// labels go in pnlLabels and inputs in pnlCombos.
		/// </summary>
		private System.Windows.Forms.Panel pnlMethodParams;
		private System.Windows.Forms.Panel pnlLabels;
		private System.Windows.Forms.Panel pnlCombos;
		private System.Windows.Forms.TextBox txtExpression;
		private System.Windows.Forms.Label lblResult1;
		private System.Windows.Forms.Label labelMin;
		/// <summary>
		/// Mirrors the CurrentValue of the MIN param; buttonSelRange_Click writes it back.
		/// </summary>
		private System.Windows.Forms.TextBox textBoxMin;
		private System.Windows.Forms.Label labelMax;
		/// <summary>
		/// Mirrors the CurrentValue of the MAX param; buttonSelRange_Click writes it back.
		/// </summary>
		private System.Windows.Forms.TextBox textBoxMax;
		private System.Windows.Forms.Button buttonSelRange;
		private System.Windows.Forms.Label label4;
		/// <summary>
		/// Bound to _formulaPriorities; its selection feeds FormulaPriorityID.
		/// </summary>
		private System.Windows.Forms.ComboBox cmbPriorities;
		/// <summary>
		/// Lists DerivedPointMethod names; the selected text is used as a method name for
		/// reflection in several places.
		/// </summary>
		private System.Windows.Forms.ComboBox cmbSelectFormula;
		#endregion Controls

		#region Constructors
		/// <summary>
		/// FormulaObj must be set before the form loads, because FormulaWindow_Load reads it
		/// immediately.
		/// </summary>
		public CustomFormulaWindow()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            _assembly = typeof(BELLATORFormula).Assembly; // HistorianConnect (018) builds into this assembly
            // Runs after InitializeComponent so every tagged control already exists to receive its
            // localized text.
            getControlText(this);
		}
		
		/// <summary>
		/// Keeps the formula being edited by reference and takes the model's historian data for the
		/// tag tree.
		/// </summary>
		public CustomFormulaWindow(BELLATORFormula formula)
		{
			InitializeComponent();
			getControlText(this);
			// Replaced in FormulaWindow_Load by a clone of the formula's params.
			localCopyOfParams = new BELLATORFormulaParams();
			this.formulaObj = formula;
			_bellatorHistDatas = BELLATORModel.HistDatas;
            _assembly = typeof(BELLATORFormula).Assembly; // HistorianConnect (018) builds into this assembly
        }
        #endregion Constructors

		#region Dispose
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
        #endregion Dispose

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CustomFormulaWindow));
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.txtFormulaName = new System.Windows.Forms.TextBox();
            this.txtFormulaDescription = new System.Windows.Forms.TextBox();
            this.lblFormulaName = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label5 = new System.Windows.Forms.Label();
            this.gridFormulaParams = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
            this.txtCode = new System.Windows.Forms.TextBox();
            this.btnSelectObj = new System.Windows.Forms.Button();
            this.trvModel = new System.Windows.Forms.TreeView();
            this.label2 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.btnselect = new System.Windows.Forms.Button();
            this.txtVarName = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.btnValidate = new System.Windows.Forms.Button();
            this.lblExpression = new System.Windows.Forms.Label();
            this.lblResult = new System.Windows.Forms.Label();
            this.lblSelectFormula = new System.Windows.Forms.Label();
            this.cmbSelectFormula = new System.Windows.Forms.ComboBox();
            this.pnlMethodParams = new System.Windows.Forms.Panel();
            this.pnlCombos = new System.Windows.Forms.Panel();
            this.pnlLabels = new System.Windows.Forms.Panel();
            this.txtExpression = new System.Windows.Forms.TextBox();
            this.lblResult1 = new System.Windows.Forms.Label();
            this.labelMin = new System.Windows.Forms.Label();
            this.textBoxMin = new System.Windows.Forms.TextBox();
            this.labelMax = new System.Windows.Forms.Label();
            this.textBoxMax = new System.Windows.Forms.TextBox();
            this.buttonSelRange = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.cmbPriorities = new System.Windows.Forms.ComboBox();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridFormulaParams)).BeginInit();
            this.pnlMethodParams.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(539, 421);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 8;
            this.btnOK.Tag = "SID_OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(627, 421);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 9;
            this.btnCancel.Tag = "SID_CANCEL";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(7, 45);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(112, 16);
            this.label1.TabIndex = 7;
            this.label1.Tag = "SID_FORMULA_DESC";
            // 
            // txtFormulaName
            // 
            this.txtFormulaName.Location = new System.Drawing.Point(120, 16);
            this.txtFormulaName.Name = "txtFormulaName";
            this.txtFormulaName.Size = new System.Drawing.Size(192, 20);
            this.txtFormulaName.TabIndex = 0;
            // 
            // txtFormulaDescription
            // 
            this.txtFormulaDescription.Location = new System.Drawing.Point(120, 40);
            this.txtFormulaDescription.Name = "txtFormulaDescription";
            this.txtFormulaDescription.Size = new System.Drawing.Size(192, 20);
            this.txtFormulaDescription.TabIndex = 1;
            // 
            // lblFormulaName
            // 
            this.lblFormulaName.Location = new System.Drawing.Point(8, 21);
            this.lblFormulaName.Name = "lblFormulaName";
            this.lblFormulaName.Size = new System.Drawing.Size(100, 16);
            this.lblFormulaName.TabIndex = 4;
            this.lblFormulaName.Tag = "SID_FORMULANAME";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.gridFormulaParams);
            this.groupBox1.Controls.Add(this.txtCode);
            this.groupBox1.Controls.Add(this.btnSelectObj);
            this.groupBox1.Controls.Add(this.trvModel);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Location = new System.Drawing.Point(11, 149);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(688, 232);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            this.groupBox1.Tag = "SID_VAR_FOR_FROMULA_EXP";
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(240, 72);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(72, 16);
            this.label5.TabIndex = 5;
            this.label5.Tag = "SID_PARAMNAME";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // gridFormulaParams
            // 
            this.gridFormulaParams.BackColor = System.Drawing.SystemColors.Window;
            this.gridFormulaParams.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.gridFormulaParams.Location = new System.Drawing.Point(328, 16);
            this.gridFormulaParams.Name = "gridFormulaParams";
            this.gridFormulaParams.Size = new System.Drawing.Size(352, 200);
            this.gridFormulaParams.TabIndex = 0;
            this.gridFormulaParams.TableDescriptor.AllowNew = false;
            this.gridFormulaParams.TableOptions.AllowSelection =
                ((Syncfusion.Windows.Forms.Grid.GridSelectionFlags)((((((((Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Row | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Column)
                        | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Cell)
                        | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Multiple)
                        | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Shift)
                        | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Keyboard)
                        | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.AlphaBlend)
                        | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.MixRangeType)));
            this.gridFormulaParams.ThemesEnabled = false;
            this.gridFormulaParams.CurrentRecordContextChange += new Syncfusion.Grouping.CurrentRecordContextChangeEventHandler(this.gridFormulaParams_CurrentRecordContextChange);
            // 
            // txtCode
            // 
            this.txtCode.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtCode.Location = new System.Drawing.Point(240, 96);
            this.txtCode.MaxLength = 4;
            this.txtCode.Name = "txtCode";
            this.txtCode.Size = new System.Drawing.Size(74, 20);
            this.txtCode.TabIndex = 4;
            this.txtCode.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // btnSelectObj
            // 
            this.btnSelectObj.Location = new System.Drawing.Point(256, 128);
            this.btnSelectObj.Name = "btnSelectObj";
            this.btnSelectObj.Size = new System.Drawing.Size(48, 32);
            this.btnSelectObj.TabIndex = 5;
            this.btnSelectObj.Text = ">>";
            this.btnSelectObj.Click += new System.EventHandler(this.btnselect_Click);
            // 
            // trvModel
            // 
            this.trvModel.Location = new System.Drawing.Point(10, 18);
            this.trvModel.Name = "trvModel";
            this.trvModel.Size = new System.Drawing.Size(222, 200);
            this.trvModel.Sorted = true;
            this.trvModel.TabIndex = 3;
            this.trvModel.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterSelect);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(232, 32);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(112, 16);
            this.label2.TabIndex = 3;
            this.label2.Tag = "SID_SOURCE";
            this.label2.Visible = false;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(0, 0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(100, 23);
            this.label6.TabIndex = 0;
            // 
            // treeView1
            // 
            this.treeView1.LineColor = System.Drawing.Color.Empty;
            this.treeView1.Location = new System.Drawing.Point(0, 0);
            this.treeView1.Name = "treeView1";
            this.treeView1.Size = new System.Drawing.Size(121, 97);
            this.treeView1.TabIndex = 0;
            // 
            // btnselect
            // 
            this.btnselect.Location = new System.Drawing.Point(0, 0);
            this.btnselect.Name = "btnselect";
            this.btnselect.Size = new System.Drawing.Size(75, 23);
            this.btnselect.TabIndex = 0;
            // 
            // txtVarName
            // 
            this.txtVarName.Location = new System.Drawing.Point(0, 0);
            this.txtVarName.Name = "txtVarName";
            this.txtVarName.Size = new System.Drawing.Size(100, 20);
            this.txtVarName.TabIndex = 0;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(0, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(100, 23);
            this.label3.TabIndex = 0;
            // 
            // btnValidate
            // 
            this.btnValidate.Location = new System.Drawing.Point(627, 389);
            this.btnValidate.Name = "btnValidate";
            this.btnValidate.Size = new System.Drawing.Size(75, 23);
            this.btnValidate.TabIndex = 6;
            this.btnValidate.Tag = "SID_EVEALUAT";
            this.btnValidate.Click += new System.EventHandler(this.btnValidate_Click);
            // 
            // lblExpression
            // 
            this.lblExpression.Location = new System.Drawing.Point(8, 403);
            this.lblExpression.Name = "lblExpression";
            this.lblExpression.Size = new System.Drawing.Size(80, 16);
            this.lblExpression.TabIndex = 11;
            this.lblExpression.Tag = "SID_EXPRESSION";
            // 
            // lblResult
            // 
            this.lblResult.Location = new System.Drawing.Point(96, 424);
            this.lblResult.Name = "lblResult";
            this.lblResult.Size = new System.Drawing.Size(144, 16);
            this.lblResult.TabIndex = 12;
            this.lblResult.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblSelectFormula
            // 
            this.lblSelectFormula.Location = new System.Drawing.Point(6, 71);
            this.lblSelectFormula.Name = "lblSelectFormula";
            this.lblSelectFormula.Size = new System.Drawing.Size(100, 23);
            this.lblSelectFormula.TabIndex = 25;
            this.lblSelectFormula.Tag = "SID_SELECTFORMULA";
            this.lblSelectFormula.Text = "FORMULA";
            // 
            // cmbSelectFormula
            // 
            this.cmbSelectFormula.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSelectFormula.Location = new System.Drawing.Point(120, 64);
            this.cmbSelectFormula.Name = "cmbSelectFormula";
            this.cmbSelectFormula.Size = new System.Drawing.Size(192, 21);
            this.cmbSelectFormula.TabIndex = 26;
            this.cmbSelectFormula.SelectedIndexChanged += new System.EventHandler(this.cmbSelectFormula_SelectedIndexChanged);
            // 
            // pnlMethodParams
            // 
            this.pnlMethodParams.Controls.Add(this.pnlCombos);
            this.pnlMethodParams.Controls.Add(this.pnlLabels);
            this.pnlMethodParams.Location = new System.Drawing.Point(342, 16);
            this.pnlMethodParams.Name = "pnlMethodParams";
            this.pnlMethodParams.Size = new System.Drawing.Size(352, 72);
            this.pnlMethodParams.TabIndex = 27;
            // 
            // pnlCombos
            // 
            this.pnlCombos.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlCombos.Location = new System.Drawing.Point(120, 0);
            this.pnlCombos.Name = "pnlCombos";
            this.pnlCombos.Size = new System.Drawing.Size(232, 72);
            this.pnlCombos.TabIndex = 1;
            // 
            // pnlLabels
            // 
            this.pnlLabels.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlLabels.Location = new System.Drawing.Point(0, 0);
            this.pnlLabels.Name = "pnlLabels";
            this.pnlLabels.Size = new System.Drawing.Size(120, 72);
            this.pnlLabels.TabIndex = 0;
            // 
            // txtExpression
            // 
            this.txtExpression.AcceptsReturn = true;
            this.txtExpression.Location = new System.Drawing.Point(99, 388);
            this.txtExpression.Name = "txtExpression";
            this.txtExpression.ReadOnly = true;
            this.txtExpression.Size = new System.Drawing.Size(144, 20);
            this.txtExpression.TabIndex = 28;
            // 
            // lblResult1
            // 
            this.lblResult1.Location = new System.Drawing.Point(8, 428);
            this.lblResult1.Name = "lblResult1";
            this.lblResult1.Size = new System.Drawing.Size(80, 16);
            this.lblResult1.TabIndex = 29;
            this.lblResult1.Tag = "SID_RESULT";
            // 
            // labelMin
            // 
            this.labelMin.AutoSize = true;
            this.labelMin.Location = new System.Drawing.Point(11, 113);
            this.labelMin.Name = "labelMin";
            this.labelMin.Size = new System.Drawing.Size(27, 13);
            this.labelMin.TabIndex = 30;
            this.labelMin.Tag = "SID_MIN";
            this.labelMin.Text = "Min:";
            // 
            // textBoxMin
            // 
            this.textBoxMin.Location = new System.Drawing.Point(42, 110);
            this.textBoxMin.Name = "textBoxMin";
            this.textBoxMin.Size = new System.Drawing.Size(192, 20);
            this.textBoxMin.TabIndex = 31;
            // 
            // labelMax
            // 
            this.labelMax.AutoSize = true;
            this.labelMax.Location = new System.Drawing.Point(249, 113);
            this.labelMax.Name = "labelMax";
            this.labelMax.Size = new System.Drawing.Size(30, 13);
            this.labelMax.TabIndex = 32;
            this.labelMax.Tag = "SID_MAX";
            this.labelMax.Text = "Max:";
            // 
            // textBoxMax
            // 
            this.textBoxMax.Location = new System.Drawing.Point(290, 110);
            this.textBoxMax.Name = "textBoxMax";
            this.textBoxMax.Size = new System.Drawing.Size(192, 20);
            this.textBoxMax.TabIndex = 33;
            // 
            // buttonSelRange
            // 
            this.buttonSelRange.Location = new System.Drawing.Point(497, 103);
            this.buttonSelRange.Name = "buttonSelRange";
            this.buttonSelRange.Size = new System.Drawing.Size(48, 32);
            this.buttonSelRange.TabIndex = 6;
            this.buttonSelRange.Text = ">>";
            this.buttonSelRange.Click += new System.EventHandler(this.buttonSelRange_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(563, 113);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(30, 13);
            this.label4.TabIndex = 34;
            this.label4.Tag = "SID_PRIORITY";
            this.label4.Text = "Max:";
            // 
            // cmbPriorities
            // 
            this.cmbPriorities.FormattingEnabled = true;
            this.cmbPriorities.Location = new System.Drawing.Point(623, 113);
            this.cmbPriorities.Name = "cmbPriorities";
            this.cmbPriorities.Size = new System.Drawing.Size(68, 21);
            this.cmbPriorities.TabIndex = 35;
            this.cmbPriorities.SelectedIndexChanged += new System.EventHandler(this.cmbPriorities_SelectedIndexChanged);
            // 
            // CustomFormulaWindow
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(706, 458);
            this.Controls.Add(this.cmbPriorities);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.buttonSelRange);
            this.Controls.Add(this.textBoxMax);
            this.Controls.Add(this.labelMax);
            this.Controls.Add(this.textBoxMin);
            this.Controls.Add(this.labelMin);
            this.Controls.Add(this.lblResult1);
            this.Controls.Add(this.txtExpression);
            this.Controls.Add(this.txtFormulaDescription);
            this.Controls.Add(this.txtFormulaName);
            this.Controls.Add(this.pnlMethodParams);
            this.Controls.Add(this.cmbSelectFormula);
            this.Controls.Add(this.lblSelectFormula);
            this.Controls.Add(this.lblResult);
            this.Controls.Add(this.lblExpression);
            this.Controls.Add(this.btnValidate);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.lblFormulaName);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CustomFormulaWindow";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Tag = "SID_FORMULA_WND";
            this.Load += new System.EventHandler(this.FormulaWindow_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridFormulaParams)).EndInit();
            this.pnlMethodParams.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion Windows Form Designer generated code

        #region Properties
        /// <summary>
		/// Formula Object
		/// </summary>
		public BELLATORFormula FormulaObj 
		{
			get
			{
				return formulaObj;
			}
			set
			{
				formulaObj = value;
			}
		}

		/// <summary>
		/// Priority foe the Formula
		/// </summary>
		public string FormulaPriorityID
		{
			get
			{
				return _formulaPriorityID;
			}
			// Set from cmbPriorities and parsed with int.Parse in btnOK_Click, so it must hold an
			// integer string by then.
			set
			{
				_formulaPriorityID = value;
			}
		}
        #endregion Properties

        #region Methods
        /// <summary>
		/// Intializes the tree nodes with the available object informaiton
		/// </summary>
		private	void InitializeTree()
		{
			// Builds one root node with a child per historian record; each child keeps its record
			// in Tag and is registered in objectIDNodeMap by HistTagUID so grid rows can find it.
			TreeNode node1 = null;								
			node1 = new TreeNode("Historian Data");							
			node1.Expand();								
			try
			{					
				// If the collection is null or an access throws, the catch swallows it and the
				// root is still added with whatever children were built so far.
				for(int icount=0; icount<_bellatorHistDatas.Count; icount++)
				{								
					BELLATORHistData bellatorHistData = _bellatorHistDatas[icount];				
					TreeNode subNode = new TreeNode(bellatorHistData.HistTag);									
					subNode.Tag = bellatorHistData;					
					// For a repeated HistTagUID the map keeps the first node, though each record
					// still gets its own tree node.
					if(!objectIDNodeMap.ContainsKey(bellatorHistData.HistTagUID)) 
                        objectIDNodeMap.Add(bellatorHistData.HistTagUID,subNode);				
						
					node1.Nodes.Add(subNode);
				}							
			}
			catch(Exception e)
			{		
                string error = e.Message;
			}			
			trvModel.Nodes.Add(node1);			
		}

		/// <summary>
		/// Binds the combo with existing methods
		/// </summary>
		private void BindCombo()
		{			
			// The type is looked up by full name in _assembly; GetMethods returns public methods,
			// and only those with a DerivedPointMethod attribute add entries.
			Type type = _assembly.GetType("Valnoria.LightRidge.HistorianConnect.HistorianUtilities");
			MethodInfo[] methods = type.GetMethods();
			int index = 0;								
			for(int i=0; i < methods.Length; i++)
			{
				MethodInfo method = methods[i];				
				// One method can carry several attributes and then gives several entries, so index
				// counts combo entries, not methods.
				Valnoria.BusinessObjects.DerivedPointMethod[] customAttribute = (Valnoria.BusinessObjects.DerivedPointMethod[])method.GetCustomAttributes(typeof(Valnoria.BusinessObjects.DerivedPointMethod), true);
				for(int j=0; j < customAttribute.Length; j++)				
				{		
					Valnoria.BusinessObjects.DerivedPointMethod newDerivedPoint = customAttribute[j];
					// The attribute's MethodName is what gets listed, and later code passes it to
					// GetMethod, so it must equal the real method name.
					string methodName = newDerivedPoint.MethodName;
					cmbSelectFormula.Items.Add(methodName);
					
					// index equals the position just added; setting SelectedIndex fires
					// cmbSelectFormula_SelectedIndexChanged, and if several entries match, the
					// last one stays selected.
					if(methodName == FormulaObj.MethodName)
						cmbSelectFormula.SelectedIndex = index;
					index ++;
				}
			}
		}		       
	
		/// <summary>
		/// Gets Control Text
		/// </summary>
		/// <param name="ctl">Control</param>
		private void getControlText(Control ctl)
		{
			// The Tag is used as a key for the header string lookup, so, for example, label4's
			// designer text is replaced because its Tag is set; the recursion covers controls
			// nested in groupBox1 and the panels.
			if(ctl.Tag != null)
			{
				ctl.Text = BELLATORHeaderText.GetHeaderString(ctl.Tag.ToString());
			}
			foreach(Control c in ctl.Controls)
			{
				getControlText(c);
			}			
		}

		/// <summary>
		/// Validates the Formula
		/// </summary>
		/// <returns></returns>
		private object Validate()
		{
			// Instantiate Object
			string methodName = (string)cmbSelectFormula.SelectedItem;
			// With no method chosen, the user is told and null is returned, which both callers
			// treat as failure.
			if(methodName == null)
			{
                BELLATORMessagBox.ShowMessage("SID_VALID_FORMULA");
				return null;		
			}
            // A new instance is created on every call, so no instance state carries over between
            // evaluations.
            Type t = _assembly.GetType("Valnoria.LightRidge.HistorianConnect.HistorianUtilities");
			//create an instance of the object
			object classobject = Activator.CreateInstance(t);			
			//Set the Method name in to Method Info
											
			MethodInfo meInfo = t.GetMethod(methodName);				
			
			// The invoked method receives this clone rather than localCopyOfParams itself.
			BELLATORFormulaParams methodParam = this.localCopyOfParams.Clone() as BELLATORFormulaParams;
											
			// Both arrays are sized by cmbSelectFormula_SelectedIndexChanged; for a
			// three-parameter method _parameters has 3 slots and _objParams 2, so slot i reads
			// _objParams[i-1].
			_parameters[0] = methodParam;
			for(int i=1; i<_parameters.Length; i++)
			{
                // The Param values are kept current by data binding to the generated combo boxes
                // and text boxes.
                Param param = _objParams[i-1] as Param;
                _parameters[i] = param.ObjParam;
			}			
			//invoke the method with parameter value
			return meInfo.Invoke(classobject, _parameters);
		}

		/// <summary>
		/// Sets the Current value to BELLATORFormulaParam
		/// </summary>
		/// <param name="localCopyOfParams">Local copy of parameters</param>
		private void SetCurrentValue(BELLATORFormulaParams localCopyOfParams)
		{
			// Overwrites each param's CurrentValue in place, so the grid shows values read now
			// instead of the stored ones.
			foreach(BELLATORFormulaParam tempFormulaParam in localCopyOfParams)
			{				
				string currentValue = GetCurrentValue(tempFormulaParam);
				tempFormulaParam.CurrentValue = currentValue;
			}
		}

		/// <summary>
		/// Gets the current value of BELLATORFormulaParam
		/// </summary>
		/// <param name="bellatorFormulaParam"></param>
		/// <returns></returns>
		private string GetCurrentValue(BELLATORFormulaParam bellatorFormulaParam)
		{
			string varValue = "";
			// Params without a source object keep their stored CurrentValue; linked ones read
			// InterfaceValue from the model record with that HistTagUID.
			if(bellatorFormulaParam.SourceOBJID == null || bellatorFormulaParam.SourceOBJID.Trim() == "")
			{
				varValue = bellatorFormulaParam.CurrentValue;				
			}
			else
			{
				BELLATORHistDatas bellatorHistDatas = BELLATORModel.HistDatas;
				BELLATORHistData bellatorHistData = bellatorHistDatas.GetHistDataFromHistTagUID(bellatorFormulaParam.SourceOBJID);
				// An unknown UID leaves varValue empty, which the fallback below turns into "0".
				if(bellatorHistData != null)
					varValue = bellatorHistData.InterfaceValue;
			}
			// Null, empty or blank text becomes "0"; for example, a tag whose InterfaceValue is "
			// " yields "0".
			if(varValue == null || varValue.Trim() == "")
				varValue = "0"; 
			return varValue;
		}
        #endregion Methods

        #region EventHandlers
        /// <summary>
		/// Intializes data members, sets controls
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void FormulaWindow_Load(object sender, System.EventArgs e)
		{
			this.txtFormulaName.Text = this.FormulaObj.FormulaName;
			this.txtFormulaDescription.Text = this.FormulaObj.FormulaDescription;						
			// Editing works on this clone, and FormulaObj.Params is replaced by it only in
			// btnOK_Click.
			this.localCopyOfParams = this.FormulaObj.Params.Clone() as BELLATORFormulaParams;
			_formulaPriorities = BELLATORModel.ChildModel.FormulaPriorities;
			this._methodParams = new BELLATORFormulaParams();
			// Params whose SourceCollectioName equals the method name are the saved method options
			// written by btnOK_Click; they are gathered so the generated inputs can be prefilled.
			for(int i=0;i<localCopyOfParams.Count;i++)
			{				
				BELLATORFormulaParam param = localCopyOfParams[i];				
				if(param.SourceCollectioName == this.FormulaObj.MethodName)
					this._methodParams.Add(param);
			}			

			// Looping over _methodParams instead of localCopyOfParams avoids changing the
			// collection being iterated; after removal the grid shows no option params, and OK
			// appends fresh ones.
			for(int i=0;i<_methodParams.Count;i++)
			{
				BELLATORFormulaParam param = _methodParams[i];
				param.ObjectState = DBOperation.Delete;
				localCopyOfParams.Remove(param);
			}						

			

			// Runs after the option params are removed, so only the remaining params get live
			// values.
			SetCurrentValue(localCopyOfParams);						
			        
			InitializeTree();		
            #region Properties, Columns Registration 

			this.gridFormulaParams.Appearance.AnyHeaderCell.Font.Bold = true;
			this.gridFormulaParams.Appearance.AnyHeaderCell.Interior = new Syncfusion.Drawing.BrushInfo(System.Drawing.SystemColors.InactiveCaptionText);							
			this.gridFormulaParams.BackColor = System.Drawing.SystemColors.Window;

			this.gridFormulaParams.TableDescriptor.Appearance.AlternateRecordFieldCell.Interior = new Syncfusion.Drawing.BrushInfo(System.Drawing.SystemColors.InactiveCaptionText); 			
			this.gridFormulaParams.TableDescriptor.Appearance.AnyHeaderCell.Interior = new Syncfusion.Drawing.BrushInfo(System.Drawing.SystemColors.ControlLight);			
			this.gridFormulaParams.TableDescriptor.Appearance.GroupCaptionCell.Font.Bold = true;
			this.gridFormulaParams.TableDescriptor.Appearance.GroupCaptionCell.Interior = new Syncfusion.Drawing.BrushInfo(Syncfusion.Drawing.PatternStyle.None, System.Drawing.SystemColors.WindowText, System.Drawing.Color.RoyalBlue);
			this.gridFormulaParams.TableDescriptor.TopLevelGroupOptions.CaptionText = BELLATORHeaderText.GetHeaderString("SID_FORMULA_PARAMS") + ": {RecordCount} " + BELLATORHeaderText.GetHeaderString("SID_ITEMS");
			this.gridFormulaParams.TableDescriptor.Appearance.GroupCaptionCell.TextColor = System.Drawing.Color.White;					
			
			// Clearing relations, columns and the data source first means the grid is rebuilt from
			// the descriptors defined below.
			this.gridFormulaParams.TableDescriptor.Relations.Clear();
			this.gridFormulaParams.TableDescriptor.Columns.Clear();

			this.gridFormulaParams.DataSource = null;	

			Syncfusion.Windows.Forms.Grid.Grouping.GridColumnDescriptor paramNameColDescriptor = new Syncfusion.Windows.Forms.Grid.Grouping.GridColumnDescriptor();			
			paramNameColDescriptor.HeaderText = BELLATORHeaderText.GetHeaderString("SID_PARAMNAME");            
			
			// Each MappingName must match a BELLATORFormulaParam property name for its cells to
			// bind.
			paramNameColDescriptor.MappingName = "ParamName";
			paramNameColDescriptor.AllowFilter = true;	
			Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellStyleInfo paramNameColStyle = paramNameColDescriptor.Appearance.GetStyle(Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellType.AnyRecordFieldCell);											
			paramNameColStyle.CellType = "Static";
			paramNameColStyle.ReadOnly = true;
			paramNameColStyle.BackColor = Color.LightGray;

			this.gridFormulaParams.TableDescriptor.Columns.Add(paramNameColDescriptor);

			Syncfusion.Windows.Forms.Grid.Grouping.GridColumnDescriptor priorityColDescriptor = new Syncfusion.Windows.Forms.Grid.Grouping.GridColumnDescriptor();			
			priorityColDescriptor.HeaderText = BELLATORHeaderText.GetHeaderString("SID_PRIORITY");
			priorityColDescriptor.MappingName = "Priority";
			priorityColDescriptor.AllowFilter = true;
			this.gridFormulaParams.TableDescriptor.Columns.Add(priorityColDescriptor);
										
			Syncfusion.Windows.Forms.Grid.Grouping.GridColumnDescriptor currValue = new Syncfusion.Windows.Forms.Grid.Grouping.GridColumnDescriptor();			
			currValue.HeaderText = BELLATORHeaderText.GetHeaderString("SID_CURRENTVALUE");
			currValue.MappingName = "CurrentValue";
			currValue.AllowFilter = true;
			Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellStyleInfo currValueStyle = currValue.Appearance.GetStyle(Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellType.AnyRecordFieldCell);											
			currValueStyle.CellType = "Static";
			currValueStyle.ReadOnly = true;
			currValueStyle.BackColor = Color.LightGray;

			this.gridFormulaParams.TableDescriptor.Columns.Add(currValue);

			Syncfusion.Windows.Forms.Grid.Grouping.GridColumnDescriptor descriptionColDescriptor = new Syncfusion.Windows.Forms.Grid.Grouping.GridColumnDescriptor();
			descriptionColDescriptor.HeaderText = BELLATORHeaderText.GetHeaderString("SID_DESCRIPTION");
			descriptionColDescriptor.MappingName = "Description";
			descriptionColDescriptor.AllowFilter = true;
			this.gridFormulaParams.TableDescriptor.Columns.Add(descriptionColDescriptor);
			
			Syncfusion.Windows.Forms.Grid.Grouping.GridColumnDescriptor uomColDescriptor = new Syncfusion.Windows.Forms.Grid.Grouping.GridColumnDescriptor();
			Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellStyleInfo uomCellStyle = uomColDescriptor.Appearance.GetStyle(Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellType.AnyRecordFieldCell);

			// UOM cells display the unit Name from the model's UOM list while the bound value is
			// its ID; the cell is read-only.
			uomCellStyle.CellType = "ComboBox";						
			uomCellStyle.DataSource = BELLATORModel.ChildModel.UOMs;
			uomCellStyle.BackColor = Color.LightGray;
			uomCellStyle.DisplayMember = "Name";
			uomCellStyle.ValueMember = "ID";			
			uomCellStyle.ShowButtons = Syncfusion.Windows.Forms.Grid.GridShowButtons.Show;
			uomCellStyle.ExclusiveChoiceList = false;
			uomCellStyle.ReadOnly = true;

			uomColDescriptor.HeaderText = BELLATORHeaderText.GetHeaderString("SID_UOM");			
			uomColDescriptor.MappingName = "UOM";
			this.gridFormulaParams.TableDescriptor.Columns.Add(uomColDescriptor);

			Syncfusion.Windows.Forms.Grid.Grouping.GridColumnDescriptor propertyColDescriptor = new Syncfusion.Windows.Forms.Grid.Grouping.GridColumnDescriptor();			
            propertyColDescriptor.HeaderText = BELLATORHeaderText.GetHeaderString("SID_PROPERTNAME");
			propertyColDescriptor.MappingName = "PropertyName";
			propertyColDescriptor.AllowFilter = true;
			
			Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellStyleInfo propertyColStyle = propertyColDescriptor.Appearance.GetStyle(Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellType.AnyRecordFieldCell);											
			propertyColStyle.CellType = "Static";
			propertyColStyle.ReadOnly = true;
			propertyColStyle.BackColor = Color.LightGray;
			this.gridFormulaParams.TableDescriptor.Columns.Add(propertyColDescriptor);		            
			
            #endregion Properties, Columns Registration
						
			// Bound after the columns exist and after SetCurrentValue, so the refreshed values
			// appear at once.
			gridFormulaParams.DataSource = localCopyOfParams;
			gridFormulaParams.CurrentRecordContextChange+=new Syncfusion.Grouping.CurrentRecordContextChangeEventHandler(gridFormulaParams_CurrentRecordContextChange);					
			txtExpression.Text = FormulaObj.Expression;
			// BindCombo may select the saved method, which fires the selection handler and
			// replaces txtExpression with the method name.
			BindCombo();	
	
			// MIN and MAX params, as created by buttonSelRange_Click, prefill the range boxes; if
			// several share a name, the last one wins.
			foreach(BELLATORFormulaParam tempFormulaParam in localCopyOfParams)
			{
				//textboxes of 'Min', 'Max'
				if(tempFormulaParam.ParamName == "MIN")
				{                    
					textBoxMin.Text = tempFormulaParam.CurrentValue;
				}
				if(tempFormulaParam.ParamName == "MAX")
				{                    
					textBoxMax.Text = tempFormulaParam.CurrentValue;
				}				
			}

			//binding combobox with 'Priority' : 'Interger Value' pairs
			cmbPriorities.DataSource = _formulaPriorities;
			// Binding the list selects its first item, which through
			// cmbPriorities_SelectedIndexChanged gives FormulaPriorityID a value even when no
			// stored priority matches.
			cmbPriorities.DisplayMember = "Priority";
			cmbPriorities.ValueMember = "ID";

			//default selected priority
			if(!string.IsNullOrEmpty(FormulaObj.Priority.ToString()))
			{
				foreach(BELLATORFormulaPriority bellatorFP in this._formulaPriorities)
				{
					// Priority is compared through ToString with the string ID, so Priority 2
					// matches an item whose ID is "2"; setting SelectedItem updates
					// FormulaPriorityID through the change handler.
					if(bellatorFP.ID == FormulaObj.Priority.ToString())
					{
						cmbPriorities.SelectedItem = bellatorFP;
					}
				}
			}
		}
		
		/// <summary>
		/// Updates the Source Object Id, and Current Value
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void treeView1_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{					
			// Only leaf nodes count as a selection; prevSelNode is the source that btnselect_Click
			// links a new param to, and blue marks it.
			if(e.Node.Nodes.Count == 0)
			{
				if(prevSelNode != null)
				{
					prevSelNode.ForeColor = Color.Black;
				}
				e.Node.ForeColor = Color.Blue;
				prevSelNode = e.Node;
				this.txtVarName.Enabled = true;
				this.btnselect.Enabled = true;
				this.parentSelNode = e.Node.Parent;
			}
			else
			{
				// Selecting a node with children clears the selection, so btnselect_Click will ask
				// for a valid node.
				if(prevSelNode != null)
				{
					prevSelNode.ForeColor = Color.Black;
				}
				prevSelNode = null;
				this.parentSelNode = null;
				this.txtVarName.Enabled = false;
				this.btnselect.Enabled = false;
			}
		}

		/// <summary>
		/// Creates a new Data Point
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnselect_Click(object sender, System.EventArgs e)
		{						
			string varName = txtCode.Text;						
            
            // Blank names are refused with a message before any other check.
            if(varName.Trim() == "")
            {
                BELLATORMessagBox.ShowMessage("SID_NULL_NAM");                
                return;      
            }

			// MIN and MAX are refused without a message because those names belong to the range
			// params handled by buttonSelRange_Click.
			if(varName.Trim() == "MIN" || varName.Trim() == "MAX")            
				return;
			
			//Cheking for dupliction
			bool isDuplication = false;
			// The check is an exact comparison of the untrimmed text against localCopyOfParams;
			// after it, names that Validator judges numeric or not alphanumeric are refused with
			// the same message.
			foreach(BELLATORFormulaParam param in localCopyOfParams)
			{
				if(param.ParamName == varName)
					isDuplication = true;
			}
			if(isDuplication)
			{
				BELLATORMessagBox.ShowMessage("SID_DUPL");			
			}
			else
			if(Valnoria.Utils.Validator.Validator.IsNumber(varName))
			{
				BELLATORMessagBox.ShowMessage("SID_VALID_CODE");			
			}
			else 
			if(!Valnoria.Utils.Validator.Validator.IsAlphaNumeric(varName))
			{
				BELLATORMessagBox.ShowMessage("SID_VALID_CODE");						
			}
			else
			{						
				//To avoiding Null Pointer exception
				try
				{			
					BELLATORFormulaParam newParam = new BELLATORFormulaParam();
				
					newParam.ParamName = varName;
					// The name is checked before the node, so a valid name with no tag selected
					// still gets the node message and nothing is added.
					if(prevSelNode == null)
					{
						BELLATORMessagBox.ShowMessage("SID_VALID_NODE");													
						return;
					}

					string paramPath = prevSelNode.FullPath;
					newParam.ParamPath = paramPath; 
					// Leaf nodes built by InitializeTree carry their BELLATORHistData in Tag; the
					// new param links to it by HistTagUID and starts with its InterfaceValue.
					BELLATORHistData bellatorHistData = prevSelNode.Tag as BELLATORHistData;					
					newParam.SourceOBJID = bellatorHistData.HistTagUID;
					newParam.CurrentValue = bellatorHistData.InterfaceValue;

					string uom = "";
					string interfaceUnit = bellatorHistData.InterfaceUnits;
					string tagUnit = bellatorHistData.HistUnits;
                    // Units are compared with the literal text "null": interface units are used
                    // unless they equal "null", then the historian units, otherwise UOM stays
                    // empty; for example, interface "null" and tag "degC" give "degC".
                    if (interfaceUnit == "null")
                    {
                        if (tagUnit != "null")
                            uom = tagUnit;
                    }
                    else
                    {
                        if (interfaceUnit != "null")
                            uom = interfaceUnit;
                    }										
					newParam.UOM = uom;
					
					// This type name differs from method names, so FormulaWindow_Load does not
					// treat the param as a method option.
					newParam.SourceCollectioName = typeof(BELLATORHistData).ToString();
					newParam.FormulaID = FormulaObj.ID;
					newParam.PropertyName = bellatorHistData.HistTag;					
					
					// Adding to the bound collection shows the new row in the grid; txtCode is
					// cleared only after a successful add.
					localCopyOfParams.Add(newParam);
					
					txtCode.Text = "";
				}
				catch
				{                    
				}		
			}
		}

        /// <summary>
        /// gridFormulaParams_CurrentRecordContextChange event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gridFormulaParams_CurrentRecordContextChange(object sender, Syncfusion.Grouping.CurrentRecordContextChangeEventArgs e)
		{
			// The grid's current row is read from its currency manager; selecting a tree node here
			// also runs treeView1_AfterSelect, which updates prevSelNode.
			BELLATORFormulaParam bellatorFormulaParam = this.gridFormulaParams.CurrencyManager.Current as BELLATORFormulaParam;
			if(bellatorFormulaParam != null)
			{		
				if(e.Action == Syncfusion.Grouping.CurrentRecordAction.RecordChanged)
				{					
					// A linked SourceOBJID found in objectIDNodeMap selects its tag node.
					TreeNode tr;
					if(bellatorFormulaParam.SourceOBJID != null && objectIDNodeMap.TryGetValue(bellatorFormulaParam.SourceOBJID, out tr))
					{
						this.trvModel.SelectedNode = tr;
					}
					else
					{
						this.trvModel.SelectedNode = this.trvModel.Nodes[0];
					}
				}
			}
		}

		/// <summary>
		/// Validates before saving
		/// Saves the values
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// A blank name stops the save with a message and keeps the dialog open.
			if((this.txtFormulaName.Text.Trim() == ""))
			{
                BELLATORMessagBox.ShowMessage("SID_NULL_FOR");				
			}
			else
			{
				// The model's formula with the same ID is updated, or created and added if absent,
				// alongside FormulaObj, so both end with the same settings.
				BELLATORFormula tempFormula = BELLATORModel.FormulasObj.GetFormulaObjFromID(FormulaObj.ID);
				if(tempFormula == null)
				{
					tempFormula = new BELLATORFormula();
					tempFormula.ID = FormulaObj.ID;
					BELLATORModel.FormulasObj.Add(tempFormula);
				}

                BELLATORHistData bellatorHistData = BELLATORModel.HistDatas.GetHistDataFromHistTagUID(BELLATORFormulaDataStore.SourceObjectID);
                // Always evaluated so _parameters is filled; a null result aborts the save and
                // leaves the dialog open. The result is stored only when
                // BELLATORFormulaDataStore.SourceObjectID maps to a hist data record.
                object result = Validate();
                if (result == null)
                    return;
                if (bellatorHistData != null)
                {
                    bellatorHistData.InterfaceValue = result.ToString();
				}
				// Shown after a successful evaluation, before the settings are written.
				BELLATORMessagBox.ShowMessage("SID_FOR");
				
				// Starts at 1 because slot 0 of _parameters is the BELLATORFormulaParams clone, not a
				// user option. Each method option is stored as a param whose SourceCollectioName
				// is the method name, which is how FormulaWindow_Load finds them again next time.
				for (int i=1; i<_parameters.Length; i++)
				{
					BELLATORFormulaParam param = new BELLATORFormulaParam();
					param.FormulaID = tempFormula.ID;

					object value = _parameters[i];
					// Enum values turn into their member names here, which Enum.Parse in the
					// selection handler reads back next time.
					param.CurrentValue = value.ToString();
					param.SourceCollectioName = (string)this.cmbSelectFormula.SelectedItem;
					Type type = _assembly.GetType("Valnoria.LightRidge.HistorianConnect.HistorianUtilities");				
					string methodName = (string)this.cmbSelectFormula.SelectedItem;
					MethodInfo method = type.GetMethod(methodName);
					ParameterInfo[] paramInfo = method.GetParameters();
					// paramInfo[i] lines up with _parameters[i] because both count the params
					// argument as 0; for i = 1 the name is that of the method's second parameter.
					param.ParamName = paramInfo[i].Name;
					param.Priority = "";
					this.localCopyOfParams.Add(param);
				}

				// Both formulas receive the same localCopyOfParams instance.
				tempFormula.Params = localCopyOfParams;				
				tempFormula.FormulaDescription = this.txtFormulaDescription.Text;
				tempFormula.FormulaName = this.txtFormulaName.Text;				
				tempFormula.IsCustomFormula = true;
				tempFormula.MethodName = (string)cmbSelectFormula.SelectedItem;
				// int.Parse throws if FormulaPriorityID is null or not numeric.
				tempFormula.Priority = int.Parse(FormulaPriorityID.ToString());
				
				this.FormulaObj.Params = localCopyOfParams;				
				this.FormulaObj.FormulaDescription = this.txtFormulaDescription.Text;
				this.FormulaObj.FormulaName = this.txtFormulaName.Text;				
				this.FormulaObj.IsCustomFormula = true;
				this.FormulaObj.MethodName = (string)cmbSelectFormula.SelectedItem;
				this.FormulaObj.Priority = int.Parse(FormulaPriorityID.ToString());
				// The expression becomes the method name, matching what the selection handler
				// showed in txtExpression.
				this.FormulaObj.Expression = this.FormulaObj.MethodName;
				
				tempFormula.Expression = this.FormulaObj.MethodName;
				FormulaObj.PostCalc = true;
				tempFormula.PostCalc = true;
				this.FormulaObj.IsFormula = false;
				tempFormula.IsFormula = false;				
				// Both formulas take their source object from
				// BELLATORFormulaDataStore.SourceObjectID, the same record that received the
				// result above.
				tempFormula.SourceObjectID = BELLATORFormulaDataStore.SourceObjectID;
				this.FormulaObj.SourceObjectID = BELLATORFormulaDataStore.SourceObjectID;
				tempFormula.SourceCollectionName = typeof(BELLATORHistData).ToString();
				this.FormulaObj.SourceCollectionName = typeof(BELLATORHistData).ToString();
				ShowInTaskbar = false;
				// DialogResult is not set before closing, so a modal caller gets
				// DialogResult.Cancel even after a save.
				this.Close();
			}
		}

		/// <summary>
		/// to bind the combobox when appropriate item from the cmbSelectFormula is selected
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void cmbSelectFormula_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The old inputs are removed first so switching methods leaves no controls from the
			// previous one.
			pnlCombos.Controls.Clear();
			pnlLabels.Controls.Clear();
			string methodName = (string)cmbSelectFormula.SelectedItem;			            
			txtExpression.Text = methodName;

			Type type = _assembly.GetType("Valnoria.LightRidge.HistorianConnect.HistorianUtilities");			

			object tempObject = Activator.CreateInstance(type);			
			MethodInfo meInfo = type.GetMethod(methodName);			
			ParameterInfo[] paramInfo =  meInfo.GetParameters();

			
			// Slot 0 is reserved for the BELLATORFormulaParams argument, so every listed method must
			// take it as its first parameter; _objParams holds one Param per remaining argument,
			// offset by one. A method with no parameters gives length -1 and throws.
			_parameters = new object[paramInfo.Length];			
			_objParams = new object[paramInfo.Length - 1];
			// sI records whether the first input has been placed; X, y and X1, y1 keep the first
			// label's and first input's positions, which later inputs offset by 24 pixels.
			int sI = 0, X = 0, y = 0, X1 = 0, y1 = 0;
			for (int i=1;i<paramInfo.Length;i++)
			{                                                
                Type paramBaseType = paramInfo[i].ParameterType.BaseType;
                Type paramType = paramInfo[i].ParameterType;
				string paramName = paramInfo[i].Name;

				#region if paramType == enumerator then bind a combo
				// Enum-typed arguments get a drop-down of all values and string arguments get a
				// text box; arguments of other types get no input.
				if(paramBaseType == typeof(System.Enum))
				{
					Label lbl = new Label();				
					lbl.Text = paramName;
					pnlLabels.Controls.Add(lbl);
					ComboBox cmb = new ComboBox();
					cmb.Tag = paramName;
					pnlCombos.Controls.Add(cmb);

					if(sI == 0)
					{
						lbl.Dock = DockStyle.Top;
						cmb.Dock = DockStyle.Top;
						X= lbl.Location.X;
						y= lbl.Location.Y;
						X1= cmb.Location.X;
						y1 = cmb.Location.Y;
						sI ++;
					}
					else
					{
						lbl.Location = new Point(X, y + 24);
						cmb.Location = new Point(X1, y1 + 24);						
					}
					
					Array enumValues = Enum.GetValues(paramType);
					for(int j=0;j<enumValues.Length;j++)
					{
						cmb.Items.Add(enumValues.GetValue(j));
					}
					Param param = new Param();
					_objParams[i-1] = param;
					// ObjParam starts as the enum's zero value, and the binding keeps it in step
					// with the combo's SelectedItem.
					param.ObjParam = Activator.CreateInstance(paramType);
                    cmb.DataBindings.Clear();
					cmb.DataBindings.Add("SelectedItem", param, "ObjParam");				
					// A saved option with the same argument name overrides that default;
					// Enum.Parse throws if its stored text names no member.
					for(int j=0;j<_methodParams.Count;j++)
					{
						BELLATORFormulaParam fp = _methodParams[j];
						if(fp.ParamName == paramName)
						{
							param.ObjParam = Enum.Parse(paramType, fp.CurrentValue);
							cmb.Text = fp.CurrentValue;
							break;
						}
					}						
				}				
				#endregion
                #region if paramType == string then bind a textbox
				if(paramType == typeof(System.String))
				{
					Label lbl = new Label();				
					lbl.Text = paramName;
					pnlLabels.Controls.Add(lbl);
					TextBox txt = new TextBox();					
					txt.Tag = paramName;
					pnlCombos.Controls.Add(txt);

					if(sI == 0)
					{
						lbl.Dock = DockStyle.Top;
						txt.Dock = DockStyle.Top;
						X= lbl.Location.X;
						y= lbl.Location.Y;
						X1= txt.Location.X;
						y1 = txt.Location.Y;
						sI ++;
					}
					else
					{
						lbl.Location = new Point(X, y + 24);
						txt.Location = new Point(X1, y1 + 24);						
					}
										
					Param param = new Param();					
					_objParams[i-1] = param;
					// ObjParam starts as an empty string, so an untouched text box passes "" to
					// the method.
					param.ObjParam = new object();
					param.ObjParam = "";                    
                    txt.DataBindings.Clear();
                    // The binding writes edited text back to the Param when the box is validated,
                    // and Validate reads it from there.
                    txt.DataBindings.Add("Text", param, "ObjParam");
					for(int j=0;j<_methodParams.Count;j++)
					{
						BELLATORFormulaParam fp = _methodParams[j];
						if(fp.ParamName == paramName)
						{
							param.ObjParam = fp.CurrentValue;
							txt.Text = fp.CurrentValue;
							break;
						}
					}						
				}				
				#endregion
			}					
		}

		/// <summary>
		/// Validates the entire formula
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
        private void btnValidate_Click(object sender, System.EventArgs e)
        {
            // Shows the method's result, or the localized failure text when Validate returns null;
            // nothing is saved.
            object result = null;
            result = Validate();
            if (result != null)
                lblResult.Text = result.ToString();
            else
                lblResult.Text = BELLATORHeaderText.GetHeaderString("SID_VALIDATION_FAILED");
        }
        
        /// <summary>
        /// Selecting minimum and maximum Limit
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonSelRange_Click(object sender, EventArgs e)
        {
            BELLATORFormulaParam bellatorParamMin = null;
            BELLATORFormulaParam bellatorParamMax = null;
            bool isMin = false;
            bool isMax = false;
            // Existing MIN and MAX params take the box texts; any that are missing are created
            // below.
            foreach (BELLATORFormulaParam tempFormulaParam in localCopyOfParams)
            {
                if (tempFormulaParam.ParamName == "MIN")
                {
                    isMin = true;
                    bellatorParamMin = tempFormulaParam;
                    bellatorParamMin.CurrentValue = textBoxMin.Text;
                }
                if (tempFormulaParam.ParamName == "MAX")
                {
                    isMax = true;
                    bellatorParamMax = tempFormulaParam;
                    bellatorParamMax.CurrentValue = textBoxMax.Text;
                }
            }

            // The model formula is found or created as in btnOK_Click, and its ID becomes the
            // FormulaID of the new params.
            BELLATORFormula tempFormula = BELLATORModel.FormulasObj.GetFormulaObjFromID(FormulaObj.ID);
            if (tempFormula == null)
            {
                tempFormula = new BELLATORFormula();
                tempFormula.ID = FormulaObj.ID;
                BELLATORModel.FormulasObj.Add(tempFormula);
            }
            if (!isMin)
            {
                bellatorParamMin = new BELLATORFormulaParam();
                bellatorParamMin.FormulaID = tempFormula.ID;
                // This constant collection name keeps the param from being read as a method option
                // or a tag link.
                bellatorParamMin.SourceCollectioName = "Valnoria.LightRidge.BusinessObjects.BELLATORConstant";
                bellatorParamMin.Priority = "";
                bellatorParamMin.ParamName = "MIN";
                bellatorParamMin.CurrentValue = textBoxMin.Text;
                localCopyOfParams.Add(bellatorParamMin);
            }
            if (!isMax)
            {
                bellatorParamMax = new BELLATORFormulaParam();
                bellatorParamMax.FormulaID = tempFormula.ID;
                bellatorParamMax.SourceCollectioName = "Valnoria.LightRidge.BusinessObjects.BELLATORConstant";
                bellatorParamMax.Priority = "";
                bellatorParamMax.ParamName = "MAX";
                bellatorParamMax.CurrentValue = textBoxMax.Text;
                localCopyOfParams.Add(bellatorParamMax);
            }
            // Refresh shows new rows and changed values; the texts are stored as typed, without a
            // numeric check.
            this.gridFormulaParams.Refresh();
        }

        /// <summary> 
        /// Setting the Priority for Custom Formula
        /// </summary> 
        /// <param name="sender"></param> 
        /// <param name="e"></param> 
        private void cmbPriorities_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox cmbBox = sender as ComboBox;
            // A null selection, as can happen while the list is rebound, leaves FormulaPriorityID
            // unchanged.
            if (cmbBox.SelectedItem != null)
            {
                // SelectedItem is an BELLATORFormulaPriority because the combo is bound to
                // _formulaPriorities; its ID is parsed as int on save.
                BELLATORFormulaPriority bellatorFormulaPriority = cmbBox.SelectedItem as BELLATORFormulaPriority;
                string priorityID = bellatorFormulaPriority.ID;
                this.FormulaPriorityID = priorityID;
            }
        }
        #endregion EventHandlers

        #region Variables
        /// <summary>
		/// FormulaObj
		/// </summary>
		private BELLATORFormula formulaObj;
		
		/// <summary>
		/// Container manager
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// BELLATORHistDatas
		/// </summary>
		private BELLATORHistDatas _bellatorHistDatas;

		/// <summary>
		/// BELLATORChildModel
		/// </summary>
		private BELLATORChildModel _bellatorChildModel = new BELLATORChildModel();

		/// <summary>
		/// Local copy of previously selected Node
		/// </summary>
		TreeNode prevSelNode = null;

		/// <summary>
		/// Local copy of Parent of previously selected Node
		/// </summary>
		TreeNode parentSelNode = null;
		
		/// <summary>
		/// Setting and getting object informations
		/// </summary>
		private Dictionary<string, TreeNode> objectIDNodeMap = new Dictionary<string, TreeNode>();

		/// <summary>
		/// Local copy of Formula Parameters
		/// </summary>
		BELLATORFormulaParams localCopyOfParams;			

		/// <summary>
		/// Method Parameters included in Formula
		/// </summary>
		private BELLATORFormulaParams _methodParams;		

		/// <summary>
		/// Parameter list
		/// </summary>
		private object[] _parameters;		

		/// <summary>
		/// Parameter object list
		/// </summary>
		private object[] _objParams;		

		/// <summary>
		/// HistorianConnect Assembly
		/// </summary>
		Assembly _assembly;

		/// <summary>
		/// Tooltip
		/// </summary>
		private ToolTip toolTip1 = new ToolTip();

		/// <summary>
		/// Priority for the formula
		/// </summary>
		private string _formulaPriorityID;

		/// <summary>
		/// List of Priorities
		/// </summary>
		private BELLATORFormulaPriorities _formulaPriorities = new BELLATORFormulaPriorities();
        #endregion Variables
    }
}
