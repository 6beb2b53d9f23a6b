/*
 * Represents one historian connection row, mapped to the HistConnectInfos table through the Sym
 * attributes. CopyRecord loads it from a data record, and SetData fills command parameters from
 * it. Most setters pass the property name to SetDirtyFlag, which is how the base object learns
 * what changed; ConnectionMode, UID and TID do not. The IsLocal and IsRemote setters keep the two
 * flags opposite, so whichever is assigned last decides both.
 */
using System;
using System.Data;
using Valnoria.BusinessObjects; 
using Valnoria.Globals.Enums;

namespace Valnoria.LightRidge.BusinessObjects
{
    [SymDataTable("HistConnectInfos")]
    public class LordaVexConnection : BaseObject
    {
        private string _id;
        /// <summary>
        /// The constructor leaves this null, unlike the other strings, and it holds connection
        /// state as text rather than as a bool.
        /// </summary>
        private string _isConnected;
        private bool _useSimulator;
        private string _historianType;
        private bool _isLocal;
        private bool _isRemote;
        private string _protocol;
        private string _serverName;
        private string _port;
        private string _serviceName;
        private string _connectionMode;
        private string _uid;
        private string _tid;


        public LordaVexConnection()
        {
            // IsLocal and IsRemote both start false, a state the setters never produce, since
            // either setter forces the other flag to the opposite value.
            _useSimulator = true;
            _historianType = "";
            _isLocal = false;
            _isRemote = false;
            _protocol = "";
            _serverName = "";
            _port = "";
            _serviceName = "";
            _connectionMode = "";
            _uid = "";
            _tid = "";
            // Assigned through the property, so each new object gets a fresh GUID string as its
            // key until CopyRecord overwrites it.
            ID = Guid.NewGuid().ToString();
        }

        [SymKeyField("ID")]
        [SymDataField("ID", "ID", "ID", false, 0, DisplayTypes.Text, DisplayEditTypes.Text)]
        public string ID
        {
            get { return _id; } 
            set { _id = value; }
        }

        [SymDataField("UseSimulator", "UseSimulator", "SID_USES_SIMULATOR", false, 0, DisplayTypes.CheckBox, DisplayEditTypes.Label)]
        public bool UseSimulator
        {
            get { return _useSimulator; }
            // SetDirtyFlag is called on every assignment, even when the value does not change.
            set { _useSimulator = value;  SetDirtyFlag("UseSimulator"); }
        }

        [SymDataField("HistorianType", "HistorianType", "SID_HISTORIAN_TYPE", true, 1, DisplayTypes.Text, DisplayEditTypes.Label)]
        public string HistorianType 
        {
            get { return _historianType; }
            set { _historianType = value; SetDirtyFlag("HistorianType");  }
        }

        [SymDataField("IsLocal", "IsLocal", "SID_LOCAL_PROVIDER", true, 2, DisplayTypes.CheckBox, DisplayEditTypes.Label)]
        public bool IsLocal
        {
            get { return _isLocal; }
            // This also flips _isRemote to the opposite value, but only IsLocal is passed to
            // SetDirtyFlag, even though IsRemote changed too.
            set { _isLocal = value; 
                if (_isLocal)
                {
                    _isRemote = false;
                }
                else
                {
                    _isRemote = true;
                }
                SetDirtyFlag("IsLocal"); 
            }
        }

        [SymDataField("IsRemote", "IsRemote", "SID_REMOTE_PROVIDER", true, 3, DisplayTypes.CheckBox, DisplayEditTypes.Label)]
        public bool IsRemote
        {
            get { return _isRemote; }
            // Mirror of IsLocal. CopyRecord sets IsLocal first and IsRemote second, so a row with
            // both true ends as IsRemote true and IsLocal false: the IsLocal setter gives local
            // true and remote false, then the IsRemote setter gives remote true and local false.
            set { _isRemote = value; 
                if (_isRemote)
                {
                    _isLocal = false;
                }
                else
                {
                    _isLocal = true;
                }
                SetDirtyFlag("IsRemote"); 
            }
        }

        [SymDataField("Protocol", "Protocol", "SID_PROTOCOL", true, 4, DisplayTypes.Text, DisplayEditTypes.Label)]
        public string Protocol 
        {
            get { return _protocol; }
            set { _protocol = value; SetDirtyFlag("Protocol"); }
        }

        [SymDataField("ServerName", "ServerName", "SID_SERVERNAME", true, 5, DisplayTypes.Text, DisplayEditTypes.Label)]
        public string ServerName 
        {
            get { return _serverName; }
            set { _serverName = value; SetDirtyFlag("ServerName"); }
        }

        [SymDataField("Port", "Port", "SID_PORTNO", true, 6, DisplayTypes.Text, DisplayEditTypes.Label)]
        public string Port
        {
            get { return _port; }
            set { _port = value; SetDirtyFlag("Port"); }
        }

        [SymDataField("IsConnected", "IsConnected", "SID_CONNECTED", true, 7, DisplayTypes.Text, DisplayEditTypes.Text)]
        public string IsConnected
        {
            get { return _isConnected; }
            set { _isConnected = value; SetDirtyFlag("IsConnected"); }
        }

        [SymDataField("ServiceName", "ServiceName", "Service Name", false, 0, DisplayTypes.Text, DisplayEditTypes.Text)]
        public string ServiceName 
        {
            get { return _serviceName; }
            set { _serviceName = value; SetDirtyFlag("ServiceName"); }
        }

        /// <summary>
        /// This property has no Sym attributes, and neither CopyRecord nor SetData touches it, so
        /// its value lives only in memory.
        /// </summary>
        public string ConnectionMode 
        {
            get { return _connectionMode; }
            set { _connectionMode = value; }
        }

        [SymUserField("UID")]
        [SymDataField("UID", "UID", "User ID", false, 0, DisplayTypes.Text, DisplayEditTypes.Text)]
        
        public string UID 
        {
            // The UID and TID setters skip SetDirtyFlag, so changing only these does not mark the
            // object dirty through this class.
            get { return _uid; }
            set { _uid = value; }
        }

        [SymTimeField("TID")]
        [SymDataField("TID", "TID", "Time ID", false, 0, DisplayTypes.Text, DisplayEditTypes.Text)]
        public string TID 
        {
            get { return _tid; }
            set { _tid = value; }
        }
        /// <summary>
        /// Each column is copied only when it is not DBNull; otherwise the current value, normally
        /// the constructor default, is kept. The record must contain all twelve named columns, and
        /// each value must already have the cast type, or the indexer or the cast throws. Values go
        /// through the setters, so loading a row marks the flagged properties dirty.
        /// </summary>
        public override void CopyRecord(IDataRecord drec)
        {
            if (drec["ID"] != DBNull.Value) ID = (string)drec["ID"];
            if (drec["UseSimulator"] != DBNull.Value) UseSimulator = (bool)drec["UseSimulator"];
            if (drec["HistorianType"] != DBNull.Value) HistorianType = (string)drec["HistorianType"];
            if (drec["IsLocal"] != DBNull.Value) IsLocal = (bool)drec["IsLocal"];
            if (drec["IsRemote"] != DBNull.Value) IsRemote = (bool)drec["IsRemote"];
            if (drec["Protocol"] != DBNull.Value) Protocol = (string)drec["Protocol"];
            if (drec["ServerName"] != DBNull.Value) ServerName = (string)drec["ServerName"];
            if (drec["Port"] != DBNull.Value) Port = (string)drec["Port"];
            if (drec["IsConnected"] != DBNull.Value) IsConnected = (string)drec["IsConnected"];
            if (drec["ServiceName"] != DBNull.Value) ServiceName = (string)drec["ServiceName"];
            if (drec["UID"] != DBNull.Value) UID = (string)drec["UID"];
            if (drec["TID"] != DBNull.Value) TID = (string)drec["TID"];
        }

        public override void SetData(IDataParameterCollection IParams)
        {

            DateTime now;
            string strDate;
            foreach (IDataParameter p in IParams)
            {
                // Parameter names are matched with every @ removed, so @ServerName fills
                // ServerName. Unmatched names such as UID keep whatever Value they already had.
                switch (p.ParameterName.Replace("@", ""))
                {
                    case "ID":
                        p.Value = ID;
                        break;
                    case "UseSimulator":
                        p.Value = UseSimulator;
                        break;
                    case "HistorianType":
                        p.Value = HistorianType;
                        break;
                    case "IsLocal":
                        p.Value = IsLocal;
                        break;
                    case "IsRemote":
                        p.Value = IsRemote;
                        break;
                    case "Protocol":
                        p.Value = Protocol;
                        break;
                    case "ServerName":
                        p.Value = ServerName;
                        break;
                    case "Port":
                        p.Value = Port;
                        break;
                    case "IsConnected":
                        p.Value = IsConnected;
                        break;
                    case "ServiceName":
                        p.Value = ServiceName;
                        break;
                    case "TID":
                        // TID is not taken from the property: the parameter gets the current local
                        // time as text in month-day-year order with a 24-hour clock.
                        now = DateTime.Now;
                        strDate = now.ToString("MM-dd-yyyy HH:mm:ss");
                        p.Value = strDate;
                        break;
                }
                // This runs for every parameter, so a null string such as an unset IsConnected, or
                // an unmatched parameter with no value, is sent as DBNull.
                if (p.Value == null) p.Value = DBNull.Value;
            }
        }
    }
}
