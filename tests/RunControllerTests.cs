/*
 * Tests the run controller's formula steps and its offline-historian point processing against the
 * static BELLATORModel collections. xUnit builds a new instance for each test, so the constructor
 * adds two historian tags and a pre-calc formula to the shared collections before every test, and
 * Dispose takes them out afterwards. The pre-calc test reuses that formula's parameter list in
 * formulas of its own. The unit test builds its own units and point and passes them to a private
 * method through reflection.
 */
using System;
using System.Reflection;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.PEAdvisor;
using Xunit;

namespace Valnoria.Tests
{
    public class RunControllerTests : IDisposable
    {
        private readonly BELLATORHistData _measured = new BELLATORHistData();
        private readonly BELLATORHistData _derived = new BELLATORHistData();
        private readonly BELLATORFormula _formula = new BELLATORFormula();

        public RunControllerTests()
        {
            // Two historian tags of the model: a measured one, and one derived from it by a
            // formula that the run works out before it extracts the historian data.
            _measured.HistTag = "FI-101";
            // A fresh UID per instance lets the parameter find this tag by UID, and its
            // InterfaceValue of 21 is what parameter A reads.
            _measured.HistTagUID = Guid.NewGuid().ToString();
            _measured.InterfaceValue = "21";
            _derived.HistTag = "FI-101X2";
            _derived.HistTagUID = Guid.NewGuid().ToString();
            BELLATORModel.HistDatas.Add(_measured);
            BELLATORModel.HistDatas.Add(_derived);

            BELLATORFormulaParam param = new BELLATORFormulaParam();
            param.ParamName = "A";
            param.SourceCollectioName = typeof(BELLATORHistData).ToString();
            // The parameter's source is the measured tag's UID, while the formula's own source
            // object at 352 is the derived tag, so the result lands on the derived tag.
            param.SourceOBJID = _measured.HistTagUID;
            _formula.Params = new BELLATORFormulaParams();
            _formula.Params.Add(param);
            _formula.Expression = "A * 2";
            _formula.IsFormula = true;
            _formula.PreCalc = true;
            _formula.SourceCollectionName = typeof(BELLATORHistData).ToString();
            _formula.SourceObjectID = _derived.HistTagUID;
            BELLATORModel.FormulasObj.Add(_formula);
        }

        public void Dispose()
        {
            // The model collections are static and shared by every test, so anything left in them
            // here would carry into later tests.
            BELLATORModel.FormulasObj.Remove(_formula);
            BELLATORModel.HistDatas.Remove(_measured);
            BELLATORModel.HistDatas.Remove(_derived);
        }

        [Fact]
        public void PreExtractionWorksOutTheFormulaOfADerivedTagFromTheTagsItReads()
        {
            // Traced: A = 21 from the measured tag, and 21 * 2 = 42 is written to the derived
            // tag's InterfaceValue as a string, hence the parse.
            new RunController().InitiatePreExtraction();
            Assert.Equal(42.0, double.Parse(_derived.InterfaceValue));
        }

        [Fact]
        public void PreCalcGoesOnPastAFormulaWithNoSourceCollection()
        {
            // A pre-calc formula that names no source collection, run first, and an attribute's
            // formula "A * 2" over the measured tag after it.
            var first = new BELLATORFormula();
            first.Expression = "A * 3";
            first.IsFormula = true;
            first.PreCalc = true;
            first.Priority = 1;
            // Sharing the parameter list makes A the measured tag's 21 for both formulas, so the
            // first would give 63 if it wrote anywhere.
            first.Params = _formula.Params;
            var value = new BELLATORSiteComponentPropertyValue();
            var second = new BELLATORFormula();
            second.Expression = "A * 2";
            second.IsFormula = true;
            second.PreCalc = true;
            second.Params = _formula.Params;
            second.SourceCollectionName = typeof(BELLATORSiteComponentPropertyValue).ToString();
            second.SourceObjectID = value.ID;
            BELLATORModel.PropertyValuesObj.Add(value);
            BELLATORModel.FormulasObj.Add(first);
            BELLATORModel.FormulasObj.Add(second);
            try
            {
                new RunController().InitiatePreCalc();
                // 42 is 21 * 2, so it can only come from the second formula having run after the
                // first.
                Assert.Equal(42.0, double.Parse(value.PropertyValue));
            }
            finally
            {
                // Removal in finally keeps the shared collections clean even when the assertion
                // fails.
                BELLATORModel.FormulasObj.Remove(first);
                BELLATORModel.FormulasObj.Remove(second);
                BELLATORModel.PropertyValuesObj.Remove(value);
            }
        }

        [Fact]
        public void AnHourlyUnitEndingInUpperCaseHThatIsTheModelUnitTakesTheFilteredCalibratedValue()
        {
            // A counter read in "t67H" for an attribute whose model unit is "t67": 1200 to 1500
            // over two hours is 150 an hour, and a calibration factor of 2 makes it 300.
            var tonnes = new LRRUOM { Name = "t67" };
            var perHour = new LRRUOM { Name = "t67H" };
            // The cross-reference ties a new UOM type to "t67" with a multiplier of 1, so the unit
            // lookup adds no scaling beyond the per-hour rate.
            var xref = new LRRUOMTypeXRef { UOMType = Guid.NewGuid().ToString(), UOM = tonnes.ID, Multiplier = "1" };
            BELLATORModel.ChildModel.UOMs.Add(tonnes);
            BELLATORModel.ChildModel.UOMs.Add(perHour);
            BELLATORModel.ChildModel.UOMTypeXRefs.Add(xref);
            // The value of 150 lies inside the 0 to 1000 valid range and above the on/off lower
            // limit of 5.
            var data = new BELLATORHistData { MeasType = "C", HistUnits = perHour.ID, ModelUOM = tonnes.ID, UOMTypeID = xref.UOMType,
                FilterSelection = "0", ValidRangeLowerLimit = "0", ValidRangeUpperLimit = "1000", OnOffThresholdLowerLimit = "5",
                OnOffThresholdUpperLimit = "1000", OffConditionSubstituteValue = "0", LastValidAverageValue = "0", CalibrationFactor = "2" };
            var point = new LordaVexPoint { StartTime = "03/01/2024 06:00:00", EndTime = "03/01/2024 08:00:00",
                StartOfPeriodValue = "1200", EndOfPeriodValue = "1500", SpotValue = "1500", AverageValueForPeriodEntered = "150" };
            var controller = new RunController();
            var set = new Valnoria.LightRidge.Runcontrol.RunControlSet();
            set.DataSourceType = "Offline";
            // The controller is built outside the app, so its run control set, marked as an
            // offline source, is placed in the private field before the private method is called.
            typeof(RunController).GetField("_runControlSet", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(controller, set);
            try
            {
                object[] args = { false, null, null, data, point };
                // If the private method throws, Invoke raises a TargetInvocationException that
                // wraps the original exception.
                typeof(RunController).GetMethod("ProcessHistPointsForOfflineHistorian", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(controller, args);
                Assert.Equal(300.0, double.Parse(data.InterfaceValue));
            }
            finally
            {
                // Removed in reverse order of adding, so the shared child model is left as it was.
                BELLATORModel.ChildModel.UOMTypeXRefs.Remove(xref);
                BELLATORModel.ChildModel.UOMs.Remove(perHour);
                BELLATORModel.ChildModel.UOMs.Remove(tonnes);
            }
        }
    }
}
