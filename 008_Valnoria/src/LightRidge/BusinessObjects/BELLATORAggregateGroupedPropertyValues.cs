/*
 * Holds a typed list of aggregate grouped property values and keeps keyed indexes over it, so
 * callers can find a value by ID, or by group property, lookup qualifier, lookup properties,
 * qualifier and mode, without scanning. The ItemAdded handler wired in the constructor is the only
 * place that fills the indexes. ClearCache and clearing the list empty them, so they reflect what
 * was added since the last clear. Indexed lookups build composite keys joined with "|" in the same
 * field order the handler used. Other queries scan the list and return new collections, arrays or
 * the first match by mode.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Valnoria.BusinessObjects;
using Valnoria.Globals;
using DBOperation = Valnoria.Globals.Enums.DBOperation;

namespace Valnoria.LightRidge.BusinessObjects
{
    public class BELLATORAggregateGroupedPropertyValues : CustomCollection
    {
        /// <summary>
        /// Multi-valued index by group property ID and lookup qualifier ID; unlike the string-keyed
        /// dictionaries it can hold several values per pair, which
        /// GetGroupedValuesFromGrpPropIdAndLkupQualId returns as a list.
        /// </summary>
        private AggregateGroupedPropertyValueDictionary _aggregateGrpdPropValDictionary;

        /// <summary>
        /// Index by AggregateGroupedPropertyValueID; the first value added with a given ID is kept
        /// and later duplicates are ignored.
        /// </summary>
        private Dictionary<string, BELLATORAggregateGroupedPropertyValue> AggregateGroupedValHash = new Dictionary<string, BELLATORAggregateGroupedPropertyValue>();
        /// <summary>
        /// Key is AggregateGroupPropertyID|LookUpQualifierID|ModeID, and the first value added
        /// wins. A null part becomes empty in the concatenation, so group G1, a null qualifier and
        /// mode M1 give "G1||M1", the same key as an empty qualifier.
        /// </summary>
        private Dictionary<string, BELLATORAggregateGroupedPropertyValue> _gPropValueFinder = new Dictionary<string, BELLATORAggregateGroupedPropertyValue>();
        /// <summary>
        /// Key is AggregateGroupPropertyID|LookUpPropertiesID|QualifierID|ModeID, and the first
        /// value added wins; read by GetGroupedValueObjectForPropertyMode.
        /// </summary>
        private Dictionary<string, BELLATORAggregateGroupedPropertyValue> _groupPropertyValueObjecthash = new Dictionary<string, BELLATORAggregateGroupedPropertyValue>();
        /// <summary>
        /// Key is AggregatePropertyID|LookUpPropertiesID|ModeID, filled only when all three are
        /// non-blank; unlike the other indexes, a later value with the same key replaces the
        /// earlier one.
        /// </summary>
        private Dictionary<string, BELLATORAggregateGroupedPropertyValue> _groupPropValueByModeCompIdLkPropIdHash = new Dictionary<string, BELLATORAggregateGroupedPropertyValue>();

        public BELLATORAggregateGroupedPropertyValues()
            : base()
        {
            this.ItemType = typeof(BELLATORAggregateGroupedPropertyValue);
            _aggregateGrpdPropValDictionary = new AggregateGroupedPropertyValueDictionary();
            // The handler is what fills every index, so it must be attached before any item is
            // added; collections built by the query methods wire their own handler here as well.
            this.ItemAdded += new EventHandler(BELLATORAggregateGroupedPropertyValues_ItemAdded);
        }

        public BELLATORAggregateGroupedPropertyValue this[int index]
        {
            get
            {
                return (BELLATORAggregateGroupedPropertyValue)base[index];
            }
            set
            {
                base[index] = value;
            }
        }

        public BELLATORAggregateGroupedPropertyValues GetChanges()
        {
            return (BELLATORAggregateGroupedPropertyValues)base.GetChanges();
        }

        public BELLATORAggregateGroupedPropertyValue GetAggregateGroupedPropertyValueFromID(string ID)
        {
            // The null check comes first because Dictionary.ContainsKey throws on a null key; a
            // null or unknown ID returns null.
            if (ID != null && AggregateGroupedValHash.ContainsKey(ID))
                return AggregateGroupedValHash[ID];

            return null;
        }

        /// <summary>
        /// Linear scan in list order, not an index lookup; returns an empty ArrayList when nothing
        /// matches.
        /// </summary>
        public ArrayList GetGroupedValuesinArrayFromGroupPropID(string sGroupPropID)
        {
            ArrayList arrayList = new ArrayList();
            IEnumerator enumerator = GetEnumerator();
            while (enumerator.MoveNext())
            {
                BELLATORAggregateGroupedPropertyValue aggregateGroupedPV = ((BELLATORAggregateGroupedPropertyValue)enumerator.Current);
                if (aggregateGroupedPV.AggregateGroupPropertyID == sGroupPropID)
                    arrayList.Add(aggregateGroupedPV);
            }

            return arrayList;
        }

        /// <summary>
        /// Filters by group property first, then returns the first match on ModeID in list order,
        /// or null.
        /// </summary>
        public BELLATORAggregateGroupedPropertyValue GetAggGroupValueFromAggGroupPropIDandModeID(string aggGroupPropID,string modeID)
        {
            BELLATORAggregateGroupedPropertyValue aggGrpVal = null;
            ArrayList arr = GetGroupedValuesinArrayFromGroupPropID(aggGroupPropID);
            foreach (BELLATORAggregateGroupedPropertyValue aggGrpedVal in arr)
            {
                if (aggGrpedVal.ModeID == modeID)
                {
                    aggGrpVal = aggGrpedVal;
                    break;
                }
                   
            }
            return aggGrpVal;
        }

        /// <summary>
        /// Marks every item as persistent with state DBOperation.Get; the indexes are left
        /// untouched.
        /// </summary>
        public override void RefreshCollection()
        {
            foreach (BELLATORAggregateGroupedPropertyValue propVal in List)
            {
                propVal.IsPersistent = true;
                propVal.ObjectState = DBOperation.Get;
            }
        }

        /// <summary>
        /// Clears the base cache and then all five indexes; items stay in the list, but index
        /// lookups miss until items are added again.
        /// </summary>
        public override void ClearCache()
        {
            base.ClearCache();
            if (AggregateGroupedValHash != null)
                AggregateGroupedValHash.Clear();
            if (_gPropValueFinder != null)
                _gPropValueFinder.Clear();
            if (_groupPropertyValueObjecthash != null)
                _groupPropertyValueObjecthash.Clear();
            if (_groupPropValueByModeCompIdLkPropIdHash != null)
                _groupPropValueByModeCompIdLkPropIdHash.Clear();

            if (_aggregateGrpdPropValDictionary != null)
                _aggregateGrpdPropValDictionary.Clear();
        }

        private void BELLATORAggregateGroupedPropertyValues_ItemAdded(object sender, EventArgs e)
        {
            // The sender is taken to be the added item itself, not the collection.
            BELLATORAggregateGroupedPropertyValue groupedValue = sender as BELLATORAggregateGroupedPropertyValue;
            // QualifierName is set from the model's qualifier list only when QualifierID is
            // non-blank and resolves; otherwise the name is left as it was.
            if (groupedValue.QualifierID != null && groupedValue.QualifierID.Trim() != "")
            {
                BELLATORQualifier qualifierObj = BELLATORModel.ChildModel.Qualifiers.getQualifierObjectForQualifierID(groupedValue.QualifierID);

                if (qualifierObj != null)
                    groupedValue.QualifierName = qualifierObj.Name;

            }

            if (!AggregateGroupedValHash.ContainsKey(groupedValue.AggregateGroupedPropertyValueID))
            {
                AggregateGroupedValHash.Add(groupedValue.AggregateGroupedPropertyValueID, groupedValue);
            }

            if (!_gPropValueFinder.ContainsKey(groupedValue.AggregateGroupPropertyID + "|" + groupedValue.LookUpQualifierID + "|" + groupedValue.ModeID))
            {
                _gPropValueFinder.Add(groupedValue.AggregateGroupPropertyID + "|" + groupedValue.LookUpQualifierID + "|" + groupedValue.ModeID, groupedValue);
            }

            if (!_groupPropertyValueObjecthash.ContainsKey(groupedValue.AggregateGroupPropertyID + "|" + groupedValue.LookUpPropertiesID + "|" + groupedValue.QualifierID + "|" + groupedValue.ModeID))
            {
                _groupPropertyValueObjecthash.Add(groupedValue.AggregateGroupPropertyID + "|" + groupedValue.LookUpPropertiesID + "|" + groupedValue.QualifierID + "|" + groupedValue.ModeID, groupedValue);
            }

            // Only pairs with both parts non-null go into the multi-valued index; empty strings
            // still pass.
            if (groupedValue.AggregateGroupPropertyID != null && groupedValue.LookUpQualifierID != null)
            {
                _aggregateGrpdPropValDictionary.Add(groupedValue.AggregateGroupPropertyID, groupedValue.LookUpQualifierID, groupedValue);
            }

            if (groupedValue.AggregatePropertyID != null && groupedValue.AggregatePropertyID.Trim() != "" &&
                groupedValue.LookUpPropertiesID != null && groupedValue.LookUpPropertiesID.Trim() != "" &&
               groupedValue.ModeID != null && groupedValue.ModeID.Trim() != "")
            {

                // Indexer assignment replaces an existing entry. If two values share the key
                // A1|L1|M1, GetGroupedValueObjectForModeSiteCompAndLookUpProp returns the one
                // added later.
                if (_groupPropValueByModeCompIdLkPropIdHash.ContainsKey(groupedValue.AggregatePropertyID + "|" +
                                                                        groupedValue.LookUpPropertiesID + "|" +
                                                                        groupedValue.ModeID))
                    _groupPropValueByModeCompIdLkPropIdHash[groupedValue.AggregatePropertyID + "|" +
                                                            groupedValue.LookUpPropertiesID + "|" + groupedValue.ModeID] =
                        groupedValue;
                else _groupPropValueByModeCompIdLkPropIdHash.Add(groupedValue.AggregatePropertyID + "|" + groupedValue.LookUpPropertiesID + "|" + groupedValue.ModeID, groupedValue);
            }
        }

        /// <summary>
        /// Builds the same key as _gPropValueFinder, so ("G1","Q1","M1") looks up "G1|Q1|M1" and
        /// returns that value's PropertyValue. A miss or any exception gives "", so an empty result
        /// cannot tell a missing entry from an empty value.
        /// </summary>
        public string GetQualifierValue(string GroupPropID, string lookUpQualifierID, string modeID)
        {
            BELLATORAggregateGroupedPropertyValue _aggGrPprop = null;
            try
            {
                if (_gPropValueFinder.ContainsKey(GroupPropID + "|" + lookUpQualifierID + "|" + modeID))
                    _aggGrPprop = _gPropValueFinder[GroupPropID + "|" + lookUpQualifierID + "|" + modeID];

                if (_aggGrPprop != null)
                    return _aggGrPprop.PropertyValue;

                return "";
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Same lookup as GetQualifierValue, but returns ActualPropertyValue.
        /// </summary>
        public string GetActualQualifierValue(string GroupPropID, string lookUpQualifierID, string modeID)
        {
            BELLATORAggregateGroupedPropertyValue _aggGrPprop = null;
            try
            {
                if (_gPropValueFinder.ContainsKey(GroupPropID + "|" + lookUpQualifierID + "|" + modeID))
                    _aggGrPprop = _gPropValueFinder[GroupPropID + "|" + lookUpQualifierID + "|" + modeID];

                if (_aggGrPprop != null)
                    return _aggGrPprop.ActualPropertyValue;

                return "";
            }
            catch
            {
                return "";
            }
        }
        /// <summary>
        /// Writes PropertyValue on the instance found through the index, which is the object held
        /// in the list. Returns false when the key is missing or an exception occurs.
        /// </summary>
        public bool SetQualifierValue(string GroupPropID, string lookUpQualifierID, string modeID, string val)
        {
            BELLATORAggregateGroupedPropertyValue _aggGrPprop = null;
            try
            {
                if (_gPropValueFinder.ContainsKey(GroupPropID + "|" + lookUpQualifierID + "|" + modeID))
                    _aggGrPprop = _gPropValueFinder[GroupPropID + "|" + lookUpQualifierID + "|" + modeID];

                if (_aggGrPprop != null)
                {
                    _aggGrPprop.PropertyValue = val;
                    return true;
                }

                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Every keyed cache is cleared here along with the list.
        /// </summary>
        protected override void OnClearComplete()
        {
            base.OnClearComplete();
            AggregateGroupedValHash.Clear();
            _gPropValueFinder.Clear();
            _groupPropertyValueObjecthash.Clear();
            _groupPropValueByModeCompIdLkPropIdHash.Clear();
            if (_aggregateGrpdPropValDictionary != null)
                _aggregateGrpdPropValDictionary.Clear();
        }

        /// <summary>
        /// Scans the whole list regardless of group property and returns the PropertyValue of the
        /// first item with the given mode, or "".
        /// </summary>
        public string GetAggregateGroupedPropertyValueForMode(string mode)
        {
            string aggGroupPropVal = "";

            foreach (BELLATORAggregateGroupedPropertyValue aggGroupedProp in List)
            {
                if (aggGroupedProp.ModeID == mode)
                {
                    aggGroupPropVal = aggGroupedProp.PropertyValue;
                    break;
                }
            }

            return aggGroupPropVal;
        }
        /// <summary>
        /// Returns the stored instance of the first item in list order whose ModeID matches, or
        /// null.
        /// </summary>
        public BELLATORAggregateGroupedPropertyValue GetAggregateGroupedPropertyValueObjectForMode(string mode)
        {
            BELLATORAggregateGroupedPropertyValue aggGroupPropVal = null;

            foreach (BELLATORAggregateGroupedPropertyValue aggGroupedProp in List)
            {
                if (aggGroupedProp.ModeID == mode)
                {
                    aggGroupPropVal = new BELLATORAggregateGroupedPropertyValue();
                    aggGroupPropVal = aggGroupedProp;
                    break;
                }
            }

            return aggGroupPropVal;
        }

        /// <summary>
        /// Any exception from the multi-valued index becomes a null result.
        /// </summary>
        public List<BELLATORAggregateGroupedPropertyValue> GetGroupedValuesFromGrpPropIdAndLkupQualId(string grpPropId, string lkupQualId)
        {
            try
            {
                return _aggregateGrpdPropValDictionary.Get(grpPropId, lkupQualId);
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// Arguments must follow the key order built in the ItemAdded handler; a null part counts
        /// as empty.
        /// </summary>
        public BELLATORAggregateGroupedPropertyValue GetGroupedValueObjectForPropertyMode(string groupPropID, string lookUpPropertiesID, string qualifierID, string modeID)
        {
            try
            {
                string key = groupPropID + "|" + lookUpPropertiesID + "|" + qualifierID + "|" + modeID;

                if (_groupPropertyValueObjecthash.ContainsKey(key))
                    return _groupPropertyValueObjecthash[key];

                return null;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// siteCompPropID is matched against AggregatePropertyID. Values added with any blank part
        /// of that key never enter this index, so they return null here.
        /// </summary>
        public BELLATORAggregateGroupedPropertyValue GetGroupedValueObjectForModeSiteCompAndLookUpProp(string siteCompPropID, string lookUpPropID, string modeID)
        {
            try
            {
                string key = siteCompPropID + "|" + lookUpPropID + "|" + modeID;

                if (_groupPropValueByModeCompIdLkPropIdHash.ContainsKey(key))
                    return _groupPropValueByModeCompIdLkPropIdHash[key];

                return null;
            }
            catch
            {
                return null;
            }
        }


        /// <summary>
        /// Sets PropertyValue only on the first item with the mode, and returns true whether or not
        /// one was found.
        /// </summary>
        public bool WriteGroupedValueeForPropertyMode(string mode, string val)
        {
            foreach (BELLATORAggregateGroupedPropertyValue aggGroupedProp in List)
            {
                if (aggGroupedProp.ModeID == mode)
                {
                    aggGroupedProp.PropertyValue = val;
                    break;
                }
            }

            return true;
        }

        /// <summary>
        /// Returns a new collection of the matches; its keyed lookups depend on the ItemAdded
        /// handler its own constructor wires.
        /// </summary>
        public BELLATORAggregateGroupedPropertyValues GetGroupedValuesFromGroupPropID(string sGroupPropID)
        {
            BELLATORAggregateGroupedPropertyValues aggregateGroupedPropertyValues = new BELLATORAggregateGroupedPropertyValues();
            IEnumerator enumerator = GetEnumerator();
            while (enumerator.MoveNext())
            {
                BELLATORAggregateGroupedPropertyValue aggregateGroupedPV = ((BELLATORAggregateGroupedPropertyValue)enumerator.Current);
                if (aggregateGroupedPV.AggregateGroupPropertyID == sGroupPropID)
                    aggregateGroupedPropertyValues.Add(aggregateGroupedPV);
            }

            return aggregateGroupedPropertyValues;
        }

        /// <summary>
        /// Linear filter on LookUpQualifierID alone; no match gives an empty collection, not null.
        /// </summary>
        public BELLATORAggregateGroupedPropertyValues GetGroupedValuesFromLkupQualID(string sLookUpQualifierID)
        {
            BELLATORAggregateGroupedPropertyValues aggregateGroupedPropertyValues = new BELLATORAggregateGroupedPropertyValues();
            IEnumerator enumerator = GetEnumerator();
            while (enumerator.MoveNext())
            {
                BELLATORAggregateGroupedPropertyValue aggregateGroupedPV = ((BELLATORAggregateGroupedPropertyValue)enumerator.Current);
                if (aggregateGroupedPV.LookUpQualifierID == sLookUpQualifierID)
                    aggregateGroupedPropertyValues.Add(aggregateGroupedPV);
            }

            return aggregateGroupedPropertyValues;
        }

        public BELLATORAggregateGroupedPropertyValues GetGroupedValuesFromLkupQualIDAndGrpPropId(string sLookUpQualifierID, string grpPropID)
        {
            BELLATORAggregateGroupedPropertyValues aggregateGroupedPropertyValues = new BELLATORAggregateGroupedPropertyValues();
            IEnumerator enumerator = GetEnumerator();
            while (enumerator.MoveNext())
            {
                BELLATORAggregateGroupedPropertyValue aggregateGroupedPV = ((BELLATORAggregateGroupedPropertyValue)enumerator.Current);
                if (aggregateGroupedPV.LookUpQualifierID == sLookUpQualifierID && aggregateGroupedPV.AggregateGroupPropertyID == grpPropID)
                {
                    // The Contains check keeps a single entry when the same instance appears twice
                    // in this list.
                    if (!aggregateGroupedPropertyValues.Contains(aggregateGroupedPV))
                        aggregateGroupedPropertyValues.Add(aggregateGroupedPV);
                }
            }

            return aggregateGroupedPropertyValues;
        }

        /// <summary>
        /// Same as the method above, but matches LookUpPropertiesID instead of LookUpQualifierID.
        /// </summary>
        public BELLATORAggregateGroupedPropertyValues GetGroupedValuesFromLkupPropIDAndGrpPropID(string sLookUpPropID,
                                                                                         string grpPropID)
        {
            BELLATORAggregateGroupedPropertyValues aggregateGroupedPropertyValues = new BELLATORAggregateGroupedPropertyValues();
            IEnumerator enumerator = GetEnumerator();
            while (enumerator.MoveNext())
            {
                BELLATORAggregateGroupedPropertyValue aggregateGroupedPV = ((BELLATORAggregateGroupedPropertyValue)enumerator.Current);
                if (aggregateGroupedPV.LookUpPropertiesID == sLookUpPropID && aggregateGroupedPV.AggregateGroupPropertyID == grpPropID)
                {
                    if (!aggregateGroupedPropertyValues.Contains(aggregateGroupedPV))
                        aggregateGroupedPropertyValues.Add(aggregateGroupedPV);
                }
            }

            return aggregateGroupedPropertyValues;
        }
    }
}
