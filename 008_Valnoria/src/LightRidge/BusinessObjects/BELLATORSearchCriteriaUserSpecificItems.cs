/*
 * Typed collection of per-user item settings, with a casting indexer and GetChanges over
 * CustomCollection and a lookup by item ID.
 */
using Valnoria.BusinessObjects;

namespace Valnoria.LightRidge.BusinessObjects
{
	public class BELLATORSearchCriteriaUserSpecificItems : CustomCollection
	{
		public BELLATORSearchCriteriaUserSpecificItems()
		{
			this.ItemType = typeof(BELLATORSearchCriteriaUserSpecificItem);
		}

		public BELLATORSearchCriteriaUserSpecificItem this[int index]
		{
			get
			{
				return (BELLATORSearchCriteriaUserSpecificItem)base[index];
			}

			set
			{
				base[index] = value;
			}
		}

		public new BELLATORSearchCriteriaUserSpecificItems GetChanges()
		{
			return (BELLATORSearchCriteriaUserSpecificItems)base.GetChanges();
		}

        /// <summary>
        /// Returns the first entry in list order whose ItemID equals itemID, or null when none
        /// does; later entries with the same ItemID are never returned.
        /// </summary>
        public BELLATORSearchCriteriaUserSpecificItem GetUIItemObjectByItemID(string itemID)
        {
            foreach (BELLATORSearchCriteriaUserSpecificItem obj in this)
            {
                if(obj.ItemID == itemID)
                {
                    return obj;
                }
            }
            return null;
        }
	}
}
