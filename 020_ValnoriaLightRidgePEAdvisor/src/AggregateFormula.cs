using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Resources;

namespace Valnoria.LightRidge.PEAdvisor
{
    /// <summary>
    /// Reads the application object and model collections once at construction, then serves any
    /// number of CreateAggregatesFormulaExpression calls. SiteComponents is emptied at the end of
    /// each call.
    /// </summary>
    public class AggregateFormula
    {
        /// <summary>
        /// Backs PropValExists. It is set to true only after a weighted-average simple property has
        /// been evaluated, and to false when a build finds no parameters in any mode.
        /// </summary>
        private bool propValExists;
        /// <summary>
        /// Application object taken from the AppDomain data slot in the constructor. Its
        /// DBManagerObj loads the generic formulas and batch-deletes formula parameters.
        /// </summary>
        private BELLATORApp _app;
        /// <summary>
        /// Recreated on every CreateGroupedFormula call and returned from it, mapping a grouped
        /// value ID to that formula's parameter list.
        /// </summary>
        Hashtable FormulaParamsForGrpProp;
        Hashtable SiteComponentProperties = new Hashtable();
        /// <summary>
        /// Maps equipment ID to site component for every leaf member found by
        /// GetSiteComponentsForAggregates, including leaves under nested aggregates. Both
        /// generators read it, and CreateAggregatesFormulaExpression empties it at the end.
        /// </summary>
        Hashtable SiteComponents = new Hashtable();
        /// <summary>
        /// Set to true by CreateAggregatesFormulaExpression when no mode produced any parameter for
        /// the property. It is public so the caller can check it after the call.
        /// </summary>
        public bool HasFormulaFailed =false;
        BELLATORFormulas _bellatorFormulas = null;
        BELLATORAggregatePropertyValues _objAggregatePropertyValues = null;
        /// <summary>
        /// Generic aggregate formulas loaded in the constructor. CreateAggregatesFormulaExpression
        /// narrows them with ItemFilter to one formula ID, and the generators then read the
        /// aggregate name from index 0.
        /// </summary>
        BELLATORGenericFormulas _genericFormulas = new BELLATORGenericFormulas();
         BELLATORModes _bellatorModes = null;

        /// <summary>
        /// Maps mode ID to the simple property's parameter list for that mode. It gains one entry
        /// per mode during a build and must be cleared before the next build, because a second Add
        /// with the same mode ID throws.
        /// </summary>
        Hashtable FormulaParamsForSimpleProp = new Hashtable();
        /// <summary>
        /// Expression table for the simple property. Each non-weighted mode call rebuilds it from
        /// every mode gathered so far, so the table left after the last mode covers all of them.
        /// </summary>
        Hashtable FormulaExp = new Hashtable();
        /// <summary>
        /// Requires an application object stored under AppObject in the current AppDomain. The
        /// constructor loads the generic formulas through DBManagerObj with an empty filter string.
        /// </summary>
        public AggregateFormula()
        {
            // The as cast gives null when the slot is empty or holds another type, and the load at
            // the end of the constructor then throws on the null _app.
            _app = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
            _bellatorModes = BELLATORModel.ProjectModes;
            _objAggregatePropertyValues = BELLATORModel.AggregatePropertyValuesObj;
            _genericFormulas = new BELLATORGenericFormulas();
            _app.DBManagerObj.PopulateCollection(_genericFormulas, "", false);
        }

        /// <summary>
        /// Reports whether the last weighted-average build wrote a property value. The field
        /// comment says when it changes.
        /// </summary>
        public bool PropValExists
        {

            get { return propValExists; }
            set { propValExists = value; }
        }

        /// <summary>
        /// Returns the live SiteComponents table, not a copy. It is filled by
        /// GetSiteComponentsForAggregates and emptied at the end of
        /// CreateAggregatesFormulaExpression, so after that call it reads as empty.
        /// </summary>
        public Hashtable AggregateSiteComponents
        {
            get { return SiteComponents; }
        }

        /// <summary>
        /// Maps mode ID "1" to priority 2, "2" to 3 and "3" to 4, so mode "2" gives Priority 3. Any
        /// other mode ID leaves the formula's priority as it was.
        /// </summary>
        private void AssignPriorityToFormula(BELLATORFormula bellatorFormula, string modeID)
        {
            if (modeID == "1")
            {
                bellatorFormula.Priority = 2;
            }

            if(modeID == "2")
            {
                bellatorFormula.Priority = 3;
            }
            if(modeID == "3")
            {
                bellatorFormula.Priority = 4;
            }
        }


        /// <summary>
        /// 
        /// This method is used to generate the formula for the ungrouped or Simple Properties
        /// This method will go through the site components and assign the source component object ID
        /// to the parameter for the formula in case of "Formula" type of formula
        /// or else will evaluate the result 
        /// the formula and expression will be stored in a arraylist and passed on to evaluatsFormula method
        /// to evaluate the expression and store the result in the database
        /// </summary>
        /// <param name="objAggregateProperty"></param>
        /// <param name="sModeID"></param>
        /// <param name="sModeName"></param>
        /// <param name="bOverwriteExisting"></param>
        /// <param name="formulaParamsToDelete"></param>
        /// <param name="nParam"></param>
        /// <returns></returns>
        private Hashtable GenerateSimpleFormulaForProperty(BELLATORAggregateProperty objAggregateProperty, string sModeID, string sModeName, bool bOverwriteExisting, BELLATORFormulaParams formulaParamsToDelete, int nParam)
        {
            string sAggPropName = "";
            string sFormulaID = "";
            string sMasterProp = "";
            string sExpression = "";
            BELLATORFormulaParam param = null;
            BELLATORFormulaParams formulaParams = new BELLATORFormulaParams();
            BELLATORFormula bellatorFormula = null;

            // aggPropVal is the value for this mode. If it is null, nothing is built and the
            // table gathered so far for the formula type is returned as it stands.
            BELLATORAggregatePropertyValue aggPropVal = objAggregateProperty.GetValueObjectForPropertyMode(sModeID);
            // A missing name or ID becomes an empty string rather than null, so the name building
            // and lookups below always get text.
            sAggPropName = (objAggregateProperty.Name == null ? "" : objAggregateProperty.Name.ToString(SymConverter.Culture));
            // Index 0 is the generic formula picked by the ItemFilter that
            // CreateAggregatesFormulaExpression sets before calling here. Its Expression is the
            // aggregate name, such as SUM or WEIGHTED-AVERAGE.
            sExpression = _genericFormulas[0].Expression == null ? "" : _genericFormulas[0].Expression.ToString(SymConverter.Culture);
            sMasterProp = objAggregateProperty.MasterPropertyID == null ? "" : objAggregateProperty.MasterPropertyID.ToString(SymConverter.Culture);

            if (aggPropVal != null)
            {
                string sArrAggFormulaID = aggPropVal.FormulaID == null ? "" : aggPropVal.FormulaID.ToString(SymConverter.Culture); ;
                // An existing formula is reused only when the value already has a formula ID and
                // the caller asked to overwrite. In every other case a fresh formula is created,
                // even when the value already points at one.
                if (sArrAggFormulaID != "" && bOverwriteExisting == true)
                {
                    // If the ID no longer resolves, bellatorFormula stays null, nothing is built
                    // for this mode, and control falls through to the final return.
                    bellatorFormula = BELLATORModel.FormulasObj.GetFormulaObjFromID(sArrAggFormulaID);
                    if (bellatorFormula != null)
                    {
                        bellatorFormula.Expression = "";
                        // The expression is blanked, and the old parameters go onto the caller's
                        // delete list and are then taken off the formula, so the formula is
                        // rebuilt from nothing below.
                        formulaParams = bellatorFormula.Params;

                        foreach (BELLATORFormulaParam formParam in formulaParams)
                        {
                            formulaParamsToDelete.Add(formParam);
                        }
                        // This loop walks the whole delete list, which can also hold parameters
                        // gathered for earlier modes in the same build.
                        foreach (BELLATORFormulaParam formParam in formulaParamsToDelete)
                        {
                            bellatorFormula.Params.Remove(formParam);
                        }

                    }
                }
                else
                {
                    // A new formula has no parameters yet, so only the parameters found below end
                    // up on it.
                    bellatorFormula = new BELLATORFormula();
                }

                if (bellatorFormula != null)
                {
                    // For example, property Pressure in mode Peak gives the name
                    // Pressure[A][Peak].
                    bellatorFormula.FormulaName = sAggPropName + "[A][" + sModeName + "]";
                    bellatorFormula.FormulaDescription = "Auto Generated";
                    bellatorFormula.PostCalc = true;
                    bellatorFormula.IsFormula = true;
                    // Priority follows the mode ID; see AssignPriorityToFormula.
                    AssignPriorityToFormula(bellatorFormula, sModeID);


                    // The Contains check stops a reused formula, which is already in the model
                    // collection, from being added a second time.
                    if (!BELLATORModel.FormulasObj.Contains(bellatorFormula))
                    BELLATORModel.FormulasObj.Add(bellatorFormula);

                   

                    // Links the value to its formula object before evaluation.
                    // EvaluteFormulaForSimpleProp later also writes the formula's ID onto the
                    // value.
                    aggPropVal.FormulaObj = bellatorFormula;
                    IEnumerator comps1 = SiteComponents.Keys.GetEnumerator();

            

                    // Only the aggregate's direct members are visited here. A leaf is looked up in
                    // SiteComponents, and a nested aggregate contributes its own aggregate
                    // property value rather than its leaves.
                    BELLATORAggregateEquipments procAggregateEquips =
                        BELLATORModel.AggregateEquipmentsObj.GetAggregateEquipsFromParentAggregateID(objAggregateProperty.AggregateID);

                    foreach (BELLATORAggregateEquipment aggEquip in procAggregateEquips)
                    {

                        // A non-empty EquipmentID marks a leaf member. An empty one means the
                        // member is a child aggregate, handled in the else branch.
                        if (!string.IsNullOrEmpty(aggEquip.EquipmentID))
                        {
                            BELLATORSiteComponent si = SiteComponents[aggEquip.EquipmentID] as BELLATORSiteComponent;
                            // The lookup runs only when si is set; otherwise siteCompProperties
                            // stays null.
                            BELLATORSiteComponentProperties siteCompProperties = si == null ? null : BELLATORModel.SiteComponentPropertiesObj.GetSiteComponentPropertiesByComponentID(si.SiteComponentID);

                            // A member that is missing from SiteComponents or has no properties
                            // adds no parameter.
                            if ((si != null) && (siteCompProperties.Count > 0))
                            {
                                // The member's property is matched on the aggregate property's
                                // master property ID, so every member contributes the same kind of
                                // property.
                                BELLATORSiteComponentProperty siteCompProperty = siteCompProperties.GetSiteCompPropFromMasterPropertyID(si.SiteComponentID,
                                                                                                                                  sMasterProp);
                                if (siteCompProperty != null)
                                {
                                    // Only members that have a value for this mode add a
                                    // parameter. A member with no value for the mode is left out
                                    // of that mode's formula.
                                    BELLATORSiteComponentPropertyValue siteCompPropertyValue = siteCompProperty.GetValueObjectForPropertyMode(sModeID);

                                    if (siteCompPropertyValue != null)
                                    {
                                        param = new BELLATORFormulaParam();
                                        param.FormulaID = bellatorFormula.ID;
                                        // Parameter names are letters taken from the character
                                        // code: nParam 65 gives A and 66 gives B, so the third
                                        // member found in a mode is C. nParam is a local int, so
                                        // the lettering restarts with each call, that is with each
                                        // mode.
                                        param.ParamName = Convert.ToChar(nParam, SymConverter.Culture).ToString(SymConverter.Culture);
                                        // ParamPath and SourceOBJID both carry the site component
                                        // property ID.
                                        param.ParamPath = @"Aggregates\" +siteCompProperty.ID.ToString(SymConverter.Culture);
                                        param.SourceOBJID = siteCompProperty.ID.ToString(SymConverter.Culture);
                                        param.SourceCollectioName = siteCompPropertyValue.TypeOfObject.ToString();
                                        // The member's value for this mode becomes the parameter's
                                        // CurrentValue.
                                        param.CurrentValue = siteCompPropertyValue.PropertyValue;
                                        param.PropertyName = siteCompProperty.Name;
                                        param.ModeID = sModeID;
                                        param.ModeName = sModeName;
                                        param.UOM = siteCompProperty.UOM;
                                        nParam++;

                                       
                                        formulaParams.Add(param);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // A child aggregate's property is found by the same master property
                            // ID, so its own aggregated result for this mode becomes one
                            // parameter.
                            BELLATORAggregate aggregate = BELLATORModel.AggregatesObj.GetAggregateFromID(aggEquip.ChildAggregateID);
                            BELLATORAggregateProperty aggregateProperty = BELLATORModel.AggregatePropertiesObj.GetAggregatePropFromMasterPropertyID(aggregate.AggregateID, sMasterProp);
                            if (aggregateProperty != null)
                            {
                                // The value is picked by mode and by the child aggregate
                                // property's ID. If there is none, the child adds nothing.
                                BELLATORAggregatePropertyValue aggregatePropertyValue = aggregateProperty.Values.GetAggregateValueObjectForPropertyMode(sModeID, aggregateProperty.ID);
                                if (aggregatePropertyValue != null)
                                {
                                    param = new BELLATORFormulaParam();
                                    param.FormulaID = bellatorFormula.ID;
                                    param.ParamName = Convert.ToChar(nParam, SymConverter.Culture).ToString(SymConverter.Culture);
                                    param.ParamPath = @"Aggregates\" + aggregateProperty.ID.ToString(SymConverter.Culture);
                                    param.SourceOBJID = aggregateProperty.ID.ToString(SymConverter.Culture);
                                    param.SourceCollectioName = aggregatePropertyValue.TypeOfObject.ToString();
                                    param.CurrentValue = aggregatePropertyValue.PropertyValue;
                                    param.PropertyName = aggregateProperty.Name;
                                    param.ModeID = sModeID;
                                    param.ModeName = sModeName;
                                    param.UOM = aggregateProperty.UOM;
                                    // The letter advances only when a parameter is actually added,
                                    // so skipped members leave no gaps: A, B, C.
                                    nParam++;


                                    formulaParams.Add(param);
                                }

                            }
                        }
                    }


                    // For every aggregate except WEIGHTED-AVERAGE, the expression table is built
                    // here, mode by mode. WEIGHTED-AVERAGE only collects parameters, and
                    // CreateAggregatesFormulaExpression builds its expression once all modes are
                    // in.
                    if (sExpression != "WEIGHTED-AVERAGE")
                    {
                        if (formulaParams.Count > 0)
                        {
                            // The formula takes the new parameter list only when at least one
                            // parameter was found. Otherwise it keeps whatever list it had.
                            bellatorFormula.Params = formulaParams;

                            // Keyed by mode ID. Hashtable.Add throws if this mode was already
                            // added, which is why CreateAggregatesFormulaExpression clears the
                            // table after evaluating.
                            FormulaParamsForSimpleProp.Add(sModeID, formulaParams);

                            FormulaExpression objFormulaExpression1 = new FormulaExpression(formulaParams);
                            // getFormulaString gets the whole mode table, not just this mode's
                            // parameters. FormulaExp is therefore rebuilt over every mode gathered
                            // so far and replaces the previous table.
                            FormulaExp = getFormulaString(objFormulaExpression1, sExpression, FormulaParamsForSimpleProp, objAggregateProperty);
                        }

                        // When no parameters were found, the previous FormulaExp comes back
                        // unchanged, and it may be empty.
                        return FormulaExp;
                    }

                    else
                    {
                        if (formulaParams.Count > 0)
                        {
                            bellatorFormula.Params = formulaParams;

                            FormulaParamsForSimpleProp.Add(sModeID, formulaParams);
                        }

                        // Returns the shared mode table. The caller keeps only the latest return,
                        // which by then holds every mode that had parameters.
                        return FormulaParamsForSimpleProp;
                    }

                    

                    


                }
            }

            // Reached when the value or the reused formula is missing. The same shared table is
            // returned as in the branches above, so modes gathered earlier are kept.
            return sExpression != "WEIGHTED-AVERAGE" ? FormulaExp : FormulaParamsForSimpleProp;
        }



        /// <summary>
        /// this method will evaluate the expression for ungrouped or non qualifier/lookup properties
        /// evaluates the expression by calling the formulaEvlvalutor method and store it in property value 
        /// after storing it will postcalc on the formula to derive the final results
        /// </summary>
        /// <param name="objAggProperty"></param>
        /// <param name="Formulas"></param>
        private void EvaluteFormulaForSimpleProp(BELLATORAggregateProperty objAggProperty, Hashtable Formulas)
        {
            // Each entry is keyed by mode ID and holds a FormulaExpressionObjects with the
            // expression text, the IsFormula flag and the parameters.
            IEnumerator mode = Formulas.GetEnumerator();
            while (mode.MoveNext())
            {
                DictionaryEntry modeIDPropFormulaParams = ((DictionaryEntry)(mode.Current));
                string modeID = modeIDPropFormulaParams.Key.ToString();
                // The property value is looked up again by mode ID, so the result goes to the same
                // value the generator linked.
                BELLATORAggregatePropertyValue aggPropVal = objAggProperty.GetValueObjectForPropertyMode(modeID);
                FormulaExpressionObjects objFormulaExpressionObjects = modeIDPropFormulaParams.Value as FormulaExpressionObjects;
                BELLATORFormulaParams formulaParams = objFormulaExpressionObjects.Params;
                
                // The formula is found through the first parameter's FormulaID, so each entry
                // needs at least one parameter. The generators only store parameter lists that
                // have one.
                BELLATORFormulaParam param1 = formulaParams[0];
                string expression = objFormulaExpressionObjects.FormulaExpression;
                BELLATORFormula formula = BELLATORModel.FormulasObj.GetFormulaObjFromID(param1.FormulaID);
                if (formula != null)
                {
                    // A formula whose parameter list is empty is skipped, and the property value
                    // keeps its old content.
                    if (formula.Params.Count > 0)
                    {
                        if (aggPropVal != null)
                        {
                            string aggPropValID = aggPropVal.ID == null ? "" : aggPropVal.ID.ToString(SymConverter.Culture);
                            string aggPropID = aggPropVal.AggregateID == null ? "" : aggPropVal.AggregateID.ToString(SymConverter.Culture);
                            // Writing FormulaID ties the property value to the formula by ID as
                            // well as by object.
                            aggPropVal.FormulaID = formula.ID;
                            formula.SourceCollectionName = aggPropVal.TypeOfObject.ToString();
                            // The static BELLATORFormulaDataStore context is set just before
                            // evaluation. It tells the evaluator which object, property and mode
                            // the result belongs to.
                            BELLATORFormulaDataStore.SourceCollectionName = aggPropVal.TypeOfObject.ToString();
                            BELLATORFormulaDataStore.ObjectSource = typeof(BELLATORAggregatePropertyValue).ToString();
                            BELLATORFormulaDataStore.SourceObjectID = aggPropValID;
                            BELLATORFormulaDataStore.SourcePropertyID = aggPropID;
                            BELLATORFormulaDataStore.ModeID = modeID;
                            
                            // The formula records the same source value, aggregate and mode as the
                            // data store context.
                            formula.SourceObjectID = aggPropValID;
                            formula.SourcePropertyID = aggPropID;
                            formula.ModeID = modeID;
                            formula.IsFormula = objFormulaExpressionObjects.IsFormula;
                            FormulaExpression objFormulaExpression = new FormulaExpression(formulaParams);
                            // For a formula, the expression text is kept on it and the evaluated
                            // result becomes the property value. Otherwise the evaluator's output
                            // is stored as the formula's Expression, and the property value is
                            // left as it was.
                            if (formula.IsFormula)
                            {
                                formula.Expression = objFormulaExpressionObjects.FormulaExpression;
                                aggPropVal.PropertyValue = objFormulaExpression.EvaluateFormula(objFormulaExpressionObjects.FormulaExpression, formula.Params,formula);
                            }
                            else
                                formula.Expression = objFormulaExpression.EvaluateFormula(objFormulaExpressionObjects.FormulaExpression, formula.Params,formula);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// this method will evaluate the expression for ungrouped or qualifier/lookup properties
        /// evaluates the expression by calling the formulaEvlvalutor method and store it in property value 
        /// after storing it will postcalc on the formula to derive the final results
        /// </summary>
        /// <param name="objAggProperty"></param>
        /// <param name="Formulas"></param>
        private void EvaluteFormulaForGroupProp(BELLATORAggregateProperty objAggProperty, ArrayList Formulas)
        {
            // Each item is a FormulaExpressionObjects built by the grouped getFormulaString. It
            // carries the grouped property ID and the grouped value ID next to its parameters.
            for (int i = 0; i < Formulas.Count; ++i)
            {

                FormulaExpressionObjects objFormulaExpressionObjects = Formulas[i] as FormulaExpressionObjects;
                BELLATORFormulaParams formulaParams = objFormulaExpressionObjects.Params;

                string groupPropValID = objFormulaExpressionObjects.AggregateGroupPropValueID;
                string groupPropID = objFormulaExpressionObjects.AggregateGroupPropID;

                // The grouped value is found by AggregateGroupPropValueID, the key
                // CreateGroupedFormula stored the parameters under. If no value is found, the item
                // is skipped.
                BELLATORAggregateGroupedPropertyValue grpPropVal = BELLATORModel.AggregateGroupedPropertyValuesObj.GetAggregateGroupedPropertyValueFromID(groupPropValID);

                BELLATORFormulaParam param1 = formulaParams[0];
                string expression = objFormulaExpressionObjects.FormulaExpression;
                // As in the simple path, the formula comes from the first parameter's FormulaID.
                BELLATORFormula formula = BELLATORModel.FormulasObj.GetFormulaObjFromID(param1.FormulaID);
                if (formula != null)
                {
                    if (formula.Params.Count > 0)
                    {
                        if (grpPropVal != null)
                        {
                            grpPropVal.FormulaID = formula.ID;
                            formula.SourceCollectionName = grpPropVal.TypeOfObject.ToString();
                            BELLATORFormulaDataStore.SourceCollectionName = grpPropVal.TypeOfObject.ToString();
                            BELLATORFormulaDataStore.SourceObjectID = grpPropVal.AggregateGroupedPropertyValueID;
                            BELLATORFormulaDataStore.SourcePropertyID = groupPropID;
                            // The context takes the mode from the first parameter, while the
                            // formula's ModeID below comes from the grouped value itself.
                            BELLATORFormulaDataStore.ModeID = param1.ModeID;
                            // Unlike the simple path, the lookup property and qualifier IDs of the
                            // grouped value are also put in the context.
                            BELLATORFormulaDataStore.SourceLookupPropertyID = grpPropVal.LookUpPropertiesID;
                            BELLATORFormulaDataStore.SourceLookupQualifierID = grpPropVal.LookUpQualifierID;
                            BELLATORFormulaDataStore.ObjectSource = typeof(BELLATORAggregateGroupedPropertyValue).ToString();
                            formula.SourceObjectID = grpPropVal.AggregateGroupedPropertyValueID;
                            formula.SourcePropertyID = BELLATORFormulaDataStore.SourcePropertyID;
                            formula.ModeID = grpPropVal.ModeID;
                            formula.IsFormula = objFormulaExpressionObjects.IsFormula;
                            FormulaExpression objFormulaExpression = new FormulaExpression(formulaParams);
                            // IsFormula decides whether the result goes into the grouped value or
                            // into the formula's Expression.
                            if (formula.IsFormula)
                            {
                                formula.Expression = objFormulaExpressionObjects.FormulaExpression;
                                grpPropVal.PropertyValue = objFormulaExpression.EvaluateFormula(objFormulaExpressionObjects.FormulaExpression, formula.Params,formula);
                            }
                            else
                            {
                                formula.Expression = objFormulaExpression.EvaluateFormula(objFormulaExpressionObjects.FormulaExpression, formula.Params,formula);
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// this method will generate the expression for a grp property
        /// the expression generation will be the same for all the modes, sets the modeid and modename 
        /// in the params for highlighting…
        /// remove the params first, then use the modeId to create the param(s)…
        /// </summary>
        /// <param name="objAggregateProperty"></param>
        /// <param name="sModeID"></param>
        /// <param name="sModeName"></param>
        /// <param name="bOverwriteExisting"></param>
        /// <param name="formulaParamsToDelete"></param>
        /// <param name="nParam"></param>
        /// <returns></returns>
        private Hashtable GenerateGroupedFormulaForProperty(BELLATORAggregateProperty objAggregateProperty, string sModeID, string sModeName, string sType, bool bOverwriteExisting, BELLATORFormulaParams formulaParamsToDelete, int nParam)
        {
            string sAggPropName = "";
            string sExpression = "";
            string sMasterProp = "";
            // Maps each grouped property ID to a table of grouped value ID to parameter list.
            Hashtable arParamsForFormula = new Hashtable();
            BELLATORAggregateGroupedPropertyValue aggGroupedPropVal = null;
            // The grouped properties are looked up by the aggregate property's own ID. If there
            // are none, an empty table is returned.
            BELLATORAggregateGroupedProperties objPropGroups = BELLATORModel.AggregateGroupedPropertiesObj.GetAggregateGroupPropFromSiteCompPropID(objAggregateProperty.ID);

            foreach (BELLATORAggregateGroupedProperty objAggregatedGroupProp in objPropGroups)
            {

                // The name is rebuilt from the property name on each pass, so attribute suffixes
                // don't pile up. For example, Pressure with attribute Inlet gives Pressure[Inlet].
                sAggPropName = (objAggregateProperty.Name == null ? "" : objAggregateProperty.Name.ToString(SymConverter.Culture));
                string strPropName = objAggregatedGroupProp.AttributeName == null ? "" : objAggregatedGroupProp.AttributeName.ToString(SymConverter.Culture);
                sAggPropName = sAggPropName + "[" + strPropName + "]";
                sExpression = _genericFormulas[0].Expression == null ? "" : _genericFormulas[0].Expression.ToString(SymConverter.Culture); ;
                sMasterProp = objAggregateProperty.MasterPropertyID == null ? "" : objAggregateProperty.MasterPropertyID.ToString(SymConverter.Culture);
                // Whether the property type has lookup qualifiers decides the shape: with none
                // there is one data-array formula per grouped property, otherwise one formula per
                // qualifier.
                BELLATORLookUpQualifiers objLkupQuals = BELLATORModel.LookUpQualifiers.getLookUpQualifiersForPropType(sType);
                string sGrpPropID = objAggregatedGroupProp.AggregateGroupedPropertyID;

                if (objLkupQuals.Count == 0)
                {
                    // Continuing the example, this gives Pressure[Inlet][DataArray], and
                    // CreateGroupedFormula then appends [A][mode name].
                    sAggPropName = sAggPropName + "[DataArray]";
                    // The grouped value for this mode. If none exists, CreateGroupedFormula still
                    // creates a formula but returns no parameters for it.
                    aggGroupedPropVal = BELLATORModel.AggregateGroupedPropertyValuesObj.GetGroupedValuesFromGroupPropID(sGrpPropID).GetAggregateGroupedPropertyValueObjectForMode(sModeID);
                    Hashtable Params = new Hashtable();

                    // nParam is passed unchanged to each call, so every grouped formula names its
                    // parameters from the same starting letter.
                    Params = CreateGroupedFormula(sGrpPropID, sAggPropName, sMasterProp, sExpression, aggGroupedPropVal, null, null, sModeID, nParam, bOverwriteExisting, formulaParamsToDelete);

                   
                    // Both branches store the returned parameters in the result, keyed by the
                    // grouped property ID.
                    arParamsForFormula.Add(objAggregatedGroupProp.AggregateGroupedPropertyID, Params);
                }

                else
                {
                    sAggPropName = sAggPropName + "[Grouped]";
                    IEnumerator lookupQualifier = objLkupQuals.GetEnumerator();
                    Hashtable qualifierParams = new Hashtable();
                    while (lookupQualifier.MoveNext())
                    {
                        BELLATORLookUpQualifier lookUpQualifier = (BELLATORLookUpQualifier)lookupQualifier.Current;
                        string sLkupQualID = lookUpQualifier.LookUpQualifierID;
                        // The values are narrowed to this grouped property, then to this
                        // qualifier, then to this mode.
                        aggGroupedPropVal = BELLATORModel.AggregateGroupedPropertyValuesObj.GetGroupedValuesFromGroupPropID(sGrpPropID).GetGroupedValuesFromLkupQualID(sLkupQualID).GetAggregateGroupedPropertyValueObjectForMode(sModeID);
                        foreach (DictionaryEntry entry in CreateGroupedFormula(sGrpPropID, sAggPropName, sMasterProp, sExpression, aggGroupedPropVal, lookUpQualifier, objLkupQuals, sModeID, nParam, bOverwriteExisting, formulaParamsToDelete))
                            qualifierParams[entry.Key] = entry.Value;
                    }
                    arParamsForFormula.Add(sGrpPropID, qualifierParams);
                }

            }
            // The caller stores this table under the mode ID, which gives the three-level table
            // the grouped getFormulaString walks.
            return arParamsForFormula;
            
        }


        /// <summary>
        /// this method will create the grp formula for the grp property and the lookupqualifier(if exist) along with the different modes.
        /// it will call the createformulaparam to create the formula and add it to the collection
        /// </summary>
        /// <param name="sGrpPropID">groupproperty id</param>
        /// <param name="sPropName"> agg property name</param>
        /// <param name="sMasterProperty">mastePropertyid</param>
        /// <param name="sFormulaExpression">formula name</param>
        /// <param name="objAggPropVal">group propval  object</param>
        /// <param name="objLkupQual">lkupqualifier</param>
        /// <param name="objLkupQuals"> lookupqualifier collection</param>
        /// <param name="sModeID">modeid</param>
        /// <param name="nParam">number of params</param>
        /// <param name="bOverwriteExisting">overwriter the existing</param>
        /// <param name="formulaParamsToDelete">formulaparams</param>
        /// <returns></returns>

        public Hashtable CreateGroupedFormula(string sGrpPropID, string sPropName, string sMasterProperty, string sFormulaExpression, BELLATORAggregateGroupedPropertyValue objAggPropVal,
                                                            BELLATORLookUpQualifier objLkupQual, BELLATORLookUpQualifiers objLkupQuals, string sModeID, int nParam, bool bOverwriteExisting, BELLATORFormulaParams formulaParamsToDelete)
        {
            string sArrAggFormulaID = "";
            BELLATORFormulaParams formulaParams = new BELLATORFormulaParams();

            // With a qualifier, its name is appended. For example, Pressure[Inlet][Grouped] with
            // qualifier Max becomes Pressure[Inlet][Grouped][Max].
            if (objLkupQual != null)
            {
                sPropName = sPropName + "[" + BELLATORModel.Qualifiers.getQualifierObjectForQualifierID(objLkupQual.QualifierID).Name + "]";
            }

            BELLATORFormula bellatorFormula;

            // The reuse rule is the same as in the simple path, except that a missing grouped
            // value still gets a new formula here.
            if (objAggPropVal != null)
            {
                sArrAggFormulaID = objAggPropVal.FormulaID == null ? "" : objAggPropVal.FormulaID.ToString(SymConverter.Culture);
                if (sArrAggFormulaID != "" && bOverwriteExisting == true)
                {
                    bellatorFormula = BELLATORModel.FormulasObj.GetFormulaObjFromID(sArrAggFormulaID);
                    if (bellatorFormula != null)
                    {
                        bellatorFormula.Expression = "";
                        // The old parameters go onto the caller's delete list and are taken off
                        // the reused formula, so only the parameters found below remain.
                        formulaParams = bellatorFormula.Params;
                        foreach (BELLATORFormulaParam formParam in formulaParams)
                        {
                            formulaParamsToDelete.Add(formParam);
                        }
                        foreach (BELLATORFormulaParam formParam in formulaParamsToDelete)
                        {
                            bellatorFormula.Params.Remove(formParam);
                        }
                    }
                }
                else
                    bellatorFormula = new BELLATORFormula();
            }
            else
                bellatorFormula = new BELLATORFormula();

            // The mode name is read here from BELLATORModel.Modes, not from the caller.
            bellatorFormula.FormulaName = sPropName + "[A][" + BELLATORModel.Modes.GetModeByID(sModeID).ModeName + "]";
            bellatorFormula.FormulaDescription = "Auto Generated";
            // The formula starts as not a formula. EvaluteFormulaForGroupProp later replaces
            // IsFormula with the flag from the built expression.
            bellatorFormula.IsFormula = false;
            AssignPriorityToFormula(bellatorFormula, sModeID);

            // This adds the formula to the model unless it was reused from the model.
            if (!BELLATORModel.FormulasObj.Contains(bellatorFormula))
            BELLATORModel.FormulasObj.Add(bellatorFormula);

            // With no grouped value, the formula is created and registered but linked to no value.
            if (objAggPropVal != null)
            objAggPropVal.FormulaObj = bellatorFormula;
            bellatorFormula.PostCalc = true;

            // Unlike the simple path, this walks every leaf in SiteComponents, including leaves
            // reached through nested aggregates.
            IEnumerator comps1 = SiteComponents.Keys.GetEnumerator();

            while (comps1.MoveNext())
            {
                string comp1 = comps1.Current.ToString();
                BELLATORSiteComponent si = SiteComponents[comp1] as BELLATORSiteComponent;
                // Properties are fetched by the table key, which is the equipment ID stored by
                // GetSiteComponentsForAggregates.
                BELLATORSiteComponentProperties siteCompProperties = BELLATORModel.SiteComponentPropertiesObj.GetSiteComponentPropertiesByComponentID(comp1);

                // A component with a null entry in the table, or with no properties, is skipped.
                if ((si != null) && (siteCompProperties.Count > 0))
                {
                    {
                        BELLATORSiteComponentProperty siteCompProperty = siteCompProperties.GetSiteCompPropFromMasterPropertyID(comp1,
                                                                                                                    sMasterProperty);

                        if (siteCompProperty != null)
                        {
                            BELLATORSiteComponentGroupProperties siteCompGroupProperties1 =
                                BELLATORModel.SiteComponentGroupPropertiesObj.
                                    GetSiteCompGroupPropFromSiteCompPropID(siteCompProperty.ID);
                            IEnumerator siteGrpProperties = siteCompGroupProperties1.GetEnumerator();
                            while (siteGrpProperties.MoveNext())
                            {
                                BELLATORSiteComponentGroupProperty siteCompGroupProperty =
                                    ((BELLATORSiteComponentGroupProperty) (siteGrpProperties.Current));
                                // Only group properties with the same lookup property as the
                                // aggregate grouped property contribute.
                                if (siteCompGroupProperty.LookUpPropertiesID == BELLATORModel.AggregateGroupedPropertiesObj.GetAggregateGroupPropFromID(sGrpPropID).LookUpPropertiesID)
                                {

                                    // The qualifier values are gathered into a typed collection so
                                    // that its mode and qualifier filters can be used on them.
                                    BELLATORSiteGroupPropertyQualifierValues siteGrpPropQualValues = new BELLATORSiteGroupPropertyQualifierValues();

                                    List<IPropertyValue> source = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetGroupQualifierValuesFromGroupPropID(siteCompGroupProperty.GroupPropertyID);

                                    foreach (IPropertyValue iPropVal in source)
                                    {
                                        siteGrpPropQualValues.Add(iPropVal);
                                    }

                                    // A null qualifier collection marks the data-array case, where
                                    // the value is picked by mode alone.
                                    if (objLkupQuals == null)
                                    {
                                        
                                        BELLATORSiteGroupPropertyQualifierValue sitePropQualValue = siteGrpPropQualValues.GetQualifierValueObjectForPropertyMode(sModeID);

                                        if (sitePropQualValue != null)
                                        {
                                            CreateGroupedFormulaParams(siteCompGroupProperty, sitePropQualValue, formulaParams, bellatorFormula, sModeID, nParam, sFormulaExpression);
                                            // nParam is a local copy, so the letter advances only
                                            // within this formula: two matching components give A,
                                            // then B.
                                            nParam++;
                                        }
                                        
                                    }
                                    else
                                    {
                                        // In the qualifier case, the value must match this lookup
                                        // qualifier, the group property's lookup property and
                                        // group property ID, and then the mode.
                                        BELLATORSiteGroupPropertyQualifierValue sitePropQualValue = siteGrpPropQualValues.GetGroupQualifierValuesFromLkupQualID(objLkupQual.LookUpQualifierID).
                                            GetGroupQualifierValuesFromLkupPropIDAndGrpPropID(siteCompGroupProperty.LookUpPropertiesID,
                                            siteCompGroupProperty.GroupPropertyID).GetQualifierValueObjectForPropertyMode(sModeID);

                                        if (sitePropQualValue != null)
                                        {
                                            CreateGroupedFormulaParams(siteCompGroupProperty, sitePropQualValue, formulaParams, bellatorFormula, sModeID, nParam, sFormulaExpression);
                                            nParam++;
                                        }

                                    }
                                }


                            }
                        }

                    }
                }
            }

            // A new table is made on each call, so parameters from an earlier grouped formula are
            // never returned again.
            FormulaParamsForGrpProp = new Hashtable();
            // Both branches do the same work here. The expression for grouped properties is built
            // later by the grouped getFormulaString.
            if (sFormulaExpression != "WEIGHTED-AVERAGE")
            {
                if (formulaParams.Count > 0)
                {
                    bellatorFormula.Params = formulaParams;
                    FormulaParamsForGrpProp = new Hashtable();
                    // Keyed by the grouped value ID, which EvaluteFormulaForGroupProp later uses
                    // to find the value. Without a value, nothing is stored.
                    if (objAggPropVal != null)
                    FormulaParamsForGrpProp.Add(objAggPropVal.AggregateGroupedPropertyValueID, formulaParams);
        }
                // If no parameters were found, an empty table is returned.
                return FormulaParamsForGrpProp;
            }

            else
            {
                if (formulaParams.Count > 0)
                {
                    bellatorFormula.Params = formulaParams;
                    FormulaParamsForGrpProp = new Hashtable();
                    if (objAggPropVal != null)
                    FormulaParamsForGrpProp.Add(objAggPropVal.AggregateGroupedPropertyValueID, formulaParams);
                }
                return FormulaParamsForGrpProp;
            }

            
        }

       
        /// <summary>
        /// this method will create the formula params for the different grp properties.
        /// </summary>
        /// <param name="objSiteGrpProp"> sitecomponent group property object</param>
        /// <param name="objPropVal"> sitecomponentgroup property value object</param>
        /// <param name="_formulaParams"> formula params</param>
        /// <param name="_bellatorFormula"> lrrformula</param>
        /// <param name="sModeID"> modeid</param>
        /// <param name="nParam"> no params</param>
        /// <param name="sFormulaExpression"> formula</param>
        /// 
        public void CreateGroupedFormulaParams(BELLATORSiteComponentGroupProperty objSiteGrpProp, BELLATORSiteGroupPropertyQualifierValue objPropVal,
                                                            BELLATORFormulaParams _formulaParams, BELLATORFormula _bellatorFormula, string sModeID, int nParam, string sFormulaExpression)
            {
            // Adds nothing when the value is null. The parameter name is the letter for nParam, so
            // 65 gives A.
            if (objPropVal != null)
            {

                BELLATORFormulaParam param = new BELLATORFormulaParam();
                param.FormulaID = _bellatorFormula.ID;
                param.ParamName = Convert.ToChar(nParam, SymConverter.Culture).ToString(SymConverter.Culture);
                // The path and the source ID carry the site group property ID. The lookup property
                // and qualifier IDs below come from the value.
                param.ParamPath = @"Aggregates\" +objSiteGrpProp.GroupPropertyID.ToString(SymConverter.Culture);
                param.SourceOBJID = objSiteGrpProp.GroupPropertyID.ToString(SymConverter.Culture);
                param.SourceCollectioName = objPropVal.TypeOfObject.ToString();
                param.CurrentValue = objPropVal.PropertyValue;
                param.PropertyName = objSiteGrpProp.AttributeName;
                param.SourceLookUpPropertyID = objPropVal.LookUpPropertiesID;
                param.SourceLookUpQualifierID = objPropVal.LookUpQualifierID;
                param.ModeID = sModeID;
                // The mode name is read from BELLATORModel.Modes for each parameter rather than
                // passed in.
                param.ModeName = BELLATORModel.Modes.GetModeByID(sModeID).ModeName;
                param.UOM = objSiteGrpProp.UOM;

                // The parameter is added to the caller's list, which CreateGroupedFormula then
                // puts on the formula.
                _formulaParams.Add(param);
            }
        }


        /// <summary>
        /// this method will be taking the parameters from the aggregate formula UI and will pass to the 
        /// methods to create the formulas for the aggregates.
        /// it list out all site components in a aggregate , obtain the formula expression and params to calculate it.
        /// process the grp properties and passes it to the CreateGroupedFormulaForProperty to create a grp form expression
        /// and params,
        /// initiate the process of evaluating the formula for grp property.
        /// for ungrp or simple prop, it calls the generatesimpleformulaforproperty to crta sept formxperession and paraps
        /// and called the evaluateformulaforsimpleprop to evaluate the expression and store it in the grp prop value.
        /// </summary>

        /// <param name="sAggregateID"></param>
        /// <param name="sAggregatePropID"></param>
        /// <param name="sFormulaExpression"></param>
        /// <param name="bOverwriteExisting"></param>
        /// <returns></returns>
        public BELLATORFormulaParams CreateAggregatesFormulaExpression(string sAggregateID, string sAggregatePropID, string sFormulaExpression, bool bOverwriteExisting)
        {

            // 65 is the character code of A, so the first parameter of each formula is named A.
            int nParam = 65; // Ascii - A
            //getting the site components from the component tree and getting a list of site components

            string arraySiteComp = "";

            string strMasterProp = "";
            string sPropType = "";
            string aggComponent = "";

            Hashtable arParamsForFormulaSimpleProp = new Hashtable();
            Hashtable arParamsForFormulaGroupProp = new Hashtable();

            // Gathers every parameter removed from reused formulas during this build. It is
            // returned to the caller on every path, and it is empty if nothing was reused.
            BELLATORFormulaParams formulaParamsDelete = new BELLATORFormulaParams();
            
            BELLATORAggregate objAggregate = BELLATORModel.AggregatesObj.GetAggregateFromID(sAggregateID);

            BELLATORAggregates objAggregates = BELLATORModel.AggregatesObj;
            // This must run first: it fills SiteComponents, which both generators read. For an
            // aggregate without members, it deletes that aggregate's formulas and returns an empty
            // string.
            aggComponent = GetSiteComponentsForAggregates(objAggregate, objAggregates);

            // An empty string means the aggregate has no members, so no formula is built and an
            // empty delete list is returned.
            if (aggComponent != "")
            {
                BELLATORAggregateProperty objAggProperty = BELLATORModel.AggregatePropertiesObj.GetAggregatePropFromID(sAggregatePropID);

                // sFormulaExpression arrives as a generic formula ID, and single quotes are
                // doubled for the filter, so an ID O'K gives FormulaID = 'O''K'. The filter stays
                // set, so index 0 is this formula when the generators read it.
                _genericFormulas.ItemFilter = "FormulaID = '" + (sFormulaExpression ?? "").Replace("'", "''") + "'";
                // If no generic formula matches the ID, nothing is built and only SiteComponents
                // is cleared.
                if (_genericFormulas.Count != 0)
                {
                    // From here on, sFormulaExpression holds the aggregate name, such as SUM,
                    // instead of the ID.
                    sFormulaExpression = _genericFormulas[0].Expression == null ? "" : _genericFormulas[0].Expression.ToString(SymConverter.Culture);
                    string aggPropID = objAggProperty.ID == null ? "" : objAggProperty.ID.ToString(SymConverter.Culture);
                    strMasterProp = objAggProperty.MasterPropertyID == null ? "" : objAggProperty.MasterPropertyID.ToString(SymConverter.Culture);


                    foreach (BELLATORMode mode in _bellatorModes)
                    {
                        nParam = 65; //for each mode, the number of params will start from A
                        string ModeName = (mode.ModeName == null ? "" : mode.ModeName.ToString(SymConverter.Culture));

                        // The default mode gets no aggregate formula.
                        if (mode.IsDefault)
                            continue;

                            // The type comes from the same master property on every pass, so all
                            // modes of a property take the same path.
                            sPropType = BELLATORModel.MasterComponentPropertiesObj.GetMasterPropertyByID(strMasterProp).Type;

                            // 1 - Simple, 2 – lookup, 3 – qualifier
                            if (sPropType == "1")
                            {
                                // Each call returns a shared table, so the value kept after the
                                // loop covers all modes.
                                arParamsForFormulaSimpleProp = GenerateSimpleFormulaForProperty(objAggProperty, mode.ModeId, ModeName, bOverwriteExisting,
                                                                                 formulaParamsDelete, nParam);

                            }
                            else
                            {
                                Hashtable grpPropertyParams =GenerateGroupedFormulaForProperty(objAggProperty, mode.ModeId, ModeName, sPropType,
                                                                                            bOverwriteExisting, formulaParamsDelete, nParam);
                                // Grouped results are stored per mode; Add throws on a repeated
                                // mode ID.
                                arParamsForFormulaGroupProp.Add(mode.ModeId, grpPropertyParams);
                            }
                    }

                    // The simple and grouped checks exclude each other, because a property's type
                    // is the same for all modes.
                    if (arParamsForFormulaSimpleProp.Count > 0)
                    {
                        if (sFormulaExpression != "WEIGHTED-AVERAGE")
                        {
                            if (arParamsForFormulaSimpleProp.Count > 0)
                            {
                                EvaluteFormulaForSimpleProp(objAggProperty, arParamsForFormulaSimpleProp);
                                // Clearing both shared tables lets the next build add the same
                                // mode IDs again. On this path arParamsForFormulaSimpleProp is the
                                // FormulaExp table itself, so it is emptied too.
                                FormulaExp.Clear();
                                FormulaParamsForSimpleProp.Clear();
                            }

                        }

                        else
                        {
                            // For WEIGHTED-AVERAGE, the returned table maps mode ID to parameters,
                            // and the expression is built here once, over all modes.
                            FormulaExpression objFormulaExpression = new FormulaExpression(arParamsForFormulaSimpleProp);

                            FormulaExp = getFormulaString(objFormulaExpression, sFormulaExpression, arParamsForFormulaSimpleProp, objAggProperty);

                            EvaluteFormulaForSimpleProp(objAggProperty, FormulaExp);
                            // PropValExists becomes true only on this path.
                            propValExists = true;
                            FormulaExp.Clear();
                            FormulaParamsForSimpleProp.Clear();
                        }
                    }

                    else if (arParamsForFormulaGroupProp.Count > 0)
                    {

                        // The grouped table is nested by mode ID, then grouped property ID, then
                        // grouped value ID, and is flattened into one list of expressions.
                        ArrayList aryformulaTest = getFormulaString(arParamsForFormulaGroupProp, sFormulaExpression);
                        EvaluteFormulaForGroupProp(objAggProperty, aryformulaTest);

                    }

                    else
                    {
                        // No mode produced any parameter, so the build is reported as failed and
                        // the delete list is returned as it stands.
                        HasFormulaFailed = true;
                        propValExists = false;
                        SiteComponents.Clear();
                        return formulaParamsDelete;
                    }

                }
            }
            // SiteComponents is cleared so the next aggregate starts with an empty member table.
            // The early return above clears it as well.
            SiteComponents.Clear();
            return formulaParamsDelete;

        }



        /// <summary>
        /// this method will list out all the components within a aggregate, remove any existing formulas and params,
        /// if any..
        /// </summary>
        /// <param name="objAggregate"></param>
        /// <param name="objAggregates"></param>
        /// <returns></returns>
        public string GetSiteComponentsForAggregates(BELLATORAggregate objAggregate, BELLATORAggregates objAggregates)
        {
            // Builds a comma-separated list of quoted member IDs. For example, two pieces of
            // equipment E1 and E2 give 'E1','E2'. CreateAggregatesFormulaExpression only tests the
            // string for emptiness.
            string aggComponentString = "";
            string srcComponent = "";
            string srcComponentModeProperty = "";
            BELLATORAggregateEquipments procAggregateEquips = BELLATORModel.AggregateEquipmentsObj.GetAggregateEquipsFromParentAggregateID(objAggregate.AggregateID);

            // An aggregate with members contributes their IDs. One without members has its
            // formulas removed instead and adds nothing.
            if (procAggregateEquips.Count > 0)
            {
                foreach (BELLATORAggregateEquipment aggEquip in procAggregateEquips)
                {
                    srcComponent = "";
                    srcComponentModeProperty = "";
                    srcComponentModeProperty = (aggEquip.ChildAggregateID == null ? "" : aggEquip.ChildAggregateID.ToString(SymConverter.Culture));
                    // A non-empty ChildAggregateID marks a nested aggregate, which is handled by
                    // recursion.
                    if (srcComponentModeProperty != "")
                    {

                        BELLATORAggregate childAggregate = objAggregates.GetAggregateFromID(srcComponentModeProperty);

                        // The recursion adds the child's leaves to SiteComponents, and the child's
                        // whole string is wrapped in one more pair of quotes as a single item. A
                        // child without members returns an empty string, which still appends ''
                        // here, and has its own formulas deleted during the recursive call.
                        srcComponent = GetSiteComponentsForAggregates(childAggregate, objAggregates);

                        if (aggComponentString == "")
                            aggComponentString = "'" + srcComponent + "'";
                        else
                            aggComponentString = aggComponentString + ",'" + srcComponent + "'";

                        // The ItemFilter of the collection passed in is reset once the child has
                        // been handled.
                        objAggregates.ItemFilter = "";
                    }

                    else
                    {
                        srcComponent = (aggEquip.EquipmentID == null ? "" : aggEquip.EquipmentID.ToString(SymConverter.Culture));
                        if (aggComponentString == "")
                            aggComponentString = "'" + srcComponent + "'";
                        else
                            aggComponentString = aggComponentString + ",'" + srcComponent + "'";

                        // The Contains check keeps a piece of equipment that appears under several
                        // nested aggregates from being added twice, which Hashtable.Add would
                        // reject with an exception.
                        if (!SiteComponents.Contains(srcComponent))
                        SiteComponents.Add(srcComponent, BELLATORModel.SiteComponentsObj.GetSiteComponentByID(srcComponent));
                    }
                }
            }

            else //need to delete the aggregate formulas and params here
            {
                BELLATORFormulaParams formulaParams = new BELLATORFormulaParams();

                foreach (BELLATORAggregateProperty aggregatePropertyValues in objAggregate.AggregateProperties)
                {
                    foreach (BELLATORAggregatePropertyValue aggregatePropertyValue in aggregatePropertyValues.Values)
                    {
                        // Only values linked to a formula ID are touched.
                        if (!string.IsNullOrEmpty(aggregatePropertyValue.FormulaID))
                        {
                            BELLATORFormula formula = BELLATORModel.FormulasObj.GetFormulaObjFromID(aggregatePropertyValue.FormulaID);
                            if (formula != null)
                            {
                                foreach (BELLATORFormulaParam formulaParam in formula.Params)
                                {
                                    formulaParams.Add(formulaParam);
                                }
                                foreach (BELLATORFormulaParam formParam in formulaParams)
                                {
                                    formula.Params.Remove(formParam);
                                }
                                // The parameters are deleted from the database in one batch, and
                                // the formula is then removed from the model collection.
                                _app.DBManagerObj.ExecuteBatchDelete(formulaParams);
                                BELLATORModel.FormulasObj.Remove(formula);
                            }
                        }
                    }
                }
            }

            
            return aggComponentString;
        }


        /// <summary>
        /// this method will be checking the formula expression and calls the corresponding method to be set up in the 
        /// Hashtable, the Hasable will be holding the modeid, property name and also the params.
        /// this will be calling for ungrp properties
        /// </summary>
        /// <param name="objFormulaExpression"></param>
        /// <param name="sFormulaExpression"></param>
        /// <param name="FormulaParamsForMode"></param>
        /// <param name="aggProperty"></param>
        /// <returns></returns>

        public Hashtable getFormulaString(FormulaExpression objFormulaExpression, string sFormulaExpression, Hashtable FormulaParamsForMode, BELLATORAggregateProperty aggProperty)
        {
            string str = "";
            // FormulaParamsForMode is keyed by mode ID, and EvaluteFormulaForSimpleProp reads the
            // result the same way, with FormulaExpressionObjects values.
            Hashtable hashFormule = new Hashtable();

            // The aggregate name picks the FormulaExpression builder. COUNT also needs the master
            // property ID, and WEIGHTED-AVERAGE the aggregate property. An unknown name returns an
            // empty table, so the caller then evaluates nothing.
            switch (sFormulaExpression)
            {
                case "SUM":
                    hashFormule = objFormulaExpression.SUM(FormulaParamsForMode);
                    break;
                case "AVG":
                    hashFormule = objFormulaExpression.AVERAGE(FormulaParamsForMode);
                    break;
                case "COUNT":
                    hashFormule = objFormulaExpression.COUNT(FormulaParamsForMode, aggProperty.MasterPropertyID);
                    break;
                case "MAX":
                    hashFormule = objFormulaExpression.MAX(FormulaParamsForMode);
                    break;
                case "MIN":
                    hashFormule = objFormulaExpression.MIN(FormulaParamsForMode);
                    break;
                case "WEIGHTED-AVERAGE":
                    hashFormule = objFormulaExpression.WEIGHTEDAVERAGE(FormulaParamsForMode, aggProperty);
                    break;
                default:
                    break;
            }

            return hashFormule;

        }


        /// <summary>
        /// this method will be checking the formula expression and calls the corresponding method to be set up in the 
        /// Arraylist, the Arraylist will be holding the sitecompid, propmod name and the params
        /// key will be the property name, in case of grp, it will add up all the modifid sitecompids and modenames to generate
        /// a long param list
        /// </summary>
        /// <param name="FormulaParams"></param>
        /// <param name="sFormulaExpression"></param>
        /// <returns></returns>

        public ArrayList getFormulaString(Hashtable FormulaParams, string sFormulaExpression)
        {
            string str = "";
            // Produces one FormulaExpressionObjects per grouped value, in Hashtable enumeration
            // order, which is not sorted.
            ArrayList arFormulas = new ArrayList();
            // Outer level: mode ID to the table GenerateGroupedFormulaForProperty returned for
            // that mode.
            IEnumerator mainComp = FormulaParams.GetEnumerator();
            while (mainComp.MoveNext())
            {
                DictionaryEntry siteCompAndParams = ((DictionaryEntry)(mainComp.Current));
                Hashtable formulaParams = siteCompAndParams.Value as Hashtable;

                // Middle level: keyed by grouped property ID. That key, held in modeID, becomes
                // AggregateGroupPropID below.
                IEnumerator mode = formulaParams.GetEnumerator();
                while (mode.MoveNext())
                {
                DictionaryEntry modeIDPropFormulaParams = ((DictionaryEntry)(mode.Current));
                string modeID = modeIDPropFormulaParams.Key.ToString();
                    Hashtable arprevNoOfProps = modeIDPropFormulaParams.Value as Hashtable;
                IEnumerator htPrevEnum = arprevNoOfProps.GetEnumerator();

                // Inner level: grouped value ID to its parameter list, as CreateGroupedFormula
                // returned it. That key, held in groupPropID, becomes AggregateGroupPropValueID.
                while (htPrevEnum.MoveNext())
                {
                    DictionaryEntry grpPropPropertyIDVal = ((DictionaryEntry)(htPrevEnum.Current));
                    string groupPropID = grpPropPropertyIDVal.Key.ToString();
                    BELLATORFormulaParams formulaParamsForEval = grpPropPropertyIDVal.Value as BELLATORFormulaParams;

                        FormulaExpression objExp = new FormulaExpression(formulaParamsForEval);

                        FormulaExpressionObjects formulaExpressionObject = null;

                        switch (sFormulaExpression)
                        {
                            case "SUM":
                            formulaExpressionObject = objExp.SUM(formulaParamsForEval);
                                // EvaluteFormulaForGroupProp needs both IDs set here: the value ID
                                // to find the grouped value, and the property ID for the
                                // evaluation context.
                                formulaExpressionObject.AggregateGroupPropID = modeID;
                                formulaExpressionObject.AggregateGroupPropValueID = groupPropID;
                            break;
                        case "AVG":
                            formulaExpressionObject = objExp.AVERAGE(formulaParamsForEval);
                                formulaExpressionObject.AggregateGroupPropID = modeID;
                                formulaExpressionObject.AggregateGroupPropValueID = groupPropID;
                            break;
                        case "COUNT":
                            // COUNT is called without a master property ID here, unlike the simple
                            // overload.
                            formulaExpressionObject = objExp.COUNT(formulaParamsForEval);
                                formulaExpressionObject.AggregateGroupPropID = modeID;
                                formulaExpressionObject.AggregateGroupPropValueID = groupPropID;
                            break;
                        case "MAX":
                            formulaExpressionObject = objExp.MAX(formulaParamsForEval);
                                formulaExpressionObject.AggregateGroupPropID = modeID;
                                formulaExpressionObject.AggregateGroupPropValueID = groupPropID;
                            break;
                        case "MIN":
                            formulaExpressionObject = objExp.MIN(formulaParamsForEval);
                                formulaExpressionObject.AggregateGroupPropID = modeID;
                                formulaExpressionObject.AggregateGroupPropValueID = groupPropID;
                            break;
                        case "WEIGHTED-AVERAGE":
                                // WEIGHTED-AVERAGE gets the grouped property ID as its second
                                // argument.
                                formulaExpressionObject = objExp.WEIGHTEDAVERAGE(formulaParamsForEval, modeID);
                                formulaExpressionObject.AggregateGroupPropID = modeID;
                                formulaExpressionObject.AggregateGroupPropValueID = groupPropID;
                            break;
                        default:
                            break;
                    }

                    // Each grouped value with a parameter list gives exactly one item in the list.
                    arFormulas.Add(formulaExpressionObject);

                }
                }

            }

            return arFormulas;

        }
    }
}
