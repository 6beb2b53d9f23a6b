/*
 * Connects the program to its data historians, checks that a run's data source is ready and starts
 * runs in the background. Initialize takes the shared application object from the AppDomain and
 * creates the tuning and offline historians from the active database options. It adds those
 * historians, along with online historians loaded by reflection, to the application's historian
 * tables. CheckRunSettrings looks up the historian a run control set needs in those same tables
 * and initialized flags. Run depends on _app, which only Initialize assigns, so Initialize has to
 * run first.
 */
using System;
using System.Windows.Forms;
using Valnoria.LightRidge.HistorianConnect;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.Options;
using Valnoria.LightRidge.Runcontrol;
using Valnoria.Utils.MessageDispatcher;
using Valnoria.Utils.HeaderDispatcher;
using Valnoria.BusinessObjects;
using System.Collections;
using Valnoria.Globals.Enums;
using Valnoria.Utils;
using Valnoria.Utils.MessageLogger;
using Valnoria.LightRidge.ExecutionEngine;

namespace Valnoria.LightRidge.PEAdvisor
{
	public partial class RunController
	{
		private System.Windows.Forms.Timer _timer;
        #region Variable declaration

        private Queue _runQueue = new Queue();
        private string _runSetID = string.Empty;
        private string _currentTunningDB;
        private Queue _pollerQueue = new Queue();
        private BELLATORApp _app;
        private Hashtable _historianConnections;
        private OnLineHistorian _onLineHistorian;
        private OffLineHistorian _offLineHistorian;
        private TuningHistorian _tuningHistorian;
        private int _activeHistorianIndex;
        private Valnoria.LightRidge.Options.BELLATOROptions _bellatorOptions;
        private string _currentDatasetID;
        private LordaVexPoints _currentDataset;
        /// <summary>
        /// Thread-pool timer that Initialize sets to call poller_Tick every 100 ms with no initial
        /// delay, so its callbacks run off the UI thread.
        /// </summary>
        private System.Threading.Timer _poller;
        /// <summary>
        /// Built once, on the first call to Run, and reused by every later BeginInvoke.
        /// </summary>
        private ThreadRun del;
        private Valnoria.LightRidge.Runcontrol.RunControlSet _runControlSet;
        private string _erroMessage;
        private string _runID = null;
        private string _runTrendID = null;
        //hashtable for run set(for historical)
        private Hashtable htSiteCompPropValues = new Hashtable();
        private BELLATORHistSavedSet _savedSet;
        private BELLATORHistSavedSet _savedSetForOffline;
        private bool _bRunID=false;
        private LordaVexPoints _savedPoints;
        private LordaVexPoints _savedPointsForOffline;
        private BELLATORFormulas _bellatorFormulas;
        private BELLATORFormulaParams _bellatorFormulaParams;
  
        /// <summary>
        /// Seeded with the fixed value 1, so each program run produces the same sequence of
        /// numbers.
        /// </summary>
        System.Random _tuningRandomCounter=new System.Random(1);
        private int _tuningRunCounter;
        private int _tuningRandomIndex;
        private BELLATORHistSavedSets _bellatorSavedSets=null;
  
        System.Random _offlineRandomCounter=new System.Random(1);
        private int _offlineRunCounter;
        private int _offlineRandomIndex;
        private BELLATORLogin _bellatorLogin;
        private RunMessage _currentRunMsg;
        private bool _goodToComplete=false;
        private bool _runStarted=false;
        private bool _getPointsInProgress=false;
        private bool _processingPoint=false;
        private bool _inUIThread=false;
        private bool _stopRunSequence=false;
        private string _currentStartTime="";
        private string _currentEndTime="";
        System.Threading.Mutex _mutex=new System.Threading.Mutex();
        public string currentStartTime="";
        public string currentEndTime="";
        private EventHandler CurrentTunningDBChangedDel;

        private SubscriberUpdater _subs=new SubscriberUpdater();
  
  
        private bool _isSetAlreadyPresent=false;
        private bool _isSetAlreadyPresentForOffline=false;
  
        private ArrayList _arrOldHistTags =null;
        private ArrayList _arrOldHistTagsForOffline =null;
  
        private Logger _histWriteLog =new Logger();
  
        string _strRuntType ="";
        int _runningScriptCounter =0;
  
        private bool allowEvents=true;

        private EventHandler CurrentRunStartedDel;
        private ReceivedPointDataDel PointReceivedDel;
        private RunStartedDel RunStartedDel;
        private GiveFeedbackDel GiveFeedbackDel;
        private EventHandler TrendRunStartedDel;
        private TrendPointRecievedDel TrendPointRecievedDel;

        private bool _pauseFlag=false;
  
        private bool _pauseFlag1=false;

        #endregion

        #region Constructors
        public RunController()
		{
		}
		#endregion Constructors

        //initailization of historical apps begins
        #region Initialize

		public bool Initialize()
		{
			// Becomes true only after every registration step below finishes without throwing.
			bool isInit=false;
			try
			{
				// The as-cast returns null if the "AppObject" slot is empty or holds another type;
				// _app.GetOptions then throws, and the catch block returns false.
				_app=AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
				
				Valnoria.LightRidge.Options.DBOptions.DBInfo tunningDBInfo,tunningDBInfoOff;
				_offLineHistorian=new OffLineHistorian();
				_tuningHistorian=new TuningHistorian();
				_timer  = new System.Windows.Forms.Timer();
				_timer.Enabled = true;
				_timer.Interval = 250;
				// Due time 0 means the first poller_Tick can fire at once, even before the rest of
				// Initialize has finished.
				_poller = new System.Threading.Timer(new System.Threading.TimerCallback (poller_Tick), null, 0,100);
				_bellatorOptions=_app.GetOptions();
				tunningDBInfo=_bellatorOptions.TuningConnectionObj.GetActiveTuningDBInfo();
				
				// With no active tuning database the tuning historian stays uninitialized, so it
				// is not registered below and a tuning run fails CheckRunSettrings.
				if(tunningDBInfo!=null)
				{
					CurrentTunningDB =tunningDBInfo.DatabaseName;
					_tuningHistorian.Initialize(tunningDBInfo);
				}
				tunningDBInfoOff=_bellatorOptions.OfflineConnectionObj.GetActiveOfflineDBInfo();
				if(tunningDBInfoOff!=null)
					_offLineHistorian.Initialize(tunningDBInfoOff);
				
				if(_tuningHistorian.Initialized)
				{
					// Removing the key before Add prevents a duplicate-key failure, so calling
					// Initialize again replaces the previously registered historian.
					if(_app.LoadedOffLineHistorianAssemblies.ContainsKey(_app.TUNNING))
					{
						_app.LoadedOffLineHistorianAssemblies.Remove(_app.TUNNING);
					}
					_app.LoadedOffLineHistorianAssemblies.Add(_app.TUNNING,_tuningHistorian);
				}
				
				if(_offLineHistorian.Initialized)
				{
					if(_app.LoadedOffLineHistorianAssemblies.ContainsKey(_app.OFFLINE))
					{
						_app.LoadedOffLineHistorianAssemblies.Remove(_app.OFFLINE);
					}
					_app.LoadedOffLineHistorianAssemblies.Add(_app.OFFLINE,_offLineHistorian);
				}
				// Every online adaptor connection is matched to its tag source info by SourceType,
				// and connections with no matching info are skipped.
				foreach(BELLATOROnlineAdaptorConnection onlineConn in BELLATORModel.ChildModel.OnlineAdaptorConnections)
				{
					BELLATORHistTagSourceInfo info=BELLATORModel.ChildModel.TagSourceInfos.GetSourceInfoByID(onlineConn.SourceType);
					if(info!=null)
					{
						// For example, assembly name "X.dll" resolves to the startup folder
						// followed by "\X.dll".
						string location=Application.StartupPath+"\\"+info.AssemblyName;
						System.Reflection.Assembly assem = System.Reflection.Assembly.LoadFrom(location);
						// If the assembly does not contain the named type, no historian is created
						// and the connection's IsConnected keeps its previous value.
						if(assem.GetType(info.TypeName)!=null)
						{
							Valnoria.LightRidge.HistorianConnect.IHistorian ihistorian=(Valnoria.LightRidge.HistorianConnect.IHistorian)(Activator.CreateInstance(assem.GetType(info.TypeName)));
							ihistorian.Initailize(onlineConn,Application.StartupPath);
							ihistorian.UseSimulator=onlineConn.UseSimulator;
							// Only the first historian for each ConnectID is stored. A later
							// duplicate is still initialized and still sets IsConnected from its
							// own state.
							if(!_app.LoadedOnLineHistorianAssemblies.ContainsKey(onlineConn.ConnectID))
							{
								_app.LoadedOnLineHistorianAssemblies.Add(onlineConn.ConnectID,ihistorian);
							}
							// IsConnected holds the strings "TRUE" and "FALSE", not a bool.
							if(ihistorian.Initialized)
								onlineConn.IsConnected="TRUE";
							else
								onlineConn.IsConnected="FALSE";
						}
					}
				}
				isInit=true;
				return isInit;
				
			}
			catch(Exception ex)
			{
				// Any failure, including an assembly that cannot be loaded, is logged as FATAL.
				// Registrations made before the failure are kept.
				string str=ex.Message;
				isInit=false;
				Logger.LogMessage(typeof(RunController),"Initialize :" + ex.Message,Logger.Level.FATAL);
				return isInit;
			}
		}
		#endregion initialize end here
		
        //Run for historical apps           
        
		public bool Run(string startTime,string endTime)
		{
            Logger.LogMessage(" Before Pre Extraction Calculation  ", Logger.Level.INFO);
             InitiatePreExtractionDel initiatePreExtractionDel = new InitiatePreExtractionDel(InitiatePreExtraction);
            Logger.LogMessage(" After Pre Extraction Calculation  ", Logger.Level.INFO);
            // Control.Invoke runs InitiatePreExtraction on the main frame's UI thread and blocks
            // Run until it returns.
            _app.MainFrame.Invoke(initiatePreExtractionDel);
          

            if (del == null)
            {
                del = new ThreadRun(this.internalRun);
            }
            // internalRun runs asynchronously through the delegate's BeginInvoke, with del passed
            // as the async state for RunCallBack. Run returns true without waiting for the
            // outcome.
            IAsyncResult result = del.BeginInvoke(startTime, endTime, new AsyncCallback(RunCallBack),del);
            return true;
		}

        /// <summary>
        /// Writes a run record only when RecordValues is set, and overwrites _runID with a fresh
        /// GUID on each call. For example, start "08:00" and end "09:00" give the name "RunSet
        /// 08:00  09:00", with two spaces between the times.
        /// </summary>
        private void RecordRunActivity(string startTime,string endTime)
        {
            if(_runControlSet.RecordValues)
            {
                _runID=Guid.NewGuid().ToString();
                BELLATORRunRecord record=new BELLATORRunRecord();
                record.RunName="RunSet "+startTime+"  "+endTime;
                record.StartTime=startTime;
                record.EndTime=endTime;
                record.RunID=_runID;
                record.UserID=_app.LoggedUser;
                record.TimeID=DateTime.Now.ToString();
                record.RunSetID=_runSetID;
                record.ObjectState=DBOperation.Insert;
                this._app.RecordingValuesManagerObj.CommitObject(record);
            }
        }


        /// <summary>
        /// Works like RecordRunActivity but depends on the trending toggle and stores its ID in
        /// _runTrendID, so one time window can get two records with different IDs.
        /// </summary>
        private void RecordRunActivityForTrending(string startTime, string endTime)
        {
            if (_app.ToggleTrending)
            {
                _runTrendID = Guid.NewGuid().ToString();
                BELLATORRunRecord record = new BELLATORRunRecord();
                record.RunName = "RunSet " + startTime + "  " + endTime;
                record.StartTime = startTime;
                record.EndTime = endTime;
                record.RunID = _runTrendID;
                record.UserID = _app.LoggedUser;
                record.TimeID = DateTime.Now.ToString();
                record.RunSetID = _runSetID;
                record.ObjectState = DBOperation.Insert;
                this._app.RecordingValuesManagerObj.CommitObject(record);
            }
        }


		/// <summary>
		/// Logs out only the online historians. The tuning and offline historians are left as they
		/// are, and the method returns true unless a Logout throws.
		/// </summary>
		public bool Terminate()
		{
			foreach(IHistorian historian in this._app.LoadedOnLineHistorianAssemblies.Values)
			{
				historian.Logout();
			}
			return true;
		}
		
		#region CurrentTunningDBChanged
		private EventHandler CurrentTunningDBChangedEve;
		/// <summary>
		/// Synchronized accessors lock on the instance, so adding and removing handlers share one
		/// monitor with the lock(this) in InUIThread.
		/// </summary>
		public  event EventHandler CurrentTunningDBChanged
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add 
			{
				CurrentTunningDBChangedEve+=value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				CurrentTunningDBChangedEve-=value;
			}
		}
		#endregion CurrentTunningDBChanged
		
		#region Accessors
		/// <summary>
		/// The setter raises CurrentTunningDBChanged on every assignment, even when the value is
		/// unchanged, with the database name string as sender and null event args.
		/// </summary>
		public string CurrentTunningDB
		{
			get
			{
				return _currentTunningDB;
			}
			set
			{
				_currentTunningDB =value;
				if(CurrentTunningDBChangedEve!=null)
				{
					CurrentTunningDBChangedEve(_currentTunningDB, null);
				}
			}
		}

		public Hashtable HistorianConnections
		{
			get
			{
				return _historianConnections;
			}
		}

		public int ActiveHistorianIndex
		{
			get
			{
				return _activeHistorianIndex;
			}
			set
			{
				_activeHistorianIndex=value;
			}
		}

		public string CurrentDataSetID
		{
			get
			{
				return _currentDatasetID;
			}
			set
			{
				_currentDatasetID = value;
			}
		}

		public LordaVexPoints CurrentDataSet
		{
			get
			{
				return _currentDataset;
			}
			set
			{
				_currentDataset = value;
			}

		}

		public string ErroMessage
		{
			get
			{
				return _erroMessage;
			}
			set
			{
				_erroMessage=value;
			}
		}

		/// <summary>
		/// Locks on the instance so threads such as the poller's read and write the flag under the
		/// same monitor.
		/// </summary>
		public bool InUIThread
		{
			get
			{
				lock(this)
				{
					return _inUIThread;
				}
			}
			set
			{
				lock(this)
				{
					_inUIThread=value;
				}
			}
		}

        public bool InPauseState
        {
            get
            {
                return this._pauseFlag;
            }
        }
		#endregion Accessors

        #region Check RunSetting

        /// <summary>
        /// Compares the set's DataSourceType, upper-cased, with the upper-cased localized header
        /// strings, then checks that the matching historian is ready. It shows a message box and
        /// returns false when the check fails. A null DataSourceType throws, which the catch block
        /// turns into false.
        /// </summary>
        public bool CheckRunSettrings(Valnoria.LightRidge.Runcontrol.RunControlSet runControlSet)
		{
			try
			{
				if(runControlSet!=null)
				{
					if(runControlSet.DataSourceType.ToUpper()==BELLATORHeaderText.GetHeaderString("SID_TUNING").ToUpper())
					{
						if(!_tuningHistorian.Initialized)
						{
							BELLATORMessagBox.ShowMessage(_app.MainFrame,"SID_MISSING_TUNING", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
							return false;
						}
						return true;
					}
					else if(runControlSet.DataSourceType.ToUpper()==BELLATORHeaderText.GetHeaderString("SID_ONLINE").ToUpper())
					{
						// If no online historians are loaded, the user is asked whether to
						// continue, and choosing Yes lets the run go ahead with no online
						// historian.
						if(_app.LoadedOnLineHistorianAssemblies.Count==0)
						{
							DialogResult result=Valnoria.Utils.MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_MISSING_ONLINE","SID_LABEL",MessageBoxButtons.YesNo,MessageBoxIcon.Asterisk);
							if(result==DialogResult.No)
							{
								return false;
							}
							return true;
						}
						else
						{
							// SaveDataSets is checked before SaveToOfflineHistorian, so when both
							// are set only the tuning historian is checked and its exclusions
							// cleared.
							if(runControlSet.SaveDataSets)
							{
								if(!_tuningHistorian.Initialized)
								{
									BELLATORMessagBox.ShowMessage("SID_MISSING_TUNING_FOR_SAVED_SETS", "SID_LABEL", MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
									return false;
								}
								// Empties the tuning historian's excluded data set IDs so the new
								// run starts with none excluded.
								this._tuningHistorian.ExcludeDataSetIDs.Clear();
								return true;
							}
							else if(runControlSet.SaveToOfflineHistorian)
							{
								if(!_offLineHistorian.Initialized)
								{
									BELLATORMessagBox.ShowMessage("SID_MISSING_TUNING_FOR_SAVED_SETS", "SID_LABEL", MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
									return false;
								}
								this._offLineHistorian.ExcludeDataSetIDs.Clear();
								return true;
							}

							return true;
						}
					}
					else if(runControlSet.DataSourceType.ToUpper()==BELLATORHeaderText.GetHeaderString("SID_OFFLINE").ToUpper() || runControlSet.DataSourceType.ToUpper()==BELLATORHeaderText.GetHeaderString("SID_OFFLINE_FEEDBACK_ONLINE").ToUpper())
					{
						if(!_offLineHistorian.Initialized)
						{
							BELLATORMessagBox.ShowMessage("SID_MISSING_OFFLINE", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
							return false;
						}
						return true;
					}
					else
					{
						// Any data source type that matches none of the header strings is
						// rejected.
						BELLATORMessagBox.ShowMessage("SID_INVALID_RUN_CONTROL_DATASOURCE", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						return false;
					}
				}
				else
				{
					BELLATORMessagBox.ShowMessage("SID_INVALID_RUN_CONTROL_SET", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					return false;
				}
			}
			catch(Exception exp)
			{
				// Any exception is shown in a plain message box and reported as a failed check.
				MessageBox.Show(exp.Message);
				return false;
			}
		}
		#endregion Check RunSetting

    } // end of RunController class
} // end of namespace Valnoria.LightRidge.PEAdvisor
