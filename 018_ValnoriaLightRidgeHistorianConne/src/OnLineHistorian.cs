/*
 * Implements IHistorian for the online historian by wrapping an ILordaVex adapter. The adapter is
 * either instantiated in-process from PIAdapter.dll or reached as a .NET Remoting proxy over TCP,
 * and a simulator mode uses random numbers instead. An Initialize overload or Initailize must run
 * first: they fill HistorianConnectionObj, create the adapter and set Initialized and
 * UseSimulator. GetPoint then reads start, end, spot and a data-type-dependent calculated value
 * for one tag and window. SetPoint writes a single value back, Connect and GetCreationDateTime
 * pass through to the adapter, and Logout terminates it. All of these share _piAdapter and
 * _useSimulator, which only the initialization methods or the UseSimulator setter change.
 */
using LordaVex;

using System;
using System.Collections;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Serialization.Formatters;
using System.Collections.Specialized;
using System.Text;

using Valnoria.LightRidge.BusinessObjects;
using Valnoria.Database;

using Valnoria.LightRidge.Options;
using DBOptions = Valnoria.LightRidge.Options.DBOptions;
using Valnoria.BusinessObjects;

namespace Valnoria.LightRidge.HistorianConnect
{
	public class OnLineHistorian: IHistorian
	{
		/// <summary>
		/// File name searched for in the application folder when the adapter is local; the path is
		/// built as folder plus a backslash plus this name.
		/// </summary>
		public const string PI_ADAPTER_DLL = "PIAdapter.dll";
		/// <summary>
		/// Full interface name passed to Type.GetInterface to pick the adapter class out of the
		/// loaded assembly.
		/// </summary>
		public const string I_BELLATOR_HISTORIAN = "LordaVex.ILordaVex";
		/// <summary>
		/// All real reads and writes go through this reference; it stays null in simulator mode or
		/// when setup fails. GetPoint, Connect, SetPoint and Logout check it for null before use.
		/// </summary>
		private ILordaVex _piAdapter;
		private bool _initialized ;
		private bool _useSimulator;
		private string _appPath;
		private DBManager _dbManager;
		private bool _isFirstTime = false;
		/// <summary>
		/// Connection settings read by the parameterless Initialize; they must be set before it
		/// runs, since its first line dereferences them.
		/// </summary>
		private Valnoria.LightRidge.BusinessObjects.LordaVexConnection _ohSettings = null;
		/// <summary>
		/// Created once with the object and never replaced, so the list handed out by
		/// ExcludeDataSetIDs is always this same instance.
		/// </summary>
		private System.Collections.ArrayList _excludeDataSetIDs  = new System.Collections.ArrayList();
		
		public OnLineHistorian()
		{
		}

		#region IHistorian Members

		public void Login(string username, string password)
		{
		}
		#endregion


		public void BackFill(IHistorian onLineHistorian, AsyncCallback callback) 
		{ 
		}

		public System.Collections.ArrayList ExcludeDataSetIDs
		{
			get {return _excludeDataSetIDs;}
		}
		/// <summary>
		/// Shared setup used by the other Initialize overloads. Simulator mode needs no adapter and
		/// marks the historian initialized at once; otherwise IsLocal decides between loading the
		/// adapter assembly in-process and building a remoting proxy.
		/// </summary>
		public void Initialize()
		{
            // Decided from the connection settings, not from the UseSimulator property, so a value
            // set there earlier is overwritten.
            if (HistorianConnectionObj.UseSimulator == false)
            {
                _useSimulator = false;
                // IsLocal alone decides; anything not local is treated as remote.
                if (HistorianConnectionObj.IsLocal == true)
                {
                    // _appPath is set only by Initialize(appPath, dbManagerObj), so this branch
                    // relies on that overload having run.
                    Assembly piAdapterAssembly = Assembly.LoadFrom(_appPath + @"\" + PI_ADAPTER_DLL);
                    Type[] types = piAdapterAssembly.GetTypes();
                    // The loop doesn't stop at the first match: if several classes implement the
                    // interface, the last one found is kept.
                    for (int i = 0; i < types.Length; i++)
                    {
                        Type type = types[i];
                        if (type.IsClass)
                        {
                            if (type.GetInterface(I_BELLATOR_HISTORIAN) == null) continue;
                            _piAdapter = Activator.CreateInstance(type) as ILordaVex;
                        }
                    }
                    // Unlike the remote branch, a local load that finds no adapter throws instead
                    // of just leaving Initialized false.
                    if (_piAdapter == null)
                    {
                        throw new System.NullReferenceException("_piAdapter is null.");
                    }
                    _initialized = true;
                }
                else
                {

                    // Any exception while building the remoting channel or proxy is swallowed and
                    // only leaves _initialized false.
                    try
                    {
                        BinaryServerFormatterSinkProvider serverProvider = new BinaryServerFormatterSinkProvider();
                        serverProvider.TypeFilterLevel = TypeFilterLevel.Low;
                        BinaryClientFormatterSinkProvider clientProvider = new BinaryClientFormatterSinkProvider();
                        ListDictionary dic = new ListDictionary();
                        // Port 0 asks the TcpChannel to choose any free port for its listening
                        // side.
                        dic.Add("port", 0);
                        // Only the tcp protocol is handled; for any other value nothing is created
                        // and _initialized keeps its earlier value.
                        if (HistorianConnectionObj.Protocol == "tcp")
                        {
                            TcpChannel chan = new TcpChannel(dic, clientProvider, serverProvider);
                            try
                            {
                                // Every registered channel is removed first so the new one is the
                                // only one left. A channel that is not a TcpChannel fails the
                                // cast, which clears _initialized here, but registration below
                                // still goes ahead.
                                IChannel[] channels = ChannelServices.RegisteredChannels;
                                for (int i = 0; i < channels.Length; i++)
                                {
                                    TcpChannel oldChan = (TcpChannel)channels[i];
                                    ChannelServices.UnregisterChannel(oldChan);
                                }
                            }
                            catch (Exception exTCP)
                            {
                                _initialized = false;
                            }

                            ChannelServices.RegisterChannel(chan);
                            object[] attrs = new object[1];
                            attrs[0] = new System.Runtime.Remoting.Activation.UrlAttribute("tcp://" + HistorianConnectionObj.ServerName + ":" + HistorianConnectionObj.Port + "/" + HistorianConnectionObj.ServiceName);

                            _piAdapter = (ILordaVex)Activator.GetObject(typeof(ILordaVex),
                                "tcp://" + HistorianConnectionObj.ServerName + ":" + HistorianConnectionObj.Port + "/" + HistorianConnectionObj.ServiceName);

                            if (_piAdapter != null)
                            {
                                _initialized = true;
                            }
                            else
                            {
                                _initialized = false;

                            }
                        }
                    }
                    catch (Exception e)
                    {
                        _initialized = false;
                    }

                }
            }
            else
            {
                // Simulator mode counts as initialized with no adapter; GetPoint then fills values
                // from a Random generator.
                _useSimulator = true;
                _initialized = true;
            }
		}
		/// <summary>
		/// Stores the settings first because the parameterless Initialize reads
		/// HistorianConnectionObj immediately.
		/// </summary>
		public void Initialize(LordaVexConnection connectionInfo)
		{
			HistorianConnectionObj = connectionInfo;
			Initialize();
		}
		public void Initialize(DBOptions.DBInfo connectionInfo)
		{
			Initialize();
		}
		public string[] GetTags()
		{
			return null;
		}
		public BELLATORHistSavedSets GetSavedSets()
		{
			return null;
		}
		public void PrepareCollection(string dataSetID)
		{
		}
		public void PrepareCollection(string startTime, string endTime, string histTag)
		{

		}
		public string GetPoint(string dataSetID)
		{
			return null;
		}
		/// <summary>
		/// Gets the calculated value for a period.
		/// </summary>
		/// <param name="tagName"></param>
		/// <param name="startTime"></param>
		/// <param name="endTime"></param>
		/// <param name="serverName"></param>
		/// <param name="dataType"></param>
		/// <param name="datasetID"></param>
		/// <param name="runType"></param>
		/// <param name="dataWndSize"></param>
		/// <param name="dataWndUnit"></param>
		/// <returns></returns>
		public LordaVexPoint GetPoint(string tagName,string startTime,string endTime,string serverName, string dataType, string datasetID, string runType, int dataWndSize, string dataWndUnit)
		{
			// Every return path except the all-null case hands back this object, with HistTag
			// always set even if parsing fails.
			LordaVexPoint lordaVexPoint = new LordaVexPoint();
			
			lordaVexPoint.HistTag=tagName;

			
			DateTime sTime;
			DateTime eTime;
			// Created only in simulator mode, inside the start-value branch. The later simulator
			// branches reuse it, which works because _useSimulator doesn't change during the call.
			Random rdNumGenerator = null;
			BELLATORHistData histData = BELLATORModel.HistDatas.GetHistDataFromHistTag(lordaVexPoint.HistTag);
			bool isStartOfPeriodValueNull = false;
			bool isEndOfPeriodValueNull = false;
			bool isSpotValueNull = false;
			bool isCalculateValue = false;
			// Times are parsed with SymConverter.Culture; a start or end that fails to parse
			// returns the point with only HistTag filled, not null.
			try
			{
				sTime = DateTime.Parse(startTime,SymConverter.Culture);
			}catch
			{
				return lordaVexPoint;
			}
			try
			{
				eTime = DateTime.Parse(endTime,SymConverter.Culture);
			}catch
			{
				return lordaVexPoint;
			}
			
			
			//getting HistAdapters value objects (comn object for value and timestamp) here			
			//get start value
			HistValue startValue = null;
			if (this._useSimulator==true)
			{
				rdNumGenerator = new Random();
				startValue = new HistValue();
				// Next(100) gives a whole number from 0 to 99, stored as text like the real
				// values.
				startValue.Value = rdNumGenerator.Next(100).ToString();
			}
			else if (_piAdapter != null)
			{
				 // Real reads ask the adapter for the archived value at the exact start time; if
				 // neither simulator nor adapter is available the value stays null.
				 startValue = _piAdapter.GetArchiveValue(sTime,tagName,serverName);
			}
			if (startValue == null)
			{
				isStartOfPeriodValueNull = true;
			}
			else
			{
				lordaVexPoint.StartOfPeriodValue = startValue.Value.ToString();
			}
			//get end value
			HistValue endValue = null;
			if (this._useSimulator==true)
			{
				endValue = new HistValue();
				endValue.Value = rdNumGenerator.Next(100).ToString();
			}
			else if (_piAdapter != null) endValue = _piAdapter.GetArchiveValue(eTime,tagName,serverName);
			if (endValue == null)
			{
				isEndOfPeriodValueNull = true;
			}
			else
			{
				lordaVexPoint.EndOfPeriodValue = endValue.Value.ToString();
			}

			//get spot value
			HistValue currentValue = null;
			if (this._useSimulator==true)
			{
				currentValue = new HistValue();
				currentValue.Value = rdNumGenerator.Next(100).ToString();
			}
			else if (_piAdapter != null) currentValue = _piAdapter.GetCurrentValue(tagName,serverName);
			// The spot value is the tag's current value, independent of the requested window.
			if (currentValue == null)
			{
				isSpotValueNull = true;
			}
			else
			{
				lordaVexPoint.SpotValue = currentValue.Value.ToString();
			}

			//Get the calculated value.
			HistValue avgValue = null;
			if (dataType == "I")
			{
				if (this._useSimulator==true)
				{
					avgValue = new HistValue();
					avgValue.Value = rdNumGenerator.Next(100).ToString();
				}
				else if (_piAdapter != null) avgValue = _piAdapter.GetCalculateValue(sTime,eTime,tagName,serverName);
			}
			else if (dataType == "D" || dataType == "S")
			{
				// E.g. 08:00 to 10:00 gives a midpoint of 09:00.
				DateTime timeDif = GetMidOfDateTime(sTime,eTime);
				if (this._useSimulator==true)
				{
					avgValue = new HistValue();
					avgValue.Value=rdNumGenerator.Next(100).ToString();
				}
				else if (_piAdapter != null) avgValue = _piAdapter.GetArchiveValue(timeDif,tagName,serverName);
			}
			else if (dataType == "T")
			{
				if (this._useSimulator==true)
				{
					avgValue = new HistValue();
					avgValue.Value= rdNumGenerator.Next(100).ToString();
				}
				else if (_piAdapter != null) avgValue = _piAdapter.GetArchiveValue(eTime,tagName,serverName);
			}
			else
			{
				avgValue = null;
			}

			if (avgValue == null)
			{
				// Despite its name, this flag means the calculated value is missing, like the
				// other three flags.
				isCalculateValue = true;
			}
			else
			{
				lordaVexPoint.AverageValueForPeriodEntered = avgValue.Value.ToString();
			}

			//if all values are null
			if (isStartOfPeriodValueNull == true && isEndOfPeriodValueNull == true && isSpotValueNull == true && isCalculateValue == true)
			{
				// Null is returned only when start, end, spot and calculated values are all
				// missing, e.g. with no simulator and no adapter; one value is enough for a point.
				return null;
			}


			return lordaVexPoint;
		}
		
		
		
		/// <summary>
		/// Retrieves the Tuning value for individual tags.
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public LordaVexPoint GetPoint(object obj)
		{
			return null;
		}

		/// <summary>
		/// This method close the historian connection.
		/// </summary>
		/// <returns></returns>
		public void CloseConnection()
		{
		}

		/// <summary>
		///This method opens the PI historian connection.
		/// </summary>
		public bool  OpenConnection()
		{
			return true;
		}
		#region IHistorian Members

		public bool IsFirstRunCycle
		{
			get
			{
				return _isFirstTime;
			}
			set
			{
				_isFirstTime = value;
			}
		}
		#endregion

		#region IHistorian Members
		
		/// <summary>
		/// Loads the connection settings through the DBManager, then runs the shared Initialize.
		/// Exceptions while loading are swallowed, so setup continues with whatever
		/// HistorianConnectionObj held before.
		/// </summary>
		public void Initialize(string appPath, DBManager dbManagerObj)
		{
			_appPath = appPath;
			

		LordaVexConnection histConnection =new LordaVexConnection();
			try
			{
				// PopulateObject receives the instance and fills it in place; the variable itself
				// can't be replaced by the call, as it isn't passed by ref.
				dbManagerObj.PopulateObject(histConnection,typeof(LordaVexConnection),"");
				if (histConnection == null)
				{
					histConnection = new  LordaVexConnection();
					histConnection.ObjectState = Valnoria.Globals.Enums.DBOperation.Insert;
					_dbManager.CommitObject(histConnection);
					histConnection.ResetObjectState();
				}
				
				
				HistorianConnectionObj = histConnection;
			}
			catch
			{
			}
			// Runs even when loading failed, so Initialize may dereference a null
			// HistorianConnectionObj if none was set earlier.
			Initialize();
		}
		#endregion

		#region IHistorian Members

		/// <summary>
		/// Passes straight through to the adapter.
		/// </summary>
		public int Connect(string serverName, StringBuilder errString, int maxErrorStringCount)
		{
			if (this._piAdapter != null)
				return this._piAdapter.Connect(serverName,errString,maxErrorStringCount);

			// -1 means no adapter was created, as in simulator mode or after a failed setup.
			return -1;

		}

		#endregion

        /// <summary>
        /// Setting this does not load or drop the adapter; it only switches which branch GetPoint,
        /// SetPoint and GetCreationDateTime take.
        /// </summary>
        public bool UseSimulator
        {
            get
            {
                return _useSimulator ;
            }
            set
            {
                _useSimulator = value;
            }
        }

		#region IHistorian Members

		/// <summary>
		/// 
		/// </summary>
		/// <param name="onlineConnectionObj"></param>
		/// <param name="applicationStartUpPath"></param>
		public void Initailize(BELLATOROnlineAdaptorConnection onlineConnectionObj, string applicationStartUpPath)
		{

			//get connection Type
            if (onlineConnectionObj.UseSimulator == false)
            {
                _useSimulator = false;
                // The connection type ID is resolved through the model; an unknown ID, or a type
                // other than Local or Remote, leaves _initialized unchanged.
                string connectionTypeID = onlineConnectionObj.ConnectionType;
                BELLATORConnectionType histConnectionType = BELLATORModel.ChildModel.ConnectionTypes.GetConnectionTypeFromID(connectionTypeID);
                if (histConnectionType != null)
                {
                    if (histConnectionType.ConnectionType == "Local")
                    {
                        // Unlike Initialize, the assembly is loaded from applicationStartUpPath,
                        // not _appPath.
                        Assembly piAdapterAssembly = Assembly.LoadFrom(applicationStartUpPath + @"\" + PI_ADAPTER_DLL);
                        Type[] types = piAdapterAssembly.GetTypes();
                        for (int i = 0; i < types.Length; i++)
                        {
                            Type type = types[i];
                            if (type.IsClass)
                            {
                                if (type.GetInterface(I_BELLATOR_HISTORIAN) == null) continue;
                                _piAdapter = Activator.CreateInstance(type) as ILordaVex;
                            }
                        }
                        if (_piAdapter == null)
                        {
                            throw new System.NullReferenceException("_piAdapter is null.");
                        }
                        int connectStatus = -1;
                        try
                        {
                            StringBuilder serverError = new StringBuilder();
                            // Caps the error text the adapter may return; the text itself isn't
                            // read, only the status code.
                            int maxServerErrorSize = 5;
                            connectStatus = _piAdapter.Connect(onlineConnectionObj.ServerName, serverError, maxServerErrorSize);
                        }
                        catch (Exception exConnect)
                        {
                            _initialized = false;
                        }

                        // Only a status of 0 counts as success; if Connect threw, connectStatus is
                        // still -1 and lands here too.
                        if (connectStatus != 0)
                        {
                            _initialized = false;
                        }
                        else
                        {
                            _initialized = true;
                        }
                    }
                    else if (histConnectionType.ConnectionType == "Remote")
                    {
                        // The remote service is the one this connection names: tcp://ServerName:PortNumber/DatabaseName.
                        HistorianConnectionObj = new LordaVexConnection();
                        // The new object replaces any earlier settings, so HistorianConnectionObj
                        // afterwards reflects this adaptor connection.
                        HistorianConnectionObj.UseSimulator = false;
                        HistorianConnectionObj.IsRemote = true;
                        HistorianConnectionObj.Protocol = "tcp";
                        HistorianConnectionObj.ServerName = onlineConnectionObj.ServerName;
                        HistorianConnectionObj.Port = onlineConnectionObj.PortNumber;
                        HistorianConnectionObj.ServiceName = onlineConnectionObj.DatabaseName;
                        try
                        {
                            BinaryServerFormatterSinkProvider serverProvider = new BinaryServerFormatterSinkProvider();
                            serverProvider.TypeFilterLevel = TypeFilterLevel.Low;
                            BinaryClientFormatterSinkProvider clientProvider = new BinaryClientFormatterSinkProvider();
                            ListDictionary dic = new ListDictionary();
                            dic.Add("port", 0);
                            if (HistorianConnectionObj.Protocol == "tcp")
                            {
                                TcpChannel chan = new TcpChannel(dic, clientProvider, serverProvider);
                                try
                                {
                                    IChannel[] channels = ChannelServices.RegisteredChannels;
                                    for (int i = 0; i < channels.Length; i++)
                                    {
                                        TcpChannel oldChan = (TcpChannel)channels[i];
                                        ChannelServices.UnregisterChannel(oldChan);
                                    }
                                }
                                catch (Exception exTCP)
                                {
                                    _initialized = false;
                                }

                                ChannelServices.RegisterChannel(chan);
                                object[] attrs = new object[1];
                                attrs[0] = new System.Runtime.Remoting.Activation.UrlAttribute("tcp://" + HistorianConnectionObj.ServerName + ":" + HistorianConnectionObj.Port + "/" + HistorianConnectionObj.ServiceName);

                                _piAdapter = (ILordaVex)Activator.GetObject(typeof(ILordaVex),
                                    "tcp://" + HistorianConnectionObj.ServerName + ":" + HistorianConnectionObj.Port + "/" + HistorianConnectionObj.ServiceName);

                                if (_piAdapter != null)
                                {
                                    // Unlike the parameterless Initialize, the remote path also
                                    // calls Connect, so a proxy to an unreachable service ends
                                    // with _initialized false.
                                    int connectStatus = -1;
                                    try
                                    {
                                        StringBuilder serverError = new StringBuilder();
                                        int maxServerErrorSize = 5;
                                        connectStatus = _piAdapter.Connect(onlineConnectionObj.ServerName, serverError, maxServerErrorSize);
                                    }
                                    catch (Exception excon)
                                    {
                                        _initialized = false;
                                    }

                                    if (connectStatus != 0)
                                    {
                                        _initialized = false;
                                    }
                                    else
                                    {
                                        _initialized = true;
                                    }
                                }
                                else
                                {
                                    _initialized = false;

                                }
                            }
                        }
                        catch (Exception e)
                        {
                            _initialized = false;
                        }
                    }
                }
            }
            else
            {
                _useSimulator = true;
                _initialized = true;
            }
		}
		#endregion    

		/// <summary>
		/// Send the data to PI server.
		/// </summary>
		/// <param name="tagName"></param>
		/// <param name="serverName"></param>
		/// <param name="val"></param>
		/// <param name="time"></param>
		public bool SetPoint(string tagName, string serverName, float val, DateTime time)
		{
			// Returns true only when a real adapter exists and its PutValue reports success;
			// simulator mode and a missing adapter both give false.
			bool callPutValue;
			if (_useSimulator)
			{
				return false;
			}
			else
			{
				callPutValue = false;
				if (this._piAdapter != null) 
				{
					callPutValue = this._piAdapter.PutValue(tagName,serverName,time,val);
				}
				
				return callPutValue;
			}
		}

		/// <summary>
		/// Returns the creation time of a tag. Useful for the ADO 
		/// historian adapter which has to return the creation time of a 
		/// sampled table.
		/// </summary>
		/// <param name="tagName"></param>
		/// <param name="serverName"></param>
		/// <returns></returns>
		/// <remarks>If the historian type ege PI, we don't use this. It is only useful for other historians which compare the dataset start and end time
		///with the tag creation time to get the data.If the tag is a PI tag, SetIntermediateScanTime property is used to get the data.
		/// </remarks>
		public DateTime GetCreationDateTime(string tagName, string serverName)
		{
			// Simulator mode returns DateTime(1,1,1) instead of asking an adapter; otherwise the
			// call goes straight to the adapter, which must have been created.
			if (_useSimulator)
			{
				return new DateTime(1,1,1);
			}
			else
			{
				return this._piAdapter.GetPointCreationDateTime(tagName,serverName);
			}
		}

		/// <summary>
		/// Halves the tick count of the span and adds it to the start. E.g. 10:00 to 12:00 is 2
		/// hours, half is 1 hour, so 11:00. An odd tick count rounds toward zero, and an end before
		/// the start still gives a point between them.
		/// </summary>
		private DateTime GetMidOfDateTime(DateTime startTime, DateTime endTime)
		{
			TimeSpan difference = endTime.Subtract(startTime);
			// divide it by 2
			long diffInTicks = difference.Ticks;
			diffInTicks = diffInTicks  / 2;
			TimeSpan halfDifference = new TimeSpan(diffInTicks);

			return startTime.Add(halfDifference);
		}

		#region IHistorian Members

		public LordaVexPoints GetPoints(string tagName, string startTime, string endTime, string serverName, string dataType, string datasetID, string runType, int dataWndSize, string dataWndUnit)
		{
			return null;
		}

		#endregion
    
		#region IHistorian Members

		/// <summary>
		/// Plain flag set by the Initialize paths; callers can also overwrite it, which doesn't
		/// touch the adapter.
		/// </summary>
		public bool Initialized
		{
			get
			{
				return _initialized;
			}
			set
			{
				_initialized = value;
			}
		}
		/// <summary>
		/// Backing field _ohSettings; the parameterless Initialize reads it and the remote branch
		/// of Initailize replaces it.
		/// </summary>
		public LordaVexConnection HistorianConnectionObj
		{
			set
			{
				_ohSettings = value;
			}
			get
			{
				return _ohSettings;
			}
		}



		public string GetSetIDFromStartEndTime(string startTime, string endTime)
		{
			return null;
		}

		public void SetPoints(BELLATORHistSavedSet histSavedSet, LordaVexPoints histPoints,IHistorian onLineHistorian)
		{
			return;
		}

		/// <summary>
		/// Terminate is called only if an adapter exists; the reference isn't cleared, so later
		/// calls still reach the same adapter.
		/// </summary>
		public void Logout()
		{
			if (_piAdapter != null)
				_piAdapter.Terminate();
		}

		#endregion
	}
}
