/*
 * Reads per-tag start, end and time-averaged values from a process historian over OLE DB, or
 * returns random values when the simulator flag is set. Initailize chooses simulator mode or looks
 * up a DBInfo and passes it to Initialize, which builds the shared connection and command.
 * GetPoints runs one batch query for a comma-separated tag list and retries it. If that yields
 * nothing, it falls back to GetPointsIndividually, which calls GetPoint once per tag. Before each
 * query ConnectionCheck reopens a lost connection, sleeping in steps and adding the minutes to
 * _maxTimeinMins, a wait budget shared by all these calls and capped at 1440 minutes.
 */
using System;
using System.Data;
using System.Text;
using System.Collections;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.HistorianConnect;
using Valnoria.Utils.MessageLogger;
using Valnoria.Database;
using Valnoria.LightRidge.Options.DBOptions;
using Valnoria.Utils.XMLUtils;
using System.Data.OleDb;

namespace Valnoria.LightRidge
{
    public class OvationAdaptor : IHistorian
    {
        private String _connectionString;
        /// <summary>
        /// One connection and one command, created in Initialize, are shared by every query and by
        /// ConnectionCheck.
        /// </summary>
        private OleDbConnection _connection;
        private OleDbCommand _command;
        /// <summary>
        /// Minutes parsed from DBInfo.IntervalUnits; GetExpandedDataWnd uses it as the half-width
        /// of the window around the shifted start time.
        /// </summary>
        private int _intervalUnits;
        private bool _isInitialized;
        private bool _isFirstTime;
        /// <summary>
        /// Instants that InterpolateValue estimates values for, lying between the two samples it is
        /// given.
        /// </summary>
        private DateTime _originalStartTime;
        private DateTime _originalEndTime;
        private DateTime _calculatedSDataTime;
        private DateTime _calculatedEDataTime;
        private string _originalStartValue;
        private string _originalEndValue;
        private bool _useSimulator;
        /// <summary>
        /// Minutes spent waiting for the historian across calls. ConnectionCheck and the AUTO_RUN
        /// retry loop add to it, and reaching 1440 (24 hours) ends the waiting. GetPoints resets it
        /// when both ends of the range change, and ConnectionCheck resets it once it is exhausted
        /// in AUTO_RUN.
        /// </summary>
        private int _maxTimeinMins = 0;
        private string _appPath = "";
        /// <summary>
        /// Range of the previous GetPoints call, kept as passed (before '-' is replaced) so that a
        /// new range can be detected.
        /// </summary>
        private string _prevStartTime = "";
        private string _prevEndTime = "";
        /// <summary>
        /// Set by Initailize from the lookup by connect ID; stays null in simulator mode.
        /// </summary>
        DBInfo dbInfo = null;

        #region IHistorian Members

        public OvationAdaptor()
        {
        }

        public void BackFill(Valnoria.LightRidge.HistorianConnect.IHistorian onLineHistorian, AsyncCallback callback)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public System.Collections.ArrayList ExcludeDataSetIDs
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        public DateTime GetCreationDateTime(string tagName, string serverName)
        {
            return System.DateTime.Now;
        }

        public Valnoria.LightRidge.BusinessObjects.LordaVexPoint GetPoint(object obj)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public string GetPoint(string dataSetID)
        {
            throw new Exception("The method or operation is not implemented.");
            
        }

        public DateTime CalculatedSDataTime
        {
            get { return _calculatedSDataTime; }
            set { _calculatedSDataTime = value; }
        }

        public DateTime CalculatedEDataTime
        {
            get { return _calculatedEDataTime; }
            set { _calculatedEDataTime = value; }
        }

        public string OriginalStartValue
        {
            set { _originalStartValue = value; }
            get { return _originalStartValue; }
        }

        public string OriginalEndValue
        {
            set { _originalEndValue = value; }
            get { return _originalEndValue; }
        }

        /// <summary>
        /// Computes the data window for the next read from a window size and unit. The size is
        /// halved with integer division, so 5 "Min" gives a 2-minute shift. An unknown unit leaves
        /// a zero span, so the start is not moved.
        /// </summary>
        public void GetExpandedDataWnd(DateTime dtStartTime, DateTime dtEndTime, int dataWndSize, string dataWndUnit, string runType)
        {
            int halfWindowSize = dataWndSize / 2;
            TimeSpan ts;
            ts = new TimeSpan();
            if (dataWndUnit == "Min")
            {
                ts = new TimeSpan(0, halfWindowSize, 0);
            }
            else if (dataWndUnit == "Sec")
            {
                ts = new TimeSpan(0, 0, halfWindowSize);
            }
            else if (dataWndUnit == "Hr")
            {
                ts = new TimeSpan(halfWindowSize, 0, 0);
            }
            // Example: a start of 10:00 with a 30 "Min" window gives a shifted start of 10:15.
            DateTime newdtStartTime = dtStartTime.Add(ts);

            // For SINGLE_RUN_ADVANCE_NOW only the start is set, 4 hours before dtEndTime, and
            // CalculatedEDataTime keeps whatever value it held before.
            if (runType == "SINGLE_RUN_ADVANCE_NOW")
            {
                //4 hours (to ensure atlest 2 data points are available)
                ts = new TimeSpan(4, 0, 0);
                CalculatedSDataTime = dtEndTime.Subtract(ts);
            }
            else
            {
                // Otherwise the window spans _intervalUnits minutes on each side of the shifted
                // start: 10:15 with 5 units gives a start of 10:10 and an end of 10:20.
                ts = new TimeSpan(0, _intervalUnits, 0);
                CalculatedEDataTime = newdtStartTime.Add(ts);
                CalculatedSDataTime = newdtStartTime.Subtract(ts);
            }
        }

        /// <summary>
        /// Linearly interpolates between two sample values to estimate the value at
        /// _originalStartTime ("Start") or _originalEndTime ("End"); any other valueType returns an
        /// empty string. Sample times are parsed with SymConverter.Culture and values with
        /// double.Parse.
        /// </summary>
        private string InterpolateValue(string startvalue, string endValue, string valueType, string sampleStarttime, string sampleEndTime)
        {
            string dataValue = "";
            DateTime sampleStart = DateTime.Parse(sampleStarttime, Valnoria.BusinessObjects.SymConverter.Culture);
            DateTime sampleEnd = DateTime.Parse(sampleEndTime, Valnoria.BusinessObjects.SymConverter.Culture);
            TimeSpan spanOrigStartTime = new TimeSpan();
            TimeSpan spanOrigEndTime = new TimeSpan();
            double firstOrgStartTime = double.Parse(GetDayOfWeek(_originalStartTime)) * 24 + double.Parse(_originalStartTime.Hour.ToString()) + double.Parse(_originalStartTime.Minute.ToString()) / 60 + double.Parse(_originalStartTime.Second.ToString()) / 3600;
            double lastOrgEndTime = double.Parse(GetDayOfWeek(_originalEndTime)) * 24 + double.Parse(_originalEndTime.Hour.ToString()) + double.Parse(_originalEndTime.Minute.ToString()) / 60 + double.Parse(_originalEndTime.Second.ToString()) / 3600;
            double dfirstTime = double.Parse(GetDayOfWeek(sampleStart)) * 24 + double.Parse(sampleStart.Hour.ToString()) + double.Parse(sampleStart.Minute.ToString()) / 60 + double.Parse(sampleStart.Second.ToString()) / 3600;
            double dSecondtime = double.Parse(GetDayOfWeek(sampleEnd)) * 24 + double.Parse(sampleEnd.Hour.ToString()) + double.Parse(sampleEnd.Minute.ToString()) / 60 + double.Parse(sampleEnd.Second.ToString()) / 3600;
            if (valueType == "Start")
            {
                // Uses the fraction of the sample span that lies before the target. Samples of 10
                // at 10:00 and 20 at 11:00 with a target of 10:15 give 0.25 × 10 + 10 = 12.5.
                // Targets outside the span extrapolate, and equal sample times divide by zero
                // hours, giving Infinity or NaN rather than an exception.
                spanOrigStartTime = _originalStartTime - sampleStart;
                spanOrigEndTime = sampleEnd - sampleStart;
                dataValue = (((spanOrigStartTime.TotalHours / spanOrigEndTime.TotalHours) * (double.Parse(endValue) - double.Parse(startvalue))) + double.Parse(startvalue)).ToString();

            }
            else if (valueType == "End")
            {
                spanOrigStartTime = _originalEndTime - sampleStart;
                spanOrigEndTime = sampleEnd - sampleStart;
                dataValue = (((spanOrigStartTime.TotalHours / spanOrigEndTime.TotalHours) * (double.Parse(endValue) - double.Parse(startvalue))) + double.Parse(startvalue)).ToString();
            }
            return dataValue;
        }

        /// <summary>
        /// Maps the day of the week to "1" for Monday through "7" for Sunday by switching on the
        /// enum's name. Every DayOfWeek value has a case, so the empty initial value is never
        /// returned for a real date.
        /// </summary>
        private string GetDayOfWeek(DateTime dt)
        {
            string dayName = (dt.DayOfWeek).ToString();
            string day = string.Empty;
            switch (dayName)
            {
                case "Monday":
                    day = "1";
                    break;
                case "Tuesday":
                    day = "2";
                    break;
                case "Wednesday":
                    day = "3";
                    break;
                case "Thursday":
                    day = "4";
                    break;
                case "Friday":
                    day = "5";
                    break;
                case "Saturday":
                    day = "6";
                    break;
                case "Sunday":
                    day = "7";
                    break;

            }
            return day;
        }

        public Valnoria.LightRidge.BusinessObjects.BELLATORHistSavedSets GetSavedSets()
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
        /// Builds the OLE DB connection string with dbInfo.ServerName as the data source, prepares
        /// the shared text command with a 180-second timeout, parses IntervalUnits and opens the
        /// connection. Any failure, including a null dbInfo or a non-numeric IntervalUnits, is
        /// caught and logged and only leaves Initialized false, so callers must check that flag.
        /// </summary>
        public void Initialize(DBInfo dbInfo)
        {
            try
            {
                _connectionString = "Provider=OvHOleDbProv.OvHOleDbProv.1;Persist Security Info=True;User ID=;Data Source=" + dbInfo.ServerName + ";Location=;Mode=ReadWrite;Extended Properties=;";
                _connection = new OleDbConnection(_connectionString);
                _command = new OleDbCommand();
                _command.CommandType = CommandType.Text;
                _command.CommandTimeout = 180;
                // Parsed before the connection is opened, so a bad value stops initialization with
                // the connection still closed.
                _intervalUnits = int.Parse(dbInfo.IntervalUnits);
                _command.Connection = _connection;
                
                // A newly created connection is Closed, so this opens it on the first call.
                if (_connection.State == System.Data.ConnectionState.Broken || _connection.State == System.Data.ConnectionState.Closed)
                { 
                    _connection.Open();
                }
                _isInitialized = true;
            }
            catch(Exception ex)
            {
                _isInitialized = false;
                Logger.LogMessage("Ovation connectivity error " + ex.Message, Logger.Level.Critical);
            }
        }

        public void Initialize(LordaVexConnection connectionInfo)
        {
        }

        public bool Initialized
        {
            get { return _isInitialized; }
            set { _isInitialized = value; }
        }

        public void Login(string username, string password)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void Logout()
        {
            throw new Exception("The method or operation is not implemented.");

        }

        public void PrepareCollection(string startTime, string endTime, string histTag)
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

        public void SetPoints(BELLATORHistSavedSet histSavedSet, LordaVexPoints histPoints, Valnoria.LightRidge.HistorianConnect.IHistorian historian)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Loads the DBInfo from BravoTixConfig.xml in appPath and initializes from it. If the file
        /// does not deserialize to a DBInfo, the null result fails inside Initialize and is only
        /// logged.
        /// </summary>
        public void Initialize(string appPath, DBManager dbManagerObj)
        {
            DBInfo configDbInfo = new DBInfo();
            configDbInfo = SGTXmlSerializer.DeserializeXML(appPath + @"\BravoTixConfig.xml", typeof(DBInfo)) as DBInfo;           
            Initialize(configDbInfo);
        }

        public int Connect(string serverName, StringBuilder errString, int maxErrorStringCount)
        {
            return -1;
        }

        public bool UseSimulator
        {
            get { return _useSimulator; }
            set { _useSimulator = value; }
        }

        /// <summary>
        /// Stores the startup path that ConnectionCheck passes to the progress window. Without the
        /// simulator it looks up connection settings by ConnectID; when none are found, Initialize
        /// is not called and Initialized keeps its previous value. With the simulator it marks
        /// itself initialized without any connection, and the getters then return random values.
        /// </summary>
        public void Initailize(BELLATOROnlineAdaptorConnection onlineConnectionObj, string applicationStartUpPath)
        {
            _appPath = applicationStartUpPath;
            if (!onlineConnectionObj.UseSimulator)
            {
                dbInfo = BELLATORModel.ChildModel.OnlineAdaptorConnections.GetOnlineAdeptorDBInfo(onlineConnectionObj.ConnectID);
                if (dbInfo != null)
                {
                    Initialize(dbInfo);
                }
                _useSimulator = false;
            }
            else
            {
                _isInitialized = true;
                _useSimulator = true;
            }
        }

        /// <summary>
        /// Closes only an open connection; before any Initialize call there is no connection and
        /// nothing happens.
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

        public bool IsFirstRunCycle
        {
            get { return _isFirstTime; }
            set { _isFirstTime = value; }
        }

        /// <summary>
        /// Returns true only when it opened a Closed or Broken connection. An already open
        /// connection returns false, as does any exception, including a missing connection before
        /// Initialize. CheckConnectionToHistorian calls it only for a Closed or Broken connection.
        /// </summary>
        public bool OpenConnection()
        {
            bool retValue = false;
            try
            {
                if (_connection.State == System.Data.ConnectionState.Broken || _connection.State == System.Data.ConnectionState.Closed)
                {
                    _connection.Open();
                    retValue = true;
                }
                
            }
            catch
            {
                return false;
            }
            return retValue;
        }

        /// <summary>
        /// Returns one point per tag for the range, with tagName, a comma-separated list, inserted
        /// verbatim in the query. Returns null when the connection cannot be restored or, outside
        /// AUTO_RUN, when all three query attempts fail.
        /// </summary>
        public LordaVexPoints GetPoints(string tagName, string startTime, string endTime, string serverName, string dataType, String datasetID, string runType, int dataWndSize, string dataWndUnit)
        {

            LordaVexPoints pointsCol = new LordaVexPoints();

            System.Data.IDataReader adasReader = null;

                if (UseSimulator)
                {
                    // In simulator mode there is one point per comma-separated tag, and each value
                    // is a random integer from 0 to 99.
                    string[] tagListBag = null;
                    tagListBag = tagName.Split(',');
                    for (int k = 0; k < tagListBag.Length; k++)
                    {
                        LordaVexPoint histPoint = new LordaVexPoint();
                        System.Random rnd = null;
                        rnd = new Random();
                        histPoint.StartOfPeriodValue = rnd.Next(100).ToString();
                        histPoint.EndOfPeriodValue = rnd.Next(100).ToString();
                        histPoint.AverageValueForPeriodEntered = rnd.Next(100).ToString();
                        histPoint.SpotValue = rnd.Next(100).ToString();
                        histPoint.HistTag = tagListBag[k];
                        // Drops the first character of each tag, so "xABC" becomes "ABC"; an empty
                        // tag throws here.
                        histPoint.HistTag = histPoint.HistTag.Substring(1, histPoint.HistTag.Length - 1);
                        pointsCol.Add(histPoint);
                    }
                }
                else
                {
                    // The wait budget is reset only when both the start and the end differ from
                    // the previous non-empty range. A change in just one end keeps the minutes
                    // already used.
                    if (_prevStartTime != "" && _prevStartTime != startTime && _prevEndTime != "" && _prevEndTime != endTime)
                    {
                        _maxTimeinMins = 0;
                    }
                    _prevStartTime = startTime;
                    _prevEndTime = endTime;
                    string query = "";
                    // The query takes its times between '#' delimiters, and every '-' is turned
                    // into '/' before they are embedded.
                    startTime = startTime.Replace("-", "/");
                    endTime = endTime.Replace("-", "/");
                    // Waits in 2-minute steps (AUTO_RUN only) until the connection is back or the
                    // budget runs out.
                    ConnectionCheck(runType, 2);
                    if (!_isInitialized)
                    {
                        Logger.LogMessage("Historian Connection could not be restored even before execution of the batch query..Timeout", Logger.Level.Critical);
                        return null;
                    }

                    // IntervalCount with a count of 1 asks for a single interval over the whole
                    // range. Each point should therefore yield one row of start, end and
                    // time-average values, joined with the point's name.
                    query = "SELECT P.START, P.END,P.TIMEAVERAGE,C.Name FROM ProcDataColWise (#" + startTime + "#, #" + endTime + "#, IntervalCount, 1, PointNamesOnly, " + tagName + ") P INNER JOIN cfg_pt_name C ON P.ID = C.ID";
                    Logger.LogMessage("Ovation Query formed :"+query, Logger.Level.Critical);
                    _command.CommandText = query;

                    // Makes up to three executions (attempt 0, 1, 2), checking the connection
                    // again after each failure. The third failure leaves the loop with the reader
                    // still null.
                    int attempt = 0;
                    while (attempt < 3)
                    {
                        try
                        {
                            adasReader = _command.ExecuteReader();
                        }
                        catch
                        {
                            Logger.LogMessage("Attempt'" + (attempt + 1) + "'Failed", Logger.Level.Critical);
                            ConnectionCheck(runType, 2);
                            if (!_isInitialized)
                            {
                                Logger.LogMessage("Historian Connection could not be restored..Timeout", Logger.Level.Critical);
                                return null;
                            }
                            if (attempt == 2)
                                break;

                            attempt++;
                            Logger.LogMessage("Re-executing the historian query '" + query + "'", Logger.Level.Critical);
                            continue;
                        }
                        // Reached only after ExecuteReader succeeded.
                        break;
                    }
                    // After three failures AUTO_RUN keeps retrying every 10 minutes, while other
                    // run types give up at once and mark the adaptor uninitialized.
                    if (adasReader == null)
                    {
                        if (runType == "AUTO_RUN")
                        {
                            // Ends only when a query succeeds or ConnectionCheck reports the
                            // budget is spent. For example, after 144 failures of 10 minutes each
                            // the budget reaches 1440; the next ConnectionCheck then clears
                            // Initialized and resets the budget, so this returns null.
                            while (true)
                            {
                                ConnectionCheck(runType, 10);
                                if (!_isInitialized)
                                {
                                    Logger.LogMessage("Historian Connection could not be restored..Timeout", Logger.Level.Critical);
                                    return null;
                                }
                                try
                                {
                                    Logger.LogMessage("Remaining time-out is '" + (1440 - _maxTimeinMins) + "'mins", Logger.Level.Critical);
                                    attempt++;
                                    Logger.LogMessage("Re-executing the historian query '" + query + "'after failure of 3 attempts.Attempt '" + (attempt + 1) + "'", Logger.Level.Critical);
                                    adasReader = _command.ExecuteReader();
                                }
                                catch
                                {
                                    System.Threading.Thread.Sleep(10 * 60 * 1000);
                                    _maxTimeinMins += 10;
                                    continue;
                                }
                                break;
                            }
                        }
                        else
                        {
                            Logger.LogMessage("Ovation Query not returning even after '" + (attempt + 1) + "' attempts", Logger.Level.Critical);
                            _isInitialized = false;
                            return null;
                        }
                    }
                    bool itemsReturned = false;
                    // Columns 0–3 are START, END, TIMEAVERAGE and the point name from the join,
                    // all kept as strings.
                    while (adasReader.Read())
                    {
                        LordaVexPoint histPoint = new LordaVexPoint();
                        histPoint.StartOfPeriodValue = adasReader.GetValue(0).ToString();
                        histPoint.EndOfPeriodValue = adasReader.GetValue(1).ToString();
                        histPoint.AverageValueForPeriodEntered = adasReader.GetValue(2).ToString();
                        histPoint.HistTag = adasReader.GetValue(3).ToString();
                        pointsCol.Add(histPoint);
                        itemsReturned = true;
                    }
                    adasReader.Close();
                    // An empty batch result is retried one tag at a time. The times already
                    // contain '/', so the second replacement changes nothing.
                    if (!itemsReturned)
                    {

                        // Lets try getting points individually (incase of 30 days, this query can take time?)
                        pointsCol = GetPointsIndividually(tagName, startTime, endTime, serverName, dataType, datasetID, runType, dataWndSize, dataWndUnit);
                    }
                }
            return pointsCol;
        }

        /// <summary>
        /// Splits the tag list and queries each tag through GetPoint, keeping only non-null
        /// results, so the returned collection may hold fewer points than tags or none at all.
        /// After a failed tag it stops once the wait budget is above 1440 minutes.
        /// </summary>
        private LordaVexPoints GetPointsIndividually(string tagName, string startTime, string endTime, string serverName, string dataType, String datasetID, string runType, int dataWndSize, string dataWndUnit)
        {
            string singletagList = tagName;
            string[] tagListBag = singletagList.Split(',');
            string tagNameSingle = "";
            LordaVexPoints pointsCol = new LordaVexPoints();
            Logger.LogMessage("Start of getting points indiviually...", Logger.Level.Critical);

            for (int i = 0; i < tagListBag.Length; i++)
            {
                LordaVexPoint singlePointDetail = new LordaVexPoint();
                tagNameSingle = tagListBag[i];
                singlePointDetail = this.GetPoint(tagNameSingle, startTime, endTime, serverName, dataType, datasetID, runType, dataWndSize, dataWndUnit);
                if (singlePointDetail != null)
                {
                    pointsCol.Add(singlePointDetail);
                }
                else
                {
                    if (_maxTimeinMins > 1440)
                    {
                        break;
                    }
                }
            }
            Logger.LogMessage("End of getting points indiviually...", Logger.Level.Critical);
            return pointsCol;
        }

        /// <summary>
        /// Queries a single tag. Returns null when the connection cannot be restored or the query
        /// throws or returns no rows; any other exception returns the point, possibly partly
        /// filled. In simulator mode it returns random values from 0 to 99 with no HistTag.
        /// </summary>
        public LordaVexPoint GetPoint(string tagName, string startTime, string endTime, string serverName, string dataType, String datasetID, string runType, int dataWndSize, string dataWndUnit)
        {
            LordaVexPoint histPoint = new LordaVexPoint();

                Boolean dbset = false;
                if (UseSimulator)
                {
                    Random rnd = null;
                    rnd = new Random();             
                    histPoint.StartOfPeriodValue = rnd.Next(100).ToString();
                    histPoint.EndOfPeriodValue = rnd.Next(100).ToString();
                    histPoint.AverageValueForPeriodEntered = rnd.Next(100).ToString();
                    histPoint.SpotValue = rnd.Next(100).ToString();
                }
                else
                {
                    string query = "";
                    try
                    {
                        startTime = startTime.Replace("-", "/");
                        endTime = endTime.Replace("-", "/");
                        // Uses 1-minute steps here, since this is called once per tag.
                        ConnectionCheck(runType, 1);
                        if (!_isInitialized)
                        {
                            Logger.LogMessage("Historian Connection could not be restored..Timeout", Logger.Level.Critical);
                            return null;
                        }
                        query = "SELECT P.START, P.END,P.TIMEAVERAGE,C.Name FROM ProcDataColWise (#" + startTime + "#, #" + endTime + "#, IntervalCount, 1, PointNamesOnly, " + tagName + " ) P INNER JOIN cfg_pt_name C ON P.ID = C.ID";
                        Logger.LogMessage("Inside get points indiviually.Ovation Query formed :" + query, Logger.Level.Critical);
                        _command.CommandText = query;
                        IDataReader adasReader = null;
                        try
                        {
                            // CloseConnection makes closing this reader also close the shared
                            // connection, so each later query depends on ConnectionCheck reopening
                            // it.
                            adasReader = _command.ExecuteReader(CommandBehavior.CloseConnection);
                        }
                        catch
                        {
                            Logger.LogMessage("Inside get points indiviually.Ovation Historian Query not returning for point   " + query, Logger.Level.Critical);
                            if (adasReader != null)
                                adasReader.Close();
                            return null;
                        }

                        // If several rows come back, each overwrites the previous one, so the last
                        // row's values are kept. HistTag is the tag as passed, not the name
                        // column.
                        while (adasReader.Read())
                        {
                            histPoint.HistTag = tagName;
                            histPoint.StartOfPeriodValue = adasReader.GetValue(0).ToString();
                            histPoint.EndOfPeriodValue = adasReader.GetValue(1).ToString();
                            histPoint.AverageValueForPeriodEntered = adasReader.GetValue(2).ToString();
                            dbset = true;

                        }
                        if (!dbset)
                        {
                            Logger.LogMessage("Inside get points indiviually.Single Query Failed.Returned empty " + query, Logger.Level.Critical);
                        }
                        adasReader.Close();

                        if (!dbset) return null;

                    }
                    catch (Exception ex)
                    {
                        Logger.LogMessage("Inside get points indiviually.'" + ex.Message + "'", Logger.Level.Critical);
                        return histPoint;
                    }
                }
            return histPoint;
        }

        /// <summary>
        /// Makes sure the connection is usable before a query, looping while the budget is under
        /// 1440 minutes. A working connection sets Initialized and stops the loop. A lost one in
        /// AUTO_RUN shows the progress window on the first failure only, sleeps increment minutes
        /// and adds them to the budget; any other run type stops at the first failure.
        /// </summary>
        private void ConnectionCheck(string runtype, int increment)
        {
            bool hasRestored = false;
            bool isFirst = false;
            while (_maxTimeinMins < 1440)
            {
                hasRestored = CheckConnectionToHistorian();
                if (!hasRestored)
                {
                    if (runtype == "AUTO_RUN")
                    {
                        if (!isFirst)
                        {
                            ProgressIndicator.ShowProgressIndicator("Historian connection lost.Run Suspended.Waiting for connections to be restored.Remaining timeout '" + (1440 - _maxTimeinMins) + "'mins...", _appPath);
                            Logger.LogMessage("Historian connection lost.Run Suspended.Waiting for connections to be restored.Remaining timeout '" + (1440 - _maxTimeinMins) + "'mins...", Logger.Level.Critical);
                        }
                        // Example: with increment 2 and a connection that is back after five
                        // minutes, three sleeps add 6 minutes before the check succeeds.
                        System.Threading.Thread.Sleep(increment * 60 * 1000);
                        _maxTimeinMins += increment;
                        isFirst = true;
                        continue;
                    }
                    else
                    {
                        break;
                    }
                }
                else
                {
                    // Closes the progress window only if this call opened it.
                    if (isFirst)
                    {
                        ProgressIndicator.EndProgressIndicator();
                        Logger.LogMessage("Historian connection restored.Continuing with the run.Elapsed time-out '" + _maxTimeinMins + "'mins...", Logger.Level.Critical);
                        isFirst = false;
                    }
                    _isInitialized = true;
                    break;
                }
            }
            // In AUTO_RUN an exhausted budget clears Initialized and resets the budget to 0, so
            // the following call starts a fresh 24-hour wait. Other run types fail only when the
            // last check did not restore the connection, which also happens when the budget was
            // already spent on entry.
            if (runtype == "AUTO_RUN")
            {
                if (_maxTimeinMins >= 1440)
                {
                    _isInitialized = false;
                    _maxTimeinMins = 0;
                }
            }
            else
            {
                if (!hasRestored)
                {
                    _isInitialized = false;
                }
            }
        }

        /// <summary>
        /// Treats any state other than Closed or Broken, such as Open or Executing, as connected.
        /// Otherwise it reports whether OpenConnection managed to open the connection.
        /// </summary>
        private bool CheckConnectionToHistorian()
        {
            if (_connection.State == System.Data.ConnectionState.Broken || _connection.State == System.Data.ConnectionState.Closed)
            {
                return OpenConnection();
            }
            else
            {
                return true;
            }
        }
        #endregion


    }
}
