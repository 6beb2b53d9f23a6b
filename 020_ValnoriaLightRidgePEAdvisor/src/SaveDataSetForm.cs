using System;
using System.Windows.Forms;
using MessageDispatcher = Valnoria.Utils.MessageDispatcher;

namespace Valnoria.LightRidge.PEAdvisor
{
	/// <summary>
	/// Asks for the name and description under which a new set (a run control data set, a
	/// dashboard) is saved. The caller reads them (name and desc, or Name and Desc) after the dialog
	/// returns OK; OK with a blank name keeps the dialog open.
	/// </summary>
	public class SaveDataSetForm : Form
	{
		private Label lblName;
		private TextBox txtName;
		private Label lblDescription;
		private TextBox txtDescription;
		private Button btnOK;
		private Button btnCancel;

		public string name;
		public string desc;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public SaveDataSetForm()
		{
			InitializeComponent();
			InternationalizationUtils.GetControlText(this,null);
		}

		/// <summary>
		/// The name entered; the form's own control name stays on Control.Name.
		/// </summary>
		public new string Name
		{
			get { return name; }
		}

		public string Desc
		{
			get { return desc; }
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
			this.lblName = new System.Windows.Forms.Label();
			this.txtName = new System.Windows.Forms.TextBox();
			this.lblDescription = new System.Windows.Forms.Label();
			this.txtDescription = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblName
			// 
			this.lblName.Location = new System.Drawing.Point(8, 8);
			this.lblName.Name = "lblName";
			this.lblName.Size = new System.Drawing.Size(88, 16);
			this.lblName.TabIndex = 0;
			this.lblName.Tag = "SID_NAME";
			// 
			// txtName
			// 
			this.txtName.Location = new System.Drawing.Point(104, 8);
			this.txtName.Name = "txtName";
			this.txtName.Size = new System.Drawing.Size(208, 20);
			this.txtName.TabIndex = 1;
			// 
			// lblDescription
			// 
			this.lblDescription.Location = new System.Drawing.Point(8, 32);
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.Size = new System.Drawing.Size(88, 16);
			this.lblDescription.TabIndex = 2;
			this.lblDescription.Tag = "SID_DESCRIPTION";
			// 
			// txtDescription
			// 
			this.txtDescription.Location = new System.Drawing.Point(104, 32);
			this.txtDescription.Name = "txtDescription";
			this.txtDescription.Size = new System.Drawing.Size(312, 20);
			this.txtDescription.TabIndex = 3;
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(256, 64);
			this.btnOK.Name = "btnOK";
			this.btnOK.TabIndex = 4;
			this.btnOK.Tag = "SID_OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(344, 64);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 5;
			this.btnCancel.Tag = "SID_CANCEL";
			// 
			// SaveDataSetForm
			// 
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(426, 96);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.txtDescription);
			this.Controls.Add(this.lblDescription);
			this.Controls.Add(this.txtName);
			this.Controls.Add(this.lblName);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			base.Name = "SaveDataSetForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Tag = "SID_SAVEAS";
			this.ResumeLayout(false);

		}
		#endregion

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			if(txtName.Text.Trim()=="")
			{
				MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_NAME_NULL_ERROR", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Error);
				txtName.Focus();
				this.DialogResult = DialogResult.None;
			}
			else
			{
				name = txtName.Text.Trim();
				desc = txtDescription.Text;
				// Set here, not by the button: under Mono a button's result closes the dialog even
				// when the click then sets None.
				this.DialogResult = DialogResult.OK;
			}
		}
	}
}
