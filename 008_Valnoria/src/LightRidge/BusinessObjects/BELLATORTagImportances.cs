using Valnoria.BusinessObjects;

namespace Valnoria.LightRidge.BusinessObjects
{
    /// <summary>
    /// Typed collection of BELLATORTagImportance items. ItemType tells the base collection which item
    /// type to hold.
    /// </summary>
    public class BELLATORTagImportances : CustomCollection
    {
        public BELLATORTagImportances()
        {
            ItemType = typeof(BELLATORTagImportance);
        }

        public BELLATORTagImportance this[int index]
        {
            get { return (BELLATORTagImportance)base[index]; }
            set { base[index] = value; }
        }

		/// <summary>
		/// This hides the base GetChanges and casts its result to this collection type.
		/// </summary>
		public new BELLATORTagImportances GetChanges()
		{
			return (BELLATORTagImportances)base.GetChanges();
		}
    }
}
