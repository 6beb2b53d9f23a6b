using System;
using System.Collections;
using System.Collections.Generic;

using Valnoria.BusinessObjects;

using Valnoria.LightRidge.BusinessObjects.Utilities;
using System.Runtime.CompilerServices;
namespace Valnoria.LightRidge.BusinessObjects
{
    /// <summary>
    /// Collection of <see cref="BELLATORSiteComponent"/> objects.
    /// </summary>
    public class BELLATORSiteComponents : CustomCollection
    {

        #region Finders for - Site Component By ID, Name
        /// <summary>
        /// Lookup indexes filled when items are added. The name index is also filled lazily by
        /// GetSiteComponentByName.
        /// </summary>
        private Dictionary<string, BELLATORSiteComponent> _siteCompFinder = new Dictionary<string, BELLATORSiteComponent>();
        private Dictionary<string, BELLATORSiteComponent> _siteCompFinderByName = new Dictionary<string, BELLATORSiteComponent>();
        #endregion
        /// <summary>
        /// Constructor
        /// </summary>
        public BELLATORSiteComponents()
        {
            ItemType = typeof(BELLATORSiteComponent);
            // The ID and name indexes are filled only through ItemAdded.
            ItemAdded += new EventHandler(BELLATORSiteComponents_ItemAdded);
        }
        /// <summary>
        /// Indexer.
        /// </summary>
        public new BELLATORSiteComponent this[int index]
        {
            get
            {
                return (BELLATORSiteComponent)base[index];
            }
            set
            {
                base[index] = value;
            }
        }
        /// <summary>
        /// Get the collection of SiteComonents which have been changed in this collection.
        /// </summary>
        /// <returns>Collection of SiteComponent objects.</returns>
        public BELLATORSiteComponents GetChanges()
        {
            return (BELLATORSiteComponents)base.GetChanges();
        }

        /// <summary>
        /// Get site component from collection using identifier.
        /// </summary>
        /// <param name="ID">site component identifier</param>
        /// <returns>site component</returns>
        public BELLATORSiteComponent GetSiteComponentByID(string ID)
        {
            // A null ID returns null instead of throwing, because Dictionary rejects null keys.
            if (ID != null && _siteCompFinder.ContainsKey(ID))
                return _siteCompFinder[ID];
            else
                return null;
        }

        /// <summary>
        /// Get site component from collection using its name.
        /// </summary>
        /// <param name="name">site component name.</param>
        /// <returns>site component.</returns>
        public BELLATORSiteComponent GetSiteComponentByName(String name)
        {
            try
            {
                BELLATORSiteComponent foundComp = null;
                if (name != null && _siteCompFinderByName.ContainsKey(name) )
                    foundComp = _siteCompFinderByName[name];
                if (foundComp != null)
                {
                    return foundComp;
                }

                // Falls back to a linear scan, because the name index is keyed by trimmed names
                // and can miss a name that has surrounding spaces. On a hit the name is cached
                // untrimmed.
                IEnumerator comps = GetEnumerator();
                while (comps.MoveNext())
                {
                    BELLATORSiteComponent comp = comps.Current as BELLATORSiteComponent;
                    if (comp.Name == name)
                    {
                        // Add throws if the name is already cached; the catch below then returns
                        // null instead of the component.
                        _siteCompFinderByName.Add(comp.Name, comp);
                        return comp;
                    }
                }
                return null;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// This method takes the master component ID as the parameter, gets the list of site components corresponding to the master component ID.
        /// </summary>
        /// <param name="masterCompID"></param>
        /// <returns></returns>
        public BELLATORSiteComponents FilterSiteComponentsByMasterComponentID(string masterCompID)
        {
            BELLATORSiteComponents components = new BELLATORSiteComponents();
            IEnumerator iEnum= GetEnumerator();
            while (iEnum.MoveNext())
            {
                BELLATORSiteComponent comp = iEnum.Current as BELLATORSiteComponent;
                // The match is against MasterComponentType, not a separate master ID field. A null
                // item throws here, unlike the combined filter, which skips nulls.
                if (comp.MasterComponentType == masterCompID)
                {
                    components.Add(comp);
                }
            }
            return components;
        }
        /// <summary>
        /// This method takes the property type as the parameter.
        ///  Gets the list of site components corresponding to each property type.
        /// </summary>
        /// <param name="PropertyType"></param>
        /// <returns></returns>
        public BELLATORSiteComponents FilterSiteComponentsByPropertyType(string PropertyType)
        {
            BELLATORSiteComponents components = new BELLATORSiteComponents();
            IEnumerator iEnum = GetEnumerator();
            while (iEnum.MoveNext())
            {
                BELLATORSiteComponent comp = iEnum.Current as BELLATORSiteComponent;
                // The break stops a component from being added once per matching property.
                foreach (BELLATORSiteComponentProperty prop in comp.Properties)
                {
                    if (prop.Type == PropertyType)
                    {
                        components.Add(comp);
                        break;
                    }
                }
            }
            return components;
        }

        /// <summary>
        /// This method takes the property type and master component ID as the parameters.
        /// Gets the list of site components corresponding to the master component ID and property type.
        /// </summary>
        /// <param name="PropertyType"></param>
        /// <returns></returns>
        public BELLATORSiteComponents FilterSiteComponentsByPropertyTypeAndMasterComponentID(string PropertyType, string MasterComponentID)
        {
            BELLATORSiteComponents components = new BELLATORSiteComponents();
            IEnumerator iEnum = GetEnumerator();
            while (iEnum.MoveNext())
            {
                BELLATORSiteComponent comp = iEnum.Current as BELLATORSiteComponent;
                // Null entries are skipped here only; the other filters throw on them.
                if (comp == null) continue;
                if (comp.MasterComponentType == MasterComponentID)
                {
                    foreach (BELLATORSiteComponentProperty prop in comp.Properties)
                    {
                        if (prop.Type == PropertyType)
                        {
                            components.Add(comp);
                            break;
                        }
                    }
                }
            }
            return components;
        }
        /// <summary>
        /// This method takes the plant unit as the parameter, gets the list of site components corresponding to the given plant unit.
        /// </summary>
        /// <param name="levelID"></param>
        /// <returns></returns>
        public BELLATORSiteComponents FilterSiteComponentsByLevelID(string levelID)
        {
            BELLATORSiteComponents components = new BELLATORSiteComponents();
            IEnumerator iEnum = GetEnumerator();
            while (iEnum.MoveNext())
            {
                BELLATORSiteComponent comp = iEnum.Current as BELLATORSiteComponent;
                if (comp.PlantUnit == levelID)
                {
                    components.Add(comp);
                }
            }
            return components;

        }

        /// <summary>
        /// Returns a collection rather than a single item, so every component sharing the ID is
        /// kept, including duplicates that the ID index holds only once.
        /// </summary>
        public BELLATORSiteComponents FilterSiteComponentsByID(string iD)
        {
            BELLATORSiteComponents components = new BELLATORSiteComponents();
            IEnumerator iEnum = GetEnumerator();
            while (iEnum.MoveNext())
            {
               BELLATORSiteComponent comp=iEnum.Current as BELLATORSiteComponent;
               if (comp.SiteComponentID == iD)
               {
                  components.Add(comp);
               }
            }
            return components;
        }
        #region CachePurgable Members
        public override void ClearCache()
        {
            base.ClearCache();
            if (_siteCompFinder != null)
                _siteCompFinder.Clear();
            if (_siteCompFinderByName != null)
                _siteCompFinderByName.Clear();
        }
        #endregion


        /// <summary>
        /// On a duplicate ID or trimmed name the first component stays in the index. Exceptions,
        /// such as a null SiteComponentID, are swallowed, so that item is missing from the lookups.
        /// </summary>
        private void BELLATORSiteComponents_ItemAdded(object sender, EventArgs e)
        {
            try
            {
                BELLATORSiteComponent comp = sender as BELLATORSiteComponent;
                if (!_siteCompFinder.ContainsKey(comp.SiteComponentID))
                    _siteCompFinder.Add(comp.SiteComponentID, comp);
                if (comp.Name !=null && !_siteCompFinderByName.ContainsKey(comp.Name.Trim()))
                {
                    _siteCompFinderByName.Add(comp.Name.Trim(), comp);
                }
            }
            catch (Exception ex)
            {
                string str = ex.Message;
            }
        }
    }
}
