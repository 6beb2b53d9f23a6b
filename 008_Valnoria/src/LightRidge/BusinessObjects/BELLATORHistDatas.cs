using System;
using Valnoria.BusinessObjects;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
namespace Valnoria.LightRidge.BusinessObjects
{
    /// <summary>
    ///  Class for a Collection of BELLATORHistData Objects
    /// </summary>
    public class BELLATORHistDatas : CustomCollection
    {
        private Dictionary<string, BELLATORHistData> _pointHash;
        private Dictionary<string, BELLATORHistData> _pointHiatTagUIDHash;
        /// <summary>
        ///  Default Constructor
        /// </summary>
        public BELLATORHistDatas()
        {
            ItemType = (typeof(BELLATORHistData));
            _pointHash = new Dictionary<string, BELLATORHistData>();
            _pointHiatTagUIDHash = new Dictionary<string, BELLATORHistData>();
            // Subscribed in the constructor so that every added item goes through the indexing
            // handler.
            ItemAdded += new EventHandler(BELLATORHistDatas_ItemAdded);
        }
        /// <summary>
        /// Indexer to retrieve a BELLATORHistData from the Collection
        /// </summary>
        public BELLATORHistData this[int index]
        {
            // Synchronized locks on this instance. Setting an item by index also updates the
            // lookup tables.
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return (BELLATORHistData)base[index];
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                BELLATORHistData old = base[index] as BELLATORHistData;
                base[index] = value;
                if (old != null)
                {
                    BELLATORHistData found;
                    if (old.HistTag != null && _pointHash.TryGetValue(old.HistTag, out found) && ReferenceEquals(found, old))
                        _pointHash.Remove(old.HistTag);
                    if (old.HistTagUID != null && _pointHiatTagUIDHash.TryGetValue(old.HistTagUID, out found) && ReferenceEquals(found, old))
                        _pointHiatTagUIDHash.Remove(old.HistTagUID);
                }
                BELLATORHistDatas_ItemAdded(value, EventArgs.Empty);
            }
        }
        /// <summary>
        /// Indexer to retrieve a BELLATORHistData from the Collection using Tag
        /// </summary>
        public BELLATORHistData this[string histTag]
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                // Throws KeyNotFoundException for an unknown tag and ArgumentNullException for
                // null. GetHistDataFromHistTag returns null in both cases instead.
                return _pointHash[histTag];
            }
        }

        /// <summary>
        /// Method to retrieve changes to the BELLATORHistDatas Collection
        /// </summary>
        public BELLATORHistDatas GetChanges()
        {
            return (BELLATORHistDatas)base.GetChanges();
        }
        /// <summary>
        /// Raise When ClearComplete Called
        /// </summary>
        protected override void OnClearComplete()
        {
            // Empties the lookup tables after the base clear, so lookups by tag or UID never
            // return items that are no longer in the list.
            base.OnClearComplete();
            _pointHash.Clear();
            _pointHiatTagUIDHash.Clear();
        }
        /// <summary>
        /// Method to Retrieve BELLATORHistData from Collection Using HistDataTagUID
        /// </summary>
        /// <returns>BELLATORHistData; null if not found</returns>
        public BELLATORHistData GetHistDataFromHistTagUID(string histTagUID)
        {
            if (histTagUID != null && _pointHiatTagUIDHash.ContainsKey(histTagUID))
                return _pointHiatTagUIDHash[histTagUID];
            else return null;
        }
        /// <summary>
        /// Method to Retrieve BELLATORHistData from Collection Using HistDataTag
        /// </summary>
        /// <returns>BELLATORHistData; null if not found</returns>
        public BELLATORHistData GetHistDataFromHistTag(string histTag)
        {
            if (histTag != null && _pointHash.ContainsKey(histTag))
                return _pointHash[histTag];
            else
                return null;
        }
        /// <summary>
        /// Method to Sort BELLATORHistDatas by the given column
        /// </summary>
        /// <param name="sortingOrder"> sort order</param>
        /// <param name="sortColumn"> column to sort by</param>
        public void SortByFormulaExpression(int sortingOrder, string sortColumn)
        {
            HistDataComparer c = new HistDataComparer();
            c.SortingOrder = sortingOrder;
            c.SortColumn = sortColumn;
            // Changes only the order of the list. The lookup tables are keyed by tag and UID, so
            // they stay valid after sorting.
            InnerList.Sort(c);
        }
        /// <summary>
        /// Method to clear cache
        /// </summary>
        public override void ClearCache()
        {
            base.ClearCache();
            // The null checks let this run even when the tables have not been assigned yet.
            if (_pointHash != null)
                _pointHash.Clear();
            if (_pointHiatTagUIDHash != null)
                _pointHiatTagUIDHash.Clear();
        }

        /// <summary>
        /// Runs after each add, with the new item as sender. The first item seen for a tag or UID
        /// stays in the table, and later duplicates are not indexed. A null or non-BELLATORHistData
        /// sender makes the access throw; the catch ignores it, so that item is reachable only by
        /// index.
        /// </summary>
        private void BELLATORHistDatas_ItemAdded(object sender, EventArgs e)
        {
            try
            {
                BELLATORHistData returnValue = sender as BELLATORHistData;
                if (returnValue.HistTag != null && !_pointHash.ContainsKey(returnValue.HistTag))
                    _pointHash.Add(returnValue.HistTag, (returnValue));
                if (returnValue.HistTagUID != null && !_pointHiatTagUIDHash.ContainsKey(returnValue.HistTagUID))
                    _pointHiatTagUIDHash.Add(returnValue.HistTagUID, (returnValue));
            }
            catch (Exception)
            {
            }
        }
    }
}
