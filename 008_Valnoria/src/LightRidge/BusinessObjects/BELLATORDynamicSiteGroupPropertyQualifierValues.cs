/*
 * Holds a typed collection of group property qualifier values. Each added item is indexed by its
 * SiteGroupPropertyQualifierValueID for direct lookup, and the list is searched by ModeID to read
 * or write a PropertyValue. The dictionary is filled from the base collection's ItemAdded event
 * and emptied by ClearCache and OnClearComplete, so it follows additions to the list and clears of
 * it. RefreshCollection marks every held item as persistent with an update state.
 */
using System.Collections.Generic;
using System;

using Valnoria.BusinessObjects;
using Valnoria.Globals;
using Enums = Valnoria.Globals.Enums;

namespace Valnoria.LightRidge.BusinessObjects
{
    public class BELLATORDynamicSiteGroupPropertyQualifierValues : CustomCollection
    {
        #region Global variables
        /// <summary>
        /// Maps SiteGroupPropertyQualifierValueID to its item. When two items share an ID, only the
        /// first one added is kept here, though both stay in the list.
        /// </summary>
        private Dictionary<string, BELLATORDynamicSiteGroupPropertyQualifierValue> groupPropertyFracValHash = new Dictionary<string, BELLATORDynamicSiteGroupPropertyQualifierValue>();
        #endregion

        #region Constructor
        public BELLATORDynamicSiteGroupPropertyQualifierValues()
        {
            // ItemType tells the base collection which element type it holds, and the ItemAdded
            // subscription is what fills the dictionary.
            ItemType = typeof(BELLATORDynamicSiteGroupPropertyQualifierValue);
            ItemAdded += new EventHandler(BELLATORDynamicSiteGroupPropertyQualifierValues_ItemAdded);
        }
        #endregion

        #region Indexer
        public BELLATORDynamicSiteGroupPropertyQualifierValue this[int index]
        {
            get
            {
                return (BELLATORDynamicSiteGroupPropertyQualifierValue)base[index];
            }
            set
            {
                base[index] = value;
            }
        }
        #endregion

        #region Public Functions
        public BELLATORDynamicSiteGroupPropertyQualifierValues GetChanges()
        {
            return (BELLATORDynamicSiteGroupPropertyQualifierValues)base.GetChanges();
        }

        /// <summary>
        /// Returns null for a null ID or an ID never added, instead of throwing as a direct
        /// dictionary read would.
        /// </summary>
        public BELLATORDynamicSiteGroupPropertyQualifierValue GetSiteCompGroupPropFracValFromID(string ID)
        {
            if (ID != null)
            {
                if (groupPropertyFracValHash.ContainsKey(ID))
                    return groupPropertyFracValHash[ID];
                else
                    return null;
            }
            else
                return null;
        }

        /// <summary>
        /// Sets IsPersistent and the DB_UPDATE state on every item in the list and changes nothing
        /// else.
        /// </summary>
        public override void RefreshCollection()
        {
            foreach (BELLATORDynamicSiteGroupPropertyQualifierValue obj in List)
            {
                obj.IsPersistent = true;
                obj.ObjectState = Enums.DBOperation.DB_UPDATE;
            }
        }

        #endregion

        #region Override Functions

        public override void ClearCache()
        {
            base.ClearCache();
            //hashtable
            if (groupPropertyFracValHash != null)
                groupPropertyFracValHash.Clear();
        }

        /// <summary>
        /// Takes the added item from sender. An ID already present stays mapped to the earlier
        /// item.
        /// </summary>
        void BELLATORDynamicSiteGroupPropertyQualifierValues_ItemAdded(object sender, EventArgs e)
        {
            BELLATORDynamicSiteGroupPropertyQualifierValue grpPropFracVal = sender as BELLATORDynamicSiteGroupPropertyQualifierValue;

            if (!groupPropertyFracValHash.ContainsKey(grpPropFracVal.SiteGroupPropertyQualifierValueID))
                groupPropertyFracValHash.Add(grpPropFracVal.SiteGroupPropertyQualifierValueID, grpPropFracVal);
        }

        /// <summary>
        /// Empties the dictionary after the base clear finishes, so no lookup returns an item that
        /// is no longer in the list.
        /// </summary>
        protected override void OnClearComplete()
        {
            base.OnClearComplete();
            groupPropertyFracValHash.Clear();
        }

        #endregion

        /// <summary>
        /// Scans the list in order and returns the PropertyValue of the first item whose ModeID
        /// equals mode, or an empty string when none does. For items with ModeIDs A, B and B,
        /// asking for B yields the first B's value.
        /// </summary>
        public string GetQualifierValueForPropertyMode(string mode)
        {
            string value = "";
            foreach (BELLATORDynamicSiteGroupPropertyQualifierValue objBELLATORDynamicSiteGroupPropertyQualifierValue in List)
            {
                if (objBELLATORDynamicSiteGroupPropertyQualifierValue.ModeID == mode)
                {
                    value = objBELLATORDynamicSiteGroupPropertyQualifierValue.PropertyValue;
                    break;
                }
            }
            return value;
        }

        /// <summary>
        /// Uses the same first-match scan as GetQualifierValueForPropertyMode, but returns the
        /// matching item itself, or null if no ModeID matches.
        /// </summary>
        public BELLATORDynamicSiteGroupPropertyQualifierValue GetQualifierValueObjectForPropertyMode(string mode)
        {
            BELLATORDynamicSiteGroupPropertyQualifierValue returnVal = null;
            foreach (BELLATORDynamicSiteGroupPropertyQualifierValue objBELLATORDynamicSiteGroupPropertyQualifierValue in List)
            {
                if (objBELLATORDynamicSiteGroupPropertyQualifierValue.ModeID == mode)
                {
                    returnVal = new BELLATORDynamicSiteGroupPropertyQualifierValue();
                    returnVal = objBELLATORDynamicSiteGroupPropertyQualifierValue;
                    break;
                }
            }
            return returnVal; 
        }

        /// <summary>
        /// Sets PropertyValue on the first item whose ModeID equals mode and leaves any later
        /// matches unchanged. Returns true whether or not a match was found.
        /// </summary>
        public bool WriteQualifierValueForPropertyMode(string mode, string val)
        {
            foreach (BELLATORDynamicSiteGroupPropertyQualifierValue objBELLATORDynamicSiteGroupPropertyQualifierValue in List)
            {
                if (objBELLATORDynamicSiteGroupPropertyQualifierValue.ModeID == mode)
                {
                    objBELLATORDynamicSiteGroupPropertyQualifierValue.PropertyValue = val;
                    break;
                }
            }
            return true;
        }
    }
}
