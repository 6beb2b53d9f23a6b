/*
 * Shows a fixed, close-box-free dialog with a message while the application reconnects, and blocks
 * clicks and close requests for that time. The constructor installs a MyFilter message filter, so
 * blocking starts as soon as the form is built. Execute posts InternalExecute to the main frame's
 * thread with BeginInvoke. That method calls Reconnect, then always removes the filter, sets the
 * dialog result and disposes the form.
 */
namespace Valnoria.LightRidge.PEAdvisor
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	/// <summary>
	/// Summary description for ReconnectProgress.
	/// </summary>
	public class ReconnectProgress : System.Windows.Forms.Form
	{
		private System.Windows.Forms.PictureBox pictureProgress;
		private System.Windows.Forms.Label lblMessage;
		private BELLATORApp _app;

		/// <summary>
		/// Kept in a field because the same instance must later be passed to RemoveMessageFilter.
		/// </summary>
		private MyFilter filter;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private bool firstActivate = true;

		public ReconnectProgress(BELLATORApp app, string message)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			lblMessage.Text = message;
			_app = app;

			filter = new MyFilter();
			// The filter affects every window served by this thread's message loop, not just this
			// form. The only removal shown is in InternalExecute.
			Application.AddMessageFilter(filter);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ReconnectProgress));
			this.pictureProgress = new System.Windows.Forms.PictureBox();
			this.lblMessage = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// pictureProgress
			// 
			this.pictureProgress.Image = ((System.Drawing.Image)(resources.GetObject("pictureProgress.Image")));
			this.pictureProgress.Location = new System.Drawing.Point(93, 64);
			this.pictureProgress.Name = "pictureProgress";
			this.pictureProgress.Size = new System.Drawing.Size(192, 16);
			this.pictureProgress.TabIndex = 0;
			this.pictureProgress.TabStop = false;
			// 
			// lblMessage
			// 
			this.lblMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblMessage.Location = new System.Drawing.Point(53, 16);
			this.lblMessage.Name = "lblMessage";
			this.lblMessage.Size = new System.Drawing.Size(272, 32);
			this.lblMessage.TabIndex = 1;
			this.lblMessage.Text = "Reconnecting...";
			this.lblMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// ReconnectProgress
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.ClientSize = new System.Drawing.Size(378, 90);
			this.ControlBox = false;
			this.Controls.Add(this.lblMessage);
			this.Controls.Add(this.pictureProgress);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ReconnectProgress";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Tag = "SID_RECONNECTING";
			this.ResumeLayout(false);

		}
		#endregion

		private delegate void ExecuteDel();
		public void Execute()
		{
			ExecuteDel ed = new ExecuteDel(InternalExecute);
			// BeginInvoke queues the call on the main frame's thread and returns at once, so
			// Reconnect runs later on the UI thread.
			_app.MainFrame.BeginInvoke(ed, new Object[]{});
		}

		private void InternalExecute()
		{
			try
			{
				_app.Reconnect();
			}
			finally
			{
				// The filter is removed only after Reconnect returns or fails, so input stays blocked for the
				// whole reconnect.
				Application.RemoveMessageFilter(filter);
				// Setting DialogResult on a form shown with ShowDialog closes it.
				DialogResult = DialogResult.Cancel;
				this.Dispose();
			}
		}
	}

	internal class MyFilter : IMessageFilter
	{
		/// <summary>
		/// Windows message IDs, used below as inclusive ranges, so the up messages between them are
		/// blocked too.
		/// </summary>
		private const int WM_LBUTTONDOWN = 0x0201;
		private const int WM_LBUTTONDBLCLK = 0x0203;
		private const int WM_RBUTTONDOWN = 0x0204;
		private const int WM_RBUTTONDBLCLK = 0x0206;
		private const int WM_MDIDESTROY = 0x0221;
		private const int WM_ENDSESSION = 0x0016;
		private const int WM_QUIT = 0x0012;
		private const int WM_CLOSE = 0x0010;
		private const int WM_NCLBUTTONDOWN = 0x00A1;
		private const int WM_NCLBUTTONUP = 0x00A2;
		private const int WM_NCLBUTTONDBLCLK = 0x00A3;
		private const int WM_NCRBUTTONDOWN = 0x00A4;
		private const int WM_NCRBUTTONDBLCLK = 0x00A6;

		/// <summary>
		/// Returning true drops the message before dispatch. Each range also covers its button-up
		/// message: 0x0201 to 0x0203 includes 0x0202 (left up), and 0x00A1 to 0x00A3 includes the
		/// non-client left-up 0x00A2.
		/// </summary>
		public bool PreFilterMessage(ref Message m)
		{
			// Block mouse clicks and close/quit messages
			if(
				(m.Msg >= WM_LBUTTONDOWN && m.Msg <= WM_LBUTTONDBLCLK)
				|| (m.Msg >= WM_RBUTTONDOWN && m.Msg <= WM_RBUTTONDBLCLK)
				|| (m.Msg >= WM_NCLBUTTONDOWN && m.Msg <= WM_NCLBUTTONDBLCLK)
				|| (m.Msg >= WM_NCRBUTTONDOWN && m.Msg <= WM_NCRBUTTONDBLCLK)
				|| m.Msg == WM_MDIDESTROY || m.Msg == WM_ENDSESSION || m.Msg == WM_QUIT
				|| m.Msg == WM_CLOSE)
				return true;
			else
				return false;
		}
	}

}
