/*
 * Stores database connection settings (name, file path, type, port, server, user, password, active
 * flag) as rows and turns the active row into connection info. Each
 * BELLATORRecordingValuesConnection is one row: CopyRecord fills it from a data record, and
 * SetData writes it into command parameters matched by name. Property setters feed the BaseObject
 * change tracking through SetDirtyFlag and, once a value already exists, MarkForUpdation. Setting
 * IsActive to true first clears the flag on every item enumerated from Parent.
 * BELLATORRecordingValuesConnections holds the rows and maps the first active one to a
 * DBOptions.DBInfo.
 */
using System;
using System.Data;
using System.Collections.Generic;

using Valnoria.BusinessObjects;
using Valnoria.Globals;
using Valnoria.Globals.Enums;
using Valnoria.Database;
using System.Runtime.Serialization.Formatters.Binary;

namespace Valnoria.LightRidge.BusinessObjects
{
    #region BELLATORRecordingValuesConnection

    [SymDataTable("RecordingValuesDBConnectionInfos")]
    public class BELLATORRecordingValuesConnection : BaseObject
    {
        public BELLATORRecordingValuesConnection()
        {
            // A new object gets a fresh GUID string as its key, so it has a ConnectID before it is
            // ever saved; CopyRecord overwrites it when a stored row is loaded.
            ConnectID = Guid.NewGuid().ToString();
        }

        #region Properties

        /// <summary>
        /// The key setter only stores the value. It neither marks the field dirty nor records the
        /// old value, unlike the data fields below.
        /// </summary>
        [SymKeyField("ConnectID"), SymDataField("ConnectID", "ConnectID", "ID", false, 0,
        DisplayTypes.NormalDisplay, DisplayEditTypes.Readable, 0.2)]
        public string ConnectID
        {
            get { return _connectID; }
            set
            {
                _connectID = value;

            }
        }

        [SymDataField("DatabaseName", "DatabaseName", "SID_DBENAME",
        true, 1, DisplayTypes.NormalDisplay, DisplayEditTypes.Readable, 0.2)]
        public string DatabaseName
        {
            get { return _databaseName; }
            set
            {
                // The old value is recorded only when it is non-empty. The first assignment from
                // null or "" just marks the field dirty; setting "A" and then "B" records "A" with
                // the current tick count. The other string properties in this class follow the
                // same rule.
                if (_databaseName != null && _databaseName != "")
                {
                    MarkForUpdation("DatabaseName", "DatabaseName", DateTime.Now.Ticks, _databaseName);
                }
                _databaseName = value;
                SetDirtyFlag("DatabaseName");
            }

        }

        [SymDataField("DatabaseFilePath", "DatabaseFilePath", "SID_DBEPATH",
        true, 2, DisplayTypes.NormalDisplay, DisplayEditTypes.Readable, 0.2)]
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

        [SymDataField("DatabaseType", "DatabaseType", "SID_DBTYPE",
        true, 3, DisplayTypes.ComboSource, DisplayEditTypes.Readable, 0.2)]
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

        [SymDataField("PortNumber", "PortNumber", "SID_PORTNO",
        true, 4, DisplayTypes.NormalDisplay, DisplayEditTypes.Readable, 0.2)]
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

        [SymDataField("ServerName", "ServerName", "SID_SERVERNAME",
        true, 5, DisplayTypes.NormalDisplay, DisplayEditTypes.Readable, 0.2)]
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

        [SymDataField("UserName", "UserName", "SID_USERNAME",
        true, 6, DisplayTypes.NormalDisplay, DisplayEditTypes.Readable, 0.2)]
        public string UserName
        {
            get { return _userName; }
            set
            {
                if (_userName != null && _userName != "")
                {
                    MarkForUpdation("UserName", "UserName", DateTime.Now.Ticks, _userName);
                }
                _userName = value;
                SetDirtyFlag("UserName");
            }
        }

        [SymDataField("Passwd", "Passwd", "SID_PASSWARD",
        true, 7, DisplayTypes.NormalDisplay, DisplayEditTypes.Readable, 0.2)]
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

        [SymDataField("IsActive", "IsActive", "SID_ISACTIVE",
        true, 6, DisplayTypes.BooleanDisplay, DisplayEditTypes.Readable, 0.2)]
        public bool IsActive
        {
            get { return _isActive; }
            set
            {
                // When turning this item on, every item in Parent, this one included, is first set
                // to false. This item is then set to true, so assigning through this setter leaves
                // only one active item in the list. The nested calls pass false, so they do not
                // clear the list again.
                if (value)
                    SetActiveState(false);

                // Unlike the string fields, the old flag is recorded on every assignment, even
                // when false is set over false.
                MarkForUpdation("IsActive", "IsActive", DateTime.Now.Ticks, _isActive);
                _isActive = value;
                SetDirtyFlag("IsActive");
            }
        }

        void SetActiveState(bool state)
        {
            // With no Parent, only this object's flag changes and no sibling is touched.
            if (Parent != null)
            {
                System.Collections.IEnumerator e = Parent.GetEnumerator();

                while (e.MoveNext())
                {
                    // Every item in Parent is expected to be an BELLATORRecordingValuesConnection. The
                    // result of the "as" cast is used without a null check.
                    BELLATORRecordingValuesConnection conn = e.Current as BELLATORRecordingValuesConnection;
                    conn.IsActive = state;
                }
            }

        }



        /// <summary>
        /// UserID and TimeID have plain setters: no dirty flag and no change record.
        /// </summary>
        [SymUserField("UID"), SymDataField("UID", "UserID", "User ID", false, 0, DisplayTypes.NormalDisplay, DisplayEditTypes.Disabled)]
        public string UserID
        {
            get { return _userID; }
            set { _userID = value; }
        }

        [SymTimeField("TID"), SymDataField("TID", "TimeID", "Time ID", false, 0, DisplayTypes.NormalDisplay, DisplayEditTypes.Disabled)]
        public string TimeID
        {
            get { return _timeID; }
            set { _timeID = value; }
        }

        #endregion

        #region Data Fields

        string _connectID;
        string _databaseName;
        string _databaseFilePath;
        string _databaseType;
        string _portNumber;
        string _serverName;
        bool _isActive;
        string _userName;
        string _password;

        string _userID = "";
        string _timeID = "";

        #endregion

        #region Model methods


        /// <summary>
        /// Columns are read by name. A column holding DBNull leaves the current value in place, so
        /// the constructor's GUID survives a null ConnectID. Every assignment goes through the
        /// property setters, so loading also marks fields dirty and records any previous non-empty
        /// value.
        /// </summary>
        public override void CopyRecord(System.Data.IDataRecord drec)
        {
            if (drec["ConnectID"] != DBNull.Value) this.ConnectID = (string)drec["ConnectID"];
            if (drec["DatabaseName"] != DBNull.Value) this.DatabaseName = (string)drec["DatabaseName"];
            if (drec["DatabaseFilePath"] != DBNull.Value) this.DatabaseFilePath = (string)drec["DatabaseFilePath"];
            if (drec["DatabaseType"] != DBNull.Value) this.DatabaseType = (string)drec["DatabaseType"];
            if (drec["PortNumber"] != DBNull.Value) this.PortNumber = (string)drec["PortNumber"];
            if (drec["ServerName"] != DBNull.Value) this.ServerName = (string)drec["ServerName"];
            if (drec["UserName"] != DBNull.Value) this.UserName = (string)drec["UserName"];
            if (drec["Passwd"] != DBNull.Value) this.Passwd = (string)drec["Passwd"];
            // The unboxing cast needs a boxed bool and throws InvalidCastException for another
            // type such as an int. A true value also clears IsActive on every item already in
            // Parent, so among rows loaded into one list, the last active one stays active.
            if (drec["IsActive"] != DBNull.Value) this.IsActive = (bool)drec["IsActive"];
            if (drec["UID"] != DBNull.Value) this.UserID = (string)drec["UID"];
            if (drec["TID"] != DBNull.Value) this.TimeID = (string)drec["TID"];
        }

        public override void SetData(System.Data.IDataParameterCollection IParams)
        {
            foreach (System.Data.IDataParameter param in IParams)
            {
                switch (param.ParameterName.Replace("@", ""))
                {
                    case "ConnectID":
                        param.Value = this.ConnectID;
                        break;
                    case "DatabaseName":
                        param.Value = this.DatabaseName;
                        break;
                    case "DatabaseFilePath":
                        param.Value = this.DatabaseFilePath;
                        break;
                    case "DatabaseType":
                        param.Value = this.DatabaseType;
                        break;
                    case "PortNumber":
                        param.Value = this.PortNumber;
                        break;
                    case "ServerName":
                        param.Value = this.ServerName;
                        break;
                    case "UserName":
                        param.Value = this.UserName;
                        break;
                    case "Passwd":
                        param.Value = this.Passwd;
                        break;
                    case "IsActive":
                        param.Value = this.IsActive;
                        break;
                    case "TID":
                        // TID is always sent as the current local time, not as the TimeID
                        // property. The pattern puts the month first and uses a 24-hour clock, so
                        // 2:05:09 PM gives a time part of "14:05:09". The ":" characters are the
                        // current culture's time separator.
                        DateTime timenow = DateTime.Now;
                        string strTimeNow = timenow.ToString("MM-dd-yyyy HH:mm:ss");
                        param.Value = strTimeNow;
                        break;
                }

                // This runs after the switch, so a null value, whether set above or left on an
                // unmatched parameter, is sent as DBNull.Value.
                if (param.Value == null)
                    param.Value = DBNull.Value;
            }
        }



        #endregion
    }
    #endregion

    #region BELLATORRecordingValuesConnections

    public class BELLATORRecordingValuesConnections : CustomCollection
    {
        public BELLATORRecordingValuesConnections()
        {
            // ItemType tells the base collection which element type this list holds.
            ItemType = typeof(BELLATORRecordingValuesConnection);
        }

        public new BELLATORRecordingValuesConnection this[int index]
        {
            // This is a direct cast, so an item of another type throws InvalidCastException
            // instead of giving null.
            get { return (BELLATORRecordingValuesConnection)base[index]; }
            set { base[index] = value; }
        }

        public new BELLATORRecordingValuesConnections GetChanges()
        {
            // This is a direct cast, so it throws InvalidCastException if the base call returns
            // anything other than this collection type.
            return (BELLATORRecordingValuesConnections)base.GetChanges();
        }

        /// <summary>
        /// Items are checked in enumeration order, and the first one with IsActive true is returned
        /// through Clone. The method returns null for an empty list or when no item is active.
        /// </summary>
        private BELLATORRecordingValuesConnection GetActiveRecordingValuesDB()
        {
            System.Collections.IEnumerator e = this.GetEnumerator();

            while (e.MoveNext())
            {
                BELLATORRecordingValuesConnection conn = e.Current as BELLATORRecordingValuesConnection;
                if (conn.IsActive)
                {
                    return conn.Clone() as BELLATORRecordingValuesConnection;
                }
            }

            return null;
        }

        /// <summary>
        /// Builds connection info from the active connection. It returns null when no connection is
        /// active, so callers must check for null. The stored DatabaseType string is converted
        /// through BELLATORModel.ChildModel.GetDBType. PortNumber is not copied.
        /// </summary>
        public Valnoria.LightRidge.Options.DBOptions.DBInfo GetActiveRecordingValuesDBInfo()
        {
            BELLATORRecordingValuesConnection conn = GetActiveRecordingValuesDB();

            if (conn != null)
            {
                Valnoria.LightRidge.Options.DBOptions.DBInfo dbinfo = new Valnoria.LightRidge.Options.DBOptions.DBInfo();
                dbinfo.DatabaseFilePath = conn.DatabaseFilePath;
                dbinfo.DatabaseName = conn.DatabaseName;
                dbinfo.DatabaseType = BELLATORModel.ChildModel.GetDBType(conn.DatabaseType);
                dbinfo.ServerName = conn.ServerName;
                dbinfo.DatabaseUser = conn.UserName;
                dbinfo.DatabasePWD = conn.Passwd;
                return dbinfo;
            }
            else
                return null;
        }



    }


    #endregion
}
