using Valnoria.BusinessObjects;

namespace Valnoria.LightRidge.BusinessObjects
{
    /// <summary>
    /// Typed wrapper that makes CustomCollection create and return BELLATORConnectorGroupItem objects.
    /// </summary>
    public class BELLATORConnectorGroupItems : CustomCollection
    {
        public BELLATORConnectorGroupItems()
            : base()
        {
            base.ItemType = typeof(BELLATORConnectorGroupItem);
        }
        /// <summary> 
        /// get/set the equipment based on the passed indexer
        /// </summary>
        public BELLATORConnectorGroupItem this[int index]
        {
            set { base[index] = value; }
            // The cast throws if an item of another type was stored at this index.
            get { return (BELLATORConnectorGroupItem)base[index]; }
        }
        public BELLATORConnectorGroupItems GetChanges()
        {
            // The cast assumes the base returns an instance of this same collection type.
            return (BELLATORConnectorGroupItems)base.GetChanges();
        }
    }
}
