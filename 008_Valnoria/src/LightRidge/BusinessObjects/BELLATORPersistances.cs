using Valnoria.BusinessObjects;
using Valnoria.Globals.Enums;
namespace Valnoria.LightRidge.BusinessObjects
{
    /// <summary>
    /// Typed wrapper over CustomCollection, so that indexing and GetChanges return BELLATORPersistance
    /// items without casts at call sites.
    /// </summary>
    public class BELLATORPersistances : CustomCollection
    {
        public BELLATORPersistances()
        {
            ItemType = typeof(BELLATORPersistance);
        }

        public new BELLATORPersistance this[int index]
        {
            get
            {
                return (BELLATORPersistance)base[index];
            }
            set
            {
                base[index] = value;
            }
        }

        /// <summary>
        /// This hides the base GetChanges and casts its result, so it relies on the base returning
        /// an instance of this same collection type.
        /// </summary>
        public new BELLATORPersistances GetChanges()
        {
            return (BELLATORPersistances)base.GetChanges();
        }
    }
}
