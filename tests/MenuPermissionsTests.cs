// The main window's menu items for a role given UI permissions: the ApplicationManager (015)
// defines a screen named as the menu item's ID, assigns it to the Administrator role and edits
// that entry's permissions; after the login the PEAdvisor (020) enables the item.
using System;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Valnoria.AccessControl.Model;
using Valnoria.Database;
using Valnoria.LightRidge.PEAdvisor;
using Xunit;
using AppManager = Valnoria.LightRidge.ApplicationManager;

namespace Valnoria.Tests
{
    /// <summary>The logged-in program, whose administrator was given the Plant Levels screen first.</summary>
    public class PermittedPEAdvisor : LoggedInPEAdvisor
    {
        private const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;

        private static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, Private).GetValue(target);
        }

        private static void Click(object target, string handler)
        {
            target.GetType().GetMethod(handler, Private).Invoke(target, new object[] { null, EventArgs.Empty });
        }

        protected override void BeforeLogin(Valnoria.LightRidge.Options.DBOptions.DBInfo connection)
        {
            // The ApplicationManager after its login: its database and tracked new objects.
            var manager = (AppManager.BELLATORApp)FormatterServices.GetUninitializedObject(typeof(AppManager.BELLATORApp));
            manager.DBManagerObj = new DBManager(connection);
            AppDomain.CurrentDomain.SetData("AppObject", manager);
            bool tracked = Valnoria.BusinessObjects.CustomCollection.IsInitialized;
            Valnoria.BusinessObjects.CustomCollection.IsInitialized = true;
            try
            {
                // Entities > Screens > New Screen (a screen already defined is refused, and stays).
                var newScreen = new AppManager.NewScreensDialog();
                Field<TextBox>(newScreen, "txtItemName").Text = "Plant Levels";
                Click(newScreen, "btnOK_Click");
                // Access Permissions > Assign Screens: the Administrator role gets the screen.
                using (var window = new Form())
                {
                    var container = new AppManager.UCContainer();
                    window.Controls.Add(container);
                    container.ActivateControl("70", null);
                    window.Show();
                    ComboBox roles = Field<ComboBox>(container.ActivePane, "cmbRoles");
                    roles.SelectedIndex = roles.FindStringExact("Administrator");
                    ListBox screens = Field<ListBox>(container.ActivePane, "lstBoxScreens");
                    screens.SetSelected(screens.FindStringExact("Plant Levels"), true);
                    Click(container.ActivePane, "btnAssign_Click");
                }
                // Roles > Administrator > Properties > Accessible Screens > Edit Permissions: all four.
                var defined = new UIEntities();
                var entries = new AccessControlUIEntities();
                manager.DBManagerObj.PopulateCollection(defined, false);
                manager.DBManagerObj.PopulateCollection(entries, false);
                string screenID = null;
                foreach (UIEntity screen in defined)
                    if (screen.ItemName == "Plant Levels") screenID = screen.UIEntitiesID;
                var edit = new AppManager.ChangePermissionsDialog("Not Assigned", null, entries.GetAccessControlUIEntityForUIEntityIDAndRoleID(screenID, "1"));
                ListBox permissions = Field<ListBox>(edit, "lstBoxPermissions");
                for (int i = 0; i < permissions.Items.Count; i++) permissions.SetSelected(i, true);
                Click(edit, "btnApply_Click");
            }
            finally
            {
                Valnoria.BusinessObjects.CustomCollection.IsInitialized = tracked;
                AppDomain.CurrentDomain.SetData("AppObject", App);
            }
        }
    }

    public class MenuPermissionsTests : IClassFixture<PermittedPEAdvisor>
    {
        private readonly PermittedPEAdvisor _pe;

        public MenuPermissionsTests(PermittedPEAdvisor pe)
        {
            _pe = pe;
        }

        /// <summary>
        /// The Plant Levels item is enabled for the administrator, and clicking it opens the plant
        /// levels window (180) through LRRUIManager as a tab of the main window.
        /// </summary>
        [Fact]
        public void TheMenuItemOfAScreenTheRoleWasGivenIsEnabledAndOpensItsWindow()
        {
            var item = (ToolStripMenuItem)typeof(PEMainWindow).GetField("barLevel", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(_pe.MainFrame);
            Assert.True(item.Enabled);
            item.PerformClick();
            Assert.Empty(_pe.Errors);
            var form = (Form)_pe.App.LRRUIManagerObj._windowStore[LRRUIManager.SITE_LEVELS];
            Assert.True(form.Visible);
            Assert.Same(_pe.MainFrame, form.MdiParent);
        }
    }
}
