using Valnoria.BusinessObjects;

namespace Valnoria.LightRidge.BusinessObjects
{
	/// <summary>
	/// Represents the trended properties
	/// </summary>
    public class BELLATORTrendedProperties : CustomCollection
    {
		#region Constructor

		/// <summary>
		/// <para>Constructor</para>
		/// </summary>
        public BELLATORTrendedProperties()
        {
            // ItemType tells the base collection that its items are BELLATORTrendedProperty.
            ItemType = typeof(BELLATORTrendedProperty);
        }

		#endregion

		#region Item

		/// <summary>
		/// Represents the trended property item
		/// </summary>
		/// <param name="index">Item index</param>
		/// <returns>Trended property</returns>    
		public BELLATORTrendedProperty this[int index]
        {
            get { return (BELLATORTrendedProperty)base[index]; }
            set { base[index] = value; }
        }

		#endregion

		#region Method
		/// <summary>
		/// <para>Returns the changes that are made</para>
		/// </summary>
		/// <returns>Changed trended properties</returns>
        public new BELLATORTrendedProperties GetChanges()
        {
            // This hides the base GetChanges and casts its result to this collection type.
            return (BELLATORTrendedProperties)base.GetChanges();
        }

		/// <summary>
		/// Method to get the trended property by ID
		/// </summary>
		/// <param name="propID"> propID</param>
		/// <returns> Trended property</returns>
		public BELLATORTrendedProperty GetTrendedObjectByID(string propID)
		{
			// This is a linear scan that returns the first item whose ID matches exactly, with a
			// case-sensitive ordinal comparison. If IDs repeat, later matches are never returned.
			foreach (BELLATORTrendedProperty item in this)
			{
				if (item.ID == propID)
				{
					return item;
				}

			}
			// Returns null when nothing matches, including when the collection is empty or propID
			// is null and no item has a null ID.
			return null;

		}

		#endregion
	}
}
