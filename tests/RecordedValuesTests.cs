// The values a run records (RunController.SaveRecordingValues) exported by ExportRecordValues and
// their run set in RecordedRunSetManager, both opened by the main window's own menu handlers, over
// the project of PEAdvisorWithAPlantItem with the test database as its recording values database.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.PEAdvisor;
using Xunit;

namespace Valnoria.Tests
{
    public class RecordedValuesTests : IClassFixture<PEAdvisorWithAPlantItem>
    {
        private const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;
        private readonly LoggedInPEAdvisor _pe;

        public RecordedValuesTests(PEAdvisorWithAPlantItem model)
        {
            _pe = model.PE;
            // The recording values database made active as the database settings window does and
            // the manager started as at the program's start (TrendsAndViewsTests does the same).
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

        private void AssertNoFaults()
        {
            var faults = new List<string>();
            foreach (log4net.Core.LoggingEvent e in _pe.Log.GetEvents())
                if (e.Level >= log4net.Core.Level.Warn) faults.Add(e.LoggerName + ": " + e.RenderedMessage);
            foreach (Exception e in _pe.Errors) faults.Add(e.ToString());
            Assert.True(faults.Count == 0, string.Join("\n", faults));
        }

        /// <summary>
        /// Runs the main window's menu handler, which shows the dialog modally; once it is up the
        /// user's part is done in it (once), and message boxes on the way are closed.
        /// </summary>
        private void InDialog<T>(string handler, Action<T> answer) where T : Form
        {
            _pe.Log.Clear();
            _pe.Errors.Clear();
            bool answered = false;
            EventHandler idle = (sender, e) =>
            {
                var open = new Form[Application.OpenForms.Count];
                ((System.Collections.ICollection)Application.OpenForms).CopyTo(open, 0);
                foreach (Form form in open)
                    if (form.Visible && form is T && !answered) { answered = true; answer((T)form); }
                    else if (form.Visible && form.GetType().Name == "MessageBoxForm") form.Close();
            };
            Application.Idle += idle;
            try { typeof(PEMainWindow).GetMethod(handler, Private).Invoke(_pe.MainFrame, new object[] { null, EventArgs.Empty }); }
            finally { Application.Idle -= idle; }
            Assert.True(answered);
        }

        /// <summary>
        /// A run set with one run that recorded P-101's Flow in the recording values database, as
        /// the run controller saves them (SaveRunset, RecordRunActivity, SaveRecordingValues: the
        /// attribute's ID, its plant item, its value and the run's window), with the value's ID
        /// that the trends read them by (as TrendsAndViewsTests records one).
        /// </summary>
        private BaseObject[] Record(string name)
        {
            var set = new BELLATORRunSet();
            set.RunName = name;
            set.UserID = _pe.App.UID;
            var run = new BELLATORRunRecord();
            run.RunName = "RunSet 01/01/2026 10:00  01/01/2026 11:00";
            run.StartTime = "01/01/2026 10:00";
            run.EndTime = "01/01/2026 11:00";
            run.RunSetID = set.RunID;
            run.UserID = _pe.App.UID;
            var recorded = new BELLATORSiteComponentPropertyValueChangeUserAndTime();
            foreach (BELLATORSiteComponentPropertyValue value in BELLATORModel.PropertyValuesObj)
                if (value.PropertyValue == "12.5")
                {
                    recorded.SiteComponentPropertyValueID = value.ID;
                    recorded.SiteComponentPropertyID = value.SiteComponentPropertyID;
                }
            recorded.RunID = run.RunID;
            recorded.EquipmentTag = "P-101";
            recorded.PropertyValue = "12.5";
            recorded.StartTime = run.StartTime;
            recorded.EndTime = run.EndTime;
            var rows = new BaseObject[] { set, run, recorded };
            foreach (BaseObject row in rows)
            {
                row.ObjectState = Valnoria.Globals.Enums.DBOperation.Insert;
                _pe.App.RecordingValuesManagerObj.CommitObject(row);
            }
            return rows;
        }

        private void Delete(BaseObject[] rows)
        {
            foreach (BaseObject row in rows)
            {
                row.ObjectState = Valnoria.Globals.Enums.DBOperation.Delete;
                _pe.App.RecordingValuesManagerObj.CommitObject(row);
            }
        }

        /// <summary>
        /// Export Recorded Values: the user picks the run set and a file and presses OK; the file
        /// then holds the run's recorded value under the project's mode.
        /// </summary>
        [Fact]
        public void TheValuesOfARecordedRunAreExportedToAFile()
        {
            string file = Path.Combine(Path.GetTempPath(), "recorded-" + Guid.NewGuid() + ".xls");
            BaseObject[] rows = Record("Pump export run");
            var run = (BELLATORRunRecord)rows[1];
            try
            {
                InDialog<ExportRecordValues>("barItemExpRecordedValues_Click", dialog =>
                {
                    ((ComboBox)Field(dialog, "cmbRun")).SelectedValue = ((BELLATORRunSet)rows[0]).RunID;
                    // What the file dialog of Browse leaves.
                    dialog.GetType().GetField("fname", Private).SetValue(dialog, file);
                    ((Button)Field(dialog, "btnOK")).PerformClick();
                });
                AssertNoFaults();
                string[] lines = File.ReadAllLines(file);
                Assert.StartsWith("RunName | RunDescription | StartTime | EndTime | SiteComponent | SiteComponentProperty | Measurement|", lines[0]);
                Assert.Contains(run.RunName + "||" + run.StartTime + "|" + run.EndTime + "|P-101|Flow|12.5||", lines);
            }
            finally
            {
                Delete(rows);
                File.Delete(file);
            }
        }

        /// <summary>
        /// The run set manager lists the recorded run set; configuring it flags the attribute its
        /// run recorded (P-101's Flow) as recorded and saves that, read through the recording
        /// database that the database settings window saved. The manager deletes nothing: the
        /// options window's recording database page purges the set's run.
        /// </summary>
        [Fact]
        public void TheRunSetManagerListsARecordedSetWhoseRunThePurgeDeletes()
        {
            BaseObject[] rows = Record("Pump recorded run");
            BELLATORRecordingValuesConnections connections = _pe.App.GetOptions().RecordingValuesConnectionObj;
            _pe.App.DBManagerObj.CommitCollection(connections.GetChanges());
            BELLATORSiteComponentProperty flow = null;
            try
            {
                Assert.True(BELLATORModel.Initialize(_pe.App.DBManagerObj));
                foreach (BELLATORSiteComponentProperty p in BELLATORModel.SiteComponentPropertiesObj)
                    if (p.Name == "Flow") flow = p;
                Assert.False(flow.IsTracked);
                var listed = new List<string>();
                InDialog<RecordedRunSetManager>("barItem_RunSetManager_Click", manager =>
                {
                    var sets = (ComboBox)Field(manager, "cmbRunSet");
                    foreach (BELLATORRunSet set in (BELLATORRunSets)sets.DataSource) listed.Add(set.RunName);
                    sets.SelectedValue = ((BELLATORRunSet)rows[0]).RunID;
                    ((Button)Field(manager, "btnConfig")).PerformClick();
                    manager.Close();
                });
                AssertNoFaults();
                Assert.Contains("Pump recorded run", listed);
                var saved = new BELLATORSiteComponentProperties();
                _pe.App.DBManagerObj.PopulateCollection(saved);
                Assert.True(saved.GetSiteCompPropFromID(flow.ID).IsTracked);

                // The recording database page of the options window (as its menu opens it)
                // purges the set's run: its run record and recorded values are deleted.
                Assert.True(_pe.App.LRRUIManagerObj.ShowWindow(260));
                var options = (Form)_pe.App.LRRUIManagerObj._windowStore[260];
                var tree = (TreeView)options.Controls["tvOptions"];
                foreach (TreeNode group in tree.Nodes)
                    foreach (TreeNode node in group.Nodes)
                        if ((string)node.Tag == "SID_15") tree.SelectedNode = node;
                var page = ((Valnoria.LightRidge.PEAdvisor.UserControls.OptionsUserControl)options.Controls["panel1"].Controls["userControlOptionsMain"]).GetControl("SID_15");
                ((RadioButton)Field(page, "rbRecByRunset")).Checked = true;
                ((ComboBox)Field(page, "cmbRunSets")).SelectedValue = ((BELLATORRunRecord)rows[1]).RunID;
                ((Button)Field(page, "btnPurgeRecording")).PerformClick();
                options.Close();
                AssertNoFaults();
                var runs = new BELLATORRunRecords();
                _pe.App.RecordingValuesManagerObj.PopulateCollection(runs);
                foreach (BELLATORRunRecord run in runs) Assert.NotEqual(((BELLATORRunRecord)rows[1]).RunID, run.RunID);
                var values = new BELLATORSiteComponentPropertyValueChangeUserAndTimes();
                _pe.App.RecordingValuesManagerObj.PopulateCollection(values);
                Assert.Empty(values.GetSCPVChangeUserAndTimesByRunID(((BELLATORRunRecord)rows[1]).RunID));
            }
            finally
            {
                Delete(rows);
                if (flow != null && flow.IsTracked)
                {
                    flow.IsTracked = false;
                    _pe.App.DBManagerObj.CommitCollection(BELLATORModel.SiteComponentPropertiesObj.GetChanges());
                }
                foreach (BaseObject connection in connections) connection.MarkForDeletion();
                _pe.App.DBManagerObj.CommitCollection(connections);
                BELLATORModel.Initialize(_pe.App.DBManagerObj);
            }
        }

        /// <summary>
        /// A run set stored without a name (the RunSets table allows one) leaves the run set
        /// manager listing the other recorded sets.
        /// </summary>
        [Fact]
        public void ARunSetWithoutANameLeavesTheRunSetManagerListingTheOthers()
        {
            var nameless = new BELLATORRunSet();
            nameless.UserID = _pe.App.UID;
            nameless.ObjectState = Valnoria.Globals.Enums.DBOperation.Insert;
            _pe.App.RecordingValuesManagerObj.CommitObject(nameless);
            BaseObject[] rows = Record("Pump named run");
            try
            {
                var listed = new List<string>();
                InDialog<RecordedRunSetManager>("barItem_RunSetManager_Click", manager =>
                {
                    // The list is bound only when the sets were read.
                    var sets = (BELLATORRunSets)((ComboBox)Field(manager, "cmbRunSet")).DataSource;
                    if (sets != null)
                        foreach (BELLATORRunSet set in sets) listed.Add(set.RunName);
                    manager.Close();
                });
                AssertNoFaults();
                Assert.Contains("Pump named run", listed);
            }
            finally
            {
                Delete(rows);
                Delete(new BaseObject[] { nameless });
            }
        }

        /// <summary>
        /// The recorded attributes window as a saved view's Record menu opens it over P-101 and
        /// its Flow (recorded for the user first or not): each node is clicked as the user does,
        /// then Apply. Gives whether the model loaded again holds Flow as recorded for the user.
        /// </summary>
        private bool RecordedAfterClicking(bool recordedBefore, params string[] nodes)
        {
            BELLATORSiteComponent item = BELLATORModel.SiteComponentsObj.GetSiteComponentByName("P-101");
            BELLATORSiteComponentProperty flow = BELLATORModel.SiteComponentPropertiesObj.GetAllSiteComponentPropertiesByComponentID(item.SiteComponentID).GetSiteCompPropFromName("Flow");
            var entries = BELLATORModel.UserSpecificRecordedProperties;
            if (recordedBefore)
            {
                var entry = new BELLATORUserSpecificRecordedProperty { UID = _pe.App.UID, SiteComponentPropertyID = flow.ID, SiteComponentID = item.SiteComponentID, Name = flow.Name, IsTracked = true };
                entry.ObjectState = Valnoria.Globals.Enums.DBOperation.Insert;
                entries.Add(entry);
                _pe.App.DBManagerObj.CommitCollection(new BELLATORUserSpecificRecordedProperties { entry });
            }
            var form = new Valnoria.LightRidge.PEAdvisor.CommonViews.SetRecordedTrendedForm(false);
            try
            {
                // "Cancel" presses Cancel, and the window is opened again as the menu does.
                foreach (string node in new[] { "Cancel" }.Concat(nodes))
                {
                    if (node == "Cancel")
                    {
                        if (form.Visible) ((Button)Field(form, "buttonCancel")).PerformClick();
                        form.BindTree(new System.Collections.ArrayList { new Valnoria.LightRidge.PEAdvisor.CommonViews.CellHeader { ID = item.SiteComponentID } },
                            new System.Collections.ArrayList { new Valnoria.LightRidge.PEAdvisor.CommonViews.CellHeader { ID = flow.PropertyID } }, "Pump", false);
                        form.Show();
                        continue;
                    }
                    TreeNode clicked = node == "P-101" ? ((TreeView)Field(form, "treeViewLeftRecordedTrended")).Nodes[0].Nodes[0].Nodes[0]
                        : ((TreeView)Field(form, "treeViewRightRecordedTrendedAttr")).Nodes[0].Nodes[0];
                    // Mono's tree view marks a check made by the mouse so before it toggles the node.
                    typeof(TreeNode).GetField("check_reason", Private).SetValue(clicked, TreeViewAction.ByMouse);
                    clicked.Checked = !clicked.Checked;
                }
                ((Button)Field(form, "buttonApply")).PerformClick();
                BELLATORModel.Initialize(_pe.App.DBManagerObj);
                return entries.GetUserSpecificRecordedPropertyByUIDAndSCPID(_pe.App.UID, flow.ID) != null;
            }
            finally
            {
                form.Close();
                BELLATORUserSpecificRecordedProperty left = entries.GetUserSpecificRecordedPropertyByUIDAndSCPID(_pe.App.UID, flow.ID);
                if (left != null)
                {
                    left.MarkForDeletion();
                    _pe.App.DBManagerObj.CommitCollection(new BELLATORUserSpecificRecordedProperties { left });
                    BELLATORModel.Initialize(_pe.App.DBManagerObj);
                }
            }
        }

        [Fact]
        public void AnAttributeCheckedAndUncheckedAgainBeforeApplyIsNotRecorded()
        {
            Assert.False(RecordedAfterClicking(false, "P-101", "Flow", "Flow"));
        }

        [Fact]
        public void UncheckingARecordedAttributeStopsItsRecording()
        {
            Assert.False(RecordedAfterClicking(true, "Flow"));
        }

        [Fact]
        public void UncheckingARecordedPlantItemStopsItsRecording()
        {
            Assert.False(RecordedAfterClicking(true, "P-101"));
        }

        [Fact]
        public void ACheckCancelledIsNotAppliedWhenTheWindowOpensAgain()
        {
            Assert.False(RecordedAfterClicking(false, "P-101", "Flow", "Cancel"));
        }
    }
}
