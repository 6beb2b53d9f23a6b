/*
 * Holds BELLATORFormulaParam items and keeps three lookup dictionaries filled as each item is
 * added: params grouped by FormulaID, params grouped by FormulaOverrideID, and one param per ID.
 * The ItemAdded handler hooked in the constructor does all the indexing. The filter and ID lookups
 * read from these dictionaries, while GetParamByParamName walks the items in order. Items are
 * indexed by their values at the moment they are added, so changing FormulaID, FormulaOverrideID
 * or ID afterwards does not move them between entries.
 */
#region Using directives
using System;
using System.Collections.Generic;
using Valnoria.BusinessObjects;
#endregion


namespace Valnoria.LightRidge.BusinessObjects
{
    public class BELLATORFormulaParams : CustomCollection
    {
        /// <summary>
        /// These indexes are public and mutable. Each list holds a given param at most once,
        /// checked with List.Contains.
        /// </summary>
        public Dictionary<string, List<BELLATORFormulaParam>> FormulaParamsByFormula =
            new Dictionary<string,List<BELLATORFormulaParam>>();

        public Dictionary<string, BELLATORFormulaParam> FormulaParamByParamID =
            new Dictionary<string, BELLATORFormulaParam>();

        public Dictionary<string, List<BELLATORFormulaParam>> FormulaParamsByOverrideFormula =
           new Dictionary<string, List<BELLATORFormulaParam>>();


        

        public BELLATORFormulaParams()
        {
            base.ItemType = typeof(BELLATORFormulaParam);
            ItemAdded +=new EventHandler(BELLATORFormulaParams_ItemAdded);
        }

        /// <summary>
        /// Receives the added item as sender. A param with a null or empty FormulaID or
        /// FormulaOverrideID is left out of that index. A later param whose ID is already indexed
        /// is ignored, so the first one added keeps that key.
        /// </summary>
        void BELLATORFormulaParams_ItemAdded(object sender, EventArgs e)
        {
            BELLATORFormulaParam bellatorFPItem = sender as BELLATORFormulaParam; 
            if (bellatorFPItem.FormulaID != null &&  bellatorFPItem.FormulaID != "")
            {
                if (FormulaParamsByFormula.ContainsKey(bellatorFPItem.FormulaID))
                {
                    List<BELLATORFormulaParam> formulaParams = FormulaParamsByFormula[bellatorFPItem.FormulaID];
                    if (!formulaParams.Contains(bellatorFPItem))
                    formulaParams.Add(bellatorFPItem);
                }
                else
                {
                    List<BELLATORFormulaParam> newFormulaParams = new List<BELLATORFormulaParam>();
                    newFormulaParams.Add(bellatorFPItem);
                    FormulaParamsByFormula.Add(bellatorFPItem.FormulaID, newFormulaParams);
                }
            }

            if (bellatorFPItem.FormulaOverrideID != null && bellatorFPItem.FormulaOverrideID != "")
            {
                if (FormulaParamsByOverrideFormula.ContainsKey(bellatorFPItem.FormulaOverrideID))
                {
                    List<BELLATORFormulaParam> formulaParams = FormulaParamsByOverrideFormula[bellatorFPItem.FormulaOverrideID];
                    if (!formulaParams.Contains(bellatorFPItem))
                        formulaParams.Add(bellatorFPItem);
                }
                else
                {
                    List<BELLATORFormulaParam> newFormulaParams = new List<BELLATORFormulaParam>();
                    newFormulaParams.Add(bellatorFPItem);
                    FormulaParamsByOverrideFormula.Add(bellatorFPItem.FormulaOverrideID, newFormulaParams);
                }
            }
            if (bellatorFPItem.ID != null && bellatorFPItem.ID != "")
            {
                if (!FormulaParamByParamID.ContainsKey(bellatorFPItem.ID))
                {
                    FormulaParamByParamID.Add(bellatorFPItem.ID, bellatorFPItem);
                }
            }
        }

        public new BELLATORFormulaParam this[int index]
        {
            get { return (BELLATORFormulaParam)base[index]; }
            set { base[index] = value; }
        }

        public new BELLATORFormulaParams GetChanges()
        {
            return (BELLATORFormulaParams)base.GetChanges();
        }

        /// <summary>
        /// Builds a new collection from the override index. Adding to it runs the new collection's
        /// own ItemAdded, so the result gets its own indexes. An unknown ID yields an empty
        /// collection, and a null ID makes ContainsKey throw ArgumentNullException.
        /// </summary>
        public BELLATORFormulaParams FilterFormulasByOverrideFormulaID(string overrideFormulaID)
        {
            BELLATORFormulaParams bellatorFormulaParams = new BELLATORFormulaParams();
            if (FormulaParamsByOverrideFormula.ContainsKey(overrideFormulaID))
            {
                List<BELLATORFormulaParam> formulaParams=FormulaParamsByOverrideFormula[overrideFormulaID];
                foreach (BELLATORFormulaParam bellatorFormulaParam in formulaParams)
                {
                     bellatorFormulaParams.Add(bellatorFormulaParam);      
                }            
            }
            return bellatorFormulaParams;

        }

        /// <summary>
        /// Works like the override filter but uses the FormulaID index.
        /// </summary>
        public BELLATORFormulaParams FilterFormulasByFormulaID(string formulaID)
        {
            BELLATORFormulaParams bellatorFormulaParams = new BELLATORFormulaParams();
            if (FormulaParamsByFormula.ContainsKey(formulaID))
            {
                List<BELLATORFormulaParam> formulaParams = FormulaParamsByFormula[formulaID];
                foreach (BELLATORFormulaParam bellatorFormulaParam in formulaParams)
                {
                    bellatorFormulaParams.Add(bellatorFormulaParam);
                }
            }
            return bellatorFormulaParams;
        }

        public BELLATORFormulaParam GetParamByParamName(string paramName)
        {
            System.Collections.IEnumerator enumerator = this.GetEnumerator();

            while (enumerator.MoveNext() == true)
            {
                BELLATORFormulaParam currentParam = enumerator.Current as BELLATORFormulaParam;
                // Only the argument is upper-cased, so a stored ParamName must already be upper
                // case to match: "flow" finds a param named "FLOW" but never one named "Flow". The
                // first match in enumeration order is returned, and paramName must not be null.
                if (currentParam.ParamName == paramName.ToUpper())
                    return currentParam;
            }
            return null;
        }
        public BELLATORFormulaParam GetParamByParamID(string paramID)
        {
            // Returns null for an unknown ID; a null ID makes ContainsKey throw.
            if (FormulaParamByParamID.ContainsKey(paramID))
                return FormulaParamByParamID[paramID];
            return null;
        }
    }
}
