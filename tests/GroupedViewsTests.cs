// The PEAdvisor (020) grouped views of plant item attributes (300, 400), opened from the main
// window's menus as in ModelViewsTests, over its project with the plant item P-101.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects;
using Xunit;

namespace Valnoria.Tests
{
    public class GroupedViewsTests : IClassFixture<PEAdvisorWithAPlantItem>
    {
        private const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
        private readonly LoggedInPEAdvisor _pe;

        public GroupedViewsTests(PEAdvisorWithAPlantItem model)
        {
            _pe = model.PE;
        }

        private static object Field(object target, string name)
        {
            return target.GetType().GetField(name, Private).GetValue(target);
        }

        /// <summary>Opens a window as the menus do.</summary>
        private Form Open(int id)
        {
            _pe.Log.Clear();
            _pe.Errors.Clear();
            Assert.True(_pe.App.LRRUIManagerObj.ShowWindow(id));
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

        /// <summary>The texts of the cells of the grids in a control.</summary>
        private static List<string> CellTexts(Control control)
        {
            var texts = new List<string>();
            foreach (Control child in control.Controls)
            {
                var grid = child as GridControl;
                if (grid != null)
                    for (int row = 0; row <= grid.RowCount; row++)
                        for (int col = 0; col <= grid.ColCount; col++)
                            texts.Add(grid[row, col].Text);
                texts.AddRange(CellTexts(child));
            }
            return texts;
        }

        /// <summary>Ticks the check box of the record of a picking grid whose column has the text, as a user does: a click on it.</summary>
        private static void Tick(Form view, string grid, string column, string text)
        {
            var control = (GridGroupingControl)Field(view, grid);
            Application.DoEvents();
            int row = PlantItemEntryTests.RowOf(control, e => e.Kind == Syncfusion.Grouping.DisplayElementKind.Record && Convert.ToString(((Syncfusion.Grouping.Record)e).GetValue(column)) == text);
            Assert.True(row > 0, text + " is not listed in " + grid);
            PlantItemEntryTests.Click(control, row, control.TableDescriptor.ColumnToRowColIndex("IsSelected"));
            foreach (Syncfusion.Grouping.Record record in control.Table.Records)
                if (Convert.ToString(record.GetValue(column)) == text)
                    Assert.True(((BaseObject)record.GetData()).IsSelected, text + " is not ticked in " + grid);
        }

        /// <summary>
        /// Shows the view's "View Criteria" pane, docked and auto-hidden, as a user does: a click
        /// on its tab at the window's edge.
        /// </summary>
        private static Control ShowCriteria(Form view)
        {
            var pane = (Control)Field(view, "pnlGroupedPropMain");
            Assert.False(pane.Visible);
            Button tab = null;
            foreach (Control control in view.Controls)
                if (control is Button && control.Text == "View Criteria") tab = (Button)control;
            tab.PerformClick();
            Assert.True(pane.Visible);
            return pane;
        }

        /// <summary>
        /// Ticks the check box in the header of a picking grid's IsSelected column, as a user
        /// does to pick all the items it lists: a click on it.
        /// </summary>
        private static void TickAll(Form view, string grid)
        {
            var control = (GridGroupingControl)Field(view, grid);
            int row, col;
            control.TableDescriptor.ColumnToRowColIndex("IsSelected", out row, out col);
            for (row = 0; row < control.TableModel.RowCount; row++)
            {
                var header = (GridTableCellStyleInfo)control.TableControl.GetViewStyleInfo(row, col + 1);
                if (header.TableCellIdentity.TableCellType != GridTableCellType.ColumnHeaderCell) continue;
                PlantItemEntryTests.Click(control, row, col + 1);
                foreach (Syncfusion.Grouping.Record record in control.Table.Records)
                    Assert.True(((BaseObject)record.GetData()).IsSelected, grid + " has an item the header's check box did not tick");
                return;
            }
            Assert.True(false, grid + " shows no header");
        }

        /// <summary>
        /// The grouped data arrays view (400): in its View Criteria pane, shown from its tab, the
        /// user ticks the data array type, then all the plant items that have an attribute of it,
        /// and runs the view; the pane hides and the view's grid shows P-101's array value.
        /// </summary>
        [Fact]
        public void TheDataArrayViewShowsThePlantItemsArrayValue()
        {
            Form view = Open(400);
            Control pane = ShowCriteria(view);
            // The user clicks the type's check box, then the plant items' select-all header box.
            var types = (GridGroupingControl)Field(view, "gridGroupedProperties");
            Syncfusion.Grouping.Record type = null;
            foreach (Syncfusion.Grouping.Record r in types.Table.Records)
                if (Convert.ToString(r.GetValue("PropertyType")) == "Vibration spectrum") type = r;
            PlantItemEntryTests.Click(types, PlantItemEntryTests.RowOf(types, e => e == type), types.TableDescriptor.ColumnToRowColIndex("IsSelected"));
            Assert.True((bool)type.GetValue("IsSelected"));
            var items = (GridGroupingControl)Field(view, "gridPlantItems");
            int row, col;
            items.TableDescriptor.ColumnToRowColIndex("IsSelected", out row, out col);
            for (row = 1; items.TableModel[row, col + 1].TableCellIdentity.TableCellType != GridTableCellType.ColumnHeaderCell; row++) { }
            PlantItemEntryTests.Click(items, row, col + 1);
            ((Button)Field(view, "btnExecute")).PerformClick();
            AssertNoFaults();
            Assert.False(pane.Visible);
            List<string> texts = CellTexts((Control)Field(view, "pnlGridContainer"));
            Assert.Contains("P-101", texts);
            Assert.Contains("Vibration", texts);
            Assert.Contains("4.20", texts);
        }

        /// <summary>The main window's Save command on a window, as its tool bar button does; nothing is logged as a fault.</summary>
        private void SaveWindow(Form window)
        {
            _pe.Log.Clear();
            _pe.Errors.Clear();
            window.Activate();
            _pe.MainFrame.GetType().GetMethod("barSave_Click", Private).Invoke(_pe.MainFrame, new object[] { null, EventArgs.Empty });
            AssertNoFaults();
        }

        /// <summary>The grouping grid's record of the item that matches.</summary>
        private static Syncfusion.Grouping.Record RecordOf(GridGroupingControl grid, Predicate<object> item)
        {
            foreach (Syncfusion.Grouping.Record r in grid.Table.Records)
                if (item(r.GetData())) return r;
            return null;
        }

        /// <summary>The user ticks the master attribute "Spectrum" in the Add Master Properties dialog and presses OK.</summary>
        private static void TakeSpectrum(object sender, EventArgs e)
        {
            foreach (Form form in new List<Form>(System.Linq.Enumerable.Cast<Form>(Application.OpenForms)))
                if (form is Valnoria.LightRidge.PEAdvisor.AddMasterProperties && form.Visible)
                {
                    var grid = (GridGroupingControl)Field(form, "gridMasterProperties");
                    var spectrum = RecordOf(grid, o => ((BELLATORMasterProperty)o).Name == "Spectrum");
                    PlantItemEntryTests.Click(grid, PlantItemEntryTests.RowOf(grid, el => el == spectrum), grid.TableDescriptor.ColumnToRowColIndex("IsSelected"));
                    ((Button)Field(form, "btnOK")).PerformClick();
                }
        }

        /// <summary>
        /// 100, 130 and 400: under the master Pump the user types the data array attribute "Spectrum", its
        /// Simplegroup picked from the drop-down (the data array type), and saves: it gets the type's entry. In 130
        /// P-101 takes it (Add Master Properties) and is saved. In 400's View Criteria the user ticks the type and
        /// P-101 and runs the view: P-101's Spectrum shows its entry row, and a value typed there is saved.
        /// </summary>
        [Fact]
        public void ADataArrayAttributeTypedIn100ShowsItsEntryIn400()
        {
            string masterPropID = null;
            try
            {
                Form masters = Open(100);
                var grid = (GridGroupingControl)Field(masters, "gridMasterPlantItems");
                var pump = RecordOf(grid, o => ((BELLATORMasterComponent)o).ComponentName == "Pump");
                PlantItemEntryTests.Click(grid, PlantItemEntryTests.RowOf(grid, e => e == pump), 0);
                PlantItemEntryTests.AddRow(grid, pump.NestedTables["Properties"].ChildTable.Table, "Type", "Vibration spectrum", "Name", "Spectrum", "Direction", "Input");
                SaveWindow(masters);
                masters.Close();
                var spectrum = Find<BELLATORMasterProperty>(BELLATORModel.MasterComponentPropertiesObj, m => m.Name == "Spectrum");
                masterPropID = spectrum.PropID;
                Assert.Equal("3", spectrum.Type);
                Assert.Equal(1, BELLATORModel.MasterGroupPropertiesObj.GetGroupPropertiesForPropTypeAndPropertyID("3", masterPropID).Count);

                Form items = Open(130);
                var itemsGrid = (GridGroupingControl)Field(items, "gridSiteComponent");
                var p101 = RecordOf(itemsGrid, o => ((BELLATORSiteComponent)o).Name == "P-101");
                PlantItemEntryTests.Click(itemsGrid, PlantItemEntryTests.RowOf(itemsGrid, e => e == p101), 1);
                Application.Idle += TakeSpectrum;
                try { ((Syncfusion.Windows.Forms.Tools.XPMenus.BarItem)Field(items, "barMasterProperties")).PerformClick(); }
                finally { Application.Idle -= TakeSpectrum; }
                SaveWindow(items);
                items.Close();

                Form view = Open(400);
                Control pane = ShowCriteria(view);
                // The user ticks the type and P-101 where they are not ticked yet (400 may be open from before).
                foreach (var pick in new[] { new[] { "gridGroupedProperties", "PropertyType", "Vibration spectrum" }, new[] { "gridPlantItems", "Name", "P-101" } })
                {
                    var picking = (GridGroupingControl)Field(view, pick[0]);
                    if (!((BaseObject)RecordOf(picking, o => Convert.ToString(TypeDescriptor(o, pick[1])) == pick[2]).GetData()).IsSelected) Tick(view, pick[0], pick[1], pick[2]);
                }
                ((Button)Field(view, "btnExecute")).PerformClick();
                AssertNoFaults();
                List<string> texts = CellTexts((Control)Field(view, "pnlGridContainer"));
                Assert.Contains("Spectrum", texts);
                Assert.Contains("1x running speed", texts);
                // Spectrum's cell in the entry's row holds P-101's value (a cell with none is grey).
                GridControl values = null;
                foreach (Control c in AllControls((Control)Field(view, "pnlGridContainer"))) if (c is GridControl g && values == null) values = g;
                int row = 1, col = 1;
                while (values[row, 1].Text != "1x running speed") row++;
                while (values[2, col].Text != "Spectrum") col++;
                Assert.NotEqual(System.Drawing.Color.LightGray, values[row, col].BackColor);
                // The user clicks the cell, types 7.5, presses Enter and saves (OK on the message): P-101's value is in the database.
                void PressOK(object sender, EventArgs e)
                {
                    foreach (Form box in new List<Form>(System.Linq.Enumerable.Cast<Form>(Application.OpenForms)))
                        if (box.Visible && box.GetType().Name.Contains("MessageBox"))
                            foreach (Control button in box.Controls) if (button.Text == "OK") ((Button)button).PerformClick();
                }
                var cell = values.RangeInfoToRectangle(GridRangeInfo.Cell(row, col));
                var at = new MouseEventArgs(MouseButtons.Left, 1, cell.X + cell.Width / 2, cell.Y + cell.Height / 2, 0);
                void User(string handler, EventArgs e) => typeof(Control).GetMethod(handler, Private).Invoke(values, new object[] { e });
                User("OnMouseDown", at);
                User("OnMouseUp", at);
                foreach (char c in "7.5")
                {
                    User("OnKeyDown", new KeyEventArgs(c == '.' ? Keys.OemPeriod : (Keys)c));
                    User("OnKeyPress", new KeyPressEventArgs(c));
                }
                User("OnKeyDown", new KeyEventArgs(Keys.Enter));
                Application.Idle += PressOK;
                try { SaveWindow(view); }
                finally { Application.Idle -= PressOK; }
                string propID = Find<BELLATORSiteComponentProperty>(BELLATORModel.SiteComponentPropertiesObj, p => p.PropertyID == masterPropID).ID;
                using (var connection = new System.Data.SqlClient.SqlConnection(_pe.App.DBManagerObj.DataAdapterObj.GetConnectionString()))
                {
                    connection.Open();
                    var read = new System.Data.SqlClient.SqlCommand("SELECT PropertyValue FROM SiteGroupPropertyQualifierValue WHERE SiteComponentPropID = @id AND PropertyValue <> ''", connection);
                    read.Parameters.AddWithValue("@id", propID);
                    Assert.Equal(7.5, Convert.ToDouble(read.ExecuteScalar(), System.Globalization.CultureInfo.InvariantCulture));
                }
                // 420 lists P-101 under the type; the user opens P-101, its Spectrum and the entry by their "+": the value shows.
                Form arrays = Open(420);
                var types = (TreeView)Field(arrays, "trvGroupType");
                types.SelectedNode = types.Nodes[0].Nodes[0];
                arrays.GetType().GetMethod("trvGroupType_AfterSelect", Private).Invoke(arrays, new object[] { types, new TreeViewEventArgs(types.SelectedNode, TreeViewAction.ByMouse) });
                var gp = (GridGroupingControl)Field(arrays, "gridGP");
                foreach (var open in new[] { new[] { "Name", "P-101" }, new[] { "Name", "Spectrum" }, new[] { "AttributeName", "1x running speed" } })
                    PlantItemEntryTests.Click(gp, PlantItemEntryTests.RowOf(gp, e => e is Syncfusion.Grouping.Record r && Convert.ToString(r.GetValue(open[0])) == open[1]), 0);
                Assert.True(PlantItemEntryTests.RowOf(gp, e => e is Syncfusion.Grouping.Record r && Convert.ToString(r.GetValue("PropertyValue")) == "7.5") > 0);
                AssertNoFaults();
            }
            finally
            {
                foreach (int id in new[] { 130, 100 })
                    if (_pe.App.LRRUIManagerObj._windowStore.ContainsKey(id)) ((Form)_pe.App.LRRUIManagerObj._windowStore[id]).Close();
                DeleteSpectrum(masterPropID);
            }
        }

        private static object TypeDescriptor(object item, string property)
        {
            return System.ComponentModel.TypeDescriptor.GetProperties(item).Find(property, true).GetValue(item);
        }

        private static T Find<T>(CustomCollection collection, Predicate<T> match) where T : class
        {
            foreach (T item in collection)
                if (match(item)) return item;
            return null;
        }

        private static IEnumerable<Control> AllControls(Control control)
        {
            foreach (Control child in control.Controls)
            {
                yield return child;
                foreach (Control inner in AllControls(child)) yield return inner;
            }
        }

        /// <summary>Deletes the master attribute, P-101's copy of it and their grouped attributes and values.</summary>
        private void DeleteSpectrum(string masterPropID)
        {
            if (masterPropID == null) return;
            var saved = new List<BaseObject>();
            foreach (BELLATORSiteComponentProperty property in BELLATORModel.SiteComponentPropertiesObj)
                if (property.PropertyID == masterPropID)
                {
                    foreach (BELLATORSiteGroupPropertyQualifierValue value in BELLATORModel.SiteGroupPropertyQualifierValuesObj)
                        if (value.SiteComponentPropID == property.ID) saved.Add(value);
                    foreach (BELLATORSiteComponentGroupProperty group in BELLATORModel.SiteComponentGroupPropertiesObj)
                        if (group.SiteComponentPropID == property.ID) saved.Add(group);
                    saved.Add(property);
                }
            foreach (BELLATORGroupProperty group in BELLATORModel.MasterGroupPropertiesObj)
                if (group.MasterPropertyID == masterPropID) saved.Add(group);
            saved.Add(BELLATORModel.MasterComponentPropertiesObj.GetMasterPropertyByID(masterPropID));
            foreach (BaseObject item in saved)
            {
                if (item == null) continue;
                var collection = (CustomCollection)Activator.CreateInstance(item.Parent.GetType());
                item.MarkForDeletion();
                collection.Add(item);
                _pe.App.DBManagerObj.CommitCollection(collection);
            }
            BELLATORModel.Initialize(_pe.App.DBManagerObj);
        }

        /// <summary>The first node of a tree with the text.</summary>
        private static TreeNode Find(TreeNodeCollection nodes, string text)
        {
            foreach (TreeNode node in nodes)
            {
                TreeNode found = node.Text == text ? node : Find(node.Nodes, text);
                if (found != null) return found;
            }
            return null;
        }

        /// <summary>
        /// The saved view form (410): the user ticks the plant item and its attribute in the tree
        /// of plant item types and runs the view; its grid shows P-101's Flow value (a simple
        /// attribute, listed under the project's standard type "1").
        /// </summary>
        [Fact]
        public void TheSavedViewFormShowsThePlantItemsValue()
        {
            Form view = Open(410);
            var tree = (TreeView)Field(view, "trvMasterProps");
            Find(tree.Nodes, "P-101").Checked = true;
            Find(tree.Nodes, "Flow").Checked = true;
            view.GetType().GetMethod("btnExec_Click", Private).Invoke(view, new object[] { view, EventArgs.Empty });
            AssertNoFaults();
            List<string> texts = CellTexts((Control)Field(view, "pnlGrid"));
            Assert.Contains("P-101", texts);
            Assert.Contains("[S] - Flow", texts);
            Assert.Contains("12.50", texts);
        }

        /// <summary>Adds an object as the program does: to a collection whose changes the DBManager saves.</summary>
        private void Save(List<CustomCollection> saved, CustomCollection collection, BaseObject item)
        {
            collection.Add(item);
            _pe.App.DBManagerObj.CommitCollection(collection.GetChanges());
            Assert.False(item.HasError, item.ErrMsg);
            collection.RefreshCollection();
            var deletion = (CustomCollection)Activator.CreateInstance(collection.GetType());
            deletion.Add(item);
            saved.Insert(0, deletion);
        }

        /// <summary>
        /// Saves a grouped type (neither simple nor a data array) with one lookup entry and one
        /// lookup qualifier, and gives P-101 an attribute of that type, its grouped entries and
        /// their qualifier values (set to value when one is given); the model is then reloaded.
        /// </summary>
        private void SaveGroupedAttribute(List<CustomCollection> saved, string typeName, string entryName, string qualifierName, string attributeName, string value)
        {
            var type = new BELLATORPropertyType();
            type.PropertyType = typeName;
            type.Description = typeName;
            Save(saved, new BELLATORPropertyTypes(), type);
            var entry = new BELLATORLookUpProperty();
            entry.Name = entryName;
            entry.PropertyID = type.ID;
            Save(saved, new BELLATORLookUpProperties(), entry);
            var qualifier = new BELLATORQualifier();
            qualifier.Name = qualifierName;
            Save(saved, new BELLATORQualifiers(), qualifier);
            var lookUp = new BELLATORLookUpQualifier();
            lookUp.QualifierID = qualifier.QualifierID;
            lookUp.PropertyID = type.ID;
            lookUp.Direction = "1";
            Save(saved, new BELLATORLookUpQualifiers(), lookUp);
            Assert.True(BELLATORModel.Initialize(_pe.App.DBManagerObj));
            var attribute = new BELLATORSiteComponentProperty();
            attribute.Name = attributeName;
            attribute.ComponentID = BELLATORModel.SiteComponentsObj.GetSiteComponentByName("P-101").SiteComponentID;
            attribute.Type = type.ID;
            attribute.ModeID = true;
            Save(saved, BELLATORModel.SiteComponentPropertiesObj, attribute);
            ArrayList grouped, groupedValues;
            BELLATORModel.CreateGroupedProperties(attribute, out grouped, out groupedValues);
            foreach (BELLATORSiteGroupPropertyQualifierValue groupedValue in groupedValues)
            {
                if (value != null) groupedValue.PropertyValue = value;
                Save(saved, BELLATORModel.SiteGroupPropertyQualifierValuesObj, groupedValue);
            }
            foreach (BELLATORSiteComponentGroupProperty group in grouped)
                Save(saved, BELLATORModel.SiteComponentGroupPropertiesObj, group);
            Assert.True(BELLATORModel.Initialize(_pe.App.DBManagerObj));
        }

        /// <summary>
        /// The grouped attributes view (300): P-101 gets an attribute of a grouped type (neither
        /// simple nor a data array) with one lookup qualifier; in the View Criteria pane, shown
        /// from its tab, the user ticks the type, its qualifier and the plant items, and runs the
        /// view; the pane hides and the view's grid shows P-101's value.
        /// </summary>
        [Fact]
        public void TheGroupedAttributesViewShowsThePlantItemsValue()
        {
            var saved = new List<CustomCollection>();
            try
            {
                SaveGroupedAttribute(saved, "Composition", "Stream", "Methane", "Gas", "0.75");

                Form view = Open(300);
                Control pane = ShowCriteria(view);
                Tick(view, "gridGroupedProperties", "PropertyType", "Composition");
                // The user ticks the qualifier's check box in the type's nested table of the qualifier grid.
                var qualifiers = (GridGroupingControl)Field(view, "gridQualifiers");
                // The program goes idle after the click, as its message loop does (Mono's DoEvents raises no Idle).
                Application.RaiseIdle(EventArgs.Empty);
                int typeRow = PlantItemEntryTests.RowOf(qualifiers, e => e.Kind == Syncfusion.Grouping.DisplayElementKind.Record && e.ParentTable == qualifiers.Table);
                Assert.True(typeRow > 0, "the qualifier grid shows no type");
                if (!((Syncfusion.Grouping.Record)qualifiers.TableModel.GetDisplayElementAt(typeRow)).IsExpanded) PlantItemEntryTests.Click(qualifiers, typeRow, 0);
                Application.DoEvents();
                int row = PlantItemEntryTests.RowOf(qualifiers, e => e.Kind == Syncfusion.Grouping.DisplayElementKind.Record && e.ParentTable != qualifiers.Table);
                Assert.True(row > 0, "the qualifier grid shows no qualifier");
                var nested = (GridTableDescriptor)qualifiers.TableModel.GetDisplayElementAt(row).ParentTable.TableDescriptor;
                PlantItemEntryTests.Click(qualifiers, row, nested.ColumnToRowColIndex(nested.VisibleColumns.Find(c => c.MappingName == "IsSelected").Name));
                foreach (BELLATORLookUpQualifier listed in (CustomCollection)Field(view, "_bellatorLookUpQualifiers"))
                    Assert.True(listed.IsSelected);
                TickAll(view, "gridPlantItems");
                ((Button)Field(view, "btnExecute")).PerformClick();
                AssertNoFaults();
                Assert.False(pane.Visible);
                List<string> texts = CellTexts((Control)Field(view, "pnlGridContainer"));
                Assert.Contains("P-101", texts);
                Assert.Contains("0.75", texts);
            }
            finally
            {
                foreach (CustomCollection deletion in saved)
                {
                    foreach (BaseObject item in deletion) item.MarkForDeletion();
                    _pe.App.DBManagerObj.CommitCollection(deletion);
                }
                BELLATORModel.Initialize(_pe.App.DBManagerObj);
            }
        }

        /// <summary>
        /// A lookup qualifier added to a grouped type, as Options > Chemical Components saves one
        /// (GroupedPropertiesUtility), gives the type's per-mode attribute of P-101 a value for each
        /// project mode, saved with the derivation of its mode: "1" (no value yet) for mode 1, "4"
        /// (an input) for mode 2.
        /// </summary>
        [Fact]
        public void AQualifierAddedToAGroupedTypeSavesItsNewValuesWithTheirModesDerivation()
        {
            var saved = new List<CustomCollection>();
            BELLATORLookUpQualifier added = null;
            try
            {
                var type = new BELLATORPropertyType();
                type.PropertyType = "Flue gas";
                type.Description = "Flue gas";
                Save(saved, new BELLATORPropertyTypes(), type);
                var entry = new BELLATORLookUpProperty();
                entry.Name = "Stack";
                entry.PropertyID = type.ID;
                Save(saved, new BELLATORLookUpProperties(), entry);
                var qualifiers = new List<BELLATORLookUpQualifier>();
                foreach (string name in new[] { "Oxygen", "Nitrogen" })
                {
                    var qualifier = new BELLATORQualifier();
                    qualifier.Name = name;
                    Save(saved, new BELLATORQualifiers(), qualifier);
                    var lookUp = new BELLATORLookUpQualifier();
                    lookUp.QualifierID = qualifier.QualifierID;
                    lookUp.PropertyID = type.ID;
                    lookUp.Direction = "1";
                    qualifiers.Add(lookUp);
                }
                Save(saved, new BELLATORLookUpQualifiers(), qualifiers[0]);
                Assert.True(BELLATORModel.Initialize(_pe.App.DBManagerObj));
                var attribute = new BELLATORSiteComponentProperty();
                attribute.Name = "Flue";
                attribute.ComponentID = BELLATORModel.SiteComponentsObj.GetSiteComponentByName("P-101").SiteComponentID;
                attribute.Type = type.ID;
                attribute.ModeID = true;
                Save(saved, BELLATORModel.SiteComponentPropertiesObj, attribute);
                ArrayList grouped, groupedValues;
                BELLATORModel.CreateGroupedProperties(attribute, out grouped, out groupedValues);
                foreach (BELLATORSiteGroupPropertyQualifierValue groupedValue in groupedValues)
                    Save(saved, BELLATORModel.SiteGroupPropertyQualifierValuesObj, groupedValue);
                foreach (BELLATORSiteComponentGroupProperty group in grouped)
                    Save(saved, BELLATORModel.SiteComponentGroupPropertiesObj, group);
                Assert.True(BELLATORModel.Initialize(_pe.App.DBManagerObj));

                // The page saves the second qualifier, puts it in the model and rebuilds the type's grouped values.
                added = qualifiers[1];
                Save(saved, new BELLATORLookUpQualifiers(), added);
                BELLATORModel.LookUpQualifiers.Add(added);
                new Valnoria.LightRidge.PEAdvisor.GroupedPropertiesUtility().UpdateGroupedPropertiesByPropertyType(type.ID);

                var derivations = new Dictionary<string, string>();
                using (var connection = new System.Data.SqlClient.SqlConnection(_pe.App.DBManagerObj.DataAdapterObj.GetConnectionString()))
                {
                    connection.Open();
                    var read = new System.Data.SqlClient.SqlCommand("SELECT ModeID, Derivation FROM SiteGroupPropertyQualifierValue WHERE LookUpQualifierID = @id", connection);
                    read.Parameters.AddWithValue("@id", added.LookUpQualifierID);
                    using (var rows = read.ExecuteReader())
                        while (rows.Read()) derivations[Convert.ToString(rows[0])] = Convert.ToString(rows[1]);
                }
                Assert.Equal("1", derivations["1"]);
                Assert.Equal("4", derivations["2"]);
            }
            finally
            {
                if (added != null)
                    using (var connection = new System.Data.SqlClient.SqlConnection(_pe.App.DBManagerObj.DataAdapterObj.GetConnectionString()))
                    {
                        connection.Open();
                        var delete = new System.Data.SqlClient.SqlCommand("DELETE FROM SiteGroupPropertyQualifierValue WHERE LookUpQualifierID = @id", connection);
                        delete.Parameters.AddWithValue("@id", added.LookUpQualifierID);
                        delete.ExecuteNonQuery();
                    }
                foreach (CustomCollection deletion in saved)
                {
                    foreach (BaseObject item in deletion) item.MarkForDeletion();
                    _pe.App.DBManagerObj.CommitCollection(deletion);
                }
                BELLATORModel.Initialize(_pe.App.DBManagerObj);
            }
        }

        /// <summary>
        /// The grouped plant items window (350): P-101 has an attribute of a grouped type with one
        /// lookup qualifier; the user picks the qualifier in the tree, types a description for the
        /// attribute's grouped entry, picks the tree's root and saves: the description is stored.
        /// </summary>
        [Fact]
        public void AGroupedEntrysDescriptionTypedUnderAQualifierIsSavedAfterAnotherNodeIsPicked()
        {
            var saved = new List<CustomCollection>();
            try
            {
                SaveGroupedAttribute(saved, "Heating value", "Burner", "Ethane", "Fuel", null);

                Form window = Open(350);
                var tree = (TreeView)Field(window, "trvGroupType");
                MethodInfo pick = window.GetType().GetMethod("trvGroupType_AfterSelect", Private);
                TreeNode node = Find(tree.Nodes, "Heating value").Nodes[0];
                tree.SelectedNode = node;
                pick.Invoke(window, new object[] { tree, new TreeViewEventArgs(node, TreeViewAction.ByMouse) });
                var grid = (GridGroupingControl)Field(window, "gridGP");
                Syncfusion.Grouping.Record item = Assert.Single(grid.Table.Records);
                if (!item.IsExpanded) PlantItemEntryTests.Click(grid, PlantItemEntryTests.RowOf(grid, e => e == item), 0);
                Syncfusion.Grouping.Record fuel = Assert.Single(item.NestedTables["Properties"].ChildTable.Records);
                if (!fuel.IsExpanded) PlantItemEntryTests.Click(grid, PlantItemEntryTests.RowOf(grid, e => e == fuel), 0);
                Syncfusion.Grouping.Record burner = Assert.Single(fuel.NestedTables["GroupedProperties"].ChildTable.Records);
                var td = (GridTableDescriptor)burner.ParentTableDescriptor;
                PlantItemEntryTests.TypeInto(grid, new[] { PlantItemEntryTests.RowOf(grid, e => e == burner), td.ColumnToRowColIndex(td.VisibleColumns.Find(c => c.MappingName == "AttributeDescription").Name) }, "Main burner");
                Assert.Equal("Main burner", ((BELLATORSiteComponentGroupProperty)burner.GetData()).AttributeDescription);
                tree.SelectedNode = tree.Nodes[0];
                pick.Invoke(window, new object[] { tree, new TreeViewEventArgs(tree.Nodes[0], TreeViewAction.ByMouse) });
                window.Activate();
                _pe.MainFrame.GetType().GetMethod("barSave_Click", Private).Invoke(_pe.MainFrame, new object[] { null, EventArgs.Empty });
                AssertNoFaults();
                using (var connection = new System.Data.SqlClient.SqlConnection(_pe.App.DBManagerObj.DataAdapterObj.GetConnectionString()))
                {
                    connection.Open();
                    var read = new System.Data.SqlClient.SqlCommand("SELECT AttributeDescription FROM SiteComponentGroupedProperties WHERE GroupPropertyID = @id", connection);
                    read.Parameters.AddWithValue("@id", ((BELLATORSiteComponentGroupProperty)burner.GetData()).GroupPropertyID);
                    Assert.Equal("Main burner", Convert.ToString(read.ExecuteScalar()));
                }
            }
            finally
            {
                if (_pe.App.LRRUIManagerObj._windowStore.ContainsKey(350))
                    ((Form)_pe.App.LRRUIManagerObj._windowStore[350]).Close();
                foreach (CustomCollection deletion in saved)
                {
                    foreach (BaseObject item in deletion) item.MarkForDeletion();
                    _pe.App.DBManagerObj.CommitCollection(deletion);
                }
                BELLATORModel.Initialize(_pe.App.DBManagerObj);
            }
        }

        /// <summary>
        /// The grouped attributes view (300), grouped by qualifier and then by plant item: P-101's
        /// attribute of a grouped type has two entries, Methane 0.75 and Ethane 0.25; the user
        /// clicks the header over column 2, the first value column, twice to sort it up and down:
        /// each row keeps its own value.
        /// </summary>
        [Fact]
        public void SortingTheGroupedAttributesViewByItsFirstValueColumnKeepsEachRowsValue()
        {
            var saved = new List<CustomCollection>();
            try
            {
                var type = new BELLATORPropertyType();
                type.PropertyType = "Feed assay";
                type.Description = "Feed assay";
                Save(saved, new BELLATORPropertyTypes(), type);
                var entryValues = new Dictionary<string, string>();
                foreach (string[] material in new[] { new[] { "1", "Methane", "0.75" }, new[] { "2", "Ethane", "0.25" } })
                {
                    var entry = new BELLATORLookUpProperty();
                    entry.Name = material[1];
                    entry.PropertyID = type.ID;
                    entry.MaterialID = int.Parse(material[0]);
                    Save(saved, new BELLATORLookUpProperties(), entry);
                    entryValues[entry.LookUpPropertiesID] = material[2];
                }
                var qualifier = new BELLATORQualifier();
                qualifier.Name = "Mole fraction";
                Save(saved, new BELLATORQualifiers(), qualifier);
                var lookUp = new BELLATORLookUpQualifier();
                lookUp.QualifierID = qualifier.QualifierID;
                lookUp.PropertyID = type.ID;
                lookUp.Direction = "1";
                Save(saved, new BELLATORLookUpQualifiers(), lookUp);
                Assert.True(BELLATORModel.Initialize(_pe.App.DBManagerObj));
                var attribute = new BELLATORSiteComponentProperty();
                attribute.Name = "Feed";
                attribute.ComponentID = BELLATORModel.SiteComponentsObj.GetSiteComponentByName("P-101").SiteComponentID;
                attribute.Type = type.ID;
                attribute.ModeID = true;
                Save(saved, BELLATORModel.SiteComponentPropertiesObj, attribute);
                ArrayList grouped, groupedValues;
                BELLATORModel.CreateGroupedProperties(attribute, out grouped, out groupedValues);
                foreach (BELLATORSiteGroupPropertyQualifierValue groupedValue in groupedValues)
                {
                    groupedValue.PropertyValue = entryValues[groupedValue.LookUpPropertiesID];
                    Save(saved, BELLATORModel.SiteGroupPropertyQualifierValuesObj, groupedValue);
                }
                foreach (BELLATORSiteComponentGroupProperty group in grouped)
                    Save(saved, BELLATORModel.SiteComponentGroupPropertiesObj, group);
                Assert.True(BELLATORModel.Initialize(_pe.App.DBManagerObj));
                // A 300 left open lists the types it read then: the user closes it first, not saving its query.
                if (_pe.App.LRRUIManagerObj._windowStore.ContainsKey(300))
                {
                    EventHandler no = (sender, e) =>
                    {
                        foreach (Form box in new List<Form>(System.Linq.Enumerable.Cast<Form>(Application.OpenForms)))
                            if (box.Visible && box.GetType().Name.Contains("MessageBox"))
                                foreach (Control button in box.Controls) if (button.Text == "No") ((Button)button).PerformClick();
                    };
                    Application.Idle += no;
                    try { ((Form)_pe.App.LRRUIManagerObj._windowStore[300]).Close(); }
                    finally { Application.Idle -= no; }
                }

                Form view = Open(300);
                ShowCriteria(view);
                Tick(view, "gridGroupedProperties", "PropertyType", "Feed assay");
                var qualifiers = (GridGroupingControl)Field(view, "gridQualifiers");
                Application.RaiseIdle(EventArgs.Empty);
                int typeRow = PlantItemEntryTests.RowOf(qualifiers, e => e.Kind == Syncfusion.Grouping.DisplayElementKind.Record && e.ParentTable == qualifiers.Table);
                if (!((Syncfusion.Grouping.Record)qualifiers.TableModel.GetDisplayElementAt(typeRow)).IsExpanded) PlantItemEntryTests.Click(qualifiers, typeRow, 0);
                Application.DoEvents();
                int row = PlantItemEntryTests.RowOf(qualifiers, e => e.Kind == Syncfusion.Grouping.DisplayElementKind.Record && e.ParentTable != qualifiers.Table);
                var nested = (GridTableDescriptor)qualifiers.TableModel.GetDisplayElementAt(row).ParentTable.TableDescriptor;
                PlantItemEntryTests.Click(qualifiers, row, nested.ColumnToRowColIndex(nested.VisibleColumns.Find(c => c.MappingName == "IsSelected").Name));
                TickAll(view, "gridPlantItems");
                foreach (string grouping in new[] { "rdQuality", "rdGroupByItems" })
                {
                    if (!((Control)Field(view, "pnlGroupedPropMain")).Visible) ShowCriteria(view);
                    ((RadioButton)Field(view, grouping)).PerformClick();
                    ((Button)Field(view, "btnExecute")).PerformClick();
                    AssertNoFaults();
                    GridControl grid = null;
                    foreach (Control c in AllControls((Control)Field(view, "pnlGridContainer"))) if (c is GridControl g && grid == null) grid = g;
                    // The first click sorts ascending, the second descending: one of them moves the rows.
                    var header = grid.RangeInfoToRectangle(GridRangeInfo.Cell(1, 2));
                    var at = new MouseEventArgs(MouseButtons.Left, 1, header.X + 2, header.Y + header.Height / 2, 0);
                    foreach (string first in new[] { "Ethane", "Methane" })
                    {
                        typeof(Control).GetMethod("OnMouseDown", Private).Invoke(grid, new object[] { at });
                        typeof(Control).GetMethod("OnMouseUp", Private).Invoke(grid, new object[] { at });
                        Assert.Equal(first, grid[5, 1].Text);
                        for (int r = 5; r <= 6; r++)
                            Assert.Equal(grid[r, 1].Text == "Methane" ? "0.75" : "0.25", grid[r, 2].Text);
                    }
                }
            }
            finally
            {
                foreach (CustomCollection deletion in saved)
                {
                    foreach (BaseObject item in deletion) item.MarkForDeletion();
                    _pe.App.DBManagerObj.CommitCollection(deletion);
                }
                BELLATORModel.Initialize(_pe.App.DBManagerObj);
            }
        }
    }
}
