/*
 * Keeps LRRUOM objects in a collection plus a dictionary keyed by ID, which the ItemAdded handler
 * fills. GetUOMObjectFromID looks IDs up in the dictionary, while GetUOMObjectFromName scans the
 * collection in order. ClearCache also empties the dictionary after the base cache.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Valnoria.BusinessObjects;

namespace Valnoria.LightRidge.BusinessObjects
{
	public class LRRUOMs : CustomCollection 
	{
		public Dictionary<string,LRRUOM> uomHash = new Dictionary<string,LRRUOM>();
		
		public LRRUOMs()
		{
			this.ItemType = typeof(LRRUOM);
			this.ItemAdded += new EventHandler(LRRUOMs_ItemAdded);

		}

		public new LRRUOM this[int index]
		{
			get{return (LRRUOM)base[index];}
			set{base[index] = value;}
		}
		public new LRRUOMs GetChanges()
		{
			return (LRRUOMs)base.GetChanges();
		}
		/// <summary>
		/// Returns null for a null ID or for an ID that was never indexed.
		/// </summary>
		public LRRUOM GetUOMObjectFromID(string ID)
		{
			if (ID != null && uomHash.ContainsKey(ID))
				return uomHash[ID];
			else
				return null;
		}
		public LRRUOM GetUOMObjectFromName(string Name)
		{
			IEnumerator ienum = this.GetEnumerator();
			while (ienum.MoveNext())
			{
				LRRUOM u = ienum.Current as LRRUOM;
				if (u.Name == Name)
				{
					return u;
				}
			}
			return null;
		}

		#region overrides
		public override void ClearCache()
		{
			base.ClearCache();
			if (uomHash != null)
				uomHash.Clear();

		}

		#endregion

		#region privates

		/// <summary>
		/// Treats sender as the added LRRUOM. The first object with a given ID keeps the dictionary
		/// entry, and later duplicates are not indexed. The key is the ID the object had when it
		/// was added.
		/// </summary>
		void LRRUOMs_ItemAdded(object sender, EventArgs e)
		{
			LRRUOM uom = sender as LRRUOM;
			if (!uomHash.ContainsKey(uom.ID))
				uomHash.Add(uom.ID, uom);
		}


		#endregion


	}
}
