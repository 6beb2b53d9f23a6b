/*
 * Keeps a typed collection of mappings between component properties and history properties, plus
 * three lookup dictionaries kept in step with the items by the add and delete handlers. ItemAdded
 * indexes each new item under keys not yet taken. ItemDeleted unindexes a key only when the
 * dictionary holds that very item. ClearCache empties all three dictionaries along with the base
 * cache. GetLatestMappings and GetMappingsWithPET first sort this collection's own list in place
 * with CompPropHistPropMappingComparer, then walk runs of equal value IDs or group value IDs to
 * choose entries.
 */
using System;
using Valnoria.BusinessObjects;
using System.Collections.Generic;

namespace Valnoria.LightRidge.BusinessObjects
{
	/// <summary>
	/// Summary description for BELLATORCompPropHistPropMappings.
	/// </summary>
	public class BELLATORCompPropHistPropMappings : CustomCollection
	{
		/// <summary>
		/// Maps SiteComponentPropID to the item's HistPropID. It is filled only by ItemAdded, so it
		/// holds the first item added for each ID.
		/// </summary>
		private Dictionary<string, string> _histPropCompMapHash = new Dictionary<string, string>();
		
		//This hash maps the Component Property ID to its mapping object
		private Dictionary<string, BELLATORCompPropHistPropMapping> _histPropCompMapforPropVals = new Dictionary<string, BELLATORCompPropHistPropMapping>();
		/// <summary>
		/// Keyed by GroupPropertyValID, holding the first item added per key; items with a null
		/// GroupPropertyValID never enter it.
		/// </summary>
		private Dictionary<string, BELLATORCompPropHistPropMapping> _histPropCompMapforGrpPropVals = new Dictionary<string, BELLATORCompPropHistPropMapping>();
		
		/// <summary>
		/// The handler casts show the base raising ItemAdded with the added item as sender and
		/// ItemDeleted with this collection as sender; wiring both here keeps the dictionaries
		/// current.
		/// </summary>
		public BELLATORCompPropHistPropMappings()
		{
			ItemType	= typeof(BELLATORCompPropHistPropMapping);
			ItemAdded += new EventHandler(BELLATORCompPropHistPropMappings_ItemAdded);
			ItemDeleted +=new EventHandler(BELLATORCompPropHistPropMappings_ItemDeleted);
		}

		public BELLATORCompPropHistPropMapping this[int index]
		{
			get{ return(BELLATORCompPropHistPropMapping)base[index]; }
			set{ base[index] = value; }
		}
		
		public BELLATORCompPropHistPropMappings GetChanges()
		{
			return (BELLATORCompPropHistPropMappings)base.GetChanges ();
		}
		
		#region General Methods
		
		/// <summary>
		/// A null ID returns null before the dictionary is touched, since Dictionary throws on a
		/// null key; an ID never added, or since unindexed, also gives null.
		/// </summary>
		public string GetHistTagUIDFromSiteComponentPropertyID(string siteCompPropID)
		{
			if (siteCompPropID != null && _histPropCompMapHash.ContainsKey(siteCompPropID))
				return _histPropCompMapHash[siteCompPropID];
			else
				return null;
		}

		/// <summary>
		/// The dictionary behind this is keyed by SiteComponentPropID, as ItemAdded fills it; null
		/// or unknown keys give null.
		/// </summary>
		public BELLATORCompPropHistPropMapping GetHistMapObjFromValID(string siteCompPropValID)
		{
			if (siteCompPropValID != null && _histPropCompMapforPropVals.ContainsKey(siteCompPropValID))
				return _histPropCompMapforPropVals[siteCompPropValID];
			else
				return null;
		}	
	
		public BELLATORCompPropHistPropMapping GetCompHistMapObjFromGrpValID(string siteCompGroupPropValID)
		{
			if (siteCompGroupPropValID != null && _histPropCompMapforGrpPropVals.ContainsKey(siteCompGroupPropValID))
				return _histPropCompMapforGrpPropVals[siteCompGroupPropValID];
			else
				return null;
		}	
		
		/// <summary>
		/// Uses string equality, so a null argument matches items whose ComponentID is null; the
		/// result holds the same item objects, not copies.
		/// </summary>
		public BELLATORCompPropHistPropMappings FilterBySiteComponentID(string sSiteComponentID)
		{
			BELLATORCompPropHistPropMappings histMaps = new BELLATORCompPropHistPropMappings();
			
			foreach (BELLATORCompPropHistPropMapping histMap in this)
			{
				string levelID = histMap.ComponentID == null?"":histMap.ComponentID.ToString();
				if (histMap.ComponentID == sSiteComponentID)
					histMaps.Add(histMap);
			}
			return histMaps;
		}
		
		public BELLATORCompPropHistPropMappings FilterBySiteCompPropID(string sSiteCompPropID)
		{
			BELLATORCompPropHistPropMappings histMaps = new BELLATORCompPropHistPropMappings();
			
			foreach (BELLATORCompPropHistPropMapping histMap in this)
			{
				if (histMap.SiteComponentPropID == sSiteCompPropID)
					histMaps.Add(histMap);
			}
			return histMaps;
		}
		
		/// <summary>
		/// Both GroupPropertyID and GroupPropertyValID must equal the arguments; null matches only
		/// null.
		/// </summary>
		public BELLATORCompPropHistPropMappings FilterByGroupPropID(string groupPropertyID, string groupPropertyValID)
		{
			BELLATORCompPropHistPropMappings histMaps = new BELLATORCompPropHistPropMappings();
			
			foreach (BELLATORCompPropHistPropMapping histMap in this)
			{
				if (histMap.GroupPropertyID == groupPropertyID && histMap.GroupPropertyValID == groupPropertyValID)
					histMaps.Add(histMap);
			}
			return histMaps;
		}
		
		/// <summary>
		/// Linear scan returning the first item with an equal MappingId, or null when none matches
		/// or the collection is empty.
		/// </summary>
		public BELLATORCompPropHistPropMapping GetMapObjectByMappingID(string mappingID)
		{
			foreach (BELLATORCompPropHistPropMapping mapping in this)
			{
				if (mapping.MappingId==mappingID)
				{
					return mapping;
				}
			}
			return null;
		}
		
		/// <summary>
		/// After the in-place sort, keeps the first entry of each run of consecutive equal
		/// SiteComponentPropValID values, comparing only with the previous value; for example,
		/// sorted A, A, B, A gives A, B, A. Entries with a null or blank value ID are grouped by
		/// GroupPropertyValID with their own tracker. Which entry leads a run is set by the
		/// comparer.
		/// </summary>
		public BELLATORCompPropHistPropMappings GetLatestMappings()
		{
			CompPropHistPropMappingComparer sorter=new CompPropHistPropMappingComparer();
			InnerList.Sort(sorter);
			
			string sSiteCompPropValID= null;
			// Both trackers start at null, so a leading blank-value entry whose GroupPropertyValID
			// is also null is not added.
			string sGrpPropertyID=null;
			
			BELLATORCompPropHistPropMappings mappings=	new BELLATORCompPropHistPropMappings();
			
			foreach(BELLATORCompPropHistPropMapping mapping in this)
			{
				if (mapping.SiteComponentPropValID != null && mapping.SiteComponentPropValID.Trim() != "")
				{
					if (mapping.SiteComponentPropValID!=sSiteCompPropValID)
					{
						mappings.Add(mapping);
						sSiteCompPropValID=mapping.SiteComponentPropValID;
					}
				}
				else
				{
					if (mapping.GroupPropertyValID!=sGrpPropertyID)
					{
						mappings.Add(mapping);
						sGrpPropertyID=mapping.GroupPropertyValID;
					}					
				}
			}	
			return mappings;
		}
		
		/// <summary>
		/// For each run, keeps the first entry in sorted order whose EffectivePlantTime is at or
		/// before dtPET, meaning the span has zero or more ticks, and skips the rest of the run.
		/// Example: dtPET is 10:00 and a run holds 11:00, 9:00 and 8:00. The 11:00 entry gives a
		/// negative span and sets prevBest to -1. The 9:00 entry is then added because prevBest is
		/// -1, and 8:00 is skipped. A run with no such entry adds nothing.
		/// </summary>
		public BELLATORCompPropHistPropMappings GetMappingsWithPET(System.DateTime dtPET)
		{
			CompPropHistPropMappingComparer sorter=new CompPropHistPropMappingComparer();
			InnerList.Sort(sorter);
			
			string sSiteCompPropValID= null;
			string sGrpPropertyID=null;
			// One flag shared by the value-ID and group branches; each run start resets it.
			bool mappingFound=false;
			BELLATORCompPropHistPropMappings mappings=	new BELLATORCompPropHistPropMappings();
			
			BELLATORCompPropHistPropMapping prevMapping=null;
			
			long prevBest=0;
			
			foreach(BELLATORCompPropHistPropMapping mapping in this)
			{
				System.TimeSpan span=	dtPET.Subtract(mapping.EffectivePlantTime);
				
				if (mapping.SiteComponentPropValID != null && mapping.SiteComponentPropValID.Trim() != "")
				{
					if (mapping.SiteComponentPropValID!=sSiteCompPropValID)
					{						
						mappingFound=false;
												
						if(span.Ticks>= 0)//if the input date has elapsed after the mapping date
						{
							mappingFound=true;
							prevBest=span.Ticks;	
							mappings.Add(mapping);
							prevMapping=mapping;
						}	
						else
							prevBest=-1;
						sSiteCompPropValID=mapping.SiteComponentPropValID;						
					}
					else
					{
						if (!mappingFound)
						{
							if(span.Ticks>=0)//if the input date has elapsed after the mapping date, if yes
							{
								if (prevBest!=-1)//if the previous mapping date is lesser then the input date, if prev date is nearer then the present date specified take it
								{
									if (span.Ticks<prevBest)
									{
										mappingFound=true;
										mappings.Remove(prevMapping);
										mappings.Add(mapping);
										prevMapping=mapping;
										prevBest=span.Ticks;
									}									
								}
								else//may not happen
								{
									mappingFound=true;
									mappings.Add(mapping);
									prevMapping=mapping;	
									prevBest=span.Ticks;
								}
							}
						}
					}					
				}
				else// if its a grpproperty
				{
					
					if (mapping.GroupPropertyValID!=sGrpPropertyID)
					{
						mappingFound=false;		
						if(span.Ticks>=0)
						{
							mappingFound=true;
							mappings.Add(mapping);
						}
						sGrpPropertyID=mapping.GroupPropertyValID;
					}
					else
					{
						if (!mappingFound)
						{
							if(span.Ticks>=0)
							{
								mappingFound=true;
								mappings.Add(mapping);
							}
						}
					}	
				}
				prevMapping=mapping;		
			}	
			return mappings;
		}
		
		#endregion
		
		#region Base Method Overrides
		
		/// <summary>
		/// Base cache first, then all three dictionaries; they refill only as items are added
		/// again.
		/// </summary>
		public override void ClearCache()
		{
			base.ClearCache();
			
			if (_histPropCompMapHash != null) _histPropCompMapHash.Clear();
			if (_histPropCompMapforPropVals !=null) _histPropCompMapforPropVals.Clear();
			if (_histPropCompMapforGrpPropVals !=null) _histPropCompMapforGrpPropVals.Clear();
		}
		
		#endregion
		
		#region Event Handlers
		
		/// <summary>
		/// Indexed under SiteComponentPropID only if that key is new, so later duplicates stay in
		/// the list but lookups return the first; HistPropID and the item go into the first two
		/// dictionaries together.
		/// </summary>
		private void BELLATORCompPropHistPropMappings_ItemAdded(object sender, EventArgs e)
		{
			BELLATORCompPropHistPropMapping histPropMap = sender as BELLATORCompPropHistPropMapping;
			if (histPropMap.SiteComponentPropID != null && !_histPropCompMapHash.ContainsKey(histPropMap.SiteComponentPropID))
			{
				_histPropCompMapHash.Add(histPropMap.SiteComponentPropID, histPropMap.HistPropID);
				_histPropCompMapforPropVals.Add(histPropMap.SiteComponentPropID, histPropMap);
			}
			
			if (histPropMap.GroupPropertyValID != null && !_histPropCompMapforGrpPropVals.ContainsKey(histPropMap.GroupPropertyValID))
			{
				_histPropCompMapforGrpPropVals.Add(histPropMap.GroupPropertyValID, histPropMap);
			}
		}
		
		/// <summary>
		/// The sender is the collection. Every item in its DeletedItems has its SiteComponentPropID
		/// key removed from the first two caches, and its GroupPropertyValID key from the third, when
		/// they hold that item.
		/// </summary>
		private void BELLATORCompPropHistPropMappings_ItemDeleted(object sender, EventArgs e)
		{
			BELLATORCompPropHistPropMappings HistMapping = sender as BELLATORCompPropHistPropMappings;
			foreach(BELLATORCompPropHistPropMapping histPropMap in HistMapping.DeletedItems)
			{
				// The reference check stops a deleted duplicate, which was never indexed, from
				// evicting the indexed item with the same key; a remaining duplicate is not
				// re-indexed afterwards.
				if (histPropMap.SiteComponentPropID != null && _histPropCompMapforPropVals.ContainsKey(histPropMap.SiteComponentPropID)
					&& object.ReferenceEquals(_histPropCompMapforPropVals[histPropMap.SiteComponentPropID], histPropMap))
				{
					_histPropCompMapHash.Remove(histPropMap.SiteComponentPropID);
					_histPropCompMapforPropVals.Remove(histPropMap.SiteComponentPropID);
				}
			
				if (histPropMap.GroupPropertyValID != null && _histPropCompMapforGrpPropVals.ContainsKey(histPropMap.GroupPropertyValID)
					&& object.ReferenceEquals(_histPropCompMapforGrpPropVals[histPropMap.GroupPropertyValID], histPropMap))
				{
					_histPropCompMapforGrpPropVals.Remove(histPropMap.GroupPropertyValID);
				}
			}
		}
		#endregion
	}
}
