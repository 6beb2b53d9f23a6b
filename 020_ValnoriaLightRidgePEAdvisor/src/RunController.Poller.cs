/*
 * On each poller tick, looks at the run message at the head of _pollerQueue and decides whether to
 * start its run, show a countdown in the run status window, or report the run completed. A tick is
 * skipped while paused, while a point is processed or while on the UI thread. Messages are only
 * peeked here: Run is called after the state moves from ACTIVE to PROCESSING, and a PROCESSED head
 * or an empty queue raises completion once, guarded by _runStarted. Current and history runs wait
 * for EndTime by the local clock and skip ahead when lagging; tuning and offline runs start at
 * once.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Services;
using System.Collections;
using System.Collections.Generic;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.Runcontrol;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Valnoria.Utils.MessageLogger;
using SymConverter = Valnoria.BusinessObjects.SymConverter;

namespace Valnoria.LightRidge.PEAdvisor
{
	public partial class RunController
    {
		//------------------------------ Give Feed back in Run Status Window
		[MethodImpl(MethodImplOptions.Synchronized)]
		private void poller_Tick(object sender)
		{
            // MethodImplOptions.Synchronized lets one thread at a time run this method on an
            // instance, so ticks never overlap. Either pause flag skips the tick and leaves the
            // queue untouched.
            if (_pauseFlag || _pauseFlag1)
            {
                return;
            }
            if (_processingPoint)
            {
                return;
            }
			if(this.InUIThread) return;   // Retry in next iteration if process point is in progress in main thread

			// Peek keeps the message queued; once it is PROCESSING it falls to the final else and
			// is ignored, so Run is called once per message.
			if(_pollerQueue.Count>0)
			{
				PEAdvisor.RunMessage runMsg			= _pollerQueue.Peek() as PEAdvisor.RunMessage;

				if(runMsg.MsgState == PEAdvisor.MessageStateEnum.ACTIVE)
				{
					System.TimeSpan timeLeft;

					//--------------------------- Current Run With Custom Boundaries
					if(runMsg.RunCondition == PEAdvisor.RunConditionEnum.CURRENT_RUN_WITH_CUSTOM_TIME
						|| runMsg.RunCondition == PEAdvisor.RunConditionEnum.HISTORY_RUN_WITH_CUSTOM_TIME
						|| runMsg.RunCondition == PEAdvisor.RunConditionEnum.CURRENT_RUN_WITHOUT_INCREMENT
						|| runMsg.RunCondition == PEAdvisor.RunConditionEnum.HISTORY_RUN_WITH_CUSTOM_TIME)
					{
						//Based on LocalTime
                        timeLeft = DateTime.Now.Subtract(DateTime.Parse(runMsg.EndTime,SymConverter.Culture));

						// A positive millisecond component of now minus EndTime starts the run;
						// otherwise the else branch shows the status window and a countdown.
						if(timeLeft.Milliseconds>0)
						{
							//Auto-skipping
							if(_runControlSet.DataWindowObj.DataWindowUnits == "Min")
							{
								// Messages of type SINGLE_RUN_ENTERED_WINDOW never skip ahead and
								// run the window as entered.
								if (runMsg.RunType!=RunTypeEnum.SINGLE_RUN_ENTERED_WINDOW)
								{
									// Skips whole increments when the lag exceeds the data window
									// size. Example: lag 47 min, increment 10 min, window 15 min
									// gives tsm = 4 - 1 = 3, so StartTime moves 30 min on and
									// EndTime is the new start plus 15 min.
									if (timeLeft.TotalMinutes>_runControlSet.DataWindowObj.DataWindowSize)
									{
										System.TimeSpan rst = _runControlSet.GetTimeIncrementSpan();
										System.TimeSpan dws = _runControlSet.GetDataWindowSpan();
										int tsm = (int)(timeLeft.TotalMinutes/rst.TotalMinutes) - 1;
										System.TimeSpan ts = new TimeSpan(rst.Ticks*tsm);
										DateTime dn = DateTime.Parse(runMsg.StartTime,SymConverter.Culture);
										dn = dn.Add(ts);
										DateTime dt = dn.Add(dws);
										// The shifted times are stored back as MM-dd-yyyy HH:mm:ss
										// strings and handed to Run in that form.
										runMsg.StartTime = dn.ToString("MM-dd-yyyy HH:mm:ss");
										runMsg.EndTime = dt.ToString("MM-dd-yyyy HH:mm:ss");
									}
								}
							}
						
                        runMsg.MsgState = PEAdvisor.MessageStateEnum.PROCESSING;
						Run(runMsg.StartTime,runMsg.EndTime);
						}
						else
						{
							//--------------------------------Run Status Window Decisions
                            if (!_app.LRRUIManagerObj.RunStatusWindowVisible)
                            {
                                // Opened only while it is not visible, and given the data window's
                                // start, end and size.
                                _app.LRRUIManagerObj.ShowRunStatusDialog(_runControlSet.DataWindowObj.StartTime.ToString(SymConverter.Culture), _runControlSet.DataWindowObj.EndTime.ToString(SymConverter.Culture), _runControlSet.DataWindowObj.DataWindowSize.ToString(SymConverter.Culture));

                            }

							// Countdown built from the absolute hour, minute and second parts,
							// without padding: a difference of -1 h -5 min -3 s shows as "1:5:3".
							IternalRaiseGiveFeedback(Math.Abs(timeLeft.Hours).ToString(SymConverter.Culture) + ":" + Math.Abs(timeLeft.Minutes).ToString(SymConverter.Culture) + ":" + Math.Abs(timeLeft.Seconds).ToString(SymConverter.Culture));
							
							// A stop request is only acted on while waiting: the queue is emptied
							// and the stop event raised, so this message never runs.
							if(_stopRunSequence)
							{
								//Stop run and clear Poller Queue						
								_pollerQueue.Clear();
								IternalRaiseRunStopped(this,null);
							}
						}

					}
					//--------------------------- Current Run With Current Increments
					else if(runMsg.RunCondition == PEAdvisor.RunConditionEnum.CURRENT_RUN_WITH_INCREMENT
                        || runMsg.RunCondition == PEAdvisor.RunConditionEnum.CURRENT_RUN_WITH_INCREMENT_NEXT_STEP
						|| runMsg.RunCondition == PEAdvisor.RunConditionEnum.CURRENT_RUN_AUTO_WITH_CUSTOM_BOUNDARIES)
					{
						//Based on LocalTime
                        timeLeft = DateTime.Now.Subtract(DateTime.Parse(runMsg.EndTime, SymConverter.Culture));

						if(timeLeft.Milliseconds>0)
						{
							System.TimeSpan rst = _runControlSet.GetTimeIncrementSpan();
							System.TimeSpan dws = _runControlSet.GetDataWindowSpan();

							//Auto-skipping
							if (_runControlSet.DataWindowObj.DataWindowUnits == "Min")
							{
								// Here the lag is compared with the time increment instead of the
								// window size; the same arithmetic then moves the window, e.g. a
								// 25 min lag with a 10 min increment gives tsm = 1 and a 10 min
								// shift.
								if (timeLeft.TotalMinutes>rst.TotalMinutes)
								{
									Logger.LogMessage(" Alex : Run Time Skipping Test 1: ts.Minutes " + timeLeft.Minutes.ToString(),Logger.Level.INFO); // To know if the run is skipping due to time lag.
									int tsm = (int)(timeLeft.TotalMinutes/rst.TotalMinutes) - 1;
									System.TimeSpan ts = new TimeSpan(rst.Ticks*tsm);
									DateTime dn = DateTime.Parse(runMsg.StartTime,SymConverter.Culture);
									dn = dn.Add(ts);
									DateTime dt = dn.Add(dws);
									runMsg.StartTime = dn.ToString("MM-dd-yyyy HH:mm:ss");
									runMsg.EndTime = dt.ToString("MM-dd-yyyy HH:mm:ss");
									Logger.LogMessage(" Alex : Run Time Skipping Test 2: StartTime " + runMsg.StartTime,Logger.Level.INFO); // To know if the run is skipping due to time lag.
									Logger.LogMessage(" Alex : Run Time Skipping Test 3: EndTime " + runMsg.EndTime,Logger.Level.INFO); // To know if the run is skipping due to time lag.				

								}
							}
                            runMsg.MsgState = PEAdvisor.MessageStateEnum.PROCESSING;
							Run(runMsg.StartTime,runMsg.EndTime);
						}
						else
						{
							//--------------------------------Run Status Window Decisions
                            if (!_app.LRRUIManagerObj.RunStatusWindowVisible)
                            {
                                _app.LRRUIManagerObj.ShowRunStatusDialog(_runControlSet.DataWindowObj.StartTime.ToString(SymConverter.Culture), _runControlSet.DataWindowObj.EndTime.ToString(SymConverter.Culture), _runControlSet.DataWindowObj.DataWindowSize.ToString(SymConverter.Culture));

                            }

							IternalRaiseGiveFeedback(Math.Abs(timeLeft.Hours).ToString(SymConverter.Culture) + ":" + Math.Abs(timeLeft.Minutes).ToString(SymConverter.Culture) + ":" + Math.Abs(timeLeft.Seconds).ToString(SymConverter.Culture));
							
							if(_stopRunSequence)
							{
								//Stop run and clear Poller Queue
								_pollerQueue.Clear();
								IternalRaiseRunStopped(this,null);
							}
						}
					}
					//----------------------------TUNING RUN 
                    //Based on DataSet
					else if(runMsg.RunCondition == PEAdvisor.RunConditionEnum.TUNING_RUN_WITH_SEQUENTIAL_DATASETS
						|| runMsg.RunCondition == PEAdvisor.RunConditionEnum.TUNING_RUN_WITH_RANDOM_DATASETS
						|| runMsg.RunCondition == PEAdvisor.RunConditionEnum.TUNING_RUN_WITH_INCREMENT)
					{
                        // Tuning runs go by data set, so they start at once with no time check.
                        runMsg.MsgState = PEAdvisor.MessageStateEnum.PROCESSING;
						Run(runMsg.StartTime,runMsg.EndTime);
					}

                    //----------------------------OFFLINE RUN 
                    //Based on DataSet
                    else if (runMsg.RunCondition == PEAdvisor.RunConditionEnum.OFFLINE_RUN_WITH_SEQUENTIAL_DATASETS
                        || runMsg.RunCondition == PEAdvisor.RunConditionEnum.OFFLINE_RUN_WITH_RANDOM_DATASETS
                        || runMsg.RunCondition == PEAdvisor.RunConditionEnum.OFFLINE_RUN_WITH_INCREMENT)
                    {
                        runMsg.MsgState = PEAdvisor.MessageStateEnum.PROCESSING;
                        Run(runMsg.StartTime, runMsg.EndTime);
                    }
				}
                else if (runMsg.MsgState == PEAdvisor.MessageStateEnum.PROCESSED)
                {
                    // Completion waits until no point fetch or point processing is running.
                    // Resetting _runStarted makes the event fire once, and clearing the queue
                    // drops the processed message.
                    if (!_getPointsInProgress && !_processingPoint)
                    {
                        if (_runStarted)
                        {
                            _runStarted = false;
                            _pollerQueue.Clear();
                            _getPointsInProgress = false;
                            _processingPoint = false;
                            InternalRaiseRunCompleted(this, null);
                        }
                    }
                }
                else
                {
                    // Any other state, such as PROCESSING, means the run is still underway, so the
                    // tick does nothing.
                    return;
                }
			}
			else
			{

				// With an empty queue, completion is raised the same way once the started run has
				// gone idle.
				if((!_getPointsInProgress && !_processingPoint) && _runStarted)
				{
					_runStarted		= false;
					InternalRaiseRunCompleted(this,null);
				}

			}
		}

	}
}
