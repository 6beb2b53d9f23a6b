using System;
using System.Windows.Forms;

namespace Valnoria.LightRidge.ApplicationManager
{
	/// <summary>
	/// Modal progress dialog that MainWindow keeps for long tasks of its screens: a message and a
	/// progress bar that the task steps forward, closed by the task setting DialogResult.
	/// </summary>
	public class SplashForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblMessage;
		private System.Windows.Forms.ProgressBar progressBar;

		public SplashForm()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.lblMessage = new System.Windows.Forms.Label();
			this.progressBar = new System.Windows.Forms.ProgressBar();
			this.SuspendLayout();
			// 
			// lblMessage
			// 
			this.lblMessage.Location = new System.Drawing.Point(12, 12);
			this.lblMessage.Name = "lblMessage";
			this.lblMessage.Size = new System.Drawing.Size(336, 32);
			this.lblMessage.Text = "Please wait...";
			// 
			// progressBar
			// 
			this.progressBar.Location = new System.Drawing.Point(12, 52);
			this.progressBar.Name = "progressBar";
			this.progressBar.Size = new System.Drawing.Size(336, 20);
			this.progressBar.Step = 1;
			// 
			// SplashForm
			// 
			this.ClientSize = new System.Drawing.Size(360, 88);
			this.ControlBox = false;
			this.Controls.Add(this.lblMessage);
			this.Controls.Add(this.progressBar);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "SplashForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Application Manager";
			this.ResumeLayout(false);
		}

		public void UpdateDialog(string message)
		{
			lblMessage.Text = message;
			lblMessage.Refresh();
		}

		/// <summary>
		/// Starts a task of maxValue steps.
		/// </summary>
		public void SetProgressBar(int maxValue)
		{
			progressBar.Minimum = 0;
			progressBar.Maximum = maxValue;
			progressBar.Value = 0;
		}

		/// <summary>
		/// One step forward; the bar stays full once the task has more steps than it was set for.
		/// </summary>
		public void UpdateProgressBar()
		{
			if(progressBar.Value < progressBar.Maximum)
				progressBar.PerformStep();
		}

		public void ResetProgressbar()
		{
			progressBar.Value = progressBar.Minimum;
		}
	}
}
