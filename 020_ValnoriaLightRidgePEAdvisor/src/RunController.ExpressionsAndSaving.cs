/*
 * Resolves formula expressions against model values and writes a run's results and user-selected
 * values to the database. CalculateFunctionsExpression parses an expression into an execution
 * queue and rebuilds it. Identifiers that name a formula parameter are replaced by a value read
 * from the model object that the parameter points to, converted to an interface unit through
 * ConvertUOM or the value object's own conversion. Function arguments are resolved recursively,
 * and the rebuilt queue is evaluated. SaveRecordingValues and SaveTrendValues build change rows
 * for the current user's chosen properties and for flagged group qualifier values, batch-inserting
 * each set in its own transaction only when the recording database exists. SaveChanges commits
 * three value collections, empties them, and refreshes the model's collections.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Windows.Forms;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects.Utilities;
using Valnoria.LightRidge.BusinessObjects.TypeEditors;
using Fenvevel.Utils;
using MessageLogger = Valnoria.Utils.MessageLogger;
using Fenvevel.Evaluator;

namespace Valnoria.LightRidge.PEAdvisor
{
	/// <summary>
	/// Responsible for initiating the start up of a simulation run
	/// </summary>
	public partial class RunController
	{
		#region _CalculateFunctionsExpression
		/// <summary>
		/// Returns the evaluated result of the expression as text. Parameter values are looked up
		/// in htFormulaParam by the upper-cased token. Every queue item is moved to eqFinal in the
		/// same order, so operator order is unchanged. Matched identifiers are swapped for their
		/// resolved value, function items get their arguments resolved, and all other items pass
		/// through untouched.
		/// </summary>
		private string CalculateFunctionsExpression(string expression,Hashtable htFormulaParam)
		{
			// Parsing happens once here; everything below only rewrites the parsed items, never
			// the original string.
			ExecutionQueue eq = Evaluator.ParseIt(expression);
			ExecutionQueue eqFinal = new ExecutionQueue();
			while(eq.Count > 0)
			{
				ExecutionItem ei = eq.Dequeue();
				switch(ei.ItemType)
				{
					case ItemType.Identifier:
						// The lookup upper-cases the token, so only upper-case keys can match: an
						// expression token "flow" finds an entry stored under "FLOW". An
						// identifier with no entry is queued unchanged and left for the evaluator.
						if(htFormulaParam.Contains(ei.ItemString.ToUpper()))
						{
							BELLATORFormulaParam bellatorFormulaParam = htFormulaParam[ei.ItemString.ToUpper()] as BELLATORFormulaParam;
                            // Branches that find no model object leave this empty, which the check
                            // after the branches turns into "0".
                            string param = "";
                            // A steam parameter is resolved by PESteamFunctionCalculation before
                            // any source-collection test, so its SourceCollectioName is not
                            // consulted.
                            if (bellatorFormulaParam.IsPESteamParam)
                            {
                                param = PESteamFunctionCalculation.CalulatePESteamFunction(bellatorFormulaParam);
                            }
                            else if (bellatorFormulaParam.SourceCollectioName == typeof(BELLATORSiteComponentPropertyValue).ToString())
							{
								// An empty or all-blank SourceOBJID means the parameter is not
								// linked to a model object, so its stored CurrentValue is used as
								// is; each source branch below applies the same rule.
								if(bellatorFormulaParam.SourceOBJID == null || bellatorFormulaParam.SourceOBJID.Trim() == "")
								{
									param = bellatorFormulaParam.CurrentValue;
								}
								else
								{
									// The site component property is looked up by ID. If it is
									// absent, param stays empty. Otherwise the value object for
									// the parameter's ModeID is fetched.
									if(BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(bellatorFormulaParam.SourceOBJID) != null)
									{
										//Get SitecompProperty from ID
										BELLATORSiteComponentProperty bellatorSiteComponent = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(bellatorFormulaParam.SourceOBJID);
										//Get Value object for Site Comp Property and Mode
										BELLATORSiteComponentPropertyValue bellatorSiteCompPropValue = bellatorSiteComponent.GetValueObjectForPropertyMode(bellatorFormulaParam.ModeID);
										if(bellatorSiteCompPropValue != null) 
										{
										// Converts the actual value from the value object's stored
										// unit to the property's interface unit. If the property
										// has no value object for that mode, param stays empty.
										param = bellatorSiteCompPropValue.GetPropertyValueForUOM(bellatorSiteCompPropValue.GetUOMID(),bellatorSiteComponent.GetUIUOMID(),bellatorSiteCompPropValue.ActualPropertyValue);
										}
									}
								}
							}
							else if(bellatorFormulaParam.SourceCollectioName == typeof(BELLATORAggregatePropertyValue).ToString())
							{
								if(bellatorFormulaParam.SourceOBJID == null || bellatorFormulaParam.SourceOBJID.Trim() == "")
								{
									param = bellatorFormulaParam.CurrentValue;
								}
								else
								{
									// Same pattern as the site component branch, but for aggregate
									// properties: look up by ID, take the value for the
									// parameter's mode, and convert it to the property's interface
									// unit.
									if(BELLATORModel.AggregatePropertiesObj.GetAggregatePropFromID(bellatorFormulaParam.SourceOBJID) != null)
									{
										//Get Aggregate Property from ID
										BELLATORAggregateProperty bellatorAggregateProperty = BELLATORModel.AggregatePropertiesObj.GetAggregatePropFromID(bellatorFormulaParam.SourceOBJID);
										if(bellatorAggregateProperty != null)
										{
											//Get Value object for Aggregate Property and Mode
											BELLATORAggregatePropertyValue bellatorAggregatePropertyValue = bellatorAggregateProperty.GetValueObjectForPropertyMode(bellatorFormulaParam.ModeID);
											if(bellatorAggregatePropertyValue != null) 
											{
												param = bellatorAggregatePropertyValue.GetPropertyValueForUOM(bellatorAggregatePropertyValue.GetUOMID(),bellatorAggregateProperty.GetUIUOMID(),bellatorAggregatePropertyValue.ActualPropertyValue);
											}
										}
									}
								}
							}
							else if(bellatorFormulaParam.SourceCollectioName == typeof(BELLATORHistData).ToString())
							{
								if(bellatorFormulaParam.SourceOBJID == null || bellatorFormulaParam.SourceOBJID.Trim() == "")
								{
									param = bellatorFormulaParam.CurrentValue;
								}
								else
								{
									// Historical data is matched by its tag UID rather than an
									// object ID.
									BELLATORHistDatas bellatorHistDatas = BELLATORModel.HistDatas;
									BELLATORHistData bellatorHistData = bellatorHistDatas.GetHistDataFromHistTagUID(bellatorFormulaParam.SourceOBJID);
									if(bellatorHistData != null)
									{
										// The interface value is converted from the model unit to
										// the interface unit through ConvertUOM. That call yields
										// "" when the value is empty or when the units differ and
										// either is missing.
										string intProjUOMID = bellatorHistData.ModelUOM;
										string intUserUOMID = bellatorHistData.InterfaceUnits;
										param=ConvertUOM(intProjUOMID,intUserUOMID,bellatorHistData.InterfaceValue);
									}
								}
							}
							else if(bellatorFormulaParam.SourceCollectioName.Trim() == typeof(BELLATORSiteGroupPropertyQualifierValue).ToString().Trim())
							{
								// Group qualifier values follow the same blank-ID rule; a linked
								// one is found through the group property, then by lookup
								// property, qualifier and mode.
								if(bellatorFormulaParam.SourceOBJID == null || bellatorFormulaParam.SourceOBJID.Trim() == "")
								{
									param = bellatorFormulaParam.CurrentValue;
								}
								else
								{
									if(BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteCompGroupPropFromID(bellatorFormulaParam.SourceOBJID) != null)
									{
										// When the parameter names a lookup qualifier, that
										// qualifier's QualifierID narrows the value search;
										// otherwise an empty string is passed.
										string lkupQualiID = "";
										if(bellatorFormulaParam.SourceLookUpQualifierID != null && bellatorFormulaParam.SourceLookUpQualifierID != "")
											lkupQualiID = BELLATORModel.ChildModel.LookUpQualifiers.getLookUpQualifierForLkupQualifierID(bellatorFormulaParam.SourceLookUpQualifierID).QualifierID;
										//Get Site Group PRoperty from ID
										BELLATORSiteGroupPropertyQualifierValue bellatorSiteGroupPropValue = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteCompGroupPropFromID(bellatorFormulaParam.SourceOBJID).GroupPptiesQualifierValues.GetQualifierValueObjectForPropertyMode(bellatorFormulaParam.SourceOBJID,bellatorFormulaParam.SourceLookUpPropertyID,lkupQualiID,bellatorFormulaParam.ModeID);
										if(bellatorSiteGroupPropValue != null) 
										{
											// The target unit type comes from the value's own
											// lookup qualifier when it has one; otherwise the else
											// branch takes it from the property type of the
											// value's group property.
											string lookupQualiId = bellatorSiteGroupPropValue.LookUpQualifierID;
											BELLATORLookUpQualifier bellatorLookupQualifier = null;
											if(lookupQualiId != null && lookupQualiId.Trim() != "")
												bellatorLookupQualifier = BELLATORModel.LookUpQualifiers.getLookUpQualifierForLkupQualifierID(lookupQualiId);
											if(bellatorLookupQualifier != null)
											{
												string uomTypeID = bellatorLookupQualifier.UOMTypeID;
												BELLATORMeasurementSystemDefinitions measSysDefnObj = BELLATORModel.ChildModel.MeasSysDef;
												// The target unit is the locale unit for the
												// project's interface measurement system and the
												// chosen unit type; the value is converted from its
												// stored unit to that.
												string intUserUOMID = measSysDefnObj.GetLocaleUOM(BELLATORModel.ChildModel.BELLATORProjConfigObj.MeasurementSystemUserInterfaceID,uomTypeID);
												param = ConvertUOM(bellatorSiteGroupPropValue.GetUOMID(),intUserUOMID,bellatorSiteGroupPropValue.ActualPropertyValue);
											}
											else
											{
												// Fallback when the value has no lookup qualifier.
												// If either the group property or its property type
												// is not found, param stays empty.
												BELLATORSiteComponentGroupProperty bellatorSitGrpProperty = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteCompGroupPropFromID(bellatorSiteGroupPropValue.GroupPropertyID);
												if(bellatorSitGrpProperty != null)
												{
													string propID = bellatorSitGrpProperty.PropertyID;
													BELLATORPropertyType bellatorPropertyType = BELLATORModel.ChildModel.PropertyTypes.getPropertyTypeForID(propID);
													if(bellatorPropertyType != null)
													{
														BELLATORMeasurementSystemDefinitions measSysDefnObj = BELLATORModel.ChildModel.MeasSysDef;
														string intUserUOMID = measSysDefnObj.GetLocaleUOM(BELLATORModel.ChildModel.BELLATORProjConfigObj.MeasurementSystemUserInterfaceID,bellatorPropertyType.UOMTypeID);
														param = ConvertUOM(bellatorSiteGroupPropValue.GetUOMID(),intUserUOMID,bellatorSiteGroupPropValue.ActualPropertyValue);
													}
												}
											}
										}
									}
								}
							}
							else 
							{
								// Parameters whose source collection matches none of the known
								// type names use their stored CurrentValue.
								param = bellatorFormulaParam.CurrentValue;
							}
							// An unresolved or blank value becomes "0", so a missing model object
							// contributes zero to the formula instead of leaving a gap in the
							// expression.
							if(param == null || param.Trim() == "") param = "0";
							double test;
							// Text that parses as a double is queued as a Numeric item. Any other
							// text, for example "ON", is queued as an Identifier carrying the
							// resolved text. Double.TryParse uses the current culture, so the
							// accepted decimal separator follows it.
							if(Double.TryParse(param,out test))
								eqFinal.Enqueue(new ExecutionItem(ItemType.Numeric,param));
							else
								eqFinal.Enqueue(new ExecutionItem(ItemType.Identifier,param));
						}
						else
						{
							eqFinal.Enqueue(ei);
						}
						break;
					case ItemType.Function:
						// Each function argument is itself an expression string. Resolving and
						// evaluating it recursively replaces it with its result, so nested calls
						// are computed innermost first.
						StringCollection scFinal = new StringCollection();
						foreach (string param in ei.ItemParams)
						{
							scFinal.Add(CalculateFunctionsExpression(param,htFormulaParam));
						}
						// The dequeued item is reused with its argument list replaced, rather than
						// copied.
						ei.ItemParams=scFinal;
						eqFinal.Enqueue(ei);
						break;
					default:
						eqFinal.Enqueue(ei);
						break;
				}
			}
			// Evaluates the rebuilt queue; the result's underlying value is returned through
			// ToString.
			Variant variant = Evaluator.CalcIt(eqFinal);
			return variant.oValue.ToString();
		}
		#endregion
        #region _ConvertUOM
        /// <summary>
        /// Returns "" when currentValue is null or empty. Equal unit IDs return the value
        /// unchanged; that includes both being null. Different IDs are converted only when both are
        /// non-empty. For example, ("A","A","5") gives "5", and ("A","","5") gives "".
        /// </summary>
        private string ConvertUOM(string fromUOMID, string newUOMID, string currentValue)
        {
            string returnValue = "";
            if (currentValue != null && currentValue != "")
            {
                if (fromUOMID == newUOMID)
                {
                    returnValue = currentValue;
                }
                else
                {
                    if (fromUOMID != null && fromUOMID != "" && newUOMID != null && newUOMID != "")
                    {
                        returnValue = UOMConversionUtility.ConvertUOM(fromUOMID, newUOMID, currentValue);
                    }
                }
            }
            return returnValue;
        }
        #endregion


		#region Public Events
		/// <summary>
		/// Backing delegate for RunCompleted; ge, gf and gg back RunStopped, ReceivedPoint and
		/// RunStarted through the accessors below.
		/// </summary>
		private EventHandler gd;
		private EventHandler ge;
		private ReceivedPointDataDel gf;
		private RunStartedDel gg;
		private GiveFeedbackDel gh;
		private EventHandler gi;
		/// <summary>
		/// Invoked by SaveTrendValues with each trended qualifier row it builds.
		/// </summary>
		private TrendPointRecievedDel gj;


		/// <summary>
		/// The explicit add/remove accessors keep subscribers in the private fields above, so code
		/// inside the class raises an event by invoking its field directly.
		/// </summary>
		public event EventHandler RunCompleted
		{
			add { gd += value; }
			remove { gd -= value; }
		}
		public event EventHandler RunStopped
		{
			add { ge += value; }
			remove { ge -= value; }
		}
		public event ReceivedPointDataDel ReceivedPoint
		{
			add { gf += value; }
			remove { gf -= value; }
		}
		public event RunStartedDel RunStarted
		{
			add { gg += value; }
			remove { gg -= value; }
		}

		#endregion

     /// <summary>
        ///  Save Recording type user actions into the DB.
     /// </summary>
     public void SaveRecordingValues(string startTime, string endTime)
     {
         // Without a recording database nothing is built or written.
         if (!_app.RecordingValuesManagerObj.ExistsRecordingDB()) return;
         BELLATORSiteComponentPropertyValueChangeUserAndTimes recordedValues = new BELLATORSiteComponentPropertyValueChangeUserAndTimes();

         // Only entries whose UID equals the current application user's UID produce a row.
         foreach (BELLATORUserSpecificRecordedProperty prop in BELLATORModel.UserSpecificRecordedProperties)
         {
             if (prop.UID == _app.UID)
             {
                 BELLATORSiteComponentPropertyValueChangeUserAndTime propVal = new BELLATORSiteComponentPropertyValueChangeUserAndTime();

                 BELLATORSiteComponentProperty siteCompProp = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(prop.SiteComponentPropertyID);

                 // Rows from this method are tied to _runID; SaveTrendValues uses _runTrendID
                 // instead.
                 propVal.RunID = _runID;
                 propVal.SiteComponentPropertyID = siteCompProp.ID;

                 BELLATORSiteComponent siteComponent = BELLATORModel.SiteComponentsObj.GetSiteComponentByID(siteCompProp.ComponentID);
                 if (siteComponent != null)
                 {
                     // In this loop the row's EquipmentTag takes the site component's Name; the
                     // qualifier loop below uses the component's EquipmentTag property.
                     propVal.EquipmentTag = siteComponent.Name;
                 }
                 // Each project mode fills a different column from the value for that mode.
                 // Measurement fills PropertyValue and the value ID, SystemStatus fills
                 // PropertyValue_SS, and Scenarios fills PropertyValue_SCEN. Other mode names add
                 // nothing. The names are compared case-sensitively.
                 foreach (BELLATORMode projMode in BELLATORModel.ProjectModes)
                 {
                     BELLATORSiteComponentPropertyValue propValue = siteCompProp.GetValueObjectForPropertyMode(projMode.ModeId);
                     if (propValue != null)
                     {
                         try
                         {
                             if (projMode.ModeName == "Measurement")
                             {
                                 propVal.PropertyValue = propValue.ActualPropertyValue;
                                 propVal.SiteComponentPropertyValueID = propValue.ID;
                             }
                             if (projMode.ModeName == "SystemStatus")
                             {
                                 propVal.PropertyValue_SS = propValue.ActualPropertyValue;
                             }
                             if (projMode.ModeName == "Scenarios")
                             {
                                 propVal.PropertyValue_SCEN = propValue.ActualPropertyValue;
                             }
                         }
                         catch { }
                         propVal.StartTime = startTime;
                         propVal.EndTime = endTime;
                     }
                 }
                 // Times are set after the mode loop as well, so a row gets them even when no mode
                 // had a value object.
                 propVal.StartTime = startTime;
                 propVal.EndTime = endTime;

                 recordedValues.Add(propVal);

             }

         }

         // Property rows are inserted in their own transaction, and only when at least one row
         // exists. The qualifier rows below are written in a second, separate transaction.
         if (recordedValues.Count > 0)
         {
             _app.RecordingValuesManagerObj.BeginTransaction();
             _app.RecordingValuesManagerObj.ExecuteBatchInsert(recordedValues);
             _app.RecordingValuesManagerObj.CommitTransaction();
         }

         // A fresh collection keeps the second batch from inserting the property rows again.
         recordedValues = new BELLATORSiteComponentPropertyValueChangeUserAndTimes();

         foreach (BELLATORSiteGroupPropertyQualifierValue qualVal in BELLATORModel.SiteGroupPropertyQualifierValuesObj)
         {
             // Only qualifier values flagged IsTracked are recorded, with no user filter.
             if (qualVal.IsTracked)
             {
                 BELLATORSiteComponentPropertyValueChangeUserAndTime propVal = new BELLATORSiteComponentPropertyValueChangeUserAndTime();
                 // Any exception in this chain of lookups is swallowed. The row is still added
                 // with the identifying fields set after the block, and the descriptive fields
                 // filled up to the point of failure stay set.
                 try
                 {
                     BELLATORMode mode = BELLATORModel.Modes.GetModeByID(qualVal.ModeID);
                     BELLATORSiteComponentProperty siteCompProp = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(qualVal.SiteComponentPropID);
                     BELLATORMasterProperty masterCompProperty = BELLATORModel.MasterComponentPropertiesObj.GetMasterPropertyByID(siteCompProp.PropertyID);
                     string attribName = masterCompProperty.Name;
                     BELLATORMasterComponent masterComponent = BELLATORModel.ChildModel.MasterComponents.GetMasterComponentByID(masterCompProperty.ComponentID);
                     string masterItemName = masterComponent.ComponentName;
                     BELLATORSiteComponent siteComponent = BELLATORModel.SiteComponentsObj.GetSiteComponentByID(siteCompProp.ComponentID);
                     string plantItemName = siteComponent.Name;
                     string modeName = mode.ModeName;
                     string equipmentTag = siteComponent.EquipmentTag;

                     propVal.MasterPlantItemName = masterItemName;
                     propVal.MasterPlantItemAttributeName = attribName;
                     propVal.PlantItemName = plantItemName;
                     propVal.ModeName = modeName;
                     propVal.EquipmentTag = equipmentTag;

                     string lkupPropertyID = qualVal.LookUpPropertiesID;
                     string lkupQualifierID = qualVal.LookUpQualifierID;
                     BELLATORPropertyType propertyType = BELLATORModel.ChildModel.PropertyTypes.getPropertyTypeForID(masterCompProperty.Type);
                     string propertyTypeName = propertyType.PropertyType;
                     BELLATORLookUpProperty lkup = BELLATORModel.LookUpProperties.getLookUpPropertyForLkupPropID(lkupPropertyID);
                     // A null LookUpQualifierID gives "[DA] - type/lookup". A non-null one whose
                     // qualifier is found gives "[GP] - type/lookup/qualifier", for example "[GP]
                     // - Flow/Max/High". A non-null one that is not found leaves GPAndDADetails
                     // unset.
                     if (lkupQualifierID != null)
                     {
                         BELLATORLookUpQualifier lkupq = BELLATORModel.LookUpQualifiers.getLookUpQualifierForLkupQualifierID(lkupQualifierID);
                         if (lkupq != null)
                         {
                             BELLATORQualifier qualifier = BELLATORModel.Qualifiers.getQualifierObjectForQualifierID(lkupq.QualifierID);
                             propVal.GPAndDADetails = "[GP] - " + propertyTypeName + "/" + lkup.Name + "/" + qualifier.Name;
                         }
                     }
                     else
                     {
                         propVal.GPAndDADetails = "[DA] - " + propertyTypeName + "/" + lkup.Name;
                     }
                 }
                 catch { }

                 propVal.RunID = _runID;
                 propVal.PropertyValue = qualVal.PropertyValue;
                 propVal.SiteComponentPropertyID = qualVal.SiteComponentPropID;
                 propVal.SiteComponentPropertyValueID = qualVal.SiteGroupPropertyQualifierValueID;
                 // These qualifier rows are the only rows in this method that set IsRecorded.
                 propVal.IsRecorded = true;
                 propVal.StartTime = startTime;
                 propVal.EndTime = endTime;
                 recordedValues.Add(propVal);
             }
         }

         if (recordedValues.Count > 0)
         {
             _app.RecordingValuesManagerObj.BeginTransaction();
             _app.RecordingValuesManagerObj.ExecuteBatchInsert(recordedValues);
             _app.RecordingValuesManagerObj.CommitTransaction();
         }
     }

        /// <summary>
        /// Save Trend type user actions into the DB.
        /// </summary>
        private void SaveTrendValues(string startTime, string endTime)
        {
            // Follows the same two-batch pattern as SaveRecordingValues for trended items. It uses
            // _runTrendID, UserSpecificTrendedProperties and the IsTrended flag, and hands each
            // qualifier row to gj subscribers.
            if (!_app.RecordingValuesManagerObj.ExistsRecordingDB()) return;
            BELLATORSiteComponentPropertyValueChangeUserAndTimes recordedValues = new BELLATORSiteComponentPropertyValueChangeUserAndTimes();

            foreach (BELLATORUserSpecificTrendedProperty prop in BELLATORModel.UserSpecificTrendedProperties)
            {
                if (prop.UID == _app.UID)
                {
                    BELLATORSiteComponentPropertyValueChangeUserAndTime propVal = new BELLATORSiteComponentPropertyValueChangeUserAndTime();

                    BELLATORSiteComponentProperty siteCompProp = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(prop.SiteComponentPropertyID);

                    propVal.RunID = _runTrendID;
                    // In this method the row's SiteComponentPropertyID is filled from the
                    // property's Name.
                    propVal.SiteComponentPropertyID = siteCompProp.Name;

                    BELLATORSiteComponent siteComponent = BELLATORModel.SiteComponentsObj.GetSiteComponentByID(siteCompProp.ComponentID);
                    if (siteComponent != null)
                    {
                        propVal.EquipmentTag = siteComponent.Name;
                    }
                    // Same mode-to-column mapping as in SaveRecordingValues.
                    foreach (BELLATORMode projMode in BELLATORModel.ProjectModes)
                    {
                        BELLATORSiteComponentPropertyValue propValue = siteCompProp.GetValueObjectForPropertyMode(projMode.ModeId);
                        if (propValue != null)
                        {
                            try
                            {
                                if (projMode.ModeName == "Measurement")
                                {
                                    propVal.PropertyValue = propValue.ActualPropertyValue;
                                    propVal.SiteComponentPropertyValueID = propValue.ID;
                                }
                                if (projMode.ModeName == "SystemStatus")
                                {
                                    propVal.PropertyValue_SS = propValue.ActualPropertyValue;
                                }
                                if (projMode.ModeName == "Scenarios")
                                {
                                    propVal.PropertyValue_SCEN = propValue.ActualPropertyValue;
                                }
                            }
                            catch { }
                            propVal.StartTime = startTime;
                            propVal.EndTime = endTime;
                        }
                    }
                    propVal.StartTime = startTime;
                    propVal.EndTime = endTime;

                    recordedValues.Add(propVal);

                }

            }

            // Property rows are written in their own transaction before the qualifier rows.
            if (recordedValues.Count > 0)
            {
                _app.RecordingValuesManagerObj.BeginTransaction();
                _app.RecordingValuesManagerObj.ExecuteBatchInsert(recordedValues);
                _app.RecordingValuesManagerObj.CommitTransaction();
            }

            recordedValues = new BELLATORSiteComponentPropertyValueChangeUserAndTimes();

            foreach (BELLATORSiteGroupPropertyQualifierValue qualVal in BELLATORModel.SiteGroupPropertyQualifierValuesObj)
            {
                // Only qualifier values flagged IsTrended are included.
                if (qualVal.IsTrended)
                {
                    BELLATORSiteComponentPropertyValueChangeUserAndTime propVal = new BELLATORSiteComponentPropertyValueChangeUserAndTime();
                    // As in SaveRecordingValues, lookup failures are swallowed and the row is
                    // still added with its identifying fields.
                    try
                    {
                        BELLATORMode mode = BELLATORModel.Modes.GetModeByID(qualVal.ModeID);
                        BELLATORSiteComponentProperty siteCompProp = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(qualVal.SiteComponentPropID);
                        BELLATORMasterProperty masterCompProperty = BELLATORModel.MasterComponentPropertiesObj.GetMasterPropertyByID(siteCompProp.PropertyID);
                        string attribName = masterCompProperty.Name;
                        BELLATORMasterComponent masterComponent = BELLATORModel.ChildModel.MasterComponents.GetMasterComponentByID(masterCompProperty.ComponentID);
                        string masterItemName = masterComponent.ComponentName;
                        BELLATORSiteComponent siteComponent = BELLATORModel.SiteComponentsObj.GetSiteComponentByID(siteCompProp.ComponentID);
                        string plantItemName = siteComponent.Name;
                        string modeName = mode.ModeName;
                        string equipmentTag = siteComponent.EquipmentTag;

                        propVal.MasterPlantItemName = masterItemName;
                        propVal.MasterPlantItemAttributeName = attribName;
                        propVal.PlantItemName = plantItemName;
                        propVal.ModeName = modeName;
                        propVal.EquipmentTag = equipmentTag;

                        string lkupPropertyID = qualVal.LookUpPropertiesID;
                        string lkupQualifierID = qualVal.LookUpQualifierID;
                        BELLATORPropertyType propertyType = BELLATORModel.ChildModel.PropertyTypes.getPropertyTypeForID(masterCompProperty.Type);
                        string propertyTypeName = propertyType.PropertyType;
                        BELLATORLookUpProperty lkup = BELLATORModel.LookUpProperties.getLookUpPropertyForLkupPropID(lkupPropertyID);
                        if (lkupQualifierID != null)
                        {
                            BELLATORLookUpQualifier lkupq = BELLATORModel.LookUpQualifiers.getLookUpQualifierForLkupQualifierID(lkupQualifierID);
                            if (lkupq != null)
                            {
                                BELLATORQualifier qualifier = BELLATORModel.Qualifiers.getQualifierObjectForQualifierID(lkupq.QualifierID);
                                propVal.GPAndDADetails = "[GP] - " + propertyTypeName + "/" + lkup.Name + "/" + qualifier.Name;
                            }
                        }
                        else
                        {
                            propVal.GPAndDADetails = "[DA] - " + propertyTypeName + "/" + lkup.Name;
                        }
                    }
                    catch { }

                    propVal.RunID = _runTrendID;
                    propVal.PropertyValue = qualVal.PropertyValue;
                    propVal.SiteComponentPropertyID = qualVal.SiteComponentPropID;
                    propVal.SiteComponentPropertyValueID = qualVal.SiteGroupPropertyQualifierValueID;
                    propVal.StartTime = startTime;
                    propVal.EndTime = endTime;
                    recordedValues.Add(propVal);
                    // Subscribers receive each row as it is built, before the batch insert below
                    // runs. The null check skips the call when nobody has subscribed.
                    if (this.gj != null)
                        this.gj(propVal);
                }
            }

            // The qualifier batch is inserted in a separate transaction, and only when at least
            // one row was built.
            if (recordedValues.Count > 0)
            {
                _app.RecordingValuesManagerObj.BeginTransaction();
                _app.RecordingValuesManagerObj.ExecuteBatchInsert(recordedValues);
                _app.RecordingValuesManagerObj.CommitTransaction();
            }
        }
 
		#region SaveChanges

		/// <summary>
		/// Commits all the simulation values into the database.
		/// </summary>
		/// <param name="bellatorSiteComponentPropValues"></param>
		/// <param name="bellatorSiteGroupPropertyQualifierValues"></param>
		/// <param name="bellatorAggregatePropertyValues"></param>
		private void SaveChanges(BELLATORSiteComponentPropertyValues bellatorSiteComponentPropValues, BELLATORSiteGroupPropertyQualifierValues bellatorSiteGroupPropertyQualifierValues, BELLATORAggregatePropertyValues bellatorAggregatePropertyValues)
		{
            // Logs entry into the method before any commit begins.
            MessageLogger.Logger.LogMessage(" Morgan - Inside SaveChanges ");


           

			try
			{
                #region Commit
				
				try
				{
                    // Timestamps are formatted with SymConverter.Culture, so the log text does not
                    // depend on the machine's culture.
                    MessageLogger.Logger.LogMessage("End of Run Save Start Time:" + System.DateTime.Now.ToString("MM-dd-yyyy HH:mm:ss", SymConverter.Culture));

                    // Each collection is committed inside its own try. A failure is logged with
                    // its message, and the remaining collections are still attempted. Empty
                    // collections are skipped.
                    if (bellatorSiteComponentPropValues.Count > 0)
                    {
                        try
                        {
                            _app.DBManagerObj.CommitCollection(bellatorSiteComponentPropValues);
                        }
                        catch (Exception exptn)
                        {
                            MessageLogger.Logger.LogMessage("Morgan after SCPVs save failed : " + exptn.Message + "   " + System.DateTime.Now.ToString("MM-dd-yyyy HH:mm:ss", SymConverter.Culture));
                        }
                    }

                    if (bellatorSiteGroupPropertyQualifierValues.Count > 0)
                    {
                        try
                        {
                            _app.DBManagerObj.CommitCollection(bellatorSiteGroupPropertyQualifierValues);
                        }
                        catch (Exception exptn)
                        {
                            MessageLogger.Logger.LogMessage("Morgan after SCQVs save failed : " + exptn.Message + "   " + System.DateTime.Now.ToString("MM-dd-yyyy HH:mm:ss", SymConverter.Culture));
                        }
                    }

                    if (bellatorAggregatePropertyValues.Count > 0)
                    {
                        try
                        {
                            _app.DBManagerObj.CommitCollection(bellatorAggregatePropertyValues);
                        }
                        catch (Exception exptn)
                        {
                            MessageLogger.Logger.LogMessage("Morgan after AGPVs save failed : " + exptn.Message + "   " + System.DateTime.Now.ToString("MM-dd-yyyy HH:mm:ss", SymConverter.Culture));
                        }
                    }

                    MessageLogger.Logger.LogMessage("End of Run End Time:" + System.DateTime.Now.ToString("MM-dd-yyyy HH:mm:ss", SymConverter.Culture));
										
					// Runs after all three commit attempts. Any exception from here to the model
					// refresh is absorbed by the empty catch below, which skips the remaining
					// steps.
					MessagingClient.CommitUpdates();
					// Each collection's cache is cleared and the collection emptied. Setting a
					// parameter to null only drops this method's reference; a caller still holds
					// the now-empty collection.
					bellatorSiteComponentPropValues.ClearCache();
					bellatorSiteComponentPropValues.Clear();
					bellatorSiteComponentPropValues = null;
					bellatorSiteGroupPropertyQualifierValues.ClearCache();
					bellatorSiteGroupPropertyQualifierValues.Clear();
					bellatorSiteGroupPropertyQualifierValues = null;
					bellatorAggregatePropertyValues.ClearCache();
					bellatorAggregatePropertyValues.Clear();
					bellatorAggregatePropertyValues = null;
					// The model's own collections are reloaded so that they reflect the committed
					// values.
					BELLATORModel.PropertyValuesObj.RefreshCollection();
					BELLATORModel.SiteGroupPropertyQualifierValuesObj.RefreshCollection();
					BELLATORModel.AggregatePropertyValuesObj.RefreshCollection();
				}
				catch{}

				#endregion
            }

            finally
            {
               
            }
		}

		#endregion

	}
}
