/*
 * Keeps the UOM-to-type cross-reference rows in a collection, with two lookup indexes filled from
 * the ItemAdded event. One index maps a type ID to its UOM IDs, the other maps a UOM ID to the
 * first type ID seen for it. The indexes reflect each row's values at the moment it was added.
 * getUOMsForUOMType and GetMultiplierForUOMID instead scan the live list. ClearCache empties both
 * indexes along with the base cache.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Valnoria.BusinessObjects;
using Valnoria.Globals.Enums;

#pragma warning disable 1591

namespace Valnoria.LightRidge.BusinessObjects
{
    public class LRRUOMTypeXRefs : CustomCollection 
    {
        /// <summary>
        /// Type ID to UOM IDs. GetUOMIDsFromUOMTypeID returns its list through Get.
        /// </summary>
        public UOMTypeXRefDictionary uomTypeXRefsDict = new UOMTypeXRefDictionary();
        
        /// <summary>
        /// UOM ID to type ID. Only the first row added for a UOM is kept.
        /// </summary>
        Dictionary<string, string> _dicrtUOMTypeforUOM = new Dictionary<string, string>();

        public LRRUOMTypeXRefs()
        {
            ItemType = typeof(LRRUOMTypeXRef);
            this.ItemAdded += new EventHandler(LRRUOMTypeXRefs_ItemAdded);
        }
        public LRRUOMTypeXRef this[int index]
        {
            get { return (LRRUOMTypeXRef)base[index]; }
            set { base[index] = value; }
        }
        public new LRRUOMTypeXRefs GetChanges()
        {
            return (LRRUOMTypeXRefs)base.GetChanges();
        }

        /// <summary>
        /// A row with UOM "u1" and type "t1" is filed under "t1" in the type index and maps "u1" to
        /// "t1" unless "u1" is already mapped. A row with an empty type skips the type index, and a
        /// row with an empty UOM skips the map.
        /// </summary>
        void LRRUOMTypeXRefs_ItemAdded(object sender, EventArgs e)
        {
            LRRUOMTypeXRef uomTypeXRef = sender as LRRUOMTypeXRef;
            if(uomTypeXRef.UOMType != null && uomTypeXRef.UOMType != "")
                uomTypeXRefsDict.Add(uomTypeXRef.UOMType, uomTypeXRef.UOM);
            if (uomTypeXRef.UOM != null && uomTypeXRef.UOM != string.Empty)
            {
                if(!_dicrtUOMTypeforUOM.ContainsKey(uomTypeXRef.UOM))
                {
                    _dicrtUOMTypeforUOM.Add(uomTypeXRef.UOM, uomTypeXRef.UOMType);
                }
            }
        }

        public List<string> GetUOMIDsFromUOMTypeID(string uomTypeID)
        {
            return uomTypeXRefsDict.Get(uomTypeID);
        }

        /// <summary>
        /// Returns null for a null, empty or unmapped UOM ID.
        /// </summary>
        public string GetUOMTypeIDFromUOMID(string uomID)
        {
            string uomTypeID = null;
            if(uomID != null && uomID != string.Empty)
            if (_dicrtUOMTypeforUOM.ContainsKey(uomID))
                uomTypeID = _dicrtUOMTypeforUOM[uomID];
            return uomTypeID;
        }

        /// <summary>
        /// Compares type IDs by string equality and returns the matching rows in a new collection.
        /// </summary>
        public LRRUOMTypeXRefs getUOMsForUOMType(string  UOMTypeID)
        {
            LRRUOMTypeXRefs uomsFromUOMTypeXRef = new LRRUOMTypeXRefs();
            IEnumerator objEnum = this.GetEnumerator();
            while (objEnum.MoveNext())
            {
                LRRUOMTypeXRef uomTypeXRef = objEnum.Current as LRRUOMTypeXRef;
                if (uomTypeXRef.UOMType == UOMTypeID)
                    uomsFromUOMTypeXRef.Add(uomTypeXRef);
            }
            return uomsFromUOMTypeXRef;
        }

        /// <summary>
        /// The loop keeps overwriting the result, so the last matching row wins. No match returns
        /// "", and a null multiplier also gives "".
        /// </summary>
        public string GetMultiplierForUOMID(string UOMID, string UOMTypeID)
        {
            string mltplr = "";
            IEnumerator objEnum = this.GetEnumerator();
            while (objEnum.MoveNext())
            {
                LRRUOMTypeXRef uomTypeXRef = objEnum.Current as LRRUOMTypeXRef;
                if (uomTypeXRef.UOMType == UOMTypeID && uomTypeXRef.UOM == UOMID)
                    mltplr = uomTypeXRef.Multiplier == null ? "" : uomTypeXRef.Multiplier.ToString();
            }
            return mltplr;
        }

        public override void ClearCache()
        {
            base.ClearCache();
            // Both the type index and the UOM-to-type map are cleared here.
            if (uomTypeXRefsDict != null) uomTypeXRefsDict.Clear();
            if (_dicrtUOMTypeforUOM != null) _dicrtUOMTypeforUOM.Clear();
        }
    }
}
