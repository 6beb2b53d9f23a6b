using System;
using System.Collections;
using Valnoria.BusinessObjects;
using System.Collections.Generic;

namespace Valnoria.LightRidge.BusinessObjects
{
    /// <summary>
    /// Collection class which holds the collection of LookUpProperty objects.
    /// </summary>
    public class BELLATORLookUpProperties : CustomCollection
    {
        #region properties declaration

        /// <summary>
        /// Maps LookUpPropertiesID to item; filled on ItemAdded, and the first item for a duplicate
        /// ID wins.
        /// </summary>
        private Dictionary<string, BELLATORLookUpProperty> lookUpPropHash = new Dictionary<string, BELLATORLookUpProperty>();

        #endregion

        /// <summary>
        /// This method initializes the itemtype of the custom collection 
        /// </summary>
        public BELLATORLookUpProperties() : base()
        {
            ItemType=typeof(BELLATORLookUpProperty);
            base.ItemAdded += new EventHandler(BELLATORLookUpProperties_ItemAdded);
        }

        /// <summary>
        /// Indexer Property.
        /// </summary>
        public BELLATORLookUpProperty this[int index]
        {
            get
            {
                return (BELLATORLookUpProperty)base[index];
            }
            set
            {
                base[index] = value;
            }
        }

        /// <summary>
        /// This method returns a collection of LookUpProperties objects, whose any one of the dirty flag is set to true.
        /// </summary>
        /// <returns></returns>
        public new BELLATORLookUpProperties GetChanges()
        {
            return (BELLATORLookUpProperties)base.GetChanges();
        }
        /// <summary>
        /// Event raised when Item Added to Collection
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BELLATORLookUpProperties_ItemAdded(object sender, EventArgs e)
        {
            BELLATORLookUpProperty lkupprop = sender as BELLATORLookUpProperty;
            // Lookup by ID goes through this map; the scan methods below go through the collection
            // itself.
            if (!lookUpPropHash.ContainsKey(lkupprop.LookUpPropertiesID))
                lookUpPropHash.Add(lkupprop.LookUpPropertiesID, lkupprop);
        }

        /// <summary>
        /// Gets LookUp Property Objsect based on LookUpPropertyid
        /// </summary>
        /// <param name="LookUpPropID"></param>
        /// <returns></returns>
        public BELLATORLookUpProperty getLookUpPropertyForLkupPropID(string LookUpPropID)
        {
            if (LookUpPropID != null && lookUpPropHash.ContainsKey(LookUpPropID))
                return lookUpPropHash[LookUpPropID];
            else
                return null;
        }

        /// <summary>
        /// Gets LookUpProperties based on propertyID
        /// </summary>
        /// <param name="sPropTypeID"></param>
        /// <returns></returns>
        public BELLATORLookUpProperties getLookUpPropertiesForPropTypeID(string sPropTypeID)
        {
            BELLATORLookUpProperties lookupprops = new BELLATORLookUpProperties();
            IEnumerator enu = this.GetEnumerator();
            while (enu.MoveNext())
            {
                BELLATORLookUpProperty lkupprop = enu.Current as BELLATORLookUpProperty;
                if (lkupprop.PropertyID == sPropTypeID)
                    lookupprops.Add(lkupprop);
            }
            return lookupprops;
        }

        /// <summary>
        /// Gets Lookup Property Object for MatersialID and PropertyType
        /// </summary>
        /// <param name="sMaterialID"></param>
        /// <param name="sPropType"></param>
        /// <returns></returns>
        public BELLATORLookUpProperty GetLkUpPropByMaterialIDAndPropType(string sMaterialID, string sPropType)
        {
            IEnumerator enu = this.GetEnumerator();
            while (enu.MoveNext())
            {
                BELLATORLookUpProperty lkupprop = enu.Current as BELLATORLookUpProperty;
                if (lkupprop.PropertyID == sPropType && lkupprop.MaterialID == int.Parse(sMaterialID))
                    return lkupprop;
            }
            return null;
        }
        /// <summary>
        /// Clears Memory
        /// </summary>
        public override void ClearCache()
        {
            // The map is cleared so that lookups by ID stay in step with the cleared base
            // collection.
            base.ClearCache();
            if (lookUpPropHash != null)
                lookUpPropHash.Clear();
        }
    }
}
