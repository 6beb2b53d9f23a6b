/*
 * Typed collection of BELLATORGenericFormula items with no indexes of its own; the indexer and
 * GetChanges cast the base results to the specific types.
 */
#region Using directives

using Valnoria.BusinessObjects;
#endregion

namespace Valnoria.LightRidge.BusinessObjects
{
    /// <summary>
    /// A collection class for storing the objects of BELLATORGenericFormula
    /// </summary>
    public class BELLATORGenericFormulas : CustomCollection
    {
        public BELLATORGenericFormulas()
        {
            base.ItemType = typeof(BELLATORGenericFormula);
        }

        public new BELLATORGenericFormula this[int index]
        {
            get { return (BELLATORGenericFormula)base[index]; }
            set { base[index] = value; }
        }

        public new BELLATORGenericFormulas GetChanges()
        {
            return (BELLATORGenericFormulas)base.GetChanges();
        }
    }
}
