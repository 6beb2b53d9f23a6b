/*
 * Holds master property records and keeps a dictionary from each record's PropID to the record.
 * ItemAdded fills the dictionary on each insert, and ClearCache empties it. Lookup by PropID uses
 * the dictionary. The other lookups scan the items ItemFilter shows and compare case-sensitively.
 * The filtering methods return new collections that share the same item objects.
 */
using System;
using System.Collections.Generic;
using System.Collections;


namespace Valnoria.LightRidge.BusinessObjects
{
    public class BELLATORMasterProperties : Valnoria.BusinessObjects.CustomCollection
    {
        /// <summary>
        /// Keyed by PropID. When PropIDs repeat, the first item added keeps the entry, and
        /// replacing an item by index does not update it.
        /// </summary>
        Dictionary<string, BELLATORMasterProperty> _mastPropFinder = new Dictionary<string, BELLATORMasterProperty>();

        public BELLATORMasterProperties()
            : base()
        {
            this.ItemType = typeof(BELLATORMasterProperty);
            ItemAdded += new EventHandler(BELLATORMasterProperties_ItemAdded);
        }

        public new BELLATORMasterProperty this[int index]
        {
            get
            {

                return (BELLATORMasterProperty)base[index];

            }

            set
            {
                base[index] = value;
            }

        }

        public new BELLATORMasterProperties GetChanges()
        {
            return (BELLATORMasterProperties)base.GetChanges();
        }

        /// <summary>
        /// Looks up by PropID. A null or unknown value returns null, and items are found even when
        /// ItemFilter hides them.
        /// </summary>
        public BELLATORMasterProperty GetMasterPropertyByID(string ID)
        {
            if (ID != null && _mastPropFinder.ContainsKey(ID))
            {
                return _mastPropFinder[ID];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the first shown item whose Name and ComponentID both equal the arguments, or
        /// null. A null argument matches only a null value.
        /// </summary>
        public BELLATORMasterProperty GetMasterPropertyByNameandComponentTypeID(string masterPropName, string masterCompID)
        {
            IEnumerator enumerator = GetEnumerator();

            while (enumerator.MoveNext())
            {
                BELLATORMasterProperty masterProp = enumerator.Current as BELLATORMasterProperty;
                if (masterProp.Name == masterPropName && masterProp.ComponentID == masterCompID)
                {
                    return masterProp;
                }
            }
            return null;
        }
        
        /// <summary>
        /// Compares each shown item's ComponentID with the argument. A removal from the returned
        /// collection marks a saved item for deletion, as removals from this one do.
        /// </summary>
        public BELLATORMasterProperties GetMasterPropertiesByType(string sCompTypeID)
        {
            BELLATORMasterProperties coll = new BELLATORMasterProperties();
            IEnumerator enumerator = GetEnumerator();

            while (enumerator.MoveNext())
            {
                BELLATORMasterProperty masterProp = enumerator.Current as BELLATORMasterProperty;
                if (masterProp.ComponentID == sCompTypeID)
                    coll.Add(masterProp);
            }

            return coll;
        }

        /// <summary>
        /// Selects by the Type property, and is otherwise the same as GetMasterPropertiesByType.
        /// </summary>
        public BELLATORMasterProperties GetMasterPropertiesByPropType(string PropTypeID)
        {
            BELLATORMasterProperties coll = new BELLATORMasterProperties ();
            IEnumerator enumerator = GetEnumerator();

            while (enumerator.MoveNext())
            {
                BELLATORMasterProperty masterProp = enumerator.Current as BELLATORMasterProperty;
                if (masterProp.Type == PropTypeID)
                    coll.Add(masterProp);
            }

            return coll;
        }

        public override void ClearCache()
        {
            base.ClearCache();
            if (_mastPropFinder != null)
                _mastPropFinder.Clear();
        }

        void BELLATORMasterProperties_ItemAdded(object sender, EventArgs e)
        {
            // The sender is the inserted item itself, as OnInsertComplete raises it.
            LightRidge.BusinessObjects.BELLATORMasterProperty masterProperty = sender as LightRidge.BusinessObjects.BELLATORMasterProperty;
            if (!_mastPropFinder.ContainsKey(masterProperty.PropID))
                _mastPropFinder.Add(masterProperty.PropID, masterProperty);
        }
    }
}
