// A run started from the run control panel (window 310), opened as the main window's Run menu
// opens it, over the project with the plant item P-101 (PEAdvisorWithAPlantItem).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.PEAdvisor;
using Xunit;

namespace Valnoria.Tests
{
    public class RunControlPanelTests : IClassFixture<PEAdvisorWithAPlantItem>
    {
        private const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;
        private readonly LoggedInPEAdvisor _pe;

        public RunControlPanelTests(PEAdvisorWithAPlantItem model)
        {
            _pe = model.PE;
        }

        private static object Field(object target, string name)
        {
            return target.GetType().GetField(name, Private).GetValue(target);
        }

        private void Commit(CustomCollection collection, BaseObject item)
        {
            collection.Add(item);
            _pe.App.DBManagerObj.CommitCollection(collection.GetChanges());
            Assert.False(item.HasError, item.ErrMsg);
            collection.RefreshCollection();
        }

        private void Delete(CustomCollection collection, BaseObject item)
        {
            item.MarkForDeletion();
            collection.Add(item);
            _pe.App.DBManagerObj.CommitCollection(collection);
        }

        /// <summary>The value the database holds for a property value.</summary>
        private string StoredValue(string id)
        {
            using (var connection = new System.Data.SqlClient.SqlConnection(_pe.App.DBManagerObj.DataAdapterObj.GetConnectionString()))
            {
                connection.Open();
                var read = new System.Data.SqlClient.SqlCommand("SELECT [PropertyValue] FROM [SiteComponentPropertyValue] WHERE [ID] = @id", connection);
                read.Parameters.AddWithValue("@id", id);
                return read.ExecuteScalar() as string;
            }
        }

        /// <summary>
        /// A click on a mode's check box in the panel's Select Mod Run grid ticks it: the click
        /// makes the mode's record current before the grid's current cell events, which the panel
        /// reads the clicked mode from.
        /// </summary>
        [Fact]
        public void AClickOnAModesCheckBoxTicksIt()
        {
            Assert.True(_pe.App.LRRUIManagerObj.ShowWindow(310, new ArrayList { _pe.App.RunOptionsObj, null }));
            var panel = (Form)_pe.App.LRRUIManagerObj._windowStore[310];
            try
            {
                var modes = (Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl)Field(panel, "gridModes");
                var selection = (Valnoria.LightRidge.PEAdvisor.GridUtilities.GridUnBoundColumn)Field(panel, "_unBoundModes");
                int before = selection.GetSelectedRecords().Length;
                int row = PlantItemEntryTests.RowOf(modes, e => e.Kind == Syncfusion.Grouping.DisplayElementKind.Record);
                PlantItemEntryTests.Click(modes, row, modes.TableDescriptor.ColumnToRowColIndex(modes.TableDescriptor.Columns[0].Name));
                Assert.NotEqual(before, selection.GetSelectedRecords().Length);
            }
            finally
            {
                panel.Close();
            }
        }

        /// <summary>
        /// The tuning tool's settings dialog (the panel's Initialize Models) with a cycle count
        /// that is no number: OK says why and leaves the dialog open (no message was shown).
        /// </summary>
        [Fact]
        public void TheTuningSettingsDialogSaysWhyItRefusesACountThatIsNoNumber()
        {
            var set = _pe.App.ActiveRunControlSet;
            bool leastSquare = set.LeastSqureMode;
            var shown = new List<string>();
            EventHandler idle = (s, e) =>
            {
                foreach (Form form in new List<Form>(System.Linq.Enumerable.Cast<Form>(Application.OpenForms)))
                    if (form.Visible && form.GetType().Name == "MessageBoxForm") { shown.Add(form.Text); form.Close(); }
            };
            var dialog = new TuningToolSettingsDialog();
            Application.Idle += idle;
            try
            {
                dialog.Show();
                ((TextBox)Field(dialog, "textBoxCyclesPerDataSet")).Text = "ten";
                ((Button)Field(dialog, "buttonOK")).PerformClick();
                Assert.Single(shown);
                Assert.Equal(DialogResult.None, dialog.DialogResult);
            }
            finally
            {
                Application.Idle -= idle;
                dialog.Close();
                set.LeastSqureMode = leastSquare;
            }
        }

        /// <summary>
        /// The tuning tool's settings dialog opened over a set with its own settings shows them,
        /// and OK keeps them (they were shown and saved as the dialog's defaults).
        /// </summary>
        [Fact]
        public void TheTuningSettingsDialogShowsAndKeepsTheSetsSettings()
        {
            var set = _pe.App.ActiveRunControlSet;
            bool leastSquare = set.LeastSqureMode;
            int passes = set.NumberOfPasses, cycles = set.CyclesPerDataSet, every = set.SaveTrackingFileEveryXthRun;
            set.LeastSqureMode = true;
            set.NumberOfPasses = 5;
            set.CyclesPerDataSet = 3;
            set.SaveTrackingFileEveryXthRun = 4;
            var dialog = new TuningToolSettingsDialog();
            try
            {
                dialog.Show();
                Assert.Equal("3", ((TextBox)Field(dialog, "textBoxCyclesPerDataSet")).Text);
                ((Button)Field(dialog, "buttonOK")).PerformClick();
                Assert.Equal(new object[] { true, 5, 3, 4 }, new object[] { set.LeastSqureMode, set.NumberOfPasses, set.CyclesPerDataSet, set.SaveTrackingFileEveryXthRun });
            }
            finally
            {
                dialog.Close();
                set.LeastSqureMode = leastSquare;
                set.NumberOfPasses = passes;
                set.CyclesPerDataSet = cycles;
                set.SaveTrackingFileEveryXthRun = every;
            }
        }

        /// <summary>
        /// A data window of 40000 Sec, within the panel's 86400 s limit, becomes the set's size.
        /// </summary>
        [Fact]
        public void ADataWindowOfMoreThan32767SecondsIsTaken()
        {
            Assert.True(_pe.App.LRRUIManagerObj.ShowWindow(310, new ArrayList { _pe.App.RunOptionsObj, null }));
            var panel = (Form)_pe.App.LRRUIManagerObj._windowStore[310];
            var set = _pe.App.ActiveRunControlSet;
            var window = set.DataWindowObj;
            int size = window.DataWindowSize;
            string units = window.DataWindowUnits;
            DateTime end = window.EndTime;
            try
            {
                ((ComboBox)Field(panel, "cmbDataWindowUnits")).SelectedItem = "Sec";
                ((TextBox)Field(panel, "txtDataWindowSize")).Text = "40000";
                Assert.Equal(40000, window.DataWindowSize);
                Assert.Equal("40000", ((TextBox)Field(panel, "txtDataWindowSize")).Text);
            }
            finally
            {
                // Back to the set's own window, through the boxes bound to it.
                ((TextBox)Field(panel, "txtDataWindowSize")).Text = size.ToString();
                ((ComboBox)Field(panel, "cmbDataWindowUnits")).Text = units;
                window.DataWindowSize = size;
                window.DataWindowUnits = units;
                window.EndTime = end;
                panel.Close();
            }
        }

        /// <summary>
        /// An offline run of the panel's entered window calculates the formula of a plant item's
        /// attribute before the models run, and the end of the run cycle saves the value.
        /// </summary>
        [Fact]
        public void AnOfflineRunFromThePanelWorksOutTheFormulaAttribute()
        {
            BELLATORSiteComponentProperty flow = null;
            foreach (BELLATORSiteComponentProperty p in BELLATORModel.SiteComponentPropertiesObj)
                if (p.Name == "Flow") flow = p;
            // P-101's attribute "Head", whose mode 1 value is the formula "A * 2" over its Flow
            // (12.5), and a historian tag of the model, which the run reads from a data set.
            var head = new BELLATORSiteComponentProperty();
            head.Name = "Head";
            head.ComponentID = flow.ComponentID;
            head.Type = flow.Type;
            head.ModeID = true;
            Commit(BELLATORModel.SiteComponentPropertiesObj, head);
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
            param.SourceOBJID = flow.ID;
            formula.Params.Add(param);
            value.FormulaID = formula.ID;
            Commit(BELLATORModel.PropertyValuesObj, value);
            Commit(BELLATORModel.FormulasObj, formula);
            var tag = new BELLATORHistData();
            tag.HistTag = "FI-101";
            Commit(BELLATORModel.HistDatas, tag);
            Assert.True(BELLATORModel.Initialize(_pe.App.DBManagerObj));
            var options = _pe.App.GetOptions();
            var offline = new BELLATOROfflineConnection();
            var tuning = new BELLATORTuningConnection();
            var dataSet = new BELLATORHistSavedSet();
            Valnoria.LightRidge.HistorianConnect.TuningHistorian store = null;
            // The run starts the script runner from beside the program; under the test host
            // that is the host's folder, which keeps it as it keeps the fixture's files there.
            string scriptRunner = Path.Combine(Application.StartupPath, "Valnoria.Elronor.ScriptRunner.dll");
            if (!File.Exists(scriptRunner))
                File.Copy(typeof(Valnoria.Elronor.ScriptRunner.BELLATORScriptRunner).Assembly.Location, scriptRunner);
            try
            {
                // The offline and tuning databases (the test database) made active as the
                // database settings window does, then the run controller and the recording
                // manager started as at the program's start.
                foreach (BaseObject profile in new BaseObject[] { offline, tuning })
                    foreach (var setting in new Dictionary<string, object> { { "DatabaseName", "Valnoria" },
                        { "DatabaseType", "SQLSERVER" }, { "ServerName", _pe.Server.Server }, { "UserName", "valnoria" }, { "IsActive", true } })
                        profile.GetType().GetProperty(setting.Key).SetValue(profile, setting.Value, null);
                options.OfflineConnectionObj.Add(offline);
                options.TuningConnectionObj.Add(tuning);
                RunController runner = _pe.App.RunControllerObj;
                Assert.True(runner.Initialize());
                foreach (string name in new[] { "ReceivedPoint", "RunCycleCompleted", "RunCompleted", "RunStarted" })
                {
                    EventInfo runEvent = runner.GetType().GetEvent(name);
                    runEvent.AddEventHandler(runner, Delegate.CreateDelegate(runEvent.EventHandlerType, _pe.App, "_runController_" + name));
                }
                var recording = new RecordingValuesManager();
                recording.Initialize();
                typeof(BELLATORApp).GetField("_recordingValuesManager", Private).SetValue(_pe.App, recording);
                bool completed = false;
                runner.RunCompleted += (s, e) => completed = true;

                // The Run menu opens the panel with the run options and the time window; the
                // user picks the offline source (its second entry).
                _pe.Errors.Clear();
                Assert.True(_pe.App.LRRUIManagerObj.ShowWindow(310, new ArrayList { _pe.App.RunOptionsObj, null }));
                var panel = (Form)_pe.App.LRRUIManagerObj._windowStore[310];
                var source = (ComboBox)Field(panel, "cmbDataSourceType");
                source.SelectedIndex = 1;
                // Leaving the box writes the choice to the set through its binding (Mono's
                // ContainerControl.Validate, which the panel calls, does not).
                source.DataBindings["Text"].WriteValue();
                // The user ticks the project's mode in the Select Mod Run grid.
                var modes = (Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl)Field(panel, "gridModes");
                PlantItemEntryTests.Click(modes, PlantItemEntryTests.RowOf(modes, e => e.Kind == Syncfusion.Grouping.DisplayElementKind.Record), modes.TableDescriptor.ColumnToRowColIndex(modes.TableDescriptor.Columns[0].Name));
                Assert.Single(((Valnoria.LightRidge.PEAdvisor.GridUtilities.GridUnBoundColumn)Field(panel, "_unBoundModes")).GetSelectedRecords());
                // The data set of the panel's data window, saved as a run saves its data sets.
                var set = _pe.App.ActiveRunControlSet;
                dataSet.Name = "Run control panel test";
                dataSet.StartTime = set.DataWindowObj.StartTime;
                dataSet.EndTime = dataSet.StartTime.Add(set.GetDataWindowSpan());
                dataSet.ObjectState = Valnoria.Globals.Enums.DBOperation.Create;
                store = (Valnoria.LightRidge.HistorianConnect.TuningHistorian)_pe.App.LoadedOffLineHistorianAssemblies[_pe.App.TUNNING];
                store.CommitObject(dataSet);

                ((Button)Field(panel, "btnRunEnteredWindow")).PerformClick();
                string stored = null;
                for (DateTime until = DateTime.Now.AddSeconds(60); stored != "25" && DateTime.Now < until; System.Threading.Thread.Sleep(20))
                {
                    Application.DoEvents();
                    if (completed) stored = StoredValue(value.ID);
                }
                Assert.Empty(_pe.Errors);
                Assert.True(completed);
                Assert.Equal("Exec Engine Completed", ((Label)Field(panel, "lblStatus")).Text);
                Assert.Equal("25", BELLATORModel.PropertyValuesObj.FindBySiteComponentPropID(value.ID).PropertyValue);
                Assert.Equal("25", stored);
                panel.Close();
            }
            finally
            {
                options.OfflineConnectionObj.Remove(offline);
                options.TuningConnectionObj.Remove(tuning);
                if (store != null)
                {
                    dataSet.MarkForDeletion();
                    store.CommitObject(dataSet);
                }
                Delete(new BELLATORHistDatas(), tag);
                Delete(new BELLATORFormulas(), formula);
                Delete(new BELLATORSiteComponentPropertyValues(), value);
                Delete(new BELLATORSiteComponentProperties(), head);
                BELLATORModel.Initialize(_pe.App.DBManagerObj);
            }
        }
    }
}
