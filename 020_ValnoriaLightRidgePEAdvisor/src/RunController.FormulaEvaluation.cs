/*
 * Evaluates formulas for the model in three ways. ExceuteScript turns formula parameters into
 * parallel name and value lists read from BELLATORModel, adds a "RESULT" slot holding the target's
 * current value, and runs the script through _app.ScriptRunner. It recycles the scripting app
 * domain after a RemotingException or every 50 runs, using the shared _runningScriptCounter, then
 * writes the returned transfer object back into the target. ComputeCustomFormula binds parameters
 * by name to a HistorianUtilities method and calls it through reflection. Calculate resolves one
 * "condition ? a : b" expression itself and passes any other formula to
 * CalculateFunctionsExpression. Each method catches its exceptions and logs them through Logger.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Valnoria.BusinessObjects;
using Valnoria.Utils.MessageLogger;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.HistorianConnect;
using Valnoria.Elronor.ScriptRunner;

using System.Reflection;

namespace Valnoria.LightRidge.PEAdvisor
{
	public partial class RunController
	{
		/// <summary>
		/// Runs a user script over property, historian and constant inputs and writes the script's
		/// return value back into the object named by bellatorFormula. Any exception is caught and only
		/// logged with the formula ID, so a failed run leaves the target value unchanged.
		/// </summary>
		public void ExceuteScript(BELLATORFormulaParams bellatorFormulaParams, string script, BELLATORFormula bellatorFormula)
		{
			try
			{
				BELLATORPropertyValueTransferObject propertyValueScript = new BELLATORPropertyValueTransferObject();
				Elronor.ScriptRunner.BELLATORHistDataTransferObject histDataScript = new Elronor.ScriptRunner.BELLATORHistDataTransferObject();
				// The scriptslot values are compared below against "PropertyValue" and
				// "TimeStamp". A property parameter with no entry in scriptslot adds no script
				// input.
				Dictionary<BELLATORFormulaParam, string> scriptslot = ParseScript(script, bellatorFormulaParams);
				// scriptingParams and scriptingData are parallel lists: the name at index i goes
				// with the value object at index i. Each Add to one list is matched by an Add to
				// the other, or undone with RemoveAt, so the two arrays built from them line up
				// position by position.
				List<String> scriptingParams = new List<string>();
				List<object> scriptingData = new List<object>();
                // Cleared once a RESULT entry is added, so the target's current value is added at
                // most once.
                bool resultPending = true;
				foreach (BELLATORFormulaParam param in bellatorFormulaParams)
				{
                    #region BELLATORSiteComponentPropertyValue
					// typeof(...).ToString() gives the full type name, for example
					// "Valnoria.LightRidge.BusinessObjects.BELLATORSiteComponentPropertyValue".
					// SourceCollectioName must match it exactly, with no trimming.
					if (param.SourceCollectioName == typeof(BELLATORSiteComponentPropertyValue).ToString())
					{
                        if (BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(param.SourceOBJID) != null)
                        {
                            // Picks the value object for the parameter's ModeID. A null result
                            // means this mode has no value, and the parameter is skipped.
                            BELLATORSiteComponentPropertyValue sitecompvalue = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(param.SourceOBJID).GetValueObjectForPropertyMode(param.ModeID);
                            if (sitecompvalue != null)
                            {
                                // A fresh transfer object for each parameter keeps entries already
                                // added to scriptingData from being changed by later parameters.
                                propertyValueScript = new BELLATORPropertyValueTransferObject();
                                if (scriptslot.ContainsKey(param))
                                {
                                    // The name is added before it is known whether a value exists.
                                    // The else branch below removes it again so both lists stay
                                    // the same length.
                                    scriptingParams.Add(param.ParamName);
                                    string key = scriptslot[param];
                                    // A key other than the two recognised ones leaves both members
                                    // null, so the parameter is dropped by the check below.
                                    if (key == "PropertyValue")
                                    {
                                        propertyValueScript.PropertyValue = sitecompvalue.PropertyValue;
                                        propertyValueScript.PropertyName = "PropertyValue";
                                    }
                                    else if (key == "TimeStamp")
                                    {
                                        propertyValueScript.TimeStamp = sitecompvalue.TimeStamp;
                                        propertyValueScript.PropertyName = "TimeStamp";
                                    }

                                    // If the member the script refers to is null, this parameter
                                    // and its name are left out, and the remaining parameters are
                                    // still collected.
                                    if (propertyValueScript.PropertyValue != null || propertyValueScript.TimeStamp != null)
                                    {
                                        scriptingData.Add(propertyValueScript);
                                    }
                                    else
                                        scriptingParams.RemoveAt(scriptingParams.Count - 1);
                                }
                            }
                        }
					}
                    #endregion

                    #region BELLATORHistData
                    // Historian inputs do not consult scriptslot. When the tag is found the
                    // parameter is always added, and InterfaceValue is copied whatever its
                    // content.
                    if (param.SourceCollectioName == typeof(BELLATORHistData).ToString())
					{
						BELLATORHistDatas bellatorHistDataS = BELLATORModel.HistDatas;
						BELLATORHistData bellatorHistData = bellatorHistDataS.GetHistDataFromHistTagUID(param.SourceOBJID);
                        if (bellatorHistData != null)
						{
							scriptingParams.Add(param.ParamName);
							histDataScript = new BELLATORHistDataTransferObject();
							histDataScript.InterfaceValue = bellatorHistData.InterfaceValue;
							scriptingData.Add(histDataScript);
                        }
					}
                    #endregion

                    // Unlike the other source checks, this comparison trims both strings, so
                    // surrounding spaces in SourceCollectioName still match.
                    if (param.SourceCollectioName.Trim() == typeof(BELLATORSiteGroupPropertyQualifierValue).ToString().Trim())
                    {
                        if (BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteCompGroupPropFromID(param.SourceOBJID) != null)
                        {
                            // Stays empty when the parameter has no lookup qualifier. Otherwise
                            // the lookup qualifier's QualifierID is passed to the qualifier-value
                            // search below.
                            string lkup_qualifierid = "";
                            if (param.SourceLookUpQualifierID != null && param.SourceLookUpQualifierID != "")
                                lkup_qualifierid = BELLATORModel.ChildModel.LookUpQualifiers.getLookUpQualifierForLkupQualifierID(param.SourceLookUpQualifierID).QualifierID;

                            // The qualifier value is located by group property ID, lookup property
                            // ID, qualifier ID and mode together.
                            BELLATORSiteGroupPropertyQualifierValue sitecompvalue = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteCompGroupPropFromID(param.SourceOBJID).GroupPptiesQualifierValues.GetQualifierValueObjectForPropertyMode(param.SourceOBJID, param.SourceLookUpPropertyID, lkup_qualifierid, param.ModeID);
                            if (sitecompvalue != null)
                            {
                                propertyValueScript = new BELLATORPropertyValueTransferObject();
                                // Same PropertyValue/TimeStamp selection, and the same undo on a
                                // null member, as the site-component branch above.
                                if (scriptslot.ContainsKey(param))
                                {
                                    scriptingParams.Add(param.ParamName);
                                    string key = scriptslot[param];
                                    if (key == "PropertyValue")
                                    {
                                        propertyValueScript.PropertyValue = sitecompvalue.PropertyValue;
                                        propertyValueScript.PropertyName = "PropertyValue";
                                    }
                                    else if (key == "TimeStamp")
                                    {
                                        propertyValueScript.TimeStamp = sitecompvalue.TimeStamp;
                                        propertyValueScript.PropertyName = "TimeStamp";
                                    }

                                    if (propertyValueScript.PropertyValue != null || propertyValueScript.TimeStamp != null)
                                    {
                                        scriptingData.Add(propertyValueScript);
                                    }
                                    else
                                        scriptingParams.RemoveAt(scriptingParams.Count - 1);
                                }
                            }
                        }
                    }

                    #region BELLATORConstant
					// Constants pass the parameter's CurrentValue through unchanged. They are
					// always added, with no scriptslot check.
					if (param.SourceCollectioName == typeof(BELLATORConstant).ToString())
					{
						BELLATORConstantTransferObject value = new BELLATORConstantTransferObject();
						value.Value = param.CurrentValue;

						scriptingParams.Add(param.ParamName);
						scriptingData.Add(value);
					}
                    #endregion
				}

				// The RESULT slot is added only when at least one input was gathered. It carries
				// the target's current value so the script can read it. The target is chosen by
				// comparing bellatorFormula.SourceCollectionName with literal full type names.
				if (scriptingData.Count > 0)
				{
                    #region BELLATORAggregatePropertyValue
					if (bellatorFormula.SourceCollectionName == "Valnoria.LightRidge.BusinessObjects.BELLATORAggregatePropertyValue")
					{
						BELLATORAggregatePropertyValue bellatorAggregatePropertyValue = BELLATORModel.AggregatePropertyValuesObj.FindAggregatePropertyValueByID(bellatorFormula.SourceObjectID);

						if (bellatorAggregatePropertyValue != null && resultPending)
						{
							scriptingParams.Add("RESULT");
							propertyValueScript.PropertyValue = bellatorAggregatePropertyValue.PropertyValue;
							scriptingData.Add(propertyValueScript);
                            resultPending = false;
                        }
					}
                    #endregion

                    #region BELLATORSiteComponentPropertyValue
					else if (bellatorFormula.SourceCollectionName == "Valnoria.LightRidge.BusinessObjects.BELLATORSiteComponentPropertyValue")
					{
						BELLATORSiteComponentPropertyValue bellatorSiteComponentPropertyValue = BELLATORModel.PropertyValuesObj.FindBySiteComponentPropID(bellatorFormula.SourceObjectID);

						if (bellatorSiteComponentPropertyValue != null && resultPending)
						{
							scriptingParams.Add("RESULT");
							propertyValueScript.PropertyValue = bellatorSiteComponentPropertyValue.PropertyValue;
							scriptingData.Add(propertyValueScript);
                            resultPending = false;
                        }
					}
                    #endregion

                    #region BELLATORHistData
					else if (bellatorFormula.SourceCollectionName == "Valnoria.LightRidge.BusinessObjects.BELLATORHistData")
					{
						// A historian target gives its current InterfaceValue to the script
						// through a historian transfer object instead of a property one.
						BELLATORHistData bellatorHistData = BELLATORModel.HistDatas.GetHistDataFromHistTagUID(bellatorFormula.SourceObjectID);
						
						if (bellatorHistData != null && resultPending)
						{
							scriptingParams.Add("RESULT");
							histDataScript.InterfaceValue = bellatorHistData.InterfaceValue;
							scriptingData.Add(histDataScript);
                            resultPending = false;
                        }
					}
                    #endregion

                    #region BELLATORAggregateGroupedPropertyValue
					else if (bellatorFormula.SourceCollectionName == "Valnoria.LightRidge.BusinessObjects.BELLATORAggregateGroupedPropertyValue")
					{
						BELLATORAggregateGroupedPropertyValue bellatorAggregateGroupedPropertyValue = BELLATORModel.AggregateGroupedPropertyValuesObj.GetAggregateGroupedPropertyValueFromID(bellatorFormula.SourceObjectID);

						if (bellatorAggregateGroupedPropertyValue != null && resultPending)
						{
							scriptingParams.Add("RESULT");
							propertyValueScript.PropertyValue = bellatorAggregateGroupedPropertyValue.PropertyValue;
							scriptingData.Add(propertyValueScript);
                            resultPending = false;
                        }
					}
                    #endregion

                    #region BELLATORSiteGroupPropertyQualifierValue
					else if (bellatorFormula.SourceCollectionName == "Valnoria.LightRidge.BusinessObjects.BELLATORSiteGroupPropertyQualifierValue")
					{
						BELLATORSiteGroupPropertyQualifierValue bellatorAggregateGroupedPropertyValue = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetSiteCompGroupPropFracValFromID(bellatorFormula.SourceObjectID);

						if (bellatorAggregateGroupedPropertyValue != null && resultPending)
						{
							scriptingParams.Add("RESULT");
							propertyValueScript.PropertyValue = bellatorAggregateGroupedPropertyValue.PropertyValue;
							scriptingData.Add(propertyValueScript);
                            resultPending = false;
                        }
					}
                    #endregion
				}
				
				// This branch runs even when no inputs were gathered. For example, with zero
				// inputs and a data store that names a found aggregate, RESULT becomes the only
				// entry, scriptingData.Count is 1, and the script still runs. The Contains check
				// keeps a RESULT from the branch above from being added twice.
				if (BELLATORFormulaDataStore.ObjectSource == typeof(BELLATORAggregatePropertyValue).ToString())
				{
					BELLATORAggregatePropertyValue bellatorAggregatePropertyValue = BELLATORModel.AggregatePropertyValuesObj.FindAggregatePropertyValueByID(BELLATORFormulaDataStore.SourceObjectID);
					if (bellatorAggregatePropertyValue != null)
					{
						if (!scriptingParams.Contains("RESULT"))
						{
							scriptingParams.Add("RESULT");
							propertyValueScript.PropertyValue = bellatorAggregatePropertyValue.PropertyValue;
							scriptingData.Add(propertyValueScript);
						}
					}
				}

				// Names and values are handed to the runner as arrays paired by index.
				string[] bellatorExtScriptParams = scriptingParams.ToArray();
				object[] bellatorExtScriptData = scriptingData.ToArray();
				object scriptReturn = null;

				// With no data the script is not run, scriptReturn stays null, and no value is
				// written back.
				if(scriptingData.Count>0)
				{
					try
					{
						scriptReturn = _app.ScriptRunner.Execute(bellatorExtScriptParams, bellatorExtScriptData, script);
					}
					catch (System.Runtime.Remoting.RemotingException)
					{
						// After a RemotingException the counter restarts. The old app domain is
						// unloaded asynchronously through the delegate, a new domain is loaded,
						// and the script is retried once. A second failure goes to the outer
						// catch, which logs it.
						_runningScriptCounter = 0;
						scriptingAppDomainUnloadDelegate myRunnableMethodUnload = new scriptingAppDomainUnloadDelegate(_app.UnLoadScriptingAppDomain);
						myRunnableMethodUnload.BeginInvoke(_app.ScriptingAppDomain, null, null);
						_app.ReloadScriptingAppDomain();
						scriptReturn = _app.ScriptRunner.Execute(bellatorExtScriptParams, bellatorExtScriptData, script);
					}

					// Counts runs since the domain was last recycled, including a run that needed
					// the retry above.
					_runningScriptCounter++;

					// Every 50th run recycles the domain the same way. For example, when the
					// counter reaches 50 it resets to 0 before the next formula runs.
					if (_runningScriptCounter >= 50)
					{
						_runningScriptCounter = 0;
						scriptingAppDomainUnloadDelegate myRunnableMethodUnload = new scriptingAppDomainUnloadDelegate(_app.UnLoadScriptingAppDomain);
						myRunnableMethodUnload.BeginInvoke(_app.ScriptingAppDomain, null, null);
						_app.ReloadScriptingAppDomain();
					}
				}

				if (scriptReturn != null)
				{
					// Only one of the two casts can succeed. A property target therefore needs the
					// script to return a BELLATORPropertyValueTransferObject, and a historian
					// target needs a BELLATORHistDataTransferObject. Otherwise the null cast
					// result is dereferenced below, the outer catch logs the exception, and the
					// target is left unchanged.
					histDataScript = scriptReturn as BELLATORHistDataTransferObject;
					propertyValueScript = scriptReturn as BELLATORPropertyValueTransferObject;

                    // resultPending is reset so exactly one write-back branch applies. Each branch is
                    // chosen only by SourceCollectionName.
                    resultPending = true;
					if (bellatorFormula.SourceCollectionName == "Valnoria.LightRidge.BusinessObjects.BELLATORAggregatePropertyValue")
					{
						BELLATORAggregatePropertyValue bellatorAggregatePropertyValue = BELLATORModel.AggregatePropertyValuesObj.FindAggregatePropertyValueByID(bellatorFormula.SourceObjectID);

						if (bellatorAggregatePropertyValue != null && resultPending)
						{
							bellatorAggregatePropertyValue.PropertyValue = propertyValueScript.PropertyValue;
						}
					}
					else if (bellatorFormula.SourceCollectionName == "Valnoria.LightRidge.BusinessObjects.BELLATORSiteComponentPropertyValue")
					{
						BELLATORSiteComponentPropertyValue bellatorSiteComponentPropertyValue = BELLATORModel.PropertyValuesObj.FindBySiteComponentPropID(bellatorFormula.SourceObjectID);

						if (bellatorSiteComponentPropertyValue != null && resultPending)
						{
							bellatorSiteComponentPropertyValue.PropertyValue = propertyValueScript.PropertyValue;
						}
					}
					else if (bellatorFormula.SourceCollectionName == "Valnoria.LightRidge.BusinessObjects.BELLATORHistData")
					{
						BELLATORHistData bellatorHistData = BELLATORModel.HistDatas.GetHistDataFromHistTagUID(bellatorFormula.SourceObjectID);

						if (bellatorHistData != null && resultPending)
						{
							// Historian targets take the returned InterfaceValue. All other
							// targets take PropertyValue.
							bellatorHistData.InterfaceValue = histDataScript.InterfaceValue;
						}
					}
					else if (bellatorFormula.SourceCollectionName == "Valnoria.LightRidge.BusinessObjects.BELLATORAggregateGroupedPropertyValue")
					{
						BELLATORAggregateGroupedPropertyValue bellatorAggregateGroupedPropertyValue = BELLATORModel.AggregateGroupedPropertyValuesObj.GetAggregateGroupedPropertyValueFromID(bellatorFormula.SourceObjectID);

						if (bellatorAggregateGroupedPropertyValue != null && resultPending)
						{
							bellatorAggregateGroupedPropertyValue.PropertyValue = propertyValueScript.PropertyValue;
						}
					}
					else if (bellatorFormula.SourceCollectionName == "Valnoria.LightRidge.BusinessObjects.BELLATORSiteGroupPropertyQualifierValue")
					{
						BELLATORSiteGroupPropertyQualifierValue bellatorAggregateGroupedPropertyValue = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetSiteCompGroupPropFracValFromID(bellatorFormula.SourceObjectID);

						if (bellatorAggregateGroupedPropertyValue != null && resultPending)
						{
							bellatorAggregateGroupedPropertyValue.PropertyValue = propertyValueScript.PropertyValue;
						}
					}

					// The data-store branch looks up the aggregate by bellatorFormula.SourceObjectID,
					// not by BELLATORFormulaDataStore.SourceObjectID as the input side above does.
					if (BELLATORFormulaDataStore.ObjectSource == typeof(BELLATORAggregatePropertyValue).ToString())
					{
						BELLATORAggregatePropertyValue bellatorAggregatePropertyValue = BELLATORModel.AggregatePropertyValuesObj.FindAggregatePropertyValueByID(bellatorFormula.SourceObjectID);
						if (bellatorAggregatePropertyValue != null)
						{
							// Only this write-back checks the cast result for null, so a return
							// value of another type skips it.
							if (propertyValueScript != null)
							{
								bellatorAggregatePropertyValue.PropertyValue = propertyValueScript.PropertyValue;
							}
						}
					}
				}

				scriptingParams.Clear();
				scriptingParams = null;
				scriptingData.Clear();
				scriptingData = null;
				scriptslot.Clear();
				scriptslot = null;
			}
			catch (Exception eyy)
			{
				// Every failure in gathering inputs, running the script or writing back ends here.
				// It is logged with the formula ID and nothing is rethrown.
				Valnoria.Utils.MessageLogger.Logger.LogMessage(typeof(RunController), "ExecuteScript : Formula ID=" + bellatorFormula.ID + "  " + eyy.Message);
			}
		}

		/// <summary>
		/// Calls a public HistorianUtilities method named by bellatorFormula.MethodName through
		/// reflection, on a new instance each call. The result's ToString() is stored as the
		/// historian interface value.
		/// </summary>
		public void ComputeCustomFormula(BELLATORHistData bellatorHistData, BELLATORFormulaParams bellatorFormulaParams, BELLATORFormula bellatorFormula)
		{
			try
			{
				// Type.GetMethod(string) finds public methods only. An overloaded name throws
				// AmbiguousMatchException and an unknown name returns null. Either way the outer
				// catch logs the failure and the historian value is not written.
				string methodName = bellatorFormula.MethodName;
				Type instanceType = typeof(HistorianUtilities);
				Object instanceObject = Activator.CreateInstance(instanceType);

				MethodInfo instanceMethodInfo = instanceType.GetMethod(methodName);

				ParameterInfo[] instanceMethodParamsInfo = instanceMethodInfo.GetParameters();
				// Sized to the target method's parameter list. Slots that no parameter fills stay
				// null when the method is invoked.
				object[] parameterValues = new object[instanceMethodParamsInfo.Length];
				BELLATORFormulaParams formulaParams = new BELLATORFormulaParams();
				for (int i = 0; i < bellatorFormulaParams.Count; i++)
				{
					BELLATORFormulaParam param = bellatorFormulaParams[i];
					// Parameters whose SourceCollectioName equals the method name are direct
					// arguments, matched to method parameters by exact, case-sensitive name. All
					// other parameters are historian inputs gathered into formulaParams.
					if (param.SourceCollectioName == methodName)
					{
						string parameterName = param.ParamName;
						for (int j = 0; j < instanceMethodParamsInfo.Length; j++)
						{
							if (parameterName == instanceMethodParamsInfo[j].Name)
							{
								// The argument is placed by its declared Position, so the order of
								// bellatorFormulaParams does not matter.
								int position = instanceMethodParamsInfo[j].Position;
								// An enum type's BaseType is System.Enum, so enum parameters are
								// parsed from the CurrentValue text. Any other parameter gets the
								// string itself. MethodInfo.Invoke does not convert strings, so
								// such parameters must accept a string.
								if ((instanceMethodParamsInfo[j].ParameterType.BaseType) == typeof(Enum))

									parameterValues[position] = Enum.Parse(instanceMethodParamsInfo[j].ParameterType, param.CurrentValue);
								else
									parameterValues[position] = param.CurrentValue;
								break;
							}
						}
					}
					else
					{
						// MIN and MAX parameters pass through with their own CurrentValue. Every
						// other parameter has its CurrentValue overwritten with the tag's live
						// InterfaceValue, which changes the caller's parameter object. Tags that
						// are not found are left out.
						if (param.ParamName != "MIN" && param.ParamName != "MAX")
						{
							BELLATORHistData bellatorHistdata = BELLATORModel.HistDatas.GetHistDataFromHistTagUID(param.SourceOBJID);
							if (bellatorHistdata != null)
							{
								param.CurrentValue = bellatorHistdata.InterfaceValue;
								formulaParams.Add(param);
							}
						}
						else
						{
							formulaParams.Add(param);
						}
					}
				}
				// Argument 0 is always overwritten with the gathered historian parameters, so the
				// target method's first parameter must accept BELLATORFormulaParams.
				parameterValues[0] = formulaParams;
				// An instance is created on every call, so no state carries over between
				// evaluations.
				object result = instanceMethodInfo.Invoke(instanceObject, parameterValues);
				if (bellatorHistData != null)
					bellatorHistData.InterfaceValue = result.ToString();
			}
			catch (Exception e)
			{
				Valnoria.Utils.MessageLogger.Logger.LogMessage(typeof(RunController), "Compute Custom Formula: Formula ID=" + bellatorFormula.ID + "  " + e.Message);
			}
		}

        /// <summary>
        /// Handles a single conditional of the form
        /// "&lt;param&gt;&lt;op&gt;&lt;literal&gt;?&lt;whenTrue&gt;:&lt;whenFalse&gt;" and returns
        /// the chosen branch text. For example, "Flow&gt;=10?1:0" with Flow at 12.5 returns "1".
        /// Any formula without '?', without an operator, or whose left side is not a parameter name
        /// goes to CalculateFunctionsExpression with the name table built here.
        /// </summary>
        public string Calculate(BELLATORFormulaParams bellatorFormulaParams, string formula)
        {
            // Keyed by ParamName. When names repeat, the first parameter wins and later ones are
            // ignored.
            Hashtable hstFormulaParams = new Hashtable();

            foreach (BELLATORFormulaParam bellatorFormulaParam in bellatorFormulaParams)
            {
                if (!hstFormulaParams.ContainsKey(bellatorFormulaParam.ParamName))
                    hstFormulaParams.Add(bellatorFormulaParam.ParamName, bellatorFormulaParam);
            }
            // Only the first two parts are used: the condition before the first '?' and the branch
            // text after it.
            string[] strsplitparamSpecialExpr = formula.Split('?');
            if (strsplitparamSpecialExpr.Length > 1)
            {
                string logicConditionalExpression = strsplitparamSpecialExpr[0].ToString(SymConverter.Culture);
                // Splits on the operator characters and drops empty pieces. For example,
                // "Flow>=10" gives ["Flow","10"], and only the first two pieces are used.
                String[] paramsplitSpecialLogicExpr = logicConditionalExpression.Split(new char[] { '=', '>', '<' }, StringSplitOptions.RemoveEmptyEntries);
                // The comparison type is picked in the fixed order '>=', '<=', '>', '<', '=' by
                // presence, not by position.
                int greaterthancompareExprIndex = logicConditionalExpression.IndexOf('>');
                int lessthancompareExprIndex = logicConditionalExpression.IndexOf('<');
                int equaltocompareExprIndex = logicConditionalExpression.IndexOf('=');
                string compareExprType = null;
                // "Flow>=10" contains '>' as well, but the two-character test comes first, so it
                // is classed as ">=".
                if (logicConditionalExpression.IndexOf(">=") != -1)
                {
                    compareExprType = ">=";
                }
                else if (logicConditionalExpression.IndexOf("<=") != -1)
                {
                    compareExprType = "<=";
                }
                else if (greaterthancompareExprIndex != -1)
                {
                    compareExprType = ">";
                }
                else if (lessthancompareExprIndex != -1)
                {
                    compareExprType = "<";
                }
                else if (equaltocompareExprIndex != -1)
                {
                    compareExprType = "=";
                }

                // A condition with no operator splits into one piece. That skips this branch and
                // sends the whole formula to CalculateFunctionsExpression.
                if (paramsplitSpecialLogicExpr.Length > 1)
                {
                    // Parmameter given is a variable
                    string specialExprParam = paramsplitSpecialLogicExpr[0].ToString(SymConverter.Culture).Trim();
                    string specialExprParamValue = paramsplitSpecialLogicExpr[1].ToString(SymConverter.Culture).Trim();
                    string result = null;
                    if (hstFormulaParams.Contains(specialExprParam))
                    {

                        // Part 0 is returned when the condition holds and part 1 when it does not.
                        // Without a ':', picking the false branch throws, the catch below logs it,
                        // and null is returned.
                        string[] paramsplitSpecialExpr = strsplitparamSpecialExpr[1].Split(':');

                        try
                        {

                            BELLATORFormulaParam bellatorFormulaParam = (hstFormulaParams[specialExprParam] as BELLATORFormulaParam);
                            // The parameter's value is resolved from its source collection. An
                            // empty SourceOBJID always falls back to CurrentValue.
                            string param_value = "";
                            if (bellatorFormulaParam.SourceCollectioName == typeof(BELLATORSiteComponentPropertyValue).ToString())
                            {
                                if (bellatorFormulaParam.SourceOBJID == null || bellatorFormulaParam.SourceOBJID.Trim() == "")
                                {
                                    param_value = bellatorFormulaParam.CurrentValue;
                                }
                                else
                                {
                                    if (BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(bellatorFormulaParam.SourceOBJID) != null)
                                    {
                                        BELLATORSiteComponentProperty siteComponentProperty = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(bellatorFormulaParam.SourceOBJID);
                                        BELLATORSiteComponentPropertyValue siteComponentPropertyValue =
                                            siteComponentProperty.GetValueObjectForPropertyMode(bellatorFormulaParam.ModeID);

                                        if (siteComponentPropertyValue != null)
                                        {
                                            // Converts the stored ActualPropertyValue from the
                                            // value's own unit of measure to the property's
                                            // user-interface unit before the comparison.
                                            param_value = siteComponentPropertyValue.GetPropertyValueForUOM(siteComponentPropertyValue.GetUOMID(),siteComponentProperty.GetUIUOMID(),
                                                                        siteComponentPropertyValue.ActualPropertyValue);
                                        }
                                    }
                                }
                            }
                            else if (bellatorFormulaParam.SourceCollectioName == typeof(BELLATORAggregatePropertyValue).ToString())
                            {
                                if (bellatorFormulaParam.SourceOBJID == null || bellatorFormulaParam.SourceOBJID.Trim() == "")
                                {
                                    param_value = bellatorFormulaParam.CurrentValue;
                                }
                                else
                                {
                                    if (BELLATORModel.AggregatePropertiesObj.GetAggregatePropFromID(bellatorFormulaParam.SourceOBJID) != null)
                                    {
                                        BELLATORAggregateProperty aggregateProperty = BELLATORModel.AggregatePropertiesObj.GetAggregatePropFromID(bellatorFormulaParam.SourceOBJID);
                                        if (aggregateProperty != null)
                                        {
                                            BELLATORAggregatePropertyValue aggregatePropertyValue =
                                            aggregateProperty.GetValueObjectForPropertyMode(bellatorFormulaParam.ModeID);
                                            if (aggregatePropertyValue != null)
                                            {
                                                param_value = aggregatePropertyValue.GetPropertyValueForUOM(aggregatePropertyValue.GetUOMID(),aggregateProperty.GetUIUOMID(),
                                                                            aggregatePropertyValue.ActualPropertyValue);
                                            }
                                        }
                                    }
                                }
                            }
                            else if (bellatorFormulaParam.SourceCollectioName == typeof(BELLATORHistData).ToString())
                            {
                                if (bellatorFormulaParam.SourceOBJID == null || bellatorFormulaParam.SourceOBJID.Trim() == "")
                                {
                                    param_value = bellatorFormulaParam.CurrentValue;
                                }
                                else
                                {
                                    BELLATORHistDatas bellatorHistDatas = BELLATORModel.HistDatas;
                                    BELLATORHistData bellatorHistData = bellatorHistDatas.GetHistDataFromHistTagUID(bellatorFormulaParam.SourceOBJID);
                                    // Historian values are converted from the tag's ModelUOM to
                                    // its InterfaceUnits.
                                    string sourceUOM = bellatorHistData.ModelUOM;
                                    string targetUOM = bellatorHistData.InterfaceUnits;
                                    param_value = ConvertUOM(sourceUOM, targetUOM, bellatorHistData.InterfaceValue);
                                }
                            }
                            else if (bellatorFormulaParam.SourceCollectioName.Trim() == typeof(BELLATORSiteGroupPropertyQualifierValue).ToString().Trim())
                            {
                                if (bellatorFormulaParam.SourceOBJID == null || bellatorFormulaParam.SourceOBJID.Trim() == "")
                                {
                                    param_value = bellatorFormulaParam.CurrentValue;
                                }
                                else
                                {
                                    if (BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteCompGroupPropFromID(bellatorFormulaParam.SourceOBJID) != null)
                                    {
                                        string bellatorGroupQualFracValIDAlt = "";
                                        if (bellatorFormulaParam.SourceLookUpQualifierID != null && bellatorFormulaParam.SourceLookUpQualifierID != "")
                                            bellatorGroupQualFracValIDAlt = BELLATORModel.ChildModel.LookUpQualifiers.getLookUpQualifierForLkupQualifierID(bellatorFormulaParam.SourceLookUpQualifierID).QualifierID;

                                        BELLATORSiteGroupPropertyQualifierValue siteGroupPropertyQualifierValue =
                                            BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteCompGroupPropFromID(bellatorFormulaParam.SourceOBJID).GroupPptiesQualifierValues.GetQualifierValueObjectForPropertyMode(bellatorFormulaParam.SourceOBJID, bellatorFormulaParam.SourceLookUpPropertyID, bellatorGroupQualFracValIDAlt, bellatorFormulaParam.ModeID);

                                        if (siteGroupPropertyQualifierValue != null)
                                        {
                                            // ActualPropertyValue is kept unconverted when neither
                                            // the lookup qualifier nor the group property's
                                            // property type can be found. Otherwise it is
                                            // converted to the unit the user-interface measurement
                                            // system uses for the relevant UOM type.
                                            param_value = siteGroupPropertyQualifierValue.ActualPropertyValue;
                                            String strLookUpQualifierID = siteGroupPropertyQualifierValue.LookUpQualifierID;
                                            BELLATORLookUpQualifier originalLkup = BELLATORModel.LookUpQualifiers.getLookUpQualifierForLkupQualifierID(strLookUpQualifierID);
                                            if (originalLkup != null)
                                            {
                                                string strUOMTypeID = originalLkup.UOMTypeID;
                                                BELLATORMeasurementSystemDefinitions measurementSystemDef = BELLATORModel.ChildModel.MeasSysDef;
                                                string strLocaleUOMInd = measurementSystemDef.GetLocaleUOM(BELLATORModel.ChildModel.BELLATORProjConfigObj.MeasurementSystemUserInterfaceID, strUOMTypeID);
                                                param_value = ConvertUOM(siteGroupPropertyQualifierValue.GetUOMID(), strLocaleUOMInd, siteGroupPropertyQualifierValue.ActualPropertyValue);
                                            }
                                            else
                                            {
                                                // Without a lookup qualifier, the UOM type comes
                                                // from the property type of the group property that
                                                // owns this qualifier value.
                                                BELLATORSiteComponentGroupProperty siteComponentGroupProperty = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteCompGroupPropFromID(siteGroupPropertyQualifierValue.GroupPropertyID);
                                                if (siteComponentGroupProperty != null)
                                                {
                                                    string strPropertyID = siteComponentGroupProperty.PropertyID;
                                                    BELLATORPropertyType propertyType = BELLATORModel.ChildModel.PropertyTypes.getPropertyTypeForID(strPropertyID);
                                                    if (propertyType != null)
                                                    {
                                                        BELLATORMeasurementSystemDefinitions measurementSystemDef = BELLATORModel.ChildModel.MeasSysDef;
                                                        string strLocaleUOMInd = measurementSystemDef.GetLocaleUOM(BELLATORModel.ChildModel.BELLATORProjConfigObj.MeasurementSystemUserInterfaceID, propertyType.UOMTypeID);
                                                        param_value = ConvertUOM(siteGroupPropertyQualifierValue.GetUOMID(), strLocaleUOMInd, siteGroupPropertyQualifierValue.ActualPropertyValue);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                param_value = bellatorFormulaParam.CurrentValue;
                            }

                            // A missing or blank value counts as "0". For example, "X>5?a:b" with
                            // a blank X compares 0 > 5, which is false, and returns "b".
                            if (param_value == null || param_value.Trim() == "")
                                param_value = "0";
                            // If no operator type was set, the default case leaves result null,
                            // and null is returned.
                            switch (compareExprType)
                            {
                                case ">":
                                    // Both sides are parsed with SymConverter.Culture. Non-numeric
                                    // text throws FormatException, which is logged below, and null
                                    // is returned.
                                    double doubleval1 = Convert.ToDouble(param_value, SymConverter.Culture);
                                    double doubleval2 = Convert.ToDouble(specialExprParamValue, SymConverter.Culture);
                                    if (doubleval1 > doubleval2)
                                    {
                                        result = paramsplitSpecialExpr[0].ToString(SymConverter.Culture);
                                    }
                                    else
                                    {
                                        result = paramsplitSpecialExpr[1].ToString(SymConverter.Culture);
                                    }
                                    break;

                                case "<":
                                    double val1 = Convert.ToDouble(param_value, SymConverter.Culture);
                                    double val2 = Convert.ToDouble(specialExprParamValue, SymConverter.Culture);
                                    if (val1 < val2)
                                    {
                                        result = paramsplitSpecialExpr[0].ToString(SymConverter.Culture);
                                    }
                                    else
                                    {
                                        result = paramsplitSpecialExpr[1].ToString(SymConverter.Culture);
                                    }
                                    break;

                                case ">=":
                                    if (Convert.ToDouble(param_value, SymConverter.Culture) >= Convert.ToDouble(specialExprParamValue, SymConverter.Culture))
                                        result = paramsplitSpecialExpr[0].ToString(SymConverter.Culture);
                                    else
                                        result = paramsplitSpecialExpr[1].ToString(SymConverter.Culture);
                                    break;

                                case "<=":
                                    if (Convert.ToDouble(param_value, SymConverter.Culture) <= Convert.ToDouble(specialExprParamValue, SymConverter.Culture))
                                        result = paramsplitSpecialExpr[0].ToString(SymConverter.Culture);
                                    else
                                        result = paramsplitSpecialExpr[1].ToString(SymConverter.Culture);
                                    break;

                                case "=":
                                    // Equality is an exact string comparison, not a numeric one.
                                    // "10.0" does not equal "10", and param_value is not trimmed
                                    // while the literal is.
                                    if (param_value == specialExprParamValue)
                                    {
                                        result = paramsplitSpecialExpr[0].ToString(SymConverter.Culture);
                                    }
                                    else
                                    {
                                        result = paramsplitSpecialExpr[1].ToString(SymConverter.Culture);
                                    }
                                    break;

                                default:
                                    break;
                            }
                        }
                        catch (Exception ex)
                        {
                            Valnoria.Utils.MessageLogger.Logger.LogMessage(typeof(RunController), "Calculate :" + ex.Message);
                        }
                        // Once the left side names a known parameter, this result is returned even
                        // when null. CalculateFunctionsExpression is not tried.
                        return result;
                    }
                }
            }

            return CalculateFunctionsExpression(formula, hstFormulaParams);
        }
	}
}
