/*
 * Holds conditional format records in a typed collection with two lookups filled by the ItemAdded
 * handler: one by ID, keeping the first item, and one by PropertyID, keeping the last. Only
 * additions update them, and ClearCache empties both along with the base cache.
 */
using System;
using Valnoria.BusinessObjects;
using System.Collections.Generic;

namespace Valnoria.LightRidge.BusinessObjects
{
	/// <summary>
	/// Summary description for BELLATORConditionalFormats.
	/// </summary>
	public class BELLATORConditionalFormats : CustomCollection
	{
		private Dictionary<string, BELLATORConditionalFormat> _formatsHash;
		private Dictionary<string, BELLATORConditionalFormat> _formatHashByPropertyID;
		
		public BELLATORConditionalFormats()
		{
			ItemType	= typeof(BELLATORConditionalFormat);
			_formatsHash = new Dictionary<string, BELLATORConditionalFormat>();
			_formatHashByPropertyID = new Dictionary<string, BELLATORConditionalFormat>();
			ItemAdded	+= new EventHandler(BELLATORConditionalFormats_ItemAdded);
		}

		public BELLATORConditionalFormat this[int index]
		{
			get{ return(BELLATORConditionalFormat)base[index]; }
			set{ base[index] = value; }
		}
		
		public BELLATORConditionalFormats GetChanges()
		{
			return (BELLATORConditionalFormats)base.GetChanges();
		}
		/// <summary>
		/// A null ID returns null before the dictionary is consulted, since Dictionary rejects null
		/// keys.
		/// </summary>
		public BELLATORConditionalFormat GetFormatByID(string ID)
		{
			if (ID != null && _formatsHash.ContainsKey(ID))
				return _formatsHash[ID];
			else
				return null;
		}

		public BELLATORConditionalFormat GetFormatByPropertyID(string propertyID)
		{
			if(propertyID!=null && _formatHashByPropertyID.ContainsKey(propertyID))
				return _formatHashByPropertyID[propertyID];
			else
				return null;
		}

		public override void ClearCache()
		{
			base.ClearCache ();
			if (_formatsHash!=null)
				_formatsHash.Clear();
			if(_formatHashByPropertyID !=null)
				_formatHashByPropertyID.Clear();
			
		}

		#region Event Handlers
		private void BELLATORConditionalFormats_ItemAdded(object sender, EventArgs e)
		{
			BELLATORConditionalFormat conformat=(BELLATORConditionalFormat)sender;
			// The first format added with a given ID is kept; a later one with the same ID is not
			// indexed.
			if (conformat.ID != null && !_formatsHash.ContainsKey(conformat.ID))
				_formatsHash.Add(conformat.ID, conformat);
			// Any non-null PropertyID is written, with the second branch overwriting. Adding f1
			// and then f2 with PropertyID P makes GetFormatByPropertyID(P) return f2, while each
			// stays reachable by its own ID.
			if (conformat.PropertyID != null && !_formatHashByPropertyID.ContainsKey(conformat.PropertyID))
				_formatHashByPropertyID.Add(conformat.PropertyID, conformat);
			else if(conformat.PropertyID!=null && _formatHashByPropertyID.ContainsKey(conformat.PropertyID))
			{
				_formatHashByPropertyID[conformat.PropertyID] = conformat;
			}
		}

		#endregion
	}

}
