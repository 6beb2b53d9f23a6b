/*
 * Reads one tag's values for a time period from the MCPEData table in SQL Server, or makes up
 * random values in simulator mode. Initailize picks simulator mode, or looks up the database info
 * and passes it to Initialize, which builds and opens a connection and one reusable command.
 * GetPoint first looks for samples stamped exactly at the period start and end, then falls back to
 * a wider search window set by GetExpandedDataWnd. It interpolates the period's start and end
 * values from the samples it finds and works out an average, then closes the connection. GetPoint
 * writes the period bounds and raw sample values to fields that InterpolateValue and
 * GetExpandedDataWnd read. Most other interface members throw.
 */
#pragma warning disable 1591

using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.HistorianConnect;
using Valnoria.Utils.MessageLogger;

namespace Valnoria.LightRidge
{
	/// <summary>
	/// Implements the interface Valnoria.LightRidge.HistorianConnect.IHistorian for retrieving data from
	/// the MCPEData table of a SQL Server database. 
	/// </summary>
	internal class ContractDataAdaptor : IHistorian 
	{
		/// <summary>
		/// Built by Initialize from the database info, either with integrated security or with a
		/// SQL login.
		/// </summary>
		string _connectionString;
		/// <summary>
		/// One connection and one command are created together in Initialize and reused by every
		/// query in GetPoint. SetCommand rewrites the command text and parameters before each run.
		/// </summary>
		SqlConnection _connection;
		SqlCommand _command;
		bool _isInitialized;
		bool _isFirstTime;
		/// <summary>
		/// Minutes that GetExpandedDataWnd adds on each side of the search window, parsed from the
		/// IntervalUnits value in the database info.
		/// </summary>
		int _intervalUnits;
		/// <summary>
		/// Period bounds of the latest GetPoint call. InterpolateValue reads them, so its results
		/// only match a request after GetPoint has set them for that request.
		/// </summary>
		DateTime _originalStartTime;
		DateTime _originalEndTime;
		/// <summary>
		/// Search bounds written by GetExpandedDataWnd and read by the widened queries in GetPoint.
		/// </summary>
		DateTime _calculatedSDataTime;
		DateTime _calculatedEDataTime;
		/// <summary>
		/// Raw sample values from the last lookup, reset to null at the start of each GetPoint
		/// call. Null or empty means no sample was found, which turns off both interpolation and
		/// the "I" averaging.
		/// </summary>
		string _originalStartValue;
		string _originalEndValue;
		bool _useSimulator;

		public ContractDataAdaptor()
		{
		
		}
		public DateTime CalculatedSDataTime 
		{
			get{return _calculatedSDataTime;}
			set{_calculatedSDataTime = value;}
		}
		public DateTime CalculatedEDataTime 
		{
			get{return _calculatedEDataTime;}
			set{_calculatedEDataTime = value;}
		}
		public string OriginalStartValue 
		{
			get{return _originalStartValue;}
			set{_originalStartValue = value;}
		}
		public string OriginalEndValue 
		{
			get{return _originalEndValue;}
			set{_originalEndValue = value;}
		}
		/// <summary>
		/// Sets the search bounds used when no sample sits exactly on a period bound. The period is
		/// widened by half the window and then by _intervalUnits minutes on each side, e.g. a 10
		/// "Min" window and 5 interval units make 08:00 to 09:00 into 07:50 to 09:10. An unknown
		/// unit leaves half the window at zero.
		/// </summary>
		public void GetExpandedDataWnd(DateTime dtStartTime,DateTime dtEndTime, int dataWndSize, string dataWndUnit, string runType)
		{
			// Integer division, so an odd size drops the remainder. For example, a 15 "Min" window
			// gives a 7 minute half window.
			int halfWindowSize = dataWndSize/2;
			TimeSpan tsHalfWndSize = new TimeSpan();

			if (dataWndUnit == "Min")
			{
				tsHalfWndSize = new TimeSpan(0,halfWindowSize,0);
			}
			else if (dataWndUnit == "Sec")
			{
				tsHalfWndSize = new TimeSpan(0,0,halfWindowSize);
			}
			else if (dataWndUnit == "Hr")
			{
				tsHalfWndSize = new TimeSpan(halfWindowSize,0,0);
			}
			DateTime dtCalculatedStartTime = dtStartTime.Subtract(tsHalfWndSize);
			DateTime dtCalculatedEndTime = dtEndTime.Add(tsHalfWndSize);
			// In this run type the start bound moves to four hours before the period end;
			// CalculatedEDataTime is the period end itself.
			if (runType == "SINGLE_RUN_ADVANCE_NOW")
			{
				tsHalfWndSize = new TimeSpan(4,0,0);
				CalculatedSDataTime = dtEndTime.Subtract(tsHalfWndSize);
				CalculatedEDataTime = dtEndTime;
			}
			else		
			{
				tsHalfWndSize = new TimeSpan(0,_intervalUnits,0);
				CalculatedEDataTime = dtCalculatedEndTime.Add(tsHalfWndSize);
				CalculatedSDataTime = dtCalculatedStartTime.Subtract(tsHalfWndSize);
			}
		}
		public void BackFill(IHistorian onLineHistorian, AsyncCallback callback)
		{
			throw new Exception("The method or operation is not implemented.");
		}
		
		/// <summary>
		/// Does nothing when no connection has been created or the connection isn't in the Open
		/// state, so it can be called before Initialize or called twice.
		/// </summary>
		public void CloseConnection()
		{
			if (_connection != null)
			{
				if (_connection.State == ConnectionState.Open)
				{
					_connection.Close();
				}
			}
		}	
		
		public int Connect(string serverName, System.Text.StringBuilder errString, int maxErrorStringCount)
		{
			throw new Exception("The method or operation is not implemented.");
		}
		public ArrayList ExcludeDataSetIDs
		{
			get
			{
				throw new Exception("The method or operation is not implemented.");
			}
		}		
		public DateTime GetCreationDateTime(string tagName, string serverName)
		{
			throw new Exception("The method or operation is not implemented.");
		}
		public LordaVexPoint GetPoint(object obj)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public string GetPoint(string dataSetID)
		{
			throw new Exception("The method or operation is not implemented.");
		}
		/// <summary>
		/// Returns null when the connection can't be reopened or no average is found. Returns the
		/// point, possibly only partly filled, when a time string fails to parse or a query throws.
		/// </summary>
		public LordaVexPoint GetPoint(string tagName, string startTime, string endTime, string serverName, string dataType, string datasetID, string runType, int dataWndSize, string dataWndUnit)
		{
			LordaVexPoint histPoint = new LordaVexPoint(); 
			histPoint.HistTag = tagName;
			histPoint.HistTag = tagName;
			DateTime dtStartTime;
			DateTime dtEndTime;
			
			IDataReader reader = null;
			bool startFetched = false, endFetched = false, isAvgValFetched = false, hasBackFilled = false;
			// Simulator mode never touches the database. Each of the four values is a separate
			// random integer from 0 to 99, and the start and end times stay unset.
			if (UseSimulator)
			{
				Random rand = null;
				rand = new Random();
				histPoint.StartOfPeriodValue = rand.Next(100).ToString();
				histPoint.EndOfPeriodValue = rand.Next(100).ToString();
				histPoint.AverageValueForPeriodEntered = rand.Next(100).ToString();
				histPoint.SpotValue = rand.Next(100).ToString();
				return histPoint;
			}
			try
			{

				// A string that fails to parse in SymConverter.Culture fires a debug assertion and
				// returns the point with only HistTag set.
				dtStartTime = DateTime.Parse(startTime,SymConverter.Culture);
			}
			catch(Exception ex)
			{
				Debug.Assert(false,ex.Message);
				return histPoint;
			}
			try
			{
          
				dtEndTime = DateTime.Parse(endTime,SymConverter.Culture);
			}
			catch(Exception ex)
			{
                Debug.Assert(false,ex.Message); 
				return histPoint;
			}
			_originalStartTime = dtStartTime;
			_originalEndTime = dtEndTime;
			// Cleared so that values from the previous call can't pass the interpolation and
			// averaging checks below.
			OriginalStartValue = null;
			OriginalEndValue = null;
			try
			{
				// Each successful call closes the connection at the end, so every later call
				// reopens it here. If the reopen fails, the adaptor is marked uninitialized and
				// null is returned.
				if ((_connection.State == ConnectionState.Broken) || (_connection.State == ConnectionState.Closed))
				{
					if (!OpenConnection())
					{
						_isInitialized = false;
						return null;
					}
				}
			
				string sCommandStart="SELECT a.SampleValue,a.TimeStamp\r\n" +
					"                   FROM MCPEData as A Where ( A.TimeStamp = @fromTime" + 
					") "+"And PropertyName = @tagName";
				SetCommand(sCommandStart, tagName, dtStartTime, dtStartTime);
				reader=_command.ExecuteReader();
				// If several rows share the exact timestamp, the loop keeps the last one read.
				while (reader.Read()==true)
				{
					//BeginDS
					//period start time
					// Start Point
					histPoint.StartOfPeriodValue = reader.GetValue(0).ToString();
					OriginalStartValue = reader.GetValue(0).ToString();
					histPoint.StartTime = reader.GetValue(1).ToString();
					startFetched = true;
				}
				reader.Close();
				string sCommandEnd="SELECT a.SampleValue,a.TimeStamp\r\n" +
					"                   FROM MCPEData as A Where ( A.TimeStamp = @fromTime" + 
					") "+"And PropertyName = @tagName";
				SetCommand(sCommandEnd, tagName, dtEndTime, dtEndTime);
				reader=_command.ExecuteReader();
				while(reader.Read()==true)
				{
					// End Point
					histPoint.EndOfPeriodValue = reader.GetValue(0).ToString();
					OriginalEndValue = reader.GetValue(0).ToString();
					histPoint.EndTime = reader.GetValue(1).ToString();
					endFetched = true;
				}
				reader.Close();
				// The exact-timestamp lookups above need a sample stamped precisely at the period
				// start and end. If either is missing, both are looked up again over a widened
				// window.
				if (!startFetched || !endFetched)
				{
					GetExpandedDataWnd(dtStartTime,dtEndTime,dataWndSize,dataWndUnit, runType);
					sCommandStart="SELECT top 1 a.SampleValue,a.TimeStamp\r\n" +
						"                   FROM MCPEData as a \r\n" +
						"                   Where (a.TimeStamp \r\n" +
						"                   BETWEEN @fromTime AND @toTime) "+
						"And PropertyName = @tagName ORDER BY a.TimeStamp DESC " ;
					// The start window runs from CalculatedSDataTime up to the period start,
					// newest first, so the sample taken is the latest one at or before the start.
					SetCommand(sCommandStart, tagName, CalculatedSDataTime, dtStartTime);
					reader=_command.ExecuteReader();
					while (reader.Read()==true)
					{
						//BeginDS
						//period start time
						// Start Point
						histPoint.StartOfPeriodValue = reader.GetValue(0).ToString();
						// Value getting replaced.
						OriginalStartValue = reader.GetValue(0).ToString();
						histPoint.StartTime = reader.GetValue(1).ToString();
						startFetched = true;
					}
					reader.Close();
					sCommandEnd="SELECT top 1 a.SampleValue,a.TimeStamp\r\n" +
						"                   FROM MCPEData as a \r\n" +
						"                   Where (a.TimeStamp \r\n" +
						"                   BETWEEN @fromTime AND @toTime) "+
						"And PropertyName = @tagName  ORDER BY a.TimeStamp ASC ";
					// This window runs from the period end to CalculatedEDataTime, oldest first,
					// so the sample taken is the first one at or after the end.
					SetCommand(sCommandEnd, tagName, dtEndTime, CalculatedEDataTime);
					reader=_command.ExecuteReader();
					while(reader.Read()==true)
					{
						// End Point
						histPoint.EndOfPeriodValue = reader.GetValue(0).ToString();
						OriginalEndValue = reader.GetValue(0).ToString();
						histPoint.EndTime = reader.GetValue(1).ToString();
						endFetched = true;
					}
					reader.Close();
				}
				
				// Copied before interpolation overwrites StartTime and EndTime with the requested
				// strings. These hold the actual sample timestamps as the reader formatted them.
				string startBlankSampleTime = histPoint.StartTime;
				string endBlankSampleTime = histPoint.EndTime;

				// Example: a start sample of 10 at 07:55, an end sample of 24 at 09:05 and a
				// period of 08:00 to 09:00 give a 70 minute span. The start fraction 5/70 gives 11
				// and the end fraction 65/70 gives 23. Exact hits give fractions of 0 and 1, which
				// return the found values unchanged.
				if(OriginalStartValue != null && OriginalStartValue != ""&& OriginalEndValue!= null&& OriginalEndValue != "" && histPoint.StartTime != null && histPoint.EndTime != null)
				{
					// Interpolate between the two sample values.
					histPoint.StartOfPeriodValue = InterpolateValue(OriginalStartValue,OriginalEndValue,"Start",startBlankSampleTime,endBlankSampleTime);
					histPoint.StartTime = startTime;
					histPoint.EndOfPeriodValue = InterpolateValue(OriginalStartValue,OriginalEndValue,"End",startBlankSampleTime,endBlankSampleTime);
					histPoint.EndTime = endTime;
				}
				// For type "I" no query runs: the average is the mean of the start and end values
				// after interpolation. For example, 11 and 23 give 17.
				if(dataType == "I" && OriginalStartValue != null && OriginalStartValue != ""&& OriginalEndValue!= null&& OriginalEndValue != "")
				{
					histPoint.AverageValueForPeriodEntered = ((double.Parse(histPoint.StartOfPeriodValue) + double.Parse(histPoint.EndOfPeriodValue))/2).ToString();
					isAvgValFetched = true;
				}
				else
				{
					// Other types, or "I" with a missing sample, take the SQL AVG, cast to float,
					// of every sample between the period bounds, both bounds included.
					sCommandStart="SELECT avg(cast(a.SampleValue as float))\r\n" +
						"                   FROM MCPEData AS a Where (a.TimeStamp BETWEEN @fromTime" + 
						" AND @toTime) " + "AND a.PropertyName = @tagName";
					SetCommand(sCommandStart, tagName, dtStartTime, dtEndTime);
				
					// AVG over no rows returns DBNull rather than null, which counts as not
					// fetched.
					object oDBAvgVal = _command.ExecuteScalar();
					if (oDBAvgVal != null && oDBAvgVal != DBNull.Value) 
					{
						histPoint.AverageValueForPeriodEntered = oDBAvgVal.ToString();
						isAvgValFetched = true;
					}
				}
				// Closing here is why the next call's state check reopens the connection.
				if (_connection.State == ConnectionState.Open)
				{
					_connection.Close();
				}
				// A point with no average counts as no data, even when start and end values were
				// found.
				if (!isAvgValFetched) return null;
				return histPoint;
			}
			catch(Exception ex)
			{
				// Only the stack trace is logged, and the partly filled point is returned instead
				// of null.
				Logger.LogMessage(" Query Failed" + ex.StackTrace,Logger.Level.ERROR);
				return histPoint;
			}
		}

		private void SetCommand(string commandText, string tagName, DateTime fromTime, DateTime toTime)
		{
			_command.Parameters.Clear();
			_command.CommandText = commandText;
			_command.Parameters.AddWithValue("@fromTime", fromTime);
			_command.Parameters.AddWithValue("@toTime", toTime);
			_command.Parameters.AddWithValue("@tagName", tagName ?? string.Empty);
		}

		/// <summary>
		/// Maps the DayOfWeek enum name, which doesn't change with culture, to "1" for Monday
		/// through "7" for Sunday.
		/// </summary>
		private string GetDayOfWeek(DateTime dt)
		{
			string strDayOfWeek = dt.DayOfWeek.ToString();
			string strDayOfWeekValue = string.Empty;
			switch (strDayOfWeek)
			{
				case "Monday":
					strDayOfWeekValue = "1";
					break;
				case "Tuesday":
					strDayOfWeekValue = "2";
					break;
				case "Wednesday":
					strDayOfWeekValue = "3";
					break;
				case "Thursday":
					strDayOfWeekValue = "4";
					break;
				case "Friday":
					strDayOfWeekValue = "5";
					break;
				case "Saturday":
					strDayOfWeekValue = "6";
					break;
				case "Sunday":
					strDayOfWeekValue = "7";
					break;
				default:
					break;
			}
			return strDayOfWeekValue;
		}

		/// <summary>
		/// Rebuilds the start and end of the requested period by straight-line interpolation
		/// between the two sample values found around it. The fraction is (wanted time - first
		/// sample) / (second sample - first sample) in hours; e.g. samples 10 at 08:00 and 20 at
		/// 10:00 give 15 for 09:00. Equal sample times give the sample value itself.
		/// </summary>
		private string InterpolateValue(string startvalue,string endValue,string valueType,string sampleStarttime,string sampleEndTime)
		{
			string sValue = "";

			// The sample times were written by the reader's ToString, in the current culture,
			// so they are read back in it.
			DateTime dtSampleStartTime = DateTime.Parse(sampleStarttime);
			DateTime dtSampleEndTime = DateTime.Parse(sampleEndTime);
			if (dtSampleEndTime == dtSampleStartTime)
				return valueType == "End" ? endValue : startvalue;
			TimeSpan sinceSampleStart; TimeSpan sampleSpan;

			double dStartAvail = double.Parse(GetDayOfWeek(_originalStartTime))*24
				+ double.Parse(_originalStartTime.Hour.ToString())
				+double.Parse(_originalStartTime.Minute.ToString())/60
				+ double.Parse(_originalStartTime.Second.ToString())/3600;
			double dEndAvail = double.Parse(GetDayOfWeek(_originalEndTime))*24
				+ double.Parse(_originalEndTime.Hour.ToString())
				+ double.Parse(_originalEndTime.Minute.ToString())/60
				+ double.Parse(_originalEndTime.Second.ToString())/3600;
			double dSampleAvail = double.Parse(GetDayOfWeek(dtSampleStartTime))*24
				+ double.Parse(dtSampleStartTime.Hour.ToString())
				+ double.Parse(dtSampleStartTime.Minute.ToString())/60
				+ double.Parse(dtSampleStartTime.Second.ToString())/3600;
			double dEndSampleAvail = double.Parse(GetDayOfWeek(dtSampleEndTime))*24
				+ double.Parse(dtSampleEndTime.Hour.ToString())
				+ double.Parse(dtSampleEndTime.Minute.ToString())/60
				+ double.Parse(dtSampleEndTime.Second.ToString())/3600;
			
			// "Start" measures from the requested period start and "End" from the requested period
			// end. Both use the same straight line through the two samples. Any other valueType
			// returns an empty string.
			if(valueType == "Start")
			{
				sinceSampleStart = _originalStartTime - dtSampleStartTime;
				sampleSpan = dtSampleEndTime - dtSampleStartTime;
				// The values are parsed and the result is formatted in the current culture. A
				// non-numeric sample value throws FormatException, which the catch in GetPoint
				// handles.
				sValue = (sinceSampleStart.TotalHours/sampleSpan.TotalHours*(double.Parse(endValue)-double.Parse(startvalue)) + double.Parse(startvalue)).ToString();
			}
			else if( valueType == "End")
			{
				sinceSampleStart = _originalEndTime - dtSampleStartTime;
				sampleSpan = dtSampleEndTime - dtSampleStartTime;
				sValue = (sinceSampleStart.TotalHours/sampleSpan.TotalHours*(double.Parse(endValue)-double.Parse(startvalue)) + double.Parse(startvalue)).ToString();
			}
			return sValue;
		}
		public BELLATORHistSavedSets GetSavedSets()
		{
			throw new Exception("The method or operation is not implemented.");
		}
		public string GetSetIDFromStartEndTime(string startTime, string endTime)
		{
			throw new Exception("The method or operation is not implemented.");
		}
		public string[] GetTags()
		{
			throw new Exception("The method or operation is not implemented.");
		}		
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
		/// Simulator connections skip the database and count as initialized at once. Otherwise the
		/// database info is looked up by ConnectID. If none is found, no connection is built and
		/// Initialized keeps its earlier value.
		/// </summary>
		public void Initailize(BELLATOROnlineAdaptorConnection onlineConnectionObj, string applicationStartUpPath)
		{
			if(!onlineConnectionObj.UseSimulator)
			{
				Options.DBOptions.DBInfo info  = BELLATORModel.ChildModel.OnlineAdaptorConnections.GetOnlineAdeptorDBInfo(onlineConnectionObj.ConnectID);
				if (info!= null)
				{
					Initialize(info);
				}
				_useSimulator = false;
			}
			else
			{
				_useSimulator = true;
				_isInitialized = true;
			}
		}
		public void Initialize(string appPath, Database.DBManager dbManagerObj)
		{
			throw new System.Exception("The method or operation is not implemented.");
		}
		public void Initialize(Options.DBOptions.DBInfo dbInfo)
		{
			try
			{
				// Integrated security is used when user and password are both null, or both blank
				// after trimming. Any other pair builds a SQL login string with the values
				// inserted as given.
				if (dbInfo.DatabaseUser==null && dbInfo.DatabasePWD==null)
					_connectionString= "Server="+dbInfo.ServerName +";" +"Database="+dbInfo.DatabaseName + ";Integrated Security=SSPI";
				else if (dbInfo.DatabaseUser.Trim()==string.Empty && dbInfo.DatabasePWD.Trim()==string.Empty) 
					_connectionString= "Server="+dbInfo.ServerName +";" +"Database="+dbInfo.DatabaseName + ";Integrated Security=SSPI";
				else
					_connectionString= "Server="+dbInfo.ServerName +";" +"Database="+dbInfo.DatabaseName +  ";User ID="+dbInfo.DatabaseUser+ ";Password=" + dbInfo.DatabasePWD + ";Trusted_Connection=False";

				_connection = new SqlConnection(_connectionString);
				_command = new SqlCommand();
				_command.Connection = _connection;
				// IntervalUnits must parse as an integer. A failure here, or in Open below, goes
				// to the catch and leaves Initialized false, even though the connection and
				// command objects already exist.
				_intervalUnits = Int32.Parse(dbInfo.IntervalUnits);
			
				if ((_connection.State == ConnectionState.Broken) || (_connection.State == ConnectionState.Closed))
				{
					// Opens the connection now, so a bad server or login shows up as Initialized
					// being false rather than at the first query.
					_connection.Open();
				}
				_isInitialized = true;
			}
			catch(Exception)
			{
				_isInitialized = false;
			} 
		}
		public void Initialize(LordaVexConnection connectionInfo)
		{
			throw new Exception("The method or operation is not implemented.");
		}
		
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
		public void Login(string username, string password)
		{
			throw new Exception("The method or operation is not implemented.");
		}
		
		public void Logout()
		{
			throw new Exception("The method or operation is not implemented.");
		}
		/// <summary>
		/// Returns true only when this call opened the connection; an already open connection gives
		/// false. GetPoint calls it only in the Closed or Broken states, where false means Open
		/// threw.
		/// </summary>
		public bool OpenConnection()
		{
			bool bIsConnOpen = false;
			try
			{
				if ((_connection.State == ConnectionState.Broken) || (_connection.State == ConnectionState.Closed))
				{
					_connection.Open();
					bIsConnOpen = true;
				}
			}
			catch
			{
				return false;
			}
			return bIsConnOpen;
		}
		public void PrepareCollection(string startTime,string endTime,string histTag)
		{
			throw new Exception("The method or operation is not implemented.");
		}
		public void PrepareCollection(string dataSetID)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public bool SetPoint(string tagName, string serverName, float val, DateTime time)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public void SetPoints(BELLATORHistSavedSet histSavedSet, LordaVexPoints histPoints, IHistorian historian)
		{
			throw new Exception("The method or operation is not implemented.");

		}
		public bool UseSimulator
		{
			get{return _useSimulator;}
			set{_useSimulator = value;}
		}
        /// <summary>
        /// Returns null for every request; values come only through GetPoint.
        /// </summary>
        public LordaVexPoints GetPoints(string tagName, string startTime, string endTime, string serverName, string dataType, string datasetID, string runType, int dataWndSize, string dataWndUnit)
        {
            return null;
        }
    }
}
#pragma warning restore 1591
