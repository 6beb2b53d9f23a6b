using System;
using System.Collections;
using System.Diagnostics;

using Valnoria.Database;
using Valnoria.BusinessObjects;

namespace Valnoria.LightRidge.ApplicationManager.DataStore
{
	/// <summary>
	/// This class will maintains a cache control of all data store 
	/// classes.  This will allow only read Data Store from
	/// Database once and cache it in this object.
	/// </summary>
	public class BELLATORDataStore
	{
		/// <summary>
		/// These fields are static and shared by every instance, so constructing a new store
		/// replaces the cache and the static copy methods see the latest one.
		/// </summary>
		private static bool _initialized = false;

		/// <summary>
		/// Hashtable which stores DB objects/columns
		/// </summary>
		private static Hashtable _typedObjectStore;

		/// <summary>
		/// Database manager used to populate the data store
		/// </summary>
		private DBManager _dbManager;

		/// <summary>
		/// Hashtable which stores Objects that have changed since last save
		/// </summary>
		private Hashtable _ObjectsChanged;
		
		/// <summary>
		/// Constructor
		/// </summary>
		public BELLATORDataStore(DBManager dbManager)
		{
			_dbManager = dbManager;			
			// InitializedDataStore runs while _typedObjectStore is still empty, so nothing is
			// populated from the database. Only "ObjectsChanged" is added afterwards, keyed by a
			// string.
			try
			{
				//
				// Create a table to hold all columns
				_typedObjectStore = new Hashtable();
	
				//
				// Populate DB Store
				InitializedDataStore();	

				//
				// Create a table to hold objects which have been changed
				_ObjectsChanged = new Hashtable();

				//
				// Add this object to typed store
				_typedObjectStore.Add("ObjectsChanged", _ObjectsChanged);

			}
			catch(Exception exp)
			{	
				Debug.Assert(false, exp.Message);		
				// On failure the flag is cleared, so every getter then throws "Data Store not
				// Initialized!".
				_initialized = false;
			}

		}
		
		/// <summary>
		/// Retrieve the collection for the given type
		/// This will not get a copy of the collection
		/// </summary>
		public object GetDataStoreObject(Type type)
		{
			// This returns the cached instance itself, so changes made by the caller are visible
			// to every other reader.
			if(!_initialized)
			{
				throw new Exception("Data Store not Initialized!");				
			}
			
			try
			{
				//
				// Extract data object based on key
				return _typedObjectStore[type];
			}
			catch(Exception exp)
			{					
				//
				// for debug propose only
				Debug.Assert(false, exp.Message);
				return null;
			}
		}

        /// <summary>
        /// Retrieve a copy of the collection for the given type
        /// </summary>
        public object GetCopyOfDataStoreObject(Type type)
        {
          if(!_initialized){
            throw new Exception("Data Store not Initialized!");
          }
            
          try {
            //
            // Extract data object based on key
            CustomCollection obj = _typedObjectStore[type] as CustomCollection;
            // Make a copy of it
            return (CustomCollection) obj.Clone();
			  }
			  catch(Exception exp)
			  {					
				  //
				  // for debug propose only
				  Debug.Assert(false, exp.Message);
				  return null;
			  }
		}

		/// <summary>
		/// Retrieve a copy of the collection for the given type and filter
		/// The filter also needs to be set before hand so any future reads to
		/// the DB will not pull back the whole table.
		/// </summary>
		public static object GetDataStoreObjectCopy(Type type, string whereClause)
		{
			if(!_initialized)
			{
				throw new Exception("Data Store not Initialized!");				
			}

			try
			{
				//
				// Extract base object based on key, clone it and add a filter
				CustomCollection obj = _typedObjectStore[type] as CustomCollection;
				CustomCollection clonedObj = (CustomCollection) obj.Clone();
				// The filter applies only to the clone, and the cached base collection keeps
				// reading the whole table.
				clonedObj.ItemFilter = whereClause;
				return clonedObj;
			}
			catch(Exception exp)
			{					
				//
				// for debug propose only
				Debug.Assert(false, exp.Message);
				return null;
			}
		}

		/// <summary>
		/// Retrieve a copy of the collection for the given type
		/// </summary>
		public static object GetDataStoreObjectCopy(Type type)
		{
			if(!_initialized)
			{
				throw new Exception("Data Store not Initialized!");				
			}
			
			try
			{
				//
				// Extract base object based on key
				CustomCollection obj = _typedObjectStore[type] as CustomCollection;
				return (CustomCollection) obj.Clone();
			}
			catch(Exception exp)
			{					
				//
				// for debug propose only
				Debug.Assert(false, exp.Message);
				return null;
			}
		}

		/// <summary>
		/// Read flag
		/// </summary>
		public bool Initialized
		{
			get{return _initialized;}
			set{_initialized = value;}
		}

		/// <summary>
		/// Based on the object within the our collection,
		/// all data in the collection will be loaded from Data Store
		/// </summary>
		private void InitializedDataStore()
		{
			try
			{	 
				//
				// Populate Data Store
				foreach(object obj in _typedObjectStore.Values)
				{
					// The false argument is passed straight through to PopulateCollection, and its
					// meaning is defined there.
					_dbManager.PopulateCollection(obj, false);
				}
			
				//
				// Update the flag to tell all data are loaded from DB
				_initialized = true;
			}
			catch(Exception exp)
			{
				Debug.Assert(false, exp.Message);
				_initialized = false;
			}		
		}
        
		/// <summary>
		/// Retrieve the data store object for the given name
		/// </summary>
		public object GetDataStoreObject(string sName)
		{
			if(!_initialized)
			{
				throw new Exception("Data Store not Initialized!");				
			}

			try
			{
				//
				// Extract data object based on key
				return _typedObjectStore[sName];
			}
			catch(Exception exp)
			{					
				//
				// for debug propose only
				Debug.Assert(false, exp.Message);
				return null;
			}
		}
    }
}
