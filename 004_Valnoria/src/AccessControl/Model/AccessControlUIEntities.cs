using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;

using Valnoria.Globals.Enums;
using Valnoria.BusinessObjects;

namespace Valnoria.AccessControl.Model
{
    /// <summary>
    /// Collection of AccessControlUIEntities 
    /// </summary>
    public class AccessControlUIEntities : CustomCollection
    {
        /// <summary>
        /// Filled only on add, so removed or re-keyed items stay indexed under their old ID.
        /// </summary>
        private Hashtable HashUIEntity = new Hashtable();
        /// <summary>
        /// Constructor
        /// </summary>
        public AccessControlUIEntities()
        {
            ItemType = typeof(AccessControlUIEntity);
            ItemAdded += new EventHandler(AccessControlUIEntities_ItemAdded);
        }

        /// <summary>
        /// Indexer for strongly typing the CustomCollection
        /// </summary>
        /// <param name="index">integer index in to the collection</param>
        /// <returns>AccessControlUIEntity</returns>
        public new AccessControlUIEntity this[int index]
        {
            get
            {
                return (AccessControlUIEntity)base[index];
            }
            set
            {
                base[index] = value;
            }

        }

        /// <summary>
        /// Method to return only the changed items in a collection of AccessControlUIEntities.  This method is 
        /// primarily used by the DALLayer for updating the database
        /// </summary>
        /// <returns>Collection of AccessControlUIEntities</returns>
        public new AccessControlUIEntities GetChanges()
        {
            return (AccessControlUIEntities)(base.GetChanges());
        }


        /// <summary>
        /// Returns a new collection of the same item objects for one screen; empty, never null,
        /// when none match.
        /// </summary>
        public AccessControlUIEntities GetAccessControlUIEntitiesForUIEntityID(string UIEntityID)
        {
            AccessControlUIEntities objCollACUIE = new AccessControlUIEntities();
            IEnumerator enumerator = this.GetEnumerator();

            while (enumerator.MoveNext())
            {
                AccessControlUIEntity objItem = enumerator.Current as AccessControlUIEntity;

                if (objItem.UIEntitiesID == UIEntityID)
                {
                    objCollACUIE.Add(objItem);
                }
            }

            return objCollACUIE;

        }

        /// <summary>
        /// Keeps the last match in collection order; returns null when no row has both the screen
        /// and role.
        /// </summary>
        public AccessControlUIEntity GetAccessControlUIEntityForUIEntityIDAndRoleID(string UIEntityID, string roleID)
        {
            AccessControlUIEntity objACUIE = null;

            IEnumerator enumerator = this.GetEnumerator();

            while (enumerator.MoveNext())
            {
                AccessControlUIEntity objItem = enumerator.Current as AccessControlUIEntity;

                if (objItem.UIEntitiesID == UIEntityID && objItem.RoleID == roleID)
                {
                    objACUIE = objItem;
                }
            }

            return objACUIE;

        }

        /// <summary>
        /// All rows for the role, in collection order; empty when none match.
        /// </summary>
        public AccessControlUIEntities GetAccessControlUIEntitiesForRoleID(string roleID)
        {
            AccessControlUIEntities objCollACUIE = new AccessControlUIEntities();

            IEnumerator enumerator = this.GetEnumerator();
            while (enumerator.MoveNext())
            {
                AccessControlUIEntity objItem = enumerator.Current as AccessControlUIEntity;

                if (objItem.RoleID == roleID)
                {
                    objCollACUIE.Add(objItem);
                }
            }

            return objCollACUIE;

        }

        /// <summary>
        /// Wird ausgelöst, wenn eine ACUI-Entity zur Collection hinzugefürt wird und fügt es zum Hash hinzu
        /// </summary>
        /// <param name="sender">Das hinzugefügte Element</param>
        /// <param name="e">Nicht verwendet</param>
        private void AccessControlUIEntities_ItemAdded(object sender, EventArgs e)
        {
            AccessControlUIEntity objACUI = sender as AccessControlUIEntity;

            // Nur hinzufügen, wenn noch nicht vorhanden
            if (!HashUIEntity.Contains(objACUI.ID))
            {
                HashUIEntity.Add(objACUI.ID, objACUI);
            }
        }

        /// <summary>
        /// Missing keys give null; a null ID throws and the catch returns null.
        /// </summary>
        public AccessControlUIEntity GetAccessControlUIEntityObjFromID(string ID)
        {
            try
            {
                return this.HashUIEntity[ID] as AccessControlUIEntity;
            }
            catch
            {
                return null;
            }
        }
    }
}
