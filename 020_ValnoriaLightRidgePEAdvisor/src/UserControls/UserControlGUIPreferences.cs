/*
 * Shows a page of fourteen preference check boxes inside a single panel that fills the control,
 * laid out in two columns at x = 120 and x = 400. The panel starts hidden, and this class neither
 * reads nor sets any box's Checked state.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Valnoria.LightRidge.PEAdvisor.UserControls
{
	public class UserControlGUIPreferences : System.Windows.Forms.UserControl
	{

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Docked to Fill with Visible set to false, so the page stays blank until other code makes
		/// this panel visible.
		/// </summary>
		private System.Windows.Forms.Panel pnlGUIPreferences;
		private System.Windows.Forms.CheckBox chkConfirmAdvisorDlg;
		private System.Windows.Forms.CheckBox chkCloseMsgWindAfterRun;
		private System.Windows.Forms.CheckBox chkShowVScrollBar;
		private System.Windows.Forms.CheckBox chkShowHScrollBar;
		private System.Windows.Forms.CheckBox chkShowHeading;
		private System.Windows.Forms.CheckBox chkShowFormulaBar;
		private System.Windows.Forms.CheckBox chkShowStatusBar;
		private System.Windows.Forms.CheckBox chkShowWindowInTaskBar;
		private System.Windows.Forms.CheckBox chkMouseWheelZoom;
		private System.Windows.Forms.CheckBox chkTrackResults;
		private System.Windows.Forms.CheckBox chkCopyObjectWithCell;
		private System.Windows.Forms.CheckBox chkAllowDragDrop;
		private System.Windows.Forms.CheckBox chkPreserveTimes;
		private System.Windows.Forms.CheckBox chkUseTemplateForOverrides;

		public UserControlGUIPreferences()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Components are released only on an explicit Dispose; the finalizer path skips them.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			// Runs in both cases, so the base control still disposes the panel and its child
			// boxes.
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.pnlGUIPreferences = new System.Windows.Forms.Panel();
			this.chkUseTemplateForOverrides = new System.Windows.Forms.CheckBox();
			this.chkConfirmAdvisorDlg = new System.Windows.Forms.CheckBox();
			this.chkCloseMsgWindAfterRun = new System.Windows.Forms.CheckBox();
			this.chkShowVScrollBar = new System.Windows.Forms.CheckBox();
			this.chkShowHScrollBar = new System.Windows.Forms.CheckBox();
			this.chkShowHeading = new System.Windows.Forms.CheckBox();
			this.chkShowFormulaBar = new System.Windows.Forms.CheckBox();
			this.chkShowStatusBar = new System.Windows.Forms.CheckBox();
			this.chkShowWindowInTaskBar = new System.Windows.Forms.CheckBox();
			this.chkMouseWheelZoom = new System.Windows.Forms.CheckBox();
			this.chkTrackResults = new System.Windows.Forms.CheckBox();
			this.chkCopyObjectWithCell = new System.Windows.Forms.CheckBox();
			this.chkAllowDragDrop = new System.Windows.Forms.CheckBox();
			this.chkPreserveTimes = new System.Windows.Forms.CheckBox();
			this.pnlGUIPreferences.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlGUIPreferences
			// 
			this.pnlGUIPreferences.Controls.Add(this.chkUseTemplateForOverrides);
			this.pnlGUIPreferences.Controls.Add(this.chkConfirmAdvisorDlg);
			this.pnlGUIPreferences.Controls.Add(this.chkCloseMsgWindAfterRun);
			this.pnlGUIPreferences.Controls.Add(this.chkShowVScrollBar);
			this.pnlGUIPreferences.Controls.Add(this.chkShowHScrollBar);
			this.pnlGUIPreferences.Controls.Add(this.chkShowHeading);
			this.pnlGUIPreferences.Controls.Add(this.chkShowFormulaBar);
			this.pnlGUIPreferences.Controls.Add(this.chkShowStatusBar);
			this.pnlGUIPreferences.Controls.Add(this.chkShowWindowInTaskBar);
			this.pnlGUIPreferences.Controls.Add(this.chkMouseWheelZoom);
			this.pnlGUIPreferences.Controls.Add(this.chkTrackResults);
			this.pnlGUIPreferences.Controls.Add(this.chkCopyObjectWithCell);
			this.pnlGUIPreferences.Controls.Add(this.chkAllowDragDrop);
			this.pnlGUIPreferences.Controls.Add(this.chkPreserveTimes);
			this.pnlGUIPreferences.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlGUIPreferences.Location = new System.Drawing.Point(0, 0);
			this.pnlGUIPreferences.Name = "pnlGUIPreferences";
			this.pnlGUIPreferences.Size = new System.Drawing.Size(896, 544);
			this.pnlGUIPreferences.TabIndex = 1;
			this.pnlGUIPreferences.Visible = false;
			this.pnlGUIPreferences.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlGUIPreferences_Paint);
			// 
			// chkUseTemplateForOverrides
			// 
			this.chkUseTemplateForOverrides.Location = new System.Drawing.Point(400, 263);
			this.chkUseTemplateForOverrides.Name = "chkUseTemplateForOverrides";
			this.chkUseTemplateForOverrides.Size = new System.Drawing.Size(224, 24);
			this.chkUseTemplateForOverrides.TabIndex = 0;
			this.chkUseTemplateForOverrides.Text = "Use Template for Tuning Overrides";
			// 
			// chkConfirmAdvisorDlg
			// 
			this.chkConfirmAdvisorDlg.Location = new System.Drawing.Point(120, 56);
			this.chkConfirmAdvisorDlg.Name = "chkConfirmAdvisorDlg";
			this.chkConfirmAdvisorDlg.Size = new System.Drawing.Size(232, 24);
			this.chkConfirmAdvisorDlg.TabIndex = 0;
			this.chkConfirmAdvisorDlg.Text = "Show Confirm Advisor Dialog Box";
			// 
			// chkCloseMsgWindAfterRun
			// 
			this.chkCloseMsgWindAfterRun.Location = new System.Drawing.Point(120, 88);
			this.chkCloseMsgWindAfterRun.Name = "chkCloseMsgWindAfterRun";
			this.chkCloseMsgWindAfterRun.Size = new System.Drawing.Size(232, 24);
			this.chkCloseMsgWindAfterRun.TabIndex = 0;
			this.chkCloseMsgWindAfterRun.Text = "Close Message Window after Run";
			// 
			// chkShowVScrollBar
			// 
			this.chkShowVScrollBar.Location = new System.Drawing.Point(120, 120);
			this.chkShowVScrollBar.Name = "chkShowVScrollBar";
			this.chkShowVScrollBar.Size = new System.Drawing.Size(232, 24);
			this.chkShowVScrollBar.TabIndex = 0;
			this.chkShowVScrollBar.Text = "Always Show Vertical Scroll Bar";
			// 
			// chkShowHScrollBar
			// 
			this.chkShowHScrollBar.Location = new System.Drawing.Point(120, 152);
			this.chkShowHScrollBar.Name = "chkShowHScrollBar";
			this.chkShowHScrollBar.Size = new System.Drawing.Size(232, 24);
			this.chkShowHScrollBar.TabIndex = 0;
			this.chkShowHScrollBar.Text = "Always Show Horizontal Scroll Bar";
			// 
			// chkShowHeading
			// 
			this.chkShowHeading.Location = new System.Drawing.Point(120, 184);
			this.chkShowHeading.Name = "chkShowHeading";
			this.chkShowHeading.Size = new System.Drawing.Size(232, 24);
			this.chkShowHeading.TabIndex = 0;
			this.chkShowHeading.Text = "Always Show Row and Column Heading";
			// 
			// chkShowFormulaBar
			// 
			this.chkShowFormulaBar.Location = new System.Drawing.Point(120, 216);
			this.chkShowFormulaBar.Name = "chkShowFormulaBar";
			this.chkShowFormulaBar.Size = new System.Drawing.Size(224, 24);
			this.chkShowFormulaBar.TabIndex = 0;
			this.chkShowFormulaBar.Text = "Always Show Formula Bar";
			// 
			// chkShowStatusBar
			// 
			this.chkShowStatusBar.Location = new System.Drawing.Point(120, 248);
			this.chkShowStatusBar.Name = "chkShowStatusBar";
			this.chkShowStatusBar.Size = new System.Drawing.Size(224, 24);
			this.chkShowStatusBar.TabIndex = 0;
			this.chkShowStatusBar.Text = "Always Show Status Bar.";
			// 
			// chkShowWindowInTaskBar
			// 
			this.chkShowWindowInTaskBar.Location = new System.Drawing.Point(400, 72);
			this.chkShowWindowInTaskBar.Name = "chkShowWindowInTaskBar";
			this.chkShowWindowInTaskBar.Size = new System.Drawing.Size(224, 24);
			this.chkShowWindowInTaskBar.TabIndex = 0;
			this.chkShowWindowInTaskBar.Text = "Show Window in Task Bar";
			// 
			// chkMouseWheelZoom
			// 
			this.chkMouseWheelZoom.Location = new System.Drawing.Point(400, 104);
			this.chkMouseWheelZoom.Name = "chkMouseWheelZoom";
			this.chkMouseWheelZoom.Size = new System.Drawing.Size(224, 24);
			this.chkMouseWheelZoom.TabIndex = 0;
			this.chkMouseWheelZoom.Text = "Mouse Wheel Zoom ";
			// 
			// chkTrackResults
			// 
			this.chkTrackResults.Location = new System.Drawing.Point(400, 168);
			this.chkTrackResults.Name = "chkTrackResults";
			this.chkTrackResults.Size = new System.Drawing.Size(224, 24);
			this.chkTrackResults.TabIndex = 0;
			this.chkTrackResults.Text = "Track Results";
			// 
			// chkCopyObjectWithCell
			// 
			this.chkCopyObjectWithCell.Location = new System.Drawing.Point(400, 200);
			this.chkCopyObjectWithCell.Name = "chkCopyObjectWithCell";
			this.chkCopyObjectWithCell.Size = new System.Drawing.Size(224, 24);
			this.chkCopyObjectWithCell.TabIndex = 0;
			this.chkCopyObjectWithCell.Text = "Copy Object with Cell ";
			// 
			// chkAllowDragDrop
			// 
			this.chkAllowDragDrop.Location = new System.Drawing.Point(400, 232);
			this.chkAllowDragDrop.Name = "chkAllowDragDrop";
			this.chkAllowDragDrop.Size = new System.Drawing.Size(224, 24);
			this.chkAllowDragDrop.TabIndex = 0;
			this.chkAllowDragDrop.Text = "Allow Cell Drag and Drop";
			// 
			// chkPreserveTimes
			// 
			this.chkPreserveTimes.Location = new System.Drawing.Point(400, 136);
			this.chkPreserveTimes.Name = "chkPreserveTimes";
			this.chkPreserveTimes.Size = new System.Drawing.Size(224, 24);
			this.chkPreserveTimes.TabIndex = 0;
			this.chkPreserveTimes.Text = "Preserve start and end times";
			// 
			// UserControlGUIPreferences
			// 
			this.Controls.Add(this.pnlGUIPreferences);
			this.Name = "UserControlGUIPreferences";
			this.Size = new System.Drawing.Size(896, 544);
			this.pnlGUIPreferences.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void pnlGUIPreferences_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
		
		}
	}
}
