namespace Valnoria.LightRidge.PEAdvisor
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Data;
	using Valnoria.LightRidge.BusinessObjects;
	using Valnoria.LightRidge.PEAdvisor.UserControls;
	using Valnoria.Utils.HeaderDispatcher;

	/// <summary>
	/// Summary description for Trend.
	/// </summary>
	public class Trend : System.Windows.Forms.Form
	{
		private BELLATORApp _bellatorApp;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.CheckBox chkLogLinear;
		private Valnoria.LightRidge.PEAdvisor.UserControls.ITrend _ucTrend = new Valnoria.LightRidge.PEAdvisor.UserControls.UserControlTrendLog();
		public bool _hasError = false;
		private Valnoria.LightRidge.BusinessObjects.IProperty _iProp;
		private string _trendScheme = null;
		private string _modeID;
		private System.Windows.Forms.DateTimePicker dtpStart;
		private System.Windows.Forms.DateTimePicker dtpEnd;
		private System.Windows.Forms.Label lblDiv;
		private System.Windows.Forms.Button btnApply;
		private ToolTip _toolTip = new ToolTip(); 
		private string _currentUOM;
		private System.Windows.Forms.CheckBox chkXRange;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Trend()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.Text = BELLATORHeaderText.GetHeaderString(this.Text);
			btnApply.Text = BELLATORHeaderText.GetHeaderString(btnApply.Text);
			chkLogLinear.Text = BELLATORHeaderText.GetHeaderString(chkLogLinear.Text);
			chkXRange.Text = BELLATORHeaderText.GetHeaderString(chkXRange.Text);

			_bellatorApp = System.AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;

			(_ucTrend as Control).Dock = DockStyle.Fill;
			this.Controls.Clear();
			this.Controls.Add(_ucTrend as Control);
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

		#region Public Methods

		public bool IsTrendUOMChanged(string trendScheme, IProperty iProp, string modeID, string currentUOM)
		{
			if(_ucTrend != null)
			{
				if(_ucTrend.IsTrendUOMChanged(trendScheme, iProp, modeID, currentUOM))
				{
					_currentUOM = currentUOM;
					return true;
				}
			}
			return false;
		}

		public void LoadChart(string trendScheme, IProperty iProp, string modeID, string currentUOM)
		{
			_trendScheme = trendScheme;
			_iProp = iProp;
			_modeID = modeID;
			_currentUOM = currentUOM;
			string toggleTrendMsg;

			try
			{
				_ucTrend.InitTrend(trendScheme, iProp, modeID, currentUOM);

				if(_ucTrend.ErrorMsg != "")
				{
					_hasError = true;
					MessageBox.Show(_ucTrend.ErrorMsg);
					this.Close();
				}
				else
				{
					_hasError = false;
					Owner = _ucTrend.FormOwner; 
				}
			
				if(!_ucTrend.IsDateInitialized)
				{
					dtpStart.MinDate = _ucTrend.StartTime;
					dtpStart.MaxDate = (_ucTrend.EndTime).AddMinutes(-1);
					dtpStart.Value = _ucTrend.StartTime;
					dtpEnd.MinDate = (_ucTrend.StartTime).AddHours(1);
					dtpEnd.MaxDate = _ucTrend.EndTime;
					dtpEnd.Value = _ucTrend.EndTime;
					_toolTip.SetToolTip(dtpStart, BELLATORHeaderText.GetHeaderString("SID_MIN") + ":" + dtpStart.MinDate.ToString(dtpStart.CustomFormat) + " " +
											BELLATORHeaderText.GetHeaderString("SID_MAX") + ":" + dtpStart.MaxDate.ToString(dtpStart.CustomFormat));
				}
				else
				{
					btnApply_Click(null, null);
				}
			}
			catch
			{
				if(_bellatorApp.ToggleTrending)
					toggleTrendMsg	=	BELLATORHeaderText.GetHeaderString("SID_TREND_ERROR");
				else
					toggleTrendMsg	=	BELLATORHeaderText.GetHeaderString("SID_TREND_ENABLE");
								
				MessageBox.Show(toggleTrendMsg);
				this.Close();
			}
		}
		#endregion Public Methods

		#region Private Methods
		private void chkLogLinear_CheckedChanged(object sender, System.EventArgs e)
		{
			bool isDateInitialized = _ucTrend.IsDateInitialized;
			if(chkLogLinear.Checked)
			{
				this.Controls.Clear();
				_ucTrend = new UserControlTrendLog();
				_ucTrend.IsDateInitialized = isDateInitialized;
				LoadChart(_trendScheme, _iProp, _modeID, _currentUOM);
				(_ucTrend as Control).Dock = DockStyle.Fill;
				this.Controls.Add(_ucTrend as Control);
				this.Controls.Add(panel1);
			}
			else
			{
				this.Controls.Clear();
				_ucTrend = new UserControlTrend();
				_ucTrend.IsDateInitialized = isDateInitialized;
				LoadChart(_trendScheme, _iProp, _modeID, _currentUOM);
				(_ucTrend as Control).Dock = DockStyle.Fill;
				this.Controls.Add(_ucTrend as Control);
				this.Controls.Add(panel1);
			}
		}

		private void dtpStart_ValueChanged(object sender, System.EventArgs e)
		{
			try
			{
				if(dtpEnd.MaxDate >= dtpStart.Value.AddHours(1))
					dtpEnd.MinDate = dtpStart.Value.AddHours(0.99);
			}
			catch{}
			_toolTip.SetToolTip(dtpEnd, BELLATORHeaderText.GetHeaderString("SID_MIN") + ":" + dtpEnd.MinDate.ToString(dtpEnd.CustomFormat) + " " +
									BELLATORHeaderText.GetHeaderString("SID_MAX") + ":" + dtpEnd.MaxDate.ToString(dtpEnd.CustomFormat));
		}

		private void btnApply_Click(object sender, System.EventArgs e)
		{
			try
			{
				dtpStart.MinDate = _ucTrend.ActualStartTime;
				dtpStart.MaxDate = (_ucTrend.ActualEndTime).AddHours(-1);
				if(dtpStart.Value < _ucTrend.ActualStartTime || dtpStart.Value > _ucTrend.ActualEndTime)dtpStart.Value = _ucTrend.ActualStartTime;
				if(_ucTrend.ActualStartTime.AddHours(1) > dtpStart.Value)dtpEnd.MinDate = _ucTrend.ActualStartTime.AddHours(1);
				dtpEnd.MaxDate = _ucTrend.ActualEndTime;
			}catch{}
			if(dtpStart.Value < dtpEnd.Value)
			{
				_ucTrend.StartTime = dtpStart.Value;
				_ucTrend.EndTime = dtpEnd.Value;
				_ucTrend.AdjustXScale(_trendScheme);
			}
		}

		private void dtpEnd_ValueChanged(object sender, System.EventArgs e)
		{
			_toolTip.SetToolTip(dtpEnd, BELLATORHeaderText.GetHeaderString("SID_MIN") + ":" + dtpEnd.MinDate.ToString(dtpEnd.CustomFormat) + " " +
				BELLATORHeaderText.GetHeaderString("SID_MAX") + ":" + dtpEnd.MaxDate.ToString(dtpEnd.CustomFormat));
		}
		
		private void chkXRange_CheckedChanged(object sender, System.EventArgs e)
		{
			if(chkXRange.Checked)
			{
				dtpStart.Enabled = btnApply.Enabled = dtpEnd.Enabled = true;
				_ucTrend.IsDateInitialized = true;
			}
			else
			{
				dtpStart.Value = dtpStart.MinDate;
				dtpEnd.Value = dtpEnd.MaxDate;
				dtpStart.Enabled = btnApply.Enabled = dtpEnd.Enabled = false;
				_ucTrend.IsDateInitialized = false;
				LoadChart(_trendScheme, _iProp, _modeID, _currentUOM);
			}
		}
		#endregion Private Methods

		#region delegates
		private delegate void RefreshTrendDel();

		private void RefreshTrend()
		{
			bool isDateInitialized = _ucTrend.IsDateInitialized;
			if(chkLogLinear.Checked)
			{
				_ucTrend = new UserControlTrendLog();
				_ucTrend.IsDateInitialized = isDateInitialized;
				LoadChart(_trendScheme, _iProp, _modeID, _currentUOM);
				(_ucTrend as Control).Dock = DockStyle.Fill;
				this.Controls.Clear();
				this.Controls.Add(_ucTrend as Control);
				this.Controls.Add(panel1);
			}
			else
			{
				_ucTrend = new UserControlTrend();
				_ucTrend.IsDateInitialized = isDateInitialized;
				LoadChart(_trendScheme, _iProp, _modeID, _currentUOM);
				(_ucTrend as Control).Dock = DockStyle.Fill;
				this.Controls.Clear();
				this.Controls.Add(_ucTrend as Control);
				this.Controls.Add(panel1);
			}
		}
		#endregion
	}
}
