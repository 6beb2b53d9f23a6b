/*
 * Keeps BELLATORAggregatePropertyValue items in the base list with two lookups beside it: a
 * dictionary by value ID and an AggregatePropertyValueDictionary grouping values by AggregateID.
 * Both lookups are filled only by the ItemAdded handler, which receives the added item as sender.
 * OnClearComplete and ClearCache empty both. ID and AggregateID queries go through these lookups,
 * while the mode-and-aggregate query scans the list.
 */
using System;
using System.Collections.Generic;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects;
using System.Runtime.CompilerServices;

namespace Valnoria.LightRidge.BusinessObjects
{
    public class BELLATORAggregatePropertyValues : CustomCollection
    {
        /// <summary>
        /// Keyed by value ID. The first item added with a given ID is kept, and later items with
        /// the same ID are not stored here.
        /// </summary>
        Dictionary<string, BELLATORAggregatePropertyValue> _propValHash;
        AggregatePropertyValueDictionary _aggrPropValueDict;

        public BELLATORAggregatePropertyValues()
        {
            this.ItemType = typeof(BELLATORAggregatePropertyValue);
            _propValHash = new Dictionary<string, BELLATORAggregatePropertyValue>();
            _aggrPropValueDict = new AggregatePropertyValueDictionary();
            this.ItemAdded += new EventHandler(BELLATORAggregatePropertyValues_ItemAdded);
        }

        public new BELLATORAggregatePropertyValue this[int index]
        {
            get
            {
                return (BELLATORAggregatePropertyValue)base[index];
            }
            set
            {
                base[index] = value;
            }
        }

        public new BELLATORAggregatePropertyValues GetChanges()
        {
            return (BELLATORAggregatePropertyValues)base.GetChanges();
        }

        /// <summary>
        /// Synchronized on the collection instance. A null ID returns null instead of reaching
        /// ContainsKey, which would throw.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public BELLATORAggregatePropertyValue FindAggregatePropertyValueByID(string aggPropertyValueID)
        {
            if (aggPropertyValueID != null && _propValHash.ContainsKey(aggPropertyValueID))
                return _propValHash[aggPropertyValueID];

            return null;
        }

        /// <summary>
        /// Both the ID lookup and the AggregateID grouping are emptied here.
        /// </summary>
        protected override void OnClearComplete()
        {
            base.OnClearComplete();
            _propValHash.Clear();
            _aggrPropValueDict.Clear();
        }

        /// <summary>
        /// Linear scan that returns the first item whose ModeID and AggregateID both equal the
        /// arguments (string ==), or null.
        /// </summary>
        public BELLATORAggregatePropertyValue GetAggregateValueObjectForPropertyMode(string mode,string aggregatePropID)
        {
            BELLATORAggregatePropertyValue retObject = null;
            foreach (BELLATORAggregatePropertyValue apv in this.List)
            {
                if (apv.ModeID == mode && apv.AggregateID == aggregatePropID)
                {
                    retObject = apv;
                    break;
                }
            }

            return retObject;
        }
        /// <summary>
        /// Adding the grouped values raises the new collection's own ItemAdded, so the result
        /// builds its own lookups. Both an empty group and any exception, including a null list or
        /// an item that fails the cast, give null.
        /// </summary>
        public BELLATORAggregatePropertyValues GetPropValuesCollectionByPropID(string aggregatePropID)
        {
            try
            {
                BELLATORAggregatePropertyValues apvs = new BELLATORAggregatePropertyValues();
                List<IPropertyValue> propVals = this._aggrPropValueDict.Get(aggregatePropID);
                
                foreach (BELLATORAggregatePropertyValue lrrapv in  propVals)
                {
                    apvs.Add(lrrapv);
                }
                if (apvs.Count == 0) return null;

                return apvs;
            }
            catch { return null; }
        }

        /// <summary>
        /// Returns whatever the grouping holds for the key. Any exception from the lookup is turned
        /// into null.
        /// </summary>
        public List<IPropertyValue> GetPropValuesByPropID(string aggPropID)
        {
            try
            {
                return _aggrPropValueDict.Get(aggPropID);
            }
            catch { return null; }
        }
        public override void ClearCache()
        {
            base.ClearCache();
            if (_propValHash != null) this._propValHash.Clear();
            if (_aggrPropValueDict != null) this._aggrPropValueDict.Clear();
        }
        #region Private

        /// <summary>
        /// The sender is the added item. A sender of another type becomes null, and an item with a
        /// null ID makes ContainsKey throw. The empty catch swallows both, so such items stay
        /// unindexed. Items with a null or blank AggregateID are indexed by ID only.
        /// </summary>
        void BELLATORAggregatePropertyValues_ItemAdded(object sender, EventArgs e)
        {
            BELLATORAggregatePropertyValue bellatorAggrPropVal = sender as BELLATORAggregatePropertyValue;
            try
            {
                if (!this._propValHash.ContainsKey(bellatorAggrPropVal.ID))
                    this._propValHash.Add(bellatorAggrPropVal.ID, bellatorAggrPropVal);
                if (bellatorAggrPropVal.AggregateID != null
                    && bellatorAggrPropVal.AggregateID.Trim() != "")
                    this._aggrPropValueDict.Add(bellatorAggrPropVal.AggregateID, bellatorAggrPropVal);
            }
            catch { ; }
        }
        #endregion
    }
}
