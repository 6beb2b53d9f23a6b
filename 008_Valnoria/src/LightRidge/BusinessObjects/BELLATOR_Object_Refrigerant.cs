/*
 * Defines persisted business objects with their typed collections: refrigerants, remoting
 * connection settings, result properties and result-view sub-templates. Each object reads a data
 * record in CopyRecord and fills command parameters by name in SetData, with null values sent as
 * DBNull. Its property setters report changes to BaseObject through SetDirtyFlag and
 * MarkForUpdation. The remoting connection settings keep a single active item among their Parent's
 * items, the same way the IsActive setter does. Each collection sets ItemType in its constructor
 * and narrows the base indexer and GetChanges with direct casts.
 */
using System;
using System.Data;
using System.Collections.Generic;

using Valnoria.BusinessObjects;
using Valnoria.Globals;
using Valnoria.Globals.Enums;
using Valnoria.Database;
using Valnoria.LightRidge.DashBoardControlsLibrary;
using System.Runtime.Serialization.Formatters.Binary;

namespace Valnoria.LightRidge.BusinessObjects
{
    #region RefrigerantObjects
    
    [SymDataTable("Refrigerants")]
    public class BELLATORRefrigerant : BaseObject
    {
        public BELLATORRefrigerant()
        {
            // The key is assigned through its setter, which marks RefrigID dirty, so a new
            // refrigerant is dirty from the moment it is created.
            RefrigerantID = Guid.NewGuid().ToString();
        }

        #region Properties

        [SymKeyField("RefrigID"), SymDataField("RefrigID", "RefrigerantID", "RefrigerantID",
        false, 0, DisplayTypes.NormalDisplay, DisplayEditTypes.Disabled, 0.2)]
        public string RefrigerantID
        {
            get { return _refID; }
            set
            {
                // Unlike the other key setters in this file that only store the value, this one
                // also flags the key as dirty.
                _refID = value;
                SetDirtyFlag("RefrigID");
            }
        }

        [SymDataField("RefrigName", "RefrigerantName", "SID_NAME",
        true, 0, DisplayTypes.NormalDisplay, DisplayEditTypes.Readable, 0.2)]
        public string RefrigerantName
        {
            get { return _refName; }
            set
            {
                // The previous value is recorded only when non-empty: the first assignment from
                // null only marks the field dirty, while changing "A" to "B" records "A" with the
                // current tick count. The other string properties here with MarkForUpdation use
                // the same check.
                if (_refName != null && _refName != "")
                {
                    MarkForUpdation("RefrigName", "RefrigerantName", DateTime.Now.Ticks, _refName);
                }
                _refName = value;
                SetDirtyFlag("RefrigName");
            }
        }

        [SymDataField("RefrigDescription", "RefrigerantDescription", "SID_DESCRIPTION",
        true, 1, DisplayTypes.NormalDisplay, DisplayEditTypes.Readable, 0.2)]
        public string RefrigerantDescription
        {
            get { return _refDescription; }
            set
            {
                if (_refDescription != null && _refDescription != "")
                {
                    MarkForUpdation("RefrigDescription", "RefrigerantDescription", DateTime.Now.Ticks, _refDescription);
                }
                _refDescription = value;
                SetDirtyFlag("RefrigDescription");
            }
        }

        [SymDataField("Base", "Base", "SID_BASE",
         true, 2, DisplayTypes.BooleanDisplay, DisplayEditTypes.Readable)]
        public bool Base
        {
            get { return _base; }
            set
            {
                
                // A bool can't be empty, so the old value is recorded on every assignment,
                // including false over false.
                MarkForUpdation("Base", "Base", DateTime.Now.Ticks, _base);
                _base = value;
                SetDirtyFlag("Base");
            }
        }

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

        bool _base = false;
        string _refID;
        string _refName;
        string _refDescription;
        string _userID = "";
        string _timeID = "";

        #endregion

        #region Model methods


        /// <summary>
        /// Columns are read by name, and DBNull columns leave the current value unchanged. Loading
        /// goes through the setters, so it marks RefrigID and the other fields dirty and records
        /// any earlier non-empty values.
        /// </summary>
        public override void CopyRecord(System.Data.IDataRecord drec)
        {
            if (drec["RefrigID"] != DBNull.Value) this.RefrigerantID = (string)drec["RefrigID"];
            if (drec["RefrigName"] != DBNull.Value) this.RefrigerantName = (string)drec["RefrigName"];
            if (drec["RefrigDescription"] != DBNull.Value) this.RefrigerantDescription = (string)drec["RefrigDescription"];
            // The unboxing cast requires a boxed bool. A numeric column value throws
            // InvalidCastException here.
            if (drec["Base"] != DBNull.Value) this.Base = (bool)drec["Base"];
            if (drec["UID"] != DBNull.Value) this.UserID = (string)drec["UID"];
            if (drec["TID"] != DBNull.Value) this.TimeID = (string)drec["TID"];
        }

        public override void SetData(System.Data.IDataParameterCollection IParams)
        {
            string paramName;
            foreach (System.Data.IDataParameter param in IParams)
            {
                // Every "@" is stripped, so the same switch serves both "@RefrigName" and
                // "RefrigName".
                paramName = param.ParameterName.Replace("@", "");
                switch (paramName)
                {
                    case "RefrigID":
                        param.Value = this.RefrigerantID;
                        break;
                    case "RefrigName":
                        param.Value = this.RefrigerantName;
                        break;
                    case "RefrigDescription":
                        param.Value = this.RefrigerantDescription;
                        break;
                    case "Base":
                        param.Value = this.Base;
                        break;
                    // TID gets the current local time rather than the TimeID property. It is
                    // formatted month first with a 24-hour clock, so 2:05:09 PM gives "14:05:09",
                    // with the current culture's time separator in place of ":".
                    case "TID":
                        DateTime timenow = DateTime.Now;
                        string strTimeNow = timenow.ToString("MM-dd-yyyy HH:mm:ss");
                        param.Value = strTimeNow;
                        break;
                }
                // UID has no case above, so a UID parameter left null also reaches this line and
                // becomes DBNull.Value.
                if (param.Value == null)
                    param.Value = DBNull.Value;
            }
        }



        #endregion
    }
    #endregion

    #region BELLATORRefrigerants

    public class BELLATORRefrigerants : CustomCollection
    {
        public BELLATORRefrigerants()
        {
            // ItemType names the element type for the base collection.
            ItemType = typeof(BELLATORRefrigerant);
        }

        public new BELLATORRefrigerant this[int index]
        {
            // This is a direct cast, so a stored item of another type throws InvalidCastException.
            get { return (BELLATORRefrigerant)base[index]; }
            set { base[index] = value; }
        }

        public new BELLATORRefrigerants GetChanges()
        {
            // The direct cast throws if the base returns a collection of another type.
            return (BELLATORRefrigerants)base.GetChanges();
        }
    }
   
    #endregion

    #region RemotingConnectionInfo

    [SymDataTable("RemotingConnectInfo")]
    public class BELLATORRemotingConnectionInfo : BaseObject
    {
        public BELLATORRemotingConnectionInfo()
        {
            // The constructor's GUID is stored without a dirty flag, because the ID setter only
            // assigns the field.
            ID = Guid.NewGuid().ToString();
        }

        #region RemotingConnection Properties

        [SymKeyField("ID"), SymDataField("ID", "ID", "ID",
       false, 0, DisplayTypes.NormalDisplay, DisplayEditTypes.Readable, 0.2)]
        public string ID
        {
            get { return _id; }
            set
            {
                _id = value;
            }
        }


        [SymDataField("ServerIP", "ServerIP", "SID_SERVER_IP",
          true, 1, DisplayTypes.NormalDisplay, DisplayEditTypes.Readable, 0.2)]
        public string ServerIP
        {
            get { return _serverIP; }
            set
            {
                // The old value is recorded only when it is non-empty, so the first load from null
                // only sets the dirty flag. The same rule holds for PortNumber, Protocol and
                // ApplicationName.
                if (_serverIP != null && _serverIP != "")
                {
                    MarkForUpdation("ServerIP", "ServerIP", DateTime.Now.Ticks, _serverIP);
                }
                _serverIP = value;
                SetDirtyFlag("ServerIP");
            }
        }

        [SymDataField("PortNumber", "PortNumber", "SID_SERVER_PORT",
          true, 2, DisplayTypes.NormalDisplay, DisplayEditTypes.Readable, 0.2)]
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

        [SymDataField("Protocol", "Protocol", "SID_PROTOCOL",
         true, 3, DisplayTypes.NormalDisplay, DisplayEditTypes.Readable, 0.2)]
        public string Protocol
        {
            get { return _protocol; }
            set
            {
                if (_protocol != null && _protocol != "")
                {
                    MarkForUpdation("Protocol", "Protocol", DateTime.Now.Ticks, _protocol);
                }
                _protocol = value;
                SetDirtyFlag("Protocol");
            }
        }

        [SymDataField("ApplicationName", "ApplicationName", "SID_APPLICATION_NAME",
      true, 4, DisplayTypes.ComboSource, DisplayEditTypes.Readable, 0.2)]
        public string ApplicationName
        {
            get { return _applicationName; }
            set
            {
                if (_applicationName != null && _applicationName != "")
                {
                    MarkForUpdation("ApplicationName", "ApplicationName", DateTime.Now.Ticks, _applicationName);
                }
                _applicationName = value;
                SetDirtyFlag("ApplicationName");
            }
        }

        [SymDataField("IsActive", "IsActive", "SID_ISACTIVE",
        true, 5, DisplayTypes.BooleanDisplay, DisplayEditTypes.Readable, 0.2)]
        public bool IsActive
        {
            get { return _isActive; }
            set
            {
                // Turning this item on first sets every item in Parent, this one included, to
                // false. The nested false assignments skip this branch, so the clearing does not
                // repeat. The item then ends as the only active one in the list.
                if (value)
                    SetActiveState(false);

                // The old flag is recorded on every assignment, whatever its value.
                MarkForUpdation("IsActive", "IsActive", DateTime.Now.Ticks, _isActive);
                _isActive = value;
                SetDirtyFlag("IsActive");
            }
        }

        void SetActiveState(bool state)
        {
            // Without a Parent only this object changes.
            if (Parent != null)
            {
                System.Collections.IEnumerator e = Parent.GetEnumerator();

                while (e.MoveNext())
                {
                    // The parent list is expected to hold only BELLATORRemotingConnectionInfo items.
                    // The cast result is not checked for null.
                    BELLATORRemotingConnectionInfo conn = e.Current as BELLATORRemotingConnectionInfo;
                    conn.IsActive = state;
                }
            }

        }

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

        string _id;
        string _serverIP;
        string _portNumber;
        string _protocol;
        string _applicationName;
        bool _isActive;
        
        string _userID = "";
        string _timeID = "";

        #endregion

        #region Model methods


        /// <summary>
        /// Fields are read by column name, and DBNull columns keep their current value. IsActive is
        /// read after the connection fields, and a true value clears the flag on every item already
        /// in Parent, so the last active row loaded into a list wins.
        /// </summary>
        public override void CopyRecord(System.Data.IDataRecord drec)
        {
            if (drec["ID"] != DBNull.Value) this.ID =   (string)drec["ID"];
            if (drec["ServerIP"] != DBNull.Value) this.ServerIP =   (string)drec["ServerIP"];
            if (drec["PortNumber"] != DBNull.Value) this.PortNumber =   (string)drec["PortNumber"];
            if (drec["Protocol"] != DBNull.Value) this.Protocol =   (string)drec["Protocol"];
            if (drec["ApplicationName"] != DBNull.Value) this.ApplicationName =   (string)drec["ApplicationName"];
            // The unboxing cast needs a boxed bool in the column; any other boxed type throws
            // InvalidCastException.
            if (drec["IsActive"] != DBNull.Value) this.IsActive =   (bool)drec["IsActive"];
            if (drec["UID"] != DBNull.Value) this.UserID =   (string)drec["UID"];
            if (drec["TID"] != DBNull.Value) this.TimeID =   (string)drec["TID"];
        }

        public override void SetData(System.Data.IDataParameterCollection IParams)
        {
            foreach (System.Data.IDataParameter param in IParams)
            {
                // Names are compared after removing every "@". Parameters matching no case, such
                // as UID, keep their existing value.
                switch (param.ParameterName.Replace("@", ""))
                {
                    case "ID":
                        param.Value = this.ID;
                        break;
                    case "ServerIP":
                        param.Value = this.ServerIP;
                        break;
                    case "PortNumber":
                        param.Value = this.PortNumber;
                        break;
                    case "Protocol":
                        param.Value = this.Protocol;
                        break;
                    case "ApplicationName":
                        param.Value = this.ApplicationName;
                        break;
                    case "IsActive":
                        param.Value = this.IsActive;
                        break;
                    // TID is set from the current local clock in month-day-year form with 24-hour
                    // time, not from the TimeID property.
                    case "TID":
                        DateTime timenow = DateTime.Now;
                        string strTimeNow = timenow.ToString("MM-dd-yyyy HH:mm:ss");
                        param.Value = strTimeNow;
                        break;
                }

                // Any parameter still holding null, matched or not, is sent as DBNull.Value.
                if (param.Value == null)
                    param.Value = DBNull.Value;
            }
        }



        #endregion
    }

    #endregion

    #region BELLATORRemotingConnectionInfos

    public class BELLATORRemotingConnectionInfos : CustomCollection
    {
        public BELLATORRemotingConnectionInfos()
        {
            ItemType = typeof(BELLATORRemotingConnectionInfo);
        }

        public new BELLATORRemotingConnectionInfo this[int index]
        {
            get { return (BELLATORRemotingConnectionInfo)base[index]; }
            set { base[index] = value; }
        }

        public new BELLATORRemotingConnectionInfos GetChanges()
        {
            return (BELLATORRemotingConnectionInfos)base.GetChanges();
        }

    }

    #endregion

    #region Result Properties
    // The Collection Class for BELLATORResultProperty
    public class BELLATORResultProperties : CustomCollection
    {
        public BELLATORResultProperties()
        {
            // ItemType tells the base collection to hold BELLATORResultProperty items.
            ItemType = typeof(BELLATORResultProperty);
        }

        /// <summary>
        /// Typed access to the base list. The getter throws InvalidCastException if an item is not
        /// an BELLATORResultProperty.
        /// </summary>
        public new BELLATORResultProperty this[int index]
        {
            get
            {
                return (BELLATORResultProperty)base[index];
            }
            set
            {
                base[index] = value;

            }
        }

        public new BELLATORResultProperties GetChanges()
        {
            // The direct cast throws InvalidCastException if the base returns another collection
            // type.
            return (BELLATORResultProperties)base.GetChanges();
        }
    }

    // The Class for BELLATORResultProperty
    public class BELLATORResultProperty : BaseObject
    {
        /// <summary>
        /// Unlike the other classes in this file, no ID is generated here, so ID stays null until
        /// set or loaded. SetData would then send DBNull for it.
        /// </summary>
        public BELLATORResultProperty()
        {

        }

        #region Properties

        /// <summary>
        /// ID carries no key attribute, and its setter only stores the value without a dirty flag.
        /// </summary>
        [SymDataField("ID", "ID", "ID", false, 0, DisplayTypes.NormalDisplay, DisplayEditTypes.Disabled, 0.2)]
        public string ID
        {
            get { return _ID; }
            set
            {
                _ID = value;
            }
        }

        [SymDataField("Name", "Name", "SID_NAME", true, 1, DisplayTypes.NormalDisplay, DisplayEditTypes.Disabled, 0.2)]
        public string Name
        {
            get { return _name; }
            set
            {
                // The previous non-empty name is recorded, but the setter never calls
                // SetDirtyFlag, so changing Name does not mark it dirty the way the other classes'
                // setters do.
                if (_name != null && _name != "")
                {
                    MarkForUpdation("Name", "Name", DateTime.Now.Ticks, _name);
                }
                _name = value;
            }
        }

        #endregion

        #region Data Fields

        string _ID;
        string _name;

        #endregion

        #region Model methods


        /// <summary>
        /// Only ID and Name are read. A DBNull column leaves the field as it was, which for a new
        /// object is null.
        /// </summary>
        public override void CopyRecord(System.Data.IDataRecord drec)
        {
            if (drec["ID"] != DBNull.Value) this.ID = (string)drec["ID"];
            if (drec["Name"] != DBNull.Value) this.Name = (string)drec["Name"];
        }

        /// <summary>
        /// Only "ID" and "Name" are filled. There is no TID case, so no timestamp is written for
        /// this type.
        /// </summary>
        public override void SetData(System.Data.IDataParameterCollection IParams)
        {
            string paramName;
            foreach (System.Data.IDataParameter param in IParams)
            {
                paramName = param.ParameterName.Replace("@", "");
                switch (paramName)
                {
                    case "ID":
                        param.Value = this.ID;
                        break;
                    case "Name":
                        param.Value = this.Name;
                        break;
                }
                // Unmatched parameters and null properties both end up as DBNull.Value.
                if (param.Value == null)
                    param.Value = DBNull.Value;
            }
        }



        #endregion
    }

    #endregion

    #region ResultViewSubTemplate

    [SymDataTable("ResultViewSubTemplate")]
    public class BELLATORResultViewSubTemplate : BaseObject
    {
        public BELLATORResultViewSubTemplate()
        {
            // The GUID goes through the ID setter, which marks ID dirty, so a new sub-template
            // starts dirty.
            ID = Guid.NewGuid().ToString();
        }

        #region Properties

        [SymKeyField("ID"), SymDataField("ID", "ID", "ID",
        false, 0, DisplayTypes.NormalDisplay, DisplayEditTypes.Disabled)]
        public string ID
        {
            get
            {
                return _id;
            }
            set
            {
                // This key setter also sets the dirty flag for ID.
                _id = value;
                SetDirtyFlag("ID");
            }
        }

        /// <summary>
        /// Foreign key to BELLATORResultViewTemplates, shown in a combo by ViewName and stored as the
        /// template's ID. The setter marks the field dirty but does not record the change.
        /// </summary>
        [SymForeignKeyField("ResultViewTemplateID", typeof(BELLATORResultViewTemplates), "ViewName", "ID"),
        SymDataField("ResultViewTemplateID", "ResultViewTemplateID", "ResultViewTemplateID",
        false, 0, DisplayTypes.ComboSource, DisplayEditTypes.Readable)]
        public string ResultViewTemplateID
        {
            set
            {
                _resultViewTemplateID = value;
                SetDirtyFlag("ResultViewTemplateID");
            }
            get
            {
                return _resultViewTemplateID;
            }
        }

        [SymDataField("XAxis", "XAxis", "SID_XAXIS",
        true, 1, DisplayTypes.NormalDisplay, DisplayEditTypes.Readable)]
        public string XAxis
        {
            set
            {
                // The X axis value is recorded only when it was non-empty. The Y axis below uses
                // the same rule.
                if (_xAxis != null && _xAxis != "")
                {
                    MarkForUpdation("XAxis", "XAxis", DateTime.Now.Ticks, _xAxis);
                }
                _xAxis = value;
                SetDirtyFlag("XAxis");

            }
            get
            {
                return _xAxis;
            }
        }

        [SymDataField("YAxis", "YAxis", "SID_YAXIS",
        true, 2, DisplayTypes.NormalDisplay, DisplayEditTypes.Readable)]
        public string YAxis
        {
            set
            {
                if (_yAxis != null && _yAxis != "")
                {
                    MarkForUpdation("YAxis", "YAxis", DateTime.Now.Ticks, _yAxis);
                }
                _yAxis = value;
                SetDirtyFlag("YAxis");

            }
            get
            {
                return _yAxis;
            }
        }

        [SymDataField("UID", "UserID", "User ID", false, 0, DisplayTypes.NormalDisplay, DisplayEditTypes.Disabled),
         SymUserField("UID")]
        public string UserID
        {
            set
            {
                _userID = value;
            }
            get
            {
                return _userID;
            }
        }

        [SymTimeField("TID"),
        SymDataField("TID", "TimeID", "Time ID", false, 0, DisplayTypes.NormalDisplay, DisplayEditTypes.Disabled)]
        public string TimeID
        {
            set
            {
                _timeID = value;
            }
            get
            {
                return _timeID;
            }
        }

        #endregion

        #region Data Fields

        string _id;
        string _resultViewTemplateID;
        string _xAxis;
        string _yAxis;
        string _userID = "";
        string _timeID = "";

        #endregion

        #region Model methods


        /// <summary>
        /// Columns are read by name, and DBNull columns keep the current value.
        /// ResultViewTemplateID is read as a plain string, and its setter marks it dirty without a
        /// change record.
        /// </summary>
        public override void CopyRecord(System.Data.IDataRecord drec)
        {
            if (drec["ID"] != DBNull.Value) this.ID = (string)drec["ID"];
            if (drec["ResultViewTemplateID"] != DBNull.Value) this.ResultViewTemplateID = (string)drec["ResultViewTemplateID"];
            if (drec["XAxis"] != DBNull.Value) this.XAxis = (string)drec["XAxis"];
            if (drec["YAxis"] != DBNull.Value) this.YAxis = (string)drec["YAxis"];
            if (drec["UID"] != DBNull.Value) this.UserID = (string)drec["UID"];
            if (drec["TID"] != DBNull.Value) this.TimeID = (string)drec["TID"];
        }

        public override void SetData(System.Data.IDataParameterCollection IParams)
        {
            string paramName;
            foreach (System.Data.IDataParameter param in IParams)
            {
                // Every "@" in the name is removed before matching. UID has no case, so a UID
                // parameter keeps its earlier value.
                paramName = param.ParameterName.Replace("@", "");
                switch (paramName)
                {
                    case "ID":
                        param.Value = this.ID;
                        break;
                    case "ResultViewTemplateID":
                        param.Value = this.ResultViewTemplateID;
                        break;
                    case "XAxis":
                        param.Value = this.XAxis;
                        break;
                    case "YAxis":
                        param.Value = this.YAxis;
                        break;
                    // TID is stamped with the current local time as month-day-year and 24-hour
                    // time, ignoring the TimeID property.
                    case "TID":
                        DateTime timenow = DateTime.Now;
                        string strTimeNow = timenow.ToString("MM-dd-yyyy HH:mm:ss");
                        param.Value = strTimeNow;
                        break;
                }
                // This replaces null with DBNull.Value for matched properties and untouched
                // parameters alike.
                if (param.Value == null)
                    param.Value = DBNull.Value;
            }
        }
        #endregion

    }
    #endregion


}
