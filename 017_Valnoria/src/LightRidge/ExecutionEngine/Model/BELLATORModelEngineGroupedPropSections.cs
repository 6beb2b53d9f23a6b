/*
 * Exposes a CustomCollection whose elements and change set come back typed as
 * BELLATORModelEngineGroupedPropSection objects, so callers need no casts.
 */
using Valnoria.BusinessObjects;

namespace Valnoria.LightRidge.ExecutionEngine.Model
{
    public class BELLATORModelEngineGroupedPropSections : CustomCollection
    {
        public BELLATORModelEngineGroupedPropSections()
            : base()
        {
            // Sets the element type the base collection expects, so indexer casts to
            // BELLATORModelEngineGroupedPropSection hold.
            this.ItemType = typeof(BELLATORModelEngineGroupedPropSection);
        }

        public BELLATORModelEngineGroupedPropSection this[int index]
        {
            // An element of any other type makes this cast throw InvalidCastException.
            get { return (BELLATORModelEngineGroupedPropSection)base[index]; }
            set { base[index] = value; }
        }

        public BELLATORModelEngineGroupedPropSections GetChanges()
        {
            // The cast succeeds only if the base returns an instance of this collection type.
            return (BELLATORModelEngineGroupedPropSections)base.GetChanges();
        }
    }
}
