/*
 * Holds BELLATOROverrideHistMapping objects and answers lookups by mapping ID, override mapping
 * ID, active flag and default flag. The constructor subscribes to ItemAdded. Each added mapping
 * whose GroupPropertyID is null is then also stored in _dictOverrideMapping under HistPropID +
 * SiteComponentPropID, and GetOverrideMapingFromHistTagIDandPropID reads from that index.
 * SetActiveMapping and GetDefaultMapping both work on the group returned by
 * GetOverrideMappingsFromHistPropMappingID.
 */
namespace Valnoria.LightRidge.BusinessObjects
{
    using Valnoria.BusinessObjects;
    using System;
    using System.Collections;
    using System.Collections.Generic;


    /// <summary>
    /// A collection of BELLATOROverrideHistMapping items. Every query here except the tag/property
    /// lookup scans the whole list, so each call costs linear time.
    /// </summary>
    public class BELLATOROverrideHistMappings : CustomCollection
    {
        private Dictionary<string, string> _overrideHistPropCompMapHash = new Dictionary<string, string>();
        private Dictionary<string, BELLATOROverrideHistMapping> _overrideHistPropCompMapforPropVals = new Dictionary<string, BELLATOROverrideHistMapping>();
        private Dictionary<string, BELLATOROverrideHistMapping> _overrideHistPropCompMapforGrpPropVals = new Dictionary<string, BELLATOROverrideHistMapping>();
        /// <summary>
        /// Keyed by HistPropID concatenated with SiteComponentPropID, where a null part counts as
        /// empty. Only the ItemAdded handler fills it, and nothing here removes entries.
        /// </summary>
        private Dictionary<string, BELLATOROverrideHistMapping> _dictOverrideMapping = new Dictionary<string, BELLATOROverrideHistMapping>();
        
        public BELLATOROverrideHistMappings()
        {
            ItemType = typeof(BELLATOROverrideHistMapping);
            this.ItemAdded += new EventHandler(BELLATOROverrideHistMappings_ItemAdded);
        }

        public BELLATOROverrideHistMappings GetOverrideMappingsFromHistPropMappingID(string mappingId)
        {
            // The result is a new collection of this type, so its own ItemAdded handler indexes
            // the matching items as they are added. When nothing matches, an empty collection is
            // returned, not null.
            BELLATOROverrideHistMappings ompOverrideMappings = new BELLATOROverrideHistMappings();
            IEnumerator ie = GetEnumerator();
            while (ie.MoveNext())
            {
                BELLATOROverrideHistMapping pOverrideMapping = ie.Current as BELLATOROverrideHistMapping;
                if (pOverrideMapping.MappingId == mappingId)
                {
                    ompOverrideMappings.Add(pOverrideMapping);
                }
            }
            return ompOverrideMappings;
        }

        public BELLATOROverrideHistMapping GetOverrideMapingFromHistTagIDandPropID(string histtagID,string scpID)
        {
            // The first argument is matched against HistPropID: ("H1", "P1") builds the key "H1P1"
            // and finds the mapping with HistPropID "H1" and SiteComponentPropID "P1". Mappings
            // with a GroupPropertyID were never indexed, so they return null here.
            if (_dictOverrideMapping.ContainsKey(histtagID + scpID))
            {
                return _dictOverrideMapping[histtagID+scpID];
            }
            return null;
        }

        public BELLATOROverrideHistMappings GetOverrideMappingsFromOverrideMappingID(string overrideMappingId)
        {
            BELLATOROverrideHistMappings ompOverrideMappings = new BELLATOROverrideHistMappings();
            IEnumerator ie = GetEnumerator();
            while (ie.MoveNext())
            {
                BELLATOROverrideHistMapping pOverrideMapping = ie.Current as BELLATOROverrideHistMapping;
                if (pOverrideMapping.OverrideMappingID == overrideMappingId)
                {
                    ompOverrideMappings.Add(pOverrideMapping);
                }
            }
            return ompOverrideMappings;
        }

        public BELLATOROverrideHistMapping GetActiveMapping(string MappingID)
        {
            // Returns the first mapping in collection order with this MappingId and IsActive set,
            // or null if the group has no active member.
            IEnumerator ie = GetEnumerator();
            while (ie.MoveNext())
            {
                BELLATOROverrideHistMapping pOverrideHistMapping = ie.Current as BELLATOROverrideHistMapping;
                if (pOverrideHistMapping.MappingId == MappingID)
                {
                    if (pOverrideHistMapping.IsActive == true)
                    {
                        return pOverrideHistMapping;
                    }
                }
            }
            return null;
        }

        public void SetActiveMapping(BELLATOROverrideHistMapping activeHistMapping)
        {
            // The group is found by the given mapping's MappingId. Only the member with the same
            // OverrideMappingID becomes active, and all others become inactive. If no member
            // matches, the whole group ends up inactive.
            BELLATOROverrideHistMappings ActiveHistMapping = GetOverrideMappingsFromHistPropMappingID(activeHistMapping.MappingId);
            for (int i = 0; i < ActiveHistMapping.Count; i++)
            {
                BELLATOROverrideHistMapping pOverrideHistMapping = ActiveHistMapping[i] as BELLATOROverrideHistMapping;
                if (pOverrideHistMapping.OverrideMappingID == activeHistMapping.OverrideMappingID)
                {
                    pOverrideHistMapping.IsActive = true;
                }
                else
                {
                    pOverrideHistMapping.IsActive = false;
                }
            }
        }
        public BELLATOROverrideHistMapping GetDefaultMapping(string MappingID)
        {
            // Returns the first member of the group with IsDefaultMapping set, or null if there is
            // none.
            BELLATOROverrideHistMappings ActiveHistMapping = GetOverrideMappingsFromHistPropMappingID(MappingID);
            for (int i = 0; i < ActiveHistMapping.Count; i++)
            {
                BELLATOROverrideHistMapping pOverrideHistMapping = ActiveHistMapping[i] as BELLATOROverrideHistMapping;
                if (pOverrideHistMapping.IsDefaultMapping == true)
                {
                    return pOverrideHistMapping;
                }
            }
            return null;
        }

        void BELLATOROverrideHistMappings_ItemAdded(object sender, EventArgs e)
        {
            try
            {
                // The handler treats sender as the added mapping.
                BELLATOROverrideHistMapping pBellatorOverrideHistm = sender as BELLATOROverrideHistMapping;
                // When two mappings share a key, the first one added stays in the index. Any
                // exception here is swallowed, which leaves that item out of the index.
                if (!_dictOverrideMapping.ContainsKey(pBellatorOverrideHistm.HistPropID + pBellatorOverrideHistm.SiteComponentPropID) && pBellatorOverrideHistm.GroupPropertyID == null) 
                {
                   _dictOverrideMapping.Add(pBellatorOverrideHistm.HistPropID+pBellatorOverrideHistm.SiteComponentPropID,pBellatorOverrideHistm);
                }
            }
            catch(Exception)
            { }

        }
 }
}
