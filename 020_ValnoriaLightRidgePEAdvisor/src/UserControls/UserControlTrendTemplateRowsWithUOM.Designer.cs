using Valnoria.LightRidge.PEAdvisor.DataStore;

namespace Valnoria.LightRidge.PEAdvisor.UserControls
{
    partial class UserControlTrendTemplateRowsWithUOM
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelID = new System.Windows.Forms.Label();
            this.comboBoxSeriesStyle = new System.Windows.Forms.ComboBox();
            this.comboBoxSymbolShape = new System.Windows.Forms.ComboBox();
            this.checkBoxLog = new System.Windows.Forms.CheckBox();
            this.panelSeriesColor = new System.Windows.Forms.Panel();
            this.buttonSeriesColor = new System.Windows.Forms.Button();
            this.labelSeriesColor = new System.Windows.Forms.Label();
            this.panelSymbolColor = new System.Windows.Forms.Panel();
            this.buttonSymbolColor = new System.Windows.Forms.Button();
            this.labelSymbolColor = new System.Windows.Forms.Label();
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            this.comboBoxUOM = new System.Windows.Forms.ComboBox();
            this.panelSeriesColor.SuspendLayout();
            this.panelSymbolColor.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelID
            // 
            this.labelID.Location = new System.Drawing.Point(16, 8);
            this.labelID.Name = "labelID";
            this.labelID.Size = new System.Drawing.Size(40, 23);
            this.labelID.TabIndex = 17;
            // 
            // comboBoxSeriesStyle
            // 
            this.comboBoxSeriesStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSeriesStyle.Location = new System.Drawing.Point(120, 8);
            this.comboBoxSeriesStyle.Name = "comboBoxSeriesStyle";
            this.comboBoxSeriesStyle.Size = new System.Drawing.Size(121, 21);
            this.comboBoxSeriesStyle.TabIndex = 18;
            // 
            // comboBoxSymbolShape
            // 
            this.comboBoxSymbolShape.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSymbolShape.Location = new System.Drawing.Point(264, 8);
            this.comboBoxSymbolShape.Name = "comboBoxSymbolShape";
            this.comboBoxSymbolShape.Size = new System.Drawing.Size(121, 21);
            this.comboBoxSymbolShape.TabIndex = 19;
            // 
            // checkBoxLog
            // 
            this.checkBoxLog.Location = new System.Drawing.Point(80, 8);
            this.checkBoxLog.Name = "checkBoxLog";
            this.checkBoxLog.Size = new System.Drawing.Size(16, 24);
            this.checkBoxLog.TabIndex = 22;
            // 
            // panelSeriesColor
            // 
            this.panelSeriesColor.Controls.Add(this.buttonSeriesColor);
            this.panelSeriesColor.Controls.Add(this.labelSeriesColor);
            this.panelSeriesColor.Location = new System.Drawing.Point(567, 8);
            this.panelSeriesColor.Name = "panelSeriesColor";
            this.panelSeriesColor.Size = new System.Drawing.Size(107, 25);
            this.panelSeriesColor.TabIndex = 23;
            // 
            // buttonSeriesColor
            // 
            this.buttonSeriesColor.Location = new System.Drawing.Point(28, -1);
            this.buttonSeriesColor.Name = "buttonSeriesColor";
            this.buttonSeriesColor.Size = new System.Drawing.Size(75, 23);
            this.buttonSeriesColor.TabIndex = 1;
            this.buttonSeriesColor.Text = "SID_CHANGE";
            this.buttonSeriesColor.UseVisualStyleBackColor = true;
            this.buttonSeriesColor.Click += new System.EventHandler(this.buttonSeriesColor_Click);
            // 
            // labelSeriesColor
            // 
            this.labelSeriesColor.AutoSize = true;
            this.labelSeriesColor.BackColor = System.Drawing.Color.Green;
            this.labelSeriesColor.Location = new System.Drawing.Point(3, 3);
            this.labelSeriesColor.Name = "labelSeriesColor";
            this.labelSeriesColor.Size = new System.Drawing.Size(19, 13);
            this.labelSeriesColor.TabIndex = 0;
            this.labelSeriesColor.Text = "    ";
            // 
            // panelSymbolColor
            // 
            this.panelSymbolColor.Controls.Add(this.buttonSymbolColor);
            this.panelSymbolColor.Controls.Add(this.labelSymbolColor);
            this.panelSymbolColor.Location = new System.Drawing.Point(432, 8);
            this.panelSymbolColor.Name = "panelSymbolColor";
            this.panelSymbolColor.Size = new System.Drawing.Size(107, 25);
            this.panelSymbolColor.TabIndex = 24;
            // 
            // buttonSymbolColor
            // 
            this.buttonSymbolColor.Location = new System.Drawing.Point(28, -1);
            this.buttonSymbolColor.Name = "buttonSymbolColor";
            this.buttonSymbolColor.Size = new System.Drawing.Size(75, 23);
            this.buttonSymbolColor.TabIndex = 1;
            this.buttonSymbolColor.Text = "SID_CHANGE";
            this.buttonSymbolColor.UseVisualStyleBackColor = true;
            this.buttonSymbolColor.Click += new System.EventHandler(this.buttonSymbolColor_Click);
            // 
            // labelSymbolColor
            // 
            this.labelSymbolColor.AutoSize = true;
            this.labelSymbolColor.BackColor = System.Drawing.Color.Green;
            this.labelSymbolColor.Location = new System.Drawing.Point(3, 5);
            this.labelSymbolColor.Name = "labelSymbolColor";
            this.labelSymbolColor.Size = new System.Drawing.Size(19, 13);
            this.labelSymbolColor.TabIndex = 0;
            this.labelSymbolColor.Text = "    ";
            // 
            // colorDialog1
            // 
            this.colorDialog1.Color = System.Drawing.Color.Green;
            // 
            // comboBoxUOM
            // 
            this.comboBoxUOM.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxUOM.FormattingEnabled = true;
            this.comboBoxUOM.Location = new System.Drawing.Point(723, 7);
            this.comboBoxUOM.Name = "comboBoxUOM";
            this.comboBoxUOM.Size = new System.Drawing.Size(121, 21);
            this.comboBoxUOM.TabIndex = 25;
            // 
            // UserControlTrendTemplateRowsWithUOM
            // 
            this.Controls.Add(this.comboBoxUOM);
            this.Controls.Add(this.panelSeriesColor);
            this.Controls.Add(this.panelSymbolColor);
            this.Controls.Add(this.comboBoxSymbolShape);
            this.Controls.Add(this.comboBoxSeriesStyle);
            this.Controls.Add(this.checkBoxLog);
            this.Controls.Add(this.labelID);
            this.Name = "UserControlTrendTemplateRowsWithUOM";
            this.Size = new System.Drawing.Size(884, 42);
            this.Load += new System.EventHandler(this.UserControlTrendTemplateRows_Load);
            this.panelSeriesColor.ResumeLayout(false);
            this.panelSeriesColor.PerformLayout();
            this.panelSymbolColor.ResumeLayout(false);
            this.panelSymbolColor.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        public System.Windows.Forms.Label labelID;
        public System.Windows.Forms.ComboBox comboBoxSeriesStyle;
        public System.Windows.Forms.ComboBox comboBoxSymbolShape;
        public System.Windows.Forms.CheckBox checkBoxLog;
        private System.Windows.Forms.Panel panelSeriesColor;
        private System.Windows.Forms.Button buttonSeriesColor;
        public System.Windows.Forms.Label labelSeriesColor;
        private System.Windows.Forms.Panel panelSymbolColor;
        private System.Windows.Forms.Button buttonSymbolColor;
        public System.Windows.Forms.Label labelSymbolColor;
        private System.Windows.Forms.ColorDialog colorDialog1;
        public System.Windows.Forms.ComboBox comboBoxUOM;

    }
}
