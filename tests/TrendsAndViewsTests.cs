// The PEAdvisor (020) trends of a plant item's attribute (480 → MultiTrend) and the saved views
// listed in the organize-views list, over the project of PEAdvisorWithAPlantItem.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using Syncfusion.Windows.Forms.Tools.XPMenus;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.PEAdvisor;
using Valnoria.LightRidge.PEAdvisor.ScreenManagement;
using Valnoria.LightRidge.PEAdvisor.UserControls;
using Xunit;

namespace Valnoria.Tests
{
    public class TrendsAndViewsTests : IClassFixture<PEAdvisorWithAPlantItem>
    {
        private const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;
        private readonly LoggedInPEAdvisor _pe;

        public TrendsAndViewsTests(PEAdvisorWithAPlantItem model)
        {
            _pe = model.PE;
            // The start makes the recording values manager after the login (the fixture stops
            // before); its active recording values database, where runs record values, is here the
            // test database.
            var recording = new BELLATORRecordingValuesConnection();
            var db = _pe.App.GetOptions().DataBaseConnectionInfosObj[_pe.App.GetOptions().SelectedDBIndex];
            recording.ServerName = db.ServerName;
            recording.DatabaseName = db.DatabaseName;
            recording.DatabaseType = "SQLSERVER";
            recording.UserName = db.DatabaseUser;
            recording.Passwd = db.DatabasePWD;
            recording.IsActive = true;
            _pe.App.GetOptions().RecordingValuesConnectionObj.Clear();
            _pe.App.GetOptions().RecordingValuesConnectionObj.Add(recording);
            _pe.App.RecordingValuesManagerObj = new RecordingValuesManager();
            _pe.App.RecordingValuesManagerObj.Initialize();
        }

        private static object Field(object target, string name)
        {
            return target.GetType().GetField(name, Private).GetValue(target);
        }

        private static void Call(object target, string method, params object[] args)
        {
            target.GetType().GetMethod(method, Private).Invoke(target, args);
        }

        private static TreeNode Child(TreeNode node, string text)
        {
            foreach (TreeNode child in node.Nodes)
                if (child.Text == text) return child;
            throw new Xunit.Sdk.XunitException(text + " is not under " + node.Text);
        }

        private void AssertNoFaults()
        {
            var faults = new List<string>();
            foreach (log4net.Core.LoggingEvent e in _pe.Log.GetEvents())
                if (e.Level >= log4net.Core.Level.Warn) faults.Add(e.LoggerName + ": " + e.RenderedMessage);
            foreach (Exception e in _pe.Errors) faults.Add(e.ToString());
            Assert.True(faults.Count == 0, string.Join("\n", faults));
        }

        /// <summary>
        /// A one-row trend template (as the options' template page saves one); 480 then sets up a
        /// trend of it: the Flow of P-101 in the project's mode picked in its tree and added to the
        /// row, the trend named and saved. The caller deletes the returned template and trend.
        /// </summary>
        private MultiTrendForm SaveATrend(string name, out BELLATORTrendTemplate template)
        {
            var rows = new TemplateRows();
            rows.TrendSettings = new[] { new TrendSetting() };
            rows.TrendSettings[0].SchemeName = "1";
            rows.TrendSettings[0].SeriesType = "Line";
            rows.TrendSettings[0].SymbolShape = "Circle";
            rows.TrendSettings[0].SeriesInteriorColor = rows.TrendSettings[0].SymbolColor = "-65536";
            var bytes = new MemoryStream();
            new XmlSerializer(typeof(TemplateRows)).Serialize(new XmlTextWriter(bytes, Encoding.UTF8), rows);
            template = new BELLATORTrendTemplate();
            template.Name = name + " template";
            template.NoOfRows = 1;
            template.RowsInfo = bytes.ToArray();
            _pe.App.DBManagerObj.CommitObject(template);

            _pe.Log.Clear();
            _pe.Errors.Clear();
            Assert.True(_pe.App.LRRUIManagerObj.ShowWindow(480));
            var form = (MultiTrendForm)_pe.App.LRRUIManagerObj._windowStore[480];
            form.Refresh();
            ((ComboBox)Field(form, "comboBoxTemplates")).SelectedItem = template.Name;
            var tree = (TreeView)Field(form, "trvMasterProps");
            TreeNode flow = tree.Nodes[0];
            foreach (string text in new[] { "Rotating equipment", "Pump", "SiteComponents", "P-101", "Master Properties", "Flow" })
                flow = Child(flow, text);
            Call(form, "trvMasterProps_AfterSelect", tree, new TreeViewEventArgs(flow.Nodes[0], TreeViewAction.ByMouse));
            var row = (UserControlMultiTrendSelectionRow)((Panel)Field(form, "panel2")).Controls[0];
            Call(form, "buttonAdd_Click", row.buttonAdd, EventArgs.Empty);
            Assert.Equal("P-101:Flow:" + flow.Nodes[0].Text, row.labelRowDetails.Text);
            ((TextBox)Field(form, "textBoxMultiTrendName")).Text = name;
            form.Save();
            AssertNoFaults();
            return form;
        }

        /// <summary>The trend's and its template's rows go again.</summary>
        private void Delete(BELLATORTrendTemplate template, string trendName)
        {
            var trends = new BELLATORMultiAttributeTrendInfos();
            _pe.App.DBManagerObj.PopulateCollection(trends);
            foreach (BELLATORMultiAttributeTrendInfo trend in trends)
                if (trend.Name == trendName)
                {
                    trend.ObjectState = Valnoria.Globals.Enums.DBOperation.Delete;
                    _pe.App.DBManagerObj.CommitObject(trend);
                }
            template.ObjectState = Valnoria.Globals.Enums.DBOperation.Delete;
            _pe.App.DBManagerObj.CommitObject(template);
        }

        /// <summary>
        /// A trend set up in 480 and executed opens as a MultiTrend window whose chart is the
        /// trend of P-101's Flow: its series holds the value recorded for it (a row as a run of
        /// the run controller records it: its run, the attribute's name and the value's ID), drawn
        /// on a value axis around it, also when executed again for an attribute without a unit.
        /// </summary>
        [Fact]
        public void ATrendOfThePlantItemsFlowOpens()
        {
            BELLATORTrendTemplate template;
            MultiTrendForm form = SaveATrend("Pump flow", out template);
            var recorded = new BELLATORSiteComponentPropertyValueChangeUserAndTime();
            try
            {
                foreach (BELLATORSiteComponentPropertyValue value in BELLATORModel.PropertyValuesObj)
                    if (value.PropertyValue == "12.5") recorded.SiteComponentPropertyValueID = value.ID;
                recorded.RunID = "1";
                recorded.SiteComponentPropertyID = "Flow";
                recorded.PropertyValue = "12.5";
                recorded.StartTime = DateTime.Now.ToString(SymConverter.Culture);
                _pe.App.RecordingValuesManagerObj.CommitObject(recorded);
                Call(form, "btnExec_Click", null, EventArgs.Empty);
                AssertNoFaults();
                var trend = (MultiTrend)_pe.App.LRRUIManagerObj._windowStore["MultiTrend:Pump flow"];
                var chart = (UserControlTrend)((System.Collections.Hashtable)Field(trend, "_htTrends"))[0];
                Assert.Contains("P-101: Flow", (string)Field(chart, "_newText"));
                var series = ((Syncfusion.Windows.Forms.Chart.ChartControl)Field(chart, "chartControlTrend")).Series[0];
                Assert.Equal(1, series.Points.Count);
                Assert.Equal(12.5, series.Points[0].YValues[0]);
                // Drawn, its value axis spans the value (not down to the symbol's thickness, 1).
                var drawn = (Syncfusion.Windows.Forms.Chart.ChartControl)Field(chart, "chartControlTrend");
                var labels = new List<double>();
                drawn.ChartFormatAxisLabel += (sender, args) => { if (args.Axis == drawn.PrimaryYAxis) labels.Add(args.Value); };
                using (var shot = new System.Drawing.Bitmap(drawn.Width, drawn.Height))
                using (var g = System.Drawing.Graphics.FromImage(shot))
                    typeof(Control).GetMethod("OnPaint", Private).Invoke(drawn, new object[] { new PaintEventArgs(g, drawn.ClientRectangle) });
                Assert.NotEmpty(labels);
                Assert.All(labels, value => Assert.InRange(value, 11, 14));
                // Executed again, with the attribute's unit as 130 leaves an attribute it adds (none,
                // where the model's load gives ""): the chart still holds the value.
                var flow = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(((IProperty)Field(chart, "_iProp")).GetID());
                flow.UOM = null;
                Call(form, "btnExec_Click", null, EventArgs.Empty);
                flow.UOM = "";
                chart = (UserControlTrend)((System.Collections.Hashtable)Field(_pe.App.LRRUIManagerObj._windowStore["MultiTrend:Pump flow"], "_htTrends"))[0];
                Assert.Equal(1, ((Syncfusion.Windows.Forms.Chart.ChartControl)Field(chart, "chartControlTrend")).Series[0].Points.Count);
            }
            finally
            {
                recorded.ObjectState = Valnoria.Globals.Enums.DBOperation.Delete;
                _pe.App.RecordingValuesManagerObj.CommitObject(recorded);
                Delete(template, "Pump flow");
            }
        }

        /// <summary>
        /// The logarithmic-time trend of P-101's Flow (MultiTrend's for a row with Log ticked),
        /// drawn, labels its time axis with dates and its value axis with values.
        /// </summary>
        [Fact]
        public void ALogTrendLabelsItsValueAxisWithValues()
        {
            var recorded = new BELLATORSiteComponentPropertyValueChangeUserAndTime();
            foreach (BELLATORSiteComponentPropertyValue value in BELLATORModel.PropertyValuesObj)
                if (value.PropertyValue == "12.5") recorded.SiteComponentPropertyValueID = value.ID;
            recorded.RunID = "1";
            recorded.SiteComponentPropertyID = "Flow";
            recorded.PropertyValue = "12.5";
            recorded.StartTime = DateTime.Now.ToString(SymConverter.Culture);
            _pe.App.RecordingValuesManagerObj.CommitObject(recorded);
            try
            {
                var setting = new TrendSetting();
                setting.SchemeName = recorded.SiteComponentPropertyValueID;
                setting.SeriesType = "Line";
                setting.SymbolShape = "Circle";
                setting.SeriesInteriorColor = setting.SymbolColor = "-65536";
                using (var trend = new UserControlTrendLog())
                {
                    trend.InitTrend(setting, null);
                    var chart = (Syncfusion.Windows.Forms.Chart.ChartControl)Field(trend, "chartControlTrend");
                    Assert.Equal(1, chart.Series[0].Points.Count);
                    var labels = new List<Syncfusion.Windows.Forms.Chart.ChartFormatAxisLabelEventArgs>();
                    chart.ChartFormatAxisLabel += (sender, args) => labels.Add(args);
                    using (var shot = new System.Drawing.Bitmap(chart.Width, chart.Height))
                    using (var g = System.Drawing.Graphics.FromImage(shot))
                        typeof(Control).GetMethod("OnPaint", Private).Invoke(chart, new object[] { new PaintEventArgs(g, chart.ClientRectangle) });
                    Assert.Contains(labels, l => l.Axis == chart.PrimaryXAxis && l.Label.Contains("/"));
                    Assert.NotEmpty(labels.FindAll(l => l.Axis == chart.PrimaryYAxis));
                    Assert.All(labels.FindAll(l => l.Axis == chart.PrimaryYAxis), l => Assert.Equal(l.Value, double.Parse(l.Label), 3));
                }
            }
            finally
            {
                recorded.ObjectState = Valnoria.Globals.Enums.DBOperation.Delete;
                _pe.App.RecordingValuesManagerObj.CommitObject(recorded);
            }
        }

        /// <summary>
        /// A trend (one with a unit combo, as MultiTrend's rows make it) of P-101's Flow, 12.5 kg/h44
        /// recorded, whose attribute's unit is kg/h44, with lb/h44 of the same unit type in its
        /// combo and, if <paramref name="factor"/>, a conversion factor kg/h44 to lb/h44 of 2.
        /// </summary>
        private void InAFlowTrendInKg(bool factor, Action<ComboBox, UserControlTrend, Syncfusion.Windows.Forms.Chart.ChartControl, LRRUOM> act)
        {
            var recorded = new BELLATORSiteComponentPropertyValueChangeUserAndTime();
            BELLATORSiteComponentPropertyValue flow = null;
            foreach (BELLATORSiteComponentPropertyValue value in BELLATORModel.PropertyValuesObj)
                if (value.PropertyValue == "12.5") flow = value;
            recorded.SiteComponentPropertyValueID = flow.ID;
            recorded.RunID = "1";
            recorded.SiteComponentPropertyID = "Flow";
            recorded.PropertyValue = "12.5";
            recorded.StartTime = DateTime.Now.ToString(SymConverter.Culture);
            _pe.App.RecordingValuesManagerObj.CommitObject(recorded);
            var kg = new LRRUOM { Name = "kg/h44" };
            var lb = new LRRUOM { Name = "lb/h44" };
            string type = Guid.NewGuid().ToString();
            BELLATORModel.ChildModel.UOMs.Add(kg);
            BELLATORModel.ChildModel.UOMs.Add(lb);
            var xrefs = new[] { new LRRUOMTypeXRef { UOMType = type, UOM = kg.ID, Multiplier = "1" }, new LRRUOMTypeXRef { UOMType = type, UOM = lb.ID, Multiplier = "1" } };
            foreach (LRRUOMTypeXRef xref in xrefs) BELLATORModel.ChildModel.UOMTypeXRefs.Add(xref);
            var locale = new BELLATORMeasurementSystemDefinition();
            locale.MSID = BELLATORModel.ChildModel.BELLATORProjConfigObj.MeasurementSystemUserInterfaceID;
            locale.UOMTypeID = type;
            locale.UOMID = kg.ID;
            BELLATORModel.ChildModel.MeasSysDef.Add(locale);
            var twice = new BELLATORFormula();
            twice.Expression = "A * 2";
            twice.Params.Add(new BELLATORFormulaParam { ParamName = "A", SourceCollectioName = typeof(LRRUCF).ToString() });
            var ucf = new LRRUCF { ID = Guid.NewGuid().ToString(), FromUnit = kg.ID, ToUnit = lb.ID, ConversionFormula = twice.ID };
            if (factor)
            {
                BELLATORModel.FormulasObj.Add(twice);
                BELLATORModel.ChildModel.UCFs.Add(ucf);
            }
            var attribute = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(flow.SiteComponentPropertyID);
            string unit = flow.ModelUOM, attributeUnit = attribute.UOM;
            flow.ModelUOM = attribute.UOM = kg.ID;
            try
            {
                var setting = new TrendSetting();
                setting.SchemeName = flow.ID;
                setting.SeriesType = "Line";
                setting.SymbolShape = "Circle";
                setting.SeriesInteriorColor = setting.SymbolColor = "-65536";
                using (var units = new ComboBox())
                using (var trend = new UserControlTrend())
                {
                    units.BindingContext = new BindingContext();
                    trend.InitTrend(setting, units);
                    var chart = (Syncfusion.Windows.Forms.Chart.ChartControl)Field(trend, "chartControlTrend");
                    Assert.Equal(kg.ID, units.SelectedValue);
                    Assert.Equal(1, chart.Series[0].Points.Count);
                    act(units, trend, chart, lb);
                }
            }
            finally
            {
                flow.ModelUOM = unit;
                attribute.UOM = attributeUnit;
                BELLATORModel.ChildModel.UCFs.Remove(ucf);
                BELLATORModel.FormulasObj.Remove(twice);
                BELLATORModel.ChildModel.MeasSysDef.Remove(locale);
                foreach (LRRUOMTypeXRef xref in xrefs) BELLATORModel.ChildModel.UOMTypeXRefs.Remove(xref);
                BELLATORModel.ChildModel.UOMs.Remove(kg);
                BELLATORModel.ChildModel.UOMs.Remove(lb);
                recorded.ObjectState = Valnoria.Globals.Enums.DBOperation.Delete;
                _pe.App.RecordingValuesManagerObj.CommitObject(recorded);
            }
        }

        /// <summary>
        /// The Flow trend in kg/h44 whose unit combo is set to lb/h44, a unit with no conversion
        /// factor from kg/h44: the chart keeps the series it showed.
        /// </summary>
        [Fact]
        public void ATrendKeepsItsSeriesWhenItsValuesDoNotConvertToThePickedUnit()
        {
            InAFlowTrendInKg(false, (units, trend, chart, lb) =>
            {
                units.SelectedValue = lb.ID;
                Assert.Equal(1, chart.Series.Count);
                Assert.Equal(12.5, chart.Series[0].Points[0].YValues[0]);
            });
        }

        /// <summary>
        /// The Flow trend in kg/h44 set to lb/h44 (twice kg/h44): 12.5 shows as 25, and a value of
        /// 10 recorded after it joins as 20.
        /// </summary>
        [Fact]
        public void AValueRecordedAfterATrendsUnitIsPickedShowsInThatUnit()
        {
            InAFlowTrendInKg(true, (units, trend, chart, lb) =>
            {
                units.SelectedValue = lb.ID;
                Assert.Equal(25.0, chart.Series[0].Points[0].YValues[0]);
                var later = new BELLATORSiteComponentPropertyValueChangeUserAndTime();
                later.PropertyValue = "10";
                later.StartTime = DateTime.Now.AddMinutes(1).ToString(SymConverter.Culture);
                Call(trend, "AddPoint", later);
                Assert.Equal(20.0, chart.Series[0].Points[1].YValues[0]);
            });
        }

        /// <summary>
        /// A trend saved in 480 is listed in the organize-views list (as the main window's menu
        /// opens it); ticked there it gets its entry in the views menu, which reopens it.
        /// </summary>
        [Fact]
        public void ASavedTrendReopensFromTheOrganizeViewsList()
        {
            BELLATORTrendTemplate template;
            SaveATrend("Pump trend", out template);
            try
            {
                var menu = (ParentBarItem)Field(_pe.MainFrame, "parentBarItem18");
                var list = new ScreenListView(menu, (MainFrameBarManager)Field(_pe.MainFrame, "mainFrameBarManager1"));
                TreeNode node = null;
                foreach (TreeNode n in list.trvSearchLevels.Nodes[0].Nodes)
                    if (n.Text == "Pump trend") node = n;
                Assert.NotNull(node);
                node.Checked = true;
                Assert.True(list.PopulateBarItems());
                BarItem entry = null;
                foreach (BarItem folder in menu.Items)
                    if (folder is ParentBarItem)
                        foreach (BarItem item in ((ParentBarItem)folder).Items)
                            if (item.Text == "Pump trend") entry = item;
                entry.PerformClick();
                AssertNoFaults();
                Assert.IsType<MultiTrend>(_pe.App.LRRUIManagerObj._windowStore["MultiTrend:Pump trend"]);
            }
            finally
            {
                Delete(template, "Pump trend");
            }
        }

        /// <summary>
        /// A saved trend whose settings change and are saved again as 480 saves an existing name
        /// (its name set again, committed as modified) keeps the new settings in the database.
        /// </summary>
        [Fact]
        public void ATrendSavedAgainKeepsItsNewSettings()
        {
            var trend = new BELLATORMultiAttributeTrendInfo();
            trend.TemplateID = "settings-template";
            trend.Name = "Settings trend";
            trend.TrendInfo = new byte[] { 1, 2, 3 };
            _pe.App.DBManagerObj.CommitObject(trend);
            try
            {
                BELLATORMultiAttributeTrendInfo saved = null;
                var trends = new BELLATORMultiAttributeTrendInfos();
                _pe.App.DBManagerObj.PopulateCollection(trends);
                foreach (BELLATORMultiAttributeTrendInfo t in trends)
                    if (t.Name == "Settings trend") saved = t;
                saved.Name = "Settings trend";
                saved.TrendInfo = new byte[] { 4, 5 };
                saved.ObjectState = Valnoria.Globals.Enums.DBOperation.Modify;
                _pe.App.DBManagerObj.CommitObject(saved);

                trends = new BELLATORMultiAttributeTrendInfos();
                _pe.App.DBManagerObj.PopulateCollection(trends);
                foreach (BELLATORMultiAttributeTrendInfo t in trends)
                    if (t.Name == "Settings trend") saved = t;
                Assert.Equal(new byte[] { 4, 5 }, saved.TrendInfo);
            }
            finally
            {
                trend.ObjectState = Valnoria.Globals.Enums.DBOperation.Delete;
                _pe.App.DBManagerObj.CommitObject(trend);
            }
        }
    }
}
