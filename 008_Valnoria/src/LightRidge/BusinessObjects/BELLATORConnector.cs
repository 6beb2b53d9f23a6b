/*
 * Maps one row of the Connectors table, keyed on ConnectorID, to an object and back again.
 * CopyRecord loads a data record through the property setters, so loading raises dirty flags. For
 * Name and Description it also passes any earlier non-empty value to MarkForUpdation. SetData
 * later fills the insert or update parameters from the same properties and stamps TID with the
 * current local time. A new instance starts with a fresh GUID as its key, which a loaded record
 * replaces.
 */
using System;
using System.Data;

using Valnoria.BusinessObjects;
using Valnoria.Globals.Enums;

namespace Valnoria.LightRidge.BusinessObjects
{
    [SymDataTable("Connectors")]
    public class BELLATORConnector : BaseObject
    {
        #region Private Variables

        private string _connectorID;
        private string _name;
        private string _description;
        private string _equipmentID;
        private string _systemID;
        private string _connectorType;
        private string _userID = "";
        private string _timeID = "";
        #endregion Private Variables

        #region Public Methods

        public BELLATORConnector()
        {
            // Assigning through the property rather than the field also raises the ConnectorID
            // dirty flag, so even a freshly built object counts as changed.
            ConnectorID = Guid.NewGuid().ToString();
        }

        #endregion Public Methods

        #region Public Properties
        /// <summary>
        /// get/Set ConnectorID
        /// </summary>
        [SymDataField("ConnectorID", "ConnectorID", "Connector ID", false)]
        [SymKeyField("ConnectorID")]
        public string ConnectorID
        {
            get { return _connectorID; }
            set 
            {   _connectorID = value;
                this.SetDirtyFlag("ConnectorID");
            }
        }
        /// <summary>
        /// Get/Set Name
        /// </summary>
        [SymDataField("Name", "Name", "SID_NAME", true, 1, DisplayTypes.STRING, DisplayEditTypes.REQUIRED, 0.20)]
        public string Name
        {
            get { return _name; }
            set 
            {
                // History is kept only for a value that was already set, so the first assignment,
                // made while the field is still null or empty, records nothing. Setting Name to
                // "Pump" and then to "Valve" records "Pump" with the current tick count.
                if (_name != null && _name != "")
                {
                    this.MarkForUpdation("Name", "Name", DateTime.Now.Ticks, _name);
                }
                _name = value;
                this.SetDirtyFlag("Name");
            }
        }
        /// <summary>
        /// Get/Set Description
        /// </summary>
        [SymDataField("Description", "Description", "SID_DESCRIPTION", true, 2, DisplayTypes.STRING, DisplayEditTypes.REQUIRED, 0.20)]
        public string Description
        {
            get { return _description; }
            set 
            {
                if (_description != null && _description != "")
                {
                    this.MarkForUpdation("Description", "Description", DateTime.Now.Ticks, _description);
                }
                _description = value;
                this.SetDirtyFlag("Description");
            }
        }
        /// <summary>
        /// Get/Set UserID
        /// </summary>
        [SymDataField("UID", "UserID", "User ID", false)]
        [SymUserField("UID")]
        public string UserID
        {
            // UserID and TimeID are plain fields, and their setters raise no dirty flag and record
            // no history, unlike Name and Description.
            get { return _userID; }
            set { _userID = value; }
        }
        /// <summary>
        /// Get/Set TimeID
        /// </summary>
        [SymDataField("TID", "TimeID", "Time ID", false)]
        [SymTimeField("TID")]
        public string TimeID
        {
            get { return _timeID; }
            set { _timeID = value; }
        }

        #endregion Public Properties

        # region Base Object Methods

        public override void CopyRecord(IDataRecord drec)
        {
            // Each column is read by name and copied only when it is not DBNull, so a null column
            // leaves the property as it was. A column that holds a non-string value makes the
            // string cast throw.
            if (!(drec["ConnectorID"] == DBNull.Value)) this.ConnectorID = (string)drec["ConnectorID"];
            if (!(drec["Name"] == DBNull.Value)) this.Name = (string)drec["Name"];
            if (!(drec["Description"] == DBNull.Value)) this.Description = (string)drec["Description"];
            if (!(drec["UID"] == DBNull.Value)) this.UserID = (string)drec["UID"];
            if (!(drec["TID"] == DBNull.Value)) this.TimeID = (string)drec["TID"];
            
        }

        public override void SetData(IDataParameterCollection IParams)
        {
            foreach (IDataParameter param in IParams)
            {
                string str_paramname;
                // Stripping the @ prefix lets "@Name" and "Name" reach the same case.
                str_paramname = param.ParameterName.Replace("@", "");

                // A parameter whose name matches no case keeps whatever value it already held, and
                // that value becomes DBNull only if it is null.
                switch (str_paramname)
                {
                    case "ConnectorID":
                        param.Value = this.ConnectorID;
                        break;                    
                    case "Name":
                        param.Value = this.Name;
                        break;
                    case "Description":
                        param.Value = this.Description;
                        break;

                    case "TID":
                            // TID is filled from the clock at write time, not from the TimeID
                            // property, as month-day-year text with a 24-hour clock.
                            DateTime tempTime = DateTime.Now;
                            string pTime = tempTime.ToString("MM-dd-yyyy HH:mm:ss");
                            param.Value = pTime;
                        break;
                }
                //Check for the Default values

                if (param.Value == null) param.Value = DBNull.Value;
            }

        }

        #endregion Base Object Methods
    }
}
