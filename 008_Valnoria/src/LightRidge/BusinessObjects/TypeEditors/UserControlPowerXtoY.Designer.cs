namespace Valnoria.LightRidge.BusinessObjects.TypeEditors
{
    partial class UserControlPowerXtoY
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        public System.Windows.Forms.ComboBox cmbXParam;
        public System.Windows.Forms.TextBox txtXValue;
        public System.Windows.Forms.Label labelXParam;
        public System.Windows.Forms.ComboBox cmbYParam;
        public System.Windows.Forms.TextBox txtYValue;
        public System.Windows.Forms.Label lblYParam;
        public System.Windows.Forms.Label labelX;
        public System.Windows.Forms.Label labelY;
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
            this.cmbXParam = new System.Windows.Forms.ComboBox();
            this.txtXValue = new System.Windows.Forms.TextBox();
            this.labelXParam = new System.Windows.Forms.Label();
            this.cmbYParam = new System.Windows.Forms.ComboBox();
            this.txtYValue = new System.Windows.Forms.TextBox();
            this.lblYParam = new System.Windows.Forms.Label();
            this.labelX = new System.Windows.Forms.Label();
            this.labelY = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // cmbXParam
            // 
            this.cmbXParam.Location = new System.Drawing.Point(45, 2);
            this.cmbXParam.Name = "cmbXParam";
            this.cmbXParam.Size = new System.Drawing.Size(72, 21);
            this.cmbXParam.TabIndex = 5;
            this.cmbXParam.Text = "PARAMS";
            // 
            // txtXValue
            // 
            this.txtXValue.Location = new System.Drawing.Point(121, 2);
            this.txtXValue.Name = "txtXValue";
            this.txtXValue.Size = new System.Drawing.Size(80, 20);
            this.txtXValue.TabIndex = 4;
            // 
            // labelXParam
            // 
            this.labelXParam.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelXParam.Location = new System.Drawing.Point(206, 2);
            this.labelXParam.Name = "labelXParam";
            this.labelXParam.Size = new System.Drawing.Size(239, 20);
            this.labelXParam.TabIndex = 3;
            this.labelXParam.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cmbYParam
            // 
            this.cmbYParam.Location = new System.Drawing.Point(45, 26);
            this.cmbYParam.Name = "cmbYParam";
            this.cmbYParam.Size = new System.Drawing.Size(72, 21);
            this.cmbYParam.TabIndex = 8;
            this.cmbYParam.Text = "PARAMS";
            // 
            // txtYValue
            // 
            this.txtYValue.Location = new System.Drawing.Point(121, 26);
            this.txtYValue.Name = "txtYValue";
            this.txtYValue.Size = new System.Drawing.Size(80, 20);
            this.txtYValue.TabIndex = 7;
            // 
            // lblYParam
            // 
            this.lblYParam.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblYParam.Location = new System.Drawing.Point(206, 26);
            this.lblYParam.Name = "lblYParam";
            this.lblYParam.Size = new System.Drawing.Size(239, 20);
            this.lblYParam.TabIndex = 6;
            this.lblYParam.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelX
            // 
            this.labelX.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelX.Location = new System.Drawing.Point(3, 3);
            this.labelX.Name = "labelX";
            this.labelX.Size = new System.Drawing.Size(37, 20);
            this.labelX.TabIndex = 9;
            this.labelX.Text = "\"X\"";
            this.labelX.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelY
            // 
            this.labelY.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelY.Location = new System.Drawing.Point(3, 27);
            this.labelY.Name = "labelY";
            this.labelY.Size = new System.Drawing.Size(37, 20);
            this.labelY.TabIndex = 10;
            this.labelY.Text = "\"Y\"";
            this.labelY.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // UserControlPowerXtoY
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelY);
            this.Controls.Add(this.labelX);
            this.Controls.Add(this.cmbYParam);
            this.Controls.Add(this.txtYValue);
            this.Controls.Add(this.lblYParam);
            this.Controls.Add(this.cmbXParam);
            this.Controls.Add(this.txtXValue);
            this.Controls.Add(this.labelXParam);
            this.Name = "UserControlPowerXtoY";
            this.Size = new System.Drawing.Size(449, 50);
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion
	}
}
