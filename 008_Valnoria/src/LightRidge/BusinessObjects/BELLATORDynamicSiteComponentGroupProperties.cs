/*
 * A typed collection of BELLATORDynamicSiteComponentGroupProperty items on CustomCollection. The
 * constructor sets the element type. The indexer and GetChanges cast the base results to the
 * concrete types, and ClearCache keeps no state of its own.
 */
using System.Design;
using System.Drawing.Design;
using Valnoria.BusinessObjects;


namespace Valnoria.LightRidge.BusinessObjects
{
    public class BELLATORDynamicSiteComponentGroupProperties : CustomCollection
    {
        public BELLATORDynamicSiteComponentGroupProperties()
        {
            ItemType = typeof(BELLATORDynamicSiteComponentGroupProperty);
        }
        public BELLATORDynamicSiteComponentGroupProperty this[int index]
        {
            get
            {
                return (BELLATORDynamicSiteComponentGroupProperty)base[index];
            }
            set
            {
                base[index] = value;
            }
        }

        public new BELLATORDynamicSiteComponentGroupProperties GetChanges()
        {
            return (BELLATORDynamicSiteComponentGroupProperties)base.GetChanges();
        }

        /// <summary>
        /// Has no local caches to empty, so it only defers to the base implementation.
        /// </summary>
        public override void ClearCache()
        {
            base.ClearCache();
        }
    }
}
