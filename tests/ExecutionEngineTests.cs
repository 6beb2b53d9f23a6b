using System;
using System.Collections;
using System.IO;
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
        private readonly BELLATORExecutionEngineModel _model = new BELLATORExecutionEngineModel();
        private readonly BELLATORSiteComponentProperty _prop = new BELLATORSiteComponentProperty();
        private readonly SymExcelWrapper _wrapper;

        public ExecutionEngineTests()
        {
            // A calculation workbook whose output cell is named "OutFlow".
            Directory.CreateDirectory(_folder);
            IWorkbook book = new XSSFWorkbook();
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
            _wrapper.CloseAllWorkBooks();
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void ReadCycleTransfersAnOutputCellToItsModeValueUnlessTheValueIsOverridden()
        {
            BELLATORExecutionEngine engine = new BELLATORExecutionEngine(_wrapper, null, new RunControlSet());
            Assert.True(engine.OpenAllWorkBooks());

            ArrayList transfers = new ArrayList();
            engine.ReadSingleCellValues(ref transfers);
            PropertyValueTransfer pvt = Assert.IsType<PropertyValueTransfer>(Assert.Single(transfers));
            Assert.Equal(_prop.Values[0].ID, pvt.PropValueID);
            Assert.Equal((42.5).ToString(), pvt.PropertyValue);

            // A value the user has overridden keeps its own value: no transfer is made for it.
            ((BELLATORSiteComponentPropertyValue)_prop.Values[0]).IsOverrided = true;
            transfers = new ArrayList();
            engine.ReadSingleCellValues(ref transfers);
            Assert.Empty(transfers);
        }
    }
}
