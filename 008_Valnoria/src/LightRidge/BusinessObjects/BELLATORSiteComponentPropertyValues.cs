using System;
using System.Collections.Generic;

using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects.Utilities;
using System.Runtime.CompilerServices;
using Fenvevel.Utils;

namespace Valnoria.LightRidge.BusinessObjects
{
    /// <summary>
    /// Collection of site component property values, indexed by value ID and by site component
    /// property ID so lookups avoid scanning the list.
    /// </summary>
    public class BELLATORSiteComponentPropertyValues : CustomCollection
    {
        private Dictionary<String, BELLATORSiteComponentPropertyValue> _propValHash;
        private SiteComponentPropertyValueDictionary _siteCompPropValueDict;
        private Dictionary<String, BELLATORSiteComponentPropertyValue> _scpvalDictionary;

        public BELLATORSiteComponentPropertyValues()
        {
            ItemType = typeof(BELLATORSiteComponentPropertyValue);
            _propValHash = new Dictionary<String, BELLATORSiteComponentPropertyValue>();
            _scpvalDictionary = new Dictionary<string, BELLATORSiteComponentPropertyValue>();
            _siteCompPropValueDict = new SiteComponentPropertyValueDictionary();
            // Both indexes are filled only from the ItemAdded handler, so items that reach the
            // base list without raising ItemAdded are not found by the lookups.
            ItemAdded += new EventHandler(BELLATORSiteComponentPropertyValues_ItemAdded);
        }

        public new BELLATORSiteComponentPropertyValue this[int index]
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return (BELLATORSiteComponentPropertyValue)base[index];
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                base[index] = value;
            }
        }

        /// <summary>
        /// The cast holds only if the base GetChanges returns an instance of this same collection
        /// type.
        /// </summary>
        public BELLATORSiteComponentPropertyValues GetChanges()
        {
            return (BELLATORSiteComponentPropertyValues)base.GetChanges();
        }

        /// <summary>
        /// A null ID returns null instead of throwing, because Dictionary rejects null keys.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public BELLATORSiteComponentPropertyValue FindBySiteComponentPropID(String siteCompPropID)
        {
            if (siteCompPropID != null && _propValHash.ContainsKey(siteCompPropID))
                return _propValHash[siteCompPropID];
            else
                return null;
        }

        /// <summary>
        /// Get the list of property values corresponding to the given site component property id. 
        /// One very important usage is for, getting the mode wise property values for the given site component property id.
        /// Other usages are there too.
        /// </summary>
        /// <param name="siteCompPropID"></param>
        /// <returns></returns>
        public List<IPropertyValue> GetPropValuesByPropID(string siteCompPropID)
        {
            // Any failure of the dictionary lookup, including an unknown ID, is turned into a null
            // result, so callers must check for null.
            try
            {
                return _siteCompPropValueDict.Get(siteCompPropID);
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// If several values share the mode, the last one in the list wins because the loop does
        /// not break. A null list from GetPropValuesByPropID returns null, while an item that is
        /// not an BELLATORSiteComponentPropertyValue throws.
        /// </summary>
        public BELLATORSiteComponentPropertyValue GetPropValueBysiteCompAndModeID(string siteCompPropID, string modeID)
        {
            BELLATORSiteComponentPropertyValue propertyValue=null;
            List<IPropertyValue> lstPropValues = GetPropValuesByPropID(siteCompPropID);
            if (lstPropValues == null)
                return null;
            for (int i = 0; i < lstPropValues.Count; i++)
            {
                BELLATORSiteComponentPropertyValue siteCompPropVal = lstPropValues[i] as BELLATORSiteComponentPropertyValue;
                if (siteCompPropVal.ModeID == modeID)
                {
                    propertyValue = siteCompPropVal;
                }
            }
            return propertyValue;
        }

        public BELLATORSiteComponentPropertyValues GetPropValuesCollectionByPropID(string siteCompPropID)
        {
            try
            {
                BELLATORSiteComponentPropertyValues propValues = new BELLATORSiteComponentPropertyValues();
                List<IPropertyValue> val = _siteCompPropValueDict.Get(siteCompPropID);
                foreach (BELLATORSiteComponentPropertyValue pVal in val)
                {
                    propValues.Add(pVal);
                }
                // An empty result is reported as null rather than an empty collection, so callers
                // only need a null check.
                if (propValues.Count == 0)
                    return null;
                return propValues;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Gets the propert value from the _siteCompPropValueDict dictionary only, if any new property values are being added,
        /// then make sure those combination of property ids and values are added to the dictionary _siteCompPropValueDict
        /// </summary>
        /// <param name="siteCompPropID"></param>
        /// <returns></returns>
        public List<IPropertyValue> GetPropertyValuesFromPropID(string siteCompPropID)
        {
            try
            {
                // Only IDs known to the model's site component properties are looked up, so a
                // value whose property is missing from the model returns null even if it is
                // indexed here.
                BELLATORSiteComponentProperty prop = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(siteCompPropID);
                if (prop != null)
                {
                        if (_siteCompPropValueDict.ContainsKey(siteCompPropID))
                        {
                            return _siteCompPropValueDict[siteCompPropID];
                        }
                        return null;
                }
                return null;

            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Both the ID index and the property ID index are cleared here.
        /// </summary>
        protected override void OnClearComplete()
        {
            base.OnClearComplete();
            _propValHash.Clear();
            _siteCompPropValueDict.Clear();
        }
        public override void ClearCache()
        {
            base.ClearCache();
            if (_propValHash != null)
                _propValHash.Clear();
            if (_siteCompPropValueDict != null)
                _siteCompPropValueDict.Clear();
        }

        /// <summary>
        /// The added item arrives as the sender, not in the event args.
        /// </summary>
        private void BELLATORSiteComponentPropertyValues_ItemAdded(object sender, EventArgs e)
        {
            BELLATORSiteComponentPropertyValue propValue = sender as BELLATORSiteComponentPropertyValue;
            try
            {
                // On a duplicate value ID the first instance stays in the index.
                if (!_propValHash.ContainsKey(propValue.ID))
                    _propValHash.Add(propValue.ID, propValue);
                // Blank or whitespace-only property IDs are not indexed, so those values can be
                // found only by their own ID.
                if (propValue.SiteComponentPropertyID != null && propValue.SiteComponentPropertyID.Trim() != "")
                    _siteCompPropValueDict.Add(propValue.SiteComponentPropertyID, propValue);
            }
            catch
            {
            }

        }
    }
}
