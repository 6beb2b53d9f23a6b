using System;
using System.Drawing;
using System.Windows.Forms;

namespace Valnoria.LightRidge.ProgressIndicator
{
	/// <summary>
	/// The wait window shown while a screen opens: the screen's name, given as the only argument,
	/// over a running progress bar. The program that starts it ends it (Process.Kill) once the
	/// screen is open, so the window stays until then.
	/// </summary>
	public class ProgressIndicator : Form
	{
		private Label lblScreenName;
		private ProgressBar progressBar;

		public ProgressIndicator(string screenName)
		{
			this.lblScreenName = new Label();
			this.progressBar = new ProgressBar();
			this.SuspendLayout();
			this.lblScreenName.Location = new Point(12, 12);
			this.lblScreenName.Size = new Size(296, 20);
			this.lblScreenName.Text = "Opening " + screenName + "...";
			this.progressBar.Location = new Point(12, 40);
			this.progressBar.Size = new Size(296, 18);
			this.progressBar.Style = ProgressBarStyle.Marquee;
			this.ClientSize = new Size(320, 70);
			this.Controls.Add(this.lblScreenName);
			this.Controls.Add(this.progressBar);
			this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.TopMost = true;
			this.Text = screenName;
			this.ResumeLayout(false);
		}

		[STAThread]
		static void Main(string[] args)
		{
			Application.Run(new ProgressIndicator(args.Length > 0 ? args[0] : ""));
		}
	}
}
