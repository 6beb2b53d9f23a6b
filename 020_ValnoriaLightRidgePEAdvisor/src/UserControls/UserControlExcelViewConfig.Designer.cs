namespace Valnoria.LightRidge.PEAdvisor.UserControls
{
    partial class UserControlExcelViewConfig
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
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
            this.groupBoxExcelViews = new System.Windows.Forms.GroupBox();
            this.buttonDelete = new System.Windows.Forms.Button();
            this.labelExcelViews = new System.Windows.Forms.Label();
            this.comboBoxExcelViews = new System.Windows.Forms.ComboBox();
            this.panelUCContainer = new System.Windows.Forms.Panel();
            this.radioButtonNameRange = new System.Windows.Forms.RadioButton();
            this.radioButtonChartSheet = new System.Windows.Forms.RadioButton();
            this.radioButtonChart = new System.Windows.Forms.RadioButton();
            this.userControlChartsConfig1 = new Valnoria.LightRidge.PEAdvisor.UserControls.UserControlChartsConfig();
            this.groupBoxExcelViews.SuspendLayout();
            this.panelUCContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxExcelViews
            // 
            this.groupBoxExcelViews.Controls.Add(this.buttonDelete);
            this.groupBoxExcelViews.Controls.Add(this.labelExcelViews);
            this.groupBoxExcelViews.Controls.Add(this.comboBoxExcelViews);
            this.groupBoxExcelViews.Controls.Add(this.panelUCContainer);
            this.groupBoxExcelViews.Controls.Add(this.radioButtonNameRange);
            this.groupBoxExcelViews.Controls.Add(this.radioButtonChartSheet);
            this.groupBoxExcelViews.Controls.Add(this.radioButtonChart);
            this.groupBoxExcelViews.Location = new System.Drawing.Point(19, 3);
            this.groupBoxExcelViews.Name = "groupBoxExcelViews";
            this.groupBoxExcelViews.Size = new System.Drawing.Size(333, 319);
            this.groupBoxExcelViews.TabIndex = 0;
            this.groupBoxExcelViews.TabStop = false;
            this.groupBoxExcelViews.Tag = "SID_EXCEL_VIEWS";
            // 
            // buttonDelete
            // 
            this.buttonDelete.AutoSize = true;
            this.buttonDelete.Location = new System.Drawing.Point(116, 54);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Size = new System.Drawing.Size(75, 23);
            this.buttonDelete.TabIndex = 6;
            this.buttonDelete.Tag = "SID_DELETE";
            this.buttonDelete.UseVisualStyleBackColor = true;
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // labelExcelViews
            // 
            this.labelExcelViews.AutoSize = true;
            this.labelExcelViews.Location = new System.Drawing.Point(6, 22);
            this.labelExcelViews.Name = "labelExcelViews";
            this.labelExcelViews.Size = new System.Drawing.Size(0, 13);
            this.labelExcelViews.TabIndex = 5;
            this.labelExcelViews.Tag = "SID_CREATED_EXCEL_VIEWS";
            // 
            // comboBoxExcelViews
            // 
            this.comboBoxExcelViews.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxExcelViews.FormattingEnabled = true;
            this.comboBoxExcelViews.Location = new System.Drawing.Point(129, 19);
            this.comboBoxExcelViews.Name = "comboBoxExcelViews";
            this.comboBoxExcelViews.Size = new System.Drawing.Size(178, 21);
            this.comboBoxExcelViews.TabIndex = 4;
            // 
            // panelUCContainer
            // 
            this.panelUCContainer.Controls.Add(this.userControlChartsConfig1);
            this.panelUCContainer.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelUCContainer.Location = new System.Drawing.Point(3, 119);
            this.panelUCContainer.Name = "panelUCContainer";
            this.panelUCContainer.Size = new System.Drawing.Size(327, 197);
            this.panelUCContainer.TabIndex = 3;
            // 
            // radioButtonNameRange
            // 
            this.radioButtonNameRange.AutoSize = true;
            this.radioButtonNameRange.Location = new System.Drawing.Point(242, 96);
            this.radioButtonNameRange.Name = "radioButtonNameRange";
            this.radioButtonNameRange.Size = new System.Drawing.Size(14, 13);
            this.radioButtonNameRange.TabIndex = 2;
            this.radioButtonNameRange.Tag = "SID_NAME_RANGE";
            this.radioButtonNameRange.UseVisualStyleBackColor = true;
            this.radioButtonNameRange.CheckedChanged += new System.EventHandler(this.radioButtonNameRange_CheckedChanged);
            // 
            // radioButtonChartSheet
            // 
            this.radioButtonChartSheet.AutoSize = true;
            this.radioButtonChartSheet.Location = new System.Drawing.Point(129, 96);
            this.radioButtonChartSheet.Name = "radioButtonChartSheet";
            this.radioButtonChartSheet.Size = new System.Drawing.Size(14, 13);
            this.radioButtonChartSheet.TabIndex = 1;
            this.radioButtonChartSheet.Tag = "SID_CHART_SHEET";
            this.radioButtonChartSheet.UseVisualStyleBackColor = true;
            this.radioButtonChartSheet.CheckedChanged += new System.EventHandler(this.radioButtonChartSheet_CheckedChanged);
            // 
            // radioButtonChart
            // 
            this.radioButtonChart.AutoSize = true;
            this.radioButtonChart.Checked = true;
            this.radioButtonChart.Location = new System.Drawing.Point(38, 96);
            this.radioButtonChart.Name = "radioButtonChart";
            this.radioButtonChart.Size = new System.Drawing.Size(14, 13);
            this.radioButtonChart.TabIndex = 0;
            this.radioButtonChart.TabStop = true;
            this.radioButtonChart.Tag = "SID_EXCEL_CHART";
            this.radioButtonChart.UseVisualStyleBackColor = true;
            this.radioButtonChart.CheckedChanged += new System.EventHandler(this.radioButtonChart_CheckedChanged);
            // 
            // userControlChartsConfig1
            // 
            this.userControlChartsConfig1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.userControlChartsConfig1.Location = new System.Drawing.Point(0, 0);
            this.userControlChartsConfig1.Name = "userControlChartsConfig1";
            this.userControlChartsConfig1.Size = new System.Drawing.Size(327, 197);
            this.userControlChartsConfig1.TabIndex = 0;
            // 
            // UserControlExcelViewConfig
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBoxExcelViews);
            this.Name = "UserControlExcelViewConfig";
            this.Size = new System.Drawing.Size(530, 460);
            this.groupBoxExcelViews.ResumeLayout(false);
            this.groupBoxExcelViews.PerformLayout();
            this.panelUCContainer.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.GroupBox groupBoxExcelViews;
        private System.Windows.Forms.RadioButton radioButtonNameRange;
        private System.Windows.Forms.RadioButton radioButtonChartSheet;
        private System.Windows.Forms.RadioButton radioButtonChart;
        private System.Windows.Forms.Panel panelUCContainer;
        private UserControlChartsConfig userControlChartsConfig1;
        private System.Windows.Forms.Label labelExcelViews;
        private System.Windows.Forms.ComboBox comboBoxExcelViews;
        private System.Windows.Forms.Button buttonDelete;
    }
}
