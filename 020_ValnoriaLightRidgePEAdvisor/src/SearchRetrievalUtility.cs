/*
 * Loads search-criteria data from the database through the application object stored in the
 * AppDomain. For a chosen search-criteria ID, it builds the site components and aggregates that
 * search selects and trims each one's property list to the properties the search names. For users
 * whose role is not "1", only properties whose master property is exposed are kept. Each kept
 * property's UI unit-of-measure ID is recorded in a shared hashtable. The static Show methods
 * flatten component, aggregate or qualifier collections into deduplicated ID/name lists for grid
 * controls. Construct an instance first, since that sets the static role flag those methods read.
 */
using System;
using System.Collections;

using Syncfusion.Windows.Forms.Grid;

using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.PEAdvisor.GroupProperties;
using Valnoria.BusinessObjects;

namespace Valnoria.LightRidge.PEAdvisor
{
	/// <summary>
	/// The search and retrieval utility
	/// </summary>
	public class SearchRetrievalUtility
	{
        /// <summary>
        /// Application object read from the AppDomain slot "AppObject"; its DBManagerObj supplies
        /// both the user role and the data for every cached collection below.
        /// </summary>
        private BELLATORApp           _bellatorApp                        = null;
        /// <summary>
        /// Full criteria tables cached by InitDataSource; the Populate methods narrow them to one
        /// search-criteria ID on each call instead of querying again.
        /// </summary>
        private BELLATORSearchCriteriaItems      _bellatorSearchCriteriaItems        = null;
        private BELLATORSearchCriteriaItemProperties      _bellatorSearchCriteriaItemProperties      = null;
        private BELLATORSearchCriteriaAggregateItems _bellatorSearchCriteriaAggregateItems = null;
        /// <summary>
        /// Database copies of site components and aggregates, used as the first lookup when
        /// resolving the IDs a search names.
        /// </summary>
        private BELLATORSiteComponents       _bellatorSiteComponents             = null;
        private BELLATORAggregates        _bellatorAggregates                 = null;
		
		private static BELLATORGroupProperties _bellatorGroupProperties       = null;
        
		/// <summary>
		/// Maps a property ID to its UI unit-of-measure ID. Adds are guarded by ContainsKey, so the
		/// first value recorded for an ID wins. The table accumulates across Populate calls and
		/// InitDataSource does not clear it.
		/// </summary>
		private Hashtable            _uiUOMHash                     = new Hashtable();
        /// <summary>
        /// Static, so it is shared by all instances and read by the static Show methods. The
        /// constructor only ever sets it to true; nothing here sets it back to false.
        /// </summary>
        private static bool bImplementer = false;

		/// <summary>
		/// Constructor
		/// </summary>
		public SearchRetrievalUtility()
		{
			// The "as" cast yields null if the slot holds anything else, and the next line would
			// then throw a NullReferenceException.
			_bellatorApp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;

            String UserRole  =  _bellatorApp.DBManagerObj.AccessControlModel.UserRoleTypeID;
            // Role check is an exact string comparison; only the role ID "1" grants the
            // unfiltered, implementer view of properties.
            if(UserRole == "1")
            {
                bImplementer = true; 	
            }

			// Must run after _bellatorApp is assigned, because InitDataSource reads DBManagerObj
			// from it.
			InitDataSource();
		}

		#region public methods
		/// <summary>
		/// Populates Site Components Information
		/// </summary>
		/// <param name="searchCriteriaID">The selected search criteriaID</param>
		/// <returns>BELLATORSiteComponents collecion</returns>
		public BELLATORSiteComponents PopulateSiteComponents(string searchCriteriaID)
		{
			// Each filter narrows a cached full table to the rows of this search, so results
			// reflect data as of the last InitDataSource call.
			BELLATORSearchCriteriaItems siteComponentItems   = _bellatorSearchCriteriaItems.FilterItemsBySearchCriteriaID(searchCriteriaID);
			BELLATORSearchCriteriaItemProperties siteComponentProperties = _bellatorSearchCriteriaItemProperties.FilterItemsBySearchCriteriaID(searchCriteriaID);
			BELLATORSearchCriteriaAggregateItems bellatorResultAggregates  = _bellatorSearchCriteriaAggregateItems.FilterAggregateItemsBySearchCriteriaID(searchCriteriaID);
			
			BELLATORModes    modesObj                                     = BELLATORModel.ProjectModes;
			
			BELLATORSiteComponents siteComponents                = new BELLATORSiteComponents();
			BELLATORSiteComponentProperties model_siteComponentProperties = BELLATORModel.SiteComponentPropertiesObj;
			
			foreach(BELLATORSearchCriteriaItem item in siteComponentItems)
			{
				// Looks in the database copy first; the model's components are only a fallback.
				BELLATORSiteComponent siteComponentObj  = _bellatorSiteComponents.GetSiteComponentByID(item.ItemID);

                if (siteComponentObj == null)
                {
                    siteComponentObj = BELLATORModel.SiteComponentsObj.GetSiteComponentByID(item.ItemID);
                    // A component found only in the model is kept only if it is dynamic and the
                    // app has a DynamicCaseID; otherwise the criteria item is skipped and the
                    // component is absent from the result.
                    if (siteComponentObj == null || !siteComponentObj.IsDynamic || _bellatorApp.DynamicCaseID == null)
                        continue;
                }
				// Added before its properties are filtered, so a component with no matching
				// properties still appears, with an empty property list.
				siteComponents.Add(siteComponentObj);

				BELLATORSiteComponentProperties finalSiteComponentProperties = new BELLATORSiteComponentProperties();
				// Scans every property in the model and keeps only those belonging to this
				// component, so cost grows with total model properties times the criteria
				// properties of the search.
				foreach(BELLATORSiteComponentProperty prop in model_siteComponentProperties)
				{
					if(siteComponentObj.SiteComponentID != prop.ComponentID)
						continue;

					foreach(BELLATORSearchCriteriaItemProperty siteProps in siteComponentProperties)
					{
						// First test matches on the master property ID. The inner loop does not
						// stop on a match, so each matching criteria property re-sets UIUomID on
						// the model's property object.
						if(prop.PropertyID == siteProps.ItemPropertyID)
						{
                            // Non-implementers keep a property only when its master property
                            // exists and is exposed; a missing master property drops the property.
                            if (bImplementer == false)//If the logged in user is not implementer the check for the property is exposed or not
                            {
                                BELLATORMasterProperty masterPropertyObj = BELLATORModel.MasterComponentPropertiesObj.GetMasterPropertyByID(prop.PropertyID);
                                if (masterPropertyObj != null && masterPropertyObj.IsExposed)
                                {
                                    prop.UIUomID = siteProps.UIUomID;
                                    // Records the UOM only on the first sighting of this property
                                    // ID, even though UIUomID on the object may later be
                                    // overwritten.
                                    if (!_uiUOMHash.ContainsKey(prop.PropertyID)) _uiUOMHash.Add(prop.PropertyID, prop.UIUomID);
                                    finalSiteComponentProperties.Add(prop);
                                }
                            }
                            else//else the user is implementer, add it to the result collection
                            {
                                prop.UIUomID = siteProps.UIUomID;
                                if (!_uiUOMHash.ContainsKey(prop.PropertyID)) _uiUOMHash.Add(prop.PropertyID, prop.UIUomID);
                                finalSiteComponentProperties.Add(prop);
                            }
						}
                        // Second, independent test on the property's own ID, with no exposed check
                        // for any role. A property whose PropertyID and ID both equal
                        // ItemPropertyID passes both tests and is added once by each.
                        if (prop.ID == siteProps.ItemPropertyID) //dynamic property
                        {
                            prop.UIUomID = siteProps.UIUomID;
                            if (!_uiUOMHash.ContainsKey(prop.ID)) _uiUOMHash.Add(prop.ID, prop.UIUomID);
                            finalSiteComponentProperties.Add(prop);
                        }
					}
				}

				// This replaces the component's Properties in place, so an object cached in
				// _bellatorSiteComponents or the model keeps the filtered list after the call.
				siteComponentObj.Properties = finalSiteComponentProperties;
			}
			
			// Sorts the result by component name before it is returned.
			siteComponents.SortColumn="Name";
			siteComponents.Sort();

			return siteComponents;
		}

		/// <summary>
		/// Populates Aggregate Information
		/// </summary>
		/// <param name="searchID">The selected search criteriaID</param>
		/// <returns>BELLATORAggregates collection</returns>
		public BELLATORAggregates PopulateAggregates(string searchID)
		{
			BELLATORSearchCriteriaAggregateItems aggregateItemCollection   = _bellatorSearchCriteriaAggregateItems.FilterAggregateItemsBySearchCriteriaID(searchID);
			BELLATORSearchCriteriaItemProperties searchItemProperties = _bellatorSearchCriteriaItemProperties.FilterItemsBySearchCriteriaID(searchID);
			
			BELLATORAggregates  resultAggregateCollection = new BELLATORAggregates();
			
			foreach(BELLATORSearchCriteriaAggregateItem aggregateItem in aggregateItemCollection)
			{
				// Only aggregates in the database copy are used; there is no model fallback, and
				// IDs not found are skipped silently.
				BELLATORAggregate aggregateItemComponent  = _bellatorAggregates.GetAggregateFromID(aggregateItem.AggregateItemID);
				if(null != aggregateItemComponent)
				{
					// Added before filtering, so an aggregate with no matching properties is
					// returned with an empty property list.
					resultAggregateCollection.Add(aggregateItemComponent);

					// Candidate properties come from the model, filtered to this aggregate's ID.
					BELLATORAggregateProperties master_AggregateProperties = BELLATORModel.AggregatePropertiesObj.FilterPropertiesByAggregate(aggregateItemComponent.AggregateID);
					BELLATORAggregateProperties finalAggregateProperties = new BELLATORAggregateProperties();
					
					foreach(BELLATORAggregateProperty aggregateProperty in master_AggregateProperties)
					{
						// Like PopulateSiteComponents, this loop runs only over the criteria item
						// properties for searchID. An aggregate property therefore picks up the
						// UIUomID of the last matching criteria property of that search.
						foreach(BELLATORSearchCriteriaItemProperty siteProps in searchItemProperties)
						{
							// Aggregate properties match criteria properties only through
							// MasterPropertyID; there is no second test on the property's own ID.
							if(aggregateProperty.MasterPropertyID == siteProps.ItemPropertyID)
							{
                                if (bImplementer == false)//If the logged in user is not implementer the check for the property is exposed or not
                                {
                                    BELLATORMasterProperty masterPropertyObj = BELLATORModel.MasterComponentPropertiesObj.GetMasterPropertyByID(aggregateProperty.MasterPropertyID);
                                    if (masterPropertyObj != null && masterPropertyObj.IsExposed)
                                    {
                                        aggregateProperty.UIUomID = siteProps.UIUomID;
                                        if (!_uiUOMHash.ContainsKey(aggregateProperty.MasterPropertyID)) _uiUOMHash.Add(aggregateProperty.MasterPropertyID, aggregateProperty.UIUomID);
                                        finalAggregateProperties.Add(aggregateProperty);
                                    }
                                }
                                else//else the user is implementer, add it to the result collection
                                {
                                    aggregateProperty.UIUomID = siteProps.UIUomID;
                                    if (!_uiUOMHash.ContainsKey(aggregateProperty.MasterPropertyID)) _uiUOMHash.Add(aggregateProperty.MasterPropertyID, aggregateProperty.UIUomID);
                                    finalAggregateProperties.Add(aggregateProperty);
                                }
							}
						}
					}
					// Replaces the aggregate's property list on the shared object from
					// _bellatorAggregates, so the trimmed list persists after the call.
					aggregateItemComponent.AggregateProperties = finalAggregateProperties;
				}
			}				
			
			return resultAggregateCollection;
		}

		/// <summary>
		/// Prepares the Data Object to be used in properties gridcontrol
		/// </summary>
		/// <param name="siteComponents"></param>
		/// <param name="bellatorResultAggregates"></param>
		/// <returns>BELLATORResultProperties</returns>
		public static BELLATORResultProperties ShowPropertiesWindow(BELLATORSiteComponents siteComponents, BELLATORAggregates bellatorResultAggregates)
		{
			// Produces one entry per distinct property ID across all components and aggregates,
			// labelled "Name(EquipmentType)" from the first holder seen. For example, property "A"
			// on two components of type "T" yields a single entry "A(T)".
			BELLATORResultProperties  bellatorResultProps = new BELLATORResultProperties();
			Hashtable            uniquenessHash = new Hashtable();

			if(siteComponents != null)
			{
				foreach(BELLATORSiteComponent siteComp in siteComponents)
				{
					BELLATORSiteComponentProperties siteCompProperties = siteComp.Properties;
					// Equipment type is the master component's name, resolved through the
					// component's MasterComponentType.
					string equipmentType = BELLATORModel.Model.GetMasterComponentByID(siteComp.MasterComponentType).ComponentName;
					foreach(BELLATORSiteComponentProperty property in siteCompProperties)
					{
                        // A null or blank PropertyID is keyed by the property's own ID and added
                        // without the exposed check, whatever the role.
                        if (property.PropertyID == null || property.PropertyID.Trim() == "")
                        {
                            if (!uniquenessHash.ContainsKey(property.ID))
                                uniquenessHash.Add(property.ID, property.Name + "(" + equipmentType + ")");
                        }
				else{
						if(bImplementer)//If the logged in user is implementer, add the property without the exposed check
						{
							if (!uniquenessHash.ContainsKey(property.PropertyID))
							{
								uniquenessHash.Add(property.PropertyID, property.Name + "(" + equipmentType + ")");
							}		
						}
						else
						{
							BELLATORMasterProperty masterPropertyObj = BELLATORModel.MasterComponentPropertiesObj.GetMasterPropertyByID(property.PropertyID);
							// Non-implementers get only properties whose master property is
							// exposed.
							if(masterPropertyObj.IsExposed)
							{
								if (!uniquenessHash.ContainsKey(property.PropertyID))
								{
									uniquenessHash.Add(property.PropertyID, property.Name + "(" + equipmentType + ")");
								}
							}
						}
					 }										
					}
				}
			}

			// Aggregate properties share the key space of site-component property IDs, so a master
			// property already added from a site component keeps its site-component label.
			if(bellatorResultAggregates != null)
			{
				foreach(BELLATORAggregate resultAggregate in bellatorResultAggregates)
				{
					BELLATORAggregateProperties aggregateProperties = resultAggregate.AggregateProperties;
					string equipmentType = BELLATORModel.Model.GetMasterComponentByID(resultAggregate.EquipmentTypeID).ComponentName;
					foreach(BELLATORAggregateProperty property in aggregateProperties)
					{					

						if (!uniquenessHash.ContainsKey(property.MasterPropertyID))
						{
							if(bImplementer)//If the logged in user is implementer, add the property without the exposed check
							{
								uniquenessHash.Add(property.MasterPropertyID, property.Name + "(" + equipmentType + ")");
							}
							else
							{
								BELLATORMasterProperty masterPropertyObj = BELLATORModel.MasterComponentPropertiesObj.GetMasterPropertyByID(property.MasterPropertyID);
								if(masterPropertyObj.IsExposed)
								{
									uniquenessHash.Add(property.MasterPropertyID, property.Name + "(" + equipmentType + ")");
								}
							}
						}
					}
				}				
			}			
			
			// Hashtable enumeration order is unspecified, so the result order need not follow the
			// order in which entries were added.
			foreach(DictionaryEntry de in uniquenessHash)
			{
				BELLATORResultProperty newProperty = new BELLATORResultProperty();
				newProperty.ID				  = de.Key.ToString();
				newProperty.Name			  = de.Value.ToString();
				bellatorResultProps.Add(newProperty);
			}
			return bellatorResultProps;
		}

		/// <summary>
		/// Prepares the Data Object to be used in group properties gridcontrol
		/// </summary>
		/// <param name="baseObj"></param>
		/// <param name="siteComponents"></param>
		/// <returns>BELLATORResultProperties</returns>
		public static BELLATORResultProperties ShowPlantPropertiesWIndow(Object baseObj,BELLATORSiteComponents siteComponents)
		{
			BELLATORResultProperties bellatorResultProps = new BELLATORResultProperties();
			Hashtable uniquenessHash  = new Hashtable();

			// If baseObj is not a BELLATORLookUpQualifiers, the cast yields null and the result is
			// empty. A null siteComponents still throws at the foreach.
			BELLATORLookUpQualifiers lookUpCollection = baseObj as BELLATORLookUpQualifiers;
			
			foreach(BELLATORSiteComponent objSiteComponent in siteComponents)
			{  
				if(lookUpCollection != null)
				{
					foreach(BELLATORLookUpQualifier bellatorQualifier in lookUpCollection)
					{
						string lkupPropertyID = bellatorQualifier.PropertyID;
						BELLATORPropertyType propertyType = BELLATORModel.ChildModel.PropertyTypes.getPropertyTypeForID(lkupPropertyID);
						
						// Reads the component's full property list from the model, not the
						// filtered Properties set by PopulateSiteComponents.
						BELLATORSiteComponentProperties siteCompProperties = BELLATORModel.SiteComponentPropertiesObj.GetSiteComponentPropertiesByComponentID(objSiteComponent.SiteComponentID);
						foreach(IProperty property in siteCompProperties)
						{ 
							// Keeps only properties whose type equals the qualifier's PropertyID;
							// their group properties are the rows listed.
							if(property.GetPropertyType() != lkupPropertyID)
								continue;

							CustomCollection collection = property.GetGroupProperties();
							foreach(IProperty prop in collection)
							{
								String lkupPropID = prop.GetID(); 
								String lkupname	  = prop.GetName();
								
								// The row ID becomes the lookup property's MaterialID, formatted
								// with SymConverter.Culture, rather than the group property's own
								// ID.
								string pID = BELLATORModel.ChildModel.LookUpProperties.getLookUpPropertyForLkupPropID(lkupPropID).MaterialID.ToString(SymConverter.Culture);
								lkupPropID = pID;
								if(lkupPropID == null)
									lkupPropID = lkupname;
								
								// The composite key "material|componentID" lets the same material
								// appear once per component. For example, material "M" on
								// components "C1" and "C2" gives the keys "M|C1" and "M|C2".
								if (!uniquenessHash.ContainsKey(lkupPropID+"|"+objSiteComponent.SiteComponentID))
								{
									uniquenessHash.Add(lkupPropID+"|"+objSiteComponent.SiteComponentID, lkupname + " (" + objSiteComponent.Name + ")");
								}								
							}
						}					
					}
				}
			}
			foreach(DictionaryEntry de in uniquenessHash)
			{
				BELLATORResultProperty newProperty = new BELLATORResultProperty();
				newProperty.ID				  = de.Key.ToString();
				newProperty.Name			  = de.Value.ToString();
				bellatorResultProps.Add(newProperty);
			}

			return bellatorResultProps;
		}

		/// <summary>
		/// Prepares the Data Object to be used in group properties gridcontrol
		/// </summary>
		/// <param name="compCollection"></param>
		/// <param name="baseObj"></param>
		/// <param name="type"></param>
		/// <returns>BELLATORResultProperties</returns>
		public static BELLATORResultProperties ShowGroupedPropertiesWindow(BELLATORSiteComponents compCollection, object baseObj, System.Type type)
		{
			BELLATORResultProperties bellatorResultProps = new BELLATORResultProperties();
			Hashtable uniquenessHash  = new Hashtable();

			// The branch is chosen by the calling view's type; any other type yields an empty
			// result.
			if(type == typeof(GroupedPlantPropertiesView)||type==typeof(GridQualifierViewController)||type==typeof(GridQualifierTransposedViewController))
			{
				BELLATORLookUpQualifiers collection = baseObj as BELLATORLookUpQualifiers;
				if(collection != null)
				{
					foreach(BELLATORLookUpQualifier bellatorQualifier in collection)
					{                      
						// Resolves the qualifier once per lookup qualifier; its ID goes into the
						// key and its name into the label.
						BELLATORQualifier qualifier = BELLATORModel.Qualifiers.getQualifierObjectForQualifierID(bellatorQualifier.QualifierID);
						string qualifierName = qualifier.Name;
						string lkupPropertyID = bellatorQualifier.PropertyID;
						
						if(compCollection != null)
						{
							// Walks components through IComponent and IProperty, so any component
							// type implementing them is handled.
							foreach(IComponent comp in compCollection)
							{
								CustomCollection properties = comp.GetProperties();
								foreach(IProperty property in properties)
								{ 
									if(property.GetPropertyType() != lkupPropertyID)
										continue;
	
									CustomCollection collectionProp = property.GetGroupProperties();

									foreach(IProperty prop in collectionProp)
									{
                                        // An exception while reading one group property is logged
                                        // at ERROR level and that property is skipped; the
                                        // remaining properties are still processed.
                                        try
                                        {
                                            String lkupPropID = prop.GetID();
                                            String lkupname = prop.GetName();

                                            // A group property without an ID is keyed by its name
                                            // instead.
                                            if (lkupPropID == null)
                                                lkupPropID = lkupname;

                                            // The key "propertyID|qualifierID" lists each group
                                            // property once per qualifier, labelled "name
                                            // (qualifier name)".
                                            if (!uniquenessHash.ContainsKey(lkupPropID + "|" + qualifier.QualifierID))
                                            {
                                                uniquenessHash.Add(lkupPropID + "|" + qualifier.QualifierID, lkupname + " (" + qualifierName + ")");
                                            }
                                        }
                                        catch (Exception exp)
                                        {
                                            Valnoria.Utils.MessageLogger.Logger.LogMessage(typeof(GridQualifierViewController), "Exception in Group Properties rendering:- " + exp.Message, Utils.MessageLogger.Logger.Level.ERROR);
                                        }
									}
								}
							}
						}
					}
				}
			}
			else if(type == typeof(GroupedPlantDataArrayView)||type == typeof(GridDataArrayViewController)||type == typeof(GridDataArrayTransposeViewController))
			{
				// Data-array branch: baseObj must be a BELLATORPropertyTypes, or nothing is added.
				BELLATORPropertyTypes propertyTypes = baseObj as BELLATORPropertyTypes;
				if(propertyTypes != null)
				{ 
					foreach(BELLATORPropertyType objType in propertyTypes)
					{
						String bellatorPropTypeID	= String.Empty;
						String bellatorPropTypeName	= String.Empty;
						String lkupPropertyID	= String.Empty;
						String lkupType			= String.Empty;
						
						// The empty initial values above are overwritten here before use.
						bellatorPropTypeID	= objType.ID;
						lkupType		= objType.PropertyType;
					
						foreach(IComponent obj in compCollection)
						{
                            CustomCollection properties = obj.GetProperties();
                            foreach (IProperty prop in properties)
							{
                                // Matches properties whose type equals this property type's ID.
                                if (prop.GetPropertyType() != bellatorPropTypeID)
									continue;

                                CustomCollection propCollection = prop.GetGroupProperties();

                                foreach (IProperty objProp in propCollection)
								{
                                    String lkupPropID = objProp.GetID();
                                    String lkupname = objProp.GetName();

                                    if (lkupPropID == null)
                                        lkupPropID = lkupname;

                                    // The key "propertyID|typeID" lists each group property once
                                    // per property type; the label shows the type's PropertyType
                                    // text.
                                    if (!uniquenessHash.ContainsKey(lkupPropID + "|" + objType.ID))
                                    {
                                        uniquenessHash.Add(lkupPropID + "|" +objType.ID, lkupname + " (" + objType.PropertyType + ")");
                                    }
                                }
							}
						}
					}
				}				
			}

			foreach(DictionaryEntry de in uniquenessHash)
			{
				BELLATORResultProperty newProperty = new BELLATORResultProperty();
				newProperty.ID				  = de.Key.ToString();
				newProperty.Name			  = de.Value.ToString();
				bellatorResultProps.Add(newProperty);
			}

			return bellatorResultProps;
		}

		/// <summary>
		/// Prepares the Data Object to be used in grouped plant gridcontrol
		/// </summary>
		/// <param name="siteComponents"></param>
		/// <param name="bellatorResultAggregates"></param>
		/// <returns>BELLATORResultProperties</returns>
		public static BELLATORResultProperties ShowComponents(BELLATORSiteComponents siteComponents, BELLATORAggregates bellatorResultAggregates)
		{
			// One entry per component or aggregate ID. Component IDs and aggregate IDs share one
			// key space, so an aggregate whose ID equals a component ID already added is not
			// listed.
			BELLATORResultProperties bellatorResultProps = new BELLATORResultProperties();
			Hashtable uniquenessHash  = new Hashtable();

			if(siteComponents != null)
			{
				foreach(BELLATORSiteComponent siteComponent in siteComponents)
				{
					string equipmentType = BELLATORModel.Model.GetMasterComponentByID(siteComponent.MasterComponentType).ComponentName;
					if (!uniquenessHash.ContainsKey(siteComponent.SiteComponentID))
					{
						uniquenessHash.Add(siteComponent.SiteComponentID, siteComponent.Name + "(" + equipmentType + ")");
					}
				}
			}

			if(bellatorResultAggregates != null)
			{
				foreach(BELLATORAggregate aggregateComponent in bellatorResultAggregates)
				{
					string equipmentType = BELLATORModel.Model.GetMasterComponentByID(aggregateComponent.EquipmentTypeID).ComponentName;
					if (!uniquenessHash.ContainsKey(aggregateComponent.AggregateID))
					{
						uniquenessHash.Add(aggregateComponent.AggregateID, aggregateComponent.Name + "(" + equipmentType + ")");
					}

				}				
			}		
			
			foreach(DictionaryEntry de in uniquenessHash)
			{
				BELLATORResultProperty newProperty = new BELLATORResultProperty();
				newProperty.ID				  = de.Key.ToString();
				newProperty.Name			  = de.Value.ToString();
				bellatorResultProps.Add(newProperty);
			}
			return bellatorResultProps;
		}

		/// <summary>
		/// Prepares the Data Object to be used in group properties gridcontrol
		/// </summary>
		/// <param name="objLookUpQualifiers"></param>
		/// <param name="objSiteComponents"></param>
		/// <returns>BELLATORResultProperties</returns>
		public static BELLATORResultProperties ShowQualifiers(BELLATORLookUpQualifiers objLookUpQualifiers, BELLATORSiteComponents objSiteComponents)
		{
			string qualifierID   = String.Empty;
			string lkupPropertyID = String.Empty;
			string propID		  = String.Empty;

			string lkupname		  = String.Empty;

			BELLATORResultProperties bellatorResultProps = new BELLATORResultProperties();
			Hashtable uniquenessHash  = new Hashtable();

			// Produces one entry per qualifier and component pair in which the component has at
			// least one property of the qualifier's property type. The key is
			// "qualifierID|componentID" and the label is "qualifier name (component name)".
			foreach(BELLATORSiteComponent objSiteComponent in objSiteComponents)
			{		
				if(objLookUpQualifiers !=null)
				{
					foreach(BELLATORLookUpQualifier bellatorQualifier in objLookUpQualifiers)
					{
						String lkupID = bellatorQualifier.PropertyID;
						BELLATORPropertyType propertyType = BELLATORModel.ChildModel.PropertyTypes.getPropertyTypeForID(lkupID);
						CustomCollection collection  = objSiteComponent.GetProperties();
						foreach(IProperty prop in collection)
						{ 
							if(prop.GetPropertyType() != lkupID)
								continue;

							// These values are assigned for each matching property, but only the
							// qualifier and component feed the key and label.
							lkupPropertyID			= prop.GetID();
							lkupname				= prop.GetName();						
												
							qualifierID		  = bellatorQualifier.QualifierID;

							BELLATORQualifier qualifier = BELLATORModel.Qualifiers.getQualifierObjectForQualifierID(qualifierID);
								
							// Several matching properties on one component produce the same key;
							// only the first is kept.
							if (!uniquenessHash.ContainsKey(qualifierID+"|"+objSiteComponent.SiteComponentID))
							{
								uniquenessHash.Add(qualifierID+"|"+objSiteComponent.SiteComponentID, qualifier.Name + " (" + objSiteComponent.Name + ")");
							}
						}
					}
				}
			}
			foreach(DictionaryEntry de in uniquenessHash)
			{
				BELLATORResultProperty newProperty = new BELLATORResultProperty();
				newProperty.ID				  = de.Key.ToString();
				newProperty.Name			  = de.Value.ToString();
				bellatorResultProps.Add(newProperty);
			}

			return bellatorResultProps;
		}

		/// <summary>
		/// Inits the available datasource
		/// </summary>
		/// <returns>None</returns>
		public void InitDataSource()
		{
			// Clearing empties the old cached instances themselves, so any holder of a reference
			// to them sees them emptied before new ones replace them.
			if (null != _bellatorSearchCriteriaItems) 
				_bellatorSearchCriteriaItems.Clear();
        
			if (null != _bellatorSearchCriteriaItemProperties)
				_bellatorSearchCriteriaItemProperties.Clear();
        
			if (null != _bellatorSiteComponents) 
				_bellatorSiteComponents.Clear();
        
			if (null != _bellatorAggregates) 
				_bellatorAggregates.Clear();

			_bellatorSearchCriteriaItems     = new BELLATORSearchCriteriaItems();
			_bellatorSearchCriteriaItemProperties     = new BELLATORSearchCriteriaItemProperties();
			_bellatorSearchCriteriaAggregateItems = new BELLATORSearchCriteriaAggregateItems();
			
			// Fills each fresh collection from the database. Together these loads are the data the
			// Populate methods filter until InitDataSource is called again.
			_bellatorApp.DBManagerObj.PopulateCollection(_bellatorSearchCriteriaItems, false);
			_bellatorApp.DBManagerObj.PopulateCollection(_bellatorSearchCriteriaItemProperties,     false);
			_bellatorApp.DBManagerObj.PopulateCollection(_bellatorSearchCriteriaAggregateItems, false);

			_bellatorSiteComponents          = new BELLATORSiteComponents();
			_bellatorApp.DBManagerObj.PopulateCollection(_bellatorSiteComponents,          false);

			_bellatorAggregates              = new BELLATORAggregates();
			_bellatorApp.DBManagerObj.PopulateCollection(_bellatorAggregates, false);
		}

        /// <summary>
        /// Exposes the live UOM table, not a copy. Assigning a new table makes later Populate calls
        /// add to it instead.
        /// </summary>
        public Hashtable UIUOMHash
        {
            get { return _uiUOMHash; }
            set { _uiUOMHash = value; }
        }
		#endregion
	}
}
