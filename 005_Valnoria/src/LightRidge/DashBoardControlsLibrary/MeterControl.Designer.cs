namespace Valnoria.LightRidge.DashBoardControlsLibrary
{
    partial class MeterControl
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
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MeterControl));
            this.indicatorWidget1 = new PerpetuumSoft.Instrumentation.Windows.Forms.IndicatorWidget();
            this.SuspendLayout();
            // 
            // indicatorWidget1
            // 
            this.indicatorWidget1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.indicatorWidget1.Cursor = System.Windows.Forms.Cursors.Default;
            this.indicatorWidget1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.indicatorWidget1.HideFocusRectangle = true;
            this.indicatorWidget1.InstrumentationStream = resources.GetString("indicatorWidget1.InstrumentationStream");
            this.indicatorWidget1.Location = new System.Drawing.Point(0, 0);
            this.indicatorWidget1.Maximum = 0D;
            this.indicatorWidget1.Minimum = 0D;
            this.indicatorWidget1.Name = "indicatorWidget1";
            this.indicatorWidget1.Size = new System.Drawing.Size(DefaultMeterControlNode, 134);
            this.indicatorWidget1.StringRegKey = "YOUR_STRING_REG_KEY";
            this.indicatorWidget1.TabIndex = 13;
            this.indicatorWidget1.DoubleClick += new System.EventHandler(this.indicatorWidget1_DoubleClick);
            this.indicatorWidget1.Click += new System.EventHandler(this.indicatorWidget1_Click);
            // 
            // MeterControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.Controls.Add(this.indicatorWidget1);
            this.Name = "MeterControl";
            this.Size = new System.Drawing.Size(DefaultMeterControlNode, 134);
            this.Resize += new System.EventHandler(this.MeterControl_Resize);
            this.ResumeLayout(false);

        }

        #endregion

        public PerpetuumSoft.Instrumentation.Windows.Forms.IndicatorWidget indicatorWidget1;
    }
}
