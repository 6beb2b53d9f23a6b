/*
 * Holds the group properties of a site component and keeps three lookup dictionaries beside the
 * list: by GroupPropertyID, by AttributeName, and by the pair of SiteComponentPropID and
 * LookUpPropertiesID. The dictionaries are filled only by the ItemAdded handler and emptied by
 * ClearCache, so lookups see only items whose addition raised that event. The filter methods
 * instead scan the list and return new collections of the matching items.
 */
using System;
using Valnoria.BusinessObjects;
using System.Collections;
using System.Collections.Generic;

namespace Valnoria.LightRidge.BusinessObjects
{
	/// <summary>
	/// Summary description for BELLATORSiteComponentGroupProperties.
	/// </summary>
	/// 
	public class BELLATORSiteComponentGroupProperties : CustomCollection
	{
		private Dictionary<string, BELLATORSiteComponentGroupProperty> groupPropertyHash = new Dictionary<string, BELLATORSiteComponentGroupProperty>();
		private Dictionary<string, BELLATORSiteComponentGroupProperty> groupPropertyName = new Dictionary<string, BELLATORSiteComponentGroupProperty>();
		/// <summary>
		/// Keyed by SiteComponentPropID and LookUpPropertiesID joined with '|', so IDs A and B give
		/// the key 'A|B'.
		/// </summary>
		private Dictionary<string, BELLATORSiteComponentGroupProperty> groupPropFinder = new Dictionary<string, BELLATORSiteComponentGroupProperty>();

		public BELLATORSiteComponentGroupProperties()
		{
			this.ItemType = typeof(BELLATORSiteComponentGroupProperty);
			this.ItemAdded += new EventHandler(BELLATORSiteComponentGroupProperties_ItemAdded);
		}

		public BELLATORSiteComponentGroupProperty this[int index]
		{
			get
			{
				return (BELLATORSiteComponentGroupProperty) base[index];
			}
			set
			{
				base[index] = value;
			}
		}


		public BELLATORSiteComponentGroupProperties GetChanges()
		{
			return (BELLATORSiteComponentGroupProperties) base.GetChanges();
		}

		public BELLATORSiteComponentGroupProperty GetSiteCompGroupPropFromID(string ID)
		{
			// A null ID returns null before the dictionary is touched, since Dictionary rejects
			// null keys.
			if (ID != null && this.groupPropertyHash.ContainsKey(ID))
				return this.groupPropertyHash[ID];
			else
			{
				return null;
			}
		}

		public BELLATORSiteComponentGroupProperty GetSiteCompGroupPropFromName(string name)
		{
			if (name != null && groupPropertyName.ContainsKey(name))
			{
				return groupPropertyName[name];
			}
			else
				return null;
		}

		public override void RefreshCollection()
		{
			// After a refresh every item is treated as stored and unchanged, and pending
			// deletions are dropped.
			foreach(BELLATORSiteComponentGroupProperty prp in List)
			{
				prp.IsPersistent = true;
				prp.ObjectState = Valnoria.Globals.Enums.DBOperation.ddoInsert;
			}
			DeletedItems.Clear();
		}

		public override void ClearCache()
		{
			base.ClearCache();
			if(groupPropertyHash != null) groupPropertyHash.Clear();
			if(groupPropertyName != null) groupPropertyName.Clear();
			if(groupPropFinder != null) groupPropFinder.Clear();
		}

		#region Event handlers

		private void BELLATORSiteComponentGroupProperties_ItemAdded(object sender, EventArgs e)
		{
			BELLATORSiteComponentGroupProperty prp = sender as BELLATORSiteComponentGroupProperty;
			// In each dictionary the first item added under a key is kept and later duplicates are
			// ignored; AttributeName is checked for null, so unnamed items are reachable only by
			// ID and by the composite key.
			if(!groupPropertyHash.ContainsKey(prp.GroupPropertyID)) groupPropertyHash.Add(prp.GroupPropertyID, prp);
			if(prp.AttributeName != null && !groupPropertyName.ContainsKey(prp.AttributeName)) groupPropertyName.Add(prp.AttributeName, prp);
			if(!groupPropFinder.ContainsKey(prp.SiteComponentPropID + "|" + prp.LookUpPropertiesID)) groupPropFinder.Add(prp.SiteComponentPropID + "|" + prp.LookUpPropertiesID, prp);
		}

		#endregion

		public string GetSiteGroupPropID(string siteCompPropID, string lookupPropID)
		{
			try
			{
				BELLATORSiteComponentGroupProperty prp = null;
				// A null argument joins as empty text, so (null, B) looks up '|B'; a missing key
				// or any exception yields null.
				if (groupPropFinder.ContainsKey(siteCompPropID + "|" + lookupPropID)) prp = groupPropFinder[siteCompPropID + "|" + lookupPropID];
				if(prp != null)
				{
					return prp.GroupPropertyID;
				}
				return null;
			}
			catch
			{
				return null;
			}
		}

		public BELLATORSiteComponentGroupProperties GetSiteCompGroupPropFromSiteCompPropID(string siteComponentPropID)
		{
			// Matches by ordinal string equality and keeps list order; no match gives an empty
			// collection, never null.
			BELLATORSiteComponentGroupProperties groupProperties = new BELLATORSiteComponentGroupProperties();
			
			IEnumerator enumerator = GetEnumerator();			
			while (enumerator.MoveNext())
			{
				BELLATORSiteComponentGroupProperty prp = enumerator.Current as BELLATORSiteComponentGroupProperty;
				if (prp.SiteComponentPropID == siteComponentPropID)
					groupProperties.Add(prp);
			}
			return groupProperties;
		}

		public BELLATORSiteComponentGroupProperties FilterGroupPropertiesForLkUpQualifierID(string sLookUpQualifierID)
		{
			BELLATORSiteComponentGroupProperties groupProperties = new BELLATORSiteComponentGroupProperties();
			
			IEnumerator enumerator = GetEnumerator();
			while (enumerator.MoveNext())
			{
				BELLATORSiteComponentGroupProperty prp = enumerator.Current as BELLATORSiteComponentGroupProperty;
				// An item is added once per matching qualifier value, so an item with two matching
				// values appears twice in the result.
				foreach(BELLATORSiteGroupPropertyQualifierValue qlfValue in prp.GroupPptiesQualifierValues)
					if (qlfValue.LookUpQualifierID == sLookUpQualifierID) 
						groupProperties.Add(prp);
					
			}
			return groupProperties;
		}

		public BELLATORSiteComponentGroupProperties FilterGroupPropertiesByPropertyType(string PropertyType)
		{
			BELLATORSiteComponentGroupProperties groupProperties = new BELLATORSiteComponentGroupProperties();
			
			IEnumerator enumerator = GetEnumerator();			
			while (enumerator.MoveNext())
			{
				BELLATORSiteComponentGroupProperty prp = enumerator.Current as BELLATORSiteComponentGroupProperty;
				// Items are matched on PropertyID against the PropertyType argument.
				if (prp.PropertyID == PropertyType)
					groupProperties.Add(prp);
			}
			return groupProperties;
		}

	

	}
}
