/*
 * Typed collection of saved-case values over CustomCollection. The constructor sets ItemType, and
 * the indexer and GetChanges cast the base results to the saved-case types.
 */
using Valnoria.BusinessObjects;

namespace Valnoria.LightRidge.BusinessObjects
{
    public class BELLATORAggregatePropertyValueSavedCases : CustomCollection
    {
        public BELLATORAggregatePropertyValueSavedCases()
        {
            this.ItemType = typeof(BELLATORAggregatePropertyValueSavedCase);
        }

        public new BELLATORAggregatePropertyValueSavedCase this[int index]
        {
            get
            {
                return (BELLATORAggregatePropertyValueSavedCase)base[index];
            }
            set
            {
                base[index] = value;
            }
        }

        /// <summary>
        /// The cast throws InvalidCastException if the base result is not this collection type.
        /// </summary>
        public new BELLATORAggregatePropertyValueSavedCases GetChanges()
        {
            return (BELLATORAggregatePropertyValueSavedCases)base.GetChanges();
        }

    }
}
