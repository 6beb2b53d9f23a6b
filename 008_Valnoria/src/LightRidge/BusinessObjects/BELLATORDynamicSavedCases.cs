/*
 * A typed collection of BELLATORDynamicSavedCase items on CustomCollection, with casting versions
 * of the indexer and GetChanges. GetSavedCaseByID looks up a case by walking the enumerator.
 */
using System.Collections;
using System.Collections.Generic;
using Valnoria.BusinessObjects;

namespace Valnoria.LightRidge.BusinessObjects
{
    public class BELLATORDynamicSavedCases : CustomCollection
    {
        public BELLATORDynamicSavedCases()
        {
            ItemType = typeof(BELLATORDynamicSavedCase);
        }

        public BELLATORDynamicSavedCase this[int index]
        {
            get
            {
                return (BELLATORDynamicSavedCase)base[index];
            }
            set
            {
                base[index] = value;
            }
        }

        public new BELLATORDynamicSavedCases GetChanges()
        {
            return (BELLATORDynamicSavedCases)base.GetChanges();
        }

        /// <summary>
        /// Returns the first case whose ID equals savedCaseID by ordinal string equality, or null
        /// when there is no match.
        /// </summary>
        public BELLATORDynamicSavedCase GetSavedCaseByID(string savedCaseID)
        {
            IEnumerator en = this.GetEnumerator();
            while (en.MoveNext())
            {
                BELLATORDynamicSavedCase sc = (en.Current) as BELLATORDynamicSavedCase;
                if (sc.ID == savedCaseID)
                    return sc;
            }

            return null;
        }
    }
}
