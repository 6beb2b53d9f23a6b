/*
 * Holds site component property items and keeps two dictionaries beside the base list, one keyed
 * by ID and one by Name, so lookups by either avoid a scan. The dictionaries are filled only by
 * the ItemAdded handler that the constructor subscribes. ClearCache empties them along with the
 * base cache.
 */
using System;
using System.Collections.Generic;
using Valnoria.BusinessObjects;
using System.Collections;

namespace Valnoria.LightRidge.BusinessObjects
{
    public class BELLATORDynamicSiteComponentProperties : CustomCollection
    {
        Dictionary<string, BELLATORDynamicSiteComponentProperty> propertyHash = new Dictionary<string, BELLATORDynamicSiteComponentProperty>();
        Dictionary<string, BELLATORDynamicSiteComponentProperty> propertyName = new Dictionary<string, BELLATORDynamicSiteComponentProperty>();
        SiteComponentPropertyDictionary propertyDict = new SiteComponentPropertyDictionary();
        public BELLATORDynamicSiteComponentProperties()
        {
            ItemType = typeof(BELLATORDynamicSiteComponentProperty);
            ItemAdded += new EventHandler(BELLATORDynamicSiteComponentProperties_ItemAdded);
        }
        public BELLATORDynamicSiteComponentProperty this[int index]
        {
            get { return (BELLATORDynamicSiteComponentProperty)base[index]; }
            set { base[index] = value; }
        }
        /// <summary>
        /// Returns null for a null ID or for one that was never added. With duplicate IDs the first
        /// item added wins, because the handler skips keys that are already present.
        /// </summary>
        public BELLATORDynamicSiteComponentProperty GetSiteCompPropFromID(string ID)
        {
            if (ID != null)
            {
                if (propertyHash.ContainsKey(ID))
                    return propertyHash[ID];
            }
            return null;
        }

        /// <summary>
        /// The same rules apply to names: null or unknown names give null, and the first item added
        /// under a name wins.
        /// </summary>
        public BELLATORDynamicSiteComponentProperty GetSiteCompPropFromName(string name)
        {
            if (name != null)
                if (propertyName.ContainsKey(name))
                    return propertyName[name];
            return null;
        }


        public BELLATORDynamicSiteComponentProperties GetChanges()
        {
            return (BELLATORDynamicSiteComponentProperties)(base.GetChanges());
        }

        /// <summary>
        /// Scans every item and compares ComponentID with ==, so a null componentID selects the
        /// items whose ComponentID is null. The matches go into a new collection through Add, so
        /// that collection's own handler indexes them for its lookups.
        /// </summary>
        public BELLATORDynamicSiteComponentProperties GetDynamicSiteComponentPropertiesByComponentID(string componentID)
        {
            BELLATORDynamicSiteComponentProperties results = new BELLATORDynamicSiteComponentProperties();

            IEnumerator count = GetEnumerator();
            while (count.MoveNext())
            {
                BELLATORDynamicSiteComponentProperty result = count.Current as BELLATORDynamicSiteComponentProperty;
                if (result.ComponentID == componentID)
                {
                    results.Add(result);
                }
            }
            return results;
        }
        /// <summary>
        /// Relies on the base collection raising ItemAdded with the added item as sender. Items
        /// with a null Name are indexed only by ID.
        /// </summary>
        private void BELLATORDynamicSiteComponentProperties_ItemAdded(object sender, EventArgs e)
        {
            BELLATORDynamicSiteComponentProperty prop = sender as BELLATORDynamicSiteComponentProperty;
            if (!propertyHash.ContainsKey(prop.ID))
                propertyHash.Add(prop.ID, prop);
            if (prop.Name != null)
                if (!propertyName.ContainsKey(prop.Name))
                    propertyName.Add(prop.Name,prop);
        }
        public override void ClearCache()
        {
            base.ClearCache();
            if (propertyHash != null)
                propertyHash.Clear();
            if (propertyName != null)
                propertyName.Clear();
            if (propertyDict != null)
                propertyDict.Clear();
        }
    }
}
