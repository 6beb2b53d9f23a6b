/*
 * Rolls up per-level totals for the fuel, steam and power rate types, derives cost and
 * consumption-index roll-ups from those totals, and commits the changed roll-up values to the
 * database. The rest of the class's run handling is here too: the run-start handler creates a
 * script runner in its own AppDomain, starts a background snapshot of property values that feed
 * the water-model rebuild, and puts the UI into its running state. The backfill completion
 * callback switches the UI back to idle on the UI thread. The override methods count overrides per
 * data confidence level into the shared _legendDetails list and push that list to the status bar.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.Utils.Alert.Messages;
using Valnoria.Utils.MessageLogger;
using Valnoria.Database;

using Valnoria.LightRidge.Options;
using System.Windows.Forms;
using Valnoria.LightRidge.PEAdvisor.DataStore;
using Valnoria.Elronor.ScriptRunner;
using Valnoria.LightRidge.HistorianConnect;

namespace Valnoria.LightRidge.PEAdvisor
{
    public partial class BELLATORApp
    {
        /// <summary>
        /// Runs in three phases, each in its own try block with an empty catch, so an exception
        /// ends only the rest of that phase and later phases still run. The order matters: phase
        /// two writes the rate roll-ups that phase three reads to compute costs and indices, and
        /// the final commit saves whatever all three phases changed.
        /// </summary>
        public void CalculateRollUpValues()
        {
            BELLATORLevels levels = BELLATORModel.ChildModel.Levels;
            // Phase one fills this table: the key is LevelID and the value is an ArrayList of
            // RollUpValuesProperties, one per site component property whose master property has a
            // known roll-up type.
            Hashtable htRollUpValuesCalculatedSiteProperties = new Hashtable();
            //get site properties in every level for which rollups are calculated.
            //put them in hashtable

            try
            {
                // Hashtable.Add throws on a repeated LevelID, and the empty catch below then ends
                // phase one, so levels after the repeat get no entry and phase two skips them.
                foreach (BELLATORLevel level in levels)
                {
                    ArrayList alRollUpValuesCalculatedSiteProperties = new ArrayList();
                    BELLATORSiteComponents comps = BELLATORModel.SiteComponentsObj.FilterSiteComponentsByLevelID(level.LevelID);
                    foreach (BELLATORSiteComponent comp in comps)
                    {
                        foreach (BELLATORSiteComponentProperty property in comp.Properties)
                        {
                            BELLATORMasterProperty masterProp = BELLATORModel.MasterComponentPropertiesObj.GetMasterPropertyByID(property.PropertyID);
                            if (masterProp != null)
                            {
                                // Only properties whose master property carries a non-empty
                                // roll-up type ID are collected; all other properties never reach
                                // a roll-up.
                                if (masterProp.RollUpTypeID != "" && (masterProp.RollUpTypeID) != null)
                                {
                                    BELLATORRollUpType rollupType = BELLATORModel.RollUpTypes.GetRollUpTypeByID(masterProp.RollUpTypeID);
                                    // A roll-up type ID with no matching BELLATORRollUpType is
                                    // skipped without notice.
                                    if (rollupType != null)
                                    {
                                        RollUpValuesProperties prop = new RollUpValuesProperties();
                                        prop.LevelID = level.LevelID;
                                        prop.RollUpTypeID = rollupType.ID;
                                        prop.SiteComponentPropertyID = property.ID;
                                        alRollUpValuesCalculatedSiteProperties.Add(prop);
                                    }
                                }
                            }

                        }
                    }
                    // Each level processed here gets an entry, even an empty list, so the lookup
                    // in phase two finds a list for that level.
                    htRollUpValuesCalculatedSiteProperties.Add(level.LevelID, alRollUpValuesCalculatedSiteProperties);
                }
            }
            catch
            {

            }

            // Phase two sums the property values of each rate roll-up type per level and mode,
            // then writes the sums into the existing roll-up value objects.
            try
            {
                //for every level rollup values for rollup types FuelRate, PowerRate, SteamRate are calculated.
                foreach (BELLATORLevel level in levels)
                {
                    ArrayList rollUpSiteComponentProperties = htRollUpValuesCalculatedSiteProperties[level.LevelID] as ArrayList;
                    if (rollUpSiteComponentProperties != null)
                    {
                        // A level with no roll-up properties is skipped, so its stored roll-up
                        // values keep whatever they held before.
                        if (rollUpSiteComponentProperties.Count > 0)
                        {
                            foreach (BELLATORRollUpType rollupType in BELLATORModel.RollUpTypes)
                            {
                                //current or baseline or reference
                                double dCurrent = 0.0, dBaseLine = 0.0, dReference = 0.0;
                                // The three accumulators are reset for each roll-up type within
                                // each level; only the three rate types are summed here, and cost
                                // and index types are handled in phase three.
                                if (rollupType.RollUpType == "FuelRate" || rollupType.RollUpType == "SteamRate" || rollupType.RollUpType == "PowerRate")
                                {
                                    //loop through all the properties
                                    for (int propertyCount = 0; propertyCount < rollUpSiteComponentProperties.Count; propertyCount++)
                                    {
                                        // Every list entry was created in phase one as a
                                        // RollUpValuesProperties, so the cast does not produce
                                        // null.
                                        RollUpValuesProperties property = rollUpSiteComponentProperties[propertyCount] as RollUpValuesProperties;
                                        if (property.RollUpTypeID == rollupType.ID)
                                        {
                                            BELLATORSiteComponentPropertyValues propValues = BELLATORModel.PropertyValuesObj.GetPropValuesCollectionByPropID(property.SiteComponentPropertyID);
                                            if (propValues != null)
                                            {
                                                foreach (BELLATORSiteComponentPropertyValue propValue in propValues)
                                                {
                                                    // Mode "1" goes to current, "2" to baseline and "3"
                                                    // to reference; values of any other mode are
                                                    // ignored. For example, two mode "1" values of "10"
                                                    // and "5.5" give dCurrent = 15.5, and an unparsable
                                                    // value adds 0.
                                                    if (propValue.ModeID == "1")
                                                    {
                                                        dCurrent += ToRollUpDouble(propValue.PropertyValue);
                                                    }
                                                    else if (propValue.ModeID == "2")
                                                    {
                                                        dBaseLine += ToRollUpDouble(propValue.PropertyValue);
                                                    }
                                                    else if (propValue.ModeID == "3")
                                                    {
                                                        dReference += ToRollUpDouble(propValue.PropertyValue);
                                                    }

                                                }
                                            }
                                        }
                                    }

                                    // Sums are written only into roll-up value objects that
                                    // already exist for this level, type and mode; none are
                                    // created, and modes other than "1" to "3" are left untouched.
                                    foreach (BELLATORMode mode in BELLATORModel.ProjectModes)
                                    {
                                        BELLATORRollUpValue value = BELLATORModel.RollUpValues.GetRollUpValueObjByLevelAndRollUpTypeAndMode(level.LevelID, rollupType.ID, mode.ModeId);
                                        if (value != null)
                                        {
                                            if (mode.ModeId == "1")
                                            {
                                                value.RollUpValue = dCurrent.ToString();
                                            }
                                            else if (mode.ModeId == "2")
                                            {
                                                value.RollUpValue = dBaseLine.ToString();
                                            }
                                            else if (mode.ModeId == "3")
                                            {
                                                value.RollUpValue = dReference.ToString();
                                            }
                                        }

                                    }
                                }
                            }

                        }
                    }
                }
            }
            catch
            {

            }
            // Phase three turns rate roll-ups into costs (rate × effective price) and consumption
            // indices (rate ÷ dividing factor) for the same level and mode. Each value has its own
            // try, so one failure is logged and the loop moves on.
            try
            {

                //calculate costs
                foreach (BELLATORRollUpValue value in BELLATORModel.RollUpValues)
                {
                    try
                    {
                    // Values whose roll-up type is unknown, or is not one of the six types handled
                    // below, are left as they are.
                    BELLATORRollUpType rollupType = BELLATORModel.RollUpTypes.GetRollUpTypeByID(value.RollUpTypeID);
                    if (rollupType != null)
                    {
                        BELLATORRollUpValue rateValue = null;
                        double valueCost = 0.0;
                        // FuelCost reads the FuelRate roll-up from phase two and multiplies it by
                        // the fuel effective price property value for the same level and mode.
                        if (rollupType.RollUpType == "FuelCost")
                        {
                            BELLATORRollUpType rollupTypeRate = BELLATORModel.RollUpTypes.GetRollUpTypeByName("FuelRate");
                            // If no roll-up type is named FuelRate, or no rate value exists for
                            // this level and mode, the dereference throws and the inner catch logs
                            // it.
                            rateValue = BELLATORModel.RollUpValues.GetRollUpValueObjByLevelAndRollUpTypeAndMode(value.LevelID, rollupTypeRate.ID, value.ModeID);
                            // An empty rate leaves the cost value unchanged rather than setting it
                            // to zero.
                            if (rateValue.RollUpValue != null && rateValue.RollUpValue != "")
                            {
                                //detemine the fule effective site property for the level
                                BELLATOREffectivePrice effectivePirce = BELLATORModel.EffectivePrices.GetEffectivePriceObjForLevel(value.LevelID);
                                if (effectivePirce != null)
                                {
                                    // The effective price entry holds a master property ID; the
                                    // actual price is the value of a site component property
                                    // created from that master property.
                                    String dMasterSitePropertyID = effectivePirce.FuelEffectivePriceID;
                                    if (dMasterSitePropertyID != null)
                                    {
                                        BELLATORSiteComponentProperties props = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropsFromMasterPropertyID(dMasterSitePropertyID);
                                        if (props != null)
                                        {
                                            // Only the first site component property created from
                                            // that master property is used, read for the mode of
                                            // the roll-up value being computed.
                                            BELLATORSiteComponentPropertyValue propValue = BELLATORModel.PropertyValuesObj.GetPropValueBysiteCompAndModeID(props[0].ID, value.ModeID);
                                            if (propValue != null)
                                            {

                                                valueCost = Convert.ToDouble(rateValue.RollUpValue) * Convert.ToDouble(propValue.PropertyValue);
                                                value.RollUpValue = valueCost.ToString();
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else if (rollupType.RollUpType == "SteamCost")
                        {
                            // SteamCost follows the same steps as FuelCost, using the SteamRate
                            // roll-up and the steam effective price property.
                            BELLATORRollUpType rollupTypeRate = BELLATORModel.RollUpTypes.GetRollUpTypeByName("SteamRate");
                            rateValue = BELLATORModel.RollUpValues.GetRollUpValueObjByLevelAndRollUpTypeAndMode(value.LevelID, rollupTypeRate.ID, value.ModeID);
                            if (rateValue.RollUpValue != null && rateValue.RollUpValue != "")
                            {
                                BELLATOREffectivePrice effectivePirce = BELLATORModel.EffectivePrices.GetEffectivePriceObjForLevel(value.LevelID);
                                if (effectivePirce != null)
                                {
                                    String dMasterSitePropertyID = effectivePirce.SteamEffectivePriceID;
                                    if (dMasterSitePropertyID != null)
                                    {
                                        BELLATORSiteComponentProperties props = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropsFromMasterPropertyID(dMasterSitePropertyID);
                                        if (props != null)
                                        {
                                            BELLATORSiteComponentPropertyValue propValue = BELLATORModel.PropertyValuesObj.GetPropValueBysiteCompAndModeID(props[0].ID, value.ModeID);
                                            if (propValue != null)
                                            {

                                                // Example: a steam rate of "50" and a price of "2"
                                                // give a cost of 100.
                                                valueCost = Convert.ToDouble(rateValue.RollUpValue) * Convert.ToDouble(propValue.PropertyValue);
                                                value.RollUpValue = valueCost.ToString();
                                            }
                                        }
                                    }
                                }
                            }

                        }
                        else if (rollupType.RollUpType == "PowerCost")
                        {
                            // PowerCost follows the same steps as FuelCost, using the PowerRate
                            // roll-up and the power effective price property.
                            BELLATORRollUpType rollupTypeRate = BELLATORModel.RollUpTypes.GetRollUpTypeByName("PowerRate");
                            rateValue = BELLATORModel.RollUpValues.GetRollUpValueObjByLevelAndRollUpTypeAndMode(value.LevelID, rollupTypeRate.ID, value.ModeID);
                            if (rateValue.RollUpValue != null && rateValue.RollUpValue != "")
                            {
                                BELLATOREffectivePrice effectivePirce = BELLATORModel.EffectivePrices.GetEffectivePriceObjForLevel(value.LevelID);
                                if (effectivePirce != null)
                                {
                                    String masterSitePropertyID = effectivePirce.PowerEffectivePriceID;
                                    if (masterSitePropertyID != null)
                                    {
                                        BELLATORSiteComponentProperties props = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropsFromMasterPropertyID(masterSitePropertyID);
                                        if (props != null)
                                        {
                                            BELLATORSiteComponentPropertyValue propValue = BELLATORModel.PropertyValuesObj.GetPropValueBysiteCompAndModeID(props[0].ID, value.ModeID);
                                            if (propValue != null)
                                            {

                                                valueCost = Convert.ToDouble(rateValue.RollUpValue) * Convert.ToDouble(propValue.PropertyValue);
                                                value.RollUpValue = valueCost.ToString();
                                            }
                                        }
                                    }
                                }
                            }

                        }
                        else if (rollupType.RollUpType == "FuelConsumptionIndex")
                        {
                            // FuelConsumptionIndex divides the FuelRate roll-up by the dividing
                            // factor property value for the level and mode.
                            BELLATORRollUpType rollupTypeRate = BELLATORModel.RollUpTypes.GetRollUpTypeByName("FuelRate");
                            rateValue = BELLATORModel.RollUpValues.GetRollUpValueObjByLevelAndRollUpTypeAndMode(value.LevelID, rollupTypeRate.ID, value.ModeID);
                            if (rateValue.RollUpValue != null && rateValue.RollUpValue != "")
                            {
                                BELLATOREffectivePrice effectivePirce = BELLATORModel.EffectivePrices.GetEffectivePriceObjForLevel(value.LevelID);
                                if (effectivePirce != null)
                                {
                                    // The fuel, steam and power indices all read the same
                                    // DividingFactorID, so one factor normalises all three rates
                                    // for a level.
                                    String dividingFactorMasterSitePropertyID = effectivePirce.DividingFactorID;
                                    if (dividingFactorMasterSitePropertyID != null)
                                    {
                                        BELLATORSiteComponentProperties props = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropsFromMasterPropertyID(dividingFactorMasterSitePropertyID);
                                        if (props != null)
                                        {
                                            BELLATORSiteComponentPropertyValue propValue = BELLATORModel.PropertyValuesObj.GetPropValueBysiteCompAndModeID(props[0].ID, value.ModeID);
                                            if (propValue != null)
                                            {

                                                // Example: a rate of 120 and a factor of 40 give 3.
                                                // Double division does not throw: a factor of 0
                                                // gives infinity, or NaN when the rate is also 0,
                                                // and that result is stored as text.
                                                valueCost = Convert.ToDouble(rateValue.RollUpValue) / Convert.ToDouble(propValue.PropertyValue);
                                                value.RollUpValue = valueCost.ToString();
                                            }
                                        }
                                    }
                                }
                            }

                        }
                        else if (rollupType.RollUpType == "SteamConsumptionIndex")
                        {
                            // SteamConsumptionIndex follows the same steps as
                            // FuelConsumptionIndex, using the SteamRate roll-up.
                            BELLATORRollUpType rollupTypeRate = BELLATORModel.RollUpTypes.GetRollUpTypeByName("SteamRate");
                            rateValue = BELLATORModel.RollUpValues.GetRollUpValueObjByLevelAndRollUpTypeAndMode(value.LevelID, rollupTypeRate.ID, value.ModeID);
                            if (rateValue.RollUpValue != null && rateValue.RollUpValue != "")
                            {
                                BELLATOREffectivePrice effectivePirce = BELLATORModel.EffectivePrices.GetEffectivePriceObjForLevel(value.LevelID);
                                if (effectivePirce != null)
                                {
                                    String dividingFactorMasterSitePropertyID = effectivePirce.DividingFactorID;
                                    if (dividingFactorMasterSitePropertyID != null)
                                    {
                                        BELLATORSiteComponentProperties props = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropsFromMasterPropertyID(dividingFactorMasterSitePropertyID);
                                        if (props != null)
                                        {
                                            BELLATORSiteComponentPropertyValue propValue = BELLATORModel.PropertyValuesObj.GetPropValueBysiteCompAndModeID(props[0].ID, value.ModeID);
                                            if (propValue != null)
                                            {

                                                valueCost = Convert.ToDouble(rateValue.RollUpValue) / Convert.ToDouble(propValue.PropertyValue);
                                                value.RollUpValue = valueCost.ToString();
                                            }
                                        }
                                    }
                                }
                            }


                        }
                        else if (rollupType.RollUpType == "PowerConsumptionIndex")
                        {
                            // PowerConsumptionIndex follows the same steps as
                            // FuelConsumptionIndex, using the PowerRate roll-up.
                            BELLATORRollUpType rollupTypeRate = BELLATORModel.RollUpTypes.GetRollUpTypeByName("PowerRate");
                            rateValue = BELLATORModel.RollUpValues.GetRollUpValueObjByLevelAndRollUpTypeAndMode(value.LevelID, rollupTypeRate.ID, value.ModeID);
                            if (rateValue.RollUpValue != null && rateValue.RollUpValue != "")
                            {
                                BELLATOREffectivePrice effectivePirce = BELLATORModel.EffectivePrices.GetEffectivePriceObjForLevel(value.LevelID);
                                if (effectivePirce != null)
                                {
                                    String dividingFactorMasterSitePropertyID = effectivePirce.DividingFactorID;
                                    if (dividingFactorMasterSitePropertyID != null)
                                    {
                                        BELLATORSiteComponentProperties props = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropsFromMasterPropertyID(dividingFactorMasterSitePropertyID);
                                        if (props != null)
                                        {
                                            BELLATORSiteComponentPropertyValue propValue = BELLATORModel.PropertyValuesObj.GetPropValueBysiteCompAndModeID(props[0].ID, value.ModeID);
                                            if (propValue != null)
                                            {

                                                valueCost = Convert.ToDouble(rateValue.RollUpValue) / Convert.ToDouble(propValue.PropertyValue);
                                                value.RollUpValue = valueCost.ToString();
                                            }
                                        }
                                    }
                                }
                            }

                        }
                    }
                    }
                    catch (Exception ex)
                    {
                        // The failure is logged at INFO level with the exception message only, and
                        // the value keeps its previous content.
                        Valnoria.Utils.MessageLogger.Logger.LogMessage("Roll up value could not be calculated: " + ex.Message, Valnoria.Utils.MessageLogger.Logger.Level.INFO);
                    }
                }
            }
            catch
            {

            }
            BELLATORRollUPValues rollUpValue = new BELLATORRollUPValues();
            // Only the changed roll-up values returned by GetChanges are passed to
            // DBManagerObj.CommitCollection; GetChanges is then called again and RefreshCollection
            // runs on that second result.
            rollUpValue = BELLATORModel.RollUpValues.GetChanges();
            DBManagerObj.CommitCollection(rollUpValue);
            BELLATORModel.RollUpValues.GetChanges().RefreshCollection();

        }

        /// <summary>
        /// Converts any value to text and parses it as a double in the current culture, returning 0
        /// instead of throwing. A null value becomes an empty string and gives 0, as does text such
        /// as "n/a", so bad inputs add nothing to a roll-up sum.
        /// </summary>
        private static double ToRollUpDouble(object propertyValue)
        {
            double result;
            return double.TryParse(Convert.ToString(propertyValue), out result) ? result : 0.0;
        }

        /// <summary>
        /// Completion callback for an asynchronous InternalBackFillDel call whose AsyncState is
        /// that same delegate. EndInvoke finishes the call and rethrows any exception the delegate
        /// raised, in which case the UI reset below does not run. The reset goes through
        /// MainFrame.Invoke because this callback does not run on the UI thread.
        /// </summary>
        void BackFillingCompleted(IAsyncResult ar)
        {
            InternalBackFillDel tempDell = (InternalBackFillDel)ar.AsyncState;
            tempDell.EndInvoke(ar);
            SetUIOnRunCompleteDel tempUIDel = new SetUIOnRunCompleteDel(SetUIOnRunComplete);
            MainFrame.Invoke(tempUIDel);

        }
        /// <summary>
        /// Returns the controls to their idle state, reversing the changes the run-start handler
        /// makes: Stop disabled, Run and barItem4 enabled, running and paused states cleared.
        /// </summary>
        private void SetUIOnRunComplete()
        {
            _uiManager.SetStopEnabled(false);
            _uiManager.SetRunningState(false);
            _mainframe.tblRun.Enabled = true;
            _mainframe.barItem4.Enabled = true;
            _uiManager.SetPauseSate(false);
        }

        /// <summary>
        /// Records, keyed by property value ID, the current value of each property listed for its
        /// component in HtRebuildWaterModelPropIds, clearing the previous snapshot first. It is
        /// started on a thread pool thread by the run-start handler. Hashtable.Add throws if the
        /// same value ID appears twice.
        /// </summary>
        private void TakeSnapShotForRebuildWaterModel()
        {
            //Get The Snapshot of Site Componenets for which the Water Model needs to be rebuilt

            _htSnapShotForRebuildWaterModel.Clear();

            foreach (BELLATORSiteComponentPropertyValue value in BELLATORModel.PropertyValuesObj)
            {
                // Property values whose site component property or master property cannot be found
                // are skipped.
                BELLATORSiteComponentProperty siteComponentProperty = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(value.GetPropertyID());
                if (siteComponentProperty != null)
                {
                    BELLATORMasterProperty masterCompProperty = BELLATORModel.MasterComponentPropertiesObj.GetMasterPropertyByID(siteComponentProperty.PropertyID);
                    if (masterCompProperty != null)
                    {
                        // HtRebuildWaterModelPropIds maps a component ID to the list of property
                        // IDs that matter for rebuilding the water model; components not in the
                        // map are skipped.
                        if (BELLATORModel.HtRebuildWaterModelPropIds.ContainsKey(masterCompProperty.ComponentID))
                        {
                            List<String> properies = BELLATORModel.HtRebuildWaterModelPropIds[masterCompProperty.ComponentID];
                            if (properies.Contains(siteComponentProperty.PropertyID))
                            {
                                _htSnapShotForRebuildWaterModel.Add(value.ID, value.PropertyValue);
                            }
                        }
                    }
                }
            }
        }


        #region RUN CONTROLLER RETLATED EVENT HANDLERS

        /// <summary>
        /// Handles the start of a run. It loads the script runner assembly from the application's
        /// startup folder into a new AppDomain named ScriptingAppDomain, creates
        /// BELLATORScriptRunner there and keeps the unwrapped proxy in _scriptRunner. Each run
        /// creates a new domain.
        /// </summary>
        private void _runController_RunStarted(RunStartedEventArgs e)
        {
            _scriptingAppDomain = AppDomain.CreateDomain("ScriptingAppDomain");
            AssemblyName assemblyName = AssemblyName.GetAssemblyName(Application.StartupPath + "\\Valnoria.Elronor.ScriptRunner.dll");
            _scriptingAppDomain.Load(assemblyName);
            System.Runtime.Remoting.ObjectHandle handle = _scriptingAppDomain.CreateInstance(assemblyName.Name, "Valnoria.Elronor.ScriptRunner.BELLATORScriptRunner");
            _scriptRunner = (BELLATORScriptRunner)handle.Unwrap();

            // The snapshot runs through BeginInvoke with no callback, so it proceeds in the
            // background while the UI is switched to running, and nothing waits for it here.
            ProcessSnapShotForRebuildWaterModelDel tempProcessSnapShotForRebuildWaterModelDel = new ProcessSnapShotForRebuildWaterModelDel(TakeSnapShotForRebuildWaterModel);
            tempProcessSnapShotForRebuildWaterModelDel.BeginInvoke(null, null);
            Valnoria.Utils.MessageLogger.Logger.LogMessage("RUN CYCLE STARTED", Valnoria.Utils.MessageLogger.Logger.Level.INFO);

            // These UI changes are undone by SetUIOnRunComplete when backfilling finishes; the two
            // methods must stay in step.
            _uiManager.ShowRunStatusDialog();
            _uiManager.SetStopEnabled(true);
            _uiManager.SetRunningState(true);
            _uiManager.HideRunControlPanelDialog();
            _mainframe.tblRun.Enabled = false;
            _mainframe.barItem4.Enabled = false;

            // Alerts from the previous run are cleared only when the ClearAlertsBetweenRun
            // preference is true.
            if (_bellatorOptions.GUIPreferencesObj.ClearAlertsBetweenRun == true)
                BELLATORAlert.Clear();
        }



        #endregion




        #region UPDATE THE OVERRIDES INFO
        /// <summary>
        /// Each of the four Update methods rebuilds _legendDetails with its matching Initialize
        /// method and then hands the list to the status bar. They differ only in which override
        /// collection is counted, so the status bar shows counts for whichever kind was refreshed
        /// last.
        /// </summary>
        public void UpdateOverridePoints()
        {
            Valnoria.CCLibrary.Controls.StatusBar stB = MainFrame.GetStatusBar();

            InitializeOverridePoints();

            stB.SetOverridesInfo(_legendDetails);
        }

        /// <summary>
        /// Refreshes the legend with InitializeAggregateOverridePoints.
        /// </summary>
        public void UpdateAggregateOverridePoints()
        {
            Valnoria.CCLibrary.Controls.StatusBar stB = MainFrame.GetStatusBar();
            
            InitializeAggregateOverridePoints();

            stB.SetOverridesInfo(_legendDetails);
        }

        /// <summary>
        /// Refreshes the legend with the aggregate group override counts.
        /// </summary>
        public void UpdataGrpAggOverridePoints()
        {
            Valnoria.CCLibrary.Controls.StatusBar stB = MainFrame.GetStatusBar();
            
            InitializeAggGroupOverridePoints();

            stB.SetOverridesInfo(_legendDetails);
        }
        /// <summary>
        /// Refreshes the legend with the group override counts.
        /// </summary>
        public void UpdateGrpOverridePoints()
        {
            Valnoria.CCLibrary.Controls.StatusBar stB = MainFrame.GetStatusBar();
            InitializeGroupOverridePoints();

            stB.SetOverridesInfo(_legendDetails);
        }

        /// <summary>
        /// Initialize the calculation for Current Aggregate Group Override calcs.
        /// </summary>
        public void InitializeAggGroupOverridePoints()
        {
            // The list is cleared first, so when no confidence levels exist in the data store the
            // status bar receives an empty legend.
            _legendDetails.Clear();
            BELLATORAggGroupOverrides oAgg = BELLATORModel.ChildModel.GroupAggOverrides;
            BELLATORDataConfidenceLevels dataConLevels = BELLATORDataStoreObj.GetDataStoreObject(typeof(BELLATORDataConfidenceLevels)) as BELLATORDataConfidenceLevels;
            BELLATORDataConfidenceLevel curlvl;

            if (dataConLevels != null)
            {
                if (dataConLevels.Count > 0)
                {
                    int noOfOverride_hi = 0;
                    int noOfOverride_med = 0;
                    int noOfOverride_low = 0;

                    string hilabel = "";
                    string mdlabel = "";
                    string lolabel = "";
                    string curlvlid = "";

                    curlvlid = "1";
                    // Confidence level IDs have fixed meanings here: "1" labels the low count, "2"
                    // the medium count and "3" the high count. A null ConfidenceLevel gives an
                    // empty label.
                    curlvl = dataConLevels.GetConfidenceLevelFromID(curlvlid);
                    lolabel = curlvl.ConfidenceLevel == null ? "" : curlvl.ConfidenceLevel.ToString(SymConverter.Culture);

                    curlvlid = "2";
                    curlvl = dataConLevels.GetConfidenceLevelFromID(curlvlid);
                    mdlabel = curlvl.ConfidenceLevel == null ? "" : curlvl.ConfidenceLevel.ToString(SymConverter.Culture);

                    curlvlid = "3";
                    curlvl = dataConLevels.GetConfidenceLevelFromID(curlvlid);
                    hilabel = curlvl.ConfidenceLevel == null ? "" : curlvl.ConfidenceLevel.ToString(SymConverter.Culture);

                 

                    curlvlid = "";
                    foreach (BELLATORAggGroupOverride tmp in oAgg)
                    {
                        // A null confidence ID becomes "0", and IDs other than "1" to "3" fall
                        // through the switch uncounted. Example: overrides with IDs 3, 3, 1 and
                        // null give high 2, medium 0 and low 1.
                        curlvlid = tmp.DataConfidenceLevelID == null ? "0" : tmp.DataConfidenceLevelID.ToString(SymConverter.Culture);
                        curlvl = dataConLevels.GetConfidenceLevelFromID(curlvlid);

                        switch (curlvlid)
                        {
                            case "1":
                                noOfOverride_low++;
                                break;
                            case "2":
                                noOfOverride_med++;
                                break;
                            case "3":
                                noOfOverride_hi++;
                                break;

                        }

                    }
                    // Legend entries are added in the order high, medium, low, each pairing a
                    // level label with its count as text.
                    Valnoria.LightRidge.DataQualityConfiguration.LegendDetail hiOver = new Valnoria.LightRidge.DataQualityConfiguration.LegendDetail();
                    hiOver.Name = hilabel;
                    hiOver.Value = (noOfOverride_hi).ToString(SymConverter.Culture);
                    _legendDetails.Add(hiOver);


                    Valnoria.LightRidge.DataQualityConfiguration.LegendDetail mdOver = new Valnoria.LightRidge.DataQualityConfiguration.LegendDetail();
                    mdOver.Name = mdlabel;
                    mdOver.Value = (noOfOverride_med).ToString(SymConverter.Culture);
                    _legendDetails.Add(mdOver);

                    Valnoria.LightRidge.DataQualityConfiguration.LegendDetail loOver = new Valnoria.LightRidge.DataQualityConfiguration.LegendDetail();
                    loOver.Name = lolabel;
                    loOver.Value = (noOfOverride_low).ToString(SymConverter.Culture);
                    _legendDetails.Add(loOver);

                }
            }
        }
        /// <summary>
        /// Initialize the calcs for the group override in current group calcs
        /// </summary>
        public void InitializeGroupOverridePoints()
        {
            // Same counting as InitializeAggGroupOverridePoints, applied to
            // ChildModel.GroupOverrides; it also clears the shared _legendDetails list first, so
            // an empty legend results when there are no confidence levels.
            _legendDetails.Clear();
            BELLATORGroupOverrides g_over = BELLATORModel.ChildModel.GroupOverrides;
            BELLATORDataConfidenceLevels dataConLevels = BELLATORDataStoreObj.GetDataStoreObject(typeof(BELLATORDataConfidenceLevels)) as BELLATORDataConfidenceLevels;
            BELLATORDataConfidenceLevel curlvl;

            if (dataConLevels != null)
            {
                if (dataConLevels.Count > 0)
                {
                    int noOfOverride_hi = 0;
                    int noOfOverride_med = 0;
                    int noOfOverride_low = 0;

                    string hilabel = "";
                    string mdlabel = "";
                    string lolabel = "";
                    string curlvlid = "";

                    curlvlid = "1";
                    // The labels come from confidence levels "1" (low), "2" (medium) and "3"
                    // (high), as in the aggregate group method.
                    curlvl = dataConLevels.GetConfidenceLevelFromID(curlvlid);
                    lolabel = curlvl.ConfidenceLevel == null ? "" : curlvl.ConfidenceLevel.ToString(SymConverter.Culture);

                    curlvlid = "2";
                    curlvl = dataConLevels.GetConfidenceLevelFromID(curlvlid);
                    mdlabel = curlvl.ConfidenceLevel == null ? "" : curlvl.ConfidenceLevel.ToString(SymConverter.Culture);

                    curlvlid = "3";
                    curlvl = dataConLevels.GetConfidenceLevelFromID(curlvlid);
                    hilabel = curlvl.ConfidenceLevel == null ? "" : curlvl.ConfidenceLevel.ToString(SymConverter.Culture);



                    curlvlid = "";
                    foreach (BELLATORGroupOverride tmp in g_over)
                    {
                        // A null confidence ID becomes "0", and IDs other than "1" to "3" are not
                        // counted.
                        curlvlid = tmp.DataConfidenceLevelID == null ? "0" : tmp.DataConfidenceLevelID.ToString(SymConverter.Culture);
                        curlvl = dataConLevels.GetConfidenceLevelFromID(curlvlid);

                        switch (curlvlid)
                        {
                            case "1":
                                noOfOverride_low++;
                                break;
                            case "2":
                                noOfOverride_med++;
                                break;
                            case "3":
                                noOfOverride_hi++;
                                break;

                        }

                    }
                    // Entries are added high, medium, low so both methods give the status bar the
                    // same order.
                    Valnoria.LightRidge.DataQualityConfiguration.LegendDetail hiOver = new Valnoria.LightRidge.DataQualityConfiguration.LegendDetail();
                    hiOver.Name = hilabel;
                    hiOver.Value = (noOfOverride_hi).ToString(SymConverter.Culture);
                    _legendDetails.Add(hiOver);


                    Valnoria.LightRidge.DataQualityConfiguration.LegendDetail mdOver = new Valnoria.LightRidge.DataQualityConfiguration.LegendDetail();
                    mdOver.Name = mdlabel;
                    mdOver.Value = (noOfOverride_med).ToString(SymConverter.Culture);
                    _legendDetails.Add(mdOver);

                    Valnoria.LightRidge.DataQualityConfiguration.LegendDetail loOver = new Valnoria.LightRidge.DataQualityConfiguration.LegendDetail();
                    loOver.Name = lolabel;
                    loOver.Value = (noOfOverride_low).ToString(SymConverter.Culture);
                    _legendDetails.Add(loOver);
                }

                #endregion
            }
        }
    }
}
