/*
 * Reads average, first, last and current (spot) values for one historian tag from an ODBC data
 * source named by a DSN, or returns random numbers when the simulator is on. Initialize(DBInfo)
 * builds the DSN connection string and creates the OdbcConnection and OdbcCommand held in fields.
 * It opens the connection once and then closes it again in its finally block, so the first
 * GetPoint call finds the connection closed and reopens it through OpenConnection. GetPoint then
 * runs four queries in a fixed order on the shared command. Each query is built by string
 * concatenation, with the tag name quote-escaped and the times written as ODBC timestamp literals.
 * The Initailize overload chooses between the database path and simulated values.
 */
using System;
using System.Data;
using System.Data.Odbc;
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
    /// the ODBC historian data source. With the simulator on,
    /// the values are generated randomly.
    /// </summary>
    public class OnlineBravoTixAdapter : IHistorian
    {
        #region Constructor

        public OnlineBravoTixAdapter()
        {

        }

        #endregion

        #region IHistorian Interface

        public void BackFill(IHistorian onLineHistorian, AsyncCallback callback)
        {
            throw new Exception("The method or operation is not implemented.");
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
            // Parse failures and query exceptions hand this point back with only HistTag set. A
            // failed reopen returns null instead.
            LordaVexPoint returnPoint = new LordaVexPoint();
            // Confirm Dummy Values
            #region CommofnCode in All Adapters

            if (UseSimulator)
            {
                // Simulated values are independent integers from 0 to 99, written as strings.
                // HistTag is not set and no connection is used.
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
                // spotFlag is set when no current value is found. The null-return check near the
                // end does not read it.
                bool spotFlag = false;


                DateTime tStart;
                DateTime tEnd;
                try
                {
                    // A failure to parse with SymConverter.Culture asserts in debug builds and
                    // returns the point without running any query.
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
                // Doubling single quotes turns a tag such as A'B into A''B, so it cannot end the
                // quoted literal. A null tag stays null and joins as an empty string, so the
                // queries then compare against ''.
                string safeTagName = EscapeSqlLiteral(tagName);
                // ODBC timestamp escapes take the time as yyyy-mm-dd hh:mm:ss, whatever the culture.
                string odbcStart = tStart.ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
                string odbcEnd = tEnd.ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
                try
                {
                    // This average counts only rows whose START_TIME equals the window start and
                    // whose END_TIME equals the window end exactly. It does not take a range of
                    // SAMP_TIME values.
                    string queryString = @"SELECT Avg(POINT_HISTORY.VALUE) FROM POINT_HISTORY
                                    WHERE POINT_HISTORY.POINT_NAME ='" + safeTagName + @"' 
                            AND 
                                ((POINT_HISTORY.START_TIME={ts '" + odbcStart + @"'})) 
                            AND ((POINT_HISTORY.END_TIME={ts '" + odbcEnd + @"'}))";

                    _command.CommandText = queryString;
                    // If reopening fails, the adapter marks itself uninitialized and the method
                    // returns null.
                    if (_connection.State == ConnectionState.Broken ||
                _connection.State == ConnectionState.Closed)
                    {
                        if (!OpenConnection())
                        {
                            _isInitialized = false;
                            return null;
                        }
                    }
                    // Reads every row and keeps the last non-null first column. An aggregate gives
                    // one row, so a NULL average leaves retVal null and sets averageFlag.
                    OdbcDataReader dataReader = _command.ExecuteReader();
                    query = "average Query Passed";
                    object retVal = null;
                    while (dataReader.Read())
                    {
                        IDataRecord rec = dataReader;
                        if (rec[0] != DBNull.Value) retVal = rec[0];
                    }
                    // The reader is closed before the command runs its next query, because a new
                    // ExecuteReader on the same connection needs the previous reader closed.
                    if (!dataReader.IsClosed) dataReader.Close();
                    if (retVal == null)
                    {
                        averageFlag = true;
                    }
                    else
                    {
                        returnPoint.AverageValueForPeriodEntered = retVal.ToString();
                    }
                    // This query uses an inclusive SAMP_TIME range and orders rows oldest first.
                    queryString = @"SELECT POINT_HISTORY.VALUE FROM POINT_HISTORY 
                            WHERE  
                                POINT_HISTORY.POINT_NAME = '" + safeTagName + @"'
                                AND 
                                    ((POINT_HISTORY.SAMP_TIME>={ts '" + odbcStart + @"'}) 
                                AND (POINT_HISTORY.SAMP_TIME<={ts '" + odbcEnd + @"'})) 
                                ORDER BY POINT_HISTORY.SAMP_TIME ";

                    _command.CommandText = queryString;


                    retVal = null;


                    dataReader = _command.ExecuteReader();
                    // Only the first row is looked at before the break. If that value is NULL,
                    // retVal stays null and startFlag is set, whereas the SQL Server adapter turns
                    // a NULL into an empty string.
                    while (dataReader.Read())
                    {
                        IDataRecord rec = dataReader;
                        if (rec[0] != DBNull.Value) retVal = rec[0];
                        break;
                    }
                    dataReader.Dispose();

                    query = "start query passed";
                    if (retVal == null)
                    {
                        startFlag = true;
                    }
                    else
                    {
                        returnPoint.StartOfPeriodValue = retVal.ToString();
                    }

                    // Appending DESC to the same text makes the first row read the newest sample
                    // in the window.
                    string queryString2 = queryString + " DESC";
                    _command.CommandText = queryString2;

                    retVal = null;
                    dataReader = _command.ExecuteReader();
                    while (dataReader.Read())
                    {
                        IDataRecord rec = dataReader;
                        if (rec[0] != DBNull.Value) retVal = rec[0];
                        break;
                    }
                    dataReader.Dispose();

                    query = "end query Passed";
                    if (retVal == null)
                    {
                        endFlag = true;
                    }
                    else
                    {
                        returnPoint.EndOfPeriodValue = retVal.ToString();
                    }
                    // The spot value comes from POINT_VALUES rather than the history table, with
                    // no time filter. If several rows match, the last non-null one read wins.
                    string queryString3 = @"SELECT POINT_VALUES.VALUE FROM POINT_VALUES 
                                    WHERE  
                                        POINT_VALUES.POINT_NAME = '" + safeTagName + @"'";

                    _command.CommandText = queryString3;

                    retVal = null;
                    dataReader = _command.ExecuteReader();
                    while (dataReader.Read())
                    {
                        IDataRecord rec = dataReader;
                        if (rec[0] != DBNull.Value) retVal = rec[0];
                    }
                    dataReader.Dispose();
                    query = "spot query passed";
                    if (retVal == null)
                    {
                        spotFlag = true;
                    }
                    else
                    {
                        returnPoint.SpotValue = retVal.ToString();
                    }
                    // Null is returned only when the start, end and average values are all
                    // missing. A spot value found on its own does not prevent the null.
                    if (startFlag && endFlag != false && averageFlag) return null;

                    return returnPoint;
                }
                catch (Exception ex)
                {
                    // On a query failure this adapter only logs and does not assert. The returned
                    // point keeps whatever values were filled before the exception.
                    Logger.LogMessage(tagName + " Failed" + query + " " + ex.StackTrace, Logger.Level.Error);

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
        /// The DSN comes from DatabaseName, and ServerName is not used. For example, DatabaseName
        /// "hist", user "u" and password "p" give "DSN=hist;UID=u;PWD=p;". A null user or password
        /// joins as an empty value.
        /// </summary>
        public void Initialize(DBInfo dbInfo)
        {
            try
            {
                _connectionString = "DSN=" + dbInfo.DatabaseName + ";"
                    + "UID=" + dbInfo.DatabaseUser + ";"
                                + "PWD=" + dbInfo.DatabasePWD
                                + ";";
                _connection = new OdbcConnection(_connectionString);
                _command = new OdbcCommand();
                _command.Connection = _connection;
                if (_connection.State == ConnectionState.Broken ||
                    _connection.State == ConnectionState.Closed)
                {
                    // This Open only checks that the DSN can be reached. The finally block closes
                    // the connection again whether or not Open succeeded, and _isInitialized
                    // reports the result of the check.
                    _connection.Open();
                }
                _isInitialized = true;
            }
            catch (Exception ex)
            {
                _isInitialized = false;
                Debug.Assert(false, ex.Message);
            }
            finally
            {
                if (_connection != null && _connection.State == ConnectionState.Open)
                {
                    _connection.Close();
                }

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

        public void SetPoints(BELLATORHistSavedSet histSavedSet, LordaVexPoints histPoints, IHistorian historian)
        {
            throw new Exception("The method or operation is not implemented.");
        }
        #endregion
        #region private functions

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
        /// connection gives false, as does any exception from Open or from a connection that was
        /// never created.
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
            catch (Exception)
            {
                return retVal;
            }
            return retVal;
        }

        /// <summary>
        /// Doubles only single quotes, and is applied to the tag name wherever GetPoint puts it
        /// inside a single-quoted literal. Null is passed through unchanged.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
        #endregion


        // membervariables
        private string _connectionString;
        /// <summary>
        /// Created by Initialize(DBInfo) and shared by all four queries in GetPoint. The connection
        /// is closed after initialization and stays open after the first GetPoint call reopens it.
        /// </summary>
        private OdbcConnection _connection;
        private OdbcCommand _command;
        private bool _isInitialized;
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
            DBInfo dbInfo = new DBInfo();
            dbInfo = Utils.XMLUtils.SGTXmlSerializer.DeserializeXML(appPath + "\\BravoTixConfig.xml", typeof(DBInfo)) as DBInfo;
            // Connection settings come from BravoTixConfig.xml under appPath, and dbManagerObj is
            // not used. If the result is not a DBInfo, Initialize fails inside its try block and
            // leaves the adapter uninitialized.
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
        /// this isection is added to read the configuraiton information for online adaptors
        /// </summary>
        public void Initailize(BELLATOROnlineAdaptorConnection onlineConnectionObj, string applicationStartUpPath)
        {
            // With the simulator off, this initializes from the DBInfo registered for ConnectID,
            // or does nothing if none is found. With the simulator on, the adapter reports itself
            // initialized without creating a connection.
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

        public LordaVexPoints GetPoints(string tagName, string startTime, string endTime, string serverName, string dataType, string datasetID, string runType, int dataWndSize, string dataWndUnit)
        {
            return null;
        }
    }
    #endregion

}
