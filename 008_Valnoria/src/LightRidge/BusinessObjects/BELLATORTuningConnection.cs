/*
 * Holds one row of the "TuningConnectionInfos" table: server, database, file path, type, port,
 * credentials and an active flag, keyed by a GUID string that the constructor assigns. Most string
 * setters pass the old non-empty value to MarkForUpdation before storing the new one, then call
 * SetDirtyFlag. CopyRecord loads a data record through these same setters, and SetData writes the
 * properties into command parameters matched by name. Setting IsActive to true first clears the
 * flag on every connection in Parent, so among those items only this one ends up active.
 */
using System;
using System.Data;
using Valnoria.BusinessObjects;
using Valnoria.Globals.Enums;
using Valnoria.LightRidge.Options;

namespace Valnoria.LightRidge.BusinessObjects
{
	/// <summary>
	/// Represents tuning connection information
	/// </summary>
	[SymDataTable("TuningConnectionInfos")]
	public class BELLATORTuningConnection : BaseObject
    {
		#region Variables

		/// <summary>
		/// The tuning connID
		/// </summary>
		private string _connectID;

		/// <summary>
		/// The database name
		/// </summary>
		private string _databaseName;

		/// <summary>
		/// The database path
		/// </summary>
		private string _databaseFilePath;

		/// <summary>
		/// The database type
		/// </summary>
		private string _databaseType;

		/// <summary>
		/// The port number
		/// </summary>
		private string _portNumber;

		/// <summary>
		/// The server name
		/// </summary>
		private string _serverName;

		/// <summary>
		/// Indicator for active connection
		/// </summary>
		private bool _isActive;

		/// <summary>
		/// The user name
		/// </summary>
		private string _userName;

		/// <summary>
		/// The password
		/// </summary>
		private string _password;

		#endregion

		/// <summary>
		/// <para>Constructor</para>
		/// </summary>
		public BELLATORTuningConnection()
        {
			ConnectID = Guid.NewGuid().ToString();
        }

		#region Properties

		/// <summary>
		/// <para>Represents the connection identifier</para>
		/// </summary>
		[SymKeyField("ConnectID")]
		[SymDataField("ConnectID", "ConnectID", "ID", false, 0, DisplayTypes.Label, DisplayEditTypes.Editable, Dock = 0.2)]
		public string ConnectID
		{
			get { return _connectID; }
			// Unlike the other key and data fields, this setter calls neither SetDirtyFlag nor
			// MarkForUpdation, so the constructor's GUID and any later reassignment go unrecorded.
			set
			{
				_connectID = value;
			}
		}

		/// <summary>
		/// <para>Represents the database name</para>
		/// </summary>
		[SymDataField("DatabaseName", "DatabaseName", "SID_DBENAME", true, 1, DisplayTypes.Label, DisplayEditTypes.Editable, Dock = 0.2)]
		public string DatabaseName
        {
            get { return _databaseName; }
            set
            {
                // The old value is recorded only when it is non-empty, so the first assignment
                // into a null field records nothing. A later change from "db1" to "db2" passes
                // "db1" with the current tick count. The same pattern repeats in the setters
                // below.
                if (_databaseName != null && _databaseName != "")
                {
                    MarkForUpdation("DatabaseName", "DatabaseName", DateTime.Now.Ticks, _databaseName);
                }
				_databaseName = value;
				SetDirtyFlag("DatabaseName");
            }
        }

		/// <summary>
		/// <para>Represent the database path</para>
		/// </summary>
		[SymDataField("DatabaseFilePath", "DatabaseFilePath", "SID_DBEPATH", true, 2, DisplayTypes.Label, DisplayEditTypes.Editable, Dock = 0.2)]
		public string DatabaseFilePath
        {
            get { return _databaseFilePath; }
            set
            {
                if (_databaseFilePath != null && _databaseFilePath != "")
                {
                    MarkForUpdation("DatabaseFilePath", "DatabaseFilePath", DateTime.Now.Ticks, _databaseFilePath);
                }
				_databaseFilePath = value;
				SetDirtyFlag("DatabaseFilePath");
            }
        }

		/// <summary>
		/// <para>Represent the database type</para>
		/// </summary>
		[SymDataField("DatabaseType", "DatabaseType", "SID_DBTYPE", true, 3, DisplayTypes.FKDropDown, DisplayEditTypes.Editable, Dock = 0.2)]
		public string DatabaseType
		{
			get { return _databaseType; }
			set
			{
				if (_databaseType != null && _databaseType != "")
				{
					MarkForUpdation("DatabaseType", "DatabaseType", DateTime.Now.Ticks, _databaseType);
				}
				_databaseType = value;
				SetDirtyFlag("DatabaseType");
			}
		}

        /// <summary>
        /// <para>Represents the port number</para>
        /// </summary>
		[SymDataField("PortNumber", "PortNumber", "SID_PORTNO", true, 4, DisplayTypes.Label, DisplayEditTypes.Editable, Dock = 0.2)]
		public string PortNumber
		{
			get { return _portNumber; }
			set
			{
                if (_portNumber != null && _portNumber != "")
                {
                    MarkForUpdation("PortNumber", "PortNumber", DateTime.Now.Ticks, _portNumber);
                }
				_portNumber = value;
				SetDirtyFlag("PortNumber");
			}
		}

		/// <summary>
		/// <para>Represents the server name</para>
		/// </summary>
		[SymDataField("ServerName", "ServerName", "SID_SERVERNAME", true, 5, DisplayTypes.Label, DisplayEditTypes.Editable, Dock = 0.2)]
		public string ServerName
		{
			get { return _serverName; }
			set
			{
                if (_serverName != null && _serverName != "")
                {
                    MarkForUpdation("ServerName", "ServerName", DateTime.Now.Ticks, _serverName);
                }
				_serverName = value;
				SetDirtyFlag("ServerName");
			}
		}

        /// <summary>
        /// <para>Represents the user name</para>
        /// </summary>
		[SymDataField("UserName", "UserName", "SID_USERNAME", true, 6, DisplayTypes.Label, DisplayEditTypes.Editable, Dock = 0.2)]
		public string UserName
		{
			get { return _userName; }
			set
			{
				if (_userName!=null && _userName!="")
				{
					MarkForUpdation("UserName", "UserName", DateTime.Now.Ticks, _userName);
				}
				_userName = value;
				SetDirtyFlag("UserName");
			}
		}

		/// <summary>
		/// <para>Represents the password</para>
		/// </summary>
		[SymDataField("Passwd", "Passwd", "SID_PASSWARD", true, 7, DisplayTypes.Label, DisplayEditTypes.Editable, Dock = 0.2)]
		public string Passwd
		{
			get { return _password; }
			set
			{
                if (_password != null && _password != "")
                {
                    MarkForUpdation("Passwd", "Passwd", DateTime.Now.Ticks, _password);
                }
				_password = value;
				SetDirtyFlag("Passwd");
			}
		}

		/// <summary>
		/// <para>Represents the indicator whether the database is active or not</para>
		/// </summary>
		[SymDataField("IsActive", "IsActive", "SID_ISACTIVE", true, 6, DisplayTypes.Check, DisplayEditTypes.Editable, Dock = 0.2)]
		public bool IsActive
		{
			get { return _isActive; }
			set
			{
                // SetActiveState(false) sets every connection in Parent to false, including this
                // one when it is in Parent. Those nested calls receive false, so they do not call
                // SetActiveState again. Example: with A active, setting B true makes A, B and C
                // false, then B true.
                if (value) SetActiveState(false);
                // A bool has no empty state, so the old value is always recorded. When this object
                // is in Parent, the loop above has already reset it, so the value recorded here is
                // then false.
                MarkForUpdation("IsActive", "IsActive", DateTime.Now.Ticks, _isActive);
				_isActive = value;
				SetDirtyFlag("IsActive");
			}
		}
        /// <summary>
        /// Represents the user ID
        /// </summary>
        private string _userID = "";

        /// <summary>
        /// <para>Represents the user ID</para>
        /// </summary>
        [SymDataField("UID", "UserID", "User ID")]
        [SymUserField("UID")]
        public string UserID
        {
            get { return _userID; }
            // UserID and TimeID are stored without dirty marking, so changing only these leaves no
            // dirty flag from this class.
            set
            {
                _userID = value;
            }
        }


        /// <summary>
        /// Represents the time ID
        /// </summary>
        private string _timeID = "";

        /// <summary>
        /// <para>Represents the time ID</para>
        /// </summary>
        [SymDataField("TID", "TimeID", "Time ID")]
        [SymTimeField("TID")]
        public string TimeID
        {
            get { return _timeID; }
            set
            {
                _timeID = value;
            }
        }

		#endregion

		#region Methods

        /// <summary>
        /// <para>Enable/Diable active setting</para>
        /// </summary>
        /// <param name="state">enable/disable</param>
        private void SetActiveState(bool state)
        {
            // A connection with no Parent changes only its own flag.
            if (Parent != null)
            {
                // Each item in the parent is cast to BELLATORTuningConnection, so the parent must hold
                // only this type.
                foreach (BELLATORTuningConnection conn in Parent)
                {
                    conn.IsActive = state;
                }
            }
        }

        /// <summary>
        /// For copying the values from the record to variable names
        /// </summary>
        /// <param name="drec"> IDataRecord</param>
        /// <returns> void</returns>
        public override void CopyRecord(IDataRecord drec)
		{
			// A column is copied only when it is not DBNull. Otherwise the current value stays,
			// such as the GUID the constructor gave ConnectID. The casts expect string columns,
			// except IsActive, which must be a bool.
			if (drec["ConnectID"] != DBNull.Value)
				ConnectID = (string)drec["ConnectID"];
			if (drec["DatabaseName"] != DBNull.Value)
				DatabaseName = (string)drec["DatabaseName"];
			if (drec["DatabaseFilePath"] != DBNull.Value)
				DatabaseFilePath = (string)drec["DatabaseFilePath"];
			if (drec["DatabaseType"] != DBNull.Value)
				DatabaseType = (string)drec["DatabaseType"];
			if (drec["PortNumber"] != DBNull.Value)
				PortNumber = (string)drec["PortNumber"];
			if (drec["ServerName"] != DBNull.Value)
				ServerName = (string)drec["ServerName"];
			if (drec["UserName"] != DBNull.Value)
				UserName = (string)drec["UserName"];
			if (drec["Passwd"] != DBNull.Value)
				Passwd = (string)drec["Passwd"];
			// This goes through the IsActive setter, so loading a row with true clears the other
			// connections already in the same parent. If several loaded rows are active, the last
			// one loaded stays true.
			if (drec["IsActive"] != DBNull.Value)
				IsActive = (bool)drec["IsActive"];
			if (drec["UID"] != DBNull.Value)
				UserID = (string)drec["UID"];
			if (drec["TID"] != DBNull.Value)
				TimeID = (string)drec["TID"];
		}

        /// <summary>
        /// For setting the objects into parameters
        /// </summary>
        /// <param name="IParams"> IDataParameterCollection</param>
        /// <returns> void</returns>
        public override void SetData(IDataParameterCollection IParams)
        {
            foreach (IDataParameter param in IParams)
            {
                // Removing "@" lets "@DatabaseName" and "DatabaseName" reach the same case. Names
                // with no case, such as "UID", keep whatever value the parameter already had.
                string strParam = param.ParameterName.Replace("@", "");
                switch (strParam)
                {
                    case "ConnectID":
                        param.Value = ConnectID;
                        break;
                    case "DatabaseName":
                        param.Value = DatabaseName;
                        break;
                    case "DatabaseFilePath":
                        param.Value = DatabaseFilePath;
                        break;
                    // The type is sent as the stored string, not converted.
                    case "DatabaseType":
						param.Value = DatabaseType;
                        break;
                    case "PortNumber":
                        param.Value = PortNumber;
                        break;
                    case "ServerName":
                        param.Value = ServerName;
                        break;
                    case "UserName":
                        param.Value = UserName;
                        break;
                    case "Passwd":
                        param.Value = Passwd;
                        break;
                    case "IsActive":
                        param.Value = IsActive;
                        break;
                    // TID does not use the TimeID property. It gets the current local time,
                    // formatted as month-day-year with a 24-hour clock.
                    case "TID":
                        DateTime moment = DateTime.Now;
                        string value = moment.ToString("MM-dd-yyyy HH:mm:ss");
                        param.Value = value;
                        break;
                }
                // A null property value, or a null left on an unmatched parameter, becomes
                // DBNull.Value so the provider receives a database null.
                if (param.Value == null)
                    param.Value = DBNull.Value;
            }
        }


        #endregion
    }
}
