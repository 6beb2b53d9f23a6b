/*
 * Keeps BELLATORHistDataUserAndTime items in a CustomCollection and mirrors them in a dictionary
 * keyed by HistTag, so an item can be found by tag without scanning the list. The dictionary is
 * filled only from the ItemAdded handler, which treats the event sender as the added item. Items
 * with a null tag are left out, and for a repeated tag the first item stays. OnClearComplete and
 * ClearCache empty the dictionary along with the base collection.
 */
using System;
using System.Collections.Generic;
using Valnoria.BusinessObjects;
using Valnoria.Globals.Enums;

namespace Valnoria.LightRidge.BusinessObjects
{
    public class BELLATORHistDataUserAndTimes : CustomCollection
    {
        private Dictionary<string, BELLATORHistDataUserAndTime> _pointHash;

        public BELLATORHistDataUserAndTimes()
        {
            ItemType = typeof(BELLATORHistDataUserAndTime);
            _pointHash = new Dictionary<string, BELLATORHistDataUserAndTime>();
            ItemAdded += new EventHandler(BELLATORHistDatas_ItemAdded);
        }

        public new BELLATORHistDataUserAndTime this[int index]
        {
            get { return (BELLATORHistDataUserAndTime)base[index]; }
            set { base[index] = value; }
        }

        public BELLATORHistDataUserAndTime this[string histTag]
        {
            // Unlike the two lookup methods, this indexer never returns null: an unknown tag
            // throws KeyNotFoundException and a null tag throws ArgumentNullException.
            get { return _pointHash[histTag]; }
        }

        public new BELLATORHistDataUserAndTimes GetChanges()
        {
            return (BELLATORHistDataUserAndTimes)base.GetChanges();
        }

        public BELLATORHistDataUserAndTime GetHistTagUserAndTimefromHistTag(string histTag)
        {
            if (histTag != null && _pointHash.ContainsKey(histTag)) return _pointHash[histTag];
            return null;
        }

        protected override void OnClearComplete()
        {
            base.OnClearComplete();
            _pointHash.Clear();
        }

        /// <summary>
        /// Gives the same result as GetHistTagUserAndTimefromHistTag: the indexed item, or null.
        /// </summary>
        public BELLATORHistDataUserAndTime ContainsTag(string tag)
        {
            if (tag != null && _pointHash.ContainsKey(tag))
            {
                return _pointHash[tag];
            }
            else
            {
                return null;
            }
        }

        public override void ClearCache()
        {
            base.ClearCache();
            if (_pointHash != null) _pointHash.Clear();
        }

        void BELLATORHistDatas_ItemAdded(object sender, EventArgs e)
        {
            // Any exception here, including a sender that is not an BELLATORHistDataUserAndTime, is
            // swallowed, so the item is simply left out of the index.
            try
            {
                BELLATORHistDataUserAndTime lHisDUAndT = sender as BELLATORHistDataUserAndTime;
                // A later item whose tag is already indexed stays in the list but can be reached
                // only by position.
                if (lHisDUAndT.HistTag != null && !_pointHash.ContainsKey(lHisDUAndT.HistTag))
                {
                    _pointHash.Add(lHisDUAndT.HistTag, lHisDUAndT);
                }
            }
            catch { }
        }
    }
}
