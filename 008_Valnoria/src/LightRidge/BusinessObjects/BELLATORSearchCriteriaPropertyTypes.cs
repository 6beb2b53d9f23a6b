using Valnoria.BusinessObjects;

namespace Valnoria.LightRidge.BusinessObjects
{
	/// <summary>
	/// Typed collection of search-to-property-type links. The indexer and GetChanges only cast the
	/// results of the base collection.
	/// </summary>
	public class BELLATORSearchCriteriaPropertyTypes : CustomCollection
	{
        public BELLATORSearchCriteriaPropertyTypes()
		{
			this.ItemType = typeof(BELLATORSearchCriteriaPropertyType);
		}

        public BELLATORSearchCriteriaPropertyType this[int index]
		{
			get
			{
				return (BELLATORSearchCriteriaPropertyType)base[index];
			}

			set
			{
				base[index] = value;
			}
		}

        public new BELLATORSearchCriteriaPropertyTypes GetChanges()
		{
            return (BELLATORSearchCriteriaPropertyTypes)base.GetChanges();
		}

		/// <summary>
		/// Filter the relationship list based on the property type passed as the parameter.
		/// </summary>
		/// <param name="PropertyType">Filters based on the property type</param>
		/// <returns>Selected property type objects from the collection</returns>
		public BELLATORSearchCriteriaPropertyTypes FilterByPropertyType(string PropertyType)
		{
            BELLATORSearchCriteriaPropertyTypes selectedPropertyTypes = new BELLATORSearchCriteriaPropertyTypes();

			foreach (BELLATORSearchCriteriaPropertyType searchCriteriaPropertytypeObj in this)
			{
				if (searchCriteriaPropertytypeObj.PropertyType == PropertyType)
                    selectedPropertyTypes.Add(searchCriteriaPropertytypeObj);
			}

			return selectedPropertyTypes;
		}

        /// <summary>
        /// Filters from the collection by saerchCriteriaID
        /// </summary>
        /// <param name="searchCriteriaID">searchCriteriaID</param>
        /// <returns>the filtered collection</returns>
        public BELLATORSearchCriteriaPropertyTypes FilterBySearchCriteriaID(string searchCriteriaID)
        {
            BELLATORSearchCriteriaPropertyTypes propTypes = new BELLATORSearchCriteriaPropertyTypes();

            foreach (BELLATORSearchCriteriaPropertyType obj in this)
            {
                if (obj.SearchCriteriaID == searchCriteriaID)
                    propTypes.Add(obj);
            }

            return propTypes;
        }
	}
}
