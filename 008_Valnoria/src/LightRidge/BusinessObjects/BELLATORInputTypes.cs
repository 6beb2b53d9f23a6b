using Valnoria.BusinessObjects;

namespace Valnoria.LightRidge.BusinessObjects
{
	/// <summary>
    /// Collection class which holds the collection of InputType objects.
	/// </summary>
    public class BELLATORInputTypes : CustomCollection
	{
        /// <summary>
        /// This method initializes the itemtype of the custom collection 
        /// </summary>
        public BELLATORInputTypes() : base()
		{
			ItemType=typeof(BELLATORInputType);
		}

        /// <summary>
        /// Indexer Property.
        /// </summary>
        public BELLATORInputType this[int index]
		{
			get {
				return (BELLATORInputType)base[index];
			}
			set {
				base[index]=value;
			}
		}

        /// <summary>
        /// This method returns a collection of InputType objects, whose any one of the dirty flag is set to true.
        /// </summary>
        /// <returns></returns>
        public new BELLATORInputTypes GetChanges()
		{
			// The cast depends on the base GetChanges returning an instance of this derived type.
			return (BELLATORInputTypes)base.GetChanges();
		}

    }
}
