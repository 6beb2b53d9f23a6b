/*
 * Typed collection of saved view data records with one dictionary from ID to record, filled by the
 * ItemAdded handler and emptied by ClearCache. GetSavedViewDataFromID reads only that dictionary,
 * so it sees only items added since the last ClearCache.
 */
using System;
using Valnoria.BusinessObjects;
using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Collections.Generic;

namespace Valnoria.LightRidge.BusinessObjects
{
	/// <summary>
	/// Summary description for BELLATORDashBoardViewDatas.
	/// </summary>
	public class BELLATORDashBoardViewDatas:CustomCollection
	{
		private Dictionary<string, BELLATORDashBoardViewData> savedViewDataHash = new Dictionary<string, BELLATORDashBoardViewData>();
		
		public BELLATORDashBoardViewDatas()
		{	
			ItemType	= typeof(BELLATORDashBoardViewData);
			ItemAdded += new EventHandler(BELLATORDashBoardViewDatas_ItemAdded);
		}


		public BELLATORDashBoardViewData this[int index]
		{
			get{ return(BELLATORDashBoardViewData)base[index]; }
			set{ base[index] = value; }
		}

		public BELLATORDashBoardViewDatas GetChanges()
		{
			return (BELLATORDashBoardViewDatas) base.GetChanges();
		}

		#region General Methods
		
		/// <summary>
		/// Null or unknown IDs return null; the null check keeps Dictionary from throwing.
		/// </summary>
		public BELLATORDashBoardViewData GetSavedViewDataFromID(string ID)
		{
			if (ID != null && savedViewDataHash.ContainsKey(ID))
				return savedViewDataHash[ID];
			else
				return null;
		}
		
		#endregion

		#region Base Method Overwrites
		public override void ClearCache()
		{
			base.ClearCache ();
			if (savedViewDataHash!=null)
				savedViewDataHash.Clear();
		}
		#endregion

		#region Event Handlers
		
		private void BELLATORDashBoardViewDatas_ItemAdded(object sender, EventArgs e)
		{
			BELLATORDashBoardViewData savedViewData=(BELLATORDashBoardViewData)sender;
			// The first record added with a given ID is kept; later ones with that ID stay in the
			// list but cannot be reached through the lookup.
			if (!savedViewDataHash.ContainsKey(savedViewData.ID))
				savedViewDataHash.Add(savedViewData.ID, savedViewData);
		}
		
		#endregion
	}
}
