using Valnoria.BusinessObjects;
using Valnoria.LightRidge.Options;
using DBOptions = Valnoria.LightRidge.Options.DBOptions;

namespace Valnoria.LightRidge.BusinessObjects
{
	/// <summary>
	/// Represents different tuning connections
	/// </summary>
    public class BELLATORTuningConnections : CustomCollection
    {
		#region Constructor

		/// <summary>
		/// <para>Constructor</para>
		/// </summary>
        public BELLATORTuningConnections()
        {
            // ItemType tells the base collection that its items are BELLATORTuningConnection.
            ItemType = typeof(BELLATORTuningConnection);
        }

		#endregion

		#region Item

		/// <summary>
		/// Represents the tuning connection item
		/// </summary>
		/// <param name="index">Item index</param>
		/// <returns>Tuning connection</returns>
		public BELLATORTuningConnection this[int index]
        {
            get { return (BELLATORTuningConnection)base[index]; }
            set { base[index] = value; }
        }

		#endregion

		#region Method

		/// <summary>
		/// <para>Returns the changes that are made</para>
		/// </summary>
		/// <returns>Changed tuning connections</returns>
        public new BELLATORTuningConnections GetChanges()
        {
            // This hides the base GetChanges and casts its result to this collection type.
            return (BELLATORTuningConnections)base.GetChanges();
        }

		#region GetActiveTuningDBInfo

		/// <summary>
		/// Method to get the active tuning database info
		/// </summary>
		/// <returns>BELLATORTuningConnection</returns>
		public BELLATORTuningConnection GetActiveTuningDB()
		{
			// Returns the first active connection in collection order. The IsActive setter keeps
			// it the only active one while its parent is this collection.
			foreach (BELLATORTuningConnection conn in this)
			{
				if (conn.IsActive)
				{
					// A clone is returned, so changes to the result do not reach the stored item.
					return conn.Clone() as BELLATORTuningConnection;
				}
			}
			// Returns null when no connection is active or the collection is empty.
			return null;
		}

		/// <summary>
		/// <para>Returns information about the tuning database</para>
		/// </summary>
		/// <returns>Database information</returns>
		public DBOptions.DBInfo GetActiveTuningDBInfo()
		{
			// Null from GetActiveTuningDB is passed on as a null DBInfo, so callers must check for
			// it.
			BELLATORTuningConnection currConn = GetActiveTuningDB();

			if (currConn != null)
			{
				// PortNumber is not copied into the DBInfo.
				DBOptions.DBInfo dbInfo = new DBOptions.DBInfo();
				dbInfo.DatabaseFilePath = currConn.DatabaseFilePath;
				dbInfo.DatabaseName = currConn.DatabaseName;
				// The stored type string is converted to the DBInfo database type through
				// BELLATORModel.ChildModel.GetDBType.
				dbInfo.DatabaseType = BELLATORModel.ChildModel.GetDBType(currConn.DatabaseType);
				dbInfo.ServerName = currConn.ServerName;
				dbInfo.DatabaseUser = currConn.UserName;
				dbInfo.DatabasePWD = currConn.Passwd;
				return dbInfo;
			}
			else
				return null;
		}

		#endregion

		#endregion
	}
}
