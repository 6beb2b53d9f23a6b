/*
 * Works out the display colours and state codes for site component property values and aggregate
 * property values, using definitions held in BELLATORModel. Validate and ValidateAgPV take one
 * value and fetch its property definition. They first try that property's conditional formats
 * through ApplyConditionalFormat or ApplyConditionalFormatAG. Only when none matched do they build
 * an ErrorCode flag set from mode, trust state, override and confidence level, tag importance and
 * data quality, and the read-only and tracked flags. ColourCodes turns that code into colours, an
 * EVV colour keyed by the value can replace part of the result, and the GetReferenceValues pair
 * derive a tolerance band around a value's actual value.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Valnoria.LightRidge.BusinessObjects;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Valnoria.LightRidge.BusinessObjects.Utilities;
using System.Drawing;
using System.Diagnostics;
using Valnoria.ColorSchemes;
using System.Data.SqlClient;
using System.Diagnostics.PerformanceData;
using System.Web;
using Valnoria.LightRidge.DashBoardControlsLibrary;
using System.IO.Compression;
using Syncfusion.XlsIO;
using System.Data.OleDb;
using Valnoria.BusinessObjects;
namespace Valnoria.LightRidge.PEAdvisor
{
    public partial class BELLATORApp
    {
        /// <summary>
        /// Static, so one value is shared by every BELLATORApp instance; it starts as "Online".
        /// </summary>
        public static string _bravotixHistorianType = "Online";

        /// <summary>
        /// Signature for a callback that receives a Syncfusion grouping grid and returns nothing.
        /// </summary>
        public delegate void RollBackChangesDel(GridGroupingControl ggc);

        /// <summary>
        /// Parameterless, void signature, visible only inside BELLATORApp.
        /// </summary>
        private delegate void SetUIOnRunCompleteDel();

      
        #region Apply Conditional Format
     
        /// <summary>
        /// Applies Conditional Format on the given SiteCompPropValue
        /// </summary>
        /// <param name="obj">Object of type ILRRSiteComponentPropertyValue</param>
        private static void Validate(object obj)
        {

            // The caller must pass a BELLATORSiteComponentPropertyValue: the as-cast yields null
            // for any other type, and the next line calls GetPropertyID on the result.
            BELLATORSiteComponentPropertyValue siteCompPropValue = obj as BELLATORSiteComponentPropertyValue;

            // The property definition, not the value, supplies ConditionalFormatXML, the ModeID
            // flag, IsTracked and UOMTypeID, which steer every branch below.
            BELLATORSiteComponentProperty bellatorSiteCompProperty = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(siteCompPropValue.GetPropertyID());
            bool isCondFormatApplied = false;
            bool isEVVFormatApplied = false;
            // Conditional formats take precedence: when ApplyConditionalFormat reports a match,
            // the whole state-code block is skipped, so ErrCode, border, underline and EVV
            // colouring are left as they were.
            if (bellatorSiteCompProperty.ConditionalFormatXML != null)
            {
                isCondFormatApplied = ApplyConditionalFormat(bellatorSiteCompProperty);
            }

            if (!isCondFormatApplied)
            {
                ErrorCode kErrCode = ErrorCode.Default;
                string currentSiteCompPropID = siteCompPropValue.SiteComponentPropertyID;

                // On the definition ModeID is a bool, while on the value it is a string compared
                // with "1" further down. When the flag is false only derivation counts: "4" gives
                // BackCalculated, anything else Default. The method then returns early, so
                // override, test mode, read-only, tracked and EVV handling are not applied. This
                // is also the only path here that copies BackColor from ColourCodes.
                if (!bellatorSiteCompProperty.ModeID)
                {
                    if (siteCompPropValue.Derivation == "4")
                    {
                        kErrCode = ErrorCode.BackCalculated;
                    }

                    ColourCodes colorCodeObj = new ColourCodes();
                    colorCodeObj.SetColor(kErrCode);

                    siteCompPropValue.BackColor = colorCodeObj.BackColor;
                    siteCompPropValue.GraphicsBackGroundColor = colorCodeObj.GraphicsBackGroundColor;
                    siteCompPropValue.ForeColor = colorCodeObj.ForeColor;
                    siteCompPropValue.ErrCode = kErrCode;
                    return;
                }

                // Without an override the trust state picks exactly one code: "0", "1" and "2" are
                // tested in turn, and the back-calculated case needs both derivation "4" and trust
                // state "-1". Any other trust state leaves Default.
                if (!siteCompPropValue.GetOverrideState())
                {
                    if (siteCompPropValue.TrustedState == "0")
                    {
                        kErrCode = ErrorCode.PredictedState;
                    }
                    else if (siteCompPropValue.TrustedState == "1")
                    {
                        kErrCode = ErrorCode.TrustedState;
                    }
                    else if (siteCompPropValue.TrustedState == "2")
                    {
                        kErrCode = ErrorCode.SuspectState;
                    }
                    else if (siteCompPropValue.Derivation == "4" && siteCompPropValue.TrustedState == "-1")
                    {
                        kErrCode = ErrorCode.BackCalculated;
                    }
                    // No underline marks a value that is not overridden; the override branch below
                    // sets it.
                    siteCompPropValue.UnderLine = false;
                }
                else
                {
                    //Show Override and DCL

                    if (siteCompPropValue.DataConfidenceLevelID == "1")//DCL High
                    {
                        // The three confidence level checks are separate ifs, but the IDs exclude
                        // one another, so at most one assigns. An ID outside "1" to "3" leaves
                        // Default while the value is still underlined.
                        kErrCode = ErrorCode.HighDCLOverridenState;
                    }
                    if (siteCompPropValue.DataConfidenceLevelID == "2")//DCL Medium
                    {
                        kErrCode = ErrorCode.MediumDCLOverridenState;
                    }
                    if (siteCompPropValue.DataConfidenceLevelID == "3")//DCL Low
                    {
                        kErrCode = ErrorCode.LowDCLOverridenState;
                    }
                    siteCompPropValue.UnderLine = true;
                }

                // DHErrCode stays Default outside Test mode, so tag importance only affects values
                // whose own ModeID is "1".
                ErrorCode DHErrCode = ErrorCode.Default;
                if (siteCompPropValue.ModeID == "1")//Test
                {
                    
                    DHErrCode = setCodeBasedOnDHTagImportance(siteCompPropValue);
                    // Default from the lookup means no tag importance code applies, and the trust
                    // bits then stay as they are.
                    if (DHErrCode != ErrorCode.Default)//not applicable
                    {
                        // Each trust bit is cleared with XOR only after the mask test shows it is
                        // fully set, so XOR clears it and cannot set it. Example: kErrCode is
                        // TrustedState; the test passes, XOR leaves Default, and the tag
                        // importance code is then ORed in on its own. Overridden values skip this
                        // step and keep their confidence level bits beside the tag importance
                        // code.
                        if (!siteCompPropValue.GetOverrideState())
                        {
                            if (((int)kErrCode & (int)ErrorCode.PredictedState) == (int)ErrorCode.PredictedState)
                            {
                                kErrCode = kErrCode ^ ErrorCode.PredictedState;
                            }
                            if (((int)kErrCode & (int)ErrorCode.TrustedState) ==
                                (int)ErrorCode.TrustedState)
                            {
                                kErrCode = kErrCode ^ ErrorCode.TrustedState;
                            }
                            if (((int)kErrCode & (int)ErrorCode.SuspectState) ==
                               (int)ErrorCode.SuspectState)
                            {
                                kErrCode = kErrCode ^ ErrorCode.SuspectState;
                            }
                        }
                        kErrCode = kErrCode | DHErrCode;
                    }
                    // The Test flag is added in Test mode whether or not a tag importance code was
                    // found.
                    kErrCode = kErrCode | ErrorCode.Test;
                }
                ErrorCode devErrCode = ErrorCode.Default;

              


                if ((int)devErrCode != (int)ErrorCode.Default)
                {
                    kErrCode = kErrCode | devErrCode;
                }

                // ReadOnly and Tracked are ORed onto the state code, so ColourCodes receives the
                // combination. Example: a trusted, non-editable, tracked value reaches SetColor as
                // TrustedState | ReadOnly | Tracked.
                if (!siteCompPropValue.IsEditable)
                    kErrCode |= ErrorCode.ReadOnly;

                if (bellatorSiteCompProperty.IsTracked)
                    kErrCode |= ErrorCode.Tracked;

                //Apply EVVing on the siteCompPropValue
                string uomTypeID = bellatorSiteCompProperty.UOMTypeID;
                if (uomTypeID != null && uomTypeID.Trim() != "")
                {
                    LRRUOMType uomTypeObj = BELLATORModel.ChildModel.UomTypes.GetUOMTypeObjectFromID(uomTypeID);

                    if (uomTypeObj != null && uomTypeObj.IsEVV)
                    {

                        ArrayList evvObjs = BELLATORModel.ChildModel.EvvDictionary.Get(uomTypeObj.UOMTypeID);
                        if (evvObjs != null)
                        {
                            // The loop does not stop at a match, so when several mappings carry
                            // the same value, the last one with a non-zero colour decides
                            // BackColor.
                            for (int j = 0; j < evvObjs.Count; j++)
                            {
                                EVVsObject evvMapObj = evvObjs[j] as EVVsObject;
                                // An ordinal, case-sensitive string comparison between the mapped
                                // value and the value's PropertyValue.
                                if (evvMapObj.EVVValue == siteCompPropValue.PropertyValue)
                                {
                                    LRREVV evvObj = BELLATORModel.ChildModel.EVVs.GetEVVObjectFromID(evvMapObj.EVVID);
                                    int color = evvObj.Color;
                                    // A stored colour of 0 is skipped, so BackColor keeps whatever
                                    // it held before.
                                    if (color != 0)
                                    {
                                        // FromArgb(int) reads the int as packed ARGB; for example
                                        // -65536 (0xFFFF0000) is opaque red.
                                        System.Drawing.Color forecolor = System.Drawing.Color.FromArgb(color);
                                        siteCompPropValue.BackColor = forecolor;
                                        isEVVFormatApplied = true;
                                    }
                                }
                            }
                        }
                    }
                }

                // BackColor is not taken from ColourCodes on this path, so an EVV back colour set
                // above survives. When no EVV matched, BackColor keeps its previous value while
                // fore, graphics background and border colours follow kErrCode.
                ColourCodes colorCodes = new ColourCodes();
                colorCodes.SetColor(kErrCode);
                siteCompPropValue.GraphicsBackGroundColor = colorCodes.GraphicsBackGroundColor;
                siteCompPropValue.ForeColor = colorCodes.ForeColor;
                siteCompPropValue.BorderColor = colorCodes.BorderColor;
                siteCompPropValue.BorderThickness = colorCodes.BorderThickness;
                siteCompPropValue.ErrCode = kErrCode;
                siteCompPropValue.DeviationCode = devErrCode;
            }
        }

        /// <summary>
        /// Applies Conditional Format on the given SiteCompPropValue
        /// </summary>
        /// <param name="obj">Object of type ILRRSiteComponentPropertyValue</param>
        private static void ValidateAgPV(object obj)
        {

            // Same precondition as Validate, but for BELLATORAggregatePropertyValue; any other
            // type becomes null and is dereferenced on the next line.
            BELLATORAggregatePropertyValue siteCompPropValue = obj as BELLATORAggregatePropertyValue;

            // The definition comes from AggregatePropertiesObj rather than
            // SiteComponentPropertiesObj; from here on the flow mirrors Validate step by step.
            BELLATORAggregateProperty bellatorSiteCompProperty = BELLATORModel.AggregatePropertiesObj.GetAggregatePropFromID(siteCompPropValue.GetPropertyID());
            bool isCondFormatApplied = false;
            if (bellatorSiteCompProperty.ConditionalFormatXML != null)
            {
                // A match in ApplyConditionalFormatAG skips everything below, exactly as in
                // Validate.
                isCondFormatApplied = ApplyConditionalFormatAG(bellatorSiteCompProperty);
            }

            if (!isCondFormatApplied)
            {
                ErrorCode kErrCode = ErrorCode.Default;
                string currentSiteCompPropID = siteCompPropValue.AggregateID;

                // The same early return as Validate: only derivation "4" versus anything else sets
                // the code, and BackColor is taken from ColourCodes.
                if (!bellatorSiteCompProperty.ModeID)
                {
                    if (siteCompPropValue.Derivation == "4")
                    {
                        kErrCode = ErrorCode.BackCalculated;
                    }
                    ColourCodes colorCodeObj = new ColourCodes();
                    colorCodeObj.SetColor(kErrCode);
                    siteCompPropValue.BackColor = colorCodeObj.BackColor;
                    siteCompPropValue.GraphicsBackGroundColor = colorCodeObj.GraphicsBackGroundColor;
                    siteCompPropValue.ForeColor = colorCodeObj.ForeColor;
                    siteCompPropValue.ErrCode = kErrCode;
                    return;
                }

                // Trust state and override handling are identical to Validate, including the
                // underline marking overridden values.
                if (!siteCompPropValue.GetOverrideState())
                {
                    if (siteCompPropValue.TrustedState == "0")
                    {
                        kErrCode = ErrorCode.PredictedState;
                    }
                    else if (siteCompPropValue.TrustedState == "1")
                    {
                        kErrCode = ErrorCode.TrustedState;
                    }
                    else if (siteCompPropValue.TrustedState == "2")
                    {
                        kErrCode = ErrorCode.SuspectState;
                    }
                    else if (siteCompPropValue.Derivation == "4" && siteCompPropValue.TrustedState == "-1")
                    {
                        kErrCode = ErrorCode.BackCalculated;
                    }
                    siteCompPropValue.UnderLine = false;
                }
                else
                {
                    //Show Override and DCL

                    if (siteCompPropValue.DataConfidenceLevelID == "1")//DCL High
                    {
                        kErrCode = ErrorCode.HighDCLOverridenState;
                    }
                    if (siteCompPropValue.DataConfidenceLevelID == "2")//DCL Medium
                    {
                        kErrCode = ErrorCode.MediumDCLOverridenState;
                    }
                    if (siteCompPropValue.DataConfidenceLevelID == "3")//DCL Low
                    {
                        kErrCode = ErrorCode.LowDCLOverridenState;
                    }
                    siteCompPropValue.UnderLine = true;
                }

                ErrorCode DHErrCode = ErrorCode.Default;
                // In Test mode the tag importance lookup uses setCodeBasedOnDHTagImportanceAG,
                // keyed by the value's GetPropertyID.
                if (siteCompPropValue.ModeID == "1")//Test
                {
                    
                    DHErrCode = setCodeBasedOnDHTagImportanceAG(siteCompPropValue);
                    if (DHErrCode != ErrorCode.Default)//not applicable
                    {
                        // Trust bits are cleared only for non-overridden values, with the same
                        // mask-then-XOR steps as Validate.
                        if (!siteCompPropValue.GetOverrideState())
                        {
                            if (((int)kErrCode & (int)ErrorCode.PredictedState) == (int)ErrorCode.PredictedState)
                            {
                                kErrCode = kErrCode ^ ErrorCode.PredictedState;
                            }
                            if (((int)kErrCode & (int)ErrorCode.TrustedState) ==
                                (int)ErrorCode.TrustedState)
                            {
                                kErrCode = kErrCode ^ ErrorCode.TrustedState;
                            }
                            if (((int)kErrCode & (int)ErrorCode.SuspectState) ==
                               (int)ErrorCode.SuspectState)
                            {
                                kErrCode = kErrCode ^ ErrorCode.SuspectState;
                            }
                        }
                        kErrCode = kErrCode | DHErrCode;
                    }
                    kErrCode = kErrCode | ErrorCode.Test;
                }
                ErrorCode devErrCode = ErrorCode.Default;

               

                if ((int)devErrCode != (int)ErrorCode.Default)
                {
                    kErrCode = kErrCode | devErrCode;
                }

                // ReadOnly and Tracked are combined onto the state code as in Validate.
                if (!siteCompPropValue.IsEditable)
                    kErrCode |= ErrorCode.ReadOnly;

                if (bellatorSiteCompProperty.IsTracked)
                    kErrCode |= ErrorCode.Tracked;

                //Apply EVVing on the siteCompPropValue
                System.Drawing.Color evvForeColor = System.Drawing.Color.Empty;
                // evvForeColor starts as Color.Empty, so "no EVV colour found" can be told apart
                // from any colour built by FromArgb.
                string uomTypeID = bellatorSiteCompProperty.UOMTypeID;
                if (uomTypeID != null && uomTypeID.Trim() != "")
                {
                    LRRUOMType uomTypeObj = BELLATORModel.ChildModel.UomTypes.GetUOMTypeObjectFromID(uomTypeID);

                    if (uomTypeObj != null && uomTypeObj.IsEVV)
                    {

                        ArrayList evvObjs = BELLATORModel.ChildModel.EvvDictionary.Get(uomTypeObj.UOMTypeID);
                        if (evvObjs != null)
                        {
                            // Matching is the same as in Validate; without a break, the last
                            // matching mapping with a non-zero colour wins.
                            for (int j = 0; j < evvObjs.Count; j++)
                            {
                                EVVsObject evvMapObj = evvObjs[j] as EVVsObject;
                                // Unlike Validate, a matching EVV colour is the fore colour, as in
                                // AggregatePropertyValueValidator; the state fore colour below
                                // applies only when no EVV colour matched.
                                if (evvMapObj.EVVValue == siteCompPropValue.PropertyValue)
                                {
                                    LRREVV evvObj = BELLATORModel.ChildModel.EVVs.GetEVVObjectFromID(evvMapObj.EVVID);
                                    int color = evvObj.Color;
                                    if (color != 0)
                                    {
                                        System.Drawing.Color forecolor = System.Drawing.Color.FromArgb(color);
                                        // Only the local is set here; the value's ForeColor is
                                        // chosen after ColourCodes has run.
                                        evvForeColor = forecolor;
                                    }
                                }
                            }
                        }
                    }
                }

                // BackColor is not assigned on this path either, so it keeps its earlier value.
                ColourCodes colorCodes = new ColourCodes();
                colorCodes.SetColor(kErrCode);
                siteCompPropValue.GraphicsBackGroundColor = colorCodes.GraphicsBackGroundColor;
                // Example: a matching EVV colour of -65536 makes ForeColor opaque red even when
                // kErrCode would give a different fore colour; with no match, ColourCodes decides.
                siteCompPropValue.ForeColor = evvForeColor.IsEmpty ? colorCodes.ForeColor : evvForeColor;
                siteCompPropValue.BorderColor = colorCodes.BorderColor;
                siteCompPropValue.BorderThickness = colorCodes.BorderThickness;
                siteCompPropValue.ErrCode = kErrCode;
                siteCompPropValue.DeviationCode = devErrCode;
            }
        }


        #region DH/DF
        /// <summary>
        /// Maps a tag importance and data quality pair to one of eight codes: importance "0" to "3"
        /// with quality "0" or "1". The ifs are independent, but each tests a distinct pair, so at
        /// most one assigns. Example: importance "1" with quality "0" gives
        /// TAG_IMPORTANCE_DH_IMPORTANT_DQ_INTERPOLATED. Any other pair, or a property with no hist
        /// tag mapping, returns Default, which Validate reads as not applicable.
        /// </summary>
        private static ErrorCode setCodeBasedOnDHTagImportance(BELLATORSiteComponentPropertyValue bellatorSiteCompPropValue)
        {
            ErrorCode DHErrCode = ErrorCode.Default;
            string compPropID = bellatorSiteCompPropValue.SiteComponentPropertyID;
            string histTagUID = BELLATORModel.ChildModel.HistPropCompPropMappings.GetHistTagUIDFromSiteComponentPropertyID(compPropID);//Get HistTagUID by compPropID
            if (histTagUID != null)
            {
                // The hist data object is dereferenced at once, so a mapped hist tag UID must have
                // an entry in HistDatas.
                BELLATORHistData histTagDataObj = BELLATORModel.HistDatas.GetHistDataFromHistTagUID(histTagUID);//Gets HistTagObject

                string tagImportanceID = histTagDataObj.TagImportanceID;
                string dataQuality = histTagDataObj.DataQuality;

                if ((tagImportanceID == "0") && (dataQuality == "0"))
                {
                    DHErrCode = ErrorCode.TAG_IMPORTANCE_DH_CRITICAL_DQ_INTERPOLATED;
                }
                if ((tagImportanceID == "0") && (dataQuality == "1"))
                {
                    DHErrCode = ErrorCode.TAG_IMPORTANCE_DH_CRITICAL_DQ_GOOD;
                }
                if ((tagImportanceID == "1") && (dataQuality == "0"))
                {
                    DHErrCode = ErrorCode.TAG_IMPORTANCE_DH_IMPORTANT_DQ_INTERPOLATED;
                }
                if ((tagImportanceID == "1") && (dataQuality == "1"))
                {
                    DHErrCode = ErrorCode.TAG_IMPORTANCE_DH_IMPORTANT_DQ_GOOD;
                }
                if ((tagImportanceID == "2") && (dataQuality == "0"))
                {
                    DHErrCode = ErrorCode.TAG_IMPORTANCE_DH_OPTIONAL_DQ_INTERPOLATED;
                }
                if ((tagImportanceID == "2") && (dataQuality == "1"))
                {
                    DHErrCode = ErrorCode.TAG_IMPORTANCE_DH_OPTIONAL_DQ_GOOD;
                }
                if ((tagImportanceID == "3") && (dataQuality == "0"))
                {
                    DHErrCode = ErrorCode.TAG_IMPORTANCE_DF_CRITICAL_DQ_INTERPOLATED;
                }
                if ((tagImportanceID == "3") && (dataQuality == "1"))
                {
                    DHErrCode = ErrorCode.TAG_IMPORTANCE_DF_CRITICAL_DQ_GOOD;
                }
            }
            return DHErrCode;
        }

        /// <summary>
        /// This method sets the Error codes(State Code) based on the tagImportance of DH Tags and also based on the Data Quality
        /// </summary>
        private static ErrorCode setCodeBasedOnDHTagImportanceAG(BELLATORAggregatePropertyValue bellatorSiteCompPropValue)
        {
            // Same eight-way mapping as the site component version; only the way the property ID
            // is obtained differs.
            ErrorCode DHErrCode = ErrorCode.Default;
            // The aggregate value's GetPropertyID is passed to the lookup by site component
            // property ID, so the mapping table is keyed by whatever ID that method returns.
            string compPropID = bellatorSiteCompPropValue.GetPropertyID();
            string histTagUID = BELLATORModel.ChildModel.HistPropCompPropMappings.GetHistTagUIDFromSiteComponentPropertyID(compPropID);//Get HistTagUID by compPropID
            if (histTagUID != null)
            {
                // As above, a mapped tag UID is expected to have hist data, since the result is
                // dereferenced directly.
                BELLATORHistData histTagDataObj = BELLATORModel.HistDatas.GetHistDataFromHistTagUID(histTagUID);//Gets HistTagObject

                string tagImportanceID = histTagDataObj.TagImportanceID;
                string dataQuality = histTagDataObj.DataQuality;

                if ((tagImportanceID == "0") && (dataQuality == "0"))
                {
                    DHErrCode = ErrorCode.TAG_IMPORTANCE_DH_CRITICAL_DQ_INTERPOLATED;
                }
                if ((tagImportanceID == "0") && (dataQuality == "1"))
                {
                    DHErrCode = ErrorCode.TAG_IMPORTANCE_DH_CRITICAL_DQ_GOOD;
                }
                if ((tagImportanceID == "1") && (dataQuality == "0"))
                {
                    DHErrCode = ErrorCode.TAG_IMPORTANCE_DH_IMPORTANT_DQ_INTERPOLATED;
                }
                if ((tagImportanceID == "1") && (dataQuality == "1"))
                {
                    DHErrCode = ErrorCode.TAG_IMPORTANCE_DH_IMPORTANT_DQ_GOOD;
                }
                if ((tagImportanceID == "2") && (dataQuality == "0"))
                {
                    DHErrCode = ErrorCode.TAG_IMPORTANCE_DH_OPTIONAL_DQ_INTERPOLATED;
                }
                if ((tagImportanceID == "2") && (dataQuality == "1"))
                {
                    DHErrCode = ErrorCode.TAG_IMPORTANCE_DH_OPTIONAL_DQ_GOOD;
                }
                if ((tagImportanceID == "3") && (dataQuality == "0"))
                {
                    DHErrCode = ErrorCode.TAG_IMPORTANCE_DF_CRITICAL_DQ_INTERPOLATED;
                }
                if ((tagImportanceID == "3") && (dataQuality == "1"))
                {
                    DHErrCode = ErrorCode.TAG_IMPORTANCE_DF_CRITICAL_DQ_GOOD;
                }
            }
            return DHErrCode;
        }
        #endregion DH/DF

        #endregion
        #region Extracts CL and OP

        /// <summary>
        /// takes out Min and Max Values for any Mode
        /// </summary>
        /// <param name="currentUOMTypeObj"></param>
        /// <param name="siteCompPropValue"></param>
        /// <param name="minValue"></param>
        /// <param name="maxValue"></param>
        private static void GetReferenceValues(LRRUOMType currentUOMTypeObj, BELLATORSiteComponentPropertyValue siteCompPropValue, out double minValue, out double maxValue)
        {
            // Derives a band of actual value plus and minus actual value times tolerance, with
            // tolerance read as a fraction. Example: actual "200" and tolerance "0.05" give 190 to
            // 210. Both outputs stay 0 for a null or EVV unit type. An empty actual value gives 0
            // to 0 even with a tolerance. A negative actual value gives min above max: -100 with
            // 0.1 gives -90 and -110.
            double actualValue = 0;
            double tolerance = 0;
            maxValue = 0;
            minValue = 0;
            if (currentUOMTypeObj != null && !currentUOMTypeObj.IsEVV)
            {
                if (siteCompPropValue != null)
                {

                    // Only a non-blank actual value is converted; otherwise actualValue stays 0
                    // and feeds the band below as 0.
                    if (siteCompPropValue.ActualPropertyValue != null && siteCompPropValue.ActualPropertyValue.Trim() != "")
                    {
                        // SymExcelConverter converts the string to an object that is unboxed
                        // straight to double, so the call must return a boxed double.
                        actualValue = (double)SymExcelConverter.Convert(typeof(string), siteCompPropValue.ActualPropertyValue, typeof(double));
                        
                        tolerance = (double)SymExcelConverter.Convert(typeof(string), currentUOMTypeObj.Tolerance, typeof(double));
                    }
                }
            }


            // The band needs only a non-null Tolerance and a non-EVV unit type; it does not
            // require the value to exist, in which case the band is centred on 0.
            if (currentUOMTypeObj != null && currentUOMTypeObj.Tolerance != null && !currentUOMTypeObj.IsEVV)
            {
                tolerance = (double)SymExcelConverter.Convert(typeof(string), currentUOMTypeObj.Tolerance, typeof(double));
                // Both bounds scale with the magnitude of the actual value, so the band is
                // relative: an actual value of 0 always yields 0 to 0.
                minValue = actualValue - (actualValue * tolerance);
                maxValue = actualValue + (actualValue * tolerance);
            }
        }

        /// <summary>
        /// takes out Min and Max Values for any Mode
        /// </summary>
        /// <param name="currentUOMTypeObj"></param>
        /// <param name="siteCompPropValue"></param>
        /// <param name="minValue"></param>
        /// <param name="maxValue"></param>
        private static void GetReferenceValuesforAgPV(LRRUOMType currentUOMTypeObj, BELLATORAggregatePropertyValue siteCompPropValue, out double minValue, out double maxValue)
        {
            // Same band calculation as GetReferenceValues, applied to an aggregate value's
            // ActualPropertyValue. Example: actual "50" and tolerance "0.2" give 40 to 60.
            double actualValue = 0;
            double tolerance = 0;
            maxValue = 0;
            minValue = 0;
            if (currentUOMTypeObj != null && !currentUOMTypeObj.IsEVV)
            {
                if (siteCompPropValue != null)
                {

                    if (siteCompPropValue.ActualPropertyValue != null && siteCompPropValue.ActualPropertyValue.Trim() != "")
                    {
                        // As in the site component version, the converted object must unbox to
                        // double.
                        actualValue = (double)SymExcelConverter.Convert(typeof(string), siteCompPropValue.ActualPropertyValue, typeof(double));

                        tolerance = (double)SymExcelConverter.Convert(typeof(string), currentUOMTypeObj.Tolerance, typeof(double));
                    }
                }
            }


            // The band is computed whenever Tolerance is set and the type is not EVV, even when
            // the actual value was blank and stayed 0.
            if (currentUOMTypeObj != null && currentUOMTypeObj.Tolerance != null && !currentUOMTypeObj.IsEVV)
            {
                tolerance = (double)SymExcelConverter.Convert(typeof(string), currentUOMTypeObj.Tolerance, typeof(double));
                minValue = actualValue - (actualValue * tolerance);
                maxValue = actualValue + (actualValue * tolerance);
            }
        }
        #endregion Extracts CL and

        #region Applying Conditional Format

    



        /// <summary>
        /// For applying condtional format using manual UOMs
        /// </summary>
        /// <param name="bellatorSiteCompProperty"></param>
        /// <returns></returns>
        private static bool ApplyConditionalFormat(BELLATORSiteComponentProperty bellatorSiteCompProperty)
        {
            // Returns true when any format matched. Each ConditionalFormat names a mode, and the
            // value coloured is the property's value for that mode, not necessarily the value
            // Validate was called with. A null or blank unit type ID returns false without
            // colouring anything.
            string uomTypeID = bellatorSiteCompProperty.UOMTypeID;
            bool isConFormatApplied = false;
            // The format collection is read only inside the unit type branch, so a property
            // without a unit type never touches it.
            ConditionalFormats conForms = bellatorSiteCompProperty.ConditionalFormatsObj;

            if (uomTypeID != null && uomTypeID.Trim() != "")
            {
                LRRUOMType uomTypeObj = BELLATORModel.ChildModel.UomTypes.GetUOMTypeObjectFromID(uomTypeID);

                // EVV unit types compare the value text with Condition exactly. Every other case,
                // including an unknown unit type ID for which the lookup returns null, uses the
                // numeric range branch.
                if (uomTypeObj != null && uomTypeObj.IsEVV)
                {
                    foreach (ConditionalFormat condFormat in conForms.CondFormats)
                    {
                        // The mode's value is used without a null check, so each format's ModeID
                        // must resolve to a BELLATORSiteComponentPropertyValue.
                        BELLATORSiteComponentPropertyValue siteCompPropValue = bellatorSiteCompProperty.GetPropertyValueForMode(condFormat.ModeID) as BELLATORSiteComponentPropertyValue;
                        if (siteCompPropValue.PropertyValue == condFormat.Condition)
                        {
                            // Colours are stored as decimal strings and parsed into packed ARGB
                            // ints. int.Parse throws a FormatException for text that is not an
                            // integer, so the stored strings must be integer text.
                            siteCompPropValue.ForeColor = System.Drawing.Color.FromArgb(int.Parse(condFormat.ForeColor));
                            siteCompPropValue.BackColor = System.Drawing.Color.FromArgb(int.Parse(condFormat.BackColor));
                            siteCompPropValue.GraphicsBackGroundColor = System.Drawing.Color.FromArgb(int.Parse(condFormat.BackColor));
                            siteCompPropValue.BackColor = System.Drawing.Color.FromArgb(int.Parse(condFormat.BackColor));

                            // The loop keeps going after a match, so several formats can apply;
                            // when two target the same mode, the later one's colours win.
                            isConFormatApplied = true;
                        }
                    }
                }
                else
                {
                    foreach (ConditionalFormat condFormat in conForms.CondFormats)
                    {
                        BELLATORSiteComponentPropertyValue siteCompPropValue = bellatorSiteCompProperty.GetPropertyValueForMode(condFormat.ModeID) as BELLATORSiteComponentPropertyValue;
                        double value = 0;

                        // TryParse leaves 0 when the text is not a number, so non-numeric values
                        // are tested as 0. Example: value "abc" against a range of 0 to 10 matches
                        // and gets that format's colours.
                        double.TryParse(siteCompPropValue.PropertyValue, out value);

                        // Both bounds are inclusive: with MinValue 0 and MaxValue 10, the values 0
                        // and 10 match, and 10.01 does not.
                        if (value >= condFormat.MinValue && value <= condFormat.MaxValue)
                        {
                            siteCompPropValue.ForeColor = System.Drawing.Color.FromArgb(int.Parse(condFormat.ForeColor));
                            siteCompPropValue.BackColor = System.Drawing.Color.FromArgb(int.Parse(condFormat.BackColor));
                            siteCompPropValue.GraphicsBackGroundColor = System.Drawing.Color.FromArgb(int.Parse(condFormat.BackColor));
                            siteCompPropValue.BackColor = System.Drawing.Color.FromArgb(int.Parse(condFormat.BackColor));
                            isConFormatApplied = true;

                        }
                    }
                }
            }

            return isConFormatApplied;
        }

        /// <summary>
        /// For applying condtional format using manual UOMs
        /// </summary>
        /// <param name="bellatorSiteCompProperty"></param>
        /// <returns></returns>
        private static bool ApplyConditionalFormatAG(BELLATORAggregateProperty bellatorSiteCompProperty)
        {
            // Aggregate counterpart of ApplyConditionalFormat: same unit type test, same EVV text
            // match or inclusive numeric range, and true when any format matched.
            string uomTypeID = bellatorSiteCompProperty.UOMTypeID;
            bool isConFormatApplied = false;
            ConditionalFormats conForms = bellatorSiteCompProperty.ConditionalFormatsObj;

            if (uomTypeID != null && uomTypeID.Trim() != "")
            {
                LRRUOMType uomTypeObj = BELLATORModel.ChildModel.UomTypes.GetUOMTypeObjectFromID(uomTypeID);

                if (uomTypeObj != null && uomTypeObj.IsEVV)
                {
                    foreach (ConditionalFormat condFormat in conForms.CondFormats)
                    {
                        // Each format's mode must resolve to a BELLATORAggregatePropertyValue,
                        // since the result is used without a null check.
                        BELLATORAggregatePropertyValue siteCompPropValue = bellatorSiteCompProperty.GetPropertyValueForMode(condFormat.ModeID) as BELLATORAggregatePropertyValue;
                        if (siteCompPropValue.PropertyValue == condFormat.Condition)
                        {
                            // The colour strings are parsed with int.Parse into packed ARGB, so
                            // they must be integer text.
                            siteCompPropValue.ForeColor = System.Drawing.Color.FromArgb(int.Parse(condFormat.ForeColor));
                            siteCompPropValue.BackColor = System.Drawing.Color.FromArgb(int.Parse(condFormat.BackColor));
                            siteCompPropValue.GraphicsBackGroundColor = System.Drawing.Color.FromArgb(int.Parse(condFormat.BackColor));
                            siteCompPropValue.BackColor = System.Drawing.Color.FromArgb(int.Parse(condFormat.BackColor));

                            isConFormatApplied = true;
                        }
                    }
                }
                else
                {
                    foreach (ConditionalFormat condFormat in conForms.CondFormats)
                    {
                        BELLATORAggregatePropertyValue siteCompPropValue = bellatorSiteCompProperty.GetPropertyValueForMode(condFormat.ModeID) as BELLATORAggregatePropertyValue;
                        double value = 0;

                        // As in the site component version, non-numeric text is tested as 0.
                        double.TryParse(siteCompPropValue.PropertyValue, out value);

                        // Inclusive range; later matching formats for the same mode overwrite
                        // earlier colours.
                        if (value >= condFormat.MinValue && value <= condFormat.MaxValue)
                        {
                            siteCompPropValue.ForeColor = System.Drawing.Color.FromArgb(int.Parse(condFormat.ForeColor));
                            siteCompPropValue.BackColor = System.Drawing.Color.FromArgb(int.Parse(condFormat.BackColor));
                            siteCompPropValue.GraphicsBackGroundColor = System.Drawing.Color.FromArgb(int.Parse(condFormat.BackColor));
                            siteCompPropValue.BackColor = System.Drawing.Color.FromArgb(int.Parse(condFormat.BackColor));
                            isConFormatApplied = true;

                        }
                    }
                }
            }

            return isConFormatApplied;
        }
        #endregion

        /// <summary>
        /// The handler body is empty, so a BindingCalled notification routed here changes nothing.
        /// </summary>
        void _compPropHistPropBindingManager_BindingCalled(object source, object target)
        {

        }
    }

    #region Waithandle Class
    /// <summary>
    /// Class which holds the info of an object
    /// </summary>
    /// <remarks>Additionaly holds the state flag </remarks>
    public class Waithandle
    {
        /// <summary>
        /// The actual object
        /// </summary>
        public object DelegateObject;
        /// <summary>
        /// Holds the functions completion flag
        /// </summary>
        public bool State = false;
        /// <summary>
        /// Default Constructor
        /// </summary>
        public Waithandle()
        {

        }


    }
    #endregion
}
