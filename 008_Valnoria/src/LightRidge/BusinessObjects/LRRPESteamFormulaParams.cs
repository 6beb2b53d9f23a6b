/*
 * Holds LRRPESteamFormulaParam items and offers linear searches over them. Filtering by formula ID
 * returns a new collection. The lookups by parameter name or by ID return the first match in
 * enumeration order, or null.
 */
using System;
using Valnoria.BusinessObjects;

namespace Valnoria.LightRidge.BusinessObjects
{
    public class LRRPESteamFormulaParams : CustomCollection
    {
        public LRRPESteamFormulaParams()
        {
            this.ItemType = typeof(LRRPESteamFormulaParam);
        }

        public LRRPESteamFormulaParam this[int index]
        {
            get { return (LRRPESteamFormulaParam)base[index]; }
            set { base[index] = value; }
        }

        public LRRPESteamFormulaParams GetChanges()
        {
            return (LRRPESteamFormulaParams)base.GetChanges();
        }

        /// <summary>
        /// This method gives the LRRPESteamFormulaParams belong to a
        /// particuler Formula ID
        /// </summary>
        public LRRPESteamFormulaParams FilterPESteamFormulasByFormulaID(string formulaID)
        {
            LRRPESteamFormulaParams steamFormulaParams = new LRRPESteamFormulaParams();

            foreach (LRRPESteamFormulaParam obj in this)
            {
                if (obj.FormulaID == formulaID)
                    steamFormulaParams.Add(obj);
            }
            return steamFormulaParams;
        }

        public LRRPESteamFormulaParam GetParamByParamName(string paramName)
        {
            foreach (LRRPESteamFormulaParam obj in this)
            {
                // The argument is upper-cased but the stored name is not, so "temp" finds a stored
                // "TEMP" but not "Temp". A null paramName throws NullReferenceException once the
                // collection holds an item.
                if (obj.ParamName == paramName.ToUpper())
                    return obj;
            }

            return null;
        }

        public LRRPESteamFormulaParam GetParamByParamID(string paramID)
        {
            foreach (LRRPESteamFormulaParam obj in this)
            {
                // This is an exact, case-sensitive comparison, and the first of any duplicate IDs
                // wins.
                if (obj.ID == paramID)
                    return obj;
            }

            return null;
        }
    }
}
