/*
 * Groups EVV id/value pairs by UOM type ID. The DictionaryBase storage maps each UOM type ID to an
 * ArrayList of EVVsObject entries, Add creates or extends that list, and Get hands it back.
 */
using System;
using System.Collections;

namespace Valnoria.LightRidge.BusinessObjects
{
	/// <summary>
	/// Represents EVVDictionary class
	/// The keys of this dictionary holds UOMType.ID's
	/// and the values of this dictionary are collections of EVV's
	/// associated to the given UOMType.
	/// </summary>
	public class EVVDictionary : DictionaryBase
	{
		#region Constructor
		public EVVDictionary()
		{
			
		}
		#endregion

		#region Public Methods
		public void Add(string uomTypeID,string evvID,string evvValue)
		{
			ArrayList uomTypeEVVs = null;
			// The underlying Hashtable yields null for an absent key, which is how a UOM type seen
			// for the first time is detected.
			if(this.Dictionary[uomTypeID] == null)
			{
				// A list is created only when both the id and the value are non-null, so a UOM
				// type never starts with an incomplete entry. Later appends in the else branch do
				// not check for null.
				if(evvID != null && evvValue != null)
				{
					EVVsObject evv = new EVVsObject();
					evv.EVVID = evvID;
					evv.EVVValue = evvValue;

					uomTypeEVVs = new ArrayList();
					uomTypeEVVs.Add(evv);

					Dictionary.Add(uomTypeID,uomTypeEVVs);
				}
			}
			else
			{
				uomTypeEVVs = (ArrayList) this.Dictionary[uomTypeID];
				if(uomTypeEVVs != null)
				{
					EVVsObject evv = new EVVsObject();
					evv.EVVID = evvID;
					evv.EVVValue = evvValue;

					uomTypeEVVs.Add(evv);
				}
			}
		
		}

		/// <summary>
		/// Returns null for a null or unknown ID. Otherwise it returns the stored list itself, so
		/// adding to it changes the dictionary's contents.
		/// </summary>
		public ArrayList Get(string uomTypeId)
		{
			ArrayList uomTypeEVVs = null;
			if(uomTypeId != null)
			{
				if(Dictionary.Contains(uomTypeId))
				{
					uomTypeEVVs = this.Dictionary[uomTypeId] as ArrayList;
				}
			}
			return uomTypeEVVs;
		}

		#endregion
	}

	/// <summary>
	/// Represents EVVObjects.
	/// </summary>
	public class EVVsObject
	{
		#region Constructor
		public EVVsObject()
		{
			
		}
		#endregion

		#region Private Variables
		private string _evvId;
		private string _evvValue;
		#endregion

		#region Properties
		public string EVVID
		{
			get {return _evvId;}
			set {_evvId = value;}
		}

		public string EVVValue
		{
			get {return _evvValue;}
			set {_evvValue = value;}
		}
		#endregion
	}

}
