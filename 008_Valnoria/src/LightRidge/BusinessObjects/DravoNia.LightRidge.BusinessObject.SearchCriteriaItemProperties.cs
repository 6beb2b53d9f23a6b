using System.Collections;
using System.Collections.Generic;

using Valnoria.BusinessObjects;
using Valnoria.Globals.Enums;

namespace Valnoria.LightRidge.BusinessObjects
{
	/// <summary>
    /// This is the collection class for search criteria items.
    /// </summary>
	public class BELLATORSearchCriteriaItems :  CustomCollection
	{
	
		/// Standard code for constructors for "BELLATORSearchCriteriaItems"
		public BELLATORSearchCriteriaItems()
        {
          // ItemType tells the base collection what element type this collection holds.
          ItemType = typeof(BELLATORSearchCriteriaItem);
        }

		public new BELLATORSearchCriteriaItem this [int index]
        {
            get {  return (BELLATORSearchCriteriaItem) base[index]; }
            set {  base[index] = value; }
        }
		
		public new BELLATORSearchCriteriaItems  GetChanges ()
        {
            return (BELLATORSearchCriteriaItems)base.GetChanges();
        }
        /// <summary>
        /// This method is used to filter the items based on the search criteria id.
        /// </summary>
        /// <param name="searchID">Search  id</param>
        /// <returns>Search criteria item collection</returns>
        public BELLATORSearchCriteriaItems FilterItemsBySearchCriteriaID(string searchID)
        {
            // The filtered collection shares the element references. An empty result is returned,
            // not null, when nothing matches.
            BELLATORSearchCriteriaItems searchCriteriaItems = new BELLATORSearchCriteriaItems();
            System.Collections.IEnumerator myEnumerator = GetEnumerator();
            while (myEnumerator.MoveNext())
            {
                BELLATORSearchCriteriaItem vcp = myEnumerator.Current as BELLATORSearchCriteriaItem;
                // Ordinal equality: a null searchID selects only entries whose SearchCriteriaID is
                // null.
                if (vcp.SearchCriteriaID == searchID)
                {
                    searchCriteriaItems.Add(vcp);
                }
            }
            return searchCriteriaItems;
        }
	}
}
