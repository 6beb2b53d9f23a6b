/*
 * Shows a time-based trend chart of one recorded property value in a Windows Forms control built
 * on a Syncfusion chart. An InitTrend overload stores which value, unit and style to use and
 * builds the chart title. It then calls a LoadChart overload, which queries stored value changes,
 * converts each one to the current unit and fills a single series; AdjustXScale then sets the date
 * range and tick interval. After that, values pushed by the run controller's TrendPointRecieved
 * event are filtered by ID, marshalled onto the main frame's thread and appended by AddPoint,
 * which widens the range. _startTime, _endTime and _ts are shared by loading, live updates, axis
 * scaling and label formatting, so every path works from the same visible range.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.Utils.HeaderDispatcher;
using Valnoria.LightRidge.BusinessObjects.Utilities;
using Valnoria.BusinessObjects;

namespace Valnoria.LightRidge.PEAdvisor.UserControls
{
    /// <summary>
    /// Implements IGroupedTrend in two ways: by a scheme key looked up in
    /// UserControlTrendOptions.HtSchemes, or by a TrendSetting object. The styling handlers read
    /// whichever source their InitTrend stored.
    /// </summary>
    public class UserControlGroupedTrend : UserControl, IGroupedTrend
    {
        private Syncfusion.Windows.Forms.Chart.ChartControl chartControlTrend;
        /// <summary>
        /// Taken from AppDomain data in the constructor. It supplies the run controller, the
        /// recording store, the main frame and the trending toggle.
        /// </summary>
        private BELLATORApp _bellatorApp;
        /// <summary>
        /// Scratch span, recomputed as _endTime minus _startTime by each method before use, so no
        /// value carries over between calls.
        /// </summary>
        private TimeSpan _ts;

        private Form _frmOwner;
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// ID of the value being trended. It filters live points and forms the WHERE clause of the
        /// recording query. It stays null until an InitTrend call finds a recording database.
        /// </summary>
        private string _siteGroupPropertyQualifierValueID = null;
        /// <summary>
        /// Starts far in the future so that the first live point compared in AddPoint becomes the
        /// new start.
        /// </summary>
        private DateTime _startTime = DateTime.Now.AddYears(1500);
        /// <summary>
        /// Starts far in the past so that the first live point compared in AddPoint becomes the new
        /// end.
        /// </summary>
        private DateTime _endTime = DateTime.Now.AddYears(-1500);
        private Syncfusion.Windows.Forms.Chart.ChartSeries _seriesOrig;
        private string _errorMsg = "";
        private string _newText = "";
        /// <summary>
        /// Unit ID that charted values are shown in. ConvertUOM maps stored values from the
        /// property's own unit to this one.
        /// </summary>
        private string _currentUOM = null;
        private IPropertyValue _iPropValue = null;
        private bool _isDateInitialized = false;
        private DateTime _actualStartTime = DateTime.Now.AddYears(1500);
        private DateTime _actualEndTime = DateTime.Now.AddYears(-1500);
        /// <summary>
        /// Key into UserControlTrendOptions.HtSchemes. Its value is a '|'-separated string: field 0
        /// is the series type, 1 the symbol shape, 2 the symbol colour and 3 the interior colour.
        /// </summary>
        private string _trendScheme = null;

        private TrendSetting _trendSetting = null;


		/// <summary>
		/// Requires an app object stored under "AppObject" in the AppDomain before construction.
		/// The subscription at the end dereferences it, and the chart fields only exist once
		/// InitializeComponent has run.
		/// </summary>
		public UserControlGroupedTrend()
		{
			// This call is required by the Windows.Forms Designer.

			InitializeComponent();

			_bellatorApp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
            // Load only attaches the Resize handler, so resizes before the first load do not
            // rescale an empty axis.
            this.Load += new System.EventHandler(this.UserControlGroupedTrend_Load);

			this.Text = "Trend Chart";

			// Removes any designer series so that Model.Series[0] is always the series built by
			// LoadChart.
			chartControlTrend.Model.Series.Clear();
			this.chartControlTrend.ChartFormatAxisLabel += new Syncfusion.Windows.Forms.Chart.ChartFormatAxisLabelEventHandler(this.chartControlTrend_ChartFormatAxisLabelEventHandler);
			this.chartControlTrend.Legend.Visible = false;
			this.chartControlTrend.DisplayChartContextMenu = false;

            // From here on, every trend point the run controller raises reaches this control.
            // Dispose removes the handler again.
            _bellatorApp.RunControllerObj.TrendPointRecieved += new TrendPointRecievedDel(RunControllerObj_TrendPointRecieved);
		}

        /// <summary>
        /// Raised for every trended value, not only this one. The ID check drops points from other
        /// values before any work is done on the UI thread.
        /// </summary>
        private void RunControllerObj_TrendPointRecieved(Valnoria.LightRidge.BusinessObjects.BELLATORSiteComponentPropertyValueChangeUserAndTime siteCompPropValueChange)
		{
            if (siteCompPropValueChange.SiteComponentPropertyValueID == _siteGroupPropertyQualifierValueID)
			{
				AddPointDel addPointDel = new AddPointDel(this.AddPoint);
                // Control.Invoke runs AddPoint synchronously on the main frame's UI thread,
                // because the chart may only be changed there. The raising thread waits until the
                // point has been added.
                _bellatorApp.MainFrame.Invoke(addPointDel, new object[] { siteCompPropValueChange });
			}
		}

        /// <summary>
        /// Appends one live point to the series. It converts the value to _currentUOM and stretches
        /// the range to include its time. If the span is still under 11 hours, it shows a full
        /// 11-hour window ending at the newest point. Any failure is ignored, for example no series
        /// yet, _iPropValue still null, or an unparsable time, so the point is just not drawn.
        /// </summary>
        private void AddPoint(Valnoria.LightRidge.BusinessObjects.BELLATORSiteComponentPropertyValueChangeUserAndTime siteCompPropValueChange)
		{
			try
			{
				double propVal;
                // ConvertUOM returns an empty string when the value is empty or a unit is missing.
                // TryParse then fails, and the point is skipped without an exception.
                if (double.TryParse(ConvertUOM(_iPropValue.GetUOMID(),
                 _currentUOM, siteCompPropValueChange.PropertyValue), System.Globalization.NumberStyles.Float,
                    SymConverter.Culture.NumberFormat, out propVal))
				{
					Syncfusion.Windows.Forms.Chart.ChartSeries series = chartControlTrend.Model.Series[0];

                    // The second Y value is always 1. Only YValues[0] is read back by the tooltips
                    // and the unit change.
                    double[] valArray = new double[] { propVal, 1 };

                    // A point earlier than the current start moves the start back, and one later
                    // than the end moves the end forward. The first point after construction
                    // replaces both sentinels.
                    if (DateTime.Parse(siteCompPropValueChange.StartTime, SymConverter.Culture.DateTimeFormat) < _startTime)
                        _startTime = DateTime.Parse(siteCompPropValueChange.StartTime, SymConverter.Culture.DateTimeFormat);
                    if (DateTime.Parse(siteCompPropValueChange.StartTime, SymConverter.Culture.DateTimeFormat) > _endTime)
                        _endTime = DateTime.Parse(siteCompPropValueChange.StartTime, SymConverter.Culture.DateTimeFormat);

					_ts = _endTime - _startTime;

					// Example: start 10:00 and end 12:00 give 2 hours, so the start becomes 01:00,
					// which is 11 hours before 12:00. A negative span means no real range yet and
					// is left alone.
					if (_ts.TotalHours < 11 && (_ts.TotalMilliseconds>=0))
					{
						_ts = TimeSpan.FromHours(11);
						_startTime = _endTime.Subtract(_ts);
					}

                    // Scaling runs before and after the add, so the axis already covers the new
                    // time when the point is placed and is recomputed once it is in the series.
                    AdjustXScale(_trendScheme);

                    series.Points.Add(DateTime.Parse(siteCompPropValueChange.StartTime, SymConverter.Culture.DateTimeFormat), valArray);
					
                    AdjustXScale(_trendScheme);
				}
			}
			catch
			{
			}
		}


		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
        protected override void Dispose(bool disposing)
        {
            // Runs whether or not disposing is true. Without it, the run controller would keep a
            // reference to this control and keep invoking AddPoint on it after disposal.
            _bellatorApp.RunControllerObj.TrendPointRecieved -= new TrendPointRecievedDel(RunControllerObj_TrendPointRecieved);

            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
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
			this.chartControlTrend.ColumnWidthMode = Syncfusion.Windows.Forms.Chart.ChartColumnWidthMode.DataPointMinDistanceWidth;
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

		/// <summary>
		/// Returns propVal unchanged when both unit IDs are equal, null included. Returns the
		/// converted string when both units are non-empty and differ. In every other case,
		/// including a null or empty value, it returns an empty string. Callers depend on that
		/// empty string failing numeric parsing.
		/// </summary>
		private string ConvertUOM(string oldUOMValue, string newUOMValue,
			string propVal)
		{
            string uomValue = "";
            if (propVal != null && propVal != "")
            {
                if (oldUOMValue == newUOMValue)
                {
                    uomValue = propVal;
                }
                else
                {
                    if (oldUOMValue != null && oldUOMValue != "" &&
                        newUOMValue != null && newUOMValue != "")
                    {
                        uomValue = UOMConversionUtility.ConvertUOM(oldUOMValue, newUOMValue, propVal, null);
                    }
                }
            }

            return uomValue;
		}

		/// <summary>
		/// Doubles every single quote, so "a'b" becomes "a''b" inside the quoted literal of the
		/// recording query. Null stays null, and string concatenation then inserts nothing.
		/// </summary>
		private static string EscapeSqlValue(string value)
		{
			if (value == null)
				return null;

			return value.Replace("'", "''");
		}

		/// <summary>
		/// Builds the series from recorded changes, styled by a TrendSetting. Returns false and
		/// sets _errorMsg when no point could be parsed. The message depends on whether trending is
		/// switched on. The range it leaves in _startTime and _endTime is copied to the Actual*
		/// fields at the end.
		/// </summary>
		private bool LoadChart(TrendSetting trendSetting)
		{
			chartControlTrend.Text = _newText;

			// lowestDateTime starts at now, so no recorded point can push the start later than the
			// current time. highestDateTime starts far in the past so the first point replaces it.
			DateTime lowestDateTime = DateTime.Now;
			DateTime highestDateTime = DateTime.Now.AddYears(-1500);

            BELLATORSiteComponentPropertyValueChangeUserAndTimes siteCompPropValueChanges =
                new BELLATORSiteComponentPropertyValueChangeUserAndTimes();

			// Loads only the rows for this value ID whose IsRecorded column is False, into the
			// collection created above.
			_bellatorApp.RecordingValuesManagerObj.PopulateCollection(siteCompPropValueChanges, 
				" WHERE  SiteComponentPropertyValueID='" + EscapeSqlValue(_siteGroupPropertyQualifierValueID) + 
					"' AND IsRecorded=False");
            
			chartControlTrend.SuspendLayout();

			Syncfusion.Windows.Forms.Chart.ChartSeries series = 
			_seriesOrig = chartControlTrend.Model.NewSeries("Series 0");

            // Each row is parsed on its own. A row with a bad value or time is skipped by the
            // empty catch and does not stop the others.
            foreach (BELLATORSiteComponentPropertyValueChangeUserAndTime siteCompPropValueChange in siteCompPropValueChanges)
            {
                try
                {
                    double propVal;
                    if (double.TryParse(ConvertUOM(_iPropValue.GetUOMID(), _currentUOM, siteCompPropValueChange.PropertyValue), System.Globalization.NumberStyles.Float, SymConverter.Culture.NumberFormat, out propVal))
                    {
                        if (DateTime.Parse(siteCompPropValueChange.StartTime, SymConverter.Culture.DateTimeFormat) < lowestDateTime)
                            lowestDateTime = DateTime.Parse(siteCompPropValueChange.StartTime, SymConverter.Culture.DateTimeFormat);
                        if (DateTime.Parse(siteCompPropValueChange.StartTime, SymConverter.Culture.DateTimeFormat) > highestDateTime)
                            highestDateTime = DateTime.Parse(siteCompPropValueChange.StartTime, SymConverter.Culture.DateTimeFormat);


                        double[] valArray = new double[] { propVal, 1 };
                        series.Points.Add(DateTime.Parse(
                            siteCompPropValueChange.StartTime, SymConverter.Culture.DateTimeFormat), valArray);
                    }

                }
                catch
                {
                }
            }

            bool retValue = true;

            if (series.Points.Count == 0)
            {
                if (_bellatorApp.ToggleTrending)
                    _errorMsg = BELLATORHeaderText.GetHeaderString("SID_TREND_ERROR");
                else
                    _errorMsg = BELLATORHeaderText.GetHeaderString("SID_TREND_ENABLE");

                retValue = false;
            }

			// Pads the range by half an hour before the first point and half a minute after the
			// last. With no points, the range stays negative: from now minus 30 minutes back to
			// 1500 years ago plus 30 seconds.
			lowestDateTime = lowestDateTime.AddHours(-0.5);
			highestDateTime = highestDateTime.AddMinutes(0.5);

			_startTime = lowestDateTime;
			_endTime = highestDateTime;

            // SeriesType must name a ChartSeriesType member. Enum.Parse throws for anything else.
            series.Type = (Syncfusion.Windows.Forms.Chart.ChartSeriesType)Enum.Parse(
                                   typeof(Syncfusion.Windows.Forms.Chart.ChartSeriesType),
                                   trendSetting.SeriesType);
            series.Text = series.Name;

			_frmOwner = _bellatorApp.MainFrame.ActiveMdiChild;

			_ts = highestDateTime - lowestDateTime;

			// Example: points at 08:00 and 09:00 pad to 07:30 and 09:00:30. That span is under 11
			// hours, so the start becomes 22:00:30 on the previous day. With no points, retValue
			// is false and the negative range is kept.
			if (_ts.TotalHours < 11 && retValue)
			{
				_ts = TimeSpan.FromHours(11);
				_startTime = highestDateTime.Subtract(_ts);
			}
		
			series.PrepareStyle += new Syncfusion.Windows.Forms.Chart.ChartPrepareStyleInfoHandler(this.ChartControlSeries_PrepareStyleMulti);

            try
            {
                // The colour string is first read as a signed ARGB integer, for example "-65536"
                // gives opaque red. If that fails, it is read as a KnownColor name such as "Blue".
                // If both fail, the default interior remains. The gradient runs vertically from
                // that colour to black.
                series.Style.Interior =
            new Syncfusion.Drawing.BrushInfo(Syncfusion.Drawing.GradientStyle.Vertical,
                System.Drawing.Color.FromArgb(int.Parse(trendSetting.SeriesInteriorColor)), System.Drawing.Color.Black);
            }
            catch
            {
                try
                {
                    series.Style.Interior =
                        new Syncfusion.Drawing.BrushInfo(Syncfusion.Drawing.GradientStyle.Vertical,
                        System.Drawing.Color.FromKnownColor((System.Drawing.KnownColor)Enum.Parse(typeof(System.Drawing.KnownColor),
                        trendSetting.SeriesInteriorColor)), System.Drawing.Color.Black);
                }
                catch
                { }
            }

            // Replaces whatever series was shown before, so AddPoint and the unit handler can rely
            // on index 0.
            this.chartControlTrend.Model.Series.Clear();
			this.chartControlTrend.Series.Add(series);

			// Enable tooltip.
			chartControlTrend.ShowToolTips = true;
			chartControlTrend.ResumeLayout();
			_actualStartTime = _startTime;
			_actualEndTime = _endTime;

			return retValue;
		}

		/// <summary>
		/// Same loading steps as the TrendSetting overload, except that type, shape and colours
		/// come from the HtSchemes entry for the scheme. It also clears _errorMsg when points were
		/// found. The type is read with the trendScheme argument, while the colours and the
		/// PrepareStyle handler use _trendScheme, and InitTrend sets both to the same key before
		/// calling.
		/// </summary>
		private bool LoadChart(string trendScheme)
		{
			DateTime lowestDateTime = DateTime.Now;
			DateTime highestDateTime = DateTime.Now.AddYears(-1500);

            BELLATORSiteComponentPropertyValueChangeUserAndTimes siteCompPropValueChanges =
                new BELLATORSiteComponentPropertyValueChangeUserAndTimes(); 

			_bellatorApp.RecordingValuesManagerObj.PopulateCollection(siteCompPropValueChanges, 
				" WHERE  SiteComponentPropertyValueID='" + EscapeSqlValue(_siteGroupPropertyQualifierValueID) + 
				"' AND IsRecorded=False");
            
			chartControlTrend.SuspendLayout();

			Syncfusion.Windows.Forms.Chart.ChartSeries series = 
                chartControlTrend.Model.NewSeries("Series 0");

            foreach (BELLATORSiteComponentPropertyValueChangeUserAndTime siteCompPropValueChange in siteCompPropValueChanges)
            {
                try
                {
                    double propVal;
                    if (double.TryParse(ConvertUOM(_iPropValue.GetUOMID(), _currentUOM, siteCompPropValueChange.PropertyValue), System.Globalization.NumberStyles.Float, SymConverter.Culture.NumberFormat, out propVal))
                    {
                        if (DateTime.Parse(siteCompPropValueChange.StartTime, SymConverter.Culture.DateTimeFormat) < lowestDateTime)
                            lowestDateTime = DateTime.Parse(siteCompPropValueChange.StartTime, SymConverter.Culture.DateTimeFormat);
                        if (DateTime.Parse(siteCompPropValueChange.StartTime, SymConverter.Culture.DateTimeFormat) > highestDateTime)
                            highestDateTime = DateTime.Parse(siteCompPropValueChange.StartTime, SymConverter.Culture.DateTimeFormat);

                        double[] valArray = new double[] { propVal, 1 };
                        series.Points.Add(DateTime.Parse(siteCompPropValueChange.StartTime, SymConverter.Culture.DateTimeFormat), valArray);
                    }
                }
                catch
                {
                }
            }

			bool retValue=true;

			if (series.Points.Count==0)
			{
				if (_bellatorApp.ToggleTrending)
					_errorMsg = BELLATORHeaderText.GetHeaderString("SID_TREND_ERROR");
				else
					_errorMsg = BELLATORHeaderText.GetHeaderString("SID_TREND_ENABLE");
				
				retValue = false;
			}

			lowestDateTime = lowestDateTime.AddHours(-0.5);
			highestDateTime = highestDateTime.AddMinutes(0.5);
			if (retValue)
				_errorMsg = "";
			_startTime = lowestDateTime;
			_endTime = highestDateTime;

            series.Type = (Syncfusion.Windows.Forms.Chart.ChartSeriesType)Enum.Parse(
                typeof(Syncfusion.Windows.Forms.Chart.ChartSeriesType), 
                UserControlTrendOptions.HtSchemes[trendScheme].ToString().Split('|')[0]);
            series.Text = series.Name;
			chartControlTrend.Text = _newText;

			_frmOwner = _bellatorApp.MainFrame.ActiveMdiChild;

			_ts = highestDateTime - lowestDateTime;

			// The TotalMilliseconds check skips the 11-hour window when no points were found and
			// the range is negative.
			if (_ts.TotalHours < 11 && (_ts.TotalMilliseconds >= 0))
			{
				_ts = TimeSpan.FromHours(11);
				_startTime = highestDateTime.Subtract(_ts);
			}

            series.PrepareStyle += new Syncfusion.Windows.Forms.Chart.ChartPrepareStyleInfoHandler(this.ChartControlSeries_PrepareStyle);

            try
            {
                series.Style.Interior =
            new Syncfusion.Drawing.BrushInfo(Syncfusion.Drawing.GradientStyle.Vertical,
                System.Drawing.Color.FromArgb(int.Parse(UserControlTrendOptions.HtSchemes[
                       _trendScheme].ToString().Split('|')[3])), System.Drawing.Color.Black);
            }
            catch
            {
                try
                {
                    series.Style.Interior =
                        new Syncfusion.Drawing.BrushInfo(Syncfusion.Drawing.GradientStyle.Vertical,
                        System.Drawing.Color.FromKnownColor((System.Drawing.KnownColor)Enum.Parse(typeof(System.Drawing.KnownColor),
                        UserControlTrendOptions.HtSchemes[
        _trendScheme].ToString().Split('|')[3])), System.Drawing.Color.Black);
                }
                catch
                { }
            }
            
            this.chartControlTrend.Model.Series.Clear();
			this.chartControlTrend.Series.Add(series);

			// Enable tooltip.
			chartControlTrend.ShowToolTips = true;
			chartControlTrend.ResumeLayout();
			_actualStartTime = _startTime;
			_actualEndTime = _endTime;

			return retValue;
		}

		/// <summary>
		/// The X axis must use DateTime values for the DateX points and the DateTimeRange set by
		/// AdjustXScale to apply. Grid lines on both axes are drawn in red at alpha 100.
		/// </summary>
		private void InitializeChartAppearance()
		{
			chartControlTrend.PrimaryXAxis.ValueType = 
				Syncfusion.Windows.Forms.Chart.ChartValueType.DateTime;
			chartControlTrend.PrimaryXAxis.GridLineType.ForeColor = System.Drawing.Color.FromArgb(100,255,0,0);
			chartControlTrend.PrimaryYAxis.GridLineType.ForeColor = System.Drawing.Color.FromArgb(100,255,0,0);
			chartControlTrend.PrimaryXAxis.Font = this.Font;
			chartControlTrend.PrimaryYAxis.Font = this.Font;
		}

		/// <summary>
		/// Attached only by the TrendSetting InitTrend, so _trendSetting is set whenever this runs.
		/// It rebuilds the series with every Y value converted from _currentUOM to the newly
		/// selected unit. Any failure in the loop, such as an empty conversion result reaching
		/// double.Parse, ends in the catch before _currentUOM changes.
		/// </summary>
		private void comboBoxUOM_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				ComboBox cb = sender as ComboBox;
				string newUOMValue = cb.SelectedValue as string;

				Syncfusion.Windows.Forms.Chart.ChartSeries oldSeries = chartControlTrend.Model.Series[0];
				Syncfusion.Windows.Forms.Chart.ChartSeries oldSeriesT = chartControlTrend.Model.Series[0];

				Syncfusion.Windows.Forms.Chart.ChartSeries newSeries = 
					chartControlTrend.Model.NewSeries("series 0");

				for (int i = 0; i < oldSeries.Points.Count; i++)
				{
					Syncfusion.Windows.Forms.Chart.ChartPoint point = oldSeries.Points[i];
					newSeries.Points.Add(point.DateX, double.Parse(ConvertUOM(
						_currentUOM, newUOMValue, point.YValues[0].ToString())));
				}

				// Updated before the series is swapped so that later live points in AddPoint are
				// converted to the new unit.
				_currentUOM = newUOMValue;

                newSeries.Type = (Syncfusion.Windows.Forms.Chart.ChartSeriesType)Enum.Parse(
                    typeof(Syncfusion.Windows.Forms.Chart.ChartSeriesType), _trendSetting.SeriesType);
                newSeries.Text = newSeries.Name;

                try
                {
                    newSeries.Style.Interior =
                    new Syncfusion.Drawing.BrushInfo(Syncfusion.Drawing.GradientStyle.Vertical,
                        System.Drawing.Color.FromArgb(int.Parse(_trendSetting.SeriesInteriorColor)),
                        System.Drawing.Color.Black);
                }
                catch
                {
                    try
                    {
                        newSeries.Style.Interior =
                            new Syncfusion.Drawing.BrushInfo(Syncfusion.Drawing.GradientStyle.Vertical,
                            System.Drawing.Color.FromKnownColor((System.Drawing.KnownColor)Enum.Parse(typeof(System.Drawing.KnownColor),
                            _trendSetting.SeriesInteriorColor)), System.Drawing.Color.Black);
                    }
                    catch
                    { }
                }

				newSeries.PrepareStyle += new Syncfusion.Windows.Forms.Chart.ChartPrepareStyleInfoHandler(this.ChartControlSeries_PrepareStyleMulti);
				// The displayed series, the source of the new points, is removed only once they
				// all converted, so a failed change leaves it in the chart.
				chartControlTrend.Model.Series.Remove(oldSeriesT);
				chartControlTrend.Model.Series.Add(newSeries);
			}
			catch
			{

			}
		}

		/// <summary>
		/// Formats only the primary horizontal axis. It uses the same test as AdjustXScale, so
		/// narrow ranges get date and time on two lines and wide ranges get the date alone. A zero
		/// span leaves the default labels.
		/// </summary>
		private void chartControlTrend_ChartFormatAxisLabelEventHandler(object sender, Syncfusion.Windows.Forms.Chart.ChartFormatAxisLabelEventArgs args)
		{
			_ts = _endTime - _startTime;
			if (_ts.TotalMilliseconds!=0)
			{
				if (args.IsAxisPrimary && args.AxisOrientation == Syncfusion.Windows.Forms.Chart.ChartOrientation.Horizontal)
				{
					// Example: screen width 1920, control width 592 and axis width 500 give 1152 ×
					// 1828 / (500 × 1920) ≈ 2.19 per day. The test is then below 17 for spans
					// under about 7.75 days.
					if (_ts.TotalDays*1152*(Screen.PrimaryScreen.Bounds.Width-(this.Width -  this.chartControlTrend.PrimaryXAxis.Size.Width))/(chartControlTrend.PrimaryXAxis.Size.Width*Screen.PrimaryScreen.Bounds.Width)<17)
					{
						args.Label=args.ValueAsDate.ToString("M/d/yy\nHH:mm:ss");
					}
					else
					{
						args.Label=args.ValueAsDate.ToString("M/d/yy");
					}
					args.Handled=true;
				}
			}
		}

        /// <summary>
        /// Runs for each point of a scheme-based series. It sets the symbol shape from scheme field
        /// 1 and the colour from field 2, read as an ARGB integer first and then as a KnownColor
        /// name. The tooltip shows the point's start time and its first Y value.
        /// </summary>
        protected void ChartControlSeries_PrepareStyle(object sender, Syncfusion.Windows.Forms.Chart.ChartPrepareStyleInfoEventArgs args)
        {
            Syncfusion.Windows.Forms.Chart.ChartSeries chartSeries =
                sender as Syncfusion.Windows.Forms.Chart.ChartSeries;
            if (chartSeries != null)
            {
                args.Style.Symbol.Shape = (Syncfusion.Windows.Forms.Chart.ChartSymbolShape)Enum.Parse(typeof(Syncfusion.Windows.Forms.Chart.ChartSymbolShape), UserControlTrendOptions.HtSchemes[_trendScheme].ToString().Split('|')[1]);
                args.Style.Symbol.Size = new Size(5, 5);
                try
                {
                    args.Style.Symbol.Color = Color.FromArgb(int.Parse(UserControlTrendOptions.HtSchemes[_trendScheme].ToString().Split('|')[2]));
                }
                catch
                {
                    try
                    {
                        args.Style.Symbol.Color = Color.FromKnownColor((System.Drawing.KnownColor)Enum.Parse(typeof(System.Drawing.KnownColor),
                            UserControlTrendOptions.HtSchemes[_trendScheme].ToString().Split('|')[2]));

                    }
                    catch
                    { }
                }

                args.Style.DisplayShadow = true;
                args.Style.ToolTip = BELLATORHeaderText.GetHeaderString("SID_STARTTIME")
                    + ": " + chartSeries.Points[args.Index].DateX.ToString(SymConverter.Culture) + "\n" + BELLATORHeaderText.GetHeaderString("SID_PROPERTYVALUE") + ": " + chartSeries.Points[args.Index].YValues[0];
                args.Handled = true;
            }
        }

		/// <summary>
		/// Same per-point styling as ChartControlSeries_PrepareStyle, but shape and symbol colour
		/// come from _trendSetting. This handler is used for series built from a TrendSetting and
		/// for those rebuilt on a unit change.
		/// </summary>
		protected void ChartControlSeries_PrepareStyleMulti(object sender, Syncfusion.Windows.Forms.Chart.ChartPrepareStyleInfoEventArgs args)
		{
			Syncfusion.Windows.Forms.Chart.ChartSeries chartSeries = sender as Syncfusion.Windows.Forms.Chart.ChartSeries;
			
			if (chartSeries != null)
			{
				args.Style.Symbol.Shape = (Syncfusion.Windows.Forms.Chart.ChartSymbolShape)Enum.Parse(typeof(Syncfusion.Windows.Forms.Chart.ChartSymbolShape), _trendSetting.SymbolShape);
				args.Style.Symbol.Size = new Size(5, 5);
				try
				{
					args.Style.Symbol.Color = Color.FromArgb(int.Parse(_trendSetting.SymbolColor));
				}
				catch
				{
					try
					{
						args.Style.Symbol.Color = Color.FromKnownColor((System.Drawing.KnownColor)Enum.Parse(typeof(System.Drawing.KnownColor), _trendSetting.SymbolColor));
					
					}
					catch
					{}
				}
				
				args.Style.DisplayShadow = true;
				args.Style.ToolTip = BELLATORHeaderText.GetHeaderString("SID_STARTTIME")  + ": " 
					+ chartSeries.Points[args.Index].DateX.ToString(SymConverter.Culture.DateTimeFormat) + "\n" + BELLATORHeaderText.GetHeaderString("SID_PROPERTYVALUE")  
					+ ": " + chartSeries.Points[args.Index].YValues[0];
				args.Handled = true;

			}

		}

        /// <summary>
        /// A new size changes the axis width that AdjustXScale divides by, so the tick interval is
        /// recomputed.
        /// </summary>
        private void UserControlGroupedTrend_Resize(object sender, EventArgs e)
        {
            AdjustXScale(_trendScheme);
        }

        /// <summary>
        /// Each Load adds another Resize handler.
        /// </summary>
        private void UserControlGroupedTrend_Load(object sender, EventArgs e)
        {
            this.Resize += new System.EventHandler(this.UserControlGroupedTrend_Resize);
        }

		#region IGroupedTrend Members

		public string ErrorMsg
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

		public System.Windows.Forms.Form FormOwner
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
		/// Callers can move the visible range. AdjustXScale and the label handler read these fields
		/// on their next run.
		/// </summary>
		public System.DateTime StartTime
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

		public System.DateTime EndTime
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

		/// <summary>
		/// Only stored here for callers. Nothing in this control reads it.
		/// </summary>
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
		/// Sets the X axis range to _startTime through _endTime, with a tick interval in
		/// milliseconds that grows with the span and shrinks as the axis gets wider. The
		/// narrow-range branch uses a factor of 4.5 and the wide-range branch 2.25. The interval is
		/// never below 1 ms, and failures leave the axis unchanged. The trendScheme argument is not
		/// read.
		/// </summary>
		public void AdjustXScale(string trendScheme)
		{
			try
			{
				_ts = _endTime - _startTime;
				if (_ts.TotalMilliseconds!=0)
				{	
					// Example: an 11-hour span (39,600,000 ms) with screen width 1920, control
					// width 592 and axis width 500 takes the first branch. It gives an interval of
					// 39,600,000 × 4.5 × 1152 × 1828 / (48000 × 1920 × 500) ≈ 8144 ms.
					if (_ts.TotalDays*1152*(Screen.PrimaryScreen.Bounds.Width-(this.Width -  this.chartControlTrend.PrimaryXAxis.Size.Width))/(chartControlTrend.PrimaryXAxis.Size.Width*Screen.PrimaryScreen.Bounds.Width)<17)
                        chartControlTrend.PrimaryXAxis.DateTimeRange = new Syncfusion.Windows.Forms.Chart.ChartDateTimeRange(_startTime,_endTime, Math.Max((_ts.TotalMilliseconds*4.5*1152*(Screen.PrimaryScreen.Bounds.Width-(this.Width -  this.chartControlTrend.PrimaryXAxis.Size.Width))/(48000*Screen.PrimaryScreen.Bounds.Width*chartControlTrend.PrimaryXAxis.Size.Width)),1), Syncfusion.Windows.Forms.Chart.ChartDateTimeIntervalType.Milliseconds);										
					else
						chartControlTrend.PrimaryXAxis.DateTimeRange = new Syncfusion.Windows.Forms.Chart.ChartDateTimeRange(_startTime,_endTime, Math.Max((_ts.TotalMilliseconds*2.25*1152*(Screen.PrimaryScreen.Bounds.Width-(this.Width -  this.chartControlTrend.PrimaryXAxis.Size.Width))/(48000*Screen.PrimaryScreen.Bounds.Width*chartControlTrend.PrimaryXAxis.Size.Width)),1), Syncfusion.Windows.Forms.Chart.ChartDateTimeIntervalType.Milliseconds);										
				}
			}
			catch
			{}
		}

		/// <summary>
		/// Range as it stood at the end of the last LoadChart. Later live points and StartTime or
		/// EndTime setters do not change it.
		/// </summary>
		public DateTime ActualStartTime
		{
			get
			{
				return _actualStartTime;
			}
		}

		public DateTime ActualEndTime
		{
			get
			{
				return _actualEndTime;
			}
		}

		/// <summary>
		/// True only when the same property value and scheme are requested in a different unit.
		/// InitTrend must have run first, because _iPropValue starts out null.
		/// </summary>
		public bool IsTrendUOMChanged(string trendScheme, IPropertyValue iPropValue, string currentUOM)
		{
			if (iPropValue.GetID() == _iPropValue.GetID() && currentUOM!=_currentUOM && trendScheme==_trendScheme)
				return true;
			else
				return false;
		}

		/// <summary>
		/// Stores the scheme, value and unit before anything else, even when the recording database
		/// is missing. In that case it only sets _errorMsg and leaves the chart as it was. The
		/// title takes the form mode:master property[:qualifier]:lookup property, plus the unit
		/// name in parentheses when the unit ID resolves.
		/// </summary>
		public void InitTrend(string trendScheme, IPropertyValue iPropValue, string currentUOM)
		{
			_currentUOM = currentUOM;
			_iPropValue = iPropValue;
			_trendScheme = trendScheme;

            if (!_bellatorApp.RecordingValuesManagerObj.ExistsRecordingDB())
            {
                _errorMsg = BELLATORHeaderText.GetHeaderString("SID_TREND_DB_ERROR");
            }
            else
            {
                _siteGroupPropertyQualifierValueID = iPropValue.GetID();
                this.InitializeChartAppearance();
                this.chartControlTrend.Font = Font;

                BELLATORSiteGroupPropertyQualifierValue siteCompGroupPropFracVal =
                    BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetSiteCompGroupPropFracValFromID(iPropValue.GetID());

                _newText = BELLATORModel.ChildModel.Modes.GetModeByID(_iPropValue.GetModeID()).ModeName + ":" +
                   BELLATORModel.MasterComponentPropertiesObj.GetMasterPropertyByID(siteCompGroupPropFracVal.MasterPropID).Name;
                if (siteCompGroupPropFracVal.LookUpQualifierID != null)
                {
                    BELLATORLookUpQualifier legalLookupQualifier = BELLATORModel.ChildModel.LookUpQualifiers.getLookUpQualifierForLkupQualifierID(siteCompGroupPropFracVal.LookUpQualifierID);
                    _newText = _newText + ":" + BELLATORModel.Qualifiers.getQualifierObjectForQualifierID(legalLookupQualifier.QualifierID).Name;
                }

                _newText = _newText + ":" + BELLATORModel.ChildModel.LookUpProperties.getLookUpPropertyForLkupPropID(siteCompGroupPropFracVal.LookUpPropertiesID).Name;

                LRRUOM selUOM = BELLATORModel.ChildModel.UOMs.GetUOMObjectFromID(_currentUOM);
                if (selUOM != null)
                {
                    _newText = _newText + " (" + selUOM.Name + ")";
                }

                // Scaling is skipped when no points loaded, which leaves the negative placeholder
                // range off the axis.
                if (this.LoadChart(trendScheme))
                    this.AdjustXScale(trendScheme);
            }
		}

		/// <summary>
		/// Treats trendSetting.SchemeName as the property value ID. If no matching value is found,
		/// nothing is changed. The unit defaults to the locale unit of the configured measurement
		/// system, or to the model unit when the system defines none for that unit type.
		/// </summary>
		void IGroupedTrend.InitTrend(TrendSetting trendSetting, System.Windows.Forms.ComboBox comboBoxUOM)
		{
			string siteGroupPropertyQualifierValueID = trendSetting.SchemeName;
            BELLATORSiteGroupPropertyQualifierValue siteCompGroupPropFracVal =
                BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetSiteCompGroupPropFracValFromID(siteGroupPropertyQualifierValueID);

			if (siteCompGroupPropFracVal != null)
			{
                _trendSetting = trendSetting;

                _currentUOM = siteCompGroupPropFracVal.ModelUOM;

                string uomTypeID = BELLATORModel.ChildModel.UOMTypeXRefs.GetUOMTypeIDFromUOMID(_currentUOM);
                string measSysID = BELLATORModel.ChildModel.BELLATORProjConfigObj.MeasurementSystemUserInterfaceID;
                string localeUOMID = BELLATORModel.ChildModel.MeasSysDef.GetLocaleUOM(measSysID, uomTypeID);

                if (localeUOMID==null)
                localeUOMID = _currentUOM;

                if (comboBoxUOM == null)
                {
                    _currentUOM = localeUOMID;

                }
                else
                {
                    // No selection means the combo is not bound yet. It is filled with every unit
                    // of the same type and the locale unit is selected. The handler is attached
                    // only after that, so the set-up selection does not trigger a conversion.
                    if (comboBoxUOM.SelectedItem == null)
                    {
                        _currentUOM = localeUOMID;

                        LRRUOMs allUOMs = BELLATORModel.ChildModel.GetUOMsFromUOMTypeID(uomTypeID);
                        comboBoxUOM.DataSource = allUOMs;
                        comboBoxUOM.DisplayMember = "Name";
                        comboBoxUOM.ValueMember = "ID";

                        try
                        {
                            comboBoxUOM.SelectedValue = localeUOMID;
                        }
                        catch
                        { }

                        comboBoxUOM.SelectedIndexChanged += new EventHandler(comboBoxUOM_SelectedIndexChanged);

                    }
                    else
                    {
                        // Already bound. The handler is removed and added again so that repeated
                        // calls leave exactly one subscription, and the unit is taken from the
                        // user's current choice.
                        comboBoxUOM.SelectedIndexChanged -= new EventHandler(comboBoxUOM_SelectedIndexChanged);
                        _currentUOM = comboBoxUOM.SelectedValue as string;
                        comboBoxUOM.SelectedIndexChanged += new EventHandler(comboBoxUOM_SelectedIndexChanged);
                    }
                }

				_iPropValue = siteCompGroupPropFracVal;
			
				if (_bellatorApp.RecordingValuesManagerObj.ExistsRecordingDB()==false)
				{
					_errorMsg = BELLATORHeaderText.GetHeaderString("SID_TREND_DB_ERROR");
				}
				else
				{
					_siteGroupPropertyQualifierValueID = _iPropValue.GetID();
					this.InitializeChartAppearance();
					this.chartControlTrend.Font = Font;
					_newText = BELLATORModel.ChildModel.Modes.GetModeByID(_iPropValue.GetModeID()).ModeName + ":" + 
						BELLATORModel.MasterComponentPropertiesObj.GetMasterPropertyByID(siteCompGroupPropFracVal.MasterPropID).Name;
					
                    if (siteCompGroupPropFracVal.LookUpQualifierID!=null)
                    {
                        BELLATORLookUpQualifier legalLookupQualifier = 
                            BELLATORModel.ChildModel.LookUpQualifiers.getLookUpQualifierForLkupQualifierID(siteCompGroupPropFracVal.LookUpQualifierID);
                       _newText = _newText + ":" + BELLATORModel.Qualifiers.getQualifierObjectForQualifierID(legalLookupQualifier.QualifierID).Name;
                    }

                    _newText = _newText + ":" + BELLATORModel.ChildModel.LookUpProperties.getLookUpPropertyForLkupPropID(siteCompGroupPropFracVal.LookUpPropertiesID).Name;
					
					// The return value is ignored here, and no AdjustXScale call follows. A failed
					// load shows up only through ErrorMsg.
					this.LoadChart(trendSetting);

				}					

			}	

		}	

		#endregion

		/// <summary>
		/// Matches AddPoint's signature so the handler can pass it to Control.Invoke with the
		/// change as its single argument.
		/// </summary>
		public delegate void AddPointDel(Valnoria.LightRidge.BusinessObjects.BELLATORSiteComponentPropertyValueChangeUserAndTime siteCompPropValueChange);
	}


}
