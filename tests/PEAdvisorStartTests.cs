// The PEAdvisor (020) start. BELLATORApp's constructor first reads the registry trial code (which
// stays in force) and then runs the message loop, so the test begins behind that check and takes
// the constructor's steps one by one, as 015's start test does.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Data.SqlClient;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Tools.XPMenus;
using Valnoria.Database;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.Options;
using Valnoria.LightRidge.PEAdvisor;
using Valnoria.Utils.Cryptography;
using Xunit;

namespace Valnoria.Tests
{
    public class PEAdvisorStartTests : IClassFixture<OwnSqlServerFixture>
    {
        private static readonly BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;
        private readonly SqlServerFixture _server;

        public PEAdvisorStartTests(OwnSqlServerFixture server)
        {
            _server = server;
        }

        private static void Set(object target, string field, object value)
        {
            target.GetType().GetField(field, Private).SetValue(target, value);
        }

        /// <summary>
        /// The program reads some files beside itself; under the test host that is the host's
        /// folder, which gets the program's own copy (from 020's folder) when it has none or another one.
        /// </summary>
        private void Beside(string name, string source)
        {
            string path = Path.Combine(Application.StartupPath, name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            string copy = Path.Combine(_server.Root, "020_ValnoriaLightRidgePEAdvisor", source);
            if (!File.Exists(path) || new FileInfo(path).Length != new FileInfo(copy).Length)
            {
                // Through a new file, as the one there may be open in another test run.
                File.Copy(copy, path + ".new", true);
                if (File.Exists(path)) File.Replace(path + ".new", path, null); else File.Move(path + ".new", path);
            }
        }

        private void EnsureHeaderStrings()
        {
            Beside("Valnoria.LightRidge.en-US.resources", Path.Combine("resources", "strings", "Valnoria.LightRidge.en-US.resources"));
        }

        /// <summary>
        /// The start after the trial check: the options and version from 020's config folder, the
        /// main window with its menus and the login form; a login with a wrong password goes to
        /// the stand-in's database and is refused, and the login stays open.
        /// </summary>
        [Fact]
        public void TheStartBuildsTheMainWindowAndItsLoginRefusesAWrongPassword()
        {
            EnsureHeaderStrings();
            var app = (BELLATORApp)FormatterServices.GetUninitializedObject(typeof(BELLATORApp));
            Set(app, "optionsFile", "\\config\\options.xml");
            Set(app, "versionFile", "\\config\\version.xml");
            Set(app, "_runController", new RunController());
            app.AppPath = Path.Combine(_server.Root, "020_ValnoriaLightRidgePEAdvisor");
            AppDomain.CurrentDomain.SetData("AppObject", app);
            Assert.True((bool)typeof(BELLATORApp).GetMethod("LoadOptions", Private).Invoke(app, null));
            BELLATOROptions options = app.GetOptions();
            Valnoria.LightRidge.Options.DBOptions.DBInfo connection = options.DataBaseConnectionInfosObj[options.SelectedDBIndex];
            Assert.Equal("Valnoria", connection.DatabaseName);
            connection.ServerName = _server.Server;

            var mainFrame = new PEMainWindow(app);
            Set(app, "_mainframe", mainFrame);
            Assert.EndsWith("(" + app.VersionInfo.ClientVersion + ")", mainFrame.Text);
            BarItem print = null;
            foreach (BarItem item in mainFrame.MainFrameBarManager.Items)
                if (item.ID == "Print") print = item;
            Assert.Equal("SID_PRINT", print.Tag);
            Assert.Equal(5, mainFrame.MainFrameBarManager.Bars.Count);

            var login = new Login(options);
            Set(app, "loginForm", login);
            ((TextBox)typeof(Login).GetField("txtUserName", Private).GetValue(login)).Text = "admin";
            ((TextBox)typeof(Login).GetField("txtPassword", Private).GetValue(login)).Text = "not the password";
            LoggedInPEAdvisor.EndEarlierSession(connection);
            typeof(Login).GetMethod("btnOK_Click", Private).Invoke(login, new object[] { null, EventArgs.Empty });

            Assert.NotEqual(DialogResult.OK, login.DialogResult);
            Assert.NotNull(app.DBManagerObj);
            Assert.Null(app.DBManagerObj.AccessControlModel.UserID);
            mainFrame.Dispose();
        }

        /// <summary>
        /// Runs one of 003's scripts at the server, once per database: not when the table that the
        /// script fills first already holds a row.
        /// </summary>
        public static void RunScriptOnce(string connectionString, string script, string table, params string[] parameters)
        {
            using (var connection = new SqlConnection(connectionString))
            {
                connection.Open();
                if (Convert.ToInt32(new SqlCommand("SELECT COUNT(*) FROM [" + table + "]", connection).ExecuteScalar()) > 0) return;
                var command = new SqlCommand(File.ReadAllText(script), connection);
                for (int i = 0; i < parameters.Length; i += 2) command.Parameters.AddWithValue(parameters[i], parameters[i + 1]);
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// The start on from the login over a database that holds a project (003's
        /// administrator.sql and project.sql): the administrator's login loads the model, its
        /// project and mode, and the main window's Plant Levels menu item shows the plant tree.
        /// </summary>
        [Fact]
        public void TheAdministratorsLoginLoadsTheProjectAndThePlantLevelsMenuShowsThePlantTree()
        {
            EnsureHeaderStrings();
            Beside("Runoptions.xml", Path.Combine("config", "Runoptions.xml"));
            Beside(Path.Combine("config", "HelpConfig.xml"), Path.Combine("config", "HelpConfig.xml"));
            var app = (BELLATORApp)FormatterServices.GetUninitializedObject(typeof(BELLATORApp));
            Set(app, "optionsFile", "\\config\\options.xml");
            Set(app, "versionFile", "\\config\\version.xml");
            Set(app, "_runController", new RunController());
            Set(app, "_executionEngine", new Valnoria.LightRidge.ExecutionEngine.BELLATORExecutionEngine());
            // The constructor's field initializers give every collection field a fresh, empty one.
            foreach (FieldInfo field in typeof(BELLATORApp).GetFields(Private | BindingFlags.Public))
                if (field.GetValue(app) == null && typeof(System.Collections.ICollection).IsAssignableFrom(field.FieldType) && field.FieldType.GetConstructor(Type.EmptyTypes) != null)
                    field.SetValue(app, Activator.CreateInstance(field.FieldType));
            // The screens start their wait window (ProgressIndicator.exe) from the program's folder.
            app.AppPath = Path.Combine(_server.Root, "020_ValnoriaLightRidgePEAdvisor", "bin", "Debug");
            AppDomain.CurrentDomain.SetData("AppObject", app);
            Assert.True((bool)typeof(BELLATORApp).GetMethod("LoadOptions", Private).Invoke(app, null));
            BELLATOROptions options = app.GetOptions();
            Valnoria.LightRidge.Options.DBOptions.DBInfo connection = options.DataBaseConnectionInfosObj[options.SelectedDBIndex];
            connection.ServerName = _server.Server;
            var adapter = new DataAdapter();
            adapter.Initialized(connection);
            string schema = Path.Combine(_server.Root, "003_ValnoriaDatabase", "schema");
            RunScriptOnce(adapter.GetConnectionString(), Path.Combine(schema, "administrator.sql"), "Login",
                "@UserName", "admin", "@Passwd", CryptographyUtils.EncryptedPassword("admin-pw"));
            RunScriptOnce(adapter.GetConnectionString(), Path.Combine(schema, "project.sql"), "ProjectConfigurations",
                "@ProjectName", "Unit 3", "@PlantName", "Unit 3 plant", "@PlantItemType", "Rotating equipment",
                "@DataArrayType", "Vibration spectrum", "@DataArrayEntry", "1x running speed", "@EnablePET", "0");

            var mainFrame = new PEMainWindow(app);
            Set(app, "_mainframe", mainFrame);
            Valnoria.ColorSchemes.Schemes.GetActiveColorScheme(Path.Combine(_server.Root, "002_ValnoriaColorSchemes", "config", "ColorSchemes.xml"));
            Set(app, "_uiManager", new LRRUIManager(mainFrame));
            var login = new Login(options);
            Set(app, "loginForm", login);
            ((TextBox)typeof(Login).GetField("txtUserName", Private).GetValue(login)).Text = "admin";
            ((TextBox)typeof(Login).GetField("txtPassword", Private).GetValue(login)).Text = "admin-pw";
            LoggedInPEAdvisor.EndEarlierSession(connection);
            typeof(Login).GetMethod("btnOK_Click", Private).Invoke(login, new object[] { null, EventArgs.Empty });

            try
            {
                Assert.True(login.DialogResult == DialogResult.OK, login.ErrorMessage);
                Assert.Equal("Unit 3", BELLATORModel.ChildModel.BELLATORProjConfigObj.Name);
                Assert.Contains(BELLATORModel.ProjectModes.Cast<BELLATORMode>(), mode => mode.ModeId == "1" && mode.ModeName == "Measurement");

                mainFrame.Show();
                typeof(PEMainWindow).GetMethod("barLevel_Click", Private).Invoke(mainFrame, new object[] { null, EventArgs.Empty });
                var levels = (PlantLevels)app.LRRUIManagerObj._windowStore[LRRUIManager.SITE_LEVELS];
                var tree = (TreeView)typeof(PlantLevels).GetField("trvLevels", Private).GetValue(levels);
                Assert.Equal("Unit 3 plant", tree.Nodes[0].Text);
            }
            finally
            {
                // The program's logout: a second login within 30 s of this one would ask to go on.
                if (login.DialogResult == DialogResult.OK)
                    typeof(BELLATORApp).GetMethod("TerminateSession", Private).Invoke(app, null);
                // The model is static: the other tests find it without the project's modes.
                BELLATORModel.ProjectModes.Clear();
                BELLATORModel.ProjectModes.ClearCache();
                mainFrame.Dispose();
            }
        }
    }
}
