/*
 * Shows one historian tag as a time chart of per-saved-set values read through a TuningHistorian,
 * and registers itself as a tabbed view through ILRRUIContainer. The constructor starts an
 * external progress indicator and opens the tuning historian, throwing if that fails. It then
 * fills the navigation combo from the static tag list and draws the first chart with LoadChart.
 * LoadChart fetches saved sets, either those in the picker window or all of them, plots one point
 * per set, and then pads the Y range and sizes the X interval to the form width. The navigation
 * bar and combo move _currentIndex and re-register the window under a new key through
 * HistTagChanged before reloading. The static tag list, the series type and the HistTrendsDialog
 * start/end times are shared by every open instance.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Diagnostics;
using System.ComponentModel;
using System.Windows.Forms;

using Syncfusion.Windows.Forms.Chart;
using Valnoria.Utils;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.Options.DBOptions;
using Valnoria.LightRidge.HistorianConnect;
using MessageDispatcher = Valnoria.Utils.MessageDispatcher;
using HeaderDispatcher = Valnoria.Utils.HeaderDispatcher;

namespace Valnoria.LightRidge.PEAdvisor
{
	/// <summary>
	/// Hosted as a tab view: HistTrends_Load writes to ParentTabPage without a null check, so the
	/// host must assign ParentTabPage before the form loads.
	/// </summary>
	public class HistTrends : System.Windows.Forms.Form , ILRRUIContainer
	{
        /// <summary>
        /// Static list of tag strings shared by all instances and walked by the navigation bar
        /// through _currentIndex. When it is null, or lacks the constructor's tag, the navigation
        /// bar is disposed.
        /// </summary>
        public static ArrayList _arrHistTags;

        private System.ComponentModel.IContainer components;
        private BELLATORApp _bellatorApp = null;

        private string _histTag = "";
        /// <summary>
        /// Also forced to true when the form's Tag contains the "HistTrend(All):" key prefix.
        /// </summary>
        private bool _showAllTrends = false; //true if history trends for all sets are required

        /// <summary>
        /// Set by the constructor when its tag is found in _arrHistTags; it decides whether the
        /// navigation bar survives, and is cleared after the first button update.
        /// </summary>
        bool _isTagPresent = false;
        /// <summary>
        /// True only while the constructor runs; LoadChart skips starting its own progress
        /// indicator then, because the constructor's indicator is still showing.
        /// </summary>
        bool _isFirstTime = true;

        /// <summary>
        /// Position of the displayed tag in _arrHistTags; _lastIndex keeps the position before a
        /// navigation click so HistTagChanged can go back if the target tag is already open
        /// elsewhere.
        /// </summary>
        int _currentIndex = 0;
        int _lastIndex    = 0;

        /// <summary>
        /// Static, so a type stored by Save applies to every chart loaded afterwards in any
        /// instance.
        /// </summary>
        public static ChartSeriesType _seriesType = ChartSeriesType.Line;


        private System.Windows.Forms.TabPage _parentTabPage = null;
        private System.Windows.Forms.TabControl _parentTabControl = null;

        private System.Windows.Forms.DateTimePicker dateTimePickerStart;
        private System.Windows.Forms.DateTimePicker dateTimePickerEnd;
        private System.Windows.Forms.Label labelStartTime;
        private System.Windows.Forms.Label labelEndTime;
        private Syncfusion.Windows.Forms.Chart.ChartControl chartControlTrends;
        private System.Windows.Forms.Button buttonReload;

		/// <summary>
		/// Created only when an active tuning DB exists; otherwise the constructor throws, so
		/// LoadChart can use it without a null check.
		/// </summary>
		private TuningHistorian _tuningHistorian = null;
        private System.Windows.Forms.Panel panelDateTimeContainer;
        private System.Windows.Forms.Panel panelDateTime;
        /// <summary>
        /// Span between the pickers, set by LoadChart and reused by the resize and axis-label
        /// handlers; it stays zero until a LoadChart call reaches that step.
        /// </summary>
        private TimeSpan _ts;
        private Syncfusion.Windows.Forms.Tools.XPMenus.ChildFrameBarManager childFrameBarManager1;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItem1;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItem2;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItem3;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItem4;
        private Syncfusion.Windows.Forms.Tools.XPMenus.Bar bar1;
        private Syncfusion.Windows.Forms.Tools.XPMenus.ComboBoxBarItem comboBoxBarItem1;


        /// <summary>
        /// Any failure to open the tuning historian ends in a bare Exception, so callers must catch
        /// it; chart-loading failures, by contrast, are swallowed and leave an empty chart.
        /// </summary>
        public HistTrends(string histTag, bool showAllTrends)
		{
            _showAllTrends = showAllTrends;
            // The application object is read from AppDomain data and dereferenced on the next
            // lines, so it must be stored under "AppObject" before this form is created.
            _bellatorApp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;

            // External progress window started from the application folder; each exit path of the
            // constructor kills it, with kill errors ignored.
            Process progInd = new Process();
            progInd.StartInfo.WorkingDirectory = _bellatorApp.AppPath;
            progInd.StartInfo.FileName = "ProgressIndicator.exe";
            progInd.StartInfo.Arguments = "\"" + Text + "\"";
            progInd.Start();
            progInd.Refresh();

			InitializeComponent();

            // Centers the date panel across the form width and within the container height,
            // clamping negatives to 0. Example: width 800 and panel 474 give x = 163; container 32
            // and panel 80 give (32-80)/2 = -24, so y = 0.
            panelDateTime.Location = new Point( ( Width - panelDateTime.Width)  / 2 > 0 ? ( Width - panelDateTime.Width)  / 2 : 0,
                                                ( panelDateTimeContainer.Height - panelDateTime.Height ) / 2 > 0 ? (panelDateTimeContainer.Height - panelDateTime.Height ) / 2 : 0);

			// Hooked before any data is loaded so the first draw already uses the span-dependent
			// label format.
			chartControlTrends.ChartFormatAxisLabel +=new ChartFormatAxisLabelEventHandler(chartControlTrends_ChartFormatAxisLabelEventHandler);

            _histTag = histTag;

            DBInfo dbInfo = _bellatorApp.GetOptions().TuningConnectionObj.GetActiveTuningDBInfo();

            // No active tuning DB, a throw from Initialize, or Initialized staying false all end
            // the same way: the indicator is killed and an Exception is thrown.
            if (dbInfo != null)
            {
                _tuningHistorian = new TuningHistorian();
                try
                {
                    _tuningHistorian.Initialize(dbInfo); //this is required to find the pid values
                    if (!_tuningHistorian.Initialized)
                    {
                        try
                        {
                            progInd.Kill();
                        }
                        catch { }
                        // This throw is caught by the enclosing catch, which also reactivates the
                        // main frame before rethrowing a new Exception.
                        throw new Exception();
                    }
                }
                catch
                {
                    try
                    {
                        progInd.Kill();
                    }
                    catch { }
                    _bellatorApp.MainFrame.Activate();
                    throw new Exception();
                }
            }
            else
            {
                progInd.Kill();
                throw new Exception();
            }

            InitializeChartAppearance();
			// Clears the designer's default series so only series built by LoadChart appear.
			chartControlTrends.Model.Series.Clear();

            Resize += new EventHandler(HistTrends_Resize);
            Text = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_HISTTREND") + _histTag;

            // Fills the combo with every tag and records where the requested tag sits. IndexOf
            // returns the first match, so with duplicate tags _currentIndex points at the first
            // copy.
            if (_arrHistTags != null)
            {
                foreach (string tag in _arrHistTags)
                { 
                    comboBoxBarItem1.ChoiceList.Add(tag);//populates the combobox
                    if (tag.Equals(histTag))
                    { 
                        _currentIndex = _arrHistTags.IndexOf(tag);  
                        _isTagPresent = true;//the passed histtag is present in the indices of the arraylist containing item-histtags
                        comboBoxBarItem1.TextBoxValue = histTag;
                    }
                }
            }

            // Without the tag in the list the bar manager is disposed, so navigation is available
            // only for tags from _arrHistTags.
            if(!_isTagPresent)
                childFrameBarManager1.Dispose();

            FormClosed += new FormClosedEventHandler(HistTrends_FormClosed);

            // The "HistTrend(All):" prefix is the key format HistTagChanged assigns to Tag for
            // all-sets windows.
            if (Tag.ToString().IndexOf("HistTrend(All):") != -1)
                _showAllTrends = true;

            _bellatorApp.MainFrame.Activate();

            // Time-window mode restores the pickers from the static dialog times. All-sets mode
            // hides the date panel because LoadChart derives the pickers from the data.
            if (!_showAllTrends)
            {
                dateTimePickerStart.Value = HistTrendsDialog.startTime;
                dateTimePickerEnd.Value = HistTrendsDialog.endTime;
                Text = "Hist Trend: " + _histTag; //using fixed string as it is for internal use and to maintain view generic defination consistency
            }
            else
            {
                panelDateTimeContainer.Dock = DockStyle.None;
                panelDateTimeContainer.Hide();
                Text = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_HISTTRENDTUNING") + _histTag;
            }

            // A failed first load is swallowed after killing the indicator, so the form still
            // opens with an empty chart.
            try
            {
                LoadChart();
                if (_isTagPresent)
                {
                    // Called only when the tag was found, which also means _arrHistTags is not
                    // null for its Count check.
                    EnableDisableBarItems();
                    _isTagPresent = false;
                }
                progInd.Kill();
            }
            catch
            {
                try
                {
                    progInd.Kill();
                }
                catch { }
            }

            // From here on LoadChart starts its own progress indicator for each reload.
            _isFirstTime = false;
		}

        /// <summary>
        /// components also owns childFrameBarManager1, which InitializeComponent creates with that
        /// container.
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

        /// <summary>
        /// Designer-built layout: chart filling the form, date panel docked on top, and a
        /// navigation bar of First, Prev, tag combo, Next and Last. The reload button is 0x0 but is
        /// the AcceptButton, so Enter reloads the chart.
        /// </summary>
        private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(HistTrends));
            this.chartControlTrends = new Syncfusion.Windows.Forms.Chart.ChartControl();
            this.dateTimePickerStart = new System.Windows.Forms.DateTimePicker();
            this.dateTimePickerEnd = new System.Windows.Forms.DateTimePicker();
            this.buttonReload = new System.Windows.Forms.Button();
            this.labelStartTime = new System.Windows.Forms.Label();
            this.labelEndTime = new System.Windows.Forms.Label();
            this.panelDateTimeContainer = new System.Windows.Forms.Panel();
            this.panelDateTime = new System.Windows.Forms.Panel();
            this.childFrameBarManager1 = new Syncfusion.Windows.Forms.Tools.XPMenus.ChildFrameBarManager(this.components, this);
            this.bar1 = new Syncfusion.Windows.Forms.Tools.XPMenus.Bar(this.childFrameBarManager1, "Navigation");
            this.barItem1 = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barItem2 = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.comboBoxBarItem1 = new Syncfusion.Windows.Forms.Tools.XPMenus.ComboBoxBarItem();
            this.barItem3 = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barItem4 = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.panelDateTimeContainer.SuspendLayout();
            this.panelDateTime.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.childFrameBarManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // chartControlTrends
            // 
            this.chartControlTrends.ColumnWidthMode = Syncfusion.Windows.Forms.Chart.ChartColumnWidthMode.Series;
            this.chartControlTrends.Controls.Add(this.chartControlTrends.Legend);
            this.chartControlTrends.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chartControlTrends.EnableYZooming = true;
            this.chartControlTrends.KeyZoom = true;
            this.chartControlTrends.Legend.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.chartControlTrends.Legend.Location = new System.Drawing.Point(706, 218);
            this.chartControlTrends.Legend.Name = "";
            this.chartControlTrends.Legend.Size = new System.Drawing.Size(76, 28);
            this.chartControlTrends.Legend.TabIndex = 3;
            this.chartControlTrends.Location = new System.Drawing.Point(0, 32);
            this.chartControlTrends.Name = "chartControlTrends";
            this.chartControlTrends.PrimaryXAxis.SmartDateZoomDayLevelLabelFormat = "g";
            this.chartControlTrends.PrimaryXAxis.SmartDateZoomMonthLevelLabelFormat = "m";
            this.chartControlTrends.PrimaryYAxis.SmartDateZoomDayLevelLabelFormat = "g";
            this.chartControlTrends.PrimaryYAxis.SmartDateZoomMonthLevelLabelFormat = "m";
            this.chartControlTrends.Size = new System.Drawing.Size(792, 454);
            this.chartControlTrends.Spacing = 10F;
            this.chartControlTrends.TabIndex = 0;
            this.chartControlTrends.Tag = "";
            this.chartControlTrends.Tilt = 30F;
            this.chartControlTrends.ToolBar.Location = new System.Drawing.Point(26, 26);
            this.chartControlTrends.ZoomFactorX = 1;
            this.chartControlTrends.ZoomFactorY = 1;
            this.chartControlTrends.ZoomOutIncrement = 1.5;
            // 
            // dateTimePickerStart
            // 
            this.dateTimePickerStart.CustomFormat = "dd-MMM-yyyy HH:mm:ss";
            this.dateTimePickerStart.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerStart.Location = new System.Drawing.Point(72, 8);
            this.dateTimePickerStart.Name = "dateTimePickerStart";
            this.dateTimePickerStart.Size = new System.Drawing.Size(152, 20);
            this.dateTimePickerStart.TabIndex = 1;
            // 
            // dateTimePickerEnd
            // 
            this.dateTimePickerEnd.CustomFormat = "dd-MMM-yyyy HH:mm:ss";
            this.dateTimePickerEnd.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerEnd.Location = new System.Drawing.Point(312, 8);
            this.dateTimePickerEnd.Name = "dateTimePickerEnd";
            this.dateTimePickerEnd.Size = new System.Drawing.Size(152, 20);
            this.dateTimePickerEnd.TabIndex = 2;
            // 
            // buttonReload
            // 
            this.buttonReload.Location = new System.Drawing.Point(280, 32);
            this.buttonReload.Name = "buttonReload";
            this.buttonReload.Size = new System.Drawing.Size(0, 0);
            this.buttonReload.TabIndex = 3;
            this.buttonReload.Tag = "SID_RELOAD";
            this.buttonReload.Click += new System.EventHandler(this.buttonReload_Click);
            // 
            // labelStartTime
            // 
            this.labelStartTime.Location = new System.Drawing.Point(8, 8);
            this.labelStartTime.Name = "labelStartTime";
            this.labelStartTime.Size = new System.Drawing.Size(64, 23);
            this.labelStartTime.TabIndex = 4;
            this.labelStartTime.Tag = "SID_STARTTIME";
            // 
            // labelEndTime
            // 
            this.labelEndTime.Location = new System.Drawing.Point(248, 8);
            this.labelEndTime.Name = "labelEndTime";
            this.labelEndTime.Size = new System.Drawing.Size(64, 23);
            this.labelEndTime.TabIndex = 5;
            this.labelEndTime.Tag = "SID_ENDTIME";
            // 
            // panelDateTimeContainer
            // 
            this.panelDateTimeContainer.Controls.Add(this.panelDateTime);
            this.panelDateTimeContainer.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelDateTimeContainer.Location = new System.Drawing.Point(0, 0);
            this.panelDateTimeContainer.Name = "panelDateTimeContainer";
            this.panelDateTimeContainer.Size = new System.Drawing.Size(792, 32);
            this.panelDateTimeContainer.TabIndex = 6;
            // 
            // panelDateTime
            // 
            this.panelDateTime.Controls.Add(this.dateTimePickerStart);
            this.panelDateTime.Controls.Add(this.buttonReload);
            this.panelDateTime.Controls.Add(this.labelEndTime);
            this.panelDateTime.Controls.Add(this.labelStartTime);
            this.panelDateTime.Controls.Add(this.dateTimePickerEnd);
            this.panelDateTime.Location = new System.Drawing.Point(192, 0);
            this.panelDateTime.Name = "panelDateTime";
            this.panelDateTime.Size = new System.Drawing.Size(474, 80);
            this.panelDateTime.TabIndex = 6;
            // 
            // childFrameBarManager1
            // 
            this.childFrameBarManager1.BarPositionInfo = ((System.IO.MemoryStream)(resources.GetObject("childFrameBarManager1.BarPositionInfo")));
            this.childFrameBarManager1.Bars.Add(this.bar1);
            this.childFrameBarManager1.Categories.Add("Navigation");
            this.childFrameBarManager1.CurrentBaseFormType = "";
            this.childFrameBarManager1.DisabledImageList = null;
            this.childFrameBarManager1.DisabledLargeImageList = null;
            this.childFrameBarManager1.Form = this;
            this.childFrameBarManager1.ImageList = null;
            this.childFrameBarManager1.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
            this.barItem1,
            this.barItem2,
            this.barItem3,
            this.barItem4,
            this.comboBoxBarItem1});
            this.childFrameBarManager1.LargeImageList = null;
            this.childFrameBarManager1.Style = Syncfusion.Windows.Forms.VisualStyle.Office2003;
            // 
            // bar1
            // 
            this.bar1.AllowCustomizing = false;
            this.bar1.BarName = "Navigation";
            this.bar1.Caption = "Navigation";
            this.bar1.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
            this.barItem1,
            this.barItem2,
            this.comboBoxBarItem1,
            this.barItem3,
            this.barItem4});
            this.bar1.Manager = this.childFrameBarManager1;
            // 
            // barItem1
            // 
            this.barItem1.CategoryIndex = 0;
            this.barItem1.ID = "First";
            this.barItem1.Text = "<< First";
            this.barItem1.Click += new System.EventHandler(this.barItem1_Click);
            // 
            // barItem2
            // 
            this.barItem2.CategoryIndex = 0;
            this.barItem2.ID = "Prev";
            this.barItem2.Text = "< Prev";
            this.barItem2.Click += new System.EventHandler(this.barItem2_Click);
            // 
            // comboBoxBarItem1
            // 
            this.comboBoxBarItem1.CategoryIndex = 0;
            this.comboBoxBarItem1.ID = "HistTag";
            this.comboBoxBarItem1.MinWidth = 150;
            this.comboBoxBarItem1.Text = "HistTag";
            this.comboBoxBarItem1.Click += new System.EventHandler(this.comboBoxBarItem1_Click);
            // 
            // barItem3
            // 
            this.barItem3.CategoryIndex = 0;
            this.barItem3.ID = "Next";
            this.barItem3.Text = "Next >";
            this.barItem3.Click += new System.EventHandler(this.barItem3_Click);
            // 
            // barItem4
            // 
            this.barItem4.CategoryIndex = 0;
            this.barItem4.ID = "Last";
            this.barItem4.Text = "Last >>";
            this.barItem4.Click += new System.EventHandler(this.barItem4_Click);
            // 
            // HistTrends
            // 
            this.AcceptButton = this.buttonReload;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(792, 486);
            this.Controls.Add(this.chartControlTrends);
            this.Controls.Add(this.panelDateTimeContainer);
            this.MinimumSize = new System.Drawing.Size(500, 0);
            this.Name = "HistTrends";
            this.Tag = "SID_HISTTRENDS";
            this.Text = "Hist Trend";
            this.Load += new System.EventHandler(this.HistTrends_Load);
            this.panelDateTimeContainer.ResumeLayout(false);
            this.panelDateTime.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.childFrameBarManager1)).EndInit();
            this.ResumeLayout(false);

		}

        /// <summary>
        /// Reads saved sets and historian points and rebuilds the single series, chart title, axis
        /// title, Y range and X interval. A failed historian query kills the indicator and
        /// rethrows; a later failure is swallowed and leaves whatever was already drawn.
        /// </summary>
        private void LoadChart()
        {
            if (!_showAllTrends)
            {
                // In time-window mode an empty or reversed window is rejected before any query;
                // all-sets mode skips this because the pickers are filled from the data.
                if (dateTimePickerStart.Value >= dateTimePickerEnd.Value)
                {
                    MessageBox.Show(this, "End time is less than or equal to the start time!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }

            // The Process object always exists, but it is started and killed only under the same
            // !_isFirstTime condition.
            Process progInd = new Process();
            if (!_isFirstTime)
            {
                progInd.StartInfo.WorkingDirectory = _bellatorApp.AppPath;
                progInd.StartInfo.FileName = "ProgressIndicator.exe";
                progInd.StartInfo.Arguments = "\"" + Text + "\"";
                progInd.Start();
                progInd.Refresh();
            }

            BELLATORHistSavedSets hss = null;
            try
            {
                if (_showAllTrends)
                {
                    hss = _tuningHistorian.GetSavedSets();
                    _tuningHistorian.PrepareCollection(_histTag);
                }
                else
                {
                    // Both the saved-set query and the point collection get the same window
                    // strings, formatted with SymConverter.Culture.
                    string startTime = dateTimePickerStart.Value.ToString(SymConverter.Culture);
                    string endTime = dateTimePickerEnd.Value.ToString(SymConverter.Culture);
                    hss = _tuningHistorian.GetSavedSets(startTime, endTime);
                    _tuningHistorian.PrepareCollection(startTime, endTime, _histTag);
                }
            }
            catch
            {
                // The rethrow reaches the constructor, buttonReload_Click or Refresh, and each of
                // them catches it.
                try
                {
                    if (!_isFirstTime)
                        progInd.Kill();
                }
                catch { }
                throw;
            }

            // Seeded at opposite extremes so the first parsed value sets both min and max.
            double max = double.MinValue, min = double.MaxValue;
		    try
		    {
                chartControlTrends.Model.Series.Clear();
                ChartSeries series = chartControlTrends.Model.NewSeries("Series 0");
                // Local flag that marks the first saved set in all-sets mode; it is separate from
                // the _isFirstTime field.
                bool isFirstTime = true;

                foreach (BELLATORHistSavedSet hs in hss)
                {
                    try
                    {
                        // All-sets mode stretches the pickers to cover the data: start only moves
                        // earlier, and end starts at the first set's time plus 10 s and only moves
                        // later. Example: sets at 10:00, 09:00 and 11:00 give start 09:00 (if the
                        // picker was later) and end 11:00.
                        if (_showAllTrends)
                        {
                            DateTime startTime = hs.StartTime;
                            if (dateTimePickerStart.Value > startTime)
                            {
                                dateTimePickerStart.Value = startTime;
                            }
                            if (isFirstTime)
                            {
                                dateTimePickerEnd.Value = startTime.AddSeconds(10);
                                isFirstTime = false;
                            }
                            else if (dateTimePickerEnd.Value < startTime)
                            {
                                dateTimePickerEnd.Value = startTime;
                            }
                        }

                        double dValue;
                        // Sets whose point text is not a number are skipped; this TryParse
                        // overload uses the current culture.
                        if (!Double.TryParse(_tuningHistorian.GetPoint(hs.ID), out dValue))
                        {
                            continue;
                        }

                        // Only YValues[0] feeds the range and the tooltip; the second value is a
                        // constant 1.0.
                        double[] yVals = { dValue, 1.0 };

                        if (min > yVals[0])
                        {
                            min = yVals[0];
                        }
                        if (max < yVals[0])
                        {
                            max = yVals[0];
                        }

                        series.Points.Add(hs.StartTime, yVals);
                    }
                    catch { }
                }

                series.Type = _seriesType;
		        series.Text = series.Name;
                series.PrepareStyle += new ChartPrepareStyleInfoHandler(ChartControlSeries_PrepareStyle);
		        chartControlTrends.Series.Add(series);

                if (!_showAllTrends)
                {
                    // Written back to the statics so the next time-window trend opens on the same
                    // window.
                    HistTrendsDialog.startTime = dateTimePickerStart.Value;
                    HistTrendsDialog.endTime = dateTimePickerEnd.Value;
                }

                BELLATORHistData hd = new BELLATORHistData();
                // Tag description and unit are read by direct WHERE clauses; quotes in the tag are
                // doubled before it goes into the literal.
                _bellatorApp.DBManagerObj.PopulateObject(hd, typeof(BELLATORHistData), " WHERE HistTag='" + (_histTag ?? "").Replace("'", "''") + "'");
                LRRUOM uom = new LRRUOM();
                _bellatorApp.DBManagerObj.PopulateObject(uom, typeof(LRRUOM), " WHERE ID='" + hd.HistUnits + "'");

                // The title is the tag, then the general and hist descriptions, each added with a
                // comma only when it is not blank.
                chartControlTrends.Text = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_HISTAG") + _histTag;
                if (hd.GeneralDesc != null)
                    if(hd.GeneralDesc.Trim() != "")
						chartControlTrends.Text += "," + HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_GENERAL_DESC") + hd.GeneralDesc.Trim();
                if (hd.HistDesc != null)
                    if (hd.HistDesc.Trim() != "")
                        chartControlTrends.Text += "," + HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_HISTDESC") + hd.HistDesc.Trim();

                // Axes[1] gets the localized value title, with the unit name in parentheses when
                // it is set.
                chartControlTrends.Axes[1].Title = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_AVERAGEVALEFORPERIODENTERD");
                if (uom.Name != null)
                    if(uom.Name.Trim() != "")
						chartControlTrends.Axes[1].Title += " (" + uom.Name.Trim() + ")";

                // Runs only with at least two distinct values; with none, one, or all equal, the Y
                // range is left as it was. Example: 1.00..1.03 (diff under 0.05) widens to
                // 0.99..1.04, then pads 0.01 each side to 0.98..1.05 with a step of 0.007.
                // Example: 0..100 pads by 10 to -10..110 with a step of 12.
                if (max > min)
                {
                    double diff = max - min;
                    double addSub = 0.01;
                    if (diff < 0.05)
                    {
                        min -= 0.01;
                        max += 0.01;
                    }
                    else
                    {
                        addSub = diff / 10d;
                    }
                    double p = max + addSub;
                    double q = min - addSub;

                    chartControlTrends.PrimaryYAxis.RangeType = ChartAxisRangeType.Set;
                    chartControlTrends.PrimaryYAxis.PreferZero = true;
                    chartControlTrends.PrimaryYAxis.Range = new MinMaxInfo(q, p, (p - q) / 10);
                }

            _ts = dateTimePickerEnd.Value - dateTimePickerStart.Value;

                            // The span in days is scaled by the screen-to-axis width ratio; under
                            // 17 gives the finer 4.5 interval factor, and otherwise 2.25 is used.
                            // Example: screen 1920, form 800 and axis 700 give about 1.56 per day,
                            // so spans under about 10.9 days are treated as short. The interval is
                            // never below 1 ms.
                            if (_ts.TotalDays * 1152 *
                            (Screen.PrimaryScreen.Bounds.Width - (Width - this.chartControlTrends.PrimaryXAxis.Size.Width)) / (this.chartControlTrends.PrimaryXAxis.Size.Width * Screen.PrimaryScreen.Bounds.Width)
                        < 17)
                            chartControlTrends.PrimaryXAxis.DateTimeRange = new ChartDateTimeRange(dateTimePickerStart.Value, dateTimePickerEnd.Value, 
                                Math.Max(_ts.TotalMilliseconds * 4.5 * 1152 *
                                    (Screen.PrimaryScreen.Bounds.Width - (Width - this.chartControlTrends.PrimaryXAxis.Size.Width)) / (48000 * Screen.PrimaryScreen.Bounds.Width * this.chartControlTrends.PrimaryXAxis.Size.Width), 1),
                                ChartDateTimeIntervalType.Millisecond);
                            else
                            chartControlTrends.PrimaryXAxis.DateTimeRange = new ChartDateTimeRange(dateTimePickerStart.Value, dateTimePickerEnd.Value, 
                                Math.Max(_ts.TotalMilliseconds * 2.25 * 1152 *
                                    (Screen.PrimaryScreen.Bounds.Width - (Width - this.chartControlTrends.PrimaryXAxis.Size.Width)) / (48000 * Screen.PrimaryScreen.Bounds.Width * this.chartControlTrends.PrimaryXAxis.Size.Width), 1),
                                ChartDateTimeIntervalType.Millisecond);
            // Tooltips show the per-point text set in ChartControlSeries_PrepareStyle; the legend
            // is hidden since there is only one series.
            chartControlTrends.ShowToolTips = true;
			chartControlTrends.Legend.Visible =false;
		    }
		    catch { }
            try
            {
                // Runs after the swallowed chart errors as well, so the indicator is killed on
                // every non-throwing path.
                if (!_isFirstTime)
                    progInd.Kill();
            }
            catch { }
        }

        /// <summary>
        /// Called once in the constructor, before any series exists: DateTime X axis,
        /// semi-transparent red grid lines, and the picker's font on chart and axes.
        /// </summary>
        protected void InitializeChartAppearance()
        {
			chartControlTrends.PrimaryXAxis.ValueType = Syncfusion.Windows.Forms.Chart.ChartValueType.DateTime;
            chartControlTrends.PrimaryXAxis.GridLineType.ForeColor = Color.FromArgb(100,255,0,0);
            chartControlTrends.PrimaryYAxis.GridLineType.ForeColor = Color.FromArgb(100,255,0,0);

            chartControlTrends.Font = dateTimePickerStart.Font;
            chartControlTrends.PrimaryXAxis.Font = dateTimePickerStart.Font;
            chartControlTrends.PrimaryYAxis.Font = dateTimePickerStart.Font;

        }

        /// <summary>
        /// On close, the window stored under the integer HIST_TRENDS view key, if any, is brought
        /// back to the front.
        /// </summary>
        private void HistTrends_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
            if(_bellatorApp.LRRUIManagerObj._windowStore.ContainsKey((int)BELLATORView.HIST_TRENDS))
                (_bellatorApp.LRRUIManagerObj._windowStore[(int)BELLATORView.HIST_TRENDS] as Form).Activate();
        }

		/// <summary>
		/// Reached by the Enter key through AcceptButton; load errors are swallowed.
		/// </summary>
		private void buttonReload_Click(object sender, System.EventArgs e)
		{
			try
			{
                LoadChart();
			}
            catch { }
		}

        /// <summary>
        /// Uses the _ts saved by the last LoadChart, not the current picker difference, so the
        /// interval tracks the last loaded span while the pickers bound the range.
        /// </summary>
        private void HistTrends_Resize(object sender, EventArgs e)
        {
            try
            {
                panelDateTime.Location = new Point((Width - panelDateTime.Width) / 2 > 0 ? (Width - panelDateTime.Width) / 2 : 0,
                                                    (panelDateTimeContainer.Height - panelDateTime.Height) / 2 > 0 ? (panelDateTimeContainer.Height - panelDateTime.Height) / 2 : 0);
                // Skipped for an empty or reversed window, for which LoadChart would have refused
                // to load.
                if (dateTimePickerStart.Value < dateTimePickerEnd.Value)
                {

                        if (_ts.TotalDays * 1152 *
                            (Screen.PrimaryScreen.Bounds.Width - (Width - this.chartControlTrends.PrimaryXAxis.Size.Width)) / (this.chartControlTrends.PrimaryXAxis.Size.Width * Screen.PrimaryScreen.Bounds.Width)
                        < 17)
                        chartControlTrends.PrimaryXAxis.DateTimeRange = new ChartDateTimeRange(dateTimePickerStart.Value, dateTimePickerEnd.Value,
                            Math.Max(_ts.TotalMilliseconds * 4.5 * 1152 *
                                (Screen.PrimaryScreen.Bounds.Width - (Width - this.chartControlTrends.PrimaryXAxis.Size.Width)) / (48000 * Screen.PrimaryScreen.Bounds.Width * this.chartControlTrends.PrimaryXAxis.Size.Width), 1),
                            ChartDateTimeIntervalType.Millisecond);
                    else
                        chartControlTrends.PrimaryXAxis.DateTimeRange = new ChartDateTimeRange(dateTimePickerStart.Value, dateTimePickerEnd.Value,
                            Math.Max(_ts.TotalMilliseconds * 2.25 * 1152 *
                                (Screen.PrimaryScreen.Bounds.Width - (Width - this.chartControlTrends.PrimaryXAxis.Size.Width)) / (48000 * Screen.PrimaryScreen.Bounds.Width * this.chartControlTrends.PrimaryXAxis.Size.Width), 1),
                            ChartDateTimeIntervalType.Millisecond);
                }
            }
            catch { }
        }

		private void chartControlTrends_ChartFormatAxisLabelEventHandler(object sender, ChartFormatAxisLabelEventArgs args)
		{
			if(args.IsAxisPrimary && args.AxisOrientation == ChartOrientation.Horizontal)
			{
                // Same short-span test as LoadChart, so labels include the time exactly when the
                // finer interval is in use; keep both in step when changing either.
                if (_ts.TotalDays * 1152 *
                    (Screen.PrimaryScreen.Bounds.Width - (Width - this.chartControlTrends.PrimaryXAxis.Size.Width)) / (this.chartControlTrends.PrimaryXAxis.Size.Width * Screen.PrimaryScreen.Bounds.Width)
                    < 17)
                    args.Label = args.ValueAsDate.ToString("M/d/yy HH:mm:ss");
                else
                    args.Label = args.ValueAsDate.ToString("M/d/yy");
				args.Handled = true;
			}
		}

		//This event occurs when each series prepares to draw.
		protected void ChartControlSeries_PrepareStyle(object sender,ChartPrepareStyleInfoEventArgs args)
		{
			// Every drawn point gets a 5x5 dark cyan diamond with a shadow, and a tooltip of its
			// start time and first Y value.
			ChartSeries series = sender as ChartSeries;

			if( series != null)
			{				
				args.Style.Symbol.Shape = ChartSymbolShape.Diamond;
				args.Style . Symbol . Size = new System.Drawing.Size( 5,5 );
				args.Style . Symbol . Color = Color.DarkCyan;				
				args.Style.DisplayShadow = true;	
				args.Style.ToolTip = "Start Time: " + series.Points[args.Index].DateX.ToString(SymConverter.Culture) + "\nAverage Value: " + series.Points[args.Index].YValues[0];
			    args.Handled = true;
			}
		}



        #region ILRRUIContainer Members
        /// <summary>
        /// Implements refresh on the form
        /// </summary>
        public void Refresh()
        {
			try
			{
				// Also called by another instance's HistTagChanged when the requested tag is
				// already open here.
				LoadChart();
			}
            catch { }

        }

        /// <summary>
        /// Save the chart's type- line, spline, etc.
        /// </summary>
        public void Save()
        {
            // Stores the chart's current series type in the static field only when it differs; if
            // it is unchanged, or there is no series, the "no data saved" message is shown
            // instead.
            if (chartControlTrends.Series.Count > 0)
            {
                if (_seriesType != chartControlTrends.Series[0].Type)
                {
                    _seriesType = chartControlTrends.Series[0].Type;
                    MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_SAVEDINFO", true);
                    return;
                }
            }
            
            MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_NODATASAVED", true);
        }

        /// <summary>
        /// Restricted functions
        /// </summary>
        public void CopyMasterProperties()
        {
            return;
        }

        public void Paste()
        {
            return;
        }

        public void Copy()
        {
            return;
        }

        public void Print()
        {
            return;
        }

        public void PrintPreview()
        {
            return;
        }

        public void PageSetup()
        {
            return;
        }

        public void Undo()
        {
            return;
        }

        public void Delete()
        {
            return;
        }

        public void ArrangeColumns()
        {
            return;
        }

        public void ClearFilter()
        {
            return;
        }

        public void InsertNewRows()
        {
            return;
        }

        public void ImportToExcel()
        {
            return;
        }

        public void Export()
        {
            return;
        }
        public void SelectionPaste()
        {
            return;
        }

        public void RightLevel()
        {
            return;
        }

        public void LeftLevel()
        {
            return;
        }

        public void UpLevel()
        {
            return;
        }


        public void DownLevel()
        {
            return;
        }

        public void ClearSort()
        {
            return;
        }

        public void CopyUOMTypes()
        {
            return;
        }

        public void ShowPropertyList()
        {
            return;
        }

        public void ShowComponentList()
        {
            return;
        }

        public void LeftColMovement()
        { 
            return; 
        }

        public void RightColMovement()
        {
            return;
        }

        public bool SupportsMasterPropertiesCopy()
        {
            return false;
        }

        public bool SupportsCopy()
        {
            return false;
        }

        public bool SupportsPaste()
        {
            return false;
        }

        public bool SupportsExport()
        {
            return false;
        }

        public bool SupportsSave()
        {
            // Save only persists the series type into the static _seriesType.
            return true;//to save the type of hist trend
        }

        public bool SupportsRefresh()
        {
            return true;
        }

        public bool SupportsDelete()
        {
            return false;
        }

        public bool SupportsPrint()
        {
            return false;
        }

        public bool SupportsArrangeColumns()
        {
            return false;
        }

        public bool SupportsClearFilter()
        {
            return false;
        }

        public bool SupportsInsertNewRows()
        {
            return false;
        }

        public bool SupportsImportToExcel()
        {
            return false;
        }

        public bool SupportsSelectionPaste()
        {
            return false;
        }

        public bool SupportsLevel()
        {
            return false;
        }

        public bool SupportsClearSort()
        {
            return false;
        }

        public bool SupportsCopyUOMTypes()
        {
            return false;
        }

        public bool SupportsResultsFilter()
        {
            return false;
        }

        public bool SupportsPageSetup()
        {
            return false;
        }

        public bool SupportsUndo()
        {
            return false;
        }
            
        /// <summary>
        /// This works for capture of the tab control and the tab page where this control is addef so when the form is closed it
        /// can removed itself from the tab control
        /// </summary>
        public TabControl ParentTabControl
        {
            get { return _parentTabControl; }
            set { _parentTabControl = value; } 
        }


        /// <summary>
        /// This works for the tab page where this control is added so when the form is closed it
        /// can tree view node for this
        /// </summary>
        public TabPage ParentTabPage
        {
            get { return _parentTabPage; }
            set { _parentTabPage = value; }
        }

        public void OpenCompositeView()
        {
            return;
        }

        public void TransposeView()
        {
            return;
        }

        public void OpenQuery()
        {
            return;
        }

        public void OpenView()
        {
            return;
        }

        public bool SupportsOpenCompositeView()
        {
            return false;
        }

        public bool SupportsTransposeView()
        {
            return false;
        }

        public bool SupportsOpenQuery()
        {
            return false;
        }

        public bool SupportsOpenView()
        {
            return false;
        }

        public bool SupportsCompositeView()
        {
            return false;
        }

        public bool PerformDirtyChk
        {
            // Always reports true.
            get {return true;}
        }
        #endregion

        /// <summary>
        /// Repeats the constructor's mode-dependent picker, panel and title setup, and also sets
        /// the tab caption. In all-sets mode the tab uses the SID_HISTTRENDALL caption while the
        /// form keeps the SID_HISTTRENDTUNING one.
        /// </summary>
        private void HistTrends_Load(object sender, EventArgs e)
        {
            _parentTabPage.Text = Text;
            if (!_showAllTrends)
            {
                dateTimePickerStart.Value = HistTrendsDialog.startTime;
                dateTimePickerEnd.Value = HistTrendsDialog.endTime;
                Text = "Hist Trend: " + _histTag; //using fixed string as it is for internal use and to maintain view generic defination consistency
                _parentTabPage.Text = Text;
            }
            else
            {
                panelDateTimeContainer.Dock = DockStyle.None;
                panelDateTimeContainer.Hide();
                Text = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_HISTTRENDTUNING") + _histTag;
                _parentTabPage.Text = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_HISTTRENDALL") + _histTag;
            }
        }
        /// <summary>
        /// The order matters: HistTagChanged settles the tag and key, Load resets captions and
        /// pickers, and LoadChart then plots. If the target was open elsewhere, the index has been
        /// reverted, so the old tag is reloaded.
        /// </summary>
        private void HistTagChangedPlusLoad() 
        { 
            HistTagChanged();
            HistTrends_Load(this, new EventArgs());
            LoadChart();
        }


        #region Navigator region

        // to navigate from the current value of the histtag
        // forward or backward
        private void HistTagChanged()
        {
            // First and Prev are disabled at index 0, and Next and Last at the end, which keeps
            // clicks inside the list bounds.
            _histTag = _arrHistTags[_currentIndex] as string;
            // Same key format the constructor tests on Tag, so the mode survives navigation.
            string key = "";
            if (_showAllTrends)
                key = "HistTrend(All):" + _histTag;
            else
                key = "HistTrend:" + _histTag;

            // When another window already shows the target tag, this form goes back to its
            // previous tag and the other window is refreshed and activated instead.
            if (_bellatorApp.LRRUIManagerObj._windowStore.Contains(key))// this property already open somewhere else
            { 
                _currentIndex = _lastIndex;
                _histTag = _arrHistTags[_currentIndex] as string;
                ILRRUIContainer ic = _bellatorApp.LRRUIManagerObj._windowStore[key] as ILRRUIContainer;
			    ic.Refresh();//updating the already opened view with selected observation id
			    Form frm = (ic as Form);
                frm.Activate();
            }
            else
            {
                // Removes the registration under the old Tag and adds one under the new key, so
                // the store maps each key to this window once.
                _bellatorApp.LRRUIManagerObj._windowStore.Remove(Tag);

                Tag = key;

                _bellatorApp.LRRUIManagerObj._windowStore.Add(key, this);
                comboBoxBarItem1.TextBoxValue = _histTag;
                this.EnableDisableBarItems();
            }
        }

        // Condition for disable and enable operational barItems
        private void EnableDisableBarItems()
        {
            // Besides setting the buttons, clamps _currentIndex into 0..Count-1. Example: with
            // five tags, index 4 enables First and Prev and disables Next and Last.
            if(_currentIndex <= 0)
            {
                barItem1.Enabled = false;//First
                barItem2.Enabled = false;//Prev
                if (_currentIndex < 0)
                   _currentIndex = 0;
            }
            else
            {
                barItem1.Enabled = true;
                barItem2.Enabled = true;
            }

            if (_currentIndex >= _arrHistTags.Count - 1)
            {
                barItem3.Enabled = false;
                barItem4.Enabled = false;//Last
                if (_currentIndex > _arrHistTags.Count - 1)
                    _currentIndex = _arrHistTags.Count - 1;

            }
            else
            {
                barItem3.Enabled = true;
                barItem4.Enabled = true;
            }  
        }

        /// <summary>
        /// Traversing items
        /// </summary>
        private void barItem1_Click(object sender, EventArgs e)
        {
            // Each navigation handler saves the old index first so HistTagChanged can go back to
            // it.
            _lastIndex = _currentIndex;
            _currentIndex=0;
            HistTagChangedPlusLoad();
        }

        private void barItem2_Click(object sender, EventArgs e)
        {
            _lastIndex = _currentIndex;
            _currentIndex--;
            HistTagChangedPlusLoad();

        }

        private void barItem3_Click(object sender, EventArgs e)
        {
            _lastIndex = _currentIndex;
            _currentIndex++;
            HistTagChangedPlusLoad();

        }

        private void barItem4_Click(object sender, EventArgs e)
        {
            _lastIndex = _currentIndex;
            _currentIndex = _arrHistTags.Count - 1;
            HistTagChangedPlusLoad();
        }
        #endregion
         

        #region ComboBox codes On click::

        private void comboBoxBarItem1_Click(object sender, EventArgs e)
        {
            // Acts only on non-empty text that differs from the shown tag and is found in the
            // choice list; other text is ignored, and IndexOf picks the first duplicate.
            if (comboBoxBarItem1.TextBoxValue != "")
            {
                string histTag = comboBoxBarItem1.TextBoxValue;

                if (!histTag.Equals(_histTag))
                {
                    int index = comboBoxBarItem1.ChoiceList.IndexOf(histTag); //getting the current index from combo box's choice lists
                    if (index >= 0)
                    {
                        _lastIndex = _currentIndex;
                        _currentIndex = index;
                        HistTagChangedPlusLoad();
                    }
                } 
            }
        }
        #endregion
    }
}
