/*
 * Holds group property objects and offers linear searches over them by property ID, master
 * property ID and look-up properties ID. Each search walks the collection's enumerator and
 * compares strings exactly, so a null argument matches only items whose field is also null. The
 * two list-returning searches build a new BELLATORGroupProperties of the matches, and the
 * single-item search stops at the first match. A private dictionary keyed by GroupPropertyID is
 * filled from the ItemAdded event.
 */
using System;
using Valnoria.Globals.Enums;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects;
using System.Collections.Generic;
using Valnoria.Database;
using Valnoria.Globals;

namespace Valnoria.LightRidge.BusinessObjects
{
    /// <summary>
    /// Summary description for BELLATORGroupProperties.
    /// </summary>
    public class BELLATORGroupProperties : CustomCollection
    {
        /// <summary>
        /// Filled only by the ItemAdded handler; the first item added for a given GroupPropertyID
        /// is kept.
        /// </summary>
        private Dictionary<string, BELLATORGroupProperty> _groupProps = new Dictionary<string, BELLATORGroupProperty>();
        public BELLATORGroupProperties()
        {
            ItemType = typeof(BELLATORGroupProperty);
            ItemAdded += new EventHandler(BELLATORGroupProperties_ItemAdded); ;
        }

        public BELLATORGroupProperty this[int index]
        {
            get { return (BELLATORGroupProperty)base[index]; }
            set { base[index] = value; }
        }

        public BELLATORGroupProperties GetChanges()
        {
            return (BELLATORGroupProperties)base.GetChanges();
        }

        /// <summary>
        /// The ComponentID argument is compared against MasterPropertyID, not against a component
        /// field; both conditions must hold.
        /// </summary>
        public BELLATORGroupProperties GetGroupPropertiesForPropTypeAndPropertyID(string propTypeID, string ComponentID)
        {
            System.Collections.IEnumerator ie = this.GetEnumerator();
            BELLATORGroupProperties gps = new BELLATORGroupProperties();
            while (ie.MoveNext())
            {
                BELLATORGroupProperty gp = ie.Current as BELLATORGroupProperty;
                if (gp.PropertyID == propTypeID && gp.MasterPropertyID == ComponentID)
                {
                    gps.Add(gp);
                }
            }
            return gps;
        }

        public BELLATORGroupProperties GetGroupPropertiesForPropType(string propTypeID)
        {
            System.Collections.IEnumerator ie = this.GetEnumerator();
            BELLATORGroupProperties gps = new BELLATORGroupProperties();
            while (ie.MoveNext())
            {
                BELLATORGroupProperty gp = ie.Current as BELLATORGroupProperty;
                if (gp.PropertyID == propTypeID)
                {
                    gps.Add(gp);
                }
            }
            return gps;
        }

        /// <summary>
        /// Returns the first match in enumeration order, or null when no item matches both IDs.
        /// </summary>
        public BELLATORGroupProperty GetGroupPropertyForMasterPropertyIDAndLookUpPropertiesID(string masterPropertyID, string lookUpPropertiesID)
        {
            System.Collections.IEnumerator ie = this.GetEnumerator();
            while (ie.MoveNext())
            {
                BELLATORGroupProperty gp = ie.Current as BELLATORGroupProperty;
                if (gp.MasterPropertyID == masterPropertyID && gp.LookUpPropertiesID == lookUpPropertiesID)
                {
                    return gp;
                }
            }
            return null;
        }

        private void BELLATORGroupProperties_ItemAdded(object sender, EventArgs e)
        {
            BELLATORGroupProperty gp = sender as BELLATORGroupProperty;
            // Dictionary keys cannot be null, so adding an item whose GroupPropertyID is null
            // makes ContainsKey throw ArgumentNullException.
            if (!_groupProps.ContainsKey(gp.GroupPropertyID))
                _groupProps.Add(gp.GroupPropertyID, gp);
        }
    }
}
