/*
 * Typed collection of per-user property settings over CustomCollection, adding a lookup that finds
 * an entry by its PropertyID.
 */
using Valnoria.BusinessObjects;

namespace Valnoria.LightRidge.BusinessObjects
{
	public class BELLATORSearchCriteriaUserSpecificUIUOMs : CustomCollection
	{
		public BELLATORSearchCriteriaUserSpecificUIUOMs()
		{
			this.ItemType = typeof(BELLATORSearchCriteriaUserSpecificUIUOM);
		}

		public BELLATORSearchCriteriaUserSpecificUIUOM this[int index]
		{
			get
			{
				return (BELLATORSearchCriteriaUserSpecificUIUOM)base[index];
			}

			set
			{
				base[index] = value;
			}
		}

		public new BELLATORSearchCriteriaUserSpecificUIUOMs GetChanges()
		{
			return (BELLATORSearchCriteriaUserSpecificUIUOMs)base.GetChanges();
		}

        /// <summary>
        /// Scans in list order and returns the first entry whose PropertyID equals id, or null if
        /// none matches, including when the list is empty.
        /// </summary>
        public BELLATORSearchCriteriaUserSpecificUIUOM GetUIUOMObjectByPropertyID(string id)
        {
            foreach (BELLATORSearchCriteriaUserSpecificUIUOM obj in this)
            {
                if(obj.PropertyID == id)
                {
                    return obj;
                }
            }
            return null;
        }
	}
}
