/*
 * Turns raw historian points into model values for one run cycle, then schedules the next cycle of
 * a queued run. ProcessHistPointsForOfflineHistorian chooses spot and average values and runs them
 * through HistorianUtilities.SmartDataFilter. It then applies calibration or the off-condition
 * substitute, converts the result into InterfaceValue, stores the point's period in
 * _currentStartTime/_currentEndTime, and can queue a copy of the point for the offline saved set.
 * EndRunCycle uses those times to save trend and recording values, hands changed property values
 * to the server update queue and to a background SaveChanges, and replaces the head of
 * _pollerQueue with the next run message unless a stop condition holds. Start checks the settings
 * and enqueues the first message, while Stop, Pause and Resume only set flags or restate the head
 * message that EndRunCycle reads later.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Globalization ;
using System.Resources;

using Valnoria.LightRidge;
using Valnoria.LightRidge.Runcontrol;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects.Utilities;
using Valnoria.LightRidge.HistorianConnect;
using Valnoria.LightRidge.Options;
using Valnoria.Globals.Enums;

using Valnoria.Utils.MessageLogger;
using Valnoria.Utils;
using Valnoria.Utils.HeaderDispatcher;
using Valnoria.BusinessObjects;
using Valnoria.AccessControl;
namespace Valnoria.LightRidge.PEAdvisor
{
	/// <summary>
	/// Class to control the run instance
	/// </summary>
	public partial class RunController
	{
        #region Class Variables

        //used for saving run results to offline historian

        #endregion

        /// <summary>
        /// Filters and converts a historian point and adds it to the offline historian set when required.
        /// </summary>
        /// <param name="bPostCalc"></param>
        /// <param name="startTime"></param>
        /// <param name="endTime"></param>
        /// <param name="histData"></param>
        /// <param name="histPoint"></param>
        private void ProcessHistPointsForOfflineHistorian(ref bool bPostCalc, ref string startTime, ref string endTime, BELLATORHistData histData, LordaVexPoint histPoint)
        {

            #region Smart Filtering - Common
            // Both sides are upper-cased, so the match against the "SID_ONLINE" header text
            // ignores case. Online sources keep the instantaneous spot value, and every other data
            // source type uses the end-of-period reading as the spot value.
            if (_runControlSet.DataSourceType.ToUpper() == BELLATORHeaderText.GetHeaderString("SID_ONLINE").ToUpper())
                histData.SpotValue = histPoint.SpotValue;
            else
                histData.SpotValue = histPoint.EndOfPeriodValue;

            // Only measurement types "C" and "N" get their average recomputed as a change per
            // hour. Every other path, including any failure inside the try, copies the point's own
            // AverageValueForPeriodEntered.
            if (histData.MeasType == "C" || histData.MeasType == "N")
            {
                try
                {
                    // Both period readings must be non-null and non-empty before the rate can be
                    // worked out.
                    if (histPoint.EndOfPeriodValue != null && histPoint.EndOfPeriodValue != string.Empty && histPoint.StartOfPeriodValue != null && histPoint.StartOfPeriodValue != string.Empty)
                    {

                        double Current = 0, Previous = 0;
                        // The invariant-free TryParse uses the current culture here, unlike the
                        // SymConverter.Culture parses further down.
                        if (Double.TryParse(histPoint.EndOfPeriodValue, out Current) && Double.TryParse(histPoint.StartOfPeriodValue, out Previous))
                        {
                            // The change between the two readings is divided by the window length
                            // in hours. For example, a start of 100 and an end of 130 over a
                            // 30-minute window gives (130 - 100) / 0.5 = 60.
                            histData.AverageValueForPeriodEntered = (((Current - Previous) / (DateTime.Parse(histPoint.EndTime) - DateTime.Parse(histPoint.StartTime)).TotalHours)).ToString();
                        }
                        else
                        {

                            histData.AverageValueForPeriodEntered = histPoint.AverageValueForPeriodEntered;
                        }
                    }
                    else
                    {
                        histData.AverageValueForPeriodEntered = histPoint.AverageValueForPeriodEntered;
                    }

                }
                catch
                {
                    // A DateTime.Parse that cannot read StartTime or EndTime throws, and that
                    // exception lands here. The point's own average is then kept.
                    histData.AverageValueForPeriodEntered = histPoint.AverageValueForPeriodEntered;
                }

            }
            else
            {
                histData.AverageValueForPeriodEntered = histPoint.AverageValueForPeriodEntered;
            }


            histData.StartOfPeriodValue = histPoint.StartOfPeriodValue;
            histData.EndOfPeriodValue = histPoint.EndOfPeriodValue;
            // The timestamp comes from the run's data window settings and not from the point's
            // StartTime/EndTime.
            histData.TimeStamp = GetTimeStamp(_runControlSet.DataWindowObj.StartTime, _runControlSet.DataWindowObj.DataWindowSize, _runControlSet.DataWindowObj.DataWindowUnits);

            // The result array is read by position below: [0] is the data quality, [1] is the
            // filtered value and [2] is the meter on/off flag. "C" is passed whatever
            // histData.MeasType is.
            string[] retArr = HistorianUtilities.SmartDataFilter("C", histPoint.StartTime, histPoint.EndTime, histData);

            if (histData != null)
            {
                histData.LastValidAverageValue = retArr[1];
                histData.ActiveFilterReturnValue = retArr[1];
                histData.MeterOnOffStatusFlag = retArr[2];
                histData.DataQuality = retArr[0];
            }
            // strValToConvert starts as the filtered value. The on/off block may replace it with a
            // calibrated or substituted value before unit conversion uses it.
            string strValToConvert = retArr[1];
            #endregion


            #region OnOffCondition

            // Any flag other than "0" takes this branch. "0" takes the else branch, which uses
            // OffConditionSubstituteValue instead of the filter result.
            if (histData.MeterOnOffStatusFlag != "0" && histData != null)
            {
                // Types "S" and "D" skip calibration, so for them strValToConvert stays the raw
                // filtered value.
                if (histData.MeasType != "S" && histData.MeasType != "D")
                {
                    double val;
                    double cf;
                    double finalVal;
                    bool userOverride = false;

                    // With a non-blank pre-filter override, FinalValueWithoutOverrides is built
                    // from the entered average and not from the filter result.
                    if (histData.PreFilterUserOverride != null && histData.PreFilterUserOverride.Trim() != "")
                    {
                        Double.TryParse(histData.AverageValueForPeriodEntered, NumberStyles.Number, SymConverter.Culture, out val);
                        userOverride = true;
                    }
                    else
                    {
                        Double.TryParse(histData.ActiveFilterReturnValue, NumberStyles.Number, SymConverter.Culture, out val);
                    }
					// A failed TryParse leaves its out value at 0, so a missing or unreadable
					// calibration factor yields a final value of 0. For example, val 12.5 with cf
					// 1.2 gives 15.
					Double.TryParse(histData.CalibrationFactor, NumberStyles.Number, SymConverter.Culture, out cf);
                    finalVal = val * cf;
					histData.FinalValueWithoutOverrides = finalVal.ToString(SymConverter.Culture);

                    // Either way, the value passed on to conversion is the filter result times cf.
                    // Only FinalValueWithoutOverrides differs: it holds entered average × cf when
                    // an override exists, and filter result × cf otherwise.
                    if (userOverride)
                    {

                        Double.TryParse(histData.ActiveFilterReturnValue, NumberStyles.Number, SymConverter.Culture, out val);
                        finalVal = val * cf;
						strValToConvert = finalVal.ToString(SymConverter.Culture);
                    }
                    else
                    {
                        strValToConvert = histData.FinalValueWithoutOverrides;
                    }
                }
            }
            else
            {
                // The off condition uses substitute value × calibration factor. For example, a
                // substitute of 5 and cf 2 store "10" in both FinalValueWithoutOverrides and
                // strValToConvert.
                if (histData.MeasType != "S" && histData.MeasType != "D")
                {
                    double offConditionVal;
                    double cf;
                    double finalVal;
                    Double.TryParse(histData.OffConditionSubstituteValue, NumberStyles.Number, SymConverter.Culture, out offConditionVal);
                    Double.TryParse(histData.CalibrationFactor, NumberStyles.Number, SymConverter.Culture, out cf);
                    finalVal = offConditionVal * cf;
					histData.FinalValueWithoutOverrides = finalVal.ToString(SymConverter.Culture);
					strValToConvert = finalVal.ToString(SymConverter.Culture);

                }
            }

            #endregion


            #region PostFilterUserOverride
            // A non-blank post-filter override skips every calculation above. It is copied as is
            // when ModelUOM equals InterfaceUnits, and otherwise converted from InterfaceUnits to
            // ModelUOM.
            if (histData.PostFilterUserOverride != null && histData.PostFilterUserOverride.Trim() != "")
            {
                if (histData.ModelUOM == histData.InterfaceUnits)
                    histData.InterfaceValue = histData.PostFilterUserOverride;
                else
                    histData.InterfaceValue = UOMConversionUtility.ConvertUOM(histData.InterfaceUnits, histData.ModelUOM, histData.PostFilterUserOverride, null);
            }
            else
            {
                // For rate types "N" and "C" the target unit is found by name from the historian
                // unit. When HistUnits is null or empty, InterfaceValue is left as it was.
                if (histData.MeasType == "N" || histData.MeasType == "C")
                {
                    if (histData.HistUnits != null && histData.HistUnits != "")
                    {
                        #region HOUR UOM DUPLICATION
                        LRRUOM defUOM = null;
                        // GetUOMObjectFromID is dereferenced directly, so HistUnits must be an ID
                        // known to the child model.
                        string tmpName = BELLATORModel.ChildModel.UOMs.GetUOMObjectFromID(histData.HistUnits).Name;
                        // A trailing lowercase "h" is dropped to find the matching unit, for
                        // example "kWh" becomes "kW". Remove from LastIndexOf('h') removes only
                        // that last character because the name ends with it.
                        if (tmpName.EndsWith("h"))
                        {
                          string modUOMName = tmpName.Remove(tmpName.LastIndexOf('h'));
                          List<string> aLstModelUOMIDs = BELLATORModel.ChildModel.UOMTypeXRefs.GetUOMIDsFromUOMTypeID(histData.UOMTypeID);
                          // Only units that belong to histData.UOMTypeID are searched, and the
                          // first one whose name matches exactly wins.
                          foreach (string UOMID in aLstModelUOMIDs)
                          {
                            LRRUOM defaultUOM = BELLATORModel.ChildModel.UOMs.GetUOMObjectFromID(UOMID);
                            if (defaultUOM.Name == modUOMName)
                            {
                              defUOM = defaultUOM;
                              break;
                            }
                          }

                          if (defUOM != null)
                          {
                            // When the matched unit differs from the model unit, the value is
                            // converted into ModelUOM. The ErrorStatus check, however, looks up a
                            // factor keyed on the matched unit and InterfaceUnits, and conversion
                            // is attempted whether or not that key exists.
                            if (defUOM.ID != histData.ModelUOM)
                            {
                              bool ucfVaid = BELLATORModel.ChildModel.UCFs.UCFCombHash.ContainsKey(defUOM.ID + "|" + histData.InterfaceUnits);
                              histData.InterfaceValue = UOMConversionUtility.ConvertUOM(defUOM.ID, histData.ModelUOM, strValToConvert, false, null);
                              if (!ucfVaid)
                                histData.ErrorStatus = "UCF not found.";
                            }
                            else
                            {
                              histData.InterfaceValue = strValToConvert;
                            }

                          }
                          else
                          {
                            // If no unit with the stripped name exists, the per-hour average is
                            // used instead of strValToConvert.
                            histData.InterfaceValue = histData.AverageValueForPeriodEntered;
                          }
                        }
                        else if (tmpName.EndsWith("H"))
                        {
                          string modUOMName = tmpName.Remove(tmpName.LastIndexOf('H'));
                          List<string> aLstModelUOMIDs = BELLATORModel.ChildModel.UOMTypeXRefs.GetUOMIDsFromUOMTypeID(histData.UOMTypeID);
                          foreach (string UOMID in aLstModelUOMIDs)
                          {
                            LRRUOM defaultUOM = BELLATORModel.ChildModel.UOMs.GetUOMObjectFromID(UOMID);
                            if (defaultUOM.Name == modUOMName)
                            {
                              defUOM = defaultUOM;
                              break;
                            }
                          }

                          if (defUOM != null)
                          {
                            if (defUOM.ID != histData.ModelUOM)
                            {
                              bool ucfVaid = BELLATORModel.ChildModel.UCFs.UCFCombHash.ContainsKey(defUOM.ID + "|" + histData.InterfaceUnits);
                              histData.InterfaceValue = UOMConversionUtility.ConvertUOM(defUOM.ID, histData.ModelUOM, strValToConvert, false, null);
                              if (!ucfVaid)
                                histData.ErrorStatus = "UCF not found.";
                            }
                            else
                            {
                              histData.InterfaceValue = strValToConvert;
                            }

                          }
                          else
                          {
                            // As in the lowercase branch, the fallback when no unit matches is the
                            // per-hour average.
                            histData.InterfaceValue = histData.AverageValueForPeriodEntered;
                          }
                        }
                        else
                        {
                          // A name without a trailing h gets "/hr" appended before the search, for
                          // example "t" becomes "t/hr".
                          tmpName = tmpName + "/hr";
                          List<string> aLstModelUOMIDs = BELLATORModel.ChildModel.UOMTypeXRefs.GetUOMIDsFromUOMTypeID(histData.UOMTypeID);
                          foreach (string UOMID in aLstModelUOMIDs)
                          {
                            LRRUOM defaultUOM = BELLATORModel.ChildModel.UOMs.GetUOMObjectFromID(UOMID);
                            if (defaultUOM.Name == tmpName)
                            {
                              defUOM = defaultUOM;
                              break;
                            }
                          }

                          if (defUOM != null)
                          {
                            if (defUOM.ID != histData.ModelUOM)
                            {
                              bool ucfVaid = BELLATORModel.ChildModel.UCFs.UCFCombHash.ContainsKey(defUOM.ID + "|" + histData.InterfaceUnits);
                              histData.InterfaceValue = UOMConversionUtility.ConvertUOM(defUOM.ID, histData.ModelUOM, strValToConvert, false, null);
                              if (!ucfVaid)
                                histData.ErrorStatus = "UCF not found.";
                            }
                            else
                            {
                              histData.InterfaceValue = strValToConvert;
                            }

                          }
                          else
                          {
                            // Unlike the two branches above, the fallback here is the calibrated
                            // value, not the per-hour average.
                            histData.InterfaceValue = strValToConvert;
                          }


                        } 
                        #endregion
                    }
                }
                else
                {
                    // For other measurement types the unit type IDs decide the path. If either ID
                    // is null, InterfaceValue is not assigned at all.
                    if (histData.HistUOMTypeID != null && histData.UOMTypeID != null)
                    {
                        if (histData.UOMTypeID == histData.HistUOMTypeID)
                        {
                            // Matching but empty type IDs also leave InterfaceValue unchanged.
                            if (histData.HistUOMTypeID != "" && histData.UOMTypeID != "")
                            {
                                if (histData.HistUnits != null && histData.ModelUOM != null)
                                {
                                    // Identical historian and model units need no conversion.
                                    if (histData.HistUnits == histData.ModelUOM)
                                        histData.InterfaceValue = strValToConvert;
                                    else
                                    {
                                        // usePFF is cleared only when a formula with a non-blank
                                        // expression and non-null Params has produced the value.
                                        // In every other case the unit conversion factor path
                                        // below runs.
                                        bool usePFF = true;
                                        if (histData.ConversionFormulaID != null && histData.ConversionFormulaID != "")
                                        {
                                            BELLATORFormula formulaObj = BELLATORModel.FormulasObj.GetFormulaObjFromID(histData.ConversionFormulaID);
                                            if (formulaObj != null)
                                            {
                                                if (formulaObj.Expression.Trim() != "")
                                                {
                                                    if (formulaObj.Params != null)
                                                    {
                                                        histData.InterfaceValue = UOMConversionUtility.CalculateHistorianConversionFormula(formulaObj.Params, formulaObj.Expression, formulaObj);
                                                        usePFF = false;
                                                    }
                                                }
                                            }
                                        }
                                        if (usePFF)
                                        {
                                            // ErrorStatus is reset before the lookup, so only a
                                            // missing HistUnits|ModelUOM factor for this pair
                                            // leaves a message.
                                            histData.ErrorStatus = "";
                                            bool ucfValid = BELLATORModel.ChildModel.UCFs.UCFCombHash.ContainsKey(histData.HistUnits + "|" + histData.ModelUOM);
                                            histData.InterfaceValue = UOMConversionUtility.ConvertUOM(histData.HistUnits, histData.ModelUOM, strValToConvert, false, null);
                                            if (!ucfValid)
                                                histData.ErrorStatus = "UCF not found.";
                                        }
                                    }
                                }
                                else
                                {
                                    // When either unit is null, a configured formula is used if it
                                    // is usable. With no formula ID the calibrated value passes
                                    // through; with an ID whose formula is unusable,
                                    // InterfaceValue stays unchanged.
                                    if (histData.ConversionFormulaID != null && histData.ConversionFormulaID != "")
                                    {
                                        BELLATORFormula formulaObj = BELLATORModel.FormulasObj.GetFormulaObjFromID(histData.ConversionFormulaID);
                                        if (formulaObj != null)
                                        {
                                            if (formulaObj.Expression.Trim() != "")
                                            {
                                                if (formulaObj.Params != null)
                                                {
                                                    histData.InterfaceValue = UOMConversionUtility.CalculateHistorianConversionFormula(formulaObj.Params, formulaObj.Expression, formulaObj);
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        histData.InterfaceValue = strValToConvert;
                                    }
                                }
                            }

                        }
                        else
                        {
                            // Different unit types can only be bridged by a conversion formula.
                            // Without a formula ID, the per-hour average is used.
                            if (histData.ConversionFormulaID != null && histData.ConversionFormulaID != "")
                            {
                                BELLATORFormula formulaObj = BELLATORModel.FormulasObj.GetFormulaObjFromID(histData.ConversionFormulaID);
                                if (formulaObj != null)
                                {
                                    if (formulaObj.Expression.Trim() != "")
                                    {
                                        if (formulaObj.Params != null)
                                        {
                                            histData.InterfaceValue = UOMConversionUtility.CalculateHistorianConversionFormula(formulaObj.Params, formulaObj.Expression, formulaObj);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                histData.InterfaceValue = histData.AverageValueForPeriodEntered;
                            }
                        }
                    }
                }
            }
            #endregion

			// The point's window is passed back to the caller through the ref parameters. It is
			// also kept in fields, because EndRunCycle saves trend and recording values for this
			// window.
			startTime = histPoint.StartTime;
            endTime = histPoint.EndTime;

            _currentStartTime = startTime;
            _currentEndTime = endTime;

            // Set to true for every processed point, regardless of the branches taken above.
            bPostCalc = true;

            if (_runControlSet.SaveToOfflineHistorian)
            {
                // A copy is queued when there is no old tag list, no set is already present, or
                // the tag is not yet in that list. An existing set therefore does not receive a
                // tag twice.
                if (_arrOldHistTagsForOffline == null || !_isSetAlreadyPresentForOffline || !_arrOldHistTagsForOffline.Contains(histData.HistTag))
                {
                    LordaVexPoint point = new LordaVexPoint();
                    point.HistTag = histData.HistTag;
                    // _savedSetForOffline must already be assigned when SaveToOfflineHistorian is
                    // on, because its ID is read here.
                    point.DataSetID = _savedSetForOffline.ID;
                    point.StartOfPeriodValue = histData.StartOfPeriodValue;
                    point.EndOfPeriodValue = histData.EndOfPeriodValue;
                    point.SpotValue = histData.SpotValue;
                    point.AverageValueForPeriodEntered = histData.AverageValueForPeriodEntered;
                    // Marked as an insert. Only the raw period values and the average are copied,
                    // not the converted InterfaceValue.
                    point.ObjectState = DBOperation.Add;

                    _savedPointsForOffline.Add(point);
                }
            }
        }
        
        
        /// <summary>
        /// Must run after the points of a cycle are processed, because it saves trend and recording
        /// data for _currentStartTime/_currentEndTime. It then raises the cycle-completed event,
        /// uploads changes and decides the next queued message.
        /// </summary>
        public void EndRunCycle()
        {
            try
            {
                #region Process and Save Values to Database

                if (_app.ToggleTrending) SaveTrendValues(_currentStartTime, _currentEndTime);
                if (_app.ToggleRecording) SaveRecordingValues(_currentStartTime, _currentEndTime);
                IternalRaiseRunCycleCompleted(this, null);

                #endregion

                #region PollerQueue and Save Run Values

                #region Update Changes in raised to MasterController Thread;

                #region Signal update timer to complete its cycles before uploading.
                // _subs.Update stays true while the change lists are enqueued and is set back to
                // false once the background save has been started.
                _subs.Update = true;
                #endregion

                BELLATORSiteComponentPropertyValues scompVals = new BELLATORSiteComponentPropertyValues();
                // Each changed value goes both onto the server update queue and into the
                // collection given to SaveChanges, so the same object is reachable from both
                // places.
                foreach (BELLATORSiteComponentPropertyValue val in BELLATORModel.PropertyValuesObj.GetChanges())
                {
                    _subs.ServerUpdateQue.Enqueue(val);
                    scompVals.Add(val);
                }

                BELLATORSiteGroupPropertyQualifierValues sgroupVals = new BELLATORSiteGroupPropertyQualifierValues();
                foreach (BELLATORSiteGroupPropertyQualifierValue val in BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetChanges())
                {
                    _subs.ServerUpdateQue.Enqueue(val);
                    sgroupVals.Add(val);
                }

                BELLATORAggregatePropertyValues aggVals = new BELLATORAggregatePropertyValues();
                foreach (BELLATORAggregatePropertyValue val in BELLATORModel.AggregatePropertyValuesObj.GetChanges())
                {
                    _subs.ServerUpdateQue.Enqueue(val);
                    aggVals.Add(val);
                }
                Logger.LogMessage(" Robin - Before SaveChangeDelegate call ", Logger.Level.INFO);
                SaveChangesDel ssd = new SaveChangesDel(SaveChanges);
                // BeginInvoke runs SaveChanges asynchronously, with no callback and no EndInvoke.
                // This method does not wait for the save or see its exceptions.
                ssd.BeginInvoke(scompVals, sgroupVals, aggVals, null, null);
                #endregion

                // These flags are cleared so that the next poll can start fetching and processing
                // points again.
                _pauseFlag1 = false;
                _processingPoint = false;
                _getPointsInProgress = false;

                bool _stopFlag = false;
                _subs.Update = false;

				// The next message is created from the run type of the current head. The head
				// stays queued until the Dequeue below replaces it.
				RunMessage peekMsg = (RunMessage)_pollerQueue.Peek();
                RunMessage rMsg = CreateRunMsg(peekMsg.RunType);
                _currentRunMsg = rMsg;
                if (_pollerQueue.Count > 0)
                {
                    // Single-run types are never rescheduled. Their head message is only marked
                    // PROCESSED in the else branch.
                    if (rMsg.RunType != RunTypeEnum.SINGLE_RUN_ENTERED_WINDOW && rMsg.RunType != RunTypeEnum.SINGLE_RUN_STEP_NEXT && rMsg.RunType != RunTypeEnum.SINGLE_RUN_ADVANCE_NOW)
                    {
                        // The new window is worked out from the previous message, so the run
                        // advances from where the last cycle ended.
                        AssignStartTimeEndTime(rMsg, peekMsg);

                        TimeSpan ts = DateTime.Now.Subtract(DateTime.Parse(rMsg.StartTime, SymConverter.Culture));

                        // _stopRunSequence is set by Stop(). Clearing the queue and setting
                        // _stopFlag keep any new message from being enqueued.
                        if (_stopRunSequence)
                        {
                            _pollerQueue.Clear();
                            _stopFlag = true;
                            IternalRaiseRunStopped(this, null);
                        }

                        // For custom-boundary and custom-time runs, the next window's end is its
                        // start plus the time increment plus the data window span.
                        if (rMsg.RunCondition == RunConditionEnum.CURRENT_RUN_AUTO_WITH_CUSTOM_BOUNDARIES ||
                            rMsg.RunCondition == RunConditionEnum.HISTORY_RUN_WITH_CUSTOM_TIME)
                        {
                            DateTime renterStartTime = (DateTime)SymConverter.Convert(typeof(string), rMsg.StartTime, typeof(DateTime));
                            DateTime renterEndTime = renterStartTime.Add(_runControlSet.GetTimeIncrementSpan() + _runControlSet.GetDataWindowSpan());

                            TimeSpan span = renterEndTime.Subtract(_runControlSet.AutoRunsObj.EndTime);
                            // TimeSpan.Seconds is only the seconds component (0–59), not the
                            // total. For example, an end 2 min 30 s past AutoRunsObj.EndTime gives
                            // 30 and sets _goodToComplete, while exactly 2 min past gives 0.
                            if (span.Seconds > 0)
                            {
                                _goodToComplete = true;
                            }
                            TimeSpan span1 = renterStartTime.Subtract(_runControlSet.AutoRunsObj.EndTime);
                            // A next start strictly after the auto-run end time empties the queue
                            // and ends the sequence.
                            if (span1.Ticks > 0)
                            {
                                _pollerQueue.Clear();
                                _stopFlag = true;
                            }
                        }

                        if (rMsg.RunCondition == RunConditionEnum.TUNING_RUN_WITH_SEQUENTIAL_DATASETS || rMsg.RunCondition == RunConditionEnum.TUNING_RUN_WITH_RANDOM_DATASETS)
                        {
                            // With 3 saved sets, a counter of 2 marks the last set as pending
                            // completion, and a counter of 3 stops the run.
                            if ((_tuningRunCounter + 1) == _bellatorSavedSets.Count)
                            {
                                _goodToComplete = true;
                            }
                            if ((_tuningRunCounter) == _bellatorSavedSets.Count)
                            {
                                _pollerQueue.Clear();
                                _stopFlag = true;
                            }
                        }

                        if (rMsg.RunCondition == RunConditionEnum.OFFLINE_RUN_WITH_SEQUENTIAL_DATASETS || rMsg.RunCondition == RunConditionEnum.OFFLINE_RUN_WITH_RANDOM_DATASETS)
                        {
                            // Offline dataset runs use the same counter rule as tuning runs, based
                            // on _offlineRunCounter.
                            if ((_offlineRunCounter + 1) == _bellatorSavedSets.Count)
                            {
                                _goodToComplete = true;
                            }
                            if ((_offlineRunCounter) == _bellatorSavedSets.Count)
                            {
                                _pollerQueue.Clear();
                                _stopFlag = true;
                            }
                        }

                        if (!_stopFlag)
                        {
                            // A pending Pause() marks the new message PAUSED, so it waits in the
                            // queue until Resume() sets it ACTIVE.
                            if (_pauseFlag)
                                rMsg.MsgState = MessageStateEnum.PAUSED;

                            // The head is removed before the new message is added, so each cycle
                            // replaces the message instead of stacking messages up.
                            _pollerQueue.Dequeue();

                            // A message with no computed window is not enqueued, which ends the
                            // run sequence once the old head is gone.
                            if (rMsg.StartTime != null && rMsg.EndTime != null)
                                _pollerQueue.Enqueue(rMsg);

                        }
                    }
                    else
                    {
                        peekMsg.MsgState = MessageStateEnum.PROCESSED;
                    }
                }
                #endregion

            }
            catch (Exception e)
            {
                // Any exception ends the run: the queue and processing flags are cleared and
                // run-completed is raised, not run-stopped.
                _pollerQueue.Clear();
                _getPointsInProgress = false;
                _processingPoint = false;
                _pauseFlag1 = false;
                InternalRaiseRunCompleted(this, null);

                Valnoria.Utils.MessageLogger.Logger.LogMessage(typeof(RunController), "timer_tick :" + e.Message, Logger.Level.INFO);
            }
            finally
            {
                // This runs on every path, so InUIThread is always cleared before the historian
                // tag step.
                InUIThread = false;

                GC.Collect();
            }

            // Reached after both the normal path and the catch path, so the tag values are
            // processed even when the cycle failed.
            SetHistorianTagValues();
        }
        /// <summary>
        /// Only acts for an online data source. For each user historian entry whose ModeID equals
        /// the user's mode permission, it picks a loaded historian implementation by the tag's
        /// source type, falling back to _app.PI when that is blank, and logs the tag, server,
        /// InterfaceValue and a whole-second timestamp.
        /// </summary>
        public void SetHistorianTagValues()
        {
            string strUser = _app.LoggedUser;
            TimeSpan tc = _runControlSet.GetDataWindowSpan();
			DateTime dtEndDate = new DateTime();
            string histTag = "";
			string serverName = "";
			BELLATORUserHistDatas userHistDatas = BELLATORModel.UserHistDatas;

            string userId = _app.DBManagerObj.AccessControlModel.UserID;
            string modePermission = _app.DBManagerObj.AccessControlModel.ModePermission;

			foreach (BELLATORUserHistData histData in userHistDatas)
			{
                IHistorian histItem;

                if (_runControlSet.DataSourceType.ToUpper() == Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_ONLINE").ToUpper())
                {
                    histTag = histData.HistTag;
                    // The full historian definition is looked up by the entry's tag UID to get its
                    // SourceType, and is dereferenced without a null check.
                    BELLATORHistData histVar = BELLATORModel.HistDatas.GetHistDataFromHistTagUID(histData.HistTagUID);
                    serverName = histData.ServerID;
                    // Formatting and then reparsing the current time drops sub-second precision.
                    dtEndDate = DateTime.ParseExact(DateTime.Now.ToString("MM-dd-yyyy HH:mm:ss", SymConverter.Culture), "MM-dd-yyyy HH:mm:ss", SymConverter.Culture);

                    // ModeID is compared as a string against the access control model's
                    // ModePermission, so only exact matches are handled.
                    if (histData.ModeID == modePermission)
                    {
                        if (histVar.SourceType != null && histVar.SourceType.Trim() != "")
                        {
                            histItem = _app.LoadedOnLineHistorianAssemblies[histVar.SourceType];

                            string strMsg = "Hist Tag :" + histTag + ",ServerName:" + serverName + ",Value:" + histData.InterfaceValue +
                                "DateTime:" + dtEndDate;
                            Logger.LogMessage(strMsg, Logger.Level.INFO);
                        }
                        else
                        {
                            
                            histItem = _app.LoadedOnLineHistorianAssemblies[_app.PI];

                            string strMsg = "Hist Tag :" + histTag + ",ServerName:" + serverName + ",Value:" + histData.InterfaceValue +
                                "DateTime:" + dtEndDate;
                            Logger.LogMessage(strMsg, Logger.Level.INFO);
                            
                          }
                    }
                }
               
			}
        }

        /// <summary>
        /// Applies the user's scenario overrides for a window that lies inside a stored override
        /// time detail. It creates, updates or removes template overrides on site component
        /// property values.
        /// </summary>
        private void ProcessTuningOverrides(string startTime, string endTime, string userName)
		{
			// Null times, for example from a Start that could not compute a window, make the
			// method do nothing.
			if (startTime != null && endTime != null)
			{
				BELLATORScenarioOverridesTimeDetail fottd = BELLATORModel.ScenarioOverrideTimeDetails.GetScenarioOverrideTimeDetailfromStartTimeandEndTime(startTime, endTime);
				if (fottd != null)
				{
					DateTime StartTime = DateTime.Parse(startTime, SymConverter.Culture);
					DateTime EndTime = DateTime.Parse(endTime, SymConverter.Culture);

					// Inclusive on both ends. For a detail of 00:00–06:00, a window of 01:00–02:00
					// qualifies, but 05:00–07:00 does not.
					if ((StartTime > fottd.StartTime || StartTime == fottd.StartTime) && (EndTime < fottd.EndTime || EndTime == fottd.EndTime))
					{
						BELLATORScenarioOverrides overridess = BELLATORModel.ScenarioOverrides.GetScenarioVerridesForOverrideTIDandUser(fottd.ID, userName);

						foreach (BELLATORScenarioOverride overrideentity in overridess)
						{
							// Each entry is resolved in a chain: component by plant item name,
							// then property by attribute name, then mode by name. A missing
							// component or property skips the entry.
							if (overrideentity.PlantItem != null)
							{
								BELLATORSiteComponent sitecomponent = BELLATORModel.SiteComponentsObj.GetSiteComponentByName(overrideentity.PlantItem);

								if (sitecomponent != null)
								{
									BELLATORSiteComponentProperty siteproperty = BELLATORModel.SiteComponentPropertiesObj.GetSiteComponentPropertiesByComponentID(sitecomponent.SiteComponentID).GetSiteCompPropFromName(overrideentity.Attribute);

									if (siteproperty != null)
									{
										BELLATORMode mode = BELLATORModel.ProjectModes.GetModeByName(overrideentity.Mode);

										// Both lookups use the property's ID and the mode's ID,
										// and mode is dereferenced without a null check.
										BELLATOROverride over = BELLATORModel.ChildModel.Overrides.GetOverrideObjectByPropertyAndModeID(siteproperty.ID, mode.ModeId);
										BELLATORSiteComponentPropertyValue pv = BELLATORModel.PropertyValuesObj.GetPropValueBysiteCompAndModeID(siteproperty.ID, mode.ModeId);

										// For an existing template override, an empty or null
										// override value reverts it. The override state is turned
										// off, the value captured before the override is restored,
										// cascaded bindings are removed and the override record is
										// deleted.
										if(over!=null&&over.IsTemplateOverride)
										{
											if(overrideentity.OverrideValue==""||overrideentity.OverrideValue==null)
											{
												pv.SetOverrideState(false);
												pv.SetPropertyValue(over.PreOverrideValue);
                                            _app.RemoveCascadedBindings(pv, typeof(BELLATORSiteComponent), siteproperty.PropertyID, sitecomponent.SiteComponentID, true);
												BELLATORModel.ChildModel.Overrides.Remove(over);
											}
											else
											{
												// A non-empty value updates the displayed value, the
												// actual value and the override's PostOverrideValue
												// together.
												pv.PropertyValue = overrideentity.OverrideValue;
												pv.ActualPropertyValue = overrideentity.OverrideValue;
												over.PostOverrideValue = overrideentity.OverrideValue;
											}
										}
										else
										{
											// A new override first captures the current actual
											// value as PreOverrideValue. This must happen before
											// the value is overwritten, because a later empty
											// entry restores from it.
											BELLATOROverride newover = new BELLATOROverride();
											newover.IsTemplateOverride = true;
											newover.PreOverrideValue = pv.GetActualPropertyValue();
                                        // Cascaded bindings are removed before the value is
                                        // overwritten, so bound values are not carried along with
                                        // the override.
                                        _app.RemoveCascadedBindings(pv, typeof(BELLATORSiteComponent), siteproperty.PropertyID, sitecomponent.SiteComponentID, true);
											pv.SetOverrideState(true);
											pv.UnderLine=true;
											pv.PropertyValue=overrideentity.OverrideValue;
											pv.ActualPropertyValue = overrideentity.OverrideValue;
											newover.SiteComponentID = sitecomponent.SiteComponentID;
											newover.SiteComponentPropertyID = siteproperty.ID;
											newover.ModeID = mode.ModeId;
											newover.UOM = pv.GetUOMID();

											// Mode IDs "1" and "2" get confidence level "3", and
											// all other modes get "1". The same ID is copied onto
											// the property value.
											if (mode.ModeId == "1" || mode.ModeId == "2")
											{
												newover.DataConfidenceLevelID = "3";
											}
											else
											{
												newover.DataConfidenceLevelID = "1";
											}
											newover.PostOverrideValue = overrideentity.OverrideValue;
											pv.SetDataConfidenceLevelID(newover.DataConfidenceLevelID);
											BELLATORModel.ChildModel.Overrides.Add(newover);
										}
									}
								}
							}
						}
					}
				}
			}
		}


        /// <summary>
        /// Queues a new run for the given run control set.
        /// </summary>
        /// <param name="runType"></param>
        /// <param name="runControlSet"></param>
        /// <returns></returns>
        public bool Start(RunTypeEnum runType,  RunControlSet runControlSet)
        {
            // Invalid settings return false before any state is changed.
            if (!CheckRunSettrings(runControlSet))
            {
                return false;
            }

            if (runControlSet.RecordValues)
            {
                // A run set is saved and its ID kept only when values are to be recorded.
                _runSetID = _app.SaveRunset();
            }
            _app.LRRUIManagerObj.SetPauseSate(true);

            bool succeded = false;

            _stopRunSequence = false;

            // _runControlSet and _currentRunMsg are replaced even if no message ends up enqueued
            // below.
            _runControlSet = runControlSet;

            RunMessage rMsg = CreateRunMsg(runType);

            _currentRunMsg = rMsg;

			if (rMsg != null)
            {
				// null as the previous message makes the window computed fresh for the first
				// cycle.
				AssignStartTimeEndTime(rMsg, null);

                // Only a message with both times set is queued and reported as success. Otherwise
                // Start returns false with the queue unchanged.
                if (rMsg.StartTime != null && rMsg.EndTime != null)
                {
					_pollerQueue.Enqueue(rMsg);
                    _runStarted = true;
                    _processingPoint = false;
                    _getPointsInProgress = false;
                    succeded = true;
                    _bRunID = true;

					
                }
            }
			else
			{
                succeded = false;
			}

            // This block runs only when a run message was created.
            if (rMsg != null && _bellatorOptions.UseTemplateOverrides)
            {
                // If the window could not be computed, the null times make ProcessTuningOverrides
                // return without applying anything.
                ProcessTuningOverrides(rMsg.StartTime, rMsg.EndTime, _app.LoggedUser);
            }

            return succeded;
        }

        #region [Methods]

        #region Public Methods

		/// <summary>
		/// To stop a queued run
		/// </summary>
		public void Stop()
		{
            // Stop only sets a flag. EndRunCycle checks it at the end of the current cycle, clears
            // the queue and raises run-stopped.
            _app.LRRUIManagerObj.SetStopEnabled(false);
			//Disable stop button
			_stopRunSequence = true;
		}

		/// <summary>
		/// To pause a queued run
		/// </summary>
		public void Pause()
		{
            // The current cycle finishes normally; EndRunCycle reads this flag and marks the next
            // queued message PAUSED.
            _pauseFlag = true;
		}

		/// <summary>
		/// To resume a paused queued run
		/// </summary>
		public void Resume()
		{
			// An empty queue means there is nothing to resume, so the pause flag stays set.
			if (_pollerQueue.Count > 0)
			{
				RunMessage peekMsg = ((RunMessage)_pollerQueue.Peek());

				//if dataloader tasks are in progress when this method is invoked,
				//then compute appropriate start time/end time to continue at this earlier point
                if (peekMsg.RunCondition == RunConditionEnum.CURRENT_RUN_WITH_INCREMENT || peekMsg.RunCondition == RunConditionEnum.CURRENT_RUN_WITHOUT_INCREMENT)
					AssignStartTimeEndTime(peekMsg, null);

				// Clearing the flag stops EndRunCycle from pausing later messages, and the line
				// below reactivates the head message that was already paused.
				_pauseFlag = false;

                peekMsg.MsgState = MessageStateEnum.ACTIVE;
			}
		}
		#endregion

		#endregion



    }
}
