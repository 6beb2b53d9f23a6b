/*
 * Works out how a site component property value is shown: Validate gives it colors, an ErrorCode
 * bit set, a deviation code and an underline flag. Matching conditional formats take precedence.
 * Otherwise the trust or override state, historian tag quality for mode "1", a tolerance check
 * against the reference mode, edit and tracking flags and EVV colors are folded into one code,
 * which ColourCodes turns into colors. ApplyDevationRule calls Validate again for the other modes
 * when the reference-mode value is checked, so the two methods recurse. The other public methods
 * set IsEditable and format values for display, with model lookups going through the static
 * BELLATORModel.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Collections;

using Valnoria.ColorSchemes;
using Valnoria.BusinessObjects;
using Valnoria.Utils.Validator;

namespace Valnoria.LightRidge.BusinessObjects.Utilities
{
    /// <summary>
    /// Summary description for PropertyValueValidator.
    /// </summary>
    public class PropertyValueValidator : IValidator
    {
        /// <summary>
        /// Single shared instance, created lazily by GetInstance. The deviation events belong to an
        /// instance, so subscribers must attach to the same instance that runs Validate.
        /// </summary>
        private static PropertyValueValidator propValueValidator = null;

        /// <summary>
        /// Active color scheme, loaded when the singleton is first created. ClScheme can replace it
        /// later, and the replacement stays because GetInstance only loads a scheme while the
        /// instance is still null.
        /// </summary>
        private static Valnoria.ColorSchemes.ColorScheme _colorScheme = null;

        #region Events
        /// <summary>
        /// Happens when Deviation code changed.
        /// </summary>
        public event PropertyChanged DeviationCodeChanged;

        /// <summary>
        /// Happens when Deviation code unChanged.
        /// </summary>
        public event PropertyChanged DeviationCodeUnChanged;
        #endregion

        #region Constructor

        /// <summary>
        /// Instantiates this class.
        /// </summary>
        /// <returns></returns>
        public static PropertyValueValidator GetInstance()
        {
            // The instance and the scheme are set together, so the scheme file under the
            // application's config folder is read only on the first call. Later calls return the
            // same object even if ClScheme has since been set to null.
            if (propValueValidator == null)
            {
                propValueValidator = new PropertyValueValidator();
                _colorScheme = Schemes.GetActiveColorScheme(System.Windows.Forms.Application.StartupPath + @"\config\ColorSchemes.xml");// Gets the active color Scheme.
            }

            return propValueValidator;
        }
        #endregion
        #region Property
        /// <summary>
        /// Gets or sets the ColorScheme
        /// </summary>
        public static Valnoria.ColorSchemes.ColorScheme ClScheme
        {
            get { return _colorScheme; }
            set { _colorScheme = value; }
        }
        #endregion
        /// <summary>
        /// Checks for the value validation.
        /// </summary>
        /// <param name="obj"></param>
        public void Validate(object obj)
        {

            // obj must be an BELLATORSiteComponentPropertyValue whose property ID resolves to a site
            // component property. Both results are dereferenced without checks.
            BELLATORSiteComponentPropertyValue bellatorSiteCompPropValue = obj as BELLATORSiteComponentPropertyValue;

            // Get the siteComponentProperty object.
            BELLATORSiteComponentProperty lrrscp = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(bellatorSiteCompPropValue.GetPropertyID());

            //Flag set to true if the conditional formatting applied.
            bool conditionalFormatted = false;
            //Flag set to true if any Evv color applied.
            bool isEVVColorApplied = false;
            // A non-null ConditionalFormatXML means conditional formats exist. If any format
            // matches, the rest of Validate is skipped, and this value's ErrCode, border and
            // deviation state stay as they were. ApplyConditionalFormat checks the values of every
            // mode named in the formats, so a match on another mode's value also skips the rest
            // for this one.
            if (lrrscp.ConditionalFormatXML != null)
            {
                //Applies the conditional format.
                conditionalFormatted = ApplyConditionalFormat(lrrscp);
            }
            if (!conditionalFormatted)//if Conditional formatting not applied then go ahead to next level.
            {
                //Default error code ""
                ErrorCode errCode = ErrorCode.NONE;

                string bellatorSiteCompPropertyID = bellatorSiteCompPropValue.SiteComponentPropertyID;

                // ModeID on the property is a boolean. When it is false, the value gets no trust,
                // deviation, EVV or edit handling, only NONE or USER_SUPPLIED, and no event is
                // raised.
                if (!lrrscp.ModeID)// If Mode ID not applicable then return the "No Deviation" error code.
                {
                    // Derivation "4" is the only case that lifts the code above NONE on this path.
                    if (bellatorSiteCompPropValue.Derivation == "4")
                    {
                        errCode = ErrorCode.USER_SUPPLIED;
                    }
                    ColourCodes clrCodes = new ColourCodes();
                    clrCodes.SetColor(errCode);

                    // Only back, graphics and fore colors are set on this path. BorderColor,
                    // BorderThickness, DeviationCode and UnderLine keep whatever earlier calls
                    // left.
                    bellatorSiteCompPropValue.BackColor = clrCodes.BackColor;
                    bellatorSiteCompPropValue.GraphicsBackGroundColor = clrCodes.GraphicsBackGroundColor;
                    bellatorSiteCompPropValue.ForeColor = clrCodes.ForeColor;

                    bellatorSiteCompPropValue.ErrCode = errCode;

                }
                else
                {
                    // For a value that is not overridden, TrustedState "0", "1" and "2" map to
                    // UNCERTAIN, TRUSTED and TEMPTRUSTED. TrustedState "-1" gives USER_SUPPLIED
                    // only when Derivation is "4", and any other combination leaves NONE. The
                    // tests run in order, so a TrustedState of 0 to 2 wins over Derivation.
                    if (bellatorSiteCompPropValue.GetOverrideState() == false)// If value not overrided then go.
                    {
                        //Confidence belt.
                        if (bellatorSiteCompPropValue.TrustedState == "0")// Uncertain.
                        {
                            errCode = ErrorCode.UNCERTAIN;
                        }
                        else if (bellatorSiteCompPropValue.TrustedState == "1")// Trusted.
                        {
                            errCode = ErrorCode.TRUSTED;
                        }
                        else if (bellatorSiteCompPropValue.TrustedState == "2")//TEmporary.
                        {
                            errCode = ErrorCode.TEMPTRUSTED;
                        }
                        else if (bellatorSiteCompPropValue.Derivation == "4" && bellatorSiteCompPropValue.TrustedState == "-1")//UserSupplied
                        {
                            errCode = ErrorCode.USER_SUPPLIED;
                        }
                        else
                        {
                            //Do nothiong
                        }


                        bellatorSiteCompPropValue.UnderLine = false;// Make undeline as false
                    }
                    else
                    {
                        //Confidence Belt.
                        if (bellatorSiteCompPropValue.DataConfidenceLevelID == "1")
                        {
                            //Trusted
                            errCode = ErrorCode.OVERRIDED | ErrorCode.TRUSTED;
                        }
                        // The three checks test distinct levels, so at most one matches. A level
                        // other than "1", "2" or "3" leaves errCode at NONE, without the OVERRIDED
                        // bit, although UnderLine is still set.
                        if (bellatorSiteCompPropValue.DataConfidenceLevelID == "2")
                        {
                            //Temporary
                            errCode = ErrorCode.OVERRIDED | ErrorCode.TEMPTRUSTED;
                        }
                        if (bellatorSiteCompPropValue.DataConfidenceLevelID == "3")
                        {
                            //Uncertain
                            errCode = ErrorCode.OVERRIDED | ErrorCode.UNCERTAIN;
                        }

                        // UnderLine marks overridden values. The not-overridden branch clears it,
                        // so a value that stops being overridden loses the underline on its next
                        // validation.
                        bellatorSiteCompPropValue.UnderLine = true;// Make UnderLine as true
                    }


                    //if Mode id is Meas then go
                    if (bellatorSiteCompPropValue.ModeID == "1")
                    {
                        // Get the error code from DH Tag.
                        ErrorCode tagErrorCode = this.setCodeBasedOnDHTagImportance(bellatorSiteCompPropValue);
                        // A non-NONE tag code means the property maps to historian data with a
                        // recognised importance and quality pair. On NONE the trust bits stay, and
                        // only MEAS_BACK_COLOR is added.
                        if (tagErrorCode != ErrorCode.NONE)// if error code not null
                        {
                            if (bellatorSiteCompPropValue.GetOverrideState() == false)//If value not overrided then
                            {
                                // For values that are not overridden, the tag quality replaces the
                                // confidence belt. Each trust bit is tested before the XOR, so the
                                // XOR clears it and never sets it. Overridden values keep
                                // OVERRIDED and their trust bit alongside the tag bits.
                                if ((errCode & ErrorCode.TEMPTRUSTED) == ErrorCode.TEMPTRUSTED)
                                {
                                    errCode ^= ErrorCode.TEMPTRUSTED;
                                }
                                if ((errCode & ErrorCode.UNCERTAIN) == ErrorCode.UNCERTAIN)
                                {
                                    errCode ^= ErrorCode.UNCERTAIN;
                                }
                                if ((errCode & ErrorCode.TRUSTED) == ErrorCode.TRUSTED)
                                {
                                    errCode ^= ErrorCode.TRUSTED;
                                }
                            }
                            // Tag bits are ORed in, so quality and importance show together with
                            // any bits already present.
                            errCode |= tagErrorCode;// Add error code
                        }
                        // Every mode "1" value gets MEAS_BACK_COLOR, whether or not a historian
                        // tag was found.
                        errCode |= ErrorCode.MEAS_BACK_COLOR;// Add error code
                    }


                    //Apply Deviation rule.
                    ErrorCode deviationCode = this.ApplyDevationRule(bellatorSiteCompPropValue);
                    // Runs after the trust and tag bits are set. For the reference-mode value,
                    // ApplyDevationRule revalidates the other modes and returns NONE, so the
                    // reference value itself never carries a deviation flag. Those nested Validate
                    // calls color the other values and raise their events before this value's own
                    // fields are set.
                    if (deviationCode != ErrorCode.NONE)// If deviation code not null then add the same to the error code.
                    {
                        errCode |= deviationCode;// Add deviation code.
                    }

                    //Add error codes  if the component property is not editable,tracked.
                    if (!bellatorSiteCompPropValue.IsEditable)
                        errCode |= ErrorCode.READ_ONLY;

                    // READ_ONLY mirrors IsEditable as AssignIsEditableFlag left it, so that method
                    // has to run before Validate for this bit to be current. IS_RECORDED follows
                    // the property's IsTracked flag.
                    if (lrrscp.IsTracked)
                        errCode |= ErrorCode.IS_RECORDED;



                    string uomTypeID = lrrscp.UOMTypeID;

                    // For EVV unit types, the property value is compared with each entry listed
                    // for the type in EvvDictionary. A matching entry whose EVV record has a
                    // non-zero Color sets BackColor directly.
                    if (uomTypeID != null && uomTypeID.Trim() != "")
                    {
                        LRRUOMType uomTypeObj = BELLATORModel.ChildModel.UomTypes.GetUOMTypeObjectFromID(uomTypeID);

                        if (uomTypeObj != null && uomTypeObj.IsEVV)
                        {
                            ArrayList list = BELLATORModel.ChildModel.EvvDictionary.Get(uomTypeObj.UOMTypeID);

                            if (list != null)
                            {
                                // The loop does not stop at the first match. If several entries
                                // equal the value, the last one with a non-zero color decides the
                                // back color.
                                for (int i = 0; i < list.Count; i++)
                                {
                                    EVVsObject evvsObject = list[i] as EVVsObject;
                                    if (evvsObject.EVVValue == bellatorSiteCompPropValue.PropertyValue)
                                    {
                                        LRREVV bellatorEVVObj = BELLATORModel.ChildModel.EVVs.GetEVVObjectFromID(evvsObject.EVVID);

                                        int color = bellatorEVVObj.Color;

                                        // Zero counts as no color. Any other int is read by
                                        // Color.FromArgb as packed alpha, red, green and blue
                                        // bytes.
                                        if (color != 0)
                                        {
                                            Color c = Color.FromArgb(color);

                                            bellatorSiteCompPropValue.BackColor = c;
                                            isEVVColorApplied = true;
                                        }

                                    }
                                }
                            }
                        }
                    }


                    // Set the Error code and Colour code for the BELLATORSiteCompPropValue control.
                    ColourCodes clrCode = new ColourCodes();
                    // ColourCodes derives the colors and the border from the final combined code,
                    // so this call has to come after every bit has been added.
                    clrCode.SetColor(errCode);

                    //Set the backcolor if EVV color not applied.
                    if (!isEVVColorApplied)
                    {
                        // An EVV color set above wins over the back color from the code. Fore,
                        // graphics and border colors still come from the code.
                        bellatorSiteCompPropValue.BackColor = clrCode.BackColor;
                    }
                    bellatorSiteCompPropValue.GraphicsBackGroundColor = clrCode.GraphicsBackGroundColor;
                    bellatorSiteCompPropValue.ForeColor = clrCode.ForeColor;

                    bellatorSiteCompPropValue.BorderColor = clrCode.BorderColor;
                    bellatorSiteCompPropValue.BorderThickness = clrCode.BorderThickness;
                    // ErrCode keeps the full bit set, while DeviationCode keeps just the deviation
                    // bit, so callers can test deviation on its own.
                    bellatorSiteCompPropValue.ErrCode = errCode;
                    bellatorSiteCompPropValue.DeviationCode = deviationCode;

                    // Exactly one of the two events is raised per call on this path, after all
                    // display fields are set. The property, not the value, is the sender, and an
                    // event with no subscribers is skipped.
                    if (deviationCode != ErrorCode.NONE)// If deviation code not null.
                    {
                        if (DeviationCodeChanged != null)
                            DeviationCodeChanged(lrrscp, "SiteComponentProperty");
                    }
                    else// else
                    {
                        if (DeviationCodeUnChanged != null)
                            DeviationCodeUnChanged(lrrscp, "SiteComponentProperty");
                    }
                }
            }
        }
        /// Applies the conditional formatting.
        private bool ApplyConditionalFormat(BELLATORSiteComponentProperty lrrscp)
        {
            // Walks every conditional format of the property and colors the value object of the
            // format's own mode, which need not be the value passed to Validate. An empty UOM type
            // id skips everything and returns false. EVV types need an exact match with Condition.
            // Any other type, or an id with no UOM type found, uses the numeric range.
            string uomTypeID = lrrscp.UOMTypeID;
            bool conditionalFormatted = false;
            ConditionalFormats condFormats = lrrscp.ConditionalFormatsObj;

            if (uomTypeID != null && uomTypeID.Trim() != "")
            {
                LRRUOMType uomTypeObj = BELLATORModel.ChildModel.UomTypes.GetUOMTypeObjectFromID(uomTypeID);

                if (uomTypeObj != null && uomTypeObj.IsEVV)
                {
                    // Formats are applied in list order, so when two formats for the same mode
                    // both match, the later one's colors remain.
                    foreach (ConditionalFormat condFormat in condFormats.CondFormats)
                    {
                        // The result is dereferenced directly, so each format's ModeID must have a
                        // value object on this property.
                        BELLATORSiteComponentPropertyValue bellatorSiteCompPropValue = lrrscp.GetPropertyValueForMode(condFormat.ModeID) as BELLATORSiteComponentPropertyValue;

                        if (bellatorSiteCompPropValue.PropertyValue == condFormat.Condition)
                        {
                            // The color strings must hold decimal ints. Int32.Parse throws
                            // otherwise, and Validate has no handler, so the exception reaches its
                            // caller.
                            bellatorSiteCompPropValue.ForeColor = Color.FromArgb(Int32.Parse(condFormat.ForeColor));
                            bellatorSiteCompPropValue.BackColor = Color.FromArgb(Int32.Parse(condFormat.BackColor));
                            bellatorSiteCompPropValue.GraphicsBackGroundColor = Color.FromArgb(Int32.Parse(condFormat.BackColor));
                            bellatorSiteCompPropValue.BackColor = Color.FromArgb(Int32.Parse(condFormat.BackColor));
                            conditionalFormatted = true;
                        }
                    }

                }
                else
                {
                    foreach (ConditionalFormat condFormat in condFormats.CondFormats)
                    {
                        BELLATORSiteComponentPropertyValue bellatorSiteCompPropValue = lrrscp.GetPropertyValueForMode(condFormat.ModeID) as BELLATORSiteComponentPropertyValue;
                        double bellatorSiteCompPropValueOfDouble;

                        // A value that does not parse leaves 0 from TryParse, so text values fall
                        // inside any range that includes 0.
                        Double.TryParse(bellatorSiteCompPropValue.PropertyValue, out bellatorSiteCompPropValueOfDouble);


                        // Both bounds are inclusive. With MinValue 10 and MaxValue 20, the values
                        // 10, 15 and 20 match, while 20.01 does not.
                        if (bellatorSiteCompPropValueOfDouble >= condFormat.MinValue && bellatorSiteCompPropValueOfDouble <= condFormat.MaxValue)
                        {
                            bellatorSiteCompPropValue.ForeColor = Color.FromArgb(Int32.Parse(condFormat.ForeColor));
                            bellatorSiteCompPropValue.BackColor = Color.FromArgb(Int32.Parse(condFormat.BackColor));
                            bellatorSiteCompPropValue.GraphicsBackGroundColor = Color.FromArgb(Int32.Parse(condFormat.BackColor));
                            bellatorSiteCompPropValue.BackColor = Color.FromArgb(Int32.Parse(condFormat.BackColor));
                            conditionalFormatted = true;
                        }

                    }
                }
            }


            // True when at least one format matched, for any mode.
            return conditionalFormatted;
        }

        /// <summary>
        /// Sets the Error code based on the Good or bad Quality with Importance status for Meas Mode.
        /// </summary>
        /// <param name="bellatorSiteCompPropValue"></param>
        /// <returns></returns>
        private ErrorCode setCodeBasedOnDHTagImportance(BELLATORSiteComponentPropertyValue bellatorSiteCompPropValue)
        {
            // Maps the historian tag linked to the property to a quality and importance code.
            // Importance "0" to "3" gives VERY_HIGH, HIGH, MEDIUM and LOW, and quality "0" or "1"
            // adds BAD or GOOD. For example, importance "2" with quality "0" gives BAD | MEDIUM.
            // Any other pair, or no mapped tag, returns NONE.
            ErrorCode errCode = ErrorCode.NONE;// Default.

            string compPropID = bellatorSiteCompPropValue.SiteComponentPropertyID;

            // A null UID means no historian tag is mapped to this property. A mapped UID is
            // expected to have a HistDatas record, because lrrhd is read without a check.
            string histTagUID = BELLATORModel.ChildModel.HistPropCompPropMappings.GetHistTagUIDFromSiteComponentPropertyID(compPropID);

            if (histTagUID != null)
            {
                BELLATORHistData lrrhd = BELLATORModel.HistDatas.GetHistDataFromHistTagUID(histTagUID);

                // Get the Data Quality and TagImportance ID.
                string tagImp = lrrhd.TagImportanceID;
                string dataQuality = lrrhd.DataQuality;

                // The eight checks test distinct pairs, so at most one assignment runs.
                if (tagImp == "0" && dataQuality == "0")
                {
                    errCode = ErrorCode.BAD | ErrorCode.VERY_HIGH;
                }

                if (tagImp == "0" && dataQuality == "1")
                {
                    errCode = ErrorCode.GOOD | ErrorCode.VERY_HIGH;
                }

                if (tagImp == "1" && dataQuality == "0")
                {
                    errCode = ErrorCode.BAD | ErrorCode.HIGH;
                }

                if (tagImp == "1" && dataQuality == "1")
                {
                    errCode = ErrorCode.GOOD | ErrorCode.HIGH;
                }

                if (tagImp == "2" && dataQuality == "0")
                {
                    errCode = ErrorCode.BAD | ErrorCode.MEDIUM;
                }

                if (tagImp == "2" && dataQuality == "1")
                {
                    errCode = ErrorCode.GOOD | ErrorCode.MEDIUM;
                }

                if (tagImp == "3" && dataQuality == "0")
                {
                    errCode = ErrorCode.BAD | ErrorCode.LOW;
                }

                if (tagImp == "3" && dataQuality == "1")
                {
                    errCode = ErrorCode.GOOD | ErrorCode.LOW;
                }
            }

            return errCode;
        }

        /// <summary>
        /// Applies the deviation rule, to check whether the value is deviated.
        /// </summary>

        /// <param name="bellatorSiteCompPropValue"></param>
        /// <returns></returns>
        public ErrorCode ApplyDevationRule(BELLATORSiteComponentPropertyValue bellatorSiteCompPropValue)
        {
            // Compares the value with the reference-mode value of the same property, widened by
            // the UOM type's Tolerance fraction. It returns the mode's deviation flag when the
            // value falls on or outside that band. Any exception inside is swallowed, and NONE is
            // returned.
            ErrorCode deviationCode = ErrorCode.NONE;// Default.

            try
            {
                string compPropID = bellatorSiteCompPropValue.SiteComponentPropertyID;// Get the Site Comp Prop ID

                BELLATORSiteComponentProperty currentSiteComponentProperty = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(compPropID);


                LRRUOMType currentUOMTypeObj = null;

                // A UOM type id that resolves to nothing ends the check. An empty id continues
                // with a null type, which makes GetReferenceValues return both limits as 0.
                if (currentSiteComponentProperty.UOMTypeID != null && currentSiteComponentProperty.UOMTypeID != "")
                {
                    currentUOMTypeObj = BELLATORModel.ChildModel.UomTypes.GetUOMTypeObjectFromID(currentSiteComponentProperty.UOMTypeID);

                    if (currentUOMTypeObj == null)
                    {
                        return deviationCode;
                    }

                }


                double valueMinLimit = 0;
                double valueMaxLimit = 0;
                double refValue = 0;//Refernce value.


                // If no mode has type "2", refMode is null and reading its ModeId throws, which
                // the catch turns into NONE.
                BELLATORMode refMode = GetReferenceMode();// Mode whose mode type is 2.

                BELLATORModes modes = BELLATORModel.Modes; // Get all the modes.

                // Checking the reference value itself compares nothing. Instead it revalidates the
                // value of every other mode except mode "0", so their deviation flags follow the
                // new reference. Each nested Validate comes back here through the else branch, so
                // the recursion stops after one level.
                if (bellatorSiteCompPropValue.ModeID == refMode.ModeId)
                {

                    for (int i = 0; i < modes.Count; i++)
                    {

                        BELLATORMode mode = modes[i];
                        //Skip the first mode(Master) i.e. continue

                        if (mode.ModeId == "0")
                            continue;

                        //Skip the Reference Mode.
                        if (mode.ModeId == refMode.ModeId)
                            continue;


                        BELLATORSiteComponentPropertyValue siteCompPropValue = currentSiteComponentProperty.GetValueObjectForPropertyMode(mode.ModeId);

                        if (siteCompPropValue != null)
                            Validate(siteCompPropValue);
                    }
                }
                else
                {


                    // If there is no reference value, no Direction on it, or no non-blank actual
                    // value on either side, no deviation is reported.
                    BELLATORSiteComponentPropertyValue siteCompPropRefValue = currentSiteComponentProperty.GetValueObjectForPropertyMode(refMode.ModeId);

                    if (siteCompPropRefValue == null || siteCompPropRefValue.Direction == null)
                        return deviationCode;


                    if (siteCompPropRefValue.ActualPropertyValue == null || siteCompPropRefValue.ActualPropertyValue.Trim() == "")
                        return deviationCode;


                    string currentValue = bellatorSiteCompPropValue.ActualPropertyValue;

                    if (currentValue == null || currentValue.Trim() == "")
                        return deviationCode;


                    GetReferenceValues(currentUOMTypeObj, siteCompPropRefValue, out valueMinLimit, out valueMaxLimit);

                    // GetReferenceValues builds the band from the reference value. This swap keeps
                    // the minimum below the maximum for a negative reference: -100 with tolerance
                    // 0.1 gives -90 and -110, reordered to -110 and -90.
                    double minValue = Math.Min(valueMinLimit, valueMaxLimit);
                    valueMaxLimit = Math.Max(valueMinLimit, valueMaxLimit);
                    valueMinLimit = minValue;

                    // refValue here holds the current value converted to a double. The blank test
                    // repeats the one above, so it passes at this point.
                    if (currentValue != null && currentValue.Trim() != "")
                        refValue = (double)SymExcelConverter.Convert(typeof(string), currentValue, typeof(Double));

                    // A zero-width band equal to the value means no deviation, as with tolerance 0
                    // and both values 50. With both limits at 0, as for EVV or missing types, only
                    // a value of 0 passes.
                    if (valueMinLimit == valueMaxLimit && valueMinLimit == refValue)
                    {
                        return deviationCode;
                    }
                    else
                    {
                        // The band's edges count as deviations. Reference 100 with tolerance 0.1
                        // gives 90 to 110, so 95 passes while 90 and 110 are flagged.
                        if (refValue >= valueMaxLimit || refValue <= valueMinLimit)
                        {
                            // Modes "1", "2" and "3" get their own flags, and every other mode
                            // shares OTHER_MODES_DEVIATION_FLAG.
                            if (bellatorSiteCompPropValue.ModeID == "1")// Meas Mode.
                                deviationCode = ErrorCode.MEAS_DEVIATION_FLAG;
                            else if (bellatorSiteCompPropValue.ModeID == "2")// SS mode.
                                deviationCode = ErrorCode.SS_DEVIATION_FLAG;
                            else if (bellatorSiteCompPropValue.ModeID == "3")// Scen mode.
                                deviationCode = ErrorCode.SCEN_DEVIATION_FLAG;
                            else
                                deviationCode = ErrorCode.OTHER_MODES_DEVIATION_FLAG; // Other modes.
                        }
                    }
                }
            }
            catch
            {
            }

            return deviationCode;
        }
        /// <summary>
        /// Gets the reference mode.
        /// </summary>
        /// <returns></returns>
        private BELLATORMode GetReferenceMode()
        {
            // Returns the first mode in BELLATORModel.Modes whose ModeTypeID is "2", or null when
            // none has it.
            BELLATORMode refMode = null;
            BELLATORModes modes = BELLATORModel.Modes;
            for (int i = 0; i < modes.Count; i++)
            {

                BELLATORMode mode = modes[i];

                if (mode.ModeTypeID != null && mode.ModeTypeID == "2")
                {
                    refMode = mode;
                    break;
                }
            }
            return refMode;

        }
        /// <summary>
        /// Calculation against the tolerance values.
        /// </summary>
        /// <param name="currentUOMTypeObj"></param>
        /// <param name="siteCompPropValue"></param>
        /// <param name="minValue"></param>
        /// <param name="maxValue"></param>
        private void GetReferenceValues(LRRUOMType currentUOMTypeObj, BELLATORSiteComponentPropertyValue siteCompPropValue, out double minValue, out double maxValue)
        {
            // Builds a tolerance band around the value passed in: min = v - v*t and max = v + v*t,
            // where t is the UOM type's Tolerance read as a fraction. For v = 200 and t = 0.05,
            // this gives 190 and 210. EVV types and a null type leave both limits at 0.
            double propValue = 0;
            double tolerance = 0;
            maxValue = 0;
            minValue = 0;

            if (currentUOMTypeObj != null && !currentUOMTypeObj.IsEVV)
            {
                if (siteCompPropValue != null)
                {
                    if (siteCompPropValue.ActualPropertyValue != null
                        && siteCompPropValue.ActualPropertyValue.Trim() != "")
                    {
                        propValue = (double)SymExcelConverter.Convert(typeof(string), siteCompPropValue.ActualPropertyValue, typeof(Double));
                        tolerance = (double)SymExcelConverter.Convert(typeof(string), currentUOMTypeObj.Tolerance, typeof(Double));
                    }
                }
            }

            // Also runs when the reference value was blank. In that case propValue stays 0, so
            // both limits are 0.
            if (currentUOMTypeObj != null && currentUOMTypeObj.Tolerance != null && !currentUOMTypeObj.IsEVV)
            {
                tolerance = (double)SymExcelConverter.Convert(typeof(string), currentUOMTypeObj.Tolerance, typeof(Double));
                minValue = propValue - (propValue * tolerance);
                maxValue = propValue + (propValue * tolerance);
            }
        }

        /// <summary>
        /// Assigns the IsEditable property.
        /// </summary>
        /// <param name="bellatorSiteCompPropValue"></param>
        public void AssignIsEditableFlag(BELLATORSiteComponentPropertyValue bellatorSiteCompPropValue)
        {

            // Decides IsEditable in order. ReadOnlyAccess makes it false, and so does a blank
            // Direction or Direction "2". Otherwise, for any role other than "1", a master
            // property that is not Overridable makes it false. Every other case ends true.
            // Validate later turns a false flag into the READ_ONLY bit.
            if (bellatorSiteCompPropValue != null)
            {
                if (bellatorSiteCompPropValue.ReadOnlyAccess)
                {
                    bellatorSiteCompPropValue.IsEditable = false;
                    return;
                }
                else
                {
                    // This true is provisional; the Direction and role checks below can still
                    // clear it.
                    bellatorSiteCompPropValue.IsEditable = true;
                }
            }




            if (bellatorSiteCompPropValue != null && (bellatorSiteCompPropValue.Direction == null || bellatorSiteCompPropValue.Direction.Trim() == ""))
            {
                bellatorSiteCompPropValue.IsEditable = false;
            }
            else if (bellatorSiteCompPropValue != null && bellatorSiteCompPropValue.Direction == "2")
            {
                bellatorSiteCompPropValue.IsEditable = false;
            }
            else
            {



                if (bellatorSiteCompPropValue != null && bellatorSiteCompPropValue.SiteComponentPropertyID != null)
                {
                    BELLATORSiteComponentProperty lrrscp = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(bellatorSiteCompPropValue.SiteComponentPropertyID);

                    if (lrrscp != null && lrrscp.PropertyID != null)
                    {
                        BELLATORMasterProperty masterProp = BELLATORModel.MasterComponentPropertiesObj.GetMasterPropertyByID(lrrscp.PropertyID);
                        // Role "1" skips the Overridable check, so for that role only
                        // ReadOnlyAccess and Direction can make a value read-only.
                        if (BELLATORModel.CurrentRoleID != "1")
                        {
                            if (!masterProp.Overridable)
                            {
                                bellatorSiteCompPropValue.IsEditable = false;
                                return;
                            }
                        }
                        else
                        {
                            // If manager then each property should be editable.
                            bellatorSiteCompPropValue.IsEditable = true;
                        }
                    }
                }



                // Reached whenever the role checks do not return early, including when the
                // property or its PropertyID is not found.
                bellatorSiteCompPropValue.IsEditable = true;
            }
        }

        /// <summary>
        /// Sets the UI precision for the property value.
        /// </summary>
        /// <param name="bellatorSiteCompPropValue"></param>
        /// <param name="dataTypeID"></param>
        /// <returns></returns>
        public string SetUIPrecision(BELLATORSiteComponentPropertyValue bellatorSiteCompPropValue, string dataTypeID)
        {
            // Returns display text. Names starting with "BELLATORText" give the value unchanged. A name
            // "BELLATORNumber<a>,<b>" rounds to b decimals. Any other name, or any exception, returns
            // PropertyValue unchanged.
            try
            {

                // The data type name comes from dataTypeID when that id resolves, and otherwise
                // from the DataType of the property's UOM type.
                string dataTypeObjectName = null;

                if (dataTypeID != null && dataTypeID.Trim() != "")
                {
                    BELLATORDataType bellatorDataTypeObj = BELLATORModel.ChildModel.DataTypes.GetDataTypeObjByID(dataTypeID);

                    if (bellatorDataTypeObj != null)
                        dataTypeObjectName = bellatorDataTypeObj.Name;
                }


                if (dataTypeObjectName == null || dataTypeObjectName.Trim() == "")
                {
                    string site_propID = bellatorSiteCompPropValue.SiteComponentPropertyID;

                    BELLATORSiteComponentProperty siteCompProp = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(site_propID);

                    if (siteCompProp != null)
                    {
                        string uomTypeID = siteCompProp.UOMTypeID;

                        if (uomTypeID != null && uomTypeID.Trim() != "")
                        {
                            LRRUOMType bellatorUOMTypeObj = BELLATORModel.ChildModel.UomTypes.GetUOMTypeObjectFromID(uomTypeID);

                            if (bellatorUOMTypeObj != null)
                            {
                                string dataTypeID2 = bellatorUOMTypeObj.DataType;

                                if (dataTypeID2 != null && dataTypeID2.Trim() != "")
                                {
                                    BELLATORDataType bellatorDataTypeObj2 = BELLATORModel.ChildModel.DataTypes.GetDataTypeObjByID(dataTypeID2);

                                    if (bellatorDataTypeObj2 != null)
                                        dataTypeObjectName = bellatorDataTypeObj2.Name;

                                    // The data type id found through the UOM type is stored on the
                                    // value, even when no data type object exists for it.
                                    bellatorSiteCompPropValue.BELLATORDataType = dataTypeID2;
                                }

                            }
                        }
                    }
                }

                if (dataTypeObjectName == null || dataTypeObjectName.Trim() == "")
                    return bellatorSiteCompPropValue.PropertyValue;

                bool isBELLATORText = dataTypeObjectName.StartsWith("BELLATORText");
                bool isBELLATORNumber = dataTypeObjectName.StartsWith("BELLATORNumber");

                if (isBELLATORText)
                {
                    return bellatorSiteCompPropValue.PropertyValue;
                }

                if (isBELLATORNumber)
                {
                    // For example, "BELLATORNumber10,2" leaves "10,2", which gives 10 and 2. A name
                    // without a comma falls through to PropertyValue.
                    string precision = dataTypeObjectName.Remove(0, "BELLATORNumber".Length);

                    string[] words = precision.Split(new char[] { ',' }, 2); // We expect an integer a comma and an other integer.

                    if (words.Length > 1)
                    {
                        // Both parts must parse as ints, otherwise the catch returns
                        // PropertyValue.
                        int intCount = int.Parse(words[0], SymConverter.Culture);

                        int decimalCount = int.Parse(words[1], SymConverter.Culture);

                        // Formatting reads ActualPropertyValue, while every fallback return gives
                        // PropertyValue.
                        string value = bellatorSiteCompPropValue.ActualPropertyValue;

                        if (value != null && value.Trim() != "")
                        {
                            // The split is on a literal '.', whatever decimal separator
                            // SymConverter.Culture uses, so the fraction is everything after the
                            // first dot.
                            string[] words1 = value.Split(new char[] { '.' }, 2);

                            if (words1.Length > 1)
                            {
                                // A fraction containing E, as in "1.5E-07", is exponent notation
                                // and is returned as is.
                                int valueInInt = words1[1].ToUpper().IndexOf("E");

                                if (valueInInt == -1)
                                {
                                    // Only values with more fraction digits than decimalCount are
                                    // rounded. For example, "3.14159" with 2 decimals becomes
                                    // 3.14, printed by the "N" format, which also adds the
                                    // culture's group separators.
                                    if (words1[1].Length > decimalCount)
                                    {
                                        string valueToBeReturn = value;

                                        // The "N" format without a precision uses
                                        // NumberDecimalDigits. The shared culture is therefore set
                                        // to decimalCount for the call and put back afterwards, so
                                        // later users of SymConverter.Culture see their old
                                        // setting.
                                        int currentDecPlace = SymConverter.Culture.NumberFormat.NumberDecimalDigits;
                                        SymConverter.Culture.NumberFormat.NumberDecimalDigits = decimalCount;

                                        try
                                        {
                                            {
                                                object valueInDouble = 0.0;

                                                // If the text does not convert to a double, the raw
                                                // value is returned unrounded.
                                                if (Validator.CanConvertToDouble(valueToBeReturn, out valueInDouble))
                                                {
                                                    double valueInDouble1 = Math.Round((double)valueInDouble, decimalCount);

                                                    valueToBeReturn = valueInDouble1.ToString("N", SymConverter.Culture);
                                                }
                                            }

                                            SymConverter.Culture.NumberFormat.NumberDecimalDigits = currentDecPlace;

                                        }
                                        catch
                                        {

                                        }
                                        return valueToBeReturn;
                                    }
                                    else
                                    {
                                        // Values already within decimalCount are reparsed and
                                        // printed with default double formatting, so trailing
                                        // zeros drop, as "2.50" becoming "2.5".
                                        double valueInDouble = Convert.ToDouble(value);

                                        value = valueInDouble.ToString();

                                        return value;
                                    }
                                }
                                else
                                {
                                    return value;
                                }
                            }
                            else
                            {

                                // Values without a dot are rounded to a whole number and printed
                                // with "N" at 0 decimals, so "1234" gains the culture's group
                                // separator.
                                string valueToBeReturn = value;

                                object valueInDouble = 0.0;

                                if (Validator.CanConvertToDouble(valueToBeReturn, out valueInDouble))
                                {
                                    int currentDecPlace = SymConverter.Culture.NumberFormat.NumberDecimalDigits;
                                    SymConverter.Culture.NumberFormat.NumberDecimalDigits = 0;//For Grid display purpose the decimal places should be 0.

                                    double valueInDouble1 = Math.Round((double)valueInDouble, 0);

                                    valueToBeReturn = valueInDouble1.ToString("N", SymConverter.Culture);

                                    SymConverter.Culture.NumberFormat.NumberDecimalDigits = currentDecPlace;
                                }

                                return valueToBeReturn;
                            }

                        }

                    }
                }
            }
            catch
            {

            }

            // Reached when the name is neither text nor number, when the number name has no comma,
            // or when anything above throws.
            return bellatorSiteCompPropValue.PropertyValue;


        }

        /// <summary>
        /// Sets the UI precision for the property value.
        /// </summary>
        /// <param name="bellatorSiteCompPropValue"></param>
        /// <param name="dataTypeID"></param>
        /// <returns></returns>
        public string SetOverridedValueUIPrecision(BELLATORSiteComponentPropertyValue bellatorSiteCompPropValue, string dataTypeID)
        {
            // Resolves the data type and formats the value the same way as SetUIPrecision, but
            // works on OverridedValue and does not store the resolved data type id on the value.
            try
            {

                string dataTypeObjectName = null;

                if (dataTypeID != null && dataTypeID.Trim() != "")
                {
                    BELLATORDataType bellatorDataTypeObj = BELLATORModel.ChildModel.DataTypes.GetDataTypeObjByID(dataTypeID);

                    if (bellatorDataTypeObj != null)
                        dataTypeObjectName = bellatorDataTypeObj.Name;
                }


                if (dataTypeObjectName == null || dataTypeObjectName.Trim() == "")
                {
                    string site_propID = bellatorSiteCompPropValue.SiteComponentPropertyID;

                    BELLATORSiteComponentProperty siteCompProp = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(site_propID);

                    if (siteCompProp != null)
                    {
                        string uomTypeID = siteCompProp.UOMTypeID;

                        if (uomTypeID != null && uomTypeID.Trim() != "")
                        {
                            LRRUOMType bellatorUOMTypeObj = BELLATORModel.ChildModel.UomTypes.GetUOMTypeObjectFromID(uomTypeID);

                            if (bellatorUOMTypeObj != null)
                            {
                                string dataTypeID2 = bellatorUOMTypeObj.DataType;

                                if (dataTypeID2 != null && dataTypeID2.Trim() != "")
                                {
                                    BELLATORDataType bellatorDataTypeObj2 = BELLATORModel.ChildModel.DataTypes.GetDataTypeObjByID(dataTypeID2);

                                    if (bellatorDataTypeObj2 != null)
                                        dataTypeObjectName = bellatorDataTypeObj2.Name;
                                }

                            }
                        }
                    }
                }

                if (dataTypeObjectName == null || dataTypeObjectName.Trim() == "")
                    return bellatorSiteCompPropValue.OverridedValue;

                bool isBELLATORText = dataTypeObjectName.StartsWith("BELLATORText");
                bool isBELLATORNumber = dataTypeObjectName.StartsWith("BELLATORNumber");

                if (isBELLATORText)
                {
                    return bellatorSiteCompPropValue.OverridedValue;
                }

                if (isBELLATORNumber)
                {
                    string precision = dataTypeObjectName.Remove(0, "BELLATORNumber".Length);

                    string[] words = precision.Split(new char[] { ',' }, 2); // We expect an integer a comma and an other integer.

                    if (words.Length > 1)
                    {
                        int intCount = int.Parse(words[0], SymConverter.Culture);

                        int decimalCount = int.Parse(words[1], SymConverter.Culture);

                        string value = bellatorSiteCompPropValue.OverridedValue;

                        if (value != null && value.Trim() != "")
                        {
                            string[] words1 = value.Split(new char[] { '.' }, 2);

                            if (words1.Length > 1)
                            {
                                int valueInInt = words1[1].ToUpper().IndexOf("E");

                                if (valueInInt == -1)
                                {
                                    // Here a fraction that already fits decimalCount falls through
                                    // to the final return, so OverridedValue comes back as typed:
                                    // "2.50" stays "2.50".
                                    if (words1[1].Length > decimalCount)
                                    {
                                        string valueToBeReturn = value;

                                        int currentDecPlace = SymConverter.Culture.NumberFormat.NumberDecimalDigits;
                                        SymConverter.Culture.NumberFormat.NumberDecimalDigits = decimalCount;

                                        try
                                        {
                                            {
                                                object valueInDouble = 0.0;

                                                if (Validator.CanConvertToDouble(valueToBeReturn, out valueInDouble))
                                                {
                                                    double valueInDouble1 = Math.Round((double)valueInDouble, decimalCount);

                                                    valueToBeReturn = valueInDouble1.ToString("N", SymConverter.Culture);
                                                }
                                            }

                                            SymConverter.Culture.NumberFormat.NumberDecimalDigits = currentDecPlace;

                                        }
                                        catch
                                        {

                                        }
                                        return valueToBeReturn;
                                    }
                                }
                                else
                                {
                                    return value;
                                }
                            }
                            else
                            {

                                string valueToBeReturn = value;

                                object valueInDouble = 0.0;

                                if (Validator.CanConvertToDouble(valueToBeReturn, out valueInDouble))
                                {
                                    int currentDecPlace = SymConverter.Culture.NumberFormat.NumberDecimalDigits;
                                    SymConverter.Culture.NumberFormat.NumberDecimalDigits = 0;//For Grid display purpose the decimal places should be 0.

                                    double valueInDouble1 = Math.Round((double)valueInDouble, 0);

                                    valueToBeReturn = valueInDouble1.ToString("N", SymConverter.Culture);

                                    SymConverter.Culture.NumberFormat.NumberDecimalDigits = currentDecPlace;
                                }

                                return valueToBeReturn;
                            }

                        }

                    }
                }
            }
            catch
            {

            }

            // Reached for unknown or comma-less type names, for fractions that already fit, and
            // when anything above throws.
            return bellatorSiteCompPropValue.OverridedValue;


        }
    }
}
