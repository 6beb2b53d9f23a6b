/*
 * Typed wrapper over CustomCollection whose indexer and GetChanges cast to the relation types.
 */
using Valnoria.BusinessObjects;

namespace Valnoria.LightRidge.BusinessObjects
{
    /// <summary>
    /// Typed collection of BELLATORSearchTableRelation items, each owned by one BELLATORSearchTable.
    /// </summary>
    public class BELLATORSearchTableRelations : CustomCollection
    {
        public BELLATORSearchTableRelations()
        {
            this.ItemType = typeof(BELLATORSearchTableRelation);
        }
        public BELLATORSearchTableRelation this[int index]
        {
            get { return (BELLATORSearchTableRelation)base[index]; }
            set { base[index] = value; }
        }

        public BELLATORSearchTableRelations GetChanges()
        {
            // The cast throws InvalidCastException if the base result is not this collection type.
            return (BELLATORSearchTableRelations)base.GetChanges();
        }
    }
}
