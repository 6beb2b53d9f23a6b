/*
 * Four dictionary types that file site component properties and their values under string IDs.
 * Each adds an Add overload that creates the inner container the first time a key appears and
 * fills the existing one afterwards. Each Get returns the stored container itself, not a copy, so
 * a caller's changes reach the dictionary. A null or unknown key gives null instead of throwing.
 */
using System;
using System.Collections.Generic;
using Valnoria.LightRidge.BusinessObjects;
using Globals = Valnoria.Globals;
using Valnoria.BusinessObjects;

namespace Valnoria.LightRidge.BusinessObjects
{
    /// <summary>
    /// Two levels: site component ID, then PropertyID, then one property record.
    /// </summary>
    public class SiteComponentPropertyDictionary : Dictionary<string, Dictionary<string, BELLATORSiteComponentProperty>>
    {
        public void Add(string siteCompID, BELLATORSiteComponentProperty scp)
        {
            Dictionary<string, Valnoria.LightRidge.BusinessObjects.BELLATORSiteComponentProperty> innerDictScp = null;

            // A null siteCompID throws from ContainsKey, and a null scp throws when its PropertyID
            // is read.
            if (!ContainsKey(siteCompID))
            {
                innerDictScp = new Dictionary<string, Valnoria.LightRidge.BusinessObjects.BELLATORSiteComponentProperty>();
                if (innerDictScp != null)
                {
                    // For a new site component with a null PropertyID nothing is stored, not even
                    // an empty inner map.
                    if (scp.PropertyID != null && !innerDictScp.ContainsKey(scp.PropertyID))
                    {
                        innerDictScp.Add(scp.PropertyID, scp);
                        // This call binds to the base Dictionary.Add, because the argument is an
                        // inner map rather than a property record.
                        Add(siteCompID, innerDictScp);
                    }
                }
            }
            else
            {
                innerDictScp = this[siteCompID];
                if (innerDictScp != null)
                {
                    if (scp.PropertyID != null && !innerDictScp.ContainsKey(scp.PropertyID))
                    {
                        innerDictScp.Add(scp.PropertyID, scp);
                    }
                    else if (scp.PropertyID != null)
                    {
                        if (innerDictScp[scp.PropertyID].ObjectState == Valnoria.Globals.Enums.DBOperation.Delete)
                        {
                            // Removal comes first because Dictionary.Add throws on an existing
                            // key. Example: if "P1" is held with ObjectState Delete, adding a new
                            // "P1" replaces it. If it is held in any other state, the new record
                            // is dropped and the old one stays.
                            innerDictScp.Remove(scp.PropertyID);
                            innerDictScp.Add(scp.PropertyID, scp);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A null ID is checked first because ContainsKey would throw on it.
        /// </summary>
        public Dictionary<string, BELLATORSiteComponentProperty> Get(string siteCompID)
        {
            //Get Site Component PropertyIds PropertyValues Dictionary with respect to siteCompId
            if (siteCompID != null && ContainsKey(siteCompID))
                return this[siteCompID];
            else
                return null;
        }
    }

    /// <summary>
    /// Maps a site component property ID to the list of its values, in the order they were added.
    /// </summary>
    public class SiteComponentPropertyValueDictionary : Dictionary<string, List<IPropertyValue>>
    {
        /// <summary>
        /// To set/assign
        /// </summary>
        /// <param name="siteCompPropertyID"></param>
        /// <param name="scpValue"></param>
        public void Add(string siteCompPropertyID, BELLATORSiteComponentPropertyValue scpValue)
        {
            List<IPropertyValue> innerDictScpv = null;
            if (!ContainsKey(siteCompPropertyID))
            {
                innerDictScpv = new List<IPropertyValue>();
                if (innerDictScpv != null)
                {
                    // A null value under a new ID stores nothing. List.Contains compares with
                    // Equals, so an equal value is never listed twice under one ID.
                    if (scpValue != null && !innerDictScpv.Contains(scpValue))
                    {
                        innerDictScpv.Add(scpValue);
                        Add(siteCompPropertyID, innerDictScpv);
                    }
                }
            }
            else
            {
                innerDictScpv = this[siteCompPropertyID];
                // A null value or one already listed leaves an existing list unchanged.
                if (scpValue != null && !innerDictScpv.Contains(scpValue))
                    innerDictScpv.Add(scpValue);
            }
        }

        /// <summary>
        /// To get a particual containers in a site
        /// </summary>
        /// <param name="siteCompPropertyID"></param>
        /// <returns></returns>
        public List<IPropertyValue> Get(string siteCompPropertyID)
        {
            List<IPropertyValue> scpValue = null;
            if (siteCompPropertyID != null && ContainsKey(siteCompPropertyID))
            {
                scpValue = this[siteCompPropertyID];
            }

            return scpValue;
        }
    }    
    

    /// <summary>
    /// To display site component group properties 
    /// </summary>
    public class DictionaryForGroupProps : Dictionary<string, List<IPropertyValue>>
    {
        public void Add(string siteCompGroupPropertyID, BELLATORSiteGroupPropertyQualifierValue scgpqValue)
        {
            List<IPropertyValue> innerDictScGroupp = null;

            if (!ContainsKey(siteCompGroupPropertyID))
            {
                innerDictScGroupp = new List<IPropertyValue>();

                // Same rule as the value dictionary: a null under a new ID creates no entry, and
                // equal values are not repeated.
                if (scgpqValue != null && !innerDictScGroupp.Contains(scgpqValue))
                {
                    innerDictScGroupp.Add(scgpqValue);
                    Add(siteCompGroupPropertyID, innerDictScGroupp);
                }
            }
            else
            {
                innerDictScGroupp = this[siteCompGroupPropertyID];
                if (scgpqValue != null && !innerDictScGroupp.Contains(scgpqValue))
                {
                    innerDictScGroupp.Add(scgpqValue);
                }
            }


        }

        /// <summary>
        /// Inner dictionary added as a list with in dictionary#1
        /// Getting a particular site component group property from a group of properties
        /// </summary>
        /// <param name="siteCompGroupPropertyID"></param>
        /// <returns></returns>
        public List<IPropertyValue> Get(string siteCompGroupPropertyID)
        {
            if (siteCompGroupPropertyID != null && ContainsKey(siteCompGroupPropertyID))
                return this[siteCompGroupPropertyID];
            else
                return null;
        }
    }
    /// <summary>
    /// Using DictionaryForGroupProps as a parameter to capture Qualifier Values to be loaded onto the grid
    /// Dictionary stored in another dictionary is actually a list for a particular site component group property(SGP) get from the database and 
    /// The other dictionary i.e; the main dictionary is a set of lists for all group properties of a particular site component 
    /// </summary>
    public class SiteComponentGroupedPropertyValueDictionary : Dictionary<string, Dictionary<string, List<IPropertyValue>>>
    {
        /// <summary>
        /// Three levels: group property ID, then qualifier ID, then the values in insertion order.
        /// </summary>
        public void Add(string siteCompGroupPropertyID, string lookupQualifierId, BELLATORSiteGroupPropertyQualifierValue scgpqValue)
        {
            // Dictionary keys cannot be null, so a null qualifier is stored under "". Get maps
            // null the same way so lookups still find it.
            if (lookupQualifierId == null)
                lookupQualifierId = "";

            Dictionary<string, List<IPropertyValue>> innerDictScgp = null;

            if (!ContainsKey(siteCompGroupPropertyID))
            {
                innerDictScgp = new Dictionary<string, List<IPropertyValue>>();

                List<IPropertyValue> innerDictScGroupp = new List<IPropertyValue>();
                // Unlike the other Add methods, this one checks neither null nor duplicates, and
                // every call appends. Example: Add("G1", null, v1), Add("G1", "Q", v2) and
                // Add("G1", "Q", v2) give G1 → {"" → [v1], "Q" → [v2, v2]}.
                innerDictScGroupp.Add(scgpqValue);
                innerDictScgp.Add(lookupQualifierId, innerDictScGroupp);
                Add(siteCompGroupPropertyID, innerDictScgp);
            }
            else
            {
                innerDictScgp = this[siteCompGroupPropertyID];
                if (innerDictScgp != null && innerDictScgp.ContainsKey(lookupQualifierId))
                {
                    innerDictScgp[lookupQualifierId].Add(scgpqValue);
                }
                else
                {
                    List<IPropertyValue> innerDictScGroupp = new List<IPropertyValue>();
                    innerDictScGroupp.Add(scgpqValue);
                    innerDictScgp.Add(lookupQualifierId, innerDictScGroupp);
                }
            }
        }

        public List<IPropertyValue> Get(string siteCompGroupPropertyID, string lookupQualifierId)
        {
            if (lookupQualifierId == null)
                lookupQualifierId = "";

            // Both levels must exist. In the example above, Get("G1", null) returns [v1], and a
            // missing group or qualifier gives null.
            if (siteCompGroupPropertyID != null && ContainsKey(siteCompGroupPropertyID) && this[siteCompGroupPropertyID].ContainsKey(lookupQualifierId))
                return this[siteCompGroupPropertyID][lookupQualifierId];
            else
                return null;
        }        
    }
}
