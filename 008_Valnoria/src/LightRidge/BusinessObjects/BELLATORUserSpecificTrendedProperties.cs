/*
 * Keeps BELLATORUserSpecificTrendedProperty items in order and mirrors them in dictUserSpProp,
 * keyed by the user ID followed by the site component property ID. Items enter the dictionary
 * through the ItemAdded handler and leave it through the clear and remove overrides.
 * GetUserSpecificTrendedPropertyByUIDAndSCPID reads the dictionary directly.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Valnoria.LightRidge.BusinessObjects
{	
	public class BELLATORUserSpecificTrendedProperties : Valnoria.BusinessObjects.CustomCollection
	{
		Dictionary<string, BELLATORSiteComponentProperty> propertyHash=new Dictionary<string, BELLATORSiteComponentProperty>();

		Hashtable hashUserRecAttr = new Hashtable();
		Dictionary<string, BELLATORUserSpecificTrendedProperty> dictUserSpProp = new Dictionary<string, BELLATORUserSpecificTrendedProperty>();
		ArrayList arrUserSpecificRecordedProperties = new ArrayList();

		string uid = "";


		public BELLATORUserSpecificTrendedProperties() : base()
		{
			this.ItemType = typeof(BELLATORUserSpecificTrendedProperty);
			this.ItemAdded += new EventHandler(BELLATORUserSpecificTrendedProperties_ItemAdded);
		}


		private void BELLATORUserSpecificTrendedProperties_ItemAdded(object sender, EventArgs e)
		{
			try 
			{
				BELLATORUserSpecificTrendedProperty userSPRecProp = sender as BELLATORUserSpecificTrendedProperty;
				// With UID "u1" and SiteComponentPropertyID "p7" the key is "u1p7". Only the first
				// item for a key is stored, and a later one sharing it stays out of the index. An
				// exception, such as one caused by a null cast result, is swallowed and that item
				// is left out.
				if(!dictUserSpProp.ContainsKey(userSPRecProp.UID + userSPRecProp.SiteComponentPropertyID))
				{
					
						dictUserSpProp.Add(userSPRecProp.UID + userSPRecProp.SiteComponentPropertyID,userSPRecProp);
				}
			}
			catch(Exception) 
			{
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
			BELLATORUserSpecificTrendedProperty userSPRecProp = value as BELLATORUserSpecificTrendedProperty;
			// The key is recomputed from the item as it is now, and the entry goes only when it
			// holds this same object, so removing an unindexed duplicate does not evict the
			// indexed item.
			if(userSPRecProp != null && dictUserSpProp.ContainsKey(userSPRecProp.UID + userSPRecProp.SiteComponentPropertyID)
				&& object.ReferenceEquals(dictUserSpProp[userSPRecProp.UID + userSPRecProp.SiteComponentPropertyID], userSPRecProp))
			{
				dictUserSpProp.Remove(userSPRecProp.UID + userSPRecProp.SiteComponentPropertyID);
			}
		}

		#region public Properties
		public new BELLATORUserSpecificTrendedProperty this[int index]
		{
			get 
			{
				return (BELLATORUserSpecificTrendedProperty)base[index];
			}
			set
			{
				base[index] = value;
			}
		}
		
		#endregion

		public new BELLATORUserSpecificTrendedProperties GetChanges() 
		{
			return (BELLATORUserSpecificTrendedProperties)base.GetChanges();
		}

		public BELLATORUserSpecificTrendedProperty GetUserSpecificTrendedPropertyByUIDAndSCPID(string uid,string scpid)
		{
			// A null part adds nothing to the concatenation, so a null uid looks up the scpid
			// alone.
			if(dictUserSpProp.ContainsKey(uid+scpid))
			{
				return dictUserSpProp[uid+scpid];
			}
			return null;
		}


	}
}
