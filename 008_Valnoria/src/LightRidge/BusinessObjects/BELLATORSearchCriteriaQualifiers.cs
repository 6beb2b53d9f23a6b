/*
 * Typed list of qualifier links: setting ItemType tells the base CustomCollection which element
 * type it holds, and the indexer and GetChanges cast the base results to that type.
 */
using Valnoria.BusinessObjects;

namespace Valnoria.LightRidge.BusinessObjects
{
    public class BELLATORSearchCriteriaQualifiers : CustomCollection
	{
		public BELLATORSearchCriteriaQualifiers()
		{
            this.ItemType = typeof(BELLATORSearchCriteriaQualifier);
		}

		public BELLATORSearchCriteriaQualifier this[int index]
		{
			get
			{
				return (BELLATORSearchCriteriaQualifier)base[index];
			}

			set
			{
				base[index] = value;
			}
		}

        public new BELLATORSearchCriteriaQualifiers GetChanges()
		{
            return (BELLATORSearchCriteriaQualifiers)base.GetChanges();
		}

        /// <summary>
        /// Linear scan returning a new collection of the entries whose SearchCriteriaID equals the
        /// argument exactly, in list order; no match gives an empty collection.
        /// </summary>
        public BELLATORSearchCriteriaQualifiers FilterBySearchCriteriaID(string searchCriteriaID)
        {
            BELLATORSearchCriteriaQualifiers qualifiers = new BELLATORSearchCriteriaQualifiers();

            foreach (BELLATORSearchCriteriaQualifier obj in this)
            {
                if (obj.SearchCriteriaID == searchCriteriaID)
                    qualifiers.Add(obj);
            }

            return qualifiers;
        }
	}
}
