
namespace Valnoria.LightRidge.BusinessObjects
{
    /// <summary>
    /// Collection of run records.
    /// </summary>
	public class BELLATORRunRecords : Valnoria.BusinessObjects.CustomCollection
	{		
		/// <summary>
		/// Typed collection of BELLATORRunRecord items with no lookup index.
		/// </summary>
		public BELLATORRunRecords()
		{
			this.ItemType = typeof(BELLATORRunRecord);
		}

        /// <summary>
        /// Item Indexer
        /// </summary>
        public BELLATORRunRecord this[int index]
        {
            get
            {
                return (BELLATORRunRecord)base[index];
            }
            set
            {
                base[index] = value;
            }
        }

        /// <summary>
        /// Hides the base GetChanges and returns this typed collection.
        /// </summary>
        public new BELLATORRunRecords GetChanges()
        {
            return (BELLATORRunRecords)base.GetChanges();
        }
    }
}
