namespace Valnoria.LightRidge.PEAdvisor.UserControls
{
    partial class UserControlTrendXY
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
            //remove the event handler
			_bellatorApp.RunControllerObj.TrendPointRecieved -= new TrendPointRecievedDel(RunControllerObj_TrendPointRecieved);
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
            this.panelDateTime = new System.Windows.Forms.Panel();
            this.labelYUOM = new System.Windows.Forms.Label();
            this.labelXUOM = new System.Windows.Forms.Label();
            this.comboBoxYUOM = new System.Windows.Forms.ComboBox();
            this.comboBoxXUOM = new System.Windows.Forms.ComboBox();
            this.buttonShowAll = new System.Windows.Forms.Button();
            this.buttonApply = new System.Windows.Forms.Button();
            this.dateTimePicker2 = new System.Windows.Forms.DateTimePicker();
            this.labelDTEnd = new System.Windows.Forms.Label();
            this.labelDTStart = new System.Windows.Forms.Label();
            this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
            this.chartControlTrend = new Syncfusion.Windows.Forms.Chart.ChartControl();
            this.panelDateTime.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelDateTime
            // 
            this.panelDateTime.BackColor = System.Drawing.Color.White;
            this.panelDateTime.Controls.Add(this.labelYUOM);
            this.panelDateTime.Controls.Add(this.labelXUOM);
            this.panelDateTime.Controls.Add(this.comboBoxYUOM);
            this.panelDateTime.Controls.Add(this.comboBoxXUOM);
            this.panelDateTime.Controls.Add(this.buttonShowAll);
            this.panelDateTime.Controls.Add(this.buttonApply);
            this.panelDateTime.Controls.Add(this.dateTimePicker2);
            this.panelDateTime.Controls.Add(this.labelDTEnd);
            this.panelDateTime.Controls.Add(this.labelDTStart);
            this.panelDateTime.Controls.Add(this.dateTimePicker1);
            this.panelDateTime.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelDateTime.Location = new System.Drawing.Point(0, 0);
            this.panelDateTime.Name = "panelDateTime";
            this.panelDateTime.Size = new System.Drawing.Size(704, 80);
            this.panelDateTime.TabIndex = 0;
            // 
            // labelYUOM
            // 
            this.labelYUOM.AutoSize = true;
            this.labelYUOM.Location = new System.Drawing.Point(245, 50);
            this.labelYUOM.Name = "labelYUOM";
            this.labelYUOM.Size = new System.Drawing.Size(69, 13);
            this.labelYUOM.TabIndex = 9;
            this.labelYUOM.Text = "SID_Y_UOM";
            // 
            // labelXUOM
            // 
            this.labelXUOM.AutoSize = true;
            this.labelXUOM.Location = new System.Drawing.Point(26, 46);
            this.labelXUOM.Name = "labelXUOM";
            this.labelXUOM.Size = new System.Drawing.Size(69, 13);
            this.labelXUOM.TabIndex = 8;
            this.labelXUOM.Text = "SID_X_UOM";
            // 
            // comboBoxYUOM
            // 
            this.comboBoxYUOM.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxYUOM.FormattingEnabled = true;
            this.comboBoxYUOM.Location = new System.Drawing.Point(339, 43);
            this.comboBoxYUOM.Name = "comboBoxYUOM";
            this.comboBoxYUOM.Size = new System.Drawing.Size(121, 21);
            this.comboBoxYUOM.TabIndex = 7;
            this.comboBoxYUOM.SelectedIndexChanged += new System.EventHandler(this.comboBoxYUOM_SelectedIndexChanged);
            // 
            // comboBoxXUOM
            // 
            this.comboBoxXUOM.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxXUOM.FormattingEnabled = true;
            this.comboBoxXUOM.Location = new System.Drawing.Point(80, 43);
            this.comboBoxXUOM.Name = "comboBoxXUOM";
            this.comboBoxXUOM.Size = new System.Drawing.Size(121, 21);
            this.comboBoxXUOM.TabIndex = 6;
            this.comboBoxXUOM.SelectedIndexChanged += new System.EventHandler(this.comboBoxXUOM_SelectedIndexChanged);
            // 
            // buttonShowAll
            // 
            this.buttonShowAll.Location = new System.Drawing.Point(578, 7);
            this.buttonShowAll.Name = "buttonShowAll";
            this.buttonShowAll.Size = new System.Drawing.Size(75, 23);
            this.buttonShowAll.TabIndex = 5;
            this.buttonShowAll.Text = "SID_SHOW_ALL";
            this.buttonShowAll.UseVisualStyleBackColor = true;
            this.buttonShowAll.Click += new System.EventHandler(this.buttonShowAll_Click);
            // 
            // buttonApply
            // 
            this.buttonApply.Location = new System.Drawing.Point(464, 7);
            this.buttonApply.Name = "buttonApply";
            this.buttonApply.Size = new System.Drawing.Size(75, 23);
            this.buttonApply.TabIndex = 4;
            this.buttonApply.Text = "SID_APPLY";
            this.buttonApply.UseVisualStyleBackColor = true;
            this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
            // 
            // dateTimePicker2
            // 
            this.dateTimePicker2.CustomFormat = "dd-MMM-yyyy HH:mm:ss";
            this.dateTimePicker2.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker2.Location = new System.Drawing.Point(303, 8);
            this.dateTimePicker2.Name = "dateTimePicker2";
            this.dateTimePicker2.Size = new System.Drawing.Size(139, 20);
            this.dateTimePicker2.TabIndex = 3;
            // 
            // labelDTEnd
            // 
            this.labelDTEnd.AutoSize = true;
            this.labelDTEnd.Location = new System.Drawing.Point(242, 12);
            this.labelDTEnd.Name = "labelDTEnd";
            this.labelDTEnd.Size = new System.Drawing.Size(80, 13);
            this.labelDTEnd.TabIndex = 2;
            this.labelDTEnd.Text = "SID_ENDTIME";
            // 
            // labelDTStart
            // 
            this.labelDTStart.AutoSize = true;
            this.labelDTStart.Location = new System.Drawing.Point(3, 12);
            this.labelDTStart.Name = "labelDTStart";
            this.labelDTStart.Size = new System.Drawing.Size(93, 13);
            this.labelDTStart.TabIndex = 1;
            this.labelDTStart.Text = "SID_STARTTIME";
            // 
            // dateTimePicker1
            // 
            this.dateTimePicker1.CustomFormat = "dd-MMM-yyyy HH:mm:ss";
            this.dateTimePicker1.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker1.Location = new System.Drawing.Point(67, 8);
            this.dateTimePicker1.Name = "dateTimePicker1";
            this.dateTimePicker1.Size = new System.Drawing.Size(134, 20);
            this.dateTimePicker1.TabIndex = 0;
            // 
            // chartControlTrend
            // 
            this.chartControlTrend.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chartControlTrend.Text = "SID_XY_GRAPH";
            // 
            // UserControlTrendXY
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.chartControlTrend);
            this.Controls.Add(this.panelDateTime);
            this.Name = "UserControlTrendXY";
            this.Size = new System.Drawing.Size(704, 436);
            this.panelDateTime.ResumeLayout(false);
            this.panelDateTime.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Panel panelDateTime;
        private Syncfusion.Windows.Forms.Chart.ChartControl chartControlTrend;
        public System.Windows.Forms.ComboBox comboBoxYUOM;
        public System.Windows.Forms.ComboBox comboBoxXUOM;
        private System.Windows.Forms.Button buttonShowAll;
        private System.Windows.Forms.Button buttonApply;
        private System.Windows.Forms.DateTimePicker dateTimePicker2;
        private System.Windows.Forms.Label labelDTEnd;
        private System.Windows.Forms.Label labelDTStart;
        private System.Windows.Forms.DateTimePicker dateTimePicker1;
        private System.Windows.Forms.Label labelYUOM;
        private System.Windows.Forms.Label labelXUOM;
    }
}
