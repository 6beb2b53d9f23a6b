/*
 * Reads three summary values for one historian tag over a time window from a SQL Server
 * POINT_HISTORY table, or returns random numbers when the simulator is on. Initialize(DBInfo)
 * builds the connection string, creates the one SqlConnection and SqlCommand that the class keeps
 * in fields, and opens the connection. GetPoint then reuses that command for its average,
 * first-value and last-value queries in turn, and reopens the connection first if it is closed or
 * broken. The Initailize overload either fetches connection settings through the model's online
 * adaptor connections and calls Initialize, or switches to simulated values without touching the
 * database. Every query shares one command object, so two GetPoint calls running at once on one
 * instance would overwrite each other's command text and parameters.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.HistorianConnect;
using Valnoria.LightRidge.Options.DBOptions;
using Valnoria.Utils.MessageLogger;
using System.Diagnostics;
using Valnoria.Database;

namespace Valnoria.LightRidge
{

    #region IHistorian Implementation 
    /// <summary>
    /// This class is an Implementation of IHistorian interface for 
    /// the SQL Server historian database. With the simulator on,
    /// the values are generated randomly.
    /// </summary>
    public class BravoTixAdapter : IHistorian
    {
        #region Constructor

        public BravoTixAdapter()
        {

        }

        #endregion

        #region IHistorian Interface

        public void BackFill(IHistorian onLineHistorian, AsyncCallback callback)
        {
        }


        public System.Collections.ArrayList ExcludeDataSetIDs
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public DateTime GetCreationDateTime(string tagName, string serverName)
        {
            return DateTime.Now;
        }

        public LordaVexPoint GetPoint(object obj)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public string GetPoint(string dataSetID)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public LordaVexPoint GetPoint(string tagName, string startTime, string endTime, string serverName, string dataType, string datasetID, string runType, int dataWndSize, string dataWndUnit)
        {
            // A parse failure or a query exception returns this object with only HistTag set, so
            // the caller gets a partly filled point instead of an exception.
            LordaVexPoint returnPoint = new LordaVexPoint();
            // Confirm Dummy Values
            #region CommofnCode in All Adapters

            if (UseSimulator)
            {
                // Each of the four values is a separate integer from 0 to 99, turned into a string
                // such as "42". No database access happens on this path, and HistTag stays unset.
                Random random = null;
                random = new Random();
                returnPoint.StartOfPeriodValue = random.Next(100).ToString();
                returnPoint.EndOfPeriodValue = random.Next(100).ToString();
                returnPoint.AverageValueForPeriodEntered = random.Next(100).ToString();
                returnPoint.SpotValue = random.Next(100).ToString();
                return returnPoint;
            }
            #endregion
            else
            {
                returnPoint.HistTag = tagName;
                bool startFlag = false;
                bool endFlag = false;
                bool averageFlag = false;


                DateTime tStart;
                DateTime tEnd;
                try
                {
                    // Both strings must follow the date format of SymConverter.Culture. A failure
                    // asserts in debug builds and returns the point with only HistTag filled.
                    tStart = DateTime.Parse(startTime, SymConverter.Culture);
                }
                catch (Exception ex)
                {
                    Debug.Assert(false, ex.Message);
                    return returnPoint;
                }
                try
                {
                    tEnd = DateTime.Parse(endTime, SymConverter.Culture);
                }
                catch (Exception ex)
                {
                    Debug.Assert(false, ex.Message);
                    return returnPoint;
                }

                string query = "noquery passed";
                try
                {
                    // Averages every sample of the tag whose SAMP_TIME lies in the inclusive
                    // window. The tag and times are bound as parameters rather than joined into
                    // the text.
                    string queryString = @"SELECT avg(POINT_HISTORY.VALUE) FROM POINT_HISTORY  
                                        WHERE POINT_HISTORY.POINT_NAME = @tagName
                                            AND (POINT_HISTORY.SAMP_TIME BETWEEN 
                                                @startTime AND @endTime)";

                    _command.CommandText = queryString;
                    // The command object is shared across calls. Without this Clear, AddWithValue
                    // would add a second set of parameters with the same names on every call after
                    // the first.
                    _command.Parameters.Clear();
                    _command.Parameters.AddWithValue("@tagName", (object)tagName ?? DBNull.Value);
                    _command.Parameters.AddWithValue("@startTime", tStart);
                    _command.Parameters.AddWithValue("@endTime", tEnd);
                    // If reopening fails, the adapter marks itself uninitialized and returns null.
                    // A parse failure, by contrast, returns a point.
                    if (_connection.State == ConnectionState.Broken || _connection.State == ConnectionState.Closed)
                    {
                        if (!OpenConnection())
                        {
                            _isInitialized = false;
                            return null;
                        }
                    }
                    // AVG over no matching rows yields a DBNull row, not a null reference, so both
                    // null and DBNull set averageFlag.
                    object retVal = _command.ExecuteScalar();
                    // query records the last step that succeeded, so the catch block can log how
                    // far the method got.
                    query = "Average Query Passed";
                    if (retVal == null || retVal == DBNull.Value)
                    {
                        averageFlag = true;
                    }
                    else
                    {
                        returnPoint.AverageValueForPeriodEntered = retVal.ToString();
                    }





                    // Returns the oldest sample in the window. It keeps the three parameters
                    // already bound, so only the command text changes.
                    queryString = @"SELECT top 1 POINT_HISTORY.VALUE FROM POINT_HISTORY 
                                WHERE  
                                    POINT_HISTORY.POINT_NAME = @tagName
                                    AND 
                                        (POINT_HISTORY.SAMP_TIME 
                                        BETWEEN @startTime AND @endTime)
                                        ORDER BY POINT_HISTORY.SAMP_TIME ";

                    _command.CommandText = queryString;


                    retVal = null;


                    retVal = _command.ExecuteScalar();
                    query = "Start of Value Query Passed";
                    // ExecuteScalar returns null when no row matches, so startFlag is set only
                    // when the window is empty. A stored NULL comes back as DBNull, whose ToString
                    // gives an empty string.
                    if (retVal == null)
                    {
                        startFlag = true;
                    }
                    else
                    {
                        returnPoint.StartOfPeriodValue = retVal.ToString();
                    }

                    // Adding DESC after the ORDER BY turns the same query into one that picks the
                    // newest sample in the window.
                    string queryString2 = queryString + " DESC";
                    _command.CommandText = queryString2;

                    retVal = null;
                    retVal = _command.ExecuteScalar();
                    query = "End of Value Query Passed";
                    if (retVal == null)
                    {
                        endFlag = true;
                    }
                    else
                    {
                        returnPoint.EndOfPeriodValue = retVal.ToString();
                    }

                    // Null comes back only when all three queries found nothing. If any one of
                    // them succeeded, the partly filled point is returned. SpotValue is never set
                    // on this path.
                    if (startFlag && endFlag != false && averageFlag) return null;

                    return returnPoint;
                }
                catch (Exception ex)
                {
                    // The log holds the tag, the last step that passed, the stack trace and then
                    // the failing command text as a separate entry.
                    Logger.LogMessage(tagName + " Failed" + query + " " + ex.StackTrace, Logger.Level.Error);
                    Debug.Assert(false, tagName + " Failed" + query + " " + ex.StackTrace);
                    Logger.LogMessage(_command.CommandText, Logger.Level.Error);
                    return returnPoint;
                }
            }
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
        /// Uses Windows integrated security when the user or password is null, empty or whitespace.
        /// For example, ServerName "srv" and DatabaseName "db" give
        /// "Server=srv;Database=db;Integrated Security=SSPI". Otherwise the user and password go
        /// into the string with Trusted_Connection=False. Any failure, including a failed Open,
        /// leaves _isInitialized false and is not rethrown.
        /// </summary>
        public void Initialize(DBInfo dbInfo)
        {
            try
            {
                // Assume secured Application
                if (dbInfo.DatabaseUser == null || dbInfo.DatabasePWD == null)
                {
                    _connectionString = "Server=" + dbInfo.ServerName + ";" +
                                "Database=" + dbInfo.DatabaseName + ";" +
                                "Integrated Security=SSPI";
                }
                else
                {
                    if (dbInfo.DatabaseUser.Trim() == string.Empty
                        || dbInfo.DatabasePWD.Trim() == string.Empty)
                    {
                        _connectionString = "Server=" + dbInfo.ServerName + ";" +
                                        "Database=" + dbInfo.DatabaseName + ";" +
                                        "Integrated Security=SSPI";
                    }
                    else
                    {
                        _connectionString = "Server=" + dbInfo.ServerName + ";" +
                                        "Database=" + dbInfo.DatabaseName + ";" +
                                        "User ID=" + dbInfo.DatabaseUser + ";" +
                                        "Password=" + dbInfo.DatabasePWD + ";" +
                                        "Trusted_Connection=False";
                    }
                }
                // Each call replaces the previous connection and command with new ones. The old
                // connection is not closed here.
                _connection = new SqlConnection(_connectionString);
                _command = new SqlCommand();
                _command.Connection = _connection;
                if (_connection.State == ConnectionState.Broken ||
                    _connection.State == ConnectionState.Closed)
                {
                    _connection.Open();
                }
                _isInitialized = true;
            }
            catch (Exception)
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
            set
            {
                _isInitialized = value;
            }
            get
            {
                return _isInitialized;
            }
        }

        public void Login(string username, string password)
        {
        }

        public void Logout()
        {
        }

        public void PrepareCollection(string startTime, string endTime, string histTag)
        {
        }

        public void PrepareCollection(string dataSetID)
        {
        }
        public bool SetPoint(string tagName, string serverName, float val, DateTime time)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void SetPoints(BELLATORHistSavedSet histSavedSet, LordaVexPoints histPoints, IHistorian historian)
        {

        }
        #endregion
        #region private functions

        /// <summary>
        /// Does nothing when no connection exists yet or when the connection is not open.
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

        /// <summary>
        /// Returns true only when it actually opened a closed or broken connection. An already open
        /// connection gives false. An exception from Open, or from a connection that Initialize
        /// never created, is caught and also gives false.
        /// </summary>
        public bool OpenConnection()
        {
            bool retVal = false;
            try
            {
                if (_connection.State == ConnectionState.Broken ||
                _connection.State == ConnectionState.Closed)
                {
                    _connection.Open();
                    retVal = true;
                }
            }
            catch
            {
                return retVal;
            }
            return retVal;
        }
        #endregion


        // membervariables
        private string _connectionString;
        /// <summary>
        /// Created by Initialize(DBInfo) and shared by every query in GetPoint. GetPoint leaves the
        /// connection open between calls.
        /// </summary>
        private SqlConnection _connection;
        private SqlCommand _command;
        private bool _isInitialized;
        /// <summary>
        /// Read and written only through IsFirstRunCycle.
        /// </summary>
        private bool _isFirstTime;
        private bool _useSimulator;

        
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

        public void Initialize(string appPath, DBManager dbManagerObj)
        {
            DBInfo dbInfo=new DBInfo() ;
            // Reads the connection settings from BravoTixConfig.xml in appPath; dbManagerObj
            // is not used.
            dbInfo = Utils.XMLUtils.SGTXmlSerializer.DeserializeXML(appPath + "\\BravoTixConfig.xml", typeof(DBInfo)) as DBInfo;
            // If the file does not deserialize to a DBInfo, the as cast yields null.
            // Initialize(DBInfo) then fails inside its try block and leaves the adapter
            // uninitialized.
            Initialize(dbInfo);
        }

        public int Connect(string serverName, System.Text.StringBuilder errString, int maxErrorStringCount)
        {
            return -1;
        }

        public bool UseSimulator
        {
            set { _useSimulator = value; }
            get
            {
                return _useSimulator;
            }
        }

        /// <summary>
        /// With the simulator off, this looks up the DBInfo by ConnectID and initializes from it.
        /// If the lookup returns null, no connection is made and _isInitialized keeps its previous
        /// value. With the simulator on, the adapter reports itself initialized without any
        /// connection.
        /// </summary>
        public void Initailize(BELLATOROnlineAdaptorConnection onlineConnectionObj, string applicationStartUpPath)
        {
            if (onlineConnectionObj.UseSimulator == false)
            {
                DBInfo retValDBInfo = BELLATORModel.ChildModel.OnlineAdaptorConnections.GetOnlineAdeptorDBInfo(onlineConnectionObj.ConnectID);
                if (retValDBInfo != null)
                {
                    Initialize(retValDBInfo);
                }
                this._useSimulator = false;
            }
            else
            {
                this._isInitialized = true;
                this._useSimulator = true;
            }
        }

        public LordaVexPoints  GetPoints(string tagName, string startTime, string endTime, string serverName, string dataType, string datasetID, string runType, int dataWndSize, string dataWndUnit)
        {
            return null;
        }
    }
    #endregion

}
