/*
 * Holds site components in a typed collection and keeps two dictionary indexes, by site component
 * ID and by trimmed name, that are filled from the base collection's ItemAdded event as items
 * arrive. Lookups by ID rely only on that index, while lookups by name fall back to a linear scan
 * and cache what they find. The filter methods each build a fresh collection of matches, so the
 * results index their own items through the same event. ClearCache empties both indexes along with
 * the base cache.
 */
using System;
using System.Collections.Generic;
using Valnoria.BusinessObjects;
using System.Collections;

namespace Valnoria.LightRidge.BusinessObjects
{
    public class BELLATORDynamicSiteComponents : CustomCollection
    {
        /// <summary>
        /// Keyed by SiteComponentID; when two items share an ID, the first one added is the one
        /// kept.
        /// </summary>
        private Dictionary<string, BELLATORDynamicSiteComponent> _siteCompFinder = new Dictionary<string, BELLATORDynamicSiteComponent>();
        /// <summary>
        /// Keyed by the trimmed Name when filled from ItemAdded, but by the untrimmed Name when
        /// filled by the fallback scan in GetDynamicSiteComponentByName.
        /// </summary>
        private Dictionary<string, BELLATORDynamicSiteComponent> _siteCompFinderByName = new Dictionary<string, BELLATORDynamicSiteComponent>();

        public BELLATORDynamicSiteComponents()
            : base()
        {
            this.ItemType = typeof(BELLATORDynamicSiteComponent);

            // Every Add raises this event, which keeps both indexes in step with the items.
            this.ItemAdded += new EventHandler(BELLATORDynamicSiteComponents_ItemAdded);
        }

        public BELLATORDynamicSiteComponent this[int index]
        {
            get { return (BELLATORDynamicSiteComponent)base[index]; }
            set { base[index] = value; }
        }

        public new BELLATORDynamicSiteComponents GetChanges()
        {
            // The cast assumes the base GetChanges returns an instance of this collection type.
            return (BELLATORDynamicSiteComponents)base.GetChanges();
        }

        public BELLATORDynamicSiteComponent GetDynamicSiteComponentByID(string ID)
        {
            // Items that never reached the index, for example because ItemAdded failed for them,
            // are not found here, since there is no fallback scan.
            if (ID != null && _siteCompFinder.ContainsKey(ID))
                return _siteCompFinder[ID] ;
            else
                return null;
        }


        public BELLATORDynamicSiteComponent GetDynamicSiteComponentByName(string name)
        {

            try 
            {

            BELLATORDynamicSiteComponent retrurnValue = null;

            // The name is used exactly as passed, so the untrimmed lookup only hits when the
            // stored key matches character for character.
            if (name != null && _siteCompFinderByName.ContainsKey(name))
                    retrurnValue =_siteCompFinderByName[name];

            if (retrurnValue != null) {
                return retrurnValue;
            }
           

            // On a cache miss this scans the items in enumeration order, using ordinal string
            // equality, and caches the first match.
            IEnumerator e = this.GetEnumerator();
            while (e.MoveNext())
            {
                BELLATORDynamicSiteComponent comp = e.Current as BELLATORDynamicSiteComponent;
                if (comp.Name == name) {
                    _siteCompFinderByName.Add(comp.Name, comp);
                    return comp;
                }
             }

            return null;

            }catch{
                return null ;
            }
        }

        public BELLATORDynamicSiteComponents FilterDynamicSiteComponentsByMasterComponentID(string masterCompID)
        {
            // Adding to the new collection raises its own ItemAdded, so the result carries its own
            // ID and name indexes.
            BELLATORDynamicSiteComponents resultSiteComponents = new BELLATORDynamicSiteComponents();

            IEnumerator e = this.GetEnumerator();
            while (e.MoveNext())
            {
                BELLATORDynamicSiteComponent comp = e.Current as BELLATORDynamicSiteComponent;
                if (comp.MasterComponentType == masterCompID)
                {
                    resultSiteComponents.Add(comp);
                }
            }
            return resultSiteComponents;
        }

        public BELLATORDynamicSiteComponents FilterDynamicSiteComponentsByPropertyType(string PropertyType)
        {
            BELLATORDynamicSiteComponents resultSiteComponents = new BELLATORDynamicSiteComponents();

            IEnumerator e = this.GetEnumerator();
            while (e.MoveNext())
            {
                BELLATORDynamicSiteComponent comp = e.Current as BELLATORDynamicSiteComponent;

                // The break stops after the first matching property, so a component with several
                // properties of this type is added only once.
                foreach (BELLATORDynamicSiteComponentProperty p in comp.Properties)
                {
                    if (p.Type == PropertyType)
                    {
                        resultSiteComponents.Add(comp);
                        break;
                    }
                }
            }
            return resultSiteComponents;
        }

        public BELLATORDynamicSiteComponents FilterDynamicSiteComponentsByLevelID(string levelID)
        {
            BELLATORDynamicSiteComponents resultSiteComponents = new BELLATORDynamicSiteComponents();

            IEnumerator e = this.GetEnumerator();
            while (e.MoveNext())
            {
                BELLATORDynamicSiteComponent comp = e.Current as BELLATORDynamicSiteComponent;
                // This filter matches the given level ID against PlantUnit, using plain string
                // equality, so a null argument matches components whose PlantUnit is null.
                if (comp.PlantUnit == levelID)
                {
                    resultSiteComponents.Add(comp);
                }
            }
            return resultSiteComponents;
        }
        public BELLATORDynamicSiteComponents FilterSiteComponentsByID(string iD)
        {
            BELLATORDynamicSiteComponents resultSiteComponents = new BELLATORDynamicSiteComponents();

            IEnumerator e = this.GetEnumerator();
            while (e.MoveNext())
            {
                BELLATORDynamicSiteComponent comp = e.Current as BELLATORDynamicSiteComponent;
                if (comp.SiteComponentID == iD)
                {
                    resultSiteComponents.Add(comp);
                }
            }
            return resultSiteComponents;
        }
        public BELLATORDynamicSiteComponents FilterDynamicSiteComponentsByDynamicCaseID(string iD)
        {
            BELLATORDynamicSiteComponents resultSiteComponents = new BELLATORDynamicSiteComponents();

            IEnumerator e = this.GetEnumerator();
            while (e.MoveNext())
            {
                BELLATORDynamicSiteComponent comp = e.Current as BELLATORDynamicSiteComponent;
                if (comp.DynamicCaseID == iD)
                {
                    resultSiteComponents.Add(comp);
                }
            }
            return resultSiteComponents;
        }




        /// <summary>
        /// The base cache is cleared first, and then both indexes are emptied, with null checks
        /// guarding each one.
        /// </summary>
        public override void ClearCache() {
            base.ClearCache();
            if (_siteCompFinder != null)
                _siteCompFinder.Clear();

            if (_siteCompFinderByName != null)
                _siteCompFinderByName.Clear();
        }


        private void BELLATORDynamicSiteComponents_ItemAdded(object sender, EventArgs e)
        {
            try {
                // The handler treats the sender as the added item, so it depends on the base
                // collection raising the event with the item itself.
                BELLATORDynamicSiteComponent comp = sender as BELLATORDynamicSiteComponent;
                // A null SiteComponentID throws here, and the catch below swallows it, so that
                // item enters neither index.
                if (!_siteCompFinder.ContainsKey(comp.SiteComponentID ))
                    _siteCompFinder.Add(comp.SiteComponentID, comp);
                // Names are trimmed before indexing; for example, an item named " Pump A " is
                // stored under the key "Pump A", and only the first item with each trimmed name is
                // kept.
                if (comp.Name != null && !_siteCompFinderByName.ContainsKey(comp.Name.Trim()))
                {
                    _siteCompFinderByName.Add(comp.Name.Trim(), comp);
                }
             }catch(Exception)
            {
            }
        }

    }
   
        
}
