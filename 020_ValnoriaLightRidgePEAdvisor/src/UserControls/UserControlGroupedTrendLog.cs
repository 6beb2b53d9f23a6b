/*
 * Plots one property value's recorded history as a single-series WinForms trend chart and appends
 * live points as they arrive. One of the two InitTrend entry points stores the unit, property and
 * style source, then either loads the chart from the recording store or rebuilds it against the
 * current StartTime/EndTime window. Every x position is kept relative to _startTime and passed
 * through SplitScaleAxis.ValueToSplit2D using a window of _dblMaxRangeX seconds. Axis labels and
 * tooltips map positions back with Split2DToValue, so _startTime, _ts and _dblMaxRangeX are shared
 * state that all of these steps must agree on. An InitTrend call must run before live points or
 * unit changes arrive, because those paths read the plotted Series[0], _iPropValue and the style
 * source.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Chart;
using Syncfusion.Drawing;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects.Utilities;
using Valnoria.Utils;
using Valnoria.Utils.HeaderDispatcher;
using Valnoria.BusinessObjects;

namespace Valnoria.LightRidge.PEAdvisor.UserControls
{
	/// <summary>
	/// Summary description for UserControlGroupedTrendLog.
	/// </summary>
	public class UserControlGroupedTrendLog : System.Windows.Forms.UserControl, IGroupedTrend
	{
		/// <summary>
		/// The code keeps one series in this chart and reads it back as Model.Series[0].
		/// </summary>
		private Syncfusion.Windows.Forms.Chart.ChartControl chartControlTrend;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		//Fields


		private BELLATORApp _bellatorApp;
		/// <summary>
		/// Stays null until an InitTrend call finds the recording database. Both the
		/// recorded-values query and the live-point filter compare against it by string value.
		/// </summary>
		private string _siteGroupPropertyQualifierValueID = null;
		/// <summary>
		/// Starting 1500 years ahead (and _endTime 1500 years back) means the first real timestamp
		/// compared against these sentinels replaces them.
		/// </summary>
		private DateTime _startTime = DateTime.Now.AddYears(1500);
		private DateTime _endTime = DateTime.Now.AddYears(-1500);
		/// <summary>
		/// Width of the displayed time window. A zero span makes the label formatter and InitScale
		/// do nothing.
		/// </summary>
		private TimeSpan _ts;
		private string _errorMsg = "";
		private string _newText = "";
		/// <summary>
		/// Unit the plotted values are shown in. Stored values are converted from
		/// _iPropValue.GetUOMID() into this unit before parsing.
		/// </summary>
		private string _currentUOM = null;
		private Form _frmOwner;
		private IPropertyValue _iPropValue = null;
		private TrendSetting _trendSetting;
		private ChartSeries _seriesOrig;        

		/// <summary>
		/// A single strip-line object is reused. Each add to the axis is preceded by a Remove, so
		/// the axis holds it at most once.
		/// </summary>
		private ChartStripLine altMonths1 = new ChartStripLine();
		private double _dblMinRangeX = 0;
		/// <summary>
		/// Window width in seconds passed to SplitScaleAxis. For example, an 11-hour window gives
		/// 39600.
		/// </summary>
		private double _dblMaxRangeX = 100;
		/// <summary>
		/// Selects in InitTrend between a full load and AdjustXScale. It changes only through the
		/// IsDateInitialized property.
		/// </summary>
		private bool _isDateInitialized = false;
		/// <summary>
		/// Window recorded after a load. AdjustXScale widens it to cover every parsed record time,
		/// and it is exposed read-only.
		/// </summary>
		private DateTime _actualStartTime = DateTime.Now.AddYears(1500);
		private DateTime _actualEndTime = DateTime.Now.AddYears(-1500);
		/// <summary>
		/// Key into UserControlTrendOptions.HtSchemes. The TrendSetting entry point sets it to
		/// null.
		/// </summary>
		private string _trendScheme = null;
		
		public UserControlGroupedTrendLog()
		{
			InitializeComponent();
			// The application object must already be stored under "AppObject". Otherwise the `as`
			// cast yields null, and the event subscription below throws NullReferenceException.
			_bellatorApp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
			// Resize is hooked only once the control loads, so size changes during construction do
			// not trigger AdjustXScale.
			Load += new EventHandler(UserControlTrend_Load);

			this.Text = "Trend Chart";

			// Removes any designer series so that the first load adds the only series.
			chartControlTrend.Model.Series.Clear();         
			chartControlTrend.ChartFormatAxisLabel+=new ChartFormatAxisLabelEventHandler(chartControlTrend_ChartFormatAxisLabelEventHandler);
			chartControlTrend.ShowToolTips=true;
			chartControlTrend.Legend.Visible = false;

			// Sets the x axis to DateTime values, so DateX positions are drawn as times.
			InitializeChartAppearance();
			chartControlTrend.Font = this.Font;
			chartControlTrend.DisplayChartContextMenu = false;

			//Subscribe to the Event
			this._bellatorApp.RunControllerObj.TrendPointRecieved+=new PEAdvisor.TrendPointRecievedDel(RunControllerObj_TrendPointRecieved);
		}

		
		/// <summary>
		/// The event may be raised off the UI thread. Matching changes are marshalled to the main
		/// frame's thread with Invoke, which waits until AddPoint has finished.
		/// </summary>
		private void RunControllerObj_TrendPointRecieved(BELLATORSiteComponentPropertyValueChangeUserAndTime siteCompPropValueChange)
		{
			if (siteCompPropValueChange.SiteComponentPropertyValueID==this._siteGroupPropertyQualifierValueID)
			{
				//Add the Point Using Invoke
                AddPointDel NotifyDelegate = new AddPointDel(AddPoint);
                this._bellatorApp.MainFrame.Invoke(NotifyDelegate, siteCompPropValueChange);
			}
		}

		/// <summary>
		/// Adds a live value and rescales every point. Positions are first mapped back to real
		/// times with the old range, then the window is widened, and finally all points, including
		/// the new ones, are mapped forward with the new range.
		/// </summary>
		private void AddPoint(BELLATORSiteComponentPropertyValueChangeUserAndTime siteCompPropValueChange)
		{
			ChartSeries ser = chartControlTrend.Model.Series[0];
			// The series is taken out of the chart while its points are rewritten, and it is put
			// back near the end of this method.
			chartControlTrend.Model.Series.Remove(ser);
			
			for (int ii = 0; ii < ser.Points.Count; ++ii)
			{
				// Offsets are measured from the _startTime that was in force when the points were
				// last mapped.
				TimeSpan tss = ser.Points[ii].DateX - _startTime;
				ser.Points[ii].DateX = _startTime.AddSeconds(SplitScaleAxis.Split2DToValue(tss.TotalSeconds, _dblMaxRangeX));
			}

			try
			{
				double dbl;
				// A value that converts to an empty string or fails to parse in
				// SymConverter.Culture is skipped, but the window is still recomputed.
				if (Double.TryParse(ConvertUOM(_iPropValue.GetUOMID(),this._currentUOM,siteCompPropValueChange.PropertyValue),System.Globalization.NumberStyles.Float, SymConverter.Culture, out dbl))
				{
					// Grows the window so that the new timestamp lies inside it.
					if (DateTime.Parse(siteCompPropValueChange.StartTime,SymConverter.Culture)<_startTime)
							_startTime=DateTime.Parse(siteCompPropValueChange.StartTime,SymConverter.Culture);
						if (DateTime.Parse(siteCompPropValueChange.StartTime,SymConverter.Culture)>_endTime)
							_endTime=DateTime.Parse(siteCompPropValueChange.StartTime,SymConverter.Culture);
						Double[] yValues = new double[2] {dbl,1};
						ser.Points.Add(DateTime.Parse(siteCompPropValueChange.StartTime,SymConverter.Culture),yValues);
						ser.Points.Add(DateTime.Parse(siteCompPropValueChange.StartTime,SymConverter.Culture),yValues);
				}
			}
			catch
			{
			}

			this._ts=_endTime-_startTime;
			// Spans shorter than 11 hours are widened by moving the start back. For example,
			// 10:00–14:00 becomes 03:00–14:00. Negative spans are left unchanged.
			if (this._ts.TotalHours<11 && this._ts.TotalMilliseconds >= 0)
			{
				this._ts=TimeSpan.FromHours(11);
				_startTime=_endTime.Subtract(this._ts);
			}
			this._dblMaxRangeX=this._ts.TotalSeconds;
			// Records the window reported by ActualStartTime/ActualEndTime.
			this._actualStartTime=this._startTime;
			this._actualEndTime=this._endTime;
			for (int ii = 0; ii < ser.Points.Count; ++ii)
			{
				TimeSpan tss = ser.Points[ii].DateX - _startTime;
				ser.Points[ii].DateX = _startTime.AddSeconds(SplitScaleAxis.ValueToSplit2D(tss.TotalSeconds, _dblMaxRangeX));
			}
			
			chartControlTrend.Model.Series.Add(ser);
			// The strip line and axis interval both depend on the new _dblMaxRangeX, so they are
			// rebuilt after it changes. Any failure here is swallowed.
			CreateStripLine();
			try
			{
				chartControlTrend.PrimaryXAxis.StripLines.Remove(altMonths1);
				chartControlTrend.PrimaryXAxis.StripLines.Add(altMonths1);
				//For Scaling - to incorporate resolution change in 1152/48000
				InitScale();
			}
			catch
			{}
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			//Unsubscribe from the Event
			this._bellatorApp.RunControllerObj.TrendPointRecieved-=new PEAdvisor.TrendPointRecievedDel(RunControllerObj_TrendPointRecieved);
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.chartControlTrend = new Syncfusion.Windows.Forms.Chart.ChartControl();
			this.SuspendLayout();
			// 
			// chartControlTrend
			// 
			this.chartControlTrend.ColumnWidthMode = Syncfusion.Windows.Forms.Chart.ChartColumnWidthMode.RelativeWidthMode;
			this.chartControlTrend.Controls.Add(this.chartControlTrend.Legend);
			this.chartControlTrend.Dock = System.Windows.Forms.DockStyle.Fill;
			this.chartControlTrend.Legend.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.chartControlTrend.Legend.Location = new System.Drawing.Point(506, 205);
			this.chartControlTrend.Legend.Name = "";
			this.chartControlTrend.Legend.Size = new System.Drawing.Size(76, 28);
			this.chartControlTrend.Legend.TabIndex = 3;
			this.chartControlTrend.Location = new System.Drawing.Point(0, 0);
			this.chartControlTrend.Name = "chartControlTrend";
			this.chartControlTrend.PrimaryXAxis.SmartDateZoomDayLevelLabelFormat = "g";
			this.chartControlTrend.PrimaryXAxis.SmartDateZoomMonthLevelLabelFormat = "m";
			this.chartControlTrend.PrimaryYAxis.SmartDateZoomDayLevelLabelFormat = "g";
			this.chartControlTrend.PrimaryYAxis.SmartDateZoomMonthLevelLabelFormat = "m";
			this.chartControlTrend.Size = new System.Drawing.Size(592, 400);
			this.chartControlTrend.Spacing = 10;
			this.chartControlTrend.TabIndex = 0;
			this.chartControlTrend.Text = "chartControl1";
			this.chartControlTrend.Tilt = 30;
			this.chartControlTrend.ToolBar.Location = new System.Drawing.Point(26, 26);
			this.chartControlTrend.ZoomFactorX = 1;
			this.chartControlTrend.ZoomFactorY = 1;
			this.chartControlTrend.ZoomOutIncrement = 1.5;
			// 
			// UserControlTrendLog
			// 
			this.Controls.Add(this.chartControlTrend);
			this.Name = "UserControlTrendLog";
			this.Size = new System.Drawing.Size(592, 400);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Doubles single quotes so a value can sit inside a quoted string literal; "a'b" becomes
		/// "a''b". A null value is returned as null.
		/// </summary>
		private static string EscapeSqlValue(string value)
		{
			return value == null ? null : value.Replace("'", "''");
		}

		/// <summary>
		/// Derives the strip line from the window width. For 39600 seconds, the offset and period
		/// are 13200 s and the width is 198 s, so _dblMaxRangeX must be set first.
		/// </summary>
		private void CreateStripLine()
		{
			//to create alternate month strips
			this.altMonths1.Enabled = true;
			this.altMonths1.Vertical = true;
			this.altMonths1.StartAtAxisPosition = true;
			this.altMonths1.DateOffset = TimeSpan.FromSeconds(_dblMaxRangeX/3);
			this.altMonths1.WidthDate = TimeSpan.FromSeconds(_dblMaxRangeX/200);
			this.altMonths1.PeriodDate = TimeSpan.FromSeconds(_dblMaxRangeX/3);
			this.altMonths1.Text = BELLATORHeaderText.GetHeaderString("SID_SCALE_SPLIT");
			// A new Font is built on every call, using the current family at size 10.
			this.altMonths1.Font = new Font(altMonths1.Font.FontFamily.Name, 10);
			this.altMonths1.TextColor = Color.CadetBlue;
			this.altMonths1.Interior = new BrushInfo(100, new BrushInfo(GradientStyle.BackwardDiagonal, Color.Black, Color.Black));
		}

		/// <summary>
		/// Returns "" for a null or empty value, returns the value unchanged when both unit IDs are
		/// equal (including both null), and otherwise returns the converted value. If only one unit
		/// is missing, it returns "", which callers' TryParse rejects.
		/// </summary>
		private string ConvertUOM(string oldUOMValue,string newUOMValue, string propVal)
		{
			string retVal="";
			if (propVal!=null && propVal!="")
			{
				if (oldUOMValue==newUOMValue)
				{
					retVal=propVal;
				}
				else
				{
					if (oldUOMValue!=null && oldUOMValue!="" && newUOMValue!=null && newUOMValue!="")
					{
						retVal=UOMConversionUtility.ConvertUOM(oldUOMValue, newUOMValue, propVal, null);
					}
				}
			}
			return retVal;
		}

		/// <summary>
		/// Loads unrecorded values (IsRecorded=False) for the current ID, styles them from the
		/// TrendSetting, and replaces the chart's series. It returns false when no value parsed,
		/// and it also sets _errorMsg and the time window.
		/// </summary>
		private bool LoadChart(TrendSetting trendSetting)
		{
			chartControlTrend.Text = _newText;

			// minX starts at the current time, so a window whose records all lie in the future
			// still begins now.
			DateTime minX = DateTime.Now;
			DateTime maxX = DateTime.Now.AddYears(-1500);
			//Get the Trend Points
			BELLATORSiteComponentPropertyValueChangeUserAndTimes siteCompPropValueChanges = new BELLATORSiteComponentPropertyValueChangeUserAndTimes();
			// Only the current ID is escaped before it is embedded in the query text.
			_bellatorApp.RecordingValuesManagerObj.PopulateCollection(siteCompPropValueChanges," WHERE  SiteComponentPropertyValueID='" + EscapeSqlValue(this._siteGroupPropertyQualifierValueID) + "' AND IsRecorded=False");
			chartControlTrend.SuspendLayout();

			// Create a new serie and add some points
			ChartSeries ser = _seriesOrig = chartControlTrend.Model.NewSeries("Series 0"); 
        
			foreach(BELLATORSiteComponentPropertyValueChangeUserAndTime siteCompPropValueChange in siteCompPropValueChanges)
			{
				try
				{
					double dbl;
					if (Double.TryParse(ConvertUOM(_iPropValue.GetUOMID(),this._currentUOM,siteCompPropValueChange.PropertyValue),System.Globalization.NumberStyles.Float, SymConverter.Culture, out dbl))
					{
						if (DateTime.Parse(siteCompPropValueChange.StartTime,SymConverter.Culture)<minX)
							minX=DateTime.Parse(siteCompPropValueChange.StartTime,SymConverter.Culture);
						if (DateTime.Parse(siteCompPropValueChange.StartTime,SymConverter.Culture)>maxX)
							maxX=DateTime.Parse(siteCompPropValueChange.StartTime,SymConverter.Culture);

						Double[] yValues = new double[2] {dbl,1};
						ser.Points.Add(DateTime.Parse(siteCompPropValueChange.StartTime,SymConverter.Culture),yValues);
					}
				}
				catch
				{
				}
			}

			Boolean dataExists=true;

			//Added check for no trend data
			if (ser.Points.Count==0)
			{
				// With no points, the message depends on whether trending is toggled on in the
				// application.
				if(this._bellatorApp.ToggleTrending)
					this._errorMsg = BELLATORHeaderText.GetHeaderString("SID_TREND_ERROR");
				else
					this._errorMsg = BELLATORHeaderText.GetHeaderString("SID_TREND_ENABLE");
				dataExists=false;
			}

			if (dataExists)
				this._errorMsg = "";
			// With no points, _startTime is now and _endTime is the far-past sentinel. The span is
			// therefore negative, and the 11-hour widening below is skipped.
			_startTime=minX;
			_endTime=maxX;
        
			// SeriesType must name a ChartSeriesType member. Enum.Parse throws otherwise, and
			// nothing here catches it.
			ser.Type = (ChartSeriesType)Enum.Parse(typeof(ChartSeriesType), trendSetting.SeriesType);
			ser.Text = ser.Name;

			// The owner is taken as whichever MDI child is active when the chart loads.
			this._frmOwner = this._bellatorApp.MainFrame.ActiveMdiChild;


			//++++++++++++++++++++++
			//SCALING STARTS....
			//++++++++++++++++++++++
			this._ts=maxX-minX;
			if(this._ts.TotalHours<11 && dataExists)
			{
				this._ts=TimeSpan.FromHours(11);
				_startTime=maxX.Subtract(this._ts);
			}

			this._dblMinRangeX=0;
			this._dblMaxRangeX=this._ts.TotalSeconds;
			//adjust points on chart, to fit split scaling
			for (int ii = 0; ii < ser.Points.Count; ++ii)
			{
				TimeSpan tss = ser.Points[ii].DateX - _startTime;
				ser.Points[ii].DateX = _startTime.AddSeconds(SplitScaleAxis.ValueToSplit2D(tss.TotalSeconds, _dblMaxRangeX));
			}
		
			// Per-point symbols and tooltips come from _trendSetting through this handler.
			ser.PrepareStyle += new ChartPrepareStyleInfoHandler(ChartControlSeries_PrepareStyleMulti);
			try
			{
				// The colour string is first read as a signed ARGB integer ("-65536" is opaque
				// red), then as a KnownColor name ("Red"). If both fail, the default interior
				// stays.
				ser.Style.Interior=new BrushInfo(GradientStyle.None,new Color[2]{Color.FromArgb(int.Parse(trendSetting.SeriesInteriorColor)),Color.Black});
			}
			catch
			{
				try
				{
					ser.Style.Interior=new BrushInfo(GradientStyle.None,new Color[2]{Color.FromKnownColor((KnownColor) Enum.Parse(typeof(KnownColor), trendSetting.SeriesInteriorColor)),Color.Black});
				}
				catch
				{}
			}
			chartControlTrend.Model.Series.Clear();
			chartControlTrend.Series.Add(ser);
			chartControlTrend.ResumeLayout();

			//for graph updation after multiple parameter change
			this._actualStartTime=_startTime;
			this._actualEndTime = _endTime;

			// stripline to mark the dates
			CreateStripLine();
			try
			{
				// Wrapped in try so that a failed removal does not stop the re-add below.
				chartControlTrend.PrimaryXAxis.StripLines.Remove(altMonths1);
			}
			catch
			{}
			chartControlTrend.PrimaryXAxis.StripLines.Add(altMonths1);
			return dataExists;
		}

		/// <summary>
		/// Works like the TrendSetting overload, but styles come from the HtSchemes entry. That
		/// entry is a '|'-separated string: field 0 is the series type, 1 the symbol shape, 2 the
		/// symbol colour and 3 the interior colour.
		/// </summary>
		private bool LoadChart(string trendScheme)
		{
			DateTime minX = DateTime.Now;
			DateTime maxX = DateTime.Now.AddYears(-1500);
			//Get the Trend Points
			BELLATORSiteComponentPropertyValueChangeUserAndTimes siteCompPropValueChanges = new BELLATORSiteComponentPropertyValueChangeUserAndTimes();
			_bellatorApp.RecordingValuesManagerObj.PopulateCollection(siteCompPropValueChanges," WHERE  SiteComponentPropertyValueID='" + EscapeSqlValue(this._siteGroupPropertyQualifierValueID) + "' AND IsRecorded=False");
			chartControlTrend.SuspendLayout();

			// Create a new serie and add some points
			ChartSeries ser = chartControlTrend.Model.NewSeries("Series 0"); 
        
			foreach(BELLATORSiteComponentPropertyValueChangeUserAndTime siteCompPropValueChange in siteCompPropValueChanges)
			{
				try
				{
					double dbl;
					if (Double.TryParse(ConvertUOM(_iPropValue.GetUOMID(),this._currentUOM,siteCompPropValueChange.PropertyValue),System.Globalization.NumberStyles.Float, SymConverter.Culture, out dbl))
					{
						if (DateTime.Parse(siteCompPropValueChange.StartTime,SymConverter.Culture)<minX)
							minX=DateTime.Parse(siteCompPropValueChange.StartTime,SymConverter.Culture);
						if (DateTime.Parse(siteCompPropValueChange.StartTime,SymConverter.Culture)>maxX)
							maxX=DateTime.Parse(siteCompPropValueChange.StartTime,SymConverter.Culture);

						Double[] yValues = new double[2] {dbl,1};
						ser.Points.Add(DateTime.Parse(siteCompPropValueChange.StartTime,SymConverter.Culture),yValues);
					}
				}
				catch
				{
				}
			}

			//Added check for no trend data
			Boolean dataExists=true;
			if (ser.Points.Count==0)
			{
				// Layout is resumed early when there is no data and resumed again after the series
				// is added.
				chartControlTrend.ResumeLayout();
				if(this._bellatorApp.ToggleTrending)
					this._errorMsg = BELLATORHeaderText.GetHeaderString("SID_TREND_ERROR");
				else
					this._errorMsg = BELLATORHeaderText.GetHeaderString("SID_TREND_ENABLE");
				dataExists=false;
			}

			minX.AddHours(-0.5);
			maxX.AddMinutes(0.5);
			if (dataExists)
				this._errorMsg = "";
			_startTime=minX;
			_endTime=maxX;
        
			// The type comes from the trendScheme parameter, while the interior and symbols use
			// _trendScheme. InitTrend sets both to the same key before calling this.
			ser.Type = (ChartSeriesType)Enum.Parse(typeof(ChartSeriesType), UserControlTrendOptions.HtSchemes[trendScheme].ToString().Split("|".ToCharArray())[0]);
			ser.Text = ser.Name;
			chartControlTrend.Text=this._newText;

			this._frmOwner = this._bellatorApp.MainFrame.ActiveMdiChild;


			//++++++++++++++++++++++
			//SCALING STARTS....
			//++++++++++++++++++++++
			this._ts=maxX-minX;
			// Unlike the TrendSetting overload, this widening also runs when there is no data.
			if(this._ts.TotalHours<11)
			{
				this._ts=TimeSpan.FromHours(11);
				_startTime=maxX.Subtract(this._ts);
			}

			this._dblMinRangeX=0;
			this._dblMaxRangeX=this._ts.TotalSeconds;
			//adjust points on chart, to fit split scaling
			for (int ii = 0; ii < ser.Points.Count; ++ii)
			{
				TimeSpan tss = ser.Points[ii].DateX - _startTime;
				ser.Points[ii].DateX = _startTime.AddSeconds(SplitScaleAxis.ValueToSplit2D(tss.TotalSeconds, _dblMaxRangeX));
			}
		
			// Uses the scheme-based style handler, which reads _trendScheme when each point is
			// drawn.
			ser.PrepareStyle += new ChartPrepareStyleInfoHandler(ChartControlSeries_PrepareStyle);
			try
			{
				ser.Style.Interior=new BrushInfo(GradientStyle.None,new Color[2]{Color.FromArgb(int.Parse(UserControlTrendOptions.HtSchemes[_trendScheme].ToString().Split("|".ToCharArray())[3])),Color.Black});
			}
			catch
			{
				try
				{
					ser.Style.Interior=new BrushInfo(GradientStyle.None,new Color[2]{Color.FromKnownColor((KnownColor) Enum.Parse(typeof(KnownColor), UserControlTrendOptions.HtSchemes[_trendScheme].ToString().Split("|".ToCharArray())[3])),Color.Black});
				}
				catch
				{}
			}
			chartControlTrend.Model.Series.Clear();
			chartControlTrend.Series.Add(ser);
			chartControlTrend.ResumeLayout();

			//for graph updation after multiple parameter change
			this._actualStartTime=_startTime;
			this._actualEndTime = _endTime;

			// stripline to mark the dates
			CreateStripLine();
			try
			{
				chartControlTrend.PrimaryXAxis.StripLines.Remove(altMonths1);
			}
			catch
			{}
			chartControlTrend.PrimaryXAxis.StripLines.Add(altMonths1);
			return dataExists;
		}

		private void InitializeChartAppearance()
		{
			chartControlTrend.PrimaryXAxis.ValueType = ChartValueType.DateTime;
			// Grid lines are drawn in translucent red with alpha 100.
			chartControlTrend.PrimaryXAxis.GridLineType.ForeColor = Color.FromArgb(100,255,0,0);
			chartControlTrend.PrimaryYAxis.GridLineType.ForeColor = Color.FromArgb(100,255,0,0);
			chartControlTrend.PrimaryXAxis.Font = this.Font;
			chartControlTrend.PrimaryYAxis.Font = this.Font;            
		}

		/// <summary>
		/// The series is rebuilt from the plotted one and each value is converted from _currentUOM into
		/// the newly selected unit. _currentUOM is updated only after every point has converted.
		/// Any parse failure leaves the chart as it is.
		/// </summary>
		private void comboBoxUOM_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				ComboBox comboBoxUom=sender as ComboBox;
				string selectedUOM = comboBoxUom.SelectedValue as string;
				ChartSeries seriesOld=chartControlTrend.Model.Series[0];
				// ser and seriesOld are the same series. ser is used to remove it once the
				// replacement is built.
				ChartSeries ser = chartControlTrend.Model.Series[0];
				ChartSeries newSeries = chartControlTrend.Model.NewSeries("series 0");
				for (int ii = 0; ii < seriesOld.Points.Count; ii++)
				{
					ChartPoint cp = seriesOld.Points[ii];
					// DateX is copied as it is, so split-scaled positions carry over without
					// remapping. An empty conversion result makes double.Parse throw into the
					// outer catch.
					newSeries.Points.Add(cp.DateX, double.Parse(ConvertUOM(_currentUOM,selectedUOM,cp.YValues[0].ToString())));
				}

				// From here on, a failure such as a null _trendSetting leaves _currentUOM updated
				// while the old series stays plotted.
				_currentUOM = selectedUOM ;
				newSeries.Type = (ChartSeriesType)Enum.Parse(typeof(ChartSeriesType),_trendSetting.SeriesType);
				newSeries.Text = newSeries.Name;
				try
				{
					newSeries.Style.Interior=new BrushInfo(GradientStyle.None,new Color[2]{Color.FromArgb(int.Parse(_trendSetting.SeriesInteriorColor)),Color.Black});
				}
				catch
				{
					try
					{
						newSeries.Style.Interior=new BrushInfo(GradientStyle.None,new Color[2]{Color.FromKnownColor((KnownColor) Enum.Parse(typeof(KnownColor), _trendSetting.SeriesInteriorColor)),Color.Black});
					}
					catch
					{}
				}
				// The replacement series needs its own PrepareStyle hookup, because handlers
				// belong to the series object.
				newSeries.PrepareStyle += new ChartPrepareStyleInfoHandler(ChartControlSeries_PrepareStyleMulti);
				chartControlTrend.Model.Series.Remove(ser);
				chartControlTrend.Model.Series.Add(newSeries);
			}
			catch
			{
			}
		}
        
		private void chartControlTrend_ChartFormatAxisLabelEventHandler(object sender, ChartFormatAxisLabelEventArgs args)
		{
			// A zero-width window leaves the chart's default labels in place.
			if(_ts.TotalMilliseconds==0)
			{
				return;
			}

			if (args.IsAxisPrimary && args.AxisOrientation == ChartOrientation.Horizontal)
			{
				//Changed for resolution differences and scaling issues in 1152/480
				if (this._ts.TotalDays*1152*(Screen.PrimaryScreen.Bounds.Width-(this.Width-chartControlTrend.PrimaryXAxis.Size.Width))/(chartControlTrend.PrimaryXAxis.Size.Width*Screen.PrimaryScreen.Bounds.Width)<1887)
				{
					// The axis position is mapped back through Split2DToValue, so the label shows
					// the real time rather than the scaled one.
					args.Label=_startTime.AddSeconds(SplitScaleAxis.Split2DToValue((args.ValueAsDate-_startTime).TotalSeconds, _dblMaxRangeX)).ToString("M/d/yy\nHH:mm:ss");
				}
				else
				{
					args.Label=_startTime.AddSeconds(SplitScaleAxis.Split2DToValue((args.ValueAsDate-_startTime).TotalSeconds, _dblMaxRangeX)).ToString("M/d/yy");
				}
				// Handled stops the chart from replacing the label with its own.
				args.Handled=true;
			}
		}
        
		//Delegates to Invoke when new Point is added
        public	delegate void AddPointDel(BELLATORSiteComponentPropertyValueChangeUserAndTime siteCompPropValueChange);

        
		/// <summary>
		/// Styles each point from _trendSetting, using a 5×5 symbol. The tooltip shows the real
		/// start time recovered with Split2DToValue and the plotted Y value.
		/// </summary>
		protected void ChartControlSeries_PrepareStyleMulti(object sender, ChartPrepareStyleInfoEventArgs args)
		{
			ChartSeries series=sender as ChartSeries;
			if(series!=null)
			{
				// SymbolShape must name a ChartSymbolShape member. This parse has no catch, unlike
				// the colour.
				args.Style.Symbol.Shape = (ChartSymbolShape)Enum.Parse(typeof(ChartSymbolShape),_trendSetting.SymbolShape);
				args.Style.Symbol.Size = new Size(5, 5);
				try
				{
					args.Style.Symbol.Color = Color.FromArgb(int.Parse(_trendSetting.SymbolColor));
				}
				catch
				{
					try
					{
						args.Style.Symbol.Color = Color.FromKnownColor((KnownColor) Enum.Parse(typeof(KnownColor), _trendSetting.SymbolColor));
					}
					catch
					{}
				}
				args.Style.DisplayShadow = true;
				args.Style.ToolTip = BELLATORHeaderText.GetHeaderString("SID_STARTTIME") + ": " + _startTime.AddSeconds(SplitScaleAxis.Split2DToValue((series.Points[args.Index].DateX-_startTime).TotalSeconds, _dblMaxRangeX)).ToString(SymConverter.Culture) + "\n" + BELLATORHeaderText.GetHeaderString("SID_PROPERTYVALUE") + ": "+ series.Points[args.Index].YValues[0];
				args.Handled = true;
			}
		}

		/// <summary>
		/// This is the scheme-based counterpart: symbol shape from field 1 and colour from field 2
		/// of the HtSchemes entry for _trendScheme.
		/// </summary>
		protected void ChartControlSeries_PrepareStyle(object sender, ChartPrepareStyleInfoEventArgs args)
		{
			ChartSeries series=sender as ChartSeries;
			if(series!=null)
			{
				args.Style.Symbol.Shape = (ChartSymbolShape)Enum.Parse(typeof(ChartSymbolShape), UserControlTrendOptions.HtSchemes[_trendScheme].ToString().Split("|".ToCharArray())[1]);
				args.Style.Symbol.Size = new Size(5, 5);
				try
				{
					args.Style.Symbol.Color = Color.FromArgb(int.Parse(UserControlTrendOptions.HtSchemes[_trendScheme].ToString().Split("|".ToCharArray())[2]));
				}
				catch
				{
					try
					{
						args.Style.Symbol.Color = Color.FromKnownColor((KnownColor) Enum.Parse(typeof(KnownColor), UserControlTrendOptions.HtSchemes[_trendScheme].ToString().Split("|".ToCharArray())[2]));
					}
					catch
					{}
				}
				args.Style.DisplayShadow = true;
				args.Style.ToolTip = BELLATORHeaderText.GetHeaderString("SID_STARTTIME") + ": " + _startTime.AddSeconds(SplitScaleAxis.Split2DToValue((series.Points[args.Index].DateX-_startTime).TotalSeconds, _dblMaxRangeX)).ToString(SymConverter.Culture) + "\n" + BELLATORHeaderText.GetHeaderString("SID_PROPERTYVALUE") + ": "+ series.Points[args.Index].YValues[0];
				args.Handled = true;
			}
		}
		
		//Called when the control is resized by the user
		private void UserControlTrend_Resize(object sender, EventArgs e)
		{
			// Rebuilds against the current window. After the TrendSetting entry point,
			// _trendScheme is null, and any failure in the scheme lookup is swallowed by
			// AdjustXScale, which still rebuilds the strip line.
			AdjustXScale(_trendScheme);
		}

		private void UserControlTrend_Load(object sender, EventArgs e)
		{
			this.Resize+=new EventHandler(UserControlTrend_Resize);
		}

		/// <summary>
		/// Empty after a load that found data. Otherwise it holds a header string for no data,
		/// trending disabled, or a missing recording database.
		/// </summary>
		public string ErrorMsg
		{
			get
			{
				return this._errorMsg;
			}
			set
			{
				this._errorMsg=value;
			}
		}

		/// <summary>
		/// Each load overwrites this with the main frame's active MDI child.
		/// </summary>
		public Form FormOwner
		{
			get
			{
				return this._frmOwner;
			}
			set
			{
				this._frmOwner=value;
			}
		}

		/// <summary>
		/// Setting this does not redraw. AdjustXScale and InitScale read it on their next run.
		/// </summary>
		public DateTime StartTime
		{
			get
			{
				return this._startTime;
			}
			set
			{
				this._startTime = value;
			}
		}

		public DateTime EndTime
		{
			get
			{
				return this._endTime;
			}
			set
			{
				this._endTime = value;
			}
		}

		/// <summary>
		/// When true, InitTrend(string) rebuilds with AdjustXScale against StartTime/EndTime, and
		/// the TrendSetting entry point loads nothing.
		/// </summary>
		public bool IsDateInitialized
		{
			get
			{
				return this._isDateInitialized;
			}
			set
			{
				this._isDateInitialized = value;
			}			
		}

		/// <summary>
		/// Sets the x-axis range to _startTime.._endTime with an interval in seconds of ms × f ×
		/// 1152 × (screen − non-axis width) / (48000 × screen × axis width), at least 1. Using the
		/// geometry above, 11 hours gives a 0.97 measure, which is below 17, so f is 4.5 and the
		/// interval is about 7870 s, roughly five labels.
		/// </summary>
		private void InitScale()
		{
			if (this._ts.TotalMilliseconds!=0)
			{
				if (this._ts.TotalDays*1152*(Screen.PrimaryScreen.Bounds.Width-(this.Width-chartControlTrend.PrimaryXAxis.Size.Width))/(chartControlTrend.PrimaryXAxis.Size.Width*Screen.PrimaryScreen.Bounds.Width)<17)
					chartControlTrend.PrimaryXAxis.DateTimeRange = new ChartDateTimeRange(_startTime,_endTime,Math.Max(this._ts.TotalMilliseconds*4.5*1152*(Screen.PrimaryScreen.Bounds.Width-(this.Width-chartControlTrend.PrimaryXAxis.Size.Width))/(48000*Screen.PrimaryScreen.Bounds.Width*chartControlTrend.PrimaryXAxis.Size.Width),1),ChartDateTimeIntervalType.Seconds);
				else
					chartControlTrend.PrimaryXAxis.DateTimeRange = new ChartDateTimeRange(_startTime,_endTime,Math.Max(this._ts.TotalMilliseconds*2.25*1152*(Screen.PrimaryScreen.Bounds.Width-(this.Width-chartControlTrend.PrimaryXAxis.Size.Width))/(48000*Screen.PrimaryScreen.Bounds.Width*chartControlTrend.PrimaryXAxis.Size.Width),1),ChartDateTimeIntervalType.Seconds);
			}
		}

		/// <summary>
		/// Reloads the records and replots them inside the externally set StartTime/EndTime window
		/// without the 11-hour minimum. Records later than EndTime are dropped, and the actual
		/// range is widened to cover every parsed record.
		/// </summary>
		public void AdjustXScale(string trendScheme)
		{
			try
			{
				chartControlTrend.SuspendLayout();

				BELLATORSiteComponentPropertyValueChangeUserAndTimes siteCompPropValueChanges = new BELLATORSiteComponentPropertyValueChangeUserAndTimes();
				_bellatorApp.RecordingValuesManagerObj.PopulateCollection(siteCompPropValueChanges," WHERE  SiteComponentPropertyValueID='" + EscapeSqlValue(this._siteGroupPropertyQualifierValueID) + "' AND IsRecorded=False");

				// The window is taken as set, so a zero or negative span flows into _dblMaxRangeX
				// and the strip line.
				this._ts=_endTime-_startTime;
				this._dblMinRangeX=0;
				this._dblMaxRangeX=this._ts.TotalSeconds;
		
				// Create a new serie and add some points
				ChartSeries ser = chartControlTrend.Model.NewSeries("Series 0"); 
		
				foreach(BELLATORSiteComponentPropertyValueChangeUserAndTime siteCompPropValueChange in siteCompPropValueChanges)
				{
					try
					{
						double dbl;
						if (Double.TryParse(ConvertUOM(_iPropValue.GetUOMID(),this._currentUOM,siteCompPropValueChange.PropertyValue),System.Globalization.NumberStyles.Float, SymConverter.Culture, out dbl))
						{
							if (DateTime.Parse(siteCompPropValueChange.StartTime,SymConverter.Culture)<this._actualStartTime)
								this._actualStartTime=DateTime.Parse(siteCompPropValueChange.StartTime,SymConverter.Culture);
							if (DateTime.Parse(siteCompPropValueChange.StartTime,SymConverter.Culture)>this._actualEndTime)
								this._actualEndTime=DateTime.Parse(siteCompPropValueChange.StartTime,SymConverter.Culture);

							Double[] yValues = new double[2] {dbl,1};
							ser.Points.Add(DateTime.Parse(siteCompPropValueChange.StartTime,SymConverter.Culture),yValues);
						}
					}
					catch
					{
					}
				}

				// reconstruct series
				ArrayList removeList = new ArrayList();
				for (int ii = 0; ii < ser.Points.Count; ++ii)
				{
					TimeSpan tss = ser.Points[ii].DateX - _startTime;
					// Earlier-than-start records give negative offsets and are kept. Only offsets
					// beyond the window are collected for removal.
					if (tss.TotalSeconds <= this._dblMaxRangeX)
					{
						ser.Points[ii].DateX = _startTime.AddSeconds(SplitScaleAxis.ValueToSplit2D(tss.TotalSeconds, _dblMaxRangeX));
					}
					else
					{
						removeList.Add(ii);
					}
				}
				// Reversed so that removals run from the highest collected index down.
				removeList.Reverse();
		
				foreach(int index in removeList)
				{
					ser.Points.Remove(index);
				}
            
				ser.Type = (ChartSeriesType)Enum.Parse(typeof(ChartSeriesType), UserControlTrendOptions.HtSchemes[trendScheme].ToString().Split("|".ToCharArray())[0]);
				ser.Text = ser.Name;
				chartControlTrend.Text=this._newText;

				this._frmOwner = this._bellatorApp.MainFrame.ActiveMdiChild;

				ser.PrepareStyle += new ChartPrepareStyleInfoHandler(ChartControlSeries_PrepareStyle);
				try
				{
					ser.Style.Interior=new BrushInfo(GradientStyle.None,new Color[2]{Color.FromArgb(int.Parse(UserControlTrendOptions.HtSchemes[_trendScheme].ToString().Split("|".ToCharArray())[3])),Color.Black});
				}
				catch
				{
					try
					{
						ser.Style.Interior=new BrushInfo(GradientStyle.None,new Color[2]{Color.FromKnownColor((KnownColor) Enum.Parse(typeof(KnownColor), UserControlTrendOptions.HtSchemes[_trendScheme].ToString().Split("|".ToCharArray())[3])),Color.Black});
					}
					catch
					{}
				}
				try
				{
					// If a series is already plotted, its type replaces the one from the scheme.
					ser.Type = chartControlTrend.Model.Series[0].Type;
				}
				catch
				{}
				chartControlTrend.Model.Series.Clear();
				chartControlTrend.Series.Add(ser);
        
				// Runs after the series is in place, so the axis range uses the window computed
				// above.
				InitScale();
			
				chartControlTrend.ResumeLayout();
			}
			catch
			{}
			// stripline to mark the dates
			CreateStripLine();
			try
			{
				chartControlTrend.PrimaryXAxis.StripLines.Remove(altMonths1);
			}
			catch
			{}
			chartControlTrend.PrimaryXAxis.StripLines.Add(altMonths1);
		}

		public DateTime ActualStartTime
		{
			get
			{
				return this._actualStartTime;
			}
		}

		public DateTime ActualEndTime
		{
			get
			{
				return this._actualEndTime;
			}
		}

		/// <summary>
		/// True only for the same property ID and scheme with a different unit. Before any
		/// InitTrend, _iPropValue is null and this call throws.
		/// </summary>
		public bool IsTrendUOMChanged(string trendScheme, IPropertyValue iPropValue, string currentUOM)
		{
			if (iPropValue.GetID()==_iPropValue.GetID() && currentUOM!=_currentUOM && trendScheme==_trendScheme)
				return true;
			else
				return false;
		}


		/// <summary>
		/// The unit, property and scheme are stored even when the recording database is missing. In
		/// that case only _errorMsg is set.
		/// </summary>
		public void InitTrend(string trendScheme, IPropertyValue iPropValue, string currentUOM)
		{
			this._currentUOM=currentUOM;
			this._iPropValue = iPropValue;
			this._trendScheme=trendScheme;
			if (_bellatorApp.RecordingValuesManagerObj.ExistsRecordingDB())
			{
				_siteGroupPropertyQualifierValueID=iPropValue.GetID();
				BELLATORSiteGroupPropertyQualifierValue sgpqValue = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetSiteCompGroupPropFracValFromID(iPropValue.GetID());
				// The chart title is built as Mode:MasterProperty[:Qualifier]:LookupProperty, with
				// the unit name in parentheses when the unit ID resolves.
				this._newText = BELLATORModel.ChildModel.Modes.GetModeByID(this._iPropValue.GetModeID()).ModeName + ":" + BELLATORModel.MasterComponentPropertiesObj.GetMasterPropertyByID(sgpqValue.MasterPropID).Name;
				if (sgpqValue.LookUpQualifierID!=null)
				{
					BELLATORLookUpQualifier bellatorLookUpQual = BELLATORModel.ChildModel.LookUpQualifiers.getLookUpQualifierForLkupQualifierID(sgpqValue.LookUpQualifierID);
					this._newText =  this._newText + ":" + BELLATORModel.Qualifiers.getQualifierObjectForQualifierID(bellatorLookUpQual.QualifierID).Name;
				}
				this._newText = this._newText + ":" + BELLATORModel.ChildModel.LookUpProperties.getLookUpPropertyForLkupPropID(sgpqValue.LookUpPropertiesID).Name;
				LRRUOM bellatorUOM = BELLATORModel.ChildModel.UOMs.GetUOMObjectFromID(this._currentUOM);
				if (bellatorUOM!=null)
				{
					this._newText = this._newText  + " (" + bellatorUOM.Name + ")";
				}

				if(!this.IsDateInitialized)
				{
					// Loads the chart and then sets its axis range, since LoadChart itself leaves
					// DateTimeRange untouched.
					LoadChart(trendScheme);
					// Sets the time axis range for the newly loaded chart.
					InitScale();
				}
				else
					this.AdjustXScale(trendScheme);
			}
			else
			{
				this._errorMsg = BELLATORHeaderText.GetHeaderString("SID_TREND_DB_ERROR");
			}
		}
        
		void IGroupedTrend.InitTrend(TrendSetting trendSetting, ComboBox comboBoxUOM)
		{
			//Get The UOM ID
			string trendScheme = trendSetting.SchemeName;
			// The scheme name is used as the property value ID here and as the query ID below.
			BELLATORSiteGroupPropertyQualifierValue sgpqValue = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetSiteCompGroupPropFracValFromID(trendScheme);
			if(sgpqValue!=null)
			{
				// The unit starts as the model unit, then is replaced by the locale unit for the
				// project's UI measurement system, falling back to the model unit.
				string modUOMID = _currentUOM = sgpqValue.ModelUOM;
				string uomTypeID = BELLATORModel.ChildModel.UOMTypeXRefs.GetUOMTypeIDFromUOMID(modUOMID);
				string measSysID = BELLATORModel.ChildModel.BELLATORProjConfigObj.MeasurementSystemUserInterfaceID;
				string localeUOMID = BELLATORModel.ChildModel.MeasSysDef.GetLocaleUOM(measSysID,uomTypeID);

				if (localeUOMID == null)
					localeUOMID = modUOMID;

				if (comboBoxUOM == null)
				{
					this._currentUOM = localeUOMID;
				}
				else
				{
					// With no selection, the combo is filled with units of the same type and the
					// locale unit is selected. The handler is attached afterwards, so that initial
					// selection does not convert the chart.
					if (comboBoxUOM.SelectedItem == null)
					{
						this._currentUOM = localeUOMID;
						LRRUOMs bellatorUOMs = BELLATORModel.ChildModel.GetUOMsFromUOMTypeID(uomTypeID);
						comboBoxUOM.DataSource = bellatorUOMs;
						comboBoxUOM.DisplayMember = "Name";
						comboBoxUOM.ValueMember = "ID";
						try
						{
							comboBoxUOM.SelectedValue = localeUOMID;
						}
						catch
						{}
						comboBoxUOM.SelectedIndexChanged += new EventHandler(comboBoxUOM_SelectedIndexChanged);
					}
					else
					{
				        // The handler is removed and re-added around reading the user's choice,
				        // which leaves one subscription from this control when at most one existed
				        // before.
				        comboBoxUOM.SelectedIndexChanged -= new EventHandler(comboBoxUOM_SelectedIndexChanged);
						this._currentUOM = comboBoxUOM.SelectedValue as string;
						comboBoxUOM.SelectedIndexChanged += new EventHandler(comboBoxUOM_SelectedIndexChanged);
					}
				}

				// A null scheme tells the resize path there is no HtSchemes entry. The
				// scheme-based style handlers are not attached on this path.
				this._trendScheme=null;

				this._trendSetting = trendSetting;
				this._iPropValue = sgpqValue;
				if (_bellatorApp.RecordingValuesManagerObj.ExistsRecordingDB())
				{
					_siteGroupPropertyQualifierValueID=trendScheme;


					this._newText = BELLATORModel.ChildModel.Modes.GetModeByID(this._iPropValue.GetModeID()).ModeName + ":" + BELLATORModel.MasterComponentPropertiesObj.GetMasterPropertyByID(sgpqValue.MasterPropID).Name;
					if (sgpqValue.LookUpQualifierID!=null)
					{
						BELLATORLookUpQualifier bellatorLookUpQual = BELLATORModel.ChildModel.LookUpQualifiers.getLookUpQualifierForLkupQualifierID(sgpqValue.LookUpQualifierID);
						this._newText =  this._newText + ":" + BELLATORModel.Qualifiers.getQualifierObjectForQualifierID(bellatorLookUpQual.QualifierID).Name;
					}
					this._newText = this._newText + ":" + BELLATORModel.ChildModel.LookUpProperties.getLookUpPropertyForLkupPropID(sgpqValue.LookUpPropertiesID).Name;

					// When dates are already initialized, nothing is reloaded here. InitScale runs
					// only when data exists, so an empty load never sets a range from a negative
					// span.
					if(!this.IsDateInitialized)
					{
						if (LoadChart(this._trendSetting))
						{
							InitScale();
						}
					}
				}
				else
				{
					this._errorMsg = BELLATORHeaderText.GetHeaderString("SID_TREND_DB_ERROR");
				}
			}
		}
	}
}
