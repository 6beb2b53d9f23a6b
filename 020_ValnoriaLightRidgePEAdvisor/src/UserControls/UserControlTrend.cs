/*
 * Shows the stored history of one property value as a time-series chart, then keeps adding live
 * values that the run controller reports. One of the two InitTrend entry points resolves the
 * property, mode, display unit and title. It then calls the matching LoadChart overload, which
 * reads unrecorded value changes from the recording database, converts each one to the display
 * unit and fills a single series. _startTime and _endTime hold the range shown on the axis, and
 * AddPoint widens them as live points arrive. AdjustXScale and the axis label handler both derive
 * the tick interval and label format from that span and from the axis width. Styling comes either
 * from a TrendSetting or from a pipe-separated scheme string in UserControlTrendOptions.HtSchemes,
 * and a unit combo box can rebuild the series in another unit.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Chart;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.Utils.HeaderDispatcher;
using Syncfusion.Drawing;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects.Utilities;

namespace Valnoria.LightRidge.PEAdvisor.UserControls
{
    /// <summary>
    /// Trend User Control
    /// </summary>
    public class UserControlTrend :  UserControl,ITrend
    {
        Syncfusion.Windows.Forms.Chart.ChartControl chartControlTrend;
        /// <summary>
        /// Application object taken from AppDomain data; it supplies the run controller, the
        /// recording database manager and the main frame used to marshal live points.
        /// </summary>
        private BELLATORApp _bellatorApp;
        /// <summary>
        /// ID of the trended property value; it filters the database query and is compared by
        /// string equality against each live point's value ID.
        /// </summary>
        private string _siteCompPropValueID = null;
        private string _siteCompPropID = null;
        /// <summary>
        /// Scratch span shared by AddPoint, both LoadChart overloads, AdjustXScale and the label
        /// handler; each one recomputes it from the range before reading it, so it carries no state
        /// between calls.
        /// </summary>
        private TimeSpan _ts;
        private Form _frmOwner;
        /// <summary>
        /// Source of series type, symbol shape and colours for LoadChart(TrendSetting),
        /// ChartControlSeries_PrepareStyleMulti and the unit combo handler.
        /// </summary>
        private TrendSetting _trendSetting;
        /// <summary>
        /// Series last built by LoadChart(TrendSetting) or by the unit combo handler; the combo
        /// handler converts from its values.
        /// </summary>
        private ChartSeries _seriesOrig;

        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Start begins 1500 years after now and end 1500 years before, so the first point compared
        /// against them replaces both; with no point the two stay crossed and the span is negative.
        /// </summary>
        private DateTime _startTime = DateTime.Now.AddYears(1500);
        private DateTime _endTime = DateTime.Now.AddYears(-1500);
	
    	public UserControlTrend()
    	{
            InitializeComponent();
            // The application object must be stored in AppDomain data under "AppObject" before
            // construction, because the constructor uses it to subscribe to live points.
            _bellatorApp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
            this.Load += new EventHandler(UserControlTrend_Load);
            this.Text = "Trend Chart";
            
            // The chart holds no series until a LoadChart adds one; a live point arriving before
            // then fails on Series[0] and AddPoint's catch swallows the failure.
            chartControlTrend.Model.Series.Clear();
            chartControlTrend.ChartFormatAxisLabel += new ChartFormatAxisLabelEventHandler(chartControlTrend_ChartFormatAxisLabelEventHandler);
            chartControlTrend.Legend.Visible = false;
            chartControlTrend.DisplayChartContextMenu = false;

            // This event delivers value changes for every property; Dispose removes the
            // subscription so the run controller stops calling into a disposed control.
            _bellatorApp.RunControllerObj.TrendPointRecieved += new TrendPointRecievedDel(RunControllerObj_TrendPointRecieved);
    	}

        //Add point to trend when property event comes if point is for the current property
        private void RunControllerObj_TrendPointRecieved(BELLATORSiteComponentPropertyValueChangeUserAndTime siteCompPropValueChange)
        {
            // Only changes to the trended property value are charted; all others are ignored.
            if (siteCompPropValueChange.SiteComponentPropertyValueID == _siteCompPropValueID)
            {
                // Invoke runs AddPoint synchronously on the thread that owns the main frame, where
                // the chart may be updated, and blocks the raising thread until it returns.
                AddPointDel del = new AddPointDel(AddPoint);
                _bellatorApp.MainFrame.Invoke(del, new object[] { siteCompPropValueChange });
            }
        }

        /// <summary>
        /// Appends one live value to the shown series and stretches the range to include its time.
        /// Example: on the crossed starting range, a first point at 14:30 sets start and end to
        /// 14:30; the zero span is widened to 11 hours, so start moves to 03:30. Any exception,
        /// such as an unparsable time, no series or an unset _iProp, drops the point silently.
        /// </summary>
        private void AddPoint(BELLATORSiteComponentPropertyValueChangeUserAndTime siteCompPropValueChange)
        {
            try
            {
                ChartSeries series = chartControlTrend.Model.Series[0];
                double res;
                
                //Convert UOM and add point to series and chart
                if (double.TryParse(ConvertUOM(_iProp.GetUOM(), _currentUOM, siteCompPropValueChange.PropertyValue), System.Globalization.NumberStyles.Float, SymConverter.Culture, out res))
                {
                    double[] chartPoints = new double[] { res, 1.0 }; //Thickness with symbol

                    //Update trend times
                    if (DateTime.Parse(siteCompPropValueChange.StartTime, SymConverter.Culture) < _startTime)
                        _startTime = DateTime.Parse(siteCompPropValueChange.StartTime, SymConverter.Culture);
                    if (DateTime.Parse(siteCompPropValueChange.StartTime, SymConverter.Culture) > _endTime)
                        _endTime = DateTime.Parse(siteCompPropValueChange.StartTime, SymConverter.Culture);

                    //Get timespan
                    _ts = _endTime - _startTime;
                    // Spans under 11 hours are widened by moving the start back, which keeps the
                    // newest time at the right edge.
                    if (_ts.TotalHours < 11d && _ts.TotalMilliseconds >= 0)
                    {
                        //the timespan is too small to trend,increase to atleast 11 hours scale factor
                        _ts = TimeSpan.FromHours(11d);
                        _startTime = _endTime.Subtract(_ts);
                    }

                    // AdjustXScale reads the already updated _startTime and _endTime, so the range
                    // it sets includes the new point's time.
                    AdjustXScale(_trendScheme);
                    series.Points.Add(DateTime.Parse(siteCompPropValueChange.StartTime, SymConverter.Culture), chartPoints);
                    AdjustXScale(_trendScheme);
                }
            }
            catch 
            {
                
            }
        }

    	/// <summary>
    	/// The unsubscription runs whether or not disposing is true. A fresh delegate instance
    	/// removes the earlier one because delegates compare equal by target and method.
    	/// </summary>
    	protected override void Dispose( bool disposing )
    	{
            _bellatorApp.RunControllerObj.TrendPointRecieved -= new TrendPointRecievedDel(RunControllerObj_TrendPointRecieved);
            if( disposing )
    		{
    			if (components != null) 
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
            this.chartControlTrend.Legend.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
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
            this.chartControlTrend.Spacing = 10F;
            this.chartControlTrend.TabIndex = 0;
            this.chartControlTrend.Text = "chartControl1";
            this.chartControlTrend.Tilt = 30F;
            this.chartControlTrend.ToolBar.Location = new System.Drawing.Point(26, 26);
            this.chartControlTrend.ZoomFactorX = 1D;
            this.chartControlTrend.ZoomFactorY = 1D;
            this.chartControlTrend.ZoomOutIncrement = 1.5D;
            // 
            // UserControlTrend
            // 
            this.Controls.Add(this.chartControlTrend);
            this.Name = "UserControlTrend";
            this.Size = new System.Drawing.Size(592, 400);
            this.ResumeLayout(false);

        }
        #endregion

        #region Coversion and loading

        /// <summary>
        /// Returns propVal unchanged when both unit strings are equal, including when both are
        /// null. Returns "" for a null or empty value; that fails double parsing, so callers skip
        /// the point. Otherwise it returns the result of UOMConversionUtility.ConvertUOM.
        /// </summary>
        private string ConvertUOM(string oldUOMValue, string newUOMValue,string propVal)
        {
            string newVal = "";
            if (propVal != null && propVal != "")
            {
                if (oldUOMValue == newUOMValue)
                {
                    newVal = propVal;
                }
                else
                {
                    // When either unit is missing (an attribute without a unit: null or "") there
                    // is nothing to convert, so the value is kept.
                    if (oldUOMValue != null && oldUOMValue != "" && newUOMValue != null && newUOMValue != "")
                        newVal = UOMConversionUtility.ConvertUOM(oldUOMValue,
                                                             newUOMValue,
                                                             propVal,
                                                             null);
                    else
                        newVal = propVal;
                }
            }
            return newVal;
        }

        /// <summary>
        /// Doubles every single quote so the value fits inside the quoted literal of the WHERE
        /// clauses that LoadChart builds; for example a'b becomes a''b. A null value stays null,
        /// which concatenates as an empty string.
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        #region Trend Status
        /// <summary>
        /// Message that callers read through ErrorMsg; it is set by the InitTrend paths and by
        /// LoadChart.
        /// </summary>
        private string _errorMsg = "";
        /// <summary>
        /// Chart title built by the InitTrend methods from mode, component and property names, and
        /// applied by LoadChart.
        /// </summary>
        private string _newText = "";
        /// <summary>
        /// Unit that values are shown in; recorded and live values are converted to it from the
        /// unit returned by _iProp.GetUOM().
        /// </summary>
        private string _currentUOM = null;
        /// <summary>
        /// Trended property; GetUOM gives the unit that stored and live values are in.
        /// </summary>
        private IProperty _iProp = null;
        private string _modeID = null;
        private bool _isDateInitialized = false;
        #endregion

        //Load chart
        private bool LoadChart(TrendSetting trendSetting)
        {
            // Builds the series from the unrecorded value changes of _siteCompPropValueID, styles
            // it from trendSetting, and returns whether any point was charted. Values that fail
            // conversion or parsing are skipped, and a row whose time fails DateTime.Parse is
            // dropped by the per-row catch.
            chartControlTrend.Text = _newText;
            double res;
            _trendSetting = trendSetting;
            // Local sentinels that work like the fields: the first charted point replaces both.
            DateTime startTime = DateTime.Now.AddYears(1500);
            DateTime endTime = DateTime.Now.AddYears(-1500);
            BELLATORSiteComponentPropertyValueChangeUserAndTimes siteCompPropValueChanges = new BELLATORSiteComponentPropertyValueChangeUserAndTimes();
            // The IsRecorded=False condition limits the load to value changes stored with that
            // flag cleared.
            _bellatorApp.RecordingValuesManagerObj.PopulateCollection(siteCompPropValueChanges, " WHERE SiteComponentPropertyValueID='" + EscapeSqlValue(_siteCompPropValueID) + "' AND IsRecorded=False");
            chartControlTrend.SuspendLayout();
            // The new series is also kept in _seriesOrig, so later unit changes from the combo box
            // convert from it.
            ChartSeries series1 = _seriesOrig = chartControlTrend.Model.NewSeries("Series 0");
            foreach (BELLATORSiteComponentPropertyValueChangeUserAndTime aSiteCompPropValueChange in siteCompPropValueChanges)
            {
                try
                {
                    if (double.TryParse(ConvertUOM(_iProp.GetUOM(), _currentUOM, aSiteCompPropValueChange.PropertyValue), System.Globalization.NumberStyles.Float, SymConverter.Culture, out res))
                    {
                        if (DateTime.Parse(aSiteCompPropValueChange.StartTime, SymConverter.Culture) < startTime)
                            startTime = DateTime.Parse(aSiteCompPropValueChange.StartTime, SymConverter.Culture);
                        if (DateTime.Parse(aSiteCompPropValueChange.StartTime, SymConverter.Culture) > endTime)
                            endTime = DateTime.Parse(aSiteCompPropValueChange.StartTime, SymConverter.Culture);
                        double[] chartPoints = { res, 1 }; //Thickness with symbol
                        series1.Points.Add(DateTime.Parse(aSiteCompPropValueChange.StartTime, SymConverter.Culture), chartPoints);
                    }
                }
                catch
                {
                }
            }
            bool dataPresent = true;
            // With no points, ToggleTrending decides which of two header strings becomes the error
            // message.
            if (series1.Points.Count == 0)
            {
                if (_bellatorApp.ToggleTrending)
                    _errorMsg = BELLATORHeaderText.GetHeaderString("SID_TREND_ERROR");
                else
                    _errorMsg = BELLATORHeaderText.GetHeaderString("SID_TREND_ENABLE");
                dataPresent = false;
            }
            // The field range is taken from the data. With no points it keeps the crossed
            // sentinels, and dataPresent being false skips the widening below.
            _startTime = startTime;
            _endTime = endTime;
            // SeriesType must name a ChartSeriesType member; otherwise Enum.Parse throws, and that
            // exception leaves LoadChart.
            series1.Type = (ChartSeriesType)Enum.Parse(typeof(ChartSeriesType), _trendSetting.SeriesType);
            series1.Text = series1.Name;
            // FormOwner defaults to the MDI child that is active at load time.
            _frmOwner = _bellatorApp.MainFrame.ActiveMdiChild;
            _ts = endTime -startTime;
            // Example: points from 10:00 to 12:00 give a 2-hour span, so the range becomes 01:00
            // to 12:00.
            if (_ts.TotalHours < 11d && dataPresent)
            {
                //the timespan is too small to trend,increase to atleast 11 hours scale factor
                _ts = TimeSpan.FromHours(11d);
                _startTime = endTime.Subtract(_ts);
            }
            series1.PrepareStyle += new ChartPrepareStyleInfoHandler(ChartControlSeries_PrepareStyleMulti);
            // SeriesInteriorColor is tried first as a signed ARGB integer and then as a KnownColor
            // name such as "Red"; if both fail, the series keeps its default interior.
            try
            {
                series1.Style.Interior = new BrushInfo(GradientStyle.None,
                    Color.FromArgb(int.Parse(trendSetting.SeriesInteriorColor)),
                    Color.Black);
            }
            catch
            {
                try
                {
                    series1.Style.Interior = new BrushInfo(GradientStyle.None,
                        Color.FromKnownColor((KnownColor)Enum.Parse(typeof(KnownColor), trendSetting.SeriesInteriorColor)),
                        Color.Black);
                }
                catch
                {
                    
                }
            }
            // Clearing before adding leaves exactly one series, which AddPoint and the combo
            // handler expect at index 0.
            chartControlTrend.Model.Series.Clear();
            chartControlTrend.Series.Add(series1);
            chartControlTrend.ShowToolTips = true;
            chartControlTrend.ResumeLayout();
            // ActualStartTime and ActualEndTime keep this loaded range, while StartTime and
            // EndTime move with live points.
            _actualStartTime = _startTime;
            _actualEndTime = _endTime;
            return dataPresent;
        }

        /// <summary>
        /// Must set variables before using this function
        /// </summary>
        /// <param name="trendScheme"></param>
        /// <returns></returns>
        private bool LoadChart(String trendScheme)
        {
            
            // Fills the series the same way as LoadChart(TrendSetting), but styles it from the
            // scheme string and pads the range. It expects _siteCompPropValueID, _iProp,
            // _currentUOM, _trendScheme and _newText to be set, as ITrend.InitTrend does before
            // calling it, and it leaves _seriesOrig unchanged.
            double res;
            // Start begins at the current time instead of a far-future sentinel, so the range
            // never starts later than the moment of loading.
            DateTime startTime = DateTime.Now;
            DateTime endTime = DateTime.Now.AddYears(-1500);
            BELLATORSiteComponentPropertyValueChangeUserAndTimes siteCompPropValueChanges = new BELLATORSiteComponentPropertyValueChangeUserAndTimes();
            _bellatorApp.RecordingValuesManagerObj.PopulateCollection(siteCompPropValueChanges, " WHERE SiteComponentPropertyValueID='" + EscapeSqlValue(_siteCompPropValueID) + "' AND IsRecorded=False");
            chartControlTrend.SuspendLayout();
            ChartSeries series1 = chartControlTrend.Model.NewSeries("Series 0");
            foreach(BELLATORSiteComponentPropertyValueChangeUserAndTime aSiteCompPropValueChange in siteCompPropValueChanges)
            {
                try
                {
                    if (double.TryParse(ConvertUOM(_iProp.GetUOM(), _currentUOM, aSiteCompPropValueChange.PropertyValue),System.Globalization.NumberStyles.Float, SymConverter.Culture, out res))
                    {
                        if (DateTime.Parse(aSiteCompPropValueChange.StartTime, SymConverter.Culture) < startTime)
                            startTime = DateTime.Parse(aSiteCompPropValueChange.StartTime, SymConverter.Culture);
                        if (DateTime.Parse(aSiteCompPropValueChange.StartTime, SymConverter.Culture) > endTime)
                            endTime = DateTime.Parse(aSiteCompPropValueChange.StartTime, SymConverter.Culture);
                        double[] chartPoints = { res, 1 }; //Thickness with symbol
                        series1.Points.Add(DateTime.Parse(aSiteCompPropValueChange.StartTime, SymConverter.Culture), chartPoints);
                    }
                }
                catch
                {
                }
            }
            bool dataPresent = true;
            if (series1.Points.Count == 0)
            {
                if (_bellatorApp.ToggleTrending)
                    _errorMsg = BELLATORHeaderText.GetHeaderString("SID_TREND_ERROR");
                else
                    _errorMsg = BELLATORHeaderText.GetHeaderString("SID_TREND_ENABLE");
                dataPresent = false;
            }
            // The range is padded by half an hour before the earliest point and half a minute
            // after the latest. Example: points from 09:00 to 10:00 give 08:30 to 10:00:30, a span
            // later widened to 11 hours ending at 10:00:30.
            startTime = startTime.AddHours(-0.5);
            endTime = endTime.AddMinutes(0.5);
            _errorMsg = "";
            _startTime = startTime;
            _endTime = endTime;
            // Each HtSchemes entry is split on '|': field 0 is the series type, 1 the symbol
            // shape, 2 the symbol colour and 3 the interior colour. This overload reads fields 0
            // and 3, and ChartControlSeries_PrepareStyle reads fields 1 and 2.
            series1.Type = (ChartSeriesType)Enum.Parse(typeof(ChartSeriesType), UserControlTrendOptions.HtSchemes[trendScheme].ToString().Split("|".ToCharArray())[0]);
            
            series1.Text = series1.Name;
            
            chartControlTrend.Text = _newText;
            _frmOwner = _bellatorApp.MainFrame.ActiveMdiChild;
            _ts = endTime - startTime;
            // The TotalMilliseconds >= 0 test keeps the negative span of an empty load from being
            // widened.
            if (_ts.TotalHours < 11d && _ts.TotalMilliseconds >= 0)
            {
                //the timespan is too small to trend,increase to atleast 11 hours scale factor
                _ts = TimeSpan.FromHours(11d);
                _startTime = endTime.Subtract(_ts);
            }
            // PrepareStyle runs each time a point is styled and reads _trendScheme then, not the
            // parameter.
            series1.PrepareStyle += new ChartPrepareStyleInfoHandler(ChartControlSeries_PrepareStyle);
            try
            {
                series1.Style.Interior = new BrushInfo(GradientStyle.None,
                    Color.FromArgb(int.Parse(UserControlTrendOptions.HtSchemes[_trendScheme].ToString().Split("|".ToCharArray())[3])),
                    Color.Black);
            }
            catch
            {
                try
                {
                    series1.Style.Interior = new BrushInfo(GradientStyle.None,
                        Color.FromKnownColor((KnownColor)Enum.Parse(typeof(KnownColor), UserControlTrendOptions.HtSchemes[_trendScheme].ToString().Split("|".ToCharArray())[3])),
                        Color.Black);
                }
                catch
                {

                }
            }
            chartControlTrend.Model.Series.Clear();
            chartControlTrend.Series.Add(series1);
            chartControlTrend.ShowToolTips = true;
            chartControlTrend.ResumeLayout();
            _actualStartTime = _startTime;
            _actualEndTime = _endTime;
            return dataPresent;
        }

        //Initiailze chart appearance
        private void InitializeChartAppearance()
        {
            // The DateTime value type makes the X axis treat point X values as dates; grid lines
            // on both axes are translucent red.
            chartControlTrend.PrimaryXAxis.ValueType = ChartValueType.DateTime;
            chartControlTrend.PrimaryXAxis.GridLineType.ForeColor = Color.FromArgb(100, 255, 0, 0);
            chartControlTrend.PrimaryYAxis.GridLineType.ForeColor = Color.FromArgb(100, 255, 0, 0);
            chartControlTrend.PrimaryXAxis.Font = this.Font;
            chartControlTrend.PrimaryYAxis.Font = this.Font;
        }

        /// <summary>
        /// Formats labels of the primary horizontal axis only; other axes keep the chart's default
        /// labels. The test value is the span in days × 1152 × (screen width − the control width
        /// not taken by the axis) ÷ (axis width × screen width). Example: a 1-day span, 1920-pixel
        /// screen, 592-pixel control and 500-pixel axis give 1152 × 1828 ÷ 960000 ≈ 2.2, which is
        /// below 17, so labels show the date with the time on a second line.
        /// </summary>
        private void chartControlTrend_ChartFormatAxisLabelEventHandler(object sender, ChartFormatAxisLabelEventArgs args)
        {
            _ts = _endTime - _startTime;
            // A zero span leaves label formatting to the chart.
            if (_ts.TotalMilliseconds != 0)
            {
                if (args.IsAxisPrimary && args.AxisOrientation == ChartOrientation.Horizontal)
                {
                    // AdjustXScale applies the same test, so the label format and the tick
                    // interval switch together.
                    if (_ts.TotalDays * 1152d * (Screen.PrimaryScreen.Bounds.Width - (this.Width - chartControlTrend.PrimaryXAxis.Size.Width)) / (chartControlTrend.PrimaryXAxis.Size.Width * Screen.PrimaryScreen.Bounds.Width) < 17)
                    {
                        args.Label = args.ValueAsDate.ToString("M/d/yy\nHH:mm:ss");
                    }
                    else
                    {
                        args.Label = args.ValueAsDate.ToString("M/d/yy");
                    }
                    args.Handled = true;
                }
            }
        }

        #region Series properties

        //Styling
        protected void ChartControlSeries_PrepareStyle(object sender, ChartPrepareStyleInfoEventArgs args)
        {
            // Styles each point as it is drawn, using fields 1 and 2 of the _trendScheme entry.
            // The tooltip is built from the point's time in SymConverter.Culture and its first Y
            // value. An unknown shape name makes Enum.Parse throw out of this handler, while an
            // unparsable colour leaves the symbol colour unchanged.
            ChartSeries series = sender as ChartSeries;
            if (series != null)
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
                        args.Style.Symbol.Color = Color.FromKnownColor((KnownColor)Enum.Parse(typeof(KnownColor), UserControlTrendOptions.HtSchemes[_trendScheme].ToString().Split("|".ToCharArray())[2]));
                    }
                    catch
                    {
                        
                    }
                }
                args.Style.DisplayShadow = true;
                args.Style.ToolTip = BELLATORHeaderText.GetHeaderString("SID_STARTTIME") + ": " +
                                     series.Points[args.Index].DateX.ToString(SymConverter.Culture) + "\n" +
                                     BELLATORHeaderText.GetHeaderString("SID_PROPERTYVALUE") + ": " +
                                     series.Points[args.Index].YValues[0];
                args.Handled = true;
            }
        }

        //Styling
        protected void ChartControlSeries_PrepareStyleMulti(object sender, ChartPrepareStyleInfoEventArgs args)
        {
            // Same styling as ChartControlSeries_PrepareStyle, but the symbol shape and colour
            // come from _trendSetting.
            ChartSeries series = sender as ChartSeries;
            if (series != null)
            {
                args.Style.Symbol.Shape = (ChartSymbolShape)Enum.Parse(typeof(ChartSymbolShape), _trendSetting.SymbolShape);
                args.Style.Symbol.Size = new Size(5, 5);
                try
                {
                    args.Style.Symbol.Color = Color.FromArgb(int.Parse(_trendSetting.SymbolColor));
                }
                catch
                {
                    try
                    {
                        args.Style.Symbol.Color = Color.FromKnownColor((KnownColor)Enum.Parse(typeof(KnownColor), _trendSetting.SymbolColor));
                    }
                    catch
                    {
                    }
                }
                args.Style.DisplayShadow = true;
                args.Style.ToolTip = BELLATORHeaderText.GetHeaderString("SID_STARTTIME") + ": " +
                                     series.Points[args.Index].DateX.ToString(SymConverter.Culture) + "\n" +
                                     BELLATORHeaderText.GetHeaderString("SID_PROPERTYVALUE") + ": " +
                                     series.Points[args.Index].YValues[0];
                args.Handled = true;
            }
        }

        #endregion

        //Resize event
        private void UserControlTrend_Resize(object sender, EventArgs e)
        {
            // The tick interval depends on the axis width, so every resize recomputes it.
            AdjustXScale(_trendScheme);
        }

        //Load event
        private void UserControlTrend_Load(object sender, EventArgs e)
        {
            // Resizes cause rescaling only after Load has hooked this handler.
            this.Resize += new EventHandler(UserControlTrend_Resize);
        }

        //Change point UOM
        private void comboBoxUOM_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Rebuilds the series in the newly chosen unit by converting from _seriesOrig,
                // whose values are in _currentUOM, and styles the rebuilt series from
                // _trendSetting. Because conversion starts from the kept series, each change
                // applies one conversion, from the previous unit to the new one.
                ComboBox cb = sender as ComboBox;
                string newUOM = cb.SelectedValue as string;
                ChartSeries series2 = _seriesOrig;
                ChartSeries series1 = chartControlTrend.Model.Series[0];
                ChartSeries series3 = chartControlTrend.Model.NewSeries("series 0");
                for (int j = 0; j < series2.Points.Count; j++)
                {
                    ChartPoint point = series2.Points[j];
                    // Points are converted from _currentUOM to the new unit. A value that does not
                    // convert makes double.Parse throw, and the whole change is abandoned with the
                    // displayed series left in the chart.
                    double[] ds = new double[] { double.Parse(ConvertUOM(_currentUOM, newUOM, point.YValues[0].ToString())) };
                    series3.Points.Add(point.DateX, ds);
                }
                // Series type and interior colour follow the same rules as in
                // LoadChart(TrendSetting).
                series3.Type = (ChartSeriesType)Enum.Parse(typeof(ChartSeriesType), _trendSetting.SeriesType);
                series3.Text = series3.Name;
                try
                {
                    series3.Style.Interior = new BrushInfo(GradientStyle.None,
                        Color.FromArgb(int.Parse(_trendSetting.SeriesInteriorColor)),
                        Color.Black);

                }
                catch
                {
                    try
                    {
                        series3.Style.Interior = new BrushInfo(GradientStyle.None,
                            Color.FromKnownColor((KnownColor)Enum.Parse(typeof(KnownColor), _trendSetting.SeriesInteriorColor)),
                            Color.Black);

                    }
                    catch
                    {

                    }
                }
                series3.PrepareStyle += new ChartPrepareStyleInfoHandler(ChartControlSeries_PrepareStyleMulti);
                // The displayed series is removed only once the rebuilt one is complete, keeping a
                // single series in the chart.
                chartControlTrend.Model.Series.Remove(series1);
                chartControlTrend.Model.Series.Add(series3);
                // The shown series and its unit are the source of the next change and the unit
                // that later live points are converted to.
                _seriesOrig = series3;
                _currentUOM = newUOM;
            }
            catch
            {
                
            }
        }

        #region ITrend Members

        /// <summary>
        /// Checks whether only the UOM differs from the current trend
        /// </summary>
        /// <param name="trendScheme"></param>
        /// <param name="iProp"></param>
        /// <param name="modeID"></param>
        /// <param name="currentUOM"></param>
        bool ITrend.IsTrendUOMChanged(string trendScheme, IProperty iProp, string modeID, string currentUOM)
        {
            // True only when the property ID, mode and scheme all match the current trend and only
            // the unit differs. An earlier InitTrend must have set _iProp, because its ID is read
            // here.
            if (iProp.GetID() == _iProp.GetID() && modeID == _modeID && currentUOM != _currentUOM && trendScheme == _trendScheme)
                return true;
            else
                return false;
        }
        

        /// <summary>
        /// Init trend with current variables for PE
        /// </summary>
        /// <param name="trendScheme"></param>
        /// <param name="iProp"></param>
        /// <param name="modeID"></param>
        /// <param name="currentUOM"></param>
        void ITrend.InitTrend(string trendScheme, IProperty iProp, string modeID, string currentUOM)
        {
            // These fields are stored before the database check, so IsTrendUOMChanged compares
            // against them even when nothing loads.
            _currentUOM = currentUOM;
            _iProp = iProp;
            _modeID = modeID;
            _trendScheme = trendScheme;
            // Without the recording database only the error message is set, and the chart stays
            // empty.
            if (!_bellatorApp.RecordingValuesManagerObj.ExistsRecordingDB())
            {
                _errorMsg = BELLATORHeaderText.GetHeaderString("SID_TREND_DB_ERROR");
            }
            else
            {
                // The property value for the given mode supplies the ID that drives both the query
                // and the matching of live points.
                _siteCompPropValueID = (iProp.GetPropertyValueForMode(modeID) as IPropertyValue).GetID();
                _siteCompPropID = iProp.GetID();
                InitializeChartAppearance();
                chartControlTrend.Font = this.Font;
                BELLATORSiteComponentProperty iSiteCompProp = iProp as BELLATORSiteComponentProperty;
                // Title format is mode name, component name and property name, followed by the
                // unit name in parentheses when the unit ID resolves.
                _newText = Valnoria.LightRidge.BusinessObjects.BELLATORModel.ChildModel.Modes.GetModeByID(modeID).ModeName + ": " +
                       Valnoria.LightRidge.BusinessObjects.BELLATORModel.ChildModel.SiteComponents.GetSiteComponentByID(iSiteCompProp.ComponentID).Name + ": " +
                       iProp.GetName();

                LRRUOM uom = Valnoria.LightRidge.BusinessObjects.BELLATORModel.ChildModel.UOMs.GetUOMObjectFromID(_currentUOM);
                if (uom != null)
                {
                    _newText += " (" + uom.Name + ")";
                }
                // The axis range is set only when points loaded; an empty trend leaves the axis as
                // it was.
                if (LoadChart(trendScheme))
                    AdjustXScale(trendScheme);
            }
        }

        #endregion

        #region Trend Status

        public String ErrorMsg
        {
            get
            {
                return _errorMsg;
            }
            set
            {
                _errorMsg = value;
            }
        }

        public Form FormOwner
        {
            get
            {
                return _frmOwner;
            }
            set
            {
                _frmOwner = value;
            }
        }

        /// <summary>
        /// Setting StartTime or EndTime changes the range read by AdjustXScale and the label
        /// handler, but the axis changes only on the next AdjustXScale.
        /// </summary>
        public DateTime StartTime
        {
            get
            {
                return _startTime;
            }
            set
            {
                _startTime = value;
            }
        }

        public DateTime EndTime
        {
            get
            {
                return _endTime;
            }
            set
            {
                _endTime = value;
            }
        }
        
        public bool IsDateInitialized
        {
            get
            {
                return _isDateInitialized;
            }
            set
            {
                _isDateInitialized = value;
            }
        }

        /// <summary>
        /// Sets the X axis to run from _startTime to _endTime. The tick interval in milliseconds is
        /// span ms × 4.5 (date-and-time labels) or × 2.25 (date-only labels) × 1152 × (screen width
        /// − non-axis control width) ÷ (48000 × screen width × axis width), and never less than 1.
        /// Example: a 1-day span, 1920 screen, 592 control and 500 axis give about 17,768 ms. A
        /// zero span or any exception leaves the axis unchanged.
        /// </summary>
        public void AdjustXScale(String trendScheme)
        {
            try
            {
                _ts = _endTime - _startTime;
                if (_ts.TotalMilliseconds != 0)
                {
                    if (_ts.TotalDays * 1152d * (Screen.PrimaryScreen.Bounds.Width - (this.Width - chartControlTrend.PrimaryXAxis.Size.Width)) / (chartControlTrend.PrimaryXAxis.Size.Width * Screen.PrimaryScreen.Bounds.Width) < 17)
                        chartControlTrend.PrimaryXAxis.DateTimeRange = new ChartDateTimeRange(_startTime, _endTime, Math.Max(_ts.TotalMilliseconds * 4.5 * 1152d * (Screen.PrimaryScreen.Bounds.Width - (this.Width - chartControlTrend.PrimaryXAxis.Size.Width)) / (48000d * Screen.PrimaryScreen.Bounds.Width * chartControlTrend.PrimaryXAxis.Size.Width), 1), ChartDateTimeIntervalType.Milliseconds);
                    else
                        chartControlTrend.PrimaryXAxis.DateTimeRange = new ChartDateTimeRange(_startTime, _endTime, Math.Max(_ts.TotalMilliseconds * 2.25 * 1152d * (Screen.PrimaryScreen.Bounds.Width - (this.Width - chartControlTrend.PrimaryXAxis.Size.Width)) / (48000d * Screen.PrimaryScreen.Bounds.Width * chartControlTrend.PrimaryXAxis.Size.Width), 1), ChartDateTimeIntervalType.Milliseconds);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Range captured at the end of each LoadChart; live points do not change it.
        /// </summary>
        private DateTime _actualStartTime = DateTime.Now;
        public DateTime ActualStartTime
        {
            get
            {
                return _actualStartTime;
            }
        }

        private DateTime _actualEndTime = DateTime.Now;
        public DateTime ActualEndTime
        {
            get
            {
                return _actualEndTime;
            }
        }

        /// <summary>
        /// Scheme name read by LoadChart(string) and ChartControlSeries_PrepareStyle; the
        /// TrendSetting path of InitTrend sets it to null.
        /// </summary>
        private string _trendScheme = null;
        #endregion 

        #region ITrend Members

        /// <summary>
        /// Starts a trend from a TrendSetting, using its SchemeName as the site component property
        /// value ID. The display unit is the locale unit of the model unit's type for the
        /// user-interface measurement system, or the model unit when no locale unit exists. A combo
        /// box, when one is given, offers the units of that type. Nothing happens when no property
        /// value matches.
        /// </summary>
        public void InitTrend(TrendSetting trendSetting, ComboBox comboBoxUOM)
        {
            string siteCompPropID = trendSetting.SchemeName;
            BELLATORSiteComponentPropertyValue propVal = BELLATORModel.PropertyValuesObj.FindBySiteComponentPropID(siteCompPropID);
            if (propVal != null)
            {
                string currUOM = _currentUOM = propVal.ModelUOM;

                string uomTypeID = BELLATORModel.ChildModel.UOMTypeXRefs.GetUOMTypeIDFromUOMID(currUOM);
                string measSysID = BELLATORModel.ChildModel.BELLATORProjConfigObj.MeasurementSystemUserInterfaceID;
                string uomID = BELLATORModel.ChildModel.MeasSysDef.GetLocaleUOM(measSysID, uomTypeID);
                if (uomID == null) uomID = currUOM;

                //put possible UOMs in the combo
                if (comboBoxUOM == null)
                {
                    //dont do anything if it is auto trend for alerts
                    _currentUOM = uomID;
                }
                else
                {
                    // With no selected item the combo is bound to the units of the type and
                    // preselected before the handler is attached, so binding and preselection do
                    // not trigger a conversion.
                    if (comboBoxUOM.SelectedItem == null)
                    {
                        _currentUOM = uomID;
                        LRRUOMs poUOMs = BELLATORModel.ChildModel.GetUOMsFromUOMTypeID(uomTypeID);
                        comboBoxUOM.DataSource = poUOMs;
                        comboBoxUOM.DisplayMember = "Name";
                        comboBoxUOM.ValueMember = "ID";
                        try
                        {
                            // An exception from preselection is ignored, and the display unit
                            // stays uomID.
                            comboBoxUOM.SelectedValue = uomID;
                        }
                        catch
                        {
                            
                        }
                        comboBoxUOM.SelectedIndexChanged += new EventHandler(comboBoxUOM_SelectedIndexChanged);
                    }
                    else
                    {
                        // Removing the handler before adding it keeps it from being attached
                        // twice; the combo's current choice becomes the display unit.
                        comboBoxUOM.SelectedIndexChanged -= new EventHandler(comboBoxUOM_SelectedIndexChanged);
                        _currentUOM = comboBoxUOM.SelectedValue as string;
                        comboBoxUOM.SelectedIndexChanged += new EventHandler(comboBoxUOM_SelectedIndexChanged);
                    }
                }

                //Init trend
                _iProp = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(propVal.SiteComponentPropertyID);
                _modeID = propVal.ModeID;
                // _trendScheme is cleared because this path styles from _trendSetting, through
                // LoadChart(TrendSetting) and ChartControlSeries_PrepareStyleMulti.
                _trendScheme = null;
                _trendSetting = trendSetting;
                if (!_bellatorApp.RecordingValuesManagerObj.ExistsRecordingDB())
                {
                    _errorMsg = BELLATORHeaderText.GetHeaderString("SID_TREND_DB_ERROR");
                }
                else
                {
                    // The setting's SchemeName serves as the value ID for both the query and the
                    // matching of live points.
                    _siteCompPropValueID = siteCompPropID;
                    _siteCompPropID = propVal.SiteComponentPropertyID;
                    InitializeChartAppearance();
                    chartControlTrend.Font = this.Font;
                    BELLATORSiteComponentProperty iSiteCompProp = _iProp as BELLATORSiteComponentProperty;
                    _newText = Valnoria.LightRidge.BusinessObjects.BELLATORModel.ChildModel.Modes.GetModeByID(_modeID).ModeName + ": " +
                           Valnoria.LightRidge.BusinessObjects.BELLATORModel.ChildModel.SiteComponents.GetSiteComponentByID(iSiteCompProp.ComponentID).Name + ": " +
                           _iProp.GetName();

                    // After this load the axis range is set by AddPoint on live points and by
                    // resizes, both of which call AdjustXScale.
                    LoadChart(_trendSetting);
                }
            }
        }

        #endregion

        /// <summary>
        /// Delegate type used to marshal live points to AddPoint through Invoke.
        /// </summary>
        public delegate void AddPointDel(BELLATORSiteComponentPropertyValueChangeUserAndTime siteCompPropValueChange);
    }
    #endregion
}
