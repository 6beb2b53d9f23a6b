/*
 * Performs one internal run over a plant time window. It records the window for the web app,
 * announces the run start, prepares data sets for saving and resolves any manual-entry values. It
 * then walks every configured historian tag and fetches a point from the online adaptor, offline
 * store or offline historian chosen by the run's source type. When nothing comes back it fills
 * placeholder values, and it enqueues each tag with its point on _runQueue. Tags for the
 * OvationAdaptor assembly are set aside during that walk and fetched afterwards in quoted,
 * comma-separated batches. Online historians and converted windows are cached per connect id, and
 * all online connections are closed at the end.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Reflection;
using System .Text .RegularExpressions ;
using Valnoria.Globals;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.HistorianConnect;
using Valnoria.LightRidge.ExecutionEngine;
using Valnoria.LightRidge.Options;
using Valnoria.Utils.MessageLogger;
using Valnoria.Utils.HeaderDispatcher;
using Fenvevel.Utils ;
using Valnoria.Utils;


namespace Valnoria.LightRidge.PEAdvisor
{
    public partial class RunController
    {
        #region function 10.12.6 internalRun()
        /// <summary>
        /// <para> Starts the Internal run by iterating through all historian tags and querying the historians for
        /// points between the given time. The queried points are then queued for computation </para>
        /// </summary>
        /// 
        private void internalRun(string startTime, string endTime)
        {

            // The tag list is read from the model once, and both the point count and the main loop
            // use this same object.
            BELLATORHistDatas HistDatasObj = BELLATORModel.HistDatas;
            // The window is kept on the instance as well as passed down, so other RunController
            // members can see which run is in progress.
            this.currentStartTime = startTime;
            this.currentEndTime = endTime;
            // The web-app record is looked up for the current user. When none exists a new one is
            // built, otherwise the existing one is updated. Both branches write the same four
            // fields and commit the object.
            BELLATORDetailsForWebApp detailForWebApp = BELLATORModel.DetailsForWebApp.GetWebAppDetailForCurrentTimeandUID(this._app.DBManagerObj.AccessControlModel.UserID);
            if (detailForWebApp == null)
            {
                detailForWebApp = new BELLATORDetailsForWebApp();
                detailForWebApp.CurrentRunEndTime = this.currentEndTime;
                detailForWebApp.CurrentRunStartTime = this.currentStartTime;
                
                // DWSize is stored as text while DWUnits is copied as is.
                detailForWebApp.DWSize = this._runControlSet.DataWindowObj.DataWindowSize.ToString();
                detailForWebApp.DWUnits = this._runControlSet.DataWindowObj.DataWindowUnits;
                this._app.DBManagerObj.CommitObject(detailForWebApp);
            }
            else
            {
               
                detailForWebApp.CurrentRunEndTime = this.currentEndTime;
                detailForWebApp.CurrentRunStartTime = this.currentStartTime;
                
                detailForWebApp.DWSize = this._runControlSet.DataWindowObj.DataWindowSize.ToString();
                detailForWebApp.DWUnits = this._runControlSet.DataWindowObj.DataWindowUnits;
                this._app.DBManagerObj.CommitObject(detailForWebApp);
            }
            // The count is taken before any fetching. TotalPoints in the start arguments is
            // therefore the number of configured tags, derived ones included, whatever the
            // historians later return.
            int countOfPointsCollected = HistDatasObj.Count;
            // The run-start arguments are built and posted through MainFrame.BeginInvoke only when
            // gg is non-null.
            if (gg != null)
            {
                RunStartedEventArgs ee = new RunStartedEventArgs();
                ee.StartTime = startTime;
                ee.EndTime = endTime;
                ee.TotalPoints = countOfPointsCollected;
                ee.DatabaseType = this._runControlSet.DataSourceType;
                ee.DataWindowSize = this._runControlSet.DataWindowObj.DataWindowSize;
                ee.DataWindowUnits = this._runControlSet.DataWindowObj.DataWindowUnits;
                this._app.MainFrame.BeginInvoke(new RunStartedDel(gg.Invoke), ee);
                // SetPropertyHistorianBinding is called only on this branch, so it is skipped
                // whenever gg is null.
                this._app.SetPropertyHistorianBinding();
            }
           

            // Recording run activity and recording trending activity are independent switches.
            // Each is called with the raw plant window before any data is fetched.
            if (this._runControlSet.RecordValues)
            {
              this.RecordRunActivity(startTime, endTime);
            }

           
            if (this._app.ToggleTrending)
            {
                this.RecordRunActivityForTrending(startTime, endTime);
            }
     
            TuningHistorian tunningHistObj = null;
            // With SaveDataSets on and the tuning historian loaded, the saved set for this exact
            // window is looked up, and the out argument fills _arrOldHistTags. If the historian is
            // not loaded nothing here changes and tunningHistObj stays null.
            if (_runControlSet.SaveDataSets)
            {
                if (_app.LoadedOffLineHistorianAssemblies.ContainsKey(_app.TUNNING))
                {
                    tunningHistObj = _app.LoadedOffLineHistorianAssemblies[_app.TUNNING] as TuningHistorian;
                    _savedSet = tunningHistObj.GetSavedSetFromName(startTime, endTime, out _arrOldHistTags);
                    if (_savedSet == null)
                    {
                        // A new set gets a fresh GUID, a name built from both window strings, and
                        // times parsed with SymConverter.Culture. Its state is Create. For example
                        // a start S and an end E give the name "DataSet S E".
                        _savedSet = new BELLATORHistSavedSet();
                        _savedSet.ID = System.Guid.NewGuid().ToString();
                        _savedSet.Name = "DataSet " + startTime + " " + endTime;
                        _savedSet.StartTime = System.DateTime.Parse(startTime, SymConverter.Culture);
                        _savedSet.EndTime = System.DateTime.Parse(endTime, SymConverter.Culture);
                        _savedSet.ObjectState = Globals.Enums.DBOperation.Create;
                    }
                    else
                    {
                        // An existing set is reused, and the flag records that it was found rather
                        // than created.
                        _isSetAlreadyPresent = true;
                    }
                    // The collection of points to save is replaced with an empty one on each run
                    // that reaches this step.
                    _savedPoints = new LordaVexPoints();
                }

                
            }
            OffLineHistorian offlineHistorianObj = null;
            // This mirrors the tuning branch above, but works against the offline historian and
            // its own fields. The offlineHistorianObj set here is also what the "PE-Advisor Online
            // Plant Data" source type reads from in the loop.
            if (_runControlSet.SaveToOfflineHistorian)
            {
                if (_app.LoadedOffLineHistorianAssemblies.ContainsKey(_app.OFFLINE))
                {
                    offlineHistorianObj = _app.LoadedOffLineHistorianAssemblies[_app.OFFLINE] as OffLineHistorian;
                    _savedSetForOffline = offlineHistorianObj.GetSavedSetFromName(startTime, endTime, out _arrOldHistTagsForOffline);
                    if (_savedSetForOffline == null)
                    {
                        _savedSetForOffline = new BELLATORHistSavedSet();
                        _savedSetForOffline.ID = System.Guid.NewGuid().ToString();
                        _savedSetForOffline.Name = "DataSet " + startTime + " " + endTime;
                        _savedSetForOffline.StartTime = System.DateTime.Parse(startTime, SymConverter.Culture);
                        _savedSetForOffline.EndTime = System.DateTime.Parse(endTime, SymConverter.Culture);
                        _savedSetForOffline.ObjectState = Globals.Enums.DBOperation.Create;
                    }
                    else
                    {
                        _isSetAlreadyPresentForOffline = true;
                    }
                    _savedPointsForOffline = new LordaVexPoints();
                }

              
            }

            // Manual-entry values come from whichever historian the options name as the
            // manual-entry database, tuning or offline. manualPointsObj stays null when no such
            // database is set, or its type matches neither header string, or the historian is
            // absent or not initialized, or no usable data set exists for the window.
            BELLATORManualEntryHistorianDataBase manualEntryHistorianDBObj = _app.GetOptions().ManualEntryHistorianDataBaseObj;
            BELLATORManualEntryHistorianDataSet manualDataSetObj = null;
            BELLATORManualEntryHistorianDataSetDatas manualPointsObj = null;

            if (manualEntryHistorianDBObj != null && manualEntryHistorianDBObj.Type == BELLATORHeaderText.GetHeaderString("SID_TUNING"))
            {
                // The saved-set step may already have resolved the tuning historian. It is looked
                // up again here only when that step did not run or did not find it.
                if (tunningHistObj == null)
                {
                    if (_app.LoadedOffLineHistorianAssemblies.ContainsKey(_app.TUNNING))
                    {
                        tunningHistObj = _app.LoadedOffLineHistorianAssemblies[_app.TUNNING] as TuningHistorian;
                    }
                }

                if (tunningHistObj != null && tunningHistObj.Initialized)
                {
                    manualDataSetObj = tunningHistObj.GetManualEntryHistDataSet(startTime, endTime);
                    //because this is a fake set created in the process so no point set here so no point asking
                    //between 1-1-0001 & 1-1-0001
                    if (manualDataSetObj != null && manualDataSetObj.EffectiveTime.CompareTo(new DateTime(1, 1, 1)) != 0)
                    {
                        manualPointsObj = tunningHistObj.GetManualEntryHistDataSetDatas(manualDataSetObj.ID);
                    }
                }
                else
                {
                    manualPointsObj = null;
                }
            }
            else if (manualEntryHistorianDBObj != null && manualEntryHistorianDBObj.Type == BELLATORHeaderText.GetHeaderString("SID_OFFLINE"))
            {
                // Unlike the tuning branch, this lookup reassigns offlineHistorianObj whenever the
                // offline historian is loaded, even if the saved-set step already set it.
                if (_app.LoadedOffLineHistorianAssemblies.ContainsKey(_app.OFFLINE))
                {
                    offlineHistorianObj = _app.LoadedOffLineHistorianAssemblies[_app.OFFLINE] as OffLineHistorian;
                }
                if (offlineHistorianObj != null)
                {
                    if (offlineHistorianObj.Initialized)
                    {
                        manualDataSetObj = offlineHistorianObj.GetManualEntryHistDataSet(startTime, endTime);
                        //because this is a fake set created in the process so no point set here so no point asking
                        //between 1-1-0001 & 1-1-0001
                        if (manualDataSetObj != null && manualDataSetObj.EffectiveTime.CompareTo(new DateTime(1, 1, 1)) != 0)
                        {
                            manualPointsObj = offlineHistorianObj.GetManualEntryHistDataSetDatas(manualDataSetObj.ID);
                        }
                    }
                    else
                    {
                        manualPointsObj = null;
                    }
                }
            }

            // Local reference to the app's online historians, keyed by adaptor connect id.
            Dictionary<string, IHistorian> loadedOnLineHistorianAssemblies = this._app.LoadedOnLineHistorianAssemblies;

            // Cleared after the first SquareDAdapter entry of the run, so only that entry marks
            // its adaptor as being on its first cycle.
            bool isFirstTimeRun = true;
            
            // counter counts entries in the main loop. It is later reset and reused as the
            // position within an Ovation batch.
            int counter = 0;
            System.Collections.Hashtable ht = new System.Collections.Hashtable();
            BELLATORHistDatas ovationHistDataObj = new BELLATORHistDatas();
            String ovationConnectID = ""; //we just need one connect id for ovation because connection will be created and key in the dictionary based on
          //connect id if we have more than one entry with the same connect id then it will overwrite the previous connection object
            string dummStartTime = string.Empty;
            string dummEndTime = string.Empty;
            string derivedStartTime = string.Empty;
            string derivedEndTime = string.Empty;
            // Holds the converted start and end strings for each connect id, start at index 0 and
            // end at index 1. Each adaptor's window is thus converted once per run, and the batch
            // step after the loop reads its window from here.
            Dictionary<string, List<string>> connectIDAndStartEndTimes = new Dictionary<string, List<string>>();

            // Each entry ends one of three ways: a point is fetched, a placeholder point is built,
            // or it is set aside for the Ovation batch and skipped with continue. Entries that are
            // not set aside are enqueued at the bottom of the loop.
            foreach (BELLATORHistData HistDataEntry in HistDatasObj)
            {
                // Reset for each entry. A null here after the fetch section means no point came
                // back, which triggers the fallback values below.
                LordaVexPoint pointObj = null;
                counter++;

                // Only entries with a non-blank SourceType, in a run whose source type is neither
                // "Offline" nor "PE-Advisor Online Plant Data", go to an online adaptor. All
                // others take the else branch.
                if (HistDataEntry.SourceType != null && HistDataEntry.SourceType.Trim() != "" && _runControlSet.DataSourceType != "Offline" && _runControlSet.DataSourceType != "PE-Advisor Online Plant Data")
                {
                    // SourceType holds the adaptor's ID. If no adaptor matches, nothing is fetched
                    // and the entry falls through to the placeholder values.
                    BELLATOROnlineAdaptorConnection onlineAdaptorObj = BELLATORModel.ChildModel.OnlineAdaptorConnections.GetOnlineAdaptorByID(HistDataEntry.SourceType);

                    if (onlineAdaptorObj != null)
                    {
                        if (!connectIDAndStartEndTimes.ContainsKey(onlineAdaptorObj.ConnectID))
                        {
                            // When the historian and plant zones differ, the plant window is
                            // converted with DateUtils.ConvertTime into the historian zone and
                            // reformatted as MM/dd/yyyy HH:mm:ss. When they match, the raw strings
                            // are used unchanged.
                            if (onlineAdaptorObj.HistorianTimeZone != onlineAdaptorObj.PlantTimeZone)
                            {
                                // On OS version 6.1, "GMT" in the historian zone is replaced with
                                // "UTC" before conversion. Other versions pass the zone string as
                                // stored.
                                if (System.Environment.OSVersion.Version.Major.ToString() == "6" && System.Environment.OSVersion.Version.Minor.ToString() == "1")
                                {
                                    string hisTimeZone = onlineAdaptorObj.HistorianTimeZone;
                                    string plantTimeZone = onlineAdaptorObj.PlantTimeZone;
                                    hisTimeZone = hisTimeZone.Replace("GMT", "UTC");
                                    plantTimeZone = plantTimeZone.Replace("GMT", "UTC");
                                    dummStartTime = Fenvevel.Utils.DateUtils.ConvertTime(startTime, hisTimeZone).ToString("MM/dd/yyyy HH:mm:ss");
                                    dummEndTime = Fenvevel.Utils.DateUtils.ConvertTime(endTime, hisTimeZone).ToString("MM/dd/yyyy HH:mm:ss");
                                }
                                else
                                {
                                    dummStartTime = Fenvevel.Utils.DateUtils.ConvertTime(startTime, onlineAdaptorObj.HistorianTimeZone).ToString("MM/dd/yyyy HH:mm:ss");
                                    dummEndTime = Fenvevel.Utils.DateUtils.ConvertTime(endTime, onlineAdaptorObj.HistorianTimeZone).ToString("MM/dd/yyyy HH:mm:ss");
                                }
                            }
                            else
                            {
                                dummStartTime = startTime;
                                dummEndTime = endTime;
                            }

                            // The pair is stored start first, so later entries with this connect
                            // id can reuse it.
                            List<string> startAndEndTimes = new List<string>();
                            startAndEndTimes.Add(dummStartTime);
                            startAndEndTimes.Add(dummEndTime);
                            connectIDAndStartEndTimes.Add(onlineAdaptorObj.ConnectID, startAndEndTimes);
                        }
                        else
                        {
                            // On version 6.1 the window is converted again for every entry whose
                            // historian and plant time zones differ, even when the connect id is
                            // already cached. Otherwise the cached pair is reused.
                            if (onlineAdaptorObj.HistorianTimeZone != onlineAdaptorObj.PlantTimeZone && System.Environment.OSVersion.Version.Major.ToString() == "6" && System.Environment.OSVersion.Version.Minor.ToString() == "1")
                            {
                                string hisTimeZone = onlineAdaptorObj.HistorianTimeZone;
                                string plantTimeZone = onlineAdaptorObj.PlantTimeZone;
                                hisTimeZone = hisTimeZone.Replace("GMT", "UTC");
                                plantTimeZone = plantTimeZone.Replace("GMT", "UTC");
                                dummStartTime = Fenvevel.Utils.DateUtils.ConvertTime(startTime, hisTimeZone).ToString("MM/dd/yyyy HH:mm:ss");
                                dummEndTime = Fenvevel.Utils.DateUtils.ConvertTime(endTime, hisTimeZone).ToString("MM/dd/yyyy HH:mm:ss");
                            }
                            else
                            {
                                dummStartTime = connectIDAndStartEndTimes[onlineAdaptorObj.ConnectID][0];
                                dummEndTime = connectIDAndStartEndTimes[onlineAdaptorObj.ConnectID][1];
                            }
                        }
                        // The adaptor's SourceType selects the tag source record that gives the
                        // assembly file and type name to load. Without that record no historian is
                        // used for this entry.
                        BELLATORHistTagSourceInfo onlineTagSourceInfoObj = BELLATORModel.ChildModel.TagSourceInfos.GetSourceInfoByID(onlineAdaptorObj.SourceType);
                        if (onlineTagSourceInfoObj != null)
                        {
                            #region historian connection code block
                            IHistorian histObj;
                            // A historian already loaded for this connect id is reused. The
                            // assembly is therefore loaded and initialized only when no entry
                            // exists for the connect id.
                            if (loadedOnLineHistorianAssemblies.ContainsKey(onlineAdaptorObj.ConnectID))
                            {
                                histObj = loadedOnLineHistorianAssemblies[onlineAdaptorObj.ConnectID];

                                // For SquareDAdapter, the first such entry in the run sets its
                                // adaptor's flag to true, pushes it to the historian as
                                // IsFirstRunCycle, then clears the adaptor flag. Later
                                // SquareDAdapter entries push the adaptor's current flag, which is
                                // false after the first entry for the same adaptor.
                                if (isFirstTimeRun && onlineTagSourceInfoObj.AssemblyName == "Valnoria.LightRidge.SquareDAdapter.dll")
                                {
                                    onlineAdaptorObj.IsFirstTimeRun = isFirstTimeRun;
                                    histObj.IsFirstRunCycle = onlineAdaptorObj.IsFirstTimeRun;
                                    isFirstTimeRun = false;
                                    onlineAdaptorObj.IsFirstTimeRun = isFirstTimeRun;
                                }
                                else if (onlineTagSourceInfoObj.AssemblyName == "Valnoria.LightRidge.SquareDAdapter.dll")
                                {
                                    histObj.IsFirstRunCycle = onlineAdaptorObj.IsFirstTimeRun;
                                }
                                else if (onlineTagSourceInfoObj.AssemblyName == "Valnoria.LightRidge.OvationAdaptor.dll")
                                {
                                    // OvationAdaptor tags are not fetched one by one. The entry is
                                    // set aside for the batch query after the loop, and continue
                                    // skips both the fetch and the enqueue. Such entries are
                                    // queued only if the batch returns their tag.
                                    ovationHistDataObj.Add(HistDataEntry);
                                    ovationConnectID = onlineAdaptorObj.ConnectID;
                                    continue;
                                }

                                if (histObj.Initialized && !(onlineTagSourceInfoObj.AssemblyName == "Valnoria.LightRidge.OvationAdaptor.dll"))
                                {
                                    try
                                    {
                                       
                                            // The lag changes only the queried end: the converted
                                            // end is parsed, GetLagSpan is added, and the result
                                            // is reformatted. For example an end of 10:00:00 with
                                            // a five-minute lag queries up to 10:05:00, while the
                                            // point's EndTime is later set from the unlagged
                                            // dummEndTime.
                                            DateTime dt = DateTime.Parse(dummEndTime, SymConverter.Culture);
                                            String newEndTime = "";

                                            dt = dt.Add(_runControlSet.GetLagSpan());
                                            newEndTime = dt.ToString("MM/dd/yyyy HH:mm:ss");


                                            // Method 3 : Passing measType to GetPoint
                                            pointObj = histObj.GetPoint(HistDataEntry.HistTag, dummStartTime, newEndTime, HistDataEntry.ServerID, HistDataEntry.MeasType, CurrentDataSetID,_currentRunMsg.RunType.ToString(),_runControlSet.DataWindowObj.DataWindowSize,_runControlSet.DataWindowObj.DataWindowUnits);
                                            
                                            Logger.LogMessage(" After application of lag 1 - :  End time : " + newEndTime + "   Start Time :  " + dummStartTime + "    HistTag: " + HistDataEntry.HistTag + "   dt: " + dt.ToString("MM/dd/yyyy HH:mm:ss") + "   Lagspan: " + _runControlSet.GetLagSpan());
                                            
                                        
                                        
                                    }
                                    catch (System.Exception ee)
                                    {
                                        // A failed fetch is logged and swallowed. pointObj stays
                                        // null, so the entry still gets placeholder values and is
                                        // queued.
                                        Logger.LogMessage(ee.Message);
                                    }
                                }
                            }
                            else
                            {
                                // When no historian is loaded yet, the adaptor assembly is loaded
                                // from the application's startup folder and its type is
                                // instantiated. If the type is not found or initialization fails,
                                // nothing is cached and the entry continues with a null point.
                                Assembly assembly = Assembly.LoadFrom(Application.StartupPath + "\\" + onlineTagSourceInfoObj.AssemblyName);
                                if (assembly.GetType(onlineTagSourceInfoObj.TypeName) != null)
                                {
                                    histObj = (IHistorian)System.Activator.CreateInstance(assembly.GetType(onlineTagSourceInfoObj.TypeName));
                                    histObj.Initailize(onlineAdaptorObj, Application.StartupPath);
                                    if (histObj.Initialized)
                                    {
                                        if (!this._app.LoadedOnLineHistorianAssemblies.ContainsKey(onlineAdaptorObj.ConnectID))
                                        {
                                            // Only an initialized historian is cached under the
                                            // connect id, and it replaces any entry already stored
                                            // there.
                                            this._app.LoadedOnLineHistorianAssemblies.Add(onlineAdaptorObj.ConnectID, histObj);
                                        }
                                        else
                                        {
                                            this._app.LoadedOnLineHistorianAssemblies[onlineAdaptorObj.ConnectID] = histObj;
                                        }

                                        // IsConnected is stored as the text TRUE, and the
                                        // adaptor's current first-run flag is handed to the new
                                        // historian.
                                        onlineAdaptorObj.IsConnected = "TRUE";
                                        histObj.IsFirstRunCycle = onlineAdaptorObj.IsFirstTimeRun;

                                        // A newly loaded OvationAdaptor historian is cached above
                                        // before its entry is set aside for the batch.
                                        if (onlineTagSourceInfoObj.AssemblyName == "Valnoria.LightRidge.OvationAdaptor.dll")
                                        {
                                            ovationHistDataObj.Add(HistDataEntry);
                                            continue;
                                        }

                                        try
                                        {
                                            
                                                // Same lag handling as for a reused historian.
                                                DateTime dt = DateTime.Parse(dummEndTime, SymConverter.Culture);
                                                String newEndTime = "";

                                                dt = dt.Add(_runControlSet.GetLagSpan());
                                                newEndTime = dt.ToString("MM/dd/yyyy HH:mm:ss");



                                                // Method 3 : Passing measType to GetPoint
                                                pointObj = histObj.GetPoint(HistDataEntry.HistTag, dummStartTime, newEndTime, HistDataEntry.ServerID, HistDataEntry.MeasType, CurrentDataSetID, _currentRunMsg.RunType.ToString(), _runControlSet.DataWindowObj.DataWindowSize, _runControlSet.DataWindowObj.DataWindowUnits);
                                                Logger.LogMessage(" After application of lag 2 - :  End time : " + newEndTime + "   Start Time :  " + dummStartTime + "    HistTag: " + HistDataEntry.HistTag + "   dt: " + dt.ToString("MM/dd/yyyy HH:mm:ss") + "   Lagspan: " + _runControlSet.GetLagSpan());
                                            
                                        }
                                        catch (System.Exception ee)
                                        {
                                            Logger.LogMessage(ee.Message);
                                        }
                                    }
                                }
                            }
                            #endregion
                        }
                    }
                }
                else
                {
                    // Offline runs read from the offline store using the plant window as given,
                    // with no time-zone conversion and no lag.
                    if (_runControlSet.DataSourceType == "Offline")
                    {
                        // If the offline historian is not loaded, pointObj stays null and the
                        // entry gets placeholder values.
                        if (_app.LoadedOffLineHistorianAssemblies.ContainsKey(_app.OFFLINE))
                        {
                            IHistorian histObj = _app.LoadedOffLineHistorianAssemblies[_app.OFFLINE];
                            pointObj = histObj.GetPoint(HistDataEntry.HistTag, startTime, endTime, HistDataEntry.ServerID, HistDataEntry.MeasType, CurrentDataSetID, _currentRunMsg.RunType.ToString(), _runControlSet.DataWindowObj.DataWindowSize, _runControlSet.DataWindowObj.DataWindowUnits);
                        }
                    }
                    else if (_runControlSet.DataSourceType == "PE-Advisor Online Plant Data")
                    {
                        // offlineHistorianObj is set only by the offline saved-set step or the
                        // offline manual-entry branch. When neither ran, it stays null and no
                        // point is fetched. The plant window is used without conversion, but the
                        // lag is added to the end.
                        if (offlineHistorianObj != null)
                        {
                            
                                 DateTime dt = DateTime.Parse(endTime, SymConverter.Culture);
                                 String newEndTime = ""  ;

                                dt = dt.Add(_runControlSet.GetLagSpan());
                                newEndTime = dt.ToString("MM/dd/yyyy HH:mm:ss");

                                // Method 3 : Passing measType to GetPoint
                                pointObj = offlineHistorianObj.GetPoint(HistDataEntry.HistTag, startTime, newEndTime, HistDataEntry.ServerID, HistDataEntry.MeasType, CurrentDataSetID,_currentRunMsg.RunType.ToString(), _runControlSet.DataWindowObj.DataWindowSize, _runControlSet.DataWindowObj.DataWindowUnits);
                                Logger.LogMessage(" After application of lag 3 - :  End time : " + newEndTime + "   Start Time :  " + dummStartTime + "    HistTag: " + HistDataEntry.HistTag + "   dt: " + dt.ToString("MM/dd/yyyy HH:mm:ss") + "   Lagspan: " + _runControlSet.GetLagSpan());
                        }
                    }

                    
                }

                #region compute and post data

                // Derived-point status is checked for every entry, fetched or not, but it affects
                // only the placeholder values used when no point came back.
                bool isDerivedPtr = false;
                isDerivedPtr = CheckForDerivedPoint(HistDataEntry);

                // Placeholder values are layered. Simulator values come first when enabled. A
                // matching manual entry then replaces them and stops further changes. Otherwise
                // derived or not-found markers overwrite them whenever the source type matches.
                if (pointObj == null)
                {
                    bool isFoundInResult = false;
                    pointObj = new LordaVexPoint();

                    if (_app.GetOptions().UseSimulator)
                    {
                        // Random.Next(100) yields 0 to 99, so each simulated value is a whole
                        // number in that range as text. SpotValue is left unset.
                        Random randomX = new Random();
                        
                        pointObj.StartOfPeriodValue = randomX.Next(100).ToString();
                        pointObj.EndOfPeriodValue = randomX.Next(100).ToString();
                        pointObj.AverageValueForPeriodEntered = randomX.Next(100).ToString();
                    }

                    if (manualPointsObj != null && manualPointsObj.Count > 0)
                    {
                        // The manual value is matched by HistTag, and its single InterfaceValue
                        // fills all four value fields.
                        BELLATORManualEntryHistorianDataSetData foundPointObj = manualPointsObj.GetManualEntryHistPointFromHistTag(HistDataEntry.HistTag);
                        if (foundPointObj != null)
                        {
                            pointObj.StartOfPeriodValue = foundPointObj.InterfaceValue;
                            pointObj.EndOfPeriodValue = foundPointObj.InterfaceValue;
                            pointObj.AverageValueForPeriodEntered = foundPointObj.InterfaceValue;
                            pointObj.SpotValue = foundPointObj.InterfaceValue;
                            isFoundInResult = true;
                        }

                    }

                    if (!isFoundInResult)
                    {
                        // A derived point gets the SID_DERIVE_POINT marker for its start and end
                        // values. Average and spot get the marker only when the run's source type
                        // equals the SID_ONLINE header string.
                        if (isDerivedPtr)
                        {
                            pointObj.StartOfPeriodValue = BELLATORHeaderText.GetHeaderString("SID_DERIVE_POINT");
                            pointObj.EndOfPeriodValue = BELLATORHeaderText.GetHeaderString("SID_DERIVE_POINT");
                            if (_runControlSet.DataSourceType == BELLATORHeaderText.GetHeaderString("SID_ONLINE"))
                            {
                                pointObj.AverageValueForPeriodEntered = BELLATORHeaderText.GetHeaderString("SID_DERIVE_POINT");
                                pointObj.SpotValue = BELLATORHeaderText.GetHeaderString("SID_DERIVE_POINT");
                            }
                        }

                        // Non-derived tags get the not-found marker that matches the run's source
                        // type: tuning, offline or online. If the source type equals none of the
                        // three header strings, the values stay as set above, or null.
                        if (_runControlSet.DataSourceType == BELLATORHeaderText.GetHeaderString("SID_TUNING") && isDerivedPtr == false)
                        {
                            pointObj.StartOfPeriodValue = BELLATORHeaderText.GetHeaderString("SID_TUNING_TAG_NOT_FOUND");
                            pointObj.EndOfPeriodValue = BELLATORHeaderText.GetHeaderString("SID_TUNING_TAG_NOT_FOUND");
                            pointObj.SpotValue = BELLATORHeaderText.GetHeaderString("SID_TUNING_TAG_NOT_FOUND");
                            pointObj.AverageValueForPeriodEntered = BELLATORHeaderText.GetHeaderString("SID_TUNING_TAG_NOT_FOUND");
                        }

                        if (_runControlSet.DataSourceType == BELLATORHeaderText.GetHeaderString("SID_OFFLINE") && isDerivedPtr == false)
                        {
                            pointObj.StartOfPeriodValue = BELLATORHeaderText.GetHeaderString("SID_OFFLINE_TAG_NOT_FOUND");
                            pointObj.EndOfPeriodValue = BELLATORHeaderText.GetHeaderString("SID_OFFLINE_TAG_NOT_FOUND");
                            pointObj.SpotValue = BELLATORHeaderText.GetHeaderString("SID_OFFLINE_TAG_NOT_FOUND");
                            pointObj.AverageValueForPeriodEntered = BELLATORHeaderText.GetHeaderString("SID_OFFLINE_TAG_NOT_FOUND");
                        }

                        if (_runControlSet.DataSourceType == BELLATORHeaderText.GetHeaderString("SID_ONLINE") && isDerivedPtr == false)
                        {
                            pointObj.StartOfPeriodValue = BELLATORHeaderText.GetHeaderString("SID_ONLINE_TAG_NOT_FOUND");
                            pointObj.EndOfPeriodValue = BELLATORHeaderText.GetHeaderString("SID_ONLINE_TAG_NOT_FOUND");
                            pointObj.SpotValue = BELLATORHeaderText.GetHeaderString("SID_ONLINE_TAG_NOT_FOUND");
                            pointObj.AverageValueForPeriodEntered = BELLATORHeaderText.GetHeaderString("SID_ONLINE_TAG_NOT_FOUND");
                        }
                    }
                }
                else
                {
                    // For a fetched point, each null value becomes an empty string, so later steps
                    // receive text. Values the historian did return are kept.
                    if (pointObj.SpotValue == null)
                    {
                        pointObj.SpotValue = "";
                    }
                    if (pointObj.EndOfPeriodValue == null)
                    {
                        pointObj.EndOfPeriodValue = "";
                    }
                    if (pointObj.AverageValueForPeriodEntered == null)
                    {
                        pointObj.AverageValueForPeriodEntered = "";
                    }
                    if (pointObj.StartOfPeriodValue == null)
                    {
                        pointObj.StartOfPeriodValue = "";
                    }
                }

                // For any MeasType other than N, the point's window is overwritten with the
                // converted window when one exists, else with the raw plant window. The unlagged
                // end is used, so a lagged query still reports the requested end.
                if (HistDataEntry.MeasType != "N")
                {
                    // dummStartTime keeps its last value across entries. An entry that computed no
                    // window of its own takes the one set by the most recent adaptor entry, and
                    // falls back to the raw window only while none has been set.
                    if (dummStartTime != "" && dummStartTime != null)
                    {
                        pointObj.StartTime = dummStartTime;
                    }
                    else
                    {
                        pointObj.StartTime = startTime;
                    }

                    if (dummEndTime != "" && dummEndTime != null)
                    {
                        pointObj.EndTime = dummEndTime;
                    }
                    else
                    {
                        pointObj.EndTime = endTime;
                    }
                }
                else
                {
                    // For MeasType N the times the historian returned are kept, and only missing
                    // ones are filled, with the same preference.
                    if (pointObj.StartTime == null)
                    {
                        if (dummStartTime != null && dummStartTime != "")
                        {
                            pointObj.StartTime = dummStartTime;
                        }
                        else
                        {
                            pointObj.StartTime = startTime;
                        }
                    }

                    if (pointObj.EndTime == null)
                    {
                        if (dummEndTime != null && dummEndTime != "")
                        {
                            pointObj.EndTime = dummEndTime;
                        }
                        else
                        {
                            pointObj.EndTime = endTime;
                        }
                    }
                }
                // Each tag and its point are paired and queued for computation.
                // IternalRaiseReceivedPoint is then called with the point's final window.
                RunQueue rq = new RunQueue();
                rq.histData = HistDataEntry;
                rq.histPoint = pointObj;
                _runQueue.Enqueue(rq);
                IternalRaiseReceivedPoint(HistDataEntry, pointObj.StartTime, pointObj.EndTime);
                

                #endregion
            }

            // Created up front so the cleanup at the end has an object to clear even when no batch
            // runs.
            LordaVexPoints ovationHistPointsObj = new LordaVexPoints();

            // The batch step runs only for online source types, and only when an OvationAdaptor
            // entry was seen on an already-loaded historian, since that is what sets
            // ovationConnectID.
            if (_runControlSet.DataSourceType != "Offline" && _runControlSet.DataSourceType != "PE-Advisor Online Plant Data")
            {
                if (ovationConnectID != null && ovationConnectID != "")
                {
                    // All set-aside entries are queried through the one historian under
                    // ovationConnectID, using that connect id's cached window with the lag added
                    // to the end.
                    IHistorian histObj = loadedOnLineHistorianAssemblies[ovationConnectID];
                    counter = 1; //to iterate till 330 tags
                    String tagNameString = "";
                    dummStartTime = connectIDAndStartEndTimes[ovationConnectID][0];
                    dummEndTime = connectIDAndStartEndTimes[ovationConnectID][1];

                    DateTime dt = DateTime.Parse(dummEndTime, SymConverter.Culture);
                    String newEndTime = "";

                    dt = dt.Add(_runControlSet.GetLagSpan());
                    newEndTime = dt.ToString("MM/dd/yyyy HH:mm:ss");

                    // Tags are joined as a quoted, comma-separated list. counter starts at 1 and
                    // rises with each tag appended, so a batch holds 329 tags. The 330th entry
                    // triggers the query and starts the next list with counter 2. For 700 tags,
                    // 329 are queried when tag 330 arrives, 329 more (330 to 658) when tag 659
                    // arrives, and the last 42 after the loop.
                    foreach (BELLATORHistData HistDataEntry in ovationHistDataObj)
                    {
                        if (counter < 330)
                        {
                            if (counter == 1)
                            {
                                counter++;
                                tagNameString = "'" + HistDataEntry.HistTag + "'" + ",";
                            }
                            else
                            {
                                counter++;
                                tagNameString = tagNameString + "'" + HistDataEntry.HistTag + "'" + ",";
                            }
                        }
                        else if (counter == 330)
                        {

                            Logger.LogMessage(" When the counter is 330 ");
                            counter = 1;
                            // The trailing comma is removed before the list goes to GetPoints.
                            tagNameString = tagNameString.Substring(0, tagNameString.Length - 1);

                            // If the historian is not initialized, the batch is dropped without a
                            // query and its tags are not queued.
                            if (histObj.Initialized)
                            {
                                try
                                {
                                    
                                    ovationHistPointsObj = histObj.GetPoints(tagNameString, dummStartTime, newEndTime, null, null, CurrentDataSetID, _currentRunMsg.RunType.ToString(), _runControlSet.DataWindowObj.DataWindowSize, _runControlSet.DataWindowObj.DataWindowUnits);
                                    Logger.LogMessage(" After application of lag 4 - :  End time : " + newEndTime + "   Start Time :  " + dummStartTime + "    QueryString: " + tagNameString + "   dt: " + dt.ToString("MM/dd/yyyy HH:mm:ss") + "   Lagspan: " + _runControlSet.GetLagSpan());
                                }
                                catch (System.Exception ee)
                                {
                                    // On a failed batch query the result is set to null, so none
                                    // of that batch's tags are queued.
                                    Logger.LogMessage(ee.Message);
                                    ovationHistPointsObj = null;
                                }

                                if (ovationHistPointsObj != null)
                                {
                                    int dummySetCounter = 1;
                                    foreach (LordaVexPoint currPointObj in ovationHistPointsObj)
                                    {
                                        dummySetCounter++;
                                        // Quotes are stripped from the returned HistTag so it can
                                        // be matched against the model. Points whose tag matches
                                        // no model entry are ignored.
                                        currPointObj.HistTag = currPointObj.HistTag.Replace("'", "");
                                        BELLATORHistData currHistDataObj = BELLATORModel.HistDatas.GetHistDataFromHistTag(currPointObj.HistTag);

                                        if (currHistDataObj != null)
                                        {
                                            // Batch points keep any times the historian returned.
                                            // Only missing ones are filled, preferring the cached
                                            // converted window over the raw plant window.
                                            if (currPointObj.StartTime == null)
                                            {
                                                if (dummStartTime != null && dummStartTime != "")
                                                {
                                                    currPointObj.StartTime = dummStartTime;
                                                }
                                                else
                                                {
                                                    currPointObj.StartTime = startTime;
                                                }
                                            }

                                            if (currPointObj.EndTime == null)
                                            {
                                                if (dummEndTime != null && dummEndTime != "")
                                                {
                                                    currPointObj.EndTime = dummEndTime;
                                                }
                                                else
                                                {
                                                    currPointObj.EndTime = endTime;
                                                }
                                            }

                                            RunQueue rq = new RunQueue();
                                            rq.histData = currHistDataObj;
                                            rq.histPoint = currPointObj;
                                            _runQueue.Enqueue(rq);
                                            IternalRaiseReceivedPoint(currHistDataObj, currPointObj.StartTime, currPointObj.EndTime);
                                        }

                                    }
                                }

                            }

                            // the current tag starts the next batch
                            counter = 2;
                            // counter 2 records that one tag is already in the new list.
                            tagNameString = "'" + HistDataEntry.HistTag + "'" + ",";
                        }
                    }
                    // Tags left after the loop form a final, shorter batch. counter above 1 means
                    // at least one tag is waiting.
                    if (counter > 1)//temp counter
                    {
                        counter = 1;
                        tagNameString = tagNameString.Substring(0, tagNameString.Length - 1);
                        Logger.LogMessage(" When the tempcounter is >1 ");
                        //fetch and compute remaining points in if condition if temp counter is greater than 1
                        newEndTime = dt.ToString("MM/dd/yyyy HH:mm:ss");

                        // The raw start is used only when the cached window strings are empty. The
                        // end is the lagged value either way.
                        if (dummStartTime != null && dummStartTime != "" && dummEndTime != null && dummEndTime != "")
                        {
                            ovationHistPointsObj = histObj.GetPoints(tagNameString, dummStartTime, newEndTime, null, null, CurrentDataSetID, _currentRunMsg.RunType.ToString(), _runControlSet.DataWindowObj.DataWindowSize, _runControlSet.DataWindowObj.DataWindowUnits);
                            Logger.LogMessage(" After application of lag 5 - :  End time : " + newEndTime + "   Start Time :  " + dummStartTime + "    QueryString: " + tagNameString + "   dt: " + dt.ToString("MM/dd/yyyy HH:mm:ss") + "   Lagspan: " + _runControlSet.GetLagSpan());
                        }
                        else
                        {
                            ovationHistPointsObj = histObj.GetPoints(tagNameString, startTime, newEndTime, null, null, CurrentDataSetID, _currentRunMsg.RunType.ToString(), _runControlSet.DataWindowObj.DataWindowSize, _runControlSet.DataWindowObj.DataWindowUnits);
                            Logger.LogMessage(" After application of lag 6 - :  End time : " + newEndTime + "   Start Time :  " + dummStartTime + "    QueryString: " + tagNameString + "   dt: " + dt.ToString("MM/dd/yyyy HH:mm:ss") + "   Lagspan: " + _runControlSet.GetLagSpan());
                        }

                        if (ovationHistPointsObj != null)
                        {
                            foreach (LordaVexPoint currPointObj in ovationHistPointsObj)
                            {

                                // Results of the final batch are matched, filled and queued the
                                // same way as for full batches.
                                currPointObj.HistTag = currPointObj.HistTag.Replace("'", "");
                                BELLATORHistData currHistDataObj = BELLATORModel.HistDatas.GetHistDataFromHistTag(currPointObj.HistTag);

                                if (currHistDataObj != null)
                                {
                                    if (currPointObj.StartTime == null)
                                    {
                                        if (dummStartTime != null && dummStartTime != "")
                                        {
                                            currPointObj.StartTime = dummStartTime;
                                        }
                                        else
                                        {
                                            currPointObj.StartTime = startTime;
                                        }
                                    }

                                    if (currPointObj.EndTime == null)
                                    {
                                        if (dummEndTime != null && dummEndTime != "")
                                        {
                                            currPointObj.EndTime = dummEndTime;
                                        }
                                        else
                                        {
                                            currPointObj.EndTime = endTime;
                                        }
                                    }

                                    RunQueue rq = new RunQueue();
                                    rq.histData = currHistDataObj;
                                    rq.histPoint = currPointObj;
                                    _runQueue.Enqueue(rq);
                                    IternalRaiseReceivedPoint(currHistDataObj, currPointObj.StartTime, currPointObj.EndTime);
                                    
                                }
                            }
                        }
                    }
                }
            }
            // Every online historian in the app's dictionary has its connection closed after the
            // run, including ones loaded by earlier runs and reused here.
            foreach (IHistorian histObj in _app.LoadedOnLineHistorianAssemblies.Values)
            {
                histObj.CloseConnection();
            }
            
            // Both Ovation collections are cleared and released, and a full garbage collection is
            // forced before returning.
            if (ovationHistDataObj != null)
            {
                ovationHistDataObj.Clear();
                ovationHistDataObj = null;
            }
            
            if (ovationHistPointsObj != null)
            {
                ovationHistPointsObj.Clear();
                ovationHistPointsObj = null;
            }
            System.GC.Collect();
        }

#endregion
    }

}
