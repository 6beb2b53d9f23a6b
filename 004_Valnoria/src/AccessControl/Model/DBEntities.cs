using System;
using System.Linq;
using System.Collections;

using Valnoria.Globals.Enums;
using Valnoria.BusinessObjects;

namespace Valnoria.AccessControl.Model
{
    /// <summary>
    /// Collection of DBEntities 
    /// </summary>
    public class DBEntities : CustomCollection
    {
        private System.Collections.Hashtable dbEntitiesNameHash = new Hashtable();
        private System.Collections.Hashtable idHash = new Hashtable();
        /// <summary>
        /// Constructor
        /// </summary>
        public DBEntities()
        {
            ItemType = typeof(DBEntity);
            ItemAdded += new EventHandler(DBEntities_ItemAdded);
        }

        /// <summary>
        /// Indexer for strongly typing the CustomCollection
        /// </summary>
        /// <param name="index">integer index in to the collection</param>
        /// <returns>DBEntity</returns>
        public new DBEntity this[int index]
        {
            get
            {
                return (DBEntity)base[index];
            }
            set
            {
                base[index] = value;
            }

        }

        /// <summary>
        /// Method to return only the changed items in a collection of DBEntities.  This method is 
        /// primarily used by the DALLayer for updating the database
        /// </summary>
        /// <returns>Collection of DBEntities</returns>
        public new DBEntities GetChanges()
        {
            return (DBEntities)(base.GetChanges());
        }

        /// <summary>
        /// Name lookup is case-sensitive, as Hashtable keys are compared by default; unknown names
        /// give null.
        /// </summary>
        public DBEntity GetDBEntityFromName(string sName)
        {
            try
            {
                return this.dbEntitiesNameHash[sName] as DBEntity;
            }
            catch
            {
                return null;
            }
        }

        public DBEntity GetDBEntityFromID(string sID)
        {
            try
            {
                return this.idHash[sID] as DBEntity;
            }
            catch
            {
                return null;
            }
        }

        private void DBEntities_ItemAdded(object sender, EventArgs e)
        {
            DBEntity objDB = sender as DBEntity;
            // The first table added under a name wins; a null TableName makes Hashtable.Add throw,
            // since Contains(null) throws too.
            if (objDB != null && !dbEntitiesNameHash.Contains(objDB.TableName))
            {
                dbEntitiesNameHash.Add(objDB.TableName, objDB);
            }

            // Same rule for IDs: the first item with a given ID stays the one found by lookup.
            if (objDB != null && !idHash.Contains(objDB.DBEntitiesID))
            {
                idHash.Add(objDB.DBEntitiesID, objDB);
            }
        }
    }
}
