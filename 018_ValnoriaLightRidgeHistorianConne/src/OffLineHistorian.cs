/*
 * Stores and reads historian snapshots in a local database through a DBManager, so saved periods,
 * their per-tag point values and the hist-tag map can be used without a live historian.
 * Initialize(DBInfo) must succeed first, because every query and write goes through the manager it
 * creates. Queries build WHERE clauses from quote-escaped strings and fill collections through the
 * manager. The two PrepareCollection overloads load caches that the matching GetPoint overloads
 * then search. SetPoints records a saved set with its points and adds its ID to a shared exclusion
 * list, which BackFill hands to a background InternalBackFill that asks an online historian for
 * values of newly mapped tags.
 */
using Valnoria.BusinessObjects;
using Valnoria.Database;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.Options;
using DBOptions = Valnoria.LightRidge.Options.DBOptions;
using Valnoria.Utils;
using System;
using System.Collections;
using System.Text;

namespace Valnoria.LightRidge.HistorianConnect
{
	/// <summary>
	/// Offline IHistorian backed by a local database: saved periods (BELLATORHistSavedSets), their point
	/// values and the hist-tag map. Members with no offline meaning are empty, return
	/// null/-1/false, or throw.
	/// </summary>
	public class OffLineHistorian : IHistorian
	{

		/// <summary>
		/// Assigned only in Initialize(DBInfo); no other method creates it, so that overload must
		/// run before any query, commit or backfill.
		/// </summary>
		Valnoria.Database.DBManager _dbManager;
        private bool _useSimulator;
		/// <summary>
		/// Cache for one data set, filled by PrepareCollection(dataSetID) and searched by hist tag
		/// in the nine-argument GetPoint.
		/// </summary>
		LordaVexPoints points = new LordaVexPoints();
		/// <summary>
		/// Cache for one hist tag, filled by PrepareCollection(startTime, endTime, histTag) and
		/// searched by data set ID in GetPoint(dataSetID).
		/// </summary>
		LordaVexPointsByHistTag pointsByHistTag = new LordaVexPointsByHistTag();
		bool _initialized = false;
		bool _isFirstTime = false;
		LordaVexConnection _ohSettings = null;
		/// <summary>
		/// IDs of saved sets whose points are already stored; SetPoints adds to it and
		/// InternalBackFill skips these sets.
		/// </summary>
		ArrayList _excludeDataSetIDs = new ArrayList();

		public OffLineHistorian()
		{			
		}

		/// <summary>
		/// Doubles each single quote so the value stays inside the quoted SQL literal it is pasted
		/// into, e.g. a'b becomes a''b; null stays null, which string concatenation turns into an
		/// empty string.
		/// </summary>
		private static string EscapeSql(string value)
		{
			return value == null ? null : value.Replace("'", "''");
		}

		public void Login(string username,string password)
		{ 
		}

		/// <summary>
		/// A historian connection object cannot drive the local database, so this overload only
		/// leaves the instance marked uninitialized.
		/// </summary>
		public void Initialize(LordaVexConnection connectionInfo)
		{
			_initialized = false;
		}

		public void Initialize(DBOptions.DBInfo connectionInfo)
		{
			try
			{
				_dbManager = new Valnoria.Database.DBManager(connectionInfo);
				// Initialized becomes true only when the manager is built and TestConnection
				// succeeds; an exception from either step is swallowed and reported as false.
				if(_dbManager.TestConnection(connectionInfo))
					_initialized = true;
				else 
					_initialized = false;
			}
			catch(Exception)
			{
				_initialized = false;
			}
		}

		public string[] GetTags()
		{
			return null;
		}

		public BELLATORHistSavedSets GetSavedSets()
		{
			try
			{
				BELLATORHistSavedSets savedSets = new BELLATORHistSavedSets();
				_dbManager.PopulateCollection(savedSets);
				return savedSets;
			}
			catch
			{
				// Any failure yields null rather than an empty collection, so callers must check
				// for null.
				return null;
			}
		}

		public void PrepareCollection(string dataSetID)
		{
			// Both the list and its hash are cleared so lookups cannot return rows left from a
			// previously prepared data set.
			points.Clear();
			points.ClearHash();
			_dbManager.PopulateCollection(points," WHERE DataSetID = '" + EscapeSql(dataSetID) + "'");
		}

		public void PrepareCollection(string startTime,string endTime,string histTag)
		{
			pointsByHistTag.Clear();
			pointsByHistTag.ClearHash();
			_dbManager.PopulateCollection(pointsByHistTag," WHERE HistTag = '" + EscapeSql(histTag) + "'");
		}

		public LordaVexPoint GetPoint(string tagName,string startTime,string endTime,string serverName,string dataType,string datasetID,string runType,int dataWndSize,string dataWndUnit)
		{
			// Looks up only by tagName in the set loaded by the last PrepareCollection(dataSetID)
			// call.
			return points.GetHistPointFromHistTag(tagName);
		}

		public string GetPoint(string dataSetID)
		{
			// Reads the average value for this data set from the rows loaded by the last
			// PrepareCollection(startTime, endTime, histTag) call.
			return pointsByHistTag.GetAvgValueFromDataSetID(dataSetID);
		}
		
		public void SetPoints(BELLATORHistSavedSet histSavedSet,LordaVexPoints histPoints,IHistorian onLineHistorian)
		{
			// The saved set row is written before and outside the transaction, so a failed point
			// insert rolls back only the points and the set row remains.
			_dbManager.CommitObject(histSavedSet);
			_dbManager.BeginTransaction();
			try
			{
				_dbManager.ExecuteBatchInsert(histPoints);
				_dbManager.CommitTransaction();
			}
			catch
			{
				_dbManager.RollbackTransaction();
				throw;
			}
			// Reached only after the commit, so a failed insert leaves the set off the exclusion
			// list and a later backfill still fills it.
			ExcludeDataSetIDs.Add(histSavedSet.ID);
		}

		public BELLATORHistSavedSet GetSavedSetFromName(string startTime,string endTime,out ArrayList arrOldHistTags)
		{
			BELLATORHistSavedSet histSavedSet = new BELLATORHistSavedSet();
			arrOldHistTags = null;
			// A new BELLATORHistSavedSet holds an ID before the lookup; if PopulateObject finds no row
			// the ID is unchanged and null is returned, leaving arrOldHistTags null.
			string savedTSettingID = histSavedSet.ID;
			_dbManager.PopulateObject(histSavedSet,typeof(BELLATORHistSavedSet)," WHERE StartTime='" + EscapeSql(startTime) + "' AND EndTime='" + EscapeSql(endTime) + "'");
			if(savedTSettingID == histSavedSet.ID)
				return null;

			// The returned tag list holds every mapped hist tag, loaded with no condition, not
			// just tags belonging to the found set.
			arrOldHistTags = new ArrayList();
			BELLATORHistTagMaps tagMaps = new BELLATORHistTagMaps();
			_dbManager.PopulateCollection(tagMaps);
			foreach(BELLATORHistTagMap map in tagMaps)
				arrOldHistTags.Add(map.HistTag);
            return histSavedSet;
        }

        public ArrayList ExcludeDataSetIDs
        {
            get
            {
                return _excludeDataSetIDs;
            }
        }

        public void BackFill(IHistorian onLineHistorian, AsyncCallback callback)
        {
            InternalBackFillDel internalBackFillDel = new InternalBackFillDel(InternalBackFill);
            // Runs InternalBackFill on a thread-pool thread; the delegate is passed as the async
            // state so the callback can reach it through IAsyncResult.AsyncState and call
            // EndInvoke to collect the result or any exception.
            internalBackFillDel.BeginInvoke(onLineHistorian, ExcludeDataSetIDs, callback, internalBackFillDel);
        }

        /// <summary>
        /// Adds map rows only for tags in BELLATORModel.HistDatas that have no row yet, and for each
        /// such tag one point per saved set not in excludeDataSetIDList. Map rows and points are
        /// inserted in one transaction, so a failure leaves neither half written. The parameter is
        /// not read; the ExcludeDataSetIDs property is checked instead.
        /// </summary>
        public void InternalBackFill(IHistorian onLineHistorian, ArrayList excludeDataSetIDList)
        {
            BELLATORHistTagMaps histTagMaps = new BELLATORHistTagMaps();
            _dbManager.PopulateCollection(histTagMaps);

            LordaVexPoints backFillPoints = new LordaVexPoints();
            BELLATORHistTagMaps newBackFillTagMaps = new BELLATORHistTagMaps();

            BELLATORHistSavedSets existingHistorianSavedSets = GetSavedSets();
            BELLATORHistDatas histDatas = BELLATORModel.HistDatas;
            foreach (BELLATORHistData histData in histDatas)
            {
                // Tags already in the map are skipped entirely, so only tags mapped for the first
                // time get map rows and points.
                BELLATORHistTagMap histTagMap = histTagMaps.GetHistTagMapFromHistTagUID(histData.HistTagUID);

                //If histtag mapping not there, add the new histtag mapping to the table
                if (histTagMap == null)
                {
                    DateTime createdTime = onLineHistorian.GetCreationDateTime(histData.HistTag, histData.ServerID);

                    BELLATORHistTagMap newHistTagMap = new BELLATORHistTagMap();
                    newHistTagMap.HistTagUID = histData.HistTagUID;
                    newHistTagMap.HistTag = histData.HistTag;
                    newHistTagMap.CreatedTime = createdTime;
                    newBackFillTagMaps.Add(newHistTagMap);

                    foreach (BELLATORHistSavedSet histSavedSet in existingHistorianSavedSets)
                    {
                        //This set has been already backfilled. No need to get the values again.
                        if (ExcludeDataSetIDs.Contains(histSavedSet.ID))
                        {
                            continue;
                        }

                        // Positive when the tag was created after the set began, e.g. created
                        // 10:00 and set start 09:00 gives +3600 seconds; created 08:00 gives -3600
                        // and the value is fetched online.
                        TimeSpan totalTime = createdTime.Subtract(histSavedSet.StartTime);

                        //if the tag was created after the saved set's start time, mark it as newly created
                        if (totalTime.TotalSeconds > 0)
                        {
                            LordaVexPoint point = new LordaVexPoint();
                            point.DataSetID = histSavedSet.ID;
                            point.HistTag = histData.HistTag;
                            // The tag did not exist for the whole period, so the three value
                            // fields carry a marker text instead of historian data.
                            point.StartOfPeriodValue = "Tag Newly Created";
                            point.EndOfPeriodValue = "Tag Newly Created";
                            point.AverageValueForPeriodEntered = "Tag Newly Created";
                            point.StartTime = histSavedSet.StartTime.ToString(SymConverter.Culture);
                            point.EndTime = histSavedSet.EndTime.ToString(SymConverter.Culture);

                            backFillPoints.Add(point);
                        }
                        else
                        {
                            // Values come from the online historian for the saved set's time
                            // range, with the times formatted using SymConverter.Culture.
                            LordaVexPoint point = onLineHistorian.GetPoint(histData.HistTag, histSavedSet.StartTime.ToString(SymConverter.Culture), histSavedSet.EndTime.ToString(SymConverter.Culture), histData.ServerID, histData.MeasType, null, null, 0, null);

                            // Null values from the online historian are stored as empty strings.
                            if (point.EndOfPeriodValue == null)
                            {
                                point.EndOfPeriodValue = "";
                            }
                            if (point.AverageValueForPeriodEntered == null)
                            {
                                point.AverageValueForPeriodEntered = "";
                            }
                            if (point.StartOfPeriodValue == null)
                            {
                                point.StartOfPeriodValue = "";
                            }
                            // The set's ID and times overwrite whatever the online point carried,
                            // tying the row to this saved set.
                            point.DataSetID = histSavedSet.ID;
                            point.StartTime = histSavedSet.StartTime.ToString(SymConverter.Culture);
                            point.EndTime = histSavedSet.EndTime.ToString(SymConverter.Culture);
                            backFillPoints.Add(point);
                        }
                    }
                }
            }

            // Map rows and points are inserted together, and a failure rethrows after rollback so
            // the async caller sees it at EndInvoke.
            _dbManager.BeginTransaction();
            try
            {
                _dbManager.ExecuteBatchInsert(newBackFillTagMaps);
                _dbManager.ExecuteBatchInsert(backFillPoints);
                _dbManager.CommitTransaction();
            }
            catch
            {
                _dbManager.RollbackTransaction();
                throw;
            }
        }

		public void Logout()
		{
		}

		public string GetSetIDFromStartEndTime(string startTime,string endTime)
		{
			BELLATORHistSavedSet histSavedSet = new BELLATORHistSavedSet();
            // Sentinel ID: if PopulateObject finds no matching row the ID stays "-1" and null is
            // returned.
            histSavedSet.ID = "-1";
            _dbManager.PopulateObject(histSavedSet, histSavedSet.GetType(), " WHERE StartTime ='" + EscapeSql(startTime) + "' AND EndTime = '" + EscapeSql(endTime) + "'");

            if ((histSavedSet!=null) && (histSavedSet.ID != "-1"))
			{
				return histSavedSet.ID;
			}
			return null;
		}
		public bool SetPoint(string tagName,string serverName,float val,DateTime time)
		{
			return false;
		}

		public DateTime GetCreationDateTime(string tagName,string serverName)
		{
			BELLATORHistTagMaps histTagMaps = new BELLATORHistTagMaps();
			_dbManager.PopulateCollection(histTagMaps," where HistTag = '" + EscapeSql(tagName) + "'");

			//If the histtag itself never saved offline, datetime returned will be 01-JAN-0001
            if (histTagMaps.Count == 0)
				return new DateTime(1,1,1);
			else
                return DateTime.Now;
		}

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

		public void CommitCollection(object customCollection)
		{
			_dbManager.CommitCollection(customCollection);
		}

		public void CommitObject(object obj)
		{
			_dbManager.CommitObject(obj);
		}

		public BELLATORManualEntryHistorianDataSet GetManualEntryHistDataSet(string startTime,string endTime)
		{
			BELLATORManualEntryHistorianDataSets manualEntryHistDataSets = new BELLATORManualEntryHistorianDataSets();
			// Access and SQL Server each get their own date comparison; for ORACLE and any other
			// type the condition stays empty, so no time filter is added.
			string condition = "";
			//All the validity period greater than the start and endtime of the data set
			if(_dbManager.DatabaseType == Valnoria.Globals.Enums.DBType.Access)
			{
				condition = " WHERE CDATE(EffectiveTime) <= CDATE('" + EscapeSql(endTime) + "')" ;
			}
			else if(_dbManager.DatabaseType == Valnoria.Globals.Enums.DBType.SQL)
			{
				// Style 20 parses text in the yyyy-mm-dd hh:mi:ss form, so EffectiveTime and
				// endTime must be stored and passed in that format.
				condition = " WHERE (CONVERT(datetime, EffectiveTime, 20) <= CONVERT(datetime, '" + EscapeSql(endTime) + "', 20))";
			}
			else if(_dbManager.DatabaseType == Valnoria.Globals.Enums.DBType.ORACLE)
			{

			}
			_dbManager.PopulateCollection(manualEntryHistDataSets,condition);
			BELLATORManualEntryHistorianDataSet manualEntryHistDataSet = new BELLATORManualEntryHistorianDataSet();
			// With no matching row, a new empty data set object is returned instead of null.
			if(manualEntryHistDataSets.Count > 0)
			{
				manualEntryHistDataSets.SortByEffectiveTime();
				manualEntryHistDataSet = manualEntryHistDataSets[0];
			}
			return manualEntryHistDataSet;
		}

		public BELLATORManualEntryHistorianDataSetDatas GetManualEntryHistDataSetDatas(string dataSetID)
		{
			BELLATORManualEntryHistorianDataSetDatas manualEntryHistDataSetDatas = new BELLATORManualEntryHistorianDataSetDatas();
			_dbManager.PopulateCollection(manualEntryHistDataSetDatas," WHERE DataSetID = '" + EscapeSql(dataSetID) + "'" );
			return manualEntryHistDataSetDatas;
		}

		public BELLATORManualEntryHistorianDataSetDatas GetManualEntryHistDataSetDatasByHistTag(string histTag)
		{
			BELLATORManualEntryHistorianDataSetDatas histDataSetDatas = new BELLATORManualEntryHistorianDataSetDatas();
			_dbManager.PopulateCollection(histDataSetDatas," WHERE HistTag = '" + EscapeSql(histTag) + "'");
			return histDataSetDatas;
		}

		#region IHistorian Members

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
		/// These members have no offline implementation and throw a plain Exception when called.
		/// </summary>
		public Valnoria.LightRidge.BusinessObjects.LordaVexPoint GetPoint(object obj)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public void CloseConnection()
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public bool OpenConnection()
		{
			throw new Exception("The method or operation is not implemented.");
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

		public void Initialize(string appPath, DBManager dbManagerObj)
		{
		}

		public int Connect(string serverName, StringBuilder errString, int maxErrorStringCount)
		{
			// Always reports failure, since the offline historian has no server to connect to.
			return -1;
		}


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

		public void Initailize(BELLATOROnlineAdaptorConnection onlineConnectionObj, string applicationStartUpPath)
		{
		}

		public LordaVexPoints GetPoints(string tagName, string startTime, string endTime, string serverName, string dataType, string datasetID, string runType, int dataWndSize, string dataWndUnit)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		#endregion

	}
}
