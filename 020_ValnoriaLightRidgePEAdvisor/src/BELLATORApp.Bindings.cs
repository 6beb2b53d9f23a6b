/*
 * Keeps historian data objects and model property values tied together through binding managers,
 * and lets single values switch between their overridden field and their normal field.
 * SetPropertyHistorianBinding with no arguments rebuilds every historian-to-value binding on
 * _bindingManager from the mapping list. It records each pairing in _histPropHash for component
 * values or _histGroupPropHash for group qualifier values; its overload patches those bindings and
 * tables for a set of changed mappings. SetHistorianPropertyBinding builds the opposite direction,
 * from values to user historian data, on _compPropHistPropBindingManager. The Swap and Remove
 * methods find the historian object through those two tables, so they act only on values a binding
 * pass has registered; the RemoveCascadedBindings overloads rebind values to their derived-mode
 * counterparts on _cascadingBindingManager.
 */
using System;
using Valnoria.BusinessObjects;
using Valnoria.Lightridge.LRRUI;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.Utils;
using Valnoria.Utils.MessageLogger;
using System.Collections.Generic;
using Valnoria.LightRidge.Runcontrol;
using Valnoria.LightRidge.PEAdvisor.DataStore;
using DBOperation = Valnoria.Globals.Enums.DBOperation;
using MessageLogger = Valnoria.Utils.MessageLogger;

namespace Valnoria.LightRidge.PEAdvisor
{
    public partial class BELLATORApp
    {
        /// <summary>
        /// Copies each group override held by the child model onto its matching site group
        /// qualifier value; an override whose value ID matches no value is skipped without a log
        /// entry. No binding is touched here, but the overridden state and both value fields set
        /// here are what the binding passes below rely on.
        /// </summary>
        public void ApplyGroupOverrides()
        {
            BELLATORGroupOverrides groupOverrides = BELLATORModel.ChildModel.GroupOverrides;
            foreach (BELLATORGroupOverride groupOverride in groupOverrides)
            {
                string groupOverridePropID = groupOverride.SiteGroupPropertyQualifierValueID;
                // The override is matched to its value through SiteGroupPropertyQualifierValueID
                // alone, so each override can change at most one value.
                BELLATORSiteGroupPropertyQualifierValue siteGroupPropertyQualifierValue = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetSiteCompGroupPropFracValFromID(groupOverridePropID);
                if (siteGroupPropertyQualifierValue != null)
                {
                    siteGroupPropertyQualifierValue.IsOverrided = true;
                    siteGroupPropertyQualifierValue.DataConfidenceLevelID = groupOverride.DataConfidenceLevelID;

                    // PropertyValue receives the post-override number and OverridedValue the
                    // pre-override one, each passed through ConvertUOM with the override's UOM
                    // first and the value's own UOM ID second.
                    siteGroupPropertyQualifierValue.PropertyValue = ConvertUOM(groupOverride.UOM, siteGroupPropertyQualifierValue.GetUOMID(), groupOverride.PostOverrideValue);
                    siteGroupPropertyQualifierValue.OverridedValue = ConvertUOM(groupOverride.UOM, siteGroupPropertyQualifierValue.GetUOMID(), groupOverride.PreOverrideValue);

                }
            }
        }

        /// <summary>
        /// Full rebuild: drops every binding held by _bindingManager and clears the lookup tables
        /// before walking the mappings, so the Swap and Remove methods find nothing until this has
        /// run. Each usable mapping binds one historian data object's InterfaceValue to either a
        /// group qualifier value or a component property value, and records the pair in the
        /// matching table.
        /// </summary>
        public void SetPropertyHistorianBinding()
        {
            // Tracking stays off while bindings are rebuilt and is switched back on both on the
            // early return and after the loop.
            TrackingController.SetTracking(false);
            // The argument-free RemoveBinding runs before the mode check, so when the check fails
            // the method still leaves no historian bindings on _bindingManager.
            _bindingManager.RemoveBinding();
            // Binding is gated on CheckForBinding with mode ID "1", the same mode ID used for the
            // component value lookup further down.
            if (!CheckForBinding("1")) { TrackingController.SetTracking(true); return; }
            BELLATORHistPropCompPropMappings mainHistPropCompPropMaps = new BELLATORHistPropCompPropMappings();
            mainHistPropCompPropMaps = BELLATORModel.HistPropMaps;
            // The model's mapping collection is handed to the child model as well, before any
            // filtering.
            BELLATORModel.ChildModel.HistPropCompPropMappings = mainHistPropCompPropMaps;
            BELLATORHistDatas histData = BELLATORModel.HistDatas;

            BELLATORHistPropCompPropMappings histPropCompPropMapsToReturn = null;
            // With PET disabled only the latest mappings are used; with PET enabled the mappings
            // are filtered against the start time of the active run control data window.
            if (!GetOptions().EnablePET) histPropCompPropMapsToReturn = mainHistPropCompPropMaps.GetLatestMappings();
            else
            {
                DateTime startTime = ActiveRunControlSet.DataWindowObj.StartTime;
                histPropCompPropMapsToReturn = mainHistPropCompPropMaps.GetMappingsWithPET(startTime);
            }
            // All three tables are cleared together so they match the bindings about to be
            // rebuilt; nothing below refills _histPropHashforHandlingPET.
            _histPropHashforHandlingPET.Clear();
            _histPropHash.Clear();
            _histGroupPropHash.Clear();
            foreach (BELLATORHistPropCompPropMapping histPropCompPropMap in histPropCompPropMapsToReturn)
            {
                // Each mapping is handled inside its own try, so a failing mapping is logged and
                // the loop goes on with the next one.
                try
                {

                    // A null or empty SiteComponentPropValID marks a group mapping; a mapping with
                    // neither that nor a GroupPropertyValID is skipped without a log entry.
                    if (histPropCompPropMap.SiteComponentPropValID == null || histPropCompPropMap.SiteComponentPropValID == "")
                    {
                        if (histPropCompPropMap.GroupPropertyValID != null && histPropCompPropMap.GroupPropertyValID != "")
                        {
                            BELLATORSiteGroupPropertyQualifierValue grpPropQualValue = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetSiteCompGroupPropFracValFromID(histPropCompPropMap.GroupPropertyValID);
                            BELLATORHistData histDataUse = histData.GetHistDataFromHistTagUID(histPropCompPropMap.HistPropID);
                            // A group mapping is bound only when both its qualifier value and its
                            // historian data object, found by HistPropID, exist; otherwise it is
                            // skipped without logging.
                            if (histDataUse != null && grpPropQualValue != null)
                            {
                                // When the group value has an override, InterfaceValue is bound to
                                // OverridedValue; otherwise it is bound to PropertyValue with the
                                // extra false argument. SwapGroupPropBindings switches between
                                // these same two targets later.
                                BELLATORGroupOverride groupOverride = BELLATORModel.ChildModel.GroupOverrides.GetOverrideObjectByValueID(grpPropQualValue.SiteGroupPropertyQualifierValueID);
                                if (groupOverride != null)
                                {
                                    _bindingManager.AddBinding(histDataUse, "InterfaceValue", grpPropQualValue, "OverridedValue");
                                }
                                else
                                {
                                    _bindingManager.AddBinding(histDataUse, "InterfaceValue", grpPropQualValue, "PropertyValue", false);
                                }

                                // Registers the pairing by value ID for SwapGroupPropBindings and
                                // RemoveGroupPropBinding. A second mapping for the same group
                                // value reaches Add again after its binding was already added, and
                                // any exception from that Add is caught and logged below.
                                _histGroupPropHash.Add(grpPropQualValue.SiteGroupPropertyQualifierValueID, histDataUse);

                            }
                        }

                    }
                    else
                    {
                        // Component mappings look the value up by SiteComponentPropID and the
                        // fixed mode ID "1", not by SiteComponentPropValID as the incremental
                        // overload does.
                        BELLATORSiteComponentPropertyValue propValue = BELLATORModel.PropertyValuesObj.GetPropValueBysiteCompAndModeID(histPropCompPropMap.SiteComponentPropID, "1");
                        BELLATORHistData histDataUse = histData.GetHistDataFromHistTagUID(histPropCompPropMap.HistPropID);
                        if (histDataUse != null && propValue != null)
                        {
                            // Only the first mapping seen for a given value ID binds
                            // InterfaceValue and fills the table. Example: mappings A then B for
                            // value V bind only A's historian object, and _histPropHash[V] holds
                            // A's.
                            if (!_histPropHash.ContainsKey(propValue.ID))
                            {
                                // The override lookup uses the value's property ID and its mode
                                // ID; its presence picks OverridedValue over PropertyValue, as in
                                // the group branch.
                                BELLATOROverride overide = BELLATORModel.ChildModel.Overrides.GetOverrideObjectByPropertyAndModeID(propValue.SiteComponentPropertyID, propValue.ModeID);
                                if (overide != null)
                                {
                                    _bindingManager.AddBinding(histDataUse, "InterfaceValue", propValue, "OverridedValue");
                                }
                                else
                                {
                                    _bindingManager.AddBinding(histDataUse, "InterfaceValue", propValue, "PropertyValue", false);
                                }

                                _histPropHash.Add(propValue.ID, histDataUse);

                                BELLATORSiteComponentProperty siteCompProp = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(propValue.SiteComponentPropertyID);
                                BELLATORHistPropCompPropMapping mappingProp = BELLATORModel.HistPropMaps.GetMapObjectByMappingID(histPropCompPropMap.MappingId);
                                if (siteCompProp != null)
                                {
                                    // The site component property is stamped with the UID of the
                                    // historian data object now bound to its value.
                                    siteCompProp.HistTagID = histDataUse.HistTagUID;
                                }
                            }
                        }
                        else
                        {
                            // Logged when either the value or the historian data object is
                            // missing; no InterfaceValue binding and no table entry are made for
                            // this mapping.
                            MessageLogger.Logger.LogMessage("Could not Create Mapping for Site Component " + histPropCompPropMap.SiteComponentPropValID + " AND " + histPropCompPropMap.HistPropID, MessageLogger.Logger.Level.Error);
                        }

                        // This TimeStamp binding sits outside both the null check and the
                        // first-wins check, so it is added for every mapping that has a
                        // SiteComponentPropID, including second and later mappings of the same
                        // value.
                        if (histPropCompPropMap.SiteComponentPropID != null)
                        {
                            _bindingManager.AddBinding(histDataUse, "TimeStamp", propValue, "TimeStamp");

                        }

                    }
                }
                catch (Exception ex)
                {
                    // Only the two IDs of the failing mapping are logged, not the exception
                    // itself.
                    MessageLogger.Logger.LogMessage("Exception in Mapping for Site Component " + histPropCompPropMap.SiteComponentPropValID + " AND " + histPropCompPropMap.HistPropID, MessageLogger.Logger.Level.Error);
                }

            }

            TrackingController.SetTracking(true);
        }


        /// <summary>
        /// Incremental update for the given changed mappings: nothing is cleared up front. For each
        /// mapping the existing binding and table entry are removed and restored only when the
        /// mapping's ObjectState is Added or Updated, so a mapping in any other state ends up
        /// unbound and out of the tables.
        /// </summary>
        public void SetPropertyHistorianBinding(BELLATORHistPropCompPropMappings histPropMappings)
        {
            TrackingController.SetTracking(false);
            if (!CheckForBinding("1")) { TrackingController.SetTracking(true); return; }
            BELLATORHistPropCompPropMappings mainHistPropCompPropMaps = new BELLATORHistPropCompPropMappings();
            mainHistPropCompPropMaps = BELLATORModel.HistPropMaps;
            BELLATORModel.ChildModel.HistPropCompPropMappings = mainHistPropCompPropMaps;
            BELLATORHistDatas histData = BELLATORModel.HistDatas;

            BELLATORHistPropCompPropMappings histPropCompPropMapsToReturn = null;
            // With PET off the passed mappings are used as given; with PET on they are filtered by
            // the same data window start time as the full rebuild.
            if (!GetOptions().EnablePET) histPropCompPropMapsToReturn = histPropMappings;
            else
            {
                DateTime startTime = ActiveRunControlSet.DataWindowObj.StartTime;
                histPropCompPropMapsToReturn = histPropMappings.GetMappingsWithPET(startTime);
            }

            foreach (BELLATORHistPropCompPropMapping histPropCompPropMap in histPropCompPropMapsToReturn)
            {
                try
                {
                    // IDs are read from the model's own copy of the mapping, found by MappingId,
                    // while ObjectState and the log text come from the passed mapping. The model
                    // must hold a mapping with that ID, since its fields are read with no null
                    // check; a missing one ends in the catch below.
                    BELLATORHistPropCompPropMapping histPropCompPropMapObject = BELLATORModel.HistPropMaps.GetMapObjectByMappingID(histPropCompPropMap.MappingId);
                    
                    if (histPropCompPropMapObject.SiteComponentPropValID == null || histPropCompPropMapObject.SiteComponentPropValID == "")
                    {
                        if (histPropCompPropMapObject.GroupPropertyValID != null && histPropCompPropMapObject.GroupPropertyValID != "")
                        {
                            BELLATORSiteGroupPropertyQualifierValue grpPropQualValue = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetSiteCompGroupPropFracValFromID(histPropCompPropMapObject.GroupPropertyValID);
                            BELLATORHistData histDataUse = histData.GetHistDataFromHistTagUID(histPropCompPropMapObject.HistPropID);
                            if (histDataUse != null && grpPropQualValue != null)
                            {
                                BELLATORGroupOverride groupOverride = BELLATORModel.ChildModel.GroupOverrides.GetOverrideObjectByValueID(grpPropQualValue.SiteGroupPropertyQualifierValueID);
                                if (groupOverride != null)
                                {
                                    // Removal mirrors how the binding was added: no extra argument
                                    // for OverridedValue bindings, false for PropertyValue ones.
                                    _bindingManager.RemoveBinding(histDataUse, "InterfaceValue", grpPropQualValue);
                                    if (histPropCompPropMap.ObjectState == DBOperation.Added || histPropCompPropMap.ObjectState == DBOperation.Updated)
                                        _bindingManager.AddBinding(histDataUse, "InterfaceValue", grpPropQualValue, "OverridedValue");
                                }
                                else
                                {
                                    _bindingManager.RemoveBinding(histDataUse, "InterfaceValue", grpPropQualValue, false);
                                    if (histPropCompPropMap.ObjectState == DBOperation.Added || histPropCompPropMap.ObjectState == DBOperation.Updated)
                                        _bindingManager.AddBinding(histDataUse, "InterfaceValue", grpPropQualValue, "PropertyValue", false);
                                }

                                // Table entries follow the same rule: any existing entry is
                                // dropped and one pointing at this historian object is added only
                                // for Added or Updated mappings. The latest mapping therefore wins
                                // here, whereas the full rebuild keeps the first.
                                if (!_histGroupPropHash.ContainsKey(grpPropQualValue.SiteGroupPropertyQualifierValueID))
                                {
                                    if (histPropCompPropMap.ObjectState == DBOperation.Added || histPropCompPropMap.ObjectState == DBOperation.Updated)
                                        _histGroupPropHash.Add(grpPropQualValue.SiteGroupPropertyQualifierValueID, histDataUse);

                                }
                                else
                                {
                                    _histGroupPropHash.Remove(grpPropQualValue.SiteGroupPropertyQualifierValueID);
                                    if (histPropCompPropMap.ObjectState == DBOperation.Added || histPropCompPropMap.ObjectState == DBOperation.Updated)
                                        _histGroupPropHash.Add(grpPropQualValue.SiteGroupPropertyQualifierValueID, histDataUse);
                                }

                            }
                        }
                    }
                    else
                    {
                        // Here the value is found by SiteComponentPropValID through
                        // FindBySiteComponentPropID, not by property ID and mode "1" as in the
                        // full rebuild.
                        BELLATORSiteComponentPropertyValue propValue = BELLATORModel.PropertyValuesObj.FindBySiteComponentPropID(histPropCompPropMapObject.SiteComponentPropValID);
                        BELLATORHistData histDataUse = histData.GetHistDataFromHistTagUID(histPropCompPropMapObject.HistPropID);
                        if (histDataUse != null && propValue != null)
                        {
                            // The override check is the same as in the full rebuild, so an Updated
                            // mapping is rebound to OverridedValue or PropertyValue according to
                            // the value's current override state.
                            BELLATOROverride overide = BELLATORModel.ChildModel.Overrides.GetOverrideObjectByPropertyAndModeID(propValue.SiteComponentPropertyID, propValue.ModeID);
                            if (overide != null)
                            {
                                _bindingManager.RemoveBinding(histDataUse, "InterfaceValue", propValue);
                                if (histPropCompPropMap.ObjectState == DBOperation.Added || histPropCompPropMap.ObjectState == DBOperation.Updated)
                                    _bindingManager.AddBinding(histDataUse, "InterfaceValue", propValue, "OverridedValue");
                            }
                            else
                            {

                                _bindingManager.RemoveBinding(histDataUse, "InterfaceValue", propValue, false);
                                if (histPropCompPropMap.ObjectState == DBOperation.Added || histPropCompPropMap.ObjectState == DBOperation.Updated)
                                    _bindingManager.AddBinding(histDataUse, "InterfaceValue", propValue, "PropertyValue", false);
                            }

                            // Example: an Updated mapping for value V moves _histPropHash[V] to
                            // the new historian object; a mapping in any other state leaves V with
                            // no entry, so later SwapBindings calls on V do nothing.
                            if (!_histPropHash.ContainsKey(propValue.ID))
                            {
                                if (histPropCompPropMap.ObjectState == DBOperation.Added || histPropCompPropMap.ObjectState == DBOperation.Updated)
                                    _histPropHash.Add(propValue.ID, histDataUse);
                            }
                            else
                            {
                                _histPropHash.Remove(propValue.ID);
                                if (histPropCompPropMap.ObjectState == DBOperation.Added || histPropCompPropMap.ObjectState == DBOperation.Updated)
                                    _histPropHash.Add(propValue.ID, histDataUse);
                            }
                        }
                        else
                        {
                            MessageLogger.Logger.LogMessage("Could not Create Mapping for Site Component " + histPropCompPropMap.SiteComponentPropValID + " AND " + histPropCompPropMap.HistPropID, MessageLogger.Logger.Level.Error);
                        }
                        // TimeStamp bindings are reset for each value that
                        // GetPropertyValuesFromPropID returns for the passed mapping's
                        // SiteComponentPropID, not only for the one value bound above.
                        if (histPropCompPropMapObject.SiteComponentPropID != null)
                        {
                            foreach (BELLATORSiteComponentPropertyValue propValueBind in BELLATORModel.PropertyValuesObj.GetPropertyValuesFromPropID(histPropCompPropMap.SiteComponentPropID))
                            {
                                _bindingManager.RemoveBinding(histDataUse, "TimeStamp", propValueBind);
                                if (histPropCompPropMap.ObjectState == DBOperation.Added || histPropCompPropMap.ObjectState == DBOperation.Updated)
                                    _bindingManager.AddBinding(histDataUse, "TimeStamp", propValueBind, "TimeStamp");
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageLogger.Logger.LogMessage("Exception in Mapping for Site Component " + histPropCompPropMap.SiteComponentPropValID + " AND " + histPropCompPropMap.HistPropID, MessageLogger.Logger.Level.Error);
                }

            }

            TrackingController.SetTracking(true);
        }



        /// <summary>
        /// Builds bindings in the other direction: each mapped model value's PropertyValue is
        /// paired with a user historian data object's InterfaceValue, with the value passed first
        /// and the historian data second, the reverse of SetPropertyHistorianBinding. It does not
        /// call CheckForBinding and fills no lookup table.
        /// </summary>
        public void SetHistorianPropertyBinding()
        {
            TrackingController.SetTracking(false);
            // Previous bindings are dropped first, and the BindingCalled handler is detached
            // before being attached, so repeated calls leave exactly one attachment; detaching a
            // delegate that is not attached changes nothing.
            _compPropHistPropBindingManager.RemoveBinding();
            _compPropHistPropBindingManager.BindingCalled -= new BELLATORBindingManager.BindingCallDel(_compPropHistPropBindingManager_BindingCalled);
            _compPropHistPropBindingManager.BindingCalled += new BELLATORBindingManager.BindingCallDel(_compPropHistPropBindingManager_BindingCalled);
            BELLATORCompPropHistPropMappings mainCompPropHistPropMaps = new BELLATORCompPropHistPropMappings();
            mainCompPropHistPropMaps = BELLATORModel.CompPropHistPropMappings;
            // Historian objects here come from UserHistDatas, not from HistDatas as in the forward
            // binding.
            BELLATORUserHistDatas histData = BELLATORModel.UserHistDatas;

            BELLATORCompPropHistPropMappings histPropCompPropMapsToReturn = null;
            // Mapping selection follows the same PET rule as the forward binding, applied to the
            // model's CompPropHistPropMappings.
            if (!GetOptions().EnablePET) histPropCompPropMapsToReturn = mainCompPropHistPropMaps.GetLatestMappings();
            else
            {
                DateTime startTime = ActiveRunControlSet.DataWindowObj.StartTime;
                histPropCompPropMapsToReturn = mainCompPropHistPropMaps.GetMappingsWithPET(startTime);
            }
            foreach (BELLATORCompPropHistPropMapping compPropHistPropMap in histPropCompPropMapsToReturn)
            {
                try
                {
                    if (compPropHistPropMap.SiteComponentPropValID == null || compPropHistPropMap.SiteComponentPropValID == "")
                    {
                        if (compPropHistPropMap.GroupPropertyValID != null && compPropHistPropMap.GroupPropertyValID != "")
                        {
                            BELLATORSiteGroupPropertyQualifierValue grpPropQualValue = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetSiteCompGroupPropFracValFromID(compPropHistPropMap.GroupPropertyValID);
                            BELLATORUserHistData histDataUse = histData.GetHistDataFromHistTagUID(compPropHistPropMap.HistPropID);
                            string siteCompPropID = compPropHistPropMap.SiteComponentPropID;
                            string grouPropID = grpPropQualValue.GroupPropertyID;
                            string lookupPropID = grpPropQualValue.LookUpPropertiesID;
                            string qualifierID = grpPropQualValue.QualifierID;
                            if (histDataUse != null && grpPropQualValue != null)
                            {
                                if (grpPropQualValue != null)
                                {
                                    // Group values always bind PropertyValue in this direction;
                                    // overrides are not consulted.
                                    _compPropHistPropBindingManager.AddBinding(grpPropQualValue, "PropertyValue", histDataUse, "InterfaceValue", false);
                                }


                            }
                        }


                    }
                    else
                    {

                        BELLATORUserHistData histDataUse = histData.GetHistDataFromHistTagUID(compPropHistPropMap.HistPropID);
                        string siteCompPropID = compPropHistPropMap.SiteComponentPropID;
                        // A component mapping needs a historian object and a SiteComponentPropID;
                        // the value is then found by SiteComponentPropValID, and a missing value
                        // is skipped without a log entry.
                        if (histDataUse != null && siteCompPropID != null)
                        {

                            BELLATORSiteComponentPropertyValue propValue = BELLATORModel.PropertyValuesObj.FindBySiteComponentPropID(compPropHistPropMap.SiteComponentPropValID);
                            if (propValue != null)
                            {
                                _compPropHistPropBindingManager.AddBinding(propValue, "PropertyValue", histDataUse, "InterfaceValue", false);
                            }


                        }
                        else
                        {
                            MessageLogger.Logger.LogMessage("Could not Create Mapping for Site Component " + compPropHistPropMap.SiteComponentPropValID + " AND " + compPropHistPropMap.HistPropID, MessageLogger.Logger.Level.Error);
                        }
                        if (compPropHistPropMap.SiteComponentPropID != null)
                        {
                            // These TimeStamp bindings use the forward side: the historian object
                            // comes from HistDatas and the binding goes on _bindingManager. This
                            // method does not clear _bindingManager, so they stay until the next
                            // full SetPropertyHistorianBinding run clears it.
                            BELLATORHistData hdObj = BELLATORModel.HistDatas.GetHistDataFromHistTagUID(compPropHistPropMap.HistPropID);
                            foreach (BELLATORSiteComponentPropertyValue propValueBind in BELLATORModel.PropertyValuesObj.GetPropertyValuesFromPropID(compPropHistPropMap.SiteComponentPropID))
                            {
                                _bindingManager.AddBinding(hdObj, "TimeStamp", propValueBind, "TimeStamp",false);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageLogger.Logger.LogMessage("Exception in Mapping for Site Component " + compPropHistPropMap.SiteComponentPropValID + " AND " + compPropHistPropMap.HistPropID, MessageLogger.Logger.Level.Error);
                }

            }

            TrackingController.SetTracking(true);
        }
        /// <summary>
        /// Switches which field of a component value the historian's InterfaceValue feeds: true
        /// selects OverridedValue, false selects PropertyValue. It acts only on values with a
        /// non-null entry in _histPropHash, filled by the SetPropertyHistorianBinding passes.
        /// </summary>
        public void SwapBindings(BELLATORSiteComponentPropertyValue bellatorSiteCompPropVal, bool switchFlag)
        {
            if (_histPropHash[bellatorSiteCompPropVal.ID] != null)
            {
                // The table entry is cast with as, so an entry that is not a BELLATORHistData is
                // ignored too.
                BELLATORHistData bellatorHistObj = _histPropHash[bellatorSiteCompPropVal.ID] as BELLATORHistData;

                if (bellatorHistObj != null)
                {
                    if (switchFlag)
                    {
                        _bindingManager.RemoveBinding(bellatorHistObj, "InterfaceValue", bellatorSiteCompPropVal);
                        _bindingManager.AddBinding(bellatorHistObj, "InterfaceValue", bellatorSiteCompPropVal, "OverridedValue");
                    }
                    else
                    {
                        _bindingManager.RemoveBinding(bellatorHistObj, "InterfaceValue", bellatorSiteCompPropVal);
                        // This uses the four-argument form of AddBinding, whereas the binding
                        // passes add PropertyValue bindings with a trailing false.
                        _bindingManager.AddBinding(bellatorHistObj, "InterfaceValue", bellatorSiteCompPropVal, "PropertyValue");
                    }
                }
            }
        }
        /// <summary>
        /// Drops only the InterfaceValue binding; the _histPropHash entry stays, so a later
        /// SwapBindings call can still find the historian object and bind it again.
        /// </summary>
        public void RemoveBinding(BELLATORSiteComponentPropertyValue bellatorSiteCompPropVal)
        {
            if (_histPropHash[bellatorSiteCompPropVal.ID] != null)
            {
                BELLATORHistData bellatorHistObj = _histPropHash[bellatorSiteCompPropVal.ID] as BELLATORHistData;

                if (bellatorHistObj != null)
                {
                    _bindingManager.RemoveBinding(bellatorHistObj, "InterfaceValue", bellatorSiteCompPropVal);
                }
            }
        }
        /// <summary>
        /// Removes and, when allowed, rebinds the cascading link between this value and its
        /// counterpart in the mode derived from its Derivation. The counterpart is the same site
        /// component property's value in that mode, and its ActualPropertyValue is tied to this
        /// value's OverridedValue when switchFlag is true or ProxyPropertyValue when false. The
        /// rebind happens only if CheckForBinding passes for this value's ModeID; otherwise the
        /// link is just removed.
        /// </summary>
        public void RemoveCascadedBindings(BELLATORSiteComponentPropertyValue bellatorSiteCompPropVal, bool switchFlag)
        {
            if (bellatorSiteCompPropVal.Derivation != null)
            {
                // A null Derivation, or one that yields no mode ID, means no counterpart, and
                // nothing changes.
                string derivableModeId = BELLATORModel.ModeCodes.GetModeIDFromDerivation(bellatorSiteCompPropVal.Derivation);
                if (derivableModeId != null)
                {
                    // GetSiteCompPropFromID must find the property, since its result is used
                    // without a check.
                    BELLATORSiteComponentPropertyValue bellatorSiteCompPropValueCascaded = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(bellatorSiteCompPropVal.SiteComponentPropertyID).GetValueObjectForPropertyMode(derivableModeId);
                    if (switchFlag)
                    {
                        _cascadingBindingManager.RemoveBinding(bellatorSiteCompPropValueCascaded, "ActualPropertyValue", bellatorSiteCompPropVal);
                        if (CheckForBinding(bellatorSiteCompPropVal.ModeID)) _cascadingBindingManager.AddBinding(bellatorSiteCompPropValueCascaded, "ActualPropertyValue", bellatorSiteCompPropVal, "OverridedValue");
                    }
                    else
                    {
                        _cascadingBindingManager.RemoveBinding(bellatorSiteCompPropValueCascaded, "ActualPropertyValue", bellatorSiteCompPropVal);
                        if (CheckForBinding(bellatorSiteCompPropVal.ModeID)) _cascadingBindingManager.AddBinding(bellatorSiteCompPropValueCascaded, "ActualPropertyValue", bellatorSiteCompPropVal, "ProxyPropertyValue");
                    }
                }
            }
        }
        /// <summary>
        /// Aggregate form of the overload above: the counterpart is the aggregate's value for the
        /// derived mode, found through AggregatePropertiesObj by AggregateID, with the same remove,
        /// check and rebind steps.
        /// </summary>
        public void RemoveCascadedBindings(BELLATORAggregatePropertyValue bellatorAggregatepPropVal, bool switchFlag)
        {
            if (bellatorAggregatepPropVal.Derivation != null)
            {
                string derivableModeId = BELLATORModel.ModeCodes.GetModeIDFromDerivation(bellatorAggregatepPropVal.Derivation);
                if (derivableModeId != null)
                {
                    BELLATORAggregatePropertyValue bellatorAggregatePropValueCascaded = BELLATORModel.AggregatePropertiesObj.GetAggregatePropFromID(bellatorAggregatepPropVal.AggregateID).GetValueObjectForPropertyMode(derivableModeId);
                    if (switchFlag)
                    {
                        _cascadingBindingManager.RemoveBinding(bellatorAggregatePropValueCascaded, "ActualPropertyValue", bellatorAggregatepPropVal);
                        if (CheckForBinding(bellatorAggregatepPropVal.ModeID)) _cascadingBindingManager.AddBinding(bellatorAggregatePropValueCascaded, "ActualPropertyValue", bellatorAggregatepPropVal, "OverridedValue");
                    }
                    else
                    {
                        _cascadingBindingManager.RemoveBinding(bellatorAggregatePropValueCascaded, "ActualPropertyValue", bellatorAggregatepPropVal);
                        if (CheckForBinding(bellatorAggregatepPropVal.ModeID)) _cascadingBindingManager.AddBinding(bellatorAggregatePropValueCascaded, "ActualPropertyValue", bellatorAggregatepPropVal, "ProxyPropertyValue");
                    }
                }
            }
        }
        /// <summary>
        /// Group form of SwapBindings, keyed into _histGroupPropHash by GetID(). objPropVal must
        /// implement IPropertyValue: the as cast gives null otherwise, and GetID() then throws. The
        /// object itself, not the interface reference, is handed to the binding manager.
        /// </summary>
        public void SwapGroupPropBindings(object objPropVal, bool switchFlag)
        {
            IPropertyValue iPropVal = objPropVal as IPropertyValue;

            if (_histGroupPropHash[iPropVal.GetID()] != null)
            {
                BELLATORHistData bellatorHistObj = _histGroupPropHash[iPropVal.GetID()] as BELLATORHistData;

                if (bellatorHistObj != null)
                {
                    if (switchFlag)
                    {
                        _bindingManager.RemoveBinding(bellatorHistObj, "InterfaceValue", objPropVal);
                        _bindingManager.AddBinding(bellatorHistObj, "InterfaceValue", objPropVal, "OverridedValue");
                    }
                    else
                    {
                        _bindingManager.RemoveBinding(bellatorHistObj, "InterfaceValue", objPropVal);
                        _bindingManager.AddBinding(bellatorHistObj, "InterfaceValue", objPropVal, "PropertyValue");
                    }
                }
            }
        }
        /// <summary>
        /// Drops only the InterfaceValue binding of a group value; its _histGroupPropHash entry
        /// stays, so SwapGroupPropBindings can still rebind it.
        /// </summary>
        public void RemoveGroupPropBinding(BELLATORSiteGroupPropertyQualifierValue siteGrpPropQualValue)
        {
            if (_histGroupPropHash[siteGrpPropQualValue.SiteGroupPropertyQualifierValueID] != null)
            {
                BELLATORHistData bellatorHistObj = _histGroupPropHash[siteGrpPropQualValue.SiteGroupPropertyQualifierValueID] as BELLATORHistData;

                if (bellatorHistObj != null)
                {
                    _bindingManager.RemoveBinding(bellatorHistObj, "InterfaceValue", siteGrpPropQualValue);
                }
            }
        }

        /// <summary>
        /// Object form of the component SwapBindings: the key is IPropertyValue.GetID() into
        /// _histPropHash, so objPropVal must implement IPropertyValue and be registered under that
        /// ID.
        /// </summary>
        public void SwapBindings(object objPropVal, bool switchFlag)
        {
            IPropertyValue iPropVal = objPropVal as IPropertyValue;

            if (_histPropHash[iPropVal.GetID()] != null)
            {
                BELLATORHistData bellatorHistObj = _histPropHash[iPropVal.GetID()] as BELLATORHistData;

                if (bellatorHistObj != null)
                {
                    if (switchFlag)
                    {
                        _bindingManager.RemoveBinding(bellatorHistObj, "InterfaceValue", objPropVal);
                        _bindingManager.AddBinding(bellatorHistObj, "InterfaceValue", objPropVal, "OverridedValue");
                    }
                    else
                    {
                        _bindingManager.RemoveBinding(bellatorHistObj, "InterfaceValue", objPropVal);
                        _bindingManager.AddBinding(bellatorHistObj, "InterfaceValue", objPropVal, "PropertyValue");
                    }
                }
            }
        }

        /// <summary>
        /// Type-neutral form of the cascading rebind: BELLATORModel.GetPropertyValueObject picks
        /// the counterpart from the object type, derived mode, property ID and component ID, and
        /// the remove, check and rebind steps are the same.
        /// </summary>
        public void RemoveCascadedBindings(object objPropVal, Type objectType, string propertyID, string compID, bool switchFlag)
        {
            IPropertyValue iPropVal = objPropVal as IPropertyValue;

            if (iPropVal.GetDerivation() != null)
            {
                string derivableModeId = BELLATORModel.ModeCodes.GetModeIDFromDerivation(iPropVal.GetDerivation());
                if (derivableModeId != null)
                {
                    object bellatorPropValueCascaded = BELLATORModel.GetPropertyValueObject(objectType, derivableModeId, propertyID, compID); ;
                    if (switchFlag)
                    {
                        _cascadingBindingManager.RemoveBinding(bellatorPropValueCascaded, "ActualPropertyValue", objPropVal);
                        // CheckForBinding is tested with the mode of objPropVal, not with the
                        // derived mode of the counterpart.
                        if (CheckForBinding(iPropVal.GetModeID())) _cascadingBindingManager.AddBinding(bellatorPropValueCascaded, "ActualPropertyValue", objPropVal, "OverridedValue");
                    }
                    else
                    {
                        _cascadingBindingManager.RemoveBinding(bellatorPropValueCascaded, "ActualPropertyValue", objPropVal);
                        if (CheckForBinding(iPropVal.GetModeID())) _cascadingBindingManager.AddBinding(bellatorPropValueCascaded, "ActualPropertyValue", objPropVal, "ProxyPropertyValue");
                    }
                }
            }
        }

        /// <summary>
        /// Same steps for group qualifier values: the counterpart is the qualifier value for the
        /// given group property, lookup property and qualifier in the derived mode. These are the
        /// three IDs a BELLATORSiteGroupPropertyQualifierValue exposes as GroupPropertyID,
        /// LookUpPropertiesID and QualifierID.
        /// </summary>
        public void RemoveCascadedBindings(object objPropVal, String groupPropID, string lookUpPropID, string qualifierID, bool switchFlag)
        {
            IPropertyValue iPropVal = objPropVal as IPropertyValue;

            if (iPropVal.GetDerivation() != null)
            {
                string derivableModeId = BELLATORModel.ModeCodes.GetModeIDFromDerivation(iPropVal.GetDerivation());
                if (derivableModeId != null)
                {
                    object bellatorPropValueCascaded = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetQualifierValueObjectForPropertyMode(groupPropID, lookUpPropID, qualifierID, derivableModeId); ;
                    if (switchFlag)
                    {
                        _cascadingBindingManager.RemoveBinding(bellatorPropValueCascaded, "ActualPropertyValue", objPropVal);
                        if (CheckForBinding(iPropVal.GetModeID())) _cascadingBindingManager.AddBinding(bellatorPropValueCascaded, "ActualPropertyValue", objPropVal, "OverridedValue");
                    }
                    else
                    {
                        _cascadingBindingManager.RemoveBinding(bellatorPropValueCascaded, "ActualPropertyValue", objPropVal);
                        if (CheckForBinding(iPropVal.GetModeID())) _cascadingBindingManager.AddBinding(bellatorPropValueCascaded, "ActualPropertyValue", objPropVal, "ProxyPropertyValue");
                    }
                }
            }
        }
    }
}
