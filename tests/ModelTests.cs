using System.Collections;
using System.Collections.Generic;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects.TypeEditors;
using Xunit;

namespace Valnoria.Tests
{
    public class ModelTests
    {
        [Fact]
        public void UomTypeCrossReferenceListsEachUomOnceInFirstOrder()
        {
            var xref = new UOMTypeXRefDictionary();
            xref.Add("PRESSURE", "BAR");
            xref.Add("PRESSURE", "PSI");
            xref.Add("TEMPERATURE", "DEGC");
            xref.Add("PRESSURE", "BAR");

            Assert.Equal(new List<string> { "BAR", "PSI" }, xref.Get("PRESSURE"));
            Assert.Equal(new List<string> { "DEGC" }, xref.Get("TEMPERATURE"));
            Assert.Null(xref.Get("FLOW"));
            Assert.Null(xref.Get(null));
        }

        [Fact]
        public void EvvDictionaryGroupsValuesByUomTypeAndIgnoresAnEmptyFirstPair()
        {
            var evvs = new EVVDictionary();
            evvs.Add("PRESSURE", null, null);
            Assert.Null(evvs.Get("PRESSURE"));

            evvs.Add("PRESSURE", "E1", "1.5");
            evvs.Add("PRESSURE", "E2", "3.0");
            ArrayList list = evvs.Get("PRESSURE");
            Assert.Equal(2, list.Count);
            Assert.Equal("E2", ((EVVsObject)list[1]).EVVID);
            Assert.Equal("3.0", ((EVVsObject)list[1]).EVVValue);
        }

        [Fact]
        public void FunctionComparerOrdersOperationsAsTheyStandInTheExpression()
        {
            var ops = new ArrayList();
            foreach (int start in new[] { 12, 3, 7 })
            {
                var op = new LogicalOperationProperties();
                op.StartIndex = start;
                ops.Add(op);
            }
            ops.Sort(new FunctionComparer());
            Assert.Equal(new[] { 3, 7, 12 }, new[] { ((LogicalOperationProperties)ops[0]).StartIndex, ((LogicalOperationProperties)ops[1]).StartIndex, ((LogicalOperationProperties)ops[2]).StartIndex });
        }
    }
}
