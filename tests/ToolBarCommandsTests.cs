// The main window's tool bar commands (Insert New Rows, Export, Copy Master Properties) on
// the active grid window, each on a window whose Supports…() turns the command on, over the project
// of PEAdvisorWithAPlantItem; what they change is saved with the main window's Save command.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.PEAdvisor;
using Xunit;

namespace Valnoria.Tests
{
    public class ToolBarCommandsTests : IClassFixture<PEAdvisorWithAPlantItem>
    {
        private const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;
        private readonly LoggedInPEAdvisor _pe;

        public ToolBarCommandsTests(PEAdvisorWithAPlantItem model)
        {
            _pe = model.PE;
        }

        private static object Field(object target, string name)
        {
            return target.GetType().GetField(name, Private).GetValue(target);
        }

        /// <summary>Opens a window as the menus do and makes it the main window's active window.</summary>
        private Form Open(int id)
        {
            Assert.True(_pe.App.LRRUIManagerObj.ShowWindow(id));
            var form = (Form)_pe.App.LRRUIManagerObj._windowStore[id];
            form.Activate();
            Assert.Same(form, _pe.MainFrame.ActiveMdiChild);
            return form;
        }

        /// <summary>
        /// Runs a tool bar handler of the main window; a dialog of type T it shows gets the user's
        /// part, message boxes are closed; nothing is logged as a fault.
        /// </summary>
        private void Command<T>(string handler, Action<T> answer) where T : Form
        {
            _pe.Log.Clear();
            _pe.Errors.Clear();
            EventHandler idle = (sender, e) =>
            {
                var open = new Form[Application.OpenForms.Count];
                ((System.Collections.ICollection)Application.OpenForms).CopyTo(open, 0);
                foreach (Form form in open)
                    if (form.Visible && form.GetType().Name == "MessageBoxForm") form.Close();
                    else if (form.Visible && form is T && form.Modal) answer((T)form);
            };
            Application.Idle += idle;
            try { _pe.MainFrame.GetType().GetMethod(handler, Private).Invoke(_pe.MainFrame, new object[] { null, EventArgs.Empty }); }
            finally { Application.Idle -= idle; }
            var faults = new List<string>();
            foreach (log4net.Core.LoggingEvent e in _pe.Log.GetEvents())
                if (e.Level >= log4net.Core.Level.Warn) faults.Add(e.LoggerName + ": " + e.RenderedMessage);
            foreach (Exception e in _pe.Errors) faults.Add(e.ToString());
            Assert.True(faults.Count == 0, string.Join("\n", faults));
        }

        private object Scalar(string sql, string value)
        {
            var adapter = new Valnoria.Database.DataAdapter();
            var options = _pe.App.GetOptions();
            adapter.Initialized(options.DataBaseConnectionInfosObj[options.SelectedDBIndex]);
            using (var connection = new System.Data.SqlClient.SqlConnection(adapter.GetConnectionString()))
            {
                connection.Open();
                var command = new System.Data.SqlClient.SqlCommand(sql, connection);
                command.Parameters.AddWithValue("@value", value);
                return command.ExecuteScalar();
            }
        }

        private static Syncfusion.Grouping.Record RecordOf(GridGroupingControl grid, string field, string value)
        {
            foreach (Syncfusion.Grouping.Record record in grid.Table.Records)
                if ((string)record.GetValue(field) == value) return record;
            throw new Xunit.Sdk.XunitException(value + " is not in the grid");
        }

        /// <summary>The user selects the row of a record and gives it the current cell.</summary>
        private static void Select(GridGroupingControl grid, Syncfusion.Grouping.Record record)
        {
            record.SetCurrent();
            int row = grid.Table.DisplayElements.IndexOf(record);
            grid.TableControl.CurrentCell.MoveTo(row, 1);
            grid.TableModel.Selections.Add(Syncfusion.Windows.Forms.Grid.GridRangeInfo.Row(row));
        }

        /// <summary>
        /// Insert New Rows in the master plant items window (100) adds a blank row; named and given
        /// the project's plant item type it is saved.
        /// </summary>
        [Fact]
        public void ARowFromInsertNewRowsIsSaved()
        {
            Form form = Open(100);
            BELLATORMasterComponent added = null;
            try
            {
                Assert.True(((ILRRUIContainer)form).SupportsInsertNewRows());
                var grid = (GridGroupingControl)Field(form, "gridMasterPlantItems");
                Select(grid, RecordOf(grid, "ComponentName", "Pump"));
                int rows = grid.Table.Records.Count;
                Command<InsertNewRowsForm>("barItem_InsertNewRows_Click", f => ((Button)Field(f, "btnOK")).PerformClick());
                Assert.Equal(rows + 1, grid.Table.Records.Count);
                Syncfusion.Grouping.Record row = grid.Table.Records[rows];
                row.SetValue("ComponentName", "Fan");
                row.SetValue("ComponentID", "1");
                added = (BELLATORMasterComponent)row.GetData();
                Command<Form>("barSave_Click", f => { });
                Assert.Equal("Fan", Scalar("SELECT [Name] FROM [MasterComponentTypes] WHERE [ID] = @value", added.ID));
            }
            finally
            {
                form.Close();
                if (added != null && added.ID != null)
                {
                    added.MarkForDeletion();
                    var collection = new BELLATORMasterComponents();
                    collection.Add(added);
                    _pe.App.DBManagerObj.CommitCollection(collection);
                }
                BELLATORModel.Initialize(_pe.App.DBManagerObj);
            }
        }

        /// <summary>
        /// In the master plant items window (100) the user types a new name into Pump's cell; the
        /// tool bar's Undo gives Pump its name back.
        /// </summary>
        [Fact]
        public void UndoGivesBackANameTypedInAGridCell()
        {
            Form form = Open(100);
            try
            {
                var grid = (GridGroupingControl)Field(form, "gridMasterPlantItems");
                Syncfusion.Grouping.Record record = RecordOf(grid, "ComponentName", "Pump");
                grid.TableControl.CurrentCell.MoveTo(grid.Table.DisplayElements.IndexOf(record), grid.TableDescriptor.ColumnToRowColIndex("ComponentName"));
                foreach (char key in "Fan")
                    typeof(Control).GetMethod("OnKeyPress", Private).Invoke(grid.TableControl, new object[] { new KeyPressEventArgs(key) });
                typeof(Control).GetMethod("OnKeyDown", Private).Invoke(grid.TableControl, new object[] { new KeyEventArgs(Keys.Enter) });
                Assert.Equal("Fan", ((BELLATORMasterComponent)record.GetData()).ComponentName);
                Command<Form>("tlbUndo_Click", f => { });
                Assert.Equal("Pump", ((BELLATORMasterComponent)record.GetData()).ComponentName);
                RecordOf(grid, "ComponentName", "Pump");
            }
            finally
            {
                // A change left unsaved is given up, as the user answers No when the window closes.
                EventHandler no = (sender, e) =>
                {
                    var open = new Form[Application.OpenForms.Count];
                    ((System.Collections.ICollection)Application.OpenForms).CopyTo(open, 0);
                    foreach (Form box in open)
                        if (box.Visible && box.GetType().Name == "MessageBoxForm")
                            foreach (Control button in box.Controls)
                                if (button.Text == "No") ((Button)button).PerformClick();
                };
                Application.Idle += no;
                try { form.Close(); }
                finally { Application.Idle -= no; }
                BELLATORModel.Initialize(_pe.App.DBManagerObj);
            }
        }

        /// <summary>Export in the plant items window (130) writes its rows to the workbook the user names.</summary>
        [Fact]
        public void ExportWritesTheGridsRowsToAWorkbook()
        {
            Form form = Open(130);
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xlsx");
            try
            {
                Assert.True(((ILRRUIContainer)form).SupportsExport());
                var grid = (GridGroupingControl)Field(form, "gridSiteComponent");
                Select(grid, RecordOf(grid, "Name", "P-101"));
                Command<ExportToExcel>("barExport_Click", f => { f.FileName = file; ((Button)Field(f, "btnExport")).PerformClick(); });
                var texts = new List<string>();
                using (FileStream stream = File.OpenRead(file))
                {
                    var sheet = new NPOI.XSSF.UserModel.XSSFWorkbook(stream).GetSheetAt(0);
                    foreach (NPOI.SS.UserModel.IRow row in sheet)
                        foreach (NPOI.SS.UserModel.ICell cell in row)
                            texts.Add(cell.ToString());
                }
                Assert.Contains("P-101", texts);
            }
            finally
            {
                form.Close();
                File.Delete(file);
            }
        }

        /// <summary>
        /// Copy Master Properties in the plant items window (130) gives P-101 the attribute its master
        /// plant item got since; after the Save it is in the database.
        /// </summary>
        [Fact]
        public void CopyMasterPropertiesGivesThePlantItemTheMastersNewAttribute()
        {
            BELLATORSiteComponent item = null;
            foreach (BELLATORSiteComponent s in BELLATORModel.SiteComponentsObj)
                if (s.Name == "P-101") item = s;
            var pressure = new BELLATORMasterProperty();
            pressure.Name = "Pressure";
            pressure.ComponentID = item.MasterComponentType;
            pressure.Type = "1";
            pressure.ModeID = true;
            pressure.Direction = "1";
            BELLATORModel.MasterComponentPropertiesObj.Add(pressure);
            _pe.App.DBManagerObj.CommitCollection(BELLATORModel.MasterComponentPropertiesObj.GetChanges());
            BELLATORModel.MasterComponentPropertiesObj.RefreshCollection();
            // The attributes screen defined and the role given the creating permission on it, as the
            // ApplicationManager does (the model is reloaded from the database at the end).
            var screen = new LRRUIEntity();
            screen.UIEntitiesID = Guid.NewGuid().ToString();
            screen.ItemName = "Plant Items Attributes";
            BELLATORModel.UIEntities.Add(screen);
            var permission = new BELLATORAccessControlUIEntity();
            permission.RoleID = BELLATORModel.CurrentRoleID;
            permission.UIEntitiesID = screen.UIEntitiesID;
            permission.AccessPermissions = "RWCD";
            BELLATORModel.AccessControlUIEntities.Add(permission);
            Form form = Open(130);
            try
            {
                Assert.True(((ILRRUIContainer)form).SupportsMasterPropertiesCopy());
                var grid = (GridGroupingControl)Field(form, "gridSiteComponent");
                Select(grid, RecordOf(grid, "Name", "P-101"));
                Command<AddMasterProperties>("barCopyMasterProperties_Click", f =>
                {
                    ((Button)Field(f, "btnCheckAll")).PerformClick();
                    ((Button)Field(f, "btnOK")).PerformClick();
                });
                Command<Form>("barSave_Click", f => { });
                Assert.Equal("Pressure", Scalar("SELECT [Name] FROM [SiteComponentProperties] WHERE [PropertyID] = @value", pressure.PropID));
            }
            finally
            {
                form.Close();
                BELLATORModel.Initialize(_pe.App.DBManagerObj);
                var saved = new List<BaseObject>();
                foreach (BELLATORSiteComponentProperty p in BELLATORModel.SiteComponentPropertiesObj)
                    if (p.PropertyID == pressure.PropID)
                    {
                        var values = BELLATORModel.PropertyValuesObj.GetPropValuesCollectionByPropID(p.ID);
                        if (values != null) foreach (BaseObject v in values) saved.Add(v);
                        saved.Add(p);
                    }
                saved.Add(pressure);
                foreach (BaseObject b in saved)
                {
                    var collection = (CustomCollection)Activator.CreateInstance(b.Parent.GetType());
                    b.MarkForDeletion();
                    collection.Add(b);
                    _pe.App.DBManagerObj.CommitCollection(collection);
                }
                BELLATORModel.Initialize(_pe.App.DBManagerObj);
            }
        }

        /// <summary>
        /// Print in the master plant items window (100), answered with the print dialog's OK, prints
        /// the rows with their text to the default printer (cups-pdf's, which .ci/run sets up; the PDF
        /// lands in ~/PDF).
        /// </summary>
        [Fact]
        public void PrintWritesTheGridsRowsToThePrinter()
        {
            // The app's field initializers make its shared print dialogs; the fixture's app skips them.
            if (_pe.App.PrintDialogObj == null)
            {
                _pe.App.PrintDialogObj = new PrintDialog();
                _pe.App.PrintPreviewDialogObj = new PrintPreviewDialog();
                _pe.App.PageSetupDialogObj = new PageSetupDialog();
            }
            Form form = Open(100);
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF");
            var before = new HashSet<string>(Directory.Exists(folder) ? Directory.GetFiles(folder) : new string[0]);
            string printed = null;
            try
            {
                var grid = (GridGroupingControl)Field(form, "gridMasterPlantItems");
                Select(grid, RecordOf(grid, "ComponentName", "Pump"));
                Command<Form>("tlbPrint_Click", f => FindButton(f, "OK").PerformClick());
                for (int i = 0; i < 100 && printed == null; i++)
                {
                    System.Threading.Thread.Sleep(200);
                    if (Directory.Exists(folder))
                        foreach (string file in Directory.GetFiles(folder))
                            if (!before.Contains(file) && PdfText(file).Contains("Pump")) printed = file;
                }
                Assert.NotNull(printed);
            }
            finally
            {
                form.Close();
                if (printed != null) File.Delete(printed);
            }
        }

        internal static Button FindButton(Control parent, string text)
        {
            foreach (Control control in parent.Controls)
            {
                Button button = control as Button ?? FindButton(control, text);
                if (button != null && button.Text == text) return button;
            }
            return null;
        }

        internal static string PdfText(string file)
        {
            var start = new System.Diagnostics.ProcessStartInfo("pdftotext", "\"" + file + "\" -") { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            using (var process = System.Diagnostics.Process.Start(start))
            {
                string text = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return text;
            }
        }
    }
}
