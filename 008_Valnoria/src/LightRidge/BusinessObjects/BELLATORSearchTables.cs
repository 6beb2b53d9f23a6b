using Valnoria.BusinessObjects;

namespace Valnoria.LightRidge.BusinessObjects
{
    /// <summary>
    /// Typed collection of BELLATORSearchTable items; also the source for the SearchTableID dropdown.
    /// </summary>
    public class BELLATORSearchTables : CustomCollection
    {
        public BELLATORSearchTables()
        {
            this.ItemType = typeof(BELLATORSearchTable);
        }
        public BELLATORSearchTable this[int index]
        {
            get { return (BELLATORSearchTable)base[index]; }
            set { base[index] = value; }
        }

        /// <summary>
        /// The cast assumes the base returns a collection of this type.
        /// </summary>
        public BELLATORSearchTables GetChanges()
        {
            return (BELLATORSearchTables)base.GetChanges();
        }
    }
}
