/*
 * Holds BELLATORUserSpecificRecordedProperty items and indexes them in dictUserSpProp by the user
 * ID joined to the site component property ID, so GetUserSpecificRecordedPropertyByUIDAndSCPID
 * answers without scanning. The ItemAdded handler adds entries, while the clear and remove
 * overrides take them out again.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Valnoria.LightRidge.BusinessObjects
{	
	public class BELLATORUserSpecificRecordedProperties : Valnoria.BusinessObjects.CustomCollection
	{
		Dictionary<string, BELLATORSiteComponentProperty> propertyHash=new Dictionary<string, BELLATORSiteComponentProperty>();

		Hashtable hashUserRecAttr = new Hashtable();
		Dictionary<string, BELLATORUserSpecificRecordedProperty> dictUserSpProp = new Dictionary<string, BELLATORUserSpecificRecordedProperty>();
		ArrayList arrUserSpecificRecordedProperties = new ArrayList();

		string uid = "";


		public BELLATORUserSpecificRecordedProperties() : base()
		{
			this.ItemType = typeof(BELLATORUserSpecificRecordedProperty);
			this.ItemAdded += new EventHandler(BELLATORUserSpecificRecordedProperties_ItemAdded);
		}


		private void BELLATORUserSpecificRecordedProperties_ItemAdded(object sender, EventArgs e)
		{
			try 
			{
				BELLATORUserSpecificRecordedProperty userSPRecProp = sender as BELLATORUserSpecificRecordedProperty;
				// The key is plain concatenation: UID "u1" and SiteComponentPropertyID "p7" give
				// "u1p7". The first item with a key is kept, and later ones with the same key are
				// not indexed. An exception, such as one from a sender that is not this item type,
				// is caught and the item is left unindexed.
				if(!dictUserSpProp.ContainsKey(userSPRecProp.UID + userSPRecProp.SiteComponentPropertyID))
				{
					
						dictUserSpProp.Add(userSPRecProp.UID + userSPRecProp.SiteComponentPropertyID,userSPRecProp);
				}
			}
			catch(Exception ex) 
			{
				string message = ex.Message;
			}
		}

		/// <summary>
		/// The index forgets the items that leave the collection, so a later lookup neither
		/// finds a removed item nor keeps a reloaded one out.
		/// </summary>
		protected override void OnClearComplete()
		{
			base.OnClearComplete();
			dictUserSpProp.Clear();
		}

		protected override void OnRemoveComplete(int index, object value)
		{
			base.OnRemoveComplete(index, value);
			BELLATORUserSpecificRecordedProperty userSPRecProp = value as BELLATORUserSpecificRecordedProperty;
			// The key is rebuilt from the item's current values, so it matches only if UID and
			// SiteComponentPropertyID are unchanged since the add. The entry is dropped only if it
			// refers to this very object, so removing an unindexed duplicate leaves the indexed
			// one in place.
			if(userSPRecProp != null && dictUserSpProp.ContainsKey(userSPRecProp.UID + userSPRecProp.SiteComponentPropertyID)
				&& object.ReferenceEquals(dictUserSpProp[userSPRecProp.UID + userSPRecProp.SiteComponentPropertyID], userSPRecProp))
			{
				dictUserSpProp.Remove(userSPRecProp.UID + userSPRecProp.SiteComponentPropertyID);
			}
		}

		#region public Properties
		public new BELLATORUserSpecificRecordedProperty this[int index]
		{
			get 
			{
				return (BELLATORUserSpecificRecordedProperty)base[index];
			}
			set
			{
				base[index] = value;
			}
		}
		
		#endregion

		public new BELLATORUserSpecificRecordedProperties GetChanges() 
		{
			return (BELLATORUserSpecificRecordedProperties)base.GetChanges();
		}

		public BELLATORUserSpecificRecordedProperty GetUserSpecificRecordedPropertyByUIDAndSCPID(string uid,string scpid)
		{
			// The caller must pass the same two parts used when indexing, because only their
			// concatenation is looked up.
			if(dictUserSpProp.ContainsKey(uid+scpid))
			{
				return dictUserSpProp[uid+scpid];
			}
			return null;
		}


	}
}
