/*
 * Builds the RunMessage for each analysis run and fills in its time window. CreateRunMsg maps the
 * requested RunTypeEnum and the _runControlSet settings (data source, dataset flags, time
 * increment, auto-run) to a RunConditionEnum. AssignStartTimeEndTime then uses that condition, and
 * the previous message when there is one, to compute start and end times, or to pick a saved data
 * set from the tuning or offline historian and prepare the loaded historians with it. The
 * saved-set list, the run counters and the random generators are kept in fields between calls, so
 * the first-run branch has to run before the follow-up branches. AdjustRunTimeWindowForCurrentTime
 * shifts a message's window back by whole increments, and every time travels as a "MM-dd-yyyy
 * HH:mm:ss" string parsed back with SymConverter.Culture.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.Runcontrol;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.Utils.HeaderDispatcher;
using Valnoria.Lightridge.LRRUI;
using Valnoria.LightRidge.HistorianConnect;
using Valnoria.Utils.MessageDispatcher;

namespace Valnoria.LightRidge.PEAdvisor
{
	public partial class RunController
	{
		#region "New RunMessage Creation"
		/// <summary>
		/// Method Creates the RunMessage based on RunType.
		/// </summary>
		/// <param name="runType"></param>
		/// <returns></returns>
		private RunMessage CreateRunMsg(RunTypeEnum runType)
		{
			// Every message starts ACTIVE with the requested run type. The condition defaults to
			// NONE and stays NONE when no branch below matches, which leaves
			// AssignStartTimeEndTime with no window to assign.
			RunMessage tmpMsg = new RunMessage();
			RunConditionEnum tmpCondition = RunConditionEnum.NONE;
			tmpMsg.MsgState = MessageStateEnum.ACTIVE;
			tmpMsg.RunType = runType;
			
			switch (runType)
			{
				case RunTypeEnum.SINGLE_RUN:
                    // A single run is a current run without increment when the settings say
                    // current or the source is tuning or offline. An online run that is not
                    // current keeps NONE.
                    if (_runControlSet.RunSettingsObj.IsCurrent || _runControlSet.DataSourceType == BELLATORHeaderText.GetHeaderString("SID_TUNING") || _runControlSet.DataSourceType == BELLATORHeaderText.GetHeaderString("SID_OFFLINE"))
						tmpCondition = RunConditionEnum.CURRENT_RUN_WITHOUT_INCREMENT;
					break;
				case RunTypeEnum.SINGLE_RUN_ENTERED_WINDOW:
                    // This uses the same test as SINGLE_RUN, but the resulting condition takes the
                    // window from the configured data-window start time.
                    if (_runControlSet.RunSettingsObj.IsCurrent || _runControlSet.DataSourceType == BELLATORHeaderText.GetHeaderString("SID_TUNING") || _runControlSet.DataSourceType == BELLATORHeaderText.GetHeaderString("SID_OFFLINE"))
						tmpCondition = RunConditionEnum.CURRENT_RUN_WITH_CUSTOM_TIME;
					break;
				case RunTypeEnum.SINGLE_RUN_STEP_NEXT:
                    // Stepping needs an increment to step by. Without one the method sets
                    // ErroMessage and returns null instead of a message, so callers must check for
                    // null.
                    if (_runControlSet.RunSchedulesObj.TimeIncrementFlag)
                        tmpCondition = RunConditionEnum.CURRENT_RUN_WITH_INCREMENT_NEXT_STEP;
					else
					{
						ErroMessage = "Cannot Create Run Message without Time Increment.";
						return null;
					}
					break;
				case RunTypeEnum.SINGLE_RUN_ADVANCE_NOW:
					// Advance-now needs no settings check; it always reads the clock in
					// AssignStartTimeEndTime.
					tmpCondition = RunConditionEnum.CURRENT_RUN_WITHOUT_INCREMENT;
					break;
				case RunTypeEnum.AUTO_RUN:
					// Branch order sets priority. The sequential flag is tested before the random
					// flag, and either dataset flag wins over the auto-run settings for tuning and
					// offline sources. For example, tuning with both flags set gives
					// TUNING_RUN_WITH_SEQUENTIAL_DATASETS.
					if (_runControlSet.RunSchedulesObj.SequentialDataSetFlag && _runControlSet.DataSourceType == BELLATORHeaderText.GetHeaderString("SID_TUNING"))
						tmpCondition = RunConditionEnum.TUNING_RUN_WITH_SEQUENTIAL_DATASETS;
					else if (_runControlSet.RunSchedulesObj.RandomDataSetFlag && _runControlSet.DataSourceType == BELLATORHeaderText.GetHeaderString("SID_TUNING"))
						tmpCondition = RunConditionEnum.TUNING_RUN_WITH_RANDOM_DATASETS;
					else if (_runControlSet.RunSchedulesObj.SequentialDataSetFlag && _runControlSet.DataSourceType == BELLATORHeaderText.GetHeaderString("SID_OFFLINE"))
						tmpCondition = RunConditionEnum.OFFLINE_RUN_WITH_SEQUENTIAL_DATASETS;
					else if (_runControlSet.RunSchedulesObj.RandomDataSetFlag && _runControlSet.DataSourceType == BELLATORHeaderText.GetHeaderString("SID_OFFLINE"))
						tmpCondition = RunConditionEnum.OFFLINE_RUN_WITH_RANDOM_DATASETS;
					else if (_runControlSet.RunSettingsObj.IsCurrent && _runControlSet.DataSourceType == BELLATORHeaderText.GetHeaderString("SID_ONLINE"))
					{
						if (_runControlSet.RunSchedulesObj.TimeIncrementFlag)
							tmpCondition = RunConditionEnum.CURRENT_RUN_WITH_INCREMENT;
						else
							tmpCondition = RunConditionEnum.CURRENT_RUN_WITHOUT_INCREMENT;

						// AutoRun overrides the condition just chosen. With an increment, each
						// window advances by it from the auto-run start; without one, each window
						// follows the previous end.
						if (_runControlSet.AutoRunsObj.AutoRun)
						{
							if (_runControlSet.RunSchedulesObj.TimeIncrementFlag)
								tmpCondition = RunConditionEnum.CURRENT_RUN_AUTO_WITH_CUSTOM_BOUNDARIES;
							else
								tmpCondition = RunConditionEnum.HISTORY_RUN_WITH_CUSTOM_TIME;
						}
					}
					else if (_runControlSet.DataSourceType == BELLATORHeaderText.GetHeaderString("SID_TUNING"))
					{
						if (_runControlSet.AutoRunsObj.AutoRun)
						{
							if (_runControlSet.RunSchedulesObj.TimeIncrementFlag)
								tmpCondition = RunConditionEnum.CURRENT_RUN_AUTO_WITH_CUSTOM_BOUNDARIES;
							else
								tmpCondition = RunConditionEnum.HISTORY_RUN_WITH_CUSTOM_TIME;
						}
						else
							tmpCondition = RunConditionEnum.TUNING_RUN_WITH_INCREMENT;
					}
					else if (_runControlSet.DataSourceType == BELLATORHeaderText.GetHeaderString("SID_OFFLINE"))
					{
						if (_runControlSet.AutoRunsObj.AutoRun)
						{
							if (_runControlSet.RunSchedulesObj.TimeIncrementFlag)
								tmpCondition = RunConditionEnum.CURRENT_RUN_AUTO_WITH_CUSTOM_BOUNDARIES;
							else
								tmpCondition = RunConditionEnum.HISTORY_RUN_WITH_CUSTOM_TIME;
						}
						else
							tmpCondition = RunConditionEnum.OFFLINE_RUN_WITH_INCREMENT;
					}
					break;
				case RunTypeEnum.NONE:
					break;
			}
			// Online auto runs that are not current, and RunTypeEnum.NONE, arrive here still
			// holding NONE.
			tmpMsg.RunCondition = tmpCondition;

			return tmpMsg;
		}
		#endregion

		#region "RunMessage Start and End Time"
		/// <summary>
		/// Assigns the Start Time and End Time based on RunCondition.
		/// </summary>
		/// <param name="currentMsg"></param>
		/// <param name="prevRunMsg"></param>
		private void AssignStartTimeEndTime(RunMessage currentMsg, RunMessage prevRunMsg)
		{
			// The three spans are read once per call and shared by every branch below.
			TimeSpan dataWindowSpan = _runControlSet.GetDataWindowSpan(); 
			TimeSpan lagWindowSpan = _runControlSet.GetLagSpan();
			TimeSpan timeIncrementSpan = _runControlSet.GetTimeIncrementSpan();  
            // The default DateTime is the "no window" marker. Any path that leaves startTime
            // unchanged ends with null StartTime and EndTime on the message.
            DateTime endTime = new DateTime();
            DateTime startTime = new DateTime();
			// On the first run there is no previous window. Times come from the clock, the
			// configured start times, or the first saved data set, and the dataset counters are
			// reset.
			if(prevRunMsg == null)
			{				
				switch (currentMsg.RunCondition)
				{
					case RunConditionEnum.CURRENT_RUN_WITH_INCREMENT:
						// Example: now 10:00, lag 2 min and window 30 min give 09:28 to 09:58.
						endTime = DateTime.Now.Subtract(lagWindowSpan);
						startTime = endTime.Subtract(dataWindowSpan);						
						break;
					case RunConditionEnum.CURRENT_RUN_WITH_INCREMENT_NEXT_STEP:
						// The window starts one increment past the configured data-window start.
						startTime = _runControlSet.DataWindowObj.StartTime;
						startTime = startTime.Add(timeIncrementSpan);
						endTime = startTime.Add(dataWindowSpan);
						break;
					case RunConditionEnum.CURRENT_RUN_WITHOUT_INCREMENT:
						endTime = DateTime.Now.Subtract(lagWindowSpan);
						startTime = endTime.Subtract(dataWindowSpan);
						break;
					case RunConditionEnum.CURRENT_RUN_WITH_CUSTOM_TIME:
						startTime = _runControlSet.DataWindowObj.StartTime;
						endTime = _runControlSet.DataWindowObj.StartTime.Add(dataWindowSpan);
						break;
					case RunConditionEnum.CURRENT_RUN_AUTO_WITH_CUSTOM_BOUNDARIES:
						startTime = _runControlSet.AutoRunsObj.StartTime;
						endTime = startTime.Add(dataWindowSpan);
						break;
					case RunConditionEnum.HISTORY_RUN_WITH_CUSTOM_TIME:
						startTime = _runControlSet.AutoRunsObj.StartTime;
						endTime = startTime.Add(dataWindowSpan);
						break;
					case RunConditionEnum.TUNING_RUN_WITH_SEQUENTIAL_DATASETS:
						// If no tuning historian is loaded, the times stay default and the message
						// gets no window.
						if (_app.LoadedOffLineHistorianAssemblies.ContainsKey(_app.TUNNING) == true)
						{
							_bellatorSavedSets = _app.LoadedOffLineHistorianAssemblies[_app.TUNNING].GetSavedSets();
							if(_bellatorSavedSets != null)
							{
								// Sorting by StartTime puts the sequential order in time order.
								// The sorted list stays in _bellatorSavedSets, and follow-up runs
								// index into it without reloading.
								_bellatorSavedSets.SortColumn = "StartTime";
								_bellatorSavedSets.Sort();
							}
							_tuningRunCounter = 0;
							if(_bellatorSavedSets != null)
							{
								if(_bellatorSavedSets.Count > 0)
								{								
									BELLATORHistSavedSet tmpSet = _bellatorSavedSets[_tuningRunCounter];
									// Every loaded offline historian, not only the tuning one, is
									// prepared with the same set ID. The times assigned inside the
									// loop are the same on each pass.
									foreach(IHistorian incHist in _app.LoadedOffLineHistorianAssemblies.Values)
									{
										//Prepare IHistorians With First Set.
										incHist.PrepareCollection(tmpSet.ID);
										startTime = tmpSet.StartTime;
										endTime = tmpSet.EndTime;
									}									
								}
								else
								{
									// With an empty set list the times stay default, so the
									// message ends up with no window.
									BELLATORMessagBox.ShowMessage("SID_MISSING_TUNING",  "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
								}
							}
						}
						break;
					case RunConditionEnum.TUNING_RUN_WITH_RANDOM_DATASETS:
						if (_app.LoadedOffLineHistorianAssemblies.ContainsKey(_app.TUNNING) == true)
						{
							_bellatorSavedSets = _app.LoadedOffLineHistorianAssemblies[_app.TUNNING].GetSavedSets();
							_tuningRunCounter = 0;
							if(_bellatorSavedSets != null)
							{
								if(_bellatorSavedSets.Count > 0)
								{
									_tuningRandomIndex = _bellatorSavedSets.Count;
									// Next(1, n) returns 1 to n-1, so the index runs from n-1 down
									// to 1. With 5 sets, a draw of 2 picks index 3. With a single
									// set, Next(1,1) returns 1 and the index is 0.
									_tuningRandomIndex = _bellatorSavedSets.Count - _tuningRandomCounter.Next(1,_tuningRandomIndex );
									BELLATORHistSavedSet tmpSet = _bellatorSavedSets[_tuningRandomIndex];
									foreach(IHistorian incHist in _app.LoadedOffLineHistorianAssemblies.Values)
									{
										//Prepare IHistorians With First Set.
										incHist.PrepareCollection(tmpSet.ID);
										startTime = tmpSet.StartTime;
										endTime = tmpSet.EndTime;
									}									
								}
								else
								{
									BELLATORMessagBox.ShowMessage("SID_MISSING_TUNING",  "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
								}
							}
						}
						break;
					case RunConditionEnum.TUNING_RUN_WITH_INCREMENT:
						// This gives the same window as CURRENT_RUN_WITH_CUSTOM_TIME: the
						// configured start plus the data-window span.
						startTime = _runControlSet.DataWindowObj.StartTime;
						endTime = _runControlSet.DataWindowObj.StartTime.Add(dataWindowSpan);
						break;
					case RunConditionEnum.OFFLINE_RUN_WITH_SEQUENTIAL_DATASETS:
						// This mirrors the sequential tuning branch against the offline historian,
						// with its own counter and message key.
						if (_app.LoadedOffLineHistorianAssemblies.ContainsKey(_app.OFFLINE) == true)
						{
							_bellatorSavedSets = _app.LoadedOffLineHistorianAssemblies[_app.OFFLINE].GetSavedSets();
							if(_bellatorSavedSets != null)
							{
								_bellatorSavedSets.SortColumn = "StartTime";
								_bellatorSavedSets.Sort();
							}
							_offlineRunCounter = 0;
							if(_bellatorSavedSets != null)
							{
								if(_bellatorSavedSets.Count > 0)
								{									
									BELLATORHistSavedSet tmpSet = _bellatorSavedSets[_offlineRunCounter];
									foreach(IHistorian incHist in _app.LoadedOffLineHistorianAssemblies.Values)
									{
										//Prepare IHistorians With First Set.
										incHist.PrepareCollection(tmpSet.ID);
										startTime = tmpSet.StartTime;
										endTime = tmpSet.EndTime;
									}									
								}
								else
								{
									BELLATORMessagBox.ShowMessage("SID_MISSING_OFFLINE",  "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
								}
							}
						}
						break;
					case RunConditionEnum.OFFLINE_RUN_WITH_RANDOM_DATASETS:
						// This mirrors the random tuning branch, with the offline counter,
						// generator and message key.
						if (_app.LoadedOffLineHistorianAssemblies.ContainsKey(_app.OFFLINE) == true)
						{
							_bellatorSavedSets = _app.LoadedOffLineHistorianAssemblies[_app.OFFLINE].GetSavedSets();
							_offlineRunCounter = 0;
							if(_bellatorSavedSets != null)
							{
								if(_bellatorSavedSets.Count > 0)
								{
									_offlineRandomIndex = _bellatorSavedSets.Count;
									_offlineRandomIndex = _bellatorSavedSets.Count-_offlineRandomCounter.Next(1,_offlineRandomIndex );
									BELLATORHistSavedSet tmpSet = _bellatorSavedSets[_offlineRandomIndex];
									foreach(IHistorian incHist in _app.LoadedOffLineHistorianAssemblies.Values)
									{
										//Prepare IHistorians With First Set.
										incHist.PrepareCollection(tmpSet.ID);
										startTime = tmpSet.StartTime;
										endTime = tmpSet.EndTime;
									}									
								}
								else
								{
									BELLATORMessagBox.ShowMessage("SID_MISSING_OFFLINE",  "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
								}
							}
						}
						break;
					case RunConditionEnum.OFFLINE_RUN_WITH_INCREMENT:
						startTime = _runControlSet.DataWindowObj.StartTime;
						endTime = _runControlSet.DataWindowObj.StartTime.Add(dataWindowSpan);
						break;
					case RunConditionEnum.NONE:
						break;
				}
			}
			else  //when Previous RunMessage is not NULL
			{
				// On a follow-up run the times come from the previous message's strings or from
				// advancing the dataset counters.
				switch (currentMsg.RunCondition)
				{
					case RunConditionEnum.CURRENT_RUN_WITH_INCREMENT:
                        // Example: previous end 10:00, increment 5 min, lag 1 min and window 30
                        // min give 09:34 to 10:04.
                        endTime = DateTime.Parse(prevRunMsg.EndTime, SymConverter.Culture);
						endTime = endTime.Add(timeIncrementSpan);
						endTime = endTime.Subtract(lagWindowSpan);
						startTime = endTime.Subtract(dataWindowSpan);
						break;
					case RunConditionEnum.CURRENT_RUN_WITHOUT_INCREMENT:
						// This ignores the previous message and reads the clock again.
						endTime = DateTime.Now.Subtract(lagWindowSpan);
						startTime = endTime.Subtract(dataWindowSpan);
						break;
					case RunConditionEnum.CURRENT_RUN_AUTO_WITH_CUSTOM_BOUNDARIES:
						// The previous start moves forward one increment, so windows overlap
						// whenever the increment is shorter than the window.
						startTime = DateTime.Parse(prevRunMsg.StartTime, SymConverter.Culture);
						startTime = startTime.Add(timeIncrementSpan);						
						endTime = startTime.Add(dataWindowSpan);
						break;
					case RunConditionEnum.HISTORY_RUN_WITH_CUSTOM_TIME:
						// The new window starts where the previous one ended, so windows run back
						// to back.
						startTime = DateTime.Parse(prevRunMsg.EndTime, SymConverter.Culture);
						endTime = startTime.Add(dataWindowSpan);
						break;					
					case RunConditionEnum.TUNING_RUN_WITH_SEQUENTIAL_DATASETS:
						// This uses the list cached by the first run. The counter advances before
						// the bound check, so once it reaches Count no set is prepared, the times
						// stay default and the message gets null times.
						_tuningRunCounter++;
						if(_bellatorSavedSets != null)
						{
							if(_bellatorSavedSets.Count > 0)
							{
								if (_tuningRunCounter < _bellatorSavedSets.Count)
								{
									BELLATORHistSavedSet tmpSet = _bellatorSavedSets[_tuningRunCounter];
									foreach(IHistorian incHist in _app.LoadedOffLineHistorianAssemblies.Values)
									{
										incHist.PrepareCollection(tmpSet.ID);
										startTime = tmpSet.StartTime;
										endTime = tmpSet.EndTime;
									}
								}								
							}
							else
							{
								BELLATORMessagBox.ShowMessage("SID_MISSING_TUNING",  "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
							}
						}
						break;
					case RunConditionEnum.TUNING_RUN_WITH_RANDOM_DATASETS:
						if (_app.LoadedOffLineHistorianAssemblies.ContainsKey(_app.TUNNING) == true)
						{
							_bellatorSavedSets = _app.LoadedOffLineHistorianAssemblies[_app.TUNNING].GetSavedSets();
							_tuningRunCounter++;
							if(_bellatorSavedSets != null)
							{
								if(_bellatorSavedSets.Count > 0)
								{
									// The upper bound here is the set count, as on the first run,
									// so each pick is independent of the last one. The saved sets
									// are reloaded from the tuning
									// historian on every run.
									_tuningRandomIndex=_bellatorSavedSets.Count - _tuningRandomCounter.Next(1, _bellatorSavedSets.Count);
									BELLATORHistSavedSet tmpSet = _bellatorSavedSets[_tuningRandomIndex];
									foreach(IHistorian incHist in _app.LoadedOffLineHistorianAssemblies.Values)
									{
										incHist.PrepareCollection(tmpSet.ID);
										startTime = tmpSet.StartTime;
										endTime = tmpSet.EndTime;
									}									
								}
								else
								{
									BELLATORMessagBox.ShowMessage("SID_MISSING_TUNING",  "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
								}
							}
						}
						break;
					case RunConditionEnum.TUNING_RUN_WITH_INCREMENT:  
						// Example: previous start 08:00, increment 15 min and window 60 min give
						// 08:15 to 09:15. endTime briefly holds the previous start.
						endTime = DateTime.Parse(prevRunMsg.StartTime, SymConverter.Culture);
						startTime = endTime.Add(timeIncrementSpan);
						endTime = startTime.Add(dataWindowSpan);
						break;
					case RunConditionEnum.OFFLINE_RUN_WITH_SEQUENTIAL_DATASETS:
						// This mirrors the sequential tuning branch over the cached offline list
						// and _offlineRunCounter.
						_offlineRunCounter++;
						if(_bellatorSavedSets != null)
						{
							if(_bellatorSavedSets.Count > 0)
							{
								if (_offlineRunCounter < _bellatorSavedSets.Count)
								{
									BELLATORHistSavedSet tmpSet = _bellatorSavedSets[_offlineRunCounter];
									foreach(IHistorian incHist in _app.LoadedOffLineHistorianAssemblies.Values)
									{
										incHist.PrepareCollection(tmpSet.ID);
										startTime = tmpSet.StartTime;
										endTime = tmpSet.EndTime;
									}
								}								
							}
							else
							{
								BELLATORMessagBox.ShowMessage("SID_MISSING_OFFLINE",  "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
							}
						}
						break;
					case RunConditionEnum.OFFLINE_RUN_WITH_RANDOM_DATASETS:
						if (_app.LoadedOffLineHistorianAssemblies.ContainsKey(_app.OFFLINE) == true)
						{
							_bellatorSavedSets = _app.LoadedOffLineHistorianAssemblies[_app.OFFLINE].GetSavedSets();
							_offlineRunCounter++;
							if(_bellatorSavedSets != null)
							{
								if(_bellatorSavedSets.Count > 0)
								{
									// The upper bound is the set count, as
									// in the tuning branch. The saved sets are reloaded from the
									// offline historian before the pick.
									_offlineRandomIndex=_bellatorSavedSets.Count - _offlineRandomCounter.Next(1, _bellatorSavedSets.Count);
									BELLATORHistSavedSet tmpSet = _bellatorSavedSets[_offlineRandomIndex];
									foreach(IHistorian incHist in _app.LoadedOffLineHistorianAssemblies.Values)
									{
										incHist.PrepareCollection(tmpSet.ID);
										startTime = tmpSet.StartTime;
										endTime = tmpSet.EndTime;
									}									
								}
								else
								{
									BELLATORMessagBox.ShowMessage("SID_MISSING_OFFLINE",  "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
								}
							}
						}
						break;
					case RunConditionEnum.OFFLINE_RUN_WITH_INCREMENT:  
						// This is the same stepping as TUNING_RUN_WITH_INCREMENT, counted from the
						// previous start.
						endTime = DateTime.Parse(prevRunMsg.StartTime, SymConverter.Culture);
						startTime = endTime.Add(timeIncrementSpan);
						endTime = startTime.Add(dataWindowSpan);
						break;
					case RunConditionEnum.NONE:
						break;
				}
			}

			// A default start means no branch assigned a window.
			if (startTime == new DateTime())
			{
				currentMsg.StartTime = null;
				currentMsg.EndTime = null;
			}
			if (startTime != new DateTime())
			{
				// The catch-up adjustment below applies only to follow-up runs with minute-based
				// windows.
				if (prevRunMsg != null)
				{
					#region "*** 18-02-2013 Updated To Avoid miss an Interval ***"

					#region "*** Minute Check ***"
					if (_runControlSet.DataWindowObj.DataWindowUnits == "Min")
					{
						TimeSpan tsDifference = DateTime.Now.Subtract(endTime);
						// TimeSpan.Minutes is the minute component (-59 to 59), not the total. It
						// is negative when endTime lies at least a whole minute ahead of now.
						if (tsDifference.Minutes < 0)
						{
							endTime = endTime.Subtract(timeIncrementSpan);
							startTime = endTime.Subtract(dataWindowSpan);
							string tmpTime1 = prevRunMsg.StartTime;
							// Going through the string drops any fraction of a second before the
							// subtraction below.
							string tmpTime2 = startTime.ToString("MM-dd-yyyy HH:mm:ss");
							// Example: increment 5 and window 10 minutes, previous start 10:00,
							// computed window 10:05 to 10:15. Stepping back gives 10:00 to 10:10,
							// and time3 = 0 / 5 = 0. It then becomes 0 - 5 = -5, and time4 = -25,
							// so the result is 09:35 to 09:45.
							int time3 = (int)((DateTime.Parse(tmpTime1, SymConverter.Culture) - DateTime.Parse(tmpTime2, SymConverter.Culture)).TotalMinutes / timeIncrementSpan.TotalMinutes);
							time3 = time3 - timeIncrementSpan.Minutes;
							int time4 = time3 * timeIncrementSpan.Minutes;
							TimeSpan ts = new TimeSpan(0, time4, 0);
							startTime = startTime.Add(ts);
							endTime = startTime.Add(dataWindowSpan);
						}
					}

					#endregion

					// Both times are stored only as strings in this fixed format, which the
					// follow-up branches parse back with SymConverter.Culture.
					currentMsg.StartTime = startTime.ToString("MM-dd-yyyy HH:mm:ss");
					currentMsg.EndTime = endTime.ToString("MM-dd-yyyy HH:mm:ss");
					#endregion					
				}
				else
				{
					currentMsg.StartTime = startTime.ToString("MM-dd-yyyy HH:mm:ss");
					currentMsg.EndTime = endTime.ToString("MM-dd-yyyy HH:mm:ss");
				}
			}
			else
			{
				currentMsg.StartTime = null;
				currentMsg.EndTime = null;
			}

			#region "TUNNING File Append"
			// For a tuning source with neither dataset flag, the window must match a saved set.
			// The set ID found for the start and end strings is used to prepare the tuning
			// historian.
			if (_runControlSet.DataSourceType == BELLATORHeaderText.GetHeaderString("SID_TUNING") && _runControlSet.RunSchedulesObj.RandomDataSetFlag == false && _runControlSet.RunSchedulesObj.SequentialDataSetFlag == false)
			{
				string runMsg = "";
				if (_app.LoadedOffLineHistorianAssemblies.ContainsKey(_app.TUNNING) == true)
				{
					runMsg = _app.LoadedOffLineHistorianAssemblies[_app.TUNNING].GetSetIDFromStartEndTime(currentMsg.StartTime, currentMsg.EndTime);							
					if(runMsg == null)
					{
						// When no set matches, the window is cleared. For a manual run, the run is
						// also completed here and the running flags are reset; for an auto run
						// only the window is cleared.
						BELLATORMessagBox.ShowMessage("SID_NO_SET", "SID_LABEL", new string[]{currentMsg.StartTime, currentMsg.EndTime}, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        currentMsg.StartTime = null;
						currentMsg.EndTime = null;
                        if (!_runControlSet.AutoRun)
						{
							InternalRaiseRunCompleted(this, null);
							_runStarted = false;
							_processingPoint = false;
							_getPointsInProgress = false;
						}
					}
					else
					{
						if (_app.LoadedOffLineHistorianAssemblies.ContainsKey(_app.TUNNING) == true)
						{
							IHistorian tmpTuningHistorians = _app.LoadedOffLineHistorianAssemblies[_app.TUNNING];
							// This compares the exact type, so a subclass of TuningHistorian takes
							// the generic PrepareCollection path below.
							if(tmpTuningHistorians.GetType() == typeof(TuningHistorian))
							{
								TuningHistorian inctmpTuningHistorian = (tmpTuningHistorians as TuningHistorian);
								inctmpTuningHistorian.PrepareCollectionByDataSetID(runMsg);
							}
							else
							{
								if (_app.LoadedOffLineHistorianAssemblies.ContainsKey(_app.TUNNING) == true)
								{
									_app.LoadedOffLineHistorianAssemblies[_app.TUNNING].PrepareCollection(runMsg);
								}
							}
						}
					}
				}
			}
			#endregion

			#region "OFFLINEFile Append"
			// The offline source gets the same set-ID lookup and no-match handling, but it always
			// prepares through the generic PrepareCollection.
			if (_runControlSet.DataSourceType == BELLATORHeaderText.GetHeaderString("SID_OFFLINE") && _runControlSet.RunSchedulesObj.RandomDataSetFlag == false && _runControlSet.RunSchedulesObj.SequentialDataSetFlag == false)
			{
				string runMsg = "";
				if (_app.LoadedOffLineHistorianAssemblies.ContainsKey(_app.OFFLINE) == true)
				{
					runMsg = _app.LoadedOffLineHistorianAssemblies[_app.OFFLINE].GetSetIDFromStartEndTime(currentMsg.StartTime, currentMsg.EndTime);							
					if(runMsg == null)
					{
						BELLATORMessagBox.ShowMessage("SID_OFFLINE_NO_SET", "SID_LABEL", new string[]{currentMsg.StartTime, currentMsg.EndTime}, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        currentMsg.StartTime = null;
						currentMsg.EndTime = null;
                        if (!_runControlSet.AutoRun)
						{
							InternalRaiseRunCompleted(this, null);
							_runStarted = false;
							_processingPoint = false;
							_getPointsInProgress = false;
						}
					}
					else
					{
						if (_app.LoadedOffLineHistorianAssemblies.ContainsKey(_app.OFFLINE) == true)
						{
							_app.LoadedOffLineHistorianAssemblies[_app.OFFLINE].PrepareCollection(runMsg);
						}
					}
				}
			}
			#endregion				
		}
		#endregion

		#region "Run Time Adjustor"
		/// <summary>
		/// If current time exceed the Run TimeWindow, this function will re-adjust the Run TiemWindow to Current Time.
		/// </summary>
		/// <param name="runMsg"></param>
		/// <returns></returns>
		private RunMessage AdjustRunTimeWindowForCurrentTime(RunMessage runMsg)
		{
			// runMsg.EndTime must be set and parseable with SymConverter.Culture, or
			// DateTime.Parse throws.
			DateTime endTime = DateTime.Parse(runMsg.EndTime, SymConverter.Culture);
			TimeSpan timeIncrementSpan;
			TimeSpan dataWindowSpan;
			// msg refers to the same object as runMsg, so the message is changed in place and that
			// same object is returned.
			RunMessage msg = runMsg;
			int i = 1;
			TimeSpan tsDifference = DateTime.Now.Subtract(DateTime.Parse(runMsg.EndTime, SymConverter.Culture));
			if((_runControlSet.DataWindowObj.DataWindowUnits) == "Min")
			{
				// Only minute-unit windows are adjusted. Each pass moves the end back one
				// increment, rebuilds the start from the window span, and recomputes the gap to
				// now. The test compares the gap's minute component with DataWindowSize; for
				// example, an end 20 minutes ago with size 10 and increment 5 moves the window
				// back 5 minutes.
				while (tsDifference.Minutes > _runControlSet.DataWindowObj.DataWindowSize)
				{							
					dataWindowSpan = _runControlSet.GetDataWindowSpan();
					timeIncrementSpan = _runControlSet.GetTimeIncrementSpan();
					runMsg.EndTime = endTime.Subtract(timeIncrementSpan).ToString("MM-dd-yyyy HH:mm:ss");	
					endTime = DateTime.Parse(runMsg.EndTime, SymConverter.Culture);
					runMsg.StartTime = endTime.Subtract(dataWindowSpan).ToString("MM-dd-yyyy HH:mm:ss");
					tsDifference = DateTime.Now.Subtract(DateTime.Parse(runMsg.EndTime, SymConverter.Culture));
					msg = runMsg;
					i = i + 1;
				}
			}
			return msg;
		}
		#endregion
    }   
}
