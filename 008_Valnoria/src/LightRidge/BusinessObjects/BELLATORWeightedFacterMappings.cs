/*
 * Holds weighted factor mappings in a typed collection and offers two linear searches by
 * PropertyID. One returns the first match; the other gathers every match into a new collection.
 */
using System.Collections;
using System.Collections.Generic;
using Valnoria.BusinessObjects;

namespace Valnoria.LightRidge.BusinessObjects
{
    public class BELLATORWeightedFacterMappings : CustomCollection
    {
        public BELLATORWeightedFacterMappings()
            : base()
        {
            this.ItemType = typeof(BELLATORWeightedFacterMapping);
        }

        public BELLATORWeightedFacterMapping this[int index]
        {
            get { return (BELLATORWeightedFacterMapping)base[index]; }
            set { base[index] = value; }
        }

        public BELLATORWeightedFacterMappings GetChanges()
        {
            return (BELLATORWeightedFacterMappings)(base.GetChanges());
        }

        /// <summary>
        /// Scans in collection order and returns the first item whose PropertyID equals PropID by
        /// string value, or null if none does. With PropertyIDs A, B, A it returns the first A. A
        /// null PropID matches items whose PropertyID is null.
        /// </summary>
        public BELLATORWeightedFacterMapping GetWeightedFacterFromPropID(string PropID)
        {
            IEnumerator collEnum;
            collEnum = this.GetEnumerator();

            while (collEnum.MoveNext())
            {
                BELLATORWeightedFacterMapping smap = collEnum.Current as BELLATORWeightedFacterMapping;
                if (smap.PropertyID == PropID)
                {
                    return smap;
                }
            }
            return null;
        }

        /// <summary>
        /// Always returns a collection, which is empty when nothing matches. With PropertyIDs A, B,
        /// A and a PropID of A, it holds two items in their original order.
        /// </summary>
        public BELLATORWeightedFacterMappings GetWeightedFacterMappingsFromPropID(string PropID)
        {
            IEnumerator collEnum;
            BELLATORWeightedFacterMappings weigtmaps=new BELLATORWeightedFacterMappings();

            collEnum = this.GetEnumerator();

            while (collEnum.MoveNext())
            {
                BELLATORWeightedFacterMapping smap = collEnum.Current as BELLATORWeightedFacterMapping;
                if (smap.PropertyID == PropID)
                {
                    weigtmaps.Add(smap);
                }
            }
            return weigtmaps;
        }
    }
}
