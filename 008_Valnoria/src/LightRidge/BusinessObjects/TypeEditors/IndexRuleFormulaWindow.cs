/*
 * A Windows Forms dialog that edits a BELLATORFormula: its name, its description, its expression
 * text and the named parameters that the expression refers to. On Load it builds a tree of the
 * source component's properties, fills the text boxes from FormulaObj and binds a grid to the
 * result of FormulaObj.Params.Clone(), held in localCopyOfParams. The user picks a leaf in the
 * tree, types a short code and presses >> to add a parameter tied to that property. Selecting a
 * grid row selects the matching tree node. Deleting a row is refused while the expression still
 * uses that parameter's name, and only OK writes the edits back to the model and to FormulaObj.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Syncfusion.Grouping;
using Fenvevel.Evaluator;
using Valnoria.Utils.MessageDispatcher;
using Valnoria.Utils.Validator;
using HeaderDispatcher = Valnoria.Utils.HeaderDispatcher;

namespace Valnoria.LightRidge.BusinessObjects.TypeEditors
{
    /// <summary>
    /// Class to create Formulas.
    /// </summary>
    public class IndexRuleFormulaWindow : Form
    {
        #region Designer variables
        private Panel panel1;
        private Panel TreePanel;
        private TreeView treeView1;
        private Splitter splitter1;
        private Label lblFormulaName;
        private TextBox txtFormulaDescription;
        private TextBox txtFormulaName;
        private Label label1;
        private Button btnCancel;
        private Panel panel4;
        /// <summary>
        /// Holds the expression text in upper case; it is parsed again each time a parameter row is
        /// deleted.
        /// </summary>
        private TextBox synTaxBox;
        private Label lblExpression;
        private Panel GridPanel;
        private GroupBox groupBox1;
        private Panel panel3;
        /// <summary>
        /// Holds the code for a new parameter name, forced to upper case and limited to 4
        /// characters, so "ab1" is entered as "AB1".
        /// </summary>
        private TextBox txtCode;
        private Button btnSelectObj;
        private GridGroupingControl gridFormulaParams;
        private ComboBox cmbOperators;
        private Label lblOperators;
        private Button btnOK;
        #endregion

        /// <summary>
        /// keep the otiginal 
        /// </summary>
        private BELLATORFormulaParams localCopyOfParams;
        /// <summary>
        /// Formula being edited; Load reads from it and OK writes into it, so it must be set before
        /// the form is shown.
        /// </summary>
        private BELLATORFormula formulaObj;
        /// <summary>
        /// The leaf node that is currently highlighted in blue, or null after a node with children
        /// is selected; btnSelectObj_Click builds the new parameter from it.
        /// </summary>
        private TreeNode prevSelNode = null;
        /// <summary>
        /// Maps a property's PropID to its tree node, so that a grid row's SourceOBJID can find the
        /// node to select.
        /// </summary>
        private Dictionary<string, TreeNode> nodeObjects = new Dictionary<string, TreeNode>();

        /// <summary>
        /// Constructor.
        /// </summary>
        public IndexRuleFormulaWindow()
        {
            // This constructor leaves formulaObj null and does not call getControlText, so
            // FormulaObj must be assigned before Load, and tagged controls keep their designer
            // text.
            InitializeComponent();
        }

        /// <summary>
        /// Initializing the Formula with Parameters.
        /// </summary>
        /// <param name="formula">Formula Object</param>
        public IndexRuleFormulaWindow(BELLATORFormula formula)
        {
            InitializeComponent();
            // Must follow InitializeComponent, because the Tag keys it reads are assigned there.
            this.getControlText(this);
            // An empty placeholder; Load replaces it with the clone of the formula's parameters.
            this.localCopyOfParams = new BELLATORFormulaParams();
            this.formulaObj = formula;
        }

        /// <summary>
        /// Initialize the Formula Tree View
        /// </summary>
        private void InitializeTreeView()
        {
            // The root comes from BELLATORFormulaDataStore.SourceObjectID, not from formulaObj, so
            // that store must already point at the source property when the form loads.
            BELLATORMasterProperty mproperty = BELLATORModel.MasterComponentPropertiesObj.GetMasterPropertyByID(BELLATORFormulaDataStore.SourceObjectID);
            string propID = mproperty.PropID;
            BELLATORMasterComponent mComp = BELLATORModel.Model.GetMasterComponentByID(mproperty.ComponentID);
            TreeNode rootNode = new TreeNode(mComp.ComponentName);
            rootNode.Expand();
            BELLATORMasterProperties properties = BELLATORModel.MasterComponentPropertiesObj.GetMasterPropertiesByType(mComp.ID);
            if (properties.Count > 0)
            {
                // Only properties whose Type equals "1" become leaves; other properties of the
                // component are left out of the tree.
                foreach (BELLATORMasterProperty childProp in properties)
                {
                    if (childProp.Type == "1")
                    {
                        TreeNode node = new TreeNode(childProp.Name);
                        node.Tag = childProp;
                        // A PropID that appears twice makes Dictionary.Add throw, and because this
                        // runs inside Load, the exception is not caught here.
                        this.nodeObjects.Add(childProp.PropID, node);
                        rootNode.Nodes.Add(node);
                    }
                }
            }
            // If no property qualifies, the root has no children and is itself a leaf, so
            // selecting it sets prevSelNode to a node whose Tag is null.
            this.treeView1.Nodes.Add(rootNode);
        }

        /// <summary>
        /// Text capturing from the Header Text
        /// </summary>
        /// <param name="ctl">Control Object</param>
        private void getControlText(Control ctl)
        {
            //Set Text Value for the control.
            if (ctl.Tag != null)
            {
                // A control's Tag string is used as the key for its display text, for example
                // lblFormulaName's Tag "SID_FORMULANAME".
                ctl.Text = Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString(ctl.Tag.ToString());
            }
            //Set the Text value for Child Conrol Objects if any.
            foreach (Control c in ctl.Controls)
            {
                // Recurses depth-first, so nested controls such as the buttons inside panel4 are
                // reached through their parent panels.
                this.getControlText(c);
            }
        }

        #region Designer generated Code

        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblFormulaName = new System.Windows.Forms.Label();
            this.txtFormulaDescription = new System.Windows.Forms.TextBox();
            this.txtFormulaName = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.TreePanel = new System.Windows.Forms.Panel();
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.panel4 = new System.Windows.Forms.Panel();
            this.cmbOperators = new System.Windows.Forms.ComboBox();
            this.lblOperators = new System.Windows.Forms.Label();
            this.synTaxBox = new System.Windows.Forms.TextBox();
            this.lblExpression = new System.Windows.Forms.Label();
            this.GridPanel = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.gridFormulaParams = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
            this.panel3 = new System.Windows.Forms.Panel();
            this.txtCode = new System.Windows.Forms.TextBox();
            this.btnSelectObj = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.TreePanel.SuspendLayout();
            this.panel4.SuspendLayout();
            this.GridPanel.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridFormulaParams)).BeginInit();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lblFormulaName);
            this.panel1.Controls.Add(this.txtFormulaDescription);
            this.panel1.Controls.Add(this.txtFormulaName);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(168, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(445, 70);
            this.panel1.TabIndex = 0;
            // 
            // lblFormulaName
            // 
            this.lblFormulaName.Location = new System.Drawing.Point(12, 6);
            this.lblFormulaName.Name = "lblFormulaName";
            this.lblFormulaName.Size = new System.Drawing.Size(100, 16);
            this.lblFormulaName.TabIndex = 10;
            this.lblFormulaName.Tag = "SID_FORMULANAME";
            // 
            // txtFormulaDescription
            // 
            this.txtFormulaDescription.Location = new System.Drawing.Point(124, 33);
            this.txtFormulaDescription.Name = "txtFormulaDescription";
            this.txtFormulaDescription.Size = new System.Drawing.Size(192, 20);
            this.txtFormulaDescription.TabIndex = 9;
            // 
            // txtFormulaName
            // 
            this.txtFormulaName.Location = new System.Drawing.Point(124, 7);
            this.txtFormulaName.Name = "txtFormulaName";
            this.txtFormulaName.Size = new System.Drawing.Size(152, 20);
            this.txtFormulaName.TabIndex = 8;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(10, 30);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(112, 23);
            this.label1.TabIndex = 11;
            this.label1.Tag = "SID_FORMULA_DESC";
            // 
            // TreePanel
            // 
            this.TreePanel.Controls.Add(this.treeView1);
            this.TreePanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.TreePanel.Location = new System.Drawing.Point(0, 0);
            this.TreePanel.Name = "TreePanel";
            this.TreePanel.Size = new System.Drawing.Size(165, 385);
            this.TreePanel.TabIndex = 1;
            // 
            // treeView1
            // 
            this.treeView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView1.Location = new System.Drawing.Point(0, 0);
            this.treeView1.Name = "treeView1";
            this.treeView1.Size = new System.Drawing.Size(165, 385);
            this.treeView1.TabIndex = 2;
            this.treeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterSelect);
            // 
            // splitter1
            // 
            this.splitter1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.splitter1.Location = new System.Drawing.Point(165, 0);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(3, 385);
            this.splitter1.TabIndex = 2;
            this.splitter1.TabStop = false;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(358, 35);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 11;
            this.btnCancel.Tag = "SID_CANCEL";
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(279, 35);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 10;
            this.btnOK.Tag = "SID_OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.cmbOperators);
            this.panel4.Controls.Add(this.lblOperators);
            this.panel4.Controls.Add(this.synTaxBox);
            this.panel4.Controls.Add(this.lblExpression);
            this.panel4.Controls.Add(this.btnOK);
            this.panel4.Controls.Add(this.btnCancel);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel4.Location = new System.Drawing.Point(168, 311);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(445, 74);
            this.panel4.TabIndex = 12;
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
            this.cmbOperators.Location = new System.Drawing.Point(113, 40);
            this.cmbOperators.Name = "cmbOperators";
            this.cmbOperators.Size = new System.Drawing.Size(144, 21);
            this.cmbOperators.TabIndex = 29;
            this.cmbOperators.SelectedIndexChanged += new System.EventHandler(this.cmbOperators_SelectedIndexChanged);
            // 
            // lblOperators
            // 
            this.lblOperators.Location = new System.Drawing.Point(9, 40);
            this.lblOperators.Name = "lblOperators";
            this.lblOperators.Size = new System.Drawing.Size(96, 32);
            this.lblOperators.TabIndex = 28;
            this.lblOperators.Tag = "SID_LIS_OPERATORS";
            // 
            // synTaxBox
            // 
            this.synTaxBox.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.synTaxBox.Location = new System.Drawing.Point(111, 9);
            this.synTaxBox.Name = "synTaxBox";
            this.synTaxBox.Size = new System.Drawing.Size(322, 20);
            this.synTaxBox.TabIndex = 27;
            // 
            // lblExpression
            // 
            this.lblExpression.Location = new System.Drawing.Point(9, 12);
            this.lblExpression.Name = "lblExpression";
            this.lblExpression.Size = new System.Drawing.Size(96, 16);
            this.lblExpression.TabIndex = 26;
            this.lblExpression.Tag = "SID_EXPRESSION";
            // 
            // GridPanel
            // 
            this.GridPanel.Controls.Add(this.groupBox1);
            this.GridPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GridPanel.Location = new System.Drawing.Point(168, 70);
            this.GridPanel.Name = "GridPanel";
            this.GridPanel.Size = new System.Drawing.Size(445, 241);
            this.GridPanel.TabIndex = 13;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.gridFormulaParams);
            this.groupBox1.Controls.Add(this.panel3);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(445, 241);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            // 
            // gridFormulaParams
            // 
            this.gridFormulaParams.BackColor = System.Drawing.SystemColors.Window;
            this.gridFormulaParams.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.gridFormulaParams.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridFormulaParams.Location = new System.Drawing.Point(89, 16);
            this.gridFormulaParams.Name = "gridFormulaParams";
            ((Syncfusion.Windows.Forms.Grid.Grouping.GridTableDescriptor)(this.gridFormulaParams.TableDescriptor)).AllowNew = false;
            this.gridFormulaParams.TableOptions.AllowSelection = Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Row | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Column | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Cell | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Multiple | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Shift | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Keyboard | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.MixRangeType | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.AlphaBlend;
            this.gridFormulaParams.Size = new System.Drawing.Size(353, 222);
            this.gridFormulaParams.TabIndex = 5;
            this.gridFormulaParams.ThemesEnabled = false;
            this.gridFormulaParams.CurrentRecordContextChange += new Syncfusion.Grouping.CurrentRecordContextChangeEventHandler(this.gridFormulaParams_CurrentRecordContextChange);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.txtCode);
            this.panel3.Controls.Add(this.btnSelectObj);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel3.Location = new System.Drawing.Point(3, 16);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(86, 222);
            this.panel3.TabIndex = 0;
            // 
            // txtCode
            // 
            this.txtCode.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtCode.Location = new System.Drawing.Point(12, 60);
            this.txtCode.MaxLength = 4;
            this.txtCode.Name = "txtCode";
            this.txtCode.Size = new System.Drawing.Size(56, 20);
            this.txtCode.TabIndex = 6;
            this.txtCode.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // btnSelectObj
            // 
            this.btnSelectObj.Location = new System.Drawing.Point(16, 86);
            this.btnSelectObj.Name = "btnSelectObj";
            this.btnSelectObj.Size = new System.Drawing.Size(48, 32);
            this.btnSelectObj.TabIndex = 7;
            this.btnSelectObj.Text = ">>";
            this.btnSelectObj.Click += new System.EventHandler(this.btnSelectObj_Click);
            // 
            // IndexRuleFormulaWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(613, 385);
            this.Controls.Add(this.GridPanel);
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.TreePanel);
            this.Name = "IndexRuleFormulaWindow";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "IndexRuleFormulaWindow";
            this.Load += new System.EventHandler(this.IndexRuleFormulaWindow_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.TreePanel.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.GridPanel.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridFormulaParams)).EndInit();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Getting/Setting the Fomula Object
        /// </summary>
        public BELLATORFormula FormulaObj
        {
            // Both Load and btnOK_Click go through this property rather than the field.
            get { return this.formulaObj; }
            set { this.formulaObj = value; }
        }

        /// <summary>
        /// Setting up the Grid and the Panel
        /// </summary>
        /// <param name="sender">Window</param>
        /// <param name="e">Click Arguements</param>
        private void IndexRuleFormulaWindow_Load(object sender, EventArgs e)
        {
            // Runs before the grid is bound, so nodeObjects is filled before any row-change event
            // looks a node up.
            this.InitializeTreeView();
            this.txtFormulaName.Text = this.FormulaObj.FormulaName;
            this.txtFormulaDescription.Text = this.FormulaObj.FormulaDescription;
            this.synTaxBox.Text = this.FormulaObj.Expression;
            // The grid edits the result of Clone(), not FormulaObj.Params, and btnOK_Click is the
            // only place that assigns it back; if Clone returns another type, the as cast yields
            // null.
            this.localCopyOfParams = this.FormulaObj.Params.Clone() as BELLATORFormulaParams;

            this.gridFormulaParams.Appearance.AnyHeaderCell.Font.Bold = true;
            this.gridFormulaParams.Appearance.AnyHeaderCell.Interior = new Syncfusion.Drawing.BrushInfo(SystemColors.InactiveCaptionText);


            this.gridFormulaParams.BackColor = System.Drawing.SystemColors.Window;
            this.gridFormulaParams.TableDescriptor.Appearance.AlternateRecordFieldCell.Interior = new Syncfusion.Drawing.BrushInfo(SystemColors.InactiveCaptionText);
            this.gridFormulaParams.TableDescriptor.Appearance.AnyHeaderCell.Interior = new Syncfusion.Drawing.BrushInfo(SystemColors.ControlLight);
            this.gridFormulaParams.TableDescriptor.Appearance.GroupCaptionCell.Font.Bold = true;
            this.gridFormulaParams.TableDescriptor.Appearance.GroupCaptionCell.Interior = new Syncfusion.Drawing.BrushInfo(Syncfusion.Drawing.PatternStyle.None, SystemColors.WindowText, Color.RoyalBlue);

            // The {RecordCount} token is left inside the localized caption for the grid to replace
            // with the row count.
            this.gridFormulaParams.TableDescriptor.TopLevelGroupOptions.CaptionText = Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_FORMULA_PARAMS") + ": {RecordCount} " + Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_ITEMS");

            this.gridFormulaParams.TableDescriptor.Appearance.GroupCaptionCell.TextColor = Color.White;

            // Hooks the check that blocks deleting a parameter which the current expression still
            // uses.
            this.gridFormulaParams.TableDescriptor.RecordDeleting += new RecordEventHandler(TableDescriptor_RecordDeleting);

            // Existing relations, columns and binding are cleared first, so the grid shows only
            // the three columns defined below when it is rebound.
            this.gridFormulaParams.TableDescriptor.Relations.Clear();
            this.gridFormulaParams.TableDescriptor.Columns.Clear();
            this.gridFormulaParams.DataSource = null;

            GridColumnDescriptor newDescriptor = new GridColumnDescriptor();
            newDescriptor.HeaderText = Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_PARAMNAME"); ;
            newDescriptor.MappingName = "ParamName";
            newDescriptor.AllowFilter = true;
            GridTableCellStyleInfo myStyle = newDescriptor.Appearance.GetStyle(GridTableCellType.AnyHeaderCell);
            myStyle.CellType = "Static";
            myStyle.BackColor = Color.LightGray;
            this.gridFormulaParams.TableDescriptor.Columns.Add(newDescriptor);

            newDescriptor = new GridColumnDescriptor();
            newDescriptor.HeaderText = Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_DESCRIPTION"); ;
            newDescriptor.MappingName = "Description";
            newDescriptor.AllowFilter = true;
            myStyle = newDescriptor.Appearance.GetStyle(GridTableCellType.AnyHeaderCell);
            myStyle.CellType = "Static";
            myStyle.BackColor = Color.LightGray;
            this.gridFormulaParams.TableDescriptor.Columns.Add(newDescriptor);

            newDescriptor = new GridColumnDescriptor();
            newDescriptor.HeaderText = Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_PROPERTNAME"); ;
            newDescriptor.MappingName = "PropertyName";
            newDescriptor.AllowFilter = true;
            myStyle = newDescriptor.Appearance.GetStyle(GridTableCellType.AnyHeaderCell);
            myStyle.CellType = "Static";
            myStyle.BackColor = Color.LightGray;
            this.gridFormulaParams.TableDescriptor.Columns.Add(newDescriptor);

            // Binding comes last, after the column descriptors, so the grid maps ParamName,
            // Description and PropertyName onto the properties of each parameter.
            this.gridFormulaParams.DataSource = this.localCopyOfParams;
        }

        /// <summary>
        /// Checking up the TableDescriptor Deleting operation
        /// </summary>
        /// <param name="sender">TableDescriptor</param>
        /// <param name="e">TableDescriptor Record Deletion</param>
        private void TableDescriptor_RecordDeleting(object sender, RecordEventArgs e)
        {
            BELLATORFormulaParam param = ((Element)e.Record).GetData() as BELLATORFormulaParam;
            string syntax = this.synTaxBox.Text;

            try
            {
                // Parsing uses the live text of synTaxBox, so an expression edited but not yet
                // saved still protects its parameters.
                ExecutionQueue queue = Fenvevel.Evaluator.Evaluator.ParseIt(syntax);
                ExecutionQueue tempQueue = new ExecutionQueue();

                // Drains the parsed queue item by item. For the expression "A1+B2", deleting
                // parameter "B2" meets a Variable item "B2", so the deletion is cancelled and a
                // message is shown.
                while (queue.Count > 0)
                {
                    ExecutionItem evalItem = queue.Dequeue();

                    switch (evalItem.ItemType)
                    {
                        //a parameter used in the expression cannot be removed.
                        case ItemType.Variable:
                            // The comparison is case-sensitive; both the code box and the
                            // expression box force upper case, so names typed in this form match.
                            if (param.ParamName.Equals(evalItem.ItemString))
                            {
                                e.Cancel = true;
                                BELLATORMessagBox.ShowMessage("SID_CANTDEL_REC");
                                return;
                            }
                            break;
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Event fired to select an object form the tree 
        /// </summary>
        /// <param name="sender">Tree View</param>
        /// <param name="e">TreeView Event</param>
        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Only a node without children can become a parameter source; it is shown in blue, and
            // the previous one goes back to black.
            if (e.Node.Nodes.Count == 0)
            {
                if (this.prevSelNode != null)
                {
                    this.prevSelNode.ForeColor = Color.Black;
                }
                e.Node.ForeColor = Color.Blue;
                this.prevSelNode = e.Node;
            }
            else
            {
                if (this.prevSelNode != null)
                {
                    this.prevSelNode.ForeColor = Color.Black;
                }
                // Selecting a node that has children clears the selection, so >> has no source
                // node until a leaf is chosen again.
                this.prevSelNode = null;
            }
        }

        /// <summary>
        /// Select the Object from the Tree
        /// </summary>
        /// <param name="sender">button</param>
        /// <param name="e">Button Click</param>
        private void btnSelectObj_Click(object sender, EventArgs e)
        {
            string param = this.txtCode.Text;
            // Checks run in this order: blank, already used, numeric, then not alphanumeric; the
            // first failure shows its message and stops.
            if (param.Trim() == "")
            {
                BELLATORMessagBox.ShowMessage("SID_NULL_NAM");
                return;
            }
            bool existed = false;
            foreach (BELLATORFormulaParam prm in this.localCopyOfParams)
            {
                // Compares exactly against every existing parameter name, so "A1" is refused once
                // any row already uses "A1".
                if (prm.ParamName == param)
                    existed = true;
            }
            if (existed)
            {
                BELLATORMessagBox.ShowMessage("SID_DUPL");
                return;
            }
            if (Validator.IsNumber(param))
            {
                BELLATORMessagBox.ShowMessage("SID_VALID_CODE");
                return;
            }
            if (!Validator.IsAlphaNumeric(param))
            {
                BELLATORMessagBox.ShowMessage("SID_VALID_CODE");
                return;
            }
            try
            {
                BELLATORFormulaParam obj = new BELLATORFormulaParam();
                obj.ParamName = param;

                // With no leaf selected, prevSelNode is null and this line throws; the catch below
                // swallows it, so nothing is added and the code box keeps its text.
                string selNodeObjPath = this.prevSelNode.FullPath;
                obj.ParamPath = selNodeObjPath;
                object nodeTag = this.prevSelNode.Tag;

                // A leaf whose Tag is not a BELLATORMasterProperty gives null here, and the read
                // of PropID then throws before Add, so again nothing is added.
                BELLATORMasterProperty selObjProperty = nodeTag as BELLATORMasterProperty;

                obj.SourceCollectioName = typeof(BELLATORMasterProperty).ToString();
                obj.FormulaID = this.FormulaObj.ID;
                // ParamPath and SourcePropetyName both get FullPath, which is the root text, the
                // TreeView path separator, then the leaf text.
                obj.SourcePropetyName = this.prevSelNode.FullPath;
                obj.SourceOBJID = selObjProperty.PropID;
                obj.PropertyName = this.prevSelNode.Text;
                // Adding to localCopyOfParams is what puts the new row in the grid, because the
                // grid is bound to that collection.
                this.localCopyOfParams.Add(obj);
                // The code box is cleared only after a successful add, ready for the next
                // parameter.
                this.txtCode.Text = "";
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Changes in Operators Combobox to Driven By
        /// </summary>
        /// <param name="sender">combo</param>
        /// <param name="e">Selected Index Changed</param>
        private void cmbOperators_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Appends the operator with no spaces, so "A1" followed by choosing ">=" gives "A1>=";
            // choosing the item that is already selected does not raise the event, so it is not
            // appended twice.
            this.synTaxBox.Text += this.cmbOperators.SelectedItem;
        }

        /// <summary>
        /// Click event to Ok button
        /// </summary>
        /// <param name="sender">button</param>
        /// <param name="e">button Click</param>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // A blank or all-space name stops the save before anything in the model changes.
            if (this.txtFormulaName.Text.Trim() == "")
            {
                BELLATORMessagBox.ShowMessage("SID_NULL_FOR");
                return;
            }

            // Looks the formula up in the model by FormulaObj.ID and adds a new one with that ID
            // if none exists, so OK always leaves a model entry for the ID.
            BELLATORFormula globalFormula = BELLATORModel.FormulasObj.GetFormulaObjFromID(this.FormulaObj.ID);
            if (globalFormula == null)
            {
                globalFormula = new BELLATORFormula();
                globalFormula.ID = this.FormulaObj.ID;
                BELLATORModel.FormulasObj.Add(globalFormula);
            }

            globalFormula.Expression = this.synTaxBox.Text;
            // The model formula and FormulaObj are both given the same localCopyOfParams instance,
            // so later changes to one collection are seen through the other.
            globalFormula.Params = this.localCopyOfParams;
            globalFormula.FormulaDescription = this.txtFormulaDescription.Text;
            globalFormula.FormulaName = this.txtFormulaName.Text;

            this.FormulaObj.Params = this.localCopyOfParams;
            this.FormulaObj.FormulaDescription = this.txtFormulaDescription.Text;
            this.FormulaObj.FormulaName = this.txtFormulaName.Text;
            this.FormulaObj.Expression = this.synTaxBox.Text;

            // The source identifiers come from BELLATORFormulaDataStore rather than from FormulaObj, so
            // they must be set there before OK is pressed.
            globalFormula.SourceCollectionName = BELLATORFormulaDataStore.SourceCollectionName;
            this.FormulaObj.SourceCollectionName = BELLATORFormulaDataStore.SourceCollectionName;
            globalFormula.SourceObjectID = BELLATORFormulaDataStore.SourceObjectID;
            this.FormulaObj.SourceObjectID = BELLATORFormulaDataStore.SourceObjectID;
            globalFormula.SourcePropertyID = BELLATORFormulaDataStore.SourcePropertyID;
            this.FormulaObj.SourcePropertyID = BELLATORFormulaDataStore.SourcePropertyID;

            BELLATORMessagBox.ShowMessage("SID_FOR");
            this.ShowInTaskbar = false;
            this.Close();
        }

        /// <summary>
        /// Selecting the Object from the Tree View
        /// </summary>
        /// <param name="sender">grid</param>
        /// <param name="e">Format</param>
        private void gridFormulaParams_CurrentRecordContextChange(object sender, Syncfusion.Grouping.CurrentRecordContextChangeEventArgs e)
        {
            // Reads the current row through the currency manager; rows that are not
            // BELLATORFormulaParam objects are ignored.
            BELLATORFormulaParam currParam = this.gridFormulaParams.CurrencyManager.Current as BELLATORFormulaParam;
            if (currParam != null)
            {
                if (e.Action == Syncfusion.Grouping.CurrentRecordAction.ValidCurrentRecordChanged)
                {
                    // The dictionary indexer throws if SourceOBJID has no node in this tree, for
                    // example a parameter whose property was left out of it.
                    TreeNode selNode = this.nodeObjects[currParam.SourceOBJID];
                    // Setting SelectedNode raises treeView1_AfterSelect, which highlights the node
                    // and makes it prevSelNode for the next >> press.
                    this.treeView1.SelectedNode = selNode;
                }
            }
        }
    }
}
