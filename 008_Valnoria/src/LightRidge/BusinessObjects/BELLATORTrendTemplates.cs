using Valnoria.BusinessObjects;

namespace Valnoria.LightRidge.BusinessObjects
{
    /// <summary>
    /// Typed collection of BELLATORTrendTemplate items. ItemType tells the base collection which item
    /// type to hold.
    /// </summary>
    public class BELLATORTrendTemplates : CustomCollection
    {
        public BELLATORTrendTemplates()
        {
            ItemType = typeof(BELLATORTrendTemplate);
        }

        public BELLATORTrendTemplate this[int index]
        {
            get { return (BELLATORTrendTemplate)base[index]; }
            set { base[index] = value; }
        }

		/// <summary>
		/// This hides the base GetChanges and casts its result to this collection type.
		/// </summary>
		public new BELLATORTrendTemplates GetChanges()
		{
			return (BELLATORTrendTemplates)base.GetChanges();
		}
	}
}
