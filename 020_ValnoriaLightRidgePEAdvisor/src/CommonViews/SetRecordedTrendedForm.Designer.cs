namespace Valnoria.LightRidge.PEAdvisor.CommonViews
{
    partial class SetRecordedTrendedForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SetRecordedTrendedForm));
            this.treeViewLeftRecordedTrended = new System.Windows.Forms.TreeView();
            this.buttonApply = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.treeViewRightRecordedTrendedAttr = new System.Windows.Forms.TreeView();
            this.panel1.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // treeViewLeftRecordedTrended
            // 
            this.treeViewLeftRecordedTrended.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewLeftRecordedTrended.Location = new System.Drawing.Point(0, 0);
            this.treeViewLeftRecordedTrended.Name = "treeViewLeftRecordedTrended";
            this.treeViewLeftRecordedTrended.Size = new System.Drawing.Size(284, 374);
            this.treeViewLeftRecordedTrended.TabIndex = 0;
            this.treeViewLeftRecordedTrended.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeViewRecordedTrended_AfterCheck_1);
            // 
            // buttonApply
            // 
            this.buttonApply.Location = new System.Drawing.Point(403, 392);
            this.buttonApply.Name = "buttonApply";
            this.buttonApply.Size = new System.Drawing.Size(75, 23);
            this.buttonApply.TabIndex = 1;
            this.buttonApply.Tag = "SID_APPLY";
            this.buttonApply.Text = "Apply";
            this.buttonApply.UseVisualStyleBackColor = true;
            this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(484, 392);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Tag = "SID_CANCEL";
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.splitContainer1);
            this.panel1.Location = new System.Drawing.Point(12, 12);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(547, 374);
            this.panel1.TabIndex = 3;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.treeViewLeftRecordedTrended);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.treeViewRightRecordedTrendedAttr);
            this.splitContainer1.Size = new System.Drawing.Size(547, 374);
            this.splitContainer1.SplitterDistance = 284;
            this.splitContainer1.TabIndex = 1;
            // 
            // treeViewRightRecordedTrendedAttr
            // 
            this.treeViewRightRecordedTrendedAttr.CheckBoxes = true;
            this.treeViewRightRecordedTrendedAttr.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewRightRecordedTrendedAttr.Location = new System.Drawing.Point(0, 0);
            this.treeViewRightRecordedTrendedAttr.Name = "treeViewRightRecordedTrendedAttr";
            this.treeViewRightRecordedTrendedAttr.Size = new System.Drawing.Size(259, 374);
            this.treeViewRightRecordedTrendedAttr.TabIndex = 0;
            this.treeViewRightRecordedTrendedAttr.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeViewRecordedTrendedAttr_AfterCheck_1);
            // 
            // SetRecordedTrendedForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(570, 427);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonApply);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SetRecordedTrendedForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "SetRecordedTrendedForm";
            this.panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.TreeView treeViewLeftRecordedTrended;
        private System.Windows.Forms.Button buttonApply;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.TreeView treeViewRightRecordedTrendedAttr;
    }
}
