/*
 * Typed collection of BELLATORSearchCriteriaMode objects. Its indexer and GetChanges hide the base
 * members and cast their results, and a filter picks out the modes of one search criteria.
 */
using System.Collections;

using Valnoria.BusinessObjects;
using Valnoria.Globals.Enums;

namespace Valnoria.LightRidge.BusinessObjects
{
    public class BELLATORSearchCriteriaModes : CustomCollection
    {

        public BELLATORSearchCriteriaModes()
        {
            ItemType = typeof(BELLATORSearchCriteriaMode);

        }

        public new BELLATORSearchCriteriaMode this[int index]
        {
            get { return (BELLATORSearchCriteriaMode)base[index]; }
            set { base[index] = value; }
        }

        public new BELLATORSearchCriteriaModes GetChanges()
        {
            return (BELLATORSearchCriteriaModes)base.GetChanges();
        }
         public BELLATORSearchCriteriaModes FilterModesBySearchCriteriaID(string searchID)
        {
            // Walks the whole collection in order and adds each mode whose SearchCriteriaID equals
            // searchID by string equality. A null searchID therefore selects modes with a null
            // SearchCriteriaID, and no match gives an empty collection.
            BELLATORSearchCriteriaModes searchCriteriaModes = new BELLATORSearchCriteriaModes();
            System.Collections.IEnumerator myEnumerator = GetEnumerator();
            while (myEnumerator.MoveNext())
            {
                BELLATORSearchCriteriaMode vcp = myEnumerator.Current as BELLATORSearchCriteriaMode;
                if (vcp.SearchCriteriaID == searchID)
                {
                    searchCriteriaModes.Add(vcp);
                }
            }
            return searchCriteriaModes;
        }
    }
}
