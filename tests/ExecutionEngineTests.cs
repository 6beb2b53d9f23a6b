/*
 * Tests the execution engine's read and write cycles against NPOI-built workbooks and the static
 * model lists it reads. The engine takes its models from LRREEModel.EEModel and its properties and
 * values from the static BELLATORModel collections. Each test therefore adds its entries there and
 * takes them out again, in Dispose or a finally block, so later tests do not see them. Named
 * ranges are tied to properties through CellValueSource entries and data-array sections: the read
 * cycle turns output cells into PropertyValueTransfer entries, and the write cycle fills input
 * cells. The last class runs the whole path through the database: a model registered by SQL
 * script, loaded, written, recalculated and read back.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.ExcelWrapper;
using Valnoria.LightRidge.ExecutionEngine;
using Valnoria.LightRidge.ExecutionEngine.Model;
using Valnoria.LightRidge.Runcontrol;
using Xunit;

namespace Valnoria.Tests
{
    public class ExecutionEngineTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "ee-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// _model and _prop are the entries the constructor adds to the static lists and Dispose
        /// removes; each test gets its own because xUnit builds a new instance per test.
        /// </summary>
        private readonly BELLATORExecutionEngineModel _model = new BELLATORExecutionEngineModel();
        private readonly BELLATORSiteComponentProperty _prop = new BELLATORSiteComponentProperty();
        private readonly SymExcelWrapper _wrapper;

        public ExecutionEngineTests()
        {
            // A calculation workbook whose output cell is named "OutFlow".
            Directory.CreateDirectory(_folder);
            IWorkbook book = new XSSFWorkbook();
            // B2 holds 42.5, the number the read cycle is expected to hand back, and OutFlow names
            // only that cell.
            book.CreateSheet("Model").CreateRow(1).CreateCell(1).SetCellValue(42.5);
            IName name = book.CreateName();
            name.NameName = "OutFlow";
            name.RefersToFormula = "Model!$B$2";
            using (FileStream fs = new FileStream(Path.Combine(_folder, "Calc.xlsb"), FileMode.Create))
                book.Write(fs);

            // The model property whose mode "1" value the output cell feeds, as the model loader files it.
            BELLATORSiteComponentPropertyValue value = new BELLATORSiteComponentPropertyValue();
            value.ModeID = "1";
            _prop.Values.Add(value);
            BELLATORModel.SiteComponentPropertiesObj.Add(_prop);

            CellValueSource source = new CellValueSource();
            source.Direction = "O";
            source.Mode = "1";
            source.NamedRange = "OutFlow";
            // The source points at the property's ID, not a value's ID. The engine picks the
            // property value whose ModeID matches the source's Mode "1", which is why the transfer
            // carries _prop.Values[0].ID.
            source.SourcePropertyValueID = _prop.ID;
            _model.WorkBookName = "Calc.xlsb";
            _model.OutputCellRanges.Add(source.NamedRange, source);
            LRREEModel.EEModel.Add(_model);

            _wrapper = new SymExcelWrapper(_folder);
        }

        public void Dispose()
        {
            LRREEModel.EEModel.Remove(_model);
            BELLATORModel.SiteComponentPropertiesObj.Remove(_prop);
            // Workbooks the engine opened through _wrapper are closed before the folder that holds
            // them is deleted.
            _wrapper.CloseAllWorkBooks();
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void ReadCycleTransfersAnOutputCellToItsModeValueUnlessTheValueIsOverridden()
        {
            // No options are given here; this test needs only the workbooks opened and the
            // single-cell read.
            BELLATORExecutionEngine engine = new BELLATORExecutionEngine(_wrapper, null, new RunControlSet());
            // The read below needs Calc.xlsb open through the wrapper, so opening has to succeed
            // first.
            Assert.True(engine.OpenAllWorkBooks());

            ArrayList transfers = new ArrayList();
            engine.ReadSingleCellValues(ref transfers);
            PropertyValueTransfer pvt = Assert.IsType<PropertyValueTransfer>(Assert.Single(transfers));
            Assert.Equal(_prop.Values[0].ID, pvt.PropValueID);
            // The expected text is made with the current culture, so 42.5 is compared in the form
            // that culture prints it, such as "42.5" or "42,5".
            Assert.Equal((42.5).ToString(), pvt.PropertyValue);

            // A value the user has overridden keeps its own value: no transfer is made for it.
            _prop.Values[0].IsOverrided = true;
            // A fresh list is passed because the old one still holds the first transfer and would
            // hide whether a new one was added.
            transfers = new ArrayList();
            engine.ReadSingleCellValues(ref transfers);
            Assert.Empty(transfers);
        }

        /// <summary>
        /// An output cell whose plant item is found but whose attribute is not is skipped: the output
        /// cells after it are still read (it ended the read cycle's remaining cells).
        /// </summary>
        [Fact]
        public void ReadCycleSkipsAnOutputCellWhoseAttributeIsNotFoundAndReadsTheOthers()
        {
            BELLATORSiteComponent item = new BELLATORSiteComponent();
            // The item exists so that the source's SourceItemID finds a plant item; only the
            // attribute lookup is meant to fail.
            BELLATORModel.SiteComponentsObj.Add(item);
            BELLATORExecutionEngineModel first = new BELLATORExecutionEngineModel();
            first.WorkBookName = _model.WorkBookName;
            CellValueSource gone = new CellValueSource();
            gone.Direction = "O";
            gone.Mode = "1";
            gone.NamedRange = "OutFlow";
            gone.SourceItemID = item.SiteComponentID;
            // A new GUID matches no property value, so this source's attribute is not found.
            gone.SourcePropertyValueID = Guid.NewGuid().ToString();
            first.OutputCellRanges.Add(gone.NamedRange, gone);
            // Inserted at index 0 so its failing cell comes before _model's OutFlow. A single
            // transfer for _prop's value then shows that reading went on past the failure.
            LRREEModel.EEModel.Insert(0, first);
            try
            {
                BELLATORExecutionEngine engine = new BELLATORExecutionEngine(_wrapper, null, new RunControlSet());
                Assert.True(engine.OpenAllWorkBooks());
                ArrayList transfers = new ArrayList();
                engine.ReadSingleCellValues(ref transfers);
                PropertyValueTransfer pvt = Assert.IsType<PropertyValueTransfer>(Assert.Single(transfers));
                Assert.Equal(_prop.Values[0].ID, pvt.PropValueID);
            }
            finally
            {
                // These are static lists, so the extra model and item are removed even when an
                // assertion fails.
                LRREEModel.EEModel.Remove(first);
                BELLATORModel.SiteComponentsObj.Remove(item);
            }
        }

        /// <summary>
        /// An input data array laid out in columns, one column per plant item, gets each entry's
        /// actual value (as the row layout does), not the value shown rounded or kept apart from it.
        /// </summary>
        [Fact]
        public void WriteCycleFillsAColumnDataArrayWithTheEntriesActualValues()
        {
            IWorkbook book = new XSSFWorkbook();
            // B2 starts at 0, so a value found beside it can only have come from the write cycle.
            book.CreateSheet("Model").CreateRow(1).CreateCell(1).SetCellValue(0.0);
            IName name = book.CreateName();
            name.NameName = "Spectrum";
            name.RefersToFormula = "Model!$B$2";
            using (FileStream fs = new FileStream(Path.Combine(_folder, "Array.xlsb"), FileMode.Create))
                book.Write(fs);
            BELLATORSiteComponent item = new BELLATORSiteComponent();
            item.MasterComponentType = "Pump";
            BELLATORSiteComponentProperty vibration = new BELLATORSiteComponentProperty();
            vibration.Type = "3";
            vibration.PropertyID = "Vibration";
            item.Properties.Add(vibration);
            BELLATORModel.SiteComponentsObj.Add(item);
            BELLATORSiteGroupPropertyQualifierValue entry = new BELLATORSiteGroupPropertyQualifierValue();
            entry.SiteComponentPropID = vibration.ID;
            entry.LookUpPropertiesID = "Amplitude";
            entry.ModeID = "1";
            entry.PropertyValue = "7.25";
            // The shown value 7.25 and the actual value 7.2513 differ, so the check can tell which
            // one the write cycle used.
            entry.ActualPropertyValue = "7.2513";
            BELLATORModel.SiteGroupPropertyQualifierValuesObj.Add(entry);
            BELLATORExecutionEngineModel arrays = new BELLATORExecutionEngineModel();
            arrays.WorkBookName = "Array.xlsb";
            BELLATORModelEngineDataArrayPropSection section = new BELLATORModelEngineDataArrayPropSection();
            section.Direction = "I";
            section.Orientation = "C";
            section.NamedRange = "Spectrum";
            // The section selects items by component type "Pump", property type "3" and master
            // property "Vibration", matching the values set on item and vibration above.
            section.ComponentTypeID = item.MasterComponentType;
            section.PropertyTypeID = vibration.Type;
            section.MasterPropertyID = vibration.PropertyID;
            section.Mode = entry.ModeID;
            // The only header, "Amplitude", matches the entry's LookUpPropertiesID, and Mode
            // matches its ModeID "1"; together with the property ID these pick the entry.
            section.Headers = new ArrayList { entry.LookUpPropertiesID };
            // One header by one plant item gives a 1 by 1 data block.
            section.Data = new object[1, 1];
            arrays.DataArrayPropSections.Add(section);
            LRREEModel.EEModel.Add(arrays);
            try
            {
                BELLATORExecutionEngine engine = new BELLATORExecutionEngine(_wrapper, new Valnoria.LightRidge.Options.BELLATOROptions(), new RunControlSet());
                engine.CheckPET = false;
                Assert.True(engine.OpenAllWorkBooks());
                // The write cycle is called on its own, without a read cycle, so C2 can only come
                // from the write.
                engine.internalExecuteWriteCycle();
                // The column layout puts the array beside its named cell.
                Assert.Equal("7.2513", _wrapper.GetDataFromCell("Array.xlsb", "Model!C2"));
            }
            finally
            {
                LRREEModel.EEModel.Remove(arrays);
                BELLATORModel.SiteGroupPropertyQualifierValuesObj.Remove(entry);
                BELLATORModel.SiteComponentsObj.Remove(item);
            }
        }

        /// <summary>
        /// A model's equipment collection and the equipment property collection give back their own
        /// items by index, and their changes as a collection of their own kind.
        /// </summary>
        [Fact]
        public void TheEquipmentAndEquipmentPropertyCollectionsGiveTheirOwnItemsByIndex()
        {
            BELLATORExecutionEngineModelEquipment equipment = new BELLATORExecutionEngineModelEquipment();
            _model.ModelEquipments.Add(equipment);
            // Assert.Same shows the indexer returns the object that was added, not a copy.
            Assert.Same(equipment, _model.ModelEquipments[0]);
            // After an Add, GetChanges returns a collection rather than null.
            Assert.NotNull(_model.ModelEquipments.GetChanges());

            BELLATORExecutionEngineModelEquipmentProperties properties = new BELLATORExecutionEngineModelEquipmentProperties();
            BELLATORExecutionEngineModelEquipmentProperty property = new BELLATORExecutionEngineModelEquipmentProperty();
            properties.Add(property);
            Assert.Same(property, properties[0]);
            Assert.NotNull(properties.GetChanges());
        }
    }
}

namespace Valnoria.Tests
{
    /// <summary>
    /// A run through an engine model registered as the README says (003's model.sql) over P-101
    /// (PEAdvisorWithAPlantItem): the model's load, as at a login with "Reset named ranges", reads
    /// the workbook's names, the run's write cycle puts P-101's Flow into B2, and the read cycle
    /// brings B3 = 2*B2, worked out anew, back for P-101's Head.
    /// </summary>
    public class EngineModelRunTests : IClassFixture<PEAdvisorWithAPlantItem>
    {
        /// <summary>
        /// The logged-in session comes from the class fixture. xUnit builds one
        /// PEAdvisorWithAPlantItem for the whole class and passes it to each test.
        /// </summary>
        private readonly LoggedInPEAdvisor _pe;

        public EngineModelRunTests(PEAdvisorWithAPlantItem model)
        {
            _pe = model.PE;
        }

        /// <summary>
        /// Adds the item, commits only the collection's pending changes through the session's
        /// DBManager, then refreshes the collection so it matches what was stored.
        /// </summary>
        private void Commit(Valnoria.BusinessObjects.CustomCollection collection, Valnoria.BusinessObjects.BaseObject item)
        {
            collection.Add(item);
            _pe.App.DBManagerObj.CommitCollection(collection.GetChanges());
            collection.RefreshCollection();
        }

        [Fact]
        public void ARunThroughTheRegisteredModelPutsFlowInAndBringsTheWorkedOutHeadBack()
        {
            // The fixture's item must have a property named Flow, and the last match wins; with
            // none, flow stays null and the next lines throw.
            BELLATORSiteComponentProperty flow = null;
            foreach (BELLATORSiteComponentProperty p in BELLATORModel.SiteComponentPropertiesObj)
                if (p.Name == "Flow") flow = p;
            var head = new BELLATORSiteComponentProperty();
            head.Name = "Head";
            head.ComponentID = flow.ComponentID;
            head.Type = flow.Type;
            // On the property ModeID is a flag, while its values carry the mode as text ("1"
            // below).
            head.ModeID = true;
            Commit(BELLATORModel.SiteComponentPropertiesObj, head);
            var value = new BELLATORSiteComponentPropertyValue();
            // The value is committed after Head itself because it refers to head.ID.
            value.SiteComponentPropertyID = head.ID;
            value.ModeID = "1";
            value.Direction = "2";
            Commit(BELLATORModel.PropertyValuesObj, value);
            // Reloads the static model from the database so Head and its value are in the lists
            // the engine reads.
            Assert.True(BELLATORModel.Initialize(_pe.App.DBManagerObj));

            // The engine workbook: B2 Flow's input, B3 = 2*B2 (its cached value 0) Head's output.
            string folder = Path.Combine(Path.GetTempPath(), "model-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            IWorkbook book = new XSSFWorkbook();
            ISheet sheet = book.CreateSheet("Model");
            sheet.CreateRow(1).CreateCell(1).SetCellValue(0.0);
            // B3 is saved holding 0, so a read of 25 can only come from working it out again after
            // B2 is written.
            sheet.CreateRow(2).CreateCell(1).SetCellFormula("2*B2");
            foreach (string[] cell in new[] { new[] { "I", flow.ID, "$B$2" }, new[] { "O", head.ID, "$B$3" } })
            {
                IName name = book.CreateName();
                // Worked example: direction "I" and a flow ID "ab-cd" give
                // "__CELLREF.1.I.x.M1.ab_cd". Hyphens are swapped for underscores because defined
                // names may not contain them.
                name.NameName = "__CELLREF.1." + cell[0] + ".x.M1." + cell[1].Replace("-", "_");
                name.RefersToFormula = "Model!" + cell[2];
            }
            using (FileStream fs = new FileStream(Path.Combine(folder, "Pump.xlsb"), FileMode.Create))
                book.Write(fs);
            string connection = _pe.App.DBManagerObj.DataAdapterObj.GetConnectionString();
            // The script's @ parameters receive the folder, model ID "1", name, workbook and
            // sheet, registering Pump.xlsb as model 1.
            PEAdvisorStartTests.RunScriptOnce(connection, Path.Combine(_pe.Server.Root, "003_ValnoriaDatabase", "schema", "model.sql"), "Models",
                "@ModelFolder", folder, "@ModelID", "1", "@ModelName", "Pump", "@WorkBookName", "Pump.xlsb", "@WorkSheetName", "Model");
            var excel = new SymExcelWrapper(folder);
            try
            {
                // Removes any *.temp files in the startup folder so the load below finds none; the
                // finally block removes them again after the run.
                foreach (string cache in Directory.GetFiles(System.Windows.Forms.Application.StartupPath, "*.temp")) File.Delete(cache);
                LRREEModel.Initialize(_pe.App.DBManagerObj, excel);
                // Exactly one loaded model must have ID "1", the one the script registered.
                BELLATORExecutionEngineModel model = Assert.Single(LRREEModel.EEModel.Cast<BELLATORExecutionEngineModel>(), m => m.ID == "1");
                // Only the "I" name, for Flow, counts as an input range; Head's "O" name is not
                // among these keys.
                Assert.Single(model.InputCellRanges.Keys);

                var engine = new BELLATORExecutionEngine(excel, _pe.App.GetOptions(), _pe.App.ActiveRunControlSet);
                engine.internalExecuteWriteCycle();
                ArrayList transfers, grouped;
                engine.internalExecuteReadCycle(out transfers, out grouped);
                // Flow's value on the fixture's item is 12.5, so B2 reads "12.5" and B3 = 2 × 12.5
                // = 25 comes back as Head's mode "1" value.
                Assert.Equal("12.5", excel.GetDataFromCell("Pump.xlsb", "Model!B2"));
                PropertyValueTransfer pvt = Assert.Single(transfers.Cast<PropertyValueTransfer>());
                Assert.Equal(value.ID, pvt.PropValueID);
                Assert.Equal("25", pvt.PropertyValue);
            }
            finally
            {
                excel.Terminate();
                // ToArray takes a snapshot first; removing from EEModel while the Where query is
                // still enumerating it would change the list mid-enumeration.
                foreach (BELLATORExecutionEngineModel m in LRREEModel.EEModel.Cast<BELLATORExecutionEngineModel>().Where(m => m.ID == "1").ToArray()) LRREEModel.EEModel.Remove(m);
                foreach (string cache in Directory.GetFiles(System.Windows.Forms.Application.StartupPath, "*.temp")) File.Delete(cache);
                using (var sql = new System.Data.SqlClient.SqlConnection(connection))
                {
                    sql.Open();
                    // Models and the configuration table are emptied whole, while only the one
                    // value and the Head property are deleted by their IDs, which are passed as
                    // parameters.
                    var delete = new System.Data.SqlClient.SqlCommand("DELETE FROM [Models]; DELETE FROM [BELLATORModelConfigurations]; " +
                        "DELETE FROM [SiteComponentPropertyValue] WHERE [ID] = @value; DELETE FROM [SiteComponentProperties] WHERE [SiteComponentPropID] = @head", sql);
                    delete.Parameters.AddWithValue("@value", value.ID);
                    delete.Parameters.AddWithValue("@head", head.ID);
                    delete.ExecuteNonQuery();
                }
                Directory.Delete(folder, true);
                // Reloads the model so later tests in the class see it without Head.
                BELLATORModel.Initialize(_pe.App.DBManagerObj);
            }
        }
    }
}
