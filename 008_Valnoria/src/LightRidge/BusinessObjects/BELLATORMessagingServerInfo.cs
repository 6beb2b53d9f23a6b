/*
 * Maps one row of the MessagingServerInfo table: a server address, port and application name, plus
 * user and time columns. CopyRecord loads each non-null column through the properties. SetData
 * fills command parameters from them, writing the current local time for TID instead of the TimeID
 * property. Once a value is set, ServerIP, ServerPort and ApplicationName pass the old value to
 * MarkForUpdation and flag themselves dirty; ID, UserID and TimeID are plain fields.
 */
using System;
using System.Data;
using Valnoria.BusinessObjects;
using Valnoria.Globals.Enums;

namespace Valnoria.LightRidge.BusinessObjects
{
    /// <summary>
    /// Summary description for BELLATORMessagingServerInfo.
    /// </summary>
    [SymDataTable("MessagingServerInfo")]
    public class BELLATORMessagingServerInfo : BaseObject
    {
        private string _id;
        private string _serverIP;
        private string _serverPort;
        private string _applicationName;
        /// <summary>
        /// UserID and TimeID start as empty strings, so they are not null unless null is assigned
        /// explicitly.
        /// </summary>
        private string _userID = "";
        private string _timeID = "";


        public BELLATORMessagingServerInfo()
        {
            // A new GUID string is the default key, and CopyRecord overwrites it when the row's ID
            // is not DBNull.
            ID = System.Guid.NewGuid().ToString();
        }
        
        [SymDataField("ID", "ID", "ID", false, 0, DisplayTypes.StringType, DisplayEditTypes.Editable, 0.2)]
        [SymKeyField("ID")]
        public string ID
        {
            get { return _id; }
            set { _id = value; }
        }
        [SymDataField("ServerIP", "ServerIP", "Server IP Address", true, 1, Valnoria.Globals.Enums.DisplayTypes.StringType, Valnoria.Globals.Enums.DisplayEditTypes.Editable, 0.2)]
        public string ServerIP
        {
            get { return _serverIP; }
            set
            {
                // The first non-empty assignment is not passed to MarkForUpdation; after that,
                // each change records the value being replaced. ServerPort is kept as a string, so
                // no range check happens here.
                if (_serverIP != null && _serverIP!="")
                {
                    MarkForUpdation("ServerIP", "ServerIP", DateTime.Now.Ticks, _serverIP);
                }
                _serverIP = value;
                SetDirtyFlag("ServerIP");
            }
        }

        [SymDataField("ServerPort", "ServerPort", "ServerPort", true, 2, Valnoria.Globals.Enums.DisplayTypes.StringType, Valnoria.Globals.Enums.DisplayEditTypes.Editable, 0.2)]
        public string ServerPort
        {
            get { return _serverPort; }
            set
            {
                if (_serverPort != null && _serverPort!="")
                {
                    MarkForUpdation("ServerPort", "ServerPort", DateTime.Now.Ticks, _serverPort);
                }
                _serverPort = value;
                SetDirtyFlag("ServerPort");
            }
        }

        [SymDataField("ApplicationName", "ApplicationName", "Application Name", true, 4, Valnoria.Globals.Enums.DisplayTypes.CodeType, Valnoria.Globals.Enums.DisplayEditTypes.Editable, 0.2)]
        public string ApplicationName
        {
            get { return _applicationName; }
            set
            {
                if (_applicationName != null && _applicationName!="")
                {
                    MarkForUpdation("ApplicationName", "ApplicationName", DateTime.Now.Ticks, _applicationName);
                }
                _applicationName = value;
                SetDirtyFlag("ApplicationName");
            }
        }

        /// <summary>
        /// SymUserField marks this as the UID column, but SetData has no UID case, so that
        /// parameter is not filled from this property.
        /// </summary>
        [SymUserField("UID")]
        [SymDataField("UID", "UserID", "User ID", false, 0, DisplayTypes.StringType, DisplayEditTypes.Fixed)]
        public string UserID
        {
            get { return _userID; }
            set { _userID = value; }
        }

        [SymDataField("TID", "TimeID", "Time ID", false, 0, DisplayTypes.StringType, DisplayEditTypes.Fixed)]
        [SymTimeField("TID")]
        public string TimeID
        {
            get { return _timeID; }
            set { _timeID = value; }
        }
        #region overriden methods
        public override void CopyRecord(IDataRecord drec)
        {
            if (drec["ID"] != System.DBNull.Value)
                ID = (string)drec["ID"];

            if (drec["ServerIP"] != System.DBNull.Value)
                ServerIP = (string)drec["ServerIP"];

            if (drec["ServerPort"] != System.DBNull.Value)
                ServerPort = (string)drec["ServerPort"];

            if (drec["ApplicationName"] != System.DBNull.Value)
                ApplicationName = (string)drec["ApplicationName"];

            // The user and time columns are named UID and TID in the row, unlike the property
            // names.
            if (drec["UID"] != System.DBNull.Value)
                UserID = (string)drec["UID"];

            if (drec["TID"] != System.DBNull.Value)
                TimeID = (string)drec["TID"];
        } 

        public override void SetData(IDataParameterCollection IParams)
        {
            foreach (IDataParameter param in IParams)
            {
                string paramName = param.ParameterName.Replace("@", "");
                switch (paramName)
                {
                    case "ID":
                        param.Value = ID;
                        break;
                    case "ServerIP":
                        param.Value = ServerIP;
                        break;
                    case "ServerPort":
                        param.Value = ServerPort;
                        break;
                    case "ApplicationName":
                        param.Value = ApplicationName;
                        break;
                    // TID is stamped with the time SetData runs, formatted month-day-year with a
                    // 24-hour clock, so the stored value is the save time and not TimeID.
                    case "TID":
                        DateTime dt = DateTime.Now;
                        string newFormat = dt.ToString("MM-dd-yyyy HH:mm:ss");
                        param.Value = newFormat;
                        break;

                }
                // A parameter with no matching case, such as UID, keeps the value it already had;
                // only a null left at this point is replaced by DBNull.Value.
                if (param.Value == null)
                    param.Value = DBNull.Value;
            }
        }
        #endregion
    }
}
