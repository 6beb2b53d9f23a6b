// The PEAdvisor (020) screens of complex equipment (220) and effective prices (490), driven as a
// user drives them over a project that holds a plant item, and the single plant item window (240)
// as the plant tree asks for it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Syncfusion.Grouping;
using Record = Syncfusion.Grouping.Record;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects;
using Xunit;

namespace Valnoria.Tests
{
    public class EquipmentAndPricesTests : IClassFixture<PEAdvisorWithAPlantItem>
    {
        private const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;
        private readonly LoggedInPEAdvisor _pe;

        public EquipmentAndPricesTests(PEAdvisorWithAPlantItem model)
        {
            _pe = model.PE;
        }

        private static object Field(object target, string name)
        {
            return target.GetType().GetField(name, Private).GetValue(target);
        }

        /// <summary>Opens a window as the menus do; nothing on the way is logged as a fault.</summary>
        private Form Open(int id)
        {
            _pe.Log.Clear();
            _pe.Errors.Clear();
            Assert.True(_pe.App.LRRUIManagerObj.ShowWindow(id));
            AssertNoFaults();
            return (Form)_pe.App.LRRUIManagerObj._windowStore[id];
        }

        private void AssertNoFaults()
        {
            var faults = new List<string>();
            foreach (log4net.Core.LoggingEvent e in _pe.Log.GetEvents())
                if (e.Level >= log4net.Core.Level.Warn) faults.Add(e.LoggerName + ": " + e.RenderedMessage);
            foreach (Exception e in _pe.Errors) faults.Add(e.ToString());
            Assert.True(faults.Count == 0, string.Join("\n", faults));
        }

        /// <summary>The main window's Save command on its active window; nothing is logged as a fault.</summary>
        private void Save(Form window)
        {
            _pe.Log.Clear();
            _pe.Errors.Clear();
            window.Activate();
            _pe.MainFrame.GetType().GetMethod("barSave_Click", Private).Invoke(_pe.MainFrame, new object[] { null, EventArgs.Empty });
            AssertNoFaults();
        }

        /// <summary>Runs SQL with @value; returns the first column of the first row.</summary>
        private object Sql(string sql, string value)
        {
            var adapter = new Valnoria.Database.DataAdapter();
            var options = _pe.App.GetOptions();
            adapter.Initialized(options.DataBaseConnectionInfosObj[options.SelectedDBIndex]);
            using (var connection = new System.Data.SqlClient.SqlConnection(adapter.GetConnectionString()))
            {
                connection.Open();
                var command = new System.Data.SqlClient.SqlCommand(sql, connection);
                command.Parameters.AddWithValue("@value", value ?? "");
                return command.ExecuteScalar();
            }
        }

        private static BELLATORSiteComponent PlantItem()
        {
            foreach (BELLATORSiteComponent item in BELLATORModel.SiteComponentsObj)
                if (item.Name == "P-101") return item;
            return null;
        }

        /// <summary>Closes a window as the user does; the prompt for unsaved changes a failed test leaves is closed too.</summary>
        private void Close(int id)
        {
            EventHandler idle = (sender, e) =>
            {
                foreach (Form form in new List<Form>(System.Linq.Enumerable.Cast<Form>(Application.OpenForms)))
                    if (form.Visible && form.GetType().Name == "MessageBoxForm") form.Close();
            };
            Application.Idle += idle;
            try
            {
                if (_pe.App.LRRUIManagerObj._windowStore.ContainsKey(id))
                    ((Form)_pe.App.LRRUIManagerObj._windowStore[id]).Close();
            }
            finally { Application.Idle -= idle; }
        }

        /// <summary>
        /// In 220 the user adds the complex equipment "Pump train", ticks P-101 among the plant items
        /// for inclusion and saves: both are in the database. They are deleted again at the end.
        /// </summary>
        [Fact]
        public void AComplexEquipmentIsSavedFrom220()
        {
            Form window = Open(220);
            string id = null;
            try
            {
                // Typed into the definitions' add-new row, the new definition's row clicked, P-101's Select box clicked.
                var equipment = (GridGroupingControl)Field(window, "gridComplexEquipment");
                PlantItemEntryTests.AddRow(equipment, equipment.Table, "Name", "Pump train");
                AssertNoFaults();
                foreach (Record r in equipment.Table.Records)
                    if ((string)r.GetValue("Name") == "Pump train")
                    {
                        PlantItemEntryTests.Click(equipment, PlantItemEntryTests.RowOf(equipment, e => e == r), 1);
                        id = (string)r.GetValue("ComplexEquipID");
                    }
                var items = (GridGroupingControl)Field(window, "gridSiteComponents");
                string select = items.TableDescriptor.UnboundFields[0].Name;
                foreach (Record r in items.Table.Records)
                    if ((string)r.GetValue("Name") == "P-101") PlantItemEntryTests.Click(items, PlantItemEntryTests.RowOf(items, e => e == r), items.TableDescriptor.ColumnToRowColIndex(select));
                AssertNoFaults();
                Save(window);
                Assert.Equal("Pump train", Sql("SELECT [Name] FROM [ComplexEquipment] WHERE [ComplexEquipID] = @value", id));
                Assert.Equal(PlantItem().SiteComponentID, Sql("SELECT [EquipmentID] FROM [ComplexEquipGroupings] WHERE [ComplexEquipID] = @value", id));
            }
            finally
            {
                Close(220);
                Sql("DELETE FROM [ComplexEquipGroupings] WHERE [ComplexEquipID] = @value", id);
                Sql("DELETE FROM [ComplexEquipment] WHERE [ComplexEquipID] = @value", id);
            }
        }

        /// <summary>
        /// In 220 the user types "CE-1" into two rows and saves: the save stops at the duplicate
        /// name (its message closed), so no "CE-1" is in the database.
        /// </summary>
        [Fact]
        public void A220NameTypedTwiceIsNotSaved()
        {
            Form window = Open(220);
            bool told = false;
            EventHandler idle = (sender, e) =>
            {
                foreach (Form form in new List<Form>(System.Linq.Enumerable.Cast<Form>(Application.OpenForms)))
                    if (form.Visible && form.GetType().Name == "MessageBoxForm") { told = true; form.Close(); }
            };
            try
            {
                var equipment = (GridGroupingControl)Field(window, "gridComplexEquipment");
                PlantItemEntryTests.AddRow(equipment, equipment.Table, "Name", "CE-1");
                PlantItemEntryTests.AddRow(equipment, equipment.Table, "Name", "CE-1");
                Application.Idle += idle;
                Save(window);
                Assert.True(told);
                Assert.Equal(0, Convert.ToInt32(Sql("SELECT COUNT(*) FROM [ComplexEquipment] WHERE [Name] = @value", "CE-1")));
            }
            finally
            {
                Application.Idle -= idle;
                ((Valnoria.LightRidge.PEAdvisor.ComplexEquipment)window).Refresh(); // the tool bar's Refresh drops the unsaved rows
                Close(220);
                Sql("DELETE FROM [ComplexEquipment] WHERE [Name] = @value", "CE-1");
            }
        }

        /// <summary>
        /// In 220 the user adds the complex equipment "Operator's train" and saves: the duplicate
        /// check takes the apostrophe, and the name is in the database.
        /// </summary>
        [Fact]
        public void A220NameWithAnApostropheIsSaved()
        {
            Form window = Open(220);
            try
            {
                var equipment = (GridGroupingControl)Field(window, "gridComplexEquipment");
                PlantItemEntryTests.AddRow(equipment, equipment.Table, "Name", "Operator's train");
                Save(window);
                Assert.Equal(1, Convert.ToInt32(Sql("SELECT COUNT(*) FROM [ComplexEquipment] WHERE [Name] = @value", "Operator's train")));
            }
            finally
            {
                Close(220);
                Sql("DELETE FROM [ComplexEquipment] WHERE [Name] = @value", "Operator's train");
            }
        }

        /// <summary>
        /// In 490 the user selects the area in the level tree and the fuel price, ticks the master
        /// plant item's attribute "Flow", maps it and saves: the area's fuel price is Flow in the
        /// database. The row is deleted again and the model reloaded at the end.
        /// </summary>
        [Fact]
        public void EffectivePricesMappedIn490AreSaved()
        {
            Form window = Open(490);
            string levelID = null;
            try
            {
                var tree = (TreeView)Field(window, "trvLevels");
                TreeNode area = tree.Nodes[0].Nodes[0];
                Assert.Equal("Area 1", area.Text);
                tree.SelectedNode = area;
                var prices = (ComboBox)Field(window, "comboBox1");
                prices.SelectedIndex = 0; // fuel
                var masters = (ComboBox)Field(window, "cmbMasterPlantItems");
                for (int i = 0; i < masters.Items.Count; i++)
                    if (((BELLATORMasterComponent)masters.Items[i]).ComponentName == "Pump") masters.SelectedIndex = i;
                var properties = (GridGroupingControl)Field(window, "gridMasterProperties");
                string select = properties.TableDescriptor.UnboundFields[0].Name;
                Record flow = Assert.Single(properties.Table.Records);
                // The user clicks Flow's Select box.
                PlantItemEntryTests.Click(properties, PlantItemEntryTests.RowOf(properties, e => e == flow), properties.TableDescriptor.ColumnToRowColIndex(select));
                ((Button)Field(window, "button3")).PerformClick();
                AssertNoFaults();
                Save(window);
                levelID = ((BELLATORLevel)area.Tag).LevelID;
                BELLATORMasterProperty property = null;
                foreach (BELLATORMasterProperty p in BELLATORModel.MasterComponentPropertiesObj)
                    if (p.Name == "Flow") property = p;
                Assert.Equal(property.PropID, Sql("SELECT [FuelEffectivePriceID] FROM [EffectivePrices] WHERE [LevelID] = @value", levelID));
            }
            finally
            {
                Close(490);
                Sql("DELETE FROM [EffectivePrices] WHERE [LevelID] = @value", levelID);
                BELLATORModel.Initialize(_pe.App.DBManagerObj);
            }
        }

        /// <summary>
        /// The single plant item window (240) opens for P-101 as the plant trees of 140 and 530 ask
        /// for it (menuEdit_Click: its SiteComponentID in the list) and shows its attribute and value.
        /// </summary>
        [Fact]
        public void TheSinglePlantItemWindowShowsThePlantItemsAttributes()
        {
            BELLATORSiteComponent item = PlantItem();
            _pe.Log.Clear();
            _pe.Errors.Clear();
            try
            {
                Assert.True(_pe.App.LRRUIManagerObj.ShowWindow(240, new ArrayList { item.SiteComponentID }));
                AssertNoFaults();
                var window = (Form)_pe.App.LRRUIManagerObj._windowStore[240];
                var grid = (GridGroupingControl)Field(window, "gridSiteComponent");
                Record row = Assert.Single(grid.Table.Records);
                Assert.Equal("P-101", row.GetValue("Name"));
                Record flow = Assert.Single(row.NestedTables["Properties"].ChildTable.Records);
                Assert.Equal("Flow", flow.GetValue("Name"));
                Record value = Assert.Single(flow.NestedTables["PropertyValues"].ChildTable.Records);
                Assert.Equal("12.5", value.GetValue("PropertyValue"));
            }
            finally
            {
                Close(240);
            }
        }
    }
}
