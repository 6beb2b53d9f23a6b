/*
 * Wraps a SharingUserControl in a fixed dialog with OK, Cancel and Apply buttons. The control is
 * given the view ID and initialised in the constructor.
 */
using System;
using System.Windows.Forms;

namespace Valnoria.LightRidge.PEAdvisor.SharingPermissions
{
	/// <summary>
	/// Dialog around SharingUserControl for one view or level: OK saves the changed sharings and
	/// closes, Apply commits the selected item's sharing at once, Cancel closes without saving.
	/// </summary>
	public class ViewSharingForm : System.Windows.Forms.Form
	{
		private SharingUserControl sharingUserControl;
		private System.Windows.Forms.Panel pnlButtons;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnApply;

		public ViewSharingForm(string viewID)
		{
			InitializeComponent();
			InternationalizationUtils.GetControlText(this, null);
			// ViewID must be set before InitializeControl, which binds the sharings of this view.
			sharingUserControl.ViewID = viewID;
			sharingUserControl.InitializeControl();
		}

		private void InitializeComponent()
		{
			this.sharingUserControl = new SharingUserControl();
			this.pnlButtons = new System.Windows.Forms.Panel();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnApply = new System.Windows.Forms.Button();
			this.pnlButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// sharingUserControl
			// 
			this.sharingUserControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.sharingUserControl.Location = new System.Drawing.Point(0, 0);
			this.sharingUserControl.Name = "sharingUserControl";
			this.sharingUserControl.Size = new System.Drawing.Size(392, 376);
			this.sharingUserControl.TabIndex = 0;
			// 
			// pnlButtons
			// 
			this.pnlButtons.Controls.Add(this.btnOk);
			this.pnlButtons.Controls.Add(this.btnCancel);
			this.pnlButtons.Controls.Add(this.btnApply);
			this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlButtons.Location = new System.Drawing.Point(0, 376);
			this.pnlButtons.Name = "pnlButtons";
			this.pnlButtons.Size = new System.Drawing.Size(392, 40);
			this.pnlButtons.TabIndex = 1;
			// 
			// btnOk
			// 
			this.btnOk.Location = new System.Drawing.Point(144, 8);
			this.btnOk.Name = "btnOk";
			this.btnOk.TabIndex = 0;
			this.btnOk.Tag = "SID_OK";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(224, 8);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 1;
			this.btnCancel.Tag = "SID_CANCEL";
			// 
			// btnApply
			// 
			this.btnApply.Location = new System.Drawing.Point(304, 8);
			this.btnApply.Name = "btnApply";
			this.btnApply.TabIndex = 2;
			this.btnApply.Tag = "SID_APPLY";
			this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
			// 
			// ViewSharingForm
			// 
			this.AcceptButton = this.btnOk;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(392, 416);
			this.Controls.Add(this.sharingUserControl);
			this.Controls.Add(this.pnlButtons);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ViewSharingForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Tag = "SID_SHARING";
			this.pnlButtons.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			sharingUserControl.Save();
			// Set only after Save returns, so the dialog stays open if Save throws; Cancel closes
			// through the button's own DialogResult.
			this.DialogResult = DialogResult.OK;
			Close();
		}

		private void btnApply_Click(object sender, EventArgs e)
		{
			// Leaves the dialog open.
			sharingUserControl.ApplyPermissions();
		}
	}
}
