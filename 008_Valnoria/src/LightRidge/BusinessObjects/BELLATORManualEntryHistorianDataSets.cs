/*
 * Holds BELLATORManualEntryHistorianDataSet records, with a typed indexer and GetChanges, and can
 * put them in order with DateTimeComparer.
 */
using System;

namespace Valnoria.LightRidge.BusinessObjects
{
    public class BELLATORManualEntryHistorianDataSets : Valnoria.BusinessObjects.CustomCollection
    {
        public BELLATORManualEntryHistorianDataSets()
            : base()
        {
            this.ItemType = typeof(Valnoria.LightRidge.BusinessObjects.BELLATORManualEntryHistorianDataSet);
        }
        
        public new BELLATORManualEntryHistorianDataSet this[int index]
        {
            get
            {

                return (Valnoria.LightRidge.BusinessObjects.BELLATORManualEntryHistorianDataSet)base[index];

            }

            set
            {
                base[index] = value;
            }

        }

        public new BELLATORManualEntryHistorianDataSets  GetChanges()
        {
            return (BELLATORManualEntryHistorianDataSets)base.GetChanges();
        }

        /// <summary>
        /// Sorts InnerList in place, including items that ItemFilter hides. A set filter keeps the
        /// order it had when it was last applied.
        /// </summary>
        public void SortByEffectiveTime()
        {
            DateTimeComparer comparer = new DateTimeComparer();
            base.InnerList.Sort(comparer);
        }


    }
}
