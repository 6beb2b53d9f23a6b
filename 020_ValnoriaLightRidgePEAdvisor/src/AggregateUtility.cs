using System;
using System.Collections.Generic;
using System.Collections;

using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects;


namespace Valnoria.LightRidge.PEAdvisor
{
    /// <summary>
    /// Keeps aggregate properties of equipment groups in step with master property definitions. All
    /// edits go into the shared BELLATORModel collections and are then written with CommitCollection on
    /// each collection's pending changes.
    /// </summary>
    public class AggregateUtility
    {
        /// <summary>
        /// Aliases of the shared BELLATORModel collections, set in the constructor. Both public
        /// methods add to and remove from these, then commit their GetChanges() and refresh them.
        /// </summary>
        BELLATORAggregates _objAggregates = null;
        BELLATORAggregateProperties _objAggregateProps = null;
        BELLATORAggregatePropertyValues _objAggregatePropVals = null;
        BELLATORAggregateEquipments _objAggregateEquips = null;
        BELLATORAggregateGroupedProperties _objAggregateGroupedProps = null;
        BELLATORAggregateGroupedPropertyValues _objAggregateGroupedPropVals = null;

        /// <summary>
        /// Locale used by ConverMasterPropToAggregateProp to pick the unit of measure text for each
        /// new aggregate property.
        /// </summary>
        string _LocaleID = null;
        private BELLATORApp _app = null;

        /// <summary>
        /// Helper that refills formulas and rebinds the aggregate grid, both when an
        /// AggregationRule changes and in CreateAggFormulas.
        /// </summary>
        AggregateDetails aggDetl = null;
        /// <summary>
        /// Needs an BELLATORApp stored in the AppDomain under "AppObject" before construction, because
        /// its locale and database manager are read right away. The collection fields point at the
        /// shared BELLATORModel instances, so every change made here is visible to the rest of the
        /// application.
        /// </summary>
        public AggregateUtility()
        {
            _app = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
            _LocaleID = _app.AppLocaleID;
            aggDetl = new AggregateDetails();
            _objAggregates = BELLATORModel.AggregatesObj;
            _objAggregateEquips = BELLATORModel.AggregateEquipmentsObj;
            _objAggregateProps = BELLATORModel.AggregatePropertiesObj;
            _objAggregatePropVals = BELLATORModel.AggregatePropertyValuesObj;
            _objAggregateGroupedProps = BELLATORModel.AggregateGroupedPropertiesObj;
            _objAggregateGroupedPropVals = BELLATORModel.AggregateGroupedPropertyValuesObj;
        }

        /// <summary>
        /// With isAggregatable true, adds a new aggregate property built from objMasterProp to each
        /// aggregate of the master property's component, plus its values or grouped children. With
        /// false, removes every aggregate property whose MasterPropertyID equals the master PropID,
        /// together with its formulas and values. Either way it ends by committing and refreshing
        /// all five aggregate collections.
        /// </summary>
        public void UpdateAggregateProperties(BELLATORMasterProperty objMasterProp, bool isAggregatable)
        {
            // A null ComponentID becomes "", so the lookup below runs with an empty key instead of
            // throwing.
            string sCompTypeID = objMasterProp.ComponentID == null ? "" : objMasterProp.ComponentID.ToString(SymConverter.Culture);

            int count;
            BELLATORAggregateProperties aggreateProps;
            ArrayList aggreateEquipmentArr = new ArrayList();
            ArrayList lscpArr = new ArrayList();
            ArrayList lscpvArr = new ArrayList();
            ArrayList lscgpArr = new ArrayList();
            BELLATORAggregates objAggregates = _objAggregates.GetAggregatesByMasterComponentID(sCompTypeID);
            if (isAggregatable == true)
            {
                foreach (BELLATORAggregate aggregate in objAggregates)
                {
                    BELLATORAggregateProperty lscp = ConverMasterPropToAggregateProp(objMasterProp, aggregate.AggregateID);
                    lscpArr.Add(lscp);
                    aggregate.AggregateProperties.Add(lscp);

                    // Type "1" is handled as a simple property with direct values. Any other type
                    // gets grouped properties instead, matching the "Simple Properties" and
                    // "Grouped properties" branches of the batch overload.
                    if (objMasterProp.Type == "1")
                    {
                        // ModeID true means the property varies by mode, so one value is made per
                        // non-default project mode. For example, modes [default, "1", "2"] give
                        // two values with ModeIDs "1" and "2".
                        if (lscp.ModeID == true)
                        {
                            for (int iCount = 0; iCount < BELLATORModel.ProjectModes.Count; iCount++)
                            {
                                BELLATORMode objMode = BELLATORModel.ProjectModes[iCount];
                                if (objMode.IsDefault == true)
                                    continue;
                                BELLATORAggregatePropertyValue lscpTmp = new BELLATORAggregatePropertyValue();
                                lscpTmp.ModeID = objMode.ModeId;
                                // The value is tied to its aggregate property through lscp.ID, not
                                // to the aggregate's own ID.
                                lscpTmp.AggregateID = lscp.ID;
                                lscpTmp.IsEditable = true;
                                string strVal = objMasterProp.Direction == null ? "" : objMasterProp.Direction.ToString(SymConverter.Culture);
                                lscpTmp.Direction = strVal;
                                // Example: a master direction of "3" across modes "1" and "2"
                                // gives the mode "1" value a direction of "1", while the mode "2"
                                // value keeps "3".
                                if ((strVal == "Input/Output") || (strVal == "3"))
                                {
                                    if (objMode.ModeId == "1") // If operating mode property and direction is I/O, set direction as Input.
                                        lscpTmp.Direction = "1";
                                }
                                lscp.Values.Add(lscpTmp);
                                // Adding to the shared values collection is what makes the value
                                // show up in GetChanges() for the commit at the end of the method.
                                _objAggregatePropVals.Add(lscpTmp);
                                if (!lscpvArr.Contains(lscpTmp))
                                    lscpvArr.Add(lscpTmp);
                            }
                        }
                        else
                        {
                            // Properties that don't vary by mode get a single value under mode
                            // "0". This value keeps the master direction unchanged, because no
                            // mode "1" override applies.
                            BELLATORAggregatePropertyValue lscpTmp = new BELLATORAggregatePropertyValue();
                            lscpTmp.ModeID = "0";
                            lscpTmp.AggregateID = lscp.ID;
                            lscpTmp.IsEditable = true;
                            string strVal = objMasterProp.Direction == null ? "" : objMasterProp.Direction.ToString(SymConverter.Culture);
                            lscpTmp.Direction = strVal;
                            lscp.Values.Add(lscpTmp);
                            _objAggregatePropVals.Add(lscpTmp);
                            if (!lscpvArr.Contains(lscpTmp))
                                lscpvArr.Add(lscpTmp);
                        }
                    }
                    else
                    {
                        CreateAggregateGroupedProperties(lscp);
                    }
                }
            }
            else
            {
                // Removal runs in two passes. This pass only collects matches and clears their
                // formulas and grouped children, so aggregate.AggregateProperties is not changed
                // while it is being enumerated.
                foreach (BELLATORAggregate aggregate in objAggregates)
                {
                    foreach (BELLATORAggregateProperty lscp in aggregate.AggregateProperties)
                    {
                        if (objMasterProp.PropID == lscp.MasterPropertyID)
                        {
                            aggreateEquipmentArr.Add(lscp);
                            if (objMasterProp.Type != "1")
                            {
                                // Non-simple properties lose their grouped properties, their
                                // grouped values and those values' formulas. The helper commits
                                // these at once.
                                DeleteFormulasAndGPForAggregate(lscp);
                            }
                            else
                            {
                                DeleteFormulasForSimpleAggProp(lscp);
                            }
                        }
                    }
                }
                for (int iCount = 0; iCount < aggreateEquipmentArr.Count; iCount++)
                {
                    BELLATORAggregateProperty aggreateProp = aggreateEquipmentArr[iCount] as BELLATORAggregateProperty;
                    // Values are taken out of the shared values collection so their deletion is
                    // picked up by the commit below.
                    foreach (BELLATORAggregatePropertyValue prop in aggreateProp.Values)
                    {
                        _objAggregatePropVals.Remove(prop);
                    }

                    BELLATORAggregate obAggEquip = BELLATORModel.AggregatesObj.GetAggregateFromID(aggreateProp.AggregateID);

                    // A missing owning aggregate is tolerated: the property is still removed from
                    // the shared property collection.
                    if (obAggEquip != null)
                        obAggEquip.AggregateProperties.Remove(aggreateProp);
                    _objAggregateProps.Remove(aggreateProp);
                }
            }
            // Aggregates are committed first and unconditionally; the other collections are
            // committed only when they have pending changes. Every refresh comes after every
            // commit, so each GetChanges() still sees this call's edits.
            _app.DBManagerObj.CommitCollection(BELLATORModel.AggregatesObj.GetChanges());

            if (_objAggregateProps.GetChanges().Count > 0)
            {
                BELLATORAggregateProperties lAggCompProps = _objAggregateProps.GetChanges();
                _app.DBManagerObj.CommitCollection(lAggCompProps);
            }

            if (_objAggregatePropVals.GetChanges().Count > 0)
            {
                BELLATORAggregatePropertyValues lscpVals = _objAggregatePropVals.GetChanges();
                _app.DBManagerObj.CommitCollection(lscpVals);
            }

            if (_objAggregateGroupedProps.GetChanges().Count > 0)
            {
                BELLATORAggregateGroupedProperties lscgps = _objAggregateGroupedProps.GetChanges();
                _app.DBManagerObj.CommitCollection(lscgps);
            }

            if (_objAggregateGroupedPropVals.GetChanges().Count > 0)
            {
                BELLATORAggregateGroupedPropertyValues lscgpvs = _objAggregateGroupedPropVals.GetChanges();
                _app.DBManagerObj.CommitCollection(lscgpvs);
            }

            BELLATORModel.AggregatesObj.RefreshCollection();
            _objAggregateProps.RefreshCollection();
            _objAggregatePropVals.RefreshCollection();
            _objAggregateGroupedProps.RefreshCollection();
            _objAggregateGroupedPropVals.RefreshCollection();
        }

        /// <summary>
        /// For each value with a non-blank FormulaID, removes the matching formula from the shared
        /// formula collection, then commits and refreshes formulas at once. IDs that are null or
        /// only whitespace are skipped, and IDs not found in the collection are ignored.
        /// </summary>
        private void DeleteFormulasForSimpleAggProp(BELLATORAggregateProperty aggProp)
        {
            foreach (BELLATORAggregatePropertyValue lscpv in aggProp.Values)
            {
                if (lscpv.FormulaID != null && lscpv.FormulaID.Trim() != "")
                {
                    BELLATORFormula objForm = BELLATORModel.FormulasObj.GetFormulaObjFromID(lscpv.FormulaID);
                    if (objForm != null)
                        BELLATORModel.FormulasObj.Remove(objForm);
                }
            }
            if (BELLATORModel.FormulasObj.GetChanges().Count > 0)
            {
                _app.DBManagerObj.CommitCollection(BELLATORModel.FormulasObj.GetChanges());
                BELLATORModel.FormulasObj.RefreshCollection();
            }
        }
        /// <summary>
        /// Builds one grouped property per lookup property of the master property's type, each with
        /// values for every non-default mode or for mode "0". Example: two lookup properties, modes
        /// [default, "1", "2"], a non-data-array type with three qualifiers give two grouped
        /// properties with 2 × 3 = 6 values each.
        /// </summary>
        private void CreateAggregateGroupedProperties(BELLATORAggregateProperty lscp)
        {
            string sMasterPropID = lscp.MasterPropertyID;
            // GetMasterPropertyByID and getPropertyTypeForID are dereferenced directly, so an
            // unknown master property or type ID throws here.
            string propTypeID = BELLATORModel.MasterComponentPropertiesObj.GetMasterPropertyByID(sMasterPropID).Type;

            // Data-array types get one unqualified value per mode instead of one per qualifier;
            // see GenerateGroupedPropertyValues.
            bool isDataArray = BELLATORModel.ChildModel.PropertyTypes.getPropertyTypeForID(propTypeID).IsDataArray;

            BELLATORLookUpProperties lookupProps = BELLATORModel.LookUpProperties.getLookUpPropertiesForPropTypeID(propTypeID);
            foreach (BELLATORLookUpProperty lookupProp in lookupProps)
            {
                BELLATORAggregateGroupedProperty lscgp = new BELLATORAggregateGroupedProperty();
                lscgp.AggregatePropertyID = lscp.ID;
                lscgp.AttributeName = lookupProp.Name;
                lscgp.AttributeDescription = lookupProp.Description;
                lscgp.LookUpPropertiesID = lookupProp.LookUpPropertiesID;

                lscgp.UOMTypeID = BELLATORModel.MasterComponentPropertiesObj.GetMasterPropertyByID(sMasterPropID).MasterPropertyUOMTypeID;
                BELLATORMeasurementSystemDefinitions objMSDefs = (BELLATORMeasurementSystemDefinitions)_app.BELLATORDataStoreObj.GetDataStoreObject(typeof(BELLATORMeasurementSystemDefinitions));

                lscgp.ModeID = lscp.ModeID;
                lscgp.PropertyID = lookupProp.PropertyID;
                lscgp.MasterPropID = sMasterPropID;

                // The mode handling follows the simple-property path: the default mode is skipped
                // when the property is mode dependent, otherwise "0" is used.
                if (lscgp.ModeID == true)
                {
                    for (int iCount = 0; iCount < BELLATORModel.ProjectModes.Count; iCount++)
                    {
                        BELLATORMode objMode = BELLATORModel.ProjectModes[iCount];
                        if (objMode.IsDefault == true)
                            continue;
                        GenerateGroupedPropertyValues(lscgp, objMode.ModeId, isDataArray);
                    }
                }
                else
                {
                    GenerateGroupedPropertyValues(lscgp, "0", isDataArray);
                }
                // The grouped property is registered in the shared collection for committing, and
                // linked to its parent aggregate property, only after its values are generated.
                _objAggregateGroupedProps.Add(lscgp);
                lscp.GroupPpties.Add(lscgp);
            }
        }
        /// <summary>
        /// Data-array properties get exactly one value with no qualifier. Others get one value per
        /// lookup qualifier found for the grouped property's PropertyID; when there are no
        /// qualifiers, no value is created.
        /// </summary>
        private void GenerateGroupedPropertyValues(BELLATORAggregateGroupedProperty lscgp, string sModeID, bool bDataArrays)
        {
            string propID = lscgp.PropertyID == null ? "" : lscgp.PropertyID.ToString(SymConverter.Culture);
            if (bDataArrays == true)
            {
                CreateAggregateGroupedPropValue(lscgp, sModeID, null);
            }
            else
            {
                BELLATORLookUpQualifiers lookupQualifiers = BELLATORModel.LookUpQualifiers.getLookUpQualifiersForPropType(propID);

                foreach (BELLATORLookUpQualifier lookupQualifier in lookupQualifiers)
                {

                    CreateAggregateGroupedPropValue(lscgp, sModeID, lookupQualifier);
                }
            }
        }
        /// <summary>
        /// Builds one grouped value that copies the lookup and property IDs from its grouped
        /// property, the qualifier IDs when a qualifier is given, and the mode. Its direction comes
        /// from the master property, with the same Input/Output to "1" rule in mode "1". The value
        /// is added both to the shared grouped-values collection and to the grouped property's own
        /// list.
        /// </summary>
        private void CreateAggregateGroupedPropValue(BELLATORAggregateGroupedProperty lscgp, string sModeID, BELLATORLookUpQualifier objQualifierForGrpType)
        {
            string devTypeID = "";
            string lscgpID = lscgp.AggregateGroupedPropertyID == null ? "" : lscgp.AggregateGroupedPropertyID.ToString(SymConverter.Culture);
            BELLATORAggregateGroupedPropertyValue lscgpvNonVector = new BELLATORAggregateGroupedPropertyValue();
            lscgpvNonVector.AggregateGroupPropertyID = lscgp.AggregateGroupedPropertyID;
            // A null qualifier comes from the data-array path, and the qualifier IDs are then left
            // unset.
            if (objQualifierForGrpType != null)
            {
                lscgpvNonVector.LookUpQualifierID = objQualifierForGrpType.LookUpQualifierID;
                lscgpvNonVector.QualifierID = objQualifierForGrpType.QualifierID;
            }
            lscgpvNonVector.LookUpPropertiesID = lscgp.LookUpPropertiesID;
            lscgpvNonVector.PropertyID = lscgp.PropertyID;
            lscgpvNonVector.ModeID = sModeID;
            lscgpvNonVector.IsEditable = true;
            devTypeID = lscgp.MasterPropID == null ? "" : lscgp.MasterPropID.ToString(SymConverter.Culture);
            lscgpvNonVector.MasterPropID = devTypeID;
            // When the grouped property has no MasterPropID, Direction stays unset, because there
            // is no master property to read it from.
            if ((devTypeID != null) && (devTypeID != ""))
            {
                BELLATORMasterProperty objMasterProp = BELLATORModel.MasterComponentPropertiesObj.GetMasterPropertyByID(devTypeID);
                string strVal = objMasterProp.Direction == null ? "" : objMasterProp.Direction.ToString(SymConverter.Culture);
                if ((strVal == "Input/Output") || (strVal == "3"))
                {
                    if (sModeID == "1") // If operating mode property and direction is I/O, set direction as Input.
                        strVal = "1";
                }
                lscgpvNonVector.Direction = strVal;
            }
            _objAggregateGroupedPropVals.Add(lscgpvNonVector);
            lscgp.GroupPptiesQualifierValues.Add(lscgpvNonVector);
        }
        /// <summary>
        /// Finds the grouped properties of aggProp by its ID. It removes each grouped value, and
        /// the value's formula if one is attached, then the grouped property itself. It commits
        /// formulas, grouped values and grouped properties in that order, each unconditionally, and
        /// refreshes all three.
        /// </summary>
        private void DeleteFormulasAndGPForAggregate(BELLATORAggregateProperty aggProp)
        {
            BELLATORAggregateGroupedProperties lGrpProps = BELLATORModel.AggregateGroupedPropertiesObj.GetAggregateGroupPropFromSiteCompPropID(aggProp.ID);
            foreach (BELLATORAggregateGroupedProperty lgp in lGrpProps)
            {
                BELLATORAggregateGroupedPropertyValues lgpvs = BELLATORModel.AggregateGroupedPropertyValuesObj.GetGroupedValuesFromGroupPropID(lgp.AggregateGroupedPropertyID);
                foreach (BELLATORAggregateGroupedPropertyValue lgpv in lgpvs)
                {
                    if (lgpv.FormulaObj != null)
                    {
                        BELLATORModel.FormulasObj.Remove(lgpv.FormulaObj);
                    }
                    BELLATORModel.AggregateGroupedPropertyValuesObj.Remove(lgpv);
                }
                BELLATORModel.AggregateGroupedPropertiesObj.Remove(lgp);
            }
            _app.DBManagerObj.CommitCollection(BELLATORModel.FormulasObj.GetChanges());
            _app.DBManagerObj.CommitCollection(BELLATORModel.AggregateGroupedPropertyValuesObj.GetChanges());
            _app.DBManagerObj.CommitCollection(BELLATORModel.AggregateGroupedPropertiesObj.GetChanges());
            BELLATORModel.FormulasObj.RefreshCollection();
            BELLATORModel.AggregateGroupedPropertyValuesObj.RefreshCollection();
            BELLATORModel.AggregateGroupedPropertiesObj.RefreshCollection();
        }
        /// <summary>
        /// Handles a batch of master property IDs by their ObjectState. Delete goes to the single
        /// overload with false. None creates missing aggregate properties or queues existing ones
        /// for removal, per aggregate. Any other state acts only on the changed "Aggregatable" and
        /// "AggregationRule" columns. Queued removals and all pending changes are committed once
        /// after the loop.
        /// </summary>
        public void UpdateAggregateProperties(ArrayList masterPropIDArray)
        {
            string sCompTypeID = "";
            int count;
            BELLATORMasterProperties lspAllChanges = new BELLATORMasterProperties();
            BELLATORAggregateProperties aggreateProps;
            ArrayList aggreateEquipmentArr = new ArrayList();
            ArrayList lscpArr = new ArrayList();
            ArrayList lscpvArr = new ArrayList();
            ArrayList aggregateArr = new ArrayList();

            for (int iCount = 0; iCount < masterPropIDArray.Count; iCount++)
            {
                string sMasterPropID = masterPropIDArray[iCount].ToString();
                BELLATORMasterProperty objMasterProp = BELLATORModel.MasterComponentPropertiesObj.GetMasterPropertyByID(sMasterPropID);
                // A deleted master property has its state rewritten to Update, and its aggregate
                // properties are removed and committed right away by the single-property overload.
                if (objMasterProp.ObjectState == Globals.Enums.DBOperation.Delete)
                {
                    objMasterProp.ObjectState = Globals.Enums.DBOperation.Update;
                    UpdateAggregateProperties(objMasterProp, false);
                }
                else if (objMasterProp.ObjectState == Globals.Enums.DBOperation.None)
                {
                    objMasterProp.ObjectState = Globals.Enums.DBOperation.Update;
                    sCompTypeID = objMasterProp.ComponentID == null ? "" : objMasterProp.ComponentID.ToString(SymConverter.Culture);
                    // The bool is compared as text: true.ToString() gives "True", which ToUpper
                    // turns into "TRUE", so the string checks below match the flag.
                    String sIsAggregatable = objMasterProp.IsAggregatable.ToString(SymConverter.Culture);
                    BELLATORAggregates objAggregates = _objAggregates.GetAggregatesByMasterComponentID(sCompTypeID);
                    foreach (BELLATORAggregate aggregate in objAggregates)
                    {
                        if (!aggregateArr.Contains(aggregate))
                            aggregateArr.Add(aggregate);

                        string sAggregateID = aggregate.AggregateID == null ? "" : aggregate.AggregateID.ToString(SymConverter.Culture);
                        aggreateProps = aggregate.AggregateProperties;
                        string sMasterPropertyID = objMasterProp.PropID == null ? "" : objMasterProp.PropID.ToString(SymConverter.Culture);
                        // A null result means this aggregate has no aggregate property for the
                        // master property yet. That case is the only one where creation is
                        // possible; an existing one can only be queued for removal.
                        BELLATORAggregateProperty lscp = aggregate.AggregateProperties.GetAggregatePropFromMasterPropertyID(sAggregateID, sMasterPropertyID);
                        if (lscp == null)
                        {
                            if (sIsAggregatable.ToUpper() == "TRUE")
                            {
                                BELLATORAggregateProperty lscpTmp = ConverMasterPropToAggregateProp(objMasterProp, sAggregateID);
                                aggregate.AggregateProperties.Add(lscpTmp);
                                string strType = objMasterProp.Type;
                                if (strType != "1")  // For Grouped properties, we need to generate grouped property.
                                {
                                    CreateAggregateGroupedProperties(lscpTmp);
                                    if (!lscpArr.Contains(lscpTmp))
                                    {
                                        lscpArr.Add(lscpTmp);
                                    }
                                }
                                else  // Simple Properties.
                                {
                                    if (!lscpArr.Contains(lscpTmp))
                                    {
                                        // Mode expansion matches the single-property overload: one
                                        // value per non-default mode, with the mode "1" direction
                                        // override, or one mode "0" value.
                                        if (lscpTmp.ModeID == true)
                                        {
                                            for (int iModeCount = 0; iModeCount < BELLATORModel.ProjectModes.Count; iModeCount++)
                                            {
                                                BELLATORMode objMode = BELLATORModel.ProjectModes[iModeCount];
                                                if (objMode.IsDefault == true)
                                                    continue;
                                                BELLATORAggregatePropertyValue lscpTmp1 = new BELLATORAggregatePropertyValue();
                                                lscpTmp1.ModeID = objMode.ModeId;
                                                lscpTmp1.AggregateID = lscpTmp.ID;
                                                lscpTmp1.IsEditable = true;
                                                string strVal = objMasterProp.Direction == null ? "" : objMasterProp.Direction.ToString(SymConverter.Culture);
                                                lscpTmp1.Direction = strVal;
                                                if ((strVal == "Input/Output") || (strVal == "3"))
                                                {
                                                    if (objMode.ModeId == "1") // If operating mode property and direction is I/O, set direction as Input.
                                                        lscpTmp1.Direction = "1";
                                                }
                                                lscpTmp.Values.Add(lscpTmp1);
                                                _objAggregatePropVals.Add(lscpTmp1);
                                                if (!lscpvArr.Contains(lscpTmp1))
                                                    lscpvArr.Add(lscpTmp1);
                                            }
                                        }
                                        else
                                        {
                                            BELLATORAggregatePropertyValue lscpTmp1 = new BELLATORAggregatePropertyValue();
                                            lscpTmp1.ModeID = "0";
                                            lscpTmp1.AggregateID = lscpTmp.ID;
                                            lscpTmp1.IsEditable = true;
                                            string strVal = objMasterProp.Direction == null ? "" : objMasterProp.Direction.ToString(SymConverter.Culture);
                                            lscpTmp1.Direction = strVal;
                                            lscpTmp.Values.Add(lscpTmp1);
                                            _objAggregatePropVals.Add(lscpTmp1);
                                            if (!lscpvArr.Contains(lscpTmp1))
                                                lscpvArr.Add(lscpTmp1);
                                        }
                                        lscpArr.Add(lscpTmp);
                                    }
                                }
                            }
                        }
                        else if (sIsAggregatable.ToUpper() == "FALSE")
                        {
                            if (lscp != null)
                            {
                                // The Contains guard keeps each aggregate property in the removal
                                // list once, so its formulas are deleted and its values removed
                                // only one time.
                                if (!aggreateEquipmentArr.Contains(lscp))
                                {
                                    aggreateEquipmentArr.Add(lscp);
                                    if (objMasterProp.Type != "1")
                                        DeleteFormulasAndGPForAggregate(lscp);
                                    else
                                        DeleteFormulasForSimpleAggProp(lscp);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Other states act only on the columns recorded as updated. If both
                    // "Aggregatable" and "AggregationRule" changed, both blocks run, in that
                    // order.
                    ArrayList changedColumnList = objMasterProp.ArrListUpdatedColNames;
                    if (changedColumnList.Contains("Aggregatable"))
                    {
                        if (objMasterProp.IsAggregatable == true)
                        {
                            UpdateAggregateProperties(objMasterProp, true);
                        }
                        else
                        {
                            UpdateAggregateProperties(objMasterProp, false);
                        }
                    }
                    if (changedColumnList.Contains("AggregationRule"))
                    {
                        // The Hashtable serves as a set of aggregate IDs with null values. The
                        // Contains check is needed because Hashtable.Add throws ArgumentException
                        // on a duplicate key.
                        Hashtable aggregateIDs = new Hashtable();

                        string masterCompTypeID = objMasterProp.ComponentID;

                        BELLATORAggregates aggregates = BELLATORModel.AggregatesObj.GetAggregatesByMasterComponentID(masterCompTypeID);

                        foreach (BELLATORAggregate aggregate in aggregates)
                        {
                            if (!aggregateIDs.Contains(aggregate.AggregateID))
                                aggregateIDs.Add(aggregate.AggregateID, null);
                        }
                        aggDetl.FillFormulaForPropertyValues(aggregateIDs, objMasterProp);
                        aggDetl.BindAggregateGrid();
                        aggDetl.Refresh();
                    }
                }
            }
            // Values are copied to a local list before removal, so aggreateProp.Values is not
            // changed while it is being enumerated. The property is then taken off its owning
            // aggregate and out of the shared property collection.
            for (int iCount = 0; iCount < aggreateEquipmentArr.Count; iCount++)
            {
                BELLATORAggregateProperty aggreateProp = aggreateEquipmentArr[iCount] as BELLATORAggregateProperty;
                string aggreateID = aggreateProp.ID;
                string ID = aggreateProp.AggregateID;
                ArrayList lscpvArray = new ArrayList();
                foreach (BELLATORAggregatePropertyValue prop in aggreateProp.Values)
                {
                    lscpvArray.Add(prop);
                }
                for (int jCount = 0; jCount < lscpvArray.Count; jCount++)
                {
                    BELLATORAggregatePropertyValue prop = lscpvArray[jCount] as BELLATORAggregatePropertyValue;
                    aggreateProp.Values.Remove(prop);
                    _objAggregatePropVals.Remove(prop);
                }
                _objAggregates.GetAggregateFromID(ID).AggregateProperties.Remove(aggreateProp);
                _objAggregateProps.Remove(aggreateProp);
            }
            // Commit order here is aggregates, properties, grouped properties, grouped values and
            // then plain values, with every refresh after every commit so the pending changes stay
            // visible.
            _app.DBManagerObj.CommitCollection(BELLATORModel.AggregatesObj.GetChanges());

            if (_objAggregateProps.GetChanges().Count > 0)
            {
                BELLATORAggregateProperties lAggCompProps = _objAggregateProps.GetChanges();
                _app.DBManagerObj.CommitCollection(lAggCompProps);
            }

            if (_objAggregateGroupedProps.GetChanges().Count > 0)
            {
                BELLATORAggregateGroupedProperties lscgps = _objAggregateGroupedProps.GetChanges();
                _app.DBManagerObj.CommitCollection(lscgps);
            }
            if (_objAggregateGroupedPropVals.GetChanges().Count > 0)
            {
                BELLATORAggregateGroupedPropertyValues lscgpvs = _objAggregateGroupedPropVals.GetChanges();
                _app.DBManagerObj.CommitCollection(lscgpvs);
            }
            if (_objAggregatePropVals.GetChanges().Count > 0)
            {
                BELLATORAggregatePropertyValues lscpvs = _objAggregatePropVals.GetChanges();
                _app.DBManagerObj.CommitCollection(lscpvs);
            }
            BELLATORModel.AggregatesObj.RefreshCollection();
            _objAggregateProps.RefreshCollection();
            _objAggregatePropVals.RefreshCollection();
            _objAggregateGroupedPropVals.RefreshCollection();
            _objAggregateGroupedProps.RefreshCollection();
        }
        /// <summary>
        /// Walks the pending formula changes, skipping deleted ones, and stores each formula's ID
        /// on the value whose ID equals the formula's SourceObjectID. Plain aggregate property
        /// values are checked first and grouped values second; IDs matching neither are ignored.
        /// The returned parameters object is the one constructed at the start.
        /// </summary>
        private BELLATORFormulaParams FillFormulaForPropertyValues(BELLATORAggregate objCurrAggregate, bool bOverwriteExisting)
        {
            AggregateFormula objAggFormula = new AggregateFormula();
            BELLATORFormulaParams objFormulaParams = new BELLATORFormulaParams();
            BELLATORFormulas objFormulas = BELLATORModel.FormulasObj.GetChanges();
            if (objFormulas != null)
            {
                foreach (BELLATORFormula objFormula in objFormulas)
                {
                    if (objFormula.ObjectState == Globals.Enums.DBOperation.Delete)
                        continue;

                    string strTargetObjectId = objFormula.SourceObjectID;
                    BELLATORAggregatePropertyValue lPropVal = _objAggregatePropVals.FindAggregatePropertyValueByID(strTargetObjectId);
                    if (lPropVal == null)
                    {
                        BELLATORAggregateGroupedPropertyValue objGroupPropVal = _objAggregateGroupedPropVals.GetAggregateGroupedPropertyValueFromID(strTargetObjectId);
                        if (objGroupPropVal != null)
                            _objAggregateGroupedPropVals.GetAggregateGroupedPropertyValueFromID(strTargetObjectId).FormulaID = objFormula.ID;
                    }
                    else
                        lPropVal.FormulaID = objFormula.ID;
                }
            }
            return objFormulaParams;
        }
        /// <summary>
        /// Copies name, description, unit type, aggregation rule (as Formula), master property and
        /// component IDs, and ModeID from the master property. The unit text is resolved for the
        /// app locale. The new property is added to the shared property collection so it is
        /// committed later, and callers also attach it to their aggregate.
        /// </summary>
        private BELLATORAggregateProperty ConverMasterPropToAggregateProp(BELLATORMasterProperty lmpObj, string sAggregateID)
        {
            BELLATORAggregateProperty laggObj = new BELLATORAggregateProperty();
            laggObj.AggregateID = sAggregateID;
            laggObj.Name = lmpObj.Name;
            laggObj.Description = lmpObj.Description;
            laggObj.UOMTypeID = lmpObj.MasterPropertyUOMTypeID;
            BELLATORMeasurementSystemDefinitions objMSDefs = (BELLATORMeasurementSystemDefinitions)
                        _app.BELLATORDataStoreObj.GetDataStoreObject(typeof(BELLATORMeasurementSystemDefinitions));
            laggObj.UOM = objMSDefs.GetLocaleUOM(_LocaleID, laggObj.UOMTypeID);
            laggObj.Formula = lmpObj.AggregationRule;
            laggObj.MasterPropertyID = lmpObj.PropID;
            laggObj.MasterCompTypeID = lmpObj.ComponentID;
            laggObj.ModeID = lmpObj.ModeID;
            _objAggregateProps.Add(laggObj);
            return laggObj;
        }
        /// <summary>
        /// Handles each distinct master property behind the given site component properties once.
        /// For each aggregatable one, it has AggregateDetails fill formulas for all aggregates of
        /// that property's component. The grid is bound and refreshed once, at the end. Example:
        /// site properties pointing at master properties A, A and B process A once and B once.
        /// </summary>
        public void CreateAggFormulas(BELLATORSiteComponentProperties lscps)
        {
            Hashtable aggregateIDs = new Hashtable();
            Hashtable properties = new Hashtable();
            BELLATORSiteComponentProperty lscp = null;
            foreach (BELLATORSiteComponentProperty lsp in lscps)
            {
                lscp = lsp;
                // The ID set is rebuilt for each site property, so each formula fill sees only the
                // aggregates of that master property's component.
                aggregateIDs = new Hashtable();
                BELLATORMasterProperty mProps = BELLATORModel.MasterComponentPropertiesObj.GetMasterPropertyByID(lscp.PropertyID);
                if (!properties.Contains(mProps.PropID))
                {
                    properties.Add(mProps.PropID, null);
                    if (mProps.IsAggregatable)
                    {
                        BELLATORAggregates aggregates = _objAggregates.GetAggregatesByMasterComponentID(mProps.ComponentID);
                        foreach (BELLATORAggregate aggregate in aggregates)
                        {
                            if (!aggregateIDs.Contains(aggregate.AggregateID))
                                aggregateIDs.Add(aggregate.AggregateID, null);
                        }
                        aggDetl.FillFormulaForPropertyValues(aggregateIDs, mProps);
                    }
                }
            }
            aggDetl.BindAggregateGrid();
            aggDetl.Refresh();
        }
    }
}
