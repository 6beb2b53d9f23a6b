/*
 * Maps rows of OfflineConnectionInfos, each describing a database to reach by name, file path,
 * type, server, port and credentials, and keeps them in a collection that can pick out the active
 * one. Setting IsActive to true first sets IsActive to false on every item in the object's Parent,
 * then stores true on this one. GetActiveOfflineDB returns a clone of the first active item.
 * GetActiveOfflineDBInfo turns that clone into a DBOptions.DBInfo, resolving the type text through
 * BELLATORModel.ChildModel.GetDBType. CopyRecord and SetData move the fields between data records
 * and command parameters.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections;
using System.ComponentModel.Design;
using Valnoria.BusinessObjects;
using Valnoria.Globals.Enums;
using DBOptions = Valnoria.LightRidge.Options.DBOptions;

namespace Valnoria.LightRidge.BusinessObjects
{
    [SymDataTable("OfflineConnectionInfos")]
    public class BELLATOROfflineConnection : BaseObject
    {
        private string _connectID;
        private string _databaseName;
        private string _databaseFilePath;
        private string _databaseType;
        private string _portNumber;
        private string _serverName;
        private bool _isActive;
        private string _userName;
        private string _password;
        /// <summary>
        /// These start as empty strings, so UserID and TimeID are never null on a new object.
        /// </summary>
        private string _userID = "";
        private string _timeID = "";

        public BELLATOROfflineConnection()
        {
            // The key property here is ConnectID, not ID. A new GUID string makes each new
            // connection distinct until CopyRecord overwrites it from the ConnectID column.
            this.ConnectID = System.Guid.NewGuid().ToString();
        }

        [SymKeyField("ConnectID")]
        [SymDataField("ConnectID", "ConnectID", "ID", false, 0, DisplayTypes.Undefined, DisplayEditTypes.Mandatory, 0.2)]
        public string ConnectID
        {
            get { return _connectID; }
            // Unlike the other mapped properties, this setter neither hands the old value to
            // MarkForUpdation nor sets a dirty flag.
            set { _connectID = value; }
        }

        [SymDataField("DatabaseName", "DatabaseName", "SID_DBENAME", true, 1, DisplayTypes.Undefined, 
        DisplayEditTypes.Mandatory, 0.2)]
        public string DatabaseName
        {
            get { return _databaseName; }
            set
            {
                // The old value is recorded only when one existed. The first assignment from null
                // or empty skips MarkForUpdation, but SetDirtyFlag still runs; every text property
                // below follows the same rule.
                if (_databaseName != null && _databaseName != "")
                {
                    MarkForUpdation("DatabaseName", "DatabaseName", DateTime.Now.Ticks, this._databaseName);
                }
                this._databaseName = value;
                SetDirtyFlag("DatabaseName");
            }
        }

        [SymDataField("DatabaseFilePath", "DatabaseFilePath", "SID_DBEPATH", true, 2, DisplayTypes.Undefined, 
        DisplayEditTypes.Mandatory, 0.2)]
        public string DatabaseFilePath
        {
            get { return _databaseFilePath; }
            set
            {
                if (_databaseFilePath != null && _databaseFilePath != "")
                {
                    MarkForUpdation("DatabaseFilePath", "DatabaseFilePath", DateTime.Now.Ticks, this._databaseFilePath);
                }
                this._databaseFilePath = value;
                SetDirtyFlag("DatabaseFilePath");
            }
        }

        /// <summary>
        /// The database type is kept as text. GetActiveOfflineDBInfo converts it with GetDBType
        /// when it builds connection settings.
        /// </summary>
        [SymDataField("DatabaseType", "DatabaseType", "SID_DBTYPE", true, 3, DisplayTypes.ComboBox, 
        DisplayEditTypes.Mandatory, 0.2)]
        public string DatabaseType
        {
            get { return _databaseType; }
            set
            {
                if (_databaseType != null && _databaseType != "")
                {
                    MarkForUpdation("DatabaseType", "DatabaseType", DateTime.Now.Ticks, this._databaseType);
                }
                this._databaseType = value;
                SetDirtyFlag("DatabaseType");
            }
        }

        /// <summary>
        /// The port is held as text and saved through SetData, but GetActiveOfflineDBInfo does not
        /// copy it into DBInfo.
        /// </summary>
        [SymDataField("PortNumber", "PortNumber", "SID_PORTNO", true, 4, DisplayTypes.Undefined, 
        DisplayEditTypes.Mandatory, 0.2)]
        public string PortNumber
        {
            get { return _portNumber; }
            set
            {
                if (_portNumber != null && _portNumber != "")
                {
                    MarkForUpdation("PortNumber", "PortNumber", DateTime.Now.Ticks, this._portNumber);
                }
                this._portNumber = value;
                SetDirtyFlag("PortNumber");
            }
        }

        [SymDataField("ServerName", "ServerName", "SID_SERVERNAME", true, 5, DisplayTypes.Undefined,DisplayEditTypes.Mandatory, 0.2)]
        public string ServerName
        {
            get { return _serverName; }
            set
            {
                if (_serverName != null && _serverName != "")
                {
                    MarkForUpdation("ServerName", "ServerName", DateTime.Now.Ticks, this._serverName);
                }
                this._serverName = value;
                SetDirtyFlag("ServerName");
            }
        }

        [SymDataField("UserName", "UserName", "SID_USERNAME", true, 6, DisplayTypes.Undefined,DisplayEditTypes.Mandatory, 0.2)]
        public string UserName
        {
            get { return _userName; }
            set
            {
                if (_userName != null && _userName != "")
                {
                    MarkForUpdation("UserName", "UserName", DateTime.Now.Ticks, this._userName);
                }
                this._userName = value;
                SetDirtyFlag("UserName");
            }
        }

        [SymDataField("Passwd", "Passwd", "SID_PASSWARD", true, 7, DisplayTypes.Undefined,DisplayEditTypes.Mandatory, 0.2)]
        public string Passwd
        {
            get { return _password; }
            set
            {
                if (_password != null && _password != "")
                {
                    MarkForUpdation("Passwd", "Passwd", DateTime.Now.Ticks, this._password);
                }
                this._password = value;
                SetDirtyFlag("Passwd");
            }
        }

        [SymDataField("IsActive", "IsActive", "SID_ISACTIVE", true, 6, DisplayTypes.CheckBox, DisplayEditTypes.Mandatory, 0.2)]
        public bool IsActive
        {
            get { return _isActive; }
            set
            {
                // The clearing pass must come before the assignment, because it also sets this
                // item to false. For example, with A active and B and C inactive, C.IsActive =
                // true makes A, B and C false and then C true. The inner calls pass false, so they
                // do not recurse.
                if (value) {
                    this.SetActiveState(false);// if this is set to true make all the items of the collection false
                }
                // MarkForUpdation runs on every assignment, including false to false. The clearing
                // pass therefore records an entry for each item in the collection.
                MarkForUpdation("IsActive", "IsActive", DateTime.Now.Ticks, this._isActive);
                this._isActive = value;
                SetDirtyFlag("IsActive");
            }
        }

        private void SetActiveState(bool state)
        {
            // Without a Parent nothing happens, so a connection outside any collection can become
            // active without touching other connections. Each item is set through the IsActive
            // property, not the field.
            if (this.Parent != null)
            {
                System.Collections.IEnumerator e = this.Parent.GetEnumerator();
                while (e.MoveNext())
                {
                    BELLATOROfflineConnection c = e.Current as BELLATOROfflineConnection;
                    c.IsActive = state;
                }
            }
        }
        /// <summary>
        /// Property for UID.
        /// </summary>
        [SymDataField("UID", "UserID", "User ID", false, 0, DisplayTypes.Undefined, DisplayEditTypes.ReadOnly)]
        [SymUserField("UID")]
        public string UserID
        {
            get { return _userID; }
            set
            {
                this._userID = value;
            }
        }

        /// <summary>
        /// Property for TID.
        /// </summary>
        [SymDataField("TID", "TimeID", "Time ID", false, 0, DisplayTypes.Undefined, DisplayEditTypes.ReadOnly)]
        [SymTimeField("TID")]
        public string TimeID
        {
            get { return _timeID; }
            set
            {
                this._timeID = value;
            }
        }

        public override void CopyRecord(IDataRecord drec)
        {
            if (drec["ConnectID"] != System.DBNull.Value) this.ConnectID = (string)drec["ConnectID"];
            if (drec["DatabaseName"] != System.DBNull.Value) this.DatabaseName = (string)drec["DatabaseName"];
            if (drec["DatabaseFilePath"] != System.DBNull.Value) this.DatabaseFilePath = (string)drec["DatabaseFilePath"];
            if (drec["DatabaseType"] != System.DBNull.Value) this.DatabaseType = (string)drec["DatabaseType"];
            if (drec["PortNumber"] != System.DBNull.Value) this.PortNumber = (string)drec["PortNumber"];
            if (drec["ServerName"] != System.DBNull.Value) this.ServerName = (string)drec["ServerName"];
            if (drec["UserName"] != System.DBNull.Value) this.UserName = (string)drec["UserName"];
            if (drec["Passwd"] != System.DBNull.Value) this.Passwd = (string)drec["Passwd"];
            // If Parent is already set when a row with IsActive true is copied in, the setter
            // clears the flag on the other items. Among several active rows loaded into one
            // collection this way, the last one copied stays active.
            if (drec["IsActive"] != System.DBNull.Value) this.IsActive = (bool)drec["IsActive"];
            if (drec["UID"] != System.DBNull.Value) this.UserID = (string)drec["UID"];
            if (drec["TID"] != System.DBNull.Value) this.TimeID = (string)drec["TID"];
        }

        public override void SetData(IDataParameterCollection IParams)
        {
            foreach (IDataParameter dataParameter in IParams)
            {
                // Every @ is removed before matching, so @ConnectID and ConnectID reach the same
                // case.
                string parameterName = dataParameter.ParameterName.Replace("@", "");
                switch (parameterName)
                {
                    case "ConnectID":
                        dataParameter.Value = this.ConnectID;
                        break;
                    case "DatabaseName":
                        dataParameter.Value = this.DatabaseName;
                        break;
                    case "DatabaseFilePath":
                        dataParameter.Value = this.DatabaseFilePath;
                        break;
                    case "DatabaseType":
                        dataParameter.Value = this.DatabaseType;
                        break;
                    case "PortNumber":
                        dataParameter.Value = this.PortNumber;
                        break;
                    case "ServerName":
                        dataParameter.Value = this.ServerName;
                        break;
                    case "UserName":
                        dataParameter.Value = this.UserName;
                        break;
                    case "Passwd":
                        dataParameter.Value = this.Passwd;
                        break;
                    // IsActive is passed as a bool. UID has no case, so that parameter keeps
                    // whatever value it already had.
                    case "IsActive":
                        dataParameter.Value = this.IsActive;
                        break;
                    // TID is stamped with the current local time as month-day-year text on a
                    // 24-hour clock, not taken from TimeID.
                    case "TID":
                        DateTime a = DateTime.Now;
                        string s = a.ToString("MM-dd-yyyy HH:mm:ss");
                        dataParameter.Value = s;
                        break;
                }
                // Parameters left null, including a null Passwd or PortNumber, are sent as DBNull.
                if (dataParameter.Value == null)
                    dataParameter.Value = DBNull.Value;
            }
        }
    }


    [Serializable]
    public class BELLATOROfflineConnections : CustomCollection
    {
        public BELLATOROfflineConnections()
            : base()
        {
            // ItemType records BELLATOROfflineConnection as the item class for the base
            // collection.
            base.ItemType = typeof(BELLATOROfflineConnection);
        }
        public BELLATOROfflineConnection this[int index]
        {
            get { return (BELLATOROfflineConnection)base[index]; }
            set { base[index] = value; }
        }

        public BELLATOROfflineConnections GetChanges()
        {
            return (BELLATOROfflineConnections)base.GetChanges();
        }

        /// <summary>
        /// Walks items in enumeration order and returns the Clone result of the first one whose
        /// IsActive is true, cast with as. It returns null when the collection is empty or no item
        /// is active.
        /// </summary>
        public BELLATOROfflineConnection GetActiveOfflineDB()
        {
            IEnumerator e = this.GetEnumerator();
            BELLATOROfflineConnection LROC;
            while (e.MoveNext())
            {
                LROC = e.Current as BELLATOROfflineConnection;
                if (LROC.IsActive)
                {
                    return LROC.Clone() as BELLATOROfflineConnection;
                }
            }
            return null;
        }

        public DBOptions.DBInfo GetActiveOfflineDBInfo()
        {
            // Builds connection settings from the active item: file path, name, server, user and
            // password are copied as they are, and DatabaseType text is converted by GetDBType. It
            // returns null when GetActiveOfflineDB finds no active item.
            BELLATOROfflineConnection LROC = this.GetActiveOfflineDB();

            if (LROC != null)
            {
                DBOptions.DBInfo dbInfo = new DBOptions.DBInfo();
                dbInfo.DatabaseFilePath = LROC.DatabaseFilePath;
                dbInfo.DatabaseName = LROC.DatabaseName;
                dbInfo.DatabaseType = BELLATORModel.ChildModel.GetDBType(LROC.DatabaseType);
                dbInfo.ServerName = LROC.ServerName;
                dbInfo.DatabaseUser = LROC.UserName;
                dbInfo.DatabasePWD = LROC.Passwd;
                return dbInfo;
            }
            else
                return null;
        }
    }
}
