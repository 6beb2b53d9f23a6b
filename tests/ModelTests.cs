/*
 * Tests model collections that index their rows as they are added and must build those indexes
 * afresh after a reload. The collections covered are the unit of measure cross references, the EVV
 * dictionary and the formula collections. The file also tests the mapping attributes read by
 * GetObjectInfo and the ordering given by FunctionComparer. The reload tests follow the order
 * Clear, ClearCache, then Add, so entries left over from an earlier fill would show up as extra or
 * wrong lookups.
 */
using System.Collections;
using System.Collections.Generic;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects.TypeEditors;
using Xunit;

namespace Valnoria.Tests
{
    public class ModelTests
    {
        /// <summary>
        /// Builds one cross-reference row. The multiplier is held as a string, which is also how
        /// the lookups return it.
        /// </summary>
        private static LRRUOMTypeXRef XRef(string type, string uom, string multiplier)
        {
            var x = new LRRUOMTypeXRef();
            x.UOMType = type;
            x.UOM = uom;
            x.Multiplier = multiplier;
            return x;
        }

        [Fact]
        public void UomCrossReferencesAreIndexedByTypeAndByUomAsTheyAreAdded()
        {
            var xrefs = new LRRUOMTypeXRefs();
            xrefs.Add(XRef("PRESSURE", "BAR", "1"));
            xrefs.Add(XRef("PRESSURE", "PSI", "14.5038"));
            xrefs.Add(XRef("TEMPERATURE", "DEGC", "1"));

            // A type's units come back in the order they were added. A unit maps back to its type,
            // and a multiplier is looked up by unit and type together.
            Assert.Equal(new List<string> { "BAR", "PSI" }, xrefs.GetUOMIDsFromUOMTypeID("PRESSURE"));
            Assert.Equal("TEMPERATURE", xrefs.GetUOMTypeIDFromUOMID("DEGC"));
            Assert.Equal("14.5038", xrefs.GetMultiplierForUOMID("PSI", "PRESSURE"));
            Assert.Equal(2, xrefs.getUOMsForUOMType("PRESSURE").Count);
        }

        [Fact]
        public void UomCrossReferenceLookupsKeepTheFirstTypeAndTheLastMultiplier()
        {
            var xrefs = new LRRUOMTypeXRefs();
            // BAR is added under PRESSURE, then STRESS, then PRESSURE again with a different
            // multiplier. The type lookup is expected to keep PRESSURE, the unit list to hold BAR
            // once, and the multiplier to be the later 100000.
            xrefs.Add(XRef("PRESSURE", "BAR", "1"));
            xrefs.Add(XRef("STRESS", "BAR", "1"));
            xrefs.Add(XRef("PRESSURE", "BAR", "100000"));
            // A row with a null type is added, and the lookups below must still work.
            xrefs.Add(XRef(null, "KPA", "1"));

            Assert.Equal("PRESSURE", xrefs.GetUOMTypeIDFromUOMID("BAR"));
            Assert.Equal(new List<string> { "BAR" }, xrefs.GetUOMIDsFromUOMTypeID("PRESSURE"));
            Assert.Equal("100000", xrefs.GetMultiplierForUOMID("BAR", "PRESSURE"));
            // A unit asked for under a type it never had gives an empty string. An empty unit or a
            // null type gives null instead.
            Assert.Equal("", xrefs.GetMultiplierForUOMID("BAR", "FLOW"));
            Assert.Null(xrefs.GetUOMTypeIDFromUOMID(""));
            Assert.Null(xrefs.GetUOMIDsFromUOMTypeID(null));
        }

        [Fact]
        public void ObjectInfoListsTheForeignKeysAModelObjectIsMappedWith()
        {
            Dictionary<string, SymForeignKeyFieldAttribute> foreignKeys;
            Dictionary<string, SymChildDataAttribute> childTables;
            // The attributes declared on the type's members are read by reflection, and both
            // dictionaries are returned through out parameters.
            BELLATORBusinessObjectUtilities.GetObjectInfo(typeof(LRRUOMTypeXRef), out foreignKeys, out childTables);

            // The keys are compared as an ordered array, so the order UOM then UOMType is part of
            // what is expected.
            Assert.Equal(new[] { "UOM", "UOMType" }, new List<string>(foreignKeys.Keys).ToArray());
            Assert.Equal(typeof(LRRUOMs), foreignKeys["UOM"].CollectionType);
            Assert.Equal(typeof(LRRUOMTypes), foreignKeys["UOMType"].CollectionType);
            Assert.Empty(childTables);
        }

        [Fact]
        public void EvvDictionaryGroupsValuesByUomTypeAndIgnoresAnEmptyFirstPair()
        {
            var evvs = new EVVDictionary();
            // A pair of nulls as the first entry for a type leaves the type absent, so Get returns
            // null rather than an empty list.
            evvs.Add("PRESSURE", null, null);
            Assert.Null(evvs.Get("PRESSURE"));

            evvs.Add("PRESSURE", "E1", "1.5");
            evvs.Add("PRESSURE", "E2", "3.0");
            ArrayList list = evvs.Get("PRESSURE");
            Assert.Equal(2, list.Count);
            // Entries keep the order they were added in, so index 1 holds E2 with its value.
            Assert.Equal("E2", ((EVVsObject)list[1]).EVVID);
            Assert.Equal("3.0", ((EVVsObject)list[1]).EVVValue);
        }

        [Fact]
        public void FunctionComparerOrdersOperationsAsTheyStandInTheExpression()
        {
            var ops = new ArrayList();
            // The start indices are given out of order: 12, 3, 7.
            foreach (int start in new[] { 12, 3, 7 })
            {
                var op = new LogicalOperationProperties();
                op.StartIndex = start;
                ops.Add(op);
            }
            // The comparer is expected to order by StartIndex ascending, giving 3, 7, 12.
            ops.Sort(new FunctionComparer());
            var order = new List<int>();
            foreach (LogicalOperationProperties op in ops)
                order.Add(op.StartIndex);
            Assert.Equal(new[] { 3, 7, 12 }, order.ToArray());
        }

        /// <summary>
        /// A formula collection filled again as DBManager.PopulateCollection does (Clear, ClearCache,
        /// the rows added anew) lists a source property's formulas once, as now loaded, and not
        /// those of the earlier load; likewise the PE steam formulas.
        /// </summary>
        [Fact]
        public void FormulasFilledAgainListOnlyTheNewLoadBySourceProperty()
        {
            var formulas = new BELLATORFormulas();
            var steam = new LRRPESteamFormulas();
            // The fill runs twice. On the second pass, the first load's formula must be absent
            // from each filter.
            for (int load = 0; load < 2; load++)
            {
                formulas.Clear();
                formulas.RefreshCollection();
                formulas.ClearCache();
                var formula = new BELLATORFormula();
                formula.SourcePropertyID = "flow";
                formulas.Add(formula);
                steam.Clear();
                steam.RefreshCollection();
                steam.ClearCache();
                var steamFormula = new LRRPESteamFormula();
                steamFormula.SourcePropertyID = "flow";
                steam.Add(steamFormula);
                // Assert.Single fails if the earlier formula is still listed, and Assert.Same
                // checks that the one listed is the formula just added.
                Assert.Same(formula, Assert.Single(formulas.FilterFormulasBySourcePropertyID("flow")));
                Assert.Same(steamFormula, Assert.Single(steam.FilterPESteamFormulasBySourcePropertyID("flow")));
            }
        }

        /// <summary>
        /// Reloading the cross references (PopulateCollection clears the list and its cache, then
        /// adds the rows again, as the model's load does) indexes a unit by its new type.
        /// </summary>
        [Fact]
        public void ReloadedUomCrossReferencesGiveAUnitsNewType()
        {
            var xrefs = new LRRUOMTypeXRefs();
            xrefs.Add(XRef("PRESSURE", "BAR", "1"));
            xrefs.Clear();
            // Both the list and its cache are cleared, as in a reload, before the same unit comes
            // back under STRESS.
            xrefs.ClearCache();
            xrefs.Add(XRef("STRESS", "BAR", "1"));

            Assert.Equal("STRESS", xrefs.GetUOMTypeIDFromUOMID("BAR"));
            // After the reload, PRESSURE must be gone from the index entirely rather than left
            // with an empty entry.
            Assert.Null(xrefs.GetUOMIDsFromUOMTypeID("PRESSURE"));
        }
    }
}
