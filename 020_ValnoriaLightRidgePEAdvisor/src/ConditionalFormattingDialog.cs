/*
 * Edits conditional formatting rules for a property picked from a grid. Picking a grid row
 * resolves the matching property object and decides whether conditions are typed as numeric
 * min/max ranges or chosen from an enumerated value list. It then rebuilds the mode radio buttons
 * from the property's values and loads any saved formats into the controls. Each of up to three
 * conditions carries a font, a fore colour and a back colour held by its own font and colour
 * dialogs. On OK the controls are read back into ConditionalFormat objects, a format record is
 * committed for the property, and the property value for the chosen mode is exposed through
 * SelectedPropertyValue. A row must have been selected first, because that step sets both the
 * selected item and the isEVV flag that decides which inputs OK reads.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Syncfusion.Grouping;
using Syncfusion.Windows.Forms.Grid;
using Valnoria.LightRidge.BusinessObjects;
using System.Collections.Generic;
using Valnoria.BusinessObjects;

namespace Valnoria.LightRidge.PEAdvisor
{
	/// <summary>
	/// Summary description for ConditionalFormattingDialog.
	/// </summary>
	public class ConditionalFormattingDialog : System.Windows.Forms.Form
	{
        #region"Fileds"

        /// <summary>
        /// Application object read from the AppDomain slot "AppObject" in the two-argument
        /// constructor; btnOk_Click commits format deletes and inserts through its DBManagerObj.
        /// </summary>
        BELLATORApp _app;

        

        #endregion
        #region" User Controls"

        /// <summary>
        /// Grid of property rows; its current-record event is what drives every other control on
        /// the dialog.
        /// </summary>
        private Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl gridSiteCompProps;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Splitter splitter3;
        private System.Windows.Forms.Panel pnlLeft;
        #endregion

        /// <summary>
        /// Mode chosen on OK, taken from the Tag of the checked radio button in groupBox1; its
        /// ModeId is written into every condition saved in one click.
        /// </summary>
        BELLATORMode _selectedMode;
        /// <summary>
        /// Property object resolved from the current grid row; it is null until a row has been
        /// selected, and btnOk_Click stops with an error while it is null.
        /// </summary>
        IProperty _selectedItem;
        #region"UserControls"

        private System.Windows.Forms.GroupBox grpBoxCondition;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Splitter splitter2;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox chkCondition1;
        private System.Windows.Forms.CheckBox chkCondition2;
        private System.Windows.Forms.CheckBox chkCondition3;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.Label lblIsinRange1;
        private System.Windows.Forms.Panel pnlRight;
        private System.Windows.Forms.Panel pnlCond1;
        private System.Windows.Forms.Panel pnlTxtCond1;
        private System.Windows.Forms.Panel pnlTxtCond2;
        private System.Windows.Forms.Panel pnlTxtComd3;
        private System.ComponentModel.IContainer components;

        #endregion

        #region"Public Propeties"

        /// <summary>
        /// Builds the designer layout and localises control text, then keeps a regular-style copy
        /// of fontDialog1's font as defaultFont, which ResetAllControls applies to the three
        /// previews. The grid binding, the record event hook and _app are set up only by the other
        /// constructor.
        /// </summary>
        public ConditionalFormattingDialog()
        {
            InitializeComponent();
            InternationalizationUtils.GetControlText(this, null);
            defaultFont = new Font(fontDialog1.Font, FontStyle.Regular);
        }

        /// <summary>
        /// Mapping passed to the second constructor; when it is an AggregatesMapping, property and
        /// value lookups go to the aggregate tables instead of the site component tables.
        /// </summary>
        ISymbolPropertiesMapping _myISymbolMapping;
        /// <summary>
        /// Property values of the currently selected property; refilled on each row selection and
        /// sorted before one radio button per value is built from it.
        /// </summary>
        List<IPropertyValue> lscpv = new List<IPropertyValue>();

        /// <summary>
        /// Binds the grid to customCollection with a single read-only, localised Name column, hooks
        /// the row-change event that drives the rest of the dialog, and starts with conditions 2
        /// and 3 disabled. Condition 1 has no such switch: its check box is checked and disabled in
        /// the designer.
        /// </summary>
        public ConditionalFormattingDialog(ISymbolPropertiesMapping iSymbolMapping, CustomCollection customCollection)
        {
            _myISymbolMapping = iSymbolMapping;
            InitializeComponent();
            InternationalizationUtils.GetControlText(this, null);
            // do not show add new record row
            gridSiteCompProps.TableDescriptor.TopLevelGroupOptions.ShowAddNewRecordBeforeDetails = false;

            // remove related table
            gridSiteCompProps.TableDescriptor.Relations.Clear();

            // remove release data source
            gridSiteCompProps.DataSource = null;

            // set data source to collection
            gridSiteCompProps.DataSource = customCollection;

            // remove existing columns
            gridSiteCompProps.TableDescriptor.Columns.Clear();

            // With the column list emptied just above, Name becomes the only column shown; the
            // next lines make its cells read-only and give it a localised header.
            gridSiteCompProps.TableDescriptor.Columns.Add("Name");


            ((GridStyleInfo)this.gridSiteCompProps.TableDescriptor.Columns["Name"].Appearance.AnyRecordFieldCell).ReadOnly = true;
            this.gridSiteCompProps.TableDescriptor.Columns["Name"].HeaderText = Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_NAME");

            // The handler reacts only to the GettingItemsProperties action, which is where the
            // property, the input mode, the radio buttons and any saved formats are reloaded.
            this.gridSiteCompProps.CurrentRecordContextChange += new Syncfusion.Grouping.CurrentRecordContextChangeEventHandler(gridSiteCompProps_CurrentRecordContextChange);

            _app = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
            // These group boxes are enabled later only through the check box handlers, so
            // conditions 2 and 3 stay locked until their boxes are ticked.
            groupBox2.Enabled = false;
            groupBox3.Enabled = false;
        }
        #endregion        

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only an explicit dispose releases the designer container, which owns errorProvider1.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }  

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConditionalFormattingDialog));
            this.pnlLeft = new System.Windows.Forms.Panel();
            this.pnlModes = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.splitter3 = new System.Windows.Forms.Splitter();
            this.gridSiteCompProps = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
            this.pnlRight = new System.Windows.Forms.Panel();
            this.chkCondition1 = new System.Windows.Forms.CheckBox();
            this.chkCondition3 = new System.Windows.Forms.CheckBox();
            this.chkCondition2 = new System.Windows.Forms.CheckBox();
            this.pnlCond1 = new System.Windows.Forms.Panel();
            this.grpBoxCondition = new System.Windows.Forms.GroupBox();
            this.lblIsinRange1 = new System.Windows.Forms.Label();
            this.btnSetColor1 = new System.Windows.Forms.Button();
            this.btnFormat1 = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.lblPreview1 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.pnlTxtCond1 = new System.Windows.Forms.Panel();
            this.label4 = new System.Windows.Forms.Label();
            this.txtMax1 = new System.Windows.Forms.TextBox();
            this.txtMin1 = new System.Windows.Forms.TextBox();
            this.pnlEVV1 = new System.Windows.Forms.Panel();
            this.cmbEVV1 = new System.Windows.Forms.ComboBox();
            this.splitter2 = new System.Windows.Forms.Splitter();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.lblIsInRange2 = new System.Windows.Forms.Label();
            this.btnSetColor2 = new System.Windows.Forms.Button();
            this.btnFormat2 = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.lblPreView2 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.pnlTxtCond2 = new System.Windows.Forms.Panel();
            this.label7 = new System.Windows.Forms.Label();
            this.txtMax2 = new System.Windows.Forms.TextBox();
            this.txtMin2 = new System.Windows.Forms.TextBox();
            this.pnlEVV2 = new System.Windows.Forms.Panel();
            this.cmbEVV2 = new System.Windows.Forms.ComboBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.btnSetColor3 = new System.Windows.Forms.Button();
            this.btnFormat3 = new System.Windows.Forms.Button();
            this.label8 = new System.Windows.Forms.Label();
            this.lblPreView3 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.lblIsInRange3 = new System.Windows.Forms.Label();
            this.pnlTxtComd3 = new System.Windows.Forms.Panel();
            this.label11 = new System.Windows.Forms.Label();
            this.txtMax3 = new System.Windows.Forms.TextBox();
            this.txtMin3 = new System.Windows.Forms.TextBox();
            this.pnlEVV3 = new System.Windows.Forms.Panel();
            this.cmbEVV3 = new System.Windows.Forms.ComboBox();
            this.fontDialog1 = new System.Windows.Forms.FontDialog();
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            this.pnlMain = new System.Windows.Forms.Panel();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.splitter4 = new System.Windows.Forms.Splitter();
            this.pnlBottom = new System.Windows.Forms.Panel();
            this.chkApplytoSymbol = new System.Windows.Forms.CheckBox();
            this.lblError = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.splitter5 = new System.Windows.Forms.Splitter();
            this.colorDialog2 = new System.Windows.Forms.ColorDialog();
            this.colorDialog3 = new System.Windows.Forms.ColorDialog();
            this.fontDialog2 = new System.Windows.Forms.FontDialog();
            this.fontDialog3 = new System.Windows.Forms.FontDialog();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.pnlLeft.SuspendLayout();
            this.pnlModes.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridSiteCompProps)).BeginInit();
            this.pnlRight.SuspendLayout();
            this.pnlCond1.SuspendLayout();
            this.grpBoxCondition.SuspendLayout();
            this.pnlTxtCond1.SuspendLayout();
            this.pnlEVV1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.pnlTxtCond2.SuspendLayout();
            this.pnlEVV2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.pnlTxtComd3.SuspendLayout();
            this.pnlEVV3.SuspendLayout();
            this.pnlMain.SuspendLayout();
            this.pnlBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlLeft
            // 
            this.pnlLeft.Controls.Add(this.pnlModes);
            this.pnlLeft.Controls.Add(this.splitter3);
            this.pnlLeft.Controls.Add(this.gridSiteCompProps);
            this.pnlLeft.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlLeft.Location = new System.Drawing.Point(0, 0);
            this.pnlLeft.Name = "pnlLeft";
            this.pnlLeft.Padding = new System.Windows.Forms.Padding(6);
            this.pnlLeft.Size = new System.Drawing.Size(460, 443);
            this.pnlLeft.TabIndex = 0;
            // 
            // pnlModes
            // 
            this.pnlModes.Controls.Add(this.groupBox1);
            this.pnlModes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlModes.Location = new System.Drawing.Point(6, 315);
            this.pnlModes.Name = "pnlModes";
            this.pnlModes.Padding = new System.Windows.Forms.Padding(2);
            this.pnlModes.Size = new System.Drawing.Size(448, 122);
            this.pnlModes.TabIndex = 6;
            // 
            // groupBox1
            // 
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(2, 2);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(444, 118);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Tag = "SID_MODE_SELECT";
            // 
            // splitter3
            // 
            this.splitter3.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter3.Enabled = false;
            this.splitter3.Location = new System.Drawing.Point(6, 312);
            this.splitter3.Name = "splitter3";
            this.splitter3.Size = new System.Drawing.Size(448, 3);
            this.splitter3.TabIndex = 5;
            this.splitter3.TabStop = false;
            // 
            // gridSiteCompProps
            // 
            this.gridSiteCompProps.BackColor = System.Drawing.SystemColors.Window;
            this.gridSiteCompProps.Dock = System.Windows.Forms.DockStyle.Top;
            this.gridSiteCompProps.Location = new System.Drawing.Point(6, 6);
            this.gridSiteCompProps.Name = "gridSiteCompProps";
            this.gridSiteCompProps.Size = new System.Drawing.Size(448, 306);
            this.gridSiteCompProps.TabIndex = 1;
            this.gridSiteCompProps.TableOptions.AllowSelection = Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Row;
            this.gridSiteCompProps.TableOptions.ListBoxSelectionCurrentCellOptions = Syncfusion.Windows.Forms.Grid.Grouping.GridListBoxSelectionCurrentCellOptions.None;
            this.gridSiteCompProps.TableOptions.ListBoxSelectionMode = System.Windows.Forms.SelectionMode.One;
            this.gridSiteCompProps.TableOptions.ShowRowHeader = false;
            this.gridSiteCompProps.Text = "gridSiteCompProps";
            // 
            // 
            // 
            this.gridSiteCompProps.TopLevelGroupOptions.CaptionText = "Attributes : {RecordCount} Items";
            this.gridSiteCompProps.TopLevelGroupOptions.IsExpandedInitialValue = true;
            this.gridSiteCompProps.TopLevelGroupOptions.ShowCaptionPlusMinus = false;
            this.gridSiteCompProps.TopLevelGroupOptions.ShowColumnHeaders = true;
            this.gridSiteCompProps.VersionInfo = "3.301.0.0";
            // 
            // pnlRight
            // 
            this.pnlRight.Controls.Add(this.chkCondition1);
            this.pnlRight.Controls.Add(this.chkCondition3);
            this.pnlRight.Controls.Add(this.chkCondition2);
            this.pnlRight.Controls.Add(this.pnlCond1);
            this.pnlRight.Controls.Add(this.splitter2);
            this.pnlRight.Controls.Add(this.groupBox2);
            this.pnlRight.Controls.Add(this.groupBox3);
            this.pnlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnlRight.Location = new System.Drawing.Point(460, 0);
            this.pnlRight.Name = "pnlRight";
            this.pnlRight.Padding = new System.Windows.Forms.Padding(6);
            this.pnlRight.Size = new System.Drawing.Size(432, 443);
            this.pnlRight.TabIndex = 2;
            // 
            // chkCondition1
            // 
            this.chkCondition1.Checked = true;
            this.chkCondition1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkCondition1.Enabled = false;
            this.chkCondition1.Location = new System.Drawing.Point(24, 5);
            this.chkCondition1.Name = "chkCondition1";
            this.chkCondition1.Size = new System.Drawing.Size(80, 16);
            this.chkCondition1.TabIndex = 13;
            this.chkCondition1.Tag = "SID_CONDITION1";
            // 
            // chkCondition3
            // 
            this.chkCondition3.Location = new System.Drawing.Point(24, 294);
            this.chkCondition3.Name = "chkCondition3";
            this.chkCondition3.Size = new System.Drawing.Size(80, 16);
            this.chkCondition3.TabIndex = 12;
            this.chkCondition3.Tag = "SID_CONDITION3";
            this.chkCondition3.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // chkCondition2
            // 
            this.chkCondition2.Location = new System.Drawing.Point(24, 152);
            this.chkCondition2.Name = "chkCondition2";
            this.chkCondition2.Size = new System.Drawing.Size(80, 16);
            this.chkCondition2.TabIndex = 7;
            this.chkCondition2.Tag = "SID_CONDITION2";
            this.chkCondition2.CheckedChanged += new System.EventHandler(this.chkCondition2_CheckedChanged);
            // 
            // pnlCond1
            // 
            this.pnlCond1.Controls.Add(this.grpBoxCondition);
            this.pnlCond1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlCond1.Location = new System.Drawing.Point(6, 6);
            this.pnlCond1.Name = "pnlCond1";
            this.pnlCond1.Size = new System.Drawing.Size(420, 144);
            this.pnlCond1.TabIndex = 12;
            // 
            // grpBoxCondition
            // 
            this.grpBoxCondition.Controls.Add(this.lblIsinRange1);
            this.grpBoxCondition.Controls.Add(this.btnSetColor1);
            this.grpBoxCondition.Controls.Add(this.btnFormat1);
            this.grpBoxCondition.Controls.Add(this.label2);
            this.grpBoxCondition.Controls.Add(this.lblPreview1);
            this.grpBoxCondition.Controls.Add(this.label1);
            this.grpBoxCondition.Controls.Add(this.comboBox1);
            this.grpBoxCondition.Controls.Add(this.pnlTxtCond1);
            this.grpBoxCondition.Controls.Add(this.pnlEVV1);
            this.grpBoxCondition.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpBoxCondition.Location = new System.Drawing.Point(0, 0);
            this.grpBoxCondition.Name = "grpBoxCondition";
            this.grpBoxCondition.Size = new System.Drawing.Size(420, 144);
            this.grpBoxCondition.TabIndex = 0;
            this.grpBoxCondition.TabStop = false;
            // 
            // lblIsinRange1
            // 
            this.lblIsinRange1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
                ((byte)(0)));
            this.lblIsinRange1.Location = new System.Drawing.Point(16, 40);
            this.lblIsinRange1.Name = "lblIsinRange1";
            this.lblIsinRange1.Size = new System.Drawing.Size(128, 16);
            this.lblIsinRange1.TabIndex = 10;
            this.lblIsinRange1.Tag = "SID_IN_RANGE";
            this.lblIsinRange1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btnSetColor1
            // 
            this.btnSetColor1.Location = new System.Drawing.Point(280, 72);
            this.btnSetColor1.Name = "btnSetColor1";
            this.btnSetColor1.Size = new System.Drawing.Size(112, 24);
            this.btnSetColor1.TabIndex = 6;
            this.btnSetColor1.Tag = "SID_SET_BACK_COLOR";
            this.btnSetColor1.Click += new System.EventHandler(this.button1_Click);
            // 
            // btnFormat1
            // 
            this.btnFormat1.Location = new System.Drawing.Point(152, 72);
            this.btnFormat1.Name = "btnFormat1";
            this.btnFormat1.Size = new System.Drawing.Size(112, 24);
            this.btnFormat1.TabIndex = 5;
            this.btnFormat1.Tag = "SID_SET_FONT";
            this.btnFormat1.Click += new System.EventHandler(this.btnFormat_Click);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(24, 104);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(136, 32);
            this.label2.TabIndex = 7;
            this.label2.Tag = "SID_PREVIEW_OF_FORMATE_WHEN_TRUE";
            // 
            // lblPreview1
            // 
            this.lblPreview1.BackColor = System.Drawing.Color.White;
            this.lblPreview1.Location = new System.Drawing.Point(152, 104);
            this.lblPreview1.Name = "lblPreview1";
            this.lblPreview1.Size = new System.Drawing.Size(240, 32);
            this.lblPreview1.TabIndex = 5;
            this.lblPreview1.Tag = "SID_PREVIEW";
            this.lblPreview1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(140, 23);
            this.label1.TabIndex = 0;
            this.label1.Tag = "SID_SELECTED_PROP_VALUE_IS";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // comboBox1
            // 
            this.comboBox1.ItemHeight = 13;
            this.comboBox1.Items.AddRange(new object[] {
            "between",
            "not between",
            "equal to",
            "not equal to",
            "greater than",
            "less than",
            "greater than or equal to",
            "less than or equal to"});
            this.comboBox1.Location = new System.Drawing.Point(72, 112);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(48, 21);
            this.comboBox1.TabIndex = 3;
            this.comboBox1.Visible = false;
            // 
            // pnlTxtCond1
            // 
            this.pnlTxtCond1.Controls.Add(this.label4);
            this.pnlTxtCond1.Controls.Add(this.txtMax1);
            this.pnlTxtCond1.Controls.Add(this.txtMin1);
            this.pnlTxtCond1.Location = new System.Drawing.Point(144, 32);
            this.pnlTxtCond1.Name = "pnlTxtCond1";
            this.pnlTxtCond1.Size = new System.Drawing.Size(272, 32);
            this.pnlTxtCond1.TabIndex = 6;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(112, 8);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(30, 23);
            this.label4.TabIndex = 7;
            this.label4.Tag = "SID_AND";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // txtMax1
            // 
            this.txtMax1.Location = new System.Drawing.Point(144, 8);
            this.txtMax1.Name = "txtMax1";
            this.txtMax1.Size = new System.Drawing.Size(100, 20);
            this.txtMax1.TabIndex = 4;
            // 
            // txtMin1
            // 
            this.txtMin1.Location = new System.Drawing.Point(8, 8);
            this.txtMin1.Name = "txtMin1";
            this.txtMin1.Size = new System.Drawing.Size(100, 20);
            this.txtMin1.TabIndex = 3;
            // 
            // pnlEVV1
            // 
            this.pnlEVV1.Controls.Add(this.cmbEVV1);
            this.pnlEVV1.Location = new System.Drawing.Point(144, 32);
            this.pnlEVV1.Name = "pnlEVV1";
            this.pnlEVV1.Size = new System.Drawing.Size(272, 32);
            this.pnlEVV1.TabIndex = 8;
            this.pnlEVV1.Visible = false;
            // 
            // cmbEVV1
            // 
            this.cmbEVV1.FormattingEnabled = true;
            this.cmbEVV1.Location = new System.Drawing.Point(10, 5);
            this.cmbEVV1.Name = "cmbEVV1";
            this.cmbEVV1.Size = new System.Drawing.Size(122, 21);
            this.cmbEVV1.TabIndex = 11;
            // 
            // splitter2
            // 
            this.splitter2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitter2.Enabled = false;
            this.splitter2.Location = new System.Drawing.Point(6, 150);
            this.splitter2.Name = "splitter2";
            this.splitter2.Size = new System.Drawing.Size(420, 3);
            this.splitter2.TabIndex = 11;
            this.splitter2.TabStop = false;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.lblIsInRange2);
            this.groupBox2.Controls.Add(this.btnSetColor2);
            this.groupBox2.Controls.Add(this.btnFormat2);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.lblPreView2);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.pnlTxtCond2);
            this.groupBox2.Controls.Add(this.pnlEVV2);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.groupBox2.Location = new System.Drawing.Point(6, 153);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(420, 142);
            this.groupBox2.TabIndex = 10;
            this.groupBox2.TabStop = false;
            // 
            // lblIsInRange2
            // 
            this.lblIsInRange2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
                ((byte)(0)));
            this.lblIsInRange2.Location = new System.Drawing.Point(16, 40);
            this.lblIsInRange2.Name = "lblIsInRange2";
            this.lblIsInRange2.Size = new System.Drawing.Size(128, 16);
            this.lblIsInRange2.TabIndex = 11;
            this.lblIsInRange2.Tag = "SID_IN_RANGE";
            this.lblIsInRange2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btnSetColor2
            // 
            this.btnSetColor2.Location = new System.Drawing.Point(280, 72);
            this.btnSetColor2.Name = "btnSetColor2";
            this.btnSetColor2.Size = new System.Drawing.Size(112, 24);
            this.btnSetColor2.TabIndex = 11;
            this.btnSetColor2.Tag = "SID_SET_BACK_COLOR";
            this.btnSetColor2.Click += new System.EventHandler(this.btnSetColor2_Click);
            // 
            // btnFormat2
            // 
            this.btnFormat2.Location = new System.Drawing.Point(152, 72);
            this.btnFormat2.Name = "btnFormat2";
            this.btnFormat2.Size = new System.Drawing.Size(112, 24);
            this.btnFormat2.TabIndex = 10;
            this.btnFormat2.Tag = "SID_SET_FONT";
            this.btnFormat2.Click += new System.EventHandler(this.btnFormat2_Click);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(24, 104);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(136, 32);
            this.label3.TabIndex = 7;
            this.label3.Tag = "SID_PREVIEW_OF_FORMATE_WHEN_TRUE";
            // 
            // lblPreView2
            // 
            this.lblPreView2.BackColor = System.Drawing.Color.White;
            this.lblPreView2.Location = new System.Drawing.Point(152, 104);
            this.lblPreView2.Name = "lblPreView2";
            this.lblPreView2.Size = new System.Drawing.Size(240, 32);
            this.lblPreView2.TabIndex = 5;
            this.lblPreView2.Tag = "SID_PREVIEW";
            this.lblPreView2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(8, 16);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(140, 23);
            this.label6.TabIndex = 0;
            this.label6.Tag = "SID_SELECTED_PROP_VALUE_IS";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pnlTxtCond2
            // 
            this.pnlTxtCond2.Controls.Add(this.label7);
            this.pnlTxtCond2.Controls.Add(this.txtMax2);
            this.pnlTxtCond2.Controls.Add(this.txtMin2);
            this.pnlTxtCond2.Location = new System.Drawing.Point(144, 32);
            this.pnlTxtCond2.Name = "pnlTxtCond2";
            this.pnlTxtCond2.Size = new System.Drawing.Size(272, 32);
            this.pnlTxtCond2.TabIndex = 6;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(112, 8);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(30, 23);
            this.label7.TabIndex = 7;
            this.label7.Tag = "SID_AND";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // txtMax2
            // 
            this.txtMax2.Location = new System.Drawing.Point(144, 8);
            this.txtMax2.Name = "txtMax2";
            this.txtMax2.Size = new System.Drawing.Size(100, 20);
            this.txtMax2.TabIndex = 9;
            // 
            // txtMin2
            // 
            this.txtMin2.Location = new System.Drawing.Point(8, 8);
            this.txtMin2.Name = "txtMin2";
            this.txtMin2.Size = new System.Drawing.Size(100, 20);
            this.txtMin2.TabIndex = 8;
            // 
            // pnlEVV2
            // 
            this.pnlEVV2.Controls.Add(this.cmbEVV2);
            this.pnlEVV2.Location = new System.Drawing.Point(144, 32);
            this.pnlEVV2.Name = "pnlEVV2";
            this.pnlEVV2.Size = new System.Drawing.Size(272, 32);
            this.pnlEVV2.TabIndex = 12;
            this.pnlEVV2.Visible = false;
            // 
            // cmbEVV2
            // 
            this.cmbEVV2.FormattingEnabled = true;
            this.cmbEVV2.Location = new System.Drawing.Point(10, 5);
            this.cmbEVV2.Name = "cmbEVV2";
            this.cmbEVV2.Size = new System.Drawing.Size(122, 21);
            this.cmbEVV2.TabIndex = 11;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.btnSetColor3);
            this.groupBox3.Controls.Add(this.btnFormat3);
            this.groupBox3.Controls.Add(this.label8);
            this.groupBox3.Controls.Add(this.lblPreView3);
            this.groupBox3.Controls.Add(this.label10);
            this.groupBox3.Controls.Add(this.lblIsInRange3);
            this.groupBox3.Controls.Add(this.pnlTxtComd3);
            this.groupBox3.Controls.Add(this.pnlEVV3);
            this.groupBox3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.groupBox3.Location = new System.Drawing.Point(6, 295);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(420, 142);
            this.groupBox3.TabIndex = 10;
            this.groupBox3.TabStop = false;
            // 
            // btnSetColor3
            // 
            this.btnSetColor3.Location = new System.Drawing.Point(280, 72);
            this.btnSetColor3.Name = "btnSetColor3";
            this.btnSetColor3.Size = new System.Drawing.Size(112, 24);
            this.btnSetColor3.TabIndex = 16;
            this.btnSetColor3.Tag = "SID_SET_BACK_COLOR";
            this.btnSetColor3.Click += new System.EventHandler(this.btnSetColor3_Click);
            // 
            // btnFormat3
            // 
            this.btnFormat3.Location = new System.Drawing.Point(152, 72);
            this.btnFormat3.Name = "btnFormat3";
            this.btnFormat3.Size = new System.Drawing.Size(112, 24);
            this.btnFormat3.TabIndex = 15;
            this.btnFormat3.Tag = "SID_SET_FONT";
            this.btnFormat3.Click += new System.EventHandler(this.btnFormat3_Click);
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(24, 104);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(136, 32);
            this.label8.TabIndex = 7;
            this.label8.Tag = "SID_PREVIEW_OF_FORMATE_WHEN_TRUE";
            // 
            // lblPreView3
            // 
            this.lblPreView3.BackColor = System.Drawing.Color.White;
            this.lblPreView3.Location = new System.Drawing.Point(152, 104);
            this.lblPreView3.Name = "lblPreView3";
            this.lblPreView3.Size = new System.Drawing.Size(240, 32);
            this.lblPreView3.TabIndex = 5;
            this.lblPreView3.Tag = "SID_PREVIEW";
            this.lblPreView3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(8, 16);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(140, 23);
            this.label10.TabIndex = 0;
            this.label10.Tag = "SID_SELECTED_PROP_VALUE_IS";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblIsInRange3
            // 
            this.lblIsInRange3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
                ((byte)(0)));
            this.lblIsInRange3.Location = new System.Drawing.Point(16, 40);
            this.lblIsInRange3.Name = "lblIsInRange3";
            this.lblIsInRange3.Size = new System.Drawing.Size(128, 16);
            this.lblIsInRange3.TabIndex = 12;
            this.lblIsInRange3.Tag = "SID_IN_RANGE";
            this.lblIsInRange3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // pnlTxtComd3
            // 
            this.pnlTxtComd3.Controls.Add(this.label11);
            this.pnlTxtComd3.Controls.Add(this.txtMax3);
            this.pnlTxtComd3.Controls.Add(this.txtMin3);
            this.pnlTxtComd3.Location = new System.Drawing.Point(144, 32);
            this.pnlTxtComd3.Name = "pnlTxtComd3";
            this.pnlTxtComd3.Size = new System.Drawing.Size(272, 32);
            this.pnlTxtComd3.TabIndex = 6;
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(112, 8);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(30, 23);
            this.label11.TabIndex = 7;
            this.label11.Tag = "SID_AND";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // txtMax3
            // 
            this.txtMax3.Location = new System.Drawing.Point(144, 8);
            this.txtMax3.Name = "txtMax3";
            this.txtMax3.Size = new System.Drawing.Size(100, 20);
            this.txtMax3.TabIndex = 14;
            // 
            // txtMin3
            // 
            this.txtMin3.Location = new System.Drawing.Point(8, 8);
            this.txtMin3.Name = "txtMin3";
            this.txtMin3.Size = new System.Drawing.Size(100, 20);
            this.txtMin3.TabIndex = 13;
            // 
            // pnlEVV3
            // 
            this.pnlEVV3.Controls.Add(this.cmbEVV3);
            this.pnlEVV3.Location = new System.Drawing.Point(144, 32);
            this.pnlEVV3.Name = "pnlEVV3";
            this.pnlEVV3.Size = new System.Drawing.Size(272, 32);
            this.pnlEVV3.TabIndex = 17;
            this.pnlEVV3.Visible = false;
            // 
            // cmbEVV3
            // 
            this.cmbEVV3.FormattingEnabled = true;
            this.cmbEVV3.Location = new System.Drawing.Point(10, 5);
            this.cmbEVV3.Name = "cmbEVV3";
            this.cmbEVV3.Size = new System.Drawing.Size(122, 21);
            this.cmbEVV3.TabIndex = 11;
            // 
            // fontDialog1
            // 
            this.fontDialog1.AllowScriptChange = false;
            this.fontDialog1.AllowSimulations = false;
            this.fontDialog1.AllowVectorFonts = false;
            this.fontDialog1.AllowVerticalFonts = false;
            this.fontDialog1.FontMustExist = true;
            this.fontDialog1.ScriptsOnly = true;
            this.fontDialog1.ShowColor = true;
            this.fontDialog1.Apply += new System.EventHandler(this.fontDialog_Apply);
            // 
            // pnlMain
            // 
            this.pnlMain.Controls.Add(this.splitter1);
            this.pnlMain.Controls.Add(this.pnlLeft);
            this.pnlMain.Controls.Add(this.pnlRight);
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlMain.Location = new System.Drawing.Point(5, 5);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(892, 443);
            this.pnlMain.TabIndex = 0;
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Right;
            this.splitter1.Enabled = false;
            this.splitter1.Location = new System.Drawing.Point(457, 0);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(3, 443);
            this.splitter1.TabIndex = 3;
            this.splitter1.TabStop = false;
            // 
            // splitter4
            // 
            this.splitter4.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter4.Location = new System.Drawing.Point(5, 448);
            this.splitter4.Name = "splitter4";
            this.splitter4.Size = new System.Drawing.Size(892, 3);
            this.splitter4.TabIndex = 2;
            this.splitter4.TabStop = false;
            // 
            // pnlBottom
            // 
            this.pnlBottom.Controls.Add(this.chkApplytoSymbol);
            this.pnlBottom.Controls.Add(this.lblError);
            this.pnlBottom.Controls.Add(this.btnCancel);
            this.pnlBottom.Controls.Add(this.btnOk);
            this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlBottom.Location = new System.Drawing.Point(5, 448);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new System.Drawing.Size(892, 50);
            this.pnlBottom.TabIndex = 1;
            // 
            // chkApplytoSymbol
            // 
            this.chkApplytoSymbol.AutoSize = true;
            this.chkApplytoSymbol.Location = new System.Drawing.Point(485, 20);
            this.chkApplytoSymbol.Name = "chkApplytoSymbol";
            this.chkApplytoSymbol.Size = new System.Drawing.Size(15, 14);
            this.chkApplytoSymbol.TabIndex = 19;
            this.chkApplytoSymbol.Tag = "SID_APPLY_TO_SYMBOL";
            this.chkApplytoSymbol.UseVisualStyleBackColor = true;
            // 
            // lblError
            // 
            this.lblError.Location = new System.Drawing.Point(24, 15);
            this.lblError.Name = "lblError";
            this.lblError.Size = new System.Drawing.Size(184, 24);
            this.lblError.TabIndex = 18;
            this.lblError.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(687, 11);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 17;
            this.btnCancel.Tag = "SID_CANCEL";
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(783, 11);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 0;
            this.btnOk.Tag = "SID_OK";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // splitter5
            // 
            this.splitter5.Location = new System.Drawing.Point(5, 451);
            this.splitter5.Name = "splitter5";
            this.splitter5.Size = new System.Drawing.Size(3, 47);
            this.splitter5.TabIndex = 3;
            this.splitter5.TabStop = false;
            // 
            // fontDialog2
            // 
            this.fontDialog2.AllowScriptChange = false;
            this.fontDialog2.AllowSimulations = false;
            this.fontDialog2.AllowVectorFonts = false;
            this.fontDialog2.AllowVerticalFonts = false;
            this.fontDialog2.FontMustExist = true;
            this.fontDialog2.ScriptsOnly = true;
            this.fontDialog2.ShowColor = true;
            // 
            // fontDialog3
            // 
            this.fontDialog3.AllowScriptChange = false;
            this.fontDialog3.AllowSimulations = false;
            this.fontDialog3.AllowVectorFonts = false;
            this.fontDialog3.AllowVerticalFonts = false;
            this.fontDialog3.FontMustExist = true;
            this.fontDialog3.ScriptsOnly = true;
            this.fontDialog3.ShowColor = true;
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // ConditionalFormattingDialog
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(902, 503);
            this.Controls.Add(this.splitter5);
            this.Controls.Add(this.splitter4);
            this.Controls.Add(this.pnlBottom);
            this.Controls.Add(this.pnlMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(560, 162);
            this.Name = "ConditionalFormattingDialog";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Tag = "SID_CONDITIONAL_FORMATING";
            this.Closed += new System.EventHandler(this.ConditionalFormattingDialog_Closed);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.ConditionalFormattingDialog_Closing);
            this.pnlLeft.ResumeLayout(false);
            this.pnlModes.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridSiteCompProps)).EndInit();
            this.pnlRight.ResumeLayout(false);
            this.pnlCond1.ResumeLayout(false);
            this.grpBoxCondition.ResumeLayout(false);
            this.pnlTxtCond1.ResumeLayout(false);
            this.pnlTxtCond1.PerformLayout();
            this.pnlEVV1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.pnlTxtCond2.ResumeLayout(false);
            this.pnlTxtCond2.PerformLayout();
            this.pnlEVV2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.pnlTxtComd3.ResumeLayout(false);
            this.pnlTxtComd3.PerformLayout();
            this.pnlEVV3.ResumeLayout(false);
            this.pnlMain.ResumeLayout(false);
            this.pnlBottom.ResumeLayout(false);
            this.pnlBottom.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);

		}

        #region"Private Variables"

        /// <summary>
        /// Result exposed through SelectedPropertyValue; only a successful OK sets it, to the
        /// selected property's value for the chosen mode.
        /// </summary>
        IPropertyValue _selectedPropertyValue;
        /// <summary>
        /// Sorter applied to lscpv before the radio buttons are built, so the buttons appear in its
        /// order from top to bottom.
        /// </summary>
        PropertyValuesSorter<IPropertyValue> _propertyValuesSortOnMode = new PropertyValuesSorter<IPropertyValue>();
        /// <summary>
        /// Regular-style font taken from fontDialog1 in the parameterless constructor and used by
        /// ResetAllControls for all three previews.
        /// </summary>
        Font defaultFont = null;        
        System.Windows.Forms.Splitter splitter5;
        /// <summary>
        /// The three colour dialogs hold each condition's back colour and the three font dialogs
        /// its font and fore colour; btnOk_Click reads the dialogs, not the preview labels, so the
        /// previews only mirror them.
        /// </summary>
        private System.Windows.Forms.ColorDialog colorDialog1;
        private System.Windows.Forms.FontDialog fontDialog1;
        private System.Windows.Forms.Panel pnlMain;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.Splitter splitter4;
        private System.Windows.Forms.Panel pnlBottom;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.ColorDialog colorDialog2;
        private System.Windows.Forms.ColorDialog colorDialog3;
        private System.Windows.Forms.FontDialog fontDialog2;
        private System.Windows.Forms.FontDialog fontDialog3;

        /// <summary>
        /// Preview labels that show each condition's font, fore colour and back colour as chosen.
        /// </summary>
        Label lblPreview1;
        Label lblPreView3;
        Label lblPreView2;        
        /// <summary>
        /// On the numeric path the text of lblIsinRange1, lblIsInRange2 and lblIsInRange3 is stored
        /// as each condition's Condition string, while the range itself goes into MinValue and
        /// MaxValue.
        /// </summary>
        Label lblIsInRange2;
        Label lblIsInRange3;
        Button btnFormat1;
        /// <summary>
        /// Min and max text boxes of the three numeric ranges; they are checked as numbers only
        /// when isEVV is false.
        /// </summary>
        private System.Windows.Forms.TextBox txtMax1;
        private System.Windows.Forms.TextBox txtMin1;
        private System.Windows.Forms.TextBox txtMax2;
        private System.Windows.Forms.TextBox txtMin2;
        private System.Windows.Forms.TextBox txtMax3;
        private System.Windows.Forms.TextBox txtMin3;
        Button btnSetColor1;
        Button btnSetColor2;
        Button btnFormat2;
        Button btnSetColor3;
        Button btnFormat3;        
        private System.Windows.Forms.Panel pnlModes;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.Label lblError;
        /// <summary>
        /// Read by callers only through IsSymbolSelected; nothing in the dialog itself acts on it.
        /// </summary>
        private System.Windows.Forms.CheckBox chkApplytoSymbol;

        /// <summary>
        /// Each EVV panel sits at the same place as the matching text panel, and row selection
        /// shows one set or the other.
        /// </summary>
        private System.Windows.Forms.ComboBox cmbEVV1;
        private System.Windows.Forms.Panel pnlEVV1;
        private System.Windows.Forms.Panel pnlEVV2;
        private System.Windows.Forms.ComboBox cmbEVV2;
        private System.Windows.Forms.Panel pnlEVV3;
        private System.Windows.Forms.ComboBox cmbEVV3;
        /// <summary>
        /// True only after row selection bound all three combo boxes to an enumerated value list;
        /// it switches btnOk_Click and ApplyConditionalFormatInfo between combo box text and
        /// numeric ranges.
        /// </summary>
        private bool isEVV = false;    

        #endregion
		#endregion        

        #region"Private Event Handlers"

        /// <summary>
        /// Toggles the left pane that holds the grid and the mode buttons.
        /// </summary>
        private void splitter1_DoubleClick(object sender, EventArgs e)
        {
            pnlLeft.Visible = !pnlLeft.Visible;
        }

        /// <summary>
        /// Shows fontDialog1 and copies its font and colour to preview 1 only on OK. The dialog
        /// itself keeps the choice, which is what btnOk_Click later saves for condition 1.
        /// </summary>
        private void btnFormat_Click(object sender, EventArgs e)
        {
            if (DialogResult.OK == fontDialog1.ShowDialog(this))
            {
                lblPreview1.Font = fontDialog1.Font;
                lblPreview1.ForeColor = fontDialog1.Color;
            }
        }

        /// <summary>
        /// Wired to btnSetColor1; on OK the chosen colour becomes condition 1's back colour, kept
        /// in colorDialog1 and mirrored on the preview.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            if (DialogResult.OK == colorDialog1.ShowDialog(this))
            {
                lblPreview1.BackColor = colorDialog1.Color;
            }
        }

        /// <summary>
        /// Attached to fontDialog1's Apply event and empty, so only OK in the font dialog updates
        /// preview 1.
        /// </summary>
        private void fontDialog_Apply(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Rebuilds the dialog for the newly selected row. It resolves the property object and
        /// picks the input mode from its UOM type, then builds one mode radio button per property
        /// value. Last, it resets the condition controls and reloads any saved formats. The steps
        /// run in this order because ApplyConditionalFormatInfo needs both the radio buttons and
        /// isEVV in place.
        /// </summary>
        private void gridSiteCompProps_CurrentRecordContextChange(object sender, CurrentRecordContextChangeEventArgs e)
        {
            // Other actions raised by the same event leave the dialog unchanged.
            if (e.Action == CurrentRecordAction.GettingItemsProperties)
            {                
                //iterate through selected property obj and add all its property value obj. in Array list
                BELLATORPlantItemProperty _BELLATORPlantItemProperty = gridSiteCompProps.CurrencyManager.Current as BELLATORPlantItemProperty;
                
                IProperty _tmpProperty = null;
                // Rows without a group ID are looked up by ID, in the aggregate table or the site
                // component table according to the mapping; rows with a group ID go to the site
                // component group table by GroupPropertyID. When ID is null no lookup runs and
                // _tmpProperty stays null.
                if (_BELLATORPlantItemProperty.ID != null)
                {
                    if (_BELLATORPlantItemProperty.GroupPropertyID == null && _BELLATORPlantItemProperty.ID != null)
                    {
                        if (_myISymbolMapping is AggregatesMapping)
                        {
                            _tmpProperty = BELLATORModel.AggregatePropertiesObj.GetAggregatePropFromID(_BELLATORPlantItemProperty.ID);

                        }
                        else
                        {
                            _tmpProperty = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(_BELLATORPlantItemProperty.ID);
                        }
                    }
                    else if (_BELLATORPlantItemProperty.GroupPropertyID != null)
                    {
                        _tmpProperty = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteCompGroupPropFromID(_BELLATORPlantItemProperty.GroupPropertyID);                        
                    }
                    
                }

                // The UOM type ID of the property decides below whether conditions are typed
                // ranges or picks from a value list.
                string tmpUOMID = _tmpProperty.GetUOMType();
                // The text panels are shown by default, so a blank or missing UOM type, which
                // skips this block, leaves the dialog in numeric-range mode.
                pnlTxtCond1.Visible = true;
                pnlEVV1.Visible = false;
                pnlTxtCond2.Visible = true;
                pnlEVV2.Visible = false;
                pnlTxtComd3.Visible = true;
                pnlEVV3.Visible = false;
                // Resetting isEVV together with the panels keeps a previous row's list mode from
                // carrying over to this row.
                isEVV = false;
                if (tmpUOMID != null && tmpUOMID.Trim() != "")
                {
                    LRRUOMType tmpUOMtype = BELLATORModel.ChildModel.UomTypes.GetUOMTypeObjectFromID(tmpUOMID);
                    // List mode is used only when the UOM type exists and is flagged IsEVV.
                    if (tmpUOMtype != null && tmpUOMtype.IsEVV)
                    {
                        // Enumerated values are looked up by the UOM type's own ID.
                        ArrayList evvconditionslsit = BELLATORModel.ChildModel.EvvDictionary.Get(tmpUOMtype.UOMTypeID);
                        // When the UOM type is flagged as enumerated but the dictionary holds no
                        // list for it, neither branch runs and the default text panels set above
                        // stay in use.
                        if (evvconditionslsit != null)
                        {
                            //first condition panel
                            pnlTxtCond1.Visible = false;
                            pnlEVV1.Visible = true;
                            // Each combo box shows EVVValue and keeps EVVID as its value, but
                            // btnOk_Click saves the displayed Text.
                            cmbEVV1.DataSource = evvconditionslsit;
                            cmbEVV1.DisplayMember = "EVVValue";
                            cmbEVV1.ValueMember = "EVVID";

                            //second condition panel
                            pnlTxtCond2.Visible = false;
                            pnlEVV2.Visible = true;
                            // A separate shallow copy per combo box gives each its own currency
                            // manager; bound to one shared list, the three combo boxes would move
                            // their selections together.
                            cmbEVV2.DataSource = evvconditionslsit.Clone();
                            cmbEVV2.DisplayMember = "EVVValue";
                            cmbEVV2.ValueMember = "EVVID";

                            //third condition panel
                            pnlTxtComd3.Visible = false;
                            pnlEVV3.Visible = true;
                            cmbEVV3.DataSource = evvconditionslsit.Clone();
                            cmbEVV3.DisplayMember = "EVVValue";
                            cmbEVV3.ValueMember = "EVVID";

                            // Set only here, after all three panels have been switched to their
                            // combo boxes.
                            isEVV = true;
                        }
                    }
                }

                // Aggregate rows fetch values by the row's ID. Others use the property's own ID
                // when its type is "1", or else qualifier values for the group property, narrowed
                // to the lookup qualifier when the row has one.
                if (_myISymbolMapping is AggregatesMapping)
                {
                    lscpv = new List<IPropertyValue>();
                    lscpv = BELLATORModel.AggregatePropertyValuesObj.GetPropValuesByPropID(_BELLATORPlantItemProperty.ID);
                }
                else
                {
                    //Getting the PropertyValues of the Selected Property
                    if (_tmpProperty.GetPropertyType() == "1")
                    {
                        lscpv = new List<IPropertyValue>();
                        lscpv = BELLATORModel.PropertyValuesObj.GetPropValuesByPropID(_tmpProperty.GetID());
                    }
                    else
                    {
                        // A blank or whitespace qualifier counts as absent, so all qualifier
                        // values of the group property are fetched.
                        if (_BELLATORPlantItemProperty.LookupQualifierID != null && _BELLATORPlantItemProperty.LookupQualifierID.Trim() != "")
                            lscpv = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetQualifierValuesFromGrpPropIdAndLkupQualId(_BELLATORPlantItemProperty.GroupPropertyID, _BELLATORPlantItemProperty.LookupQualifierID);
                        else
                            lscpv = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetGroupQualifierValuesinArrayFromGroupPropID(_BELLATORPlantItemProperty.GroupPropertyID);
                    }
                }
                
                // When no value list comes back, the radio buttons of the previous row are left in
                // groupBox1.
                if (lscpv != null)
                {
                    groupBox1.Controls.Clear();
                    // Vertical position of the next radio button, 30 pixels apart; for three
                    // values the buttons land at y = 30, 60 and 90, all at x = 20.
                    int i = 30;
                    lscpv.Sort(_propertyValuesSortOnMode);

                    foreach (IPropertyValue cpv in lscpv)
                    {
                        // Each value's mode ID is resolved through ProjectModes and the mode is
                        // kept in the button's Tag, where both btnOk_Click and
                        // ApplyConditionalFormatInfo compare its ModeId. Buttons in one container
                        // check exclusively, so at most one mode is selected.
                        BELLATORMode bellaTorMode = BELLATORModel.ProjectModes.GetModeByID(cpv.GetModeID());
                        var rb = new RadioButton();
                        rb.Text = bellaTorMode.ModeName;
                        rb.Tag = bellaTorMode;
                        groupBox1.Controls.Add(rb);
                        rb.Location = new Point(20, i);
                        i = i + 30;
                    }
                }
                // Setting the selected item here is what lets btnOk_Click proceed past its first
                // check.
                _selectedItem = _tmpProperty;

                // Controls are reset in both branches so values from the previous row never mix
                // with the saved formats loaded on top.
                if (_BELLATORPlantItemProperty.CondFormatsObj != null)
                {
                    ResetAllControls();
                    ApplyConditionalFormatInfo(_BELLATORPlantItemProperty.CondFormatsObj);
                }
                else
                {
                    ResetAllControls();
                }

            }
        }

        /// <summary>
        /// Returns the condition controls to their starting state. Unchecking condition 2 and 3
        /// raises their CheckedChanged handlers, which disable groupBox2 and groupBox3. Resetting
        /// the dialogs clears the fonts and colours that btnOk_Click would otherwise save for the
        /// next row.
        /// </summary>
        private void ResetAllControls()
        {
            chkCondition2.Checked = false;
            chkCondition3.Checked = false;

            colorDialog2.Reset();
            colorDialog3.Reset();
            colorDialog1.Reset();
            fontDialog1.Reset();
            fontDialog2.Reset();
            fontDialog3.Reset();

            // Reset returns every font dialog option to its default, which turns ShowColor off, so
            // it is switched back on to keep the fore colour selectable.
            fontDialog1.ShowColor = true;
            fontDialog2.ShowColor = true;
            fontDialog3.ShowColor = true;

            lblPreview1.BackColor = Color.White;
            lblPreView2.BackColor = Color.White;
            lblPreView3.BackColor = Color.White;
            lblPreview1.ForeColor = SystemColors.Control;
            lblPreView2.ForeColor = SystemColors.Control;
            lblPreView3.ForeColor = SystemColors.Control;
            lblPreview1.Font = defaultFont;
            lblPreView2.Font = defaultFont;
            lblPreView3.Font = defaultFont;

            // After the reset fontDialog2.Color is the dialog's default colour, so preview 2's
            // text colour is taken from it while previews 1 and 3 keep SystemColors.Control.
            lblPreView2.ForeColor = fontDialog2.Color;

            // The combo boxes are not cleared here; on the list path ApplyConditionalFormatInfo
            // sets their text for each saved condition.
            txtMax1.Text = "";
            txtMax2.Text = "";
            txtMax3.Text = "";
            txtMin1.Text = "";
            txtMin2.Text = "";
            txtMin3.Text = "";
        }

        /// <summary>
        /// Loads saved formats into the controls by ConditionID "1", "2" or "3"; any other ID is
        /// skipped. Colours are stored as ARGB integers in text: opaque white saves as "-1" and
        /// Color.FromArgb(-1) restores it. Both the dialogs and the previews are set, so pressing
        /// OK without changes writes the same values back.
        /// </summary>
        private void ApplyConditionalFormatInfo(ConditionalFormats condFormatsObj)
        {
            foreach (ConditionalFormat condition in condFormatsObj.CondFormats)
            {
                switch (condition.ConditionID)
                {
                    case "1":
                        fontDialog1.Color = Color.FromArgb(Int32.Parse(condition.ForeColor));
                        colorDialog1.Color = Color.FromArgb(Int32.Parse(condition.BackColor));
                        lblPreview1.ForeColor = Color.FromArgb(Int32.Parse(condition.ForeColor));
                        lblPreview1.BackColor = Color.FromArgb(Int32.Parse(condition.BackColor));
                        // The font is rebuilt from the saved name, whole-point size and style
                        // flags.
                        fontDialog1.Font = GetSavedFont(condition);
                        lblPreview1.Font = fontDialog1.Font;
                        //selecting modes

                        foreach (RadioButton rbtn in groupBox1.Controls)
                        {
                            // The mode is restored only from condition 1, by checking the radio
                            // button whose mode has the saved ModeID; btnOk_Click writes that
                            // single mode into every condition.
                            BELLATORMode tmpMode = (rbtn.Tag as BELLATORMode);
                            if (tmpMode.ModeId == condition.ModeID)
                            {
                                rbtn.Checked = true;
                                break;
                            }
                        }

                        // isEVV was set by the same row-change handler before this method ran.
                        // Clearing Text and then setting SelectedText leaves the saved Condition
                        // string as the combo box text, which is what OK reads back.
                        if (isEVV)
                        {
                            cmbEVV1.Text = "";
                            cmbEVV1.SelectedText = condition.Condition;
                        }
                        else
                        {
                            // The saved doubles are turned back into text with the current
                            // culture, the same text btnOk_Click validates and parses on the next
                            // save.
                            txtMin1.Text = condition.MinValue.ToString();
                            txtMax1.Text = condition.MaxValue.ToString();
                        }
                        break;
                    case "2":
                        // Checking condition 2 raises chkCondition2_CheckedChanged, which enables
                        // groupBox2.
                        chkCondition2.Checked = true;
                        fontDialog2.Color = Color.FromArgb(Int32.Parse(condition.ForeColor));
                        colorDialog2.Color = Color.FromArgb(Int32.Parse(condition.BackColor));
                        lblPreView2.ForeColor = Color.FromArgb(Int32.Parse(condition.ForeColor));
                        lblPreView2.BackColor = Color.FromArgb(Int32.Parse(condition.BackColor));
                        fontDialog2.Font = GetSavedFont(condition);
                        lblPreView2.Font = fontDialog2.Font;
                        if (isEVV)
                        {
                            cmbEVV2.Text = "";
                            cmbEVV2.SelectedText = condition.Condition;
                        }
                        else
                        {
                            txtMin2.Text = condition.MinValue.ToString();
                            txtMax2.Text = condition.MaxValue.ToString();
                        }
                        break;
                    case "3":
                        // checkBox1_CheckedChanged keeps this check only while chkCondition2 is
                        // checked, so condition 3 stays on only when condition 2 came earlier in
                        // CondFormats.
                        chkCondition3.Checked = true;
                        fontDialog3.Color = Color.FromArgb(Int32.Parse(condition.ForeColor));
                        colorDialog3.Color = Color.FromArgb(Int32.Parse(condition.BackColor));
                        lblPreView3.ForeColor = Color.FromArgb(Int32.Parse(condition.ForeColor));
                        lblPreView3.BackColor = Color.FromArgb(Int32.Parse(condition.BackColor));
                        fontDialog3.Font = GetSavedFont(condition);
                        lblPreView3.Font = fontDialog3.Font;
                        if (isEVV)
                        {
                            cmbEVV3.Text = "";
                            cmbEVV3.SelectedText = condition.Condition;
                        }
                        else
                        {
                            txtMin3.Text = condition.MinValue.ToString();
                            txtMax3.Text = condition.MaxValue.ToString();
                        }
                        break;
                }
            }
        }
        #endregion
             
        /// <summary>
        /// Combines the saved flags into one style: Bold and Italic set give Bold | Italic, value
        /// 3, and no flags leave Regular. FontSize is an integer, since btnOk_Click truncates the
        /// size, so 10.5 points is saved and rebuilt as 10.
        /// </summary>
        private static Font GetSavedFont(ConditionalFormat condition)
        {
            FontStyle style = FontStyle.Regular;
            if (condition.Bold) style |= FontStyle.Bold;
            if (condition.Italic) style |= FontStyle.Italic;
            if (condition.UnderLine) style |= FontStyle.Underline;
            if (condition.StrikeOut) style |= FontStyle.Strikeout;
            return new Font(condition.FontName, condition.FontSize, style);
        }

        /// <summary>
        /// Attached to the form's Closed event; it does nothing.
        /// </summary>
        private void ConditionalFormattingDialog_Closed(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Attached to the form's Closing event; it does nothing and never cancels the close.
        /// </summary>
        private void ConditionalFormattingDialog_Closing(object sender, CancelEventArgs e)
        {
           
        }

        /// <summary>
        /// Unchecking condition 2 also unchecks condition 3, which raises checkBox1_CheckedChanged
        /// and disables groupBox3, so condition 3 never stays active without condition 2.
        /// </summary>
        private void chkCondition2_CheckedChanged(object sender, EventArgs e)
        {
            groupBox2.Enabled = chkCondition2.Checked;
            if (!chkCondition2.Checked)
                chkCondition3.Checked = false;
        }

        /// <summary>
        /// Handler of chkCondition3. Ticking it while condition 2 is off sets it back to false,
        /// which raises this handler again; that nested call takes the else branch and disables
        /// groupBox3 before the outer call does the same.
        /// </summary>
        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            if (!chkCondition2.Checked && chkCondition3.Checked)
            {
                chkCondition3.Checked = false;
                groupBox3.Enabled = chkCondition3.Checked;
            }
            else
            {
                groupBox3.Enabled = chkCondition3.Checked;
            }
        }
        
        /// <summary>
        /// Saves the conditions of the selected property for the checked mode. The list path stores
        /// combo box text; the numeric path first validates all ranges, then stores the label text
        /// plus MinValue and MaxValue. A failed check leaves the dialog open with an error icon or
        /// message; success sets SelectedPropertyValue and closes it with OK.
        /// </summary>
        private void btnOk_Click(object sender, System.EventArgs e)
        {
            //check whether selected item is null or not return if null
            if (_selectedItem == null)
            {
                // The message is both attached to the error provider icon and shown in lblError.
                errorProvider1.SetError(lblError, Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_ATTRIBUTE_NOT_SELECTED"));
                lblError.Text = Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_ATTRIBUTE_NOT_SELECTED");
                return;
            }
            else
            {
                errorProvider1.SetError(lblError, "");
                lblError.Text = "";
            }
            
            //put format information into a temporary object

            if (isEVV)
            {
                // Every control in groupBox1 is cast to RadioButton, since row selection fills the
                // box only with mode buttons; the first checked one gives the mode.
                foreach (Control ctl in groupBox1.Controls)
                {
                    var rdbtn = (RadioButton)ctl;
                    if (rdbtn.Checked)
                    {
                        _selectedMode = (rdbtn.Tag as BELLATORMode);
                        break;
                    }
                }
                if (_selectedMode != null)
                {
                    errorProvider1.SetError(lblError, "");
                    lblError.Text = "";
                    // Condition 1 always counts, and each ticked box adds one. Both boxes ticked
                    // gives three entries and only condition 2 gives two; since 3 cannot stay
                    // ticked without 2, array index plus one equals the ConditionID.
                    int noOfConditions = 1;
                    if (chkCondition2.Checked) noOfConditions++;
                    if (chkCondition3.Checked) noOfConditions++;

                    // On this path the selected item is used as an BELLATORSiteComponentProperty, so
                    // the property ID comes from its ID field rather than GetID().
                    BELLATORSiteComponentProperty tmpSCProp = _selectedItem as BELLATORSiteComponentProperty;
                    ConditionalFormats tmpCondFormats = new ConditionalFormats();
                    ConditionalFormat[] tmpFormat = new ConditionalFormat[noOfConditions];
                    tmpFormat[0] = new ConditionalFormat();
                    tmpFormat[0].ConditionID = "1";
                    // The displayed combo box text is stored as the condition, not the bound
                    // EVVID.
                    tmpFormat[0].Condition = cmbEVV1.Text;
                    // Every save gives each condition a fresh GUID, so IDs do not survive a
                    // re-save.
                    tmpFormat[0].ID = Guid.NewGuid().ToString();
                    tmpFormat[0].PropertyID = tmpSCProp.ID;
                    tmpFormat[0].ModeID = this._selectedMode.ModeId;
                    tmpFormat[0].Italic = fontDialog1.Font.Italic;
                    tmpFormat[0].UnderLine = fontDialog1.Font.Underline;
                    tmpFormat[0].Bold = fontDialog1.Font.Bold;
                    tmpFormat[0].StrikeOut = fontDialog1.Font.Strikeout;
                    // The cast truncates the size: 10.5 points is stored as 10.
                    tmpFormat[0].FontSize = (int)fontDialog1.Font.Size;
                    tmpFormat[0].FontName = fontDialog1.Font.Name;
                    // Colours are stored as ARGB integers in text, which
                    // ApplyConditionalFormatInfo parses back with Color.FromArgb.
                    tmpFormat[0].ForeColor = fontDialog1.Color.ToArgb().ToString();
                    tmpFormat[0].BackColor = colorDialog1.Color.ToArgb().ToString();
                    if (tmpFormat.Length > 1)
                    {
                        tmpFormat[1] = new ConditionalFormat();
                        tmpFormat[1].ConditionID = "2";
                        tmpFormat[1].Condition = cmbEVV2.Text;
                        tmpFormat[1].ID = Guid.NewGuid().ToString();
                        tmpFormat[1].PropertyID = tmpSCProp.ID;
                        tmpFormat[1].ModeID = this._selectedMode.ModeId;
                        tmpFormat[1].Italic = fontDialog2.Font.Italic;
                        tmpFormat[1].UnderLine = fontDialog2.Font.Underline;
                        tmpFormat[1].Bold = fontDialog2.Font.Bold;
                        tmpFormat[1].StrikeOut = fontDialog2.Font.Strikeout;
                        tmpFormat[1].FontSize = (int)fontDialog2.Font.Size;
                        tmpFormat[1].FontName = fontDialog2.Font.Name;
                        tmpFormat[1].ForeColor = fontDialog2.Color.ToArgb().ToString();
                        tmpFormat[1].BackColor = colorDialog2.Color.ToArgb().ToString();
                    }
                    if (tmpFormat.Length > 2)
                    {
                        tmpFormat[2] = new ConditionalFormat();
                        tmpFormat[2].ConditionID = "3";
                        tmpFormat[2].Condition = cmbEVV3.Text;
                        tmpFormat[2].ID = Guid.NewGuid().ToString();
                        tmpFormat[2].PropertyID = tmpSCProp.ID;
                        tmpFormat[2].ModeID = this._selectedMode.ModeId;
                        tmpFormat[2].Italic = fontDialog3.Font.Italic;
                        tmpFormat[2].UnderLine = fontDialog3.Font.Underline;
                        tmpFormat[2].Bold = fontDialog3.Font.Bold;
                        tmpFormat[2].StrikeOut = fontDialog3.Font.Strikeout;
                        tmpFormat[2].FontSize = (int)fontDialog3.Font.Size;
                        tmpFormat[2].FontName = fontDialog3.Font.Name;
                        tmpFormat[2].ForeColor = fontDialog3.Color.ToArgb().ToString();
                        tmpFormat[2].BackColor = colorDialog3.Color.ToArgb().ToString();
                    }
                    // When the property already carries format XML, its stored record is fetched
                    // by property ID, marked for deletion, dropped from the model collection and
                    // committed before the new record is written.
                    if (tmpSCProp.ConditionalFormatXML != null)
                    {
                        BELLATORConditionalFormat tmpFormatToDelete = BELLATORModel.ConditionalFormatObj.GetFormatByPropertyID(tmpSCProp.ID);
                        tmpFormatToDelete.ObjectState = Valnoria.Globals.Enums.DBOperation.Delete;
                        BELLATORModel.ConditionalFormatObj.Remove(tmpFormatToDelete);
                        _app.DBManagerObj.CommitObject(tmpFormatToDelete);
                    }
                    tmpCondFormats.CondFormats = tmpFormat;
                    tmpSCProp.ConditionalFormatsObj = tmpCondFormats;
                    // The new record is committed to the database and then added to the model
                    // collection, so the next save finds it through GetFormatByPropertyID.
                    BELLATORConditionalFormat tmpFormatToCommit = new BELLATORConditionalFormat();
                    tmpFormatToCommit.PropertyID = tmpSCProp.ID;
                    tmpFormatToCommit.FormatXml = tmpSCProp.ConditionalFormatXML;
                    _app.DBManagerObj.CommitObject(tmpFormatToCommit);
                    BELLATORModel.ConditionalFormatObj.Add(tmpFormatToCommit);

                    // The result exposed to the caller is the property's value for the chosen
                    // mode; on this path it is cast to the site component value type.
                    _selectedPropertyValue = (BELLATORSiteComponentPropertyValue)tmpSCProp.GetPropertyValueForMode(this._selectedMode.ModeId);

                    // Setting DialogResult on a modal form closes it and returns OK to the caller.
                    DialogResult = DialogResult.OK;
                }
                else
                {                    
                    // With no mode checked nothing is saved and the dialog stays open.
                    errorProvider1.SetError(lblError, Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_MODE_NOT_SELECTED"));
                    lblError.Text = Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_MODE_NOT_SELECTED");
                }
            }
            else
            {
                // ValidateForNumeric only ever clears valid, so one bad box keeps it false; both
                // boxes of a pair are checked before returning so each bad box gets its own error
                // icon.
                bool valid = true;
                ValidateForNumeric(txtMin1, ref valid);
                ValidateForNumeric(txtMax1, ref valid);
                if (!valid)
                    return;
                if (chkCondition2.Checked)
                {
                    ValidateForNumeric(txtMin2, ref valid);
                    ValidateForNumeric(txtMax2, ref valid);
                    if (!valid)
                        return;
                    
                    // Each end of range 2 is tested against range 1. With condition 1 at 10 to 20,
                    // a condition 2 minimum of 15 raises an error on txtMin2, while 25 to 30
                    // passes both tests.
                    bool checkCondn = false;
                    double c1Min, c1Max, c2Min, c2Max;
                    c1Min = Double.Parse(txtMin1.Text);
                    c1Max = Double.Parse(txtMax1.Text);
                    c2Min = Double.Parse(txtMin2.Text);
                    c2Max = Double.Parse(txtMax2.Text);
                    checkCondn = Utils.Validator.Validator.IsDoubleNumberInRange(c2Min, c1Min, c1Max);
                    if (checkCondn)
                    {
                        errorProvider1.SetError(txtMin2, Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_RANGE_OVERLAPE_WITH_C1"));
                        return;
                    }
                    checkCondn = Utils.Validator.Validator.IsDoubleNumberInRange(c2Max, c1Min, c1Max);
                    if (checkCondn)
                    {
                        errorProvider1.SetError(txtMax2, Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_RANGE_OVERLAPE_WITH_C1"));
                        return;
                    }
                }
                // Range 3 is compared only with range 2. Condition 3 can stay checked only while
                // condition 2 is, so txtMin2 and txtMax2 have already passed validation above.
                if (chkCondition3.Checked)
                {
                    ValidateForNumeric(txtMin3, ref valid);
                    ValidateForNumeric(txtMax3, ref valid);
                    if (!valid)
                        return;
                    
                    bool checkCondn = false;
                    double c2Min, c2Max, c3Min, c3Max;
                    c2Min = Double.Parse(txtMin2.Text);
                    c2Max = Double.Parse(txtMax2.Text);
                    c3Min = Double.Parse(txtMin3.Text);
                    c3Max = Double.Parse(txtMax3.Text);
                    checkCondn = Utils.Validator.Validator.IsDoubleNumberInRange(c3Min, c2Min, c2Max);
                    if (checkCondn)
                    {
                        errorProvider1.SetError(txtMin3, Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_RANGE_OVERLAPE_WITH_C2"));
                        return;
                    }
                    checkCondn = Utils.Validator.Validator.IsDoubleNumberInRange(c3Max, c2Min, c2Max);
                    if (checkCondn)
                    {
                        errorProvider1.SetError(txtMax3, Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_RANGE_OVERLAPE_WITH_C2"));
                        return;
                    }
                }
                if (!valid)
                    return;

                // Same mode lookup as on the list path, done only after every range check has
                // passed.
                foreach (Control ctl in groupBox1.Controls)
                {
                    var rdbtn = (RadioButton)ctl;
                    if (rdbtn.Checked)
                    {
                        _selectedMode = (rdbtn.Tag as BELLATORMode);
                        break;
                    }
                }
                if (_selectedMode != null)
                {
                    errorProvider1.SetError(lblError, "");
                    lblError.Text = "";
                    int noOfConditions = 1;
                    if (chkCondition2.Checked) noOfConditions++;
                    if (chkCondition3.Checked) noOfConditions++;
                    
                    // This path works through the IProperty interface, taking the property ID from
                    // GetID().
                    IProperty tmpSCProp = _selectedItem;
                    ConditionalFormats tmpCondFormats = new ConditionalFormats();
                    ConditionalFormat[] tmpFormat = new ConditionalFormat[noOfConditions];
                    tmpFormat[0] = new ConditionalFormat();
                    tmpFormat[0].ConditionID = "1";
                    // The label's text is stored as the condition, and the range goes into
                    // MinValue and MaxValue.
                    tmpFormat[0].Condition = lblIsinRange1.Text;
                    tmpFormat[0].ID = Guid.NewGuid().ToString();
                    tmpFormat[0].PropertyID = tmpSCProp.GetID();
                    tmpFormat[0].ModeID = this._selectedMode.ModeId;
                    tmpFormat[0].Italic = fontDialog1.Font.Italic;
                    tmpFormat[0].UnderLine = fontDialog1.Font.Underline;
                    tmpFormat[0].Bold = fontDialog1.Font.Bold;
                    tmpFormat[0].StrikeOut = fontDialog1.Font.Strikeout;
                    tmpFormat[0].MinValue = Double.Parse(txtMin1.Text);
                    tmpFormat[0].MaxValue = Double.Parse(txtMax1.Text);
                    tmpFormat[0].FontSize = (int)fontDialog1.Font.Size;
                    tmpFormat[0].FontName = fontDialog1.Font.Name;
                    tmpFormat[0].ForeColor = fontDialog1.Color.ToArgb().ToString();
                    tmpFormat[0].BackColor = colorDialog1.Color.ToArgb().ToString();
                    if (tmpFormat.Length > 1)
                    {
                        tmpFormat[1] = new ConditionalFormat();
                        tmpFormat[1].ConditionID = "2";
                        tmpFormat[1].Condition = lblIsInRange2.Text;
                        tmpFormat[1].ID = Guid.NewGuid().ToString();
                        tmpFormat[1].PropertyID = tmpSCProp.GetID();
                        tmpFormat[1].ModeID = this._selectedMode.ModeId;
                        tmpFormat[1].Italic = fontDialog2.Font.Italic;
                        tmpFormat[1].UnderLine = fontDialog2.Font.Underline;
                        tmpFormat[1].Bold = fontDialog2.Font.Bold;
                        tmpFormat[1].StrikeOut = fontDialog2.Font.Strikeout;
                        tmpFormat[1].MinValue = Double.Parse(txtMin2.Text);
                        tmpFormat[1].MaxValue = Double.Parse(txtMax2.Text);
                        tmpFormat[1].FontSize = (int)fontDialog2.Font.Size;
                        tmpFormat[1].FontName = fontDialog2.Font.Name;
                        tmpFormat[1].ForeColor = fontDialog2.Color.ToArgb().ToString();
                        tmpFormat[1].BackColor = colorDialog2.Color.ToArgb().ToString();
                    }
                    if (tmpFormat.Length > 2)
                    {
                        tmpFormat[2] = new ConditionalFormat();
                        tmpFormat[2].ConditionID = "3";
                        tmpFormat[2].Condition = lblIsInRange3.Text;
                        tmpFormat[2].ID = Guid.NewGuid().ToString();
                        tmpFormat[2].PropertyID = tmpSCProp.GetID();
                        tmpFormat[2].ModeID = this._selectedMode.ModeId;
                        tmpFormat[2].Italic = fontDialog3.Font.Italic;
                        tmpFormat[2].UnderLine = fontDialog3.Font.Underline;
                        tmpFormat[2].Bold = fontDialog3.Font.Bold;
                        tmpFormat[2].StrikeOut = fontDialog3.Font.Strikeout;
                        tmpFormat[2].MinValue = Double.Parse(txtMin3.Text);
                        tmpFormat[2].MaxValue = Double.Parse(txtMax3.Text);
                        tmpFormat[2].FontSize = (int)fontDialog3.Font.Size;
                        tmpFormat[2].FontName = fontDialog3.Font.Name;
                        tmpFormat[2].ForeColor = fontDialog3.Color.ToArgb().ToString();
                        tmpFormat[2].BackColor = colorDialog3.Color.ToArgb().ToString();
                    }
                    // An existing format record for the property is deleted before the new one is
                    // committed, as on the list path.
                    if (tmpSCProp.ConditionalFormatXML != null)
                    {
                        BELLATORConditionalFormat tmpFormatToDelete = BELLATORModel.ConditionalFormatObj.GetFormatByPropertyID(tmpSCProp.GetID());
                        tmpFormatToDelete.ObjectState = Valnoria.Globals.Enums.DBOperation.Delete;
                        BELLATORModel.ConditionalFormatObj.Remove(tmpFormatToDelete);
                        _app.DBManagerObj.CommitObject(tmpFormatToDelete);
                    }
                    tmpCondFormats.CondFormats = tmpFormat;
                    tmpSCProp.ConditionalFormatsObj = tmpCondFormats;
                    BELLATORConditionalFormat tmpFormatToCommit = new BELLATORConditionalFormat();
                    tmpFormatToCommit.PropertyID = tmpSCProp.GetID();
                    tmpFormatToCommit.FormatXml = tmpSCProp.ConditionalFormatXML;
                    _app.DBManagerObj.CommitObject(tmpFormatToCommit);
                    BELLATORModel.ConditionalFormatObj.Add(tmpFormatToCommit);

                    // The result is the value for the chosen mode, returned as the interface type
                    // and read by the caller after OK.
                    _selectedPropertyValue = (IPropertyValue)tmpSCProp.GetPropertyValueForMode(this._selectedMode.ModeId);

                    DialogResult = DialogResult.OK;
                }
                else
                {
                    errorProvider1.SetError(lblError, Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_MODE_NOT_SELECTED"));
                    lblError.Text = Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_MODE_NOT_SELECTED");
                }
            }
        }       
        #region"Public Property"

        /// <summary>
        /// Value of the selected property for the mode chosen on OK; null until a save succeeds.
        /// </summary>
        public IPropertyValue SelectedPropertyValue
        {
            get
            {
                return _selectedPropertyValue;
            }
            set
            {
                _selectedPropertyValue = value;
            }
        }

        /// <summary>
        /// Reports whether the apply-to-symbol box is ticked; the caller decides what to do with
        /// it.
        /// </summary>
        public bool IsSymbolSelected
        {
            get
            {
                return chkApplytoSymbol.Checked;
            }
        }

        #endregion

        /// <summary>
        /// Condition 2 counterpart of btnFormat_Click; fontDialog2 keeps the choice that
        /// btnOk_Click saves.
        /// </summary>
        private void btnFormat2_Click(object sender, EventArgs e)
        {
            if (DialogResult.OK == fontDialog2.ShowDialog(this))
            {
                lblPreView2.Font = fontDialog2.Font;
                lblPreView2.ForeColor = fontDialog2.Color;
            }
        }

        /// <summary>
        /// Condition 3 counterpart of btnFormat_Click; fontDialog3 keeps the choice that
        /// btnOk_Click saves.
        /// </summary>
        private void btnFormat3_Click(object sender, EventArgs e)
        {
            if (DialogResult.OK == fontDialog3.ShowDialog(this))
            {
                lblPreView3.Font = fontDialog3.Font;
                lblPreView3.ForeColor = fontDialog3.Color;
            }
        }

        /// <summary>
        /// Sets condition 2's back colour in colorDialog2 and mirrors it on preview 2 only when the
        /// dialog returns OK.
        /// </summary>
        private void btnSetColor2_Click(object sender, EventArgs e)
        {
            if (DialogResult.OK == colorDialog2.ShowDialog(this))
            {
                lblPreView2.BackColor = colorDialog2.Color;
            }
        }
        /// <summary>
        /// Sets condition 3's back colour in colorDialog3 and mirrors it on preview 3 only when the
        /// dialog returns OK.
        /// </summary>
        private void btnSetColor3_Click(object sender, EventArgs e)
        {
            if (DialogResult.OK == colorDialog3.ShowDialog(this))
            {
                lblPreView3.BackColor = colorDialog3.Color;
            }
        }

        /// <summary>
        /// Clears the box's error when its text is a number and not empty; otherwise shows the
        /// invalid-number message and sets the flag false. The flag is never set back to true, so
        /// calls made in a row accumulate failures; callers read the ref flag rather than the
        /// return value.
        /// </summary>
        private bool ValidateForNumeric(TextBox txtBox, ref bool isValidated)
        {
            if (Utils.Validator.Validator.IsNumber(txtBox.Text) && txtBox.Text != "")
            {
                errorProvider1.SetError(txtBox, "");
            }
            else
            {
                errorProvider1.SetError(txtBox, Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_INVALID_NUMBER"));
                isValidated = false;
            }
            return isValidated;
        }
    }    
}
