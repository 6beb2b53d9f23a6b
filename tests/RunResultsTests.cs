// What an offline run from the run control panel (310) takes, records, trends, overrides and rolls
// up, over the project of PEAdvisorWithAPlantItem with P-101's Head worked out from its Flow, the
// Flow mapped to historian tag FI-101 in 140 and a data set of the panel's window holding FI-101.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Syncfusion.Windows.Forms.Tools;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.PEAdvisor;
using Xunit;

namespace Valnoria.Tests
{
    public class RunResultsTests : IClassFixture<PEAdvisorWithAPlantItem>, IDisposable
    {
        private const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;
        private readonly LoggedInPEAdvisor _pe;
        private readonly List<Action> _undo = new List<Action>();
        private BELLATORSiteComponentProperty _flow, _head;

        public RunResultsTests(PEAdvisorWithAPlantItem model)
        {
            _pe = model.PE;
            // The recording values, offline and tuning databases (the test database) made active as
            // the database settings window does.
            var options = _pe.App.GetOptions();
            var db = options.DataBaseConnectionInfosObj[options.SelectedDBIndex];
            var recording = new BELLATORRecordingValuesConnection();
            var offline = new BELLATOROfflineConnection();
            var tuning = new BELLATORTuningConnection();
            foreach (BaseObject profile in new BaseObject[] { recording, offline, tuning })
                foreach (var setting in new Dictionary<string, object> { { "DatabaseName", db.DatabaseName },
                    { "DatabaseType", "SQLSERVER" }, { "ServerName", db.ServerName }, { "UserName", db.DatabaseUser }, { "IsActive", true } })
                    profile.GetType().GetProperty(setting.Key).SetValue(profile, setting.Value, null);
            recording.Passwd = db.DatabasePWD;
            options.RecordingValuesConnectionObj.Clear();
            options.RecordingValuesConnectionObj.Add(recording);
            options.OfflineConnectionObj.Add(offline);
            options.TuningConnectionObj.Add(tuning);
            _undo.Add(() => { options.OfflineConnectionObj.Remove(offline); options.TuningConnectionObj.Remove(tuning); });
            string scriptRunner = Path.Combine(Application.StartupPath, "Valnoria.Elronor.ScriptRunner.dll");
            if (!File.Exists(scriptRunner))
                File.Copy(typeof(Valnoria.Elronor.ScriptRunner.BELLATORScriptRunner).Assembly.Location, scriptRunner);
            // The run controller and the recording values manager started as at the program's start.
            RunController runner = _pe.App.RunControllerObj;
            Assert.True(runner.Initialize());
            foreach (string name in new[] { "ReceivedPoint", "RunCycleCompleted", "RunCompleted", "RunStarted" })
            {
                EventInfo runEvent = runner.GetType().GetEvent(name);
                Delegate handler = Delegate.CreateDelegate(runEvent.EventHandlerType, _pe.App, "_runController_" + name);
                runEvent.AddEventHandler(runner, handler);
                _undo.Add(() => runEvent.RemoveEventHandler(runner, handler));
            }
            _pe.App.RecordingValuesManagerObj = new RecordingValuesManager();
            _pe.App.RecordingValuesManagerObj.Initialize();
            MakeModel();
        }

        public void Dispose()
        {
            var failed = new List<string>();
            for (int i = _undo.Count - 1; i >= 0; i--)
                try { _undo[i](); }
                catch (Exception e) { failed.Add(e.ToString()); }
            BELLATORModel.Initialize(_pe.App.DBManagerObj);
            Assert.True(failed.Count == 0, string.Join("\n", failed));
        }

        private static object Field(object target, string name)
        {
            return target.GetType().GetField(name, Private | BindingFlags.Public).GetValue(target);
        }

        private void Save(CustomCollection collection, BaseObject item)
        {
            collection.Add(item);
            _pe.App.DBManagerObj.CommitCollection(collection.GetChanges());
            Assert.False(item.HasError, item.ErrMsg);
            collection.RefreshCollection();
            var owner = (CustomCollection)Activator.CreateInstance(collection.GetType());
            _undo.Add(() => { if (collection.Contains(item)) collection.Remove(item); item.MarkForDeletion(); owner.Add(item); _pe.App.DBManagerObj.CommitCollection(owner); });
        }

        private static BELLATORSiteComponentProperty Attribute(string item, string name)
        {
            string id = BELLATORModel.SiteComponentsObj.GetSiteComponentByName(item).SiteComponentID;
            foreach (BELLATORSiteComponentProperty p in BELLATORModel.SiteComponentPropertiesObj)
                if (p.Name == name && p.ComponentID == id) return p;
            return null;
        }

        private void AssertNoFaults()
        {
            var faults = new List<string>();
            foreach (log4net.Core.LoggingEvent e in _pe.Log.GetEvents())
                // The run controller logs each step of the run as an error ("... Called").
                if (e.Level >= log4net.Core.Level.Warn && !e.LoggerName.EndsWith(".BELLATORBindingManager") && !e.RenderedMessage.EndsWith(" Called"))
                    faults.Add(e.LoggerName + ": " + e.RenderedMessage);
            foreach (Exception e in _pe.Errors) faults.Add(e.ToString());
            Assert.True(faults.Count == 0, string.Join("\n", faults));
        }

        /// <summary>
        /// P-101's Head, worked out as 2 × its Flow before the models run; the historian tag FI-101,
        /// which the user maps to P-101's Flow in 140 (its plant item tree, attribute, tag, Map and
        /// Save).
        /// </summary>
        private void MakeModel()
        {
            _flow = Attribute("P-101", "Flow");
            var head = new BELLATORSiteComponentProperty();
            head.Name = "Head";
            head.ComponentID = _flow.ComponentID;
            head.Type = _flow.Type;
            head.ModeID = true;
            Save(BELLATORModel.SiteComponentPropertiesObj, head);
            var value = new BELLATORSiteComponentPropertyValue();
            value.SiteComponentPropertyID = head.ID;
            value.ModeID = "1";
            value.Direction = "1";
            var formula = new BELLATORFormula();
            formula.FormulaName = "Head from flow";
            formula.Expression = "A * 2";
            formula.IsFormula = true;
            formula.PreCalc = true;
            formula.ModeID = "1";
            formula.SourceCollectionName = typeof(BELLATORSiteComponentPropertyValue).ToString();
            formula.SourceObjectID = value.ID;
            formula.SourcePropertyID = head.ID;
            var param = new BELLATORFormulaParam();
            param.FormulaID = formula.ID;
            param.ParamName = "A";
            param.ModeID = "1";
            param.SourceCollectioName = formula.SourceCollectionName;
            param.SourceOBJID = _flow.ID;
            formula.Params.Add(param);
            value.FormulaID = formula.ID;
            Save(BELLATORModel.PropertyValuesObj, value);
            Save(BELLATORModel.FormulasObj, formula);
            _undo.Add(() => { param.MarkForDeletion(); var saved = new BELLATORFormulaParams(); saved.Add(param); _pe.App.DBManagerObj.CommitCollection(saved); });
            var tag = new BELLATORHistData();
            tag.HistTag = "FI-101";
            // What 150 asks of a point before it saves it.
            tag.MeasType = "I";
            tag.CalibrationFactor = "1";
            tag.OffConditionSubstituteValue = tag.OnOffThresholdLowerLimit = tag.ValidRangeLowerLimit = "0";
            tag.OnOffThresholdUpperLimit = tag.ValidRangeUpperLimit = "100";
            Save(BELLATORModel.HistDatas, tag);
            Assert.True(BELLATORModel.Initialize(_pe.App.DBManagerObj));

            Assert.True(_pe.App.LRRUIManagerObj.ShowWindow(140));
            var mapping = (Form)_pe.App.LRRUIManagerObj._windowStore[140];
            var tree = (TreeViewAdv)Field(mapping, "treeViewAdv1");
            tree.SelectedNode = Find(tree.Nodes, "P-101");
            Pick(mapping, "gridComponentProperties", "Name", "Flow");
            Pick(mapping, "gridHistTags", "HistTag", "FI-101");
            ((ToolStripItem)Field(mapping, "btnMap")).PerformClick();
            mapping.GetType().GetMethod("Save").Invoke(mapping, null);
            mapping.Close();
            _undo.Add(() =>
            {
                var saved = new BELLATORHistPropCompPropMappings();
                _pe.App.DBManagerObj.PopulateCollection(saved);
                foreach (BELLATORHistPropCompPropMapping m in saved)
                    if (m.HistPropID == tag.HistTagUID) m.MarkForDeletion();
                _pe.App.DBManagerObj.CommitCollection(saved);
            });
            Assert.True(BELLATORModel.Initialize(_pe.App.DBManagerObj));
            _flow = Attribute("P-101", "Flow");
            _head = Attribute("P-101", "Head");
        }

        private static TreeNode Find(TreeView tree, string text)
        {
            var nodes = new List<TreeNode>(tree.Nodes.Cast<TreeNode>());
            for (int i = 0; i < nodes.Count; i++) nodes.AddRange(nodes[i].Nodes.Cast<TreeNode>());
            return nodes.First(n => n.Text == text);
        }

        private static TreeNodeAdv Find(TreeNodeAdvCollection nodes, string text)
        {
            foreach (TreeNodeAdv node in nodes)
            {
                TreeNodeAdv found = node.Text.StartsWith(text) ? node : Find(node.Nodes, text);
                if (found != null) return found;
            }
            return null;
        }

        private static void Pick(Form view, string grid, string column, string text)
        {
            foreach (Syncfusion.Grouping.Record record in ((GridGroupingControl)Field(view, grid)).Table.Records)
                if (Convert.ToString(record.GetValue(column)) == text) { record.SetCurrent(); return; }
            Assert.True(false, text + " is not listed in " + grid);
        }

        /// <summary>
        /// The Run menu opens the panel; the user picks the offline source, optionally ticks Record
        /// Run with a run's name, and runs the entered window, whose data set holds FI-101 at 13
        /// (or, with a window's units and size given, the set an earlier run saved for it).
        /// </summary>
        private void RunOffline(string recordAs, string units = null, string size = null)
        {
            _pe.Log.Clear();
            _pe.Errors.Clear();
            bool completed = false;
            EventHandler done = (s, e) => completed = true;
            _pe.App.RunControllerObj.RunCompleted += done;
            Assert.True(_pe.App.LRRUIManagerObj.ShowWindow(310, new ArrayList { _pe.App.RunOptionsObj, null }));
            var panel = (Form)_pe.App.LRRUIManagerObj._windowStore[310];
            try
            {
                var source = (ComboBox)Field(panel, "cmbDataSourceType");
                source.SelectedIndex = 1;
                // Leaving a box writes it to the set through its binding (Mono's
                // ContainerControl.Validate, which the panel calls, does not).
                source.DataBindings["Text"].WriteValue();
                // A data window of 1 Hr, picked and typed as the user does.
                var window = _pe.App.ActiveRunControlSet.DataWindowObj;
                int oldSize = window.DataWindowSize; string oldUnits = window.DataWindowUnits;
                _undo.Add(() => { window.DataWindowSize = oldSize; window.DataWindowUnits = oldUnits; });
                ((ComboBox)Field(panel, "cmbDataWindowUnits")).SelectedItem = units ?? "Hr";
                ((TextBox)Field(panel, "txtDataWindowSize")).Text = size ?? "1";
                if (recordAs != null)
                {
                    var record = (CheckBox)Field(panel, "chkRecordValues");
                    record.Checked = true;
                    record.DataBindings["Checked"].WriteValue();
                    _undo.Add(() => _pe.App.ActiveRunControlSet.RecordValues = false);
                    var name = (ComboBox)Field(panel, "cmbRecordRun");
                    name.Text = recordAs;
                    Assert.Equal(recordAs, name.Text);
                }
                var set = _pe.App.ActiveRunControlSet;
                if (units == null) MakeDataSet(set.DataWindowObj.StartTime);

                ((Button)Field(panel, "btnRunEnteredWindow")).PerformClick();
                for (DateTime until = DateTime.Now.AddSeconds(60); !completed && DateTime.Now < until; System.Threading.Thread.Sleep(20))
                    Application.DoEvents();
                for (DateTime until = DateTime.Now.AddSeconds(2); DateTime.Now < until; System.Threading.Thread.Sleep(20))
                    Application.DoEvents();
                Assert.True(completed);
                Assert.Equal("Exec Engine Completed", ((Label)Field(panel, "lblStatus")).Text);
            }
            finally
            {
                _pe.App.RunControllerObj.RunCompleted -= done;
                panel.Close();
            }
        }

        /// <summary>A data set of the hour from the given start holding FI-101 at 13.</summary>
        private void MakeDataSet(DateTime start)
        {
            var dataSet = new BELLATORHistSavedSet();
            dataSet.Name = "Run results test";
            dataSet.StartTime = start;
            dataSet.EndTime = dataSet.StartTime.AddHours(1);
            dataSet.ObjectState = Valnoria.Globals.Enums.DBOperation.Create;
            var point = new LordaVexPoint();
            point.DataSetID = dataSet.ID;
            point.HistTag = "FI-101";
            point.StartOfPeriodValue = point.EndOfPeriodValue = point.SpotValue = point.AverageValueForPeriodEntered = "13";
            point.ObjectState = Valnoria.Globals.Enums.DBOperation.Create;
            var store = (Valnoria.LightRidge.HistorianConnect.TuningHistorian)_pe.App.LoadedOffLineHistorianAssemblies[_pe.App.TUNNING];
            store.CommitObject(dataSet);
            store.CommitObject(point);
            _undo.Add(() => { point.MarkForDeletion(); store.CommitObject(point); dataSet.MarkForDeletion(); store.CommitObject(dataSet); });
        }

        /// <summary>
        /// FI-101's source the PI historian's online connection (remote, at the stand-in, which serves
        /// FI-101 up to now), no tuning database: a run of the panel's online source (its first entry)
        /// advanced to now, with Save data in PE-Advisor Online Plant Database ticked, takes the served
        /// value for P-101's Flow and saves it; an offline run of its window takes the saved value.
        /// </summary>
        [Fact]
        public void AnOnlineRunTakesThePIHistoriansValue()
        {
            using (var host = new Valnoria.Stubs.Historians.HistorianServerDomain("LordaVexService"))
            {
                host.Archive.AddValue("127.0.0.1", "FI-101", new DateTime(2020, 1, 1), "41.5");
                host.Archive.AddValue("127.0.0.1", "FI-101", DateTime.Now.AddSeconds(-30), "41.5");
                var source = BELLATORModel.ChildModel.TagSourceInfos.GetSourceInfoByTypeName("Valnoria.LightRidge.HistorianConnect.OnLineHistorian");
                string program = Path.Combine(Application.StartupPath, source.AssemblyName);
                if (!File.Exists(program))
                    File.Copy(typeof(Valnoria.LightRidge.HistorianConnect.OnLineHistorian).Assembly.Location, program);
                var connection = new BELLATOROnlineAdaptorConnection();
                connection.SourceType = source.ID;
                foreach (BELLATORConnectionType type in BELLATORModel.ChildModel.ConnectionTypes)
                    if (type.ConnectionType == "Remote") connection.ConnectionType = type.ID;
                connection.AdaptorName = "PI";
                connection.ServerName = "127.0.0.1";
                connection.PortNumber = host.Port.ToString();
                connection.DatabaseName = "LordaVexService";
                connection.IsActive = true;
                connection.UseSimulator = false;
                Save(BELLATORModel.ChildModel.OnlineAdaptorConnections, connection);
                _undo.Add(() => _pe.App.LoadedOnLineHistorianAssemblies.Remove(connection.ConnectID));
                var tag = BELLATORModel.HistDatas.Cast<BELLATORHistData>().First(t => t.HistTag == "FI-101");
                tag.SourceType = connection.ConnectID;
                tag.ServerID = "127.0.0.1";
                _pe.App.DBManagerObj.CommitCollection(BELLATORModel.HistDatas.GetChanges());
                BELLATORModel.HistDatas.RefreshCollection();
                // No tuning database, as on a new database (the manual entry store, Tuning, is then not loaded).
                var options = _pe.App.GetOptions();
                var tunings = options.TuningConnectionObj.Cast<BELLATORTuningConnection>().ToList();
                options.TuningConnectionObj.Clear();
                _undo.Add(() => tunings.ForEach(t => { if (!options.TuningConnectionObj.Contains(t)) options.TuningConnectionObj.Add(t); }));
                _pe.App.LoadedOffLineHistorianAssemblies.Remove(_pe.App.TUNNING);
                // The program's start connects the online historians.
                Assert.True(_pe.App.RunControllerObj.Initialize());

                _pe.Errors.Clear();
                bool completed = false;
                EventHandler done = (s, e) => completed = true;
                _pe.App.RunControllerObj.RunCompleted += done;
                Assert.True(_pe.App.LRRUIManagerObj.ShowWindow(310, new ArrayList { _pe.App.RunOptionsObj, null }));
                var panel = (Form)_pe.App.LRRUIManagerObj._windowStore[310];
                try
                {
                    var dataSource = (ComboBox)Field(panel, "cmbDataSourceType");
                    dataSource.SelectedIndex = 0;
                    dataSource.DataBindings["Text"].WriteValue();
                    // A data window of 5 minutes, up to now: the units first, as a size typed
                    // with no units picked (a new database's run set has none) is read back as 0.
                    var window = _pe.App.ActiveRunControlSet.DataWindowObj;
                    int oldSize = window.DataWindowSize; string oldUnits = window.DataWindowUnits;
                    // The run moves the window up to now: put back, or the next test's hour from
                    // its start would end in the future and its run wait for it.
                    DateTime oldStart = window.StartTime, oldEnd = window.EndTime;
                    _undo.Add(() => { window.DataWindowSize = oldSize; window.DataWindowUnits = oldUnits; window.StartTime = oldStart; window.EndTime = oldEnd; });
                    var units = (ComboBox)Field(panel, "cmbDataWindowUnits");
                    units.SelectedItem = "Min";
                    units.DataBindings["Text"].WriteValue();
                    var size = (TextBox)Field(panel, "txtDataWindowSize");
                    size.Text = "5";
                    size.DataBindings["Text"].WriteValue();
                    var save = (CheckBox)Field(panel, "chkSaveOfflinehistorian");
                    save.Checked = true;
                    save.DataBindings["Checked"].WriteValue();
                    _undo.Add(() =>
                    {
                        _pe.App.ActiveRunControlSet.SaveToOfflineHistorian = false;
                        var sets = new BELLATORHistSavedSets();
                        _pe.App.DBManagerObj.PopulateCollection(sets);
                        var points = new LordaVexPoints();
                        _pe.App.DBManagerObj.PopulateCollection(points);
                        foreach (LordaVexPoint point in points) if (point.HistTag == "FI-101") point.MarkForDeletion();
                        foreach (BELLATORHistSavedSet set in sets) if (set.Name.StartsWith("DataSet ")) set.MarkForDeletion();
                        _pe.App.DBManagerObj.CommitCollection(points);
                        _pe.App.DBManagerObj.CommitCollection(sets);
                    });
                    ((Button)Field(panel, "btnRunAdvance")).PerformClick();
                    for (DateTime until = DateTime.Now.AddSeconds(60); !completed && DateTime.Now < until; System.Threading.Thread.Sleep(20))
                        Application.DoEvents();
                    Assert.True(completed);
                    save.Checked = false;
                    save.DataBindings["Checked"].WriteValue();
                }
                finally
                {
                    _pe.App.RunControllerObj.RunCompleted -= done;
                    panel.Close();
                }
                Assert.Equal("41.5", _flow.GetValueObjectForPropertyMode("1").PropertyValue);
                // The tuning database named again in the options (the offline source checks it) and
                // the value typed over in the meantime; the offline run of the online run's window.
                tunings.ForEach(t => options.TuningConnectionObj.Add(t));
                Assert.True(_pe.App.RunControllerObj.Initialize());
                _flow.GetValueObjectForPropertyMode("1").PropertyValue = "12.5";
                RunOffline(null, "Min", "5");
                Assert.Equal("41.5", _flow.GetValueObjectForPropertyMode("1").PropertyValue);
            }
        }

        /// <summary>
        /// The panel's PE-Advisor Online Plant Data source (its third entry) passes the run settings
        /// check: a run advanced to now completes, with no message box.
        /// </summary>
        [Fact]
        public void APlantDataRunPassesTheRunSettingsCheck()
        {
            var shown = new List<string>();
            EventHandler idle = (s, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                    if (form.Visible && form.GetType().FullName.StartsWith("System.Windows.Forms.MessageBox")) { shown.Add(form.Controls.Cast<Control>().Select(c => c.Text).FirstOrDefault(t => t != "OK")); form.Close(); }
            };
            bool completed = false;
            EventHandler done = (s, e) => completed = true;
            _pe.App.RunControllerObj.RunCompleted += done;
            Application.Idle += idle;
            Assert.True(_pe.App.LRRUIManagerObj.ShowWindow(310, new ArrayList { _pe.App.RunOptionsObj, null }));
            var panel = (Form)_pe.App.LRRUIManagerObj._windowStore[310];
            try
            {
                var dataSource = (ComboBox)Field(panel, "cmbDataSourceType");
                dataSource.SelectedIndex = 2;
                dataSource.DataBindings["Text"].WriteValue();
                ((Button)Field(panel, "btnRunAdvance")).PerformClick();
                for (DateTime until = DateTime.Now.AddSeconds(60); !completed && DateTime.Now < until; System.Threading.Thread.Sleep(20))
                    Application.DoEvents();
            }
            finally
            {
                Application.Idle -= idle;
                _pe.App.RunControllerObj.RunCompleted -= done;
                panel.Close();
            }
            Assert.Empty(shown);
            Assert.True(completed);
        }

        /// <summary>An offline run takes the data set's value of FI-101 for P-101's Flow and works out the Head from it.</summary>
        [Fact]
        public void AnOfflineRunTakesTheMappedTagsValue()
        {
            RunOffline(null);
            Assert.Equal("13", _flow.GetValueObjectForPropertyMode("1").PropertyValue);
            Assert.Equal("26", _head.GetValueObjectForPropertyMode("1").PropertyValue);
            AssertNoFaults();
        }

        /// <summary>An offline run of a 1 Hr window leaves the user's web-app record with size 1 and units Hr.</summary>
        [Fact]
        public void ARunsWebAppRecordHoldsTheWindowsSizeAndUnits()
        {
            RunOffline(null);
            System.Data.IDataReader reader = _pe.App.DBManagerObj.DataAdapterObj.GetDataReader("SELECT DWSize, DWUnits FROM DetailsForWebApp WHERE UID = '" + _pe.App.DBManagerObj.AccessControlModel.UserID + "'");
            try
            {
                Assert.True(reader.Read());
                Assert.Equal("1", reader[0].ToString());
                Assert.Equal("Hr", reader[1].ToString());
            }
            finally
            {
                reader.Close();
            }
        }

        /// <summary>
        /// P-101's Flow and Head marked recorded (as the unified view's Record Property Value
        /// dialog saves them) and the tool bar's Toggle Recording on; a run recorded as "Run A".
        /// Returns the rows the run recorded.
        /// </summary>
        private BELLATORSiteComponentPropertyValueChangeUserAndTimes RecordARun(out BELLATORRunRecord run)
        {
            foreach (BELLATORSiteComponentProperty attribute in new[] { _flow, _head })
            {
                var marked = new BELLATORUserSpecificRecordedProperty();
                marked.UID = _pe.App.UID;
                marked.SiteComponentPropertyID = attribute.ID;
                marked.SiteComponentID = attribute.ComponentID;
                marked.Name = attribute.Name;
                Save(BELLATORModel.UserSpecificRecordedProperties, marked);
            }
            MethodInfo toggle = typeof(PEMainWindow).GetMethod("tlbToggleRecording_Click", Private);
            toggle.Invoke(_pe.MainFrame, new object[] { null, EventArgs.Empty });
            _undo.Add(() => toggle.Invoke(_pe.MainFrame, new object[] { null, EventArgs.Empty }));
            RunOffline("Run A");
            RecordingValuesManager recording = _pe.App.RecordingValuesManagerObj;
            var sets = new BELLATORRunSets();
            recording.PopulateCollection(sets);
            var runs = new BELLATORRunRecords();
            recording.PopulateCollection(runs);
            var rows = new BELLATORSiteComponentPropertyValueChangeUserAndTimes();
            recording.PopulateCollection(rows);
            run = null;
            foreach (BELLATORRunSet set in sets)
                if (set.RunName == "Run A")
                {
                    foreach (BELLATORRunRecord r in runs) if (r.RunSetID == set.RunID) run = r;
                    _undo.Add(() => { set.ObjectState = Valnoria.Globals.Enums.DBOperation.Delete; recording.CommitObject(set); });
                }
            Assert.NotNull(run);
            BELLATORRunRecord made = run;
            BELLATORSiteComponentPropertyValueChangeUserAndTimes recorded = rows.GetSCPVChangeUserAndTimesByRunID(run.RunID);
            _undo.Add(() =>
            {
                foreach (BaseObject row in recorded) { row.ObjectState = Valnoria.Globals.Enums.DBOperation.Delete; recording.CommitObject(row); }
                made.ObjectState = Valnoria.Globals.Enums.DBOperation.Delete;
                recording.CommitObject(made);
            });
            return recorded;
        }

        /// <summary>A recorded run's rows hold the run's values of the recorded attributes.</summary>
        [Fact]
        public void ARecordedRunHoldsTheRunsValues()
        {
            BELLATORRunRecord run;
            var values = new Dictionary<string, string>();
            foreach (BELLATORSiteComponentPropertyValueChangeUserAndTime row in RecordARun(out run))
                values[row.EquipmentTag + " " + BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(row.SiteComponentPropertyID).Name] = row.PropertyValue;
            Assert.Equal(new[] { "P-101 Flow 13", "P-101 Head 26" }, values.Select(v => v.Key + " " + v.Value).OrderBy(v => v));
            AssertNoFaults();
        }

        /// <summary>
        /// P-101's Flow marked trended (as the unified view's Trend Property Value dialog saves it)
        /// and the tool bar's Toggle Trending on; the rows the runs write for it are deleted after.
        /// </summary>
        private void TrendFlow()
        {
            var marked = new BELLATORUserSpecificTrendedProperty();
            marked.UID = _pe.App.UID;
            marked.SiteComponentPropertyID = _flow.ID;
            marked.SiteComponentID = _flow.ComponentID;
            marked.Name = _flow.Name;
            Save(BELLATORModel.UserSpecificTrendedProperties, marked);
            MethodInfo toggle = typeof(PEMainWindow).GetMethod("tlbToggleTrending_Click", Private);
            toggle.Invoke(_pe.MainFrame, new object[] { null, EventArgs.Empty });
            _undo.Add(() => toggle.Invoke(_pe.MainFrame, new object[] { null, EventArgs.Empty }));
            Assert.True(_pe.App.ToggleTrending);
            RecordingValuesManager recording = _pe.App.RecordingValuesManagerObj;
            _undo.Add(() =>
            {
                var rows = new BELLATORSiteComponentPropertyValueChangeUserAndTimes();
                recording.PopulateCollection(rows, " WHERE EquipmentTag = 'P-101'");
                foreach (BaseObject row in rows) { row.ObjectState = Valnoria.Globals.Enums.DBOperation.Delete; recording.CommitObject(row); }
            });
        }

        /// <summary>
        /// Export Recorded Values: the user picks the recorded set and a file and presses OK; the
        /// file holds a row for each recorded attribute with its plant item and value.
        /// </summary>
        [Fact]
        public void ExportRecordedValuesWritesARowForEachRecordedAttribute()
        {
            // Trending on too: its rows go to the same run set.
            TrendFlow();
            BELLATORRunRecord run;
            RecordARun(out run);
            string file = Path.Combine(Path.GetTempPath(), "recorded-" + Guid.NewGuid() + ".xls");
            _undo.Add(() => File.Delete(file));
            bool answered = false;
            EventHandler idle = (sender, e) =>
            {
                foreach (Form form in new List<Form>(Application.OpenForms.Cast<Form>()))
                    if (form.Visible && form is ExportRecordValues && !answered)
                    {
                        answered = true;
                        ((ComboBox)Field(form, "cmbRun")).SelectedValue = run.RunSetID;
                        form.GetType().GetField("fname", Private).SetValue(form, file);
                        ((Button)Field(form, "btnOK")).PerformClick();
                    }
                    else if (form.Visible && form.GetType().Name == "MessageBoxForm") form.Close();
            };
            Application.Idle += idle;
            try { typeof(PEMainWindow).GetMethod("barItemExpRecordedValues_Click", Private).Invoke(_pe.MainFrame, new object[] { null, EventArgs.Empty }); }
            finally { Application.Idle -= idle; }
            Assert.True(answered);
            string[] lines = File.ReadAllLines(file);
            string prefix = run.RunName + "||" + run.StartTime + "|" + run.EndTime + "|P-101|";
            Assert.Contains(prefix + "Flow|13||", lines);
            Assert.Contains(prefix + "Head|26||", lines);
            Assert.Equal(3, lines.Length);
            AssertNoFaults();
        }

        /// <summary>
        /// A FuelRate roll-up of P-101's area over the Pump's Flow (the area's row the database adds
        /// for the new roll-up type, which the roll-up values window lists) is worked out by the run
        /// from the run's Flow.
        /// </summary>
        [Fact]
        public void TheRunWorksOutARollUpValue()
        {
            var type = new BELLATORRollUpType();
            type.RollUpType = "FuelRate";
            Save(BELLATORModel.RollUpTypes, type);
            _undo.Add(() =>
            {
                var added = new BELLATORRollUPValues();
                _pe.App.DBManagerObj.PopulateCollection(added);
                foreach (BELLATORRollUpValue v in added) if (v.RollUpTypeID == type.ID) v.MarkForDeletion();
                _pe.App.DBManagerObj.CommitCollection(added);
            });
            string area = BELLATORModel.SiteComponentsObj.GetSiteComponentByName("P-101").PlantUnit;
            BELLATORMasterProperty flow = BELLATORModel.MasterComponentPropertiesObj.GetMasterPropertyByID(_flow.PropertyID);
            flow.RollUpTypeID = type.ID;
            _pe.App.DBManagerObj.CommitCollection(BELLATORModel.MasterComponentPropertiesObj.GetChanges());
            _undo.Add(() => { flow.RollUpTypeID = ""; _pe.App.DBManagerObj.CommitCollection(BELLATORModel.MasterComponentPropertiesObj.GetChanges()); });
            Assert.True(BELLATORModel.Initialize(_pe.App.DBManagerObj));
            _flow = Attribute("P-101", "Flow");
            _head = Attribute("P-101", "Head");
            RunOffline(null);
            var saved = new BELLATORRollUPValues();
            _pe.App.DBManagerObj.PopulateCollection(saved);
            BELLATORRollUpValue worked = null;
            foreach (BELLATORRollUpValue v in saved) if (v.LevelID == area && v.RollUpTypeID == type.ID && v.ModeID == "1") worked = v;
            Assert.Equal("13", worked.RollUpValue);
            AssertNoFaults();
        }

        /// <summary>
        /// In the saved view form (410) the user ticks P-101 and its Flow, runs the view, types 15
        /// over the Flow's 12.5 and saves; the override is in the database, in the model loaded
        /// again (which the Overrides window lists) and applied at the next run (Head 30).
        /// </summary>
        [Fact]
        public void AnOverrideTypedInTheUnifiedViewIsSavedAndApplied()
        {
            Form view;
            var grid = ShowFlowInTheUnifiedView(out view);
            MethodInfo press = typeof(Control).GetMethod("OnKeyPress", Private);
            foreach (char key in "15") press.Invoke(grid, new object[] { new KeyPressEventArgs(key) });
            Assert.True(grid.CurrentCell.EndEdit());
            ((Valnoria.BusinessObjects.ILRRUIContainer)view).Save();
            _undo.Add(() =>
            {
                var saved = new BELLATOROverrides();
                _pe.App.DBManagerObj.PopulateCollection(saved);
                foreach (BELLATOROverride o in saved) if (o.SiteComponentPropertyID == _flow.ID) o.MarkForDeletion();
                _pe.App.DBManagerObj.CommitCollection(saved);
            });
            Assert.True(BELLATORModel.Initialize(_pe.App.DBManagerObj));
            BELLATOROverride made = BELLATORModel.ChildModel.Overrides.GetOverrideObjectByPropertyAndModeID(_flow.ID, "1");
            Assert.Equal("15", made.PostOverrideValue);
            _flow = Attribute("P-101", "Flow");
            _head = Attribute("P-101", "Head");
            _pe.App.ApplyOverrides();
            RunOffline(null);
            Assert.Equal("15", _flow.GetValueObjectForPropertyMode("1").PropertyValue);
            Assert.Equal("30", _head.GetValueObjectForPropertyMode("1").PropertyValue);
            AssertNoFaults();
        }

        /// <summary>
        /// In the saved view form (410) the user ticks P-101 and its Flow, runs the view and clicks
        /// P-101's Flow cell.
        /// </summary>
        private Syncfusion.Windows.Forms.Grid.GridControl ShowFlowInTheUnifiedView(out Form view)
        {
            Assert.True(_pe.App.LRRUIManagerObj.ShowWindow(410));
            view = (Form)_pe.App.LRRUIManagerObj._windowStore[410];
            Form shown = view;
            _undo.Add(() => shown.Close());
            Find((TreeView)Field(view, "trvMasterProps"), "P-101").Checked = true;
            Find((TreeView)Field(view, "trvMasterProps"), "Flow").Checked = true;
            view.GetType().GetMethod("btnExec_Click", Private).Invoke(view, new object[] { view, EventArgs.Empty });
            var grids = new List<Control> { view };
            for (int i = 0; i < grids.Count; i++) grids.AddRange(grids[i].Controls.Cast<Control>());
            var grid = grids.OfType<Syncfusion.Windows.Forms.Grid.GridControl>().Single();
            int row = 0, col = 0;
            for (int r = 1; r <= grid.RowCount; r++)
                for (int c = 1; c <= grid.ColCount; c++)
                    if (grid[r, 1].Text.EndsWith("Flow") && grid[1, c].Text == "P-101") { row = r; col = c; }
            // The program's own start fills the application's public rollback tables too.
            foreach (FieldInfo table in typeof(BELLATORApp).GetFields(BindingFlags.Instance | BindingFlags.Public))
                if (table.FieldType == typeof(Hashtable) && table.GetValue(_pe.App) == null) table.SetValue(_pe.App, new Hashtable());
            Assert.True(grid.CurrentCell.MoveTo(row, col));
            return grid;
        }

        /// <summary>
        /// P-101's Flow marked trended (as the unified view's Trend Property Value dialog saves it)
        /// and the tool bar's Toggle Trending on; after a run the user right-clicks the Flow's cell in
        /// the unified view and picks a scheme under View Trend: the chart plots the run's 13.
        /// </summary>
        [Fact]
        public void ViewTrendPlotsTheTrendedValuesOfARun()
        {
            TrendFlow();
            RunOffline(null);
            // A trend scheme of the user's settings, as the program's start loads it (LoadTrendSettings).
            Valnoria.LightRidge.PEAdvisor.UserControls.UserControlTrendOptions.HtSchemes.Add("Run trend", "Line|Circle|-16744448|-16744448");
            _undo.Add(() => Valnoria.LightRidge.PEAdvisor.UserControls.UserControlTrendOptions.HtSchemes.Remove("Run trend"));
            Form view;
            var grid = ShowFlowInTheUnifiedView(out view);
            // A right click on the cell pops its context menu up over the grid.
            ContextMenu menu = grid.ContextMenu;
            typeof(ContextMenu).GetField("src_control", Private).SetValue(menu, grid);
            typeof(Menu).Assembly.GetType("System.Windows.Forms.ContextMenu").GetMethod("OnPopup", Private).Invoke(menu, new object[] { EventArgs.Empty });
            MenuItem viewTrend = menu.MenuItems[0];
            Assert.True(viewTrend.Enabled);
            string message = null;
            EventHandler idle = (sender, e) =>
            {
                foreach (Form form in new List<Form>(Application.OpenForms.Cast<Form>()))
                    if (form.Visible && form.GetType().Name.Contains("MessageBox")) { message = form.Text + " " + string.Join(" ", form.Controls.Cast<Control>().Select(c => c.Text)); form.Close(); }
            };
            Application.Idle += idle;
            try { viewTrend.MenuItems[0].PerformClick(); }
            finally { Application.Idle -= idle; }
            Assert.Null(message);
            var trend = Application.OpenForms.OfType<Trend>().Single();
            _undo.Add(() => trend.Close());
            var chart = (Syncfusion.Windows.Forms.Chart.ChartControl)Field(Field(trend, "_ucTrend"), "chartControlTrend");
            Assert.Contains(13.0, chart.Series.Cast<Syncfusion.Windows.Forms.Chart.ChartSeries>().SelectMany(series => series.Points.Cast<Syncfusion.Windows.Forms.Chart.ChartPoint>()).Select(point => point.YValues[0]));
            AssertNoFaults();
        }

        /// <summary>
        /// The batched (Ovation) historian: a point for each quoted tag of a call, the end times it is
        /// asked for, and a call that fails as a historian that times out.
        /// </summary>
        private sealed class BatchHistorian : Valnoria.LightRidge.HistorianConnect.OnLineHistorian, Valnoria.LightRidge.HistorianConnect.IHistorian
        {
            public readonly List<string> EndTimes = new List<string>();
            public int FailingCall;

            public new LordaVexPoints GetPoints(string tagName, string startTime, string endTime, string serverName, string dataType, string datasetID, string runType, int dataWndSize, string dataWndUnit)
            {
                EndTimes.Add(endTime);
                if (EndTimes.Count == FailingCall) throw new TimeoutException("historian timed out");
                var points = new LordaVexPoints();
                foreach (string tag in tagName.Split(','))
                    points.Add(new LordaVexPoint { HistTag = tag, AverageValueForPeriodEntered = "1" });
                return points;
            }
        }

        /// <summary>
        /// An online run of 06:00 to 07:00 with a 5 minute lag over the given number of tags of an
        /// Ovation connection that the program's start has connected: the tags of the points it queues.
        /// </summary>
        private List<string> RunBatched(int tags, BatchHistorian historian)
        {
            var connection = new BELLATOROnlineAdaptorConnection();
            connection.SourceType = BELLATORModel.ChildModel.TagSourceInfos.GetSourceInfoByTypeName("Valnoria.LightRidge.OvationAdaptor").ID;
            BELLATORModel.ChildModel.OnlineAdaptorConnections.Add(connection);
            historian.Initialized = true;
            _pe.App.LoadedOnLineHistorianAssemblies.Add(connection.ConnectID, historian);
            _undo.Add(() => _pe.App.LoadedOnLineHistorianAssemblies.Remove(connection.ConnectID));
            for (int i = 0; i < tags; i++)
                BELLATORModel.HistDatas.Add(new BELLATORHistData { HistTag = "OV-" + i, HistTagUID = Guid.NewGuid().ToString(), SourceType = connection.ConnectID });
            var set = new Valnoria.LightRidge.Runcontrol.RunControlSet();
            set.DataSourceType = "Online";
            set.RunSettingsObj.LagTime = 5;
            set.RunSettingsObj.LagTimeUnits = "Min";
            var controller = new RunController();
            foreach (var field in new Dictionary<string, object> { { "_app", _pe.App }, { "_runControlSet", set }, { "_currentRunMsg", new RunMessage() }, { "allowEvents", false } })
                typeof(RunController).GetField(field.Key, Private).SetValue(controller, field.Value);
            typeof(RunController).GetMethod("internalRun", Private).Invoke(controller, new object[] { "03/01/2024 06:00:00", "03/01/2024 07:00:00" });
            return ((Queue)Field(controller, "_runQueue")).Cast<RunQueue>().Select(q => q.histData.HistTag).Where(tag => tag.StartsWith("OV-")).ToList();
        }

        [Fact]
        public void BatchedTagsOfAnUnfilledBatchAreAskedUpToTheEndPlusTheLagOnce()
        {
            var historian = new BatchHistorian();
            Assert.Equal(new[] { "OV-0", "OV-1" }, RunBatched(2, historian));
            Assert.Equal(new[] { "03/01/2024 07:05:00" }, historian.EndTimes);
        }

        [Fact]
        public void ABatchThatFailsAfterAnotherQueuesNoPointTwice()
        {
            // 659 tags: a full batch of 329, one of 329 whose call fails, and the last tag.
            var historian = new BatchHistorian { FailingCall = 2 };
            List<string> queued = RunBatched(659, historian);
            Assert.Equal(3, historian.EndTimes.Count);
            Assert.Equal(queued.Distinct(), queued);
        }
    }
}
