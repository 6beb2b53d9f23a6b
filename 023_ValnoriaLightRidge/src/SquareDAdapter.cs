/*
 * Reads one tag's readings from a SQL Server sample log and returns a point holding the
 * start-of-period value, the end-of-period value and the period average. An Initialize overload
 * runs first. It builds a connection string, one connection and one reusable command, and it sets
 * the interval padding. GetPoint splits a "device+topic" tag, parses the requested times and, on a
 * first run cycle, widens them into a search window through GetExpandedDataWnd. It then queries
 * exact samples, nearest samples and the newest samples, with NextProcessInterpolation searching
 * deeper when both ends land on one sample. Finally it averages the period and linearly
 * interpolates both ends through InterpolateValue. The query methods share the command, the
 * requested times, the window bounds and the raw start and end values through instance fields.
 */
#region Namespaces

using System;
using System.Data;
using System.Text;

using System.Data.SqlClient;


using Valnoria.LightRidge.HistorianConnect;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.Options.DBOptions;
using Valnoria.BusinessObjects;
using Valnoria.Utils.XMLUtils;
using Valnoria.Utils.MessageLogger;
using Valnoria.Database;

#endregion

namespace Valnoria.LightRidge
{
    /// <summary>
    /// A single instance keeps one connection, one command and the state of each call in fields, so
    /// concurrent GetPoint calls on the same instance would overwrite each other's window, times
    /// and raw values. Many of the interface members throw or return fixed values.
    /// </summary>
    public class SquareDAdapter : IHistorian
    {
        #region Private Variables

        /// <summary>
        /// Built by Initialize(DBInfo) from the server, database and credentials. It uses Windows
        /// authentication when no user and password are given.
        /// </summary>
        private string _connectionString;
        /// <summary>
        /// The only connection the adapter uses. GetPoint reopens it when it is closed and closes
        /// it again on every path that runs a query.
        /// </summary>
        private SqlConnection _connection;
        /// <summary>
        /// The only command for every query. PrepareCommand swaps its text and parameters, so each
        /// reader must be closed before the next command runs.
        /// </summary>
        private SqlCommand _command;
        private bool _isInitialized = false;
        /// <summary>
        /// Backs IsFirstRunCycle. Only when it is true does GetPoint recompute the search window.
        /// </summary>
        private bool _isFirstTime;
        /// <summary>
        /// Extra padding in minutes, added on both sides of the window outside the advance-now run
        /// type. It is parsed from DBInfo.IntervalUnits and stays 0 if Initialize(DBInfo) never
        /// reached that step.
        /// </summary>
        private int _intervalUnits = 0;
        /// <summary>
        /// The requested start and end, parsed in GetPoint. InterpolateValue measures from these to
        /// place the result on the line between two samples.
        /// </summary>
        private DateTime _originalStartTime;
        private DateTime _originalEndTime;
        /// <summary>
        /// Lower and upper bounds of the search window, used by the fallback and the newest-sample
        /// queries. They keep their last values between calls until GetExpandedDataWnd sets them
        /// again.
        /// </summary>
        private DateTime _calculatedSDataTime;
        private DateTime _calculatedEDataTime;
        /// <summary>
        /// Raw sample text of the samples chosen for the start and end. Each "+" tag call resets
        /// both to "". An empty value stops the final interpolation.
        /// </summary>
        private string _originalStartValue;
        private string _originalEndValue;
        private bool _print;
        /// <summary>
        /// When set, GetPoint returns random values and never touches the database. Initailize sets
        /// it from the connection object.
        /// </summary>
        private bool _useSimulator;

        #endregion


        #region Constructor

        /// <summary>
        /// Nothing is set up here. Unless the simulator is on, an Initialize overload has to build
        /// the connection before GetPoint, because GetPoint reads _connection.State.
        /// </summary>
        public SquareDAdapter()
        {
        }

        #endregion

        /// <summary>
        ///		To get the start and end time range = +/- data avaregaing interval.
        /// </summary>
        /// <param name="dtStartTime">Startig Time</param>
        /// <param name="dtEndTime">Ending Time</param>
        public void GetExpandedDataWnd(DateTime dtStartTime, DateTime dtEndTime, int dataWndSize, string dataWndUnit, string runType)
        {
            // Integer division truncates an odd size. A 15 Min window gives 7 minutes on each
            // side, not 7.5.
            int dataWnd = dataWndSize / 2;
            TimeSpan newTimeSpan = new TimeSpan();
            // The unit is matched exactly and is case-sensitive. Any other text leaves a zero
            // span, so the start and end are not widened.
            if (dataWndUnit == "Min")
            {
                newTimeSpan = new TimeSpan(0, dataWnd, 0);
            }
            else if (dataWndUnit == "Sec")
            {
                newTimeSpan = new TimeSpan(0, 0, dataWnd);
            }
            else if (dataWndUnit == "Hr")
            {
                newTimeSpan = new TimeSpan(dataWnd, 0, 0);
            }
            // The start time moved back and the end time moved forward by half the window, e.g.
            // 10:00 to 11:00 with a 30 Min window gives 09:45 to 11:15; the search window is built
            // around these points.
            DateTime realStartTime = dtStartTime.Subtract(newTimeSpan);
            DateTime realEndTime = dtEndTime.Add(newTimeSpan);
            // In this run type the lower bound moves to four hours before the end time and the
            // upper bound is the widened end time.
            if (runType == "SINGLE_RUN_ADVANCE_NOW")
            {
                // In this run type the lower bound ignores the requested start time and the
                // interval padding. A 12:00 end time gives a lower bound of 08:00.
                newTimeSpan = new TimeSpan(4, 0, 0);        // 4 hour interval
                CalculatedSDataTime = dtEndTime.Subtract(newTimeSpan);
                CalculatedEDataTime = realEndTime;
            }
            else
            {
                // The padding is read as minutes whatever unit the data window used.
                newTimeSpan = new TimeSpan(0, _intervalUnits, 0);
                // E.g. 09:45 to 11:15 with 5 interval units gives a window of 09:40 to 11:20.
                CalculatedEDataTime = realEndTime.Add(newTimeSpan);
                CalculatedSDataTime = realStartTime.Subtract(newTimeSpan);
            }
            
        }

        // For Backfilling
        public void BackFill(IHistorian onLineHistorian, AsyncCallback callback)
        { throw new Exception("The method or operation is not implemented."); }

        /// <summary>
        /// Each of these interface members either throws on every call or returns a fixed value,
        /// whatever the arguments.
        /// </summary>
        public System.Collections.ArrayList ExcludeDataSetIDs
        { get { throw new Exception("The method or operation is not implemented."); } }

        /// <summary>
        /// Returns the current local time whatever tag or server is given.
        /// </summary>
        public DateTime GetCreationDateTime(String tagName, String serverName)
        { return DateTime.Now; }

        /// <summary>
        /// Always null.
        /// </summary>
        public LordaVexPoint GetPoint(object obj)
        { return null; }

        public string GetPoint(string dataSetID)
        { throw new Exception("The method or operation is not implemented."); }

        /// <summary>
        /// Lower bound of the fallback and newest-sample queries. GetExpandedDataWnd sets it, and
        /// the property is public so callers can read or replace it.
        /// </summary>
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

        /// <summary>
        /// Holds the raw text of the sample chosen for the start. Several query loops write it, and
        /// InterpolateValue receives it as the start value.
        /// </summary>
        public string OriginalStartValue
        {
            get { return _originalStartValue; }
            set { _originalStartValue = value; }
        }

        public string OriginalEndValue
        {
            get { return _originalEndValue; }
            set { _originalEndValue = value; }
        }

        /// <summary>
        /// Only the property and one tag check in GetPoint touch this flag. Setting it changes
        /// nothing else in this class.
        /// </summary>
        public bool Print
        {
            get { return _print; }
            set { _print = value; }
        }

        /// <summary>
        /// Returns LordaVexPoint object which represents the Start,End and Average
        /// values for the time specified for a particular tag. 
        /// </summary>
        public LordaVexPoint GetPoint(string tagName, string startTime, string endTime, string serverName, string dataType, string datasetID, string runType, int dataWndSize, string dataWndUnit)
        {
            LordaVexPoint point = new LordaVexPoint();                         // Assigns a point defined as below      
            DateTime historianPointStartTime;
            DateTime historianPointEndTime;
            string[] strarr;
            string deviceID;
            string topicID;
            IDataReader dr;

            bool startValueExists = false;
            bool endValueExists = false;
            bool connResult;

            string StartquerySt;
            string EndquerySt;
            string AvgquerySt;
            int count;
            bool process;
            object average;
            string interpolatedStartTime;
            string interpolatedEndTime;
            int rowNumber;
            System.Random rndValue;

            if (tagName == "1090+1621")
            {
                this.Print = true;
            }

            // Returns three random whole numbers from 0 to 99 as text. It sets no times and no
            // HistTag, and it returns before the connection is checked, so a simulator instance
            // works without Initialize.
            if (UseSimulator)
            {
                rndValue = null;
                rndValue = new Random();
                point.StartOfPeriodValue = rndValue.Next(100).ToString();
                point.EndOfPeriodValue = rndValue.Next(100).ToString();
                point.AverageValueForPeriodEntered = rndValue.Next(100).ToString();
                return point;
            }

            // A tag without "+" skips every query and returns a point whose fields were never
            // filled.
            if (tagName.Contains("+"))
            {
                // "12+34" gives device "12" and topic "34". Any parts after a second "+" are
                // ignored.
                strarr = tagName.Split('+');
                deviceID = strarr[0];
                topicID = strarr[1];

                point.HistTag = tagName;
                dr = null;
                startValueExists = false;
                endValueExists = false;
                // These are reset on each call because they are fields that the interpolation test
                // near the end reads. Otherwise the raw values of an earlier tag could leak into
                // this one.
                OriginalStartValue = "";
                OriginalEndValue = "";

                //parsing the start 
                try
                {
                    // The times are parsed with SymConverter.Culture. A string that cannot be
                    // parsed returns the point with only HistTag set, before any query runs.
                    historianPointStartTime = DateTime.Parse(startTime, SymConverter.Culture);
                }
                catch
                {
                    return point;
                }
                try
                {
                    historianPointEndTime = DateTime.Parse(endTime, SymConverter.Culture);
                }
                catch
                {
                    return point;
                }
                // Saved for InterpolateValue, which cannot see these locals.
                _originalStartTime = historianPointStartTime;
                _originalEndTime = historianPointEndTime;

                try
                {

                    // On later cycles the window computed by an earlier call is reused. If it was
                    // never computed, both bounds are DateTime.MinValue.
                    if (IsFirstRunCycle == true)
                        GetExpandedDataWnd(historianPointStartTime, historianPointEndTime, dataWndSize, dataWndUnit, runType);
                    // Each successful call ends by closing the connection, so in practice every
                    // call after the first reopens it here.
                    if (_connection.State == ConnectionState.Broken || _connection.State == ConnectionState.Closed)
                    {
                        connResult = OpenConnection();
                        if (!connResult)
                        {
                            _isInitialized = false;
                            // Returns null, not an empty point, and marks the adapter
                            // uninitialized. Callers must check for null before reading the point.
                            return null;
                        }
                    }

                    // Matches only a sample whose SAMPLE_TIME equals the requested time exactly.
                    // If several rows match, the last row read wins.
                    StartquerySt = @"SELECT a.[sample],b.SAMPLE_TIME
                                        FROM log_sample_values AS a,LOG_SAMPLES AS b WHERE b.SAMPLE_ID = a.SAMPLE_ID
                                    AND (a.TOPIC_ID = @topicID) AND (b.DEVICE_ID = @deviceID)          
                                        AND (b.SAMPLE_TIME = @fromTime) ";


                    // @toTime is bound but not used by this query, because PrepareCommand always
                    // binds all four parameters.
                    PrepareCommand(StartquerySt, deviceID, topicID, historianPointStartTime, historianPointStartTime);
                    dr = _command.ExecuteReader();
                    while (dr.Read())
                    {
                        point.StartOfPeriodValue = dr.GetValue(0).ToString();
                        OriginalStartValue = dr.GetValue(0).ToString();
                        point.StartTime = dr.GetValue(1).ToString();
                        startValueExists = true;
                    }
                    // The reader has to be closed here, because the shared command runs again next
                    // on the same connection, and SqlClient allows one open reader per connection
                    // unless multiple active result sets are enabled.
                    dr.Close();

                    // For End of Period Value
                    EndquerySt = @"SELECT a.[sample],b.SAMPLE_TIME
                                    FROM log_sample_values AS a,LOG_SAMPLES AS b WHERE b.SAMPLE_ID = a.SAMPLE_ID
                                AND (a.TOPIC_ID = @topicID) AND (b.DEVICE_ID = @deviceID)          
                                    AND (b.SAMPLE_TIME = @fromTime) ";

                    PrepareCommand(EndquerySt, deviceID, topicID, historianPointEndTime, historianPointEndTime);
                    dr = _command.ExecuteReader();
                    while (dr.Read())
                    {
                        point.EndOfPeriodValue = dr.GetValue(0).ToString();
                        OriginalEndValue = dr.GetValue(0).ToString();
                        point.EndTime = dr.GetValue(1).ToString();
                        endValueExists = true;
                    }
                    dr.Close();

                    // The nearest-sample fallback runs only for data type "N". For any other type
                    // a missing exact sample stays missing until the newest-sample search below.
                    if (((startValueExists == false) || (endValueExists == false)) && (dataType == "N"))
                    {
                        #region search for data in given template

                        // Takes the latest sample at or before the requested start, as far back as
                        // the window's lower bound. With a 10:00 start and a 09:40 bound, samples
                        // at 09:45 and 09:55 give the 09:55 one.
                        StartquerySt = @"SELECT top 1 a.[sample],b.SAMPLE_TIME
                                        FROM log_sample_values AS a,LOG_SAMPLES AS b WHERE b.SAMPLE_ID = a.SAMPLE_ID
                                    AND (a.TOPIC_ID = @topicID) AND (b.DEVICE_ID = @deviceID)          
                                        AND (b.SAMPLE_TIME 
                                        BETWEEN @fromTime AND @toTime)
                                    ORDER BY b.SAMPLE_TIME DESC ";
                        PrepareCommand(StartquerySt, deviceID, topicID, CalculatedSDataTime, historianPointStartTime);
                        dr = _command.ExecuteReader();
                        while (dr.Read())
                        {
                            point.StartOfPeriodValue = dr.GetValue(0).ToString();
                            OriginalStartValue = dr.GetValue(0).ToString();
                            point.StartTime = dr.GetValue(1).ToString();
                            startValueExists = true;
                        }
                        dr.Close();

                        // For End of Period Value
                        EndquerySt = @"SELECT top 1 a.[sample],b.SAMPLE_TIME
                                    FROM log_sample_values AS a,LOG_SAMPLES AS b WHERE b.SAMPLE_ID = a.SAMPLE_ID
                                AND (a.TOPIC_ID = @topicID) AND (b.DEVICE_ID = @deviceID)          
                                    AND (b.SAMPLE_TIME 
                                    BETWEEN @fromTime AND @toTime)
                                ORDER BY b.SAMPLE_TIME ";
                        // Ascending order with TOP 1 picks the first sample at or after the
                        // requested end, up to the window's upper bound.
                        PrepareCommand(EndquerySt, deviceID, topicID, historianPointEndTime, CalculatedEDataTime);
                        dr = _command.ExecuteReader();
                        while (dr.Read())
                        {
                            point.EndOfPeriodValue = dr.GetValue(0).ToString();
                            OriginalEndValue = dr.GetValue(0).ToString();
                            point.EndTime = dr.GetValue(1).ToString();
                            endValueExists = true;
                        }
                        dr.Close();
                        #endregion
                    }

                    // && binds tighter than ||, so this reads as (a start row was found but its
                    // value text is empty) or (an end row was found but its value text is empty).
                    // A NULL sample turns into "" through ToString.
                    if (((point.StartOfPeriodValue == "") || (point.StartOfPeriodValue == null)) && (startValueExists == true) || ((point.EndOfPeriodValue == "") || (point.EndOfPeriodValue == null)) && (endValueExists == true))
                    {
                        process = false;
                        count = 2;
                        StartquerySt = @"SELECT top 2 a.[sample],b.SAMPLE_TIME
                                        FROM log_sample_values AS a,LOG_SAMPLES AS b WHERE b.SAMPLE_ID = a.SAMPLE_ID
                                    AND (a.TOPIC_ID = @topicID) AND (b.DEVICE_ID = @deviceID)          
                                        AND (b.SAMPLE_TIME 
                                        BETWEEN @fromTime AND @toTime)
                                    ORDER BY b.SAMPLE_TIME Desc ";

                        // The newest row in the window becomes the end and the second newest
                        // becomes the start. If only one row comes back, only the end changes and
                        // the start keeps its earlier value.
                        PrepareCommand(StartquerySt, deviceID, topicID, CalculatedSDataTime, CalculatedEDataTime);
                        rowNumber = 1;
                        dr = _command.ExecuteReader();
                        while (dr.Read())
                        {
                            if (rowNumber == 1)
                            {
                                point.EndOfPeriodValue = dr.GetValue(0).ToString();
                                OriginalEndValue = dr.GetValue(0).ToString();
                                point.EndTime = dr.GetValue(1).ToString();
                                rowNumber++;
                            }
                            else if (rowNumber > 1)
                            {
                                point.StartOfPeriodValue = dr.GetValue(0).ToString();
                                OriginalStartValue = dr.GetValue(0).ToString();
                                point.StartTime = dr.GetValue(1).ToString();
                            }
                        }
                        dr.Close();
                        // These are set to the values NextProcessInterpolation expects. Its first
                        // pass starts from count 1, so it accepts every row.
                        process = false;
                        rowNumber = 1;
                        count = 1;

                        // Equal times mean both ends refer to the same sample, or both are still
                        // null because no rows came back. In either case the deeper search runs.
                        if (point.StartTime == point.EndTime)
                        { NextProcessInterpolation(point, deviceID, topicID, ref dr, ref StartquerySt, ref count, ref rowNumber, ref process); }

                    }
                    else if (((startValueExists == true) && (endValueExists == false)) || ((startValueExists == false) && (endValueExists == true)))
                    {

                        StartquerySt = "";
                        StartquerySt = @"SELECT top 2 a.[sample],b.SAMPLE_TIME
                                        FROM log_sample_values AS a,LOG_SAMPLES AS b WHERE b.SAMPLE_ID = a.SAMPLE_ID
                                    AND (a.TOPIC_ID = @topicID) AND (b.DEVICE_ID = @deviceID)          
                                        AND (b.SAMPLE_TIME 
                                        BETWEEN @fromTime AND @toTime)
                                    ORDER BY b.SAMPLE_TIME Desc ";

                        PrepareCommand(StartquerySt, deviceID, topicID, CalculatedSDataTime, CalculatedEDataTime);
                        rowNumber = 1;
                        dr = _command.ExecuteReader();
                        while (dr.Read())
                        {
                            if (rowNumber == 1)
                            {
                                point.EndOfPeriodValue = dr.GetValue(0).ToString();
                                OriginalEndValue = dr.GetValue(0).ToString();
                                point.EndTime = dr.GetValue(1).ToString();
                                rowNumber++;
                            }
                            else if (rowNumber > 1)
                            {
                                point.StartOfPeriodValue = dr.GetValue(0).ToString();
                                OriginalStartValue = dr.GetValue(0).ToString();
                                point.StartTime = dr.GetValue(1).ToString();
                            }
                        }
                        dr.Close();
                        process = false;
                        rowNumber = 1;
                        count = 1;

                        if (point.StartTime == point.EndTime)
                        { NextProcessInterpolation(point, deviceID, topicID, ref dr, ref StartquerySt, ref count, ref rowNumber, ref process); }
                    }
                    
                    // The average is taken only when both earlier searches set their flags. The
                    // two-newest-samples searches never set these flags. The average covers the
                    // requested period, not the widened window.
                    if ((startValueExists == true) && (endValueExists == true))
                    {
                        AvgquerySt = @"SELECT avg(a.[sample])
                                FROM log_sample_values AS a,LOG_SAMPLES AS b WHERE b.SAMPLE_ID = a.SAMPLE_ID
                                AND (a.TOPIC_ID = @topicID)
                                    AND (b.DEVICE_ID = @deviceID)
                                    AND (b.SAMPLE_TIME BETWEEN 
                                        @fromTime AND @toTime)";
                        PrepareCommand(AvgquerySt, deviceID, topicID, historianPointStartTime, historianPointEndTime);
                        // When no sample falls in the period, SQL AVG returns NULL and
                        // ExecuteScalar gives DBNull.Value, not null, so the average becomes "".
                        average = _command.ExecuteScalar();
                        if (average != null)
                        {
                            point.AverageValueForPeriodEntered = average.ToString();
                        }
                       
                    }
                    // The sample times are kept before the point's times are overwritten with the
                    // requested strings. InterpolateValue needs the times of the samples.
                    interpolatedStartTime = point.StartTime;
                    interpolatedEndTime = point.EndTime;
                    if ((OriginalStartValue != null) && (OriginalStartValue != "") && (OriginalEndValue != null) && (OriginalEndValue != "") && (point.StartTime != null) && (point.EndTime != null))
                    {
                        // The start value is moved onto the line through the two samples, at the
                        // requested start time. With 100 at 09:50 and 120 at 10:10, a 10:00 start
                        // gives 0.5 × 20 + 100 = 110.
                        point.StartOfPeriodValue = InterpolateValue(OriginalStartValue, OriginalEndValue, "Start", interpolatedStartTime, interpolatedEndTime);
                        point.StartTime = startTime;
                        point.EndOfPeriodValue = InterpolateValue(OriginalStartValue, OriginalEndValue, "End", interpolatedStartTime, interpolatedEndTime);
                        point.EndTime = endTime;
                    }
                    // The finally block closes the connection as well. This check keeps the close
                    // from running on a connection that is already closed.
                    if (_connection.State == ConnectionState.Open)
                    {
                        _connection.Close();
                    }
                    return point;
                }
                catch (Exception ex)
                {
                    if (_connection.State == ConnectionState.Open)
                    {
                        _connection.Close();
                    }
                    Logger.LogMessage("Timeout Caused in SquareD for point : " + tagName, Logger.Level.ERROR);
                    point.StartOfPeriodValue = "Timeout Caused";
                    point.EndOfPeriodValue = "Timeout Caused";
                    point.AverageValueForPeriodEntered = "Timeout Caused";
                    return point;
                }
                finally
                {
                    if (_connection.State == ConnectionState.Open)
                    {
                        _connection.Close();
                    }
                }
            }
            else
            {
                // Closes a connection that Initialize may have left open, even though no query ran
                // for this tag.
                if (_connection.State == ConnectionState.Open)
                {
                    _connection.Close();
                }
                return point;
            }
        }

        /// <summary>
        /// The single command is reused. Clearing the parameters first keeps the previous query's
        /// values from piling up. All four parameters are bound each time, and queries that do not
        /// use one ignore it.
        /// </summary>
        private void PrepareCommand(string query, string deviceID, string topicID, DateTime fromTime, DateTime toTime)
        {
            _command.CommandText = query;
            _command.Parameters.Clear();
            _command.Parameters.AddWithValue("@topicID", topicID);
            _command.Parameters.AddWithValue("@deviceID", deviceID);
            _command.Parameters.AddWithValue("@fromTime", fromTime);
            _command.Parameters.AddWithValue("@toTime", toTime);
        }

        // This method gives the next process interpolation if the data is not found.

        private void NextProcessInterpolation(LordaVexPoint point, string deviceID, string topicID, ref IDataReader reader, ref string query, ref int count, ref int rowNumber, ref bool nextProcess)
        {

            // First pass, with count 1 from the caller. Row 1 becomes the end, and rows 2 and 3
            // overwrite the start, so the start is the third newest sample.
            if (point.StartTime == point.EndTime)
            {
                nextProcess = true;
                query = @"SELECT top 3 a.[sample],b.SAMPLE_TIME
                                        FROM log_sample_values AS a,LOG_SAMPLES AS b WHERE b.SAMPLE_ID = a.SAMPLE_ID
                                    AND (a.TOPIC_ID = @topicID) AND (b.DEVICE_ID = @deviceID)          
                                        AND (b.SAMPLE_TIME 
                                        BETWEEN @fromTime AND @toTime)
                                    ORDER BY b.SAMPLE_TIME Desc ";
                PrepareCommand(query, deviceID, topicID, CalculatedSDataTime, CalculatedEDataTime);
                reader = _command.ExecuteReader();
                rowNumber = 1;
                while (reader.Read())
                {
                    // The counter rises before the test. The threshold of each pass decides how
                    // many of the newest rows are skipped.
                    count = count + 1;
                    if (count > 1)
                    {
                        if (rowNumber == 1)
                        {
                            point.EndOfPeriodValue = reader.GetValue(0).ToString();
                            OriginalEndValue = reader.GetValue(0).ToString();
                            point.EndTime = reader.GetValue(1).ToString();
                            rowNumber++;
                        }
                        else if (rowNumber > 1)
                        {
                            point.StartOfPeriodValue = reader.GetValue(0).ToString();
                            OriginalStartValue = reader.GetValue(0).ToString();
                            point.StartTime = reader.GetValue(1).ToString();
                        }
                    }
                }
                reader.Close();
            }
            // Second pass. Resetting count to 1 with a threshold of 2 skips row 1. Row 2 becomes
            // the end and rows 3 and 4 overwrite the start.
            if (point.StartTime == point.EndTime)
            {
                nextProcess = true;
                query = @"SELECT top 4 a.[sample],b.SAMPLE_TIME
                                        FROM log_sample_values AS a,LOG_SAMPLES AS b WHERE b.SAMPLE_ID = a.SAMPLE_ID
                                    AND (a.TOPIC_ID = @topicID) AND (b.DEVICE_ID = @deviceID)          
                                        AND (b.SAMPLE_TIME 
                                        BETWEEN @fromTime AND @toTime)
                                    ORDER BY b.SAMPLE_TIME Desc ";
                PrepareCommand(query, deviceID, topicID, CalculatedSDataTime, CalculatedEDataTime);
                reader = _command.ExecuteReader();
                count = 1;
                rowNumber = 1;
                while (reader.Read())
                {
                    count = count + 1;
                    if (count > 2)
                    {
                        if (rowNumber == 1)
                        {
                            point.EndOfPeriodValue = reader.GetValue(0).ToString();
                            OriginalEndValue = reader.GetValue(0).ToString();
                            point.EndTime = reader.GetValue(1).ToString();
                            rowNumber++;
                        }
                        else if (rowNumber > 1)
                        {
                            point.StartOfPeriodValue = reader.GetValue(0).ToString();
                            OriginalStartValue = reader.GetValue(0).ToString();
                            point.StartTime = reader.GetValue(1).ToString();
                        }
                    }
                }
                reader.Close();
            }
            // Third pass. Rows 1 and 2 are skipped, row 3 becomes the end and the start ends as
            // row 5.
            if (point.EndTime == point.StartTime)
            {
                nextProcess = true;
                query = @"SELECT top 5 a.[sample],b.SAMPLE_TIME
                                        FROM log_sample_values AS a,LOG_SAMPLES AS b WHERE b.SAMPLE_ID = a.SAMPLE_ID
                                    AND (a.TOPIC_ID = @topicID) AND (b.DEVICE_ID = @deviceID)          
                                        AND (b.SAMPLE_TIME 
                                        BETWEEN @fromTime AND @toTime)
                                    ORDER BY b.SAMPLE_TIME Desc ";
                PrepareCommand(query, deviceID, topicID, CalculatedSDataTime, CalculatedEDataTime);
                reader = _command.ExecuteReader();
                count = 1;
                rowNumber = 1;
                while (reader.Read())
                {
                    count = count + 1;
                    if (count > 3)
                    {
                        if (rowNumber == 1)
                        {
                            point.EndOfPeriodValue = reader.GetValue(0).ToString();
                            OriginalEndValue = reader.GetValue(0).ToString();
                            point.EndTime = reader.GetValue(1).ToString();
                            rowNumber++;
                        }
                        else if (rowNumber > 1)
                        {
                            point.StartOfPeriodValue = reader.GetValue(0).ToString();
                            OriginalStartValue = reader.GetValue(0).ToString();
                            point.StartTime = reader.GetValue(1).ToString();
                        }
                    }
                }
                reader.Close();
            }
            // Last pass. Row 4 becomes the end and row 6 the start. If the times still match after
            // this, they are left equal.
            if (point.EndTime == point.StartTime)
            {
                nextProcess = true;
                query = @"SELECT top 6 a.[sample],b.SAMPLE_TIME
                                        FROM log_sample_values AS a,LOG_SAMPLES AS b WHERE b.SAMPLE_ID = a.SAMPLE_ID
                                    AND (a.TOPIC_ID = @topicID) AND (b.DEVICE_ID = @deviceID)          
                                        AND (b.SAMPLE_TIME 
                                        BETWEEN @fromTime AND @toTime)
                                    ORDER BY b.SAMPLE_TIME Desc ";
                PrepareCommand(query, deviceID, topicID, CalculatedSDataTime, CalculatedEDataTime);
                reader = _command.ExecuteReader();
                count = 1;
                rowNumber = 1;
                while (reader.Read())
                {
                    count = count + 1;
                    if (count > 4)
                    {
                        if (rowNumber == 1)
                        {
                            point.EndOfPeriodValue = reader.GetValue(0).ToString();
                            OriginalEndValue = reader.GetValue(0).ToString();
                            point.EndTime = reader.GetValue(1).ToString();
                            rowNumber++;
                        }
                        else if (rowNumber > 1)
                        {
                            point.StartOfPeriodValue = reader.GetValue(0).ToString();
                            OriginalStartValue = reader.GetValue(0).ToString();
                            point.StartTime = reader.GetValue(1).ToString();
                        }
                    }
                }
                reader.Close();
            }
        }

        /// <summary>
        /// Monday maps to "1" and Sunday to "7". Enum names do not depend on culture, so every
        /// DayOfWeek value hits a case.
        /// </summary>
        private string GetDayOfWeek(DateTime dt)
        {
            string dayName = dt.DayOfWeek.ToString();
            string dayString = string.Empty;
            switch (dayName)
            {
                case "Monday":
                    dayString = "1";
                    break;

                case "Tuesday":
                    dayString = "2";
                    break;

                case "Wednesday":
                    dayString = "3";
                    break;

                case "Thursday":
                    dayString = "4";
                    break;

                case "Friday":
                    dayString = "5";
                    break;

                case "Saturday":
                    dayString = "6";
                    break;

                case "Sunday":
                    dayString = "7";
                    break;
            }
            return dayString;
        }

        /// <summary>
        /// Evaluates the straight line through two samples at the requested start or end time, and
        /// returns the result as text. Any value type other than "Start" or "End" returns "0".
        /// </summary>
        private string InterpolateValue(string startvalue, string endValue, string valueType, string sampleStarttime, string sampleEndTime)
        {
            double interpolateValue = 0;
            // The sample times were written by the reader's ToString, in the current culture,
            // so they are read back in it.
            DateTime interpolatedStartTime = DateTime.Parse(sampleStarttime);
            DateTime interpolatedEndTime = DateTime.Parse(sampleEndTime);

            TimeSpan timeDiffOrigStTi = new TimeSpan();
            TimeSpan timeDiffIntTime = new TimeSpan();
            if (valueType == "Start")
            {
                // This offset can be negative, or longer than the gap between the samples. The
                // formula then extrapolates: with 100 at 10:00, 120 at 10:20 and a 09:50 start,
                // the result is -0.5 × 20 + 100 = 90.
                timeDiffOrigStTi = _originalStartTime - interpolatedStartTime;
                // If both sample times are equal, the sample value is used as it is instead of
                // dividing by zero hours.
                timeDiffIntTime = interpolatedEndTime - interpolatedStartTime;
                if (timeDiffIntTime.TotalHours == 0)
                    interpolateValue = double.Parse(startvalue);
                else
                    interpolateValue = ((timeDiffOrigStTi.TotalHours) / timeDiffIntTime.TotalHours) * ((double.Parse(endValue)) - (double.Parse(startvalue))) + double.Parse(startvalue);
            }
            else if (valueType == "End")
            {
                // The end uses the same line, measured from the earlier sample to the requested
                // end. With 100 at 10:00, 120 at 11:00 and an 10:30 end, the result is 110.
                timeDiffOrigStTi = _originalEndTime - interpolatedStartTime;
                timeDiffIntTime = interpolatedEndTime - interpolatedStartTime;
                if (timeDiffIntTime.TotalHours == 0)
                    interpolateValue = double.Parse(endValue);
                else
                    interpolateValue = ((timeDiffOrigStTi.TotalHours) / timeDiffIntTime.TotalHours) * ((double.Parse(endValue)) - (double.Parse(startvalue))) + double.Parse(startvalue);
            }
            // The result is written in the current culture with full precision, not rounded.
            return interpolateValue.ToString();
        }

        public BELLATORHistSavedSets GetSavedSets()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public string GetSetIDFromStartEndTime(string startTime, string endTime)
        { throw new Exception("The method or operation is not implemented."); }

        public string[] GetTags()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public LordaVexConnection HistorianConnectionObj
        {
            get { throw new Exception("The method or operation is not implemented."); }
            set { throw new Exception("The method or operation is not implemented."); }
        }

        public void Initialize(DBInfo dbInfo)
        {
            try
            {
                // Both null means Windows authentication. If only one is null, the Trim below
                // throws and the catch leaves the adapter uninitialized.
                if (dbInfo.DatabaseUser == null && dbInfo.DatabasePWD == null)
                {
                    this._connectionString = "Server=" + dbInfo.ServerName + ";Database=" + dbInfo.DatabaseName + ";Integrated Security=SSPI";
                }
                else
                {
                    // Blank or whitespace-only values for both also fall back to Windows
                    // authentication.
                    if (dbInfo.DatabaseUser.Trim() == string.Empty && dbInfo.DatabasePWD.Trim() == string.Empty)
                    {
                        this._connectionString = "Server=" + dbInfo.ServerName + ";Database=" + dbInfo.DatabaseName + ";Integrated Security=SSPI";
                    }
                    else
                    { 
                        // The user and password are placed into the string as they are.
                        // Trusted_Connection=False makes SQL Server authentication be used.
                        this._connectionString = "Server=" + dbInfo.ServerName + ";Database=" + dbInfo.DatabaseName + ";User ID=" + dbInfo.DatabaseUser + ";Password=" + dbInfo.DatabasePWD + ";Trusted_Connection=False";
                    }
                }
                this._connection = new SqlConnection(_connectionString);
                this._command = new SqlCommand();
                this._command.Connection = this._connection;
                // int.Parse throws on a null or non-numeric value. The catch then marks the
                // adapter uninitialized even though the connection object already exists.
                this._intervalUnits = int.Parse(dbInfo.IntervalUnits);
                // A new SqlConnection starts Closed, so this always tries to open it. A server
                // that cannot be reached ends in the catch.
                if (this._connection.State == ConnectionState.Broken || this._connection.State == ConnectionState.Closed)
                {
                    this._connection.Open();
                }
                _isInitialized = true;
            }
            catch (Exception exc)
            {
                _isInitialized = false;
            }
        }

        public void Initialize(LordaVexConnection connectionInfo)
        { } 
        
        public bool Initialized
        {
            get { return this._isInitialized; }
            set { this._isInitialized = value; }
        }

        /// <summary>
        /// Decides whether GetPoint recomputes the search window. It is never set inside this
        /// class.
        /// </summary>
        public bool IsFirstRunCycle
        { get { return this._isFirstTime; } set { this._isFirstTime = value;} }

        public void Login(string username, string password)
        { }

        public void Logout()
        { }

        public void PrepareCollection(string startTime, string endTime, string histTag)
        { }

        public void PrepareCollection(string dataSetID)
        { }

        public bool SetPoint(string tagName, string serverName, float val, DateTime time)
        { throw new Exception("The method or operation is not implemented."); }

        public void SetPoints(BELLATORHistSavedSet histSavedSet, LordaVexPoints histPoints, IHistorian historian)
        { }


        /// <summary>
        /// Does nothing if Initialize never created a connection, or if the connection is not open.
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
        /// Returns true only when this call actually opened the connection. An already open
        /// connection returns false, and so does a null connection, because the
        /// NullReferenceException is caught.
        /// </summary>
        public bool OpenConnection()
        {
            bool con = false;
            try
            {
                if ((_connection.State == ConnectionState.Broken) || (_connection.State == ConnectionState.Closed))
                {
                    _connection.Open();
                    con = true;
                }
            }
            catch
            {
                return false;
            }
            return con;
        } 

        /// <summary>
        /// Initialize with the location where the configuration file exists. 
        /// </summary>
        public void Initialize(string appPath, DBManager dbManagerObj)
        {
            DBInfo dbInfoObj = new DBInfo();
            // The configuration file read is static. Any changes in the database means that the user
            // needs to change the config file.   
            dbInfoObj = SGTXmlSerializer.DeserializeXML((appPath + "\\SquareDConfig.xml"), typeof(DBInfo)) as DBInfo;
            Initialize(dbInfoObj);
        }

        /// <summary>
        /// Always returns -1 and writes nothing to errString.
        /// </summary>
        public int Connect(string serverName, StringBuilder errString, int maxErrorStringCount)
        { return -1; }

        public bool UseSimulator
        {
            get { return _useSimulator; }
            set { _useSimulator = value; }
        }

        /// <summary>
        /// Outside simulator mode the database settings come from the model's online adaptor
        /// connections, looked up by ConnectID. When none are found Initialize is skipped, so
        /// Initialized keeps its old value and no connection is built.
        /// </summary>
        public void Initailize(BELLATOROnlineAdaptorConnection onlineConnectionObj, string applicationStartUpPath)
        {
            if (!(onlineConnectionObj.UseSimulator))
            {
                DBInfo dbOfflineInfo = BELLATORModel.ChildModel.OnlineAdaptorConnections.GetOnlineAdeptorDBInfo(onlineConnectionObj.ConnectID);
                if (dbOfflineInfo != null)
                {
                    Initialize(dbOfflineInfo);
                }
                _useSimulator = false;
            }
            else
            {
                // Marks the adapter ready without building a connection, because GetPoint returns
                // random values before it touches the connection.
                this._useSimulator = true;
                this._isInitialized = true;
            }
        }

        /// <summary>
        /// Always null. Callers have to use GetPoint once per tag.
        /// </summary>
        public LordaVexPoints GetPoints(string tagName, string startTime, string endTime, string serverName, string dataType, string datasetID, string runType, int dataWndSize, string dataWndUnit)
        { return null; }
}
}
