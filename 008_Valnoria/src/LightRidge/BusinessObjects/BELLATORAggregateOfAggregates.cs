/*
 * Wraps CustomCollection so callers get BELLATORAggregateOfAggregate items without casting: the
 * constructor sets ItemType, and the indexer and GetChanges cast what the base class returns.
 */
using Valnoria.Globals;
using Valnoria.BusinessObjects;

namespace Valnoria.LightRidge.BusinessObjects
{
    /// <summary>
    /// Typed collection of aggregate-of-aggregate links.
    /// </summary>
    public class BELLATORAggregateOfAggregates : CustomCollection
    {
        public BELLATORAggregateOfAggregates():base()
        {
            this.ItemType = typeof(BELLATORAggregateOfAggregate);
        }
       
        public BELLATORAggregateOfAggregate this[int index]
        {
            get
            {
                return (BELLATORAggregateOfAggregate)base[index];
            }
            set
            {
                base[index] = value;
            }
        }

        public BELLATORAggregateOfAggregates GetChanges()
        {
            // The cast throws InvalidCastException if the base returns an object of another type.
            return (BELLATORAggregateOfAggregates)base.GetChanges();
        }

    }
}
