/*
 * Plots one recorded property against another as an X-Y scatter on a Syncfusion chart, with a date
 * window and a unit choice per axis. InitTrend takes the two value IDs from the first trend
 * setting and loads each one's history. It pairs X and Y changes that share a start time, converts
 * them to the locale unit and builds the one series. Apply and Show All set the date window and
 * call InitTrend again with the stored template rows. Live values from the run controller event
 * are marshalled to the main frame's thread and buffered until an X and a Y are both held, and
 * changing a unit combo rebuilds the series in the new unit.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Syncfusion.Drawing;
using Syncfusion.Windows.Forms.Chart;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects.Utilities;
using Syncfusion.Windows.Forms;
using Syncfusion.Styles;
using Valnoria.Utils.HeaderDispatcher;

namespace Valnoria.LightRidge.PEAdvisor.UserControls
{
    public partial class UserControlTrendXY : UserControl
    {
        #region Variables
        /// <summary>
        /// Matches AddPoint's signature so the event handler can hand AddPoint to Invoke with the
        /// received change as its only argument.
        /// </summary>
        public delegate void AddPointDel(BELLATORSiteComponentPropertyValueChangeUserAndTime siteCompPropValueChange);
        /// <summary>
        /// Read once from the AppDomain data slot; the constructor and Dispose both use its run
        /// controller to add and remove the trend point handler.
        /// </summary>
        private BELLATORApp _bellatorApp = null;
        /// <summary>
        /// The first trend setting of the current template rows; InitTrend, ChangeUOM and
        /// PrepareStyle read series type, colours and symbol shape from it.
        /// </summary>
        private TrendSetting _trendSetting = null;
        /// <summary>
        /// Start and end form an inverted range (start now, end about 1500 years earlier), so the
        /// first real date compared replaces both. For example, a first point at 10:00 today is
        /// earlier than now and later than the end, and becomes both bounds.
        /// </summary>
        private DateTime _startTime = DateTime.Now;
        private DateTime _endTime = DateTime.Now.AddYears(-1500);
        /// <summary>
        /// Kept so Apply, Show All and unit changes can rebuild the chart without the caller
        /// passing the rows again.
        /// </summary>
        private TemplateRows _tempRows = null;
        /// <summary>
        /// False means "show all" mode: every matched point is plotted and the date bounds grow to
        /// fit it. True means only points inside _startTime.._endTime are plotted.
        /// </summary>
        private bool _isDateInitialized = false;
        /// <summary>
        /// Guards ChangeUOM; it is false while InitTrend fills the combos, so their selection
        /// events do not rebuild the series.
        /// </summary>
        private bool _allowUOMChange = false;
        /// <summary>
        /// Model units are the units values are stored in; current units are what each axis shows
        /// now. Live points are converted from model to current units.
        /// </summary>
        private string _currentUOMX = "";
        private string _modelUOMX = "";
        private string _currentUOMY = "";
        private string _modelUOMY = "";
        /// <summary>
        /// The two value IDs taken from the trend setting's SchemeName; incoming events are matched
        /// against them.
        /// </summary>
        private string _xAxisIPropValueID;
        private string _yAxisIPropValueID;
        /// <summary>
        /// The latest X and Y values received live; a point is formed only when both are set, and
        /// both are cleared afterwards.
        /// </summary>
        private BELLATORSiteComponentPropertyValueChangeUserAndTime _pointRecievedX = null;
        private BELLATORSiteComponentPropertyValueChangeUserAndTime _pointRecievedY = null;
        #endregion

        #region Methods
        public UserControlTrendXY()
        {
            InitializeComponent();

            // The "AppObject" slot must hold a BELLATORApp before the control is built; the
            // as-cast gives null otherwise, and the subscription below needs it.
            _bellatorApp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;

            //Apply the header dispatcher
            buttonShowAll.Text = BELLATORHeaderText.GetHeaderString(buttonShowAll.Text);
            // Designer texts are lookup keys; each is replaced by its header string, and labels
            // get a trailing colon.
            buttonApply.Text = BELLATORHeaderText.GetHeaderString(buttonApply.Text);
            labelDTEnd.Text = BELLATORHeaderText.GetHeaderString(labelDTEnd.Text)+":";
            labelDTStart.Text = BELLATORHeaderText.GetHeaderString(labelDTStart.Text)+":";
            labelXUOM.Text = BELLATORHeaderText.GetHeaderString(labelXUOM.Text)+":";
            labelYUOM.Text = BELLATORHeaderText.GetHeaderString(labelYUOM.Text)+":";
            this.chartControlTrend.Text = BELLATORHeaderText.GetHeaderString(this.chartControlTrend.Text);
            chartControlTrend.DisplayChartContextMenu = false;

            // Dispose removes this same handler, so the run controller does not keep calling a
            // disposed control.
            _bellatorApp.RunControllerObj.TrendPointRecieved += new TrendPointRecievedDel(RunControllerObj_TrendPointRecieved);
        }

        /// <summary>
        /// Runs on whatever thread raises the event, so chart work is passed to AddPoint on the
        /// main frame's thread.
        /// </summary>
        void RunControllerObj_TrendPointRecieved(BELLATORSiteComponentPropertyValueChangeUserAndTime siteCompPropValueChange)
        {
            try
            {
                // Drops changes for any property other than the two plotted ones before paying for
                // a cross-thread call.
                if (siteCompPropValueChange.SiteComponentPropertyValueID == _xAxisIPropValueID || siteCompPropValueChange.SiteComponentPropertyValueID == _yAxisIPropValueID)
                {
                    // Invoke blocks until AddPoint has run on the thread that owns the main frame,
                    // which is the thread the chart needs; any exception from the call is
                    // swallowed by the catch.
                    _bellatorApp.MainFrame.Invoke(new AddPointDel(AddPoint), new object[] { siteCompPropValueChange });
                }
            }
            catch { }
        }

        /// <summary>
        /// X and Y arrive as separate events, so each is held until its partner comes; the later
        /// arrival triggers the pairing.
        /// </summary>
        private void AddPoint(BELLATORSiteComponentPropertyValueChangeUserAndTime siteCompPropValueChange)
        {
            if (siteCompPropValueChange.SiteComponentPropertyValueID == _xAxisIPropValueID)
            {
                _pointRecievedX = siteCompPropValueChange;
            }
            if (siteCompPropValueChange.SiteComponentPropertyValueID == _yAxisIPropValueID)
            {
                _pointRecievedY = siteCompPropValueChange;
            } 

            // Once both halves are held, they are paired only if their StartTime strings are
            // equal. Either way both are cleared at the end, so an X at 10:00 followed by a Y at
            // 10:01 is discarded rather than kept for a later match.
            if (_pointRecievedX != null && _pointRecievedY != null)
            {
                try
                {
                    ChartSeries currentSeries = chartControlTrend.Model.Series[0];
                    // The X half's time decides the date checks; it is parsed with SymConverter's
                    // culture, matching how InitTrend parses history times.
                    DateTime pointDate = DateTime.Parse(_pointRecievedX.StartTime, SymConverter.Culture);
                    // In show-all mode the point is always added and the stored window widens to
                    // include it; the pickers are not updated here.
                    if (_isDateInitialized == false)
                    {
                        double x, y;

                        if (_pointRecievedX.StartTime == _pointRecievedY.StartTime)
                        {
                            // Values are converted from the model unit to the unit now shown on
                            // each axis; an empty conversion result fails TryParse and the point
                            // is skipped.
                            if (double.TryParse(ConvertUOM(_modelUOMX, _currentUOMX, _pointRecievedX.PropertyValue), out x) && double.TryParse(ConvertUOM(_modelUOMY, _currentUOMY, _pointRecievedY.PropertyValue), out y))
                            {
                                currentSeries.Points.Add(x, y);
                                if (pointDate < _startTime)
                                {
                                    _startTime = pointDate;
                                }
                                if (pointDate > _endTime)
                                {
                                    _endTime = pointDate;
                                }
                            }
                        }
                    }
                    else
                    {
                        // With a date window applied, live points outside it are ignored and the
                        // window does not grow.
                        if (pointDate >= _startTime && pointDate <= _endTime)
                        {

                            if (_pointRecievedX.StartTime == _pointRecievedY.StartTime)
                            {
                                double x, y;
                                if (double.TryParse(ConvertUOM(_modelUOMX, _currentUOMX, _pointRecievedX.PropertyValue), out x) && double.TryParse(ConvertUOM(_modelUOMY, _currentUOMY, _pointRecievedY.PropertyValue), out y))
                                {
                                    currentSeries.Points.Add(x, y);
                                }
                            }
                        }
                    }
                }
                catch (Exception) { }
                // Reached whether or not a point was added or parsing failed, so each pairing
                // attempt starts from an empty buffer.
                _pointRecievedX = null;
                _pointRecievedY = null;
            }
        }

        /// <summary>
        /// Rebuilds the whole chart from history for the current mode and date window, then resets
        /// both unit combos to the locale units. The rows must have at least one trend setting
        /// whose SchemeName holds two IDs.
        /// </summary>
        public void InitTrend(TemplateRows templateRows)
        {
            _tempRows = templateRows;
            chartControlTrend.Model.Series.Clear();
            // Same inverted-range start as the fields, used to find the earliest and latest
            // plotted history times.
            DateTime dataStartTime = DateTime.Now;
            DateTime dataEndTime = DateTime.Now.AddYears(-1500);
            BELLATORSiteComponentPropertyValueChangeUserAndTimes siteCompPropValueChangeHistoryX = new BELLATORSiteComponentPropertyValueChangeUserAndTimes();
            BELLATORSiteComponentPropertyValueChangeUserAndTimes siteCompPropValueChangeHistoryY = new BELLATORSiteComponentPropertyValueChangeUserAndTimes();

            _trendSetting = templateRows.TrendSettings[0];

            // SchemeName is split on '|': the first part is the X value ID and the second the Y
            // value ID; "A|B" gives X "A" and Y "B".
            string xAxisIPropValueID = _trendSetting.SchemeName.Split('|')[0];
            string yAxisIPropValueID = _trendSetting.SchemeName.Split('|')[1];
            _xAxisIPropValueID = xAxisIPropValueID;
            _yAxisIPropValueID = yAxisIPropValueID;

            // A null result means the ID is not a site component property value, and the X axis is
            // then looked up as a site group property qualifier value instead.
            BELLATORSiteComponentPropertyValue xAxisIPropValue = BELLATORModel.PropertyValuesObj.FindBySiteComponentPropID(xAxisIPropValueID);
            string currentUOMX = "";
            string recordedUOMIDX = "";
            string StandardUOMX = "";
            string xAxisLabel = "";
            string measurementSystemInterfaceID = BELLATORModel.ChildModel.BELLATORProjConfigObj.MeasurementSystemUserInterfaceID;
            if (xAxisIPropValue != null)
            {
                // The model unit is also the starting unit; its unit type selects the locale unit
                // for the project's measurement system, which the history is converted to.
                _modelUOMX = currentUOMX = xAxisIPropValue.ModelUOM;
                recordedUOMIDX = BELLATORModel.ChildModel.UOMTypeXRefs.GetUOMTypeIDFromUOMID(currentUOMX);
                StandardUOMX = BELLATORModel.ChildModel.MeasSysDef.GetLocaleUOM(measurementSystemInterfaceID, recordedUOMIDX);

                IProperty property = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(xAxisIPropValue.SiteComponentPropertyID);
                string modeIDX = xAxisIPropValue.ModeID;
                BELLATORSiteComponentProperty siteCompProperty = property as BELLATORSiteComponentProperty;
                // The axis title takes the form "Mode: Component: Property".
                string parameterNameX = BELLATORModel.ChildModel.Modes.GetModeByID(modeIDX).ModeName + ": " + BELLATORModel.ChildModel.SiteComponents.GetSiteComponentByID(siteCompProperty.ComponentID).Name + ": " + property.GetName();
                xAxisLabel = parameterNameX;

                // Single quotes in the ID are doubled so the value stays inside the quoted
                // literal; (false).ToString() gives "False".
                _bellatorApp.RecordingValuesManagerObj.PopulateCollection(siteCompPropValueChangeHistoryX, " WHERE SiteComponentPropertyValueID='" + xAxisIPropValueID.Replace("'", "''") + "' AND IsRecorded=" + (false).ToString());
            }
            else
            {
                BELLATORSiteGroupPropertyQualifierValue siteCompGroupPropFracVal = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetSiteCompGroupPropFracValFromID(xAxisIPropValueID);
                _modelUOMX = currentUOMX = siteCompGroupPropFracVal.ModelUOM;
                recordedUOMIDX = BELLATORModel.ChildModel.UOMTypeXRefs.GetUOMTypeIDFromUOMID(currentUOMX);
                StandardUOMX = BELLATORModel.ChildModel.MeasSysDef.GetLocaleUOM(measurementSystemInterfaceID, recordedUOMIDX);

                IPropertyValue property = siteCompGroupPropFracVal;
                string parameterNameX = "";
                // For group qualifier values the title is "Mode:MasterProperty", then ":Qualifier"
                // when a lookup qualifier is set, then ":LookUpProperty".
                parameterNameX = BELLATORModel.ChildModel.Modes.GetModeByID(property.GetModeID()).ModeName + ":" + BELLATORModel.MasterComponentPropertiesObj.GetMasterPropertyByID(siteCompGroupPropFracVal.MasterPropID).Name;

                if (siteCompGroupPropFracVal.LookUpQualifierID != null)
                {
                    BELLATORLookUpQualifier lookUpQualifier = BELLATORModel.ChildModel.LookUpQualifiers.getLookUpQualifierForLkupQualifierID(siteCompGroupPropFracVal.LookUpQualifierID);
                    parameterNameX += ":" + BELLATORModel.Qualifiers.getQualifierObjectForQualifierID(lookUpQualifier.QualifierID).Name;
                }
                parameterNameX += ":" + BELLATORModel.ChildModel.LookUpProperties.getLookUpPropertyForLkupPropID(siteCompGroupPropFracVal.LookUpPropertiesID).Name;
                xAxisLabel = parameterNameX;

                _bellatorApp.RecordingValuesManagerObj.PopulateCollection(siteCompPropValueChangeHistoryX, " WHERE  SiteComponentPropertyValueID='" + xAxisIPropValueID.Replace("'", "''") + "' AND IsRecorded=" + (false).ToString());
            }

            // The Y axis is resolved the same way as X, with recordedUOMY holding the same model
            // unit as currentUOMY.
            BELLATORSiteComponentPropertyValue yAxisIPropValue = BELLATORModel.PropertyValuesObj.FindBySiteComponentPropID(yAxisIPropValueID);
            string currentUOMY = "";
            string recordedUOMY = "";
            string recordedUOMIDY = "";
            string StandardUOMY = "";
            string yAxisLabel = "";
            if (yAxisIPropValue != null)
            {
                _modelUOMY = recordedUOMY = currentUOMY = yAxisIPropValue.ModelUOM;
                recordedUOMIDY = BELLATORModel.ChildModel.UOMTypeXRefs.GetUOMTypeIDFromUOMID(currentUOMY);
                StandardUOMY = BELLATORModel.ChildModel.MeasSysDef.GetLocaleUOM(measurementSystemInterfaceID, recordedUOMIDY);

                IProperty property = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(yAxisIPropValue.SiteComponentPropertyID);
                string modeIDY = yAxisIPropValue.ModeID;
                BELLATORSiteComponentProperty siteCompProperty = property as BELLATORSiteComponentProperty;
                string parameterNameY = BELLATORModel.ChildModel.Modes.GetModeByID(modeIDY).ModeName + ": " + BELLATORModel.ChildModel.SiteComponents.GetSiteComponentByID(siteCompProperty.ComponentID).Name + ": " + property.GetName();
                yAxisLabel = parameterNameY;

                _bellatorApp.RecordingValuesManagerObj.PopulateCollection(siteCompPropValueChangeHistoryY, " WHERE SiteComponentPropertyValueID='" + yAxisIPropValueID.Replace("'", "''") + "' AND IsRecorded=" + (false).ToString());
            }
            else
            {
                BELLATORSiteGroupPropertyQualifierValue siteCompGroupPropFracVal = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetSiteCompGroupPropFracValFromID(yAxisIPropValueID);
                _modelUOMY = currentUOMY = recordedUOMY = siteCompGroupPropFracVal.ModelUOM;
                recordedUOMIDY = BELLATORModel.ChildModel.UOMTypeXRefs.GetUOMTypeIDFromUOMID(currentUOMY);
                StandardUOMY = BELLATORModel.ChildModel.MeasSysDef.GetLocaleUOM(measurementSystemInterfaceID, recordedUOMIDY);

                IPropertyValue property = siteCompGroupPropFracVal;
                string parameterNameY = "";
                parameterNameY = BELLATORModel.ChildModel.Modes.GetModeByID(property.GetModeID()).ModeName + ":" + BELLATORModel.MasterComponentPropertiesObj.GetMasterPropertyByID(siteCompGroupPropFracVal.MasterPropID).Name;

                if (siteCompGroupPropFracVal.LookUpQualifierID != null)
                {
                    BELLATORLookUpQualifier lookUpQualifier = BELLATORModel.ChildModel.LookUpQualifiers.getLookUpQualifierForLkupQualifierID(siteCompGroupPropFracVal.LookUpQualifierID);
                    parameterNameY += ":" + BELLATORModel.Qualifiers.getQualifierObjectForQualifierID(lookUpQualifier.QualifierID).Name;
                }
                parameterNameY += ":" + BELLATORModel.ChildModel.LookUpProperties.getLookUpPropertyForLkupPropID(siteCompGroupPropFracVal.LookUpPropertiesID).Name;
                yAxisLabel = parameterNameY;

                _bellatorApp.RecordingValuesManagerObj.PopulateCollection(siteCompPropValueChangeHistoryY, " WHERE  SiteComponentPropertyValueID='" + yAxisIPropValueID.Replace("'", "''") + "' AND IsRecorded=" + (false).ToString());
            }

            //Use the model UOM if no locale UOM has been found.
            if (StandardUOMX == null) StandardUOMX = currentUOMX;
            if (StandardUOMY == null) StandardUOMY = currentUOMY;

            //Add isolated series to the control to draw points for x and y axies.
            ChartSeries isolatedSeries = chartControlTrend.Model.NewSeries("series 0");
            // Set whenever a pair is visited in show-all mode, even if the two times differ; it
            // decides whether the pickers and window are updated below.
            bool dataPointsFound = false;
            // Every X change is compared with every Y change, so X and Y histories of n and m
            // entries take n*m checks. Only pairs with equal StartTime strings become points.
            foreach (BELLATORSiteComponentPropertyValueChangeUserAndTime xAxisSiteCompVC in siteCompPropValueChangeHistoryX)
            {
                foreach (BELLATORSiteComponentPropertyValueChangeUserAndTime yAxisSiteCompVC in siteCompPropValueChangeHistoryY)
                {
                    try
                    {
                        DateTime xAxisValueChangeTime = DateTime.Parse(xAxisSiteCompVC.StartTime, SymConverter.Culture);
                        // In show-all mode the plotted points set the data's earliest and latest
                        // times. With a window applied, points are filtered by the stored
                        // _startTime and _endTime instead.
                        if (_isDateInitialized == false)
                        {
                            double x;
                            double y;
                            if (xAxisSiteCompVC.StartTime == yAxisSiteCompVC.StartTime)
                            {
                                // History is converted from the model unit straight to the locale
                                // unit, which is also what the combos are set to below.
                                if (double.TryParse(ConvertUOM(currentUOMX, StandardUOMX, xAxisSiteCompVC.PropertyValue), out x) &&
                                    double.TryParse(ConvertUOM(recordedUOMY, StandardUOMY, yAxisSiteCompVC.PropertyValue), out y))
                                {
                                    isolatedSeries.Points.Add(x, y);
                                    if (xAxisValueChangeTime < dataStartTime)
                                    {
                                        dataStartTime = xAxisValueChangeTime;
                                    }
                                    if (xAxisValueChangeTime > dataEndTime)
                                    {
                                        dataEndTime = xAxisValueChangeTime;
                                    }
                                }
                            }
                            dataPointsFound = true;
                        }
                        else
                        {
                            if (xAxisValueChangeTime >= _startTime && xAxisValueChangeTime <= _endTime)
                            {

                                if (xAxisSiteCompVC.StartTime == yAxisSiteCompVC.StartTime)
                                {
                                    double x;
                                    double y;
                                    if (double.TryParse(ConvertUOM(currentUOMX, StandardUOMX, xAxisSiteCompVC.PropertyValue), out x) &&
                                        double.TryParse(ConvertUOM(recordedUOMY, StandardUOMY, yAxisSiteCompVC.PropertyValue), out y))
                                    {
                                        isolatedSeries.Points.Add(x, y);
                                    }
                                }
                            }
                        }
                    }
                    catch { }
                }
            }

            if (dataPointsFound)
            {
                try
                {
                    // Each field is assigned before its picker, so the window is kept even if the
                    // picker rejects the date and throws into the catch.
                    dateTimePicker1.Value = _startTime = dataStartTime;
                    dateTimePicker2.Value = _endTime = dataEndTime;
                }
                catch { }
            }

            // SeriesType must name a ChartSeriesType member; Enum.Parse throws on any other value,
            // and nothing here catches it.
            isolatedSeries.Type = (ChartSeriesType)Enum.Parse(typeof(ChartSeriesType), _trendSetting.SeriesType);
            isolatedSeries.Text = isolatedSeries.Name;

            try
            {
                // The colour setting is tried first as an integer ARGB value, then as a KnownColor
                // name; if both fail, the default interior stays. The gradient runs horizontally
                // from that colour to black.
                isolatedSeries.Style.Interior = new BrushInfo(GradientStyle.Horizontal, new Color[] {Color.FromArgb(int.Parse(_trendSetting.SeriesInteriorColor)),Color.Black });
            }
            catch
            {
                try
                {
                    isolatedSeries.Style.Interior = new BrushInfo(GradientStyle.Horizontal, new Color[] { Color.FromKnownColor((KnownColor)(Enum.Parse(typeof(KnownColor), _trendSetting.SeriesInteriorColor))), Color.Black });
                }
                catch { }
            }
            chartControlTrend.PrimaryXAxis.Title = xAxisLabel;
            chartControlTrend.PrimaryYAxis.Title = yAxisLabel;
            chartControlTrend.Font = this.Font;
            chartControlTrend.Legend.Visible = false;
            // Each point's symbol and tooltip are set through PrepareStyle rather than stored on
            // the series.
            isolatedSeries.PrepareStyle += new ChartPrepareStyleInfoHandler(ChartControlSeries_PrepareStyle);
            chartControlTrend.Model.Series.Add(isolatedSeries);
            chartControlTrend.ShowToolTips = true;

            // The unit lists for each axis come from the unit type of its model unit, so the
            // combos only offer units of the same kind.
            LRRUOMs standardUOMsX = BELLATORModel.ChildModel.GetUOMsFromUOMTypeID(recordedUOMIDX);
            LRRUOMs standardUOMsY = BELLATORModel.ChildModel.GetUOMsFromUOMTypeID(recordedUOMIDY);
            // Assigning DataSource and SelectedValue can raise SelectedIndexChanged. _allowUOMChange
            // is cleared first, so these events do not rebuild the series that was just plotted in
            // the standard unit.
            _allowUOMChange = false;
            comboBoxXUOM.DataSource = standardUOMsX;
            comboBoxXUOM.DisplayMember = "Name";
            comboBoxXUOM.ValueMember = "ID";
            try
            {
                // Selecting the locale unit can throw if it is not among the listed values; the
                // catch leaves the combo's default selection while _currentUOMX still records the
                // unit the data was converted to.
                comboBoxXUOM.SelectedValue = StandardUOMX;
            }
            catch { }
            _currentUOMX = StandardUOMX;

            comboBoxYUOM.DataSource = standardUOMsY;
            comboBoxYUOM.DisplayMember = "Name";
            comboBoxYUOM.ValueMember = "ID";
            try
            {
                comboBoxYUOM.SelectedValue = StandardUOMY;
            }
            catch { }
            _currentUOMY = StandardUOMY;

            // Re-enabled only after both current units match the plotted data, so later user
            // selections convert from the right unit.
            _allowUOMChange = true;
        }

        /// <summary>
        /// Called for each point as it is drawn; the symbol settings come from the shared trend
        /// setting, so every point looks the same.
        /// </summary>
        protected void ChartControlSeries_PrepareStyle(object sender, ChartPrepareStyleInfoEventArgs args)
        {
            ChartSeries currentSeries = sender as ChartSeries;
            int index = chartControlTrend.Model.Series.IndexOf(currentSeries);
            TrendSetting tempTrendDef = _trendSetting;
            if (currentSeries != null)
            {
                // SymbolShape must name a ChartSymbolShape member; an unknown name makes
                // Enum.Parse throw.
                args.Style.Symbol.Shape = (ChartSymbolShape)Enum.Parse(typeof(ChartSymbolShape), tempTrendDef.SymbolShape);
                args.Style.Symbol.Size = new Size(5, 5);

                try
                {
                    // Symbol colour follows the same rule as the series interior: integer ARGB
                    // first, then a KnownColor name, else unchanged.
                    args.Style.Symbol.Color = Color.FromArgb(int.Parse(tempTrendDef.SymbolColor));
                }
                catch
                {
                    try
                    {
                        args.Style.Symbol.Color = Color.FromKnownColor((KnownColor)(Enum.Parse(typeof(KnownColor), tempTrendDef.SymbolColor)));
                    }
                    catch{ }
                }

                args.Style.DisplayShadow = true;
                try
                {
                    // args.Index is the point's position in the series; the tooltip shows X and
                    // the first Y value.
                    args.Style.ToolTip = "X: " + currentSeries.Points[args.Index].X + "\nY: " + currentSeries.Points[args.Index].YValues[0];
                }
                catch { }
                // Marks the style as supplied so the chart uses these settings for the point.
                args.Handled = true;
            }
        }

        /// <summary>
        /// Switches to windowed mode using the picker values and rebuilds from history; live points
        /// are then filtered to this window.
        /// </summary>
        private void buttonApply_Click(object sender, EventArgs e)
        {
            _isDateInitialized = true;
            _startTime = dateTimePicker1.Value;
            _endTime = dateTimePicker2.Value;

            InitTrend(_tempRows);
        }

        /// <summary>
        /// Restores show-all mode with the inverted range, so the rebuild widens it again to the
        /// plotted data.
        /// </summary>
        private void buttonShowAll_Click(object sender, EventArgs e)
        {
            _isDateInitialized = false;
            _startTime = DateTime.Now;
            _endTime = DateTime.Now.AddYears(-1500);

            InitTrend(_tempRows);
        }

        /// <summary>
        /// Converts the plotted X values from the last shown unit to the chosen one, then records
        /// the new unit. If ChangeUOM throws, the catch skips the update and _currentUOMX keeps the
        /// old unit.
        /// </summary>
        private void comboBoxXUOM_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                ChangeUOM(_currentUOMX, comboBoxXUOM.SelectedValue.ToString(), true);
                _currentUOMX = comboBoxXUOM.SelectedValue.ToString();
            }
            catch { }
        }

        private void comboBoxYUOM_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                ChangeUOM(_currentUOMY, comboBoxYUOM.SelectedValue.ToString(), false);
                _currentUOMY = comboBoxYUOM.SelectedValue.ToString();
            }
            catch { }
        }

        /// <summary>
        /// Converts the given uom value.
        /// </summary>
        private string ConvertUOM(string oldUOMValue, string newUOMValue, string propVal)
        {
            // Returns "" when the value is null or empty, or when the units differ and either one
            // is missing. Callers parse the result as a double, so "" makes them skip the point.
            string resultStr = "";
            if (propVal != null && propVal != "")
            {
                // Equal units return the value unchanged, so an empty locale unit on both sides
                // needs no conversion call.
                if (oldUOMValue == newUOMValue)
                {
                    resultStr = propVal;
                }
                else
                {
                    if (oldUOMValue != null && oldUOMValue != "" && newUOMValue != null && newUOMValue != "")
                    {
                        resultStr = UOMConversionUtility.ConvertUOM(oldUOMValue, newUOMValue, propVal, null);
                    }
                }
            }
            return resultStr;
        }

        /// <summary>
        /// To change the uom, We must clear the series first and add new series after clearing.
        /// </summary>
        private void ChangeUOM(string oldUOMValue, string newUOMValue, bool isXAxisUOMChanged)
        {
            // Does nothing while InitTrend is setting the combos; the series there is already
            // built in the unit being selected.
            if (_allowUOMChange)
            {
                // The existing series is read before Clear so its points can be copied; this
                // relies on InitTrend having added a series first.
                ChartSeries oldSeries = chartControlTrend.Model.Series[0];
                chartControlTrend.Model.Series.Clear();
                ChartSeries newSeries = chartControlTrend.Model.NewSeries("series 0");
                // Only the changed axis is converted and the other value is copied as is. A point
                // whose conversion comes back empty fails Double.Parse and is dropped from the new
                // series.
                for (int j = 0; j < oldSeries.Points.Count; j++)
                {
                    if (isXAxisUOMChanged)
                    {
                        try
                        {
                            // The X value is turned to text with ToString and parsed back after
                            // conversion, so its precision depends on the current culture's number
                            // format.
                            newSeries.Points.Add(Double.Parse(ConvertUOM(oldUOMValue, newUOMValue, oldSeries.Points[j].X.ToString())), oldSeries.Points[j].YValues[0]);
                        }
                        catch { }
                    }
                    else
                    {
                        try
                        {
                            newSeries.Points.Add(oldSeries.Points[j].X, Double.Parse(ConvertUOM(oldUOMValue, newUOMValue, oldSeries.Points[j].YValues[0].ToString())));
                        }
                        catch { }
                    }
                }

                // The rebuilt series gets the same type, colours and PrepareStyle handler as in
                // InitTrend, since a new series starts with default styling.
                newSeries.Type = (ChartSeriesType)Enum.Parse(typeof(ChartSeriesType), _trendSetting.SeriesType);
                newSeries.Text = newSeries.Name;

                try
                {
                    newSeries.Style.Interior = new BrushInfo(GradientStyle.Horizontal, new Color[] { Color.FromArgb(int.Parse(_trendSetting.SeriesInteriorColor)), Color.Black });
                }
                catch
                {
                    try
                    {
                        newSeries.Style.Interior = new BrushInfo(GradientStyle.Horizontal, new Color[] { Color.FromKnownColor((KnownColor)(Enum.Parse(typeof(KnownColor), _trendSetting.SeriesInteriorColor))), Color.Black });
                    }
                    catch { }
                }
                newSeries.PrepareStyle += new ChartPrepareStyleInfoHandler(ChartControlSeries_PrepareStyle);
                chartControlTrend.Model.Series.Add(newSeries);
            }
        }
        #endregion
    }
}
