/*
 * Maps a collection object to an access mode: it casts the argument to CustomCollection, reads the
 * SymDataTableAttribute on the collection's ItemType to get a table name, and returns
 * ACLDBRolesAssociated.None on every path.
 */
using System;
using Valnoria.AccessControl;
using Valnoria.BusinessObjects;
using Valnoria.AccessControl.Model;
using Valnoria.Globals;

namespace Valnoria.Database.AccessController
{
	using Enums = Valnoria.Globals.Enums;
	/// <summary>
	/// Summary description for ACLController.
	/// </summary>
	public class ACLController
	{
		public ACLController()
		{
		}

		/// <summary>
		/// This function serves as an API which is used by the Bins to set the 
		/// WHERE clause for the sql query for the bins.
		/// </summary>
		/// <param name="collectionObject">An iTool collection object which is to be modified for 
		/// access rights</param>
		/// <param name="objAccessControlLayer">AccessControlLayer object which will be used for initialize
		/// the DBEntites and DBOwnership tables.</param>
		public static object ApplyDBEntityAccessModeForUser( object collectionObject,
			AccessControlLayer objAccessControlLayer )
		{
			// Get the collection type object from the collection object through casting
			CustomCollection objCustomCollection = collectionObject as CustomCollection;
            // Stays empty when the item type carries no SymDataTableAttribute.
            string sTableName = "";

			// If the user passes a null object
			if(objCustomCollection == null)
			{
                // The assert only shows in debug builds; in both build types, an argument that is
                // null or not a CustomCollection reaches this return.
                System.Diagnostics.Debug.Assert(false, "Collection not initialized!", "Please Initialize the collection before use");
                return Enums.ACLDBRolesAssociated.None;
			}
			// extract the table name associated with the current colelction.
			Type typObj = objCustomCollection.ItemType;

			// Extract the datatable attribute values.
			SymDataTableAttribute[] objAttributes = (SymDataTableAttribute  [])typObj.GetCustomAttributes(typeof(SymDataTableAttribute), true);

			// The lookup passes inherit as true, so an attribute declared on a base type also
			// counts; when there are several, the first is taken.
			if(objAttributes.Length > 0)
			{
				sTableName = objAttributes[0].TableName;
			}


        
            return Enums.ACLDBRolesAssociated.None;
		}
	}
}
