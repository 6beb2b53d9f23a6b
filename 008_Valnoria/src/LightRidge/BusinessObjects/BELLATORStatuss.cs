using Valnoria.BusinessObjects;

namespace Valnoria.LightRidge.BusinessObjects
{
    /// <summary>
    /// Typed collection of BELLATORStatus items. ItemType tells the base collection which item type to
    /// hold.
    /// </summary>
    public class BELLATORStatuss : CustomCollection
    {
        public BELLATORStatuss()
        {
            ItemType = typeof(BELLATORStatus);
        }

        public BELLATORStatus this[int index]
        {
            get { return (BELLATORStatus)base[index]; }
            set { base[index] = value; }
        }

		/// <summary>
		/// This hides the base GetChanges and casts its result to this collection type.
		/// </summary>
		public new BELLATORStatuss GetChanges()
		{
			return (BELLATORStatuss)base.GetChanges();
		}
    }
}
