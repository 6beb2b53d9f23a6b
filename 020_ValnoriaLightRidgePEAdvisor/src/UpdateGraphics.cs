/*
 * Lists the names of the saved views and, on Update, runs the application's graphics rebuild under
 * a wait cursor, then closes with OK once the rebuild returns.
 */
using System;
using System.Windows.Forms;
using Valnoria.LightRidge.BusinessObjects;

namespace Valnoria.LightRidge.PEAdvisor
{
	/// <summary>
	/// "Update Graphics" of the implementer screens menu: lists the saved graphic views and, on
	/// Update, has the application build their graphics again (BELLATORApp.ProcessGraphics: every
	/// saved view is loaded anew, its grid cells flagged and, when publishing is on, the web
	/// folders prepared).
	/// </summary>
	public class UpdateGraphics : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblInfo;
		private System.Windows.Forms.ListBox lstViews;
		private System.Windows.Forms.Button btnUpdate;
		private System.Windows.Forms.Button btnCancel;
		private BELLATORApp _bellatorApp;

		public UpdateGraphics()
		{
			InitializeComponent();
			InternationalizationUtils.GetControlText(this, null);
			_bellatorApp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;

			foreach (BELLATORSavedView savedView in BELLATORModel.SavedViews)
				lstViews.Items.Add(savedView.SavedViewName);
			// Update stays disabled when there is no application object or no saved view, so the
			// click handler can call _bellatorApp without a null check.
			btnUpdate.Enabled = _bellatorApp != null && lstViews.Items.Count > 0;
		}

		private void btnUpdate_Click(object sender, System.EventArgs e)
		{
			Cursor = Cursors.WaitCursor;
			try
			{
				_bellatorApp.ProcessGraphics();
			}
			finally
			{
				// The cursor is restored in finally even when the rebuild throws; the exception
				// then propagates before DialogResult is set.
				Cursor = Cursors.Default;
			}
			DialogResult = DialogResult.OK;
		}

		private void InitializeComponent()
		{
			this.lblInfo = new System.Windows.Forms.Label();
			this.lstViews = new System.Windows.Forms.ListBox();
			this.btnUpdate = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblInfo
			// 
			this.lblInfo.Location = new System.Drawing.Point(12, 9);
			this.lblInfo.Name = "lblInfo";
			this.lblInfo.Size = new System.Drawing.Size(300, 18);
			this.lblInfo.Text = "The graphics of these saved views are built again:";
			// 
			// lstViews
			// 
			this.lstViews.Location = new System.Drawing.Point(12, 30);
			this.lstViews.Name = "lstViews";
			this.lstViews.SelectionMode = System.Windows.Forms.SelectionMode.None;
			this.lstViews.Size = new System.Drawing.Size(300, 160);
			// 
			// btnUpdate
			// 
			this.btnUpdate.Location = new System.Drawing.Point(156, 200);
			this.btnUpdate.Name = "btnUpdate";
			this.btnUpdate.Size = new System.Drawing.Size(75, 23);
			this.btnUpdate.Text = "Update";
			this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(237, 200);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.Tag = "SID_CANCEL";
			this.btnCancel.Text = "Cancel";
			// 
			// UpdateGraphics
			// 
			this.AcceptButton = this.btnUpdate;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(324, 235);
			this.Controls.Add(this.lblInfo);
			this.Controls.Add(this.lstViews);
			this.Controls.Add(this.btnUpdate);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "UpdateGraphics";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Update Graphics";
			this.ResumeLayout(false);
		}
	}
}
