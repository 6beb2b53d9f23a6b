/*
 * Publishes the run controller's events and, on each timer tick, turns queued historian readings
 * into model inputs. Each internal raiser first checks allowEvents and then hands the matching
 * Raise method to _app.MainFrame.Invoke; SuspendEvents and ResumeEvents set that flag. timer_Tick
 * drains _runQueue and passes every reading through ProcessHistPointsForTuning. That method fills
 * a BELLATORHistData with period values, filter results, a calibrated value and a unit-converted
 * InterfaceValue, and queues it into _savedPoints when data sets are saved. Once any reading has
 * been processed, the tick runs post-extraction, cascade bindings and offline-historian
 * processing, then either starts the execution engine or ends the cycle. RaiseRunCycleCompleted
 * later writes the collected points to the offline historians.
 */
using System;
using System.Collections.Generic;
using System.Timers;
using System.Windows.Forms;
using System.Threading;
using System.Runtime.CompilerServices;
#region Valnoria Namespaces

using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.HistorianConnect;
using Valnoria.Utils.MessageLogger;
using Valnoria.Utils.HeaderDispatcher;
using Utils				=Valnoria.LightRidge.BusinessObjects.Utilities;
using Valnoria.BusinessObjects;
#endregion
using Valnoria.LightRidge.BusinessObjects.Utilities;

namespace Valnoria.LightRidge.PEAdvisor
{
	public partial class RunController
	{
		#region Events Declaration

		/// <summary>
		/// Handlers added here are kept in gh and called by RaiseGiveFeedback with the
		/// time-remaining string.
		/// </summary>
		public event GiveFeedbackDel FeedBack
		{
			// Synchronized instance accessors lock on this instance, the same lock timer_Tick
			// takes. Subscribing or unsubscribing therefore waits while a tick is running.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				gh += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				gh -= value;
			}
		}

		public event EventHandler RunCycleCompleted
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				gi += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				gi -= value;
			}
		}

		public event TrendPointRecievedDel TrendPointRecieved
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				gj += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				gj -= value;
			}
		}

		#endregion
		
		#region Events logic for SuspendEvents and ResumeEvents..

		/// <summary>
		/// Returns the flag's new value, so the result is false here and true from ResumeEvents.
		/// While the flag is false, every internal raiser in this file drops its event without
		/// queuing it.
		/// </summary>
		public bool SuspendEvents()
		{
			this.allowEvents = false;
			return allowEvents;
		}

		public bool ResumeEvents()
		{
			this.allowEvents = true;
			return allowEvents;
		}

		#endregion

		#region Private Methods Internaly raising Events

		/// <summary>
		/// Nothing is raised while allowEvents is false. Otherwise RaiseGiveFeedback runs through
		/// MainFrame.Invoke, so handlers run on the thread that owns MainFrame rather than the
		/// calling thread.
		/// </summary>
		private void IternalRaiseGiveFeedback(string timeRemaining)
		{
			if(allowEvents)
			{
				_app.MainFrame.Invoke(new GiveFeedbackDel(this.RaiseGiveFeedback),new object[] { timeRemaining});
			}
		}

		private void RaiseGiveFeedback(string timeRemaining)
		{
			if(gh != null)
			{
				gh(timeRemaining);
			}
		}

		/// <summary>
		/// this function is user to raise RunStarted event internally to make it work as a threse
		/// </summary>
		/// <param name="e"></param>
		private void IternalRaiseRunStarted(RunStartedEventArgs e)
		{
			// Same gate as the other raisers: with events suspended the RunStarted notification is
			// lost, not deferred.
			if (allowEvents)
			{
				_app.MainFrame.Invoke(new RunStartedDel(this.RaiseRunStarted), new object[] { e});
			}
		}

		/// <summary>
		/// this function raises the RunStarted event.
		/// </summary>
		/// <param name="e"></param>
		private void RaiseRunStarted(RunStartedEventArgs e)
		{
			if(gg != null)
			{
				gg(e);
			}
		}

		/// <summary>
		/// Forwards one received point and its period bounds to the handlers stored in gf, subject
		/// to the allowEvents gate.
		/// </summary>
		private void IternalRaiseReceivedPoint(BELLATORHistData point, string startTime, string endTime)
		{
			if (allowEvents)
			{
				_app.MainFrame.Invoke(new ReceivedPointDataDel(this.RaiseReceivedPoint), new object[] { point, startTime, endTime });
			}
		}

		private void RaiseReceivedPoint(BELLATORHistData point, string startTime, string endTime)
		{
			if(gf != null)
			{
				gf( point, startTime, endTime );
			}
		}

		private void IternalRaiseRunCycleCompleted(object sender, EventArgs e)
		{
			// The counter is reset before the allowEvents check, so it is cleared even while
			// events are suspended.
			_runningScriptCounter = 0;
			if (allowEvents)
			{
				_app.MainFrame.Invoke(new RunCycleCompletedDel(this.RaiseRunCycleCompleted), new object[] { sender, e });
			}
		}

		/// <summary>
		/// Subscribers are notified first. Only afterwards are the points gathered during the cycle
		/// written to the offline historians.
		/// </summary>
		private void RaiseRunCycleCompleted(object sender, EventArgs e)
		{
			if(gi != null)
			{
				gi(sender, e);
			}
			// _savedSet and _savedPoints are filled by ProcessHistPointsForTuning when
			// SaveDataSets is on. If no historian is loaded under the TUNNING key, the points are
			// kept and nothing is written.
			if(this._savedSet != null)
			{
				try
				{
					if(_runControlSet.SaveDataSets )
					{
						if( _app.LoadedOffLineHistorianAssemblies.ContainsKey(_app.TUNNING) )
						{
							IHistorian offlineTunhistorian = _app.LoadedOffLineHistorianAssemblies[_app.TUNNING];
							offlineTunhistorian.SetPoints(this._savedSet , this._savedPoints, null);
							// The list is cleared and then dropped, so this writer runs at most
							// once per collected list. A failure in SetPoints skips both steps and
							// leaves the points in place.
							this._savedPoints.Clear();
							this._savedPoints=null;
							GC.Collect();
						}

					}
				}
				catch(Exception ex)
				{
					Logger.LogMessage(typeof(RunController), "RunCallBack :" + ex.Message, Logger.Level.RUNTIME);
					
				}
			}
			// Same flush for the offline-historian copy, keyed by the OFFLINE assembly and gated
			// by SaveToOfflineHistorian instead of SaveDataSets.
			if(this._savedSetForOffline != null)
			{
				try
				{
					if( _runControlSet.SaveToOfflineHistorian )
					{
						if( _app.LoadedOffLineHistorianAssemblies.ContainsKey(_app.OFFLINE) )
						{
							IHistorian offlineVarhistorian = _app.LoadedOffLineHistorianAssemblies[_app.OFFLINE];
							offlineVarhistorian.SetPoints(this._savedSetForOffline , this._savedPointsForOffline, null);
							this._savedPointsForOffline.Clear();
							this._savedPointsForOffline=null;
							GC.Collect();
						}
					}
				}
				catch(Exception ex)
				{
					Logger.LogMessage(typeof(RunController), "RunCallBack :" + ex.Message, Logger.Level.RUNTIME);
					
				}
			}
		}

		private void IternalRaiseRunStopped(object sender, EventArgs e)
		{
			if (allowEvents)
			{
				_app.MainFrame.Invoke(new RunStoppedDel(this.RaiseRunStopped), new object[] { sender, e});
			}
		}

		private void RaiseRunStopped(object sender, EventArgs e)
		{
			if(ge != null)
			{
				// Handlers always receive null as the event arguments, whatever e was passed in.
				ge(sender, null);
			}
		}

		/// <summary>
		/// Also raised from timer_Tick's catch block, where any failure during a tick is treated as
		/// the run being complete.
		/// </summary>
		private void InternalRaiseRunCompleted(object sender, EventArgs e)
		{
			if (allowEvents)
			{
				_app.MainFrame.Invoke(new RunCompletedDel(this.RaiseRunCompleted), new object[] { sender, e });
			}
		}

		private void RaiseRunCompleted(object sender, EventArgs e)
		{
			if(gd != null)
			{
				gd(sender, e);
			}
		}

		#endregion

		/// <summary>
		/// Handles one queued reading per elapsed interval, copying its four period values onto the
		/// target BELLATORHistData. Unlike timer_Tick, it does no filtering, calibration or unit
		/// conversion.
		/// </summary>
		private void timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
			if(this._runQueue.Count > 0)
			{
				RunQueue tempRunQueue				= this._runQueue.Dequeue() as RunQueue;
				BELLATORHistData	tempHistData			= tempRunQueue.histData;
				LordaVexPoint tempHistorianPoint= tempRunQueue.histPoint;
				tempHistData.SpotValue				= tempHistorianPoint.SpotValue;
				tempHistData.AverageValueForPeriodEntered = tempHistorianPoint.AverageValueForPeriodEntered;
				tempHistData.StartOfPeriodValue		= tempHistorianPoint.StartOfPeriodValue;
				tempHistData.EndOfPeriodValue		= tempHistorianPoint.EndOfPeriodValue;
			}
		}
		/// <summary>
		/// Returns the midpoint of the data window as a formatted string. For example, a start of
		/// 10:00:00 with size 15 and units "Min" gives 15 / 2 = 7 by integer division, so the
		/// result is 10:07:00.
		/// </summary>
		private string GetTimeStamp(DateTime starttime, int datawindowsize, string datawindowunits)
		{
			int wHalfTimeSpan = datawindowsize / 2;
			TimeSpan halfWindowSpan = new TimeSpan();
			halfWindowSpan = default(TimeSpan);
			// Any units other than "Min", "Sec" or "Hr" leave the span at zero, and the start time
			// itself is returned.
			if (datawindowunits == "Min")
			{
				halfWindowSpan = new TimeSpan(0,wHalfTimeSpan,0);
			}
			else if (datawindowunits == "Sec")
			{
				halfWindowSpan = new TimeSpan(0,0,wHalfTimeSpan);
			}
			else if(datawindowunits == "Hr")
			{
				halfWindowSpan = new TimeSpan(wHalfTimeSpan,0,0);
			}
			return (starttime.Add(halfWindowSpan)).ToString("MM-dd-yyyy HH:mm:ss", SymConverter.Culture );
		}
		#region timer_Tick Event
		/// <summary>
		/// Synchronized, so a second tick cannot enter while one is still draining the queue or
		/// converting values.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		private void timer_Tick(object sender, EventArgs e)
		{
			try
			{
				InUIThread = true;
				
				bool bPostCalc = false;
				
				#region Get Post Calc Data

				string startTime = null, endTime = null;	
				// Collects readings for the offline historian only when SaveToOfflineHistorian is
				// on. They are processed after post-extraction, once the cascade bindings have
				// run.
				Dictionary<BELLATORHistData,LordaVexPoint> histPoints	=	new Dictionary<BELLATORHistData,LordaVexPoint>();
				// All readings queued since the last tick are handled in one pass. startTime and
				// endTime end up holding the times of the last reading processed.
				while ( this._runQueue.Count > 0)
				{
					_processingPoint		= true;	
					_pauseFlag1	= true;
					RunQueue tempRunQueue				= this._runQueue.Dequeue() as RunQueue;
					BELLATORHistData	tempHistData			= tempRunQueue.histData;
					LordaVexPoint tempHistorianPoint= tempRunQueue.histPoint;
					
					if(this._runControlSet.SaveToOfflineHistorian)
					{
						// Dictionary.Add throws on a duplicate BELLATORHistData. That exception lands
						// in the outer catch and ends the run.
						histPoints.Add(tempHistData,tempHistorianPoint);
					}
					ProcessHistPointsForTuning(ref bPostCalc , ref startTime ,ref endTime , tempHistData, tempHistorianPoint );
				}
				#endregion

				// ProcessHistPointsForTuning sets bPostCalc at its end, so this block runs only
				// when at least one reading was dequeued and processed without an exception.
				if(bPostCalc)
				{
					// Post-extraction and cascade bindings run after every reading has been
					// written into its BELLATORHistData, so they see this tick's values.
					InitiatePostExtraction();

					this._app.BELLATORCascadeBindingManagerObj.CallCascadeBindings( false, true );
					
					foreach(KeyValuePair<BELLATORHistData,LordaVexPoint> histData4Setter in histPoints)
					{
						ProcessHistPointsForOfflineHistorian(ref bPostCalc , ref startTime ,ref endTime , histData4Setter.Key, histData4Setter.Value );
					}

					// Without data-set saving, the model rebuild request is moved into the run
					// settings and cleared on the model before the engine starts. Setting the flag
					// to false stops the next cycle from rebuilding again.
					if(!_runControlSet.SaveDataSets)
					{
						try
						{
							_runControlSet.RebuildWaterModel = BELLATORModel.RebuildWaterModel;
							BELLATORModel.RebuildWaterModel = false; // clear the request
							_app.StartExecutionEngine();
						}
						catch(Exception ex)
						{
							Logger.LogMessage(typeof(RunController), "timer_tick :" + ex.Message, Logger.Level.RUNTIME);
						};
					}else
					{
						Logger.LogMessage(" Alex - After EndRunCycle call in timer_Tick ", Logger.Level.RUNTIME );
						// With data-set saving on, the cycle is ended here instead of starting the
						// engine again.
						EndRunCycle();
						Logger.LogMessage(" Alex - After EndRunCycle completion in timer_Tick ", Logger.Level.RUNTIME );
					}
				}
			}//End of try..
			catch( Exception fh )
			{
				//Catching any exceptions that occurred during timer tick event.
				//Destroying PollerQueue, resetting pending/ processing point flags.
				_pollerQueue.Clear();
				// Resets the progress flags set in the loop, so the next tick starts without a
				// pending or half-processed point.
				_getPointsInProgress	= false;
				_processingPoint = false;
				_pauseFlag1 = false;
				//Consider exception raised as simulation complete.
				this.InternalRaiseRunCompleted(this,null);
				Logger.LogMessage(typeof(RunController), "timer_tick :" + fh.Message, Logger.Level.RUNTIME);
			}

		}

		/// <summary>
		/// Copies one reading into histData and derives its values in a fixed order: spot value,
		/// period average, filter result, calibrated value, then InterfaceValue by unit conversion
		/// or formula. Finally it records the period times and, when saving, adds a copy to
		/// _savedPoints. It sets bPostCalc to true on every call that completes.
		/// </summary>
		private void ProcessHistPointsForTuning(ref bool bPostCalc , ref string startTime ,ref string endTime , BELLATORHistData histData , LordaVexPoint histPoint )
		{
			// The comparison is case-insensitive through ToUpper on both sides. Online sources
			// take the spot value, and all other sources take the end-of-period value.
			if(_runControlSet.DataSourceType.ToUpper() == 
				BELLATORHeaderText.GetHeaderString("SID_ONLINE").ToUpper())
				histData.SpotValue = histPoint.SpotValue;
			else
				histData.SpotValue = histPoint.EndOfPeriodValue;
			
			// The "Timeout Caused" checks read histData's values before the lines further down
			// overwrite them with this reading's start, end and average.
			if((histData.MeasType == "C" || histData.MeasType == "N") && 
				
				(histData.StartOfPeriodValue != "Timeout Caused" && 
				histData.EndOfPeriodValue != "Timeout Caused") && 
				histData.AverageValueForPeriodEntered != "Timeout Caused") 
			{
				////////////////CODE TO CALCULATE AVE VAlUE INSTEAD OF Log->AvgPeriodRec
				try
				{			
					double endOfPeriodValue, startOfPeriodValue;
					// For types C and N the average becomes a rate per hour. For example, a start
					// value of 100 and an end value of 160 over a two-hour span give (160 - 100) /
					// 2 = 30.
					if( (histPoint.EndOfPeriodValue != null && histPoint.EndOfPeriodValue != string.Empty) 
						&& (histPoint.StartOfPeriodValue != null && histPoint.StartOfPeriodValue != string.Empty) 
						&& double.TryParse(histPoint.EndOfPeriodValue, out endOfPeriodValue) 
						&& double.TryParse(histPoint.StartOfPeriodValue, out startOfPeriodValue) 
						)
					{
						
						// DateTime.Parse throws on an unparseable time. The catch below then falls
						// back to the reading's own average.
						TimeSpan ts = DateTime.Parse( histPoint.EndTime ) - DateTime.Parse( histPoint.StartTime );
						
						histData.AverageValueForPeriodEntered = 
							( (endOfPeriodValue - startOfPeriodValue) / ts.TotalHours ).ToString();

					}
					else
					{
						histData.AverageValueForPeriodEntered = histPoint.AverageValueForPeriodEntered;
					}
				}
				catch
				{
					histData.AverageValueForPeriodEntered = histPoint.AverageValueForPeriodEntered;
				}
			}
			else
			{
				histData.AverageValueForPeriodEntered = 
					histPoint.AverageValueForPeriodEntered;
			}

			histData.StartOfPeriodValue 
				= histPoint.StartOfPeriodValue;
			histData.EndOfPeriodValue 
				= histPoint.EndOfPeriodValue;	
			// Every reading gets the same timestamp: the midpoint of the run's data window, not
			// its own period times.
			histData.TimeStamp = GetTimeStamp(_runControlSet.DataWindowObj.StartTime,_runControlSet.DataWindowObj.DataWindowSize, _runControlSet.DataWindowObj.DataWindowUnits);


			// The code uses the filter result as follows: index 0 is the data quality, index 1 is
			// the filtered value and index 2 is the meter on/off flag.
			string[] filterResult = HistorianUtilities.SmartDataFilter("C", histPoint.StartTime, histPoint.EndTime,histData);
			if (histData != null) 
			{
				histData.LastValidAverageValue = filterResult[1];
				histData.ActiveFilterReturnValue = filterResult[1];
				histData.MeterOnOffStatusFlag = filterResult[2];
				histData.DataQuality = filterResult[0];
				// Starts as the filtered value. Types S and D keep it unchanged, and other types
				// replace it with a calibrated value below.
				string valueToBeSaved = filterResult[1];
				// A meter flag of "0" means the meter is off. The off-condition substitute value,
				// calibrated, replaces the filtered reading. "S" and "D" types skip calibration,
				// so they keep the raw filtered value from filterResult[1].
				if (histData.MeterOnOffStatusFlag != "0") 
				{
					if (histData.MeasType != "S" && histData.MeasType != "D") 
					{		
						bool isPreOverridePresent = false;
						double tempValue;
						// With a pre-filter override, FinalValueWithoutOverrides is based on the
						// period average, while the value to be saved still uses the filtered
						// value. A failed TryParse yields 0, so an unparseable calibration factor
						// makes the result 0. For example, a filtered value of 12.5 with a factor
						// of 2 gives 25.
						if (histData.PreFilterUserOverride != null && histData.PreFilterUserOverride.Trim() != "") {		
							
							double.TryParse(histData.AverageValueForPeriodEntered, System.Globalization.NumberStyles.Number , SymConverter.Culture , out tempValue);
							isPreOverridePresent = true;
						} else {
							double.TryParse(histData.ActiveFilterReturnValue, System.Globalization.NumberStyles.Number , SymConverter.Culture, out tempValue);
						}
						double calFact;
						double.TryParse(histData.CalibrationFactor, System.Globalization.NumberStyles.Number , SymConverter.Culture, out calFact);
						double FinalCalibratedValue = tempValue * calFact;
						
						histData.FinalValueWithoutOverrides = FinalCalibratedValue.ToString( SymConverter.Culture );
						if (isPreOverridePresent) 
						{
							double.TryParse(histData.ActiveFilterReturnValue, System.Globalization.NumberStyles.Number , SymConverter.Culture, out tempValue);
							FinalCalibratedValue = tempValue * calFact;
							valueToBeSaved = FinalCalibratedValue.ToString( SymConverter.Culture );
						} else {
							valueToBeSaved = histData.FinalValueWithoutOverrides;
						}
					}
				} 
				else 
				{
					if (histData.MeasType != "S" && histData.MeasType != "D") 
					{
						double tempValue;
						// A meter that is off saves its substitute value times the calibration
						// factor. For example, a substitute of 3 and a factor of 2 give 6.
						double.TryParse(histData.OffConditionSubstituteValue, System.Globalization.NumberStyles.Number, SymConverter.Culture, out tempValue);
						double calFac;
						double.TryParse(histData.CalibrationFactor, System.Globalization.NumberStyles.Number, SymConverter.Culture, out calFac);
						tempValue = tempValue * calFac;
						histData.FinalValueWithoutOverrides = tempValue.ToString( SymConverter.Culture );
						valueToBeSaved	= tempValue.ToString(SymConverter.Culture);
					}
				}

				

				// A post-filter override takes precedence over every value computed above and is
				// used as the interface value.
				if (histData.PostFilterUserOverride != null && histData.PostFilterUserOverride.Trim() != "") 
				{ 
					// Empty units are turned into null so that a pair of empty units compares
					// equal. InterfaceUnits is only normalised when ModelUOM was empty.
					if(histData.ModelUOM == null || histData.ModelUOM == string.Empty)
					{
						histData.ModelUOM = null;
						if(histData.InterfaceUnits == null || histData.InterfaceUnits == string.Empty)
						{
							histData.InterfaceUnits = null;
						}
					}
					if(histData.ModelUOM == histData.InterfaceUnits)
						histData.InterfaceValue = histData.PostFilterUserOverride; 
					else
						histData.InterfaceValue = Valnoria.LightRidge.BusinessObjects.Utilities.UOMConversionUtility.ConvertUOM(histData.InterfaceUnits, histData.ModelUOM, histData.PostFilterUserOverride, null);
				} 
				else 
				{
					// For types N and C, the historian unit decides which model unit the value is
					// converted from. If HistUnits is empty, InterfaceValue is left as it was.
					if (histData.MeasType == "N" || histData.MeasType == "C") 
					{
						if(histData.HistUnits != null && histData.HistUnits != "")
						{
							LRRUOM fromUOM = null;
							string historianUOM = BELLATORModel.ChildModel.UOMs.GetUOMObjectFromID(histData.HistUnits).Name;
							// A historian unit whose name ends in "h" is matched to the unit of
							// the same type named without that last character. For example, a name
							// such as "abch" is looked up as "abc".
							if (historianUOM.EndsWith("h")) 
							{	
								string shortName = historianUOM.Remove(historianUOM.LastIndexOf('h'));
								List<string> allUomIDsFromHistTypeID = BELLATORModel.ChildModel.UOMTypeXRefs.GetUOMIDsFromUOMTypeID(histData.UOMTypeID);
								
								foreach (string uomID in allUomIDsFromHistTypeID)
								{
									LRRUOM currentObj = BELLATORModel.ChildModel.UOMs.GetUOMObjectFromID(uomID);
									if (currentObj.Name == shortName) 
									{
										fromUOM = currentObj;
										break;
									}
								}
								if (fromUOM != null) 
								{
									if (fromUOM.ID != histData.ModelUOM) 
									{
										bool ucfExist = false;
										// The UCF check uses the InterfaceUnits key, while the
										// conversion goes to ModelUOM. A missing key only sets
										// ErrorStatus, and the converted value is still assigned.
										ucfExist = BELLATORModel.ChildModel.UCFs.UCFCombHash.ContainsKey(fromUOM.ID + "|" + histData.InterfaceUnits);
										histData.InterfaceValue = UOMConversionUtility.ConvertUOM(fromUOM.ID, histData.ModelUOM, valueToBeSaved, false, null);
										if (!ucfExist)
											histData.ErrorStatus  = "UCF not found.";
									} 
									else 
									{
										histData.InterfaceValue = valueToBeSaved;
									}
								} 
								else 
								{
									// If no unit of that type has the shortened name, the period
									// average is passed on unconverted.
									histData.InterfaceValue = histData.AverageValueForPeriodEntered;
								}
							} 
							else if (historianUOM.EndsWith("H")) 
							{
								string shortName = historianUOM.Remove(historianUOM.LastIndexOf('H'));
								List<string> allUomIDsFromHistTypeID = BELLATORModel.ChildModel.UOMTypeXRefs.GetUOMIDsFromUOMTypeID(histData.UOMTypeID);
								
								foreach (string uomID in allUomIDsFromHistTypeID)
								{
									LRRUOM currentObj = BELLATORModel.ChildModel.UOMs.GetUOMObjectFromID(uomID);
									if (currentObj.Name == shortName) 
									{
										fromUOM = currentObj;
										break;
									}
								}
								if (fromUOM != null) 
								{
									if (fromUOM.ID != histData.ModelUOM) 
									{
										bool ucfExist = false;
										ucfExist = BELLATORModel.ChildModel.UCFs.UCFCombHash.ContainsKey(fromUOM.ID + "|" + histData.InterfaceUnits);
										histData.InterfaceValue = UOMConversionUtility.ConvertUOM(fromUOM.ID, histData.ModelUOM, valueToBeSaved, false, null);
										
										if (!ucfExist)
											histData.ErrorStatus = "UCF not found.";
									} 
									else 
									{
										histData.InterfaceValue = valueToBeSaved;
									}
								} 
								else 
								{
									histData.InterfaceValue = histData.AverageValueForPeriodEntered;
								}
							} 
							else 
							{
								// Any other historian unit is treated as a total and matched to
								// its per-hour rate unit. For example, a name such as "abc" is
								// looked up as "abc/hr".
								historianUOM = historianUOM + "/hr";
								List<string> allUomIDsFromHistTypeID = BELLATORModel.ChildModel.UOMTypeXRefs.GetUOMIDsFromUOMTypeID(histData.UOMTypeID);
								
								foreach (string uomID in allUomIDsFromHistTypeID)
								{
									LRRUOM currentObj = BELLATORModel.ChildModel.UOMs.GetUOMObjectFromID(uomID);
									if (currentObj.Name == historianUOM) 
									{
										fromUOM = currentObj;
										break;
									}
								}
								
								if (fromUOM != null) 
								{
									
									if (fromUOM.ID != histData.ModelUOM) 
									{
										bool ucfExist = false;
										ucfExist = BELLATORModel.ChildModel.UCFs.UCFCombHash.ContainsKey(fromUOM.ID + "|" + histData.InterfaceUnits);
										histData.InterfaceValue = UOMConversionUtility.ConvertUOM(fromUOM.ID, histData.ModelUOM, valueToBeSaved, false, null);
										
										if (!ucfExist)
											histData.ErrorStatus = "UCF not found.";
									} 
									else 
									{
										// When the rate unit already is the model unit, the value
										// that is passed on depends on the source adaptor.
										BELLATOROnlineAdaptorConnection onlineAdaptorConnection = BELLATORModel.ChildModel.OnlineAdaptorConnections.GetOnlineAdaptorByID(histData.SourceType);
										if(onlineAdaptorConnection != null)
										{
											BELLATORHistTagSourceInfo info = BELLATORModel.ChildModel.TagSourceInfos.GetSourceInfoByID(onlineAdaptorConnection.SourceType);
											// Readings from this adaptor assembly take the
											// calibrated value. All other sources take the raw
											// filtered value from filterResult[1].
											if(info.AssemblyName == "Valnoria.LightRidge.SiteDataAdaptor.dll")
											{
												histData.InterfaceValue = valueToBeSaved;
											}
											else
											{
												histData.InterfaceValue = filterResult[1];
											}
										}
										else
										{
											histData.InterfaceValue = filterResult[1];
										}
										
									}
								} 
								else 
								{
									// If no rate unit matches, the source adaptor decides the
									// value in the same way as the branch above.
									BELLATOROnlineAdaptorConnection onlineAdaptorConnection = BELLATORModel.ChildModel.OnlineAdaptorConnections.GetOnlineAdaptorByID(histData.SourceType);
									if(onlineAdaptorConnection != null)
									{
										BELLATORHistTagSourceInfo info = BELLATORModel.ChildModel.TagSourceInfos.GetSourceInfoByID(onlineAdaptorConnection.SourceType);
										if(info.AssemblyName == "Valnoria.LightRidge.SiteDataAdaptor.dll")
										{
											histData.InterfaceValue = valueToBeSaved;
										}
										else
										{
											histData.InterfaceValue = filterResult[1];
										}
									}
									else
									{
										histData.InterfaceValue = filterResult[1];
									}
								}
							}
						}
					} 
					else 
					{	

						// For other measurement types, conversion depends on whether the tag's UOM
						// type matches the historian's UOM type.
						if(histData.HistUOMTypeID != null && histData.UOMTypeID != null) 
						{
							if (histData.UOMTypeID == histData.HistUOMTypeID) 
							{
								// If both type IDs are empty strings, InterfaceValue is not
								// assigned at all.
								if(histData.HistUOMTypeID != "" && histData.UOMTypeID != "")  
								{
									// With units on both sides, equal units pass the value through
									// unchanged. Otherwise a usable conversion formula is tried
									// before UCF unit conversion.
									if(histData.HistUnits != null && histData.ModelUOM != null) 
									{
										if(histData.HistUnits == histData.ModelUOM)
										{
											histData.InterfaceValue = valueToBeSaved;
										} 
										else 
										{
											// useUnitConversion stays true unless a usable conversion formula
											// ran. In that case the code falls back to UCF unit
											// conversion from HistUnits to ModelUOM.
											bool useUnitConversion = true;
											if (histData.ConversionFormulaID != null && histData.ConversionFormulaID != "") 
											{
												BELLATORFormula formulaObj = BELLATORModel.FormulasObj.GetFormulaObjFromID(histData.ConversionFormulaID);
												if(formulaObj != null)
												{
													if (formulaObj.Expression.Trim() != "") 
													{
														if(formulaObj.Params != null) 
														{
															histData.InterfaceValue = UOMConversionUtility.CalculateHistorianConversionFormula(formulaObj.Params, formulaObj.Expression,formulaObj);
															useUnitConversion = false;
														}
													}
												}
												
											}
											if (useUnitConversion) 
											{			
												histData.ErrorStatus = "";
												bool ucfExists = false;
												ucfExists = BELLATORModel.ChildModel.UCFs.UCFCombHash.ContainsKey(histData.HistUnits + "|" + histData.ModelUOM);
												histData.InterfaceValue = UOMConversionUtility.ConvertUOM(histData.HistUnits,histData.ModelUOM,valueToBeSaved,false,null);
												
												if (!ucfExists) 
												{
													histData.ErrorStatus  = "UCF not found.";
												}
											}
										}
									}
									else
									{
										// Without units on both sides, the value is chosen by
										// source adaptor. A usable conversion formula then
										// overrides that choice.
										if(histData.SourceType != null && histData.SourceType != "")
										{
											BELLATOROnlineAdaptorConnection onlineAdaptorConnection = BELLATORModel.ChildModel.OnlineAdaptorConnections.GetOnlineAdaptorByID(histData.SourceType);
											if(onlineAdaptorConnection != null)
											{
												BELLATORHistTagSourceInfo info = BELLATORModel.ChildModel.TagSourceInfos.GetSourceInfoByID(onlineAdaptorConnection.SourceType);
												if(info.AssemblyName == "Valnoria.LightRidge.SiteDataAdaptor.dll")
												{
													histData.InterfaceValue = valueToBeSaved;
												}
												else
												{
													histData.InterfaceValue = filterResult[1];
												}
											}
											else
											{
												histData.InterfaceValue = filterResult[1];
											}
										}
										else
										{
											histData.InterfaceValue = filterResult[1];
										}
										if (histData.ConversionFormulaID != null && histData.ConversionFormulaID != "") 
										{
											BELLATORFormula formulaObj = BELLATORModel.FormulasObj.GetFormulaObjFromID(histData.ConversionFormulaID);
											if(formulaObj != null)
											{
												if (formulaObj.Expression.Trim() != "") 
												{
													if(formulaObj.Params != null) 
													{
														histData.InterfaceValue = UOMConversionUtility.CalculateHistorianConversionFormula(formulaObj.Params, formulaObj.Expression,formulaObj);
													}
												}
											}
										}
									}
								}
							} 
							else 
							{
								// If the UOM types differ, only a conversion formula can produce a
								// value. Without a formula ID, the period average is used.
								if (histData.ConversionFormulaID != null && histData.ConversionFormulaID != "") 
								{
									BELLATORFormula formulaObj = BELLATORModel.FormulasObj.GetFormulaObjFromID(histData.ConversionFormulaID);
									if(formulaObj != null)
									{
										if (formulaObj.Expression.Trim() != "") 
										{
											if(formulaObj.Params != null) 
											{
												histData.InterfaceValue = UOMConversionUtility.CalculateHistorianConversionFormula(formulaObj.Params, formulaObj.Expression,formulaObj);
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
						else
						{
							// A tag or attribute without a UOM type has nothing to convert: the
							// calibrated value is passed on as it is.
							histData.InterfaceValue = valueToBeSaved;
						}
					}
				}
			}

			// These are assigned on every call, so in timer_Tick's loop the last reading's times
			// are the ones kept in the fields and passed back.
			startTime = histPoint.StartTime;
			endTime = histPoint.EndTime;
			
			this._currentStartTime = startTime;
			this._currentEndTime = endTime;

			bPostCalc = true;
			// With data-set saving on, a reading is added only when there is no list of old tags,
			// or the set is not already present, or the tag is new. This avoids adding a tag that
			// is already in an existing set.
			if(this._runControlSet.SaveDataSets )
			{
				if (this._arrOldHistTags == null || !this._isSetAlreadyPresent || 
					(!this._arrOldHistTags.Contains(histData.HistTag)))
				{
					LordaVexPoint histPoint4Online	=	new LordaVexPoint();
					histPoint4Online.HistTag			=	histData.HistTag;
					histPoint4Online.DataSetID			=	this._savedSet.ID;
					histPoint4Online.StartOfPeriodValue 
						= histData.StartOfPeriodValue;
					histPoint4Online.EndOfPeriodValue 
						= histData.EndOfPeriodValue;
					histPoint4Online.SpotValue 
						= histData.SpotValue;
					histPoint4Online.AverageValueForPeriodEntered 
						= histData.AverageValueForPeriodEntered;
					// Marked for insertion. RaiseRunCycleCompleted passes _savedPoints to the
					// historian's SetPoints at the end of the cycle.
					histPoint4Online.ObjectState		= Valnoria.Globals.Enums.DBOperation.ADD;
					this._savedPoints.Add( histPoint4Online );
				}
				
				
			}
		}
		#endregion
	}

	}
