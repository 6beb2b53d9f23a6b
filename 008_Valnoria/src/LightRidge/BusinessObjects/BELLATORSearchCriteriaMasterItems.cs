using System;
using System.Collections;
using System.Collections.Generic;
using Valnoria.BusinessObjects;
using Valnoria.Globals.Enums;

namespace Valnoria.LightRidge.BusinessObjects
{
    public class BELLATORSearchCriteriaMasterItems : CustomCollection
    {
        /// <summary>
        /// Both lookup dictionaries start as null and nothing in this class fills them. Until they
        /// are set, the lookups below always return null.
        /// </summary>
        private Dictionary<string, BELLATORSearchCriteriaMasterItem> _SearchCriteriaMasterItemsID = null;
        private Dictionary<string, BELLATORSearchCriteriaMasterItem> _SearchCriteriaMasterItemsName = null;

        public BELLATORSearchCriteriaMasterItems()
        {
            ItemType = typeof(BELLATORSearchCriteriaMasterItem);
            // The handler is subscribed so that additions raise it. Its body is empty.
            ItemAdded += new EventHandler(BELLATORSearchCriteriaMasterItems_ItemAdded);
        }
        /// <summary>
        /// This indexer does not use "new", so it hides the base indexer with a compiler warning
        /// only.
        /// </summary>
        public BELLATORSearchCriteriaMasterItem this[int index]
        {
            get { return (BELLATORSearchCriteriaMasterItem)base[index]; }
            set { base[index] = value; }
        }
        /// <summary>
        /// GetChanges is a property here, not a method as on the sibling collections, so callers
        /// must read it without parentheses.
        /// </summary>
        public BELLATORSearchCriteriaMasterItems GetChanges
        {
            get { return (BELLATORSearchCriteriaMasterItems)base.GetChanges(); }
        }
        /// <summary>
        /// Get SearchCriteriaMasterItems by ID.
        /// </summary>
        /// <param name="sID">ID of SearchCriteriaMasterItems.</param>
        /// <returns>SearchCriteriaMasterItems corresponding to the ID, null if sID is null or if an SearchCriteriaMasterItems with the ID is not found.</returns>
        public BELLATORSearchCriteriaMasterItem GetSearchCriteriaMasterItemsByID(string sID)
        {
            // The ContainsKey check avoids a KeyNotFoundException, and the null check avoids an
            // ArgumentNullException from the dictionary.
            if (sID != null && _SearchCriteriaMasterItemsID != null && _SearchCriteriaMasterItemsID.ContainsKey(sID))
            {
                return _SearchCriteriaMasterItemsID[sID];
            }
            return null;
        }
        /// <summary>
        /// Get SearchCriteriaMasterItems by Name.
        /// </summary>
        /// <param name="sName">Name of SearchCriteriaMasterItems.</param>
        /// <returns>SearchCriteriaMasterItems corresponding to the Name, null if sName is null or if an SearchCriteriaMasterItems with the Name is not found.</returns>
        public BELLATORSearchCriteriaMasterItem GetSearchCriteriaMasterItemsByName(string sName)
        {
            if (sName != null && _SearchCriteriaMasterItemsName != null && _SearchCriteriaMasterItemsName.ContainsKey(sName))
            {
                return _SearchCriteriaMasterItemsName[sName];
            }
            return null;
        }
        public BELLATORSearchCriteriaMasterItems FilterMasterItemsBySearchCriteriaID(string searchID)
        {
            // The new collection shares element references and is empty when nothing matches.
            BELLATORSearchCriteriaMasterItems searchCriteriaItems = new BELLATORSearchCriteriaMasterItems();
            System.Collections.IEnumerator myEnumerator = GetEnumerator();
            while (myEnumerator.MoveNext())
            {
                BELLATORSearchCriteriaMasterItem vcp = myEnumerator.Current as BELLATORSearchCriteriaMasterItem;
                if (vcp.SearchCriteriaID == searchID)
                {
                    searchCriteriaItems.Add(vcp);
                }
            }
            return searchCriteriaItems;
        }
        /// <summary>
        /// ClearCache.
        /// This method clears the cache used to store objects(eg. content items)
        /// </summary>
        public override void ClearCache()
        {
            // The base cache is cleared first, then the local dictionaries are emptied but kept,
            // so later lookups return null until they are refilled.
            base.ClearCache();
            if (_SearchCriteriaMasterItemsID != null) _SearchCriteriaMasterItemsID.Clear();
            if (_SearchCriteriaMasterItemsName != null) _SearchCriteriaMasterItemsName.Clear();
        }
        public void BELLATORSearchCriteriaMasterItems_ItemAdded(object sender, EventArgs e)
        {
        }
    }
}
