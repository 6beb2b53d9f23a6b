/*
 * A typed collection of BELLATORDynamicHistPropCompPropMapping items built on CustomCollection.
 * The indexer and GetChanges cast what the base returns to the concrete types. ClearCache clears
 * the base cache and then empties the three local dictionaries. GetMapObjectByMappingID finds an
 * item by walking the collection's enumerator.
 */
using System.Collections;
using System.Collections.Generic;
using System.Design;
using System.Drawing.Design;
using Valnoria.BusinessObjects;

namespace Valnoria.LightRidge.BusinessObjects
{
    public class BELLATORDynamicHistPropCompPropMappings : CustomCollection
    {
        private Dictionary<string, BELLATORDynamicHistPropCompPropMapping> _histPropCompMapHash = new Dictionary<string, BELLATORDynamicHistPropCompPropMapping>();
        private Dictionary<string, BELLATORDynamicHistPropCompPropMapping> _histPropCompMapforPropVals = new Dictionary<string, BELLATORDynamicHistPropCompPropMapping>();
        private Dictionary<string, BELLATORDynamicHistPropCompPropMapping> _histPropCompMapforGrpPropVals = new Dictionary<string, BELLATORDynamicHistPropCompPropMapping>();
        public BELLATORDynamicHistPropCompPropMappings()
        {
            // Sets the element type on the base collection; the casts in the indexer below assume
            // each stored item is of this type.
            ItemType = typeof(BELLATORDynamicHistPropCompPropMapping);
        }
        public BELLATORDynamicHistPropCompPropMapping this[int index]
        {
            get
            {
                return (BELLATORDynamicHistPropCompPropMapping)base[index];
            }
            set
            {
                base[index] = value;
            }
        }

        /// <summary>
        /// Hides the base GetChanges rather than overriding it, so only callers holding this
        /// concrete type get the typed result; the cast throws InvalidCastException if the base
        /// returns another collection type.
        /// </summary>
        public new BELLATORDynamicHistPropCompPropMappings GetChanges()
        {
            return (BELLATORDynamicHistPropCompPropMappings)base.GetChanges();
        }

        public override void ClearCache()
        {
            base.ClearCache();
            if (_histPropCompMapHash != null)
                _histPropCompMapHash.Clear();
            if (_histPropCompMapforPropVals != null)
                _histPropCompMapforPropVals.Clear();
             if (_histPropCompMapforGrpPropVals != null)
                _histPropCompMapforGrpPropVals.Clear();
        }

        /// <summary>
        /// Linear scan in enumeration order that returns the first item whose MappingId equals the
        /// argument by ordinal, case-sensitive string equality, or null when nothing matches or the
        /// collection is empty.
        /// </summary>
        public  BELLATORDynamicHistPropCompPropMapping GetMapObjectByMappingID(string mappingID)
        {
            
            IEnumerator e = GetEnumerator();
              while(e.MoveNext())
            {
                BELLATORDynamicHistPropCompPropMapping histCompProp = e.Current as BELLATORDynamicHistPropCompPropMapping;
                if (histCompProp.MappingId == mappingID)
                {
                    return histCompProp;
                }
            }
            return null;
        }

    }
}
