/*
 * Defines what the data collection module needs from any historian: a connection-type enum, the
 * IHistorian contract, and a delegate shape for back-filling. An implementation is set up through
 * one of the Initialize overloads (or Initailize). After that, Initialized and UseSimulator say
 * whether and how points can be read. Reads go through PrepareCollection and GetPoint or GetPoints
 * over a start and end time given as strings. Writes go through SetPoint or SetPoints, and Logout
 * ends the session. OpenConnection and CloseConnection bracket the calls that need a live link.
 */
using System;
using System.Text;
using System.Collections;

using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.Options;
using DBOptions = Valnoria.LightRidge.Options.DBOptions;
using Valnoria.Database;

namespace Valnoria.LightRidge.HistorianConnect
{
	

	/// <summary>
	/// Each second-row name is an alias with the same underlying value as the first-row one, e.g.
	/// OnLineDB == ONLINE == 1. A cast from an int therefore can't tell them apart, and ToString on
	/// such a value may return either name.
	/// </summary>
	public enum HistorianConnectionType
	{
		TUNING=0,ONLINE=1,OFFLINE=2,
		//the names the manual entry of historian points uses
		TuningDB=TUNING,OnLineDB=ONLINE,OfflineExcelDB=OFFLINE
	}


	/// <summary>
	/// All historian adaptors implement this interface and
	/// expose the basic functions needed to be used by this
	/// data collection  module.
	/// </summary>
	public interface IHistorian
	{
		/// <summary>
		/// OnLineHistorian's implementation ignores both arguments, so login has no effect for that
		/// adaptor.
		/// </summary>
		void Login(string username, string password);

		/// <summary>
		/// Initialize the online historian with the given connection
		/// information. Historians close connections and rely on re-establishing
		/// them locally only when needed.
		/// </summary>
		/// <param name="connectionInfo"></param>
		void Initialize(LordaVexConnection connectionInfo);
		/// <summary>
		/// Initialize the offline historian with the given connection
		/// information. Historians close connections and rely on re-establishing
		/// them locally only when needed.
		/// </summary>
		/// <param name="connectionInfo"></param>
		void Initialize(DBOptions.DBInfo connectionInfo);

		//Initialize local call
		void Initialize(string appPath, DBManager dbManagerObj);

		/// <summary>
		/// Initializes the historian from the given online adaptor connection.
		/// </summary>
		/// <param name="onlineConnectionObj"></param>
		void Initailize(BELLATOROnlineAdaptorConnection onlineConnectionObj, string applicationStartUpPath);



		/// <summary>
		/// A null result is allowed; OnLineHistorian returns null, so callers must check before
		/// iterating.
		/// </summary>
		string[] GetTags();



		/// <summary>
		/// Same null rule as GetTags: OnLineHistorian returns null for saved sets.
		/// </summary>
		BELLATORHistSavedSets GetSavedSets();


		/// <summary>
		/// Readies the historian for collecting the data points of the given dataSetID.
		/// </summary>
		/// <param name="dataSetID"></param>
		void PrepareCollection(string dataSetID);



		/// <summary>
		/// Overload keyed by a time window and one historian tag instead of a data set ID; the
		/// times are strings, so each implementation does its own parsing.
		/// </summary>
		void PrepareCollection(string startTime, string endTime, string histTag);

		/// <summary>
		/// This method returns the collected historian point for a given dataset id.
		/// </summary>
		/// <param name="dataSetID"></param>
		/// <returns></returns>
		string GetPoint(string dataSetID);


		/// <summary>
		/// This method collects the historian point for a particular histTag and timeperiod.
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
		LordaVexPoint GetPoint(string tagName,string startTime,string endTime,string serverName, string dataType, string datasetID, string runType, int dataWndSize, string dataWndUnit);

		/// <summary>
		/// This method collects the historian points for a particular histTag and timeperiod.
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
        LordaVexPoints GetPoints(string tagName, string startTime, string endTime, string serverName, string dataType, string datasetID, string runType, int dataWndSize, string dataWndUnit);

		/// <summary>
		/// This method collects the historian point for either live or history data..
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		LordaVexPoint GetPoint(object obj);

		/// <summary>
		/// Test the connection with the given server name, 0 - success, !=0, is the the number of characters in an error string.
		/// </summary>
		/// <param name="serverName"></param>
		/// <param name="errString"></param>
		/// <param name="maxErrorStringCount"></param>
		/// <returns></returns>
		int Connect(string serverName, StringBuilder errString, int maxErrorStringCount);


		/// <summary>
		/// This method Sets the value of the given historian point in the p-i server.
		/// </summary>
		/// <param name="histSavedSet"></param>
		/// <param name="histPoints"></param>
		/// <param name="historian"></param>
		void SetPoints(BELLATORHistSavedSet histSavedSet,LordaVexPoints histPoints,IHistorian historian);

		/// <summary>
		/// This method writes back the data in to the p-i server.
		/// </summary>
		/// <param name="tagName"></param>
		/// <param name="serverName"></param>
		/// <param name="val"></param>
		/// <param name="time"></param>
		bool SetPoint(string tagName, string serverName, float val, DateTime time);


		/// <summary>
		/// This method logouts from p-i server.
		/// </summary>
		void Logout();

		/// <summary>
		/// This method returns the flag whether the Historian has initialized or not.
		/// </summary>
		/// <returns></returns>
		bool Initialized {get;set;}

		/// <summary>
		/// This method returns the flag whether the collection cycle is first time run  or not.
		/// </summary>
		/// <returns></returns>
		bool IsFirstRunCycle {get;set;}

		/// <summary>
		/// This method indicates whether the data collection should use random points.
		/// </summary>
		/// <returns></returns>
		bool UseSimulator {get;set;}

		/// <summary>
		/// This method returns the historian information which is used while generating the historian point.
		/// </summary>
		/// <returns></returns>
		LordaVexConnection HistorianConnectionObj {get;set;}

		/// <summary>
		/// This method is used to collect the data from the db for a particular datesetId.
		/// </summary>
		/// <param name="startTime"></param>
		/// <param name="endTime"></param>
		/// <returns></returns>
		string GetSetIDFromStartEndTime(string startTime, string endTime);

		/// <summary>
		/// In simulator mode OnLineHistorian returns DateTime(1,1,1), the minimum DateTime, rather
		/// than a real creation time.
		/// </summary>
		DateTime GetCreationDateTime(string tagName, string serverName);

		/// <summary>
		/// The callback is a standard AsyncCallback, letting the caller learn when the back-fill
		/// ends without waiting on it.
		/// </summary>
		void BackFill(IHistorian iOnLineHistorian,AsyncCallback callback);

		/// <summary>
		/// Only a getter is declared, so callers can change the list's contents but not replace the
		/// list itself.
		/// </summary>
		ArrayList ExcludeDataSetIDs {get;}


		/// <summary>
		/// Returns whether the link is usable; CloseConnection is its counterpart once the reads or
		/// writes are done.
		/// </summary>
		bool OpenConnection();

		void CloseConnection();

	}

    
	/// <summary>
	/// Its ArrayList parameter has the same type as ExcludeDataSetIDs, so that list can be passed
	/// straight to a back-fill routine of this shape.
	/// </summary>
	public delegate void InternalBackFillDel(IHistorian iHistorian, ArrayList excludeDataSetIDList);
}
