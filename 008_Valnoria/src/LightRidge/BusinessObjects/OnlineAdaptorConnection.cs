/*
 * Maps rows of the OnlineConnectionInfos table to connection objects, holds those objects in a
 * collection that can look them up, and groups site component property values under string keys. A
 * connection object is loaded from a data record by CopyRecord, which goes through the property
 * setters, and is written back by SetData, which fills command parameters by name. Most setters
 * record the previous value with MarkForUpdation and then call SetDirtyFlag, so a load on a fresh
 * object is tracked like an edit. The collection keeps a side dictionary keyed by ConnectID that
 * is filled as items are added, and the ID lookups and the DBInfo builder read only that
 * dictionary.
 */
#region Namespaces

using System;
using System.Data;
using System.Collections.Generic;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.Options;
using Valnoria.LightRidge.BusinessObjects;
using System.Windows.Forms;
using Valnoria.LightRidge.Options.DBOptions;
#endregion Namespaces

namespace Valnoria.LightRidge.BusinessObjects
{
    [SymDataTable("OnlineConnectionInfos")]
    public class BELLATOROnlineAdaptorConnection : BaseObject
    {
        /// <summary>
        /// Backing fields hold the raw column values; most are strings even where the data is
        /// numeric or a flag, such as the port number and the connected state.
        /// </summary>
        string _connectID;
        string _databaseName ;
        string _intervalUnits;
        string _adaptorName ;
        string _connectionType ;
        string _databaseFilePath ;
        string _databaseType ;
        string _portNumber ;
        string _serverName ;
        bool _isActive ;
        string _isConnected;
        string _userName;
        string _password;
        string _sourceType;
        string _plantTimeZone;
        string _historianTimeZone;
        /// <summary>
        /// Starts true on every new instance and is neither loaded from nor saved to the record;
        /// only callers of IsFirstTimeRun change it.
        /// </summary>
        bool _isFirstTimeRun = true;
        /// <summary>
        /// Starts true, so a record whose UseSimulator column is DBNull leaves the connection set
        /// to use the simulator.
        /// </summary>
        bool _useSimulator = true; 

        /// <summary>
        /// UserID and TimeID start as empty strings rather than null, unlike the other string
        /// fields.
        /// </summary>
        string _userID = "";
        string _timeID = "";

        public BELLATOROnlineAdaptorConnection()
        {
            // Each new object gets a fresh GUID string as its key, so unsaved connections never
            // share an ID; CopyRecord replaces it when the record's ConnectID is not DBNull.
            ConnectID = System.Guid.NewGuid().ToString();
        }

        [SymKeyField("ConnectID")]
        [SymDataField("ConnectID", "ConnectID", "ID", false, 0, Globals.Enums.DisplayTypes.BELLATORTextBox, Globals.Enums.DisplayEditTypes.EditControlToCreateRecordAndViewOnly, 0.2)]
        public string ConnectID
        {
            get { return _connectID; }
            set { _connectID = value; }
        }

        [SymDataField("DatabaseName", "DatabaseName", "SID_DBENAME", true, 1, Globals.Enums.DisplayTypes.BELLATORTextBox, Globals.Enums.DisplayEditTypes.EditControlToCreateRecordAndViewOnly, 0.2)]
        public string DatabaseName
        {
            get { return _databaseName; }
            set
            {
                
                // The old value is recorded only when there was a non-empty one, so the first
                // assignment (for example from CopyRecord on a new object) is not recorded, while
                // a later change passes the previous value and the current tick count.
                // SetDirtyFlag is called in both cases.
                if (_databaseName != null && _databaseName != "")
                {
                    MarkForUpdation("DatabaseName", "DatabaseName", System.DateTime.Now.Ticks, this._databaseName);
                }

                this._databaseName = value;
                SetDirtyFlag("DatabaseName");
            }
        }

        [SymDataField("AdaptorName", "AdaptorName", "SID_HISTORIAN_TYPE", true, 2, Globals.Enums.DisplayTypes.BELLATORTextBox, Globals.Enums.DisplayEditTypes.EditControlToCreateRecordAndViewOnly, 0.2)]
        public string AdaptorName
        {
            get { return _adaptorName; }
            set
            {

                // Same pattern as DatabaseName: record the previous non-empty value, then assign
                // and mark dirty.
                if (_adaptorName != null && _adaptorName != "")
                {
                    MarkForUpdation("AdaptorName", "AdaptorName", System.DateTime.Now.Ticks, this._adaptorName);
                }

                this._adaptorName = value;
                SetDirtyFlag("AdaptorName");
            }
        }

        [SymForeignKeyField("ConnectionType", typeof(BELLATORConnectionTypes), new string[] { "ConnectionType", "Description" }, "ID", true)]
        [SymDataField("ConnectionType", "ConnectionType", "SID_CONNECTION_TYPE", true, 3, Globals.Enums.DisplayTypes.BELLATORComboBox, Globals.Enums.DisplayEditTypes.EditControlToCreateRecordAndViewOnly, 0.2)]
        public string ConnectionType
        {
            get { return _connectionType; }
            set
            {

                // Same pattern: only a non-empty old value is recorded, then the field is assigned
                // and marked dirty.
                if (_connectionType != null && _connectionType != "")
                {
                    MarkForUpdation("ConnectionType", "ConnectionType", System.DateTime.Now.Ticks, this._connectionType);
                }

                this._connectionType = value;
                SetDirtyFlag("ConnectionType");
            }
        }

        [SymDataField("DatabaseFilePath", "DatabaseFilePath", "SID_DBEPATH", true, 4, Globals.Enums.DisplayTypes.BELLATORTextBox, Globals.Enums.DisplayEditTypes.EditControlToCreateRecordAndViewOnly, 0.2)]
        public string DatabaseFilePath
        {
            get { return _databaseFilePath; }
            set
            {

                // Same pattern; assigning null or an empty string is allowed and is still marked
                // dirty.
                if (_databaseFilePath != null && _databaseFilePath != "")
                {
                    MarkForUpdation("DatabaseFilePath", "DatabaseFilePath", System.DateTime.Now.Ticks, this._databaseFilePath);
                }

                this._databaseFilePath = value;
                SetDirtyFlag("DatabaseFilePath");
            }
        }

        [SymDataField("DatabaseType", "DatabaseType", "SID_DBTYPE", true, 5, Globals.Enums.DisplayTypes.BELLATORComboBox, Globals.Enums.DisplayEditTypes.EditControlToCreateRecordAndViewOnly, 0.2)]
        public string DatabaseType
        {
            get { return _databaseType; }
            set
            {

                // Same pattern; the string is turned into a database type only later, in
                // GetOnlineAdeptorDBInfo.
                if (_databaseType != null && _databaseType != "")
                {
                    MarkForUpdation("DatabaseType", "DatabaseType", System.DateTime.Now.Ticks, this._databaseType);
                }

                this._databaseType = value;
                SetDirtyFlag("DatabaseType");
            }
        }

        [SymDataField("PortNumber", "PortNumber", "SID_PORTNO", true, 6, Globals.Enums.DisplayTypes.BELLATORTextBox, Globals.Enums.DisplayEditTypes.EditControlToCreateRecordAndViewOnly, 0.2)]
        public string PortNumber
        {
            get { return _portNumber; }
            set
            {

                // Same pattern; the port stays a string here and is not checked as a number.
                if (_portNumber != null && _portNumber != "")
                {
                    MarkForUpdation("PortNumber", "PortNumber", System.DateTime.Now.Ticks, this._portNumber);
                }

                this._portNumber = value;
                SetDirtyFlag("PortNumber");
            }
        }

        [SymDataField("ServerName", "ServerName", "SID_SERVERNAME", true, 7, Globals.Enums.DisplayTypes.BELLATORTextBox, Globals.Enums.DisplayEditTypes.EditControlToCreateRecordAndViewOnly, 0.2)]
        public string ServerName
        {
            get { return _serverName; }
            set
            {

                // Same pattern as the other tracked string properties.
                if (_serverName != null && _serverName != "")
                {
                    MarkForUpdation("ServerName", "ServerName", System.DateTime.Now.Ticks, this._serverName);
                }

                this._serverName = value;
                SetDirtyFlag("ServerName");
            }
        }

        [SymDataField("UserName", "UserName", "SID_USERNAME", true, 8, Globals.Enums.DisplayTypes.BELLATORTextBox, Globals.Enums.DisplayEditTypes.EditControlToCreateRecordAndViewOnly, 0.2)]
        public string UserName
        {
            get { return _userName; }
            set
            {

                // Same pattern; GetOnlineAdeptorDBInfo copies this value into DatabaseUser.
                if (_userName != null && _userName != "")
                {
                    MarkForUpdation("UserName", "UserName", System.DateTime.Now.Ticks, this._userName);
                }

                this._userName = value;
                SetDirtyFlag("UserName");
            }
        }

        [SymDataField("SourceType", "SourceType", "SID_SOURCETYPE", true, 50, Globals.Enums.DisplayTypes.BELLATORComboBox, Globals.Enums.DisplayEditTypes.EditControlToCreateRecordAndViewOnly, 0.2)]
        [SymForeignKeyField("SourceType", typeof(BELLATORHistTagSourceInfos), new string[] { "TypeName" }, "ID")]  
        public string SourceType
        {
            get { return _sourceType; }
            set
            {

                // Same pattern; GetOnlineAdeptorObjForAssemblyType matches on this value.
                if (_sourceType != null && _sourceType != "")
                {
                    MarkForUpdation("SourceType", "SourceType", System.DateTime.Now.Ticks, this._sourceType);
                }

                this._sourceType = value;
                SetDirtyFlag("SourceType");
            }
        }

        [SymDataField("Passwd", "Passwd", "SID_PASSWARD", true, 9, Globals.Enums.DisplayTypes.BELLATORTextBox, Globals.Enums.DisplayEditTypes.EditControlToCreateRecordAndViewOnly, 0.2)]
        public string Passwd
        {
            get { return _password; }
            set
            {

                // Same pattern; GetOnlineAdeptorDBInfo copies this value into DatabasePWD.
                if (_password != null && _password != "")
                {
                    MarkForUpdation("Passwd", "Passwd", System.DateTime.Now.Ticks, this._password);
                }

                this._password = value;
                SetDirtyFlag("Passwd");
            }
        }

        [SymDataField("UseSimulator", "UseSimulator", "SID_USES_SIMULATOR", false, 0, Globals.Enums.DisplayTypes.BELLATORCheckBox, Globals.Enums.DisplayEditTypes.EditControlToCreateRecordAndViewOnly)]
        public bool UseSimulator
        {
            get { return _useSimulator; }
            set
            {
                // Unlike the string properties, no previous value is recorded; only the dirty flag
                // is set.
                _useSimulator = value;
                SetDirtyFlag("UseSimulator");
            }
        }

        [SymDataField("IntervalUnits", "IntervalUnits", "SID_INTERVAL_UNITS", true, 10, Globals.Enums.DisplayTypes.BELLATORTextBox, Globals.Enums.DisplayEditTypes.EditControlToCreateRecordAndViewOnly)]
        public string IntervalUnits
        {
            get { return _intervalUnits; }
            set
            {
                // No previous value is recorded; the value is passed through as is to
                // DBInfo.IntervalUnits.
                _intervalUnits =value;
                SetDirtyFlag("IntervalUnits");
            }
        }

        [SymDataField("IsActive", "IsActive", "SID_ISACTIVE", true, 10, Globals.Enums.DisplayTypes.BELLATORCheckBox, Globals.Enums.DisplayEditTypes.EditControlToCreateRecordAndViewOnly, 0.2)]  
        public bool IsActive
        {
            get { return _isActive; }
            set
            {
                // SetActiveState is called only when the connection is being activated, and before
                // the new value is stored.
                if (value)
                    SetActiveState(false);

                // Unlike the string setters, the old value is always recorded here, even on the
                // first assignment, because a bool has no empty state to test.
                MarkForUpdation("IsActive", "IsActive", System.DateTime.Now.Ticks, this._isActive);
                this._isActive = value;
                SetDirtyFlag("IsActive");
            }
        }

        [SymDataField("IsConnected", "IsConnected", "SID_CONNECTED", true, 11, Globals.Enums.DisplayTypes.BELLATORTextBox, Globals.Enums.DisplayEditTypes.View)] 
        public string IsConnected
        {
            // Shown as view-only in its attribute; the setter still marks it dirty, so SetData
            // writes it back.
            get { return _isConnected; }
            set
            {
                _isConnected = value;
                SetDirtyFlag("IsConnected");
            }
        }

        [SymDataField("PlantTimeZone", "PlantTimeZone", "SID_PLANTTIMEZONE", true, 12, Globals.Enums.DisplayTypes.BELLATORComboBox,
         Globals.Enums.DisplayEditTypes.EditControlToCreateRecordAndViewOnly, 0.2)]
        public string PlantTimeZone
        {
            get { return _plantTimeZone; }
            set 
            {
                // Write-once: once the zone holds a non-empty value, any later assignment throws
                // ReadOnlyException, even one with the same value. Null or empty can still be
                // replaced, so CopyRecord on a freshly built object works, but calling it again
                // with a non-null zone column throws.
                if (!string.IsNullOrEmpty(_plantTimeZone))
                {
                    throw new System.Data.ReadOnlyException("Plant time Zone Already Set");
                }

                _plantTimeZone = value;
                SetDirtyFlag("PlantTimeZone");
            }
        }

        [SymDataField("HistorianTimeZone", "HistorianTimeZone", "SID_HISTORIANTIMEZONE", true, 12, Globals.Enums.DisplayTypes.BELLATORComboBox, Globals.Enums.DisplayEditTypes.EditControlToCreateRecordAndViewOnly, 0.2)]
        public string HistorianTimeZone
        {
            get { return _historianTimeZone; }
            set
            {

                // Write-once like PlantTimeZone: any assignment after a non-empty value throws
                // ReadOnlyException.
                if (!string.IsNullOrEmpty(_historianTimeZone))
                {
                    throw new System.Data.ReadOnlyException("Plant time Zone Already Set");
                }

                // This test is the same as the one above, so when it would be true the method has
                // already thrown.
                if (_historianTimeZone != null && _historianTimeZone != "")
                {
                    MarkForUpdation("HistorianTimeZone", "HistorianTimeZone", System.DateTime.Now.Ticks, this._historianTimeZone);
                }

                this._historianTimeZone = value;
                SetDirtyFlag("HistorianTimeZone");
            }
        }

        [SymUserField("UID")]
        [SymDataField("UID", "UserID", "User ID", false, 0, Globals.Enums.DisplayTypes.BELLATORTextBox, Globals.Enums.DisplayEditTypes.View)]
        public string UserID { get { return _userID; } set { _userID = value; } }

        [SymDataField("TID", "TimeID", "Time ID", false, 0, Globals.Enums.DisplayTypes.BELLATORTextBox, Globals.Enums.DisplayEditTypes.View)]
        [SymTimeField("TID")]
        public string TimeID { get { return _timeID; } set { _timeID = value; } }

        private void SetActiveState(bool state)
        {
        }

        public bool IsFirstTimeRun
        {
            // Runtime-only flag with no attributes, so it is not mapped to a column.
            get { return _isFirstTimeRun; }
            set { _isFirstTimeRun = value; }
        }

        public override void CopyRecord(IDataRecord drec)
        {
            // Each column is copied only when it is not DBNull, so a null column keeps the field's
            // current value. The casts require string or bool column types, and a different type
            // throws InvalidCastException.
            if (drec["ConnectID"] != System.DBNull.Value)
                this.ConnectID = (string)drec["ConnectID"];
            // Values go through the setters, so on an object that already holds values, each
            // change records the old value and sets the dirty flag.
            if (drec["DatabaseName"] != System.DBNull.Value)
                this.DatabaseName = (string)drec["DatabaseName"];
            if (drec["AdaptorName"] != System.DBNull.Value)
                this.AdaptorName = (string)drec["AdaptorName"];
            if (drec["ConnectionType"] != System.DBNull.Value)
                this.ConnectionType = (string)drec["ConnectionType"];
            if (drec["DatabaseFilePath"] != System.DBNull.Value)
                this.DatabaseFilePath = (string)drec["DatabaseFilePath"];
            if (drec["DatabaseType"] != System.DBNull.Value)
                this.DatabaseType = (string)drec["DatabaseType"];
            if (drec["PortNumber"] != System.DBNull.Value)
                this.PortNumber = (string)drec["PortNumber"];
            if (drec["ServerName"] != System.DBNull.Value)
                this.ServerName = (string)drec["ServerName"];
            if (drec["UserName"] != System.DBNull.Value)
                this.UserName = (string)drec["UserName"];
            if (drec["Passwd"] != System.DBNull.Value)
                this.Passwd = (string)drec["Passwd"];
            // Setting IsActive from the record also runs the activation step whenever the stored
            // value is true.
            if (drec["IsActive"] != System.DBNull.Value)
                this.IsActive = (bool)drec["IsActive"];
            // UID and TID are assigned straight to their properties without dirty tracking.
            if (drec["UID"] != System.DBNull.Value)
                this.UserID = (string)drec["UID"];
            if (drec["SourceType"] != System.DBNull.Value)
                this.SourceType = (string)drec["SourceType"];
            if (drec["TID"] != System.DBNull.Value)
                this.TimeID = (string)drec["TID"];
            if (drec["UseSimulator"] != System.DBNull.Value)
                this.UseSimulator = (bool)drec["UseSimulator"];
            if (drec["IntervalUnits"] != System.DBNull.Value)
                this.IntervalUnits = (string)drec["IntervalUnits"];   
            if (drec["IsConnected"] != System.DBNull.Value)
                this.IsConnected = (string)drec["IsConnected"];
            // On an object whose plant or historian zone is already set, reaching these lines with
            // a non-null column throws ReadOnlyException.
            if (drec["PlantTimeZone"] != System.DBNull.Value)
                this.PlantTimeZone = (string)drec["PlantTimeZone"];
            if (drec["HistorianTimeZone"] != System.DBNull.Value)
                this.HistorianTimeZone = (string)drec["HistorianTimeZone"];
        }

        public override void SetData(System.Data.IDataParameterCollection IParams)
        {
            // Fills every parameter in the collection whose name matches a property, so the same
            // method serves any command built from these columns.
            foreach (System.Data.IDataParameter dparam in IParams)
            {
                // Replace removes every '@', so both "@ServerName" and "ServerName" match; names
                // that match no case keep whatever value they already had.
                switch (dparam.ParameterName.Replace("@", ""))
                {
                    case "ConnectID": dparam.Value = this.ConnectID; break;
                    case "DatabaseName": dparam.Value = this.DatabaseName; break;
                    case "AdaptorName": dparam.Value = this.AdaptorName; break;
                    case "ConnectionType": dparam.Value = this.ConnectionType; break;
                    case "DatabaseFilePath": dparam.Value = this.DatabaseFilePath; break;
                    case "DatabaseType": dparam.Value = this.DatabaseType; break;
                    case "PortNumber": dparam.Value = this.PortNumber; break;
                    case "ServerName": dparam.Value = this.ServerName; break;
                    case "UserName": dparam.Value = this.UserName; break;
                    case "Passwd": dparam.Value = this.Passwd; break;
                    case "SourceType": dparam.Value = this.SourceType; break;
                    case "IsActive": dparam.Value = this.IsActive; break;   
                    case "UseSimulator": dparam.Value = this.UseSimulator; break;
                    case "IntervalUnits": dparam.Value = this.IntervalUnits; break;
                    case "IsConnected": dparam.Value = this.IsConnected; break;
                    case "PlantTimeZone": dparam.Value = this.PlantTimeZone; break;
                    case "HistorianTimeZone": dparam.Value = this.HistorianTimeZone; break;

                    // TID ignores the TimeID property and stores the current local time as a
                    // string in month-day-year order with 24-hour time and seconds.
                    case "TID": System.DateTime ctime = System.DateTime.Now;
                                       string tmpTime = ctime.ToString("MM-dd-yyyy HH:mm:ss");
                                       dparam.Value = tmpTime; break;
                }
                // Runs for every parameter, matched or not, so a null property value or an unset
                // parameter is sent as DBNull.
                if (dparam.Value == null) dparam.Value = System.DBNull.Value;
            }
        }       
    }

    /// <summary>
    /// Typed collection of connections, with a side index by ConnectID for direct lookups.
    /// </summary>
    public class BELLATOROnlineAdaptorConnections : CustomCollection
    {
        /// <summary>
        /// Keyed by ConnectID at the moment an item is added; a later change to an item's ConnectID
        /// does not re-key it here.
        /// </summary>
        private Dictionary<string, BELLATOROnlineAdaptorConnection> OnlineAdaptorCollections = new Dictionary<string, BELLATOROnlineAdaptorConnection>();
        public BELLATOROnlineAdaptorConnections()
            : base()
        {
            this.ItemType = typeof(BELLATOROnlineAdaptorConnection);
            // Subscribing in the constructor means every item added through the base collection's
            // ItemAdded event is indexed.
            this.ItemAdded += new EventHandler(BELLATOROnlineAdaptorConnections_ItemAdded);
        }

        void BELLATOROnlineAdaptorConnections_ItemAdded(object sender, EventArgs e)
        {
            // The handler treats the event sender as the connection that was added.
            BELLATOROnlineAdaptorConnection adaptorCollection = sender as BELLATOROnlineAdaptorConnection;
            // If two connections share a ConnectID, the first one added stays in the index and
            // later ones are found only by position or by scanning.
            if (!OnlineAdaptorCollections.ContainsKey(adaptorCollection.ConnectID))
                OnlineAdaptorCollections.Add(adaptorCollection.ConnectID, adaptorCollection);
        }

        public BELLATOROnlineAdaptorConnection this[int index]
        {
            // Casts the base item to the connection type; an item of another type would throw
            // InvalidCastException.
            get { return (BELLATOROnlineAdaptorConnection)base[index]; }
            set { base[index] = value; }
        }

        public new BELLATOROnlineAdaptorConnections GetChanges()
        {
            // Hides the base GetChanges and casts its result, so callers get the typed collection;
            // a base result of another type throws InvalidCastException.
            return (BELLATOROnlineAdaptorConnections)(base.GetChanges());
        }

        public  BELLATOROnlineAdaptorConnection GetOnlineAdeptorObjForAssemblyType(string assembleType)
        {
            // Linear scan in enumeration order, returning the first connection whose SourceType
            // equals the argument (ordinal string equality), or null when none matches.
            System.Collections.IEnumerator objToiter = this.GetEnumerator();
            while (objToiter.MoveNext())
            {
                BELLATOROnlineAdaptorConnection onlineAdp = objToiter.Current as BELLATOROnlineAdaptorConnection;
                if (onlineAdp.SourceType == assembleType)
                {
                    return onlineAdp;
                }
            }
            return null;
        }

        public BELLATOROnlineAdaptorConnection GetOnlineAdaptorByID(string connectID)
        {
            // Reads only the ConnectID index, so a connection that never raised ItemAdded is not
            // found even if it is in the list.
            if ( OnlineAdaptorCollections.ContainsKey(connectID))
            {
                BELLATOROnlineAdaptorConnection OnlineAdaptor = OnlineAdaptorCollections[connectID];
                if (OnlineAdaptor != null)
                {
                    return OnlineAdaptor;
                }
                else
                {
                    return null;
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Builds a new DBInfo on each call from the indexed connection, or returns null when the
        /// ID is not indexed.
        /// </summary>
        public DBInfo GetOnlineAdeptorDBInfo(string connectID)
        {
            if (OnlineAdaptorCollections.ContainsKey(connectID))
            {
                BELLATOROnlineAdaptorConnection OnlineAdaptor = OnlineAdaptorCollections[connectID];
                if (OnlineAdaptor != null)
                {
                    DBInfo objDBInfo = new DBInfo();
                    objDBInfo.DatabaseFilePath  = OnlineAdaptor.DatabaseFilePath;
                    objDBInfo.DatabaseName = OnlineAdaptor.DatabaseName;
                    // The stored DatabaseType string is turned into the DBInfo database type by
                    // BELLATORModel.ChildModel.GetDBType; the port number is not copied.
                    objDBInfo.DatabaseType = BELLATORModel.ChildModel.GetDBType(OnlineAdaptor.DatabaseType);
                    objDBInfo.ServerName = OnlineAdaptor.ServerName;
                    objDBInfo.DatabaseUser = OnlineAdaptor.UserName;
                    objDBInfo.DatabasePWD = OnlineAdaptor.Passwd;
                    objDBInfo.IntervalUnits = OnlineAdaptor.IntervalUnits;
                    return objDBInfo;
                }
                else
                {
                    return null;
                }
            }
            else
            {
                return null;
            }
        }
    }

    /// <summary>
    /// Groups property values into one list per master property ID.
    /// </summary>
    public class MasterPropertyDictionary : Dictionary<string, List<BELLATORSiteComponentPropertyValue>>
    {
        #region ctor
        public MasterPropertyDictionary()
            : base()
        {

        }

        /// <summary>
        /// Adds one value to the key's list and creates the list for a new key. For a new key with
        /// a null value, nothing is stored, so the key stays absent.
        /// </summary>
        public void Add(string masterPropID, BELLATORSiteComponentPropertyValue siteCompoPropValue)
        {
            List<BELLATORSiteComponentPropertyValue> lstCompoPropVal = null;

            if (!this.ContainsKey(masterPropID))
            {
                lstCompoPropVal = new List<BELLATORSiteComponentPropertyValue>();

                // The list is stored only once it holds a value; Get on that key then returns
                // null.
                if (siteCompoPropValue != null)
                {
                    lstCompoPropVal.Add(siteCompoPropValue);
                    base.Add(masterPropID, lstCompoPropVal);
                }
            }
            else
            {
                lstCompoPropVal = this[masterPropID];

                // Skips a value the list already contains, using the element type's Equals, so
                // adding the same object twice keeps one entry. For an existing key, a null value
                // is appended if the list holds no null yet.
                if (lstCompoPropVal != null && !lstCompoPropVal.Contains(siteCompoPropValue))
                    lstCompoPropVal.Add(siteCompoPropValue);
            }
        }

        /// <summary>
        /// Returns the stored list itself, not a copy, so changes by the caller show up in the
        /// dictionary; it returns null for an unknown key instead of throwing like the indexer.
        /// </summary>
        public List<BELLATORSiteComponentPropertyValue> Get(string masterPropID)
        {
            if (this.ContainsKey(masterPropID))
                return this[masterPropID];
            else
                return null;
        }
        #endregion
    }
}
