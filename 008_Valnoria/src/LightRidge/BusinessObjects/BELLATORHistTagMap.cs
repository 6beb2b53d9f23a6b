/*
 * Maps rows of the HistTagMap table, linking an ID key to a HistTagUID and HistTag plus a creation
 * time. It also provides a typed collection that finds a map by its HistTagUID. CreatedTime passes
 * through SymConverter both ways: from the record's column type on read, and to a string on write.
 * The collection indexes each item as it is added, through the base ItemAdded event, into a
 * dictionary that ClearCache empties along with the base cache.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Valnoria.BusinessObjects;
using Valnoria.Globals.Enums;

namespace Valnoria.LightRidge.BusinessObjects
{
	/// <summary>
	/// Main class for BELLATORHistTagMap
	/// </summary>
	[SymDataTable("HistTagMap")]
	public class BELLATORHistTagMap : BaseObject
	{
		#region Constructors

		/// <summary>
		/// Constructor - use this to assign a uid and also to do any extra
		/// intialization specific to a new object creation
		/// </summary>
		public BELLATORHistTagMap()
		{
			// A fresh GUID string is the key until CopyRecord replaces it with the stored ID.
			ID = System.Guid.NewGuid().ToString();
		}

		#endregion
		#region History Setters/Getters
		private string _id;
		private string _histTagUID;
		private string _histTag;
		private DateTime _createdTime;
		#endregion
		
		#region Properties
		[
		SymKeyField("ID"),
		SymDataField("ID", "ID", "Set ID", false, 0, DisplayTypes.TextBox, DisplayEditTypes.ReadOnly, 0.2)
		]
		public string ID 
		{
			get{ return _id;}
			set
			{
				_id= value;
			}
		}
		/// <summary>
		/// HistTagUID
		/// </summary>
		[
		SymDataField("HistTagUID", "HistTagUID", "HistTagUID", true, 0, DisplayTypes.TextBox, DisplayEditTypes.Normal, 0.2)
		]
		public string HistTagUID 
		{
			get{ return _histTagUID;}
			set
			{
				// Only a previous non-empty value is passed to MarkForUpdation, so the first
				// assignment, for example during CopyRecord, is not recorded.
				if (_histTagUID != null && _histTagUID != "")
				{
					MarkForUpdation("HistTagUID", "HistTagUID", DateTime.Now.Ticks, _histTagUID);
				}
				_histTagUID= value;
			}
		}

		/// <summary>
		/// HistTag
		/// </summary>
		[
		SymDataField("HistTag", "HistTag", "HistTag", true, 0, DisplayTypes.TextBox, DisplayEditTypes.Normal, 0.2)
		]
		public string HistTag 
		{
			get{ return _histTag;}
			set
			{
				if (_histTag != null && _histTag != "")
				{
					MarkForUpdation("HistTag", "HistTag", DateTime.Now.Ticks, _histTag);
				}
				_histTag= value;
			}
		}

		[
		SymDataField("CreatedTime", "CreatedTime", "CreatedTime", true, 3, DisplayTypes.TextBox, DisplayEditTypes.Normal, 0.2)
		]
		public DateTime CreatedTime 
		{
			get{ return _createdTime;}
			set
			{
				// Unlike the string setters, this always reports the old value, even on the first
				// assignment, when the field still holds default(DateTime).
				MarkForUpdation("CreatedTime", "CreatedTime", DateTime.Now.Ticks, _createdTime.ToString());
				_createdTime= value;
			}
		}
		#endregion

		#region Methods 
		
		public override void CopyRecord(IDataRecord drec)
		{
			if (drec["ID"] != System.DBNull.Value ) ID = (string) drec["ID"] ;

			if (drec["HistTagUID"] != System.DBNull.Value ) HistTagUID = (string) drec["HistTagUID"] ;

			if (drec["HistTag"] != System.DBNull.Value ) HistTag = (string) drec["HistTag"] ;

			// The column's runtime type and the target DateTime type are handed to SymConverter,
			// so the read does not depend on the column being stored as a DateTime.
			if (drec["CreatedTime"] != System.DBNull.Value ) 
                CreatedTime = (DateTime) SymConverter.Convert(drec["CreatedTime"].GetType(), drec["CreatedTime"], CreatedTime.GetType()) ;
		}
		public override void SetData(IDataParameterCollection IParams)
		{
			foreach (IDataParameter iparam in IParams)
			{
				string strPropName= iparam.ParameterName.Replace("@", "");
				switch (strPropName)
				{
					case "ID":
						iparam.Value= ID;
						break;
					case "HistTag":
						iparam.Value= HistTag;
						break;
					case "HistTagUID":
						iparam.Value= HistTagUID;
						break;
					case "CreatedTime":
                        // Sent as the text SymConverter produces from the DateTime, not as a
                        // DateTime parameter value.
                        iparam.Value = SymConverter.Convert(typeof(DateTime), CreatedTime, typeof(string));
                        break;
						
				}
				
				if (iparam.Value == null) iparam.Value = System.DBNull.Value;

			}
		}

		#endregion
	}

	public class BELLATORHistTagMaps : CustomCollection
	{
        /// <summary>
        /// Keyed by HistTagUID and filled only by the ItemAdded handler. A key reflects the UID at
        /// the time the item was added; later changes to an item's HistTagUID are not re-indexed.
        /// </summary>
        private Dictionary<string, BELLATORHistTagMap> _histTagMapHash= new Dictionary<string,BELLATORHistTagMap>();

		public BELLATORHistTagMaps()
			: base()
		{
			base.ItemType = typeof(BELLATORHistTagMap);
			// Subscribing in the constructor makes every later addition pass through the index
			// handler.
			base.ItemAdded += new EventHandler(BELLATORHistTagMaps_ItemAdded);
		}

		public BELLATORHistTagMap this[int index]
		{
			get { return ((BELLATORHistTagMap)base[index]); }
			set { base[index] = value; }
		}

		public new BELLATORHistTagMaps GetChanges()
		{
			return (BELLATORHistTagMaps)base.GetChanges();
		}

		public BELLATORHistTagMap GetHistTagMapFromHistTagUID(string histTagUID)
		{
			// Returns null for a null UID or one that is not indexed, rather than throwing.
			if (histTagUID!= null && _histTagMapHash.ContainsKey(histTagUID))
				return _histTagMapHash[histTagUID];
			else
				return null;
		}

		public override void ClearCache()
		{
			base.ClearCache();
			
			// Clearing the dictionary keeps lookups by UID in step with the emptied base cache.
			if(_histTagMapHash!=null)
				_histTagMapHash.Clear();
		}

        private void BELLATORHistTagMaps_ItemAdded(object sender, EventArgs e)
        {
            BELLATORHistTagMap histTagMap = sender as BELLATORHistTagMap;
            // Items with a null HistTagUID are not indexed. When UIDs repeat, the first item added
            // stays in the dictionary.
            if (histTagMap.HistTagUID != null && !_histTagMapHash.ContainsKey(histTagMap.HistTagUID))
                _histTagMapHash.Add(histTagMap.HistTagUID, histTagMap);
        }
	}
}
