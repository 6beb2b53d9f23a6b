/*
 * Filters and combines historian point values held as strings. SmartDataFilter takes one point's
 * period values, limits and user overrides. It flags a stuck point, applies a pre-filter override
 * scaled by a calibration factor, and runs range and on/off bracket checks. It then falls back to
 * spot, last valid or substitute values and returns a three-element array of quality flag, value
 * and marker. IsNumeric, GTEQ and LTEQ do its numeric tests with SymConverter.Culture, and
 * ExitFilter adjusts the marker for stuck points just before each return. GetAverage and
 * SelectBasedOnVote derive one value from several formula inputs, taking the accepted range from
 * the MIN and MAX parameters read by GetMinMax.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;

using Microsoft.VisualBasic;
using Valnoria.BusinessObjects;
using Valnoria.Utils;
using Valnoria.Utils.MessageLogger;
using Valnoria.LightRidge.BusinessObjects;

namespace Valnoria.LightRidge.HistorianConnect
{
    public class HistorianUtilities
    {
        #region properties

        /// <summary>
        /// array list with setpoint and alarm descriptions 
        /// </summary>
        private static ArrayList _arrHistTexts;
        public static ArrayList ArrHistTexts
        {
            get { return _arrHistTexts; }
            set { _arrHistTexts = value; }
        }

        #endregion
        #region Constructor
        /// <summary>
        /// Keeps no state. Instances exist only so callers can reach GetAverage and
        /// SelectBasedOnVote, which are instance members, unlike the static filter helpers.
        /// </summary>
        public HistorianUtilities()
        {

        }
        #endregion
        #region static functions

        /// <summary>
        /// ret[0] is "1" only when the input as read, before any pre-filter override, was
        /// acceptable: numeric and in range for most points, non-numeric for state points. ret[1]
        /// is the chosen value. ret[2] is "1" when a real reading was kept, "0" when
        /// offConditionSubstValue was used, or "0.999999" from ExitFilter. Each path ends in a
        /// return that runs ExitFilter first, so ret[1] and ret[2] are always set. endtime must
        /// parse with SymConverter.Culture, or the method throws before any filtering.
        /// </summary>
        public static string[] SmartDataFilter(
            string dataSource,
            string startTime,
            string endtime,
            BELLATORHistData historianPoint)
        {
            //idx 0 - 0 : corresponds to value before any filters have been applied; I : value after filtering
            //     1 - any numeric value corresponding to some the markers below
            //     2 - markers for filtered out data 0 : replace with user value; 1 : HistorianUtilities's value; 0.999999 : stuck point
            string[] ret = new string[3];
            // Set only by the stuck-point tests below and read only by ExitFilter, so it can
            // change the marker but never the chosen value.
            bool stuckPoint = false;
            bool spotValue = false;
            bool userValue = false;
            string inputWithSpreadsheetOverride = "";
            string spreadsheetOverrideValue = "";
            string orginalValue = "";
            string spotValueForPeriod = "";
            string lastValidAvgValue = "";
            string startOfPeriodValue = "";
            string endOfPeriodValue = "";
            string validRangeLowerLimit = "";
            string validRangeUpperLimit = "";
            string onOffThresholdLowerLimit = "";
            string onOffThresholdUpperLimit = "";
            string offConditionSubstValue = "";
            string filterSelection = "";
            string prefilterUserValue = "";
            string postfilterUserValue = "";
            string averageValueForPeriodEntered;

            // Null point fields are read as empty strings, so the string equality and IsNumeric
            // tests below work on them. FilterSelection, the user overrides and the entered
            // average are taken as they are and may stay null.
            spotValueForPeriod = historianPoint.SpotValue == null ? "" : historianPoint.SpotValue;

            lastValidAvgValue = historianPoint.LastValidAverageValue == null ?
                "" : historianPoint.LastValidAverageValue;
            startOfPeriodValue = historianPoint.StartOfPeriodValue == null ?
                "" : historianPoint.StartOfPeriodValue;
            endOfPeriodValue = historianPoint.EndOfPeriodValue == null ?
                "" : historianPoint.EndOfPeriodValue;
            validRangeLowerLimit = historianPoint.ValidRangeLowerLimit == null ?
                "" : historianPoint.ValidRangeLowerLimit;
            validRangeUpperLimit = historianPoint.ValidRangeUpperLimit == null ?
                "" : historianPoint.ValidRangeUpperLimit;
            onOffThresholdLowerLimit = historianPoint.OnOffThresholdLowerLimit == null ?
                "" : historianPoint.OnOffThresholdLowerLimit;
            onOffThresholdUpperLimit = historianPoint.OnOffThresholdUpperLimit == null ?
                "" : historianPoint.OnOffThresholdUpperLimit;
            offConditionSubstValue = historianPoint.OffConditionSubstituteValue == null ?
                "" : historianPoint.OffConditionSubstituteValue;
            // filterSelection "0" stops at the substitute once a check fails. "1" goes on to
            // search the spot value and then the last valid value. Any other value, null included,
            // goes straight to the substitute.
            filterSelection = historianPoint.FilterSelection;
            prefilterUserValue = historianPoint.PreFilterUserOverride;
            postfilterUserValue = historianPoint.PostFilterUserOverride;
            averageValueForPeriodEntered = historianPoint.AverageValueForPeriodEntered;

            // Starts at "0" and is raised to "1" only by the checks on the as-read input below.
            ret[0] = "0";

            // spotValue is true only when endtime lies less than one second in the past. Example:
            // an endtime 400 ms ago gives true, while one 2 s ago or any future time gives false.
            // Under filter selection "1" it decides whether the spot value is tried before the
            // last valid average.
            TimeSpan spotValueGapSpan = DateTime.Now.Subtract(DateTime.Parse(endtime, SymConverter.Culture));
            if ((spotValueGapSpan.TotalMilliseconds > 0) &&
                (spotValueGapSpan.TotalMilliseconds < 1000))
            {
                //spot point is closer to 'point time' than to 'current time'
                spotValue = true;
            }
            else
            {
                spotValue = false;
            }

            //current value i.e. filtered value
            if (dataSource.ToUpper() == "C")
            {
                // For source "C" (any case), derived points, meaning those with a FormulaID or
                // CustomFormulaID, read InterfaceValue. All other points read the entered average
                // for the period.
                if ((historianPoint.FormulaID != null && historianPoint.FormulaID != "") ||
                    (historianPoint.CustomFormulaID != null && historianPoint.CustomFormulaID != ""))
                {
                    //dervied point
                    inputWithSpreadsheetOverride = historianPoint.InterfaceValue;
                }
                else
                {
                    inputWithSpreadsheetOverride = historianPoint.AverageValueForPeriodEntered;
                }
            }
            else //local history
            {
                // Any source other than "C" reads the last valid average from local history.
                inputWithSpreadsheetOverride = historianPoint.LastValidAverageValue;
            }
            // Counters and totalizers use the input as their spot value, so the later spot checks
            // under selection "1" test the input itself. Stuck tests run only for types other than
            // C, T, D and S, because only the final branch performs them.
            if (historianPoint.MeasType == "C" || historianPoint.MeasType == "T") //ignore spot value for global override on counters and totalizers         
            {
                spotValueForPeriod = inputWithSpreadsheetOverride;
            }
            else if (historianPoint.MeasType == "D" || historianPoint.MeasType == "S")
            {
                //ignore the testing for stuck point, as 'Frequency' point and 'State' point does not care about it. 
            }
            else //check 5 way stuck point
            {
                // Equality stuck test: all five values must parse, and they are then compared as
                // strings, so "5" and "5.0" differ. When neither start nor end of period is the
                // literal "0", the input must equal start, last average, end and spot. Otherwise
                // only the last average and spot are checked. Example: input, last average and
                // spot all "12.5" with start "0" marks the point stuck.
                if (IsNumeric(inputWithSpreadsheetOverride) && IsNumeric(lastValidAvgValue) &&
                    IsNumeric(spotValueForPeriod) && IsNumeric(startOfPeriodValue) && IsNumeric(endOfPeriodValue))
                {
                    if (startOfPeriodValue != "0" && endOfPeriodValue != "0")
                    {
                        if (inputWithSpreadsheetOverride == startOfPeriodValue && inputWithSpreadsheetOverride ==
                            lastValidAvgValue && inputWithSpreadsheetOverride == endOfPeriodValue &&
                            inputWithSpreadsheetOverride == spotValueForPeriod)
                        {
                            stuckPoint = true;
                        }
                        else
                        {
                            stuckPoint = false;
                        }
                    }
                    else
                    {
                        if (inputWithSpreadsheetOverride == lastValidAvgValue &&
                            inputWithSpreadsheetOverride == spotValueForPeriod) //no start or end of period values
                        {
                            stuckPoint = true;
                        }
                        else
                        {
                            stuckPoint = false;
                        }
                    }
                }
                if (!stuckPoint) //no need to test further
                {
                    // Rate test, run only when the equality test did not already flag the point.
                    if (IsNumeric(spotValueForPeriod) && IsNumeric(startOfPeriodValue) && IsNumeric(endOfPeriodValue))
                    {
                        //random stuck point determination
                        try
                        {
                            double dStartOfPeriodValue, dEndOfPeriodValue, dSpotValue, dTimeDiff, dTimeDiff2;
                            double.TryParse(startOfPeriodValue, NumberStyles.Number, SymConverter.Culture, out dStartOfPeriodValue);
                            double.TryParse(endOfPeriodValue, NumberStyles.Number, SymConverter.Culture, out dEndOfPeriodValue);
                            double.TryParse(averageValueForPeriodEntered, NumberStyles.Number, SymConverter.Culture, out dSpotValue);
                            TimeSpan date1, date2;
                            date1 = DateTime.Parse(endtime, SymConverter.Culture) - DateTime.Parse(startTime, SymConverter.Culture);
                            date2 = DateTime.Now - DateTime.Parse(endtime, SymConverter.Culture);

                            // The period's rate of change, end minus start over the period in
                            // seconds, is compared after rounding to four places with the rate
                            // from the end value to the entered average over the seconds since
                            // endtime. Example: start 10 and end 20 over 100 s gives 0.1; an
                            // entered average of 25 with endtime 50 s ago gives (25 - 20) / 50 =
                            // 0.1, so the point is flagged stuck. Values that fail TryParse count
                            // as 0.
                            dTimeDiff = (double)System.Math.Round(((dEndOfPeriodValue - dStartOfPeriodValue) / date1.TotalSeconds), 4);
                            dTimeDiff2 = (double)System.Math.Round(((dSpotValue - dEndOfPeriodValue) / date2.TotalSeconds), 4);
                            if (dTimeDiff == dTimeDiff2)
                            {
                                stuckPoint = true;
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failed date parse asserts in debug builds and is logged at DETAIL
                            // level. stuckPoint then stays false and filtering continues.
                            Debug.Assert(false, ex.Message, ex.StackTrace);
                            Logger.LogMessage(typeof(HistorianUtilities),
                                ex.Message + ex.StackTrace, Logger.Level.DETAIL);
                            //end of the road for stuck point determination
                        }
                    }
                }
            }
            //get input and check for spreadsheet override
            orginalValue = inputWithSpreadsheetOverride;
            // orginalValue keeps the input as read and alone decides ret[0]. A non-empty
            // pre-filter override replaces the input. When the calibration factor parses and is
            // not the literal "0", the override is first divided by it. Example: override "50"
            // with factor "2" becomes "25", while factor "0" or a non-numeric override leaves the
            // override text unchanged.
            if (prefilterUserValue != "" && prefilterUserValue != null)
            {
                if (historianPoint.CalibrationFactor != "0" && IsNumeric(historianPoint.CalibrationFactor) && IsNumeric(prefilterUserValue))
                {
                    double overrideValue, calibrationFactor;
                    double.TryParse(prefilterUserValue, NumberStyles.Number, SymConverter.Culture, out overrideValue);
                    double.TryParse(historianPoint.CalibrationFactor, NumberStyles.Number, SymConverter.Culture, out calibrationFactor);
                    overrideValue = overrideValue / calibrationFactor;
                    spreadsheetOverrideValue = overrideValue.ToString(SymConverter.Culture);
                }
                else
                {
                    spreadsheetOverrideValue = prefilterUserValue;
                }
                inputWithSpreadsheetOverride = spreadsheetOverrideValue;
            }

            // userValue marks state points ("S"). These are filtered as text, and every other type
            // is filtered numerically.
            if (historianPoint.MeasType != "S")   //except State point
            {
                userValue = false;
            }
            else
            {
                userValue = true;
            }
            // Non-state points: the input, possibly overridden, must parse and lie in the valid
            // range. Limits pass through GTEQ and LTEQ, so an empty or non-numeric limit counts as
            // 0. Once the input is in range the outcome is final: the on/off bracket picks the
            // input with "1" or the substitute with "0". Example: valid range 0..100 and bracket
            // 5..100 give the substitute for input 3 and keep input 40.
            if (!userValue)  //non-state point
            {
                //step 1: point-range check
                if (IsNumeric(inputWithSpreadsheetOverride) && GTEQ(inputWithSpreadsheetOverride, validRangeLowerLimit) &&
                    LTEQ(inputWithSpreadsheetOverride, validRangeUpperLimit))
                {
                    //point is good
                    //step 2: spot-range check
                    if (IsNumeric(orginalValue) && GTEQ(orginalValue, validRangeLowerLimit) &&
                        LTEQ(orginalValue, validRangeUpperLimit))
                    {
                        //spot value is good
                        ret[0] = "1";
                    }

                    //step 3: bracket varaible check 
                    if (GTEQ(inputWithSpreadsheetOverride, onOffThresholdLowerLimit) &&
                        LTEQ(inputWithSpreadsheetOverride, onOffThresholdUpperLimit))
                    {
                        ret[1] = inputWithSpreadsheetOverride;
                        ret[2] = "1";
                        //if the point is stuck set it's quality to 0.999
                        ExitFilter(stuckPoint, ret);
                        return ret;
                    }
                    //step 3a: if bracketed replace with bracketed replacement value
                    ret[1] = offConditionSubstValue;
                    ret[2] = "0";
                    //if the point id stuck set it's quality to 0.999
                    ExitFilter(stuckPoint, ret);
                    return ret;
                }   //ends if point range is good
                else
                {
                    //point range check failed, use previous good value if available
                    if (filterSelection == "0")
                    {
                        // Out of range with selection "0" ends at the substitute. Any other
                        // selection falls through to the search below.
                        ret[1] = offConditionSubstValue;
                        ret[2] = "0";
                        //end of acceptance check for analog point
                        ExitFilter(stuckPoint, ret);
                        return ret;
                    }
                }

            }   //ends if state point
            else
            {
                //state point
                if (!IsNumeric(inputWithSpreadsheetOverride))
                {
                    //put non numeric string filtering here
                    if (!IsNumeric(orginalValue))
                    {
                        // For state points, ret[0] becomes "1" only when the as-read input is
                        // non-numeric text.
                        ret[0] = "1";
                    }
                    // A text state is kept with "1" unless it equals the substitute, ignoring
                    // case. In that case the substitute is reported with "0".
                    if (inputWithSpreadsheetOverride.ToUpper() != offConditionSubstValue.ToUpper())
                    {
                        ret[1] = inputWithSpreadsheetOverride;
                        ret[2] = "1";
                        //if the point id stuck set it's quality to 0.999
                        ExitFilter(stuckPoint, ret);
                        return ret;
                    }
                    else
                    {
                        ret[1] = offConditionSubstValue;
                        ret[2] = "0";
                        //if the point id stuck set it's quality to 0.999
                        ExitFilter(stuckPoint, ret);
                        return ret;
                    }
                }
                else
                {
                    // A numeric reading is not accepted as a state. With selection "0" it ends at
                    // the substitute; otherwise it falls through to the search below.
                    if (filterSelection == "0")
                    {
                        ret[1] = offConditionSubstValue;
                        ret[2] = "0";
                        //if the point id stuck set it's quality to 0.999
                        ExitFilter(stuckPoint, ret);
                        return ret;
                    }
                }
            }
            //filter selection asks for the spot or the last valid value
            if (filterSelection == "1")
            {
                // Non-state points reach this branch only after failing the range check. The spot
                // value is tried first, but only when spotValue is set and the spot passes the
                // range check. Otherwise the last valid average is tried. Whichever value is used
                // then goes through the on/off bracket.
                if (!userValue)
                {
                    //non state point
                    if (spotValue)
                    {   //spot value is recent
                        if (IsNumeric(spotValueForPeriod) && GTEQ(spotValueForPeriod, validRangeLowerLimit) &&
                            LTEQ(spotValueForPeriod, validRangeUpperLimit))
                        {   //valid spot point and in range
                            if (GTEQ(spotValueForPeriod, onOffThresholdLowerLimit) &&
                                LTEQ(spotValueForPeriod, onOffThresholdUpperLimit))
                            {   //valid spot point in range and bracket use spot value
                                ret[1] = spotValueForPeriod;
                                ret[2] = "1";
                                //if the point id stuck set it's quality to 0.999
                                ExitFilter(stuckPoint, ret);
                                return ret;
                            }
                            else
                            {   //valid spot point in range, but out of bracket use bracket replacement
                                ret[1] = offConditionSubstValue;
                                ret[2] = "0";
                                //if the point id stuck set it's quality to 0.999
                                ExitFilter(stuckPoint, ret);
                                return ret;
                            }
                        }
                    }
                    // Reached when the spot value is stale or out of range. Example: a stale spot
                    // with last average 42, range 0..100 and bracket 5..100 gives 42 with marker
                    // "1".
                    if (IsNumeric(lastValidAvgValue) && GTEQ(lastValidAvgValue, validRangeLowerLimit) &&
                        LTEQ(lastValidAvgValue, validRangeUpperLimit))
                    {   //old value not spot is valid and in range
                        if (GTEQ(lastValidAvgValue, onOffThresholdLowerLimit) &&
                            LTEQ(lastValidAvgValue, onOffThresholdUpperLimit))
                        {   //old value is valid and in bracket so use it
                            ret[1] = lastValidAvgValue;
                            ret[2] = "1";
                            //if the point id stuck set it's quality to 0.999
                            ExitFilter(stuckPoint, ret);
                            return ret;
                        }
                        else
                        {   //old value not spot is valid and in range, but out bracket
                            //use bracket replacement value
                            ret[1] = offConditionSubstValue;
                            ret[2] = "0";
                            //if the point id stuck set it's quality to 0.999
                            ExitFilter(stuckPoint, ret);
                            return ret;
                        }
                    }
                    else
                    {   //not spot and old value are not valid use bracket replacement value
                        ret[1] = offConditionSubstValue;
                        ret[2] = "0";
                        //if the point id stuck set it's quality to 0.999
                        ExitFilter(stuckPoint, ret);
                        return ret;
                    }
                }   //end if non state point
                else
                {   //for state point
                    // State points accept a spot or last valid value only as non-numeric text that
                    // differs from the substitute, ignoring case. A numeric value yields the
                    // substitute.
                    if (spotValue)
                    {
                        if (!IsNumeric(spotValueForPeriod) && spotValueForPeriod != null && offConditionSubstValue != null)
                        {
                            if (spotValueForPeriod.ToUpper() != offConditionSubstValue.ToUpper())
                            {
                                ret[1] = spotValueForPeriod;
                                ret[2] = "1";
                                //if the point id stuck set it's quality to 0.999
                                ExitFilter(stuckPoint, ret);
                                return ret;
                            }
                            else
                            {
                                ret[1] = offConditionSubstValue;
                                ret[2] = "0";
                                //if the point id stuck set it's quality to 0.999
                                ExitFilter(stuckPoint, ret);
                                return ret;
                            }

                        }
                    }
                    // An empty last valid value is neither numeric nor null. It is therefore
                    // compared with the substitute and, unless the substitute is also empty,
                    // returned as the value with marker "1".
                    if (!IsNumeric(lastValidAvgValue) && lastValidAvgValue != null && offConditionSubstValue != null)
                    {
                        if (lastValidAvgValue.ToUpper() != offConditionSubstValue.ToUpper())
                        {
                            ret[1] = lastValidAvgValue;
                            ret[2] = "1";
                            //if the point id stuck set it's quality to 0.999
                            ExitFilter(stuckPoint, ret);
                            return ret;
                        }
                        else
                        {
                            ret[1] = offConditionSubstValue;
                            ret[2] = "0";
                            //if the point id stuck set it's quality to 0.999
                            ExitFilter(stuckPoint, ret);
                            return ret;
                        }

                    }
                    else
                    {
                        ret[1] = offConditionSubstValue;
                        ret[2] = "0";
                        //if the point id stuck set it's quality to 0.999
                        ExitFilter(stuckPoint, ret);
                        return ret;
                    }

                }

            }
            else
            {   //no value selection, use the off condition substitute value
                // Reached only when filterSelection is neither "0" nor "1". Every path for those
                // two selections has already returned.
                ret[1] = offConditionSubstValue;
                ret[2] = "0";
                //if the point id stuck set it's quality to 0.999
                ExitFilter(stuckPoint, ret);
                return ret;
            }
        }

        /// <summary>
        /// checks if the given string is numeric
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        private static bool IsNumeric(string val)
        {
            // NumberStyles.Number accepts signs, a decimal point, group separators and surrounding
            // white space but no exponent, so "1E3" counts as non-numeric. Null and "" give false.
            try
            {
                double dummyVal;
                return double.TryParse(val, NumberStyles.Number, SymConverter.Culture, out dummyVal);
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// returns true if val1 is greater than or equals to val2
        /// </summary>
        /// <param name="val1"></param>
        /// <param name="val2"></param>
        /// <returns></returns>
        private static bool GTEQ(string val1, string val2)
        {
            // A side that does not parse compares as 0, because TryParse leaves 0 in its out
            // variable and its result is ignored. Example: GTEQ("5", "") is 5 >= 0, which is true,
            // and GTEQ("abc", "5") is 0 >= 5, which is false.
            try
            {
                double dVal1;
                double.TryParse(val1, NumberStyles.Number, SymConverter.Culture, out dVal1);
                double dVal2;
                double.TryParse(val2, NumberStyles.Number, SymConverter.Culture, out dVal2);
                if (dVal1 >= dVal2) return true;
                else
                    return false;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// returns true if val1 is less than or equals to val2
        /// </summary>
        /// <param name="val1"></param>
        /// <param name="val2"></param>
        /// <returns></returns>
        private static bool LTEQ(string val1, string val2)
        {
            // Same rule as GTEQ: an unparseable side compares as 0. So LTEQ("5", "") is false and
            // LTEQ("-1", "") is true.
            try
            {
                double dVal1;
                double.TryParse(val1, NumberStyles.Number, SymConverter.Culture, out dVal1);
                double dVal2;
                double.TryParse(val2, NumberStyles.Number, SymConverter.Culture, out dVal2);
                if (dVal1 <= dVal2) return true;
                else
                    return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// sets the quality of a stuck point that passed the filter to 0.999999
        /// </summary>
        /// <param name="stuckPoint"></param>
        /// <param name="ret"></param>
        private static void ExitFilter(bool stuckPoint, string[] ret)
        {
            //exit function
            if (stuckPoint && ret[0] == "1" && ret[2] == "1")
            {
                // Only a kept reading whose as-read input was acceptable is downgraded.
                // Substitutes (marker "0") and readings with ret[0] "0" keep their marker even
                // when stuck.
                ret[2] = "0.999999";
            }
        }

        /// <summary>
        /// Takes the last MIN and MAX parameters found. Either limit stays 0 when absent or
        /// unparseable, so a missing MAX gives the range MIN..0. TryParse here uses the current
        /// culture, not SymConverter.Culture.
        /// </summary>
        private void GetMinMax(BELLATORFormulaParams bellatorFormulaParams,
            out double dblLowerLimit, out double dblUpperLimit)
        {
            dblUpperLimit = 0;
            dblLowerLimit = 0;
            foreach (BELLATORFormulaParam bellatorFormulaParamEntry in bellatorFormulaParams)
            {
                if (bellatorFormulaParamEntry.ParamName == "MIN")
                {
                    double.TryParse(bellatorFormulaParamEntry.CurrentValue, out dblLowerLimit);
                }
                if (bellatorFormulaParamEntry.ParamName == "MAX")
                {
                    double.TryParse(bellatorFormulaParamEntry.CurrentValue, out dblUpperLimit);
                }
            }
        }




        /// <summary>
        /// 'A': Average
        /// </summary>
        /// <param name="bellatorFormulaParams"></param>
        /// <returns></returns>
        [DerivedPointMethod("GetAverage")]
        public string GetAverage(BELLATORFormulaParams bellatorFormulaParams)
        {
            try
            {

                double aSum = 0;
                double minReadingVal, maxReadingVal;
                GetMinMax(bellatorFormulaParams, out minReadingVal, out maxReadingVal);
                int iCount = 0;
                foreach (BELLATORFormulaParam bellatorFormulaParamEntry in bellatorFormulaParams)
                {
                    try
                    {
                        // Values outside [MIN, MAX] are skipped. A value that fails to parse reads
                        // as 0 and counts only if 0 lies in range. Example: MIN 0, MAX 100 and
                        // values 10, 200, 30 give "20".
                        if ((bellatorFormulaParamEntry.ParamName != "MIN") && (bellatorFormulaParamEntry.ParamName != "MAX")
                            && (bellatorFormulaParamEntry.CurrentValue != null) && (bellatorFormulaParamEntry.CurrentValue != string.Empty))
                        {
                            double val;
                            double.TryParse(bellatorFormulaParamEntry.CurrentValue,
                                NumberStyles.Number, SymConverter.Culture,
                                out val);
                            if ((val >= minReadingVal) && (val <= maxReadingVal))
                            {
                                iCount++;
                                aSum += val;
                            }
                        }

                    }
                    catch
                    {
                    }
                }
                if (iCount > 0)
                    return (aSum / iCount).ToString(SymConverter.Culture);
            }
            catch
            { }
            // Returned when no value was accepted or when anything throws.
            return "0";
        }
        /// <summary>
        /// Vote Function
        /// </summary>
        /// <param name="bellatorFormulaParams"></param>
        /// <param name="Operation"></param>
        /// <param name="VoteType"></param>
        /// <returns></returns>
        [DerivedPointMethod("SelectBasedOnVote")]
        public object SelectBasedOnVote(BELLATORFormulaParams bellatorFormulaParams,
            MyOperationEnum Operation, string VoteType)
        {
            // The outer catch swallows every exception, so a failure returns whatever result held
            // by then, usually "". Successful results are doubles for ALL, AIR and OFLIST-, and
            // input strings for PRI and NTH.
            object result = "";
            int i, n, c, j;
            int c1count = 0;
            double aMin1, aSum;
            bool foundInRange;
            ArrayList aIncoming = new ArrayList();
            string sOpt = "";
            int cCount, cMin, cMax;
            double aOf, aOfMin;
            int cMinOf = 0;
            int voteNumber;
            object val;
            int Counter = 0;
            object[,] OflArray = new object[2, 3];
            #region To avoid compile warnings
            i = 0;
            n = 0;
            c = 0;
            aMin1 = 0;
            aSum = 0;
            foundInRange = false;
            sOpt = null;
            cCount = 0;
            cMin = 0;
            cMax = 0;
            aOf = 0;
            aOfMin = 0;
            voteNumber = 0;
            val = "";
            #endregion
            double dblLowerLimit, dblUpperLimit;
            GetMinMax(bellatorFormulaParams, out dblLowerLimit, out dblUpperLimit);

            try
            {
                for (i = 0; i < bellatorFormulaParams.Count; i++)
                {
                    BELLATORFormulaParam bellatorFormulaParamEntry = bellatorFormulaParams[i];
                    if ((bellatorFormulaParamEntry.ParamName != "MIN") && (bellatorFormulaParamEntry.ParamName != "MAX"))
                        aIncoming.Add(bellatorFormulaParamEntry.CurrentValue);
                }
                #region Check only for numbers
                if (aIncoming.Count >= 1)
                {
                    // Walks backwards so RemoveAt does not shift entries still to be checked.
                    // IsNumeric tests with SymConverter.Culture, but the double.Parse calls below
                    // use the current culture.
                    c1count = aIncoming.Count - 1;
                    Counter = c1count;
                    while (Counter >= 0)
                    {
                        if (!IsNumeric(Convert.ToString(aIncoming[Counter])))
                        {
                            aIncoming.RemoveAt(Counter);
                        }
                        Counter = Counter - 1;
                    }
                    // The first numeric input, parsed once non-numerics are removed. If none is
                    // left the exception is caught and "" is returned. This value is what VAL
                    // returns for "ALL".
                    aMin1 = double.Parse(aIncoming[0].ToString());
                }
                else
                {
                    // Reached only when every parameter is MIN or MAX.
                    return "";
                }
                #endregion
                #region Vote Logic
                n = aIncoming.Count;
                cCount = 0;
                aSum = 0;
                c = 0;
                foundInRange = false;
                #region Check validity of parameters
                // A numeric VoteType selects NTH mode, with its integer part as the 1-based index.
                // Example: "3.7" picks the third numeric input.
                if (IsNumeric(VoteType))
                {
                    voteNumber = (int)double.Parse(VoteType);
                    VoteType = "nth";
                }
                VoteType = VoteType.ToUpper();
                if (Strings.InStr(1, VoteType, "OFLIST-", Microsoft.VisualBasic.CompareMethod.Text) > 0)
                {
                    // A one-digit count is padded so the count always fills two characters.
                    // Example: "2OFLIST-MIN" becomes "02OFLIST-MIN", giving voteNumber 2 and sOpt "MIN"
                    // from characters 9-11.
                    if (VoteType.Substring(1, 1) == "O")
                    {
                        VoteType = "0" + VoteType;
                    }
                    // The count is capped at n, the number of numeric inputs. A VoteType shorter
                    // than twelve characters after padding makes Substring throw, so the catch
                    // returns "".
                    voteNumber = (int)Conversion.Int(Conversion.Val(VoteType.Substring(0, 2)));
                    if (voteNumber > n)
                    {
                        voteNumber = n;
                    }
                    sOpt = VoteType.Substring(9, 3).ToUpper();
                    VoteType = "OFLIST-";
                }
                #endregion
                switch (VoteType)
                {
                    //sum of all commands
                    case "ALL":
                        // Example: inputs 2, 4, 9 give SUM 15, AVG 5 and VAL 2.
                        foreach (object val1 in aIncoming)
                        {
                            val = val1;
                            aSum = aSum + double.Parse(val.ToString());
                        }
                        switch (Operation)
                        {
                            case MyOperationEnum.SUM:
                                result = aSum;
                                break;
                            case MyOperationEnum.AVG:
                                if (aIncoming.Count > 0)
                                {
                                    result = aSum / aIncoming.Count;
                                }
                                else
                                {
                                    result = "";
                                }
                                break;
                            case MyOperationEnum.VAL:
                                result = aMin1;
                                break;
                            default:
                                result = "";
                                break;
                        }
                        break;
                    //All in range
                    case "AIR":
                        // Example: range 0..10 with inputs 2, 40, 6 gives SUM 8, AVG 4 and VAL 2.
                        // With nothing in range, SUM is 0, AVG is "" and VAL falls back to the
                        // first numeric input.
                        foundInRange = false;
                        foreach (object val1 in aIncoming)
                        {
                            val = val1;
                            if ((double.Parse(val.ToString()) >= dblLowerLimit) &&
                                (double.Parse(val.ToString()) <= dblUpperLimit))
                            {
                                if (!foundInRange)
                                {
                                    aMin1 = double.Parse(val.ToString());
                                }
                                foundInRange = true;
                                cCount++;
                                aSum += double.Parse(val.ToString());
                            }
                        }
                        switch (Operation)
                        {
                            case MyOperationEnum.SUM:
                                result = aSum;
                                break;
                            case MyOperationEnum.AVG:
                                if (cCount > 0)
                                {
                                    result = aSum / cCount;
                                }
                                else
                                {
                                    result = "";
                                }
                                break;
                            case MyOperationEnum.VAL:
                                result = aMin1;
                                break;
                            default:
                                result = "";
                                break;
                        }
                        break;
                    //Outlier check
                    case "OFLIST-":
                        // Rows 1..c hold the in-range values in input order (column 1) and their
                        // distances from the mean (column 2). Row 0 holds the mean in column 1 and
                        // the in-range count in column 2. The array has one more row than there
                        // are inputs, so value rows stay 1-based.
                        OflArray = new object[aIncoming.Count + 1, 3];
                        OflArray[0, 1] = 0;
                        OflArray[0, 2] = 0;
                        int inRangeCount = 0;
                        foreach (object val1 in aIncoming)
                        {
                            val = val1;
                            if ((double.Parse(val.ToString()) >= dblLowerLimit) &&
                                (double.Parse(val.ToString()) <= dblUpperLimit))
                            {
                                inRangeCount++;
                                OflArray[inRangeCount, 1] = val;
                                OflArray[0, 2] = (int)double.Parse(OflArray[0, 2].ToString()) + 1;
                            }
                        }
                        c = (int)double.Parse(OflArray[0, 2].ToString());
                        if (c == 0)
                        {
                            return "";
                        }

                        // Each pass recomputes the mean and drops one value until voteNumber remain. By
                        // default the value furthest from the mean goes. "MIN" drops the largest
                        // and "MAX" the smallest, keeping the low or high end. Example: 1, 5, 6
                        // with voteNumber 2 has mean 4 and distances 3, 1, 2, so 1 is dropped and the
                        // average is 5.5.
                        do
                        {
                            OflArray[0, 1] = 0;
                            for (j = 1; j <= c; j++)
                            {
                                OflArray[0, 1] = double.Parse(OflArray[0, 1].ToString()) + double.Parse(OflArray[j, 1].ToString());
                            }
                            OflArray[0, 1] = double.Parse(OflArray[0, 1].ToString()) / c;
                            if (c > voteNumber)
                            {
                                aOf = 0;
                                aOfMin = 1E+18;
                                double aMax1 = -1E+18;
                                cMin = 0;
                                cMax = 0;
                                for (j = 1; j <= c; j++)
                                {
                                    OflArray[j, 2] = System.Math.Abs(double.Parse(OflArray[j, 1].ToString()) - double.Parse(OflArray[0, 1].ToString()));
                                    if (double.Parse(OflArray[j, 2].ToString()) > aOf)
                                    {
                                        aOf = double.Parse(OflArray[j, 2].ToString());
                                        cMinOf = j;
                                    }
                                    if (double.Parse(OflArray[j, 1].ToString()) < aOfMin)
                                    {
                                        aOfMin = double.Parse(OflArray[j, 1].ToString());
                                        cMin = j;
                                    }
                                    if (double.Parse(OflArray[j, 1].ToString()) > aMax1)
                                    {
                                        aMax1 = double.Parse(OflArray[j, 1].ToString());
                                        cMax = j;
                                    }
                                }
                                switch (sOpt)
                                {
                                    case "MIN":
                                        cMinOf = cMax;
                                        break;
                                    case "MAX":
                                        cMinOf = cMin;
                                        break;
                                }
                                // Moves later rows down over the dropped row, keeping input order,
                                // so VAL below returns the earliest surviving value.
                                for (j = cMinOf; j <= c - 1; j++)
                                {
                                    OflArray[j, 1] = OflArray[j + 1, 1];
                                    OflArray[j, 2] = OflArray[j + 1, 2];
                                }
                                c = c - 1;
                            }
                        }
                        while (c > voteNumber);
                        // When voteNumber is at or above the in-range count, nothing is dropped
                        // and every in-range value is used.
                        OflArray[0, 1] = 0;
                        for (j = 1; j <= c; j++)
                        {
                            OflArray[0, 1] = double.Parse(OflArray[0, 1].ToString()) + double.Parse(OflArray[j, 1].ToString());
                        }
                        OflArray[0, 1] = double.Parse(OflArray[0, 1].ToString()) / c;
                        switch (Operation)
                        {
                            case MyOperationEnum.SUM:
                                result = 0;
                                for (j = 1; j <= c; j++)
                                {
                                    result = double.Parse(result.ToString()) + double.Parse(OflArray[j, 1].ToString());
                                }
                                break;
                            case MyOperationEnum.AVG:
                                result = OflArray[0, 1];
                                break;
                            case MyOperationEnum.VAL:
                                result = OflArray[1, 1];
                                break;
                            default:
                                result = "";
                                break;
                        }
                        break;
                    //Preferential Validation
                    case "PRI":
                        // Reuses every non-MIN/MAX parameter, including non-numeric ones.
                        // Priorities become SortedList keys ordered by the default culture-aware
                        // string comparison, so "10" sorts before "2", and a repeated priority
                        // keeps its first value.
                        aIncoming.Clear();
                        SortedList<string, string> PChoice = new SortedList<string, string>();
                        for (i = 0; i < bellatorFormulaParams.Count; i++)
                        {
                            BELLATORFormulaParam bellatorFormulaParamEntry = bellatorFormulaParams[i];
                            if ((bellatorFormulaParamEntry.ParamName != "MIN") && (bellatorFormulaParamEntry.ParamName != "MAX"))
                            {
                                aIncoming.Add(bellatorFormulaParamEntry.CurrentValue);
                                if ((bellatorFormulaParamEntry.Priority != null) && (bellatorFormulaParamEntry.Priority != ""))
                                {
                                    string sIdx = bellatorFormulaParamEntry.Priority;
                                    if (!PChoice.ContainsKey(sIdx))
                                    {
                                        PChoice.Add(sIdx, bellatorFormulaParamEntry.CurrentValue);
                                    }
                                }
                            }
                        }
                        // The first value within [MIN, MAX] in priority order wins. If a
                        // non-numeric value is reached first it throws, yielding "". If no value
                        // is in range, the result is also "".
                        foreach (KeyValuePair<String, String> priorityEntry in PChoice)
                        {
                            if ((double.Parse(priorityEntry.Value) >= dblLowerLimit) &&
                                (double.Parse(priorityEntry.Value) <= dblUpperLimit))
                            {
                                result = priorityEntry.Value;
                                break;
                            }
                        }
                        break;
                    //Nth command
                    case "NTH":
                        // voteNumber is 1-based. A voteNumber of 0 gives index -1, which throws and is caught, so
                        // "" is returned.
                        if (voteNumber <= n)
                        {
                            // Indexes the list after non-numeric inputs were removed, so the
                            // position counts numeric inputs only.
                            result = aIncoming[voteNumber - 1];
                        }
                        else
                        {
                            result = "";
                        }
                        break;
                    default:
                        result = "";
                        break;
                }
                #endregion
            }
            catch
            {
            }
            return result;
        }


        /// <summary>
        /// Chooses how the selected values are combined: SUM adds them, AVG averages them and VAL
        /// takes one value, the first in the list, for ALL, AIR and OFLIST-. PRI and NTH ignore it.
        /// </summary>
        public enum MyOperationEnum
        {
            SUM, //(Sum)
            AVG, //(Average)
            VAL//(Value)
        }
        #endregion

    }
}
