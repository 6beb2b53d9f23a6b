/*
 * Builds a small fixed dialog with a "Please wait..." label over a marquee progress bar, no
 * control box and no taskbar entry, centred on its parent window.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Valnoria.LightRidge.PEAdvisor
{
	/// <summary>
	/// The modal "please wait" window shown over the main window while a screen opens; the
	/// caller disposes it when the work is done.
	/// </summary>
	public class ProgressWindow : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label labelWait;
		private System.Windows.Forms.ProgressBar progressBar;

		public ProgressWindow()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.labelWait = new System.Windows.Forms.Label();
			this.progressBar = new System.Windows.Forms.ProgressBar();
			this.SuspendLayout();
			// 
			// labelWait
			// 
			this.labelWait.Location = new System.Drawing.Point(12, 12);
			this.labelWait.Name = "labelWait";
			this.labelWait.Size = new System.Drawing.Size(268, 20);
			this.labelWait.Text = "Please wait...";
			// 
			// progressBar
			// 
			this.progressBar.Location = new System.Drawing.Point(12, 40);
			this.progressBar.Name = "progressBar";
			this.progressBar.Size = new System.Drawing.Size(268, 18);
			this.progressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
			// 
			// ProgressWindow
			// 
			this.ClientSize = new System.Drawing.Size(292, 72);
			this.Controls.Add(this.progressBar);
			this.Controls.Add(this.labelWait);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.ControlBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Name = "ProgressWindow";
			this.Text = "BELLATOR";
			this.ResumeLayout(false);
		}
	}
}
