/*
 * Draws several recorded property trends on one shared chart, each with its own secondary Y axis,
 * and appends live points as they arrive. InitTrend must run first: for each trend setting it
 * loads recorded values, converts them into a chosen unit, and fills parallel index-keyed tables
 * with the original series, the displayed series, the unit, the axis and the axis title. A change
 * to a row's unit combo box rebuilds that trend's displayed series from its original, converting
 * every point. Live points come from the run controller's event, are marshalled onto the main
 * frame's thread, are added to the original series and trigger the same rebuild. _startTime and
 * _endTime drive the X-axis range, its interval and its label format.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects.Utilities;
using Valnoria.BusinessObjects;
using Syncfusion.Windows.Forms.Chart;
using Valnoria.Utils;
using Syncfusion.Drawing;
using HeaderDispatcher = Valnoria.Utils.HeaderDispatcher;

namespace Valnoria.LightRidge.PEAdvisor.UserControls
{
    /// <summary>
    /// Summary description for UserControlMultiTrendSingleGraph.
    /// </summary>
    public class UserControlMultiTrendSingleGraph : System.Windows.Forms.UserControl

    {
        #region Class members

        /// <summary>
        /// Read from the AppDomain slot "AppObject" in the constructor, which then subscribes to
        /// its run controller at once, so that object must be registered before this control is
        /// built.
        /// </summary>
        private BELLATORApp _bellatorApp;
        /// <summary>
        /// Template rows passed to InitTrend; AddPoint reads TrendSettings by the same index i used
        /// for the tables below.
        /// </summary>
        private TemplateRows _templateRows=null;
        /// <summary>
        /// Signature used to marshal AddPoint through Control.Invoke on the main frame.
        /// </summary>
        public delegate void AddPointDel(BELLATORSiteComponentPropertyValueChangeUserAndTime siteCompPropValueChange);
        /// <summary>
        /// Trend index (0-based) to its TrendSetting; PrepareStyle and the unit handler read symbol
        /// shape, colours, series type and UOM from here.
        /// </summary>
        private System.Collections.Hashtable _htTrendSettings = new Hashtable();
        /// <summary>
        /// Row index (1-based, so trend i is at key i+1) to the row control holding that trend's
        /// unit combo box.
        /// </summary>
        private System.Collections.Hashtable _htTemplateRows = new Hashtable();
        /// <summary>
        /// Maps a property ID or property value ID to the original series for that trend; the
        /// live-point handler uses it as a filter and AddPoint uses it to find the series.
        /// </summary>
        private System.Collections.Hashtable _htSeries = new Hashtable();
        private Syncfusion.Windows.Forms.Chart.ChartControl chartControlTrend;
        /// <summary>
        /// Earliest point time across all trends, pulled back so the visible window is at least 11
        /// hours.
        /// </summary>
        private DateTime _startTime = DateTime.Now;
        /// <summary>
        /// Latest point time across all trends; live points can push it forward.
        /// </summary>
        private DateTime _endTime = DateTime.Now;
        /// <summary>
        /// InitTrend sets this to the same table as _htTemplateRows; the combo box handler searches
        /// it with 1-based keys.
        /// </summary>
        private System.Collections.Hashtable _htTemplatesRows = new Hashtable();
        /// <summary>
        /// Trend index to the series holding points in the unit stored in _htOrigUOMS; every unit
        /// change and live point rebuilds from this series.
        /// </summary>
        private System.Collections.Hashtable _htOrigChartSeries = new Hashtable();
        /// <summary>
        /// Trend index to the series currently on the chart, which may show converted values; it is
        /// replaced on each rebuild.
        /// </summary>
        private System.Collections.Hashtable _htCurrSeries = new Hashtable();
        /// <summary>
        /// Trend index to the unit of the values in the original series, used as the source unit
        /// for every rebuild.
        /// </summary>
        private System.Collections.Hashtable _htOrigUOMS = new Hashtable();
        /// <summary>
        /// Trend index to that trend's own Y axis, removed from the chart and replaced on each
        /// rebuild and removed by the next InitTrend.
        /// </summary>
        private System.Collections.Hashtable _htSecYAxis = new Hashtable();
        /// <summary>
        /// Trend index to the axis title text, so a rebuilt axis gets the same title.
        /// </summary>
        private System.Collections.Hashtable _htAxisTitle = new Hashtable();
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #endregion
        #region Constructor
        /// <summary>
        /// Clears the designer's series so only InitTrend's series appear, hooks axis label
        /// formatting, and subscribes to live trend points.
        /// </summary>
        public UserControlMultiTrendSingleGraph()
        {
            _bellatorApp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;

            InitializeComponent();
            this.Text = "Trend Chart";
            chartControlTrend.Model.Series.Clear();

            //to format axis labels
            chartControlTrend.ChartFormatAxisLabel+= new ChartFormatAxisLabelEventHandler(chartControlTrend_ChartFormatAxisLabel);
            chartControlTrend.Legend.Visible = false;
            chartControlTrend.Dock = DockStyle.Fill;
            chartControlTrend.DisplayChartContextMenu = false;

            // Paired with the removal in Dispose; without that removal the app object keeps this
            // control reachable through the handler.
            _bellatorApp.RunControllerObj.TrendPointRecieved+=new TrendPointRecievedDel(RunControllerObj_TrendPointRecieved);

            
        }

        #endregion

        #region Trend Point recieved code

        /// <summary>
        /// Can run off the UI thread. Points for property values not charted are dropped here, and
        /// any exception, including one from Invoke, is swallowed.
        /// </summary>
        private void RunControllerObj_TrendPointRecieved(BELLATORSiteComponentPropertyValueChangeUserAndTime siteCompPropValueChange)
        {
            try
            {
                //check to see if the comp prop is being displayed
                if (_htSeries.ContainsKey(siteCompPropValueChange.SiteComponentPropertyValueID))
                {
                    // Invoke blocks until AddPoint has run on the main frame's thread, which chart
                    // updates require.
                    AddPointDel del = new AddPointDel(AddPoint);
                    _bellatorApp.MainFrame.Invoke(del, new object[] { siteCompPropValueChange } );
                }
            }
            catch{}

        }


        /// <summary>
        /// Adds one live point to the original series of the matching trend and then rebuilds that
        /// trend's displayed series and axis, as the unit combo box handler does. It also widens
        /// _startTime/_endTime and rescales the X axis.
        /// </summary>
        private void AddPoint(BELLATORSiteComponentPropertyValueChangeUserAndTime siteCompPropValueChange )
        {
          
            BELLATORSiteComponentPropertyValueChangeUserAndTime changeUserTime=siteCompPropValueChange;
            // This is the original series, not the displayed one, so the new point is kept in the
            // stored unit and survives later rebuilds.
            ChartSeries chartSeries =_htSeries[siteCompPropValueChange.SiteComponentPropertyValueID] as ChartSeries;

            // Finds the trend index i whose original series is the one found above; i then indexes
            // every parallel table and TrendSettings.
            for(int i=0;i<_htSeries.Count;i++)
            {
                //to set AxisProp for the selected series
                if((_htOrigChartSeries[i] as ChartSeries).Equals(chartSeries))
                {
                    int index=i;

                    ChartSeries s=_htCurrSeries[i] as ChartSeries;
                    TemplateRows trs=_templateRows;
                    TrendSetting tset=trs.TrendSettings[i];

                    // Row controls are keyed from 1, so trend i is at i+1.
                    UserControlTrendTemplateRowsWithUOM userCtrlTemplateRows=(_htTemplateRows[i+1] as UserControlTrendTemplateRowsWithUOM);
                  
                    //if the cbbx text is null for the template row assign the property value of the row based on 

                    ComboBox  cbbx=userCtrlTemplateRows.comboBoxUOM;

                    #region to Check if the UOM has been set for the site component property
                    
                    string clickedRowTrendSchemeName=tset.SchemeName;
                    
                    string measSys=BELLATORModel.ChildModel.BELLATORProjConfigObj.MeasurementSystemUserInterfaceID;


                    BELLATORSiteComponentPropertyValue propVal=BELLATORModel.PropertyValuesObj.FindBySiteComponentPropID(clickedRowTrendSchemeName);

                    #endregion


                    string selUOMID=null;
                    string selUOMIDTemp=null;

                    // Property values and group qualifier values take separate branches, mirroring
                    // InitTrend; a change matching neither is not plotted, but the rebuild below
                    // still runs.
                    if(propVal!=null)//if selected trend is a site component prop
                    {
                        //Defaults the UOM of the page load.  This is the users default.
                        selUOMID=propVal.ModelUOM;
                        selUOMIDTemp=selUOMID;
                        

                        string uomTypeID=BELLATORModel.ChildModel.UOMTypeXRefs.GetUOMTypeIDFromUOMID(selUOMIDTemp);
                        string localUOM=BELLATORModel.ChildModel.MeasSysDef.GetLocaleUOM(measSys,uomTypeID);
                        IProperty paramProp=BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(propVal.SiteComponentPropertyID);
                        string paramPropModeID=propVal.ModeID;

                        // If the local UOM is empty, the default US UOM is used.
                        if(localUOM==null)
                            localUOM=selUOMIDTemp;

                        //default to local

                        if(cbbx.SelectedItem==null)
                        {
                            selUOMIDTemp=localUOM;

                            if(tset.UOM!=null)
                                selUOMIDTemp=tset.UOM;

                        }

                        try
                        {

                            double val;

                            // Converts from the model unit into the unit the original series holds
                            // (_htOrigUOMS[i]). An empty conversion result fails TryParse, so the
                            // point is skipped rather than plotted.
                            if(Double.TryParse(ConvertUOM(selUOMID,_htOrigUOMS[i] as string, changeUserTime.PropertyValue),System.Globalization.NumberStyles.Float ,SymConverter.Culture,out val))
                            {

                                //update the start and end time

                                // A change that starts before the trend moves the trend's start back to it.
                                if (DateTime.Parse(changeUserTime.StartTime, SymConverter.Culture) < _startTime)
                                    _startTime = DateTime.Parse(changeUserTime.StartTime, SymConverter.Culture);

                                if (DateTime.Parse(changeUserTime.StartTime, SymConverter.Culture) > _endTime)
                                    _endTime = DateTime.Parse(changeUserTime.StartTime, SymConverter.Culture); 

                                // The first Y value is the plotted value; the second is always 1.
                                double[] yValues ={val,1};

                                chartSeries.Points.Add( DateTime.Parse(changeUserTime.StartTime,SymConverter.Culture),yValues );
                            }
                             

                        }
                        catch{}
                    }
                    else
                    {
                        // Group qualifier branch: the same steps as above, with the unit taken
                        // from the group property value.
                        BELLATORSiteGroupPropertyQualifierValue groupProp= BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetSiteCompGroupPropFracValFromID(clickedRowTrendSchemeName);
                   
                        if(groupProp!=null)
                        {

                            //UOM TR72
                            string groupUOM=groupProp.ModelUOM;
                            selUOMID=groupUOM;
                            selUOMIDTemp=selUOMID;

                            string uomTypeID=BELLATORModel.ChildModel.UOMTypeXRefs.GetUOMTypeIDFromUOMID(selUOMIDTemp);
                            string localUOM=BELLATORModel.ChildModel.MeasSysDef.GetLocaleUOM(measSys,uomTypeID);
                        

                            // If the local UOM is empty, the default US UOM is used.
                            if(localUOM==null)
                                localUOM=selUOMIDTemp;

                            //default to local

                            if(cbbx.SelectedItem==null)
                            {
                                selUOMIDTemp=localUOM;

                                if(tset.UOM!=null)
                                    selUOMIDTemp=tset.UOM;

                            }

                            try
                            {

                                double val;

                                // Same conversion as in the property branch: model unit into the
                                // stored unit of the original series.
                                if(Double.TryParse(ConvertUOM(selUOMID,_htOrigUOMS[i] as string, changeUserTime.PropertyValue),System.Globalization.NumberStyles.Float ,SymConverter.Culture,out val))
                                {

                                    //update the start and end time

                                    // A change that starts before the trend moves the trend's start back to it.
                                    if (DateTime.Parse(changeUserTime.StartTime, SymConverter.Culture) < _startTime)
                                        _startTime = DateTime.Parse(changeUserTime.StartTime, SymConverter.Culture);

                                    if (DateTime.Parse(changeUserTime.StartTime, SymConverter.Culture) > _endTime)
                                        _endTime = DateTime.Parse(changeUserTime.StartTime, SymConverter.Culture); 

                                    double[] yValues ={val,1};

                                    chartSeries.Points.Add( DateTime.Parse(changeUserTime.StartTime,SymConverter.Culture),yValues );
                                }
                             

                            }
                            catch{}
                        }

                    }

                    //update the timespan to min value

                    TimeSpan dt=_endTime-_startTime;
                    // Enforces an 11-hour minimum window by moving the start back. Example: start
                    // 08:00 and end 10:00 give 2 hours, so the start becomes 23:00 the day before.
                    // A negative span is left as is.
                    if(dt.TotalHours<11 && dt.TotalMilliseconds>= 0)
                    {
                        dt= TimeSpan.FromHours(11);
                        _startTime=_endTime.Subtract(dt);

                    }


                    // Target unit for the displayed series; values are converted from the stored
                    // unit into it.
                    string sUOM=cbbx.SelectedValue as string;


                    #region to change the uom of the series prop

                    // Start of the rebuild: the displayed series is replaced by a fresh copy of
                    // the original with every point converted.
                    ChartSeries chartSeriesOrig=_htOrigChartSeries[i] as ChartSeries;

                    ChartSeries chartSeriesCurr=_htCurrSeries[i]  as ChartSeries;

                    //set the yaxis of the prop to null  before removing it.
                    chartSeriesCurr.YAxis=null;

                    // The Y axis is detached above before the series is removed, so the axis can
                    // be dropped below without a series still pointing at it.
                    chartControlTrend.Model.Series.Remove(chartSeriesCurr);


                    //copy the series
                    ChartSeries newChartSeries=chartControlTrend.Model.NewSeries("series "+i);

                    for(int j=0;j<chartSeriesOrig.Points.Count;j++)
                    {

                        ChartPoint pt=chartSeriesOrig.Points[j];


                        // Only the first Y value and the date are copied; the stored value is
                        // converted from the original unit to the selected one.
                        newChartSeries.Points.Add(pt.DateX ,Double.Parse(ConvertUOM(_htOrigUOMS[i] as string,sUOM,pt.YValues[0].ToString())));

                    }

                    newChartSeries.Type=(ChartSeriesType )Enum.Parse(typeof(ChartSeriesType),tset.SeriesType);
                    newChartSeries.Text=newChartSeries.Name;



                    try
                    {
                        // A colour setting is tried first as a numeric ARGB value, then as a
                        // KnownColor name; if both fail, the interior keeps its default.
                        newChartSeries.Style.Interior=new BrushInfo(GradientStyle.None,new Color[]{Color.FromArgb(int.Parse(tset.SeriesInteriorColor)),Color.Black});
                    }
                    catch
                    {
                        try
                        {
                            newChartSeries.Style.Interior=new BrushInfo(GradientStyle.None,new Color[]{Color.FromKnownColor((KnownColor)Enum.Parse(typeof(KnownColor),tset.SeriesInteriorColor)),Color.Black});
                        }
                        catch{}

                    }

                    // The styling handler finds this series by looking it up in _htCurrSeries,
                    // which is updated at the end of this block.
                    newChartSeries.PrepareStyle+= new ChartPrepareStyleInfoHandler( ChartControlSeries_PrepareStyleMulti);


                    ChartAxis axisOrig =_htSecYAxis[i] as ChartAxis;
                    chartControlTrend.Axes.Remove(axisOrig);

                    ChartAxis axis = new ChartAxis();
                    chartControlTrend.Axes.Add(axis);

                    try
                    {
                        axis.ForeColor=Color.FromArgb(Int32.Parse( tset.SymbolColor));
                    }
                    catch
                    {
                        try
                        {
                            axis.ForeColor=Color.FromKnownColor((KnownColor)Enum.Parse(typeof(KnownColor),tset.SymbolColor));
                        }
                        catch{}

                    }
                    axis.Title=_htAxisTitle[i] as string ;
                    axis.LocationType=ChartAxisLocationType.Plot;
                    // Each trend's axis sits 100 units further right: trend 0 at x=100, trend 1 at
                    // x=200, all at the primary Y axis's vertical position.
                    axis.Location=new PointF(100*(i+1),this.chartControlTrend.PrimaryYAxis.Location.Y);
                    axis.OpposedPosition=false;
                    newChartSeries.YAxis=axis;
                    // Replaces the stored axis so the next rebuild or InitTrend removes this one.
                    _htSecYAxis[i]=axis;

                    chartControlTrend.Model.Series.Add(newChartSeries);
                     
                    // The new point may have widened the time range, so the X interval is
                    // recomputed here; the unit handler does not do this.
                    AdjustXScale();


                    //add the new series to the series collections
                    _htCurrSeries[i]=newChartSeries;

                    #endregion

                }
            }


        }

        #endregion 

        #region Control Event handlers
        /// <summary>
        /// For the primary horizontal axis, picks date-and-time labels when a density ratio is
        /// below 17 and date-only labels otherwise; nothing is changed when the span is zero or
        /// negative. The ratio is days × 1152 × (screen width − (control width − axis width)) /
        /// (axis width × screen width). Example: screen 1920, control 554 and axis 454 give about
        /// 2.405 per day, so an 11-hour window gives about 1.1 and shows times; spans over about 7
        /// days show dates only.
        /// </summary>
        private void chartControlTrend_ChartFormatAxisLabel(object sender, ChartFormatAxisLabelEventArgs args)
        {
            //check to see if the timespan matches will Have dividing lines of 3 px
            //scrollwidth=chartWidth*(timespan/secsperpt)  ,
            //chartWidth=scrollWidth/(primaryScreen.bounds.width)

            TimeSpan timeSpan=_endTime-_startTime;

            // Covers the case where InitTrend found no points and left _startTime after _endTime.
            if(timeSpan.TotalMilliseconds>0)
            {
                if(args.IsAxisPrimary && args.AxisOrientation == ChartOrientation.Horizontal && timeSpan.TotalDays*1152*(Screen.PrimaryScreen.Bounds.Width-(this.Width - chartControlTrend.PrimaryXAxis.Size.Width))/((chartControlTrend.PrimaryXAxis.Size.Width * Screen.PrimaryScreen.Bounds.Width))	<17 )
                {
                    args.Label =args.ValueAsDate.ToString("M/d/yy\nHH:mm:ss"); 
                    args.Handled=true;
                }
                else if(args.IsAxisPrimary && args.AxisOrientation == ChartOrientation.Horizontal)
                {

                    
                    args.Label=args.ValueAsDate.ToString("M/d/yy"); 
                    args.Handled=true;
                }
            }
        }


        private void UserControlMultiTrendSingleGraph_Load(object sender, System.EventArgs e)
        {
        }


        /// <summary>
        /// Styles each point of a trend series from its TrendSetting. The key under which the
        /// series is held in _htCurrSeries is used as the trend index into _htTrendSettings.
        /// </summary>
        protected void ChartControlSeries_PrepareStyleMulti(object sender, ChartPrepareStyleInfoEventArgs args)
        {
            // Runs once per point being drawn; the reverse lookup below scans every entry of
            // _htCurrSeries for each point.
            ChartSeries series = sender as ChartSeries ;
           //get the index of the series
            int i = -1;
            // The key of the matching entry is the trend index; this only works if _htCurrSeries
            // holds the series now on the chart.
            foreach(DictionaryEntry de in _htCurrSeries)
                if(de.Value==series)
                    i=(int)de.Key;

            TrendSetting tset= _htTrendSettings[i] as TrendSetting ;

            if (series != null)
            {
                // The shape name in the setting must match a ChartSymbolShape member; Enum.Parse
                // throws on anything else.
                args.Style.Symbol.Shape = (ChartSymbolShape)Enum.Parse(typeof( ChartSymbolShape ),tset.SymbolShape);
                args.Style.Symbol.Size = new Size( 5, 5);
                                

                try
                {

                    //have to do a try catch for known colors and then System colors
                    args.Style.Symbol.Color = Color.FromArgb(Int32.Parse( tset.SymbolColor));
                }
                catch
                {
                    try
                    {
                        args.Style.Symbol.Color = Color.FromKnownColor((KnownColor)Enum.Parse(typeof(KnownColor),tset.SymbolColor));
                    }
                    catch{}
                }
                args.Style.DisplayShadow=true;
                // Tooltip shows the point's date in SymConverter's culture and its first Y value,
                // with localized header labels.
                args.Style.ToolTip=HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_STARTTIME")+": "+series.Points[args.Index].DateX.ToString(SymConverter.Culture)+"\n" +HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_PROPERTYVALUE")+": "+series.Points[args.Index].YValues[0];
                             
                
                // Marks the style as fully set here so the chart does not apply its own point
                // style.
                args.Handled = true;
            }

        }

        /// <summary>
        /// Rebuilds the whole chart from the template rows. It clears every table and removes
        /// earlier secondary axes, then, for each trend setting, picks a unit, loads recorded
        /// values, converts them and adds a series with its own axis. Trends whose scheme name is
        /// neither a property value nor a group qualifier value get no series and no table entries.
        /// </summary>
        public void InitTrend(TemplateRows templateRows, System.Collections.Hashtable htTemplateRows)
        {

            _htTemplateRows=htTemplateRows;
            _templateRows=templateRows;

            _htTrendSettings.Clear();
            _htOrigUOMS.Clear();
            _htOrigChartSeries.Clear();
            _htCurrSeries.Clear();
            // Old axes are removed from the chart before _htSecYAxis is cleared, otherwise they
            // would stay drawn with no way to reach them.
            foreach(ChartAxis oldAxis in _htSecYAxis.Values)
                chartControlTrend.Axes.Remove(oldAxis);
            _htSeries.Clear();
            _htAxisTitle.Clear();
            _htSecYAxis.Clear();
            _htTemplatesRows = htTemplateRows;

            int nTrendSetting =  templateRows.TrendSettings.Length;

            string measSys = BELLATORModel.ChildModel.BELLATORProjConfigObj.MeasurementSystemUserInterfaceID;

            // Sentinels far outside any real time, so the first parsed point replaces both. With
            // no points they remain, leaving the maximum before the minimum.
            DateTime minStartTime = DateTime.Now.AddYears(1500);
            DateTime maxStartTime = DateTime.Now.AddYears(-1500);
            chartControlTrend.Model.Series.Clear();

            for(int i=0;i<nTrendSetting;i++)
            {
                TrendSetting tset = templateRows.TrendSettings[i];
                _htTrendSettings.Add(i,tset);

                // Row controls are 1-based; trend i reads its combo box from key i+1.
                UserControlTrendTemplateRowsWithUOM urCurrent= htTemplateRows[i+1] as UserControlTrendTemplateRowsWithUOM;

                ComboBox  cbbxUOM=urCurrent.comboBoxUOM ;

                string clickedRowTrendSchemeName = tset.SchemeName;
                #region Code to show UOM for the trend
                BELLATORSiteComponentPropertyValue propVal=BELLATORModel.PropertyValuesObj.FindBySiteComponentPropID(clickedRowTrendSchemeName);
                //if selected item does not belong to component props

			
                if(propVal!=null)//site prop
                {

                    // Model unit of the stored values; recorded values are converted from it.
                    string selUOMID2=propVal.ModelUOM;
                    string selUOMIDTemp=selUOMID2;


                    string uomTypeID=BELLATORModel.ChildModel.UOMTypeXRefs.GetUOMTypeIDFromUOMID(selUOMIDTemp);

                    string localUOM=BELLATORModel.ChildModel.MeasSysDef.GetLocaleUOM(measSys,uomTypeID);

                    IProperty paramProp=BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(propVal.SiteComponentPropertyID);

                    string paramPropModeID=propVal.ModeID;


                    //default the uom to the model
                    if(localUOM==null)
                        localUOM=selUOMIDTemp;

                    //default to local
                    if(cbbxUOM.SelectedItem==null)
                    {
                        selUOMIDTemp=localUOM;

                        if(tset.UOM!=null)
                        {
                            selUOMIDTemp=tset.UOM;
                        }

                        //shld be update the uom's based on the model choice
                        LRRUOMs uoms=BELLATORModel.ChildModel.GetUOMsFromUOMTypeID(uomTypeID);

                        cbbxUOM.DataSource=uoms;
                        cbbxUOM.DisplayMember="Name";
                        cbbxUOM.ValueMember ="ID";

                        try
                        {
                            //to make the selected index to the one from the MO
                            cbbxUOM.SelectedValue=selUOMIDTemp;
                        }
                        catch{}

                        // The handler is attached only after DataSource and SelectedValue are set,
                        // so filling the box does not trigger a rebuild of a series that does not
                        // exist yet.
                        cbbxUOM.SelectedIndexChanged+= new System.EventHandler(this.comboBoxUOM_SelectedIndexChanged);
                    }
                    else
                    {
                        // Removing before re-adding stops repeated InitTrend calls from stacking
                        // another handler on this combo box.
                        cbbxUOM.SelectedIndexChanged-= new System.EventHandler(this.comboBoxUOM_SelectedIndexChanged);

                        selUOMIDTemp=cbbxUOM.SelectedValue as string;

                        cbbxUOM.SelectedIndexChanged+= new System.EventHandler(this.comboBoxUOM_SelectedIndexChanged);

                    }
                    //Need to get UOM and convert if needed.

                    #region To draw chart

				

                    string trendSchemeName=clickedRowTrendSchemeName;


                    chartControlTrend.Font=this.Font;

                    BELLATORSiteComponentProperty comp=(paramProp as BELLATORSiteComponentProperty);

                    // Title is mode name, component name and property name joined with ": ".
                    string paramPropAxisTitle =BELLATORModel.ChildModel.Modes.GetModeByID(paramPropModeID).ModeName + ": "+BELLATORModel.ChildModel.SiteComponents.GetSiteComponentByID(comp.ComponentID).Name + ": " + paramProp.GetName();
                    _htAxisTitle.Add(i,paramPropAxisTitle);

                    // The chosen target unit becomes the stored unit of the original series; later
                    // rebuilds convert from it.
                    _htOrigUOMS.Add(i,selUOMIDTemp);

                    string name = paramProp.GetID();

                    BELLATORSiteComponentPropertyValueChangeUserAndTimes changeValUsers=new BELLATORSiteComponentPropertyValueChangeUserAndTimes();
                    // Recorded values are queried by property ID, with single quotes doubled by
                    // EscapeSqlValue.
                    this._bellatorApp.RecordingValuesManagerObj.PopulateCollection(changeValUsers," WHERE SiteComponentPropertyID= '"+EscapeSqlValue(name)+"'");

                    ChartSeries chartSeries=chartControlTrend.Model.NewSeries("Series "+i);
                    // Keyed by the scheme name, which the live-point handler compares with the
                    // change's property value ID.
                    _htSeries.Add(trendSchemeName ,chartSeries);
                    _htOrigChartSeries.Add(i,chartSeries);
                    // At first the original and displayed series are the same object; the first
                    // rebuild gives them separate objects.
                    _htCurrSeries.Add(i,chartSeries);

                    foreach(BELLATORSiteComponentPropertyValueChangeUserAndTime changeValUser in changeValUsers)
                    {
                        //convert the value from native to the required UOM
                        try
                        {
                            double val;

                            // Converts from the model unit to the chosen unit. Unparseable values
                            // or timestamps are skipped, the timestamps through the surrounding
                            // catch.
                            if(Double.TryParse(ConvertUOM(selUOMID2,selUOMIDTemp, changeValUser.PropertyValue),System.Globalization.NumberStyles.Float ,SymConverter.Culture,out val))
                            {
                                //update the start and end time

                                if(DateTime.Parse(changeValUser.StartTime,SymConverter.Culture )<minStartTime )
                                    minStartTime = DateTime.Parse(changeValUser.StartTime,SymConverter.Culture );

                                if(DateTime.Parse(changeValUser.StartTime,SymConverter.Culture )>maxStartTime )
                                    maxStartTime = DateTime.Parse(changeValUser.StartTime,SymConverter.Culture );


                                double[] yValues ={val,1};

                                chartSeries.Points.Add( DateTime.Parse(changeValUser.StartTime,SymConverter.Culture),yValues );
                            }
                         

                        }
                        catch{}
                    }

                    // Series type and colours come from the trend setting; type and symbol-shape
                    // names must parse as enum members.
                    chartSeries.Type=(ChartSeriesType )Enum.Parse(typeof(ChartSeriesType),tset.SeriesType);
                    chartSeries.Text=chartSeries.Name;
                    chartSeries.PrepareStyle+= new ChartPrepareStyleInfoHandler( ChartControlSeries_PrepareStyleMulti);

                    try
                    {
                        chartSeries.Style.Interior=new BrushInfo(GradientStyle.None,new Color[]{Color.FromArgb(int.Parse(tset.SeriesInteriorColor)),Color.Black});
                    }
                    catch
                    {
                        try
                        {
                            chartSeries.Style.Interior=new BrushInfo(GradientStyle.None,new Color[]{Color.FromKnownColor((KnownColor)Enum.Parse(typeof(KnownColor),tset.SeriesInteriorColor)),Color.Black});
                        }
                        catch{}

                    }
				
                    chartControlTrend.Series.Add(chartSeries);

                    ChartAxis axis = new ChartAxis();

                    chartControlTrend.Axes.Add(axis);

                    try
                    {
                        axis.ForeColor=Color.FromArgb(Int32.Parse( tset.SymbolColor));
                    }
                    catch
                    {
                        try
                        {
                            axis.ForeColor=Color.FromKnownColor((KnownColor)Enum.Parse(typeof(KnownColor),tset.SymbolColor));
                        }
                        catch{}

                    }
                    axis.Title=paramPropAxisTitle;
                    axis.LocationType=ChartAxisLocationType.Plot;
                    // Same layout rule as in rebuilds: axis x = 100 × (i + 1).
                    axis.Location=new PointF(100*(i+1),this.chartControlTrend.PrimaryYAxis.Location.Y);
                    axis.OpposedPosition=false;
                    chartSeries.YAxis=axis;
                    _htSecYAxis.Add(i,axis);

                    #endregion


                }
                else
                {
                    // Group qualifier branch: same unit choice and drawing steps, with a title
                    // built from mode, master property, optional qualifier and lookup property.
                    BELLATORSiteGroupPropertyQualifierValue groupPropFracVal=BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetSiteCompGroupPropFracValFromID(clickedRowTrendSchemeName);

                    if(groupPropFracVal!=null)
                    {

                        //UOM TR72
                        string selUOMID2=groupPropFracVal.ModelUOM;
                        string selUOMIDTemp=selUOMID2;
                        string uomTypeID=BELLATORModel.ChildModel.UOMTypeXRefs.GetUOMTypeIDFromUOMID(selUOMIDTemp);
                        string localUOM=BELLATORModel.ChildModel.MeasSysDef.GetLocaleUOM(measSys,uomTypeID);
                        //default to local
                        if(localUOM==null)
                            localUOM=selUOMIDTemp;

                        //default to local
                        if(cbbxUOM.SelectedItem==null)
                        {
                            selUOMIDTemp=localUOM;

                            if(tset.UOM!=null)
                            {
                                selUOMIDTemp=tset.UOM;
                            }

                            //shld be update the uom's based on the model choice
                            LRRUOMs uoms=BELLATORModel.ChildModel.GetUOMsFromUOMTypeID(uomTypeID);

                            cbbxUOM.DataSource=uoms;
                            cbbxUOM.DisplayMember="Name";
                            cbbxUOM.ValueMember ="ID";

                            try
                            {
                                //to make the selected index to the one from the MO
                                cbbxUOM.SelectedValue=selUOMIDTemp;
                            }
                            catch{}

                            cbbxUOM.SelectedIndexChanged+= new System.EventHandler(this.comboBoxUOM_SelectedIndexChanged);
                        }
                        else
                        {
                            cbbxUOM.SelectedIndexChanged-= new System.EventHandler(this.comboBoxUOM_SelectedIndexChanged);

                            selUOMIDTemp=cbbxUOM.SelectedValue as string;

                            cbbxUOM.SelectedIndexChanged+= new System.EventHandler(this.comboBoxUOM_SelectedIndexChanged);

                        }




                        IPropertyValue qualProp=groupPropFracVal;

                        // Parts are joined with ":" here, without the space used in the property
                        // branch.
                        string paramPropAxisTitle=BELLATORModel.ChildModel.Modes.GetModeByID(qualProp.GetModeID()).ModeName+":"+BELLATORModel.MasterComponentPropertiesObj.GetMasterPropertyByID(groupPropFracVal.MasterPropID).Name;

                        if(groupPropFracVal.LookUpQualifierID!=null)
                        {
                            BELLATORLookUpQualifier lkupQual =BELLATORModel.ChildModel.LookUpQualifiers.getLookUpQualifierForLkupQualifierID(groupPropFracVal.LookUpQualifierID);

                            paramPropAxisTitle = paramPropAxisTitle+":"+BELLATORModel.Qualifiers.getQualifierObjectForQualifierID(lkupQual.QualifierID).Name;

                        }
                        paramPropAxisTitle = paramPropAxisTitle+":"+BELLATORModel.ChildModel.LookUpProperties.getLookUpPropertyForLkupPropID(groupPropFracVal.LookUpPropertiesID).Name;
                        _htAxisTitle.Add(i,paramPropAxisTitle);
                        _htOrigUOMS.Add(i,selUOMIDTemp);
                        string name = qualProp.GetID();

                        BELLATORSiteComponentPropertyValueChangeUserAndTimes changeValUsers=new BELLATORSiteComponentPropertyValueChangeUserAndTimes();
						
                        // Unlike the property branch, this query filters by property value ID and
                        // IsRecorded=False.
                        this._bellatorApp.RecordingValuesManagerObj.PopulateCollection(changeValUsers," WHERE  SiteComponentPropertyValueID='"+EscapeSqlValue(name)+"' AND IsRecorded=False");  
                        ChartSeries chartSeries=chartControlTrend.Model.NewSeries("Series "+i);
                        // Keyed by the value ID, which is what the live-point handler matches on.
                        _htSeries.Add(name ,chartSeries);
                        _htOrigChartSeries.Add(i,chartSeries);
                        _htCurrSeries.Add(i,chartSeries);

                        foreach(BELLATORSiteComponentPropertyValueChangeUserAndTime changeValUser in changeValUsers)
                        {

                            //convert the value to the required uom
                            try
                            {
                                double val;

                                if(Double.TryParse(ConvertUOM(selUOMID2,selUOMIDTemp, changeValUser.PropertyValue),System.Globalization.NumberStyles.Float ,SymConverter.Culture,out val))
                                {

                                    //update the start and end time
                                    if(DateTime.Parse(changeValUser.StartTime,SymConverter.Culture )<minStartTime )
                                        minStartTime = DateTime.Parse(changeValUser.StartTime,SymConverter.Culture );

                                    if(DateTime.Parse(changeValUser.StartTime,SymConverter.Culture )>maxStartTime )
                                        maxStartTime = DateTime.Parse(changeValUser.StartTime,SymConverter.Culture );

                                    double[] yValues ={val,1};

                                    chartSeries.Points.Add( DateTime.Parse(changeValUser.StartTime,SymConverter.Culture),yValues );
                                }
                             

                            }
                            catch{}
                        }
					
                        chartSeries.Type=(ChartSeriesType )Enum.Parse(typeof(ChartSeriesType),tset.SeriesType);
                        chartSeries.Text=chartSeries.Name;
                        chartSeries.PrepareStyle+= new ChartPrepareStyleInfoHandler( ChartControlSeries_PrepareStyleMulti);

                        try
                        {
                            chartSeries.Style.Interior=new BrushInfo(GradientStyle.None,new Color[]{Color.FromArgb(int.Parse(tset.SeriesInteriorColor)),Color.Black});
                        }
                        catch
                        {
                            try
                            {
                                chartSeries.Style.Interior=new BrushInfo(GradientStyle.None,new Color[]{Color.FromKnownColor((KnownColor)Enum.Parse(typeof(KnownColor),tset.SeriesInteriorColor)),Color.Black});
                            }
                            catch{}

                        }
					
                        chartControlTrend.Series.Add(chartSeries);

                        ChartAxis axis = new ChartAxis();

                        chartControlTrend.Axes.Add(axis);

                        try
                        {
                            axis.ForeColor=Color.FromArgb(Int32.Parse( tset.SymbolColor));
                        }
                        catch
                        {
                            try
                            {
                                axis.ForeColor=Color.FromKnownColor((KnownColor)Enum.Parse(typeof(KnownColor),tset.SymbolColor));
                            }
                            catch{}

                        }
                        axis.Title=paramPropAxisTitle;
                        axis.LocationType=ChartAxisLocationType.Plot;
                        axis.Location=new PointF(100*(i+1),this.chartControlTrend.PrimaryYAxis.Location.Y);
                        axis.OpposedPosition=false;
                        chartSeries.YAxis=axis;
                        _htSecYAxis.Add(i,axis);




                    }
                }


                #endregion
            }

            // The range spans every plotted point of every trend; the same 11-hour minimum is
            // applied below as in AddPoint.
            _startTime  = minStartTime;
            _endTime = maxStartTime;

            TimeSpan dt=maxStartTime-minStartTime;
            // With no points, max − min is negative, so the minimum is not enforced and
            // AdjustXScale leaves the axis alone.
            if(dt.TotalHours<11 && dt.TotalMilliseconds>= 0)
            {
                dt= TimeSpan.FromHours(11);
                _startTime=maxStartTime.Subtract(dt);

            }
            chartControlTrend.ShowToolTips= true;
            // Extra axis with a transparent colour and no grid, placed 100 units right of the
            // primary Y axis.
            ChartAxis xAxis = new ChartAxis();
 
            chartControlTrend.Axes.Add(xAxis);
            xAxis.ForeColor=Color.Transparent;
            xAxis.DrawGrid =false;
            xAxis.LocationType=ChartAxisLocationType.Plot;
            xAxis.Location=new PointF(this.chartControlTrend.PrimaryYAxis.Location.X+100 ,this.chartControlTrend.PrimaryYAxis.Location.Y);
            xAxis.OpposedPosition=false;




            AdjustXScale();


        }


        /// <summary>
        /// Finds which row's combo box changed, rebuilds that trend's displayed series in the new
        /// unit from the original series, and then records the unit in the trend setting. Any
        /// failure in the rebuild is swallowed, and the setting is still updated.
        /// </summary>
        private void comboBoxUOM_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            ComboBox senderCbbx=sender as ComboBox  ;
            for(int i=0;i<_htTemplatesRows.Count;i++)
            {
                // Rows are 1-based, so a match at key i+1 means trend index i.
                UserControlTrendTemplateRowsWithUOM ucTemplateRow=_htTemplatesRows[i+1] as UserControlTrendTemplateRowsWithUOM;

                ComboBox cbbx=ucTemplateRow.comboBoxUOM ;
                if(senderCbbx==cbbx)
                {
                    try
                    {
                        string sUOM=cbbx.SelectedValue as string;

                        ChartSeries chartSeriesOrig=_htOrigChartSeries[i] as ChartSeries;

                        ChartSeries chartSeriesCurr=_htCurrSeries[i]  as ChartSeries;

                        //set the yaxis of the prop to null  before removing it.
                        chartSeriesCurr.YAxis=null;

                        chartControlTrend.Model.Series.Remove(chartSeriesCurr);


                        //copy the series
                        ChartSeries newChartSeries=chartControlTrend.Model.NewSeries("series "+i);

                        for(int j=0;j<chartSeriesOrig.Points.Count;j++)
                        {

                            ChartPoint pt=chartSeriesOrig.Points[j];


                            // Converts each stored point from its original unit to the newly
                            // selected one; a failed parse ends the rebuild through the catch
                            // below.
                            newChartSeries.Points.Add(pt.DateX ,Double.Parse(ConvertUOM(_htOrigUOMS[i] as string,sUOM, pt.YValues[0].ToString() )));

                        }

                        TrendSetting tset=_htTrendSettings[i] as TrendSetting;

                        newChartSeries.Type=(ChartSeriesType )Enum.Parse(typeof(ChartSeriesType),tset.SeriesType);
                        newChartSeries.Text=newChartSeries.Name;


                        try
                        {
                            newChartSeries.Style.Interior=new BrushInfo(GradientStyle.None,new Color[]{Color.FromArgb(int.Parse(tset.SeriesInteriorColor)),Color.Black});
                        }
                        catch
                        {
                            try
                            {
                                newChartSeries.Style.Interior=new BrushInfo(GradientStyle.None,new Color[]{Color.FromKnownColor((KnownColor)Enum.Parse(typeof(KnownColor),tset.SeriesInteriorColor)),Color.Black});
                            }
                            catch{}

                        }


                        // Reattached on the new series so its points are still styled from the
                        // trend setting.
                        newChartSeries.PrepareStyle+= new ChartPrepareStyleInfoHandler( this.ChartControlSeries_PrepareStyleMulti);


                        ChartAxis axisOrig =_htSecYAxis[i] as ChartAxis;
                        chartControlTrend.Axes.Remove(axisOrig);

                        ChartAxis axis = new ChartAxis();
                        chartControlTrend.Axes.Add(axis);

                        try
                        {
                            axis.ForeColor=Color.FromArgb(Int32.Parse( tset.SymbolColor));
                        }
                        catch
                        {
                            try
                            {
                                axis.ForeColor=Color.FromKnownColor((KnownColor)Enum.Parse(typeof(KnownColor),tset.SymbolColor));
                            }
                            catch{}

                        }
                        axis.Title = _htAxisTitle[i] as string ;
                        axis.LocationType=ChartAxisLocationType.Plot;
                        axis.Location=new PointF(100*(i+1),this.chartControlTrend.PrimaryYAxis.Location.Y);
                        axis.OpposedPosition=false;
                        newChartSeries.YAxis=axis;
                        _htSecYAxis[i]=axis;

                        chartControlTrend.Model.Series.Add(newChartSeries);

                        //add the new series to the series collections
                        _htCurrSeries[i]=newChartSeries;

                    }
                    catch{}
                    // Only one combo box can match the sender, so the search stops there.
                    break;
                }
            }

            // update the uom in the settings

            ComboBox sbt= sender as ComboBox ;
            // Saving the unit in TrendSetting.UOM makes it the preferred unit the next time
            // InitTrend fills an empty combo box.
            for(int i=0;i<_htTemplatesRows.Count;i++)
            {
                UserControlTrendTemplateRowsWithUOM ucTemplateRow=_htTemplatesRows[i+1] as UserControlTrendTemplateRowsWithUOM;
                ComboBox cbbx=ucTemplateRow.comboBoxUOM ;
                if(sbt==cbbx)
                {
                    TrendSetting t=_htTrendSettings[i] as TrendSetting;
                    t.UOM=sbt.SelectedValue.ToString();
                    break;

                }
            }

        }


        /// <summary>
        /// Sets the X range to _startTime.._endTime with an interval in seconds. The interval is ms
        /// × k × 1152 × (screen width − (control width − axis width)) / (48000 × screen width ×
        /// axis width), with a floor of 1. k is 4.5 when the label density ratio is below 17 and
        /// 2.25 otherwise. Example: an 11-hour window with screen 1920, control 554 and axis 454
        /// gives k=4.5 and an interval of about 8,930 seconds.
        /// </summary>
        private void AdjustXScale()
        {
            try
            {

                TimeSpan dt=_endTime-_startTime;
                // A zero or negative span, as after an InitTrend with no points, leaves the
                // current range unchanged.
                if(dt.TotalMilliseconds >0)
                {

                    if(dt.TotalDays*1152*(Screen.PrimaryScreen.Bounds.Width-(this.Width - chartControlTrend.PrimaryXAxis.Size.Width))/((chartControlTrend.PrimaryXAxis.Size.Width * Screen.PrimaryScreen.Bounds.Width))<17 )
                        chartControlTrend.PrimaryXAxis.DateTimeRange = new  ChartDateTimeRange(_startTime, _endTime, Math.Max(dt.TotalMilliseconds*4.5*1152*(Screen.PrimaryScreen.Bounds.Width-(this.Width - chartControlTrend.PrimaryXAxis.Size.Width))/(48000d*Screen.PrimaryScreen.Bounds.Width *(chartControlTrend.PrimaryXAxis.Size.Width)),1) , ChartDateTimeIntervalType.Seconds);
                    else
                        chartControlTrend.PrimaryXAxis.DateTimeRange = new  ChartDateTimeRange(_startTime, _endTime, Math.Max(dt.TotalMilliseconds*2.25*1152*(Screen.PrimaryScreen.Bounds.Width-(this.Width - chartControlTrend.PrimaryXAxis.Size.Width))/(48000d*Screen.PrimaryScreen.Bounds.Width *(chartControlTrend.PrimaryXAxis.Size.Width)),1) , ChartDateTimeIntervalType.Seconds);

                }

            }
            catch{}
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// Returns the value unchanged when both units are equal, and "" when the value is null or
        /// empty or either unit is missing. Callers using TryParse therefore skip such values.
        /// </summary>
        private string ConvertUOM(string oldUOMValue,string newUOMValue,string propVal)
        {
            string retVal="";
            if(propVal!=null && propVal!="")
            {
                if(oldUOMValue==newUOMValue)
                    retVal=propVal;
                else
                {
                    if(oldUOMValue!=null && oldUOMValue!="" && newUOMValue!=null && newUOMValue!="")
                        retVal= UOMConversionUtility.ConvertUOM(oldUOMValue, newUOMValue,propVal); 	   
                }
            }
            return retVal;
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal: a'b becomes
        /// a''b. Null is returned as is.
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            if(value==null)
                return value;
            return value.Replace("'","''");
        }


        #endregion
        #region Dispose methods
        /// <summary>
        /// The event is unhooked whether or not disposing is true, so the run controller stops
        /// calling into this control.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            _bellatorApp.RunControllerObj.TrendPointRecieved-=new TrendPointRecievedDel(RunControllerObj_TrendPointRecieved);

            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #endregion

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
            // UserControlMultiTrendSingleGraph
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.chartControlTrend);
            this.Name = "UserControlMultiTrendSingleGraph";
            this.Size = new System.Drawing.Size(554, 500);
            this.Load += new System.EventHandler(this.UserControlMultiTrendSingleGraph_Load);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
