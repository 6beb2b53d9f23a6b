/*
 * Typed collection of BELLATORSearchCriteriaItemProperty objects. Besides the hiding indexer and
 * GetChanges, which cast the base results, it offers two linear scans. One collects every property
 * of a search criteria into a new collection, and the other returns the first property with a
 * given ItemPropertyID.
 */
using System.Collections;
using System.Collections.Generic;

using Valnoria.BusinessObjects;
using Valnoria.Globals.Enums;

namespace Valnoria.LightRidge.BusinessObjects
{
	/// <summary>
    /// This is the collection class for search criteria item properties.
    /// </summary>
	public class BELLATORSearchCriteriaItemProperties :  CustomCollection
	{
	
		/// Standard code for constructors for "BELLATORSearchCriteriaItemProperties"
		public BELLATORSearchCriteriaItemProperties()
        {
          ItemType = typeof(BELLATORSearchCriteriaItemProperty);
        }

		public new BELLATORSearchCriteriaItemProperty this [int index]
        {
            get {  return (BELLATORSearchCriteriaItemProperty) base[index]; }
            set {  base[index] = value; }
        }
		
		public new BELLATORSearchCriteriaItemProperties  GetChanges ()
        {
            return (BELLATORSearchCriteriaItemProperties)base.GetChanges();
        }
        /// <summary>
        /// This method is used to filter the item properties based on the search criteria id.
        /// </summary>
        /// <param name="searchID">Search criteria id</param>
        /// <returns>Search criteria item property collection</returns>
        public BELLATORSearchCriteriaItemProperties FilterItemsBySearchCriteriaID(string searchID)
        {
            // The result is a new collection, empty when nothing matches. Comparison uses string
            // equality, so a null searchID collects the properties whose SearchCriteriaID is null.
            BELLATORSearchCriteriaItemProperties searchCriteriaItemProps = new BELLATORSearchCriteriaItemProperties();
            System.Collections.IEnumerator myEnumerator = GetEnumerator();
            while (myEnumerator.MoveNext())
            {
                BELLATORSearchCriteriaItemProperty vcp = myEnumerator.Current as BELLATORSearchCriteriaItemProperty;
                if (vcp.SearchCriteriaID == searchID)
                {
                    searchCriteriaItemProps.Add(vcp);
                }
            }
            return searchCriteriaItemProps;
        }
        public BELLATORSearchCriteriaItemProperty GetItemPropertyFromPropertyID(string itemPropertyID)
        {
            // Stops at the first match in enumeration order and returns null when none match. If
            // two rows share an ItemPropertyID, for example under different search criteria, only
            // the earlier one is returned.
            System.Collections.IEnumerator myEnumerator = GetEnumerator();
            while (myEnumerator.MoveNext())
            {
                BELLATORSearchCriteriaItemProperty scip = myEnumerator.Current as BELLATORSearchCriteriaItemProperty;
                if (scip.ItemPropertyID == itemPropertyID)
                {
                    return scip;
                }
            }
            return null;
        }
	}
}
