// The PEAdvisor (020) start. BELLATORApp's constructor first reads the registry trial code (which
// stays in force) and then runs the message loop, so the test begins behind that check and takes
// the constructor's steps one by one, as 015's start test does.
using System;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Tools.XPMenus;
using Valnoria.LightRidge.Options;
using Valnoria.LightRidge.PEAdvisor;
using Xunit;

namespace Valnoria.Tests
{
    public class PEAdvisorStartTests : IClassFixture<SqlServerFixture>
    {
        private static readonly BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;
        private readonly SqlServerFixture _server;

        public PEAdvisorStartTests(SqlServerFixture server)
        {
            _server = server;
        }

        private static void Set(object target, string field, object value)
        {
            target.GetType().GetField(field, Private).SetValue(target, value);
        }

        /// <summary>
        /// The program reads its string table beside itself; under the test host that is the host's
        /// folder, which gets the program's own table when it has none.
        /// </summary>
        private void EnsureHeaderStrings()
        {
            string path = Path.Combine(Application.StartupPath, "Valnoria.LightRidge.en-US.resources");
            if (!File.Exists(path))
                File.Copy(Path.Combine(_server.Root, "020_ValnoriaLightRidgePEAdvisor", "resources", "strings", "Valnoria.LightRidge.en-US.resources"), path);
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
            typeof(Login).GetMethod("btnOK_Click", Private).Invoke(login, new object[] { null, EventArgs.Empty });

            Assert.NotEqual(DialogResult.OK, login.DialogResult);
            Assert.NotNull(app.DBManagerObj);
            Assert.Null(app.DBManagerObj.AccessControlModel.UserID);
            mainFrame.Dispose();
        }
    }
}
