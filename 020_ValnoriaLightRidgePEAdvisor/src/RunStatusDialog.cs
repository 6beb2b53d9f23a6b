/*
 * Shows the progress of a run driven by the application's RunControllerObj and lets the user
 * start, pause, resume and stop runs. The constructor takes the application object from the
 * AppDomain data and subscribes to the controller's point, start, completion and feedback events,
 * which update the labels and the progress bar. RunStarted sets the bar's maximum, and each
 * received point advances it by one. Close requests are cancelled: the form is hidden, or, while
 * the controller is paused, the run is resumed and stopped instead.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.ExecutionEngine;
using Valnoria.Utils;
using Valnoria.Utils.HeaderDispatcher;
using Valnoria.Utils.MessageLogger;

namespace Valnoria.LightRidge.PEAdvisor
{
	public class RunStatusDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ProgressBar progressBar1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Button cmdPause;
		private System.Windows.Forms.Button cmdStop;
		private System.Windows.Forms.Label lblStartTime;
		private System.Windows.Forms.Label lblEndtime;
		private System.Windows.Forms.Label lblPoint;
		private System.Windows.Forms.Button cmdRunAdvancedToNow;
		private System.Windows.Forms.Button cmdRunNextStep;
		private System.Windows.Forms.Button cmdRunEnteredWindow;
		private System.Windows.Forms.ToolTip toolTipButton;
		private System.Windows.Forms.Label lblDataWnd;
		private System.Windows.Forms.Label lblDataWindowSize;
		private System.Windows.Forms.Label lblTimeToRun;
		private ImageList smallImageList;
		private IContainer components;
		BELLATORApp _app = null;

		/// <summary>
		/// Set by the Stop button and cleared whenever a run starts or SetContentOnDialog is
		/// called; RunControllerObj_RunCompleted reads it to decide whether to close.
		/// </summary>
		private bool _bStopFlag = false;

		public delegate void SetMeaasgeDel(string message);

		public RunStatusDialog()
		{
			InitializeComponent();

			InternationalizationUtils.GetControlText(this, null);

			// The "AppObject" entry must be stored before this dialog is built, since the next
			// lines dereference _app.
			_app =AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;

			_app.RunControllerObj.ReceivedPoint += new ReceivedPointDataDel(RunControllerObj_ReceivedPoint);
			_app.RunControllerObj.RunCompleted += new EventHandler(RunControllerObj_RunCompleted);
			_app.RunControllerObj.RunStarted += new RunStartedDel(RunControllerObj_RunStarted);
			_app.RunControllerObj.FeedBack += new GiveFeedbackDel(RunControllerObj_FeedBack);
			
			this.Activated += new EventHandler(RunStatusDialog_Activated);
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
	
		/// <summary>
		/// Button images are indices into smallImageList; cmdPause's index (82 for pause, 57 for
		/// resume) and its Tag are changed at run time by cmdPause_Click and OnClosing.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( RunStatusDialog ) );

			this.cmdRunNextStep = new System.Windows.Forms.Button();
			this.smallImageList = new System.Windows.Forms.ImageList(this.components);
			this.cmdPause = new System.Windows.Forms.Button();
			this.cmdStop = new System.Windows.Forms.Button();
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.lblStartTime = new System.Windows.Forms.Label();
			this.lblEndtime = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.lblPoint = new System.Windows.Forms.Label();
			this.cmdRunAdvancedToNow = new System.Windows.Forms.Button();
			this.cmdRunEnteredWindow = new System.Windows.Forms.Button();
			this.toolTipButton = new System.Windows.Forms.ToolTip(this.components);
			this.lblDataWnd = new System.Windows.Forms.Label();
			this.lblDataWindowSize = new System.Windows.Forms.Label();
			this.lblTimeToRun = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// cmdRunNextStep
			// 
			this.cmdRunNextStep.ImageIndex = 65;
			this.cmdRunNextStep.ImageList = this.smallImageList;
			this.cmdRunNextStep.Location = new System.Drawing.Point(328, 80);
			this.cmdRunNextStep.Name = "cmdRunNextStep";
			this.cmdRunNextStep.Size = new System.Drawing.Size(40, 32);
			this.cmdRunNextStep.TabIndex = 0;
			this.toolTipButton.SetToolTip(this.cmdRunNextStep, "Run[NextStep]");
			this.cmdRunNextStep.Click += new System.EventHandler(this.cmdRunNextStep_Click);
			// 
			// smallImageList
			// 
			this.smallImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("smallImageList.ImageStream")));
			this.smallImageList.TransparentColor = System.Drawing.Color.Transparent;
			this.smallImageList.Images.SetKeyName(0, "");
			this.smallImageList.Images.SetKeyName(1, "");
			this.smallImageList.Images.SetKeyName(2, "");
			this.smallImageList.Images.SetKeyName(3, "");
			this.smallImageList.Images.SetKeyName(4, "");
			this.smallImageList.Images.SetKeyName(5, "");
			this.smallImageList.Images.SetKeyName(6, "");
			this.smallImageList.Images.SetKeyName(7, "");
			this.smallImageList.Images.SetKeyName(8, "");
			this.smallImageList.Images.SetKeyName(9, "");
			this.smallImageList.Images.SetKeyName(10, "");
			this.smallImageList.Images.SetKeyName(11, "");
			this.smallImageList.Images.SetKeyName(12, "");
			this.smallImageList.Images.SetKeyName(13, "");
			this.smallImageList.Images.SetKeyName(14, "");
			this.smallImageList.Images.SetKeyName(15, "");
			this.smallImageList.Images.SetKeyName(16, "");
			this.smallImageList.Images.SetKeyName(17, "");
			this.smallImageList.Images.SetKeyName(18, "");
			this.smallImageList.Images.SetKeyName(19, "");
			this.smallImageList.Images.SetKeyName(20, "");
			this.smallImageList.Images.SetKeyName(21, "");
			this.smallImageList.Images.SetKeyName(22, "");
			this.smallImageList.Images.SetKeyName(23, "");
			this.smallImageList.Images.SetKeyName(24, "");
			this.smallImageList.Images.SetKeyName(25, "");
			this.smallImageList.Images.SetKeyName(26, "");
			this.smallImageList.Images.SetKeyName(27, "");
			this.smallImageList.Images.SetKeyName(28, "");
			this.smallImageList.Images.SetKeyName(29, "");
			this.smallImageList.Images.SetKeyName(30, "");
			this.smallImageList.Images.SetKeyName(31, "");
			this.smallImageList.Images.SetKeyName(32, "");
			this.smallImageList.Images.SetKeyName(33, "");
			this.smallImageList.Images.SetKeyName(34, "");
			this.smallImageList.Images.SetKeyName(35, "");
			this.smallImageList.Images.SetKeyName(36, "");
			this.smallImageList.Images.SetKeyName(37, "");
			this.smallImageList.Images.SetKeyName(38, "");
			this.smallImageList.Images.SetKeyName(39, "");
			this.smallImageList.Images.SetKeyName(40, "");
			this.smallImageList.Images.SetKeyName(41, "");
			this.smallImageList.Images.SetKeyName(42, "");
			this.smallImageList.Images.SetKeyName(43, "");
			this.smallImageList.Images.SetKeyName(44, "");
			this.smallImageList.Images.SetKeyName(45, "");
			this.smallImageList.Images.SetKeyName(46, "");
			this.smallImageList.Images.SetKeyName(47, "");
			this.smallImageList.Images.SetKeyName(48, "");
			this.smallImageList.Images.SetKeyName(49, "");
			this.smallImageList.Images.SetKeyName(50, "");
			this.smallImageList.Images.SetKeyName(51, "");
			this.smallImageList.Images.SetKeyName(52, "");
			this.smallImageList.Images.SetKeyName(53, "");
			this.smallImageList.Images.SetKeyName(54, "");
			this.smallImageList.Images.SetKeyName(55, "");
			this.smallImageList.Images.SetKeyName(56, "");
			this.smallImageList.Images.SetKeyName(57, "");
			this.smallImageList.Images.SetKeyName(58, "");
			this.smallImageList.Images.SetKeyName(59, "");
			this.smallImageList.Images.SetKeyName(60, "");
			this.smallImageList.Images.SetKeyName(61, "");
			this.smallImageList.Images.SetKeyName(62, "");
			this.smallImageList.Images.SetKeyName(63, "");
			this.smallImageList.Images.SetKeyName(64, "");
			this.smallImageList.Images.SetKeyName(65, "");
			this.smallImageList.Images.SetKeyName(66, "");
			this.smallImageList.Images.SetKeyName(67, "");
			this.smallImageList.Images.SetKeyName(68, "");
			this.smallImageList.Images.SetKeyName(69, "");
			this.smallImageList.Images.SetKeyName(70, "");
			this.smallImageList.Images.SetKeyName(71, "");
			this.smallImageList.Images.SetKeyName(72, "");
			this.smallImageList.Images.SetKeyName(73, "");
			this.smallImageList.Images.SetKeyName(74, "");
			this.smallImageList.Images.SetKeyName(75, "");
			this.smallImageList.Images.SetKeyName(76, "");
			this.smallImageList.Images.SetKeyName(77, "");
			this.smallImageList.Images.SetKeyName(78, "");
			this.smallImageList.Images.SetKeyName(79, "");
			this.smallImageList.Images.SetKeyName(80, "");
			this.smallImageList.Images.SetKeyName(81, "");
			this.smallImageList.Images.SetKeyName(82, "");
			// 
			// cmdPause
			// 
			this.cmdPause.ImageIndex = 82;
			this.cmdPause.ImageList = this.smallImageList;
			this.cmdPause.Location = new System.Drawing.Point(424, 80);
			this.cmdPause.Name = "cmdPause";
			this.cmdPause.Size = new System.Drawing.Size(40, 32);
			this.cmdPause.TabIndex = 1;
			this.cmdPause.Tag = "Pause";
			this.toolTipButton.SetToolTip(this.cmdPause, "Pause");
			this.cmdPause.Click += new System.EventHandler(this.cmdPause_Click);
			// 
			// cmdStop
			// 
			this.cmdStop.ImageIndex = 58;
			this.cmdStop.ImageList = this.smallImageList;
			this.cmdStop.Location = new System.Drawing.Point(376, 80);
			this.cmdStop.Name = "cmdStop";
			this.cmdStop.Size = new System.Drawing.Size(40, 32);
			this.cmdStop.TabIndex = 2;
			this.toolTipButton.SetToolTip(this.cmdStop, "Stop");
			this.cmdStop.Click += new System.EventHandler(this.cmdStop_Click);
			// 
			// progressBar1
			// 
			this.progressBar1.Location = new System.Drawing.Point(8, 56);
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(456, 16);
			this.progressBar1.TabIndex = 3;
			// 
			// lblStartTime
			// 
			this.lblStartTime.Location = new System.Drawing.Point(70, 8);
			this.lblStartTime.Name = "lblStartTime";
			this.lblStartTime.Size = new System.Drawing.Size(137, 16);
			this.lblStartTime.TabIndex = 5;
			// 
			// lblEndtime
			// 
			this.lblEndtime.Location = new System.Drawing.Point(70, 29);
			this.lblEndtime.Name = "lblEndtime";
			this.lblEndtime.Size = new System.Drawing.Size(137, 16);
			this.lblEndtime.TabIndex = 6;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(64, 16);
			this.label1.TabIndex = 7;
			this.label1.Tag = "SID_STARTTIME";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 29);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(64, 16);
			this.label4.TabIndex = 8;
			this.label4.Tag = "SID_ENDTIME";
			// 
			// lblPoint
			// 
			this.lblPoint.Location = new System.Drawing.Point(8, 87);
			this.lblPoint.Name = "lblPoint";
			this.lblPoint.Size = new System.Drawing.Size(168, 32);
			this.lblPoint.TabIndex = 9;
			// 
			// cmdRunAdvancedToNow
			// 
			this.cmdRunAdvancedToNow.ImageIndex = 67;
			this.cmdRunAdvancedToNow.ImageList = this.smallImageList;
			this.cmdRunAdvancedToNow.Location = new System.Drawing.Point(280, 80);
			this.cmdRunAdvancedToNow.Name = "cmdRunAdvancedToNow";
			this.cmdRunAdvancedToNow.Size = new System.Drawing.Size(40, 32);
			this.cmdRunAdvancedToNow.TabIndex = 10;
			this.toolTipButton.SetToolTip(this.cmdRunAdvancedToNow, "Run[Advanced]");
			this.cmdRunAdvancedToNow.Click += new System.EventHandler(this.cmdRunAdvancedToNow_Click);
			// 
			// cmdRunEnteredWindow
			// 
			this.cmdRunEnteredWindow.ImageIndex = 66;
			this.cmdRunEnteredWindow.ImageList = this.smallImageList;
			this.cmdRunEnteredWindow.Location = new System.Drawing.Point(232, 80);
			this.cmdRunEnteredWindow.Name = "cmdRunEnteredWindow";
			this.cmdRunEnteredWindow.Size = new System.Drawing.Size(40, 32);
			this.cmdRunEnteredWindow.TabIndex = 11;
			this.toolTipButton.SetToolTip(this.cmdRunEnteredWindow, "Run[Entered Window]");
			this.cmdRunEnteredWindow.Click += new System.EventHandler(this.cmdRunEnteredWindow_Click);
			// 
			// lblDataWnd
			// 
			this.lblDataWnd.Location = new System.Drawing.Point(207, 8);
			this.lblDataWnd.Name = "lblDataWnd";
			this.lblDataWnd.Size = new System.Drawing.Size(104, 16);
			this.lblDataWnd.TabIndex = 12;
			this.lblDataWnd.Tag = "SID_DATAWINDOWSIZE";
			// 
			// lblDataWindowSize
			// 
			this.lblDataWindowSize.Location = new System.Drawing.Point(312, 8);
			this.lblDataWindowSize.Name = "lblDataWindowSize";
			this.lblDataWindowSize.Size = new System.Drawing.Size(56, 16);
			this.lblDataWindowSize.TabIndex = 13;
			// 
			// lblTimeToRun
			// 
			this.lblTimeToRun.Location = new System.Drawing.Point(207, 29);
			this.lblTimeToRun.Name = "lblTimeToRun";
			this.lblTimeToRun.Size = new System.Drawing.Size(200, 16);
			this.lblTimeToRun.TabIndex = 14;
			// 
			// RunStatusDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(474, 122);
			this.Controls.Add(this.lblTimeToRun);
			this.Controls.Add(this.lblDataWindowSize);
			this.Controls.Add(this.lblDataWnd);
			this.Controls.Add(this.cmdRunEnteredWindow);
			this.Controls.Add(this.cmdRunAdvancedToNow);
			this.Controls.Add(this.lblPoint);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.lblEndtime);
			this.Controls.Add(this.lblStartTime);
			this.Controls.Add(this.progressBar1);
			this.Controls.Add(this.cmdStop);
			this.Controls.Add(this.cmdPause);
			this.Controls.Add(this.cmdRunNextStep);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "RunStatusDialog";
			this.ShowInTaskbar = false;
			this.Text = "Run Status Dialog";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.RunStatusDialog_FormClosing);
			this.ResumeLayout(false);

		}
		
		private void RunControllerObj_ReceivedPoint(BELLATORHistData point, string startTime, string endTime)
		{
			lblPoint.Text = point.HistTag;
			lblPoint.Refresh();
			// The cap keeps Value within Maximum, which RunStarted sets from TotalPoints: with 3
			// points expected, a fourth point leaves the bar at 3.
			if(progressBar1.Value < progressBar1.Maximum)
				progressBar1.Value += 1;						
		}

		private void RunControllerObj_RunCompleted(object sender, EventArgs e)
		{
		lblPoint.Text = BELLATORHeaderText.GetHeaderString("SID_RUN_COMPLETED");
			lblTimeToRun.Text = "";
			// Close goes through OnClosing, which cancels it, so a stopped run ends with the
			// dialog hidden rather than disposed.
			if(_bStopFlag)
				Close();
		}
		/// <summary>
		/// Unlike RunStarted, this leaves the bar's Maximum unchanged; times that cannot be parsed
		/// with SymConverter.Culture throw from DateTime.Parse.
		/// </summary>
		public void SetContentOnDialog(string startTime , string endTime, string dataWindowSize)
		{
			lblPoint.Text = "Processing";
			ResetProgressBar();
			lblStartTime.Text = DateTime.Parse(startTime, SymConverter.Culture).ToString("dd-MMM-yyyy HH:mm:ss",SymConverter.Culture);
			lblEndtime.Text = DateTime.Parse(endTime, SymConverter.Culture).ToString("dd-MMM-yyyy HH:mm:ss",SymConverter.Culture);
			lblDataWindowSize.Text = dataWindowSize;
			_bStopFlag = false;
			lblTimeToRun.Text = "";
		}
		private void RunControllerObj_RunStarted(RunStartedEventArgs e)
		{
			lblPoint.Text = "Processing";
			ResetProgressBar();
			lblStartTime.Text = DateTime.Parse(e.StartTime, SymConverter.Culture).ToString("dd-MMM-yyyy HH:mm:ss",SymConverter.Culture);
			lblEndtime.Text = DateTime.Parse(e.EndTime, SymConverter.Culture).ToString("dd-MMM-yyyy HH:mm:ss",SymConverter.Culture);
			lblDataWindowSize.Text = e.DataWindowSize.ToString(SymConverter.Culture) + " " + e.DataWindowUnits;
			progressBar1.Maximum = e.TotalPoints;
			this.Text = BELLATORHeaderText.GetHeaderString("SID_RUN_STATUS") + e.DatabaseType;
			_bStopFlag = false;
			lblTimeToRun.Text = "";
		}

		/// <summary>
		/// Both branches cancel the close. When paused, the pause button is reset to its Pause look
		/// before the run is stopped, and the window stays shown.
		/// </summary>
		protected override void OnClosing(CancelEventArgs e)
		{
			if (_app.RunControllerObj.InPauseState) 
			{
				base.OnClosing (e);
				e.Cancel = true;
				_app.RunControllerObj.Resume();
				cmdPause.Tag = BELLATORHeaderText.GetHeaderString("SID_PAUSE");
				cmdPause.ImageIndex = 82;
				toolTipButton.SetToolTip(cmdPause, BELLATORHeaderText.GetHeaderString("SID_PAUSE"));
				_app.RunControllerObj.Stop();
			}
			else
			{
				base.OnClosing (e);
				e.Cancel = true;
				Hide();
			}
		}
		private void cmdStop_Click(object sender, System.EventArgs e)
		{
			_app.RunControllerObj.Stop(); 
			_bStopFlag = true;
		}
		private void cmdPause_Click(object sender, System.EventArgs e)
		{
			// The state is read from the Tag text, so the first click pauses only when the
			// designer's Tag "Pause" equals the SID_PAUSE header text.
			if(cmdPause.Tag.ToString() == BELLATORHeaderText.GetHeaderString("SID_PAUSE"))
			{
				_app.RunControllerObj.Pause();
				cmdPause.Tag = BELLATORHeaderText.GetHeaderString("20");
                toolTipButton.SetToolTip(cmdPause, BELLATORHeaderText.GetHeaderString("20"));
				cmdPause.ImageIndex = 57;
				SetEnabled(false);
				cmdPause.Enabled = true; // Enable the Pause button otherwise it got disabled
				// While paused, the main frame's Stop is disabled too; the Resume branch turns it
				// back on.
				_app.MainFrame.SetStopEnabled(false);
			}
			else
			{
				_app.RunControllerObj.Resume();
				cmdPause.Tag = BELLATORHeaderText.GetHeaderString("SID_PAUSE");
				cmdPause.ImageIndex = 82;
                toolTipButton.SetToolTip(cmdPause, BELLATORHeaderText.GetHeaderString("SID_PAUSE"));
				SetEnabled(true);
				_app.MainFrame.SetStopEnabled(true);
			}
		}
		public void SetPauseEnabled(bool enabled)
		{
			cmdPause.Enabled = enabled;
		}
		/// <summary>
		/// Pause is included here, so callers that disable must enable cmdPause again themselves.
		/// </summary>
		private void SetEnabled(bool enabled)
		{
			cmdRunAdvancedToNow.Enabled = enabled;
			cmdRunEnteredWindow.Enabled = enabled;
			cmdRunNextStep.Enabled = enabled;
			cmdStop.Enabled = enabled;
			cmdPause.Enabled = enabled;
		}

		/// <summary>
		/// Between cycles the remaining wait is shown and Stop is turned back on, so a waiting run
		/// can still be stopped.
		/// </summary>
		private void RunControllerObj_FeedBack(string timeRemaining)
		{
		lblTimeToRun.Text = "Waiting (hh:mm:ss):     " + timeRemaining;
			lblPoint.Text = "Waiting for next Cycle";
			this.SetStopEnabled(true);
		}

		private void RunStatusDialog_Activated(object sender, EventArgs e)
		{
		}

		public void ResetProgressBar()
		{
			progressBar1.Value = 0;
			progressBar1.Refresh();
		}
		
		/// <summary>
		/// Invoke runs InternalSetMessage on the thread that owns the form and waits for it, so
		/// this may be called from other threads once the form's handle exists.
		/// </summary>
		public void SetMessage(string message)
		{
			RunStatusDialog.SetMeaasgeDel InternalSetMessageDel = new SetMeaasgeDel(InternalSetMessage);

			Object[] arguments = new Object[1];
			arguments[0] = message;
			this.Invoke(InternalSetMessageDel,arguments);
		}

		private void InternalSetMessage(string message)
		{
			this.lblPoint.Text =message;
			this.Refresh();
		}

		public void SetStopEnabled(bool enabled)
		{
			this.cmdStop.Enabled = enabled;
			this.cmdStop.Enabled = enabled;
		}

		/// <summary>
		/// Only the three run buttons change; Stop and Pause keep their state.
		/// </summary>
		public void SetRunningState(bool isRunning)
		{
			//disable if already running
			cmdRunAdvancedToNow.Enabled = !isRunning;
			cmdRunEnteredWindow.Enabled = !isRunning;
			cmdRunNextStep.Enabled = !isRunning;
		}
		private void cmdRunEnteredWindow_Click(object sender, System.EventArgs e)
		{
			// Each run button follows the same order: stop at a failed connection check, offer to
			// save, then start the run.
			if(!_app.CheckConnection()) return;
			
			_app.CheckForSaveBeforeRun();
			_app.RunEnteredWindow();		
		}

		private void cmdRunAdvancedToNow_Click(object sender, System.EventArgs e)
		{
			//if temp connection fails then return 
			if(!_app.CheckConnection()) return;

			_app.CheckForSaveBeforeRun();
			_app.RunAdvanceToNow();		
		}

		private void cmdRunNextStep_Click(object sender, System.EventArgs e)
		{
			//if temp connection fails then return 
			if(!_app.CheckConnection()) return;
			
			_app.CheckForSaveBeforeRun();
			_app.RunNextStep();
		}


		private void RunStatusDialog_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			// Cleared on each close request, including those OnClosing turns into a hide.
			_app.LRRUIManagerObj.RunStatusWindowVisible = false;


		}
		#endregion
	}
}
