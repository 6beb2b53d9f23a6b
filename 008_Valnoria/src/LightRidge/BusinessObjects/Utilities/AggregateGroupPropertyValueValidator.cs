/*
 * Colours aggregate-grouped property values by their measurement, trust, override, tag and
 * deviation state, decides whether each is editable, and formats actual or overridden numbers for
 * display. GetInstance hands out one shared instance and, on its first call, loads the active
 * colour scheme. Validate gathers ErrorCode flags, partly from setCodeBasedOnDHTagImportance and
 * ApplyDevationRule, and copies the colours from ColourCodes onto the value. For a reference-mode
 * value, ApplyDevationRule re-validates the other modes' values instead of testing itself.
 * Validate reads IsEditable, so AssignIsEditableFlag should run first. The formatters briefly
 * change NumberDecimalDigits on the shared SymConverter.Culture.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using Valnoria.LightRidge.BusinessObjects.Utilities;
using System.Linq;
using Valnoria.BusinessObjects;
using Valnoria.Utils.Validator;

namespace Valnoria.LightRidge.BusinessObjects.Utilities
{
    public class AggregateGroupPropertyValueValidator : Valnoria.LightRidge.BusinessObjects.Utilities.IValidator
    {
        #region Private Data Member
        
        /// <summary>
        /// Created lazily by GetInstance and then shared by every caller. The validator holds no
        /// per-value state, so one instance serves all values.
        /// </summary>
        private static AggregateGroupPropertyValueValidator aggGrpPropValueValidator = null;
        /// <summary>
        /// Active colour scheme, loaded from the config folder under Application.StartupPath in the
        /// same first call that creates the instance.
        /// </summary>
        private static Valnoria.ColorSchemes.ColorScheme _colorScheme = null;

        #endregion
        
        #region Public Methods

        /// <summary>
        /// Singleton Pattern
        /// GetInstance method implemets the Singleton Pattern for the Validator Object. This method should be called 
        /// to create the unique instance of this Validator.
        /// </summary>
        /// <returns></returns>
        public static AggregateGroupPropertyValueValidator GetInstance()
        {
            // Only the first call builds the instance and reads the colour scheme file; later
            // calls skip both and return the same object.
            if( aggGrpPropValueValidator == null )
            {
                aggGrpPropValueValidator = new AggregateGroupPropertyValueValidator();

                _colorScheme =
                    Valnoria.ColorSchemes.Schemes.GetActiveColorScheme(
                        Application.StartupPath + "\\config\\ColorSchemes.xml");
            }
            return aggGrpPropValueValidator;
        }   

        /// <summary>
        /// Implements IValidator. This method sets appropriate color cideas for the BELLATORAggregateGropuedValue object
        /// </summary>
        /// <param name="obj">Object which needs to be validated</param>
        public void Validate(object obj)
        {
            // Callers must pass a BELLATORAggregateGroupedPropertyValue: the as-cast gives null
            // for anything else, and the property read below would then throw
            // NullReferenceException.
            BELLATORAggregateGroupedPropertyValue bellatorAggGrpPropValue = obj as BELLATORAggregateGroupedPropertyValue;

            // Flags start empty. The branches below OR in flags one group at a time, and
            // ColourCodes.SetColor later turns the whole combination into colours.
            ErrorCode color = ErrorCode.NONE;

            string groupPropValueID = bellatorAggGrpPropValue.AggregateGroupPropertyID;

            BELLATORAggregateGroupedProperty lookupPropMemObj = BELLATORModel.AggregateGroupedPropertiesObj.GetAggregateGroupPropFromID(groupPropValueID);

            // A value whose group property cannot be found in the model returns here and keeps the
            // colours and ErrCode it already had. Every other path overwrites all of them.
            if (lookupPropMemObj == null)
                return;

            // MeasurementNotRequired
            if (!lookupPropMemObj.ModeID)
            {
                // Without measurement, only Derivation '4' earns a flag, USER_SUPPLIED. Any other
                // derivation keeps NONE, which still replaces the previous colours with the ones
                // SetColor gives for NONE.
                if (bellatorAggGrpPropValue.Derivation == "4")
                {
                    color = ErrorCode.USER_SUPPLIED;
                }

                ColourCodes colorCodeObj = new ColourCodes();
                colorCodeObj.SetColor(color);

                // Set the flag
                bellatorAggGrpPropValue.GraphicsBackGroundColor = colorCodeObj.GraphicsBackGroundColor;
                bellatorAggGrpPropValue.BackColor = colorCodeObj.BackColor;
                bellatorAggGrpPropValue.ForeColor = colorCodeObj.ForeColor;
                bellatorAggGrpPropValue.BorderColor = colorCodeObj.BorderColor;
                bellatorAggGrpPropValue.BorderThickness = colorCodeObj.BorderThickness;
                // ErrCode keeps the raw flag combination next to the colours derived from it.
                bellatorAggGrpPropValue.ErrCode = color;
            }  
            else  // Measurement Required 
            {
                // Check the oberride status
                if (!bellatorAggGrpPropValue.GetOverrideState())
                {
                    // default logic for setting back colors
                    if (bellatorAggGrpPropValue.TrustedState == "0")
                    {
                        // Trusted state decides a single flag: '0' gives uncertain, '1' trusted,
                        // '2' temp-trusted, and '-1' together with Derivation '4' gives
                        // user-supplied. Any other pair leaves NONE.
                        color = ErrorCode.UNCERTAIN;
                         
                    }
                    else if (bellatorAggGrpPropValue.TrustedState == "1")
                    {
                        color = ErrorCode.TRUSTED;
                    }
                    else if (bellatorAggGrpPropValue.TrustedState == "2")
                    {
                        color = ErrorCode.TEMPTRUSTED;
                    }
                    else if (bellatorAggGrpPropValue.Derivation == Convert.ToString(4) && bellatorAggGrpPropValue.TrustedState == "-1")
                    {
                        color = ErrorCode.USER_SUPPLIED;
                    }

                    // Underline is cleared for non-overridden values and set for overridden ones
                    // below, so on every measurement-required pass it follows the override state.
                    bellatorAggGrpPropValue.UnderLine = false;
                }
                else  // else logic to check confidence and set backcolor
                {
                    if(bellatorAggGrpPropValue.DataConfidenceLevelID == "1")
                    {
                        // Confidence '1', '2' and '3' pair OVERRIDED with trusted, temp-trusted
                        // and uncertain. A string can match only one ID, so at most one of these
                        // runs; any other ID leaves NONE, without OVERRIDED.
                        color = ErrorCode.OVERRIDED | ErrorCode.TRUSTED;
                    }

                    if(bellatorAggGrpPropValue.DataConfidenceLevelID == "2")
                    {
                        color = ErrorCode.OVERRIDED | ErrorCode.TEMPTRUSTED;
                    }

                    if(bellatorAggGrpPropValue.DataConfidenceLevelID == "3")
                    {
                        color = ErrorCode.OVERRIDED | ErrorCode.UNCERTAIN;
                    }

                    bellatorAggGrpPropValue.UnderLine = true;
                }

                // Mode '1' values also get flags from the linked historical tag. Example: trusted
                // state '1' gives TRUSTED, and tag importance '2' with quality '0' gives BAD |
                // MEDIUM. The value is not overridden, so TRUSTED is cleared, leaving BAD | MEDIUM
                // | MEAS_BACK_COLOR.
                if (bellatorAggGrpPropValue.ModeID == "1")
                {
                    ErrorCode ec =setCodeBasedOnDHTagImportance(bellatorAggGrpPropValue);
                
                    if (ec != ErrorCode.NONE)
                    {
                        if (!bellatorAggGrpPropValue.GetOverrideState())
                        {
                            // Each XOR runs only after the mask test shows all its bits are set,
                            // so it clears that flag. For non-overridden values the tag flags
                            // therefore replace the trusted-state flag. Overridden values keep
                            // their OVERRIDED confidence flags next to the tag flags.
                            if ((color & ErrorCode.TEMPTRUSTED)== ErrorCode.TEMPTRUSTED)
                            {
                                color ^= ErrorCode.TEMPTRUSTED;
                            }
                            if ((color & ErrorCode.UNCERTAIN) == ErrorCode.UNCERTAIN)
                            {
                                color ^= ErrorCode.UNCERTAIN;
                            }
                            if ((color & ErrorCode.TRUSTED) == ErrorCode.TRUSTED)
                            {
                                color ^= ErrorCode.TRUSTED;
                            }
                        }
                        color |= ec;
                    }

                    // MEAS_BACK_COLOR is added to every mode '1' value, whether or not a tag was
                    // found.
                    color |= ErrorCode.MEAS_BACK_COLOR;
                }

                //Apply Devation Rule
                ErrorCode ec1 = ApplyDevationRule(bellatorAggGrpPropValue);

                // A deviation flag is combined with everything above rather than replacing it. For
                // a reference-mode value the rule returns NONE, but it has already re-validated
                // and recoloured the other modes' values, so one Validate call can change several
                // values.
                if (ec1 != ErrorCode.NONE)
                {
                    color |= ec1;
                }

                // READ_ONLY follows IsEditable as it stands now and is not recomputed here. A
                // stale flag gives a stale colour until AssignIsEditableFlag runs and Validate is
                // called again.
                if (!bellatorAggGrpPropValue.IsEditable)
                    color |= ErrorCode.READ_ONLY;

                ColourCodes colourCodeObj = new ColourCodes();
                colourCodeObj.SetColor(color);
                
                // Set the flag
                bellatorAggGrpPropValue.GraphicsBackGroundColor = colourCodeObj.GraphicsBackGroundColor;
                bellatorAggGrpPropValue.BackColor = colourCodeObj.BackColor;
                bellatorAggGrpPropValue.ForeColor = colourCodeObj.ForeColor;
                bellatorAggGrpPropValue.BorderColor = colourCodeObj.BorderColor;
                bellatorAggGrpPropValue.BorderThickness = colourCodeObj.BorderThickness;
                // Measurement-required values always have all five colour properties and ErrCode
                // replaced, even when the flags stay NONE.
                bellatorAggGrpPropValue.ErrCode = color;

            }
        }

        /// <summary>
        /// Follows the mapping from this value's group property to a historical property. It then
        /// turns that history record's tag importance and data quality into one flag pair:
        /// importance '0' to '3' gives VERY_HIGH, HIGH, MEDIUM or LOW, and quality '0' or '1' gives
        /// BAD or GOOD.
        /// </summary>
        private ErrorCode setCodeBasedOnDHTagImportance(BELLATORAggregateGroupedPropertyValue bellatorAggGrpPropValue)
        {
            ErrorCode ec = ErrorCode.NONE;
            string groupPropValueID = bellatorAggGrpPropValue.AggregateGroupPropertyID;

            //Get the Mapping Object which maps with Component Property
            BELLATORHistPropCompPropMapping histMapObj = BELLATORModel.ChildModel.HistPropCompPropMappings.GetHistMapObjFromGrpValID(groupPropValueID);

            string histPropId = null;

            // With no mapping, or a mapping without a HistPropID, the result is NONE; Validate
            // then adds no tag flags and leaves the trusted-state flag in place.
            if (histMapObj != null)
                histPropId = histMapObj.HistPropID;

            //If there exists a Hist Prop
            if (histPropId != null)
            {
                BELLATORHistData histDataObj = BELLATORModel.HistDatas.GetHistDataFromHistTagUID(histPropId);
                string tagImportance = histDataObj.TagImportanceID;

                string dataQuality = histDataObj.DataQuality;

                // Both fields are compared as strings, and the eight cases exclude each other. An
                // importance outside '0' to '3' or a quality other than '0' or '1' matches none
                // and returns NONE. Example: importance '1' with quality '0' returns BAD | HIGH.
                if (tagImportance == "0" && dataQuality == "0")
                {     
                    ec = ErrorCode.BAD | ErrorCode.VERY_HIGH;
                }
                if (tagImportance == "0" && dataQuality == "1")
                {
                    ec = ErrorCode.GOOD | ErrorCode.VERY_HIGH;
                }
                if (tagImportance == "1" && dataQuality == "0")
                {
                    ec = ErrorCode.BAD | ErrorCode.HIGH;                                      
                }
                if (tagImportance == "1" && dataQuality == "1")
                {
                    ec = ErrorCode.GOOD | ErrorCode.HIGH;
                }
                if (tagImportance == "2" && dataQuality == "0")
                {
                    ec = ErrorCode.BAD | ErrorCode.MEDIUM;
                }
                if (tagImportance == "2" && dataQuality == "1")
                {
                    ec = ErrorCode.GOOD | ErrorCode.MEDIUM;
                }
                if (tagImportance == "3" && dataQuality == "0")
                {
                    ec = ErrorCode.BAD | ErrorCode.LOW;
                }
                if (tagImportance == "3" && dataQuality == "1")
                {
                    ec = ErrorCode.GOOD | ErrorCode.LOW;
                }                                                
            }
            return ec;
        }

        /// <summary>
        /// Validation rule # 1 checks whether the Actual Value of the Aggregate Group member
        /// is outside the range of values implied by the reference mode value and the UOM type tolerance.
        /// </summary>
        /// <param name="bellatorAggGrpPropValue"></param>
        public ErrorCode ApplyDevationRule(BELLATORAggregateGroupedPropertyValue bellatorAggGrpPropValue)
        {
            // The result stays NONE on every early return and is set only by the final comparison.
            // Any exception from a lookup, a conversion or the nested Validate calls therefore
            // lands in the empty catch and yields NONE.
            ErrorCode color = ErrorCode.NONE;

            try
            {
                string groupPropValueID = bellatorAggGrpPropValue.AggregateGroupPropertyID;

                string uomID = bellatorAggGrpPropValue.GetUOMID();

                // With no unit, or a unit that has no unit type, there is nothing to measure
                // tolerance against, so no flag is given.
                if (uomID == null || uomID.Trim() == "")
                    return color;

                string uomTypeID  = BELLATORModel.ChildModel.UOMTypeXRefs.GetUOMTypeIDFromUOMID(uomID);

                if (uomTypeID == null || uomTypeID.Trim() == "")
                    return	color;
				
                // The unit type may come back null; GetReferenceValues then leaves both bounds at
                // 0.
                LRRUOMType currentUOMTypeObj = BELLATORModel.ChildModel.UomTypes.GetUOMTypeObjectFromID(uomTypeID);	

                double minValue = 0, maxValue = 0, testValue = 0;
                // With no reference mode the rule contributes nothing: refMode is null, reading
                // its ModeId below throws, and the catch returns NONE.
                BELLATORMode refMode = GetReferenceMode();

                BELLATORModes modesObj = BELLATORModel.ProjectModes;

                // Group property ID, lookup property ID, qualifier ID and a mode ID together pick
                // the matching value in another mode.
                string lookUpPropertyID = bellatorAggGrpPropValue.LookUpPropertiesID;
                string qualifierID      = bellatorAggGrpPropValue.QualifierID; 

                //Applying Validation Rule # 2
                if (bellatorAggGrpPropValue.ModeID == refMode.ModeId)
                {
                    // A reference-mode value is not tested against itself. Each other mode's
                    // matching value is re-validated instead, skipping mode '0' and the reference
                    // mode, because those values are tested against this one. The nested Validate
                    // calls take the non-reference branch, so the recursion goes at most one level
                    // deep.
                    for (int index = 0; index < modesObj.Count; index++)
                    {
                        BELLATORMode modeObj = modesObj[index];
                        if ((modeObj.ModeId != "0") && (modeObj.ModeId != refMode.ModeId))
                        {
                            BELLATORAggregateGroupedPropertyValue otherModeAggPropValue = 
                                BELLATORModel.AggregateGroupedPropertyValuesObj.GetGroupedValueObjectForPropertyMode(groupPropValueID, lookUpPropertyID, qualifierID, modeObj.ModeId);

                            // Modes where this property has no value are skipped.
                            if(otherModeAggPropValue != null)
                                Validate(otherModeAggPropValue);
                        }
                    }
                }
                else
                {
                    // A non-reference value is tested only when the reference mode's matching
                    // value exists and has a Direction and a non-blank actual value, and this
                    // value's own actual value is non-blank. If any of these is missing, the rule
                    // returns NONE.
                    BELLATORAggregateGroupedPropertyValue refModeAggPropValue = 
                        BELLATORModel.AggregateGroupedPropertyValuesObj.GetGroupedValueObjectForPropertyMode(groupPropValueID, lookUpPropertyID, qualifierID, refMode.ModeId);

                    if (refModeAggPropValue == null || refModeAggPropValue.Direction == null)
                        return color;//"No Color";

                    //Applying Rule # 1
                    if (refModeAggPropValue.ActualPropertyValue == null || refModeAggPropValue.ActualPropertyValue.Trim() == "")
                        return color;

                    string valueToBetested = bellatorAggGrpPropValue.ActualPropertyValue;
                    if (valueToBetested == null || valueToBetested.Trim() == "")
                        return color;//"No Color";

                    //Getting values to be tested
                    GetReferenceValues(currentUOMTypeObj, refModeAggPropValue, out minValue, out maxValue);								

                    // The band ref ± ref × tolerance comes out reversed for a negative reference,
                    // so Min and Max restore the order. Example: ref -10 with tolerance 0.1 gives
                    // -9 and -11, reordered to -11 and -9.
                    double minAbsValue = System.Math.Min(minValue, maxValue);
                    double maxAbsValue = System.Math.Max(minValue, maxValue);

                    minValue = minAbsValue;
                    maxValue = maxAbsValue;

                    if ((valueToBetested != null) && (valueToBetested.Trim() != ""))
                        testValue = (double)SymExcelConverter.Convert(typeof(string), valueToBetested, typeof(double));

                    //Condition to Skip
                    if (minValue == maxValue && minValue == testValue)
                    {
                        // Equal bounds with an equal test value, for instance a reference of 0 and
                        // a value of 0, count as no deviation.
                        return color;//"No Color";
                    }	
				
                    //Condition to Apply
                    else if ((testValue >= maxValue) || (testValue <= minValue))
                    {
                        // The band edges count as deviations. Example: ref 100 with tolerance 0.05
                        // gives 95 and 105, so 95 and 105 are flagged and 104.9 is not. The flag
                        // records which mode deviated: '1', '2', '3' or any other.
                        if (bellatorAggGrpPropValue.ModeID == "1")
                            color = ErrorCode.MEAS_DEVIATION_FLAG;
                        else if (bellatorAggGrpPropValue.ModeID == "2")
                            color = ErrorCode.SS_DEVIATION_FLAG;
                        else if (bellatorAggGrpPropValue.ModeID == "3")
                            color = ErrorCode.SCEN_DEVIATION_FLAG;
                        else
                            color = ErrorCode.OTHER_MODES_DEVIATION_FLAG;
                    }
                }
            }
            catch
            { }

            return color;
        }
        /// <summary>
        /// Gte the Reference mode
        /// </summary>
        /// <returns></returns>
        private BELLATORMode GetReferenceMode()
        {
            // Scans the project modes in order and returns the first with ModeTypeID '2', ignoring
            // any later ones; returns null when none match.
            BELLATORMode refMode = null;

            BELLATORModes modesObj = BELLATORModel.ProjectModes;

            for (int index = 0; index < modesObj.Count; index++)
            {
                BELLATORMode modeObj = modesObj[index];
                if (modeObj.ModeTypeID != null && modeObj.ModeTypeID == "2")
                {
                    refMode = modeObj;
                    break;
                }
            }

            return refMode;
        }

        /// <summary>
        /// Gets the values for the Reference Mode
        /// </summary>
        /// <param name="currentUOMTypeObj">The UOM type object. 
        /// The Tolerence of the object is used in calculation</param>
        /// <param name="aggPropValue">The reference mode value whose Actual Value is used in calculation</param>
        /// <param name="minValue">Minimum value is calculated</param>
        /// <param name="maxValue">Maxmimum value is calculated</param>
        private void GetReferenceValues(LRRUOMType currentUOMTypeObj, BELLATORAggregateGroupedPropertyValue aggPropValue, out double minValue, out double maxValue)
        {
            // refValue stays 0 unless the reference actual value is non-blank and the unit type is
            // set and not EVV.
            double refValue = 0;
            double tolerance = 0;
            
            // Assigned up front so both out parameters are set on every path. A null or EVV unit
            // type leaves both at 0.
            maxValue = 0;
            minValue = 0;

            // This section is to take care of Non EVV (TRUE/FALSE) tolerances
            if (currentUOMTypeObj != null && !currentUOMTypeObj.IsEVV)
            {
                if (aggPropValue != null)
                {
                    if (aggPropValue.ActualPropertyValue != null && aggPropValue.ActualPropertyValue.Trim() != "")
                    {
                        refValue = (double)SymExcelConverter.Convert(typeof(string), aggPropValue.ActualPropertyValue, typeof(double));
                        tolerance = (double)SymExcelConverter.Convert(typeof(string), currentUOMTypeObj.Tolerance, typeof(double));
                    }
                }
            }

            // This section is to calculate rule for (TRUE/FALSE)
            if (currentUOMTypeObj != null && currentUOMTypeObj.Tolerance != null && !currentUOMTypeObj.IsEVV)
            {
                // Tolerance is a fraction of the reference, not an absolute amount. Example: ref
                // 200 with tolerance 0.1 gives 180 and 220.
                tolerance = (double)SymExcelConverter.Convert(typeof(string), currentUOMTypeObj.Tolerance, typeof(double));
                minValue = refValue - (refValue * tolerance);
                maxValue = refValue + (refValue * tolerance);
            }        
        }

        /// <summary>
        /// Sets the IsEditable flag of the properties for which the property editing is not allowed to false
        /// </summary>
        /// <param name="bellatorAggGrpPropValue">The BELLATORAggregateGroupedPropertyValue object whose IsEditable property
        /// needs to be set</param>
        public void AssignIsEditableFlag (BELLATORAggregateGroupedPropertyValue bellatorAggGrpPropValue)
        {
            //if ReadOnlyAccess specified true, Set IsEditable flag on BELLATORAggregateGroupedValue to false
            if (bellatorAggGrpPropValue != null)
            {
                // The checks run in priority order, and the first one that makes the value
                // read-only returns at once: read-only access, blank Direction, Direction '2',
                // then a role other than '1' on a master property that is not Overridable. A value
                // that passes all of them ends up editable.
                if (bellatorAggGrpPropValue.ReadOnlyAccess)
                {
                    bellatorAggGrpPropValue.IsEditable = false;
                    return;
                }
                else
                    bellatorAggGrpPropValue.IsEditable = true;
            }

            //If Direction specified is null, Set IsEditable flag on BELLATORAggregateGroupedValue to false
            if (bellatorAggGrpPropValue != null && (bellatorAggGrpPropValue.Direction == null || bellatorAggGrpPropValue.Direction.Trim() == ""))
            {
                bellatorAggGrpPropValue.IsEditable = false;

                return;
            }

            //If Direction is an Output in the Master Struture, Set IsEditable flag on 
            //BELLATORAggregateGroupedPropertyValue to false
            if (bellatorAggGrpPropValue != null && bellatorAggGrpPropValue.Direction == "2")
            {
                bellatorAggGrpPropValue.IsEditable = false;
                    
                return;
                    
            }

            //If the logged user is not an Engineer and the master property is not Overridable,
            //the property is non-editable
            if (bellatorAggGrpPropValue != null && bellatorAggGrpPropValue.AggregateGroupPropertyID != null)
            {
                // Role '1' bypasses the master property check. For any other role the value is
                // blocked only when the master property is found and is not Overridable, so an
                // unknown master property ID leaves it editable.
                string masterPropID	= bellatorAggGrpPropValue.MasterPropID;

                BELLATORMasterProperty masterPropObj = BELLATORModel.MasterComponentPropertiesObj.GetMasterPropertyByID(masterPropID);

                if (BELLATORModel.CurrentRoleID != "1")
                {
                    if (masterPropObj != null && !masterPropObj.Overridable)
                    {
                        bellatorAggGrpPropValue.IsEditable = false;

                        return;
                    }
                }
                else
                {
                    bellatorAggGrpPropValue.IsEditable = true;
                }
                    
            }

            // Reached only when no rule above returned, so the value ends up editable.
            bellatorAggGrpPropValue.IsEditable = true;
        }

        /// <summary>
        /// setUIPrecision() method is used to display number with specified decimal set in the data type
        /// </summary>
        /// <param name="bellatorAggGrpPropValue"></param>
        /// <param name="dataTypeID"></param>
        /// <returns></returns>
        public string SetUIPrecision(BELLATORAggregateGroupedPropertyValue bellatorAggGrpPropValue, string dataTypeID)
        {
            // Any exception while resolving or formatting lands in the empty catch, and the stored
            // PropertyValue is returned instead of a formatted string.
            try
            {
                string displayFormat = null;

                // For the Structure Property Object get the Display Format, if the object is null. 
                // Test should be passed so that in UI it always returns the string
                if (dataTypeID != null && dataTypeID.Trim() != "")
                {
                    // The format is the name of a data type. The method first uses the data type
                    // passed in. If that gives no name, it takes the data type of a unit type,
                    // found through the lookup qualifier when one is set and otherwise through the
                    // property type behind the group property.
                    BELLATORDataType dataTypeObj =
                        BELLATORModel.ChildModel.DataTypes.GetDataTypeObjByID(dataTypeID);

                    if (dataTypeObj != null)
                        displayFormat = dataTypeObj.Name;
                }

                // Display format is null when the structure property object is null
                // Also the dataType selected from structure Prop is null
                // in such cases, get the uomType from the LookUp Qualifier object
                // if the lookUpQualifier object is also null, get the uomType from the LookUpProperty object
                // Get the datatype for the uomType and assign it to displayFormatin order to avoid 
                // the folowing cases.
                if (displayFormat == null || displayFormat.Trim() == "")
                {
                    string uomTypeID = null;

                    string qualifierID = bellatorAggGrpPropValue.LookUpQualifierID;

                    if (qualifierID != null && qualifierID.Trim() != "")
                    {
                        BELLATORLookUpQualifier lookUpObj = BELLATORModel.LookUpQualifiers.getLookUpQualifierForLkupQualifierID(qualifierID);

                        if (lookUpObj != null)
                        {
                            uomTypeID = lookUpObj.UOMTypeID;
                        }
                    }
                    else
                    {
                        string groupPropValueID = bellatorAggGrpPropValue.AggregateGroupPropertyID;

                        BELLATORAggregateGroupedProperty aggGrpPropMemObj = BELLATORModel.AggregateGroupedPropertiesObj.GetAggregateGroupPropFromID(groupPropValueID);

                        if (aggGrpPropMemObj != null)
                        {
                            string propertyID = aggGrpPropMemObj.PropertyID;

                            BELLATORPropertyType propType = BELLATORModel.ChildModel.PropertyTypes.getPropertyTypeForID(propertyID);

                            if (propType != null)
                            {
                                uomTypeID = propType.UOMTypeID;
                            }
                        }
                    }
				
                    if (uomTypeID != null && uomTypeID.Trim() != "")
                    {
                        LRRUOMType uomTypeObj =
                            BELLATORModel.ChildModel.UomTypes.GetUOMTypeObjectFromID(uomTypeID);
                        if (uomTypeObj != null)
                        {
                            string dataType = uomTypeObj.DataType;

                            if (dataType != null && dataType.Trim() != "")
                            {
                                BELLATORDataType dataTypeObj =
                                    BELLATORModel.ChildModel.DataTypes.GetDataTypeObjByID(dataType);
                                if (dataTypeObj != null)
                                    displayFormat = dataTypeObj.Name;
                            }
                        }
                    }
                }

                // With no format found, the stored PropertyValue is returned. The formatting below
                // works on ActualPropertyValue instead.
                if (displayFormat == null || displayFormat.Trim() == "")
                    return bellatorAggGrpPropValue.PropertyValue;

                // Only names starting with these prefixes are recognised. A text format returns
                // PropertyValue as it is, and any other name falls to the final return with the
                // same result.
                bool isText = displayFormat.StartsWith("BELLATORText");
                bool isNumber = displayFormat.StartsWith("BELLATORNumber");

                if (isText)
                {                   
                    return bellatorAggGrpPropValue.PropertyValue;
                }
                else if (isNumber)
                {
                    // A number format is "BELLATORNumber" followed by two comma-separated integers, for
                    // example "BELLATORNumber6,2". The second one, minPrecision, sets the digits shown.
                    string replacedDisplayFormat = displayFormat.Remove(0, "BELLATORNumber".Length);
                    string[] formatArr = replacedDisplayFormat.Split(new char[] { ',' }, 2);

                    // A format with no comma yields a single part and falls back to PropertyValue.
                    // A part that is not an integer makes Int32.Parse throw into the catch, with
                    // the same fallback.
                    if (formatArr.Length > 1)
                    {
                        int maxPrecision = Int32.Parse(formatArr[0],SymConverter.Culture);
                        int minPrecision = Int32.Parse(formatArr[1], SymConverter.Culture);

                        // Get the property value of the object
                        string propertyValue = bellatorAggGrpPropValue.ActualPropertyValue;

                        if ((propertyValue != null) && (propertyValue.Trim() != ""))
                        {
                            // Splitting at the first '.' shows whether the text has a fractional
                            // part. A fractional part that holds an 'E' is returned exactly as
                            // typed.
                            string[] stringArray = propertyValue.Split(new char[] { '.' }, 2);

                            // Check if the value contain decimal point
                            if (stringArray.Length > 1)
                            {
                                int exponenetNotation = stringArray[1].ToUpper().IndexOf("E");

                                if (exponenetNotation == -1)
                                {
                                    // Rounding happens only when there are more fractional digits
                                    // than minPrecision. Text that CanConvertToDouble rejects is
                                    // returned as typed.
                                    if (stringArray[1].Length > minPrecision)
                                    {
                                        string propVal = bellatorAggGrpPropValue.ActualPropertyValue;

                                        // The plain N format takes its digit count from the
                                        // culture's NumberDecimalDigits. Because
                                        // SymConverter.Culture is shared, the count is set to
                                        // minPrecision around the call and put back afterwards. N
                                        // also inserts group separators: 12345.678 with
                                        // minPrecision 2 rounds to 12345.68 and shows as 12,345.68
                                        // where ',' separates groups.
                                        int currentPrecision = SymConverter.Culture.NumberFormat.NumberDecimalDigits;

                                        SymConverter.Culture.NumberFormat.NumberDecimalDigits = minPrecision;

                                        try
                                        {
                                            object result = null;

                                            if (Validator.CanConvertToDouble(propVal,out result))
                                            {
                                                double roundedValue = Math.Round((double)result, minPrecision);

                                                propVal = roundedValue.ToString("N", SymConverter.Culture);
                                            }
                                            SymConverter.Culture.NumberFormat.NumberDecimalDigits = currentPrecision;
                                        }
                                        catch
                                        {

                                        }

                                        return propVal;
                                    }
                                    else
                                    {
                                        // With minPrecision fractional digits or fewer, N followed
                                        // by the digit count pads the value with zeros. Example:
                                        // '2.5' with minPrecision 3 becomes 2.500.
                                        double res = Convert.ToDouble(propertyValue, SymConverter.Culture);
                                        
                                        propertyValue = res.ToString("N" + minPrecision.ToString(), SymConverter.Culture);

                                        return propertyValue;
                                    }
                                }
                                else
                                    return propertyValue;
                            }
                            else
                            {
                                // A value without a '.' is rounded to a whole number and shown
                                // with no decimals but with the culture's group separators. Text
                                // that cannot be read as a double is returned as typed.
                                string propVal = bellatorAggGrpPropValue.ActualPropertyValue;

                                object result = null;

                                if (Validator.CanConvertToDouble(propVal, out result))
                                {
                                    int currentPrecision = SymConverter.Culture.NumberFormat.NumberDecimalDigits;

                                    SymConverter.Culture.NumberFormat.NumberDecimalDigits = 0;
                                    double roundedValue = Math.Round((double)result, 0);

                                    propVal = roundedValue.ToString("N", SymConverter.Culture);

                                    SymConverter.Culture.NumberFormat.NumberDecimalDigits = currentPrecision;
                                }
                                return propVal;
                            }
                        }                        
                    }

                    // Reached when the format has no comma or the actual value is blank.
                    return bellatorAggGrpPropValue.PropertyValue;
                }                
            }
            catch
            { }

            return bellatorAggGrpPropValue.PropertyValue;
        }

        /// <summary>
        /// setOverridedValueUIPrecision() method is used to display overrided number with specified decimal set in the data type
        /// </summary>
        /// <param name="bellatorAggGrpPropValue"></param>
        /// <param name="dataTypeID"></param>
        /// <returns></returns>
        public string SetOverridedValueUIPrecision(BELLATORAggregateGroupedPropertyValue bellatorAggGrpPropValue, string dataTypeID)
        {
            // Follows SetUIPrecision step for step, but reads OverridedValue for its input and
            // returns OverridedValue in every fallback.
            try
            {
                string displayFormat = null;

                // For the Structure Property Object get the Display Format, if the object is null. 
                // Test should be passed so that in UI it always returns the string
                if (dataTypeID != null && dataTypeID.Trim() != "")
                {
                    // The lookup order matches SetUIPrecision: first the data type passed in, then
                    // the unit type from the lookup qualifier or, without a qualifier, from the
                    // group property's property type.
                    BELLATORDataType dataTypeObj =
                        BELLATORModel.ChildModel.DataTypes.GetDataTypeObjByID(dataTypeID);

                    if (dataTypeObj != null)
                        displayFormat = dataTypeObj.Name;
                }

                // Display format is null when the structure property object is null
                // Also the dataType selected from structure Prop is null
                // in such cases, get the uomType from the LookUp Qualifier object
                // if the lookUpQualifier object is also null, get the uomType from the LookUpProperty object
                // Get the datatype for the uomType and assign it to displayFormatin order to avoid 
                // the folowing cases.
                if (displayFormat == null || displayFormat.Trim() == "")
                {
                    string uomTypeID = null;

                    string qualifierID = bellatorAggGrpPropValue.LookUpQualifierID;

                    if (qualifierID != null && qualifierID.Trim() != "")
                    {
                        BELLATORLookUpQualifier lookUpObj = BELLATORModel.LookUpQualifiers.getLookUpQualifierForLkupQualifierID(qualifierID);

                        if (lookUpObj != null)
                        {
                            uomTypeID = lookUpObj.UOMTypeID;
                        }
                    }
                    else
                    {
                        string groupPropValueID = bellatorAggGrpPropValue.AggregateGroupPropertyID;

                        BELLATORAggregateGroupedProperty aggGrpPropMemObj = BELLATORModel.AggregateGroupedPropertiesObj.GetAggregateGroupPropFromID(groupPropValueID);

                        if (aggGrpPropMemObj != null)
                        {
                            string propertyID = aggGrpPropMemObj.PropertyID;

                            BELLATORPropertyType propType = BELLATORModel.ChildModel.PropertyTypes.getPropertyTypeForID(propertyID);

                            if (propType != null)
                            {
                                uomTypeID = propType.UOMTypeID;
                            }
                        }
                    }

                    if (uomTypeID != null && uomTypeID.Trim() != "")
                    {
                        LRRUOMType uomTypeObj =
                            BELLATORModel.ChildModel.UomTypes.GetUOMTypeObjectFromID(uomTypeID);
                        if (uomTypeObj != null)
                        {
                            string dataType = uomTypeObj.DataType;

                            if (dataType != null && dataType.Trim() != "")
                            {
                                BELLATORDataType dataTypeObj =
                                    BELLATORModel.ChildModel.DataTypes.GetDataTypeObjByID(dataType);
                                if (dataTypeObj != null)
                                    displayFormat = dataTypeObj.Name;
                            }
                        }
                    }
                }

                // With no format found, OverridedValue is returned unchanged.
                if (displayFormat == null || displayFormat.Trim() == "")
                    return bellatorAggGrpPropValue.OverridedValue;

                bool isText = displayFormat.StartsWith("BELLATORText");
                bool isNumber = displayFormat.StartsWith("BELLATORNumber");

                if (isText)
                {
                    return bellatorAggGrpPropValue.OverridedValue;
                }
                else if (isNumber)
                {
                    string replacedDisplayFormat = displayFormat.Remove(0, "BELLATORNumber".Length);
                    string[] formatArr = replacedDisplayFormat.Split(new char[] { ',' }, 2);

                    if (formatArr.Length > 1)
                    {
                        int maxPrecision = Int32.Parse(formatArr[0], SymConverter.Culture);
                        int minPrecision = Int32.Parse(formatArr[1], SymConverter.Culture);

                        // Get the overrided value of the object
                        string propertyValue = bellatorAggGrpPropValue.OverridedValue;

                        if ((propertyValue != null) && (propertyValue.Trim() != ""))
                        {
                            string[] stringArray = propertyValue.Split(new char[] { '.' }, 2);

                            // Check if the value contain decimal point
                            if (stringArray.Length > 1)
                            {
                                int exponenetNotation = stringArray[1].ToUpper().IndexOf("E");

                                if (exponenetNotation == -1)
                                {
                                    // Unlike SetUIPrecision, there is no padding branch. A value
                                    // with minPrecision fractional digits or fewer skips this
                                    // block and reaches the final return unchanged, so '2.5' with
                                    // minPrecision 3 stays 2.5.
                                    if (stringArray[1].Length > minPrecision)
                                    {
                                        string propVal = bellatorAggGrpPropValue.OverridedValue;

                                        int currentPrecision = SymConverter.Culture.NumberFormat.NumberDecimalDigits;

                                        // NumberDecimalDigits on the shared culture is set to
                                        // minPrecision only for this N conversion and then
                                        // restored. Example: '1.23456' with minPrecision 2 rounds
                                        // to 1.23.
                                        SymConverter.Culture.NumberFormat.NumberDecimalDigits = minPrecision;

                                        try
                                        {
                                            object result = null;
                                            
                                            if (Validator.CanConvertToDouble(propVal, out result))
                                            {
                                                double roundedValue = Math.Round((double)result, minPrecision);

                                                propVal = roundedValue.ToString("N", SymConverter.Culture);
                                            }
                                            SymConverter.Culture.NumberFormat.NumberDecimalDigits = currentPrecision;
                                        }
                                        catch
                                        {

                                        }

                                        return propVal;
                                    }                                    
                                }
                                else
                                    return propertyValue;
                            }
                            else
                            {
                                // A whole-number overridden value is rounded to 0 decimals and
                                // shown with N. Text that cannot be read as a double is returned
                                // as typed.
                                string propVal = bellatorAggGrpPropValue.OverridedValue;

                                object result = null;

                                if (Validator.CanConvertToDouble(propVal, out result))
                                {
                                    int currentPrecision = SymConverter.Culture.NumberFormat.NumberDecimalDigits;

                                    SymConverter.Culture.NumberFormat.NumberDecimalDigits = 0;
                                    double roundedValue = Math.Round((double)result, 0);
                                    
                                    propVal = roundedValue.ToString("N", SymConverter.Culture);

                                    SymConverter.Culture.NumberFormat.NumberDecimalDigits = currentPrecision;
                                }
                                return propVal;
                            }
                        }
                    }

                    // Reached when the format has no comma, the overridden value is blank, or its
                    // fractional part is already no longer than minPrecision.
                    return bellatorAggGrpPropValue.OverridedValue;
                }                
            }
            catch
            { }

            return bellatorAggGrpPropValue.OverridedValue;
        }
        #endregion
    }
}
