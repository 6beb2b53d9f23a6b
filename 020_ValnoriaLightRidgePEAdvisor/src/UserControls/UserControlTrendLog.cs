/*
 * Plots the recorded history of one site component property value as a date-time chart. It fills
 * the chart from the recording store, converts each value into the chosen unit, and appends points
 * live as the run controller reports them. ITrend.InitTrend takes a scheme name whose
 * pipe-separated entry in UserControlTrendOptions.HtSchemes supplies series type, symbol and
 * colors. The public InitTrend takes a TrendSetting and can drive a unit combo box. Both store
 * property, mode and unit in fields, then either load the chart and size its axis through
 * LoadChart and InitScale or, once IsDateInitialized is set, rebuild it for the StartTime to
 * EndTime window through AdjustXScale. X positions are kept in split-scale coordinates computed by
 * SplitScaleAxis against _dblMaxRangeX, and the chart holds at most one series, at index 0.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using Syncfusion.Drawing;
using Syncfusion.Windows.Forms.Chart;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects.Utilities;
using Valnoria.LightRidge.PEAdvisor;
using Valnoria.LightRidge.PEAdvisor.UserControls;

namespace Valnoria.LightRidge.PEAdvisor.UserControls
{
    /// <summary>
    /// Trend chart of the recorded values of a site component property.
    /// </summary>
    public class UserControlTrendLog : System.Windows.Forms.UserControl,ITrend
    {
        /// <summary>
        /// Delegate type used to marshal AddPoint onto the main frame's UI thread through
        /// Control.Invoke.
        /// </summary>
        [Serializable]
        public delegate void AddPointDel(BELLATORSiteComponentPropertyValueChangeUserAndTime siteCompPropValueChange);

        private Syncfusion.Windows.Forms.Chart.ChartControl chartControlTrend;

        /// <summary>
        /// Starts far in the future, so the first real time compared against it in AddPoint becomes
        /// the new start; LoadChart and AdjustXScale later overwrite or reuse it as the left edge
        /// of the axis.
        /// </summary>
        private DateTime _startTime = DateTime.Now.AddYears(1500);
        /// <summary>
        /// Starts far in the past, so the first real time compared against it becomes the new end.
        /// </summary>
        private DateTime _endTime = DateTime.Now.AddYears(-1500);
        private BELLATORApp _bellatorApp;
        private string _errorMsg = "";
        private string _newText = "";
        /// <summary>
        /// ID of the property value whose recordings are plotted; live points are accepted only
        /// when their SiteComponentPropertyValueID equals this.
        /// </summary>
        private string _siteCompPropValueID;
        private string _siteCompPropID;
        /// <summary>
        /// Unit the plotted Y values are expressed in; every conversion goes from _iProp.GetUOM()
        /// to this, and the combo box handler converts away from it.
        /// </summary>
        private string _currentUOM = null;
        private IProperty _iProp = null;
        /// <summary>
        /// Selects which value column is read in the scheme path: "1" reads PropertyValue, "2"
        /// PropertyValue_SS, "3" PropertyValue_SCEN.
        /// </summary>
        private string _modeID = null;
        /// <summary>
        /// Current displayed span; a zero span makes the label handler and InitScale do nothing.
        /// </summary>
        private TimeSpan _ts;
        /// <summary>
        /// Span in seconds that SplitScaleAxis uses to map real offsets to split offsets and back;
        /// it is 100 until a load or live point sets it.
        /// </summary>
        private double _dblMaxRangeX = 100;
        private System.Windows.Forms.Form _frmOwner;
        private bool _isDateInitialized = false;
        private TrendSetting _trendSetting;
        /// <summary>
        /// Holds the series as first loaded, in split X coordinates and in the unit that was
        /// current at load time. The unit combo box rebuilds from the plotted series instead.
        /// </summary>
        private ChartSeries _seriesOrig;
        /// <summary>
        /// Like _startTime, a far-future sentinel; AdjustXScale lowers it to the earliest recorded
        /// time it reads, and LoadChart copies the loaded start into it.
        /// </summary>
        private DateTime _actualStartTime = DateTime.Now.AddYears(1500);
        private DateTime _actualEndTime = DateTime.Now.AddYears(-1500);
        private string _trendScheme = null;

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Single strip line instance that is removed and re-added to the X axis after each reload
        /// so it appears once with current settings.
        /// </summary>
        private ChartStripLine altMonths1 = new ChartStripLine();

        public UserControlTrendLog()
        {
            // The designer setup must run first because every following line uses
            // chartControlTrend.
            InitializeComponent();
            this._bellatorApp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
            this.Load+= new EventHandler(UserControlTrend_Load);
            this.Text="Trend Chart";
            // Drops any designer series so the chart starts empty and later loads can treat index
            // 0 as the only series.
            this.chartControlTrend.Model.Series.Clear();
            // The label handler replaces the horizontal axis labels with real times recovered from
            // split coordinates.
            this.chartControlTrend.ChartFormatAxisLabel +=new ChartFormatAxisLabelEventHandler(chartControlTrend_ChartFormatAxisLabelEventHandler);
            this.chartControlTrend.ShowToolTips = true;
            this.chartControlTrend.Legend.Visible = false;
            this.InitializeChartAppearance();
            this.chartControlTrend.Font = this.Font;
            this.chartControlTrend.DisplayChartContextMenu = false;
            // Subscribes for live values; Dispose removes this subscription so the controller
            // stops calling into a disposed control.
            _bellatorApp.RunControllerObj.TrendPointRecieved += new TrendPointRecievedDel(RunControllerObj_TrendPointRecieved);
        }

        /// <summary>
        /// Raised by the run controller, possibly off the UI thread.
        /// </summary>
        private void RunControllerObj_TrendPointRecieved(Valnoria.LightRidge.BusinessObjects.BELLATORSiteComponentPropertyValueChangeUserAndTime siteCompPropValueChange)
        {
            // Ignores values for any other property value, so only this chart's series grows.
            if (siteCompPropValueChange.SiteComponentPropertyValueID == _siteCompPropValueID)
            {
                AddPointDel apd = new AddPointDel(AddPoint);
                // Control.Invoke runs AddPoint on the main frame's thread and blocks the raising
                // thread until it finishes, because the chart may only be touched from the UI
                // thread.
                _bellatorApp.MainFrame.Invoke(apd, new object[] { siteCompPropValueChange });                
            }
        }


        /// <summary>
        /// Appends one live value and re-splits the whole axis, because the new point can change
        /// the span and the split mapping depends on it.
        /// </summary>
        private void AddPoint(BELLATORSiteComponentPropertyValueChangeUserAndTime siteCompPropValueChange)
        {

            // Requires a loaded series at index 0; it is taken out of the chart while its points
            // are rewritten and added back at the end.
            ChartSeries g = chartControlTrend.Model.Series[0];
            chartControlTrend.Model.Series.Remove(g);

            // Maps every X back to real time with the old span, so the re-split below starts from
            // real offsets rather than split ones.
            for (int x = 0; x < g.Points.Count; x++)
            {
                TimeSpan ts1 = g.Points[x].DateX - _startTime;
                g.Points[x].DateX = _startTime.AddSeconds(SplitScaleAxis.Split2DToValue(ts1.TotalSeconds, _dblMaxRangeX));
            }

            try
            {
                double dbl;
                // A value that cannot be converted or parsed produces an empty or invalid string,
                // so TryParse fails and the point is skipped without error.
                if (double.TryParse(ConvertUOM(_iProp.GetUOM(), _currentUOM, siteCompPropValueChange.PropertyValue), System.Globalization.NumberStyles.Number, SymConverter.Culture, out dbl))
                {
                    // Extends the known range: a point earlier than _startTime or later than
                    // _endTime moves that edge.
                    if (DateTime.Parse(siteCompPropValueChange.StartTime,SymConverter.Culture) < _startTime)
                        _startTime = DateTime.Parse(siteCompPropValueChange.StartTime,SymConverter.Culture);

                    if (DateTime.Parse(siteCompPropValueChange.StartTime,SymConverter.Culture) > _endTime)
                        _endTime = DateTime.Parse(siteCompPropValueChange.StartTime,SymConverter.Culture);

                    // The second Y value of 1 is carried with every point, as in all loaders here.
                    double[] dblArray = { dbl, 1 };
                    g.Points.Add(DateTime.Parse(siteCompPropValueChange.StartTime,SymConverter.Culture), dblArray);
                }
            } catch { }

            // Recomputes the span; example: points from 08:00 to 10:00 give 2 hours, which is
            // widened below to 11 hours, so _startTime becomes 23:00 the previous day and
            // _dblMaxRangeX becomes 39600.
            _ts = _endTime - _startTime;
             // The non-negative check keeps a negative span, such as when no point was ever added,
             // from being widened.
             if (_ts.TotalHours < 11 && _ts.TotalMilliseconds >= 0)
            {
                _ts = TimeSpan.FromHours(11);
                _startTime = _endTime.Subtract(_ts);
            }
            _dblMaxRangeX = _ts.TotalSeconds;
            // The actual range follows the padded start so ActualStartTime reports the window
            // shown.
            _actualStartTime = _startTime;
            _actualEndTime = _endTime;
            // Re-splits every point, old and new, against the new span.
            for (int x = 0; x < g.Points.Count; x++)
            {
                TimeSpan ts1 = g.Points[x].DateX - _startTime;
                g.Points[x].DateX = _startTime.AddSeconds(SplitScaleAxis.ValueToSplit2D(ts1.TotalSeconds, _dblMaxRangeX));            
            }
            chartControlTrend.Model.Series.Add(g);
           
            // Rebuilds the strip line from the new _dblMaxRangeX before it is re-registered.
            CreateStripLine();
            try
            {
                // Remove before Add keeps the strip line registered once; any failure here,
                // including in InitScale, is swallowed.
                this.chartControlTrend.PrimaryXAxis.StripLines.Remove(altMonths1);
                this.chartControlTrend.PrimaryXAxis.StripLines.Add(altMonths1);
                InitScale();
            }
            catch { }
        }


        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // A fresh delegate for the same method and target matches the one added in the
            // constructor, so this removes that subscription.
            _bellatorApp.RunControllerObj.TrendPointRecieved -= new TrendPointRecievedDel(RunControllerObj_TrendPointRecieved);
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
            this.chartControlTrend.ColumnWidthMode = Syncfusion.Windows.Forms.Chart.ChartColumnWidthMode.FixedWidthMode;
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
            this.chartControlTrend.ZoomFactorX = 1;
            this.chartControlTrend.ZoomFactorY = 1;
            this.chartControlTrend.ZoomOutIncrement = 1.5D;
            // 
            // UserControlTrendLog
            // 
            this.Controls.Add(this.chartControlTrend);
            this.Name = "UserControlTrendLog";
            this.Size = new System.Drawing.Size(592, 400);
            this.ResumeLayout(false);

        }
        #endregion

        #region Utilities

        /// <summary>
        /// Doubles single quotes so a value can sit inside a quoted SQL literal; example: a'b
        /// becomes a''b. Null stays null, which string concatenation treats as empty.
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            if (value == null)
                return null;
            return value.Replace("'", "''");
        }

        /// <summary>
        /// Returns propVal unchanged when both units are equal, the converted string when both
        /// units are non-empty and differ, and an empty string otherwise, including for a null or
        /// empty value.
        /// </summary>
        private string ConvertUOM(string oldUOMValue, string newUOMValue, string propVal)
        {
            string retVal = "";
            if (propVal != null && propVal != "")
            {
                if (oldUOMValue == newUOMValue)
                {
                    retVal = propVal;
                }
                else
                {
                    if (oldUOMValue != null && oldUOMValue != "" && newUOMValue != null && newUOMValue != "")
                    {
                        retVal = UOMConversionUtility.ConvertUOM(oldUOMValue, newUOMValue, propVal, null);
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Loads the recorded history for the TrendSetting path and returns false when no point
        /// could be plotted, which tells the caller to skip InitScale.
        /// </summary>
        private bool LoadChart(TrendSetting trendSetting)
        {            
            this.chartControlTrend.Text = _newText;
            // Now add the value

            DateTime min = DateTime.Now;
            DateTime max = DateTime.Now.AddYears(-1500);
            BELLATORSiteComponentPropertyValueChangeUserAndTimes collection = new BELLATORSiteComponentPropertyValueChangeUserAndTimes();
            // Only rows for this property value whose IsRecorded column is 'False' are read.
            _bellatorApp.RecordingValuesManagerObj.PopulateCollection(collection, " WHERE SiteComponentPropertyValueID='" + EscapeSqlValue(_siteCompPropValueID) + "'" + "  AND IsRecorded='False'");
            
            this.chartControlTrend.SuspendLayout();
            // The same series is also kept in _seriesOrig. Its X values are
            // split in place below, so the stored copy holds split coordinates.
            ChartSeries List = _seriesOrig = chartControlTrend.Model.NewSeries("Series 0");
            
            // Each row is converted to _currentUOM; rows that fail to parse or throw are skipped,
            // and min and max track the earliest and latest plotted times.
            foreach (BELLATORSiteComponentPropertyValueChangeUserAndTime curValue in collection)
            {

                try
                {
                    double dbl;
                    if (double.TryParse(ConvertUOM(_iProp.GetUOM(), _currentUOM, curValue.PropertyValue), System.Globalization.NumberStyles.Number, SymConverter.Culture, out dbl))
                    {
                        if (DateTime.Parse(curValue.StartTime, SymConverter.Culture) < min)
                            min = DateTime.Parse(curValue.StartTime, SymConverter.Culture);
                        if (DateTime.Parse(curValue.StartTime, SymConverter.Culture) > max)
                            max = DateTime.Parse(curValue.StartTime, SymConverter.Culture);

                        double[] dblArray = { dbl, 1 };                        
                        List.Points.Add(DateTime.Parse(curValue.StartTime, SymConverter.Culture), dblArray);
                    }
                }
                catch{}
            }

            // With no points the error text depends on whether trending is enabled, so the caller
            // can show either the failure or the enable hint.
            bool doTrendMessage = true;
            if (List.Points.Count == 0)
            {
                if (_bellatorApp.ToggleTrending)
                    _errorMsg = Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_TREND_ERROR");
                else
                    _errorMsg = Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_TREND_ENABLE");
                doTrendMessage = false;
            }
            else
            {
                _errorMsg = "";
            }
            //Takes care of 24hrs problem.
            _startTime = min;
            _endTime = max;

            // SeriesType must name a ChartSeriesType member, such as "Line"; Enum.Parse throws
            // otherwise and nothing here catches it.
            List.Type = (ChartSeriesType)Enum.Parse(typeof(ChartSeriesType), trendSetting.SeriesType);                            
            List.Text = List.Name;
            // The owner is the MDI child active at load time.
            _frmOwner = _bellatorApp.MainFrame.ActiveMdiChild;

            _ts = max - min;
            // Short histories are padded to an 11 hour window ending at the last point; empty
            // histories are not padded because doTrendMessage is false.
            if (_ts.TotalHours < 11 && doTrendMessage)
            {
                _ts = TimeSpan.FromHours(11);
                _startTime = max.Subtract(_ts);
            }
            _dblMaxRangeX = _ts.TotalSeconds;
            
            // Converts every real offset from _startTime into a split offset against the final
            // span, so the stored X values are split coordinates from here on.
            for (int x = 0; x < List.Points.Count; x++)
            {
                TimeSpan ts1 = List.Points[x].DateX - _startTime;
                List.Points[x].DateX = _startTime.AddSeconds(SplitScaleAxis.ValueToSplit2D(ts1.TotalSeconds, _dblMaxRangeX));
            }

            // The Multi handler reads _trendSetting for symbols and colors, so _trendSetting must
            // already be set when the chart renders.
            List.PrepareStyle+= new ChartPrepareStyleInfoHandler(this.ChartControlSeries_PrepareStyleMulti);            

            try
            {
                // The color is tried first as a packed ARGB integer, e.g. "-65536" gives opaque
                // red, then as a KnownColor name such as "Red"; if both fail the default interior
                // stays.
                List.Style.Interior = new BrushInfo(GradientStyle.Vertical, new Color[] { Color.FromArgb(int.Parse(trendSetting.SeriesInteriorColor)), Color.Black });
            }
            catch
            {
                try
                {
                    List.Style.Interior = new BrushInfo(GradientStyle.Vertical, new Color[] { 
                Color.FromKnownColor((KnownColor)Enum.Parse(typeof(KnownColor), trendSetting.SeriesInteriorColor)), Color.Black });
                }
                catch { }
            }

            // Clearing first leaves this series as the only one, at index 0, where AddPoint and
            // the unit handler expect it.
            chartControlTrend.Model.Series.Clear();
            chartControlTrend.Series.Add(List);            

            this.chartControlTrend.ResumeLayout();

            // The actual range starts equal to the shown window, including any padding.
            _actualStartTime = _startTime;
            _actualEndTime = _endTime;
            CreateStripLine();
            try
            {
                this.chartControlTrend.PrimaryXAxis.StripLines.Remove(altMonths1);
            }
            catch { }
            this.chartControlTrend.PrimaryXAxis.StripLines.Add(altMonths1);
            return doTrendMessage;
        }

        /// <summary>
        /// Loads the history for the scheme path, reading the value column chosen by _modeID and
        /// returning false when nothing was plotted.
        /// </summary>
        private bool LoadChart(string trendScheme)
        {
            // Now add the value

            DateTime min = DateTime.Now;
            DateTime max = DateTime.Now.AddYears(-1500);
            BELLATORSiteComponentPropertyValueChangeUserAndTimes collection = new BELLATORSiteComponentPropertyValueChangeUserAndTimes();

            // Rows are selected by property name and component name as equipment tag, found
            // through _siteCompPropID; if either lookup fails the query is not run and the chart
            // stays empty.
            BELLATORSiteComponentProperty prop = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(_siteCompPropID);
            if (prop != null)
            {
                BELLATORSiteComponent comp = BELLATORModel.SiteComponentsObj.GetSiteComponentByID(prop.ComponentID);
                if (comp != null)
                {

                    _bellatorApp.RecordingValuesManagerObj.PopulateCollection(collection, " WHERE SiteComponentPropertyID= '" + EscapeSqlValue(prop.Name) + "' and EquipmentTag = '" + EscapeSqlValue(comp.Name) + "'");
                }
            }
            
            this.chartControlTrend.SuspendLayout();
            ChartSeries plotSeries = chartControlTrend.Model.NewSeries("Series 0");
            // Any _modeID other than "1", "2" or "3" adds no points, which leads to the
            // empty-chart message below.
            foreach (BELLATORSiteComponentPropertyValueChangeUserAndTime curValue in collection)
            {
                try
                {
                    if (_modeID == "2")
                    {
                        double dbl;
                        if (double.TryParse(ConvertUOM(_iProp.GetUOM(), _currentUOM, curValue.PropertyValue_SS), System.Globalization.NumberStyles.Number, SymConverter.Culture, out dbl))
                        {
                            if (DateTime.Parse(curValue.StartTime, SymConverter.Culture) < min)
                                min = DateTime.Parse(curValue.StartTime, SymConverter.Culture);
                            if (DateTime.Parse(curValue.StartTime, SymConverter.Culture) > max)
                                max = DateTime.Parse(curValue.StartTime, SymConverter.Culture);
                            double[] dblArray = { dbl, 1 };                            
                            plotSeries.Points.Add(DateTime.Parse(curValue.StartTime, SymConverter.Culture), dblArray);
                        }
                    }
                    else if (_modeID == "3")
                    {
                        double dbl;                    
                        if (double.TryParse(ConvertUOM(_iProp.GetUOM(), _currentUOM, curValue.PropertyValue_SCEN), System.Globalization.NumberStyles.Number, SymConverter.Culture, out dbl))
                        {
                            if (DateTime.Parse(curValue.StartTime, SymConverter.Culture) < min)
                                min = DateTime.Parse(curValue.StartTime, SymConverter.Culture);
                            if (DateTime.Parse(curValue.StartTime, SymConverter.Culture) > max)
                                max = DateTime.Parse(curValue.StartTime, SymConverter.Culture);
                            double[] dblArray = { dbl, 1 };
                            plotSeries.Points.Add(DateTime.Parse(curValue.StartTime, SymConverter.Culture), dblArray);
                        }
                    }
                    else if (_modeID == "1")
                    {
                        double dbl;
                        if (double.TryParse(ConvertUOM(_iProp.GetUOM(), _currentUOM, curValue.PropertyValue), System.Globalization.NumberStyles.Number, SymConverter.Culture, out dbl))
                        {
                            if (DateTime.Parse(curValue.StartTime, SymConverter.Culture) < min)
                                min = DateTime.Parse(curValue.StartTime, SymConverter.Culture);
                            if (DateTime.Parse(curValue.StartTime, SymConverter.Culture) > max)
                                max = DateTime.Parse(curValue.StartTime, SymConverter.Culture);
                            double[] dblArray = { dbl, 1 };
                            plotSeries.Points.Add(DateTime.Parse(curValue.StartTime, SymConverter.Culture), dblArray);
                        }
                    }
                }
                catch{}
            }

            bool doTrendMessage = true;
            if (plotSeries.Points.Count == 0)
            {
                if (_bellatorApp.ToggleTrending)
                    _errorMsg = Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_TREND_ERROR");
                else
                    _errorMsg = Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_TREND_ENABLE");
                doTrendMessage = false;
            }
            else
            {
                _errorMsg = "";
            }
            //Takes care of 24hrs problem.
            _startTime = min;
            _endTime = max;

            // Field 0 of the pipe-separated scheme entry is the series type name; fields 1 to 3
            // hold symbol shape, symbol color and interior color.
            plotSeries.Type = (ChartSeriesType)Enum.Parse(typeof(ChartSeriesType), UserControlTrendOptions.HtSchemes[trendScheme].ToString().Split("|".ToCharArray())[0]);
            plotSeries.Text = plotSeries.Name;
            this.chartControlTrend.Text = _newText;
            _frmOwner = _bellatorApp.MainFrame.ActiveMdiChild;

            _ts = max - min;
            // Same padding as AddPoint: a span under 11 hours becomes 11 hours ending at the
            // latest point, and a negative span from an empty load is left alone.
            if (_ts.TotalHours < 11 && _ts.TotalMilliseconds >= 0)
            {
                _ts = TimeSpan.FromHours(11);
                _startTime = max.Subtract(_ts);
            }
            _dblMaxRangeX = _ts.TotalSeconds;

            for (int x = 0; x < plotSeries.Points.Count; x++)
            {
                TimeSpan ts1 = plotSeries.Points[x].DateX - _startTime;
                plotSeries.Points[x].DateX = _startTime.AddSeconds(SplitScaleAxis.ValueToSplit2D(ts1.TotalSeconds, _dblMaxRangeX));        
            }

            // The scheme handler reads _trendScheme on every render, so that field must stay set
            // while this series is shown.
            plotSeries.PrepareStyle += new ChartPrepareStyleInfoHandler(this.ChartControlSeries_PrepareStyle);
            try
            {
                // Interior color comes from scheme field 3, tried as an ARGB integer and then as a
                // KnownColor name.
                plotSeries.Style.Interior = new Syncfusion.Drawing.BrushInfo(Syncfusion.Drawing.GradientStyle.Vertical, new Color[] { Color.FromArgb(int.Parse(UserControlTrendOptions.HtSchemes[_trendScheme].ToString().Split("|".ToCharArray())[3])), Color.Black });
            }
            catch
            {
                try
                {
                    plotSeries.Style.Interior = new Syncfusion.Drawing.BrushInfo(Syncfusion.Drawing.GradientStyle.Vertical, new Color[] {
                Color.FromKnownColor((KnownColor)Enum.Parse(typeof(KnownColor), UserControlTrendOptions.HtSchemes[_trendScheme].ToString().Split("|".ToCharArray())[3])), Color.Black });
                }
                catch { }
            }

            chartControlTrend.Model.Series.Clear();
            chartControlTrend.Series.Add(plotSeries);

            this.chartControlTrend.ResumeLayout();
            
            _actualStartTime = _startTime;
            _actualEndTime = _endTime;
            // Strip line settings depend on _dblMaxRangeX, so they are rebuilt only after the span
            // is final.
            CreateStripLine();
            try
            {
                this.chartControlTrend.PrimaryXAxis.StripLines.Remove(altMonths1);            
            }
            catch { }
            this.chartControlTrend.PrimaryXAxis.StripLines.Add(altMonths1);
            return doTrendMessage;
        }
        #endregion

        /// <summary>
        /// The X axis is DateTime-valued, which the split coordinates and DateX points rely on;
        /// grid lines are a semi-transparent red.
        /// </summary>
        private void InitializeChartAppearance()
        {
            this.chartControlTrend.PrimaryXAxis.ValueType=ChartValueType.DateTime;
            this.chartControlTrend.PrimaryXAxis.GridLineType.ForeColor = Color.FromArgb(100, 255, 0, 0);
            this.chartControlTrend.PrimaryYAxis.GridLineType.ForeColor = Color.FromArgb(100, 255, 0, 0);
            this.chartControlTrend.PrimaryXAxis.Font = this.Font;
            this.chartControlTrend.PrimaryYAxis.Font = this.Font;
        }

        /// <summary>
        /// Places vertical bands across the axis from _dblMaxRangeX; example: an 11 hour span of
        /// 39600 seconds gives an offset and period of 13200 seconds and a width of 198 seconds.
        /// </summary>
        private void CreateStripLine()
        {
            
            this.altMonths1.Enabled = true;
            this.altMonths1.Vertical = true;
            this.altMonths1.StartAtAxisPosition = true;
            this.altMonths1.DateOffset = TimeSpan.FromSeconds(_dblMaxRangeX/3);
            this.altMonths1.WidthDate = TimeSpan.FromSeconds(_dblMaxRangeX / 200);
            this.altMonths1.PeriodDate = TimeSpan.FromSeconds(_dblMaxRangeX / 3);
            this.altMonths1.Text = Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_SCALE_SPLIT");
            // Keeps the strip line's font family and sets its size to 10.
            this.altMonths1.Font = new Font(this.altMonths1.Font.FontFamily.Name, 10);
            this.altMonths1.TextColor  = Color.CadetBlue;
            // Wraps a solid black brush with an alpha of 100 so the bands are translucent.
            this.altMonths1.Interior = new BrushInfo(100,new BrushInfo(GradientStyle.BackwardDiagonal, Color.Black, Color.Black));
            
        }

        /// <summary>
        /// Rebuilds the plotted series from the current one in the newly selected unit. The conversion
        /// uses _currentUOM as the source, so _currentUOM is only updated after the loop. Any
        /// failure leaves the chart without its series and is swallowed.
        /// </summary>
        private void comboBoxUOM_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                ComboBox comboBoxUOM = sender as ComboBox;
                string newUOM = comboBoxUOM.SelectedValue as string;
                // Both variables name the same series, still in split X coordinates, so the X
                // values are copied unchanged and only Y is converted.
                ChartSeries plotSeriesOrig = chartControlTrend.Model.Series[0];
                ChartSeries plotSeriesOld = chartControlTrend.Model.Series[0];
                chartControlTrend.Model.Series.Remove(plotSeriesOld);
                ChartSeries plotSeries = chartControlTrend.Model.NewSeries("series 0");
                for (int x = 0; x < plotSeriesOrig.Points.Count; x++)
                {
                    ChartPoint cp = plotSeriesOrig.Points[x];
                    // Y values are converted from the current unit to the new one through their
                    // string form; a value that cannot be converted makes double.Parse throw and
                    // ends the whole handler.
                    plotSeries.Points.Add(cp.DateX, double.Parse(ConvertUOM(_currentUOM, newUOM, cp.YValues[0].ToString())));                    
                }
                // Updated only after every point is converted, because the loop uses the old unit
                // as the source.
                _currentUOM = newUOM;
                plotSeries.Type = (ChartSeriesType)Enum.Parse(typeof(ChartSeriesType), _trendSetting.SeriesType);
                plotSeries.Text = plotSeries.Name;
                try
                {
                    plotSeries.Style.Interior = new BrushInfo(Syncfusion.Drawing.GradientStyle.Vertical, new Color[] { Color.FromArgb(int.Parse(_trendSetting.SeriesInteriorColor)), Color.Black });
                }
                catch
                {
                    try
                    {
                        plotSeries.Style.Interior = new BrushInfo(Syncfusion.Drawing.GradientStyle.Vertical, new Color[] {
                    Color.FromKnownColor((KnownColor)Enum.Parse(typeof(KnownColor), _trendSetting.SeriesInteriorColor)), Color.Black });
                    }
                    catch { }
                }
                plotSeries.PrepareStyle += new ChartPrepareStyleInfoHandler(this.ChartControlSeries_PrepareStyleMulti);
                chartControlTrend.Model.Series.Add(plotSeries);
            }
            catch { }
        }

        /// <summary>
        /// Replaces horizontal axis labels with the real time behind each split position; with a
        /// zero span the chart's default labels stay.
        /// </summary>
        private void chartControlTrend_ChartFormatAxisLabelEventHandler(object sender, ChartFormatAxisLabelEventArgs args)
        {
            if (_ts.TotalMilliseconds != 0)
            {
                if (args.IsAxisPrimary && args.AxisOrientation == ChartOrientation.Horizontal)
                {
                    // The ratio is the span in days times 1152 times the screen width less the
                    // control's non-axis width, divided by the axis width times the screen width;
                    // below 1887 labels also show the time of day.
                    if (_ts.TotalDays * 1152 * (Screen.PrimaryScreen.Bounds.Width - (this.Width - chartControlTrend.PrimaryXAxis.Size.Width)) / (chartControlTrend.PrimaryXAxis.Size.Width * Screen.PrimaryScreen.Bounds.Width) < 1887)
                    {
                        // The label has two lines, date then time.
                        args.Label = _startTime.AddSeconds(SplitScaleAxis.Split2DToValue((args.ValueAsDate - _startTime).TotalSeconds, _dblMaxRangeX)).ToString("M/d/yy\nHH:mm:ss");
                    }
                    else
                    {
                        args.Label = _startTime.AddSeconds(SplitScaleAxis.Split2DToValue((args.ValueAsDate - _startTime).TotalSeconds, _dblMaxRangeX)).ToString("M/d/yy");
                    }
                    // Marking the event handled makes the chart use this label.
                    args.Handled = true;
                }
            }
        }

        /// <summary>
        /// This event gets invoked while rendering the chart series.
        /// This can be utilized to modify the style settings for the chart series based on custom conditions.
        /// </summary>
        /// <param name="sender">Syncfusion.Windows.Forms.Chart.ChartSeries object.</param>
        /// <param name="args">Syncfusion.Windows.Forms.Chart.ChartPrepareStyleEventArgs object contains the information 
        ///                                                                about the data point being rendered.</param>
        /// <remarks>
        /// Demonstrates how we can override the tooltip style settings. here we have overridden the tooltip text, size and color based on the condition.
        /// </remarks>
        protected void ChartControlSeries_PrepareStyleMulti(object sender, ChartPrepareStyleInfoEventArgs args)
        {
            ChartSeries series = sender as ChartSeries;
            if (series != null)
            {
                // SymbolShape must name a ChartSymbolShape member; the color is tried as an ARGB
                // integer, then as a KnownColor name, and left unchanged if both fail.
                args.Style.Symbol.Shape = (ChartSymbolShape)Enum.Parse(typeof(ChartSymbolShape), _trendSetting.SymbolShape);
                args.Style.Symbol.Size = new System.Drawing.Size(5, 5);
                try
                {
                    args.Style.Symbol.Color = System.Drawing.Color.FromArgb(int.Parse(_trendSetting.SymbolColor));
                }
                catch
                {
                    try
                    {
                        args.Style.Symbol.Color = System.Drawing.Color.FromKnownColor((System.Drawing.KnownColor)Enum.Parse(typeof(System.Drawing.KnownColor), _trendSetting.SymbolColor));
                    }
                    catch { }
                }
                args.Style.DisplayShadow = true;
                // The tooltip shows the point's real start time, recovered from its split X value,
                // and its Y value in the current unit.
                args.Style.ToolTip = Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_STARTTIME") + ": " + _startTime.AddSeconds(SplitScaleAxis.Split2DToValue((series.Points[args.Index].DateX - _startTime).TotalSeconds, _dblMaxRangeX)).ToString(SymConverter.Culture) +
                    "\n" + Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_PROPERTYVALUE") + ": " + series.Points[args.Index].YValues[0];
                args.Handled = true;
            }
        }
        
        /// <summary>
        /// This event gets invoked while rendering the chart series.
        /// This can be utilized to modify the style settings for the chart series based on custom conditions.
        /// </summary>
        /// <param name="sender">Syncfusion.Windows.Forms.Chart.ChartSeries object.</param>
        /// <param name="args">Syncfusion.Windows.Forms.Chart.ChartPrepareStyleEventArgs object contains the information
        /// about the data point being rendered.</param>
        /// <remarks>
        /// Demonstrates how we can override the tooltip style settings. here we have overridden the tooltip text, size and color based on the condition.
        /// </remarks>
        protected void ChartControlSeries_PrepareStyle(object sender, ChartPrepareStyleInfoEventArgs args)
        {
            ChartSeries series = sender as ChartSeries;
            if (series != null)
            {
                // Symbol shape comes from scheme field 1 and its color from field 2, with the same
                // ARGB then KnownColor fallback.
                args.Style.Symbol.Shape = (ChartSymbolShape)Enum.Parse(typeof(ChartSymbolShape), UserControlTrendOptions.HtSchemes[_trendScheme].ToString().Split("|".ToCharArray())[1]);
                args.Style.Symbol.Size = new System.Drawing.Size(5, 5);
                try
                {
                    args.Style.Symbol.Color = System.Drawing.Color.FromArgb(int.Parse(UserControlTrendOptions.HtSchemes[_trendScheme].ToString().Split("|".ToCharArray())[2]));
                }
                catch
                {
                    try
                    {
                        args.Style.Symbol.Color = System.Drawing.Color.FromKnownColor((System.Drawing.KnownColor)Enum.Parse(typeof(System.Drawing.KnownColor), UserControlTrendOptions.HtSchemes[_trendScheme].ToString().Split("|".ToCharArray())[2]));
                    }
                    catch { }
                }
                args.Style.DisplayShadow = true;
                // Tooltip text is built the same way as in the Multi handler.
                args.Style.ToolTip = Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_STARTTIME") + ": " + _startTime.AddSeconds(SplitScaleAxis.Split2DToValue((series.Points[args.Index].DateX - _startTime).TotalSeconds, _dblMaxRangeX)).ToString(SymConverter.Culture) +
                       "\n" + Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_PROPERTYVALUE") + ": " + series.Points[args.Index].YValues[0];
                args.Handled = true;
            }
        }

        private void UserControlTrend_Resize(object sender, EventArgs e)
        {
            // Every resize reloads the data for the current window so the axis intervals match the
            // new width.
            AdjustXScale(_trendScheme);
        }

        private void UserControlTrend_Load(object sender, EventArgs e)
        {
            // Resize handling is attached only once the control has loaded, so size changes during
            // construction do not trigger a reload.
            this.Resize +=new EventHandler(UserControlTrend_Resize);
        }
        #region ITrend Members

        bool ITrend.IsTrendUOMChanged(string trendScheme, IProperty iProp, string modeID, string currentUOM)
        {
            // Returns true only when the property, mode and scheme all match the current trend and
            // only the unit differs; _iProp must already be set by an earlier InitTrend call.
            if (iProp.GetID() == _iProp.GetID() && modeID == _modeID && currentUOM != _currentUOM && trendScheme == _trendScheme)
                return true;
            else
                return false;
        }

        void ITrend.InitTrend(string trendScheme, IProperty iProp, string modeID, string currentUOM)
        {
            this._currentUOM = currentUOM;
            this._iProp = iProp;
            this._modeID = modeID;
            _trendScheme = trendScheme;
            // Without the recording database only the error text is set and the chart is left as
            // it was.
            if (!_bellatorApp.RecordingValuesManagerObj.ExistsRecordingDB())
            {
                this._errorMsg = Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_TREND_DB_ERROR");
            }
            else
            {
                // The plotted property value is the one belonging to the selected mode.
                this._siteCompPropValueID = (iProp.GetPropertyValueForMode(modeID) as IPropertyValue).GetID();
                this._siteCompPropID = iProp.GetID();
                BELLATORSiteComponentProperty prop = iProp as BELLATORSiteComponentProperty;
                // The title reads mode name, component name and property name separated by colons;
                // the unit name is appended in parentheses when the unit ID resolves.
                this._newText = BELLATORModel.ChildModel.Modes.GetModeByID(modeID).ModeName + ": " + BELLATORModel.ChildModel.SiteComponents.GetSiteComponentByID(prop.ComponentID).Name + ": " + iProp.GetName();
                LRRUOM uom = BELLATORModel.ChildModel.UOMs.GetUOMObjectFromID(this._currentUOM);
                if (uom != null)
                {
                    this._newText = _newText + " (" + uom.Name + ")";
                }
                //Loading Series
                if (!this.IsDateInitialized)
                {
                    if (LoadChart(trendScheme))
                        InitScale();
                }
                else
                    this.AdjustXScale(trendScheme);
            }
        }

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
        /// Setting this and EndTime before AdjustXScale chooses the window it shows.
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

        /// <summary>
        /// When true, InitTrend calls AdjustXScale, or skips the load on the TrendSetting path,
        /// instead of reloading the full history.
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


        #endregion

        /// <summary>
        /// Sets the X axis range from _startTime to _endTime and picks a tick interval in
        /// milliseconds, at least 1, scaled by span, axis width and screen width.
        /// </summary>
        private void InitScale()
        {
            if (_ts.TotalMilliseconds != 0)
            {
                // Example: an 11 hour span on a 1920 pixel screen, with a 592 pixel control and a
                // 500 pixel axis, gives a ratio of about 1.005, under 17, so factor 4.5 applies
                // and the interval is about 8144 milliseconds.
                if ((_ts.TotalDays * 1152 * (Screen.PrimaryScreen.Bounds.Width - (this.Width - chartControlTrend.PrimaryXAxis.Size.Width)) / (chartControlTrend.PrimaryXAxis.Size.Width * Screen.PrimaryScreen.Bounds.Width)) < 17)
                    chartControlTrend.PrimaryXAxis.DateTimeRange = new ChartDateTimeRange(_startTime, _endTime, Math.Max((_ts.TotalMilliseconds * 4.5 * 1152 * (Screen.PrimaryScreen.Bounds.Width - (this.Width - chartControlTrend.PrimaryXAxis.Size.Width)) / (48000 * Screen.PrimaryScreen.Bounds.Width * (chartControlTrend.PrimaryXAxis.Size.Width))), 1), ChartDateTimeIntervalType.Milliseconds);
                else
                    chartControlTrend.PrimaryXAxis.DateTimeRange = new ChartDateTimeRange(_startTime, _endTime, Math.Max((_ts.TotalMilliseconds * 2.25 * 1152 * (Screen.PrimaryScreen.Bounds.Width - (this.Width - chartControlTrend.PrimaryXAxis.Size.Width)) / (48000 * Screen.PrimaryScreen.Bounds.Width * (chartControlTrend.PrimaryXAxis.Size.Width))), 1), ChartDateTimeIntervalType.Milliseconds);
            }
        }

        /// <summary>
        /// Rebuilds the series for the window from _startTime to _endTime: points are split against
        /// that window and points after its end are dropped.
        /// </summary>
        public void AdjustXScale(string trendScheme)
        {
            try
            {
                this.chartControlTrend.SuspendLayout();
                BELLATORSiteComponentPropertyValueChangeUserAndTimes collection = new BELLATORSiteComponentPropertyValueChangeUserAndTimes();
                // Filters on the property value ID, the property name and IsRecorded 'False'.
                _bellatorApp.RecordingValuesManagerObj.PopulateCollection(collection, " WHERE SiteComponentPropertyValueID='" + EscapeSqlValue(_siteCompPropValueID) + "' AND SiteComponentPropertyID='" + EscapeSqlValue(_iProp.GetName()) + "' AND IsRecorded='False'");
                // The span comes from the stored window without padding, unlike the loaders.
                _ts = _endTime - _startTime;
                _dblMaxRangeX = _ts.TotalSeconds;
                
                ChartSeries plotSeries = chartControlTrend.Model.NewSeries("Series 0");

                foreach (BELLATORSiteComponentPropertyValueChangeUserAndTime curValue in collection)
                {

                    try
                    {
                        double dbl;
                        if (double.TryParse(ConvertUOM(_iProp.GetUOM(), _currentUOM, curValue.PropertyValue), System.Globalization.NumberStyles.Number, SymConverter.Culture, out dbl))
                        {
                            // The actual range grows to include every parsed point, even ones
                            // dropped below as outside the window.
                            if (DateTime.Parse(curValue.StartTime,SymConverter.Culture) < _actualStartTime)
                                _actualStartTime = DateTime.Parse(curValue.StartTime,SymConverter.Culture);
                            if (DateTime.Parse(curValue.StartTime, SymConverter.Culture) > _actualEndTime)
                                _actualEndTime = DateTime.Parse(curValue.StartTime,SymConverter.Culture);
                            double[] dblArray = { dbl, 1 };
                            plotSeries.Points.Add(DateTime.Parse(curValue.StartTime,SymConverter.Culture), dblArray);
                        }
                    }
                    catch { }
                }

                ArrayList indicesToRemove = new ArrayList();

                for (int x = 0; x < plotSeries.Points.Count; x++)
                {
                    TimeSpan ts1 = plotSeries.Points[x].DateX - _startTime;
                    // Points whose offset exceeds the window length lie after _endTime and are
                    // collected for removal; the rest are converted to split offsets.
                    if (ts1.TotalSeconds <= _dblMaxRangeX)
                    {
                        plotSeries.Points[x].DateX = _startTime.AddSeconds(SplitScaleAxis.ValueToSplit2D(ts1.TotalSeconds, _dblMaxRangeX));
                    }
                    else
                    {
                        indicesToRemove.Add(x);
                    }
                }
                // Indices are removed from highest to lowest, so each removal does not shift the
                // indices still waiting to be removed.
                indicesToRemove.Reverse();
                foreach (int index in indicesToRemove)
                {
                    plotSeries.Points.Remove(index);
                }
                plotSeries.Type = (ChartSeriesType)Enum.Parse(typeof(ChartSeriesType), UserControlTrendOptions.HtSchemes[trendScheme].ToString().Split("|".ToCharArray())[0]);
                plotSeries.Text = plotSeries.Name;
                this.chartControlTrend.Text = _newText;
                _frmOwner = _bellatorApp.MainFrame.ActiveMdiChild;
                plotSeries.PrepareStyle += new ChartPrepareStyleInfoHandler(this.ChartControlSeries_PrepareStyle);
                try
                {
                    plotSeries.Style.Interior = new Syncfusion.Drawing.BrushInfo(Syncfusion.Drawing.GradientStyle.Vertical, new Color[] { Color.FromArgb(int.Parse(UserControlTrendOptions.HtSchemes[_trendScheme].ToString().Split("|".ToCharArray())[3])), Color.Black });
                }
                catch
                {
                    try
                    {
                        plotSeries.Style.Interior = new Syncfusion.Drawing.BrushInfo(Syncfusion.Drawing.GradientStyle.Vertical, new Color[] {
                    Color.FromKnownColor((KnownColor)Enum.Parse(typeof(KnownColor), UserControlTrendOptions.HtSchemes[_trendScheme].ToString().Split("|".ToCharArray())[3])), Color.Black });
                    }
                    catch { }
                }
                try
                {
                    // Keeps the series type the user last saw; with no series at index 0 the
                    // scheme type stays.
                    plotSeries.Type = chartControlTrend.Model.Series[0].Type;
                }
                catch { }
                // The rebuilt series becomes the only one, at index 0.
                chartControlTrend.Model.Series.Clear();
                chartControlTrend.Series.Add(plotSeries);
                // The axis range and interval are recalculated for the new window before the strip
                // line is re-registered.
                this.InitScale();

                try
                {
                    this.chartControlTrend.PrimaryXAxis.StripLines.Remove(altMonths1);
                }
                catch { }
                this.chartControlTrend.PrimaryXAxis.StripLines.Add(altMonths1);
                this.chartControlTrend.ResumeLayout();

            }
            catch { }

        }

        /// <summary>
        /// Earliest recorded time seen by the last load or adjustment, which can lie outside the
        /// shown window.
        /// </summary>
        public DateTime ActualStartTime
        {
            get
            {
                return _actualStartTime;
            }
        }

        /// <summary>
        /// Latest recorded time seen by the last load or adjustment.
        /// </summary>
        public DateTime ActualEndTime
        {
            get
            {
                return _actualEndTime;
            }
        }

        /// <summary>
        /// Configures the trend from a TrendSetting whose SchemeName is a property value ID;
        /// nothing happens if no property value has that ID.
        /// </summary>
        public void InitTrend(TrendSetting trendSetting, ComboBox comboBoxUOM)
        {
            string schemeName = trendSetting.SchemeName;
            BELLATORSiteComponentPropertyValue propVal = BELLATORModel.PropertyValuesObj.FindBySiteComponentPropID(schemeName);
            if (propVal != null)
            {
                string modelUOM;
                // Starts with the value's model unit; this value is overwritten below on every
                // branch.
                _currentUOM = modelUOM = propVal.ModelUOM;
                string uomTypeID = BELLATORModel.ChildModel.UOMTypeXRefs.GetUOMTypeIDFromUOMID(modelUOM);
                string currentMeasSysID = BELLATORModel.ChildModel.BELLATORProjConfigObj.MeasurementSystemUserInterfaceID;
                // The locale unit for the current measurement system is preferred; if none is
                // defined, the model unit is used.
                string localeUOM = BELLATORModel.ChildModel.MeasSysDef.GetLocaleUOM(currentMeasSysID, uomTypeID);
                if (localeUOM == null)
                    localeUOM = modelUOM;
                if (comboBoxUOM == null)
                {
                    _currentUOM = localeUOM;
                }
                else
                {
                    // A combo box with no selection is filled with all units of the same type and
                    // set to the locale unit. Its handler is attached only after filling, so
                    // filling does not trigger a conversion.
                    if (comboBoxUOM.SelectedItem == null)
                    {
                        _currentUOM = localeUOM;
                        LRRUOMs list = Valnoria.LightRidge.BusinessObjects.BELLATORModel.ChildModel.GetUOMsFromUOMTypeID(uomTypeID);
                        comboBoxUOM.DataSource = list;
                        comboBoxUOM.DisplayMember = "Name";
                        comboBoxUOM.ValueMember = "ID";
                        try
                        {
                            // Selecting a unit missing from the list may throw; it is ignored and
                            // the list keeps whatever selection it has.
                            comboBoxUOM.SelectedValue = localeUOM;
                        }
                        catch { }
                        comboBoxUOM.SelectedIndexChanged += new EventHandler(comboBoxUOM_SelectedIndexChanged);
                    }
                    else
                    {
                        // The handler is detached while the selected unit is read and then
                        // attached again, leaving one subscription from this control.
                        comboBoxUOM.SelectedIndexChanged -= new EventHandler(comboBoxUOM_SelectedIndexChanged);
                        _currentUOM = comboBoxUOM.SelectedValue as string;
                        comboBoxUOM.SelectedIndexChanged += new EventHandler(comboBoxUOM_SelectedIndexChanged);
                    }

                }
                // Property and mode come from the property value, so plotting and unit conversion
                // follow that record.
                this._iProp = Valnoria.LightRidge.BusinessObjects.BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(propVal.SiteComponentPropertyID);
                this._modeID = propVal.ModeID;
                // Clearing the scheme marks this as the TrendSetting path, whose renderer and unit
                // handler read _trendSetting instead.
                this._trendScheme = null;
                this._trendSetting = trendSetting;

                if (!_bellatorApp.RecordingValuesManagerObj.ExistsRecordingDB())
                {
                    this._errorMsg = Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_TREND_DB_ERROR");
                }
                else
                {
                    // The scheme name serves directly as the property value ID that LoadChart and
                    // live updates filter on.
                    this._siteCompPropValueID = schemeName;
                    this._siteCompPropID = _iProp.GetID();
                    BELLATORSiteComponentProperty prop = _iProp as BELLATORSiteComponentProperty;
                    this._newText = BELLATORModel.ChildModel.Modes.GetModeByID(_modeID).ModeName + ": " + BELLATORModel.ChildModel.SiteComponents.GetSiteComponentByID(prop.ComponentID).Name + ": " + _iProp.GetName();
                    // Unlike the scheme path, an already initialized date range leaves the chart
                    // unchanged here.
                    if (!this.IsDateInitialized)
                    {
                        if (LoadChart(_trendSetting))
                            InitScale();
                    }
                }
            }
        }
    }
}
