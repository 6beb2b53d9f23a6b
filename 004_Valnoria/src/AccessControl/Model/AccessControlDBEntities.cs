/*
 * Holds AccessControlDBEntity rows and answers lookups over them. The filter methods walk the
 * whole collection in enumeration order and add each match to a new AccessControlDBEntities.
 * Lookup by ID instead goes through a Hashtable that the ItemAdded handler fills. Entries are
 * added to that hash but not removed here. An item is stored under the ID it had when it was
 * added, so a later change to that item's ID is not seen by the lookup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;

using Valnoria.Globals.Enums;
using Valnoria.BusinessObjects;


namespace Valnoria.AccessControl.Model
{
    /// <summary>
    /// Collection of AccessControlDBEntities 
    /// </summary>
    public class AccessControlDBEntities : CustomCollection
    {
        /// <summary>
        /// Maps an entity's ID string to the entity. The first item added with a given ID keeps the
        /// slot, and later items with the same ID are not stored.
        /// </summary>
        System.Collections.Hashtable idHash = new System.Collections.Hashtable();
        
        /// <summary>
        /// Constructor
        /// </summary>
        public AccessControlDBEntities()
        {
            ItemType = typeof(AccessControlDBEntity);
            ItemAdded += new EventHandler(AccessControlDBEntities_ItemAdded);
         
        }

        /// <summary>
        /// Indexer for strongly typing the CustomCollection
        /// </summary>
        /// <param name="index">integer index in to the collection</param>
        /// <returns>AccessControlDBEntity</returns>
        public new AccessControlDBEntity this[int index]
        {
            get
            {
                return (AccessControlDBEntity)base[index];
            }
            set
            {
                base[index] = value;
            }

        }

        /// <summary>
        /// Method to return only the changed items in a collection of AccessControlDBEntities.  This method is 
        /// primarily used by the DALLayer for updating the database
        /// </summary>
        /// <returns>Collection of AccessControlDBEntities</returns>
        public new AccessControlDBEntities GetChanges()
        {
            return (AccessControlDBEntities)(base.GetChanges());
        }


        /// <summary>
        /// Compares every item with string ==, which is ordinal and case-sensitive. The result is a
        /// new collection, possibly empty, that holds the same item objects rather than copies of
        /// them.
        /// </summary>
        public AccessControlDBEntities getACDBEntitiesForDBEntityID(string sDBEntityID)
        {
            AccessControlDBEntities objCollACDBE = new AccessControlDBEntities();
                        
            IEnumerator enumerator = this.GetEnumerator();
            while (enumerator.MoveNext())
            {
                AccessControlDBEntity objItem = enumerator.Current as AccessControlDBEntity;

                if (objItem.DBEntitiesID == sDBEntityID)
                {                    
                    objCollACDBE.Add(objItem);
                }
            }

            return objCollACDBE;

        }

        /// <summary>
        /// The loop keeps going after a hit. If several rows share both the table ID and the role,
        /// the last one in enumeration order is returned. If none match, the result is null.
        /// </summary>
        public AccessControlDBEntity GetAccessControlDBEntityForDBEntityIDAndRoleID(string sDBEntityID, string roleID)
        {
            AccessControlDBEntity objACDBE = null;

            IEnumerator enumerator = this.GetEnumerator();
            while (enumerator.MoveNext())
            {
                AccessControlDBEntity objItem = enumerator.Current as AccessControlDBEntity;

                if (objItem.DBEntitiesID == sDBEntityID && objItem.RoleID == roleID)
                {                 
                    objACDBE = objItem;
                }
            }

            return objACDBE;

        }

        /// <summary>
        /// Matches on RoleID alone, across every database table. For example, a role with rows for
        /// two tables yields a two-item collection in collection order.
        /// </summary>
        public AccessControlDBEntities GetAccessControlDBEntitiesForRoleID(string roleID)
        {
            AccessControlDBEntities objCollACDBE = new AccessControlDBEntities();

            IEnumerator enumerator = this.GetEnumerator();
            while (enumerator.MoveNext())
            {
                AccessControlDBEntity objItem = enumerator.Current as AccessControlDBEntity;

                if (objItem.RoleID == roleID)
                {
                    objCollACDBE.Add(objItem);
                }
            }

            return objCollACDBE;

        }

        /// <summary>
        /// Applies the same DBEntitiesID filter as getACDBEntitiesForDBEntityID. A null argument
        /// matches only items whose DBEntitiesID is also null.
        /// </summary>
        public AccessControlDBEntities GetAccessControlDBEntitiesForDBEntitiesID(string DBEntitiesID)
        {
            AccessControlDBEntities objCollACDBE = new AccessControlDBEntities();

            IEnumerator enumerator = this.GetEnumerator();
            while (enumerator.MoveNext())
            {
                AccessControlDBEntity objItem = enumerator.Current as AccessControlDBEntity;

                if (objItem.DBEntitiesID == DBEntitiesID)
                {
                    objCollACDBE.Add(objItem);
                }
            }

            return objCollACDBE;

        }

        /// <summary>
        /// Hashtable's indexer returns null for an absent key. A null ID makes the indexer throw
        /// ArgumentNullException, and the catch turns that into null as well.
        /// </summary>
        public AccessControlDBEntity GetAccessControlDBEntityObjFromID(string ID)
        {
            try
            {
                return this.idHash[ID] as AccessControlDBEntity;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Wird ausgelöst, wenn eine ACDB-Entity zur Collection hinzugefürt wird und fügt es zum Hash hinzu
        /// </summary>
        /// <param name="sender">Das hinzugefügte Element</param>
        /// <param name="e">Nicht verwendet</param>
        private void AccessControlDBEntities_ItemAdded(object sender, EventArgs e)
        {
            // The handler treats sender as the added entity. Any sender that is not an
            // AccessControlDBEntity casts to null and is ignored.
            AccessControlDBEntity objACDB = sender as AccessControlDBEntity;

            // Nur hinzufügen, wenn noch nicht vorhanden
            if (objACDB != null && !idHash.Contains(objACDB.ID))
            {
                idHash.Add(objACDB.ID, objACDB);
            }
        }
    }
}
