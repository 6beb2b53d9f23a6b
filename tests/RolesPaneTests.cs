// The ApplicationManager's (015) roles pane (tree key 20), whose Properties open a role's
// properties, and its Assign DB Tables pane (80). The program is taken as after the
// administrator's login, as in RolesAndUsersTests; what a test adds it deletes again.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Valnoria.AccessControl.Model;
using Valnoria.Database;
using Valnoria.LightRidge.ApplicationManager;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.Options;
using Xunit;

namespace Valnoria.Tests
{
    /// <summary>
    /// xUnit creates a fresh instance for each test, so the constructor logs in every time. Dispose
    /// puts back the two process-wide values the constructor changes: the AppObject slot in the
    /// AppDomain data and CustomCollection.IsInitialized.
    /// </summary>
    public class RolesPaneTests : IClassFixture<SqlServerFixture>, IDisposable
    {
        /// <summary>
        /// These flags reach the private instance fields and handlers that the tests set, read and
        /// invoke.
        /// </summary>
        private const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;
        private readonly BELLATORApp _app;
        /// <summary>
        /// Captured before the constructor replaces it, so that Dispose can restore the value the
        /// process had.
        /// </summary>
        private readonly object _appObject = AppDomain.CurrentDomain.GetData("AppObject");
        /// <summary>
        /// Also captured before the constructor sets it to true, so that Dispose can restore it.
        /// </summary>
        private readonly bool _tracked = Valnoria.BusinessObjects.CustomCollection.IsInitialized;

        public RolesPaneTests(SqlServerFixture server)
        {
            // GetUninitializedObject creates the app without running any constructor. Every field
            // the tests rely on is therefore set by hand below, and any other field stays null or
            // zero.
            _app = (BELLATORApp)FormatterServices.GetUninitializedObject(typeof(BELLATORApp));
            Set(_app, "optionsFile", "\\config\\options.xml");
            Set(_app, "versionFile", "\\config\\version.xml");
            _app.AppPath = Path.Combine(server.Root, "015_ValnoriaLightRidge");
            // The app is registered under AppObject before LoadOptions runs. LoadOptions is
            // private, so it is invoked by reflection and must return true.
            AppDomain.CurrentDomain.SetData("AppObject", _app);
            Assert.True((bool)typeof(BELLATORApp).GetMethod("LoadOptions", Private).Invoke(_app, null));
            BELLATOROptions options = _app.GetOptions();
            var connection = options.DataBaseConnectionInfosObj[options.SelectedDBIndex];
            // The selected connection from the options is pointed at the fixture's server before
            // the adapter and DBManager use it.
            connection.ServerName = server.Server;
            var adapter = new DataAdapter();
            adapter.Initialized(connection);
            // The script stores the administrator's password in encrypted form, so the plain
            // password that Login is given below must encrypt to the same value.
            PEAdvisorStartTests.RunScriptOnce(adapter.GetConnectionString(), Path.Combine(server.Root, "003_ValnoriaDatabase", "schema", "administrator.sql"), "Login",
                "@UserName", "admin", "@Passwd", clsCryptography.EncryptedPassword("admin-pw"));
            Set(_app, "loginForm", new frmLogin(options) { UserName = "admin" });
            Set(_app, "_dbinf", connection);
            _app.DBManagerObj = new DBManager(connection);
            LoggedInPEAdvisor.EndEarlierSession(connection);
            Assert.True(_app.DBManagerObj.Login("admin", "admin-pw"));
            // This is set only after a successful login, and Dispose resets it.
            Valnoria.BusinessObjects.CustomCollection.IsInitialized = true;
        }

        public void Dispose()
        {
            Valnoria.BusinessObjects.CustomCollection.IsInitialized = _tracked;
            AppDomain.CurrentDomain.SetData("AppObject", _appObject);
        }

        /// <summary>
        /// A wrong field name makes GetField return null, and the SetValue call then throws
        /// NullReferenceException.
        /// </summary>
        private static void Set(object target, string field, object value)
        {
            target.GetType().GetField(field, Private).SetValue(target, value);
        }

        /// <summary>
        /// The field's value is cast to T, which throws InvalidCastException if the field holds
        /// another type.
        /// </summary>
        private static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, Private).GetValue(target);
        }

        private static void Click(object target, string handler)
        {
            // The private handler is called directly with a null sender and EventArgs.Empty.
            // Reflection wraps any exception the handler throws in a TargetInvocationException.
            target.GetType().GetMethod(handler, Private).Invoke(target, new object[] { null, EventArgs.Empty });
        }

        /// <summary>The main window, shown, with the pane of a tree key selected in its tree.</summary>
        private MainWindow ShowPane(string key)
        {
            var window = new MainWindow();
            // The window is stored as the app's _mainframe before it is shown.
            Set(_app, "_mainframe", window);
            window.Show();
            TreeView tree = Field<TreeView>(window, "trvMain");
            // Only the groups under the first root and their child nodes are searched. A node
            // whose Tag equals the key becomes selected, the last match wins if there are several,
            // and nothing is selected if none match.
            foreach (TreeNode group in tree.Nodes[0].Nodes)
                foreach (TreeNode node in group.Nodes)
                    if ((string)node.Tag == key) tree.SelectedNode = node;
            // DoEvents processes the pending messages, so the selection takes effect before the
            // caller reads ActivePane.
            Application.DoEvents();
            return window;
        }

        /// <summary>
        /// Users & Roles > Roles (20) lists the roles; with the Administrator chosen in it, View >
        /// Properties opens the Administrator's properties.
        /// </summary>
        [Fact]
        public void TheRolesPaneOpensThePropertiesOfTheRoleChosen()
        {
            using (MainWindow window = ShowPane("20"))
            {
                Control pane = Field<UCContainer>(window, "ucContainer1").ActivePane;
                GridGroupingControl grid = Field<GridGroupingControl>(pane, "gridRoles");
                // Single throws unless exactly one record has the role name Administrator.
                // SetCurrent makes that record the one the menu acts on.
                grid.Table.Records.Cast<Syncfusion.Grouping.Record>().Single(r => ((BELLATORRole)r.GetData()).RoleName == "Administrator").SetCurrent();
                string shown = null;
                // A Windows Forms timer ticks on the UI thread, so it keeps firing while the
                // dialog is open inside the Click call below. It reads the dialog's role name and
                // closes the dialog, which lets Click return.
                var timer = new Timer { Interval = 50 };
                timer.Tick += (sender, e) =>
                {
                    // ToArray takes a copy first, because closing a form changes OpenForms while
                    // the loop is running.
                    foreach (Form open in Application.OpenForms.Cast<Form>().ToArray())
                        if (open is RolesPropertiesDialog && open.Visible)
                        {
                            timer.Stop();
                            shown = Field<TextBox>(open, "txtRoleName").Text;
                            open.Close();
                        }
                };
                timer.Start();
                Click(window, "mnuProperties_Click");
                timer.Dispose();
                // If no dialog appeared, shown stays null and this check fails.
                Assert.Equal("Administrator", shown);
            }
        }

        /// <summary>
        /// Access Permissions > Assign DB Tables (80): a new DB table given to the Administrator is
        /// saved for the role, not assigned yet, and listed in the role's properties.
        /// </summary>
        [Fact]
        public void ADBTableAssignedToARoleIsSavedAndListedInItsProperties()
        {
            // A name built from a Guid keeps this row apart from every other table and lets it be
            // found by exact name.
            string table = "Table" + Guid.NewGuid().ToString("N");
            var newTable = new NewDBTableDialog();
            Field<TextBox>(newTable, "txtTableName").Text = table;
            Click(newTable, "btnOK_Click");
            var tables = new DBEntities();
            // The table collection is loaded fresh after OK, so the new row's ID is read from the
            // database.
            _app.DBManagerObj.PopulateCollection(tables, false);
            DBEntity made = tables.GetDBEntityFromName(table);
            using (MainWindow window = ShowPane("80"))
            {
                Control pane = Field<UCContainer>(window, "ucContainer1").ActivePane;
                ComboBox roles = Field<ComboBox>(pane, "cmbRoles");
                roles.SelectedIndex = roles.FindStringExact("Administrator");
                ListBox list = Field<ListBox>(pane, "lstBoxTables");
                // FindStringExact returns -1 for a name that is not listed, and SetSelected then
                // throws ArgumentOutOfRangeException.
                list.SetSelected(list.FindStringExact(table), true);
                Click(pane, "btnAssign_Click");
            }
            var saved = new AccessControlDBEntities();
            _app.DBManagerObj.PopulateCollection(saved, false);
            // The entry is looked up by the new table's ID and role ID "1". If no entry is found,
            // the next line throws NullReferenceException.
            AccessControlDBEntity entry = saved.GetAccessControlDBEntityForDBEntityIDAndRoleID(made.DBEntitiesID, "1");
            Assert.Null(entry.AccessPermissions);
            var role = new BELLATORRoles();
            _app.DBManagerObj.PopulateCollection(role, false);
            using (var properties = new RolesPropertiesDialog(role.getRoleObjectForRoleID("1")))
            {
                DataGrid grid = Field<DataGrid>(properties, "gridAccessibleDBs");
                // The grid's DataSource is cast to AccessControlDBEntities, so a grid bound to
                // another type makes this cast throw.
                Assert.Contains(((AccessControlDBEntities)grid.DataSource).Cast<AccessControlDBEntity>(), e => e.DBEntitiesID == made.DBEntitiesID);
            }
            // The access entry that names the table is deleted and committed before the table
            // itself. If an assertion above fails, these lines are skipped and both rows remain.
            saved.Remove(entry);
            _app.DBManagerObj.CommitCollection(saved.GetChanges());
            tables.Remove(made);
            _app.DBManagerObj.CommitCollection(tables.GetChanges());
        }
    }
}
