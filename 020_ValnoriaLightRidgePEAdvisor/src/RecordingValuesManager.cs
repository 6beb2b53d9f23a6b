/*
 * Connects to the recording values database chosen in the app options and forwards data calls to
 * it. Initialize or ExistsRecordingDB builds a DBManager from the active DBInfo and tests the
 * connection, and Initialize also switches main-frame commands on that result. The commit, batch
 * and transaction methods call RecordingValuesDBManagerObj without a null check, so one of those
 * two must have created it first, while the PopulateCollection overloads return null instead. The
 * run record ID, name and description are plain holders.
 */
namespace Valnoria.LightRidge.PEAdvisor
{
	using System;
	using System.IO;
	using System.Runtime.Remoting;
	using Valnoria.Database;
	using Valnoria.Utils.MessageLogger;
	using Valnoria.LightRidge.Options.DBOptions;
	using Valnoria.LightRidge.BusinessObjects;

	/// <summary>
	/// Summary description for RecordingValuesManager.
	/// </summary>
	public class RecordingValuesManager
	{
		#region Class Variables
		/// <summary>
		/// Read from the AppDomain slot "AppObject", and null when that slot holds another type.
		/// </summary>
		private BELLATORApp _bellatorApp;
		private DBManager _recordingValuesDBManager;

		private string _runRecordID;
		private string _runRecordName;
		private string _runRecordDesc;

		private BELLATORRecordingValuesConnections _recordingValuesConns = new BELLATORRecordingValuesConnections();
		#endregion

		#region Constructor
		public RecordingValuesManager()
		{
			_bellatorApp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Initializes the Valnoria.Database.DBManager class for Recording Values database
		/// </summary>
		public void Initialize()
		{	
			DBInfo objDBInfo = _bellatorApp.GetOptions().RecordingValuesConnectionObj.GetActiveRecordingValuesDBInfo();
			if (objDBInfo != null)
			{		
				//Check for existance of db file
				if(objDBInfo.DatabaseType == Valnoria.Globals.Enums.DBType.Access)
				{
					// For Access, a missing file returns before any main-frame call, so the
					// commands keep their earlier state.
					if(!File.Exists(objDBInfo.DatabaseFilePath))
						return;
				}

				//create db manager and try to connect
				try
				{
					RecordingValuesDBManagerObj =new DBManager(objDBInfo);
				}
				catch
				{
					// If the constructor throws, any previous manager stays in place and no
					// command changes.
					return;
				}
				bool bConnected = this.RecordingValuesDBManagerObj.TestConnection(objDBInfo);
				// Export recorded values follows the test result, while the run set manager is
				// only switched on in this class, never off.
				if(bConnected)
				{
					_bellatorApp.MainFrame.SetExportRecordedValues(true);
				}
				else
				{
					_bellatorApp.MainFrame.SetExportRecordedValues(false);
				}
				if(bConnected)
				{
					_bellatorApp.MainFrame.SetRunSetManager(true);
				}				
			}
			else
			{
				_bellatorApp.MainFrame.SetExportRecordedValues(false);
			}
		}

		public void CommitCollection(object objCollection)
		{
			// Throws NullReferenceException when no manager exists yet.
			RecordingValuesDBManagerObj.CommitCollection(objCollection);
		}
		
		public void CommitObject(object dataObject)
		{
			RecordingValuesDBManagerObj.CommitObject(dataObject);
		}

		public void ExecuteBatchInsert(object objCollection)
		{
			RecordingValuesDBManagerObj.ExecuteBatchInsert(objCollection);
		}
		public void ExecuteBatchUpdate(object objCollection)
		{
			RecordingValuesDBManagerObj.ExecuteBatchUpdate(objCollection);
		}
		public void ExecuteBatchDelete(object objCollection)
		{
			RecordingValuesDBManagerObj.ExecuteBatchDelete(objCollection);
		}

		public void BeginTransaction()
		{
			RecordingValuesDBManagerObj.BeginTransaction();
		}
		public void CommitTransaction()
		{
			RecordingValuesDBManagerObj.CommitTransaction();
		}
		public object PopulateCollection(object objCollection)
		{
			// Callers get null when no manager was created.
			if(RecordingValuesDBManagerObj != null)
				return RecordingValuesDBManagerObj.PopulateCollection(objCollection);
			else
				return null;
		}

		public object PopulateCollection(object objCollection,string whereClause)
		{
			if(RecordingValuesDBManagerObj != null)
				return RecordingValuesDBManagerObj.PopulateCollection(objCollection,whereClause);
			else
				return null;
		}

		public bool ExistsRecordingDB()
		{
			if(_bellatorApp.GetOptions().RecordingValuesConnectionObj != null)
			{
				DBInfo objDBInfo = _bellatorApp.GetOptions().RecordingValuesConnectionObj.GetActiveRecordingValuesDBInfo();
				if (objDBInfo != null)
				{		
					//Check for existance of db file
					if(objDBInfo.DatabaseType == Valnoria.Globals.Enums.DBType.Access)
					{
						if(!File.Exists(objDBInfo.DatabaseFilePath))
							return false;
					}

					//create db manager and try to connect
					if(RecordingValuesDBManagerObj == null)
					{
						try
						{
							RecordingValuesDBManagerObj =new DBManager(objDBInfo);		
						}
						catch
						{
							return false;
						}
					}
					// An existing manager is reused and tested against the current DBInfo, even if
					// it was built from an earlier one. Unlike Initialize, this touches no
					// main-frame command.
					return this.RecordingValuesDBManagerObj.TestConnection(objDBInfo);
				}
			}
			// Also false when the options have no recording connection or no active DBInfo.
			return false;
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// The public setter lets callers replace the manager that every forwarding method uses.
		/// </summary>
		public DBManager RecordingValuesDBManagerObj
		{
			get{ return _recordingValuesDBManager;}
			set{ _recordingValuesDBManager = value;}
		}

		public string RunRecordID
		{
			get { return _runRecordID; }
			set { _runRecordID = value; }
		}

		public string RunRecordName
		{
			get { return _runRecordName; }
			set { _runRecordName = value; }
		}

		public string RunRecordDesc
		{
			get { return _runRecordDesc; }
			set { _runRecordDesc = value; }
		}


		#endregion
	}
}
