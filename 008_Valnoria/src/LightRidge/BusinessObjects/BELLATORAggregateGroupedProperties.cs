/*
 * Holds BELLATORAggregateGroupedProperty items and keeps three dictionaries in step with additions
 * through the ItemAdded handler: one keyed by AggregateGroupedPropertyID, one by AttributeName and
 * one by AggregatePropertyID and LookUpPropertiesID joined with a pipe. The ID, name and pair
 * lookups read only these dictionaries, while the filter methods scan the list and return a new
 * collection. ClearCache empties the dictionaries along with the base cache. Because the
 * dictionaries are filled only when an item is added, lookups then return null until items are
 * added again.
 */
using System;
using Valnoria.BusinessObjects;
using Valnoria.Globals.Enums;
using System.Collections.Generic;

namespace Valnoria.LightRidge.BusinessObjects
{
	/// <summary>
	/// Collection class for BELLATORAggregateGroupedProperty Objects.
	/// </summary>
	public class BELLATORAggregateGroupedProperties : CustomCollection
	{
        /// <summary>
        /// Keyed by AggregateGroupedPropertyID; when two items share an ID, the first one added
        /// stays.
        /// </summary>
        private Dictionary<string, BELLATORAggregateGroupedProperty> groupPropertyHash = new Dictionary<string, BELLATORAggregateGroupedProperty>();
        /// <summary>
        /// Keyed by AttributeName; items whose name is null are not indexed, so
        /// GetAggregateGroupPropFromName cannot find them.
        /// </summary>
        private Dictionary<string, BELLATORAggregateGroupedProperty> groupPropertyName = new Dictionary<string, BELLATORAggregateGroupedProperty>();
        /// <summary>
        /// Keyed by AggregatePropertyID + "|" + LookUpPropertiesID, for example "P1|L2"; read by
        /// GetAggregateGroupPropID.
        /// </summary>
        private Dictionary<string, BELLATORAggregateGroupedProperty> groupPropFinder = new Dictionary<string, BELLATORAggregateGroupedProperty>();
        public BELLATORAggregateGroupedProperties() : base()
		{
			this.ItemType = typeof(BELLATORAggregateGroupedProperty);
			// Subscribing here makes every later addition update the three lookup dictionaries.
			this.ItemAdded += new EventHandler(BELLATORAggregateGroupedProperties_ItemAdded);
		}

		public BELLATORAggregateGroupedProperty this[int index]
		{
			get
			{
				return (BELLATORAggregateGroupedProperty)base[index];
			}
			set
			{
				base[index] = value;
			}
		}

        public new BELLATORAggregateGroupedProperties GetChanges()
		{
			return (BELLATORAggregateGroupedProperties)base.GetChanges();
		}

        /// <summary>
        /// Answers from the dictionary alone: a null ID, or one never indexed, gives null.
        /// </summary>
        public BELLATORAggregateGroupedProperty GetAggregateGroupPropFromID(string ID)
        {
            if (ID != null && groupPropertyHash.ContainsKey(ID))
                return groupPropertyHash[ID];

            return null;
        }

        public BELLATORAggregateGroupedProperty GetAggregateGroupPropFromName(string name)
        {
            if (name != null && groupPropertyName.ContainsKey(name))
                return groupPropertyName[name];

            return null;
        }

		public override void RefreshCollection()
		{
			// Sets each item to persistent and Unchanged, then clears DeletedItems, so earlier
			// deletions are no longer tracked.
			foreach(BELLATORAggregateGroupedProperty aggGrpProp in this.List)
			{
				aggGrpProp.IsPersistent = true;
				aggGrpProp.ObjectState = DBOperation.Unchanged;
			}
			this.DeletedItems.Clear();
		}     

		/// <summary>
		/// Clears the base cache and the lookup dictionaries of the collection.
		/// </summary>
		public override void ClearCache()
		{           
            base.ClearCache();
            if (groupPropertyHash != null)
                groupPropertyHash.Clear();
            
            if (groupPropertyName != null)
                groupPropertyName.Clear();

            if (groupPropFinder != null)
                groupPropFinder.Clear();

         
		}

		private void BELLATORAggregateGroupedProperties_ItemAdded(object sender, EventArgs e)
		{
			// The sender is the item just added. Each dictionary keeps the first item registered
			// for a key, so a later duplicate is not indexed.
			BELLATORAggregateGroupedProperty aggregateGroupProp = sender as BELLATORAggregateGroupedProperty;

            if(!groupPropertyHash.ContainsKey(aggregateGroupProp.AggregateGroupedPropertyID))
                groupPropertyHash.Add(aggregateGroupProp.AggregateGroupedPropertyID, aggregateGroupProp);

            if (aggregateGroupProp.AttributeName != null && !groupPropertyName.ContainsKey(aggregateGroupProp.AttributeName))
                groupPropertyName.Add(aggregateGroupProp.AttributeName, aggregateGroupProp);

            // Concatenation turns a null ID into an empty string, so AggregatePropertyID "A" with
            // a null LookUpPropertiesID gives the key "A|".
            if (!groupPropFinder.ContainsKey(aggregateGroupProp.AggregatePropertyID  + "|" + aggregateGroupProp.LookUpPropertiesID))
                groupPropFinder.Add(aggregateGroupProp.AggregatePropertyID + "|" + aggregateGroupProp.LookUpPropertiesID, aggregateGroupProp);
        }

        /// <summary>
        /// Returns the ID of the aggregate grouped property for the given property and lookup property, using a cached lookup.
        /// </summary>
        /// <param name="siteCompPropID"></param>
        /// <param name="lookupPropID"></param>
        /// <returns></returns>
        public string GetAggregateGroupPropID(string siteCompPropID, string lookupPropID)
        {
            // Builds the key the same way as the ItemAdded handler, so "P1" and "L2" look up
            // "P1|L2". Any exception is swallowed and null is returned, as it is when no item
            // matches.
            try
            {
                BELLATORAggregateGroupedProperty aggregateGroupProp = null;

                if (groupPropFinder.ContainsKey(siteCompPropID + "|" + lookupPropID))
                    aggregateGroupProp = groupPropFinder[siteCompPropID+"|"+lookupPropID];

                if (aggregateGroupProp != null)
                {
                    return aggregateGroupProp.AggregateGroupedPropertyID;

                }
               
            }
            catch { }

            return null;
        }

        /// <summary>
        /// This method gets all the aggregate grouped property object that has a specfied siteComponentPropertyID.
        /// </summary>
        /// <param name="siteComponentPropID"></param>
        /// <returns></returns>
        public BELLATORAggregateGroupedProperties GetAggregateGroupPropFromSiteCompPropID(string siteComponentPropID)
        {
            BELLATORAggregateGroupedProperties aggregateGroupPropColObj = new BELLATORAggregateGroupedProperties();
            // Linear scan over the list; the result is a new collection, and the lookup
            // dictionaries of this one are not consulted.
            foreach (object loopObj in this)
            {
                BELLATORAggregateGroupedProperty aggregateGroupPropObj = loopObj as BELLATORAggregateGroupedProperty;
                if (aggregateGroupPropObj.AggregatePropertyID == siteComponentPropID)
                    aggregateGroupPropColObj.Add(aggregateGroupPropObj);
            }
            return aggregateGroupPropColObj;
        }

		/// <summary>
		/// Filters the Group properties collection for the given LookUpQualifierID
		/// </summary>
		/// <param name="sLookUpQualifierID"></param>
		/// <returns></returns>
		public BELLATORAggregateGroupedProperties FilterGroupPropertiesForLkUpQualifierID(string sLookUpQualifierID)
		{
			BELLATORAggregateGroupedProperties aggregateGroupPropColObj = new BELLATORAggregateGroupedProperties();
			foreach (object obj in this)
			{
				BELLATORAggregateGroupedProperty aggGroupPropObj = obj as BELLATORAggregateGroupedProperty;

				// Items added to this collection must be BELLATORAggregateGroupedProperty.
				foreach (BELLATORAggregateGroupedPropertyValue grpPropsQualifierValue in aggGroupPropObj.GroupPptiesQualifierValues)
				{
					if (grpPropsQualifierValue.LookUpQualifierID == sLookUpQualifierID)
					{
						// The Contains check adds an item only once, even when several of its
						// qualifier values carry the matching LookUpQualifierID.
						if (!aggregateGroupPropColObj.Contains(aggGroupPropObj))
							aggregateGroupPropColObj.Add(aggGroupPropObj);
					}
				}
			}
			return aggregateGroupPropColObj;
		}

        /// <summary>
        /// This method filters the Groupproperties based on the PropertyType
        /// </summary>
        /// <param name="PropertyType"></param>
        /// <returns></returns>
        public BELLATORAggregateGroupedProperties FilterGroupPropertiesByPropertyType(string PropertyType)
        {
            BELLATORAggregateGroupedProperties aggregateGroupPropColObj = new BELLATORAggregateGroupedProperties();
            foreach (object obj in this)
            {
                BELLATORAggregateGroupedProperty aggGroupPropObj = obj as BELLATORAggregateGroupedProperty;
                // Compares the argument with PropertyID, the same value GetPropertyType returns on
                // each item.
                if((aggGroupPropObj.PropertyID == PropertyType))
                    aggregateGroupPropColObj.Add(aggGroupPropObj);
                
            }
            return aggregateGroupPropColObj;
        }
      
	}
}
