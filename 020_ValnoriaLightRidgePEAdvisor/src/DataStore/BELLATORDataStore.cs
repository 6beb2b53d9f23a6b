/*
 * Gives the advisor's screens access to the model's data collections. Most getters read the static
 * BELLATORModel, either by type or by a small integer id, and return the collection or a clone of
 * it. A string lookup reads a local table instead, which the constructor seeds with a table of
 * changed objects. The static _initialized flag, set by the constructor, gates the type and name
 * getters: they throw when it is false, and otherwise log failures and return null.
 * SetComponentPropHisPointBinding uses the owned binding manager to link historian readings to
 * site component property values.
 */
namespace Valnoria.LightRidge.PEAdvisor.DataStore
{
	using System;
	using System.Collections;
	using System.Windows.Forms;
	using Valnoria.LightRidge.BusinessObjects;
	using Valnoria.Database;
	using Valnoria.Utils.MessageLogger;
	using Valnoria.BusinessObjects;
	using Valnoria.LightRidge.DashBoardControlsLibrary;

	public class BELLATORDataStore
	{
		private BELLATORComponentTypes _bellatorComponentTypesObj;
		private BELLATORMasterComponents _bellatorMasterComponentObj;
		private BELLATORMasterProperties _bellatorMasterPropertiesObj;
		private BELLATORSiteComponents _bellatorSiteComponentObj;
		private BELLATORSiteComponentProperties _bellatorSiteComponentPropertiesObj;
		private BELLATORSiteComponentPropertyUserAndTimes _bellatorSiteComponentPropsUserAndTimesObj;
		private LRRUOMTypes _bellatorUOMTypesObj;
		private LRRUOMs _bellatorUOMsObj;
		private BELLATORUnits _bellatorUnitsObj;
		private BELLATORSiteComponentAdditionalInformations _bellatorAdditionalInfosObj;
		private BELLATORHistDatas _bellatorHisDatasObj;
		private BELLATORHistShortDatas _bellatorHisShortDatasObj;
		private BELLATORModes _bellatorModesObj;
		private BELLATORHistPropCompPropMappings _bellatorHistPropCompMappingsObj;
		private LRRUOMNamedTypes _bellatorUOMNamedTypesObj;
		private BELLATORConnectorTypes _bellatorConnectorTypesObj;
		private BELLATORLevels _bellatorLevelsObj;
		private BELLATORLevelLinks _bellatorLevelLinksObj;
		private BELLATORAggregates _bellatorAggregatesObj;
		private BELLATORAggregateEquipments _bellatorAggregatedEquipments;
		private BELLATORComplexEquipments _bellatorComplexEquipmentObj;
		private BELLATORComplexEquipGroupings _bellatorComplexEquipmentGroupingsObj;
		private BELLATORPropertyDerivationTypes _bellatorPropertyDerivationTypesObj;
		private BELLATORPropertyDirections _bellatorPropertyDirectionsObj;
		private BELLATORPropertyTypes _bellatorPropertyTypesObj;
		private BELLATORSiteComponentPropertyTypes _bellatorSiteComponentPropertyTypesObj;
		private BELLATORMeasurementSystems _bellatorMeasurementSystemsObj;
		private BELLATORMeasurementSystemDefinitions _bellatorMeasurementSystemDefinitionsObj;
		private BELLATORModeSetDefinitions _bellatorModeSetDefinitionsObj;
		private BELLATORSiteComponentPropertyValues _bellatorSiteComponentPropertyValuesObj;
		private BELLATORMaterials _objBELLATORMaterials;
		private BELLATORDataConfidenceLevels _bellatorDataConfidenceLevelsOBj;
		/// <summary>
		/// Static, so the static lookups below see the store created by the most recent constructor
		/// call; each new instance replaces it with a new table.
		/// </summary>
		private static Hashtable _typedObjectStore;
        /// <summary>
        /// Static, so one constructor run lets the static getters work for every caller. The
        /// constructor, InitializedDataStore and the Initialized setter all write it.
        /// </summary>
        private static bool _initialized = false;
        /// <summary>
        /// Owned by this store. SetComponentPropHisPointBinding clears all of its bindings and then
        /// builds them again.
        /// </summary>
        private BELLATORBindingManager _bindingManager = new BELLATORBindingManager();
        private DBManager _dbManager;
        private System.Collections.Hashtable _ObjectsChanged;
        private BELLATORModeTypes _bellatorModeTypesObj;
        private BELLATORInputTypes _bellatorInputTypes;
        private BELLATORQualifiers _bellatorQualifiers;
        private BELLATORGenericFormulas _bellatorGenericFormulas;
        private BELLATORSiteComponentGroupProperties _bellatorSiteComponentGroupProperties;
        private BELLATORSiteGroupPropertyQualifierValues _bellatorSiteGroupPropertyQualifierValues;

        public BELLATORDataStore(DBManager dbManager)
		{
		    _dbManager = dbManager;
		    try
		    {
                // The table holds the table of changed objects under its name, which the mapping
                // screens ask for; InitializedDataStore adds the collections by their types.
                _typedObjectStore = new System.Collections.Hashtable();
                _ObjectsChanged = new System.Collections.Hashtable();
                _typedObjectStore.Add("ObjectsChanged", _ObjectsChanged);
			    _initialized = true;
		    }
		    catch(Exception e)
		    {
		        Logger.LogMessage(typeof(BELLATORDataStore),e.Message,Logger.Level.FATAL);
		        // A failure here leaves the flag false, so the type and name getters throw until
		        // Initialized is set to true.
		        _initialized = false;
		    }
		}

		/// <summary>
		/// Ids 0 to 5 select the model's collections; any other id returns null.
		/// </summary>
		public object GetObject(int id)
		{
		    object obj = null;

		    // Returns the model's objects without calling Clone, unlike GetCopyOfObject. For
		    // example, id 3 gives BELLATORModel.SiteComponentsObj and id 9 gives null.
		    switch(id)
		    {
		        case 0:
		            obj = BELLATORModel.ChildModel.ComponentTypes;
		            break;
		        case 1:
		            obj = BELLATORModel.Model;
		            break;
		        case 2:
		            obj = BELLATORModel.MasterComponentPropertiesObj;
		            break;
		        case 3:
		            obj = BELLATORModel.SiteComponentsObj;
		            break;
		        case 4:
		            obj = BELLATORModel.SiteComponentPropertiesObj;
		            break;
		        case 5:
		            obj = BELLATORModel.PropertyValuesObj;
		            break;
                default:
		            obj = null;
		            break;
		    }

		    return obj;
		}

        public object GetDataStoreObject(Type type)
        {
            if (!_initialized)
            {
                // Thrown outside the try block, so it reaches the caller instead of being logged.
                throw new Exception("Data Store not Initialized!");
		    }
		    try
		    {
                // Reads from BELLATORModel, not from _typedObjectStore, so this and the other
                // BELLATORModel-based getters do not depend on the local table being filled.
                CustomCollection obj = BELLATORModel.GetObjectCopy(type);
                if (obj == null)
                {
                    // A type the model does not hold shows its name in a message box, and the
                    // caller gets null.
                    MessageBox.Show(type.ToString());
                    return null;
                }

                return obj;

            }
		    catch(Exception e)
		    {
		        Logger.LogMessage(typeof(BELLATORDataStore),e.Message,Logger.Level.FATAL);
                return null;
            }        
        }

        public object GetCopyOfDataStoreObject(Type type)
        {
            if (!_initialized)
            {
                throw new Exception("Data Store not Initialized!");
		    }
		    try
		    {
                CustomCollection obj = BELLATORModel.GetObjectCopy(type);
                if (obj == null)
                {
                    MessageBox.Show(type.ToString());
                    return null;
                }

                // Returns a clone, so edits to the result do not reach the collection held by
                // BELLATORModel.
                return obj.Clone();

            }
		    catch(Exception e)
		    {
		        Logger.LogMessage(typeof(BELLATORDataStore),e.Message,Logger.Level.FATAL);
                return null;
            }        

        }

        /// <summary>
        /// Like the overload without a filter, this reads BELLATORModel; a missing type makes sObj
        /// null and the call logs and returns null.
        /// </summary>
        public static object GetDataStoreObjectCopy(Type type, string whereClause)
        {
            if (!_initialized)
            {
                throw new Exception("Data Store not Initialized!");
		    }
		    try
		    {
                CustomCollection sObj = BELLATORModel.GetObjectCopy(type);
                CustomCollection obj = sObj.Clone() as CustomCollection;
                // The filter is set on the clone, so the collection held by BELLATORModel keeps
                // its own ItemFilter.
                obj.ItemFilter = whereClause;
                return obj;
            }
		    catch(Exception e)
		    {
		        Logger.LogMessage(typeof(BELLATORDataStore),e.Message,Logger.Level.FATAL);
                return null;
            }        
        }

        public static object GetDataStoreObjectCopy(Type type)
        {
            if (!_initialized)
            {
                throw new Exception("Data Store not Initialized!");
		    }
		    try
		    {
                // Same body as the instance GetDataStoreObject(Type), but callable without an
                // instance once any store has been constructed.
                CustomCollection obj = BELLATORModel.GetObjectCopy(type);
                if (obj == null)
                {
                    MessageBox.Show(type.ToString());
                    return null;
                }

                return obj;
            }
		    catch(Exception e)
		    {
		        Logger.LogMessage(typeof(BELLATORDataStore),e.Message,Logger.Level.FATAL);
                return null;
            }        
        }

        /// <summary>
        /// Same id mapping as GetObject(int), but each result is a clone.
        /// </summary>
        public object GetCopyOfObject(int id)
		{
		    object obj = null;

		    switch(id)
		    {
		        case 0:
		            obj = BELLATORModel.ChildModel.ComponentTypes.Clone();
		            break;
		        case 1:
		            obj = BELLATORModel.Model.Clone();
		            break;
		        case 2:
		            obj = BELLATORModel.MasterComponentPropertiesObj.Clone();
		            break;
		        case 3:
		            obj = BELLATORModel.SiteComponentsObj.Clone();
		            break;
		        case 4:
		            obj = BELLATORModel.SiteComponentPropertiesObj.Clone();
		            break;
		        case 5:
		            obj = BELLATORModel.PropertyValuesObj.Clone();
		            break;
                default:
		            obj = null;
		            break;
		    }

		    return obj;
		}

		public object GetObject(int id, ref System.Type type)
		{
		    object obj = null;

		    // Only ids 0 to 2 are handled here. Ids 3 to 5, which GetObject(int) accepts, return
		    // null and set type to null. For handled ids, type is the runtime type of the returned
		    // object.
		    switch(id)
		    {
		        case 0:
		            obj = BELLATORModel.ChildModel.ComponentTypes;
		            type = BELLATORModel.ChildModel.ComponentTypes.GetType();
		            break;
		        case 1:
		            obj = BELLATORModel.Model;
		            type = BELLATORModel.Model.GetType();
		            break;
		        case 2:
		            obj = BELLATORModel.MasterComponentPropertiesObj;
		            type = BELLATORModel.MasterComponentPropertiesObj.GetType();
		            break;
                default:
		            obj = null;
		            type = null;
		            break;
		    }

		    return obj;
		}

        public void SetComponentPropHisPointBinding() 
        {
            // Removes every existing binding and its event handlers first, so repeated calls
            // rebuild the mappings instead of adding a second binding for each pair.
            _bindingManager.RemoveBinding();

            BELLATORHistPropCompPropMappings historyPropCompPropMappingObj = 
                this.GetDataStoreObject(typeof(BELLATORHistPropCompPropMappings)) as BELLATORHistPropCompPropMappings;

            BELLATORSiteComponents siteComponentObj = 
                this.GetDataStoreObject(typeof(BELLATORSiteComponents)) as BELLATORSiteComponents;

            BELLATORHistDatas histObj =  BELLATORModel.HistDatas;

            // For each mapping, the site component is the first whose SiteComponentID equals
            // ComponentID, and the historian row is the first whose HistTagUID equals HistPropID.
            foreach(BELLATORHistPropCompPropMapping propMap in historyPropCompPropMappingObj)
            {
                BELLATORSiteComponent siteComp = null;
                BELLATORHistData hist = null;
                foreach(BELLATORSiteComponent site in siteComponentObj)
                {
                    if(site.SiteComponentID == propMap.ComponentID)
                    {
                        siteComp = site;
                        break;
                    }

                }
                // The historian readings come from BELLATORModel.HistDatas, not from this store.
                foreach(BELLATORHistData h in histObj)
                {
                    if(h.HistTagUID == propMap.HistPropID)
                    {
                        hist = h;
                        break;
                    }
                
                }
                // A binding is made only when both matches exist. Every property of the component
                // whose ID equals SiteComponentPropID is bound, because this loop does not stop at
                // the first match.
                if(siteComp != null)
                {
                    foreach(BELLATORSiteComponentProperty prop in siteComp.Properties)
                    {
                        if(prop.ID == propMap.SiteComponentPropID)
                        {
                            if(hist != null)
                            {
                                // AddBinding copies StartOfPeriodValue into PropertyValue at once
                                // and subscribes to StartOfPeriodValueChanged on the historian
                                // object, so later changes reach the property through
                                // PropertyChanged.
                                _bindingManager.AddBinding(hist,"StartOfPeriodValue",
                                    prop,"PropertyValue");
                            }
                        }
                    }
                }

            }
        }

        public bool Initialized
		{
			get
			{
				return _initialized;
			}
			// Writes the static flag, so setting it false makes every instance and the static
			// getters throw until it is set true again.
			set
			{
				_initialized = value;
			}
		}

		private void InitializedDataStore()
		{
		    try
		    {


                // Every value in the table goes through PopulateCollection, including the
                // changed-objects table the constructor added.
                foreach(Object obj in _typedObjectStore.Values)
			    {
				    this._dbManager.PopulateCollection(obj,false); 
			    }

			    // As the state properties change based on the component selected
			    // we will have to repopulate the BELLATORModeSetDefinitions object..
			    // BELLATORModeSetDefinitions represents the "discrete" states
			    // that the state variables associated with some equipment
			    // can have. These "discrete" states are  defined for sets of
			    // state variables
                _bellatorModeSetDefinitionsObj = new BELLATORModeSetDefinitions();
			    // Only rows with ModeSetID '1' are loaded, into a new collection that the loop
			    // above did not see.
			    this._dbManager.PopulateCollection(_bellatorModeSetDefinitionsObj," WHERE ModeSetID = '1'",false);

                // Added after the loop, because adding to a Hashtable while enumerating its Values
                // would throw. It is keyed by its Type, so a second call finds that key already
                // present: Add throws, the catch logs it and the flag becomes false.
                _typedObjectStore.Add(_bellatorModeSetDefinitionsObj.GetType(),_bellatorModeSetDefinitionsObj);
			    
			    _initialized =true;
		    }
		    catch(Exception e)
		    {
		        Logger.LogMessage(typeof(BELLATORDataStore),e.Message,Logger.Level.FATAL);
		        _initialized = false;
		    }
		}

        /// <summary>
        /// Returns the first component whose Name matches exactly, or null; it throws if
        /// BELLATORModel holds no BELLATORSiteComponents.
        /// </summary>
        public static BELLATORSiteComponent GetSiteComponent(string name)
		{
			BELLATORSiteComponents collection = BELLATORModel.GetObjectCopy(typeof(BELLATORSiteComponents)) as BELLATORSiteComponents;

			foreach(BELLATORSiteComponent component in collection)
			{
				// Exact, case-sensitive comparison. A null name matches the first component whose
				// Name is null.
				if(name == component.Name)
				{
					return component;
				}
			}

			return null;
    	}

        public object GetDataStoreObject(string sName)
        {
            if (!_initialized)
            {
                throw new Exception("Data Store not Initialized!");
		    }
		    try
		    {
                // A missing key gives null rather than an exception. Entries added by Type are not
                // found through a string, so only the "ObjectsChanged" entry can be reached here.
                return _typedObjectStore[sName];
            }
		    catch(Exception e)
		    {
		        Logger.LogMessage(typeof(BELLATORDataStore),e.Message,Logger.Level.FATAL);
                return null;
            }        
        }


	}
}
