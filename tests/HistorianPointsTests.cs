// A historian point's values in the PEAdvisor (020): entered in the manual entry window (450) and
// saved to the manual entry historian store, and plotted by its trend (HistTrends) opened from the
// historian points window (150), over the project of PEAdvisorWithAPlantItem.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.HistorianConnect;
using Valnoria.LightRidge.PEAdvisor;
using Valnoria.Utils.HeaderDispatcher;
using Xunit;

namespace Valnoria.Tests
{
    public class HistorianPointsTests : IClassFixture<PEAdvisorWithAPlantItem>
    {
        private const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;
        private readonly LoggedInPEAdvisor _pe;

        public HistorianPointsTests(PEAdvisorWithAPlantItem model)
        {
            _pe = model.PE;
        }

        private static object Field(object target, string name)
        {
            return target.GetType().GetField(name, Private).GetValue(target);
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
        /// The test database made the active tuning database, as the database settings window does,
        /// and the run controller started as at the program's start: it loads the tuning historian.
        /// </summary>
        private BELLATORTuningConnection UseTheTuningDatabase()
        {
            var tuning = new BELLATORTuningConnection();
            tuning.DatabaseName = "Valnoria";
            tuning.DatabaseType = "SQLSERVER";
            tuning.ServerName = _pe.Server.Server;
            tuning.UserName = "valnoria";
            tuning.IsActive = true;
            _pe.App.GetOptions().TuningConnectionObj.Add(tuning);
            Assert.True(_pe.App.RunControllerObj.Initialize());
            return tuning;
        }

        /// <summary>A historian point of the model, added through the DBManager.</summary>
        private BELLATORHistData AddPoint(string tag)
        {
            var point = new BELLATORHistData();
            point.HistTag = tag;
            BELLATORModel.HistDatas.Add(point);
            _pe.App.DBManagerObj.CommitCollection(BELLATORModel.HistDatas.GetChanges());
            Assert.False(point.HasError, point.ErrMsg);
            BELLATORModel.HistDatas.RefreshCollection();
            return point;
        }

        private void Delete(CustomCollection collection, BaseObject item)
        {
            item.MarkForDeletion();
            collection.Add(item);
            _pe.App.DBManagerObj.CommitCollection(collection);
        }

        private static Syncfusion.Grouping.Record RecordOf(GridGroupingControl grid, string tag)
        {
            foreach (Syncfusion.Grouping.Record record in grid.Table.Records)
                if ((string)record.GetValue("HistTag") == tag) return record;
            throw new Xunit.Sdk.XunitException(tag + " is not in the grid");
        }

        /// <summary>
        /// What the user does in a dialog of the given type once a window shows it (modally, so
        /// from the dialog's message loop).
        /// </summary>
        private static Timer InTheDialog<T>(Action<Form> act) where T : Form
        {
            var timer = new Timer();
            timer.Interval = 50;
            timer.Tick += (sender, e) =>
            {
                foreach (Form open in Application.OpenForms)
                    if (open is T)
                    {
                        timer.Stop();
                        act(open);
                        return;
                    }
            };
            timer.Start();
            return timer;
        }

        /// <summary>
        /// The manual entry window lists a point the historian has no history of; the value typed
        /// in its row is saved, with the window's time, to the manual entry store the options name
        /// (the tuning database); the point's history, asked for from the window's menu, reads it
        /// back from there with its time. A point not typed in is saved with neither save.
        /// </summary>
        [Fact]
        public void AValueEnteredInTheManualEntryWindowIsSavedAndReadBack()
        {
            string tuningText = BELLATORHeaderText.GetHeaderString("SID_TUNING");
            var options = _pe.App.GetOptions();
            BELLATORTuningConnection tuning = UseTheTuningDatabase();
            options.ManualEntryHistorianDataBaseObj.Type = tuningText;
            string dataSource = _pe.App.ActiveRunControlSet.DataSourceType;
            _pe.App.ActiveRunControlSet.DataSourceType = tuningText;
            BELLATORHistData point = AddPoint("FI-450"), untyped = AddPoint("FI-451");
            var store = (TuningHistorian)_pe.App.LoadedOffLineHistorianAssemblies[_pe.App.TUNNING];
            BELLATORManualEntryHistorianDataSetDatas saved = null;
            try
            {
                _pe.Log.Clear();
                _pe.Errors.Clear();
                Assert.True(_pe.App.LRRUIManagerObj.ShowWindow(450));
                var form = (ManualEntryForHistPoints)_pe.App.LRRUIManagerObj._windowStore[450];
                var grid = (GridGroupingControl)Field(form, "gridManualEntryHistPoints");
                RecordOf(grid, "FI-450").SetValue("InterfaceValue", "42.5");
                var time = new DateTime(2026, 12, 14, 8, 30, 0);
                ((DateTimePicker)Field(form, "dtDataSetTime")).Value = time;
                form.Save();
                RecordOf(grid, "FI-450").SetValue("InterfaceValue", "43");
                form.Save();
                AssertNoFaults();
                Assert.Equal(0, store.GetManualEntryHistDataSetDatasByHistTag("FI-451").Count);

                RecordOf(grid, "FI-450").SetCurrent();
                string shownTime = null;
                using (InTheDialog<ViewHistoryManualHistPoints>(history =>
                {
                    var historyGrid = (GridGroupingControl)Field(history, "gridViewHistory");
                    saved = (BELLATORManualEntryHistorianDataSetDatas)historyGrid.DataSource;
                    var td = historyGrid.TableDescriptor;
                    shownTime = historyGrid.TableModel[PlantItemEntryTests.RowOf(historyGrid, e => e.Kind == Syncfusion.Grouping.DisplayElementKind.Record), td.ColumnToRowColIndex(BELLATORHeaderText.GetHeaderString("SID_TIME"))].Text;
                    history.Close();
                }))
                    grid.ContextMenu.MenuItems[0].PerformClick();
                AssertNoFaults();
                Assert.Equal(2, saved.Count);
                Assert.Equal("42.5", saved[0].InterfaceValue);
                Assert.Equal(time, saved[0].EffectiveTime);
                Assert.Contains(time.ToString("HH:mm"), shownTime);
            }
            finally
            {
                if (saved != null)
                    foreach (BELLATORManualEntryHistorianDataSetData data in saved)
                    {
                        var set = new BELLATORManualEntryHistorianDataSet();
                        set.ID = data.DataSetID;
                        set.ObjectState = Valnoria.Globals.Enums.DBOperation.Delete;
                        store.CommitObject(set);
                        data.ObjectState = Valnoria.Globals.Enums.DBOperation.Delete;
                        store.CommitObject(data);
                    }
                foreach (BELLATORManualEntryHistorianDataSetData data in store.GetManualEntryHistDataSetDatasByHistTag("FI-451"))
                {
                    data.ObjectState = Valnoria.Globals.Enums.DBOperation.Delete;
                    store.CommitObject(data);
                }
                Delete(new BELLATORHistDatas(), point);
                Delete(new BELLATORHistDatas(), untyped);
                options.TuningConnectionObj.Remove(tuning);
                options.ManualEntryHistorianDataBaseObj.Type = null;
                _pe.App.ActiveRunControlSet.DataSourceType = dataSource;
                BELLATORModel.Initialize(_pe.App.DBManagerObj);
            }
        }

        /// <summary>
        /// The history asked for from the manual entry window's menu with no row current (the
        /// window just refreshed) opens nothing and fails nothing.
        /// </summary>
        [Fact]
        public void ViewHistoryWithNoCurrentRowDoesNothing()
        {
            _pe.Log.Clear();
            _pe.Errors.Clear();
            Assert.True(_pe.App.LRRUIManagerObj.ShowWindow(450));
            var form = (ManualEntryForHistPoints)_pe.App.LRRUIManagerObj._windowStore[450];
            form.Refresh();
            var grid = (GridGroupingControl)Field(form, "gridManualEntryHistPoints");
            Assert.Null(grid.Table.CurrentElement);
            grid.ContextMenu.MenuItems[0].PerformClick();
            AssertNoFaults();
        }

        /// <summary>
        /// A point's trend over a time window, asked for from the menu of the point's row in the
        /// historian points window (the window's dialog given the time window), opens and plots the
        /// point's average of each run's data set in the window.
        /// </summary>
        [Fact]
        public void APointsTrendOpensFromTheHistorianPointsWindowAndPlotsItsValues()
        {
            BELLATORTuningConnection tuning = UseTheTuningDatabase();
            BELLATORHistData point = AddPoint("FI-150");
            var store = (TuningHistorian)_pe.App.LoadedOffLineHistorianAssemblies[_pe.App.TUNNING];
            var sets = new List<BaseObject>();
            try
            {
                // Two runs' data sets, saved as a run saves them.
                string[] averages = { "61.5", "64" };
                for (int day = 0; day < averages.Length; day++)
                {
                    var set = new BELLATORHistSavedSet();
                    set.Name = "Trend test " + day;
                    set.StartTime = new DateTime(2026, 12, 1).AddDays(day);
                    set.EndTime = set.StartTime.AddHours(1);
                    set.ObjectState = Valnoria.Globals.Enums.DBOperation.Create;
                    var saved = new LordaVexPoint();
                    saved.HistTag = point.HistTag;
                    saved.DataSetID = set.ID;
                    saved.AverageValueForPeriodEntered = averages[day];
                    saved.ObjectState = Valnoria.Globals.Enums.DBOperation.ADD;
                    var points = new LordaVexPoints();
                    points.Add(saved);
                    store.SetPoints(set, points, null);
                    sets.Add(set);
                    sets.Add(saved);
                }

                _pe.Log.Clear();
                _pe.Errors.Clear();
                Assert.True(_pe.App.LRRUIManagerObj.ShowWindow(150));
                var form = (Form)_pe.App.LRRUIManagerObj._windowStore[150];
                var grid = (GridGroupingControl)Field(form, "gridHistorianData");
                RecordOf(grid, "FI-150").SetCurrent();
                var menu = (ContextMenu)Field(form, "gridContext");
                typeof(ContextMenu).GetMethod("OnPopup", Private).Invoke(menu, new object[] { EventArgs.Empty });
                // The user gives the dialog the time window of the runs and presses OK.
                using (InTheDialog<HistTrendsDialog>(dialog =>
                {
                    ((DateTimePicker)Field(dialog, "dateTimePickerStart")).Value = new DateTime(2026, 11, 30);
                    ((DateTimePicker)Field(dialog, "dateTimePickerEnd")).Value = new DateTime(2026, 12, 3);
                    ((Button)Field(dialog, "btnOK")).PerformClick();
                }))
                    menu.MenuItems[3].PerformClick();
                AssertNoFaults();

                var trend = (HistTrends)_pe.App.LRRUIManagerObj._windowStore["HistTrend:FI-150"];
                var chart = (Syncfusion.Windows.Forms.Chart.ChartControl)Field(trend, "chartControlTrends");
                Assert.Equal(1, chart.Series.Count);
                var series = chart.Series[0];
                Assert.Equal(2, series.Points.Count);
                Assert.Equal(61.5, series.Points[0].YValues[0]);
                Assert.Equal(64, series.Points[1].YValues[0]);
                // Drawn, the time axis is labelled with dates and the value axis with values.
                var labels = new List<Syncfusion.Windows.Forms.Chart.ChartFormatAxisLabelEventArgs>();
                chart.ChartFormatAxisLabel += (sender, args) => labels.Add(args);
                using (var shot = new System.Drawing.Bitmap(chart.Width, chart.Height))
                using (var g = System.Drawing.Graphics.FromImage(shot))
                    typeof(Control).GetMethod("OnPaint", Private).Invoke(chart, new object[] { new PaintEventArgs(g, chart.ClientRectangle) });
                Assert.Contains(labels, l => l.Axis == chart.PrimaryXAxis && l.Label.Contains("/"));
                Assert.All(labels.FindAll(l => l.Axis == chart.PrimaryYAxis), l => Assert.Equal(l.Value, double.Parse(l.Label), 3));
                Assert.NotEmpty(labels.FindAll(l => l.Axis == chart.PrimaryYAxis));
                // The value axis spans the runs' values as the window sets it (61.25 to 64.25), not from 0.
                Assert.All(labels.FindAll(l => l.Axis == chart.PrimaryYAxis), l => Assert.InRange(l.Value, 61.2, 64.3));
                trend.Close();
            }
            finally
            {
                foreach (BaseObject saved in sets)
                {
                    saved.MarkForDeletion();
                    store.CommitObject(saved);
                }
                Delete(new BELLATORHistDatas(), point);
                _pe.App.GetOptions().TuningConnectionObj.Remove(tuning);
                BELLATORModel.Initialize(_pe.App.DBManagerObj);
            }
        }

        /// <summary>
        /// In the overrides dialog that a point's menu in the historian points window (150) opens,
        /// clicks on the rows of the point's two saved overrides only select them: the dialog's
        /// list, which its Save stores, keeps the two.
        /// </summary>
        [Fact]
        public void ClicksOnTheRowsOfAPointsOverridesDialogAddNoOverride()
        {
            BELLATORHistData point = AddPoint("FI-151");
            var saved = new List<BELLATORHistDataUserAndTime> { new BELLATORHistDataUserAndTime(), new BELLATORHistDataUserAndTime() };
            int overrides = 0;
            try
            {
                foreach (BELLATORHistDataUserAndTime item in saved)
                {
                    item.HistTagUID = point.HistTagUID;
                    item.HistTag = point.HistTag;
                    item.ObjectState = Valnoria.Globals.Enums.DBOperation.Create;
                    _pe.App.DBManagerObj.CommitObject(item);
                }
                if (_pe.App.LRRUIManagerObj._windowStore.ContainsKey(150)) ((Form)_pe.App.LRRUIManagerObj._windowStore[150]).Close(); // opened before the point was added
                Assert.True(_pe.App.LRRUIManagerObj.ShowWindow(150));
                var form = (Form)_pe.App.LRRUIManagerObj._windowStore[150];
                RecordOf((GridGroupingControl)Field(form, "gridHistorianData"), "FI-151").SetCurrent();
                var menu = (ContextMenu)Field(form, "gridContext");
                typeof(ContextMenu).GetMethod("OnPopup", Private).Invoke(menu, new object[] { EventArgs.Empty });
                using (InTheDialog<DataHistorianPointOverrides>(dialog =>
                {
                    var grid = (GridGroupingControl)Field(dialog, "gridHistDataOverrides");
                    int first = PlantItemEntryTests.RowOf(grid, e => e.Kind == Syncfusion.Grouping.DisplayElementKind.Record);
                    foreach (int row in new[] { first, first + 1 })
                    {
                        grid.TableControl.CurrentCell.MoveTo(row, 1);
                        grid.TableControl.RaiseCellClick(row, 1, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                    }
                    overrides = ((CustomCollection)Field(dialog, "_objHistDatas")).Count;
                    dialog.Close();
                }))
                    menu.MenuItems[1].PerformClick();
                Assert.Equal(2, overrides);
                form.Close();
            }
            finally
            {
                foreach (BELLATORHistDataUserAndTime item in saved)
                    Delete(new BELLATORHistDataUserAndTimes(), item);
                Delete(new BELLATORHistDatas(), point);
                BELLATORModel.Initialize(_pe.App.DBManagerObj);
            }
        }

        /// <summary>
        /// In the overrides dialog of a point with two saved overrides (the model loaded with them)
        /// the user deletes the second row and cancels: both stay in the database. Deleting it again
        /// and saving deletes that one alone.
        /// </summary>
        [Fact]
        public void ARowDeletedInAPointsOverridesDialogIsDeletedOnlyBySave()
        {
            BELLATORHistData point = AddPoint("FI-152");
            var saved = new List<BELLATORHistDataUserAndTime> { new BELLATORHistDataUserAndTime(), new BELLATORHistDataUserAndTime() };
            Func<List<string>> stored = () =>
            {
                var rows = new BELLATORHistDataUserAndTimes();
                _pe.App.DBManagerObj.PopulateCollection(rows, " WHERE HistTagUID ='" + point.HistTagUID + "'");
                var ids = new List<string>();
                foreach (BELLATORHistDataUserAndTime row in rows) ids.Add(row.ID);
                ids.Sort();
                return ids;
            };
            try
            {
                foreach (BELLATORHistDataUserAndTime item in saved)
                {
                    item.HistTagUID = point.HistTagUID;
                    item.HistTag = point.HistTag;
                    item.ObjectState = Valnoria.Globals.Enums.DBOperation.Create;
                    _pe.App.DBManagerObj.CommitObject(item);
                }
                Assert.True(BELLATORModel.Initialize(_pe.App.DBManagerObj));
                if (_pe.App.LRRUIManagerObj._windowStore.ContainsKey(150)) ((Form)_pe.App.LRRUIManagerObj._windowStore[150]).Close(); // opened before the point was added
                Assert.True(_pe.App.LRRUIManagerObj.ShowWindow(150));
                var form = (Form)_pe.App.LRRUIManagerObj._windowStore[150];
                foreach (string button in new[] { "btnCancel", "btnSave" })
                {
                    RecordOf((GridGroupingControl)Field(form, "gridHistorianData"), "FI-152").SetCurrent();
                    var menu = (ContextMenu)Field(form, "gridContext");
                    typeof(ContextMenu).GetMethod("OnPopup", Private).Invoke(menu, new object[] { EventArgs.Empty });
                    using (InTheDialog<DataHistorianPointOverrides>(dialog =>
                    {
                        var grid = (GridGroupingControl)Field(dialog, "gridHistDataOverrides");
                        foreach (Syncfusion.Grouping.Record record in grid.Table.Records)
                            if (((BELLATORHistDataUserAndTime)record.GetData()).ID == saved[1].ID) record.Delete();
                        ((Button)Field(dialog, button)).PerformClick();
                    }))
                        menu.MenuItems[1].PerformClick();
                    var kept = new List<string> { saved[0].ID };
                    if (button == "btnCancel") kept.Add(saved[1].ID);
                    kept.Sort();
                    Assert.Equal(kept, stored());
                }
                form.Close();
            }
            finally
            {
                foreach (BELLATORHistDataUserAndTime item in saved)
                    Delete(new BELLATORHistDataUserAndTimes(), item);
                Delete(new BELLATORHistDatas(), point);
                BELLATORModel.Initialize(_pe.App.DBManagerObj);
            }
        }

        /// <summary>
        /// An online connection typed into Options' Online Historian Details and saved while the historian
        /// points window is open is offered by the window's Sourcetype drop-down at once (only after reopening before);
        /// so is a UOM type saved in UOM Type Definition by its Uomtype drop-down.
        /// </summary>
        [Fact]
        public void AConnectionSavedInOptionsIsOfferedByTheOpenHistorianPointsWindow()
        {
            Assert.True(_pe.App.LRRUIManagerObj.ShowWindow(150));
            var window = (Form)_pe.App.LRRUIManagerObj._windowStore[150];
            BELLATORHistTagSourceInfo source = BELLATORModel.ChildModel.TagSourceInfos.GetSourceInfoByTypeName(typeof(OnLineHistorian).FullName);
            // The page's save loads the source's assembly from beside the program (the test host's folder).
            string program = System.IO.Path.Combine(Application.StartupPath, source.AssemblyName);
            if (!System.IO.File.Exists(program)) System.IO.File.Copy(typeof(OnLineHistorian).Assembly.Location, program);
            var page = new Valnoria.LightRidge.PEAdvisor.UserControls.UserControlDataHistorian();
            var options = new Form();
            options.Controls.Add(page);
            options.Show();
            var connections = BELLATORModel.ChildModel.OnlineAdaptorConnections;
            bool simulator = _pe.App.GetOptions().UseSimulator;
            try
            {
                ((CheckBox)Field(page, "chkUseSimulator")).Checked = true;
                var typed = (GridGroupingControl)Field(page, "gridOnlineAdeprotInfo");
                PlantItemEntryTests.AddRow(typed, typed.Table, "DatabaseName", "LordaVexService", "AdaptorName", "PI", "ConnectionType", "Remote",
                    "PortNumber", "15539", "ServerName", "127.0.0.1", "SourceType", source.TypeName);
                page.Save();
                var grid = (GridGroupingControl)Field(window, "gridHistorianData");
                int row = PlantItemEntryTests.RowOf(grid, e => e.Kind == Syncfusion.Grouping.DisplayElementKind.AddNewRecord);
                PlantItemEntryTests.Click(grid, row, grid.Table.TableDescriptor.ColumnToRowColIndex("SourceType_AdaptorName"), true);
                var list = ((Syncfusion.Windows.Forms.Grid.GridComboBoxCellRenderer)grid.TableControl.CurrentCell.Renderer).ListBoxPart;
                Assert.True(list.FindStringExact("PI") >= 0);
                // So is a UOM type saved in UOM Type Definition, by the Uomtype drop-down.
                var uomPage = new Valnoria.LightRidge.PEAdvisor.UserControls.UserControUOMTypeDefinition();
                options.Controls.Add(uomPage);
                var types = (GridGroupingControl)Field(uomPage, "gridUOMTye");
                PlantItemEntryTests.AddRow(types, types.Table, "Name", "Flowrate150", "Description", "Volume flow");
                uomPage.Save();
                typeof(Control).GetMethod("OnKeyDown", Private).Invoke(list, new object[] { new KeyEventArgs(Keys.Escape) }); // closes the Sourcetype list
                PlantItemEntryTests.Click(grid, row, grid.Table.TableDescriptor.ColumnToRowColIndex("UOMTypeID_Name"), true);
                list = ((Syncfusion.Windows.Forms.Grid.GridComboBoxCellRenderer)grid.TableControl.CurrentCell.Renderer).ListBoxPart;
                Assert.True(list.FindStringExact("Flowrate150") >= 0);
                // And a unit saved in UOM Definition, by the Hist Units drop-down (a point with no historian UOM type lists every unit).
                var unitPage = new Valnoria.LightRidge.PEAdvisor.UserControls.UserControlUOMDefinition();
                options.Controls.Add(unitPage);
                var units = (GridGroupingControl)Field(unitPage, "gridUOMDefinition");
                PlantItemEntryTests.AddRow(units, units.Table, "Name", "m3/h150", "Description", "Cubic metres per hour");
                unitPage.Save();
                typeof(Control).GetMethod("OnKeyDown", Private).Invoke(list, new object[] { new KeyEventArgs(Keys.Escape) });
                PlantItemEntryTests.Click(grid, row, grid.Table.TableDescriptor.ColumnToRowColIndex("HistUnits"), true);
                list = ((Syncfusion.Windows.Forms.Grid.GridComboBoxCellRenderer)grid.TableControl.CurrentCell.Renderer).ListBoxPart;
                Assert.True(list.FindStringExact("m3/h150") >= 0);
            }
            finally
            {
                foreach (BELLATOROnlineAdaptorConnection c in new List<BELLATOROnlineAdaptorConnection>(System.Linq.Enumerable.Cast<BELLATOROnlineAdaptorConnection>(connections)))
                {
                    _pe.App.LoadedOnLineHistorianAssemblies.Remove(c.ConnectID);
                    c.MarkForDeletion();
                }
                _pe.App.DBManagerObj.CommitCollection(connections.GetChanges());
                connections.RefreshCollection();
                _pe.App.GetOptions().UseSimulator = simulator;
                foreach (LRRUOMType t in BELLATORModel.ChildModel.UomTypes)
                    if (t.Name == "Flowrate150") { Delete(new LRRUOMTypes(), t); break; }
                foreach (LRRUOM u in BELLATORModel.ChildModel.UOMs)
                    if (u.Name == "m3/h150") { Delete(new LRRUOMs(), u); break; }
                options.Close();
                window.Close();
                BELLATORModel.Initialize(_pe.App.DBManagerObj); // the drop-down began a point in the add-new row
            }
        }

        /// <summary>
        /// A point's Interface Units drop-down in 150 lists the names of its UOM type's units; the unit picked is saved
        /// with no warning of a missing unit, and shows by its name in the window opened anew.
        /// </summary>
        [Fact]
        public void AnInterfaceUnitPickedByNameIsSavedAndShownAgain()
        {
            var type = new LRRUOMType { Name = "Pressure45" };
            var units = new LRRUOMs { new LRRUOM { Name = "psi45" }, new LRRUOM { Name = "bar45" } };
            var xrefs = new LRRUOMTypeXRefs();
            foreach (LRRUOM u in units) xrefs.Add(new LRRUOMTypeXRef { UOMType = type.UOMTypeID, UOM = u.ID, Multiplier = "1" });
            var point = new BELLATORHistData { HistTag = "PT-45", UOMTypeID = type.UOMTypeID, CalibrationFactor = "1", MeasType = "1", OffConditionSubstituteValue = "1",
                OnOffThresholdLowerLimit = "1", OnOffThresholdUpperLimit = "1", PlantUnit = "1", ServerID = "1", ValidRangeLowerLimit = "1", ValidRangeUpperLimit = "1" };
            foreach (CustomCollection c in new CustomCollection[] { new LRRUOMTypes { type }, units, xrefs, new BELLATORHistDatas { point } }) _pe.App.DBManagerObj.CommitCollection(c);
            Assert.True(BELLATORModel.Initialize(_pe.App.DBManagerObj));
            try
            {
                if (_pe.App.LRRUIManagerObj._windowStore.ContainsKey(150)) ((Form)_pe.App.LRRUIManagerObj._windowStore[150]).Close(); // opened before the point was added
                Assert.True(_pe.App.LRRUIManagerObj.ShowWindow(150));
                var window = (DataHistorianPoints)_pe.App.LRRUIManagerObj._windowStore[150];
                var grid = (GridGroupingControl)Field(window, "gridHistorianData");
                int row = PlantItemEntryTests.RowOf(grid, e => e == RecordOf(grid, "PT-45")), col = grid.TableDescriptor.ColumnToRowColIndex("InterfaceUnits");
                PlantItemEntryTests.Click(grid, row, col);
                PlantItemEntryTests.Click(grid, row, col, true);
                var list = ((Syncfusion.Windows.Forms.Grid.GridComboBoxCellRenderer)grid.TableControl.CurrentCell.Renderer).ListBoxPart;
                Assert.Equal(new[] { "bar45", "psi45" }, System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Cast<string>(list.Items)));
                list.SelectedIndex = list.FindStringExact("psi45");
                typeof(Control).GetMethod("OnMouseUp", Private).Invoke(list, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 2, 2, 0) });
                _pe.Log.Clear();
                window.Save();
                AssertNoFaults();
                window.Close();
                Assert.True(_pe.App.LRRUIManagerObj.ShowWindow(150));
                grid = (GridGroupingControl)Field(_pe.App.LRRUIManagerObj._windowStore[150], "gridHistorianData");
                row = PlantItemEntryTests.RowOf(grid, e => e == RecordOf(grid, "PT-45"));
                Assert.Equal("psi45", grid.TableModel[row, col].CellModel.GetActiveText(grid.TableControl.GetViewStyleInfo(row, col)));
                ((Form)_pe.App.LRRUIManagerObj._windowStore[150]).Close();
            }
            finally
            {
                Delete(new BELLATORHistDatas(), point);
                foreach (LRRUOMTypeXRef x in xrefs) Delete(new LRRUOMTypeXRefs(), x);
                foreach (LRRUOM u in units) Delete(new LRRUOMs(), u);
                Delete(new LRRUOMTypes(), type);
                BELLATORModel.Initialize(_pe.App.DBManagerObj);
            }
        }

        /// <summary>
        /// Transposed on the historian points window with no record picked asks for a record; the
        /// window's wait indicator, which stays on top, has ended by the time the message shows, so
        /// the user sees the message and its OK.
        /// </summary>
        [Fact]
        public void TransposedWithNoRecordShowsItsMessageAboveTheWaitIndicator()
        {
            Assert.True(_pe.App.LRRUIManagerObj.ShowWindow(150));
            var form = (Form)_pe.App.LRRUIManagerObj._windowStore[150];
            var indicator = typeof(BELLATORWaitWindowUtility).GetField("p1", BindingFlags.Static | BindingFlags.NonPublic);
            bool? indicatorEnded = null;
            var timer = new Timer();
            timer.Interval = 50;
            timer.Tick += (sender, e) =>
            {
                foreach (Form box in new List<Form>(System.Linq.Enumerable.Cast<Form>(Application.OpenForms)))
                    if (box.Visible && box.GetType().Name == "MessageBoxForm")
                    {
                        timer.Stop();
                        indicatorEnded = ((System.Diagnostics.Process)indicator.GetValue(null)).HasExited;
                        box.Close();
                    }
            };
            timer.Start();
            ((Button)Field(form, "btnTransPosedView")).PerformClick();
            timer.Stop();
            Assert.True(indicatorEnded);
            form.Close();
        }

        /// <summary>
        /// The conversion formula window of a point saving a formula whose ID the model holds as
        /// another object: the model's formula takes the name and expression typed (only the
        /// handler's local was set, so the model kept its old formula).
        /// </summary>
        [Fact]
        public void AConversionFormulaSavedOverAnotherObjectOfItsIDUpdatesTheModelsFormula()
        {
            var saved = new BELLATORFormula();
            BELLATORModel.FormulasObj.Add(saved);
            var edited = new BELLATORFormula();
            edited.ID = saved.ID;
            BELLATORConversionFormulaDataStore.SourceObjectID = AddPoint("FC-" + Guid.NewGuid().ToString("N").Substring(0, 6)).HistTagUID;
            LRRUCFDataStore.IsUCF = false;
            EventHandler ok = (sender, e) =>
            {
                foreach (Form box in new List<Form>(System.Linq.Enumerable.Cast<Form>(Application.OpenForms)))
                    if (box.Visible && box.GetType().Name == "MessageBoxForm") box.Close();
            };
            using (var window = new Valnoria.LightRidge.BusinessObjects.TypeEditors.ConversionFormulaWindow(edited))
            {
                window.Show();
                ((TextBox)Field(window, "txtFormulaName")).Text = "Twice";
                ((Control)Field(window, "synTaxBox")).Text = "2";
                window.FormulaPriorityID = "1";
                Application.Idle += ok;
                try { window.GetType().GetMethod("btnOK_Click", Private).Invoke(window, new object[] { null, EventArgs.Empty }); }
                finally { Application.Idle -= ok; }
            }
            Assert.Equal("Twice", saved.FormulaName);
            Assert.Equal("2", saved.Expression);
        }
    }
}
