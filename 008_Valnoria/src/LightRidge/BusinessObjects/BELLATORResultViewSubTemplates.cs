




/*
 * Typed collection of BELLATORResultViewSubTemplate items. The constructor tells the base
 * collection which item type it holds, and the indexer and GetChanges cast the base results back
 * to the concrete types.
 */
namespace Valnoria.LightRidge.BusinessObjects
{
    public class BELLATORResultViewSubTemplates : Valnoria.BusinessObjects.CustomCollection
    {
        public BELLATORResultViewSubTemplates()
        {
            this.ItemType = typeof(BELLATORResultViewSubTemplate);
        }

        /// <summary>
        /// Item Indexer
        /// </summary>
        public BELLATORResultViewSubTemplate this[int index]
        {
            get
            {
                return (BELLATORResultViewSubTemplate)base[index];
            }
            set
            {
                base[index] = value;
            }
        }

        /// <summary>
        /// Get changes
        /// </summary>
        /// <returns>BELLATORResultViewSubTemplates object</returns>
        public new BELLATORResultViewSubTemplates GetChanges()
        {
            // The cast assumes base GetChanges returns an instance of this class; any other
            // collection type would make it throw InvalidCastException.
            return (BELLATORResultViewSubTemplates)base.GetChanges();
        }
    }
}
