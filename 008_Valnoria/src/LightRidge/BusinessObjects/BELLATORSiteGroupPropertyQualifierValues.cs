/*
 * Holds site group property qualifier value records and keeps several lookup indexes over them, so
 * that a value can be found by its own ID, by group property, lookup qualifier and mode, or by
 * site component property, lookup property and mode. Each time an item is added, the ItemAdded
 * handler fills in the item's qualifier name and registers the item in the indexes that its key
 * fields allow. OnClearComplete and ClearCache empty all the indexes together with the list. The
 * keyed getters and setters read the indexes, while the mode and ID filters scan the list itself.
 */
using System;
using System.Collections.Generic;
using Valnoria.Globals;
using Valnoria.BusinessObjects ;
using Valnoria.LightRidge.BusinessObjects.Utilities;
using System.Collections;


namespace Valnoria.LightRidge.BusinessObjects
{
	public class BELLATORSiteGroupPropertyQualifierValues : CustomCollection
	{
		private SiteComponentGroupedPropertyValueDictionary _siteCpntGrpdPropValDictionary;
		private DictionaryForGroupProps _groupPropsDictionary;

		/// <summary>
		/// Keyed by SiteGroupPropertyQualifierValueID. When two items share an ID, the first one
		/// added stays in the index.
		/// </summary>
		private Dictionary<string, BELLATORSiteGroupPropertyQualifierValue > groupPropertyFracValHash = new Dictionary<string, BELLATORSiteGroupPropertyQualifierValue>();
		/// <summary>
		/// Keyed by "GroupPropertyID|LookUpQualifierID|ModeID", with the first item added for a key
		/// kept. GetQualifierValue, GetQualifierValueObject, GetActualQualifierValue and
		/// SetQualifierValue all read this index.
		/// </summary>
		private Dictionary<string, BELLATORSiteGroupPropertyQualifierValue > _gPropValueFinder =
					new Dictionary<string, BELLATORSiteGroupPropertyQualifierValue>();
        /// <summary>
        /// Keyed by "GroupPropertyID|LookUpPropertiesID|QualifierID|ModeID", with the first item
        /// added for a key kept. Only the four-argument GetQualifierValueObjectForPropertyMode
        /// reads it.
        /// </summary>
        private Dictionary<string, BELLATORSiteGroupPropertyQualifierValue> _groupPropertyValueObjecthash =
                    new Dictionary<string, BELLATORSiteGroupPropertyQualifierValue>();
        /// <summary>
        /// Keyed by "SiteComponentPropID|LookUpPropertiesID|ModeID". Unlike the other indexes, a
        /// later item with the same key replaces the earlier one.
        /// </summary>
        private Dictionary<string, BELLATORSiteGroupPropertyQualifierValue> _groupPropValueByModeCompIdLkPropIdHash =
                    new Dictionary<string, BELLATORSiteGroupPropertyQualifierValue>();


		public BELLATORSiteGroupPropertyQualifierValues()
		{
			ItemType = typeof(BELLATORSiteGroupPropertyQualifierValue);
			_siteCpntGrpdPropValDictionary = new SiteComponentGroupedPropertyValueDictionary();
			_groupPropsDictionary = new DictionaryForGroupProps();
			// The indexes are filled only through this handler, so they stay current only for
			// items that pass through the add path that raises ItemAdded.
			ItemAdded += new EventHandler(BELLATORSiteGroupPropertyQualifierValues_ItemAdded);
		}

		public BELLATORSiteGroupPropertyQualifierValue this[int index]
		{
			get
			{
				return (BELLATORSiteGroupPropertyQualifierValue)base[index];
			}
			set
			{
				base[index] = value;
			}
		}

		public BELLATORSiteGroupPropertyQualifierValues GetChanges()
		{
			return (BELLATORSiteGroupPropertyQualifierValues)base.GetChanges();
		}
		/// <summary>
		/// Returns null instead of throwing when the ID is null or has not been indexed.
		/// </summary>
		public BELLATORSiteGroupPropertyQualifierValue GetSiteCompGroupPropFracValFromID(string ID)
		{
			if (ID != null && groupPropertyFracValHash.ContainsKey(ID))
			{
				return groupPropertyFracValHash[ID];
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Returns the stored list for the group property, or null when the ID is null or not
		/// present.
		/// </summary>
		public List<IPropertyValue> GetGroupQualifierValuesinArrayFromGroupPropID(string sGroupPropID)
		{
			if (sGroupPropID != null && _groupPropsDictionary.ContainsKey(sGroupPropID))
			{
				return _groupPropsDictionary[sGroupPropID];
			}
			else
			{
				return null;
			}
		}
	
		/// <summary>
		/// Treats sender as the item that was just added. It reads every key field once and then
		/// updates each index in turn.
		/// </summary>
		void BELLATORSiteGroupPropertyQualifierValues_ItemAdded(object sender, EventArgs e)
		{
			BELLATORSiteGroupPropertyQualifierValue GroupPropQualifierVal = sender as BELLATORSiteGroupPropertyQualifierValue;
			string qualifierID = GroupPropQualifierVal.QualifierID;
			string siteGpPropQualifierId = GroupPropQualifierVal.SiteGroupPropertyQualifierValueID;
			string groupPropertyID = GroupPropQualifierVal.GroupPropertyID;
			string lookUpQualifierID = GroupPropQualifierVal.LookUpQualifierID;
            string lookUpPropID = GroupPropQualifierVal.LookUpPropertiesID;
            string siteComPropID = GroupPropQualifierVal.SiteComponentPropID;
            string modeID = GroupPropQualifierVal.ModeID;
		
			BELLATORQualifier qualifier;
			// A blank or whitespace-only qualifier ID skips the model lookup. An ID the model does
			// not know leaves QualifierName unchanged.
			if (qualifierID != null && qualifierID.Trim() != "" )
			{
				qualifier = BELLATORModel.ChildModel.Qualifiers.getQualifierObjectForQualifierID(qualifierID);
				if (qualifier != null)
					GroupPropQualifierVal.QualifierName = qualifier.Name;
			}
			if (! groupPropertyFracValHash.ContainsKey(siteGpPropQualifierId))
				groupPropertyFracValHash.Add(siteGpPropQualifierId, GroupPropQualifierVal);
            
            // A null key part becomes empty text in the concatenation. For example, an item with
            // group "G1", lookup qualifier "LQ1" and no mode is indexed as "G1|LQ1|".
            if (!_gPropValueFinder.ContainsKey(groupPropertyID + "|" + lookUpQualifierID + "|" + modeID))
				_gPropValueFinder.Add(groupPropertyID + "|" + lookUpQualifierID + "|" + modeID,
						GroupPropQualifierVal);

            if (!_groupPropertyValueObjecthash.ContainsKey(groupPropertyID + "|" + lookUpPropID + "|" + qualifierID + "|" + modeID))
                _groupPropertyValueObjecthash.Add(groupPropertyID + "|" + lookUpPropID + "|" + qualifierID + "|" + modeID,
                        GroupPropQualifierVal);
            
            // Both IDs are required here because this index is queried by the pair through
            // GetQualifierValuesFromGrpPropIdAndLkupQualId.
            if (groupPropertyID != null && lookUpQualifierID != null)
			{
				_siteCpntGrpdPropValDictionary.Add(groupPropertyID, lookUpQualifierID, GroupPropQualifierVal);
			}
			if (groupPropertyID != null)
			{
				_groupPropsDictionary.Add(groupPropertyID, GroupPropQualifierVal);
			}
            // An item is indexed here only when all three parts are non-blank. A lookup with any
            // blank part therefore finds nothing in this index.
            if (siteComPropID != null && siteComPropID.Trim() != "" && lookUpPropID != null &&
                    lookUpPropID.Trim() != "" && modeID != null && modeID.Trim() != "" )
            {
                if (_groupPropValueByModeCompIdLkPropIdHash.ContainsKey(siteComPropID + "|" + lookUpPropID + "|" + modeID))
                {
                    _groupPropValueByModeCompIdLkPropIdHash[siteComPropID + "|" + lookUpPropID + "|" + modeID] = GroupPropQualifierVal;
                }
                else
                {
                    _groupPropValueByModeCompIdLkPropIdHash.Add(siteComPropID + "|" + lookUpPropID + "|" + modeID, GroupPropQualifierVal);
                }
            }
                
		}
		/// <summary>
		/// The three arguments are joined in the same order used when the item was indexed. For
		/// example, ("G1", "LQ2", "M1") looks up "G1|LQ2|M1". A missing key, or any exception,
		/// yields "".
		/// </summary>
		public string GetQualifierValue(string GroupPropID, string lookUpQualifierID, string modeID)
		{
			BELLATORSiteGroupPropertyQualifierValue gpPropQualifierVal = null;

			try
			{
				if (_gPropValueFinder.ContainsKey(GroupPropID + "|" + lookUpQualifierID + "|" + modeID))
					gpPropQualifierVal = _gPropValueFinder[GroupPropID + "|" + lookUpQualifierID + "|" + modeID];
				if (gpPropQualifierVal != null) return gpPropQualifierVal.PropertyValue;

				return "";
			}
			catch { return ""; }
		}
		/// <summary>
		/// Returns the indexed item itself, or null when the key is missing or an exception occurs.
		/// </summary>
		public BELLATORSiteGroupPropertyQualifierValue GetQualifierValueObject(string GroupPropID, string lookUpQualifierID, string modeID)
		{
			BELLATORSiteGroupPropertyQualifierValue gpPropQualifierVal = null;

			try
			{
				if (_gPropValueFinder.ContainsKey(GroupPropID + "|" + lookUpQualifierID + "|" + modeID))
					gpPropQualifierVal = _gPropValueFinder[GroupPropID + "|" + lookUpQualifierID + "|" + modeID];
				

				return gpPropQualifierVal;
			}
			catch { return null; }
		}

		/// <summary>
		/// Uses the same key as GetQualifierValue but returns the item's ActualPropertyValue
		/// instead of PropertyValue.
		/// </summary>
		public string GetActualQualifierValue(string GroupPropID, string lookUpQualifierID, string modeID)
		{
			BELLATORSiteGroupPropertyQualifierValue gpPropQualifierVal = null;

			try
			{
				if (_gPropValueFinder.ContainsKey(GroupPropID + "|" + lookUpQualifierID + "|" + modeID))
					gpPropQualifierVal = _gPropValueFinder[GroupPropID + "|" + lookUpQualifierID + "|" + modeID];
				if (gpPropQualifierVal != null) return gpPropQualifierVal.ActualPropertyValue;

				return "";
			}
			catch { return ""; }
		}

		/// <summary>
		/// Writes through the item's PropertyValue setter. Returns false when no item is indexed
		/// under the key or when the write throws.
		/// </summary>
		public bool SetQualifierValue(string GroupPropID, string lookUpQualifierID, string modeID, string val)
		{
			BELLATORSiteGroupPropertyQualifierValue gpPropQualifierVal = null;
			
			try
			{
				if (_gPropValueFinder.ContainsKey(GroupPropID + "|" + lookUpQualifierID + "|" + modeID))
					gpPropQualifierVal = _gPropValueFinder[GroupPropID + "|" + lookUpQualifierID + "|" + modeID];
				
				if (gpPropQualifierVal != null)
				{
					gpPropQualifierVal.PropertyValue = val;
					return true;
				}

				return false;
			}
			catch { return false; }
		}
		/// <summary>
		/// Empties every index after the base list is cleared. Otherwise the indexes would go on
		/// returning items that are no longer in the list.
		/// </summary>
		protected override void OnClearComplete()
		{
			base.OnClearComplete();
			groupPropertyFracValHash.Clear();
			_gPropValueFinder.Clear();
			_groupPropertyValueObjecthash.Clear();
			_groupPropValueByModeCompIdLkPropIdHash.Clear();
			_siteCpntGrpdPropValDictionary.Clear();
			_groupPropsDictionary.Clear();
		}

		/// <summary>
		/// Scans the whole list in order and returns the PropertyValue of the first item with the
		/// given ModeID, whatever its group property. Returns "" when no item matches.
		/// </summary>
		public string GetQualifierValueForPropertyMode(string mode)
		{
			string value = "";
		
			foreach (BELLATORSiteGroupPropertyQualifierValue item in List)
			{
				if (item.ModeID == mode)
				{
					value = item.PropertyValue;
					break;
				}
			}
			return value;
		}

		/// <summary>
		/// Returns the first list item whose ModeID matches, not a copy of it, or null when none
		/// matches.
		/// </summary>
		public BELLATORSiteGroupPropertyQualifierValue GetQualifierValueObjectForPropertyMode(string mode)
		{
			BELLATORSiteGroupPropertyQualifierValue qualifiedValue = null;
			foreach (BELLATORSiteGroupPropertyQualifierValue item in List)
			{
				if (item.ModeID == mode)
				{
					qualifiedValue = new BELLATORSiteGroupPropertyQualifierValue();
					qualifiedValue = item;
					break;
				}
			}
			return qualifiedValue;
		}

        /// <summary>
        /// Delegates the lookup to the pair index filled when both the group property ID and the
        /// lookup qualifier ID were non-null.
        /// </summary>
        public List<IPropertyValue> GetQualifierValuesFromGrpPropIdAndLkupQualId(string grpPropId, string lkupQualId)
		{
            return _siteCpntGrpdPropValDictionary.Get(grpPropId, lkupQualId);

		}
		/// <summary>
		/// Narrows the search to the group property's list first, then returns the first item in
		/// that list with the mode. Returns null when the group property has no list.
		/// </summary>
		public BELLATORSiteGroupPropertyQualifierValue GetGroupQualifierValueFromGroupPropIDandModeID(string groupPropID, string modeID)
		{
			BELLATORSiteGroupPropertyQualifierValue gPropVal = null;
			List<IPropertyValue>  groupQValueArray = GetGroupQualifierValuesinArrayFromGroupPropID(groupPropID);
			if (groupQValueArray == null)
				return null;
			foreach (BELLATORSiteGroupPropertyQualifierValue item in groupQValueArray)
			{
				if (item.ModeID == modeID)
				{
					gPropVal = item;
					break;
				}
			}

			return gPropVal;
		}
        /// <summary>
        /// The key order (group property, lookup property, qualifier, mode) must match the order
        /// used in the ItemAdded handler, or the lookup misses.
        /// </summary>
        public BELLATORSiteGroupPropertyQualifierValue GetQualifierValueObjectForPropertyMode(string groupPropID, string lookUpPropertiesID, string qualifierID, string modeID)
        {
            string hashKey = null;

            try
            {
                hashKey = groupPropID + "|" + lookUpPropertiesID + "|" + qualifierID + "|" + modeID;
                if (_groupPropertyValueObjecthash.ContainsKey(hashKey))
                    return _groupPropertyValueObjecthash[hashKey];

                return null;

            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Returns null on a miss or an exception. Items with a blank site component property,
        /// lookup property or mode are never found through this method.
        /// </summary>
        public BELLATORSiteGroupPropertyQualifierValue GetQualifierValueObjectForModeSiteCompAndLookUpProp(string siteCompPropID, string lookUpPropID, string modeID)
        {
            string hashKey = null;

            try
            {
                hashKey = siteCompPropID + "|" + lookUpPropID + "|" + modeID;
                if (_groupPropValueByModeCompIdLkPropIdHash.ContainsKey(hashKey))
                    return _groupPropValueByModeCompIdLkPropIdHash[hashKey];

                return null;

            }
            catch
            {
                return null;
            }
        }
		/// <summary>
		/// Only the first item with the mode is updated. The method returns true even when no item
		/// matched.
		/// </summary>
		public bool WriteQualifierValueForPropertyMode(string mode, string val)
		{
			foreach (BELLATORSiteGroupPropertyQualifierValue item in List)
			{
				if (item.ModeID == mode)
				{
					item.PropertyValue = val;
					break;
				}
			}
			return true;

		}
        /// <summary>
        /// Reads the same group property index as GetGroupQualifierValuesinArrayFromGroupPropID,
        /// but through the dictionary's Get method instead of a ContainsKey check.
        /// </summary>
        public List<IPropertyValue> GetGroupQualifierValuesFromGroupPropID(string sGroupPropID)
		{
            return _groupPropsDictionary.Get(sGroupPropID);
		}
		/// <summary>
		/// Builds a new collection of the items whose SiteComponentPropID equals the argument
		/// exactly. A null argument matches items whose ID is null.
		/// </summary>
		public  BELLATORSiteGroupPropertyQualifierValues GetGroupQualifierValuesFromSiteComPropID(string siteComPropID)
		{
			BELLATORSiteGroupPropertyQualifierValues retVal = new BELLATORSiteGroupPropertyQualifierValues();
			IEnumerator myEnum = GetEnumerator();
			while ( myEnum.MoveNext() )
			{
				BELLATORSiteGroupPropertyQualifierValue item = myEnum.Current as BELLATORSiteGroupPropertyQualifierValue ;
				if ( item.SiteComponentPropID  == siteComPropID  )
					retVal.Add(item);
			}

			return retVal;
		}
		/// <summary>
		/// Builds a new collection of the items whose LookUpQualifierID equals the argument
		/// exactly.
		/// </summary>
		public BELLATORSiteGroupPropertyQualifierValues GetGroupQualifierValuesFromLkupQualID(string sLookUpQualifierID)
		{
			BELLATORSiteGroupPropertyQualifierValues retVal = new BELLATORSiteGroupPropertyQualifierValues();
			IEnumerator myEnum = GetEnumerator();
			// Not use foreach as it caused error referenced in the defect 3155
			while (myEnum.MoveNext())
			{
				BELLATORSiteGroupPropertyQualifierValue item = myEnum.Current as BELLATORSiteGroupPropertyQualifierValue;
				if (item.LookUpQualifierID  == sLookUpQualifierID  )
					retVal.Add(item);
			}

			return retVal;
		}
		/// <summary>
		/// An item is included only when both its lookup property ID and its group property ID
		/// match.
		/// </summary>
		public BELLATORSiteGroupPropertyQualifierValues   GetGroupQualifierValuesFromLkupPropIDAndGrpPropID(string sLookUpPropID, string grpPropID)
		{
			BELLATORSiteGroupPropertyQualifierValues  retVal = new BELLATORSiteGroupPropertyQualifierValues();
			IEnumerator myEnum = GetEnumerator();
			while ( myEnum.MoveNext() )
			{
				BELLATORSiteGroupPropertyQualifierValue item = myEnum.Current as BELLATORSiteGroupPropertyQualifierValue ;
				if ( item.LookUpPropertiesID  == sLookUpPropID && item.GroupPropertyID == grpPropID )
					retVal.Add(item);
			}
			return retVal;
		}

		/// <summary>
		/// Stops at the first item that matches both the site component property and the mode.
		/// Returns false after scanning the whole list without a match.
		/// </summary>
		public bool GroupPropertiesValueExistForMode(string sSiteComponentPropID,string modeID )
		{
			BELLATORSiteGroupPropertyQualifierValues  retVal = new BELLATORSiteGroupPropertyQualifierValues();
			IEnumerator myEnum = GetEnumerator();
			while ( myEnum.MoveNext() )
			{
				BELLATORSiteGroupPropertyQualifierValue item = myEnum.Current as BELLATORSiteGroupPropertyQualifierValue ;
				if ( item.SiteComponentPropID  == sSiteComponentPropID && item.ModeID == modeID )
					return true; 
			}
			return false;
		}
	
		/// <summary>
		/// Clears the base cache first, then each index. Each index is checked for null before it
		/// is cleared.
		/// </summary>
		public override void ClearCache()
		{
			base.ClearCache();
			if(groupPropertyFracValHash != null)
			groupPropertyFracValHash.Clear();
			
			if(_gPropValueFinder != null)
			_gPropValueFinder.Clear();
            if (this._groupPropertyValueObjecthash != null)
                this._groupPropertyValueObjecthash.Clear();
            if (this._groupPropValueByModeCompIdLkPropIdHash != null)
                this._groupPropValueByModeCompIdLkPropIdHash.Clear();
            if (this._siteCpntGrpdPropValDictionary != null)
                this._siteCpntGrpdPropValDictionary.Clear();
            if (this._groupPropsDictionary != null)
                this._groupPropsDictionary.Clear();
		}
       
	}
}
