/*
 * Shows a dialog listing the formulas in BELLATORModel.FormulasObj for the source collection named
 * by FormulaWindow.Srccollname, with a tickable UseExpression column. Control texts come from
 * header strings looked up by each control's Tag. When OK is clicked, the first ticked formula's
 * Expression and Params go into Exp and FormulaParams, and the radio buttons keep CopyFormula and
 * CopyExpression opposite. A caller reads those four properties after the dialog closes with OK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Syncfusion.Grouping;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Valnoria.LightRidge.BusinessObjects.TypeEditors;

namespace Valnoria.LightRidge.BusinessObjects.TypeEditors
{
    public class ListofFormulas : System.Windows.Forms.Form
    {
        private Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl gridFormulas;
        System.ComponentModel.Container components = null;
        System.Windows.Forms.Panel panel1;
        System.Windows.Forms.Panel panel2;
        System.Windows.Forms.Button btnok;
        System.Windows.Forms.Button btncancel;
        System.Windows.Forms.GroupBox groupBox1;
        System.Windows.Forms.RadioButton radioButton2;
        System.Windows.Forms.RadioButton radioButton1;
        private BELLATORFormulas _bellatorFormulas;
        private string _srccolname;
        private string _exp;
        private BELLATORFormulaParams _fParams;
        /// <summary>
        /// isCopyFormula starts true to match radioButton2, which the designer sets as checked;
        /// isCopyExpression starts false.
        /// </summary>
        private bool isCopyFormula = true, isCopyExpression;
        System.Windows.Forms.Splitter splitter1;

        public ListofFormulas()
        {
            InitializeComponent();
            // Runs after InitializeComponent, which sets the Tag keys this method reads.
            getControlText(this);
            InitDataSource();
            // BindGrid reads _bellatorFormulas, so InitDataSource must run first.
            BindGrid();
        }

        /// <summary>
        /// Disposes the component container when called with disposing true, then lets the base
        /// form release its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ListofFormulas));
            this.gridFormulas = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.radioButton2 = new System.Windows.Forms.RadioButton();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.btncancel = new System.Windows.Forms.Button();
            this.btnok = new System.Windows.Forms.Button();
            this.splitter1 = new System.Windows.Forms.Splitter();
            ((System.ComponentModel.ISupportInitialize)(this.gridFormulas)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // gridFormulas
            // 
            this.gridFormulas.BackColor = System.Drawing.SystemColors.Window;
            this.gridFormulas.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridFormulas.Location = new System.Drawing.Point(0, 0);
            this.gridFormulas.Name = "gridFormulas";
            this.gridFormulas.Size = new System.Drawing.Size(644, 455);
            this.gridFormulas.TabIndex = 0;
            this.gridFormulas.TableDescriptor.AllowNew = false;
            this.gridFormulas.TableDescriptor.AllowRemove = false;
            this.gridFormulas.Text = "gridGroupingControl1";
            this.gridFormulas.VersionInfo = "3.301.0.0";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gridFormulas);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(644, 455);
            this.panel1.TabIndex = 1;
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.groupBox1);
            this.panel2.Controls.Add(this.btncancel);
            this.panel2.Controls.Add(this.btnok);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 391);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(644, 64);
            this.panel2.TabIndex = 2;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.radioButton2);
            this.groupBox1.Controls.Add(this.radioButton1);
            this.groupBox1.Location = new System.Drawing.Point(257, 8);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(199, 43);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            // 
            // radioButton2
            // 
            this.radioButton2.AutoSize = true;
            this.radioButton2.Checked = true;
            this.radioButton2.Location = new System.Drawing.Point(106, 19);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Size = new System.Drawing.Size(14, 13);
            this.radioButton2.TabIndex = 1;
            this.radioButton2.TabStop = true;
            this.radioButton2.Tag = "SID_COPY_FORMULA";
            this.radioButton2.UseVisualStyleBackColor = true;
            this.radioButton2.CheckedChanged += new System.EventHandler(this.radioButton2_CheckedChanged);
            // 
            // radioButton1
            // 
            this.radioButton1.AutoSize = true;
            this.radioButton1.Location = new System.Drawing.Point(15, 19);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new System.Drawing.Size(14, 13);
            this.radioButton1.TabIndex = 0;
            this.radioButton1.Tag = "SID_COPY_EXPRESSION";
            this.radioButton1.UseVisualStyleBackColor = true;
            // 
            // btncancel
            // 
            this.btncancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btncancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btncancel.Location = new System.Drawing.Point(559, 8);
            this.btncancel.Name = "btncancel";
            this.btncancel.Size = new System.Drawing.Size(75, 23);
            this.btncancel.TabIndex = 1;
            this.btncancel.Tag = "SID_CANCEL";
            // 
            // btnok
            // 
            this.btnok.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnok.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnok.Location = new System.Drawing.Point(471, 8);
            this.btnok.Name = "btnok";
            this.btnok.Size = new System.Drawing.Size(75, 23);
            this.btnok.TabIndex = 0;
            this.btnok.Tag = "SID_OK";
            this.btnok.Click += new System.EventHandler(this.btnok_Click);
            // 
            // splitter1
            // 
            this.splitter1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitter1.Location = new System.Drawing.Point(0, 388);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(644, 3);
            this.splitter1.TabIndex = 3;
            this.splitter1.TabStop = false;
            // 
            // ListofFormulas
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.btncancel;
            this.ClientSize = new System.Drawing.Size(644, 455);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "ListofFormulas";
            this.Tag = "SID_LIST_OF_FORMULA";
            ((System.ComponentModel.ISupportInitialize)(this.gridFormulas)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Walks the whole control tree recursively and replaces the Text of every control that has
        /// a Tag with the header string for that key, for example "SID_OK" for btnok; the form's
        /// own Tag sets its title.
        /// </summary>
        void getControlText(Control ctl)
        {
            if (ctl.Tag != null)
            {
                ctl.Text = Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString(ctl.Tag.ToString());
            }
            foreach (Control c in ctl.Controls)
            {
                getControlText(c);
            }
        }

        private void InitDataSource()
        {
            _bellatorFormulas = BELLATORModel.FormulasObj;
        }

        private void BindGrid()
        {
            // Layout is suspended while styles and columns are rebuilt; the relations, columns and
            // data source are cleared first so the grid starts from the three columns added below.
            gridFormulas.SuspendLayout();
            //Setting Grid Styles
            gridFormulas.Appearance.AnyHeaderCell.Font.Bold = true;
            gridFormulas.Appearance.AnyHeaderCell.Interior = new Syncfusion.Drawing.BrushInfo(SystemColors.InactiveCaptionText);
            gridFormulas.BackColor = SystemColors.Window;
            gridFormulas.TableDescriptor.Appearance.AlternateRecordFieldCell.Interior = new Syncfusion.Drawing.BrushInfo(SystemColors.InactiveCaptionText);
            gridFormulas.TableDescriptor.Appearance.AnyHeaderCell.Interior = new Syncfusion.Drawing.BrushInfo(SystemColors.ControlLight);
            gridFormulas.TableDescriptor.Appearance.GroupCaptionCell.Font.Bold = true;
            gridFormulas.TableDescriptor.Appearance.GroupCaptionCell.Interior = new Syncfusion.Drawing.BrushInfo(Syncfusion.Drawing.PatternStyle.Solid, SystemColors.WindowText, Color.RoyalBlue);
            // The grid fills in the {RecordCount} token of this caption with the number of
            // records.
            gridFormulas.TableDescriptor.TopLevelGroupOptions.CaptionText = "Formulas: {RecordCount} Items";
            gridFormulas.TableDescriptor.Appearance.GroupCaptionCell.TextColor = Color.White;
            gridFormulas.TableDescriptor.Relations.Clear();
            gridFormulas.TableDescriptor.Columns.Clear();
            gridFormulas.DataSource = null;

            #region Implementing the GridView with FormulaName
            GridColumnDescriptor formulaName = new GridColumnDescriptor("FormulaName", "FormulaName");
            formulaName.AllowFilter = true;
            formulaName.Width = 200;
            GridTableCellStyleInfo cellStyle = formulaName.Appearance.GetStyle(Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellType.Header);
            cellStyle.CellType = "Static";
            cellStyle.BackColor = Color.LightGray;
            gridFormulas.TableDescriptor.Columns.Add(formulaName);
            #endregion

            #region Implementing the GridView with Expression
            GridColumnDescriptor expression = new GridColumnDescriptor("Expression", "Expression");
            expression.AllowFilter = true;
            expression.Width = 300;
            cellStyle = expression.Appearance.GetStyle(Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellType.Header);
            cellStyle.CellType = "Static";
            cellStyle.BackColor = Color.LightGray;
            gridFormulas.TableDescriptor.Columns.Add(expression);
            #endregion

            #region Implementing the GridView with UseExpression
            // UseExpression is the flag btnok_Click checks to choose a formula.
            GridColumnDescriptor useExpression = new GridColumnDescriptor("UseExpression", "UseExpression");
            useExpression.AllowFilter = true;
            cellStyle = useExpression.Appearance.GetStyle(Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellType.Header);
            cellStyle.CellType = "CheckBox";
            cellStyle.BackColor = Color.White;
            cellStyle.Clickable = true;
            gridFormulas.TableDescriptor.Columns.Add(useExpression);

            #endregion End of Grid Styles
            // Srccollname is read when the grid is bound in the constructor, so a later change
            // does not refilter an open dialog.
            _srccolname = FormulaWindow.Srccollname;
            gridFormulas.DataSource = _bellatorFormulas.FilterFormulasBySourceCollectionName(_srccolname);
            gridFormulas.ResumeLayout(true);
        }

        public string Exp
        {
            get { return _exp; }
            set { _exp = value; }
        }
        
        public BELLATORFormulaParams FormulaParams
        {
            get { return _fParams; }
            set { _fParams = value; }
        }

        /// <summary>
        /// The radio buttons set CopyFormula and CopyExpression; setting them from outside does not
        /// change which radio button is checked.
        /// </summary>
        public bool CopyFormula
        {
            get { return isCopyFormula; }
            set { isCopyFormula = value; }
        }

        public bool CopyExpression
        {
            get { return isCopyExpression; }
            set { isCopyExpression = value; }
        }

        /// <summary>
        /// Scans the formulas shown for the current source collection and stops at the first
        /// ticked formula; if none is ticked, Exp and FormulaParams keep their previous values.
        /// </summary>
        private void btnok_Click(object sender, EventArgs e)
        {
            // Records are read in grid order, and rows whose data is not a BELLATORFormula are
            // skipped.
            foreach (Record rec in gridFormulas.Table.Records)
            {
                BELLATORFormula obj = rec.GetData() as BELLATORFormula;
                if (obj != null && obj.UseExpression)
                {
                    Exp = obj.Expression;
                    FormulaParams = obj.Params;
                    break;
                }
            }
        }

        /// <summary>
        /// Only radioButton2 is wired to this handler; because both radio buttons sit in groupBox1,
        /// checking radioButton1 unchecks radioButton2 and raises this event, so the else branch
        /// covers that choice and the two flags stay opposite.
        /// </summary>
        private void radioButton2_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton selection = sender as RadioButton;
            if (selection.Checked)
            {
                CopyFormula = true;
                CopyExpression = false;
            }
            else
            {
                CopyFormula = false;
                CopyExpression = true;
            }
        }
    }
}
