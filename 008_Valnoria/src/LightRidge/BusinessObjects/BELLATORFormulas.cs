/*
 * Holds BELLATORFormula items with two indexes kept up to date by the ItemAdded handler.
 * _formulaHash maps each ID to its formula, and _formulaDictionary maps each SourcePropertyID to
 * the list of formulas that use it. GetFormulaObjFromID and the one-argument
 * FilterFormulasBySourcePropertyID read these indexes. The other filters scan every item and add
 * matches to a new BELLATORFormulas, which indexes them again as they arrive. The pre and post
 * filters split formulas on whether their source collection is the BELLATORHistData type name,
 * then on PreCalc or PostCalc.
 */
#region Using directives
using System;
using System.Collections.Generic;
using Valnoria.BusinessObjects;

#endregion

namespace Valnoria.LightRidge.BusinessObjects
{
    public class BELLATORFormulas : CustomCollection
    {
        /// <summary>
        /// Keyed by formula ID; the first formula added with a given ID keeps that key.
        /// </summary>
        private Dictionary<string, BELLATORFormula> _formulaHash;

        private FormulasDictionary _formulaDictionary = null;


        public BELLATORFormulas()
            : base()
        {
            base.ItemType = typeof(BELLATORFormula);
            _formulaHash = new Dictionary<string, BELLATORFormula>();
            _formulaDictionary = new FormulasDictionary();
            ItemAdded += new EventHandler(BELLATORFormulas_ItemAdded);
        }

        public new BELLATORFormula this[int index]
        {
            get { return (BELLATORFormula)base[index]; }
            set { base[index] = value; }
        }

        public new BELLATORFormulas GetChanges()
        {
            return (BELLATORFormulas)base.GetChanges();
        }

        public BELLATORFormula GetFormulaObjFromID(string ID)
        {
            // A null ID returns null before ContainsKey, which would otherwise throw.
            if (ID != null && _formulaHash.ContainsKey(ID))
                return _formulaHash[ID];
            return null;
        }

        public BELLATORFormulas FilterFormulasByPreCalc()
        {
            BELLATORFormulas filteredFormulas = new BELLATORFormulas();
            System.Collections.IEnumerator enumerator = this.GetEnumerator();
            while (enumerator.MoveNext())
            {
                BELLATORFormula bellatorFormula = enumerator.Current as BELLATORFormula;
                String sSourceCollectionName = bellatorFormula.SourceCollectionName == null ? "" : bellatorFormula.SourceCollectionName;
                // Formulas whose source collection is BELLATORHistData belong to the extraction phase,
                // so they are left out here. The match compares against the full type name, for
                // example "Valnoria.LightRidge.BusinessObjects.BELLATORHistData", after trimming.
                if (sSourceCollectionName.Trim() == typeof(BELLATORHistData).ToString())
                    continue;
                if (bellatorFormula.PreCalc)
                    filteredFormulas.Add(bellatorFormula);
            }
            return filteredFormulas;
        }

        public BELLATORFormulas FilterFormulasByPreExtraction()
        {
            BELLATORFormulas filteredFormulas = new BELLATORFormulas();
            System.Collections.IEnumerator enumerator = this.GetEnumerator();
            while (enumerator.MoveNext())
            {
                BELLATORFormula bellatorFormula = enumerator.Current as BELLATORFormula;

                String sSourceCollectionName = bellatorFormula.SourceCollectionName == null ? "" : bellatorFormula.SourceCollectionName;
                // This is the reverse of the precalc filter: only BELLATORHistData formulas with
                // PreCalc set are kept.
                if (sSourceCollectionName.Trim() != typeof(BELLATORHistData).ToString())
                    continue;
                if (bellatorFormula.PreCalc)
                    filteredFormulas.Add(bellatorFormula);
            }
            return filteredFormulas;
        }

        public BELLATORFormulas FilterFormulasByPostCalc()
        {
            BELLATORFormulas filteredFormulas = new BELLATORFormulas();
            System.Collections.IEnumerator enumerator = this.GetEnumerator();
            while (enumerator.MoveNext())
            {
                BELLATORFormula bellatorFormula = enumerator.Current as BELLATORFormula;
                String sSourceCollectionName = bellatorFormula.SourceCollectionName == null ? "" : bellatorFormula.SourceCollectionName;
                if (sSourceCollectionName.Trim() == typeof(BELLATORHistData).ToString())
                    continue;
                // Mirrors the pre-calc filter: BELLATORHistData formulas are skipped, and the rest
                // are kept when PostCalc is set.
                if (bellatorFormula.PostCalc)
                    filteredFormulas.Add(bellatorFormula);
            }
            return filteredFormulas;
        }

        public BELLATORFormulas FilterFormulasByPostExtraction()
        {
            BELLATORFormulas filteredFormulas = new BELLATORFormulas();
            System.Collections.IEnumerator enumerator = this.GetEnumerator();

            while (enumerator.MoveNext())
            {
                BELLATORFormula bellatorFormula = enumerator.Current as BELLATORFormula;

                String sSourceCollectionName = bellatorFormula.SourceCollectionName == null ? "" : bellatorFormula.SourceCollectionName;
                // Only BELLATORHistData formulas with PostCalc set are kept, the post counterpart
                // of FilterFormulasByPreExtraction.
                if (sSourceCollectionName.Trim() != typeof(BELLATORHistData).ToString())
                    continue;
                if (bellatorFormula.PostCalc)
                    filteredFormulas.Add(bellatorFormula);
            }
            return filteredFormulas;
        }

        public BELLATORFormulas FilterFormulasBySourcePropertyID(string sSourcePropertyID)
        {
            List<BELLATORFormula> bellatorFormulas = null;


            // Uses the source-property index instead of scanning. Get returns null for a null or
            // unknown ID, which produces an empty result.
            bellatorFormulas = _formulaDictionary.Get(sSourcePropertyID);

            BELLATORFormulas returnFormulas = new BELLATORFormulas();
            if (bellatorFormulas != null && bellatorFormulas.Count > 0)
            {
                System.Collections.IEnumerator enumerator = (System.Collections.IEnumerator)bellatorFormulas.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    returnFormulas.Add(enumerator.Current);
                }
            }

            return returnFormulas;
        }

        /// <summary>
        /// Scans all items and requires all three IDs to match exactly. A formula's null values
        /// compare as "", so passing "" for the lookup IDs selects formulas that have none, while a
        /// null argument matches nothing.
        /// </summary>
        public BELLATORFormulas FilterFormulasBySourcePropertyID(string sSourcePropertyID, string sSourceLookUpPropertyID, string sSourceLookUpQualifierID)
        {
            BELLATORFormulas filteredFormulas = new BELLATORFormulas();
            System.Collections.IEnumerator enumerator = this.GetEnumerator();
            while (enumerator.MoveNext())
            {
                BELLATORFormula bellatorFormula = enumerator.Current as BELLATORFormula;
                String sSourcePropID = bellatorFormula.SourcePropertyID == null ? "" : bellatorFormula.SourcePropertyID.ToString();
                String sSourceLookUPPropID = bellatorFormula.SourceLookUpPropertyID == null ? "" : bellatorFormula.SourceLookUpPropertyID.ToString();
                String sSourceLookUPQualifierID = bellatorFormula.SourceLookUpQualifierID == null ? "" : bellatorFormula.SourceLookUpQualifierID.ToString();

                if (sSourcePropID == sSourcePropertyID && sSourceLookUPPropID == sSourceLookUpPropertyID && sSourceLookUPQualifierID == sSourceLookUpQualifierID)
                    filteredFormulas.Add(bellatorFormula);
            }
            return filteredFormulas;
        }

        public BELLATORFormulas FilterFormulasBySourceCollectionName(string sSourceCollectionName)
        {
            BELLATORFormulas filteredFormulas = new BELLATORFormulas();
            System.Collections.IEnumerator enumerator = this.GetEnumerator();
            while (enumerator.MoveNext())
            {
                BELLATORFormula bellatorFormula = enumerator.Current as BELLATORFormula;
                String sSourceCollectionNameLocal = bellatorFormula.SourceCollectionName == null ? "" : bellatorFormula.SourceCollectionName.ToString();
                // UseExpression is set to false on every formula scanned, not only on matches, so
                // calling this filter changes the items in this collection.
                bellatorFormula.UseExpression = false;
                // Both sides are trimmed and compared case-sensitively; a null
                // sSourceCollectionName makes Trim throw NullReferenceException.
                if (sSourceCollectionNameLocal.Trim() == sSourceCollectionName.Trim())
                    filteredFormulas.Add(bellatorFormula);
            }
            return filteredFormulas;
        }

        public BELLATORFormulas FilterFormulasByModeID(string sModeID)
        {
            BELLATORFormulas filteredFormulas = new BELLATORFormulas();
            System.Collections.IEnumerator enumerator = this.GetEnumerator();
            while (enumerator.MoveNext())
            {
                BELLATORFormula bellatorFormula = enumerator.Current as BELLATORFormula;
                String sModeIDLocal = bellatorFormula.ModeID == null ? "" : bellatorFormula.ModeID.ToString();
                // A formula with a null ModeID matches only when sModeID is "".
                if (sModeIDLocal == sModeID)
                    filteredFormulas.Add(bellatorFormula);
            }
            return filteredFormulas;
        }

        public override void ClearCache()
        {
            base.ClearCache();
            // Both the ID index and the source-property index are cleared.
            if (_formulaHash != null)
                _formulaHash.Clear();
            if (_formulaDictionary != null)
                _formulaDictionary.Clear();
        }

        private void BELLATORFormulas_ItemAdded(object sender, EventArgs e)
        {
            BELLATORFormula bellatorFormula = sender as BELLATORFormula;
            // Only a null ID is skipped. An empty string is indexed like any other key, and a
            // repeated ID keeps the first formula.
            if ((bellatorFormula.ID != null) && !_formulaHash.ContainsKey(bellatorFormula.ID))
                _formulaHash.Add(bellatorFormula.ID, bellatorFormula);
            // Formulas with a null or empty SourcePropertyID are kept out of the source index.
            if ((bellatorFormula.SourcePropertyID != null) && bellatorFormula.SourcePropertyID != string.Empty)
                _formulaDictionary.Add(bellatorFormula.SourcePropertyID, bellatorFormula);
        }
    }
    /// <summary>
    /// Maps a source property ID to a list of formulas with no duplicates. Its Add overload takes a
    /// single formula and creates the list the first time a key is used.
    /// </summary>
    public class FormulasDictionary : Dictionary<string, List<BELLATORFormula>>
    {
        public FormulasDictionary()
            : base()
        {

        }

        public void Add(string sourcePropID, BELLATORFormula bellatorFormula)
        {
            List<BELLATORFormula> localList = null;
            if (!ContainsKey(sourcePropID))
            {
                localList = new List<BELLATORFormula>();
                // For a new key with a null formula nothing is stored, so no empty list is created
                // for that key.
                if (bellatorFormula != null && !localList.Contains(bellatorFormula))
                {
                    localList.Add(bellatorFormula);
                    base.Add(sourcePropID, localList);

                }
            }
            else
            {
                localList = this[sourcePropID];
                if (bellatorFormula != null && !localList.Contains(bellatorFormula))
                    localList.Add(bellatorFormula);
            }
        }

        public List<BELLATORFormula> Get(string sourcePropID)
        {

            // A null key returns null before ContainsKey, which would otherwise throw.
            if (sourcePropID != null && ContainsKey(sourcePropID))
                return this[sourcePropID];

            return null;
        }
    }
}
