/*
 * Commits the site component form's pending edits to the database in a fixed order: site
 * components, their properties, property values, additional infos, group properties and their
 * qualifier values, and finally model formulas and formula overrides. Each section takes
 * GetChanges() from a bound collection, commits it through DBManagerObj.CommitCollection and sets
 * flags. Those flags gate later sections and choose the closing message. A validation failure, or
 * a commit error on components, returns early, so the sections after it are not committed in that
 * call. SaveFormulas runs inside the property value section and commits formula and override
 * changes before the values themselves. SetFormula copies a default override back onto a value's
 * formula.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using Valnoria.Lightridge.LRRUI;
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms.Tools;
using Syncfusion.Windows.Forms.Chart;
using Valnoria.BusinessObjects;
using Valnoria.Globals.Enums;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.Utils.MessageDispatcher;
using Valnoria.Scripting;
using Valnoria.LightRidge.ExcelWrapper;
using Syncfusion.XlsIO;
using System.Data.SqlClient;


namespace Valnoria.LightRidge.PEAdvisor
{
	public partial class SiteComponentEntry: System.Windows.Forms.Form,Valnoria.BusinessObjects.ILRRUIContainer
	{
		#region Save
		/// <summary>
		/// Nothing is committed if a changed, non-deleted component fails validation. Once the
		/// components are committed, a later early return leaves them saved while the remaining
		/// sections wait for the next Save.
		/// </summary>
		public void Save()
		{
			//commit the final edits
			gridSiteComponent.Table.EndEdit();
			// EndEdit on the main table and on both nested tables pushes any cell still being
			// edited into its bound collection, so GetChanges() below sees it.
			gridSiteComponent.GetTable("Properties").EndEdit();
			gridSiteComponent.GetTable("AdditionalInfos").EndEdit();
					
			// Commit the collections

			//Booleans to track changes
			bool bolAttributesChanged = false;
			// bolAttributesChanged picks between the "no data saved" and "saved" messages at the
			// end. bolPropertiesChanged decides whether pending group properties and qualifier
			// values are committed or dropped.
			bool bolPropertiesChanged = false;
			bool bolPropertyValuesChanged = false;
			// iNextSortIndex carries over between loop iterations. For a component type seen
			// earlier in this pass, it is reloaded from the hashtable before use.
			int iNextSortIndex = 0;
			int iLastInternalSortIndex = 0;
			if(_siteComponents.GetChanges().Count > 0)
			{
				//=================================
				// FOR COMPUTING INTERNAL SORT INDEX
				BELLATORSiteComponents chgSiteComponents;
				int iCount;
				BELLATORSiteComponent objTemplSiteComponent;
				ArrayList alMastCompID;
				Hashtable htMastCompIDandInternalSortIndex;
				
				// chgSiteComponents is the set of pending changes. Every later step in this
				// section, including the commit, works on it rather than on _siteComponents.
				chgSiteComponents = _siteComponents.GetChanges();
				iCount = chgSiteComponents.Count;
				alMastCompID = new ArrayList();				
				htMastCompIDandInternalSortIndex = new Hashtable();

				// The water model flag is only raised here, never cleared. A component raises it
				// when it is added, deleted or has its ComponentTypeID changed, and its master
				// type is in the first list or its own ID is in the second.
				if(!BELLATORModel.RebuildWaterModel)
				{	
					foreach(BELLATORSiteComponent objChgSiteComp in chgSiteComponents)
					{
						//if added or deleted or plantcomptype changed, rebuild feedwater model
						if(objChgSiteComp.ArrListUpdatedColNames.Contains("ComponentTypeID")
							|| (objChgSiteComp.ObjectState == DBOperation.Add)
							|| (objChgSiteComp.ObjectState == DBOperation.Delete))
						{
							if(_arrPlantItemsForRebuildWaterModel.Contains(objChgSiteComp.MasterComponentType))
							{
								BELLATORModel.RebuildWaterModel = true;	
							}
							else if(_arrPlantItemsForRebuildWaterModel2.Contains(objChgSiteComp.GetID()))
							{
								BELLATORModel.RebuildWaterModel = true;	
							}
						}
					}
				}

				// Deleted components are skipped. A blank name or a null master type shows an
				// error and returns before anything has been committed.
				for(int i=0; i < iCount; i++)
				{
					objTemplSiteComponent = chgSiteComponents[i];

					if(objTemplSiteComponent.ObjectState == DBOperation.Delete)
					{
						continue;
					}

					if (objTemplSiteComponent.Name == null || objTemplSiteComponent.Name.Trim() == "")
					{
						BELLATORMessagBox.ShowMessage("SID_PLANTITEM_NULL", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Error);
						return;
					}

					if (objTemplSiteComponent.MasterComponentType == null)
					{
						string[] tmpStr = new string[1];
						tmpStr[0] = objTemplSiteComponent.Name;
						BELLATORMessagBox.ShowMessage("SID_MASTERPLANT_NULL", "SID_LABEL", tmpStr, MessageBoxButtons.OK, MessageBoxIcon.Error);
						return;
					}
					
					// A changed component keeps its existing sort index unless its ComponentTypeID
					// was edited. Only added or retyped components get a new index.
					if (objTemplSiteComponent.ObjectState == DBOperation.Change && !(objTemplSiteComponent.ArrListUpdatedColNames.Contains("ComponentTypeID")))
					{
						continue;
					}

					string compType = objTemplSiteComponent.MasterComponentType;
					// Single quotes in the type ID are doubled so the value stays inside the SQL
					// string literals built below.
					string compTypeSql = compType.Replace("'", "''");
					
					// The first time a type is met in this pass, the database is asked for the row
					// with the highest internalsortindex for that type. With no rows the start is
					// -1, so the increment at the bottom gives 0. With a maximum of 5, the
					// increment gives 6.
					if (!alMastCompID.Contains(objTemplSiteComponent.MasterComponentType))
					{
						alMastCompID.Add(objTemplSiteComponent.MasterComponentType);
                        BELLATORSiteComponents objSiteComps = new BELLATORSiteComponents();
						this._app.DBManagerObj.PopulateCollection(objSiteComps, " WHERE internalsortindex=(select max( internalsortindex) from sitecomponents where ComponentTypeID='" + compTypeSql + "') and ComponentTypeID='"+compTypeSql+"'") ;
						if (objSiteComps.Count == 0 )
						{
                            iNextSortIndex = -1;
						}
						else
						{
							BELLATORSiteComponent objSiteComp = objSiteComps[0];
							if (objSiteComp.InternalSortIndex == 0 )
							{
                                iNextSortIndex = 0;
							}
							else 
							{
                                iNextSortIndex = objSiteComp.InternalSortIndex;
							}
						}
					}
					else 
					{
						// For a type met before, the value comes from the hashtable entry. That
						// entry holds the index stored the first time the type was handled in this
						// pass.
						foreach (System.Collections.DictionaryEntry de in htMastCompIDandInternalSortIndex)
						{
							if (objTemplSiteComponent.MasterComponentType == de.Key.ToString())
							{
								iNextSortIndex = int.Parse(de.Value.ToString());
							}
						}					
					}
					// A stored maximum of 9999 is treated specially. The query is rerun excluding
					// 9999, and the next index is that maximum plus one, with no further
					// increment. For example, a remaining maximum of 12 gives 13.
					if (iNextSortIndex == 9999)
					{
                        BELLATORSiteComponents objSiteComps = new BELLATORSiteComponents();
						this._app.DBManagerObj.PopulateCollection(objSiteComps, " where internalsortindex=(select max(internalsortindex)FROM sitecomponents WHERE internalsortindex not in (" + iNextSortIndex + ") and ComponentTypeID='" + compTypeSql+ "') and ComponentTypeID='" + compTypeSql + "'") ;
						if (objSiteComps.Count > 0 )
						{
							BELLATORSiteComponent objSC = objSiteComps[0];
							iLastInternalSortIndex =  objSC.InternalSortIndex;
							iNextSortIndex = iLastInternalSortIndex + 1;
						}
						else
						{
							// When no other index exists for the type, the index falls back to 0.
							// A 9999 already stored in the hashtable for this type is also reset
							// to 0.
							iNextSortIndex = 0;

							if (alMastCompID.Contains(compType))
							{
								foreach (System.Collections.DictionaryEntry de in htMastCompIDandInternalSortIndex)
								{
									if (objTemplSiteComponent.MasterComponentType == de.Key.ToString())
									{
										iNextSortIndex = int.Parse(de.Value.ToString());
										if (iNextSortIndex == 9999)
										{
											iNextSortIndex = 0;
											htMastCompIDandInternalSortIndex[objTemplSiteComponent.MasterComponentType] = iNextSortIndex;
											break;
										}
									}
								}					
							}
							else 
							{
								iNextSortIndex = 0;
							}
						}
					}
					else 
					{
						// The normal case increments the looked-up value by one.
						iNextSortIndex++;
					}
					// Only the first index computed for each type goes into the hashtable. Later
					// components of that type do not overwrite it.
					if (objTemplSiteComponent.MasterComponentType != null && !htMastCompIDandInternalSortIndex.Contains(objTemplSiteComponent.MasterComponentType))
						htMastCompIDandInternalSortIndex.Add(objTemplSiteComponent.MasterComponentType, iNextSortIndex);

					objTemplSiteComponent.InternalSortIndex = iNextSortIndex;
					
				}
				// The in-memory model is kept in step before the commit: added components are
				// attached to their master component's SiteComponentsObj, and deleted ones are
				// removed. Types unknown to the model are skipped.
				foreach(BELLATORSiteComponent objChgSiteComp in chgSiteComponents)
				{
					if (objChgSiteComp.ObjectState == DBOperation.Add)
					{
						BELLATORMasterComponent objMasterComp = BELLATORModel.Model.GetMasterComponentByID(objChgSiteComp.MasterComponentType);
						if (objMasterComp != null)
						{
							objMasterComp.SiteComponentsObj.Add(objChgSiteComp);
						}
					}
					if (objChgSiteComp.ObjectState == DBOperation.Delete)
					{
						BELLATORMasterComponent objMasterComp = BELLATORModel.Model.GetMasterComponentByID(objChgSiteComp.MasterComponentType);
						if (objMasterComp != null)
						{
							objMasterComp.SiteComponentsObj.Remove(objChgSiteComp);
						}
					}
				}

				// On a commit error the referential integrity message is shown, and the properties
				// and every later section are left uncommitted.
				_app.DBManagerObj.CommitCollection(chgSiteComponents);
		
				if (chgSiteComponents.HasError)
				{
					BELLATORMessagBox.ShowMessage("SID_REFERENTIALINTEGRITY_ERROR",
						"SID_LABEL",
						MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
				bolAttributesChanged = true;
			}
			if(_siteCompProperties.GetChanges().Count > 0)
			{
				BELLATORSiteComponentProperties chgSiteComponentProperties = _siteCompProperties.GetChanges();
				int count = chgSiteComponentProperties.Count;


				for (int i = 0; i < count; i++)
				{
					BELLATORSiteComponentProperty objTemplSiteComponentProperty = chgSiteComponentProperties[i];

					// Only non-deleted properties need a name. A blank one returns after any
					// component changes above have already been committed.
					if (objTemplSiteComponentProperty.ObjectState != DBOperation.Delete)
					{
						if (objTemplSiteComponentProperty.Name == null || objTemplSiteComponentProperty.Name.Trim() == "")
						{
							BELLATORMessagBox.ShowMessage("SID_PROPERTY_NULL", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Error);
							return;
						}
					}
					// An added property with no PropertyID is passed to
					// ConvertMasterGrpPropertiesToSiteGroupProperties before the commit. This can
					// add group property changes that are committed further down.
					if (objTemplSiteComponentProperty.PropertyID == null && objTemplSiteComponentProperty.ObjectState == DBOperation.Add)
					{
						ConvertMasterGrpPropertiesToSiteGroupProperties(objTemplSiteComponentProperty, false);
					}
				}

				// arrayPropIDs gathers master PropIDs, each at most once, for aggregatable master
				// properties. A PropID qualifies only when the property's site component is
				// equipment in an aggregate of that master component and the property is being
				// added or deleted. The master property's ObjectState is set to match.
				ArrayList arrayPropIDs = new ArrayList();

				foreach (BELLATORSiteComponentProperty objSiteCompProperty in chgSiteComponentProperties)
				{
					BELLATORMasterProperty objMasterCompProperty = BELLATORModel.MasterComponentPropertiesObj.GetMasterPropertyByID(objSiteCompProperty.PropertyID);

					if (objMasterCompProperty != null )
					{
						if (objMasterCompProperty.IsAggregatable)
						{
							BELLATORAggregates bellatorAggregates = BELLATORModel.AggregatesObj.GetAggregatesByMasterComponentID(objMasterCompProperty.ComponentID);

							if (bellatorAggregates.Count > 0)
							{
								foreach (BELLATORAggregate bellatorAggregate in bellatorAggregates)
								{
									BELLATORAggregateEquipments aggregateEquipments = BELLATORModel.AggregateEquipmentsObj.GetAggregateEquipsFromParentAggregateID(bellatorAggregate.AggregateID);
                                    foreach (BELLATORAggregateEquipment aggregateEquipment in aggregateEquipments)
									{
										if (aggregateEquipment.EquipmentID == objSiteCompProperty.ComponentID)
										{
											if (arrayPropIDs.Contains(objMasterCompProperty.PropID) == false)
											{

												if(objSiteCompProperty.ObjectState == DBOperation.Add || objSiteCompProperty.ObjectState == DBOperation.Delete)
												{
													arrayPropIDs.Add(objMasterCompProperty.PropID);

													if(objSiteCompProperty.ObjectState == DBOperation.Add)
													{	
														objMasterCompProperty.ObjectState = DBOperation.Add;
													}
													else if(objSiteCompProperty.ObjectState == DBOperation.Delete)
													{
														objMasterCompProperty.ObjectState = DBOperation.Delete;
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}

				if (arrayPropIDs.Count > 0)
				{
					// The AggregateUtility is created on first need and kept in the field for
					// later saves. It updates aggregate properties for the gathered IDs and builds
					// aggregate formulas from the changed properties.
					if (objAggregateUtility == null)
					{
						objAggregateUtility = new AggregateUtility();
					}
					objAggregateUtility.UpdateAggregateProperties(arrayPropIDs);
					objAggregateUtility.CreateAggFormulas(chgSiteComponentProperties);
				}


				_app.DBManagerObj.CommitCollection(chgSiteComponentProperties);
			
				// Unlike the component commit, an error here only shows a message. Saving
				// continues and the properties still count as changed.
				if (chgSiteComponentProperties.HasError)
				{
					BELLATORMessagBox.ShowMessage("SID_HASH_ERROR", "SID_LABEL",
						MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				bolPropertiesChanged = true;
			}
			if(_siteComponentPropertyValues.GetChanges().Count > 0)
			{
                BELLATORSiteComponentPropertyValues chgTemplSiteCompPropertyValues = _siteComponentPropertyValues.GetChanges();
				// SaveFormulas runs before the values are committed, because it can change each
				// value's Derivation and commit the formulas the values point to.
				SaveFormulas(chgTemplSiteCompPropertyValues);
				
				_app.DBManagerObj.CommitCollection(chgTemplSiteCompPropertyValues);
				_app.SetPropertyValueBinding(chgTemplSiteCompPropertyValues);
				// After the commit, only values with Direction "1" and Derivation "4" are sent to
				// MessagingClient, along with their property ID, value and mode.
				foreach (BELLATORSiteComponentPropertyValue bellatorTemplSiteCompPropertyValue in chgTemplSiteCompPropertyValues)
				{
					if (bellatorTemplSiteCompPropertyValue.Direction == "1" && bellatorTemplSiteCompPropertyValue.Derivation == "4")
					{
						MessagingClient.PropertyValueChanged(bellatorTemplSiteCompPropertyValue.SiteComponentPropertyID, bellatorTemplSiteCompPropertyValue.PropertyValue, bellatorTemplSiteCompPropertyValue.ModeID);
					}
				}
                _siteComponentPropertyValues.RefreshCollection();
				bolPropertyValuesChanged = true;
				bolAttributesChanged = true;
			}

			if(_siteCompAdditionalinfos.GetChanges().Count > 0)
			{
                BELLATORSiteComponentAdditionalInformations chgSiteCompAdditionalInfo = _siteCompAdditionalinfos.GetChanges();
				_app.DBManagerObj.CommitCollection(chgSiteCompAdditionalInfo);
				bolAttributesChanged = true;
			}
			// Pending group properties are committed only if properties were committed in this
			// save.
			if(_siteCompGroupedProperties.GetChanges().Count > 0 && bolPropertiesChanged)
			{
				BELLATORSiteComponentGroupProperties chgSiteCompGroupState = _siteCompGroupedProperties.GetChanges();				
				_app.DBManagerObj.CommitCollection(chgSiteCompGroupState);
				bolAttributesChanged = true;
			}
			else if(_siteCompGroupedProperties.GetChanges().Count > 0 && !bolPropertiesChanged)
			{
				// Without a property commit, pending group property changes are removed from the
				// bound collection. The loop walks the separate change set, so the removals do not
				// disturb it.
				BELLATORSiteComponentGroupProperties chgSiteCompGroupState = _siteCompGroupedProperties.GetChanges();				
				
				for(int j=0; j<chgSiteCompGroupState.Count;j++)
				{
					BELLATORSiteComponentGroupProperty objSiteCompGroupState = chgSiteCompGroupState[j];
					_siteCompGroupedProperties.Remove(objSiteCompGroupState);
				}
			}
			// Qualifier values follow the same rule. In both branches,
			// SetGroupPropertyValueBinding is given the change set.
			if(_siteGroupPropertyQualifierValues.GetChanges().Count > 0 && bolPropertiesChanged)
			{
				BELLATORSiteGroupPropertyQualifierValues chgSiteCompGroupQualValue = _siteGroupPropertyQualifierValues.GetChanges();				
				_app.DBManagerObj.CommitCollection(chgSiteCompGroupQualValue);
				_app.SetGroupPropertyValueBinding(chgSiteCompGroupQualValue);
				bolAttributesChanged = true;
			}
			else if(_siteGroupPropertyQualifierValues.GetChanges().Count > 0 && !bolPropertiesChanged)
			{
				BELLATORSiteGroupPropertyQualifierValues chgSiteCompGroupQualValue = _siteGroupPropertyQualifierValues.GetChanges();
			
				for(int j=0; j<chgSiteCompGroupQualValue.Count;j++)
				{
					BELLATORSiteGroupPropertyQualifierValue objSiteCompGroupQualValue = chgSiteCompGroupQualValue[j];
					_siteGroupPropertyQualifierValues.Remove(objSiteCompGroupQualValue);
				}
				
				_app.SetGroupPropertyValueBinding(chgSiteCompGroupQualValue);
			}
			if(bolPropertiesChanged || bolPropertyValuesChanged)
			{
				bolAttributesChanged = true;
			}
			
			// When property values were saved, SaveFormulas has already committed their formulas
			// and refreshed the model's formula collections. Other pending formula and override
			// changes are committed here only when no values were saved.
			if(!bolPropertyValuesChanged)
			{
				BELLATORFormulas bellatorTempFormulas = BELLATORModel.FormulasObj.GetChanges();
				if(bellatorTempFormulas.Count > 0)
				{
					_app.DBManagerObj.CommitCollection(bellatorTempFormulas);
					BELLATORModel.FormulasObj.RefreshCollection();
					bolAttributesChanged = true;
				}
				BELLATORFormulaOverrides bellatorTempFormulaOverrides = BELLATORModel.FormulaOverridesObj.GetChanges();
				if(bellatorTempFormulaOverrides.Count > 0)
				{
					_app.DBManagerObj.CommitCollection(bellatorTempFormulaOverrides);
					BELLATORModel.FormulaOverridesObj.RefreshCollection();
					bolAttributesChanged = true;
				}
			}
			// With nothing committed, the form shows the "no data saved" message and skips the
			// refresh and rebinding below.
			if(!bolAttributesChanged)
			{
				BELLATORMessagBox.ShowMessage("SID_NODATASAVED", true);
				return;
			}
			else 
			{
				// After a save, the bound collections are reloaded. The formula data store is
				// rebuilt from a table keyed 0 to 7: the model, the member path names, the lookup
				// qualifiers and the aggregates.
				_siteComponents.RefreshCollection();
				_siteCompProperties.RefreshCollection();
				_siteCompAdditionalinfos.RefreshCollection();
				_siteCompGroupedProperties.RefreshCollection();
				_siteGroupPropertyQualifierValues.RefreshCollection();
				BELLATORMasterComponents model= BELLATORModel.Model;
				bellatorFormulaSiteComponents.Clear();
				bellatorFormulaSiteComponents.Add(0,model);
				bellatorFormulaSiteComponents.Add(1,"MasterComponents");
				bellatorFormulaSiteComponents.Add(2,"SiteComponentsObj");
				bellatorFormulaSiteComponents.Add(3,"Properties");
				bellatorFormulaSiteComponents.Add(4,"GroupPpties");
				bellatorFormulaSiteComponents.Add(5,"GroupPptiesQualifierValues");
				bellatorFormulaSiteComponents.Add(6,BELLATORModel.LookUpQualifiers);
				bellatorFormulaSiteComponents.Add(7,_bellatorAggregates);
				BELLATORFormulaDataStore.ShowGroupedAttributes = true;
				BELLATORFormulaDataStore.SourceCollectionName = (typeof(BELLATORSiteComponentPropertyValue)).ToString();
				BELLATORFormulaDataStore.DataSource = bellatorFormulaSiteComponents;
				BELLATORFormulaDataStore.ModeFlag = true;
				BELLATORMessagBox.ShowMessage("SID_SAVEDINFO", true);
				
			}
		}
		#endregion
		#region SetFormula

		/// <summary>
		/// For each value whose formula is overridden, the default override is looked up by the
		/// formula's ID. Every formula field, including the ID, is copied from it. Values with no
		/// default override keep their formula unchanged.
		/// </summary>
		private void SetFormula(BELLATORSiteComponentPropertyValues toSavePropertyvalues)
		{
			foreach(BELLATORSiteComponentPropertyValue siteCompanyPropValue in toSavePropertyvalues)
			{
				if(siteCompanyPropValue.FormulaObj.IsOverrided)
				{
					//Get the default formula
					BELLATORFormulaOverride bellatorFormulaOverrideObjTemp = BELLATORModel.FormulaOverridesObj.GetDefaultFormulaObj(siteCompanyPropValue.FormulaObj.ID);
					if(bellatorFormulaOverrideObjTemp!=null)
					{
						siteCompanyPropValue.FormulaObj.ID = bellatorFormulaOverrideObjTemp.FormulaID;
						siteCompanyPropValue.FormulaObj.FormulaName = bellatorFormulaOverrideObjTemp.FormulaName;
						siteCompanyPropValue.FormulaObj.FormulaDescription = bellatorFormulaOverrideObjTemp.FormulaDescription;
						siteCompanyPropValue.FormulaObj.Expression = bellatorFormulaOverrideObjTemp.Expression;
						siteCompanyPropValue.FormulaObj.SourceCollectionName = bellatorFormulaOverrideObjTemp.SourceCollectionName;
						siteCompanyPropValue.FormulaObj.SourceLookUpPropertyID = bellatorFormulaOverrideObjTemp.SourceLookUpPropertyID;
						siteCompanyPropValue.FormulaObj.SourceLookUpQualifierID = bellatorFormulaOverrideObjTemp.SourceLookUpQualifierID;
						siteCompanyPropValue.FormulaObj.SourceObjectID = bellatorFormulaOverrideObjTemp.SourceObjectID;
						siteCompanyPropValue.FormulaObj.SourcePropertyID = bellatorFormulaOverrideObjTemp.SourcePropertyID;
						siteCompanyPropValue.FormulaObj.MethodName = bellatorFormulaOverrideObjTemp.MethodName;
						siteCompanyPropValue.FormulaObj.ModeID = bellatorFormulaOverrideObjTemp.ModeID;
						siteCompanyPropValue.FormulaObj.Params = bellatorFormulaOverrideObjTemp.Params;
						siteCompanyPropValue.FormulaObj.IsCustomFormula = bellatorFormulaOverrideObjTemp.IsCustomFormula;
						siteCompanyPropValue.FormulaObj.IsFormula = bellatorFormulaOverrideObjTemp.IsFormula;
						siteCompanyPropValue.FormulaObj.PostCalc = bellatorFormulaOverrideObjTemp.PostCalc;
						siteCompanyPropValue.FormulaObj.PreCalc = bellatorFormulaOverrideObjTemp.PreCalc;
					}
				}
			}		
		}

		/// <summary>
		/// Each value is matched to the model's copy through FindBySiteComponentPropID(ID).
		/// Derivation changes are written to both objects so the model and the pending change set
		/// stay in step.
		/// </summary>
		private void SaveFormulas(BELLATORSiteComponentPropertyValues toSavePropertyvalues)
		{
            BELLATORFormulaOverrides bellatorFormulaOverrides = new BELLATORFormulaOverrides();
			BELLATORFormulas bellatorFormulas = new BELLATORFormulas();
			bool bFormulaDeleted = false;

			foreach(BELLATORSiteComponentPropertyValue siteCompPropValue in toSavePropertyvalues)
			{
				BELLATORSiteComponentPropertyValue siteCompPropValue1 = BELLATORModel.PropertyValuesObj.FindBySiteComponentPropID(siteCompPropValue.ID);
				// For an overridden formula, only the active overrides whose source object is this
				// value receive the formula's fields, and they are queued for commit.
				if((siteCompPropValue.FormulaObj!=null) && (siteCompPropValue.FormulaObj.IsOverrided))
				{
          BELLATORFormulaOverrides bellatorFormulaOverridesByProp = BELLATORModel.FormulaOverridesObj.FilterFormulasBySourceObjectID(siteCompPropValue.ID);	
					if(bellatorFormulaOverridesByProp!=null)
					{
						foreach(BELLATORFormulaOverride bellatorFormulaOverride in bellatorFormulaOverridesByProp)
						{
							if(bellatorFormulaOverride.IsActive)
							{
								bellatorFormulaOverride.FormulaName = siteCompPropValue.FormulaObj.FormulaName;
								bellatorFormulaOverride.FormulaDescription = siteCompPropValue.FormulaObj.FormulaDescription;
								bellatorFormulaOverride.FormulaID = siteCompPropValue.FormulaObj.ID;
								bellatorFormulaOverride.Expression = siteCompPropValue.FormulaObj.Expression;
								bellatorFormulaOverride.SourceCollectionName = siteCompPropValue.FormulaObj.SourceCollectionName;
								bellatorFormulaOverride.SourceLookUpPropertyID = siteCompPropValue.FormulaObj.SourceLookUpPropertyID;
								bellatorFormulaOverride.SourceLookUpQualifierID = siteCompPropValue.FormulaObj.SourceLookUpQualifierID;
								bellatorFormulaOverride.SourceObjectID = siteCompPropValue.FormulaObj.SourceObjectID;
								bellatorFormulaOverride.SourcePropertyID = siteCompPropValue.FormulaObj.SourcePropertyID;
								bellatorFormulaOverride.MethodName = siteCompPropValue.FormulaObj.MethodName;
								bellatorFormulaOverride.ModeID = siteCompPropValue.FormulaObj.ModeID;
								bellatorFormulaOverride.Params = siteCompPropValue.FormulaObj.Params;
								bellatorFormulaOverride.PostCalc = siteCompPropValue.FormulaObj.PostCalc;
								bellatorFormulaOverride.PreCalc = siteCompPropValue.FormulaObj.PreCalc;
								bellatorFormulaOverride.IsFormula = siteCompPropValue.FormulaObj.IsFormula;
								bellatorFormulaOverride.IsCustomFormula = siteCompPropValue.FormulaObj.IsCustomFormula;
								
								bellatorFormulaOverrides.Add(bellatorFormulaOverride);
							}
						}
					}
				}
				else if(siteCompPropValue.FormulaObj!=null)
				{
					// An added formula is put into the model's FormulasObj only if no formula with
					// its ID is already there.
					if(siteCompPropValue.FormulaObj.ObjectState == DBOperation.Add)
					{
						// Added unless the formula window has already put its own copy of it into the model.
						if (BELLATORModel.FormulasObj.GetFormulaObjFromID(siteCompPropValue.FormulaObj.ID) == null)
							BELLATORModel.FormulasObj.Add(siteCompPropValue.FormulaObj);																								
						
						// In mode "1", Derivation becomes "5" only when the property's HistTagID
						// finds no historical data. In other modes, it becomes "5" when Direction
						// is "1" or "3".
						if(siteCompPropValue1.ModeID == "1")
						{
							BELLATORSiteComponentProperty objTemplSiteCompProperty = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(siteCompPropValue1.SiteComponentPropertyID);
							if(objTemplSiteCompProperty!=null)
							{
								BELLATORHistData objHistData = BELLATORModel.HistDatas.GetHistDataFromHistTagUID(objTemplSiteCompProperty.HistTagID);
								if(objHistData==null)
								{
									if (siteCompPropValue1.ModeID == "1")
									{
										siteCompPropValue1.Derivation = "5";
										siteCompPropValue.Derivation = "5";
									}
								}
							}
						}
						else
						{
							if(siteCompPropValue1.Direction == "1" || siteCompPropValue1.Direction == "3")
							{
								siteCompPropValue1.Derivation = "5";
								siteCompPropValue.Derivation = "5";
							}
						}
						bellatorFormulas.Add(siteCompPropValue.FormulaObj);											
					}
					else if (siteCompPropValue.FormulaObj.ObjectState == DBOperation.Delete)
					{
						// Deleting a formula sets Derivation to "4" if the value is non-empty,
						// otherwise to "1". It also records the delete so a blank formula can be
						// attached after the commit.
						bellatorFormulas.Add(siteCompPropValue.FormulaObj);
						bFormulaDeleted = true;

						if((siteCompPropValue1.PropertyValue!=null) && (siteCompPropValue1.PropertyValue!=""))
						{
							siteCompPropValue1.Derivation = "4";
							siteCompPropValue.Derivation = "4";
						}
						else
						{
							siteCompPropValue1.Derivation = "1";
							siteCompPropValue.Derivation = "1";
						}
					}
					else if (siteCompPropValue.FormulaObj.ObjectState == DBOperation.Change)
					{
						bellatorFormulas.Add(siteCompPropValue.FormulaObj);											
					}															
				}

				// Commits run inside the loop, once per value. The model's formula, override and
				// PESteam collections are refreshed after each value, and bFormulaDeleted is reset
				// for the next one.
				if(bellatorFormulaOverrides.Count > 0)
				{
					_app.DBManagerObj.CommitCollection(bellatorFormulaOverrides);
				}
				
				if (bellatorFormulas.Count > 0)
				{
					_app.DBManagerObj.CommitCollection(bellatorFormulas);
					// PESteam formula changes are committed only on iterations where formulas were
					// committed.
					LRRPESteamFormulas bellatorFEFormulasForPESteam = BELLATORModel.PESteamFormulaObj.GetChanges();
					if(bellatorFEFormulasForPESteam.Count > 0)
					{
						_app.DBManagerObj.CommitCollection(bellatorFEFormulasForPESteam);
					}
					
					if(bFormulaDeleted)
					{
						// After a delete, the model's value gets a new formula object and its ID.
						// That formula is marked None so it carries no pending database operation.
						BELLATORFormula bellatorFormulaNew = new BELLATORFormula();
						siteCompPropValue1.FormulaID = bellatorFormulaNew.ID;
						siteCompPropValue1.FormulaObj = bellatorFormulaNew;
						siteCompPropValue1.FormulaObj.ObjectState = DBOperation.None;
					}
				}
				BELLATORModel.FormulasObj.RefreshCollection();	
				BELLATORModel.FormulaOverridesObj.RefreshCollection();
				BELLATORModel.PESteamFormulaObj.RefreshCollection();
				bFormulaDeleted = false;
			}			
		}
		#endregion

		/// <summary>
		/// Always returns true; no condition is checked.
		/// </summary>
		public bool SupportsMasterPropertiesCopy()
		{
			return true;
		}
	}
}
