/*
 * Typed collection of BELLATORSearchCriteriaLevel objects: the constructor sets ItemType, and the
 * indexer and GetChanges hide the base members and cast their results. The cast fails if the base
 * returns another type.
 */
using Valnoria.BusinessObjects;
using Valnoria.Globals.Enums;

namespace Valnoria.LightRidge.BusinessObjects
{
    public class BELLATORSearchCriteriaLevels : CustomCollection
    {

        public BELLATORSearchCriteriaLevels()
        {
            ItemType = typeof(BELLATORSearchCriteriaLevel);

        }

        public new BELLATORSearchCriteriaLevel this[int index]
        {
            get { return (BELLATORSearchCriteriaLevel)base[index]; }
            set { base[index] = value; }
        }

        public new BELLATORSearchCriteriaLevels GetChanges()
        {
            return (BELLATORSearchCriteriaLevels)base.GetChanges();
        }
    }
}
