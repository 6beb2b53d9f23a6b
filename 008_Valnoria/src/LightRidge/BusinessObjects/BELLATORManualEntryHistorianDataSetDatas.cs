/*
 * Holds BELLATORManualEntryHistorianDataSetData records and keeps a dictionary from each record's
 * HistTag to the record. The base raises ItemAdded for each insert with the item as sender, and
 * that event fills the dictionary. ClearHash or ClearCache empties it and leaves the list as it
 * is.
 */
using System;
using System.Collections.Generic;

namespace Valnoria.LightRidge.BusinessObjects
{
    public class BELLATORManualEntryHistorianDataSetDatas : Valnoria.BusinessObjects.CustomCollection
    {
        /// <summary>
        /// Keyed by HistTag with case-sensitive ordinal comparison. When several items share a tag,
        /// the first one added keeps the entry.
        /// </summary>
        Dictionary<string, Valnoria.LightRidge.BusinessObjects.BELLATORManualEntryHistorianDataSetData> _manualEntryHistDataHash = new Dictionary<string, BELLATORManualEntryHistorianDataSetData>();

        public BELLATORManualEntryHistorianDataSetDatas()
            : base()
        {
            this.ItemType = typeof(Valnoria.LightRidge.BusinessObjects.BELLATORManualEntryHistorianDataSetData);
            ItemAdded += new EventHandler(BELLATORManualEntryHistorianDataSetDatas_ItemAdded);
        }

        public new BELLATORManualEntryHistorianDataSetData this[int index]
        {
            get
            {

                return (Valnoria.LightRidge.BusinessObjects.BELLATORManualEntryHistorianDataSetData)base[index];

            }

            // Setting an item by index goes through OnSetComplete, which raises no ItemAdded, so
            // the new item is not put in the HistTag lookup.
            set
            {
                base[index] = value;
            }

        }

        public new BELLATORManualEntryHistorianDataSetDatas GetChanges()
        {
            return (BELLATORManualEntryHistorianDataSetDatas)base.GetChanges();
        }

        /// <summary>
        /// Returns null for a null or unknown tag. Items are found whether or not ItemFilter shows
        /// them.
        /// </summary>
        public BELLATORManualEntryHistorianDataSetData GetManualEntryHistPointFromHistTag(string histTag)
        {
            if (histTag != null && _manualEntryHistDataHash.ContainsKey(histTag))
                return _manualEntryHistDataHash[histTag];

            return null;
        }

        public void ClearHash()
        {
            _manualEntryHistDataHash.Clear();
        }

        public override void ClearCache()
        {
            base.ClearCache();
            if (_manualEntryHistDataHash != null)
                _manualEntryHistDataHash.Clear();
        }

        private void BELLATORManualEntryHistorianDataSetDatas_ItemAdded(object sender, EventArgs e)
        {
            BELLATORManualEntryHistorianDataSetData mhd = sender as BELLATORManualEntryHistorianDataSetData;
            if (!_manualEntryHistDataHash.ContainsKey(mhd.HistTag))
                _manualEntryHistDataHash.Add(mhd.HistTag, mhd);
        }
    }
}
