

/*
 * Typed collection of BELLATORResultViewTemplate items. The constructor sets ItemType on the base
 * collection, and the indexer and GetChanges cast base results back to the concrete template
 * types.
 */
namespace Valnoria.LightRidge.BusinessObjects
{
    public class BELLATORResultViewTemplates : Valnoria.BusinessObjects.CustomCollection
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public BELLATORResultViewTemplates()
        {
            this.ItemType = typeof(BELLATORResultViewTemplate);
        }

        /// <summary>
        /// Item indexer
        /// </summary>
        public BELLATORResultViewTemplate this[int index]
        {
            get
            {
                // The explicit cast throws InvalidCastException if the base slot holds an object
                // of another type.
                return (BELLATORResultViewTemplate)base[index];
            }
            set
            {
                base[index] = value;
            }

        }

        /// <summary>
        /// get changes
        /// </summary>
        /// <returns>BELLATORResultViewTemplates object</returns>
        public new BELLATORResultViewTemplates GetChanges()
        {
            return (BELLATORResultViewTemplates)base.GetChanges();
        }
        
    }
}
