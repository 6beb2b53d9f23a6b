/*
 * Holds BELLATORIndicesXRef items in a CustomCollection. A typed indexer and a typed GetChanges
 * cast the base results, and a filter returns the cross references for one index ID.
 */
using System;
using System.Collections;
using Valnoria.BusinessObjects;

namespace Valnoria.LightRidge.BusinessObjects
{
    /// <summary>
    /// Typed collection of BELLATORIndicesXRef items over CustomCollection.
    /// </summary>
    public class BELLATORIndicesXRefs : CustomCollection
	{
        public BELLATORIndicesXRefs() : base()
		{
			ItemType=typeof(BELLATORIndicesXRef);
		}

        public BELLATORIndicesXRef this[int index]
		{
			get {
				return (BELLATORIndicesXRef)base[index];
			}
			set {
				base[index]=value;
			}
		}

        public new BELLATORIndicesXRefs GetChanges()
		{
			return (BELLATORIndicesXRefs)base.GetChanges();
		}
        /// <summary>
        /// Gets List of cross references for given Index ID
        /// </summary>
        /// <param name="indexid"></param>
        /// <returns></returns>
        public BELLATORIndicesXRefs GetSiteItemXRefsByIndexID(string indexid)
        {
            BELLATORIndicesXRefs indices = new BELLATORIndicesXRefs();
            IEnumerator enu = this.GetEnumerator();
            while (enu.MoveNext())
            {
                BELLATORIndicesXRef index = enu.Current as BELLATORIndicesXRef;
                // This is plain string equality, so the match is exact and case-sensitive; the
                // result is a new collection, which is empty when nothing matches.
                if ( index.IndexID == indexid)
                {
                    indices.Add(index);
                }
            }
            return indices;
        }
	}
}
