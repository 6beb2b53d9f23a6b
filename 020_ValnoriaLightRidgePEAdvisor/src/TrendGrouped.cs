/*
 * Hosts a grouped trend chart, reached only through IGroupedTrend, below a top panel with a
 * log/linear switch and start/end pickers for the X range. LoadChart records the scheme, property
 * and unit of measure, and has the chart initialize itself. It then either bounds the pickers to
 * the chart's time span or reapplies the user's chosen range. Switching scale, or the post-run
 * refresh, replaces the chart with a new instance, copies IsDateInitialized across, reloads it,
 * and re-adds the chart before panel1.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Chart;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.PEAdvisor.UserControls;
using System.Runtime.Remoting;
using Valnoria.Utils.HeaderDispatcher;

namespace Valnoria.LightRidge.PEAdvisor
{
	public class TrendGrouped : System.Windows.Forms.Form
	{
		private BELLATORApp _bellatorApp;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.CheckBox chkLogLinear;
		private IPropertyValue _iPropValue;
		
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.DateTimePicker dtpStart;
		private System.Windows.Forms.DateTimePicker dtpEnd;
		private System.Windows.Forms.Label lblDiv;
		private System.Windows.Forms.Button btnApply;
		private string _currentUOM;
		private System.Windows.Forms.CheckBox chkXRange;
		private IGroupedTrend _ucGroupedTrend = new UserControlGroupedTrendLog();
		/// <summary>
		/// Set by LoadChart: true when the chart reported a non-empty ErrorMsg, false otherwise.
		/// </summary>
		public bool _hasError = false;
		private ToolTip _toolTip = new ToolTip();
		private string _trendScheme = null;
		private delegate void RefreshTrendDel();

		/// <summary>
		/// Once built, the chart is added before panel1 so the Top-docked panel takes its strip
		/// first and the Fill-docked chart gets the rest.
		/// </summary>
		public TrendGrouped()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.Text = BELLATORHeaderText.GetHeaderString(this.Text);
			btnApply.Text = BELLATORHeaderText.GetHeaderString(btnApply.Text);
			chkLogLinear.Text = BELLATORHeaderText.GetHeaderString(chkLogLinear.Text);
			chkXRange.Text = BELLATORHeaderText.GetHeaderString(chkXRange.Text);
			
			// This is null when the domain holds no BELLATORApp under this key. The post-run refresh
			// goes through its main frame.
			_bellatorApp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;

			((Control)_ucGroupedTrend).Dock = DockStyle.Fill;
			this.Controls.Clear();
			this.Controls.Add(_ucGroupedTrend as Control);
			this.Controls.Add(panel1);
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Trend));
			this.panel1 = new System.Windows.Forms.Panel();
			this.chkXRange = new System.Windows.Forms.CheckBox();
			this.btnApply = new System.Windows.Forms.Button();
			this.lblDiv = new System.Windows.Forms.Label();
			this.dtpEnd = new System.Windows.Forms.DateTimePicker();
			this.dtpStart = new System.Windows.Forms.DateTimePicker();
			this.chkLogLinear = new System.Windows.Forms.CheckBox();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.White;
			this.panel1.Controls.Add(this.chkXRange);
			this.panel1.Controls.Add(this.btnApply);
			this.panel1.Controls.Add(this.lblDiv);
			this.panel1.Controls.Add(this.dtpEnd);
			this.panel1.Controls.Add(this.dtpStart);
			this.panel1.Controls.Add(this.chkLogLinear);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(528, 40);
			this.panel1.TabIndex = 0;
			// 
			// chkXRange
			// 
			this.chkXRange.Location = new System.Drawing.Point(96, 10);
			this.chkXRange.Name = "chkXRange";
			this.chkXRange.Size = new System.Drawing.Size(72, 24);
			this.chkXRange.TabIndex = 6;
			this.chkXRange.Text = "SID_X_RANGE";
			this.chkXRange.CheckedChanged += new System.EventHandler(this.chkXRange_CheckedChanged);
			// 
			// btnApply
			// 
			this.btnApply.Enabled = false;
			this.btnApply.Location = new System.Drawing.Point(472, 8);
			this.btnApply.Name = "btnApply";
			this.btnApply.Size = new System.Drawing.Size(48, 23);
			this.btnApply.TabIndex = 5;
			this.btnApply.Text = "SID_APPLY";
			this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
			// 
			// lblDiv
			// 
			this.lblDiv.Location = new System.Drawing.Point(312, 16);
			this.lblDiv.Name = "lblDiv";
			this.lblDiv.Size = new System.Drawing.Size(8, 23);
			this.lblDiv.TabIndex = 4;
			this.lblDiv.Text = "-";
			// 
			// dtpEnd
			// 
			this.dtpEnd.CustomFormat = "dd-MMM-yyyy HH:mm:ss";
			this.dtpEnd.Enabled = false;
			this.dtpEnd.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dtpEnd.Location = new System.Drawing.Point(321, 12);
			this.dtpEnd.Name = "dtpEnd";
			this.dtpEnd.Size = new System.Drawing.Size(136, 20);
			this.dtpEnd.TabIndex = 2;
			this.dtpEnd.ValueChanged += new System.EventHandler(this.dtpEnd_ValueChanged);
			// 
			// dtpStart
			// 
			this.dtpStart.CustomFormat = "dd-MMM-yyyy HH:mm:ss";
			this.dtpStart.Enabled = false;
			this.dtpStart.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dtpStart.Location = new System.Drawing.Point(175, 12);
			this.dtpStart.Name = "dtpStart";
			this.dtpStart.Size = new System.Drawing.Size(136, 20);
			this.dtpStart.TabIndex = 1;
			this.dtpStart.ValueChanged += new System.EventHandler(this.dtpStart_ValueChanged);
			// 
			// chkLogLinear
			// 
			this.chkLogLinear.Checked = true;
			this.chkLogLinear.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkLogLinear.Location = new System.Drawing.Point(8, 8);
			this.chkLogLinear.Name = "chkLogLinear";
			this.chkLogLinear.Size = new System.Drawing.Size(80, 24);
			this.chkLogLinear.TabIndex = 0;
			this.chkLogLinear.Text = "SID_SPLIT_SCALE";
			this.chkLogLinear.CheckedChanged += new System.EventHandler(this.chkLogLinear_CheckedChanged);
			// 
			// Trend
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(528, 466);
			this.Controls.Add(this.panel1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "Trend";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "SID_TREND";
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Asks the current chart whether the trend's unit changed, and records currentUOM only
		/// when it did, so a later reload uses the new unit.
		/// </summary>
		public bool IsTrendUOMChanged(string trendScheme, IPropertyValue iPropValue, string currentUOM)
		{
			if (_ucGroupedTrend != null)
			{
				bool uomChanged = _ucGroupedTrend.IsTrendUOMChanged(trendScheme, iPropValue, currentUOM);
				if (uomChanged == true)
				{
					_currentUOM = currentUOM; 
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// The three arguments are stored first so that scale switches, refreshes and X-range
		/// resets can call this again with the same inputs; any exception from the chart or pickers
		/// is discarded.
		/// </summary>
		public void LoadChart(string trendScheme, IPropertyValue iPropValue, string currentUOM)
		{
			_trendScheme = trendScheme;
			_iPropValue = iPropValue;
			_currentUOM = currentUOM;

			try
			{
				_ucGroupedTrend.InitTrend(trendScheme, iPropValue, currentUOM);

				if (_ucGroupedTrend.ErrorMsg != "")
				{
					_hasError = true;
					MessageBox.Show(_ucGroupedTrend.ErrorMsg);
				}
				else
				{
					_hasError = false;
					this.Owner = _ucGroupedTrend.FormOwner;
				}

				// A chart whose range the user has not fixed sets the picker bounds from its own
				// span; otherwise the pickers keep the user's range and Apply pushes it to the new
				// chart.
				if (_ucGroupedTrend.IsDateInitialized == false)
				{
					// Start may reach one minute before the end and end may begin one hour after
					// the start, each clamped to the span: 08:00–10:00 gives 09:59 and 09:00,
					// while 08:00–08:30 gives 08:29 and 08:30.
					DateTime startMax = _ucGroupedTrend.EndTime.AddMinutes(-1);
					DateTime endMin = _ucGroupedTrend.StartTime.AddHours(1);
					if (startMax < _ucGroupedTrend.StartTime) startMax = _ucGroupedTrend.StartTime;
					if (endMin > _ucGroupedTrend.EndTime) endMin = _ucGroupedTrend.EndTime;

					// MaxDate is widened first because a picker throws when MinDate is set above
					// its current MaxDate.
					dtpStart.MaxDate = DateTimePicker.MaximumDateTime;
					dtpStart.MinDate = _ucGroupedTrend.StartTime;
					dtpStart.MaxDate = startMax;
					dtpStart.Value = _ucGroupedTrend.StartTime;

					dtpEnd.MaxDate = DateTimePicker.MaximumDateTime;
					dtpEnd.MinDate = endMin;
					dtpEnd.MaxDate = _ucGroupedTrend.EndTime;
					dtpEnd.Value = _ucGroupedTrend.EndTime;

					_toolTip.SetToolTip(dtpStart, BELLATORHeaderText.GetHeaderString("SID_MIN") + ":" + dtpStart.MinDate.ToString(dtpStart.CustomFormat) +
										" " + BELLATORHeaderText.GetHeaderString("SID_MAX") + ":" + dtpStart.MaxDate.ToString(dtpStart.CustomFormat));
				}
				else
				{
					btnApply_Click(null, null);
				}
			}
			catch { }
		}

		/// <summary>
		/// Rebuilds the chart as the log variant when checked and the plain variant when not,
		/// keeping whether the user's X range applies.
		/// </summary>
		private void chkLogLinear_CheckedChanged(object sender, System.EventArgs e)
		{
			bool isDateInitialize = _ucGroupedTrend.IsDateInitialized;

			if (chkLogLinear.Checked == true)
			{
				this.Controls.Clear();
				_ucGroupedTrend = new UserControlGroupedTrendLog();
				_ucGroupedTrend.IsDateInitialized = isDateInitialize;
				LoadChart(_trendScheme, _iPropValue, _currentUOM);

				((Control)_ucGroupedTrend).Dock = DockStyle.Fill;
				this.Controls.Add(_ucGroupedTrend as Control);
				this.Controls.Add(panel1);
			}
			else
			{
				this.Controls.Clear();
				_ucGroupedTrend = new UserControlGroupedTrend();
				_ucGroupedTrend.IsDateInitialized = isDateInitialize;
				LoadChart(_trendScheme, _iPropValue, _currentUOM);

				((Control)_ucGroupedTrend).Dock = DockStyle.Fill;
				this.Controls.Add(_ucGroupedTrend as Control);
				this.Controls.Add(panel1);
			}
		}

		private void dtpStart_ValueChanged(object sender, System.EventArgs e)
		{
			try
			{
				// Keeps the end picker at least one hour after the start, but only when that still
				// fits under its MaxDate; a start of 09:30 raises the end minimum to 10:30.
				if (dtpEnd.MaxDate >= dtpStart.Value.AddHours(1))
					dtpEnd.MinDate = dtpStart.Value.AddHours(1);
			}
			catch { }

			_toolTip.SetToolTip(dtpEnd, BELLATORHeaderText.GetHeaderString("SID_MIN") + ":" + dtpEnd.MinDate.ToString(dtpEnd.CustomFormat) +
										" " + BELLATORHeaderText.GetHeaderString("SID_MAX") + ":" + dtpEnd.MaxDate.ToString(dtpEnd.CustomFormat));
		}

		/// <summary>
		/// Rebounds the pickers to the chart's actual data span, then sends the chosen range to the
		/// chart and rescales its X axis. For data from 08:00 to 12:00, start may run from 08:00 to
		/// 11:00.
		/// </summary>
		private void btnApply_Click(object sender, System.EventArgs e)
		{
			try
			{
				dtpStart.MinDate = _ucGroupedTrend.ActualStartTime;
				dtpStart.MaxDate = _ucGroupedTrend.ActualEndTime.AddHours(-1);
				
				// A start outside the actual span snaps back to its beginning.
				if (dtpStart.Value < _ucGroupedTrend.ActualStartTime || dtpStart.Value > _ucGroupedTrend.ActualEndTime)
					dtpStart.Value = _ucGroupedTrend.ActualStartTime;

				if (_ucGroupedTrend.ActualStartTime.AddHours(1) > dtpStart.Value)
					dtpEnd.MinDate = _ucGroupedTrend.ActualStartTime.AddHours(1);

				dtpEnd.MaxDate = _ucGroupedTrend.ActualEndTime;
			}
			catch { }

			// An empty or inverted range leaves the chart unchanged.
			if (dtpStart.Value < dtpEnd.Value)
			{
				_ucGroupedTrend.StartTime = dtpStart.Value;
				_ucGroupedTrend.EndTime = dtpEnd.Value;
				_ucGroupedTrend.AdjustXScale(_trendScheme);
			}
		}

		private void dtpEnd_ValueChanged(object sender, System.EventArgs e)
		{
			_toolTip.SetToolTip(dtpEnd, BELLATORHeaderText.GetHeaderString("SID_MIN") + ":" + dtpEnd.MinDate.ToString(dtpEnd.CustomFormat) +
										" " + BELLATORHeaderText.GetHeaderString("SID_MAX") + ":" + dtpEnd.MaxDate.ToString(dtpEnd.CustomFormat));
		}

		/// <summary>
		/// Checking enables the range controls and marks the chart's dates as user-set. Unchecking
		/// resets the pickers to their full bounds and reloads the chart with its own range.
		/// </summary>
		private void chkXRange_CheckedChanged(object sender, System.EventArgs e)
		{
			if (chkXRange.Checked)
			{
				dtpStart.Enabled = btnApply.Enabled = dtpEnd.Enabled = true;
				_ucGroupedTrend.IsDateInitialized = true;
			}
			else
			{
				dtpStart.Value = dtpStart.MinDate;
				dtpEnd.Value = dtpEnd.MaxDate;
								
				dtpStart.Enabled = btnApply.Enabled = dtpEnd.Enabled = false;
				
				_ucGroupedTrend.IsDateInitialized = false;
				LoadChart(_trendScheme, _iPropValue, _currentUOM);
			}
		}

		/// <summary>
		/// The event may arrive off the UI thread, so the rebuild is queued on the main frame's
		/// thread; this needs _bellatorApp to be non-null.
		/// </summary>
		private void RunControllerObj_RunCycleCompleted(object sender, EventArgs e)
		{
			RefreshTrendDel rfd = new RefreshTrendDel(RefreshTrend);
			_bellatorApp.MainFrame.BeginInvoke(rfd);
		}

		/// <summary>
		/// Rebuilds the chart the same way as the scale switch, except that the form's controls are
		/// cleared only after the new chart has loaded.
		/// </summary>
		private void RefreshTrend()
		{
			bool isDateInitialize = _ucGroupedTrend.IsDateInitialized;

			if (chkLogLinear.Checked == true)
			{
				_ucGroupedTrend = new UserControlGroupedTrendLog();
				_ucGroupedTrend.IsDateInitialized = isDateInitialize;
				LoadChart(_trendScheme, _iPropValue, _currentUOM);
				((Control)_ucGroupedTrend).Dock = DockStyle.Fill;
				this.Controls.Clear();
				this.Controls.Add(_ucGroupedTrend as Control);
				this.Controls.Add(panel1);
			}
			else
			{
				_ucGroupedTrend = new UserControlGroupedTrend();
				_ucGroupedTrend.IsDateInitialized = isDateInitialize;
				LoadChart(_trendScheme, _iPropValue, _currentUOM);
				((Control)_ucGroupedTrend).Dock = DockStyle.Fill;
				this.Controls.Clear();
				this.Controls.Add(_ucGroupedTrend as Control);
				this.Controls.Add(panel1);
			}
		}
	}
}
