/*
 * Modal prompt for a row count whose spin box limits the choice to whole numbers from 1 to 1000.
 * Clicking OK and pressing Enter both raise the OK button's Click, which copies the value into
 * iNewRows before the dialog closes with OK.
 */
using System;
using System.Windows.Forms;

namespace Valnoria.LightRidge.PEAdvisor
{
	/// <summary>
	/// Asks how many blank rows to add to the grid of the active screen. The caller reads iNewRows
	/// after the dialog returns OK.
	/// </summary>
	public class InsertNewRowsForm : Form
	{
		private Label lblRows;
		private NumericUpDown numRows;
		private Button btnOK;
		private Button btnCancel;

		/// <summary>
		/// Keeps its previous value (0 on a new form) when the dialog is cancelled, so read it only
		/// after an OK result.
		/// </summary>
		public int iNewRows;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public InsertNewRowsForm()
		{
			InitializeComponent();
			InternationalizationUtils.GetControlText(this,null);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.lblRows = new System.Windows.Forms.Label();
			this.numRows = new System.Windows.Forms.NumericUpDown();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.numRows)).BeginInit();
			this.SuspendLayout();
			// 
			// lblRows
			// 
			this.lblRows.Location = new System.Drawing.Point(8, 10);
			this.lblRows.Name = "lblRows";
			this.lblRows.Size = new System.Drawing.Size(120, 16);
			this.lblRows.TabIndex = 0;
			this.lblRows.Tag = "SID_ROW";
			// 
			// numRows
			// 
			this.numRows.Location = new System.Drawing.Point(136, 8);
			this.numRows.Minimum = new decimal(1);
			this.numRows.Maximum = new decimal(1000);
			this.numRows.Name = "numRows";
			this.numRows.Size = new System.Drawing.Size(80, 20);
			this.numRows.TabIndex = 1;
			this.numRows.Value = new decimal(1);
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(56, 40);
			this.btnOK.Name = "btnOK";
			this.btnOK.TabIndex = 2;
			this.btnOK.Tag = "SID_OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(144, 40);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Tag = "SID_CANCEL";
			// 
			// InsertNewRowsForm
			// 
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(226, 72);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.numRows);
			this.Controls.Add(this.lblRows);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "InsertNewRowsForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			((System.ComponentModel.ISupportInitialize)(this.numRows)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// The cast loses nothing, because the spin box shows no decimal places and its range
			// is 1 to 1000.
			iNewRows = (int)numRows.Value;
		}
	}
}
