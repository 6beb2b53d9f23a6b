// The aggregates screens of the PEAdvisor (020) as the main window's menus open them, over the
// project with a plant item of PEAdvisorWithAPlantItem.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.PEAdvisor;
using Xunit;

namespace Valnoria.Tests
{
    public class AggregatesTests : IClassFixture<PEAdvisorWithAPlantItem>
    {
        private const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;
        private readonly LoggedInPEAdvisor _pe;

        public AggregatesTests(PEAdvisorWithAPlantItem model)
        {
            _pe = model.PE;
        }

        private static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, Private).GetValue(target);
        }

        /// <summary>Opens a window as the menus do; what was logged before is left behind.</summary>
        private Form Open(int id)
        {
            _pe.Log.Clear();
            _pe.Errors.Clear();
            Assert.True(_pe.App.LRRUIManagerObj.ShowWindow(id));
            return (Form)_pe.App.LRRUIManagerObj._windowStore[id];
        }

        /// <summary>
        /// The aggregates grid's columns "aggregate of aggregates" and "plant item type" take their
        /// headers from SID_AGGREGATEOFAGGREGATE and SID_EQUIPTYPE, which the test string table
        /// (020 resources/WriteResources.cs: designer texts only) holds no text for: both are "",
        /// and the grid's rebinding after a save, which keys the column widths by header, logs it.
        /// </summary>
        private const string NoHeaderTexts = "internalInitializeGridColumns :Item has already been added. Key in dictionary: ''";

        private void AssertNoFaults()
        {
            var faults = new List<string>();
            foreach (log4net.Core.LoggingEvent e in _pe.Log.GetEvents())
                if (e.Level >= log4net.Core.Level.Warn && !e.RenderedMessage.StartsWith(NoHeaderTexts)) faults.Add(e.LoggerName + ": " + e.RenderedMessage);
            foreach (Exception e in _pe.Errors) faults.Add(e.ToString());
            Assert.True(faults.Count == 0, string.Join("\n", faults));
        }

        /// <summary>A click on the cell of a record in a column, as the grid takes it from the mouse.</summary>
        private static void Click(GridGroupingControl grid, object item, string column)
        {
            int row = -1;
            for (int r = 0; r <= grid.TableModel.RowCount; r++)
                if (grid.TableModel.GetDisplayElementAt(r) is Syncfusion.Grouping.Record rec && rec.GetData() == item) row = r;
            Assert.True(row >= 0, "no row for " + item);
            int col = grid.TableDescriptor.ColumnToRowColIndex(column);
            grid.TableControl.CurrentCell.MoveTo(row, col);
            grid.TableControl.RaiseCellClick(row, col,
                new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
        }

        /// <summary>Saves an object's change (new or deleted) as the program's DBManager does.</summary>
        private void Commit(BaseObject item, CustomCollection collection)
        {
            collection.Add(item);
            _pe.App.DBManagerObj.CommitCollection(collection.GetChanges());
            Assert.False(item.HasError, item.ErrMsg);
        }

        /// <summary>
        /// The plant item type has a data array attribute beside the plant item's "Flow", both
        /// aggregatable (as the master plant items window saves them). The user adds an aggregate
        /// in the aggregates window (190), picks the plant item type for it, ticks the plant item
        /// and saves from the main window's toolbar: the aggregate with the type's attributes and
        /// its link to the plant item are stored, and after the model is loaded again the grouped
        /// aggregates window (430) lists it under the data array type.
        /// </summary>
        [Fact]
        public void AnAggregateOverThePlantItemIsSavedAndShownInGroupedAggregates()
        {
            BELLATORSiteComponent item = BELLATORModel.SiteComponentsObj[0];
            var spectrum = new BELLATORMasterProperty();
            spectrum.Name = "Spectrum";
            spectrum.ComponentID = item.MasterComponentType;
            spectrum.Type = "3"; // the data array type of project.sql
            spectrum.ModeID = true;
            spectrum.Direction = "1";
            spectrum.IsAggregatable = true;
            Commit(spectrum, BELLATORModel.MasterComponentPropertiesObj);
            BELLATORModel.MasterComponentPropertiesObj.RefreshCollection();
            BELLATORMasterProperty flow = null;
            foreach (BELLATORMasterProperty property in BELLATORModel.MasterComponentPropertiesObj)
                if (property.Name == "Flow") flow = property;
            flow.IsAggregatable = true;
            var aggregate = new BELLATORAggregate();
            try
            {
                var window = (AggregateDetails)Open(190);
                var aggregates = Field<GridGroupingControl>(window, "gridAggregates");
                // The grid's new row adds an aggregate to its list; the user names it and picks
                // the plant item type in its drop-down.
                aggregate.Name = "Pumps";
                BELLATORModel.AggregatesObj.Add(aggregate);
                aggregates.Refresh();
                Click(aggregates, aggregate, "EquipmentTypeID_ComponentName");
                aggregates.TableControl.CurrentCell.BeginEdit();
                aggregates.TableControl.CurrentCell.Renderer.ControlValue = item.MasterComponentType;
                aggregates.TableControl.CurrentCell.CloseDropDown(Syncfusion.Windows.Forms.PopupCloseType.Done);
                aggregate.EquipmentTypeID = item.MasterComponentType; // the drop-down's choice, kept in the record
                var plantItems = Field<GridGroupingControl>(window, "gridAggregateEqpmnts");
                Click(plantItems, item, Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_SELECT"));
                AssertNoFaults();
                window.Activate();
                _pe.MainFrame.GetType().GetMethod("barSave_Click", Private).Invoke(_pe.MainFrame, new object[] { null, EventArgs.Empty });
                AssertNoFaults();
                Assert.True(BELLATORModel.Initialize(_pe.App.DBManagerObj));
                BELLATORAggregate saved = BELLATORModel.AggregatesObj.GetAggregateFromID(aggregate.AggregateID);
                Assert.Equal("Pumps", saved.Name);
                Assert.Equal(2, saved.AggregateProperties.Count);
                Assert.Equal(item.SiteComponentID, ((BELLATORAggregateEquipment)Assert.Single(saved.AggregateEquipments)).EquipmentID);
                Form grouped = Open(430);
                var types = Field<TreeView>(grouped, "trvGroupType");
                TreeNode type = types.Nodes[0].Nodes[0];
                types.SelectedNode = type;
                grouped.GetType().GetMethod("trvGroupType_AfterSelect", Private).Invoke(grouped,
                    new object[] { types, new TreeViewEventArgs(type, TreeViewAction.ByKeyboard) });
                AssertNoFaults();
                var groupedGrid = Field<GridGroupingControl>(grouped, "gridAggregates");
                Syncfusion.Grouping.Record shown = Assert.Single(groupedGrid.Table.Records);
                Assert.Equal("Pumps", shown.GetValue("Name"));
                Syncfusion.Grouping.Record attribute = Assert.Single(shown.NestedTables["Properties"].ChildTable.Records);
                Assert.Equal("Spectrum", attribute.GetValue("Name"));
                Assert.Equal("1x running speed", Assert.Single(attribute.NestedTables["GroupedProperties"].ChildTable.Records).GetValue("AttributeName"));
            }
            finally
            {
                BELLATORModel.MasterComponentPropertiesObj.RollBackChanges(flow);
                DeleteAggregate(aggregate.AggregateID, spectrum);
            }
        }

        /// <summary>
        /// 190: the user types a new aggregate's name in the add-new row and presses Enter; the aggregate stays
        /// current, so after its plant item type is picked a click on P-101's Select ticks the box and links P-101 to
        /// it once (again after an untick), and the "+" on the aggregate opens its attributes.
        /// </summary>
        [Fact]
        public void ANewAggregateEnteredTakesTheTickedPlantItemAndOpensOnItsPlus()
        {
            BELLATORSiteComponent item = BELLATORModel.SiteComponentsObj[0];
            try
            {
                var window = (AggregateDetails)Open(190);
                var aggregates = Field<GridGroupingControl>(window, "gridAggregates");
                PlantItemEntryTests.AddRow(aggregates, aggregates.Table, "Name", "Pumps");
                var aggregate = (BELLATORAggregate)aggregates.Table.CurrentRecord.GetData();
                Assert.Equal("Pumps", aggregate.Name);
                int row = PlantItemEntryTests.RowOf(aggregates, e => e.GetData() == aggregate);
                int col = aggregates.TableDescriptor.ColumnToRowColIndex("EquipmentTypeID_ComponentName");
                PlantItemEntryTests.Click(aggregates, row, col);
                PlantItemEntryTests.Click(aggregates, row, col, true);
                var list = ((Syncfusion.Windows.Forms.Grid.GridComboBoxCellRenderer)aggregates.TableControl.CurrentCell.Renderer).ListBoxPart;
                list.SelectedIndex = list.FindStringExact("Pump");
                typeof(Control).GetMethod("OnMouseUp", Private).Invoke(list, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 2, 2, 0) });
                var plantItems = Field<GridGroupingControl>(window, "gridAggregateEqpmnts");
                string select = Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_SELECT");
                Click(plantItems, item, select);
                int itemRow = PlantItemEntryTests.RowOf(plantItems, e => e.GetData() == item);
                Assert.Equal(true, plantItems.TableModel[itemRow, plantItems.TableDescriptor.ColumnToRowColIndex(select)].CellValue);
                Assert.Single(aggregate.AggregateEquipments);
                // Unticked and ticked again, P-101 is linked again (the unticked box holds False).
                Click(plantItems, item, select);
                Assert.Empty(aggregate.AggregateEquipments);
                Click(plantItems, item, select);
                Assert.Single(aggregate.AggregateEquipments);
                var record = (Syncfusion.Grouping.Record)aggregates.TableModel.GetDisplayElementAt(PlantItemEntryTests.RowOf(aggregates, e => e.GetData() == aggregate));
                PlantItemEntryTests.Click(aggregates, PlantItemEntryTests.RowOf(aggregates, e => e == record), 0);
                Assert.True(record.IsExpanded);
                AssertNoFaults();
            }
            finally
            {
                CloseUnsaved();
            }
        }

        /// <summary>
        /// 190 with "Pump total" saved without a type: a new aggregate "Alpha" (sorting above it) typed in the add-new
        /// row and given its plant item type there by a pick in the list keeps that type, and "Pump total" stays without one.
        /// </summary>
        [Fact]
        public void ATypePickedInTheAddNewRowStaysWithTheNewAggregate()
        {
            BELLATORSiteComponent item = BELLATORModel.SiteComponentsObj[0];
            var saved = new BELLATORAggregate();
            saved.Name = "Pump total";
            Commit(saved, BELLATORModel.AggregatesObj);
            try
            {
                Assert.True(BELLATORModel.Initialize(_pe.App.DBManagerObj));
                var window = (AggregateDetails)Open(190);
                var aggregates = Field<GridGroupingControl>(window, "gridAggregates");
                TypeInAddNewRow(aggregates, "Alpha");
                var alpha = (BELLATORAggregate)aggregates.Table.Records[0].GetData();
                var pumpTotal = (BELLATORAggregate)aggregates.Table.Records[1].GetData();
                Assert.Equal("Alpha", alpha.Name);
                Assert.Equal(item.MasterComponentType, alpha.EquipmentTypeID);
                Assert.Equal("Pump total", pumpTotal.Name);
                Assert.True(string.IsNullOrEmpty(pumpTotal.EquipmentTypeID));
                AssertNoFaults();
            }
            finally
            {
                CloseUnsaved();
                DeleteAggregate(saved.AggregateID, null);
            }
        }

        /// <summary>
        /// 190: a new aggregate's name typed and its plant item type picked in the add-new row, then Enter: a tick on
        /// P-101's Select right after links P-101 to the new aggregate.
        /// </summary>
        [Fact]
        public void ATickRightAfterEnterLinksThePlantItemToTheNewAggregate()
        {
            BELLATORSiteComponent item = BELLATORModel.SiteComponentsObj[0];
            try
            {
                var window = (AggregateDetails)Open(190);
                var aggregates = Field<GridGroupingControl>(window, "gridAggregates");
                TypeInAddNewRow(aggregates, "Pumps");
                typeof(Control).GetMethod("OnKeyDown", Private).Invoke(aggregates.TableControl, new object[] { new KeyEventArgs(Keys.Enter) });
                var plantItems = Field<GridGroupingControl>(window, "gridAggregateEqpmnts");
                Click(plantItems, item, Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_SELECT"));
                var aggregate = (BELLATORAggregate)aggregates.Table.Records[0].GetData();
                Assert.Equal("Pumps", aggregate.Name);
                Assert.Equal(item.SiteComponentID, ((BELLATORAggregateEquipment)Assert.Single(aggregate.AggregateEquipments)).EquipmentID);
                AssertNoFaults();
            }
            finally
            {
                CloseUnsaved();
            }
        }

        /// <summary>The user types an aggregate's name in 190's add-new row and picks the plant item type "Pump" in its list.</summary>
        private static void TypeInAddNewRow(GridGroupingControl aggregates, string name)
        {
            int row = PlantItemEntryTests.RowOf(aggregates, e => e.Kind == Syncfusion.Grouping.DisplayElementKind.AddNewRecord);
            PlantItemEntryTests.Click(aggregates, row, aggregates.TableDescriptor.ColumnToRowColIndex("Name"));
            foreach (char c in name) typeof(Control).GetMethod("OnKeyPress", Private).Invoke(aggregates.TableControl, new object[] { new KeyPressEventArgs(c) });
            int col = aggregates.TableDescriptor.ColumnToRowColIndex("EquipmentTypeID_ComponentName");
            PlantItemEntryTests.Click(aggregates, row, col);
            PlantItemEntryTests.Click(aggregates, row, col, true);
            var list = ((Syncfusion.Windows.Forms.Grid.GridComboBoxCellRenderer)aggregates.TableControl.CurrentCell.Renderer).ListBoxPart;
            list.SelectedIndex = list.FindStringExact("Pump");
            typeof(Control).GetMethod("OnMouseUp", Private).Invoke(list, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 2, 2, 0) });
        }

        /// <summary>The window closed unsaved (No on its question), as a user leaves it.</summary>
        private void CloseUnsaved()
        {
            EventHandler no = (s, e) => { foreach (Form box in new List<Form>(System.Linq.Enumerable.Cast<Form>(Application.OpenForms))) if (box.Visible && box.GetType().Name.Contains("MessageBox")) foreach (Control b in box.Controls) if (b.Text == "No") ((Button)b).PerformClick(); };
            Application.Idle += no;
            try { ((Form)_pe.App.LRRUIManagerObj._windowStore[190]).Close(); }
            finally { Application.Idle -= no; }
            Assert.True(BELLATORModel.Initialize(_pe.App.DBManagerObj));
        }

        /// <summary>
        /// "Flow" aggregated by the schema's SUM rule (GenericFormula 1, as 100's aggregation rule
        /// column offers it) over P-101 (30) and a second pump (45): the aggregate typed in 190
        /// over both and saved has 75 in the mode the aggregates are worked out in (the second;
        /// the default mode is left out).
        /// </summary>
        [Fact]
        public void TheSchemasSumRuleWorksOutTheAggregatesFlowWhenItIsSaved()
        {
            BELLATORSiteComponent first = BELLATORModel.SiteComponentsObj[0];
            BELLATORMasterProperty flow = null;
            foreach (BELLATORMasterProperty property in BELLATORModel.MasterComponentPropertiesObj)
                if (property.Name == "Flow") flow = property;
            var second = new BELLATORSiteComponent();
            second.Name = "P-102";
            second.MasterComponentType = first.MasterComponentType;
            second.PlantUnit = first.PlantUnit;
            Commit(second, BELLATORModel.SiteComponentsObj);
            var secondFlow = new BELLATORSiteComponentProperty();
            secondFlow.Name = flow.Name;
            secondFlow.PropertyID = flow.PropID;
            secondFlow.ComponentID = second.SiteComponentID;
            secondFlow.Type = "1";
            secondFlow.ModeID = true;
            Commit(secondFlow, BELLATORModel.SiteComponentPropertiesObj);
            var added = new List<BaseObject>();
            BELLATORSiteComponentProperty firstFlow = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromMasterPropertyID(first.SiteComponentID, flow.PropID);
            foreach (var power in new[] { Tuple.Create(firstFlow, "30"), Tuple.Create(secondFlow, "45") })
            {
                var value = new BELLATORSiteComponentPropertyValue();
                value.SiteComponentPropertyID = power.Item1.ID;
                value.ModeID = "2";
                value.Direction = "1";
                value.PropertyValue = power.Item2;
                Commit(value, BELLATORModel.PropertyValuesObj);
                added.Add(value);
            }
            added.Add(secondFlow);
            added.Add(second);
            Assert.True(BELLATORModel.Initialize(_pe.App.DBManagerObj));
            flow = BELLATORModel.MasterComponentPropertiesObj.GetMasterPropertyByID(flow.PropID);
            flow.IsAggregatable = true;
            flow.AggregationRule = "1"; // SUM
            var aggregate = new BELLATORAggregate();
            AggregateDetails window = null;
            try
            {
                window = (AggregateDetails)Open(190);
                var aggregates = Field<GridGroupingControl>(window, "gridAggregates");
                aggregate.Name = "Pumps";
                BELLATORModel.AggregatesObj.Add(aggregate);
                aggregates.Refresh();
                Click(aggregates, aggregate, "EquipmentTypeID_ComponentName");
                aggregates.TableControl.CurrentCell.BeginEdit();
                aggregates.TableControl.CurrentCell.Renderer.ControlValue = first.MasterComponentType;
                aggregates.TableControl.CurrentCell.CloseDropDown(Syncfusion.Windows.Forms.PopupCloseType.Done);
                aggregate.EquipmentTypeID = first.MasterComponentType;
                var plantItems = Field<GridGroupingControl>(window, "gridAggregateEqpmnts");
                foreach (string id in new[] { first.SiteComponentID, second.SiteComponentID })
                    Click(plantItems, BELLATORModel.SiteComponentsObj.GetSiteComponentByID(id), Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_SELECT"));
                window.Activate();
                _pe.MainFrame.GetType().GetMethod("barSave_Click", Private).Invoke(_pe.MainFrame, new object[] { null, EventArgs.Empty });
                AssertNoFaults();
                Assert.True(BELLATORModel.Initialize(_pe.App.DBManagerObj));
                BELLATORAggregateProperty sum = BELLATORModel.AggregatesObj.GetAggregateFromID(aggregate.AggregateID).AggregateProperties.GetAggregatePropFromMasterPropertyID(aggregate.AggregateID, flow.PropID);
                Assert.Equal(75.0, double.Parse(sum.GetValueObjectForPropertyMode("2").PropertyValue, System.Globalization.CultureInfo.InvariantCulture));
            }
            finally
            {
                if (window != null) window.Close();
                BELLATORModel.MasterComponentPropertiesObj.RollBackChanges(flow);
                DeleteAggregate(aggregate.AggregateID, null);
                foreach (BaseObject each in added)
                {
                    var collection = (CustomCollection)Activator.CreateInstance(each.Parent.GetType());
                    each.MarkForDeletion();
                    collection.Add(each);
                    _pe.App.DBManagerObj.CommitCollection(collection);
                }
                Assert.True(BELLATORModel.Initialize(_pe.App.DBManagerObj));
            }
        }

        /// <summary>
        /// A roll-up type "FuelRate" (as the options' roll-up types page saves one) with a stored
        /// roll-up value of the plant item's area, and the plant item's "Flow" rolled up by that
        /// type: after a run's completion works out the roll-ups, the roll-up values window (630)
        /// shows the area's value in its grid when the user ticks the area and executes.
        /// </summary>
        [Fact]
        public void TheRollUpValuesWindowShowsThePlantItemsFlowRolledUpToItsArea()
        {
            BELLATORSiteComponent item = BELLATORModel.SiteComponentsObj[0];
            var type = new BELLATORRollUpType();
            type.RollUpType = "FuelRate";
            Commit(type, BELLATORModel.RollUpTypes);
            var value = new BELLATORRollUpValue();
            value.LevelID = item.PlantUnit;
            value.RollUpTypeID = type.ID;
            value.ModeID = "1";
            Commit(value, BELLATORModel.RollUpValues);
            BELLATORMasterProperty flow = null;
            foreach (BELLATORMasterProperty property in BELLATORModel.MasterComponentPropertiesObj)
                if (property.Name == "Flow") flow = property;
            flow.RollUpTypeID = type.ID;
            try
            {
                _pe.App.CalculateRollUpValues();
                Form window = Open(630);
                var levels = Field<TreeView>(window, "trvLevels");
                TreeNode area = null;
                foreach (TreeNode node in levels.Nodes[0].Nodes)
                    if (((BELLATORLevel)node.Tag).LevelID == item.PlantUnit) area = node;
                area.Checked = true;
                Field<Button>(window, "button1").PerformClick();
                AssertNoFaults();
                var grid = (Syncfusion.Windows.Forms.Grid.GridControl)Assert.Single(Field<Panel>(window, "panelMain").Controls);
                var texts = new List<string>();
                for (int row = 0; row <= grid.RowCount; row++)
                    for (int col = 0; col <= grid.ColCount; col++)
                        texts.Add(grid[row, col].Text);
                Assert.Contains("Area 1", texts);
                Assert.Contains("12.5", texts);
            }
            finally
            {
                BELLATORModel.MasterComponentPropertiesObj.RollBackChanges(flow);
                BELLATORModel.RollUpValues.Remove(value);
                BELLATORModel.RollUpTypes.Remove(type);
                // The value and the rows the database added for the type.
                var values = new BELLATORRollUPValues();
                _pe.App.DBManagerObj.PopulateCollection(values);
                foreach (BELLATORRollUpValue each in values) if (each.RollUpTypeID == type.ID) each.MarkForDeletion();
                _pe.App.DBManagerObj.CommitCollection(values);
                type.MarkForDeletion();
                Commit(type, new BELLATORRollUpTypes());
            }
        }

        /// <summary>
        /// P-101's "Flow", rolled up by "FuelRate", has no value yet in mode 2: working out the
        /// roll-ups still saves the area's mode 1 roll-up as Flow's 12.5.
        /// </summary>
        [Fact]
        public void AnEmptyValueOfARolledUpAttributeLeavesTheOthersRolledUp()
        {
            BELLATORSiteComponent item = BELLATORModel.SiteComponentsObj[0];
            BELLATORSiteComponentPropertyValue flowValue = null;
            foreach (BELLATORSiteComponentPropertyValue each in BELLATORModel.PropertyValuesObj)
                if (each.PropertyValue == "12.5") flowValue = each;
            var empty = new BELLATORSiteComponentPropertyValue();
            empty.SiteComponentPropertyID = flowValue.SiteComponentPropertyID;
            empty.ModeID = "2";
            empty.Direction = flowValue.Direction;
            empty.PropertyValue = "";
            Commit(empty, BELLATORModel.PropertyValuesObj);
            var type = new BELLATORRollUpType();
            type.RollUpType = "FuelRate";
            Commit(type, BELLATORModel.RollUpTypes);
            try
            {
                Assert.True(BELLATORModel.Initialize(_pe.App.DBManagerObj));
                foreach (BELLATORMasterProperty property in BELLATORModel.MasterComponentPropertiesObj)
                    if (property.Name == "Flow") property.RollUpTypeID = type.ID;
                _pe.App.CalculateRollUpValues();
                var values = new BELLATORRollUPValues();
                _pe.App.DBManagerObj.PopulateCollection(values);
                string rolledUp = null;
                foreach (BELLATORRollUpValue each in values)
                    if (each.RollUpTypeID == type.ID && each.LevelID == item.PlantUnit && each.ModeID == "1") rolledUp = each.RollUpValue;
                Assert.Equal("12.5", rolledUp);
            }
            finally
            {
                var values = new BELLATORRollUPValues();
                _pe.App.DBManagerObj.PopulateCollection(values);
                foreach (BELLATORRollUpValue each in values) if (each.RollUpTypeID == type.ID) each.MarkForDeletion();
                _pe.App.DBManagerObj.CommitCollection(values);
                type.MarkForDeletion();
                Commit(type, new BELLATORRollUpTypes());
                empty.MarkForDeletion();
                Commit(empty, new BELLATORSiteComponentPropertyValues());
                Assert.True(BELLATORModel.Initialize(_pe.App.DBManagerObj));
            }
        }

        /// <summary>
        /// P-101's "Flow" (12.5) is rolled up by "PowerRate" and is the area's power price (490):
        /// working out the roll-ups saves the area's mode 1 "PowerCost" as rate times price, 156.25.
        /// </summary>
        [Fact]
        public void ThePowerCostRollUpIsTheRateTimesThePowerPrice()
        {
            BELLATORSiteComponent item = BELLATORModel.SiteComponentsObj[0];
            var rate = new BELLATORRollUpType();
            rate.RollUpType = "PowerRate";
            Commit(rate, BELLATORModel.RollUpTypes);
            var cost = new BELLATORRollUpType();
            cost.RollUpType = "PowerCost";
            Commit(cost, BELLATORModel.RollUpTypes);
            var price = new BELLATOREffectivePrice();
            try
            {
                price.LevelID = item.PlantUnit;
                foreach (BELLATORMasterProperty property in BELLATORModel.MasterComponentPropertiesObj)
                    if (property.Name == "Flow") price.PowerEffectivePriceID = property.PropID;
                Commit(price, BELLATORModel.EffectivePrices);
                Assert.True(BELLATORModel.Initialize(_pe.App.DBManagerObj));
                foreach (BELLATORMasterProperty property in BELLATORModel.MasterComponentPropertiesObj)
                    if (property.Name == "Flow") property.RollUpTypeID = rate.ID;
                _pe.App.CalculateRollUpValues();
                var values = new BELLATORRollUPValues();
                _pe.App.DBManagerObj.PopulateCollection(values);
                string worked = null;
                foreach (BELLATORRollUpValue each in values)
                    if (each.RollUpTypeID == cost.ID && each.LevelID == item.PlantUnit && each.ModeID == "1") worked = each.RollUpValue;
                Assert.Equal("156.25", worked);
            }
            finally
            {
                var values = new BELLATORRollUPValues();
                _pe.App.DBManagerObj.PopulateCollection(values);
                foreach (BELLATORRollUpValue each in values) if (each.RollUpTypeID == rate.ID || each.RollUpTypeID == cost.ID) each.MarkForDeletion();
                _pe.App.DBManagerObj.CommitCollection(values);
                price.MarkForDeletion();
                Commit(price, new BELLATOREffectivePrices());
                foreach (BELLATORRollUpType type in new[] { rate, cost })
                {
                    type.MarkForDeletion();
                    Commit(type, new BELLATORRollUpTypes());
                }
                Assert.True(BELLATORModel.Initialize(_pe.App.DBManagerObj));
            }
        }

        /// <summary>
        /// The plant item type has a data array attribute "Spectrum" (aggregatable, MAX). In 130 the user takes Edit >
        /// Copy Master Properties for P-101 and saves, then types a Flow value and saves; without a restart, in 190 a new
        /// aggregate over P-101 saved works out Spectrum's formula from P-101's grouped attributes (the first save's
        /// refresh left them pending inserts, the second dropped them from the model, and 190's Save ended PEAdvisor).
        /// </summary>
        [Fact]
        public void TwoSavesIn130KeepThePlantItemsGroupedAttributesFor190sSave()
        {
            Action<Form> Save = w => { w.Activate(); _pe.MainFrame.GetType().GetMethod("barSave_Click", Private).Invoke(_pe.MainFrame, new object[] { null, EventArgs.Empty }); };
            // In 100 the user adds "Spectrum" of the data array type under Pump, aggregatable by MAX, and saves.
            Form masters = Open(100);
            var mastersGrid = Field<GridGroupingControl>(masters, "gridMasterPlantItems");
            Syncfusion.Grouping.Record pump = null;
            foreach (Syncfusion.Grouping.Record r in mastersGrid.Table.Records)
                if ((string)r.GetValue("ComponentName") == "Pump") pump = r;
            PlantItemEntryTests.Click(mastersGrid, PlantItemEntryTests.RowOf(mastersGrid, e => e == pump), 0);
            PlantItemEntryTests.AddRow(mastersGrid, pump.NestedTables["Properties"].ChildTable.Table, "Name", "Spectrum", "Type", "Vibration spectrum");
            BELLATORMasterProperty spectrum = null;
            foreach (BELLATORMasterProperty property in BELLATORModel.MasterComponentPropertiesObj)
                if (property.Name == "Spectrum") spectrum = property;
            spectrum.IsAggregatable = true;
            spectrum.AggregationRule = "4"; // MAX
            Save(masters);
            masters.Close();
            BELLATORSiteComponent item = BELLATORModel.SiteComponentsObj[0];
            Action unpermit = PlantItemEntryTests.Permit("ACU");
            EventHandler takeAll = (s, e) =>
            {
                foreach (Form form in new List<Form>(System.Linq.Enumerable.Cast<Form>(Application.OpenForms)))
                    if (form is AddMasterProperties && form.Visible)
                    {
                        typeof(Control).GetMethod("OnClick", Private).Invoke(Field<CheckBox>(form, "chkCopyToAll"), new object[] { EventArgs.Empty });
                        Field<Button>(form, "btnCheckAll").PerformClick();
                        Field<Button>(form, "btnOK").PerformClick();
                    }
            };
            string aggregateID = null, flowValue = null;
            BELLATORSiteComponentPropertyValue typed = null;
            try
            {
                Form items = Open(130);
                var grid = Field<GridGroupingControl>(items, "gridSiteComponent");
                PlantItemEntryTests.Click(grid, PlantItemEntryTests.RowOf(grid, e => e.GetData() == item), 1);
                Application.Idle += takeAll;
                try { _pe.MainFrame.GetType().GetMethod("barCopyMasterProperties_Click", Private).Invoke(_pe.MainFrame, new object[] { null, EventArgs.Empty }); }
                finally { Application.Idle -= takeAll; }
                Save(items);
                // The user opens P-101's Flow and types 30 into its first value, and saves again.
                var p101 = (Syncfusion.Grouping.Record)grid.TableModel.GetDisplayElementAt(PlantItemEntryTests.RowOf(grid, e => e.GetData() == item));
                if (!p101.IsExpanded) PlantItemEntryTests.Click(grid, PlantItemEntryTests.RowOf(grid, e => e == p101), 0);
                Syncfusion.Grouping.Record flow = null;
                foreach (Syncfusion.Grouping.Record r in p101.NestedTables["Properties"].ChildTable.Records)
                    if ((string)r.GetValue("Name") == "Flow") flow = r;
                PlantItemEntryTests.Click(grid, PlantItemEntryTests.RowOf(grid, e => e == flow), 0);
                var value = flow.NestedTables["PropertyValues"].ChildTable.Records[0];
                typed = (BELLATORSiteComponentPropertyValue)value.GetData();
                flowValue = typed.PropertyValue;
                var td = (GridTableDescriptor)value.ParentTableDescriptor;
                PlantItemEntryTests.Click(grid, PlantItemEntryTests.RowOf(grid, e => e == value), td.ColumnToRowColIndex(td.VisibleColumns.Find(c => c.MappingName == "PropertyValue").Name));
                foreach (char c in "30")
                {
                    typeof(Control).GetMethod("OnKeyDown", Private).Invoke(grid.TableControl, new object[] { new KeyEventArgs((Keys)c) });
                    typeof(Control).GetMethod("OnKeyPress", Private).Invoke(grid.TableControl, new object[] { new KeyPressEventArgs(c) });
                }
                typeof(Control).GetMethod("OnKeyDown", Private).Invoke(grid.TableControl, new object[] { new KeyEventArgs(Keys.Enter) });
                Save(items);
                AssertNoFaults();

                var window = (AggregateDetails)Open(190);
                var aggregates = Field<GridGroupingControl>(window, "gridAggregates");
                TypeInAddNewRow(aggregates, "Pumps");
                typeof(Control).GetMethod("OnKeyDown", Private).Invoke(aggregates.TableControl, new object[] { new KeyEventArgs(Keys.Enter) });
                Click(Field<GridGroupingControl>(window, "gridAggregateEqpmnts"), item, Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_SELECT"));
                aggregateID = ((BELLATORAggregate)aggregates.Table.Records[0].GetData()).AggregateID;
                Save(window);
                AssertNoFaults();
                Assert.True(BELLATORModel.Initialize(_pe.App.DBManagerObj));
                BELLATORAggregateProperty max = BELLATORModel.AggregatesObj.GetAggregateFromID(aggregateID).AggregateProperties.GetAggregatePropFromMasterPropertyID(aggregateID, spectrum.PropID);
                var formulas = new List<BELLATORFormula>();
                foreach (BELLATORAggregateGroupedProperty group in BELLATORModel.AggregateGroupedPropertiesObj.GetAggregateGroupPropFromSiteCompPropID(max.ID))
                    foreach (BELLATORAggregateGroupedPropertyValue each in BELLATORModel.AggregateGroupedPropertyValuesObj.GetGroupedValuesFromGroupPropID(group.AggregateGroupedPropertyID))
                        if (BELLATORModel.FormulasObj.GetFormulaObjFromID(each.FormulaID) is BELLATORFormula f) formulas.Add(f);
                Assert.NotEmpty(formulas);
                Assert.All(formulas, f => Assert.Single(f.Params));
            }
            finally
            {
                unpermit();
                if (_pe.App.LRRUIManagerObj._windowStore.ContainsKey(130)) ((Form)_pe.App.LRRUIManagerObj._windowStore[130]).Close();
                if (_pe.App.LRRUIManagerObj._windowStore.ContainsKey(190)) CloseUnsaved();
                DeleteAggregate(aggregateID, null);
                // P-101's Spectrum with its grouped attributes and their values, and Flow's first value as it was.
                BELLATORSiteComponentProperty copied = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromMasterPropertyID(item.SiteComponentID, spectrum.PropID);
                if (copied != null)
                {
                    foreach (BELLATORSiteComponentGroupProperty group in BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteCompGroupPropFromSiteCompPropID(copied.ID))
                    {
                        foreach (BaseObject each in BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetGroupQualifierValuesFromGroupPropID(group.GroupPropertyID))
                        {
                            each.MarkForDeletion();
                            Commit(each, new BELLATORSiteGroupPropertyQualifierValues());
                        }
                        group.MarkForDeletion();
                        Commit(group, new BELLATORSiteComponentGroupProperties());
                    }
                    copied.MarkForDeletion();
                    Commit(copied, new BELLATORSiteComponentProperties());
                }
                if (typed != null)
                {
                    BELLATORSiteComponentPropertyValue value = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(typed.SiteComponentPropertyID).GetValueObjectForPropertyMode(typed.ModeID);
                    value.PropertyValue = flowValue;
                    Commit(value, new BELLATORSiteComponentPropertyValues());
                }
                foreach (BELLATORGroupProperty group in System.Linq.Enumerable.ToList(System.Linq.Enumerable.Cast<BELLATORGroupProperty>(BELLATORModel.MasterGroupPropertiesObj)))
                    if (group.MasterPropertyID == spectrum.PropID)
                    {
                        group.MarkForDeletion();
                        Commit(group, new BELLATORGroupProperties());
                    }
                DeleteAggregate(null, spectrum);
            }
        }

        /// <summary>The aggregate, what it holds and the data array attribute go from the database again.</summary>
        private void DeleteAggregate(string aggregateID, BELLATORMasterProperty spectrum)
        {
            Assert.True(BELLATORModel.Initialize(_pe.App.DBManagerObj));
            Action<BaseObject, CustomCollection> delete = (each, collection) => { each.MarkForDeletion(); Commit(each, collection); };
            BELLATORAggregate saved = BELLATORModel.AggregatesObj.GetAggregateFromID(aggregateID);
            if (saved != null)
            {
                foreach (BELLATORAggregateProperty property in saved.AggregateProperties)
                {
                    foreach (BELLATORAggregateGroupedProperty group in BELLATORModel.AggregateGroupedPropertiesObj.GetAggregateGroupPropFromSiteCompPropID(property.ID))
                    {
                        foreach (BaseObject value in BELLATORModel.AggregateGroupedPropertyValuesObj.GetGroupedValuesFromGroupPropID(group.AggregateGroupedPropertyID))
                            delete(value, new BELLATORAggregateGroupedPropertyValues());
                        delete(group, new BELLATORAggregateGroupedProperties());
                    }
                    foreach (BELLATORAggregatePropertyValue value in property.Values)
                    {
                        BELLATORFormula formula = BELLATORModel.FormulasObj.GetFormulaObjFromID(value.FormulaID);
                        if (formula != null)
                        {
                            foreach (BaseObject param in new System.Collections.ArrayList(formula.Params)) delete(param, new BELLATORFormulaParams());
                            delete(formula, new BELLATORFormulas());
                        }
                        delete(value, new BELLATORAggregatePropertyValues());
                    }
                    delete(property, new BELLATORAggregateProperties());
                }
                foreach (BaseObject link in saved.AggregateEquipments) delete(link, new BELLATORAggregateEquipments());
                delete(saved, new BELLATORAggregates());
            }
            if (spectrum != null) delete(BELLATORModel.MasterComponentPropertiesObj.GetMasterPropertyByID(spectrum.PropID), new BELLATORMasterProperties());
            Assert.True(BELLATORModel.Initialize(_pe.App.DBManagerObj));
        }

        /// <summary>
        /// An aggregate's values, the collection cleared and filled again (as the input/output
        /// views and a reload do): the aggregate lists only the values now in the collection.
        /// </summary>
        [Fact]
        public void AggregateValuesClearedAndFilledAgainListOnlyTheNewOnes()
        {
            var values = new BELLATORAggregatePropertyValues();
            var old = new BELLATORAggregatePropertyValue();
            old.AggregateID = "pumps";
            values.Add(old);
            values.Clear();
            var now = new BELLATORAggregatePropertyValue();
            now.AggregateID = "pumps";
            values.Add(now);
            Assert.Same(now, Assert.Single(values.GetPropValuesByPropID("pumps")));
        }

        /// <summary>
        /// The COUNT rule over a grouped attribute of three plant items (values 5, 7 and 9), as
        /// the aggregate's formula builds and works it out: it counts them.
        /// </summary>
        [Fact]
        public void ACountOverGroupedAttributesCountsTheirValues()
        {
            var inputs = new BELLATORFormulaParams();
            string[] values = { "5", "7", "9" };
            for (int i = 0; i < values.Length; i++)
                inputs.Add(new BELLATORFormulaParam { ParamName = ((char)('A' + i)).ToString(), CurrentValue = values[i],
                    SourceCollectioName = typeof(BELLATORSiteComponentPropertyValue).ToString() });
            object dataSource = BELLATORFormulaDataStore.DataSource;
            BELLATORFormulaDataStore.DataSource = new System.Collections.Hashtable { { 0, new BELLATORSiteComponents() } };
            try
            {
                var expression = new FormulaExpression(inputs);
                string count = expression.COUNT(inputs).FormulaExpression;
                Assert.Equal(3.0, double.Parse(expression.EvaluateFormula(count, inputs, new BELLATORFormula { IsFormula = true, Params = inputs })));
            }
            finally
            {
                BELLATORFormulaDataStore.DataSource = dataSource;
            }
        }
    }
}
