namespace Valnoria.LightRidge
{
	using System.Data;
	using System.Data.SqlClient;
	using Valnoria.BusinessObjects;
	using Valnoria.LightRidge.HistorianConnect;
	using Valnoria.LightRidge.BusinessObjects;
	using Valnoria.Database;

    using Valnoria.LightRidge.Options;
    using DBOptions = Valnoria.LightRidge.Options.DBOptions;

    using Valnoria.Utils;
    using MessageLogger = Valnoria.Utils.MessageLogger;

	using System;
	using System.Collections;
	using System.Text;
	using System.Diagnostics;


	/// <summary>
	/// This class will get the Site Data Values
	/// </summary>
	class SiteDataAdaptor :IHistorian
	{
		private string _connectionString;
		private System.Data.SqlClient.SqlConnection _connection;
		private System.Data.SqlClient.SqlCommand _command;
		
		private bool _isInitialized = false;
		// This flag will indicate the first time of the process which is controlled by the " FirstTime" variable in the Data Execution
		// Cycle.
		private bool _isFirstTime = false;
		private int _intervalUnits;
		private DateTime _originalStartTime;
		private DateTime _originalEndTime;
		private DateTime _calculatedSDataTime;
		private DateTime _calculatedEDataTime;
		private string _originalStartValue;
		private string _originalEndValue;
		private bool _useSimulator;
		public DateTime CalculatedSDataTime
		{
      
      get 
			{
			  return _calculatedSDataTime;
			}
		  set 
			{
		    _calculatedSDataTime = value ;
			}
		}
		public DateTime CalculatedEDataTime
		{
		  get 
			{
			  return _calculatedEDataTime;
			}
		  set 
			{
		    _calculatedEDataTime = value ;
			}
		}
		public string OriginalStartValue
		{
		  get 
			{
			  return _originalStartValue;
			}
		  set 
			{
		    _originalStartValue = value ;
			}
		}
  
  
		public string OriginalEndValue
		{
		  get 
			{
			  return _originalEndValue;
			}
		  set 
			{
		    _originalEndValue = value ;
			}
		}
  
		public SiteDataAdaptor()
		{

		}
    	

		#region IHistorian Members

		/// <summary>
		/// Sets the bounds of the search window used when no sample exists at the exact start or
		/// end time. The period is widened by half of dataWndSize and then by _intervalUnits
		/// minutes on each side. Example: 08:00 to 09:00, window 30 "Min", interval 15 gives a
		/// window of 07:30 to 09:30. Units other than
		/// "Min", "Sec" or "Hr" leave the half window at zero.
		/// </summary>
		public void GetExpandedDataWnd(DateTime dtStartTime,DateTime dtEndTime,int dataWndSize,string dataWndUnit,string runType)
		{
			
			// Integer division, so an odd size drops the remainder: 15 becomes 7.
			int dataWindowSize=dataWndSize/2;
			TimeSpan tsStart = new TimeSpan();
			
			if(dataWndUnit == "Min")
			{
				tsStart = new TimeSpan(0,dataWindowSize,0);
			}
			else if(dataWndUnit == "Sec")
			{
				tsStart = new TimeSpan(0,0,dataWindowSize);
			}
			else if(dataWndUnit == "Hr")
			{
				tsStart = new TimeSpan(dataWindowSize,0,0);
			}
			DateTime windowStart = dtStartTime.Subtract(tsStart);
			DateTime windowEnd = dtEndTime.Add(tsStart);
			
			// In this run type the start bound is four hours before the end time and the end
			// bound is the end time itself.
			if(runType == "SINGLE_RUN_ADVANCE_NOW")
			{
				tsStart = new TimeSpan(4,0,0);
				CalculatedSDataTime = dtEndTime.Subtract(tsStart);
				CalculatedEDataTime = dtEndTime;
			}
			else
			{
				tsStart = new TimeSpan(0,_intervalUnits,0);
				CalculatedEDataTime = windowEnd.Add(tsStart) ;
				CalculatedSDataTime =  windowStart.Subtract(tsStart);

			}

		}

		



		/// <summary>
		/// BackFill. Not supported by the site data adaptor.
		/// </summary>
		public void BackFill(IHistorian onLineHistorian, System.AsyncCallback callback)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		/// <summary>
		/// Closes the Live Database
		/// </summary>
		public void CloseConnection()
		{
			if (_connection != null)
			{
				if(_connection.State == ConnectionState.Open)
				{
					_connection.Close();
				}
			}
		}

		/// <summary>
		/// Not supported by the site data adaptor.
		/// </summary>
		public int Connect(string serverName, StringBuilder errString, int maxErrorStringCount)
		{
			throw new Exception("The method or operation is not implemented.");
		}

        /// <summary>
        /// Not supported by the site data adaptor.
        /// </summary>
		public ArrayList ExcludeDataSetIDs
		{
			get
			{
				throw new Exception("The method or operation is not implemented.");
			}
		}

		/// <summary>
		/// Not supported by the site data adaptor.
		/// </summary>
		public DateTime GetCreationDateTime(string tagName, string serverName)
		{
			throw new Exception("The method or operation is not implemented.");
		}

        /// <summary>
        /// Not supported by the site data adaptor.
        /// </summary>
		public LordaVexPoint GetPoint(object obj)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		/// <summary>
		/// Not supported by the site data adaptor.
		/// </summary>
		public string GetPoint(string dataSetID)
		{
			throw new Exception("The method or operation is not implemented.");
		}

        /// <summary>
        /// Reads the start, end and average values of a tag from the site data for the given period.
        /// </summary>
        public LordaVexPoint GetPoint(string tagName, string startTime, string endTime, string serverName, string dataType, string datasetID, string runType, int dataWndSize, string dataWndUnit)
        {
            LordaVexPoint histPoint = new LordaVexPoint();
            histPoint.HistTag = tagName;
            histPoint.HistTag = tagName;

            DateTime dtStartTime;
            DateTime dtEndTime;

            IDataReader reader = null;

            bool startValuefound = false;
            bool endValuefound = false;
            bool isArithmaticCalValueFound = false;

            // The simulator returns random values from 0 to 99 with no database access and leaves
            // the times unset.
            if (UseSimulator)
            {

                System.Random rand = null;
                rand = new Random();
                histPoint.StartOfPeriodValue = rand.Next(100).ToString();
                histPoint.EndOfPeriodValue = rand.Next(100).ToString();
                histPoint.AverageValueForPeriodEntered = rand.Next(100).ToString();
                histPoint.SpotValue = rand.Next(100).ToString();
                return histPoint;

            }
            else
            {
                try
                {
                    dtStartTime = DateTime.Parse(startTime, SymConverter.Culture);
                }
                catch (Exception converr)
                {
                    Debug.Assert(false, converr.Message);
                    // An unparsable time asserts in debug builds and returns a point with only the
                    // tag set.
                    return histPoint;
                }
                try
                {
                    dtEndTime = DateTime.Parse(endTime, SymConverter.Culture); 
                }
                catch (Exception converr)
                {
                    Debug.Assert(false, converr.Message);
                    return histPoint;
                }

                // Kept in fields because InterpolateValue reads the requested times from them
                // rather than from its parameters.
                _originalStartTime = dtStartTime;
                
                _originalEndTime = dtEndTime;
                OriginalStartValue = null;
                OriginalEndValue = null;


                try
                {
                    // Reopens a connection that was closed by an earlier call. A failure here
                    // marks the adaptor as not initialized.
                    if (_connection.State == ConnectionState.Broken || _connection.State == ConnectionState.Closed)
                    {
                        // Try to reconnect
                        if (OpenConnection() == false)
                        {
                            this._isInitialized = false;
                            return null;
                        }
                    }
                    // This query will get the value at the start time
                    string CmdMaxStr = @"SELECT a.SampleValue,a.TimeStamp
                                        FROM WeatherData as A Where ( A.TimeStamp = @TimeStamp) And PropertyName = @PropertyName";

                    _command.CommandText = CmdMaxStr;
                    _command.Parameters.Clear();
                    _command.Parameters.AddWithValue("@TimeStamp", dtStartTime);
                    // A null tag is sent as an empty string, because AddWithValue with a null
                    // value sends no parameter value.
                    _command.Parameters.AddWithValue("@PropertyName", tagName ?? string.Empty);
                    reader = _command.ExecuteReader();
                    // When several rows share the timestamp, the last row read wins.
                    while (reader.Read())
                    {

                        histPoint.StartOfPeriodValue = reader.GetValue(0).ToString();
                        OriginalStartValue = reader.GetValue(0).ToString();
                        histPoint.StartTime = reader.GetValue(1).ToString();
                        startValuefound = true;
                      
                    }
                    reader.Close();


                    string CmdMaxStr1 = @"SELECT a.SampleValue,a.TimeStamp
                                        FROM WeatherData as A Where ( A.TimeStamp = @TimeStamp) And PropertyName = @PropertyName";

                    _command.CommandText = CmdMaxStr1;
                    _command.Parameters.Clear();
                    _command.Parameters.AddWithValue("@TimeStamp", dtEndTime);
                    _command.Parameters.AddWithValue("@PropertyName", tagName ?? string.Empty);
                    reader = _command.ExecuteReader();
                    while (reader.Read())
                    {

                        histPoint.EndOfPeriodValue = reader.GetValue(0).ToString();
                        OriginalEndValue = reader.GetValue(0).ToString();
                        histPoint.EndTime = reader.GetValue(1).ToString();
                        endValuefound = true;
                    }
                    
                    reader.Close();
                    // Falls back to a wider window only when an exact timestamp match is missing
                    // for either end. Both searches then run again and find an exact match again as
                    // the nearest sample.
                    if (!endValuefound || !startValuefound)
                    {
                        // Must run before the window queries because it sets CalculatedSDataTime
                        // and CalculatedEDataTime, which supply their bounds.
                        GetExpandedDataWnd(dtStartTime,dtEndTime,dataWndSize,dataWndUnit,runType);


                        // Looks back from the requested start to CalculatedSDataTime and takes the
                        // latest sample, the one nearest the start.
                        string CmdMinStr = @"SELECT top 1 a.SampleValue,a.TimeStamp
                                        FROM WeatherData as a 
                                        Where (a.TimeStamp 
                                        BETWEEN @FromTime AND @ToTime) And PropertyName = @PropertyName ORDER BY a.TimeStamp DESC ";
                        _command.CommandText = CmdMinStr;
                        _command.Parameters.Clear();
                        _command.Parameters.AddWithValue("@FromTime", CalculatedSDataTime);
                        _command.Parameters.AddWithValue("@ToTime", dtStartTime);
                        _command.Parameters.AddWithValue("@PropertyName", tagName ?? string.Empty);

                        reader = _command.ExecuteReader();
                        while (reader.Read())
                        {

                            histPoint.StartOfPeriodValue = reader.GetValue(0).ToString();
                            OriginalStartValue = reader.GetValue(0).ToString();
                            histPoint.StartTime = reader.GetValue(1).ToString();
                            startValuefound = true;
                        }
                        reader.Close();

                        // Looks forward from the requested end to CalculatedEDataTime and takes the
                        // earliest sample, the one nearest the end.
                        string CmdMinStr1 = @"SELECT top 1 a.SampleValue,a.TimeStamp
                                        FROM WeatherData as a 
                                        Where (a.TimeStamp 
                                        BETWEEN @FromTime AND @ToTime) And PropertyName = @PropertyName ORDER BY a.TimeStamp ASC ";
                        _command.CommandText = CmdMinStr1;
                        _command.Parameters.Clear();
                        _command.Parameters.AddWithValue("@FromTime", dtEndTime);
                        _command.Parameters.AddWithValue("@ToTime", CalculatedEDataTime);
                        _command.Parameters.AddWithValue("@PropertyName", tagName ?? string.Empty);

                        reader = _command.ExecuteReader();
                        while (reader.Read())
                        {

                            histPoint.EndOfPeriodValue = reader.GetValue(0).ToString();
                            OriginalEndValue = reader.GetValue(0).ToString();
                            histPoint.EndTime = reader.GetValue(1).ToString();
                            endValuefound = true;
                        }
                        reader.Close();

                    }

                    


                    // The sample times are saved before they are overwritten with the requested
                    // times, because the interpolation needs the real sample times.
                    string inpStartTime = histPoint.StartTime;
                    string inpEndTime = histPoint.EndTime;


                    // Interpolation needs both values and both sample times. If any is missing,
                    // the raw sample values and times are kept as they are.
                    if (OriginalStartValue != null &&  OriginalStartValue != "" && OriginalEndValue != null && OriginalEndValue != "" && histPoint.StartTime != null && histPoint.EndTime != null)
                    {
                       histPoint.StartOfPeriodValue = InterpolateValue(OriginalStartValue,OriginalEndValue,"Start",inpStartTime,inpEndTime);
                       // From here on the point reports the requested times, not the times of the
                       // samples.
                       histPoint.StartTime = startTime;
                                              
                       histPoint.EndOfPeriodValue = InterpolateValue(OriginalStartValue,OriginalEndValue,"End",inpStartTime,inpEndTime);
                       histPoint.EndTime = endTime;
                    }

                    // For type "I" the average is the mean of the two end values and needs no
                    // database query. Example: 10 and 20 give 15. Any other type, or a missing end
                    // value, uses the database average over the period.
                    if (dataType == "I" && OriginalStartValue != null && OriginalStartValue != "" && OriginalEndValue != null && OriginalEndValue != "")
                       {
                            histPoint.AverageValueForPeriodEntered = ((double.Parse(histPoint.StartOfPeriodValue) + double.Parse(histPoint.EndOfPeriodValue))/2).ToString();

                            isArithmaticCalValueFound = true;
                         }
                       else
                       {
                            // This query will find the average value between dtStartTime and dtEndTime
                            string ValueCmdStr = @"SELECT avg(cast(a.SampleValue as float))
                        FROM WeatherData AS a Where (a.TimeStamp BETWEEN @FromTime AND @ToTime) AND a.PropertyName = @PropertyName";


                            _command.CommandText = ValueCmdStr;
                            _command.Parameters.Clear();
                            _command.Parameters.AddWithValue("@FromTime", dtStartTime);
                            _command.Parameters.AddWithValue("@ToTime", dtEndTime);
                            _command.Parameters.AddWithValue("@PropertyName", tagName ?? string.Empty);
                             object retVal = _command.ExecuteScalar();
                             // When no rows match, AVG returns DBNull rather than null, which is
                             // treated as no average found.
                             if (retVal != null && retVal != DBNull.Value)
                             {
                                histPoint.AverageValueForPeriodEntered = retVal.ToString();
                                isArithmaticCalValueFound = true;
                             }

                        }


                        // Closes the connection after every successful read. The next call opens
                        // it again through OpenConnection.
                        if (_connection.State == ConnectionState.Open)
                        {
                            _connection.Close();
                        }
                    // Returns null when no average was found, while the error paths return the
                    // partly filled point. Callers therefore have to handle both cases.
                    if (isArithmaticCalValueFound == false)
                            return null;

                        return histPoint;


           
               }
                catch (Exception ex)
                {
        
                    // The error is logged, and the point is returned with whatever values were set
                    // before the failure.
                    MessageLogger.Logger.LogMessage( " Query Failed"+ex.StackTrace,MessageLogger.Logger.Level.FATALERROR);
                    return histPoint;
                }
                finally
                {
                }
            }

        }

        /// <summary>
        /// Returns the number of the day of the week, Monday being 1 and Sunday 7.
        /// </summary>
        private string GetDayOfWeek(DateTime dt)
        {
            // Compares against DayOfWeek names, which are fixed enum names and do not depend on
            // culture.
            string dayName = dt.DayOfWeek.ToString();
            string result = string.Empty;
            switch(dayName)
            {
                case "Monday":
                    result = "1";
                    break;
                case "Tuesday":
                    result = "2";
                    break;
                case "Wednesday":
                    result = "3";
                    break;
                case "Thursday":
                    result = "4";
                    break;
                case "Friday":
                    result = "5";
                    break;
                case "Saturday":
                    result = "6";
                    break;
                case "Sunday":
                    result = "7";
                    break;
            }

            return result;


        }
        
        /// <summary>
        /// Computes a value on the straight line through (sample start time, startvalue) and
        /// (sample end time, endValue) at the requested start or end time. Example: samples 10 at
        /// 08:00 and 20 at 10:00, requested 09:30, gives 1.5/2 of the way, so 10 + 0.75 * 10 =
        /// 17.5. If both sample times are equal the sample value is used as it is. Any valueType
        /// other than "Start" or "End" returns an empty string.
        /// </summary>
        private string InterpolateValue(string startvalue,string endValue,string valueType,string sampleStarttime,string sampleEndTime)
        {
            string calculatedValue = "";
            // The sample times were written by the reader's ToString, in the current culture,
            // so they are read back in it.
            DateTime oriStartTime = DateTime.Parse(sampleStarttime);
            DateTime oriEndTime = DateTime.Parse(sampleEndTime);
            if (oriEndTime == oriStartTime)
                return valueType == "End" ? endValue : startvalue;

            TimeSpan localtimespan = new TimeSpan();
            TimeSpan sampletimespan = new TimeSpan();


            // Calcualte the Total Time rage in hours
            double sampleFromTotalHR = (double.Parse(GetDayOfWeek(_originalStartTime))*24) + 
                double.Parse(_originalStartTime.Hour.ToString()) + double.Parse(_originalStartTime.Minute.ToString())/60 + 
                double.Parse(_originalStartTime.Second.ToString())/(60*60);

            double sampleEndTotalHR = (double.Parse(GetDayOfWeek(_originalEndTime))*24) + 
                double.Parse(_originalEndTime.Hour.ToString()) + double.Parse(_originalEndTime.Minute.ToString())/60 + 
                double.Parse(_originalEndTime.Second.ToString())/(60*60);

            double origFromTotalHR = (double.Parse(GetDayOfWeek(oriStartTime))*24) + 
                double.Parse(oriStartTime.Hour.ToString()) + double.Parse(oriStartTime.Minute.ToString())/60 + 
                double.Parse(oriStartTime.Second.ToString())/(60*60);

            double origEndTotalHR = (double.Parse(GetDayOfWeek(oriEndTime))*24) + 
                double.Parse(oriEndTime.Hour.ToString()) + double.Parse(oriEndTime.Minute.ToString())/60 + 
                double.Parse(oriEndTime.Second.ToString())/(60*60);


                if (valueType == "Start")
                {
                    // Fraction of the sample span between the first sample and the requested
                    // start. When the start sample lies before the requested start this is
                    // positive; when a sample lies outside the requested range the value is
                    // extrapolated instead of interpolated.
                    localtimespan = _originalStartTime - oriStartTime;
                    sampletimespan = oriEndTime - oriStartTime;

                   
                    calculatedValue = (((localtimespan.TotalHours)/sampletimespan.TotalHours)*(double.Parse(endValue)-
                        double.Parse(startvalue))+double.Parse(startvalue)).ToString();

                    


                }
                else if (valueType == "End")
                {
                    // Measured from the start sample, not the end sample, so both ends use the
                    // same line.
                    localtimespan = _originalEndTime - oriStartTime;
                    sampletimespan = oriEndTime - oriStartTime;
                    calculatedValue = (((localtimespan.TotalHours)/sampletimespan.TotalHours)*(double.Parse(endValue)-
                        double.Parse(startvalue))+double.Parse(startvalue)).ToString();
                }



            return calculatedValue;

        }

		/// <summary>
		/// Not applicable for site data
		/// </summary>
		public BELLATORHistSavedSets GetSavedSets()
		{
			throw new Exception("The method or operation is not implemented.");
		}

        /// <summary>
        /// GetSetIDFromStartEndTime. Not supported by the site data adaptor.
        /// </summary>
		public string GetSetIDFromStartEndTime(string startTime, string endTime)
		{
			throw new Exception("The method or operation is not implemented.");
		}

        /// <summary>
        /// GetTags. Not supported by the site data adaptor.
        /// </summary>
		public string[] GetTags()
		{
			throw new Exception("The method or operation is not implemented.");
		}

		/// <summary>
		/// Not supported by the site data adaptor.
		/// </summary>
		public LordaVexConnection HistorianConnectionObj
		{
			get
			{
				throw new Exception("The method or operation is not implemented.");
			}
			set
			{
				throw new Exception("The method or operation is not implemented.");
			}

		}

		/// <summary>
		/// Initializes the adaptor from the online adaptor connection, or switches it to the simulator.
		/// </summary>
		public void Initailize(BELLATOROnlineAdaptorConnection onlineConnectionObj, string applicationStartUpPath)
		{
			// When the connection info cannot be found, Initialize is not called and
			// _isInitialized keeps its current value.
			if(onlineConnectionObj.UseSimulator == false)
			{
				DBOptions.DBInfo adaptorDbInfo = BELLATORModel.ChildModel.OnlineAdaptorConnections.GetOnlineAdeptorDBInfo(onlineConnectionObj.ConnectID);
				if(adaptorDbInfo != null)
				{
					Initialize(adaptorDbInfo);
				}
				_useSimulator = false;

			}
			else
				// otherwise set the _initialized as true. For this simulator, the initialize does nothing
			{
				_useSimulator = true;
				_isInitialized = true;
			}	
		}

		/// <summary>
		/// Not supported by the site data adaptor.
		/// </summary>
		public void Initialize(string appPath, DBManager dbManagerObj)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		/// <summary>
		/// Builds the connection string from the database information and opens the connection.
		/// </summary>
		public void Initialize(DBOptions.DBInfo dbInfo)
		{
			try
			{
				// Uses Windows authentication when both user and password are null, or when both
				// are blank. If only one of them is null, the Trim call in the next branch throws,
				// which the catch turns into an uninitialized adaptor.
				if (dbInfo.DatabaseUser == null && dbInfo.DatabasePWD == null)
				{
					// open new connection using Trusted connection string
					_connectionString = "Server=" + dbInfo.ServerName + ";Database=" + dbInfo.DatabaseName +
						";Integrated Security=SSPI";
				}
				else if (dbInfo.DatabaseUser.Trim() == string.Empty && dbInfo.DatabasePWD.Trim() == string.Empty)
				{
					// open new connection using Trusted connection string
					_connectionString = "Server=" + dbInfo.ServerName + ";Database=" + dbInfo.DatabaseName +
						";Integrated Security=SSPI";
				}
				else
				{
					_connectionString = "Server=" +  dbInfo.ServerName
						+ ";Database=" + dbInfo.DatabaseName +
						";User ID=" + dbInfo.DatabaseUser + ";Password=" + dbInfo.DatabasePWD + ";Trusted_Connection=False";
						
				}
				_connection = new SqlConnection(_connectionString);
				_command = new SqlCommand();
				_command.Connection = _connection;

				// Throws when IntervalUnits is not a whole number, so the adaptor is left not
				// initialized.
				_intervalUnits = Int32.Parse(dbInfo.IntervalUnits);
                     
				if (_connection.State == ConnectionState.Broken || _connection.State == ConnectionState.Closed)
				{
					_connection.Open();
				}
				this._isInitialized = true;
				return;
			}
			catch (Exception)
			{
				this._isInitialized = false;
				return;
			}
			finally
			{

			}

		 
		}

        /// <summary>
        /// Not supported by the site data adaptor.
        /// </summary>
		public void Initialize(LordaVexConnection connectionInfo)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		/// <summary>
		/// Gets the Initialized state of the site data adaptor
		/// </summary>
		public bool Initialized
		{
			get
			{
				return _isInitialized;
			}
			set
			{
				_isInitialized = value;
			}

		}
		/// <summary>
		/// Whether this is the first cycle of the run, set by the data execution cycle.
		/// </summary>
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
    
		/// <summary>
		/// Not supported by the site data adaptor. The connection is opened by default.
		/// </summary>
		public void Login(string username, string password)
		{
			throw new Exception("The method or operation is not implemented.");
			
		}

		/// <summary>
		/// Not supported by the site data adaptor.
		/// </summary>
		public void Logout()
		{
			throw new Exception("The method or operation is not implemented.");
		}

		/// <summary>
		/// OpenConnection method will set the connection to the database.
		/// The default connection should be open in initialize method.
		/// </summary>
		public bool OpenConnection()
		{
			// Returns true only when this call opened the connection. A connection that is already
			// open, or is in any other state, gives false, and GetPoint calls this only for Closed
			// or Broken.
			bool bRetVal = false;
			try
			{
				if (_connection.State == ConnectionState.Broken || _connection.State == ConnectionState.Closed)
				{
					_connection.Open();
					bRetVal = true;
				}
			}
			catch
			{
				return false;
			}
			return bRetVal;
		}

		/// <summary>
		/// Not supported by the site data adaptor.
		/// </summary>
		public void PrepareCollection(string startTime, string endTime, string histTag)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		/// <summary>
		/// Not supported by the site data adaptor.
		/// </summary>
		public void PrepareCollection(string dataSetID)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		/// <summary>
		/// Not supported by the site data adaptor.
		/// </summary>
		public bool SetPoint(string tagName, string serverName, float val , DateTime time)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		/// <summary>
		/// Not supported by the site data adaptor.
		/// </summary>
		public void SetPoints(BELLATORHistSavedSet histSavedSet, LordaVexPoints histPoints, IHistorian historian)
		{
			throw new Exception("The method or operation is not implemented.");
		}

        /// <summary>
        /// Indicates whether the adaptor should use the simulator
        /// </summary>
		public bool UseSimulator
		{
			get
			{
				return _useSimulator;
			}
			set
			{
				_useSimulator = value;
			}
		}

		#endregion

		#region IHistorian Members


		public LordaVexPoints  GetPoints(string tagName, string startTime, string endTime, string serverName, string dataType, string datasetID, string runType, int dataWndSize, string dataWndUnit)
		{
			return null;
        }

		#endregion
	}
}
