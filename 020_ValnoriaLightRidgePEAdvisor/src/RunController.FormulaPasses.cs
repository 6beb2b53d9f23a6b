/*
 * Runs four formula passes over the shared model held in BELLATORModel and writes each result back
 * into the object the formula targets. The pre-extraction and post-extraction passes handle only
 * formulas whose source collection is BELLATORHistData. The pre-calc and post-calc passes skip
 * those formulas and target property, aggregate and qualifier values instead. Each pass filters
 * the formulas, re-sorts them by Priority descending and walks them in that order. Plain formulas
 * go through Calculate and ConvertUOM, while script formulas go through ExceuteScript. Each pass
 * catches and logs exceptions and forces a garbage collection when it ends.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Valnoria.ColorSchemes;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.BusinessObjects;
using Fenvevel.Utils;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms.Tools;
using Valnoria.Utils.MessageLogger ;
using Valnoria.LightRidge.HistorianConnect;
using Syncfusion.Grouping ;

namespace Valnoria.LightRidge.PEAdvisor
{
	public partial class RunController 
	{

        #region Private Methods

        /// <summary>
        /// Returns true only when the tag's formula resolves in FormulasObj and has at least one
        /// parameter. The foreach loop never reads the parameter; it sets the flag on the first
        /// element and breaks, so it is only a non-empty test. Example: FormulaID empty,
        /// CustomFormulaID resolving to a formula with two params gives true. Both IDs null or
        /// empty gives false.
        /// </summary>
        private bool CheckForDerivedPoint(BELLATORHistData lhd)
        {
            // Starts false, so every path that does not reach a parameter returns false.
            bool result = false;
            string formulaID = "";
            BELLATORFormulas formulas = BELLATORModel.FormulasObj;
            BELLATORFormula formula;

            // FormulaID is checked first. When it is non-empty but names no formula, the result is
            // false even if CustomFormulaID would resolve, because the else-if is never reached.
            if (lhd.FormulaID != null && lhd.FormulaID != "")
            {
                formulaID = lhd.FormulaID;
                formula = formulas.GetFormulaObjFromID(formulaID);
                if (formula != null)
                {
                    BELLATORFormulaParams fParams = formula.Params;

                    foreach (BELLATORFormulaParam fParam in fParams)
                    {
                        result = true;
                        break;
                    }
                }
                else
                    result = false;

            }
            else if (lhd.CustomFormulaID != null && lhd.CustomFormulaID != "")
            {
                formulaID = lhd.CustomFormulaID;
                formula = formulas.GetFormulaObjFromID(formulaID);
                if (formula != null)
                {
                    BELLATORFormulaParams fParams = formula.Params;

                    foreach (BELLATORFormulaParam fParam in fParams)
                    {
                        result = true;
                        break;
                    }
                }
                else
                    result = false;

            }
            else
                result = false;

            return result;
        }

		/// <summary>
		/// Calls the delegate late-bound through DynamicInvoke with the given argument array. Any
		/// exception is logged at ERROR and swallowed, so the caller always continues.
		/// DynamicInvoke wraps exceptions thrown by the target in TargetInvocationException, so the
		/// logged text is the wrapper's message and not the inner one.
		/// </summary>
		private void  InvokeDelegate( Delegate  sink, object[]  args)
		{
			try
			{
				sink.DynamicInvoke(args) ;
			}
			catch(System.Exception e )
			{
				Logger.LogMessage(typeof(RunController),"InvokeDelegate :" +e.Message,Logger.Level.ERROR ) ;
			}
            
		}

        /// <summary>
        /// Has the AsyncCallback shape and ignores arResult. It posts timer_Tick to the thread that
        /// owns the main frame through Control.BeginInvoke, with two null arguments. BeginInvoke
        /// returns at once, so the tick runs later on the UI thread rather than on the completing
        /// worker thread.
        /// </summary>
        private void RunCallBack(IAsyncResult arResult)
        {
            TimerProcessDel tickDel = new TimerProcessDel(timer_Tick);
            _app.MainFrame.BeginInvoke(tickDel, new object[2] { null, null });

        }

        #endregion Private Methods        

        #region LRB ROUTINES

		/// <summary>
		/// Evaluates the pre-extraction formulas that target historian tags. A plain formula with
		/// PreCalc set is calculated, unit-converted and stored as the tag's InterfaceValue. A
		/// script formula that is not custom and has PreCalc set is handed to ExceuteScript, which
		/// receives the formula and applies its own result.
		/// </summary>
		public void InitiatePreExtraction()
		{
            try
            {
                Logger.LogMessage(typeof(RunController), "InitiatePreExtraction Called", Logger.Level.ERROR);
                // The collection is sorted in place twice: first by SortIndex, then again by
                // Priority with descending order. The last sort decides the order in which the
                // formulas run, highest priority first.
                BELLATORFormulas formulas = BELLATORModel.FormulasObj.FilterFormulasByPreExtraction();
                formulas.SortColumn = "SortIndex";
                formulas.Sort();
                formulas.SortColumn = "Priority";
                formulas.SortingOrder = Valnoria.BusinessObjects.GenericComparer.SortOrder.Descending;
                formulas.Sort();
                // The count is read once, after sorting, and the loop indexes the sorted
                // collection.
                int count = formulas.Count;

                for (int i = 0; i < count; i++)
                {
                    BELLATORFormula formula = formulas[i];
                    // The comparison is against typeof(...).ToString(), which is the
                    // namespace-qualified type name. A SourceCollectionName holding only the short
                    // class name never matches and the formula is skipped. Surrounding whitespace
                    // is tolerated because of Trim.
                    if (formula.SourceCollectionName.Trim() != typeof(BELLATORHistData).ToString())
                        continue;
                    BELLATORFormulaParams fParams = formula.Params;
                    string expression = formula.Expression;
                    // Plain formulas need both IsFormula and PreCalc. In the else branch, formulas
                    // that are neither plain nor custom but have PreCalc set are run through
                    // ExceuteScript. That call has no local try, so a script failure ends the
                    // whole pass through the outer catch.
                    if ((formula.IsFormula && formula.PreCalc == true) &&
                        (formula.SourceCollectionName.Trim() == typeof(BELLATORHistData).ToString()))
                    {
                        string result = "";
                        // An empty expression or null parameter set leaves the tag untouched.
                        // Nothing is written for such a formula.
                        if (expression != null && expression != "" && fParams != null)
                        {
                            // Calculate is outside the inner try here. If it throws, the outer
                            // handler logs the error and the remaining formulas in this pass are
                            // not run.
                            result = Calculate(fParams, expression);
                            if (formula.SourceCollectionName.Trim() == typeof(BELLATORHistData).ToString())
                            {
                                try
                                {
                                    BELLATORHistDatas histDatas = BELLATORModel.HistDatas;
                                    // SourceObjectID is treated as the historian tag UID. If no
                                    // tag matches, the calculated result is discarded.
                                    BELLATORHistData hData = histDatas.GetHistDataFromHistTagUID(formula.SourceObjectID);
                                    if (hData != null)
                                    {
                                        string modelUOm = hData.ModelUOM;
                                        string interfaceUnits = hData.InterfaceUnits;
                                        // ConvertUOM receives the interface units first and the
                                        // model UOM second, and its string result becomes the
                                        // tag's InterfaceValue. If the conversion throws, the
                                        // assignment does not happen and the old value stays.
                                        hData.InterfaceValue = ConvertUOM(interfaceUnits, modelUOm, result);
                                    }
                                }
                                catch
                                {
                                    Logger.LogMessage("Error Executing Function for " + expression, Logger.Level.ERROR);
                                }
                            }

                        }
                    }
                    else
                        if (formula.IsFormula == false && formula.IsCustomFormula == false && formula.PreCalc == true &&
                            (formula.SourceCollectionName.Trim() == typeof(BELLATORHistData).ToString()))
                            ExceuteScript(fParams, expression, formula);
                }
            }
            catch (System.Exception e)
            {
                Logger.LogMessage(typeof(RunController), "InitiatePreExtraction :" + e.Message, Logger.Level.ERROR);

            }
            finally
            {
                // Runs after every pass, whether it finished or was cut short by an exception.
                GC.Collect();
            }
		}

        /// <summary>
        /// Evaluates pre-calc formulas for every target kind except historian tags. Plain formulas
        /// are calculated and stored through the override rule. Script formulas run through
        /// ExceuteScript, with the previous PropertyValue restored for overridden targets. Custom
        /// formulas fall through both branches and are not evaluated here.
        /// </summary>
        public void InitiatePreCalc()
        {
            try
            {
                Logger.LogMessage(typeof(RunController), "InitiatePreCalc Called", Logger.Level.ERROR);
                BELLATORFormulas formulas = BELLATORModel.FormulasObj.FilterFormulasByPreCalc();
                formulas.SortColumn = "SortIndex";
                formulas.Sort();
                formulas.SortColumn = "Priority";
                formulas.SortingOrder = Valnoria.BusinessObjects.GenericComparer.SortOrder.Descending;
                formulas.Sort();
                int count = formulas.Count;

                for (int i = 0; i < count; i++)
                {
                    BELLATORFormula formula = formulas[i];
                    // A formula with no source collection cannot be routed to a target, so it is
                    // skipped before Trim could be called on null.
                    if (formula.SourceCollectionName == null)
                        continue;
                    // Historian-tag formulas belong to the extraction passes and are skipped here.
                    if (formula.SourceCollectionName.Trim() == typeof(BELLATORHistData).ToString())
                        continue;
                    BELLATORFormulaParams fParams = formula.Params;
                    string expression = formula.Expression;
                    BELLATORSiteComponentProperty siteCompProp = null;
                    if (formula.IsFormula)
                    {
                        string result = "";
                        if (expression != null && expression != "" && fParams != null)
                        {
                            // A failure while calculating or storing a plain formula is logged as
                            // a WARNING with the formula ID. The loop then moves on to the next
                            // formula.
                            try
                            {
                                result = Calculate(fParams, expression);
                                // The three target kinds are tested one after another on the full
                                // type name. Since the name equals at most one of them, a formula
                                // writes to at most one target.
                                if (formula.SourceCollectionName.Trim() == typeof(BELLATORSiteComponentPropertyValue).ToString())
                                {
                                    BELLATORSiteComponentPropertyValue scpv = BELLATORModel.PropertyValuesObj.FindBySiteComponentPropID(formula.SourceObjectID);
                                    if (scpv != null)
                                    {
                                        string siteCompPropId = scpv.SiteComponentPropertyID;
                                        // The site component property supplies the UI unit. When
                                        // the property is not found, the result is stored without
                                        // conversion.
                                        siteCompProp = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(siteCompPropId);
                                        if (siteCompProp != null)
                                        {
                                            string uiuomid = siteCompProp.GetUIUOMID() ;
                                            result = ConvertUOM(uiuomid, scpv.GetUOMID(), result);

                                        }

                                        // The override rule: for an overridden value the computed
                                        // result goes to OverridedValue and PropertyValue keeps
                                        // what it had. Otherwise PropertyValue is replaced.
                                        if (!scpv.IsOverrided)
                                            scpv.PropertyValue = result;
                                        else
                                            scpv.OverridedValue = result;

                                    }
                                }
                                // Aggregate targets get the raw calculated string in this pass,
                                // with no unit conversion. The lookup runs twice, once to test for
                                // null and once to assign.
                                if (formula.SourceCollectionName.Trim() == typeof(BELLATORAggregatePropertyValue).ToString())
                                {
                                    if (BELLATORModel.AggregatePropertyValuesObj.FindAggregatePropertyValueByID(formula.SourceObjectID) != null)
                                        BELLATORModel.AggregatePropertyValuesObj.FindAggregatePropertyValueByID(formula.SourceObjectID).PropertyValue = result;
                                }
                                if (formula.SourceCollectionName.Trim() == typeof(BELLATORSiteGroupPropertyQualifierValue).ToString())
                                {
                                    BELLATORSiteGroupPropertyQualifierValue scpv = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetSiteCompGroupPropFracValFromID(formula.SourceObjectID);
                                    if (scpv != null)
                                    {
                                        // The unit type comes from the lookup qualifier when
                                        // LookUpQualifierID is non-blank and resolves. Otherwise
                                        // it comes from the property type reached through the
                                        // group property. If neither resolves, the result is
                                        // stored unconverted.
                                        string lkId = scpv.LookUpQualifierID;
                                        BELLATORLookUpQualifier lookup = null;
                                        if (lkId != null && lkId.Trim() != "")
                                        {
                                            lookup = BELLATORModel .LookUpQualifiers .getLookUpQualifierForLkupQualifierID (lkId ) ;
                                        }

                                        if (lookup != null)
                                        {
                                            string uomType = lookup.UOMTypeID;
                                            BELLATORMeasurementSystemDefinitions msdefs = BELLATORModel.ChildModel.MeasSysDef;
                                            // GetLocaleUOM maps the unit type to the concrete unit
                                            // of the measurement system chosen for the user
                                            // interface in the project configuration. That unit is
                                            // passed to ConvertUOM as the first argument, with the
                                            // value's own unit as the second.
                                            string uiuomid = msdefs.GetLocaleUOM(BELLATORModel.ChildModel.BELLATORProjConfigObj.MeasurementSystemUserInterfaceID, uomType);
                                            result = ConvertUOM(uiuomid, scpv.GetUOMID(), result);
                                        }
                                        else
                                        {
                                            BELLATORSiteComponentGroupProperty siteCompGrpProp = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteCompGroupPropFromID(scpv.GroupPropertyID);
                                            if (siteCompGrpProp != null)
                                            {
                                                string propID = siteCompGrpProp.PropertyID;
                                                BELLATORPropertyType pType = BELLATORModel.ChildModel.PropertyTypes.getPropertyTypeForID(propID);
                                                if (pType != null)
                                                {
                                                    BELLATORMeasurementSystemDefinitions msdefs = BELLATORModel.ChildModel.MeasSysDef;
                                                    string uiuomid = msdefs.GetLocaleUOM(BELLATORModel.ChildModel.BELLATORProjConfigObj.MeasurementSystemUserInterfaceID, pType.UOMTypeID);
                                                    result = ConvertUOM(uiuomid, scpv.GetUOMID(), result);
                                                }
                                            }
                                        }

                                        if (!scpv.IsOverrided)
                                            scpv.PropertyValue = result;
                                        else
                                            scpv.OverridedValue = result;
                                    }
                                }
                            }
                            catch (System.Exception e)
                            {
                                Logger.LogMessage(e.Message + " : " + formula.ID, Logger.Level.WARNING);
                            }

                        }
                    }
                    else
                        if (formula.IsFormula == false)
                        {
                            // Script path for formulas that are neither plain nor custom. The
                            // target's PropertyValue is captured first, so it can be put back if
                            // the target is overridden.
                            if (formula.IsCustomFormula == false)
                            {
                                string currentValue = "";
                                if (formula.SourceCollectionName.Trim() == typeof(BELLATORSiteComponentPropertyValue).ToString())
                                {
                                    BELLATORSiteComponentPropertyValue scpv = BELLATORModel.PropertyValuesObj.FindBySiteComponentPropID(formula.SourceObjectID);
                                    // A missing target skips the formula entirely, and the script
                                    // is not run. For other collection names, currentValue stays
                                    // empty and the script runs with no restore afterwards.
                                    if (scpv == null)
                                        continue;
                                    currentValue = scpv.PropertyValue;
                                }
                                if (formula.SourceCollectionName.Trim() == typeof(BELLATORSiteGroupPropertyQualifierValue).ToString())
                                {
                                    BELLATORSiteGroupPropertyQualifierValue scpv = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetSiteCompGroupPropFracValFromID(formula.SourceObjectID);
                                    if (scpv == null)
                                        continue;
                                    currentValue = scpv.PropertyValue;
                                }
                                try
                                {
                                    // The code after this call treats PropertyValue as holding the
                                    // script's output. For that reason the target is looked up
                                    // again instead of reusing the earlier reference.
                                    ExceuteScript(fParams, expression, formula);
                                    if (formula.SourceCollectionName.Trim() == typeof(BELLATORSiteComponentPropertyValue).ToString())
                                    {
                                        BELLATORSiteComponentPropertyValue scpv = BELLATORModel.PropertyValuesObj.FindBySiteComponentPropID(formula.SourceObjectID);
                                        if (scpv != null)
                                        {
                                            // For an overridden target the script output is moved
                                            // into OverridedValue and PropertyValue gets its
                                            // pre-script value back. Example: the value was "10"
                                            // and the script wrote "12". Afterwards OverridedValue
                                            // is "12" and PropertyValue is "10" again.
                                            if (scpv.IsOverrided)
                                            {
                                                scpv.OverridedValue = scpv.PropertyValue;
                                                scpv.PropertyValue = currentValue;
                                            }
                                        }
                                    }
                                    if (formula.SourceCollectionName.Trim() == typeof(BELLATORSiteGroupPropertyQualifierValue).ToString())
                                    {
                                        BELLATORSiteGroupPropertyQualifierValue scpv = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetSiteCompGroupPropFracValFromID(formula.SourceObjectID);
                                        if (scpv != null)
                                        {
                                            if (scpv.IsOverrided)
                                            {
                                                scpv.OverridedValue = scpv.PropertyValue;
                                                scpv.PropertyValue = currentValue;
                                            }
                                        }
                                    }
                                }
                                catch (System.Exception e)
                                {
                                    // Script failures are logged and the loop continues. A failure
                                    // in the lookups before this try instead reaches the outer
                                    // catch and ends the pass.
                                    Logger.LogMessage(typeof(RunController), "InitiatePreCalc :" + e.Message, Logger.Level.ERROR);
                                }
                            }
                        }
                }//for
            }

            catch (System.Exception e)
            {
                Logger.LogMessage(typeof(RunController), "InitiatePreCalc :" + e.Message, Logger.Level.ERROR);

            }
            finally
            {
                GC.Collect();
            }
        }

        /// <summary>
        /// Evaluates post-extraction formulas for historian tags. Plain formulas are calculated and
        /// converted, then the tag is passed through SmartDataFilter over the current run window.
        /// Script formulas run through ExceuteScript. Custom formulas are computed and filtered
        /// afterwards, in their own block, and off-hour readings are replaced by the substitute
        /// value.
        /// </summary>
        public void InitiatePostExtraction()
        {
            try
            {
                Logger.LogMessage(typeof(RunController), "InitiatePostExtraction Called", Logger.Level.ERROR);
                BELLATORFormulas formulas = BELLATORModel.FormulasObj.FilterFormulasByPostExtraction();
                formulas.SortColumn = "SortIndex";
                formulas.Sort();
                formulas.SortColumn = "Priority";
                formulas.SortingOrder = Valnoria.BusinessObjects.GenericComparer.SortOrder.Descending;
                formulas.Sort();
                int count = formulas.Count;

                for (int i = 0; i < count; i++)
                {
                    BELLATORFormula formula = formulas[i];
                    if (formula.SourceCollectionName.Trim() != typeof(BELLATORHistData).ToString())
                        continue;

                    // A tag with a ConversionFormulaID is skipped entirely in this pass, including
                    // the custom-formula block below. When no tag matches the UID, processing
                    // continues and the later lookups find nothing to write.
                    BELLATORHistData hd = BELLATORModel.HistDatas.GetHistDataFromHistTagUID(formula.SourceObjectID);
                    if (hd != null && hd.ConversionFormulaID != "" && hd.ConversionFormulaID != null)
                    {
                        continue;

                    }


                    BELLATORFormulaParams fParams = formula.Params;
                    string expression = formula.Expression;
                    // The PostCalc flag must be set for the plain branch. In the else branch,
                    // non-custom script formulas with PostCalc run through ExceuteScript without a
                    // local try.
                    if (formula.IsFormula && formula.PostCalc == true &&
                        formula.SourceCollectionName.Trim() == typeof(BELLATORHistData).ToString())
                    {
                        string result = "";
                        if (expression != null && expression != "" && fParams != null)
                        {
                            try
                            {
                                result = Calculate(fParams, expression);
                            }
                            catch (Exception e)
                            {
                                // A failed calculation is logged and the formula is skipped, so
                                // the tag keeps its current value.
                                Logger.LogMessage(typeof(RunController), "InitiatePostExtraction :" + e.Message + " : " + formula.ID, Logger.Level.ERROR);
                                continue;
                            }
                            if (formula.SourceCollectionName.Trim() == typeof(BELLATORHistData).ToString())
                            {
                                try
                                {
                                    BELLATORHistDatas histDatas = BELLATORModel.HistDatas;
                                    BELLATORHistData hData = histDatas.GetHistDataFromHistTagUID(formula.SourceObjectID);
                                    if (hData != null)
                                    {
                                        string modelUOm = hData.ModelUOM;
                                        string interfaceUnits = hData.InterfaceUnits;
                                        hData.InterfaceValue = ConvertUOM(interfaceUnits, modelUOm, result);
                                        if (hData != null)
                                        {

                                            // SmartDataFilter runs with the "C" argument over
                                            // _currentStartTime to _currentEndTime and returns a
                                            // string array. Index 0 feeds DataQuality, index 1
                                            // feeds both LastValidAverageValue and
                                            // ActiveFilterReturnValue, and index 2 feeds
                                            // MeterOnOffStatusFlag.
                                            string[] status = Valnoria.LightRidge.HistorianConnect.HistorianUtilities.SmartDataFilter("C", _currentStartTime, _currentEndTime, hData);
                                            hData.LastValidAverageValue = status[1];
                                            hData.ActiveFilterReturnValue = status[1];
                                            hData.MeterOnOffStatusFlag = status[2];
                                            hData.DataQuality = status[0];

                                        }
                                        // The record stack is cleared only after the filter has
                                        // run on this tag.
                                        hData.UpdatedRecordStack.Clear();
                                    }
                                }
                                catch
                                {
                                    // The bare catch keeps whatever was assigned before the
                                    // failure. For example, if SmartDataFilter throws,
                                    // InterfaceValue is already converted but the status fields
                                    // and the record stack are unchanged.
                                    Logger.LogMessage("Error Executing Function for " + expression, Logger.Level.ERROR);
                                }
                            }
                        }
                    }

                    else
                        if (formula.IsFormula == false && formula.IsCustomFormula == false && formula.PostCalc == true &&
                        formula.SourceCollectionName.Trim() == typeof(BELLATORHistData).ToString())
                            ExceuteScript(fParams, expression, formula);

                    // This block is separate from the if/else above, so it runs for every
                    // historian-tag formula that reaches this point with IsCustomFormula set. It
                    // has no local try, so a failure in ComputeCustomFormula or the filter ends
                    // the pass.
                    if (formula.IsCustomFormula == true)
                    {
                        BELLATORHistData hData = BELLATORModel.HistDatas.GetHistDataFromHistTagUID(formula.SourceObjectID);
                        if (hData != null)
                        {
                            ComputeCustomFormula(hData, fParams, formula);

                            string[] status = Valnoria.LightRidge.HistorianConnect.HistorianUtilities.SmartDataFilter("C", _currentStartTime, _currentEndTime, hData);
                            hData.LastValidAverageValue = status[1];
                            hData.ActiveFilterReturnValue = status[1];
                            hData.MeterOnOffStatusFlag = status[2];
                            hData.DataQuality = status[0];
                            // A flag of "0" replaces both the filter return value and
                            // InterfaceValue with the tag's substitute value. This overwrites the
                            // value ComputeCustomFormula produced.
                            if (status[2] == "0")
                            {
                                //Off hour condition
                                hData.ActiveFilterReturnValue = hData.OffConditionSubstituteValue;
                                hData.InterfaceValue = hData.OffConditionSubstituteValue;
                            }


                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                Logger.LogMessage(typeof(RunController), "InitiatePostExtraction :" + e.Message, Logger.Level.ERROR);

            }
            finally
            {
                GC.Collect();
            }
        }
        /// <summary>
        /// Evaluates post-calc formulas for every target kind except historian tags, in the same
        /// way as the pre-calc pass. Two things differ here. Aggregate results are unit-converted,
        /// and every formula runs inside its own try, so any failure skips only that formula.
        /// </summary>
        public void InitiatePostCalc()
        {
            try
            {
                Logger.LogMessage(typeof(RunController), "InitiatePostCalc Called", Logger.Level.ERROR);
                BELLATORFormulas formulas = BELLATORModel.FormulasObj.FilterFormulasByPostCalc();
                formulas.SortColumn = "SortIndex";
                formulas.Sort();
                formulas.SortColumn = "Priority";
                formulas.SortingOrder = Valnoria.BusinessObjects.GenericComparer.SortOrder.Descending;
                formulas.Sort();
                int count = formulas.Count;


                for (int i = 0; i < count; i++)
                {
                    BELLATORFormula formula = formulas[i];
                    // Any exception in one formula, including one from Calculate, lands in the
                    // catch below. It is logged with the formula name and ID, and the loop goes on
                    // with the next formula.
                    try
                    {
                        if (formula.SourceCollectionName == null)
                            continue;
                        if (formula.SourceCollectionName.Trim() == typeof(BELLATORHistData).ToString())
                            continue;
                        BELLATORFormulaParams fParams = formula.Params;
                        string expression = formula.Expression;
                        if (formula.IsFormula)
                        {
                            string result = "";

                            if (expression != null && expression != "" && fParams != null)
                            {
                                result = Calculate(fParams, expression);

                                if (formula.SourceCollectionName.Trim() == typeof(BELLATORSiteComponentPropertyValue).ToString())
                                {
                                    BELLATORSiteComponentPropertyValue scpv = BELLATORModel.PropertyValuesObj.FindBySiteComponentPropID(formula.SourceObjectID);
                                    if (scpv != null)
                                    {
                                        string siteCompPropId = scpv.SiteComponentPropertyID;
                                        BELLATORSiteComponentProperty sProperty = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(siteCompPropId);
                                        if (sProperty != null)
                                        {
                                            string uiuomid = sProperty.GetUIUOMID();
                                            result = ConvertUOM(uiuomid, scpv.GetUOMID(), result);
                                        }

                                        if (!scpv.IsOverrided)
                                            scpv.PropertyValue = result;
                                        else
                                            scpv.OverridedValue = result;
                                    }

                                }
                                // The aggregate property is found through the value's AggregateID
                                // and supplies the UI unit for conversion. The override rule then
                                // decides whether PropertyValue or OverridedValue receives the
                                // result.
                                if (formula.SourceCollectionName.Trim() == typeof(BELLATORAggregatePropertyValue).ToString())
                                {

                                    BELLATORAggregatePropertyValue scpv = BELLATORModel.AggregatePropertyValuesObj.FindAggregatePropertyValueByID(formula.SourceObjectID);

                                    if (scpv != null)
                                    {
                                        string aggId = scpv.AggregateID;
                                        BELLATORAggregateProperty aProp = BELLATORModel.AggregatePropertiesObj.GetAggregatePropFromID(aggId);
                                        if (aProp != null)
                                        {

                                            string uiuomid = aProp.GetUIUOMID();
                                            result = ConvertUOM(uiuomid, scpv.GetUOMID(), result);
                                        }
                                        if (!scpv.IsOverrided)
                                            scpv.PropertyValue = result;
                                        else
                                            scpv.OverridedValue = result;
                                    }
                                }
                                if (formula.SourceCollectionName.Trim() == typeof(BELLATORSiteGroupPropertyQualifierValue).ToString())
                                {
                                    // A qualifier formula with no SourceObjectID is skipped before
                                    // the lookup.
                                    if (formula.SourceObjectID == null)
                                        continue;
                                    BELLATORSiteGroupPropertyQualifierValue scpv = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetSiteCompGroupPropFracValFromID(formula.SourceObjectID);
                                    if (scpv != null)
                                    {
                                        string lkId = scpv.LookUpQualifierID;
                                        BELLATORLookUpQualifier lookup = null;
                                        if (lkId != null && lkId.Trim() != "")
                                            lookup = BELLATORModel.LookUpQualifiers.getLookUpQualifierForLkupQualifierID(lkId);

                                        // The unit type is chosen the same way as in the pre-calc
                                        // pass. The lookup qualifier's unit type wins when it
                                        // resolves; otherwise the property type of the group
                                        // property is used. With neither, the result is stored
                                        // unconverted.
                                        if (lookup != null)
                                        {
                                            string uomType = lookup.UOMTypeID;
                                            BELLATORMeasurementSystemDefinitions msdefs = BELLATORModel.ChildModel.MeasSysDef;
                                            string uiuomid = msdefs.GetLocaleUOM(BELLATORModel.ChildModel.BELLATORProjConfigObj.MeasurementSystemUserInterfaceID, uomType);
                                            result = ConvertUOM(uiuomid, scpv.GetUOMID(), result);

                                        }
                                        else
                                        {
                                            BELLATORSiteComponentGroupProperty siteCompGrpProp = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteCompGroupPropFromID(scpv.GroupPropertyID);
                                            if (siteCompGrpProp != null)
                                            {
                                                string propID = siteCompGrpProp.PropertyID;
                                                BELLATORPropertyType pType = BELLATORModel.ChildModel.PropertyTypes.getPropertyTypeForID(propID);
                                                if (pType != null)
                                                {
                                                    BELLATORMeasurementSystemDefinitions msdefs = BELLATORModel.ChildModel.MeasSysDef;
                                                    string uiuomid = msdefs.GetLocaleUOM(BELLATORModel.ChildModel.BELLATORProjConfigObj.MeasurementSystemUserInterfaceID, pType.UOMTypeID);
                                                    result = ConvertUOM(uiuomid, scpv.GetUOMID(), result);
                                                }
                                            }
                                        }

                                        if (!scpv.IsOverrided)
                                            scpv.PropertyValue = result;
                                        else
                                            scpv.OverridedValue = result;
                                    }

                                }

                            }
                        }
                        else
                            if (formula.IsFormula == false)
                            {
                                // Script path for formulas that are neither plain nor custom. All
                                // four target kinds are checked before the script runs, and a
                                // missing target skips the formula. After the script, only site
                                // component and qualifier values have their pre-script
                                // PropertyValue restored when overridden.
                                if (formula.IsCustomFormula == false)
                                {
                                    string currentValue = "";
                                    if (formula.SourceCollectionName.Trim() == typeof(BELLATORSiteComponentPropertyValue).ToString())
                                    {
                                        BELLATORSiteComponentPropertyValue scpv = BELLATORModel.PropertyValuesObj.FindBySiteComponentPropID(formula.SourceObjectID);
                                        if (scpv == null)
                                            continue;
                                        currentValue = scpv.PropertyValue;
                                    }
                                    if (formula.SourceCollectionName.Trim() == typeof(BELLATORSiteGroupPropertyQualifierValue).ToString())
                                    {
                                        BELLATORSiteGroupPropertyQualifierValue scpv = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetSiteCompGroupPropFracValFromID(formula.SourceObjectID);
                                        if (scpv == null)
                                            continue;
                                        currentValue = scpv.PropertyValue;
                                    }
                                    // For aggregate and grouped aggregate targets, currentValue is
                                    // captured but not used later. These checks only keep the
                                    // script from running when the target is missing.
                                    if (formula.SourceCollectionName.Trim() == typeof(BELLATORAggregatePropertyValue).ToString())
                                    {
                                        BELLATORAggregatePropertyValue scpv = BELLATORModel.AggregatePropertyValuesObj.FindAggregatePropertyValueByID(formula.SourceObjectID);
                                        if (scpv == null)
                                            continue;
                                        currentValue = scpv.PropertyValue;
                                    }
                                    if (formula.SourceCollectionName.Trim() == typeof(BELLATORAggregateGroupedPropertyValue).ToString())
                                    {
                                        BELLATORAggregateGroupedPropertyValue scpv = BELLATORModel.AggregateGroupedPropertyValuesObj.GetAggregateGroupedPropertyValueFromID(formula.SourceObjectID);
                                        if (scpv == null)
                                            continue;
                                        currentValue = scpv.PropertyValue;
                                    }
                                    // Runs after the presence checks, so the script never runs for
                                    // a missing site component, qualifier, aggregate or grouped
                                    // aggregate target.
                                    ExceuteScript(fParams, expression, formula);

                                    if (formula.SourceCollectionName.Trim() == typeof(BELLATORSiteComponentPropertyValue).ToString())
                                    {
                                        BELLATORSiteComponentPropertyValue scpv = BELLATORModel.PropertyValuesObj.FindBySiteComponentPropID(formula.SourceObjectID);

                                        if (scpv.IsOverrided)
                                        {
                                            // Same swap as in the pre-calc pass: the script output
                                            // becomes OverridedValue and the value captured before
                                            // the script goes back into PropertyValue.
                                            scpv.OverridedValue = scpv.PropertyValue;
                                            scpv.PropertyValue = currentValue;
                                        }
                                    }
                                    if (formula.SourceCollectionName.Trim() == typeof(BELLATORSiteGroupPropertyQualifierValue).ToString())
                                    {
                                        BELLATORSiteGroupPropertyQualifierValue scpv = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetSiteCompGroupPropFracValFromID(formula.SourceObjectID);
                                        if (scpv != null)
                                        {
                                            if (scpv.IsOverrided)
                                            {
                                                scpv.OverridedValue = scpv.PropertyValue;
                                                scpv.PropertyValue = currentValue;
                                            }
                                        }
                                    }
                                }
                            }
                    }
                    catch
                    {
                        // The formula's name and ID identify which formula failed, since the
                        // exception message is not logged here.
                        Logger.LogMessage("Error Executing Function for " + formula.FormulaName + '-' + formula.ID, Logger.Level.ERROR);
                    }
                }
            }

            catch (System.Exception e)
            {
                Logger.LogMessage(typeof(RunController), "InitiatePostCalc :" + e.Message, Logger.Level.ERROR);

            }
            finally
            {
                GC.Collect();
            }
        }

        /// <summary>
        /// Maps each parameter to the member the script reads from it, using an ordinal,
        /// case-sensitive substring search for ParamName followed by ".PropertyValue" or
        /// ".TimeStamp". PropertyValue is tested first and wins when both appear. Parameters that
        /// the script does not mention are left out of the result.
        /// </summary>
        private Dictionary<BELLATORFormulaParam, string> ParseScript(string script, BELLATORFormulaParams fParams)
        {
            Dictionary<BELLATORFormulaParam, string> ret = new Dictionary<BELLATORFormulaParam, string>();
            foreach (BELLATORFormulaParam fp in fParams)
            {
                string inSource = fp.ParamName;
                // The match is on substrings, so a parameter named "P1" also matches inside
                // "XP1.PropertyValue". Example: the script "a = P1.TimeStamp; b =
                // P1.PropertyValue" maps P1 to "PropertyValue".
                if (script.Contains(inSource + ".PropertyValue"))
                    ret.Add(fp, "PropertyValue");
                else
                    if (script.Contains(inSource + ".TimeStamp"))
                        ret.Add(fp, "TimeStamp");

            }
            return ret;

        }

        #endregion LRB ROUTINES


	}
}
