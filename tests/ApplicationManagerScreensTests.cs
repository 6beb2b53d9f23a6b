// The ApplicationManager's (015) screens doing their work against the SQL Server stand-in: web
// users, screens and DB tables defined, a user made through the wizard, and the directions and
// derivations pane saving P-101's values. What a test adds it deletes again.
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Valnoria.AccessControl.Model;
using Valnoria.Database;
using Valnoria.LightRidge.BusinessObjects;
using Xunit;
using AppManager = Valnoria.LightRidge.ApplicationManager;

namespace Valnoria.Tests
{
    public class ApplicationManagerScreensTests : IClassFixture<PEAdvisorWithAPlantItem>, IDisposable
    {
        private const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;
        private readonly PEAdvisorWithAPlantItem _fixture;
        private readonly AppManager.BELLATORApp _manager;
        private readonly object _peApp = AppDomain.CurrentDomain.GetData("AppObject");

        /// <summary>The ApplicationManager after its login, published as "AppObject" for its screens.</summary>
        public ApplicationManagerScreensTests(PEAdvisorWithAPlantItem fixture)
        {
            _fixture = fixture;
            var options = fixture.PE.App.GetOptions();
            _manager = (AppManager.BELLATORApp)FormatterServices.GetUninitializedObject(typeof(AppManager.BELLATORApp));
            _manager.DBManagerObj = new DBManager(options.DataBaseConnectionInfosObj[options.SelectedDBIndex]);
            AppDomain.CurrentDomain.SetData("AppObject", _manager);
        }

        public void Dispose()
        {
            AppDomain.CurrentDomain.SetData("AppObject", _peApp);
        }

        private static object Field(object target, string name)
        {
            return target.GetType().GetField(name, Private).GetValue(target);
        }

        private static void Click(object target, string handler)
        {
            target.GetType().GetMethod(handler, Private).Invoke(target, new object[] { null, EventArgs.Empty });
        }

        /// <summary>
        /// Runs <paramref name="show"/>, which opens a modal dialog of type T, doing the user's part
        /// in it once it is up; message boxes on the way are closed.
        /// </summary>
        private static void InDialog<T>(Action show, Action<T> answer) where T : Form
        {
            EventHandler idle = (sender, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                    if (form.Visible && form.GetType().Name == "MessageBoxForm") form.Close();
                    else if (form.Visible && form.Modal && form is T) answer((T)form);
            };
            Application.Idle += idle;
            try { show(); }
            finally { Application.Idle -= idle; }
        }

        /// <summary>The first object that matches, as the database holds it (the collection given is filled from it).</summary>
        private T Saved<T>(Valnoria.BusinessObjects.CustomCollection collection, Func<T, bool> match)
        {
            _manager.DBManagerObj.PopulateCollection(collection, "", false, true);
            return collection.Cast<T>().FirstOrDefault(match);
        }

        /// <summary>Deletes a saved object as the screens delete theirs: out of its collection, committed.</summary>
        private void Delete(Valnoria.BusinessObjects.CustomCollection collection, object item)
        {
            collection.Remove((Valnoria.BusinessObjects.BaseObject)item);
            _manager.DBManagerObj.CommitCollection(collection.GetChanges());
        }

        /// <summary>
        /// Web users (tree key 170): the pane's Create Web User opens CreateWebUserDialog, whose OK
        /// saves the user; the pane lists it after, and its Delete User removes it again.
        /// </summary>
        [Fact]
        public void AWebUserMadeFromTheWebUsersPaneIsListedThere()
        {
            string name = "web " + Guid.NewGuid().ToString("N");
            using (var window = new Form())
            {
                var container = new AppManager.UCContainer();
                window.Controls.Add(container);
                container.ActivateControl("170", null);
                window.Show();
                var pane = container.ActivePane;
                InDialog<AppManager.CreateWebUserDialog>(() => Click(pane, "mnuCreateUser_Click"), dialog =>
                {
                    ((TextBox)Field(dialog, "txtWebUser")).Text = name;
                    ((TextBox)Field(dialog, "txtPassword")).Text = "pw";
                    ((TextBox)Field(dialog, "txtConfirmPassword")).Text = "pw";
                    Click(dialog, "btnOK_Click");
                });
                var users = (BELLATORWebUsers)Field(pane, "_bellatorWebUsers");
                var grid = (Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl)Field(pane, "gridUsers");
                Assert.Contains(name, grid.Table.Records.Cast<Syncfusion.Grouping.Record>().Select(r => (string)r.GetValue("WebUser")));
                BELLATORWebUser made = users.Cast<BELLATORWebUser>().Single(u => u.WebUser == name);
                Assert.Equal("pw", made.WebPassword);

                ((CurrencyManager)pane.BindingContext[grid.DataSource]).Position = users.IndexOf(made);
                InDialog<Form>(() => Click(pane, "mnuDeleteUser_Click"), form => { });
                Assert.Null(Saved<BELLATORWebUser>(new BELLATORWebUsers(), u => u.WebUser == name));
            }
        }

        /// <summary>
        /// Reporting Server Management > Datasource Configuration > Add Reports: Deploy before any
        /// report is picked deploys none and closes the dialog, the settings file naming no report.
        /// </summary>
        [Fact]
        public void DeployBeforeAnyReportIsPickedClosesTheDialogWithNoReportDeployed()
        {
            string path = System.IO.Path.Combine(Application.StartupPath, "config", "ReportServerConfig.xml");
            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(path));
            System.IO.File.Copy(System.IO.Path.Combine(_fixture.PE.Server.Root, "015_ValnoriaLightRidge", "config", "ReportServerConfig.xml"), path, true);
            var dialog = new AppManager.AddReportDialog("localhost");
            dialog.Show();
            InDialog<Form>(() => Click(dialog, "btnDeploy_Click"), form => { });
            Assert.True(dialog.IsDisposed);
            Assert.DoesNotContain("<Report ", System.IO.File.ReadAllText(path));
        }

        /// <summary>Entities > New Screen: the screen is saved once; the same name again is refused.</summary>
        [Fact]
        public void AScreenAddedThroughNewScreensDialogIsSavedOnce()
        {
            string name = "Screen " + Guid.NewGuid().ToString("N");
            var dialog = new AppManager.NewScreensDialog();
            ((TextBox)Field(dialog, "txtItemName")).Text = name;
            ((TextBox)Field(dialog, "txtItemType")).Text = "Menu";
            ((TextBox)Field(dialog, "txtItemDescription")).Text = "a screen";
            Click(dialog, "btnOK_Click");
            Assert.Equal(DialogResult.OK, dialog.DialogResult);
            var screens = new UIEntities();
            UIEntity saved = Saved<UIEntity>(screens, s => s.ItemName == name);
            Assert.Equal("Menu", saved.ItemType);
            Assert.Equal("a screen", saved.ItemDescription);

            var again = new AppManager.NewScreensDialog();
            ((TextBox)Field(again, "txtItemName")).Text = name;
            Click(again, "btnOK_Click");
            Assert.Equal("Screen '" + name + "' already exists.", ((Label)Field(again, "lblMessage")).Text);
            Delete(screens, saved);
            Assert.Null(Saved<UIEntity>(new UIEntities(), s => s.ItemName == name));
        }

        /// <summary>Entities > New DBTable: the table is saved once, user specific as ticked.</summary>
        [Fact]
        public void ADBTableAddedThroughNewDBTableDialogIsSavedOnce()
        {
            string name = "Table" + Guid.NewGuid().ToString("N");
            var dialog = new AppManager.NewDBTableDialog();
            ((TextBox)Field(dialog, "txtTableName")).Text = name;
            ((CheckBox)Field(dialog, "chkUserSpecific")).Checked = true;
            Click(dialog, "btnOK_Click");
            Assert.Equal(DialogResult.OK, dialog.DialogResult);
            var tables = new DBEntities();
            DBEntity saved = Saved<DBEntity>(tables, t => t.TableName == name);
            Assert.True(saved.UserSpecific);

            var again = new AppManager.NewDBTableDialog();
            ((TextBox)Field(again, "txtTableName")).Text = name;
            Click(again, "btnOK_Click");
            Assert.Equal("Table '" + name + "' already exists.", ((Label)Field(again, "lblMessage")).Text);
            Delete(tables, saved);
            Assert.Null(Saved<DBEntity>(new DBEntities(), t => t.TableName == name));
        }

        /// <summary>
        /// The user creation wizard makes a user in the role chosen: the user logs in with its
        /// password and is mapped to the Administrator role.
        /// </summary>
        [Fact]
        public void AUserMadeByTheWizardLogsInAndHasTheRoleChosen()
        {
            string name = "user " + Guid.NewGuid().ToString("N");
            var wizard = new AppManager.USerCreationWizard();
            ((TextBox)Field(wizard, "txtUserName")).Text = name;
            ((TextBox)Field(wizard, "txtPassword")).Text = "pw1";
            ((TextBox)Field(wizard, "txtConfirmPassword")).Text = "pw1";
            var roles = (ComboBox)Field(wizard, "cmbRole");
            roles.SelectedIndex = roles.FindStringExact("Administrator");
            Click(wizard, "btnOK_Click");
            Assert.Equal(DialogResult.OK, wizard.DialogResult);

            var options = _fixture.PE.App.GetOptions();
            Assert.True(new DBManager(options.DataBaseConnectionInfosObj[options.SelectedDBIndex]).Login(name, "pw1"));
            var logins = new BELLATORLogins();
            BELLATORLogin user = Saved<BELLATORLogin>(logins, l => l.UserName == name);
            var mappings = new BELLATORUserRoleMappings();
            BELLATORUserRoleMapping mapping = Saved<BELLATORUserRoleMapping>(mappings, m => m.UID == user.UserID);
            Assert.Equal("1", mapping.RoleID);
            Delete(mappings, mapping);
            Delete(logins, user);
            Assert.Null(Saved<BELLATORLogin>(new BELLATORLogins(), l => l.UserName == name));
        }

        /// <summary>
        /// Directions and derivations (tree key 90): its simple attributes' OK gives P-101's Flow
        /// value, which has a value and no historian point, the derivation "user supplied" (4),
        /// and saves it.
        /// </summary>
        [Fact]
        public void TheDirectionsAndDerivationsPaneSavesTheDerivationOfPlantItemValues()
        {
            BELLATORSiteComponentPropertyValue flow = BELLATORModel.PropertyValuesObj.Cast<BELLATORSiteComponentPropertyValue>()
                .First(v => v.PropertyValue == "12.5");
            Assert.True(string.IsNullOrEmpty(flow.Derivation));
            using (var window = new Form())
            {
                var container = new AppManager.UCContainer();
                window.Controls.Add(container);
                container.ActivateControl("90", null);
                window.Show();
                InDialog<Form>(() => Click(container.ActivePane, "btnOK_Simple_Click"), form => { });
            }
            BELLATORSiteComponentPropertyValue saved = Saved<BELLATORSiteComponentPropertyValue>(new BELLATORSiteComponentPropertyValues(), v => v.ID == flow.ID);
            Assert.Equal("1", saved.Direction);
            Assert.Equal("4", saved.Derivation);
            Assert.Empty(_fixture.PE.Errors);
            BELLATORModel.PropertyValuesObj.RefreshCollection();
        }
    }
}
