// The ApplicationManager (015) at work on roles and users: a role made through its dialogs and its
// permissions edited, a user mapped to it in the user role mappings pane, and a user's password
// changed. The program is taken as after the administrator's login (its database logged in, its
// main window shown); its modal dialogs are made as its menus make them, filled, and their OK
// handlers called.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Drawing;
using System.Windows.Forms;
using Valnoria.AccessControl.Model;
using Valnoria.Database;
using Valnoria.LightRidge.ApplicationManager;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.Options;
using Xunit;

namespace Valnoria.Tests
{
    public class RolesAndUsersTests : IClassFixture<SqlServerFixture>, IDisposable
    {
        private const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;
        private readonly BELLATORApp _app;
        private readonly Valnoria.LightRidge.Options.DBOptions.DBInfo _connection;
        private readonly object _appObject = AppDomain.CurrentDomain.GetData("AppObject");
        private readonly bool _tracked = Valnoria.BusinessObjects.CustomCollection.IsInitialized;

        public RolesAndUsersTests(SqlServerFixture server)
        {
            _app = (BELLATORApp)FormatterServices.GetUninitializedObject(typeof(BELLATORApp));
            Set(_app, "optionsFile", "\\config\\options.xml");
            Set(_app, "versionFile", "\\config\\version.xml");
            _app.AppPath = Path.Combine(server.Root, "015_ValnoriaLightRidge");
            AppDomain.CurrentDomain.SetData("AppObject", _app);
            Assert.True((bool)typeof(BELLATORApp).GetMethod("LoadOptions", Private).Invoke(_app, null));
            BELLATOROptions options = _app.GetOptions();
            _connection = options.DataBaseConnectionInfosObj[options.SelectedDBIndex];
            _connection.ServerName = server.Server;
            var adapter = new DataAdapter();
            adapter.Initialized(_connection);
            PEAdvisorStartTests.RunScriptOnce(adapter.GetConnectionString(), Path.Combine(server.Root, "003_ValnoriaDatabase", "schema", "administrator.sql"), "Login",
                "@UserName", "admin", "@Passwd", clsCryptography.EncryptedPassword("admin-pw"));
            // What the login leaves: the login form, the connection and the logged-in database.
            var login = new frmLogin(options) { UserName = "admin" };
            Set(_app, "loginForm", login);
            Set(_app, "_dbinf", _connection);
            _app.DBManagerObj = new DBManager(_connection);
            LoggedInPEAdvisor.EndEarlierSession(_connection);
            Assert.True(_app.DBManagerObj.Login("admin", "admin-pw"));
            Valnoria.BusinessObjects.CustomCollection.IsInitialized = true;
        }

        public void Dispose()
        {
            Valnoria.BusinessObjects.CustomCollection.IsInitialized = _tracked;
            AppDomain.CurrentDomain.SetData("AppObject", _appObject);
        }

        private static void Set(object target, string field, object value)
        {
            target.GetType().GetField(field, Private).SetValue(target, value);
        }

        private static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, Private).GetValue(target);
        }

        private static void Click(object target, string handler)
        {
            target.GetType().GetMethod(handler, Private).Invoke(target, new object[] { null, EventArgs.Empty });
        }

        private static void Select(ListControl list, string text)
        {
            int index = list is ComboBox ? ((ComboBox)list).FindStringExact(text) : ((ListBox)list).FindStringExact(text);
            Assert.True(index >= 0, text);
            list.SelectedIndex = index;
        }

        /// <summary>View > New RoleType, then View > New Role of that type under the Administrator.</summary>
        private BELLATORRole MakeRole()
        {
            string name = Guid.NewGuid().ToString("N").Substring(0, 8);
            var newType = new NewRoleTypeDialog();
            Field<TextBox>(newType, "txtRoleType").Text = "type " + name;
            Click(newType, "btnOK_Click");
            Assert.Equal(DialogResult.OK, newType.DialogResult);
            var newRole = new RolesDialog();
            Field<TextBox>(newRole, "txtRoleName").Text = "role " + name;
            Select(Field<ComboBox>(newRole, "cmbRoleType"), "type " + name);
            Select(Field<ComboBox>(newRole, "cmbParentRole"), "Administrator");
            Click(newRole, "btnOK_Click");
            Assert.Equal(DialogResult.OK, newRole.DialogResult);
            var roles = new BELLATORRoles();
            _app.DBManagerObj.PopulateCollection(roles, false);
            foreach (BELLATORRole role in roles)
                if (role.RoleName == "role " + name) return role;
            throw new Xunit.Sdk.XunitException("the role was not saved");
        }

        /// <summary>View > New User.</summary>
        private string MakeUser(string password)
        {
            string name = "user " + Guid.NewGuid().ToString("N").Substring(0, 8);
            var dialog = new NewUserDialog();
            Field<TextBox>(dialog, "txtUserName").Text = name;
            Field<TextBox>(dialog, "txtPassword").Text = password;
            Field<TextBox>(dialog, "txtConfirmPassword").Text = password;
            Click(dialog, "btnOK_Click");
            Assert.Equal(DialogResult.OK, dialog.DialogResult);
            return name;
        }

        /// <summary>The main window, shown, with the pane of a tree key selected in its tree.</summary>
        private MainWindow ShowPane(string key)
        {
            var window = new MainWindow();
            Set(_app, "_mainframe", window);
            window.Show();
            TreeView tree = Field<TreeView>(window, "trvMain");
            foreach (TreeNode group in tree.Nodes[0].Nodes)
                foreach (TreeNode node in group.Nodes)
                    if ((string)node.Tag == key) tree.SelectedNode = node;
            Application.DoEvents();
            return window;
        }

        /// <summary>
        /// A new role is given two screens (Access Permissions > Assign Screens); its Properties,
        /// shown, list both in Accessible Screens, the second is clicked there and Edit Permissions
        /// gives it the letters C and A: the database holds them for that screen alone, and the
        /// properties, still open, show them.
        /// </summary>
        [Fact]
        public void ARoleMadeInTheDialogsGetsItsScreenPermissionsEditedAndSaved()
        {
            BELLATORRole role = MakeRole();
            string[] screens = { "screen " + Guid.NewGuid().ToString("N").Substring(0, 8), "screen " + Guid.NewGuid().ToString("N").Substring(0, 8) };
            foreach (string screen in screens)
            {
                var newScreen = new NewScreensDialog();
                Field<TextBox>(newScreen, "txtItemName").Text = screen;
                Click(newScreen, "btnOK_Click");
            }
            using (MainWindow window = ShowPane("70"))
            {
                Control pane = Field<UCContainer>(window, "ucContainer1").ActivePane;
                Select(Field<ComboBox>(pane, "cmbRoles"), role.RoleName);
                ListBox list = Field<ListBox>(pane, "lstBoxScreens");
                foreach (string screen in screens) list.SetSelected(list.FindStringExact(screen), true);
                Click(pane, "btnAssign_Click");
            }

            var before = new AccessControlUIEntities();
            new DBManager(_connection).PopulateCollection(before, false);
            using (var properties = new RolesPropertiesDialog(role))
            {
                properties.Show();
                Field<TabControl>(properties, "tabControl1").SelectedIndex = 2;
                Application.DoEvents();
                DataGrid grid = Field<DataGrid>(properties, "gridAccessibleUIs");
                Rectangle row = grid.GetCellBounds(1, 0);
                typeof(Control).GetMethod("OnMouseDown", Private).Invoke(grid, new object[] { new MouseEventArgs(MouseButtons.Left, 1, row.X + 5, row.Y + 5, 0) });
                typeof(Control).GetMethod("OnMouseUp", Private).Invoke(grid, new object[] { new MouseEventArgs(MouseButtons.Left, 1, row.X + 5, row.Y + 5, 0) });
                var chosen = (AccessControlUIEntity)((CurrencyManager)properties.BindingContext[grid.DataSource]).Current;
                var timer = new Timer { Interval = 50 };
                timer.Tick += (sender, e) =>
                {
                    foreach (Form open in Application.OpenForms.Cast<Form>().ToArray())
                        if (open is ChangePermissionsDialog && open.Visible)
                        {
                            timer.Stop();
                            ListBox letters = Field<ListBox>(open, "lstBoxPermissions");
                            letters.SetSelected(letters.FindStringExact("C"), true);
                            letters.SetSelected(letters.FindStringExact("A"), true);
                            Click(open, "btnApply_Click");
                        }
                };
                timer.Start();
                Click(properties, "mnuEditPermissionsUI_Click");
                timer.Dispose();
                Application.DoEvents();
                Assert.True(properties.Visible);
                grid = Field<DataGrid>(properties, "gridAccessibleUIs");
                Assert.Equal("CA", grid[1, 1]);
                properties.Close();
                var saved = new AccessControlUIEntities();
                new DBManager(_connection).PopulateCollection(saved, false);
                foreach (AccessControlUIEntity entry in saved.Cast<AccessControlUIEntity>().Where(e => e.RoleID == role.ID))
                    Assert.Equal(entry.ID == chosen.ID ? "CA" : before.Cast<AccessControlUIEntity>().Single(e => e.ID == entry.ID).AccessPermissions, entry.AccessPermissions);
            }
        }

        /// <summary>
        /// Edit Permissions of a role's screen applied with no letter picked leaves the letters the
        /// screen had.
        /// </summary>
        [Fact]
        public void EditPermissionsAppliedWithNoLetterPickedKeepsTheScreensLetters()
        {
            BELLATORRole role = MakeRole();
            string screen = "screen " + Guid.NewGuid().ToString("N").Substring(0, 8);
            var newScreen = new NewScreensDialog();
            Field<TextBox>(newScreen, "txtItemName").Text = screen;
            Click(newScreen, "btnOK_Click");
            using (MainWindow window = ShowPane("70"))
            {
                Control pane = Field<UCContainer>(window, "ucContainer1").ActivePane;
                Select(Field<ComboBox>(pane, "cmbRoles"), role.RoleName);
                ListBox screens = Field<ListBox>(pane, "lstBoxScreens");
                screens.ClearSelected();
                Select(screens, screen);
                Click(pane, "btnAssign_Click");
            }
            Func<AccessControlUIEntity> entry = () =>
            {
                var saved = new AccessControlUIEntities();
                new DBManager(_connection).PopulateCollection(saved, false);
                return saved.Cast<AccessControlUIEntity>().Single(e => e.RoleID == role.ID);
            };
            foreach (string letter in new[] { "A", null })
            {
                var edit = new ChangePermissionsDialog("A", null, entry());
                if (letter != null) Select(Field<ListBox>(edit, "lstBoxPermissions"), letter);
                Click(edit, "btnApply_Click");
            }
            Assert.Equal("A", entry().AccessPermissions);
        }

        /// <summary>
        /// Access Permissions > Assign Roles To User (60): a new user assigned to a new role is
        /// mapped to it in the database and the pane says so.
        /// </summary>
        [Fact]
        public void AUserAssignedToARoleInTheMappingsPaneIsMappedToIt()
        {
            BELLATORRole role = MakeRole();
            string user = MakeUser("pw");
            using (MainWindow window = ShowPane("60"))
            {
                Control pane = Field<UCContainer>(window, "ucContainer1").ActivePane;
                Select(Field<ComboBox>(pane, "cmbUsers"), user);
                Select(Field<ListBox>(pane, "lstBoxRoles"), role.RoleName);
                Click(pane, "btnAssign_Click");
                Application.DoEvents();
                // The pane reloads its lists after the assignment; the user is chosen again.
                Select(Field<ComboBox>(pane, "cmbUsers"), user);
                Assert.Equal(user + " is mapped to " + role.RoleName + ".", Field<Label>(pane, "lblRoleDesc").Text);
            }
            var logins = new BELLATORLogins();
            var mappings = new BELLATORUserRoleMappings();
            new DBManager(_connection).PopulateCollection(logins, false);
            new DBManager(_connection).PopulateCollection(mappings, false);
            BELLATORLogin login = logins.Cast<BELLATORLogin>().Single(l => l.UserName == user);
            Assert.Equal(role.ID, mappings.GetUserRoleMappingForUserId(login.UserID).RoleID);
        }

        /// <summary>
        /// Users (10) > Change Password on the user whose row the user clicked: the login then takes
        /// the new password and refuses the old one.
        /// </summary>
        [Fact]
        public void APasswordChangedFromTheUsersPaneIsTheOneTheLoginTakes()
        {
            string user = MakeUser("old-pw");
            using (MainWindow window = ShowPane("10"))
            {
                Control pane = Field<UCContainer>(window, "ucContainer1").ActivePane;
                // The user clicks the user's row (not the first) and its menu's Change Password; the dialog, for that
                // user, takes the new password twice and OK.
                var grid = Field<Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl>(pane, "gridUsers");
                var row = grid.Table.Records.Single(r => ((BELLATORLogin)r.GetData()).UserName == user);
                Assert.NotEqual(0, row.Index);
                PlantItemEntryTests.Click(grid, PlantItemEntryTests.RowOf(grid, e => e == row), 1);
                string shownFor = null;
                EventHandler answer = (s, e) =>
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                        if (form is ChangePasswordDialog dialog && form.Visible)
                        {
                            shownFor = Field<TextBox>(dialog, "txtUserName").Text;
                            Field<TextBox>(dialog, "txtPassword").Text = "new-pw";
                            Field<TextBox>(dialog, "txtConfirmPassword").Text = "new-pw";
                            Click(dialog, "btnOK_Click");
                        }
                };
                Application.Idle += answer;
                try { Click(pane, "ctxtmnuChangePassword_Click"); }
                finally { Application.Idle -= answer; }
                Assert.Equal(user, shownFor);
            }
            Assert.True(new DBManager(_connection).Login(user, "new-pw"));
            Assert.False(new DBManager(_connection).Login(user, "old-pw"));
        }

        /// <summary>
        /// Users (10): two users deleted one after the other from the pane's menu are both gone from the
        /// database (the second delete acted on a reloaded list the grid did not show, so it removed nothing
        /// and still said the user was deleted).
        /// </summary>
        [Fact]
        public void TwoUsersDeletedOneAfterTheOtherFromTheUsersPaneAreBothGone()
        {
            string[] users = { MakeUser("pw"), MakeUser("pw") };
            EventHandler ok = (s, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                    if (form.Visible && form.GetType().Name == "MessageBoxForm") form.Close();
            };
            using (MainWindow window = ShowPane("10"))
            {
                Control pane = Field<UCContainer>(window, "ucContainer1").ActivePane;
                var grid = Field<Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl>(pane, "gridUsers");
                Application.Idle += ok;
                try
                {
                    foreach (string user in users)
                    {
                        PlantItemEntryTests.Click(grid, PlantItemEntryTests.RowOf(grid, e => e is Syncfusion.Grouping.Record r && ((BELLATORLogin)r.GetData()).UserName == user), 1);
                        Click(pane, "mnuDeleteUser_Click");
                        Application.DoEvents();
                    }
                }
                finally { Application.Idle -= ok; }
            }
            var logins = new BELLATORLogins();
            new DBManager(_connection).PopulateCollection(logins, false);
            Assert.DoesNotContain(logins.Cast<BELLATORLogin>(), l => users.Contains(l.UserName));
        }

        /// <summary>
        /// Assign Roles To User (60) gives the user assigned a copy of the administrator's messaging
        /// server and historian connection rows, each a row of the user's own (the copies kept the
        /// administrator's keys, so none was written).
        /// </summary>
        [Fact]
        public void AUserAssignedToARoleGetsTheAdministratorsMessagingServerAndHistorianConnection()
        {
            var adapter = new DataAdapter();
            adapter.Initialized(_connection);
            string marker = "m57-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Action<string> sql = text =>
            {
                using (var connection = new System.Data.SqlClient.SqlConnection(adapter.GetConnectionString()))
                {
                    connection.Open();
                    var command = new System.Data.SqlClient.SqlCommand(text, connection);
                    command.Parameters.AddWithValue("@marker", marker);
                    command.ExecuteNonQuery();
                }
            };
            sql("INSERT INTO [MessagingServerInfo] ([ID], [ServerIP], [ServerPort], [ApplicationName], [UID]) VALUES (@marker, @marker, '14532', 'MessageServer', '1'); " +
                "INSERT INTO [HistConnectInfos] ([ID], [UseSimulator], [HistorianType], [IsLocal], [IsRemote], [ServerName], [Port], [ServiceName], [UID]) " +
                "VALUES (@marker, 0, 'Valnoria.LightRidge.HistorianConnect.OnLineHistorian', 0, 1, @marker, '5450', 'LordaVexService', '1')");
            try
            {
                BELLATORRole role = MakeRole();
                string user = MakeUser("pw");
                using (MainWindow window = ShowPane("60"))
                {
                    Control pane = Field<UCContainer>(window, "ucContainer1").ActivePane;
                    Select(Field<ComboBox>(pane, "cmbUsers"), user);
                    Select(Field<ListBox>(pane, "lstBoxRoles"), role.RoleName);
                    Click(pane, "btnAssign_Click");
                    Application.DoEvents();
                }
                var logins = new BELLATORLogins();
                new DBManager(_connection).PopulateCollection(logins, false);
                string id = logins.Cast<BELLATORLogin>().Single(l => l.UserName == user).UserID;
                // The user's own rows, read as the user's PEAdvisor reads them (by UID).
                Func<string, string> copied = table =>
                {
                    using (var connection = new System.Data.SqlClient.SqlConnection(adapter.GetConnectionString()))
                    {
                        connection.Open();
                        var command = new System.Data.SqlClient.SqlCommand("SELECT [" + (table == "MessagingServerInfo" ? "ServerIP" : "ServerName") + "] FROM [" + table + "] WHERE [UID] = @id", connection);
                        command.Parameters.AddWithValue("@id", id);
                        using (var reader = command.ExecuteReader())
                        {
                            Assert.True(reader.Read(), table);
                            string text = reader.GetString(0);
                            Assert.False(reader.Read(), table);
                            return text;
                        }
                    }
                };
                Assert.Equal(marker, copied("MessagingServerInfo"));
                Assert.Equal(marker, copied("HistConnectInfos"));
            }
            finally
            {
                sql("DELETE FROM [MessagingServerInfo] WHERE [ServerIP] = @marker; DELETE FROM [HistConnectInfos] WHERE [ServerName] = @marker");
            }
        }

        /// <summary>Action > User Creation Wizard: a new user in the role given, who logs in.</summary>
        private DBManager LogInNewUserOf(BELLATORRole role)
        {
            string name = "user " + Guid.NewGuid().ToString("N").Substring(0, 8);
            var wizard = new USerCreationWizard();
            Field<TextBox>(wizard, "txtUserName").Text = name;
            Field<TextBox>(wizard, "txtPassword").Text = "pw";
            Field<TextBox>(wizard, "txtConfirmPassword").Text = "pw";
            Select(Field<ComboBox>(wizard, "cmbRole"), role.RoleName);
            Click(wizard, "btnOK_Click");
            var db = new DBManager(_connection);
            Assert.True(db.Login(name, "pw"));
            return db;
        }

        /// <summary>
        /// A user of a role under the Administrator, which shares with its peers, logs in: the
        /// ancestor roles read for the user are the Administrator's and the user's own (the top
        /// role was named twice and the user's own left out).
        /// </summary>
        [Fact]
        public void AUserOfARoleUnderTheAdministratorHasItsOwnRoleAmongTheAncestorRoles()
        {
            BELLATORRole role = MakeRole();
            DBManager db = LogInNewUserOf(role);
            Assert.Equal("'1','" + role.ID + "'", db.AccessControlModel.AncestorRolesID);
        }

        /// <summary>
        /// Assign DB Tables (80) gives a new role a DB table; for a user of that role, the
        /// collection handed to PopulateDBObjectWithAccessRights gets the table's access rights
        /// (only the method's own parameter was set).
        /// </summary>
        [Fact]
        public void TheCollectionPassedToBePopulatedGetsTheDBTablesOfTheUsersRole()
        {
            BELLATORRole role = MakeRole();
            string table = "Table" + Guid.NewGuid().ToString("N");
            var newTable = new NewDBTableDialog();
            Field<TextBox>(newTable, "txtTableName").Text = table;
            Click(newTable, "btnOK_Click");
            using (MainWindow window = ShowPane("80"))
            {
                Control pane = Field<UCContainer>(window, "ucContainer1").ActivePane;
                Select(Field<ComboBox>(pane, "cmbRoles"), role.RoleName);
                Select(Field<ListBox>(pane, "lstBoxTables"), table);
                Click(pane, "btnAssign_Click");
            }
            var tables = new DBEntities();
            _app.DBManagerObj.PopulateCollection(tables, false);
            var rights = new AccessControlDBEntities();
            LogInNewUserOf(role).AccessControlManager.PopulateDBObjectWithAccessRights(rights);
            Assert.Contains(rights.Cast<AccessControlDBEntity>(), e => e.DBEntitiesID == tables.GetDBEntityFromName(table).DBEntitiesID);
        }
    }
}
