/*
 * Holds BELLATORSiteComponentPropertyValueSavedCase items in a CustomCollection. ItemType is set
 * in the constructor, and the indexer and GetChanges cast the base results to the specific types.
 */
using Valnoria.BusinessObjects;
using System.Runtime.CompilerServices;

namespace Valnoria.LightRidge.BusinessObjects
{
    public class BELLATORSiteComponentPropertyValueSavedCases : CustomCollection
    {
        public BELLATORSiteComponentPropertyValueSavedCases()
        {
            ItemType = typeof(BELLATORSiteComponentPropertyValueSavedCase);
        }
        public new BELLATORSiteComponentPropertyValueSavedCase this[int index]
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                // The cast throws InvalidCastException if the slot holds an object of another
                // type.
                return (BELLATORSiteComponentPropertyValueSavedCase)base[index];
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                base[index] = value;
            }
        }
        public BELLATORSiteComponentPropertyValueSavedCases GetChanges()
        {
            return (BELLATORSiteComponentPropertyValueSavedCases)base.GetChanges();
        }
        

    }
}
