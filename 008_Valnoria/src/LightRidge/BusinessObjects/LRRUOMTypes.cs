/*
 * Keeps the UOM type records in a collection and indexes them by UOMTypeID as each one is added.
 * The first object added for an ID is the one kept. GetUOMTypeObjectFromID reads that index,
 * GetUOMTypesOfTypeEvvs filters the list by IsEVV, and ClearCache empties the index with the base
 * cache.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Valnoria.BusinessObjects;
using Valnoria.Globals.Enums;

#pragma warning disable 1591

namespace Valnoria.LightRidge.BusinessObjects
{
    public class LRRUOMTypes : CustomCollection
    {
        public Dictionary<string, LRRUOMType> uomtypHash = new Dictionary<string, LRRUOMType>();
        public LRRUOMTypes()
        {
            ItemType = typeof(LRRUOMType);
            this.ItemAdded += new EventHandler(LRRUOMTypes_ItemAdded);
        }
        public LRRUOMType this[int index]
        {
            get { return (LRRUOMType)base[index]; }
            set { base[index] = value; }
        }
        public new LRRUOMTypes GetChanges()
        {
            return (LRRUOMTypes)base.GetChanges();
        }

        /// <summary>
        /// A null or unindexed ID returns null. A record whose ID changed after it was added is
        /// still found only under its old ID.
        /// </summary>
        public LRRUOMType GetUOMTypeObjectFromID(string ID)
        {
            LRRUOMType retobj = null;
            if (ID != null)
            {
                if (uomtypHash.ContainsKey(ID))
                {
                    retobj = uomtypHash[ID];
                }
            }
            return retobj;
        }

        /// <summary>
        /// Items that are not LRRUOMType are skipped. The result is a new collection of the EVV
        /// items.
        /// </summary>
        public LRRUOMTypes GetUOMTypesOfTypeEvvs() {
            LRRUOMTypes uomtypesEvvs = new LRRUOMTypes();
            IEnumerator objEnum = this.GetEnumerator();
            while (objEnum.MoveNext())
            {
                LRRUOMType uomt = objEnum.Current as LRRUOMType;
                if (uomt != null)
                {
                    if (uomt.IsEVV)
                        uomtypesEvvs.Add(uomt);
                }
            }
            return uomtypesEvvs;
        }

        public void Sort()
        {
        }

        public override void ClearCache()
        {
            base.ClearCache();
            if (uomtypHash != null) uomtypHash.Clear();
        }

        /// <summary>
        /// A duplicate ID is ignored, so later objects with the same ID are not reachable through
        /// the index.
        /// </summary>
        void LRRUOMTypes_ItemAdded(object sender, EventArgs e)
        {
            LRRUOMType uomtyp = sender as LRRUOMType;
            if (!uomtypHash.ContainsKey(uomtyp.UOMTypeID))
                uomtypHash.Add(uomtyp.UOMTypeID, uomtyp);
        }   
    }
}
