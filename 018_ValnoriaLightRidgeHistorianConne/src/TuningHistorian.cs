/*
 * Stores historian data in a local database and reads it back through DBManager. Saved sets are
 * time windows. Points are per-tag values recorded for one set. Reads fill cached collections or
 * return new ones, mostly by appending a WHERE suffix to PopulateCollection. SetPoints writes a
 * set with its points and records the set's ID so a later BackFill in the same instance skips it.
 * BackFill runs on a worker thread: it asks an online historian about tags that have no tag map
 * yet, then inserts the results in one transaction. Every data member uses _dbManager, so an
 * Initialize overload must have assigned it first.
 */
using System;
using System.IO;
using System.Text;
using System.Data;
using System.Data.OleDb;
using System.Collections;
using System.Runtime.Remoting.Messaging;
using Valnoria.Globals;
using Valnoria.Database;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.Options;
using DBOptions = Valnoria.LightRidge.Options.DBOptions;
using DBType = Valnoria.Globals.Enums.DBType;

namespace Valnoria.LightRidge.HistorianConnect
{	
	public class TuningHistorian: IHistorian
	{
		/// <summary>
		/// Assigned only by the Initialize overloads. Every query and commit below dereferences it,
		/// so calling them first throws NullReferenceException.
		/// </summary>
		private DBManager _dbManager;
		private bool _useSimulator;
		/// <summary>
		/// Cache for one data set, filled by PrepareCollectionByDataSetID and read by the
		/// nine-argument GetPoint.
		/// </summary>
		LordaVexPoints points=new LordaVexPoints();
		/// <summary>
		/// Cache keyed by hist tag, filled by the PrepareCollection overloads and read by
		/// GetPoint(string).
		/// </summary>
		LordaVexPointsByHistTag pointsByHistTag=new LordaVexPointsByHistTag();
		private bool _initialized=false;		
		/// <summary>
		/// IDs of sets written by SetPoints during this instance's lifetime; InternalBackFill
		/// checks them through the ExcludeDataSetIDs property.
		/// </summary>
		private ArrayList _excludeDataSetIDs=new ArrayList();
		public TuningHistorian()
		{
		}

		#region IHistorian Members

		public void Login(string username,string password)
		{
		}

		public void Initialize(LordaVexConnection connectionInfo)
		{
			string appPath=@"E:\Projects\DesktopApplication\ExternalLib\BELLATOR.mdb";
			
			DBOptions.DBInfo objDBInfo=new DBOptions.DBInfo("","",0,DBType.MSXMLRecordset,appPath);
			
			try
			{
				_dbManager=new DBManager(objDBInfo);
				_initialized=false;
			}
			catch
			{
				_initialized=false;
			}
		}

		/// <summary>
		/// For a file-based MSXMLRecordset store, a missing file returns early and leaves
		/// _dbManager and Initialized unchanged. Otherwise Initialized follows TestConnection, and
		/// any exception sets it to false.
		/// </summary>
		public void Initialize(DBOptions.DBInfo connectionInfo)
		{			
			try
			{
				if (connectionInfo.DatabaseType==DBType.MSXMLRecordset)
				{
					if (! System.IO.File.Exists(connectionInfo.DatabaseFilePath))
						return;
				}
				_dbManager=new DBManager(connectionInfo);
				if (_dbManager.TestConnection(connectionInfo))
				{
					_initialized=true;
				}
				else
				{
					_initialized=false;
				}
			}
			catch (System.Exception)
			{
				_initialized=false;
			}
		}

		public string[] GetTags()
		{
			return null;
		}

		/// <summary>
		/// Loads every saved set. Any exception is swallowed and null is returned, so callers must
		/// test for null.
		/// </summary>
		public BELLATORHistSavedSets GetSavedSets()
		{
			try
			{
				BELLATORHistSavedSets objSets=new BELLATORHistSavedSets();
			
				_dbManager.PopulateCollection(objSets);
				return objSets;
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// The file store parses both bounds with SymConverter.Culture and filters in memory with
		/// inclusive bounds. Other stores filter in SQL with strict bounds. A set starting exactly
		/// at startTime is therefore kept on the first path but dropped on the second. A parse
		/// failure is caught and returns null.
		/// </summary>
		public BELLATORHistSavedSets GetSavedSets(string startTime,string endTime)
		{		
			try
			{
				BELLATORHistSavedSets filtSets=new BELLATORHistSavedSets();
				if (_dbManager.DatabaseInfo.DatabaseType==DBType.MSXMLRecordset)
				{
					DateTime dtStartTime=DateTime.Parse(startTime,SymConverter.Culture);
					DateTime dtEndTime=DateTime.Parse(endTime, SymConverter.Culture);
					BELLATORHistSavedSets objAllSets=new BELLATORHistSavedSets();
					_dbManager.PopulateCollection(objAllSets);
					foreach(BELLATORHistSavedSet objSet in objAllSets)
					{
						if (objSet.StartTime>=dtStartTime && objSet.EndTime<=dtEndTime)
						{
							filtSets.Add(objSet);
						}
					}

				}
				else
				{
					_dbManager.PopulateCollection(filtSets," WHERE CAST(StartTime as datetime) > CAST('"+EscapeSql(startTime)+"' as datetime) AND CAST(EndTime as datetime) < CAST('"+EscapeSql(endTime)+"' as datetime)");
				}
				return filtSets;
			}
			catch
			{
				return null;
			}
		}

		public void PrepareCollectionByDataSetID(string dataSetID)
		{
			// The list and its hash index are both cleared so GetPoint cannot find points left
			// over from a previous data set.
			points.Clear();
			points.ClearHash();
			_dbManager.PopulateCollection(points," WHERE DataSetID = '"+EscapeSql(dataSetID)+"'");
		}

		public void PrepareCollection(string histTag)
		{
			pointsByHistTag.Clear();
			pointsByHistTag.ClearHash();
			_dbManager.PopulateCollection(pointsByHistTag," WHERE HistTag = '"+EscapeSql(histTag)+"'");		
		}

		/// <summary>
		/// On the MSXMLRecordset path every row is loaded and neither histTag nor the time range is
		/// applied. The SQL path keeps rows for the tag whose set lies strictly inside the range.
		/// </summary>
		public void PrepareCollection(string startTime,string endTime,string histTag)
		{
			pointsByHistTag.Clear();
			pointsByHistTag.ClearHash();
			if (_dbManager.DatabaseInfo.DatabaseType==DBType.MSXMLRecordset)
			{
				_dbManager.PopulateCollection(pointsByHistTag);
			}
			else
			{
				_dbManager.PopulateCollection(pointsByHistTag, " WHERE HistTag = '"+EscapeSql(histTag)+"' AND DataSetID IN " +
					"(SELECT ID FROM HistorianDataSets WHERE CAST(StartTime as datetime) > CAST('"+EscapeSql(startTime)+"' as datetime) AND CAST(EndTime as datetime) < CAST('"+EscapeSql(endTime)+ "' as datetime)) "); 
			}
		}

		/// <summary>
		/// Only tagName is read. The lookup is against the points cache, so
		/// PrepareCollectionByDataSetID must run first.
		/// </summary>
		public LordaVexPoint GetPoint(string tagName,string startTime,string endTime,string serverName,string dataType,string datasetID,string runType,int dataWndSize,string dataWndUnit)
		{
			return points.GetHistPointFromHistTag(tagName);
		}

		/// <summary>
		/// Looks up the average value in the pointsByHistTag cache, which a PrepareCollection
		/// overload must have filled.
		/// </summary>
		public string GetPoint(string dataSetID)
		{
			return pointsByHistTag.GetAvgValueFromDataSetID(dataSetID);
		}

        //Gets Manual Entry Historian Data Sets given start and end time.
        public BELLATORManualEntryHistorianDataSet GetManualEntryHistDataSet(string startTime,string endTime)
		{
			BELLATORManualEntryHistorianDataSets objHistDataSetColn=new BELLATORManualEntryHistorianDataSets();
			// For a database type other than the two handled, the clause stays empty and every
			// data set row is loaded.
			string strWhereClause="";
			if(_dbManager.DatabaseType==DBType.MSXMLRecordset)
			{
				strWhereClause=" WHERE CDATE(EffectiveTime) <= CDATE('"+EscapeSql(endTime)+"')";
			}
			else if(_dbManager.DatabaseType==DBType.MSSQL)
			{
				strWhereClause=" WHERE (CONVERT(datetime, EffectiveTime, 20) <= CONVERT(datetime, '"+EscapeSql(endTime)+"', 20))";
			}
            			
			_dbManager.PopulateCollection(objHistDataSetColn, strWhereClause);
			// When no row qualifies, a new empty data set is returned rather than null.
			BELLATORManualEntryHistorianDataSet objHistDataSet=new BELLATORManualEntryHistorianDataSet();
			if(objHistDataSetColn.Count>0)
			{ 
				//If there are two datasets only accept the one effective nearest to end time.
				objHistDataSetColn.SortByEffectiveTime();
				// Takes whichever entry SortByEffectiveTime places first.
				objHistDataSet=objHistDataSetColn[0];
			}

			return objHistDataSet;
		}


		//Gets Manual Entry Historian Data Points given the data set id.
		public BELLATORManualEntryHistorianDataSetDatas GetManualEntryHistDataSetDatas(string dataSetID)
		{
			BELLATORManualEntryHistorianDataSetDatas dataSetDataColn=new BELLATORManualEntryHistorianDataSetDatas();
			_dbManager.PopulateCollection(dataSetDataColn," WHERE DataSetID = '"+EscapeSql(dataSetID)+"'");
			return dataSetDataColn;
		}

		//Gets Manual Entry Historian Data Points given the histTag.
		public BELLATORManualEntryHistorianDataSetDatas GetManualEntryHistDataSetDatasByHistTag(string histTag)
		{
			BELLATORManualEntryHistorianDataSetDatas dataSetDataColn=new BELLATORManualEntryHistorianDataSetDatas();
			_dbManager.PopulateCollection(dataSetDataColn," WHERE HistTag = '"+EscapeSql(histTag)+"'");			
			return dataSetDataColn;
		}

		//Sets hist points into persistent store
		public void SetPoints(BELLATORHistSavedSet histSavedSet,LordaVexPoints histPoints,IHistorian onLineHistorian)
		{
			// The saved set is committed before, and outside, the transaction that wraps the batch
			// insert of its points.
			_dbManager.CommitObject(histSavedSet);
			_dbManager.BeginTransaction();
			_dbManager.ExecuteBatchInsert(histPoints);
			_dbManager.CommitTransaction();
			//For the purpose of Backfilling
			ExcludeDataSetIDs.Add(histSavedSet.ID);
		}

		public void CommitCollection(Object customCollection)
		{
			_dbManager.CommitCollection(customCollection);
		}

		public void CommitObject(Object obj)
		{
			_dbManager.CommitObject(obj);
		}

		//Gets the saved set for the given start and end time from the current store.
		//Also returns the hist tags already mapped.
		public BELLATORHistSavedSet GetSavedSetFromName(string startTime,string endTime,out ArrayList arrOldHistTags)
		{
			BELLATORHistSavedSet objHistSet=new BELLATORHistSavedSet();			
			arrOldHistTags=null;
			// A fresh object's ID serves as a sentinel. If PopulateObject leaves it unchanged, no
			// row matched: the method returns null and arrOldHistTags stays null.
			string prevName=objHistSet.ID;
			_dbManager.PopulateObject(objHistSet,typeof(BELLATORHistSavedSet)," WHERE StartTime='"+EscapeSql(startTime)+"' AND EndTime='"+EscapeSql(endTime)+"'");
			if(prevName==objHistSet.ID)
				return null;

			arrOldHistTags=new ArrayList();

			// The returned tags come from every tag map in the store, not only those tied to the
			// matched set.
			BELLATORHistTagMaps objTagColn=new BELLATORHistTagMaps();
			_dbManager.PopulateCollection(objTagColn);
			foreach(BELLATORHistTagMap objTagMap in objTagColn)
			{
				arrOldHistTags.Add(objTagMap.HistTag);
			}

			return objHistSet;
		}

		public ArrayList ExcludeDataSetIDs
		{
			get
			{
				return _excludeDataSetIDs;
			}
		}

		/// <summary>
		/// Runs InternalBackFill asynchronously through the delegate's BeginInvoke and returns at
		/// once. The delegate is passed as the state object so the callback can fetch it from
		/// AsyncState and call EndInvoke.
		/// </summary>
		public void BackFill(IHistorian onLineHistorian,AsyncCallback callback)
		{
			InternalBackFillDel objInternalBackFillDel=new InternalBackFillDel(InternalBackFill);
			objInternalBackFillDel.BeginInvoke(onLineHistorian,ExcludeDataSetIDs,callback,objInternalBackFillDel);
		}

		/// <summary>
		/// For each configured hist data item without a tag map, creates a map stamped with the
		/// online creation time and then walks the saved sets not already excluded. Example: a tag
		/// created at 10:30 gives a +1800 s span against a set starting at 10:00, so that set gets
		/// "Tag Newly Created" placeholders. A set starting at 11:00, or exactly at 10:30, gives a
		/// span of zero or less, so it is queried online instead.
		/// </summary>
		public void InternalBackFill(IHistorian onLineHistorian,ArrayList excludeDataSetIDList)
		{
			BELLATORHistTagMaps objHistTagMap=new BELLATORHistTagMaps();
			_dbManager.PopulateCollection(objHistTagMap);
				
			LordaVexPoints dataSetPointColn=new LordaVexPoints();
			BELLATORHistTagMaps objNewHistTagMaps=new BELLATORHistTagMaps();
			
			//Get HistTags From Saved Sets
			//Get All the saved sets from current store;
			BELLATORHistSavedSets objHistSavedSets=GetSavedSets();
			//Get HistTags already captured so far
			BELLATORHistDatas objHistDatas=Valnoria.LightRidge.BusinessObjects.BELLATORModel.HistDatas;


			//Iterate through hist tags configured
			// If the tag does not exist in configured histTag map
			//1) Get the creation date/time of the tag
			//2) Get the Points between start and end time of tags creation time. Saved set
			foreach(object o in objHistDatas)
			{
				BELLATORHistData objData=o as BELLATORHistData;
          
				// A tag counts as new when no stored map carries its HistTagUID.
				BELLATORHistTagMap objHistMap=objHistTagMap.GetHistTagMapFromHistTagUID(objData.HistTagUID);
				if(objHistMap==null)
				{
					//new tag...check if it begins in saved sets given.
					DateTime tagCreationDate=onLineHistorian.GetCreationDateTime(objData.HistTag,objData.ServerID);
					BELLATORHistTagMap objNewTagMap=new BELLATORHistTagMap();
					objNewTagMap.HistTagUID=objData.HistTagUID;
					objNewTagMap.HistTag=objData.HistTag;
					objNewTagMap.CreatedTime=tagCreationDate;
					objNewHistTagMaps.Add(objNewTagMap);

					foreach(object sets in objHistSavedSets)
					{
						BELLATORHistSavedSet objSavedSet=sets as BELLATORHistSavedSet;
						if(ExcludeDataSetIDs.Contains(objSavedSet.ID))
							continue;

						TimeSpan objSpan=tagCreationDate.Subtract(objSavedSet.StartTime);

						//If tag did not exist in this set then mark this period as newly created.
						if(objSpan.TotalSeconds>0)
						{
							LordaVexPoint objSetPoint=new LordaVexPoint();
							objSetPoint.DataSetID=objSavedSet.ID;
							objSetPoint.HistTag=objData.HistTag;
							objSetPoint.StartOfPeriodValue="Tag Newly Created";
							objSetPoint.EndOfPeriodValue="Tag Newly Created";
							objSetPoint.AverageValueForPeriodEntered="Tag Newly Created";
							objSetPoint.StartTime=objSavedSet.StartTime.ToString(SymConverter.Culture);
							objSetPoint.EndTime=objSavedSet.EndTime.ToString(SymConverter.Culture);
							dataSetPointColn.Add(objSetPoint);
							continue;
						}

						//Fire query to get data points again from this saved set
						LordaVexPoint objPoint=onLineHistorian.GetPoint(objData.HistTag,objSavedSet.StartTime.ToString(SymConverter.Culture),objSavedSet.EndTime.ToString(SymConverter.Culture),objData.ServerID,objData.MeasType,null,null,0,null);
						// Null period values are replaced with a marker string so every inserted
						// point has text in all three value fields.
						if(objPoint.EndOfPeriodValue==null)
						{
							objPoint.EndOfPeriodValue="NO VALUE AVAILABLE";
						}

						if(objPoint.AverageValueForPeriodEntered==null)
						{
							objPoint.AverageValueForPeriodEntered="NO VALUE AVAILABLE";
						}

						if(objPoint.StartOfPeriodValue==null)
						{
							objPoint.StartOfPeriodValue="NO VALUE AVAILABLE";
						}
						// The set's ID and its culture-formatted window overwrite whatever the
						// online historian returned, tying the point to this set.
						objPoint.DataSetID=objSavedSet.ID;
						objPoint.StartTime=objSavedSet.StartTime.ToString(SymConverter.Culture);
						objPoint.EndTime=objSavedSet.EndTime.ToString(SymConverter.Culture);						
						dataSetPointColn.Add(objPoint);
					}					
				}
			}

			//Commit Histtag maps
			_dbManager.BeginTransaction();
			// Nothing is written until the loops finish; new maps and points then go in together
			// under one transaction.
			_dbManager.ExecuteBatchInsert(objNewHistTagMaps);
			_dbManager.ExecuteBatchInsert(dataSetPointColn);
			_dbManager.CommitTransaction();

		}        
		public void Logout()
		{
		}

		public string GetSetIDFromStartEndTime(string startTime,string endTime)
		{
			BELLATORHistSavedSet objHistSavedSet=new BELLATORHistSavedSet();
			// The ID is preset to "-1"; if it is still "-1" after the lookup, no set has exactly
			// these start and end strings, and null is returned.
			objHistSavedSet.ID="-1";
			_dbManager.PopulateObject(objHistSavedSet,objHistSavedSet.GetType()," WHERE StartTime ='"+EscapeSql(startTime)+"' AND EndTime = '"+EscapeSql(endTime)+"'");
			if(objHistSavedSet==null || objHistSavedSet.ID=="-1")
			{
				return null;
			}
			return objHistSavedSet.ID;
		}        

		public BELLATORHistSavedSets GetFirstTwoDataSet()
		{   
            BELLATORHistSavedSets  objHistSavedSets=new BELLATORHistSavedSets ();
			// Columns are read by position 0 to 5, so this depends on the column order of
			// HistorianDataSets.
			string sqlstrting="Select * FROM HistorianDataSets ORDER BY StartTime";
			if (_dbManager!=null)
			{
                IDataReader dRead =_dbManager.DataAdapterObj.GetDataReader(sqlstrting);
				int count=0;
				while(dRead.Read())
				{
					BELLATORHistSavedSet objHistSavedSet =new BELLATORHistSavedSet();
				
					objHistSavedSet.ID=dRead.GetValue(0).ToString();
					objHistSavedSet.Name=dRead.GetValue(1).ToString();
					objHistSavedSet.AutoDescription=dRead.GetValue(2).ToString();
					objHistSavedSet.UserDescription=dRead.GetValue(3).ToString();
					// The date text goes through Convert.ToDateTime, which parses with the current
					// thread culture rather than SymConverter.Culture.
					objHistSavedSet.StartTime=Convert.ToDateTime(dRead.GetValue(4).ToString());
					objHistSavedSet.EndTime=Convert.ToDateTime(dRead.GetValue(5).ToString());
					// The check runs before Add, so the early return comes once two sets are
					// held.
					if(count>=2)
					{
						dRead.Close();
						return objHistSavedSets;				
					}
				    objHistSavedSets.Add(objHistSavedSet);
					count++;
				}		
				dRead.Close();
				return objHistSavedSets;
			}
            // Returns null only when no Initialize overload has assigned a DBManager.
            return null;
		}
    
		#endregion

		#region IHistorian Members

		public bool SetPoint(string tagName, string serverName,float val,DateTime time)
		{            
			return false;
		}

		
		/// <summary>
		/// Returns DateTime(1,1,1) when the tag has no stored map. Otherwise it returns the current
		/// time, not the map's CreatedTime.
		/// </summary>
		public DateTime GetCreationDateTime(string tagName,string serverName)
		{
			BELLATORHistTagMaps histTagMaps=new BELLATORHistTagMaps();
			_dbManager.PopulateCollection(histTagMaps," where HistTag = '"+ EscapeSql(tagName) +"'");
			if(histTagMaps.Count==0)
				return new DateTime(1,1,1);
 
 
			return DateTime.Now;
		}

		#endregion

		#region IHistorian Members
	
        public LordaVexConnection HistorianConnectionObj
        {
            get
            {
                return _ohSettings;
            }	       
			set
			{
				_ohSettings=value;
			}
        }

        /// <summary>
        /// The setter lets callers override the state that Initialize derived.
        /// </summary>
        public bool Initialized
        {
            get
            {
                return _initialized;      
            }	       
			set
			{
				_initialized=value;
			}
        }

		#endregion
		
        private LordaVexConnection _ohSettings;
		private bool _isFirstTime=false;
        
		#region IHistorian Members

		public LordaVexPoint GetPoint(object obj)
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
        #endregion

		#region Implementation of IHistorian

		public void Initialize(string appPath, Valnoria.Database.DBManager dbManagerObj)
		{
		}
        
        public int Connect(string serverName,System.Text.StringBuilder errString,int maxErrorStringCount)
		{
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
 
		#endregion

		#region IHistorian Members

		public void Initailize(BELLATOROnlineAdaptorConnection onlineConnectionObj,string applicationStartUpPath)
		{			
		}


		
		public Valnoria.LightRidge.BusinessObjects.LordaVexPoints GetPoints(string tagName, string startTime, string endTime, string serverName, string dataType, string datasetID, string runType, int dataWndSize, string dataWndUnit)
		{
			return null;
		}
        

		#endregion

		#region IHistorian Members


	
		/// <summary>
		/// Deletes the point rows of each set lying inside the inclusive range before deleting the
		/// sets themselves. Each statement is committed separately with no enclosing transaction,
		/// and the method returns true once all statements have run.
		/// </summary>
		public bool PurgeData(string startDate , string endDate)
		{
                BELLATORHistSavedSets hsColl = new BELLATORHistSavedSets ();
                string cmdText;
                {                    
                    // Both bounds compare a cast column against a quoted string, so the database
                    // must be able to convert startDate and endDate implicitly.
                    cmdText = "Where Cast(startTime As DateTime) >= '" + EscapeSql(startDate) + "' and Cast(EndTime As DateTime) <= '" + EscapeSql(endDate) + "'";
                    _dbManager.PopulateCollection(hsColl,cmdText); 
                }
            
                foreach(BELLATORHistSavedSet objhist in hsColl )
                {  
                    string cmdString= "Delete from HistorianDataSetData where DataSetID = ";
                   cmdString =cmdString + "'" + EscapeSql(objhist.ID) + "'"; 
                   _dbManager.CommitSQL(cmdString);
                }
                 
              cmdText  = @"Delete From HistorianDataSets
            Where Cast(startTime As DateTime) >= '" + EscapeSql(startDate) + @"' and Cast(EndTime As DateTime) <= '" + EscapeSql(endDate) + "'";
              _dbManager.CommitSQL(cmdText);
                    hsColl.Clear();
                    hsColl = null;
                    return true;		    
		}
		
		#endregion

		//Doubles single quotes so a value can be placed inside a quoted SQL literal.
		private static string EscapeSql(string value)
		{
			// Null passes through. Concatenated into SQL it becomes an empty string, because C#
			// string concatenation treats null as "". Example: the value a'b becomes a''b, which
			// reads back as a'b inside '...'.
			if (value==null)
				return null;
			return value.Replace("'","''");
		}
	}
}
