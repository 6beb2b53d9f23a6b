// The ApplicationManager (015) tests: its password encryption, and its start up to the login and
// the new-user dialog against the SQL Server stand-in.
using System;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Valnoria.LightRidge.ApplicationManager;
using Xunit;

namespace Valnoria.Tests
{
    /// <summary>
    /// Checks the round trip of clsCryptography on its own, without a database, so this class takes
    /// no fixture.
    /// </summary>
    public class ApplicationManagerPasswordTests
    {
        /// <summary>
        /// The passwords that the user dialogs store and the options keep go through 015's own
        /// clsCryptography. A stored text that does not decrypt comes back empty, which is why the
        /// login form refuses an empty password before asking the database.
        /// </summary>
        [Fact]
        public void APasswordDecryptsToItselfAndATextThatIsNotEncryptedToNothing()
        {
            // The encrypted text must differ from the plain one, or the next assert could pass
            // even if nothing were encrypted.
            string encrypted = clsCryptography.EncryptedPassword("admin-pw");
            Assert.NotEqual("admin-pw", encrypted);
            Assert.Equal("admin-pw", clsCryptography.DecryptPassword(encrypted));
            // The plain text was never encrypted, so DecryptPassword gives the empty string rather
            // than the input or an exception.
            Assert.Equal("", clsCryptography.DecryptPassword("admin-pw"));
        }
    }
}

namespace Valnoria.Tests
{
    using Valnoria.Database;
    using Valnoria.LightRidge.BusinessObjects;
    using Valnoria.LightRidge.Options;

    /// <summary>
    /// One SqlServerFixture is shared by every test here, so rows one test writes can still be
    /// there when another runs. AddAdministrator checks for its rows first, and the new-user test
    /// picks a fresh name.
    /// </summary>
    public class ApplicationManagerTests : IClassFixture<SqlServerFixture>
    {
        /// <summary>
        /// Plain text of the administrator's password. Only its encrypted form is stored, and the
        /// login test types this value.
        /// </summary>
        private const string AdminPassword = "admin-pw";
        /// <summary>
        /// Flags for reaching private fields and handlers such as optionsFile, loginForm and
        /// btnOK_Click by reflection.
        /// </summary>
        private static readonly BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;
        private readonly SqlServerFixture _server;

        public ApplicationManagerTests(SqlServerFixture server)
        {
            _server = server;
        }

        /// <summary>
        /// The program's start up to its login dialog: the BELLATORApp that Main makes, with the
        /// options it loads from 015's config folder pointed at the stand-in, published under
        /// "AppObject", and its login form. The constructor itself runs the message loop, so its
        /// steps are taken here one by one.
        /// </summary>
        private BELLATORApp StartToLogin(out frmLogin login)
        {
            // GetUninitializedObject creates the app without running its constructor, which would
            // enter the message loop. No field initializer runs either, so the fields LoadOptions
            // needs are set by hand next.
            var app = (BELLATORApp)FormatterServices.GetUninitializedObject(typeof(BELLATORApp));
            typeof(BELLATORApp).GetField("optionsFile", Private).SetValue(app, "\\config\\options.xml");
            typeof(BELLATORApp).GetField("versionFile", Private).SetValue(app, "\\config\\version.xml");
            app.AppPath = Path.Combine(_server.Root, "015_ValnoriaLightRidge");
            // Published before LoadOptions runs, so the app can already be found under "AppObject"
            // while its options load.
            AppDomain.CurrentDomain.SetData("AppObject", app);
            // A false return from the private LoadOptions fails the test here rather than later at
            // GetOptions.
            Assert.True((bool)typeof(BELLATORApp).GetMethod("LoadOptions", Private).Invoke(app, null));
            BELLATOROptions options = app.GetOptions();
            // Only the selected connection is pointed at the fixture's server. The tests below
            // build their DBManager from entry 0, so they reach this server only while the
            // selected index is 0.
            options.DataBaseConnectionInfosObj[options.SelectedDBIndex].ServerName = _server.Server;

            // The form gets the same options object, so it sees the server name set above. It is
            // stored in loginForm as the constructor would store it.
            login = new frmLogin(options);
            typeof(BELLATORApp).GetField("loginForm", Private).SetValue(app, login);
            return app;
        }

        /// <summary>
        /// Sets the typed name and password, then invokes the private OK handler with a null
        /// sender, as a click would. The outcome is read back from ErrorMessage and DialogResult.
        /// </summary>
        private static void ClickOK(frmLogin login, string user, string password)
        {
            login.UserName = user;
            login.PassW = password;
            typeof(frmLogin).GetMethod("btnOK_Click", Private).Invoke(login, new object[] { null, EventArgs.Empty });
        }

        /// <summary>The administrator that 003's administrator.sql adds, once per database.</summary>
        private void AddAdministrator(DBManager db)
        {
            // New objects are tracked for a commit only once the model is loaded, as after a login.
            Valnoria.BusinessObjects.CustomCollection.IsInitialized = true;
            var logins = new BELLATORLogins();
            // User ID 1 is looked up first, so the rows are added only once per database even
            // though tests share the fixture.
            db.PopulateCollection(logins, " WHERE UserID = '1'");
            if (logins.Count > 0) return;
            var roleTypes = new BELLATORRoleTypes();
            var roleType = new BELLATORRoleType { ID = "1", RoleType = "Administrator", RoleDescription = "Administrator" };
            roleTypes.Add(roleType);
            // The collections are committed in order: role type, role, login, mapping. Each row
            // that a later row refers to by ID "1" is therefore saved first.
            db.CommitCollection(roleTypes.GetChanges());
            var roles = new BELLATORRoles();
            roles.Add(new BELLATORRole { ID = "1", RoleTypeID = "1", RoleName = "Administrator", RoleDescription = "Administrator", ParentRoleID = "1" });
            db.CommitCollection(roles.GetChanges());
            // Stored as clsCryptography encrypts it; the login test then types the plain
            // AdminPassword.
            logins.Add(new BELLATORLogin { UserID = "1", UserName = "admin", PassWord = clsCryptography.EncryptedPassword(AdminPassword), LastLogin = DateTime.Now });
            db.CommitCollection(logins.GetChanges());
            var mappings = new BELLATORUserRoleMappings();
            mappings.Add(new BELLATORUserRoleMapping { ID = "1", UID = "1", RoleID = "1" });
            db.CommitCollection(mappings.GetChanges());
        }

        [Fact]
        public void TheLoginRefusesAnEmptyOrWrongPasswordWithItsMessageAndLetsTheAdministratorIn()
        {
            frmLogin login;
            BELLATORApp app = StartToLogin(out login);
            AddAdministrator(new DBManager(app.GetOptions().DataBaseConnectionInfosObj[0]));

            // The empty password is refused before the database is asked, so no DBManager is set
            // on the app.
            ClickOK(login, "admin", "");
            Assert.Equal(frmLogin.EMPTY_LOGIN_MESSAGE, login.ErrorMessage);
            Assert.Null(app.DBManagerObj);

            // Ends any earlier session on this connection before the attempts that reach the
            // database.
            LoggedInPEAdvisor.EndEarlierSession(app.GetOptions().DataBaseConnectionInfosObj[0]);
            ClickOK(login, "admin", "not the password");
            Assert.Equal("Invalid User Name & Password. Retry!", login.ErrorMessage);
            // A wrong password shows its message and leaves the dialog without an OK result.
            Assert.NotEqual(DialogResult.OK, login.DialogResult);

            // The right password closes the dialog with OK, logs in user 1 and creates the data
            // store.
            ClickOK(login, "admin", AdminPassword);
            Assert.Equal(DialogResult.OK, login.DialogResult);
            Assert.Equal("1", app.DBManagerObj.AccessControlModel.UserID);
            Assert.NotNull(app.BELLATORDataStoreObj);
        }

        [Fact]
        public void AUserTheNewUserDialogMakesLogsInWithItsPasswordAndItsNameCannotBeTakenTwice()
        {
            frmLogin login;
            BELLATORApp app = StartToLogin(out login);
            // The app gets a DBManager without a login. IsInitialized is set as in
            // AddAdministrator, so the new login is tracked for commit.
            var db = new DBManager(app.GetOptions().DataBaseConnectionInfosObj[0]);
            app.DBManagerObj = db;
            Valnoria.BusinessObjects.CustomCollection.IsInitialized = true;
            // A GUID name keeps this test apart from users left by earlier runs on the shared
            // database.
            string name = "user " + Guid.NewGuid().ToString("N");

            var dialog = new NewUserDialog();
            SetText(dialog, "txtUserName", name);
            SetText(dialog, "txtPassword", "pw1");
            SetText(dialog, "txtConfirmPassword", "pw2");
            ClickOK(dialog);
            Assert.Equal("The passwords do not match.", GetText(dialog, "lblMessage"));

            SetText(dialog, "txtConfirmPassword", "pw1");
            ClickOK(dialog);
            Assert.Equal(DialogResult.OK, dialog.DialogResult);
            // Fresh DBManagers check what was stored: "pw1" logs in, "pw2" does not.
            Assert.True(new DBManager(app.GetOptions().DataBaseConnectionInfosObj[0]).Login(name, "pw1"));
            Assert.False(new DBManager(app.GetOptions().DataBaseConnectionInfosObj[0]).Login(name, "pw2"));

            // A second dialog with the same name is refused even though its passwords match.
            var again = new NewUserDialog();
            SetText(again, "txtUserName", name);
            SetText(again, "txtPassword", "pw3");
            SetText(again, "txtConfirmPassword", "pw3");
            ClickOK(again);
            Assert.Equal("User '" + name + "' already exists.", GetText(again, "lblMessage"));
        }

        /// <summary>
        /// Reads a private control field by name. A name with no such field ends in a
        /// NullReferenceException at .Text.
        /// </summary>
        private static void SetText(Form form, string control, string text)
        {
            ((Control)form.GetType().GetField(control, Private).GetValue(form)).Text = text;
        }

        private static string GetText(Form form, string control)
        {
            return ((Control)form.GetType().GetField(control, Private).GetValue(form)).Text;
        }

        /// <summary>
        /// Overload for any form: invokes its private btnOK_Click directly, setting no fields
        /// first.
        /// </summary>
        private static void ClickOK(Form form)
        {
            form.GetType().GetMethod("btnOK_Click", Private).Invoke(form, new object[] { null, EventArgs.Empty });
        }
    }
}
