/*
 * Holds site component properties as a typed collection and keeps several lookup maps beside the
 * base list. Each add raises ItemAdded, and its handler files the item four ways: by its ID and by
 * ID plus master property ID, by name, by component ID (or in a pending set while the component ID
 * is null), and in a tracked list when IsTracked is set. The indexed getters read those maps,
 * while the filter and search methods scan the base list and return new collections, which build
 * their own maps as items are added to them. GetSiteComponentPropertiesByComponentID moves pending
 * items into the component map on demand, and ClearCache empties the maps along with the base
 * cache.
 */
using System;
using System.Collections;
using System.Collections.Generic;


using Valnoria.BusinessObjects;
using Valnoria.Globals;

namespace Valnoria.LightRidge.BusinessObjects
{
    /// <summary>
    /// Represents the BELLATORSiteComponentProperties collection class
    /// </summary>
    public class BELLATORSiteComponentProperties : CustomCollection 
    {
        #region Class levelproperties/variable declaration
        /// <summary>
        /// holds the slot for the site component property
        /// </summary>
        Dictionary<string, BELLATORSiteComponentProperty> propertyHash = new Dictionary<string, BELLATORSiteComponentProperty>();

        /// <summary>
        /// Maps a property name to the first added property carrying it; later items with the same
        /// name are not filed, and items with a null name are skipped.
        /// </summary>
        Dictionary<string, BELLATORSiteComponentProperty> propertyName = new Dictionary<string, BELLATORSiteComponentProperty>();
        /// <summary>
        /// Per component ID, an inner map of that component's properties; it is read by master
        /// property ID in GetSiteCompPropFromMasterPropertyID, and its values are listed in
        /// GetSiteComponentPropertiesByComponentID.
        /// </summary>
        SiteComponentPropertyDictionary propertyDict = new SiteComponentPropertyDictionary();
        /// <summary>
        /// Used as a set of properties added with a null ComponentID (every value is null); they
        /// wait here until the next GetSiteComponentPropertiesByComponentID call files them by
        /// component.
        /// </summary>
        Dictionary<BELLATORSiteComponentProperty, BELLATORSiteComponentProperty> unMappedproperties =
            new Dictionary<BELLATORSiteComponentProperty, BELLATORSiteComponentProperty>();

        /// <summary>
        /// holds the recorded attribute property
        /// </summary>
        List<BELLATORSiteComponentProperty> recordedAttributeList = new List<BELLATORSiteComponentProperty>();
        #endregion
        #region Constructor
        /// <summary>
        /// constructor for the BELLATORSiteComponentProperties object
        /// </summary>
        public BELLATORSiteComponentProperties()
        {
            // Sets the type of item the base collection holds, so the casts in this class expect
            // BELLATORSiteComponentProperty items.
            base.ItemType = typeof(BELLATORSiteComponentProperty);
            // Every Add runs the handler below, including adds into the new result collections
            // built by the filter methods, so each of those collections keeps its own maps.
            base.ItemAdded += new EventHandler(BELLATORSiteComponentProperties_ItemAdded);
        }
        #endregion
        #region Public Methods and Operators

        /// <summary>
        /// returns the item at the index position
        /// </summary>
        public new BELLATORSiteComponentProperty this[int index]
        {
            // Casts the stored item back to the property type.
            get { return (BELLATORSiteComponentProperty)base[index]; }
            set { base[index] = value; }
        }

        /// <summary>
        /// Reads the composite key the add handler writes, so for example ("12", "7") looks up
        /// "12|7"; if either argument is null it counts as empty in the concatenation, and no
        /// exception is thrown.
        /// </summary>
        public BELLATORSiteComponentProperty GetProperty(string siteComponentpropertyID, string masterPropertyID)
        {
            // The key is the property ID and the master property ID joined by a pipe, as the add
            // handler files each item besides its plain ID.
            if (propertyHash.ContainsKey(siteComponentpropertyID + "|" + masterPropertyID))
                return propertyHash[siteComponentpropertyID + "|" + masterPropertyID];
            else
                return null;
        }

        public BELLATORSiteComponentProperty GetSiteCompPropFromID(string ID)
        {
            BELLATORSiteComponentProperty siteCompProp = null;
            // Guarded because Dictionary.ContainsKey throws ArgumentNullException on a null key.
            if (ID != null)
            {
                // propertyHash holds plain IDs and "ID|masterID" keys side by side, so a composite
                // key passed here also finds its item; on a duplicate ID the first item added is
                // returned.
                if (propertyHash.ContainsKey(ID))
                {
                    siteCompProp = propertyHash[ID];
                }
            }
            return siteCompProp;
        }

        /// <summary>
        /// returns the List of Recorded Attribute Properties
        /// </summary>
        /// <returns></returns>
        public BELLATORSiteComponentProperties GetRecordedAttributeList()
        {
            // Built from the tracked list that the add handler fills; the new collection indexes
            // each item again as it is added.
            BELLATORSiteComponentProperties bellatorProperties = new BELLATORSiteComponentProperties();
            foreach (BELLATORSiteComponentProperty prp in recordedAttributeList)
            {
                // Skips items already added, so each tracked property appears at most once in the
                // result.
                if (!bellatorProperties.Contains(prp))
                {
                    bellatorProperties.Add(prp);
                }
            }
            return bellatorProperties;
        }

        /// <summary>
        /// returns the site component property for the maser property ID
        /// </summary>
        /// <param name="siteCompID"></param>
        /// <param name="masterPropID"></param>
        /// <returns></returns>
        public BELLATORSiteComponentProperty GetSiteCompPropFromMasterPropertyID(string siteCompID, string masterPropID)
        {
            try
            {
                // First tries the cached inner map for the component, keyed by master property ID.
                Dictionary<string, BELLATORSiteComponentProperty> siteCompPptiesDict = propertyDict.Get(siteCompID);
                BELLATORSiteComponentProperty siteCompProp = null;
                if (siteCompPptiesDict != null && siteCompPptiesDict.ContainsKey(masterPropID))
                {
                    siteCompProp = siteCompPptiesDict[masterPropID];
                }
                else
                {
                    // On a cache miss, falls back to a linear scan for the first item matching
                    // both IDs, then stores the hit under its ComponentID so the next lookup finds
                    // it in the map.
                    siteCompProp = GetSiteCompPropertyFromMasterPropertyID(siteCompID, masterPropID);
                    if (siteCompProp != null)
                        propertyDict.Add(siteCompProp.ComponentID, siteCompProp);
                }
                return siteCompProp;
            }
            catch
            {
                // Any exception during lookup or caching is swallowed, and the caller gets null,
                // as it would for not found.
                return null;
            }
        }

        /// <summary>
        /// Returns the site component properties objects for a master property id
        /// </summary>
        /// <param name="masterPropertyID"></param>
        /// <returns></returns>
        public BELLATORSiteComponentProperties GetSiteCompPropsFromMasterPropertyID(string masterPropertyID)
        {
            // Matches on PropertyID only, across all components; the filter is the same as in
            // FilterPropertiesByPropertyID.
            BELLATORSiteComponentProperties siteCompPropColl = new BELLATORSiteComponentProperties();
            System.Collections.IEnumerator enumerator = GetEnumerator();
            while (enumerator.MoveNext())
            {
                BELLATORSiteComponentProperty siteCompProperty = enumerator.Current as BELLATORSiteComponentProperty;
                if (siteCompProperty.PropertyID == masterPropertyID)
                    siteCompPropColl.Add(siteCompProperty);
            }
            return siteCompPropColl;
        }

        /// <summary>
        /// Gets the properties for the site component ID
        /// </summary>
        /// <param name="componentID">the site component ID</param>
        /// <returns>the site component properties list</returns>
        public BELLATORSiteComponentProperties GetSiteComponentPropertiesByComponentID(string componentID)
        {
            if(unMappedproperties.Count !=0)
            {
                // Files pending items by their current ComponentID; this assumes it has been set
                // since they were added.
                foreach (Object obj in unMappedproperties.Keys)
                {
                    BELLATORSiteComponentProperty siteCompProp = obj as BELLATORSiteComponentProperty;
                    if (siteCompProp != null && siteCompProp.ObjectState != Valnoria.Globals.Enums.DBOperation.Delete)
                    {
                        // Items marked for deletion are not filed, and the Clear below drops them
                        // from the pending set, so they are never filed later.
                        propertyDict.Add(siteCompProp.ComponentID, siteCompProp);

                    }

                }
            }
            
            BELLATORSiteComponentProperties siteComponentProperties = new BELLATORSiteComponentProperties();
            // The lookup runs after the pending items are filed, so properties whose ComponentID
            // was set later are included.
            Dictionary<string, BELLATORSiteComponentProperty> siteComponentPptiesDict = propertyDict.Get(componentID);
            // Empties the pending set on every call, whether or not the component had any entries.
            unMappedproperties.Clear();
            if (siteComponentPptiesDict != null)
            {

                foreach (BELLATORSiteComponentProperty siteComponentProperty in siteComponentPptiesDict.Values)
                {
                    
                        // Items marked Delete stay in the map but are left out of the result.
                        if (siteComponentProperty.ObjectState != Valnoria.Globals.Enums.DBOperation.Delete)
                            siteComponentProperties.Add(siteComponentProperty);
                }
            }
            return siteComponentProperties;
        }

        /// <summary>
        /// Gets the all properties for the site component ID
        /// </summary>
        /// <param name="componentID">the site component ID</param>
        /// <returns>the site component properties list</returns>
        public BELLATORSiteComponentProperties GetAllSiteComponentPropertiesByComponentID(string componentID)
        {
            // Unlike GetSiteComponentPropertiesByComponentID, this scans the base list and keeps
            // items marked Delete as well as pending ones.
            BELLATORSiteComponentProperties siteComponentProperties = new BELLATORSiteComponentProperties();
            IEnumerator enumerator = GetEnumerator();
            while (enumerator.MoveNext())
            {
                BELLATORSiteComponentProperty siteComponentProperty = enumerator.Current as BELLATORSiteComponentProperty;
                if (siteComponentProperty.ComponentID == componentID)
                {
                    siteComponentProperties.Add(siteComponentProperty);
                }
            }
            return siteComponentProperties;
        }

        #region Private Instance Methods
        /// <summary>
        /// Linear scan that returns the first item matching both the component ID and the master
        /// property ID, or null; used as the cache-miss path of
        /// GetSiteCompPropFromMasterPropertyID.
        /// </summary>
        private BELLATORSiteComponentProperty GetSiteCompPropertyFromMasterPropertyID(string siteCompID, string masterPropID)
        {
            IEnumerator enumerator = GetEnumerator();
            while (enumerator.MoveNext())
            {
                BELLATORSiteComponentProperty siteCompProperty = enumerator.Current as BELLATORSiteComponentProperty;
                if (siteCompProperty.ComponentID == siteCompID && siteCompProperty.PropertyID == masterPropID)
                    return siteCompProperty;
            }
            return null;
        }
        #endregion
        /// <summary>
        /// returns the site component property with the given name
        /// </summary>
        /// <param name="name">the property name</param>
        /// <returns>The site component property</returns>
        public BELLATORSiteComponentProperty GetSiteCompPropFromName(string name)
        {
            // ContainsKey throws on a null name; the lookup returns the first property added under
            // that name.
            if (propertyName.ContainsKey(name))
            {
                return propertyName[name];
            }
            else
            {
                return null;
            }
        }


        /// <summary>
        /// returns the changes of all the site components
        /// </summary>
        /// <returns>the changes of BELLATORSiteComponentProperties </returns>
        public new BELLATORSiteComponentProperties GetChanges()
        {
            // The cast succeeds only when the base returns an instance of this collection type.
            return (BELLATORSiteComponentProperties)base.GetChanges();
        }

        /// <summary>
        /// Matches the item's own ID, not its master PropertyID, within one component; the first
        /// match wins.
        /// </summary>
        public BELLATORSiteComponentProperty GetSiteComPropObjForPropIDAndCompID(string siteComPropID, string ComponentID)
        {
            IEnumerator enumerator = GetEnumerator();
            while (enumerator.MoveNext())
            {
                BELLATORSiteComponentProperty siteComponentProperty = enumerator.Current as BELLATORSiteComponentProperty;
                if (siteComponentProperty.ComponentID == ComponentID && siteComponentProperty.ID == siteComPropID)
                {
                    return siteComponentProperty;
                }
            }
            return null;
        }

        /// <summary>
        /// Same search as the private helper above but public, with the arguments in the opposite
        /// order and no caching.
        /// </summary>
        public BELLATORSiteComponentProperty GetSiteComPropObjForMasterPropIDAndCompID(string masterPropID, string ComponentID)
        {
            IEnumerator enumerator = GetEnumerator();
            while (enumerator.MoveNext())
            {
                BELLATORSiteComponentProperty siteComponentProperty = enumerator.Current as BELLATORSiteComponentProperty;
                if (siteComponentProperty.ComponentID == ComponentID && siteComponentProperty.PropertyID == masterPropID)
                {
                    return siteComponentProperty;
                }
            }
            return null;
        }


        /// <summary>
        /// Clears the site properties
        /// </summary>
        public override void ClearCache()
        {
            // Clears the base cache first, then empties the maps this class built from added
            // items.
            base.ClearCache();
            if (propertyHash != null)
                propertyHash.Clear();
            if (propertyName != null)
                propertyName.Clear();
            // The pending set is cleared here as well, while recordedAttributeList is left as it
            // is.
            if (unMappedproperties != null)
                unMappedproperties.Clear();
            if (propertyDict != null)
                propertyDict.Clear();
        }

        #region Public Instance Methods
        /// <summary>
        /// returns the properties for that site component with the property type not equal to simple.
        /// This is because we dont have data array for simple types.
        /// </summary>
        /// <returns></returns>
        public BELLATORSiteComponentProperties GetSiteCompPptiesByIDWithTypeNotSimple_DataArray(string compID)
        {
            BELLATORSiteComponentProperties siteCompProps = new BELLATORSiteComponentProperties();
            IEnumerator ieEnumerator = GetEnumerator();
            while (ieEnumerator.MoveNext())
            {
                BELLATORSiteComponentProperty objSiteCompProp = ieEnumerator.Current as BELLATORSiteComponentProperty;
                // Excludes the type "1" first, and then any type the model's property types report
                // as a data array.
                if (objSiteCompProp.ComponentID == compID && objSiteCompProp.Type != "1")
                {
                    // Asks the model's property types whether this type ID is a data array.
                    if (!BELLATORModel.ChildModel.PropertyTypes.IsDataArrayFromID(objSiteCompProp.Type))
                    {
                        siteCompProps.Add(objSiteCompProp);
                    }
                }
            }
            return siteCompProps;
        }
        #endregion

        /// <summary>
        /// Event Handler for the BELLATORSiteComponentProperty itemAdded event
        /// </summary>
        /// <param name="sender">BELLATORSiteComponentProperty objcet</param>
        /// <param name="e">EventArgs</param>
        private void BELLATORSiteComponentProperties_ItemAdded(object sender, EventArgs e)
        {
            // The handler treats the sender as the property that was just added.
            BELLATORSiteComponentProperty siteComponentProp = sender as BELLATORSiteComponentProperty;
            string siteCompPropID = siteComponentProp.ID;
            string propName = siteComponentProp.Name;
            // Only the first item with a given ID is kept under the plain key; later duplicates
            // remain in the base list but are not found by ID.
            if (!propertyHash.ContainsKey(siteCompPropID))
                propertyHash.Add(siteCompPropID, siteComponentProp);
            // The second key joins the ID and master PropertyID with a pipe, the format
            // GetProperty builds.
            if (!propertyHash.ContainsKey(siteCompPropID + "|" + siteComponentProp.PropertyID))
                propertyHash.Add(siteCompPropID + "|" + siteComponentProp.PropertyID, siteComponentProp);

            if (propName != null && !propertyName.ContainsKey(propName))
                propertyName.Add(propName, siteComponentProp);

            // Items without a component go to the pending set and only reach propertyDict when
            // GetSiteComponentPropertiesByComponentID runs.
            if (siteComponentProp.ComponentID != null)
            {
                propertyDict.Add(siteComponentProp.ComponentID, siteComponentProp);
            }
            else
            {
                if (!unMappedproperties.ContainsKey(siteComponentProp))
                    unMappedproperties.Add(siteComponentProp, null);
            }


            // IsTracked is read once, at add time; the list is not updated if the flag changes
            // afterwards.
            if (siteComponentProp.IsTracked)
            {
                if (!recordedAttributeList.Contains(siteComponentProp))
                    recordedAttributeList.Add(siteComponentProp);
            }

        }
        #endregion

        #region For Filtering

        /// <summary>
        /// This method is used to filter the list of site component properties using the category passed
        /// </summary>
        /// <param name="PropertyType">The category of type String .</param>
        public BELLATORSiteComponentProperties FilterPropertiesByPropertyType(string PropertyType)
        {
            // Compares the Type string exactly, so matching is case-sensitive.
            BELLATORSiteComponentProperties siteComponentProperties = new BELLATORSiteComponentProperties();
            System.Collections.IEnumerator enumerator = GetEnumerator();
            while (enumerator.MoveNext())
            {
                BELLATORSiteComponentProperty siteComponentProperty = enumerator.Current as BELLATORSiteComponentProperty;
                if (siteComponentProperty.Type == PropertyType)
                    siteComponentProperties.Add(siteComponentProperty);
            }
            return siteComponentProperties;
        }


        /// <summary>
        /// This method is used to filter the list of site component properties using the master property ID passed
        /// </summary>
        /// <param name="PropertyTypeID">The master property ID.</param>
        public BELLATORSiteComponentProperties FilterPropertiesByPropertyID(string PropertyTypeID)
        {
            // Exact match on the master PropertyID across all components.
            BELLATORSiteComponentProperties siteComponentProperties = new BELLATORSiteComponentProperties();
            System.Collections.IEnumerator enumerator = GetEnumerator();
            while (enumerator.MoveNext())
            {
                BELLATORSiteComponentProperty siteComponentProperty = enumerator.Current as BELLATORSiteComponentProperty;
                if (siteComponentProperty.PropertyID == PropertyTypeID)
                    siteComponentProperties.Add(siteComponentProperty);
            }
            return siteComponentProperties;
        }


        /// <summary>
        /// This method is used to filter the list of site component properties using the Qualifier passed
        /// </summary>
        /// <param name="objQuals">The list of Qualifiers to filter .</param>
        public BELLATORSiteComponentProperties FilterPropertiesByQualifier(BELLATORQualifiers objQuals, BELLATORLookUpQualifiers lookUpQualifiers)
        {
            // For each qualifier, every property is checked against its group properties; nothing
            // checks for duplicates, so a property can appear once per matching group property and
            // once per qualifier.
            BELLATORSiteComponentProperties filteredProperties = new BELLATORSiteComponentProperties();
            System.Collections.IEnumerator loIEEnumerator = objQuals.GetEnumerator();
            while (loIEEnumerator.MoveNext())
            {
                BELLATORQualifier loQualifier = (BELLATORQualifier)loIEEnumerator.Current;
                string vstrQualifierID = loQualifier.QualifierID;
                IEnumerator enumerator = GetEnumerator();
                while (enumerator.MoveNext())
                {
                    BELLATORSiteComponentProperty siteComponentProp = enumerator.Current as BELLATORSiteComponentProperty;
                    BELLATORSiteComponentGroupProperties siteCompGrpPptys = siteComponentProp.GroupPpties;
                    // Stays empty when no look-up qualifier matches both the qualifier ID and the
                    // property's Type.
                    string lookUpQualID = "";
                    foreach (BELLATORLookUpQualifier lkUpQual in lookUpQualifiers)
                    {
                        // The first look-up qualifier that matches both the qualifier ID and the
                        // property's Type supplies the ID used in the search below.
                        if (lkUpQual.QualifierID == vstrQualifierID && lkUpQual.PropertyID == siteComponentProp.Type)
                        {
                            lookUpQualID = lkUpQual.LookUpQualifierID;
                            break;
                        }
                    }
                    foreach (BELLATORSiteComponentGroupProperty lobjBELLATORSiteComponentGroupProperty in siteCompGrpPptys)
                    {
                        BELLATORSiteGroupPropertyQualifierValues vpGroupPptiesQualifierValues = lobjBELLATORSiteComponentGroupProperty.GroupPptiesQualifierValues;
                        // A group property counts as a match when it holds at least one qualifier
                        // value for that look-up qualifier ID.
                        if (vpGroupPptiesQualifierValues.GetGroupQualifierValuesFromLkupQualID(lookUpQualID).Count > 0)
                            filteredProperties.Add(siteComponentProp);
                    }
                }
            }
            return filteredProperties;
        }
        #endregion
    }
}
