/*
 * Edits one formula in a modal Windows Forms dialog. FormulaWindow_Load reads the shared
 * BELLATORFormulaDataStore and clones the formula's parameters. It then builds a tree of historian
 * tags, site component properties and aggregate properties, limited to the chosen modes, and binds
 * the parameter and mode grids. The user turns tree leaves into named parameters, adds numeric
 * constants and writes an expression or a script, which Evaluator evaluates with parameter values
 * converted to user-interface units. OK writes everything to the formula or to an override,
 * recalculates the target value and closes; modesHash and objectIDNodeMap tie tree, grids and
 * values together.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Text.RegularExpressions;
using Valnoria.LightRidge.BusinessObjects.Utilities;
using Valnoria.Scripting;
using Fenvevel.Evaluator;
//Syncfusion Namespaces
using Syncfusion.Windows.Forms.Grid.Grouping;
using Syncfusion.Grouping;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms;
//
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.Globals.Enums;
using Valnoria.Utils;
using Valnoria.Utils.MessageDispatcher;
using Valnoria.Utils.HeaderDispatcher;
using TreeNodeSorter = Valnoria.LightRidge.PEAdvisor.TreeNodeSorter;

namespace Valnoria.LightRidge.BusinessObjects.TypeEditors
{
	/// <summary>
	/// Window to edit a formula, its parameters and its expression or script.
	/// </summary>
	public class FormulaWindow : System.Windows.Forms.Form 
	{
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
		private System.Windows.Forms.Button btnSelectObj;
		private System.Windows.Forms.TextBox txtCode;
		private GridGroupingControl gridFormulaParams;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label lblExpression;
		private System.Windows.Forms.Button btnValidate;
		private System.Windows.Forms.Label label5;
		/// <summary>
		/// The formula being edited. FormulaWindow_Load reads its name, flags, priority, parameters
		/// and expression, so it has to be set through the constructor or FormulaObj before the
		/// form is shown.
		/// </summary>
		private BELLATORFormula formulaObj;
		private System.Windows.Forms.TreeView trvModel;
		private System.Windows.Forms.Label lblResult;
		private GridGroupingControl gridModes;
		/// <summary>
		/// Working parameter list shown in gridFormulaParams. FormulaWindow_Load replaces it with
		/// the result of Clone on FormulaObj.Params. The tree selection and the constant boxes add
		/// to it, and Updateformulas or Updateoverridedformulas assign this same instance to the
		/// saved objects.
		/// </summary>
		public BELLATORFormulaParams localCopyOfParams;
		/// <summary>
		/// Replaced in FormulaWindow_Load by BELLATORModel.Modes. Its IsSelected flags drive the
		/// Modes grid checkboxes and are rebuilt into modesHash whenever a checkbox changes.
		/// </summary>
		private BELLATORModes _bellatorModes = new BELLATORModes();
		private System.Windows.Forms.RadioButton rdPreCalc;
		private System.Windows.Forms.RadioButton rdPostCalc;
		BELLATORSiteComponents siteComponents = new BELLATORSiteComponents();
		BELLATORSiteComponentProperties siteComponentProps = new BELLATORSiteComponentProperties();
		/// <summary>
		/// Leaf node last selected in trvModel, drawn blue. btnselect_Click reads its Tag and
		/// FullPath to build a parameter; it is null when the last selected node had children.
		/// </summary>
		private System.Windows.Forms.TreeNode prevSelNode = null;
		private System.Windows.Forms.TreeNode parentSelNode = null;
		/// <summary>
		/// Maps a key built from a source object's IDs to the tree node that shows it, so that
		/// moving to a parameter row can select that node. Value nodes use the property ID followed
		/// by the mode ID, and grouped qualifier values put the lookup property and lookup
		/// qualifier IDs in between. Historian nodes use HistTagUID. The map is cleared whenever
		/// the tree is rebuilt, because several branches use Add, which throws on a key already
		/// present.
		/// </summary>
		private Dictionary<object, TreeNode> objectIDNodeMap = new Dictionary<object,TreeNode>();
		/// <summary>
		/// ModeId to ModeName for every mode currently chosen. ChildTree creates a value node only
		/// for values whose ModeID is a key here, and fillFormulaParamsProperty takes the first
		/// value whose mode is a key. Its contents therefore decide both what the tree shows and
		/// which value a copied parameter gets.
		/// </summary>
		private Dictionary<object, string> modesHash = new Dictionary<object,string>();
		/// <summary>
		/// Integer-keyed table taken from BELLATORFormulaDataStore.DataSource. Key 0 holds the root
		/// collection and key 1 the historian root caption. Keys from 2 on hold property names that
		/// InitializeTree and ChildTree use to reach child collections level by level, and key 6
		/// may hold lookup qualifiers. InitializeAggTree finds the aggregates by scanning for an
		/// entry of type BELLATORAggregates.
		/// </summary>
		private System.Collections.Hashtable htdataSource = new System.Collections.Hashtable();
		private System.Windows.Forms.Label lblConstantName;
		private System.Windows.Forms.Label lblConstantVal;
		private System.Windows.Forms.TextBox txtConstantName;
		private System.Windows.Forms.TextBox txtConstantVal;
		private System.Windows.Forms.Button btnAddToParams;
		private System.Windows.Forms.Label lblOperators;
		private System.Windows.Forms.ComboBox cmbOperators;
		private System.Windows.Forms.RadioButton rdScript;
		private System.Windows.Forms.RadioButton rdFormula;
		/// <summary>
		/// Root collection taken from key 0 of htdataSource. Whether its ItemType is
		/// BELLATORHistData chooses the historian or the site component path in tree building,
		/// Updateformulas and btnFormulaDelete_Click.
		/// </summary>
		private CustomCollection dataSource = null;
		private BELLATORFormulaPriorities _formulaPriorities = new BELLATORFormulaPriorities();
		private VsaScriptingHost host = null;
		private GroupBox ScriptOptions;
		private Button btnViewScript;
		private Button btnlistformulas;
		private TextBox synTaxBox;
		/// <summary>
		/// Index of the tree node the mouse was last over. trvModel_MouseMove returns early while
		/// the index stays the same, so the tooltip is not rebuilt on every movement.
		/// </summary>
		private int oldNodeIndex = -1;
		private ToolTip toolTip1 = new ToolTip();
		private BELLATORQualifiers _bellatorQualifiers = new BELLATORQualifiers();
		private BELLATORLookUpQualifiers _bellatorLkupQualifiers = new BELLATORLookUpQualifiers();
		private BELLATORChildModel _bellatorChildModel = new BELLATORChildModel();
        /// <summary>
        /// One script editor kept for the whole life of the form. Its ScriptValue holds the text of
        /// a script formula, and Updateformulas saves that text when the Script option is checked.
        /// </summary>
        ScriptEditor frmScriptEditor = new ScriptEditor();
		/// <summary>
		/// ID of the priority chosen in cmbPriorities. Updateformulas passes it to int.Parse, so it
		/// has to hold integer text by the time OK is pressed.
		/// </summary>
		private string _formulaPriorityID;
		/// <summary>
		/// True only while button1_Click runs its dialog, so that checking rdScript there does not
		/// also open the script editor from rdFormula_CheckedChanged.
		/// </summary>
		private bool _isInbuildFormulaUsed = false;
		private BELLATORFormulaParams _deletedfrmParams = new BELLATORFormulaParams();// This collection is used to store the deleted param objects in BELLATORFormulaParams window
		private BELLATORFormulaParams _addedfrmParams = new BELLATORFormulaParams();// This collection is used to store the added param objects in BELLATORFormulaParams window
		public bool updatedFlag = false;
		private Button button1;
		/// <summary>
		/// Static, so every FormulaWindow instance shares one value. btnlistformulas_Click and
		/// btnFormulaDelete_Click write it, and Srccollname exposes it.
		/// </summary>
		private static string _srccollname;
		private Button btnFormulaDelete;
		private Button btnPESteam;
		private Label lblPriority;
		private ComboBox cmbPriorities;
		/// <summary>
		/// ID of the constant parameter currently selected in the grid, or null.
		/// btnAddToParams_Click updates that parameter instead of adding a new one, and skips it in
		/// its duplicate-name check.
		/// </summary>
		private string _selectedParamID;
		/// <summary>
		/// Expression as it stood when the form loaded; FormulaWindow_Load stores it.
		/// </summary>
		private string _unChangedExpression = "";
		/// <summary>
		/// Override that is updated when BELLATORFormulaDataStore.IsEdit is true.
		/// Updateoverridedformulas also reads its IsFormula flag while recalculating.
		/// </summary>
		private BELLATORFormulaOverride formulaoverrideObj;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Leaves formulaObj and localCopyOfParams null, so FormulaObj has to be assigned before
		/// the form loads.
		/// </summary>
		public FormulaWindow()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Replaces the text of each control that has a Tag with the header string for that
			// key, walking into child controls too. It must run after InitializeComponent has set
			// the tags.
			getControlText(this);
		}

		public FormulaWindow(BELLATORFormula formula)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			getControlText(this);
			// Placeholder list; FormulaWindow_Load replaces it with a clone of the formula's
			// parameters.
			localCopyOfParams = new BELLATORFormulaParams();
			formulaObj = formula;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing)
		{
			// Owned components are disposed only on an explicit Dispose call, not when the
			// finalizer runs.
			if(disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// This will be used to show the Formula window  window
		/// will pass the object of BELLATORFormula and the same will be shown on screen
		/// </summary>
		public BELLATORFormula FormulaObj{
			get{
				return formulaObj;
			}
			set{
				formulaObj = value;
			}
		}

		/// <summary>
		/// Set by cmbPriorities_SelectedIndexChanged and read by Updateformulas, which converts it
		/// to the formula's integer priority.
		/// </summary>
		public string FormulaPriorityID
		{
			get
			{
				return _formulaPriorityID;
			}
			set
			{
				_formulaPriorityID = value;
			}
		}

		/// <summary>
		/// Holds the override that Updateoverridedformulas edits when
		/// BELLATORFormulaDataStore.IsEdit is true.
		/// </summary>
		public BELLATORFormulaOverride FormulaOverrideObj{
			get{
				return formulaoverrideObj;
			}
			set{
				formulaoverrideObj = value;
			}
		}

        /// <summary>
        /// Designer layout. btnSelectObj, the '&gt;&gt;' button, runs btnselect_Click, and trvModel
        /// runs treeView1_AfterSelect. Most labels and buttons carry a Tag key instead of text, and
        /// getControlText turns that key into display text. rdScript.CheckedChanged is not wired
        /// here but at the end of FormulaWindow_Load, after the initial option has been set.
        /// </summary>
        private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormulaWindow));
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.txtFormulaName = new System.Windows.Forms.TextBox();
			this.txtFormulaDescription = new System.Windows.Forms.TextBox();
			this.lblFormulaName = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.btnPESteam = new System.Windows.Forms.Button();
			this.btnFormulaDelete = new System.Windows.Forms.Button();
			this.btnlistformulas = new System.Windows.Forms.Button();
			this.btnAddToParams = new System.Windows.Forms.Button();
			this.txtConstantVal = new System.Windows.Forms.TextBox();
			this.txtConstantName = new System.Windows.Forms.TextBox();
			this.lblConstantVal = new System.Windows.Forms.Label();
			this.lblConstantName = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.gridFormulaParams = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
			this.txtCode = new System.Windows.Forms.TextBox();
			this.btnSelectObj = new System.Windows.Forms.Button();
			this.trvModel = new System.Windows.Forms.TreeView();
			this.button1 = new System.Windows.Forms.Button();
			this.label6 = new System.Windows.Forms.Label();
			this.treeView1 = new System.Windows.Forms.TreeView();
			this.btnselect = new System.Windows.Forms.Button();
			this.txtVarName = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.btnValidate = new System.Windows.Forms.Button();
			this.lblExpression = new System.Windows.Forms.Label();
			this.lblResult = new System.Windows.Forms.Label();
			this.gridModes = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
			this.rdPreCalc = new System.Windows.Forms.RadioButton();
			this.rdPostCalc = new System.Windows.Forms.RadioButton();
			this.lblOperators = new System.Windows.Forms.Label();
			this.cmbOperators = new System.Windows.Forms.ComboBox();
			this.rdScript = new System.Windows.Forms.RadioButton();
			this.rdFormula = new System.Windows.Forms.RadioButton();
			this.ScriptOptions = new System.Windows.Forms.GroupBox();
			this.btnViewScript = new System.Windows.Forms.Button();
			this.synTaxBox = new System.Windows.Forms.TextBox();
			this.lblPriority = new System.Windows.Forms.Label();
			this.cmbPriorities = new System.Windows.Forms.ComboBox();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridFormulaParams)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridModes)).BeginInit();
			this.ScriptOptions.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(591, 430);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 8;
			this.btnOK.Tag = "SID_OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(693, 430);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 9;
			this.btnCancel.Tag = "SID_CANCEL";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 35);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(112, 23);
			this.label1.TabIndex = 7;
			this.label1.Tag = "SID_FORMULA_DESC";
			// 
			// txtFormulaName
			// 
			this.txtFormulaName.Location = new System.Drawing.Point(120, 11);
			this.txtFormulaName.Name = "txtFormulaName";
			this.txtFormulaName.Size = new System.Drawing.Size(152, 20);
			this.txtFormulaName.TabIndex = 0;
			// 
			// txtFormulaDescription
			// 
			this.txtFormulaDescription.Location = new System.Drawing.Point(120, 35);
			this.txtFormulaDescription.Name = "txtFormulaDescription";
			this.txtFormulaDescription.Size = new System.Drawing.Size(192, 20);
			this.txtFormulaDescription.TabIndex = 1;
			// 
			// lblFormulaName
			// 
			this.lblFormulaName.Location = new System.Drawing.Point(8, 9);
			this.lblFormulaName.Name = "lblFormulaName";
			this.lblFormulaName.Size = new System.Drawing.Size(100, 16);
			this.lblFormulaName.TabIndex = 4;
			this.lblFormulaName.Tag = "SID_FORMULANAME";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.btnPESteam);
			this.groupBox1.Controls.Add(this.btnFormulaDelete);
			this.groupBox1.Controls.Add(this.btnlistformulas);
			this.groupBox1.Controls.Add(this.btnAddToParams);
			this.groupBox1.Controls.Add(this.txtConstantVal);
			this.groupBox1.Controls.Add(this.txtConstantName);
			this.groupBox1.Controls.Add(this.lblConstantVal);
			this.groupBox1.Controls.Add(this.lblConstantName);
			this.groupBox1.Controls.Add(this.label5);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.gridFormulaParams);
			this.groupBox1.Controls.Add(this.txtCode);
			this.groupBox1.Controls.Add(this.btnSelectObj);
			this.groupBox1.Controls.Add(this.trvModel);
			this.groupBox1.Location = new System.Drawing.Point(8, 112);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(776, 232);
			this.groupBox1.TabIndex = 3;
			this.groupBox1.TabStop = false;
			this.groupBox1.Tag = "SID_VAR_FOR_FROMULA_EXP";
			// 
			// btnPESteam
			// 
			this.btnPESteam.Location = new System.Drawing.Point(232, 34);
			this.btnPESteam.Name = "btnPESteam";
			this.btnPESteam.Size = new System.Drawing.Size(104, 24);
			this.btnPESteam.TabIndex = 26;
			this.btnPESteam.Tag = "SID_PE_STEAM_FUNCTIONS";
			this.btnPESteam.Click += new System.EventHandler(this.btnPESteam_Click);
			// 
			// btnFormulaDelete
			// 
			this.btnFormulaDelete.Location = new System.Drawing.Point(232, 183);
			this.btnFormulaDelete.Name = "btnFormulaDelete";
			this.btnFormulaDelete.Size = new System.Drawing.Size(104, 24);
			this.btnFormulaDelete.TabIndex = 12;
			this.btnFormulaDelete.Text = "Delete Formula";
			this.btnFormulaDelete.UseVisualStyleBackColor = true;
			this.btnFormulaDelete.Click += new System.EventHandler(this.btnFormulaDelete_Click);
			// 
			// btnlistformulas
			// 
			this.btnlistformulas.Location = new System.Drawing.Point(232, 65);
			this.btnlistformulas.Name = "btnlistformulas";
			this.btnlistformulas.Size = new System.Drawing.Size(104, 24);
			this.btnlistformulas.TabIndex = 11;
			this.btnlistformulas.Text = "Formulas";
			this.btnlistformulas.Click += new System.EventHandler(this.btnlistformulas_Click);
			// 
			// btnAddToParams
			// 
			this.btnAddToParams.Location = new System.Drawing.Point(656, 200);
			this.btnAddToParams.Name = "btnAddToParams";
			this.btnAddToParams.Size = new System.Drawing.Size(112, 23);
			this.btnAddToParams.TabIndex = 10;
			this.btnAddToParams.Tag = "SID_ADD_PARAMS";
			this.btnAddToParams.Click += new System.EventHandler(this.btnAddToParams_Click);
			// 
			// txtConstantVal
			// 
			this.txtConstantVal.Location = new System.Drawing.Point(512, 200);
			this.txtConstantVal.Name = "txtConstantVal";
			this.txtConstantVal.Size = new System.Drawing.Size(120, 20);
			this.txtConstantVal.TabIndex = 9;
			// 
			// txtConstantName
			// 
			this.txtConstantName.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.txtConstantName.Location = new System.Drawing.Point(352, 200);
			this.txtConstantName.Name = "txtConstantName";
			this.txtConstantName.Size = new System.Drawing.Size(136, 20);
			this.txtConstantName.TabIndex = 8;
			// 
			// lblConstantVal
			// 
			this.lblConstantVal.Location = new System.Drawing.Point(512, 176);
			this.lblConstantVal.Name = "lblConstantVal";
			this.lblConstantVal.Size = new System.Drawing.Size(96, 16);
			this.lblConstantVal.TabIndex = 7;
			this.lblConstantVal.Tag = "SID_CONSTANT_VAL";
			// 
			// lblConstantName
			// 
			this.lblConstantName.Location = new System.Drawing.Point(360, 176);
			this.lblConstantName.Name = "lblConstantName";
			this.lblConstantName.Size = new System.Drawing.Size(136, 16);
			this.lblConstantName.TabIndex = 6;
			this.lblConstantName.Tag = "SID_CONSTANT_NAME";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(248, 95);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(72, 16);
			this.label5.TabIndex = 5;
			this.label5.Tag = "SID_PARAMNAME";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(10, 16);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(112, 16);
			this.label2.TabIndex = 3;
			this.label2.Tag = "SID_SOURCE";
			// 
			// gridFormulaParams
			// 
			this.gridFormulaParams.BackColor = System.Drawing.SystemColors.Window;
			this.gridFormulaParams.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.gridFormulaParams.Location = new System.Drawing.Point(352, 16);
			this.gridFormulaParams.Name = "gridFormulaParams";
			this.gridFormulaParams.Size = new System.Drawing.Size(416, 152);
			this.gridFormulaParams.TabIndex = 0;
			this.gridFormulaParams.TableDescriptor.AllowNew = false;
			this.gridFormulaParams.TableOptions.AllowSelection = Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Row | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Column | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Cell | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Multiple | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Shift | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Keyboard | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.MixRangeType | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.AlphaBlend;
			this.gridFormulaParams.ThemesEnabled = false;
			this.gridFormulaParams.TableControlPrepareViewStyleInfo += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlPrepareViewStyleInfoEventHandler(this.gridFormulaParams_TableControlPrepareViewStyleInfo);
			this.gridFormulaParams.CurrentRecordContextChange += new Syncfusion.Grouping.CurrentRecordContextChangeEventHandler(this.gridFormulaParams_CurrentRecordContextChange);
			// 
			// txtCode
			// 
			this.txtCode.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.txtCode.Location = new System.Drawing.Point(246, 119);
			this.txtCode.Name = "txtCode";
			this.txtCode.Size = new System.Drawing.Size(74, 20);
			this.txtCode.TabIndex = 4;
			this.txtCode.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// btnSelectObj
			// 
			this.btnSelectObj.Location = new System.Drawing.Point(264, 145);
			this.btnSelectObj.Name = "btnSelectObj";
			this.btnSelectObj.Size = new System.Drawing.Size(48, 32);
			this.btnSelectObj.TabIndex = 5;
			this.btnSelectObj.Text = ">>";
			this.btnSelectObj.Click += new System.EventHandler(this.btnselect_Click);
			// 
			// trvModel
			// 
			this.trvModel.Location = new System.Drawing.Point(10, 40);
			this.trvModel.Name = "trvModel";
			this.trvModel.Size = new System.Drawing.Size(208, 168);
			this.trvModel.Sorted = true;
			this.trvModel.TabIndex = 3;
			this.trvModel.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterSelect);
			this.trvModel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.trvModel_MouseMove);
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(476, 400);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(104, 24);
			this.button1.TabIndex = 12;
			this.button1.Tag = "SID_INBUILD_FUNCTION";
			this.button1.Click += new System.EventHandler(this.button1_Click);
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
			this.btnValidate.Location = new System.Drawing.Point(712, 352);
			this.btnValidate.Name = "btnValidate";
			this.btnValidate.Size = new System.Drawing.Size(75, 23);
			this.btnValidate.TabIndex = 6;
			this.btnValidate.Tag = "SID_EVEALUAT";
			this.btnValidate.Click += new System.EventHandler(this.btnValidate_Click);
			// 
			// lblExpression
			// 
			this.lblExpression.Location = new System.Drawing.Point(8, 352);
			this.lblExpression.Name = "lblExpression";
			this.lblExpression.Size = new System.Drawing.Size(96, 16);
			this.lblExpression.TabIndex = 11;
			this.lblExpression.Tag = "SID_EXPRESSION";
			// 
			// lblResult
			// 
			this.lblResult.Location = new System.Drawing.Point(664, 380);
			this.lblResult.Name = "lblResult";
			this.lblResult.Size = new System.Drawing.Size(120, 16);
			this.lblResult.TabIndex = 12;
			this.lblResult.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// gridModes
			// 
			this.gridModes.BackColor = System.Drawing.SystemColors.Window;
			this.gridModes.Location = new System.Drawing.Point(360, 0);
			this.gridModes.Name = "gridModes";
			this.gridModes.Size = new System.Drawing.Size(416, 104);
			this.gridModes.TabIndex = 13;
			this.gridModes.ThemesEnabled = false;
			this.gridModes.VersionInfo = "3.301.0.0";
			// 
			// rdPreCalc
			// 
			this.rdPreCalc.Location = new System.Drawing.Point(7, 61);
			this.rdPreCalc.Name = "rdPreCalc";
			this.rdPreCalc.Size = new System.Drawing.Size(228, 21);
			this.rdPreCalc.TabIndex = 14;
			this.rdPreCalc.Tag = "SID_PRE_EXP_ACTION";
			// 
			// rdPostCalc
			// 
			this.rdPostCalc.Location = new System.Drawing.Point(7, 81);
			this.rdPostCalc.Name = "rdPostCalc";
			this.rdPostCalc.Size = new System.Drawing.Size(228, 21);
			this.rdPostCalc.TabIndex = 15;
			this.rdPostCalc.Tag = "SID_POST_EXP_ACTION";
			// 
			// lblOperators
			// 
			this.lblOperators.Location = new System.Drawing.Point(8, 384);
			this.lblOperators.Name = "lblOperators";
			this.lblOperators.Size = new System.Drawing.Size(96, 32);
			this.lblOperators.TabIndex = 16;
			this.lblOperators.Tag = "SID_LIS_OPERATORS";
			// 
			// cmbOperators
			// 
			this.cmbOperators.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbOperators.Items.AddRange(new object[] {
            "+",
            "-",
            "*",
            "/",
            "!",
            ">",
            "<",
            ">=",
            "<=",
            "==",
            "!="});
			this.cmbOperators.Location = new System.Drawing.Point(112, 384);
			this.cmbOperators.Name = "cmbOperators";
			this.cmbOperators.Size = new System.Drawing.Size(144, 21);
			this.cmbOperators.TabIndex = 17;
			this.cmbOperators.SelectedIndexChanged += new System.EventHandler(this.cmbOperators_SelectedIndexChanged);
			// 
			// rdScript
			// 
			this.rdScript.Location = new System.Drawing.Point(16, 16);
			this.rdScript.Name = "rdScript";
			this.rdScript.Size = new System.Drawing.Size(56, 24);
			this.rdScript.TabIndex = 21;
			this.rdScript.Tag = "SID_SCRIPT";
			// 
			// rdFormula
			// 
			this.rdFormula.Checked = true;
			this.rdFormula.Location = new System.Drawing.Point(104, 16);
			this.rdFormula.Name = "rdFormula";
			this.rdFormula.Size = new System.Drawing.Size(64, 24);
			this.rdFormula.TabIndex = 22;
			this.rdFormula.TabStop = true;
			this.rdFormula.Tag = "SID_FORMULA";
			// 
			// ScriptOptions
			// 
			this.ScriptOptions.Controls.Add(this.rdFormula);
			this.ScriptOptions.Controls.Add(this.rdScript);
			this.ScriptOptions.Location = new System.Drawing.Point(272, 376);
			this.ScriptOptions.Name = "ScriptOptions";
			this.ScriptOptions.Size = new System.Drawing.Size(192, 48);
			this.ScriptOptions.TabIndex = 23;
			this.ScriptOptions.TabStop = false;
			this.ScriptOptions.Tag = "SID_OPTION";
			// 
			// btnViewScript
			// 
			this.btnViewScript.Location = new System.Drawing.Point(478, 430);
			this.btnViewScript.Name = "btnViewScript";
			this.btnViewScript.Size = new System.Drawing.Size(104, 23);
			this.btnViewScript.TabIndex = 24;
			this.btnViewScript.Tag = "SID_VEIW_SCRIPT";
			this.btnViewScript.Click += new System.EventHandler(this.btnViewScript_Click);
			// 
			// synTaxBox
			// 
			this.synTaxBox.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.synTaxBox.Location = new System.Drawing.Point(112, 352);
			this.synTaxBox.Name = "synTaxBox";
			this.synTaxBox.Size = new System.Drawing.Size(584, 20);
			this.synTaxBox.TabIndex = 25;
			// 
			// lblPriority
			// 
			this.lblPriority.AutoSize = true;
			this.lblPriority.Location = new System.Drawing.Point(253, 61);
			this.lblPriority.Name = "lblPriority";
			this.lblPriority.Size = new System.Drawing.Size(0, 13);
			this.lblPriority.TabIndex = 26;
			this.lblPriority.Tag = "SID_PRIORITY";
			// 
			// cmbPriorities
			// 
			this.cmbPriorities.FormattingEnabled = true;
			this.cmbPriorities.Location = new System.Drawing.Point(253, 81);
			this.cmbPriorities.Name = "cmbPriorities";
			this.cmbPriorities.Size = new System.Drawing.Size(68, 21);
			this.cmbPriorities.TabIndex = 27;
			this.cmbPriorities.SelectedIndexChanged += new System.EventHandler(this.cmbPriorities_SelectedIndexChanged);
			// 
			// FormulaWindow
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(797, 459);
			this.Controls.Add(this.cmbPriorities);
			this.Controls.Add(this.lblPriority);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.synTaxBox);
			this.Controls.Add(this.btnViewScript);
			this.Controls.Add(this.ScriptOptions);
			this.Controls.Add(this.cmbOperators);
			this.Controls.Add(this.lblOperators);
			this.Controls.Add(this.rdPostCalc);
			this.Controls.Add(this.rdPreCalc);
			this.Controls.Add(this.gridModes);
			this.Controls.Add(this.lblResult);
			this.Controls.Add(this.lblExpression);
			this.Controls.Add(this.btnValidate);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.lblFormulaName);
			this.Controls.Add(this.txtFormulaDescription);
			this.Controls.Add(this.txtFormulaName);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormulaWindow";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Tag = "SID_FORMULA_WND";
			this.Load += new System.EventHandler(this.FormulaWindow_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridFormulaParams)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridModes)).EndInit();
			this.ScriptOptions.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		/// <summary>
		/// Fills the form from the data store and the model, and the steps depend on each other.
		/// modesHash has to be filled before InitializeTree and InitializeAggTree, because
		/// ChildTree only shows values of modes in it. The grid columns are defined with DataSource
		/// null and the parameters bound afterwards. rdScript.CheckedChanged is hooked only after
		/// the initial option is set, so loading a script formula does not open the script editor.
		/// </summary>
		private void FormulaWindow_Load(object sender, System.EventArgs e)
		{
			// The data store's DataSource has to be a Hashtable; any other type gives null here
			// and the next line throws.
			htdataSource = (BELLATORFormulaDataStore.DataSource as System.Collections.Hashtable);
			// Key 0 holds the collection whose items produce the tree roots.
			dataSource = htdataSource[0] as CustomCollection;
            // Key 6 is optional; when it is absent, the lookup qualifier collection created with
            // the field stays in use.
            if (htdataSource[6] != null)
                _bellatorLkupQualifiers = htdataSource[6] as BELLATORLookUpQualifiers;
			_bellatorQualifiers = BELLATORModel.ChildModel.Qualifiers;
			_bellatorModes = BELLATORModel.Modes;
			_formulaPriorities = BELLATORModel.ChildModel.FormulaPriorities;
			//Ploting the Modes Grid
			this._bellatorModes.SortColumn = "ModeId";
            this._bellatorModes.Sort();
			_bellatorChildModel = BELLATORModel.ChildModel;
			//Unselect the previously selected items.
			foreach(BELLATORMode m in this._bellatorModes)
			{
				m.IsSelected = false;
			}
            // For non-historian sources the option texts are replaced with the model-calculation
            // wording. Historian sources keep the texts that getControlText set from the tags.
            if (dataSource.ItemType != typeof(BELLATORHistData))
            {
                this.rdPreCalc.Text = BELLATORHeaderText.GetHeaderString("SID_PRE_MODEL_CALC");
                this.rdPostCalc.Text = BELLATORHeaderText.GetHeaderString("SID_POST_MODEL_CALC");
            }
			this.txtFormulaName.Text = FormulaObj.FormulaName;
			this.txtFormulaDescription.Text = FormulaObj.FormulaDescription;
			
			// Both options are radio buttons in the same container, so checking one clears the
			// other. When the formula has both flags set, the later assignment leaves Post
			// checked; with neither set, the next lines choose Post.
			this.rdPreCalc.Checked = FormulaObj.PreCalc;
			this.rdPostCalc.Checked = FormulaObj.PostCalc;
			if(!rdPreCalc.Checked && !rdPostCalc.Checked)
			{
				this.rdPostCalc.Checked = true;
			}
			// Binding a non-empty list selects its first item, which runs
			// cmbPriorities_SelectedIndexChanged. FormulaPriorityID therefore holds that item's ID
			// before the loop below looks for the formula's own priority.
			this.cmbPriorities.DataSource = _formulaPriorities;
			this.cmbPriorities.DisplayMember = "Priority";
			this.cmbPriorities.ValueMember = "ID";
			// Selects the priority whose ID equals the formula's priority as text; for example,
			// priority 3 selects the item with ID "3". With no match, the first item stays
			// selected.
			if(FormulaObj.Priority.ToString() != null && FormulaObj.Priority.ToString() !="")
			{
				foreach(BELLATORFormulaPriority prio in _formulaPriorities)
				{
					if(prio.ID == FormulaObj.Priority.ToString())
					{
						this.cmbPriorities.SelectedItem = prio;
					}
				}
			}
			// The grid and all later edits work on this clone. SetCurrentValue then refreshes each
			// parameter's value and UI-unit value from the current model data before the grid
			// shows them.
			this.localCopyOfParams = this.FormulaObj.Params.Clone() as BELLATORFormulaParams;
			SetCurrentValue(localCopyOfParams);
			//Check whether is there any parameter has the Mode value and if so then this mode should be highlighted in the Modes grid
			modesHash.Clear();
			// Each mode used by a parameter becomes selected and enters modesHash once. For
			// example, two parameters on mode M1 and one on M2 give two entries. Parameters
			// without a ModeID, such as constants, match no mode.
			foreach(BELLATORFormulaParam param in localCopyOfParams)
			{
				foreach(BELLATORMode m in this._bellatorModes)
				{
					if(m.ModeId.Equals(param.ModeID))
					{
						if(!modesHash.ContainsKey(m.ModeId))
                        modesHash.Add(m.ModeId,m.ModeName);
						m.IsSelected = true;
						break;
					}
				}
			}
            //if modesHash.Count is zero in the case of Last Mode ID, we are selecting that mode by default 
            if (modesHash.Count == 0)
            {
                // If the data store's ModeID also matches no mode, modesHash stays empty and the
                // tree shows no value nodes until a mode is checked.
                string lastModeId = BELLATORFormulaDataStore.ModeID;
                foreach (BELLATORMode m in this._bellatorModes)
                {
                    if (m.ModeId.Equals(lastModeId))
                    {
                        modesHash.Add(m.ModeId, m.ModeName);
                        m.IsSelected = true;
                        break;
                    }
                }
            }
			// Redrawing is suspended while the site component root and the aggregate root are
			// added to the same tree, and TreeNodeSorter is then assigned as the ordering.
			this.trvModel.BeginUpdate();
                InitializeTree();
			InitializeAggTree();
			this.trvModel.TreeViewNodeSorter = new TreeNodeSorter();
			this.trvModel.EndUpdate();
			this.gridFormulaParams.Appearance.AnyHeaderCell.Font.Bold=true;
			this.gridFormulaParams.Appearance.AnyHeaderCell.Interior = new Syncfusion.Drawing.BrushInfo(SystemColors.InactiveCaptionText);
			this.gridFormulaParams.BackColor = System.Drawing.SystemColors.Window;
			this.gridFormulaParams.TableDescriptor.Appearance.AlternateRecordFieldCell.Interior= new Syncfusion.Drawing.BrushInfo(SystemColors.InactiveCaptionText);
			this.gridFormulaParams.TableDescriptor.Appearance.AnyHeaderCell.Interior = new Syncfusion.Drawing.BrushInfo(SystemColors.ControlLight);
			this.gridFormulaParams.TableDescriptor.Appearance.GroupCaptionCell.Font.Bold = true;
			this.gridFormulaParams.TableDescriptor.Appearance.GroupCaptionCell.Interior = new Syncfusion.Drawing.BrushInfo(Syncfusion.Drawing.PatternStyle.Solid,SystemColors.WindowText,Color.RoyalBlue);
			// {RecordCount} is left in the caption text for the grid to replace with the number of
			// parameters.
			this.gridFormulaParams.TableDescriptor.TopLevelGroupOptions.CaptionText = BELLATORHeaderText.GetHeaderString("SID_FORMULA_PARAMS") + ": {RecordCount} " + BELLATORHeaderText.GetHeaderString("SID_ITEMS");
			this.gridFormulaParams.TableDescriptor.Appearance.GroupCaptionCell.TextColor = Color.White;
			// Lets TableDescriptor_RecordDeleting refuse to remove a parameter that the expression
			// still uses.
			this.gridFormulaParams.TableDescriptor.RecordDeleting +=new RecordEventHandler(TableDescriptor_RecordDeleting);
			// The columns are rebuilt from scratch with no data bound; the parameters are bound
			// only after all columns exist.
			this.gridFormulaParams.TableDescriptor.Relations.Clear();
			this.gridFormulaParams.TableDescriptor.Columns.Clear();
			this.gridFormulaParams.DataSource = null;
			// The name and current value columns are static and shaded grey, so Description is the
			// text column that can be typed into directly.
			GridColumnDescriptor cd = new GridColumnDescriptor();
			cd.HeaderText = BELLATORHeaderText.GetHeaderString("SID_PARAMNAME");//"Parameter Name";
			cd.MappingName = "ParamName";
			cd.AllowFilter = true;
			GridTableCellStyleInfo styleParamName = cd.Appearance.GetStyle(Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellType.Default);
			styleParamName.CellType = "Static";
			styleParamName.BackColor = System.Drawing.Color.LightGray;
			this.gridFormulaParams.TableDescriptor.Columns.Add(cd);
			cd = new GridColumnDescriptor();
			cd.HeaderText = BELLATORHeaderText.GetHeaderString("SID_DESCRIPTION");//"Description";
			cd.MappingName = "Description";
			cd.AllowFilter = true;
			this.gridFormulaParams.TableDescriptor.Columns.Add(cd);
			cd = new GridColumnDescriptor();
			cd.HeaderText = BELLATORHeaderText.GetHeaderString("SID_CURRENTVALUE");//"Current Value";
			cd.MappingName = "CurrentValueInUIUOM";
			cd.AllowFilter = true;
			GridTableCellStyleInfo styleParType = cd.Appearance.GetStyle(Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellType.Default);
			styleParType.CellType = "Static";
			styleParType.BackColor = System.Drawing.Color.LightGray;
			this.gridFormulaParams.TableDescriptor.Columns.Add(cd);
			// The unit column stores a UOM ID but shows its Name through the model's UOM list. It
			// is read-only and hides its drop-down button.
			GridColumnDescriptor colUOM = new GridColumnDescriptor();
			GridTableCellStyleInfo style2 = colUOM.Appearance.GetStyle(Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellType.Default);
			style2.CellType = "ComboBox";
			style2.DataSource = BELLATORModel.ChildModel.UOMs;
            style2.BackColor = Color.LightGray;
			style2.DisplayMember = "Name";
			style2.ValueMember = "ID";
			style2.ShowButtons = Syncfusion.Windows.Forms.Grid.GridShowButtons.Hide;
			style2.ExclusiveChoiceList = false;
			style2.ReadOnly = true;
			colUOM.HeaderText = BELLATORHeaderText.GetHeaderString("SID_UOM");//"UOM";
			colUOM.MappingName = "UIUOM";
			this.gridFormulaParams.TableDescriptor.Columns.Add(colUOM);
			// The Mode column exists only when the data store says modes apply; the same flag
			// decides whether the Modes grid is shown.
			if(BELLATORFormulaDataStore.ModeFlag)
			{
				cd = new GridColumnDescriptor();
				cd.HeaderText = BELLATORHeaderText.GetHeaderString("SID_MODE");//"Mode";
				cd.MappingName = "ModeName";
				cd.AllowFilter = true;
				GridTableCellStyleInfo stayleModeObj = cd.Appearance.GetStyle(Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellType.Default);
				stayleModeObj.CellType = "Static";
				stayleModeObj.BackColor = System.Drawing.Color.LightGray;
				this.gridFormulaParams.TableDescriptor.Columns.Add(cd);
			}
			cd = new GridColumnDescriptor();
			cd.HeaderText = BELLATORHeaderText.GetHeaderString("SID_PROPERTNAME");//"Property Name";
			cd.MappingName = "PropertyName";
			cd.AllowFilter = true;
			GridTableCellStyleInfo stayleObj = cd.Appearance.GetStyle(Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellType.Default);
			stayleObj.CellType = "Static";
			stayleObj.BackColor = System.Drawing.Color.LightGray;
			this.gridFormulaParams.TableDescriptor.Columns.Add(cd);
			this.gridFormulaParams.CurrentRecordContextChange += new CurrentRecordContextChangeEventHandler(gridFormulaParams_CurrentRecordContextChange);
			// For a script formula this is cleared again below, because the stored Expression then
			// holds script text.
			synTaxBox.Text = FormulaObj.Expression;

			if(BELLATORFormulaDataStore.ModeFlag)
			{
				// Every change of a mode checkbox rebuilds modesHash and the tree through
				// TableDescriptor_RecordValueChanged.
				this.BindGridModes();
				this.gridModes.TableDescriptor.RecordValueChanged += new RecordValueChangedEventHandler(this.TableDescriptor_RecordValueChanged);
			}
			else
			{
				this.gridModes.Visible = false;
			}
			this.gridFormulaParams.DataSource = localCopyOfParams;
			// If this is formula then load the formula else load the script
			if(FormulaObj.IsFormula)
			{
				this.rdFormula.Checked = true;
				SetFormulaUI(false);
			}
			else
			{
				this.rdScript.Checked = true;
				SetFormulaUI(true);
				frmScriptEditor.ScriptValue = FormulaObj.Expression;
				synTaxBox.Text = "";
			}
			// Hooked only now, so setting rdScript above did not open the script editor. The
			// handler is attached to rdScript alone, but the two options clear each other, so it
			// still runs on every switch.
			this.rdScript.CheckedChanged +=new EventHandler(rdFormula_CheckedChanged);
			// Overrides skip the owner check.
			if(!BELLATORFormulaDataStore.IsOverrided)
			{
				ValidateFormulaForMultiuser();
			}
			//During view of the screen, the previous expression has to kept in a variable
			this._unChangedExpression = FormulaObj.Expression;
		}

		/// <summary>
		/// ValidateFormulaForMultiuser-Validate the formula expression for the multiuser.
		/// If a user tries to modify the expression of the formula created by another user then the access will denied.1:Admin can modify anything
		/// </summary>
		private void ValidateFormulaForMultiuser()
		{
			// Locks editing only when three conditions hold: the formula already has an
			// expression, it belongs to another user, and the current role ID is present and not
			// "1". For example, user "B" with role "2" opening a formula saved by "A" finds OK,
			// the parameter buttons and the options disabled. Role "1" or an empty role changes
			// nothing. Cancel and the expression box stay enabled in every case.
			string _userId = BELLATORModel.DatabaseManagerObj.AccessControlModel.UserID;
			string _userRoleTypeId = BELLATORModel.DatabaseManagerObj.AccessControlModel.UserRoleTypeID;
			string _formulaUserID = FormulaObj.UserID;
			if(FormulaObj.Expression != null && FormulaObj.Expression != "")
			{
				//If the current user is not a Admin (whose user roletype id is 1)
				//then he can't modify the formula expression which another user has entered
				if(_userId != _formulaUserID)
				{
					if(_userRoleTypeId != null && _userRoleTypeId != "" && _userRoleTypeId != "1")
					{
						btnAddToParams.Enabled = false;
						btnlistformulas.Enabled = false;
						btnFormulaDelete.Enabled = false;
						button1.Enabled = false;
						btnselect.Enabled = false;
						btnSelectObj.Enabled = false;
						btnOK.Enabled = false;
						rdFormula.Enabled = false;
						rdPostCalc.Enabled = false;
						rdPreCalc.Enabled = false;
						rdScript.Enabled = false;
					}
				}
			}
		}

		/// <summary>
		/// Help Function to Configure the Grid to Modes
		/// </summary>
		private void BindGridModes()
		{
			// Shows every mode with a checkbox bound to IsSelected and a read-only name column.
			// Records cannot be added or removed; only the checkbox can be edited. Because the
			// grid is bound to _bellatorModes, the checkbox writes straight into the mode objects
			// that TableDescriptor_RecordValueChanged reads.
			this.gridModes.Appearance.AnyHeaderCell.Font.Bold=true;
			this.gridModes.Appearance.AnyHeaderCell.Interior = new Syncfusion.Drawing.BrushInfo(SystemColors.InactiveCaptionText);
			this.gridModes.BackColor = System.Drawing.SystemColors.Window;
			this.gridModes.TableDescriptor.Appearance.AlternateRecordFieldCell.Interior= new Syncfusion.Drawing.BrushInfo(SystemColors.InactiveCaptionText);
			this.gridModes.TableDescriptor.Appearance.AnyHeaderCell.Interior = new Syncfusion.Drawing.BrushInfo(SystemColors.ControlLight);
			this.gridModes.TableDescriptor.Appearance.GroupCaptionCell.Font.Bold = true;
			this.gridModes.TableDescriptor.Appearance.GroupCaptionCell.Interior = new Syncfusion.Drawing.BrushInfo(Syncfusion.Drawing.PatternStyle.Solid,SystemColors.WindowText,Color.RoyalBlue);
			this.gridModes.TableDescriptor.TopLevelGroupOptions.CaptionText = "Specify Modes for Formula:";
			this.gridModes.TableDescriptor.Appearance.GroupCaptionCell.TextColor = Color.White;
			this.gridModes.TableDescriptor.AllowNew = false;
			this.gridModes.TableDescriptor.AllowEdit = true;
			this.gridModes.TableDescriptor.AllowRemove = false;
			this.gridModes.TableDescriptor.Columns.Clear();
			GridColumnDescriptor cd = new GridColumnDescriptor();
			cd.HeaderText = BELLATORHeaderText.GetHeaderString("IsSelected");
			cd.MappingName = "IsSelected";
			cd.AllowFilter = true;
			GridTableCellStyleInfo cbStyle = cd.Appearance.GetStyle(Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellType.Default);
			cbStyle.CellType = "CheckBox";
			cbStyle.BackColor = System.Drawing.Color.LightGray;
			cbStyle.ReadOnly = false;
			this.gridModes.TableDescriptor.Columns.Add(cd);
			cd = new GridColumnDescriptor();
			cd.HeaderText = BELLATORHeaderText.GetHeaderString("SID_MODENAME");//"Mode Name";
			cd.MappingName = "ModeName";
			cd.AllowFilter = true;
			cd.Width = 300;
			GridTableCellStyleInfo style = cd.Appearance.GetStyle(Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellType.Default);
			style.ReadOnly = true;
			this.gridModes.TableDescriptor.Columns.Add(cd);
			this.gridModes.DataSource = _bellatorModes;
		}

		/// <summary>
		/// Builds the first tree root. For historian sources the root is captioned from key 1 and
		/// gets one node per historian record. Otherwise the root is "SiteComponents", with one
		/// node per site component reached through the property named by key 2, and ChildTree
		/// expands each component's Properties starting from key 3. Any exception ends the build
		/// silently, and the root is added with whatever nodes were made before the failure.
		/// </summary>
		private void InitializeTree()
		{
			TreeNode root = null;
			bool isAggregateSource = false;
			// Aggregate sources are recognised by comparing the data store's ObjectSource text
			// with the full type names of the two aggregate value classes.
			if(BELLATORFormulaDataStore.ObjectSource == typeof(BELLATORAggregatePropertyValue).ToString())
				isAggregateSource = true;
            if (BELLATORFormulaDataStore.ObjectSource == typeof(BELLATORAggregateGroupedPropertyValue).ToString())
                isAggregateSource = true;
			if(dataSource.ItemType == typeof(BELLATORHistData))
				root = new TreeNode(htdataSource[1].ToString());
			else
			{
				root = new TreeNode("SiteComponents");
			}
			root.Expand();
			try
			{
				
				// One pass per root object: for site component sources each pass adds that
				// object's components, and for historian sources each pass adds one tag.
				for(int i = 0;i < dataSource.Count; i++) 
				{
					string prop = "";
					if(dataSource.ItemType == typeof(BELLATORHistData))
					{
						prop="HistTag";
					}
					else
					{
						prop="ID";
					}

					string caption = "";
					caption = 
					dataSource[i].GetType().GetProperty(prop).GetValue(dataSource[i],null) == null? "":
						dataSource[i].GetType().GetProperty(prop).GetValue(dataSource[i],null).ToString();
					TreeNode tnChild = null;
					// Only historian items get their node here; for site component sources tnChild
					// is created per component below.
					if(prop != "ID")
					{
						tnChild = new TreeNode(caption);
						tnChild.Tag = dataSource[i];
					}
					Object obj = dataSource[i];
					CustomCollection coll = null;
					
					int j = 2;
					// More than two entries in the data table select the site component path. With
					// two or fewer, the historian branch below runs, and it acts only on historian
					// items.
					if(htdataSource.Count > 2)
					{
						// Key 2 names the property of the root object that holds its site
						// components; a collection is expanded only when its items are
						// BELLATORSiteComponent.
						coll = obj.GetType().GetProperty(htdataSource[j].ToString()).GetValue(obj,null) as CustomCollection;

						if(coll.ItemType == typeof(BELLATORSiteComponent))
						{
							for(int k = 0;k < coll.Count; k++) 
							{
								object cColl = coll[k].GetType().GetProperty("Name").GetValue(coll[k],null);
								object siteCompID = coll[k].GetType().GetProperty("SiteComponentID").GetValue(coll[k],null);
								string siteCompName = siteCompID == null? "": siteCompID.ToString();
								string cCaption = cColl == null? "": cColl.ToString();
								CustomCollection coll1 = null;
								// For aggregate sources, only site components listed in
								// BELLATORFormulaDataStore.SiteComponents with a non-null entry are
								// shown.
								if(isAggregateSource)
								{
									if(BELLATORFormulaDataStore.SiteComponents.ContainsKey(siteCompName))
									{
										if(BELLATORFormulaDataStore.SiteComponents[siteCompName] != null)
										{
											tnChild = new TreeNode(cCaption);	
											tnChild.Tag = coll[k];
											root.Nodes.Add(tnChild);
											coll1 = coll[k].GetType().GetProperty("Properties").GetValue(coll[k],null) as CustomCollection;
											// Index 3 tells ChildTree that key 3 names the next
											// collection level, and "Values" is the property
											// holding each property's per-mode values.
											ChildTree(coll1,tnChild,htdataSource,j + 1,"Values");
										}
									}
								}
								else
								{
									tnChild = new TreeNode(cCaption);	
									tnChild.Tag = coll[k];
									root.Nodes.Add(tnChild);
									coll1 = coll[k].GetType().GetProperty("Properties").GetValue(coll[k],null) as CustomCollection;
									ChildTree(coll1,tnChild,htdataSource,j + 1,"Values");
								}
							}
						}
					}
					else
					{
						if(dataSource.ItemType == typeof(BELLATORHistData))
						{
							//Check wheter it is having formula, if so then check whether the formula is
							//interface, if it is interface then it should have the interface value default
							BELLATORHistData hData = dataSource[i] as BELLATORHistData;
							// A tag is left out when its formula is found but has an empty
							// expression. Tags without a formula ID, or whose formula is not in
							// the model, are shown.
							string hFormulaID = hData.FormulaID;
							bool addToTree = true;
							if(hFormulaID != null && hFormulaID != "")
							{
								BELLATORFormula formula = BELLATORModel.FormulasObj.GetFormulaObjFromID(hFormulaID);
								if(formula != null)
								{
									if(formula.Expression == null || formula.Expression == "")
									{
										addToTree  = false;
									}
								}
							}
							if(addToTree)
							{
								// HistTagUID is the map key. A tag whose UID is already present
								// makes Add throw, which ends the build through the catch below.
								string keyHD = dataSource[i].GetType().GetProperty("HistTagUID").GetValue(dataSource[i],null).ToString();
								objectIDNodeMap.Add(keyHD,tnChild);
								root.Nodes.Add(tnChild);
							}
						}
					}
				}

			}
			catch(Exception exp)
			{
				string str = exp.Message;
			}
			trvModel.Nodes.Add(root);
		}

		/// <summary>
		/// Builds the "Aggregates" root, or a historian caption, with one node per aggregate and
		/// its AggregateProperties expanded by ChildTree. hash is created once for the whole
		/// method. Aggregates are therefore added on the first pass over dataSource, and later
		/// passes find every caption already present. Any exception ends the build silently.
		/// </summary>
		private void InitializeAggTree()
		{
			TreeNode root = null;
			bool isAggregateSource = false;
			if(BELLATORFormulaDataStore.ObjectSource == typeof(BELLATORAggregatePropertyValue).ToString())
				isAggregateSource = true;
            if (BELLATORFormulaDataStore.ObjectSource == typeof(BELLATORAggregateGroupedPropertyValue).ToString())
                isAggregateSource = true;
			CustomCollection coll = null;
			
			Hashtable hash = new Hashtable();
			if(dataSource.ItemType == typeof(BELLATORHistData))
				root = new TreeNode(htdataSource[1].ToString());
			else
			{
				root = new TreeNode("Aggregates");
			}
			root.Expand();
			try
			{
				
				for(int i = 0;i < dataSource.Count; i++) 
				{
					string prop = "";
					if(dataSource.ItemType == typeof(BELLATORHistData))
					{
						prop="HistTag";
					}
					else
					{
						prop="ID";
					}

					string caption = "";
					caption = 
						dataSource[i].GetType().GetProperty(prop).GetValue(dataSource[i],null) == null? "":
						dataSource[i].GetType().GetProperty(prop).GetValue(dataSource[i],null).ToString();
					TreeNode tnChild = null;
					if(prop != "ID")
					{
						tnChild = new TreeNode(caption);
						tnChild.Tag = dataSource[i];
					}
					Object obj = dataSource[i];
					CustomCollection coll1 = null;
					int j = 0;
					int ind = 0;
					// The last entry of type BELLATORAggregates wins. ind records its key so the child
					// levels start at ind + 1.
					for(; j < htdataSource.Count; j++)
					{
						if(htdataSource[j].GetType() == typeof(BELLATORAggregates))
						{
							coll = htdataSource[j] as CustomCollection;
							ind = j;
						}
					}
					if(coll != null && coll.ItemType == typeof(BELLATORAggregate))
					{
						for(j = 0;j < coll.Count; j++) 
						{
							string cCaption = coll[j].GetType().GetProperty("Name").GetValue(coll[j],null) == null? "":
								coll[j].GetType().GetProperty("Name").GetValue(coll[j],null).ToString();
							string aggID = coll[j].GetType().GetProperty("AggregateID").GetValue(coll[j],null) == null? "":
								coll[j].GetType().GetProperty("AggregateID").GetValue(coll[j],null).ToString();
							// Aggregates are de-duplicated by Name. With two aggregates called
							// "Total", only the first one is shown, with its ID.
							if(!hash.ContainsKey(cCaption))
							{
								hash.Add(cCaption,aggID);
								if(isAggregateSource)
								{
									// Aggregate sources show only aggregates whose AggregateID is
									// a key of BELLATORFormulaDataStore.Aggregates with a non-null
									// value.
									if(BELLATORFormulaDataStore.Aggregates.ContainsKey(aggID))
									{
										if(BELLATORFormulaDataStore.Aggregates[aggID] != null)
										{
											tnChild = new TreeNode(cCaption);
											tnChild.Tag = coll[j];
											root.Nodes.Add(tnChild);
											coll1 = coll[j].GetType().GetProperty("AggregateProperties").GetValue(coll[j],null) as CustomCollection;
											ChildTree(coll1,tnChild,htdataSource,ind + 1,"Values");
										}
									}
								}
								else
								{
									tnChild = new TreeNode(cCaption);
									tnChild.Tag = coll[j];
									root.Nodes.Add(tnChild);
									coll1 = coll[j].GetType().GetProperty("AggregateProperties").GetValue(coll[j],null) as CustomCollection;
									ChildTree(coll1,tnChild,htdataSource,ind + 1,"Values");
								}
							}
						}
					}
				}
			}
			catch(Exception exp)
			{
				string str = exp.Message;
			}
			trvModel.Nodes.Add(root);
		}

		/// <summary>
		/// Adds the nodes for one collection under sc and recurses into deeper levels;
		/// childData.ItemType picks the branch. Site component and aggregate properties get one
		/// node per value whose mode is in modesHash. Group properties and qualifier values get
		/// mode-labelled nodes. Any other type gets a plain node and a recursive call on the
		/// collection named by htdataSource[index]. index is the key naming the next level, and
		/// sValues names the property that holds the values.
		/// </summary>
		private void ChildTree(CustomCollection childData, TreeNode sc, System.Collections.Hashtable htdataSource, int index, string sValues)
		{
			for(int i = 0;i < childData.Count; i++) 
			{
				Object propName,propNameID;
				string objText = "";
				object oLookID,lkPropID;
				// First the display name and ID are read, depending on the type. Group properties
				// use AttributeName and GroupPropertyID.
				if(childData.ItemType == typeof(BELLATORSiteComponentGroupProperty))
				{
					propName = childData[i].GetType().GetProperty("AttributeName").GetValue(childData[i],null);
					propNameID = childData[i].GetType().GetProperty("GroupPropertyID").GetValue(childData[i],null);
				}
				else if(childData.ItemType == typeof(BELLATORSiteGroupPropertyQualifierValue))
				{
					// A qualifier value without a lookup qualifier is named after its lookup
					// property. With one, objText takes the qualifier's name, which the
					// GroupPptiesQualifierValues branch later shows.
					oLookID = childData[i].GetType().GetProperty("LookUpQualifierID").GetValue(childData[i],null);
                    if (oLookID == null)//i.e no qualifier for the particular lkuPropertyID
                    {
                        lkPropID = childData[i].GetType().GetProperty("LookUpPropertiesID").GetValue(childData[i], null);
                        propName = BELLATORModel.ChildModel.LookUpProperties.getLookUpPropertyForLkupPropID(lkPropID.ToString()).Name.ToString(SymConverter.Culture);
                    }
                    else
                    {
                        BELLATORLookUpQualifier lQObj = _bellatorLkupQualifiers.getLookUpQualifierForLkupQualifierID(oLookID.ToString());
                        objText = _bellatorQualifiers.getQualifierObjectForQualifierID(lQObj.QualifierID.ToString(SymConverter.Culture)).Name.ToString(SymConverter.Culture);
                        propName = childData[i].GetType().GetProperty("LookUpQualifierID").GetValue(childData[i], null);
                    }
					propNameID = childData[i].GetType().GetProperty("SiteGroupPropertyQualifierValueID").GetValue(childData[i],null);
				}
				else
				{
					propName = childData[i].GetType().GetProperty("Name").GetValue(childData[i],null);
					propNameID = childData[i].GetType().GetProperty("ID").GetValue(childData[i],null);
				}
				// Example: property "Flow" with ID "P7" has values in modes M1 and M2, and only
				// M2, named "Winter", is selected. This gives one node "Flow -Winter" and the map
				// key "P7M2".
				if(childData.ItemType == typeof(BELLATORSiteComponentProperty))
				{
					CustomCollection coll = childData[i].GetType().GetProperty(sValues).GetValue(childData[i],null) as CustomCollection;
					for(int j = 0;j < coll.Count; j++)
					{
						object modeID = coll[j].GetType().GetProperty("ModeID").GetValue(coll[j],null);
						if(modesHash.ContainsKey(modeID))
						{
							if(propName != null)
							{
								TreeNode childInside = new TreeNode(propName.ToString() + " -" + modesHash[modeID]);//for Mode. Mode Name is also shown in the Tree node.
								childInside.Tag = childData[i];
								sc.Nodes.Add(childInside);
								if(!this.objectIDNodeMap.ContainsKey(propNameID.ToString() + modeID.ToString()))
									this.objectIDNodeMap.Add(propNameID.ToString()  + modeID.ToString(),childInside);
							}
						}
					}
					// With grouped attributes shown, key index + 1 names the property's group
					// property collection. Each group property is listed at the same level as the
					// plain property nodes, with the property name in brackets after its own name.
					if(BELLATORFormulaDataStore.ShowGroupedAttributes)
					{
						if(htdataSource[index + 1] != null)
						{
							propName = childData[i].GetType().GetProperty("Name").GetValue(childData[i],null);
							string objstrName = propName.ToString();
							CustomCollection GrpProp = childData[i].GetType().GetProperty(htdataSource[index + 1].ToString()).GetValue(childData[i],null) as CustomCollection;
							object typeID = childData[i].GetType().GetProperty("Type").GetValue(childData[i],null);
							bool bTypeID = false;
							// IsDataArray on the property's type chooses the layout. Data-array
							// group properties list one node per qualifier value in a selected
							// mode. Other group properties get a single node, expanded by a
							// recursive call on the collection named by key index + 2.
							if(typeID != null)
                            bTypeID = BELLATORModel.ChildModel.PropertyTypes.getPropertyTypeForID(typeID.ToString()).IsDataArray;
							if(GrpProp.Count > 0)
							{
								for(int j = 0;j < GrpProp.Count; j++)
								{
									propName = GrpProp[j].GetType().GetProperty("AttributeName").GetValue(GrpProp[j],null);
									propNameID = GrpProp[j].GetType().GetProperty("GroupPropertyID").GetValue(GrpProp[j],null);
									if(htdataSource[index] != null)
									{
										CustomCollection GrpColl = GrpProp[j].GetType().GetProperty(htdataSource[index + 2].ToString()).GetValue(GrpProp[j],null) as CustomCollection;
										if(bTypeID)
										{
											CustomCollection grpPptiesQualifierValues = GrpProp[j].GetType().GetProperty("GroupPptiesQualifierValues").GetValue(GrpProp[j],null) as CustomCollection;
											for(int k = 0;k < grpPptiesQualifierValues.Count; k++)
											{
												object grpPptiesQualifierValuesModeID = grpPptiesQualifierValues[k].GetType().GetProperty("ModeID").GetValue(grpPptiesQualifierValues[k],null);
												object grpPptiesQualifierValuesGrpPropertyID = grpPptiesQualifierValues[k].GetType().GetProperty("GroupPropertyID").GetValue(grpPptiesQualifierValues[k],null);
                                                object grpPptiesQualifierValuesLkupQualID = grpPptiesQualifierValues[k].GetType().GetProperty("LookUpQualifierID").GetValue(grpPptiesQualifierValues[k], null);
                                                object grpPptiesQualifierValuesLkupPropID = grpPptiesQualifierValues[k].GetType().GetProperty("LookUpPropertiesID").GetValue(grpPptiesQualifierValues[k], null);
                                                string grpPptiesQualifyValuesLkupQualID = grpPptiesQualifierValuesLkupQualID == null ? "" : grpPptiesQualifierValuesLkupQualID.ToString();
                                                if (modesHash.ContainsKey(grpPptiesQualifierValuesModeID))
                                                {
                                                    if (propName != null)
                                                    {
                                                        TreeNode tnGrpPtyQualValues = new TreeNode(propName.ToString() + " [" + objstrName + "]" + " -" + modesHash[grpPptiesQualifierValuesModeID]);//for Mode. Mode Name is also shown in the Tree node.
                                                        tnGrpPtyQualValues.Tag = grpPptiesQualifierValues[k];
                                                        sc.Nodes.Add(tnGrpPtyQualValues);
                                                        // The key joins the group property, lookup property,
                                                        // lookup qualifier (empty when null) and mode IDs.
                                                        // gridFormulaParams_CurrentRecordContextChange uses
                                                        // the same order to find the node again.
                                                        if (!this.objectIDNodeMap.ContainsKey(grpPptiesQualifierValuesGrpPropertyID.ToString() + grpPptiesQualifierValuesLkupPropID.ToString() + grpPptiesQualifyValuesLkupQualID + grpPptiesQualifierValuesModeID.ToString()))
                                                            this.objectIDNodeMap.Add(grpPptiesQualifierValuesGrpPropertyID.ToString() + grpPptiesQualifierValuesLkupPropID.ToString() + grpPptiesQualifyValuesLkupQualID + grpPptiesQualifierValuesModeID.ToString(), tnGrpPtyQualValues);
                                                    }
                                                }
											}
										}
										else
										{
											TreeNode tnObj1 = new TreeNode(propName.ToString() + " [" + objstrName + "]");
											tnObj1.Tag = GrpProp[j];
											sc.Nodes.Add(tnObj1);
											tnObj1.Expand();
											ChildTree(GrpColl,tnObj1,htdataSource,index + 2,"GroupPptiesQualifierValues");
											
										}
									}
								}
							}
						}
					}
				}
				else if(childData.ItemType == typeof(BELLATORSiteComponentGroupProperty) ||
                        childData.ItemType == typeof(BELLATORSiteGroupPropertyQualifierValue))
				{
					// Reached through the recursion above, with sValues set to
					// "GroupPptiesQualifierValues". A node is made only when objText is not empty,
					// which happens only for a qualifier value that has a LookUpQualifierID.
					// Values without one, and group property items, add nothing here.
					if(sValues == "GroupPptiesQualifierValues")
					{
						object modeID = childData[i].GetType().GetProperty("ModeID").GetValue(childData[i],null);
                        object grpPropObj = childData[i].GetType().GetProperty("GroupPropertyID").GetValue(childData[i],null);
                        // In BELLATORSiteGroupPropertyQualifierValue (newly created one), the LookUpQualifierID will be NULL
                        object grpPptiesQualifierValuesLkupQualID = childData[i].GetType().GetProperty("LookUpQualifierID").GetValue(childData[i], null);
                        
                        object grpPptiesQualifierValuesLkupPropID = childData[i].GetType().GetProperty("LookUpPropertiesID").GetValue(childData[i],null);
						string grpPptiesQualifyValuesLkupQualID = grpPptiesQualifierValuesLkupQualID == null ? "" : grpPptiesQualifierValuesLkupQualID.ToString();
						if(modesHash.ContainsKey(modeID))
						{
							if(objText != "")
							{
								TreeNode tnGrpPtyQualValues = new TreeNode(objText + " -" + modesHash[modeID]);//for Mode. Mode Name is also shown in the Tree node.
							tnGrpPtyQualValues.Tag = childData[i];
							sc.Nodes.Add(tnGrpPtyQualValues);
							tnGrpPtyQualValues.Expand();
                            if (!this.objectIDNodeMap.ContainsKey(grpPropObj.ToString() + grpPptiesQualifierValuesLkupPropID.ToString() + grpPptiesQualifyValuesLkupQualID + modeID.ToString()))
                                this.objectIDNodeMap.Add(grpPropObj.ToString() + grpPptiesQualifierValuesLkupPropID.ToString() + grpPptiesQualifyValuesLkupQualID + modeID.ToString(), tnGrpPtyQualValues);
						}
					}
					}
				}
				else if(childData.ItemType == typeof(BELLATORAggregateProperty))
				{
					// Aggregate properties follow the same per-mode pattern as site component
					// properties, keyed by property ID plus mode ID, but without grouped
					// attributes.
					CustomCollection coll = childData[i].GetType().GetProperty(sValues).GetValue(childData[i],null) as CustomCollection;
					for(int j = 0;j < coll.Count; j++)
					{
						object modeID = coll[j].GetType().GetProperty("ModeID").GetValue(coll[j],null);
						propName = childData[i].GetType().GetProperty("Name").GetValue(childData[i],null);
						propNameID = childData[i].GetType().GetProperty("ID").GetValue(childData[i],null);
						if(modesHash.ContainsKey(modeID))
						{
							if(propName != null)
							{
								TreeNode childInside = new TreeNode(propName.ToString() + " -" + modesHash[modeID]);//for Mode. Mode Name is also shown in the Tree node.
								childInside.Tag = childData[i];
								sc.Nodes.Add(childInside);
								if(!this.objectIDNodeMap.ContainsKey(propNameID.ToString() + modeID.ToString()))
								this.objectIDNodeMap.Add(propNameID.ToString() + modeID.ToString(),childInside);
							}
						}
					}
				}
				else
				{
					// Any other item type gets a plain node keyed by its ID object. When key index
					// names a further collection, the recursion continues one level deeper with no
					// values property.
					if(propName != null)
					{
						TreeNode t = new TreeNode(propName.ToString());
						t.Tag = childData[i];
						sc.Nodes.Add(t);
						// Add throws on an ID already present, which stops the enclosing tree
						// build.
						objectIDNodeMap.Add(propNameID,t);
						if(htdataSource[index] != null)
						{
							CustomCollection coll = childData[i].GetType().GetProperty(htdataSource[index].ToString()).GetValue(childData[i],null) as CustomCollection;
							ChildTree(coll,t,htdataSource,index + 1,"");
						}
					}
				}
			}
		}
		
		private void treeView1_Click(object sender, System.EventArgs e)
		{
		}
		
		/// <summary>
		/// Handles trvModel selection, and only leaves can become parameter sources. A selected
		/// leaf turns blue and is remembered in prevSelNode; selecting a node with children clears
		/// that state. It also runs when gridFormulaParams_CurrentRecordContextChange selects a
		/// node in code, so moving to a parameter row makes that row's source the current leaf.
		/// </summary>
		private void treeView1_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			//Check if the node has no child node then select it and enable all tools meant for adding a variable
			if(e.Node.Nodes.Count == 0)
			{
				if(prevSelNode != null)
				{
					// Restores the previous leaf's colour, so at most one node is blue.
					prevSelNode.ForeColor = Color.Black;      
				}
				e.Node.ForeColor = Color.Blue;
				prevSelNode = e.Node;
				this.txtVarName.Enabled = true;
				this.btnselect.Enabled = true;
				//save the parent id for other task
				this.parentSelNode = e.Node.Parent;
			}
			else
			{
				//No valid node has been clicked so disable all tools
				if(prevSelNode != null)
				{
					prevSelNode.ForeColor = Color.Black;      
				}
				this.prevSelNode = null;
				this.parentSelNode = null;
				this.txtVarName.Enabled = false;
				this.btnselect.Enabled = false;
			}
		}

		/// <summary>
		/// Runs from the '&gt;&gt;' button. The code in txtCode must be non-empty, not already used
		/// as a parameter name, not a number and alphanumeric; these are checked in that order,
		/// with one message each. A parameter is then built from the selected leaf's Tag. Historian
		/// tags, grouped qualifier values, and site component or aggregate properties each fill the
		/// source IDs, mode, current value and units differently. Any exception, including having
		/// no leaf selected, is swallowed and nothing is added.
		/// </summary>
		private void btnselect_Click(object sender, System.EventArgs e)
		{
			string valuesProp = "";
			string idProp = "";
			string paramNameCode = txtCode.Text;
			string SiteGroupPropertyQualifierValueID = "";
			//Check whether the entered code is not empty
			if(paramNameCode.Trim() == "")
			{
				Valnoria.Utils.MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_NULL_NAM");//"You must enter a Name.\nPlease enter the Name"
				return;
			}
			//Check whether the code name is not duplicate
			bool duplicateCode = false;
			// Exact, case-sensitive comparison. txtCode upper-cases what is typed, so "flow" and
			// "FLOW" cannot both be entered.
			foreach(BELLATORFormulaParam param in localCopyOfParams)
			{
				if(param.ParamName == paramNameCode)
					duplicateCode = true;
			}
			if(duplicateCode)
			{
				Valnoria.Utils.MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_DUPL");//"There is a Name with the same code already in the collection\nPlease enter a different Name"
				return;
			}
			//Check whether he name is having a number = if number then ERROR
			if(Valnoria.Utils.Validator.Validator.IsNumber(paramNameCode))
			{
				Valnoria.Utils.MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_VALID_CODE");//"Code has to be an alphanumeric.\n No space, and starting with a number is not allowed"
				return;
			}
			//For checking whether name is not a number. Because if it is a number then for the Validate(string input) method, it will make  localCopyOfParams.Add(nameCode) BLOCK
			//but actual no Param has been added.  So Validation may fail in some cases.
			if(Valnoria.Utils.Validator.Validator.IsAlphaNumeric(paramNameCode) == false)
			{
				Valnoria.Utils.MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_VALID_CODE");//"Code has to be an alphanumeric.\n No space, and starting with a number is not allowed"
				return;
			}
			try
			{
				BELLATORFormulaParam param = new BELLATORFormulaParam();
				param.ParamName = paramNameCode;
				// FullPath joins the node texts with the tree's separator, for example
				// "SiteComponents\Pump1\Flow -Winter". It throws when prevSelNode is null, and the
				// empty catch absorbs that.
				string strPath = this.prevSelNode.FullPath;
				param.ParamPath = strPath;
				object obj = prevSelNode.Tag;
				string prop = "";
				// Historian tag: the unit is InterfaceUnits if set, else HistUnits, else empty.
				// Null reads become the text "null" so they can be told apart from empty values.
				// For example, InterfaceUnits null and HistUnits "U5" give "U5".
				if(obj.GetType().Name.Equals("BELLATORHistData"))
				{
					prop = "HistTag";
					param.SourceOBJID = obj.GetType().GetProperty("HistTagUID").GetValue(obj,null) == null? "":
						obj.GetType().GetProperty("HistTagUID").GetValue(obj,null).ToString();
					param.CurrentValue = obj.GetType().GetProperty("InterfaceValue").GetValue(obj,null) == null? "":
							obj.GetType().GetProperty("InterfaceValue").GetValue(obj,null).ToString();
					string uOM = "";
					string  interfaceUnits= obj.GetType().GetProperty("InterfaceUnits").GetValue(obj,null) == null?"null":obj.GetType().GetProperty("InterfaceUnits").GetValue(obj,null).ToString();
					string  histUnits= obj.GetType().GetProperty("HistUnits").GetValue(obj,null) == null? "null":obj.GetType().GetProperty("HistUnits").GetValue(obj,null).ToString();
					string  modelUOMID= obj.GetType().GetProperty("ModelUOM").GetValue(obj,null) == null? "null":obj.GetType().GetProperty("ModelUOM").GetValue(obj,null).ToString();
					if(interfaceUnits == "null")
					{
						if(histUnits != "null")
							uOM = histUnits;
					}
					else
					{
						uOM = interfaceUnits;
					}
					param.UOM = uOM;
					// The value is converted from ModelUOM to the interface units; ConvertUOM
					// returns it unchanged when both IDs are equal.
					param.CurrentValueInUIUOM = ConvertUOM(modelUOMID, interfaceUnits, param.CurrentValue);
					param.UIUOM = uOM;
					param.SourceCollectioName = typeof(BELLATORHistData).ToString();
				}
				else
				{
					prop = "Name";
                    // Grouped qualifier value: the mode, current value and lookup IDs come
                    // straight from the selected object.
                    if (obj.GetType().Name.Equals("BELLATORSiteGroupPropertyQualifierValue"))
                    {
						valuesProp = "PropertyValue";
						idProp = "GroupPropertyID";
						string modeValueID = 
							obj.GetType().GetProperty("ModeID").GetValue(obj,null) == null? "" :
							obj.GetType().GetProperty("ModeID").GetValue(obj,null).ToString();
						string siteGrpPropObjID =
							obj.GetType().GetProperty("GroupPropertyID").GetValue(obj,null) == null? "" :
							obj.GetType().GetProperty("GroupPropertyID").GetValue(obj,null).ToString();
						string lkupQualifierID =
							obj.GetType().GetProperty("LookUpQualifierID").GetValue(obj,null) == null? "" :
							obj.GetType().GetProperty("LookUpQualifierID").GetValue(obj,null).ToString();
						string lkupPropObjID =
							obj.GetType().GetProperty("LookUpPropertiesID").GetValue(obj,null) == null? "" :
							obj.GetType().GetProperty("LookUpPropertiesID").GetValue(obj,null).ToString();
						string lkuQualifierName = "";
						param.ModeID = modeValueID;
						modeValueID = _bellatorModes.GetModeByID(modeValueID).ModeName;
						param.ModeName = modeValueID;
						param.SourceCollectioName = typeof(BELLATORSiteGroupPropertyQualifierValue).ToString();
						param.CurrentValue = 
							obj.GetType().GetProperty("ActualPropertyValue").GetValue(obj,null) == null? "" :
							obj.GetType().GetProperty("ActualPropertyValue").GetValue(obj,null).ToString();
						BELLATORSiteComponentGroupProperty grpPropObj = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteCompGroupPropFromID(siteGrpPropObjID);
						// Without a lookup qualifier, the property name is the group property's
						// AttributeName and the UI unit comes from its property type's unit type.
						// With one, the name becomes "Attribute[Qualifier]" and the UI unit comes
						// from the lookup qualifier's unit type. Both use the measurement system
						// configured for the user interface.
						if(lkupQualifierID == "")
						{
							SiteGroupPropertyQualifierValueID = grpPropObj.AttributeName;
							param.SourceLookUpPropertyID = lkupPropObjID;
							string grpPropName = grpPropObj.PropertyID;
							BELLATORPropertyType propObj = BELLATORModel.ChildModel.PropertyTypes.getPropertyTypeForID(grpPropName);
							if(propObj != null)
							{
								BELLATORMeasurementSystemDefinitions measObj = BELLATORModel.ChildModel.MeasSysDef;
								string uiUOMID = measObj.GetLocaleUOM(BELLATORModel.ChildModel.BELLATORProjConfigObj.MeasurementSystemUserInterfaceID, propObj.UOMTypeID);
								param.UIUOM = uiUOMID;
							}
						}
						else
						{
							BELLATORLookUpQualifier lQObj = this._bellatorLkupQualifiers.getLookUpQualifierForLkupQualifierID(lkupQualifierID);
							lkuQualifierName = _bellatorQualifiers.getQualifierObjectForQualifierID(lQObj.QualifierID.ToString(SymConverter.Culture)).Name.ToString(SymConverter.Culture);
							SiteGroupPropertyQualifierValueID = grpPropObj.AttributeName + "[" + lkuQualifierName + "]";
							param.SourceLookUpPropertyID = lkupPropObjID;
							param.SourceLookUpQualifierID = lkupQualifierID; 
							string qualUOMID = lQObj.UOMTypeID;
							BELLATORMeasurementSystemDefinitions measObj = BELLATORModel.ChildModel.MeasSysDef;
							string uiUOMID = measObj.GetLocaleUOM(BELLATORModel.ChildModel.BELLATORProjConfigObj.MeasurementSystemUserInterfaceID, qualUOMID);
							param.UIUOM = uiUOMID;
						}
						// ModelUOM replaces UOM only when it is set; otherwise UOM keeps whatever
						// the new parameter started with.
						string modelUOM = 
							obj.GetType().GetProperty("ModelUOM").GetValue(obj,null) == null? "" :
							obj.GetType().GetProperty("ModelUOM").GetValue(obj,null).ToString();
						if(modelUOM != "")
						{
							param.UOM = modelUOM;
						}
						param.CurrentValueInUIUOM = this.ConvertUOM(param.UOM, param.UIUOM, param.CurrentValue);
                    }
					else	
					{
						// Site component or aggregate property: its Values hold one entry per
						// mode, and the entry is picked to match the clicked node.
						valuesProp = "Values";
						idProp = "ID";
						if(obj.GetType().Name.Equals("BELLATORAggregateProperty"))
							param.SourceCollectioName = typeof(BELLATORAggregatePropertyValue).ToString();
						else
							param.SourceCollectioName = typeof(BELLATORSiteComponentPropertyValue).ToString();
						CustomCollection hashColls = obj.GetType().GetProperty(valuesProp).GetValue(obj, null) as CustomCollection;
						for (int k = 0; k < hashColls.Count; k++)
						{
							object modeValueID = hashColls[k].GetType().GetProperty("ModeID").GetValue(hashColls[k], null);
							//Get the real Mode name from _bellatorModes based on Modeid.
							string realModeName = "";
							foreach (BELLATORMode bellatorMode in _bellatorModes)
							{
								if (bellatorMode.ModeId.Equals(modeValueID.ToString()))
								{
									realModeName = bellatorMode.ModeName;
									break;
								}
							}
							// Both tests are needed because one property has a node per selected
							// mode: the mode must be selected, and the node text "Name -ModeName"
							// must end with that mode's name. Clicking "Flow -Winter" with Summer
							// and Winter selected takes the Winter value. The loop stops at the
							// first match; without one, the value, mode and units stay unset.
							if (modesHash.ContainsKey(modeValueID) && prevSelNode.Text.EndsWith(realModeName))
							{
								param.CurrentValue =
									hashColls[k].GetType().GetProperty("ActualPropertyValue").GetValue(hashColls[k], null) == null ? "" :
									hashColls[k].GetType().GetProperty("ActualPropertyValue").GetValue(hashColls[k], null).ToString();
								param.ModeID = modeValueID.ToString();
								param.ModeName = realModeName;
								string uomID = obj.GetType().GetProperty("UOM").GetValue(obj, null) == null ? "" : obj.GetType().GetProperty("UOM").GetValue(obj, null).ToString();
								param.UOM = uomID;
								string UOMTypeID = obj.GetType().GetProperty("UOMTypeID").GetValue(obj, null) == null ? "" : obj.GetType().GetProperty("UOMTypeID").GetValue(obj, null).ToString();
								BELLATORProjectConfiguration BELLATORProjConfigObj = BELLATORModel.ChildModel.BELLATORProjConfigObj;
								string uiUOMID = BELLATORModel.ChildModel.MeasSysDef.GetLocaleUOM(
												BELLATORProjConfigObj.MeasurementSystemUserInterfaceID, UOMTypeID);
								// The stored value is converted from the property's UOM to the
								// locale UOM for its unit type.
								param.CurrentValueInUIUOM = ConvertUOM(uomID, uiUOMID, param.CurrentValue);
								param.UIUOM = uiUOMID;
								break;
							}
						}
					}
					// SourceOBJID is GroupPropertyID for qualifier values and ID otherwise.
					param.SourceOBJID = obj.GetType().GetProperty(idProp).GetValue(obj,null) == null? "":
						obj.GetType().GetProperty(idProp).GetValue(obj,null).ToString();
				}
				param.FormulaID = FormulaObj.ID;
                // Qualifier values use the name built above, with the qualifier in brackets; other
                // sources read HistTag or Name from the object.
                if (obj.GetType().Name.Equals("BELLATORSiteGroupPropertyQualifierValue"))
                {
                    param.PropertyName = SiteGroupPropertyQualifierValueID;
                }
                else
                    param.PropertyName = obj.GetType().GetProperty(prop).GetValue(obj, null) == null ? "" :
                obj.GetType().GetProperty(prop).GetValue(obj, null).ToString();
				// Added both to the list the grid is bound to and to _addedfrmParams. The code box
				// is cleared only after a successful add, so a failed attempt keeps what was
				// typed.
				localCopyOfParams.Add(param);
				_addedfrmParams.Add(param);
				//Clear the parameter code which was used and now added to the Params
				txtCode.Text = "";
			}
			catch
			{
			}
		}

		/// <summary>
		/// On MoveTo to a parameter row, selects that parameter's source node in trvModel and fills
		/// or clears the constant boxes. Other record actions are ignored.
		/// </summary>
		private void gridFormulaParams_CurrentRecordContextChange(System.Object sender, Syncfusion.Grouping.CurrentRecordContextChangeEventArgs e)
		{
			BELLATORFormulaParam p;
			if((p = gridFormulaParams.CurrencyManager.Current as BELLATORFormulaParam) != null)
			{
				if(e.Action == Syncfusion.Grouping.CurrentRecordAction.MoveTo)
				{
                    // When grouped attributes are shown and the source is not one of the two
                    // aggregate types tested, the key has four parts, matching how ChildTree
                    // builds them. For a plain property parameter the lookup IDs are null and
                    // concatenate as empty text. The key then collapses to property ID plus mode
                    // ID, the same as a plain value node's key.
                    if (BELLATORFormulaDataStore.ShowGroupedAttributes &&
								BELLATORFormulaDataStore.ObjectSource != typeof(BELLATORAggregatePropertyValue).ToString() &&
                        BELLATORFormulaDataStore.ObjectSource != typeof(BELLATORAggregateGroupedProperty).ToString())
					{
                        //To find out the entry in the objectIDNodeMap dictionary i.e SourceOBJID in addition with SourceLookUpPropertyID, SourceLookUpQualifierID and ModeID.
                        string qarsdf = p.SourceLookUpQualifierID == null ? "" : p.SourceLookUpQualifierID;// To avoid spaces in the inbetween of the text.
                        if (p.SourceOBJID != null)
                        {
                            if (objectIDNodeMap.ContainsKey(p.SourceOBJID + p.SourceLookUpPropertyID + qarsdf + p.ModeID))
                            {

                                TreeNode tn = objectIDNodeMap[p.SourceOBJID + p.SourceLookUpPropertyID + qarsdf + p.ModeID];
                                //Then select that particular Tag/Value
                                this.trvModel.SelectedNode = tn;
                            }
                        }
					}
					else
					{
					// Otherwise the key is source ID plus mode ID. A historian parameter carries
					// no mode, so its key is the HistTagUID alone.
					if(objectIDNodeMap.ContainsKey(p.SourceOBJID + p.ModeID))
							{
								
					TreeNode tn = objectIDNodeMap[p.SourceOBJID + p.ModeID];
						//Then select that particular Tag/Value
						this.trvModel.SelectedNode = tn;
					}
					}
					// Constants are recognised by their source collection name. Selecting one
					// loads it for editing and remembers its ID. Selecting any other row clears
					// the boxes, so the next add creates a new constant.
					if(p.SourceCollectioName == typeof(BELLATORConstant).ToString())
					{
						this.txtConstantName.Text = p.ParamName;
						this.txtConstantVal.Text = p.CurrentValue;
						this._selectedParamID = p.ID;
					}
					else
					{
						this.txtConstantName.Text = "";
						this.txtConstantVal.Text = "";
						this._selectedParamID = null;
					}
				}
			}
		}

		private void btnValidate_Click(object sender, System.EventArgs e)
		{
			// Shows the evaluated result, or "Validation failed" when evaluation throws inside
			// Calculate's try blocks.
			lblResult.Text = Calculate();
		}

		/// <summary>
		/// Property - To get or set the collection name from which window being intialised
		/// </summary>
		public static string Srccollname
		{
			get
			{
				return _srccollname;
			}
			set
			{
				_srccollname=value;
			}
		}

		/// <summary>
		/// Runs after a mode checkbox changes. modesHash is rebuilt from every mode's IsSelected
		/// flag, then the tree and objectIDNodeMap are cleared and both roots rebuilt, so the value
		/// nodes match the new mode choice. The map must be cleared first, because tree building
		/// adds keys with Add, which throws on keys left from the previous build.
		/// </summary>
		private void TableDescriptor_RecordValueChanged(object sender, Syncfusion.Grouping.RecordValueChangedEventArgs e)
		{
			modesHash.Clear();
			foreach(BELLATORMode bellatorModes in _bellatorModes)
			{
				BaseObject obj = bellatorModes as BaseObject;
				if(obj.IsSelected)
				{
					modesHash.Add(bellatorModes.ModeId,bellatorModes.ModeName);
				}
			}
			this.trvModel.BeginUpdate();
			this.trvModel.Nodes.Clear();
			objectIDNodeMap.Clear();
			InitializeTree();
			InitializeAggTree();
			this.trvModel.TreeViewNodeSorter = new TreeNodeSorter();
			this.trvModel.Sort();
			this.trvModel.EndUpdate();
		}


		private void Updateformulas()
		{
			// The formula registered in BELLATORModel.FormulasObj and the FormulaObj passed in are
			// updated separately. A new registered entry is created with the same ID when none
			// exists yet.
			BELLATORFormula objformula = BELLATORModel.FormulasObj.GetFormulaObjFromID(FormulaObj.ID);
			if(objformula == null)
			{
				objformula = new BELLATORFormula();
				objformula.ID = FormulaObj.ID;
				BELLATORModel.FormulasObj.Add(objformula);
			}
			// The registered formula and FormulaObj receive the same localCopyOfParams instance,
			// so a later change to that list shows in both.
			objformula.Params = localCopyOfParams;
			objformula.FormulaDescription = txtFormulaDescription.Text;
			objformula.FormulaName = txtFormulaName.Text;
			objformula.PreCalc = rdPreCalc.Checked;
			objformula.PostCalc = rdPostCalc.Checked;
			objformula.IsFormula = rdFormula.Checked;
			

			FormulaObj.Params = localCopyOfParams;
			FormulaObj.FormulaDescription = txtFormulaDescription.Text;
			FormulaObj.FormulaName = txtFormulaName.Text;
			// If this is formula then assign the expression else assign the script
			if(rdFormula.Checked)
			{
				FormulaObj.Expression = synTaxBox.Text;
				objformula.Expression = synTaxBox.Text;
			}
			if(rdScript.Checked)
			{
				FormulaObj.Expression = frmScriptEditor.ScriptValue;
				objformula.Expression = frmScriptEditor.ScriptValue;
			}
			FormulaObj.PreCalc = rdPreCalc.Checked;
			FormulaObj.PostCalc = rdPostCalc.Checked;
			FormulaObj.IsFormula = rdFormula.Checked;
			// int.Parse throws for a null or non-numeric FormulaPriorityID. The exception leaves
			// the method before the form closes, with the earlier assignments already made.
			FormulaObj.Priority =  int.Parse(this.FormulaPriorityID.ToString());
			objformula.Priority =  int.Parse(this.FormulaPriorityID.ToString());

			// The source IDs come from the data store, not from the form.
			objformula.SourceObjectID = BELLATORFormulaDataStore.SourceObjectID;
			FormulaObj.SourceObjectID = BELLATORFormulaDataStore.SourceObjectID;
			objformula.SourcePropertyID = BELLATORFormulaDataStore.SourcePropertyID;
			FormulaObj.SourcePropertyID = BELLATORFormulaDataStore.SourcePropertyID;

			// Historian target: a formula is evaluated with Calculate, and the result is converted
			// from interface units to model units into InterfaceValue. For a script, the stored
			// value is read but nothing is written back.
			if(dataSource.ItemType == typeof(BELLATORHistData))
			{
                objformula.SourceCollectionName = typeof(BELLATORHistData).ToString();
                FormulaObj.SourceCollectionName = typeof(BELLATORHistData).ToString();
				BELLATORHistData hData = BELLATORModel.HistDatas.GetHistDataFromHistTagUID(objformula.SourceObjectID);
				if(hData != null)
				{
					string currentValue = "";
					if(FormulaObj.IsFormula)
					{
						currentValue = Calculate();
					}
					else
					{
						currentValue = hData.InterfaceValue.ToString();
					}
					string modelUnit = hData.ModelUOM;
					string interfaceUnit = hData.InterfaceUnits;
					if(FormulaObj.IsFormula)
						hData.InterfaceValue = ConvertUOM(interfaceUnit, modelUnit, currentValue);
				}
			}		
			// Site component property target: a formula's result is taken to be in the property's
			// UI unit and stored converted to the value's own unit. For example, a result of "10"
			// with equal unit IDs is stored as "10".
			if(dataSource.ItemType == typeof(BELLATORMasterComponent))
			{
				BELLATORSiteComponentPropertyValue pValue = BELLATORModel.PropertyValuesObj.FindBySiteComponentPropID(objformula.SourceObjectID);
				if(pValue != null)
				{
					objformula.SourceCollectionName = BELLATORFormulaDataStore.SourceCollectionName;
					FormulaObj.SourceCollectionName = BELLATORFormulaDataStore.SourceCollectionName;
					string currentValue = "";
					if(FormulaObj.IsFormula)
					{
						currentValue = Calculate();
					}
					else
					{
						currentValue = pValue.PropertyValue.ToString();
					}
					string compPropID = pValue.SiteComponentPropertyID;
					BELLATORSiteComponentProperty objCompProp = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(compPropID);
					if(objCompProp != null)
					{
						string valueUOM = objCompProp.GetUIUOMID();
						if(FormulaObj.IsFormula)
							pValue.PropertyValue = ConvertUOM(valueUOM, pValue.GetUOMID(), currentValue);
					}
				}
				//if the context is siteCompProperty then the Group property or QualifierValue can never be a record
				if(BELLATORFormulaDataStore.ShowGroupedAttributes && 
						(BELLATORFormulaDataStore.ObjectSource != typeof(BELLATORAggregatePropertyValue).ToString() &&
						(BELLATORFormulaDataStore.ObjectSource != typeof(BELLATORAggregateGroupedPropertyValue).ToString())))
				{
					objformula.SourceCollectionName = BELLATORFormulaDataStore.SourceCollectionName;
					FormulaObj.SourceCollectionName = BELLATORFormulaDataStore.SourceCollectionName;
					BELLATORSiteGroupPropertyQualifierValue gpQValue = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetSiteCompGroupPropFracValFromID(objformula.SourceObjectID);					
					if(BELLATORFormulaDataStore.SourceLookupQualifierID == "" && BELLATORFormulaDataStore.SourceLookupPropertyID != "")
					{
						objformula.SourceLookUpPropertyID = BELLATORFormulaDataStore.SourceLookupPropertyID;
						FormulaObj.SourceLookUpPropertyID = BELLATORFormulaDataStore.SourceLookupPropertyID;
					}
					if(BELLATORFormulaDataStore.SourceLookupQualifierID != "" && BELLATORFormulaDataStore.SourceLookupPropertyID != "")
					{
						objformula.SourceLookUpPropertyID = BELLATORFormulaDataStore.SourceLookupPropertyID;
						FormulaObj.SourceLookUpPropertyID = BELLATORFormulaDataStore.SourceLookupPropertyID;
						objformula.SourceLookUpQualifierID = BELLATORFormulaDataStore.SourceLookupQualifierID;
						FormulaObj.SourceLookUpQualifierID = BELLATORFormulaDataStore.SourceLookupQualifierID;
					}
					// Qualifier value target: the unit to convert from is the UI unit for the
					// lookup qualifier's unit type, or for the group property's type when the
					// value has no lookup qualifier. This write also happens for scripts, with the
					// stored value as input.
					if(gpQValue != null)
					{
						string currentValue = "";
						if(FormulaObj.IsFormula)
						{
							currentValue = Calculate();
						}
						else
						{
							currentValue = gpQValue.PropertyValue.ToString();
						}
						if(gpQValue != null)
						{
							string lkupQualID = gpQValue.LookUpQualifierID;
							BELLATORLookUpQualifier lkupQualObj = BELLATORModel.LookUpQualifiers.getLookUpQualifierForLkupQualifierID(lkupQualID);
							if(lkupQualObj != null)
							{
								string qualUOMTypeID = lkupQualObj.UOMTypeID;
                                BELLATORMeasurementSystemDefinitions MeasObj = BELLATORModel.ChildModel.MeasSysDef;
                                string uiUOMID = MeasObj.GetLocaleUOM(BELLATORModel.ChildModel.BELLATORProjConfigObj.MeasurementSystemUserInterfaceID, qualUOMTypeID);
                                gpQValue.PropertyValue = ConvertUOM(uiUOMID, gpQValue.GetUOMID(), currentValue);

							}
							else
							{
								BELLATORSiteComponentGroupProperty grpPropObj = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteCompGroupPropFromID(gpQValue.GroupPropertyID);
								if(grpPropObj != null)
								{
									string grpPropName = grpPropObj.PropertyID;
                                    BELLATORPropertyType propObj = BELLATORModel.ChildModel.PropertyTypes.getPropertyTypeForID(grpPropName);
                                    if (propObj != null)
                                    {
                                        BELLATORMeasurementSystemDefinitions MeasObj = BELLATORModel.ChildModel.MeasSysDef;
                                        string uiUOMID = MeasObj.GetLocaleUOM(BELLATORModel.ChildModel.BELLATORProjConfigObj.MeasurementSystemUserInterfaceID, propObj.UOMTypeID);
                                        gpQValue.PropertyValue = ConvertUOM(uiUOMID, gpQValue.GetUOMID(), currentValue);
                                    }
								}
							}
							
						}
					}
				}
			}

			// Aggregate targets take the result of Calculate directly, with no unit conversion,
			// and only for formulas.
			if(BELLATORFormulaDataStore.ObjectSource == typeof(BELLATORAggregatePropertyValue).ToString())
			{
                objformula.SourceCollectionName = typeof(BELLATORAggregatePropertyValue).ToString();
                FormulaObj.SourceCollectionName = typeof(BELLATORAggregatePropertyValue).ToString();
				BELLATORAggregatePropertyValue pValue = BELLATORModel.AggregatePropertyValuesObj.FindAggregatePropertyValueByID(objformula.SourceObjectID);
				if(pValue != null)
				{
					if(FormulaObj.IsFormula)
					{
						pValue.PropertyValue = Calculate();
					}
				}
			}
            if (BELLATORFormulaDataStore.ObjectSource == typeof(BELLATORAggregateGroupedPropertyValue).ToString())
            {
                objformula.SourceCollectionName = typeof(BELLATORAggregateGroupedPropertyValue).ToString();
                FormulaObj.SourceCollectionName = typeof(BELLATORAggregateGroupedPropertyValue).ToString();
                BELLATORAggregateGroupedPropertyValue grpPrptyValue = BELLATORModel.AggregateGroupedPropertyValuesObj.GetAggregateGroupedPropertyValueFromID(objformula.SourceObjectID);
                if (grpPrptyValue != null)
                {
                    if (FormulaObj.IsFormula)
                    {
                        grpPrptyValue.PropertyValue = Calculate();
                    }
                }
            }
			// With modes in use, the formula is tied to the data store's current mode.
			if(BELLATORFormulaDataStore.ModeFlag)
			{
				objformula.ModeID = BELLATORFormulaDataStore.ModeID;
				FormulaObj.ModeID = BELLATORFormulaDataStore.ModeID;
			}

			//	closes the FormulaWindow
			this.ShowInTaskbar = false;
			this.Close();
		}

		/// <summary>
		/// Saves the form as a formula override instead of changing the formula. When
		/// BELLATORFormulaDataStore.IsEdit is false, a new override is created and added to the
		/// model; otherwise FormulaOverrideObj is updated. Every parameter is stamped with the
		/// override's ID, and the target value is recalculated much as in Updateformulas.
		/// Recalculation reads FormulaOverrideObj.IsFormula, so that property has to hold an
		/// override even when a new one is being created.
		/// </summary>
		private void Updateoverridedformulas()
		{
			BELLATORFormulaOverride objformula;
			if(BELLATORFormulaDataStore.IsEdit == false)
			{
				objformula = new BELLATORFormulaOverride();
				BELLATORModel.FormulaOverridesObj.Add(objformula);
			}
			else
				objformula = formulaoverrideObj;
			objformula.FormulaDescription = txtFormulaDescription.Text;
			objformula.FormulaName = txtFormulaName.Text;
			objformula.PreCalc = rdPreCalc.Checked;
			objformula.PostCalc = rdPostCalc.Checked;
			objformula.FormulaID = FormulaObj.ID;

			foreach (BELLATORFormulaParam param in localCopyOfParams)
			{
				param.FormulaOverrideID = objformula.ID;
			}
			objformula.Params = localCopyOfParams;
			objformula.IsFormula = rdFormula.Checked;
			if(rdFormula.Checked)
			{
				objformula.Expression = synTaxBox.Text;
			}
			if(rdScript.Checked)
			{
				objformula.Expression = frmScriptEditor.ScriptValue;
			}

			objformula.SourceObjectID = BELLATORFormulaDataStore.SourceObjectID;
			objformula.SourcePropertyID = BELLATORFormulaDataStore.SourcePropertyID;

			if(dataSource.ItemType == typeof(BELLATORHistData))
			{
                objformula.SourceCollectionName = typeof(BELLATORHistData).ToString();
				BELLATORHistData hData = BELLATORModel.HistDatas.GetHistDataFromHistTagUID(objformula.SourceObjectID);
				if(hData != null)
				{
					string currentValue = "";
					// Here the converted value is written back for scripts as well.
					if(FormulaOverrideObj.IsFormula)
					{
						currentValue = Calculate();
					}
					else
					{
						currentValue = hData.InterfaceValue.ToString();
					}
					string modelUnit = hData.ModelUOM;
					string interfaceUnit = hData.InterfaceUnits;
					hData.InterfaceValue = ConvertUOM(interfaceUnit, modelUnit, currentValue);
				}
			}		
			if(dataSource.ItemType == typeof(BELLATORMasterComponent))
			{
				BELLATORSiteComponentPropertyValue pValue =BELLATORModel.PropertyValuesObj.FindBySiteComponentPropID(objformula.SourceObjectID);
				if(pValue != null)
				{
					objformula.SourceCollectionName = BELLATORFormulaDataStore.SourceCollectionName;
					// For formulas, the value is first set to the raw result and then overwritten
					// below with the converted result when the site component property is found.
					if(objformula.IsFormula)
					{
						pValue.PropertyValue = Calculate();
					}
					string currentValue = "";
					// This branch tests FormulaObj.IsFormula, the flag of the edited formula, not
					// of the override.
					if(FormulaObj.IsFormula)
					{
						currentValue = Calculate();
					}
					else
					{
						currentValue = pValue.PropertyValue.ToString();
					}

					string compPropID = pValue.SiteComponentPropertyID;
					BELLATORSiteComponentProperty objCompProp = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(compPropID);
					if(objCompProp != null)
					{
						string valueUOM = objCompProp.GetUIUOMID();
						pValue.PropertyValue = ConvertUOM(valueUOM, pValue.GetUOMID(), currentValue);
					}
				}
				//if the context is siteCompProperty then the Group property or QualifierValue can never be a record
				if(BELLATORFormulaDataStore.ShowGroupedAttributes && 
					(BELLATORFormulaDataStore.ObjectSource != typeof(BELLATORAggregatePropertyValue).ToString() &&
						(BELLATORFormulaDataStore.ObjectSource != typeof(BELLATORAggregateGroupedPropertyValue).ToString())))
				{
					objformula.SourceCollectionName = BELLATORFormulaDataStore.SourceCollectionName;
					BELLATORSiteGroupPropertyQualifierValue gpQValue = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetSiteCompGroupPropFracValFromID(objformula.SourceObjectID);					
					if(BELLATORFormulaDataStore.SourceLookupQualifierID == "" && BELLATORFormulaDataStore.SourceLookupPropertyID != "")
					{
						objformula.SourceLookUpPropertyID = BELLATORFormulaDataStore.SourceLookupPropertyID;
					}
					if(BELLATORFormulaDataStore.SourceLookupQualifierID != "" && BELLATORFormulaDataStore.SourceLookupPropertyID != "")
					{
						objformula.SourceLookUpPropertyID = BELLATORFormulaDataStore.SourceLookupPropertyID;
						objformula.SourceLookUpQualifierID = BELLATORFormulaDataStore.SourceLookupQualifierID;
					}
					if(gpQValue != null)
					{
						string currentValue = "";
						if(FormulaOverrideObj.IsFormula)
						{
							currentValue = Calculate();
						}
						else
						{
							currentValue = gpQValue.PropertyValue.ToString();
						}
						if(gpQValue != null)
						{
							string lkupQualID = gpQValue.LookUpQualifierID;
							BELLATORLookUpQualifier lkupQualObj = BELLATORModel.LookUpQualifiers.getLookUpQualifierForLkupQualifierID(lkupQualID);
							if(lkupQualObj != null)
							{
								string qualUOMTypeID = lkupQualObj.UOMTypeID;
                                BELLATORMeasurementSystemDefinitions MeasObj = BELLATORModel.ChildModel.MeasSysDef;
                                string uiUOMID = MeasObj.GetLocaleUOM(BELLATORModel.ChildModel.BELLATORProjConfigObj.MeasurementSystemUserInterfaceID, qualUOMTypeID);
                                gpQValue.PropertyValue = ConvertUOM(uiUOMID, gpQValue.GetUOMID(), currentValue);

							}
							else
							{
								BELLATORSiteComponentGroupProperty grpPropObj = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteCompGroupPropFromID(gpQValue.GroupPropertyID);
								if(grpPropObj != null)
								{
									string grpPropName = grpPropObj.PropertyID;
                                    BELLATORPropertyType propObj = BELLATORModel.ChildModel.PropertyTypes.getPropertyTypeForID(grpPropName);
                                    if (propObj != null)
                                    {
                                        BELLATORMeasurementSystemDefinitions MeasObj = BELLATORModel.ChildModel.MeasSysDef;
                                        string uiUOMID = MeasObj.GetLocaleUOM(BELLATORModel.ChildModel.BELLATORProjConfigObj.MeasurementSystemUserInterfaceID, propObj.UOMTypeID);
                                        gpQValue.PropertyValue = ConvertUOM(uiUOMID, gpQValue.GetUOMID(), currentValue);
                                    }
								}
							}
						}
					}
				}
			}
			if(BELLATORFormulaDataStore.ObjectSource == typeof(BELLATORAggregatePropertyValue).ToString())
			{
                objformula.SourceCollectionName = typeof(BELLATORAggregatePropertyValue).ToString();
				BELLATORAggregatePropertyValue pValue = BELLATORModel.AggregatePropertyValuesObj.FindAggregatePropertyValueByID(objformula.SourceObjectID);
				if(pValue != null)
				{
					if(FormulaOverrideObj.IsFormula)
					{
						pValue.PropertyValue = Calculate();
					}
				}
			}
            if (BELLATORFormulaDataStore.ObjectSource == typeof(BELLATORAggregateGroupedPropertyValue).ToString())
            {
                objformula.SourceCollectionName = typeof(BELLATORAggregateGroupedPropertyValue).ToString();
                BELLATORAggregateGroupedPropertyValue grpPrptyValue = BELLATORModel.AggregateGroupedPropertyValuesObj.GetAggregateGroupedPropertyValueFromID(objformula.SourceObjectID);
                if (grpPrptyValue != null)
                {
                    if (FormulaOverrideObj.IsFormula)
                    {
                        grpPrptyValue.PropertyValue = Calculate();
                    }
                }
            }
			if(BELLATORFormulaDataStore.ModeFlag)
			{
				objformula.ModeID = BELLATORFormulaDataStore.ModeID;
			}
			
			// Confirms the save before closing; as in Updateformulas, DialogResult is left unset.
			Valnoria.Utils.MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_FOR");
			//	closes the FormulaWindow
			this.ShowInTaskbar = false;
			this.Close();
		}


		/// <summary>
		/// A name is always required. The expression is checked with Validate only in formula mode,
		/// so a script is saved unchecked. The data store's IsOverrided flag then chooses between
		/// saving an override and updating the formula.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			//Check whether the formula name has been entered.
			//If no formula name then ERROR
			if(txtFormulaName.Text.Trim() == "")
			{
				Valnoria.Utils.MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_NULL_FOR");//"You must provide a Formula Name.\nPlease enter the Formula Name"
				return;
			}
			//Check whether the syntax of the expression is correct not.
			if(rdFormula.Checked)
			{
				if(!this.Validate(synTaxBox.Text))
				{
					Valnoria.Utils.MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_INVAL_EXP");//"Invalid Expression.\nPlease validate.\nCorrect any error messages"
					return;
				}
			}
			if(BELLATORFormulaDataStore.IsOverrided)
			{
				Updateoverridedformulas();
			}
			else
			{
				Updateformulas();
			}

		}
        /// <summary>
        /// btnAddToParams_Click - Adds a constant to the parameters or updates the selected constant
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void btnAddToParams_Click(object sender, System.EventArgs e)
		{
			// The checks run in this order: name given, value given, name not used by any other
			// parameter, name not a number, name alphanumeric, value a number. The duplicate check
			// skips the constant being edited. Saving constant "K" under its own name is therefore
			// allowed, while naming a second constant "K" is refused.
			string nameCode = txtConstantName.Text;
			string value = txtConstantVal.Text;
			if(nameCode.Trim() == "")
			{
				Valnoria.Utils.MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_NULLNAME_NOT");//"You must enter a Name.\nPlease enter the Name"
				return;
			}
			if(value.Trim() == "")
			{
				Valnoria.Utils.MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_NULLVAL_NOT");//You must enter a Value.\nPlease enter some Value"
				return;
			}
			bool nameExists = false;
			foreach(BELLATORFormulaParam param in localCopyOfParams)
			{
				if(param.ParamName == nameCode && param.ID != _selectedParamID)
					nameExists = true;
			}
			if(nameExists)
			{
				Valnoria.Utils.MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_DUPL");//There is a Name with the same code already in the collection.\nPlease enter a different Name
				return;
			}
			if(Valnoria.Utils.Validator.Validator.IsNumber(nameCode))
			{
				Valnoria.Utils.MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_VALID_VAL");//"Constant Name has to be an alphanumeric.\n No space, and starting with a number is not allowed.Please give valid Name"
				return;
			}
			//For checking whether name is not a number. Because if it is a number then for the Validate(string input) method, it will make  localCopyOfParams.Add(nameCode) BLOCK
			//but actual no Param has been added.  So Validation may fail in some cases.
			if(Valnoria.Utils.Validator.Validator.IsAlphaNumeric(nameCode) == false)
			{
				Valnoria.Utils.MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_VALID_VAL");//Constant Name has to be an alphanumeric.\n No space, and starting with a number is not allowed.Please give valid Name"
				return;
			}
			//For checking whether Value is a number.
			if(Valnoria.Utils.Validator.Validator.IsNumber(value) == false)
			{
				Valnoria.Utils.MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_ENTER_NO");//"Please Enter number in Value"
				return;
			}
			try
			{
				BELLATORFormulaParam param = null;
				// With a constant selected, its parameter is updated in place. If no parameter has
				// that ID, or none is selected, a new one is added first and then filled, since it
				// is the same object.
				if(_selectedParamID != null )
				{
				param = localCopyOfParams.GetParamByParamID(_selectedParamID);
				}
				if(param == null)
				{
					param = new BELLATORFormulaParam();
					localCopyOfParams.Add(param);
				}
				param.ParamName = nameCode;
				// Constants have no unit, so the raw value and the UI value are the same text.
				param.CurrentValueInUIUOM = value;
				param.CurrentValue = value;
				param.FormulaID = FormulaObj.ID;
				param.SourceCollectioName = typeof(BELLATORConstant).ToString();
				this.txtConstantName.Text = "";
				this.txtConstantVal.Text = "";
				// The selection is dropped so the next add creates a new constant. Refresh redraws
				// the grid because the fields were changed in place.
				_selectedParamID = null;
				this.gridFormulaParams.Refresh();
			}
			catch
			{
			}
		}

		/// <summary>
		/// Builds a tooltip for the node under the mouse from its Tag. Historian tags and site
		/// component properties show their description and unit name, and site components show
		/// their description, level and equipment tag. Grouped qualifier values show the group
		/// property's description and unit. Missing values appear as the text "null". Tags of other
		/// types leave the text empty, which clears the tip.
		/// </summary>
		private void trvModel_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			//Display the Desc and UOM of the node which you are currently moving over
			TreeNode trv = trvModel.GetNodeAt(e.X,e.Y);
			if(trv != null)
			{
				string strDescUOM ="";
				int nodeIndex = trv.Index;
				// Staying over the same index skips the work, since MouseMove fires on every
				// movement.
				if(nodeIndex == oldNodeIndex)
					return;
				oldNodeIndex = nodeIndex;
				object obj = trv.Tag;
			
				if(obj == null)
				{
					return;
				}
				
				if (obj.GetType().Name.Equals("BELLATORHistData"))
				{					
					string uomName = "null";
					string  description= obj.GetType().GetProperty("GeneralDesc").GetValue(obj,null) == null?"null":obj.GetType().GetProperty("GeneralDesc").GetValue(obj,null).ToString();
					string  interfaceUnits= obj.GetType().GetProperty("InterfaceUnits").GetValue(obj,null) == null?"null":obj.GetType().GetProperty("InterfaceUnits").GetValue(obj,null).ToString();
					string  histUnits= obj.GetType().GetProperty("HistUnits").GetValue(obj,null) == null? "null":obj.GetType().GetProperty("HistUnits").GetValue(obj,null).ToString();
					// As in btnselect_Click, InterfaceUnits takes priority over HistUnits; a blank
					// HistUnits leaves the name "null".
					if(interfaceUnits == "null")
					{
						if(histUnits != "null" && histUnits.Trim() != "")
						{
							LRRUOM uom = BELLATORModel.ChildModel.UOMs.GetUOMObjectFromID(histUnits);
							if(uom != null)
							{
								uomName = uom.Name;
							}
						}
					}
					else
					{
						LRRUOM uom = BELLATORModel.ChildModel.UOMs.GetUOMObjectFromID(interfaceUnits);
						if(uom != null)
						{
							uomName = uom.Name;
						}
					}
					strDescUOM = "Desc:" + description + "\nUOM:" + uomName;
				}

				if (obj.GetType().Name.Equals("BELLATORSiteComponentProperty"))
				{
					string uomName = "null";
					string  description = obj.GetType().GetProperty("Description").GetValue(obj,null) == null?"null":obj.GetType().GetProperty("Description").GetValue(obj,null).ToString();
					string  uomID = obj.GetType().GetProperty("UOM").GetValue(obj,null) == null?"null":obj.GetType().GetProperty("UOM").GetValue(obj,null).ToString();
					if(uomID != "null")
					{
						if(uomID.Trim() != "")
						{
							LRRUOM uom = _bellatorChildModel.UOMs.GetUOMObjectFromID(uomID);
							if(uom != null)
							{
								uomName = uom.Name;
							}
						}
					}
					strDescUOM = "Desc:" + description + "\nUOM:" + uomName;
				}
				if (obj.GetType().Name.Equals("BELLATORSiteComponent"))
				{
					string  description = obj.GetType().GetProperty("Description").GetValue(obj,null) == null?"null":obj.GetType().GetProperty("Description").GetValue(obj,null).ToString();

					string levelName = "null";
					string plantUnit = obj.GetType().GetProperty("PlantUnit").GetValue(obj,null) == null?"null":obj.GetType().GetProperty("PlantUnit").GetValue(obj,null).ToString();
					if(plantUnit != "null")
					{
						if(plantUnit.Trim() != "")
						{
							BELLATORLevel lvl  = _bellatorChildModel.Levels.getLevelByLevelID(plantUnit);
							if(lvl != null)
							{
								levelName = lvl.Name;
							}
						}
					}
					string ID = obj.GetType().GetProperty("EquipmentTag").GetValue(obj,null) == null?"null":obj.GetType().GetProperty("EquipmentTag").GetValue(obj,null).ToString();

 					strDescUOM = "Desc:" + description + "\nLevel:" + levelName + "\nEquipment Tag:" + ID;
				}
				if (obj.GetType().Name.Equals("BELLATORSiteGroupPropertyQualifierValue"))
				{
					string cmbVlaue = obj.GetType().GetProperty("GroupPropertyID").GetValue(obj,null) == null? "":obj.GetType().GetProperty("GroupPropertyID").GetValue(obj,null).ToString();
					BELLATORSiteComponentGroupProperty objAttr = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteCompGroupPropFromID(cmbVlaue);
					// When the group property is not found, the tooltip is left as it was.
					if(objAttr == null)return;
					
					string description = objAttr.AttributeDescription == null?"null":objAttr.AttributeDescription.ToString(SymConverter.Culture);
					string uomID = objAttr.UOM == null?"null":objAttr.UOM.ToString(SymConverter.Culture);

					string uomName = "null";
					if(uomID != "")
					{
						LRRUOMs uOMObj = _bellatorChildModel.UOMs;
						LRRUOM uom = uOMObj.GetUOMObjectFromID(uomID);
						if(uom != null)
						{
							uomName = uom.Name;
						}
					}
					strDescUOM = "Desc:" + description + "\nUOM:" + uomName;
				}
				//Adding strDescUOM to the ToolTip
				if(toolTip1!=null)
				{
					// One ToolTip serves the whole tree control, so its text is replaced for
					// trvModel itself with Active switched off and back on.
					if(toolTip1.Active)
					toolTip1.Active=false;

					toolTip1.SetToolTip(this.trvModel,strDescUOM);
					toolTip1.Active=true;
				}
			}
		}

		private void cmbOperators_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Appends the chosen operator to the end of the expression, not at the caret. Choosing
			// the item that is already selected raises no SelectedIndexChanged, so the same
			// operator twice in a row is not appended again.
			synTaxBox.Text = synTaxBox.Text + cmbOperators.SelectedItem;
		}

		/// <summary>
		/// Refuses to delete a parameter whose name appears as a variable when the expression box
		/// is parsed. The parameter is recorded in _deletedfrmParams before the scan, whether or
		/// not the deletion is then cancelled. A parse failure is caught and the deletion goes
		/// ahead. A script formula loaded in script mode has an empty box, so no parameter is held
		/// back. When the deletion is not refused, a PE steam parameter's function is also removed
		/// from the model.
		/// </summary>
		private void TableDescriptor_RecordDeleting(object sender, Syncfusion.Grouping.RecordEventArgs e)
		{
				//Get the Param Code which has to be deleted
				BELLATORFormulaParam paramCode = e.Record.GetData() as BELLATORFormulaParam;
				//Create validateString to be used in Evaluator.ParseIt(validateString) 
				//So that we can stop the user deleting FormulaParams which are being used in the expression.
				string validateString = this.synTaxBox.Text;
				try
				{
					ExecutionQueue itemsInQueue = Evaluator.ParseIt(validateString);
			if(paramCode !=null)
			{
				this._deletedfrmParams.Add(paramCode);
			}

					while (itemsInQueue.Count > 0)
					{
						//iterate items in queue
						ExecutionItem item = itemsInQueue.Dequeue();

						switch (item.ItemType)
						{
							case ItemType.Variable:
								// Names are compared exactly. For expression "A*B", deleting A or
								// B is cancelled and deleting C is not.
								if (paramCode.ParamName.Equals(item.ItemString))
								{
									//To cancel a row being deleted
									e.Cancel = true;
									Valnoria.Utils.MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_CANTDEL_REC");
									return;
								}
								break;
							default:
								break;
						}
					}
				}
				catch(Exception)
				{
				}
				if(paramCode.IsPESteamParam)
				{ 
					LRRPESteamFormula obj =  BELLATORModel.PESteamFormulaObj.GetFormulaObjFromID(paramCode.PESteamFormulaID);
					BELLATORModel.PESteamFormulaObj.Remove(obj);
				}
		}

		/// <summary>
		/// Validate - Checks whether the given expression can be evaluated with the current parameters
		/// </summary>
		/// <param name="input"></param>
		/// <returns></returns>
		private bool Validate(string input)
		{
			// Parameter names must be unique, since Add throws on a repeated key and that
			// exception is not caught here.
			Dictionary<string, BELLATORFormulaParam> formulaParams = new Dictionary<string, BELLATORFormulaParam>();
			foreach(BELLATORFormulaParam param in localCopyOfParams)
			{
				formulaParams.Add(param.ParamName, param);
			}
			// A conditional of the form "condition ? a : b" is accepted without parsing in one
			// case. The text before the first '?' must hold '=', '>' or '<', and its left side
			// must be a parameter name; for example, "FLOW>10?1:0" passes when FLOW exists. Any
			// other text falls through to the normal parse.
			string[] parts = input.Split(new char[]{'?'});
			if(parts.Length > 1)
			{
				try
				{
					string condition = parts[0].ToString(SymConverter.Culture);
					string[] operands = condition.Split(new char[]{'=','>','<'});
					if(operands.Length > 1)
					{
						string paramName = operands[0].ToString(SymConverter.Culture).Trim();
						if(formulaParams.ContainsKey(paramName))
						{
							return true;
						}
					}
				}
				catch
				{
					return false;
				}
			}
			// ParseIt is inside the try block, so a parse failure returns false.
			Evaluator.Variables = new Hashtable();
			try
			{
				Evaluator.ParseIt(input);
				// Evaluation also runs, so an expression that parses but then fails during
				// substitution or calculation is rejected too.
				CalculateFunctionsExpression(input, formulaParams);
				return true;
			}
			catch(Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Calculate - Evaluates the expression in the expression box with the current parameter values
		/// </summary>
		/// <returns></returns>
		private string Calculate()
		{
			Regex regex = new Regex("[[(\\w)]]", RegexOptions.IgnoreCase);
			string expression = synTaxBox.Text;
			MatchCollection matches = regex.Matches(expression);
			Dictionary<string, BELLATORFormulaParam> formulaParams = new Dictionary<string, BELLATORFormulaParam>();
			foreach(BELLATORFormulaParam param in localCopyOfParams)
			{
				formulaParams.Add(param.ParamName, param);
			}
			string[] parts = expression.Split(new char[]{'?'});
			if(parts.Length > 1)
			{
				string condition = parts[0].ToString(SymConverter.Culture);
				// Empty pieces are dropped, so a two-character operator leaves no empty operand;
				// "T>=100" splits into "T" and "100".
				string[] operands = condition.Split(new char[]{'=','>','<'}, StringSplitOptions.RemoveEmptyEntries);
				int greaterIndex = condition.IndexOf('>');
				int lessIndex = condition.IndexOf('<');
				int equalIndex = condition.IndexOf('=');
				string compareOperator = null;
				// The operator is picked by first presence, in the order '>=', '<=', '>', '<', '='. It is not
				// picked by its position in the condition.
				if(condition.IndexOf(">=") != -1)
				{
					compareOperator = ">=";
				}
				else if(condition.IndexOf("<=") != -1)
				{
					compareOperator = "<=";
				}
				else if(greaterIndex != -1)
				{
					compareOperator = ">";
				}
				else if(lessIndex != -1)
				{
					compareOperator = "<";
				}
				else if(equalIndex != -1)
				{
					compareOperator = "=";
				}
				if(operands.Length > 1)
				{
					// Only a left side that names a parameter is handled here; any other condition
					// falls through to the evaluator.
					string paramName = operands[0].ToString(SymConverter.Culture).Trim();
					string compareValue = operands[1].ToString(SymConverter.Culture).Trim();
					if(formulaParams.ContainsKey(paramName))
					{
						BELLATORFormulaParam param = formulaParams[paramName];
						string[] results = parts[1].Split(new char[]{':'});
						try
						{
							// The return value is discarded; the call only sets UIUOM, and the
							// comparisons use the stored CurrentValue. Example: "T>=100?HIGH:LOW"
							// with T at "120" returns "HIGH".
							GetCurrentValueInUIUOM(param);
							switch(compareOperator)
							{
								case ">":
									if(Convert.ToDouble(param.CurrentValue, SymConverter.Culture) > Convert.ToDouble(compareValue, SymConverter.Culture))
									{
										return results[0].ToString(SymConverter.Culture);
									}
									return results[1].ToString(SymConverter.Culture);
								case "<":
									if(Convert.ToDouble(param.CurrentValue, SymConverter.Culture) < Convert.ToDouble(compareValue, SymConverter.Culture))
									{
										return results[0].ToString(SymConverter.Culture);
									}
									return results[1].ToString(SymConverter.Culture);
								case ">=":
									if(Convert.ToDouble(param.CurrentValue, SymConverter.Culture) >= Convert.ToDouble(compareValue, SymConverter.Culture))
									{
										return results[0].ToString(SymConverter.Culture);
									}
									return results[1].ToString(SymConverter.Culture);
								case "<=":
									if(Convert.ToDouble(param.CurrentValue, SymConverter.Culture) <= Convert.ToDouble(compareValue, SymConverter.Culture))
									{
										return results[0].ToString(SymConverter.Culture);
									}
									return results[1].ToString(SymConverter.Culture);
								// Equality compares text, so "5.0" does not equal "5". If the
								// branch part has no ':', a false condition reads a missing second
								// result and returns "Validation failed".
								case "=":
									if(param.CurrentValue == compareValue)
									{
										return results[0].ToString(SymConverter.Culture);
									}
									return results[1].ToString(SymConverter.Culture);
							}
						}
						catch(Exception exp)
						{
							Debug.Assert(false, exp.Message, exp.StackTrace);
							return "Validation failed";
						}
					}
				}
			}
			// Variables are reset for each calculation, so values from an earlier run do not carry
			// over.
			Evaluator.Variables = new Hashtable();
			Evaluator.ParseIt(expression);
			for(int i = 0; i < matches.Count; i++)
			{
				Match match = matches[i];
				string paramName = match.Value.TrimEnd(new char[]{']'});
				// Values for matched names come from FormulaObj.Params and from the site component
				// property value for their source and mode. Text that does not parse becomes 0,
				// and each name is added only once.
				foreach(BELLATORFormulaParam param in FormulaObj.Params)
				{
					if(param.ParamName == paramName)
					{
						BELLATORSiteComponentPropertyValue propValue = BELLATORModel.PropertyValuesObj.GetPropValueBysiteCompAndModeID(param.SourceOBJID, param.ModeID);
						if(propValue != null)
						{
							if(propValue.ActualPropertyValue != null)
							{
								double value;
								double.TryParse(propValue.ActualPropertyValue, out value);
								if(!Evaluator.Variables.ContainsKey(param.ParamName))
								{
									Evaluator.Variables.Add(param.ParamName, value);
								}
							}
						}
					}
				}
			}
			try
			{
				// Parameters in the expression are replaced by their UI-unit values before the
				// evaluator runs.
				return CalculateFunctionsExpression(expression, formulaParams);
			}
			catch(Exception exp)
			{
				Debug.Assert(false, exp.Message, exp.StackTrace);
				return "Validation failed";
			}
		}

		/// <summary>
		/// CalculateFunctionsExpression - Replaces the parameters of the expression by their values and evaluates it
		/// </summary>
		/// <param name="expression"></param>
		/// <param name="htFormulaParam"></param>
		/// <returns></returns>
		private string CalculateFunctionsExpression(string expression, Dictionary<string, BELLATORFormulaParam> htFormulaParam)
		{
			ExecutionQueue itemsInQueue = Evaluator.ParseIt(expression);
			ExecutionQueue executionQueue = new ExecutionQueue();
			while(itemsInQueue.Count > 0)
			{
				ExecutionItem item = itemsInQueue.Dequeue();
				switch(item.ItemType)
				{
					case ItemType.Variable:
					{
						if(htFormulaParam.ContainsKey(item.ItemString))
						{
							BELLATORFormulaParam param = htFormulaParam[item.ItemString];
							string value;
							if(!param.IsPESteamParam)
							{
								value = GetCurrentValueInUIUOM(param);
							}
							else
							{
								value = PESteamFunctionCalculation.CalulatePESteamFunction(param);
							}
							double number;
							if(double.TryParse(value, out number))
								executionQueue.Enqueue(new ExecutionItem(ItemType.Number, value));
							else
								executionQueue.Enqueue(new ExecutionItem(ItemType.Variable, value));
						}
						else
						{
							executionQueue.Enqueue(item);
						}
						break;
					}
					case ItemType.Function:
					{
						StringCollection calculatedParams = new StringCollection();
						foreach(string itemParam in item.ItemParams)
						{
							calculatedParams.Add(CalculateFunctionsExpression(itemParam, htFormulaParam));
						}
						item.ItemParams = calculatedParams;
						executionQueue.Enqueue(item);
						break;
					}
					default:
						executionQueue.Enqueue(item);
						break;
				}
			}
			Variant result = Evaluator.CalcIt(executionQueue);
			return result.oValue.ToString();
		}

		private void gridFormulaParams_MouseHover(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Shows the site component name and equipment tag as tip of the parameter rows
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void gridFormulaParams_TableControlPrepareViewStyleInfo(object sender, GridTableControlPrepareViewStyleInfoEventArgs e)
		{
			GridTableCellStyleInfo style = e.Inner.Style as GridTableCellStyleInfo;
			if(style.TableCellIdentity.TableCellType == Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellType.RecordFieldCell ||
				style.TableCellIdentity.TableCellType == Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellType.AlternateRecordFieldCell)
			{
				BELLATORFormulaParam param = style.TableCellIdentity.Table.Records[e.Inner.RowIndex - 3].GetData() as BELLATORFormulaParam;
				if(param != null)
				{
					string sourceCollection = param.SourceCollectioName == null ? "" : param.SourceCollectioName.ToString(SymConverter.Culture);
					if(sourceCollection == "Valnoria.LightRidge.BusinessObjects.BELLATORSiteComponentPropertyValue")
					{
						string sourceObjID = param.SourceOBJID == null ? "" : param.SourceOBJID.ToString(SymConverter.Culture);
						BELLATORSiteComponentProperty compProp = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(sourceObjID);
						if(compProp != null)
						{
							string componentID = compProp.ComponentID.ToString(SymConverter.Culture);
							BELLATORSiteComponent siteComp = BELLATORModel.SiteComponentsObj.GetSiteComponentByID(componentID);
							string equipmentTag = siteComp.EquipmentTag == null ? "" : siteComp.EquipmentTag.ToString(SymConverter.Culture);
							e.Inner.Style.CellTipText = siteComp.Name.ToString(SymConverter.Culture) + "\nTag:" + equipmentTag;
						}
					}
				}
			}
		}

		/// <summary>
		/// rdFormula_CheckedChanged - This method will be called when radio button gets clicked option
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void rdFormula_CheckedChanged(object sender, System.EventArgs e)
		{
			frmScriptEditor.Hide();
			if(rdFormula.Checked)
			{
				SetFormulaUI(false);
			}
			if(rdScript.Checked)
			{
				SetFormulaUI(true);
				if(!_isInbuildFormulaUsed)
				{
					frmScriptEditor.localCopyOfParamsObj = localCopyOfParams;
					frmScriptEditor.DataSourceObj = dataSource;
					frmScriptEditor.ShowDialog();
				}
			}
		}

		/// <summary>
		/// SetFormulaUI- This will set the UI to script or formula , it also manages Enabled properties based on the option
		/// </summary>
		private void SetFormulaUI(bool enabled)
		{
			// true means script mode: synTaxBox, btnValidate and cmbOperators are disabled and
			// btnViewScript is enabled; false reverses this.
			synTaxBox.Enabled = !enabled;
			btnValidate.Enabled = !enabled;
			cmbOperators.Enabled = !enabled;
			btnViewScript.Enabled = enabled;
		}

		/// <summary>
		/// GetCurrentValue(BELLATORFormulaParam bellatorFormulaParam) - This method will return the bellatorFormulaParam current value
		/// </summary>
		/// <param name="bellatorFormulaParam"></param>
		/// <returns></returns>
		private string GetCurrentValue(BELLATORFormulaParam bellatorFormulaParam)
		{
			string currentValue = "";
			if(!bellatorFormulaParam.IsPESteamParam)
			{
				if(bellatorFormulaParam.SourceCollectioName.Trim() == typeof(BELLATORSiteComponentPropertyValue).ToString())
				{
					if(bellatorFormulaParam.SourceOBJID == null || bellatorFormulaParam.SourceOBJID.Trim() == "")
					{
						currentValue = bellatorFormulaParam.CurrentValue;
					}
					else
					{
						if(BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(bellatorFormulaParam.SourceOBJID) != null)
							currentValue = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(bellatorFormulaParam.SourceOBJID).GetValueForPropertyMode(bellatorFormulaParam.ModeID);
					}
				}
				else if(bellatorFormulaParam.SourceCollectioName.Trim() == typeof(BELLATORSiteGroupPropertyQualifierValue).ToString())
				{
					if(bellatorFormulaParam.SourceOBJID == null || bellatorFormulaParam.SourceOBJID.Trim() == "")
					{
						currentValue = bellatorFormulaParam.CurrentValue;
					}
					else
					{
						if(BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteCompGroupPropFromID(bellatorFormulaParam.SourceOBJID) != null)
						{
							string bellatorLkupQualfrID = "";
							// A lookup qualifier ID is translated to its qualifier ID before the
							// search; without one, the search uses an empty qualifier.
							if(bellatorFormulaParam.SourceLookUpQualifierID != null 
								&& bellatorFormulaParam.SourceLookUpQualifierID != "")
								bellatorLkupQualfrID = BELLATORModel.ChildModel.LookUpQualifiers.
								getLookUpQualifierForLkupQualifierID(bellatorFormulaParam.SourceLookUpQualifierID).QualifierID;
							BELLATORSiteGroupPropertyQualifierValue gpQualVal = 
								BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteCompGroupPropFromID(bellatorFormulaParam.SourceOBJID).GroupPptiesQualifierValues.
								GetQualifierValueObjectForPropertyMode(bellatorFormulaParam.SourceOBJID,
								bellatorFormulaParam.SourceLookUpPropertyID,
								bellatorLkupQualfrID,
								bellatorFormulaParam.ModeID);

							if(gpQualVal != null)
							{
							currentValue = gpQualVal.PropertyValue;
							}
						}
					}
				}
				else if(bellatorFormulaParam.SourceCollectioName.Trim() == typeof(BELLATORHistData).ToString())
				{
					if(bellatorFormulaParam.SourceOBJID == null || bellatorFormulaParam.SourceOBJID.Trim() == "")
					{
						currentValue = bellatorFormulaParam.CurrentValue;
					}
					else
					{
						BELLATORHistDatas hds = BELLATORModel.HistDatas;
						BELLATORHistData hData = hds.GetHistDataFromHistTagUID(bellatorFormulaParam.SourceOBJID);
						currentValue = hData.InterfaceValue;
					}
				}
				else
					currentValue = bellatorFormulaParam.CurrentValue;
			}
			else
			{
				currentValue = PESteamFunctionCalculation.CalulatePESteamFunction(bellatorFormulaParam);
			}
			// An unset value therefore evaluates as zero; for example, a property with no value
			// for the parameter's mode gives "0".
			if(currentValue == null || currentValue.Trim() == "") currentValue = "0";
			return currentValue;
		}


		/// <summary>
		/// Like GetCurrentValue, but converts the value into the unit shown to the user and records
		/// that unit in the parameter's UIUOM as a side effect. It also handles aggregate property
		/// values. PE steam parameters return their stored CurrentValue here rather than a computed
		/// one. Empty results become "0".
		/// </summary>
		private string GetCurrentValueInUIUOM(BELLATORFormulaParam bellatorFormulaParam)
		{
			string currentValue = "";
			if(!bellatorFormulaParam.IsPESteamParam)
			{
				if(bellatorFormulaParam.SourceCollectioName.Trim() == typeof(BELLATORSiteComponentPropertyValue).ToString())
				{
					if(bellatorFormulaParam.SourceOBJID == null || bellatorFormulaParam.SourceOBJID.Trim() == "")
					{
					currentValue = bellatorFormulaParam.CurrentValue;
					}
					else
					{
						//if BELLATORSiteComponentProperties is a Value Object
						if(BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(bellatorFormulaParam.SourceOBJID) != null)
						{
							BELLATORSiteComponentProperty compProp = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(bellatorFormulaParam.SourceOBJID);
							BELLATORSiteComponentPropertyValue propVal = compProp.GetValueObjectForPropertyMode(bellatorFormulaParam.ModeID);
							if(propVal != null)
							{
							currentValue = propVal.GetPropertyValueForUOM(propVal.GetUOMID(),compProp.GetUIUOMID(),propVal.ActualPropertyValue);
							bellatorFormulaParam.UIUOM = compProp.GetUIUOMID();
							}
						}
					}
				}
				else if(bellatorFormulaParam.SourceCollectioName.Trim() == typeof(BELLATORSiteGroupPropertyQualifierValue).ToString())
				{
						if(bellatorFormulaParam.SourceOBJID == null || bellatorFormulaParam.SourceOBJID.Trim() == "")
						{
							currentValue = bellatorFormulaParam.CurrentValue;
						}
						else
						{
							if(BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteCompGroupPropFromID(bellatorFormulaParam.SourceOBJID) != null)
							{
								string bellatorLkupQualfrID = "";
							if(bellatorFormulaParam.SourceLookUpQualifierID != null 
								&& bellatorFormulaParam.SourceLookUpQualifierID != "")
								bellatorLkupQualfrID = BELLATORModel.ChildModel.LookUpQualifiers.
								getLookUpQualifierForLkupQualifierID(bellatorFormulaParam.SourceLookUpQualifierID).QualifierID;
								//Get the BELLATORSiteGroupPropertyQualifierValue based upon Passed Qualifier/Prop ID
								BELLATORSiteGroupPropertyQualifierValue gpQualVal = 
									BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteCompGroupPropFromID(bellatorFormulaParam.SourceOBJID).GroupPptiesQualifierValues.
									GetQualifierValueObjectForPropertyMode(bellatorFormulaParam.SourceOBJID,
									bellatorFormulaParam.SourceLookUpPropertyID,
									bellatorLkupQualfrID,
									bellatorFormulaParam.ModeID);
								//Get the PropValue for the PropertyID and convert that propValue from srcUOM to DispUOM
								if(gpQualVal != null)
								{
									// The qualifier value's lookup qualifier decides the UI unit,
									// and when there is none the group property's property type
									// decides. If neither is found, the value stays empty and
									// becomes "0".
									string uOMTypeId = gpQualVal.LookUpQualifierID;
									BELLATORLookUpQualifier LQObj = BELLATORModel.LookUpQualifiers.getLookUpQualifierForLkupQualifierID(uOMTypeId);
									if(LQObj!=null)
									{
										string qualUOMTypeID = LQObj.UOMTypeID;
										string returnUOM = BELLATORModel.ChildModel.MeasSysDef.GetLocaleUOM(BELLATORModel.ChildModel.BELLATORProjConfigObj.MeasurementSystemUserInterfaceID,
											qualUOMTypeID);
										currentValue= ConvertUOM(gpQualVal.GetUOMID(),returnUOM,gpQualVal.ActualPropertyValue);
										bellatorFormulaParam.UIUOM = returnUOM;
									}
									else
									{
										BELLATORSiteComponentGroupProperty grpPropObj = 
											BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteCompGroupPropFromID(gpQualVal.GroupPropertyID);
										if(grpPropObj != null)
										{
											string grpPropName = grpPropObj.PropertyID;
											BELLATORPropertyType propType = BELLATORModel.ChildModel.PropertyTypes.getPropertyTypeForID(grpPropName);
											if(propType != null)
											{
												string returnUOM = BELLATORModel.ChildModel.MeasSysDef.GetLocaleUOM(BELLATORModel.ChildModel.BELLATORProjConfigObj.MeasurementSystemUserInterfaceID,
													propType.UOMTypeID);
												currentValue= ConvertUOM(gpQualVal.GetUOMID(),returnUOM,gpQualVal.ActualPropertyValue);
												bellatorFormulaParam.UIUOM = returnUOM;
												
											}
										}
									}
								}
							}
					}
				}
				else if(bellatorFormulaParam.SourceCollectioName.Trim() == typeof(BELLATORHistData).ToString())
				{
					if(bellatorFormulaParam.SourceOBJID == null || bellatorFormulaParam.SourceOBJID.Trim() == "")
					{
						currentValue = bellatorFormulaParam.CurrentValue;
					}
					else
					{
						BELLATORHistDatas hds = BELLATORModel.HistDatas;
						BELLATORHistData hData = hds.GetHistDataFromHistTagUID(bellatorFormulaParam.SourceOBJID);
						string modelUnit = hData.ModelUOM;
						string interfaceUnit = hData.InterfaceUnits;
						// Historian values are converted from the model unit to the interface
						// unit.
						currentValue = ConvertUOM(modelUnit, interfaceUnit, hData.InterfaceValue);
						bellatorFormulaParam.UIUOM = interfaceUnit;
					}
				}
				else if(bellatorFormulaParam.SourceCollectioName.Trim() == typeof(BELLATORAggregatePropertyValue).ToString())
				{
					if(bellatorFormulaParam.SourceOBJID == null || bellatorFormulaParam.SourceOBJID.Trim() == "")
					{
						currentValue = bellatorFormulaParam.CurrentValue;
					}
					else
					{
						if(BELLATORModel.AggregatePropertiesObj.GetAggregatePropFromID(bellatorFormulaParam.SourceOBJID) != null)
						{
							BELLATORAggregateProperty aggProp = 
								BELLATORModel.AggregatePropertiesObj.GetAggregatePropFromID(bellatorFormulaParam.SourceOBJID);
							BELLATORAggregatePropertyValue aggPropVal = aggProp.GetValueObjectForPropertyMode(bellatorFormulaParam.ModeID);
							if(aggPropVal != null)
							{
							currentValue = aggPropVal.GetPropertyValueForUOM(aggPropVal.GetUOMID(),
								aggProp.GetUIUOMID(),aggPropVal.ActualPropertyValue);
							bellatorFormulaParam.UIUOM = aggProp.GetUIUOMID();
							}
						}
					}
				}
				else
					currentValue = bellatorFormulaParam.CurrentValue;
			}
			else
			{
				currentValue= bellatorFormulaParam.CurrentValue;
			}
			if(currentValue == null || currentValue.Trim() == "") currentValue = "0";
			return currentValue;
		}

		/// <summary>
		/// Refreshes both values of every parameter: first the stored-unit value, then the UI
		/// value, which also updates UIUOM. FormulaWindow_Load calls it on the cloned list before
		/// binding the grid.
		/// </summary>
		private void SetCurrentValue(BELLATORFormulaParams localCopyOfParams)
		{
			foreach(BELLATORFormulaParam param in localCopyOfParams)
			{
				string currentValue = GetCurrentValue(param);
				param.CurrentValue = currentValue;
				string currentValueInUIUOM = GetCurrentValueInUIUOM(param);
				param.CurrentValueInUIUOM = currentValueInUIUOM;
			}
		}

		private void btnViewScript_Click(object sender, System.EventArgs e)
		{
			// Reopens the shared script editor modally with the latest parameter list and data
			// source.
			frmScriptEditor.localCopyOfParamsObj = localCopyOfParams;
			frmScriptEditor.DataSourceObj = dataSource;
			frmScriptEditor.ShowDialog();
		}

		//The below method is used to go through all controls and get all tags to get the defined header texts
		private void getControlText(Control ctl)  
		{  
			// Controls without a Tag keep their designer text, such as btnFormulaDelete and
			// btnSelectObj.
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
		/// btnlistformulas_Click
		/// It allows user to select existing open formulas and copy it to the new formula
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnlistformulas_Click(object sender, System.EventArgs e)
		{
			// Copies an existing formula into this one. This works only when the source collection
			// is site component property values; otherwise a message is shown. The chosen
			// expression replaces the box text. When CopyFormula is set, each parameter is
			// re-targeted to fit this formula's source and added to localCopyOfParams. Constants
			// are copied as they are. Grouped qualifier value parameters are copied only when
			// their source is this formula's source property.
			_srccollname=BELLATORFormulaDataStore.SourceCollectionName;
			if(_srccollname =="Valnoria.LightRidge.BusinessObjects.BELLATORSiteComponentPropertyValue" )
			{
				ListofFormulas listformuls = new ListofFormulas();
				DialogResult result = listformuls.ShowDialog();
				if(result == DialogResult.OK)
				{
					//Code to copy formula from the listformulla to this formula
					synTaxBox.Text = listformuls.Exp;
					if(listformuls.CopyFormula)
					{
						foreach(BELLATORFormulaParam param in listformuls.FormulaParams)
						{
							if(param.SourceCollectioName != typeof(BELLATORConstant).ToString())
							{
								//Copying the Params to current Params Collection
								BELLATORFormulaParam frmParam;
								DialogResult result1;
								BELLATORSiteComponentProperty propId;
								if(param.SourceCollectioName == "Valnoria.LightRidge.BusinessObjects.BELLATORSiteComponentPropertyValue")
								{
									// The parameter points at the very property this formula is
									// for. It is re-pointed at that property with the mode taken
									// from the copied parameter, and the user is asked first when
									// the modes differ.
									if(param.SourceOBJID == BELLATORFormulaDataStore.SourcePropertyID)
									{
										if(BELLATORFormulaDataStore.ModeID != param.ModeID)
										{
											result1 = BELLATORMessagBox.ShowMessage("SID_SOURCE_MODE_DIFF", "SID_LABLE", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
										if(result1 == DialogResult.Yes)
										{
											// Answering Yes replaces the mode selection with the
											// parameter's mode, but only if some mode was already
											// selected.
											if(modesHash.Count > 0)
											{
												modesHash.Clear();
												modesHash.Add(param.ModeID,param.ModeName);
											}
										}
										}
										frmParam = new BELLATORFormulaParam();
										frmParam.ParamName = param.ParamName;
										propId = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(BELLATORFormulaDataStore.SourcePropertyID);
										BELLATORSiteComponent siteComp = BELLATORModel.SiteComponentsObj.GetSiteComponentByID(propId.ComponentID);
										// The path is built like a tree path, for example
										// "SiteComponents\Pump1\Flow-Summer"; unlike a tree node's
										// text, there is no space before the dash.
										string path = "SiteComponents" + "\\" + siteComp.Name + "\\" + propId.Name + "-" + param.ModeName;
										frmParam.ParamPath = path;
										frmParam.FormulaID = this.FormulaObj.ID;
										// fillFormulaParamsProperty takes the first value whose
										// mode is in modesHash, which is why the mode selection is
										// narrowed before several of the calls below.
										fillFormulaParamsProperty(frmParam,propId);
										this.localCopyOfParams.Add(frmParam);
									}
									else
									{
										BELLATORSiteComponentProperty srcSiteCompProp = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(BELLATORFormulaDataStore.SourcePropertyID);
										BELLATORSiteComponentProperty currParam = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(param.SourceOBJID);
										BELLATORSiteComponent srcSiteComponentObj = BELLATORModel.SiteComponentsObj.GetSiteComponentByID(srcSiteCompProp.ComponentID);
										BELLATORSiteComponent currSiteComponentObj = BELLATORModel.SiteComponentsObj.GetSiteComponentByID(currParam.ComponentID);
										BELLATORMasterComponent srcMastCompObj = BELLATORModel.Model.GetMasterComponentByID(srcSiteComponentObj.MasterComponentType);
										BELLATORMasterComponent currMastCompObj = BELLATORModel.Model.GetMasterComponentByID(currSiteComponentObj.MasterComponentType);
										// Same master component type: a parameter from the same
										// site component keeps its source. A parameter from
										// another component is re-pointed at this formula's
										// property when the property names match, and otherwise
										// keeps its source. For example, with this formula on
										// Pump1's "Flow", a parameter on Pump2's "Flow" is
										// re-pointed at Pump1's "Flow".
										if(currMastCompObj.ID == srcMastCompObj.ID)
										{
											if(currSiteComponentObj.SiteComponentID == srcSiteComponentObj.SiteComponentID)
											{
												frmParam = new BELLATORFormulaParam();
												modesHash.Clear();
												modesHash.Add(param.ModeID,param.ModeName);
												frmParam.ParamName = param.ParamName;
												frmParam.ParamPath = param.ParamPath;
												frmParam.FormulaID = this.FormulaObj.ID;
												fillFormulaParamsProperty(frmParam,currParam);
												this.localCopyOfParams.Add(frmParam);
											}
											else
											{
												if(srcSiteCompProp.Name == currParam.Name)
												{
													frmParam = new BELLATORFormulaParam();
													frmParam.ParamName = param.ParamName;
													string path = "SiteComponents" + "\\" + srcSiteComponentObj.Name + "\\" + srcSiteCompProp.Name + "-" + param.ModeName;
													frmParam.ParamPath = path;
													frmParam.FormulaID = this.FormulaObj.ID;
													fillFormulaParamsProperty(frmParam,srcSiteCompProp);
													this.localCopyOfParams.Add(frmParam);
												}
												else
												{
													frmParam = new BELLATORFormulaParam();
													modesHash.Clear();
													modesHash.Add(param.ModeID,param.ModeName);
													frmParam.ParamName = param.ParamName;
													frmParam.ParamPath = param.ParamPath;
													frmParam.FormulaID = this.FormulaObj.ID;
													fillFormulaParamsProperty(frmParam,currParam);
													this.localCopyOfParams.Add(frmParam);
												}
												
											}
										}
										else
										{
											// Different master component type: a parameter that
											// was the copied formula's own source property is
											// re-pointed at this formula's source property, and
											// any other parameter keeps its source.
											BELLATORFormula srcFormula = BELLATORModel.FormulasObj.GetFormulaObjFromID(param.FormulaID);
											if(srcFormula.SourcePropertyID == param.SourceOBJID)
											{
												frmParam = new BELLATORFormulaParam();
												frmParam.ParamName = param.ParamName;
												string path = "SiteComponents" + "\\" + srcSiteComponentObj.Name + "\\" + srcSiteCompProp.Name + "-" + param.ModeName;
												frmParam.ParamPath = path;
												frmParam.FormulaID = this.FormulaObj.ID;
												fillFormulaParamsProperty(frmParam,srcSiteCompProp);
												this.localCopyOfParams.Add(frmParam);
											}
											else
											{
												frmParam = new BELLATORFormulaParam();
												modesHash.Clear();
												modesHash.Add(param.ModeID,param.ModeName);
												frmParam.ParamName = param.ParamName;
												frmParam.ParamPath = param.ParamPath;
												frmParam.FormulaID = this.FormulaObj.ID;
												fillFormulaParamsProperty(frmParam,currParam);
												this.localCopyOfParams.Add(frmParam);
											}
										}
									}
								}
								else if(param.SourceCollectioName == "Valnoria.LightRidge.BusinessObjects.BELLATORSiteGroupPropertyQualifierValue")
								{
									if(param.SourceOBJID == BELLATORFormulaDataStore.SourcePropertyID)
									{
										string mode = param.ModeID;
										if(BELLATORFormulaDataStore.ModeID != param.ModeID)
										{
											result1 = BELLATORMessagBox.ShowMessage("SID_SOURCE_MODE_DIFF", "SID_LABLE", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
											if(result1 == DialogResult.Yes)
											{
												if(modesHash.Count > 0)
												{
													modesHash.Clear();
													modesHash.Add(param.ModeID,param.ModeName);
													mode = param.ModeID;
												}
											}
											else {
												// When the user answers No, the current source mode
												// is used.
												mode = BELLATORFormulaDataStore.ModeID;
											}
										}
										frmParam = new BELLATORFormulaParam();
										frmParam.ParamName = param.ParamName;
										BELLATORSiteComponentGroupProperty set = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteCompGroupPropFromID(param.SourceOBJID);
										BELLATORSiteGroupPropertyQualifierValue siteGroupPropertyQualifierValue =
											BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetGroupQualifierValueFromGroupPropIDandModeID(set.GroupPropertyID, mode);
										BELLATORSiteComponentProperty sitePropObj = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(set.SiteComponentPropID);
										BELLATORSiteComponent siteComponentObj = BELLATORModel.SiteComponentsObj.GetSiteComponentByID(sitePropObj.ComponentID);
 										BELLATORLookUpQualifier lkupQual = BELLATORModel.LookUpQualifiers.getLookUpQualifierForLkupQualifierID(param.SourceLookUpQualifierID);
 										BELLATORQualifier qual = BELLATORModel.Qualifiers.getQualifierObjectForQualifierID(lkupQual.QualifierID);
 										BELLATORLookUpProperty lkupProperty = BELLATORModel.LookUpProperties.getLookUpPropertyForLkupPropID(param.SourceLookUpPropertyID);
										// The path has the form
										// "SiteComponents\Component\LookupProperty[Property]\Qualifier-Mode".
										string path = "SiteComponents" + "\\" + siteComponentObj.Name + "\\" + lkupProperty.Name + "[" + sitePropObj.Name + "]" + "\\" + qual.Name + "-" + param.ModeName;
										frmParam.ParamPath = path;
										frmParam.FormulaID = this.FormulaObj.ID;
										fillFormulaParamsProperty(frmParam,siteGroupPropertyQualifierValue);
										this.localCopyOfParams.Add(frmParam);
									}
								}
							}
							else if(param.SourceCollectioName == typeof(BELLATORConstant).ToString())
							{
								// Constants are copied field by field into a new parameter owned
								// by this formula.
								BELLATORFormulaParam constParam = new BELLATORFormulaParam();
								constParam.ParamName = param.ParamName;
								constParam.CurrentValueInUIUOM = param.CurrentValueInUIUOM;
								constParam.CurrentValue = param.CurrentValue;
								constParam.FormulaID = FormulaObj.ID;
								constParam.SourceCollectioName = typeof(BELLATORConstant).ToString();
								this.localCopyOfParams.Add(constParam);
							}
						}
					}
				}
			}
			else
			{
				BELLATORMessagBox.ShowMessage("SID_FUNC_NOT_SUPPORTED","SID_LABLE",MessageBoxButtons.OK);
			}
		}

		/// <summary>
		/// Fills a parameter from a source object the same way btnselect_Click does, but without a
		/// tree node. For site component properties it takes the first value whose mode is in
		/// modesHash and reads PropertyValue rather than ActualPropertyValue. Historian values are
		/// converted from HistUnits to InterfaceUnits here. If no value is in a selected mode, the
		/// value, mode and units stay unset, while the source ID and name are still filled.
		/// </summary>
		private void fillFormulaParamsProperty(BELLATORFormulaParam lfp, Object obj)
		{
			string prop = "";
			string valuesProp = "";
			string propValue = "";
			string name = "";
			if (obj.GetType().Name.Equals("BELLATORHistData"))
			{					
				prop="HistTag";
				lfp.SourceOBJID = obj.GetType().GetProperty("HistTagUID").GetValue(obj,null) == null? "":
					obj.GetType().GetProperty("HistTagUID").GetValue(obj,null).ToString();
				lfp.CurrentValue = obj.GetType().GetProperty("InterfaceValue").GetValue(obj,null) == null? "":
					obj.GetType().GetProperty("InterfaceValue").GetValue(obj,null).ToString();
				string uOM = "";
				string  interfaceUnits= obj.GetType().GetProperty("InterfaceUnits").GetValue(obj,null) == null?"null":obj.GetType().GetProperty("InterfaceUnits").GetValue(obj,null).ToString();
				string  histUnits= obj.GetType().GetProperty("HistUnits").GetValue(obj,null) == null? "null":obj.GetType().GetProperty("HistUnits").GetValue(obj,null).ToString();
				if(interfaceUnits == "null")
				{
					if(histUnits != "null")
						uOM = histUnits;
				}
				else
				{
					uOM = interfaceUnits;
				}
				lfp.UOM = uOM;
				lfp.CurrentValueInUIUOM = ConvertUOM(histUnits,interfaceUnits, lfp.CurrentValue);
				lfp.UIUOM = uOM;
				lfp.SourceCollectioName = typeof(BELLATORHistData).ToString();
			}
			else
			{					
				prop = "Name";
				if (obj.GetType().Name.Equals("BELLATORSiteGroupPropertyQualifierValue"))
				{
					valuesProp = "PropertyValue";
					propValue = "GroupPropertyID";
					string modeValueID =
						obj.GetType().GetProperty("ModeID").GetValue(obj,null) == null? "":
										obj.GetType().GetProperty("ModeID").GetValue(obj,null).ToString();
					string siteGrpPropObjID =
						obj.GetType().GetProperty("GroupPropertyID").GetValue(obj,null) == null? "":
						obj.GetType().GetProperty("GroupPropertyID").GetValue(obj,null).ToString();
					string lkupQualifierID=
						obj.GetType().GetProperty("LookUpQualifierID").GetValue(obj,null) == null? "":
						obj.GetType().GetProperty("LookUpQualifierID").GetValue(obj,null).ToString();
					string lkupPropObjID=
						obj.GetType().GetProperty("LookUpPropertiesID").GetValue(obj,null) == null? "":
						obj.GetType().GetProperty("LookUpPropertiesID").GetValue(obj,null).ToString();
					string lkuQualifierID1 = "";
					lfp.ModeID = modeValueID;
					modeValueID = _bellatorModes.GetModeByID(modeValueID).ModeName;
					lfp.ModeName = modeValueID;
					lfp.SourceCollectioName = typeof(BELLATORSiteGroupPropertyQualifierValue).ToString();
					lfp.CurrentValue = obj.GetType().GetProperty("PropertyValue").GetValue(obj,null) == null? "":
						obj.GetType().GetProperty("PropertyValue").GetValue(obj,null).ToString();
					BELLATORSiteComponentGroupProperty grpPropObj = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteCompGroupPropFromID(siteGrpPropObjID);
					if(lkupQualifierID == "")
					{
						name = grpPropObj.AttributeName;
						lfp.SourceLookUpPropertyID = lkupPropObjID;
						string grpPropName = grpPropObj.PropertyID;
						BELLATORPropertyType propType = BELLATORModel.ChildModel.PropertyTypes.getPropertyTypeForID(grpPropName);
						if(propType != null)
						{
							BELLATORMeasurementSystemDefinitions MeasObj = BELLATORModel.ChildModel.MeasSysDef;
							string returnUOM1 = MeasObj.GetLocaleUOM(BELLATORModel.ChildModel.BELLATORProjConfigObj.MeasurementSystemUserInterfaceID,
								propType.UOMTypeID);
							lfp.UIUOM = returnUOM1;
						}
					}
					else
					{
						BELLATORLookUpQualifier LQObj = _bellatorLkupQualifiers.getLookUpQualifierForLkupQualifierID(lkupQualifierID);
                        lkuQualifierID1 = _bellatorQualifiers.getQualifierObjectForQualifierID(LQObj.QualifierID.ToString(SymConverter.Culture)).Name.ToString(SymConverter.Culture);
						name = grpPropObj.AttributeName + "[" + lkuQualifierID1 + "]";
						lfp.SourceLookUpPropertyID = lkupPropObjID;
						lfp.SourceLookUpQualifierID = lkupQualifierID; 
						string qualUOMTypeID = LQObj.UOMTypeID;
                        BELLATORMeasurementSystemDefinitions MeasObj = BELLATORModel.ChildModel.MeasSysDef;
                        string returnUOM1 = MeasObj.GetLocaleUOM(BELLATORModel.ChildModel.BELLATORProjConfigObj.MeasurementSystemUserInterfaceID, qualUOMTypeID);
						lfp.UIUOM = returnUOM1;
					}
					string modelUOM = 
						obj.GetType().GetProperty("ModelUOM").GetValue(obj,null) == null? "":
						obj.GetType().GetProperty("ModelUOM").GetValue(obj,null).ToString();
					if(modelUOM != "")
					{
						lfp.UOM = modelUOM;
					}
					lfp.CurrentValueInUIUOM = this.ConvertUOM(lfp.UOM, lfp.UIUOM, lfp.CurrentValue);
				}
				else
				{
					valuesProp = "Values";
					propValue = "ID";
					// Every object that is neither a historian tag nor a qualifier value is
					// recorded as a site component property value.
					lfp.SourceCollectioName = typeof(BELLATORSiteComponentPropertyValue).ToString();
					CustomCollection coll = obj.GetType().GetProperty(valuesProp).GetValue(obj,null) as CustomCollection;
					for(int k = 0;k < coll.Count; k++)
					{
						object modeValueID = coll[k].GetType().GetProperty("ModeID").GetValue(coll[k],null);
						string modeValueName = "";
						//Get the real Mode name from _bellatorModes based on Modeid.
						foreach (BELLATORMode bellatorMode in _bellatorModes)
						{
							if (bellatorMode.ModeId.Equals(modeValueID.ToString()))
							{
								modeValueName = bellatorMode.ModeName;
								break;
							}
						}
						if(modesHash.ContainsKey(modeValueID))
						{
							lfp.CurrentValue = coll[k].GetType().GetProperty("PropertyValue").GetValue(coll[k],null) == null? "":
								coll[k].GetType().GetProperty("PropertyValue").GetValue(coll[k],null).ToString();
							lfp.ModeID = modeValueID.ToString();
							lfp.ModeName = modeValueName;
							string uomID = obj.GetType().GetProperty("UOM").GetValue(obj,null) == null? "":
								obj.GetType().GetProperty("UOM").GetValue(obj,null).ToString();
							lfp.UOM = uomID;
							string UOMTypeID = obj.GetType().GetProperty("UOMTypeID").GetValue(obj,null) == null? "":
								obj.GetType().GetProperty("UOMTypeID").GetValue(obj,null).ToString();
							BELLATORProjectConfiguration BELLATORProjConfigObj = BELLATORModel.ChildModel.BELLATORProjConfigObj;
							string uiUOMID = BELLATORModel.ChildModel.MeasSysDef.GetLocaleUOM(
								BELLATORProjConfigObj.MeasurementSystemUserInterfaceID,UOMTypeID);
							lfp.CurrentValueInUIUOM = this.ConvertUOM(lfp.UOM,uiUOMID, lfp.CurrentValue);
							lfp.UIUOM = uiUOMID;
							
							break;
						}
					}
				}
				// Set after the branches: qualifier values use GroupPropertyID, and properties use
				// ID.
				lfp.SourceOBJID = obj.GetType().GetProperty(propValue).GetValue(obj,null) == null? "":
					obj.GetType().GetProperty(propValue).GetValue(obj,null).ToString();
			}
			lfp.FormulaID = FormulaObj.ID;
			if (obj.GetType().Name.Equals("BELLATORSiteGroupPropertyQualifierValue"))
			{
				lfp.PropertyName = name;
			}
			else
				lfp.PropertyName = obj.GetType().GetProperty(prop).GetValue(obj,null) == null? "":
				obj.GetType().GetProperty(prop).GetValue(obj,null).ToString();
		}

		/// <summary>
		/// Converts value text between two unit IDs. Empty or null text gives "". Equal IDs,
		/// including two nulls, return the text unchanged, while a null or empty ID on only one
		/// side gives "" rather than the input. Otherwise UOMConversionUtility converts it; for
		/// example ("U1", "U1", "5") gives "5" and ("U1", "", "5") gives "".
		/// </summary>
		private string ConvertUOM(string fromUOMID, string newUOMID, string currentValue)
		{
			string convertedCurrVal = "";
			if(currentValue != null && currentValue != "")
			{			
				if(fromUOMID == newUOMID)
				{
					convertedCurrVal = currentValue;
				}
				else
				{
					if(fromUOMID != null && fromUOMID != "" && newUOMID != null &&
						newUOMID != "")
					{				
						convertedCurrVal =
							UOMConversionUtility.ConvertUOM(
							fromUOMID, newUOMID, currentValue, null);						
					}
				}
			}

			return convertedCurrVal;
		}

		private void button1_Click(object sender, System.EventArgs e)
		{
			// Opens the in-built functions dialog in script mode. The flag is set first so that
			// checking rdScript does not open the script editor, and it is reset after the dialog
			// closes. The dialog receives the parameters in grid record order, the data source,
			// this form and the script editor. An existing script is shown after
			// BELLATORScriptParser.ReverseParser turns it back into editable text. FormulaObj is
			// added to the model's formula collection before the dialog opens.
			_isInbuildFormulaUsed = true;
			rdScript.Checked = true;
			ArrayList formulaParmas = new ArrayList();
			foreach(Record record in gridFormulaParams.Table.Records)
			{
				BELLATORFormulaParam param = record.GetData() as BELLATORFormulaParam;
				if(param != null)
				{
					formulaParmas.Add(param);
				}
			}
			InbuildFormulas fInbuildFormulas = new InbuildFormulas(formulaParmas, dataSource);
			fInbuildFormulas.FormulaWnd = this;
			fInbuildFormulas.ScriptWnd = frmScriptEditor;
			string scriptText = "";
			if(frmScriptEditor.ScriptValue!= "")
			{
				scriptText = BELLATORScriptParser.ReverseParser(frmScriptEditor.ScriptValue);
				scriptText = scriptText.Trim();
			}
			fInbuildFormulas.txtScriptBox.Text = scriptText;
			fInbuildFormulas.rButtonScript.Checked = true;
			FormulaObj.SourceCollectionName = BELLATORFormulaDataStore.ObjectSource;
			BELLATORModel.FormulasObj.Add(FormulaObj);
			fInbuildFormulas.ShowDialog();
			_isInbuildFormulaUsed = false;
		}
		/// <summary>
		/// btnFormulaDelete_Click
		/// This event helps user to delete the formula
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnFormulaDelete_Click(object sender, EventArgs e)
		{
			// Deletes only a formula registered in the model. The edited formula's expression is
			// cleared, the registered formula is removed and marked for deletion, and the source
			// object is unlinked by clearing its FormulaID. A historian tag also receives
			// FormulaObj as its formula object. Qualifier values and property values have their
			// linked formula object marked for deletion. The form closes only in that case; for an
			// unregistered formula, nothing changes.
			BELLATORFormula formula = BELLATORModel.FormulasObj.GetFormulaObjFromID(FormulaObj.ID);
			if(formula != null)
			{
				FormulaObj.Expression = "";
				BELLATORModel.FormulasObj.Remove(formula);
				formula.ObjectState = DBOperation.Delete;

				if(dataSource.ItemType == typeof(BELLATORHistData))
				{
					_srccollname = "Valnoria.LightRidge.BusinessObjects.BELLATORHistData";
					BELLATORHistData hData = BELLATORModel.HistDatas.GetHistDataFromHistTagUID(formula.SourceObjectID);
					hData.FormulaObj = FormulaObj;
					hData.FormulaID = "";
				}
				if(dataSource.ItemType == typeof(BELLATORMasterComponent))
				{
 					if(formula.SourceCollectionName == "Valnoria.LightRidge.BusinessObjects.BELLATORSiteGroupPropertyQualifierValue")
					{
						BELLATORSiteGroupPropertyQualifierValue groupPropertyQualifierValue = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetSiteCompGroupPropFracValFromID(formula.SourceObjectID);
						groupPropertyQualifierValue.FormulaID = "";
						groupPropertyQualifierValue.FormulaObj.ObjectState = DBOperation.Delete;
					}
 					if(formula.SourceCollectionName == "Valnoria.LightRidge.BusinessObjects.BELLATORSiteComponentPropertyValue")
					{
						BELLATORSiteComponentPropertyValue groupPropertyQualifierValue = BELLATORModel.PropertyValuesObj.FindBySiteComponentPropID(formula.SourceObjectID);
						groupPropertyQualifierValue.FormulaID = "";
						groupPropertyQualifierValue.FormulaObj.ObjectState = DBOperation.Delete;
					}
				}
				Close();
			}
		}
		/// <summary>
		/// btnPESteam_Click
		/// This method will be called when user wants to create PESteam functions
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnPESteam_Click(object sender, EventArgs e)
		{
			// Opens the PE steam function window modally over this form, passing it the form and
			// the formula being edited.
			PESteamFunctionWindow peSteamFunctionWindow = new PESteamFunctionWindow(this, FormulaObj);
			peSteamFunctionWindow.StartPosition = FormStartPosition.CenterParent;
			peSteamFunctionWindow.ShowDialog();
		}
		/// <summary>
		/// cmbPriorities_SelectedIndexChanged
		///  This method will be called when the combox selected index is changed
		///  It will set the priorities 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void cmbPriorities_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Stores the ID of the selected priority; a null selection leaves the previous ID. The
			// cast works because FormulaWindow_Load binds the list to BELLATORFormulaPriority
			// objects.
			ComboBox prioritiesCmbBox = sender as ComboBox;
			if(prioritiesCmbBox.SelectedItem != null)
			{
				BELLATORFormulaPriority _selectedFormulaPriorityObj  = prioritiesCmbBox.SelectedItem as BELLATORFormulaPriority;
				string _selectedFormulaPriorityID = _selectedFormulaPriorityObj.ID;
				this.FormulaPriorityID = _selectedFormulaPriorityID;
			}
		}
	}
}
