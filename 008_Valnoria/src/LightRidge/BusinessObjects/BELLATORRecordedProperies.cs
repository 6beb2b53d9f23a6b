/*
 * Typed collection of recorded properties, with two lookups that scan the items in order. They
 * match on the record ID or on the site component property ID and return the first hit, or null if
 * nothing matches.
 */
using System.Collections.Generic;
using Valnoria.BusinessObjects;

namespace Valnoria.LightRidge.BusinessObjects
{
    public class BELLATORRecordedProperies : CustomCollection
    {
        public BELLATORRecordedProperies()
        {
            this.ItemType = typeof(BELLATORRecordedProperty);            
        }
        public BELLATORRecordedProperty this[int index]
        {

            get
            {

                return (BELLATORRecordedProperty)base[index];

            }
            set
            {
                base[index] = value;


            }
        }

        // Get changes of collection will return same
        // derived collection type instead of base class
        public new BELLATORRecordedProperies GetChanges()
        {
            return (BELLATORRecordedProperies)base.GetChanges();
        }

        /// <summary>
        /// Linear scan: the first item whose ID equals propID wins, so duplicates after it are
        /// never returned.
        /// </summary>
        public BELLATORRecordedProperty GetRecordedObjectByID(string propID)
        {
            System.Collections.IEnumerator enumerator = GetEnumerator();

            while (enumerator.MoveNext())
            {
                BELLATORRecordedProperty recordedProperty = (enumerator.Current as BELLATORRecordedProperty);
                // String == compares ordinally and is case-sensitive; a null propID matches an
                // item whose ID is null.
                if (recordedProperty.ID == propID)
                {
                    return recordedProperty;
                }
            }
            return null;
        }

        /// <summary>
        /// Same scan, matching on SiteComponentPropertyID; returns the first match or null.
        /// </summary>
        public BELLATORRecordedProperty GetRecordedObjectBySCPID(string propID)
        {
            System.Collections.IEnumerator enumerator = GetEnumerator();

            while (enumerator.MoveNext())
            {
                BELLATORRecordedProperty recordedProperty = (enumerator.Current as BELLATORRecordedProperty);
                if (recordedProperty.SiteComponentPropertyID == propID)
                {
                    return recordedProperty;
                }
            }
            return null;
        }
    }
}
