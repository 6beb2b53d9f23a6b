/*
 * Collects a batch name and a sequence number, both trimmed. The text is copied into the fields
 * only when OK is clicked, so after Cancel both properties return empty strings.
 */
using System;
using System.Windows.Forms;

namespace Valnoria.LightRidge.PEAdvisor.TestAutomation
{
    /// <summary>
    /// Asks for the name and the sequence number of a new batch of test cases. Both stay empty
    /// when the dialog is cancelled, so the caller creates no batch.
    /// </summary>
    public class SaveBatch : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label lblBatchName;
        private System.Windows.Forms.TextBox txtBatchName;
        private System.Windows.Forms.Label lblBatchSeq;
        private System.Windows.Forms.TextBox txtBatchSeq;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        /// <summary>
        /// Start empty so BatchName and BatchSeq never return null.
        /// </summary>
        private string _batchName = "";
        private string _batchSeq = "";

        public SaveBatch()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.lblBatchName = new System.Windows.Forms.Label();
            this.txtBatchName = new System.Windows.Forms.TextBox();
            this.lblBatchSeq = new System.Windows.Forms.Label();
            this.txtBatchSeq = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblBatchName
            // 
            this.lblBatchName.Location = new System.Drawing.Point(8, 12);
            this.lblBatchName.Name = "lblBatchName";
            this.lblBatchName.Size = new System.Drawing.Size(112, 20);
            this.lblBatchName.Text = "Batch Name";
            // 
            // txtBatchName
            // 
            this.txtBatchName.Location = new System.Drawing.Point(128, 10);
            this.txtBatchName.Name = "txtBatchName";
            this.txtBatchName.Size = new System.Drawing.Size(176, 20);
            this.txtBatchName.TabIndex = 0;
            // 
            // lblBatchSeq
            // 
            this.lblBatchSeq.Location = new System.Drawing.Point(8, 40);
            this.lblBatchSeq.Name = "lblBatchSeq";
            this.lblBatchSeq.Size = new System.Drawing.Size(112, 20);
            this.lblBatchSeq.Text = "Sequence Number";
            // 
            // txtBatchSeq
            // 
            this.txtBatchSeq.Location = new System.Drawing.Point(128, 38);
            this.txtBatchSeq.Name = "txtBatchSeq";
            this.txtBatchSeq.Size = new System.Drawing.Size(176, 20);
            this.txtBatchSeq.TabIndex = 1;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(148, 72);
            this.btnOK.Name = "btnOK";
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(229, 72);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            // 
            // SaveBatch
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(314, 106);
            this.Controls.Add(this.lblBatchName);
            this.Controls.Add(this.txtBatchName);
            this.Controls.Add(this.lblBatchSeq);
            this.Controls.Add(this.txtBatchSeq);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SaveBatch";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Save Batch";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void btnOK_Click(object sender, System.EventArgs e)
        {
            _batchName = txtBatchName.Text.Trim();
            // The sequence is kept as trimmed text; nothing here checks that it is a number.
            _batchSeq = txtBatchSeq.Text.Trim();
            this.DialogResult = DialogResult.OK;
            Close();
        }

        public string BatchName
        {
            get { return _batchName; }
        }

        public string BatchSeq
        {
            get { return _batchSeq; }
        }
    }
}
